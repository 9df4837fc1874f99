/*
 * Compares time points held as doubles within a tolerance, 1e-6 by default, so values that differ
 * only by rounding noise are treated as equal. Each two-argument form delegates to its
 * three-argument overload.
 */
using System;

namespace LADRlib.MathLib
{
    public static class TimePointComparison
    {
        public const double DefaultTimingPrecision = 0.000001;
        public static bool Equals(double TP1, double TP2)
        { return Equals(TP1, TP2, DefaultTimingPrecision); }
        public static bool Equals(double TP1, double TP2, double Precision)
        { return (Math.Abs(TP1 - TP2) < Precision); }

        public static bool LessThan(double TP1, double TP2)
        { return LessThan(TP1, TP2, DefaultTimingPrecision); }

        /// <summary>
        /// A value within Precision also counts as less: LessThan(1.0000005, 1.0) is true.
        /// </summary>
        public static bool LessThan(double TP1, double TP2, double Precision)
        { return (TP1 < (TP2 + Precision)); }

        public static bool GreaterThan(double TP1, double TP2)
        { return GreaterThan(TP1, TP2, DefaultTimingPrecision); }

        public static bool GreaterThan(double TP1, double TP2, double Precision)
        { return (TP1 > (TP2 - Precision)); }

        public static bool LessThanOrEqualTo(double TP1, double TP2)
        { return LessThanOrEqualTo(TP1, TP2, DefaultTimingPrecision); }
        public static bool LessThanOrEqualTo(double TP1, double TP2, double Precision)
        {
            // True whenever TP1 < TP2 + Precision: 1.0000005 against 1.0 passes, while 1.00001
            // does not.
            return (TimePointComparison.Equals(TP1, TP2, Precision)
                    || TimePointComparison.LessThan(TP1, TP2, Precision));
        }

        public static bool GreaterThanOrEqualTo(double TP1, double TP2)
        { return GreaterThanOrEqualTo(TP1, TP2, DefaultTimingPrecision); }
        public static bool GreaterThanOrEqualTo(double TP1, double TP2, double Precision)
        {
            return (TimePointComparison.Equals(TP1, TP2, Precision)
                    || TimePointComparison.GreaterThan(TP1, TP2, Precision));
        }
    }
}
