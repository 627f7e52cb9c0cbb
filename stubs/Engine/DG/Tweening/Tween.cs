// Stand-in for DOTween's tween types (DG.Tweening): Tween with its timeline, loops and callbacks, plus the enums.
using System;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutBack
    }

    public enum LoopType
    {
        Restart, Yoyo
    }

    public enum PathType
    {
        Linear, CatmullRom
    }

    public enum PathMode
    {
        Full3D, TopDown2D
    }

    public enum RotateMode
    {
        Fast
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased, unscaled, relative, paused, started, killed;
        internal TweenCallback onComplete, onUpdate;
        internal Func<float> begin;     // takes the start value, returns the distance to cover
        internal Action<float> apply;   // sets the value at an eased progress
        internal Path path;
        internal float lookAhead;       // path tweens: SetLookAt

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Add(this);
        }

        public void ForceInit()
        {
            if (!started)
            {
                started = true;
                float distance = begin();
                if (speedBased)
                {
                    duration = duration > 0f ? distance / duration : 0f;
                }
            }
        }

        /// <summary>
        /// Initialises the tween itself, building the path from the target's current position;
        /// DOTween returns Vector3.zero for a path not yet initialised unless ForceInit was called.
        /// </summary>
        public Vector3 PathGetPoint(float pathPercentage)
        {
            ForceInit();
            return path.GetPoint(pathPercentage);
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
            {
                return;
            }
            ForceInit();
            float t = elapsed - delay;
            bool done = loops >= 0 && t >= duration * loops - 1e-4f;   // frame steps add up with float error
            Goto(t, done);
            onUpdate?.Invoke();
            if (done && !killed)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        // Jumps to the end and fires OnComplete (DOKill with complete).
        internal void Complete()
        {
            // Also runs on tweens that loop forever, landing them on their last value and firing
            // OnComplete; DOTween's Complete has no effect on infinite loops.
            ForceInit();
            Goto(0f, true);
            killed = true;
            onComplete?.Invoke();
        }

        void Goto(float t, bool done)
        {
            int loop = done ? Math.Max(loops - 1, 0) : duration > 0f ? (int)(t / duration) : 0;
            float p = done || duration <= 0f ? 1f : t / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            apply(DOTween.Evaluate(ease, p));
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration)
        {
        }
    }

    // Named by src only in an alias; never built.
    public sealed class Sequence : Tween
    {
        internal Sequence() : base(null, 0f)
        {
        }
    }
}
