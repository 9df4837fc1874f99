namespace LADRlib.Util
{
    /// <summary>
    /// An enumerator for the supported text encodings
    /// </summary>
    public enum TextEncoding
    {
        /// <summary>
        /// UTF8 is 0 and so the default encoding.
        /// </summary>
        UTF8 = 0,
        ASCII = 1
    }
}
