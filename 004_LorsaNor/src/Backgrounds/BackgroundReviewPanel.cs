/*
 * Shows and edits the background models of a Project, one mass at a time or as a summary over all
 * masses. The mass list, the toolbar dropdown and its previous/next buttons all set
 * CurrentlySelectedMass. UpdateGUI then pushes the view style, the scaling and that selection into
 * the chart, the list, the dropdown and the labels. The edit buttons call Project methods for the
 * selected mass and then OnWasEdited, which hands the refresh to a host if one is subscribed.
 * InitControl must run before UpdateGUI or any handler that reads WorkingProject. After
 * FormSavingAndClosing, further init and refresh calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LADRlib;
using LADRlib.Background;
using LADRlib.Chem;
using LADRlib.Misc;

using LorsaNor.Helpers;
using static LorsaNor.Helpers.GUIEvents;
using LADRlib.Plotting;

namespace LorsaNor.Backgrounds
{
    public class BackgroundReviewPanel : UserControl
    {
        /// <summary>
        /// Raised after chart or model edits, so that a host can refresh this panel along with the
        /// rest of the form.
        /// </summary>
        public event EventHandler WasEdited;

        /// <summary>
        /// With no subscriber the panel redraws itself, so edits still show when it is hosted
        /// alone; with a subscriber, the host is expected to trigger the redraw.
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
        #region Method Control
        /// <summary>
        /// Sets the closing flag first, so the UpdateObjects call raises nothing, and later
        /// InitControl or UpdateGUI calls return at once. The chart and the mass list are then told
        /// to close as well.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
            this.simpleDataChart1.FormSavingAndClosing();
            this.massList1.FormSavingAndClosing();
        }
        /// <summary>
        /// Must be called before the panel is shown, because UpdateGUI and every handler
        /// dereference WorkingProject. The chart and list are initialised first, and then the
        /// project's mass plotting parameters are applied with every mass shown and none
        /// highlighted.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (AllFormSettingsBootstrap.RestoringAppearance) { return; }
            if (IsFormSavingAndClosing) { return; }
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            simpleDataChart1.InitControl(WorkingProfile, WorkingProject);
            massList1.InitControl(WorkingProfile, WorkingProject);

            this.simpleDataChart1.SetStandalonePlottingParams(WorkingProject.MassPlottingParams);
            this.simpleDataChart1.MassPlottingParams().ShowAllMasses();
            this.simpleDataChart1.MassPlottingParams().UnHiLightAllMasses();

            // Dropdown items are added in ListOfMasses order, so a dropdown index is also an index
            // into ListOfMasses; the selection handler and UpdateGUI both rely on this.
            tstripMassListDropdown.Items.Clear();
            foreach (Isotope i in WorkingProject.ProjectData.ListOfMasses)
            {
                tstripMassListDropdown.Items.Add(i.ToString());
            }
        }

        /// <summary>
        /// Rebuilds every toolbar state from the fields. The field values are the source of truth
        /// and controls are only mirrors, so any handler that changes a field then calls this.
        /// </summary>
        public void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance) { return; }
            if (IsFormSavingAndClosing) { return; }

            LayoutGUI();

            // Nothing is touched while the panel has no form, or while its form is being disposed;
            // LayoutGUI still runs before these checks.
            if (this.FindForm() == null) { return; }
            if (this.FindForm().IsDisposed) { return; }
            if (this.FindForm().Disposing) { return; }

            // Setting the dropdown index and the list selection below fires their change events.
            // While this flag is true, those handlers return early instead of calling UpdateGUI
            // again.
            UPDATING_GUI = true;

            // The toggle button shows the current scaling: BackgroundTimeperiodRange is shown as
            // "Gas Blank", FullSignalRange as "Full" and AnalysisSignalRange as "Analysis".
            switch (BackgroundChartScaling)
            {
                case ChartBackgroundScaling.BackgroundTimeperiodRange:
                    tsbMainStrip_BackgroundRangeToggle.Text = "Gas Blank";
                    break;
                case ChartBackgroundScaling.FullSignalRange:
                    tsbMainStrip_BackgroundRangeToggle.Text = "Full";
                    break;
                case ChartBackgroundScaling.AnalysisSignalRange:
                    tsbMainStrip_BackgroundRangeToggle.Text = "Analysis";
                    break;
            }

            if (simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations)
            {
                toolStripButton3.Image = LorsaNor_Icons_v1.Signals_Show_32;
            }
            else
            {
                toolStripButton3.Image = LorsaNor_Icons_v1.Signals_Hide_32;
            }


            simpleDataChart1.SetBackgroundViewStyle(ViewStyle);

            // A null mass means no single mass is chosen, and the mass labels are hidden.
            if (CurrentlySelectedMass != null)
            {
                tslMass.Text = CurrentlySelectedMass.ToString() + " Model:";
                tslMassList_Mass.Text = CurrentlySelectedMass.ToString();
                tslMass.Visible = true;
                tslMassList_Mass.Visible = true;
            }
            else
            {
                tslMass.Visible = false;
                tslMassList_Mass.Visible = false;
            }

            // Single-mass view charts only the backgrounds that apply to the selected mass and
            // enables the scaling and signal buttons. Summary view charts all masses and enables
            // "Show All Masses" instead.
            switch (ViewStyle)
            {
                case ChartBackgroundViewStyle.SingleMassMultiBackgrounds:
                    tsbChartView_Summary.Checked = false;
                    tsbChartView_Mass.Checked = true;

                    tslMassList_ShowAllMasses.Enabled = false;
                    toolStripButton3.Enabled = true;
                    tsbMainStrip_BackgroundRangeToggle.Enabled = true;
                    tsSingleMass.Visible = true;
                    simpleDataChart1.SetBackgroundViewSingleMassMultiBackgrounds(WorkingProject.Backgrounds.GetApplicableBackgrounds(CurrentlySelectedMass), CurrentlySelectedMass, BackgroundChartScaling);
                    break;

                case ChartBackgroundViewStyle.MultiMassBackgroundSummary:
                    tsbChartView_Summary.Checked = true;
                    tsbChartView_Mass.Checked = false;

                    tsSingleMass.Visible = false;
                    tslMassList_ShowAllMasses.Enabled = true;
                    toolStripButton3.Enabled = false;
                    tsbMainStrip_BackgroundRangeToggle.Enabled = false;
                    simpleDataChart1.SetBackgroundViewMultiMassMultiBackground(CurrentlySelectedMass, BackgroundChartScaling);
                    break;
            }

            // Short-circuiting means the [0] index is read only when exactly one mass is selected.
            // The list is re-selected only when it differs, which avoids redundant selection
            // events.
            if (massList1.GetCurrentlySelectedMasses().Count != 1 || massList1.GetCurrentlySelectedMasses()[0] != CurrentlySelectedMass)
            {
                massList1.SelectMass(CurrentlySelectedMass);
            }

            // IndexOf returns -1 for a null mass or one not in the list, and that clears the
            // dropdown selection.
            if (WorkingProject.ProjectData.ListOfMasses.IndexOf(CurrentlySelectedMass) != tstripMassListDropdown.SelectedIndex)
            {
                tstripMassListDropdown.SelectedIndex = WorkingProject.ProjectData.ListOfMasses.IndexOf(CurrentlySelectedMass);
            }

            this.Invalidate();
            UPDATING_GUI = false;
        }

        /// <summary>
        /// Does nothing once closing has started, so no edit notification is sent during teardown.
        /// </summary>
        private void UpdateObjects()
        {
            if (!IsFormSavingAndClosing)
            {
                OnWasEdited();
            }
        }

        public void LayoutGUI()
        {
        }
        #endregion
        #region Data
        /// <summary>
        /// Starts at full signal range; the range toggle cycles this value.
        /// </summary>
        private ChartBackgroundScaling BackgroundChartScaling = ChartBackgroundScaling.FullSignalRange;
        /// <summary>
        /// Starts in the multi-mass summary view.
        /// </summary>
        private ChartBackgroundViewStyle ViewStyle = ChartBackgroundViewStyle.MultiMassBackgroundSummary;


        public Project WorkingProject;
        public Profile WorkingProfile;

        /// <summary>
        /// Once set, it is never cleared in this class.
        /// </summary>
        private bool IsFormSavingAndClosing = false;

        bool UPDATING_GUI = false;

        /// <summary>
        /// Null stands for no single selected mass; the summary chart and "Show All Masses" both
        /// work with this value.
        /// </summary>
        public Isotope CurrentlySelectedMass = null;
        #endregion

        #region Events

        /// <summary>
        /// Sets up the chart for background assessment, with a linear Y axis and no user selection.
        /// It also forwards the chart's edit and highlight events to this panel.
        /// </summary>
        public BackgroundReviewPanel()
        {
            InitializeComponent();
            simpleDataChart1.SetChartYAxisType(ChartAxisType.Linear);
            simpleDataChart1.SetChartFunction(ChartFunction.AssessBackgrounds);
            
            simpleDataChart1.SelectionType = ChartSelectionType.None;
            simpleDataChart1.WasEdited += new SimpleDataChartWasEditedEventHandler(simpleDataChart1_WasEdited);
            simpleDataChart1.NewMassesHiLighted += new MassSelectionChangedEventHandler(simpleDataChart1_NewMassesHiLighted);
        }
        /// <summary>
        /// The first highlighted mass becomes the selection, and an empty or null highlight list
        /// clears it. For example, highlights [56Fe, 57Fe] select 56Fe.
        /// </summary>
        private void simpleDataChart1_NewMassesHiLighted(object sender, MassSelectionChangedEventArgs e)
        {
            if (e.CurrentlyHiLightedMasses != null && e.CurrentlyHiLightedMasses.Count > 0)
            {
                CurrentlySelectedMass = e.CurrentlyHiLightedMasses[0];
            }
            else
            {
                CurrentlySelectedMass = null;
            }
            UpdateGUI();
        }
        private void simpleDataChart1_WasEdited(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        /// <summary>
        /// Each save replaces the stored settings object. LastShownMass is written only when a mass
        /// is selected, otherwise it keeps the new object's default.
        /// </summary>
        public void SaveView()
        {
            if (WorkingProject == null) { return; }

            LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings = new ReviewPanelDisplaySettings();
            LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.ScalingType = this.BackgroundChartScaling;
            LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.YAxisType = simpleDataChart1.GetChartYAxisType();

            if (CurrentlySelectedMass != null)
            {
                LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.LastShownMass = CurrentlySelectedMass.A;
            }

            LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.ShowSignals = simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations;
        }

        /// <summary>
        /// A new Isotope is built from the stored mass value, and ShowMassView decides which of the
        /// two view styles is used. UpdateGUI runs even when there are no saved settings.
        /// </summary>
        public void RestoreView()
        {
            if (WorkingProject == null) { return; }

            if (LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings != null)
            {
                this.BackgroundChartScaling = LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.ScalingType;
                simpleDataChart1.SetChartYAxisType(LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.YAxisType);
                CurrentlySelectedMass = new Isotope(LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.LastShownMass);
                simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations = LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.ShowSignals;
                if (LorsaNor_Settings.Default.FormBackgrounds_ReviewPanel_LastSettings.ShowMassView)
                {
                    ViewStyle = ChartBackgroundViewStyle.SingleMassMultiBackgrounds;
                }
                else
                {
                    ViewStyle = ChartBackgroundViewStyle.MultiMassBackgroundSummary;
                }
            }

            UpdateGUI();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            SetDefaultBackgroundsAsync();
        }


        /// <summary>
        /// Needs at least one working time span, and it also needs the user to answer Yes. An undo
        /// point is created inside the lambda before the defaults replace the models for every
        /// mass.
        /// </summary>
        public void SetDefaultBackgroundsAsync()
        {
            if (WorkingProject.Backgrounds.WorkingTimeSpans.Count <= 0)
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Create some timeperiods first.", "Timeperiods Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (CrossThreadDialogManager.ShowPopUp(this.FindForm(), "This action will replace all gas blank models for all masses with the automatic defaults.\n\nAll timeperiods will be selected for all masses.\n\nAre you sure you want to do this?", "Automatic Gas Blanks", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            ((LorsaNorForm)this.FindForm()).GenericAsync("generating gas blank models", () =>
            {
                ProjectManager.CreateUndoPoint(WorkingProject);
                
                WorkingProject.SetDefaultBackgrounds();

            });

         }
        private void tsbChartView_SelectSummary(object sender, EventArgs e)
        {
            ViewStyle = ChartBackgroundViewStyle.MultiMassBackgroundSummary;
            UpdateGUI();
        }

        private void tsbChartView_SelectMass(object sender, EventArgs e)
        {
            ViewStyle = ChartBackgroundViewStyle.SingleMassMultiBackgrounds;
            UpdateGUI();
        }



        /// <summary>
        /// Full and Gas Blank switch back and forth, while Analysis always moves to Gas Blank. For
        /// example, Full → Gas Blank → Full.
        /// </summary>
        private void tsbMainStrip_BackgroundRangeToggle_Click(object sender, EventArgs e)
        {
            switch (BackgroundChartScaling)
            {
                case ChartBackgroundScaling.BackgroundTimeperiodRange:
                    BackgroundChartScaling = ChartBackgroundScaling.FullSignalRange;
                    break;
                case ChartBackgroundScaling.FullSignalRange:
                    BackgroundChartScaling = ChartBackgroundScaling.BackgroundTimeperiodRange;
                    break;
                case ChartBackgroundScaling.AnalysisSignalRange:
                    BackgroundChartScaling = ChartBackgroundScaling.BackgroundTimeperiodRange;
                    break;
                default:
                    break;
            }
            UpdateGUI();

        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Flips whether signals are drawn with the backgrounds, and the button icon is
            // refreshed in UpdateGUI.
            simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations = !simpleDataChart1.ShowSignalWithBackgroundsOrCalibrations;
            UpdateGUI();
        }

        /// <summary>
        /// Moving the dropdown index fires SelectedIndexChanged, which sets the mass and refreshes
        /// the panel. At the last item nothing happens; from index -1 it moves to item 0.
        /// </summary>
        private void tsbMainStrip_NextElement_Click(object sender, EventArgs e)
        {
            if (tstripMassListDropdown.SelectedIndex < tstripMassListDropdown.Items.Count - 1)
            {
                tstripMassListDropdown.SelectedIndex++;
            }
        }

        /// <summary>
        /// At index 0 or -1 nothing happens.
        /// </summary>
        private void tsbMainStrip_PrevElement_Click(object sender, EventArgs e)
        {
            if (tstripMassListDropdown.SelectedIndex > 0)
            {
                tstripMassListDropdown.SelectedIndex--;
            }
        }

        /// <summary>
        /// Selections of several masses, or of none, are ignored; only a selection of exactly one
        /// mass changes CurrentlySelectedMass.
        /// </summary>
        private void massList1_SingleMassSelectionChanged(object sender, MassSelectionChangedEventArgs e)
        {
            if (UPDATING_GUI == true) { return; }

            if (e.CurrentlyHiLightedMasses.Count == 1)
            {
                CurrentlySelectedMass = e.CurrentlyHiLightedMasses[0];
                UpdateGUI();
            }
        }

        private void tstripMassListDropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (UPDATING_GUI == true) { return; }
            // An index outside ListOfMasses, such as -1 when nothing is chosen, clears the
            // selection.
            if (tstripMassListDropdown.SelectedIndex >= 0 && tstripMassListDropdown.SelectedIndex < WorkingProject.ProjectData.ListOfMasses.Count)
            {
                CurrentlySelectedMass = WorkingProject.ProjectData.ListOfMasses[tstripMassListDropdown.SelectedIndex];
            }
            else
            {
                CurrentlySelectedMass = null;
            }
            UpdateGUI();
        }

        private void CreateSeparateCurves_Click(object sender, EventArgs e)
        {
            if (CurrentlySelectedMass != null)
            {
                WorkingProject.CreateSeparateBackgroundCurvesForMass(CurrentlySelectedMass,true);
                OnWasEdited();
            }
        }

        private void CreateAutomaticBackgrounds_Click(object sender, EventArgs e)
        {
            if (CurrentlySelectedMass != null)
            {
                // When the profile option is on, the exclusion ruleset for this mass is removed
                // first, so the automatic model starts from all time periods.
                if (WorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.ReselectAllTimePeriodsOnSingleMassAuto").BooleanValue && CurrentlySelectedMass != null)
                {
                    WorkingProject.Backgrounds.ExclusionPeriods.RemoveRuleset(CurrentlySelectedMass);
                }
                WorkingProject.CreateAutoGasBlank(CurrentlySelectedMass, true);
                
                OnWasEdited();
            }
        }

        private void CreateConstantBackgrounds_Click(object sender, EventArgs e)
        {
            MakePolyCurve(0);
        }

        private void CreateLinearBackgrounds_Click(object sender, EventArgs e)
        {
            MakePolyCurve(1);
        }

        /// <summary>
        /// Each applicable background is given every working time span that its validity allows.
        /// The mass's exclusion ruleset is then removed, and separate curves are rebuilt if any
        /// background had AllowTimeperiodSelection set to false.
        /// </summary>
        private void SelectAllTimeperiods_Click(object sender, EventArgs e)
        {
            if (CurrentlySelectedMass == null) { return; }
            bool splitIntervals = true;
            bool madeChanges = false;
            foreach (BackgroundObject BAK in WorkingProject.Backgrounds.GetApplicableBackgrounds(CurrentlySelectedMass))
            {
                if (BAK.AllowTimeperiodSelection == false)
                {
                    // splitIntervals is always true here, so backgrounds that disallow selection
                    // are not skipped; they only set madeChanges.
                    if (splitIntervals == true)
                    {
                        madeChanges = true;
                    }
                    else
                    {
                        continue;
                    }
                }
                for (int i = 0; i < WorkingProject.Backgrounds.WorkingTimeSpans.Count; i++)
                {
                    if (BAK.TimeValidity.ValidForTimePeriod(WorkingProject.Backgrounds.WorkingTimeSpans[i]))
                    {
                        BAK.AddIntegrationPeriod(WorkingProject.Backgrounds.WorkingTimeSpans[i]);
                    }
                }
            }
            WorkingProject.Backgrounds.ExclusionPeriods.RemoveRuleset(CurrentlySelectedMass);
            if (madeChanges == true)
            {
                WorkingProject.CreateSeparateBackgroundCurvesForMass(CurrentlySelectedMass, true);
            }
            OnWasEdited();
        }


        /// <summary>
        /// Menu items carry their order as a string Tag ("2" to "8"). A missing Tag, a non-string
        /// Tag or an unparsable Tag does nothing.
        /// </summary>
        private void MakePolyCurve_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem source = sender as ToolStripDropDownItem;
            if (source.Tag == null) { return; }
            if (!(source.Tag is String)) { return; }
            int i;
            if (Parsing.TryParseInt((String)source.Tag, out i))
            {
                MakePolyCurve(i);
            }
        }

        /// <summary>
        /// The order is clamped to 0–8; Constant passes 0 and Linear passes 1. For example, 12
        /// becomes 8 and -3 becomes 0, and one continuous curve is then built for the selected
        /// mass.
        /// </summary>
        private void MakePolyCurve(int order)
        {
            if (CurrentlySelectedMass == null) { return; }
            if (order < 0) { order = 0; }
            if (order > 8) { order = 8; }
            WorkingProject.CreateContinuousBackgroundCurveForMass(CurrentlySelectedMass, order, true);
            OnWasEdited();
        }

        /// <summary>
        /// Clearing the selection makes the summary chart cover all masses and empties the dropdown
        /// selection.
        /// </summary>
        private void tslMassList_ShowAllMasses_Click(object sender, EventArgs e)
        {
            CurrentlySelectedMass = null;
            UpdateGUI();

        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container along with the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the top toolbar, and a split container with the mass list on the left and, on the
        /// right, the chart with the single-mass model strip docked below it. The poly menu items
        /// get their order as string Tags that MakePolyCurve_Click parses.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundReviewPanel));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbChartView_Summary = new System.Windows.Forms.ToolStripButton();
            this.tsbChartView_Mass = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMainStrip_PrevElement = new System.Windows.Forms.ToolStripButton();
            this.tstripMassListDropdown = new System.Windows.Forms.ToolStripComboBox();
            this.tsbMainStrip_NextElement = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMainStrip_BackgroundRangeToggle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.massList1 = new MassList();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tslMassList_Mass = new System.Windows.Forms.ToolStripLabel();
            this.tslMassList_ShowAllMasses = new System.Windows.Forms.ToolStripButton();
            this.simpleDataChart1 = new SimpleDataChart();
            this.tsSingleMass = new System.Windows.Forms.ToolStrip();
            this.tslMass = new System.Windows.Forms.ToolStripLabel();
            this.tsbMassCurve_Auto = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.poly2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.poly8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbMassCurve_Linear = new System.Windows.Forms.ToolStripButton();
            this.tsbMassCurve_Constant = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMassCurve_Separate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tsSingleMass.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1,
            this.tsbChartView_Summary,
            this.tsbChartView_Mass,
            this.toolStripSeparator4,
            this.tsbMainStrip_PrevElement,
            this.tstripMassListDropdown,
            this.tsbMainStrip_NextElement,
            this.toolStripSeparator2,
            this.tsbMainStrip_BackgroundRangeToggle,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(211, 36);
            this.toolStripButton1.Text = "Automatic Defaults (All Masses)";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbChartView_Summary
            // 
            this.tsbChartView_Summary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbChartView_Summary.Image = ((System.Drawing.Image)(resources.GetObject("tsbChartView_Summary.Image")));
            this.tsbChartView_Summary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChartView_Summary.Name = "tsbChartView_Summary";
            this.tsbChartView_Summary.Size = new System.Drawing.Size(62, 36);
            this.tsbChartView_Summary.Text = "Summary";
            this.tsbChartView_Summary.Click += new System.EventHandler(this.tsbChartView_SelectSummary);
            // 
            // tsbChartView_Mass
            // 
            this.tsbChartView_Mass.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbChartView_Mass.Image = ((System.Drawing.Image)(resources.GetObject("tsbChartView_Mass.Image")));
            this.tsbChartView_Mass.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbChartView_Mass.Name = "tsbChartView_Mass";
            this.tsbChartView_Mass.Size = new System.Drawing.Size(38, 36);
            this.tsbChartView_Mass.Text = "Mass";
            this.tsbChartView_Mass.Click += new System.EventHandler(this.tsbChartView_SelectMass);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMainStrip_PrevElement
            // 
            this.tsbMainStrip_PrevElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMainStrip_PrevElement.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbMainStrip_PrevElement.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMainStrip_PrevElement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMainStrip_PrevElement.Name = "tsbMainStrip_PrevElement";
            this.tsbMainStrip_PrevElement.Size = new System.Drawing.Size(36, 36);
            this.tsbMainStrip_PrevElement.Text = "Previous Mass";
            this.tsbMainStrip_PrevElement.Click += new System.EventHandler(this.tsbMainStrip_PrevElement_Click);
            // 
            // tstripMassListDropdown
            // 
            this.tstripMassListDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tstripMassListDropdown.Name = "tstripMassListDropdown";
            this.tstripMassListDropdown.Size = new System.Drawing.Size(121, 39);
            this.tstripMassListDropdown.SelectedIndexChanged += new System.EventHandler(this.tstripMassListDropdown_SelectedIndexChanged);
            // 
            // tsbMainStrip_NextElement
            // 
            this.tsbMainStrip_NextElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbMainStrip_NextElement.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.tsbMainStrip_NextElement.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMainStrip_NextElement.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMainStrip_NextElement.Name = "tsbMainStrip_NextElement";
            this.tsbMainStrip_NextElement.Size = new System.Drawing.Size(36, 36);
            this.tsbMainStrip_NextElement.Text = "Next Mass";
            this.tsbMainStrip_NextElement.Click += new System.EventHandler(this.tsbMainStrip_NextElement_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMainStrip_BackgroundRangeToggle
            // 
            this.tsbMainStrip_BackgroundRangeToggle.AutoToolTip = false;
            this.tsbMainStrip_BackgroundRangeToggle.Image = LorsaNor_Icons_v1.VerticalRange_32;
            this.tsbMainStrip_BackgroundRangeToggle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMainStrip_BackgroundRangeToggle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMainStrip_BackgroundRangeToggle.Name = "tsbMainStrip_BackgroundRangeToggle";
            this.tsbMainStrip_BackgroundRangeToggle.Size = new System.Drawing.Size(75, 36);
            this.tsbMainStrip_BackgroundRangeToggle.Text = "Signal";
            this.tsbMainStrip_BackgroundRangeToggle.Click += new System.EventHandler(this.tsbMainStrip_BackgroundRangeToggle_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.Signals_Show_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton3.Text = "toolStripButton1";
            this.toolStripButton3.ToolTipText = "Toggle Signals On Chart";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.massList1);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip2);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.simpleDataChart1);
            this.splitContainer1.Panel2.Controls.Add(this.tsSingleMass);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(800, 561);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 1;
            // 
            // massList1
            // 
            this.massList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.massList1.Location = new System.Drawing.Point(0, 25);
            this.massList1.Name = "massList1";
            this.massList1.Size = new System.Drawing.Size(200, 536);
            this.massList1.TabIndex = 0;
            this.massList1.ViewOnly = true;
            this.massList1.MassSelectionChanged += new MassSelectionChangedEventHandler(this.massList1_SingleMassSelectionChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslMassList_Mass,
            this.tslMassList_ShowAllMasses});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(200, 25);
            this.toolStrip2.TabIndex = 11;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tslMassList_Mass
            // 
            this.tslMassList_Mass.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslMassList_Mass.Name = "tslMassList_Mass";
            this.tslMassList_Mass.Size = new System.Drawing.Size(49, 22);
            this.tslMassList_Mass.Text = "Mass:";
            // 
            // tslMassList_ShowAllMasses
            // 
            this.tslMassList_ShowAllMasses.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslMassList_ShowAllMasses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tslMassList_ShowAllMasses.Image = ((System.Drawing.Image)(resources.GetObject("tslMassList_ShowAllMasses.Image")));
            this.tslMassList_ShowAllMasses.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tslMassList_ShowAllMasses.Name = "tslMassList_ShowAllMasses";
            this.tslMassList_ShowAllMasses.Size = new System.Drawing.Size(98, 22);
            this.tslMassList_ShowAllMasses.Text = "Show All Masses";
            this.tslMassList_ShowAllMasses.Click += new System.EventHandler(this.tslMassList_ShowAllMasses_Click);
            // 
            // simpleDataChart1
            // 
            this.simpleDataChart1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.simpleDataChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleDataChart1.Location = new System.Drawing.Point(0, 0);
            this.simpleDataChart1.Name = "simpleDataChart1";
            this.simpleDataChart1.Size = new System.Drawing.Size(596, 522);
            this.simpleDataChart1.TabIndex = 0;
            // 
            // tsSingleMass
            // 
            this.tsSingleMass.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tsSingleMass.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslMass,
            this.tsbMassCurve_Auto,
            this.toolStripSeparator6,
            this.toolStripDropDownButton1,
            this.tsbMassCurve_Linear,
            this.tsbMassCurve_Constant,
            this.toolStripSeparator5,
            this.tsbMassCurve_Separate,
            this.toolStripButton2});
            this.tsSingleMass.Location = new System.Drawing.Point(0, 522);
            this.tsSingleMass.Name = "tsSingleMass";
            this.tsSingleMass.Size = new System.Drawing.Size(596, 39);
            this.tsSingleMass.TabIndex = 10;
            this.tsSingleMass.Text = "toolStrip2";
            // 
            // tslMass
            // 
            this.tslMass.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslMass.Name = "tslMass";
            this.tslMass.Size = new System.Drawing.Size(97, 36);
            this.tslMass.Text = "Mass Model:";
            // 
            // tsbMassCurve_Auto
            // 
            this.tsbMassCurve_Auto.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbMassCurve_Auto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMassCurve_Auto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Auto.Name = "tsbMassCurve_Auto";
            this.tsbMassCurve_Auto.Size = new System.Drawing.Size(99, 36);
            this.tsbMassCurve_Auto.Text = "Automatic";
            this.tsbMassCurve_Auto.Click += new System.EventHandler(this.CreateAutomaticBackgrounds_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.poly2ToolStripMenuItem,
            this.poly3ToolStripMenuItem,
            this.poly4ToolStripMenuItem,
            this.poly5ToolStripMenuItem,
            this.poly6ToolStripMenuItem,
            this.poly7ToolStripMenuItem,
            this.poly8ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(43, 36);
            this.toolStripDropDownButton1.Text = "Poly";
            // 
            // poly2ToolStripMenuItem
            // 
            this.poly2ToolStripMenuItem.Name = "poly2ToolStripMenuItem";
            this.poly2ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly2ToolStripMenuItem.Tag = "2";
            this.poly2ToolStripMenuItem.Text = "Poly2";
            this.poly2ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly3ToolStripMenuItem
            // 
            this.poly3ToolStripMenuItem.Name = "poly3ToolStripMenuItem";
            this.poly3ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly3ToolStripMenuItem.Tag = "3";
            this.poly3ToolStripMenuItem.Text = "Poly3";
            this.poly3ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly4ToolStripMenuItem
            // 
            this.poly4ToolStripMenuItem.Name = "poly4ToolStripMenuItem";
            this.poly4ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly4ToolStripMenuItem.Tag = "4";
            this.poly4ToolStripMenuItem.Text = "Poly4";
            this.poly4ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly5ToolStripMenuItem
            // 
            this.poly5ToolStripMenuItem.Name = "poly5ToolStripMenuItem";
            this.poly5ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly5ToolStripMenuItem.Tag = "5";
            this.poly5ToolStripMenuItem.Text = "Poly5";
            this.poly5ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly6ToolStripMenuItem
            // 
            this.poly6ToolStripMenuItem.Name = "poly6ToolStripMenuItem";
            this.poly6ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly6ToolStripMenuItem.Tag = "6";
            this.poly6ToolStripMenuItem.Text = "Poly6";
            this.poly6ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly7ToolStripMenuItem
            // 
            this.poly7ToolStripMenuItem.Name = "poly7ToolStripMenuItem";
            this.poly7ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly7ToolStripMenuItem.Tag = "7";
            this.poly7ToolStripMenuItem.Text = "Poly7";
            this.poly7ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // poly8ToolStripMenuItem
            // 
            this.poly8ToolStripMenuItem.Name = "poly8ToolStripMenuItem";
            this.poly8ToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.poly8ToolStripMenuItem.Tag = "8";
            this.poly8ToolStripMenuItem.Text = "Poly8";
            this.poly8ToolStripMenuItem.Click += new System.EventHandler(this.MakePolyCurve_Click);
            // 
            // tsbMassCurve_Linear
            // 
            this.tsbMassCurve_Linear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMassCurve_Linear.Image = ((System.Drawing.Image)(resources.GetObject("tsbMassCurve_Linear.Image")));
            this.tsbMassCurve_Linear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Linear.Name = "tsbMassCurve_Linear";
            this.tsbMassCurve_Linear.Size = new System.Drawing.Size(43, 36);
            this.tsbMassCurve_Linear.Text = "Linear";
            this.tsbMassCurve_Linear.Click += new System.EventHandler(this.CreateLinearBackgrounds_Click);
            // 
            // tsbMassCurve_Constant
            // 
            this.tsbMassCurve_Constant.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMassCurve_Constant.Image = ((System.Drawing.Image)(resources.GetObject("tsbMassCurve_Constant.Image")));
            this.tsbMassCurve_Constant.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Constant.Name = "tsbMassCurve_Constant";
            this.tsbMassCurve_Constant.Size = new System.Drawing.Size(59, 36);
            this.tsbMassCurve_Constant.Text = "Constant";
            this.tsbMassCurve_Constant.Click += new System.EventHandler(this.CreateConstantBackgrounds_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMassCurve_Separate
            // 
            this.tsbMassCurve_Separate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMassCurve_Separate.Image = ((System.Drawing.Image)(resources.GetObject("tsbMassCurve_Separate.Image")));
            this.tsbMassCurve_Separate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMassCurve_Separate.Name = "tsbMassCurve_Separate";
            this.tsbMassCurve_Separate.Size = new System.Drawing.Size(105, 36);
            this.tsbMassCurve_Separate.Text = "Separate-Intervals";
            this.tsbMassCurve_Separate.Click += new System.EventHandler(this.CreateSeparateCurves_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionSelectAll_32;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(160, 36);
            this.toolStripButton2.Text = "Select All Timeperiods";
            this.toolStripButton2.Click += new System.EventHandler(this.SelectAllTimeperiods_Click);
            // 
            // BackgroundReviewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "BackgroundReviewPanel";
            this.Size = new System.Drawing.Size(800, 600);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tsSingleMass.ResumeLayout(false);
            this.tsSingleMass.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Set to view-only; its selection changes feed massList1_SingleMassSelectionChanged.
        /// </summary>
        private MassList massList1;
        /// <summary>
        /// Draws either the summary or the single-mass background view chosen in UpdateGUI.
        /// </summary>
        private SimpleDataChart simpleDataChart1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbMainStrip_PrevElement;
        /// <summary>
        /// Its items mirror ListOfMasses by index, and they are rebuilt in InitControl.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox tstripMassListDropdown;
        private System.Windows.Forms.ToolStripButton tsbMainStrip_NextElement;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbMainStrip_BackgroundRangeToggle;
        /// <summary>
        /// Toggles signal display; UpdateGUI sets its icon and enables it only in single-mass view.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton tsbChartView_Mass;
        private System.Windows.Forms.ToolStripButton tsbChartView_Summary;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// This strip holds the per-mass model actions and is visible only in single-mass view.
        /// </summary>
        private System.Windows.Forms.ToolStrip tsSingleMass;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Auto;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Constant;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Separate;
        private System.Windows.Forms.ToolStripButton tsbMassCurve_Linear;
        private System.Windows.Forms.ToolStripLabel tslMass;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem poly2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem poly8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel tslMassList_Mass;
        /// <summary>
        /// Enabled only in summary view; clicking it clears the selected mass.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tslMassList_ShowAllMasses;
        #endregion
    }
}
