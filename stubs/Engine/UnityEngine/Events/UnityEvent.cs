// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Keeps only runtime listeners in one delegate; Unity's also invokes persistent listeners set
    /// in the Inspector.
    /// </summary>
    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call)
        {
            _calls += call;
        }

        public void RemoveListener(UnityAction call)
        {
            _calls -= call;
        }

        public void Invoke()
        {
            if (_calls != null)
            {
                _calls();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> _calls;

        public void AddListener(UnityAction<T0> call)
        {
            _calls += call;
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            _calls -= call;
        }

        public void Invoke(T0 arg0)
        {
            if (_calls != null)
            {
                _calls(arg0);
            }
        }
    }
}
