namespace LADRlib.LogBook
{
    /// <summary>
    /// Enum to hold import styles, so that different import functions can use different interpretations (e.g. time vs entry)
    /// </summary>
    public enum ImportStyle
    {
        /// <summary>
        /// Unknown is the implicit 0 and the default style.
        /// </summary>
        Unknown,
        ByTime,
        ByFile,
        ByEntry
    }
}
