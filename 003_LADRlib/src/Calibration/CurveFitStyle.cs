using System;

namespace LADRlib.Calibration
{
    /// <summary>
    /// Enumerator for knowing how to compute a calibration equation, ie simple linear, MeanRatio, RatioOfMeans
    /// </summary>
    [Serializable]
    public enum CurveFitStyle
    {
        /// <summary>
        /// Distinct from the background CurveFitStyle, which has no RatioOfMeans.
        /// </summary>
        Sweeps = 0,
        MeanRatio = 1,
        RatioOfMeans = 2
    }

}
