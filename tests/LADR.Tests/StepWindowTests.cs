/*
 * Drives the main window's first steps through their button handlers: each test loads the two
 * runs, opens a step's form from its button, works the form's own handlers and then checks what
 * the save left in the main window's project. The constructor sets the working directory and
 * configuration, then shows a new main form, which Dispose closes. LoadRuns fills the main project
 * without the loader form by importing into a separate project, copying the data files across,
 * then setting timing templates, loading data and populating the log book, in that order. Open
 * sets up the expected modal form before calling the button's handler, then verifies it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.DataIO;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LorsaNor;
using LorsaNor.AnalysisLog;
using LorsaNor.FileLoading;
using LorsaNor.Helpers;
using LorsaNor.LogBook;
using LorsaNor.Processing;
using LorsaNor.RMs;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The first steps of the main window, each opened from its button and saved back: data
    /// files, log book, time periods and analysis log, on two runs with a gas blank from 0 to 10
    /// s and ablation from 10 to 20 s.
    /// </summary>
    public class StepWindowTests : IDisposable
    {
        /// <summary>
        /// Built by the constructor for each test, since xUnit makes a new class instance for every
        /// Fact, so no two tests share a window or its project.
        /// </summary>
        private readonly LADRMainForm Main;
        private static readonly string[] Runs = { Path.Combine("data", "steps", "std.csv"), Path.Combine("data", "steps", "unk.csv") };
        private static readonly string LogBookFile = Path.Combine("data", "steps", "universal_logbook.csv");

        public StepWindowTests()
        {
            // Runs and LogBookFile are relative paths, so the current directory is pointed at the
            // build output before anything reads them.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The configuration is static and is read only once in the process; later tests reuse
            // it.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Main = new LADRMainForm();
            Main.Show();
            // Lets the shown form handle its pending window messages before a test calls into it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
        }

        /// <summary>
        /// The runs (or the files given) in the main window's project as the loader carries them
        /// in, with the log book made from the data files.
        /// </summary>
        private Project LoadRuns(params string[] Files)
        {
            Project P = Main.FormProject;
            // Imports go into a separate project that carries the main form's profile, and only
            // its original data files are then handed to the main project.
            Project HoldingPen = new Project { CurrentWorkingProfile = Main.FormProfile };
            // With no files given, the two default runs are used; the import's error text becomes
            // the assertion message, so a failed import stops the test here.
            Assert.True(HoldingPen.ImportDataFiles(Files.Length == 0 ? Runs : Files, DataFileFormats.Agilent_MassHunter_v1, out int Bad, out string Error), Error);
            P.AddDataFiles(HoldingPen.OriginalDataFiles);
            // The timing templates are set before LoadData reads the files, and each step asserts
            // its own success with its error text.
            Assert.True(P.AutomaticTimingTemplates(out Error), Error);
            Assert.True(P.LoadData(out Error), Error);
            // The log book is built from the data files alone, with no log book file, so every
            // entry starts as an Unknown sample.
            P.LogBookAutoPopulation();
            return P;
        }

        private void Open<T>(string Button, Action<T> Act) where T : Form
        {
            // The expectation must exist before the click, because the button's handler is what
            // shows the form that Act then works.
            ModalDialog<T> Dialog = new ModalDialog<T>(Act);
            // The click handler is called by name with a null sender and empty arguments, as a
            // button click would call it.
            UI.Call(Main, Button, null, EventArgs.Empty);
            Dialog.Verify();
        }

        private bool StepEnabled(string Step)
        {
            // Step names one of the main form's direct controls, such as gbLogbook or
            // gbTimePeriods.
            return Main.Controls[Step].Enabled;
        }

        [Fact]
        public void DataFilesLoadIntoTheProjectWithTheirLogBook()
        {
            // The user's profile knows the reference material the log book names.
            Main.FormProfile.NewSRM();

            Open<FileLoaderForm>("btnLoadData_Click", F =>
            {
                // What the file dialog's OK hands on, in the format shown.
                UI.Call(F, "ProcessListOfFilesAsync", (object)Runs.ToArray());
                // The list of files is processed asynchronously, so the test waits until both runs
                // reach the form's project.
                Assert.True(UI.WaitFor(() => F.FormProject.OriginalDataFiles.Count == 2));
                // The estimated dwell times are looked at in the template editor before loading.
                UI.Field<ObjectListView>(F, "olvTimingTemplates").SelectedIndex = 0;
                // The editor's handler saves, so the opened template editor closes again without
                // changes.
                ModalDialog<TTeditform> Editor = new ModalDialog<TTeditform>(E => UI.Handle(E, "tsbSave_Click"));
                // Opens the template editor for the template selected just above, at index 0.
                UI.Handle(F, "toolStripMenuItem1_Click");
                Editor.Verify();
                // The log book file the "Choose LogBook File" dialog hands on, in the type the
                // button shows.
                Assert.Equal(LogBookFormatType.Universal, F.FormProject.ExpectedLogBookType);
                Assert.True(F.FormProject.SetLogBookSourceFile(F.FormProject.ExpectedLogBookType, LogBookFile, F.FormProfile, out string Error, false), Error);
                // Loads the data and saves it back into the main window's project, closing the
                // form.
                UI.Handle(F, "LoadDataAndSave_Click");
            });

            Project P = Main.FormProject;
            // The masses of both runs, Na then Ca, each with 100 readings.
            Assert.Equal(new[] { "23Na", "43Ca" }, P.ProjectData.Masses.Select(m => m.Element.ToString()).ToArray());
            Assert.All(P.ProjectData.Masses, m => Assert.Equal(100, m.MassData.Count));
            // The log book file names the first sample "New RM", matching the reference material
            // made by NewSRM at the start, which makes it a calibration standard.
            Assert.Equal(new[] { "New RM", "Grain 1" }, P.LogBookLedger.Log.Select(e => e.SampleName).ToArray());
            Assert.Equal(SampleType.CalibrationStandard, P.LogBookLedger.Log[0].MasterLogBookEntryType);
            Assert.Equal("New RM", Assert.Single(P.StandardReferenceMaterials.StandardReferenceMaterials).UniqueName);
            Assert.True(StepEnabled("gbLogbook"));
            Assert.True(StepEnabled("gbTimePeriods"));
        }

        [Fact]
        public void DataTableShowsEachMassUnderItsOwnHeaderWhenTheFileListsThemOutOfOrder()
        {
            // Sr88 before Na23 in the file: Sr reads 5, 6, 7 and Na 400, 410, 420.
            LoadRuns(Path.Combine("data", "steps", "sr_before_na.csv"));

            Open<DataTableForm>("btnDataViewTable_Click", F =>
            {
                ObjectListView Table = UI.Field<ObjectListView>(F, "olvDataTable");
                // The column is found by its header text, not its position, so a header set over
                // the wrong mass's readings would show Sr's 5 here instead of 400.
                OLVColumn Sodium = Table.AllColumns.Single(c => c.Text == "23Na");
                Assert.Equal("400", Sodium.GetStringValue(Table.GetModelObject(0)));
                F.Close();
            });
        }

        [Fact]
        public void LogBookTakesAReferenceMaterialAddedInItsManagerAndALogBookFile()
        {
            Project Loaded = LoadRuns();
            Assert.All(Loaded.LogBookLedger.Log, e => Assert.Equal(SampleType.Unknown, e.MasterLogBookEntryType));

            Open<LogBookForm>("btnLogBook_Click", F =>
            {
                LogBookPanel Panel = UI.Field<LogBookPanel>(F, "logBookPanel1");
                ModalDialog<RMmanager> Manager = new ModalDialog<RMmanager>(R =>
                {
                    UI.Handle(R, "tsbAddSRM_Profile_Click");
                    ObjectListView ProfileRMs = UI.Field<ObjectListView>(R, "olvProfileSRMs");
                    // Selects every reference material in the profile list, so the one just added
                    // is copied whatever its place in the list.
                    ProfileRMs.SelectedObjects = ProfileRMs.Objects.Cast<object>().ToList();
                    UI.Handle(R, "btnCopySRMtoProject_Click");
                    UI.Handle(R, "toolStripButton2_Click");
                });
                UI.Handle(Panel, "manageSRMsToolStripMenuItem_Click");
                Manager.Verify();

                // What the "Choose New / Replace" dialog's OK does with the file.
                Project P = F.FormProject;
                Assert.True(P.SetLogBookSourceFile(P.ExpectedLogBookType, LogBookFile, F.FormProfile, out string Error, false), Error);
                // The file set just above is read into the ledger, so the entries take the
                // reference material now in the project.
                Assert.True(P.ReloadAlreadyLoadedLogBookFile(F.FormProfile, out Error), Error);
                // Tells the panel its entries changed before the form's save is clicked.
                Panel.OnWasEdited();
                UI.Handle(F, "ClickButtonSave");
            });

            // The first entry has become the calibration standard, named after the reference
            // material copied into the project.
            LogBookEntry Standard = Main.FormProject.LogBookLedger.Log[0];
            Assert.Equal(SampleType.CalibrationStandard, Standard.MasterLogBookEntryType);
            Assert.Equal("New RM", Standard.SRMName);
            Assert.Equal("Grain 1", Main.FormProject.LogBookLedger.Log[1].SampleName);
            Assert.True(StepEnabled("gbTimePeriods"));
            Assert.True(StepEnabled("gbAnalysisLog"));
        }

        [Fact]
        public void TimePeriodsFindTheLaserTimesThenTheGasBlanksAndAnalyses()
        {
            LoadRuns();

            Open<TimePeriodsForm>("btnTimePeriods_Click", F =>
            {
                LaserTimesPanel LaserTimes = UI.Field<LaserTimesPanel>(F, "laserTimesPanel1");
                ObjectListView Problems = UI.Field<ObjectListView>(LaserTimes, "olvLaserTimes_ProblemList");
                // No laser time is set yet: both samples are listed as missing one.
                Assert.Equal(2, Problems.GetItemCount());

                // Finds the laser times as background work, which the next line waits for.
                UI.Handle(LaserTimes, "tsbAutoLaserTimes_Click");
                UI.WaitForWork(F);
                Assert.Equal(0, Problems.GetItemCount());
                // The laser times leave the time periods to their own step.
                Assert.Empty(F.FormProject.Backgrounds.WorkingTimeSpans);

                // Builds the gas blanks and analyses from the laser times just found.
                UI.Handle(UI.Field<AutoTimePeriodsPanel>(F, "autoTimePeriodsPanel1"), "toolStripButton3_Click");
                UI.WaitForWork(F);
                UI.Handle(F, "ClickButtonSave");
            });

            Project P = Main.FormProject;
            double Start = P.LogBookLedger.Log[0].SampleSpan.StartTime;
            // Ablation starts 10 s into each run, so the first aerosol arrival lies within half a
            // second of Start + 10.
            Assert.InRange(P.LaserTimes.AerosolArrivalTimes[0] - Start, 9.5, 10.5);
            Assert.Equal(2, P.Backgrounds.WorkingTimeSpans.Count);
            // The first gas blank ends no later than the first aerosol arrival.
            Assert.True(P.Backgrounds.WorkingTimeSpans[0].EndTime <= P.LaserTimes.AerosolArrivalTimes[0]);
            Assert.Equal(2, P.AnalysisLog.AnalysisList.Count);
            // Integration starts only once the signal is stable.
            Assert.True(P.AnalysisLog.AnalysisList[0].IntegrationPeriods[0].StartTime >= P.LaserTimes.StableSignalTimes[0]);
        }

        [Fact]
        public void AnalysisLogCopiesAPickedPeriodToEverySampleAndTakesInternalStandards()
        {
            Project Loaded = LoadRuns();
            Loaded.NewQS(Main.FormProfile);

            Open<AnalysisLogForm>("btnAnalysisLog_Click", F =>
            {
                AnalysisLogPanel Panel = UI.Field<AnalysisLogPanel>(F, "analysisLogPanel1");
                Project P = F.FormProject;
                // A period picked on the chart within the first sample, 12 to 18 s.
                double Start = P.LogBookLedger.Log[0].SampleSpan.StartTime;
                // Built as the chart raises it when a period is added, then handed to the panel's
                // chart handler.
                GUIEvents.HighlightTimeperiodChangedEventArgs Picked = new GUIEvents.HighlightTimeperiodChangedEventArgs(null, GUIEvents.TimeperiodAction.Adding);
                Picked.NewTimeperiodValue = new TimePeriod(Start + 12, Start + 18);
                UI.Call(Panel, "simpleDataChart_HighlightTimeperiodChanged", null, Picked);
                // Copies the picked period to the other sample, giving one analysis for each of
                // the two samples.
                UI.Handle(Panel, "copyToAllSamplesToolStripMenuItem_Click");
                Assert.Equal(2, P.AnalysisLog.AnalysisList.Count);

                ModalDialog<InternalStandardsForm> Standards = new ModalDialog<InternalStandardsForm>(D =>
                {
                    InternalStandardPanel Values = UI.Field<InternalStandardPanel>(D, "internalStandardPanel1");
                    ObjectListViewWithTracker Table = UI.Field<ObjectListViewWithTracker>(Values, "olvAnalysisLog");
                    Isotope Internal = D.FormProject.GetAllAnalysisLogInternalStandards()[0];
                    // The column whose header text matches the first internal standard's isotope.
                    int Column = Table.Columns.Cast<ColumnHeader>().ToList().FindIndex(c => c.Text == Internal.ToString());
                    // The unknown's value, pasted into its cell.
                    Table.Selection.Start(Column, 1);
                    Table.Paste("2.5");
                    UI.Handle(D, "tsbSave_Click");
                });
                UI.Handle(Panel, "toolStripButton1_Click");
                Standards.Verify();
                UI.Handle(F, "ClickButtonSave");
            });

            Project Saved = Main.FormProject;
            Assert.Equal(2, Saved.AnalysisLog.AnalysisList.Count);
            foreach (var Entry in Saved.AnalysisLog.AnalysisList)
            {
                // Each period is measured from the start of the sample that holds it, so 12 and 18
                // hold in both runs though their absolute times differ; the comparison is to six
                // decimals.
                double SampleStart = Saved.LogBookLedger.GetContainingSample(Entry.IntegrationPeriods).SampleSpan.StartTime;
                Assert.Equal(12, Entry.IntegrationPeriods[0].StartTime - SampleStart, 6);
                Assert.Equal(18, Entry.IntegrationPeriods[0].EndTime - SampleStart, 6);
            }
            // The element of the same internal standard whose cell was pasted above.
            ElementSymbol Internal = Saved.GetAllAnalysisLogInternalStandards()[0].Symbol;
            Assert.Equal(2.5, Saved.AnalysisLog.AnalysisList[1].GetInternalStandardComposition(Internal).WeightPercent.Number);
        }
    }
}
