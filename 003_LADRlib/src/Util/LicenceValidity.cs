using System;

namespace LADRlib.Util
{
    /// <summary>
    /// An enumerator for whether a licence is valid, and if not why
    /// </summary>
    [Serializable]
    public enum LicenceValidity
    {
        /// <summary>
        /// Valid is 6 and None is 0, so a default value is neither valid nor a named failure.
        /// </summary>
        None = 0,
        Invalid_UnknownLicence = 1,
        Invalid_Blocked = 2,
        Invalid_InactiveLicence = 3,
        Invalid_ExpiredLicence = 4,
        Invalid_NoAllocations = 5,
        Valid = 6
    }
}
