/*
 * Holds a snapshot of summary statistics for a list of Value objects or doubles. Both list
 * constructors hand the list to Set, which asks ValueStats.SinglePassStats for every statistic in
 * one call and copies each result into a public field. The parameterless constructor leaves the
 * fields from Sum to RelativePoissonStandardDeviation at NaN, and leaves N, Median, Min, Max and
 * the other extreme fields at zero; the Any properties guard against that zero through N. Clone
 * copies every field into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Essential statistics restricted to non-zero LAMProc'ed values.
    /// 
    /// Revised 06/14/2011 to include relative standard deviation
    /// </summary>
    [Serializable()]
    public class StatsSummary
    {
        /// <summary>
        /// Number of non-zero count values only
        /// </summary>
        public int N;
        /// <summary>
        /// NaN marks a value that was not computed; only Set or a Clone replaces it.
        /// </summary>
        public double Sum = double.NaN;
        public double Mean = double.NaN;
        public double StandardDeviation = double.NaN;
        public double StandardDeviationPopulation = double.NaN;
        public double StandardErrorInMean = double.NaN;
        public double RelativeStandardDeviation = double.NaN;
        public double RelativeStandardErrorInMean = double.NaN;
        public double PoissonStandardDeviation = double.NaN;
        public double RelativePoissonStandardDeviation = double.NaN;
        /// <summary>
        /// On an instance built without values, these default to 0, not NaN.
        /// </summary>
        public double Median;
        public double Min;
        public double Max;
        public double MinNonZero;
        public double MaxNonZero;
        public double ClosestToZero;

        public StatsSummary()
        { }

        /// <summary>
        /// If any number in the set is negative as determined 
        /// using the min value, returns true (>= 0).
        /// </summary>
        public bool AnyNegativeNumbers
        {
            // Relies on Min alone, since any negative value pulls the minimum below zero. The N >
            // 0 check keeps an empty summary from reporting negatives.
            get { return ((this.Min < 0) & (this.N > 0)); }
        }

        /// <summary>
        /// If any number in the set is zero as determined 
        /// using the min value, returns true (>= 0).
        /// </summary>
        public bool AnyZeroNumbers
        {
            // A fresh instance has Min 0 and N 0, so without the N check it would claim to contain
            // a zero value.
            get { return ((this.Min == 0) & (this.N > 0)); }
        }

        public StatsSummary(List<Value> Values)
        {
            // Both list constructors share this generic routine, so the mapping from statistics to
            // fields lives in one place.
            this.Set<Value>(Values);
        }

        public StatsSummary(List<double> Values)
        {
            this.Set<double>(Values);
        }

        /// <summary>
        /// Core code to calculate all the stats.
        /// 
        /// Revised 06/14/2011 to include relative standard deviation
        /// </summary>
        /// <param name="Values"></param>
        private void Set<T>(List<T> Values)
        {
            // Every Statistic key read below must be present in the returned dictionary; the
            // indexer throws KeyNotFoundException for any key that is missing.
            Dictionary<Statistic, double> Results = ValueStats.SinglePassStats(Values, ValueStats.AllStats);
            // The count arrives as a double, and Convert.ToInt32 rounds it to the nearest integer.
            this.N = Convert.ToInt32(Results[Statistic.N]);
            this.Sum = Results[Statistic.Sum];
            this.Mean = Results[Statistic.Mean];
            this.StandardDeviation = Results[Statistic.StdDev];
            this.StandardDeviationPopulation = Results[Statistic.StdDevPop];
            this.StandardErrorInMean = Results[Statistic.StdErr];
            this.RelativeStandardDeviation = Results[Statistic.RSD];
            this.RelativeStandardErrorInMean = Results[Statistic.RSE];
            this.PoissonStandardDeviation = Results[Statistic.PoissonStdDev];
            this.RelativePoissonStandardDeviation = Results[Statistic.RPSD];
            this.Median = Results[Statistic.Median];
            this.Min = Results[Statistic.Min];
            this.Max = Results[Statistic.Max];
            this.MinNonZero = Results[Statistic.MinNonZero];
            this.MaxNonZero = Results[Statistic.MaxNonZero];
            this.ClosestToZero = Results[Statistic.ClosestToZero];
        }

        /// <summary>
        /// All fields are doubles or an int, so the copy shares no state with the original.
        /// </summary>
        public StatsSummary Clone()
        {
            // A field added to the class must be added both here and in Set; otherwise clones and
            // computed summaries leave it at its default.
            return new StatsSummary()
            {   N = this.N,
                Sum = this.Sum,
                Mean = this.Mean,
                StandardDeviation = this.StandardDeviation,
                StandardDeviationPopulation = this.StandardDeviationPopulation,
                RelativeStandardDeviation = this.RelativeStandardDeviation,
                StandardErrorInMean = this.StandardErrorInMean,
                RelativeStandardErrorInMean = this.RelativeStandardErrorInMean,
                PoissonStandardDeviation = this.PoissonStandardDeviation,
                RelativePoissonStandardDeviation = this.RelativePoissonStandardDeviation,
                Median = this.Median,
                Min = this.Min,
                Max = this.Max,
                MinNonZero = this.MinNonZero,
                MaxNonZero = this.MaxNonZero,
                ClosestToZero = this.ClosestToZero,
            };
        }
    }
}
