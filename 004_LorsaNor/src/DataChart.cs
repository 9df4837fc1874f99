/*
 * Hosts the chart view. A SimpleDataChart fills the top-left panel, a scaler strip sits to its
 * right, a slider panel lies below, and a mass list occupies a collapsible right-hand panel.
 * InitControl must run before the menus or save commands are used, because it supplies the project
 * that the drop-down builders and save helpers read. Each time the context menu opens, its check
 * marks are rebuilt from the chart's getters, and each click pushes new state back through the
 * chart's setters. Edits reported by the chart are passed up to the host through WasEdited, while
 * mass list edits only redraw the chart.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LorsaNor.Helpers;

namespace LorsaNor
{
    public partial class DataChart : UserControl
    {
        /// <summary>
        /// Set only by InitControl and null until then; the QS drop-down builders and the save
        /// methods dereference it.
        /// </summary>
        private LADRlib.Project WorkingProject;

        /// <summary>
        /// Raised when the inner chart reports an edit, so a host can refresh itself and any
        /// related views.
        /// </summary>
        public event EventHandler WasEdited;

        /// <summary>
        /// With no subscribers this control refreshes its own chart and mass list; with subscribers
        /// it does no refresh itself and leaves that to them.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited == null)
            {
                UpdateGUI();
            }
            else
            {
                WasEdited(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subscriptions follow InitializeComponent because that is where massList1 and
        /// simpleDataChart are created.
        /// </summary>
        public DataChart()
        {
            InitializeComponent();

            massList1.WasEdited += MassList1_WasEdited;
            simpleDataChart.WasEdited += SimpleDataChart_WasEdited;
        }

        /// <summary>
        /// Chart edits are passed upward rather than handled here.
        /// </summary>
        private void SimpleDataChart_WasEdited(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        /// <summary>
        /// A mass list edit only redraws the chart and is not raised through WasEdited.
        /// </summary>
        private void MassList1_WasEdited(object sender, EventArgs e)
        {
            simpleDataChart.UpdateGUI();
        }

        /// <summary>
        /// The project is stored first because the slider and scaler receive WorkingProject. Both
        /// are given the same simpleDataChart instance, so they act on the chart shown here. Only
        /// the chart and the mass list receive the profile.
        /// </summary>
        public void InitControl(LADRlib.Profile _ChartProfile, LADRlib.Project _ChartProject)
        {
            WorkingProject = _ChartProject;
            simpleDataChart.InitControl(_ChartProfile, _ChartProject);
            massList1.InitControl(_ChartProfile, _ChartProject);
            dataChartSlider1.SetParentChart(simpleDataChart, WorkingProject);
            dataChartScaler1.InitControl(simpleDataChart, WorkingProject);
        }

        /// <summary>
        /// Refreshes the chart and the mass list only; the slider and scaler are not touched here.
        /// </summary>
        public void UpdateGUI()
        {
            simpleDataChart.UpdateGUI();
            massList1.UpdateGUI();
        }

        /// <summary>
        /// AutoZoomY is passed straight to the chart, which decides whether the Y range is refitted
        /// to the new time span.
        /// </summary>
        public void SetTimeRange(LADRlib.MathLib.TimePeriod Span, bool AutoZoomY)
        {
            simpleDataChart.SetTimeRange(Span, AutoZoomY);
        }

        public void AutoScaleBounds()
        {
            simpleDataChart.AutoScaleBounds();
        }

        /// <summary>
        /// simpleDataChart is not docked, so it is sized by hand to fill Panel1, leaving the
        /// scaler's width free on the right. Example: with Panel1 at 650x350 and the scaler 25
        /// wide, the chart is placed at (0,0) with size 625x350.
        /// </summary>
        private void LayoutGUI()
        {
            Rectangle mainBounds = new Rectangle(0, 0, splitContainer2.Panel1.Width - dataChartScaler1.Width,
                                                 splitContainer2.Panel1.Height);
            simpleDataChart.Location = mainBounds.Location;
            simpleDataChart.Size = mainBounds.Size;

            // Also makes sure the top panel is shown whenever a layout pass runs.
            splitContainer2.Panel1Collapsed = false;
        }

        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartYAxisTypeAndUpdate(ChartAxisType.Linear);
        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartYAxisTypeAndUpdate(ChartAxisType.Log);
        }

        /// <summary>
        /// Shows or hides the mass list panel; the Opening handler reads Panel2Collapsed back to
        /// set this item's check mark.
        /// </summary>
        private void selectMassesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
        }

        /// <summary>
        /// Each toggle reads the current flag from the chart and writes its inverse.
        /// </summary>
        private void gridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowGridAndUpdate(!simpleDataChart.GetShowGrid());
        }

        private void scaleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowScaleAndUpdate(!simpleDataChart.GetShowScale());
        }

        private void cursorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowCursorAndUpdate(!simpleDataChart.GetShowCursor());
        }

        /// <summary>
        /// Check marks are recomputed on every opening, so they reflect any state changed elsewhere
        /// since the last opening. The DEVEL View submenu is visible only when DEVELOPMENT_VERSION
        /// is true. Two items share the RawSignal check and two share
        /// InternalStandardNormalisedCleanedUp, because each appears in both View menus. Exactly
        /// one pass-count item is checked when the count is from 1 to 5, and none is checked
        /// otherwise.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            linearToolStripMenuItem.Checked = (simpleDataChart.GetChartYAxisType() == ChartAxisType.Linear);
            logToolStripMenuItem.Checked = (simpleDataChart.GetChartYAxisType() == ChartAxisType.Log);

            gridToolStripMenuItem.Checked = simpleDataChart.GetShowGrid();
            scaleToolStripMenuItem1.Checked = simpleDataChart.GetShowScale();
            pointMarkersToolStripMenuItem.Checked = simpleDataChart.GetShowPointMarkers();
            legendToolStripMenuItem.Checked = simpleDataChart.GetShowLegend();
            ancillaryDataToolStripMenuItem.Checked = simpleDataChart.GetShowAncillaryChart();

            toolStripMenuItem7.Checked = simpleDataChart.GetChartDisplayType() == ChartDataType.RawSignal;
            toolStripMenuItem11.Checked = simpleDataChart.GetChartDisplayType() == ChartDataType.InternalStandardNormalisedCleanedUp;

            laserTimesToolStripMenuItem.Checked = simpleDataChart.GetShowLaserTimes();
            downHoleWindowToolStripMenuItem.Checked = simpleDataChart.GetShowDownHoleWindow();
            sumDataToolStripMenuItem.Checked = simpleDataChart.GetShowSumData();

            viewToolStripMenuItem.Visible = LADRlib.LADRlibSystem.DEVELOPMENT_VERSION;
            rawSignalsToolStripMenuItem.Checked = (simpleDataChart.GetChartDisplayType() == ChartDataType.RawSignal);
            tsbGBSubAndISNorm.Checked = (simpleDataChart.GetChartDisplayType() == ChartDataType.InternalStandardNormalised);
            backgroundSubtractedSignalsToolStripMenuItem.Checked = (simpleDataChart.GetChartDisplayType() == ChartDataType.BackgroundSubtractedSignal);
            cleanedUpRawSignalToolStripMenuItem.Checked = (simpleDataChart.GetChartDisplayType() == ChartDataType.CleanedUpRawSignal);
            tsbISNormAndCleanedUp.Checked = (simpleDataChart.GetChartDisplayType() == ChartDataType.InternalStandardNormalisedCleanedUp);
            toolStripMenuItem2.Checked = (simpleDataChart.GetCleanedUpDataNumPasses() == 1);
            toolStripMenuItem3.Checked = (simpleDataChart.GetCleanedUpDataNumPasses() == 2);
            toolStripMenuItem4.Checked = (simpleDataChart.GetCleanedUpDataNumPasses() == 3);
            toolStripMenuItem5.Checked = (simpleDataChart.GetCleanedUpDataNumPasses() == 4);
            toolStripMenuItem6.Checked = (simpleDataChart.GetCleanedUpDataNumPasses() == 5);

            cursorToolStripMenuItem.Checked = simpleDataChart.GetShowCursor();
            selectMassesToolStripMenuItem.Checked = !splitContainer1.Panel2Collapsed;
        }

        /// <summary>
        /// Wired to both Raw Signals items. The chart function is set before the display type, and
        /// the scaler is refreshed last so it reflects the new display.
        /// </summary>
        private void rawSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.RawSignal);
            dataChartScaler1.UpdateGUI();
        }

        private void backgroundSubtractedSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.BackgroundSubtractedSignal);
            dataChartScaler1.UpdateGUI();
        }

        /// <summary>
        /// Sets the normalised display without choosing a QS, so the chart keeps whatever norm QS
        /// it already holds; the scaler is not refreshed here.
        /// </summary>
        private void GBSubAndNormalisedToInternalStandardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.InternalStandardNormalised);
        }

        /// <summary>
        /// Every resize of the top panel re-fits the chart beside the scaler.
        /// </summary>
        private void splitContainer2_Panel1_SizeChanged(object sender, EventArgs e)
        {
            LayoutGUI();
        }

        /// <summary>
        /// Shows or hides the slider panel, then re-fits the chart to the resized top panel.
        /// </summary>
        private void btnToggleOverview1_Click(object sender, EventArgs e)
        {
            splitContainer2.Panel2Collapsed = !splitContainer2.Panel2Collapsed;
            LayoutGUI();
        }

        /// <summary>
        /// The four QS submenus are cleared first so items do not build up across openings. Each QS
        /// with trace element quant enabled gets one item per submenu, labelled with its UniqueName
        /// and checked if it matches the chart's current norm QS. The click handlers later read
        /// that label back as the QS name.
        /// </summary>
        private void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            cleanedUpRawSignalToolStripMenuItem.DropDownItems.Clear();
            tsbGBSubAndISNorm.DropDownItems.Clear();
            tsbISNormAndCleanedUp.DropDownItems.Clear();
            GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem.DropDownItems.Clear();

            bool HasTE = false;
            foreach (LADRlib.Analysis.QuantSetup QS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                if (QS.EnableTraceElementQuant == true)
                {
                    HasTE = true;
                    ToolStripMenuItem item = new ToolStripMenuItem(QS.UniqueName);
                    if (simpleDataChart.GetNormDataQS() == QS.UniqueName)
                    {
                        item.Checked = true;
                    }
                    item.Click += ShowCleanedUpRaw_ByQS;
                    cleanedUpRawSignalToolStripMenuItem.DropDownItems.Add(item);

                    item = new ToolStripMenuItem(QS.UniqueName);
                    if (simpleDataChart.GetNormDataQS() == QS.UniqueName)
                    {
                        item.Checked = true;
                    }
                    item.Click += ShowGBSubISNorm_ByQS;
                    tsbGBSubAndISNorm.DropDownItems.Add(item);

                    item = new ToolStripMenuItem(QS.UniqueName);
                    if (simpleDataChart.GetNormDataQS() == QS.UniqueName)
                    {
                        item.Checked = true;
                    }
                    item.Click += ShowISNormCleanedUp_ByQS;
                    tsbISNormAndCleanedUp.DropDownItems.Add(item);

                    item = new ToolStripMenuItem(QS.UniqueName);
                    if (simpleDataChart.GetNormDataQS() == QS.UniqueName)
                    {
                        item.Checked = true;
                    }
                    item.Click += ShowISNormDownHoleCorrected_ByQS;
                    GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem.DropDownItems.Add(item);
                }
            }
            // With no qualifying QS, each submenu gets a single disabled placeholder, so it opens
            // non-empty and cannot trigger a handler.
            if (HasTE == false)
            {
                ToolStripMenuItem[] menus = { cleanedUpRawSignalToolStripMenuItem, tsbGBSubAndISNorm,
                                              tsbISNormAndCleanedUp, GBSubISNormAndDownHoleCorrectedFromQSToolStripMenuItem };
                foreach (ToolStripMenuItem menu in menus)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem("No Trace Element QSs");
                    item.Enabled = false;
                    menu.DropDownItems.Add(item);
                }
            }
        }

        /// <summary>
        /// item.Text is the QS UniqueName set by the drop-down builder. The norm QS is set before
        /// the display type so the chart draws with the chosen QS, and the scaler is refreshed
        /// afterwards.
        /// </summary>
        private void ShowCleanedUpRaw_ByQS(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            simpleDataChart.SetNormDataQS(item.Text);
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.CleanedUpRawSignal);
            dataChartScaler1.UpdateGUI();
        }

        /// <summary>
        /// Same sequence as ShowCleanedUpRaw_ByQS, but for the background-subtracted, IS-normalised
        /// display.
        /// </summary>
        private void ShowGBSubISNorm_ByQS(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            simpleDataChart.SetNormDataQS(item.Text);
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.InternalStandardNormalised);
            dataChartScaler1.UpdateGUI();
        }

        /// <summary>
        /// Also used by the single QS submenu in the non-DEVEL View menu.
        /// </summary>
        private void ShowISNormCleanedUp_ByQS(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            simpleDataChart.SetNormDataQS(item.Text);
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.InternalStandardNormalisedCleanedUp);
            dataChartScaler1.UpdateGUI();
        }

        /// <summary>
        /// Same sequence, selecting the down-hole corrected display for the chosen QS.
        /// </summary>
        private void ShowISNormDownHoleCorrected_ByQS(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            simpleDataChart.SetNormDataQS(item.Text);
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.InternalStandardNormalisedDownHoleCorrected);
            dataChartScaler1.UpdateGUI();
        }

        private void pointMarkersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowPointMarkersAndUpdate(!simpleDataChart.GetShowPointMarkers());
        }

        /// <summary>
        /// The pass-count items map to counts 1 to 5 in order (toolStripMenuItem2 is 1,
        /// toolStripMenuItem6 is 5), matching the checks in the Opening handler.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetCleanedUpDataNumPassesAndUpdate(1);
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetCleanedUpDataNumPassesAndUpdate(2);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetCleanedUpDataNumPassesAndUpdate(3);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetCleanedUpDataNumPassesAndUpdate(4);
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetCleanedUpDataNumPassesAndUpdate(5);
        }

        /// <summary>
        /// Leaves the norm QS as last set, so the cleaned-up signal uses whichever QS was chosen
        /// before.
        /// </summary>
        private void cleanedUpRawSignalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartFunction(ChartFunction.BrowseSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.CleanedUpRawSignal);
        }

        /// <summary>
        /// The non-DEVEL View menu has only one QS submenu. It is rebuilt on each opening in the
        /// same way and gets a disabled placeholder when no QS has trace element quant enabled.
        /// </summary>
        private void toolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
            toolStripMenuItem11.DropDownItems.Clear();

            bool HasTE = false;
            foreach (LADRlib.Analysis.QuantSetup QS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                if (QS.EnableTraceElementQuant == true)
                {
                    HasTE = true;

                    ToolStripMenuItem item = new ToolStripMenuItem(QS.UniqueName);
                    if (simpleDataChart.GetNormDataQS() == QS.UniqueName)
                    {
                        item.Checked = true;
                    }
                    item.Click += ShowISNormCleanedUp_ByQS;
                    toolStripMenuItem11.DropDownItems.Add(item);
                }
            }
            if (HasTE == false)
            {
                ToolStripMenuItem item = new ToolStripMenuItem("No Trace Element QSs");
                item.Enabled = false;
                toolStripMenuItem11.DropDownItems.Add(item);
            }
        }

        private void laserTimesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowLaserTimesAndUpdate(!simpleDataChart.GetShowLaserTimes());
        }

        private void sumDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowSumDataAndUpdate(!simpleDataChart.GetShowSumData());
        }

        /// <summary>
        /// Nothing is saved if the dialog is cancelled; the saved file uses the .emf extension set
        /// on saveFileDialog2.
        /// </summary>
        public void SaveAsVector()
        {
            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
            {
                GUIHelpers.SaveChartToVector(WorkingProject, simpleDataChart, saveFileDialog2.FileName);
            }
        }

        /// <summary>
        /// UpScale is the size multiplier passed to the bitmap helper; the menu passes 1, 2 or 3.
        /// Cancelling the dialog saves nothing.
        /// </summary>
        public void SaveAsBitmap(double UpScale)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                SaveBitmap(saveFileDialog1.FileName, UpScale);
            }
        }

        /// <summary>
        /// Saves without showing a dialog, so callers can write to a path they already hold.
        /// </summary>
        public void SaveBitmap(string Filename, double UpScale)
        {
            GUIHelpers.SaveChartToBitmap(WorkingProject, simpleDataChart, Filename, UpScale);
        }

        private void screenResolutionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsBitmap(1);
        }

        private void x2LargerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsBitmap(2);
        }

        private void x3LargerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsBitmap(3);
        }

        private void legendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowLegendAndUpdate(!simpleDataChart.GetShowLegend());
        }

        /// <summary>
        /// Uses the overlaid browsing function with raw signals, unlike the plain Raw Signals item,
        /// which uses BrowseSignals.
        /// </summary>
        private void stackedRawSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetChartFunction(ChartFunction.BrowseOverlaidSignals);
            simpleDataChart.SetChartDisplayTypeAndUpdate(LorsaNor.ChartDataType.RawSignal);
            dataChartScaler1.UpdateGUI();
        }

        private void ancillaryDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowAncillaryChartAndUpdate(!simpleDataChart.GetShowAncillaryChart());
        }

        private void vectorFormatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsVector();
        }

        /// <summary>
        /// Flips down-hole window visibility; the Opening handler reads it back for the check mark.
        /// </summary>
        private void downHoleWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            simpleDataChart.SetShowDownHoleWindow(!simpleDataChart.GetShowDownHoleWindow());
        }
    }
}
