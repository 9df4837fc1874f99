using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.MathLib;

namespace LADRlib
{
    public partial class Project
    {
        public void UndoAndResetSpikesFromAnalysisNotCalibrations()
        {
            List<TimePeriod> ActualToUse=new List<TimePeriod>();
            List<TimePeriod> ActualTimePeriods = AnalysisLog.GetAllIntegrationperiods();
            for (int i = 0; i < ActualTimePeriods.Count; i++)
            {
                // This uses list Contains, so it relies on TimePeriod equality to skip integration
                // periods that are calibration working spans.
                if(!Calibrations.WorkingTimeSpans.Contains(ActualTimePeriods[i]))
                {
                    ActualToUse.Add(ActualTimePeriods[i]);
                }
            }
            UndoAndResetSpikes(ActualToUse, null, SpikeResetAction.UndoAndReset);            
        }

        public void UndoAndResetSpikes(TimePeriod aTP, TimePeriod ExclusionTP, SpikeResetAction WhatToDo)
        {
            if (ExclusionTP != null)
            {
                UndoAndResetSpikes(new List<TimePeriod>() { aTP }, new List<TimePeriod>() { ExclusionTP }, WhatToDo);
                return;
            }
            UndoAndResetSpikes(new List<TimePeriod>() { aTP }, null, WhatToDo);
        }

        public void UndoAndResetSpikes(List<TimePeriod> TimePeriods, List<TimePeriod> ExclusionTimePeriods, SpikeResetAction WhatToDo)
        {
            if (WhatToDo == SpikeResetAction.None) return;
            int NumberOfSpikesUndone = 0;
            int NumberOfSpikesRemovedFromHistory = 0;
            if (ExclusionTimePeriods == null) ExclusionTimePeriods = new List<TimePeriod>();
            // The list is walked backwards so that RemoveAt does not shift elements that have not
            // been checked yet. Note that this changes the caller's list.
            for (int i = ExclusionTimePeriods.Count - 1; i>=0; i--)
            {
                //defensive coding for me during development:
                //remove any Time Periods from the list that are empty
                if (ExclusionTimePeriods[i] == null)
                {
                    ExclusionTimePeriods.RemoveAt(i);
                }
            }
            List<double> LocationsTouched = new List<double>();
            Util.TaskControl.Message = "resetting spike removal";
            Util.TaskControl.StartTrackingProgress(TimePeriods.Count);
            foreach (TimePeriod aTP in TimePeriods)
            {
                Util.TaskControl.IncrementProgress();
                // An abort leaves periods before it already reset and the rest untouched. There is
                // no rollback.
                if (Util.TaskControl.Abort) break;
                List<Processing.Spikes.Spike> HistoryList = new List<Processing.Spikes.Spike>();
                foreach (Processing.Spikes.Spike aSpike in SpikeRemoval.SpikeHistory)
                {
                    // Each spike is matched by its location point. A spike that falls in several
                    // listed periods is handled under the first one, since it is removed from
                    // history before the next period is scanned.
                    if (aTP.Contains(aSpike.Location()))
                    {
                        bool InExclusionZone = false;
                        foreach (TimePeriod aTimePeriod in ExclusionTimePeriods)
                        {
                            if (aTimePeriod.Contains(aSpike.Location()))
                            {
                                InExclusionZone = true;
                                break;
                            }
                        }//end foreach
                        if (!InExclusionZone)
                        {
                            if (WhatToDo == SpikeResetAction.UndoAndReset)
                            {
                                Processing.Spikes.SpikeProcessing.UndoSpikeRemoval(aSpike, ProjectData.GetMassDataList(aSpike.Element));
                                NumberOfSpikesUndone++;//count the work
                            }
                            if (WhatToDo == SpikeResetAction.ResetOnly || WhatToDo == SpikeResetAction.UndoAndReset)
                            {
                                HistoryList.Add(aSpike);
                            }
                        }
                    }
                }//end foreach loop to scan the history
                // History is edited only after scanning, because removing from SpikeHistory while
                // enumerating it would throw.
                foreach (Processing.Spikes.Spike aSpike in HistoryList)
                {
                    SpikeRemoval.RemoveSpikeFromHistory(aSpike);
                    NumberOfSpikesRemovedFromHistory++;//count the work
                    LocationsTouched.Add(aSpike.Location());//so we can cleanup the cache
                }//foreach loop to edit spike history to remove entries
                // The period is marked unchecked even for ResetOnly and for spikes that were
                // excluded, so spike detection can run over it again.
                SpikeRemoval.RemoveCheckedTimeperiod(aTP);
            }//end foreach period to undo
            Util.TaskControl.StopTrackingProgress();
            // Only the cache around touched spike locations is cleared. An abort still clears what
            // was touched before the break.
            SelectivelyClearCache(LocationsTouched);
            if (Util.TaskControl.Abort)
            {
                AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Resetting of spike removal was aborted.");
            }
            else
            {
                AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Resetting of spike detection and removal has been completed for the timeperiod list.");
            }
        }

        public void UndoAndResetAllSpikes()
        {
            foreach (Processing.Spikes.Spike aSpike in SpikeRemoval.SpikeHistory)
            {
                //find the spike in the data and undo the spike removal
                Processing.Spikes.SpikeProcessing.UndoSpikeRemoval(aSpike, ProjectData.GetMassDataList(aSpike.Element));
            }
            // History is cleared after every spike has been undone, because the undo loop
            // enumerates that same history.
            SpikeRemoval.ClearHistory();
            ClearAllCachedValues();
            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spike detection and removal has been reset.");
        }

        public bool CanUndoAASs()
        {
            return AnalysisLog.CanRestoreBaseAnalysisList();
        }

        public void UndoAASs()
        {
            AnalysisLog.RestoreBaseAnalysisList();
            // not strictly necessary, but doesn't cost much
            AASDebug_v1 = null;
            return;
        }

        /// <summary>
        /// Save BaseAnalysisList to backup(overwritting any previous backup) and reset AASDebug_v1.
        /// </summary>
        public void BackupAnalysisListForAASs()
        {
            AnalysisLog.SaveBaseAnalysisList();
            AASDebug_v1 = new Processing.AAS.AASDebug_v1();
        }

        public void ThrowAwayAnalysisListBackup()
        {
            AnalysisLog.ClearBaseAnalysisList();
            AASDebug_v1 = null;
        }

        /// <summary>
        /// Runs the entire AASs routine.
        /// </summary>
        /// <param name="HonourAssignedQSs"></param>
        /// <returns></returns>
        public bool FindAASs(bool HonourAssignedQSs)
        {
            List<Processing.AAS.AAS.AASTestType> TestsToRun = new List<Processing.AAS.AAS.AASTestType>() { Processing.AAS.AAS.AASTestType.MajorElements, Processing.AAS.AAS.AASTestType.Composition, Processing.AAS.AAS.AASTestType.TraceElements };

            // cleanup anything left over from a prior failed run
            UndoAASs();

            // FindAASs shouldn't change ReviewStatus for any AnalysisLogEntries, but it relies on them being ReviewStatus.NoReview
            // so it will first undo any changes.

            List<Analysis.AnalysisLogEntry> LogEntries = new List<Analysis.AnalysisLogEntry>();
            foreach (Analysis.AnalysisLogEntry AnEntry in AnalysisLog.AnalysisList)
            {
                LogBook.LogBookEntry LBEntry = LogBookLedger.GetContainingSample(AnEntry.IntegrationPeriods);
                // Only entries inside a logged sample whose type is not locked at review are
                // processed. Entries outside the Log Book, or in locked samples, keep their place
                // in the list unchanged.
                if (LBEntry != null && !LBEntry.LogBookEntryType.IsLockedAtAnalysisLogReview())
                {
                    LogEntries.Add(AnEntry);
                }
            }

            string ErrorMessage;
            bool Result = FindAASs(HonourAssignedQSs, LogEntries, TestsToRun, out ErrorMessage);
            if (!Result)
            {
                // FindAASs hasn't worked, something is wrong.
                AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "Error running Auto Analysis Selection routine: " + ErrorMessage);
            }
            return Result;
        }

        /// <summary>
        /// Returns false in the event of a failure or abortion.
        /// </summary>
        /// <param name="HonourAssignedQSs"></param>
        /// <param name="AnalysisLogEntries"></param>
        /// <param name="TestsToRun"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public bool FindAASs(bool HonourAssignedQSs, List<Analysis.AnalysisLogEntry> AnalysisLogEntries, List<Processing.AAS.AAS.AASTestType> TestsToRun, out string ErrorMessage)
        {
            if (AnalysisLogEntries == null || AnalysisLogEntries.Count <= 0)
            {
                // nothing was passed in, we've passed - although this is quite odd because it would be
                // reasonable to expect the routine receive a list that contains only NoReview type entries.
                ErrorMessage = "";
                return true;
            }
            // A backup still in place means an earlier run was not undone or discarded. Running
            // again would overwrite that backup in BackupAnalysisListForAASs, and the earlier
            // pre-AAS list would be lost.
            if (CanUndoAASs())
            {
                ErrorMessage = "Base Analysis List must have been already restored before processing for Auto Analysis Selections.";
                return false;
            }
            // Null means run every test. An empty list is refused, because it would pass every
            // period through unchecked.
            if (TestsToRun != null && TestsToRun.Count <= 0)
            {
                ErrorMessage = "Tests list cannot be empty. To run all tests (the default) pass in a null reference.";
                return false;
            }
            // check the list we've been given contains only entries that are in the Analysis List (we're not supposed to process anything else)
            foreach (Analysis.AnalysisLogEntry AnEntry in AnalysisLogEntries)
            {
                // Contains compares against the main list, so an entry that is equal but not in it
                // (by reference or by Equals) is refused and nothing is changed.
                if (!AnalysisLog.AnalysisList.Contains(AnEntry))
                {
                    ErrorMessage = "List to process contains an entry missing from the main Analysis List. This routine can only process entries from the main Analysis List.";
                    return false;
                }
            }

            List<string> QSsEvaluated = Processing.AAS.AAS.GetAvailableQSsInPriorityOrder(this);

            List<Analysis.QuantSetup> TargetQSs = new List<Analysis.QuantSetup>();
            foreach (string QSName in QSsEvaluated)
            {
                // GetByName may return null for a listed name. Null QSs are not filtered out here,
                // and the Count check below only catches an empty priority list.
                TargetQSs.Add(QuantificationSetups.GetByName(QSName));
            }
            if (TargetQSs.Count <= 0)
            {
                ErrorMessage = "Unable to run Auto Analysis Selection routine. No valid QSs to evaluate. Set up at least one QS with at least one mass for major element signal analysis.";
                return false;
            }

            Util.BenchmarkTiming.Start("FindAASs");
            // The backup is taken only after every precondition has passed, so an early validation
            // return leaves no backup behind and CanUndoAASs stays false.
            BackupAnalysisListForAASs();
            List<double> LocationsTouched = new List<double>();
            List<Analysis.AnalysisLogEntry> EntriesToRemove = new List<Analysis.AnalysisLogEntry>();
            List<Analysis.AnalysisLogEntry> EntriesToReplaceWith = new List<Analysis.AnalysisLogEntry>();
            Util.TaskControl.StartTrackingProgress(AnalysisLogEntries.Count);
            Util.TaskControl.Message = "Finding Auto Analysis Selections...";
            foreach (Analysis.AnalysisLogEntry aLogEntry in AnalysisLogEntries)
            {
                if (Util.TaskControl.Abort)
                {
                    // nothing has been changed yet, no need to revert
                    UndoAASs();
                    Util.BenchmarkTiming.Stop("FindAASs");
                    ErrorMessage = "User aborted.";
                    return false;
                }
                Util.TaskControl.IncrementProgress();
                List<Analysis.QuantSetup> PossibleQSsForThisRun = new List<Analysis.QuantSetup>();
                Analysis.QuantSetup AssignedQS = QuantificationSetups.GetByName(aLogEntry.QuantSetupName);
                // The assigned QS is used only when honouring is asked for and its name resolves.
                // Otherwise every target QS is tried in priority order, and that shared list must
                // not be changed.
                if (HonourAssignedQSs && AssignedQS != null)
                {
                    PossibleQSsForThisRun.Add(AssignedQS);
                }
                else
                {
                    // no usable assigned QS, evaluate all target QSs
                    PossibleQSsForThisRun = TargetQSs;
                }

                // a dictionary that has its key being the UniqueName of the QS and with values of a list of timeperiods that pass
                Dictionary<string, List<TimePeriod>> BestUnionsForEachTargetQS = new Dictionary<string, List<TimePeriod>>();

                // get some info for debug
                List<TimePeriod> ValueIPs = new List<TimePeriod>();
                foreach (TimePeriod aIP in aLogEntry.IntegrationPeriods)
                {
                    ValueIPs.Add(aIP.Clone());
                }
                Processing.AAS.AASDebug_SampleRecord_v1 DebugInfo = new Processing.AAS.AASDebug_SampleRecord_v1(aLogEntry.AnalysisHashCode, ValueIPs);
                AASDebug_v1.SampleRecords.Add(DebugInfo);

                foreach (Analysis.QuantSetup aQS in PossibleQSsForThisRun)
                {
                    // Once earlier QSs have claimed every period, nothing is left to test, so the
                    // remaining QSs are skipped and get no entry in BestUnionsForEachTargetQS.
                    if (ValueIPs.Count <= 0)
                    {
                        // all of the time periods have been eliminated earlier in this routine, no need to run
                        // any more QSs
                        break;
                    } // end if

                    // get some info
                    Processing.AAS.AASDebug_RunRecord_v1 RunInfo = new Processing.AAS.AASDebug_RunRecord_v1(aQS.UniqueName, ValueIPs);
                    DebugInfo.RunRecords.Add(RunInfo);

                    // used to record the valid candidates integration periods as they are reduced into
                    List<TimePeriod> IntervalsToEvaluate = new List<TimePeriod>();
                    // these are going to go through a lot of changes unfortunately
                    foreach (TimePeriod aIP in ValueIPs)
                    {
                        IntervalsToEvaluate.Add(aIP.Clone());
                    }

                    if (TestsToRun == null || TestsToRun.Contains(Processing.AAS.AAS.AASTestType.MajorElements))
                    {
                        if (!FindMajorElementAASs(IntervalsToEvaluate, aQS, out IntervalsToEvaluate, out ErrorMessage))
                        {
                            UndoAASs();
                            Util.BenchmarkTiming.Stop("FindAASs");
                            return false;
                        }
                    }
                    // intervals that passed
                    RunInfo.SetAfterMajorElements(IntervalsToEvaluate);

                    if (TestsToRun == null || TestsToRun.Contains(Processing.AAS.AAS.AASTestType.Composition))
                    {
                        if (!FindElementCompositionAASs(IntervalsToEvaluate, aQS, RunInfo, out IntervalsToEvaluate, out ErrorMessage))
                        {
                            UndoAASs();
                            Util.BenchmarkTiming.Stop("FindAASs");
                            return false;
                        }
                    }

                    // intervals that failed Comp checks are removed from RunInfo.InputPeriodsToEvaluate, making the entire picture complicated
                    // to store. First we must remove any intervals that failed from the activePeriods to get a clean list.
                    RunInfo.SetAfterComposition(IntervalsToEvaluate);

                    // do the subtractions necessary to only keep evaluating what is left like it should be
                    ValueIPs = TimePeriodInteractions.NOT(ValueIPs, IntervalsToEvaluate);

                    if (TestsToRun == null || TestsToRun.Contains(Processing.AAS.AAS.AASTestType.TraceElements))
                    {
                        if (!FindTraceElementAASs(IntervalsToEvaluate, aQS, RunInfo, out IntervalsToEvaluate, out ErrorMessage))
                        {
                            UndoAASs();
                            Util.BenchmarkTiming.Stop("FindAASs");
                            return false;
                        }
                    }
                    RunInfo.SetAfterTraceElements(IntervalsToEvaluate);

                    // make var naming less confusing
                    BestUnionsForEachTargetQS[aQS.UniqueName] = IntervalsToEvaluate;
                }//end foreach QS
                // remove aLogEntry from the main Analysis List and add the new interval entries in its place.
                EntriesToRemove.Add(aLogEntry);

                // above we convert the results into sets of TimePeriods for QSs
                foreach (KeyValuePair<string, List<TimePeriod>> akvp in BestUnionsForEachTargetQS)
                {
                    int LogIndex = 1;
                    foreach (TimePeriod aTP in akvp.Value)
                    {
                        // make an entry replacing aLogEntry, but with all the AASish changes
                        Analysis.AnalysisLogEntry replacementEntry = aLogEntry.Clone();
                        replacementEntry.GenerateHashCode();
                        // step 1: set the EntryProvenance
                        replacementEntry.EntryProvenance = Analysis.AnalysisLogEntryProvenance.AAS;
                        // step 2,3 : set QuantSetupName, integration period
                        replacementEntry.QuantSetupName = akvp.Key;
                        replacementEntry.IntegrationPeriods.Clear();
                        replacementEntry.IntegrationPeriods.Add(aTP);
                        // step 4 set a new name to reflect the AAS process that has produced it
                        replacementEntry.Name = replacementEntry.Name + "_" + replacementEntry.QuantSetupName + "_" + LogIndex.ToString();
                        LogIndex++;
                        EntriesToReplaceWith.Add(replacementEntry);
                    }
                }//end foreach new ints
            }//end foreach Log entry
            // remove first because some SourceList candidate entries may be needed in the main Analysis List to be passed to TimePeriodsChanged for cleanup
            foreach (Analysis.AnalysisLogEntry aLogEntry in EntriesToRemove)
            {
                AnalysisLog.AnalysisList.Remove(aLogEntry);
            }
            foreach (Analysis.AnalysisLogEntry aLogEntry in EntriesToReplaceWith)
            {
                AnalysisLog.AnalysisList.Add(aLogEntry);
            }
            AnalysisLog.AnalysisList.Sort();
            AnalysisLog.TimeperiodsChanged();
            Util.BenchmarkTiming.Stop("FindAASs");
            ErrorMessage = "";

            return true;
        }

        /// <summary>
        /// The workhorse Find AASs caller, this is for tests where if the targetQS includes a different number of masses than
        /// the standard or sample, it will fail.
        /// Returns false in the event of a failure.
        /// </summary>
        /// <param name="TargetQS"></param>
        /// <param name="TestPeriods"></param>
        /// <param name="TestsToRun"></param>
        /// <param name="RunDebug"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public bool TestAASs(Analysis.QuantSetup TargetQS, List<TimePeriod> TestPeriods, List<Processing.AAS.AAS.AASTestType> TestsToRun, out Processing.AAS.AASDebug_RunRecord_v1 RunDebug, out string ErrorMessage)
        {
            // any values in TestPeriods that fall outside the LogBook will be ignored.

            if (TestPeriods == null || TestPeriods.Count <= 0)
            {
                // nothing was passed in, we've passed - although this is quite odd because it would be
                // reasonable to expect the routine receive a list of values to test
                RunDebug = null;
                ErrorMessage = "";
                return true;
            }
            if (TestsToRun != null && TestsToRun.Count <= 0)
            {
                RunDebug = null;
                ErrorMessage = "Tests list cannot be empty. To run all tests (the default) pass in a null reference.";
                return false;
            }
            if (TargetQS == null)
            {
                RunDebug = null;
                ErrorMessage = "Unable to test Auto Analysis Selection routine. QS cannot be null.";
                return false;
            }

            Util.BenchmarkTiming.Start("TestAASs");

            // used to record the valid candidates integration periods as they are reduced into
            List<TimePeriod> ValueIPs = new List<TimePeriod>();
            // these are going to go through a lot of changes unfortunately
            foreach (TimePeriod aIP in TestPeriods)
            {
                ValueIPs.Add(aIP.Clone());
            }

            RunDebug = new Processing.AAS.AASDebug_RunRecord_v1(TargetQS.UniqueName, ValueIPs);

            if (TestsToRun == null || TestsToRun.Contains(Processing.AAS.AAS.AASTestType.MajorElements))
            {
                if (!FindMajorElementAASs(ValueIPs, TargetQS, out ValueIPs, out ErrorMessage))
                {
                    Util.BenchmarkTiming.Stop("TestAASs");
                    return false;
                }
            }
            RunDebug.SetAfterMajorElements(ValueIPs);

            if (TestsToRun == null || TestsToRun.Contains(Processing.AAS.AAS.AASTestType.Composition))
            {
                if (!FindElementCompositionAASs(ValueIPs, TargetQS, RunDebug, out ValueIPs, out ErrorMessage))
                {
                    Util.BenchmarkTiming.Stop("TestAASs");
                    return false;
                }
            }
            RunDebug.SetAfterComposition(ValueIPs);

            if (TestsToRun == null || TestsToRun.Contains(Processing.AAS.AAS.AASTestType.TraceElements))
            {
                if (!FindTraceElementAASs(ValueIPs, TargetQS, RunDebug, out ValueIPs, out ErrorMessage))
                {
                    Util.BenchmarkTiming.Stop("TestAASs");
                    return false;
                }
            }
            RunDebug.SetAfterTraceElements(ValueIPs);

            Util.BenchmarkTiming.Stop("TestAASs");
            ErrorMessage = "";

            return true;
        }

        public bool FindMajorElementAASs(List<TimePeriod> IntegrationPeriods, Analysis.QuantSetup aQS, out List<TimePeriod> SelectedIntegrationPeriods, out string ErrorMessage)
        {
            SelectedIntegrationPeriods = new List<TimePeriod>();
            if (IntegrationPeriods == null || IntegrationPeriods.Count <= 0)
            {
                ErrorMessage = "";
                return true;
            }
            if (aQS == null)
            {
                ErrorMessage = "Missing QS";
                return false;
            }
            Util.BenchmarkTiming.Start("FindAASs.MajorElements");
            foreach (TimePeriod IntPer in IntegrationPeriods)
            {
                // get the major element mass list
                List<TimePeriod> PriorSelectedIP;
                if (!Processing.AAS.AAS_Stage1_Step1.RunAAS_Stage1_Step1(this, aQS, IntPer, out PriorSelectedIP, out ErrorMessage))
                {
                    Util.BenchmarkTiming.Stop("FindAASs.MajorElements");
                    return false;
                }
                if (PriorSelectedIP.Count > 0)
                {
                    SelectedIntegrationPeriods.AddRange(PriorSelectedIP);
                }
            }
            Util.BenchmarkTiming.Stop("FindAASs.MajorElements");
            ErrorMessage = "";
            return true;
        }

        public bool FindElementCompositionAASs(List<TimePeriod> IntegrationPeriods, Analysis.QuantSetup aQS, Processing.AAS.AASDebug_RunRecord_v1 DebugInfo, out List<TimePeriod> SelectedIntegrationPeriods, out string ErrorMessage)
        {
            SelectedIntegrationPeriods = new List<TimePeriod>();
            if (IntegrationPeriods == null || IntegrationPeriods.Count <= 0)
            {
                ErrorMessage = "";
                return true;
            }
            if (aQS == null)
            {
                ErrorMessage = "Missing QS";
                return false;
            }

            Util.BenchmarkTiming.Start("FindAASs.MajorElements.Composition");
            foreach (TimePeriod IntPer in IntegrationPeriods)
            {
                // get the matching logbook entry
                LogBook.LogBookEntry ContainingSample = LogBookLedger.GetContainingSample(IntPer);
                if (ContainingSample == null)
                {
                    ErrorMessage = "Integration period falls outside of Log Book.";
                    Util.BenchmarkTiming.Stop("FindAASs.MajorElements.Composition");
                    return false;
                }
                // The single & evaluates both sides. Standards, and QSs without effective
                // composition rules, bypass the check and pass every period.
                if (!ContainingSample.LogBookEntryType.IsAStandard() & aQS.Applicability.CompositionRulesEffective())
                {
                    // make and quantify a result set to see if the entry is ok
                    Analysis.AnalysisLogEntry TempEntry = new Analysis.AnalysisLogEntry();
                    TempEntry.IntegrationPeriods.Add(IntPer);
                    TempEntry.QuantSetupName = aQS.UniqueName;
                    TempEntry.InternalStandardCompositions.AddRange(ContainingSample.Compositions);
                    TempEntry.StoichNormalisationTotalValue = aQS.NormCalculationTotalValue.Clone();
                    Analysis.QuantResultObjectRow TempSample = new Analysis.QuantResultObjectRow(LogBookLedger.GetContainingSample(IntPer), TempEntry, aQS);
                    TempSample.PreFill(this);

                    /* if major element results exist for TempEntry in the current QS, they are replaced, but the memory pointers
                     * to the old results must be updated everywhere or else the cache can get out of sync with the 
                     * results as they recalculate. 
                     */
                    ComputeQuantResultRow(TempSample);

                    // get a list of the QSs for sec std correction
                    List<Analysis.QuantSetup> iList;
                    if (!IdentifyValidQSsForSecStdCorrection(out iList, out ErrorMessage))
                    {
                        Util.BenchmarkTiming.Stop("FindAASs.MajorElements.Composition");
                        return false;
                    }
                    // put it in the sec std correction container.
                    SecStdCorrections.AllocateToResultRow(TempSample, this, iList);
                    // to generate totals we need to know the corrections etc
                    TempSample.ComputeTotals(this);
                    if (TempSample.AnyErrorsInTotal())
                    {
                        DebugInfo.AddCompFailure(IntPer, "Top Level Error(s)" + Environment.NewLine + String.Join(Environment.NewLine, TempSample.CollateTotalTopLevelError().ToArray()));
                        //continue with the next IP
                        continue;
                    }
                    TempSample.NormaliseComposition(this);
                    // in v1.0.8: changed from doubles to row objects
                    Dictionary<Chem.ElementSymbol, Analysis.QuantResultElementObject> CompDict = TempSample.GetElementalComposition(this);
                    // for what follows, look only at composition rules
                    // redo 2023/01/10, line below 
                    aQS.Applicability.AppStyle = Analysis.QSApplicabilityStyle.Composition;
                    string FailureMessage;
                    if (!aQS.Applicability.IsApplicable(CompDict, out FailureMessage))
                    {
                        DebugInfo.AddCompFailure(IntPer, FailureMessage);
                        continue;
                    }
                    // checks ok, import the value
                    SelectedIntegrationPeriods.Add(IntPer);
                }
                else
                {
                    SelectedIntegrationPeriods.Add(IntPer);
                }
            }
            Util.BenchmarkTiming.Stop("FindAASs.MajorElements.Composition");
            ErrorMessage = "";
            return true;
        }

        public bool FindTraceElementAASs(List<TimePeriod> IntegrationPeriods, Analysis.QuantSetup aQS, Processing.AAS.AASDebug_RunRecord_v1 DebugInfo, out List<TimePeriod> SelectedIntegrationPeriods, out string ErrorMessage)
        {
            SelectedIntegrationPeriods = new List<TimePeriod>();
            if (IntegrationPeriods == null || IntegrationPeriods.Count <= 0)
            {
                ErrorMessage = "";
                return true;
            }
            if (aQS == null)
            {
                ErrorMessage = "Missing QS";
                return false;
            }

            // When disabled, periods go through unchanged but cloned, so later edits to the output
            // cannot reach the caller's list.
            if (aQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Disabled")
            {
                foreach (TimePeriod IntPer in IntegrationPeriods)
                {
                    SelectedIntegrationPeriods.Add(IntPer.Clone());
                }
                ErrorMessage = "";
                return true;
            }

            Util.BenchmarkTiming.Start("FindAASs.TraceElements");
            List<TimePeriod> CleanIntervals = new List<TimePeriod>();
            List<TimePeriod> InclusionIntervals = new List<TimePeriod>();
            foreach (TimePeriod IntPer in IntegrationPeriods)
            {
                List<TimePeriod> PriorCleanIP;
                List<TimePeriod> PriorInclusionIP;
                if (!Processing.AAS.AAS_Stage2.RunAAS_Stage2(this, aQS, IntPer, out PriorCleanIP, out PriorInclusionIP, out ErrorMessage))
                {
                    Util.BenchmarkTiming.Stop("FindAASs.TraceElements");
                    return false;
                }
                if (PriorCleanIP.Count > 0)
                {
                    CleanIntervals.AddRange(PriorCleanIP);
                }
                if (PriorInclusionIP.Count > 0)
                {
                    InclusionIntervals.AddRange(PriorInclusionIP);
                }
            }

            // blind change to the format following 2023 code review. If found to be a problem then put 
            // back pre-review code
            DebugInfo.SetTraceElementResults(CleanIntervals, InclusionIntervals);

            // now need to look at the possible options.
            // previously if both options were selected the output was always cleaned and inclusion. Having both options selected
            // results in the same, but if one is cleaned none should be included regardless of size of Inclusion result.
            if (aQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Free of Inclusions" | 
                (aQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Both" && CleanIntervals.Count > 0))
            {
                // add Clean results
                SelectedIntegrationPeriods.AddRange(CleanIntervals);
            }
            if (aQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Inclusions" | 
                (aQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Both" && CleanIntervals.Count <= 0))
            {
                // add Inclusion results
                SelectedIntegrationPeriods.AddRange(InclusionIntervals);
            }
            // Clean and inclusion results are gathered separately, so sorting restores time order
            // in the combined output.
            SelectedIntegrationPeriods.Sort();

            Util.BenchmarkTiming.Stop("FindAASs.TraceElements");
            ErrorMessage = "";
            return true;
        }

        public void GetAcceptableRelativeLaserTimeWindows(bool CheckStableSignalTimes, out TimePeriod ExpectedWindow_LaserTimes, out TimePeriod ExpectedWindow_StableSignalTimes)
        {
            double TolerancePlusMinus = Options.GetOption("LaserTimes.001.ExpectedTimeWindow").DoubleValue;
            List<double> SourceLaserArrivalTimes = new List<double>();
            List<double> SourceStableSignalTimes = new List<double>();

            // An empty Log Book gives zero-width windows instead of taking a median of nothing.
            if (LogBookLedger.Log.Count <= 0)
            {
                ExpectedWindow_LaserTimes = new TimePeriod(0.0, 0.0);
                ExpectedWindow_StableSignalTimes = new TimePeriod(0.0, 0.0);
                return;
            }

            //gather data
            foreach (LogBook.LogBookEntry aLBEntry in LogBookLedger.Log)
            {
                double? aLaserTime = LaserTimes.GetAerosolArrivalTime(aLBEntry.SampleSpan);
                if (aLaserTime != null)
                {
                    double SampleSpanRelativeTimepoint = aLBEntry.GetSampleSpanRelativeTimepoint((double)aLaserTime);
                    SourceLaserArrivalTimes.Add(SampleSpanRelativeTimepoint);
                    if (CheckStableSignalTimes)
                    {
                        double? aSigTime = LaserTimes.GetStableSignalTime(aLBEntry.SampleSpan);
                        if (aSigTime != null)
                        {
                            // the difference=how long before the SSST the laser arrival is
                            double SignalDiff = (double)aSigTime - (double)aLaserTime;
                            SourceStableSignalTimes.Add(SignalDiff);
                        }
                    }
                }//end if laser time exists
            }

            // Only samples that have an arrival time contribute. Stable-signal differences are
            // gathered only when an arrival time also exists, so each difference is stable time
            // minus arrival time for the same span.
            double MedianRelativeLaserTime = ValueStats.Median<double>(SourceLaserArrivalTimes);
            double MedianRelativeStableSignalTimeDifference = 0.0;
            if (CheckStableSignalTimes)
            {
                //only meaningful if an actual sample span is possible
                MedianRelativeStableSignalTimeDifference = ValueStats.Median<double>(SourceStableSignalTimes);
            }
            // The window is the median plus or minus the tolerance. For example, a median of 12.0
            // with tolerance 2.5 gives [9.5, 14.5].
            ExpectedWindow_LaserTimes = new TimePeriod(MedianRelativeLaserTime - TolerancePlusMinus, MedianRelativeLaserTime + TolerancePlusMinus);
            ExpectedWindow_StableSignalTimes = new TimePeriod(0.0, 0.0);
            if (CheckStableSignalTimes)
            {
                ExpectedWindow_StableSignalTimes = new TimePeriod(MedianRelativeStableSignalTimeDifference - TolerancePlusMinus, MedianRelativeStableSignalTimeDifference + TolerancePlusMinus);
            }
        }

        public List<Processing.LaserTimes.LaserTimeProblem> ReportOnLaserTimes(bool CheckStableSignalTimes)
        {
            TimePeriod ExpectedWindow_LaserTimes;
            TimePeriod ExpectedWindow_StableSignalTimes;
            GetAcceptableRelativeLaserTimeWindows(CheckStableSignalTimes, out ExpectedWindow_LaserTimes, out ExpectedWindow_StableSignalTimes);

            //write final log
            List<Processing.LaserTimes.LaserTimeProblem> TheProblemsThatHaveBeenDiscovered = new List<Processing.LaserTimes.LaserTimeProblem>();
            foreach (LogBook.LogBookEntry aLBEntry in LogBookLedger.Log)
            {

                Processing.LaserTimes.LaserTimeProblemType ARProblem = Processing.LaserTimes.LaserTimeProblemType.None;
                Processing.LaserTimes.LaserTimeProblemType ASSTProblem = Processing.LaserTimes.LaserTimeProblemType.None;
                double? aLaserArrivalTime = LaserTimes.GetAerosolArrivalTime(aLBEntry.SampleSpan);
                double SampleSpanRelativeLaserArrivalTime=0.0;
                if (aLaserArrivalTime == null)
                {
                    ARProblem = Processing.LaserTimes.LaserTimeProblemType.MissingTime;
                }
                else
                {
                    SampleSpanRelativeLaserArrivalTime = aLBEntry.GetSampleSpanRelativeTimepoint((double)aLaserArrivalTime);
                    if (!ExpectedWindow_LaserTimes.Contains(SampleSpanRelativeLaserArrivalTime))
                    {
                        ARProblem = Processing.LaserTimes.LaserTimeProblemType.AnomalousTime;
                    }
                    // Stable-signal checks need a valid arrival time, so a sample with no arrival
                    // time reports only the arrival problem.
                    if (CheckStableSignalTimes)
                    {
                        double? aStableSignalTime = LaserTimes.GetStableSignalTime(aLBEntry.SampleSpan);
                        double SampleSpanRelativeStableSignalTime=0.0;
                        if (aStableSignalTime == null)
                        {
                            ASSTProblem = Processing.LaserTimes.LaserTimeProblemType.MissingTime;
                        }
                        else
                        {
                            SampleSpanRelativeStableSignalTime = aLBEntry.GetSampleSpanRelativeTimepoint((double)aStableSignalTime);
                            // The stable-signal window is set relative to this sample's own
                            // arrival time. For example, an arrival at 10 with a difference window
                            // of [3, 7] expects the stable signal within [13, 17].
                            TimePeriod ExpectedActualTime = new TimePeriod(SampleSpanRelativeLaserArrivalTime + ExpectedWindow_StableSignalTimes.StartTime, SampleSpanRelativeLaserArrivalTime + ExpectedWindow_StableSignalTimes.EndTime);
                            if (!ExpectedActualTime.Contains(SampleSpanRelativeStableSignalTime))
                            {
                                ASSTProblem = Processing.LaserTimes.LaserTimeProblemType.AnomalousTime;
                            }
                        }
                        //check for reversal only if nothing is missing
                        if (ARProblem != Processing.LaserTimes.LaserTimeProblemType.MissingTime && ASSTProblem != Processing.LaserTimes.LaserTimeProblemType.MissingTime)
                        {
                            if (SampleSpanRelativeLaserArrivalTime > SampleSpanRelativeStableSignalTime)
                            {
                                ARProblem = Processing.LaserTimes.LaserTimeProblemType.TimesReversed;
                                ASSTProblem = Processing.LaserTimes.LaserTimeProblemType.TimesReversed;
                            }
                        }
                    }
                }
                if ((ARProblem != Processing.LaserTimes.LaserTimeProblemType.None) | (ASSTProblem != Processing.LaserTimes.LaserTimeProblemType.None))
                {
                    // IndexOf returns the first equal entry, so duplicate Log Book entries would
                    // report the same index.
                    TheProblemsThatHaveBeenDiscovered.Add(new Processing.LaserTimes.LaserTimeProblem(LogBookLedger.Log.IndexOf(aLBEntry), aLBEntry, ARProblem, ASSTProblem));
                }
            }
            return TheProblemsThatHaveBeenDiscovered;
        }

    }
}
