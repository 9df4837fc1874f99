// Stands in for AForge.Math.Geometry.GrahamConvexHull (AForge.NET is not served by any registry here):
// the convex hull of a set of integer points by a Graham scan, as LADRlib's MathLib/Geometry.cs uses it.
using System.Collections.Generic;

namespace AForge.Math.Geometry
{
    public class GrahamConvexHull
    {
        /// <summary>
        /// Returns the corners of the convex hull, starting at the point with the lowest X (then lowest Y) and going
        /// round counter-clockwise (in a Y-up frame). Points inside the hull and points on its edges are left out.
        /// Three points or fewer come back as they are.
        /// </summary>
        public List<IntPoint> FindHull(List<IntPoint> points)
        {
            if (points.Count <= 3)
            {
                return new List<IntPoint>(points);
            }
            IntPoint start = points[0];
            foreach (IntPoint p in points)
            {
                if (p.X < start.X || (p.X == start.X && p.Y < start.Y))
                {
                    start = p;
                }
            }
            List<IntPoint> others = new List<IntPoint>();
            foreach (IntPoint p in points)
            {
                if (p.X != start.X || p.Y != start.Y)
                {
                    others.Add(p);
                }
            }
            // By angle about the start point; on the same ray the nearer point comes first.
            others.Sort((a, b) =>
            {
                long c = Cross(start, a, b);
                if (c != 0)
                {
                    return c > 0 ? -1 : 1;
                }
                return Distance2(start, a).CompareTo(Distance2(start, b));
            });
            List<IntPoint> hull = new List<IntPoint> { start };
            foreach (IntPoint p in others)
            {
                while (hull.Count >= 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0)
                {
                    hull.RemoveAt(hull.Count - 1);
                }
                hull.Add(p);
            }
            return hull;
        }

        private static long Cross(IntPoint o, IntPoint a, IntPoint b)
        {
            return (long)(a.X - o.X) * (b.Y - o.Y) - (long)(a.Y - o.Y) * (b.X - o.X);
        }

        private static long Distance2(IntPoint a, IntPoint b)
        {
            long dx = a.X - b.X;
            long dy = a.Y - b.Y;
            return dx * dx + dy * dy;
        }
    }
}
