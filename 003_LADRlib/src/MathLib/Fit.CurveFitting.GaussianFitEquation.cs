using System;
using System.Numerics;
using System.Collections.Generic;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Gaussian fit = y = a exp(-1 * (x - b)^2 / 2 * c^2) + d (4 parameter)
    /// b    = x-axis position for the maximum value of the Gaussian function (mean position)
    /// c    = The width of the gaussian function (one standard deviation)
    /// </summary>
    [Serializable()]
    public class GaussianFitEquation : IComparable<GaussianFitEquation>
    {
        public double a;
        public double b;
        public double c;
        public double d;

        /// <summary>
        /// NaN means the area has not been computed yet; any code that changes a coefficient must
        /// call ClearCacheValues or the stale area is returned.
        /// </summary>
        private double _Area = double.NaN;
        public double Area
        {
            get
            {
                if (!double.IsNaN(_Area))
                    return _Area;

                double Result = 0;
                // Only a positive amplitude and width give a non-zero area; any other combination
                // caches 0.
                if (a > 0 & c > 0)
                {
                    // Clone to compute area of pure gaussian
                    GaussianFitEquation G = Clone();
                    // The offset d is cleared on a copy so the area covers only the peak above the
                    // baseline and this instance is left unchanged.
                    G.d = 0;

                    // Perform numerical summation: start at -5 sigma
                    // End at +5 sigma. Total time interval = 10 sigma
                    // Use 1000 intervals
                    double StartPt = G.b - G.c * 5.0;
                    double EndPt = G.b + G.c * 5.0;
                    // 1000 steps across plus or minus 5 sigma; with c = 2 each step is 0.02 wide,
                    // and the result comes close to a * c * sqrt(2 pi).
                    double dX = (EndPt - StartPt) / 1000.0;
                    if (dX > 0)
                    {
                        double X = StartPt;
                        // Floating-point steps can leave the last X just past EndPt, so the loop
                        // may sum 1000 or 1001 rectangles.
                        while (X <= EndPt)
                        {
                            double Y = G.Compute(X);
                            double Area = dX * Y;
                            if (!Double.IsNaN(Area) && !Double.IsInfinity(Area))
                                Result += Area;

                            X += dX;
                        }
                    }

                    if (Double.IsNaN(Result))
                        Result = 0.0;
                }

                _Area = Result;
                return _Area;
            }
        }

        /// <summary>
        /// Scales the amplitude of the Gaussian curve
        /// I.e., a_final = a_initial * ScalingFactor
        /// </summary>
        /// <param name="ScalingFactor"></param>
        public void ScaleInPlace(double ScalingFactor)
        {
            this.a = this.a * ScalingFactor;
			// d is scaled along with a, so the baseline scales by the same factor as the
			// amplitude.
			this.d = this.d * ScalingFactor;
            this.ClearCacheValues();
        }

        /// <summary>
        /// Call this method after modifying coefficients
        /// </summary>
        public void ClearCacheValues()
        {
            _Area = Double.NaN;
        }

        public GaussianFitEquation()
        {

        }

        public GaussianFitEquation(double A, double B, double C, double D)
        {
            this.a = A;
            this.b = B;
            // The width is stored as an absolute value, so a negative C gives the same curve.
            this.c = System.Math.Abs(C);
            this.d = D;
        }

        /// <summary>
        /// Sets the curve to the normal density of the values: mean, standard deviation, and a peak
        /// of 1/(sigma sqrt(2 pi)), which gives an area of 1. A zero standard deviation makes the
        /// peak infinite.
        /// </summary>
        public GaussianFitEquation(List<double> Values)
        {
            Statistic StatMean = Statistic.Mean;
            var MomentResult = ValueStats.SinglePassStats<double>(Values, new List<Statistic>() { StatMean, Statistic.StdDev });
            double A = 1 / (MomentResult[Statistic.StdDev] * System.Math.Sqrt(2 * System.Math.PI));
            double B = MomentResult[StatMean];
            double C = MomentResult[Statistic.StdDev];
            this.a = A;
            this.b = B;
            this.c = C;
            this.d = 0;
        }

        /// <summary>
        /// Returns the range of this instance's limits for the population
        /// defined by the formal normal distribution (f(x) = A * exp (-(1/2)*((x - b)/c)^2)
        /// </summary>
        /// <returns></returns>
        public PopulationRange GetRange(double Multiplier)
        {
            // Multiplier counts standard deviations, so Multiplier 2 with b 10 and c 3 gives the
            // range [4, 16].
            double HalfWidth = System.Math.Abs(c * Multiplier);
            double LowerLimit = b - HalfWidth;
            double UpperLimit = b + HalfWidth;

            PopulationRange R = new PopulationRange(LowerLimit, UpperLimit);
            return R;
        }

        public GaussianFitEquation Clone()
        {
            GaussianFitEquation Result = new GaussianFitEquation()
            {
                a = this.a,
                b = this.b,
                c = this.c,
                d = this.d
            };

            return Result;
        }

        public double Compute(double x)
        {
            // Uses 2c squared in the denominator; when c = 0 this divides by zero, giving 0 away
            // from b and NaN at b.
            double c_sq_times2 = 2 * c * c;

            double exp_numerator = (x - b) * (x - b);
            double exp_result = System.Math.Exp(-1 * exp_numerator / c_sq_times2);

            return a * exp_result + d;
        }

        public override string ToString()
        {
            string Result = "y = a.exp[-(x-b)^2/2c^2] + d {" +
                "a = " + a.ToString("F6") + ", " +
                "b = " + b.ToString("F6") + ", " +
                "c = " + c.ToString("F6") + ", " +
                "d = " + d.ToString("F6") + "}";

            return Result;
        }

        /// <summary>
        /// Mixes all four coefficients in order with the 17/31 scheme; this keeps equal hashes for
        /// curves the nested comparer treats as equal.
        /// </summary>
        public override int GetHashCode()
        {
            // Here implemented as as [a,b,c,d] concatenation to improve uniformity
            int kPrime;
            int kMultiplier = 31;

            kPrime = 17;
            kPrime = (kPrime * kMultiplier) + this.a.GetHashCode();
            kPrime = (kPrime * kMultiplier) + this.b.GetHashCode();
            kPrime = (kPrime * kMultiplier) + this.c.GetHashCode();
            kPrime = (kPrime * kMultiplier) + this.d.GetHashCode();

            return kPrime;
        }

        /// <summary>
        /// Orders curves by centre position b only, so two curves with the same b but different
        /// shapes compare as equal; a null other sorts after this one.
        /// </summary>
        public int CompareTo(GaussianFitEquation other)
        {
            if (other == null)
                return -1;

            return this.b.CompareTo(other.b);
        }

        /// <summary>
        /// This is a helper class that provides value-equality for the GaussianFitEquation class.  This allows
        /// two instances of the GaussianFitEquation class to be compared such that two instances that contain
        /// identical data for all the GaussianFitEquation fields are considered equal.  
        /// </summary>
        public class EqualityComparer : IEqualityComparer<GaussianFitEquation>
        {
            public bool Equals(GaussianFitEquation x, GaussianFitEquation y)
            {
                // Uses exact double equality, so curves that differ only by rounding are not
                // equal, and a NaN coefficient makes a curve unequal to itself.
                return (x.a == y.a && x.b == y.b && x.c == y.c && x.d == y.d);
            }

            public int GetHashCode(GaussianFitEquation x)
            {
                return x.GetHashCode();
            }
        }

    }

}
