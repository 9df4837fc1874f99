using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LADRlib.Data
{
    /// <summary>
    /// The ancillary channels of a project or of one loaded data file, one list per channel.
    /// </summary>
    [Serializable]
    public class AncillaryDataSet
    {
        [XmlArrayItem("ADL")]
        public List<AncillaryDataList> Data = new List<AncillaryDataList>();

        public AncillaryDataSet() { }

        /// <summary>
        /// True when any channel holds a reading.
        /// </summary>
        public bool AnyData()
        {
            return Data.Any(L => L.Data.Count > 0);
        }
    }
}
