using System;

namespace LADRlib.LogBook
{
    /// <summary>
    /// The Provenance of Log Entries to determine how to treat them during timeperiod assessment
    /// </summary>
    [Serializable]
    public enum EntryProvenance
    {
        /// <summary>
        /// Explicit values keep stored entry provenance stable.
        /// </summary>
        LogBookFile = 0,
        DataFile = 1,
        ManualInput = 2,
        LaserLogFile = 3
    }
}
