using System;

namespace LADRlib.SRM
{
    /// <summary>
    /// The supported elemental composition units that are displayable
    /// </summary>
    [Serializable]
    public enum CompositionDisplayType
    {
        /// <summary>
        /// Explicit numbers keep saved display choices stable.
        /// </summary>
        WeightPercent = 0,
        PPM = 1,
        AutoPPM = 2,
        WeightPercentCompound = 3,
        PPMCompound = 4,
        Ratio = 5,
        Both = 6
    }

}
