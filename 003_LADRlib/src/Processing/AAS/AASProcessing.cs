/*
 * Splits a time series of samples, each carrying a percent uncertainty, into labelled time
 * periods. Stage1 grows a window from every start index while all samples still fit the noise band
 * of one Gaussian fitted to that window. It then keeps the longest windows without overlap,
 * recombines touching windows whose means agree within error, and drops windows that are too
 * short. FindCleanSample fits a PDF and populations to the raw data and turns runs of samples in
 * the same population into TraceElementTimeperiod entries. A fixed order of CleanSignal_ stages
 * then relabels, merges and trims that one shared list, and Population periods are reported as
 * clean signal and Inclusion periods as inclusions. FindIndex and GetValueList turn times into
 * sample indices, so TimePoints must be ascending and match the data lists index for index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.MathLib.PDF;
using PDFProcessing = LADRlib.MathLib.PDF.Processing;
using Population = LADRlib.MathLib.PDF.Processing.Population;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Data;
using LADRlib.Analysis;
using LADRlib.MathLib.Searching;
using LADRlib.Util;
using System.IO;
using System.Drawing;

namespace LADRlib.Processing.AAS
{
    /// <summary>
    /// Every member is static and the class has no fields, so all working state lives in the lists
    /// that callers pass in, and many of those lists are edited in place.
    /// </summary>
    public static class AASProcessing
    {
        /// <summary>
        /// Returns the ratio list for the two isotopes over Span, with ErrorMessage set to an empty
        /// string on success. On a down-hole lookup or correction failure it returns null and puts
        /// the GetDataErrorType name into ErrorMessage. Both paths use the trace-element data view
        /// key and the interferences from QS.
        /// </summary>
        public static List<NormDataPoint> GetRatioData(Project WorkingProject, QuantSetup QS, Isotope MassA, Isotope MassB, TimePeriod Span, CleanUpRatioOptions NormCleanUpOptions, out string ErrorMessage)
        {
            List<NormDataPoint> ActiveNormList = new List<NormDataPoint>();
            GetDataErrorType ErrorType = GetDataErrorType.None;
            // When down-hole correction is switched on, the model must be fetched first because
            // the corrected list is built from it, and each of the two calls can fail on its own.
            if (WorkingProject.IsDownHoleCorrectionEnabledForQuantification(QS, MassA, MassB, QuantificationPurpose.TraceElementAnalysis))
            {
                DownHoleFractModel ModelToUse = WorkingProject.GetDownHoleModel(QS, MassA, MassB, Span, QuantificationPurpose.TraceElementAnalysis, out ErrorType);
                if (ErrorType != GetDataErrorType.None)
                {
                    ErrorMessage = "Error getting down-hole corrected ratios: " + ErrorType.ToString();
                    return null;
                }
                ActiveNormList = WorkingProject.GetCorrectedNormDataListFromModel(MassA, MassB, Span, ModelToUse, null, NormCleanUpOptions, QS.Interferences, QS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis), out ErrorType);
                if (ErrorType != GetDataErrorType.None)
                {
                    ErrorMessage = "Error getting down-hole corrected ratios: " + ErrorType.ToString();
                    return null;
                }
            }
            else
            {
                // The uncorrected path gives no error type, so no failure is reported from this
                // branch.
                ActiveNormList = WorkingProject.GetNormDataList(MassA, MassB, Span, NormCleanUpOptions, null, QS.Interferences, QS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis));
            }
            ErrorMessage = "";
            return ActiveNormList;
        }

        /// <summary>
        /// Returns non-overlapping periods in which the smoothed signal stays within one noise
        /// population. All five lists must have the same length, and for each start index the
        /// window is widened one sample at a time until AssessPDF reports that it no longer fits.
        /// The widest windows are picked greedily, touching ones are recombined on the raw data,
        /// and only periods that meet both the MinTimeperiodDuration and MinTimeperiodDataPoints
        /// settings are returned.
        /// </summary>
        public static List<TimePeriod> Stage1(List<double> TimePoints, List<double> RawData, List<double> SmoothData, List<double> RawDataUnc, List<double> SmoothDataUnc, TimePeriod WorkingTP, AAS_Stage1_Settings Settings, bool DumpDebug)
        {
            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1");
            // Every later step indexes all the lists with the same index, so a length mismatch
            // throws at once instead of reading past the end of a shorter list.
            if (TimePoints.Count != RawData.Count)
            {
                throw new Exception("List imbalance.");
            }
            if (TimePoints.Count != SmoothData.Count)
            {
                throw new Exception("List imbalance.");
            }
            if (TimePoints.Count != SmoothDataUnc.Count)
            {
                throw new Exception("List imbalance.");
            }
            if (TimePoints.Count != RawDataUnc.Count)
            {
                throw new Exception("List imbalance.");
            }
            List<TimePeriod> List1 = new List<TimePeriod>();
            List<TimePeriod> List2 = new List<TimePeriod>();
            // The window search runs on the smoothed values and their uncertainties, while
            // RecombineTimeperiods further down works on the raw values.
            List<double> SourceData = SmoothData;
            List<double> SourceUnc = SmoothDataUnc;
            // With DumpDebug set, the four input series are written one row per sample to
            // AAS_debug_data.csv in the debug output folder, without the time column.
            if (DumpDebug == true)
            {
                StringBuilder SBDebug = new StringBuilder();
                SBDebug.Append("Smooth,SmoothUnc,Raw,RawUnc" + Environment.NewLine);
                for (int i = 0; i < SmoothData.Count; i++)
                {
                    SBDebug.Append(SmoothData[i]);
                    SBDebug.Append(",");
                    SBDebug.Append(SmoothDataUnc[i]);
                    SBDebug.Append(",");
                    SBDebug.Append(RawData[i]);
                    SBDebug.Append(",");
                    SBDebug.Append(RawDataUnc[i]);
                    SBDebug.Append(Environment.NewLine);
                }
                File.WriteAllText(Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "AAS_debug_data.csv"), SBDebug.ToString());
            }
            int StartDist = 0;
            // The last start index leaves at least MinTimeperiodDataPoints points after it. For
            // example, 100 points with a minimum of 10 gives start indices 0 to 89. If the data is
            // shorter than the minimum, EndDist is held so that NumSteps is zero and no start
            // index is searched.
            int EndDist = Math.Max(StartDist - 1, SourceData.Count - 1 - Settings.MinTimeperiodDataPoints);
            // Because StartDist is zero, each start index equals its own slot in AASIntervals, and
            // a slot stays null when no window was found from that start.
            int NumSteps = EndDist - StartDist + 1;
            TimePeriod[] AASIntervals = new TimePeriod[NumSteps];
            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch");
            // The delegate runs once for each start index and writes only AASIntervals[i], so no
            // two calls share an output element. The lists it reads are not changed while it runs.
            Parallel.ParallelFor(StartDist, EndDist + 1, delegate (int i)
            {
                double StartTime = TimePoints[i];
                // The first sample is stretched back to the start of the working period, so a
                // window that starts at index 0 covers the time before the first sample as well.
                if (i == 0)
                {
                    StartTime = WorkingTP.StartTime;
                }
                double EndTime = StartTime;
                int StartJ = i + 1;
                int EndJ = SourceData.Count - 1;
                int iStart = i;
                int iEnd = i;
                // Grows the window [i, j] one sample at a time. iEnd keeps the last j for which
                // AssessPDF returned false, so the recorded window is the longest prefix that
                // still fits one population.
                for (int j = StartJ; j <= EndJ; j++)
                {
                    BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF");
                    // A true result means the window no longer fits, or that a NaN value or
                    // uncertainty was met, so the search from this start index stops there.
                    bool IsDone = AssessPDF(i, j, SourceData, SourceUnc, Settings, DumpDebug);
                    BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF");
                    if (IsDone == true)
                    {
                        break;
                    }
                    else
                    {
                        iEnd = j;
                    }
                }
                // A start whose very first extension already fails gives iEnd equal to iStart, and
                // no period is recorded for it.
                if (iStart != iEnd)
                {
                    StartTime = TimePoints[iStart];
                    if (iStart == 0)
                    {
                        StartTime = WorkingTP.StartTime;
                    }
                    EndTime = TimePoints[iEnd];
                    // The same stretching applies at the other end: a window that reaches the last
                    // sample runs on to the end of the working period.
                    if (iEnd == TimePoints.Count - 1)
                    {
                        EndTime = WorkingTP.EndTime;
                    }
                    TimePeriod Interval = new TimePeriod(StartTime, EndTime);
                    AASIntervals[i] = Interval;
                }
            });
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch");
            // Collects the windows that were found, in order of start index.
            for (int i = 0; i < AASIntervals.Length; i++)
            {
                if (AASIntervals[i] != null)
                {
                    List2.Add(AASIntervals[i]);
                }
            }
            // Greedy selection: each pass moves the longest remaining window into List1. Windows
            // that lie inside it are removed, and windows that overlap it partly are cut back to
            // its edge, so the chosen periods never overlap.
            while (List2.Count > 0)
            {
                // The placeholder has zero span, so only a window with a positive span can be
                // chosen. The chosen window is itself in List2 and is removed by the equality test
                // below.
                TimePeriod Longest = new TimePeriod(0, 0);
                foreach (TimePeriod TP in List2)
                {
                    if (TP.TotalTimeSpan > Longest.TotalTimeSpan)
                    {
                        Longest = TP;
                    }
                }
                List1.Add(Longest);
                for (int i = List2.Count - 1; i >= 0; i--)
                {
                    // Goes backwards so that RemoveAt does not shift the elements still to be
                    // checked.
                    if (List2[i].Intersects(Longest))
                    {
                        if (Longest.Contains(List2[i]) | Longest == List2[i])
                        {
                            List2.RemoveAt(i);
                        }
                        else
                        {
                            // A partly overlapping window keeps the side that sticks out. For
                            // example, with Longest at [10, 20], a window [15, 30] becomes [20,
                            // 30] and a window [5, 12] becomes [5, 10]. If nothing is left, it is
                            // removed.
                            if (List2[i].StartTime >= Longest.StartTime)
                            {
                                List2[i].StartTime = Longest.EndTime;
                            }
                            else
                            {
                                List2[i].EndTime = Longest.StartTime;
                            }
                            if (List2[i].TotalTimeSpan <= 0)
                            {
                                List2.RemoveAt(i);
                            }
                        }
                    }
                }
            }
            // Swaps the lists: List2 now holds the chosen windows for recombining, and List1 is
            // emptied so it can collect the windows that pass the final filter.
            List2 = List1;
            List1 = new List<TimePeriod>();
            // Merges in place chosen windows that touch and whose raw-data means agree within
            // CombinationSEMThreshold.
            RecombineTimeperiods(List2, TimePoints, RawData, RawDataUnc, Settings);
            foreach (TimePeriod TP in List2)
            {
                // The point count covers only samples inside the period: the start is rounded
                // right and the end is rounded left.
                int i1 = FindIndex(TimePoints, TP.StartTime, IndexRounding.ToRight);
                int i2 = FindIndex(TimePoints, TP.EndTime, IndexRounding.ToLeft);
                int Width = ComputeIndexWidth(i1, i2);
                // Both limits must be met. For example, with MinTimeperiodDuration of 2 s and
                // MinTimeperiodDataPoints of 10, a 3 s window holding 8 samples is dropped.
                if (TP.TotalTimeSpan >= Settings.MinTimeperiodDuration && Width >= Settings.MinTimeperiodDataPoints)
                {
                    List1.Add(TP);
                }
            }
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1");
            return List1;
        }

        /// <summary>
        /// Classifies the working period into clean-signal and inclusion ranges using the raw
        /// values. Three kinds of result are possible: an empty result when the data are too small
        /// or a fit or check fails, the whole working period as clean signal when the data are flat
        /// or fall in one population, or the labelled ranges produced by the staged analysis.
        /// </summary>
        public static TraceElementCleanSignalRanges FindCleanSample(List<double> TimePoints, List<double> RawData, List<double> SmoothData, List<double> RawDataUnc, List<double> SmoothDataUnc, TimePeriod WorkingTP, FindCleanSignalSettings Settings, bool DumpDebug)
        {
            if (TimePoints.Count != RawData.Count)
            {
                throw new Exception("List imbalance.");
            }
            if (TimePoints.Count != SmoothData.Count)
            {
                throw new Exception("List imbalance.");
            }
            if (TimePoints.Count != SmoothDataUnc.Count)
            {
                throw new Exception("List imbalance.");
            }
            if (TimePoints.Count != RawDataUnc.Count)
            {
                throw new Exception("List imbalance.");
            }

            // initialise the return variable
            TraceElementCleanSignalRanges Output = new TraceElementCleanSignalRanges();
            // This fallback result marks the whole working period as clean signal. It is used when
            // there is nothing to split.
            TraceElementCleanSignalRanges QuickExitRanges = new TraceElementCleanSignalRanges();
            QuickExitRanges.CleanSignal.Add(WorkingTP);

            // initialise which signals will be worked on
            List<double> WorkingData = RawData;
            // Unlike Stage1, this analysis uses the raw values and their raw percent
            // uncertainties. The smoothed lists are only checked for length.
            List<double> WorkingDataUnc = RawDataUnc;
            List<double> WorkingData_UncAbs = new List<double>();

            // **UNC CONVERSION
            // - make sure we have all of both relative and absolute unc
            for (int i = 0; i < WorkingData.Count; i++)
            {
                // Converts a percent uncertainty into the same units as the value. For example, a
                // value of 200 with an uncertainty of 5 gives 10. Math.Abs keeps the result
                // positive for negative values. PullBack is the only step that receives these
                // absolute values.
                WorkingData_UncAbs.Add(Math.Abs(WorkingDataUnc[i] / 100.0 * WorkingData[i]));
            }
            if (DumpDebug == true)
            {
                StringBuilder SB_Dump = new StringBuilder();
                SB_Dump.Append("Index,Value,UncRel,UncAbs" + Environment.NewLine);
                for (int i = 0; i < WorkingData.Count; i++)
                {
                    SB_Dump.Append(i);
                    SB_Dump.Append(",");
                    SB_Dump.Append(WorkingData[i]);
                    SB_Dump.Append(",");
                    SB_Dump.Append(WorkingDataUnc[i]);
                    SB_Dump.Append(",");
                    SB_Dump.Append(WorkingData_UncAbs[i]);
                    SB_Dump.Append(Environment.NewLine);
                    
                }
                File.WriteAllText(Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_values.csv"), SB_Dump.ToString());
            }

            // QUICK EXIT #2: If we're only going to work on a small tp, bail
            if (WorkingData.Count < Settings.MinTimeperiodToWorkOnDataPoints | WorkingTP.TotalTimeSpan < Settings.MinTimeperiodToWorkOnDuration_s)
            {
                return Output;
            }

            // summary stats for quick exit checks
            StatsSummary SummaryStats = new StatsSummary(WorkingData);

            // QUICK EXIT #3/4: bail if quickly finished (or very degenerate data)
            if (SummaryStats.N <= 0 | SummaryStats.Min ==  SummaryStats.Max)
            {
                return QuickExitRanges;
            }

            // compute the pdf
            PDF PDF = PDFProcessing.ComputePDF(WorkingData.ToArray(), WorkingDataUnc.ToArray(), 0);
            if (PDF == null)
            {
                return Output;
            }
            // The Gaussian components fitted to the PDF are used here and later to define the
            // populations. With DumpDebug set, they and a plot are written out.
            List<GaussianFitEquation> GaussianComponents = PDFProcessing.GaussianComponents(PDF, DumpDebug);
            if (DumpDebug == true)
            {
                String FileNamePIC = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_fit.png");
                PDFProcessing.RenderPDF(WorkingData.ToArray(), PDF, GaussianComponents, null, FileNamePIC);
                StringBuilder SB_Dump = new StringBuilder();
                SB_Dump.Append("A, B, C, D" + Environment.NewLine);
                foreach (GaussianFitEquation g in GaussianComponents)
                {
                    SB_Dump.Append(g.a);
                    SB_Dump.Append(",");
                    SB_Dump.Append(g.b);
                    SB_Dump.Append(",");
                    SB_Dump.Append(g.c);
                    SB_Dump.Append(",");
                    SB_Dump.Append(g.d);
                    SB_Dump.Append(Environment.NewLine);
                }
                string FileNameCSV = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_fit_curves.csv");
                File.WriteAllText(FileNameCSV, SB_Dump.ToString());
            }

            // subdivide the rubbish
            List<Population> Populations;
            // Groups the fitted components into populations using Settings.NumStdDevToAccept. If
            // grouping fails, the analysis ends with an empty result.
            if (PDFProcessing.AASPopulations(PDF, GaussianComponents, WorkingData.ToArray(), WorkingDataUnc.ToArray(), Settings.NumStdDevToAccept, out Populations) == false)
            {
                return Output;
            }
            if (DumpDebug == true)
            {
                String FileNamePIC = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_pops.png");
                PDFProcessing.RenderPDF(WorkingData.ToArray(), PDF, GaussianComponents, Populations, FileNamePIC);
                StringBuilder SB_Dump = new StringBuilder();
                SB_Dump.Append("A, B, C, D" + Environment.NewLine);
                foreach (GaussianFitEquation g in GaussianComponents)
                {
                    SB_Dump.Append(g.a);
                    SB_Dump.Append(",");
                    SB_Dump.Append(g.b);
                    SB_Dump.Append(",");
                    SB_Dump.Append(g.c);
                    SB_Dump.Append(",");
                    SB_Dump.Append(g.d);
                    SB_Dump.Append(Environment.NewLine);
                }

                string FileNameCSV = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "debug_pops_curves.csv");
                File.WriteAllText(FileNameCSV, SB_Dump.ToString());
            }


            // map the tp to pops
            List<TraceElementTimeperiod> Changes = new List<TraceElementTimeperiod>();
            TraceElementTimeperiod CurrentTP = null;

            int LastPopIndex = -1;


            // Turns the samples into runs. Each run of consecutive samples that match the same
            // population becomes one Population period, and samples that match no population leave
            // uncovered time between periods. For example, matches of 0, 0, none, 1, 1 give
            // [start, t1] for population 0 and [t3, end] for population 1.
            for (int i = 0; i < WorkingData.Count; i++)
            {
                int FoundPopIndex = -1;
                // The first population that a value belongs to wins. Only the last population is
                // tested with the true flag in MemberOf.
                for(int p = 0; p < Populations.Count; p ++)
                {
                    Population TestPop = Populations[p];
                    bool LastPop = false;
                    if (p == Populations.Count - 1)
                    {
                        LastPop = true;
                    }
                    if (TestPop.MemberOf(WorkingData[i], LastPop) == true)
                    {
                        FoundPopIndex = p;
                        break;
                    }
                }
                // CurrentTP is always null here, because losing a population clears it, so a new
                // run is always opened.
                if (FoundPopIndex >= 0 && LastPopIndex < 0)
                {
                    // found a qualifying pop but didn't have one before
                    if(CurrentTP == null)
                    {
                        CurrentTP = new TraceElementTimeperiod();
                        CurrentTP.Category = TraceElementTimeperiodCategory.Population;
                        CurrentTP.PopulationIndex = FoundPopIndex;
                        Changes.Add(CurrentTP);
                        CurrentTP.StartTime = TimePoints[i];
                        if (i == 0)
                        {
                            CurrentTP.StartTime = WorkingTP.StartTime;
                        }
                    }
                }
                else if (FoundPopIndex < 0 && LastPopIndex >= 0)
                {
                    // lost the pop from last round
                    if (CurrentTP != null)
                    {
                        // A run ends at the time of its last matching sample. When that run is a
                        // single sample, its start equals its end and it has zero span, which is
                        // how RemoveSingleSweepPopulations recognises it.
                        CurrentTP.EndTime = TimePoints[i - 1]; // endtime is the time of the last value
                    }
                    CurrentTP = null;
                }
                else if (FoundPopIndex >= 0 & LastPopIndex >= 0)
                {
                    // A switch between two populations closes the old run and opens a new one at
                    // this sample, with no uncovered time between them.
                    if (FoundPopIndex != LastPopIndex)
                    {
                        // finished the last region
                        if (CurrentTP != null)
                        {
                            CurrentTP.EndTime = TimePoints[i - 1];
                        }
                        CurrentTP = null;
                        // found a new region
                        CurrentTP = new TraceElementTimeperiod();
                        CurrentTP.Category = TraceElementTimeperiodCategory.Population;
                        CurrentTP.PopulationIndex = FoundPopIndex;
                        Changes.Add(CurrentTP);
                        CurrentTP.StartTime = TimePoints[i];
                        if (i == 0)
                        {
                            CurrentTP.StartTime = WorkingTP.StartTime;
                        }
                    }
                }
                LastPopIndex = FoundPopIndex;
            }
            // A run still open after the last sample is extended to the end of the working period.
            if(CurrentTP != null)
            {
                CurrentTP.EndTime = WorkingTP.EndTime;
            }

            // if no pops, finish
            Changes.Sort();
            // No sample matched any population, so there is nothing to label and the result is
            // empty.
            if (Changes.Count <= 0)
            {
                return Output;
            }

            // if one pop and one time axis option
            if(Changes.Count == 1 && (TimePeriod)Changes[0] == WorkingTP)
            {
                // there was nothing that wasn't excluded out
                return QuickExitRanges;
            }

            // if many pops:
            int AnythingChanged = 1;

            // ANALYSISSTAGE01: identify gaps
            AnythingChanged += CleanSignal_SkipGaps(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings);

            // ANALYSISSTAGE02: identify single sweep populations
            AnythingChanged += CleanSignal_RemoveSingleSweepPopulations(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings);

            // ANALYSIS LOOP
            int AnalLoops = 0;
            // Resetting the counter makes the loop below run at least once. The counts from the
            // two stages above do not decide whether it runs.
            AnythingChanged = 1;
            // Each pass repeats the four stages until a full pass changes nothing, with a cap of
            // 20 passes. The order matters, because AllocateToGaps fills the time that the other
            // stages leave uncovered.
            while (AnythingChanged > 0 & AnalLoops < 20)
            {
                AnalLoops++;
                AnythingChanged = 0;

                // ANALYSISSTAGE03: identify small intervals to drop
                AnythingChanged += CleanSignal_RemoveOrMergeSmallIntervals(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings);

                // ANALYSISSTAGE04: identify inclusions bigger than the threshold and so label them
                AnythingChanged += CleanSignal_AllocateToGaps(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings);

                // ANALYSISSTAGE05: major changes in population
                AnythingChanged += CleanSignal_PopulationShapeAnalysis(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings);

                // ANALYSISSTAGE06: minor changes in population
                AnythingChanged += CleanSignal_PopulationRelationshipAnalysis(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings);
            }

            // ANALYSISSTAGE07/08 : ALLOWED PULLBACK
            CleanSignal_PullBack(WorkingTP, Populations, Changes, TimePoints, WorkingData, WorkingData_UncAbs, Settings);

            // Inclusion density check
            if (CleanSignal_CheckInclusionDensity(WorkingTP, Populations, Changes, TimePoints, WorkingData, Settings) == false)
            {
                // Too many inclusion periods per sample rejects the whole analysis with an empty
                // result.
                return Output;
            }

            // change types to now known results
            TraceElementCleanSignalRanges Results = new TraceElementCleanSignalRanges();
            // Builds a plain TimePeriod for each labelled entry.
            foreach(TraceElementTimeperiod Change in Changes)
            {
                TimePeriod Region = new TimePeriod(Change.StartTime, Change.EndTime);
                // Only Population and Inclusion periods are reported. Transition and Unknown
                // periods, and any time that PullBack trimmed away, appear in neither list.
                switch(Change.Category)
                {
                    case TraceElementTimeperiodCategory.Population:
                        Results.CleanSignal.Add(Region);
                        break;
                    case TraceElementTimeperiodCategory.Inclusion:
                        Results.Inclusions.Add(Region);
                        break;
                }
            }
            return Results;
        }

        /// <summary>
        /// Relabels single-sample Population periods as Transition and then merges neighbours. The
        /// list is walked from the end. Population index 0 is treated separately, as noted below.
        /// </summary>
        public static int CleanSignal_RemoveSingleSweepPopulations(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            for (int i = WorkingTPs.Count - 1; i >= 0; i--)
            {
                // A zero span marks a run of one sample, as set by the run building in
                // FindCleanSample. A run that starts at index 0 is stretched to the start of the
                // working period and never qualifies.
                if (WorkingTPs[i].Category == TraceElementTimeperiodCategory.Population && WorkingTPs[i].TotalTimeSpan == 0)
                {
                    // single sweep population
                    if (WorkingTPs[i].PopulationIndex == 0)
                    {
                        // a gap is only dropped when it has inclusions or the ends of the list on both sides
                        if (!((i >= WorkingTPs.Count - 1 || WorkingTPs[i + 1].Category == TraceElementTimeperiodCategory.Inclusion)
                            &&
                            (i <= 0 || WorkingTPs[i - 1].Category == TraceElementTimeperiodCategory.Inclusion)))
                        {
                            continue;
                        }
                    }

                    // Every relabelling counts as one change, and the merge pass adds its own
                    // count to the total.
                    Changes++;
                    WorkingTPs[i].Category = TraceElementTimeperiodCategory.Transition;
                }
            }

            Changes += CleanSignal_MergeNeighbouringIntervals(WorkingTP, Populations, WorkingTPs, TimePoints, SourceData, Settings);

            return Changes;
        }

        /// <summary>
        /// Looks at each Population or Transition period of at least three samples through three
        /// time windows: early, middle and late. It relabels as Inclusion the periods whose mean
        /// rises or falls steadily across the windows, or whose middle stands above both ends.
        /// Comparisons use Settings.VisualChangeThresholdUpper on each window's mean.
        /// </summary>
        public static int CleanSignal_PopulationShapeAnalysis(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            for (int i = 0; i < WorkingTPs.Count; i++)
            {
                TraceElementTimeperiod TP = WorkingTPs[i];
                // Inclusion and Unknown periods are not examined.
                if (TP.Category != TraceElementTimeperiodCategory.Population & TP.Category != TraceElementTimeperiodCategory.Transition)
                {
                    continue;
                }

                int Index1 = FindIndex(TimePoints, TP.StartTime, IndexRounding.ToRight);
                int Index2 = FindIndex(TimePoints, TP.EndTime, IndexRounding.ToLeft);
                int WidthIndex = ComputeIndexWidth(Index1, Index2);

                // do we have enough to split into three
                if (WidthIndex < 3)
                {
                    continue;
                }

                // count region size
                double CountTime = 3;
                // Periods of more than 12 samples use narrower windows, so the three windows stay
                // apart from each other.
                if (WidthIndex > 12)
                {
                    CountTime = 6;
                }
                // For example, a 12 s period with 20 samples gives CountTime 6 and SplitDuration 2
                // s. The windows are then [start, start+2], [mid-1, mid+1] and [end-2, end].
                double SplitDuration = TP.TotalTimeSpan / CountTime;

                TimePeriod Period1 = new TimePeriod(TP.StartTime, TP.StartTime + SplitDuration);
                TimePeriod Period2 = new TimePeriod(TP.MidPoint - SplitDuration / 2, TP.MidPoint + SplitDuration / 2);
                TimePeriod Period3 = new TimePeriod(TP.EndTime - SplitDuration, TP.EndTime);

                List<double> Early = GetValueList(TimePoints, SourceData, Period1);
                List<double> Middle = GetValueList(TimePoints, SourceData, Period2);
                List<double> Late = GetValueList(TimePoints, SourceData, Period3);

                if (Early.Count <= 0 | Middle.Count <= 0 | Late.Count <= 0)
                {
                    continue;
                }

                // An empty window was already skipped above, so the zero that
                // GetValueForVisualComparison returns for an empty list never reaches these
                // comparisons.
                double EarlyComp = GetValueForVisualComparison(Early);
                double MiddleComp = GetValueForVisualComparison(Middle);
                double LateComp = GetValueForVisualComparison(Late);

                // Each window gets its own upper threshold from its own mean. A neighbour is
                // "above" a window when it exceeds that window's threshold.
                double EarlyPDFUpper = Settings.VisualChangeThresholdUpper(EarlyComp);
                double MiddlePDFUpper = Settings.VisualChangeThresholdUpper(MiddleComp);
                double LatePDFUpper = Settings.VisualChangeThresholdUpper(LateComp);

                // do the single spike reduction
                if (TP.Category == TraceElementTimeperiodCategory.Population)
                {
                    // True when the means step down from early to middle to late, or step up
                    // across them, each step passing the next window's threshold.
                    if((EarlyComp > MiddlePDFUpper && MiddleComp > LatePDFUpper) || (LateComp > MiddlePDFUpper && MiddleComp > EarlyPDFUpper))
                    {
                        // single spike
                        //if I'm not the longest segment of hi values, check to see if I should be discarded
                        int PopCount = 0;
                        TraceElementTimeperiod LongestPopTP = TP;
                        // Counts the population-0 periods and finds the longest one. The current
                        // period is the starting candidate, so when no period is longer it stays
                        // the longest.
                        for (int j = 0; j < WorkingTPs.Count; j++)
                        {
                            if (WorkingTPs[j].Category == TraceElementTimeperiodCategory.Population && WorkingTPs[j].PopulationIndex == 0)
                            {
                                PopCount++;
                                if (WorkingTPs[j].TotalTimeSpan > LongestPopTP.TotalTimeSpan)
                                {
                                    LongestPopTP = WorkingTPs[j];
                                }
                            }
                        }


                        // A population-0 period is relabelled Transition only when it is not the
                        // longest of several population-0 periods. Any other population is marked
                        // Inclusion at once and skips the middle-peak test.
                        if (TP.Category == TraceElementTimeperiodCategory.Population & TP.PopulationIndex == 0)
                        {
                            // it's a gap, so could be what we're looking for if we're too small
                            if (LongestPopTP != TP & PopCount > 1)
                            {
                                // i'm small, so we should remove me     
                                TP.Category = TraceElementTimeperiodCategory.Transition;
                                Changes++;
                            }
                        }
                        else if (TP.Category == TraceElementTimeperiodCategory.Population)
                        {
                            // it's junk, so could be what we're looking for
                            TP.Category = TraceElementTimeperiodCategory.Inclusion;
                            Changes++;
                            continue;
                        }
                    }

                }

                // Every period except a population-0 Population goes through this test, including
                // a period that was relabelled Transition just above. A middle window whose mean
                // exceeds both end thresholds marks the period as Inclusion.
                if (!(TP.Category == TraceElementTimeperiodCategory.Population & TP.PopulationIndex == 0))
                {
                    if (MiddleComp > EarlyPDFUpper & MiddleComp > LatePDFUpper)
                    {
                        TP.Category = TraceElementTimeperiodCategory.Inclusion;
                        Changes++;
                    }
                }

            }

            Changes += CleanSignal_MergeNeighbouringIntervals(WorkingTP, Populations, WorkingTPs, TimePoints, SourceData, Settings);
            return Changes;
        }

        /// <summary>
        /// Looks for a Population or Inclusion period A whose surroundings on both sides can be
        /// absorbed. When both sides qualify, A becomes one Inclusion covering the absorbed span
        /// and the method stops after that single rewrite. Otherwise A is compared with its two
        /// direct neighbours.
        /// </summary>
        public static int CleanSignal_PopulationRelationshipAnalysis(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            // find popA -> inclusion -PBT-> inclusion  ->  pop.A
            // find popA -> pop.B                       -> transition_or_nothing -> pop.A
            // find popA -> pop.C (where C<B)           -> pop.B -> pop.A
            // find popA -> pop.B -> transition_or_nothing -> nothing -> pop.A   ->   transition_or_pop.B -> inclusion -> transition_or_popA
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            // Only entries with a neighbour on each side are examined, so at least three entries
            // are needed.
            for (int i = 1; i < WorkingTPs.Count - 1; i++)
            {
                TraceElementTimeperiod A = WorkingTPs[i];
                if (A.Category != TraceElementTimeperiodCategory.Population & A.Category != TraceElementTimeperiodCategory.Inclusion)
                {
                    continue;
                }

                // treat inclusion->pop->inclusion as a perfect match to the surround
                int LookForPopIndex = A.PopulationIndex;
                // An inclusion looks for the sentinel index 10000. Any non-zero population below
                // that index counts as the next lower level.
                if (A.Category == TraceElementTimeperiodCategory.Inclusion)
                {
                    LookForPopIndex = 10000; // like infinity, represents almost certainly a different population
                }

                // Population-0 periods are never examined as A by this method.
                if (LookForPopIndex != 0)
                {
                    // For a Population, this is the population's UpperLimit. For an Inclusion, it
                    // is the lower visual threshold of the period's mean.
                    double PBTHi = GetLowerThresholdFromTP(A, Populations, TimePoints, SourceData, Settings);
                    int SearchB1 = -1;
                    // PopDepth must fall strictly with each population absorbed, unless the
                    // population equals A's own index. For example, from index 3 a walk may take 2
                    // and then 1, but it stops at 4 or 0.
                    int PopDepth = LookForPopIndex;
                    // search backwards to find a population B or Inclusion and then a population A - i and ii
                    for (int LookB = i - 1; LookB >= 0; LookB--)
                    {
                        TraceElementTimeperiod Q = WorkingTPs[LookB];
                        // A Transition or Inclusion neighbour is absorbed only while its mean is
                        // below PBTHi. The first one at or above PBTHi ends the walk. SearchB1
                        // ends up at the furthest entry absorbed.
                        if (Q.Category == TraceElementTimeperiodCategory.Transition | Q.Category == TraceElementTimeperiodCategory.Inclusion)
                        {
                            if (GetValueForVisualComparison(GetValueList(TimePoints, SourceData, Q)) >= PBTHi)
                            {
                                break;
                            }
                            SearchB1 = LookB;
                        }
                        else if (Q.Category == TraceElementTimeperiodCategory.Population)
                        {
                            // The same acceptance rule applies in both directions: a non-zero
                            // index that equals A's index or lies below the current depth.
                            if (Q.PopulationIndex != 0 & ((Q.PopulationIndex == LookForPopIndex) | Q.PopulationIndex < PopDepth))
                            {
                                SearchB1 = LookB;
                                PopDepth = Q.PopulationIndex;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    
                    int SearchB2 = -1;
                    PopDepth = LookForPopIndex;

                    // The forward walk mirrors the backward one, starting again from A's own
                    // index, and leaves SearchB2 at the furthest entry absorbed.
                    for (int LookB = i + 1; LookB < WorkingTPs.Count; LookB++)
                    {
                        TraceElementTimeperiod Q = WorkingTPs[LookB];
                        if (Q.Category == TraceElementTimeperiodCategory.Transition | Q.Category == TraceElementTimeperiodCategory.Inclusion)
                        {
                            if (GetValueForVisualComparison(GetValueList(TimePoints, SourceData, Q)) >= PBTHi)
                            {
                                break;
                            }
                            SearchB2 = LookB;
                        }
                        else if (Q.Category == TraceElementTimeperiodCategory.Population) // if pop, must be one of the allowed ones so record position
                        {
                            if (Q.PopulationIndex != 0 & ((Q.PopulationIndex == LookForPopIndex) | Q.PopulationIndex < PopDepth))
                            {
                                SearchB2 = LookB;
                                PopDepth = Q.PopulationIndex;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    // Both sides must find something before any change is made. A one-sided match
                    // changes nothing here.
                    if (SearchB1 >= 0 & SearchB2 >= 0)
                    {
                        // The new span runs from the end of the furthest left entry absorbed to
                        // the start of the furthest right one. Those two entries are removed too,
                        // so their time is left uncovered until AllocateToGaps fills it on the
                        // next pass.
                        double StartTimeNew = WorkingTPs[SearchB1].EndTime;
                        double EndTimeNew = WorkingTPs[SearchB2].StartTime;

                        // remove all in that interval
                        List<TraceElementTimeperiod> Removals = new List<TraceElementTimeperiod>();
                        for (int b = SearchB1; b <= SearchB2; b++)
                        {
                            if (b != i)
                            {
                                Removals.Add(WorkingTPs[b]);
                            }
                        }

                        foreach (TraceElementTimeperiod Removal in Removals)
                        {
                            WorkingTPs.Remove(Removal);
                        }

                        A.StartTime = StartTimeNew;
                        A.EndTime = EndTimeNew;
                        A.Category = TraceElementTimeperiodCategory.Inclusion;

                        Changes++;
                        // Stops after one rewrite, because the removals have shifted the indices
                        // that the loop relies on.
                        break;
                    }

                    // anything else that doesn't directly match
                    TraceElementTimeperiod WorkingL = WorkingTPs[i - 1];
                    // The direct neighbours always exist, since i runs from 1 to Count-2.
                    TraceElementTimeperiod WorkingR = WorkingTPs[i + 1];

                    // pop A -> discard pop (C) -> pop A  :  discard and replace with inclusion
                    if ((A.Category == TraceElementTimeperiodCategory.Population) & WorkingL.Category == TraceElementTimeperiodCategory.Population & WorkingR.Category == TraceElementTimeperiodCategory.Population)
                    {
                        // A population with a higher index between two periods of the same lower
                        // index becomes an Inclusion spanning the time between them. Its index is
                        // reset to -1 so that it no longer matches a population in merges.
                        if (WorkingL.PopulationIndex == WorkingR.PopulationIndex & A.PopulationIndex > WorkingL.PopulationIndex)
                        {
                            A.Category = TraceElementTimeperiodCategory.Inclusion;
                            A.PopulationIndex = -1;
                            A.StartTime = WorkingL.EndTime;
                            A.EndTime = WorkingR.StartTime;
                            Changes++;
                        }
                    }
                    // inclusion -> A -> inclusion : if between two different pop levels, cancel contest
                    else if (A.Category == TraceElementTimeperiodCategory.Inclusion)
                    {
                        // An inclusion between two different populations is cancelled back to
                        // Transition when its mean is no higher than either population's
                        // UpperLimit.
                        if (WorkingL.Category == TraceElementTimeperiodCategory.Population & WorkingR.Category == TraceElementTimeperiodCategory.Population & WorkingL.PopulationIndex != WorkingR.PopulationIndex)
                        {
                            double TestValue = GetValueForVisualComparison(GetValueList(TimePoints, SourceData, A));
                            if (TestValue <= Populations[WorkingL.PopulationIndex].UpperLimit | TestValue <= Populations[WorkingR.PopulationIndex].UpperLimit)
                            {
                                Changes++;
                                A.Category = TraceElementTimeperiodCategory.Transition;
                            }
                        }
                    }
                }
            }

            Changes += CleanSignal_MergeNeighbouringIntervals(WorkingTP, Populations, WorkingTPs, TimePoints, SourceData, Settings);
            return Changes;
        }

        /// <summary>
        /// Handles non-zero Population periods shorter than MinCleanSignalDataPoints or
        /// MinCleanSignalDuration_s. Such a period is absorbed into an Inclusion next to it, left
        /// side first. When both neighbours are populations, it is relabelled Inclusion or
        /// Transition. With both settings at zero, only the merge pass runs.
        /// </summary>
        public static int CleanSignal_RemoveOrMergeSmallIntervals(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            // ANALYSISSTAGE03: identify small intervals to drop
            if (Settings.MinCleanSignalDuration_s > 0 | Settings.MinCleanSignalDataPoints > 0)
            {
                // The walk runs from the end because absorbing a period removes it from the list.
                for (int i = WorkingTPs.Count - 1; i >= 0; i--)
                {
                    TraceElementTimeperiod TP = WorkingTPs[i];
                    if (TP.Category == TraceElementTimeperiodCategory.Population && TP.PopulationIndex != 0)
                    {
                        int Index1 = FindIndex(TimePoints, TP.StartTime, IndexRounding.ToRight);
                        int Index2 = FindIndex(TimePoints, TP.EndTime, IndexRounding.ToLeft);
                        int WidthIndex = ComputeIndexWidth(Index1, Index2);
                        double WidthDur = TP.EndTime - TP.StartTime;
                        // Failing either limit is enough. For example, with a 5-point minimum, a
                        // 4-point period counts as small however long it lasts.
                        if (WidthIndex < Settings.MinCleanSignalDataPoints | WidthDur < Settings.MinCleanSignalDuration_s)
                        {
                            // needs to be removed  - tidy up
                            // if we have an inclusion at the left, change it to be that
                            if (i > 0)
                            {
                                // Absorbing into the left inclusion moves that inclusion's end out
                                // to the small period's end.
                                TraceElementTimeperiod WorkingL = WorkingTPs[i - 1];
                                if (WorkingL.Category == TraceElementTimeperiodCategory.Inclusion)
                                {
                                    Changes++;
                                    WorkingL.EndTime = TP.EndTime;
                                    WorkingTPs.RemoveAt(i);
                                    continue;
                                }
                            }
                            // if we have an inclusion at the right, change it to be that
                            if (i < WorkingTPs.Count - 1)
                            {
                                // Only when the left neighbour is not an inclusion, the right
                                // inclusion is stretched back to the small period's start instead.
                                TraceElementTimeperiod WorkingR = WorkingTPs[i + 1];
                                if (WorkingR.Category == TraceElementTimeperiodCategory.Inclusion)
                                {
                                    Changes++;
                                    WorkingR.StartTime = TP.StartTime;
                                    WorkingTPs.RemoveAt(i);
                                    continue;
                                }
                            }

                            // are surrounded by pops that say we should merge
                            if ((i > 0 & i < WorkingTPs.Count - 1))
                            {
                                TraceElementTimeperiod WorkingL = WorkingTPs[i - 1];
                                TraceElementTimeperiod WorkingR = WorkingTPs[i + 1];
                                // A small period with a neighbour that is neither Population nor
                                // Inclusion is left unchanged by this stage.
                                if (WorkingL.Category == TraceElementTimeperiodCategory.Population & WorkingR.Category == TraceElementTimeperiodCategory.Population)
                                {
                                    // if the both sides are the same pop and we're deeper than them, or if we're different but deeper than the largest of them and we're within one jump
                                    if ((WorkingR.PopulationIndex == WorkingL.PopulationIndex & TP.PopulationIndex > WorkingL.PopulationIndex) |
                                        (Math.Abs(WorkingR.PopulationIndex - WorkingL.PopulationIndex) <= 1 && (TP.PopulationIndex > Math.Min(WorkingR.PopulationIndex, WorkingL.PopulationIndex)))
                                        )
                                    {
                                        // For example, with neighbours 1 and 1 and this period 2,
                                        // or neighbours 1 and 2 and this period 3, it becomes
                                        // Inclusion. With neighbours 1 and 3 and this period 2,
                                        // the neighbours differ by more than one and it becomes
                                        // Transition.
                                        Changes++;
                                        TP.Category = TraceElementTimeperiodCategory.Inclusion;
                                    }
                                    else
                                    {
                                        Changes++;
                                        TP.Category = TraceElementTimeperiodCategory.Transition;
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                }
            }

            Changes += CleanSignal_MergeNeighbouringIntervals(WorkingTP, Populations, WorkingTPs, TimePoints, SourceData, Settings);

            return Changes;
        }

        /// <summary>
        /// Joins two consecutive Population periods of the same index when the uncovered gap
        /// between them is short by samples or by time. Such pairs come from runs separated by
        /// samples that matched no population. With both inclusion limits at zero, only the merge
        /// pass runs.
        /// </summary>
        public static int CleanSignal_SkipGaps(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            // sequential pop A(1),pop A(2) separated by a short gap: join them into one

            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            if (Settings.MinInclusionDuration_s > 0 | Settings.MinInclusionDataPoints > 0)
            {
                // The walk runs from the end so that RemoveAt(i + 1) does not disturb the pairs
                // still to be checked.
                for (int i = WorkingTPs.Count - 2; i >= 0; i--)
                {
                    if (WorkingTPs[i].Category == TraceElementTimeperiodCategory.Population &&
                        WorkingTPs[i + 1].Category == TraceElementTimeperiodCategory.Population &&
                        WorkingTPs[i].PopulationIndex == WorkingTPs[i + 1].PopulationIndex)
                    {
                        int LeftStartIndex = FindIndex(TimePoints, WorkingTPs[i].StartTime, IndexRounding.ToRight);
                        int LeftEndIndex = FindIndex(TimePoints, WorkingTPs[i].EndTime, IndexRounding.ToLeft);
                        int RightStartIndex = FindIndex(TimePoints, WorkingTPs[i + 1].StartTime, IndexRounding.ToRight);
                        int RightEndIndex = FindIndex(TimePoints, WorkingTPs[i + 1].EndTime, IndexRounding.ToLeft);

                        int LeftCount = ComputeIndexWidth(LeftStartIndex, LeftEndIndex);
                        int RightCount = ComputeIndexWidth(RightStartIndex, RightEndIndex);

                        // don't work on single point regions
                        if (LeftCount <= 1 | RightCount <= 1)
                        {
                            // Pairs in which either side holds a single sample are left unchanged.
                            continue;
                        }

                        // how big is the inclusion?
                        int GapCount = ComputeIndexWidth(LeftEndIndex, RightStartIndex);
                        // GapCount includes the two bounding samples. For example, if the left run
                        // ends at index 4 and the right run starts at index 7, GapCount is 4, for
                        // the two unassigned samples plus the two bounding ones.
                        double GapDur = WorkingTPs[i + 1].StartTime - WorkingTPs[i].EndTime;

                        // Either a small count or a short duration is enough to join the two
                        // periods, and the gap time becomes part of the population.
                        if (GapCount <= Settings.MinInclusionDataPoints | GapDur <= Settings.MinInclusionDuration_s)
                        {
                            Changes++;
                            WorkingTPs[i].EndTime = WorkingTPs[i + 1].EndTime;
                            WorkingTPs.RemoveAt(i + 1);
                        }
                    }
                }
            }
            
            Changes += CleanSignal_MergeNeighbouringIntervals(WorkingTP, Populations, WorkingTPs, TimePoints, SourceData, Settings);

            return Changes;
        }

        /// <summary>
        /// Makes the list cover the working period without gaps. It adds a leading and a trailing
        /// period where needed, and inserts a period into each internal gap, labelling each new
        /// period Inclusion or Transition from its mean. It then merges neighbours.
        /// </summary>
        public static int CleanSignal_AllocateToGaps(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            // fill the intervals to make contiguous - count the gaps first
            // left hand side of the world:
            if (WorkingTPs[0].StartTime != WorkingTP.StartTime)
            {
                // A new entry has PopulationIndex -1, so it never matches a population in merges.
                // If the gap holds no samples its mean is 0, which is normally below the threshold
                // and gives Transition.
                Changes++;
                TraceElementTimeperiod Extra = new TraceElementTimeperiod();
                Extra.StartTime = WorkingTP.StartTime;
                Extra.EndTime = WorkingTPs[0].StartTime;

                // The mean of the new leading period is compared with the upper threshold of the
                // first entry, which is the population's UpperLimit or a visual threshold for
                // other categories.
                double ValueComp = GetValueForVisualComparison(GetValueList(TimePoints, SourceData, Extra));
                double IncUpper = GetUpperThresholdFromTP(WorkingTPs[0], Populations, TimePoints, SourceData, Settings);

                if (ValueComp >= IncUpper)
                {
                    Extra.Category = TraceElementTimeperiodCategory.Inclusion;
                }
                else
                {
                    Extra.Category = TraceElementTimeperiodCategory.Transition;
                }
                WorkingTPs.Insert(0, Extra);
            }

            // right hand side of the world:
            if (WorkingTPs[WorkingTPs.Count - 1].EndTime != WorkingTP.EndTime)
            {
                // The trailing period is built the same way, using the threshold of the last
                // entry.
                Changes++;
                TraceElementTimeperiod Extra = new TraceElementTimeperiod();
                Extra.StartTime = WorkingTPs[WorkingTPs.Count - 1].EndTime;
                Extra.EndTime = WorkingTP.EndTime;

                double ValueComp = GetValueForVisualComparison(GetValueList(TimePoints, SourceData, Extra));
                double IncUpper = GetUpperThresholdFromTP(WorkingTPs[WorkingTPs.Count - 1], Populations, TimePoints, SourceData, Settings);

                if (ValueComp >= IncUpper)
                {
                    Extra.Category = TraceElementTimeperiodCategory.Inclusion;
                }
                else
                {
                    Extra.Category = TraceElementTimeperiodCategory.Transition;
                }
                WorkingTPs.Add(Extra);
            }

            // Fills every internal gap between consecutive entries, so afterwards the end of each
            // entry equals the start of the next.
            for (int i = 0; i < WorkingTPs.Count - 1; i++)
            {
                TraceElementTimeperiod TPA = WorkingTPs[i];
                TraceElementTimeperiod TPB = WorkingTPs[i + 1];

                if (TPA.EndTime != TPB.StartTime)
                {
                    Changes++;

                    TraceElementTimeperiod InBetween = new TraceElementTimeperiod();
                    InBetween.StartTime = TPA.EndTime;
                    InBetween.EndTime = TPB.StartTime;

                    // allocate as inc based on whether it's background or spike we're working in
                    if (TPA.Category == TraceElementTimeperiodCategory.Population & TPB.Category == TraceElementTimeperiodCategory.Population & TPA.PopulationIndex == TPB.PopulationIndex)
                    {
                        // A gap between two periods of the same population is labelled by
                        // comparing its mean with the two populations' limits. Any other gap
                        // becomes Transition.
                        double MidVal = GetValueForVisualComparison(GetValueList(TimePoints, SourceData, InBetween));

                        // Both neighbours are the same population here, so the Max and Min compare
                        // that one population's limits.
                        if (MidVal >= Math.Max(Populations[TPA.PopulationIndex].UpperLimit, Populations[TPB.PopulationIndex].UpperLimit))
                        {
                            InBetween.Category = TraceElementTimeperiodCategory.Inclusion;
                        }
                        else if (MidVal <= Math.Min(Populations[TPA.PopulationIndex].LowerLimit, Populations[TPB.PopulationIndex].LowerLimit))
                        {
                            // probably we'll discard this segment of gap but it being 0 width is breaking seg planting in the next loop, so hold now and resolve it later
                            if (TPA.PopulationIndex > 0)
                            {
                                TPA.Category = TraceElementTimeperiodCategory.Inclusion;
                                TPB.Category = TraceElementTimeperiodCategory.Inclusion;
                            }
                            InBetween.Category = TraceElementTimeperiodCategory.Transition;
                        }
                        else
                        {
                            InBetween.Category = TraceElementTimeperiodCategory.Transition;
                        }
                    }
                    else
                    {
                        InBetween.Category = TraceElementTimeperiodCategory.Transition;
                    }

                    // After inserting, i is moved past the new entry so that it is not compared
                    // with its right neighbour again in this pass.
                    WorkingTPs.Insert(i + 1, InBetween);
                    i++;
                }
            }

            // consider merging any sections that can be merged
            Changes += CleanSignal_MergeNeighbouringIntervals(WorkingTP, Populations, WorkingTPs, TimePoints, SourceData, Settings);

            return Changes;
        }

        /// <summary>
        /// Returns the arithmetic mean, or 0.0 for a null or empty list. Periods that contain no
        /// samples therefore compare as zero.
        /// </summary>
        public static double GetValueForVisualComparison(List<double> Values)
        {
            if (Values == null || Values.Count <= 0)
            {
                return 0.0;
            }

            double ComputedValue = Values.Average();

            return ComputedValue;
        }

        /// <summary>
        /// For a Population this is the population's UpperLimit. For any other category it is
        /// Settings.VisualChangeThresholdUpper applied to the period's mean value.
        /// </summary>
        public static double GetUpperThresholdFromTP(TraceElementTimeperiod CurrentTP, List<Population> Populations, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            double PopComputedValue = 0.0;
            if (CurrentTP.Category == TraceElementTimeperiodCategory.Population)
            {
                PopComputedValue = Populations[CurrentTP.PopulationIndex].UpperLimit;
            }
            else
            {
                double AvValue = GetValueForVisualComparison(GetValueList(TimePoints, SourceData, CurrentTP));
                PopComputedValue = Settings.VisualChangeThresholdUpper(AvValue);
            }
            return PopComputedValue;
        }

        /// <summary>
        /// For a Population this also returns the population's UpperLimit. For other categories it
        /// uses Settings.VisualChangeThresholdLower on the period's mean value.
        /// </summary>
        public static double GetLowerThresholdFromTP(TraceElementTimeperiod CurrentTP, List<Population> Populations, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            double PopComputedValue = 0.0;
            if (CurrentTP.Category == TraceElementTimeperiodCategory.Population)
            {
                PopComputedValue = Populations[CurrentTP.PopulationIndex].UpperLimit;
            }
            else
            {
                double AvValue = GetValueForVisualComparison(GetValueList(TimePoints, SourceData, CurrentTP));
                PopComputedValue = Settings.VisualChangeThresholdLower(AvValue);
            }
            return PopComputedValue;
        }

        /// <summary>
        /// Merges adjacent entries whose times touch exactly, and returns the number of merges. A
        /// Population absorbs the next entry when the PopulationIndex matches. Two Transitions
        /// become one Transition, and any pair of Inclusion and Transition becomes one Inclusion.
        /// </summary>
        public static int CleanSignal_MergeNeighbouringIntervals(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }

            // The walk runs from the end, so a merged entry is compared again with its left
            // neighbour. A chain of three Transitions therefore merges in two steps.
            for (int i = WorkingTPs.Count - 2; i >= 0; i--)
            {
                TraceElementTimeperiod TPA = WorkingTPs[i];
                TraceElementTimeperiod TPB = WorkingTPs[i + 1];
                if (TPA.EndTime == TPB.StartTime)
                {
                    // Only TPA's category is tested here, so TPB joins whenever its
                    // PopulationIndex matches, whatever its own category is.
                    if (TPA.Category == TraceElementTimeperiodCategory.Population & TPA.PopulationIndex == TPB.PopulationIndex)
                    {
                        TPA.EndTime = TPB.EndTime;
                        WorkingTPs.RemoveAt(i + 1);
                        Changes++;
                        continue;
                    }
                    else if (TPA.Category == TraceElementTimeperiodCategory.Transition & TPB.Category == TraceElementTimeperiodCategory.Transition)
                    {
                        TPA.EndTime = TPB.EndTime;
                        WorkingTPs.RemoveAt(i + 1);
                        Changes++;
                        continue;
                    }
                    else if ((TPA.Category == TraceElementTimeperiodCategory.Inclusion | TPA.Category == TraceElementTimeperiodCategory.Transition) &
                        (TPB.Category == TraceElementTimeperiodCategory.Inclusion | TPB.Category == TraceElementTimeperiodCategory.Transition))
                    {
                        // if any join two y,r,b sections with anything in between them with y between, make it y, because the outside boundary will tend to remain
                        TPA.EndTime = TPB.EndTime;
                        // A mixed pair of Inclusion and Transition is always labelled Inclusion
                        // after merging.
                        TPA.Category = TraceElementTimeperiodCategory.Inclusion;
                        WorkingTPs.RemoveAt(i + 1);
                        Changes++;
                        continue;
                    }
                }
            }
            return Changes;
        }

        /// <summary>
        /// Trims samples from both ends of each period. Population periods lose edge samples above
        /// PBT_Upper and Inclusion periods lose edge samples below PBT_Lower. At least Limit
        /// samples are kept. Neighbours are not moved, so trimmed time is left uncovered and ends
        /// up in neither output list.
        /// </summary>
        public static int CleanSignal_PullBack(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, List<double> SourceUncAbs, FindCleanSignalSettings Settings)
        {
            int Changes = 0;
            if (WorkingTPs.Count <= 0)
            {
                return Changes;
            }
            for (int i = 0; i < WorkingTPs.Count; i++)
            {
                TraceElementTimeperiod TP = WorkingTPs[i];
                int Index1 = FindIndex(TimePoints, TP.StartTime, IndexRounding.ToRight);
                int Index2 = FindIndex(TimePoints, TP.EndTime, IndexRounding.ToLeft);
                List<double> Data = GetValueList(TimePoints, SourceData, TP);
                double PBT_Upper, PBT_Lower;
                // The thresholds come from this period's own minimum, mean and maximum.
                ComputePullBackThresholds(Data, Settings, out PBT_Upper, out PBT_Lower);
                double PBT1_PC = Settings.AllowedPullback_pc;
                if (PBT1_PC < 0)
                {
                    PBT1_PC = 0;
                }
                if (PBT1_PC > 100)
                {
                    PBT1_PC = 100;
                }
                // The number of samples to keep after the allowed pullback. For example, 20
                // percent of 50 samples gives 40. Convert.ToInt32 rounds halves to the even
                // number.
                double RedCount = Convert.ToInt32((100.0 - PBT1_PC) / 100.0 * Data.Count);
                if (WorkingTPs[i].Category == TraceElementTimeperiodCategory.Population)
                {
                    // At least three samples are kept, or one more than MinCleanSignalDataPoints
                    // when that setting is positive.
                    int MinLimit = 3;
                    if (Settings.MinCleanSignalDataPoints > 0)
                    {
                        MinLimit = Settings.MinCleanSignalDataPoints + 1;
                    }
                    int Limit = Convert.ToInt32(Math.Max(MinLimit, RedCount));
                    // Each pass can drop one sample from each end, and the loop stops when neither
                    // end sample passes the threshold.
                    while (Data.Count > Limit)
                    {
                        bool FlagStart = SourceData[Index1] > PBT_Upper;
                        bool FlagEnd = SourceData[Index2] > PBT_Upper;
                        if (FlagStart)
                        {
                            Changes++;
                            // The new start is the next sample's time, and Index1 and Data move in
                            // step with it, so SourceData[Index1] stays at the first sample of the
                            // period.
                            TP.StartTime = TimePoints[Index1 + 1];
                            Data.RemoveAt(0);
                            Index1++;
                        }
                        if (FlagEnd & Data.Count > Limit)
                        {
                            Changes++;
                            TP.EndTime = TimePoints[Index2 - 1];
                            Data.RemoveAt(Data.Count - 1);
                            Index2--;
                        }
                        if (FlagStart == false && FlagEnd == false)
                        {
                            break;
                        }
                    }
                }
                else if (WorkingTPs[i].Category == TraceElementTimeperiodCategory.Inclusion)
                {
                    // Inclusions use the same rule with MinInclusionDataPoints, and trim low edge
                    // samples instead of high ones.
                    int MinLimit = 3;
                    if (Settings.MinInclusionDataPoints > 0)
                    {
                        MinLimit = Settings.MinInclusionDataPoints + 1;
                    }
                    int Limit = Convert.ToInt32(Math.Max(MinLimit, RedCount));
                    while (Data.Count > Limit)
                    {
                        bool FlagStart = SourceData[Index1] < PBT_Lower;
                        bool FlagEnd = SourceData[Index2] < PBT_Lower;
                        if (FlagStart)
                        {
                            Changes++;
                            TP.StartTime = TimePoints[Index1 + 1];
                            Data.RemoveAt(0);
                            Index1++;
                        }
                        if (FlagEnd & Data.Count > Limit)
                        {
                            Changes++;
                            TP.EndTime = TimePoints[Index2 - 1];
                            Data.RemoveAt(Data.Count - 1);
                            Index2--;
                        }
                        if (FlagStart == false && FlagEnd == false)
                        {
                            break;
                        }
                    }
                }
            }
            return Changes;
        }

        /// <summary>
        /// Puts the trimming thresholds a set fraction of the way in from the extremes toward the
        /// mean. Both are 0 for a null or empty list.
        /// </summary>
        public static void ComputePullBackThresholds(List<double> Values, FindCleanSignalSettings Settings, out double Upper, out double Lower)
        {
            Upper = 0;
            Lower = 0;
            if (Values == null || Values.Count <= 0)
            {
                return;
            }
            double MinData = Values.Min();
            double MeanData = Values.Average();
            double MaxData = Values.Max();

            double DataChangeUpper = MaxData - MeanData;
            double DataChangeLower = MeanData - MinData;

            // PullbackFactor_pc is clamped to the range 0 to 100. At 0 the thresholds equal the
            // maximum and minimum, so a strict comparison never trims. At 100 both equal the mean.
            double PBTx_PC = Settings.PullbackFactor_pc;
            if (PBTx_PC < 0)
            {
                PBTx_PC = 0;
            }
            if (PBTx_PC > 100)
            {
                PBTx_PC = 100;
            }
            // For example, with a minimum of 2, mean of 5, maximum of 11 and 25 percent: Lower is
            // 2 + 0.25 × 3 = 2.75 and Upper is 11 − 0.25 × 6 = 9.5.
            double PBT1_Lower = MinData + (PBTx_PC / 100.0) * DataChangeLower;
            double PBT1_Upper = MaxData - (PBTx_PC / 100.0) * DataChangeUpper;

            Lower = PBT1_Lower;
            Upper = PBT1_Upper;
        }

        public static bool CleanSignal_CheckInclusionDensity(TimePeriod WorkingTP, List<Population> Populations, List<TraceElementTimeperiod> WorkingTPs, List<double> TimePoints, List<double> SourceData, FindCleanSignalSettings Settings)
        {
            int InclCount = 0;
            foreach (TraceElementTimeperiod CurrentTP in WorkingTPs)
            {
                if (CurrentTP.Category == TraceElementTimeperiodCategory.Inclusion)
                {
                    InclCount++;
                }
            }
            // The density is the number of Inclusion periods divided by the number of samples. For
            // example, 3 inclusions over 300 samples gives 0.01, which must not exceed
            // MaxInclusionDensity.
            if (((double)InclCount / (double)SourceData.Count) > Settings.MaxInclusionDensity)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The purpose of this routine is to merge timeperiods where if there is a gap between them
        /// the means of the data are likely to be the same in both cases and consistent with the
        /// counting uncertainty computed
        /// </summary>
        /// <param name="WorkingList"></param>
        /// <param name="TimePoints"></param>
        /// <param name="RawData"></param>
        /// <param name="UncertaintyValues"></param>
        /// <param name="Settings"></param>
        public static void RecombineTimeperiods(List<TimePeriod> WorkingList, List<double> TimePoints, List<double> RawData, List<double> UncertaintyValues, AAS_Stage1_Settings Settings)
        {
            // The list is sorted first, so that index i and i + 1 are neighbours in time.
            WorkingList.Sort();
            // The walk runs from the end. After a merge, entry i has grown and is compared next
            // with i - 1, using statistics recomputed over its new span.
            for (int i = WorkingList.Count - 2; i >= 0; i--)
            {
                int Index1 = FindIndex(TimePoints, WorkingList[i].EndTime, IndexRounding.ToLeft);
                int Index2 = FindIndex(TimePoints, WorkingList[i + 1].StartTime, IndexRounding.ToRight);
                // A width of 1 means the end of one period and the start of the next round to the
                // same sample. In Stage1 this happens when a trimmed window starts exactly where
                // the chosen one ends. Periods with a sample gap between them are never merged.
                if (ComputeIndexWidth(Index1, Index2) <= 1)
                {
                    List<double> Data = GetValueList(TimePoints, RawData, WorkingList[i]);
                    List<double> UncData = GetValueList(TimePoints, UncertaintyValues, WorkingList[i]);
                    // Each side's value is its mean, with the standard deviation of its samples as
                    // the error.
                    var OutputStats = ValueStats.SinglePassStats(Data, new List<Statistic>() { Statistic.Mean, Statistic.StdDev });
                    Value ValueA = new Value(OutputStats[Statistic.Mean], OutputStats[Statistic.StdDev]);

                    OutputStats = ValueStats.SinglePassStats(UncData, new List<Statistic>() { Statistic.Mean });
                    // For 6 samples or fewer, or when the mean counting uncertainty is larger, the
                    // counting uncertainty replaces the spread.
                    if(Data.Count <= 6 | OutputStats[Statistic.Mean] > ValueA.GetRelativePercentError().SymmetricError)
                    {
                        ValueA.SetRelativePercentError(OutputStats[Statistic.Mean]);
                    }
                    // Dividing by the square root of the count gives a standard error. For
                    // example, with 16 samples, an 8 percent spread and a 5 percent counting
                    // uncertainty, the 8 percent is kept and becomes 2 percent.
                    double UncValueA = ValueA.GetRelativePercentError().SymmetricError / Math.Sqrt(Data.Count);
                    ValueA.SetRelativePercentError(UncValueA);

                    Data = GetValueList(TimePoints, RawData, WorkingList[i + 1]);
                    UncData = GetValueList(TimePoints, UncertaintyValues, WorkingList[i + 1]);
                    OutputStats = ValueStats.SinglePassStats(Data, new List<Statistic>() { Statistic.Mean, Statistic.StdDev });
                    Value ValueB = new Value(OutputStats[Statistic.Mean], OutputStats[Statistic.StdDev]);

                    OutputStats = ValueStats.SinglePassStats(UncData, new List<Statistic>() { Statistic.Mean });
                    if (Data.Count <= 6 | OutputStats[Statistic.Mean] > ValueB.GetRelativePercentError().SymmetricError)
                    {
                        ValueB.SetRelativePercentError(OutputStats[Statistic.Mean]);
                    }
                    double UncValueB = ValueB.GetRelativePercentError().SymmetricError / Math.Sqrt(Data.Count);
                    ValueB.SetRelativePercentError(UncValueB);

                    // When the two means agree within CombinationSEMThreshold, the later period is
                    // folded into the earlier one.
                    if (ValueA.EqualsWithinError(ValueB, Settings.CombinationSEMThreshold))
                    {
                        WorkingList[i].EndTime = WorkingList[i + 1].EndTime;
                        WorkingList.RemoveAt(i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the list, then joins neighbours whose gap is small by sample count or by time.
        /// Either test alone is enough.
        /// </summary>
        public static void RemoveGapsBetweenTimeperiods(List<TimePeriod> WorkingList, List<double> TimePoints, List<double> RawData, double MinGapTime_s, int MinGapNumDatapoints)
        {
            WorkingList.Sort();
            for (int i = WorkingList.Count - 2; i >= 0; i--)
            {
                // remove invalid interval gaps
                int Index1 = FindIndex(TimePoints, WorkingList[i].EndTime, IndexRounding.ToLeft);
                int Index2 = FindIndex(TimePoints, WorkingList[i + 1].StartTime, IndexRounding.ToRight);
                // The count includes the two bounding samples. For example, if one period ends at
                // index 4 and the next starts at index 6, PointsInGap is 3.
                int PointsInGap = ComputeIndexWidth(Index1, Index2);
                double TimeInGap = WorkingList[i + 1].StartTime - WorkingList[i].EndTime;
                if (PointsInGap <= MinGapNumDatapoints | TimeInGap <= MinGapTime_s)
                {
                    WorkingList[i].EndTime = WorkingList[i + 1].EndTime;
                    WorkingList.RemoveAt(i + 1);
                }
            }
        }

        /// <summary>
        /// Repeats merge passes until a pass merges nothing or one period remains. Input is sorted
        /// and shortened in place, and for fewer than two items the same list is returned.
        /// </summary>
        public static void MergeTimePeriods(List<TimePeriod> Input, out List<TimePeriod> Output)
        {
            Output = null;
            if (Input == null || Input.Count <= 1)
            {
                Output = Input;
                return;
            }

            bool Done = false;
            int lastInputCount;
            do
            {
                // A pass only compares neighbours, so sorting is needed for overlapping periods to
                // sit next to each other.
                Input.Sort();
                lastInputCount = Input.Count;
                MergeTimePeriodsPass(Input, out Output);              
                Input = Output;
                if (Output.Count <= 1)
                {
                    Done = true;
                }
                else
                {
                    // Stops once a pass leaves the count unchanged.
                    if (Output.Count == lastInputCount)
                    {
                        Done = true;
                    }            
                }

            } while (Done == false);
        }

        /// <summary>
        /// Makes one pass that joins each period with the next when they overlap or touch, and
        /// removes the absorbed period from Input. After a join, the loop moves on without testing
        /// the joined result against the following period. For example, [0,2], [1,3], [2.5,4] gives
        /// [0,3], [2.5,4], and a second pass gives [0,4].
        /// </summary>
        public static void MergeTimePeriodsPass(List<TimePeriod> Input, out List<TimePeriod> Output)
        {
            Output = null;
            if (Input == null || Input.Count <= 1)
            {
                Output = Input;
                return;
            }

            Output = new List<TimePeriod>();
            for (int i = 0; i < Input.Count; i++)
            {
                if (i < Input.Count - 1)
                {
                    // TA.Start1 and Start2 are inside the periods or are contiguous
                    if (Input[i].Intersects(Input[i + 1]) || Input[i].EndTime == Input[i + 1].StartTime)
                    {
                        // The copy is joined, so the element of Input is not changed by the join,
                        // although Input itself still loses its next item.
                        TimePeriod TA = Input[i].Clone();
                        TA.Join(Input[i + 1]);
                        Output.Add(TA);
                        Input.RemoveAt(i + 1);
                        continue;
                    }
                }

                Output.Add(Input[i]);
            }
        }

        /// <summary>
        /// Returns the inclusive number of samples between two indices, in either order. For
        /// example, 3 and 7 or 7 and 3 both give 5, equal indices give 1, and any negative index
        /// gives 0.
        /// </summary>
        public static int ComputeIndexWidth(int StartIndex, int EndIndex)
        {
            if (StartIndex < 0 | EndIndex < 0)
            {
                return 0;
            }
            if (StartIndex == EndIndex)
            {
                return 1;
            }
            return Math.Max(StartIndex, EndIndex) - Math.Min(StartIndex, EndIndex) + 1;
        }

        /// <summary>
        /// Maps a time to a sample index. Times at or beyond either end return the first or last
        /// index. An exact match returns its own index, and otherwise the index is chosen by
        /// Rounding. Returns -1 for a null or empty list. TimePoints must be ascending for the
        /// binary search.
        /// </summary>
        public static int FindIndex(List<double> TimePoints, double TimePoint, IndexRounding Rounding)
        {
            if (TimePoints == null)
            {
                return -1;
            }
            if (TimePoints.Count <= 0)
            {
                return -1;
            }
            // Clamping at the ends means a period that starts before the first sample or ends
            // after the last still maps to a valid index.
            if (TimePoint <= TimePoints[0])
            {
                return 0;
            }
            if (TimePoint >= TimePoints[TimePoints.Count - 1])
            {
                return TimePoints.Count - 1;
            }
            int IndexExact, IndexLower, IndexUpper;
            // Reports an exact index when one exists, or else the neighbouring lower and upper
            // indices around the time.
            BinarySearch.BinarySearchByTime(TimePoints, TimePoint, out IndexExact, out IndexLower, out IndexUpper);
            if (IndexExact < 0 & IndexLower < 0 & IndexUpper < 0)
            {
                return -1;
            }
            if (IndexExact >= 0)
            {
                return IndexExact;
            }
            if (IndexLower < 0 & IndexUpper >= 0)
            {
                return IndexUpper;
            }
            if (IndexLower >= 0 & IndexUpper < 0)
            {
                return IndexLower;
            }
            // For example, with times 0, 1, 2, 3 and a search for 1.4 placed between indices 1 and
            // 2: ToLeft gives 1, ToRight gives 2, and Closest gives 1.
            switch (Rounding)
            {
                case IndexRounding.Closest:
                    // On an exact tie between the two neighbours, Closest picks the upper index.
                    if (TimePoint - TimePoints[IndexLower] >= TimePoints[IndexUpper] - TimePoint)
                    {
                        return IndexUpper;
                    }
                    return IndexLower;
                case IndexRounding.ToLeft:
                    return IndexLower;
                case IndexRounding.ToRight:
                    return IndexUpper;
            }
            return -1;
        }

        /// <summary>
        /// Returns true when the window from StartIndex to EndIndex no longer fits one population,
        /// and false while it still fits. Stage1 stops widening a window at the first true. Window
        /// sizes below 2 or beyond the data give false, which does not stop the search.
        /// </summary>
        public static bool AssessPDF(int StartIndex, int EndIndex, List<double> Data, List<double> Unc, AAS_Stage1_Settings Settings, bool DumpDebug)
        {
            int NumPoints = EndIndex - StartIndex + 1;
            if (Data == null | Data.Count < 2)
            {

                return false;
            }
            if (NumPoints < 2 | NumPoints > Data.Count)
            {
                return false;
            }
            double[] ValuesFitWorking = new double[NumPoints];
            double[] UncsFitWorking = new double[NumPoints];
            for (int i = 0; i < NumPoints; i++)
            {
                // Any NaN in the window, value or uncertainty, stops the search.
                if (double.IsNaN(Data[StartIndex + i]))
                {
                    return true;
                }
                if (double.IsNaN(Unc[StartIndex + i]))
                {
                    return true;
                }
                ValuesFitWorking[i] = Data[StartIndex + i];
                UncsFitWorking[i] = Unc[StartIndex + i];
            }

            // fit a gaussian or other function to the subset of values by first fitting the most confident individual subset
            GaussianFitEquation GaussianA = null;
            List<double> ConfidentValues = new List<double>(ValuesFitWorking);
            // Outliers.Trim with 5.0 is applied to a copy, so the window values checked below keep
            // every sample.
            Outliers.Trim(ConfidentValues, 5.0);
            GaussianA = new GaussianFitEquation(ConfidentValues);
            if (GaussianA == null)
            {
                return true;
            }

            // summative fit
            Population PopulationAFit = new Population(new List<GaussianFitEquation>() { GaussianA }, 1.0);
            // The percent uncertainties of samples inside the first population, built with a
            // factor of 1.0, are averaged. If no sample is inside, the whole window is averaged.
            List<double> UncFitSuccessPoints = new List<double>();
            for (int i = 0; i < ValuesFitWorking.Length; i++)
            {
                if (PopulationAFit.MemberOf(ValuesFitWorking[i], true) == true)
                {
                    UncFitSuccessPoints.Add(UncsFitWorking[i]);
                }
            }
            double MeanFitSuccessUnc = 0;
            if (UncFitSuccessPoints.Count > 0)
            {
                MeanFitSuccessUnc = ValueStats.Mean<double>(UncFitSuccessPoints);
            }
            else
            {
                // if none were captured as inlier then just use the entire set to figure out a noise threshold value
                MeanFitSuccessUnc = ValueStats.Mean<double>(new List<double>(UncsFitWorking));
            }
            // Scales the fitted b term by the mean percent uncertainty and writes the result to c.
            // For example, 4 percent with b at 250 gives c = 10.
            double StdUnc = Math.Abs((MeanFitSuccessUnc / 100.0) * GaussianA.b);

            GaussianA.c = StdUnc;
            
            // nb: using the mean uncertainty in the assumption that we're dealing with 1/x^2 good approximation
            // nb: z-score of 3 "most things"
            Population PopulationA = new Population(new List<GaussianFitEquation>() { GaussianA }, Settings.PermittedNoiseMultiplier);
            // A single sample outside the widened population, built with PermittedNoiseMultiplier,
            // is enough to end the window.
            bool Flag = false;
            for (int i = 0; i < ValuesFitWorking.Length; i++)
            {
                if (PopulationA.MemberOf(ValuesFitWorking[i], true) == false)
                {
                    Flag = true;
                }
            }

            return Flag;
        }

        /// <summary>
        /// Always throws, whatever the arguments.
        /// </summary>
        public static bool GenericAssess(List<double> Values, List<double> TimeValues, List<double> CountingUncertainty, AAS_Stage1_Settings Settings)
        {
            throw new Exception("Method deprecated. Do not use.");
        }

        /// <summary>
        /// Returns the sample times inside the period, with the start rounded right and the end
        /// rounded left. A period lying between two samples gives an empty list.
        /// </summary>
        public static List<double> GetTimePointsList(List<double> TimePoints, TimePeriod LongestTP)
        {
            double StartTime = LongestTP.StartTime;
            double EndTime = LongestTP.EndTime;
            int index1 = FindIndex(TimePoints, LongestTP.StartTime, IndexRounding.ToRight);
            int index2 = FindIndex(TimePoints, LongestTP.EndTime, IndexRounding.ToLeft);
            int Width = ComputeIndexWidth(index1, index2);
            List<double> TimeValuesWorking = new List<double>(Width);
            for (int i = index1; i <= index2; i++)
            {
                TimeValuesWorking.Add(TimePoints[i]);
            }
            return TimeValuesWorking;
        }

        /// <summary>
        /// Same index mapping as GetTimePointsList, but returns the RawData values. Every mean,
        /// threshold and statistic in this class is taken over exactly these samples.
        /// </summary>
        public static List<double> GetValueList(List<double> TimePoints, List<double> RawData, TimePeriod LongestTP)
        {
            double StartTime = LongestTP.StartTime;
            double EndTime = LongestTP.EndTime;
            int index1 = FindIndex(TimePoints, LongestTP.StartTime, IndexRounding.ToRight);
            int index2 = FindIndex(TimePoints, LongestTP.EndTime, IndexRounding.ToLeft);
            int Width = ComputeIndexWidth(index1, index2);
            List<double> ValuesWorking = new List<double>(Width);
            for (int i = index1; i <= index2; i++)
            {
                ValuesWorking.Add(RawData[i]);
            }
            return ValuesWorking;
        }

        /// <summary>
        /// Mean absolute difference between the fit at each time and the value at the same index.
        /// An empty list divides 0.0 by 0 and gives NaN.
        /// </summary>
        public static double ComputeResidualsLinFit(List<double> Values, List<double> TimePoints, LinearFitEquation Fit)
        {
            double Resid = 0.0;
            for (int i = 0; i < Values.Count; i++)
            {
                double yvalue = Fit.Compute(TimePoints[i]).Number;
                double res = yvalue - Values[i];
                Resid += Math.Abs(res);
            }
            return Resid / Values.Count;
        }

        /// <summary>
        /// Same measure for a polynomial fit, whose Compute returns a plain double.
        /// </summary>
        public static double ComputeResidualsPolyFit(List<double> Values, List<double> TimePoints, PolyFitEquation Fit)
        {
            double Resid = 0.0;
            for (int i = 0; i < Values.Count; i++)
            {
                double yvalue = Fit.Compute(TimePoints[i]);
                double res = yvalue - Values[i];
                Resid += Math.Abs(res);
            }
            return Resid / Values.Count;
        }

        /// <summary>
        /// Computes the metric entropy of the values quantised into bins of the given size (natural log)
        /// </summary>
        /// <param name="Values"></param>
        /// <param name="BinSize"></param>
        /// <param name="QuantisationUpperBound"></param>
        /// <returns></returns>
        public static double ComputeMetricEntropy(double[] Values, double BinSize, int QuantisationUpperBound)
        {
            // Null or empty input gives an entropy of 0.
            if (Values == null || Values.Length == 0)
            {
                return 0.0;
            }
            double MinValue = Values.Min();
            double MaxValue = Values.Max();
            // The highest bin index. For example, values 0, 0.4, 1.2 and 1.3 with a bin size of
            // 0.5 fall in bins 0, 0, 2 and 2, the highest index is 2, and the result is ln 2,
            // about 0.693.
            double WidthOfBins = Math.Floor((MaxValue - MinValue) / BinSize);
            if (WidthOfBins > QuantisationUpperBound)
            {
                throw new Exception("Range of values too large or bin size too small. Too many mirostate quantisation values!");
            }

            // quantise the data
            int[] IndexBins = new int[Values.Length];
            for (int i = 0; i < Values.Length; i++)
            {
                // Each value goes into the bin with index floor((value − min) / BinSize), so the
                // minimum always lands in bin 0.
                IndexBins[i] = Convert.ToInt32(Math.Floor((Values[i] - MinValue) / BinSize));
            }

            // measure the entropy
            double Entropy = 0;
            // Scans every bin up to QuantisationUpperBound, which includes the highest occupied
            // bin checked above. Empty bins add nothing, and identical values give 0.
            for (int j = 0; j <= QuantisationUpperBound; j++)
            {
                int CountW = 0;
                for (int i = 0; i < IndexBins.Length; i++)
                {
                    if (IndexBins[i] == j)
                    {
                        CountW += 1;
                    }
                }
                if (CountW > 0)
                {
                    double Probability = (double)CountW / (double)IndexBins.Length;
                    // Shannon entropy in nats: each occupied bin adds p × ln(1/p).
                    double EntropyLocal = Probability * Math.Log(1.0 / Probability); // nb: base e log entropy
                    Entropy += EntropyLocal;
                }
            }

            return Entropy;

        }

        /// <summary>
        /// Chooses the neighbour that FindIndex returns when a time falls between two samples.
        /// Callers round starts right and ends left, so a period covers only the samples inside it.
        /// </summary>
        public enum IndexRounding
        {
            Closest,
            ToRight,
            ToLeft
        }

        /// <summary>
        /// A time period with a label. PopulationIndex selects an entry in the Populations list for
        /// Population periods, and -1 marks periods that were created or relabelled without one.
        /// </summary>
        public class TraceElementTimeperiod : TimePeriod
        {
            /// <summary>
            /// Defaults to Unknown, the first enum value, until a stage sets it.
            /// </summary>
            public TraceElementTimeperiodCategory Category;

            /// <summary>
            /// Adds a tag with the category, plus the population index for Population periods, to
            /// the base text.
            /// </summary>
            public override string ToString()
            {
                string Output = base.ToString();
                switch (Category)
                {
                    case TraceElementTimeperiodCategory.Population:
                        return Output + " [POP=" + PopulationIndex.ToString() + "]";
                    case TraceElementTimeperiodCategory.Transition:
                        return Output + " [TRANS]";
                    case TraceElementTimeperiodCategory.Inclusion:
                        return Output + " [INC]";
                }
                return Output + " [UNK]";
            }

            public int PopulationIndex = -1;
        }

        /// <summary>
        /// Population periods become clean signal, Inclusion periods are reported separately, and
        /// Transition and Unknown periods are left out of the results of FindCleanSample.
        /// </summary>
        public enum TraceElementTimeperiodCategory
        {
            Unknown,
            Population,
            Transition,
            Inclusion
        }

    }

}
