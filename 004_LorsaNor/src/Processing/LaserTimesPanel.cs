/*
 * Shows the project's log book samples as a grid of signal charts, one page at a time, where the
 * user sets or changes laser and stable-signal times, with a side list of samples whose times have
 * problems. UpdateGUI rebuilds the whole grid from CurrentPageOffset and NumberOfPlotsIndex, so
 * every navigation or size handler changes one of those two fields and then calls it. InitControl
 * must run before the panel is useful, because CurrentProfile and CurrentProject start null and
 * UpdateGUI then hides every child control. Each handler in this file that changes laser times
 * refreshes the problem list, optionally reruns the automatic time periods and then calls
 * OnWasEdited.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

using LADRlib;
using LADRlib.LogBook;
using LADRlib.Processing;
using LADRlib.Processing.AutoTimePeriods;
using LADRlib.Processing.LaserTimes;

using LorsaNor.Helpers;
using LorsaNor.SettingsAndOptions;
using BrightIdeasSoftware;

namespace LorsaNor.Processing
{
    // This form can display one sample per plot, or multiple plots per page. 
    // It can be docked onto a page, or incorporated into another form.
    // Double-click on plot to set laser time on sample in log book.
    // Right click on plot opens context menu.
    public partial class LaserTimesPanel : UserControl
    {
        public event EventHandler WasEdited;
        /// <summary>
        /// Lets a host take over refreshing: with a subscriber the event is raised and the panel
        /// does not redraw itself, and without one the panel calls UpdateGUI directly.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null)
            {
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                UpdateGUI();
            }
        }

        private LADRlib.Profile CurrentProfile;
        private LADRlib.Project CurrentProject;

        //用于控制是否将时间段与激光时间锁定
        public bool LockTimePeriodsToLaserTimes = false;

        // List of combinations of plots per page
        private List<int> NumbersOfPlots = new List<int>();
        /// <summary>
        /// Index into NumbersOfPlots, which holds the squares 1, 4, 9 … 64, so index 1 means 4
        /// plots in a 2x2 grid.
        /// </summary>
        public int NumberOfPlotsIndex = 1; // Set 2x2 to default.

        /// <summary>
        /// Log book index of the first sample on the current page; it need not be a multiple of the
        /// page size, because selecting a problem sets it to that sample's index.
        /// </summary>
        public int CurrentPageOffset;

        /// <summary>
        /// Hosted inside the settings drop-down and refilled with the laser-time options each time
        /// that drop-down opens.
        /// </summary>
        public ModularOptionsPanel OptionsPanel;

        public LaserTimesPanel()
        { 
            InitializeComponent();
            NumbersOfPlots.Clear();
            // Builds the page sizes 1, 4, 9, 16, 25, 36, 49 and 64 so that every page is a square
            // grid.
            for (int i = 1; i <= 8; i++)
            {
                NumbersOfPlots.Add((int)Math.Pow(i, 2));
            }

            olvLaserTimes_ProblemList.SmallImageList = GUIHelpers.GetValidationImageList();
            // The validation result of each problem is cast to int and used as the image index
            // into the validation image list, so each row shows its status icon in the sample
            // number column.
            olvCol_SampleNumber.ImageGetter = delegate (Object rowObject)
            {
                string _;
                return (int)(rowObject as LaserTimeProblem).Validate(CurrentProfile, CurrentProject, out _);
            };

            olvLaserTimes_ProblemList.CellToolTipGetter = delegate (OLVColumn col, object x)
            {
                // Only the sample number column has a tooltip, and it carries the message text
                // that Validate returns.
                if (col != olvCol_SampleNumber)
                {
                    return null;
                }

                string str;
                (x as LaserTimeProblem).Validate(CurrentProfile, CurrentProject, out str);
                return str;
            };

            OptionsPanel = new ModularOptionsPanel();
            // A ToolStripControlHost lets the options panel appear as the content of the settings
            // drop-down.
            tsbLaserTimesSettings.DropDownItems.Add(new ToolStripControlHost(OptionsPanel));
        }

        public void InitControl(LADRlib.Profile _CurrentProfile, LADRlib.Project _CurrentProject)
        {
            CurrentProfile = _CurrentProfile;
            CurrentProject = _CurrentProject;
            
            // The problem list is filled before the grid is drawn, since both read the project
            // just stored.
            UpdateLaserTimeProblemList();
            UpdateGUI();
        }

        public void UpdateGUI()
        {
            // With no project loaded, every child control is hidden and nothing else is drawn.
            if (CurrentProject == null)
            {
                foreach(Control c in this.Controls)
                {
                    c.Visible = false;
                }
                return;
            }
            else
            {
                foreach (Control c in this.Controls)
                {
                    c.Visible = true;
                }
            }

            // An empty log book has nothing to page through, so the toolbar is disabled and a
            // single explanatory label replaces the charts.
            if (CurrentProject.LogBookLedger.Log.Count <= 0)
            {
                toolStrip1.Enabled = false;
                tableLayoutPanel1.Controls.Clear();
                tableLayoutPanel1.ColumnCount = 1;
                tableLayoutPanel1.RowCount = 1;

                Label anEmptylabel = new Label();
                anEmptylabel.Text = "Empty log book. Set up log book before using this form.";
                tableLayoutPanel1.Controls.Add(anEmptylabel);
                return;
            }
            else
            {
                toolStrip1.Enabled = true;
            }

            // bound this down
            if (NumberOfPlotsIndex < 0)
            {
                NumberOfPlotsIndex = 0;
            }
            if (NumberOfPlotsIndex > NumbersOfPlots.Count - 1)
            {
                NumberOfPlotsIndex = NumbersOfPlots.Count - 1;
            }

            tsbFewerPlots.Enabled = NumberOfPlotsIndex > 0;
            tsbMorePlots.Enabled = NumberOfPlotsIndex < NumbersOfPlots.Count - 1;

            // Clamps the offset into the log, which catches a negative value left by the Prev
            // handler stepping back from a partial page.
            if (CurrentPageOffset < 0)
            {
                CurrentPageOffset = 0;
            }
            if (CurrentPageOffset > CurrentProject.LogBookLedger.Log.Count - 1)
            {
                CurrentPageOffset = CurrentProject.LogBookLedger.Log.Count - 1;
            }
            // GetCurrentPageNum rounds down, so an offset of 5 with 4 plots per page is shown as
            // page 2.
            tsbPageNumber.Text = "Page: " + GetCurrentPageNum().ToString() + " / " + GetTotalNumPages().ToString();
            int plotsOnLastPage = GetPlotsOnLastPage();
            tsbFirstPage.Enabled = CurrentPageOffset > 0;
            tsbPrevpage.Enabled = CurrentPageOffset > 0;
            // With 10 samples at 4 per page the last page holds 2, so this limit is 7: offsets 0
            // and 4 can move on and offset 8 cannot.
            tsbNextPage.Enabled = CurrentPageOffset < CurrentProject.LogBookLedger.Log.Count - plotsOnLastPage - 1;
            tsbLastPage.Enabled = CurrentPageOffset < CurrentProject.LogBookLedger.Log.Count - plotsOnLastPage - 1;


            // determine the rows and columns
            for (int i = tableLayoutPanel1.Controls.Count - 1; i >= 0; i--)
            {
                // Controls.Clear only detaches the old charts, so each one is disposed first to
                // release it before the grid is rebuilt.
                tableLayoutPanel1.Controls[i].Dispose();
            }
            tableLayoutPanel1.Controls.Clear(); 
            tableLayoutPanel1.ColumnCount = GetColsPerPage();
            tableLayoutPanel1.RowCount = GetRowsPerPage();
            tableLayoutPanel1.ColumnStyles.Clear(); ;
            tableLayoutPanel1.RowStyles.Clear();
            // Splits the grid evenly, for example 3 columns gives each column 33.33 percent.
            float widthPercentPerTable = 100.0F / tableLayoutPanel1.ColumnCount;
            float heightPercentPerTable = 100.0F / tableLayoutPanel1.RowCount;
            for (int i = 0; i < tableLayoutPanel1.ColumnCount; i++)
            {
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, widthPercentPerTable));
            }
            for (int i = 0; i < tableLayoutPanel1.RowCount; i++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, heightPercentPerTable));
            }

            // Takes up to one page of samples from the current offset; the break stops early on a
            // partial last page.
            for (int index = CurrentPageOffset; index <= CurrentPageOffset + GetPlotsPerPage() - 1; index++)
            {
                if (index > CurrentProject.LogBookLedger.Log.Count - 1)
                {
                    // there's no more data to plot, break out of the loop
                    break;
                }
                LogBookEntry entry = CurrentProject.LogBookLedger.Log[index];

                // create a new chart
                SimpleDataChart ANewChart = new SimpleDataChart();
                ANewChart.Size = new System.Drawing.Size(200, 200);
                ANewChart.Dock = DockStyle.Fill;
                ANewChart.InitControl(CurrentProfile, CurrentProject);
                ANewChart.SetChartDisplayType(ChartDataType.RawSignal);
                ANewChart.SetChartFunction(ChartFunction.BrowseSignals);
                ANewChart.UseStandalonePlottingParams = true;
                ANewChart.MassPlottingParams().ShowAllMasses();
                if (LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    ANewChart.SetShowSumData(true);
                }
                // With this action a double-click on the chart sets laser times, and the chart
                // reports the change through WasEdited.
                ANewChart.CurrentDoubleClickAction = DoubleClickAction.AddLaserTimes; // super important to be able to set laser times and automatically check them off
                ANewChart.CanEditLaserTimes = true;
                ANewChart.WasEdited += ANewChart_WasEdited;
                ANewChart.SetShowLaserTimes(true);
                ANewChart.SetShowSampleTitles(true);
                // Zooms each chart to its own sample's span so the chart shows one log book entry.
                ANewChart.SetZoomByRangeX(entry.SampleSpan.StartTime, entry.SampleSpan.EndTime, true);
                ANewChart.AutoScaleY(false);
                // Every chart shares one context menu, and the copy handlers use the menu's
                // SourceControl to find which chart was right-clicked.
                ANewChart.ContextMenuStrip = contextMenuStrip1; // Capture the context menu for a chart.

                tableLayoutPanel1.Controls.Add(ANewChart);
                ANewChart.UpdateGUI();
            }
        }

        private int GetCurrentPageNum()
        {
            // Page numbers are one-based: offset 0 to 3 at 4 per page gives page 1.
            return (int)Math.Floor((CurrentPageOffset / (float)GetPlotsPerPage())) + 1;
        }
        private int GetTotalNumPages()
        {
            // Rounds up so a partial page counts, for example 10 samples at 4 per page gives 3
            // pages.
            return (int)Math.Ceiling(CurrentProject.LogBookLedger.Log.Count / (float)(GetPlotsPerPage()));
        }
        private int GetPlotsOnLastPage()
        {
            // A full page when the log fills whole pages, e.g. 4 for 12 samples at 4 per page.
            int remainder = CurrentProject.LogBookLedger.Log.Count % GetPlotsPerPage();
            return remainder == 0 ? GetPlotsPerPage() : remainder;
        }
        private int GetPlotsPerPage()
        {
            // Clamps the index here as well, since it is a public field that can be set from
            // outside before UpdateGUI runs.
            if (NumberOfPlotsIndex < 0)
            {
                NumberOfPlotsIndex = 0;
            }
            if (NumberOfPlotsIndex > NumbersOfPlots.Count - 1)
            {
                NumberOfPlotsIndex = NumbersOfPlots.Count - 1;
            }
            return NumbersOfPlots[NumberOfPlotsIndex];
        }
        private int GetColsPerPage()
        {
            int numPlots = GetPlotsPerPage();
            if (numPlots <= 1)
            {
                return 1;
            }
            // Page sizes are perfect squares, so the square root gives whole columns, for example
            // 16 plots gives 4.
            return (int)Math.Sqrt(numPlots);
        }
        private int GetRowsPerPage()
        {
            // Rows equal columns because every page size is a square.
            return GetColsPerPage();
        }

        private void tsbFewerPlots_Click(object sender, EventArgs e)
        {
            if (NumberOfPlotsIndex > 0)
            {
                NumberOfPlotsIndex--;
            }
            UpdateGUI();
        }

        private void tsbMorePlots_Click(object sender, EventArgs e)
        {
            if (NumberOfPlotsIndex < NumbersOfPlots.Count - 1)
            {
                NumberOfPlotsIndex++;
            }
            UpdateGUI();
        }

        private void tsbFirstPage_Click(object sender, EventArgs e)
        {
            CurrentPageOffset = 0;
            UpdateGUI();
        }

        private void tsbPrevpage_Click(object sender, EventArgs e)
        {
            if (CurrentPageOffset > 0)
            {
                // May step below zero when the offset is not page-aligned; UpdateGUI then clamps
                // it back to 0.
                CurrentPageOffset = CurrentPageOffset - GetPlotsPerPage();
            }
            UpdateGUI();
        }

        private void tsbNextPage_Click(object sender, EventArgs e)
        {
            int plotsOnLastPage = GetPlotsOnLastPage();
            // Advances one whole page only while the offset lies before the start of the last
            // page.
            if (CurrentPageOffset < CurrentProject.LogBookLedger.Log.Count - plotsOnLastPage)
            {
                CurrentPageOffset = CurrentPageOffset + GetPlotsPerPage();
            }
            UpdateGUI();
        }

        private void tsbLastPage_Click(object sender, EventArgs e)
        {
            int plotsOnLastPage = GetPlotsOnLastPage();
            // Starts the last page: with 10 samples at 4 per page this is 8, showing samples 8
            // and 9, and with 12 samples it is 8, showing samples 8 to 11.
            CurrentPageOffset = CurrentProject.LogBookLedger.Log.Count - plotsOnLastPage;
            UpdateGUI();
        }

        // Go through all laser times. Report problems with assignment
        public void UpdateLaserTimeProblemList()
        {
            // Quit early if the project is not loaded
            if (CurrentProject == null)
            {
                return;
            }

            // Builds the list of samples with laser time problems from the project; the panel only
            // displays and navigates it.
            List<LaserTimeProblem> problems = CurrentProject.ReportOnLaserTimes(true);

            olvLaserTimes_ProblemList.SetObjects(problems, true); // last arg is preserveState
            // Hides the list side of the splitter, and with it the Prev/Next to Check buttons,
            // when there are no problems.
            splitContainer1.Panel1Collapsed = problems.Count <= 0;
        }

        private void olvLaserTimes_ProblemList_SelectionChanged(object sender, EventArgs e)
        {
            if (olvLaserTimes_ProblemList.SelectedObject == null)
            {
                return;
            }
            LaserTimeProblem problem = olvLaserTimes_ProblemList.SelectedObject as LaserTimeProblem;
            // Makes the problem sample the first plot on the page, even if that breaks the page
            // alignment.
            CurrentPageOffset = problem.SampleLogIndex;
            UpdateGUI();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        { // previous item with problem
            // With nothing selected, the first problem is selected; changing the selection runs
            // olvLaserTimes_ProblemList_SelectionChanged, which moves the plots.
            if (olvLaserTimes_ProblemList.SelectedIndex < 0)
            {
                olvLaserTimes_ProblemList.SelectedIndex = 0; // zero index
            }
            else
            {
                if (olvLaserTimes_ProblemList.SelectedIndex > 0)
                {
                    olvLaserTimes_ProblemList.SelectedIndex -= 1;

                }
            }
        }

        private void toolStripButton7_Click(object sender, EventArgs e)
        { // next item with problem
            if (olvLaserTimes_ProblemList.SelectedIndex < 0)
            {
                olvLaserTimes_ProblemList.SelectedIndex = 0; // zero index
            }
            else
            {
                // Stops at the last row instead of wrapping around to the first.
                if (olvLaserTimes_ProblemList.SelectedIndex < olvLaserTimes_ProblemList.GetItemCount() - 1)
                {
                    olvLaserTimes_ProblemList.SelectedIndex += 1;
                }
            }
        }

        // Raised when user has user moved a laser time
        void ANewChart_WasEdited(object sender, SimpleDataChartWasEditedEventArgs e)
        {
            // Only added or edited laser times trigger a refresh; any other chart action is
            // ignored here.
            switch (e.UserAction)
            {
                case SimpleDataChartWasEditedUserAction.LaserTimeAdded:
                    UpdateLaserTimeProblemList();
                    if (LockTimePeriodsToLaserTimes)
                    {
                        // Recomputes the time periods from the new laser times, so they stay tied
                        // to them while the lock is on.
                        AutoTimePeriods.FindAutoTimePeriods(CurrentProject, true, true);
                    }
                    // Notifies the host last, after the problem list and time periods already
                    // reflect the change.
                    this.OnWasEdited();
                    break;
                case SimpleDataChartWasEditedUserAction.LaserTimeEdited:
                    UpdateLaserTimeProblemList();
                    if (LockTimePeriodsToLaserTimes)
                    {
                        AutoTimePeriods.FindAutoTimePeriods(CurrentProject, true, true);
                    }
                    this.OnWasEdited();
                    break;
            }
        }

        private void tsbAutoLaserTimes_Click(object sender, EventArgs e)
        {
            AutomaticLaserTimesAsync();
        }

        private void AutomaticLaserTimesAsync()
        {
            // The panel must be hosted in a LorsaNorForm; another form type makes this cast
            // throw.
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)FindForm();
            // The work is passed to the form's GenericAsync under a label; the problem list is
            // refreshed through the form's Invoke so that the list control is updated on the
            // thread that owns it.
            ThisAsLorsaNorForm.GenericAsync("automatic laser times", () => 
            {
                // Find the laser times
                AutoLaserTimes.FindLaserTimesAutomatically(CurrentProject);
                ThisAsLorsaNorForm.Invoke(
                    new Action(() =>
                    {
                        UpdateLaserTimeProblemList();
                    }));
                // Possibly set the time periods as well
                if (LockTimePeriodsToLaserTimes)
                {
                    AutoTimePeriods.FindAutoTimePeriods(CurrentProject, true, true);
                }
            });
        }

        private void clearAllTimesFromAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes every laser time in the project, not just those of the visible samples.
            CurrentProject.LaserTimes.Clear();
            UpdateLaserTimeProblemList();
            if (LockTimePeriodsToLaserTimes)
            {
                AutoTimePeriods.FindAutoTimePeriods(CurrentProject, true, true);
            }
            this.OnWasEdited();
        }

        private void copyAerosolArrivalTimeToAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Finds the right-clicked chart through the shared context menu and maps its current
            // time period to the log book entry it falls in.
            SimpleDataChart selectedChart = ((sender as ToolStripMenuItem).GetCurrentParent() as ContextMenuStrip).SourceControl as SimpleDataChart;
            LogBookEntry selectedEntry = CurrentProject.LogBookLedger.GetContainingSample(selectedChart.GetCurrentTimeperiod());
            if (selectedEntry == null) { return; } // whoops;

            // Check for existance of aerosol arrival time.
            double? startAerosolArrivalTime = CurrentProject.LaserTimes.GetAerosolArrivalTime(selectedEntry.SampleSpan);
            if (startAerosolArrivalTime == null) { return; } // nothing to copy over
            // Keeps the arrival time relative to the sample start, for example a sample starting
            // at 100.0 with arrival at 103.5 gives an offset of 3.5.
            double offsetFromEntryStart = (double)startAerosolArrivalTime - selectedEntry.SampleSpan.StartTime; // compute the offset time when copying

            // Create an offset method
            double offsetTime(double time)
            {
                return time + offsetFromEntryStart;
            };
            
            // copy over
            CurrentProject.LaserTimes.AerosolArrivalTimes.Clear();
            foreach (LogBookEntry basicEntry in CurrentProject.LogBookLedger.Log)
            {
                double newTime = offsetTime(basicEntry.SampleSpan.StartTime);
                CurrentProject.LaserTimes.AerosolArrivalTimes.Add(newTime);
            }
            // Keeps the arrival times in ascending order after they are rebuilt.
            CurrentProject.LaserTimes.AerosolArrivalTimes.Sort();
            // Marks the laser times as changed by hand.
            CurrentProject.LaserTimes.ManuallyEdited = true;

            UpdateLaserTimeProblemList();
            if (LockTimePeriodsToLaserTimes)
            {
                AutoTimePeriods.FindAutoTimePeriods(CurrentProject, true, true);
            }
            this.OnWasEdited();
        }

        private void copyStableSignalTimeToAllSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SimpleDataChart selectedChart = ((sender as ToolStripMenuItem).GetCurrentParent() as ContextMenuStrip).SourceControl as SimpleDataChart;
            // Same lookup as the aerosol copy: the chart under the context menu decides which
            // sample supplies the time.
            LogBookEntry selectedEntry = CurrentProject.LogBookLedger.GetContainingSample(selectedChart.GetCurrentTimeperiod());
            if (selectedEntry == null) { return; } // whoops;

            // Check for existance of stable signal time.
            double? startStableSignalTime = CurrentProject.LaserTimes.GetStableSignalTime(selectedEntry.SampleSpan);
            if (startStableSignalTime == null) { return; } // nothing to copy over
            // The stable-signal time is stored as an offset from its sample start and then
            // reapplied to each sample start.
            double offsetFromEntryStart = (double)startStableSignalTime - selectedEntry.SampleSpan.StartTime; // compute the offset time when copying

            // Create an offset method
            double offsetTime(double time)
            {
                return time + offsetFromEntryStart;
            };

            // copy over
            CurrentProject.LaserTimes.StableSignalTimes.Clear();
            foreach (LogBookEntry basicEntry in CurrentProject.LogBookLedger.Log)
            {
                double newTime = offsetTime(basicEntry.SampleSpan.StartTime);
                CurrentProject.LaserTimes.StableSignalTimes.Add(newTime);
            }
            CurrentProject.LaserTimes.StableSignalTimes.Sort();
            CurrentProject.LaserTimes.ManuallyEdited = true;

            UpdateLaserTimeProblemList();
            if (LockTimePeriodsToLaserTimes)
            {
                AutoTimePeriods.FindAutoTimePeriods(CurrentProject, true, true);
            }
            this.OnWasEdited();
        }

        private void toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
        {
            // Reloads the options panel on every opening, filtered to option names starting with
            // "LaserTimes", so it shows the current project's values.
            OptionsPanel.InitControl(CurrentProject, CurrentProject.Options.FilterStartsWith("LaserTimes"), null, null, null); // filter to just laser time options


            int FormWidth = Width;
            int FormHeight = Height;
            // Caps the drop-down at half the panel width and three quarters of its height, for
            // example 681 by 450 for a 1362 by 600 panel.
            System.Drawing.Size maxControlSize = new System.Drawing.Size(FormWidth / 2, (FormHeight * 3) / 4);
            OptionsPanel.AutoSize(maxControlSize);
        }
    }
}
