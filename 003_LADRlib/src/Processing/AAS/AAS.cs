/*
 * Picks the sub-periods of a time period where every chosen trace mass, taken as a ratio to its
 * internal standard, is both stable and no noisier than a theoretical error model predicts, and
 * also handles the setup checks, option syncing and setup ordering around that search. FindAAS
 * copies each mass and internal standard over the period, removes spikes and cleans the copies,
 * then builds per-sweep ratio, error and window lists. A single pass over the sweeps opens and
 * closes intervals from those lists. The intervals are then mapped back to project times with
 * spike periods cut out. PerformStage1ValidityTest gates which setups
 * GetAvailableQSsInPriorityOrder returns, and CheckAASSettings rewrites dependent options through
 * EnforceIntervalTimeBasedOnSweeps.
 */
using LADRlib.Analysis;
using LADRlib.Data;
using LADRlib.Misc;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.Spikes;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LADRlib.Processing.AAS
{
    /// <summary>
    /// Methods for Analysis Interval Selection temporary class.
    /// </summary>
    public static class AAS
    {
        /// <summary>
        /// Finds all baselines from a time period
        /// </summary>
        /// <param name="WorkingProject">Project to work on.</param>
        /// <param name="aTP">The time period to use.</param>
        /// <param name="aQS">The QS being used for this processing.</param>
        /// <param name="ProjectOptions">Project options - used for spike filtering.</param>
        /// <returns></returns>
        public static bool FindAAS(Project WorkingProject, LADRlib.MathLib.TimePeriod aTP, QuantSetup aQS, LADRlib.Util.ModularOptions ProjectOptions, out List<LADRlib.MathLib.TimePeriod> SelectedIntervals, out string ErrorMessage)
        {
            //Debug Stuff.
            string debugFolder = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, LADRlib.Util.LADRlibPaths.MakeFilenameSafe(aQS.UniqueName + "_" + aTP.ToString("0.000")));
            // In development builds, per-run CSV files go into a folder named after the setup and
            // period; any old folder is removed first.
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                if (Directory.Exists(debugFolder))
                {
                    Directory.Delete(debugFolder, true);
                }
                // The pause and the retry loop give the delete time to settle, and keep trying to
                // create the folder until it shows as present.
                System.Threading.Thread.Sleep(100);

                while (!Directory.Exists(debugFolder))
                {
                    Directory.CreateDirectory(debugFolder);
                }
            }
            // Any early failure return leaves SelectedIntervals null, with the reason in
            // ErrorMessage.
            SelectedIntervals = null;

            #region "Fill in required parameters"

            List<LADRlib.Chem.Isotope> TraceElements = new List<LADRlib.Chem.Isotope>();
            // The option is a comma list; each trimmed name must equal an isotope's ToString in
            // the project, and the first match is taken.
            foreach(string traceElementName in aQS.QuantOptions.GetOption("AAS.001.TraceElements").StringValue.Split(','))
            {
                LADRlib.Chem.Isotope fnd = null;
                foreach(LADRlib.Chem.Isotope currIso in WorkingProject.ProjectData.ListOfMasses)
                {
                    if(currIso.ToString() == traceElementName.Trim())
                    {
                        fnd = currIso;
                        break;
                    }
                }

                // One unknown name ends the whole run rather than being skipped.
                if(fnd == null)
                {
                    ErrorMessage = "Trace mass \"" + traceElementName.ToString() + "\" not present in project. Masses must be entered using the same format as shown here in the software.";
                    return false;
                }
                TraceElements.Add(fnd);
            }
            if (TraceElements.Count <= 0)
            {
                ErrorMessage = "Must enter at least one mass for AAS to process.";
                return false;
            }

            // AASMinTime is in seconds; WindowSlopeThreshold is the fold change that the slope
            // checks below allow.
            double AASMinTime = aQS.QuantOptions.GetOption("AAS.001.MinimumInterval").DoubleValue;
            double WindowSlopeThreshold = aQS.QuantOptions.GetOption("AAS.001.WindowSlopeThreshold").DoubleValue;
            

            // These three values drive both CleanUpRawData_v2 and the theoretical error functions,
            // so they affect the signal and the model together.
            int NumCleanUpPasses = aQS.QuantOptions.GetOption("AAS.002.General.NumCleanUpPasses").IntegerValue;
            double MinimumSignalError = aQS.QuantOptions.GetOption("AAS.002.General.MinSignalError").DoubleValue;
            double CleanUpSignalThreshold = aQS.QuantOptions.GetOption("AAS.002.General.SignalCleanUpThreshold").DoubleValue;

            // The internal standard may change by at most this factor across a window or an open
            // interval (see the ratio test further down).
            double InternalStandardChangeThreshold = aQS.QuantOptions.GetOption("AAS.001.InternalStandardChangeThreshold").DoubleValue;
            #region Compute Mass/IS Ratio Theoretical RSD values
            int WindowSizeForRSD = aQS.QuantOptions.GetOption("AAS.001.WindowSizeForRSD").IntegerValue;
            // The window size is forced to be odd, so 10 becomes 9 while 9 stays 9.
            if (WindowSizeForRSD % 2 == 0)
            {
                //Ensure Odd Window Size.
                WindowSizeForRSD--;
            }

            //Theoretical Error parameters
            double MultiplierForTheoreticalRSD = aQS.QuantOptions.GetOption("AAS.001.TheorErrMultiplier").DoubleValue;
            //Based on the signal check caps, there should be a threshold where error no longer scales, and this RSD is used instead.
            double MaxCountRSD = aQS.QuantOptions.GetOption("AAS.001.AASThreshold").DoubleValue;
            //Use psychometric factor for theoretical rsd calculation. 
            double PsychometricFactor = aQS.QuantOptions.GetOption("AAS.001.PsychometricFactor").DoubleValue;
            // The adjustment multiplier is passed to both error functions, while MaxCountRSD and
            // PsychometricFactor go only to the trace-mass one.
            double MultiplierForTheoreticalRSD_AdjustedCalc = aQS.QuantOptions.GetOption("AAS.001.TheorErrMultiplierAdjustment").DoubleValue;

            #endregion

            #endregion


            //Precompute several Mass and Interim Standard Independets.
            #region Cache Process Data


            //Segment Data by the time period passed to us.
            var SweepTime1 = WorkingProject.ProjectData.GetMassDataList(TraceElements[0]).GetDataPoint(aTP.StartTime, DataPointSearch.ClosestNext);
            // The sweep bounds come only from the first trace mass: the first point at or after
            // the start and the last point at or before the end.
            var SweepTime2 = WorkingProject.ProjectData.GetMassDataList(TraceElements[0]).GetDataPoint(aTP.EndTime, DataPointSearch.ClosestPrev);
            long StartingSweep = SweepTime1.ProjectSweepNumber;
            long EndingSweep = SweepTime2.ProjectSweepNumber;
            // The period is widened to the full time span of the first and last sweeps, so all
            // clones below cover whole sweeps.
            double StartingTime = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(StartingSweep);
            double EndingTime = WorkingProject.ProjectData.GetMaximumTimeAtProjectSweep(EndingSweep);


            // Average sweep duration over the span: with 0 to 10 s over sweeps 100..109 it is
            // 10/10 = 1 s, so a 30 s minimum needs Ceiling(30/1) = 30 points, and a 0.4 s sweep
            // would need 75.
            double singleSweepTime = (EndingTime - StartingTime) / (EndingSweep - StartingSweep + 1);
            //Ceiling seems weird here: Example, Period.MinimumInterval.ValueAsDouble = 30.00 seconds and interval is 11sec, returns 3.0 (Should be 2.5, but requires another sweep)
            int MinimumDataPointQuantity = Convert.ToInt32(Math.Ceiling(AASMinTime / singleSweepTime));


            //Find Spikes, and the data segmented to the time windows requested by the user.
            List<LADRlib.Processing.Spikes.Spike> FoundSpikes = new List<Spikes.Spike>();
            // The lists below hold one entry per trace mass, in TraceElements order, and each
            // inner list is indexed by the sweep position in the analysed range.
            List<List<DataPoint>> DataInAnalysis_WithSpikes = new List<List<DataPoint>>();
            // Despite its name, each entry of this list is filled with that mass's
            // internal-standard counts.
            List<List<double>> Mass_and_IS_Ratio_List = new List<List<double>>();
            // Each entry of this list is filled with the mass-to-IS count ratios.
            List<List<double>> Mass_SignalToNoise_Ratio_List = new List<List<double>>();
            // Each entry holds, per sweep, the theoretical propagated error divided by the
            // measured RSD of the ratio window; values above 1 pass.
            List<List<double>> Mass_TheoreticalRSD_RatioToIS_clean_List = new List<List<double>>();

            #region Use Intermediate Parameters
            //Temp data holding variables, used interim in calculations
            //Intermediate holder for error calculations
            Dictionary<Chem.Isotope, DataList> ISCleanCache = new Dictionary<Chem.Isotope, DataList>();

            //Pre-compute what we can.
            foreach (Chem.Isotope AAS_Mass in TraceElements)
            {
                //Get the IS data
                Chem.Isotope IS = aQS.GetInternalStandard(AAS_Mass);
                // Every trace mass needs an internal standard from the setup, or the run fails.
                if (IS == null)
                {
                    ErrorMessage = "Unable to identify IS for mass " + AAS_Mass.ToString();
                    return false;
                }

                //Use the cached one if available.
                if (!ISCleanCache.ContainsKey(IS))
                {
                    // Each internal standard is copied, cleaned of spikes and cleaned up only
                    // once, even when several masses share it. Its spikes are recorded only once
                    // too.
                    DataList dl1 = WorkingProject.ProjectData.GetMassDataList(IS).Clone(StartingTime, EndingTime);
                    List<SpikeDebugRow> debugRows;
                    var spikes = SpikeProcessing.DetectSpikes_Level3_v1_Doubles(dl1, ProjectOptions, false, false, out debugRows);
                    foreach (var Spike in spikes)
                    {
                        SpikeProcessing.RemoveSpike(Spike, dl1);
                    }
                    FoundSpikes.AddRange(spikes);
                    // Spikes are removed before the cleanup passes, so the cleanup works on
                    // spike-free data.
                    CleanUpSignal.CleanUpRawData_v2(dl1, NumCleanUpPasses, CleanUpSignalThreshold, MinimumSignalError);
                    ISCleanCache[IS] = dl1;
                }

            }
            #endregion

            //Create the DataInAnalysis, Mass_and_IS_Ratio, and Mass_SignalToNoise_Ratio List<>
            foreach (Chem.Isotope AAS_Mass in TraceElements)
            {
                // Debug rows are added in the same order as Sweeps_in_Analysis, so the row at
                // index i matches the ratio at index i in the window loop.
                List<AASReport> AAS_debug_report = new List<AASReport>();
                //Get IS data
                Chem.Isotope IS = aQS.GetInternalStandard(AAS_Mass);
                // This lookup cannot miss, because the loop above filled the cache for every trace
                // mass's internal standard.
                DataList ISClean = ISCleanCache[IS];

                //Clone the raw data for the element of interest.
                DataList Mass = WorkingProject.ProjectData.GetMassDataList(AAS_Mass).Clone(StartingTime, EndingTime);
                List<SpikeDebugRow> debugRows;
                // The trace mass goes through the same spike removal and cleanup as its internal
                // standard, and its spikes are also cut out of the final periods.
                var spikes = SpikeProcessing.DetectSpikes_Level3_v1_Doubles(Mass, ProjectOptions, false, false, out debugRows);
                foreach (var Spike in spikes)
                {
                    SpikeProcessing.RemoveSpike(Spike, Mass);
                }
                FoundSpikes.AddRange(spikes);
                CleanUpSignal.CleanUpRawData_v2(Mass, NumCleanUpPasses, CleanUpSignalThreshold, MinimumSignalError);

                //Segment Data.
                List<DataPoint> Sweeps_in_Analysis = Mass.GetData(StartingTime, EndingTime);
                // A mass with fewer cleaned points than the minimum fails the whole call, not just
                // that mass.
                if (Sweeps_in_Analysis.Count < MinimumDataPointQuantity)
                {
                    ErrorMessage = "Insufficient datapoints for mass " + AAS_Mass.ToString() + " on interval: " + aTP.ToString();
                    return false;
                }

                DataInAnalysis_WithSpikes.Add(Sweeps_in_Analysis);

                //Intermedate Mass_IS_Ratio List
                List<double> Local_Mass_IS_Ratio = new List<double>();
                List<double> Local_Mass_Counts = new List<double>();
                List<double> Local_IS_Counts = new List<double>();
                List<double> Local_Mass_IS_TheorErrorProp = new List<double>();

                foreach (DataPoint dataPoint in Sweeps_in_Analysis)
                {
                    // The internal standard is interpolated at the trace point's own time, so each
                    // ratio pairs values from the same instant.
                    DataPoint IS_PointData = ISClean.GetDataPointByInterpolation(dataPoint.TimePoint);
                    double MassCounts = dataPoint.Counts.Number;
                    // Counts that are zero, negative, NaN or infinite become 1, which keeps the
                    // ratio and error finite; 0 mass counts over 500 IS counts gives a ratio of
                    // 0.002.
                    if (MassCounts <= 0 | double.IsNaN(MassCounts) | double.IsInfinity(MassCounts))
                    {
                        MassCounts = 1;
                    }
                    double ISCounts = IS_PointData.Counts.Number;
                    if (ISCounts <= 0 | double.IsNaN(ISCounts) | double.IsInfinity(ISCounts))
                    {
                        ISCounts = 1;
                    }

                    Local_Mass_Counts.Add(MassCounts);
                    Local_IS_Counts.Add(ISCounts);
                    Local_Mass_IS_Ratio.Add(MassCounts / ISCounts);

                    double TheoMassError = MathLib.UncertaintyModels.ErrF2(MassCounts, MinimumSignalError, MultiplierForTheoreticalRSD, MaxCountRSD, PsychometricFactor, MultiplierForTheoreticalRSD_AdjustedCalc);
                    double TheoISError = MathLib.UncertaintyModels.ErrF1(ISCounts, MinimumSignalError, MultiplierForTheoreticalRSD, MultiplierForTheoreticalRSD_AdjustedCalc);
                    // The two theoretical errors are added in quadrature: 0.03 and 0.04 combine to
                    // 0.05.
                    double TheoCombinedError_PropError = Math.Sqrt(Math.Pow(TheoMassError, 2) + Math.Pow(TheoISError, 2));

                    Local_Mass_IS_TheorErrorProp.Add(TheoCombinedError_PropError);
                    AASReport debugRow = new AASReport();
                    AAS_debug_report.Add(debugRow);
                    debugRow.Mass = AAS_Mass;
                    debugRow.IS = IS;
                    debugRow.ProjectSweepNumber = dataPoint.ProjectSweepNumber;
                    debugRow.LocalSweepNumber = dataPoint.SweepNumber;
                    // LocalTime is relative to the containing logbook sample, or -1 when the point
                    // lies in no sample.
                    var sample = WorkingProject.LogBookLedger.GetContainingSample(dataPoint.TimePoint);
                    if(sample != null)
                    {
                        debugRow.LocalTime = sample.GetSampleSpanRelativeTimepoint(dataPoint.TimePoint);
                    } else
                    {
                        debugRow.LocalTime = -1;
                    }
                    debugRow.ProjectTime = dataPoint.TimePoint;
                    debugRow.Mass_Counts = MassCounts;
                    debugRow.IS_Counts = ISCounts;
                    debugRow.Mass_IS_Ratio_Initial = MassCounts / ISCounts;
                    debugRow.Mass_TheoRSD = TheoMassError;
                    debugRow.IS_TheoRSD = TheoISError;
                    debugRow.Mass_TheoRSD_for_RatioToIS = TheoCombinedError_PropError;
                    debugRow.IS_TheoRSD_for_RatioToIS = -1;
                }


                // Internal-standard counts are stored here, and the IS change test reads them from
                // this list.
                Mass_and_IS_Ratio_List.Add(Local_IS_Counts);
                // The mass/IS ratios are stored here, and both slope tests read them from this
                // list.
                Mass_SignalToNoise_Ratio_List.Add(Local_Mass_IS_Ratio);


                //Intermediate Mass theoretical RsD list.
                List<double> Local_Mass_Theorical_RsD_clean = new List<double>(Local_Mass_IS_Ratio.Count);
                List<List<double>> LocalWindowsData = new List<List<double>>();

                // For each sweep, the RSD of the ratios in its RSDWindow is compared with the
                // theoretical error. A theoretical 0.05 against a measured 0.04 gives 1.25, which
                // passes the later test of greater than 1.
                for (int i = 0; i < Local_Mass_IS_Ratio.Count; i++)
                {
                    RSDWindow w = new RSDWindow(i, WindowSizeForRSD, Local_Mass_IS_Ratio.Count);
                    List<double> DataInWindow = new List<double>();
                    for (int j = w.Start; j <= w.End; j++)
                    {
                        DataInWindow.Add(Local_Mass_IS_Ratio[j]);
                    }
                    LocalWindowsData.Add(DataInWindow);
                    double valueOfInterest = MathLib.ValueStats.RSD(DataInWindow);
                    double valueOfInterest2 = Local_Mass_IS_TheorErrorProp[i] / valueOfInterest;
                    Local_Mass_Theorical_RsD_clean.Add(valueOfInterest2);
                    AAS_debug_report[i].Mass_IS_Ratio_AfterCleanup = Local_Mass_IS_Ratio[i];
                    AAS_debug_report[i].WindowStart = w.Start;
                    AAS_debug_report[i].WindowEnd = w.End;
                    AAS_debug_report[i].WindowSize = DataInWindow.Count;
                    AAS_debug_report[i].Mass_Calc_RSD_For_RatioToIS = valueOfInterest;
                    AAS_debug_report[i].Mass_RatioTheoCalc = valueOfInterest2;
                    AAS_debug_report[i].Factor = 0;
                    AAS_debug_report[i].Mass_RatioTheoAdjCalc = valueOfInterest2;
                }
                if(LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    // Each mass gets its own CSV file, with one row per sweep, in development
                    // builds.
                    string debugFilePath = Path.Combine(debugFolder, LADRlib.Util.LADRlibPaths.MakeFilenameSafe("debug_" + AAS_Mass.ToString() + ".csv"));
                    string debugContent = AASReportHeader.HeaderLine() + Environment.NewLine;
                    foreach (AASReport row in AAS_debug_report)
                    {
                        debugContent += row.ToString() + Environment.NewLine;
                    }
                    File.WriteAllText(debugFilePath, debugContent);
                }
                Mass_TheoreticalRSD_RatioToIS_clean_List.Add(Local_Mass_Theorical_RsD_clean);

            }

            #endregion

            #region Prepare for Interval finding

            //Determine the maximum time interval
            //Find minimum sweep
            List<int> QuantityOfPoints_List = new List<int>();
            // Scanning only to the shortest list keeps every index valid for every mass, because
            // masses can keep different point counts after cleanup.
            foreach (var tmp in Mass_TheoreticalRSD_RatioToIS_clean_List)
            {
                QuantityOfPoints_List.Add(tmp.Count);
            }
            int MinimumQuantityPoints = QuantityOfPoints_List.Min();


            //This variable controls if we are on baseline or off baseline.
            //We want to start off baseline, since we're looking for new baselines.
            bool LookingForValidInterval = false;

            //List of Baselines found. 
            List<Interval> ValidIntervals = new List<Interval>();

            //More tracking counters are needed to build our valid intervals.
            int LocalStart = 0;
            // LocalStart and EstimatedEnd are indexes into the per-sweep lists. LocalStart is set
            // when an interval opens, and EstimatedEnd is set when it closes.
            int EstimatedEnd = 0;

            // The sweep CSV is always built in memory but is written only in development builds.
            string debug = Path.Combine(debugFolder, LADRlib.Util.LADRlibPaths.MakeFilenameSafe("sweep_by_sweep.csv"));
            string contentToWrite = "Sweep by Sweep Interval Validity" + Environment.NewLine;

            // These two options turn the window slope test and the whole-interval slope test on or
            // off separately.
            bool windowSlopeCheck = aQS.QuantOptions.GetOption("AAS.001.DEBUG_SlopeCheck_Window").BooleanValue;
            bool intervalSlopeCheck = aQS.QuantOptions.GetOption("AAS.001.DEBUG_SlopeCheck_Interval").BooleanValue;
            bool navigateAwayDueToSlope = false;

            #endregion


            #region Look for Intervals

            //Now we are looking for intervals.
            for (int currentSweep = 0; currentSweep < MinimumQuantityPoints; currentSweep++)
            {
                //Remember whether the previous sweep was in a valid interval.
                bool weAreInValidInterval = LookingForValidInterval;

                //An interval is only valid if it is valid for every masses.
                LookingForValidInterval = true;

                // This flag records whether this sweep failed on slope, which moves the interval
                // end back to the previous sweep.
                navigateAwayDueToSlope = false;

                //Check our mass threshold
                foreach (List<double> _mass in Mass_TheoreticalRSD_RatioToIS_clean_List)
                {
                    // A sweep fails when, for any mass, the measured window RSD is at least the
                    // theoretical error, meaning the ratio is not above 1.
                    if (_mass[currentSweep] <= 1)
                    {
                        LookingForValidInterval = false;
                        break;
                    }
                }


                //Check our window slope.
                if (LookingForValidInterval && windowSlopeCheck) // Debug check 
                {
                    // Each mass's ratio window is scaled by its first value, fitted with a line,
                    // and the fitted end-to-start ratio is taken as a fold change of at least 1.
                    // For example, 1.0 rising to 1.3 gives 1.3, and 1.0 falling to 0.8 gives 1.25.
                    foreach (List<double> MassToCheck in Mass_SignalToNoise_Ratio_List)
                    {
                        //Find our window content.
                        RSDWindow w = new RSDWindow(currentSweep, WindowSizeForRSD, MinimumQuantityPoints);
                        List<double> ValuesInWindow = new List<double>();
                        for (int j = w.Start; j <= w.End; j++)
                        {
                            ValuesInWindow.Add(MassToCheck[j]);
                        }

                        //Normalizae and then create LinearFit. 
                        var normMul = 1 / ValuesInWindow[0];
                        for (int w_i = 0; w_i < ValuesInWindow.Count; w_i++)
                        {
                            ValuesInWindow[w_i] *= normMul;
                        }

                        // Windows shorter than WindowSizeForRSD skip the fit, so they cannot fail
                        // on slope.
                        if (ValuesInWindow.Count >= WindowSizeForRSD)
                        {
                            MathLib.LinearFitEquation lfe = MathLib.LinearFit.FitToY(ValuesInWindow.ToArray());

                            var yStart = lfe.Compute(0).Number;
                            var yEnd = lfe.Compute(ValuesInWindow.Count - 1).Number / yStart;
                            if (yEnd < 1)
                            {
                                yEnd = 1 / yEnd;
                            }

                            // A fold change above the threshold ends validity for this sweep, for
                            // example 1.3 against a threshold of 1.2.
                            if (yEnd > WindowSlopeThreshold)
                            {
                                LookingForValidInterval = false;
                                navigateAwayDueToSlope = true;
                                break;
                            }
                        }


                    }
                }
                // The internal-standard test compares the first and last values of the window.
                // Inside an open interval it compares from the interval start instead, which
                // bounds drift across the whole interval.
                if (LookingForValidInterval)
                {
                    //Window Tests Passed
                    //Now window much not differ from the last stored value. 
                    RSDWindow w = new RSDWindow(currentSweep, WindowSizeForRSD, MinimumQuantityPoints);

                    int index1 = w.Start;
                    if (weAreInValidInterval)
                    {
                        //Use the start for this test if we are on interval.
                        //LocalStart wouldnt be correct due to +1's and -1's in the algo.
                        index1 = LocalStart;
                    }
                    int index2 = w.End;

                    foreach (List<double> val in Mass_and_IS_Ratio_List)
                    {
                        double v1 = val[index1];
                        double v2 = val[index2];

                        // The IS start-to-end ratio must lie within [1/T, T]. With T = 1.5, 100
                        // against 60 gives 1.67, which fails.
                        if (v1 / v2 > InternalStandardChangeThreshold | v1 / v2 < 1.0 / InternalStandardChangeThreshold)
                        {
                            LookingForValidInterval = false;
                            break;
                        }
                    }
                }

                //Test here for validity and assign final True/False Value
                long ProjectSweepNumber = DataInAnalysis_WithSpikes[0][currentSweep].ProjectSweepNumber;

                // Rows in the sweep CSV list the local index, project sweep, time, each mass's
                // ratio value and the final validity.
                double Time = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(ProjectSweepNumber);

                contentToWrite += currentSweep.ToString() + "," + ProjectSweepNumber.ToString() + "," + Time.ToString("0.000") + ",";

                foreach (List<double> v in Mass_TheoreticalRSD_RatioToIS_clean_List)
                {
                    contentToWrite += v[currentSweep].ToString() + ",";
                }
                contentToWrite += "," + LookingForValidInterval.ToString();

                // A new interval starts at the window start of its first valid sweep, so the
                // leading half-window is included.
                if (LookingForValidInterval && !weAreInValidInterval)
                {
                    //Set StartIndex if we want to eliminate parts of the window people don't like.
                    //Window parts becomes valid when it's part of a good window
                    LocalStart = new RSDWindow(currentSweep, WindowSizeForRSD, MinimumQuantityPoints).Start;
                }

                // An interval closes when validity is lost after a valid sweep, or when data runs
                // out while the sweep is still valid.
                if ((!LookingForValidInterval && weAreInValidInterval) || (LookingForValidInterval && currentSweep >= MinimumQuantityPoints - 1))
                {
                    //Interval has definitely concluded at this point.
                    RSDWindow w2 = new RSDWindow(currentSweep, WindowSizeForRSD, MinimumQuantityPoints);

                    // If the interval closes on slope, it ends one sweep before the current one;
                    // otherwise it ends one before the current window's end.
                    if (navigateAwayDueToSlope)
                    {
                        EstimatedEnd = currentSweep - 1;
                    }
                    else
                    {
                        EstimatedEnd = w2.End - 1;
                    }

                    //Do Slope test 
                    bool slopeTestFailed = false;
                    
                    // The whole interval gets the same normalised fold-change test; a failure
                    // drops the interval but still moves the scan on.
                    if (intervalSlopeCheck)
                    {
                        foreach (List<double> MassToCheck in Mass_SignalToNoise_Ratio_List)
                        {
                            List<double> ValuesInWindow = new List<double>();
                            for (int i = LocalStart; i <= EstimatedEnd; i++)
                            {
                                ValuesInWindow.Add(MassToCheck[i]);
                            }

                            //Normalizae and then create LinearFit. 
                            var normMul = 1 / ValuesInWindow[0];
                            for (int w_i = 0; w_i < ValuesInWindow.Count; w_i++)
                            {
                                ValuesInWindow[w_i] *= normMul;
                            }

                            // Intervals shorter than the window are not fitted, so they are kept.
                            if (ValuesInWindow.Count >= WindowSizeForRSD)
                            {
                                MathLib.LinearFitEquation lfe = MathLib.LinearFit.FitToY(ValuesInWindow.ToArray());

                                var yStart = lfe.Compute(0).Number;
                                var yEnd = lfe.Compute(ValuesInWindow.Count - 1).Number / yStart;
                                if (yEnd < 1)
                                {
                                    yEnd = 1 / yEnd;
                                }

                                if (yEnd > WindowSlopeThreshold)
                                {
                                    slopeTestFailed = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!slopeTestFailed)
                    {
                        ValidIntervals.Add(new Interval(LocalStart, EstimatedEnd));
                    }

                    // Together with the loop increment, this moves the next checked sweep
                    // WindowSizeForRSD - 1 ahead; a window of 9 goes from sweep 40 to 48.
                    currentSweep += WindowSizeForRSD - 2; //because we add one to this on the loop, and again on each loop, so we are currentSweep += WindowSizeForRSD
                }

                //Closing Debug File
                contentToWrite += Environment.NewLine;
            }
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                File.WriteAllText(debug, contentToWrite);
            }

            // The intervals must come in increasing order and must not share sweeps; otherwise the
            // method throws instead of returning.
            for (int i = 1; i < ValidIntervals.Count; i++)
            {
                Interval lastInterval = ValidIntervals[i - 1];
                if (ValidIntervals[i].Start <= lastInterval.End)
                {
                    throw new Exception("Programming Error: Intervals overlap.");
                }
            }

            SelectedIntervals = new List<MathLib.TimePeriod>();
            List<MathLib.TimePeriod> foundSpikes_TPs = new List<MathLib.TimePeriod>();
            // Each spike's time range is widened to the whole sweeps around it. Spikes found on
            // several masses or standards each appear here.
            foreach (var spike in FoundSpikes)
            {
                long minProjSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(spike.OriginalSpikeData.MinimumTimepoint);
                double minTime = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(minProjSweep);
                long maxProjSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(spike.OriginalSpikeData.MaximumTimepoint);
                double maxTime = WorkingProject.ProjectData.GetMaximumTimeAtProjectSweep(maxProjSweep);
                foundSpikes_TPs.Add(new MathLib.TimePeriod(minTime, maxTime));
            }
            foreach (Interval currInterval in ValidIntervals)
            {
                // Interval indexes are turned into project sweeps through the first mass's data,
                // and then into the full time span of those sweeps.
                long minProjSweep = DataInAnalysis_WithSpikes[0][currInterval.Start].ProjectSweepNumber;
                long maxProjSweep = DataInAnalysis_WithSpikes[0][currInterval.End].ProjectSweepNumber;
                double minTime = WorkingProject.ProjectData.GetMinimumTimeAtProjectSweep(minProjSweep);
                double maxTime = WorkingProject.ProjectData.GetMaximumTimeAtProjectSweep(maxProjSweep);
                // Spike periods are cut out of each interval, which can split one interval into
                // several periods or remove it completely.
                List<MathLib.TimePeriod> tpPieces = MathLib.TimePeriodInteractions.SubtractTimePeriods(
                    new MathLib.TimePeriod(minTime, maxTime), foundSpikes_TPs);

                if (tpPieces.Count > 0)
                {
                    SelectedIntervals.AddRange(tpPieces);
                }
            }

            #endregion
            // On success ErrorMessage is empty, and SelectedIntervals can still be empty.
            ErrorMessage = "";


            return true;
        }
        /// <summary>
        /// Gets the background colors for the QuantSetup list box in the AASOptionsTestAndTuneForm.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <returns></returns>
        public static Dictionary<string, Colour> GetAASQSLegend(Project WorkingProject)
        {
            // Maps setup names to palette colours, with the first palette entry kept for the empty
            // name.
            Dictionary<string, Colour> colGrades = new Dictionary<string, Colour>();

            //Default Color is white for no grade.
            int colAnnounce = 0;
            colGrades[""] = new Colour(ColourHelper.indexcolors[colAnnounce]);
            colAnnounce++;

            //Create a color scheme for the qsetups
            List<string> uniqueNames = WorkingProject.QuantificationSetups.GetUniqueNameList();
            //Wherever possible, make sure same qs names get assigned to the same color between files.
            uniqueNames.Sort();
            for (int i = 0; i < uniqueNames.Count; i++)
            {
                string element = uniqueNames[i];
                Colour col = new Colour(ColourHelper.indexcolors[colAnnounce]);
                colAnnounce++;
                colGrades[element] = col;
            }
            return colGrades;
        }

        /// <summary>
        /// Gets the available AAS QSs in luminosity priority order. Make sure they pass their check tests first. From our luminosity of choice.
        /// </summary>
        /// <returns>A list of qsNames in priority order.</returns>
        public static List<string> GetAvailableQSsInPriorityOrder(Project WorkingProject)
        {
            List<Tuple<int, string>> qsPriorities = new List<Tuple<int, string>>();
            foreach (QuantSetup qs in WorkingProject.QuantificationSetups.QuantSetups)
            {
                // Setups with the option turned off are skipped before the validity test is run.
                if (!qs.QuantOptions.GetOption("AAS.002.General.Enabled").BooleanValue) { continue; }
                Chem.Isotope aInternalStandard;
                List<Chem.Isotope> AASMasses;
                string AASValidityErrorMessage;
                // The internal standard and masses returned by the test are discarded here; only
                // whether it passed is used.
                bool validity = PerformStage1ValidityTest(WorkingProject, qs, out aInternalStandard, out AASMasses, out AASValidityErrorMessage);
                if (validity)
                {
                    qsPriorities.Add(new Tuple<int, string>(
                        qs.QuantOptions.GetOption("AAS.002.General.Priority").IntegerValue,
                        qs.UniqueName));
                }
            }
            //Priorities sorted in descending order with name secondary sort
            qsPriorities.Sort(delegate (Tuple<int, string> firstObj, Tuple<int, string> secondObj)
            {
                Tuple<int, string> first = firstObj;
                Tuple<int, string> second = secondObj;
                // The sort puts higher priority first and breaks ties by ascending name, so (5,B),
                // (5,A), (2,C) becomes A, B, C.
                if (first.Item1 != second.Item1) { return -1 * first.Item1.CompareTo(second.Item1); }
                return first.Item2.CompareTo(second.Item2);
            });
            List<string> qsNames = new List<string>();
            foreach (var item in qsPriorities)
            {
                qsNames.Add(item.Item2);
            }
            return qsNames;
        }

        public enum AASTestType
        {
            MajorElements,
            Composition,
            TraceElements,
        }

        /// <summary>
        /// Tests to see if the chosen QS is legit and returns the Isotopes used as a part of AAS.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aQS"></param>
        /// <param name="IS"></param>
        /// <param name="AASMasses"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns>True if the chosen QS is legit</returns>
        public static bool PerformStage1ValidityTest(Project WorkingProject, QuantSetup aQS, out Chem.Isotope IS, out List<Chem.Isotope> AASMasses, out string ErrorMessage)
        {
            #region Set the appropriate AASMasses

            // Get the AASMajorElements (the masses)
            AASMasses = AASHelpers.GetMajorElementMasses(WorkingProject, aQS);
            #endregion

            // The internal standard stays null when the setup has no major-element masses; that
            // case then fails the count check below.
            IS = null;
            //Check to see the majorElements have the same IS
            if (AASMasses.Count > 0)
            {
                IS = aQS.GetInternalStandard(AASMasses[0]);
                if (IS == null)
                {
                    ErrorMessage = "Unable to identify IS for mass " + AASMasses[0].ToString();
                    return false;
                }
                // All major-element masses must share the internal standard of the first mass.
                foreach (Chem.Isotope test in AASMasses)
                {
                    if (!(IS.Equals(aQS.GetInternalStandard(test))))
                    {
                        ErrorMessage = "The IS assigned to each of the major element masses must be the same.";
                        return false;
                    }
                }
            }
            #region Test for Trace Elements
            // Any major-element mass that is itself the internal standard is removed, looping
            // backwards so that removals do not shift the indexes still to be read.
            for (int i = AASMasses.Count - 1; i >= 0; i--)
            {
                if (AASMasses[i].Equals(IS))
                {
                    AASMasses.RemoveAt(i);
                }
            }
            if (AASMasses.Count < 1)
            {
                ErrorMessage = "Unable to process Auto Analysis Selection. At least 1 major element mass, not including the IS, is required.";
                return false;
            }
            #endregion
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Checks the AAS settings for legitness.
        /// </summary>
        /// <param name="WorkingProject">The working project.</param>
        /// <param name="WorkingQS">The working qs.</param>
        /// <returns></returns>
        public static bool CheckAASSettings(Project WorkingProject, QuantSetup WorkingQS)
        {
            // If project is not loaded, return
            if (WorkingProject == null) { return false; }
            // If working QS is not loaded, return
            if (WorkingQS == null) { return false; }

            // This flag reports whether any option was rewritten, so the caller knows the settings
            // changed.
            bool SettingsChanged = false;

            #region Make sure the Minimum Interval DPs is the same between both the AASTraceElement and AASMajorElement.
            // The trace-element minimum point count is always made equal to the major-signal
            // value, not the other way round.
            if (WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.MinimumIntervalDataPoints").IntegerValue !=
                WorkingQS.QuantOptions.GetOption("AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints").IntegerValue)
            {
                WorkingQS.QuantOptions.GetOption("AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints").Set(WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.MinimumIntervalDataPoints").IntegerValue);
                SettingsChanged = true;
            }
            #endregion

            #region Make sure the Minimum Interval Sweeps changes calculate the Minimum Interval Time based on multiples of the average sweep time.
            // Using |= makes all four updates run, even after one of them has already reported a
            // change.
            SettingsChanged |= EnforceIntervalTimeBasedOnSweeps(WorkingProject, WorkingQS, "AAS.002.MajSignals.MinimumIntervalDataPoints", "AAS.002.MajSignals.MinimumIntervalTime");
            SettingsChanged |= EnforceIntervalTimeBasedOnSweeps(WorkingProject, WorkingQS, "AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints", "AAS.002.TraceElements.MinTimeperiodToWorkOnDuration");
            SettingsChanged |= EnforceIntervalTimeBasedOnSweeps(WorkingProject, WorkingQS, "AAS.002.TraceElements.MinInclusionDataPoints", "AAS.002.TraceElements.MinInclusionDuration");
            SettingsChanged |= EnforceIntervalTimeBasedOnSweeps(WorkingProject, WorkingQS, "AAS.002.TraceElements.MinCleanSignalDataPoints", "AAS.002.TraceElements.MinCleanSignalDuration");
            #endregion

            #region Configure the RMs For Tuning option, if not set. 
            //Not valid RMsForTuning
            if (string.IsNullOrEmpty(WorkingQS.QuantOptions.GetOption("AAS.002.General.RMsForTuning").StringValue))
            {
                //Identify RM files
                //Set RmsForTuning
                List<string> MatchingQs = TestAndTuneAAS.IdentifyRMsForMajorElementTuning(WorkingProject, WorkingQS, out List<Tuple<string, string>> ArraysToTest);
                // The tuning reference list is filled only when it is empty, as a comma-joined
                // list of the identified names.
                WorkingQS.QuantOptions.GetOption("AAS.002.General.RMsForTuning").SetFromString(string.Join(",", MatchingQs.ToArray()));
            }
            #endregion

            return SettingsChanged;

        }
        /// <summary>
        /// Enforces the interval option when based on timeFrom Sweeps
        /// </summary>
        /// <param name="FormProject">The form project.</param>
        /// <param name="CurrentQS">The current qs.</param>
        /// <param name="NumSweepsOptionName">Name of the number sweeps option.</param>
        /// <param name="TimeOptionName">Name of the time option.</param>
        /// <returns></returns>
        private static bool EnforceIntervalTimeBasedOnSweeps(Project FormProject, QuantSetup CurrentQS, string NumSweepsOptionName, string TimeOptionName)
        {
            // If project is not loaded, return
            if (FormProject == null) { return false; }
            // If working QS is not loaded, return
            if (CurrentQS == null) { return false; }

            // The average sweep time comes from the project data, using the data file break
            // points.
            double averageSweepTime = FormProject.ProjectData.GetAverageSweepTime(FormProject.GetDataFileBreakPoints());
            int sweeps = CurrentQS.QuantOptions.GetOption(NumSweepsOptionName).IntegerValue;
            // n sweeps span n - 1 gaps, so 11 sweeps at 0.5 s gives 5.0 s.
            double calculatedTime = averageSweepTime * (sweeps - 1);
            // The values are compared exactly, and the time option is rewritten whenever it
            // differs from the computed value by any amount.
            if (CurrentQS.QuantOptions.GetOption(TimeOptionName).DoubleValue != calculatedTime)
            {
                CurrentQS.QuantOptions.GetOption(TimeOptionName).Set(calculatedTime);
                return true;
            }
            return false;
        }
    }
}
