using System;
using System.Xml.Serialization;
using LADRlib.MathLib;

namespace LADRlib.Data
{
    /// <summary>
    /// One reading of an ancillary (non-mass) channel of a data file at a project time point.
    /// </summary>
    [Serializable]
    public class AncillaryDataPoint
    {
        [XmlElement(ElementName = "T")]
        public double TimePoint;

        [XmlElement(ElementName = "R")]
        public Value Reading;

        /// <summary>
        /// Optional text shown with the reading's marker on charts.
        /// </summary>
        [XmlElement(ElementName = "L")]
        public string Label;

        public AncillaryDataPoint() { }

        public AncillaryDataPoint Clone()
        {
            return new AncillaryDataPoint() { TimePoint = this.TimePoint, Reading = this.Reading?.Clone(), Label = this.Label };
        }
    }
}
