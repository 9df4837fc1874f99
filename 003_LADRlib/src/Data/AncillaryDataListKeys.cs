namespace LADRlib.Data
{
    /// <summary>
    /// Known keys of ancillary data lists
    /// </summary>
    public static class AncillaryDataListKeys
    {
        /// <summary>
        /// Used as a dictionary key, so the exact spelling and case matter.
        /// </summary>
        public const string TOFWERK_TotalIonCounts = "TOFWERK-TOTAL-ION-COUNTS";
    }
}
