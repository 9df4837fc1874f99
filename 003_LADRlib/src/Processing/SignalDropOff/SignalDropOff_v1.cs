using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.MathLib;

namespace LADRlib.Processing.SignalDropOff
{
    public static class SignalDropOff_v1
    {
        /// <summary>
        /// Calculate the linear best fit equation to correct for Signal Dropoff in a datalist
        /// You can imagine why, as the laser is lasering away at the sample, it inevitably moves around.  Starts by lasering the best spot, and then it brushes along and cuts along smaller edge bits.  This phenomenon causes the signal to dropoff over time.
        /// This function generates a linear regression of the signal dropoff to be used to correct the dropoff in a datalist
        /// </summary>
        /// <param name="Timepoints"></param>
        /// <param name="CPS"></param>
        /// <returns></returns>
        public static LinearFitEquation GenerateSignalDropoffCorrection(List<double> Timepoints, List<double> CPS)
        {
            // The fit pairs each time with the CPS value at the same index, so the two lists must
            // be the same length.
            if (Timepoints.Count != CPS.Count)
            {
                throw new Exception("Unbalanced lists");
            }
            // Do a linear fit on the data to get it.  Return it.  The caller will decide what to do with it.
            LinearFitEquation FitEq = null;
            try
            {
                FitEq = LinearFit.Fit(Timepoints.ToArray(), CPS.ToArray()); // https://numerics.mathdotnet.com/Curve-Fitting.html mdnet is a 3rd party math library
            }
            catch (Exception)
            {
                // Any failure in the fit yields null, which RemoveSignalDropoff treats as no
                // correction.
                return null; // If we fail, just bail
            }
            // A zero or rising slope gives no correction. Only a signal that falls over time is
            // corrected.
            if (FitEq.m.Number >= 0) { return null; } // We're only interested in negative corrections - positive slop results also mean that our correction didn't work.  Just return null.
            return FitEq;
        }

        /// <summary>
        /// Apply a Correction for signal Dropoff
        /// Signal gets progressively worse as the laser raster goes - hit in the middle, cut to the edge, and top out there.  This is because as laser raster goes, it inevitably moves around a bit due to the physical nature of the stage (surface has to be perfectly flat, stage has to be perfectly motorized and calibrated, etc.)
        /// Solution is to calculate a linear best fit line to the dropoff as the laser moves, and then at any point in time or the signal, subtract the dropoff CPS from the original TimePoint CPS level (aka an offset)
        /// The correction is the linear fit equation to fix the dropoff - if you subtract this from the original CPS, it shifts it up - since we subtract up the signal, to get to the original dropoff unaffected CPS level
        /// </summary>
        /// <param name="Timepoints"></param>
        /// <param name="CPS"></param>
        /// <param name="Uncertainties"></param>
        /// <param name="TimeZero"></param>
        /// <param name="Correction"></param>
        public static void RemoveSignalDropoff(List<double> Timepoints, List<double> CPS, List<double> Uncertainties, LinearFitEquation Correction, double TimeZero, double MinSystemError)
        {
            if (Correction == null) { return; } // We do this a lot - this allows us to burn down without a ton of duplicated checked code all over
            // The correction is relative to TimeZero. A point at TimeZero is unchanged, and later
            // points are raised by how far the fit has dropped since then. For example, with a
            // slope of -2 cps/s and TimeZero 0, a point at 10 s gains 20 cps.
            double CorrectionAtTimeZero = Correction.Compute(TimeZero).Number;
            for (int i = 0; i < CPS.Count; i++)
            {
                double TimepointThisIteration = Timepoints[i];
                double CorrectionAtThisTime = Correction.Compute(TimepointThisIteration).Number;
                double CorrectionToApply = CorrectionAtTimeZero - CorrectionAtThisTime; // This makes sense: if the correction is negative and lowering the signal, the CorrectionToApply will be positive, which is what we want, since we're adding it below to return it to the non-dropoff signal
                // The stored uncertainty is a percentage of CPS. For example, 5% of 1000 cps is 50
                // cps absolute. That absolute value is kept while CPS changes.
                double OriginalRelativeUncertainty = Uncertainties[i]/100 * CPS[i]; // Relative uncertainty is the value in CPs (aka the noise level)
                CPS[i] += CorrectionToApply; // Adding the correction to the CPS
                // The same absolute noise is taken over the raised CPS. In the example, 50 / 1020
                // gives about 4.9%. A CPS of zero after correction divides by zero here.
                Uncertainties[i] = OriginalRelativeUncertainty / CPS[i] * 100; // New relative uncertainty to normal percentage
                // MinSystemError is a lower bound on each point's uncertainty after the
                // correction.
                if (Uncertainties[i] < MinSystemError) { Uncertainties[i] = MinSystemError; } // No datapoint can have an uncertainty less than the user-entered minimum value
            }
        }
    }
}
