namespace LADRlib.InterferenceTable
{
    /// <summary>
    /// An enum of the types of interference we know about
    /// </summary>
    public enum InterferenceType
    {
        /// <summary>
        /// Lower-case names are used as written; none is 0 and the default.
        /// </summary>
        none = 0,

        oxide = 1,

        argide = 2,

        isobaric = 3,

        other = 4
    }
}
