/*
 * Describes how one plotted series looks (visibility, highlight, colour, dash, stroke width and
 * cap, marker shape and size) and turns those settings into GDI+ objects. Fields are written to
 * XML under short element names. MarkerPath outlines a marker around a point, and MarkerBrush and
 * PlotPen build fresh drawing objects from the colour and line settings. CustomDashPresent both
 * reports whether a custom dash applies and repairs a missing pattern; PlotPen, Set and
 * GetHashCode all rely on it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;


namespace LADRlib.Plotting
{

    [Serializable()]
    public class PlotProperties
    {

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create instances before filling
        /// fields, and Clone uses it too.
        /// </summary>
        public PlotProperties()
        {
        }
        /// <summary>
        /// Stores a clone, so later changes to the caller's Colour object do not reach this
        /// instance.
        /// </summary>
        public PlotProperties(Misc.Colour Col)
        {
            this.DisplayColour = Col.Clone();
        }
        /// <summary>
        /// Stored XML holds these short element names, so renaming one stops it matching previously
        /// written files.
        /// </summary>
        [XmlElement(ElementName = "V")]
        public bool Visible = true;
        [XmlElement(ElementName = "HL")]
        public bool HiLighted = false;
        [XmlElement(ElementName = "DS")]
        public DashStyle DashStyle = DashStyle.Solid;
        /// <summary>
        /// Used only when DashStyle is Custom; CustomDashPresent replaces it when it is null or has
        /// fewer than two entries.
        /// </summary>
        [XmlElement(ElementName = "CDS")]
        public float[] CustomDashStyle;
        [XmlElement(ElementName = "SW")]
        public float StrokeWidth = 1;
        [XmlElement(ElementName = "DC")]
        public Misc.Colour DisplayColour = new Misc.Colour(true);
        [XmlElement(ElementName = "MS")]
        public int MarkerSize = 10;
        [XmlElement(ElementName = "M")]
        public MarkerShape Marker;
        [XmlElement(ElementName = "C")]
        public LineCap StrokeCap;


        /// <summary>
        /// Returns a new path centred on Location; Square and Circle fill a MarkerSize box, and any
        /// other shape value gives an empty path.
        /// </summary>
        public GraphicsPath MarkerPath(PointF Location)
        {
            GraphicsPath ReturnPath = new GraphicsPath();
            float sizef = this.MarkerSize;
            float halfsize = sizef / 2;
            // With MarkerSize 10, quartersize is 2.5 and quarterhalfsize 1.25, so the Cross centre
            // square spans X-1.25 to X+1.25.
            float quartersize = sizef /  4;
            float quarterhalfsize = quartersize / 2;
            switch (this.Marker)
            {
                case MarkerShape.Square:
                    ReturnPath.AddRectangle(new RectangleF(Location.X - halfsize, Location.Y - halfsize, sizef, sizef));
                    break;
                case MarkerShape.Circle:
                    ReturnPath.AddEllipse(new RectangleF(Location.X - halfsize, Location.Y - halfsize, sizef, sizef));
                    break;
                // Base on Y+halfsize, apex at Y-halfsize; CloseFigure adds the edge back to the
                // first point.
                case MarkerShape.Triangle:
                    System.Collections.Generic.List<PointF> pts = new System.Collections.Generic.List<PointF>();
                    pts.Add(new PointF(Location.X - halfsize, Location.Y + halfsize));
                    pts.Add(new PointF(Location.X, Location.Y - halfsize));
                    pts.Add(new PointF(Location.X + halfsize, Location.Y + halfsize));
                    ReturnPath.AddLines(pts.ToArray());
                    ReturnPath.CloseFigure();
                    break;
                // The centre square plus copies shifted by quartersize right, left, down and up
                // make a plus sign three squares wide, 7.5 units for MarkerSize 10.
                case MarkerShape.Cross:
                    ReturnPath.AddRectangle(new RectangleF(Location.X - quarterhalfsize, Location.Y - quarterhalfsize, quartersize, quartersize));
                    ReturnPath.AddRectangle(new RectangleF(Location.X - quarterhalfsize + quartersize, Location.Y - quarterhalfsize, quartersize, quartersize));
                    ReturnPath.AddRectangle(new RectangleF(Location.X - quarterhalfsize - quartersize, Location.Y - quarterhalfsize, quartersize, quartersize));
                    ReturnPath.AddRectangle(new RectangleF(Location.X -quarterhalfsize, Location.Y - quarterhalfsize + quartersize, quartersize, quartersize));
                    ReturnPath.AddRectangle(new RectangleF(Location.X - quarterhalfsize, Location.Y - quarterhalfsize - quartersize, quartersize, quartersize));
                    break;
                default:
                    break;
            }
            return ReturnPath;
        }
        /// <summary>
        /// Each read creates a new SolidBrush from the current colour.
        /// </summary>
        [XmlIgnore]
        public SolidBrush MarkerBrush
        {
            get
            {
                return new SolidBrush(this.DisplayColour.ToNativeObject());
            }
        }
        /// <summary>
        /// Each read creates a new Pen; only EndCap comes from StrokeCap, while the start cap stays
        /// at the Pen default and the join is always round.
        /// </summary>
        [XmlIgnore]
        public Pen PlotPen
        {
            get
            {
                Pen ReturnPen = new Pen(this.DisplayColour.ToNativeObject());
                if (this.CustomDashPresent())
                {
                    ReturnPen.DashPattern = this.CustomDashStyle;
                    ReturnPen.DashStyle = DashStyle.Custom;
                }
                else
                {
                    ReturnPen.DashStyle = this.DashStyle;
                }
                ReturnPen.Width = this.StrokeWidth;
                ReturnPen.EndCap = this.StrokeCap;
                ReturnPen.LineJoin = LineJoin.Round;
                return ReturnPen;
            }
        }
        /// <summary>
        /// True exactly when DashStyle is Custom, and in that case it first replaces a null, empty
        /// or one-entry pattern with pattern 0, so read-only callers can still change
        /// CustomDashStyle.
        /// </summary>
        public bool CustomDashPresent()
        {
            if (this.DashStyle != DashStyle.Custom)
            {
                return false;
            }
            if (this.CustomDashStyle == null)
            {
                this.ResetCustomDashStyle();
            }
            else if (this.CustomDashStyle.Length <= 1)
            {
                this.ResetCustomDashStyle();
            }
            return true;
        }

        private void ResetCustomDashStyle()
        {
            this.CustomDashStyle = CustomDashPatterns.GetDashPattern(0);
        }

        public PlotProperties Clone()
        {
            PlotProperties ReturnPP = new PlotProperties();
            ReturnPP.Set(this);
            return ReturnPP;
        }

        /// <summary>
        /// Colour is cloned and the dash array copied element by element; when OtherPP's dash does
        /// not apply, this array is set to null even if OtherPP holds one.
        /// </summary>
        public void Set(PlotProperties OtherPP)
        {
            this.Visible = OtherPP.Visible;
            this.HiLighted = OtherPP.HiLighted;
            this.DisplayColour = OtherPP.DisplayColour.Clone();
            this.DashStyle = OtherPP.DashStyle;
            // This call can reset OtherPP's own dash array before it is copied.
            if (OtherPP.CustomDashPresent())
            {
                int SourceLength = OtherPP.CustomDashStyle.Length;
                this.CustomDashStyle = new float[SourceLength];
                OtherPP.CustomDashStyle.CopyTo(this.CustomDashStyle, 0);
            }
            else
            {
                this.CustomDashStyle = null;
            }
            this.StrokeWidth = OtherPP.StrokeWidth;
            this.StrokeCap = OtherPP.StrokeCap;
            this.MarkerSize = OtherPP.MarkerSize;
            this.Marker = OtherPP.Marker;
        }
        /// <summary>
        /// Multiply-add over 17 and 31 inside unchecked, so overflow wraps. A null colour is
        /// skipped, and the dash array adds its reference hash, so equal contents in separate
        /// arrays hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = 17;
                result = result * 31 + this.Visible.GetHashCode();
                result = result * 31 + this.HiLighted.GetHashCode();
                if (this.DisplayColour != null)
                {
                    result = result * 31 + this.DisplayColour.GetHashCode();
                }
                result = result * 31 + this.DashStyle.GetHashCode();
                if (this.CustomDashPresent())
                {
                    result = result * 31 + this.CustomDashStyle.GetHashCode();
                }
                result = result * 31 + this.StrokeWidth.GetHashCode();
                result = result * 31 + this.StrokeCap.GetHashCode();
                result = result * 31 + this.MarkerSize.GetHashCode();
                result = result * 31 + this.Marker.GetHashCode();
                return result;
            }
        }
    }

}
