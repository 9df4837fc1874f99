using LADRlib.MathLib.PDF;
using LADRlib.MathLib.Searching;
using LADRlib.MathLib;
using MathNet.Numerics.Distributions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LADRlib.Util;

namespace LADRlib.Processing.FlatSignal
{
    public static class FlatSignalProcessing
    {

        /// <summary>
        /// Generates a signal dropoff correction as a linear fit of the CPS data over time.
        /// Returns null if the fit fails or if the resulting line does not have a negative slope.
        /// </summary>
        /// <param name="Timepoints"></param>
        /// <param name="CPS"></param>
        /// <returns></returns>
        public static MathLib.LinearFitEquation GenerateSignalDropoffCorrection(List<double> Timepoints, List<double> CPS)
        {
            // Quick sanity check to avoid nightmares
            if (Timepoints.Count != CPS.Count) { throw new Exception("Unbalanced lists"); }

            // Attempt a basic linefit
            MathLib.LinearFitEquation Line = null;
            try
            {
                Line = MathLib.LinearFit.Fit(Timepoints.ToArray(), CPS.ToArray());
            }
            catch
            {
                return null;
            }

            // Abort out and just return null if the resulting line has a positive slope!
            if (Line.m.Number >= 0) { return null; }

            // Otherwise, we're good.
            return Line;
        }

        /// <summary>
        /// Applies signal dropoff correction and updates uncertainty components appropriately. After correction, the CPS data should represent
        /// the signal set to a time-zero intercept. Uncertainties are kept at or above the minimum system error.
        /// </summary>
        /// <param name="Timepoints"></param>
        /// <param name="CPS"></param>
        /// <param name="Uncertainties"></param>
        /// <param name="Correction"></param>
        /// <param name="TimeZero"></param>
        /// <param name="MinSystemError"></param>
        public static void RemoveSignalDropoff(List<double> Timepoints, List<double> CPS, List<double> Uncertainties, MathLib.LinearFitEquation Correction, double TimeZero, double MinSystemError)
        {
            // Abort out if the provided curve is null
            if (Correction == null) { return; }

            // Compute the signal value at time zero
            double CPS_TimeZero = Correction.Compute(TimeZero).Number;

            // Apply the correction 
            for (int i = 0; i < CPS.Count; i++)
            {
                // NOTE: We perform counting uncertainty updates BEFORE dropoff correction, as we want to keep
                //       systematic uncertainty components separate
                double PointTime = Timepoints[i];

                // Compute the dropff at the data timepoint and find the difference to time zero.
                double PointCurve = Correction.Compute(PointTime).Number;
                double PointCurveDelta = CPS_TimeZero - PointCurve;


                // Update counts per second
                double cps2 = Uncertainties[i] / 100.0 * CPS[i];
                CPS[i] = CPS[i] + PointCurveDelta;

                // Recompute the uncertainty in percent
                Uncertainties[i] = cps2 / CPS[i] * 100.0;
                if (Uncertainties[i] < MinSystemError)
                {
                    Uncertainties[i] = MinSystemError;
                }

            }
        }


        /// <summary>
        /// Generates a list of approximate time periods across the dataset that demonstrate a "flatness" in signal over time.
        /// The "flatness" is determined dynamically based on the PDF of the signal.
        /// This is a parallelized method, making it CPU intensive.
        /// </summary>
        /// <param name="DecisionNode"></param>
        /// <param name="TimePoints"></param>
        /// <param name="RawData"></param>
        /// <param name="SmoothData"></param>
        /// <param name="RawDataUnc"></param>
        /// <param name="SmoothDataUnc"></param>
        /// <param name="WorkingTP"></param>
        /// <param name="Settings"></param>
        /// <param name="DumpDebug"></param>
        /// <returns></returns>
        public static List<TimePeriod> FindFlats(FlatSignalDecisionNode DecisionNode, List<double> TimePoints, List<double> RawData, List<double> SmoothData, List<double> RawDataUnc, List<double> SmoothDataUnc, TimePeriod WorkingTP, FindFlatsSettings Settings, bool DumpDebug)
        {

            BenchmarkTiming.Start("FindFlatSignals.MajorElements.FindFlats");

            // Sanity checks
            if (TimePoints.Count != RawData.Count) { throw new Exception("List imbalance."); }
            if (TimePoints.Count != SmoothData.Count) { throw new Exception("List imbalance."); }
            if (TimePoints.Count != SmoothDataUnc.Count) { throw new Exception("List imbalance."); }
            if (TimePoints.Count != RawDataUnc.Count) { throw new Exception("List imbalance."); }

            // Define working variables
            List<TimePeriod> OutputList = new List<TimePeriod>();
            List<TimePeriod> WorkingList = new List<TimePeriod>();

            List<double> SourceData = SmoothData;
            List<double> SourceUnc = SmoothDataUnc;




            // Debugging...
            if (DumpDebug == true)
            {
                // Setup CSV...
                StringBuilder Builder = new StringBuilder();
                Builder.Append("Smooth,SmoothUnc,Raw,RawUnc" + Environment.NewLine);

                // Write all values... forget timepoints, we're looking within a range...
                for (int a = 0; a < SmoothData.Count; a++)
                {
                    Builder.Append(SmoothData[a]);
                    Builder.Append(",");
                    Builder.Append(SmoothDataUnc[a]);
                    Builder.Append(",");
                    Builder.Append(RawData[a]);
                    Builder.Append(",");
                    Builder.Append(RawDataUnc[a]);
                    Builder.Append(Environment.NewLine);
                }

                // Write to disk...
                File.WriteAllText(Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "FindFlats_debug_data.csv"), Builder.ToString());

            }


            // Setup parallel...
            int StartingIndex = 0;
            // The start indices end MinTimeperiodDataPoints + 1 points before the last sample,
            // because a window starting any later could never reach the minimum point count. For
            // example, 100 points with a minimum of 10 gives EndingIndex = 89.
            int EndingIndex = SourceData.Count - 1 - Settings.MinTimeperiodDataPoints;

            // There is one slot per candidate start index. Each parallel iteration writes only its
            // own slot i, so no locking is needed when collecting results.
            int ParallelIterations = Math.Max(0, EndingIndex - StartingIndex + 1);
            TimePeriod[] FlatSignalIntervals;
            FlatSignalIntervals = new TimePeriod[ParallelIterations];


            BenchmarkTiming.Start("FindFlatSignals.MajorElements.FindFlats.IntervalSearch");

            // Parallel.For treats its upper bound as exclusive, so i runs from StartingIndex to
            // EndingIndex - 1 and the last slot of FlatSignalIntervals is never written. That slot
            // stays null and is skipped when the array is collected.
            System.Threading.Tasks.Parallel.For(StartingIndex, EndingIndex, (int i, ParallelLoopState state) =>
            {
                // Find the start time of this interval
                double StartTime = TimePoints[i];
                // Index 0 is stretched back to the working period's start so the first interval
                // covers the leading edge of WorkingTP instead of the first sample time.
                if (i == 0) { StartTime = WorkingTP.StartTime; }
                double EndTime = StartTime;

                // Advance forward...
                int FirstIndex = i + 1;

                // Track last non-invoked index...
                // Default value is the value of the first loop interation
                // So that changes in the value of ii when going through the inner loop are significant...
                int StartIndex = i;
                // This starts equal to i, so if the very first extension fails, StartIndex ==
                // LastNonInvokedEndIndex and no interval is recorded for this start index.
                int LastNonInvokedEndIndex = i;

                // Advance forward...
                for (int ii = FirstIndex; ii <= SourceData.Count - 1; ii++)
                {
                    // Compute the metrics on this timerange set...
                    BenchmarkTiming.Start("FindFlatSignals.MajorElements.FindFlats.IntervalSearch.AssessPDF");

                    // The window [i, ii] grows one point at a time until AssessPDF first reports a
                    // disqualifying point. The flat interval is the last window that passed, so
                    // growth stops at the first failure and is never resumed past it.
                    bool Invoked = AssessPDF(i, ii, SourceData, SourceUnc, Settings, DumpDebug);

                    BenchmarkTiming.Stop("FindFlatSignals.MajorElements.FindFlats.IntervalSearch.AssessPDF");

                    // If invoked, then fail.
                    if (Invoked == true)
                    {
                        break;
                    }

                    // Otherwise, update the last non-invoked index
                    LastNonInvokedEndIndex = ii;

                }

                // Work with times instead of indices
                // Only add an interval if at least one point was added
                if (StartIndex != LastNonInvokedEndIndex)
                {
                    StartTime = TimePoints[StartIndex];
                    if (StartIndex == 0) { StartTime = WorkingTP.StartTime; }

                    EndTime = TimePoints[LastNonInvokedEndIndex];
                    // The last sample maps to WorkingTP.EndTime, so an interval that reaches the
                    // final point covers the trailing edge of the working period.
                    if (LastNonInvokedEndIndex == TimePoints.Count - 1) { EndTime = WorkingTP.EndTime; }

                    // Save time
                    TimePeriod FlatTimeInterval = new TimePeriod(StartTime, EndTime);

                    // Update the outputs...
                    FlatSignalIntervals[i] = FlatTimeInterval;
                }
            });

            BenchmarkTiming.Stop("FindFlatSignals.MajorElements.FindFlats.IntervalSearch");


            // Collect the non-null intervals
            for (int i = 0; i < FlatSignalIntervals.Length; i++)
            {
                if (FlatSignalIntervals[i] == null)
                {
                    // Just skip nulls
                }
                else
                {
                    WorkingList.Add(FlatSignalIntervals[i]);
                }

            }

            // Find largest, coherent timerange
            while (WorkingList.Count > 0)
            {
                // Find largest in WorkingList
                TimePeriod Longest = new TimePeriod(0, 0);
                foreach (TimePeriod Item in WorkingList)
                {
                    // The comparison is strict, so among intervals of equal length the first one
                    // in index order wins. Any interval of zero span is never chosen, but it is
                    // still removed because it intersects nothing and is not contained. A
                    // zero-span item can only come from a start equal to its end.
                    if (Item.TotalTimeSpan > Longest.TotalTimeSpan)
                    {
                        // Replace...
                        Longest = Item;
                    }
                }

                // Add longest to the output list
                OutputList.Add(Longest);

                // Remove from the WorkingList any TimePeriod that now either overlaps or matches LongestTP...
                for (int i = WorkingList.Count - 1; i >= 0; i--)
                {
                    // If we've got an intersection...
                    if (WorkingList[i].Intersects(Longest) == true)
                    {
                        // If we have either an exact match or complete subset, eliminate it...
                        if (Longest.Contains(WorkingList[i]) | Longest == WorkingList[i])
                        {
                            WorkingList.RemoveAt(i);
                            continue;
                        }

                        // Otherwise, fix range...
                        if (WorkingList[i].StartTime >= Longest.StartTime)
                        {
                            // An overlapping interval is trimmed to whichever side lies outside
                            // Longest. This mutates shared TimePeriod objects that were created
                            // inside the parallel loop, which is only safe because the parallel
                            // phase has already finished.
                            WorkingList[i].StartTime = Longest.EndTime;
                        }
                        else
                        {
                            WorkingList[i].EndTime = Longest.StartTime;
                        }

                        // Remove if length has become zero
                        if (WorkingList[i].TotalTimeSpan <= 0)
                        {
                            WorkingList.RemoveAt(i);
                            continue;
                        }
                    }
                }


            }


            // Swap out lists for further processing...
            WorkingList = OutputList;
            // OutputList is reused for the length-filtered result, and WorkingList now holds the
            // greedy selection that gets recombined in place.
            OutputList = new List<TimePeriod>();

            // Combine...
            RecombineTimeperiods(WorkingList, TimePoints, RawData, RawDataUnc, Settings);


            // Remove short time periods
            foreach (TimePeriod TP in WorkingList)
            {
                // Find index...
                int si = FindIndex(TimePoints, TP.StartTime);
                // This is an inclusive point count between the nearest sample indices. For
                // example, start at index 4 and end at index 13 gives 10 points. Both the duration
                // and the point-count minimums must hold for a period to be kept.
                int ni = FindIndex(TimePoints, TP.EndTime) - si + 1;

                // Skip if time is too small...
                if (TP.TotalTimeSpan >= Settings.MinTimeperiodDuration && ni >= Settings.MinTimeperiodDataPoints)
                {
                    OutputList.Add(TP);
                }
            }



            BenchmarkTiming.Stop("FindFlatSignals.MajorElements.FindFlats");

            // Return the results
            return OutputList;
        }



        /// <summary>
        /// This is a TimePeriod tagged with a category. PopulationIndex is -1 for anything that is
        /// not a Population period.
        /// </summary>
        public class TraceElementTimeperiod : TimePeriod
        {

            public TraceElementTimeperiodCategory Category;
            public int PopulationIndex = -1;


            public TraceElementTimeperiod()
            {

            }

        }

        public enum TraceElementTimeperiodCategory
        {
            Unknown,
            Population,
            Transition,
            Inclusion
        }


        /// <summary>
        /// This method attempts to return the ranges that represent a "Clean" signal from within a given time range, based on populations
        /// derived from the PDF of the signal. Clean signal ranges and the inclusions between ranges of the same population are returned.
        /// </summary>
        /// <param name="DecisionNode"></param>
        /// <param name="TimePoints"></param>
        /// <param name="RawData"></param>
        /// <param name="SmoothData"></param>
        /// <param name="RawDataUnc"></param>
        /// <param name="SmoothDataUnc"></param>
        /// <param name="WorkingTP"></param>
        /// <param name="Settings"></param>
        /// <param name="DumpDebug"></param>
        /// <returns></returns>
        public static TraceElementCleanSignalRanges FindCleanSample(FlatSignalDecisionNode DecisionNode, List<double> TimePoints, List<double> RawData, List<double> SmoothData, List<double> RawDataUnc, List<double> SmoothDataUnc, TimePeriod WorkingTP, FindCleanSignalSettings Settings, bool DumpDebug)
        {

            // Sanity checks
            if (TimePoints.Count != RawData.Count) { throw new Exception("List imbalance."); }
            if (TimePoints.Count != SmoothData.Count) { throw new Exception("List imbalance."); }
            if (TimePoints.Count != SmoothDataUnc.Count) { throw new Exception("List imbalance."); }
            if (TimePoints.Count != RawDataUnc.Count) { throw new Exception("List imbalance."); }

            // Define working variables
            TraceElementCleanSignalRanges OutputRanges = new TraceElementCleanSignalRanges();
            TraceElementCleanSignalRanges EmptyRanges = new TraceElementCleanSignalRanges();
            EmptyRanges.CleanSignal.Add(WorkingTP);
            


            // Source data here is raw rather than smoothed. The comment on this line gives the
            // stated reason.
            List<double> SourceData = RawData; // just use the raw data. Everything's smoothed downstream anyhow and stat sigs are warped
            List<double> SourceUnc = RawDataUnc;
            List<double> SourceUncLimits = new List<double>();



            // Compute the uncertainty limits...
            for (int i = 0; i < SourceData.Count; i++)
            {
                // This converts percent uncertainty into an absolute CPS half-width. For example,
                // 5% of 2000 CPS gives 100.
                SourceUncLimits.Add(Math.Abs(SourceUnc[i] / 100.0 * SourceData[i]));
            }



            // Cancel out if the number of points is too low...
            if (SourceData.Count < Settings.MinTimeperiodToWorkOnDataPoints | WorkingTP.TotalTimeSpan < Settings.MinTimeperiodToWorkOnDuration_s)
            {
                return OutputRanges;
            }



            // Compute the summary stats that will define the best ranges.
            // If there's no data, just return...
            StatsSummary Summary = new StatsSummary(SourceData);
            // A signal with no spread (Min == Max) is treated as entirely clean, which also avoids
            // building a PDF of zero width.
            if (Summary.N <= 0 | Summary.Min == Summary.Max) { return EmptyRanges; }



            // Find mean and stdev
            MathLib.PDF.PDF PDF = MathLib.PDF.Processing.ComputePDF(SourceData.ToArray(), SourceUnc.ToArray(), 0);
            if (PDF == null) { return OutputRanges; }


            // Get components
            List<GaussianFitEquation> Components = MathLib.PDF.Processing.GaussianComponents(PDF, DumpDebug);
            if (DumpDebug == true)
            {

                // Generate filepath
                string FilePath = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_fit.png");

                // Render the PDF and Gaussian Components...
                MathLib.PDF.Processing.RenderPDF(SourceData.ToArray(), PDF, Components, null, FilePath);

                // Write csv data...
                StringBuilder Builder = new StringBuilder();
                Builder.Append("A, B, C, D" + Environment.NewLine);

                foreach (GaussianFitEquation Component in Components)
                {
                    Builder.Append(Component.a);
                    Builder.Append(",");
                    Builder.Append(Component.b);
                    Builder.Append(",");
                    Builder.Append(Component.c);
                    Builder.Append(",");
                    Builder.Append(Component.d);
                    Builder.Append(Environment.NewLine);
                }

                FilePath = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_fit_curves.csv");
                File.WriteAllText(FilePath, Builder.ToString());
            }



            // Using the number of standard deviations, build populations
            if (!MathLib.PDF.Processing.AASPopulations(PDF, Components, SourceData.ToArray(), SourceUnc.ToArray(), Settings.NumStdDevToAccept, out List<MathLib.PDF.Processing.Population> Populations))
            {
                return OutputRanges;
            }

            if (DumpDebug == true)
            {
                // Generate filepath
                string FilePath = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_pops.png");

                // Render the PDF and Gaussian Components...
                MathLib.PDF.Processing.RenderPDF(SourceData.ToArray(), PDF, Components, Populations, FilePath);

                // Write csv data...
                StringBuilder Builder = new StringBuilder();
                Builder.Append("A, B, C, D" + Environment.NewLine);

                foreach (GaussianFitEquation Component in Components)
                {
                    Builder.Append(Component.a);
                    Builder.Append(",");
                    Builder.Append(Component.b);
                    Builder.Append(",");
                    Builder.Append(Component.c);
                    Builder.Append(",");
                    Builder.Append(Component.d);
                    Builder.Append(Environment.NewLine);
                }

                FilePath = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_pops_curves.csv");
                File.WriteAllText(FilePath, Builder.ToString());
            }



            // Pre-Assign timepeplines to one of the population data ranges...

            // Setup index
            List<TraceElementTimeperiod> BaseTimeperiods = new List<TraceElementTimeperiod>();
            TraceElementTimeperiod WorkingTimeperiod = null;
            int PreviousPopulationIndex = -1;

            // Work points, linearly...
            for (int i = 0; i < SourceData.Count; i++)
            {
                // Find populations addative by point...
                int FinalPopulationIndex = -1;

                for (int pi = 0; pi < Populations.Count; pi++)
                {
                    MathLib.PDF.Processing.Population Population = Populations[pi];
                    // Only the final population is asked to accept a value using the
                    // last-population rule of MemberOf. Populations are tested in order and the
                    // first match wins, so the order of the populations decides which one claims a
                    // point where they overlap.
                    bool IsFinalPop = pi == Populations.Count - 1;

                    if (Population.MemberOf(SourceData[i], IsFinalPop) == true)
                    {
                        FinalPopulationIndex = pi;
                        break;
                    }
                }



                // If we're not in a new timeperiod, create one...
                if (FinalPopulationIndex >= 0 & PreviousPopulationIndex < 0)
                {
                    if (WorkingTimeperiod == null)
                    {

                        WorkingTimeperiod = new TraceElementTimeperiod();
                        WorkingTimeperiod.Category = TraceElementTimeperiodCategory.Population;
                        WorkingTimeperiod.PopulationIndex = FinalPopulationIndex;

                        BaseTimeperiods.Add(WorkingTimeperiod);

                        WorkingTimeperiod.StartTime = TimePoints[i];
                        if (i == 0) { WorkingTimeperiod.StartTime = WorkingTP.StartTime; }
                    }
                }
                // If we are in a timeperiod, any time we change populations, end...
                else if (FinalPopulationIndex < 0 & PreviousPopulationIndex >= 0)
                {
                    // End 
                    if (WorkingTimeperiod != null)
                    {
                        // A run ends at the previous sample's time, so the point that broke the
                        // run is left in the gap rather than in the population.
                        WorkingTimeperiod.EndTime = TimePoints[i - 1];
                    }
                    WorkingTimeperiod = null;
                }

                // If this frame is in a population, but the previous one is a different population, save, restart, and initalize...
                else if (FinalPopulationIndex >= 0 & PreviousPopulationIndex >= 0 && FinalPopulationIndex != PreviousPopulationIndex)
                {
                    // End 
                    if (WorkingTimeperiod != null)
                    {
                        WorkingTimeperiod.EndTime = TimePoints[i - 1];
                    }
                    WorkingTimeperiod = null;


                    // Start
                    WorkingTimeperiod = new TraceElementTimeperiod();
                    WorkingTimeperiod.Category = TraceElementTimeperiodCategory.Population;
                    WorkingTimeperiod.PopulationIndex = FinalPopulationIndex;

                    BaseTimeperiods.Add(WorkingTimeperiod);

                    WorkingTimeperiod.StartTime = TimePoints[i];
                    if (i == 0) { WorkingTimeperiod.StartTime = WorkingTP.StartTime; }

                }



                PreviousPopulationIndex = FinalPopulationIndex;
            }

            // Close out
            if (WorkingTimeperiod != null)
            {
                // A run still open at the end of the data is extended to the working period's end.
                WorkingTimeperiod.EndTime = WorkingTP.EndTime;
            }
            


            // Sort time pieces...
            BaseTimeperiods.Sort();

            // Should be at least one timeperiod...
            if (BaseTimeperiods.Count <= 0) { return OutputRanges; }

            // Assess timeperiod density...
            if (((BaseTimeperiods.Count - 1.0) / SourceData.Count) > Settings.MaxInclusionDensity) { return OutputRanges; } // too dense periods, likely contamination

         

            // Absorb population enclosed disparate timeperpieces...
            if (Settings.MinInclusionDuration_s > 0.0 | Settings.MinInclusionDataPoints > 0)
            {

                // The loop runs backward so that RemoveAt(i + 1) does not shift any index that is
                // still to be visited. Chains of same-population neighbours collapse into index i
                // one pair at a time.
                for (int i = BaseTimeperiods.Count - 2; i >= 0; i--)
                {
                    if (BaseTimeperiods[i].Category == TraceElementTimeperiodCategory.Population && BaseTimeperiods[i + 1].Category == TraceElementTimeperiodCategory.Population)
                    {
                        // Compute timespan of gap...
                        if (BaseTimeperiods[i].PopulationIndex == BaseTimeperiods[i + 1].PopulationIndex)
                        {
                            // Compute distance between this and the next...
                            int si = FindIndex(TimePoints, BaseTimeperiods[i].EndTime);
                            // ni counts the samples strictly between the two runs. For example,
                            // end at index 10 and next start at index 13 gives 2. A gap merges if
                            // either the point count or the duration is at or below its minimum,
                            // so one small measure is enough to merge.
                            int ni = FindIndex(TimePoints, BaseTimeperiods[i + 1].StartTime) - si - 1;
                            double lin = BaseTimeperiods[i + 1].StartTime - BaseTimeperiods[i].EndTime;

                            if (ni <= Settings.MinInclusionDataPoints | lin <= Settings.MinInclusionDuration_s)
                            {
                                // Absorb...
                                BaseTimeperiods[i].EndTime = BaseTimeperiods[i + 1].EndTime;

                                // Delete the next range object...
                                BaseTimeperiods.RemoveAt(i + 1);
                            }

                        }
                    }
                }
            }



            // Absorb an enclose a population between two unequal populations
            int Change = 1;
            // This repeats until a full pass changes nothing. Each conversion turns a Population
            // into an Inclusion, and that removes it from the three-populations test, so the
            // number of convertible periods drops every pass and the loop always ends.
            while (Change > 0)
            {
                Change = 0;

                // Catch {P1}{P2}{P1} situations, where a higher population is flanked by the same lower population
                for (int i = 1; i < BaseTimeperiods.Count-1; i++)
                {
                    TraceElementTimeperiod T1 = BaseTimeperiods[i-1]; // P1
                    TraceElementTimeperiod T2 = BaseTimeperiods[i];   // P2
                    TraceElementTimeperiod T3 = BaseTimeperiods[i+1]; // P1

                    // Check that all three are populations
                    if (T1.Category == TraceElementTimeperiodCategory.Population && T2.Category == TraceElementTimeperiodCategory.Population && T3.Category == TraceElementTimeperiodCategory.Population)
                    {
                        // Absorb... 
                        if (T1.PopulationIndex == T3.PopulationIndex && T2.PopulationIndex > T1.PopulationIndex)
                        {
                            // Update T2 into an interclusion
                            T2.Category = TraceElementTimeperiodCategory.Inclusion;
                            T2.PopulationIndex = -1;

                            // Also update start and end times...
                            T2.StartTime = T1.EndTime;
                            T2.EndTime = T3.StartTime;

                            Change += 1;
                        }

                    }
                }

            }




            // Eliminate populations that are too short or too few datapoints...
            if (Settings.MinCleanSignalDuration_s > 0.0 | Settings.MinCleanSignalDataPoints > 0)
            {
                for (int i = BaseTimeperiods.Count - 1; i >= 0; i--)
                {
                    TraceElementTimeperiod ThisPeriod = BaseTimeperiods[i];
                    if (ThisPeriod.Category == TraceElementTimeperiodCategory.Population)
                    {
                        // Compute timelength and num points...
                        int si = FindIndex(TimePoints, ThisPeriod.StartTime);
                        int ni = FindIndex(TimePoints, ThisPeriod.EndTime) - si + 1;
                        double lin = ThisPeriod.EndTime - ThisPeriod.StartTime;

                        // Delete if short...
                        if (ni < Settings.MinCleanSignalDataPoints | lin < Settings.MinCleanSignalDuration_s)
                        {
                            // Extend the interclusions, if they exist...
                            if (i > 0)
                            {
                                TraceElementTimeperiod PreviousPeriod = BaseTimeperiods[i - 1];
                                if (PreviousPeriod.Category == TraceElementTimeperiodCategory.Inclusion)
                                {
                                    PreviousPeriod.EndTime = ThisPeriod.EndTime;
                                }
                            }

                            if (i < BaseTimeperiods.Count - 1)
                            {
                                TraceElementTimeperiod NextPeriod = BaseTimeperiods[i + 1];
                                if (NextPeriod.Category == TraceElementTimeperiodCategory.Inclusion)
                                {
                                    NextPeriod.StartTime = ThisPeriod.StartTime;
                                }
                            }


                            // Remove self
                            BaseTimeperiods.RemoveAt(i);
                        }
                    }
                }
            }
            
            // Eliminate interclusions that are too small...
            if (Settings.MinInclusionDuration_s > 0.0 | Settings.MinInclusionDataPoints > 0)
            {
                // This is the same gap merge as before. It runs again because removing short
                // populations can leave new same-population neighbours.
                for (int i = BaseTimeperiods.Count - 2; i >= 0; i--)
                {
                    if (BaseTimeperiods[i].Category == TraceElementTimeperiodCategory.Population && BaseTimeperiods[i + 1].Category == TraceElementTimeperiodCategory.Population)
                    {
                        // Compute timespan of gap...
                        if (BaseTimeperiods[i].PopulationIndex == BaseTimeperiods[i + 1].PopulationIndex)
                        {
                            // Compute distance between this and the next...
                            int si = FindIndex(TimePoints, BaseTimeperiods[i].EndTime);
                            int ni = FindIndex(TimePoints, BaseTimeperiods[i + 1].StartTime) - si - 1;
                            double lin = BaseTimeperiods[i + 1].StartTime - BaseTimeperiods[i].EndTime;

                            if (ni <= Settings.MinInclusionDataPoints | lin <= Settings.MinInclusionDuration_s)
                            {
                                // Absorb...
                                BaseTimeperiods[i].EndTime = BaseTimeperiods[i + 1].EndTime;

                                // Delete the next range object...
                                BaseTimeperiods.RemoveAt(i + 1);
                            }

                        }
                    }
                }
            }


            if (BaseTimeperiods.Count <= 0) { return OutputRanges; } // bail out if we have nothing...


            // Add time gaps to start and end to boundary time ranges...
            if (BaseTimeperiods[0].StartTime != WorkingTP.StartTime) // is beginning mismatched with working?...
            {
                TraceElementTimeperiod NewPeriod = new TraceElementTimeperiod();
                NewPeriod.StartTime = WorkingTP.StartTime;
                NewPeriod.EndTime = BaseTimeperiods[0].StartTime;
                NewPeriod.Category = TraceElementTimeperiodCategory.Transition;

                BaseTimeperiods.Insert(0, NewPeriod);
            }

            if (BaseTimeperiods[BaseTimeperiods.Count - 1].EndTime != WorkingTP.EndTime) // is ending mismatched with working?...
            {
                TraceElementTimeperiod NewPeriod = new TraceElementTimeperiod();
                NewPeriod.StartTime = BaseTimeperiods[BaseTimeperiods.Count - 1].EndTime;
                NewPeriod.EndTime = WorkingTP.EndTime;
                NewPeriod.Category = TraceElementTimeperiodCategory.Transition;

                BaseTimeperiods.Add(NewPeriod);
            }


            // Add time gaps between ranges between range disparities...
            for (int i = 0; i < BaseTimeperiods.Count - 1; i++)
            {
                TraceElementTimeperiod ThisPeriod = BaseTimeperiods[i];
                TraceElementTimeperiod NextPeriod = BaseTimeperiods[i + 1];

                // If mismatched...
                if (ThisPeriod.EndTime != NextPeriod.StartTime)
                {
                    TraceElementTimeperiod NewPeriod = new TraceElementTimeperiod();
                    NewPeriod.StartTime = ThisPeriod.EndTime;
                    NewPeriod.EndTime = NextPeriod.StartTime;


                    // Determine if it's an interclusion or transition-to-breakdown...
                    if (ThisPeriod.Category == TraceElementTimeperiodCategory.Population & NextPeriod.Category == TraceElementTimeperiodCategory.Population && ThisPeriod.PopulationIndex == NextPeriod.PopulationIndex)
                    {
                        // Intercluson (time between same category)
                        NewPeriod.Category = TraceElementTimeperiodCategory.Inclusion;
                    }
                    else // Breakdown...
                    {
                        // More contamination
                        NewPeriod.Category = TraceElementTimeperiodCategory.Transition;
                    }

                    // Insert the new timeperiod
                    BaseTimeperiods.Insert(i + 1, NewPeriod);
                }

            }


            // See that there isn't too great a density of timeperiods, otherwise the signal should not be analyzed.
            if (((BaseTimeperiods.Count - 1.0) / SourceData.Count) > Settings.MaxInclusionDensity) { return OutputRanges; }




            // Consolidate into final time ranges...
            TraceElementCleanSignalRanges FinalRanges = new TraceElementCleanSignalRanges();

            foreach (TraceElementTimeperiod TP in BaseTimeperiods)
            {
                TimePeriod Range = new TimePeriod(TP.StartTime, TP.EndTime);
                // Transition and Unknown pieces are not returned. Only clean signal and inclusions
                // reach the caller.
                switch (TP.Category)
                {
                    case TraceElementTimeperiodCategory.Population:
                        FinalRanges.CleanSignal.Add(Range);
                        break;
                    case TraceElementTimeperiodCategory.Inclusion:
                        FinalRanges.Inclusions.Add(Range);
                        break;
                }
            }

            // Return the results...
            return FinalRanges;
        }



        /// <summary>
        /// Iteratively recombines time ranges
        /// </summary>
        /// <param name="WorkingList"></param>
        /// <param name="TimePoints"></param>
        /// <param name="RawData"></param>
        /// <param name="UncertaintyValues"></param>
        /// <param name="Settings"></param>
        public static void RecombineTimeperiods(List<TimePeriod> WorkingList, List<double> TimePoints, List<double> RawData, List<double> UncertaintyValues, FindFlatsSettings Settings)
        {
            // Start on list order
            WorkingList.Sort();

            // Find overlap
            // Go backward just to be safr...
            for (int i = WorkingList.Count - 2; i >= 0; i--)
            {
                // If they are contiguous, evaluate statistics...
                int si = FindIndex(TimePoints, WorkingList[i].EndTime);
                int ni = FindIndex(TimePoints, WorkingList[i + 1].StartTime);
                // Only ranges whose boundaries are at the same or adjacent sample indices are
                // compared. Ranges with a real gap between them are never merged here.
                if ((ni - si) <= 1)
                {
                    // Grab first range and characterize it...
                    List<double> Values = GetValueList(TimePoints, RawData, WorkingList[i]);
                    List<double> UncVals = GetValueList(TimePoints, UncertaintyValues, WorkingList[i]);

                    Dictionary<Statistic, double> Summary = ValueStats.SinglePassStats<double>(Values, new List<Statistic>() { Statistic.Mean, Statistic.StdDev });
                    Value V1 = new Value(Summary[Statistic.Mean], Summary[Statistic.StdDev]);

                    Summary = ValueStats.SinglePassStats<double>(UncVals, new List<Statistic>() { Statistic.Mean });
                    // With 6 or fewer points, or when the mean counting uncertainty is larger than
                    // the observed scatter, the counting uncertainty is used as the spread. The
                    // spread is then divided by sqrt(n) to give a standard error of the mean. For
                    // example, 4% over 16 points gives 1%.
                    if (Values.Count <= 6 | Summary[Statistic.Mean] > V1.GetRelativePercentError().SymmetricError) { V1.SetRelativePercentError(Summary[Statistic.Mean]); }
                    double SEM = V1.GetRelativePercentError().SymmetricError / Math.Sqrt(Values.Count);
                    V1.SetRelativePercentError(SEM);


                    // Same with the next range...
                    Values = GetValueList(TimePoints, RawData, WorkingList[i + 1]);
                    UncVals = GetValueList(TimePoints, UncertaintyValues, WorkingList[i + 1]);

                    Summary = ValueStats.SinglePassStats<double>(Values, new List<Statistic>() { Statistic.Mean, Statistic.StdDev });
                    Value V2 = new Value(Summary[Statistic.Mean], Summary[Statistic.StdDev]);

                    Summary = ValueStats.SinglePassStats<double>(UncVals, new List<Statistic>() { Statistic.Mean });
                    if (Values.Count <= 6 | Summary[Statistic.Mean] > V2.GetRelativePercentError().SymmetricError) { V2.SetRelativePercentError(Summary[Statistic.Mean]); }
                    SEM = V2.GetRelativePercentError().SymmetricError / Math.Sqrt(Values.Count);
                    V2.SetRelativePercentError(SEM);


                    // Check to see if they're statistically similar...
                    if (V1.EqualsWithinError(V2, Settings.CombinationSEMThreshold) == true)
                    {
                        // Merge...
                        WorkingList[i].EndTime = WorkingList[i + 1].EndTime;

                        // Eliminate old range
                        WorkingList.RemoveAt(i + 1);
                    }


                }


            }
        }


        /// <summary>
        /// Merges neighbouring time ranges that are separated by too small a gap, in time or in number of datapoints.
        /// </summary>
        /// <param name="WorkingList"></param>
        /// <param name="TimePoints"></param>
        /// <param name="RawData"></param>
        /// <param name="MinGapTime_s"></param>
        /// <param name="MinGapNumDatapoints"></param>
        public static void RemoveGapsBetweenTimeperiods(List<TimePeriod> WorkingList, List<double> TimePoints, List<double> RawData, double MinGapTime_s, int MinGapNumDatapoints)
        {
            // Start on list order
            WorkingList.Sort();

            // Find overlap
            // Go backward just to be safe...
            for (int i = WorkingList.Count - 2; i >= 0; i--)
            {
                // Compute the time gap in seconds and the number of datapoints...
                int si = FindIndex(TimePoints, WorkingList[i].EndTime);
                // This difference is the index distance and not the count of points in between.
                // Adjacent samples give 1, so MinGapNumDatapoints = 1 also merges ranges that
                // touch.
                int ni = FindIndex(TimePoints, WorkingList[i + 1].StartTime) - si;
                double sd = WorkingList[i + 1].StartTime - WorkingList[i].EndTime;

                // If not large enough time gap nor large enough number of points, then consolidate...
                if (ni <= MinGapNumDatapoints | sd <= MinGapTime_s)
                {
                    WorkingList[i].EndTime = WorkingList[i + 1].EndTime;
                    WorkingList.RemoveAt(i + 1);
                }

            }

        }



        /// <summary>
        /// Merges intersecting or touching time pieces, pass by pass, until the list can no longer be consolidated.
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="Output"></param>
        public static void MergeTimePeriods(List<TimePeriod> Input, out List<TimePeriod> Output)
        {
            // Sanity check
            if (Input == null || Input.Count <= 1)
            {
                // For null or single-item input, Output is the same list as Input and not a copy.
                Output = Input;
                return;
            }

            int InputCount;

            // Each pass merges at most neighbouring pairs, so passes repeat until the count stops
            // changing or only one period is left. Input is sorted again each pass because a
            // joined period can end up overlapping later ones.
            do
            {
                // Sort time pieces...
                Input.Sort();
                InputCount = Input.Count;

                // Iterate once...
                MergeTimePeriodsPass(Input, out Output);

                // Setup for next iteration...
                Input = Output;


                // Catch
                if (Output.Count <= 1) { break; } // must last...
            } while (Output.Count != InputCount);
        }

        /// <summary>
        /// Iteratively updates the input list forward by one iteration, which might only combine two timeranges together.
        /// This is a helper function for MergeTimePeriods
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="Output"></param>
        public static void MergeTimePeriodsPass(List<TimePeriod> Input, out List<TimePeriod> Output)
        {
            // Sanity check inputs
            if (Input == null || Input.Count <= 1)
            {
                Output = Input;
                return;
            }

            // Initialize outputs
            Output = new List<TimePeriod>();

            // Go pass by pass...
            for (int i = 0; i < Input.Count; i++)
            {
                // If another timepiece exista after this one...
                if (i < Input.Count - 1)
                {

                    // IF they intersect...
                    if (Input[i].Intersects(Input[i + 1]) | Input[i].EndTime == Input[i + 1].StartTime)
                    {
                        // Combine...
                        TimePeriod Joined = Input[i].Clone();
                        Joined.Join(Input[i + 1]);

                        // Save to the output buffer...
                        Output.Add(Joined);

                        // The joined timepiece will no longer be mapped, because it's no longer needed...
                        Input.RemoveAt(i + 1);

                        // Continue...
                        continue;

                    }
                }

                // Otherwise, just save the array for the next pass...
                Output.Add(Input[i]);

            }

        }



        /// <summary>
        /// Performas a binary search by Timepoint do find the index of the closest timepoint in the TimePoints list.
        /// If the time point is before the first time point, index 0 will be returned. If the point is after the last point,
        /// the last index will be returned.
        /// </summary>
        /// <param name="TimePoints"></param>
        /// <param name="TimePoint"></param>
        /// <returns></returns>
        public static int FindIndex(List<double> TimePoints, double TimePoint)
        {
            // -1 is returned for null or empty lists. Callers in this file use the result directly
            // as a list index, so they rely on TimePoints being non-empty.
            if (TimePoints == null) { return -1; }
            if (TimePoints.Count <= 0) { return -1; }

            // If the time point is less than or equal to the beginning
            if (TimePoint <= TimePoints[0]) { return 0; }

            // If the time point is greater ot equal to the ending
            if (TimePoint >= TimePoints[TimePoints.Count - 1]) { return TimePoints.Count - 1; }

            // Otherwise, find the nearest point by time
            int exactMatchIndex;
            int lowerCandidateIndex;
            int upperCandidateIndex;
            BinarySearch.BinarySearchByTime(TimePoints, TimePoint, out exactMatchIndex, out lowerCandidateIndex, out upperCandidateIndex);

            // If no match, no bounding candidates...
            if (exactMatchIndex < 0 & lowerCandidateIndex < 0 & upperCandidateIndex < 0)
            {
                return -1;
            }

            // Exact match?
            if (exactMatchIndex >= 0) { return exactMatchIndex; }

            // If we juust lack one...
            if (lowerCandidateIndex < 0 & upperCandidateIndex >= 0) { return upperCandidateIndex; }
            if (lowerCandidateIndex >= 0 & upperCandidateIndex < 0) { return lowerCandidateIndex; }



            // Return based on which side is closer; ties go to the upper candidate
            if ((TimePoint - TimePoints[lowerCandidateIndex]) < (TimePoints[upperCandidateIndex] - TimePoint))
            {
                return lowerCandidateIndex;
            }
            else
            {
                return upperCandidateIndex;
            }


        }



        /// <summary>
        /// This determines if with the current range in a flat signal, we have variation in the dta that disquaifies the range. The intention
        /// of this method is to determine any abrupt changes in the overall dta set with some measure of reduced salience attached to 
        /// the compute values, via the use witht he dynamically approximated PDF.
        /// </summary>
        /// <param name="StartIndex"></param>
        /// <param name="EndIndex"></param>
        /// <param name="Data"></param>
        /// <param name="Unc"></param>
        /// <param name="Settings"></param>
        /// <param name="DumpDebug"></param>
        /// <returns></returns>
        public static bool AssessPDF(int StartIndex, int EndIndex, List<double> Data, List<double> Unc, FindFlatsSettings Settings, bool DumpDebug)
        {
            // Sanity Checks...
            int LengthOfData = EndIndex - StartIndex + 1; // First possible index is StartIndex and last possible index is EndIndex
            if (Data == null || Data.Count < 2) { return false; }
            if (LengthOfData <= 0 || LengthOfData > Data.Count) { return false; }

            // Allocate arrays...
            double[] d1 = new double[LengthOfData];
            double[] d2 = new double[LengthOfData];

            // Populate arrays...
            for (int i = 0; i < LengthOfData; i++)
            {
                // A NaN anywhere in the window disqualifies it straight away.
                if (double.IsNaN(Data[StartIndex + i])) { return true; }
                if (double.IsNaN(Unc[StartIndex + i])) { return true; }

                d1[i] = Data[StartIndex + i];
                d2[i] = Unc[StartIndex + i];
            }


            // Generate a PDF for this range...
            BenchmarkTiming.Start("FindFlatSignals.MajorElements.FindFlats.IntervalSearch.AssessPDF.ComputePDF");
            // The window's PDF is fitted into Gaussian components. The tallest component is
            // treated as the signal level.
            MathLib.PDF.PDF PDF = MathLib.PDF.Processing.ComputePDF(d1, d2, 100);
            BenchmarkTiming.Stop("FindFlatSignals.MajorElements.FindFlats.IntervalSearch.AssessPDF.ComputePDF");


            // Compute the Gaussian Componets...
            BenchmarkTiming.Start("FindFlatSignals.MajorElements.FindFlats.IntervalSearch.AssessPDF.GaussianComponents");
            List<GaussianFitEquation> Components = MathLib.PDF.Processing.GaussianComponents(PDF, DumpDebug);
            BenchmarkTiming.Stop("FindFlatSignals.MajorElements.FindFlats.IntervalSearch.AssessPDF.GaussianComponents");


            // Find the tallest Gaussan Component...
            GaussianFitEquation MaxComponent = GaussianFit.GetTallest(Components);
            if (MaxComponent == null) { return true; } // No components, no flats

            List<double> Vals = new List<double>();
            // This first population, with multiplier 1.0, only selects the points near the main
            // peak. The mean percent uncertainty is taken from those points, or from all of them
            // if none match.
            MathLib.PDF.Processing.Population Pop = new MathLib.PDF.Processing.Population(new List<GaussianFitEquation>() { MaxComponent }, 1.0);
            for (int i = 0; i < d2.Length; i++)
            {
                if(Pop.MemberOf(d1[i], true) == true)
                {
                    Vals.Add(d2[i]);
                }
            }




            // Compute the mean uncertainty of the member values...
            double Value2 = 0;
            if (Vals.Count > 0)
            {
                Value2 = Vals.Average();
               
            }
            else
            {
                Value2 = d2.Average();
            }


            // The component width is replaced by the expected counting noise at the peak level.
            // For example, a mean of 3% at a centre b = 5000 gives c = 150. Flatness is then
            // judged against counting noise rather than the fitted width.
            double Value = Math.Abs(Value2 / 100.0 * MaxComponent.b);
            // Update cvalues...
            MaxComponent.c = Value;



            // Create a quick population...
            MathLib.PDF.Processing.Population FinalComponent = new MathLib.PDF.Processing.Population(new List<GaussianFitEquation>() { MaxComponent }, Settings.PermittedNoiseMultiplier);

            // See if we miss on any values...
            for (int i = 0; i < d1.Length; i++)
            {
                if (FinalComponent.MemberOf(d1[i], true) == false)
                {
                    return true;
                }
            }

            // If we've passed all tests, so far...
            return false;

        }


        /// <summary>
        /// Deprecated. Do not use.
        /// </summary>
        /// <param name="Values"></param>
        /// <param name="TimeValues"></param>
        /// <param name="CountingUncertainty"></param>
        /// <param name="Settings"></param>
        /// <returns></returns>
        public static bool GenericAssess(List<double> Values, List<double> TimeValues, List<double> CountingUncertainty, FindFlatsSettings Settings)
        {
            throw new Exception("Method deprecated. Do not use.");
        }



        /// <summary>
        /// Creates a list of data from the transient event value list that corresponds to a given range
        /// </summary>
        /// <param name="TimePoints"></param>
        /// <param name="RawData"></param>
        /// <param name="LongestTP"></param>
        /// <returns></returns>
        public static List<double> GetValueList(List<double> TimePoints, List<double> RawData, TimePeriod LongestTP)
        {
            int SI = FlatSignalProcessing.FindIndex(TimePoints, LongestTP.StartTime);
            int EI = FlatSignalProcessing.FindIndex(TimePoints, LongestTP.EndTime);

            // Indices are the nearest samples to the range ends, and both ends are included.
            List<double> WorkingList = new List<double>(EI - SI + 1);
            for (int i = SI; i <= EI; i++)
            {
                WorkingList.Add(RawData[i]);
            }

            return WorkingList;

        }




        /// <summary>
        /// Measures the average absolute residue between a value list and a linear fit model.
        /// </summary>
        /// <param name="Values"></param>
        /// <param name="TimePoints"></param>
        /// <param name="Fit"></param>
        /// <returns></returns>
        public static double ComputeResidualsLinFit(List<double> Values, List<double> TimePoints, LinearFitEquation Fit)
        {
            double Value = 0;

            // Work through...
            for (int i = 0; i < Values.Count; i++)
            {
                double Delta = Fit.Compute(TimePoints[i]).Number - Values[i];
                Value += Math.Abs(Delta);
            }

            // Return average
            return Value / Values.Count;

        }




        /// <summary>
        /// Measures the average absolute residue between a value list and a polynomial fit model.
        /// </summary>
        /// <param name="Values"></param>
        /// <param name="TimePoints"></param>
        /// <param name="Fit"></param>
        /// <returns></returns>
        public static double ComputeResidualsPolyFit(List<double> Values, List<double> TimePoints, PolyFitEquation Fit)
        {
            double Value = 0;

            // Work through...
            for (int i = 0; i < Values.Count; i++)
            {
                double Delta = Fit.Compute(TimePoints[i]) - Values[i];
                Value += Math.Abs(Delta);
            }

            // Return average
            return Value / Values.Count;

        }




        /// <summary>
        /// Computes the Shannon entropy of an array of values, after quantising them into bins of the given size, starting from the minimum value.
        /// Throws if the values would need more than QuantisationUpperBound bins.
        /// </summary>
        /// <param name="Values"></param>
        /// <param name="BinSize"></param>
        /// <param name="QuantisationUpperBound"></param>
        /// <returns></returns>
        public static double ComputeMetricEntropy(double[] Values, double BinSize, int QuantisationUpperBound)
        {
            // Use bins to quantize the data.

            // Sanity
            if (Values == null || Values.Length == 0) { return 0; }

            // Compute number of bins
            // We do this based on the range from the minimum value up, mapping each value to a bucket.
            double MaximumVal = Values.Min();
            // If BinSize is zero or negative, the division gives infinity or NaN. An infinite
            // result is caught by this check, while a NaN result gets past it.
            if(Math.Floor((Values.Max() - MaximumVal) / BinSize) > QuantisationUpperBound) { throw new Exception("Range of values too large or bin size too small. Too many mirostate quantisation values!"); }


            // Quantise values
            int[] BinValues = new int[Values.Length];

            for(int i = 0;i<Values.Length;i++)
            {
                BinValues[i] = (int)Math.Floor((Values[i] - MaximumVal) / BinSize);
            }

            // Compute Entropy...
            double Entropy = 0;


            // This counts each possible bin index and costs O(bins × n). The entropy is in nats
            // because it uses a natural log. For example, four values split evenly over two bins
            // give ln 2 ≈ 0.693.
            for (int i = 0; i <= QuantisationUpperBound; i++)
            {
                // Count...
                int CountOfCategory = 0;
                for (int j = 0; j < BinValues.Length; j++)
                {
                    if (BinValues[j] == i) { CountOfCategory += 1; }
                }


                if (CountOfCategory > 0)
                {
                    // Compute ratio...
                    double PercentOfCategory = ((double)CountOfCategory / (double)BinValues.Length);

                    // Shanon entropy
                    double Entropy2 = PercentOfCategory * Math.Log(1 / PercentOfCategory);
                    Entropy += Entropy2;
                }
            }

            // Return to caller...
            return Entropy;
        }




    }
}
