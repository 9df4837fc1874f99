/*
 * Shows one ratio chart for each quantified ratio of the active quantification setup, and turns
 * time-range edits made on those charts into changes to the project's analysis log. UpdateGUI
 * rebuilds the charts only when ActiveQSName differs from the name they were last built for. It
 * then refreshes each chart's markers, zoom and highlighted periods from the selected log entry.
 * Chart edits come back through SDC_HighlightTimeperiodChanged, which updates the log and then
 * raises WasEdited, or calls UpdateGUI directly when nothing is subscribed. Once
 * FormSavingAndClosing has run, the shared flag blocks any further refresh or edit notification.
 */
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Plotting;
using static LorsaNor.Helpers.GUIEvents;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.AnalysisLog {
    public partial class AnalysisLogReview_QuantRatioPanel : UserControl {
        public bool ShowAllSweeps = true;
        public event EventHandler WasEdited;

        public Project WorkingProject;
        public Profile WorkingProfile;
        /// <summary>
        /// When true and an entry is selected, the next added period joins CurrentSelectedObject
        /// instead of creating a new entry; the edit handler resets it to false after each change
        /// it applies.
        /// </summary>
        public bool AddingMultipleTimeperiods;

        /// <summary>
        /// Log entry whose integration periods every chart highlights; null means the charts show
        /// no highlights.
        /// </summary>
        public AnalysisLogEntry CurrentSelectedObject;
        public string ActiveQSName = "";
        /// <summary>
        /// Fallback zoom range, and the span used to find the sample currently being viewed.
        /// </summary>
        public TimePeriod CurrentChartSpan = new TimePeriod(0, 0);

        public List<SimpleDataChart> Charts = new List<SimpleDataChart>();
        /// <summary>
        /// Compared with ActiveQSName so that charts are rebuilt only when the setup changes, not
        /// on every refresh.
        /// </summary>
        string ChartsGeneratedForQSname = "";

        /// <summary>
        /// Set by FormSavingAndClosing and never cleared in this class, so every later refresh or
        /// notification returns early.
        /// </summary>
        bool IsFormSavingAndClosing = false;

        public AnalysisLogReview_QuantRatioPanel() {
            InitializeComponent();
        }

        /// <summary>
        /// A subscribed parent handles the refresh; with no subscriber the control refreshes
        /// itself.
        /// </summary>
        public void OnWasEdited() {
            if (IsFormSavingAndClosing) {
                return;
            }
            if (WasEdited != null) {
                WasEdited(this, new EventArgs());
            } else {
                UpdateGUI();
            }
        }

        public void FormSavingAndClosing() {
            // The flag is set before UpdateObjects, so the OnWasEdited call inside it returns at
            // once; each chart in Charts then gets its own closing call.
            IsFormSavingAndClosing = true;
            UpdateObjects();
            foreach (SimpleDataChart SDC in Charts) {
                SDC.FormSavingAndClosing();
            }
        }

        /// <summary>
        /// Only stores the references; charts are not built until UpdateGUI runs.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject) {
            if (IsFormSavingAndClosing) {
                return;
            }
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
        }

        public void UpdateGUI() {
            if (IsFormSavingAndClosing) {
                return;
            }

            LayoutGUI();

            // Stops before reading project data when the control is not on a live form, such as
            // during form teardown.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) { return; }

            // With no project the whole panel is hidden.
            if (WorkingProject == null) {
                this.Visible = false;
                return;
            } else {
                this.Visible = true;
                this.AutoScroll = true;
            }

            QuantSetup CurrentQS = WorkingProject.QuantificationSetups.GetByName(ActiveQSName);

            if (ActiveQSName != ChartsGeneratedForQSname) {
                GenerateCharts(CurrentQS);
            }
            // GenerateCharts leaves the panel empty for such a setup, so there is nothing left to
            // refresh.
            if (CurrentQS.EnableQuantRatios == false) { return; }

            List<IsotopeRatio> AllRatios = CurrentQS.RatiosToQuantify.GetAllMassRatios();
            List<TimePeriod> ValidPeriods = WorkingProject.GetAllValidDownHoleFractTimeperiods(ActiveQSName, AllRatios, QuantificationPurpose.QuantifiedRatios);

            // Only SimpleDataChart children of the panel are updated; other controls are skipped.
            foreach (Control ct in flowLayoutPanel1.Controls) {
                SimpleDataChart SDC = ct as SimpleDataChart;
                if (SDC != null) {
                    SDC.MarkerTimeperiods = WorkingProject.AnalysisLog.GetAllIntegrationperiods();
                    SDC.AllowedHighlightTimeperiods = ValidPeriods;

                    // The sample is found from CurrentChartSpan, which does not change inside the
                    // loop, so every chart gets the same zoom.
                    LogBookEntry CurrentSample = WorkingProject.LogBookLedger.GetContainingSample(CurrentChartSpan);
                    TimePeriod ValidPeriod = WorkingProject.GetValidDownHoleFractTimeperiod(CurrentSample, ActiveQSName, AllRatios, QuantificationPurpose.QuantifiedRatios);
                    // Zoom uses the sample's valid period when one exists and falls back to
                    // CurrentChartSpan otherwise.
                    if (ValidPeriod != null) {
                        SDC.SetZoomByRangeX(ValidPeriod.StartTime, ValidPeriod.EndTime, true);
                    } else {
                        SDC.SetZoomByRangeX(CurrentChartSpan.StartTime, CurrentChartSpan.EndTime, true);
                    }
                    SDC.AutoScaleY(false);
                    if (CurrentSelectedObject != null) {
                        SDC.SetHighlightTimeperiodsAsCopy(CurrentSelectedObject.IntegrationPeriods);
                    } else {
                        SDC.SetHighlightTimeperiodsAsCopy(null);
                    }
                    SDC.CurrentAnalysisLogEntry = CurrentSelectedObject;
                    SDC.UpdateGUI();
                }
            }
        }

        private void GenerateCharts(QuantSetup CurrentQS) {
            // Clearing first means a setup with quant ratios disabled ends up with no charts at
            // all.
            flowLayoutPanel1.Controls.Clear();

            if (CurrentQS.EnableQuantRatios == false) { return; }

            QuantifiedRatios TempRatios = CurrentQS.RatiosToQuantify;
            foreach (QuantifiedRatio ratio in TempRatios.Ratios) {
                SimpleDataChart SDC = new SimpleDataChart();
                Charts.Add(SDC);

                flowLayoutPanel1.Controls.Add(SDC);

                // Each chart is 50 px narrower than the control and 400 px tall.
                SDC.Size = new Size(this.Width - 50, 400);
                SDC.SetChartFunction(ChartFunction.BrowseRatios);
                SDC.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
                SDC.MassPlottingParams().ShowAllMasses();
                // Each chart shows only the result key of its own ratio.
                SDC.VisibleRatios = new List<MassRatioResultKey>() { ratio.GetRatioResultKey() };

                ConfigureChart(SDC);

                SDC.InitControl(WorkingProfile, WorkingProject);
                SDC.CurrentQS = CurrentQS;
                SDC.UseCustomAxesTitles = true;
                SDC.ChartAxisTitleY1 = ratio.MassRatio.MassRatioString;
                // Every chart shares one handler, so an edit on any chart goes through the same
                // log logic.
                SDC.HighlightTimeperiodChanged += new LorsaNor.Helpers.GUIEvents.HighlightTimeperiodChangedEventHandler(SDC_HighlightTimeperiodChanged);
            }

            // Undocking lets the panel grow taller than the control so AutoScroll can scroll it;
            // the height allows 420 px per ratio, so 3 ratios give 1260 px.
            flowLayoutPanel1.Dock = DockStyle.None;
            flowLayoutPanel1.Size = new Size(this.Width - 45, CurrentQS.RatiosToQuantify.Ratios.Count * 420);

            ChartsGeneratedForQSname = ActiveQSName;
        }

        private void ConfigureChart(SimpleDataChart SDC) {
            // Selection is by x-range only and a selection becomes a new highlight period; new
            // periods may overlap, edited ones may not, and zooming is off.
            SDC.SelectionType = ChartSelectionType.OnlyX;
            SDC.SetShowHighlightTimeperiods(true);
            SDC.CanEditHighlightTimeperiods = true;
            SDC.AddSelectionAsNewHighlightTimeperiods = true;
            SDC.AllowNewHighlightTimeperiodsToOverlap = true;
            SDC.AllowEditedHighlightTimeperiodsToOverlap = false;
            SDC.SetShowGrid(true);
            SDC.SetShowScale(true);
            SDC.SetChartYAxisType(ChartAxisType.Linear);
            SDC.AllowZoom = false;
            SDC.SetDrawingQuality(SmoothingMode.HighQuality);
        }

        private void SDC_HighlightTimeperiodChanged(object sender, HighlightTimeperiodChangedEventArgs e) {
            // Add and edit use the new period to find the sample, delete uses the old one; periods
            // outside any sample, or inside a calibration standard, are ignored and neither reset
            // AddingMultipleTimeperiods nor raise WasEdited.
            TimePeriod TargetTimePeriod = null;
            switch (e.Action) {
                case TimeperiodAction.Adding:
                case TimeperiodAction.Editing:
                    TargetTimePeriod = e.NewTimeperiodValue;
                    break;
                case TimeperiodAction.Deleting:
                    TargetTimePeriod = e.OldTimeperiodValue;
                    break;
            }

            LogBookEntry targetEntry = WorkingProject.LogBookLedger.GetContainingSample(TargetTimePeriod);
            if (targetEntry == null) { return; }
            if (targetEntry.LogBookEntryType.IsA(SampleType.CalibrationStandard)) {
                return;
            }

            switch (e.Action) {
                case TimeperiodAction.Adding:
                    if (AddingMultipleTimeperiods == true && CurrentSelectedObject != null) {
                        WorkingProject.ANLYS_AddIntegrationPeriodToAnalysisLogEntry(CurrentSelectedObject, e.NewTimeperiodValue, false);
                    } else {
                        // The out parameter replaces CurrentSelectedObject with the new entry,
                        // which is then tagged with the active setup name.
                        WorkingProject.ANLYS_CreateNewAnalysisLogEntry(e.NewTimeperiodValue, out CurrentSelectedObject, false);
                        CurrentSelectedObject.QuantSetupName = ActiveQSName;
                    }
                    // Re-sorting after adds and edits keeps the analysis list ordered after its
                    // timing changes.
                    WorkingProject.AnalysisLog.AnalysisList.Sort();
                    break;
                case TimeperiodAction.Deleting:
                    // Edits and deletes act only on a selected entry; without one they just reach
                    // the refresh below.
                    if (CurrentSelectedObject != null) {
                        WorkingProject.ANLYS_RemoveAnalysisLogIntegrationPeriod(CurrentSelectedObject, e.OldTimeperiodValue, false);
                        // If the entry holds one period or none after the removal call, the
                        // selection moves to the first log entry of the same sample, or stays null
                        // when that sample has none.
                        if (CurrentSelectedObject.IntegrationPeriods.Count <= 1) {
                            CurrentSelectedObject = null;
                            LogBookEntry Entry = WorkingProject.LogBookLedger.GetContainingSample(e.OldTimeperiodValue);
                            List<AnalysisLogEntry> TEsForSample = WorkingProject.AnalysisLog.GetFromSample(Entry);
                            if (TEsForSample.Count > 0) { CurrentSelectedObject = TEsForSample[0]; }
                        }
                    }
                    break;
                case TimeperiodAction.Editing:
                    if (CurrentSelectedObject != null) {
                        WorkingProject.ANLYS_UpdateAnalysisLogEntryIntegrationTimeperiod(CurrentSelectedObject, e.OldTimeperiodValue, e.NewTimeperiodValue);
                        WorkingProject.AnalysisLog.AnalysisList.Sort();
                    }
                    break;
            }
            // Reset after each applied change, so multi-period mode covers only one addition.
            AddingMultipleTimeperiods = false;
            this.OnWasEdited();
        }

        /// <summary>
        /// Forwards to OnWasEdited, which returns at once when called from FormSavingAndClosing.
        /// </summary>
        private void UpdateObjects() {
            this.OnWasEdited();
        }

        public void LayoutGUI() {
        }

    }
}
