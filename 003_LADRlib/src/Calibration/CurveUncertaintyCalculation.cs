using System;

namespace LADRlib.Calibration
{
    /// <summary>
    /// Enumerator for knowing the different ways of determing the uncertainty for an RBF calibration
    /// </summary>
    [Serializable]
    public enum CurveUncertaintyCalculation
    {
        /// <summary>
        /// Uncertainty determined by the distance of time period mean values from the curve.
        /// </summary>
        MeanMissfitTimeperiods = 0,

        /// <summary>
        /// Uncertainty determined by the distance of sweep values from the curve.
        /// </summary>
        MeanMissfitSweeps = 1
    }
}
