// Stand-in for the tween engine's (DOTween's) path and path options, used by DOPath: the path runs from where the
// moved object is when the tween starts through the given points (back to the start when closed), straight or as a
// Catmull-Rom curve, at an even speed along its length.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Path
    {
        private readonly PathType type;
        private readonly Vector3[] waypoints;
        private readonly int resolution;
        private Vector3[] points;
        private float[] ends;
        private bool closed;
        internal float length;

        internal Path(PathType type, Vector3[] waypoints, int resolution)
        {
            this.type = type;
            this.waypoints = waypoints;
            this.resolution = Math.Max(resolution, 1);
        }

        /// <summary>Joins the start position to the points and measures the path.</summary>
        internal void Begin(Vector3 start, bool closePath)
        {
            List<Vector3> list = new List<Vector3>();
            if (waypoints.Length == 0 || waypoints[0] != start)
            {
                list.Add(start);
            }
            list.AddRange(waypoints);
            closed = closePath;
            if (closed)
            {
                list.Add(list[0]);
            }
            points = list.ToArray();
            ends = new float[points.Length - 1];
            length = 0f;
            for (int i = 0; i < ends.Length; i++)
            {
                Vector3 prev = points[i];
                int steps = type == PathType.Linear ? 1 : resolution;
                for (int s = 1; s <= steps; s++)
                {
                    Vector3 p = Segment(i, s / (float)steps);
                    length += Vector3.Distance(prev, p);
                    prev = p;
                }
                ends[i] = length;
            }
        }

        /// <summary>The point at fraction (0 to 1) of the path's length.</summary>
        internal Vector3 PointAt(float fraction)
        {
            if (ends.Length == 0)
            {
                return points[0];
            }
            float d = fraction * length;
            int i = 0;
            while (i < ends.Length - 1 && d > ends[i])
            {
                i++;
            }
            float from = i == 0 ? 0f : ends[i - 1];
            float segment = ends[i] - from;
            return Segment(i, segment > 0f ? (d - from) / segment : 1f);
        }

        private Vector3 Segment(int i, float t)
        {
            Vector3 p1 = points[i];
            Vector3 p2 = points[i + 1];
            if (type == PathType.Linear)
            {
                return p1 + (p2 - p1) * t;
            }
            int last = points.Length - 1;
            Vector3 p0 = i > 0 ? points[i - 1] : (closed && last > 1 ? points[last - 1] : p1);
            Vector3 p3 = i + 2 <= last ? points[i + 2] : (closed && last > 1 ? points[1] : p2);
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t)
                + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
        }
    }

    public struct PathOptions
    {
        internal bool isClosedPath;
    }
}
