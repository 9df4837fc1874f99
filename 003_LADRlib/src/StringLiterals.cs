/*
 * Holds fixed strings used as option values and as the text the composition-unit choosers show. It
 * converts CompositionDisplayType values to that text and back, and recognises uncertainty-level
 * descriptions by how they start. All matching is exact and case-sensitive.
 */
using System;
using LADRlib.SRM;

namespace LADRlib
{
    public static class StringLiterals
    {
        //Gas Blank Quant
        public const String GasBlank_FitStyle_Sweeps = "Sweeps";
        /// <summary>
        /// Both gas-blank and calibration fit styles use "Sweeps", so a bare string comparison
        /// cannot tell which option group a value came from.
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

        //Composition units, as the unit choosers show them
        public const String CompositionDisplay_WeightPercent = "wt%";
        /// <summary>
        /// These strings are exactly what CompositionDisplayTypeToString returns, and "wt%" is also
        /// its fallback.
        /// </summary>
        public const String CompositionDisplay_PPM = "ppm";
        public const String CompositionDisplay_AutoPPM = "Auto (ppm/wt%)";
        public const String CompositionDisplay_WeightPercentCompound = "wt% (compound)";
        public const String CompositionDisplay_PPMCompound = "ppm (compound)";
        public const String CompositionDisplay_Ratio = "Ratio";
        public const String CompositionDisplay_Both = "wt% and Ratio";

        /// <summary>
        /// The default branch covers WeightPercent and any value without a case of its own, so all
        /// of them map to "wt%".
        /// </summary>
        public static String CompositionDisplayTypeToString(CompositionDisplayType DisplayType)
        {
            switch (DisplayType)
            {
                case CompositionDisplayType.PPM: return CompositionDisplay_PPM;
                case CompositionDisplayType.AutoPPM: return CompositionDisplay_AutoPPM;
                case CompositionDisplayType.WeightPercentCompound: return CompositionDisplay_WeightPercentCompound;
                case CompositionDisplayType.PPMCompound: return CompositionDisplay_PPMCompound;
                case CompositionDisplayType.Ratio: return CompositionDisplay_Ratio;
                case CompositionDisplayType.Both: return CompositionDisplay_Both;
                default: return CompositionDisplay_WeightPercent;
            }
        }

        /// <summary>
        /// The reverse of CompositionDisplayTypeToString; text it never gives throws.
        /// </summary>
        public static CompositionDisplayType StringToCompositionDisplayType(String DisplayType)
        {
            // Every enum value is converted and compared, and the first match wins. Several values
            // can map to "wt%", so that text returns the first such value in Enum.GetValues order,
            // which is sorted by numeric value.
            foreach (CompositionDisplayType T in Enum.GetValues(typeof(CompositionDisplayType)))
            {
                // The == comparison is exact and case-sensitive, so "PPM" or "ppm " matches
                // nothing.
                if (CompositionDisplayTypeToString(T) == DisplayType) return T;
            }
            // A null input also ends up here, because no converted value equals null.
            throw new ArgumentException("Unknown composition unit \"" + DisplayType + "\".");
        }

        //Uncertainty levels, by the start of the description of their combined error
        public const String UncertaintyLevel_U1 = "Signal Precision";
        /// <summary>
        /// U4a and U4b do not overlap: their texts part at "Witho" versus "With ", so neither level
        /// matches the other.
        /// </summary>
        public const String UncertaintyLevel_U2 = "Quantification Precision";
        public const String UncertaintyLevel_U3a = "Within-Run Analytical Precision";
        public const String UncertaintyLevel_U3b = "Full Within-Lab Analytical Precision";
        public const String UncertaintyLevel_U3c = "Full Within-Lab Analytical Precision With Secondary Standard Correction";
        public const String UncertaintyLevel_U4a = "Full Analytical Uncertainty Without Secondary Standard Correction";
        public const String UncertaintyLevel_U4b = "Full Analytical Uncertainty With Secondary Standard Correction";

        /// <summary>
        /// The levels match by the start of the description, so a description carrying more
        /// (such as U1's "(Sample)") still matches, and U3c's also matches U3b.
        /// </summary>
        public static bool MatchesU1(String Description) { return MatchesLevel(Description, UncertaintyLevel_U1); }
        public static bool MatchesU2(String Description) { return MatchesLevel(Description, UncertaintyLevel_U2); }
        public static bool MatchesU3a(String Description) { return MatchesLevel(Description, UncertaintyLevel_U3a); }
        public static bool MatchesU3b(String Description) { return MatchesLevel(Description, UncertaintyLevel_U3b); }
        /// <summary>
        /// A U3b check is also true for any U3c description, so callers testing several levels need
        /// to check U3c before U3b.
        /// </summary>
        public static bool MatchesU3c(String Description) { return MatchesLevel(Description, UncertaintyLevel_U3c); }
        public static bool MatchesU4a(String Description) { return MatchesLevel(Description, UncertaintyLevel_U4a); }
        public static bool MatchesU4b(String Description) { return MatchesLevel(Description, UncertaintyLevel_U4b); }

        /// <summary>
        /// True when the description starts with any known level. A U3c description satisfies both
        /// U3b and U3c, but the result is still just true.
        /// </summary>
        public static bool MatchesUncertaintyLevel(String Description)
        {
            return MatchesU1(Description) || MatchesU2(Description) || MatchesU3a(Description) || MatchesU3b(Description) ||
                MatchesU3c(Description) || MatchesU4a(Description) || MatchesU4b(Description);
        }

        private static bool MatchesLevel(String Description, String Level)
        {
            // A null description gives false. Trim removes leading spaces, so "  Signal Precision
            // (Sample)" matches U1, but the ordinal comparison rejects "signal precision".
            return Description != null && Description.Trim().StartsWith(Level, StringComparison.Ordinal);
        }
    }
}
