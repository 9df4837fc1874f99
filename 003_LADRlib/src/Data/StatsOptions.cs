namespace LADRlib.Data
{
    /// <summary>
    /// Options for computing statistics
    /// </summary>
    public static class StatsOptions
    {
        /// <summary>
        /// Whether to compute the advanced statistics
        /// </summary>
        public static bool ComputeAdvanced;
    }
}
