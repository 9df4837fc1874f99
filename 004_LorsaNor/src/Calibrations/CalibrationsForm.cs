/*
 * Hosts the calibration editor: six tabbed panels working on a project established at a chosen
 * FormCloningLevel, with Cancel, Save, Revert and Help buttons below. The constructor subscribes
 * to edit events from four panels so that any edit re-runs UpdateGUI, which re-validates the
 * project and marks problem tabs with tooltips. InitForm selects the first tab that has a problem,
 * and a panel is initialised only when its tab is shown, through InitCurrentTab. Saving gathers
 * every validation warning and asks for confirmation before SaveForm.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LorsaNor.Helpers;
using LorsaNor.Processing;
using LADRlib;
using LADRlib.Misc;

namespace LorsaNor.Calibrations
{
    public partial class CalibrationsForm : LorsaNorForm
    {

        #region CONSTRUCTORS
        public CalibrationsForm(Profile WorkingProfile, Project WorkingProject) : base()
        {
            InitializeComponent();
            // The project is established at the ProjectDeep level only when some quantification
            // setup uses common lead; otherwise the Project level is used.
            if (WorkingProject.QuantificationSetups.AnyCommonLead())
                EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.ProjectDeep_ProfileNone);
            else
                EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            // Register the subcontrol events to set the wasEdited flag
            this.calibrationReviewPanel1.WasEdited += new System.EventHandler(this.SubControl_WasEdited);
            // Only these four panels trigger refreshes; the drift panel and statistics table are
            // not subscribed.
            this.downHoleFractPanel1.WasEdited += new System.EventHandler(this.SubControl_WasEdited);
            this.calibrationsPanelTimespans1.WasEdited += new System.EventHandler(this.SubControl_WasEdited);
            this.commonPbPanel1.WasEdited += new System.EventHandler(this.SubControl_WasEdited);
        }
        /// <summary>
        /// An edit in any one panel re-validates and re-marks all tabs, not just the edited panel's
        /// tab.
        /// </summary>
        private void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }
        #endregion

        #region LorsaNorForm OVERRIDES

        public override void InitForm()
        {
            // Returns early while appearance is being restored, so no tab is chosen and no panel
            // is initialised during that phase.
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            // Look at the form for problems, and show the tab with the problem
            // If there is a Calibration problem, the selected tab will be the calibrations tab
            int probTab = -1;
            // Indices follow the order the pages are added: 0 Time Intervals, 1 Statistics, 2
            // Common Pb, 3 Down-Hole, 4 Calibrations, 5 Drift. With no time spans, tab 0 is chosen
            // and the other checks are skipped. Otherwise the first of common lead, down-hole and
            // calibrations reporting Warning or worse wins; a down-hole warning with clean common
            // lead gives 3. With no problem, the current tab is kept.
            if (FormProject.Calibrations.WorkingTimeSpans.Count <= 0)
                probTab = 0;
            else
            {
                // The messages are discarded; only the result level decides the tab.
                string dummy;
                if (FormProject.ValidateCommonLead(out dummy) >= ValidationResult.Warning)
                    probTab = 2;
                else if (FormProject.ValidateDownHole(out dummy) >= ValidationResult.Warning)
                    probTab = 3;
                else if (FormProject.ValidateCalibrations(out dummy) >= ValidationResult.Warning)
                    probTab = 4;
            }

            if (probTab >= 0)
            {
                // The stored last-tab setting is overwritten too, so the problem tab is
                // remembered. If the index changes, the SelectedIndexChanged handler also runs,
                // initialising the panel once more alongside the call below.
                AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default).Get(this).ModifyLastTab(CAL_tabControl1, probTab);
                CAL_tabControl1.SelectedIndex = probTab;
            }

            // Inform the panels of the size which will be scaled by the form scaling factor
            this.downHoleFractPanel1.SetScalingFactor(CustomFormFields.Get("Calibrations_DownHole_ChartSize"));
            // These keys are written back in CalibrationsForm_FormClosing, so chart sizes carry
            // over between openings.
            this.commonPbPanel1.SetScalingFactor(CustomFormFields.Get("Calibrations_CommonLead_ChartSize"));

            // Panels on hidden tabs stay uninitialised until their tab is selected.
            this.InitCurrentTab();
        }

        /// <summary>
        /// The statistics table and down-hole panel take only the project; the other panels also
        /// take the profile.
        /// </summary>
        public void InitCurrentTab()
        {
            // Initialize the selected tab
            if (CAL_tabControl1.SelectedTab == this.tpTimeIntervals)
                this.calibrationsPanelTimespans1.InitControl(FormProfile, FormProject);
            else if (CAL_tabControl1.SelectedTab == this.tpStatisticsTable)
                this.calibrationStatisticsTable1.InitControl(FormProject);
            else if (CAL_tabControl1.SelectedTab == this.tpCommonPb)
                this.commonPbPanel1.InitControl(FormProfile, FormProject);
            else if (CAL_tabControl1.SelectedTab == this.tpDownHole)
                this.downHoleFractPanel1.InitControl(FormProject);
            else if (CAL_tabControl1.SelectedTab == this.tpCalibrationReview)
                this.calibrationReviewPanel1.InitControl(FormProfile, FormProject);
            else if (CAL_tabControl1.SelectedTab == this.tpDriftPanel)
                this.calibrationDriftPanel1.InitControl(FormProfile, FormProject);
        }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The review panel's view is saved on every tab change, whichever tab is being left.
            this.calibrationReviewPanel1.SaveView();

            AllFormSettingsBootstrap.Get(LorsaNor_Settings.Default).Get(this).ModifyLastTab(CAL_tabControl1, CAL_tabControl1.SelectedIndex);
            InitCurrentTab();
            // The new panel is initialised before it is refreshed.
            UpdateGUI();
        }


        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            // Show problem tabs
            string toolTipMessage = "";
            // toolTipMessage is reused as the out argument of each validation, so each tooltip
            // must be assigned before the next call overwrites it.
            this.CAL_tabControl1.ShowToolTips = true;

            // The first ResultMap argument says whether the tab applies: time intervals and
            // calibrations always apply, common lead and down-hole only when in use. Statistics
            // and Drift get no marker.
            CAL_tabControl1.Set(tpTimeIntervals, 
                TabController.ResultMap(true, 
                FormProject.ValidateCalibrationTimeperiods(out toolTipMessage)), true);
            this.tpTimeIntervals.ToolTipText = toolTipMessage;

            CAL_tabControl1.Set(tpCommonPb,
                TabController.ResultMap(FormProject.QuantificationSetups.AnyCommonLead(), 
                FormProject.ValidateCommonLead(out toolTipMessage)), true);
            this.tpCommonPb.ToolTipText = toolTipMessage;

            CAL_tabControl1.Set(tpDownHole,
                TabController.ResultMap(FormProject.AnyDownHoleCorrectionEnabled(), 
                FormProject.ValidateDownHole(out toolTipMessage)), true);
            this.tpDownHole.ToolTipText = toolTipMessage;

            CAL_tabControl1.Set(tpCalibrationReview,
                TabController.ResultMap(true, 
                FormProject.ValidateCalibrationCurves(out toolTipMessage)), true);
            this.tpCalibrationReview.ToolTipText = toolTipMessage;

            // Update controls on the selected tab
            if (CAL_tabControl1.SelectedTab == this.tpTimeIntervals)
                this.calibrationsPanelTimespans1.UpdateGUI();
            else if (CAL_tabControl1.SelectedTab == this.tpStatisticsTable)
                this.calibrationStatisticsTable1.UpdateGUI();
            else if (CAL_tabControl1.SelectedTab == this.tpCommonPb)
                this.commonPbPanel1.UpdateGUI();
            else if (CAL_tabControl1.SelectedTab == this.tpDownHole)
                this.downHoleFractPanel1.UpdateGUI();
            else if (CAL_tabControl1.SelectedTab == this.tpCalibrationReview)
                this.calibrationReviewPanel1.UpdateGUI();
            else if (CAL_tabControl1.SelectedTab == this.tpDriftPanel)
                this.calibrationDriftPanel1.UpdateGUI();
        }

        /// <summary>
        /// Each of the four validations returning Warning or worse appends its message on its own
        /// line.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            bool hasWarning = false;
            string warningMessage = "";
            string calibrationWarning;

            // If there is a calibration problem, show warning on save here.
            if (FormProject.ValidateCalibrationTimeperiods(out calibrationWarning) >= ValidationResult.Warning)
            {
                warningMessage += calibrationWarning + Environment.NewLine;
                hasWarning = true;
            }
            if (FormProject.ValidateCommonLead(out calibrationWarning) >= ValidationResult.Warning)
            {
                warningMessage += calibrationWarning + Environment.NewLine;
                hasWarning = true;
            }
            if (FormProject.ValidateDownHole(out calibrationWarning) >= ValidationResult.Warning)
            {
                warningMessage += calibrationWarning + Environment.NewLine;
                hasWarning = true;
            }
            if (FormProject.ValidateCalibrationCurves(out calibrationWarning) >= ValidationResult.Warning)
            {
                warningMessage += calibrationWarning + Environment.NewLine;
                hasWarning = true;
            }

            if (hasWarning)
            {
                // Every message ends with a newline, so the split yields one more part than
                // messages: 20 warnings give 21 parts and are already cut to at most 1000
                // characters with a note appended.
                if (warningMessage.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).Length > 20)
                    warningMessage = warningMessage.Substring(0, Math.Min(1000, warningMessage.Length)) + "...extra entries removed.";
                
                // Any answer other than Yes returns without saving.
                if (MessageBox.Show(this,
                    "There are problems with the calibrations which may produce incorrect results:" +
                    Environment.NewLine + Environment.NewLine + warningMessage.Trim() + Environment.NewLine + Environment.NewLine +
                    "Do you want to proceed?",
                    "Calibration Problem", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;
            }
            SaveForm();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            RevertForm();
            // Reruns problem-tab selection and panel initialisation against the reverted project.
            InitForm();
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CancelForm();
        }
        #endregion

        private void CalibrationsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The review view and both chart sizes are stored on close, whichever way the form is
            // closed.
            calibrationReviewPanel1.SaveView();

            // Save down-hole scaling factor
            CustomFormFields.Set("Calibrations_DownHole_ChartSize", this.downHoleFractPanel1.GetScalingFactor());
            CustomFormFields.Set("Calibrations_CommonLead_ChartSize", this.commonPbPanel1.GetScalingFactor());
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            // Opens the manual PDF at the page for the Calibrations chapter.
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(Help.HelpChapter.Calibrations));
        }
    }
}
