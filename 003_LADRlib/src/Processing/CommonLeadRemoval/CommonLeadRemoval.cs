/*
 * Separates common lead from the measured Pb signals of calibration-standard measurements and
 * writes the corrected counts into a per-QS data view named by the QS's UPbDating view key.
 * RemoveCommonLead picks one of three routines for each QS from its correction model: a split by
 * the 207/206 ratio, a subtraction scaled by measured 208, or a subtraction scaled by measured 204
 * after Hg202 interference removal. Each routine resets the QS, marks it in
 * WorkingProject.CommonLead, and walks calibration-standard logbook entries against
 * Calibrations.WorkingTimeSpans. It corrects every sweep of each span once, then clears down-hole
 * models, calibrations and cached values. The reset and clean-up methods undo this shared state
 * when QS options change or a routine fails, and GetCommonPbComp supplies the common-lead
 * composition that all three routines use.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LADRlib.Util;

using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing.DownHoleFract;
using LADRlib.SRM;
using LADRlib.Processing.Overlaps;
using LADRlib.Calibration;
using LADRlib.Processing.CleanUp;
using LADRlib.ActionLog;

namespace LADRlib.Processing.CommonLeadRemoval
{

    /// <summary>
    /// Holds no fields of its own. Every method reads and changes state reached through the Project
    /// argument: WorkingProject.CommonLead, the data views on ProjectData's mass lists,
    /// DownHoleFractModels, Calibrations, QuantResults and the cached values. Calls made one after
    /// another therefore see each other's effects, and the order of calls matters.
    /// </summary>
    public static class CommonLeadRemoval
    {
        /// <summary>
        /// Cleans up common lead removal throughout project. 
        /// Deletes datalist views that are no longer around and resets 
        /// CPb routines if something looks amiss.
        /// </summary>
        /// <param name="WorkingProject"></param>
        public static void CleanUpCommonLeadRemoval(Project WorkingProject)
        {
            // && binds tighter than ||, so a QS is reset in two cases. The first is when U-Pb
            // dating is off while CommonLead still reports lead removed for it. The second is
            // whenever CheckCommonLeadRemoval(aQS) returns false, whatever the dating flag. For
            // example, a QS with dating enabled whose stored removal no longer checks out is reset
            // by the second operand alone.
            foreach (QuantSetup aQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                //If CPb isn't enabled and something was corrected or 
                //CPb doesnt check, then reset CPb
                if (!aQS.EnableUPbDating && WorkingProject.CommonLead.AnyCommonLeadRemoved(aQS) || !WorkingProject.CommonLead.CheckCommonLeadRemoval(aQS))
                {
                    // The same message text is used for this per-QS reset and for the project-wide
                    // one further down, so the log alone does not tell the two apart.
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "Resetting common lead removal due to updated QS options.");
                    // Clears this QS's common-lead record, its U-Pb data view, the down-hole
                    // models stored under its UniqueName and its calibrations, in that order.
                    // QuantResults.Clear() then drops every result in the project, not just this
                    // QS's, because it takes no QS argument.
                    WorkingProject.CommonLead.Clear(aQS);
                    WorkingProject.ProjectData.ClearDataView(aQS.GetDataViewKey(QuantificationPurpose.UPbDating).ViewKey);
                    WorkingProject.DownHoleFractModels.ClearModels(aQS.UniqueName);
                    WorkingProject.Calibrations.ClearCalibrationsForQS(aQS, "Updated common lead removal.");
                    WorkingProject.QuantResults.Clear();
                }
                
            }

            // Set when a stale record or an orphaned view is found by either scan below. It
            // triggers one project-wide clear of models, calibrations and results after both scans
            // have finished.
            bool CalibrationsAndModelsAreBad = false;
            //Any QS's that have been stored in the save file that no longer exist are removed
            foreach(string QSName in WorkingProject.CommonLead.GetListOfQSsWithCommonLeadRemoved())
            {
                // A null lookup means the recorded name matches no current QS. The record is
                // cleared by name because there is no QuantSetup object to pass, and the flag then
                // forces the project-wide clear below.
                if(WorkingProject.QuantificationSetups.GetByName(QSName) == null)
                {
                    WorkingProject.CommonLead.Clear(QSName);
                    CalibrationsAndModelsAreBad = true;
                }
            }

            //Any datalist views for common lead removal that no longer are correct are removed
            foreach(string ViewKey in WorkingProject.ProjectData.GetDataViews())
            {
                // Only keys with the common-lead view prefix are inspected, and other data views
                // are left alone. A key is kept when any current QS yields exactly that key from
                // GetDataViewKey(QuantificationPurpose.UPbDating), compared with C#'s ordinal
                // string equality.
                if(ViewKey.StartsWith("UPbCommonLead_"))
                {
                    // Reset for each candidate view; the inner loop stops at the first QS whose
                    // key matches.
                    bool ViewMatches = false;
                    foreach (QuantSetup aQS in WorkingProject.QuantificationSetups.QuantSetups)
                    {
                        if(aQS.GetDataViewKey(QuantificationPurpose.UPbDating).ViewKey == ViewKey)
                        {
                            ViewMatches = true;
                            break;
                        }
                    }

                    // No QS claims the view, so its corrected values are dropped and the flag is
                    // raised, because models and calibrations are cleared whenever any stale item
                    // is found.
                    if(!ViewMatches){ 
                        WorkingProject.ProjectData.ClearDataView(ViewKey);
                        CalibrationsAndModelsAreBad = true;
                    }
                }
            }

            // -- Reset down hole fract models, calibrations, and results --
            if (CalibrationsAndModelsAreBad)
            {
                // The clear runs once after both scans, however many stale records or views were
                // found. Unlike the per-QS reset above, it clears models and calibrations for all
                // QSs.
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "Resetting common lead removal due to updated QS options.");
                WorkingProject.DownHoleFractModels.ClearAllModels();
                WorkingProject.Calibrations.ClearAllCalibrations("Updated common lead removal options due to QS editing/rename/removal.");
                WorkingProject.QuantResults.Clear();
            }

        }

        /// <summary>
        /// Resets common lead removal for all QS's. Cleans up any dataviews, and removes items from CommonLead.
        /// Clears all down hole fractionation models and calibrations so reprocessing iss required.
        /// </summary>
        /// <param name="WorkingProject"></param>
        public static void ResetCommonLead(Project WorkingProject)
        {
            // Each QS is reset through the three-argument overload, which clears results and
            // cached values every time it runs. CleanUpCommonLeadRemoval then removes records and
            // views left by QSs that no longer exist, and it may clear all models and calibrations
            // a second time.
            foreach (QuantSetup aQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                // -- Reset common lead removal for all QSs --
                ResetCommonLead(WorkingProject, aQS);
            }

            // -- Cleanup datalist views for QS's that do not exist anymore --
            CleanUpCommonLeadRemoval(WorkingProject);

        }

        /// <summary>
        /// Resets common lead removal for passed QS. Cleans up any dataviews, and removes items from CommonLead.
        /// Clears all down hole fractionation models and calibrations so reprocessing iss required.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aQS"></param>
        public static void ResetCommonLead(Project WorkingProject, QuantSetup aQS)
        {
            // Derives the QS's own U-Pb view key so callers need not know it. The three-argument
            // overload does all the work.
            LADRlib.Data.DataViewKey CPbDataViewKey = aQS.GetDataViewKey(QuantificationPurpose.UPbDating);
            ResetCommonLead(WorkingProject, aQS, CPbDataViewKey);
        }

        /// <summary>
        /// Resets common lead removal for passed QS and DataViewKey. Cleans up datalist view, and removes items from CommonLead.
        /// Clears all down hole fractionation models and calibrations so reprocessing iss required.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aQS"></param>
        /// <param name="DataViewKey"></param>
        public static void ResetCommonLead(Project WorkingProject, QuantSetup aQS, LADRlib.Data.DataViewKey DataViewKey)
        {
            // -- Removes the entry in CPb list and datalist view --
            WorkingProject.CommonLead.Clear(aQS);
            // Only this QS's view is cleared, by its string ViewKey; the views of other QSs stay
            // in place.
            WorkingProject.ProjectData.ClearDataView(DataViewKey.ViewKey);
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Common lead removal for QS \"" + aQS.UniqueName + "\" has been reset.");

            // -- Reset Down-Hole Fract Models --
            WorkingProject.DownHoleFractModels.ClearModels(aQS.UniqueName);
            // Down-hole models are cleared by QS name, so models belonging to other QSs survive
            // this reset.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Down-hole models for QS \"" + aQS.UniqueName + "\" have been reset.");

            // -- Remove calibrations --
            WorkingProject.Calibrations.ClearCalibrationsForQS(aQS, "Common lead removal reset.");
            // ClearCalibrationsForQS limits the loss to this QS's calibrations, and the reason
            // text given is passed along with the call.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Calibrations for QS \"" + aQS.UniqueName + "\" have been reset.");

            // -- Clear all results --
            WorkingProject.QuantResults.Clear();
            // Results are cleared for the whole project because QuantResults.Clear() takes no QS
            // argument. Resetting one QS therefore means every QS's results must be computed
            // again.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All results cleared.");

            // -- Clear Cached DataLists --
            WorkingProject.ClearAllCachedValues();
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All cached values cleared.");
        }

        /// <summary>
        /// Builds raw and CP corrected values for comparison
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aQS"></param>
        public static void DebugCommonLead(Project WorkingProject, QuantSetup aQS)
        {
            // The path combines the debug dump folder with a file name built from the QS's
            // UniqueName and a .csv extension.
            string OutputFile = Path.Combine(LADRlibPaths.LADRlibDebugDumpFolder(), "dpb_debug_" + aQS.UniqueName + ".csv");       

            // The reset comes first so that the MEASURED block and the first routine start from a
            // QS with no common-lead record, no U-Pb view, no models, no calibrations and no
            // results.
            ResetCommonLead(WorkingProject, aQS);

            StringBuilder SB = new StringBuilder();

            // SB collects the whole report: a section title line, then one CSV block per time span
            // written by DumpCPbData.
            SB.Append("MEASURED" + Environment.NewLine);
            
            // DumpRaw set to true writes each point's raw CPS. The later dumps pass false and read
            // the same points through the QS's U-Pb data view.
            DumpCPbData(WorkingProject, true, SB, aQS);

            //Do the CPb removal routines
            SB.Append("REMOVE BY 207/206" + Environment.NewLine);
            string ErrMessage;
            // The routines are called directly, not through RemoveCommonLead. A false result is
            // only recorded in SB as an error line, no reset follows, and the next routine still
            // runs on whatever state the previous one left.
            if (!RemoveCommonLead_v1_207206(WorkingProject, aQS, aQS.GetDataViewKey(QuantificationPurpose.UPbDating), out ErrMessage))
            {
                SB.Append("ERRROR: " + ErrMessage + Environment.NewLine);
            }

            // Dumps the view values as they stand after the 207/206 call, whether that routine
            // corrected, skipped or stopped early.
            DumpCPbData(WorkingProject, false, SB, aQS);

            SB.Append("REMOVE BY 208" + Environment.NewLine);

            // The 208 and 204 routines each begin with the CheckCommonLeadRemoval test. Whether
            // they recompute here therefore depends on what CommonLead reports after the routine
            // before them.
            if (!RemoveCommonLead_v1_208(WorkingProject, aQS, aQS.GetDataViewKey(QuantificationPurpose.UPbDating), out ErrMessage))
            {
                SB.Append("ERRROR: " + ErrMessage + Environment.NewLine);
            }

            DumpCPbData(WorkingProject, false, SB, aQS);

            SB.Append("REMOVE BY 204" + Environment.NewLine);

            if (!RemoveCommonLead_v1_204(WorkingProject, aQS, aQS.GetDataViewKey(QuantificationPurpose.UPbDating), out ErrMessage))
            {
                SB.Append("ERRROR: " + ErrMessage + Environment.NewLine);
            }
        
            DumpCPbData(WorkingProject, false, SB, aQS);

        }

        /// <summary>
        /// Appends CSV blocks to SB. For each RM named by the QS's correction ratios, and for each
        /// calibration-standard logbook entry of that RM, every working time span the entry
        /// contains yields a header row plus one row per project sweep. DumpRaw chooses between raw
        /// CPS and the QS's U-Pb view values; nothing in the project is changed.
        /// </summary>
        static private void DumpCPbData(Project WorkingProject, bool DumpRaw, StringBuilder SB, QuantSetup aQS)
        {
            //Write the common lead corrected values
            List<Isotope> Isotopes = new List<Isotope>();

            // Isotopes are added in the fixed order 204, 206, 207, 208, and only when the project
            // defines that mass. The header and the data rows share this list, so a project
            // without 204 simply gets three data columns.
            Isotope Pb204 = new Isotope(ElementSymbol.Pb, 204);
            Isotope Pb206 = new Isotope(ElementSymbol.Pb, 206);
            Isotope Pb207 = new Isotope(ElementSymbol.Pb, 207);
            Isotope Pb208 = new Isotope(ElementSymbol.Pb, 208);

            if (WorkingProject.ProjectData.IsMassDefined(Pb204))
            {
                Isotopes.Add(Pb204);
            }

            if (WorkingProject.ProjectData.IsMassDefined(Pb206))
            {
                Isotopes.Add(Pb206);
            }

            if (WorkingProject.ProjectData.IsMassDefined(Pb207))
            {
                Isotopes.Add(Pb207);
            }

            if (WorkingProject.ProjectData.IsMassDefined(Pb208))
            {
                Isotopes.Add(Pb208);
            }

            //Get a list of SRMs
            List<string> SRMNames = new List<string>();

            // SRM names come from the QS's correction ratios. Several ratios on the same RM give
            // one name, and sorting makes block order follow RM name rather than ratio order.
            foreach (RadiogenicRatio RR in aQS.UPbDatingOptions.GetRatiosForCommonLeadCorrection())
            {
                if (!SRMNames.Contains(RR.SRMName)) { SRMNames.Add(RR.SRMName); }
            }

            SRMNames.Sort();

            foreach (string s in SRMNames)
            {
                // Only calibration-standard entries are listed. The two null arguments are passed
                // to GetAllEntries unchanged, and the RM name selects the entries.
                ProjectLogBook LB = WorkingProject.LogBookLedger;

                //All calibration standards
                List<SampleType> ST = new List<SampleType>();
                ST.Add(SampleType.CalibrationStandard);

                //Search LogBook for entries that match
                foreach (LogBookEntry LBE in LB.GetAllEntries(ST, null, null, s))
                {
                    // A block is written for every working time span that the entry's sample span
                    // contains. A span contained by two entries of the same RM is written twice,
                    // since no duplicate check is made here.
                    for (int j = 0; j < WorkingProject.Calibrations.WorkingTimeSpans.Count; j++)
                    {
                        TimePeriod LBTimePeriod = WorkingProject.Calibrations.WorkingTimeSpans[j];
                        if (LBE.SampleSpan.Contains(LBTimePeriod))
                        {
                            // Both bounds come from GetMinimumProjectSweepAtTime, and the row loop
                            // below includes endSweep. A span whose start and end map to the same
                            // sweep still writes one row.
                            long startSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(LBTimePeriod.StartTime);
                            long endSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(LBTimePeriod.EndTime);

                            SB.Append("Sweep#");
                            SB.Append(",");
                            foreach (Isotope iso in Isotopes)
                            {
                                SB.Append(iso.ToString());
                                SB.Append(",");
                            }
                            // Header row: Sweep#, then each isotope's ToString(). Every cell,
                            // including the last, is followed by a comma, so every row ends with a
                            // trailing comma before the newline.
                            SB.Append(Environment.NewLine);

                            //Fetch raw values for raw and corrected
                            for (long k = startSweep; k <= endSweep; k++)
                            {
                                // One row per project sweep k from startSweep to endSweep
                                // inclusive; for example, sweeps 100 to 102 give three rows.
                                SB.Append(k);
                                SB.Append(",");

                                foreach (Isotope iso in Isotopes)
                                {
                                    // Precondition: each listed isotope has a data point at sweep
                                    // k, since dp is dereferenced below without a null test.
                                    DataPoint dp = WorkingProject.ProjectData.GetMassDataList(iso).GetDataPointByProjectSweep(k);

                                    if (DumpRaw)
                                    {
                                        SB.Append(dp.GetCPSdbl());
                                    }
                                    else
                                    {
                                        // The view slot is looked up for each cell from the QS's
                                        // U-Pb view key, and the point's value is then read
                                        // through that slot with DataViewOption.Both.
                                        int i = WorkingProject.ProjectData.GetMassDataList(iso).GetDataViewIndex(aQS.GetDataViewKey(QuantificationPurpose.UPbDating).ViewKey);
                                        SB.Append(dp.GetCountsDblDV(i, LADRlib.Data.DataViewOption.Both));
                                    }
                                    SB.Append(",");

                                }

                                SB.Append(Environment.NewLine);

                            }

                            SB.Append(Environment.NewLine);
                        }

                    }
                }
            }




        }

        /// <summary>
        /// Selects from the user set options which 
        /// algorithm to use for common lead removal and runs it
        /// </summary>
        /// <returns></returns>
        public static bool RemoveCommonLead(Project WorkingProject, out string ErrorMessage)
        {
            // Each QS is attempted in turn, and a failure does not stop the loop. Only failing QSs
            // contribute a message, prefixed with the QS's UniqueName.
            List<string> ErrMessages = new List<string>();
            bool AnyErrors = false;
            foreach (QuantSetup aQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                string ErrMsg;
                if (!RemoveCommonLead(WorkingProject, aQS, out ErrMsg))
                {
                    ErrMessages.Add(aQS.UniqueName + ": " + ErrMsg);
                    AnyErrors = true;
                }
            }

            if (AnyErrors)
            {
                // Messages are joined with a blank line between them. Two failures give "A: msg1",
                // two newlines, then "B: msg2". The method returns false if any QS failed.
                ErrorMessage = String.Join(Environment.NewLine + Environment.NewLine, ErrMessages.ToArray());
                return false;
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Picks the routine from aQS.UPbDatingOptions.CommonLead.CorrectionModel. Every case uses
        /// the QS's own U-Pb view key, and any false result is followed by a reset of the QS.
        /// </summary>
        public static bool RemoveCommonLead(Project WorkingProject, QuantSetup aQS, out string ErrorMessage)
        {
            LADRlib.Data.DataViewKey CPbDataViewKey = aQS.GetDataViewKey(QuantificationPurpose.UPbDating);

            bool success = false;

            switch (aQS.UPbDatingOptions.CommonLead.CorrectionModel)
            {
                // Model None resets the QS and reports success. The text placed in ErrorMessage is
                // informational only; the project-wide overload drops it because it collects
                // messages only from failures.
                case CommonLeadRemovalModel.None:
                    ResetCommonLead(WorkingProject, aQS, CPbDataViewKey);
                    ErrorMessage = "Common lead removal disabled.";
                    return true;
                case CommonLeadRemovalModel.v1_207206:
                    success = RemoveCommonLead_v1_207206(WorkingProject, aQS, CPbDataViewKey, out ErrorMessage);                 
                    break;
                case CommonLeadRemovalModel.v1_208:
                    success = RemoveCommonLead_v1_208(WorkingProject, aQS, CPbDataViewKey, out ErrorMessage);
                    break;
                case CommonLeadRemovalModel.v1_204:
                    success = RemoveCommonLead_v1_204(WorkingProject, aQS, CPbDataViewKey, out ErrorMessage);
                    break;
                default:
                    // Any other enum value throws instead of returning false. The project-wide
                    // loop therefore stops at that QS, and later QSs are not processed.
                    throw new Exception("Unsupported correction model.");
            }

            // On false the QS is reset. This clears any sweeps already written to its view before
            // the failure, the CommonLead entry set inside the routine, and the QS's models and
            // calibrations.
            if (!success)
            {
                // -- Reset common lead if we failed --
                ResetCommonLead(WorkingProject, aQS, CPbDataViewKey);
            }


            return success;

        }

        /// <summary>
        /// Returns the working time spans that the correction routines would treat for this QS. A
        /// span of Calibrations.WorkingTimeSpans is returned when the sample span of a
        /// calibration-standard logbook entry contains it and that entry's RM is named by one of
        /// the QS's correction ratios. The method only reads project state.
        /// </summary>
        public static List<TimePeriod> GetCommonLeadCorrectionIntervals(Project WorkingProject, QuantSetup aQS)
        {
            //Get spans of RM measurements
            List<TimePeriod> D = new List<TimePeriod>();

            // The ratio list decides which RMs are searched, and its order decides the order of
            // the returned spans.
            List<RadiogenicRatio> RaDaRatios = aQS.UPbDatingOptions.GetRatiosForCommonLeadCorrection();

            foreach (RadiogenicRatio RR in RaDaRatios)
            {
                // The RM is looked up by name for each ratio. Ratios sharing an RM repeat the same
                // search, and the duplicate check below keeps their spans from being added twice.
                LADRlib.SRM.SRM RM = WorkingProject.StandardReferenceMaterials.GetByName(RR.SRMName);

                //Okay i know this looks weird, but GetBest excludes at-zero corrections and 
                //we want at zero corrected measurements so use GetByName
                if (RM != null && !(RM.Age == null))
                {
                    // RMs that are unknown or have no age add nothing here, whereas the 207/206
                    // routine returns false for the same RMs.
                    ProjectLogBook LB = WorkingProject.LogBookLedger;
                    List<SampleType> ST = new List<SampleType>();
                    ST.Add(SampleType.CalibrationStandard);

                    //Search LogBook for entries that match
                    foreach (LogBookEntry LBE in LB.GetAllEntries(ST, null, null, RR.SRMName))
                    {
                        for (int j = 0; j < WorkingProject.Calibrations.WorkingTimeSpans.Count; j++)
                        {
                            TimePeriod LBTimePeriod = WorkingProject.Calibrations.WorkingTimeSpans[j];
                            if (LBE.SampleSpan.Contains(LBTimePeriod))
                            {
                                // Duplicates are found with TimePeriod.Equals, so D keeps
                                // first-seen order with each span once. For example, spans S1 and
                                // S2 from the first RM, then S2 and S3 from the second, give S1,
                                // S2, S3.
                                bool TimePeriodExists = false;
                                for (int k = 0; k < D.Count; k++)
                                {
                                    if (D[k].Equals(LBTimePeriod))
                                    {
                                        TimePeriodExists = true;
                                        break;
                                    }
                                }

                                if (!TimePeriodExists)
                                {
                                    D.Add(LBTimePeriod);
                                }
                            }

                        }
                    }
                }
            }

            // The list is empty when no ratio has a usable RM or when no working span lies inside
            // any matching entry.
            return D;

        }

        /// <summary>
        /// Runs the common lead removal routine using a 207/206 assumption
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aQS"></param>
        /// <returns></returns>
        public static bool RemoveCommonLead_v1_207206(Project WorkingProject, QuantSetup aQS, LADRlib.Data.DataViewKey DataViewKey, out string ErrorMessage)
        {

            // Read before the early exits. When true, negative common-lead estimates are kept, and
            // subtracting them raises the radiogenic signal. When false, negative estimates are
            // set to zero.
            bool AddCommonLead = aQS.QuantOptions.GetOption("QSQuant.UPb.CPb207206.AddCommonLead").BooleanValue;

            //Did we already apply (and save?) common lead removal?
            if (WorkingProject.CommonLead.CheckCommonLeadRemoval(aQS))
            {
                // When CheckCommonLeadRemoval returns true, CommonLead already holds a removal for
                // these settings. The method then returns true without touching the view, models
                // or calibrations.
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Skipping common lead removal for QS \"" + aQS.UniqueName + "\" because it has already been removed with these settings: " + aQS.UPbDatingOptions.CommonLead.ToString());
                ErrorMessage = "";
                return true;
            }

            // -- Reset common lead just in case --
            ResetCommonLead(WorkingProject, aQS, DataViewKey);

            // The QS is marked right after the reset and before the checks below, so the
            // dating-off and correction-off returns leave it marked. When this routine returns
            // false, RemoveCommonLead's reset calls CommonLead.Clear(aQS) again.
            WorkingProject.CommonLead.SetCommonLeadRemoved(aQS);

            // Disabled dating and disabled correction both count as success with an empty view,
            // because the reset above has already removed any earlier correction.
            if (!aQS.EnableUPbDating)
            {
                ErrorMessage = "No common lead removed. UPb dating disabled.";
                return true;
            }

            // AnyCommonLeadRemoval() false means the options select no correction, so the routine
            // stops before checking masses or building calibrations.
            if (!aQS.UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
            {
                ErrorMessage = "No common lead removed. Correction disabled.";
                return true;
            }

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Starting \"" + aQS.UPbDatingOptions.CommonLead.ToString() + "\" common lead correction for QS \"" + aQS.UniqueName + "\"");

            // The Isotope objects are matched against the project with IsMassDefined. Pb204 and
            // Pb208 may be set to null below, and that null is the flag every later step tests.
            Isotope Pb206 = new Isotope(ElementSymbol.Pb, 206);
            Isotope Pb207 = new Isotope(ElementSymbol.Pb, 207);
            Isotope Pb208 = new Isotope(ElementSymbol.Pb, 208);
            Isotope Pb204 = new Isotope(ElementSymbol.Pb, 204);

            // 207 and 206 are both required for the split. Either one missing returns false, and
            // RemoveCommonLead then resets the QS.
            if (!WorkingProject.ProjectData.IsMassDefined(Pb207))
            {
                ErrorMessage = "Aborting common lead removal by 207/206, mass " + Pb207.ToString() + " is not in project.";
                return false;
            }

            if (!WorkingProject.ProjectData.IsMassDefined(Pb206))
            {
                ErrorMessage = "Aborting common lead removal by 207/206, mass " + Pb206.ToString() + " is not in project.";
                return false;
            }

            // A missing 204 or 208 is only logged. Such a mass gets no view slot, keeps its
            // composition value of 1, and is never written in the sweep loop.
            if (!WorkingProject.ProjectData.IsMassDefined(Pb204))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "Skipping common lead removal by 207/206 for mass " + Pb204.ToString() + " because it is not in the project.");
                Pb204 = null;
            }

            if (!WorkingProject.ProjectData.IsMassDefined(Pb208))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "Skipping common lead removal by 207/206 for mass " + Pb208.ToString() + " because it is not in the project.");
                Pb208 = null;
            }

            // These ratios name the RMs whose spans are corrected. Their order decides which RM
            // claims a shared span first, because the Timespans list below is shared across all of
            // them.
            List<RadiogenicRatio> RaDaRatios = aQS.UPbDatingOptions.GetRatiosForCommonLeadCorrection();

            //Get the 207/206 ratio object as we will use its decay model and laser parameters
            List<RadiogenicRatio> agesForMe = aQS.UPbDatingOptions.GetRatiosForRatio(RadiogenicRatio.Ratio207206);
            // GetRatiosForRatio must return exactly one 7/6 ratio. Zero or several both return
            // false before any view is created.
            if (agesForMe.Count <= 0)
            {
                ErrorMessage = "No radiogenic ratio for 7/6 in the QS.";
                return false;
            }
            if (agesForMe.Count > 1)
            {
                ErrorMessage = "For some reason there is more than one 7/6 ratio in the QS. This shouldn't have happened.";
                return false;
            }
            // my7_6 supplies the RM name, the ratio result key and the down-hole model used to
            // find or build the yield calibration.
            RadiogenicRatio my7_6;
            my7_6 = agesForMe[0];

            // -- If the RM of the 7/6 ratio is not among the corrected ratios, 207/206 calibrations with its LaserParams are needed --
            // -- Create them if they don't exist

            bool MyRMIsNotIncluded = true;
            // The 7/6 ratio's RM is compared case-insensitively with the RM of every correction
            // ratio. If it is itself being corrected, MyRMIsNotIncluded becomes false and the
            // calibration value stays 1 in the sweep loop. Otherwise 7/6 calibrations are found or
            // created, and their yield scales both end-member ratios.
            foreach (RadiogenicRatio RaDa in RaDaRatios)
            {
                if (RaDa.SRMName.Equals(my7_6.SRMName, StringComparison.OrdinalIgnoreCase))
                {
                    MyRMIsNotIncluded = false;
                    break;
                }
            }

            // ModelDownHoleFract is run for the whole QS only when the 7/6 ratio uses a down-hole
            // model. A failure there returns false before any calibration is made.
            if (MyRMIsNotIncluded)
            {
                // -- We need to make sure we have or create the calibrations
                if (my7_6.DownHoleModel != FractCorrModel.None)
                {
                    //Ensure that down hole models are created
                    if (!DownHoleFract.DownHoleFract.ModelDownHoleFract(aQS.UniqueName, WorkingProject))
                    {
                        ErrorMessage = "Unable to create down-hole models.";
                        return false;
                    }
                }

                // The mask starts as the QS's mask for the 7/6 result key and is replaced by a
                // LaserParamsMaskMatching.None mask when there is no down-hole model. The same
                // mask groups the laser parameters and filters existing calibrations, so both
                // steps use the same grouping.
                LaserParamsMask Mask = aQS.GetCalibrationsParamsMask(my7_6.GetRatioResultKey());
                if (my7_6.DownHoleModel == FractCorrModel.None)
                {
                    Mask = new LaserParamsMask(LaserParamsMaskMatching.None);
                }


                // Only calibration-standard entries are considered when collecting laser parameter
                // sets.
                SampleType[] ST = { SampleType.CalibrationStandard };

                // For each distinct masked laser parameter set among the 7/6 RM's
                // calibration-standard entries inside the working spans, a calibration is created
                // only when GetCalibrationsForRatio finds none. A failed creation returns false
                // with the message from CreateAutoCalibration_UPb.
                foreach (LaserParams lp in WorkingProject.LogBookLedger.GetUniqueLaserParams(ST.ToList<SampleType>(), Mask, new List<string>() { my7_6.SRMName }, WorkingProject.Calibrations.WorkingTimeSpans))
                {
                    if (WorkingProject.Calibrations.GetCalibrationsForRatio(aQS, my7_6.GetRatioResultKey(), lp, Mask).Count <= 0)
                    {
                        if (!WorkingProject.CreateAutoCalibration_UPb(aQS, my7_6, lp, true, out ErrorMessage))
                        {
                            return false;
                        }
                    }

                    // This log line is written for every laser parameter set, including those
                    // whose calibrations already existed.
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Created calibrations for ratio " + my7_6.ToString() + " and laser params: " + lp.ToString(Mask));
                }
            }

            // -- Create the data views --
            int Pb206Index = WorkingProject.ProjectData.GetMassDataList(Pb206).CreateDataViewIndex(DataViewKey.ViewKey);
            // CreateDataViewIndex registers the QS's view key on each mass list and returns the
            // slot that later SetCPSDblDV calls write into. The views exist from this point on, so
            // any false return below leaves them for RemoveCommonLead's reset to clear.
            int Pb207Index = WorkingProject.ProjectData.GetMassDataList(Pb207).CreateDataViewIndex(DataViewKey.ViewKey);
            // -1 marks an absent optional mass. It is used only behind the Pb204 and Pb208 null
            // checks, so nothing is written to it.
            int Pb204Index = -1;
            if (Pb204 != null)
            {
                Pb204Index = WorkingProject.ProjectData.GetMassDataList(Pb204).CreateDataViewIndex(DataViewKey.ViewKey);
            }
            int Pb208Index = -1;
            if (Pb208 != null)
            {
                Pb208Index = WorkingProject.ProjectData.GetMassDataList(Pb208).CreateDataViewIndex(DataViewKey.ViewKey);
            }


            // -- Recomputer Equations if we've created new calibrations --
            if (MyRMIsNotIncluded)
            {
                // Equations are regenerated only when calibrations may have been created above.
                // This runs before the sweep loop, which reads yields from the 7/6 calibrations.
                WorkingProject.GenerateCalibrationEquations(true);
            }

            // -- Main Correction Routine --
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Starting main correction routine");

            //Keep track of analyzed timespans
            List<TimePeriod> Timespans = new List<TimePeriod>();

            // Timespans is shared by all ratios, so a span corrected for an earlier RM is skipped
            // when a later RM's entries also contain it. Each span is corrected at most once per
            // call.
            foreach (RadiogenicRatio RaDaRatio in RaDaRatios)
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Processing UPb ratio " + RaDaRatio.ToString());

                //Get the RM
                SRM.SRM RM = WorkingProject.StandardReferenceMaterials.GetByName(RaDaRatio.SRMName);

                // An unknown RM stops the whole routine with false, even if spans of earlier RMs
                // were already written.
                if (RM == null)
                {
                    ErrorMessage = "Invalid ratio due to unknown RM \"" + RaDaRatio.SRMName + "\".";
                    return false;
                }

                // An RM without an age also stops the routine, because the radiogenic 207/206
                // below is computed from that age.
                if (RM.Age == null)
                {
                    ErrorMessage = "Invalid ratio " + RaDaRatio.ToString() + " because RM \"" + RaDaRatio.SRMName + "\" does not contain an age.";
                    return false;
                }

                // RM.Age.Number is the value passed to the decay computation below; the log labels
                // it in Ma.
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: RM \"" + RaDaRatio.SRMName + "\" is of age " + RM.Age.Number.ToString() + " Ma");

                //Get the common Pb composition
                IsotopeSystem CommonLeadComposition = GetCommonPbComp(WorkingProject, aQS, RM, out ErrorMessage);

                // A missing composition stops the routine with false.
                if (CommonLeadComposition == null)
                {
                    // GetCommonPbComp's own message follows the prefix. It can be empty when the
                    // composition model matched none of the switch cases there.
                    ErrorMessage = "No common lead composition available. " + ErrorMessage;
                    return false;
                }
                else
                {
                    // The composition is looked up once per RM and used for every span and sweep
                    // of that RM.
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Common lead composition=" + CommonLeadComposition.ToString());

                    //Compute the parent/daughter ratio for the RM age
                    double RadioPb207Pb206 = KnownRadiogenicDecays.GetPb207Pb206().ComputeRatioParentDaughter(Pb207, Pb206, RM.Age.Number);

                    //Log it
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Computed Pb207/Pb206 radiogenic lead ratio for RM age (" + RM.Age.Number.ToString() + ") to be " + RadioPb207Pb206.ToString() + ".");

                    // RadioPb207Pb206 is the radiogenic 207/206 expected for the RM's age, and
                    // Pb207Pb206Com is the common-lead 207/206 taken from the composition. The
                    // measured signal is split between these two end members in each sweep.
                    double Pb207Pb206Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb207, Pb206)).PreciseRatio.Number;

                    // The placeholder 1 is replaced whenever the isotope is present, and it is
                    // read only in that case. The composition is asked for the ratio exactly as
                    // written in the IsotopeRatio call, and the result is later multiplied by
                    // CommonPb206.
                    double Pb206Pb204Com = 1;
                    if (Pb204 != null)
                    {
                        Pb206Pb204Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb204, Pb206)).PreciseRatio.Number;
                    }

                    double Pb206Pb208Com = 1;
                    if (Pb208 != null)
                    {
                        Pb206Pb208Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb208, Pb206)).PreciseRatio.Number;
                    }

                    // Only calibration-standard entries of this RM are corrected.
                    SampleType[] ST = { SampleType.CalibrationStandard };


                    // LBMatches is fetched once per RM and reused by both the clean-up pass and
                    // the correction pass, so both see the same entries in the same order.
                    List<LogBookEntry> LBMatches = WorkingProject.LogBookLedger.GetAllEntries(ST.ToList(), null, null, RaDaRatio.SRMName);

                    // -- Get the mass data lists --
                    DataList Pb206List = WorkingProject.ProjectData.GetMassDataList(Pb206);
                    // These are the stored mass lists. Corrected values are always written to
                    // points taken from them, even when signals are read from cleaned clones.
                    DataList Pb207List = WorkingProject.ProjectData.GetMassDataList(Pb207);

                    // Stays null when the mass is absent; every later use is guarded by the
                    // Isotope null check.
                    DataList Pb204List = null;
                    if (Pb204 != null)
                    {
                        Pb204List = WorkingProject.ProjectData.GetMassDataList(Pb204);
                    }

                    DataList Pb208List = null;
                    if (Pb208 != null)
                    {
                        Pb208List = WorkingProject.ProjectData.GetMassDataList(Pb208);
                    }

                    //Lists the signals are read from; cleaned up copies if the clean up options require it
                    DataList Pb206ReadList = Pb206List;
                    // Without clean-up, the read lists are the stored lists themselves.
                    DataList Pb207ReadList = Pb207List;

                    // Clean-up options are requested for the 207/206 pair with an empty
                    // time-period list. A null result leaves the read lists pointing at the stored
                    // lists.
                    CleanUpRatioOptions CUROptions = WorkingProject.GetNormCleanUpOptionsForQuantification(aQS, Pb207, Pb206, QuantificationPurpose.UPbDating, new List<TimePeriod>());

                    // Cloning happens only when CUROptions.EitherMassIsV0() is true, so
                    // CleanUpRawData is handed spans extracted from copies rather than from the
                    // stored lists.
                    if (CUROptions != null && CUROptions.EitherMassIsV0())
                    {
                        Pb206ReadList = Pb206List.Clone();
                        Pb207ReadList = Pb207List.Clone();

                        // This clean-up pass walks the same entries and working spans as the
                        // correction pass below.
                        foreach (LogBookEntry LBE in LBMatches)
                        {
                            for (int j = 0; j < WorkingProject.Calibrations.WorkingTimeSpans.Count; j++)
                            {
                                TimePeriod LBTimePeriod = WorkingProject.Calibrations.WorkingTimeSpans[j];
                                if (LBE.SampleSpan.Contains(LBTimePeriod))
                                {
                                    // This pass tests the shared Timespans list but does not add
                                    // to it. It therefore cleans exactly the spans that the
                                    // correction pass will take for this RM, skipping those
                                    // already claimed by earlier RMs.
                                    bool TimePeriodExists = false;
                                    for (int k = 0; k < Timespans.Count; k++)
                                    {
                                        if (Timespans[k].Equals(LBTimePeriod))
                                        {
                                            TimePeriodExists = true;
                                            break;
                                        }
                                    }

                                    if (!TimePeriodExists)
                                    {
                                        // Each span is cut from the read list by its start and end
                                        // time. The 206 span is cleaned with MassACleanUp and the
                                        // 207 span with MassBCleanUp.
                                        DataList Pb206Span = Pb206ReadList.ExtractMassDataList(LBTimePeriod.StartTime, LBTimePeriod.EndTime, null);
                                        WorkingProject.CleanUpRawData(Pb206Span, CUROptions.MassACleanUp);

                                        DataList Pb207Span = Pb207ReadList.ExtractMassDataList(LBTimePeriod.StartTime, LBTimePeriod.EndTime, null);
                                        WorkingProject.CleanUpRawData(Pb207Span, CUROptions.MassBCleanUp);
                                    }
                                }
                            }
                        }
                    }

                    //Search LogBook for entries that match
                    foreach (LogBookEntry LBE in LBMatches)
                    {
                        for (int j = 0; j < WorkingProject.Calibrations.WorkingTimeSpans.Count; j++){
                            TimePeriod LBTimePeriod = WorkingProject.Calibrations.WorkingTimeSpans[j];
                            // Same containment and duplicate tests as the clean-up pass. The first
                            // entry of this RM that contains a span claims it, and later entries
                            // or RMs skip it.
                            if (LBE.SampleSpan.Contains(LBTimePeriod))
                            {
                                bool TimePeriodExists = false;
                                for (int k = 0; k < Timespans.Count; k++)
                                {
                                    if (Timespans[k].Equals(LBTimePeriod))
                                    {
                                        TimePeriodExists = true;
                                        break;
                                    }
                                }

                                if (!TimePeriodExists)
                                {
                                    // One log line per corrected span names the span, the logbook
                                    // entry and the RM.
                                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Timeperiod (" + LBTimePeriod.ToString() + ") from sample (" + LBE.ToString() + ") for RM (" + RaDaRatio.SRMName + ") will be corrected for common lead.");
                                    
                                    // The span is added before it is corrected, so a false return
                                    // partway through still leaves it marked. This matters only
                                    // within this call, since Timespans is local.
                                    Timespans.Add(LBTimePeriod);

                                    //Begin by getting the span for this period
                                    long minProject = 0;
                                    // The range starts at zero and is set from the collected sweep
                                    // numbers below.
                                    long maxProject = 0;

                                    List<long> SweepStart = new List<long>();
                                    List<long> SweepEnd = new List<long>();

                                    DataPoint tempDP;

                                    //First, is there data for the start time?
                                    tempDP = Pb206List.GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    // For each mass list, the closest previous point at the start
                                    // time and the closest next point at the end time are looked
                                    // up. The range runs from the smallest start sweep to the
                                    // largest end sweep, so it covers every mass: starts 120/121
                                    // and ends 340/341 give sweeps 120 to 341.
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = Pb206List.GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = Pb207List.GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = Pb207List.GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    if(Pb204List != null)
                                    {
                                        tempDP = Pb204List.GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                        if (tempDP != null)
                                        {
                                            SweepStart.Add(tempDP.ProjectSweepNumber);
                                        }

                                        tempDP = Pb204List.GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                        if (tempDP != null)
                                        {
                                            SweepEnd.Add(tempDP.ProjectSweepNumber);
                                        }
                                    }

                                    if(Pb208List != null)
                                    {
                                        tempDP = Pb208List.GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                        if (tempDP != null)
                                        {
                                            SweepStart.Add(tempDP.ProjectSweepNumber);
                                        }

                                        tempDP = Pb208List.GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                        if (tempDP != null)
                                        {
                                            SweepEnd.Add(tempDP.ProjectSweepNumber);
                                        }
                                    }

                                    // Enumerable.Min and Max throw InvalidOperationException on an
                                    // empty list, so at least one mass must return a point on each
                                    // side of the span.
                                    minProject = SweepStart.Min();
                                    maxProject = SweepEnd.Max();

                                    // Sweeps are visited by project sweep number. A mass with no
                                    // point at a sweep causes that sweep, not the whole span, to
                                    // be logged and skipped.
                                    for (long i = minProject; i <= maxProject; i++)
                                    {
                                        // Read from Pb207ReadList, which is the cleaned clone when
                                        // clean-up applied. The stored list is used again only
                                        // when the view is written.
                                        DataPoint Pb207DP = Pb207ReadList.GetDataPointByProjectSweep(i);

                                        if (Pb207DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb207 DP at this sweep number.");
                                            continue;
                                        }

                                        //Get the 207/206 calibration valid at this sweep
                                        CalibrationObject CalPb207 = null;
                                        // The first calibration in CalibrationList whose ratio key
                                        // equals the 7/6 result key and whose validity covers this
                                        // point's time is used. If validities overlap, list order
                                        // decides.
                                        if (MyRMIsNotIncluded)
                                        {
                                            foreach (CalibrationObject calib in WorkingProject.Calibrations.CalibrationList)
                                            {
                                                if (calib.GetMassRatioKey().Equals(my7_6.GetRatioResultKey()) && calib.TimeValidity.ValidForTimePoint(Pb207DP.TimePoint))
                                                {
                                                    CalPb207 = calib;
                                                    break;
                                                }
                                            }

                                            // A missing calibration stops the routine with false
                                            // even though earlier sweeps were already written;
                                            // RemoveCommonLead's reset clears them.
                                            if (CalPb207 == null)
                                            {
                                                ErrorMessage = "Missing 207/206 calibration for this timeperiod. Calibrations were not created properly.";
                                                return false;
                                            }
                                        }

                                        //Get the backgrounds
                                        double Pb206bkg = WorkingProject.GetBackgroundValue(Pb206, Pb207DP.TimePoint);
                                        // Both backgrounds are evaluated at the 207 point's time,
                                        // so 206 is background-corrected at the same instant.
                                        double Pb207bkg = WorkingProject.GetBackgroundValue(Pb207, Pb207DP.TimePoint);

                                        // CalibrationValue stays 1 when the 7/6 RM is among the
                                        // corrected RMs, and the end-member ratios are then used
                                        // as computed.
                                        double CalibrationValue = 1;
                                        if (MyRMIsNotIncluded)
                                        {
                                            CalibrationValue = WorkingProject.GetCalibrationValue_Yield(CalPb207, Pb207DP.TimePoint);
                                        }

                                        // Both end members are multiplied by the same yield. For
                                        // example, a yield of 1.05 turns a radiogenic ratio of
                                        // 0.0600 into 0.0630 and a common ratio of 0.8600 into
                                        // 0.9030.
                                        double CalibratedPb207Pb206Com = Pb207Pb206Com * CalibrationValue;
                                        double CalibratedPb207Pb206Rad = RadioPb207Pb206 * CalibrationValue;

                                        // 206 is read after the 207 lookup and the calibration
                                        // work, so a missing 206 point skips the sweep only after
                                        // those steps have run.
                                        DataPoint Pb206DP = Pb206ReadList.GetDataPointByProjectSweep(i);

                                        if (Pb206DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb206 DP at this sweep number.");
                                            continue;
                                        }

                                        //Split the measured signals into common and radiogenic parts
                                        double CommonPb207 = CalibratedPb207Pb206Com * (CalibratedPb207Pb206Rad * (Pb206DP.GetCPSdbl() - Pb206bkg) - (Pb207DP.GetCPSdbl() - Pb207bkg)) / (CalibratedPb207Pb206Rad - CalibratedPb207Pb206Com);
                                        // Common 206 follows from the common ratio: 96.43 / 0.9 ≈
                                        // 107.14 in the example above.
                                        double CommonPb206 = CommonPb207 / CalibratedPb207Pb206Com;

                                        // When AddCommonLead is false, a negative common part for
                                        // either isotope sets both to zero. For example, m7=50
                                        // with m6=1000 gives c6 ≈ −11.90, which becomes 0. With
                                        // AddCommonLead true the negative part is kept, and
                                        // subtracting it raises the radiogenic counts.
                                        if (!AddCommonLead && (CommonPb207 < 0 || CommonPb206 < 0))
                                        {
                                            //Zero out negative corrections
                                            CommonPb206 = 0;
                                            CommonPb207 = 0;
                                        }

                                        //Subtract out the common components
                                        double RadioPb207 = Pb207DP.GetCPSdbl() - Pb207bkg - CommonPb207;
                                        // Radiogenic 207 is the net 207 minus its common part, and
                                        // radiogenic 206 is derived from it through R. In the
                                        // example, 150 − 96.43 = 53.57, and 53.57 / 0.06 ≈ 892.86.
                                        double RadioPb206 = RadioPb207 / CalibratedPb207Pb206Rad;

                                        // A second radiogenic 206 is taken directly from the 206
                                        // signal: 1000 − 107.14 ≈ 892.86 in the example. It
                                        // matches the first value when no zeroing happened.
                                        double RadioPb206_2 = Pb206DP.GetCPSdbl() - Pb206bkg - CommonPb206;

                                        // The tolerance is an absolute 1e-9. After zeroing, the
                                        // two values differ unless m7 = R·m6: in the zeroed
                                        // example, 50 / 0.06 ≈ 833.33 against 1000, so that sweep
                                        // is logged and skipped and receives no view value.
                                        if (Math.Abs(RadioPb206_2 - RadioPb206) > 1e-9)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Values computed separately for radiogenic Pb206 do not match. RadioPb206a=" + RadioPb206.ToString() + ", and RadioPb206b=" + RadioPb206_2.ToString());
                                            continue;
                                        }

                                        // The corrected 206 is the value derived through R, not
                                        // the direct subtraction.
                                        double CorrectedPb206 = RadioPb206;

                                        // R is recomputed from the corrected pair. Since
                                        // RadioPb206 = RadioPb207 / R, this equals R up to
                                        // rounding, and a difference above 1e-9 skips the sweep.
                                        double CalibratedPb207Pb206Test = RadioPb207 / CorrectedPb206;

                                        if (Math.Abs(CalibratedPb207Pb206Rad - CalibratedPb207Pb206Test) > 1e-9)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Values for expected Pb207/Pb206 and corrected Pb207/Pb206 do not match. Radiogenic207206=" + RadioPb207Pb206.ToString() + ", and RadioPb207Pb206corr=" + CalibratedPb207Pb206Test.ToString());
                                            continue;
                                        }

                                        // Intermediate values gathered for the finiteness check
                                        // that follows. A warning is logged for each NaN or
                                        // infinite value, for example when R equals C.
                                        List<double> DpbTestValues = new List<double>()
                                        {
                                            Pb207bkg, Pb206bkg, CalibrationValue, CalibratedPb207Pb206Com, CalibratedPb207Pb206Rad, CommonPb207, CommonPb206, RadioPb207, RadioPb206, RadioPb206_2, CorrectedPb206, CalibratedPb207Pb206Test
                                        };

                                        foreach (double d in DpbTestValues)
                                        {
                                            if (Double.IsNaN(d) || Double.IsInfinity(d))
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Invalid values encountered by calculation, skipping sweep.");
                                            }
                                        }

                                        //Get the correct masses
                                        DataPoint Pb207Corr = Pb207List.GetDataPointByProjectSweep(i);
                                        // The view is written on points of the stored lists,
                                        // fetched again by sweep, so the values land on the
                                        // project's data even when reading came from cleaned
                                        // clones.
                                        DataPoint Pb206Corr = Pb206List.GetDataPointByProjectSweep(i);


                                        // The stored lists are checked separately from the read
                                        // lists, since the two can differ when clones are in use.
                                        if (Pb207Corr == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb207 DP at this sweep number.");
                                            continue;

                                        }

                                        if (Pb206Corr == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb206 DP at this sweep number.");
                                            continue;
                                        }

                                        // -- Set the DataViews, adding the CPS back in on top of the background --
                                        Pb207Corr.SetCPSDblDV(Pb207Index, (RadioPb207 + Pb207bkg));
                                        // The view keeps the background level, storing radiogenic
                                        // counts plus background so it has the same form as the
                                        // raw CPS. For example, 53.57 plus a 207 background of 10
                                        // stores 63.57.
                                        Pb206Corr.SetCPSDblDV(Pb206Index, (CorrectedPb206 + Pb206bkg));

                                        // 204 is corrected only when common 206 is positive, so
                                        // sweeps with zeroed or negative common lead leave the 204
                                        // view unset for that sweep.
                                        if (Pb204 != null && CommonPb206 > 0)
                                        {
                                            // A missing 204 point is only logged, and the sweep
                                            // then continues to 208.
                                            DataPoint Pb204Corr = Pb204List.GetDataPointByProjectSweep(i);

                                            if (Pb204Corr == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb204 DP at this sweep number.");
                                            }
                                            else
                                            {
                                                // The 204 background is taken at the 207 point's
                                                // time, matching the other masses in this sweep.
                                                double bkg204 = WorkingProject.GetBackgroundValue(Pb204, Pb207DP.TimePoint);

                                                // The removed amount is CommonPb206 times the
                                                // composition value. Example: 204 raw 40, background
                                                // 5, CommonPb206 107.14 and composition value 0.05
                                                // give 40 − 5 − 5.36 = 29.64, stored as 34.64 once
                                                // the background is added back.
                                                double Pb204corrected = Pb204Corr.GetCPSdbl() - bkg204 - (CommonPb206 * Pb206Pb204Com);

                                                Pb204Corr.SetCPSDblDV(Pb204Index, Pb204corrected + bkg204);
                                            }
                                        }

                                        // The same positive-common-lead rule applies to 208. A
                                        // missing 208 point ends this sweep, which is already the
                                        // last step of the loop body.
                                        if (Pb208 != null && CommonPb206 > 0)
                                        {
                                            DataPoint Pb208Corr = Pb208List.GetDataPointByProjectSweep(i);

                                            if (Pb208Corr == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb208 DP at this sweep number.");
                                                continue;
                                            }

                                            // The 208 background also comes from the 207 point's
                                            // time.
                                            double bkg208 = WorkingProject.GetBackgroundValue(Pb208, Pb207DP.TimePoint);

                                            double Pb208corrected = Pb208Corr.GetCPSdbl() - bkg208 - (CommonPb206 * Pb206Pb208Com);

                                            Pb208Corr.SetCPSDblDV(Pb208Index, Pb208corrected + bkg208);

                                        }

                                    }
                                }
                            }
                        }
                    }
                }

            }

            // -- Reset Down-Hole Fract Models --
            WorkingProject.DownHoleFractModels.ClearAllModels();
            // Models and calibrations are cleared project-wide after the correction, including the
            // 7/6 calibrations made above, so none built before the correction remain.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All down-hole models cleared.");

            // -- Remove calibrations --
            WorkingProject.Calibrations.ClearAllCalibrations("CPb: All calibrations cleared.");

            // -- Clear Cached DataLists --
            WorkingProject.ClearAllCachedValues();
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All cached values cleared.");

            // An empty log line separates this run from later entries.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "");

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Routine complete.");


            // Success is returned with an empty message even when sweeps were skipped with
            // warnings.
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Treats all background-corrected Pb208 as common lead and removes from 206, 207 and 204
        /// the amount the common composition predicts per unit of 208. It can refuse to run when
        /// Th232 could account for the 208. The reset, marking, span and sweep handling follow the
        /// 207/206 routine, but no calibrations are needed.
        /// </summary>
        public static bool RemoveCommonLead_v1_208(Project WorkingProject, QuantSetup aQS, LADRlib.Data.DataViewKey DataViewKey, out string ErrorMessage)
        {

            // When true, a negative net 208 is kept, and the subtractions below then add counts to
            // the other isotopes.
            bool AddCommonLead = aQS.QuantOptions.GetOption("QSQuant.UPb.CPb208.AddCommonLead").BooleanValue;
            //Did we already apply (and save?) common lead removal?
            if (WorkingProject.CommonLead.CheckCommonLeadRemoval(aQS))
            {
                // As in the 207/206 routine, a removal CommonLead already holds for these settings
                // is left untouched.
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Skipping common lead removal for QS \"" + aQS.UniqueName + "\" because it has already been removed with these settings: " + aQS.UPbDatingOptions.CommonLead.ToString());
                ErrorMessage = "";
                return true;
            }

            // -- Reset common lead just in case --
            ResetCommonLead(WorkingProject, aQS, DataViewKey);

            // The QS is marked before the checks, as in the 207/206 routine; a false return is
            // followed by RemoveCommonLead's reset.
            WorkingProject.CommonLead.SetCommonLeadRemoved(aQS);

            // Disabled dating or disabled correction returns true with the view left empty by the
            // reset above.
            if (!aQS.EnableUPbDating)
            {
                ErrorMessage = "No common lead removed. UPb dating disabled.";
                return true;
            }

            if (!aQS.UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
            {
                ErrorMessage = "No common lead removed. Correction disabled.";
                return true;
            }

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Starting \"" + aQS.UPbDatingOptions.CommonLead.ToString() + "\" common lead correction for QS \"" + aQS.UniqueName + "\"");

            // Pb207 and Pb204 may be set to null below; that null is the flag later steps test.
            Isotope Pb208 = new Isotope(ElementSymbol.Pb, 208);
            Isotope Pb206 = new Isotope(ElementSymbol.Pb, 206);
            Isotope Th232 = new Isotope(ElementSymbol.Th, 232);
            Isotope Pb207 = new Isotope(ElementSymbol.Pb, 207);
            Isotope Pb204 = new Isotope(ElementSymbol.Pb, 204);

            // When this option is on, Th232 becomes a required mass and each span is checked for
            // Th232 signal before correction.
            bool Th_ParentCheck = aQS.QuantOptions.GetOption("QSQuant.UPb.CPb208.CheckTh232Signal").BooleanValue;

            // 208 and 206 are required; either one missing returns false.
            if (!WorkingProject.ProjectData.IsMassDefined(Pb208))
            {
                ErrorMessage = "Aborting common lead removal by 208, mass " + Pb208.ToString() + " is not in project.";
                return false;
            }

            if (!WorkingProject.ProjectData.IsMassDefined(Pb206))
            {
                ErrorMessage = "Aborting common lead removal by 208, mass " + Pb206.ToString() + " is not in project.";
                return false;
            }

            // Th232 is required only when the check is on; otherwise the Th232 list is never read.
            if (!WorkingProject.ProjectData.IsMassDefined(Th232) && Th_ParentCheck)
            {
                ErrorMessage = "Aborting common lead removal by 208, mass " + Th232.ToString() + " is not in project.";
                return false;
            }

            // A missing 207 or 204 is only logged. Such a mass keeps composition value 1 and
            // receives no view writes.
            if (!WorkingProject.ProjectData.IsMassDefined(Pb207))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "Skipping common lead removal by 208 for mass " + Pb207.ToString() + " because it is not in the project.");
                Pb207 = null;
            }

            if (!WorkingProject.ProjectData.IsMassDefined(Pb204))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "Skipping common lead removal by 208 for mass " + Pb204.ToString() + " because it is not in the project.");
                Pb204 = null;
            }


            // Timespans below is shared by all ratios, so a span is corrected by the first RM
            // whose entries contain it.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Starting main correction routine");

            //Keep track of analyzed timespans
            List<TimePeriod> Timespans = new List<TimePeriod>();

            // The RM age is needed only by the Th232 check below and, for some composition models,
            // inside GetCommonPbComp.
            foreach (RadiogenicRatio RaDaRatio in aQS.UPbDatingOptions.GetRatiosForCommonLeadCorrection())
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Processing UPb ratio " + RaDaRatio.ToString());

                //Get the RM
                SRM.SRM RM = WorkingProject.StandardReferenceMaterials.GetByName(RaDaRatio.SRMName);

                // An unknown RM stops the routine with false.
                if (RM == null)
                {
                    ErrorMessage = "Invalid ratio due to unknown RM \"" + RaDaRatio.SRMName + "\".";
                    return false;
                }

                //Get the common Pb composition
                IsotopeSystem CommonLeadComposition = GetCommonPbComp(WorkingProject, aQS, RM, out ErrorMessage);

                // A missing composition stops the routine with false.
                if (CommonLeadComposition == null)
                {
                    // The composition failure message is prefixed as in the other routines.
                    ErrorMessage = "No common lead composition available. " + ErrorMessage;
                    return false;
                }
                else
                {
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Common lead composition=" + CommonLeadComposition.ToString());

                    // The composition gives a value per unit of 208 for each isotope, and net 208
                    // times that value is subtracted from the isotope. For example, 0.48 with 200
                    // cps of 208 removes 96 cps from 206.
                    double Pb206Pb208Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb206, Pb208)).PreciseRatio.Number;

                    // The placeholder 1 is replaced when 207 is present and is read only in that
                    // case.
                    double Pb207Pb208Com = 1;
                    if (Pb207 != null)
                    {
                        Pb207Pb208Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb207, Pb208)).PreciseRatio.Number;
                    }

                    double Pb204Pb208Com = 1;
                    if (Pb204 != null)
                    {
                        Pb204Pb208Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb204, Pb208)).PreciseRatio.Number;
                    }

                    // -- Create the data views --
                    int Pb208IndexView = WorkingProject.ProjectData.GetMassDataList(Pb208).CreateDataViewIndex(DataViewKey.ViewKey);
                    // Views are created inside the RM loop, so CreateDataViewIndex runs again with
                    // the same key for every later RM.
                    int Pb206IndexView = WorkingProject.ProjectData.GetMassDataList(Pb206).CreateDataViewIndex(DataViewKey.ViewKey);

                    int Pb207IndexView = -1;
                    if (Pb207 != null)
                    {
                        Pb207IndexView = WorkingProject.ProjectData.GetMassDataList(Pb207).CreateDataViewIndex(DataViewKey.ViewKey);
                    }

                    int Pb204IndexView = 1;
                    if (Pb204 != null)
                    {
                        Pb204IndexView = WorkingProject.ProjectData.GetMassDataList(Pb204).CreateDataViewIndex(DataViewKey.ViewKey);
                    }

                    // Only calibration-standard entries of this RM are corrected.
                    ProjectLogBook LB = WorkingProject.LogBookLedger;
                    SampleType[] ST = { SampleType.CalibrationStandard };

                    //Search LogBook for entries that match
                    foreach (LogBookEntry LBE in LB.GetAllEntries(ST.ToList(), null, null, RaDaRatio.SRMName))
                    {
                        // Each working span contained by an entry is corrected once, by the first
                        // entry and RM that claims it.
                        for (int j = 0; j < WorkingProject.Calibrations.WorkingTimeSpans.Count; j++)
                        {
                            TimePeriod LBTimePeriod = WorkingProject.Calibrations.WorkingTimeSpans[j];
                            if (LBE.SampleSpan.Contains(LBTimePeriod))
                            {
                                // The duplicate test uses TimePeriod.Equals against every span
                                // claimed so far in this call.
                                bool TimePeriodExists = false;
                                for (int k = 0; k < Timespans.Count; k++)
                                {
                                    if (Timespans[k].Equals(LBTimePeriod))
                                    {
                                        TimePeriodExists = true;
                                        break;
                                    }
                                }

                                if (!TimePeriodExists)
                                {
                                    // One log line per corrected span names the span, the logbook
                                    // entry and the RM.
                                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Timeperiod (" + LBTimePeriod.ToString() + ") from sample (" + LBE.ToString() + ") for RM (" + RaDaRatio.SRMName + ") will be corrected for common lead.");
                                    Timespans.Add(LBTimePeriod);
                                    //Use this in the current time interval to calculate common lead corrections


                                    //Begin by getting the span for this period
                                    long minProject = 0;
                                    long maxProject = 0;

                                    List<long> SweepStart = new List<long>();
                                    List<long> SweepEnd = new List<long>();

                                    DataPoint tempDP;

                                    //First, is there data for the start time?
                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    // The sweep range is built from 206, 208 and whichever
                                    // optional masses are present; Th232 does not widen it. An
                                    // empty start or end list makes Min or Max throw.
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    if (Pb207 != null)
                                    {

                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb207).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                        if (tempDP != null)
                                        {
                                            SweepStart.Add(tempDP.ProjectSweepNumber);
                                        }

                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb207).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                        if (tempDP != null)
                                        {
                                            SweepEnd.Add(tempDP.ProjectSweepNumber);
                                        }
                                    }

                                    if (Pb204 != null)
                                    {
                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                        if (tempDP != null)
                                        {
                                            SweepStart.Add(tempDP.ProjectSweepNumber);
                                        }

                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                        if (tempDP != null)
                                        {
                                            SweepEnd.Add(tempDP.ProjectSweepNumber);
                                        }
                                    }

                                    // Same range rule as the 207/206 routine: smallest start sweep
                                    // to largest end sweep.
                                    minProject = SweepStart.Min();
                                    maxProject = SweepEnd.Max();

                                    // -- Check to make sure Th232 is not significant. If it is, the removal is aborted --
                                    if (Th_ParentCheck)
                                    {
                                        // Runs per span, before any sweep of that span is
                                        // corrected. It compares the summed Th232 signal, scaled
                                        // to the 208 that Th decay would produce, with the summed
                                        // measured 208.
                                        DataList Th232Mass = WorkingProject.ProjectData.GetMassDataList(Th232);

                                        // -- Integrate the Th232 signal and Radiogenic Pb208 signal to ensure Pb208 is not an isobaric interference --
                                        double Th_Pb208cps = 0;
                                        // Both sums start at zero for each span.
                                        double Pb208cps = 0;
                                        // Sweeps missing either point are logged and left out of
                                        // both sums.
                                        for (long i = minProject; i <= maxProject; i++)
                                        {
                                            DataPoint Pb208DP = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPointByProjectSweep(i);
                                            DataPoint Th232DP = Th232Mass.GetDataPointByProjectSweep(i);

                                            if (Pb208DP == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb208 DP at this sweep number.");
                                                continue;
                                            }

                                            if (Th232DP == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Th232 DP at this sweep number.");
                                                continue;
                                            }

                                            //Get the backgrounds for all the masses
                                            double Pb208bkg = WorkingProject.GetBackgroundValue(Pb208, Pb208DP.TimePoint);
                                            double Th232bkg = WorkingProject.GetBackgroundValue(Th232, Th232DP.TimePoint);

                                            // The sums are of background-subtracted counts over
                                            // the whole span, so negative sweeps reduce the
                                            // totals.
                                            Pb208cps += Pb208DP.GetCPSdbl() - Pb208bkg;
                                            Th_Pb208cps += Th232DP.GetCPSdbl() - Th232bkg;
                                        }

                                        //Compute the parent/daughter ratio for the RM age                                        
                                        
                                        double Th232_Pb208_Rad = KnownRadiogenicDecays.GetPb208Th232().ComputeRatioParentDaughter(Pb208, Th232, RM.Age.Number);

                                        //Use this to find the amount of Th208 that is radiogenic
                                        double Th_RadioPb208_sig = Th_Pb208cps * Th232_Pb208_Rad;

                                        // The Th232 sum times the parent/daughter factor for the
                                        // RM age gives the 208 expected from Th decay. This is
                                        // compared with AcceptableFactor times the summed 208.
                                        // Example: a Th sum of 1,000,000 and factor 0.0004 give
                                        // 400; with a 208 sum of 2,000 and AcceptableFactor 0.1
                                        // the limit is 200, so 400 > 200 aborts.
                                        double AcceptableFactor = aQS.QuantOptions.GetOption("QSQuant.UPb.CPb208.Th232Pb208SignalCheckFactor").DoubleValue;
                                        // A result equal to the limit passes, because the
                                        // comparison is strictly greater-than.
                                        if (Th_RadioPb208_sig > (AcceptableFactor * Pb208cps))
                                        {
                                            //Excessive Th232
                                            ErrorMessage = "Excessive Th232 detected! " + Th_RadioPb208_sig.ToString("N0") + "cps of radiogenic Pb208 is more than " + AcceptableFactor.ToString() + " times the measured Pb208 of " + Pb208cps.ToString("N0") + "cps.  Common lead removal by 208 has been aborted.";
                                            // This aborts the whole routine, not just this span.
                                            // Spans already written for earlier entries are
                                            // cleared by RemoveCommonLead's reset.
                                            return false;
                                        }

                                    }

                                    // Correction pass over the same sweep range used by the check.
                                    for (long i = minProject; i <= maxProject; i++)
                                    {
                                        // A missing 208 or 206 point skips the sweep with a
                                        // warning.
                                        DataPoint Pb208DP = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPointByProjectSweep(i);
                                        DataPoint Pb206DP = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPointByProjectSweep(i);

                                        if (Pb208DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb208 DP at this sweep number.");
                                            continue;
                                        }

                                        if (Pb206DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb206 DP at this sweep number.");
                                            continue;
                                        }

                                        //Get the background
                                        double bkg208 = WorkingProject.GetBackgroundValue(Pb208, Pb208DP.TimePoint);
                                        // Both backgrounds are evaluated at the 208 point's time.
                                        double bkg206 = WorkingProject.GetBackgroundValue(Pb206, Pb208DP.TimePoint);

                                        // Net 208 is the amount treated as common lead for this
                                        // sweep.
                                        double Pb208cps = Pb208DP.GetCPSdbl() - bkg208;

                                        //Validate it is above zero or we are allowing negatives
                                        if (!AddCommonLead && Pb208cps < 0)
                                        {
                                            // A negative net 208 becomes 0 unless AddCommonLead is
                                            // on, in which case the negative value adds counts
                                            // back to the other isotopes.
                                            Pb208cps = 0;
                                        }

                                        //All Pb208 is taken as common lead
                                        double Pb208corrected = 0;

                                        // Example: 206 raw 10,100, background 100, net 208 of 200
                                        // and composition value 0.48 give 10,000 − 96 = 9,904,
                                        // stored below as 10,004.
                                        double Pb206cps = Pb206DP.GetCPSdbl() - bkg206 - (Pb208cps * Pb206Pb208Com);

                                        //Get the correct masses
                                        DataPoint Pb208Corr = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPointByProjectSweep(i);
                                        // These are the same points as Pb208DP and Pb206DP,
                                        // fetched again by sweep, so these null checks match those
                                        // above.
                                        DataPoint Pb206Corr = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPointByProjectSweep(i);


                                        if (Pb208Corr == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb208 DP at this sweep number.");
                                            continue;

                                        }

                                        if (Pb206Corr == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb206 DP at this sweep number.");
                                            continue;
                                        }

                                        //Add the CPS back in on top of the background
                                        // Set the DataViews 
                                        Pb208Corr.SetCPSDblDV(Pb208IndexView, (Pb208corrected + bkg208));
                                        // With Pb208corrected fixed at 0, the 208 view holds only
                                        // the background.
                                        Pb206Corr.SetCPSDblDV(Pb206IndexView, (Pb206cps + bkg206));

                                        // A missing 207 point is logged and the sweep goes on to
                                        // 204. A missing 204 point ends the sweep, which is its
                                        // last step.
                                        if (Pb207 != null)
                                        {
                                            DataPoint Pb207Corr = WorkingProject.ProjectData.GetMassDataList(Pb207).GetDataPointByProjectSweep(i);

                                            if (Pb207Corr == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb207 DP at this sweep number.");
                                            }
                                            else
                                            {
                                                // The 207 background is taken at the 208 point's
                                                // time.
                                                double bkg207 = WorkingProject.GetBackgroundValue(Pb207, Pb208DP.TimePoint);

                                                // The amount removed is net 208 times the
                                                // composition value for 207, the same pattern used
                                                // for 206.
                                                double Pb207corrected = Pb207Corr.GetCPSdbl() - bkg207 - (Pb208cps * Pb207Pb208Com);

                                                Pb207Corr.SetCPSDblDV(Pb207IndexView, Pb207corrected + bkg207);
                                            }
                                        }

                                        if (Pb204 != null)
                                        {
                                            DataPoint Pb204Corr = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPointByProjectSweep(i);

                                            if (Pb204Corr == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb204 DP at this sweep number.");
                                                continue;
                                            }

                                            // The 204 background is also taken at the 208 point's
                                            // time.
                                            double bkg204 = WorkingProject.GetBackgroundValue(Pb204, Pb208DP.TimePoint);

                                            double Pb204corrected = Pb204Corr.GetCPSdbl() - bkg204 - (Pb208cps * Pb204Pb208Com);

                                            Pb204Corr.SetCPSDblDV(Pb204IndexView, Pb204corrected + bkg204);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

            }

            // -- Reset Down-Hole Fract Models --
            WorkingProject.DownHoleFractModels.ClearAllModels();
            // Models and calibrations are cleared project-wide after correction, as in the 207/206
            // routine.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All down-hole models cleared.");

            // -- Remove calibrations --
            WorkingProject.Calibrations.ClearAllCalibrations("CPb: All calibrations cleared.");

            // -- Clear Cached DataLists --
            WorkingProject.ClearAllCachedValues();
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All cached values cleared.");

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "");

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Routine complete.");


            // Success is returned with an empty message, even if sweeps were skipped with
            // warnings.
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Uses measured 204, after removing the contribution attributed to Hg through Hg202, as
        /// the common-lead marker. It subtracts from 206, 207 and 208 the amount the common
        /// composition predicts per unit of 204. 206, 204 and Hg202 are required; 207 and 208 are
        /// corrected only when present.
        /// </summary>
        public static bool RemoveCommonLead_v1_204(Project WorkingProject, QuantSetup aQS, LADRlib.Data.DataViewKey DataViewKey, out string ErrorMessage)
        {
            // When true, a negative net 204 is kept, and the subtractions below then add counts to
            // the other isotopes.
            bool AddCommonLead = aQS.QuantOptions.GetOption("QSQuant.UPb.CPb204.AddCommonLead").BooleanValue;
            //Did we already apply (and save?) common lead removal?
            if (WorkingProject.CommonLead.CheckCommonLeadRemoval(aQS))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Skipping common lead removal for QS \"" + aQS.UniqueName + "\" because it has already been removed with these settings: " + aQS.UPbDatingOptions.CommonLead.ToString());
                ErrorMessage = "";
                return true;
            }

            // -- Reset common lead just in case --
            ResetCommonLead(WorkingProject, aQS, DataViewKey);


            // The QS is marked before the checks, as in the other routines; a false return is
            // followed by RemoveCommonLead's reset.
            WorkingProject.CommonLead.SetCommonLeadRemoved(aQS);

            if (!aQS.EnableUPbDating)
            {
                ErrorMessage = "No common lead removed. UPb dating disabled.";
                return true;
            }

            if (!aQS.UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
            {
                ErrorMessage = "No common lead removed. Correction disabled.";
                return true;
            }
            
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Starting \"" + aQS.UPbDatingOptions.CommonLead.ToString() + "\" common lead correction for QS \"" + aQS.UniqueName + "\"");
            
            Isotope Pb208 = new Isotope(ElementSymbol.Pb, 208);
            Isotope Pb207 = new Isotope(ElementSymbol.Pb, 207);
            Isotope Pb206 = new Isotope(ElementSymbol.Pb, 206);
            Isotope Pb204 = new Isotope(ElementSymbol.Pb, 204);
            Isotope Hg202 = new Isotope(ElementSymbol.Hg, 202);

            // 206 and 204 are required; either one missing returns false.
            if (!WorkingProject.ProjectData.IsMassDefined(Pb206))
            {
                ErrorMessage = "Aborting common lead removal by 204, mass " + Pb206.ToString() + " is not in project.";
                return false;
            }

            if (!WorkingProject.ProjectData.IsMassDefined(Pb204))
            {
                ErrorMessage = "Aborting common lead removal by 204, mass " + Pb204.ToString() + " is not in project.";
                return false;
            }

            // Hg202 is required because the 204 signal is corrected for Hg using it. Without it
            // the routine returns false.
            if (!WorkingProject.ProjectData.IsMassDefined(Hg202))
            {
                ErrorMessage = "Aborting common lead removal by 204, mass " + Hg202.ToString() + " is not in project.";
                return false;
            }

            // A missing 208 or 207 is only logged. Such a mass keeps composition value 1 and
            // receives no view writes.
            if (!WorkingProject.ProjectData.IsMassDefined(Pb208))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Mass Pb208 is not measured and will not be corrected.");
                Pb208 = null;
            }

            if (!WorkingProject.ProjectData.IsMassDefined(Pb207))
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Mass Pb207 is not measured and will not be corrected.");
                Pb207 = null;
            }


            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Starting main correction routine");

            //Keep track of analyzed timespans
            List<TimePeriod> Timespans = new List<TimePeriod>();

            // Timespans is shared by all ratios, so each span is corrected once, by the first RM
            // whose entries contain it.
            foreach (RadiogenicRatio RaDaRatio in aQS.UPbDatingOptions.GetRatiosForCommonLeadCorrection())
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Processing UPb ratio " + RaDaRatio.ToString());

                //Get the RM
                SRM.SRM RM = WorkingProject.StandardReferenceMaterials.GetByName(RaDaRatio.SRMName);

                // An unknown RM stops the routine with false; the RM's age is read only inside
                // GetCommonPbComp, when the model needs it.
                if (RM == null)
                {
                    ErrorMessage = "Invalid ratio due to unknown RM \"" + RaDaRatio.SRMName + "\".";
                    return false;
                }

                //Get the common Pb composition
                IsotopeSystem CommonLeadComposition = GetCommonPbComp(WorkingProject, aQS, RM, out ErrorMessage);

                // A missing composition stops the routine with false.
                if (CommonLeadComposition == null)
                {
                    ErrorMessage = "No common lead composition available. " + ErrorMessage;
                    return false;
                }
                else
                {
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Common lead composition=" + CommonLeadComposition.ToString());

                    // The composition gives a value per unit of 204 for each isotope, and net 204
                    // times that value is subtracted from the isotope.
                    double Pb206Pb204Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb206, Pb204)).PreciseRatio.Number;

                    // The placeholder 1 is replaced when 208 is present and is read only in that
                    // case.
                    double Pb208Pb204Com = 1;
                    if (Pb208 != null)
                    {
                        Pb208Pb204Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb208, Pb204)).PreciseRatio.Number;
                    }

                    double Pb207Pb204Com = 1;
                    if (Pb207 != null)
                    {
                        Pb207Pb204Com = CommonLeadComposition.GetRatio(new IsotopeRatio(Pb207, Pb204)).PreciseRatio.Number;
                    }


                    // -- Create the data views --
                    int Pb206IndexView = WorkingProject.ProjectData.GetMassDataList(Pb206).CreateDataViewIndex(DataViewKey.ViewKey);
                    // Views are created inside the RM loop, so CreateDataViewIndex runs again with
                    // the same key for every later RM.
                    int Pb204IndexView = WorkingProject.ProjectData.GetMassDataList(Pb204).CreateDataViewIndex(DataViewKey.ViewKey);

                    int Pb208IndexView = -1;
                    if (Pb208 != null)
                    {
                        Pb208IndexView = WorkingProject.ProjectData.GetMassDataList(Pb208).CreateDataViewIndex(DataViewKey.ViewKey);
                    }

                    int Pb207IndexView = -1;
                    if (Pb207 != null)
                    {
                        Pb207IndexView = WorkingProject.ProjectData.GetMassDataList(Pb207).CreateDataViewIndex(DataViewKey.ViewKey);
                    }



                    // Only calibration-standard entries of this RM are corrected.
                    ProjectLogBook LB = WorkingProject.LogBookLedger;
                    SampleType[] ST = { SampleType.CalibrationStandard };

                    //Search LogBook for entries that match
                    foreach (LogBookEntry LBE in LB.GetAllEntries(ST.ToList(), null, null, RaDaRatio.SRMName))
                    {
                        // Each working span contained by an entry is corrected once, by the first
                        // entry and RM that claims it.
                        for (int j = 0; j < WorkingProject.Calibrations.WorkingTimeSpans.Count; j++)
                        {
                            TimePeriod LBTimePeriod = WorkingProject.Calibrations.WorkingTimeSpans[j];
                            if (LBE.SampleSpan.Contains(LBTimePeriod))
                            {
                                bool TimePeriodExists = false;
                                for (int k = 0; k < Timespans.Count; k++)
                                {
                                    if (Timespans[k].Equals(LBTimePeriod))
                                    {
                                        TimePeriodExists = true;
                                        break;
                                    }
                                }

                                if (!TimePeriodExists)
                                {
                                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Timeperiod (" + LBTimePeriod.ToString() + ") from sample (" + LBE.ToString() + ") for RM (" + RaDaRatio.SRMName + ") will be corrected for common lead.");

                                    Timespans.Add(LBTimePeriod);
                                    //Use this in the current time interval to calculate common lead corrections

                                    //Begin by getting the span for this period
                                    long minProject = 0;
                                    long maxProject = 0;

                                    List<long> SweepStart = new List<long>();
                                    List<long> SweepEnd = new List<long>();

                                    DataPoint tempDP;

                                    //First, is there data for the start time?
                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    // Unlike the other routines, the sweep range here also draws
                                    // on Hg202's points as well as 206, 204 and the optional
                                    // masses.
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Hg202).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Hg202).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                    if (tempDP != null)
                                    {
                                        SweepStart.Add(tempDP.ProjectSweepNumber);
                                    }

                                    tempDP = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                    if (tempDP != null)
                                    {
                                        SweepEnd.Add(tempDP.ProjectSweepNumber);
                                    }

                                    if (Pb208 != null)
                                    {
                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                        if (tempDP != null)
                                        {
                                            SweepStart.Add(tempDP.ProjectSweepNumber);
                                        }

                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                        if (tempDP != null)
                                        {
                                            SweepEnd.Add(tempDP.ProjectSweepNumber);
                                        }
                                    }

                                    if (Pb207 != null)
                                    {
                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb207).GetDataPoint(LBTimePeriod.StartTime, DataPointSearch.ClosestPrev);
                                        if (tempDP != null)
                                        {
                                            SweepStart.Add(tempDP.ProjectSweepNumber);
                                        }

                                        tempDP = WorkingProject.ProjectData.GetMassDataList(Pb207).GetDataPoint(LBTimePeriod.EndTime, DataPointSearch.ClosestNext);
                                        if (tempDP != null)
                                        {
                                            SweepEnd.Add(tempDP.ProjectSweepNumber);
                                        }
                                    }

                                    // Same range rule as the other routines: smallest start sweep
                                    // to largest end sweep, and an empty list makes Min or Max
                                    // throw.
                                    minProject = SweepStart.Min();
                                    maxProject = SweepEnd.Max();

                                    // Each sweep needs 206, 204 and Hg202 points; a sweep missing
                                    // any of them is logged and skipped.
                                    for (long i = minProject; i <= maxProject; i++)
                                    {
                                        // The three required points are fetched together, and the
                                        // null checks that follow run in the order 206, 204,
                                        // Hg202.
                                        DataPoint Pb206DP = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPointByProjectSweep(i);
                                        DataPoint Pb204DP = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPointByProjectSweep(i);
                                        DataPoint Hg202DP = WorkingProject.ProjectData.GetMassDataList(Hg202).GetDataPointByProjectSweep(i);


                                        if (Pb206DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb206 DP at this sweep number.");
                                            continue;
                                        }

                                        if (Pb204DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb204 DP at this sweep number.");
                                            continue;
                                        }

                                        if (Hg202DP == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Hg202 DP at this sweep number.");
                                            continue;
                                        }

                                        //Get the backgrounds for all the masses
                                        double Pb206bkg = WorkingProject.GetBackgroundValue(Pb206, Pb204DP.TimePoint);
                                        // All backgrounds are evaluated at the 204 point's time.
                                        double Pb204bkg = WorkingProject.GetBackgroundValue(Pb204, Pb204DP.TimePoint);
                                        double Hg202bkg = WorkingProject.GetBackgroundValue(Hg202, Pb204DP.TimePoint);

                                        //Now that we have the time ranges, determine the Pb204/6 ratio to be used for corrections
                                        double Hg202Pb204Overlap = 0;

                                        //Get the proper Hg->204 overlap multiplier
                                        OverlapOperation OP_Hg202Pb204 = aQS.Interferences.Get(Hg202, Pb204);

                                        // The overlap factor is looked up again for every sweep.
                                        // The QS's own Hg202 to Pb204 interference takes
                                        // precedence.
                                        if (OP_Hg202Pb204 != null)
                                        {
                                            Hg202Pb204Overlap = OP_Hg202Pb204.GetEffectiveMultiplier_CPS();
                                        }
                                        else
                                        {
                                            // Without a QS interference for the pair, the
                                            // automatic isobaric list must contain exactly one
                                            // operation. Zero or several stop the whole routine
                                            // with false at the first sweep reached.
                                            List<OverlapOperation> AutoOverlaps = OverlapProcessing.AutomaticIsobarics(new List<Isotope>() { Hg202, Pb204 });
                                            if (AutoOverlaps.Count == 1)
                                            {
                                                Hg202Pb204Overlap = AutoOverlaps[0].GetEffectiveMultiplier_CPS();
                                            }
                                            else
                                            {
                                                // Returning here leaves the views created above for
                                                // RemoveCommonLead's reset to clear.
                                                ErrorMessage = "Unable to correct Hg204->Pb204 interference due to no overlap factor. Please ensure Hg202 is measured and the interference factor is defined in the QS.";
                                                return false;

                                            }

                                        }

                                        //Compute the CPS of Pb-204 and isobaric Hg to be subtracted
                                        double Hg202Corrected = (Hg202DP.GetCPSdbl() - Hg202bkg) * Hg202Pb204Overlap;

                                        // Example: an Hg202 net of 5,000 with multiplier 0.2
                                        // attributes 1,000 cps on 204 to Hg. A negative product is
                                        // clamped to 0, so the Hg term can never add to 204.
                                        if (Hg202Corrected < 0)
                                        {
                                            //Can't have negative signal from Hg202 interference
                                            Hg202Corrected = 0;
                                        }

                                        //Get the Pb204 to correct by Pb206/Pb204 = ratio                                       
                                        double Pb204cps = Pb204DP.GetCPSdbl() - Pb204bkg - Hg202Corrected;
                                        // Net 204 after Hg removal: for example, 1,150 raw − 0
                                        // background − 1,000 = 150. Negative results become 0
                                        // unless AddCommonLead is on.
                                        if (!AddCommonLead && Pb204cps < 0)
                                        {
                                            Pb204cps = 0;
                                        }

                                        //Subtract out the common lead components
                                        double Pb206corrected = Pb206DP.GetCPSdbl() - Pb206bkg - (Pb204cps * Pb206Pb204Com);

                                        // Pb206corrected above removes net 204 times the
                                        // composition value: 150 × 18 = 2,700 cps from 206 in the
                                        // example. Pb204Uncertcorrected carries the Hg202
                                        // contribution, and that value plus the Pb204 background
                                        // is what the 204 view receives below.
                                        double Pb204Uncertcorrected = Hg202Corrected;

                                        //Get the correct masses
                                        DataPoint Pb204Corr = WorkingProject.ProjectData.GetMassDataList(Pb204).GetDataPointByProjectSweep(i);
                                        // These are the same points as Pb204DP and Pb206DP,
                                        // fetched again by sweep.
                                        DataPoint Pb206Corr = WorkingProject.ProjectData.GetMassDataList(Pb206).GetDataPointByProjectSweep(i);


                                        if (Pb204Corr == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb204 DP at this sweep number.");
                                            continue;

                                        }

                                        if (Pb206Corr == null)
                                        {
                                            WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb206 DP at this sweep number.");
                                            continue;
                                        }

                                        //Add the CPS back in on top of the background
                                        //Data view index was created at the beginning

                                        Pb204Corr.SetCPSDblDV(Pb204IndexView, (Pb204Uncertcorrected + Pb204bkg));
                                        Pb206Corr.SetCPSDblDV(Pb206IndexView, (Pb206corrected + Pb206bkg));


                                        // A missing 207 point is logged and the sweep goes on to
                                        // 208. A missing 208 point ends the sweep, which is its
                                        // last step.
                                        if (Pb207 != null)
                                        {
                                            DataPoint Pb207Corr = WorkingProject.ProjectData.GetMassDataList(Pb207).GetDataPointByProjectSweep(i);

                                            if (Pb207Corr == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb207 DP at this sweep number.");
                                            }
                                            else
                                            {
                                                // The 207 background is taken at the 204 point's
                                                // time.
                                                double bkg207 = WorkingProject.GetBackgroundValue(Pb207, Pb204DP.TimePoint);

                                                // Example: a net 204 of 150 and a composition value
                                                // of 15 remove 2,250 cps from the
                                                // background-corrected 207.
                                                double Pb207corrected = Pb207Corr.GetCPSdbl() - bkg207 - (Pb204cps * Pb207Pb204Com);

                                                Pb207Corr.SetCPSDblDV(Pb207IndexView, Pb207corrected + bkg207);
                                            }

                                        }

                                        if (Pb208 != null)
                                        {
                                            DataPoint Pb208Corr = WorkingProject.ProjectData.GetMassDataList(Pb208).GetDataPointByProjectSweep(i);

                                            if (Pb208Corr == null)
                                            {
                                                WorkingProject.AddToActionLog(ErrorLevel.Lv1_Warning, "CPb: Skipping sweep #" + i + " no Pb208 DP at this sweep number.");
                                                continue;
                                            }

                                            double bkg208 = WorkingProject.GetBackgroundValue(Pb208, Pb204DP.TimePoint);

                                            // Same pattern for 208: net 204 times the 208
                                            // composition value is removed, then the background is
                                            // added back.
                                            double Pb208corrected = Pb208Corr.GetCPSdbl() - bkg208 - (Pb204cps * Pb208Pb204Com);

                                            Pb208Corr.SetCPSDblDV(Pb208IndexView, Pb208corrected + bkg208);

                                        }
                                    }


                                }

                            }
                        }

                    }

                }

            }

            // -- Reset Down-Hole Fract Models --
            WorkingProject.DownHoleFractModels.ClearAllModels();
            // Models and calibrations are cleared project-wide after correction, as in the other
            // routines.
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All down-hole models cleared.");

            // -- Remove calibrations --
            WorkingProject.Calibrations.ClearAllCalibrations("CPb: All calibrations cleared.");

            // -- Clear Cached DataLists --
            WorkingProject.ClearAllCachedValues();
            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: All cached values cleared.");

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "");

            WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Routine complete.");


            // Success is returned with an empty message, even if sweeps were skipped with
            // warnings.
            ErrorMessage = "";
            return true;
        }




        /// <summary>
        /// Gets the common lead isotope composition selected in the QS options,
        /// either from Stacey Kramers 1975 (RM age or custom age) or a custom composition.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aQS"></param>
        /// <param name="RM"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static IsotopeSystem GetCommonPbComp(Project WorkingProject, QuantSetup aQS, LADRlib.SRM.SRM RM, out string ErrorMessage)
        {
            // Stays null unless a case assigns it. The switch has no default, so a model matching
            // none of the three cases returns null with an empty message.
            IsotopeSystem CommonLeadComposition = null;

            // The source of the composition comes from the QS options, not from the RM, which is
            // consulted only for its age.
            switch (aQS.UPbDatingOptions.CommonLead.CommonLeadComposition)
            {
                // Uses the RM's age as input to the StaceyKramers75 model.
                case CommonLeadCompositionModel.StaceyKramersRMAge:
                    // An RM without an age returns null, which every routine turns into a false
                    // result.
                    if(RM.Age == null)
                    {
                        ErrorMessage = "Invalid RM \"" + RM.UniqueName + "\" because it does not contain an age.";
                        return null;
                    }

                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: RM \"" + RM.UniqueName + "\" is of age " + RM.Age.Number.ToString() + " Ma");
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Computing common lead composition by Stacey Kramers 1975 using RM age.");
                    // The age is passed as RM.Age.Number, the same value the routines log in Ma.
                    CommonLeadComposition = StaceyKramers75.GetCommonLeadComposition(RM.Age.Number);
                    break;
                // Uses an age stored in the QS options instead of the RM's age, so every RM gets
                // the same composition.
                case CommonLeadCompositionModel.StaceyKramersCustomAge:
                    // A missing custom age returns null with a message naming the QS.
                    if (aQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge == null)
                    {
                        ErrorMessage = "QS \"" + aQS.ToString() + "\" does not contain a custom age to use for the Stacey Kramers 1975 common lead model.";
                        return null;
                    }
                    WorkingProject.AddToActionLog(ErrorLevel.Lv0_Info, "CPb: Computing common lead composition by Stacey Kramers 1975 using custom age.");
                    CommonLeadComposition = StaceyKramers75.GetCommonLeadComposition(aQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge.Number);
                    break;
                // Uses the composition stored in the QS options directly, so no age is needed from
                // either the RM or the options.
                case CommonLeadCompositionModel.Custom:
                    if (aQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition == null)
                    {
                        ErrorMessage = "QS \"" + aQS.ToString() + "\" does not contain a custom common lead composition to use for common lead removal.";
                        return null;
                    }
                    // The stored composition is returned for every RM.
                    CommonLeadComposition = aQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition;
                    break;
            }

            // ErrorMessage is emptied on every path that reaches here, including the unmatched
            // case where the composition is still null.
            ErrorMessage = "";
            return CommonLeadComposition;
        }

     }
}
