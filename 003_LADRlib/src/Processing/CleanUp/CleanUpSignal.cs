using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Chem;


namespace LADRlib.Processing.CleanUp
{
  public static class CleanUpSignal
  {
    #region Data pre-processing / cleanup

    public static void CleanUpRawData(DataSet SourceData, CleanUpRawSignalOptions Options)
    {
      switch (Options.Version)
      {
        case RawDataCleanUpVersion.None:
          return;
        case RawDataCleanUpVersion.v0:
          // Version 0 is handled elsewhere. Reaching it here means the caller dispatched it
          // wrongly.
          throw new Exception("Programming Error: version 0 clean up on raw data is performed by the Project.");
        case RawDataCleanUpVersion.v1:
          CleanUpRawData_v1(SourceData, Options);
          break;
        case RawDataCleanUpVersion.v2:
          CleanUpRawData_v2(SourceData, Options);
          break;
      }
    }

    public static void CleanUpRawData(DataList SourceData, CleanUpRawSignalOptions Options)
    {
      switch (Options.Version)
      {
        case RawDataCleanUpVersion.None:
          return;
        case RawDataCleanUpVersion.v0:
          throw new Exception("Programming Error: version 0 clean up on raw data is performed by the Project.");
        case RawDataCleanUpVersion.v1:
          CleanUpRawData_v1(SourceData, Options);
          break;
        case RawDataCleanUpVersion.v2:
          CleanUpRawData_v2(SourceData, Options);
          break;
      }
    }

    public static void CleanUpNormalisedData(List<NormDataPoint> SourceNormData, CleanUpRatioOptions Options)
    {
      switch (Options.RatioVersion)
      {
        case RatioCleanUpVersion.None:
          return;
        case RatioCleanUpVersion.v1:
          CleanUpNormalisedData_v1(SourceNormData, Options.v1_RejectionThreshold, Options.v1_StdDevMultiplier, Options.v1_MinSignalError, Options.SmoothingBreakPoints, Options.ForcedStat_TheoStdDevRelativePercent);
          break;
        case RatioCleanUpVersion.v2:
          CleanUpNormalisedData_v2(SourceNormData, Options.v2_NumPasses, Options.v2_SignalCleanUpThreshold, Options.v2_MinSignalError, Options.SmoothingBreakPoints);
          break;
      }
    }

    public static void CleanUpRawData_v1(DataSet SourceData, CleanUpRawSignalOptions Options)
    {
      // This overload checks that the options match the method version, so that v2 parameters are
      // never read as v1 settings.
      if (Options.Version != RawDataCleanUpVersion.v1) throw new Exception("Invalid CleanUp options.");

      CleanUpRawData_v1(SourceData, Options.v1_RejectionThreshold, Options.v1_StdDevMultiplier, Options.v1_MinSignalError, Options.SmoothingBreakPoints, Options.ForcedStat_TheoStdDevRelativePercent);
    }

    public static void CleanUpRawData_v1(DataSet SourceData, double RejectionThreshold, double StdDevMultiplier, double MinSignalError, List<double> SmoothingBreakpoints, double? ForcedRelativeTheoreticalDeviation)
    {
      foreach (Isotope m in SourceData.ListOfMasses)
      {
        DataList l = SourceData.GetMassDataList(m);
        CleanUpRawData_v1(l, RejectionThreshold, StdDevMultiplier, MinSignalError, SmoothingBreakpoints, ForcedRelativeTheoreticalDeviation);
      }
      // Per-mass cleanup changes the lists in place. The set-level cached values depend on them
      // and must be cleared afterwards.
      SourceData.ClearCachedValues();
    }

    public static void CleanUpRawData_v1(DataList SourceDataInCounts, CleanUpRawSignalOptions Options)
    {
      if (Options.Version != RawDataCleanUpVersion.v1) throw new Exception("Invalid CleanUp options.");

      CleanUpRawData_v1(SourceDataInCounts, Options.v1_RejectionThreshold, Options.v1_StdDevMultiplier, Options.v1_MinSignalError, Options.SmoothingBreakPoints, Options.ForcedStat_TheoStdDevRelativePercent);
    }

    public static void CleanUpRawData_v1(DataList SourceDataInCounts, double RejectionThreshold, double StdDevMultiplier, double MinSignalError, List<double> SmoothingBreakPoints, double? ForcedRelativeTheoreticalDeviation)
    {
      // Segments of ten points or fewer are not cleaned, because the statistics and percentiles
      // would be too coarse.
      if (SourceDataInCounts.Count <= 10) return;

      List<Tuple<int, int>> CorrectionSegments = SegmentData(SourceDataInCounts.MassData, SmoothingBreakPoints);

      bool changed = false;
      foreach (var CorrectionSegment in CorrectionSegments)
      {
        double StartTime = SourceDataInCounts.MassData[CorrectionSegment.Item1].TimePoint;
        double EndTime = SourceDataInCounts.MassData[CorrectionSegment.Item2].TimePoint;

        DataStatsSummary Stats = SourceDataInCounts.GetStats(new TimePeriod(StartTime, EndTime));

        //theoretical stdev: 100% * (1/sqrt(raw_counts))
        double TheoStdDev = 0d;
        // The forced value is a percentage of the segment mean. For example, 2% of a mean of 5000
        // counts is 100 counts.
        if (ForcedRelativeTheoreticalDeviation.HasValue) TheoStdDev = ForcedRelativeTheoreticalDeviation.Value / 100d * Stats.Stats_Counts.Mean; //utilises the value provided in the settings
        else TheoStdDev = Stats.Stats_Counts.PoissonStandardDeviation; //doesn't take into account any contributions to signal error apart from counting statistics

        //make sure we take the error at least as MinSignalError
        double MinError = (MinSignalError / 100d) * Stats.Stats_Counts.Mean;
        // MinSignalError is also a percentage of the mean. It keeps the band from becoming
        // narrower than that floor when Poisson error is small.
        if (TheoStdDev < MinError) TheoStdDev = MinError;

        double UpperLimit = Stats.Stats_Counts.Mean + TheoStdDev * StdDevMultiplier;
        double LowerLimit = Stats.Stats_Counts.Mean - TheoStdDev * StdDevMultiplier;

        // Values are limited to 0–50 percent so that LowPer never exceeds HighPer. At 50, both
        // percentiles are the median.
        if (RejectionThreshold < 0) RejectionThreshold = 0;
        // A zero threshold returns from the whole method, not just this segment. With this
        // setting, no segment is cleaned.
        if (RejectionThreshold == 0) return;

        if (RejectionThreshold > 50) RejectionThreshold = 50;

        double LowPer = RejectionThreshold;
        double HighPer = 100 - RejectionThreshold;

        List<double> lpercs = ValueStats.Percentiles(SourceDataInCounts.GetData(StartTime, EndTime), new List<double> { LowPer, HighPer });
        double LPer = lpercs[0];
        double HPer = lpercs[1];

        //so if the signal doesn't go out more than one std dev then skip the rest
        if (Stats.Stats_Counts.Max - Stats.Stats_Counts.Mean <= TheoStdDev * StdDevMultiplier &&
            Stats.Stats_Counts.Mean - Stats.Stats_Counts.Min <= TheoStdDev * StdDevMultiplier) continue;

        // The effective limits are the wider of the statistical band and the percentile pair. A
        // point is only touched if it lies outside both, so the percentile threshold caps how much
        // of a noisy segment can be clipped.
        double ActualUpper = Math.Max(UpperLimit, HPer);
        double ActualLower = Math.Min(LowerLimit, LPer);

        for (int i = CorrectionSegment.Item1; i <= CorrectionSegment.Item2; i++)
        {
          if (SourceDataInCounts.MassData[i].Counts.Number > ActualUpper)
          {
            // Clipping is to the statistical limit, not to ActualUpper. When the percentile value
            // is wider, a clipped point can move further inward than the bound that selected it.
            SourceDataInCounts.MassData[i].Counts.Number = UpperLimit;
            changed = true;
          }
          else if (SourceDataInCounts.MassData[i].Counts.Number < ActualLower)
          {
            // This is the mirror of the upper case: the selection uses ActualLower, but the
            // replacement value is LowerLimit.
            SourceDataInCounts.MassData[i].Counts.Number = LowerLimit;
            changed = true;
          }
        }
      }

      // Caches are cleared only when a value was changed, so cached statistics are kept when
      // nothing was altered.
      if (changed) SourceDataInCounts.ClearCaches();
    }

    public static void CleanUpNormalisedData_v1(List<NormDataPoint> SourceNormData, double RejectionThreshold, double StdDevMultiplier, double MinSignalError, List<double> SmoothingBreakPoints, double? ForcedRelativeTheoreticalDeviation)
    {
      if (SourceNormData.Count <= 10) return;

      List<Tuple<int, int>> CorrectionSegments = SegmentData<NormDataPoint>(SourceNormData, SmoothingBreakPoints);

      foreach (var CorrectionSegment in CorrectionSegments)
      {
        double StartTime = SourceNormData[CorrectionSegment.Item1].TimePoint;
        double EndTime = SourceNormData[CorrectionSegment.Item2].TimePoint;

        List<double> CountsMassA = new List<double>((CorrectionSegment.Item2 - CorrectionSegment.Item1) + 1);
        List<double> CountsMassB = new List<double>((CorrectionSegment.Item2 - CorrectionSegment.Item1) + 1);
        List<double> Ratios = new List<double>((CorrectionSegment.Item2 - CorrectionSegment.Item1) + 1);

        for (int i = CorrectionSegment.Item1; i <= CorrectionSegment.Item2; i++)
        {
          CountsMassA.Add(SourceNormData[i].TermA.Raw_Counts);
          CountsMassB.Add(SourceNormData[i].TermB.Raw_Counts);
          Ratios.Add(SourceNormData[i].RatioCPS);
        }

        //Ratio Stats
        var RatioStats = ValueStats.SinglePassStats(Ratios, new List<Statistic>(new Statistic[] { Statistic.Mean, Statistic.Min, Statistic.Max }));

        //theoretical stdev: 100% * (1/sqrt(raw_counts))
        double TheoRelStdDev = 0d;
        if (ForcedRelativeTheoreticalDeviation.HasValue)
        {
          // The forced deviation is raised to at least MinSignalError, in percent, before use.
          if (ForcedRelativeTheoreticalDeviation.Value < MinSignalError) ForcedRelativeTheoreticalDeviation = MinSignalError;
          TheoRelStdDev = RatioStats[Statistic.Mean] * (ForcedRelativeTheoreticalDeviation.Value / 100d); //utilises the value provided in the settings
        }
        else
        {
          //Counts Stats
          var CountsAStats = ValueStats.SinglePassStats(CountsMassA, new List<Statistic>(new Statistic[] { Statistic.RPSD }));
          var CountsBStats = ValueStats.SinglePassStats(CountsMassB, new List<Statistic>(new Statistic[] { Statistic.RPSD }));

          double RelPSD_MassA = CountsAStats[Statistic.RPSD];
          if (RelPSD_MassA < MinSignalError) RelPSD_MassA = MinSignalError;

          double RelPSD_MassB = CountsBStats[Statistic.RPSD];
          if (RelPSD_MassB < MinSignalError) RelPSD_MassB = MinSignalError;

          // The relative errors are combined in quadrature and then scaled to the mean ratio. For
          // example, a mean of 0.5 with 3% and 4% gives 0.5*5/100 = 0.025.
          TheoRelStdDev = RatioStats[Statistic.Mean] * Math.Sqrt(Math.Pow(RelPSD_MassA, 2d) + Math.Pow(RelPSD_MassB, 2d)) / 100d;
        }

        double UpperLimit = RatioStats[Statistic.Mean] + TheoRelStdDev * StdDevMultiplier;
        double LowerLimit = RatioStats[Statistic.Mean] - TheoRelStdDev * StdDevMultiplier;

        if (RejectionThreshold < 0) RejectionThreshold = 0;
        if (RejectionThreshold == 0) return;

        if (RejectionThreshold > 50) RejectionThreshold = 50;

        double LowPer = RejectionThreshold;
        double HighPer = 100 - RejectionThreshold;

        var percValues = ValueStats.Percentiles(Ratios, new List<double>(new double[] { LowPer, HighPer }));
        double LPer = percValues[0];
        double HPer = percValues[1];

        //so if the signal doesn't go out more than one std dev then skip the rest
        if (RatioStats[Statistic.Max] - RatioStats[Statistic.Mean] <= TheoRelStdDev * StdDevMultiplier &&
            RatioStats[Statistic.Mean] - RatioStats[Statistic.Min] <= TheoRelStdDev * StdDevMultiplier) continue;

        double ActualUpper = Math.Max(UpperLimit, HPer);
        double ActualLower = Math.Min(LowerLimit, LPer);

        //Get the indices of all the points that are out of range and keep them in a list
        List<int> pointsWithinRange = new List<int>();

        for (int i = CorrectionSegment.Item1; i <= CorrectionSegment.Item2; i++)
        {
          // The comparison is written as a negation so that a NaN ratio, which fails both
          // comparisons, counts as in range and is left untouched.
          if (!(SourceNormData[i].RatioCPS < ActualLower || SourceNormData[i].RatioCPS > ActualUpper))
          {
            //Not out of range
            continue;
          }

          //Out of range

          pointsWithinRange.Add(i);
        }

        //Go through the outOfRange indices and adjust the values accordingly
        for (int j = 0; j < pointsWithinRange.Count; j++)
        {
          int i = pointsWithinRange[j];

          //Determine the index of the closest point to the left (i-1) that is not present in the outOfRange list
          int prevPassIdx = i - 1;
          while (pointsWithinRange.Contains(prevPassIdx) && prevPassIdx >= CorrectionSegment.Item1) prevPassIdx--;

          //Determine the index of the closest point to the right (i+1) that is not present in the outOfRange list
          int nextPassIdx = i + 1;
          while (pointsWithinRange.Contains(nextPassIdx) && nextPassIdx <= CorrectionSegment.Item2) nextPassIdx++;

          if (prevPassIdx >= CorrectionSegment.Item1 && prevPassIdx <= CorrectionSegment.Item2 &&
              nextPassIdx >= CorrectionSegment.Item1 && nextPassIdx <= CorrectionSegment.Item2)
          {
            //Interpolate between the two points and adjust the current point correspondingly

            double denom = (nextPassIdx - prevPassIdx);
            double val0 = SourceNormData[nextPassIdx].RatioCPS - SourceNormData[prevPassIdx].RatioCPS;

            double curr_denom = i - prevPassIdx;

            // This is linear interpolation by index. For example, with prev at index 4 = 1.0, next
            // at index 7 = 1.6, and i = 5, the result is 1.0 + 1/3*0.6 = 1.2.
            double result = SourceNormData[prevPassIdx].RatioCPS + curr_denom / denom * val0;

            SourceNormData[i].RatioCPS = result;
          }
          else if (prevPassIdx >= CorrectionSegment.Item1 && prevPassIdx <= CorrectionSegment.Item2)
          {
            // With a valid neighbour on one side only, as at a segment edge, the nearest in-range
            // value is copied.
            SourceNormData[i].RatioCPS = SourceNormData[prevPassIdx].RatioCPS;
          }
          else if (nextPassIdx >= CorrectionSegment.Item1 && nextPassIdx <= CorrectionSegment.Item2)
          {
            SourceNormData[i].RatioCPS = SourceNormData[nextPassIdx].RatioCPS;
          }
          else
          {
            // If every point in the segment is out of range, each one falls back to the segment
            // mean.
            SourceNormData[i].RatioCPS = RatioStats[Statistic.Mean];
          }
        }
      }
    }

    public static void CleanUpRawData_v2(DataSet SourceData, CleanUpRawSignalOptions Options)
    {
      if (Options.Version != RawDataCleanUpVersion.v2) throw new Exception("Invalid CleanUp options.");

      CleanUpRawData_v2(SourceData, Options.v2_NumPasses, Options.v2_SignalCleanUpThreshold, Options.v2_MinSignalError, Options.SmoothingBreakPoints);
    }

    public static void CleanUpRawData_v2(DataSet SourceData, int NumPasses, double SignalCleanUpThreshold, double MinSignalError, List<double> SmoothingBreakpoints)
    {
      foreach (Isotope m in SourceData.ListOfMasses)
      {
        DataList l = SourceData.GetMassDataList(m);
        CleanUpRawData_v2(l, NumPasses, SignalCleanUpThreshold, MinSignalError, SmoothingBreakpoints);
      }
      // The set-level caches are cleared after all masses have been processed, for the same
      // reason.
      SourceData.ClearCachedValues();
    }

    public static void CleanUpRawData_v2(DataList SourceDataInCounts, CleanUpRawSignalOptions Options)
    {
      if (Options.Version != RawDataCleanUpVersion.v2) throw new Exception("Invalid CleanUp options.");

      CleanUpRawData_v2(SourceDataInCounts, Options.v2_NumPasses, Options.v2_SignalCleanUpThreshold, Options.v2_MinSignalError, Options.SmoothingBreakPoints);
    }

    public static void CleanUpRawData_v2(DataList SourceDataInCounts, int NumPasses, double SignalCleanUpThreshold, double MinSignalError, List<double> SmoothingBreakPoints = null)
    {
      if (SourceDataInCounts.Count < 3) return;

      // The PSD list is built over all points before segmentation, so it is indexed by absolute
      // position and not by position within a segment.
      List<double> CountsPSD = new List<double>();
      for (int i = 0; i < SourceDataInCounts.MassData.Count; i++)
      {
        double currCounts = SourceDataInCounts.MassData[i].Counts.Number;
        if (currCounts <= 0 || double.IsNaN(currCounts) || double.IsInfinity(currCounts))
        {
          // Non-positive, NaN or infinite counts are treated as 1 count, giving a 100% PSD, so the
          // division and square root stay finite.
          currCounts = 1d; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
        }

        // The relative Poisson error in percent is 100/sqrt(counts). For example, 10000 counts
        // gives 1%, which is then raised to MinSignalError if lower.
        double RelPSD = 100d * Math.Sqrt(currCounts) / currCounts;

        if (RelPSD < MinSignalError) RelPSD = MinSignalError; //Min PSD/SE

        CountsPSD.Add(RelPSD);
      }

      List<Tuple<int, int>> CorrectionSegments = SegmentData<DataPoint>(SourceDataInCounts.MassData, SmoothingBreakPoints);
      foreach (var CorrectionSegment in CorrectionSegments)
      {
        // Each pass rereads the values changed by the previous pass, so a spike several samples
        // wide can shrink over successive passes.
        for (int pass = 0; pass < NumPasses; pass++)
        {
          double prev, curr, next;

          //middle points
          for (int i = CorrectionSegment.Item1 + 1; i <= CorrectionSegment.Item2 - 1; i++)
          {
            prev = SourceDataInCounts.MassData[i - 1].Counts.Number;
            curr = SourceDataInCounts.MassData[i].Counts.Number;
            next = SourceDataInCounts.MassData[i + 1].Counts.Number;

            // Zeros are replaced with 1 only in these local copies. The stored value stays 0
            // unless the point is flattened.
            if (prev == 0) prev = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
            if (curr == 0) curr = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
            if (next == 0) next = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity

            double rel_diff = Math.Abs(curr - prev);

            // The jump from prev to curr is compared as a percentage of prev against the Poisson
            // spread of prev times the threshold. For example, with prev = 400 counts, PSD =
            // 100*sqrt(400)/400 = 5%; with a threshold of 3, a jump above 15% (60 counts) is a
            // variation point.
            if ((rel_diff / prev) * 100d > CountsPSD[i - 1] * SignalCleanUpThreshold)
            {
              //variations point: but is it at least a signal variantion point (not a baseline variation point) -> that is to say either the curr
              //value is signficantly higher than the previous and next values, or the curr value is significantly lower than these points
              List<double> locs = new List<double>(3);
              locs.Add(prev);
              locs.Add(curr);
              locs.Add(next);

              // Only a local peak or dip is flattened, meaning curr is the maximum or minimum of
              // the three. A step change in baseline, where next follows curr, is left alone.
              if ((prev < curr && curr == locs.Max()) || (prev > curr && curr == locs.Min()))
              {
                //flatten out the spike by calculating an average between the two neighbours
                SourceDataInCounts.MassData[i].Counts.Number = (prev + next) / 2d;
                // The UserModified flag set here is read by the edge-point checks below. It lets
                // an end point be replaced using a neighbour that was already smoothed.
                SourceDataInCounts.MassData[i].UserModified = true;
              }
            }
          }

          //first point
          curr = SourceDataInCounts.MassData[CorrectionSegment.Item1].Counts.Number;
          next = SourceDataInCounts.MassData[CorrectionSegment.Item1 + 1].Counts.Number;
          double nextNext = SourceDataInCounts.MassData[CorrectionSegment.Item1 + 2].Counts.Number;

          if (curr == 0) curr = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
          if (next == 0) next = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
          if (nextNext == 0) nextNext = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity

          double rel_diff2 = Math.Abs(curr - next);

          if ((rel_diff2 / curr) * 100d > CountsPSD[CorrectionSegment.Item1] * SignalCleanUpThreshold) //variations point: but is it at least a signal variantion point (not a baseline variation point)
          {
            rel_diff2 = Math.Abs(next - nextNext);
            // The first point is replaced only if the next two points agree with each other, or
            // the neighbour was already smoothed in this pass. This keeps a genuine rise at the
            // segment start from being flattened.
            if (SourceDataInCounts.MassData[CorrectionSegment.Item1 + 1].UserModified || 
                (rel_diff2 / next) * 100d < CountsPSD[CorrectionSegment.Item1 + 1] * SignalCleanUpThreshold)
            {
              //flatten out the spike by calculating an average between the two neighbours
              SourceDataInCounts.MassData[CorrectionSegment.Item1].Counts.Number = (next + nextNext) / 2d;
              SourceDataInCounts.MassData[CorrectionSegment.Item1].UserModified = true;
            }
          }

          //last point
          curr = SourceDataInCounts.MassData[CorrectionSegment.Item2].Counts.Number;
          prev = SourceDataInCounts.MassData[CorrectionSegment.Item2 - 1].Counts.Number;
          double prevPrev = SourceDataInCounts.MassData[CorrectionSegment.Item2 - 2].Counts.Number;

          if (curr == 0) curr = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
          if (prev == 0) prev = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity
          if (prevPrev == 0) prevPrev = 1; //special case for bkg (or any secondary signal that has reached 0): just substitute by 1 to avoid unnecessary complexity

          double rel_diff3 = Math.Abs(prev - curr);

          if ((rel_diff3 / curr) * 100d > CountsPSD[CorrectionSegment.Item2] * SignalCleanUpThreshold) //variations point: but is it at least a signal variantion point (not a baseline variation point)
          {
            rel_diff3 = Math.Abs(prev - prevPrev);
            // This is the mirror of the first-point rule, applied to the last two points before
            // the segment end.
            if (SourceDataInCounts.MassData[CorrectionSegment.Item2 - 1].UserModified || 
                (rel_diff3 / prev) * 100d < CountsPSD[CorrectionSegment.Item2 - 1] * SignalCleanUpThreshold)
            {
              //flatten out the spike by calculating an average between the two neighbours
              SourceDataInCounts.MassData[CorrectionSegment.Item2].Counts.Number = (prev + prevPrev) / 2d;
              SourceDataInCounts.MassData[CorrectionSegment.Item2].UserModified = true;
            }
          }

        }
      }

      SourceDataInCounts.ClearCaches();
    }

    public static void CleanUpNormalisedData_v2(List<NormDataPoint> SourceNormData, int NumPasses, double SignalCleanUpThreshold, double MinSignalError, List<double> SmoothingBreakPoints)
    {
      if (SourceNormData == null) return;
      if (SourceNormData.Count <= 3) return;

      List<double> CountsPSD = new List<double>();
      for (int i = 0; i < SourceNormData.Count; i++)
      {
        var currewnt = SourceNormData[i];

        double RelPSD_MassA = 100d * Math.Sqrt(currewnt.TermA.Raw_Counts) / currewnt.TermA.Raw_Counts;
        if (RelPSD_MassA < MinSignalError) RelPSD_MassA = MinSignalError;

        double RelPSD_MassB = 100d * Math.Sqrt(currewnt.TermB.Raw_Counts) / currewnt.TermB.Raw_Counts;
        if (RelPSD_MassB < MinSignalError) RelPSD_MassB = MinSignalError;

        double RelPSD = Math.Sqrt(Math.Pow(RelPSD_MassA, 2d) + Math.Pow(RelPSD_MassB, 2d));
        
        CountsPSD.Add(RelPSD);
      }

      List<Tuple<int, int>> CorrectionSegments = SegmentData<NormDataPoint>(SourceNormData, SmoothingBreakPoints);
      foreach (var CorrectionSegment in CorrectionSegments)
      {
        for (int pass = 0; pass < NumPasses; pass++)
        {
          //middle points
          for (int i = CorrectionSegment.Item1 + 1; i <= CorrectionSegment.Item2 - 1; i++)
          {
            double prev = SourceNormData[i - 1].RatioCPS;
            double curr = SourceNormData[i].RatioCPS;
            double next = SourceNormData[i + 1].RatioCPS;

            // The relative test below divides by prev, and a zero ratio cannot be judged. Missing
            // neighbours are therefore estimated from the nearest non-zero values on each side
            // within the segment.
            if (prev == 0 || curr == 0 || next == 0)
            {
              //need subtitutions for either of the values there are zeroes!!
              var xValues = new List<double>();
              var yRatios = new List<double>();

              //Need to interpolate...
              for (int a = (i - 2); a >= CorrectionSegment.Item1; a--)
              {
                if (SourceNormData[a].RatioCPS != 0)
                {
                  xValues.Add(a);
                  yRatios.Add(SourceNormData[a].RatioCPS);
                  break;
                }
              }

              if (prev != 0)
              {
                yRatios.Add(prev);
                xValues.Add(i - 1);
              }

              if (curr != 0)
              {
                yRatios.Add(curr);
                xValues.Add(i);
              }

              if (next != 0)
              {
                yRatios.Add(next);
                xValues.Add(i + 1);
              }

              for (int a = (i + 2); a <= CorrectionSegment.Item2; a++)
              {
                if (SourceNormData[a].RatioCPS != 0)
                {
                  xValues.Add(a);
                  yRatios.Add(SourceNormData[a].RatioCPS);
                  break;
                }
              }



              LinearFitEquation linearInterpolation = null;

              if (yRatios.Count > 0)
              {
                if (yRatios.Count == 1)
                {
                  // With a single non-zero value, the estimate is a flat line at that value.
                  linearInterpolation = new LinearFitEquation(0, yRatios[0]);
                }
                else
                {
                  linearInterpolation = LinearFit.Fit(xValues.ToArray(), yRatios.ToArray());
                }

                if (prev == 0) prev = linearInterpolation.Compute(i - 1).Number;
                if (curr == 0) curr = linearInterpolation.Compute(i).Number;
                if (next == 0) next = linearInterpolation.Compute(i + 1).Number;

                // The triple is skipped if the fit still yields a zero at any of the three
                // positions, because the test would divide by zero.
                if (prev == 0 || curr == 0 || next == 0)
                {
                  continue;
                }
              }
              else
              {
                // With no non-zero values in reach, this point is skipped in this pass.
                continue;
              }
            }

            double rel_diff = Math.Abs(curr - prev);

            if ((rel_diff / prev) * 100d > CountsPSD[i - 1] * SignalCleanUpThreshold)
            {
              //variations point: but is it at least a signal variantion point (not a baseline variation point) -> that is to say either the curr
              //value is signficantly higher than the previous and next values, or the curr value is significantly lower than these points
              List<double> locs = new List<double>(3);
              locs.Add(prev);
              locs.Add(curr);
              locs.Add(next);

              if ((prev < curr && curr == locs.Max()) || (prev > curr && curr == locs.Min()))
              {
                //flatten out the spike by calculating an average between the two neighbours
                SourceNormData[i].RatioCPS = (prev + next) / 2d;
              }
            }
          }
        }
      }
    }

    public static void CleanUpFastNormData_v2(DataList SourceNormData, int NumPasses, double SignalCleanUpThreshold, double MinSignalError, List<double> SmoothingBreakPoints)
    {
      if (SourceNormData == null) return;
      if (SourceNormData.Count <= 3) return;

      List<double> CountsPSD = new List<double>();
      for (int i = 0; i < SourceNormData.MassData.Count; i++)
      {
        var currewnt = SourceNormData.MassData[i];

        // Every point must carry normalisation extras, because the PSD is taken from the two mass
        // counts stored there.
        if (currewnt.Extras == null || currewnt.Extras.Normalisation == null) throw new Exception("Datapoints are not normalised.");
        var ext = currewnt.Extras.Normalisation;

        double RelPSD_MassA = 100d * Math.Sqrt(ext.Counts_MassA) / ext.Counts_MassA;
        if (RelPSD_MassA < MinSignalError) RelPSD_MassA = MinSignalError;

        double RelPSD_MassB = 100d * Math.Sqrt(ext.Counts_MassB) / ext.Counts_MassB;
        if (RelPSD_MassB < MinSignalError) RelPSD_MassB = MinSignalError;

        // The relative errors of the two masses are combined in quadrature. For example, 3% and 4%
        // give 5%.
        double RelPSD = Math.Sqrt(Math.Pow(RelPSD_MassA, 2d) + Math.Pow(RelPSD_MassB, 2d));

        CountsPSD.Add(RelPSD);
      }

      List<Tuple<int, int>> CorrectionSegments = SegmentData<DataPoint>(SourceNormData.MassData, SmoothingBreakPoints);
      foreach (var CorrectionSegment in CorrectionSegments)
      {
        for (int pass = 0; pass < NumPasses; pass++)
        {
          //middle points
          for (int i = CorrectionSegment.Item1 + 1; i <= CorrectionSegment.Item2 - 1; i++)
          {
            double prev = SourceNormData.MassData[i - 1].Counts.Number;
            double curr = SourceNormData.MassData[i].Counts.Number;
            double next = SourceNormData.MassData[i + 1].Counts.Number;

            if (prev == 0 || curr == 0 || next == 0)
            {
              //need subtitutions for either of the values there are zeroes!!
              var xValues = new List<double>();
              var yRatios = new List<double>();

              //Need to interpolate...
              for (int a = (i - 2); a >= CorrectionSegment.Item1; a--)
              {
                if (SourceNormData.MassData[a].Counts.Number != 0)
                {
                  xValues.Add(a);
                  yRatios.Add(SourceNormData.MassData[a].Counts.Number);
                  break;
                }
              }

              if (prev != 0)
              {
                yRatios.Add(prev);
                xValues.Add(i - 1);
              }

              if (curr != 0)
              {
                yRatios.Add(curr);
                xValues.Add(i);
              }

              if (next != 0)
              {
                yRatios.Add(next);
                xValues.Add(i + 1);
              }

              for (int a = (i + 2); a <= CorrectionSegment.Item2; a++)
              {
                if (SourceNormData.MassData[a].Counts.Number != 0)
                {
                  xValues.Add(a);
                  yRatios.Add(SourceNormData.MassData[a].Counts.Number);
                  break;
                }
              }



              LinearFitEquation linearInterpolation = null;

              if (yRatios.Count > 0)
              {
                if (yRatios.Count == 1)
                {
                  linearInterpolation = new LinearFitEquation(0, yRatios[0]);
                }
                else
                {
                  linearInterpolation = LinearFit.Fit(xValues.ToArray(), yRatios.ToArray());
                }

                if (prev == 0) prev = linearInterpolation.Compute(i - 1).Number;
                if (curr == 0) curr = linearInterpolation.Compute(i).Number;
                if (next == 0) next = linearInterpolation.Compute(i + 1).Number;

                if (prev == 0 || curr == 0 || next == 0)
                {
                  continue;
                }
              }
              else
              {
                continue;
              }
            }

            double rel_diff = Math.Abs(curr - prev);

            if ((rel_diff / prev) * 100d > CountsPSD[i - 1] * SignalCleanUpThreshold)
            {
              //variations point: but is it at least a signal variantion point (not a baseline variation point) -> that is to say either the curr
              //value is signficantly higher than the previous and next values, or the curr value is significantly lower than these points
              List<double> locs = new List<double>(3);
              locs.Add(prev);
              locs.Add(curr);
              locs.Add(next);

              if ((prev < curr && curr == locs.Max()) || (prev > curr && curr == locs.Min()))
              {
                //flatten out the spike by calculating an average between the two neighbours
                SourceNormData.MassData[i].Counts.Number = (prev + next) / 2d;
              }
            }
          }
        }
      }
    }
    #endregion

    #region private methods

    private static double TakeTimePoint(object DataObject)
    {
      if (DataObject is NormDataPoint)
      {
        return ((NormDataPoint)DataObject).TimePoint;
      }
      else if (DataObject is DataPoint)
      {
        return ((DataPoint)DataObject).TimePoint;
      }
      else
      {
        // Only the two point types used by the cleanup methods carry a time. Any other element
        // type in SegmentData fails here.
        throw new Exception("Unknown object type in method CleanUpSignal.TakeTimePoint()");
      }
    }

    private static List<Tuple<int, int>> SegmentData<T>(List<T> SourceNormData, List<double> SmoothingBreakPoints)
    {
      //Segmentation based on breakpoints is either due filtering at break points and smoothing within segments
      List<Tuple<int, int>> segmentation = new List<Tuple<int, int>>();

      // Without break points, the whole list forms one segment. The short-segment filter below is
      // not applied in that case.
      if (SmoothingBreakPoints == null || SmoothingBreakPoints.Count <= 0)
      {
        segmentation.Add(new Tuple<int,int>(0, SourceNormData.Count - 1));
      }
      else
      {
        // The caller's list is copied before sorting and pruning, so the caller's break points are
        // left unchanged.
        List<double> BreakPointIndexedCopy = new List<double>(SmoothingBreakPoints);
        BreakPointIndexedCopy.Sort();

        int LastBreakIndex = 0;

        double LastTime = TakeTimePoint(SourceNormData[0]);

        for (int i = 0; i < SourceNormData.Count; i++)
        {
          bool wasBreakPoint = false;

          double currTime = TakeTimePoint(SourceNormData[i]);

          List<double> pointsToRemove = new List<double>();
          foreach (double breakPointTime in BreakPointIndexedCopy)
          {
            // A break occurs between two samples whose times strictly straddle the break time. The
            // new segment starts at the later sample.
            if (LastTime < breakPointTime && currTime > breakPointTime) 
            {
              wasBreakPoint = true;
              break;
            }
            else if (LastTime > breakPointTime && currTime > breakPointTime)
            {
              pointsToRemove.Add(breakPointTime);
            }
            else if (LastTime < breakPointTime && currTime < breakPointTime)
            {
              break;
            }
          }

          foreach (var item in pointsToRemove)
          {
            BreakPointIndexedCopy.Remove(item);
          }

          LastTime = currTime;

          if (wasBreakPoint == true)
          {
            segmentation.Add(new Tuple<int,int>(LastBreakIndex, i - 1));
            LastBreakIndex = i;
          }
        }

        segmentation.Add(new Tuple<int, int>(LastBreakIndex, SourceNormData.Count - 1));

        var toremove = new List<Tuple<int, int>>();

        foreach (Tuple<int, int> item in segmentation)
        {
          // Segments with four points or fewer are dropped and left uncleaned. The edge logic
          // needs at least two neighbours on each side.
          if (item.Item2 - item.Item1 <= 3) toremove.Add(item);
        }

        foreach (Tuple<int,int> item in toremove)
        {
          segmentation.Remove(item);
        }
      }

      return segmentation;
    }
    
    #endregion
  }
}
