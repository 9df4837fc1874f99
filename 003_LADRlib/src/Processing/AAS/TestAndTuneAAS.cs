/*
 * Tunes the AAS option values of each quantification setup by re-running WorkingProject.TestAASs
 * on calibration and secondary reference material entries, and bisecting an option until no test
 * reports a change. AutoTuneEverything runs the minimum signal error step, then
 * AutoTuneMajorElements for each AAS-enabled setup, all under one progress total that
 * GetProgressTotalMajorElements helps count. The major and trace element routines both draw
 * entries through GetAllTuningEntries and GetRandomSubset. Both use TuningOptimisationStructure,
 * which remembers the lowest value each entry has already passed at, so that larger test values
 * can skip that entry. Each tuning run appends an AASTuneHistoryItem to the setup's tune history,
 * and local reset delegates, called on each exit path once defined, reset the options it altered.
 * IdentifyRMsForMajorElementTuning separately picks which standards have enough counts on the
 * major element masses to tune against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Analysis;
using LADRlib.Util;
using LADRlib.Processing.MinSignalError;
using LADRlib.Data;

namespace LADRlib.Processing.AAS
{
    /// <summary>
    /// Holds no state of its own: everything lives in the Project and QuantSetup arguments and in
    /// TaskControl's static progress, message and abort members.
    /// </summary>
    public static class TestAndTuneAAS
    {

        /// <summary>
        /// Returns false with a message on the first failure or abort, and setups tuned before that
        /// point keep their new options. Every setup in the list is null-checked up front, so a
        /// null one fails before any progress tracking or tuning starts.
        /// </summary>
        public static bool AutoTuneEverything(Project WorkingProject, out string ErrorMessage)
        {
            if (WorkingProject == null)
            {
                ErrorMessage = "Project cannot be null.";
                return false;
            }
            foreach (QuantSetup qs in WorkingProject.QuantificationSetups.QuantSetups)
            {
                if (qs == null)
                {
                    ErrorMessage = "QS cannot be null.";
                    return false;
                }
            }
            // The progress total must be known before StartTrackingProgress. It adds the minimum
            // signal error entries to the major element step count of every setup, whether or not
            // AAS is enabled. AutoTuneMajorElements is later called with PartOfTuneEverything
            // true, so it does not restart tracking.
            int NumProgressItems = 0;
            NumProgressItems += MinSignalError.MinSignalError.GetTaskTrackingNumberOfEntries(WorkingProject);
            foreach (QuantSetup CurrentQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                NumProgressItems += GetProgressTotalMajorElements(CurrentQS);
            }
            LADRlib.Util.TaskControl.StartTrackingProgress(NumProgressItems);
            // The minimum signal error step runs first, and its failure message is passed straight
            // out to the caller.
            if (!MinSignalError.MinSignalError.DetermineMinSignalError(WorkingProject, true, out ErrorMessage))
            {
                return false;
            }

            // Abort is polled after the minimum signal error step and again before each setup, so
            // an abort between setups leaves the earlier setups tuned.
            if (LADRlib.Util.TaskControl.Abort)
            {
                ErrorMessage = "Aborted by user";
                return false;
            }
            foreach (QuantSetup TargetQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                if (LADRlib.Util.TaskControl.Abort)
                {
                    ErrorMessage = "Aborted by user";
                    return false;
                }
                if (TargetQS.AASEnabled)
                {
                    if (!AutoTuneMajorElements(WorkingProject, TargetQS, true, out ErrorMessage))
                    {
                        return false;
                    }
                    // Once major elements are tuned, the trace element acceptance option is set to
                    // a fixed 1.0 here rather than searched by AutoTuneTraceElements.
                    TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.NumStdDevToAccept").Set(1.0);
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the IncrementProgress calls that AutoTuneMajorElements makes. Three always
        /// happen: the permissive check, the mass ratio bisection and the stage 2 bisection. One
        /// more is added when the internal standard signal is assessed, since that bisection only
        /// runs then. Example: with assessment on this returns 4. It must stay in step with those
        /// calls.
        /// </summary>
        public static int GetProgressTotalMajorElements(QuantSetup TargetQS)
        {
            int ToReturn = 3;
            if (TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.AssessInternalStandardSignal").BooleanValue)
            {
                ToReturn++;
            }
            return ToReturn;
        }

        /// <summary>
        /// Tunes the major element options in two stages. Stage 1 confirms that the most permissive
        /// settings leave every sampled entry unchanged. It then bisects the internal standard
        /// noise (when assessed) and the mass ratio noise for the smallest passing value, scales
        /// them and logs the result. Stage 2 bisects the single parameter on a 0 to 100 scale over
        /// a fresh random subset. A setup without AAS returns true with no work done.
        /// </summary>
        public static bool AutoTuneMajorElements(Project WorkingProject, QuantSetup TargetQS, bool PartOfTuneEverything, out string ErrorMessage)
        {
            if (WorkingProject == null)
            {
                ErrorMessage = "Project cannot be null.";
                return false;
            }
            if (TargetQS == null)
            {
                ErrorMessage = "QS cannot be null.";
                return false;
            }
            if (!TargetQS.AASEnabled)
            {
                ErrorMessage = "";
                return true;
            }
            LADRlib.Util.TaskControl.Message = "Tuning Stage 1 for QS \"" + TargetQS.UniqueName + "\"";

            List<AAS.AASTestType> AASTestTypes = new List<AAS.AASTestType>() { AAS.AASTestType.MajorElements };
            List<AnalysisLogEntry> TargetEntries = GetAllTuningEntries(WorkingProject, TargetQS);
            // An empty entry list fails before any option has been touched, so no reset is needed
            // on this path.
            if (TargetEntries == null || TargetEntries.Count <= 0)
            {
                ErrorMessage = "AutoTuneMajorElements() routine requires at least one Analysis Log entry from either a Calibration or Secondary standard.";
                return false;
            }

            // The combining threshold is saved here because both stages force it to 0, and every
            // reset delegate writes the saved value back.
            double PreviousDifferenceThreshold = TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").DoubleValue;
            // ResetOpts1 serves failures before stage 1 is logged: it sets both noise options back
            // to 1.0 and the single parameter to 0.5, discarding partial stage 1 results.
            Action ResetOpts1 = delegate () {
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);
                AASSingleParam.SetSingleParameterOptions(TargetQS, 0.5);
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(PreviousDifferenceThreshold);
            };
            // ResetOpts2 serves stage 2 failures and keeps the stage 1 noise values, which were
            // already written and logged by then.
            Action ResetOpts2 = delegate () {
                AASSingleParam.SetSingleParameterOptions(TargetQS, 0.5);
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(PreviousDifferenceThreshold);
            };
            // ResetOpts3 runs only on success and restores just the threshold, leaving every tuned
            // value in place.
            Action ResetOpts3 = delegate () {
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(PreviousDifferenceThreshold);
            };

            //find maximum permissible noise for each.
            //setting minimum option values to 0 lets the routine test entire width
            int NumProgressItems = GetProgressTotalMajorElements(TargetQS);
            // A standalone call starts its own progress tracking. Within AutoTuneEverything the
            // total was already started and includes these steps.
            if (!PartOfTuneEverything)
            {
                LADRlib.Util.TaskControl.StartTrackingProgress(NumProgressItems);
            }

            //do the smallest number of runs that we can get away with...
            List<AnalysisLogEntry> TuningAnalyses = GetRandomSubset(TargetEntries);
            // The permissive starting point sets the threshold to 0, and both noise limits and the
            // single parameter to 1.0. If any sampled entry still changes under these settings,
            // the routine reports that no tuning is possible.
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(0);
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);
            AASSingleParam.SetSingleParameterOptions(TargetQS, 1.0);

            TuningOptimisationStructure TuningOpt;
            bool AnyChange = false;
            string ChangedEntryName = "";
            AnyChange = false;
            // Stops at the first entry whose test reports a change. That entry is named as AL#
            // plus its 1-based position in the analysis log, for the error message.
            foreach (AnalysisLogEntry TestALE in TuningAnalyses)
            {
                if (LADRlib.Util.TaskControl.Abort)
                {
                    ResetOpts1();
                    ErrorMessage = "Aborted by user.";
                    return false;
                }
                AASDebug_RunRecord_v1 TestRR;
                // TestAASs runs only the major element test type on this entry's integration
                // periods and reports through TestRR whether anything changed. A failed run passes
                // its error message out after the reset.
                if (!WorkingProject.TestAASs(TargetQS, TestALE.IntegrationPeriods, AASTestTypes, out TestRR, out ErrorMessage))
                {
                    ResetOpts1();
                    return false;
                }
                if (TestRR.AnyChange())
                {
                    AnyChange = true;
                    ChangedEntryName = "AL#" + (WorkingProject.AnalysisLog.AnalysisList.IndexOf(TestALE) + 1).ToString() + " \"" + TestALE.Name + "\"";
                    break;
                }
            }
            // First of the progress steps counted by GetProgressTotalMajorElements.
            TaskControl.IncrementProgress();
            if (AnyChange)
            {
                ResetOpts1();
                ErrorMessage = "Unable to tune major element signals because most permissive settings still fail to select all intervals on at least one of the standards ("
                    + ChangedEntryName + ")."
                    + System.Environment.NewLine + System.Environment.NewLine + "Check the list of RMs to tune on, if any major elements are close to, or below, detection then the RM cannot be used for tuning.";
                return false;
            }
            
            double InternalStandardTuneVal = 1.0;
            double MassRatioTuneVal = 1.0;
            
            #region ERRMSG: MajSignals.AssessInternalStandardSignal
            // Both noise options start at 1.0, so only the option being searched varies during
            // this bisection.
            if (TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.AssessInternalStandardSignal").BooleanValue)
            {
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);
                ModularOption GetMaxParamOpt = TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise");
                // Each search gets a fresh cache, because passing values recorded while searching
                // another parameter do not apply to this one.
                TuningOpt = new TuningOptimisationStructure(TuningAnalyses);
                // The search range comes from the option's own bounds, defaulting to 0 and 10 when
                // a bound is unset.
                double MinVal = 0.0;
                if (GetMaxParamOpt.MinDoubleValue != null)
                {
                    MinVal = (double)GetMaxParamOpt.MinDoubleValue;
                }
                double MaxVal = 10.0;
                if (GetMaxParamOpt.MaxDoubleValue != null)
                {
                    MaxVal = (double)GetMaxParamOpt.MaxDoubleValue;
                }
                // The loop stops once the interval is within a thousandth of its starting width.
                // Example: a range of 0 to 10 gives 0.01, reached after 10 halvings (10/1024 ≈
                // 0.0098).
                var Accept = (MaxVal - MinVal) / 1000;
                while (Math.Abs(MaxVal - MinVal) > Accept)
                {
                    var Mid = (MaxVal + MinVal) / 2.0;
                    GetMaxParamOpt.Set(Mid);
                    // The single parameter options are set back to 1.0 on each pass, after the
                    // midpoint has been written.
                    AASSingleParam.SetSingleParameterOptions(TargetQS, 1.0);

                    AnyChange = false;
                    foreach (AnalysisLogEntry TestALE in TuningAnalyses)
                    {
                        if (LADRlib.Util.TaskControl.Abort)
                        {
                            ResetOpts1();
                            ErrorMessage = "Aborted by user.";
                            return false;
                        }
                        // Entries that already passed at a value no greater than Mid are skipped,
                        // since the search treats passing as holding for every larger value.
                        if (!TuningOpt.KnownToBeValid(TestALE, Mid))
                        {
                            AASDebug_RunRecord_v1 TestRR;
                            if (!WorkingProject.TestAASs(TargetQS, TestALE.IntegrationPeriods, AASTestTypes, out TestRR, out ErrorMessage))
                            {
                                ResetOpts1();
                                return false;
                            }
                            // One changed entry is enough to fail this midpoint, so the remaining
                            // entries are not tested.
                            if (TestRR.AnyChange())
                            {
                                AnyChange = true;
                                break;
                            }
                            else
                            {
                                TuningOpt.UpdateAsValid(TestALE, Mid);
                            }
                        }
                    }
                    // A pass moves the upper bound down and a fail moves the lower bound up, so
                    // MaxVal converges on the smallest passing value. Example: 0 to 10 with Mid 5
                    // passing gives 0 to 5; then Mid 2.5 failing gives 2.5 to 5.
                    if (AnyChange == false)
                    {
                        MaxVal = Mid;
                    }
                    else
                    {
                        MinVal = Mid;
                    }
                }
                TaskControl.IncrementProgress();
                // Reads back the option, which holds the last midpoint written inside the loop.
                InternalStandardTuneVal = GetMaxParamOpt.DoubleValue;
            }
            #endregion ERRMSG: MajSignals.AssessInternalStandardSignal

            #region ERRMSG: Mass ratio parameter tuning
            // Both noise options return to 1.0 before the mass ratio search, so the internal
            // standard result does not constrain it. The search below has the same steps as the
            // one above, applied to the mass ratio option.
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);

            {
                ModularOption GetMaxParamOpt = TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise");

                TuningOpt = new TuningOptimisationStructure(TuningAnalyses);
                double MinVal = 0.0;
                if (GetMaxParamOpt.MinDoubleValue != null)
                {
                    MinVal = (double)GetMaxParamOpt.MinDoubleValue;
                }
                double MaxVal = 10.0;
                if (GetMaxParamOpt.MaxDoubleValue != null)
                {
                    MaxVal = (double)GetMaxParamOpt.MaxDoubleValue;
                }
                // Uses the same tolerance of a thousandth of the option's range as the internal
                // standard search.
                var Accept = (MaxVal - MinVal) / 1000;
                while (Math.Abs(MaxVal - MinVal) > Accept)
                {
                    var Mid = (MaxVal + MinVal) / 2.0;
                    GetMaxParamOpt.Set(Mid);
                    AASSingleParam.SetSingleParameterOptions(TargetQS, 1.0);
                    AnyChange = false;
                    foreach (AnalysisLogEntry TestALE in TuningAnalyses)
                    {
                        if (LADRlib.Util.TaskControl.Abort)
                        {
                            ResetOpts1();
                            ErrorMessage = "Aborted by user.";
                            return false;
                        }
                        if (!TuningOpt.KnownToBeValid(TestALE, Mid))
                        {
                            AASDebug_RunRecord_v1 TestRR;
                            if (!WorkingProject.TestAASs(TargetQS, TestALE.IntegrationPeriods, AASTestTypes, out TestRR, out ErrorMessage))
                            {
                                ResetOpts1();
                                return false;
                            }
                            if (TestRR.AnyChange())
                            {
                                AnyChange = true;
                                break;
                            }
                            else
                            {
                                TuningOpt.UpdateAsValid(TestALE, Mid);
                            }
                        }
                    }
                    if (AnyChange == false)
                    {
                        MaxVal = Mid;
                    }
                    else
                    {
                        MinVal = Mid;
                    }
                }
                TaskControl.IncrementProgress();
                // As above, this is the last midpoint written inside the loop.
                MassRatioTuneVal = GetMaxParamOpt.DoubleValue;
            }
            #endregion

            // Both results are scaled by one common factor, which is at most 5 and at most the
            // reciprocal of the larger result, and each is then clamped into 0.0001 to 1.0.
            // Example: internal standard 0.4 and mass ratio 0.25 give a factor of min(5, 2.5) =
            // 2.5. Then 0.4 × 2.5 × 1.25 = 1.25 clamps to 1.0, and 0.25 × 2.5 = 0.625.
            var ArbitraryLargeThreshold = 5.0;
            List<double> Thresholds = new List<double>();
            // The internal standard result enters the maximum only when it was tuned. Otherwise it
            // keeps its starting 1.0 and is scaled and clamped like a tuned value.
            if (TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.AssessInternalStandardSignal").BooleanValue)
            {
                Thresholds.Add(InternalStandardTuneVal);
            }
            Thresholds.Add(MassRatioTuneVal);

            var MaxThreshold = Thresholds.Max();
            // If the larger result is 0, 1/0 gives positive infinity and the factor stays at 5.
            var Test1 = 1.0 / MaxThreshold;
            if (ArbitraryLargeThreshold > Test1)
            {
                ArbitraryLargeThreshold = Test1;
            }

            var TinyNoiseNumber = 0.0001;
            // The internal standard value gets an extra 1.25 margin that the mass ratio value does
            // not.
            InternalStandardTuneVal = InternalStandardTuneVal * (ArbitraryLargeThreshold * 1.25);
            if (InternalStandardTuneVal > 1.0) { InternalStandardTuneVal = 1.0; }
            if (InternalStandardTuneVal <= TinyNoiseNumber) { InternalStandardTuneVal = TinyNoiseNumber; }
            MassRatioTuneVal = MassRatioTuneVal * (ArbitraryLargeThreshold);
            if (MassRatioTuneVal > 1.0) { MassRatioTuneVal = 1.0; }
            if (MassRatioTuneVal <= TinyNoiseNumber) { MassRatioTuneVal = TinyNoiseNumber; }
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(InternalStandardTuneVal);
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(MassRatioTuneVal);

            // Stage 1 is logged before stage 2 starts, so a stage 2 failure leaves this history
            // item and the tuned noise values in place.
            AASTuneHistoryItem History = new AASTuneHistoryItem(WorkingProject, TuneType.MajorElements_Stage1);
            History.NumberOfSamplesTunedAgainst = TuningAnalyses.Count;
            History.TuningResultSummary = "IP_InternalStandardPermittedNoise=" + InternalStandardTuneVal.ToString("F5") + ";" +
                "IP_MassRatioPermittedNoise=" + MassRatioTuneVal.ToString("F5") + ";";
            TargetQS.TuneHistory.TuneHistory.Add(History);

            //now have single threshold values that yield safe results.
            //apply to all standards
            TuningAnalyses = GetRandomSubset(TargetEntries);
            // Stage 2 works on a new random subset, which may differ from the stage 1 sample, with
            // the threshold forced back to 0 and its own pass cache.
            TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(0);
            TuningOpt = new TuningOptimisationStructure(TuningAnalyses);
            // Searches the single parameter as a percentage from 0 to 100, handed to
            // SetSingleParameterOptions as a fraction. The fixed tolerance is 0.5, so eight
            // halvings bring the width to 100/256 ≈ 0.39.
            double OptMax = 100;
            double OptMin = 0.0;
            while (Math.Abs(OptMax - OptMin) > 0.5)
            {
                var Mid = (OptMax + OptMin) / 2.0;
                AASSingleParam.SetSingleParameterOptions(TargetQS, Mid / 100.0);
                AnyChange = false;
                foreach (AnalysisLogEntry TestALE in TuningAnalyses)
                {
                    if (LADRlib.Util.TaskControl.Abort)
                    {
                        ResetOpts2();
                        ErrorMessage = "Aborted by user.";
                        return false;
                    }
                    // Cache values here are percentages, matching Mid throughout this search.
                    if (!TuningOpt.KnownToBeValid(TestALE, Mid))
                    {
                        AASDebug_RunRecord_v1 TestRR;
                        if (!WorkingProject.TestAASs(TargetQS, TestALE.IntegrationPeriods, AASTestTypes, out TestRR, out ErrorMessage))
                        {
                            ResetOpts2();
                            return false;
                        }
                        if (TestRR.AnyChange())
                        {
                            AnyChange = true;
                            break;
                        }
                        else
                        {
                            TuningOpt.UpdateAsValid(TestALE, Mid);
                        }
                    }
                }
                if (AnyChange == false)
                {
                    OptMax = Mid;
                }
                else
                {
                    OptMin = Mid;
                }
            }
            TaskControl.IncrementProgress();

            // Takes the passing bound plus a 20% margin, converts it back to a fraction and clamps
            // it to 0 to 1. Example: OptMax 40 gives 0.48, and OptMax 90 gives 1.08, which clamps
            // to 1.0.
            double OptVal = OptMax / 100.0 * 1.2;
            if (OptVal > 1.0) { OptVal = 1.0; }
            if (OptVal < 0.0) { OptVal = 0.0; }
            AASSingleParam.SetSingleParameterOptions(TargetQS, OptVal);

            History = new AASTuneHistoryItem(WorkingProject, TuneType.MajorElements_Stage2);
            History.NumberOfSamplesTunedAgainst = TuningAnalyses.Count;
            History.TuningResultSummary = "SingleParamVal=" + OptVal.ToString("F5") + ";";
            TargetQS.TuneHistory.TuneHistory.Add(History);
            ResetOpts3();
            ErrorMessage = "";
            return true;
        }

        //This routine assumes that the accept NumStdDev value is the only parameter that needs tuning
        //no tuning of noise values is required because these are currently not implemented for trace elements
        public static bool AutoTuneTraceElements(Project WorkingProject, QuantSetup TargetQS, out string ErrorMessage)
        {
            // Argument handling matches AutoTuneMajorElements: null arguments fail, and a setup
            // without AAS enabled succeeds with no work.
            if (WorkingProject == null)
            {
                ErrorMessage = "Project cannot be null.";
                return false;
            }
            if (TargetQS == null)
            {
                ErrorMessage = "QS cannot be null.";
                return false;
            }
            if (!TargetQS.AASEnabled)
            {
                ErrorMessage = "";
                return true;
            }

            List<AAS.AASTestType> AASTestTypes = new List<AAS.AASTestType>() { AAS.AASTestType.TraceElements };
            // The random subset is taken before the emptiness check. An empty input gives a target
            // of 0 in ChooseNumToRun, so an empty list reaches the check below.
            List<AnalysisLogEntry> TargetEntries = GetRandomSubset(GetAllTuningEntries(WorkingProject, TargetQS));
            if (TargetEntries == null || TargetEntries.Count <= 0)
            {
                ErrorMessage = "AutoTuneTraceElements() routine requires at least one Analysis Log entry from either a Calibration or Secondary standard.";
                return false;
            }

            //choose smaller inclusion density threshold, else trace elements of low prevalence don't work
            string PreviousIntervalSelection = TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue;
            double PreviousMaxInclusionDensity = TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.MaxInclusionDensity").DoubleValue;

            Action ResetValues = delegate () {
                TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").Set(PreviousIntervalSelection);
                TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.MaxInclusionDensity").Set(PreviousMaxInclusionDensity);
            };

            // These temporary settings hold for the whole search, and ResetValues puts the saved
            // values back both on success and when a test run fails.
            TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").Set("Free of Inclusions");
            TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.MaxInclusionDensity").Set(2);
            bool AnyChange = false;

            // Bisects the number of standard deviations to accept, with the same cache and bound
            // rules as the major element searches.
            ModularOption TuneOption = TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.NumStdDevToAccept");

            TuningOptimisationStructure TuningOpt = new TuningOptimisationStructure(TargetEntries);
            double MinVal = 0.0;
            if (TuneOption.MinDoubleValue != null)
            {
                MinVal = (double)TuneOption.MinDoubleValue;
            }
            double MaxVal = 10.0;
            if (TuneOption.MaxDoubleValue != null)
            {
                MaxVal = (double)TuneOption.MaxDoubleValue;
            }
            // The tolerance is a 500th of the range. Example: 0 to 10 gives 0.02, reached after 9
            // halvings (10/512 ≈ 0.0195).
            var Accept = (MaxVal - MinVal) / 500;
            while (Math.Abs(MaxVal - MinVal) > Accept)
            {
                var Mid = (MaxVal + MinVal) / 2.0;
                TuneOption.Set(Mid);
                AnyChange = false;
                foreach (AnalysisLogEntry TestALE in TargetEntries)
                {
                    if (!TuningOpt.KnownToBeValid(TestALE, Mid))
                    {
                        AASDebug_RunRecord_v1 TestRR;
                        if (!WorkingProject.TestAASs(TargetQS, TestALE.IntegrationPeriods, AASTestTypes, out TestRR, out ErrorMessage))
                        {
                            ResetValues();
                            return false;
                        }
                        if (TestRR.AnyChange())
                        {
                            AnyChange = true;
                            break;
                        }
                        else
                        {
                            TuningOpt.UpdateAsValid(TestALE, Mid);
                        }
                    }
                }
                if (AnyChange == false)
                {
                    MaxVal = Mid;
                }
                else
                {
                    MinVal = Mid;
                }
            }
            //we now have the lowest acceptable MaxVal

            //increase this value by a bit to be safe
            double OldMaxVal = MaxVal;
            // Example: a converged MaxVal of 2.0 is stored as 2.2.
            MaxVal = OldMaxVal * 1.1;
            TuneOption.Set(MaxVal);

            AASTuneHistoryItem History = new AASTuneHistoryItem(WorkingProject, TuneType.TraceElements);
            History.NumberOfSamplesTunedAgainst = TargetEntries.Count;
            // The summary also records the trace target masses that were in effect during tuning.
            History.TuningResultSummary = "NumStdDevToAccept=" + MaxVal.ToString("F5") + ";" + 
                "MassList=\"" + TargetQS.QuantOptions.GetOption("AAS.002.TraceElements.TargetMasses").StringValue + "\";";
            TargetQS.TuneHistory.TuneHistory.Add(History);

            // Only the two temporary options are restored, and the tuned acceptance value stays.
            ResetValues();
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Returns the names of standards to tune major elements against, sorted. ExcludedRMs is
        /// filled with (name, reason) pairs for standards that have an entry below 100 mean counts
        /// on any major element mass or internal standard. If that excludes every standard, the one
        /// with the highest summed counts is kept anyway and removed from the exclusions. The
        /// result is logged as the setup's only RMsForTuning history item.
        /// </summary>
        public static List<string> IdentifyRMsForMajorElementTuning(Project WorkingProject, QuantSetup TargetQS, out List<Tuple<string,string>> ExcludedRMs)
        {
            ExcludedRMs = new List<Tuple<string, string>>();
            // Null input gives an empty list with a single wildcard exclusion.
            if (WorkingProject  == null | TargetQS == null)
            {
                ExcludedRMs.Add(new Tuple<string, string>("*", "Project or QS are null"));
                return new List<string>();
            }
            List<string> AllRMNames = WorkingProject.LogBookLedger.GetAllStandards();

            //exclude any on the exclusion list
            foreach (var Tup in ExcludedRMs)
            {
                if (AllRMNames.Contains(Tup.Item1))
                {
                    AllRMNames.Remove(Tup.Item1);
                }
            }

            //some PGM laboratories enrich heavily with 190Os and the RM e.g. SARM 7 is consequently below detection
            //for 192 which is used for fractionation correction.
            //We can't trust these samples for tuning the noise parameters so we need to exclude.
            List<Isotope> PGMIsotopes = AASHelpers.GetMajorElementMassesAndISs(WorkingProject, TargetQS);

            // NumEntryTests totals the entries of every standard checked and is logged as the
            // sample count.
            int NumEntryTests = 0;
            foreach (string RMName in AllRMNames)
            {
                List<AnalysisLogEntry> Tests = WorkingProject.GetAnalysisListByRM(RMName);
                NumEntryTests += Tests.Count;
                double MinCountRequirement = 100;
                string FailedIsotope = "";
                string FailedCountVal = "";
                string EntryRef = "";
                bool Pass = true;
                // Only the first failing entry and mass are reported for each standard, because
                // checking stops there.
                foreach (AnalysisLogEntry ALE in Tests)
                {
                    foreach (Isotope PGMIsotope in PGMIsotopes)
                    {
                        DataStatsSummary SummaryPGMisotope = WorkingProject.ProjectData.GetMassDataList(PGMIsotope).GetStats(ALE.IntegrationPeriods);
                        // An entry with no data for a mass fails just like one with low counts.
                        // Example: a mean of 85.3 counts is below 100 and excludes the standard.
                        if (SummaryPGMisotope.N <= 0 || SummaryPGMisotope.Stats_Counts.Mean < MinCountRequirement)
                        {
                            Pass = false;
                            FailedIsotope = PGMIsotope.ToString();
                            FailedCountVal = SummaryPGMisotope.Stats_Counts.Mean.ToString("F1");
                            EntryRef = "AL#" + (WorkingProject.AnalysisLog.AnalysisList.IndexOf(ALE) + 1).ToString();
                            break;
                        }
                    }
                    if (!Pass)
                    {
                        //don't need to investigate further
                        break;
                    }
                }
                if (!Pass)
                {
                    ExcludedRMs.Add(new Tuple<string, string>(RMName, "Mass " + FailedIsotope + " has average counts of " + FailedCountVal + " which is below " + MinCountRequirement.ToString("F1") + " counts on entry " + EntryRef));
                }
            }

            //exclude those in the exclusion list
            foreach (var Tup in ExcludedRMs)
            {
                if (AllRMNames.Contains(Tup.Item1))
                {
                    AllRMNames.Remove(Tup.Item1);
                }
            }

            //If we're left with none go back to beginning and pick a sample without the PGM issue: we still need something to calibrate against
            if (AllRMNames.Count <= 0)
            {
                // In the fallback ranking, each standard scores the sum of mean counts over all
                // its entries and masses, skipping masses with no data.
                List<string> RMList = WorkingProject.LogBookLedger.GetAllStandards();
                List<Tuple<double, string>> SumOfCountsRMs = new List<Tuple<double, string>>();
                foreach (string RM in RMList)
                {
                    List<AnalysisLogEntry> Tests = WorkingProject.GetAnalysisListByRM(RM);
                    double SumTotalCounts = 0.0;
                    foreach (AnalysisLogEntry ALE in Tests)
                    {
                        foreach (Isotope PGMIso in PGMIsotopes)
                        {
                            var SummaryPGM = WorkingProject.ProjectData.GetMassDataList(PGMIso).GetStats(ALE.IntegrationPeriods);
                            if (SummaryPGM.N > 0)
                            {
                                SumTotalCounts += SummaryPGM.Stats_Counts.Mean;
                            }
                        }
                    }
                    SumOfCountsRMs.Add(new Tuple<double, string>(SumTotalCounts, RM));
                }
                if (SumOfCountsRMs.Count > 0)
                {
                    // Sorts by score in descending order, since b is compared to a, so index 0 has
                    // the most counts.
                    SumOfCountsRMs.Sort(
                        delegate (Tuple<double, string> a, Tuple<double, string> b) {
                            return b.Item1.CompareTo(a.Item1);
                        }
                        );
                    string FinalRM = SumOfCountsRMs[0].Item2;
                    AllRMNames.Add(FinalRM);
                    //clear it from the exclusion list
                    for (int i = ExcludedRMs.Count - 1; i >= 0; i--)
                    {
                        // The loop walks backwards so that RemoveAt does not shift entries that
                        // are still to be checked.
                        if (ExcludedRMs[i].Item1 == FinalRM)
                        {
                            ExcludedRMs.RemoveAt(i);
                        }
                    }
                }
            }

            //reorder alphabetically
            if (AllRMNames.Count > 1)
            {
                AllRMNames.Sort();
            }

            AASTuneHistoryItem History = new AASTuneHistoryItem(WorkingProject, TuneType.RMsForTuning);
            History.NumberOfSamplesTunedAgainst = NumEntryTests;
            // Newlines and tabs in the exclusion message are replaced with spaces so the summary
            // stays on one line.
            History.TuningResultSummary = "TargetMasses=" + TargetQS.QuantOptions.GetOption("AAS.002.MajSignals.TargetMasses").StringValue + ";"
                + "RMsForTuning=" + string.Join(",", AllRMNames.ToArray()) + ";"
                + AASHelpers.GetExcludedRMsMessage(ExcludedRMs).Replace(System.Environment.NewLine, " ").Replace("\t", " ");
            // Earlier RMsForTuning items are cleared so the setup keeps only this latest one.
            TargetQS.TuneHistory.Clear(TuneType.RMsForTuning);
            TargetQS.TuneHistory.TuneHistory.Add(History);
            return AllRMNames;
        }

        /// <summary>
        /// Starts from calibration and secondary reference material entries, removes entries
        /// without integration periods, then applies the RM filter. Both filters change the list in
        /// place.
        /// </summary>
        public static List<AnalysisLogEntry> GetAllTuningEntries(Project WorkingProject, QuantSetup TargetQS)
        {
            var TargetEntries = WorkingProject.GetAnalysisListByType(new List<SampleType>() { SampleType.CalibrationStandard, SampleType.SecondaryReferenceMaterial });
            FilterOutEmptyEntries(TargetEntries);
            FilterToIncludedRMs(WorkingProject, TargetEntries, TargetQS);
            return TargetEntries;
        }

        /// <summary>
        /// Returns a new list and leaves the input unchanged. It removes entries at random indexes
        /// from Rand.NextIntExclusive until ChooseNumToRun's target remains, and the kept entries
        /// stay in their original order.
        /// </summary>
        public static List<AnalysisLogEntry> GetRandomSubset(List<AnalysisLogEntry> AllTargetEntries)
        {
            var Target = ChooseNumToRun(AllTargetEntries.Count);
            List<AnalysisLogEntry> TargetEntries = new List<AnalysisLogEntry>(AllTargetEntries);
            while (TargetEntries.Count > Target)
            {
                TargetEntries.RemoveAt(Rand.NextIntExclusive(TargetEntries.Count));
            }
            return TargetEntries;
        }

        /// <summary>
        /// Keeps only entries whose containing logbook sample is a standard named in the
        /// comma-separated RMsForTuning option, matched case-insensitively. An empty option keeps
        /// every entry, as do entries with no containing sample or with a container that is not a
        /// standard. Example: an option of "A,b" keeps a standard named "B".
        /// </summary>
        private static void FilterToIncludedRMs(Project WorkingProject, List<AnalysisLogEntry> TargetEntries, QuantSetup TargetQS)
        {
            string RMsForTuningString = TargetQS.QuantOptions.GetOption("AAS.002.General.RMsForTuning").StringValue;
            if (string.IsNullOrEmpty(RMsForTuningString))
            {
                return;
            }
            string[] RMsForTuning = RMsForTuningString.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (RMsForTuning.Length == 0)
            {
                return;
            }
            if (TargetEntries == null)
            {
                return;
            }
            // Iterates backwards so that removals do not skip the entry that follows.
            for (int i = TargetEntries.Count - 1; i >= 0; i--)
            {
                LogBookEntry Container = WorkingProject.LogBookLedger.GetContainingSample(TargetEntries[i].IntegrationPeriods);
                if (Container != null && Container.LogBookEntryType.IsAStandard())
                {
                    string SRMName = Container.SRMName;
                    bool Keep = false;
                    for (int j = 0; j < RMsForTuning.Length; j++)
                    {
                        if (RMsForTuning[j].Equals(SRMName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            Keep = true;
                            break;
                        }
                    }
                    if (!Keep)
                    {
                        TargetEntries.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Removes entries with no integration periods, iterating backwards so that RemoveAt does
        /// not skip the next entry.
        /// </summary>
        private static void FilterOutEmptyEntries(List<AnalysisLogEntry> TargetEntries)
        {
            if (TargetEntries == null)
            {
                return;
            }
            for (int i = TargetEntries.Count - 1; i >= 0; i--)
            {
                if (TargetEntries[i].IntegrationPeriods.Count <= 0)
                {
                    TargetEntries.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Example: 20 gives 20, 50 gives 30 + 20/2 = 40, and 31 gives 30 because integer division
        /// drops the half.
        /// </summary>
        private static int ChooseNumToRun(int TotalNum)
        {
            //crude adaptive method
            int StandardNum = 30;
            int AdaptiveBoost = 2;
            if (TotalNum < StandardNum)
            {
                return TotalNum;
            }
            return StandardNum + ((TotalNum - StandardNum) / AdaptiveBoost);
        }

        /// <summary>
        /// A per-entry cache for one bisection. For each entry it stores the smallest value at
        /// which that entry's test showed no change, on the assumption that any larger value also
        /// passes. Entries start as NaN, meaning nothing is known yet.
        /// </summary>
        public class TuningOptimisationStructure
        {
            private List<TuningOptEntry> History;

            /// <summary>
            /// returns true if results don't need to be recalculated because known to be same
            /// </summary>
            /// <param name="anALE"></param>
            /// <param name="TestValue"></param>
            /// <returns></returns>
            public bool KnownToBeValid(AnalysisLogEntry anALE, double TestValue)
            {
                // An unknown entry, a NaN or infinite value, or a stored value above TestValue
                // each returns false, which forces a test run.
                TuningOptEntry Entry = GetEntry(anALE);
                if (Entry == null)
                {
                    return false;
                }
                if (!Entry.IsValid())
                {
                    return false;
                }
                if (Entry.Value <= TestValue)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Adds an entry not seen at construction, replaces an unknown value, and otherwise
            /// keeps the smaller of the old and new values.
            /// </summary>
            public void UpdateAsValid(AnalysisLogEntry anALE, double NewValue)
            {
                TuningOptEntry Entry = GetEntry(anALE);
                if (Entry == null)
                {
                    History.Add(new TuningOptEntry(anALE, NewValue));
                    return;
                }
                if (!Entry.IsValid())
                {
                    Entry.Value = NewValue;
                    return;
                }
                if (NewValue < Entry.Value)
                {
                    Entry.Value = NewValue;
                }
            }

            /// <summary>
            /// A linear search by reference identity. The object casts make == compare references
            /// even if AnalysisLogEntry defines its own operator.
            /// </summary>
            private TuningOptEntry GetEntry(AnalysisLogEntry anALE)
            {
                for (int i = 0; i < History.Count; i++)
                {
                    if ((object)History[i].ALE == (object)anALE)
                    {
                        return History[i];
                    }
                }
                return null;
            }

            /// <summary>
            /// Seeds every target entry with NaN so that the first test of each entry always runs.
            /// </summary>
            public TuningOptimisationStructure(List<AnalysisLogEntry> TargetEntries)
            {
                History = new List<TuningOptEntry>();
                foreach (AnalysisLogEntry ale in TargetEntries)
                {
                    History.Add(new TuningOptEntry(ale, Double.NaN));
                }
            }

        }

        /// <summary>
        /// Pairs an entry with its lowest known passing value, where NaN or infinity means no value
        /// is known.
        /// </summary>
        public class TuningOptEntry
        {
            public AnalysisLogEntry ALE;
            public double Value;

            public bool IsValid()
            {
                return !Double.IsNaN(Value) & !Double.IsInfinity(Value);
            }

            public TuningOptEntry(AnalysisLogEntry _ALE, double _Value)
            {
                ALE = _ALE;
                Value = _Value;
            }
        }
    }

}
