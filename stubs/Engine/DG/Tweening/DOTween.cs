// Stand-in for DOTween's manager (DG.Tweening.DOTween): runs every tween each frame, kills and pauses by target, To, eases.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.Updated += Update;
            Engine.Resetting += () => Kill(null, false, true);
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
        }

        // Tweens made during this pass start on the next one.
        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                }
                if (t.killed || t.paused)
                {
                    continue;
                }
                t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }

        // A virtual float tween with no target.
        public static TweenerCore<float, float, FloatOptions> To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var t = new TweenerCore<float, float, FloatOptions>(null, duration);
            t.begin = () => Math.Abs(endValue - startValue);
            t.apply = p => setter(startValue + (endValue - startValue) * p);
            return t;
        }

        /// <summary>
        /// Only tweens whose target is this very object, by reference, are killed; DOTween also
        /// kills tweens whose id matches, which this stub never tracks.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return Kill(targetOrId, complete, false);
        }

        internal static int Kill(object target, bool complete, bool all)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && (all || t.target == target))
                {
                    n++;
                    if (complete)
                    {
                        t.Complete();
                    }
                    t.killed = true;
                }
            }
            if (all)
            {
                tweens.Clear();
            }
            return n;
        }

        /// <summary>
        /// Matches by target only and is internal, reached through DOPause; DOTween's public
        /// DOTween.Pause also matches ids.
        /// </summary>
        internal static int Pause(object target)
        {
            int n = 0;
            foreach (Tween t in tweens)
            {
                if (!t.killed && t.target == target)
                {
                    t.paused = true;
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Only the eases in this Ease enum exist here; DOTween's others, such as elastic or
        /// bounce, can't be chosen.
        /// </summary>
        internal static float Evaluate(Ease e, float p)
        {
            float q = 1f - p;
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.InSine: return 1f - MathF.Cos(p * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(p * MathF.PI / 2f);
                case Ease.InOutSine: return (1f - MathF.Cos(p * MathF.PI)) / 2f;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * q * q;
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1f - q * q * q;
                case Ease.InOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * q * q * q;
                case Ease.OutBack: return 1f + q * q * (-2.70158f * q + 1.70158f);
                default: return 1f - q * q;
            }
        }
    }
}
