/*
 * Fits straight lines y = m·x + c to data, with time points as x and counts as y. The DataList,
 * point-list and y-only overloads all convert their input to double arrays and funnel into
 * Fit(double[], double[]), which uses Math.NET's least-squares line fit. Fit_MyCode computes the
 * same regression with Value arithmetic, so its slope and intercept come back as Value results.
 */
using System;
using System.Numerics;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib.Data;

using MathNet.Numerics;
using DotMath = MathNet.Numerics.LinearAlgebra.Matrix<double>;

namespace LADRlib.MathLib
{
    public static class LinearFit
    {
        public static double ComputeRsquared(List<double> Data, List<double> Fit)
        {
            throw new Exception("Waste of resources detected.");
        }
        public static LinearFitEquation Fit(DataList D)
        {
            return LinearFit.Fit(D.MassData);
        }

        /// <summary>
        /// A null list yields two empty arrays. A null entry becomes the point (0, 0), which stays
        /// in the arrays and still pulls the fitted line.
        /// </summary>
        private static void ConvertDataToArrays(List<DataPoint> D, out double[] xdata, out double[] ydata)
        {
            if (D == null)
            {
                xdata = new double[0];
                ydata = new double[0];
                return;
            }

            int i;
            DataPoint d;
            xdata = new double[D.Count];
            ydata = new double[D.Count];

            for(i = 0; i < D.Count; i++)
            {
                d = D[i];
                if (d == null)
                {
                    xdata[i] = 0D;
                    ydata[i] = 0D;
                    continue;
                }
                xdata[i] = d.TimePoint;
                ydata[i] = d.Counts.Number;
            }
        }

        public static LinearFitEquation Fit(List<DataPoint> D)
        {
            double[] xdata;
            double[] ydata;
            ConvertDataToArrays(D, out xdata, out ydata);

            return Fit(xdata, ydata);
        }
        /// <summary>
        /// Uses each sample's index as x, so y {2, 4, 6} gets x {0, 1, 2} and fits m = 2, c = 2.
        /// </summary>
        public static LinearFitEquation FitToY(double[] ydata)
        {
            int i;
            double[] xdata;
            xdata = new double[ydata.Length];
            for (i = 0; i < ydata.Length; i++)
            {
                xdata[i] = i;
            }
            return Fit(xdata, ydata);
        }
        public static LinearFitEquation Fit(double[] xdata, double[] ydata)
        {
            // Sets Math.NET's process-wide control to single-threaded before fitting, which
            // affects every later Math.NET call too.
            MathNet.Numerics.Control.UseSingleThread();

            // Fit.Line returns (intercept, slope), so Item1 is c and Item2 is m, in the reverse
            // order of the LinearFitEquation constructor.
            Tuple<double, double> p = MathNet.Numerics.Fit.Line(xdata, ydata);
            LinearFitEquation Res;

            double c = p.Item1;
            double m = p.Item2;

            Res = new LinearFitEquation(m, c);
            // No goodness of fit is computed here, so R2 is reported as NaN.
            Res.R2 = double.NaN;
            return Res;
        }


        public static LinearFitEquation Fit_MyCode(List<DataPoint> D)
        {
            /*
             * https://www.statisticshowto.com/how-to-find-a-linear-regression-equation/
             * y = mx + c
             * m = (NΣxy − (Σx)(Σy)) / (NΣx2 − (Σx)2)
             * c = (Σy − m(Σx)) / N
             * 
             * */
            Value total_xdata = new Value(0D, 0D);
            Value total_ydata = new Value(0D, 0D);

            foreach(DataPoint it in D)
            {
                total_ydata = ValueMath.Add(total_ydata,it.Counts);
                total_xdata = ValueMath.Add(total_xdata, new Value(it.TimePoint));
            }

            // The totals become means. The slope is then Σ(x−x̄)(y−ȳ)/Σ(x−x̄)², which equals the
            // summed formula above. For example, points (0,1), (1,3), (2,5) have means 1 and 3,
            // numerator 4 and denominator 2, giving m = 2 and c = 3 − 2·1 = 1.
            total_xdata = ValueMath.Divide(total_xdata, new Value(D.Count));
            total_ydata = ValueMath.Divide(total_ydata, new Value(D.Count));

            Value m_numerator, m_denominator;

            m_numerator = new Value(0, 0);
            m_denominator = new Value(0, 0);

            foreach (DataPoint p in D)
            {
                m_numerator =ValueMath.Add(m_numerator, ValueMath.Multiply(ValueMath.Subtract(new Value(p.TimePoint),total_xdata) , ValueMath.Subtract(p.Counts,total_ydata)));
                m_denominator = ValueMath.Add(m_denominator, ValueMath.Pow(ValueMath.Subtract(new Value(p.TimePoint), total_xdata),2) );
            }

            Value m = ValueMath.Divide(m_numerator, m_denominator);
            Value c = ValueMath.Subtract(total_ydata, ValueMath.Multiply(m, total_xdata));
            return new LinearFitEquation() { m = m, c = c };
        }

    }
}
