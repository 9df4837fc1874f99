/*
 * Shows and edits the AAS settings held in a quant setup's QuantOptions, on a General tab and
 * three stage tabs, and toggles whether AAS is enabled for that setup. The owner calls InitControl
 * to hand over profile and project, then SetWorkingQS, which builds each options panel from option
 * keys, labels and groups only when a different setup arrives. Edits in the child panels and the
 * toolbar go through OnWasEdited, which raises WasEdited or, with no subscriber, refreshes the
 * panel itself. A track bar and a numeric box share one value that is mapped to a 0 to 1 number,
 * written into the setup by AASSingleParam, after which TestAAS is raised. Once
 * FormSavingAndClosing has run, the public entry points return early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LADRlib;
using LADRlib.Processing.AAS;
using LADRlib.Analysis;
using LorsaNor.SettingsAndOptions;

namespace LorsaNor.Processing.AAS
{
    public partial class AASTuneQSPanel : UserControl
    {
        /// <summary>
        /// Raised at the end of SetSingleParameterOptions, after the single-parameter value has
        /// been written into the setup's options.
        /// </summary>
        public event EventHandler TestAAS;
        public void OnTestAAS()
        { if (TestAAS != null) TestAAS(this, new EventArgs()); }

        /// <summary>
        /// Raised only by the Tune Stage 1 toolbar button; the tuning itself is left to whoever
        /// subscribes.
        /// </summary>
        public event EventHandler TuneMajorElements;
        public void OnTuneMajorElements()
        { if (TuneMajorElements != null) TuneMajorElements(this, new EventArgs()); }

        public event EventHandler WasEdited;
        /// <summary>
        /// Once the form is saving and closing, edits are no longer reported.
        /// </summary>
        public void OnWasEdited()
        {
            if (this.IsFormSavingAndClosing) return;

            // With a subscriber, the refresh is left to it; without one, the panel calls UpdateGUI
            // itself so the display still follows the edit.
            if (WasEdited != null)
                WasEdited(this, new EventArgs());
            else
                UpdateGUI();
        }

        /// <summary>
        /// Only decides whether the Tune Stage 1 button is shown; UpdateGUI applies it.
        /// </summary>
        public bool EnableTuning = true;

        Project WorkingProject;
        Profile WorkingProfile;
        /// <summary>
        /// Public so the owner can read it, but it should be changed through SetWorkingQS so the
        /// panels are rebuilt for the new setup.
        /// </summary>
        public QuantSetup WorkingQS;
        /// <summary>
        /// Set by FormSavingAndClosing and never cleared here; while true, InitControl,
        /// SetWorkingQS, UpdateGUI and OnWasEdited all return at once.
        /// </summary>
        bool IsFormSavingAndClosing;

        public void FormSavingAndClosing()
        { IsFormSavingAndClosing = true; UpdateObjects(); }

        public void InitControl( Profile _WorkingProfile, Project _WorkingProject, bool _EnableTuning, QuantSetup _WorkingQS )
        {
            // The three-argument overload runs first so profile and project are stored before
            // SetWorkingQS builds panels that read them.
            InitControl(_WorkingProfile, _WorkingProject, _EnableTuning);
            SetWorkingQS(_WorkingQS);
        }

        public void InitControl( Profile _WorkingProfile, Project _WorkingProject, bool _EnableTuning )
        {
            if (this.IsFormSavingAndClosing) return;

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            this.EnableTuning = _EnableTuning;

            // The composition configurator gets profile and project here; SetWorkingQS repeats
            // this before handing it the setup.
            this.cocMajElements.InitControl(WorkingProfile, WorkingProject);
        }

        public void SetWorkingQS( QuantSetup _WorkingQS )
        {
            if (this.IsFormSavingAndClosing) return;

            // Panels are rebuilt only when a different setup reference arrives; passing the same
            // object again leaves them untouched. With null, the three option-panel builders
            // return without touching their panels, while the configurator is still given null.
            if (WorkingQS != _WorkingQS)
            {
                WorkingQS = _WorkingQS;
                InitGeneralOptionsPanel();
                InitMajorElementsSignalPanel();
                // Re-initialised before SetWorkingQS so the configurator holds the current profile
                // and project when it receives the setup.
                this.cocMajElements.InitControl(WorkingProfile, WorkingProject);
                this.cocMajElements.SetWorkingQS(WorkingQS);
                InitTraceElementsSignalPanel();
            }
        }

        /// <summary>
        /// Each option key is added to a named group and immediately paired with an appearance
        /// carrying its label, so GroupName.Last() always names the key just added. The groups and
        /// appearances then go to mopGeneral together with the setup's option list.
        /// </summary>
        private void InitGeneralOptionsPanel()
        {
            if (WorkingQS == null)
                return;

            var OptionAppearances = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();

            var ControlGroups = new List<Tuple<string, List<string>>>();

            /////GENERAL
            var GeneralGroup = new List<string>() { };
            ControlGroups.Add( new Tuple<string, List<string>>( "General", GeneralGroup ) );

            GeneralGroup.Add( "AAS.002.General.Priority" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(GeneralGroup.Last(), "Priority") );

            GeneralGroup.Add( "AAS.002.General.RMsForTuning" );
            var ControlApp = new ModularOptionsPanel.ModularOptionAppearanceOptions(GeneralGroup.Last(), "RMs For Tuning");
            // The lambda reads WorkingProject and WorkingQS when the button is clicked, not when
            // the panel is built. The chosen RMs are joined with commas, so RMs A and B are stored
            // as "A,B".
            ControlApp.SetGenericButton("Auto", () =>
                {
                    var ExcludedRMDescriptions = new List<Tuple<string, string>>();
                    List<string> UseRMs = TestAndTuneAAS.IdentifyRMsForMajorElementTuning(WorkingProject, WorkingQS, out ExcludedRMDescriptions);

                    WorkingQS.QuantOptions.GetOption("AAS.002.General.RMsForTuning").SetFromString( string.Join(",", UseRMs.ToArray()));

                    // The tooltip is set on every click, but the message box appears only when at
                    // least one RM was excluded.
                    mopGeneral.SetToolTipOnControl( "AAS.002.General.RMsForTuning", AASHelpers.GetExcludedRMsMessage(ExcludedRMDescriptions) );
                    if (ExcludedRMDescriptions.Count > 0)
                        MessageBox.Show(FindForm(), AASHelpers.GetExcludedRMsMessage(ExcludedRMDescriptions), "Some RMs Were Excluded", MessageBoxButtons.OK  );
                });
            OptionAppearances.Add(ControlApp);
            
            GeneralGroup.Add( "AAS.002.General.EstablishedBy" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(GeneralGroup.Last(), "Created By") );

            GeneralGroup.Add( "AAS.002.General.Comments" );
            ControlApp = new  ModularOptionsPanel.ModularOptionAppearanceOptions(GeneralGroup.Last(), "Comments");
            // Five text lines give the comments field a multi-line editor.
            ControlApp.NumTextLines = 5;
            OptionAppearances.Add(ControlApp);

            var CleanupGroup = new List<string>() { };
            ControlGroups.Add( new Tuple<string, List<string>>( "Signal Clean Up", CleanupGroup ) );
            CleanupGroup.Add( "AAS.002.General.NumCleanUpPasses" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(CleanupGroup.Last(), "Number of Passes") );

            CleanupGroup.Add( "AAS.002.General.MinSignalError" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(CleanupGroup.Last(), "Minimum Signal Error") );

            CleanupGroup.Add( "AAS.002.General.SignalCleanUpThreshold" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(CleanupGroup.Last(), "Signal Threshold") );


            // The General tab passes null where the stage tabs pass a dependency list.
            mopGeneral.InitControl(WorkingProject, WorkingQS.QuantOptions.Options, OptionAppearances, ControlGroups, null);
        }

        /// <summary>
        /// Builds the Stage 1 tab from the MajSignals option keys in the same key, label and group
        /// pattern, then adds two dependency triggers before handing everything to mopMajElements.
        /// </summary>
        private void InitMajorElementsSignalPanel()
        {
            if (WorkingQS == null)
                return;

            var OptionAppearances = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();

            var ControlGroups = new List<Tuple<string, List<string>>>();

            /////Major Elements Signals
            var MajSigGroup = new List<string>() {};
            ControlGroups.Add(new Tuple<string, List<string>>("Major Element Signal Selection", MajSigGroup));

            MajSigGroup.Add( "AAS.002.MajSignals.TargetMasses" );
            var ControlApp = new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Major Element Masses", ModularOptionsPanel.SpecialControlType.MassList);
            // At least one major element mass; the maximum of -1 is the same value the Stage 3
            // list uses for both of its bounds.
            ControlApp.NumMassesMin = 1; ControlApp.NumMassesMax = -1;
            OptionAppearances.Add(ControlApp);

            MajSigGroup.Add( "AAS.002.MajSignals.SmoothingStyle" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Smoothing Style") );

            MajSigGroup.Add( "AAS.002.MajSignals.SmoothingTimeConstant" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Smoothing Time Constant") );

            // Adds the sweep count and time options as an adjacent pair, the sweep count editable
            // and the time read-only.
            SetUpTimeAndSweepLimits("AAS.002.MajSignals.MinimumIntervalDataPoints",
                                               "AAS.002.MajSignals.MinimumIntervalTime",
                                                "Minimum Interval (# sweeps)",
                                                "Minimum Interval (s)",
                                                MajSigGroup, OptionAppearances );

            MajSigGroup.Add( "AAS.002.MajSignals.AssessInternalStandardSignal" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Assess IS Signal") );

            MajSigGroup.Add( "AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "IS Noise (x Counting Stats. Unc.)")  );

            MajSigGroup.Add( "AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Mass Ratio Noise (x Counting Stats. Unc.)") );

            MajSigGroup.Add( "AAS.002.MajSignals.CombiningIntervalDifferenceThreshold" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Interval Combination SEM Threshold") );


            //Dependency Controls
            var Dependencies = new List<ModularOptionsPanel.ModularOptionDependencyTrigger>();

            // The smoothing time constant is tied to SmoothingStyle having the value
            // "TimeBasedMedian", and the IS noise multiplier to AssessInternalStandardSignal being
            // true; how the panel reacts to a trigger is decided in ModularOptionsPanel.
            Dependencies.Add( new ModularOptionsPanel.ModularOptionDependencyTrigger(
                                        "AAS.002.MajSignals.SmoothingStyle",
                "TimeBasedMedian",  new List<string>() { "AAS.002.MajSignals.SmoothingTimeConstant" }, null  ) );

            Dependencies.Add( new ModularOptionsPanel.ModularOptionDependencyTrigger(
                "AAS.002.MajSignals.AssessInternalStandardSignal", true,
              new List<string>() { "AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier" }, null  ) );

            mopMajElements.InitControl(WorkingProject, WorkingQS.QuantOptions.Options, OptionAppearances, ControlGroups, Dependencies);
        }


        /// <summary>
        /// Builds the Stage 3 tab from the TraceElements option keys, with an empty dependency list
        /// rather than null.
        /// </summary>
        private void InitTraceElementsSignalPanel()
        {
            if (WorkingQS == null)
                return;

            var OptionAppearances = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();

            var ControlGroups = new List<Tuple<string, List<string>>>();

            var MajSigGroup = new List<string>() { };
            ControlGroups.Add(new Tuple<string, List<string>>("Major Element Signal Selection", MajSigGroup));

            MajSigGroup.Add( "AAS.002.TraceElements.IntervalSelection" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Inclusion Identification")  );

            MajSigGroup.Add( "AAS.002.TraceElements.TargetMasses" );
            var ControlApp = new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Trace Element Masses", ModularOptionsPanel.SpecialControlType.MassList);
            // Both mass bounds are -1 here, unlike Stage 1, which requires at least one mass.
            ControlApp.NumMassesMin = -1; ControlApp.NumMassesMax = -1;
            OptionAppearances.Add(ControlApp);

            MajSigGroup.Add( "AAS.002.TraceElements.NumStdDevToAccept" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Threshold (Num. Std. Deviations)") );


            // Three sweep and time pairs follow, each added through SetUpTimeAndSweepLimits.
            SetUpTimeAndSweepLimits("AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints",
                                               "AAS.002.TraceElements.MinTimeperiodToWorkOnDuration",
                                                "Minimum Interval (# sweeps)",
                                                "Minimum Input Timeperiod (s)",
                                                MajSigGroup, OptionAppearances );

            SetUpTimeAndSweepLimits("AAS.002.TraceElements.MinInclusionDataPoints",
                                               "AAS.002.TraceElements.MinInclusionDuration",
                                                "Minimum Inclusion Length (# sweeps)",
                                                "Minimum Inclusion Length (s)",
                                                MajSigGroup, OptionAppearances );

            SetUpTimeAndSweepLimits("AAS.002.TraceElements.MinCleanSignalDataPoints",
                                               "AAS.002.TraceElements.MinCleanSignalDuration",
                                                "Minimum Output (# sweeps)",
                                                "Minimum Ouput Timeperiod (s)",
                                                MajSigGroup, OptionAppearances );

            MajSigGroup.Add( "AAS.002.TraceElements.MaxInclusionDensity" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Maximum Inclusion Density (# / sweep)")  );

            MajSigGroup.Add( "AAS.002.TraceElements.AllowedPullBack" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Maximum \"Pull Back\" Duration (%)") );

            MajSigGroup.Add( "AAS.002.TraceElements.PullBackFactor" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Threshold Level for \"Pull Back\" (%)") );

            MajSigGroup.Add( "AAS.002.TraceElements.VisualChangeFactor" );
            OptionAppearances.Add( new ModularOptionsPanel.ModularOptionAppearanceOptions(MajSigGroup.Last(), "Visual Change Factor (%)")  );


            //Dependency Controls
            var Dependencies = new List<ModularOptionsPanel.ModularOptionDependencyTrigger>();

            mopTraceElements.InitControl(WorkingProject, WorkingQS.QuantOptions.Options, OptionAppearances, ControlGroups, Dependencies);
        }

        /// <summary>
        /// Adds the sweep key and then the time key to the group, so they always sit together. Both
        /// appearances run CheckAASSettings when their value changes; the time appearance is
        /// read-only.
        /// </summary>
        private void SetUpTimeAndSweepLimits(string NumSweepsOptionName, string TimeOptionName, string NumSweepsOptionDesc, string TimeOptionDesc,
                                                    List<string> Group, List<ModularOptionsPanel.ModularOptionAppearanceOptions> Appearances )
        {
            Group.Add( NumSweepsOptionName );
            var ControlApp = new ModularOptionsPanel.ModularOptionAppearanceOptions(NumSweepsOptionName, NumSweepsOptionDesc);
            ControlApp.CodeToRunOnChange = () =>
            {
                // Only for the Stage 3 input-timeperiod sweep option: its integer value is copied
                // into the Stage 1 minimum interval option before the check, so setting it to 20
                // sweeps also sets Stage 1 to 20. Edits on the Stage 1 side are not copied back.
                if (NumSweepsOptionName == "AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints")
                    WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.MinimumIntervalDataPoints").Set(WorkingQS.QuantOptions.GetOption("AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints").IntegerValue);

                CheckAASSettings();
            };
            Appearances.Add(ControlApp);

            Group.Add( TimeOptionName );
            ControlApp = new ModularOptionsPanel.ModularOptionAppearanceOptions(TimeOptionName, TimeOptionDesc);
            ControlApp.CodeToRunOnChange = () =>
                {
                    CheckAASSettings();
                };
            ControlApp.ReadOnly = true;
            Appearances.Add(ControlApp);
        }

        /// <summary>
        /// The Stage 1 and Stage 3 panels are refreshed from the options only when the library
        /// check returns true; the General panel is never refreshed here.
        /// </summary>
        private void CheckAASSettings()
        {
            if (LADRlib.Processing.AAS.AAS.CheckAASSettings(WorkingProject, WorkingQS))
            {
                mopMajElements.UpdateControlsFromOptions();
                mopTraceElements.UpdateControlsFromOptions();
            }
        }


        /// <summary>
        /// LayoutGUI runs before any check. The method then returns if the panel has no form or the
        /// form is disposed or disposing, and hides the panel when there is no project, no setup,
        /// or an empty project log book. Only the selected tab is refreshed; others are refreshed
        /// when selected through SelectedIndexChanged.
        /// </summary>
        public void UpdateGUI()
        {
            if (this.IsFormSavingAndClosing) return;

            LayoutGUI();

            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
                return;

            if (WorkingProject == null) { this.Visible = false; return; }
            if (WorkingQS == null) {this.Visible = false; return;}

            if (WorkingProject.LogBookLedger.Log.Count <= 0) { this.Visible = false; return;   }

            this.Visible = true;
            
            // Visibility follows EnableTuning, while Enabled below follows whether AAS is on.
            tsbTuneSingleParam.Visible = EnableTuning;

            if (WorkingQS.AASEnabled == true)
            {
                this.tsbEnabled.Image = LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
                // A new Font is built from the current one, changing only its style.
                this.tsbEnabled.Font = new System.Drawing.Font( tsbEnabled.Font, System.Drawing.FontStyle.Bold);
                tabControl1.Enabled = true;
                tsbTuneSingleParam.Enabled = true;
            }
            else
            {
                this.tsbEnabled.Image = LorsaNor.LorsaNor_Icons_v1.CheckFalse_32;
                this.tsbEnabled.Font = new System.Drawing.Font( tsbEnabled.Font, System.Drawing.FontStyle.Regular);
                // Disabling tabControl1 disables every tab, while the toolbar's Enabled button
                // stays usable so AAS can be switched back on.
                tabControl1.Enabled = false;
                tsbTuneSingleParam.Enabled = false;
            }

            if (tabControl1.SelectedTab == tpGeneral)
            {
                this.mopGeneral.UpdateGUI();
                // The tuning history text is refreshed only while the General tab is shown.
                this.tbTuneHistory.Text = WorkingQS.TuneHistory.ToString();
            }
            else
            if (tabControl1.SelectedTab == tpMajElSignal)
            {
                this.mopMajElements.UpdateGUI();

                // The last used value is stored as a double and moved to the track bar without
                // writing options or raising TestAAS; for example 0.25 places the bar at 25.
                var SingleParam = WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.LastUsed").DoubleValue;
                SetLastUsedSingleValueParamWithoutUpdate(SingleParam);

                var isn = WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").DoubleValue;
                var msn = WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").DoubleValue;

                //make trackbar1 unclickable
                if (isn == 1 && msn == 1)
                    this.gbSingleParam.Enabled = false;
                else
                    this.gbSingleParam.Enabled = true;
            }
            else
            if (tabControl1.SelectedTab == tpMajElConc)
            {
                this.cocMajElements.UpdateGUI();
            }
            else
            if (tabControl1.SelectedTab == tpTraceElements)
            {
                // Stage 3 is refreshed through UpdateControlsFromOptions rather than UpdateGUI.
                this.mopTraceElements.UpdateControlsFromOptions();
            }
        }

        public AASTuneQSPanel()
        {
            InitializeComponent();

            // Longer tab and button titles replace the designer's shorter texts at run time.
            tpMajElSignal.Text = "Stage 1 (Major Elements Signal)";
            tpMajElConc.Text = "Stage 2 (Major Elements Composition)";
            tpTraceElements.Text = "Stage 3 (Inclusions by Trace Elements)";
            tsbTuneSingleParam.Text = "Tune Stage 1 (Major Elements Signal)";

            // Each child's WasEdited goes through OnWasEdited, so child edits obey the same
            // closing check and fallback refresh.
            this.mopGeneral.WasEdited += new EventHandler(ChildControl_WasEdited);
            this.mopMajElements.WasEdited += new EventHandler(ChildControl_WasEdited);
            this.cocMajElements.WasEdited += new EventHandler(ChildControl_WasEdited);
            this.mopTraceElements.WasEdited += new EventHandler(ChildControl_WasEdited);
        }

        void ChildControl_WasEdited(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        private void tsbTuneSingleParam_Click(object sender, EventArgs e)
        {
            OnTuneMajorElements();
        }

        private void tsbEnabled_Click(object sender, EventArgs e)
        {
            // Without a setup the button does nothing.
            if (WorkingQS == null) return;

            // The flag is flipped first, so the refresh inside OnWasEdited shows the new state.
            WorkingQS.AASEnabled = !WorkingQS.AASEnabled;
            OnWasEdited();
        }

        private void UpdateObjects()
        {
            OnWasEdited();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing tabs refreshes the panel, and UpdateGUI then updates only the newly
            // selected tab.
            UpdateGUI();
        }

        //-----------------------------TUNING THROUGH SINGLE PARAMETER

        public int SingleValueParam
        {
            get { return this.trackBar1.Value; }

            set
            {
                // Out-of-range values are clamped to the track bar's bounds, which are 0 and 100
                // unless changed, so 150 becomes 100 and -5 becomes 0.
                if (value > trackBar1.Maximum) value = trackBar1.Maximum;
                if (value < trackBar1.Minimum) value = trackBar1.Minimum;

                // numericUpDown1 raises ValueChanged when set from code, which would call this
                // setter again; both handlers are removed while the two controls are synced.
                numericUpDown1.ValueChanged -= new EventHandler(numericUpDown1_ValueChanged);
                trackBar1.Scroll -= new EventHandler(trackBar1_Scroll);

                trackBar1.Value = value;
                numericUpDown1.Value = value;

                trackBar1.Refresh();
                numericUpDown1.Refresh();

                numericUpDown1.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);
                trackBar1.Scroll += new EventHandler(trackBar1_Scroll);
                // Every set, including each user edit of the box or bar, writes options and raises
                // TestAAS.
                SetSingleParameterOptions();
            }
        }

        /// <summary>
        /// Same syncing as the SingleValueParam setter, but without SetSingleParameterOptions, so
        /// no options are written and TestAAS is not raised; UpdateGUI uses it.
        /// </summary>
        public void SetLastUsedSingleValueParamWithoutUpdate(double LastUsedValue)
        {
            int LastUsedValuei = ConvertSingleValueParamToInt(LastUsedValue);

            numericUpDown1.ValueChanged -= new EventHandler(numericUpDown1_ValueChanged);
            trackBar1.Scroll -= new EventHandler(trackBar1_Scroll);

            trackBar1.Value = LastUsedValuei;
            numericUpDown1.Value = LastUsedValuei;

            numericUpDown1.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);
            trackBar1.Scroll += new EventHandler(trackBar1_Scroll);
        }

        public int ConvertSingleValueParamToInt(double Value)
        {
            // Maps 0 to 1 linearly onto the bar's range and truncates: with 0 to 100, 0.257 gives
            // 25, 1.3 gives 130 and is clamped to 100, and a negative value gives 0.
            int value = trackBar1.Minimum + (int)(Value * (trackBar1.Maximum - (double)trackBar1.Minimum));

            if (value > trackBar1.Maximum) value = trackBar1.Maximum;
            if (value < trackBar1.Minimum) value = trackBar1.Minimum;

            return value;
        }

        public double ConvertSingleValueParamToDouble(int Value)
        {
            if (Value > trackBar1.Maximum) Value = trackBar1.Maximum;
            if (Value < trackBar1.Minimum) Value = trackBar1.Minimum;

            // Inverse of ConvertSingleValueParamToInt after clamping: with 0 to 100, 25 gives
            // 0.25.
            return (Value - (double)trackBar1.Minimum) / (trackBar1.Maximum - (double)trackBar1.Minimum);
        }

        private void SetSingleParameterOptions()
        {
            var SingleParameter = 1d;
            // The track bar is read on the UI thread through Invoke when called from another
            // thread; the initial 1 is overwritten in both branches.
            if (this.InvokeRequired)
                this.Invoke((Action)(() => { SingleParameter = ConvertSingleValueParamToDouble(trackBar1.Value); }));
            else
                SingleParameter = ConvertSingleValueParamToDouble(trackBar1.Value);

            // AASSingleParam writes the options derived from the value into WorkingQS on the
            // calling thread, not through Invoke.
            AASSingleParam.SetSingleParameterOptions(WorkingQS,  SingleParameter);

            if (this.InvokeRequired)
                this.Invoke((Action)(() => { mopMajElements.UpdateControlsFromOptions(); mopTraceElements.Refresh();  }));
            else
            {
                // Stage 1 controls are reloaded from the updated options, while Stage 3 is only
                // repainted.
                mopMajElements.UpdateControlsFromOptions();
                mopTraceElements.Refresh();
            }
            
            OnTestAAS();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // The decimal value is cast to int and routed through the property, which clamps and
            // writes the options.
            SingleValueParam = (int)numericUpDown1.Value;
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Routed through the property so the numeric box is synced and the options are
            // written.
            SingleValueParam = trackBar1.Value;
        }


        public void LayoutGUI()
        {
        }
    }
}
