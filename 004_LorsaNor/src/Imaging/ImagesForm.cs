/*
 * Shows an ImagesSetupPanel in a dialog with Cancel, Revert, Save and Help toolbar buttons, using
 * the profile and project set up by the base form. Edits in the panel raise WasEdited, which
 * refreshes the GUI. Save checks the log book against the source data before it commits.
 */
using System;
using System.Windows.Forms;

using BrightIdeasSoftware;

using LADRlib;

namespace LorsaNor.Imaging
{
    public partial class ImagesForm : LorsaNorForm
    { 
        bool AutoScaleChart = true;

        public ImagesForm(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject)
        {
            InitializeComponent();
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);
            // Subscribed after InitializeComponent, since that is where imagesSetupPanel1 is
            // created.
            imagesSetupPanel1.WasEdited += new EventHandler(SubControl_WasEdited);
        }

        private void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public override void InitForm()
        {
            // Returns early while form appearance is being restored, so the panel is not
            // initialised during that pass.
            if (LorsaNor.Helpers.AllFormSettingsBootstrap.RestoringAppearance)
                return;

            imagesSetupPanel1.InitControl(FormProfile, FormProject);
        }


        public override void UpdateGUI()
        {
            if (LorsaNor.Helpers.AllFormSettingsBootstrap.RestoringAppearance)
                return;

            imagesSetupPanel1.UpdateGUI();
        }

 
        private void ClickButtonSave(object sender, EventArgs e)
        {
            // Log book checks run only when the project holds data points; with none, Save goes
            // straight to clearing caches and saving.
            if (FormProject.ProjectData.NumDataPoints > 0)
            {
                // A false result means some entries fall outside the source file time range; the
                // user either cancels the save or has them truncated.
                if (!FormProject.UpdateLogBookFlags())
                {
                    if (MessageBox.Show(this, "Some Log Book entries fall outside the time range of the source data files." + Environment.NewLine + Environment.NewLine +
                        "They will be automatically truncated, or removed, if you proceed." + Environment.NewLine + Environment.NewLine + "Do you want to proceed?",
                        "Log Book Problem", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }
                    else
                        FormProject.TruncateLogBookEntriesToFileEntries();
                }

                if (!FormProject.LogBookLedger.IsLogbookValid())
                {
                    FormProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Log book is not valid.\n\nMust contain at least one entry, and one calibration standard.");
                    // An invalid log book stops the save after logging the error, leaving caches
                    // and summed data untouched.
                    return;
                }
            }

            FormProject.LogBookLedger.ClearCaches();
            
            // When new Log Book is applied, clear summed data -- and force a re-calculation of the summed data
            FormProject.ClearSummedData();

            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            // Restores chart autoscaling together with the form state.
            AutoScaleChart = true;
            RevertForm();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            // Opens the manual PDF at the page for the log book chapter.
            LorsaNor.Help.Help.ShowPDF(LorsaNor.Help.Help.GetFilePath_Manual(), LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.LogBook));

        }
    }
}
