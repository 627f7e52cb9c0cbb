// Stand-in for UnityEngine.UI.Button: a click is onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _onClick;
        private int _onClickOwner;

        // Listeners belong to this button: a clone (which copies the fields) starts with none.
        public ButtonClickedEvent onClick
        {
            get
            {
                if (_onClick == null || _onClickOwner != GetInstanceID())
                {
                    _onClick = new ButtonClickedEvent();
                    _onClickOwner = GetInstanceID();
                }
                return _onClick;
            }
        }
    }
}
