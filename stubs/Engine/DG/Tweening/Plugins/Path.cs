// Stand-in for DOTween's path (DG.Tweening.Plugins.Core.PathCore.Path): Linear or CatmullRom, sampled by length.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        /// <summary>
        /// Every curved segment is sampled at this fixed count; DOTween's DOPath takes the count as
        /// its resolution argument, 10 by default.
        /// </summary>
        const int Resolution = 10;
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>();
        internal float length;

        // wps holds the start point followed by the waypoints.
        internal Path(PathType type, Vector3[] wps)
        {
            int last = wps.Length - 1;
            for (int i = 0; i < last; i++)
            {
                if (type == PathType.Linear)
                {
                    Add(wps[i]);
                    continue;
                }
                Vector3 p0 = wps[i > 0 ? i - 1 : 0], p1 = wps[i], p2 = wps[i + 1], p3 = wps[i + 2 <= last ? i + 2 : last];
                for (int s = 0; s < Resolution; s++)
                {
                    float t = (float)s / Resolution;
                    Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
                        + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t)));
                }
            }
            Add(wps[last]);
        }

        void Add(Vector3 p)
        {
            if (points.Count > 0)
            {
                length += (p - points[points.Count - 1]).magnitude;
            }
            points.Add(p);
            lengths.Add(length);
        }

        // The point at a fraction of the path's length.
        internal Vector3 GetPoint(float perc)
        {
            float d = (perc < 0f ? 0f : perc > 1f ? 1f : perc) * length;
            int i = 1;
            while (i < points.Count - 1 && lengths[i] < d)
            {
                i++;
            }
            if (i >= points.Count)
            {
                return points[0];
            }
            float seg = lengths[i] - lengths[i - 1];
            return points[i - 1] + (points[i] - points[i - 1]) * (seg > 0f ? (d - lengths[i - 1]) / seg : 1f);
        }
    }
}
