// Stand-in for Spine's SkeletonAnimation component: an animation state and a skeleton that only keep what is set on them.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : Behaviour
    {
        private AnimationState _state;
        private Skeleton _skeleton;
        private int _owner;

        public AnimationState state
        {
            get
            {
                Own();
                return _state;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                Own();
                return _skeleton;
            }
        }

        // A clone (which copies the fields) gets its own state and skeleton, as a fresh component would.
        private void Own()
        {
            if (_state == null || _owner != GetInstanceID())
            {
                _state = new AnimationState();
                _skeleton = new Skeleton();
                _owner = GetInstanceID();
            }
        }
    }
}
