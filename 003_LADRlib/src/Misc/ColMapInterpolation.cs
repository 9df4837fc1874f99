namespace LADRlib.Misc
{
    /// <summary>
    /// Interpolation enumerator
    /// </summary>
    public enum ColMapInterpolation
    {
        /// <summary>
        /// None is the implicit 0 and the default.
        /// </summary>
        None,
        Linear,
        Cubic
    };
}
