// Stand-in for Unity's renderers (Renderer, SpriteRenderer, MeshRenderer, LineRenderer, TrailRenderer, SpriteMask), Material and Sprite: plain state.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;

        public bool enabled = true;

        // The getter gives this renderer its own copy of the material the first time.
        public Material material
        {
            get
            {
                if (shared == null || shared.owner != this)
                {
                    shared = shared == null ? new Material() : new Material(shared);
                    shared.owner = this;
                }
                return shared;
            }
            set { shared = value; }
        }

        // Local size times the absolute world scale, centred on the object.
        public Bounds bounds
        {
            get
            {
                Vector3 s = LocalSize, k = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(s.x * Math.Abs(k.x), s.y * Math.Abs(k.y), s.z * Math.Abs(k.z)));
            }
        }

        internal virtual Vector3 LocalSize => new Vector3(1f, 1f, 0f);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;

        internal override Vector3 LocalSize => sprite != null ? sprite.bounds.size : base.LocalSize;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public float widthMultiplier = 1f;
        public bool useWorldSpace = true;

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }

    public class SpriteMask : Renderer
    {
        public float alphaCutoff = 0.2f;
    }

    public class Material : Object
    {
        internal Renderer owner;

        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    // A blank sprite of a given size in world units (1 x 1 by default).
    public class Sprite : Object
    {
        public Sprite() : this(1f, 1f)
        {
        }

        public Sprite(float width, float height)
        {
            bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f));
        }

        public Bounds bounds { get; }
    }
}
