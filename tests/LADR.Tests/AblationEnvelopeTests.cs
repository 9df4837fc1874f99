using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LADRlib.Imaging;
using LADRlib.MathLib;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The outline swept by the beam between two stops (MathLib.Geometry with Imaging.Beam).</summary>
    public class AblationEnvelopeTests
    {
        private static void AssertCorners(PointF[] Hull, params float[] XY)
        {
            Assert.Equal(XY.Length / 2, Hull.Length);
            for (int i = 0; i < XY.Length; i += 2)
            {
                Assert.Contains(Hull, P => System.Math.Abs(P.X - XY[i]) < 0.002 && System.Math.Abs(P.Y - XY[i + 1]) < 0.002);
            }
        }

        [Fact]
        public void RectangleBeamGivesTheFourOuterCorners()
        {
            // A 2 x 1 rectangle at x = 10 ± 0.5: the stops span 8.5..10.5 and 9.5..11.5, so the inner
            // corners lie on the top and bottom edges and are dropped.
            Beam B = new Beam();
            B.Shape = BeamShape.Rectangle;
            PointF[] Hull = Geometry.GetAblationEnvelope(10, 5, 2, 1, B, 0.5);
            AssertCorners(Hull, 8.5f, 4.5f, 11.5f, 4.5f, 11.5f, 5.5f, 8.5f, 5.5f);
        }

        [Fact]
        public void PolygonBeamDropsTheCornersInsideTheEnvelope()
        {
            // A diamond 2 wide and 2 high at x = 0 ± 0.5: the inner tips (-0.5,0) and (0.5,0) fall
            // inside the hexagon spanned by the outer tips and the four top and bottom tips.
            Beam B = new Beam();
            B.Shape = BeamShape.Polygon;
            B.PolygonVertices = new List<PointF> { new PointF(0.5f, 0), new PointF(1, 0.5f), new PointF(0.5f, 1), new PointF(0, 0.5f) };
            PointF[] Hull = Geometry.GetAblationEnvelope(0, 0, 2, 2, B, 0.5);
            AssertCorners(Hull, -1.5f, 0, -0.5f, -1, 0.5f, -1, 1.5f, 0, 0.5f, 1, -0.5f, 1);
            Assert.DoesNotContain(Hull, P => System.Math.Abs(P.Y) < 0.002 && System.Math.Abs(P.X) < 1);
        }
    }
}
