using System;

namespace LADRlib.Calibration
{
    /// <summary>
    /// Defines the way in which Calibrations are matched with standards.
    /// </summary>
    [Serializable]
    public enum CalNormPairingStrategy
    {
        
        /// <summary>
        /// The calibration and standard file must be in the same sweep to be paired.
        /// </summary>
        SameProjectSweep=0,

        /// <summary>
        /// the calibration will be paired with the available standard with the closest time to it.
        /// </summary>
        ClosestTime=1,

        /// <summary>
        /// the calibration will be paired with the available closest spatially.
        /// </summary>
        ClosestDistance=2,

        /// <summary>
        /// Interpolate an IS abundance assessed as equivalent in the calibration.
        /// </summary>
        InterpolateIS=3
    }
}
