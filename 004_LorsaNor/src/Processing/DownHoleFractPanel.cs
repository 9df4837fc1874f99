/*
 * Shows the project's down-hole fractionation models as charts for the quantification setup picked
 * in the chooser at the top, with one flow panel each for trace elements, U-Pb dating and
 * quantified ratios. InitControl stores the project and fills all three panels through
 * ShowAllModels. Clicking a chart calls SelectModelTraces, which replaces that panel's contents
 * with a drift chart and one chart per calibration group of the clicked model. Toolbar buttons
 * flip view flags kept in fields and call UpdateGUI, which pushes those flags, sizes and margins
 * into every chart and refreshes the tab states and validation icons. Chart sizes are a base size
 * times the monitor's DPI factor and a user zoom factor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LADRlib.Misc;
using LADRlib.Processing.DownHoleFract;
using LADRlib.MathLib;

using LorsaNor.Helpers;

namespace LorsaNor.Processing
{
    public partial class DownHoleFractPanel : UserControl
    {
        /// <summary>
        /// Null until InitControl; ShowAllModels and SelectModelTraces return early while it is
        /// null.
        /// </summary>
        LADRlib.Project WorkingProject;

        /// <summary>
        /// True while a single model's split charts are shown instead of the overview; UpdateGUI
        /// uses it to enable Show All and to show the Interpolate button.
        /// </summary>
        bool ShowingSelectedModel = false;
        /// <summary>
        /// The model whose split charts are shown; its TotalFit is handed to every split chart as
        /// the external total fit. Null in the overview.
        /// </summary>
        DownHoleFractModel CurrentlySelectedModel;
        bool ShowingCorrectedModels = false;
        /// <summary>
        /// Toggled by the Interpolate button, which appears checked when this is false.
        /// </summary>
        bool ShowingTotalFit = true;
        bool ShowingMovingAverage = true;
        /// <summary>
        /// Window for the charts' moving average; UpdateGUI writes it back to the box with one
        /// decimal, so 3 shows as "3.0".
        /// </summary>
        double MovingAverageWindow = 3;

        /// <summary>
        /// Ratio of the horizontal DPI to 96, clamped to 1..10 in the constructor; 144 DPI gives
        /// 1.5.
        /// </summary>
        float ResolutionFactor = 1;
        /// <summary>
        /// User zoom for the charts, clamped to the two limits below by SetScalingFactor and
        /// checked by the zoom buttons.
        /// </summary>
        double ChartScalingFactor = 1;
        double ChartScalingFactor_LowLimit = 0.5;
        double ChartScalingFactor_HighLimit = 3;
        /// <summary>
        /// Unscaled chart size in pixels; GetChartSize multiplies both by ResolutionFactor and
        /// ChartScalingFactor.
        /// </summary>
        int BaseChartSize_Width = 800;
        int BaseChartSize_Height = 500;

        /// <summary>
        /// True only while InitControl runs; UpdateGUI returns at once while it is set.
        /// </summary>
        bool ControlBeingInitialized;

        #region Events
        public event EventHandler WasEdited;
        /// <summary>
        /// Without a listener the panel refreshes itself, so it still updates when nobody handles
        /// the event.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }
        #endregion

        #region Override accessors.
        public string GetScalingFactor()
        {
            // The round-trip "R" format lets SetScalingFactor read back exactly the same double.
            return ChartScalingFactor.ToString("R");
        }
        public void SetScalingFactor(string Value)
        {
            if (Parsing.TryParseDouble(Value, out double Num)) // We always import "."-formatted. Also, the export culture is the same as import (unlike other controls)
            {
                // Out-of-range values are clamped, not rejected: "5" becomes 3 and "0.2" becomes
                // 0.5. Text that does not parse leaves the factor and the chart sizes unchanged.
                if (Num < ChartScalingFactor_LowLimit) Num = ChartScalingFactor_LowLimit;
                if (Num > ChartScalingFactor_HighLimit) Num = ChartScalingFactor_HighLimit;
                ChartScalingFactor = Num;
                ResizeAllCharts();
            }
        }
        #endregion

        #region Initialization
        public DownHoleFractPanel()
        {
            InitializeComponent();
            // Mono validates every child when its form closes, this box too before the panel has
            // a project (which UpdateGUI needs). Without validation the box raises no Validating or
            // Validated, on leaving it either: Return alone applies its value.
            tstbWindowSize.CausesValidation = false;

            // Double buffering avoids flicker when many charts repaint; ResizeRedraw repaints the
            // whole control on every resize.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            // Init custom controls.
            quantSetupChooser1.NewQS += QuantSetupChooser1_NewQS;

            // See if we can find the display resolution of the monitor.
            using (Graphics G = this.CreateGraphics())
            {
                // DpiX is 96 at 100% display scaling, so the factor grows with the screen's
                // scaling setting.
                ResolutionFactor = (G.DpiX / 96f);
            }
            // Keeps charts from shrinking below their base size or growing past ten times it.
            if (ResolutionFactor < 1) ResolutionFactor = 1;
            if (ResolutionFactor > 10) ResolutionFactor = 10;
        }

        /// <summary>
        /// Choosing another setup always returns to the overview for that setup, dropping any
        /// selected model.
        /// </summary>
        private void QuantSetupChooser1_NewQS(object sender, EventArgs e)
        {
            ShowAllModels();
        }

        /// <summary>
        /// The chooser is initialised with the project before ShowAllModels, because ShowAllModels
        /// reads the chooser's current setup to pick the models.
        /// </summary>
        public void InitControl(LADRlib.Project _CurrentProject)
        {
            ControlBeingInitialized = true;

            WorkingProject = _CurrentProject;

            quantSetupChooser1.InitControl(_CurrentProject, false);

            ControlBeingInitialized = false;

            ShowAllModels();
        }
        #endregion

        #region Creating new traces.
        /// <summary>
        /// Returns to the overview: clears the selection and all three panels and refills each with
        /// one chart per model of the current setup for that purpose. When a purpose has no models,
        /// the message distinguishes a setup with down-hole correction enabled (models not
        /// generated yet) from one where it is disabled.
        /// </summary>
        public void ShowAllModels()
        {
            ShowingSelectedModel = false;
            CurrentlySelectedModel = null;
            flpTraces.Controls.Clear();
            if (WorkingProject == null) return;

            List<DownHoleFractModel> Models = WorkingProject.DownHoleFractModels.GetModels(quantSetupChooser1.GetCurrentQS().UniqueName, LADRlib.Analysis.QuantificationPurpose.TraceElementAnalysis);
            if (Models.Count <= 0)
            {
                if (quantSetupChooser1.GetCurrentQS().AnyDownHoleForTraceElements()) CreateNoChartMessage(flpTraces);
                else CreateDownHoleDisabledMessage(flpTraces);
            }
            else foreach (DownHoleFractModel aModel in Models) CreateDownHoleChart(aModel, flpTraces);

            flpUPb.Controls.Clear();
            if (WorkingProject == null) return;
            Models = WorkingProject.DownHoleFractModels.GetModels(quantSetupChooser1.GetCurrentQS().UniqueName, LADRlib.Analysis.QuantificationPurpose.UPbDating);
            if (Models.Count <= 0)
            {
                if (quantSetupChooser1.GetCurrentQS().UPbDatingOptions.AnyDownHoleForUPb()) CreateNoChartMessage(flpUPb);
                else CreateDownHoleDisabledMessage(flpUPb);
            }
            else foreach (DownHoleFractModel aModel in Models) CreateDownHoleChart(aModel, flpUPb);

            flpQuantRatios.Controls.Clear();
            if (WorkingProject == null) return;
            Models = WorkingProject.DownHoleFractModels.GetModels(quantSetupChooser1.GetCurrentQS().UniqueName, LADRlib.Analysis.QuantificationPurpose.QuantifiedRatios);
            if (Models.Count <= 0)
            {
                if (quantSetupChooser1.GetCurrentQS().RatiosToQuantify.AnyDownHoleForQuantRatios()) CreateNoChartMessage(flpQuantRatios);
                else CreateDownHoleDisabledMessage(flpQuantRatios);
            }
            else foreach (DownHoleFractModel aModel in Models) CreateDownHoleChart(aModel, flpQuantRatios);

            // Called last so the new charts get the current flags, sizes and margins.
            UpdateGUI();
        }
        public void CreateNoChartMessage(FlowLayoutPanel TargetPanel) // "No down-hole model applicable".
        {
            CreateMessage($"No down-hole correction models." + Environment.NewLine + Environment.NewLine + "Click \"Generate\" to create them.", TargetPanel);
        }
        public void CreateDownHoleDisabledMessage(FlowLayoutPanel TargetPanel) // "No down-hole model applicable".
        {
            CreateMessage("No down-hole correction models because down-hole correction is disabled.", TargetPanel);
        }
        /// <summary>
        /// The label sits in a single-cell table that fills the target panel; with Anchor None it
        /// is centred in that cell.
        /// </summary>
        public void CreateMessage(string Message, FlowLayoutPanel TargetPanel) // "No down-hole model applicable".
        {
            Label L = new Label();
            L.Text = Message;
            L.Font = new Font(L.Font, FontStyle.Italic);
            L.AutoSize = true;
            L.Visible = true;
            L.Anchor = AnchorStyles.None;

            TableLayoutPanel NewPanel = new TableLayoutPanel();
            // Subtracts the target's padding, the table's margin and the label's padding so the
            // table fits inside the panel; a 1078-wide panel with zero padding and a table margin
            // of 3 per side gives 1072.
            NewPanel.Size = new Size(
                TargetPanel.Size.Width - TargetPanel.Padding.Horizontal - NewPanel.Margin.Horizontal - L.Padding.Horizontal,
                TargetPanel.Size.Height - TargetPanel.Padding.Vertical - NewPanel.Margin.Vertical - L.Padding.Vertical);
            NewPanel.RowCount = 1;
            NewPanel.ColumnCount = 1;
            NewPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            NewPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            NewPanel.Controls.Add(L);
            TargetPanel.Controls.Add(NewPanel);
        }

        /// <summary>
        /// Overview charts only get a Click handler, not WasEdited, so edits are handled in the
        /// selected view. The margin is computed from the charts already added, so early charts
        /// keep a margin for fewer charts until UpdateGUI or ResizeAllCharts recomputes it.
        /// </summary>
        public void CreateDownHoleChart(DownHoleFractModel aModel, FlowLayoutPanel TargetPanel) // Responsible for creating the charts.
        {
            DownHoleFractChart NewChart = new DownHoleFractChart();
            NewChart.Size = GetChartSize();
            NewChart.Margin = GetChartMargin(TargetPanel);
            NewChart.InitControl(WorkingProject, aModel);
            NewChart.ShowCorrectedModels = ShowingCorrectedModels;
            NewChart.DisallowTotalDeselection = true; // In this panel, we always show a total fit, so the user is not allowed to disable it.
            NewChart.Click += NewChart_Click;
            TargetPanel.Controls.Add(NewChart);
        }
        /// <summary>
        /// Centres each row by splitting the unused width into equal left and right margins. With a
        /// client width of 1078 and 800-wide charts, one fits per row, and the margin is floor(0.5
        /// * 278 / 1) = 139. With 400-wide charts and at least two charts, two fit, and the margin
        /// is floor(0.5 * 278 / 2) = 69.
        /// </summary>
        private Padding GetChartMargin(FlowLayoutPanel TargetPanel)
        {
            int ChartsPerRow = (int)Math.Floor((double)TargetPanel.ClientSize.Width / (double)GetChartSize().Width);
            // Counts only the controls already in the panel, so a lone chart is centred as if it
            // were the only one on its row.
            if (TargetPanel.Controls.Count < ChartsPerRow) ChartsPerRow = TargetPanel.Controls.Count;
            // Avoids division by zero for an empty panel or one narrower than a chart; Math.Max
            // then keeps the margin at 0 or more.
            if (ChartsPerRow < 1) ChartsPerRow = 1;
            int TotalChartWidth = ChartsPerRow * GetChartSize().Width;
            // (TargetPanel.ClientSize.Width - TotalChartWidth) is the total horizontal width that needs to be spread equally over the charts on that row.
            int MarginWidth = Math.Max(0, (int)Math.Floor(0.5 * (TargetPanel.ClientSize.Width - TotalChartWidth) / ChartsPerRow));
            return new Padding(MarginWidth, 0, MarginWidth, 0);
        }


        private Size GetDriftChartSize()
        {
            // Always as wide as flpTraces, whichever panel holds the drift chart, and 800 pixels
            // tall times the DPI factor.
            return new Size(flpTraces.ClientSize.Width, (int)(800 * ResolutionFactor));
        }
        private Size GetChartSize()
        {
            // A DPI factor of 1.5 and a zoom of 1.2 give 1440 by 900.
            return new Size((int)(BaseChartSize_Width * ResolutionFactor * ChartScalingFactor), (int)(BaseChartSize_Height * ResolutionFactor * ChartScalingFactor));
        }
        #endregion

        #region Selecting a model.
        /// <summary>
        /// Replaces the contents of only the given panel; the other two keep their overview. Axis
        /// limits are taken over the whole selected model, so every split chart shares the same
        /// axes.
        /// </summary>
        public void SelectModelTraces(DownHoleFractModel SelectedModel, FlowLayoutPanel TargetPanel)
        {
            ShowingSelectedModel = true;
            CurrentlySelectedModel = SelectedModel;
            TargetPanel.Controls.Clear();

            if (WorkingProject == null) return;
            if (CurrentlySelectedModel == null) return;

            // We have a model, let's show it.
            // First, find the overall min-max values, so we can scale all panels identically.
            List<double> AllXs = CurrentlySelectedModel.GetAllXs(true);
            List<double> AllYs = CurrentlySelectedModel.GetAllYs(true);
            double MinX = AllXs.Min();
            double MaxX = AllXs.Max();
            double MinY = AllYs.Min();
            double MaxY = AllYs.Max();

            // First create a drift chart with all the traces.
            List<List<TimePeriod>> Groups = WorkingProject.DetermineCalibrationGroups(CurrentlySelectedModel.GetAllSourceTPs(true));
            List<DownHoleFractModel> SplitModels = CurrentlySelectedModel.Split(Groups);
            DownHoleDriftChart NewDriftChart = new DownHoleDriftChart();
            NewDriftChart.Size = GetDriftChartSize();
            NewDriftChart.InitControl(WorkingProject, SplitModels);
            NewDriftChart.ShowCorrectedModels = ShowingCorrectedModels;
            TargetPanel.Controls.Add(NewDriftChart);

            // Then create a down-hole chart for each.
            foreach (DownHoleFractModel aModel in SplitModels)
            {
                DownHoleFractChart NewChart = new DownHoleFractChart();
                NewChart.Size = GetChartSize();
                NewChart.Margin = GetChartMargin(TargetPanel);
                NewChart.InitControl(WorkingProject, aModel);
                NewChart.ShowCorrectedModels = ShowingCorrectedModels;
                NewChart.ShowExternalTotalFit = ShowingTotalFit;
                NewChart.ExternalTotalFit = CurrentlySelectedModel.TotalFit;
                // Only split charts subscribe, so only edits made here reach NewChart_WasEdited.
                NewChart.WasEdited += NewChart_WasEdited;
                NewChart.SetForcedScale(MinX, MaxX, MinY, MaxY); // Forces min-max values, so we can compare the charts easiler.
                TargetPanel.Controls.Add(NewChart);
            }

            UpdateGUI();
        }
        #endregion

        #region Handling of events.
        /// <summary>
        /// If any of the selected model's time periods is no longer included in the edited chart,
        /// or the chart excludes any, the inclusions and exclusions are written back into the
        /// selected model and the view is refreshed. Otherwise the selection is rebuilt in the
        /// chart's parent panel.
        /// </summary>
        private void NewChart_WasEdited(object sender, EventArgs e) // A chart in the "selected" chart group sends this event.
        {
            if (CurrentlySelectedModel == null) return;
            DownHoleFractChart SenderChart = (sender as DownHoleFractChart);
            DownHoleFractModel NewModel = SenderChart.GetCurrentModel();
            List<TimePeriod> IncludedTPs = NewModel.GetAllSourceTPs(true);
            List<TimePeriod> ExcludedTPs = NewModel.GetAllSourceTPs(false);
            List<TimePeriod> OriginalTPs = CurrentlySelectedModel.GetAllSourceTPs(false);

            // Check if any of the original source TPs are no longer excluded/included (meaning, the current set of source TPs in the model are not the same as the original in the selected model).
            // This check is pretty simplistic, and does not check if a new TP is actually included (between min and max of the original set).
            bool NewTPs = false;
            foreach(TimePeriod aTP in OriginalTPs)
                if (!IncludedTPs.Contains(aTP)) { NewTPs = true; break; }
            if (NewTPs || ExcludedTPs.Count > 0)
            {
                CurrentlySelectedModel.UpdateIgnore(IncludedTPs, ExcludedTPs);
                UpdateGUI();
            }
            else
            {
                // The chart's parent is the flow panel it sits in, so the rebuild stays on the
                // same tab.
                FlowLayoutPanel TargetPanel = (sender as Control).Parent as FlowLayoutPanel;
                SelectModelTraces(CurrentlySelectedModel, TargetPanel); // Just refresh.
            }
        }
        /// <summary>
        /// Clicking any chart, in the overview or in a selection, drills into that chart's current
        /// model in the same panel.
        /// </summary>
        private void NewChart_Click(object sender, EventArgs e)
        {
            FlowLayoutPanel TargetPanel = (sender as Control).Parent as FlowLayoutPanel;
            DownHoleFractChart SenderChart = (sender as DownHoleFractChart);
            SelectModelTraces(SenderChart.GetCurrentModel(), TargetPanel);
        }
        #endregion

        #region GUI stuff.
        public void UpdateGUI()
        {
            if (ControlBeingInitialized) return;

            tsbShowAll.Enabled = ShowingSelectedModel;
            tsbCorrectedOriginal.Checked = ShowingCorrectedModels;
            tsbInterpolateDrift.Visible = ShowingSelectedModel;
            tsbInterpolateDrift.Checked = !ShowingTotalFit;
            tsbShowMovingAverage.Checked = ShowingMovingAverage;
            tstbWindowSize.Enabled = ShowingMovingAverage;
            toolStripLabel1.Enabled = ShowingMovingAverage;
            tstbWindowSize.Text = MovingAverageWindow.ToString("F1");
            tsbMakeSmaller.Enabled = ChartScalingFactor > ChartScalingFactor_LowLimit;
            tsbMakeLarger.Enabled = ChartScalingFactor < ChartScalingFactor_HighLimit;

            // QS Chooser.
            List<Tuple<string, Image>> LabelsValidation = new List<Tuple<string, Image>>();
            // One validation icon per setup from its down-hole validation; the error text is
            // discarded.
            foreach (LADRlib.Analysis.QuantSetup aQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                string ErrorMessages = ""; // not used in this context.
                LADRlib.Misc.ValidationResult QSResult = WorkingProject.ValidateDownHole(aQS, out ErrorMessages);
                LabelsValidation.Add(new Tuple<string, Image>(aQS.UniqueName, Helpers.GUIHelpers.GetValidationImage(QSResult)));
            }
            quantSetupChooser1.SetValidationIcons(LabelsValidation);
            // The per-setup Generate button is shown only with two or more setups and in the
            // overview; with one setup, Generate All covers it.
            tsbGenerateModelsForQS.Visible = (WorkingProject.QuantificationSetups.QuantSetups.Count > 1) & !ShowingSelectedModel;
            toolStripSeparator4.Visible = (WorkingProject.QuantificationSetups.QuantSetups.Count > 1) & !ShowingSelectedModel;
            tsbGenerateModelsForQS.Text = "Generate for \"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\"";

            // Tabs.
            foreach (Control aControl in flpTraces.Controls)
                UpdatePanelControl(aControl);

            foreach (Control aControl in flpUPb.Controls)
                UpdatePanelControl(aControl);

            foreach (Control aControl in flpQuantRatios.Controls)
                UpdatePanelControl(aControl);

            // Each tab's state comes from whether that purpose is enabled and from its validation
            // result, and the validation messages become the tab's tooltip.
            if (quantSetupChooser1.GetCurrentQS() != null)
            {
                // Tabs for Traces, U-Pb Dating, and Quant Ratios.
                tabControl1.Set(tpTraceElements,
                    TabController.ResultMap(quantSetupChooser1.GetCurrentQS().EnableTraceElementQuant, WorkingProject.ValidateDownHoleTraces(quantSetupChooser1.GetCurrentQS(), out string ErrorMessages)),
                    true);
                tpTraceElements.ToolTipText = ErrorMessages;

                tabControl1.Set(tpUPb,
                    TabController.ResultMap(quantSetupChooser1.GetCurrentQS().EnableUPbDating, WorkingProject.ValidateDownHoleUPb(quantSetupChooser1.GetCurrentQS(), out ErrorMessages)),
                    true);
                tpUPb.ToolTipText = ErrorMessages;

                tabControl1.Set(tpQuantRatios,
                    TabController.ResultMap(quantSetupChooser1.GetCurrentQS().EnableQuantRatios, WorkingProject.ValidateDownHoleQuantRatios(quantSetupChooser1.GetCurrentQS(), out ErrorMessages)),
                    true);
                tpQuantRatios.ToolTipText = ErrorMessages;
            }
        }
        /// <summary>
        /// Only the two chart types are updated; message tables are left alone. ExternalTotalFit is
        /// set only while a model is selected, so overview charts keep their existing value.
        /// </summary>
        private void UpdatePanelControl(Control aChart)
        {
            if (aChart is DownHoleFractChart)
            {
                DownHoleFractChart TypedChart = (aChart as DownHoleFractChart);
                TypedChart.Size = GetChartSize();
                TypedChart.Margin = GetChartMargin(flpTraces); // equal for the three different panels, so I can just use one.
                TypedChart.ShowCorrectedModels = ShowingCorrectedModels;
                TypedChart.ShowExternalTotalFit = ShowingTotalFit;
                TypedChart.ShowMovingAverage = ShowingMovingAverage;
                TypedChart.MovingAverageWindow = MovingAverageWindow;
                if (CurrentlySelectedModel != null) TypedChart.ExternalTotalFit = CurrentlySelectedModel.TotalFit;
                TypedChart.UpdateGUI();
            }
            if (aChart is DownHoleDriftChart)
            {
                (aChart as DownHoleDriftChart).Size = GetDriftChartSize();
                (aChart as DownHoleDriftChart).ShowCorrectedModels = ShowingCorrectedModels;
                (aChart as DownHoleDriftChart).ShowTotalFit = ShowingTotalFit;
                (aChart as DownHoleDriftChart).UpdateGUI();
            }
        }
        #endregion
        #region Clicking buttons.
        /// <summary>
        /// Wired to the Show All button.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e) // show all
        {
            ShowAllModels();
        }
        private void toolStripButton2_Click(object sender, EventArgs e) // show corrected/original
        {
            ShowingCorrectedModels = !ShowingCorrectedModels;
            UpdateGUI();
        }

        private void toolStripButton3_Click(object sender, EventArgs e) // Show/hide total model
        {
            ShowingTotalFit = !ShowingTotalFit;
            UpdateGUI();
        }

        private void tsbGenerateAll_Click(object sender, EventArgs e) // You can generate all models for all QSs defined.
        {
            // The work runs through the form's GenericAsync. Every model is cleared, then each
            // setup's exclusion periods are cleared and its models rebuilt, and finally all
            // calibrations are cleared so they are recomputed with the new models.
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)this.FindForm();
            ThisAsLorsaNorForm.GenericAsync("generating down-hole models", () =>
            {
                WorkingProject.DownHoleFractModels.ClearAllModels();
                foreach (LADRlib.Analysis.QuantSetup aQS in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    WorkingProject.Calibrations.ExclusionPeriods.Clear(aQS);
                    DownHoleFract.ModelDownHoleFract(aQS.UniqueName, WorkingProject);
                }
                // importantly, we need to refresh the calibrations, since there may be new down-hole corrections.
                WorkingProject.Calibrations.ClearAllCalibrations("Down-hole models have been regenerated.");

                // Now update GUI
                ThisAsLorsaNorForm.Invoke(new Action(() =>
                {
                    // ShowAllModels touches controls, so it is marshalled to the UI thread through
                    // Invoke.
                    ShowAllModels();
                }));
            });
        }
        private void tsbGenerateForQS_Click(object sender, EventArgs e) // You can also re-generate the models per QS
        {
            // Runs synchronously on the UI thread while an activity indicator is shown, and does
            // the same steps as Generate All but only for the current setup.
            ActivityIndicator ThisActivityIndicator = new ActivityIndicator("generating down-hole models for QS \"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\"", this.FindForm());
            CrossThreadHelper AI = new CrossThreadHelper(ThisActivityIndicator);
            WorkingProject.DownHoleFractModels.ClearModels(quantSetupChooser1.GetCurrentQS().UniqueName);
            WorkingProject.Calibrations.ExclusionPeriods.Clear(quantSetupChooser1.GetCurrentQS()); // Clearing excluded time periods that relate to the QS.
            DownHoleFract.ModelDownHoleFract(quantSetupChooser1.GetCurrentQS().UniqueName, WorkingProject);
            // importantly, we need to refresh the calibrations, since there may be new down-hole corrections.
            WorkingProject.Calibrations.ClearCalibrationsForQS(quantSetupChooser1.GetCurrentQS(), "Down-hole models have been regenerated.");
            // The indicator is closed before the redraw; WasEdited is raised afterwards so
            // listeners see the new models.
            AI.Close();
            ShowAllModels();
            OnWasEdited();
        }

        private void tstbWindowSize_Validated(object sender, EventArgs e)
        {
            // Text that does not parse leaves the window unchanged; UpdateGUI rewrites the box in
            // the "F1" format.
            if (Parsing.TryParseDouble(tstbWindowSize.Text, out double Num))
            {
                MovingAverageWindow = Num;
                UpdateGUI();
            }
        }

        private void tsbShowMovingAverage_Click(object sender, EventArgs e)
        {
            ShowingMovingAverage = !ShowingMovingAverage;
            UpdateGUI();
        }
        private void tstbWindowSize_Validating(object sender, CancelEventArgs e)
        {
            if (!Parsing.TryParseDouble(tstbWindowSize.Text, out double X)) e.Cancel = true;
        }
        private void tstbWindowSize_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Return applies the value;
            // Shift+Return does nothing.
            if (e.KeyData == Keys.Return) tstbWindowSize_Validated(sender, EventArgs.Empty);
        }

        private void tsbMakeLarger_Click(object sender, EventArgs e)
        {
            if (ChartScalingFactor < ChartScalingFactor_HighLimit)
            {
                // Each click multiplies by 1.2. Only the current factor is checked against the
                // limit, so a step from just below 3 can land above it: 2.99 becomes about 3.59.
                ChartScalingFactor *= 1.2f;
                ResizeAllCharts();
            }
        }

        private void tsbMakeSmaller_Click(object sender, EventArgs e)
        {
            if (ChartScalingFactor > ChartScalingFactor_LowLimit)
            {
                // Each click divides by 1.2, with the same check-before-step rule against the low
                // limit.
                ChartScalingFactor /= 1.2f;
                ResizeAllCharts();
            }
        }
        #endregion
        #region Responding to sizing of control.
        /// <summary>
        /// Changes only sizes and margins, not view flags; it is called by the zoom buttons, by
        /// SetScalingFactor and on every SizeChanged.
        /// </summary>
        public void ResizeAllCharts() // Only responds to resizing from user-control side.
        {
            ResizeAllCharts(flpTraces);
            ResizeAllCharts(flpUPb);
            ResizeAllCharts(flpQuantRatios);
        }
        public void ResizeAllCharts(FlowLayoutPanel TargetPanel) // Only responds to resizing from user-control side.
        {
            // Suspending layout lets the flow panel rearrange once, after all sizes and margins
            // have changed.
            TargetPanel.SuspendLayout();
            foreach (Control aControl in TargetPanel.Controls)
            {
                if (aControl is DownHoleDriftChart) aControl.Size = GetDriftChartSize();

                if (aControl is DownHoleFractChart)
                {
                    aControl.Size = GetChartSize();
                    aControl.Margin = GetChartMargin(TargetPanel);
                }
            }
            TargetPanel.ResumeLayout();
        }
        private void DownHoleFractPanel_SizeChanged(object sender, EventArgs e)
        {
            ResizeAllCharts();
        }
        #endregion
    }
}
