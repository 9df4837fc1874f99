using System;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.Processing
{
    /// <summary>
    /// Step 4 of the main window: the automatic time periods and the laser times of the samples,
    /// each on its own tab, edited on a copy of the project.
    /// </summary>
    public partial class TimePeriodsForm : LorsaNorForm
    {
        public TimePeriodsForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            laserTimesPanel1.WasEdited += SubControl_WasEdited;
        }

        void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public override void InitForm()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            autoTimePeriodsPanel1.InitControl(FormProfile, FormProject);
            laserTimesPanel1.InitControl(FormProfile, FormProject);
        }

        /// <summary>
        /// Only the tab in view is brought up to date; the other one is when it is chosen.
        /// </summary>
        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            if (tabControl1.SelectedTab == tpLaserTimes)
                laserTimesPanel1.UpdateGUI();
            else
                autoTimePeriodsPanel1.UpdateGUI();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            RevertForm();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(Help.HelpChapter.LaserTimes));
        }
    }
}
