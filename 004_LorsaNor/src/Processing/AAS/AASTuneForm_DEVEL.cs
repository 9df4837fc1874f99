/*
 * Provides an interactive window for tuning the AAS options of one quant setup and seeing their
 * effect on a single analysis log entry drawn on a chart. The user picks a setup, which binds two
 * option panels and a composition configurator to that setup's options. Every edit or slider move
 * calls RunAAS, which runs the selected AAS stages on the navigator's entry and stores the
 * integration periods before the run and after each stage. UpdateGUI then colours what each stage
 * removed. Four background workers tune options automatically; most bisect a value over
 * standard-reference entries, rerunning RunAAS for each candidate and accepting it when the output
 * periods equal the input. The workers change CurrentQS options from a worker thread and reach
 * controls only through Invoke, and the period lists and CurrentTests are shared between them and
 * the UI handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.MathLib;
using LADRlib.Util;
using LorsaNor.Helpers;
using LADRlib.Chem;
using LADRlib.Plotting;
using LADRlib.Misc;
using LADRlib.Processing.MinSignalError;
using LADRlib.Processing.AAS;
using LorsaNor.SettingsAndOptions;
using LorsaNor.QuantSetups;
using LorsaNor.AnalysisLog;

namespace LorsaNor.Processing.AAS
{
    /// <summary>
    /// Inherits from LorsaNorForm, which supplies FormProject, FormProfile,
    /// EstablishProfileAndProject, GenericAsync and the Save, Revert and Cancel form actions used
    /// below.
    /// </summary>
    public class AASTuneForm_DEVEL : LorsaNorForm
    {
        /// <summary>
        /// Stack of snapshots of CurrentQS.QuantOptions. MakeUndo pushes a clone before an edit and
        /// RestoreUndo pops the newest one. SetCurrentQS clears the stack, so a snapshot never
        /// belongs to a different setup.
        /// </summary>
        List<ModularOptions> UndoList = new List<ModularOptions>();

        QuantSetup CurrentQS;
        ProjectSecStdCorrections SecStdCorrections;
        /// <summary>
        /// Integration periods of the current entry before AAS, then after the major-element,
        /// composition and trace-element stages. RunAAS fills them and UpdateGUI compares each
        /// consecutive pair. The tuning workers compare the first list with the last to decide
        /// whether a candidate passes.
        /// </summary>
        List<TimePeriod> AASTimeperiodsBefore = new List<TimePeriod>();
        List<TimePeriod> AASTimeperiodsAfterMajorElements = new List<TimePeriod>();
        List<TimePeriod> AASTimeperiodsAfterComposition = new List<TimePeriod>();
        List<TimePeriod> AASTimeperiodsAfter = new List<TimePeriod>();

        /// <summary>
        /// Stages passed to FindAASs on each RunAAS call. Starts with all three. The workers narrow
        /// it to the stage being tuned, and TuningHasFinished puts all three back.
        /// </summary>
        public List<LADRlib.Processing.AAS.AAS.AASTestType> CurrentTests = new List<LADRlib.Processing.AAS.AAS.AASTestType>() { LADRlib.Processing.AAS.AAS.AASTestType.MajorElements, LADRlib.Processing.AAS.AAS.AASTestType.Composition, LADRlib.Processing.AAS.AAS.AASTestType.TraceElements };

        /// <summary>
        /// Besides binding the form to the profile and project, builds the "Choose QS" menu and
        /// hooks child-control events. No setup is selected yet, so CurrentQS stays null until a
        /// menu item is clicked.
        /// </summary>
        public AASTuneForm_DEVEL(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            //Add menu items for all the quant setups
            tsddbChooseQS.DropDownItems.Clear();
            // Each item's text is the setup's UniqueName, which is what NewItem_Click1 passes to
            // SetCurrentQS for the lookup by name.
            foreach (QuantSetup QSI in FormProject.QuantificationSetups.QuantSetups)
            {
                ToolStripMenuItem NI = new ToolStripMenuItem(QSI.UniqueName);
                NI.Click += new EventHandler(NewItem_Click1);
                tsddbChooseQS.DropDownItems.Add(NI);
            }

            // Any navigator edit, such as moving to another entry, reruns AAS so the chart
            // reflects the newly selected entry.
            analysisLogNavigator1.WasEdited += AnalysisLogNavigator1_WasEdited;

            // Composition rule edits only redraw. They do not rerun AAS until something else
            // triggers RunAAS.
            cocMajElements.WasEdited += CompositionRuleConfigurator1_WasEdited;

            // Without this the coloured periods that UpdateGUI hands to the chart would not be
            // displayed.
            dataChart1.simpleDataChart.SetShowHighlightTimeperiods(true);
        }

        private void CompositionRuleConfigurator1_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void AnalysisLogNavigator1_WasEdited(object sender, EventArgs e)
        {
            RunAAS();
        }

        /// <summary>
        /// Returns an empty string when no setup is chosen, so the label and the menu tick logic
        /// need no null checks.
        /// </summary>
        private string GetCurrentQSName()
        {
            if (CurrentQS == null)
            {
                return "";
            }

            return CurrentQS.UniqueName;
        }

        /// <summary>
        /// Does nothing when the name resolves to the setup already selected. Otherwise it switches
        /// setups, restores the slider, drops undo history, rebuilds the option panels,
        /// re-highlights the new setup's major-element masses and reruns AAS. An unknown name gives
        /// null, which clears the panels through CreateQSOptionsPanel.
        /// </summary>
        private void SetCurrentQS(string QSname)
        {
            QuantSetup NewQS = FormProject.QuantificationSetups.GetByName(QSname);

            if (NewQS != CurrentQS)
            {
                if (NewQS != null)
                {
                    // CurrentQS is nulled before the slider is moved so that
                    // SetSingleParameterOptions, called from the SingleValueParam setter, returns
                    // at once. Without this it would write options into the old setup and run AAS
                    // with it.
                    CurrentQS = null;
                    double PercentLastUsed = NewQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.LastUsed").DoubleValue;

                    // Maps the stored fraction back onto the slider. With the designer range of 0
                    // to 100 and LastUsed 0.25: 0 + (int)(0.25 × 100) = 25. The cast truncates, so
                    // 0.257 also gives 25.
                    int ValLastUsed = trackBar1.Minimum + (int)(PercentLastUsed * (trackBar1.Maximum - trackBar1.Minimum));
                    SingleValueParam = ValLastUsed;
                }

                CurrentQS = NewQS;
                // Undo snapshots hold options of the previous setup and must not be restored onto
                // the new one.
                UndoList.Clear();
                tslCurrentQS.Text = GetCurrentQSName();
                CreateQSOptionsPanel();

                // All masses are un-highlighted first so highlights from the previous setup do not
                // linger on the chart.
                FormProject.MassPlottingParams.UnHiLightAllMasses();
                foreach (Isotope NewIso in AASHelpers.GetMajorElementMasses(FormProject, CurrentQS))
                {
                    FormProject.MassPlottingParams.HiLightMass(NewIso);
                }

                // Reruns the analysis so the chart shows the new setup's result for the current
                // entry.
                this.RunAAS();
            }
        }

        /// <summary>
        /// User slider movement goes through the property setter so the numeric box and the setup's
        /// options stay in step.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            SingleValueParam = trackBar1.Value;
        }

        /// <summary>
        /// The decimal value is truncated to an int. The setter then clamps it to the slider's
        /// range.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            SingleValueParam = (int)numericUpDown1.Value;
        }

        /// <summary>
        /// The slider value is the single source of truth. The setter clamps out-of-range input,
        /// for example 150 becomes 100 with the designer maximum. It then writes both controls and
        /// pushes the new position into the setup's options, which also reruns AAS.
        /// </summary>
        public int SingleValueParam
        {
            get
            {
                return trackBar1.Value;
            }
            set
            {
                if (value > trackBar1.Maximum)
                {
                    value = trackBar1.Maximum;
                }
                if (value < trackBar1.Minimum)
                {
                    value = trackBar1.Minimum;
                }

                // Both handlers are detached while the controls are written. Assigning
                // numericUpDown1.Value would otherwise raise ValueChanged and re-enter this
                // setter.
                numericUpDown1.ValueChanged -= numericUpDown1_ValueChanged;
                trackBar1.Scroll -= trackBar1_Scroll;

                trackBar1.Value = value;
                numericUpDown1.Value = value;

                trackBar1.Refresh();
                numericUpDown1.Refresh();

                numericUpDown1.ValueChanged += numericUpDown1_ValueChanged;
                trackBar1.Scroll += trackBar1_Scroll;

                // Every set, including ones made by the tuning workers, ends in
                // SetSingleParameterOptions and therefore in a full RunAAS.
                SetSingleParameterOptions();
            }
        }

        /// <summary>
        /// Converts the slider position to a fraction, hands it to
        /// AASSingleParam.SetSingleParameterOptions to derive the setup's options, refreshes the
        /// major-element panel and reruns AAS. The tuning workers call this from a background
        /// thread, hence the Invoke branches.
        /// </summary>
        private void SetSingleParameterOptions()
        {
            if (CurrentQS == null)
            {
                return;
            }

            // Fraction = value / (Maximum − Minimum). With the designer range 0 to 100, a value of
            // 25 gives 0.25 and the maximum gives 1.0.
            double SingleParameter = 1;

            // The slider can only be read on the UI thread. Invoke blocks until the lambda has set
            // SingleParameter, so the value is ready on the next line.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    SingleParameter = (double)trackBar1.Value / (trackBar1.Maximum - trackBar1.Minimum);
                }));
            }
            else
            {
                SingleParameter = (double)trackBar1.Value / (trackBar1.Maximum - trackBar1.Minimum);
            }
            //============================

            AASSingleParam.SetSingleParameterOptions(CurrentQS, SingleParameter);

            // The panels must show the option values just derived, and their controls are likewise
            // updated on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    mopMajElements.UpdateControlsFromOptions();
                    mopTraceElements.Refresh();
                }));
            }
            else
            {
                mopMajElements.UpdateControlsFromOptions();
                mopTraceElements.Refresh();
            }

            this.RunAAS();
        }

        /// <summary>
        /// Describes which options of CurrentQS each panel shows, their labels, their grouping and
        /// their enable dependencies, then binds the panels to CurrentQS.QuantOptions.Options.
        /// RestoreUndo replaces that options object, so it calls this again to rebind. With no
        /// setup it clears both panels after handing null to the composition configurator.
        /// </summary>
        private void CreateQSOptionsPanel()
        {
            cocMajElements.SetWorkingQS(CurrentQS);

            if (CurrentQS == null)
            {
                mopMajElements.ClearControls();
                mopTraceElements.ClearControls();
                return;
            }

            // Two parallel structures: AllAppearances holds the display settings for each option
            // name, and Groups holds the group titles with the option names in display order. An
            // option is normally added to both. SetUpTimeAndSweepLimits does this for each pair it
            // adds.
            List<ModularOptionsPanel.ModularOptionAppearanceOptions> AllAppearances = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();

            List<Tuple<string, List<string>>> Groups = new List<Tuple<string, List<string>>>();

            //AAS Peak Identification    

            List<string> AASGroup1 = new List<string>(); ;
            Groups.Add(new Tuple<string, List<string>>("Major Element Signal Selection", AASGroup1));

            //TargetMasses
            AASGroup1.Add("AAS.002.MajSignals.TargetMasses");
            // Shown as a mass picker that requires at least one major-element mass.
            ModularOptionsPanel.ModularOptionAppearanceOptions NewOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.TargetMasses", "Major Element Masses", ModularOptionsPanel.SpecialControlType.MassList);
            NewOption.NumMassesMin = 1;
            NewOption.NumMassesMax = -1;
            AllAppearances.Add(NewOption);

            //SmoothingStyle
            AASGroup1.Add("AAS.002.MajSignals.SmoothingStyle");
            ModularOptionsPanel.ModularOptionAppearanceOptions SmoothingStyleAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.SmoothingStyle", "Smoothing Style");
            AllAppearances.Add(SmoothingStyleAppearanceOption);

            //SmoothingTimeConstant
            AASGroup1.Add("AAS.002.MajSignals.SmoothingTimeConstant");
            ModularOptionsPanel.ModularOptionAppearanceOptions SmoothingTimeConstantAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.SmoothingTimeConstant", "Smoothing Time Constant");
            AllAppearances.Add(SmoothingTimeConstantAppearanceOption);

            // Adds the minimum interval as a sweep count and a duration in seconds. Editing either
            // one runs CheckAASSettings.
            SetUpTimeAndSweepLimits
            (
                "AAS.002.MajSignals.MinimumIntervalDataPoints",
                "AAS.002.MajSignals.MinimumIntervalTime",
                "Minimum Interval (# sweeps)",
                "Minimum Interval (s)",
                AASGroup1,
                AllAppearances
            );

            //AssessInternalStandardSignal
            AASGroup1.Add("AAS.002.MajSignals.AssessInternalStandardSignal");
            ModularOptionsPanel.ModularOptionAppearanceOptions AssessInternalStandardSignalAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.AssessInternalStandardSignal", "Assess IS Signal");
            AllAppearances.Add(AssessInternalStandardSignalAppearanceOption);

            //InternalStandardPermittedNoiseMultiplier
            AASGroup1.Add("AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier");
            ModularOptionsPanel.ModularOptionAppearanceOptions InternalStandardPermittedNoiseMultiplierAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier", "IS Noise (x Counting Stats. Unc.)");
            AllAppearances.Add(InternalStandardPermittedNoiseMultiplierAppearanceOption);

            //MassRatioPermittedNoiseMultiplier
            AASGroup1.Add("AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier");
            ModularOptionsPanel.ModularOptionAppearanceOptions MassRatioPermittedNoiseMultiplierAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier", "Mass Ratio Noise (x Counting Stats. Unc.)");
            AllAppearances.Add(MassRatioPermittedNoiseMultiplierAppearanceOption);

            //Critical SEM Threshold
            AASGroup1.Add("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold");
            ModularOptionsPanel.ModularOptionAppearanceOptions CombiningIntervalDifferenceThresholdAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold", "Interval Combination SEM Threshold");
            AllAppearances.Add(CombiningIntervalDifferenceThresholdAppearanceOption);

            // Second group on the same panel, holding the general clean-up options.
            List<string> CleanupGroup = new List<string>();
            Groups.Add(new Tuple<string, List<string>>("Signal Clean Up (AAS)", CleanupGroup));
            CleanupGroup.Add("AAS.002.General.NumCleanUpPasses");
            AllAppearances.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.NumCleanUpPasses", "Number of Passes"));
            CleanupGroup.Add("AAS.002.General.MinSignalError");
            AllAppearances.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.MinSignalError", "Minimum Signal Error"));
            CleanupGroup.Add("AAS.002.General.SignalCleanUpThreshold");
            AllAppearances.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.SignalCleanUpThreshold", "Signal Threshold"));

            // Enable rules for the panel. The smoothing time constant is enabled only while
            // SmoothingStyle equals "TimeBasedMedian". The IS noise multiplier is enabled only
            // while AssessInternalStandardSignal is true. Neither rule supplies code to run when
            // its condition fails.
            List<ModularOptionsPanel.ModularOptionDependencyTrigger> ODTs = new List<ModularOptionsPanel.ModularOptionDependencyTrigger>();

            ModularOptionsPanel.ModularOptionDependencyTrigger ODT1 = new ModularOptionsPanel.ModularOptionDependencyTrigger(
                "AAS.002.MajSignals.SmoothingStyle", //OptionName
                "TimeBasedMedian", //EnableValue
                new List<string>() { "AAS.002.MajSignals.SmoothingTimeConstant" }, //OptionNamesForEnable
                null); //FailAppearanceCodeToRun

            ODTs.Add(ODT1);

            ModularOptionsPanel.ModularOptionDependencyTrigger ODT2 = new ModularOptionsPanel.ModularOptionDependencyTrigger(
                "AAS.002.MajSignals.AssessInternalStandardSignal", //OptionName
                true, //EnableValue
                new List<string>() { "AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier" }, //OptionNamesForEnable
                null); //FailAppearanceCodeToRun

            ODTs.Add(ODT2);

            // The panel edits the setup's Options collection in place, so edits go straight into
            // CurrentQS.
            mopMajElements.InitControl(FormProject, CurrentQS.QuantOptions.Options, AllAppearances, Groups, ODTs);

            // Trace-element panel, built the same way as the major-element one but with its own
            // lists.
            List<ModularOptionsPanel.ModularOptionAppearanceOptions> AllTraceAppearances = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();

            List<Tuple<string, List<string>>> TraceGroups = new List<Tuple<string, List<string>>>();

            List<string> IntervalSelection = new List<string>(); ;
            TraceGroups.Add(new Tuple<string, List<string>>("Major Element Signal Selection", IntervalSelection));

            //IntervalSelection
            IntervalSelection.Add("AAS.002.TraceElements.IntervalSelection");
            ModularOptionsPanel.ModularOptionAppearanceOptions TEIntervalSelectAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.TraceElements.IntervalSelection", "Interval Selection");
            AllTraceAppearances.Add(TEIntervalSelectAppearanceOption);

            //TargetMasses
            IntervalSelection.Add("AAS.002.TraceElements.TargetMasses");
            ModularOptionsPanel.ModularOptionAppearanceOptions TraceNewOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.TraceElements.TargetMasses", "Trace Element Masses", ModularOptionsPanel.SpecialControlType.MassList);
            TraceNewOption.NumMassesMin = -1;
            TraceNewOption.NumMassesMax = -1;
            AllTraceAppearances.Add(TraceNewOption);

            //Threshold
            IntervalSelection.Add("AAS.002.TraceElements.NumStdDevToAccept");
            ModularOptionsPanel.ModularOptionAppearanceOptions ThresholdAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.TraceElements.NumStdDevToAccept", "Threshold (Num. Std. Deviations)");
            AllTraceAppearances.Add(ThresholdAppearanceOption);

            // Three sweep and seconds pairs follow: the minimum input timeperiod, the minimum
            // inclusion length and the minimum clean output. All three use the same
            // CheckAASSettings callback.
            SetUpTimeAndSweepLimits
            (
                "AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints",
                "AAS.002.TraceElements.MinTimeperiodToWorkOnDuration",
                "Minimum Interval (# sweeps)",
                "Minimum Input Timeperiod (s)",
                IntervalSelection,
                AllTraceAppearances
            );

            SetUpTimeAndSweepLimits
            (
                "AAS.002.TraceElements.MinInclusionDataPoints",
                "AAS.002.TraceElements.MinInclusionDuration",
                "Minimum Inclusion Length (# sweeps)",
                "Minimum Inclusion Length (s)",
                IntervalSelection,
                AllTraceAppearances
            );

            SetUpTimeAndSweepLimits
            (
                "AAS.002.TraceElements.MinCleanSignalDataPoints",
                "AAS.002.TraceElements.MinCleanSignalDuration",
                "Minimum Output (# sweeps)",
                "Minimum Ouput Timeperiod (s)",
                IntervalSelection,
                AllTraceAppearances
            );

            IntervalSelection.Add("AAS.002.TraceElements.MaxInclusionDensity");
            ModularOptionsPanel.ModularOptionAppearanceOptions MaxInclusionDensityAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.TraceElements.MaxInclusionDensity", "Maximum Inclusion Density (# / sweep)");
            AllTraceAppearances.Add(MaxInclusionDensityAppearanceOption);

            // The trace panel has no enable rules. An empty list is passed rather than null.
            List<ModularOptionsPanel.ModularOptionDependencyTrigger> NoODTs = new List<ModularOptionsPanel.ModularOptionDependencyTrigger>();

            mopTraceElements.InitControl(FormProject, CurrentQS.QuantOptions.Options, AllTraceAppearances, TraceGroups, NoODTs);
        }

        /// <summary>
        /// Appends a sweep-count option and then a time option to the group, in that order, and
        /// registers an appearance for each. Both get CodeToRunOnChange bound to CheckAASSettings,
        /// so an edit to either lets the library check the settings and refresh the panels.
        /// </summary>
        private void SetUpTimeAndSweepLimits
        (
            string NumSweepsOptionName,
            string TimeOptionName,
            string NumSweepsOptionDesc,
            string TimeOptionDesc,
            List<string> Group,
            List<ModularOptionsPanel.ModularOptionAppearanceOptions> Appearances
        )
        {
            //MinimumIntervalDataPoints
            Group.Add(NumSweepsOptionName);
            ModularOptionsPanel.ModularOptionAppearanceOptions MinimumIntervalDataPointsAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions(NumSweepsOptionName, NumSweepsOptionDesc);
            MinimumIntervalDataPointsAppearanceOption.CodeToRunOnChange = () =>
                {
                    CheckAASSettings();
                };
            Appearances.Add(MinimumIntervalDataPointsAppearanceOption);

            //MinimumIntervalTime
            Group.Add(TimeOptionName);
            ModularOptionsPanel.ModularOptionAppearanceOptions MinimumIntervalTimeAppearanceOption = new ModularOptionsPanel.ModularOptionAppearanceOptions(TimeOptionName, TimeOptionDesc);
            MinimumIntervalTimeAppearanceOption.CodeToRunOnChange = () =>
                {
                    CheckAASSettings();
                };
            Appearances.Add(MinimumIntervalTimeAppearanceOption);
        }

        /// <summary>
        /// Asks the library to check the setup's AAS settings. Only when it returns true do both
        /// panels re-read their controls from the options. RunAAS calls this before every run as
        /// well.
        /// </summary>
        private void CheckAASSettings()
        {
            if (LADRlib.Processing.AAS.AAS.CheckAASSettings(FormProject, CurrentQS))
            {
                mopMajElements.UpdateControlsFromOptions();
                mopTraceElements.UpdateControlsFromOptions();
            }
        }

        /// <summary>
        /// The clicked item's text is the setup's unique name set in the constructor.
        /// </summary>
        private void NewItem_Click1(object sender, EventArgs e)
        {
            ToolStripMenuItem TSMI = sender as ToolStripMenuItem;
            SetCurrentQS(TSMI.Text);
        }

        /// <summary>
        /// Ticks only the item whose text equals the current setup's name, refreshed each time the
        /// menu opens.
        /// </summary>
        private void tsddbChooseQS_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem TSMI in tsddbChooseQS.DropDownItems)
            {
                if (TSMI.Text == GetCurrentQSName())
                {
                    TSMI.Checked = true;
                }
                else
                {
                    TSMI.Checked = false;
                }
            }
        }

        /// <summary>
        /// Initialises the chart, navigator and composition configurator, then restores the last
        /// viewed position. The analysis log index is used if it is in range, otherwise the logbook
        /// index is used if it is in range. Otherwise the navigator keeps the −1 indices set in
        /// InitializeComponent. Background and calibration equations are generated asynchronously
        /// under the label "live results".
        /// </summary>
        public override void InitForm()
        {
            dataChart1.InitControl(FormProfile, FormProject);
            analysisLogNavigator1.InitControl(FormProfile, FormProject, null);
            cocMajElements.InitControl(FormProfile, FormProject);

            // Both the list count and the index bounds are checked, so an empty log or a stale
            // index falls through to the logbook branch.
            if (FormProject.AnalysisLog.AnalysisList.Count > 0 && FormProject.AnalysisLog.LastViewedAnalysisLogIndex >= 0 && FormProject.AnalysisLog.LastViewedAnalysisLogIndex < FormProject.AnalysisLog.AnalysisList.Count)
            {
                analysisLogNavigator1.ControlState_AnalysisLogIndex = FormProject.AnalysisLog.LastViewedAnalysisLogIndex;
            }
            else if (FormProject.LogBookLedger.Log.Count > 0 && FormProject.LogBookLedger.LastViewedLogBookSampleIndex >= 0 && FormProject.LogBookLedger.LastViewedLogBookSampleIndex < FormProject.LogBookLedger.Log.Count)
            {
                analysisLogNavigator1.ControlState_LogBookIndex = FormProject.LogBookLedger.LastViewedLogBookSampleIndex;
            }

            FormProject.UndoAASs(); //this will only have any effect if we left the last time with unsaved action.
            
            SecStdCorrections = FormProject.SecStdCorrections.SoftClone();

            ((LorsaNorForm)this.FindForm()).GenericAsync("live results", new Action(() =>
                {
                    FormProject.GenerateBackgroundEquations(true);
                    FormProject.GenerateCalibrationEquations(true);
                }));
        }

        /// <summary>
        /// Resets CurrentTests to all three stages. TuningHasFinished calls it so normal
        /// interactive runs show every stage again.
        /// </summary>
        public void SelectAllTests()
        {
            if (CurrentTests == null)
            {
                CurrentTests = new List<LADRlib.Processing.AAS.AAS.AASTestType>();
            }

            CurrentTests.Clear();
            CurrentTests.Add(LADRlib.Processing.AAS.AAS.AASTestType.MajorElements);
            CurrentTests.Add(LADRlib.Processing.AAS.AAS.AASTestType.Composition);
            CurrentTests.Add(LADRlib.Processing.AAS.AAS.AASTestType.TraceElements);
        }

        /// <summary>
        /// Restricts RunAAS to the major-element stage. The major-element tuning workers call it
        /// before their searches.
        /// </summary>
        public void SelectMajorElementTest()
        {
            if (CurrentTests == null)
            {
                CurrentTests = new List<LADRlib.Processing.AAS.AAS.AASTestType>();
            }

            CurrentTests.Clear();
            CurrentTests.Add(LADRlib.Processing.AAS.AAS.AASTestType.MajorElements);
        }

        /// <summary>
        /// Restricts RunAAS to the composition stage.
        /// </summary>
        public void SelectCompositionTest()
        {
            if (CurrentTests == null)
            {
                CurrentTests = new List<LADRlib.Processing.AAS.AAS.AASTestType>();
            }

            CurrentTests.Clear();
            CurrentTests.Add(LADRlib.Processing.AAS.AAS.AASTestType.Composition);
        }

        /// <summary>
        /// Restricts RunAAS to the trace-element stage. bgwTraceTune calls it before its search.
        /// </summary>
        public void SelectTraceElementTest()
        {
            if (CurrentTests == null)
            {
                CurrentTests = new List<LADRlib.Processing.AAS.AAS.AASTestType>();
            }

            CurrentTests.Clear();
            CurrentTests.Add(LADRlib.Processing.AAS.AAS.AASTestType.TraceElements);
        }

        /// <summary>
        /// Runs the selected AAS stages on the navigator's current entry and records its
        /// integration periods before the run and after each stage into the four fields. It then
        /// undoes the run and redraws. The workers call it from a background thread and read
        /// AASTimeperiodsBefore and AASTimeperiodsAfter right after it returns.
        /// </summary>
        public void RunAAS()
        {
            // Undoes any AAS result already on the project so this run starts from the entry's own
            // integration periods.
            FormProject.UndoAASs();
            // The final list is emptied so that, when no entry is selected or FindAASs returns
            // false, no results from an earlier run remain in it.
            if (AASTimeperiodsAfter == null)
            {
                AASTimeperiodsAfter = new List<TimePeriod>();
            }
            else
            {
                AASTimeperiodsAfter.Clear();
            }

            AnalysisLogEntry CurrentALE = null;

            // The navigator is read on the UI thread because workers call RunAAS. Invoke is
            // synchronous, so CurrentALE is set before the null check.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                    {
                        if (analysisLogNavigator1.CurrentAnalysisObject != null)
                        {
                            CurrentALE = analysisLogNavigator1.CurrentAnalysisObject;
                        }
                    }));
            }
            else
            {
                if (analysisLogNavigator1.CurrentAnalysisObject != null)
                {
                    CurrentALE = analysisLogNavigator1.CurrentAnalysisObject;
                }
            }

            // With no entry selected there is nothing to analyse. The GUI is not updated in this
            // case.
            if (CurrentALE == null)
            {
                return;
            }

            CurrentALE.SetQS(CurrentQS);

            CheckAASSettings();

            // Baseline for comparisons: the entry's integration periods as they are before
            // FindAASs runs.
            AASTimeperiodsBefore = CurrentALE.IntegrationPeriods;

            List<AnalysisLogEntry> EntryList = new List<AnalysisLogEntry>()  { CurrentALE };

            string MessageBoxText;
            // Runs only on this one entry and only the stages in CurrentTests. On success the
            // results of each stage are read back from AASDebug_v1 by the setup's unique name. The
            // message text is not used here.
            if (FormProject.FindAASs(true, EntryList, CurrentTests, out MessageBoxText))
            {
                AASTimeperiodsAfterMajorElements = FormProject.AASDebug_v1.GetAfterMajorElements(CurrentQS.UniqueName);
                AASTimeperiodsAfterComposition = FormProject.AASDebug_v1.GetAfterComposition(CurrentQS.UniqueName);
                AASTimeperiodsAfter = FormProject.AASDebug_v1.GetAfterTraceElements(CurrentQS.UniqueName);
            }
            // Undoes the run again after the results are captured, so what the chart shows comes
            // from the stored lists rather than from the project.
            FormProject.UndoAASs();

            // UpdateGUI touches controls and is marshalled when RunAAS runs on a worker thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    UpdateGUI();
                }));
                return;
            }

            UpdateGUI();
        }

        /// <summary>
        /// Refreshes button states, the navigator, the configurator and the chart. Periods removed
        /// by the major-element stage are drawn magenta, by composition yellow, by trace elements
        /// red, and the final periods green. It then adds a minimum-signal-error guideline and
        /// enables or disables the slider box.
        /// </summary>
        public override void UpdateGUI()
        {
            // Undo needs both a setup and at least one snapshot. "Load Profile Defaults" and
            // "Inspect Debug" need only a setup.
            tsbUndo.Enabled = CurrentQS != null && UndoList.Count > 0;
            toolStripButton4.Enabled = CurrentQS != null;
            toolStripDropDownButton1.Enabled = CurrentQS != null;

            analysisLogNavigator1.UpdateGUI();
            cocMajElements.UpdateGUI();

            if (analysisLogNavigator1.CurrentAnalysisObject != null)
            {
                TimePeriod Sampleperiod = FormProject.LogBookLedger.GetContainingSample(analysisLogNavigator1.CurrentAnalysisObject.IntegrationPeriods).SampleSpan;
                // The chart is moved to the sample only when the current view does not overlap it.
                // Zooming within the sample is kept across reruns.
                if (!dataChart1.simpleDataChart.GetCurrentTimeperiod().Intersects(Sampleperiod))
                {
                    dataChart1.SetTimeRange(Sampleperiod, analysisLogNavigator1.AutomaticZoom);
                }
            }
            else if (analysisLogNavigator1.CurrentLogBookObject != null)
            {
                TimePeriod Sampleperiod = analysisLogNavigator1.CurrentLogBookObject.SampleSpan;
                if (!dataChart1.simpleDataChart.GetCurrentTimeperiod().Intersects(Sampleperiod))
                {
                    dataChart1.SetTimeRange(Sampleperiod, analysisLogNavigator1.AutomaticZoom);
                }
            }

            List<TimePeriod> HighlightTimeperiods = new List<TimePeriod>();
            List<Color> HighlightColors = new List<Color>();

            // Each NOT call compares two consecutive stages: before with after major elements,
            // then with after composition, then with the final result. This gives the periods
            // attributed to each stage.
            List<TimePeriod> ChangeMajor = TimePeriodInteractions.NOT(AASTimeperiodsBefore, AASTimeperiodsAfterMajorElements);
            List<TimePeriod> ChangeComposition = TimePeriodInteractions.NOT(AASTimeperiodsAfterMajorElements, AASTimeperiodsAfterComposition);
            List<TimePeriod> ChangeTrace = TimePeriodInteractions.NOT(AASTimeperiodsAfterComposition, AASTimeperiodsAfter);

            foreach (TimePeriod NewTM in ChangeMajor)
            {
                HighlightTimeperiods.Add(NewTM);
                HighlightColors.Add(Color.Magenta);
            }

            foreach (TimePeriod NewTCo in ChangeComposition)
            {
                HighlightTimeperiods.Add(NewTCo);
                HighlightColors.Add(Color.Yellow);
            }

            foreach (TimePeriod NewTTr in ChangeTrace)
            {
                HighlightTimeperiods.Add(NewTTr);
                HighlightColors.Add(Color.Red);
            }

            foreach (TimePeriod NewTr in AASTimeperiodsAfter)
            {
                HighlightTimeperiods.Add(NewTr);
                HighlightColors.Add(Color.Green);
            }

            // Periods and colours are parallel lists. Index i of one must match index i of the
            // other, so they are always appended together.
            dataChart1.simpleDataChart.SetHighlightTimeperiodsAsCopy(HighlightTimeperiods, HighlightColors);

            dataChart1.simpleDataChart.ClearGuidelines();
            if (CurrentQS != null)
            {
                // Horizontal black guideline at the value UncertaintyModels.P returns for the
                // setup's MinSignalError option. It is redrawn on every update because the
                // guidelines were cleared just above.
                double MinSignalError = UncertaintyModels.P(CurrentQS.QuantOptions.GetOption("AAS.002.General.MinSignalError").DoubleValue);
                dataChart1.simpleDataChart.AddGuideline(SimpleDataChart.GuideLineType.Horizontal, MinSignalError, new LineProperties(new Colour(Color.Black)), "Min Signal Error Level");
            }

            dataChart1.UpdateGUI();

            // Both multipliers at exactly 1.0 is the state bgwTuneSingleParam sets before its
            // searches. The slider box is disabled then and enabled as soon as either value
            // differs.
            if (CurrentQS != null)
            {
                double IS = CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").DoubleValue;
                double MR = CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").DoubleValue;
                if (IS == 1.0 && MR == 1.0)
                {
                    gbSingleParam.Enabled = false;
                }
                else
                {
                    gbSingleParam.Enabled = true;
                }
            }
        }

        public void UpdateQS()
        {
        }

        /// <summary>
        /// Pushes a clone of the current setup's options before an edit. It does nothing when no
        /// setup is chosen.
        /// </summary>
        private void MakeUndo()
        {
            if (CurrentQS == null)
            {
                return;
            }

            UndoList.Add(CurrentQS.QuantOptions.Clone());
        }

        /// <summary>
        /// Pops the newest snapshot and makes it the setup's options. The panels are rebuilt
        /// because they were bound to the replaced Options collection, and AAS is rerun to show the
        /// restored settings. It does nothing without a setup or without snapshots.
        /// </summary>
        private void RestoreUndo()
        {
            if (CurrentQS == null)
            {
                return;
            }

            if (UndoList.Count <= 0)
            {
                return;
            }

            ModularOptions NewOpt = UndoList[UndoList.Count - 1];

            CurrentQS.QuantOptions = NewOpt;
            CreateQSOptionsPanel();

            UndoList.RemoveAt(UndoList.Count - 1);

            RunAAS();
        }

        /// <summary>
        /// Validation handler for a text box whose Tag holds an option name. It takes a snapshot,
        /// writes the text into that option and reruns AAS.
        /// </summary>
        private void NewTxtB_Validated(object sender, EventArgs e)
        {
            if (CurrentQS == null)
            {
                return;
            }

            TextBox Txt = sender as TextBox;
            string OptionName = Txt.Tag as string;
            ModularOption MO = CurrentQS.QuantOptions.GetOption(OptionName);

            MakeUndo();
            MO.Set(Txt.Text);

            RunAAS();
        }

        /// <summary>
        /// Undoes the project's AAS run before SaveForm, matching the undo that InitForm and RunAAS
        /// perform.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            FormProject.UndoAASs();
            SaveForm();
        }

        /// <summary>
        /// After reverting, InitForm runs again so the child controls are re-initialised against
        /// the reverted project.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            RevertForm();
            InitForm();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        /// <summary>
        /// Wired in InitializeComponent to tsbUndo (the Undo button), not to toolStripButton4.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            RestoreUndo();
        }

        /// <summary>
        /// "Load Profile Defaults": takes a snapshot first so Undo can return to the previous
        /// values, then applies the profile's quant-setup defaults onto the current setup.
        /// </summary>
        private void toolStripButton4_Click_1(object sender, EventArgs e)
        {
            if (CurrentQS == null)
            {
                return;
            }

            MakeUndo();
            ModularOptions Defaults = ModularOptionDefaults.GetQuantSetupDefaults(FormProfile.Options);
            CurrentQS.QuantOptions.ApplyDefaults(Defaults);
        }

        /// <summary>
        /// Rebuilds the menu on each opening. It lists the files of the first subdirectory returned
        /// for the debug output path, stores each full path in the item's Tag, and leaves the menu
        /// empty when there is no setup, no path or no subdirectory.
        /// </summary>
        private void toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
        {
            toolStripDropDownButton1.DropDownItems.Clear();

            if (CurrentQS == null)
            {
                return;
            }

            if (String.IsNullOrEmpty(LADRlibSystem.CurrentDebugOutputPath))
            {
                return;
            }

            string[] Directories = System.IO.Directory.GetDirectories(LADRlibSystem.CurrentDebugOutputPath);

            if (Directories.Length == 0)
            {
                return;
            }

            foreach (string StringM in System.IO.Directory.GetFiles(Directories[0]))
            {
                ToolStripMenuItem NI = new ToolStripMenuItem(System.IO.Path.GetFileName(StringM));
                NI.Tag = StringM;
                NI.Click += NewItem_Click;
                toolStripDropDownButton1.DropDownItems.Add(NI);
            }
        }

        /// <summary>
        /// Opens the chosen debug file as CSV in a table view owned by this form.
        /// </summary>
        private void NewItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem TSMI = sender as ToolStripMenuItem;
            string Path = TSMI.Tag as string;

            TableViewForm Frm = new TableViewForm();
            Frm.LoadCSV(Path);
            Frm.Show(this);
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            CreateQSOptionsPanel();
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            RunAAS();
        }

        /// <summary>
        /// Each tune button starts its worker only if it is idle. toolStrip2 is disabled for the
        /// run, which also blocks changing the setup and starting another tune. TuningHasFinished
        /// re-enables it. The tab showing the options being tuned is selected first.
        /// </summary>
        private void tsbAutoTune_Click(object sender, EventArgs e)
        {
            if (!bgwAutoTune.IsBusy)
            {
                toolStrip2.Enabled = false;
                tabControl1.SelectedIndex = 0;
                bgwAutoTune.RunWorkerAsync();
            }
        }

        private void tsbTuneSingleParam_Click(object sender, EventArgs e)
        {
            if (!bgwTuneSingleParam.IsBusy)
            {
                toolStrip2.Enabled = false;
                tabControl1.SelectedTab = tpMajElSignal;
                tabControl1.Refresh();
                bgwTuneSingleParam.RunWorkerAsync();
            }
        }

        private void tsbTraceTune_Click(object sender, EventArgs e)
        {
            if (!bgwTraceTune.IsBusy)
            {
                toolStrip2.Enabled = false;
                tabControl1.SelectedTab = tpTraceElements;
                tabControl1.Refresh();
                bgwTraceTune.RunWorkerAsync();
            }
        }

        private void toolStripButton5_Click_1(object sender, EventArgs e)
        {
            if (!bgwMinSignalError.IsBusy)
            {
                toolStrip2.Enabled = false;
                tabControl1.SelectedTab = tpMajElSignal;
                tabControl1.Refresh();
                bgwMinSignalError.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Bisects the slider position between 0 and 100 for the lowest value at which every
        /// sampled standard entry keeps its whole integration period through the major-element
        /// stage. The combining threshold is set to 0 for the search and restored afterwards. The
        /// final slider value is padded by 20%. With no setup it returns without a result, so no
        /// message is shown.
        /// </summary>
        private void bgwAutoTune_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (CurrentQS == null)
                {
                    return;
                }

                string ErrorMessage;
                var Targets = RunAutoTuneChecksAndGetTargets(false, out ErrorMessage);
                if (Targets == null || !String.IsNullOrEmpty(ErrorMessage))
                {
                    e.Result = ErrorMessage;
                    return;
                }

                //pare down the secondareis list to make this happen faster
                int NumToRun = ChooseNumToRun(Targets.Count);

                // Removes random targets until ChooseNumToRun's count remains. For example, 50
                // targets keeps 40.
                while (Targets.Count > NumToRun)
                {
                    Targets.RemoveAt(Rand.NextIntExclusive(Targets.Count));
                }

                double PreviousCombiningIntervalDifferenceThreshold = CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").DoubleValue;
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(0);

                SelectMajorElementTest();
                TuningOptimisationStructure TuneOptStruc = new TuningOptimisationStructure(Targets);

                // The range matches the slider's designer bounds of 0 to 100. The loop stops when
                // the range is at most 0.5 wide, which takes 8 halvings from 100, down to 0.39.
                double i_upper = 100;
                double i_lower = 0;

                while (Math.Abs(i_upper - i_lower) > 0.5)
                {
                    double i = (i_upper + i_lower) / 2;

                    // The setter touches controls, so it runs through Invoke. It also writes the
                    // derived options and reruns AAS on the current entry.
                    this.Invoke(new Action(() =>
                    {
                        SingleValueParam = (int)Math.Round(i);
                    }));

                    //test i here
                    //==================================================================
                    //Method 1: Run integrations until they fail, not always to end but quicker
                    {
                        bool IFails = false;
                        foreach (AnalysisLogEntry ALE in Targets)
                        {
                            // An entry that already passed at a value no larger than i is assumed
                            // to pass at i too, so it is not rerun.
                            if (!TuneOptStruc.KnownToBeValid(ALE, i))
                            {
                                this.Invoke(new Action(() =>
                                {
                                    analysisLogNavigator1.CurrentAnalysisObject = ALE;
                                }));
                                RunAAS();

                                // Entries with no integration periods neither fail the candidate
                                // nor get recorded as valid.
                                if (AASTimeperiodsBefore.Count > 0)
                                {
                                    // A candidate fails as soon as one entry's output periods
                                    // differ from its input periods. The remaining entries are
                                    // skipped.
                                    if (!TimePeriodInteractions.Compare(AASTimeperiodsBefore, AASTimeperiodsAfter))
                                    {
                                        IFails = true;
                                        break;
                                    }
                                    else
                                    {
                                        TuneOptStruc.UpdateAsValid(ALE, i);
                                    }
                                }
                            }
                        }

                        // Passing moves the upper bound down and failing moves the lower bound up,
                        // so i_upper ends as the lowest value seen to pass.
                        if (!IFails)
                        {
                            i_upper = i;
                        }
                        else
                        {
                            i_lower = i;
                        }
                    }
                    //===================================================================      
                }

                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(PreviousCombiningIntervalDifferenceThreshold);

                this.Invoke(new Action(() =>
                {
                    // Pads by 20% and rounds up, for example 37.5 × 1.2 = 45. Values above 100 are
                    // clamped by the setter.
                    SingleValueParam = (int)Math.Ceiling(i_upper * 1.2);
                }));
            }
            catch (Exception Ex)
            {
                e.Result = Ex.Message;
            }
        }

        private void bgwAutoTune_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Tunes the two permitted-noise multipliers behind the single-parameter slider. It first
        /// checks that every sampled target passes with the slider at maximum and both multipliers
        /// at 1.0. It then bisects the IS multiplier, if IS assessment is on, and the mass-ratio
        /// multiplier. It pads and clamps the results, writes them back and restores the combining
        /// threshold.
        /// </summary>
        private void bgwTuneSingleParam_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (CurrentQS == null)
                {
                    e.Result = "No QS selected.";
                    return;
                }

                string ErrorMessage;
                var Targets = RunAutoTuneChecksAndGetTargets(false, out ErrorMessage);
                if (Targets == null || !String.IsNullOrEmpty(ErrorMessage))
                {
                    e.Result = ErrorMessage;
                    return;
                }

                //pare down the secondareis list to make this happen faster
                int NumToRun = ChooseNumToRun(Targets.Count);
                while (Targets.Count > NumToRun)
                {
                    Targets.RemoveAt(Rand.NextIntExclusive(Targets.Count));
                }

                SelectMajorElementTest();

                // Starts from the slider's maximum, which the failure message below treats as the
                // most permissive setting.
                this.Invoke(new Action(() =>
                {
                    SingleValueParam = trackBar1.Maximum;
                }));

                //Save old options (otherwise they get corrupted through the optimisation
                double PreviousCombiningIntervalDifferenceThreshold = CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").DoubleValue;
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(0);
                
                // Both multipliers at 1.0 before the first check. The searches below reset them to
                // this value as well.
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);
                
                SetSingleParameterOptions();

                bool Fails = false;
                foreach (AnalysisLogEntry ALE in Targets)
                {
                    this.Invoke(new Action(() =>
                    {
                        analysisLogNavigator1.CurrentAnalysisObject = ALE;
                    }));
                    RunAAS();

                    // Unlike the bisection loops, an entry without intervals aborts the whole tune
                    // here with a message.
                    if (AASTimeperiodsBefore.Count <= 0)
                    {
                        e.Result = "Can't tune because a secondary RM Analysis Log entry does not contain any intervals.";
                        return;
                    }
                    if (!TimePeriodInteractions.Compare(AASTimeperiodsBefore, AASTimeperiodsAfter))
                    {
                        Fails = true;
                        break;
                    }                    
                }

                // If even the starting settings fail, no search can succeed, so the tune stops and
                // reports it.
                if (Fails)
                {
                    e.Result = "Can't tune because most permissive settings still fail to select entire secondary RM intervals.";
                    return;
                }

                //=========
                //after we pass the initial test we'll do the binary search!

                double ISResult = 1;
                double MRResult = 1;

                // The IS search runs only when IS assessment is enabled. Otherwise ISResult stays
                // 1.
                if (CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.AssessInternalStandardSignal").BooleanValue)
                {
                    CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                    CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);

                    //Make multipliers high so they don't affect the QS.

                    //==========

                    ModularOption Optim = CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise");
                    TuningOptimisationStructure TuneOptStruc = new TuningOptimisationStructure(Targets);
                    // Search bounds come from the option's own limits when set, otherwise 0 to 10.
                    // The stop width is one thousandth of the range: 0.01 for 0 to 10, reached
                    // after 10 halvings (10 / 1024 ≈ 0.0098).
                    Double LowerI = 0;
                    if (Optim.MinDoubleValue != null)
                    {
                        LowerI = (double)Optim.MinDoubleValue;
                    }

                    Double UpperI = 10;
                    if (Optim.MaxDoubleValue != null)
                    {
                        UpperI = (double)Optim.MaxDoubleValue;
                    }

                    double AbsDiffThreshold = (UpperI - LowerI) / 1000;
                    while (Math.Abs(UpperI - LowerI) > AbsDiffThreshold)
                    {
                        double i = (UpperI + LowerI) / 2;
                        // The candidate is written into the option and pushed through
                        // SetSingleParameterOptions. That re-derives the setup's options,
                        // refreshes the panel and reruns AAS.
                        Optim.Set(i);
                        SetSingleParameterOptions();

                        //test i here
                        //==================================================================
                        //Method 1: Run integrations until they fail, not always to end but quicker
                        {
                            bool IFails = false;
                            foreach (var ALE in Targets)
                            {
                                if (!TuneOptStruc.KnownToBeValid(ALE, i))
                                {
                                    this.Invoke(new Action(() =>
                                        {
                                            analysisLogNavigator1.CurrentAnalysisObject = ALE;
                                        }));
                                    RunAAS();

                                    if (AASTimeperiodsBefore.Count > 0)
                                    {
                                        if (!TimePeriodInteractions.Compare(AASTimeperiodsBefore, AASTimeperiodsAfter))
                                        {
                                            IFails = true;
                                            break;
                                        }
                                        else
                                        {
                                            TuneOptStruc.UpdateAsValid(ALE, i);
                                        }
                                    }
                                }
                            }

                            if (!IFails)
                            {
                                UpperI = i;
                            }
                            else
                            {
                                LowerI = i;
                            }
                        }
                        //===================================================================
                    }
                    // Takes the option's current value, which is the last midpoint tried, as the
                    // IS result.
                    ISResult = Optim.DoubleValue;
                }

                // Both multipliers go back to 1.0 before the mass-ratio search so the last IS
                // midpoint does not influence it.
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(1.0);
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(1.0);

                //Make multipliers high so they don't affect the QS.

                //==========

                {
                    ModularOption Optim = CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise");
                    // A fresh history is used because values passed for the IS multiplier say
                    // nothing about the mass-ratio multiplier.
                    TuningOptimisationStructure TuneOptStruc = new TuningOptimisationStructure(Targets);
                    Double LowerI = 0;
                    if (Optim.MinDoubleValue != null)
                    {
                        LowerI = (double)Optim.MinDoubleValue;
                    }

                    Double UpperI = 10;
                    if (Optim.MaxDoubleValue != null)
                    {
                        UpperI = (double)Optim.MaxDoubleValue;
                    }

                    double AbsDiffThreshold = (UpperI - LowerI) / 1000;
                    while (Math.Abs(UpperI - LowerI) > AbsDiffThreshold)
                    {
                        double i = (UpperI + LowerI) / 2;
                        Optim.Set(i);
                        SetSingleParameterOptions();

                        //test i here
                        //==================================================================
                        //Method 1: Run integrations until they fail, not always to end but quicker
                        {
                            bool IFails = false;
                            foreach (var ALE in Targets)
                            {
                                if (!TuneOptStruc.KnownToBeValid(ALE, i))
                                {
                                    this.Invoke(new Action(() =>
                                    {
                                        analysisLogNavigator1.CurrentAnalysisObject = ALE;
                                    }));
                                    RunAAS();

                                    if (AASTimeperiodsBefore.Count > 0)
                                    {
                                        if (!TimePeriodInteractions.Compare(AASTimeperiodsBefore, AASTimeperiodsAfter))
                                        {
                                            IFails = true;
                                            break;
                                        }
                                        else
                                        {
                                            TuneOptStruc.UpdateAsValid(ALE, i);
                                        }
                                    }
                                }
                            }

                            if (!IFails)
                            {
                                UpperI = i;
                            }
                            else
                            {
                                LowerI = i;
                            }
                        }
                        //===================================================================
                    }
                    // As with IS, the last midpoint written to the option becomes the mass-ratio
                    // result.
                    MRResult = Optim.DoubleValue;
                }
                
                double PaddingVal = 5;
                List<double> ResultsList = new List<double>();
                if (CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.AssessInternalStandardSignal").BooleanValue)
                {
                    ResultsList.Add(ISResult);
                }

                ResultsList.Add(MRResult);

                // The padding is capped at 1 / largest result. For IS 0.1 and MR 0.05 the cap is
                // 10, so the padding stays 5, giving IS 0.1 × 6.25 = 0.625 and MR 0.05 × 5 = 0.25.
                // For IS 0.4 the padding becomes 2.5, giving IS 1.25, clamped to 1. A largest
                // result of 0 gives an infinite cap, so 5 is kept.
                double PaddingValMaximum = 1 / ResultsList.Max();
                if (PaddingVal > PaddingValMaximum)
                {
                    PaddingVal = PaddingValMaximum;
                }

                double NoiseCap = 0.001; //smallest possible permitted noise. i determine noise to be 10^-x somewhere, so a lower bound is defined by our precision. 
                // IS gets an extra 25% on top of the shared padding. Both results are then held
                // between NoiseCap and 1. When IS is not assessed, its 1 is padded and clamped
                // back to 1.
                ISResult *= PaddingVal * 1.25; //padding
                if (ISResult > 1)
                {
                    ISResult = 1;
                }
                if (ISResult <= NoiseCap)
                {
                    ISResult = NoiseCap;
                }
                MRResult *= PaddingVal;
                if (MRResult > 1)
                {
                    MRResult = 1;
                }
                if (MRResult <= NoiseCap)
                {
                    MRResult = NoiseCap;
                }

                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").Set(ISResult);
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").Set(MRResult);

                // Restores the combining threshold saved before the search.
                CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.CombiningIntervalDifferenceThreshold").Set(PreviousCombiningIntervalDifferenceThreshold);

                // Applies the final multipliers through the slider's current position and reruns
                // AAS so the panels and chart show them.
                SetSingleParameterOptions();
            }
            catch (Exception Ex)
            {
                e.Result = Ex.Message;
            }
        }

        private void bgwTuneSingleParam_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Bisects the trace-element NumStdDevToAccept option for the lowest value at which every
        /// sampled standard entry keeps its whole integration period. It runs with only the trace
        /// stage selected and IntervalSelection set to "Free of Inclusions", which stays in the
        /// setup afterwards. The result is padded by 10%.
        /// </summary>
        private void bgwTraceTune_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (CurrentQS == null)
                {
                    e.Result = "No QS selected.";
                    return;
                }

                string ErrorMessage;
                var Targets = RunAutoTuneChecksAndGetTargets(false, out ErrorMessage);
                if (Targets == null || !String.IsNullOrEmpty(ErrorMessage))
                {
                    e.Result = ErrorMessage;
                    return;
                }

                //pare down the secondareis list to make this happen faster
                int NumToRun = ChooseNumToRun(Targets.Count);
                while (Targets.Count > NumToRun)
                {
                    Targets.RemoveAt(Rand.NextIntExclusive(Targets.Count));
                }

                SelectTraceElementTest();
                // The option is written directly rather than through a panel, so the trace panel
                // is refreshed explicitly below.
                CurrentQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").Set("Free of Inclusions");

                //=========
                ModularOption Optim = CurrentQS.QuantOptions.GetOption("AAS.002.TraceElements.NumStdDevToAccept");
                TuningOptimisationStructure TuneOptStruc = new TuningOptimisationStructure(Targets);
                Double LowerI = 0;
                if (Optim.MinDoubleValue != null)
                {
                    LowerI = (double)Optim.MinDoubleValue;
                }

                Double UpperI = 10;
                if (Optim.MaxDoubleValue != null)
                {
                    UpperI = (double)Optim.MaxDoubleValue;
                }

                // The stop width is a hundredth of the range: 0.1 for 0 to 10, reached after 7
                // halvings (10 / 128 ≈ 0.078).
                double AbsDiffThreshold = (UpperI - LowerI) / 100;
                while (Math.Abs(UpperI - LowerI) > AbsDiffThreshold)
                {
                    double i = (UpperI + LowerI) / 2;
                    Optim.Set(i);
                    // Shows each candidate in the trace panel. The controls are updated on the UI
                    // thread.
                    this.Invoke(new Action(() =>
                        {
                            mopTraceElements.UpdateControlsFromOptions();
                            mopTraceElements.Refresh();
                        }));

                    //test i here
                    //==================================================================
                    //Method 1: Run integrations until they fail, not always to end but quicker
                    {
                        bool IFails = false;
                        foreach (var ALE in Targets)
                        {
                            if (!TuneOptStruc.KnownToBeValid(ALE, i))
                            {
                                this.Invoke(new Action(() =>
                                {
                                    analysisLogNavigator1.CurrentAnalysisObject = ALE;
                                }));
                                RunAAS();

                                if (AASTimeperiodsBefore.Count > 0)
                                {
                                    if (!TimePeriodInteractions.Compare(AASTimeperiodsBefore, AASTimeperiodsAfter))
                                    {
                                        IFails = true;
                                        break;
                                    }
                                    else
                                    {
                                        TuneOptStruc.UpdateAsValid(ALE, i);
                                    }
                                }
                            }
                        }

                        if (!IFails)
                        {
                            UpperI = i;
                        }
                        else
                        {
                            LowerI = i;
                        }
                    }
                    //===================================================================
                }

                // Pads the lowest passing value by 10%, for example 2.5 becomes 2.75, and shows it
                // in the panel.
                Optim.Set(UpperI * 1.1);
                this.Invoke(new Action(() =>
                { 
                    mopTraceElements.UpdateControlsFromOptions();
                    mopTraceElements.Refresh();
                }));

                //==========
            }
            catch (Exception Ex)
            {
                e.Result = Ex.Message;
            }
        }

        private void bgwTraceTune_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Leaves the work to MinSignalError.DetermineMinSignalError for the whole project. A false
        /// return puts its message into the result. The panel and GUI are refreshed afterwards in
        /// either case, so any option it set becomes visible along with the new guideline.
        /// </summary>
        private void bgwMinSignalError_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string ErrorMessage = "";
                if (!MinSignalError.DetermineMinSignalError(FormProject, false, out ErrorMessage))
                {
                    e.Result = ErrorMessage;
                }

                this.Invoke(new Action(() =>
                {
                    mopMajElements.UpdateControlsFromOptions();
                    mopMajElements.Refresh();
                    UpdateGUI();
                }));
            }
            catch (Exception Ex)
            {
                e.Result = Ex.Message;
            }
        }

        private void bgwMinSignalError_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            TuningHasFinished(e);
        }

        /// <summary>
        /// Per-target memory for one bisection run. For each entry it holds the smallest candidate
        /// value at which that entry was seen to pass, or NaN if it has not passed yet. For
        /// example, an entry that passed at 5 is skipped when 7.5 is tested but rerun when 2.5 is
        /// tested.
        /// </summary>
        public class TuningOptimisationStructure
        {
            public class TuningOptEntry
            {
                public AnalysisLogEntry ALE;
                public double Value;

                /// <summary>
                /// NaN marks "not yet passed", which the constructor gives every target. Infinity
                /// is treated the same way.
                /// </summary>
                public bool IsValid()
                {
                    return !Double.IsNaN(Value) & !Double.IsInfinity(Value);
                }

                public TuningOptEntry(AnalysisLogEntry _ALE, double _Value)
                {
                    this.ALE = _ALE;
                    this.Value = _Value;
                }
            }

            List<TuningOptEntry> History;

            /// <summary>
            /// True only for a known entry with a finite recorded value no larger than the test
            /// value. Unknown entries return false, so they get run.
            /// </summary>
            public bool KnownToBeValid(AnalysisLogEntry anALE, double TestValue)
            {
                var Entry = GetEntry(anALE);
                if (Entry == null)
                {
                    return false;
                }

                if (!Entry.IsValid())
                {
                    return false;
                }

                if (Entry.Value <= TestValue)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Keeps the smallest passing value. An unknown entry is added, a NaN is replaced, and
            /// otherwise the lower value wins: stored 5 with 2.5 gives 2.5, with 7.5 it stays 5.
            /// </summary>
            public void UpdateAsValid(AnalysisLogEntry anALE, double NewValue)
            {
                var Entry = GetEntry(anALE);
                if (Entry == null)
                {
                    History.Add(new TuningOptEntry(anALE, NewValue));
                    return;
                }

                if (!Entry.IsValid())
                {
                    Entry.Value = NewValue;
                    return;
                }

                if (NewValue < Entry.Value)
                {
                    Entry.Value = NewValue;
                }
            }

            /// <summary>
            /// Linear search comparing entries with ==. It returns the first match or null.
            /// </summary>
            private TuningOptEntry GetEntry(AnalysisLogEntry ALE)
            {
                for (int i = 0; i < History.Count; i++)
                {
                    if (History[i].ALE == ALE)
                    {
                        return History[i];
                    }
                }

                return null;
            }

            /// <summary>
            /// Every target starts as NaN, so the first candidate runs every entry.
            /// </summary>
            public TuningOptimisationStructure(List<AnalysisLogEntry> TargetEntries)
            {
                History = new List<TuningOptEntry>();
                foreach (AnalysisLogEntry ALE in TargetEntries)
                {
                    History.Add(new TuningOptEntry(ALE, Double.NaN));
                }
            }
        }

        /// <summary>
        /// Keeps all targets below 30. Above that it keeps 30 plus half the excess, using integer
        /// division: 51 gives 30 + 10 = 40, and 100 gives 65.
        /// </summary>
        public int ChooseNumToRun(int TotalNum)
        {
            int MinTargets = 30;
            int FraResult = 2;

            if (TotalNum < MinTargets)
            {
                return TotalNum;
            }

            return MinTargets + (TotalNum - MinTargets) / FraResult;
        }

        private bool CheckAASOnEntries(List<AnalysisLogEntry> TargetEntries)
        {
            foreach (AnalysisLogEntry ALE in TargetEntries)
            {
                this.Invoke(new Action(() =>
                {
                    analysisLogNavigator1.CurrentAnalysisObject = ALE;
                }));
                RunAAS();

                if (AASTimeperiodsBefore.Count > 0 && !TimePeriodInteractions.Compare(AASTimeperiodsBefore, AASTimeperiodsAfter))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs when a worker finishes. It restores all three stages, re-enables toolStrip2 and
        /// shows a string result as a warning popup. The workers catch their own exceptions and
        /// return the message as that string, and a null result means success with no popup. The
        /// GUI is refreshed last.
        /// </summary>
        private void TuningHasFinished(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            SelectAllTests();

            toolStrip2.Enabled = true;
            if (e.Result != null)
            {
                if (e.Result is string)
                {
                    string Res = e.Result as string;
                    CrossThreadDialogManager.ShowPopUp(this, Res, "Tune Result", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            UpdateGUI();
        }

        /// <summary>
        /// Returns null with a message when there is no setup or no matching standard entries.
        /// Otherwise it returns the targets with an empty message. Callers treat either a null list
        /// or a non-empty message as failure.
        /// </summary>
        private List<AnalysisLogEntry> RunAutoTuneChecksAndGetTargets(bool ForceAddCalStds, out string ErrorMessage)
        {
            if (CurrentQS == null)
            {
                ErrorMessage = "No QS selected.";
                return null;
            }

            var Targets = TuningGetTargetEntries(ForceAddCalStds);

            if (Targets.Count <= 0)
            {
                ErrorMessage = "No secondary or primary standard ablations are present in the Analysis Log.";
                return null;
            }

            ErrorMessage = "";
            return Targets;
        }

        /// <summary>
        /// Collects the setup's secondary reference material names, adding the calibration ones
        /// when asked or when there are no secondaries. It then picks every analysis entry whose
        /// containing logbook sample is a standard with one of those names.
        /// </summary>
        private List<AnalysisLogEntry> TuningGetTargetEntries(bool ForceAddCalStds)
        {
            List<string> SrmNames = CurrentQS.GetAllSecondaryRMs();

            if (ForceAddCalStds || SrmNames.Count <= 0)
            {
                SrmNames.AddRange(CurrentQS.GetAllCalibrationRMs());
            }

            List<AnalysisLogEntry> Secondaries = new List<AnalysisLogEntry>();

            foreach (AnalysisLogEntry ALE in FormProject.AnalysisLog.AnalysisList)
            {
                LADRlib.LogBook.LogBookEntry Containing = FormProject.LogBookLedger.GetContainingSample(ALE.IntegrationPeriods);
                if (Containing.LogBookEntryType.IsAStandard())
                {
                    if (SrmNames.Contains(Containing.SRMName))
                    {
                        Secondaries.Add(ALE);
                    }
                }
            }

            return Secondaries;
        }

        #region - Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form's own disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private SplitContainer splitContainer1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbUndo;
        private ToolStripButton toolStripButton4;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private DataChart dataChart1;
        private AnalysisLogNavigator analysisLogNavigator1;
        private ToolStrip toolStrip2;
        private ToolStripDropDownButton tsddbChooseQS;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripLabel tslCurrentQS;
        private ModularOptionsPanel mopMajElements;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripButton6;
        private GroupBox gbSingleParam;
        /// <summary>
        /// Designer bounds are 0 to 100 with a starting value of 10. bgwAutoTune's fixed 0 to 100
        /// search matches these bounds.
        /// </summary>
        private TrackBar trackBar1;
        private CompositionRuleConfigurator cocMajElements;
        private NumericUpDown numericUpDown1;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton tsbAutoTune;
        private System.ComponentModel.BackgroundWorker bgwAutoTune;
        private ToolStripButton tsbTuneSingleParam;
        private System.ComponentModel.BackgroundWorker bgwTuneSingleParam;
        private TabControl tabControl1;
        private TabPage tpMajElSignal;
        private TabPage tpMajElConc;
        private TabPage tpTraceElements;
        private ModularOptionsPanel mopTraceElements;
        private ToolStripButton tsbTraceTune;
        private System.ComponentModel.BackgroundWorker bgwTraceTune;
        private ToolStripButton toolStripButton5;
        private System.ComponentModel.BackgroundWorker bgwMinSignalError;

        /// <summary>
        /// Designer layout and event wiring. The Undo button calls toolStripButton4_Click, "Load
        /// Profile Defaults" calls toolStripButton4_Click_1, and "Min Signal Error" calls
        /// toolStripButton5_Click_1. Each worker's DoWork and RunWorkerCompleted handlers are
        /// hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AASTuneForm_DEVEL));
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButton4 = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsbUndo = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.splitContainer1 = new SplitContainer();
            this.tabControl1 = new TabControl();
            this.tpMajElSignal = new TabPage();
            this.mopMajElements = new ModularOptionsPanel();
            this.gbSingleParam = new GroupBox();
            this.numericUpDown1 = new NumericUpDown();
            this.trackBar1 = new TrackBar();
            this.tpMajElConc = new TabPage();
            this.cocMajElements = new CompositionRuleConfigurator();
            this.tpTraceElements = new TabPage();
            this.mopTraceElements = new ModularOptionsPanel();
            this.toolStrip2 = new ToolStrip();
            this.tsddbChooseQS = new ToolStripDropDownButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.tslCurrentQS = new ToolStripLabel();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.toolStripButton6 = new ToolStripButton();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.tsbTraceTune = new ToolStripButton();
            this.tsbAutoTune = new ToolStripButton();
            this.tsbTuneSingleParam = new ToolStripButton();
            this.dataChart1 = new DataChart();
            this.analysisLogNavigator1 = new AnalysisLogNavigator();
            this.bgwAutoTune = new System.ComponentModel.BackgroundWorker();
            this.bgwTuneSingleParam = new System.ComponentModel.BackgroundWorker();
            this.bgwTraceTune = new System.ComponentModel.BackgroundWorker();
            this.toolStripButton5 = new ToolStripButton();
            this.bgwMinSignalError = new System.ComponentModel.BackgroundWorker();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpMajElSignal.SuspendLayout();
            this.gbSingleParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.tpMajElConc.SuspendLayout();
            this.tpTraceElements.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripSeparator2,
            this.toolStripButton4,
            this.toolStripSeparator3,
            this.tsbUndo,
            this.toolStripSeparator4,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1363, 39);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(120, 36);
            this.toolStripButton4.Text = "Load Profile Defaults";
            this.toolStripButton4.Click += new EventHandler(this.toolStripButton4_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbUndo
            // 
            this.tsbUndo.Image = LorsaNor_Icons_v1.ActionUndo_32;
            this.tsbUndo.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Size = new System.Drawing.Size(72, 36);
            this.tsbUndo.Text = "Undo";
            this.tsbUndo.Click += new EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(96, 36);
            this.toolStripDropDownButton1.Text = "Inspect Debug";
            this.toolStripDropDownButton1.DropDownOpening += new EventHandler(this.toolStripDropDownButton1_DropDownOpening);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip2);
            this.splitContainer1.Panel1.Padding = new Padding(6);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataChart1);
            this.splitContainer1.Panel2.Controls.Add(this.analysisLogNavigator1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(1363, 523);
            this.splitContainer1.SplitterDistance = 735;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 12;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpMajElSignal);
            this.tabControl1.Controls.Add(this.tpMajElConc);
            this.tabControl1.Controls.Add(this.tpTraceElements);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(6, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(723, 472);
            this.tabControl1.TabIndex = 15;
            // 
            // tpMajElSignal
            // 
            this.tpMajElSignal.Controls.Add(this.mopMajElements);
            this.tpMajElSignal.Controls.Add(this.gbSingleParam);
            this.tpMajElSignal.Location = new System.Drawing.Point(4, 22);
            this.tpMajElSignal.Name = "tpMajElSignal";
            this.tpMajElSignal.Padding = new Padding(3);
            this.tpMajElSignal.Size = new System.Drawing.Size(715, 446);
            this.tpMajElSignal.TabIndex = 0;
            this.tpMajElSignal.Text = "Major Elements - Signal";
            this.tpMajElSignal.UseVisualStyleBackColor = true;
            // 
            // mopMajElements
            // 
            this.mopMajElements.AutoScroll = true;
            this.mopMajElements.Dock = DockStyle.Fill;
            this.mopMajElements.Location = new System.Drawing.Point(3, 73);
            this.mopMajElements.Margin = new Padding(0);
            this.mopMajElements.Name = "mopMajElements";
            this.mopMajElements.Padding = new Padding(6);
            this.mopMajElements.Size = new System.Drawing.Size(709, 370);
            this.mopMajElements.TabIndex = 12;
            // 
            // gbSingleParam
            // 
            this.gbSingleParam.Controls.Add(this.numericUpDown1);
            this.gbSingleParam.Controls.Add(this.trackBar1);
            this.gbSingleParam.Dock = DockStyle.Top;
            this.gbSingleParam.Location = new System.Drawing.Point(3, 3);
            this.gbSingleParam.Name = "gbSingleParam";
            this.gbSingleParam.Size = new System.Drawing.Size(709, 70);
            this.gbSingleParam.TabIndex = 14;
            this.gbSingleParam.TabStop = false;
            this.gbSingleParam.Text = "Amount of Change";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(6, 19);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.ValueChanged += new EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.trackBar1.Location = new System.Drawing.Point(132, 19);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(571, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 10;
            this.trackBar1.Scroll += new EventHandler(this.trackBar1_Scroll);
            // 
            // tpMajElConc
            // 
            this.tpMajElConc.Controls.Add(this.cocMajElements);
            this.tpMajElConc.Location = new System.Drawing.Point(4, 22);
            this.tpMajElConc.Name = "tpMajElConc";
            this.tpMajElConc.Padding = new Padding(3);
            this.tpMajElConc.Size = new System.Drawing.Size(715, 446);
            this.tpMajElConc.TabIndex = 1;
            this.tpMajElConc.Text = "Major Elements - Concentration";
            this.tpMajElConc.UseVisualStyleBackColor = true;
            // 
            // cocMajElements
            // 
            this.cocMajElements.Dock = DockStyle.Fill;
            this.cocMajElements.Location = new System.Drawing.Point(3, 3);
            this.cocMajElements.Name = "cocMajElements";
            this.cocMajElements.Size = new System.Drawing.Size(709, 440);
            this.cocMajElements.TabIndex = 0;
            // 
            // tpTraceElements
            // 
            this.tpTraceElements.Controls.Add(this.mopTraceElements);
            this.tpTraceElements.Location = new System.Drawing.Point(4, 22);
            this.tpTraceElements.Name = "tpTraceElements";
            this.tpTraceElements.Padding = new Padding(3);
            this.tpTraceElements.Size = new System.Drawing.Size(715, 446);
            this.tpTraceElements.TabIndex = 2;
            this.tpTraceElements.Text = "Trace Elements";
            this.tpTraceElements.UseVisualStyleBackColor = true;
            // 
            // mopTraceElements
            // 
            this.mopTraceElements.AutoScroll = true;
            this.mopTraceElements.Dock = DockStyle.Fill;
            this.mopTraceElements.Location = new System.Drawing.Point(3, 3);
            this.mopTraceElements.Margin = new Padding(0);
            this.mopTraceElements.Name = "mopTraceElements";
            this.mopTraceElements.Padding = new Padding(6);
            this.mopTraceElements.Size = new System.Drawing.Size(709, 440);
            this.mopTraceElements.TabIndex = 13;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
            this.tsddbChooseQS,
            this.toolStripSeparator5,
            this.tslCurrentQS,
            this.toolStripSeparator6,
            this.toolStripButton6,
            this.toolStripSeparator7,
            this.tsbTraceTune,
            this.tsbAutoTune,
            this.tsbTuneSingleParam,
            this.toolStripButton5});
            this.toolStrip2.Location = new System.Drawing.Point(6, 6);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(723, 39);
            this.toolStrip2.TabIndex = 11;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsddbChooseQS
            // 
            this.tsddbChooseQS.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsddbChooseQS.Image = ((System.Drawing.Image)(resources.GetObject("tsddbChooseQS.Image")));
            this.tsddbChooseQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbChooseQS.Name = "tsddbChooseQS";
            this.tsddbChooseQS.Size = new System.Drawing.Size(78, 36);
            this.tsddbChooseQS.Text = "Choose QS";
            this.tsddbChooseQS.DropDownOpening += new EventHandler(this.tsddbChooseQS_DropDownOpening);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tslCurrentQS
            // 
            this.tslCurrentQS.Name = "tslCurrentQS";
            this.tslCurrentQS.Size = new System.Drawing.Size(65, 36);
            this.tslCurrentQS.Text = "Current QS";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(89, 36);
            this.toolStripButton6.Text = "Run AAS";
            this.toolStripButton6.Click += new EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbTraceTune
            // 
            this.tsbTraceTune.Alignment = ToolStripItemAlignment.Right;
            this.tsbTraceTune.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbTraceTune.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbTraceTune.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTraceTune.Name = "tsbTraceTune";
            this.tsbTraceTune.Size = new System.Drawing.Size(77, 36);
            this.tsbTraceTune.Text = "Traces";
            this.tsbTraceTune.Click += new EventHandler(this.tsbTraceTune_Click);
            // 
            // tsbAutoTune
            // 
            this.tsbAutoTune.Alignment = ToolStripItemAlignment.Right;
            this.tsbAutoTune.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbAutoTune.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbAutoTune.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoTune.Name = "tsbAutoTune";
            this.tsbAutoTune.Size = new System.Drawing.Size(69, 36);
            this.tsbAutoTune.Text = "Auto";
            this.tsbAutoTune.Click += new EventHandler(this.tsbAutoTune_Click);
            // 
            // tsbTuneSingleParam
            // 
            this.tsbTuneSingleParam.Alignment = ToolStripItemAlignment.Right;
            this.tsbTuneSingleParam.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbTuneSingleParam.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbTuneSingleParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTuneSingleParam.Name = "tsbTuneSingleParam";
            this.tsbTuneSingleParam.Size = new System.Drawing.Size(112, 36);
            this.tsbTuneSingleParam.Text = "Single Param";
            this.tsbTuneSingleParam.Click += new EventHandler(this.tsbTuneSingleParam_Click);
            // 
            // dataChart1
            // 
            this.dataChart1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataChart1.Dock = DockStyle.Fill;
            this.dataChart1.Location = new System.Drawing.Point(0, 39);
            this.dataChart1.Name = "dataChart1";
            this.dataChart1.Size = new System.Drawing.Size(622, 484);
            this.dataChart1.TabIndex = 3;
            // 
            // analysisLogNavigator1
            // 
            this.analysisLogNavigator1.ControlState_AnalysisLogIndex = -1;
            this.analysisLogNavigator1.ControlState_LogBookIndex = -1;
            this.analysisLogNavigator1.CurrentAnalysisObject = null;
            this.analysisLogNavigator1.CurrentLogBookObject = null;
            this.analysisLogNavigator1.Dock = DockStyle.Top;
            this.analysisLogNavigator1.Location = new System.Drawing.Point(0, 0);
            this.analysisLogNavigator1.Name = "analysisLogNavigator1";
            this.analysisLogNavigator1.Size = new System.Drawing.Size(622, 39);
            this.analysisLogNavigator1.TabIndex = 2;
            // 
            // bgwAutoTune
            // 
            this.bgwAutoTune.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwAutoTune_DoWork);
            this.bgwAutoTune.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwAutoTune_RunWorkerCompleted);
            // 
            // bgwTuneSingleParam
            // 
            this.bgwTuneSingleParam.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwTuneSingleParam_DoWork);
            this.bgwTuneSingleParam.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwTuneSingleParam_RunWorkerCompleted);
            // 
            // bgwTraceTune
            // 
            this.bgwTraceTune.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwTraceTune_DoWork);
            this.bgwTraceTune.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwTraceTune_RunWorkerCompleted);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Alignment = ToolStripItemAlignment.Right;
            this.toolStripButton5.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.toolStripButton5.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(127, 36);
            this.toolStripButton5.Text = "Min Signal Error";
            this.toolStripButton5.Click += new EventHandler(this.toolStripButton5_Click_1);
            // 
            // bgwMinSignalError
            // 
            this.bgwMinSignalError.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwMinSignalError_DoWork);
            this.bgwMinSignalError.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwMinSignalError_RunWorkerCompleted);
            // 
            // AASTuneForm_DEVEL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1363, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "AASTuneForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AAS Tune Form";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpMajElSignal.ResumeLayout(false);
            this.gbSingleParam.ResumeLayout(false);
            this.gbSingleParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.tpMajElConc.ResumeLayout(false);
            this.tpTraceElements.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
