using System;
using System.Collections.Generic;
using LADRlib.MathLib;

namespace LADRlib.Data
{
    /// <summary>
    /// How the level of a data list varies between time periods: statistics over the mean of
    /// each period, so each period counts once whatever its number of readings.
    /// </summary>
    [Serializable]
    public class DataListTimeSpanStats
    {
        /// <summary>
        /// Statistics of the per-period means of counts, count rates and time points. Periods
        /// without readings are left out.
        /// </summary>
        public DataStatsSummary StatsOnMeans;

        public DataListTimeSpanStats(DataList Source, List<TimePeriod> Spans)
        {
            List<Value> MeanCounts = new List<Value>(Spans.Count);
            List<Value> MeanCPS = new List<Value>(Spans.Count);
            List<Value> MeanTimes = new List<Value>(Spans.Count);
            double Start = double.PositiveInfinity;
            double End = double.NegativeInfinity;
            foreach (TimePeriod Span in Spans)
            {
                Start = Math.Min(Start, Span.StartTime);
                End = Math.Max(End, Span.EndTime);
                DataStatsSummary SpanStats = Source.GetStats(Span);
                if (SpanStats.N <= 0)
                    continue;
                MeanCounts.Add(new Value(SpanStats.Stats_Counts.Mean));
                MeanCPS.Add(new Value(SpanStats.Stats_CPS.Mean));
                MeanTimes.Add(new Value(SpanStats.Stats_Time.Mean));
            }
            StatsOnMeans = new DataStatsSummary(new TimePeriod(Start, End), MeanCounts, MeanCPS, MeanTimes);
        }
    }
}
