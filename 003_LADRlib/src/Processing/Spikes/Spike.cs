using System;
using System.Linq;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Data;
using LADRlib.RuleSet;


namespace LADRlib.Processing.Spikes
{
    [Serializable()]
    public class Spike
    {
        /// <summary>
        /// Short XML element names keep saved files compact.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SDTS")]
        public TimePeriod SourceDetectionTimespan; // for information purposes

        [System.Xml.Serialization.XmlElement("DM")]
        public SpikeDetectionMethod DetectionMethod; // for information purposes

        [System.Xml.Serialization.XmlElement("U")]
        public bool SpikeRemovalUndoneByUser; // set to TRUE whenever the user chooses to step s**t up knowing it might be a spike.

        [System.Xml.Serialization.XmlElement("OSD")]
        public LADRlib.Data.DataList OriginalSpikeData; // the original spike data.

        /// <summary>
        /// Not serialized itself; the element is stored inside OriginalSpikeData.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Isotope Element
        {
            get
            {
                return OriginalSpikeData != null ? OriginalSpikeData.Element : null;
            }
            set
            {
                // Setting an element with no data creates a DataList to hold it.
                if (OriginalSpikeData == null)
                    OriginalSpikeData = new DataList(value);
                else 
                    OriginalSpikeData.Element = value;
            }
        }

        public Spike()
        {

        }

        public Spike Clone()
        {
            Spike Ret = new Spike();
            if (SourceDetectionTimespan != null)
                Ret.SourceDetectionTimespan = SourceDetectionTimespan.Clone();
            Ret.DetectionMethod = DetectionMethod;
            if(OriginalSpikeData != null)
                Ret.OriginalSpikeData = OriginalSpikeData.Clone();
            Ret.SpikeRemovalUndoneByUser = SpikeRemovalUndoneByUser;
            return Ret;
        }

        /// <summary>
        /// Returns 0.0 with no data and the point's own time for a single point. Otherwise it
        /// returns the midpoint of the time span.
        /// </summary>
        public double Location()
        {
            // spike location doesnt really need to be a precise thing
            // however it gets used alot
            // note that its supposed to calculate the MIDPOINT of the spike
            // because thats how it was used before, however,
            // i am pretty sure the maximum point of a spike is a better measurement
            // but for the same of the algorithms that use it, the midpoint is good
            // so dont change yet (until spike location is reevaluated)

            if (OriginalSpikeData != null && OriginalSpikeData.Count > 0)
            {
                if (OriginalSpikeData.Count == 1) // degenerate case
                    return OriginalSpikeData.MassData[0].TimePoint;
                else
                    return OriginalSpikeData.TimeSpan.MidPoint;  
            }
            else
                return 0.0;
        }
        
        /// <summary>
        /// Fewer than three points never count as a valid spike.
        /// </summary>
        public bool IsValid()
        {
            if (OriginalSpikeData == null)
                return false;
            if (OriginalSpikeData.Count < 3)
                return false;

            return true;
        }
        
        /// <summary>
        /// Returns a clone of the first point with the highest counts. Gives null for empty data
        /// and throws if OriginalSpikeData is null.
        /// </summary>
        public DataPoint GetMaximum()
        {
            // we need to check the maximum of the spike not where the fit function produces the maximum
            // because we want to know where the data actually hit the top not where the equation said it would
            // (or else we may remove a data point that actually contains data just because it was slightly lower than the equation suggested)

            // this function should do that, it checks the SPIKE DATA for the maximum.

            DataPoint Ret = null;
            // Starting at MinValue means any count wins. With strict >, ties keep the earliest
            // point.
            double MaxCounts = double.MinValue;
            foreach (var d in OriginalSpikeData.MassData)
            {
                if (d.Counts.Number > MaxCounts)
                {
                    Ret = d.Clone();
                    MaxCounts = d.Counts.Number;
                }
            }
            return Ret;
        }

        // just return the element and time span;
        public override string ToString()
        {
            if (OriginalSpikeData == null)
                return "[Invalid Spike]";
            if (Element == null)
                return "[Invalid Spike]";
            return Element.ToString() + " [" + OriginalSpikeData.TimeSpan.ToString() + "]";
        }

    }

}
