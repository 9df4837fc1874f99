/*
 * Lets the user tune one quant setup's flat-signal options and see the effect live as coloured
 * periods on the chart. Picking a setup builds the option panels and runs detection. Slider,
 * navigator and option changes lead back to RunFlatSignal, which tests the navigator's current
 * entry with FindFlatSignals and passes each stage's surviving periods to UpdateGUI for
 * highlighting. Three background workers bisect option values over standard entries, calling
 * RunFlatSignal from the worker thread and marshalling control access through Invoke; a fourth
 * derives the minimum signal error. CurrentQS, CurrentTests and the stage lists are shared by all
 * these paths, so while a worker runs the setup tool strip stays disabled until TuningHasFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.MathLib;
using LorsaNor.SettingsAndOptions;
using LADRlib.Util;
using System.Drawing;
using LADRlib.LogBook;
using LADRlib.Processing.FlatSignal;

namespace LorsaNor.Processing
{
    public partial class FlatSignalTuneForm : LorsaNorForm
    {
        #region Profile/Project Variables
        /// <summary>
        /// The setup being tuned. It is null until one is picked from the Choose QS menu, and most
        /// methods return early or skip work while it is null. SetCurrentQS also sets it to null
        /// briefly while it loads the new setup's slider value.
        /// </summary>
        QuantSetup CurrentQS;
        /// <summary>
        /// Soft clone of the project's secondary standard corrections, taken again each time
        /// InitForm runs.
        /// </summary>
        ProjectSecStdCorrections SecStdCorrections;
        #endregion

        #region FlatSignal Variables
        /// <summary>
        /// Snapshots of CurrentQS.QuantOptions, newest last. RestoreUndo pops from the end and
        /// SetCurrentQS clears the list, so snapshots from one setup are never applied to another.
        /// </summary>
        List<ModularOptions> UndoList = new List<ModularOptions>();
        /// <summary>
        /// Input to detection: the current analysis entry's integration periods, or the whole
        /// sample span of the current logbook entry. The next three lists hold what survives each
        /// successive stage.
        /// </summary>
        List<TimePeriod> FlatSignalTimeperiodsBefore = new List<TimePeriod>();
        /// <summary>
        /// Periods left after the major element test. UpdateGUI compares it with the Before list to
        /// find the magenta periods, and with the composition list to find the yellow ones.
        /// </summary>
        List<TimePeriod> FlatSignalTimeperiodsAfterMajorElements = new List<TimePeriod>();
        /// <summary>
        /// Periods left after the composition test. It is the input side for the red (trace
        /// element) comparison in UpdateGUI.
        /// </summary>
        List<TimePeriod> FlatSignalTimeperiodsAfterComposition = new List<TimePeriod>();
        /// <summary>
        /// Final surviving periods. The tuning workers count an entry as passing only when this
        /// list compares equal to FlatSignalTimeperiodsBefore, meaning the whole standard interval
        /// was kept.
        /// </summary>
        List<TimePeriod> FlatSignalTimeperiodsAfter = new List<TimePeriod>();

        /// <summary>
        /// Slider position as an int. The designer sets Maximum to 100 and leaves Minimum at its
        /// default, so the range is 0..100. Setting the value clamps it, mirrors it into the
        /// numeric box, stores the derived noise multipliers and reruns detection.
        /// </summary>
        public int SingleValueParam {
            get { return trackBar1.Value; }
            set {
                // Out-of-range values are pulled to the ends rather than rejected: with the
                // designer range, 150 becomes 100 and -5 becomes 0.
                if (value > trackBar1.Maximum)
                    value = trackBar1.Maximum;
                if (value < trackBar1.Minimum)
                    value = trackBar1.Minimum;

                // Both handlers call back into this setter. Detaching them while the two controls
                // are written stops the assignment from re-entering the setter and running
                // detection again.
                numericUpDown1.ValueChanged -= numericUpDown1_ValueChanged;
                trackBar1.Scroll -= trackBar1_Scroll;
                trackBar1.Value = value;
                numericUpDown1.Value = value;
                trackBar1.Refresh();
                numericUpDown1.Refresh();
                numericUpDown1.ValueChanged += numericUpDown1_ValueChanged;
                trackBar1.Scroll += trackBar1_Scroll;

                // This runs on every assignment, even when the value has not changed. It rewrites
                // the stored LastUsed fraction and the two multipliers, then reruns detection.
                SetSingleParameterOptions();
            }
        }

        /// <summary>
        /// The stages FindFlatSignals runs, all three by default. The Select* methods narrow it
        /// during tuning, and TuningHasFinished puts all three back.
        /// </summary>
        public List<Project.FlatSignalTestType> CurrentTests = new List<Project.FlatSignalTestType> { Project.FlatSignalTestType.MajorElement, Project.FlatSignalTestType.Composition, Project.FlatSignalTestType.TraceElement };
        #endregion

        #region Setup and Profile/Project related Methods
        /// <summary>
        /// Builds the controls, ties the form to the working profile and project, fills the Choose
        /// QS menu and hooks the edit events. No setup is selected yet, so nothing is detected
        /// until the user picks one.
        /// </summary>
        public FlatSignalTuneForm(Profile WorkingProfile, Project WorkingProject)
            : base()
        {
            InitializeComponent();

            //attach form-wide components to FormProfile and FormProject, and establish this way
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            // The menu is built once, from the setups present at construction. Each item's text is
            // the setup's unique name, which NewItem_Click1 passes back to SetCurrentQS.
            tsddbChooseQS.DropDownItems.Clear();
            foreach(QuantSetup QS in FormProject.QuantificationSetups.QuantSetups) {
                ToolStripMenuItem tsmi = new ToolStripMenuItem(QS.UniqueName);
                tsmi.Click += NewItem_Click1;
                tsddbChooseQS.DropDownItems.Add(tsmi);
            }

            // Navigator edits rerun detection for the newly shown entry. Composition rule edits
            // only refresh the display and do not rerun detection.
            analysisLogNavigator1.WasEdited += AnalysisLogNavigator1_WasEdited;
            cocMajElements.WasEdited += CompositionRuleConfigurator1_WasEdited;
            // Turns on the chart highlighting that UpdateGUI fills with the coloured stage
            // periods.
            dataChart1.simpleDataChart.SetShowHighlightTimeperiods(true);
        }

        private void CompositionRuleConfigurator1_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void AnalysisLogNavigator1_WasEdited(object sender, EventArgs e)
        {
            RunFlatSignal();
        }

        /// <summary>
        /// Returns an empty string when no setup is selected. The value is used as the trial
        /// entry's setup name and to tick the matching menu item.
        /// </summary>
        private string GetCurrentQSName() {
            if (CurrentQS == null) return "";
            return CurrentQS.UniqueName;
        }
        /// <summary>
        /// Acts only when the looked-up setup differs from CurrentQS. An unknown name gives null,
        /// which, if a setup was selected, clears the panels and leaves none selected.
        /// </summary>
        private void SetCurrentQS(string QSname) {
            QuantSetup NewQS = FormProject.QuantificationSetups.GetByName(QSname);

            if (NewQS != CurrentQS) {
                if (NewQS != null) {

                    //temporarily set to null to avoid invisible auto-running of flat signal
                    CurrentQS = null;

                    // Restores the slider position last stored for this setup as a 0..1 fraction.
                    // For example, 0.4 on a 0..100 slider gives 0 + (int)(0.4 * 100) = 40. Because
                    // CurrentQS is null here, the setter's SetSingleParameterOptions returns at
                    // once, so neither setup's options are rewritten.
                    double v = NewQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.LastUsed").DoubleValue;
                    int NewValue = trackBar1.Minimum + (int)(v * (trackBar1.Maximum - trackBar1.Minimum));
                    SingleValueParam = NewValue;
                }

                CurrentQS = NewQS;
                // Undo snapshots hold the previous setup's options, so they are dropped before the
                // new setup is shown.
                UndoList.Clear();
                tslCurrentQS.Text = GetCurrentQSName();
                CreateQSOptionsPanel();

                // Chart mass highlighting is cleared, then set to the new setup's major element
                // masses.
                FormProject.MassPlottingParams.UnHiLightAllMasses();
                List<LADRlib.Chem.Isotope> Isotopes = FlatSignalHelpers.GetMajorElementMasses(FormProject, CurrentQS);
                foreach (LADRlib.Chem.Isotope isotp in Isotopes)
                    FormProject.MassPlottingParams.HiLightMass(isotp);

                // Runs last, once CurrentQS, the panels and the highlighted masses are all in
                // place for the new setup.
                RunFlatSignal();
            }
        }

        /// <summary>
        /// Sends slider drags through the setter so the numeric box, the options and detection
        /// follow.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            SingleValueParam = trackBar1.Value;
        }

        /// <summary>
        /// Sends numeric box edits through the same setter. The decimal value is truncated to an
        /// int.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            SingleValueParam = (int)numericUpDown1.Value;
        }

        /// <summary>
        /// Converts the slider into the two permitted-noise multipliers stored on CurrentQS, then
        /// refreshes the panel and reruns detection. The fraction is Value / (Maximum - Minimum);
        /// for example, 40 / 100 gives 0.4. The tuning workers call it directly, so every control
        /// access is marshalled.
        /// </summary>
        private void SetSingleParameterOptions() {
            if (CurrentQS == null) return;

            double SingleParameter = 1.0;
            // The tuning workers call this method off the UI thread, so the trackbar is read
            // through Invoke when needed.
            if(this.InvokeRequired)
                this.Invoke(new Action(()=> { SingleParameter = 1.0 * trackBar1.Value / (trackBar1.Maximum - trackBar1.Minimum); }));
            else
                SingleParameter = 1.0 * trackBar1.Value / (trackBar1.Maximum - trackBar1.Minimum);

            //record the current single param in options
            //this is used when swapping between QSs to recall things like what value was being used for that QS.
            CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.LastUsed").Set(SingleParameter);

            //these ones are processed differently because they're meant to be 1.0 at the permissive extreme
            double IS_IP = CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise").DoubleValue;
            // The IP values scale how far the slider can move each multiplier toward its option
            // maximum. At 1.0, full slider travel reaches the maximum; at 0, the multiplier stays
            // at its minimum.
            double MR_IP = CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise").DoubleValue;

            // For example, fraction 0.4, IP 0.5 and an option range of 0..10 give 0 + 10 * 0.5 *
            // 0.4 = 2.
            double x1 = GetSingleParamDouble(SingleParameter, "FlatSignal.002.InternalStandardPermittedNoiseMultiplier", IS_IP);
            CurrentQS.QuantOptions.GetOption("FlatSignal.002.InternalStandardPermittedNoiseMultiplier").Set(x1);
            double x2 = GetSingleParamDouble(SingleParameter, "FlatSignal.002.MassRatioPermittedNoiseMultiplier", MR_IP);
            CurrentQS.QuantOptions.GetOption("FlatSignal.002.MassRatioPermittedNoiseMultiplier").Set(x2);

            // The panel is refreshed on the UI thread so the multipliers shown match the ones just
            // stored.
            if (this.InvokeRequired) {
                this.Invoke(new Action(() => { mopMajElements.UpdateControlsFromOptions(); mopTraceElements.Refresh(); }));
            } else {
                mopMajElements.UpdateControlsFromOptions();
                mopTraceElements.Refresh();
            }

            // Each slider change reruns detection with the new multipliers. During tuning this
            // runs inside the setter's Invoke, on the UI thread.
            RunFlatSignal();
        }

        /// <summary>
        /// Maps the slider fraction linearly into the option's double range, scaled by IP. Both
        /// inputs are clamped to 0..1 first, and the method returns 0 when no setup is selected.
        /// </summary>
        private double GetSingleParamDouble(double SingleParam, string OptionName, double IP)
        {
            if(SingleParam < 0) SingleParam = 0;
            if (SingleParam > 1) SingleParam = 1;

            if(IP < 0) IP = 0;
            if(IP > 1) IP = 1;

            if (CurrentQS == null) return 0;

            ModularOption option = CurrentQS.QuantOptions.GetOption(OptionName);
            double minval = GetMinValueDouble(option);
            double maxval = GetMaxValueDouble(option);

            // For example, min 1, max 21, IP 1 and SingleParam 0.25 give 1 + 20 * 0.25 = 6. When
            // the option has no bounds, 0 and 100 are used instead.
            return minval + (maxval - minval) * IP * SingleParam;
        }

        /// <summary>
        /// An option without a lower double bound is treated as starting at 0.
        /// </summary>
        private double GetMinValueDouble(ModularOption TheOption)
        {
            if (TheOption.MinDoubleValue == null) return 0.0;
            return (double)TheOption.MinDoubleValue;
        }

        /// <summary>
        /// An option without an upper double bound is treated as ending at 100.
        /// </summary>
        private double GetMaxValueDouble(ModularOption TheOption)
        {
            if (TheOption.MaxDoubleValue == null) return 100.0;
            return (double)TheOption.MaxDoubleValue;
        }


        /// <summary>
        /// Integer version of GetSingleParamDouble. Because IP is an int, clamping leaves only 0 or
        /// 1, so the result is either the option's minimum or the fully scaled value.
        /// </summary>
        private int GetSingleParamInt(double SingleParam, string OptionName, int IP)
        {
            if (SingleParam < 0) SingleParam = 0;
            if (SingleParam > 1) SingleParam = 1;

            if (IP < 0) IP = 0;
            if (IP > 1) IP = 1;

            if (CurrentQS == null) return 0;

            ModularOption option = CurrentQS.QuantOptions.GetOption(OptionName);
            double minval = GetMinValueInt(option);
            double maxval = GetMaxValueInt(option);

            // Math.Round rounds halves to even by default: min 2, max 9 and SingleParam 0.5 give
            // 5.5, which becomes 6, while 4.5 would become 4.
            int Result = (int)Math.Round(minval + (maxval - minval) * IP * SingleParam);

            if (option.MinIntegerValue != null)
            {
                int minValue = (int)option.MinIntegerValue;
                if (Result < minValue) Result = minValue;
            }

            if (option.MaxIntegerValue != null)
            {
                int maxValue = (int)option.MaxIntegerValue;
                if (Result > maxValue) Result = maxValue;
            }

            return Result;
        }

        /// <summary>
        /// An option without a lower integer bound is treated as starting at 0.
        /// </summary>
        private int GetMinValueInt(ModularOption TheOption)
        {
            if (TheOption.MinIntegerValue == null) return 0;
            return (int)TheOption.MinIntegerValue;
        }

        /// <summary>
        /// An option without an upper integer bound is treated as ending at 100.
        /// </summary>
        private int GetMaxValueInt(ModularOption TheOption)
        {
            if (TheOption.MaxIntegerValue == null) return 100;
            return (int)TheOption.MaxIntegerValue;
        }

        /// <summary>
        /// Rebuilds both option panels from CurrentQS.QuantOptions.Options. RestoreUndo swaps in a
        /// different ModularOptions object and calls this again, so the panels are built from the
        /// setup's current options.
        /// </summary>
        private void CreateQSOptionsPanel() {
            // This comes before the null check so the composition configurator is also given a
            // null setup when none is selected.
            cocMajElements.SetWorkingQS(CurrentQS);

            if (CurrentQS == null) {
                mopMajElements.ClearControls();
                mopTraceElements.ClearControls();
                return;
            }

            // options holds each option's label and control kind. groups pairs a group title with
            // the option names it contains.
            List<ModularOptionsPanel.ModularOptionAppearanceOptions> options = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();
            List<Tuple<String, List<String>>> groups = new List<Tuple<string, List<string>>>();

            List<String> TargetForSignalSelection = new List<string>();
            groups.Add(new Tuple<string, List<string>>("Major Element Signal Selection", TargetForSignalSelection));

            TargetForSignalSelection.Add("FlatSignal.002.TargetMasses");
            ModularOptionsPanel.ModularOptionAppearanceOptions AOT = new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TargetMasses", "Major Element Masses", ModularOptionsPanel.SpecialControlType.MassList);
            // The major element mass list needs at least two masses. -1 is passed for its maximum,
            // and for both limits of the trace element list.
            AOT.NumMassesMin = 2;
            AOT.NumMassesMax = -1;
            options.Add(AOT);

            TargetForSignalSelection.Add("FlatSignal.002.SmoothingStyle");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.SmoothingStyle", "Smoothing Style"));

            TargetForSignalSelection.Add("FlatSignal.002.SmoothingTimeConstant");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.SmoothingTimeConstant", "Smoothing Time Constant"));

            TargetForSignalSelection.Add("FlatSignal.002.MinimumIntervalTime");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.MinimumIntervalTime", "Minimum Interval (seconds)"));

            TargetForSignalSelection.Add("FlatSignal.002.MinimumIntervalDataPoints");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.MinimumIntervalDataPoints", "Minimum Interval (# datapoints)"));

            TargetForSignalSelection.Add("FlatSignal.002.AssessInternalStandardSignal");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.AssessInternalStandardSignal", "Assess IS Signal"));

            TargetForSignalSelection.Add("FlatSignal.002.InternalStandardPermittedNoiseMultiplier");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.InternalStandardPermittedNoiseMultiplier", "IS Noise (x Counting Stats. Unc.)"));

            TargetForSignalSelection.Add("FlatSignal.002.MassRatioPermittedNoiseMultiplier");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.MassRatioPermittedNoiseMultiplier", "Mass Ratio Noise (x Counting Stats. Unc.)"));

            TargetForSignalSelection.Add("FlatSignal.002.CombiningIntervalDifferenceThreshold");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.CombiningIntervalDifferenceThreshold", "Interval Combination SEM Threshold"));

            List<String> TargetForSignalCleanUp = new List<string>();
            groups.Add(new Tuple<string, List<string>>("Signal Clean Up (Flat Signal)", TargetForSignalCleanUp));

            TargetForSignalCleanUp.Add("FlatSignal.001.NumCleanUpPasses");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.001.NumCleanUpPasses", "Number of Passes"));

            TargetForSignalCleanUp.Add("FlatSignal.001.MinSignalError");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.001.MinSignalError", "Minimum Signal Error"));

            TargetForSignalCleanUp.Add("FlatSignal.001.SignalCleanUpThreshold");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.001.SignalCleanUpThreshold", "Signal Threshold"));


            // Each trigger ties an option to a controlling option's value: the smoothing time
            // constant to SmoothingStyle being "TimeBasedMedian", and the IS noise multiplier to
            // AssessInternalStandardSignal being true.
            List<ModularOptionsPanel.ModularOptionDependencyTrigger> Dependents = new List<ModularOptionsPanel.ModularOptionDependencyTrigger>();

            Dependents.Add(new ModularOptionsPanel.ModularOptionDependencyTrigger("FlatSignal.002.SmoothingStyle", "TimeBasedMedian"
                , new List<string> { "FlatSignal.002.SmoothingTimeConstant" }, null));

            Dependents.Add(new ModularOptionsPanel.ModularOptionDependencyTrigger("FlatSignal.002.AssessInternalStandardSignal", true
                , new List<string> { "FlatSignal.002.InternalStandardPermittedNoiseMultiplier" }, null));

            mopMajElements.InitControl(FormProject, CurrentQS.QuantOptions.Options, options, groups, Dependents);

            // The trace element panel is built from fresh lists and has no dependency triggers.
            options = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();
            groups = new List<Tuple<string, List<string>>>();

            List<String> TargetForTraceElementsTuning = new List<string>();
            groups.Add(new Tuple<string, List<string>>("Major Element Signal Selection", TargetForTraceElementsTuning));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.IntervalSelection");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.IntervalSelection", "Interval Selection"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.TargetMasses");
            AOT = new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.TargetMasses", "Trace Element Masses", ModularOptionsPanel.SpecialControlType.MassList);
            AOT.NumMassesMin = -1;
            AOT.NumMassesMax = -1;
            options.Add(AOT);

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.NumStdDevToAccept");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.NumStdDevToAccept", "Threshold (Num. Std. Deviations)"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MinTimeperiodToWorkOnDuration");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MinTimeperiodToWorkOnDuration", "Minimum Input Timeperiod (s)"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MinTimeperiodToWorkOnDataPoints");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MinTimeperiodToWorkOnDataPoints", "Minimum Input # of Datapoints"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MinInclusionDuration");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MinInclusionDuration", "Minimum Inclusion Length (s)"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MinInclusionDataPoints");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MinInclusionDataPoints", "Minimum Inclusion Length (# Datapoints)"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MinCleanSignalDuration");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MinCleanSignalDuration", "Minimum Ouput Timeperiod (s)"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MinCleanSignalDataPoints");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MinCleanSignalDataPoints", "Minimum Output # of Datapoints)"));

            TargetForTraceElementsTuning.Add("FlatSignal.002.TraceElements.MaxInclusionDensity");
            options.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("FlatSignal.002.TraceElements.MaxInclusionDensity", "Maximum Inclusion Density (# / sweep)"));

            List<ModularOptionsPanel.ModularOptionDependencyTrigger> Dependents2 = new List<ModularOptionsPanel.ModularOptionDependencyTrigger>();

            mopTraceElements.InitControl(FormProject, CurrentQS.QuantOptions.Options, options, groups, Dependents2);
        }

        /// <summary>
        /// The clicked menu item's text is the setup's unique name.
        /// </summary>
        private void NewItem_Click1(object sender, EventArgs e) {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            SetCurrentQS(tsmi.Text);
        }

        /// <summary>
        /// Runs each time the menu opens, so only the current setup's item is ticked. No item is
        /// ticked when no setup is selected.
        /// </summary>
        private void tsddbChooseQS_DropDownOpening(object sender, EventArgs e)
        {
            foreach(ToolStripItem tsi in tsddbChooseQS.DropDownItems) {
                ToolStripMenuItem tsmi = tsi as ToolStripMenuItem;
                tsmi.Checked = (tsmi.Text == GetCurrentQSName());
            }
        }

        // these methods provide the top-level functionality of the form
        public override void InitForm()
        {
            // The child controls get the profile and project before the navigator position is
            // restored below.
            dataChart1.InitControl(FormProfile, FormProject);
            analysisLogNavigator1.InitControl(FormProfile, FormProject, null);
            cocMajElements.InitControl(FormProfile, FormProject);

            // Reopens the last viewed analysis entry when its index is in range, otherwise the
            // last logbook sample. If neither index is valid, the navigator keeps the -1 indices
            // set in the designer.
            if (FormProject.AnalysisLog.AnalysisList.Count > 0 && FormProject.AnalysisLog.LastViewedAnalysisLogIndex >= 0 && FormProject.AnalysisLog.LastViewedAnalysisLogIndex < FormProject.AnalysisLog.AnalysisList.Count)
            {
                analysisLogNavigator1.ControlState_AnalysisLogIndex = FormProject.AnalysisLog.LastViewedAnalysisLogIndex;
            }
            else if (FormProject.LogBookLedger.Log.Count > 0 && FormProject.LogBookLedger.LastViewedLogBookSampleIndex >= 0 && FormProject.LogBookLedger.LastViewedLogBookSampleIndex < FormProject.LogBookLedger.Log.Count)
            {
                analysisLogNavigator1.ControlState_LogBookIndex = FormProject.LogBookLedger.LastViewedLogBookSampleIndex;
            }

            //make sure all flat signals are reset before generating background and calibration equations - yeah I know it enforces re-calculation each time, which is not
            //the most efficient approach since many won't need to change between sessions, but need to do it this way because the data set will have changed to require good
            //background noise estimates, but also calibration equations need to be recalculated when the flat signal changes.
            FormProject.ResetFlatSignals();

            // Taken after the flat signal reset, each time the form is initialised or reverted.
            SecStdCorrections = FormProject.SecStdCorrections.SoftClone();

            ((LorsaNorForm)FindForm()).GenericAsync("live results", new Action(() => {
                // Runs off the UI thread under the "live results" label. Background equations are
                // generated before calibration equations within the same action.
                FormProject.GenerateBackgroundEquations(true);
                FormProject.GenerateCalibrationEquations(true);
            }));
        }

        /// <summary>
        /// Restores all three stages. This is the normal state outside tuning and is what
        /// TuningHasFinished reapplies.
        /// </summary>
        public void SelectAllTests()
        {
            // CurrentTests is a public field and could be null, so it is recreated before being
            // cleared.
            if (CurrentTests == null) CurrentTests = new List<Project.FlatSignalTestType>();
            CurrentTests.Clear();
            CurrentTests.Add(Project.FlatSignalTestType.MajorElement);
            CurrentTests.Add(Project.FlatSignalTestType.Composition);
            CurrentTests.Add(Project.FlatSignalTestType.TraceElement);
        }

        /// <summary>
        /// Restricts detection to the major element stage. Both single-parameter workers use it so
        /// pass/fail depends only on the slider-driven multipliers.
        /// </summary>
        public void SelectMajorElementTest()
        {
            if (CurrentTests == null) CurrentTests = new List<Project.FlatSignalTestType>();
            CurrentTests.Clear();
            CurrentTests.Add(Project.FlatSignalTestType.MajorElement);
        }

        /// <summary>
        /// Restricts detection to the composition stage.
        /// </summary>
        public void SelectCompositionTest()
        {
            if (CurrentTests == null) CurrentTests = new List<Project.FlatSignalTestType>();
            CurrentTests.Clear();
            CurrentTests.Add(Project.FlatSignalTestType.Composition);
        }

        /// <summary>
        /// Restricts detection to the trace element stage, for the trace threshold worker.
        /// </summary>
        public void SelectTraceElementTest()
        {
            if (CurrentTests == null) CurrentTests = new List<Project.FlatSignalTestType>();
            CurrentTests.Clear();
            CurrentTests.Add(Project.FlatSignalTestType.TraceElement);
        }

        /// <summary>
        /// Runs the selected stages on the navigator's current entry and stores each stage's
        /// surviving periods for UpdateGUI. It can be called from the UI thread or a worker,
        /// because it marshals the navigator read and the display update.
        /// </summary>
        public void RunFlatSignal()
        {
            // The final list is emptied first, so an early return below never leaves the previous
            // run's final periods behind.
            if (FlatSignalTimeperiodsAfter == null) FlatSignalTimeperiodsAfter = new List<TimePeriod>();
            else FlatSignalTimeperiodsAfter.Clear();

            // The navigator is a control, so a worker reads it on the UI thread. A copy of the
            // integration periods is taken, not the entry's own list.
            if (this.InvokeRequired)
                this.Invoke(new Action(()=> {
                    if (analysisLogNavigator1.CurrentAnalysisObject != null) FlatSignalTimeperiodsBefore = new List<TimePeriod>(analysisLogNavigator1.CurrentAnalysisObject.IntegrationPeriods);
                    else if (analysisLogNavigator1.CurrentLogBookObject != null) FlatSignalTimeperiodsBefore = new List<TimePeriod> { analysisLogNavigator1.CurrentLogBookObject.SampleSpan };
                }));
            else {
                if (analysisLogNavigator1.CurrentAnalysisObject != null) FlatSignalTimeperiodsBefore = new List<TimePeriod>(analysisLogNavigator1.CurrentAnalysisObject.IntegrationPeriods);
                else if (analysisLogNavigator1.CurrentLogBookObject != null) FlatSignalTimeperiodsBefore = new List<TimePeriod> { analysisLogNavigator1.CurrentLogBookObject.SampleSpan };
            }

            //the _before part doesn't depend on QS so this happens first
            if (FlatSignalTimeperiodsBefore.Count <= 0) return;

            // A separate trial entry is built, so the navigator's entry itself is not passed to
            // FindFlatSignals.
            AnalysisLogEntry TrialALE = new AnalysisLogEntry();
            TrialALE.QuantSetupName = GetCurrentQSName();
            TrialALE.IntegrationPeriods.AddRange(FlatSignalTimeperiodsBefore);

            AnalysisLogEntry DataSetALE = analysisLogNavigator1.CurrentAnalysisObject;
            if (DataSetALE != null) {
                // Copies the internal standard compositions and a clone of the stoichiometric
                // normalisation total from the real entry. Logbook samples have no analysis entry
                // and get neither.
                TrialALE.InternalStandardCompositions.AddRange(DataSetALE.InternalStandardCompositions);
                TrialALE.StoichNormalisationTotalValue = DataSetALE.StoichNormalisationTotalValue.Clone();
            }


            List<AnalysisLogEntry> TargetEntries = new List<AnalysisLogEntry> { TrialALE };

            //All tests re-assume no signal changes, then go through and remove each time
            Project.FlatSignalDebug DebugObject;
            // FindFlatSignals runs only the stages listed in CurrentTests. The debug object
            // returns the periods surviving after each of the three stages, which are copied into
            // the shared lists.
            FormProject.FindFlatSignals(TargetEntries, CurrentTests, out DebugObject);
            FlatSignalTimeperiodsAfterMajorElements = DebugObject.AfterMajorElements;
            FlatSignalTimeperiodsAfterComposition = DebugObject.AfterComposition;
            FlatSignalTimeperiodsAfter = DebugObject.AfterTraceElements;

            // The display is refreshed on the UI thread because tuning workers call this method.
            if (this.InvokeRequired)
                this.Invoke(new Action(() => {
                    UpdateGUI();
                }));
            else
                UpdateGUI();
        }

        /// <summary>
        /// Sets button states, keeps the chart on the current sample, and colours the periods
        /// removed or kept by each detection stage.
        /// </summary>
        public override void UpdateGUI()
        {
            // Undo needs both a setup and at least one snapshot. The defaults and debug buttons
            // need only a setup.
            tsbUndo.Enabled = CurrentQS != null && UndoList.Count > 0;
            toolStripButton4.Enabled = CurrentQS != null;
            toolStripDropDownButton1.Enabled = CurrentQS != null;

            analysisLogNavigator1.UpdateGUI();
            cocMajElements.UpdateGUI();

            //make it look for the datachart to contain this sample but extend time a little to ensure to include a flat signal that begins just before the sample and ends just after.
            if (analysisLogNavigator1.CurrentAnalysisObject != null)
            {
                // The chart moves to the containing sample only when its visible range does not
                // overlap that sample. Otherwise the user's current view is left as it is.
                TimePeriod SampleSpan = FormProject.LogBookLedger.GetContainingSample(analysisLogNavigator1.CurrentAnalysisObject.IntegrationPeriods).SampleSpan;
                if (!dataChart1.simpleDataChart.GetCurrentTimeperiod().Intersects(SampleSpan)) dataChart1.SetTimeRange(SampleSpan, analysisLogNavigator1.AutomaticZoom);
            }
            else if (analysisLogNavigator1.CurrentLogBookObject != null)
            {
                TimePeriod SampleSpan = analysisLogNavigator1.CurrentLogBookObject.SampleSpan;
                if (!dataChart1.simpleDataChart.GetCurrentTimeperiod().Intersects(SampleSpan)) dataChart1.SetTimeRange(SampleSpan, analysisLogNavigator1.AutomaticZoom);
            }

            List<TimePeriod> Highlights = new List<TimePeriod>();
            List<Color> Colours = new List<Color>();

            //Step 1: to go from and before with no flat signal tests
            List<TimePeriod> NotDuringMajorElements = TimePeriodInteractions.NOT(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfterMajorElements);
            List<TimePeriod> NotDuringComposition = TimePeriodInteractions.NOT(FlatSignalTimeperiodsAfterMajorElements, FlatSignalTimeperiodsAfterComposition);
            List<TimePeriod> NotDuringTraceElements = TimePeriodInteractions.NOT(FlatSignalTimeperiodsAfterComposition, FlatSignalTimeperiodsAfter);
            // Each NOT list holds one stage's input periods missing from its output. Magenta marks
            // periods dropped by the major element test, yellow by composition, red by trace
            // elements, and green marks what was kept. For example, Before [0,60], major [10,60],
            // composition [10,50] and trace [20,50] give magenta [0,10], yellow [50,60], red
            // [10,20] and green [20,50].
            foreach(TimePeriod tp in NotDuringMajorElements) {
                Highlights.Add(tp);
                Colours.Add(Color.Magenta);
            }
            foreach(TimePeriod tp in NotDuringComposition) {
                Highlights.Add(tp);
                Colours.Add(Color.Yellow);
            }
            foreach (TimePeriod tp in NotDuringTraceElements) {
                Highlights.Add(tp);
                Colours.Add(Color.Red);
            }
            foreach (TimePeriod tp in FlatSignalTimeperiodsAfter) {
                Highlights.Add(tp);
                Colours.Add(Color.Green);
            }

            // Highlights and Colours are filled in step, so each index pairs a period with its
            // colour.
            dataChart1.simpleDataChart.SetHighlightTimeperiodsAsCopy(Highlights, Colours);

            // Y guide lines are cleared on every refresh.
            dataChart1.simpleDataChart.GuideLinesY.Clear();
            if (CurrentQS != null)
            {
                double noiseW = CurrentQS.QuantOptions.GetOption("FlatSignal.001.MinSignalError").DoubleValue;
                double minSignalError = UncertaintyModels.P(noiseW);
            }

            dataChart1.UpdateGUI();

            // The single-parameter box is disabled exactly when both IP values equal 1.0; any
            // other value enables it. With no setup selected, its state is left unchanged.
            if (CurrentQS != null) {
                double IS_IP = CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise").DoubleValue;
                double MR_IP = CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise").DoubleValue;

                if(IS_IP == 1.0 && MR_IP == 1.0) {
                    gbSingleParam.Enabled = false;
                } else {
                    gbSingleParam.Enabled = true;
                }
            }
        }

        public void UpdateQS() {
        }
        #endregion

        //undoing
        #region Undo related methods
        private void MakeUndo() {
            // Pushes a clone of the current options before a change, so RestoreUndo can bring it
            // back.
            if (CurrentQS == null) return;
            UndoList.Add(CurrentQS.QuantOptions.Clone());
        }
        /// <summary>
        /// Does nothing without a setup or snapshots. Otherwise it makes the newest snapshot the
        /// setup's options, removes it from the list, and rebuilds the panels and detection from
        /// it.
        /// </summary>
        private void RestoreUndo() {
            if (CurrentQS == null) return;
            if (UndoList.Count <= 0) return;
            ModularOptions mo = UndoList[UndoList.Count - 1];
            // The snapshot object itself becomes the setup's options. It is removed from the list
            // so it is not restored a second time.
            CurrentQS.QuantOptions = mo;
            UndoList.RemoveAt(UndoList.Count - 1);
            CreateQSOptionsPanel();
            RunFlatSignal();
        }
        #endregion

        #region GUI Related Methods
        /// <summary>
        /// The option name travels in the text box's Tag. A snapshot is taken before the text is
        /// written, then detection reruns.
        /// </summary>
        private void NewTxtB_Validated(object sender, EventArgs e)
        {
            if (CurrentQS == null) return;
            TextBox txtb = sender as TextBox;
            String OptionName = txtb.Tag as String;
            ModularOption option = CurrentQS.QuantOptions.GetOption(OptionName);
            MakeUndo();

            option.Set(txtb.Text);
            RunFlatSignal();
        }


        /// <summary>
        /// Flat signals are reset before saving, matching the reset done in InitForm.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            FormProject.ResetFlatSignals();
            SaveForm();
        }

        /// <summary>
        /// After reverting, InitForm runs again to restore the navigator, reset flat signals and
        /// regenerate the equations.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            RevertForm();
            InitForm();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Closes through the base form's cancel path.
            CancelForm();
        }

        /// <summary>
        /// Wired to the Undo button.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            RestoreUndo();
        }

        /// <summary>
        /// Wired to Load Profile Defaults. A snapshot is taken first, so Undo can reverse applying
        /// the profile's quant setup defaults to the current setup.
        /// </summary>
        private void toolStripButton4_Click_1(object sender, EventArgs e)
        {
            if (CurrentQS == null) return;
            MakeUndo();
            ModularOptions defaultOptions = ModularOptionDefaults.GetQuantSetupDefaults(FormProfile.Options);
            CurrentQS.QuantOptions.ApplyDefaults(defaultOptions);
        }

        /// <summary>
        /// The list is rebuilt on every opening from the first subdirectory that
        /// Directory.GetDirectories returns under the debug output path. It stays empty when there
        /// is no setup, no path or no subdirectory.
        /// </summary>
        private void toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
        {
            toolStripDropDownButton1.DropDownItems.Clear();
            if (CurrentQS == null) return;
            if (String.IsNullOrEmpty(LADRlibSystem.CurrentDebugOutputPath)) return;
            String[] directories = System.IO.Directory.GetDirectories(LADRlibSystem.CurrentDebugOutputPath);
            if (directories.Length == 0) return;

            String[] files = System.IO.Directory.GetFiles(directories[0]);

            foreach(String file in files) {
                ToolStripMenuItem tsmi = new ToolStripMenuItem(System.IO.Path.GetFileName(file));
                // The full path goes in Tag because the item's text shows only the file name.
                tsmi.Tag = file;
                tsmi.Click += NewItem_Click;
                toolStripDropDownButton1.DropDownItems.Add(tsmi);
            }
        }
        /// <summary>
        /// Opens the chosen CSV in a table viewer owned by this form, without blocking it.
        /// </summary>
        private void NewItem_Click(object sender, EventArgs e) {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            String FilePath = tsmi.Tag as String;
            Helpers.TableViewForm tvf = new Helpers.TableViewForm();
            tvf.LoadCSV(FilePath);
            tvf.Show(this);
        }

        private void toolStripButton5_Click(object sender, EventArgs e) {
            CreateQSOptionsPanel();
        }

        private void toolStripButton6_Click(object sender, EventArgs e) {
            //redo anyway, might not know exactly which options were changed without checking and it's processor intensive to calc it twice in worse case scenarios.
            RunFlatSignal();
        }
        #endregion

        #region TestAutomation
        /// <summary>
        /// The IsBusy guard prevents a second run. Disabling the setup tool strip, which
        /// TuningHasFinished re-enables, also blocks setup changes and other tuning runs meanwhile.
        /// Tab 0 is the major element signal page.
        /// </summary>
        private void tsbAutoTune_Click(object sender, EventArgs e)
        {
            if (!bgwAutoTune.IsBusy) {
                toolStrip2.Enabled = false;
                tabControl1.SelectedIndex = 0;
                bgwAutoTune.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same guard and tool strip lock as the other tuning buttons. It shows the major element
        /// signal page before the worker starts.
        /// </summary>
        private void tsbTuneSingleParam_Click(object sender, EventArgs e)
        {
            if (!bgwTuneSingleParam.IsBusy) {
                toolStrip2.Enabled = false;
                tabControl1.SelectedTab = tpMajElSignal;
                tabControl1.Refresh();
                bgwTuneSingleParam.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Same guard and lock. It shows the trace element page, whose panel the worker updates as
        /// it goes.
        /// </summary>
        private void tsbTraceTune_Click(object sender, EventArgs e)
        {
            if (!bgwTraceTune.IsBusy) {
                toolStrip2.Enabled = false;
                tabControl1.SelectedTab = tpTraceElements;
                tabControl1.Refresh();
                bgwTraceTune.RunWorkerAsync();
            }
        }

        //Fully Auto Tuning---------------------------
        private void bgwAutoTune_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Bisects the slider between 0 and 100 to find the lowest position at which every
            // sampled standard entry keeps its whole interval, then applies a 20% margin. A
            // failing entry means a larger slider position is needed.
            try
            {
                // Returning here leaves Result null, so no popup is shown when no setup is
                // selected.
                if (CurrentQS == null) return;
                String ErrorMessage;
                var TargetEntries = RunAutoTuneChecksAndGetTargets(false, out ErrorMessage);
                if (TargetEntries == null || !String.IsNullOrEmpty(ErrorMessage)) {
                    e.Result = ErrorMessage;
                    return;
                }

                //Number of entries might balloon out of control, so pick out the random subset to process if too many.
                int TrimToNum = ChooseNumToRun(TargetEntries.Count);
                while(TargetEntries.Count > TrimToNum) {
                    TargetEntries.RemoveAt(Rand.NextIntExclusive(TargetEntries.Count)); //uniformly selects something between 0 and Count - 1 inclusive
                }

                //enforce exact match by setting this option
                double OriginalCIDT = CurrentQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").DoubleValue;
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").Set(0);

                // Only the major element stage runs, so each pass or fail reflects the
                // slider-driven multipliers.
                SelectMajorElementTest();
                TuningOptimisationStructure TuningMemory = new TuningOptimisationStructure(TargetEntries);
                double i_upper = 100;
                double i_lower = 0;

                // The gap halves each pass: 100, 50, 25, 12.5, 6.25, 3.125, 1.5625, 0.78, then
                // stops at 0.39, after eight tests.
                while (Math.Abs(i_upper - i_lower) > 0.5) {
                    double i = (i_upper + i_lower) / 2;
                    this.Invoke(new Action(() => {
                        // The setter touches controls, so it runs on the UI thread. It also stores
                        // the multipliers and runs detection once, for whatever entry the
                        // navigator shows. The tuning memory records the unrounded i.
                        SingleValueParam = (int)Math.Round(i);
                    }));
                    bool EntryFailed = false;

                    foreach(AnalysisLogEntry anALE in TargetEntries) {
                        // An entry that already passed at a value no larger than i is assumed to
                        // pass again and is skipped.
                        if (!TuningMemory.KnownToBeValid(anALE, i)) { 
                            this.Invoke(new Action(() => {
                                // The navigator is set on the UI thread because RunFlatSignal
                                // reads the entry from it.
                                analysisLogNavigator1.CurrentAnalysisObject = anALE;
                            }));
                            RunFlatSignal();

                            // Entries with no periods neither fail the test nor get recorded.
                            if (FlatSignalTimeperiodsBefore.Count > 0) { 
                                // Passing means the final periods compare equal to the input, so
                                // the whole standard interval survived.
                                if (!TimePeriodInteractions.Compare(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfter)) {
                                    EntryFailed = true;
                                    break;
                                }

                                //if reached here then the new value works for this scenario so update it in the memory.
                                TuningMemory.UpdateAsValid(anALE, i);
                            }
                        }
                    }

                    // A failure raises the lower bound toward more permissive values; a full pass
                    // lowers the upper bound.
                    if (EntryFailed)
                        i_lower = i;
                    else
                        i_upper = i;
                }

                //restore
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").Set(OriginalCIDT);
                // For example, i_upper 40.625 becomes ceil(48.75) = 49. The setter clamps anything
                // above the maximum to 100.
                this.Invoke(new Action(() => {
                    SingleValueParam = (int)Math.Ceiling(i_upper * 1.2);
                }));
            }
            catch (Exception ex) { e.Result = ex.Message; }
        }

        private void bgwAutoTune_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Finds, for each permitted-noise IP, the smallest value at which all sampled standards
        /// pass with the slider at its maximum. It then widens both by a guard factor, capped at 1,
        /// and writes them back. It aborts with a message if even the most permissive settings
        /// fail.
        /// </summary>
        private void bgwTuneSingleParam_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try {
                if (CurrentQS == null) {
                    e.Result = "No QS selected.";
                    return;
                }

                String ErrorMessage;
                var TargetEntries = RunAutoTuneChecksAndGetTargets(false, out ErrorMessage);
                if (TargetEntries == null || !String.IsNullOrEmpty(ErrorMessage)) {
                    e.Result = ErrorMessage;
                    return;
                }

                //if configured to do internal standard normalisation, run through all the primary standards to make sure they don't choke at maximum permissiveness!
                int TrimToNum = ChooseNumToRun(TargetEntries.Count);
                while (TargetEntries.Count > TrimToNum) {
                    TargetEntries.RemoveAt(Rand.NextIntExclusive(TargetEntries.Count));     //uniformly selects something between 0 and Count - 1 inclusive
                }

                // Only the major element stage runs during this search.
                SelectMajorElementTest();
                // Putting the slider at its maximum gives a fraction of 1.0, so each multiplier
                // equals IP times its option range.
                this.Invoke(new Action(() => {
                    SingleValueParam = trackBar1.Maximum;
                }));

                //enforce exact match by setting this option
                double OriginalCIDT = CurrentQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").DoubleValue;
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").Set(0);

                //with all sex and drugs forced off
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);
                // With both IPs at 1.0 and the slider at its maximum, each multiplier is set to
                // its option maximum before the pre-check.
                SetSingleParameterOptions();

                bool EntryFailed = false;
                // Every sampled entry must pass at the most permissive setting before any search.
                // Unlike the bisection loops below, an entry without periods aborts the run here.
                foreach (AnalysisLogEntry anALE in TargetEntries) {
                    this.Invoke(new Action(() => {
                        analysisLogNavigator1.CurrentAnalysisObject = anALE;
                    }));
                    RunFlatSignal();

                    if (FlatSignalTimeperiodsBefore.Count <= 0) {
                        e.Result = "Can't tune because a secondary RM Analysis Log entry does not contain any intervals.";
                        return;
                    }
                    if(!TimePeriodInteractions.Compare(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfter)) {
                        EntryFailed = true;
                        break;
                    }
                }
                if (EntryFailed) {
                    e.Result = "Can't tune because most permissive settings still fail to select entire secondary RM intervals.";
                    return;
                }

                //use upper and lower bounds to home into the best binary switch state, assuming pass to fail is monotonic with one way the right way.
                double IS_Value = 1.0;
                double MR_Value = 1.0;
                // The IS step runs only when IS signal assessment is on; otherwise IS_Value stays
                // 1.0.
                if (CurrentQS.QuantOptions.GetOption("FlatSignal.002.AssessInternalStandardSignal").BooleanValue) {
                    //Step 1: Internal Standard Permitted Noise value.
                    CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                    CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);

                    ModularOption ModOption = CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise");
                    TuningOptimisationStructure TuningMemory = new TuningOptimisationStructure(TargetEntries);
                    double LowerBound = 0.0;
                    if (ModOption.MinDoubleValue != null) LowerBound = (double)ModOption.MinDoubleValue;

                    double UpperBound = 10.0;
                    if (ModOption.MaxDoubleValue != null) UpperBound = (double)ModOption.MaxDoubleValue;

                    // Stops when the bracket is at most 1/1000 of the starting range. For a 0..10
                    // range that is 0.01, reached after about ten halvings.
                    double bound_limit = (UpperBound - LowerBound) / 1000;
                    while (Math.Abs(UpperBound - LowerBound) > bound_limit) {
                        // A new midpoint is written to the IP option, then
                        // SetSingleParameterOptions turns it into the multiplier and reruns
                        // detection.
                        double TestValue = (UpperBound + LowerBound) / 2.0;
                        ModOption.Set(TestValue);
                        SetSingleParameterOptions();                  //<<<< if this goes wrong it looks like it didn't pick up the right line!!! this isn't other code messsing it up, sequence is
                        //serial and throttled.

                        EntryFailed = false;
                        foreach (AnalysisLogEntry anALE in TargetEntries) {
                            // Reuses passes recorded at values no larger than TestValue, as in the
                            // slider search.
                            if (!TuningMemory.KnownToBeValid(anALE, TestValue)) {
                                this.Invoke(new Action(() => {
                                    analysisLogNavigator1.CurrentAnalysisObject = anALE;
                                }));
                                RunFlatSignal();

                                if (FlatSignalTimeperiodsBefore.Count > 0) {
                                    if (!TimePeriodInteractions.Compare(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfter)) {
                                        EntryFailed = true;
                                        break;
                                    }

                                    //if reached here then the new value works for this scenario so update it in the memory.
                                    TuningMemory.UpdateAsValid(anALE, TestValue);
                                }
                            }
                        }

                        // A full pass lowers the upper bound; a failure raises the lower bound.
                        if (!EntryFailed)
                            UpperBound = TestValue;
                        else
                            LowerBound = TestValue;
                    }
                    IS_Value = ModOption.DoubleValue;     //1.1.1.8 - ensure to use the double value rather than the last test value!
                }

                //Step 2: Mass Ratio Permitted Noise value
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                // Both IPs are reset to 1.0, so the mass ratio search runs with the IS multiplier
                // back at its slider maximum, whatever step 1 found.
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);
                {
                    ModularOption ModOption = CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise");
                    TuningOptimisationStructure TuningMemory = new TuningOptimisationStructure(TargetEntries);
                    double LowerBound = 0.0;
                    if (ModOption.MinDoubleValue != null) LowerBound = (double)ModOption.MinDoubleValue;

                    double UpperBound = 10.0;
                    if (ModOption.MaxDoubleValue != null) UpperBound = (double)ModOption.MaxDoubleValue;

                    double bound_limit = (UpperBound - LowerBound) / 1000;
                    while (Math.Abs(UpperBound - LowerBound) > bound_limit) {
                        double TestValue = (UpperBound + LowerBound) / 2.0;
                        // Same bisection as step 1, now on the mass ratio IP.
                        ModOption.Set(TestValue);
                        SetSingleParameterOptions();

                        EntryFailed = false;
                        foreach (AnalysisLogEntry anALE in TargetEntries) {
                            if(!TuningMemory.KnownToBeValid(anALE, TestValue)) { 
                                this.Invoke(new Action(() => {
                                    analysisLogNavigator1.CurrentAnalysisObject = anALE;
                                }));
                                RunFlatSignal();

                                if (FlatSignalTimeperiodsBefore.Count > 0) {
                                    if (!TimePeriodInteractions.Compare(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfter)) {
                                        EntryFailed = true;
                                        break;
                                    }
                                    TuningMemory.UpdateAsValid(anALE, TestValue);
                                }
                            }
                        }

                        if(!EntryFailed)
                            UpperBound = TestValue;
                        else
                            LowerBound = TestValue;
                    }
                    MR_Value = ModOption.DoubleValue;     //1.1.1.8 - ensure to use the double value rather than the last test value!
                }


                // The guard factor is reduced below so that the largest found IP times it does not
                // go above 1.
                double ISExtraMult = 5.0;               //a great big guard band even when these parameters are on the limit!
                List<double> MultValues = new List<double>();

                // The IS value is included only when IS assessment is on; the mass ratio value is
                // always included.
                if (CurrentQS.QuantOptions.GetOption("FlatSignal.002.AssessInternalStandardSignal").BooleanValue) MultValues.Add(IS_Value); {
                    MultValues.Add(MR_Value);
                }
                double MaximumMultValue = MultValues.Max();

                // For example, IS 0.05 and MR 0.1 give a maximum of 0.1, a permitted factor of 10
                // and a guard factor of 5, so IS becomes 0.05 * 5 * 1.25 = 0.3125 and MR becomes
                // 0.5. With MR 0.4 the factor drops to 2.5 and MR becomes 1.0. A maximum of 0
                // gives infinity here, so the factor stays 5.
                double MaximumPermittedExtraMult = 1.0 / MaximumMultValue;
                if (ISExtraMult > MaximumPermittedExtraMult) ISExtraMult = MaximumPermittedExtraMult;       //if maximum multiplier value is above one then don't push past the limit by ISExtraMult!

                double CanCheat_MinimumThreshold = 0.001;        //no less than 0.001 for min bleeding error!
                // IS gets an extra 1.25 over MR. Both results are capped at 1.0 and raised to at
                // least 0.001.
                IS_Value = IS_Value * ISExtraMult * 1.25;
                if (IS_Value > 1.0) IS_Value = 1.0;
                if (IS_Value <= CanCheat_MinimumThreshold) IS_Value = CanCheat_MinimumThreshold;
                MR_Value = MR_Value * ISExtraMult;
                if (MR_Value > 1.0) MR_Value = 1.0;
                if (MR_Value <= CanCheat_MinimumThreshold) MR_Value = CanCheat_MinimumThreshold;


                // The final IP values are stored on the setup, and the panel and gbSingleParam
                // state follow from them.
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_InternalStandardPermittedNoise").Set(IS_Value);
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.SingleParam.IP_MassRatioPermittedNoise").Set(MR_Value);

                //restore restore
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").Set(OriginalCIDT);
                // The slider is still at its maximum here, so this writes the final multipliers
                // from the new IPs and reruns detection.
                SetSingleParameterOptions();
            }
            catch(Exception ex) { e.Result = ex.Message; }
        }

        private void bgwTuneSingleParam_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Bisects the trace element standard-deviation threshold down to 1/100 of its range. It
        /// looks for the smallest value at which every sampled standard keeps its whole interval,
        /// then applies a 10% margin.
        /// </summary>
        private void bgwTraceTune_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try {
                if (CurrentQS == null) {
                    e.Result = "No QS selected.";
                    return;
                }
                String ErrorMessage;
                var TargetEntries = RunAutoTuneChecksAndGetTargets(false, out ErrorMessage);
                if (TargetEntries == null || !String.IsNullOrEmpty(ErrorMessage)) {
                    e.Result = ErrorMessage;
                    return;
                }

                //Number of entries might balloon out of control, so pick out the random subset to process if too many.
                int TrimToNum = ChooseNumToRun(TargetEntries.Count);
                while (TargetEntries.Count > TrimToNum) {
                    TargetEntries.RemoveAt(Rand.NextIntExclusive(TargetEntries.Count));     //uniformly selects something between 0 and Count - 1 inclusive
                }

                // Only the trace element stage runs, with interval selection set to "CleanSignal"
                // for the search.
                SelectTraceElementTest();
                CurrentQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.IntervalSelection").Set("CleanSignal");
                ModularOption TraceThreshold = CurrentQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.NumStdDevToAccept");       //enough to stress test it that it barely picks up
                TuningOptimisationStructure TuningMemory = new TuningOptimisationStructure(TargetEntries);

                double LowerBound = 0.0;
                if (TraceThreshold.MinDoubleValue != null) LowerBound = (double)TraceThreshold.MinDoubleValue;

                double UpperBound = 10.0;
                if (TraceThreshold.MaxDoubleValue != null) UpperBound = (double)TraceThreshold.MaxDoubleValue;

                // For a 0..10 range the stopping width is 0.1, reached after about seven halvings.
                double bound_limit = (UpperBound - LowerBound) / 100;
                while (Math.Abs(UpperBound - LowerBound) > bound_limit) {
                    double TestValue = (UpperBound + LowerBound) / 2.0;
                    TraceThreshold.Set(TestValue);

                    // The panel is refreshed on each trial so the threshold being tested stays
                    // visible.
                    this.Invoke(new Action(() => {
                        mopTraceElements.UpdateControlsFromOptions();
                        mopTraceElements.Refresh();
                    }));

                    bool EntryFailed = false;
                    foreach (AnalysisLogEntry anALE in TargetEntries) {
                        if (!TuningMemory.KnownToBeValid(anALE, TestValue)) {
                            this.Invoke(new Action(() => {
                                analysisLogNavigator1.CurrentAnalysisObject = anALE;
                            }));
                            RunFlatSignal();

                            if (FlatSignalTimeperiodsBefore.Count > 0) {
                                if (!TimePeriodInteractions.Compare(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfter)) {
                                    EntryFailed = true;
                                    break;
                                }
                                TuningMemory.UpdateAsValid(anALE, TestValue);
                            }
                        }
                    }

                    // A full pass lowers the upper bound. For example, a final UpperBound of 2.5
                    // is stored as 2.75.
                    if (!EntryFailed)
                        UpperBound = TestValue;
                    else
                        LowerBound = TestValue;
                }

                //restore, with a safety margin because this automated process seems to remove too many intervals for some reason.
                TraceThreshold.Set(UpperBound * 1.1);
                this.Invoke(new Action(() => {
                    mopTraceElements.UpdateControlsFromOptions();
                    mopTraceElements.Refresh();
                }));

            }
            catch (Exception ex) { e.Result = ex.Message; }
        }

        private void bgwTraceTune_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Same guard and tool strip lock as the other tuning buttons, showing the major element
        /// signal page.
        /// </summary>
        private void toolStripButton5_Click_1(object sender, EventArgs e)     //min signal error finder
        {
            if (!bgwMinSignalError.IsBusy) {
                toolStrip2.Enabled = false;
                tabControl1.SelectedTab = tpMajElSignal;
                tabControl1.Refresh();
                bgwMinSignalError.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Collects the integration periods of all target standards, with calibration standards
        /// always included. It passes them to the minimum signal error routine and averages the
        /// smallest 75% of the returned values. The result is written to every quant setup in the
        /// project.
        /// </summary>
        private void bgwMinSignalError_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try {
                if (CurrentQS == null) {
                    e.Result = "No QS selected.";
                    return;
                }

                String ErrorMessage;
                var TargetEntries = RunAutoTuneChecksAndGetTargets(true, out ErrorMessage);
                if (TargetEntries == null || !String.IsNullOrEmpty(ErrorMessage)) {
                    e.Result = ErrorMessage;
                    return;
                }

                List<TimePeriod> Targets = new List<TimePeriod>();
                foreach (AnalysisLogEntry ALE in TargetEntries)
                    Targets.AddRange(ALE.IntegrationPeriods);

                // With SaveFiles false the file branch is skipped. When true, a new debug path is
                // generated and each value is appended as one line of final_minsignalerror.csv.
                bool SaveFiles = false;     //use this to save info about each fault for spreadsheet analysis and plotting of results
                List< double > bgs = FlatSignal_MinSignalError.RunFlatSignal_MinSignalError(FormProject, CurrentQS, Targets, SaveFiles);

                if(SaveFiles) {
                    LADRlibSystem.GenerateNewDebugOutputPath();
                    foreach(double val in bgs) {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(val.ToString());
                        sb.Append(Environment.NewLine);
                        System.IO.File.AppendAllText(System.IO.Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "final_minsignalerror.csv"), sb.ToString());
                    }
                }

                //calculate the average of the 75% smallest values.
                double AverageValue = 0;
                // Averages the smallest 75% of the values, floored but at least one. Example: 10
                // values average the 7 smallest.
                if(bgs.Count>0) {
                    bgs.Sort();
                    int NumToAvg = Math.Max(1, (int)Math.Floor(bgs.Count * 0.75));
                    var Constrained = new List<double>();
                    for (int i = 0; i < NumToAvg; i++) {
                        Constrained.Add(bgs[i]);
                    }
                    AverageValue = Constrained.Average();
                }

                // Applied to every quant setup in the project, not just CurrentQS. An empty result
                // list writes 0.
                foreach(QuantSetup qs in FormProject.QuantificationSetups.QuantSetups) {
                    qs.QuantOptions.GetOption("FlatSignal.001.MinSignalError").Set(AverageValue);
                }

                // The panel and chart are updated on the UI thread after the options change.
                this.Invoke(new Action(() => {
                    mopMajElements.UpdateControlsFromOptions();
                    mopMajElements.Refresh();
                    UpdateGUI();
                }));
            }
            catch (Exception ex) { e.Result = ex.Message; }
        }

        private void bgwMinSignalError_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        //---------AUTO TUNING--------------
        public int ChooseNumToRun(int TotalNum)
        {
            // Entries below 30 are all kept; above that, half of the excess is kept, using integer
            // division. For example, 50 gives 40, 31 gives 30 and 100 gives 65.
            const int MaxSimpleToRun = 30;
            const int RemoveOn = 2;
            if (TotalNum < MaxSimpleToRun) return TotalNum;
            return MaxSimpleToRun + (TotalNum - MaxSimpleToRun) / RemoveOn;
        }

        /// <summary>
        /// Returns false at the first entry whose non-empty input periods are not all kept, and
        /// true otherwise. It skips entries without periods and leaves the navigator on the last
        /// entry checked.
        /// </summary>
        private bool CheckFlatSignalOnEntries(List<AnalysisLogEntry> TargetEntries)
        {
            foreach (AnalysisLogEntry anALE in TargetEntries) {
                this.Invoke(new Action(() => {
                    analysisLogNavigator1.CurrentAnalysisObject = anALE;
                }));
                RunFlatSignal();

                if (FlatSignalTimeperiodsBefore.Count > 0 && !TimePeriodInteractions.Compare(FlatSignalTimeperiodsBefore, FlatSignalTimeperiodsAfter)) {
                    return false;
                }
            }
            return true;
        }

        //---------AUTO TUNING--------------
        private void TuningHasFinished(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after any worker finishes. It restores all three stages, which
            // the workers narrowed, and re-enables the setup tool strip. DoWork catches exceptions
            // and stores their message as Result, so they appear in the same warning popup as the
            // plain error strings.
            SelectAllTests();
            toolStrip2.Enabled = true;

            if (e.Result != null) {
                if (e.Result is String) {
                    String ErrorMessage = e.Result as String;
                    Helpers.CrossThreadDialogManager.ShowPopUp(this, ErrorMessage, "Tune Result", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            UpdateGUI();
        }

        /// <summary>
        /// Returns null with a message when no setup is selected or no standard entries are found.
        /// Otherwise it returns the list with an empty message, and callers check both.
        /// </summary>
        private List<AnalysisLogEntry> RunAutoTuneChecksAndGetTargets(bool ForceAddCalStds, out String ErrorMessage)
        {
            if (CurrentQS == null) {
                ErrorMessage = "No QS selected.";
                return null;
            }

            List<AnalysisLogEntry> TargetEntries = TuningGetTargetEntries(ForceAddCalStds);

            if (TargetEntries.Count <= 0) {
                ErrorMessage = "No secondary or primary standard ablations are present in the Analysis Log.";
                return null;
            }

            ErrorMessage = "";
            return TargetEntries;
        }

        /// <summary>
        /// Targets are the analysis entries whose containing logbook sample is a standard named
        /// among the setup's secondary RMs. Calibration RMs are added when forced or when the setup
        /// has no secondary RMs.
        /// </summary>
        private List<AnalysisLogEntry> TuningGetTargetEntries(bool ForceAddCalStds)
        {
            //Software targets based on CurrentQS's secondarys
            var SecStdNames = CurrentQS.GetAllSecondaryRMs();
            // The single | evaluates both sides; with these plain reads the result equals ||.
            if(ForceAddCalStds | SecStdNames.Count <= 0)
                SecStdNames.AddRange(CurrentQS.GetAllCalibrationRMs());

            List<AnalysisLogEntry> TargetEntries = new List<AnalysisLogEntry>();

            //foreach log entry
            foreach (AnalysisLogEntry anALE in FormProject.AnalysisLog.AnalysisList) {
                LogBookEntry LBE = FormProject.LogBookLedger.GetContainingSample(anALE.IntegrationPeriods);

                if (LBE.LogBookEntryType.IsAStandard() & SecStdNames.Contains(LBE.SRMName)) {   //& means do both (redundant because && shortcircuits but doesn't matter that much)
                    TargetEntries.Add(anALE);
                }
            }

            return TargetEntries;
        }
        #endregion

        #region Tuning Memory
        /// <summary>
        /// Records, for each target entry, the smallest value at which it has passed, with NaN
        /// meaning not yet tested. The bisection loops use it to skip reruns: an entry that passed
        /// at 5 is skipped at 7 but rerun at 3.
        /// </summary>
        public class TuningOptimisationStructure
        {
            List<TuningOptEntry> History;

            public TuningOptimisationStructure(List<AnalysisLogEntry> TargetEntries)
            {
                History = new List<TuningOptEntry>();
                foreach (AnalysisLogEntry anALE in TargetEntries)
                    History.Add(new TuningOptEntry(anALE, double.NaN));
            }

            //an entry is known to pass if it already passed at a value no larger than the test value
            public bool KnownToBeValid(AnalysisLogEntry anALE, double TestValue)
            {
                TuningOptEntry entry = GetEntry(anALE);
                // Entries not found by reference in History never count as known.
                if (entry == null) return false;
                if (!entry.IsValid()) return false;
                return entry.Value <= TestValue;
            }

            /// <summary>
            /// Adds unknown entries, fills untested ones and otherwise keeps the smaller value. For
            /// example, 5 then 3 leaves 3, and 5 then 7 leaves 5.
            /// </summary>
            public void UpdateAsValid(AnalysisLogEntry anALE, double NewValue)
            {
                TuningOptEntry entry = GetEntry(anALE);
                if (entry == null) {
                    History.Add(new TuningOptEntry(anALE, NewValue));
                    return;
                }
                if (!entry.IsValid()) {
                    entry.Value = NewValue;
                    return;
                }
                if (NewValue < entry.Value) entry.Value = NewValue;
            }

            private TuningOptEntry GetEntry(AnalysisLogEntry anALE)
            {
                foreach (TuningOptEntry entry in History) {
                    // Matching is by reference, so callers must pass the same AnalysisLogEntry
                    // objects given to the constructor; equal copies do not match.
                    if (ReferenceEquals(entry.ALE, anALE)) return entry;
                }
                return null;
            }

            public class TuningOptEntry
            {
                public AnalysisLogEntry ALE;
                /// <summary>
                /// Smallest passing value so far, or NaN when untested.
                /// </summary>
                public double Value;

                public TuningOptEntry(AnalysisLogEntry _ALE, double _Value)
                {
                    ALE = _ALE;
                    Value = _Value;
                }

                /// <summary>
                /// NaN marks an untested entry, and infinity is treated as unknown as well.
                /// </summary>
                public bool IsValid()
                {
                    return !double.IsNaN(Value) && !double.IsInfinity(Value);
                }
            }
        }
        #endregion
    }
}
