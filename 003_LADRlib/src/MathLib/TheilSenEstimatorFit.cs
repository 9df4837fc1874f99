/*
 * Fits a straight line robustly by taking the median of all pairwise slopes, then the median of
 * the intercepts that each point implies for that slope.
 */
using System;
using System.Collections.Generic;
using LADRlib.Data;

namespace LADRlib.MathLib
{
    public static class TheilSenEstimatorFit
    {

        public static LinearFitEquation Fit(DataList D)
        {
            return Fit(D.MassData);
        }


        /// <summary>
        /// Takes counts per second as Y, not raw counts.
        /// </summary>
        public static LinearFitEquation Fit(List<DataPoint> D)
        {
            List<Double> Xs = new List<Double>(D.Count);
            List<Double> Ys = new List<Double>(D.Count);
            foreach (DataPoint DP in D)
            {
                Xs.Add(DP.TimePoint);
                Ys.Add(DP.GetCPSdbl());
            }
            return Fit(Xs, Ys);
        }


        /// <summary>
        /// Builds n(n−1)/2 slopes, so time and memory grow with the square of the point count.
        /// Points (0,1), (1,3) and (2,5) give slopes 2, 2 and 2 with median 2, then intercepts 1, 1
        /// and 1, so the line is y = 2x + 1. R2 stays at its default of 0.
        /// </summary>
        public static LinearFitEquation Fit(List<Double> Xs, List<Double> Ys)
        {

            // The number of pairs is exactly n * (n-1)/2

            int n = Xs.Count;
            int PairCount = Convert.ToInt32((n * (n - 1)) / 2.0);
            List<Double> Slopes = new List<Double>();

            for (int i = 0; i < n - 1; i++)
            {
                Double X_i = Xs[i];
                Double Y_i = Ys[i];
                for (int j = i + 1; j < n; j++)
                {
                    Double X_j = Xs[j];
                    Double Y_j = Ys[j];
                    Slopes.Add((Y_j - Y_i) / (X_j - X_i));
                }
            }

            Double SlopeMedian = ValueStats.Median(Slopes);
            List<Double> YIntercepts = new List<Double>();
            for (int i = 0; i < n; i++)
            {
                YIntercepts.Add(Ys[i] - SlopeMedian * Xs[i]);
            }
            Double YInterceptMedian = ValueStats.Median(YIntercepts);

            LinearFitEquation NewFit = new LinearFitEquation();
            NewFit.m = new Value(SlopeMedian);
            NewFit.c = new Value(YInterceptMedian);

            return NewFit;
        }
    }
}
