// Stand-in for UnityEngine.UI.Image: keeps its sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}
