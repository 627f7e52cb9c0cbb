// Stand-in for UnityEngine.ParticleSystem, Animation, Animator and CanvasGroup: plain state, nothing is drawn or animated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public bool Play() => true;
    }

    public class Animator : Behaviour
    {
        // A fixed hash of the name (the same in every run).
        public static int StringToHash(string name)
        {
            int h = 0;
            foreach (char c in name)
            {
                h = h * 31 + c;
            }
            return h;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
