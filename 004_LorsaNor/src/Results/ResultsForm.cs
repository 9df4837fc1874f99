/*
 * Shows a project's computed results in a docked panel and keeps the panel's table layout as a
 * string under one custom form field. InitForm fills the panel and reapplies the saved layout, and
 * closing writes the current layout back. InitForm and UpdateGUI do nothing while appearance is
 * being restored.
 */
using System;
using System.Windows.Forms;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.Results
{
    /// <summary>
    /// Step 12 of the main window: the computed results of the project. The layout of the results
    /// table is kept with the window's settings between runs.
    /// </summary>
    public partial class ResultsForm : LorsaNorForm
    {
        private const string TableStateField = "ResultsTableState";

        public ResultsForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.None);
        }

        public override void InitForm()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            resultsPanel1.InitPanel(FormProject, FormProfile);
            // The saved layout is applied only after InitPanel has loaded the project and profile.
            resultsPanel1.SetTableStateFromString(CustomFormFields.Get(TableStateField));
        }

        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            resultsPanel1.UpdateGUI();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The layout is stored on every close attempt, before the base handler can set
            // e.Cancel. The panel's own closing step runs only if the close goes ahead.
            CustomFormFields.Set(TableStateField, resultsPanel1.GetTableStateAsString());
            base.OnFormClosing(e);
            if (!e.Cancel)
                resultsPanel1.FormSavingAndClosing();
        }

        private void ClickButtonClose(object sender, EventArgs e)
        {
            Close();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(Help.HelpChapter.Results));
        }
    }
}
