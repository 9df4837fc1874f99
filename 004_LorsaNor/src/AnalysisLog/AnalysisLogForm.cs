/*
 * Hosts one AnalysisLogPanel and passes the form's profile and project to it through InitForm.
 * Edits in the panel call back into UpdateGUI. Save and Cancel first call the panel's
 * FormSavingAndClosing, then the base SaveForm or CancelForm. InitForm and UpdateGUI do nothing
 * while AllFormSettingsBootstrap.RestoringAppearance is set.
 */
using System;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.AnalysisLog
{
    /// <summary>
    /// Step 5 of the main window: the analysis log (the analyses, their integration periods,
    /// internal standards and quantification setups), edited on a copy of the project.
    /// </summary>
    public partial class AnalysisLogForm : LorsaNorForm
    {
        public AnalysisLogForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            // Every edit the panel reports refreshes the whole form through UpdateGUI.
            analysisLogPanel1.WasEdited += SubControl_WasEdited;
        }

        void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public override void InitForm()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            analysisLogPanel1.InitControl(FormProfile, FormProject);
        }

        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            analysisLogPanel1.UpdateGUI();
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            // The panel is told the form is closing before SaveForm runs, the same order
            // InternalStandardsForm keeps.
            analysisLogPanel1.FormSavingAndClosing();
            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            analysisLogPanel1.FormSavingAndClosing();
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            // Unlike Save and Cancel, Revert does not call the panel's FormSavingAndClosing first.
            RevertForm();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            // Opens the manual at the page for the analysis log chapter.
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(Help.HelpChapter.AnalysisLog));
        }
    }
}
