/*
 * These tests drive an ImagesReviewForm built on a fresh profile and project to check behaviour
 * shared by the program's forms. Each test creates the form in a using block, shows it, and then
 * either clicks toolbar buttons looked up by designer field name, or starts work through
 * GenericAsync and waits with UI.WaitFor until a flag set by a callback changes. The project
 * author "original" marks the opener's project, so a test can tell it apart from the form's copy
 * after an edit. TaskControl.Abort is a flag shared outside the form, so the abort test sets it
 * back to false.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Util;
using LorsaNor.Controls;
using LorsaNor.Helpers;
using LorsaNor.Imaging;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The base form's contract, through the images review form and its Save, Cancel and Revert
    /// buttons: the form edits a copy of the project, Save hands the copy to the opener, Cancel
    /// hands nothing back, Revert goes back to the opener's project; GenericAsync runs work off
    /// the form's thread and reports back on it, and its Abort button stops the work.
    /// </summary>
    public class LorsaNorFormTests
    {
        private readonly Profile WorkingProfile;
        /// <summary>
        /// The project each test opens the form on; its author stays "original" unless something
        /// writes into the opener's object.
        /// </summary>
        private readonly Project WorkingProject;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own profile and
        /// project.
        /// </summary>
        public LorsaNorFormTests()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // The configuration is read only once per process, while SystemConfig is still null,
            // and after the working directory points at the test binaries.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            WorkingProfile = ProfileManager.New();
            WorkingProject = ProjectManager.New(WorkingProfile);
            WorkingProject.ProjectAuthor = "original";
        }

        private static void Click(Form TheForm, string ButtonName)
        {
            // Finds the ToolStripButton held in the named designer field and raises its Click as a
            // user press would.
            UI.Field<ToolStripButton>(TheForm, ButtonName).PerformClick();
        }

        private static void PumpUntil(Func<bool> Done)
        {
            // A false result from UI.WaitFor, meaning Done never held, fails the test with the
            // message "timed out".
            Assert.True(UI.WaitFor(Done), "timed out");
        }

        [Fact]
        public void SaveHandsTheEditedCopyToTheOpener()
        {
            using (var Form = new ImagesReviewForm(WorkingProfile, WorkingProject))
            {
                GUIEvents.NewProjectProfileEventArgs HandedBack = null;
                Form.NewProjectProfile += (s, e) => HandedBack = e;
                Form.Show();

                // The form works on a different Project object, but that object shares the
                // opener's ProjectData and profile, so only project-level settings are copied.
                Assert.NotSame(WorkingProject, Form.FormProject);
                Assert.Same(WorkingProject.ProjectData, Form.FormProject.ProjectData);
                Assert.Same(WorkingProfile, Form.FormProfile);
                Form.FormProject.ProjectAuthor = "edited";

                // toolStripButton2 acts as Save here.
                Click(Form, "toolStripButton2");

                Assert.NotNull(HandedBack);
                Assert.Equal("edited", HandedBack.NewProject.ProjectAuthor);
                // The opener's project still has the old author, so Save handed over the copy and
                // did not write into the original.
                Assert.Equal("original", WorkingProject.ProjectAuthor);
                Assert.Equal(DialogResult.OK, Form.DialogResult);
                Assert.True(Form.FormContentSaved);
            }
        }

        [Fact]
        public void CancelHandsNothingBackAndRevertStartsAgainFromTheOpenersProject()
        {
            using (var Form = new ImagesReviewForm(WorkingProfile, WorkingProject))
            {
                bool HandedBack = false;
                Form.NewProjectProfile += (s, e) => HandedBack = true;
                Form.Show();

                Project FirstCopy = Form.FormProject;
                FirstCopy.ProjectAuthor = "edited";
                // toolStripButton3 acts as Revert: it replaces FormProject with a new copy of the
                // opener's project, so the edit to the first copy is gone.
                Click(Form, "toolStripButton3");
                Assert.NotSame(FirstCopy, Form.FormProject);
                Assert.NotSame(WorkingProject, Form.FormProject);
                Assert.Equal("original", Form.FormProject.ProjectAuthor);

                // toolStripButton1 acts as Cancel; the handler must not run, and nothing is marked
                // saved.
                Click(Form, "toolStripButton1");
                Assert.False(HandedBack);
                Assert.Equal(DialogResult.Cancel, Form.DialogResult);
                Assert.False(Form.FormContentSaved);
            }
        }

        [Fact]
        public void GenericAsyncRunsTheWorkInTheBackgroundAndReportsBackOnTheFormsThread()
        {
            using (var Form = new ImagesReviewForm(WorkingProfile, WorkingProject))
            {
                Form.Show();
                int FormThread = Thread.CurrentThread.ManagedThreadId;
                // WorkThread starts equal to the form's thread, so the NotEqual check fails if the
                // work never ran; a value of -1 means completion has not happened yet.
                int WorkThread = FormThread, CompletedThread = -1;
                bool CoveredWhileWorking = false;

                Form.GenericAsync("testing", () =>
                {
                    WorkThread = Thread.CurrentThread.ManagedThreadId;
                    // Invoke runs the check on the form's thread while the work is still blocked
                    // inside the call, so it sees the progress cover during the work.
                    Form.Invoke(new Action(() => CoveredWhileWorking = Form.Controls.OfType<ProgressIndicator>().Any()));
                }, () => CompletedThread = Thread.CurrentThread.ManagedThreadId);

                PumpUntil(() => CompletedThread != -1);
                Assert.NotEqual(FormThread, WorkThread);
                Assert.Equal(FormThread, CompletedThread);
                Assert.True(CoveredWhileWorking);
                // The cover is removed again once the completion callback has run.
                Assert.Empty(Form.Controls.OfType<ProgressIndicator>());
                Form.Close();
            }
        }

        [Fact]
        public void AnActivityCoverLiesAboveTheControlItCovers()
        {
            using (var Form = new ImagesReviewForm(WorkingProfile, WorkingProject))
            {
                Form.Show();
                Control Covered = Form.Controls[0];
                var Cover = new ActivityCover();
                Cover.Cover(Covered, "testing");

                Assert.Same(Form, Cover.Parent);
                // In WinForms a lower child index is higher in the z-order, so the cover is drawn
                // above the control.
                Assert.True(Form.Controls.GetChildIndex(Cover) < Form.Controls.GetChildIndex(Covered));
                Cover.UnCover();
                Form.Close();
            }
        }

        [Fact]
        public void TheAbortButtonStopsTheWorkAndTheFormStaysOpenUntilItHasStopped()
        {
            using (var Form = new ImagesReviewForm(WorkingProfile, WorkingProject))
            {
                Form.Show();
                bool Started = false, AbortActionRan = false, Completed = false, SawAbort = false;

                Form.GenericAsync("testing", () =>
                {
                    Started = true;
                    // The work polls the shared abort flag every 10 ms and only returns once the
                    // flag is set.
                    while (!TaskControl.Abort)
                        Thread.Sleep(10);
                    SawAbort = true;
                }, () => Completed = true, () => AbortActionRan = true);

                // Waiting until the work has started means the Close below happens while it runs.
                PumpUntil(() => Started);
                Form.Close();
                // Close during running work is refused, so the form stays visible.
                Assert.True(Form.Visible);

                // Single also checks that exactly one progress cover is present.
                ProgressIndicator Cover = Form.Controls.OfType<ProgressIndicator>().Single();
                var AbortButton = UI.Field<Button>(Cover, "button1");
                AbortButton.PerformClick();

                PumpUntil(() => Completed);
                Assert.True(SawAbort);
                Assert.True(AbortActionRan);
                // The flag stays set after the work ends, so it is cleared here; otherwise any
                // later polling of it would stop at once.
                Assert.True(TaskControl.Abort);
                TaskControl.Abort = false;
                Form.Close();
                // With the work finished, the same Close now hides the form.
                Assert.False(Form.Visible);
            }
        }
    }
}
