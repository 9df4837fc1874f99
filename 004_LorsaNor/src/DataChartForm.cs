/*
 * Hosts a chart viewer over the form's profile and project, and hooks the viewer's WasEdited event
 * to the form's refresh so every edit is redrawn at once. InitForm and UpdateGUI return early
 * while appearance is being restored, and otherwise hand straight over to the viewer. Save and
 * Cancel let the viewer run FormSavingAndClosing before the base form saves or cancels, while
 * Revert goes straight to the base form.
 */
using System;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor
{
    /// <summary>
    /// The project's data as a chart, sample by sample, edited on a copy of the project.
    /// </summary>
    public partial class DataChartForm : LorsaNorForm
    {
        public DataChartForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);

            dataChartViewer1.WasEdited += SubControl_WasEdited;
        }

        void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public override void InitForm()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            dataChartViewer1.InitControl(FormProfile, FormProject);
        }

        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            dataChartViewer1.UpdateGUI();
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            // Runs before SaveForm so the viewer finishes its own closing step while the form is
            // still open.
            dataChartViewer1.FormSavingAndClosing();
            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            dataChartViewer1.FormSavingAndClosing();
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            RevertForm();
        }
    }
}
