using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace LADRlib.Imaging
{
    /// <summary>
    /// The outline of the laser beam. The unit outline fills the unit square (0,0)-(1,1) with its
    /// centre at (0.5,0.5), which is the frame MathLib.Geometry.ScaleUnitShape scales and moves.
    /// </summary>
    [Serializable]
    public class Beam
    {
        [XmlElement(ElementName = "S")]
        public BeamShape Shape = BeamShape.Ellipse;

        /// <summary>
        /// Corners of a Polygon beam in unit-square coordinates; the other shapes ignore them.
        /// </summary>
        [XmlElement(ElementName = "V")]
        public List<PointF> PolygonVertices = new List<PointF>();

        public Beam Clone()
        {
            Beam R = new Beam();
            R.Shape = this.Shape;
            R.PolygonVertices = new List<PointF>(this.PolygonVertices);
            return R;
        }

        /// <summary>
        /// The beam outline in the unit square. A polygon with fewer than three corners has no
        /// area, so it is drawn as the full square.
        /// </summary>
        public GraphicsPath ToUnitPath()
        {
            GraphicsPath UnitPath = new GraphicsPath(FillMode.Winding);
            switch (Shape)
            {
                case BeamShape.Rectangle:
                    UnitPath.AddRectangle(new RectangleF(0, 0, 1, 1));
                    break;
                case BeamShape.Polygon:
                    if (PolygonVertices != null && PolygonVertices.Count >= 3)
                        UnitPath.AddPolygon(PolygonVertices.ToArray());
                    else
                        UnitPath.AddRectangle(new RectangleF(0, 0, 1, 1));
                    break;
                default:
                    UnitPath.AddEllipse(new RectangleF(0, 0, 1, 1));
                    break;
            }
            return UnitPath;
        }
    }
}
