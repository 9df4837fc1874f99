namespace LADRlib.Processing.CleanUp
{
    /// <summary>
    /// Enumerator for known Raw Data Cleanup alg verions
    /// </summary>
    public enum RawDataCleanUpVersion
    {
        /// <summary>
        /// v0 is 1, not 0, because None takes 0; version numbers in names do not match values.
        /// </summary>
        None = 0,
        v0= 1,
        v1 = 2,
        v2 = 3
    }

    /// <summary>
    /// Enumerator for known ratio data cleanup alg versions
    /// </summary>
    public enum RatioCleanUpVersion
    {
        /// <summary>
        /// Here v1 equals 1, unlike RawDataCleanUpVersion.
        /// </summary>
        None = 0,
        v1 = 1,
        v2 = 2
    }
}
