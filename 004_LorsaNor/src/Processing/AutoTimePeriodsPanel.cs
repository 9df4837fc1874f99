/*
 * Shows the project's log-book entries as a paged, square grid of signal charts. Each chart is
 * zoomed to one entry's sample span, with the background and integration periods that overlap it
 * highlighted. Two public fields, NumberOfPlotsIndex and CurrentPageOffset, hold the paging state.
 * Every toolbar handler changes them and then calls UpdateGUI, which clamps them and rebuilds the
 * whole grid. InitControl must supply a project first; until then the panel hides its controls.
 * The split button and its menu start automatic time-period detection through the host form, and
 * the settings drop-down hosts an options panel.
 */
using LADRlib.MathLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor.Processing
{
    public partial class AutoTimePeriodsPanel : UserControl
    {
        /// <summary>
        /// Set only by InitControl; while null, UpdateGUI hides every child control.
        /// </summary>
        private LADRlib.Project CurrentProject;
        private LADRlib.Profile CurrentProfile;

        /// <summary>
        /// Created once in the constructor and hosted inside the settings drop-down, so the same
        /// instance is re-initialised each time the drop-down opens.
        /// </summary>
        public LorsaNor.SettingsAndOptions.ModularOptionsPanel OptionsPanel;

        public AutoTimePeriodsPanel()
        {
            InitializeComponent();

            // The loop fills the list with squares, 1, 4, 9 up to 64, so every grid size has equal
            // columns and rows.
            NumbersOfPlots.Clear();
            for (int pow = 1; pow <= 8; pow++)
            {
                NumbersOfPlots.Add((int)Math.Pow(pow, 2));
            }

            //create our options panel...
            this.OptionsPanel = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            //show the options panel in the settings drop down...
            this.tsbAutoTimePeriodsSettings.DropDownItems.Add(new ToolStripControlHost(this.OptionsPanel));
        }

        /// <summary>
        /// Stores the profile and project and redraws at once; both are passed on to every chart
        /// the grid creates.
        /// </summary>
        public void InitControl(LADRlib.Profile _CurrentProfile, LADRlib.Project _CurrentProject)
        {
            this.CurrentProfile = _CurrentProfile;
            this.CurrentProject = _CurrentProject;
            this.UpdateGUI();
        }

        public void UpdateGUI()
        {
            if (this.CurrentProject == null)
            {
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Visible = false;
                }
                return;
            }
            foreach (Control ctrl in this.Controls)
            {
                ctrl.Visible = true;
            }

            // With no entries there is nothing to page through, so the toolbar is disabled and a
            // single message label replaces the grid.
            if (CurrentProject.LogBookLedger.Log.Count <= 0)
            {
                toolStrip1.Enabled = false;
                tableLayoutPanel1.Controls.Clear();
                tableLayoutPanel1.ColumnCount = 1;
                tableLayoutPanel1.RowCount = 1;
                Label lbl = new Label();
                lbl.Text = "Empty log book. Set up log book before using this form.";
                tableLayoutPanel1.Controls.Add(lbl);
                return;  //early out if the log book is empty
            }
            else toolStrip1.Enabled = true;
            
            //make sure things have sanitary values...
            if (NumberOfPlotsIndex < 0) NumberOfPlotsIndex = 0;
            // Clamps the public index, since outside code can set it to any value.
            if (NumberOfPlotsIndex > NumbersOfPlots.Count - 1) NumberOfPlotsIndex = NumbersOfPlots.Count - 1;
            //enable/disable some stuff if we're hitting the bounds...
            this.tsbFewerPlots.Enabled = (NumberOfPlotsIndex > 0);
            this.tsbMorePlots.Enabled = (NumberOfPlotsIndex < NumbersOfPlots.Count - 1);

            if (CurrentPageOffset < 0) CurrentPageOffset = 0;
            // The offset is the log index of the first entry on the page, not a page number, so it
            // is clamped to a valid entry index.
            if (CurrentPageOffset > CurrentProject.LogBookLedger.Log.Count - 1) CurrentPageOffset = CurrentProject.LogBookLedger.Log.Count - 1;

            this.tsbPageNumber.Text = "Page: " + GetCurrentPageNum().ToString() + " / " + GetTotalNumPages().ToString();

            int PlotsOnLastPage = GetPlotsOnLastPage();

            this.tsbFirstPage.Enabled = (CurrentPageOffset > 0);
            this.tsbPrevpage.Enabled = (CurrentPageOffset > 0);
            // Next and Last stay enabled until the offset reaches the last page's start. For
            // example, with 10 entries at 4 per page the last page holds 2, so they are enabled
            // while the offset is below 7 (offsets 0 and 4) and disabled at 8.
            this.tsbNextPage.Enabled = (CurrentPageOffset < this.CurrentProject.LogBookLedger.Log.Count - PlotsOnLastPage - 1);
            this.tsbLastPage.Enabled = (CurrentPageOffset < this.CurrentProject.LogBookLedger.Log.Count - PlotsOnLastPage - 1);

            // Controls.Clear only removes the charts and does not dispose them, so each old chart
            // is disposed first, from the end so the indices stay valid.
            for (int ctrlIdx = tableLayoutPanel1.Controls.Count - 1; ctrlIdx >= 0; ctrlIdx--)
            {
                tableLayoutPanel1.Controls[ctrlIdx].Dispose();
            }
            tableLayoutPanel1.Controls.Clear();
            tableLayoutPanel1.ColumnCount = GetColsPerPage();
            tableLayoutPanel1.RowCount = GetRowsPerPage();
            tableLayoutPanel1.ColumnStyles.Clear();
            tableLayoutPanel1.RowStyles.Clear();
            // Splits the panel evenly, for example 3 columns get about 33.3 percent each.
            float widthPercent = 100f / tableLayoutPanel1.ColumnCount, heightPercent = 100f / tableLayoutPanel1.RowCount;
            for (int colIdx = 0; colIdx < tableLayoutPanel1.ColumnCount; colIdx++)
            {
                tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, widthPercent));
            }
            for (int rowIdx = 0; rowIdx < tableLayoutPanel1.RowCount; rowIdx++)
            {
                tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, heightPercent));
            }
            //calculate the log book entry indices we will show on this page...
            int low, high;
            low = CurrentPageOffset;
            // With 4 plots per page and offset 8, the page covers entries 8 to 11.
            high = CurrentPageOffset + GetPlotsPerPage() - 1;
            // Fetched once for the page and tested against each entry below.
            var atdPeriods = CurrentProject.AnalysisLog.GetAllIntegrationperiods();
            //loop through the log...
            for (int idx = low; idx <= high; idx++)
            {
                // The last page may be partly filled, for example only entries 8 and 9 of 10.
                if (idx > CurrentProject.LogBookLedger.Log.Count - 1) break;
                
                LADRlib.LogBook.LogBookEntry entry = CurrentProject.LogBookLedger.Log[idx];
                //add a chart for that entry...
                SimpleDataChart chart = new SimpleDataChart();
                chart.Size = new System.Drawing.Size(200, 200);

                // Dock Fill lets the chart take its whole table cell, so the fixed size only
                // applies until it is laid out.
                chart.Dock = DockStyle.Fill;
                chart.InitControl(this.CurrentProfile, this.CurrentProject);
                chart.SetChartDisplayType(ChartDataType.RawSignal);
                chart.SetChartFunction(ChartFunction.BrowseSignals);

                chart.UseStandalonePlottingParams = true;
                chart.MassPlottingParams().ShowAllMasses();

                if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    chart.SetShowLaserTimes(true);
                    chart.SetShowSumData(true);
                }
                chart.SetShowSampleTitles(true);
                // The x range is set to this entry's span before y is auto-scaled, so y fits only
                // the data shown.
                chart.SetZoomByRangeX(entry.SampleSpan.StartTime, entry.SampleSpan.EndTime, true);
                chart.AutoScaleY(false);
                // Only the background and integration periods that intersect this entry's span are
                // collected, and they are drawn light blue and cannot be edited.
                List<TimePeriod> highlightTimeperiods = new List<TimePeriod>();
                foreach(var bg in CurrentProject.Backgrounds.WorkingTimeSpans)
                {
                    if (bg.Intersects(entry.SampleSpan)) highlightTimeperiods.Add(bg);
                }
                foreach(var atd in atdPeriods)
                {
                    if (atd.Intersects(entry.SampleSpan)) highlightTimeperiods.Add(atd);
                }

                chart.SetHighlightTimeperiodsAsCopy(highlightTimeperiods);
                chart.SetShowHighlightTimeperiods(true);
                chart.SetHighlightTimeperiodColour(Color.LightBlue);
                chart.CanEditHighlightTimeperiods = false;
                tableLayoutPanel1.Controls.Add(chart);

                chart.UpdateGUI();
            }
        }

        /// <summary>
        /// Filled by the constructor; the default index 1 selects 4 plots, a 2 by 2 grid.
        /// </summary>
        private List<int> NumbersOfPlots = new List<int>();
        public int NumberOfPlotsIndex = 1;
        public int CurrentPageOffset = 0;

        private int GetCurrentPageNum()
        {
            // Floor division means an offset that is not a multiple of the page size still maps to
            // a page. For example, offset 6 at 4 per page reads as page 2.
            return ((int)Math.Floor((float)CurrentPageOffset / (float)GetPlotsPerPage())) + 1;
        }

        private int GetTotalNumPages()
        {
            // Ceiling counts a partial last page, so 10 entries at 4 per page give 3 pages.
            return (int)Math.Ceiling((float)CurrentProject.LogBookLedger.Log.Count / (float)GetPlotsPerPage());
        }

        private int GetPlotsOnLastPage()
        {
            // A full page when the count divides evenly, for example 4 for 8 entries at 4 per
            // page. With 10 entries at 4 per page it is 2.
            int Remainder = CurrentProject.LogBookLedger.Log.Count % GetPlotsPerPage();
            return Remainder == 0 ? GetPlotsPerPage() : Remainder;
        }

        private int GetPlotsPerPage()
        {
            // Clamps again because this helper can run before UpdateGUI has clamped the index.
            if (NumberOfPlotsIndex < 0) NumberOfPlotsIndex = 0;
            if (NumberOfPlotsIndex > NumbersOfPlots.Count - 1) NumberOfPlotsIndex = NumbersOfPlots.Count - 1;
            return NumbersOfPlots[NumberOfPlotsIndex];
        }

        private int GetColsPerPage()
        {
            int NumToPlotPerPage = GetPlotsPerPage();
            if (NumToPlotPerPage <= 1) return 1;
            // Sizes are perfect squares, so the truncated root is exact, for example 9 plots give
            // 3 columns.
            return (int)Math.Sqrt(NumToPlotPerPage);
        }

        private int GetRowsPerPage()
        {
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
            // After the page size changes the offset may not be a multiple of the new size, so
            // subtracting can go below zero; UpdateGUI then clamps it to 0.
            if (CurrentPageOffset > 0) CurrentPageOffset -= GetPlotsPerPage();
            UpdateGUI();
        }

        private void tsbNextPage_Click(object sender, EventArgs e)
        {
            int PlotsOnLastPage = GetPlotsOnLastPage();

            // With 10 entries at 4 per page the offset advances only while below 8, so it stops at
            // 8, the last page's start.
            if (CurrentPageOffset < this.CurrentProject.LogBookLedger.Log.Count - PlotsOnLastPage) CurrentPageOffset += GetPlotsPerPage();
            UpdateGUI();
        }

        private void tsbLastPage_Click(object sender, EventArgs e)
        {
            int PlotsOnLastPage = GetPlotsOnLastPage();
            // Jumps to the start of the last page, which is 8 for 10 entries at 4 per page, or 4
            // for 8 entries.
            CurrentPageOffset = this.CurrentProject.LogBookLedger.Log.Count - PlotsOnLastPage;
            UpdateGUI();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The main button runs detection for both backgrounds and samples, and the two menu
            // items run only one of them.
            AutomaticTimeperiodsAsync(true, true);
        }

        private void backgroundsOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutomaticTimeperiodsAsync(true, false);
        }

        private void analysisEntriesOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AutomaticTimeperiodsAsync(false, true);
        }

        /// <summary>
        /// The hosting form must be a LorsaNorForm, or the cast throws. The detection runs
        /// through that form's GenericAsync.
        /// </summary>
        private void AutomaticTimeperiodsAsync(bool Backgrounds, bool Samples)
        {
            ((LorsaNorForm)this.FindForm()).GenericAsync("automatic time periods", delegate ()
            {
                // The flags pass straight through to the detector, and the project is read when
                // the delegate runs.
                LADRlib.Processing.AutoTimePeriods.AutoTimePeriods.FindAutoTimePeriods(this.CurrentProject, Backgrounds, Samples);
            });
        }

        private void tsbAutoTimePeriodsSettings_DropDownOpening(object sender, EventArgs e)
        {
            // Each time the drop-down opens, the panel is reloaded with only the options whose
            // names start with the auto-time-periods prefix, then sized to half this panel's width
            // and three quarters of its height.
            this.OptionsPanel.InitControl(CurrentProject, CurrentProject.Options.FilterStartsWith("AutoTimePeriods"), null, null, null);
            Size size = new Size(this.Width / 2, this.Height * 3 / 4);
            this.OptionsPanel.AutoSize(size);
        }
    }
}
