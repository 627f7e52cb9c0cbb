// Stand-in for UnityEngine.EventSystems.EventSystem: the current UI event system and a pointer-over-UI flag.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // Set by a test or the start: whether the pointer is over a UI object.
        public bool PointerOverGameObject;

        static EventSystem()
        {
            Engine.Resetting += () => current = null;
        }

        public static EventSystem current { get; set; }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return PointerOverGameObject;
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
