namespace LADRlib.Processing.LaserTimes
{
    /// <summary>
    /// Enumeration of the different types of laser timing problems we know about
    /// </summary>
    public enum LaserTimeProblemType
    {
        /// <summary>
        /// None is the implicit 0, meaning no problem found.
        /// </summary>
        None,
        MissingTime,
        AnomalousTime,
        TimesReversed
    }
}
