// Stand-in for DOTween's shortcuts (DG.Tweening.ShortcutExtensions): tweens on transforms, UI and renderers, kill and pause.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's move, anchor-position and size-delta shortcuts take a further snapping
        /// argument, absent here, so positions are never rounded.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.position, v => target.position = v, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.position, v => target.position = v, new Vector3(endValue, 0f), 0);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.position, v => target.position = v, new Vector3(0f, endValue), 1);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.localPosition, v => target.localPosition = v, new Vector3(0f, endValue), 1);
        }

        // Fast: each angle turns the short way.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Vec(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration), () => target.eulerAngles, v => target.eulerAngles = v, endValue, -1, true);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Vec(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, duration), () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, -1, true);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.localScale, v => target.localScale = v, endValue);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.localScale, v => target.localScale = v, new Vector3(endValue, 0f), 0);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return Vec(Vector3Tween(target, duration), () => target.localScale, v => target.localScale = v, new Vector3(0f, endValue), 1);
        }

        /// <summary>
        /// The resolution and gizmo colour arguments of DOTween's DOPath are missing here; pathMode
        /// is read only when the tween turns the target.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            return PathTween(target, path, duration, pathType, pathMode, false);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            return PathTween(target, path, duration, pathType, pathMode, true);
        }

        /// <summary>
        /// DOTween defines these RectTransform, CanvasGroup and Image tweens in DOTweenModuleUI,
        /// and the SpriteRenderer DOColor in DOTweenModuleSprite, rather than in
        /// ShortcutExtensions; called as extension methods they read the same.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Vec(Vector2Tween(target, duration), () => target.anchoredPosition, v => target.anchoredPosition = v, endValue);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Vec(Vector2Tween(target, duration), () => target.anchoredPosition, v => target.anchoredPosition = v, new Vector3(endValue, 0f), 0);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Vec(Vector2Tween(target, duration), () => target.anchoredPosition, v => target.anchoredPosition = v, new Vector3(0f, endValue), 1);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return Vec(Vector2Tween(target, duration), () => target.sizeDelta, v => target.sizeDelta = v, endValue);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Col(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            return Col(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration)
        {
            return Col(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Bind(new TweenerCore<float, float, FloatOptions>(target, duration), () => new[] { target.alpha }, v => target.alpha = v[0], new[] { endValue });
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            return Bind(new TweenerCore<float, float, FloatOptions>(target, duration), () => new[] { target.fillAmount }, v => target.fillAmount = v[0], new[] { endValue });
        }

        // Kills the tweens whose target is this component; complete: jumps them to the end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            // Accepts only Components, so a Material's DOColor tween can't be killed through this
            // method; DOTween also has DOKill on Material.
            return DOTween.Kill(target, complete);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> Vector3Tween(Component target, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, duration);
        }

        static TweenerCore<Vector2, Vector2, VectorOptions> Vector2Tween(Component target, float duration)
        {
            return new TweenerCore<Vector2, Vector2, VectorOptions>(target, duration);
        }

        // Tweens a vector, or one axis of it (the other axes are read live).
        static T Vec<T>(T t, Func<Vector3> get, Action<Vector3> set, Vector3 end, int axis = -1, bool angles = false) where T : Tween
        {
            if (axis < 0)
            {
                return Bind(t, () =>
                {
                    Vector3 c = get();
                    return new[] { c.x, c.y, c.z };
                }, v => set(new Vector3(v[0], v[1], v[2])), new[] { end.x, end.y, end.z }, angles);
            }
            return Bind(t, () => new[] { get()[axis] }, v =>
            {
                Vector3 c = get();
                c[axis] = v[0];
                set(c);
            }, new[] { end[axis] });
        }

        static TweenerCore<Color, Color, ColorOptions> Col(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return Bind(new TweenerCore<Color, Color, ColorOptions>(target, duration), () =>
            {
                Color c = get();
                return new[] { c.r, c.g, c.b, c.a };
            }, v => set(new Color(v[0], v[1], v[2], v[3])), new[] { end.r, end.g, end.b, end.a });
        }

        // Wires a tween of a few floats: start taken when the tween starts, relative or absolute end, distance for speed.
        static T Bind<T>(T t, Func<float[]> get, Action<float[]> set, float[] end, bool angles = false) where T : Tween
        {
            float[] from = null, to = null;
            t.begin = () =>
            {
                from = get();
                to = new float[from.Length];
                float sq = 0f;
                for (int i = 0; i < from.Length; i++)
                {
                    float delta = t.relative ? end[i] : end[i] - from[i];
                    if (angles)
                    {
                        delta = (delta % 360f + 540f) % 360f - 180f;
                    }
                    to[i] = from[i] + delta;
                    sq += delta * delta;
                }
                return MathF.Sqrt(sq);
            };
            t.apply = p =>
            {
                var v = new float[from.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = from[i] + (to[i] - from[i]) * p;
                }
                set(v);
            };
            return t;
        }

        // The path runs from the current position through the waypoints; TopDown2D with SetLookAt turns around z.
        static TweenerCore<Vector3, Path, PathOptions> PathTween(Transform target, Vector3[] wps, float duration, PathType type, PathMode mode, bool local)
        {
            var t = new TweenerCore<Vector3, Path, PathOptions>(target, duration);
            t.begin = () =>
            {
                var all = new Vector3[wps.Length + 1];
                all[0] = local ? target.localPosition : target.position;
                wps.CopyTo(all, 1);
                t.path = new Path(type, all);
                return t.path.length;
            };
            t.apply = p =>
            {
                Vector3 pos = t.path.GetPoint(p);
                if (local)
                {
                    target.localPosition = pos;
                }
                else
                {
                    target.position = pos;
                }
                Vector3 d = t.path.GetPoint(p + t.lookAhead) - pos;
                // Only TopDown2D turns the target here; with Full3D, SetLookAt changes nothing,
                // whereas DOTween also orients a Full3D path target toward the look-ahead point.
                if (mode == PathMode.TopDown2D && t.lookAhead > 0f && d.magnitude > 1e-5f)
                {
                    var e = new Vector3(0f, 0f, MathF.Atan2(d.y, d.x) * 180f / MathF.PI);
                    if (local)
                    {
                        target.localEulerAngles = e;
                    }
                    else
                    {
                        target.eulerAngles = e;
                    }
                }
            };
            return t;
        }
    }
}
