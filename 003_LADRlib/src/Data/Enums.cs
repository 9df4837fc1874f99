namespace LADRlib.Data
{
    /// <summary>
    /// Whether a data point holds counts or counts per second
    /// </summary>
    public enum DataPointDataType
    {
        /// <summary>
        /// Counts is 0, so an unset field defaults to raw counts.
        /// </summary>
        Counts = 0,
        CPS = 1
    }

    /// <summary>
    /// How to search for a data point relative to a position
    /// </summary>
    public enum DataPointSearch
    {
        /// <summary>
        /// Closest is 0 and so the default search.
        /// </summary>
        Closest = 0,
        ClosestNext = 1,
        ClosestPrev = 2,
        Next = 3,
        Prev = 4
    }

    /// <summary>
    /// How the uncertainty of a data point was set
    /// </summary>
    public enum DataPointUncertaintyType
    {
        /// <summary>
        /// NeverSet is 0 so an uninitialised point is distinguishable from Unknown.
        /// </summary>
        NeverSet = 0,
        Unknown = 1,
        Poisson = 2,
        Fixed = 3
    }

    /// <summary>
    /// Which data to view
    /// </summary>
    public enum DataViewOption
    {
        Measured = 0,
        Both = 1,
        ViewOnly = 2,
        ViewAuto = 3
    }

    /// <summary>
    /// Which data values a filter is applied to
    /// </summary>
    public enum FilterOn
    {
        Counts = 0,
        CPS = 1
    }

    /// <summary>
    /// Known filter types
    /// </summary>
    public enum FilterType
    {
        LowPass = 0,
        HighPass = 1,
        BandPass = 2,
        /// <summary>
        /// The member name is used as written by any code that parses it.
        /// </summary>
        Knotch = 3
    }

    /// <summary>
    /// Known reasons why getting data failed
    /// </summary>
    public enum GetDataErrorType
    {
        /// <summary>
        /// None is 0, so a default value means no failure; all other members are down-hole
        /// failures.
        /// </summary>
        None = 0,
        DownHole_NoSample = 1,
        DownHole_NoQS = 2,
        DownHole_NoModel = 3,
        DownHole_NoLaserTimeForSample = 4,
        DownHole_AnalysisIntervalOutsideModelInterval = 5
    }

    /// <summary>
    /// Whether robust statistics are computed for a background or a signal
    /// </summary>
    public enum RobustType
    {
        Background = 0,
        Signal = 1
    }
}
