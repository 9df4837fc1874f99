using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;
using AForge.Math.Geometry;
using AForge;

namespace LADRlib.MathLib
{
    public static class Geometry
    {
        /// <summary>
        /// Builds the outline swept by the beam between two stops DeltaX either side of X, as the
        /// convex hull of both beam shapes. The hull covers the band between them, so the two
        /// shapes never need joining by hand.
        /// </summary>
        public static PointF[] GetAblationEnvelope(double X, double Y, double BeamW, double BeamH, Imaging.Beam BeamShape, double DeltaX)
        {
            GraphicsPath tempPath = new GraphicsPath(FillMode.Winding);
            tempPath.AddPath(ScaleUnitShape(BeamShape.ToUnitPath(), new PointF((float)(X - DeltaX), (float)Y),
                                          new SizeF((float)BeamW, (float)BeamH), 0), false);
            tempPath.AddPath(ScaleUnitShape(BeamShape.ToUnitPath(), new PointF((float)(X + DeltaX), (float)Y),
                                          new SizeF((float)BeamW, (float)BeamH), 0), false);
            // The paths must be flattened to line segments first, since the hull is taken from
            // PathPoints and curve control points would otherwise count as outline points.
            tempPath.Flatten(new Matrix(), 0.25f);
            return FindConvexHull(tempPath.PathPoints);
        }

        /// <summary>
        /// Given a shape defined by a unit circle located a (0,0), this function scales
        /// and rotates the unit shape.
        /// </summary>
        /// <param name="UnitShape">GraphicsPath of the unit circle.</param>
        /// <param name="NewLocation">Center</param>
        /// <param name="NewSize">Width and Height to scale to</param>
        /// <param name="Angle">Degrees</param>
        /// <returns></returns>
        public static GraphicsPath ScaleUnitShape(GraphicsPath UnitShape, PointF NewLocation, SizeF NewSize, double Angle)
        {
            Matrix mx = new Matrix();
            // With Append the steps run in order: scale the unit shape, move its corner so the
            // centre lands on NewLocation, then rotate about that centre. Changing the order would
            // move the rotation pivot or scale the offset.
            mx.Scale(NewSize.Width, NewSize.Height, MatrixOrder.Append);
            mx.Translate(NewLocation.X - NewSize.Width / 2, NewLocation.Y - NewSize.Height / 2, MatrixOrder.Append);
            mx.RotateAt((float)Angle, NewLocation, MatrixOrder.Append); //Rotates clockwise

            //Convert unit to new size
            GraphicsPath Transformed = UnitShape.Clone() as GraphicsPath;
            Transformed.Flatten(mx, 0.25f);
            return Transformed;
        }

        /// <summary>
        /// Uses the Graham Scan method to define both the outermost boundary
        /// and the convex hull of a shape, which are always equivalent.
        /// </summary>
        /// <param name="Points"></param>
        /// <returns></returns>
        static PointF[] FindConvexHull(PointF[] Points)
        {
            // The hull works on integer points, so coordinates are scaled by 1000 to keep three
            // decimals. For example 12.3456 becomes 12346 and comes back as 12.346. Coordinates
            // beyond about 2.1 million overflow Convert.ToInt32.
            List<IntPoint> tempPoints = new List<IntPoint>(Points.GetUpperBound(0) + 1);
            for (int j = 0; j <= Points.GetUpperBound(0); j++)
            { tempPoints.Add(new IntPoint(Convert.ToInt32(Points[j].X * 1000.0), Convert.ToInt32(Points[j].Y * 1000.0))); }
            List<IntPoint> ConvexHullPoints = new GrahamConvexHull().FindHull(tempPoints);
            PointF[] ConvexHull = new PointF[ConvexHullPoints.Count];
            for (int j = 0; j <= ConvexHull.GetUpperBound(0); j++)
            { ConvexHull[j] = new PointF((float)ConvexHullPoints[j].X / 1000, (float)ConvexHullPoints[j].Y / 1000); }
            return ConvexHull;
        }
    }
}
