// Stand-in for UnityEngine.UI.Graphic: the base of UI images and texts, keeps its color.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        // Sizing to the sprite has no visible effect here.
        public virtual void SetNativeSize()
        {
        }
    }
}
