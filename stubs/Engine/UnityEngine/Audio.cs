// Stand-in for UnityEngine.AudioSource and AudioClip: no sound, only the playing state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        int playedFrame;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        // Clips here are blank: a looping source plays until Stop, any other only during the frame of Play.
        public bool isPlaying => playing && (loop || playedFrame == Time.frameCount);

        public void Play()
        {
            playing = true;
            playedFrame = Time.frameCount;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
