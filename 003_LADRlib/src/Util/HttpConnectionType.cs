namespace LADRlib.Util
{
    /// <summary>
    /// Enumeration to define connection type
    /// </summary>
    public enum HttpConnectionType
    {
        /// <summary>
        /// Restricted
        /// </summary>
        Restricted,

        /// <summary>
        /// Unrestricted
        /// </summary>
        Unrestricted
    }
}
