using System;

namespace LADRlib.Background
{
    /// <summary>
    /// Enumerator for knowing what sort of stats to calculate for the Background when computing
    /// </summary>
    [Serializable]
    public enum CurveFitStyle
    {
        /// <summary>
        /// Same member names as the calibration CurveFitStyle but a different type; the two are not
        /// interchangeable.
        /// </summary>
        Sweeps = 0,
        Means = 1
    }

}
