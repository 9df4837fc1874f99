using System;

namespace LADRlib.Util
{
    /// <summary>
    /// An enumerator for the various licencing states that the LADR instance can be in at any one time
    /// </summary>
    [Serializable]
    public enum LicencingStateMachine
    {
        /// <summary>
        /// Currently not licenced, or the licence/allocation has expired
        /// </summary>
        MustCallIn,

        /// <summary>
        /// Licenced, not using offline mode, and not expired.
        /// </summary>
        ValidLicence,

        /// <summary>
        /// Licenced, but the licence is invalid for some reason (expired/blocked/etc)
        /// </summary>
        InvalidLicence,

        /// <summary>
        /// Licenced in offline mode and still within the operating period
        /// </summary>
        Offline
    }
}
