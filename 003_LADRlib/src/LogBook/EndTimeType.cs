namespace LADRlib.LogBook
{
    /// <summary>
    /// An enum for what methods we can use to determine an end time
    ///</summary>
    public enum EndTimeType
    {
        /// <summary>
        /// Guess is 0 and the default end time method.
        /// </summary>
        Guess = 0,
        EndOfLogEntry = 1,
        MSTriggerOff = 2
    }
}
