/*
 * Small helpers shared by the scripts: game speed (normal, paused, slow motion), whether a
 * transform is still inside the main camera's view, angles and vector clamping for steering,
 * mirroring a path, and removing every child of a transform.
 */
using UnityEngine;

public static class GameHelper
{
    /// <summary>
    /// Time scale of the slow motion while the player's finger is lifted.
    /// </summary>
    public const float DelayTimeScale = 0.3f;

    /// <summary>
    /// How far outside the view an object still counts as inside.
    /// </summary>
    const float RegionMargin = 0.5f;

    public static void TimeGameNormal()
    {
        Time.timeScale = 1f;
    }

    public static void TimeGamePause()
    {
        Time.timeScale = 0f;
    }

    public static void TimeGameDelay()
    {
        Time.timeScale = DelayTimeScale;
    }

    /// <summary>
    /// True while the transform is inside the main orthographic camera's view; false without a
    /// camera.
    /// </summary>
    public static bool RegionCamera(Transform target)
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return false;
        }
        Vector3 d = target.position - cam.transform.position;
        float halfHeight = cam.orthographicSize + RegionMargin;
        float halfWidth = cam.orthographicSize * cam.aspect + RegionMargin;
        return Mathf.Abs(d.x) <= halfWidth && Mathf.Abs(d.y) <= halfHeight;
    }

    /// <summary>
    /// Z angle in degrees of the line from one point to the other.
    /// </summary>
    public static float GetAngle(Vector3 from, Vector3 to)
    {
        return Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The vector with its length clamped to max.
    /// </summary>
    public static Vector3 Truncate(Vector3 v, float max)
    {
        if (v.magnitude > max)
        {
            return v.normalized * max;
        }
        return v;
    }

    /// <summary>
    /// A new path mirrored in x.
    /// </summary>
    public static Vector3[] FlipArr(Vector3[] points)
    {
        Vector3[] flipped = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            flipped[i] = new Vector3(-points[i].x, points[i].y, points[i].z);
        }
        return flipped;
    }

    public static void DeleteDestroyImmediateAllChilds(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static void RemoveAllChildOnEditor(Transform parent)
    {
        DeleteDestroyImmediateAllChilds(parent);
    }
}
