/*
 * Handles the main window's step buttons and its LADR, Profile, Project, Tools and Help menus.
 * Most handlers build a sub-form from the working profile and project and pass it to ShowSubForm.
 * Longer jobs (computing results, saving and opening projects, filtering data) go through
 * GenericAsync with a work delegate and a completion delegate. The work delegate sets local
 * variables that the completion delegate then reads. New and opened profiles and projects are
 * installed through SetProfileAndProject. Files saved or opened through the Save, Open and recent
 * menus join RecentItems only on success, and file errors are reported through ShowFileError.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Misc;
using LADRlib.Processing.Spikes;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Helpers;

namespace LADR
{
    public partial class LADRMainForm : LorsaNorForm
    {
        #region Step buttons

        private void btnLoadData_Click(object sender, EventArgs e)
        {
            // Each step button builds a fresh form from the working profile and project and hands
            // it to ShowSubForm, as the buttons below do with their own forms.
            ShowSubForm(new FileLoaderForm(FormProfile, FormProject));
        }

        private void btnDataViewTable_Click(object sender, EventArgs e)
        {
            ShowSubForm(new DataTableForm(FormProfile, FormProject));
        }

        private void btnDataViewChart_Click(object sender, EventArgs e)
        {
            ShowSubForm(new DataChartForm(FormProfile, FormProject));
        }

        private void btnLogBook_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LogBookForm(FormProfile, FormProject));
        }

        private void btnQuantSetups_Click(object sender, EventArgs e)
        {
            // Opens the same manager, with the same arguments, as the Profile menu's quant setups
            // entry.
            ShowSubForm(new QSmanager(FormProfile, FormProject, false));
        }

        private void btnTimePeriods_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Processing.TimePeriodsForm(FormProfile, FormProject));
        }

        private void btnAnalysisLog_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.AnalysisLog.AnalysisLogForm(FormProfile, FormProject));
        }

        private void btnInterferences_Click(object sender, EventArgs e)
        {
            // Shares the Interferences menu entry's handler, so the button and the menu item do
            // the same thing.
            interferencesToolStripMenuItem_Click(sender, e);
        }

        private void btnBackgrounds_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Backgrounds.BackgroundsForm(FormProfile, FormProject));
        }

        private void btnImagingSetup_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Imaging.ImagesForm(FormProfile, FormProject));
        }

        private void btnCalibrations_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Calibrations.CalibrationsForm(FormProfile, FormProject));
        }

        private void btnAnalysisLogReview_Click(object sender, EventArgs e)
        {
            ShowSubForm(new AnalysisLogReviewForm(FormProfile, FormProject));
        }

        /// <summary>
        /// Computes the results of every analysis in the background; a failure is reported with
        /// the reason the computation gave.
        /// </summary>
        private void StartComputation(object sender, EventArgs e)
        {
            // Both locals are written by the work delegate and read afterwards by the completion
            // delegate.
            bool Computed = false;
            string Message = null;
            GenericAsync("computing results", delegate
            {
                // AllLogBookTypes passes every log book type, so analyses of all types are
                // computed in one run.
                Computed = FormProject.ComputeQuantAnalyses(LogBookTypeHelper.AllLogBookTypes(), out Message);
            }, delegate
            {
                if (!Computed)
                    CrossThreadDialogManager.ShowPopUp(this, "The results could not be computed." + Environment.NewLine + Environment.NewLine + Message, "Computation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The GUI is refreshed whether or not computing succeeded.
                RefreshGUIElements();
            });
        }

        private void btnResults_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Results.ResultsForm(FormProfile, FormProject));
        }

        private void btnImagesReview_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Imaging.ImagesReviewForm(FormProfile, FormProject));
        }

        #endregion

        #region LADR menu

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Profile menu

        private void newProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetProfileAndProject(ProfileManager.New(), null);
        }

        private void saveProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no file yet behind the profile, saving becomes Save As; cancelling that dialog
            // saves nothing.
            if (!ProfileManager.FilenameDefined)
            {
                saveAsToolStripMenuItem1_Click(sender, e);
                return;
            }
            // Otherwise the profile is written back to its current working file, which passes
            // through the recent list again.
            SaveProfileAs(ProfileManager.CurrentWorkingFilename);
        }

        private void saveAsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (saveFileDialog_ProfileFiles.ShowDialog(this) == DialogResult.OK)
                SaveProfileAs(saveFileDialog_ProfileFiles.FileName);
        }

        private void SaveProfileAs(string Filename)
        {
            string Message;
            // Only a successful save puts the file on the recent profiles list; on failure the
            // reason from SaveAs is shown.
            if (ProfileManager.SaveAs(FormProfile, Filename, out Message))
                RecentItems.Profiles.Add(Filename);
            else
                ShowFileError("The profile could not be saved to that file.", Message, "File Save Error");
        }

        private void openProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog_ProfileFiles.ShowDialog(this) == DialogResult.OK)
                OpenProfile(openFileDialog_ProfileFiles.FileName);
        }

        private void OpenProfile(string Filename)
        {
            Profile Opened;
            string Message;
            // On failure the method returns before the recent list or the working profile change,
            // so the current profile stays.
            if (!ProfileManager.Open(out Opened, Filename, out Message))
            {
                ShowFileError("The profile could not be opened.", Message, "File Open Error");
                return;
            }
            RecentItems.Profiles.Add(Filename);
            SetProfileAndProject(Opened, null);
        }

        private void openRecentProfileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The list is rebuilt each time the drop-down opens, so it shows the recent profiles
            // as they stand; choosing an entry goes through OpenProfile.
            FillRecentItems(openRecentProfileToolStripMenuItem, RecentItems.Profiles, OpenProfile);
        }

        /// <summary>
        /// The default profile shipped with the program becomes the working profile; saving it
        /// asks for a file of its own.
        /// </summary>
        private void loadDefaultProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Profile Opened;
            string Message;
            // Unlike OpenProfile, this path does not add the default profile to the recent
            // profiles list.
            if (!ProfileManager.OpenDefault(out Opened, LorsaNor.Help.Help.GetFilePath_DefaultProfile(), out Message))
            {
                ShowFileError("The default profile could not be opened.", Message, "File Open Error");
                return;
            }
            SetProfileAndProject(Opened, null);
        }

        private void manageProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // GlobalTarget chooses what the shared OptionsForm edits: Profile here, Project and
            // Program in the Tools menu.
            ShowSubForm(new OptionsForm(FormProfile, FormProject, GlobalTarget.Profile));
        }

        private void manageRMsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.RMs.RMmanager(FormProfile, FormProject, false));
        }

        private void manageQSsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSubForm(new QSmanager(FormProfile, FormProject, false));
        }

        private void manageTTsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSubForm(new TTmanager(FormProfile, FormProject, false));
        }

        #endregion

        #region Project menu

        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The new project is created from the working profile.
            SetProfileAndProject(null, ProjectManager.New(FormProfile));
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A project that can't be saved as it stands goes through Save As, where a new file is
            // chosen.
            if (!ProjectManager.CanBeSaved())
            {
                saveAsToolStripMenuItem_Click(sender, e);
                return;
            }
            // A project that can be saved goes back to its current working file, through the same
            // background save.
            SaveProjectAs(ProjectManager.CurrentWorkingFilename);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog_ProjectFiles.ShowDialog(this) == DialogResult.OK)
                SaveProjectAs(saveFileDialog_ProjectFiles.FileName);
        }

        /// <summary>
        /// Saves the working project in the background; the file then becomes its working file.
        /// </summary>
        private void SaveProjectAs(string Filename)
        {
            // Filled by the background save and read afterwards in the completion delegate.
            bool Saved = false;
            string Message = null;
            GenericAsync("saving project", delegate
            {
                Saved = ProjectManager.SaveAs(FormProject, Filename, out Message);
            }, delegate
            {
                // The file joins the recent projects only once the save has succeeded.
                if (Saved)
                    RecentItems.Projects.Add(Filename);
                else
                    ShowFileError("The project could not be saved to that file.", Message, "File Save Error");
            });
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog_ProjectFiles.ShowDialog(this) == DialogResult.OK)
                OpenProject(openFileDialog_ProjectFiles.FileName);
        }

        /// <summary>
        /// Reads a project in the background; it becomes the working project, on the working
        /// profile.
        /// </summary>
        private void OpenProject(string Filename)
        {
            bool Opened = false;
            Project OpenedProject = null;
            string Message = null;
            GenericAsync("opening project", delegate
            {
                // The project is read against FormProfile as it stands when the background work
                // runs.
                Opened = ProjectManager.Open(out OpenedProject, FormProfile, Filename, out Message);
            }, delegate
            {
                // A failed read leaves the working project and the recent list unchanged.
                if (!Opened)
                {
                    ShowFileError("The project could not be opened.", Message, "File Open Error");
                    return;
                }
                RecentItems.Projects.Add(Filename);
                SetProfileAndProject(null, OpenedProject);
            });
        }

        private void openRecentProjectToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Same helper as the profiles' recent list, with OpenProject as the action, so a
            // recent project is also read in the background.
            FillRecentItems(openRecentProjectToolStripMenuItem, RecentItems.Projects, OpenProject);
        }

        #endregion

        #region Tools menu

        /// <summary>
        /// Forgets the stored size, place and layout of every window, so each opens as designed.
        /// </summary>
        private void resetFormsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LorsaNor_Settings.Default.LastFormSettings = new AllFormSettings();
            // Without Save the reset would hold only for this session; Save writes it to the
            // stored user settings.
            LorsaNor_Settings.Default.Save();
        }

        /// <summary>
        /// Removes the data points whose count rate above the gas blank is below the detection
        /// limit, from every mass.
        /// </summary>
        private void filterDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is filtered unless the user answers Yes.
            if (MessageBox.Show(this, "Data points below the detection limit will be removed from every mass of the project."
                + Environment.NewLine + Environment.NewLine + "Do you want to proceed?", "Filter Data", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            GenericAsync("filtering data", delegate
            {
                // The detection limits need the gas blank models' uncertainties.
                FormProject.GenerateBackgroundEquations(true);
                // Each mass's data list is filtered in turn, with Remove as the action asked for.
                foreach (Isotope Mass in FormProject.ProjectData.ListOfMasses)
                    FormProject.FilterDataBelowDetection(FormProject.ProjectData.GetMassDataList(Mass), Project.DataFilterAction.Remove);
                // Called after every mass has been filtered, since cached values were computed
                // from data that has now changed.
                FormProject.ClearAllCachedValues();
            }, RefreshGUIElements);
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSubForm(new OptionsForm(FormProfile, FormProject, GlobalTarget.Project));
        }

        /// <summary>
        /// Lists the spikes removed from the project's data.
        /// </summary>
        private void viewSpikesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Details view with full-row selection, one row per spike across the four columns
            // added below.
            ListView SpikeList = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            SpikeList.Columns.Add("Mass", 100);
            SpikeList.Columns.Add("Time (s)", 120);
            SpikeList.Columns.Add("Detection", 200);
            SpikeList.Columns.Add("Undone by User", 120);
            // Every spike in the history is listed, undone ones too. Its time has three decimals
            // (12.34567 s shows as 12.346), followed by Yes or No for whether the user undid it.
            foreach (Spike S in FormProject.SpikeRemoval.SpikeHistory)
                SpikeList.Items.Add(new ListViewItem(new string[] { S.Element.ToString(), S.Location().ToString("N3"), S.DetectionMethod.ToString(), S.SpikeRemovalUndoneByUser ? "Yes" : "No" }));

            // The count in the title is the whole history, so it matches the number of rows.
            ThrowAwayObjects.Forms.ShowThrowAwayForm(this, SpikeList, "Removed Spikes (" + FormProject.SpikeRemoval.SpikeHistory.Count + ")");
        }

        private void programSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSubForm(new OptionsForm(FormProfile, FormProject, GlobalTarget.Program));
        }

        #endregion

        #region Help menu

        private void lADRManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The manual opens at page 1; the getting-started entry opens the same file at the
            // page GetPageNumber gives for that chapter.
            LorsaNor.Help.Help.ShowPDF(LorsaNor.Help.Help.GetFilePath_Manual(), 1);
        }

        private void lADRGettingStartedGuideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LorsaNor.Help.Help.ShowPDF(LorsaNor.Help.Help.GetFilePath_Manual(), LorsaNor.Help.Help.GetPageNumber(LorsaNor.Help.HelpChapter.GettingStarted));
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the About window once its modal dialog closes.
            using (LorsaNor.Help.AboutForm F = new LorsaNor.Help.AboutForm())
                F.ShowDialog(this);
        }

        private void registrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The licence info the form already holds is used if set; otherwise it is read through
            // Licensing.
            using (LorsaNor.Help.RegistrationForm F = new LorsaNor.Help.RegistrationForm(LicenceInfo ?? Licensing.GetLicencingInfo()))
                F.ShowDialog(this);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Fills a menu item with the recently used files; choosing one opens it.
        /// </summary>
        private void FillRecentItems(ToolStripMenuItem Menu, RecentItems Recent, Action<string> Open)
        {
            // Cleared first so entries from earlier openings are not repeated.
            Menu.DropDownItems.Clear();
            List<string> Items = Recent.GetItems();
            foreach (string Filename in Items)
            {
                // In C# each foreach iteration has its own Filename variable, so each entry's
                // delegate opens the file it shows.
                Menu.DropDownItems.Add(Filename, null, delegate { Open(Filename); });
            }
            // An empty list gets one disabled (none) entry, so the drop-down is not blank.
            if (Items.Count == 0)
                Menu.DropDownItems.Add(new ToolStripMenuItem("(none)") { Enabled = false });
        }

        private void ShowFileError(string What, string Message, string Title)
        {
            // What comes first, then the error text after a blank line, e.g. "The project could
            // not be opened." followed by the reason ProjectManager gave; it goes through
            // CrossThreadDialogManager, as the GenericAsync completion delegates call it too.
            CrossThreadDialogManager.ShowPopUp(this, What + Environment.NewLine + Environment.NewLine
                + "The error message was:" + Environment.NewLine + Environment.NewLine
                + Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
    }
}
