/*
 * Provides PopulationRange, a closed interval that treats NaN or infinite limits as invalid, and
 * GaussianFit, a set of stateless helpers over GaussianFitEquation lists. The helpers test two
 * curves for overlap, copy a list without one member, and pick the curve with the largest a; Fit
 * throws on every call.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.MathLib
{

    /// <summary>
    /// A population distribution range.
    /// </summary>
    public class PopulationRange
    {
        public double LowerLimit;
        public double UpperLimit;

        /// <summary>
        /// Uses the absolute difference, so reversed limits still give a positive width; Contains
        /// uses the limits as given, so reversed limits match nothing.
        /// </summary>
        public double Width
        { get { return System.Math.Abs(UpperLimit - LowerLimit); } }

        public PopulationRange(double Lower, double Upper)
        {
            LowerLimit = Lower;
            UpperLimit = Upper;
        }

        public bool IsValid()
        {
            if (Double.IsNaN(LowerLimit) | Double.IsInfinity(LowerLimit))
                return false;
            if (Double.IsNaN(UpperLimit) | Double.IsInfinity(UpperLimit))
                return false;

            return true;
        }

        /// <summary>
        /// Returns false for an invalid range or a NaN or infinite value; otherwise both limits are
        /// inclusive.
        /// </summary>
        public bool Contains(double Value)
        {
            if (!IsValid())
                return false;
            if (Double.IsNaN(Value) | Double.IsInfinity(Value))
                return false;

            return (Value >= LowerLimit && Value <= UpperLimit);
        }
    }

    public static class GaussianFit
    {
        public static GaussianFitEquation Fit(double[] Xs, double[] Ys)
        {
            throw new Exception("Not implemented.");
        }

        /// <summary>
        /// With centres 10 and 14 and widths 2 and 6, r = 4 / 4 = 1, so Factor 1 reports no overlap
        /// because the test is strict.
        /// </summary>
        public static bool Overlap(GaussianFitEquation Curve1, GaussianFitEquation Curve2, double Factor)
        {
            // Overlap of two Gaussians is determined as:
            //
            //  |G1.b - G2.b| / ((G1.sigma + G2.sigma) / 2) < Factor
            //
            // Typically Factor=1

            double dB = System.Math.Abs(Curve1.b - Curve2.b);

            double dS = (Curve1.c + Curve2.c) / 2;

            double r = dB / dS;

            return Factor > r;
        }

        public static List<GaussianFitEquation> GetListWithout(List<GaussianFitEquation> Curves, GaussianFitEquation ToExclude)
        {
            List<GaussianFitEquation> Result = new List<GaussianFitEquation>(Curves);
            // GaussianFitEquation overrides no Equals, so matching is by reference; only the first
            // occurrence is removed, and the input list is left unchanged.
            if (Result.Contains(ToExclude))
                Result.Remove(ToExclude);
            return Result;
        }

        public static GaussianFitEquation GetTallest(List<GaussianFitEquation> Curves)
        {
            if (Curves == null)
                return null;
            if (Curves.Count == 0)
                return null;
            if (Curves.Count == 1)
                return Curves[0];

            GaussianFitEquation GaussMax = null;
            // Because KMax starts at 0, null entries and curves with a ≤ 0 are never picked; if no
            // curve has a > 0, the result is null.
            double KMax = 0;
            foreach (GaussianFitEquation GF in Curves)
            {
                if (GF != null && GF.a > KMax)
                {
                    GaussMax = GF;
                    KMax = GF.a;
                }
            }

            return GaussMax;
        }

    }
}
