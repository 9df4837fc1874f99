namespace LADRlib.LogBook
{
    /// <summary>
    /// An enum for what methods we can use to determine a start time
    /// </summary>
    public enum StartTimeType
    {
        /// <summary>
        /// Guess is 0 and the default start time method.
        /// </summary>
        Guess = 0,
        StartOfLogEntry = 1,
        MSTriggerOn = 2
    }
}
