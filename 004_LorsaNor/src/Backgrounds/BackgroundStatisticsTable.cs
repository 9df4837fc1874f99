/*
 * Builds a user control with two stacked tables that share one column per isotope in the project's
 * mass list. The top table summarises every working background time span together: one row per
 * statistic, one cell per isotope. The bottom table lists each working time span as its own row
 * and shows, for each isotope, only the statistic currently selected in the top table. InitControl
 * must run first: it stores the project, rebuilds the isotope columns and fills both tables.
 * Changing the top selection recomputes the bottom table. Horizontal scrolling is mirrored between
 * the tables. Right-clicking an isotope cell opens a dialog on the raw count values behind it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using System.Drawing;

namespace LorsaNor.Backgrounds
{
    public partial class BackgroundStatisticsTable : UserControl
    {
        /// <summary>
        /// Pairs an isotope with one computed value; the value getters look up a table cell by
        /// finding the entry whose Element matches the column's isotope.
        /// </summary>
        class StatsElementValue
        {
            public LADRlib.Chem.Isotope Element;
            public LADRlib.MathLib.Value Number;

            public StatsElementValue(LADRlib.Chem.Isotope _Element, LADRlib.MathLib.Value _Number)
            {
                Element = _Element;
                Number = _Number;
            }

            /// <summary>
            /// Wraps a plain double, such as a point count or the 0 used when advanced stats are
            /// missing, in a Value so every entry has the same shape.
            /// </summary>
            public StatsElementValue(LADRlib.Chem.Isotope _Element, double _Number)
            {
                Element = _Element;
                Number = new LADRlib.MathLib.Value(_Number);
            }
        }

        /// <summary>
        /// One row of the summary table; Name is both the label shown and the key that
        /// AddStatsToTimePeriodRow switches on, so the two must match exactly.
        /// </summary>
        class StatsObjectRow
        {
            public string Name;
            /// <summary>
            /// Holds at most one entry per isotope, and only for isotopes whose pooled data has at
            /// least one count point.
            /// </summary>
            public List<StatsElementValue> Stats = new List<StatsElementValue>();

            public StatsObjectRow(string _Name)
            {
                Name = _Name;
            }
        }

        /// <summary>
        /// One row of the time-period table. The designer columns bind by field name to Label,
        /// Icon, StartTime, EndTime and TotalTimeSpan, so renaming these fields empties those
        /// columns.
        /// </summary>
        class TimePeriodObjectRow
        {
            public string Label;
            public double StartTime;
            public double EndTime;
            public double TotalTimeSpan;
            public int IconImageIndex;
            public Image Icon;
            /// <summary>
            /// Replaced on each UpdateTimeperiodTable call, so it only ever holds the currently
            /// selected statistic, one entry per isotope.
            /// </summary>
            public List<StatsElementValue> Stats = new List<StatsElementValue>();

            public TimePeriodObjectRow()
            {

            }

            public TimePeriodObjectRow(string _Label)
            {
                Label = _Label;
            }
        }

        /// <summary>
        /// Null until InitControl runs; BuildTables returns early while it is null.
        /// </summary>
        LADRlib.Project WorkingProject;
        LADRlib.Profile WorkingProfile;

        public BackgroundStatisticsTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the profile and project, then replaces the isotope columns in both tables and
        /// rebuilds their contents; it can be called again when the mass list changes.
        /// </summary>
        public void InitControl(LADRlib.Profile _WorkingProfile, LADRlib.Project _WorkingProject)
        {
            // While saved appearance is being restored, nothing is set up; the stored project and
            // existing columns stay as they were.
            if (LorsaNor.Helpers.AllFormSettingsBootstrap.RestoringAppearance)
                return;

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            Helpers.GUIHelpers.ConfigureTimeColumn(olvColumn1);
            Helpers.GUIHelpers.ConfigureTimeColumn(olvColumn2);
            Helpers.GUIHelpers.ConfigureTimeColumn(olvColumn3);

            BGStats_TimeperiodList.SmallImageList = LorsaNor.Helpers.GUIHelpers.SampleTypeImageList();

            // Walks the old isotope columns backwards so RemoveAt(i) never shifts an index that
            // has not been visited yet.
            for (int i = MassColumns_TimePeriodTable.Count - 1; i >= 0; i--)
            {
                if (BGStats_TimeperiodList.AllColumns.Contains(MassColumns_TimePeriodTable[i]))
                    BGStats_TimeperiodList.AllColumns.Remove(MassColumns_TimePeriodTable[i]);

                MassColumns_TimePeriodTable.RemoveAt(i);
            }

            for (int i = MassColumns_SummaryTable.Count - 1; i >= 0; i--)
            {
                if (BGStats_StatisticList.AllColumns.Contains(MassColumns_SummaryTable[i]))
                    BGStats_StatisticList.AllColumns.Remove(MassColumns_SummaryTable[i]);

                MassColumns_SummaryTable.RemoveAt(i);
            }

            // Adds a matching pair of columns for each isotope, one per table, in the same order,
            // so the columns of the two tables line up.
            foreach (LADRlib.Chem.Isotope iso in WorkingProject.ProjectData.ListOfMasses)
            {
                OLVColumn ANewColumn = new OLVColumn();
                ANewColumn.Text = iso.ToString();
                ANewColumn.IsEditable = false;
                // The isotope in Tag is what the value getters and right-click handlers read to
                // know which isotope a cell belongs to; columns with no Tag are treated as
                // non-isotope columns.
                ANewColumn.Tag = iso;
                // ANewColumn is declared inside the loop body, so each delegate captures its own
                // column rather than the last one created.
                ANewColumn.AspectGetter = delegate (object x) { return StatisticsValueGetter(ANewColumn, x); };
                ANewColumn.MinimumWidth = 60;
                Helpers.GUIHelpers.ConfigureCountsColumn(ANewColumn);
                BGStats_TimeperiodList.AllColumns.Add(ANewColumn);
                MassColumns_TimePeriodTable.Add(ANewColumn);

                OLVColumn ANewStatsColumn = new OLVColumn();
                ANewStatsColumn.Text = iso.ToString();
                ANewStatsColumn.IsEditable = false;
                ANewStatsColumn.Tag = iso;
                ANewStatsColumn.AspectGetter = delegate (object x) { return BulkStatisticsValueGetter(ANewStatsColumn, x); };
                ANewStatsColumn.MinimumWidth = 60;
                Helpers.GUIHelpers.ConfigureCountsColumn(ANewStatsColumn);
                BGStats_StatisticList.AllColumns.Add(ANewStatsColumn);
                MassColumns_SummaryTable.Add(ANewStatsColumn);
            }

            BGStats_TimeperiodList.RebuildColumns();
            BGStats_StatisticList.RebuildColumns();
            
            // Widens the Statistic column before filling the tables, so the first isotope column
            // already starts at the same x position in both lists.
            MatchTables();

            BuildTables();

            // Sets the final selection to the first summary row, replacing the row BuildTables
            // selected.
            BGStats_StatisticList.SelectedIndex = 0;
        }

        /// <summary>
        /// Makes the summary table's single name column as wide as the four leading columns of the
        /// time-period table plus 2 pixels. With widths 80, 60, 60 and 60 it becomes 262, so the
        /// isotope columns start at the same x in both tables.
        /// </summary>
        public void MatchTables()
        {
            olvColumn8.Width = olvColSampleName.Width + olvColumn1.Width + olvColumn2.Width + olvColumn3.Width + 2;
        }

        List<TimePeriodObjectRow> TimePeriodRowObjects;
        List<StatsObjectRow> StatsRowObjects;

        /// <summary>
        /// Builds both row lists from scratch: summary statistics pooled over all working time
        /// spans, then one row per time span filled by UpdateTimeperiodTable.
        /// </summary>
        public void BuildTables()
        {
            if (WorkingProject == null)
                return;
            
            StatsRowObjects = new List<StatsObjectRow>();
            StatsRowObjects.Add(new StatsObjectRow("Number of Datapoints"));
            StatsRowObjects.Add(new StatsObjectRow("Counts: Mean"));
            StatsRowObjects.Add(new StatsObjectRow("Counts: Standard Deviation"));
            StatsRowObjects.Add(new StatsObjectRow("Counts: Standard Error"));
            StatsRowObjects.Add(new StatsObjectRow("Counts: RSD(%)"));
            StatsRowObjects.Add(new StatsObjectRow("Counts: Sum"));
            // Nine extra rows appear only when the library reports a development build; otherwise
            // the list has 19 rows.
            if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
            {
                StatsRowObjects.Add(new StatsObjectRow("DEVEL Counts: Robust Standard Deviation"));
                StatsRowObjects.Add(new StatsObjectRow("DEVEL Counts: Robust Standard Error"));
                StatsRowObjects.Add(new StatsObjectRow("DEVEL Counts: Robust RSD(%)"));
            }
            StatsRowObjects.Add(new StatsObjectRow("Counts: Maximum Value"));
            StatsRowObjects.Add(new StatsObjectRow("Counts: Minimum Value"));
            // Kept in a variable so the method can select this row by reference once the list is
            // bound.
            StatsObjectRow RowToSelectOnStart = new StatsObjectRow("CPS: Mean");
            StatsRowObjects.Add(RowToSelectOnStart);
            StatsRowObjects.Add(new StatsObjectRow("CPS: Standard Deviation"));
            StatsRowObjects.Add(new StatsObjectRow("CPS: Standard Error"));
            StatsRowObjects.Add(new StatsObjectRow("CPS: RSD(%)"));
            StatsRowObjects.Add(new StatsObjectRow("CPS: Sum"));
            if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
            {
                StatsRowObjects.Add(new StatsObjectRow("DEVEL CPS: Robust Standard Deviation"));
                StatsRowObjects.Add(new StatsObjectRow("DEVEL CPS: Robust Standard Error"));
                StatsRowObjects.Add(new StatsObjectRow("DEVEL CPS: Robust RSD(%)"));
            }
            StatsRowObjects.Add(new StatsObjectRow("CPS: Maximum Value"));
            StatsRowObjects.Add(new StatsObjectRow("CPS: Minimum Value"));
            StatsRowObjects.Add(new StatsObjectRow("Advanced: Time of Max Value"));
            StatsRowObjects.Add(new StatsObjectRow("Advanced: Time of Max Value (Relative)"));
            StatsRowObjects.Add(new StatsObjectRow("Advanced: FWHM Start"));
            StatsRowObjects.Add(new StatsObjectRow("Advanced: FWHM Start (Relative)"));
            StatsRowObjects.Add(new StatsObjectRow("Advanced: FWHM"));

            // For each isotope the statistics are taken once over all working time spans together,
            // and every summary row takes its own value from that one summary.
            foreach (LADRlib.Chem.Isotope iso in WorkingProject.ProjectData.ListOfMasses)
            {
                LADRlib.Data.DataList mData = WorkingProject.ProjectData.GetMassDataList(iso);
                LADRlib.Data.DataStatsSummary aDSS = mData.GetStats(WorkingProject.Backgrounds.WorkingTimeSpans);
                // An isotope with no count data gets no entries, so BulkStatisticsValueGetter
                // finds nothing and its cells show -1.
                if (aDSS.Stats_Counts != null && aDSS.Stats_Counts.N > 0)
                {
                    foreach (StatsObjectRow SOR in StatsRowObjects)
                        AddStatsToTimePeriodRow(SOR, iso, aDSS);
                }
            }

            TimePeriodRowObjects = new List<TimePeriodObjectRow>();
            foreach (LADRlib.MathLib.TimePeriod aTPR in WorkingProject.Backgrounds.WorkingTimeSpans)
            {
                TimePeriodObjectRow aTPOR = new TimePeriodObjectRow();
                aTPOR.StartTime = aTPR.StartTime;
                aTPOR.EndTime = aTPR.EndTime;
                aTPOR.TotalTimeSpan = aTPR.TotalTimeSpan;
                // A span that lies in no logbook sample keeps a null Label, a default icon index
                // and no icon.
                LADRlib.LogBook.LogBookEntry lbeCheck = WorkingProject.LogBookLedger.GetContainingSample(aTPR);
                if (lbeCheck != null)
                {
                    aTPOR.Label = lbeCheck.SampleName;
                    aTPOR.IconImageIndex = LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToIndex(lbeCheck.MasterLogBookEntryType);
                    aTPOR.Icon = LorsaNor.Helpers.GUIHelpers.GetComboIcon(lbeCheck.LogBookEntryType);
                }

                TimePeriodRowObjects.Add(aTPOR);
            }

            BGStats_TimeperiodList.SetObjects(TimePeriodRowObjects);
            // Fills the bottom table before the new summary rows are bound, so the statistic name
            // comes from whatever row is selected at that moment, or "CPS: Mean" when nothing is.
            UpdateTimeperiodTable();
            BGStats_StatisticList.SetObjects(StatsRowObjects);
            BGStats_StatisticList.SelectedObject = RowToSelectOnStart;
        }

        /// <summary>
        /// Recomputes every time-period row for the selected statistic only: each row's Stats is
        /// emptied, then one value per isotope is added for each period that has count data.
        /// </summary>
        public void UpdateTimeperiodTable()
        {

            // This shared library flag is on only while this method runs, so the per-period
            // summaries also compute time-of-max and FWHM. Summaries taken elsewhere while it is
            // off reach the Advanced cases below with AdvancedStatsComputed false.
            LADRlib.Data.StatsOptions.ComputeAdvanced = true;
            foreach (TimePeriodObjectRow TPOR in TimePeriodRowObjects)
                TPOR.Stats = new List<StatsElementValue>();

            foreach (LADRlib.Chem.Isotope iso in WorkingProject.ProjectData.ListOfMasses)
            {
                {
                    foreach (TimePeriodObjectRow TPOR in TimePeriodRowObjects)
                    {
                        LADRlib.Data.DataList mData = WorkingProject.ProjectData.GetMassDataList(iso);
                        // Each period is evaluated on its own StartTime–EndTime range, not on the
                        // pooled spans used by the summary table.
                        LADRlib.Data.DataStatsSummary aDSS = mData.GetStats(new LADRlib.MathLib.TimePeriod(TPOR.StartTime, TPOR.EndTime));
                        if (aDSS.Stats_Counts != null)
                        {
                            // Falls back to "CPS: Mean" when the top table has no selection, for
                            // example during the first build.
                            string StatToAdd = "CPS: Mean";
                            if (BGStats_StatisticList.SelectedObject != null)
                            {
                                StatToAdd = ((StatsObjectRow)(BGStats_StatisticList.SelectedObject)).Name;
                            }
                            AddStatsToTimePeriodRow(StatToAdd, TPOR.Stats, iso, aDSS);
                        }
                    }
                }
            }
            // BuildList(true) keeps the current selection and scroll position while redrawing the
            // new values; it is skipped once the list has been disposed.
            if (BGStats_TimeperiodList != null && !BGStats_TimeperiodList.IsDisposed)
                BGStats_TimeperiodList.BuildList(true);

            LADRlib.Data.StatsOptions.ComputeAdvanced = false;
        }

        /// <summary>
        /// Adds the summary value for one isotope to the given summary row, keyed on that row's
        /// Name.
        /// </summary>
        private void AddStatsToTimePeriodRow(StatsObjectRow Stats, LADRlib.Chem.Isotope AnElement, LADRlib.Data.DataStatsSummary aDSS)
        {
            AddStatsToTimePeriodRow(Stats.Name, Stats.Stats, AnElement, aDSS);
        }

        /// <summary>
        /// Picks one value out of a statistics summary by display name and appends it, tagged with
        /// the isotope, to the given list. A name that matches no case adds nothing, so the getters
        /// later return -1 for that isotope.
        /// </summary>
        private void AddStatsToTimePeriodRow(string Name, List<StatsElementValue> Stats, LADRlib.Chem.Isotope AnElement, LADRlib.Data.DataStatsSummary aDSS)
        {
            // The noise floor option is read on every call and is used only by the robust Gas
            // Blank cases.
            double MsNoiseGasBlanks = WorkingProject.Options.GetOption("Quant.MinSystemNoiseGasBlanks").DoubleValue;

            switch (Name)
            {
                case "Number of Datapoints":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.N));
                    break;
                case "Counts: Maximum Value":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.Max));
                    break;
                case "Counts: Minimum Value":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.Min));
                    break;
                case "Counts: Mean":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.Mean));
                    break;
                case "Counts: Sum":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.Sum));
                    break;
                case "Counts: Standard Deviation":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.StandardDeviation));
                    break;
                case "Counts: Standard Error":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.StandardErrorInMean));
                    break;
                case "Counts: RSD(%)":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_Counts.RelativeStandardDeviation));
                    break;
                case "DEVEL Counts: Robust Standard Deviation - Gas Blank":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.GetRobustStandardDeviation(LADRlib.Data.DataPointDataType.Counts, MsNoiseGasBlanks, LADRlib.Data.RobustType.Background)));
                    break;
                case "DEVEL Counts: Robust Standard Error - Gas Blank":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.GetRobustStandardError(LADRlib.Data.DataPointDataType.Counts, MsNoiseGasBlanks, LADRlib.Data.RobustType.Background)));
                    break;
                case "DEVEL Counts: Robust RSD - Gas Blank (%)":
                    // Robust RSD is the robust standard deviation as a percentage of the plain
                    // mean: a robust SD of 5 with a mean of 200 gives 5 / 200 * 100 = 2.5.
                    Stats.Add(new StatsElementValue(AnElement, aDSS.GetRobustStandardDeviation(LADRlib.Data.DataPointDataType.Counts, MsNoiseGasBlanks, LADRlib.Data.RobustType.Background) / aDSS.Stats_Counts.Mean * 100));
                    break;
                case "CPS: Maximum Value":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.Max));
                    break;
                case "CPS: Minimum Value":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.Min));
                    break;
                case "CPS: Mean":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.Mean));
                    break;
                case "CPS: Standard Deviation":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.StandardDeviation));
                    break;
                case "CPS: Standard Error":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.StandardErrorInMean));
                    break;
                case "CPS: RSD(%)":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.RelativeStandardDeviation));
                    break;
                case "CPS: Sum":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.Stats_CPS.Sum));
                    break;
                case "DEVEL CPS: Robust Standard Deviation - Gas Blank":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.GetRobustStandardDeviation(LADRlib.Data.DataPointDataType.CPS, MsNoiseGasBlanks, LADRlib.Data.RobustType.Background)));
                    break;
                case "DEVEL CPS: Robust Standard Error - Gas Blank":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.GetRobustStandardError(LADRlib.Data.DataPointDataType.CPS, MsNoiseGasBlanks, LADRlib.Data.RobustType.Background)));
                    break;
                case "DEVEL CPS: Robust RSD - Gas Blank (%)":
                    Stats.Add(new StatsElementValue(AnElement, aDSS.GetRobustStandardDeviation(LADRlib.Data.DataPointDataType.CPS, MsNoiseGasBlanks, LADRlib.Data.RobustType.Background) / aDSS.Stats_CPS.Mean*100));
                    break;
                case "Advanced: Time of Max Value":
                    // Each Advanced case stores 0 when the summary was built without advanced
                    // stats, so a 0 in these rows can mean either "not computed" or a real zero.
                    if (aDSS.AdvancedStatsComputed)
                        Stats.Add(new StatsElementValue(AnElement, aDSS.TimeOfMaxValue));
                    else
                        Stats.Add(new StatsElementValue(AnElement, 0));
                    break;
                case "Advanced: Time of Max Value (Relative)":
                    if (aDSS.AdvancedStatsComputed)
                        Stats.Add(new StatsElementValue(AnElement, aDSS.TimeOfMaxValue_Relative));
                    else
                        Stats.Add(new StatsElementValue(AnElement, 0));
                    break;
                case "Advanced: FWHM Start":
                    if(aDSS.AdvancedStatsComputed)
                        Stats.Add(new StatsElementValue(AnElement, aDSS.FWHM_Start));
                    else
                        Stats.Add(new StatsElementValue(AnElement, 0));
                    break;
                case "Advanced: FWHM Start (Relative)":
                    if (aDSS.AdvancedStatsComputed)
                        Stats.Add(new StatsElementValue(AnElement, aDSS.FWHM_Start_Relative));
                    else
                        Stats.Add(new StatsElementValue(AnElement, 0));
                    break;
                case "Advanced: FWHM":
                    if (aDSS.AdvancedStatsComputed)
                        Stats.Add(new StatsElementValue(AnElement, aDSS.FWHM_Width));
                    else
                        Stats.Add(new StatsElementValue(AnElement, 0));
                    break;
            }
        }

        /// <summary>
        /// Both lists track the isotope columns this control added, so the next InitControl can
        /// remove exactly those and leave the designer columns in place.
        /// </summary>
        List<OLVColumn> MassColumns_SummaryTable = new List<OLVColumn>();
        List<OLVColumn> MassColumns_TimePeriodTable = new List<OLVColumn>();

        /// <summary>
        /// Returns the value shown in a time-period cell by searching the row's Stats for the
        /// column's isotope; -1 means no entry, for example when that period had no count data.
        /// </summary>
        internal double StatisticsValueGetter(OLVColumn col, object o)
        {
            TimePeriodObjectRow row = (TimePeriodObjectRow)o;
            LADRlib.Chem.Isotope anIso = (LADRlib.Chem.Isotope)col.Tag;

            foreach (StatsElementValue SEV in row.Stats)
            {
                // Matching uses == on the isotope objects, the same instances placed in Tag and in
                // the entries by InitControl and the update methods.
                if (SEV.Element == anIso)
                {
                    return SEV.Number.Number;
                }
            }

            return -1;
        }

        private void BackgroundStatisticsTable_Resize(object sender, EventArgs e)
        {
            MatchTables();
        }

        /// <summary>
        /// Same lookup for the summary table, except that all cells show 0 when there are no
        /// working time spans, before the row is even examined.
        /// </summary>
        internal double BulkStatisticsValueGetter(OLVColumn col, object o)
        {
            if (WorkingProject.Backgrounds.WorkingTimeSpans.Count <= 0)
            {
                return 0;
            }
            

            StatsObjectRow row = (StatsObjectRow)o;
            LADRlib.Chem.Isotope anIso = (LADRlib.Chem.Isotope)col.Tag;

            foreach (StatsElementValue SEV in row.Stats)
            {
                if (SEV.Element == anIso)
                {
                    return SEV.Number.Number;
                }
            }

            return -1;
        }

        /// <summary>
        /// Every change of the selected statistic recomputes all periods for all isotopes.
        /// </summary>
        private void BGStats_StatisticList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateTimeperiodTable();
        }

        /// <summary>
        /// Copies the bottom list's horizontal scroll position to the top list. The top list's
        /// handler is detached while doing so, so that scrolling it does not scroll this list back.
        /// If the bottom list is at x 120 and the top at 80, the difference of 40 scrolls the top
        /// list 40 pixels right.
        /// </summary>
        private void BGStats_TimeperiodList_Scroll(object sender, ScrollEventArgs e)
        {
            BGStats_StatisticList.Scroll -= new EventHandler<ScrollEventArgs>(BGStats_StatisticList_Scroll);
            int DistDiff = BGStats_TimeperiodList.LowLevelScrollPosition.X - BGStats_StatisticList.LowLevelScrollPosition.X;
            if (DistDiff != 0)
                BGStats_StatisticList.LowLevelScroll(DistDiff, 0);
            BGStats_StatisticList.Scroll += new EventHandler<ScrollEventArgs>(BGStats_StatisticList_Scroll);
        }

        /// <summary>
        /// Mirror of the handler above: the other list's handler is detached while this one scrolls
        /// it, then attached again.
        /// </summary>
        private void BGStats_StatisticList_Scroll(object sender, ScrollEventArgs e)
        {
            BGStats_TimeperiodList.Scroll -= new EventHandler<ScrollEventArgs>(BGStats_TimeperiodList_Scroll);
            int DistDiff = BGStats_StatisticList.LowLevelScrollPosition.X -BGStats_TimeperiodList.LowLevelScrollPosition.X;
            if (DistDiff != 0)
                BGStats_TimeperiodList.LowLevelScroll(DistDiff, 0);
            BGStats_TimeperiodList.Scroll += new EventHandler<ScrollEventArgs>(BGStats_TimeperiodList_Scroll);
        }

        /// <summary>
        /// Right-clicking an isotope cell in the summary table gathers the raw count values of that
        /// isotope from every working time span and offers them in the context menu.
        /// </summary>
        private void BGStats_StatisticList_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            // Rows-less clicks and the Statistic name column, which has no Tag, are left to the
            // list's default handling.
            if (e.Model == null || e.Column == null || e.Column.Tag == null)
            {
                e.Handled = false;
                return;
            }

            LADRlib.Chem.Isotope anIso = (LADRlib.Chem.Isotope)(e.Column.Tag);
            LADRlib.Data.DataList checkDataList = new LADRlib.Data.DataList();
            // Each span's data is fetched separately and appended, so the values follow the order
            // of WorkingTimeSpans.
            foreach (LADRlib.MathLib.TimePeriod aTP in WorkingProject.Backgrounds.WorkingTimeSpans)
            {
                LADRlib.Data.DataList aPartialDataList = WorkingProject.ProjectData.GetMassDataList(anIso, aTP.StartTime, aTP.EndTime);
                checkDataList.Add(aPartialDataList.MassData);
            }

            List<LADRlib.MathLib.Value> toValues = checkDataList.DataCounts;
            
            // The menu only appears when there is at least one value, so the click handler never
            // receives an empty list from here.
            if (toValues != null && toValues.Count > 0)
            {
                // The menu item's Tag carries the values to the click handler; it keeps the last
                // list until the next right-click replaces it.
                inspectStatisticsToolStripMenuItem.Tag = toValues;
                inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + anIso.ToString() + " (All Timeperiods, " + toValues.Count.ToString() + " values, COUNTS)";
                statCellDropDown.Show(BGStats_StatisticList.PointToScreen(e.Location));
            }

            return;
        }

        /// <summary>
        /// Same as the summary handler but for a single period: only the counts between that row's
        /// StartTime and EndTime are offered.
        /// </summary>
        private void BGStats_TimeperiodList_CellRightClick(object sender, CellRightClickEventArgs e)
        {
            if (e.Model == null || e.Column == null || e.Column.Tag == null)
            {
                e.Handled = false;
                return;
            }

            TimePeriodObjectRow TPOR = (TimePeriodObjectRow)(e.Model);
            LADRlib.Chem.Isotope anIso = (LADRlib.Chem.Isotope)(e.Column.Tag);
            List<LADRlib.MathLib.Value> toValues = WorkingProject.ProjectData.GetMassDataList(anIso, TPOR.StartTime, TPOR.EndTime).DataCounts;
            if (toValues != null && toValues.Count > 0)
            {
                inspectStatisticsToolStripMenuItem.Tag = toValues;
                // A period row with no containing sample has a null Label, which the string
                // concatenation renders as an empty string.
                inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + anIso.ToString() + " / " + TPOR.Label + " (" + toValues.Count.ToString() + " values, COUNTS)";
                statCellDropDown.Show(BGStats_TimeperiodList.PointToScreen(e.Location));
            }
            return;
        }

        /// <summary>
        /// Opens a modal statistics dialog on the values stored by the last right-click.
        /// </summary>
        private void inspectStatisticsToolStripMenuItem_Click(object sender,EventArgs e)
        {
            //Check for a valid return
            if (inspectStatisticsToolStripMenuItem.Tag == null)
                return;

            //Get the statistics back from the menu item tag
            List<LADRlib.MathLib.Value> toValues = (List<LADRlib.MathLib.Value>)inspectStatisticsToolStripMenuItem.Tag;

            //Create a standard title
            string Title = inspectStatisticsToolStripMenuItem.Text;
            // Both right-click handlers build the text with the "Inspect Statistics: " prefix, so
            // cutting that length leaves the rest as the title, e.g. "... / Blank (120 values,
            // COUNTS)" with the prefix removed.
            Title = Title.Substring("Inspect Statistics: ".Length);

            //Go to town and show the results
            using (var inspectStatistics = new StatisticsExplorer(toValues, Title))
            {
                // The dialog is modal and owned by the hosting form; the using block disposes it
                // once it closes.
                inspectStatistics.ShowDialog(ParentForm);
            }


        }
    }
}
