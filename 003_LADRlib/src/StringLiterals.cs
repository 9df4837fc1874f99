using System;

namespace LADRlib
{
    /// <summary>
    /// These are shared option values compared as plain strings, so renaming one changes how saved
    /// settings are matched.
    /// </summary>
    public static class StringLiterals
    {
        //Gas Blank Quant
        public const String GasBlank_FitStyle_Sweeps = "Sweeps";
        /// <summary>
        /// Note that the Sweeps values of GasBlank and Calibration are the same string.
        /// </summary>
        public const String GasBlank_FitStyle_Means = "Means";
        public const String GasBlank_NumReadingsCollation_BracketingIntervals = "BracketingIntervals";
        public const String GasBlank_NumReadingsCollation_IntervalBehind = "IntervalBehind";
        public const String GasBlank_NumReadingsCollation_All = "AllIntervals";

        //Calibration Quant
        public const String Calibration_FitStyle_Sweeps = "Sweeps";
        public const String Calibration_FitStyle_MeanRatio = "MeanRatio";
        public const String Calibration_FitStyle_RatioOfMeans = "RatioOfMeans";
        public const String Calibration_PairingStrategy_ClosestDistance = "ClosestDistance";
        public const String Calibration_PairingStrategy_ClosestTime = "ClosestTime";
        public const String Calibration_PairingStrategy_SameProjectSweep = "SameProjectSweep";
        public const String Calibration_PairingStrategy_InterpolateIS = "InterpolateIS";
    }
}
