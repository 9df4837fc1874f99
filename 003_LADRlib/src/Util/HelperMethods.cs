/*
 * Removes list items by index, and does plane geometry: a polyline's length as the summed
 * Euclidean distance between consecutive points, and an even-odd test of whether a point lies
 * inside a polygon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace LADRlib.Util
{
    public static class GeneralHelpers
    {
        /// <summary>
        /// Does nothing when either list is null or empty; an index out of range makes
        /// List.RemoveAt throw.
        /// </summary>
        public static void RemoveIndices<T>(ref List<T> TargetList, List<int> Indices)
        {
            if (Indices == null) { return; }
            if (Indices.Count <= 0) { return; }
            if (TargetList == null) { return; }
            if (TargetList.Count <= 0) { return; }
            // Sorts the caller's Indices list in place.
            Indices.Sort();
            // Removing from the highest index down keeps the lower indices valid: for [a,b,c,d]
            // with indices [2,0], c is removed and then a, leaving [b,d]. A duplicate index
            // removes twice, taking the element that shifted into that slot.
            for (int I = Indices.Count - 1; I >= 0; I--)
            {
                TargetList.RemoveAt(Indices[I]);
            }
        }
    }

    public static class Geometry
    {
        /// <summary>
        /// Returns a path's length considering 1 unit per pixel
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static double PathLength(Point[] path)
        {
            if (path == null) { return 0d; }
            // A null path or a single point has no segments, so the length is 0.
            if (path.Length <= 1) { return 0d; }
            double ReturnLength = 0;
            for (int I = 0; I < path.Length - 1; I++)
            {
                // Point values convert implicitly to PointF for this call, so (0,0),(3,4),(3,10)
                // sums 5 + 6 = 11.
                ReturnLength += DistanceBetween(path[I], path[I + 1]);
            }

            return ReturnLength;
        }

        /// <summary>
        /// Returns a path's length considering 1 unit per pixel
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static double PathLength(PointF[] path)
        {
            if (path == null) { return 0d; }
            if (path.Length <= 1) { return 0d; }
            double ReturnLength = 0;
            for (int I = 0; I < path.Length - 1; I++)
            {
                ReturnLength += DistanceBetween(path[I], path[I + 1]);
            }

            return ReturnLength;
        }

        /// <summary>
        /// Distance between two points
        /// </summary>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        /// <returns></returns>
        public static double DistanceBetween(PointF P1, PointF P2)
        {
            return Math.Sqrt(Math.Pow(P1.X - P2.X, 2) + Math.Pow(P1.Y - P2.Y, 2));
        }

        /// <summary>
        /// Tests whether a point lies inside a polygon (even-odd rule)
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="testPoint"></param>
        /// <returns></returns>
        public static bool IsPointInPolygon(PointF[] polygon, PointF testPoint)
        {
            bool result = false;
            // j trails i and starts at the last vertex, so the closing edge from the last vertex
            // back to the first is tested too; an empty polygon returns false.
            int j = polygon.Count() - 1;
            for (int i = 0; i < polygon.Count(); i++)
            {
                // An edge counts only if one end is strictly below the test Y and the other is at
                // or above it, so a vertex lying exactly on that line is counted once.
                if (polygon[i].Y < testPoint.Y && polygon[j].Y >= testPoint.Y || polygon[j].Y < testPoint.Y && polygon[i].Y >= testPoint.Y)
                {
                    // This computes the X where the edge crosses the test point's horizontal line;
                    // the condition above ensures the two Y values differ, so the division is
                    // never by zero. For the square (0,0),(2,0),(2,2),(0,2) and the point (1,1),
                    // only the edge at x=0 lies left of the point, so result flips once to true.
                    if (polygon[i].X + (testPoint.Y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) * (polygon[j].X - polygon[i].X) < testPoint.X)
                    {
                        result = !result;
                    }
                }
                j = i;
            }
            return result;
        }
    }
}
