/*
 * Hosts two SimpleDataChart views stacked vertically and a MassList in a side panel that can be
 * collapsed. InitControl passes the profile and project on to the children and rebuilds a context
 * menu shared by both charts. From that menu a user switches the chart that opened it between raw
 * signals and a quantification setup's normalised view. Edits from any child pass through
 * OnWasEdited, which raises WasEdited or redraws this control. The layout can be saved to, and
 * restored from, a string joined with "~~~". InitControl must run before
 * SetDisplayAppearanceFromString, which reads WorkingProject.
 */
using LADRlib.Analysis;
using LADRlib.MathLib;
using LADRlib.Plotting;
using static LADRlib.Plotting.CustomFillStyles;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LorsaNor.Controls
{
    public partial class DataSplitChart : UserControl
    {

        private LADRlib.Project WorkingProject;
        private LADRlib.Profile WorkingProfile;

        /// <summary>
        /// Set only by FormSavingAndClosing and never cleared. After that, OnWasEdited, InitControl
        /// and UpdateGUI return at once.
        /// </summary>
        private bool IsFormSavingAndClosing = false;

        public event EventHandler WasEdited;      //the edited event, so it can be shared with a form if need be, see documentation
        /// <summary>
        /// If something subscribes to WasEdited, that subscriber handles the refresh. Otherwise the
        /// control calls UpdateGUI on itself.
        /// </summary>
        public void OnWasEdited()
        {
            if (IsFormSavingAndClosing) { return; }
            if (WasEdited != null)
            {
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                UpdateGUI(); //see documentation
            }
        }

        public void FormSavingAndClosing()
        {
            // The flag is set before UpdateObjects, so the OnWasEdited call there returns without
            // raising the event or updating. The children then run their own closing steps.
            IsFormSavingAndClosing = true;              //disables the updateGUI function from trying to fill controls that are either gone, in the middle or being destroyed
                                                        //Then updateobjects is fired below, which in turn fires the wasedited event
            UpdateObjects();

            simpleDataChart1.FormSavingAndClosing();    //must be here so that last second updates to the objects happening above are caught
            simpleDataChart2.FormSavingAndClosing();
            massList1.FormSavingAndClosing();
        }

        public void InitControl(LADRlib.Profile _WorkingProfile, LADRlib.Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) { return; }

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            simpleDataChart1.InitControl(WorkingProfile, WorkingProject);
            simpleDataChart2.InitControl(WorkingProfile, WorkingProject);
            massList1.InitControl(WorkingProfile, WorkingProject);

            // Clearing first stops the setup entries and the placeholder from doubling up when
            // InitControl runs again. Separators and the two fixed items stay.
            ClearContextMenuStrip();
            bool AddedOne = false;
            // Only setups with trace element quantification turned on get an entry. Its text is
            // the UniqueName, which ChooseQS_Click and the Opening handler later match.
            foreach (QuantSetup qu in WorkingProject.QuantificationSetups.QuantSetups)
            {
                if (qu.EnableTraceElementQuant)
                {
                    ToolStripMenuItem Menu = new ToolStripMenuItem(qu.UniqueName);
                    Menu.Click += new EventHandler(ChooseQS_Click);
                    contextMenuStrip1.Items.Add(Menu);
                    AddedOne = true;
                }
            }
            if (!AddedOne)
            {
                // A disabled placeholder. It is removed the next time the menu is cleared, because
                // its text is neither fixed label.
                ToolStripMenuItem NoOption = new ToolStripMenuItem("No Trace Element QS(s)");
                NoOption.Enabled = false;
                contextMenuStrip1.Items.Add(NoOption);
            }

            ApplyToBothCharts(chart => { chart.SetChartFunction(ChartFunction.BrowseSignals); chart.SetShowHighlightTimeperiods(true); });

            // The lower chart starts on the first setup's normalised data. The upper chart keeps
            // whatever display type it had.
            if (WorkingProject.QuantificationSetups.QuantSetups.Count>0)
            {
                simpleDataChart2.SetNormDataQS(WorkingProject.QuantificationSetups.QuantSetups[0].UniqueName);
                simpleDataChart2.SetChartDisplayTypeAndUpdate(ChartDataType.InternalStandardNormalisedCleanedUp);
            }

        }

        /// <summary>
        /// The mass list counts as shown when Panel2 is not collapsed. Example: upper chart raw,
        /// lower chart on setup "A", mass list visible gives "~~~A~~~True".
        /// </summary>
        public string GetDisplayAppearanceAsString()
        {
            string QS1 = "";
            if (simpleDataChart1.GetChartDisplayType()==ChartDataType.InternalStandardNormalisedCleanedUp) { QS1 = simpleDataChart1.GetNormDataQS(); }
            string QS2 = "";
            if (simpleDataChart2.GetChartDisplayType() == ChartDataType.InternalStandardNormalisedCleanedUp) { QS2 = simpleDataChart2.GetNormDataQS(); }
            string Show = (splitContainer1.Panel2Collapsed == false).ToString();

            return QS1 + "~~~" + QS2 + "~~~" + Show;
        }

        public void SetDisplayAppearanceFromString(string Settings)
        {
            // Whitespace-only, empty or badly formed strings are ignored, with no change made.
            if (string.IsNullOrEmpty(Settings) | string.IsNullOrWhiteSpace(Settings)) { return; }
            if (!Settings.Contains("~~~")) { return; }
            string[] SettingsSplits = Settings.Split(new string[] { "~~~" }, StringSplitOptions.None);
            // Exactly three fields are needed, so a setup name containing "~~~" makes the whole
            // string be ignored.
            if (SettingsSplits.Length != 3) { return; }

            //----------------Left Chart

            if (string.IsNullOrEmpty(SettingsSplits[0]))
            {
                simpleDataChart1.SetChartDisplayTypeAndUpdate(ChartDataType.RawSignal);
            }
            else
            {
                // A setup name missing from the project leaves this chart as it was. An empty
                // field switches the chart to raw signals.
                if (WorkingProject.QuantificationSetups.GetByName(SettingsSplits[0]) != null)
                {
                    simpleDataChart1.SetNormDataQS(SettingsSplits[0]);
                    simpleDataChart1.SetChartDisplayTypeAndUpdate(ChartDataType.InternalStandardNormalisedCleanedUp);
                }
            }

            //----------------Right Chart

            if (string.IsNullOrEmpty(SettingsSplits[1]))
            {
                simpleDataChart2.SetChartDisplayTypeAndUpdate(ChartDataType.RawSignal);
            }
            else
            {
                if (WorkingProject.QuantificationSetups.GetByName(SettingsSplits[1]) != null)
                {
                    simpleDataChart2.SetNormDataQS(SettingsSplits[1]);
                    simpleDataChart2.SetChartDisplayTypeAndUpdate(ChartDataType.InternalStandardNormalisedCleanedUp);
                }
            }

            //----------------Mass List

            if (!string.IsNullOrEmpty(SettingsSplits[2]))
            {
                // Only the exact text "True", as bool.ToString writes it, shows the mass list. Any
                // other non-empty text, such as "true", hides it.
                splitContainer1.Panel2Collapsed = (SettingsSplits[2]== bool.TrueString)==false;
            }
        }

        private void rawSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Finds which of the two charts the menu was opened on, since both share this menu.
            SimpleDataChart Right = GetSourceChart(sender);
            if (Right==null) { return; }
            Right.SetChartDisplayTypeAndUpdate(ChartDataType.RawSignal);
        }

        private void ClearContextMenuStrip() //the context menu strip needs to be changeable during runtime, so it's designed to remove and respond to anything 
        {                                    // that isn't a "Masses", "Raw Signals" or a horizontal line
            List<ToolStripItem> ToBeRemoved = new List<ToolStripItem>();
            foreach (ToolStripItem item in contextMenuStrip1.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem i = item as ToolStripMenuItem;
                    if (i.Text == "Masses" | i.Text == "Raw Signals") { /*do nothing*/ } else { ToBeRemoved.Add(item); }
                }
            }
            foreach (ToolStripItem item in ToBeRemoved)
            {
                contextMenuStrip1.Items.Remove(item);
            }
        }

        /// <summary>
        /// The menu is shared by both charts, so the checkmarks are worked out again on every
        /// opening from the chart that was right-clicked. "Masses" is checked when the side panel
        /// is visible. "Raw Signals" is checked when the chart shows raw data. A setup item is
        /// checked only when the chart is in normalised mode with that setup's name.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip S = sender as ContextMenuStrip;
            SimpleDataChart Chart = S.SourceControl as SimpleDataChart;

            foreach (ToolStripItem item in S.Items)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem i = item as ToolStripMenuItem;
                    i.Checked = false;
                    if (i.Text == "Masses")
                    {
                        i.Checked = !splitContainer1.Panel2Collapsed;
                    }
                    else if (i.Text=="Raw Signals" & Chart.GetChartDisplayType()== ChartDataType.RawSignal)
                    {
                        i.Checked = true;
                    }else if (Chart.GetNormDataQS()==i.Text & Chart.GetChartDisplayType()== ChartDataType.InternalStandardNormalisedCleanedUp)
                    {
                        i.Checked = true;
                    }
                }
            }
        }

        private void ChooseQS_Click(object sender, EventArgs e)
        {
            SimpleDataChart Right = GetSourceChart(sender);
            if (Right == null) { return; }

            ToolStripMenuItem i = sender as ToolStripMenuItem;
            // The item's text is the setup's UniqueName, set when InitControl built the menu.
            Right.SetNormDataQS(i.Text);
            Right.SetChartDisplayTypeAndUpdate(ChartDataType.InternalStandardNormalisedCleanedUp);
        }

        /// <summary>
        /// Goes from the clicked item to the strip that owns it, then to the control that opened
        /// it. Returns null if the owner is not a ContextMenuStrip or the source is not a chart.
        /// </summary>
        private SimpleDataChart GetSourceChart(object sender)
        {
            ToolStripItem Strip = sender as ToolStripItem;
            if (Strip!=null)
            {
                ContextMenuStrip ConStrip = Strip.Owner as ContextMenuStrip;
                if (ConStrip != null)
                {
                    return ConStrip.SourceControl as SimpleDataChart;
                }
            }
            return null;
        }

        public void UpdateGUI()  //see documentation
        {
            if (IsFormSavingAndClosing) { return; }
            // Layout runs even before the form checks, so it happens whether or not the control
            // ends up visible.
            LayoutGUI();                //updates layout based on any screen size changes etc
            if (this.FindForm() == null) { return; }
            if (this.FindForm().IsDisposed | this.FindForm().Disposing) { return; }
            // The control is hidden when there is no project, the log book is empty, or no
            // quantification setups exist. In those cases the children are not updated.
            if (WorkingProject == null) { this.Visible = false; return; }
            if (WorkingProject.LogBookLedger.Log.Count <= 0) { this.Visible = false; return; }
            if (WorkingProject.QuantificationSetups.QuantSetups.Count <= 0) { this.Visible = false; return; }
            else
            {
                this.Visible = true;
            }

            simpleDataChart1.UpdateGUI();
            simpleDataChart2.UpdateGUI();
            massList1.UpdateGUI();
        }

        private void UpdateObjects()    //see documentation
        {
            OnWasEdited();
        }


        public void LayoutGUI()
        {


        }

        public DataSplitChart()
        {
            InitializeComponent();
            // Both charts share one handler, because either chart's edit is handled the same way.
            simpleDataChart1.WasEdited += SimpleDataChart1_WasEdited;
            simpleDataChart2.WasEdited += SimpleDataChart1_WasEdited;
            massList1.WasEdited += MassList1_WasEdited;
        }

        private void SimpleDataChart1_WasEdited(object sender, SimpleDataChartWasEditedEventArgs e)
        {
            OnWasEdited();
        }

        private void MassList1_WasEdited(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        public void SetTimeRangeAndZoomRange(TimePeriod ChartSpan, TimePeriod ZoomSpan)
        {
            ApplyToBothCharts(chart => chart.SetTimeRangeAndZoomRange(ChartSpan, ZoomSpan));
        }

        public void SetTimeRange(TimePeriod Span, bool AutoZoomY)
        {
            ApplyToBothCharts(chart => chart.SetTimeRange(Span, AutoZoomY));
        }

        public void ClearHighlightTimeperiods()
        {
            ApplyToBothCharts(chart => chart.ClearHighlightTimeperiods());
        }

        public void SetHighlightTimePeriods(List<TimePeriod> NewTPs, List<Color> NewCols )
        {
            ApplyToBothCharts(chart => chart.SetHighlightTimeperiodsAsCopy(NewTPs, NewCols));
        }

        public void SetHighlightTimePeriods(List<TimePeriod> NewTPs, List<Color> NewCols, List<FillStyle> NewFills)
        {
            ApplyToBothCharts(chart => chart.SetHighlightTimeperiodsAsCopy(NewTPs, NewCols, NewFills));
        }

        public void ApplyToBothCharts(Action<SimpleDataChart> ThingToDo)
        {
            // Applied to the upper chart first, then the lower one.
            ThingToDo(simpleDataChart1);
            ThingToDo(simpleDataChart2);
        }

        private void massesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Collapsing Panel2 hides the mass list. The Opening handler shows this state as the
            // "Masses" checkmark.
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
        }
    }
}
