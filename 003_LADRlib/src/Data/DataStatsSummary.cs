using System;
using System.Collections.Generic;
using LADRlib.MathLib;

namespace LADRlib.Data
{
    /// <summary>
    /// Statistics of one mass's readings over a time period: counts, count rates and time points.
    /// When StatsOptions.ComputeAdvanced is on, the time of the highest count rate and the full
    /// width at half maximum of the count-rate peak are worked out too.
    /// </summary>
    [Serializable]
    public class DataStatsSummary
    {
        /// <summary>
        /// Number of valid count readings.
        /// </summary>
        public int N;
        public StatsSummary Stats_Counts = new StatsSummary();
        public StatsSummary Stats_CPS = new StatsSummary();
        public StatsSummary Stats_Time = new StatsSummary();

        public bool AdvancedStatsComputed;
        public double TimeOfMaxValue = double.NaN;
        public double TimeOfMaxValue_Relative = double.NaN;
        public double FWHM_Start = double.NaN;
        public double FWHM_Start_Relative = double.NaN;
        public double FWHM_Width = double.NaN;

        public DataStatsSummary() { }

        /// <summary>
        /// The relative times are measured from the start of Span. The advanced statistics need
        /// a count rate for every time point, so they are skipped when invalid rates were left out.
        /// </summary>
        public DataStatsSummary(TimePeriod Span, List<Value> Counts, List<Value> CPS, List<Value> Time)
        {
            Stats_Counts = new StatsSummary(Counts);
            Stats_CPS = new StatsSummary(CPS);
            Stats_Time = new StatsSummary(Time);
            N = Stats_Counts.N;

            if (StatsOptions.ComputeAdvanced && CPS.Count > 0 && CPS.Count == Time.Count)
            {
                ComputeAdvancedStats(Span, CPS, Time);
            }
        }

        private void ComputeAdvancedStats(TimePeriod Span, List<Value> CPS, List<Value> Time)
        {
            int Peak = 0;
            for (int i = 1; i < CPS.Count; i++)
            {
                if (CPS[i].Number > CPS[Peak].Number) Peak = i;
            }
            double Half = CPS[Peak].Number / 2;

            // The half-maximum band is the run of readings at or above half the peak that holds
            // the peak; its edges are interpolated to where the rate crosses half the peak.
            int First = Peak;
            while (First > 0 && CPS[First - 1].Number >= Half) First--;
            int Last = Peak;
            while (Last < CPS.Count - 1 && CPS[Last + 1].Number >= Half) Last++;

            double Start = First > 0 ? Crossing(Half, Time[First - 1].Number, CPS[First - 1].Number, Time[First].Number, CPS[First].Number) : Time[First].Number;
            double End = Last < CPS.Count - 1 ? Crossing(Half, Time[Last + 1].Number, CPS[Last + 1].Number, Time[Last].Number, CPS[Last].Number) : Time[Last].Number;

            TimeOfMaxValue = Time[Peak].Number;
            TimeOfMaxValue_Relative = TimeOfMaxValue - Span.StartTime;
            FWHM_Start = Start;
            FWHM_Start_Relative = Start - Span.StartTime;
            FWHM_Width = End - Start;
            AdvancedStatsComputed = true;
        }

        /// <summary>
        /// Time at which the line from a reading below Level to one at or above it reaches Level.
        /// </summary>
        private static double Crossing(double Level, double TimeBelow, double ValueBelow, double TimeAbove, double ValueAbove)
        {
            return TimeBelow + (Level - ValueBelow) / (ValueAbove - ValueBelow) * (TimeAbove - TimeBelow);
        }

        /// <summary>
        /// The larger of the observed standard deviation and the counting-statistics one, in the
        /// units of DataType. The counting spread is worked out from the mean counts per reading
        /// with MinSystemNoise (percent) as its floor: for a background by Poisson statistics that
        /// also cover zero counts, for a signal by the standard counting model. NaN with no data.
        /// </summary>
        public double GetRobustStandardDeviation(DataPointDataType DataType, double MinSystemNoise, RobustType Robust = RobustType.Background)
        {
            StatsSummary S = DataType == DataPointDataType.CPS ? Stats_CPS : Stats_Counts;
            if (S.N <= 0 || Stats_Counts.N <= 0)
                return double.NaN;

            double MeanCounts = Math.Abs(Stats_Counts.Mean);
            double TheoreticalPercent;
            if (Robust == RobustType.Signal)
                TheoreticalPercent = UncertaintyModels.ErrF0(MeanCounts, MinSystemNoise);
            else
                TheoreticalPercent = UncertaintyModels.IncludingZero.PoissonPercentFiltered(MeanCounts, Stats_Counts.N, MinSystemNoise);
            double Theoretical = TheoreticalPercent / 100 * Math.Abs(S.Mean);

            // A single reading has no observed spread (NaN), so the counting spread stands alone.
            if (S.StandardDeviation > Theoretical)
                return S.StandardDeviation;
            return Theoretical;
        }

        /// <summary>
        /// The robust standard deviation over the square root of the number of readings.
        /// </summary>
        public double GetRobustStandardError(DataPointDataType DataType, double MinSystemNoise, RobustType Robust = RobustType.Background)
        {
            StatsSummary S = DataType == DataPointDataType.CPS ? Stats_CPS : Stats_Counts;
            return GetRobustStandardDeviation(DataType, MinSystemNoise, Robust) / Math.Sqrt(S.N);
        }
    }
}
