/*
 * Keeps a project's models, logs and time periods consistent with its quantification setups and
 * logbook, and can fill in working time periods automatically. PerformAutomaticProjectActions
 * first calls Sort, then runs a fixed sequence of repair passes: deprecated curve fits are
 * converted, setups may be copied from the current working profile, and stale setup links,
 * calibrations, gas blank models, time periods and down-hole models are removed, with each change
 * written to the action log before UpdateActionLog ends the run. Removal passes collect their
 * targets first and delete afterwards, so no list is changed while it is being walked.
 * GenerateAutomaticTimePeriods clears gas blanks, calibrations and the analysis log and rebuilds
 * working periods from thresholds on the summed signal. The remaining methods sort the project
 * collections, hand out serial codes and gather reference material names.
 */
using System;
using System.Collections.Generic;

using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Background;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Processing.CommonLeadRemoval;
using LADRlib.Processing.DownHoleFract;
using LADRlib.SRM;
using LADRlib.Util;

using LADRlib.LogBook;


namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// Sorts the project, then performs clean-up: removal of invalid calibrations,
        /// gas blank models, down-hole models and timeperiods outside the logbook,
        /// and duplicate detection and removal.
        /// </summary>
        public void PerformAutomaticProjectActions(AutoProjectActionMask ActionMask)
        {
            // Sorting first puts the logbook, the logs, the model lists and their integration
            // periods in order before any validation pass reads them.
            Sort();

            //*****
            foreach (var item in Backgrounds.BackgroundList)
            {
                // Exponential fits are rewritten in place to Poly3, and one info message is logged
                // per converted gas blank model, so several converted models give several
                // identical messages.
                if (item.CompType == BackgroundComputationType.Exponential)
                {
                    item.CompType = BackgroundComputationType.Poly3;

                    AddToActionLog(ErrorLevel.Lv0_Info, $"Curve fit \"exponential\" has been deprecated. Exponential gas blank models have been converted to \"Poly3\"");
                }
            }

            // The same conversion is applied to calibration curves, again with one message per
            // converted calibration.
            foreach (var item in Calibrations.CalibrationList)
            {
                if (item.CompType == CalibrationComputationType.Exponential)
                {
                    item.CompType = CalibrationComputationType.Poly3;

                    AddToActionLog(ErrorLevel.Lv0_Info, $"Curve fit \"exponential\" has been deprecated. Exponential calibration curves have been converted to \"Poly3\"");
                }
            }

            //***
            if (ActionMask.CopyQuantFromProfile)
            {
                // Copying needs a working profile to read from; without one the whole copy step is
                // skipped even when the mask asks for it.
                if (CurrentWorkingProfile != null)
                {
                    for (int i = 0; i < LogBookLedger.Log.Count; i++)
                    {
                        LogBookEntry e = LogBookLedger.Log[i];

                        // Only logbook entries that name a mineral are considered, and that
                        // mineral name is the setup name looked up in both the project and the
                        // profile.
                        if (!String.IsNullOrEmpty(e.MineralName))
                        {
                            QuantSetup setup = QuantificationSetups.GetByName(e.MineralName);
                            string reason;
                            // The profile is consulted only when the project has no setup of that
                            // name or has one that IsQuantSetupCompatibleWithProject rejects; a
                            // compatible project setup is left alone. The reason string is not
                            // used here.
                            if (setup == null || IsQuantSetupCompatibleWithProject(setup, out reason) == false)
                            {
                                QuantSetup setup2 = CurrentWorkingProfile.QuantificationSetups.GetByName(e.MineralName);
                                if (setup2 != null && IsQuantSetupCompatibleWithProject(setup2, out reason) == true)
                                {
                                    // An incompatible project setup is not replaced: since the
                                    // project already holds a setup under that name, the profile
                                    // copy is skipped with a warning. Only a missing setup is
                                    // filled in, with a clone of the profile's setup rather than
                                    // the profile's own instance.
                                    if (setup != null)
                                    {
                                        AddToActionLog(ErrorLevel.Lv1_Warning, $"There is an invalid QS in the project preventing the import of valid profile QS: {setup2.UniqueName}");
                                    }
                                    else
                                    {
                                        AddQSToProject(setup2.Clone());
                                        AddToActionLog(ErrorLevel.Lv0_Info, $"A matching QS has been automatically copied from the profile to the project: {setup2.UniqueName}");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //***
            if (ActionMask.ResetDataViews)
            {
                // Runs only when the mask requests data view resets, and hands the whole project
                // to the common lead removal clean-up.
                CommonLeadRemoval.CleanUpCommonLeadRemoval(this);
            }

            //*****
            //MUST run AFTER modifying any quantification setups.

            //Remove out of date links to quant setups
            foreach (AnalysisLogEntry entry in AnalysisLog.AnalysisList)
            {
                // Entries with an empty setup name are skipped; a named setup that no longer
                // exists in the project has its reference cleared to an empty string, and the
                // entry itself is kept.
                if (!(String.IsNullOrEmpty(entry.QuantSetupName) | String.IsNullOrEmpty(entry.QuantSetupName)))
                {
                    if (QuantificationSetups.GetByName(entry.QuantSetupName) == null)
                    {
                        this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed unknown QS reference \"{entry.QuantSetupName}\" from analysis log entry \"{entry.Name}\".");
                        entry.QuantSetupName = "";
                    }
                }
            }

            //*****
            var calibrationToRemove = new List<CalibrationObject>();
            // Each calibration that names a setup is tested against it; the first failed test
            // queues it for removal and continue moves to the next calibration. Calibrations with
            // an empty setup name pass untouched. Removal waits until after the loop so indexing
            // over CalibrationList stays valid.
            for (int m = 0; m < Calibrations.CalibrationList.Count; m++)
            {
                CalibrationObject calibration = Calibrations.CalibrationList[m];
                if (!(String.IsNullOrEmpty(calibration.QuantSetupName) | String.IsNullOrEmpty(calibration.QuantSetupName)))
                {
                    QuantSetup setup = QuantificationSetups.GetByName(calibration.QuantSetupName);
                    if (setup == null)
                    {
                        calibrationToRemove.Add(calibration);
                        continue;
                    }
                    //*****
                    if (calibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis & setup.EnableTraceElementQuant == false)
                    {
                        calibrationToRemove.Add(calibration);
                        continue;
                    }
                    else if (calibration.QuantPurpose == QuantificationPurpose.UPbDating & setup.EnableUPbDating == false)
                    {
						calibrationToRemove.Add(calibration);
                        continue;
                    }
                    else if (calibration.QuantPurpose == QuantificationPurpose.QuantifiedRatios & setup.EnableQuantRatios == false)
                    {
						calibrationToRemove.Add(calibration);
                        continue;
                    }

                    //*****
                    if (calibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
                    {
                        // Trace element calibrations must still match the setup unit for their
                        // mass: the unit must exist, use the same internal standard and list the
                        // calibration's reference material.
                        QuantSetupUnit unit = setup.GetQuantSetupUnit(calibration.Mass);
                        if (unit == null)
                        {
							calibrationToRemove.Add(calibration);
                            continue;
                        }
                        //IS mismatch
                        if (unit.InternalStandard.Equals(calibration.InternalStandard) == false)
                        {
							calibrationToRemove.Add(calibration);
                            continue;
                        }
                        //SRM mismatch
                        if (unit.StandardReferenceMaterials.Contains(calibration.StandardReferenceMaterial) == false)
                        {
							calibrationToRemove.Add(calibration);
                            continue;
                        }
                    }

                    //*****
                    if (calibration.QuantPurpose == QuantificationPurpose.UPbDating)
                    {
                        // U-Pb calibrations are matched to a dating ratio by their mass ratio key;
                        // the ratio must exist, be enabled and name exactly the calibration's
                        // reference material.
                        RadiogenicRatio ratio = setup.UPbDatingOptions.GetRatio(calibration.GetMassRatioKey());
                        if (ratio == null)
                        {
							calibrationToRemove.Add(calibration);
                            continue;
                        }
                        if (ratio.Enabled == false)
                        {
							calibrationToRemove.Add(calibration);
                            continue;
                        }

                        //SRM mismatch
                        if (ratio.SRMName != calibration.StandardReferenceMaterial)
                        {

							calibrationToRemove.Add(calibration);
                            continue;
                        }
                    }

                    //*****
                    if (calibration.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
                    {
                        // Quantified ratio calibrations only need the ratio to exist and to list
                        // the calibration's reference material among its allowed ones.
                        QuantifiedRatio ratio = setup.RatiosToQuantify.GetRatio(calibration.GetMassRatioKey());
                        {
                            if (ratio == null)
                            {
								calibrationToRemove.Add(calibration);
                                continue;
                            }

                            if (ratio.StandardReferenceMaterials.Contains(calibration.StandardReferenceMaterial) == false)
                            {
                                calibrationToRemove.Add(calibration);
                                continue;
                            }
                        }
                    }
                }
            }

            // Each queued calibration is removed after the scan with one warning naming it and the
            // setup it was tied to.
            foreach (var cal in calibrationToRemove)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed calibration \"{cal.UniqueName}\" because the QS \"{cal.QuantSetupName}\" has been changed.");
                Calibrations.CalibrationList.Remove(cal);
            }

            //*****
            var BackgroundsWithoutIPs = new List<BackgroundObject>();
            // Gas blank models whose integration period count is zero are collected and then
            // removed, each with its own warning.
            for (int i = 0; i < Backgrounds.BackgroundList.Count; i++)
            {
                BackgroundObject background = Backgrounds.BackgroundList[i];
                if (background.IntegrationPeriods.Count <= 0)
                {
                    BackgroundsWithoutIPs.Add(background);
                    continue;
                }
            }
            foreach (var bg in BackgroundsWithoutIPs)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed gas blank model \"{bg.UniqueName}\" because it does not have any integration periods.");
                Backgrounds.BackgroundList.Remove(bg);
            }
            BackgroundsWithoutIPs.Clear();

            //*****
            var calibrationsWithoutIPs = new List<CalibrationObject>();
            // The same empty-period rule is applied to calibrations after the setup-based removal,
            // so a calibration already removed above is not reported twice.
            for (int i = 0; i < Calibrations.CalibrationList.Count; i++)
            {
                CalibrationObject calibration = Calibrations.CalibrationList[i];
                if (calibration.IntegrationPeriods.Count <= 0)
                {
                    calibrationsWithoutIPs.Add(calibration);
                    continue;
                }
            }
            foreach (var c in calibrationsWithoutIPs)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed calibration \"{c.UniqueName}\" due to no integration periods.");
                Calibrations.CalibrationList.Remove(c);
            }
            calibrationsWithoutIPs.Clear();

            //*****
            if (CurrentWorkingProfile != null)
            {
                string s;
                // AutoSRMs runs only with a working profile; a false result does not stop the run,
                // and its message is only logged as a warning.
                if (AutoSRMs(out s) == false)
                {
                    AddToActionLog(ErrorLevel.Lv1_Warning, "Project Auto-Actions Warning: " + s);
                }
            }

            //*****
            MatchMineralNamesToQuantificationSetups();

            //*****
            List<TimePeriod> TimeperiodsWithoutLogbook = new List<TimePeriod>();

            // A gas blank working period is kept only if GetContainingSample finds a logbook entry
            // holding it; the others are collected and removed through
            // Backgrounds.RemoveWorkingTimePeriod.
            foreach (TimePeriod tp in Backgrounds.WorkingTimeSpans)
            {
                if (LogBookLedger.GetContainingSample(tp) == null)
                {
                    TimeperiodsWithoutLogbook.Add(tp);
                }
            }

            foreach (var tp in TimeperiodsWithoutLogbook)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed gas blank timeperiod {tp.ToString()} because it falls outside the LogBook.");
                Backgrounds.RemoveWorkingTimePeriod(tp);
            }
            // Clearing lets the same list be reused for the calibration pass below.
            TimeperiodsWithoutLogbook.Clear();


            //*****
            var calibrationWorkingTPToClear = new List<TimePeriod>();
            // Calibration working periods fall into two cases: no containing logbook sample,
            // handled by CAL_RemoveCalibrationWorkingTimeperiod, which per its message also
            // affects the analysis log; and a sample no longer typed as a calibration standard,
            // which only drops the period from calibrations and keeps the analysis entry.
            foreach (TimePeriod tp in Calibrations.WorkingTimeSpans)
            {
                LogBookEntry e = LogBookLedger.GetContainingSample(tp);

                //Calibration time not in logbook
                if (e == null)
                {
                    TimeperiodsWithoutLogbook.Add(tp);
                    continue;
                }

                //Logbook entry is no longer a calibration
                if (!e.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                {
                    calibrationWorkingTPToClear.Add(tp);
                    continue;
                }
            }

            foreach (var tp in TimeperiodsWithoutLogbook)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed calibration timeperiod {tp.ToString()} from calibration and analysis logs because it falls outside the LogBook.");
                CAL_RemoveCalibrationWorkingTimeperiod(tp);
            }
            foreach (var tp in calibrationWorkingTPToClear)
            {
                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed calibration timeperiod {tp.ToString()} from calibrations, but preserved analysis log entry, because LogBook sample is no longer a calibration sample.");
                Calibrations.RemoveWorkingTimePeriod(tp);
            }
            TimeperiodsWithoutLogbook.Clear();
            //***
            for (int m = AnalysisLog.AnalysisList.Count - 1; m >= 0; m--)
            {
                // Analysis entries are walked from the last index down. For each entry, periods
                // outside the logbook are collected and removed after the inner loop, because that
                // loop enumerates entry.IntegrationPeriods and cannot change it.
                AnalysisLogEntry entry = AnalysisLog.AnalysisList[m];
                List<TimePeriod> TPsToRemove = new List<TimePeriod>();

                foreach (TimePeriod tp in entry.IntegrationPeriods)
                {
                    LogBookEntry e = LogBookLedger.GetContainingSample(tp);
                    if (e == null)
                    {
                        TPsToRemove.Add(tp);
                        continue;
                    }

                    //See if anyalysis has changed to a calibration
                    if (e.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                    {
                        // When the containing sample is now a calibration standard and the period
                        // is not yet a calibration working span, the period is added with the
                        // sample's reference material and the analysis entry itself is kept. A
                        // false result from AddWorkingTimePeriod is logged as an overlap error.
                        if (Calibrations.WorkingTimeSpans.Contains(tp) == false)
                        {
                            if (Calibrations.AddWorkingTimePeriod(tp, e.SRMName) == true)
                            {
                                this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Added analysis timeperiod {tp.ToString()} to calibrations timeperiod because the logbook sample type was changed to calibration.");
                            }
                            else
                            {
                                this.AddToActionLog(ErrorLevel.Lv2_Error, $"Unable to add analysis timeperiod {tp.ToString()} to calibrations (caused by changing the logbook sample type) because it overlaps with another calibration timeperiod.");
                            }
                            Calibrations.AddWorkingTimePeriod(tp, e.SRMName);
                        }
                    }
                }

                foreach (var tp in TPsToRemove)
                {
                    this.AddToActionLog(ErrorLevel.Lv1_Warning, $"Removed analysis integration timeperiod {tp.ToString()} because it falls outside the LogBook.");
                    ANLYS_RemoveAnalysisLogIntegrationPeriod(entry, tp, false);
                }
            }

            //*****
            var badDHModelList = new List<DownHoleFractModel>();

            //Auto clean up unusable down-hole fractionation models
            foreach (DownHoleFractModel model in DownHoleFractModels.Models)
            {
                // Down-hole models are checked in stages, each failure queueing the model and
                // skipping to the next: the named setup must exist, the model's purpose must be
                // enabled and its unit or ratio must agree with the model, the reference material
                // must exist and appear as a calibration material in the logbook, and the expected
                // down-hole periods must all be among the model's sources.
                QuantSetup qs = QuantificationSetups.GetByName(model.QSname);
                if (qs == null)
                {
                    badDHModelList.Add(model);
                    continue;
                }

                // key is set by whichever purpose block matches and is then passed to
                // GetDownHoleParamsMask and GetQSDetails; a purpose matching none of the three
                // leaves it null.
                MassRatioResultKey key = null;

                //*****
                if (model.QSModelType == QuantificationPurpose.TraceElementAnalysis)
                {
                    if (qs.EnableTraceElementQuant == false)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }
                    if (qs.ApplyDownHoleFractionationCorrection == false)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }

                    // The unit for the model's mass must exist and use the same down-hole model
                    // type, and the setup's internal standard for that mass must equal the model's
                    // ISMass.
                    if (qs.GetQuantSetupUnit(model.Mass) == null || qs.GetQuantSetupUnit(model.Mass).DownHoleModel != model.ModelType)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }
                    if (qs.GetInternalStandard(model.Mass) != model.ISMass)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }

                    // Trace element results are keyed by the single mass.
                    key = new MassRatioResultKey(model.Mass);
                }

                //*****
                if (model.QSModelType == QuantificationPurpose.UPbDating)
                {
                    if (qs.EnableUPbDating == false)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }
                    // The measured ratio is built from Mass over ISMass. Every dating ratio using
                    // it must be available, enabled and use the model's down-hole type; one
                    // failing ratio rejects the model. The key comes from the first ratio in the
                    // list.
                    var ratios = qs.UPbDatingOptions.GetRatiosForMeasuredRatio(new IsotopeRatio(model.Mass, model.ISMass));
                    if (ratios.Count <= 0)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }

                    bool any_true = false;

                    foreach (var ratio in ratios)
                    {
                        if (ratio.Available == false | ratio.Enabled == false)
                        {
                            any_true = true;
                            break;
                        }
                        //*****
                        if (ratio.DownHoleModel != model.ModelType)
                        {
                            any_true = true;
                            break;
                        }
                    }
                    if (any_true == true)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }

                    key = ratios[0].GetRatioResultKey();
                }

                //*****
                if (model.QSModelType == QuantificationPurpose.QuantifiedRatios)
                {
                    if (qs.EnableQuantRatios == false)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }
                    if (qs.RatiosToQuantify.ApplyDownHoleCorrections == false)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }
                    // Quantified ratios need down-hole corrections switched on for the ratio set,
                    // then a ratio for Mass and ISMass whose down-hole model type matches.
                    var ratio = qs.RatiosToQuantify.GetRatio(new IsotopeRatio(model.Mass, model.ISMass));
                    if (ratio == null)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }
                    if (ratio.DownHoleModel != model.ModelType)
                    {
                        badDHModelList.Add(model);
                        continue;
                    }

                    key = ratio.GetRatioResultKey();
                }

                //***
                if (StandardReferenceMaterials.GetByName(model.SRMname) == null)
                {
                    badDHModelList.Add(model);
                    continue;
                }

                //*****
                if (LogBookLedger.ContainsCalibrationRM(model.SRMname) == false)
                {
                    badDHModelList.Add(model);
                    continue;
                }

                //*****
				var proxyRatio = qs.GetProxyRatio(this, model.Mass, model.ISMass);
 				
                SRM.SRM SRM;
                List<TimePeriod> SrcTPs, ExpectedDownHoleTPs;
                List<List<TimePeriod>> BaseTPs;
                List<List<TimePeriod>> BaseRatios;
                string OutputString;
                // GetQSDetails works out, from the current setup and project data, the down-hole
                // periods expected for this mass pair, key, laser parameters, reference material
                // and proxy ratio; a false result rejects the model. Only ExpectedDownHoleTPs is
                // used afterwards.
                if (GetQSDetails(
                    qs,
                    model.Mass,
                    model.ISMass,
                    key,
                    qs.GetDownHoleParamsMask(key),
					model.LaserParameters,
                    model.SRMname,
					proxyRatio,
					null,
                    out SRM,
                    out SrcTPs,
                    out ExpectedDownHoleTPs,
                    out BaseRatios,
                    out BaseTPs,
                    out OutputString) == false)
                {
                    badDHModelList.Add(model);
                    continue;
                }

                List<TimePeriod> src = model.GetAllSourceTPs(true);
                src.Sort();

                // Each expected period is rounded with RoundOffDownHoleTimePeriod before the
                // comparison. A single expected period missing from the sources marks the model as
                // invalid; extra source periods are allowed.
                for (int i = 0; i < ExpectedDownHoleTPs.Count; i++)
                {
                    ExpectedDownHoleTPs[i] = DownHoleFract.RoundOffDownHoleTimePeriod(this, ExpectedDownHoleTPs[i]);
                }

                bool anyBad = false;
                foreach (TimePeriod tp in ExpectedDownHoleTPs)
                {
                    if (src.Contains(tp) == false)
                    {
                        anyBad = true;
                        break;
                    }
                }

                if (anyBad == true)
                {
                    badDHModelList.Add(model);
                    continue;
                }
            }

            //*****
            foreach (var model in badDHModelList)
            {
                // Models are removed only after the loop over Models has finished, so the
                // collection is not changed while it is being enumerated.
                this.DownHoleFractModels.Models.Remove(model);
                AddToActionLog(ErrorLevel.Lv1_Warning, "Invalid DownHole Model (" + model.ToString() + ") has been removed.");
            }


            //*****
            List<Isotope> MassList = ProjectData.ListOfMasses;
            // The first call with a non-empty mass list stores sorted clones of it as a baseline;
            // an empty list leaves the cache null so a later call can set it. Later calls compare
            // the current list to that baseline, which is not updated here, so every run after a
            // change reports it again.
            if (_CachedMassListForErrorChecking == null)
            {
                if (MassList.Count > 0)
                {
                    _CachedMassListForErrorChecking = new List<Isotope>(MassList.Count);
                    foreach (Isotope isotope in MassList)
                    {
                        _CachedMassListForErrorChecking.Add(isotope.Clone());
                    }

                    _CachedMassListForErrorChecking.Sort();
                }
            }
            else
            {
                bool allEqual = true;
                if (MassList.Count != _CachedMassListForErrorChecking.Count)
                {
                    allEqual = false;
                }
                else
                {
                    // The current list is sorted before the element-wise comparison so both sides
                    // are in the same order. Isotopes count as equal only if ExactA, Symbol and
                    // CustomSymbolName all match; a different count skips straight to reporting.
                    MassList.Sort();
                    for (int i = 0; i < MassList.Count; i++)
                    {
                        if (MassList[i].ExactA != _CachedMassListForErrorChecking[i].ExactA |
                            MassList[i].Symbol != _CachedMassListForErrorChecking[i].Symbol |
                            MassList[i].CustomSymbolName != _CachedMassListForErrorChecking[i].CustomSymbolName)
                        {
                            allEqual = false;
                            break;
                        }
                    }
                }
                if (allEqual == false)
                {
                    List<string> oldMassList = new List<string>();
                    List<string> newMassList = new List<string>();

                    for (int i = 0; i < _CachedMassListForErrorChecking.Count; i++)
                    {
                        oldMassList.Add(_CachedMassListForErrorChecking[i].ToString());
                    }
                    for (int i = 0; i < MassList.Count; i++)
                    {
                        newMassList.Add(MassList[i].ToString());
                    }

                    // A change is reported as a program error with code MASS_LIST_MODIFIED,
                    // listing old and new masses by their ToString forms; nothing is reverted.
                    LADRlibSystem.ProgramErrors.AddError(new ProgramError("MASS_LIST_MODIFIED", "The mass list has been changed by the program." + Environment.NewLine + "Old List: " + String.Join(",", oldMassList.ToArray()) + Environment.NewLine + "New List: " + String.Join(",", newMassList.ToArray()), CurrentWorkingProfile, this, null), CurrentWorkingProfile);
                }
            }


            //*****
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                // Duplicate-reference scans run only in development builds, over each major
                // project list.
                FindAndRemoveDuplicates(this.LogBookLedger.Log, $"LogBook Ledger");

                FindAndRemoveDuplicates(this.Backgrounds.WorkingTimeSpans, $"Gas Blank Working Timeperiods");

                FindAndRemoveDuplicates(this.Backgrounds.BackgroundList, $"Gas Blank Model List");

                FindAndRemoveDuplicates(this.Calibrations.WorkingTimeSpans, $"Calibration Working Timeperiods");

                FindAndRemoveDuplicates(this.Calibrations.CalibrationList, $"Calibration List");

                FindAndRemoveDuplicates(this.DownHoleFractModels.Models, $"Down-Hole Models");

                FindAndRemoveDuplicates(this.AnalysisLog.AnalysisList, $"Analysis List");
            }

            //***
            for (int i = 0; i < AnalysisLog.AnalysisList.Count; i++)
            {
                // Every pair of analysis entries is compared. On an equal AnalysisHashCode the
                // later entry regenerates its code, so entry i keeps its code, and later pairs see
                // the new code of entry j.
                for (int j = i + 1; j < AnalysisLog.AnalysisList.Count; j++)
                {
                    if (AnalysisLog.AnalysisList[i].AnalysisHashCode == AnalysisLog.AnalysisList[j].AnalysisHashCode)
                    {
                        AddToActionLog(ErrorLevel.Lv1_Warning, $"Non-unique result hashcode detected at indices {i.ToString()} and {j.ToString()}. Regenerating code for index {j.ToString()}");
                        AnalysisLog.AnalysisList[j].GenerateHashCode();
                    }
                }
            }

            //*****

            UpdateActionLog();
        }

        /// <summary>
        /// Removes entries that are the same object as an earlier entry, keeping the first.
        /// Equality is by reference, so equal but distinct objects stay. Example [A, B, B, A]: i=0
        /// queues index 3, i=1 queues index 2, giving [3, 2]; sorting and removing from the highest
        /// index first deletes 3 then 2 and leaves [A, B] without shifting indices still pending.
        /// </summary>
        void FindAndRemoveDuplicates<T>(List<T> TargetList, string Description)
        {
            var indiciesToRemove = new List<int>();
            for (int i = 0; i < TargetList.Count; i++)
            {
                for (int j = i + 1; j < TargetList.Count; j++)
                {
                    if (ReferenceEquals(TargetList[i], TargetList[j]))
                    {
                        // A third copy is met again from the second copy: for [A, A, A], i=0
                        // queues 1 and 2, then i=1 finds 2 already queued, so only the message is
                        // added and index 2 is not queued twice.
                        if (indiciesToRemove.Contains(j))
                        {
                            AddToActionLog(ErrorLevel.Lv2_Error, $"{Description}: Multiple duplicated entries detected at indices {i.ToString()} and {j.ToString()}. Unable to remove entry at index {j.ToString()} due to multiple collisions.");
                        }
                        else
                        {
                            AddToActionLog(ErrorLevel.Lv2_Error, $"{Description}: Duplicated entries at indices {i.ToString()} and {j.ToString()}. Removing entry at index {j.ToString()} to remedy.");
                            indiciesToRemove.Add(j);
                        }
                    }
                }
            }
            indiciesToRemove.Sort();
            for (int i = indiciesToRemove.Count - 1; i >= 0; i--)
            {
                TargetList.RemoveAt(indiciesToRemove[i]);
            }
        }

        /// <summary>
        /// Creates working gas blank and analysis timeperiods within each logbook entry
        /// from the low and high levels of the summed signal.
        /// </summary>
        public bool GenerateAutomaticTimePeriods()
        {
            // Sum data is checked and generated first because both the cutoffs and the per-sample
            // points come from SumData.
            CheckAndGenerateSumData();
            // An empty logbook ends the method with false before anything is cleared.
            if (LogBookLedger.Log.Count <= 0)
            {
                AddToActionLog(ErrorLevel.Lv1_Warning, $"Unable to generate automatic time periods, LogBookLedger is empty.");
                return false;
            }

            // Existing gas blanks, calibrations and analysis entries are wiped, so every period
            // afterwards comes from this run.
            Backgrounds.ClearAllBackgrounds("Generating automatic timeperiods.");
            Calibrations.ClearAllCalibrations("Generating automatic timeperiods.");
            AnalysisLog.Clear();
            AnalysisLog.ClearBaseAnalysisList();
            AnalysisLog.TimeperiodsChanged(); //invalidates cached results

            //*****
            //Find some high low breakpoints.
            DataStatsSummary stats = SumData.GetStats();
            // Cutoffs sit at 0.5% and 1% of the signal range above the minimum. Example: Min 100
            // and Max 100100 give LowCutoff 600 and HiCutoff 1100; a point above 1100 is high, one
            // below 600 is low, and one between them is neither, which ends any running segment.
            double LowCutoff = stats.Stats_Counts.Min + ((stats.Stats_Counts.Max - stats.Stats_Counts.Min) * 0.005d);
            double HiCutoff = stats.Stats_Counts.Min + ((stats.Stats_Counts.Max - stats.Stats_Counts.Min) * 0.01d);
            //*****

            foreach (LogBookEntry entry in LogBookLedger.Log)
            {
                // Segments are found per logbook entry, using only sum data inside its sample
                // span; flags and range bounds restart for each entry.
                List<DataPoint> data = SumData.GetData(entry.SampleSpan.StartTime, entry.SampleSpan.EndTime);

                int MinWidth = 10;
                bool LowSegment = false;
                bool HighSegment = false;

                bool lastSegmentHigh = false;
                bool lastSegmentLow = false;

                long StartOfRange = 0;
                long StopOfRange = 0;

                foreach (DataPoint pt in data)
                {
                    if (pt.Counts.Number > HiCutoff)
                    {
                        HighSegment = true;
                        LowSegment = false;
                    }
                    else if (pt.Counts.Number < LowCutoff)
                    {
                        HighSegment = false;
                        LowSegment = true;
                    }
                    else
                    {
                        HighSegment = false;
                        LowSegment = false;
                    }

                    //***
                    #region Analysis TimePeriods
                    //***
                    if ((HighSegment == false && lastSegmentHigh == true) || (HighSegment == true && (pt == data[data.Count - 1])))
                    {
                        // A high run ends either when the current point leaves it or when the
                        // entry's last point is still high. The stop sweep is one before the
                        // current point, and runs of more than MinWidth sweeps are trimmed by two
                        // sweeps at each end. Example: start 50 and current sweep 80 give stop 79,
                        // and 29 > 10, so sweeps 52 to 77 become an analysis entry.
                        StopOfRange = pt.ProjectSweepNumber - 1;
                        if (StopOfRange - StartOfRange > MinWidth)
                        {
                            StartOfRange += 2;
                            if (StopOfRange > 1)
                            {
                                StopOfRange -= 2;
                            }

                            // Sweep numbers are turned into times using the earliest time of the
                            // start sweep and the latest time of the stop sweep, so the period
                            // covers both sweeps fully.
                            double startTime = ProjectData.GetMinimumTimeAtProjectSweep(StartOfRange);
                            double endTime = ProjectData.GetMaximumTimeAtProjectSweep(StopOfRange);

                            // The new analysis entry is tagged with AutomaticTimePeriods
                            // provenance only when ANLYS_CreateNewAnalysisLogEntry reports
                            // success.
                            if (ANLYS_CreateNewAnalysisLogEntry(new TimePeriod(startTime, endTime), out AnalysisLogEntry outEntry, true))
                            {
                                outEntry.EntryProvenance = AnalysisLogEntryProvenance.AutomaticTimePeriods;
                            }
                        }
                    }
                    //***
                    #endregion
                    //***

                    //***
                    #region Gas Blank TimePeriods
                    //***
                    else if ((LowSegment == false && lastSegmentLow == true) || (LowSegment == true && (pt == data[data.Count - 1])))
                    {
                        // Low runs use the same end test, width and trim, but become gas blank
                        // working periods. This branch follows an else, so it is only tested when
                        // the point did not just end a high run.
                        StopOfRange = pt.ProjectSweepNumber - 1;
                        if (StopOfRange - StartOfRange > MinWidth)
                        {
                            StartOfRange += 2;
                            if (StopOfRange > 1)
                            {
                                StopOfRange -= 2;
                            }

                            double startTime = ProjectData.GetMinimumTimeAtProjectSweep(StartOfRange);
                            double endTime = ProjectData.GetMaximumTimeAtProjectSweep(StopOfRange);

                            Backgrounds.AddWorkingTimePeriod(new TimePeriod(startTime, endTime));
                        }
                    }
                    //***
                    #endregion
                    //***

                    if (HighSegment == true && lastSegmentHigh == false)
                    {
                        // A run's start sweep is recorded on the point where it begins, after the
                        // end checks, so a point that both ends one run and starts another first
                        // closes the old run and then opens the new one.
                        StartOfRange = pt.ProjectSweepNumber;
                    }
                    else if (LowSegment == true && lastSegmentLow == false)
                    {
                        StartOfRange = pt.ProjectSweepNumber;
                    }

                    // The flags carry the current state to the next point so the end checks can
                    // detect a change.
                    lastSegmentLow = LowSegment;
                    lastSegmentHigh = HighSegment;
                }
            }

            //*****
            this.AddToActionLog(ErrorLevel.Lv0_Info, $"Automatic time periods complete. Generated {Backgrounds.WorkingTimeSpans.Count.ToString()} gas blank time periods and {AnalysisLog.AnalysisList.Count.ToString()} analysis time periods.");

            return true;
        }


        /// <summary>
        /// Produces the next serial code for objects unique to this project.
        /// </summary>
        /// <returns></returns>
        public long GetNextSerialCode()
        {
            // The counter is incremented before it is returned, so each call gives one more than
            // the stored LastSerialCode, e.g. 5 becomes 6 and 6 is returned.
            this.LastSerialCode += 1;
            return this.LastSerialCode;
        }

        public bool SameSourceDatafiles(Project CompareTo)
        {
            return false;
        }

        public List<string> GetAllProjectSRMReferences()
        {
            // Distinct non-null, non-empty reference material names are gathered from logbook
            // entries and then from calibrations; a name found in both is added once, and the
            // result is sorted.
            List<string> outputStrings = new List<string>();

            //*****
            foreach (LogBookEntry logEntry in LogBookLedger.Log)
            {
                if (logEntry.SRMName != null)
                {
                    if (logEntry.SRMName != "")
                    {
                        if (outputStrings.Contains(logEntry.SRMName) == false)
                        {
                            outputStrings.Add(logEntry.SRMName);
                        }
                    }
                }
            }
            foreach (CalibrationObject calibration in Calibrations.CalibrationList)
            {
                if (calibration.StandardReferenceMaterial != null)
                {
                    if (calibration.StandardReferenceMaterial != "")
                    {
                        if (outputStrings.Contains(calibration.StandardReferenceMaterial) == false)
                        {
                            outputStrings.Add(calibration.StandardReferenceMaterial);
                        }
                    }
                }
            }

            outputStrings.Sort();

            return outputStrings;
        }

        public void PreCalcAnalysis()
        {
            // Gas blank equations are generated before calibration equations, both with the true
            // option.
            GenerateBackgroundEquations(true);
            GenerateCalibrationEquations(true);
        }

        public void ClearAnalysisPreCalc()
        {
        }

        public void Sort()
        {
            // The logbook is sorted, then the analysis, calibration and gas blank lists, each
            // followed by the integration periods inside every item.
            LogBookLedger.Sort();

            AnalysisLog.AnalysisList.Sort();

            // With multithreading on, each item's periods are sorted as a separate task, and each
            // task touches only its own list. FlushThreads on the project action log follows every
            // parallel pass.
            if (Parallel.MultiThreadEnabled())
            {
                Parallel.RunTasks(AnalysisLog.AnalysisList.Count, (i) =>
                {
                    AnalysisLog.AnalysisList[i].IntegrationPeriods.Sort();
                });
                ActionLogHelper.FlushThreads(ProjectActionLog, true, false);
            }
            else
            {
                for (int i = 0; i < AnalysisLog.AnalysisList.Count; i++)
                {
                    AnalysisLog.AnalysisList[i].IntegrationPeriods.Sort();
                }
            }
            //***
            Calibrations.WorkingTimeSpans.Sort();

            Calibrations.CalibrationList.Sort();

            if (Parallel.MultiThreadEnabled())
            {
                Parallel.RunTasks(Calibrations.CalibrationList.Count, (i) =>
                {
                    Calibrations.CalibrationList[i].IntegrationPeriods.Sort();
                });
                ActionLogHelper.FlushThreads(ProjectActionLog, true, false);
            }
            else
            {
                for (int i = 0; i < Calibrations.CalibrationList.Count; i++)
                {
                    Calibrations.CalibrationList[i].IntegrationPeriods.Sort();
                }
            }
            //***
            Backgrounds.WorkingTimeSpans.Sort();

            Backgrounds.BackgroundList.Sort();

            if (Parallel.MultiThreadEnabled())
            {
                Parallel.RunTasks(Backgrounds.BackgroundList.Count, (i) =>
                {
                    Backgrounds.BackgroundList[i].IntegrationPeriods.Sort();
                });
                ActionLogHelper.FlushThreads(ProjectActionLog, true, false);
            }
            else
            {
                for (int i = 0; i < Backgrounds.BackgroundList.Count; i++)
                {
                    Backgrounds.BackgroundList[i].IntegrationPeriods.Sort();
                }
            }

            // The action log is updated once, after all sorting is done.
            ProjectActionLog.UpdateActionLog();
        }

    }
}
