/*
 * Finds stretches of a sample's time period where each trace mass's ratio to its internal standard
 * is as steady as counting statistics predict, and returns them as time periods with spike times
 * cut out. FindFlatSignal de-spikes and cleans clones of each mass and standard, then builds
 * per-mass series of ratios, standard counts and a theory-to-measured scatter score. One pass over
 * data positions grows runs where every mass passes, closes them into Interval index ranges via
 * RSDWindow, and maps them back to sweep times. FlatSignalReport rows are written as debug CSVs,
 * and FlatSignalHelpers picks masses from options.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Util;
using LADRlib.Processing.Spikes;
using LADRlib.Processing.CleanUp;

namespace LADRlib.Processing.FlatSignal
{
    public static class FlatSignal
    {

        /// <summary>
        /// Identifies flat signal intervals within a sample.
        /// </summary>
        /// <param name="aTP">Timeperiod encompassing a sample.</param>
        /// <param name="SelectedIntervals">Output time period for each identified interval.</param>
        public static bool FindFlatSignal(
            Project WorkingProject,
            TimePeriod aTP,
            QuantSetup aQS,
            Util.ModularOptions ProjectOptions,
            out List<TimePeriod> SelectedIntervals,
            out string ErrorMessage)
        {

            //// Clear the debug path and prepare for outputs if it's a development build.
            string DebugPath = System.IO.Path.Combine(
                LADRlibSystem.CurrentDebugOutputPath,
                LADRlib.Util.LADRlibPaths.MakeFilenameSafe(aQS.UniqueName + "_" + aTP.ToString("0.000"))
                );

            // Development builds start each call with an empty folder named from the setup and
            // time period, so debug CSVs from an earlier run of the same sample are not mixed in.
            // After the pause, CreateDirectory is called until Exists reports the folder, so it is
            // present before files are written to it.
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                if (System.IO.Directory.Exists(DebugPath))
                {
                    System.IO.Directory.Delete(DebugPath, true);
                }
                System.Threading.Thread.Sleep(100);
                while (!System.IO.Directory.Exists(DebugPath))
                { System.IO.Directory.CreateDirectory(DebugPath); }
            }
            // For debug, exports to this path are performed in the code, as required.

            SelectedIntervals = null;

            //Parse the list of trace masses.
            List<Isotope> TraceMasses = new List<Isotope>();

            // Each comma-separated entry is trimmed and compared with the string form of every
            // project mass, so spelling must match that form exactly. The first unmatched entry
            // ends the call with an error naming it.
            foreach (string aMass in aQS.QuantOptions.GetOption("FlatSignal.001.TraceElements").StringValue.Split(','))
            {
                Isotope MassIdentified = null;
                foreach (Isotope aIsotope in WorkingProject.ProjectData.ListOfMasses)
                {
                    if(aIsotope.ToString() == aMass.Trim())
                    {
                        MassIdentified = aIsotope;
                        break;
                    }
                }
                if(MassIdentified == null)
                {
                    ErrorMessage = "Trace mass \"" + aMass.ToString() + "\" not present in project. Masses must be entered using the same format as shown here in the software.";
                    return false;
                }
                TraceMasses.Add(MassIdentified);
            }
            if(TraceMasses.Count <= 0)
            {
                ErrorMessage = "Must enter at least one mass for FlatSignal to process.";
                return false;
            }


            //Parse the setup values.
            double AlgMinInterval = aQS.QuantOptions.GetOption("FlatSignal.001.MinimumInterval").DoubleValue;
            double QS_WindowSlopeThreshold = aQS.QuantOptions.GetOption("FlatSignal.001.WindowSlopeThreshold").DoubleValue;
            int QS_CleanUpRounds = aQS.QuantOptions.GetOption("FlatSignal.001.NumCleanUpPasses").IntegerValue;
            double QS_MinRelativeUncert = aQS.QuantOptions.GetOption("FlatSignal.001.MinSignalError").DoubleValue;
            double QS_InternalChangeThreshold = aQS.QuantOptions.GetOption("FlatSignal.001.InternalStandardChangeThreshold").DoubleValue;
            int QS_WindowWidth = aQS.QuantOptions.GetOption("FlatSignal.001.WindowSizeForRSD").IntegerValue;
            // An even width is reduced by one so each window has equal halves around its point.
            // For example, 8 becomes 7, which covers three points on each side.
            if (QS_WindowWidth % 2 == 0) { QS_WindowWidth--; }
            double QS_CleanUpMaxCleanRSD = aQS.QuantOptions.GetOption("FlatSignal.001.SignalCleanUpThreshold").DoubleValue;
            double QS_ErrMultScaler = aQS.QuantOptions.GetOption("FlatSignal.001.TheorErrMultiplier").DoubleValue;
            double QS_FlatSignalThreshold = aQS.QuantOptions.GetOption("FlatSignal.001.FlatSignalThreshold").DoubleValue;
            double QS_PsychometricFactor = aQS.QuantOptions.GetOption("FlatSignal.001.PsychometricFactor").DoubleValue;
            double QS_ErrMultAdjustment = aQS.QuantOptions.GetOption("FlatSignal.001.TheorErrMultiplierAdjustment").DoubleValue;

            //Identify the start and end sweeps.
            DataPoint StartDataPoint = WorkingProject.ProjectData.GetMassDataList(TraceMasses[0]).GetDataPoint(aTP.StartTime, DataPointSearch.ClosestNext);
            // The first trace mass fixes the sweep range: its first point at or after the period
            // start and its last point at or before the period end. The bounds of those sweeps
            // then widen StartTime and EndTime to whole sweeps, and every clone below uses that
            // span.
            DataPoint EndDataPoint = WorkingProject.ProjectData.GetMassDataList(TraceMasses[0]).GetDataPoint(aTP.EndTime, DataPointSearch.ClosestPrev);

            long StartSweep = StartDataPoint.ProjectSweepNumber;
            long EndSweep = EndDataPoint.ProjectSweepNumber;
            double StartTime = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(StartSweep);
            double EndTime = WorkingProject.ProjectData.GetMaximumTimeAtProjectSweep(EndSweep);

            // The total span divided by the sweep count gives the average time per sweep. For
            // example, 30 s over 100 sweeps is 0.3 s, so a minimum interval of 5 s needs
            // ceil(16.67) = 17 sweeps.
            double MedianSweepTimeSpan = (EndTime - StartTime) / (EndSweep - StartSweep + 1);
            int MinimumSweepsPerInterval = (int)Math.Ceiling(AlgMinInterval / MedianSweepTimeSpan);


            // The per-mass lists are filled in trace-mass order, one entry per mass, so index j in
            // each refers to the same mass. CombinedSpikeList instead gathers every removed spike
            // from all masses and standards, so those times can be cut from the result at the end.
            List<Spike> CombinedSpikeList = new List<Spike>();
            List<List<DataPoint>> ActiveSignals = new List<List<DataPoint>>();
            List<List<double>> MassDataEquiv = new List<List<double>>();
            List<List<double>> ISDataEquiv = new List<List<double>>();
            List<List<double>> CombinedErrEquiv = new List<List<double>>();
            Dictionary<Isotope, DataList> ISSignalBackup = new Dictionary<Isotope, DataList>();
            

            foreach (Isotope aMass in TraceMasses)
            {
                // Every trace mass must have an internal standard; the first one without one ends
                // the call before any data is processed.
                Isotope aIS = aQS.GetInternalStandard(aMass);
                if (aIS == null)
                {
                    ErrorMessage = "Unable to identify IS for mass " + aMass.ToString();
                    return false;
                }

                //Backup the cleaned-up signal
                if (!ISSignalBackup.ContainsKey(aIS))
                {
                    // Each internal standard is cloned, de-spiked and cleaned only once, even when
                    // several trace masses share it: the key check skips repeats, and the second
                    // loop reads the stored clone.
                    DataList ISCloneDL = WorkingProject.ProjectData.GetMassDataList(aIS).Clone(StartTime, EndTime);
                    List<SpikeDebugRow> Debug;
                    List<Spike> FilteredSpikes = SpikeProcessing.DetectSpikes_Level3_v1_Doubles(ISCloneDL, ProjectOptions, false, false, out Debug);
                    foreach (Spike aSpike in FilteredSpikes)
                    { SpikeProcessing.RemoveSpike(aSpike, ISCloneDL); }
                    CombinedSpikeList.AddRange(FilteredSpikes);
                    CleanUpSignal.CleanUpRawData_v2(ISCloneDL,
                      QS_CleanUpRounds, QS_CleanUpMaxCleanRSD, QS_MinRelativeUncert, null);
                    ISSignalBackup[aIS] = ISCloneDL;
                }
            }

            foreach (Isotope aMass in TraceMasses)
            {
                List<FlatSignalReport> ReportLine = new List<FlatSignalReport>();

                Isotope aIS = aQS.GetInternalStandard(aMass);

                DataList ISCloneDL = ISSignalBackup[aIS];
                // The trace mass goes through the same spike removal and clean-up as its standard.
                // This works on a clone over StartTime to EndTime, so the project's own data list
                // is not the one being edited.
                DataList CloneDL = WorkingProject.ProjectData.GetMassDataList(aMass).Clone(StartTime, EndTime);
                {
                    List<SpikeDebugRow> Debug;
                    List<Spike> FilteredSpikes = SpikeProcessing.DetectSpikes_Level3_v1_Doubles(CloneDL, ProjectOptions, false, false, out Debug);
                    foreach (Spike aSpike in FilteredSpikes)
                    { SpikeProcessing.RemoveSpike(aSpike, CloneDL); }
                    CombinedSpikeList.AddRange(FilteredSpikes);
                    CleanUpSignal.CleanUpRawData_v2(CloneDL,
                        QS_CleanUpRounds, QS_CleanUpMaxCleanRSD, QS_MinRelativeUncert, null);
                }

                // ActiveData must hold at least MinimumSweepsPerInterval points; otherwise no
                // interval of the minimum length could fit, and the call fails.
                List<DataPoint> ActiveData = CloneDL.GetData(StartTime, EndTime);
                
                //Double-check length of data vs. minimum sweeps
                if (ActiveData.Count < MinimumSweepsPerInterval)
                {
                    ErrorMessage = "Insufficient datapoints for mass " + aMass.ToString() + " on interval: " + aTP.ToString();
                    return false;
                }
                ActiveSignals.Add(ActiveData);

                List<double> MassData = new List<double>();
                List<double> ISData = new List<double>();
                List<double> Rats = new List<double>();
                List<double> ErrRB = new List<double>();

                foreach (DataPoint aDP in ActiveData)
                {
                    // The standard's reading is interpolated at the mass point's time, so each
                    // pair of counts shares one time even though the two channels are separate
                    // data lists.
                    DataPoint ISDP = ISCloneDL.GetDataPointByInterpolation(aDP.TimePoint);

                    double cMass = aDP.Counts.Number;
                    // Zero, negative, NaN or infinite counts are replaced by 1, which keeps the
                    // ratio finite and prevents a division by zero.
                    if (cMass <= 0 | double.IsNaN(cMass) | double.IsInfinity(cMass)) { cMass = 1; }
                    double cIS = ISDP.Counts.Number;
                    if (cIS <= 0 | double.IsNaN(cIS) | double.IsInfinity(cIS)) { cIS = 1; }

                    MassData.Add(cMass);
                    ISData.Add(cIS);

                    Rats.Add(cMass / cIS);

                    // ErrF2 is the modelled relative error of the mass counts and ErrF1 that of
                    // the standard's counts. Their sum in quadrature is the expected relative
                    // error of the ratio; for example, 0.03 and 0.04 give 0.05.
                    double ErrF2 = UncertaintyModels.ErrF2(
                        cMass,
                        QS_MinRelativeUncert,
                        QS_ErrMultScaler,
                        QS_FlatSignalThreshold,
                        QS_PsychometricFactor,
                        QS_ErrMultAdjustment);

                    double ErrF1 = UncertaintyModels.ErrF1(
                        cIS,
                        QS_MinRelativeUncert,
                        QS_ErrMultScaler,
                        QS_ErrMultAdjustment);

                    double CE = (Math.Sqrt(Math.Pow(ErrF2, 2) + Math.Pow(ErrF1, 2)));
                    ErrRB.Add(CE);

                    FlatSignalReport NewReport = new FlatSignalReport();
                    ReportLine.Add(NewReport);

                    NewReport.Mass = aMass;
                    NewReport.IS = aIS;
                    NewReport.ProjectSweepNumber = aDP.ProjectSweepNumber;
                    NewReport.LocalSweepNumber = aDP.SweepNumber;
                    // LocalTime is the time within the logbook sample that contains the point, or
                    // -1 when no sample contains it.
                    LADRlib.LogBook.LogBookEntry ContainingSample = WorkingProject.LogBookLedger.GetContainingSample(aDP.TimePoint);
                    if (ContainingSample != null)
                    {
                        NewReport.LocalTime = ContainingSample.GetSampleSpanRelativeTimepoint(aDP.TimePoint);
                    }
                    else
                    {
                        NewReport.LocalTime = -1;
                    }
                    NewReport.ProjectTime = aDP.TimePoint;
                    NewReport.Mass_Counts = cMass;
                    NewReport.IS_Counts = cIS;
                    NewReport.Mass_IS_Ratio_Initial = cMass / cIS;
                    NewReport.Mass_TheoRSD = ErrF2;
                    NewReport.IS_TheoRSD = ErrF1;
                    NewReport.Mass_TheoRSD_for_RatioToIS = CE;
                    // -1 marks a column this algorithm does not compute.
                    NewReport.IS_TheoRSD_for_RatioToIS = -1;

                }

                // MassDataEquiv receives the standard's count series and ISDataEquiv the ratio
                // series. The drift check below reads MassDataEquiv as standard counts, and the
                // slope checks read ISDataEquiv as ratios.
                MassDataEquiv.Add(ISData);
                ISDataEquiv.Add(Rats);

                List<double> Windows = new List<double>(Rats.Count);

                List<List<double>> CandidateData = new List<List<double>>();

                for (int i = 0; i < Rats.Count; i++)
                {
                    // Windows are clipped at the ends of the series, so early and late points have
                    // fewer neighbours. The RSD of the ratios in each window is set against that
                    // point's expected error.
                    RSDWindow aWindow = new RSDWindow(i, QS_WindowWidth, Rats.Count);

                    List<double> CandidateDataSet = new List<double>();
                    for (int j = aWindow.Start; j <= aWindow.End; j++)
                    {
                        CandidateDataSet.Add(Rats[j]);
                    }
                    CandidateData.Add(CandidateDataSet);

                    double RSD = MathLib.ValueStats.RSD(CandidateDataSet);

                    // A score above 1 means the measured scatter is smaller than theory predicts,
                    // which the validation loop requires. For example, expected 0.05 over measured
                    // 0.04 gives 1.25 and passes, while a measured 0.06 gives 0.83 and fails.
                    double WindowTheo = ErrRB[i] / RSD;
                    Windows.Add(WindowTheo);

                    ReportLine[i].Mass_IS_Ratio_AfterCleanup = Rats[i]; 
                    ReportLine[i].WindowStart = aWindow.Start;
                    ReportLine[i].WindowEnd = aWindow.End;
                    ReportLine[i].WindowSize = CandidateDataSet.Count;
                    ReportLine[i].Mass_Calc_RSD_For_RatioToIS = RSD; 
                    ReportLine[i].Mass_RatioTheoCalc = WindowTheo;
                    ReportLine[i].Factor = 0;
                    ReportLine[i].Mass_RatioTheoAdjCalc = WindowTheo;

                }
                // Development builds write one CSV per mass: the header line, then one row per
                // data point.
                if (LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    string ReportPath = System.IO.Path.Combine(
                                    DebugPath,
                                    LADRlib.Util.LADRlibPaths.MakeFilenameSafe("debug_" + aMass.ToString() + ".csv")
                                    );
                    string MassReportText = FlatSignalReportHeader.HeaderLine() + Environment.NewLine;
                    foreach (FlatSignalReport aRep in ReportLine)
                    {
                        MassReportText += aRep.ToString() + Environment.NewLine;
                    }
                    System.IO.File.WriteAllText(ReportPath, MassReportText);
                }

                // There is one score list per trace mass, in the same order as ActiveSignals.
                CombinedErrEquiv.Add(Windows);
            }


            List<int> DataLengths = new List<int>();
            foreach (List<double> Equiv in CombinedErrEquiv)
            {
                DataLengths.Add(Equiv.Count);
            }

            // Masses can yield different numbers of points, so the scan stops at the shortest
            // list; positions beyond it are never assessed.
            int MinimumDataLength = DataLengths.Min();

            // Each position's verdict is carried into the next iteration as Archived, which tells
            // whether a run of passing positions is already open.
            bool Proceed = false;

            List<Interval> Intervals = new List<Interval>();
            int AssessmentStart = 0;
            int AssessmentEnd = 0;

            // The path and text are built in every build but written only in development builds.
            string SweepBySweepReport = System.IO.Path.Combine(
                            DebugPath,
                            LADRlib.Util.LADRlibPaths.MakeFilenameSafe("sweep_by_sweep.csv")
                            );
            string ReportText = "Sweep by Sweep Interval Validity" + Environment.NewLine;

            //==========================================================

            bool DEBUG_SlopeCheck_Window = aQS.QuantOptions.GetOption("FlatSignal.001.DEBUG_SlopeCheck_Window").BooleanValue;
            // Both slope checks are off unless these options are set. DebugCriteriaAdd2 records
            // that the window slope check, rather than the score, rejected the current position.
            bool DEBUG_SlopeCheck_Interval = aQS.QuantOptions.GetOption("FlatSignal.001.DEBUG_SlopeCheck_Interval").BooleanValue;
            bool DebugCriteriaAdd2 = false;

            //==========================================================


            //For each window, try to validate.
            for (int i = 0; i < MinimumDataLength; i++)
            {

                //Check archived state.
                bool Archived = Proceed;

                //Assume all is true.
                Proceed = true;

                //Any out-of-range?
                DebugCriteriaAdd2 = false;
                // A position fails as soon as any mass's score is 1 or less.
                foreach (List<double> aOneEq in CombinedErrEquiv)
                {
                    if (aOneEq[i] <= 1)
                    {
                        Proceed = false;
                        break;
                    }
                }

                //Calculate slopes here //Slopes are not calculated for zero slope default, returns Proceed = true.
                if (Proceed == true & DEBUG_SlopeCheck_Window == true) //Test case.
                {
                    // Each mass's ratio window is scaled so it starts at 1 and fitted with a line;
                    // the fitted end over the fitted start is folded to at least 1. A fit rising
                    // from 1.0 to 1.2 gives 1.2, and one falling to 0.8 gives 1.25; either fails a
                    // threshold of 1.1. Clipped windows shorter than the width are not fitted.
                    for (int j = 0; j < ISDataEquiv.Count; j++)
                    {
                        RSDWindow aWindow = new RSDWindow(i, QS_WindowWidth, MinimumDataLength);
                        List<double> ISWindow = new List<double>();
                        for (int k = aWindow.Start; k <= aWindow.End; k++)
                        {
                            ISWindow.Add(ISDataEquiv[j][k]);
                        }

                        double ScalerValue = 1.0 / ISWindow[0];
                        for (int k = 0; k < ISWindow.Count; k++) { ISWindow[k] *= ScalerValue; }

                        if (ISWindow.Count >= QS_WindowWidth) //Break out just in case there are not enough counts, because it would throw a "DivideByZero" Exception.
                        {
                            LinearFitEquation LFE = LinearFit.FitToY(ISWindow.ToArray());
                            double LowPoint = LFE.Compute(0).Number;
                            double HighPoint = (LFE.Compute(ISWindow.Count - 1).Number / LowPoint);

                            if (HighPoint < 1) { HighPoint = 1.0 / HighPoint; } //Normalization

                            if (HighPoint > QS_WindowSlopeThreshold)
                            {
                                Proceed = false;
                                DebugCriteriaAdd2 = true;
                                break;
                            }
                        }
                    }
                }
                
                //If the criteria for continuation are met, shring the window on both sides.
                if (Proceed)
                {

                    // While a run is open, the start is held at the run's first point, so this
                    // compares the standard's counts across the whole run to the current window's
                    // end. A ratio outside [1/T, T] fails; for example, 1000 over 600 is 1.67,
                    // which fails T = 1.5.
                    RSDWindow CurrentWindow = new RSDWindow(i, QS_WindowWidth, MinimumDataLength);

                    int WindowStart = CurrentWindow.Start;
                    if (Archived) { WindowStart = AssessmentStart; }

                    int WindowEnd = CurrentWindow.End;

                    foreach (List<double> aTestList in MassDataEquiv)
                    {
                        double WindowStartValue = aTestList[WindowStart];
                        double WindowEndValue = aTestList[WindowEnd];

                        if ((WindowStartValue / WindowEndValue > QS_InternalChangeThreshold) |
                            (WindowStartValue / WindowEndValue < 1.0 / QS_InternalChangeThreshold))
                        {
                            Proceed = false;
                            break;
                        }
                    }

                }

                // The first trace mass supplies the sweep number and time for each row of the
                // sweep report. Each row then lists every mass's score, an empty column and the
                // verdict.
                long StartSweepStart = ActiveSignals[0][i].ProjectSweepNumber;
                
                double StartTimeStart = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(StartSweepStart);

                ReportText += i.ToString() + "," +
                    StartSweepStart.ToString() + "," +
                    StartTimeStart.ToString("0.000") + ",";

                foreach (List<double> Ln in CombinedErrEquiv)
                {
                    ReportText += Ln[i].ToString() + ",";
                }
                ReportText += "," + Proceed.ToString();

                // Will provide start point of each multi-sweep run.
                if (Archived == false & Proceed == true)
                {
                    // A run opens where a passing position follows a failing one, and it starts at
                    // the left edge of that position's window.
                    AssessmentStart = new RSDWindow(i, QS_WindowWidth, MinimumDataLength).Start;
                }

                // Because & binds tighter than |, a run closes when a pass turns into a fail, or
                // when the last position still passes.
                if (!Proceed & Archived == true | (Proceed & i >= MinimumDataLength - 1))
                {
                    RSDWindow TestRSD = new RSDWindow(i, QS_WindowWidth, MinimumDataLength);

                    // After a slope rejection, the run ends just before this position; otherwise
                    // it ends one short of this window's right edge. With width 7 at i = 20, the
                    // window is 17 to 23, so the run ends at 22. At the last position the window
                    // end is clipped to the last index, so the run stops one before it.
                    if (DebugCriteriaAdd2 == true)
                    {
                        AssessmentEnd = i - 1;
                    }
                    else
                    {
                        AssessmentEnd = TestRSD.End - 1;
                    }

                    //Simulate a Slope check over the interval just identified. Just because the window was >threshold.
                    bool DebugFoundSlopeProblem = false;

                    // The optional interval check fits the ratios over the whole closed run in the
                    // same way as the window check. A run that fails is dropped, while the scan
                    // still skips ahead past it.
                    if (DEBUG_SlopeCheck_Interval == true)
                    {
                        foreach (List<double> OneIntSet in ISDataEquiv)
                        {
                            List<double> IntervalIS = new List<double>();
                            for (int j = AssessmentStart; j <= AssessmentEnd; j++)
                            {
                                IntervalIS.Add(OneIntSet[j]);
                            }
                            double ScalerValue = 1.0 / IntervalIS[0];
                            for (int k = 0; k < IntervalIS.Count; k++) { IntervalIS[k] *= ScalerValue; }
                            if (IntervalIS.Count >= QS_WindowWidth) //Break out just in case there are not enough counts.
                            {
                                LinearFitEquation LFE = LinearFit.FitToY(IntervalIS.ToArray());
                                double LowPoint = LFE.Compute(0).Number;
                                double HighPoint = (LFE.Compute(IntervalIS.Count - 1).Number / LowPoint);
                                if (HighPoint < 1) { HighPoint = 1.0 / HighPoint; } //Normalization
                                if (HighPoint > QS_WindowSlopeThreshold)
                                {
                                    DebugFoundSlopeProblem = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!DebugFoundSlopeProblem)
                    {
                        Intervals.Add(new Interval(AssessmentStart, AssessmentEnd));
                    }


                    // Together with the loop's own increment, i advances by width − 1, so the next
                    // window's left edge lies past AssessmentEnd. For example, with width 7, a run
                    // ending at 22 from i = 20 resumes at 26, whose window starts at 23. Proceed
                    // stays false here, so the next run opens afresh.
                    i += QS_WindowWidth - 2;

                }

                ReportText += Environment.NewLine;
                
            }

            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                System.IO.File.WriteAllText(SweepBySweepReport, ReportText);
            }

            // Developed to ensure that "Interval" algorighm above doesn't overlap itself.
            for (int i = 1; i < Intervals.Count; i++)
            {
                // Runs are closed in increasing index order, so each interval must start after the
                // previous one ends; any overlap throws.
                Interval PrevInterval = Intervals[i - 1];
                if (Intervals[i].Start <= PrevInterval.End)
                {
                    throw new Exception("Programming Error: Intervals overlap.");
                }
            }

            SelectedIntervals = new List<TimePeriod>();

            List<TimePeriod> SpikeTPList = new List<TimePeriod>();
            //Pull all spikes into a time-period list.
            foreach (Spike aSpike in CombinedSpikeList)
            {
                // Each spike is widened to whole sweeps: from the start of the sweep found for its
                // first time to the end of the sweep found for its last time.
                long ABS = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(aSpike.OriginalSpikeData.MinimumTimepoint);
                double ABST = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(ABS);

                long ABE = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(aSpike.OriginalSpikeData.MaximumTimepoint);
                double ABET = WorkingProject.ProjectData.GetMaximumTimeAtProjectSweep(ABE);
                TimePeriod Spiketp = new TimePeriod(ABST, ABET);
                SpikeTPList.Add(Spiketp);
            }   
            foreach (Interval aInterval in Intervals)
            {
                // Interval bounds are indices into the first trace mass's data. Their sweeps give
                // the time span, from the start of the first sweep to the end of the last.
                long FIST = ActiveSignals[0][aInterval.Start].ProjectSweepNumber;
                long FIE = ActiveSignals[0][aInterval.End].ProjectSweepNumber;
                double FIStart = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(FIST);
                double FIEnd = WorkingProject.ProjectData.GetMaximumTimeAtProjectSweep(FIE);
                // Spike periods from every mass and standard are cut out of the span, and each
                // remaining piece becomes a separate result. A span fully covered by spikes adds
                // nothing.
                List<TimePeriod> Subtraction = TimePeriodInteractions.SubtractTimePeriods(new TimePeriod(FIStart, FIEnd), SpikeTPList);
                if(Subtraction.Count > 0)
                {
                    SelectedIntervals.AddRange(Subtraction);
                }
            }

            // Success returns an empty message, and SelectedIntervals may be empty if no run
            // qualified.
            ErrorMessage = "";
            return true;

        }

    }

    /// <summary>
    /// This is an inclusive index range into the aligned data series; both Start and End are read
    /// when converting to sweeps.
    /// </summary>
    class Interval
    {
        public int Start;
        public int End;
        public Interval(int _Start, int _End)
        {
            Start = _Start;
            End = _End;
        }
    }

    /// <summary>
    /// Start and End are inclusive, and callers loop from Start to End with &lt;=.
    /// </summary>
    class RSDWindow
    {
        public int Start;
        public int End;

        /// <summary>
        /// The window spans floor(Width/2) points on each side of Midpoint, with one fewer on the
        /// right when Width is even, and is clipped to [0, MaxLength-1]. For example, Midpoint 1,
        /// Width 7 and MaxLength 10 give 0 to 4.
        /// </summary>
        public RSDWindow(int Midpoint, int Width, int MaxLength)
        {
            int WindowStart = Midpoint - (int)Math.Floor(Width / 2.0);
            int WindowEnd = Midpoint + (int)Math.Floor(Width / 2.0);
            if (Width % 2 == 0) { WindowEnd--; }

            if (WindowStart < 0) { WindowStart = 0; }
            if (WindowEnd > MaxLength - 1) { WindowEnd = MaxLength - 1; }

            Start = WindowStart;
            End = WindowEnd;
        }

    }

    /// <summary>
    /// These column names must stay in the same order as the values FlatSignalReport.ToString
    /// writes; there are 21 of each.
    /// </summary>
    static class FlatSignalReportHeader
    {

        public static string HeaderLine()
        {

            string Line = "";

            Line += "ProjectSweepNumber,";
            Line += "LocalSweepNumber,";
            Line += "ProjectTime,";
            Line += "LocalTime,";
            Line += "Mass,";
            Line += "IS,";
            Line += "Mass_Counts,";
            Line += "IS_Counts,";
            Line += "Mass_IS_Ratio_Initial,";
            Line += "Mass_IS_Ratio_AfterCleanup,";
            Line += "Mass_TheoRSD,";
            Line += "IS_TheoRSD,";
            Line += "Mass_TheoRSD_for_RatioToIS,";
            Line += "IS_TheoRSD_for_RatioToIS,";
            Line += "WindowStart,";
            Line += "WindowEnd,";
            Line += "WindowSize,";
            Line += "Mass_Calc_RSD_For_RatioToIS,";
            Line += "Mass_RatioTheoCalc,";
            Line += "Factor,";
            Line += "Mass_RatioTheoAdjCalc";

            return Line;
        }

    }

    class FlatSignalReport
    {

        public long ProjectSweepNumber;
        public long LocalSweepNumber;
        public double ProjectTime;
        public double LocalTime;
        public Isotope Mass;
        public Isotope IS;
        public double Mass_Counts;
        public double IS_Counts;
        public double Mass_IS_Ratio_Initial;
        public double Mass_IS_Ratio_AfterCleanup;
        public double Mass_TheoRSD;
        public double IS_TheoRSD;
        public double Mass_TheoRSD_for_RatioToIS;
        public double IS_TheoRSD_for_RatioToIS;
        public int WindowStart;
        public int WindowEnd;
        public int WindowSize;
        public double Mass_Calc_RSD_For_RatioToIS;
        public double Mass_RatioTheoCalc;
        public double Factor;
        public double Mass_RatioTheoAdjCalc;

        /// <summary>
        /// Values are joined with commas, so doubles use the invariant culture to keep a point as
        /// the decimal separator and not split a field.
        /// </summary>
        public string ToString()
        {
            List<string> items = new List<string>();

            items.Add(ProjectSweepNumber.ToString());
            items.Add(LocalSweepNumber.ToString());
            items.Add(ProjectTime.ToString(CultureInfo.InvariantCulture));
            items.Add(LocalTime.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass.ToString());
            items.Add(IS.ToString());
            items.Add(Mass_Counts.ToString(CultureInfo.InvariantCulture));
            items.Add(IS_Counts.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass_IS_Ratio_Initial.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass_IS_Ratio_AfterCleanup.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass_TheoRSD.ToString(CultureInfo.InvariantCulture));
            items.Add(IS_TheoRSD.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass_TheoRSD_for_RatioToIS.ToString(CultureInfo.InvariantCulture));
            items.Add(IS_TheoRSD_for_RatioToIS.ToString(CultureInfo.InvariantCulture));
            items.Add(WindowStart.ToString());
            items.Add(WindowEnd.ToString());
            items.Add(WindowSize.ToString());
            items.Add(Mass_Calc_RSD_For_RatioToIS.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass_RatioTheoCalc.ToString(CultureInfo.InvariantCulture));
            items.Add(Factor.ToString(CultureInfo.InvariantCulture));
            items.Add(Mass_RatioTheoAdjCalc.ToString(CultureInfo.InvariantCulture));

            return String.Join(",", items.ToArray());
        }

    }

    /// <summary>
    /// Encapsulates helper functions designed to assist the user interface
    /// with using the FlatSignal algorithm.
    /// </summary>
    public class FlatSignalHelpers
    {

        /// <summary>
        /// Identifies the set of isotopes treated as major element masses.
        /// </summary>
        /// <param name="WorkingProject">The project.</param>
        /// <param name="aQS">The quant setup which contains the FlatSignal options.</param>
        public static List<Isotope> GetMajorElementMasses(Project WorkingProject, QuantSetup aQS)
        {
            List<Isotope> MajorElementMasses = new List<Isotope>();

            // Empty entries between commas are dropped, and each entry is parsed into an Isotope
            // that is kept only if it is valid.
            string[] IsotopeSet = aQS.QuantOptions.GetOption("FlatSignal.002.TargetMasses").StringValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < IsotopeSet.Length; i++)
            {
                Isotope NewMass = new Isotope();
                NewMass.FromString(IsotopeSet[i]);
                if (NewMass.IsValid()) { MajorElementMasses.Add(NewMass); }
            }

            // The loop runs backwards so RemoveAt does not shift entries not yet visited; masses
            // the project does not define are removed.
            for (int i = MajorElementMasses.Count - 1; i >= 0; i--)
            {
                if (!WorkingProject.ProjectData.IsMassDefined(MajorElementMasses[i]))
                {
                    MajorElementMasses.RemoveAt(i);
                }
            }

            return MajorElementMasses;
        }

        /// <summary>
        /// Identifies the set of isotopes treated as trace element masses.
        /// </summary>
        /// <param name="WorkingProject">The project.</param>
        /// <param name="aQS">A quant setup which contains the flat signal options.</param>
        public static List<Isotope> GetTraceElementMasses(Project WorkingProject, QuantSetup aQS)
        {

            List<Isotope> TraceElementMasses = new List<Isotope>();

            string[] IsotopeSet = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.TargetMasses").StringValue.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < IsotopeSet.Length; i++)
            {
                Isotope NewMass = new Isotope();
                NewMass.FromString(IsotopeSet[i]);
                if (NewMass.IsValid()) { TraceElementMasses.Add(NewMass); }
            }

            for (int i = TraceElementMasses.Count - 1; i >= 0; i--)
            {
                if (!WorkingProject.ProjectData.IsMassDefined(TraceElementMasses[i]))
                {
                    TraceElementMasses.RemoveAt(i);
                }
            }

            // If no listed trace mass survives, every project mass not in the major list is used
            // instead, matched with the list's Contains.
            if (TraceElementMasses.Count <= 0)
            {
                List<Isotope> MajorElements = GetMajorElementMasses(WorkingProject, aQS);
                foreach (Isotope mass in WorkingProject.ProjectData.ListOfMasses)
                {
                    if (!MajorElements.Contains(mass))
                    {
                        TraceElementMasses.Add(mass);
                    }
                }
            }

            // Masses whose internal standard is themselves are removed, since their ratio to the
            // standard would always be 1.
            for (int i = TraceElementMasses.Count - 1; i >= 0; i--)
            {
                Isotope ATest = TraceElementMasses[i];
                Isotope ISTest = aQS.GetInternalStandard(ATest);
                if (ATest.Equals(ISTest))
                {
                    TraceElementMasses.RemoveAt(i);
                }
            }

            return TraceElementMasses;

        }

    }
}
