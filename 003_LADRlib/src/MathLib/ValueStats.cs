using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LADRlib.Data;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Descriptive statistics of a set of numbers. A set may hold doubles, Values (their Number)
    /// or DataPoints (their counts); NaN and infinite entries are left out. Standard deviations
    /// are sample ones (n - 1) unless named population; RSD, RSE and RPSD are in percent of the
    /// absolute mean. An empty set gives NaN, as does a spread of fewer than two values.
    /// </summary>
    public static class ValueStats
    {
        #region Histogram

        public class HistogramBin
        {
            public double Mid;
            public List<double> Values = new List<double>();
            public int Count { get { return Values.Count; } }
        }

        /// <summary>
        /// Equal-width bins from Min to Max; the maximum falls in the last bin.
        /// </summary>
        public class Histogram
        {
            public double Min = double.NaN;
            public double Max = double.NaN;
            public List<HistogramBin> Bins = new List<HistogramBin>();
        }

        public static Histogram MakeHistogram(IEnumerable<double> Values, int NumBins)
        {
            List<double> v = Finite(Values);
            Histogram H = new Histogram();
            if (v.Count == 0)
                return H;
            H.Min = v.Min();
            H.Max = v.Max();
            double Width = (H.Max - H.Min) / Math.Max(NumBins, 1);
            // Equal values cannot be spread over bins, so they share a single one.
            if (Width == 0)
                NumBins = 1;
            for (int i = 0; i < Math.Max(NumBins, 1); i++)
                H.Bins.Add(new HistogramBin() { Mid = H.Min + (i + 0.5) * Width });
            foreach (double x in v)
            {
                int Index = Width == 0 ? 0 : (int)((x - H.Min) / Width);
                H.Bins[Math.Min(Index, H.Bins.Count - 1)].Values.Add(x);
            }
            return H;
        }

        #endregion

        public static readonly List<Statistic> AllStats = Enum.GetValues(typeof(Statistic)).Cast<Statistic>().ToList();

        /// <summary>
        /// Computes the requested statistics; the dictionary holds exactly those keys. Min, Max
        /// and the sums come from one pass; the median and mode need a sorted copy and are only
        /// made when asked for. The non-zero extremes and ClosestToZero skip zeros (NaN when all
        /// are zero); AnyZeros is 1 or 0; PoissonStdDev is the square root of the absolute mean,
        /// the counting spread of a single reading.
        /// </summary>
        public static Dictionary<Statistic, double> SinglePassStats<T>(IEnumerable<T> Values, List<Statistic> Stats)
        {
            List<double> v = Finite(Values);
            int n = v.Count;
            double Sum = 0, RunningMean = 0, M2 = 0;
            double Max = double.NaN, Min = double.NaN, MaxNonZero = double.NaN, MinNonZero = double.NaN, ClosestToZero = double.NaN;
            bool AnyZeros = false;
            for (int i = 0; i < n; i++)
            {
                double x = v[i];
                Sum += x;
                // Welford's update keeps the variance accurate for large, close values.
                double Delta = x - RunningMean;
                RunningMean += Delta / (i + 1);
                M2 += Delta * (x - RunningMean);
                if (i == 0 || x > Max) Max = x;
                if (i == 0 || x < Min) Min = x;
                if (x == 0)
                {
                    AnyZeros = true;
                    continue;
                }
                if (double.IsNaN(MaxNonZero) || x > MaxNonZero) MaxNonZero = x;
                if (double.IsNaN(MinNonZero) || x < MinNonZero) MinNonZero = x;
                if (double.IsNaN(ClosestToZero) || Math.Abs(x) < Math.Abs(ClosestToZero)) ClosestToZero = x;
            }

            double Mean = n > 0 ? Sum / n : double.NaN;
            double StdDev = n > 1 ? Math.Sqrt(M2 / (n - 1)) : double.NaN;
            double StdErr = StdDev / Math.Sqrt(n);
            double PoissonStdDev = Math.Sqrt(Math.Abs(Mean));

            List<double> Sorted = null;
            if (Stats.Contains(Statistic.Median) || Stats.Contains(Statistic.Mode))
                Sorted = v.OrderBy(x => x).ToList();

            Dictionary<Statistic, double> Results = new Dictionary<Statistic, double>(Stats.Count);
            foreach (Statistic S in Stats)
            {
                switch (S)
                {
                    case Statistic.N: Results[S] = n; break;
                    case Statistic.Sum: Results[S] = Sum; break;
                    case Statistic.Max: Results[S] = Max; break;
                    case Statistic.MaxNonZero: Results[S] = MaxNonZero; break;
                    case Statistic.Min: Results[S] = Min; break;
                    case Statistic.MinNonZero: Results[S] = MinNonZero; break;
                    case Statistic.Mean: Results[S] = Mean; break;
                    case Statistic.Median: Results[S] = MedianOfSorted(Sorted); break;
                    case Statistic.Mode: Results[S] = ModeOfSorted(Sorted); break;
                    case Statistic.StdDev: Results[S] = StdDev; break;
                    case Statistic.PoissonStdDev: Results[S] = PoissonStdDev; break;
                    case Statistic.StdDevPop: Results[S] = n > 0 ? Math.Sqrt(M2 / n) : double.NaN; break;
                    case Statistic.StdErr: Results[S] = StdErr; break;
                    case Statistic.RSD: Results[S] = StdDev / Math.Abs(Mean) * 100; break;
                    case Statistic.RSE: Results[S] = StdErr / Math.Abs(Mean) * 100; break;
                    case Statistic.RPSD: Results[S] = PoissonStdDev / Math.Abs(Mean) * 100; break;
                    case Statistic.AnyZeros: Results[S] = AnyZeros ? 1 : 0; break;
                    case Statistic.ClosestToZero: Results[S] = ClosestToZero; break;
                }
            }
            return Results;
        }

        public static double Mean<T>(this IEnumerable<T> Values)
        {
            List<double> v = Finite(Values);
            return v.Count > 0 ? v.Sum() / v.Count : double.NaN;
        }

        /// <summary>
        /// The median of the finite values; 0 when there are none, as the laser-time windows take
        /// it before any laser time is set.
        /// </summary>
        public static double Median<T>(IEnumerable<T> Values)
        {
            List<double> v = Finite(Values);
            return v.Count > 0 ? MedianOfSorted(v.OrderBy(x => x).ToList()) : 0;
        }

        /// <summary>
        /// The most frequent value; of equally frequent values the smallest.
        /// </summary>
        public static double Mode<T>(IEnumerable<T> Values)
        {
            return ModeOfSorted(Finite(Values).OrderBy(x => x).ToList());
        }

        public static double Max<T>(IEnumerable<T> Values)
        {
            List<double> v = Finite(Values);
            return v.Count > 0 ? v.Max() : double.NaN;
        }

        public static double StandardDeviation<T>(IEnumerable<T> Values)
        {
            return SinglePassStats(Values, new List<Statistic>() { Statistic.StdDev })[Statistic.StdDev];
        }

        /// <summary>
        /// Relative standard deviation in percent.
        /// </summary>
        public static double RSD<T>(this IEnumerable<T> Values)
        {
            return SinglePassStats(Values, new List<Statistic>() { Statistic.RSD })[Statistic.RSD];
        }

        /// <summary>
        /// The mean with the sample standard deviation as its absolute error.
        /// </summary>
        public static Value MeanWithStdDev<T>(IEnumerable<T> Values)
        {
            var S = SinglePassStats(Values, new List<Statistic>() { Statistic.N, Statistic.Mean, Statistic.StdDev });
            return new Value(S[Statistic.Mean], new Error(S[Statistic.StdDev], ErrorType.Absolute, ErrorCalculation.StandardDeviation, "Standard deviation of " + S[Statistic.N] + " values"));
        }

        /// <summary>
        /// The mean with the standard error of the mean as its absolute error. Only the numbers
        /// count; errors carried by Values are not weighed in.
        /// </summary>
        public static Value MeanWithStdErrorInMean<T>(IEnumerable<T> Values)
        {
            var S = SinglePassStats(Values, new List<Statistic>() { Statistic.N, Statistic.Mean, Statistic.StdErr });
            return new Value(S[Statistic.Mean], new Error(S[Statistic.StdErr], ErrorType.Absolute, ErrorCalculation.StandardError, "Standard error in the mean of " + S[Statistic.N] + " values"));
        }

        /// <summary>
        /// Percentiles (0 to 100) by linear interpolation between the closest ranks, so the 50th
        /// is the median. Percents outside 0 to 100 are taken as the nearest end.
        /// </summary>
        public static List<double> Percentiles<T>(IEnumerable<T> Values, List<double> Percents)
        {
            List<double> Sorted = Finite(Values).OrderBy(x => x).ToList();
            List<double> Results = new List<double>(Percents.Count);
            foreach (double P in Percents)
            {
                if (Sorted.Count == 0)
                {
                    Results.Add(double.NaN);
                    continue;
                }
                double Rank = Math.Min(Math.Max(P, 0), 100) / 100 * (Sorted.Count - 1);
                int Below = (int)Math.Floor(Rank);
                int Above = Math.Min(Below + 1, Sorted.Count - 1);
                Results.Add(Sorted[Below] + (Rank - Below) * (Sorted[Above] - Sorted[Below]));
            }
            return Results;
        }

        private static double MedianOfSorted(List<double> Sorted)
        {
            int n = Sorted.Count;
            if (n == 0)
                return double.NaN;
            if (n % 2 == 1)
                return Sorted[n / 2];
            return (Sorted[n / 2 - 1] + Sorted[n / 2]) / 2;
        }

        private static double ModeOfSorted(List<double> Sorted)
        {
            double Mode = double.NaN;
            int BestRun = 0;
            for (int i = 0; i < Sorted.Count; )
            {
                int j = i;
                while (j < Sorted.Count && Sorted[j] == Sorted[i])
                    j++;
                if (j - i > BestRun)
                {
                    BestRun = j - i;
                    Mode = Sorted[i];
                }
                i = j;
            }
            return Mode;
        }

        /// <summary>
        /// The finite numbers of the set: a DataPoint gives its counts, a Value its Number.
        /// </summary>
        private static List<double> Finite<T>(IEnumerable<T> Values)
        {
            List<double> v = new List<double>();
            if (Values == null)
                return v;
            foreach (T Item in Values)
            {
                double x;
                switch (Item)
                {
                    case null: continue;
                    case double d: x = d; break;
                    case Value val: x = val.Number; break;
                    case DataPoint dp: if (dp.Counts == null) continue; x = dp.Counts.Number; break;
                    default: x = Convert.ToDouble(Item, CultureInfo.InvariantCulture); break;
                }
                if (!double.IsNaN(x) && !double.IsInfinity(x))
                    v.Add(x);
            }
            return v;
        }
    }
}
