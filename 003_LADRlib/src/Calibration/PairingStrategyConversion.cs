/*
 * Parses the text of the "Quant.PairingStrategy" setting into a CalNormPairingStrategy value.
 */
using System;

namespace LADRlib.Calibration
{
    public static class PairingStrategyConversion
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "closesttime", a string with surrounding
        /// spaces, or null all reach the throw.
        /// </summary>
        public static CalNormPairingStrategy FromString(string value)
        {
            switch (value)
            {
                case "ClosestDistance":
                    return CalNormPairingStrategy.ClosestDistance;
                case "ClosestTime":
                    return CalNormPairingStrategy.ClosestTime;
                case "SameProjectSweep":
                    return CalNormPairingStrategy.SameProjectSweep;
                case "InterpolateIS":
                    return CalNormPairingStrategy.InterpolateIS;
            }
            throw new Exception("Unsupported value \"" + value + "\" for setting \"Quant.PairingStrategy\".");
        }
    }
}
