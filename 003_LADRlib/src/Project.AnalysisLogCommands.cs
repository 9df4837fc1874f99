/*
 * Builds calibration objects for one mass and internal-standard pair from grouped calibration time
 * periods, and applies analysis-log commands that keep the project's Calibrations and AnalysisLog
 * in step. Each new entry or integration period is routed by the log book sample that contains it.
 * Calibration-standard samples go through the CALANLYS methods. These also register the period as
 * a calibration working time span, clear all calibrations and reset results. Other samples go
 * through the NOSYNC creator, which touches only the analysis log. The public helpers query
 * entries by reference material or sample type, collect quant setups and internal standards, and
 * export or import the entry list as CSV.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.ActionLog;
using LADRlib.Calibration;
using LADRlib.Data;
using LADRlib.Plotting;
using LADRlib.SRM;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Processing.Spikes;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic;
using LADRlib.Util;
namespace LADRlib
{
    public partial class Project
    {
        #region "Generate Calibrations"
        /// <summary>
        /// Refreshes the optional proxy and quantification factors against the SRM, builds a
        /// template CalibrationObject, then adds calibrations to this.Calibrations. With one
        /// time-span group it adds a single constant calibration valid over the whole project. With
        /// several groups it adds a chain of linear calibrations, each fitted over group i plus
        /// group i+1 and valid from group i's start to group i+1's start. A constant or
        /// extrapolated segment covers each end. Returns false with ErrorMessage set when a factor
        /// update fails or there are no groups.
        /// </summary>
        private bool CreateSeparateCalibrationCurves(QuantSetup aQS, Isotope aMass, Isotope aMass_IS, SRM.SRM aMass_SRM, List<TimePeriod> aMass_AllTimeSpans, List<TimePeriod> aMass_TimeSpans, List<List<TimePeriod>> aMass_TimeSpanGroups, List<List<TimePeriod>> aMass_AllTimeSpanGroups, QuantificationPurpose QuantPurpose, LaserParams someLaserParams, QuantFactor QuantificationFactor, ProxyRatio Proxies, bool ClearFirst, out string ErrorMessage)
        {
            if (Proxies != null)
            {
                // The clone, not the argument, is what UpdateFactors refreshes for aMass_SRM and
                // what every later step reads; a failed update returns false with UpdateFactors'
                // message.
                Proxies = Proxies.Clone();
                if (Proxies.UpdateFactors(aMass_SRM, out ErrorMessage) == false)
                {
                    return false;
                }
            }
            if (QuantificationFactor != null)
            {
                QuantificationFactor = QuantificationFactor.Clone();
                if (QuantificationFactor.UpdateFactors(aQS, aMass_SRM, out ErrorMessage) == false)
                {
                    return false;
                }
            }

            // The key is used only to fetch the laser-parameter mask from the quant setup, and it
            // carries the factor's measured ratio when one is given.
            MassRatioResultKey lMRRKey = new MassRatioResultKey(QuantPurpose, aMass, aMass_IS, new IsotopeRatio(aMass, aMass_IS));
            if (QuantificationFactor != null)
            {
                lMRRKey.MeasuredRatio = QuantificationFactor.MeasuredRatio;
            }

            // Removal happens before the group-count checks below, so a false return for missing
            // groups can follow a ClearFirst removal.
            if (ClearFirst)
            {
                RemoveMassFromCalibrations(aMass, aMass_IS, aQS, QuantPurpose, someLaserParams, Proxies, QuantificationFactor);
            }

            // Template calibration; every calibration added below is this object or a clone of it,
            // so shared settings such as the SRM, laser parameters, mask and factors are set once
            // here.
            CalibrationObject aCal = new CalibrationObject();
            aCal.QuantSetupName = aQS.UniqueName;
            aCal.QuantPurpose = QuantPurpose;
            aCal.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
            aCal.CompType = CalibrationComputationType.Constant;
            aCal.Mass = aMass;
            aCal.InternalStandard = aMass_IS;
            aCal.StandardReferenceMaterial = aMass_SRM.UniqueName;
            aCal.AddIntegrationPeriods(aMass_AllTimeSpans);
            aCal.LaserParameters = someLaserParams.Clone();
            aCal.LaserParametersMask = aQS.GetCalibrationsParamsMask(lMRRKey);

            if (Proxies != null)
            {
                aCal.Proxies = Proxies.Clone();
            }
            if (QuantificationFactor != null)
            {
                aCal.QuantificationFactor = QuantificationFactor.Clone();
            }
            aCal.SetName("Separate");

            aCal.TimeValidity.FullApplicability(this.ProjectData.MaximumTimepoint);
            aCal.AllowTimeperiodSelection = false;

            // The first check looks at all calibration groups in the project; the second looks at
            // the groups allocated to this mass/IS ratio.
            if (aMass_AllTimeSpanGroups.Count == 0)
            {
                ErrorMessage = "No calibration timeperiods exist.";
                return false;
            }
            if (aMass_TimeSpanGroups.Count == 0)
            {
                ErrorMessage = "No calibration timeperiods are allocated to this mass/IS ratio.";
                return false;
            }

            // A single group cannot define a line, so one constant calibration is used for the
            // full time range.
            if ((aMass_TimeSpanGroups.Count == 1))
            {
                aCal.CompType = CalibrationComputationType.Constant;
                aCal.SetIntegrationPeriods(aMass_AllTimeSpans);
                aCal.TimeValidity.FullApplicability(this.ProjectData.MaximumTimepoint);
                this.Calibrations.LazyAdd(aCal);
            }
            else
            {
                // These flags decide how each end of the chain is covered. An end is extrapolated,
                // meaning the neighbouring linear segment is stretched to the project boundary,
                // unless some integration period in the analysis log lies beyond that end of the
                // calibration groups.
                bool FirstIsExtrapolated = true;
                bool LastIsExtrapolated = true;
                // Sorted with TimePeriod's own ordering; both scans below depend on it to stop
                // early.
                List<TimePeriod> TSsByStart = AnalysisLog.GetAllIntegrationperiods();
                TSsByStart.Sort();
                foreach (TimePeriod aTS in TSsByStart)
                {
                    // Example: groups start at 10 and 90; a log period 2–5 ends before 10, so
                    // FirstIsExtrapolated becomes false. A period starting after the first group's
                    // last end stops the scan, so later periods are never examined for this end.
                    if (aTS.EndTime < aMass_TimeSpanGroups[0][0].StartTime)
                    {
                        FirstIsExtrapolated = false;
                        break;
                    }
                    else if (aTS.StartTime > aMass_TimeSpanGroups[0][aMass_TimeSpanGroups[0].Count - 1].EndTime)
                    {
                        break;
                    }
                }
                // Mirror of the scan above, walking from the latest period: a period starting
                // after the last group's final end makes LastIsExtrapolated false.
                for (int i = TSsByStart.Count - 1; i >= 0; i += -1)
                {
                    TimePeriod aTS = TSsByStart[i];
                    if (aTS.StartTime > aMass_TimeSpanGroups[aMass_TimeSpanGroups.Count - 1][aMass_TimeSpanGroups[aMass_TimeSpanGroups.Count - 1].Count - 1].EndTime)
                    {
                        LastIsExtrapolated = false;
                        break;
                    }
                    else if (aTS.EndTime < aMass_TimeSpanGroups[aMass_TimeSpanGroups.Count - 1][0].StartTime)
                    {
                        break;
                    }
                }
                // Worked example with group starts 10, 50 and 90, Minimum 0 and Maximum 200. With
                // both ends extrapolated: [0,50] linear over groups 0+1, then [50,200] linear over
                // groups 1+2, and group 2 is skipped. With neither extrapolated: constant [0,10],
                // linear [10,50], linear [50,90], then constant [90,200].
                for (int i = 0; i < aMass_TimeSpanGroups.Count; i++)
                {
                    List<TimePeriod> aTS = aMass_TimeSpanGroups[i];
                    // Each segment starts from a clone of the template, so changes made to one
                    // segment do not touch the others.
                    CalibrationObject tempCal = aCal.Clone();
                    tempCal.CompType = CalibrationComputationType.Linear;
                    tempCal.SetIntegrationPeriods(aTS);
                    // Checked before the "Count - 2" branch, so with exactly two groups group 0
                    // takes this path, and when the last group is extrapolated it also runs to the
                    // project maximum.
                    if (i == 0)
                    {
                        // Group 0 always pairs with group 1; the checks above guarantee at least
                        // two groups exist here.
                        List<TimePeriod> nTS = aMass_TimeSpanGroups[1];
                        tempCal.AddIntegrationPeriods(nTS);
                        if (FirstIsExtrapolated)
                        {
                            // With exactly two groups and the last end extrapolated, this single
                            // linear segment covers the whole project, from MinimumTimepoint to
                            // MaximumTimepoint.
                            tempCal.TimeValidity.SetTimePeriod(new TimePeriod(this.ProjectData.MinimumTimepoint, (aMass_TimeSpanGroups.Count == 2 && LastIsExtrapolated) ? this.ProjectData.MaximumTimepoint : nTS[0].StartTime));
                            tempCal.SetName("First Extrapolated");
                        }
                        else
                        {
                            tempCal.TimeValidity.SetTimePeriod(new TimePeriod(aTS[0].StartTime, (aMass_TimeSpanGroups.Count == 2 && LastIsExtrapolated) ? this.ProjectData.MaximumTimepoint : nTS[0].StartTime));
                            // When periods exist before the first group, a constant calibration
                            // built from group 0 alone covers MinimumTimepoint up to group 0's
                            // start. It is added before the linear segment.
                            CalibrationObject tempCal2 = aCal.Clone();
                            tempCal2.SetIntegrationPeriods(aTS);
                            tempCal2.TimeValidity.SetTimePeriod(new TimePeriod(this.ProjectData.MinimumTimepoint, aTS[0].StartTime));
                            tempCal2.CompType = CalibrationComputationType.Constant;
                            tempCal2.SetName("First Constant");
                            this.Calibrations.LazyAdd(tempCal2);
                        }
                    }
                    else if (i == aMass_TimeSpanGroups.Count - 2)
                    {
                        // Second-to-last group: the linear fit uses this group and the last one,
                        // and validity runs to the project maximum when the last end is
                        // extrapolated.
                        List<TimePeriod> nTS = aMass_TimeSpanGroups[i + 1];
                        tempCal.AddIntegrationPeriods(nTS);
                        if (LastIsExtrapolated)
                        {
                            tempCal.SetName("Last Extrapolated");
                            tempCal.TimeValidity.SetTimePeriod(new TimePeriod(aTS[0].StartTime, this.ProjectData.MaximumTimepoint));
                        }
                        else
                        {
                            tempCal.TimeValidity.SetTimePeriod(new TimePeriod(aTS[0].StartTime, nTS[0].StartTime));
                        }
                    }
                    else if (i == aMass_TimeSpanGroups.Count - 1 )
                    {
                        // Skipped when extrapolated because the previous linear segment already
                        // runs to MaximumTimepoint; otherwise the last group alone gives a
                        // constant calibration from its start to the maximum.
                        if (LastIsExtrapolated)
                        {
                            continue;
                        }
                        else
                        {
                            tempCal.SetName("Last Constant");
                            tempCal.CompType = CalibrationComputationType.Constant;
                            tempCal.TimeValidity.SetTimePeriod(new TimePeriod(aTS[0].StartTime, this.ProjectData.MaximumTimepoint));
                        }
                    }
                    else
                    {
                        // Interior groups: linear over this group and the next, valid until the
                        // next group starts, so consecutive segments meet without overlap.
                        List<TimePeriod> nTS = aMass_TimeSpanGroups[i + 1];
                        tempCal.AddIntegrationPeriods(nTS);
                        tempCal.TimeValidity.SetTimePeriod(new TimePeriod(aTS[0].StartTime, nTS[0].StartTime));
                    }
                    this.Calibrations.LazyAdd(tempCal);
                }
            }
            
            // Reached only after every segment has been added.
            ErrorMessage = "";
            return true;
        }
        /// <summary>
        /// Polynomial calibration function.
        /// </summary>
        /// <param name="Order">Order of Polynomial to generate.</param>
        private bool CreatePolyCalibration(int Order, QuantSetup aQS, Isotope aMass, Isotope aMass_IS, SRM.SRM aMass_SRM, List<TimePeriod> aMass_AllTimeSpans, List<TimePeriod> aMass_TimeSpans, List<List<TimePeriod>> aMass_TimeSpanGroups, List<List<TimePeriod>> aMass_AllTimeSpanGroups, QuantificationPurpose QuantPurpose, LaserParams someLaserParams, QuantFactor QuantificationFactor, ProxyRatio Proxies, bool ClearFirst, out string ErrorMessage)
        {
            // Same factor refresh and template set-up as the separate-curve method, but only one
            // calibration is added. It spans all of aMass_AllTimeSpans, is valid over the full
            // project time range, and its computation type comes from Order via CalCompTypeHelper.
            if (Proxies != null)
            {
                Proxies = Proxies.Clone();
                if (Proxies.UpdateFactors(aMass_SRM, out ErrorMessage) == false)
                {
                    return false;
                }
            }
            if (QuantificationFactor != null)
            {
                QuantificationFactor = QuantificationFactor.Clone();
                if (QuantificationFactor.UpdateFactors(aQS, aMass_SRM, out ErrorMessage) == false)
                {
                    return false;
                }
            }

            // Needed only for the laser-parameter mask lookup below.
            MassRatioResultKey lMRRKey = new MassRatioResultKey(QuantPurpose, aMass, aMass_IS, new IsotopeRatio(aMass, aMass_IS));
            if (QuantificationFactor != null)
            {
                lMRRKey.MeasuredRatio = QuantificationFactor.MeasuredRatio;
            }

            if (ClearFirst)
            {
                RemoveMassFromCalibrations(aMass, aMass_IS, aQS, QuantPurpose, someLaserParams, Proxies, QuantificationFactor);
            }

            CalibrationObject aCal = new CalibrationObject();
            aCal.QuantSetupName = aQS.UniqueName;
            aCal.QuantPurpose = QuantPurpose;
            aCal.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
            aCal.Mass = aMass;
            aCal.InternalStandard = aMass_IS;
            aCal.StandardReferenceMaterial = aMass_SRM.UniqueName;
            aCal.AddIntegrationPeriods(aMass_AllTimeSpans);
            aCal.LaserParameters = someLaserParams.Clone();
            aCal.LaserParametersMask = aQS.GetCalibrationsParamsMask(lMRRKey);

            if (Proxies != null)
            {
                aCal.Proxies = Proxies.Clone();
            }
            if (QuantificationFactor != null)
            {
                aCal.QuantificationFactor = QuantificationFactor.Clone();
            }
            // The polynomial type is set after the name and validity, so it replaces the default
            // CompType the new object starts with.
            aCal.SetName("Continuous");

            aCal.TimeValidity.FullApplicability(this.ProjectData.MaximumTimepoint);
            aCal.CompType = CalCompTypeHelper.ToCompType(Order);
            Calibrations.LazyAdd(aCal);
            ErrorMessage = "";
            return true;
        }
        #endregion
        #region "Analysis Log Commands"
        /// <summary>
        /// Adds a new calibration time period as its own analysis log entry. Three cases are
        /// rejected with a warning and a false return: an exact duplicate of a working span, a
        /// period whose containing sample is missing or not a calibration standard, and a period
        /// that overlaps any working span. Otherwise the entry is created through the NOSYNC path
        /// and the period is recorded with the sample's SRM name. All calibrations and results are
        /// then cleared.
        /// </summary>
        private bool CALANLYS_AddCalibrationTimeperiod_AUTOSYNC(TimePeriod NewTP, out AnalysisLogEntry NewAO,bool SuppressAutoSpikeRemoval)
        {
            NewAO = null;
            if (Calibrations.WorkingTimeSpans.Contains(NewTP))
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the addition of a calibration timeperiod. Timeperiod is already in working timeperiod.");
                return false;
            }
            // Every step after this reads the clone rather than the caller's instance.
            NewTP = NewTP.Clone();

            // The sample is looked up from the period itself, and its SRMName is what the working
            // span is tagged with below.
            LogBook.LogBookEntry FoundSample = LogBookLedger.GetContainingSample(NewTP);
            if (FoundSample == null || FoundSample.LogBookEntryType.IsA(SampleType.CalibrationStandard) == false)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the addition of a calibration timeperiod. Containing sample of new timeperiod is not a calibration standard.");
                return false;
            }
            // Overlap is tested against every working span, not just those of the same SRM.
            foreach (TimePeriod aTP in Calibrations.WorkingTimeSpans)
            {
                if (aTP.Intersects(NewTP)) {
                    this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the addition of a calibration timeperiod. Timeperiod overlaps existing entry.");
                    return false;
                }
            }

            // The working span is registered only when the log entry was created, keeping
            // Calibrations and AnalysisLog in step.
            if (ANLYS_CreateNewAnalysisLogEntry_NOSYNC(NewTP, out NewAO, SuppressAutoSpikeRemoval)) {
                Calibrations.AddWorkingTimePeriod(NewTP, FoundSample.SRMName);
            }
            // Any change to calibration periods invalidates all fitted calibrations and derived
            // results, so both are cleared here rather than selectively.
            Calibrations.ClearAllCalibrations("Added calibration timeperiod.");
            this.ResetResults("A new calibration timespan has been added.");
            return true;
        }
        /// <summary>
        /// Adds a further period to an existing entry. The sample check uses the entry's current
        /// integration periods, not NewTP, so the entry's own sample decides. Overlap with working
        /// spans is still rejected. No separate duplicate check is made here.
        /// </summary>
        private bool CALANLYS_AddCalibrationTimeperiod_AUTOSYNC(AnalysisLogEntry TheAO, TimePeriod NewTP)
        {
            NewTP = NewTP.Clone();
            LogBook.LogBookEntry FoundSample = LogBookLedger.GetContainingSample(TheAO.IntegrationPeriods);
            if (FoundSample == null || FoundSample.LogBookEntryType.IsA(SampleType.CalibrationStandard) == false)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the addition of a calibration timeperiod. Containing sample of new timeperiod is not a calibration standard.");
                return false;
            }
            foreach (TimePeriod aTP in Calibrations.WorkingTimeSpans)
            {
                if (aTP.Intersects(NewTP)) {
                    this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the addition of a calibration timeperiod. Timeperiod overlaps existing entry.");
                    return false;
                }
            }

            // The working span is recorded only if the analysis log accepted the new period.
            if (AnalysisLog.AddIntegrationTimePeriod(TheAO, NewTP)) {
                Calibrations.AddWorkingTimePeriod(NewTP, FoundSample.SRMName);
            }
            Calibrations.ClearAllCalibrations("Added calibration timeperiod.");
            this.ResetResults("A new calibration timespan has been added.");
            return true;
        }
        /// <summary>
        /// Removes the period from the working spans and the analysis log, with KeepAO passed
        /// through to the log. Spike changes inside OldTP are then undone, with the remaining
        /// integration periods passed along. Calibrations and results are cleared, and true is
        /// returned in every case.
        /// </summary>
        private bool CALANLYS_RemoveCalibrationTimeperiod_AUTOSYNC(TimePeriod OldTP, bool KeepAO)
        {
            OldTP = OldTP.Clone();
            Calibrations.RemoveWorkingTimePeriod(OldTP);

            AnalysisLog.RemoveIntegrationTimePeriod(OldTP, KeepAO);

            // Spike handling runs after the log removal, so the list of remaining periods it
            // receives no longer contains OldTP.
            this.UndoAndResetSpikes(new List<TimePeriod>() { OldTP }, AnalysisLog.GetAllIntegrationperiods(), SpikeResetAction.UndoAndReset);

            Calibrations.ClearAllCalibrations("Removed calibration timeperiod.");
            this.ResetResults("A calibration timespan has been removed.");
            return true;
        }
        /// <summary>
        /// Replaces OldTP with NewTP in both Calibrations and AnalysisLog after checking that
        /// NewTP's sample is a calibration standard and that NewTP overlaps no other working span.
        /// Spike changes are redone for the old and new ranges, and results are reset.
        /// </summary>
        private bool CALANLYS_UpdateCalibrationTimeperiod_AUTOSYNC(TimePeriod OldTP, TimePeriod NewTP)
        {
            OldTP = OldTP.Clone();
            NewTP = NewTP.Clone();

            LogBook.LogBookEntry FoundSample = LogBookLedger.GetContainingSample(NewTP);
            if (FoundSample == null || FoundSample.LogBookEntryType.IsA(SampleType.CalibrationStandard) == false)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the editing of a calibration timeperiod. The containing sample of new timeperiod is not a calibration standard.");
                return false;
            }
            foreach (TimePeriod aTP in Calibrations.WorkingTimeSpans)
            {
                // A span comparing equal to OldTP is skipped, so the period being edited does not
                // block its own replacement.
                if (aTP == OldTP) {
                    continue;
                }
                if (aTP.Intersects(NewTP)) {
                    this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the editing of a calibration timeperiod. New timeperiod overlaps existing entry.");
                    return false;
                }
            }

            // Both stores are updated together so the working spans and the log stay in step.
            Calibrations.UpdateWorkingTimePeriod(OldTP, NewTP);
            AnalysisLog.UpdateIntegrationTimePeriod(OldTP, NewTP);

            this.UndoAndResetSpikes(OldTP, NewTP, SpikeResetAction.UndoAndReset);
            this.ResetResults("A calibration timespan has been changed.");
            return true;
        }

        /// <summary>
        /// Returns entries whose containing sample is any standard type with an SRM name matching
        /// RMname, ignoring case. Entries with no containing sample are left out. An empty list is
        /// returned when nothing matches.
        /// </summary>
        public List<AnalysisLogEntry> GetAnalysisListByRM(string RMname)
        {
            List<AnalysisLogEntry> newList = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry aAO in this.AnalysisLog.AnalysisList)
            {
                LogBookEntry FoundSample = LogBookLedger.GetContainingSample(aAO.IntegrationPeriods);
                if (FoundSample != null && FoundSample.LogBookEntryType.IsAStandard() && FoundSample.SRMName.Equals(RMname, StringComparison.InvariantCultureIgnoreCase)) {
                    newList.Add(aAO);
                }
            }
            return newList;
        }

        /// <summary>
        /// A null type list returns a new list holding every entry, including those with no
        /// containing sample. With a list, only entries whose sample matches one of the types are
        /// returned.
        /// </summary>
        public List<AnalysisLogEntry> GetAnalysisListByType(List<SampleType> TypesToGet)
        {
            if (TypesToGet == null)
            {
                return new List<AnalysisLogEntry>(this.AnalysisLog.AnalysisList);
            }
            List<AnalysisLogEntry> newList = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry aAO in this.AnalysisLog.AnalysisList)
            {
                LogBookEntry FoundSample = LogBookLedger.GetContainingSample(aAO.IntegrationPeriods);
                if (FoundSample != null && FoundSample.LogBookEntryType.IsA(TypesToGet))
                {
                    newList.Add(aAO);
                }
            }
            return newList;
        }

        /// <summary>
        /// Collects the internal standards used by every trace-element-enabled quant setup in the
        /// log, visiting setups in the sorted order from GetAllAnalysisLogQuantSetups. Each setup's
        /// new standards are sorted and appended, so the result is grouped by setup rather than
        /// sorted overall. Example: if setup A yields X and Y and setup B yields X and Z, the
        /// result is A's sorted X and Y followed by Z.
        /// </summary>
        public List<Isotope> GetAllAnalysisLogInternalStandards()
        {
            List<Isotope> MassList = this.ProjectData.ListOfMasses;
            List<Isotope> returnList = new List<Isotope>();
            foreach (QuantSetup aQS in GetAllAnalysisLogQuantSetups())
            {
                if (aQS.EnableTraceElementQuant)
                {
                    List<Isotope> newList = new List<Isotope>();
                    foreach (Isotope aM in MassList)
                    {
                        Isotope aIS = aQS.GetInternalStandard(aM);
                        // Any project mass whose internal standard is not itself a project mass
                        // aborts the whole call with an exception.
                        if (MassList.Contains(aIS) == false)
                        {
                            throw new Exception("IS mass for " + aM.ToString() + " not in project.");
                        }
                        // Duplicates are dropped both within this setup and against standards
                        // already returned for earlier setups.
                        if (MassList.Contains(aIS) && newList.Contains(aIS) == false & returnList.Contains(aIS) == false)
                        {
                            newList.Add(aIS.Clone());
                        }
                    }
                    newList.Sort();
                    returnList.AddRange(newList);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Maps each quant-setup name used in the analysis log to its setup. Null or empty names
        /// and names with no matching setup are ignored, duplicates are dropped, and the result is
        /// sorted.
        /// </summary>
        public List<QuantSetup> GetAllAnalysisLogQuantSetups()
        {
            List<string> QSnames = this.AnalysisLog.GetAllQuantSetups();
            List<QuantSetup> returnVal = new List<QuantSetup>();
            foreach (string SomeName in QSnames)
            {
                if (SomeName == null || SomeName.Equals("")) {
                    continue;
                }
                QuantSetup foundQS = this.QuantificationSetups.GetByName(SomeName);
                if (foundQS != null && returnVal.Contains(foundQS) == false)
                {
                    returnVal.Add(foundQS);
                }
            }
            returnVal.Sort();
            return returnVal;
        }
        /// <summary>
        /// Writes one CSV row per integration period of every entry whose containing sample is
        /// found; entries without one are omitted. Times are written relative to the sample's
        /// source file, so the output can be re-imported by ImportAnalysisListFromFile. Any
        /// exception is caught and returned as ErrorMessage with false.
        /// </summary>
        public bool ExportAnalysisListToFile(string Filename, out string ErrorMessage)
        {
            try
            {
                StringBuilder output = new StringBuilder();
                output.Append("DataIdent,Start,End,Join,QuantName,AnalysisName,Comment" + Environment.NewLine);
                foreach (AnalysisLogEntry aalEntry in AnalysisLog.AnalysisList)
                {
                    LogBookEntry FoundSample = LogBookLedger.GetContainingSample(aalEntry.IntegrationPeriods);
                    if (FoundSample != null) {
                        foreach (TimePeriod aSpan in aalEntry.IntegrationPeriods)
                        {
                            // Converts the absolute project time into a time relative to the
                            // sample's source file, the same frame that the import converts back
                            // from.
                            TimePeriod FileRelative = FoundSample.GetFileSpanRelativeTimeperiod(aSpan);
                            string JoinStat = "1";
                            // Join is 0 on an entry's first period and 1 on the rest. Example: an
                            // entry with periods p1 and p2 gives a row for p1 with Join 0, then a
                            // row for p2 with Join 1.
                            if (aalEntry.IntegrationPeriods.IndexOf(aSpan) == 0) {
                                JoinStat = "0";
                            }
                            output.Append(FoundSample.SourceFilename);
                            output.Append(",");
                            // Nine fixed decimals with the invariant culture, so the decimal
                            // separator is always a point and never clashes with the comma
                            // delimiter.
                            output.Append(FileRelative.StartTime.ToString("F9", System.Globalization.CultureInfo.InvariantCulture));
                            output.Append(",");
                            output.Append(FileRelative.EndTime.ToString("F9", System.Globalization.CultureInfo.InvariantCulture));
                            output.Append(",");
                            output.Append(JoinStat);
                            output.Append(",");
                            output.Append(aalEntry.QuantSetupName);
                            output.Append(",");
                            output.Append(aalEntry.Name);
                            output.Append(",");
                            output.Append(aalEntry.AnalysisComment);
                            output.Append(Environment.NewLine);
                        }
                    }
                }
                System.IO.File.WriteAllText(Filename, output.ToString());
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unable to save export file." + Environment.NewLine + Environment.NewLine + ex.Message;
                return false;
            }
        }
        /// <summary>
        /// Reads a CSV whose DataIdent, Start and End columns are required; Join, QuantName,
        /// AnalysisName and Comment are optional. Each row is matched by DataIdent to a log book
        /// sample's source filename, ignoring case. File-relative times are converted to absolute
        /// time, and an entry is created through the routing creator. Rows marked Join 1 after a
        /// row are added to that row's entry. Rows with no matching sample are skipped.
        /// </summary>
        public bool ImportAnalysisListFromFile(string Filename, out string ErrorMessage)
        {
            // Snapshot of entries before the import, used by the catch block to tell new entries
            // from old ones.
            List<AnalysisLogEntry> ExistingEntries = new List<AnalysisLogEntry>(this.AnalysisLog.AnalysisList);
            try {
                byte[] txt = IO.ReadAllBytes(Filename);
                List<List<string>> lCSVArray;
                // A parse failure is rethrown as an exception so it goes through the same rollback
                // as every other failure.
                if (CSV.ParseCSV(",", txt, out lCSVArray, out ErrorMessage) == false)
                {
                    throw new Exception(ErrorMessage);
                }

                if ((lCSVArray.Count <= 0))
                {
                    throw new Exception("File is empty.");
                }

                List<string> Headers = lCSVArray[0];
                // Compulsory header names in lower case; each one is struck off as it is found.
                List<string> NeededFields = new List<string>() { "dataident", "start", "end" };
                for (int i = 0; i < Headers.Count; i++)
                {
                    // Headers are lowercased in place, so "DataIdent" and "DATAIDENT" both match
                    // "dataident".
                    Headers[i] = Headers[i].ToLowerInvariant();
                }
                Dictionary<string, int> FieldNames = new Dictionary<string, int>();
                for (int i = 0; i < Headers.Count; i++)
                {
                    if (NeededFields.Contains(Headers[i]))
                    {
                        NeededFields.Remove(Headers[i]);
                    }
                    if (!string.IsNullOrEmpty(Headers[i]))
                    {
                        // Each non-empty header maps to its column index; if a header repeats, the
                        // last column wins.
                        FieldNames[Headers[i]] = i;
                    }
                }
                if (NeededFields.Count > 0)
                {
                    throw new Exception("Some compulsory headers missing, must include: " + string.Join(",", NeededFields.ToArray()));
                }

                // Row 0 is the header row. A row too short for a mapped column throws, which the
                // catch turns into a rollback.
                for (int i = 1; i < lCSVArray.Count; i++)
                {
                    string newDataident = lCSVArray[i][FieldNames["dataident"]];
                    string StartTime = lCSVArray[i][FieldNames["start"]];
                    string EndTime = lCSVArray[i][FieldNames["end"]];

                    double StartTimeVal;
                    if (Parsing.TryParseDouble(StartTime, out StartTimeVal) == false)
                    {
                        throw new Exception("Invalid start time.");
                    }
                    double EndTimeVal;
                    if (Parsing.TryParseDouble(EndTime, out EndTimeVal) == false)
                    {
                        throw new Exception("Invalid end time.");
                    }


                    // The first sample with a matching source filename is used, and the break
                    // statements below leave this loop after it.
                    foreach (LogBookEntry FoundSample in LogBookLedger.Log)
                    {
                        if (FoundSample.SourceFilename.Equals(newDataident, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Converts the file-relative times back into absolute project time for
                            // this sample.
                            TimePeriod CorrectedTimepoints = FoundSample.GetFileSpanAbsoluteTimeperiod(new TimePeriod(StartTimeVal, EndTimeVal));

                            // only continue if analysis log is allowed to have a new entry here.
                            AnalysisLogEntry newEntry;
                            // A row whose entry cannot be created is skipped without error, and
                            // the import moves on to the next row.
                            if (ANLYS_CreateNewAnalysisLogEntry(CorrectedTimepoints, out newEntry, false) == false)
                            {
                                break;
                            }
                            newEntry.EntryProvenance = AnalysisLogEntryProvenance.Import;
                            if (FieldNames.ContainsKey("analysisname"))
                            {
                                newEntry.Name = lCSVArray[i][FieldNames["analysisname"]];
                            }
                            if (FieldNames.ContainsKey("comment"))
                            {
                                newEntry.AnalysisComment = lCSVArray[i][FieldNames["comment"]];
                            }
                            // The quant setup name is applied only when a setup of that name
                            // exists; unknown names leave the entry's setup unchanged.
                            if (FieldNames.ContainsKey("quantname"))
                            {
                                string aQSName = lCSVArray[i][FieldNames["quantname"]];
                                if (this.QuantificationSetups.GetByName(aQSName) != null)
                                {
                                    newEntry.QuantSetupName = aQSName;
                                }
                            }
                            // Without a Join column every row stands alone, so there is nothing
                            // further to gather for this entry.
                            if (FieldNames.ContainsKey("join") == false) {
                                break;
                            }
                            // Gathers the rows after row i while their Join value is exactly "1".
                            // Their DataIdent is not read, and their times are converted against
                            // this row's sample.
                            int j = i + 1;
                            for (; j < lCSVArray.Count; j++)
                            {
                                // Any Join value other than "1", such as "0" or blank, starts a
                                // new entry.
                                if ((lCSVArray[j][FieldNames["join"]].Trim() == "1") == false)
                                {
                                    break;
                                }
                                string jStartTime = lCSVArray[j][FieldNames["start"]];
                                string jEndTime = lCSVArray[j][FieldNames["end"]];

                                double jStartTimeVal;
                                if (Parsing.TryParseDouble(jStartTime, out jStartTimeVal) == false)
                                {
                                    throw new Exception("Invalid join start time.");
                                }
                                double jEndTimeVal;
                                if (Parsing.TryParseDouble(jEndTime, out jEndTimeVal) == false)
                                {
                                    throw new Exception("Invalid join end time.");
                                }
                                TimePeriod jCorrectedTimepoints = FoundSample.GetFileSpanAbsoluteTimeperiod(new TimePeriod(jStartTimeVal, jEndTimeVal));
                                if (!(ANLYS_AddIntegrationPeriodToAnalysisLogEntry(newEntry, jCorrectedTimepoints, false)))
                                {
                                    throw new Exception("Unable to join timeperiod for. Error on line #" + (i + 1).ToString() + ".");
                                }
                            }
                            //continue at the last row
                            if (j.Equals(lCSVArray.Count)) {
                                // Sets i to the row count so the outer loop ends after its
                                // increment.
                                i = j;
                                break;
                            }
                            // Example: rows 1, 2 and 3 with Join 0, 1 and 0. At i=1 the loop above
                            // stops at j=3, i becomes 2, and the outer increment resumes at row 3.
                            i = j - 1;
                            break;
                        }
                    }
                }

                // This count includes entries that existed before the import, so the exception
                // fires only when the log is empty after all rows.
                if ((this.AnalysisLog.AnalysisList.Count <= 0))
                {
                    throw new Exception("No DataIdent values could be matched. Is this the correct file for this Project?");
                }

                // Sorted once at the end, since created entries are appended in file order.
                this.AnalysisLog.AnalysisList.Sort();
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                // On any failure the analysis log entries added by this import are removed; ones
                // that existed before the import are kept.
                foreach (AnalysisLogEntry theAO in new List<AnalysisLogEntry>(this.AnalysisLog.AnalysisList))
                {
                    // Identity, not Equals, decides whether an entry was there before the import.
                    if (ExistingEntries.Exists(e => ReferenceEquals(e, theAO))) continue;
                    ANLYS_RemoveAnalysisLogEntry(theAO);
                }
                ErrorMessage = "Unable to import Analysis Log entries." + Environment.NewLine + Environment.NewLine + ex.Message;
                return false;
            }
        }
		
        /// <summary>
        /// Creates an entry for NewTP, routing calibration-standard samples through the calibration
        /// path so that the period is also registered as a working span. After a successful
        /// creation, spikes in NewTP are detected and removed automatically when the project's
        /// spike option is on and SuppressAutoSpikeRemoval is false.
        /// </summary>
        public bool ANLYS_CreateNewAnalysisLogEntry(TimePeriod NewTP, out AnalysisLogEntry NewAO,bool SuppressAutoSpikeRemoval){
            bool returnVal = false;
            LogBook.LogBookEntry FoundSample = LogBookLedger.GetContainingSample(NewTP);
            if (FoundSample != null && FoundSample.LogBookEntryType.IsA(SampleType.CalibrationStandard))
            {
                returnVal = CALANLYS_AddCalibrationTimeperiod_AUTOSYNC(NewTP, out NewAO,SuppressAutoSpikeRemoval);
            }
            else
            {
                returnVal = ANLYS_CreateNewAnalysisLogEntry_NOSYNC(NewTP, out NewAO,SuppressAutoSpikeRemoval);
            }
            if (returnVal && !SuppressAutoSpikeRemoval && LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this)) {
                this.DetectAndRemoveSpikes(new List<TimePeriod>() { NewTP }, false, LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
                this.AddToActionLog(ErrorLevel.Lv0_Info, "Spikes removed automatically from new analysis log entry.");
            }
            return returnVal;
        }
        /// <summary>
        /// Adds NewTP to an existing entry. The entry's current sample decides the route:
        /// calibration standards go through the calibration overload, everything else goes straight
        /// to the analysis log. On success, automatic spike removal is limited to NewTP.
        /// </summary>
        public bool ANLYS_AddIntegrationPeriodToAnalysisLogEntry(AnalysisLogEntry TheAO, TimePeriod NewTP,bool SuppressAutoSpikeRemoval){
            bool returnVal = false;
            LogBook.LogBookEntry FoundSample = LogBookLedger.GetContainingSample(TheAO.IntegrationPeriods);
            if (FoundSample != null && FoundSample.LogBookEntryType.IsA(SampleType.CalibrationStandard))
            {
                returnVal = CALANLYS_AddCalibrationTimeperiod_AUTOSYNC(TheAO, NewTP);
            }
            else
            {
                returnVal = this.AnalysisLog.AddIntegrationTimePeriod(TheAO, NewTP);
            }
            if (returnVal && !SuppressAutoSpikeRemoval && LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this))
            {
                this.DetectAndRemoveSpikes(new List<TimePeriod>() { NewTP }, false, LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
                this.AddToActionLog(ErrorLevel.Lv0_Info, "Spikes removed automatically from the new time period added to analysis log entry.");
            }
            return returnVal;
        }
		/// <summary>
		/// Creates and adds an entry without touching Calibrations' working spans. It fails,
		/// logging a warning and setting NewAO to null, only when NewTP lies in no log book sample.
		/// </summary>
		bool ANLYS_CreateNewAnalysisLogEntry_NOSYNC(TimePeriod NewTP, out AnalysisLogEntry NewAO,bool SuppressAutoSpikeRemoval){
            LogBook.LogBookEntry FoundSample = LogBookLedger.GetContainingSample(NewTP);
            if (FoundSample != null) {
                NewAO = new AnalysisLogEntry();
                // The entry starts with a single period, a clone of NewTP, and takes the sample's
                // name.
                NewAO.IntegrationPeriods = new List<TimePeriod>() { NewTP.Clone() };
                NewAO.Name = FoundSample.SampleName;
                // Only samples counted as unknowns for quantification pass their compositions on
                // as internal-standard compositions.
                if (FoundSample.LogBookEntryType.IsAnUnknownForQuant()) {
                    foreach (LADRlib.SRM.Composition SomeComposition in FoundSample.Compositions) {
                        NewAO.SetInternalStandardComposition(SomeComposition);
                    }
                }
                // The entry is added to the log before quant-setup matching, so
                // MatchMineralNamesToQuantificationSetups sees it in place.
                this.AnalysisLog.AddAnalysisLogEntry(NewAO);

                this.MatchMineralNamesToQuantificationSetups(NewAO);
                // Fallback: when neither the sample nor the mineral matching supplied a setup and
                // the project has exactly one quant setup, that setup is assigned.
                if (string.IsNullOrEmpty(FoundSample.QSName) & string.IsNullOrEmpty(NewAO.QuantSetupName) & this.QuantificationSetups.QuantSetups.Count == 1) {
                    NewAO.SetQS(this.QuantificationSetups.QuantSetups[0]);
                }

                // Spike detection here depends only on the project's SignalsAuto option, and it is
                // limited to NewTP.
                if (LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this)) {
                    this.DetectAndRemoveSpikes(new List<TimePeriod>() { NewTP }, false, LADRlib.Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
                    this.AddToActionLog(ErrorLevel.Lv0_Info, "Spikes removed automatically from new analysis log entry.");
                }
                return true;
            }
            // Reached only when no log book sample contains NewTP.
            this.AddToActionLog(ErrorLevel.Lv1_Warning, "Cancelled the creation of a new analysis log entry. Unable to create analysis log entries outside of the log book.");
            NewAO = null;
            return false;
        }
        #endregion
    }
}
