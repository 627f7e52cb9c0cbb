// Stand-in for Unity's 2D colliders (box, circle, polygon by its bounds): axis-aligned world shapes, rotation ignored.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The flag is only stored: the fixed step in Physics2D sends trigger messages for every
        /// overlapping pair. Unity sends OnTriggerEnter2D and OnTriggerStay2D only when at least
        /// one of the two colliders is a trigger.
        /// </summary>
        public bool isTrigger;
        public Vector2 offset;

        static Collider2D()
        {
            Physics2D.Hook();
        }

        // World box around the shape.
        public Bounds bounds
        {
            get
            {
                Shape s = GetShape();
                return new Bounds(new Vector3(s.X, s.Y, transform.position.z), new Vector3(2f * s.Hx, 2f * s.Hy, 0f));
            }
        }

        // Local centre and half size of the shape, before offset and scale.
        internal virtual bool IsCircle => false;
        internal virtual Vector2 LocalCenter => Vector2.zero;
        internal virtual Vector2 LocalHalf => Vector2.zero;

        internal Shape GetShape()
        {
            Vector3 p = transform.position, k = transform.lossyScale;
            Vector2 c = LocalCenter, h = LocalHalf;
            float sx = Math.Abs(k.x), sy = Math.Abs(k.y), r = h.x * Math.Max(sx, sy);
            return new Shape
            {
                X = p.x + (c.x + offset.x) * k.x,
                Y = p.y + (c.y + offset.y) * k.y,
                Hx = IsCircle ? r : h.x * sx,
                Hy = IsCircle ? r : h.y * sy,
                Circle = IsCircle
            };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 LocalHalf => new Vector2(size.x / 2f, size.y / 2f);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle => true;
        internal override Vector2 LocalHalf => new Vector2(radius, radius);
    }

    // Tested as the box around its points.
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override Vector2 LocalCenter => new Vector2((Min(0) + Max(0)) / 2f, (Min(1) + Max(1)) / 2f);
        internal override Vector2 LocalHalf => new Vector2((Max(0) - Min(0)) / 2f, (Max(1) - Min(1)) / 2f);

        float Min(int axis)
        {
            float m = float.MaxValue;
            foreach (Vector2 p in points)
            {
                m = Math.Min(m, axis == 0 ? p.x : p.y);
            }
            return m;
        }

        float Max(int axis)
        {
            float m = float.MinValue;
            foreach (Vector2 p in points)
            {
                m = Math.Max(m, axis == 0 ? p.x : p.y);
            }
            return m;
        }
    }

    // A world shape: a circle of radius Hx (= Hy) or an axis-aligned box of half size Hx, Hy, centred on X, Y.
    internal struct Shape
    {
        public float X, Y, Hx, Hy;
        public bool Circle;

        public bool Overlaps(Shape o)
        {
            float dx = Math.Abs(X - o.X), dy = Math.Abs(Y - o.Y);
            if (Circle && o.Circle)
            {
                return dx * dx + dy * dy <= (Hx + o.Hx) * (Hx + o.Hx);
            }
            if (Circle || o.Circle)
            {
                Shape box = Circle ? o : this;
                float r = Circle ? Hx : o.Hx;
                dx = Math.Max(dx - box.Hx, 0f);
                dy = Math.Max(dy - box.Hy, 0f);
                return dx * dx + dy * dy <= r * r;
            }
            return dx <= Hx + o.Hx && dy <= Hy + o.Hy;
        }

        // Distance along the unit direction (dx, dy) from (ox, oy) where the ray enters; 0 if it starts inside, -1 if it misses.
        public float Enter(float ox, float oy, float dx, float dy)
        {
            float px = ox - X, py = oy - Y;
            if (Circle)
            {
                float b = px * dx + py * dy, c = px * px + py * py - Hx * Hx;
                if (c <= 0f)
                {
                    return 0f;
                }
                float disc = b * b - c;
                return disc < 0f || b > 0f ? -1f : -b - MathF.Sqrt(disc);
            }
            float near = 0f, far = float.MaxValue;
            return Slab(px, dx, Hx, ref near, ref far) && Slab(py, dy, Hy, ref near, ref far) ? near : -1f;
        }

        static bool Slab(float p, float d, float h, ref float near, ref float far)
        {
            if (d == 0f)
            {
                return Math.Abs(p) <= h;
            }
            float t1 = (-h - p) / d, t2 = (h - p) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
