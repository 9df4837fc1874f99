using System;
using System.Collections.Generic;
using LADRlib.Data;

namespace LADRlib.MathLib
{
    public static class ExponentialFit
    {
        /// <summary>
        /// Always uses raw counts, not CPS, and null points become (0, 0).
        /// </summary>
        private static void ConvertDataToArrays(List<DataPoint> D, out Double[] xdata, out Double[] ydata)
        {
            // Convert into double Arrays
            if (D == null)
            {
                xdata = new Double[0];
                ydata = new Double[0];
                return;
            }
            xdata = new Double[D.Count];
            ydata = new Double[D.Count];

            for (int i = 0; i < D.Count; i++)
            {
                DataPoint DP = D[i];
                if (DP == null)
                {
                    // Not even a DataPoint is present here
                    xdata[i] = 0.0;
                    ydata[i] = 0.0;
                    continue;
                }
                // We have a DataPoint here, assume that we have data.
                xdata[i] = DP.TimePoint;
                ydata[i] = DP.Counts.Number;
            }
        }
        /// <summary>
        /// Fits in base-10 log space, so c and m from the linear fit give A = 10^c and b = 10^m.
        /// Example: c = 2 and m = -0.01 give y = 100 * 0.977^x. Counts of 1e-10 or less are clamped
        /// to log10 = -10, which pulls zero points down hard.
        /// </summary>
        public static ExponentialFitEquation Fit(DataList D)
        {
            // In order to make this fit work, we have to move into the natural log space.
            // Natural log is ln X = log10 X / 0.4342944819, which fortunately is a real number.
            // This is the change of log base formula. In log base 10, log(y) = log(A b^x) = log(A) + log(b^x) = log(A) + x*log(b).
            // By letting log(y)=Y, log(A) = B1, log(b) = B2, we get the simple linear expression:
            //  Y = B1 + B2 (x)
            // We will downconvert the data set into log 10, clamping any points with zero//negative values to a small minimum.
            //
            // Reference Information:
            // https://en.wikipedia.org/wiki/Heteroscedasticity
            // http://mathworld.wolfram.com/LeastSquaresFittingExponential.html
            //
            //see, here is what wikipedia has to say about this method:
            //
            //" Another method that people often adopt to fit an exponential function is to preprocess the evidence by taking the natural logarithm of the dependent variable.
            //
            //" To see how well this logarithmic approach works vs the nonlinear approach, lets take the logarithm of equation 1.15. This yields the over-determined system, which can be solved by the method of least-squares. Thus, linearize and solve for the parameters as depicted below:
            //
            //" y = A.b^x, where y>0, A>0, b>0 is the original function
            //" y = A.b^x is the transformed exponential function
            //" ln(y) = ln(A.b^x), by trimonetry law, ln(x.y) = ln(x)+ln(y)
            //" ln(y) = ln(A) * ln(b^x), ln(A) = a, ln(b)=B
            //" ln(y) = a + B * x
            //" Then: Q = sum over i from 1 to n of ( ( a + B * x ) - ln(y) )^2
            //"  = sum over i from 1 to n of ( a^2 + 2 a B x - 2 a ln(y) + B^2 x^2 - 2 B x ln(y) + ln(y)^2 )
            //"  = sum over i from 1 to n of ( a^2 + 2 a B x - 2 a ln(y) + B^2 x^2 - 2 B x ln(y) + ln(y)^2 )
            //" Now that equation (1.27) is linear in the parameters {a,B}. Using the techniques given in Ordinary Least Squares Curve Fitting, the parameters may be resolved analytically. This requires the evaluation of the following partial derivatives:
            //
            //" dQ/da = sum over i from 1 to n of ( 2 a + 2 B x - 2 ln(y) ) = 0
            //" dQ/da = 2 * ( n * a + sum over i from 1 to n of B x - ... sum over i from 1 to n of ln(y) ) = 0
            //"
            //" dQ/db = sum over i from 1 to n of ( 2 a x + 2 B x^2 - 2 x ln(y) ) = 0
            //" sum over i from 1 to n of (a x + B x^2 - x ln(y)) = 0
            //" dQ/db = 2 * ( sum over i from 1 to n of ( a x ) + sum over i from 1 to n (B x^2) - sum over i from 1 to n (x ln(y)) = 0
            //"
            //" Therefore, the normal equations are given by:
            //" n * a + sum over i from 1 to n ( B x ) = sum over i from 1 to n ( ln(y) )
            //" sum over i from 1 to n ( a x ) + sum over i from 1 to n ( B x^2 ) = sum over i from 1 to n ( x ln(y) )
            //" Thus, the linearized data fitting problem becomes the following linear system M * v = c:
            //"
            //" M * v = c
            //"
            //" [ n,              sum(x(i))          ] * [ a ]   = [ sum(ln(y0(i))           ]
            //" [ sum(x(i)),      sum(x(i)^2)        ]   [ B ]   = [ sum(x(i)*ln(y0(i)))     ]
            //"
            //" which can be solved, giving a and B. Thus, the parameters A and b for the original fit are given by  A = e^a and b = e^e. There can be no standard errors or confidence intervals generated for the parameters a and B using this method, only for A and b, and the calcutations of the confidence intervals is an approximation. Also, the R2 which is reported is the R2 for the transformed data and not for the original data, which means very little for the original data. It is impossible, according to Mathematica, to fit equations containing structural errors with more advanced linear tools. The better method, therefore, is to use a nonlinear regression. [9]
            //"
            //"
            //"
            //" Advantages
            //"	+Easily solved with garden-variety linear regression
            //"	-Generates bias in the parameter estimates due to structural errors.
            //"	-Statistically flawed parameter estimation leads to improper error calculations
            //"	-Known to produce inferior results compared to nonlinear regression (Mathematica Journal version 10, issue 2)
            //"
            //"Source:https://en.wikipedia.org/wiki/Heteroscedasticity
            //"
            //"[1]http://mathworld.wolfram.com/LeastSquaresFittingExponential.html

            Double MinValue = 0.0000000001;
            // Building a new list keeps the caller's data unchanged.
            DataList WorkingDo = new DataList();
            foreach (DataPoint dp in D.MassData)
            {
                if (dp.Counts.Number > MinValue)
                {
                    WorkingDo.Add(new DataPoint(dp.TimePoint, Math.Log10(dp.Counts.Number)));
                }
                else
                {
                    WorkingDo.Add(new DataPoint(dp.TimePoint, Math.Log10(MinValue)));
                }
            }


            // Now that the list is formatted, perform the standard fit.
            LinearFitEquation FitParams = LinearFit.Fit(WorkingDo);
            // Then convert it back into exponential space
            return new ExponentialFitEquation()
            {
                A = new Value(Math.Pow(10.0, FitParams.c.Number)),
                b = new Value(Math.Pow(10.0, FitParams.m.Number))
            };
        }

        /// <summary>
        /// Same log-space fit on arrays; Ys must be at least as long as Xs. R2 is left at 0.
        /// </summary>
        public static ExponentialFitEquation Fit(Double[] Xs, Double[] Ys)
        {
            // In order to make this fit work, we have to move into the natural log space.
            // Natural log is ln X = log10 X / 0.4342944819, which fortunately is a real number.
            // This is the change of log base formula. In log base 10, log(y) = log(A b^x) = log(A) + log(b^x) = log(A) + x*log(b).
            // By letting log(y)=Y, log(A) = B1, log(b) = B2, we get the simple linear expression:
            //  Y = B1 + B2 (x)
            // We will downconvert the data set into log 10, clamping any points with zero//negative values to a small minimum.
            //

            // Reference Information:
            //
            // https://en.wikipedia.org/wiki/Heteroscedasticity
            // http://mathworld.wolfram.com/LeastSquaresFittingExponential.html
            //
            //see, here is what wikipedia has to say about this method:
            //
            //" Another method that people often adopt to fit an exponential function is to preprocess the evidence by taking the natural logarithm of the dependent variable.
            //
            //" To see how well this logarithmic approach works vs the nonlinear approach, lets take the logarithm of equation 1.15. This yields the over-determined system, which can be solved by the method of least-squares. Thus, linearize and solve for the parameters as depicted below:
            //
            //" y = A.b^x, where y>0, A>0, b>0 is the original function
            //" y = A.b^x is the transformed exponential function
            //" ln(y) = ln(A.b^x), by trimonetry law, ln(x.y) = ln(x)+ln(y)
            //" ln(y) = ln(A) * ln(b^x), ln(A) = a, ln(b)=B
            //" ln(y) = a + B * x
            //" Then: Q = sum over i from 1 to n of ( ( a + B * x ) - ln(y) )^2
            //"  = sum over i from 1 to n of ( a^2 + 2 a B x - 2 a ln(y) + B^2 x^2 - 2 B x ln(y) + ln(y)^2 )
            //"  = sum over i from 1 to n of ( a^2 + 2 a B x - 2 a ln(y) + B^2 x^2 - 2 B x ln(y) + ln(y)^2 )
            //" Now that equation (1.27) is linear in the parameters {a,B}. Using the techniques given in Ordinary Least Squares Curve Fitting, the parameters may be resolved analytically. This requires the evaluation of the following partial derivatives:
            //
            //" dQ/da = sum over i from 1 to n of ( 2 a + 2 B x - 2 ln(y) ) = 0
            //" dQ/da = 2 * ( n * a + sum over i from 1 to n of B x - ... sum over i from 1 to n of ln(y) ) = 0
            //"
            //" dQ/db = sum over i from 1 to n of ( 2 a x + 2 B x^2 - 2 x ln(y) ) = 0
            //" sum over i from 1 to n of (a x + B x^2 - x ln(y)) = 0
            //" dQ/db = 2 * ( sum over i from 1 to n of ( a x ) + sum over i from 1 to n (B x^2) - sum over i from 1 to n (x ln(y)) = 0
            //"
            //" Therefore, the normal equations are given by:
            //" n * a + sum over i from 1 to n ( B x ) = sum over i from 1 to n ( ln(y) )
            //" sum over i from 1 to n ( a x ) + sum over i from 1 to n ( B x^2 ) = sum over i from 1 to n ( x ln(y) )
            //" Thus, the linearized data fitting problem becomes the following linear system M * v = c:
            //"
            //" M * v = c
            //"
            //" [ n,              sum(x(i))          ] * [ a ]   = [ sum(ln(y0(i))           ]
            //" [ sum(x(i)),      sum(x(i)^2)        ]   [ B ]   = [ sum(x(i)*ln(y0(i)))     ]
            //"
            //" which can be solved, giving a and B. Thus, the parameters A and b for the original fit are given by  A = e^a and b = e^e. There can be no standard errors or confidence intervals generated for the parameters a and B using this method, only for A and b, and the calcutations of the confidence intervals is an approximation. Also, the R2 which is reported is the R2 for the transformed data and not for the original data, which means very little for the original data. It is impossible, according to Mathematica, to fit equations containing structural errors with more advanced linear tools. The better method, therefore, is to use a nonlinear regression. [9]
            //"
            //"
            //"
            //" Advantages
            //"	+Easily solved with garden-variety linear regression
            //"	-Generates bias in the parameter estimates due to structural errors.
            //"	-Statistically flawed parameter estimation leads to improper error calculations
            //"	-Known to produce inferior results compared to nonlinear regression (Mathematica Journal version 10, issue 2)
            //"
            //"Source:https://en.wikipedia.org/wiki/Heteroscedasticity
            //"
            //"[1]http://mathworld.wolfram.com/LeastSquaresFittingExponential.html


            Double MinValue = 0.0000000001;

            double[] NewYS = new Double[Xs.Length];
            for (int i = 0; i < Xs.Length; i++)
            {
                if (Ys[i] > MinValue)
                {
                    NewYS[i] = Math.Log10(Ys[i]);
                }
                else
                {
                    NewYS[i] = Math.Log10(MinValue);
                }
            }


            // Now that the list is formatted, perform the standard fit.
            LinearFitEquation FitParams = LinearFit.Fit(Xs, NewYS);
            // Then convert it back into exponential space
            return new ExponentialFitEquation()
            {
                A = new Value(Math.Pow(10.0, FitParams.c.Number)),
                b = new Value(Math.Pow(10.0, FitParams.m.Number))
            };
        }

        /// <summary>
        /// Weighted version of the same fit. Counts below 1 are clamped to 1 in the caller's own
        /// data points, so this method changes its input.
        /// </summary>
        public static OLD_ExponentialFitEquation OLD_Fit(DataList D)
        {
            // Initialize values
            Double Sx2 = 0.0;
            Double Slny = 0.0;
            Double Sx = 0.0;
            Double Sxlny = 0.0;
            Double n = 0.0;

            Double anum1 = 0.0;
            Double aden1 = 0.0;
            Double anum2 = 0.0;
            Double aden2 = 0.0;
            Double bden = 0.0;
            Double bnum = 0.0;
            Double bden1 = 0.0;
            Double bden2 = 0.0;

            Double a, b;

            // Calculate the Sum Values
            foreach (DataPoint D1 in D.MassData)
            {
                if (D1.Counts.Number < 1)
                {
                    // Equation does not support this value, it needs to be forced clamped to a minimum value of 1 - otherwise it can blow up.
                    D1.Counts.Number = 1.0;
                }
                // Each sum is weighted by the count y, which gives the count-weighted log-linear
                // fit.
                Double countvalue = D1.Counts.Number; // Can't use raw CPS, that won't result in the right result BECAUSE IF it is a CPS value, the CPS value depends on the Dwell Time. That will cause a scaling issue.
                Sx2 = Sx2 + Math.Pow(D1.TimePoint, 2) * countvalue;
                Slny = Slny + countvalue * Math.Log(countvalue);
                Sx = Sx + D1.TimePoint * countvalue;
                Sxlny = Sxlny + D1.TimePoint * countvalue * Math.Log(countvalue);
                n = n + countvalue;
            }

            // Copy those values
            anum1 = Sx2;
            bnum = Sxlny;

            aden1 = n;
            bden1 = Sx;

            anum2 = Sx;
            bden = anum1;

            aden2 = n;
            bden2 = Sx;

            // Calculate A and B
            a = 0.0;
            b = 0.0;
            try
            {
                a = (Sx2 * Slny - Sx * Sxlny) / (n * anum1 - Math.Pow(anum2, 2));
                b = (aden1 * bnum - bden1 * Slny) / (aden2 * bden - Math.Pow(bden2, 2));
            }
            catch
            {
                a = 0.0;
                b = 0.0;
            }
            // Dividing by zero on doubles does not throw, so the catch above never fires; these
            // checks are what turn a degenerate fit into 0.
            if (Double.IsInfinity(a) || Double.IsNaN(a))
            {
                a = 0.0;
            }
            if (Double.IsInfinity(b) || Double.IsNaN(b))
            {
                b = 0.0;
            }

            // Return the equation
            return new OLD_ExponentialFitEquation() { A = new Value(Math.Exp(a)), b = new Value(b) };
        }
    }


    [Serializable()]
    public class ExponentialFitEquation
    {
        public Value A;
        public Value b;
        public Double R2;

        /// <summary>
        /// Only A is scaled, because A*b^x is linear in A; scaling b would change the shape of the
        /// curve.
        /// </summary>
        public void ScaleInPlace(Double ScalingFactor)
        {
            A.ScaleInPlace(ScalingFactor);
        }


        public ExponentialFitEquation()
        {
            return;
        }

        /// <summary>
        /// Makes a copy of this object that is a deep copy, creating a NEW instance of all array members
        /// </summary>
        /// <returns></returns>
        public ExponentialFitEquation Clone()
        {
            return new ExponentialFitEquation() { A = this.A.Clone(), b = this.b.Clone(), R2 = this.R2 };
        }

        /// <summary>
        /// A negative b with non-integer x gives NaN from Math.Pow.
        /// </summary>
        public Double Compute(Double x)
        {
            return A.Number * Math.Pow(b.Number, x);
        }
        public Value Compute(Value x)
        {
            return new Value(Compute(x.Number));
        }

        public override string ToString()
        {
            return "y = A.b ^ x {A = " + A.ToString(4) + ", b = " + b.ToString(4) + "} R2=" + R2.ToString("N4");
        }

        public override Int32 GetHashCode()
        {
            return ((17 * 31) + A.GetHashCode()) * 31 + b.GetHashCode();
        }

        public class EqualityComparer : System.Collections.Generic.IEqualityComparer<ExponentialFitEquation>
        {
            public bool Equals(ExponentialFitEquation x, ExponentialFitEquation y)
            {
                return x.A == y.A && x.b == y.b;
            }
            public int GetHashCode(ExponentialFitEquation x)
            {
                return x.GetHashCode();
            }

        }

    }
}
