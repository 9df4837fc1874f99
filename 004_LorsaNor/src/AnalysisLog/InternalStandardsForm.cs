using System;
using LADRlib;

namespace LorsaNor.AnalysisLog
{
    /// <summary>
    /// The form to enter the internal standard values of the analysis log entries. It works on a
    /// copy of the project; Save hands it back through NewProjectProfile.
    /// </summary>
    public partial class InternalStandardsForm : LorsaNorForm
    {
        private bool IsFormSavingAndClosing = false;

        public InternalStandardsForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);
        }

        public override void InitForm()
        {
            if (IsFormSavingAndClosing) return;

            internalStandardPanel1.InitControl(FormProfile, FormProject);
        }

        public override void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;

            internalStandardPanel1.UpdateGUI();
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void tsbRevert_Click(object sender, EventArgs e)
        {
            RevertForm();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited before the project is handed back.
            IsFormSavingAndClosing = true;
            internalStandardPanel1.FormSavingAndClosing();
            SaveForm();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            LorsaNor.Help.Help.ShowPDF(
                        LorsaNor.Help.Help.GetFilePath_Manual(),
                        LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.InternalStandards));
        }
    }
}
