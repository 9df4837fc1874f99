/*
 * Holds the styling of a plotted line (stroke width, colour, dash style, an optional custom dash
 * pattern and an end cap) as public fields that XML serialization writes under short element
 * names. On request it turns these into a GDI+ Pen. Clone and Set copy all five settings between
 * instances, and PlotPen builds a fresh pen from them each time it is read. CustomDashPresent
 * decides whether the custom pattern applies. Set, PlotPen and GetHashCode all call it, so any of
 * them can fill in a default pattern on the object they read.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using LADRlib.Misc;

namespace LADRlib.Plotting
{
    [Serializable()]
    public class LineProperties
    {
        #region MemberVariables
        [XmlElement(ElementName="SW")]
        public float StrokeWidth = 1;
        [XmlElement(ElementName = "DC")]
        public Colour DisplayColour = new Colour(true);
        [XmlElement(ElementName = "DS")]
        public DashStyle DashStyle = DashStyle.Solid;
        [XmlElement(ElementName = "CDS")]
        public float[] CustomDashStyle = null;
        [XmlElement(ElementName = "C")]
        public LineCap StrokeCap = LineCap.Flat;
        #endregion
        #region Constructors
        public LineProperties()
        {
        }
        public LineProperties(Colour Col)
        {
            this.DisplayColour = Col.Clone();
        }
        #endregion
        public LineProperties Clone()
        {
            // Clone goes through Set, so the copy gets its own newly allocated dash array.
            LineProperties cLP = new LineProperties();
            cLP.Set(this);
            return cLP;
        }
        public void Set(LineProperties OtherPP)
        {
            //Property will just return a new pen to us, we don't need to worry
            //about copy contructors
            this.DisplayColour = OtherPP.DisplayColour.Clone();
            this.DashStyle = OtherPP.DashStyle;
            // Calling this on the source can also replace the source's own pattern if it had fewer
            // than two entries.
            if (OtherPP.CustomDashPresent())
            {
                // GetUpperBound(0) + 1 is the length of this one-dimensional array; a new array is
                // allocated and filled so the two instances do not share it.
                Int32 iLength = OtherPP.CustomDashStyle.GetUpperBound(0) + 1;
                this.CustomDashStyle = new float[iLength];
                OtherPP.CustomDashStyle.CopyTo(this.CustomDashStyle, 0);
            }
            else
            {
                this.CustomDashStyle = null;
            }
            this.StrokeWidth = OtherPP.StrokeWidth;
            this.StrokeCap = OtherPP.StrokeCap;
        }
        /// <summary>
        /// XmlIgnore keeps the pen out of serialized output.
        /// </summary>
        [XmlIgnore]
        public Pen PlotPen
        {
            get
            {
                // Create a new pen object, NOTE! THIS MEANS USERS NEED TO DISPOSE OF THEIR OWN BITS...
                Pen resultPen = new Pen(this.DisplayColour.ToNativeObject());

                //This allows for custom dashes, because they need some more handling
                if(this.CustomDashPresent())
                {
                    // The pattern is assigned before DashStyle is switched to Custom.
                    resultPen.DashPattern = CustomDashStyle;
                    resultPen.DashStyle = DashStyle.Custom;
                }
                else
                {
                    resultPen.DashStyle = this.DashStyle;
                }

                resultPen.Width = StrokeWidth;
                resultPen.EndCap = StrokeCap;
                resultPen.LineJoin = LineJoin.Round;

                return resultPen;
            }
        }
        /// <summary>
        /// Returns true exactly when DashStyle is Custom. In that case a null or single-entry
        /// pattern is first replaced by CustomDashPatterns.GetDashPattern(0), so a call can change
        /// this instance.
        /// </summary>
        public Boolean CustomDashPresent()
        {
            if (this.DashStyle == DashStyle.Custom)
            {
                //Courier New Style
                if (this.CustomDashStyle == null || CustomDashStyle.Length <= 1)
                {
                    ResetCustomDashStyle();
                }
                return true;
            }
            else { return false; }
        }
        private void ResetCustomDashStyle()
        {
            this.CustomDashStyle = CustomDashPatterns.GetDashPattern(0);
        }

        /// <summary>
        /// Combines the fields with a 17/31 multiply-and-add; the dash array's hash joins in only
        /// when custom dashes apply.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 31 + this.DisplayColour.GetHashCode();
            hash = hash * 31 + this.DashStyle.GetHashCode();
            if (CustomDashPresent())
            {
                hash = hash * 31 + this.CustomDashStyle.GetHashCode();
            }
            hash = hash * 31 + this.StrokeWidth.GetHashCode();
            hash = hash * 31 + this.StrokeCap.GetHashCode();
            return hash;
        }
    }
}
