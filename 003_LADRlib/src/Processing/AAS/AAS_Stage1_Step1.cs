using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Processing.CleanUp;
using LADRlib.Analysis;
using static LADRlib.MathLib.UncertaintyModels;
using LADRlib.Processing.SignalDropOff;

namespace LADRlib.Processing.AAS
{
    /// <summary>
    /// Auto-Analysis-Selection (AAS) Stage-1 -- Step 1
    /// </summary>
    public static class AAS_Stage1_Step1
    {
        /// <summary>
        /// Builds the working data once for the period aTP and then narrows aTP down to
        /// sub-intervals, one mass at a time. It loads and cleans internal-standard (IS) data and
        /// per-mass ratio data, smooths them in one of two styles, and sets sub-detection points to
        /// NaN. It then fits a downhole dropoff model and passes the intervals through each mass in
        /// turn. It returns false with a message on failure, and true on success even when no
        /// interval survives.
        /// </summary>
        public static bool RunAAS_Stage1_Step1(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, out List<TimePeriod> SelectedIntervals, out string ErrorMessage)
        {
            // Both checks use the non-short-circuit '|', so both are evaluated; a missing Project
            // or QS throws rather than returning false.
            if (WorkingProject is null | aQS is null)
                throw new Exception("Routine requires Project and QS.");

            AAS.CheckAASSettings(WorkingProject, aQS);

            // Both out parameters are assigned here so that every early 'return false' below
            // leaves an empty list and a message.
            SelectedIntervals = new List<TimePeriod>();
            ErrorMessage = "";

            Isotope InternalStandard; List<Isotope> aMasses;
            // Supplies the internal standard and the masses to assess; if it fails, its message is
            // returned unchanged.
            if (!AAS.PerformStage1ValidityTest(WorkingProject, aQS, out InternalStandard, out aMasses, out ErrorMessage))
                return false;

            // The v0 option sets clean the raw series; the v2 sets build the smoothed series, and
            // are used only when the smoothing style is "CleanUp".
            CleanUpRawSignalOptions AltRawDataCleanUpOptions = WorkingProject.GetDefaultRawDataCleanUpOptions(RawDataCleanUpVersion.v0, aQS);
            CleanUpRawSignalOptions RawDataCleanUpOptions = WorkingProject.GetDefaultRawDataCleanUpOptions(RawDataCleanUpVersion.v2, aQS);
            CleanUpRatioOptions AltRatioCleanUpOptions = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v0, RawDataCleanUpVersion.v0, RatioCleanUpVersion.None, aQS);
            CleanUpRatioOptions RatioCleanUpOptions = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v2, RawDataCleanUpVersion.v2, RatioCleanUpVersion.v2, aQS);

            AASTempData StageData = new AASTempData();
            // A clone of the project's IS mass data for aTP's time range; the v0 clean-up is
            // applied to that clone.
            StageData.ISData = WorkingProject.ProjectData.GetMassDataList(InternalStandard, aTP.StartTime, aTP.EndTime).Clone();
            WorkingProject.CleanUpRawData(StageData.ISData, AltRawDataCleanUpOptions);

            // With "CleanUp" smoothing, the smoothed IS series is a second copy of the v0-cleaned
            // data, cleaned again with the v2 options.
            if (aQS.QuantOptions.GetOption("AAS.002.MajSignals.SmoothingStyle").StringValue == "CleanUp")
            {
                StageData.SmoothedISData = StageData.ISData.Clone();
                WorkingProject.CleanUpRawData(StageData.SmoothedISData, RawDataCleanUpOptions);
            }

            foreach (Isotope aMass in aMasses)
            {
                // Ratio data of this mass against the IS over aTP; a null result means failure,
                // and the callee's message is prefixed.
                StageData.RatioData[aMass] = AASProcessing.GetRatioData(WorkingProject, aQS, aMass, InternalStandard, aTP, AltRatioCleanUpOptions, out ErrorMessage);
                if (StageData.RatioData[aMass] is null)
                {
                    ErrorMessage = "Unable to get ratio data. " + ErrorMessage;
                    return false;
                }

                // The smoothed ratio series is fetched separately with the v2 ratio options
                // instead of being derived from the raw ratios.
                if (aQS.QuantOptions.GetOption("AAS.002.MajSignals.SmoothingStyle").StringValue == "CleanUp")
                {
                    StageData.SmoothedRatioData[aMass] = AASProcessing.GetRatioData(WorkingProject, aQS, aMass, InternalStandard, aTP, RatioCleanUpOptions, out ErrorMessage);
                    if (StageData.SmoothedRatioData[aMass] is null)
                    {
                        ErrorMessage = "Unable to get ratio data. " + ErrorMessage;
                        return false;
                    }
                }
            }

            // Time-based median smoothing runs once, after all raw series are loaded, and needs
            // aTP to be longer than the smoothing constant; for example, a 2.0 s constant with a
            // 1.5 s period returns false with "must be longer than 2.0s".
            if (aQS.QuantOptions.GetOption("AAS.002.MajSignals.SmoothingStyle").StringValue == "TimeBasedMedian")
            {
                double SmoothingTime = aQS.QuantOptions.GetOption("AAS.002.MajSignals.SmoothingTimeConstant").DoubleValue;
                if (aTP.TotalTimeSpan < SmoothingTime)
                {
                    ErrorMessage = "Original time period must be longer than " + SmoothingTime.ToString("F1") + "s";
                    return false;
                }
                StageData.SmoothData(SmoothingTime);
            }

            // The filtering and every later loop index the smoothed IS and ratio series for every
            // mass, so the structure is checked first.
            if (!StageData.IsValid())
            {
                ErrorMessage = "Invalid data structure produced for Auto Analysis Selection routine.";
                return false;
            }

            // Points below detection become NaN rather than being dropped, so raw and smoothed
            // series can still be read with the same index later.
            WorkingProject.FilterDataBelowDetection(StageData.ISData, Project.DataFilterAction.NaN);
            WorkingProject.FilterDataBelowDetection(StageData.SmoothedISData, Project.DataFilterAction.NaN);
            foreach (Isotope aMass in aMasses)
            {
                WorkingProject.FilterDataBelowDetection(StageData.RatioData[aMass], aMass, InternalStandard, Project.DataFilterAction.NaN);
                WorkingProject.FilterDataBelowDetection(StageData.SmoothedRatioData[aMass], aMass, InternalStandard, Project.DataFilterAction.NaN);
            }

            List<double> Times = new List<double>();
            List<double> CountRates = new List<double>();
            // The dropoff fit uses only smoothed IS points whose counts are still valid, so the
            // NaN points set above are left out.
            for (int StageIndex = 0; StageIndex < StageData.SmoothedISData.Count; StageIndex++)
                if (StageData.SmoothedISData.MassData[StageIndex].Counts.IsValid())
                {
                    Times.Add(StageData.SmoothedISData.MassData[StageIndex].TimePoint);
                    CountRates.Add(StageData.SmoothedISData.MassData[StageIndex].GetCPSdbl());
                }

            // The correction may be null; the IS branch of the v2 method checks for that before
            // evaluating it.
            StageData.DownholeDropoffCorrection = SignalDropOff_v1.GenerateSignalDropoffCorrection(Times, CountRates);

            // Starts from the whole period, and each mass replaces the list with the sub-intervals
            // it accepts inside the previous ones. The callee reads the old list through its input
            // parameter while filling a new output list.
            SelectedIntervals = new List<TimePeriod>() { aTP };
            foreach (Isotope aMass in aMasses)
            {
                if (!ProcessAAS_Stage1_Step1(StageData, aQS, aMass, InternalStandard, SelectedIntervals,
                    out SelectedIntervals, out ErrorMessage))
                    return false;
                // Once no interval is left, later masses cannot add any, so the method returns
                // success with an empty list.
                if (SelectedIntervals.Count <= 0)
                    return true;
            }

            // Passing the IS as the mass and null as the IS selects the IS-signal branch of the v2
            // method.
            if (aQS.QuantOptions.GetOption("AAS.002.MajSignals.AssessInternalStandardSignal").BooleanValue)
            {
                if (!ProcessAAS_Stage1_Step1(StageData, aQS, InternalStandard, null, SelectedIntervals,
                    out SelectedIntervals, out ErrorMessage))
                    return false;
                if (SelectedIntervals.Count <= 0)
                    return true;
            }

            // The loop runs backwards so that RemoveAt does not shift elements that are still to
            // be checked.
            for (int TIndex = SelectedIntervals.Count - 1; TIndex >= 0; TIndex--)
                if (SelectedIntervals[TIndex].TotalTimeSpan == 0)
                    SelectedIntervals.RemoveAt(TIndex);

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Runs the v2 method on each working period and joins their results in order. A failure on
        /// any period aborts with that period's message, and periods yielding nothing add nothing.
        /// </summary>
        private static bool ProcessAAS_Stage1_Step1(AASTempData WorkingData, QuantSetup aQS, Isotope aMass, Isotope IS,
            List<TimePeriod> WorkingTPs, out List<TimePeriod> SelectedIntervals, out string ErrorMessage)
        {
            SelectedIntervals = new List<TimePeriod>();

            foreach (TimePeriod WorkingTP in WorkingTPs)
            {
                if (!ProcessAAS_Stage1_Step1_v2(WorkingData, aQS, aMass, IS, WorkingTP,
                    out List<TimePeriod> StagedIntervals, out ErrorMessage))
                    return false;
                if (StagedIntervals.Count > 0)
                    SelectedIntervals.AddRange(StagedIntervals);
            }

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Tests one working period against one signal: the IS count rate when IS is null,
        /// otherwise the ratio of aMass to IS. It collects raw and smoothed values with percent
        /// uncertainties for points inside the period and hands them to AASProcessing.Stage1. Too
        /// short a period or too few points gives success with no intervals.
        /// </summary>
        private static bool ProcessAAS_Stage1_Step1_v2(AASTempData WorkingData, QuantSetup aQS, Isotope aMass, Isotope IS, TimePeriod WorkingTP,
            out List<TimePeriod> SelectedIntervals, out string ErrorMessage)
        {
            bool OutputCSV = false;

            List<double> RawTimes = new List<double>();
            List<double> RawCPSs = new List<double>();
            List<double> RawPER = new List<double>();
            List<double> NormTimes = new List<double>();
            List<double> NormCPSs = new List<double>();
            List<double> DtDropOffs = new List<double>();
            List<double> DtSmoothCPS = new List<double>();
            List<double> DtNormPER = new List<double>();

            // All thresholds come from the QuantSetup options; the two noise multipliers are
            // chosen by branch below.
            double MinTPDuration = aQS.QuantOptions.GetOption("AAS.002.MajSignals.MinimumIntervalTime").DoubleValue;
            int MinTPDataPoints = aQS.QuantOptions.GetOption("AAS.002.MajSignals.MinimumIntervalDataPoints").IntegerValue;
            double INSTDNoise = aQS.QuantOptions.GetOption("AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier").DoubleValue;
            double MRATIONoise = aQS.QuantOptions.GetOption("AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier").DoubleValue;
            double CC_MergeThreshold = aQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").DoubleValue;
            double MinPermittedCounts = aQS.QuantOptions.GetOption("AAS.002.General.MinSignalError").DoubleValue;

            SelectedIntervals = new List<TimePeriod>();
            // A period shorter than the minimum duration is skipped as a success with an empty
            // list, not as an error.
            if (WorkingTP.TotalTimeSpan < MinTPDuration)
            {
                ErrorMessage = "";
                return true;
            }

            if (IS == null)
            {
                List<double> iTimes = new List<double>();
                List<double> RawCountRates = new List<double>();
                List<double> SmoothedCountRates = new List<double>();
                List<double> RawCountRateErrors = new List<double>();
                List<double> SmoothedCountRatePers = new List<double>();

                // Points are taken from the raw IS series by time, and the smoothed series is read
                // at the same index.
                for (int StageIndex = 0; StageIndex < WorkingData.ISData.Count; StageIndex++)
                    if (WorkingTP.Contains(WorkingData.ISData.MassData[StageIndex].TimePoint))
                    {
                        iTimes.Add(WorkingData.ISData.MassData[StageIndex].TimePoint);
                        RawCountRates.Add(WorkingData.ISData.MassData[StageIndex].GetCPSdbl());
                        SmoothedCountRates.Add(WorkingData.SmoothedISData.MassData[StageIndex].GetCPSdbl());
                        // Percent Poisson uncertainty of the point's counts, with the
                        // General.MinSignalError setting passed as MinPermittedCounts.
                        double RawError = IncludingZero.PoissonPercentFiltered(WorkingData.ISData.MassData[StageIndex].Counts.Number, 1, MinPermittedCounts);
                        RawCountRateErrors.Add(RawError);
                        // Turns the raw percent error into an absolute error and expresses it as a
                        // percent of the smoothed rate; for example, 5% of 1000 cps is 50, and 50
                        // / 800 smoothed cps gives 6.25%. A smoothed rate of zero gives an
                        // infinite or NaN value.
                        double SmoothedError = RawError / 100 * WorkingData.ISData.MassData[StageIndex].GetCPSdbl() / WorkingData.SmoothedISData.MassData[StageIndex].GetCPSdbl() * 100;
                        SmoothedCountRatePers.Add(SmoothedError);

                        if (OutputCSV)
                        {
                            RawTimes.Add(WorkingData.ISData.MassData[StageIndex].TimePoint);
                            NormCPSs.Add(WorkingData.SmoothedISData.MassData[StageIndex].GetCPSdbl());
                            RawCPSs.Add(0);
                            NormTimes.Add(WorkingData.SmoothedISData.MassData[StageIndex].GetCountRateError());
                            RawPER.Add(RawError);
                        }
                    }

                // Too few points inside the period is also a quiet success with no intervals.
                if (iTimes.Count < MinTPDataPoints)
                {
                    ErrorMessage = "";
                    return true;
                }

                // DropOff
                SignalDropOff_v1.RemoveSignalDropoff(iTimes, RawCountRates, RawCountRateErrors,
                    WorkingData.DownholeDropoffCorrection, WorkingData.ISData.MassData[0].TimePoint, MinPermittedCounts);
                // The raw series, just above, and the smoothed series are corrected with the same
                // dropoff model, each referenced to the first time point of its own full series.
                SignalDropOff_v1.RemoveSignalDropoff(iTimes, SmoothedCountRates, SmoothedCountRatePers,
                    WorkingData.DownholeDropoffCorrection, WorkingData.SmoothedISData.MassData[0].TimePoint, MinPermittedCounts);
                if (OutputCSV)
                {
                    for (int StageIndex = 0; StageIndex < iTimes.Count; StageIndex++)
                    {
                        double DropOffValue = 0;
                        if (WorkingData.DownholeDropoffCorrection != null)
                            DropOffValue = WorkingData.DownholeDropoffCorrection.Compute(iTimes[StageIndex]).Number;
                        DtDropOffs.Add(DropOffValue);
                        DtSmoothCPS.Add(SmoothedCountRates[StageIndex]);
                        DtNormPER.Add(SmoothedCountRatePers[StageIndex]);
                    }
                }

                // IsIS marks this as the internal-standard assessment, and the IS noise multiplier
                // is used instead of the mass-ratio one.
                AAS_Stage1_Settings Settings = new AAS_Stage1_Settings();
                Settings.IsIS = true;
                Settings.MinTimeperiodDataPoints = MinTPDataPoints;
                Settings.MinTimeperiodDuration = MinTPDuration;
                Settings.PermittedNoiseMultiplier = INSTDNoise;
                Settings.CombinationSEMThreshold = CC_MergeThreshold;

                // Stage1 receives parallel lists of equal length (times, raw and smoothed values,
                // raw and smoothed percent errors) and returns the sub-intervals of WorkingTP that
                // it accepts.
                SelectedIntervals = AASProcessing.Stage1(iTimes, RawCountRates, SmoothedCountRates,
                    RawCountRateErrors, SmoothedCountRatePers, WorkingTP, Settings, OutputCSV);

                if (OutputCSV)
                {
                    // The debug table is written to the current debug output path, named after the
                    // assessed mass.
                    string FileName = System.IO.Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "Stg1Stp1_IS_" + aMass.ToString() + ".csv");
                    System.Text.StringBuilder csvOutput = new System.Text.StringBuilder();
                    csvOutput.AppendLine("Time,CPS,Counts,CountsErr,CountsFilteredErr,Fit,Corrected,CorrectedErr");
                    for (int index = 0; index < RawTimes.Count; index++)
                    {
                        csvOutput.Append(RawTimes[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(NormCPSs[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(RawCPSs[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(NormTimes[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(RawPER[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(DtDropOffs[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(DtSmoothCPS[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(DtNormPER[index]);
                        csvOutput.Append(System.Environment.NewLine);
                    }
                    System.IO.File.WriteAllText(FileName + ".csv", csvOutput.ToString());
                }

            } else
            {
                List<double> iTimes = new List<double>();
                List<double> RawRatios = new List<double>();
                List<double> SmoothedRatios = new List<double>();
                List<double> RawRatioErrors = new List<double>();
                List<double> SmoothedRatioPers = new List<double>();

                // Same collection as the IS branch, but for this mass's ratio series; raw and
                // smoothed ratio lists are again read at the same index.
                for (int StageIndex = 0; StageIndex < WorkingData.RatioData[aMass].Count; StageIndex++)
                    if (WorkingTP.Contains(WorkingData.RatioData[aMass][StageIndex].TimePoint))
                    {
                        iTimes.Add(WorkingData.RatioData[aMass][StageIndex].TimePoint);
                        RawRatios.Add(WorkingData.RatioData[aMass][StageIndex].RatioCPS);
                        SmoothedRatios.Add(WorkingData.SmoothedRatioData[aMass][StageIndex].RatioCPS);
                        double RawTermAPer = IncludingZero.PoissonPercentFiltered(WorkingData.RatioData[aMass][StageIndex].TermA.Raw_Counts, 1, MinPermittedCounts);
                        double RawTermBPer = IncludingZero.PoissonPercentFiltered(WorkingData.RatioData[aMass][StageIndex].TermB.Raw_Counts, 1, MinPermittedCounts);
                        // The percent errors of numerator and denominator counts are added in
                        // quadrature; for example, 3% and 4% give 5%.
                        double RawRatioError = Math.Sqrt(Math.Pow(RawTermAPer, 2) + Math.Pow(RawTermBPer, 2));
                        RawRatioErrors.Add(RawRatioError);
                        // The smoothed error starts from the ratio's theoretical uncertainty, not
                        // RawRatioError, and is rescaled from the raw to the smoothed ratio; for
                        // example, 4% of a ratio of 0.50 is 0.02, and 0.02 / 0.40 gives 5%.
                        double SmoothedRatioError = WorkingData.RatioData[aMass][StageIndex].GetTheoreticalUncertainty(MinPermittedCounts) / 100 * WorkingData.RatioData[aMass][StageIndex].RatioCPS / WorkingData.SmoothedRatioData[aMass][StageIndex].RatioCPS * 100;
                        SmoothedRatioPers.Add(SmoothedRatioError);
                    }

                if (iTimes.Count < MinTPDataPoints)
                {
                    ErrorMessage = "";
                    return true;
                }

                // IsIS is left at its default here, and the mass-ratio noise multiplier applies;
                // the ratios get no dropoff correction.
                AAS_Stage1_Settings Settings = new AAS_Stage1_Settings();
                Settings.MinTimeperiodDataPoints = MinTPDataPoints;
                Settings.MinTimeperiodDuration = MinTPDuration;
                Settings.PermittedNoiseMultiplier = MRATIONoise;
                Settings.CombinationSEMThreshold = CC_MergeThreshold;

                // The ratio debug table is written before Stage1 runs and holds only the inputs
                // passed to it.
                if (OutputCSV)
                {
                    string FileName = System.IO.Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "Stg1Stp1_" + aMass.ToString() + "_" + IS.ToString() + ".csv");
                    System.Text.StringBuilder csvOutput = new System.Text.StringBuilder();
                    csvOutput.AppendLine("Time,RawRatio,RawUnc(%),SmoothRatio,SmoothUnc(%)");
                    for (int index = 0; index < iTimes.Count; index++)
                    {
                        csvOutput.Append(iTimes[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(RawRatios[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(RawRatioErrors[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(SmoothedRatios[index]);
                        csvOutput.Append(",");
                        csvOutput.Append(SmoothedRatioPers[index]);
                        csvOutput.Append(System.Environment.NewLine);
                    }
                    System.IO.File.WriteAllText(FileName + ".csv", csvOutput.ToString());
                }
                // The intervals Stage1 accepts become this period's result, which the caller joins
                // with those of the other working periods.
                SelectedIntervals = AASProcessing.Stage1(iTimes, RawRatios, SmoothedRatios,
                    RawRatioErrors, SmoothedRatioPers, WorkingTP, Settings, OutputCSV);
            }

            ErrorMessage = "";
            return true;
        }
    }
}
