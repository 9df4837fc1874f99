using System;

namespace LADRlib.LogBook
{
    /// <summary>
    /// An enum for how to assess if laser configs/details match this one
    /// </summary>
    [Serializable]
    public enum LaserParamsMaskMatching
    {
        /// <summary>
        /// All is the implicit 0, so by default every parameter must match.
        /// </summary>
        All,
        None,
        SpotSizeOnly
    }
}
