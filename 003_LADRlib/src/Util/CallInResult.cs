using System;

namespace LADRlib.Util
{
    /// <summary>
    /// An enumerator for the results of a licence call in
    /// </summary>
    [Serializable]
    public enum CallInResult
    {
        /// <summary>
        /// OK is the highest value, not 0, so a default-initialised result reads as
        /// Error_Incomplete.
        /// </summary>
        Error_Incomplete = 0,
        Error_ServerError = 1,
        Error_UserError = 2,
        Error_TooManyAttempts = 3,
        Error_Restricted = 4,
        Error_OfflineOnly = 5,
        OK = 6
    }
}
