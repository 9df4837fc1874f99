namespace LADRlib.Plotting
{
    /// <summary>
    /// Known chart axis scales
    /// </summary>
    public enum ChartAxisType
    {
        /// <summary>
        /// Linear is 0 and the default scale.
        /// </summary>
        Linear = 0,
        Log = 1,
        SymLog = 2,
        ECDF = 3
    }

    /// <summary>
    /// Known marker shapes for plots
    /// </summary>
    public enum MarkerShape
    {
        /// <summary>
        /// Square is 0 and the default marker.
        /// </summary>
        Square = 0,
        Circle = 1,
        Triangle = 2,
        Cross = 3
    }
}
