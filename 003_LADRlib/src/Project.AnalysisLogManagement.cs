/*
 * Edits the analysis log (removing entries or integration periods, moving a period, copying an
 * entry to other samples, filling values down a list) and keeps spike removal in step with those
 * edits. It also checks whether entries have complete internal standard data, dispatches raw and
 * normalised signal clean-up by version, and detects and undoes spikes over sets of time periods.
 * Each edit first finds the sample in LogBookLedger that holds the entry's periods. Entries inside
 * calibration-standard samples are handed to the CALANLYS_*_AUTOSYNC routines, and all others
 * change AnalysisLog directly. The log is edited first and UndoAndResetSpikes then runs on the
 * affected periods. DetectAndRemoveSpikes runs last, and only when the project's automatic signal
 * option is on. The SpikeRemoval ledger records which periods were checked at which level and
 * which spikes were removed, so repeated requests skip work already done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using System.Xml.Serialization;
using System.Windows.Forms;

using LADRlib.Data;
using LADRlib.Chem;
using LADRlib.Processing.Spikes;
using LADRlib.MathLib;
using LADRlib.Util;
using LADRlib.Analysis;
using LADRlib.SRM;
using LADRlib.Calibration;
using LADRlib.Background;
using LADRlib.Plotting;
using LADRlib.Processing;



namespace LADRlib
{
    public partial class Project
    {
        #region Interaction Logic

        #region Analysis Log Management
        
        #region Analysis Log Management
                        

        //////////////////////////////////////////////////////
        // The following two methods remove SpikeHistory records 
        // that overlap an removed item, then reapplies spike
        // removal for those spikes to the data.

        public void ANLYS_RemoveAnalysisLogIntegrationPeriod(Analysis.AnalysisLogEntry TheAO, MathLib.TimePeriod TheTP, bool KeepAO)
        {
            // A null entry returns at once, so neither the log nor the spike data is touched.
            if (TheAO == null) return;

            // The sample holding the entry's periods picks the route. Periods inside a
            // calibration-standard sample are removed by the calibration routine. Entries with no
            // containing sample, or in any other sample type, are removed from AnalysisLog
            // directly.
            LogBook.LogBookEntry AOParentEntry = LogBookLedger.GetContainingSample(TheAO.IntegrationPeriods);

            if( AOParentEntry != null && AOParentEntry.LogBookEntryType.IsA(LogBook.SampleType.CalibrationStandard) )
            {
                CALANLYS_RemoveCalibrationTimeperiod_AUTOSYNC(TheTP, KeepAO);
            }
            else
            {
                AnalysisLog.RemoveIntegrationTimePeriod(TheTP, KeepAO);
            }

            // This runs after the removal, so GetAllIntegrationperiods no longer returns TheTP.
            // The removed period is the first list and every remaining period is the second.
            UndoAndResetSpikes(new List<MathLib.TimePeriod>() { TheTP }, AnalysisLog.GetAllIntegrationperiods(),  SpikeResetAction.UndoAndReset);

            return;

            
        }

        /// <summary>
        /// Sorts every current log entry's periods into two lists, those of entries being deleted
        /// and those of entries being kept. One UndoAndResetSpikes call covers both lists before
        /// any entry is removed. Each entry is then removed through ANLYS_RemoveAnalysisLogEntry,
        /// which does its own routing and spike reset. An entry in ToDelete that is not in the log
        /// adds no periods to the first list, but it is still passed to the removal call.
        /// </summary>
        public void ANLYS_RemoveAnalysisLogEntries( List<AnalysisLogEntry> ToDelete )
        {
            // Delete all the integration periods from the entries being deleted
            // Then take all remaining integration periods and see if they need to be reapplied

            List<MathLib.TimePeriod> TimePeriodsToReApply = new List<MathLib.TimePeriod>();
            List<MathLib.TimePeriod> TimePeriodsToReRemove = new List<MathLib.TimePeriod>();

            // The loop walks the log rather than ToDelete, so the periods of every entry being
            // kept reach the reapply list.
            for (int i = 0; i < AnalysisLog.AnalysisList.Count; i++)
            {
                if (ToDelete.Contains(AnalysisLog.AnalysisList[i]))
                {
                    // Clear the old spikes
                    TimePeriodsToReRemove.AddRange(AnalysisLog.AnalysisList[i].IntegrationPeriods);
                }
                else
                {
                    TimePeriodsToReApply.AddRange(AnalysisLog.AnalysisList[i].IntegrationPeriods);
                }
            }

            // At this point every entry is still in the log. The entries are removed only in the
            // loop below.
            UndoAndResetSpikes(TimePeriodsToReRemove, TimePeriodsToReApply, SpikeResetAction.UndoAndReset);


            for (int i = 0; i < ToDelete.Count; i++)
            {
                ANLYS_RemoveAnalysisLogEntry(ToDelete[i]);
            }

            
            
        }

        /// <summary>
        /// Removes one entry. If the entry lies in a calibration-standard sample, each of its
        /// periods is removed through the calibration routine. Otherwise the entry is removed from
        /// AnalysisLog and spikes are reset. OldAO must not be null, because its IntegrationPeriods
        /// are read straight away.
        /// </summary>
        public void ANLYS_RemoveAnalysisLogEntry(AnalysisLogEntry OldAO)
        {
            LogBook.LogBookEntry AOParentEntry = LogBookLedger.GetContainingSample(OldAO.IntegrationPeriods);

            if (AOParentEntry != null && AOParentEntry.LogBookEntryType.IsA(LogBook.SampleType.CalibrationStandard))
            {
                // Break the calibration AnalysisLogEntry into parts, and remove that instead

                foreach ( MathLib.TimePeriod TP in new List<MathLib.TimePeriod>(OldAO.IntegrationPeriods) )
                {
                    // The foreach walks a copy of the period list, so it stays valid if this call
                    // changes OldAO.IntegrationPeriods. KeepAO is false for every period here.
                    CALANLYS_RemoveCalibrationTimeperiod_AUTOSYNC(TP,false);
                }
            }
            else
            {
                // Non-calibration entries skip the calibration routines and only leave the
                // analysis log.
                ANLYS_RemoveAnalysisLogEntry_NOSYNC(OldAO);
            }

            
        }

        /// <summary>
        /// Takes the entry out of AnalysisLog without calibration handling, then resets spikes. The
        /// entry's periods are passed for undoing and the log's remaining periods for reapplying.
        /// </summary>
        private void ANLYS_RemoveAnalysisLogEntry_NOSYNC(AnalysisLogEntry OldAO)
        {
            // List.Remove drops only the first matching reference, so the loop repeats until no
            // copy of the entry remains. TimeperiodsChanged is called after each removal.
            while (AnalysisLog.AnalysisList.Contains(OldAO))
            {
                AnalysisLog.AnalysisList.Remove(OldAO);
                AnalysisLog.TimeperiodsChanged();
            }

            // The entry is already gone from the log here, so the second list holds only the
            // periods of other entries.
            UndoAndResetSpikes(OldAO.IntegrationPeriods, AnalysisLog.GetAllIntegrationperiods(), SpikeResetAction.UndoAndReset);

            return;
        }

        /// <summary>
        /// Replaces OldTP with NewTP on one entry. Calibration-standard samples go through the
        /// calibration update routine. Other entries update AnalysisLog, then reset spikes for
        /// OldTP against all remaining periods. Whichever route is taken, automatic signal spike
        /// detection then runs on NewTP alone. ANLYS_FillDown calls this method for each period
        /// when it fills down integration durations.
        /// </summary>
        public void ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod ( Analysis.AnalysisLogEntry TheAO, TimePeriod OldTP, TimePeriod NewTP )
        {
            LogBook.LogBookEntry AOParentEntry = LogBookLedger.GetContainingSample(TheAO.IntegrationPeriods);

            if (AOParentEntry != null && AOParentEntry.LogBookEntryType.IsA(LogBook.SampleType.CalibrationStandard))
            {
                CALANLYS_UpdateCalibrationTimeperiod_AUTOSYNC(OldTP, NewTP);
            }
            else
            {
                AnalysisLog.UpdateIntegrationTimePeriod(TheAO, OldTP, NewTP);

                UndoAndResetSpikes(new List<MathLib.TimePeriod>() { OldTP }, AnalysisLog.GetAllIntegrationperiods(), SpikeResetAction.UndoAndReset);
            }

                   
            // This check runs for both routes. Only the new period is searched, at the processing
            // level set in the project options.
            if( Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this) )
            {
                DetectAndRemoveSpikes(new List<MathLib.TimePeriod>() { NewTP }, false, Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
                AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spikes removed automatically from the edited time period in analysis log entry.");
            }
        }

        /// <summary>
        /// Recomputes InternalStandardsCompleteFlag on every log entry. Returns true only when
        /// every entry is complete.
        /// </summary>
        public bool ANLYS_UpdateAnalysisLogInternalStandardFlags()
        {
            bool Result = true;

            foreach (Analysis.AnalysisLogEntry AO in AnalysisLog.AnalysisList)
            {
                // The check is placed before "&& Result" so it runs for every entry. If Result
                // came first, the first false would short-circuit the rest and leave their flags
                // stale.
                Result = ANLYS_IsInternalStandardListComplete(AO) && Result;
            }

            return Result;
        }
        
        /// <summary>
        /// Sets AO.InternalStandardsCompleteFlag and returns the same value. The outcome depends on
        /// the entry's quant setup, looked up by name, and on the sample that contains the entry's
        /// total span. Standards are checked against their SRM's compositions. Unknowns are checked
        /// against the compositions stored on the entry. Every internal standard isotope that the
        /// setup uses for trace elements must be present with a weight percent above zero.
        /// </summary>
        public bool ANLYS_IsInternalStandardListComplete(Analysis.AnalysisLogEntry AO)
        {
            // The flag is cleared first, so each early "return false" below also leaves it false.
            // The flag is true only on paths that set it explicitly.
            AO.InternalStandardsCompleteFlag = false;
            Analysis.QuantSetup QS = QuantificationSetups.GetByName(AO.QuantSetupName);
            LogBook.LogBookEntry LBE = LogBookLedger.GetContainingSample(AO.GetTotalIntegrationSpan());

            // If it's a standard, then we need to refer to the info in the SRM in the logbook, not in the AO itself.
            // This allows the IS composition to change over time....
            // The following is probably not a great thing to do, but the idea is to allow a few common inconsistencies to fall away under certain circumstances

            if (QS == null)
            {
                // With no quant setup found, an entry inside any standard sample counts as
                // complete. Anything else, including an entry with no containing sample, does not.
                if (LBE != null && LBE.LogBookEntryType.IsAStandard())
                {
                    AO.InternalStandardsCompleteFlag = true;
                }
                else
                {
                    AO.InternalStandardsCompleteFlag = false;
                }

                return (AO.InternalStandardsCompleteFlag);
            }
           

            // When trace element quantification is off, no internal standard is needed, so the
            // entry counts as complete.
            if ( QS.EnableTraceElementQuant == false ) 
            {
                AO.InternalStandardsCompleteFlag = true;
                return true;
            }


            

            // Normalisation calculation types take no internal standard compositions. Standards
            // pass outright. Other entries need a positive normalisation total: a total of 100
            // passes, while 0 or a negative value fails.
            if ( QS.QuantCalculationType == QuantCalcType.NORM || 
                 QS.QuantCalculationType == QuantCalcType.NORM_IS )
            {
                if (LBE != null && LBE.LogBookEntryType.IsAStandard())
                {
                    AO.InternalStandardsCompleteFlag = true;
                }
                else
                {                    
                    AO.InternalStandardsCompleteFlag = (AO.StoichNormalisationTotalValue.Number > 0.00);                    
                }
                return (AO.InternalStandardsCompleteFlag);
            }


            // These are the isotopes that must be covered. A null or empty list fails the check,
            // and the flag stays false.
            List<Isotope> TheISs = QS.GetAllInternalStandardsForTraceElements();

            if (TheISs == null) return false;

            if ( TheISs.Count <= 0 ) return false;

            // For standard samples the SRM named on the logbook entry supplies the compositions,
            // and whatever the entry itself holds is ignored.
            if (LBE != null && LBE.LogBookEntryType.IsAStandard() )
            {
                // The composition should come from the SRM, not from the AO...

                SRM.SRM TheMatchingSRM = StandardReferenceMaterials.GetByName ( LBE.SRMName );

                // A missing SRM, or one with a null or empty composition list, fails the check.
                if ( TheMatchingSRM == null ) return false;

                if ( TheMatchingSRM.Compositions == null ) return false;

                if ( TheMatchingSRM.Compositions.Count <= 0 ) return false;

                foreach (Isotope IS in TheISs)
                {
                    // Is it totally missing?
                    if ( TheMatchingSRM.CheckComp(IS) == SRM.CompositionType.None ) return false;

                    // Each isotope must both appear in the SRM and have a weight percent above
                    // zero. The first isotope that fails ends the check.
                    if (TheMatchingSRM.GetComposition(IS.Symbol).WeightPercent.Number <= 0.00) return false;  // Fail if the composition is zero.
                }
            }
            else
            {
                // For non-standards the entry's own internal standard compositions are checked,
                // with the same two tests per isotope.
                if (AO.InternalStandardCompositions == null) return false;  // If there are no compositions

                if (AO.InternalStandardCompositions.Count <= 0) return false;   // If there are no compositions

                foreach (Isotope IS in TheISs)
                {
                    // Is it totally missing?
                    if (AO.IsInternalStandardPresent(IS.Symbol) == false) return false;

                    if (AO.GetInternalStandardComposition(IS.Symbol).WeightPercent.Number <= 0.00) return false;  // Fail if the composition is zero.
                }
            }
            
            // This is reached only when every required isotope passed on the branch that applied.
            AO.InternalStandardsCompleteFlag = true;
            return true;
        }
                



        /// <summary>
        /// Copies the integration layout of one entry onto every other sample of the given types.
        /// Each period is expressed relative to the source sample's span and then mapped into each
        /// target sample's span. A target gets a new entry only if all its mapped periods fit
        /// inside its span and can be added. Sample names and, for unknowns, sample compositions
        /// are copied onto the new entries. Automatic spike detection then runs over the new
        /// periods only.
        /// </summary>
        public void ANLYS_CopyToAllSamples(AnalysisLogEntry anALE, List<LogBook.SampleType> CopyToTypes)
        {
            if ( anALE == null) 
            {
                AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "Project method ANLYS_CopyToAllSamples() was passed a null AnalysisLogEntry.");
                return;
            }

            // An entry with no periods has no first period from which to build a new entry, so the
            // method stops here.
            if(anALE.IntegrationPeriods.Count <=0 )
            {
                AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "Project method ANLYS_CopyToAllSamples() was passed an AnalysisLogEntry with no integration periods.");
                return;
            }

            // The source sample is needed as the reference for the relative time periods below.
            LogBook.LogBookEntry OldLBEntry = LogBookLedger.GetContainingSample(anALE.IntegrationPeriods);

            if (OldLBEntry == null)
            {
                AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "Project method ANLYS_CopyToAllSamples() was passed an AnalysisLogEntry that had no sample.");
                return;
            }

            // Create a list of relative integration periods.
            // Any new analysis entry needs to have its first point inside the sample span to be created.

            List<MathLib.TimePeriod> RelativeTPs = new List<MathLib.TimePeriod>( anALE.IntegrationPeriods.Count);
            
            foreach (MathLib.TimePeriod TP in anALE.IntegrationPeriods)
            {
                // The relative periods are computed once against the source sample and reused for
                // every target sample.
                RelativeTPs.Add(OldLBEntry.GetSampleSpanRelativeTimeperiod(TP));
            }


            List<MathLib.TimePeriod> TimePeriodsToReApply = new List<MathLib.TimePeriod>();

            // TAsk is to check each log book entry
            // If it's in the copy list, create an analysis log entry with the same integration periods on it.
            // Make the same duration the same as the current anl entry.
            // At the end, copy down the name and compositions found in the log book.

            int SkipCount = 0;

            // Only the source sample itself and samples whose type is not in CopyToTypes are
            // skipped.
            foreach ( LogBook.LogBookEntry LBE in LogBookLedger.Log )
            {
                // Don't add it to itself.
                if ((LBE!=OldLBEntry) && LBE.LogBookEntryType.IsA(CopyToTypes))
                {
                    // Work out new time coords (cropped to end of sample span.)

                    MathLib.TimePeriod NewSampleTimePeriod = LBE.GetSampleSpanAbsoluteTimeperiod(RelativeTPs[0]);

                    // A mapped period that overlaps the target span is cropped to it. For example,
                    // with a span of 200–250 a mapped period of 240–260 becomes 240–250. A period
                    // with no overlap is left uncropped, and the Contains test below then decides
                    // whether it is used.
                    if(LBE.SampleSpan.Intersects(NewSampleTimePeriod))
                    {
                        if( NewSampleTimePeriod.EndTime > LBE.SampleSpan.EndTime ) NewSampleTimePeriod.EndTime = LBE.SampleSpan.EndTime;
                        if( NewSampleTimePeriod.StartTime < LBE.SampleSpan.StartTime ) NewSampleTimePeriod.StartTime = LBE.SampleSpan.StartTime;
                    }

                    // Make the new entry if time period matches
                    Analysis.AnalysisLogEntry NewAnalysisLogEntry;
                    // The first period decides whether an entry is created at all. Because of &&,
                    // creation is attempted only when the mapped period fits inside the target
                    // span.
                    if ( LBE.SampleSpan.Contains(NewSampleTimePeriod) && ANLYS_CreateNewAnalysisLogEntry(NewSampleTimePeriod, out NewAnalysisLogEntry, true))
                    {
                        // Add others
                        for (int i = 1; i < RelativeTPs.Count; i++)
                        {
                            // Each further period is mapped and cropped the same way as the first.
                            MathLib.TimePeriod NewSampleTimePeriodExtra = LBE.GetSampleSpanAbsoluteTimeperiod(RelativeTPs[i]);
                            
                            if(LBE.SampleSpan.Intersects(NewSampleTimePeriodExtra))
                            {
                                if( NewSampleTimePeriodExtra.EndTime > LBE.SampleSpan.EndTime ) NewSampleTimePeriodExtra.EndTime = LBE.SampleSpan.EndTime;
                                if( NewSampleTimePeriodExtra.StartTime < LBE.SampleSpan.StartTime ) NewSampleTimePeriodExtra.StartTime = LBE.SampleSpan.StartTime;
                            }
                                
                            // If any further period cannot be placed, the new entry is removed
                            // again. The sample is counted as skipped and the loop over periods
                            // ends, so no sample keeps a partial copy.
                            if ( LBE.SampleSpan.Contains(NewSampleTimePeriodExtra) == false | ANLYS_AddIntegrationPeriodToAnalysisLogEntry(NewAnalysisLogEntry, NewSampleTimePeriodExtra, true) == false)
                            {
                                ANLYS_RemoveAnalysisLogEntry(NewAnalysisLogEntry);
                                NewAnalysisLogEntry = null;
                                SkipCount++;
                                AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "No AnalysisLogEntry created for sample \"" + LBE.SampleName + "\" due to TimePeriod conflict.");
                                break;
                            }
                        }

                        // A null entry here means the entry was removed above, and nothing more is
                        // done for this sample.
                        if (NewAnalysisLogEntry != null)
                        {
                            NewAnalysisLogEntry.EntryProvenance = Analysis.AnalysisLogEntryProvenance.CopyToOtherSamples;
                            // The new entry takes the target sample's name. Unknowns for
                            // quantification also receive each of the sample's compositions as
                            // internal standard compositions.
                            NewAnalysisLogEntry.Name = LBE.SampleName;
                            // if is unknown then copy comp
                            if(LBE.LogBookEntryType.IsAnUnknownForQuant())
                            {
                                foreach (SRM.Composition C in LBE.Compositions)
                                {
                                    NewAnalysisLogEntry.SetInternalStandardComposition(C);
                                }
                            }
                            
                            // These periods are collected so that only new entries are searched
                            // for spikes after the loop.
                            TimePeriodsToReApply.AddRange(NewAnalysisLogEntry.IntegrationPeriods);
                            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "New AnalysisLogEntry created for sample \"" + LBE.SampleName + "\".");
                        }

                    }
                    else
                    {
                        SkipCount++;
                        AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "No AnalysisLogEntry created for sample \"" + LBE.SampleName + "\" due to TimePeriod conflict.");
                    }
                }
            }

            // This runs once, after all targets have been processed, and the log is then sorted.
            MatchMineralNamesToQuantificationSetups();

            // Clean up
            AnalysisLog.AnalysisList.Sort();

            // Only the new entries have spikes removed.
            if (Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this))
            {
                // Existing entries are not searched again here.
                DetectAndRemoveSpikes(TimePeriodsToReApply, false, Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
                AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spikes removed automatically from all new analysis log entries.");
            }


            if (SkipCount > 0)
            {
                // This summary error is added on top of the per-sample warnings already logged.
                AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "Skipped adding new entries on " + SkipCount.ToString() + " samples due to TimePeriod conflicts.");
            }
        }

        


        /// <summary>
        /// Copies the chosen aspect of BaseItem onto each other entry in AOs. The aspect can be the
        /// quant setup, comment, name, internal standard compositions, integration periods,
        /// integration durations, or everything except durations. Integration periods are mapped
        /// relative to each entry's own sample span. Entries in samples of a prohibited type keep
        /// their compositions and periods. Automatic spike detection at the end covers only periods
        /// added in periods mode.
        /// </summary>
        public void ANLYS_FillDown( AnalysisFillDownTypes FillDown, AnalysisLogEntry BaseItem, List<AnalysisLogEntry> AOs, List<LogBook.SampleType> ProhibitedTypes)
        {
            if (BaseItem == null) return;

            if (AOs == null) return;

            if ( AOs.Count <= 0) return;

            // The base item's sample is required, because copied periods are mapped relative to
            // its span.
            LogBook.LogBookEntry BaseItemLBE = LogBookLedger.GetContainingSample(BaseItem.IntegrationPeriods);


            if (BaseItemLBE == null)
            {
                // The AL# number is the entry's one-based position in the log. An entry missing
                // from the log would show 0, because IndexOf returns -1.
                AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ANLYS_FillDown() is unable to fill down from this item because no sample information can be located. AL#" + (AnalysisLog.AnalysisList.IndexOf(BaseItem) + 1).ToString());
                return;
            }
                        
            // Dereference the quant setup
            QuantSetup QS = null;

            // The quant setup is resolved once before the loop. Every target therefore gets the
            // same setup even if the base item's setup is changed while filling down.
            if (FillDown == AnalysisFillDownTypes.QuantSetup || FillDown == AnalysisFillDownTypes.Everything)
            {
                QS = QuantificationSetups.GetByName(BaseItem.QuantSetupName); // The base AO's QS (in case it changes while we fill down...)

                string RetMessage;

                // The QS must still exist in the project and also be compatible.
                if (QS == null || (IsQuantSetupCompatibleWithProject(QS, out RetMessage) == false))
                {
                    // A setup that is missing or incompatible becomes null, and the compatibility
                    // message is discarded.
                    QS = null;
                }
            }


            List<MathLib.TimePeriod> TimePeriodsToReApply = new List<MathLib.TimePeriod>();


            // The loop starts at index 1, so AOs[0] is never changed. BaseItem is also skipped
            // wherever it appears in the list.
            for ( int i=1; i < AOs.Count; i++)
            {
                AnalysisLogEntry NextAO = AOs[i];
   
                if (BaseItem != NextAO)
                {

                    // get the current item's LogBookEntry
                    LogBook.LogBookEntry NextAOLBE = LogBookLedger.GetContainingSample(NextAO.IntegrationPeriods);

                    // An entry with no containing sample is logged and skipped. The other entries
                    // are still processed.
                    if (NextAOLBE == null)
                    {
                        AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ANLYS_FillDown() is unable to fill down to this item because no sample information can be located. AL#" + (AnalysisLog.AnalysisList.IndexOf(NextAO)+1).ToString());
                        continue;
                    }


                    // Set the Quant Setup regardless
                    if (FillDown == AnalysisFillDownTypes.QuantSetup || FillDown == AnalysisFillDownTypes.Everything)
                    {
                        // When QS was cleared above, null is what each target receives.
                        NextAO.SetQS(QS);
                    }

                    if (FillDown == AnalysisFillDownTypes.Comment || FillDown == AnalysisFillDownTypes.Everything)
                    {
                        NextAO.AnalysisComment = BaseItem.AnalysisComment;
                    }


                    if (FillDown == AnalysisFillDownTypes.AnalysisName || FillDown == AnalysisFillDownTypes.Everything)
                    {
                        NextAO.Name = BaseItem.Name;
                    }

                    
                    // ProhibitedTypes restricts only compositions, periods and durations. The
                    // quant setup, comment and name above are applied to every target. A null
                    // ProhibitedTypes list prohibits nothing.
                    if (ProhibitedTypes == null || NextAOLBE.LogBookEntryType.IsA(ProhibitedTypes) == false)
                    {
                        // Fill down the IS Compositions
                        if (FillDown == AnalysisFillDownTypes.IS_Composition || FillDown == AnalysisFillDownTypes.Everything)
                        {
                                                        
                            // Fill down the IS compositions.
                            NextAO.InternalStandardCompositions.Clear();
                                
                            foreach (SRM.Composition C in BaseItem.InternalStandardCompositions)
                            {
                                // Clones are added so that later edits on a target do not change
                                // the base item's composition objects.
                                NextAO.InternalStandardCompositions.Add(C.Clone());
                            }
                        }

                        // Fill down the integration periods (regardless of duration)
                        if (FillDown == AnalysisFillDownTypes.IntegrationPeriods || FillDown == AnalysisFillDownTypes.Everything)
                        {
                            // Drop the integration periods on the next AO
                            // But first clear them
                            foreach (MathLib.TimePeriod TP in new List<MathLib.TimePeriod>(NextAO.IntegrationPeriods))
                            {
                                // The existing periods are removed first, through the routed
                                // removal, over a copy of the list. KeepAO is true for each
                                // period.
                                ANLYS_RemoveAnalysisLogIntegrationPeriod(NextAO, TP, true);
                            }


                            // Now add the others
                            foreach (MathLib.TimePeriod TP in BaseItem.IntegrationPeriods)
                            {
                                // Make relative time periods first
                                MathLib.TimePeriod rTP = BaseItemLBE.GetSampleSpanRelativeTimeperiod(TP);
                                // The base period is made relative to the base sample, then placed
                                // at the same offset in the target sample.
                                MathLib.TimePeriod newTP = NextAOLBE.GetSampleSpanAbsoluteTimeperiod(rTP);

                                // Overlapping periods are cropped to the target span, as in
                                // ANLYS_CopyToAllSamples.
                                if(NextAOLBE.SampleSpan.Intersects(newTP))
                                {
                                    if( newTP.EndTime > NextAOLBE.SampleSpan.EndTime ) newTP.EndTime = NextAOLBE.SampleSpan.EndTime;
                                    if( newTP.StartTime < NextAOLBE.SampleSpan.StartTime ) newTP.StartTime = NextAOLBE.SampleSpan.StartTime;
                                }


                                // Each base period is tested on its own. A period that does not
                                // fit is logged and dropped, and the remaining periods are still
                                // added.
                                if (NextAOLBE.SampleSpan.Contains(newTP) == false)
                                {
                                    AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ANLYS_FillDown() is unable to fill down an integration period for this item because it would run outside of the sample timespan. AL#" + (AnalysisLog.AnalysisList.IndexOf(NextAO) + 1).ToString());
                                }
                                else if (ANLYS_AddIntegrationPeriodToAnalysisLogEntry(NextAO, newTP, true) == false)
                                {
                                    AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ANLYS_FillDown() is unable to fill down an integration period for this item because it cannot be added. AL#" + (AnalysisLog.AnalysisList.IndexOf(NextAO) + 1).ToString());
                                }
                                else
                                {
                                    // Only periods that were actually added are passed to the
                                    // spike detection at the end.
                                    TimePeriodsToReApply.Add(newTP);
                                }
                            }
                        }
                        else if (FillDown == AnalysisFillDownTypes.IntegrationDuration)
                        {
                            // The idea here is that the first two have to match in timing

                            // First check 

                            if (NextAO.IntegrationPeriods.Count != BaseItem.IntegrationPeriods.Count)
                            {
                                // Durations are matched by index, so both entries must have the
                                // same number of periods.
                                AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ANLYS_FillDown() is unable to fill down the integration period duration to this item because it has a different number of integration periods to the top item. AL#" + (AnalysisLog.AnalysisList.IndexOf(NextAO) + 1).ToString());
                            }
                            else
                            {
                                for(int j=0; j<NextAO.IntegrationPeriods.Count ; j++)
                                {
                                    // Each target period keeps its start time and takes the base
                                    // period's duration. For example, starts of 10 and 50 with a
                                    // base duration of 30 give 10–40 for the first period.
                                    double NewStartTime = NextAO.IntegrationPeriods[j].StartTime;
                                    double NewEndTime = NewStartTime + BaseItem.IntegrationPeriods[j].TotalTimeSpan;
                                    MathLib.TimePeriod NewTp = new TimePeriod(NewStartTime, NewEndTime);

                                    if(NextAOLBE.SampleSpan.Intersects(NewTp))
                                    {
                                        if( NewTp.EndTime > NextAOLBE.SampleSpan.EndTime ) NewTp.EndTime = NextAOLBE.SampleSpan.EndTime;
                                        if( NewTp.StartTime < NextAOLBE.SampleSpan.StartTime ) NewTp.StartTime = NextAOLBE.SampleSpan.StartTime;
                                    }

                                    if( j < (NextAO.IntegrationPeriods.Count - 1) )
                                    {
                                        // The end is held back to the next period's start, so
                                        // periods cannot overlap. With a base duration of 45, the
                                        // first period 10–55 becomes 10–50.
                                        if( NewTp.EndTime > NextAO.IntegrationPeriods[j+1].StartTime ) NewTp.EndTime = NextAO.IntegrationPeriods[j+1].StartTime;
                                    }

                                    if ( NextAOLBE.SampleSpan.Contains(NewTp) == false ) 
                                    {
                                        AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ANLYS_FillDown() is unable to fill down an integration period duration for this item because it would run outside of the sample timespan. AL#" + (AnalysisLog.AnalysisList.IndexOf(NextAO) + 1).ToString());
                                    }
                                    else
                                    {
                                        // This update performs its own spike reset and automatic
                                        // detection. That is why duration changes are not added to
                                        // TimePeriodsToReApply.
                                        ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(NextAO, NextAO.IntegrationPeriods[j], NewTp);
                                    }
                                }
                            }
                            
                        }
                    }
                }
            }
            

            if( Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this) )
            {
                // When only durations or non-period aspects were filled down, this list is empty.
                DetectAndRemoveSpikes(TimePeriodsToReApply, false, Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
                AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spikes removed automatically from all updated analysis log entries.");
            }
            
        }


        #endregion
        #endregion

        /// <summary>
        /// Clears all quant results and the secondary standard corrections together, and logs the
        /// given reason. When there are no results nothing is cleared or logged, even if
        /// corrections exist.
        /// </summary>
        public void ResetResults(string ClearanceReason)
        {
            if ( QuantResults.CountResults() <= 0 ) return;

            QuantResults.Clear();
            SecStdCorrections.Clear();

            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Removed all quant results: " + ClearanceReason);
        }

        #region Signal Processing - Clean Up Signal Routines

        public void CleanUpRawData(LADRlib.Data.DataSet SourceData, Processing.CleanUp.CleanUpRawSignalOptions Options)
        {
            if (Options == null) return;

            // RawDataCleanUpVersion.None does nothing. v0 uses the older in-project routine. v2
            // and any other value go to CleanUpSignal.
            switch(Options.Version)
            {
                case Processing.CleanUp.RawDataCleanUpVersion.None:
                    return;
                case Processing.CleanUp.RawDataCleanUpVersion.v0:
                    CleanUpRawData_v0(SourceData, Options);
                    break;
                case Processing.CleanUp.RawDataCleanUpVersion.v2:
                default:
                    Processing.CleanUp.CleanUpSignal.CleanUpRawData(SourceData, Options);
                    break;
            }
        }

        public void CleanUpRawData(LADRlib.Data.DataList SourceData, Processing.CleanUp.CleanUpRawSignalOptions Options)
        {
            if (Options == null) return;

            // This follows the same version dispatch as the DataSet overload, applied to a single
            // mass list.
            switch (Options.Version)
            {
                case Processing.CleanUp.RawDataCleanUpVersion.None:
                    return;
                case Processing.CleanUp.RawDataCleanUpVersion.v0:
                    CleanUpRawData_v0(SourceData, Options);
                    break;
                case Processing.CleanUp.RawDataCleanUpVersion.v2:
                default:
                    Processing.CleanUp.CleanUpSignal.CleanUpRawData(SourceData, Options);
                    break;
            }
        }

        /// <summary>
        /// Static, so it needs no project state. Null options leave the normalised data untouched.
        /// </summary>
        public static void CleanUpNormalisedData(List<Data.NormDataPoint> SourceNormData, Processing.CleanUp.CleanUpRatioOptions Options)
        {
            if (Options == null) return;

            Processing.CleanUp.CleanUpSignal.CleanUpNormalisedData(SourceNormData, Options );
        }

        
        
        /// <summary>
        /// Cleans each mass list of the data set in turn with the v0 routine. Detection uses the
        /// project's Options property, not this Options argument.
        /// </summary>
        public void CleanUpRawData_v0(LADRlib.Data.DataSet SourceData, Processing.CleanUp.CleanUpRawSignalOptions Options)
        {  
            foreach (Isotope mass in SourceData.ListOfMasses)
            {
                CleanUpRawData_v0(SourceData.GetMassDataList(mass), Options);
            }
        }
        
        private void CleanUpRawData_v0(Data.DataList SourceDataInCounts, Processing.CleanUp.CleanUpRawSignalOptions Options)
        {
            if (Options == null) return;

            // This check keeps the v0 routine from running with options meant for another version.
            // The public DataSet overload can reach it with any options, and the exception is
            // raised for each mass it tries.
            if (Options.Version != Processing.CleanUp.RawDataCleanUpVersion.v0) throw new Exception("Invalid CleanUp options.");

            List<Processing.Spikes.SpikeDebugRow> SpikeList;

            // v0 always detects at Level3 over the whole list and takes its detection settings
            // from the project's Options property. The Options argument is only checked for its
            // version. The spikes are removed directly and are not recorded in the spike history.
            List<Processing.Spikes.Spike> Spikes = Processing.Spikes.SpikeProcessing.DetectSpikes(Processing.Spikes.SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes, SourceDataInCounts, this.Options, false, false, out SpikeList);

            foreach (Processing.Spikes.Spike spk in Spikes)
            {
                Processing.Spikes.SpikeProcessing.RemoveSpike(spk, SourceDataInCounts);
            }

            // Caches are cleared only when at least one spike changed the data.
            if( Spikes.Count > 0 ) SourceDataInCounts.ClearCaches();
            
        }

        #endregion

        #region Signal Processing - Spike Removal


        /// <summary>
        /// Runs spike detection over backgrounds, then calibrations, then analysis log periods.
        /// Only the background pass treats its periods as background.
        /// </summary>
        public void DetectAndRemoveAllSpikes(Processing.Spikes.SpikeRemovalLevel Level)
        {
            DetectAndRemoveSpike_Backgrounds(Level);
            DetectAndRemoveSpikes_Calibrations(Level);
            DetectAndRemoveSpikes_AnalysisLog(Level);
        }
        

        public void DetectAndRemoveSpike_Backgrounds(Processing.Spikes.SpikeRemovalLevel Level)
        {
            DetectAndRemoveSpikes(Backgrounds.WorkingTimeSpans, true, Level);
        }

        public void DetectAndRemoveSpikes_Calibrations(Processing.Spikes.SpikeRemovalLevel Level)
        {
            DetectAndRemoveSpikes(Calibrations.WorkingTimeSpans, false, Level);
        }

        public void DetectAndRemoveSpikes_AnalysisLog(Processing.Spikes.SpikeRemovalLevel Level)
        {
            DetectAndRemoveSpikes(AnalysisLog.GetAllIntegrationperiods(), false, Level);
        }

        /// <summary>
        /// Collects the periods of every log entry whose sample is found and whose type is not
        /// locked at analysis log review, then detects spikes over them together.
        /// </summary>
        public void DetectAndRemoveSpikes_AnalysisLogReview(Processing.Spikes.SpikeRemovalLevel Level)
        {
            // Get a list of all the data segments to remove.
            List<MathLib.TimePeriod> TimeSpans = new List<TimePeriod>();

            foreach (Analysis.AnalysisLogEntry ALE in AnalysisLog.AnalysisList)
            {
                LogBook.LogBookEntry LBE = LogBookLedger.GetContainingSample(ALE.IntegrationPeriods);

                if (LBE == null || LBE.LogBookEntryType.IsLockedAtAnalysisLogReview()) continue;

                TimeSpans.AddRange(ALE.IntegrationPeriods);
            }

            DetectAndRemoveSpikes(TimeSpans, false, Level);
        }



        /// <summary>
        /// Works in two passes. The first pass takes each period not yet checked at this level,
        /// undoes the spikes already recorded inside it and drops them from the history. The second
        /// pass detects spikes per mass within those periods, removes them, records them and marks
        /// each period as checked. Periods already checked at this level are left as they are. If
        /// the user aborts, every period passed in is undone and reset.
        /// </summary>
        public void DetectAndRemoveSpikes(List<MathLib.TimePeriod> TimeIntervals, bool IsBackgroundPeriod, Processing.Spikes.SpikeRemovalLevel SpikeRemovalLevel)
        {
            // The progress total counts one step per period in the first pass plus one per mass in
            // the second pass.
            Util.TaskControl.StartTrackingProgress(TimeIntervals.Count + ProjectData.Masses.Count);

            double TotalTimeSearchedForSpikesInSeconds = 0.0;
            List<TimePeriod> TimesFromWhichWeAreActuallyRemovingSpikes = new List<TimePeriod>();

            foreach (MathLib.TimePeriod TP in TimeIntervals)
            {
                Util.TaskControl.IncrementProgress();
                // An abort stops the first pass. Because Abort stays set, the mass loop also stops
                // at its first step, and the undo at the end then runs.
                if (Util.TaskControl.Abort) break;

                // We have to check if we have already checked for this level of spikes in this span       

                if (SpikeRemoval.HasTimeperiodBeenChecked(TP, SpikeRemovalLevel) == false)
                {

                    TimesFromWhichWeAreActuallyRemovingSpikes.Add(TP);

                    SpikeRemoval.RemoveCheckedTimeperiod(TP); //We are going to recheck this timespan so we should update the tally in the ledger
                    // The searched time adds up only the periods being rechecked. The Level1
                    // frequency test below divides by it.
                    TotalTimeSearchedForSpikesInSeconds += TP.TotalTimeSpan;

                    // Get all the items that fit in this time frame from all masses.
                    List<Processing.Spikes.Spike> spikesToBeDeleted = new List<Spike>();

                    // Matching spikes are gathered in a separate list, because removing them from
                    // SpikeHistory inside this foreach would break the enumeration.
                    foreach (Processing.Spikes.Spike spk in SpikeRemoval.SpikeHistory)
                    {
                        // Delete and log all the spikes in this time span.
                        if (TP.Contains(spk.OriginalSpikeData.TimeSpan))
                        {
                            spikesToBeDeleted.Add(spk);

                            // Undo the removal
                            this.UndoIndividualSpikeRemoval( spk ); // This method logs too.
                        }
                    }

                    foreach (Processing.Spikes.Spike spk in spikesToBeDeleted)
                    {
                        SpikeRemoval.RemoveSpikeFromHistory(spk);
                    }

                }
            }

            // Check each mass one time only.

            List<double> LocationsToUpdate = new List<double>(); // Mark these areas as dirty later

            foreach (LADRlib.Data.DataList massDataList in ProjectData.Masses)
            {
                Util.TaskControl.IncrementProgress();
                if (Util.TaskControl.Abort) break;

                List<Processing.Spikes.Spike> spikesToBeAdded = new List<Spike>();

                // For each time interval...
                foreach (MathLib.TimePeriod TP in TimesFromWhichWeAreActuallyRemovingSpikes)
                {

                    // Each period gets its own DataList holding only that mass's data in the
                    // period. Detection therefore never sees data outside the period.
                    Data.DataList datList = new DataList(massDataList.Element);
                    datList.MassData = massDataList.GetData(TP.StartTime, TP.EndTime);

                    // Note, we are not paying any attention to NormalizationInfo in this section.
                    // Spikes are dependent on the actual data, not flux.

                    List<Processing.Spikes.SpikeDebugRow> SpikeList;
                    
                    List<Processing.Spikes.Spike> newspike = Processing.Spikes.SpikeProcessing.DetectSpikes(SpikeRemovalLevel, datList, Options, IsBackgroundPeriod, false, out SpikeList);

                    spikesToBeAdded.AddRange(newspike);

                    // The period is recorded as checked once for each mass, within the mass loop.
                    SpikeRemoval.AddCheckedTimeperiod(TP, SpikeRemovalLevel);

                }

                if (SpikeRemovalLevel == Processing.Spikes.SpikeRemovalLevel.Level1_InstrumentSpikesOnly)
                {
                    if (TotalTimeSearchedForSpikesInSeconds != 0)
                    {
                        double NoSpikesPerMinuteCutoff = Options.GetOption("SpikeRemoval.001.Level1.MaxLevel1SpikeFrequency").DoubleValue;

                        // A spike rate per minute above the option limit discards all spikes found
                        // for this mass. For example, 30 spikes in 600 s is 3 per minute, which
                        // exceeds a cutoff of 2, so nothing is removed for that mass.
                        if (spikesToBeAdded.Count / (TotalTimeSearchedForSpikesInSeconds / 60.0) > NoSpikesPerMinuteCutoff)
                        {
                            spikesToBeAdded.Clear();
                            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spike Removal Level 1: Spikes too frequent for mass " + massDataList.Element.ToString());
                        }
                    }
                }


                // Each kept spike is removed from the data, added to the history, and its location
                // saved for the cache refresh.
                foreach (Processing.Spikes.Spike spk in spikesToBeAdded)
                {
                    RemoveSpike(spk);
                    SpikeRemoval.AddSpikeToHistory(spk);
                    LocationsToUpdate.Add(spk.Location());
                }
            }

            Util.TaskControl.StopTrackingProgress();

            // Caches are cleared only at the collected spike locations, after every mass is done.
            SelectivelyClearCache(LocationsToUpdate);

           
                        
            if (Util.TaskControl.Abort)
            {
                AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spike removal was cancelled by user.");
                // After an abort, the whole requested set of periods is undone and reset, not only
                // the part that was processed.
                UndoAndResetSpikes(TimeIntervals, null, SpikeResetAction.UndoAndReset);
            }
            
        }

        public void RemoveSpike(Processing.Spikes.Spike aSpike)
        {
            // The spike's element picks the mass data list that the spike is removed from.
            Processing.Spikes.SpikeProcessing.RemoveSpike(aSpike, ProjectData.GetMassDataList(aSpike.Element));
            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Spike removed: " + aSpike.ToString());
        }

        public void UndoIndividualSpikeRemoval(Processing.Spikes.Spike aSpike)
        {
            // The original data is put back into the mass list for the spike's element. The spike
            // is not taken out of the history here; DetectAndRemoveSpikes does that itself.
            LADRlib.Processing.Spikes.SpikeProcessing.UndoSpikeRemoval(aSpike, ProjectData.GetMassDataList(aSpike.Element));
            
            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "User undid spike removal for Spike: " + aSpike.ToString()); 
        }

        public void UndoAndResetSpikesFromBackgrounds()
        {
            // The second argument is null, so no periods are given for reapplying. The same holds
            // for the calibration and analysis variants below.
            this.UndoAndResetSpikes(Backgrounds.WorkingTimeSpans, null, SpikeResetAction.UndoAndReset);
        }

        public void UndoAndResetSpikesFromCalibrations()
        {
            this.UndoAndResetSpikes(Calibrations.WorkingTimeSpans, null, SpikeResetAction.UndoAndReset);
        }

        public void UndoAndResetSpikesFromAnalysis()
        {
            this.UndoAndResetSpikes(AnalysisLog.GetAllIntegrationperiods(), null, SpikeResetAction.UndoAndReset);
        }

        #endregion

        #endregion
    }
}
