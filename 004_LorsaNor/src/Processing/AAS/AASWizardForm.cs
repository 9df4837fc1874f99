/*
 * Holds a dialog that configures auto analysis selection for each quant setup of a project: a list
 * of setups on the left, and four tabs on the right for major masses, composition rules, trace
 * masses and general options. Edits in the child panels are written into the selected setup's
 * QuantOptions, and each one ends in UpdateGUI. UpdateGUI refreshes only the visible tab,
 * validates each stage to set tab status and tooltips, and enables saving while the project-level
 * check is not Error. InitForm loads the list and panels; Shown then forces the first tab and
 * selects the first row, whose SelectionChanged builds the general panel and refreshes. Save,
 * cancel and closing flush the child panels through FormSavingAndClosing before the base form
 * acts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LADRlib.Analysis;
using LADRlib.Misc;
using LorsaNor;
using LorsaNor.SettingsAndOptions;
using LorsaNor.Helpers;
using BrightIdeasSoftware;
using LorsaNor.QuantSetups;
using LADRlib.Processing.AAS;
using LorsaNor.Help;
using LorsaNor.Controls;

namespace LorsaNor.Processing.AAS
{
    /// <summary>
    /// Wizard form bound to one profile and project; every tab edits whichever QuantSetup is
    /// selected in olvAASWizard_QSList, and nothing is shown on the tabs when no setup is selected.
    /// </summary>
    public class AASWizardForm : LorsaNorForm
    {
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton tsbSaveForm;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbFormHelp;
        private SplitContainer splitContainer1;
        private ObjectListView olvAASWizard_QSList;
        private LorsaNor.Helpers.EnhancedTabControl enhancedTabControl1;
        private TabPage tabPage1;
        private Label label1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private MassSelectionPanel massSelectionPanel1;
        private CompositionRuleConfigurator compositionRuleConfigurator1;
        private Label label2;
        private Label label3;
        private Label label4;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private MassSelectionPanel massSelectionPanel2;
        private LorsaNor.SettingsAndOptions.ModularOptionsPanel mopGeneral;

        /// <summary>
        /// Lets the two mass panels and the composition configurator finish their own work; called
        /// from the save, cancel and form-closing handlers.
        /// </summary>
        public void FormSavingAndClosing()
        {
            massSelectionPanel1.FormSavingAndClosing();
            massSelectionPanel2.FormSavingAndClosing();
            compositionRuleConfigurator1.FormSavingAndClosing();
        }

        public AASWizardForm(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject)   
        {
            InitializeComponent();

            this.EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            //text
            this.Text = "Auto Analysis Selection Setup Wizard";

            //event handlers
            massSelectionPanel1.WasEdited += new EventHandler(MassSelectionPanel1_WasEdited);
            massSelectionPanel2.WasEdited += new EventHandler(MassSelectionPanel2_WasEdited);
            compositionRuleConfigurator1.WasEdited += new EventHandler(CompositionRuleConfigurator1_WasEdited);

            //qs list
            olvAASWizard_QSList.SmallImageList = GUIHelpers.GetValidationImageList();

            // The AAS validation result is cast to int and used as an index into the image list
            // from GUIHelpers.GetValidationImageList, so the enum's numeric values must line up
            // with that list's order; the fail reason is discarded here.
            this.olvColumn1.ImageGetter = delegate (object rowObject)
            {
                string failReason = "";
                QuantSetup qs = rowObject as QuantSetup;
                return (int)qs.ValidateTraceElementsAAS(WorkingProfile, WorkingProject, out failReason);
            };

            // Tooltips appear only on the name column, and their text is the fail reason from the
            // setup's Validate call.
            this.olvAASWizard_QSList.CellToolTipGetter = delegate (OLVColumn col, object x)
            {
                if (col != this.olvColumn1)
                    return null;

                string failReason = "";
                QuantSetup qs = x as QuantSetup;
                qs.Validate(WorkingProfile, WorkingProject, out failReason);
                return failReason;
            };
        }

        private void CompositionRuleConfigurator1_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Indexes outside 0..TabCount-1 are ignored; with four tabs, ForceTab(4) or ForceTab(-1)
        /// does nothing.
        /// </summary>
        public void ForceTab(int TabIndex)
        {
            if (TabIndex < 0)
                return;
            if (TabIndex >= this.enhancedTabControl1.TabCount)
                return;

            //this needs to happen before lastSelectedtab is set
            AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default).Get(this.FindForm()).ModifyLastTab(this.enhancedTabControl1, TabIndex);
            this.enhancedTabControl1.SelectedIndex = TabIndex;
        }

        /// <summary>
        /// With no selected setup nothing is written; otherwise the major target masses are stored,
        /// the tuning RM list is recomputed from them and stored comma-joined (for example RMs "A"
        /// and "B" become "A,B"), and the excluded RMs become the tooltip on that option.
        /// </summary>
        private void MassSelectionPanel1_WasEdited(object sender, EventArgs e) //handle events on major QSs
        {
            QuantSetup selectedQS = this.olvAASWizard_QSList.SelectedObject as QuantSetup;

            if (selectedQS != null)
            {
                selectedQS.QuantOptions.GetOption("AAS.002.MajSignals.TargetMasses").Set(this.massSelectionPanel1.GetSelectedMassesAsString());

                List<Tuple<string, string>> ExcludedRMs;
                List<string> RMsToInclude = TestAndTuneAAS.IdentifyRMsForMajorElementTuning(FormProject, selectedQS, out ExcludedRMs);
                selectedQS.QuantOptions.GetOption("AAS.002.General.RMsForTuning").SetFromString(string.Join(",", RMsToInclude.ToArray()));

                mopGeneral.SetToolTipOnControl("AAS.002.General.RMsForTuning", AASHelpers.GetExcludedRMsMessage(ExcludedRMs));

                UpdateGUI();
            }
        }

        /// <summary>
        /// Keeps IntervalSelection consistent with the trace masses: with no trace masses it is
        /// forced to "Disabled"; once masses exist and it is still "Disabled", it becomes "Free of
        /// Inclusions"; any other mode already chosen is kept.
        /// </summary>
        private void MassSelectionPanel2_WasEdited(object sender, EventArgs e)
        {
            QuantSetup selectedQS = this.olvAASWizard_QSList.SelectedObject as QuantSetup;
            if (selectedQS != null)
            {
                selectedQS.QuantOptions.GetOption("AAS.002.TraceElements.TargetMasses").Set(this.massSelectionPanel2.GetSelectedMassesAsString());

                if (AASHelpers.GetTraceElementMasses(FormProject, selectedQS).Count <= 0)
                {
                    selectedQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").Set("Disabled");
                }
                else
                {
                    if (selectedQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Disabled")
                        selectedQS.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").Set("Free of Inclusions");
                }

                UpdateGUI();
            }
        }

        /// <summary>
        /// Builds the General tab layout for the selected setup: a Stage 3 group with one option
        /// and a General group with four, shown in the order they are added. Returns without
        /// touching the panel when nothing is selected.
        /// </summary>
        private void InitGeneralOptionsPanel()
        {
            QuantSetup CurrentQS = this.olvAASWizard_QSList.SelectedObject as QuantSetup;
            if (CurrentQS == null) return;

            List<ModularOptionsPanel.ModularOptionAppearanceOptions> optAppearences = new List<ModularOptionsPanel.ModularOptionAppearanceOptions>();

            List<Tuple<string, List<string>>> GroupOptions = new List<Tuple<string, List<string>>>();

            List<string> GroupOption_Major = new List<string>();
            GroupOptions.Add(new Tuple<string, List<string>>("Stage 3 (Inclusions by Trace Elements)", GroupOption_Major));
            GroupOption_Major.Add("AAS.002.TraceElements.IntervalSelection");
            optAppearences.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.TraceElements.IntervalSelection", "Inclusion Identification"));

            List<string> GroupOption_General = new List<string>();
            GroupOptions.Add(new Tuple<string, List<string>>("General", GroupOption_General));       //add a new GroupOption + the options

            GroupOption_General.Add("AAS.002.General.Priority");          //add the options in the order you want to see them in the panel
            optAppearences.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.Priority", "Priority"));

            GroupOption_General.Add("AAS.002.General.RMsForTuning");      //add the options in the order you want to see them in the panel
            ModularOptionsPanel.ModularOptionAppearanceOptions rmtOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.RMsForTuning", "RMs For Tuning");
            // The Auto button reruns RM identification for the setup captured when the panel was
            // built; the panel is rebuilt on each selection change, so this stays the selected
            // setup. A message box appears only when some RMs were excluded.
            rmtOption.SetGenericButton("Auto", () =>
            {
                List<Tuple<string, string>> ExcludedRMs;
                List<string> RMsToInclude = TestAndTuneAAS.IdentifyRMsForMajorElementTuning(FormProject, CurrentQS, out ExcludedRMs);
                CurrentQS.QuantOptions.GetOption("AAS.002.General.RMsForTuning").SetFromString(string.Join(",", RMsToInclude.ToArray()));
                
                if (ExcludedRMs.Count > 0)
                    MessageBox.Show(this, AASHelpers.GetExcludedRMsMessage(ExcludedRMs), "Some RMs Were Excluded", MessageBoxButtons.OK);

            });
            optAppearences.Add(rmtOption);

            GroupOption_General.Add("AAS.002.General.EstablishedBy");      //add the options in the order you want to see them in the panel
            optAppearences.Add(new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.EstablishedBy", "Created By"));

            GroupOption_General.Add("AAS.002.General.Comments");      //add the options in the order you want to see them in the panel
            ModularOptionsPanel.ModularOptionAppearanceOptions commOption = new ModularOptionsPanel.ModularOptionAppearanceOptions("AAS.002.General.Comments", "Comments");
            commOption.NumTextLines = 5;
            optAppearences.Add(commOption);

            // The last argument is passed as null.
            mopGeneral.InitControl(this.FormProject, CurrentQS.QuantOptions.Options, optAppearences, GroupOptions, null);
        }

        /// <summary>
        /// Fills the list with the project's quant setups and hands profile and project to the
        /// three child panels; per-setup binding happens later in UpdateGUI.
        /// </summary>
        public override void InitForm()
        {
            this.olvAASWizard_QSList.SetObjects(this.FormProject.QuantificationSetups.QuantSetups);
            this.compositionRuleConfigurator1.InitControl(this.FormProfile, this.FormProject);
            this.massSelectionPanel1.InitControl(this.FormProfile, this.FormProject);
            this.massSelectionPanel2.InitControl(this.FormProfile, this.FormProject);
        }

        /// <summary>
        /// If nothing is selected but setups exist, the first one is selected and the method
        /// returns at once, leaving the selection change to call UpdateGUI again via
        /// olvAASWizard_QSList_SelectionChanged; this pass skips the save-button update.
        /// </summary>
        public override void UpdateGUI()
        {
            //autoselect selectedqs thing
            if (this.olvAASWizard_QSList.SelectedObject == null && this.FormProject.QuantificationSetups.QuantSetups.Count > 0)
            {
                this.olvAASWizard_QSList.SelectedObject = this.FormProject.QuantificationSetups.QuantSetups[0];
                return;
            }

            //selected quantsetup
            if (this.olvAASWizard_QSList.SelectedObject == null)
            {
                // With no setups the tabs are hidden, but the save check below still runs.
                this.enhancedTabControl1.Visible = false;
            }
            else
            {
                this.enhancedTabControl1.Visible = true;

                QuantSetup CurrentQS = this.olvAASWizard_QSList.SelectedObject as QuantSetup;

                // A setup with AAS turned off keeps its tabs visible but disabled; the stage
                // validation below still runs for it.
                if (!CurrentQS.AASEnabled)
                {
                    this.enhancedTabControl1.Enabled = false;
                }
                else
                {
                    this.enhancedTabControl1.Enabled = true;

                    //gui updating
                    if (this.enhancedTabControl1.SelectedTab == this.tabPage1) //major signals
                    {
                        // Only the visible tab is pushed from the setup's options; the others are
                        // refreshed when they are selected, through
                        // enhancedTabControl1_SelectedIndexChanged.
                        this.massSelectionPanel1.SetSelectedMasses(CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.TargetMasses").StringValue);
                    }
                    else if (this.enhancedTabControl1.SelectedTab == this.tabPage2) //compositions
                    {
                        // The configurator is rebound only when the selected setup has changed;
                        // otherwise it just redraws its current setup.
                        if (this.compositionRuleConfigurator1.WorkingQS != CurrentQS)
                            this.compositionRuleConfigurator1.SetWorkingQS(CurrentQS);
                        else
                            this.compositionRuleConfigurator1.UpdateGUI();
                    }
                    else if (this.enhancedTabControl1.SelectedTab == this.tabPage3) //trace signals
                    {
                        // Masses already chosen as major are passed as disabled masses before the
                        // trace selection is applied.
                        this.massSelectionPanel2.SetDisabledMasses(CurrentQS.QuantOptions.GetOption("AAS.002.MajSignals.TargetMasses").StringValue);
                        this.massSelectionPanel2.SetSelectedMasses(CurrentQS.QuantOptions.GetOption("AAS.002.TraceElements.TargetMasses").StringValue);
                    }
                    else if (this.enhancedTabControl1.SelectedTab == this.tabPage4) //general
                    {
                        this.mopGeneral.UpdateGUI();
                    }
                }

                //status report
                this.enhancedTabControl1.ShowToolTips = true;

                string failReason = "";

                // Each stage is validated on its own, so each tab shows its own status and its own
                // fail reason as tooltip, which needs ShowToolTips set above.
                ValidationResult vr = CurrentQS.ValidateTraceElementsAAS_Stage1(FormProfile, FormProject, out failReason);
                this.enhancedTabControl1.Set(this.tabPage1, TabController.ResultMap(true, vr), true);
                this.tabPage1.ToolTipText = failReason;

                vr = CurrentQS.ValidateTraceElementsAAS_Stage2(FormProfile, FormProject, out failReason);
                this.enhancedTabControl1.Set(this.tabPage2, TabController.ResultMap(true, vr), true);
                this.tabPage2.ToolTipText = failReason;

                vr = CurrentQS.ValidateTraceElementsAAS_Stage3(FormProfile, FormProject, out failReason);
                this.enhancedTabControl1.Set(this.tabPage3, TabController.ResultMap(true, vr), true);
                this.tabPage3.ToolTipText = failReason;

                vr = CurrentQS.ValidateTraceElementsAAS_General(FormProfile, FormProject, out failReason);
                this.enhancedTabControl1.Set(this.tabPage4, TabController.ResultMap(true, vr), true);
                this.tabPage4.ToolTipText = failReason;
            }


            //save ability
            string failureReason = "";

            // Saving is blocked only when the project-level AAS validation returns Error; any
            // other result enables the button and clears its tooltip.
            if (this.FormProject.ValidateQuantSetupsAAS(this.FormProfile, out failureReason) != ValidationResult.Error)
            {
                this.tsbSaveForm.Enabled = true;
                this.tsbSaveForm.ToolTipText = "";
            }
            else
            {
                this.tsbSaveForm.Enabled = false;
                this.tsbSaveForm.ToolTipText = failureReason;
            }

            // Redraws the selected row so its validation icon and Enabled checkbox reflect the
            // latest option changes.
            this.olvAASWizard_QSList.RefreshSelectedObjects();
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            this.FormSavingAndClosing();
            this.SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            this.FormSavingAndClosing();
            this.CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            this.RevertForm();
        }

        /// <summary>
        /// Covers closing the window without the toolbar buttons, so the child panels still get
        /// their closing call.
        /// </summary>
        private void AnalysisLogReviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.FormSavingAndClosing();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(HelpChapter.AASWizard));
        }

        private void enhancedTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// The general panel is rebuilt before UpdateGUI, so the General tab is bound to the new
        /// setup when it is refreshed.
        /// </summary>
        private void olvAASWizard_QSList_SelectionChanged(object sender, EventArgs e)
        {
            this.InitGeneralOptionsPanel();
            UpdateGUI();
        }

        /// <summary>
        /// Wired to CellClick in InitializeComponent.
        /// </summary>
        private void olvAASWizard_QSList_CellEditFinished(object sender, CellClickEventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// The checkbox value is not yet applied while this event runs, so UpdateGUI is queued with
        /// BeginInvoke and reads AASEnabled after the change.
        /// </summary>
        private void olvAASWizard_QSList_SubItemChecking(object sender, SubItemCheckingEventArgs e)
        {
            //update so that the GUI is always right
            this.BeginInvoke((Action)delegate() { UpdateGUI();  });
        }

        /// <summary>
        /// Starts on the first tab; selecting row 0 triggers the selection handler that builds the
        /// general panel.
        /// </summary>
        private void AASWizardForm_Shown(object sender, EventArgs e)
        {
            this.ForceTab(0);
            this.olvAASWizard_QSList.SelectedIndex = 0;
        }

        /// <summary>
        /// Disposes designer-held components before the base form.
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
        /// Designer layout: column one shows UniqueName with the validation icon, column two is the
        /// AASEnabled checkbox, the tab pages are added in the order that ForceTab indexes 0 to 3
        /// refer to, and equal minimum and maximum sizes fix the window at 800 by 600.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AASWizardForm));
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton1 = new ToolStripButton();
            this.tsbSaveForm = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsbFormHelp = new ToolStripButton();
            this.splitContainer1 = new SplitContainer();
            this.olvAASWizard_QSList = new ObjectListView();
            this.olvColumn1 = new OLVColumn();
            this.olvColumn2 = new OLVColumn();
            this.enhancedTabControl1 = new LorsaNor.Helpers.EnhancedTabControl();
            this.tabPage1 = new TabPage();
            this.massSelectionPanel1 = new MassSelectionPanel();
            this.label1 = new Label();
            this.tabPage2 = new TabPage();
            this.compositionRuleConfigurator1 = new CompositionRuleConfigurator();
            this.label2 = new Label();
            this.tabPage3 = new TabPage();
            this.massSelectionPanel2 = new MassSelectionPanel();
            this.label3 = new Label();
            this.tabPage4 = new TabPage();
            this.mopGeneral = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            this.label4 = new Label();
            this.toolStrip1.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.olvAASWizard_QSList)).BeginInit();
            this.enhancedTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton1,
            this.tsbSaveForm,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripSeparator2,
            this.tsbFormHelp});
            this.toolStrip1.Location = new Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(784, 39);
            this.toolStrip1.TabIndex = 11;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new EventHandler(this.ClickButtonCancel);
            // 
            // tsbSaveForm
            // 
            this.tsbSaveForm.Alignment = ToolStripItemAlignment.Right;
            this.tsbSaveForm.AutoToolTip = false;
            this.tsbSaveForm.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.tsbSaveForm.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbSaveForm.ImageTransparentColor = Color.Magenta;
            this.tsbSaveForm.Name = "tsbSaveForm";
            this.tsbSaveForm.Size = new Size(137, 36);
            this.tsbSaveForm.Text = "Save and Tune All";
            this.tsbSaveForm.Click += new EventHandler(this.ClickButtonSave);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new EventHandler(this.ClickButtonRevert);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 39);
            // 
            // tsbFormHelp
            // 
            this.tsbFormHelp.AutoToolTip = false;
            this.tsbFormHelp.Image = LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new EventHandler(this.tsbFormHelp_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.olvAASWizard_QSList);
            this.splitContainer1.Panel2.Controls.Add(this.enhancedTabControl1);
            this.splitContainer1.Size = new Size(784, 523);
            this.splitContainer1.SplitterDistance = 204;
            this.splitContainer1.TabIndex = 12;
            // 
            // olvAASWizard_QSList
            // 
            this.olvAASWizard_QSList.AllColumns.Add(this.olvColumn1);
            this.olvAASWizard_QSList.AllColumns.Add(this.olvColumn2);
            this.olvAASWizard_QSList.CellEditUseWholeCell = false;
            this.olvAASWizard_QSList.Columns.AddRange(new ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2});
            this.olvAASWizard_QSList.Cursor = Cursors.Default;
            this.olvAASWizard_QSList.Dock = DockStyle.Fill;
            this.olvAASWizard_QSList.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.olvAASWizard_QSList.FullRowSelect = true;
            this.olvAASWizard_QSList.GridLines = true;
            this.olvAASWizard_QSList.HasCollapsibleGroups = false;
            this.olvAASWizard_QSList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.olvAASWizard_QSList.HideSelection = false;
            this.olvAASWizard_QSList.Location = new Point(0, 0);
            this.olvAASWizard_QSList.MultiSelect = false;
            this.olvAASWizard_QSList.Name = "olvAASWizard_QSList";
            this.olvAASWizard_QSList.SelectAllOnControlA = false;
            this.olvAASWizard_QSList.ShowFilterMenuOnRightClick = false;
            this.olvAASWizard_QSList.ShowGroups = false;
            this.olvAASWizard_QSList.ShowImagesOnSubItems = true;
            this.olvAASWizard_QSList.ShowSortIndicators = false;
            this.olvAASWizard_QSList.Size = new Size(204, 523);
            this.olvAASWizard_QSList.TabIndex = 0;
            this.olvAASWizard_QSList.UseAlternatingBackColors = true;
            this.olvAASWizard_QSList.UseCompatibleStateImageBehavior = false;
            this.olvAASWizard_QSList.UseSubItemCheckBoxes = true;
            this.olvAASWizard_QSList.UseTranslucentSelection = true;
            this.olvAASWizard_QSList.View = View.Details;
            this.olvAASWizard_QSList.CellClick += new EventHandler<CellClickEventArgs>(this.olvAASWizard_QSList_CellEditFinished);
            this.olvAASWizard_QSList.SubItemChecking += new EventHandler<SubItemCheckingEventArgs>(this.olvAASWizard_QSList_SubItemChecking);
            this.olvAASWizard_QSList.SelectionChanged += new EventHandler(this.olvAASWizard_QSList_SelectionChanged);
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = "UniqueName";
            this.olvColumn1.IsEditable = false;
            this.olvColumn1.Text = "QS";
            this.olvColumn1.Width = 100;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "AASEnabled";
            this.olvColumn2.CheckBoxes = true;
            this.olvColumn2.Text = "Enabled";
            this.olvColumn2.Width = 100;
            // 
            // enhancedTabControl1
            // 
            this.enhancedTabControl1.Controls.Add(this.tabPage1);
            this.enhancedTabControl1.Controls.Add(this.tabPage2);
            this.enhancedTabControl1.Controls.Add(this.tabPage3);
            this.enhancedTabControl1.Controls.Add(this.tabPage4);
            this.enhancedTabControl1.Dock = DockStyle.Fill;
            this.enhancedTabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            this.enhancedTabControl1.Location = new Point(0, 0);
            this.enhancedTabControl1.Name = "enhancedTabControl1";
            this.enhancedTabControl1.Padding = new Point(20, 6);
            this.enhancedTabControl1.SelectedIndex = 0;
            this.enhancedTabControl1.ShowToolTips = true;
            this.enhancedTabControl1.Size = new Size(576, 523);
            this.enhancedTabControl1.TabIndex = 1;
            this.enhancedTabControl1.SelectedIndexChanged += new EventHandler(this.enhancedTabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.massSelectionPanel1);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new Point(4, 28);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(12);
            this.tabPage1.Size = new Size(568, 491);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Major Elements";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // massSelectionPanel1
            // 
            this.massSelectionPanel1.Location = new Point(18, 133);
            this.massSelectionPanel1.Name = "massSelectionPanel1";
            this.massSelectionPanel1.Size = new Size(524, 343);
            this.massSelectionPanel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new Point(15, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(527, 108);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.compositionRuleConfigurator1);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Location = new Point(4, 28);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(12);
            this.tabPage2.Size = new Size(568, 491);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Composition";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // compositionRuleConfigurator1
            // 
            this.compositionRuleConfigurator1.Location = new Point(18, 123);
            this.compositionRuleConfigurator1.Name = "compositionRuleConfigurator1";
            this.compositionRuleConfigurator1.Size = new Size(524, 353);
            this.compositionRuleConfigurator1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new Point(15, 12);
            this.label2.Name = "label2";
            this.label2.Size = new Size(527, 108);
            this.label2.TabIndex = 1;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.massSelectionPanel2);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Location = new Point(4, 28);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(12);
            this.tabPage3.Size = new Size(568, 491);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Trace Elements";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // massSelectionPanel2
            // 
            this.massSelectionPanel2.Location = new Point(15, 133);
            this.massSelectionPanel2.Name = "massSelectionPanel2";
            this.massSelectionPanel2.Size = new Size(524, 343);
            this.massSelectionPanel2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new Point(15, 12);
            this.label3.Name = "label3";
            this.label3.Size = new Size(527, 108);
            this.label3.TabIndex = 1;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.mopGeneral);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Location = new Point(4, 28);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new Padding(12);
            this.tabPage4.Size = new Size(568, 491);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "General";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // mopGeneral
            // 
            this.mopGeneral.AutoScroll = true;
            this.mopGeneral.Dock = DockStyle.Bottom;
            this.mopGeneral.Location = new Point(12, 120);
            this.mopGeneral.Margin = new Padding(0);
            this.mopGeneral.Name = "mopGeneral";
            this.mopGeneral.Padding = new Padding(6);
            this.mopGeneral.Size = new Size(544, 359);
            this.mopGeneral.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.Location = new Point(15, 12);
            this.label4.Name = "label4";
            this.label4.Size = new Size(527, 108);
            this.label4.TabIndex = 1;
            this.label4.Text = resources.GetString("label4.Text");
            // 
            // AASWizardForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(800, 600);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(800, 600);
            this.Name = "AASWizardForm";
            this.Text = "Setup Wizard";
            this.FormClosing += new FormClosingEventHandler(this.AnalysisLogReviewForm_FormClosing);
            this.Shown += new EventHandler(this.AASWizardForm_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.olvAASWizard_QSList)).EndInit();
            this.enhancedTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
