namespace LADRlib.LogBook
{
    /// <summary>
    /// known format enum
    /// </summary>
    public enum LogBookFormatType
    {
        /// <summary>
        /// Unknown is the implicit 0 and the default.
        /// </summary>
        Unknown,
        SourceFiles,
        CODES,
        Universal
    }
}
