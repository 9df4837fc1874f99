using System;
using System.Collections.Generic;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Correlation of paired values and the error ellipse it gives (as drawn on concordia plots).
    /// </summary>
    public static class Correlation
    {
        /// <summary>
        /// Number of points on the outline of an error ellipse.
        /// </summary>
        private const int EllipseResolution = 120;

        /// <summary>
        /// The outline of an error ellipse as (x, y) points, going once round without repeating
        /// the first point.
        /// </summary>
        public class ErrorEllipse
        {
            public List<Tuple<double, double>> EllipsePoints = new List<Tuple<double, double>>();
        }

        /// <summary>
        /// Pearson's correlation coefficient of the pairs (Xs[i], Ys[i]), about the given means.
        /// NaN when the lists differ in length, hold fewer than two pairs or either varies not at
        /// all.
        /// </summary>
        public static double PearsonCorrelation(IList<double> Xs, IList<double> Ys, double XMean, double YMean)
        {
            if (Xs == null || Ys == null || Xs.Count != Ys.Count || Xs.Count < 2) return double.NaN;
            double Sxy = 0, Sxx = 0, Syy = 0;
            for (int i = 0; i < Xs.Count; i++)
            {
                double dx = Xs[i] - XMean;
                double dy = Ys[i] - YMean;
                Sxy += dx * dy;
                Sxx += dx * dx;
                Syy += dy * dy;
            }
            if (Sxx <= 0 || Syy <= 0) return double.NaN;
            return Sxy / Math.Sqrt(Sxx * Syy);
        }

        /// <summary>
        /// The ellipse of NumStDevs standard deviations about (XMean, YMean) of two variables with
        /// standard deviations XStdDev, YStdDev and correlation Rho: the points
        /// x = XMean + k·sx·cos t, y = YMean + k·sy·(ρ·cos t + √(1-ρ²)·sin t). Its extent in x and
        /// y is k·sx and k·sy, as the error bars. Null when any input is not a finite number.
        /// </summary>
        public static ErrorEllipse CorrelationToEllipse(double NumStDevs, double XMean, double YMean, double XStdDev, double YStdDev, double Rho)
        {
            foreach (double d in new double[] { NumStDevs, XMean, YMean, XStdDev, YStdDev, Rho })
            {
                if (double.IsNaN(d) || double.IsInfinity(d)) return null;
            }
            double r = Math.Max(-1.0, Math.Min(1.0, Rho));
            double Sx = Math.Abs(NumStDevs * XStdDev);
            double Sy = Math.Abs(NumStDevs * YStdDev);
            double Orthogonal = Math.Sqrt(1.0 - r * r);

            ErrorEllipse Result = new ErrorEllipse();
            for (int i = 0; i < EllipseResolution; i++)
            {
                double t = 2.0 * Math.PI * i / EllipseResolution;
                double c = Math.Cos(t);
                double s = Math.Sin(t);
                Result.EllipsePoints.Add(new Tuple<double, double>(XMean + Sx * c, YMean + Sy * (r * c + Orthogonal * s)));
            }
            return Result;
        }
    }
}
