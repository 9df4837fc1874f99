using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Util;
using LorsaNor.Controls;
using LorsaNor.Helpers;
using static LorsaNor.Helpers.GUIEvents;

namespace LorsaNor
{
    /// <summary>
    /// How a form builds its title.
    /// </summary>
    public enum FormTitleStyle
    {
        /// <summary>
        /// The title set in the designer, unchanged.
        /// </summary>
        Plain,
        /// <summary>
        /// The designer title followed by the names of the current profile and project files.
        /// </summary>
        ProfileAndProjectNames
    }

    /// <summary>
    /// Base of the editing forms. A form works on FormProfile and FormProject, which are copies of
    /// the objects it was opened with when the cloning level says so: Save hands them back to the
    /// opener through NewProjectProfile, Cancel drops them and Revert copies the originals again.
    /// Window layout and CustomFormFields are restored on load and stored on close.
    /// </summary>
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<LorsaNorForm, Form>))]
    public abstract partial class LorsaNorForm : Form
    {
        #region Fields

        /// <summary>
        /// Minutes between two recovery files while the autosave timer runs.
        /// </summary>
        private const int AutoSaveIntervalMinutes = 5;

        private Profile OriginalProfile;
        private Project OriginalProject;
        private FormCloningLevel CloningLevel = FormCloningLevel.None;

        private string DesignerTitle;

        private ProgressIndicator Progress;
        private int RunningTasks;

        private ProjectParts AutoSaveParts;
        private readonly object AutoSaveLock = new object();
        private volatile bool AutoSavePaused;
        private volatile Thread AutoSaveThread;

        #endregion

        #region Properties and events

        /// <summary>
        /// The project this form edits.
        /// </summary>
        public Project FormProject { get; set; }

        /// <summary>
        /// The profile this form edits.
        /// </summary>
        public Profile FormProfile { get; set; }

        /// <summary>
        /// The project the form was opened with, before any copy was made.
        /// </summary>
        public Project GetOriginalProjectRef
        {
            get { return OriginalProject; }
        }

        /// <summary>
        /// Whether the form edits the project's or the profile's collection.
        /// </summary>
        public LADRlib.Misc.Target EditingTarget { get; set; }

        /// <summary>
        /// Form-specific values kept with the window layout between runs.
        /// </summary>
        public CustomFormSaveFields CustomFormFields { get; set; } = new CustomFormSaveFields();

        public FormTitleStyle TitleStyle { get; set; } = FormTitleStyle.Plain;

        /// <summary>
        /// True once SaveForm has handed the form's work back.
        /// </summary>
        public bool FormContentSaved { get; private set; }

        /// <summary>
        /// Raised by SaveForm with the project and profile the form worked on.
        /// </summary>
        public event FormUpdatedProjectAndProfileEventHandler NewProjectProfile;

        public event EventHandler AutoSaveStarted;
        public event EventHandler AutoSaveEnded;

        #endregion

        protected LorsaNorForm()
        {
            InitializeComponent();
        }

        #region Overridables

        /// <summary>
        /// Fills the form's controls from FormProfile and FormProject. Called when the form loads,
        /// after a revert and after a sub-form hands back new objects.
        /// </summary>
        public virtual void InitForm()
        {
        }

        /// <summary>
        /// Brings the controls up to date with the form's objects. Called after InitForm and after
        /// each GenericAsync task.
        /// </summary>
        public virtual void UpdateGUI()
        {
        }

        #endregion

        #region Profile and project

        /// <summary>
        /// Keeps the objects the form was opened with and sets FormProfile and FormProject to them
        /// or to copies of them: "Project" takes a light copy of the project (data shared),
        /// "ProjectDeep" a full copy, "Profile" a copy of the profile, and "None" the object itself.
        /// </summary>
        public void EstablishProfileAndProject(Profile WorkingProfile, Project WorkingProject, FormCloningLevel Level)
        {
            OriginalProfile = WorkingProfile;
            OriginalProject = WorkingProject;
            CloningLevel = Level;
            CopyOriginals();
        }

        private void CopyOriginals()
        {
            switch (CloningLevel)
            {
                case FormCloningLevel.ProjectDeep_ProfileNone:
                case FormCloningLevel.ProjectDeep_Profile:
                    FormProject = OriginalProject?.Clone();
                    break;
                case FormCloningLevel.Project_ProfileNone:
                case FormCloningLevel.Project_Profile:
                    FormProject = OriginalProject?.LightClone();
                    break;
                default:
                    FormProject = OriginalProject;
                    break;
            }

            switch (CloningLevel)
            {
                case FormCloningLevel.ProjectDeep_Profile:
                case FormCloningLevel.Project_Profile:
                case FormCloningLevel.ProjectNone_Profile:
                    FormProfile = OriginalProfile?.Clone();
                    break;
                default:
                    FormProfile = OriginalProfile;
                    break;
            }
            // A copied project works with the form's profile, as the main window's project does.
            if (FormProject != null && FormProject != OriginalProject)
                FormProject.CurrentWorkingProfile = FormProfile;
        }

        /// <summary>
        /// Hands the form's project and profile to the opener through NewProjectProfile and closes
        /// the form with DialogResult OK.
        /// </summary>
        public void SaveForm()
        {
            FormContentSaved = true;
            NewProjectProfile?.Invoke(this, new NewProjectProfileEventArgs() { NewProject = FormProject, NewProfile = FormProfile });
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes the form with DialogResult Cancel; the opener keeps its own objects.
        /// </summary>
        public void CancelForm()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Drops the form's edits by copying the original objects again, then refills the form. A
        /// form that works on the originals themselves (no copies) has nothing to go back to.
        /// </summary>
        public void RevertForm()
        {
            CopyOriginals();
            InitForm();
            UpdateGUI();
        }

        /// <summary>
        /// Takes the objects a sub-form hands back (either may be null) and refills this form.
        /// </summary>
        public void ReturnFromSubFormHandler(object sender, NewProjectProfileEventArgs e)
        {
            if (e.NewProfile != null) FormProfile = e.NewProfile;
            if (e.NewProject != null) FormProject = e.NewProject;
            if (FormProject != null && FormProject != OriginalProject)
                FormProject.CurrentWorkingProfile = FormProfile;
            InitForm();
            UpdateGUI();
        }

        #endregion

        #region Background tasks

        /// <summary>
        /// Runs Work on a background thread while the progress indicator covers the form. Its Abort
        /// button sets TaskControl.Abort, which the work polls, and then runs AbortAction. When the
        /// work ends, the form is updated on its own thread and CompletedAction runs there. An
        /// exception thrown by the work is reported on the form's thread (Application.ThreadException).
        /// </summary>
        public void GenericAsync(string Message, Action Work, Action CompletedAction = null, Action AbortAction = null)
        {
            TaskControl.Abort = false;
            ShowProgressIndicator(Message, delegate
            {
                TaskControl.Abort = true;
                AbortAction?.Invoke();
            });

            Thread Worker = new Thread(() =>
            {
                Exception Failure = null;
                try
                {
                    Work();
                }
                catch (Exception ex)
                {
                    Failure = ex;
                }
                // A window closed while the work ran has nobody left to report to.
                if (IsHandleCreated)
                    BeginInvoke(new Action(() => FinishAsync(Failure, CompletedAction)));
            });
            LADRlib.Util.Threading.FormatThread(Worker);
            Worker.Name = "LorsaNor.LorsaNorForm.GenericAsync";
            Worker.IsBackground = true;
            Worker.Start();
        }

        private void FinishAsync(Exception Failure, Action CompletedAction)
        {
            CloseProgressIndicator();
            // Reported as the message loop reports what a handler throws: Mono would keep an
            // exception thrown here in the BeginInvoke result, where nobody reads it.
            if (Failure != null)
            {
                Application.OnThreadException(Failure);
                return;
            }
            if (!IsDisposed)
                UpdateGUI();
            CompletedAction?.Invoke();
        }

        /// <summary>
        /// Covers the form with the progress indicator, showing Message, with no Abort button.
        /// </summary>
        public void ShowProgressIndicator(string Message)
        {
            ShowProgressIndicator(Message, null);
        }

        private void ShowProgressIndicator(string Message, Action RunToAbort)
        {
            TaskControl.Message = Message;
            RunningTasks++;
            if (Progress != null)
            {
                Progress.ResetTimer();
                return;
            }
            Progress = new ProgressIndicator(RunToAbort);
            Progress.ShowAndAnimate(this);
        }

        /// <summary>
        /// Removes the progress indicator once the last task using it has ended.
        /// </summary>
        public void CloseProgressIndicator()
        {
            if (RunningTasks > 0)
                RunningTasks--;
            if (RunningTasks > 0 || Progress == null)
                return;
            Progress.Hide(this);
            Progress.Dispose();
            Progress = null;
        }

        #endregion

        #region Autosave

        /// <summary>
        /// Starts saving the given parts of FormProject as a recovery file every few minutes.
        /// </summary>
        public void SetUpAutoSaveTimer(ProjectParts Parts)
        {
            AutoSaveParts = Parts;
            AutoSaveTimer.Interval = AutoSaveIntervalMinutes * 60 * 1000;
            AutoSaveTimer.Start();
        }

        /// <summary>
        /// Stops further recovery files and waits for one being written; may be called from a
        /// background task.
        /// </summary>
        public void PauseAutoSaveTimer()
        {
            Thread Running;
            lock (AutoSaveLock)
            {
                AutoSavePaused = true;
                Running = AutoSaveThread;
            }
            if (Running != null && Running != Thread.CurrentThread)
                Running.Join();
        }

        public void ResumeAutoSaveTimer()
        {
            AutoSavePaused = false;
        }

        private void AutoSaveTimer_Tick(object sender, EventArgs e)
        {
            lock (AutoSaveLock)
            {
                if (AutoSavePaused || FormProject == null)
                    return;
                if (AutoSaveThread != null && AutoSaveThread.IsAlive)
                    return;
                // Null when the project has never been saved: there is nothing to recover to.
                AutoSaveThread = ProjectManager.SaveFragment(FormProject, AutoSaveParts);
                if (AutoSaveThread == null)
                    return;
            }
            AutoSaveStarted?.Invoke(this, EventArgs.Empty);
            AutoSaveWatchTimer.Start();
        }

        private void AutoSaveWatchTimer_Tick(object sender, EventArgs e)
        {
            Thread Running = AutoSaveThread;
            if (Running != null && Running.IsAlive)
                return;
            AutoSaveWatchTimer.Stop();
            AutoSaveEnded?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Form events

        protected override void OnLoad(EventArgs e)
        {
            CustomFormFields = AllFormSettingsBootstrap.Restore(this, LorsaNor_Settings.Default) ?? new CustomFormSaveFields();
            InitForm();
            UpdateGUI();
            ApplyTitleStyle();
            base.OnLoad(e);
        }

        /// <summary>
        /// A form busy with a background task stays open; the task is ended with Abort.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (RunningTasks > 0 && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            base.OnFormClosing(e);
            if (e.Cancel)
                return;
            AutoSaveTimer.Stop();
            AutoSaveWatchTimer.Stop();
            AllFormSettingsBootstrap.Save(this, LorsaNor_Settings.Default, CustomFormFields);
            LorsaNor_Settings.Default.Save();
        }

        private void ApplyTitleStyle()
        {
            if (TitleStyle != FormTitleStyle.ProfileAndProjectNames)
                return;
            if (DesignerTitle == null)
                DesignerTitle = Text;
            string ProfileName = FileTitle(ProfileManager.CurrentWorkingFilename, "Program.ShowFullProfilePathInFormTitles", "unsaved profile");
            string ProjectName = FileTitle(ProjectManager.CurrentWorkingFilename, "Program.ShowFullProjectPathInFormTitles", "unsaved project");
            Text = DesignerTitle + " - " + ProfileName + " - " + ProjectName;
        }

        private static string FileTitle(string Filename, string FullPathOption, string Unsaved)
        {
            if (string.IsNullOrEmpty(Filename))
                return Unsaved;
            if (LADRlibSystem.SystemConfig.Options.GetOption(FullPathOption).BooleanValue)
                return Filename;
            return Path.GetFileName(Filename);
        }

        #endregion
    }
}
