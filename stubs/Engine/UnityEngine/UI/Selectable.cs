// Stand-in for UnityEngine.UI.Selectable: the interactable flag and the target image.
namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
        private Image _image;

        // As the editor sets it up by default: the Image on the same object.
        public Image image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                return _image;
            }
            set { _image = value; }
        }
    }
}
