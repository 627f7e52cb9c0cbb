// Stand-in for Spine's Skeleton: keeps the skin name and tint color.
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string SkinName;
        public Color Color = Color.white;

        public void SetSkin(string skinName)
        {
            SkinName = skinName;
        }

        public void SetColor(Color color)
        {
            Color = color;
        }
    }
}
