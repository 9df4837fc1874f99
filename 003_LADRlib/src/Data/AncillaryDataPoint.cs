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

        public AncillaryDataPoint() { }

        public AncillaryDataPoint Clone()
        {
            return new AncillaryDataPoint() { TimePoint = this.TimePoint, Reading = this.Reading?.Clone() };
        }
    }
}
