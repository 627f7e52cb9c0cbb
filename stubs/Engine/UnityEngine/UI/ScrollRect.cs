// Stand-in for UnityEngine.UI.ScrollRect: the vertical scroll position and its change event.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        private float _verticalNormalizedPosition;
        private ScrollRectEvent _onValueChanged;
        private int _onValueChangedOwner;

        // Listeners belong to this scroll rect: a clone (which copies the fields) starts with none.
        public ScrollRectEvent onValueChanged
        {
            get
            {
                if (_onValueChanged == null || _onValueChangedOwner != GetInstanceID())
                {
                    _onValueChanged = new ScrollRectEvent();
                    _onValueChangedOwner = GetInstanceID();
                }
                return _onValueChanged;
            }
        }

        // Scrolling (by the game, a test or the start) raises onValueChanged.
        public float verticalNormalizedPosition
        {
            get { return _verticalNormalizedPosition; }
            set
            {
                if (value == _verticalNormalizedPosition)
                {
                    return;
                }
                _verticalNormalizedPosition = value;
                onValueChanged.Invoke(new Vector2(0f, value));
            }
        }
    }
}
