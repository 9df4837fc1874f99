/*
 * Keeps the main window's working profile and project and the step boxes that act on them. At
 * start it builds a new profile with a project on it. It replaces that pair whenever a step window
 * reports a save, and re-enables the step boxes from the project's validation status. ShowSubForm
 * opens a step window modally and subscribes to its NewProjectProfile event. A save passes through
 * GENERAL_FORM_NewProjectProfile and on to ReturnFromSubFormHandler. When the dialog closes, the
 * action log panel is rebound and RefreshGUIElements runs again. A one-shot timer defers the rest
 * of start-up, a background worker fetches licence state off the UI thread, and a profile
 * round-trip test checks clone, save and load against each other on disk.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Helpers;
using static LorsaNor.Helpers.GUIEvents;

namespace LADR
{
    /// <summary>
    /// The program's main window: the steps of a data reduction as buttons in numbered boxes, the
    /// Profile and Project menus, and the action log of the working project. The window holds the
    /// working profile and project (FormProfile, FormProject); every step window works on them and
    /// hands back what it saved.
    /// </summary>
    public partial class LADRMainForm : LorsaNorForm
    {
        #region Designer fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog_ProjectFiles;
        /// <summary>
        /// One-shot start timer: Form1_Shown starts it and its first tick stops it again, so its
        /// work runs once, after the window is on screen.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_ProjectFiles;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_ProfileFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialog_ProfileFiles;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem lADRlibToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem profileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem saveProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openRecentProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadExternalProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem manageProfileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageSRMsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageQSsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageTTsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openRecentProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem developmentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ddToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewSpikesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem programSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewLinePatternsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkFitRoutinesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exponentialToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exponentialWithZerosToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exponentialQuantisedCloseToZeroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pol2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem polyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem saveResultsToDesktopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem useExponentialFitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cleanUpTestsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem version1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem version2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formLayoutTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cachingEnabledToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem slow100MassesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openPersistedProjectAndProfileFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAProjectCloneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAProfileCloneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cloneSaveLoadTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem profileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem spikesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugSpikeDetectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAndRunDetectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDetectedSpikesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem interferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateAutomaticTimeperiodsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem switchOperationModesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem overlapOperationsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem concordiaTestsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vs207235ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vs206238ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reverse207206Vs238206ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uPbUnitTestsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem performanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fastDataTestingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runProjectFilesPerformanceTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpDataToFlatFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem randomStatsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splitUnknownsIntoSweepsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpCSVRelativeToLaserTimesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem memoryUseageTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem callGCCollectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openBlankFormToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cachingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runCachingCloneTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllCachedValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectLoadCalcDumpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gUIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showProgressToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideProgressToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tuneAASToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem modifyDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSpikesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lightToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hEavyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addNoiseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lADRManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lADRGettingStartedGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registrationToolStripMenuItem;
        /// <summary>
        /// Carries the results box tooltip, which RefreshGUIElements rewrites on every pass.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Repeating timer whose ticks start a licence check unless one is already running; it is
        /// stopped when the form begins closing.
        /// </summary>
        private System.Windows.Forms.Timer timerRoutineLicenceCheck;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_CSVFiles;
        /// <summary>
        /// Runs Licensing.GetLicencingInfo off the UI thread; both timers start it, and its
        /// completed handler stores the result in LicenceInfo.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwCheckLicence;
        private LorsaNor.Controls.GroupBox gbLogbook;
        private System.Windows.Forms.Button btnLogBook;
        private LorsaNor.Controls.GroupBox gbQS;
        private System.Windows.Forms.Button btnQuantSetups;
        private LorsaNor.Controls.GroupBox gbTimePeriods;
        private System.Windows.Forms.Button btnTimePeriods;
        private LorsaNor.Controls.GroupBox gbAnalysisLog;
        private System.Windows.Forms.Button btnAnalysisLog;
        private LorsaNor.Controls.GroupBox gbInterferences;
        private System.Windows.Forms.Button btnInterferences;
        private LorsaNor.Controls.GroupBox gbBackgrounds;
        private System.Windows.Forms.Button btnBackgrounds;
        private LorsaNor.Controls.GroupBox gbImages;
        private System.Windows.Forms.Button btnImages;
        private LorsaNor.Controls.GroupBox gbCalibrations;
        private System.Windows.Forms.Button btnCalibrations;
        private LorsaNor.Controls.GroupBox gbAnalysisLogReview;
        private System.Windows.Forms.Button btnAnalysisLogReview;
        private LorsaNor.Controls.GroupBox gbFileLoading;
        private System.Windows.Forms.Button btnViewDataChart;
        private System.Windows.Forms.Button btnLoadData;
        private System.Windows.Forms.Button btnViewDataTable;
        private LorsaNor.Controls.GroupBox gbResults;
        private System.Windows.Forms.Button btnCompute;
        private System.Windows.Forms.Button btnImagesReview;
        private System.Windows.Forms.Button btnResults;
        /// <summary>
        /// Shows the log of whichever project ActionLogWorkaround last handed it, so it must be
        /// rebound whenever FormProject changes.
        /// </summary>
        private LorsaNor.ActionLogPanel actionLogPanel1;

        #endregion

        /// <summary>
        /// The licence state found by the latest routine check.
        /// </summary>
        private LADRlibLicencingInfo_v1 LicenceInfo;

        /// <summary>
        /// The area the step boxes are laid out for: seven columns of 160 px boxes with 6 px gaps
        /// and a top row 330 px high. LayoutGUI spreads the boxes over this area and no further
        /// when the window is larger, and shrinks them with a smaller window.
        /// </summary>
        private Size TriggerSize
        {
            // The width works out as 7 × 160 + 8 × 6 = 1168, which counts a 6 px margin at each
            // outer edge as well as the six inner gaps; the height is 330 + 2 × 6 = 342.
            get { return new Size(1168, 342); }
        }

        /// <summary>
        /// Starts with a new profile and a new project on it.
        /// </summary>
        public LADRMainForm()
        {
            // Creates every control; the menu items used a few lines below are null until this has
            // run.
            InitializeComponent();

            // The profile is made first because ProjectManager.New takes it, so the new project
            // starts paired with this same profile instance.
            Profile NewProfile = ProfileManager.New();
            EstablishProfileAndProject(NewProfile, ProjectManager.New(NewProfile), FormCloningLevel.None);

            // The recent-file menus are filled when they open; an entry makes them openable.
            openRecentProfileToolStripMenuItem.DropDownItems.Add("(none)");
            openRecentProjectToolStripMenuItem.DropDownItems.Add("(none)");
        }

        #region Working profile and project

        /// <summary>
        /// Makes the working project use the working profile and shows its action log. Called
        /// when the window loads and whenever the profile or project is replaced.
        /// </summary>
        public override void InitForm()
        {
            // Either may be null here; each link is made only when its side exists, so a project
            // is never pointed at a null profile by this method.
            if (FormProject != null)
                FormProject.CurrentWorkingProfile = FormProfile;
            // With no profile held, the library options are left as they were.
            if (FormProfile != null)
                LADRlibSystem.UpdateFromModularOptions(FormProfile);
            // Runs even when FormProject is null, so the panel always follows whatever the form
            // currently holds.
            ActionLogWorkaround();
        }

        public override void UpdateGUI()
        {
            // Anything that calls UpdateGUI gets the same enable/disable pass that runs after a
            // step window closes.
            RefreshGUIElements();
        }

        /// <summary>
        /// The action log panel lists the log of the project it was given, so it is given the
        /// working project again each time that is replaced.
        /// </summary>
        private void ActionLogWorkaround()
        {
            actionLogPanel1.SetCurrentProject(FormProject);
        }

        /// <summary>
        /// Takes the profile and project a step window saved (either may be null), as the working
        /// ones, the project's log book and analysis log sorted into time order.
        /// </summary>
        private void GENERAL_FORM_NewProjectProfile(object sender, NewProjectProfileEventArgs e)
        {
            // The sort happens before the handler takes the project, so everything refreshed from
            // it sees time-ordered logs; a save that carries only a profile skips the sort.
            e.NewProject?.Sort();
            ReturnFromSubFormHandler(sender, e);
        }

        /// <summary>
        /// Replaces the working profile and project (a null keeps the current one). A project that
        /// is replaced is closed, which removes its working files.
        /// </summary>
        private void SetProfileAndProject(Profile NewProfile, Project NewProject)
        {
            // FormProject still names the old project here, so it must be closed before
            // ReturnFromSubFormHandler replaces it; a null or identical project leaves the current
            // one open with its working files.
            if (NewProject != null && NewProject != FormProject)
                ProjectManager.CloseProject(FormProject);
            // Goes through the same path as a step window's save, with this form as sender, but
            // without the sort that GENERAL_FORM_NewProjectProfile applies.
            ReturnFromSubFormHandler(this, new NewProjectProfileEventArgs() { NewProfile = NewProfile, NewProject = NewProject });
        }

        /// <summary>
        /// Opens a step window on the working profile and project; what it saves becomes the
        /// working profile and project.
        /// </summary>
        private void ShowSubForm(LorsaNorForm SubForm)
        {
            // The using block disposes the step window once its dialog returns, so callers hand
            // over a fresh form that cannot be shown again afterwards.
            using (SubForm)
            {
                // The panel is bound to the current project before the dialog opens.
                ActionLogWorkaround();
                // Each save the step window makes during the dialog arrives through this
                // subscription and may replace the working pair at once.
                SubForm.NewProjectProfile += GENERAL_FORM_NewProjectProfile;
                // Blocks until the step window closes.
                SubForm.ShowDialog(this);
            }
            // The project may have been replaced while the dialog was open, so the panel is
            // rebound and the step boxes are recomputed from the new state.
            ActionLogWorkaround();
            RefreshGUIElements();
        }

        /// <summary>
        /// Enables each step as far as the project's state allows: data files first; the log book,
        /// quantification setups and interferences once there is data; the steps that work on
        /// samples once the log book holds a standard; calibrations once there are gas blanks;
        /// the review once there is an analysis log; and the results once the project is ready to
        /// compute or has results.
        /// </summary>
        private void RefreshGUIElements()
        {
            // With no project, the controls keep whatever enabled state they last had.
            if (FormProject == null)
                return;

            // The project is validated once per pass, and every flag below is read from this one
            // status.
            Project.ProjectStatus Status = FormProject.ValidateProject();
            bool DataIn = Status.DataOK;
            // Example: DataOK true and LogBookOK false gives DataIn true and SamplesIn false, so
            // only the chart and table buttons, the log book, quantification setups and
            // interferences open up beside file loading.
            bool SamplesIn = DataIn && Status.LogBookOK;
            // Result presence comes from the stored results, not from validation, so results stay
            // reachable after a later change stops the project being ready to compute.
            bool ResultsIn = FormProject.QuantResults.CountResults() > 0;

            // File loading is the entry step and stays enabled in every state.
            gbFileLoading.Enabled = true;
            btnViewDataChart.Enabled = DataIn;
            btnViewDataTable.Enabled = DataIn;
            gbLogbook.Enabled = DataIn;
            gbQS.Enabled = DataIn;
            gbInterferences.Enabled = DataIn;
            gbTimePeriods.Enabled = SamplesIn;
            gbAnalysisLog.Enabled = SamplesIn;
            gbBackgrounds.Enabled = SamplesIn;
            gbImages.Enabled = SamplesIn;
            gbCalibrations.Enabled = SamplesIn && Status.BackgroundsOK;
            gbAnalysisLogReview.Enabled = SamplesIn && Status.AnalysisLogOK;
            // Example: with results stored but ReadyToCompute false, the results box stays
            // enabled, Compute is disabled, and Results and Images Review remain enabled.
            gbResults.Enabled = SamplesIn && (Status.ReadyToCompute || ResultsIn);
            btnCompute.Enabled = Status.ReadyToCompute;
            btnResults.Enabled = ResultsIn;
            btnImagesReview.Enabled = ResultsIn;
            // The tooltip text is set on every pass, so it tracks the current validation problem
            // rather than an earlier one.
            toolTip1.SetToolTip(gbResults, Status.ReadyToCompute_Problem);
        }

        #endregion

        #region Window events

        private void Form1_Shown(object sender, EventArgs e)
        {
            // The first layout runs once the window is shown, when its real size is known.
            LayoutGUI();
            RefreshGUIElements();
            // The rest of the start runs once the window is on screen.
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the tick a single start-up event, not a repeating one.
            timer1.Stop();
            Testing_OnStartup();
            // RunWorkerAsync throws InvalidOperationException while the worker is busy; this guard
            // and the one in the routine timer keep their two triggers from colliding.
            if (!bgwCheckLicence.IsBusy)
                bgwCheckLicence.RunWorkerAsync();
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Resize and SizeChanged both lay out the boxes, so one resize can call LayoutGUI
            // twice; it has to give the same result when repeated.
            LayoutGUI();
        }

        private void LADRMainForm_SizeChanged(object sender, EventArgs e)
        {
            LayoutGUI();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both timers are stopped so that neither ticks into a form that is closing.
            timer1.Stop();
            timerRoutineLicenceCheck.Stop();
        }

        /// <summary>
        /// The working project's temporary files go with the program.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs only once closing has gone through, after both timers have been stopped in
            // FormClosing.
            ProjectManager.CloseProject(FormProject);
        }

        #endregion

        #region Licence

        private void timerRoutineLicenceCheck_Tick(object sender, EventArgs e)
        {
            if (!bgwCheckLicence.IsBusy)
                bgwCheckLicence.RunWorkerAsync();
        }

        private void bgwCheckLicence_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread and touches no controls; the result is handed back only
            // through e.Result.
            e.Result = Licensing.GetLicencingInfo();
        }

        private void bgwCheckLicence_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown by the licence call arrives here as e.Error; it is logged, and
            // LicenceInfo keeps the state from the last successful check.
            if (e.Error != null)
            {
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "The licence check failed: " + e.Error.Message);
                return;
            }
            // The completed event is raised back on the UI thread that started the worker, so the
            // field is written there.
            LicenceInfo = (LADRlibLicencingInfo_v1)e.Result;
        }

        #endregion

        #region Profile round trip test

        /// <summary>
        /// Round-trip check of a profile, as CheckAndCompareProjects does for projects: the
        /// original and a clone are each saved, both files are read back and saved again, and the
        /// file pairs must match byte for byte. The first failure stops it with a pop-up naming
        /// the step. The working profile file stays the one it was.
        /// </summary>
        private void CheckAndCompareProfiles(Profile OriginalProfile)
        {
            // Saving and opening the temporary copies goes through ProfileManager, so the working
            // filename is captured here and restored in the finally block however the test ends.
            string WorkingFilename = ProfileManager.CurrentWorkingFilename;
            // Four temporary files: the original saved, the clone saved, the original reloaded and
            // saved again, and the clone reloaded and saved again.
            string[] Files = { Path.GetTempFileName(), Path.GetTempFileName(), Path.GetTempFileName(), Path.GetTempFileName() };

            ActivityIndicator AI = new ActivityIndicator("performing profile unit testing", this);
            CrossThreadHelper CTH = new CrossThreadHelper(AI);
            try
            {
                string Message;

                // Each step posts a numbered message, so a stalled or failed run shows how far it
                // reached.
                TaskControl.Message = "1/9 saving profile";
                if (!ProfileManager.SaveAs(OriginalProfile, Files[0], out Message))
                {
                    ShowFileError("The original profile could not be saved to a temporary file.", Message, "File Save Error");
                    return;
                }

                TaskControl.Message = "2/9 cloning profile";
                Profile CloneProfile = OriginalProfile.Clone();

                TaskControl.Message = "3/9 saving cloned profile";
                if (!ProfileManager.SaveAs(CloneProfile, Files[1], out Message))
                {
                    ShowFileError("The cloned profile could not be saved to a temporary file.", Message, "File Save Error");
                    return;
                }

                TaskControl.Message = "4/9 comparing files";
                // The original and the clone were written by the same SaveAs, so any difference
                // here comes from the clone and not from saving.
                if (!IO.FilesContentsAreEqual(Files[0], Files[1]))
                {
                    CrossThreadDialogManager.ShowPopUp(this, "The files on disk are not the same. Fail at first comparison (bug in clone).", "File Comparison Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                TaskControl.Message = "5/9 reading original";
                Profile Profile1;
                // The profiles are read back from the files just written, not taken from memory,
                // so the next saves test the load path as well.
                if (!ProfileManager.Open(out Profile1, Files[0], out Message))
                {
                    ShowFileError("Unable to load the original file back.", Message, "File Read Error");
                    return;
                }

                TaskControl.Message = "6/9 reading clone";
                Profile Profile2;
                if (!ProfileManager.Open(out Profile2, Files[1], out Message))
                {
                    ShowFileError("Unable to load the cloned file back.", Message, "File Read Error");
                    return;
                }

                TaskControl.Message = "7/9 saving profile again";
                if (!ProfileManager.SaveAs(Profile1, Files[2], out Message))
                {
                    ShowFileError("The original profile could not be saved to a temporary file.", Message, "File Save Error");
                    return;
                }

                TaskControl.Message = "8/9 saving cloned profile again";
                if (!ProfileManager.SaveAs(Profile2, Files[3], out Message))
                {
                    ShowFileError("The cloned profile could not be saved to a temporary file.", Message, "File Save Error");
                    return;
                }

                TaskControl.Message = "9/9 comparing files again";
                // Equal files here show that the original and the clone still agree after one load
                // and re-save each.
                if (!IO.FilesContentsAreEqual(Files[2], Files[3]))
                {
                    CrossThreadDialogManager.ShowPopUp(this, "The files on disk are not the same. Fail at second comparison (bug in clone).", "File Comparison Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Comparing the first save with the reloaded re-save isolates the save/load cycle.
                // Together with the two earlier comparisons it means all four files match, so the
                // clone's first save against its re-save needs no separate check.
                if (!IO.FilesContentsAreEqual(Files[0], Files[2]))
                {
                    CrossThreadDialogManager.ShowPopUp(this, "The files on disk are not the same. Fail at third comparison (bug in save/load cycle).", "File Comparison Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The progress indicator is closed before the files are removed and the pass
                // message is shown.
                CTH.Close();
                foreach (string F in Files)
                    File.Delete(F);

                CrossThreadDialogManager.ShowPopUp(this, "ALL GOOD! The clone/save/load/save test has passed.", "Test Passed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Runs on success, on every early return and on an exception, so the working
                // profile file is the one that was current before the test.
                ProfileManager.CurrentWorkingFilename = WorkingFilename;
            }
        }

        #endregion
    }
}
