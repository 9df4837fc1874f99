namespace LADRlib.Misc
{
    /// <summary>
    /// Options that tell some tables/functions how to deal with a number of levels of function in the profile
    /// </summary>
    public enum GlobalTarget
    {
        /// <summary>
        /// Order runs from widest to narrowest scope.
        /// </summary>
        Program,
        Profile,
        Project
    }

    /// <summary>
    /// Used to define if an option changing scope is limited to profile or project scope.
    /// </summary>
    public enum Target
    {
        Profile,
        Project
    }

    /// <summary>
    /// Ordered by rising severity, so numeric comparison gives severity order.
    /// </summary>
    public enum ValidationResult
    {
        OK,
        Information,
        Warning,
        Error
    };

    /// <summary>
    /// Which measure of variance to use
    /// </summary>
    public enum VarianceType
    {
        StandardDeviation,
        StandardError
    }
}
