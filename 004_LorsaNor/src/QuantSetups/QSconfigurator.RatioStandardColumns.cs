/*
 * Builds the checkbox columns of two ObjectListView ratio tables: one column per candidate
 * calibration standard in the quant table, and one per candidate secondary standard in the
 * secondary-standards table. Each column's getter ticks a row when that row's standard list
 * contains the column's name. Its putter adds or removes the name and then raises OnWasEdited. The
 * candidate names come from GetCalStdsForTable and GetSecStdsForTable. Each starts from the
 * working quant setup's own list and, when ShowAllStandards is set, merges in logbook or profile
 * names according to EditingTarget before sorting.
 */
using BrightIdeasSoftware;
using LADRlib.Analysis;
using LADRlib.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.QuantSetups
{
    public partial class QSconfigurator : UserControl
    {
        /// <summary>
        /// Regenerates both tables' standard columns and can be called repeatedly, because the
        /// columns made by the previous call are tracked in RatioCalStandardColumns and
        /// RatioSecStandardColumns and removed first.
        /// </summary>
        public void BuildQuantifiedRatioStandardColumns()
        {
            // With ratios enabled, an empty calibration list or an empty secondary list forces
            // ShowAllStandards on so the user has standards to tick; nothing here ever turns it
            // back off.
            if (WorkingQS != null && WorkingQS.EnableQuantRatios)
            {
                if (WorkingQS.GetAllCalibrationRMs().Count <= 0) //No calibration standards configured yet... use all the standards we can find.
                {
                    ShowAllStandards = true;
                }
                else if (WorkingQS.GetAllSecondaryRMs().Count <= 0) //No secondary standards configured yet.
                {
                    ShowAllStandards = true;
                }
            }

            // Old generated columns are removed before the null check, so with no working setup,
            // project or profile the tables end up without any standard columns.
            foreach (OLVColumn aCol in RatioCalStandardColumns)
                olvRatioTable_Quant.AllColumns.Remove(aCol);
            RatioCalStandardColumns.Clear();


            foreach (OLVColumn aCol in RatioSecStandardColumns)
                olvRatioTable_SecStds.AllColumns.Remove(aCol);
            RatioSecStandardColumns.Clear();

            // The list builders below dereference WorkingQS, WorkingProject and WorkingProfile, so
            // they must not run without all three.
            if(WorkingQS == null || WorkingProject == null || WorkingProfile == null)
            {
                return;
            }



            //Uses the working profile and the Edit target to determine what pool of possible standards we should use.
            List<string> PossibleStandardsForCalTab = GetCalStdsForTable();
            // Generated columns take display indices 1, 2, 3 and so on in sorted name order, so
            // they sit after display position 0.
            int DispIndex = 1;
            // Since C# 5 each foreach iteration gets a fresh aStd, so every column's getter and
            // putter closes over its own standard name.
            foreach (var aStd in PossibleStandardsForCalTab)
            {
                OLVColumn aCol = new OLVColumn
                {
                    Text = aStd,
                    Width = 100,
                    IsEditable = true,
                    CheckBoxes = true,
                    HeaderTextAlign = HorizontalAlignment.Center,
                    TextAlign = HorizontalAlignment.Center,
                    DisplayIndex = DispIndex,
                    LastDisplayIndex = DispIndex,
                    AspectGetter = delegate (object x)
                    {
                        QuantifiedRatio aRatioRow = (QuantifiedRatio)x; //The aspect getter works on the ratio row for each item.

                        // The cast above turns a null row into null without throwing, and a null
                        // row simply reads as unticked.
                        if (x != null)
                        {
                            if (aRatioRow.StandardReferenceMaterials.Contains(aStd))
                                return true;
                            else
                                return false;
                        }

                        return false;
                    },
                    AspectPutter = delegate (object x, object newValue)
                    {
                        QuantifiedRatio aRatioRow = (QuantifiedRatio)x; //The aspect putter works on the ratio row for each item.

                        if (x != null)
                        {
                            if ((bool)newValue) //get true or false
                            {
                                // For a single-standard row, ticking replaces the choice: a row
                                // holding [A] becomes [B] when column B is ticked.
                                if (!aRatioRow.AllowMultiStandard) //Just one standard.
                                    aRatioRow.StandardReferenceMaterials.Clear();

                                // The Contains guard keeps a name from being listed twice if the
                                // putter runs for an already ticked cell.
                                if (!aRatioRow.StandardReferenceMaterials.Contains(aStd))
                                    aRatioRow.StandardReferenceMaterials.Add(aStd);
                            }
                            else
                            {
                                aRatioRow.StandardReferenceMaterials.Remove(aStd);
                            }

                            // Raised after both ticking and unticking, but not for a null row.
                            OnWasEdited();
                        }
                    }
                };

                olvRatioTable_Quant.AllColumns.Add(aCol);
                RatioCalStandardColumns.Add(aCol);
                DispIndex++;
            }

            // Makes the list view show the changed AllColumns collection.
            olvRatioTable_Quant.RebuildColumns();


            List<string> PossibleStandardsForSecTab = GetSecStdsForTable();
            DispIndex = 1;
            foreach (var aStd in PossibleStandardsForSecTab)
            {
                OLVColumn aCol = new OLVColumn
                {
                    Text = aStd,
                    Width = 100,
                    IsEditable = true,
                    CheckBoxes = true,
                    HeaderTextAlign = HorizontalAlignment.Center,
                    TextAlign = HorizontalAlignment.Center,
                    DisplayIndex = DispIndex,
                    LastDisplayIndex = DispIndex,
                    AspectGetter = delegate (object x)
                    {
                        QuantifiedRatio aRatioRow = (QuantifiedRatio)x; //The aspect getter works on the ratio row for each item.

                        if (x != null)
                        {
                            if (aRatioRow.SecondarySRMs.Contains(aStd))
                                return true;
                            else
                                return false;
                        }

                        return false;
                    },
                    AspectPutter = delegate (object x, object newValue)
                    {
                        QuantifiedRatio aRatioRow = (QuantifiedRatio)x; //The aspect putter works on the ratio row for each item.

                        if (x != null)
                        {
                            // Unlike the calibration columns, there is no AllowMultiStandard check
                            // here, so a row can hold several secondary standards.
                            if ((bool)newValue) //get true or false
                            {
                                if (!aRatioRow.SecondarySRMs.Contains(aStd))
                                    aRatioRow.SecondarySRMs.Add(aStd);
                            }
                            else
                            {
                                aRatioRow.SecondarySRMs.Remove(aStd);
                            }

                            OnWasEdited();
                        }
                    }

                };

                olvRatioTable_SecStds.AllColumns.Add(aCol);
                RatioSecStandardColumns.Add(aCol);
                DispIndex++;
            }
            olvRatioTable_SecStds.RebuildColumns();

        }

        /// <summary>
        /// Adds to and sorts the list object returned by WorkingQS.GetAllCalibrationRMs, and
        /// returns that same object.
        /// </summary>
        public List<string> GetCalStdsForTable()
        {
            List<string> PossibleStandardsForCalTab = WorkingQS.GetAllCalibrationRMs();

            if (ShowAllStandards)
            {
                // Any EditingTarget other than Project or Profile adds nothing, leaving only the
                // quant setup's own calibration standards.
                if (EditingTarget == Target.Project) //Only includes project cal standards and anything in the working profile.
                {
                    var LogbookCalStds = WorkingProject.LogBookLedger.GetAllCalibationStandards();
                    // This sort does not affect the result because of the final sort, but it does
                    // reorder the list returned by the ledger.
                    LogbookCalStds.Sort();
                    foreach (var aStd in LogbookCalStds)
                    {
                        // Only new names are appended: with setup names [B] and logbook names [A,
                        // B], the list becomes [B, A] and is sorted to [A, B] at the end.
                        if (!PossibleStandardsForCalTab.Contains(aStd))
                            PossibleStandardsForCalTab.Add(aStd);
                    }

                    // Profile standards are merged in unless the view is limited to the project's
                    // own standards.
                    if(!ShowOnlyProjectStandards)
                    {
                        foreach (string aStdName in WorkingProfile.StandardReferenceMaterials.GetUniqueNameList()) //Add from profile
                        {
                            if (!PossibleStandardsForCalTab.Contains(aStdName))
                                PossibleStandardsForCalTab.Add(aStdName);
                        }
                    }

                }
                else if (EditingTarget == Target.Profile) //Is the full list of standards present in the profile
                {
                    foreach (string aStdName in WorkingProfile.StandardReferenceMaterials.GetUniqueNameList()) //Add from profile
                    {
                        if (!PossibleStandardsForCalTab.Contains(aStdName))
                            PossibleStandardsForCalTab.Add(aStdName);
                    }
                }
            }

            // The default string sort sets the left-to-right column order in the quant table.
            PossibleStandardsForCalTab.Sort();

            return PossibleStandardsForCalTab;
        }

        /// <summary>
        /// Mirrors GetCalStdsForTable, using secondary standards from the setup and the logbook;
        /// the profile contributes the same full name list as it does for calibration.
        /// </summary>
        public List<string> GetSecStdsForTable()
        {
            // This list is extended and sorted in place and returned as the same object.
            List<string> PossibleStandardsForSecTab = WorkingQS.GetAllSecondaryRMs();
            if (ShowAllStandards)
            {
                if (EditingTarget == Target.Project)
                {
                    List<string> LogbookSecStds = WorkingProject.LogBookLedger.GetAllSecondaryStandards();
                    LogbookSecStds.Sort();
                    foreach (var aStd in LogbookSecStds)
                    {
                        if (!PossibleStandardsForSecTab.Contains(aStd))
                            PossibleStandardsForSecTab.Add(aStd);
                    }
                    // ShowOnlyProjectStandards limits Project mode to the setup and logbook names.
                    if(!ShowOnlyProjectStandards)
                    {
                        foreach (string aStdName in WorkingProfile.StandardReferenceMaterials.GetUniqueNameList())
                        {
                            if (!PossibleStandardsForSecTab.Contains(aStdName))
                                PossibleStandardsForSecTab.Add(aStdName);
                        }
                    }

                }
                else if (EditingTarget == Target.Profile)
                {
                    foreach (string aStdName in WorkingProfile.StandardReferenceMaterials.GetUniqueNameList())
                    {
                        if (!PossibleStandardsForSecTab.Contains(aStdName))
                            PossibleStandardsForSecTab.Add(aStdName);
                    }
                }
            }

                    

            // Sorts names alphabetically so the secondary columns appear in a stable order after
            // each rebuild.
            PossibleStandardsForSecTab.Sort();

            return PossibleStandardsForSecTab;
        }
    }
}
