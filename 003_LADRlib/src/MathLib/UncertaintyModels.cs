using System;
using System.Linq;

namespace LADRlib.MathLib
{
    // Revised 07/18/2012 to make LADR 1.1.6 compatible
    public static class UncertaintyModels
    {
        /// <summary>
        /// Poisson statistics for n counts
        /// </summary>
        /// <param name="Counts"></param>
        /// <returns></returns>
        public static double Poisson(double Counts)
        {
            // Zero counts return the smallest positive double instead of 0, so a later division by
            // this uncertainty does not give a divide-by-zero result.
            if (Counts == 0)
                return double.Epsilon;
            return System.Math.Sqrt(Counts);
        }

        /// <summary>
        /// Cross-over point of Poisson uncertainties **PERCENT** 
        /// to be equal to a MinError **PERCENT**
        /// </summary>
        /// <param name="MinError"></param>
        /// <returns></returns>
        public static double P(double MinError)
        {
            if (MinError == 0)
                return double.MaxValue;
            // Counts at which the Poisson percent 100/sqrt(n) equals MinError. For example,
            // MinError 1% gives (100/1)^2 = 10000 counts.
            return System.Math.Pow(100.0 / MinError, 2);
        }

        /// <summary>
        /// Equation 0, original
        /// </summary>
        /// <param name="RawCounts"></param>
        /// <param name="MinError"></param>
        /// <returns></returns>
        public static double ErrF0(double RawCounts, double MinError)
        {
            // With no counts the percent error would be infinite, so MaxValue is returned.
            if (RawCounts == 0)
                return double.MaxValue;

            // Poisson relative error in percent, 100/sqrt(n). For example, 400 counts gives 5%.
            double ErrorPercent = 100 * Poisson(RawCounts) / RawCounts;

            //Set minimum error from manually selected, or auto-calculated value.
            if (ErrorPercent < MinError)
                ErrorPercent = MinError;

            return ErrorPercent;
        }

        /// <summary>
        /// Equation 1, includes theorectical error scaling, but not AAS Threshold
        /// </summary>
        /// <param name="RawCounts"></param>
        /// <param name="MinError"></param>
        /// <param name="TheorErrMultiplier"></param>
        /// <param name="TheorErrMultiplierAdjustment"></param>
        /// <returns></returns>
        public static double ErrF1(
            double RawCounts,
            double MinError,
            double TheorErrMultiplier,
            double TheorErrMultiplierAdjustment )
        {
            double CrossOverPoint = P( MinError );
            double ErrorPercent = ErrF0( RawCounts, MinError );

            double ReturnValue;
            // Below the cross-over point the multiplier is phased in. The factor (n/P)^adj runs
            // from 0 up to 1 at P, so the result goes from ErrorPercent up to
            // ErrorPercent*TheorErrMultiplier and has no jump at P. At P itself the else branch
            // applies the full multiplier.
            if( RawCounts < CrossOverPoint )
            {
                ReturnValue = ErrorPercent *
                    ( 1.0 + System.Math.Pow( RawCounts / CrossOverPoint, TheorErrMultiplierAdjustment ) * ( TheorErrMultiplier - 1.0 ) );
            }
            else
            {
                ReturnValue = ErrorPercent * TheorErrMultiplier;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Equation 2, Includes AAS Threshold + Theor Error multiplier
        /// </summary>
        /// <param name="RawCounts"></param>
        /// <param name="MinError"></param>
        /// <param name="TheorErrMultiplier"></param>
        /// <param name="AASThreshold"></param>
        /// <param name="PsychometricFactorForAASThreshold"></param>
        /// <param name="TheorErrMultiplierAdjustment"></param>
        /// <returns></returns>
        // Revised for ADR 1.1.6 to revert to non-revised equation of version 1.1.5
        public static double ErrF2(
            double RawCounts,
            double MinError,
            double TheorErrMultiplier,
            double AASThreshold,
            double PsychometricFactorForAASThreshold,
            double TheorErrMultiplierAdjustment )
        {
            double CrossOverPoint = P( MinError );

            // The threshold is reduced by the part already covered by the scaled minimum error and
            // never goes below zero.
            double _AASThreshold = AASThreshold - ( TheorErrMultiplier * MinError );
            if( _AASThreshold < 0 )
                _AASThreshold = 0.0;

            double ErrorPercent = ErrF1( RawCounts, MinError, TheorErrMultiplier, TheorErrMultiplierAdjustment );

            // Counts below 1, which includes zero counts, return 0 rather than an error.
            double ReturnValue = 0;
            if( RawCounts >= CrossOverPoint )
            {
                ReturnValue = ErrorPercent + _AASThreshold;
            }
            else if( RawCounts >= 1 )
            {
                // The threshold term grows from 0 at one count to the full _AASThreshold at the
                // cross-over point, with a curve shaped by the psychometric exponent. If that
                // exponent is 0, both terms are 0 and the result is NaN.
                ReturnValue = ErrorPercent + _AASThreshold * ( System.Math.Pow( RawCounts, PsychometricFactorForAASThreshold ) - 1 ) /
                    ( System.Math.Pow( CrossOverPoint, PsychometricFactorForAASThreshold ) - 1 );
            }

            return ReturnValue;
        }

        // Revised to make ADR 1.1.6 compatible
        public static class IncludingZero
        {
            /// <summary>
            /// Poisson statistics for n cases with AAS filtering to protect Min Noise
            /// </summary>
            /// <param name="Counts"></param>
            /// <param name="MinSystemNoise"></param>
            /// <returns></returns>
            public static double PoissonPercentFiltered(double Counts, int N, double MinSystemNoise)
            {
                double Value = PoissonPercent(Counts, N);

                if (Value < MinSystemNoise)
                    return MinSystemNoise;
                else
                    return Value;
            }

            /// <summary>
            /// Poisson statistics _PERCENT TERM ONLY_ for n cases
            /// </summary>
            /// <param name="Counts"></param>
            /// <returns></returns>
            public static double PoissonPercent(double Counts, int N)
            { return (Poisson(Counts, N) / SubstituteCounts(Counts, N)) * 100; }

            /// <summary>
            /// Poisson statistics for n cases
            /// </summary>
            /// <param name="Counts"></param>
            /// <returns></returns>
            public static double Poisson(double Counts, int N)
            { return System.Math.Sqrt(SubstituteCounts(Counts, N)); }

            /// <summary>
            /// Applies (1/N) if count is zero
            /// </summary>
            /// <param name="Counts"></param>
            /// <returns></returns>
            private static double SubstituteCounts(double Counts, int N)
            {
                // With no cases there is nothing to average over, so NaN flows into every caller.
                if ( N == 0 ) return double.NaN; 
                // A zero count is replaced by 1/|N|. For example, N = 4 gives 0.25, whose Poisson
                // term is 0.5, or 200%.
                if (Counts == 0)
                    return 1.0 / Math.Abs(N);
                return Math.Abs(Counts);
            }
        }
    }
}
