/*
 * Extension forms of GameHelper's steering and camera helpers: Vector3.Truncate clamps a length,
 * Transform.RegionCamera tells whether the transform is inside the main camera's view.
 */
using UnityEngine;

namespace ELRIMEX.Extension
{
    public static class GameHelperExtension
    {
        public static Vector3 Truncate(this Vector3 v, float max)
        {
            return GameHelper.Truncate(v, max);
        }

        public static bool RegionCamera(this Transform target)
        {
            return GameHelper.RegionCamera(target);
        }
    }
}
