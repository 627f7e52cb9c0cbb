// Stand-in for UnityEngine.Physics2D, RaycastHit2D and LayerMask: queries on collider shapes, and trigger enter/stay at each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        // Pairs that overlapped at the last fixed step, lower instance id first.
        static HashSet<(Collider2D, Collider2D)> pairs = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D()
        {
            Engine.FixedStepped += Step;
            Engine.Resetting += () => pairs.Clear();
        }

        // Runs the static constructor; colliders and bodies call it from theirs.
        internal static void Hook()
        {
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return First(Cast(origin, new Shape { Circle = true }, direction, distance, layerMask));
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, new Shape { Circle = true }, direction, distance, layerMask).ToArray();
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return First(Cast(origin, new Shape { Hx = radius, Hy = radius, Circle = true }, direction, distance, layerMask));
        }

        // The box is swept axis-aligned: angle is ignored.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return First(Cast(origin, new Shape { Hx = size.x / 2f, Hy = size.y / 2f }, direction, distance, layerMask));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            Shape circle = new Shape { X = point.x, Y = point.y, Hx = radius, Hy = radius, Circle = true };
            return Colliders(layerMask).FindAll(c => circle.Overlaps(c.GetShape())).ToArray();
        }

        // Enabled colliders on active objects whose layer is in the mask.
        static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // Sweeps the moving shape (a point, circle or box) by growing each collider by it; hits sorted by distance.
        static List<RaycastHit2D> Cast(Vector2 origin, Shape moving, Vector2 direction, float distance, int layerMask)
        {
            float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            float dx = len > 0f ? direction.x / len : 0f, dy = len > 0f ? direction.y / len : 0f;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                Shape s = c.GetShape();
                s.Hx += moving.Hx;
                s.Hy += moving.Hy;
                s.Circle &= moving.Circle;
                float t = s.Enter(origin.x, origin.y, dx, dy);
                if (t >= 0f && t <= distance)
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = t, point = new Vector2(origin.x + dx * t, origin.y + dy * t) });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        static RaycastHit2D First(List<RaycastHit2D> hits) => hits.Count > 0 ? hits[0] : default;

        // Moves bodies, then sends OnTriggerEnter2D to pairs that began to overlap and OnTriggerStay2D to those that still do.
        static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(Time.fixedDeltaTime);
            }
            List<Collider2D> all = Colliders(~0);
            Shape[] shapes = all.ConvertAll(c => c.GetShape()).ToArray();
            Rigidbody2D[] bodies = all.ConvertAll(Body).ToArray();
            List<(Collider2D, Collider2D)> found = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Unity's rule: one side has a body, and colliders of one body do not meet each other.
                    if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && shapes[i].Overlaps(shapes[j]))
                    {
                        found.Add(all[i].GetInstanceID() < all[j].GetInstanceID() ? (all[i], all[j]) : (all[j], all[i]));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach ((Collider2D a, Collider2D b) in found)
            {
                // An earlier message may have switched one side off.
                if (!Live(a) || !Live(b))
                {
                    continue;
                }
                string message = pairs.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                now.Add((a, b));
                Send(a, b, message);
                Send(b, a, message);
            }
            pairs = now;
        }

        static bool Live(Collider2D c) => c != null && c.isActiveAndEnabled;

        // The Rigidbody2D on the collider's object or its nearest parent with one.
        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }

        // To every script on the collider's object, disabled ones too.
        static void Send(Collider2D to, Collider2D other, string message)
        {
            foreach (MonoBehaviour script in to.GetComponents<MonoBehaviour>())
            {
                Engine.Send(script, message, other);
            }
        }
    }
}
