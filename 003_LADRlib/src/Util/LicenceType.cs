using System;

namespace LADRlib.Util
{
    /// <summary>
    /// An enumerator for the known licence types
    /// </summary>
    [Serializable]
    public enum LicenceType
    {
        /// <summary>
        /// Unknown is 0, the value of an unset licence type.
        /// </summary>
        Unknown = 0,
        LADR_STANDARD = 1,
        LADR_STUDENT = 2,
        LADR_EVALUATION = 3,
        LADR_SITE = 4,
        LADR_OFFLINE = 5,
        LADR_SHARED = 6
    }
}
