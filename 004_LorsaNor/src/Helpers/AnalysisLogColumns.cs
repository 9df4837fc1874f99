/*
 * Builds the ObjectListView columns for a grid of AnalysisLogEntry rows and reads and writes cell
 * values through the project set by InitControl. Most custom getters find the containing
 * LogBookEntry with LogBookLedger.GetContainingSample on the row's integration periods. They then
 * show ledger data such as the file, sample and quant names, or times relative to that sample. The
 * Start, End and Time putters turn an edit into new TimePeriods and pass them to the project's
 * ANLYS_ methods. When the project, the row, its periods or the containing sample are missing,
 * getters return an empty string and putters do nothing.
 */
using System;
using System.Collections.Generic;
using BrightIdeasSoftware;
using System.Windows.Forms;
using LADRlib.LogBook;
using LADRlib.Analysis;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib;

namespace LorsaNor.Helpers
{
    public class AnalysisLogColumns
    {
        /// <summary>
        /// Each delegate captures this instance rather than a copy of the field, so it reads
        /// WorkingProject when a cell is drawn or edited. InitControl may therefore run before or
        /// after GetAnalysisLogColumns, and calling it again retargets columns that already exist.
        /// </summary>
        private Profile WorkingProfile = null;
        private Project WorkingProject = null;

        /// <summary>
        /// Until this runs, every custom getter returns an empty string and every putter ignores
        /// edits, because WorkingProject is still null.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
        }

        /// <summary>
        /// Returns a new list on each call, and the order of the Add calls below is the order in
        /// which the columns appear. The columns without custom delegates bind through AspectName,
        /// which ObjectListView resolves by reflection on the row object.
        /// </summary>
        public List<OLVColumn> GetAnalysisLogColumns()
        {
            List<OLVColumn> Columns = new List<OLVColumn>();

            { // LB#
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcLBNum";
                TempCol.IsEditable = false;
                TempCol.Text = "LB#";
                TempCol.Width = 40;
                // Shows the 1-based position in LogBookLedger.Log of the log entry whose span
                // contains this analysis' periods. An entry at index 0 displays as "1".
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry temp = (AnalysisLogEntry)x;
                    if (temp == null) return "";
                    LogBookEntry logEntry = WorkingProject.LogBookLedger.GetContainingSample(temp.IntegrationPeriods);
                    if (logEntry == null) return "";
                    return (WorkingProject.LogBookLedger.Log.IndexOf(logEntry) + 1).ToString(); // By coincidence: LSTBs always skipped, numbering is the same as the spectrum columns
                };
                Columns.Add(TempCol);
            }

            { // AL#
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcALNum";
                TempCol.IsEditable = false;
                TempCol.Text = "AL#";
                TempCol.Width = 40;
                // Shows the 1-based position of the row in the project's AnalysisList. If the row
                // is not in that list, IndexOf gives -1 and the cell shows "0".
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry temp = (AnalysisLogEntry)x;
                    if (temp == null) return "";
                    return (WorkingProject.AnalysisLog.AnalysisList.IndexOf(temp) + 1).ToString();
                };
                Columns.Add(TempCol);
            }

            { // File Name
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcFileName";
                TempCol.IsEditable = false;
                TempCol.Text = "File Name";
                TempCol.Width = 80;
                // The period-count guard skips the ledger lookup for an analysis with no
                // integration periods.
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return "";
                    if (test.IntegrationPeriods.Count<=0) return "";
                    LogBookEntry temp = WorkingProject.LogBookLedger.GetContainingSample(test.IntegrationPeriods);
                    if (temp == null) return "";
                    return temp.SourceFilename;
                };
                Columns.Add(TempCol);
            }

            { // Sample Name
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcSampleName";
                TempCol.IsEditable = false;
                TempCol.Text = "Sample Name";
                TempCol.Width = 100;
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry temp = (AnalysisLogEntry)x;
                    if (temp == null) return "";
                    if (temp.IntegrationPeriods.Count <= 0) return "";
                    LogBookEntry logEntry = WorkingProject.LogBookLedger.GetContainingSample(temp.IntegrationPeriods);
                    if (logEntry == null) return "";
                    return logEntry.SampleName;
                };
                // Returns the icon for the containing entry's LogBookEntryType through
                // GUIHelpers.GetComboIcon, so the sample name carries the same icon as the log
                // book combo. It returns an empty string when no entry is found.
                TempCol.ImageGetter = delegate (object rowObject)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry temp = (AnalysisLogEntry)rowObject;
                    if (temp == null) return "";
                    if (temp.IntegrationPeriods.Count <= 0) return "";
                    LogBookEntry logEntry = WorkingProject.LogBookLedger.GetContainingSample(temp.IntegrationPeriods);
                    if (logEntry == null) return "";
                    return GUIHelpers.GetComboIcon(logEntry.LogBookEntryType);
                };
                Columns.Add(TempCol);
            }

            { // Quant Name
                OLVColumn TempCol = new OLVColumn();
                TempCol.IsEditable = false;
                TempCol.Text = "Quant Name";
                TempCol.Width = 80;
                // Shows the containing log entry's MineralName under the Quant Name header.
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return "";
                    if (test.IntegrationPeriods.Count <= 0) return "";
                    LogBookEntry temp = WorkingProject.LogBookLedger.GetContainingSample(test.IntegrationPeriods);
                    if (temp == null) return "";
                    return temp.MineralName;
                };
                Columns.Add(TempCol);
            }

            { // Name
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcName";
                // Bound to the row's Name member by reflection. It is editable because IsEditable
                // is left at its default, and the editor fills the whole cell.
                TempCol.AspectName = "Name";
                TempCol.CellEditUseWholeCell = true;
                TempCol.Text = "Analysis Name";
                TempCol.Width = 100;
                Columns.Add(TempCol);
            }

            { // Num Periods
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcNumPeriods";
                // This AspectName names a method, and ObjectListView calls a parameterless method
                // of that name to get the value.
                TempCol.AspectName = "GetNumIntegrationPeriods";
                TempCol.IsEditable = false;
                TempCol.Text = "#TPs";
                TempCol.Width = 40;
                Columns.Add(TempCol);
            }

            { // Start Time
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcStartTime";
                TempCol.CellEditUseWholeCell = true;
                TempCol.Text = "Start (s)";
                TempCol.Width = 60;
                // Converts the absolute start of the analysis' total integration span into a time
                // relative to the containing sample.
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return "";
                    if (test.IntegrationPeriods.Count <= 0) return "";
                    LogBookEntry temp = WorkingProject.LogBookLedger.GetContainingSample(test.IntegrationPeriods);
                    if (temp == null) return "";
                    return temp.GetSampleSpanRelativeTimepoint(test.GetTotalIntegrationSpan().StartTime);
                };
                // The typed value is sample-relative, so it is converted back to absolute time.
                // Only the first period's start moves; its end and any later periods stay as they
                // are.
                TempCol.AspectPutter += delegate (object x, object NewValue)
                {    // Changing the start time changes the first time period
                    if (WorkingProject == null) return;
                    double NewStart;
                    if (!Parsing.TryParseDouble(NewValue.ToString(), out NewStart)) return;
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return;
                    if (test.IntegrationPeriods.Count <= 0) return;
                    LogBookEntry temp = WorkingProject.LogBookLedger.GetContainingSample(test.IntegrationPeriods);
                    if (temp == null) return;
                    // For example, typing 12 on a sample for which
                    // GetSampleSpanAbsoluteTimepoint(12) returns 512 yields a new first period
                    // running from 512 to the old first period's end.
                    double NS = temp.GetSampleSpanAbsoluteTimepoint(NewStart);
                    TimePeriod NewPeriod = new TimePeriod(NS,test.IntegrationPeriods[0].EndTime);
                    // The new period goes through AutoOrder before the project replaces the first
                    // period with it.
                    NewPeriod.AutoOrder();
                    WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(test, test.IntegrationPeriods[0], NewPeriod);
                    return;
                };
                // Applies the shared time-column setup from GUIHelpers, which the other four time
                // columns also use.
                GUIHelpers.ConfigureTimeColumn(TempCol);
                Columns.Add(TempCol);
            }

            { // End Time
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcEndTime";
                TempCol.CellEditUseWholeCell = true;
                // Unlike the start column, this one is neither searchable nor sortable.
                TempCol.Searchable = false;
                TempCol.Sortable = false;
                TempCol.Text = "End (s)";
                TempCol.Width = 60;
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return "";
                    if (test.IntegrationPeriods.Count <= 0) return "";
                    LogBookEntry temp = WorkingProject.LogBookLedger.GetContainingSample(test.IntegrationPeriods);
                    if (temp == null) return "";
                    // Shows the end of the total integration span, relative to the containing
                    // sample.
                    return temp.GetSampleSpanRelativeTimepoint(test.GetTotalIntegrationSpan().EndTime);
                };
                // The new end replaces only the last period's end, and the last period keeps its
                // StartTime. With a single period, the Start and End columns edit the same period
                // from opposite ends.
                TempCol.AspectPutter += delegate (object x, object NewValue)
                {    // Changing the end time changes the last time period
                    if (WorkingProject == null) return;
                    double NewEnd;
                    if (!Parsing.TryParseDouble(NewValue.ToString(), out NewEnd)) return;
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return;
                    if (test.IntegrationPeriods.Count <= 0) return;
                    LogBookEntry temp = WorkingProject.LogBookLedger.GetContainingSample(test.IntegrationPeriods);
                    if (temp == null) return;
                    double NE = temp.GetSampleSpanAbsoluteTimepoint(NewEnd);
                    TimePeriod NewPeriod = new TimePeriod(test.IntegrationPeriods[test.IntegrationPeriods.Count-1].StartTime, NE);
                    NewPeriod.AutoOrder();
                    WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(test, test.IntegrationPeriods[test.IntegrationPeriods.Count-1], NewPeriod);
                    return;
                };
                GUIHelpers.ConfigureTimeColumn(TempCol);
                Columns.Add(TempCol);
            }

            { // Total Time
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcTotalTime";
                TempCol.IsEditable = true;
                TempCol.Text = "Time (s)";
                TempCol.Width = 60;
                // Shows GetTotalIntegrationTime as is, with no conversion to sample-relative time,
                // because it is a duration and not a timepoint.
                TempCol.AspectGetter += delegate (object x)
                {
                    if (WorkingProject == null) return "";
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return "";
                    if (test.IntegrationPeriods.Count <= 0) return "";
                    return test.GetTotalIntegrationTime();
                };
                // The typed value is treated as the new total duration. Nonpositive, unparsable or
                // unchanged totals are ignored.
                TempCol.AspectPutter += delegate (object x, object NewValue)
                {
                    // Changing the total time changes the end time of the last time period
                    // When reducing, trailing time periods are removed as needed
                    if (WorkingProject == null) return;
                    double NewTotal;
                    if (!Parsing.TryParseDouble(NewValue.ToString(), out NewTotal)) return;
                    AnalysisLogEntry test = (AnalysisLogEntry)x;
                    if (test == null) return;
                    if (test.IntegrationPeriods.Count <= 0) return;
                    double OldTotal = test.GetTotalIntegrationTime();
                    if (NewTotal <= 0) return;
                    if (NewTotal == OldTotal) return;
                    if (NewTotal > OldTotal)
                    { // Increasing the time
                        // For example, a last period from 100 to 110 with an old total of 20 and a
                        // new total of 25 gives Dif = 5, so that period is replaced by one from
                        // 100 to 115. A clone is edited so that OriginalPeriod still identifies
                        // the period the project must replace.
                        double Dif = NewTotal - OldTotal;
                        TimePeriod OriginalPeriod = test.IntegrationPeriods[test.IntegrationPeriods.Count - 1];
                        TimePeriod NewPeriod = OriginalPeriod.Clone();
                        NewPeriod.EndTime += Dif;
                        WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(test, OriginalPeriod, NewPeriod);
                        return;
                    }
                    else
                    { // Decreasing the time
                        // We start from the end and remove periods until we get down below the total time
                        // then reduce a time period by the remaining time
                        double TimeToRemove = OldTotal - NewTotal;
                        // Walks from the last period toward the first. Removing periods at index i
                        // or above leaves the lower indices unchanged, so the descending index
                        // stays valid.
                        for(int i = test.IntegrationPeriods.Count - 1; i >= 0; --i)
                        {
                            // For example, with period spans 10, 5 and 8 and 13 to remove, the 8
                            // is removed and 5 remains. The next span is exactly 5 and is removed,
                            // leaving only the first period.
                            if(test.IntegrationPeriods[i].TotalTimeSpan> TimeToRemove)
                            { // Reduce a time period by the remaining time
                                TimePeriod OriginalPeriod = test.IntegrationPeriods[i];
                                TimePeriod NewPeriod = OriginalPeriod.Clone();
                                // Only EndTime is pulled back, so the shortened period keeps its
                                // original start.
                                NewPeriod.EndTime -= TimeToRemove;
                                WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(test, OriginalPeriod, NewPeriod);
                                // Done handling the change
                                return;
                            }
                            else if (test.IntegrationPeriods[i].TotalTimeSpan == TimeToRemove)
                            { // Done handling the change
                                WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(test, test.IntegrationPeriods[i],false);
                                return;
                            }
                            else
                            { // Eat this time period, diminish the time remaining to remove
                                // The remaining time is reduced before the period is removed,
                                // because the removal changes what IntegrationPeriods[i] refers
                                // to.
                                TimeToRemove -= test.IntegrationPeriods[i].TotalTimeSpan;
                                WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(test, test.IntegrationPeriods[i], false);
                                // No return, this is not the last time period
                            }
                        }
                        return;
                    }
                };
                GUIHelpers.ConfigureTimeColumn(TempCol);
                Columns.Add(TempCol);
            }

            { // Absolute Start Time 
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcStartTimeAbsolute";
                // Dotted AspectName: ObjectListView calls GetTotalIntegrationSpan and reads
                // StartTime from the result. The value is absolute, unlike the sample-relative
                // Start column, and the column starts hidden.
                TempCol.AspectName = "GetTotalIntegrationSpan.StartTime";
                TempCol.CellEditUseWholeCell = true;
                TempCol.IsEditable = false;
                TempCol.Text = "Absolute Start (s)";
                TempCol.Width = 60;
                TempCol.IsVisible = false;
                GUIHelpers.ConfigureTimeColumn(TempCol);
                Columns.Add(TempCol);
            }

            { // Absolute End Time
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcEndTimeAbsolute";
                // The absolute end of the total span, read through the same dotted path. It is
                // hidden by default and read-only.
                TempCol.AspectName = "GetTotalIntegrationSpan.EndTime";
                TempCol.IsEditable = false;                
                TempCol.Text = "Absolute End (s)";
                TempCol.Width = 60;
                TempCol.IsVisible = false;
                GUIHelpers.ConfigureTimeColumn(TempCol);
                Columns.Add(TempCol);
            }

            { // Quant Setup
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcQS";
                // Bound by reflection to QuantSetupName and edited in place.
                TempCol.AspectName = "QuantSetupName";
                TempCol.CellEditUseWholeCell = true;
                TempCol.Text = "Quant. Setup";
                TempCol.Width = 100;
                Columns.Add(TempCol);
            }

            { // Comment
                OLVColumn TempCol = new OLVColumn();
                TempCol.Name = "olvcComment";
                // Bound by reflection to AnalysisComment and edited in place.
                TempCol.AspectName = "AnalysisComment";
                TempCol.CellEditUseWholeCell = true;
                TempCol.Text = "Comment";
                TempCol.Width = 120;
                Columns.Add(TempCol);
            }

            // Makes each column's DisplayIndex match its position in the returned list.
            for (int i = 0; i < Columns.Count; i++)
                Columns[i].DisplayIndex = i; // Do this so that the lists appear in the proper order
                                             // In order to be sure that the proper order is used, the datasource must be set to NULL first to clear the FastObjectListView
            return Columns;
        }

    }
}
