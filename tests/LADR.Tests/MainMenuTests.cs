/*
 * Exercises the main window through its menus, recent-file lists and the Interferences button, in
 * xUnit tests. Each test shows a new LADRMainForm, clicks menu items looked up by field name, and
 * answers modal dialogs with a ModalDialog. That ModalDialog has to be created before the click
 * that opens its dialog, because the click blocks until the dialog closes; Verify comes
 * afterwards. Background work is awaited by pumping messages until the progress cover is gone. The
 * tests share the process's current folder, the static system configuration and the ProjectManager
 * and ProfileManager working file names.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.Processing;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Controls;
using LorsaNor.Help;
using Xunit;
using static LADR.Tests.DialogTests;

namespace LADR.Tests
{
    /// <summary>
    /// The main window's menus and the Interferences step. The file dialogs are passed by: the
    /// handler their OK leads to is called with the file name.
    /// </summary>
    public class MainMenuTests : IDisposable
    {
        /// <summary>
        /// A GUID makes a new folder for each test instance, so saved files never meet those of
        /// another run; Dispose removes the folder.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "ladr_menus_" + Guid.NewGuid().ToString("N"));

        public MainMenuTests()
        {
            Directory.CreateDirectory(Dir);
            // Library data files and the relative "data" import path are resolved from the test
            // binaries' folder. The configuration is static, so it is read only once per process.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        private static void Choose(LADRMainForm Main, string Item)
        {
            // The item is read from the form's designer field, and PerformClick raises its Click
            // handlers the way a user's choice would.
            UI.Field<ToolStripMenuItem>(Main, Item).PerformClick();
        }

        /// <summary>
        /// Opens a recent-files menu and chooses the file in it.
        /// </summary>
        private static void ChooseRecent(LADRMainForm Main, string Menu, string Filename)
        {
            ToolStripMenuItem Recent = UI.Field<ToolStripMenuItem>(Main, Menu);
            // The opening handler is invoked first so the drop-down items are built before they
            // are searched. Single throws unless exactly one item's text equals the full file
            // name.
            UI.Call(Main, Menu + "_DropDownOpening", Recent, EventArgs.Empty);
            Recent.DropDownItems.Cast<ToolStripItem>().Single(I => I.Text == Filename).PerformClick();
        }

        [Fact]
        public void ProfileAndProjectSavedFromTheMenusOpenAgainFromTheRecentLists()
        {
            string ProfileFile = Path.Combine(Dir, "glass.pfl");
            string ProjectFile = Path.Combine(Dir, "run.la");
            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                Main.FormProfile.NewSRM();
                Main.FormProject.NewSRM().UniqueName = "In the project";
                // Calling the save methods directly skips the file dialogs and saves straight to
                // the given names.
                UI.Call(Main, "SaveProfileAs", ProfileFile);
                UI.Call(Main, "SaveProjectAs", ProjectFile);
                // The project is saved in the background, under a progress cover.
                Assert.True(UI.WaitFor(() => ProjectManager.CurrentWorkingFilename == ProjectFile && !Main.Controls.OfType<ProgressIndicator>().Any()));

                // Starting a new profile and project empties both lists and clears the working
                // project name. Anything seen later must therefore come from the files.
                Choose(Main, "newProfileToolStripMenuItem");
                Choose(Main, "newProjectToolStripMenuItem");
                Assert.Empty(Main.FormProfile.StandardReferenceMaterials.StandardReferenceMaterials);
                Assert.Empty(Main.FormProject.StandardReferenceMaterials.StandardReferenceMaterials);
                Assert.Null(ProjectManager.CurrentWorkingFilename);

                ChooseRecent(Main, "openRecentProfileToolStripMenuItem", ProfileFile);
                // The project is read in the background and then becomes the working project.
                Project Fresh = Main.FormProject;
                ChooseRecent(Main, "openRecentProjectToolStripMenuItem", ProjectFile);
                Assert.True(UI.WaitFor(() => Main.FormProject != Fresh));
                Assert.Equal(ProjectFile, ProjectManager.CurrentWorkingFilename);

                Assert.Equal(new[] { "New RM" }, Main.FormProfile.StandardReferenceMaterials.GetUniqueNameList());
                Assert.Equal(new[] { "In the project" }, Main.FormProject.StandardReferenceMaterials.GetUniqueNameList());
                Assert.Equal(ProfileFile, ProfileManager.CurrentWorkingFilename);
                // The reopened project must point at the very profile instance that was reopened,
                // not at a copy.
                Assert.Same(Main.FormProfile, Main.FormProject.CurrentWorkingProfile);
                Main.Close();
            }
        }

        [Fact]
        public void ProjectOptionEditedFromTheToolsMenuReachesTheWorkingProject()
        {
            const string Name = "LaserTimes.001.UseFixedRiseTime";
            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                // The current value is read first so the test flips the option whatever its
                // default is.
                bool Before = Main.FormProject.Options.GetOption(Name).BooleanValue;
                var Options = new ModalDialog<OptionsForm>(O =>
                {
                    ObjectListView Table = UI.Find<ObjectListView>(O, "olvOptionsTable");
                    OLVListItem Row = Table.Items.Cast<OLVListItem>().Single(I => ((ModularOption)I.RowObject).Name == Name);
                    int Value = Table.Columns.Cast<ColumnHeader>().First(C => C.Text == "Value").Index;
                    System.Drawing.Rectangle Cell = Row.SubItems[Value].Bounds;
                    // A left double-click at the centre of the Value cell opens its editor. That
                    // editor must be the only ComboBox within the table, or Single throws.
                    Raise(Table, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, Cell.Left + Cell.Width / 2, Cell.Top + Cell.Height / 2, 0));
                    AllControls(Table).OfType<ComboBox>().Single().Text = Before ? "False" : "True";
                    // The save button commits the edit; the assertion after Verify shows whether
                    // the value reached the working project.
                    UI.Field<ToolStripItem>(O, "tsbSave").PerformClick();
                });
                Choose(Main, "optionsToolStripMenuItem");
                Options.Verify();

                Assert.Equal(!Before, Main.FormProject.Options.GetOption(Name).BooleanValue);
                Main.Close();
            }
        }

        [Fact]
        public void RegistrationFromTheHelpMenuShowsTheMachineUnregistered()
        {
            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                string[] Shown = null;
                var Registration = new ModalDialog<RegistrationForm>(R =>
                {
                    // The texts are collected inside the action, because the dialog is closed by
                    // the time the action returns.
                    Shown = AllControls(R).Select(C => C.Text).ToArray();
                    R.Close();
                });
                Choose(Main, "registrationToolStripMenuItem");
                Registration.Verify();

                Assert.Contains("Not registered", Shown);
                Assert.Contains(Crypt.GetMachineKey(), Shown);
                Main.Close();
            }
        }

        [Fact]
        public void SmallCachingUnitTestFromTheDevelopmentMenuRunsToItsLastTiming()
        {
            Exception Failure = null;
            // Application.ThreadException is static, so the handler is removed before the asserts
            // to keep other tests unaffected. Exceptions raised on the UI thread are stored here
            // instead of ending the run.
            System.Threading.ThreadExceptionEventHandler Report = (S, E) => Failure = E.Exception;
            Application.ThreadException += Report;
            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                Choose(Main, "smallToolStripMenuItem");
                UI.WaitForWork(Main);
                Application.ThreadException -= Report;

                Assert.Null(Failure);
                // The run counts as complete when the log holds the entry from the last
                // cache-hitting phase.
                Assert.Contains(LADRlibSystem.SystemLog.GetLog(), I => I.HelpfulMessage.StartsWith("Test4 - Phase2 - Cache Hitting: "));
                Main.Close();
            }
        }

        [Fact]
        public void OverlapOperationWithNoOperatorLeavesTheDataAsItWas()
        {
            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                // The file is imported into a separate project tied to the main profile. Its
                // original data files are then added to the main project, which builds timing
                // templates and loads the data itself.
                Project Pen = new Project { CurrentWorkingProfile = Main.FormProfile };
                Assert.True(Pen.ImportDataFiles(new[] { Path.Combine("data", "import", "agilent_masshunter.csv") }, DataFileFormats.Agilent_MassHunter_v1, out int Bad, out string Error), Error);
                Main.FormProject.AddDataFiles(Pen.OriginalDataFiles);
                Assert.True(Main.FormProject.AutomaticTimingTemplates(out Error), Error);
                Assert.True(Main.FormProject.LoadData(out Error), Error);
                DataList Target = Main.FormProject.ProjectData.GetMassDataList(Main.FormProject.ProjectData.ListOfMasses[0]);
                // The counts of the first mass are copied now so they can be compared once the
                // window has closed.
                double[] Counts = Target.MassData.Select(D => D.Counts.Number).ToArray();

                var Window = new ModalDialog<Form>(F =>
                {
                    UI.Find<ComboBox>(F, "cbOperator").SelectedIndex = 0;
                    F.Close();
                }, F => F.Text.StartsWith("Overlap Operations"));
                Choose(Main, "overlapOperationsToolStripMenuItem1");
                Window.Verify();

                Assert.Equal(Counts, Target.MassData.Select(D => D.Counts.Number));
                Main.Close();
            }
        }

        [Fact]
        public void InterferencesStepListsTheIsobarsAndOxidesOfEveryMass()
        {
            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                StrippingEntry[] Rows = null;
                var Estimates = new ModalDialog<InterferenceEstimates>(F =>
                {
                    Rows = UI.Find<ObjectListView>(F, "olvInterferences").Objects.Cast<StrippingEntry>().ToArray();
                    F.Close();
                });
                // The button's handler is called directly with a null sender, as the step's click
                // would.
                UI.Call(Main, "btnInterferences_Click", null, EventArgs.Empty);
                Estimates.Verify();

                // There is one row per mass number from 1 to 256, so Rows[k] is mass k + 1. For
                // example, Rows[39] is mass 40 and Rows[55] is mass 56.
                Assert.Equal(Enumerable.Range(1, 256), Rows.Select(R => R.A));
                string Isobars = Rows[39].AspectIsobaric;
                foreach (ElementSymbol E in new[] { ElementSymbol.Ar, ElementSymbol.K, ElementSymbol.Ca })
                    Assert.Contains(new Isotope(E, 40).ToPrettyString(), Isobars);
                // 40Ca16O lies on 56Fe.
                Assert.Contains(new Isotope(ElementSymbol.Ca, 40).ToPrettyString() + new Isotope(ElementSymbol.O, 16).ToPrettyString(), Rows[55].AspectPolyAtomic);
                Main.Close();
            }
        }
    }
}
