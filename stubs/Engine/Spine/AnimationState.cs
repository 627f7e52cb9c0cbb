// Stand-in for Spine's AnimationState and TrackEntry: records the animation set on each track.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
        }

        public int TrackIndex { get; }
        public string AnimationName { get; }
        public bool Loop { get; set; }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public float TimeScale { get; set; } = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            _tracks[trackIndex] = entry;
            return entry;
        }

        // The entry last set on the track, or null.
        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return _tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}
