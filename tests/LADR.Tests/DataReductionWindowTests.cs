/*
 * These are UI tests that run the second half of the data reduction through the main window and
 * its dialogs. OpenProject builds the same two-analysis project for every test, and each test then
 * clicks menu items or buttons, by name, through reflection helpers. Dialogs are driven by a
 * ModalDialog set up before the click that opens them and checked with Verify afterwards. Message
 * boxes and save dialogs are answered by polling timers, and WaitForTask holds a test until
 * background work has finished. Each test checks project state or control contents against the
 * counts of the test data and closes its window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.SRM;
using LorsaNor;
using LorsaNor.AnalysisLog;
using LorsaNor.Backgrounds;
using LorsaNor.Calibrations;
using LorsaNor.Helpers;
using LorsaNor.Results;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The second half of the data reduction, run from the main window's steps on a loaded project:
    /// tests/data/reduction holds a standard (STD) and an unknown (UNK), Agilent MassHunter files with
    /// Na23, Ca43 and Sr88 in sweeps of 0.5 s, gas blank up to 10 s, the ablation from 10 to 22 s and
    /// gas blank again to 30 s. The standard's net counts per sweep are Na 80000, Ca 2000 and Sr 6000,
    /// the unknown's Na 40000, Ca 4000 and Sr 1500, each with counting noise.
    /// </summary>
    public class DataReductionWindowTests
    {
        /// <summary>
        /// The strontium mass that most tests inspect.
        /// </summary>
        private static readonly Isotope Sr88 = new Isotope(ElementSymbol.Sr, 88);

        public DataReductionWindowTests()
        {
            // Relative paths such as data/reduction are taken from the test output folder. The
            // configuration is read only once per process.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        /// <summary>
        /// The main window on the loaded files: STD a calibration standard of RM1 (Na 10 wt%, Ca
        /// 8 wt%, Sr 500 ppm), UNK an unknown with Ca 16 wt%, one setup quantifying every mass against
        /// Ca43 with RM1, automatic time periods (Tools menu); gas blank models and calibrations as asked.
        /// </summary>
        private static LADRMainForm OpenProject(bool GasBlanks, bool Calibrations)
        {
            // The window is shown and its messages pumped before the project is used.
            LADRMainForm Main = new LADRMainForm();
            Main.Show();
            Application.DoEvents();
            Project P = Main.FormProject;
            // The files are imported through a separate project that carries the main window's
            // profile, so the profile's loading options apply. They are then handed to the main
            // project.
            Project Pen = new Project { CurrentWorkingProfile = Main.FormProfile };
            string[] Files = { Path.Combine("data", "reduction", "STD.csv"), Path.Combine("data", "reduction", "UNK.csv") };
            // Any import error text becomes the assertion message.
            Assert.True(Pen.ImportDataFiles(Files, DataFileFormats.Agilent_MassHunter_v1, out int NumBad, out string Error), Error);
            P.AddDataFiles(Pen.OriginalDataFiles);
            // Timing templates have to be assigned before LoadData, which fails for an entry
            // without one.
            Assert.True(P.AutomaticTimingTemplates(out Error), Error);
            Assert.True(P.LoadData(out Error), Error);
            // Log book population is what creates the rows named STD and UNK that are looked up
            // below.
            P.LogBookAutoPopulation();

            SRM RM = new SRM { UniqueName = "RM1" };
            // The values are in ppm: 100000 is 10 wt%, 80000 is 8 wt% and 500 is 500 ppm.
            RM.Compositions.Add(new Composition(ElementSymbol.Na, 100000, 0));
            RM.Compositions.Add(new Composition(ElementSymbol.Ca, 80000, 0));
            RM.Compositions.Add(new Composition(ElementSymbol.Sr, 500, 0));
            P.StandardReferenceMaterials.LazyAdd(RM);
            LogBookEntry Std = P.LogBookLedger.Log.Single(E => E.SampleName == "STD");
            Std.SetType(SampleType.CalibrationStandard);
            Std.SRMName = "RM1";
            LogBookEntry Unk = P.LogBookLedger.Log.Single(E => E.SampleName == "UNK");
            Unk.SetType(SampleType.Unknown);
            Unk.Compositions.Add(new Composition(ElementSymbol.Ca, 160000, 0));
            // The ledger caches are cleared after the rows are edited by hand.
            P.LogBookLedger.ClearCaches();

            // Every unit of the setup uses Ca43 as internal standard and RM1 as reference
            // material.
            QuantSetup QS = P.NewQS(Main.FormProfile);
            QS.QuantCalculationType = QuantCalcType.IS;
            foreach (QuantSetupUnit Unit in QS.QuantSetups)
            {
                Unit.InternalStandard = new Isotope(ElementSymbol.Ca, 43);
                Unit.StandardReferenceMaterials.Add("RM1");
            }
            // The time periods come from the menu handler; one analysis per sample, STD and UNK,
            // is expected.
            UI.Call(Main, "generateAutomaticTimeperiodsToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(2, P.AnalysisLog.AnalysisList.Count);
            if (GasBlanks)
                P.SetDefaultBackgrounds();
            if (Calibrations)
                Assert.True(P.CreateAutoCalibrations(null, out Error), Error);
            UI.Call(Main, "RefreshGUIElements");
            return Main;
        }

        /// <summary>
        /// Answers every message box (Mono's own message box form) with the given button while the
        /// returned timer runs.
        /// </summary>
        private static Timer AnswerMessageBoxes(string Button)
        {
            // The timer keeps answering every 100 ms until the caller disposes it, which the tests
            // do with using.
            Timer Poll = new Timer { Interval = 100 };
            Poll.Tick += delegate
            {
                // The boxes are copied to a list first, because clicking a button closes a form
                // and changes OpenForms.
                foreach (Form Box in Application.OpenForms.Cast<Form>().Where(F => F.Visible && F.GetType().Name.Contains("MessageBox")).ToList())
                {
                    // Button texts are compared without their & mnemonic marker. When no text
                    // matches, the first button is clicked.
                    var Buttons = DialogTests.AllControls(Box).OfType<Button>().ToList();
                    (Buttons.FirstOrDefault(B => B.Text.Replace("&", "") == Button) ?? Buttons.First()).PerformClick();
                }
            };
            Poll.Start();
            return Poll;
        }

        /// <summary>
        /// Answers the next file save dialog (Mono's own dialog form) with the given path.
        /// </summary>
        private static void SaveAs(string FileName)
        {
            // The timer disposes itself once a dialog is found, so it answers only one dialog.
            Timer Poll = new Timer { Interval = 50 };
            Poll.Tick += delegate
            {
                Form Dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(F => F.Visible && F.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm");
                if (Dialog == null) return;
                Poll.Dispose();
                var Controls = DialogTests.AllControls(Dialog).ToList();
                // The file name box is the editable drop-down combo box of exactly type ComboBox.
                Controls.OfType<ComboBox>().First(C => C.GetType() == typeof(ComboBox) && C.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
                Controls.OfType<Button>().First(B => B.Text == "Save").PerformClick();
            };
            Poll.Start();
        }

        /// <summary>
        /// Waits for the window's background tasks to end and then for the condition (read only then, as the task fills what it reads).
        /// </summary>
        private static void WaitForTask(LorsaNorForm Window, Func<bool> Condition)
        {
            // RunningTasks is a private counter read through reflection. The condition is
            // evaluated only once the counter is 0, because of the short-circuit &&.
            var RunningTasks = typeof(LorsaNorForm).GetField("RunningTasks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.True(UI.WaitFor(() => (int)RunningTasks.GetValue(Window) == 0 && Condition()));
        }

        private static void ClickItem(object Owner, string Name)
        {
            UI.Field<ToolStripItem>(Owner, Name).PerformClick();
        }

        private static double NetCountsPerSecond(Project P, Isotope Mass, TimePeriod Period)
        {
            // Example: a mean of 6005 counts per second over the period and a background of 5 at
            // its midpoint give 6000.
            return P.ProjectData.GetMassDataList(Mass, Period.StartTime, Period.EndTime).MassData.Average(D => D.GetCPSdbl()) - P.GetBackgroundValue(Mass, Period.MidPoint);
        }

        [Fact]
        public void GasBlanksWindowModelsTheBlankOfEveryMass()
        {
            // Every message box shown during this test is answered Yes.
            using (Timer Answers = AnswerMessageBoxes("Yes"))
            using (LADRMainForm Main = OpenProject(false, false))
            {
                var Window = new ModalDialog<BackgroundsForm>(F =>
                {
                    // Tab 2 holds the review panel whose first button builds the blank models.
                    UI.Find<TabControl>(F, "BF_tabControl1").SelectedIndex = 2;
                    ClickItem(UI.Field<BackgroundReviewPanel>(F, "backgroundReviewPanel1"), "toolStripButton1");
                    // The wait ends once background entries exist for all three masses: Na23, Ca43
                    // and Sr88.
                    WaitForTask(F, () => F.FormProject.Backgrounds.BackgroundList.Select(B => B.Mass).Distinct().Count() == 3);
                    ClickItem(F, "toolStripButton2");
                });
                UI.Call(Main, "btnBackgrounds_Click", null, EventArgs.Empty);
                Window.Verify();

                // The model follows the measured blank (5 counts a sweep for Sr).
                Project P = Main.FormProject;
                // The first working span is the gas blank before the first ablation.
                TimePeriod Blank = P.Backgrounds.WorkingTimeSpans[0];
                double Measured = P.ProjectData.GetMassDataList(Sr88, Blank.StartTime, Blank.EndTime).MassData.Average(D => D.GetCPSdbl());
                // The model at the span's midpoint must lie within 10% of the measured mean.
                Assert.InRange(P.GetBackgroundValue(Sr88, Blank.MidPoint), Measured * 0.9, Measured * 1.1);
                Assert.True(P.ValidateProject().BackgroundsOK);
                Main.Close();
            }
        }

        [Fact]
        public void CalibrationsWindowMakesTheCalibrationsAndCloses()
        {
            using (Timer Answers = AnswerMessageBoxes("Yes"))
            using (LADRMainForm Main = OpenProject(true, false))
            {
                // Saving closes the window; under Mono a close validates every box of every tab.
                var Window = new ModalDialog<CalibrationsForm>(F =>
                {
                    // Tab 4 holds the calibration review panel.
                    UI.Find<TabControl>(F, "CAL_tabControl1").SelectedIndex = 4;
                    ClickItem(UI.Field<CalibrationReviewPanel>(F, "calibrationReviewPanel1"), "toolStripButton1");
                    // One calibration per mass gives three.
                    WaitForTask(F, () => F.FormProject.Calibrations.CalibrationList.Count == 3);
                    // Sr's calibration on its own.
                    var Review = UI.Field<CalibrationReviewPanel>(F, "calibrationReviewPanel1");
                    ClickItem(Review, "tsbChartView_Mass");
                    UI.Field<MassList>(Review, "massList1").SelectMass(Sr88);
                    ClickItem(F, "toolStripButton2");
                });
                UI.Call(Main, "btnCalibrations_Click", null, EventArgs.Empty);
                Window.Verify();

                Assert.Equal(3, Main.FormProject.Calibrations.CalibrationList.Count);
                // The validation's problem text is shown if the project is not ready to compute.
                Assert.True(Main.FormProject.ValidateProject().ReadyToCompute, Main.FormProject.ValidateProject().ReadyToCompute_Problem);
                Main.Close();
            }
        }

        [Fact]
        public void CalibrationChartOfAMassDrawsWhenAWorkingSpanLiesInNoLogBookSample()
        {
            using (LADRMainForm Main = OpenProject(true, true))
            {
                // The standard's log book row truncated to its first 8 s after the calibrations
                // were made, so its calibration working span lies in no sample.
                Project P = Main.FormProject;
                LogBookEntry Std = P.LogBookLedger.Log.Single(E => E.SRMName == "RM1");
                // The row now ends 8 s after its start.
                Std.UpdateSampleSpan(new TimePeriod(Std.SampleSpan.StartTime, Std.SampleSpan.StartTime + 8));
                P.LogBookLedger.ClearCaches();
                // This precondition proves the chart is drawn in the case under test.
                Assert.Null(P.LogBookLedger.GetContainingSample(P.Calibrations.WorkingTimeSpans[0]));

                // The chart as the calibrations window's mass view sets it up.
                SimpleDataChart Chart = new SimpleDataChart { Size = new Size(600, 400) };
                Chart.InitControl(Main.FormProfile, P);
                Chart.SetChartFunction(ChartFunction.AssessCalibrations);
                Chart.SetCalibrationViewSingleRatioMultiCalibrations(P.QuantificationSetups.QuantSetups[0], new MassRatioResultKey(Sr88), null);
                // The test passes if drawing to the bitmap throws nothing.
                using (Bitmap Picture = new Bitmap(Chart.Width, Chart.Height))
                    Chart.DrawToBitmap(Picture, new Rectangle(0, 0, Chart.Width, Chart.Height));
                Main.Close();
            }
        }

        [Fact]
        public void ACalibrationIsDrawnOverItsPeriodInViewAfterOneLeftOfTheView()
        {
            using (LADRMainForm Main = OpenProject(true, true))
            {
                // The calibration of Sr88 made valid over the first second and the second half of
                // the project, viewed from 2 s on as the calibrations window's mass view shows it.
                Project P = Main.FormProject;
                SimpleDataChart Chart = new SimpleDataChart { Size = new Size(600, 400) };
                Chart.InitControl(Main.FormProfile, P);
                Chart.SetChartFunction(ChartFunction.AssessCalibrations);
                Chart.SetCalibrationViewSingleRatioMultiCalibrations(P.QuantificationSetups.QuantSetups[0], new MassRatioResultKey(Sr88), null);
                TimePeriod Whole = P.ProjectData.TimeSpan;
                // The calibration's validity is replaced with two periods: the first second, and
                // the second half of the project.
                UI.Field<List<LADRlib.Calibration.CalibrationObject>>(Chart, "CurrentCalibrations")[0].TimeValidity.SetTimePeriods(new List<TimePeriod> { new TimePeriod(Whole.StartTime, Whole.StartTime + 1), new TimePeriod(Whole.MidPoint, Whole.EndTime) });
                // The view starts 2 s in, so the first validity period lies wholly left of it.
                Chart.SetTimeRange(new TimePeriod(Whole.StartTime + 2, Whole.EndTime), true);

                // The calibration must still leave a trace with points over its second period.
                Assert.Contains(UI.Field<List<PlotElement>>(Chart, "PlotOverlay"), E => E is PlotTrace && ((PlotTrace)E).Points.Length > 0);
                Main.Close();
            }
        }

        [Fact]
        public void SavingCalibrationsWithNoCurvesAsksFirst()
        {
            using (LADRMainForm Main = OpenProject(true, false))
            {
                // With no curves made (an Error, not a Warning) Save shows the problem; No keeps the
                // window open and nothing is handed back.
                bool Saved = true;
                var Window = new ModalDialog<CalibrationsForm>(F =>
                {
                    // The answer No is registered for the box titled "Calibration Problem"; this
                    // test has no timer that answers Yes.
                    UI.AnswerMessage("Calibration Problem", DialogResult.No);
                    ClickItem(F, "toolStripButton2");
                    Saved = F.FormContentSaved;
                    // This button closes the window after the refused save.
                    ClickItem(F, "toolStripButton1");
                });
                UI.Call(Main, "btnCalibrations_Click", null, EventArgs.Empty);
                Window.Verify();

                Assert.False(Saved);
                Main.Close();
            }
        }

        [Fact]
        public void ComputedResultsFollowTheCountsAndTheReferenceMaterial()
        {
            using (LADRMainForm Main = OpenProject(true, true))
            {
                UI.Call(Main, "StartComputation", null, EventArgs.Empty);
                // The wait ends when the first results exist.
                WaitForTask(Main, () => Main.FormProject.QuantResults.CountResults() > 0);

                // Sr = Ca(UNK) * (Sr/Ca net)(UNK) / (Sr/Ca net)(STD) * Sr(RM) / Ca(RM), about
                // 160000 * 0.375 / 3 * 500 / 80000 = 125 ppm.
                Project P = Main.FormProject;
                AnalysisLogEntry Std = P.AnalysisLog.AnalysisList[0], Unk = P.AnalysisLog.AnalysisList[1];
                Isotope Ca43 = new Isotope(ElementSymbol.Ca, 43);
                Func<AnalysisLogEntry, double> SrToCa = A => NetCountsPerSecond(P, Sr88, A.IntegrationPeriods[0]) / NetCountsPerSecond(P, Ca43, A.IntegrationPeriods[0]);
                // Expected is taken from the measured net counts, so the counting noise is in both
                // sides of the comparison. The nominal counts give 160000 × (1500/4000) /
                // (6000/2000) × 500 / 80000 = 125.
                double Expected = 160000 * SrToCa(Unk) / SrToCa(Std) * 500 / 80000;
                QuantResultObject Sr = P.QuantResults.GetResult(Unk, P.QuantificationSetups.QuantSetups[0], new MassRatioResultKey(Sr88));
                Assert.False(Sr.ContainsError(), Sr.GetErrorMessage());
                // Concentration is multiplied by 10000 to turn wt% into ppm, with 0.5% tolerance.
                Assert.InRange(Sr.Concentration * 10000, Expected * 0.995, Expected * 1.005);
                // This keeps the noisy counts close to the nominal 125 ppm.
                Assert.InRange(Expected, 122, 128);

                // The results window lists the unknown's Sr in ppm, and saves it.
                var Window = new ModalDialog<ResultsForm>(F =>
                {
                    ListView Table = UI.Field<ListView>(UI.Field<ResultsPanel>(F, "resultsPanel1"), "olvResultsTable");
                    int Column = Table.Columns.Cast<ColumnHeader>().Single(C => C.Text == "88Sr").Index;
                    // The unknown's row is the one with a cell reading "UNK".
                    ListViewItem Row = Enumerable.Range(0, Table.Items.Count).Select(I => Table.Items[I]).Single(I => I.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(S => S.Text == "UNK"));
                    Assert.InRange(double.Parse(Row.SubItems[Column].Text), Expected * 0.995, Expected * 1.005);

                    // Saving the results writes the same value to the CSV file.
                    string Saved = Path.Combine(Path.GetTempPath(), "LADR.Tests.Results.csv");
                    // The old file is removed so that a save that does not happen cannot pass on a
                    // stale file.
                    File.Delete(Saved);
                    // SaveAs is armed before the click, because the save dialog blocks until it is
                    // answered.
                    SaveAs(Saved);
                    ClickItem(UI.Field<ResultsPanel>(F, "resultsPanel1"), "btnSaveResults");
                    // Each line has its outer quotes trimmed and is split at "," between quoted
                    // fields.
                    var Lines = File.ReadAllLines(Saved).Select(L => L.Trim('"').Split(new[] { "\",\"" }, StringSplitOptions.None)).ToList();
                    // The header row is the one whose first field is "LB#".
                    int SavedColumn = Array.IndexOf(Lines.First(L => L[0] == "LB#"), "88Sr");
                    // The saved text must equal the table cell exactly.
                    Assert.Equal(Row.SubItems[Column].Text, Lines.Single(L => L.Contains("UNK"))[SavedColumn]);
                    F.Close();
                });
                UI.Call(Main, "btnResults_Click", null, EventArgs.Empty);
                Window.Verify();
                Main.Close();
            }
        }

        [Fact]
        public void UncertaintyTypedForAnUnknownWithNoInternalStandardYetIsKeptAsItsUncertainty()
        {
            using (LADRMainForm Main = OpenProject(false, false))
            {
                // The unknown is left with no internal standard value before the uncertainty is
                // typed.
                Main.FormProject.AnalysisLog.AnalysisList[1].InternalStandardCompositions.Clear();
                using (InternalStandardsForm F = new InternalStandardsForm(Main.FormProfile, Main.FormProject))
                {
                    F.Show();
                    InternalStandardPanel Values = UI.Field<InternalStandardPanel>(F, "internalStandardPanel1");
                    // The uncertainty columns are shown so their ± column exists.
                    ClickItem(Values, "tsbToggleErrorColumns");
                    ObjectListViewWithTracker Table = UI.Field<ObjectListViewWithTracker>(Values, "olvAnalysisLog");
                    int Column = Table.Columns.Cast<ColumnHeader>().ToList().FindIndex(C => C.Text == new Isotope(ElementSymbol.Ca, 43).ToString() + "±");
                    // Row 1 is the unknown; row 0 is the standard.
                    Table.Selection.Start(Column, 1);
                    Table.Paste("0.5");

                    Value Typed = F.FormProject.AnalysisLog.AnalysisList[1].GetInternalStandardComposition(ElementSymbol.Ca).WeightPercent;
                    // The typed text sets only the uncertainty; the value stays 0. The uncertainty
                    // is compared to 6 decimals.
                    Assert.Equal(0, Typed.Number);
                    Assert.Equal(0.5, Typed.GetAbsoluteError().PositiveError, 6);
                }
                Main.Close();
            }
        }

        [Fact]
        public void AnalysisLogReviewRemovesASpikeThatReviewSpikesLists()
        {
            // Every message box shown during this test is answered OK.
            using (Timer Answers = AnswerMessageBoxes("OK"))
            using (LADRMainForm Main = OpenProject(true, true))
            {
                // One Sr sweep in the middle of the unknown's signal ten times too high.
                TimePeriod Signal = Main.FormProject.AnalysisLog.AnalysisList[1].IntegrationPeriods[0];
                // A window of ±0.25 s around the midpoint holds one 0.5 s sweep, so MassData[0] is
                // the reading at the middle.
                DataPoint Spike = Main.FormProject.ProjectData.GetMassDataList(Sr88, Signal.MidPoint - 0.25, Signal.MidPoint + 0.25).MassData[0];
                Spike.Counts = new Value(Spike.Counts.Number * 10);
                // Cached values are cleared so later steps use the raised count.
                Main.FormProject.ClearAllCachedValues();

                var Window = new ModalDialog<AnalysisLogReviewForm>(F =>
                {
                    // This runs level 2 spike removal from the review panel.
                    ClickItem(UI.Field<Control>(F, "analysisLogReviewPanel1"), "tsbSpikes_RemoveLvl2");
                    WaitForTask(F, () => F.FormProject.SpikeRemoval.SpikeHistory.Count > 0);
                    ClickItem(F, "toolStripButton2");
                });
                UI.Call(Main, "btnAnalysisLogReview_Click", null, EventArgs.Empty);
                Window.Verify();

                var Removed = Main.FormProject.SpikeRemoval.SpikeHistory.Single();
                Assert.Equal(Sr88, Removed.Element);
                // The removed spike's location must match the raised reading to 3 decimals.
                Assert.Equal(Spike.TimePoint, Removed.Location(), 3);

                // Tools > Review Spikes lists it.
                int Listed = -1;
                // The spike list is found by its title starting with "Removed Spikes" and closed
                // after its rows are counted.
                var SpikesList = new ModalDialog<Form>(List =>
                {
                    Listed = DialogTests.AllControls(List).OfType<ListView>().Single().Items.Count;
                    List.Close();
                }, F => F.Text.StartsWith("Removed Spikes"));
                UI.Handle(Main, "viewSpikesToolStripMenuItem_Click");
                SpikesList.Verify();
                Assert.Equal(1, Listed);
                Main.Close();
            }
        }

        [Fact]
        public void FilterDataRemovesTheGasBlankButKeepsTheSignal()
        {
            using (Timer Answers = AnswerMessageBoxes("Yes"))
            using (LADRMainForm Main = OpenProject(true, false))
            {
                Project P = Main.FormProject;
                TimePeriod Signal = P.AnalysisLog.AnalysisList[1].IntegrationPeriods[0];
                TimePeriod Blank = P.Backgrounds.WorkingTimeSpans[0];
                int SignalPoints = P.ProjectData.GetMassDataList(Sr88, Signal.StartTime, Signal.EndTime).MassData.Count;
                int BlankPoints = P.ProjectData.GetMassDataList(Sr88, Blank.StartTime, Blank.EndTime).MassData.Count;

                UI.Call(Main, "filterDataToolStripMenuItem_Click", null, EventArgs.Empty);
                // Each 30 s file holds 60 sweeps of 0.5 s, 120 Sr readings in all, so a lower
                // count shows that filtering has run.
                WaitForTask(Main, () => P.ProjectData.GetMassDataList(Sr88).MassData.Count < 120);

                Assert.Equal(SignalPoints, P.ProjectData.GetMassDataList(Sr88, Signal.StartTime, Signal.EndTime).MassData.Count);
                // At most a fifth of the gas blank readings may remain.
                Assert.InRange(P.ProjectData.GetMassDataList(Sr88, Blank.StartTime, Blank.EndTime).MassData.Count, 0, BlankPoints / 5);
                Main.Close();
            }
        }

        [Fact]
        public void ClearAndRunDetectionRemovesASpikeThatClearDetectedSpikesPutsBack()
        {
            using (LADRMainForm Main = OpenProject(true, true))
            {
                Project P = Main.FormProject;
                TimePeriod Signal = P.AnalysisLog.AnalysisList[1].IntegrationPeriods[0];
                // The point is looked up afresh at each use, so every check reads the current
                // list.
                Func<DataPoint> Point = () => P.ProjectData.GetMassDataList(Sr88, Signal.MidPoint - 0.25, Signal.MidPoint + 0.25).MassData[0];
                double Spiked = Point().Counts.Number * 10;
                Point().Counts = new Value(Spiked);
                P.ClearAllCachedValues();

                UI.Call(Main, "clearAndRunDetectionToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Contains(P.SpikeRemoval.SpikeHistory, S => S.Element.Equals(Sr88) && Math.Abs(S.Location() - Point().TimePoint) < 0.001);
                // The raised reading, ten times its own value, must come down to between a
                // twentieth and a fifth of the raised value, around its own value.
                Assert.InRange(Point().Counts.Number, Spiked / 20, Spiked / 5);

                UI.Call(Main, "clearDetectedSpikesToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Empty(P.SpikeRemoval.SpikeHistory);
                // Clearing the detected spikes puts back the exact raised count.
                Assert.Equal(Spiked, Point().Counts.Number);
                Main.Close();
            }
        }

        [Fact]
        public void DeletingTheStandardsAnalysisKeepsTheSpikeRemovedFromTheUnknown()
        {
            using (LADRMainForm Main = OpenProject(true, true))
            {
                Project P = Main.FormProject;
                TimePeriod Signal = P.AnalysisLog.AnalysisList[1].IntegrationPeriods[0];
                Func<DataPoint> Point = () => P.ProjectData.GetMassDataList(Sr88, Signal.MidPoint - 0.25, Signal.MidPoint + 0.25).MassData[0];
                double Spiked = Point().Counts.Number * 10;
                Point().Counts = new Value(Spiked);
                P.ClearAllCachedValues();
                UI.Call(Main, "clearAndRunDetectionToolStripMenuItem_Click", null, EventArgs.Empty);

                // Removing the standard's analysis must not undo the spike removed from the
                // unknown.
                P.ANLYS_RemoveAnalysisLogEntries(new List<AnalysisLogEntry> { P.AnalysisLog.AnalysisList[0] });

                Assert.Contains(P.SpikeRemoval.SpikeHistory, S => S.Element.Equals(Sr88) && Math.Abs(S.Location() - Point().TimePoint) < 0.001);
                Assert.InRange(Point().Counts.Number, Spiked / 20, Spiked / 5);
                Main.Close();
            }
        }

        [Fact]
        public void AFailedAnalysisListImportKeepsTheEntriesThatWereThere()
        {
            using (LADRMainForm Main = OpenProject(false, false))
            {
                Project P = Main.FormProject;
                var Before = P.AnalysisLog.AnalysisList.ToList();
                // The row's end time is not a number.
                string ListFile = Path.Combine(Path.GetTempPath(), "LADR.Tests.AnalysisList.csv");
                // The single row has the text "end" where the end time should be a number.
                File.WriteAllText(ListFile, "DataIdent,Start,End\r\nUNK.csv,11,end\r\n");

                Assert.False(P.ImportAnalysisListFromFile(ListFile, out string Error));
                Assert.Contains("Invalid end time", Error);
                // The analysis list must hold the same entries, in the same order, as before the
                // import.
                Assert.Equal(Before, P.AnalysisLog.AnalysisList);
                Main.Close();
            }
        }

        [Fact]
        public void SplitUnknownsIntoSweepsMakesOneAnalysisPerSweep()
        {
            using (LADRMainForm Main = OpenProject(false, false))
            {
                Project P = Main.FormProject;
                AnalysisLogEntry Std = P.AnalysisLog.AnalysisList[0];
                TimePeriod Signal = P.AnalysisLog.AnalysisList[1].IntegrationPeriods[0];
                // One Sr reading per sweep, so the count of readings is the number of sweeps in
                // the period.
                int Sweeps = P.ProjectData.GetMassDataList(Sr88, Signal.StartTime, Signal.EndTime).MassData.Count;

                UI.Call(Main, "splitUnknownsIntoSweepsToolStripMenuItem_Click", null, EventArgs.Empty);

                // The standard stays whole; each sweep of the unknown's period (snapped to whole
                // sweeps, one Sr reading each) becomes an analysis of its own.
                var Pieces = P.AnalysisLog.AnalysisList.Skip(1).ToList();
                // The standard's analysis must be the very same object, not a copy.
                Assert.Same(Std, P.AnalysisLog.AnalysisList[0]);
                Assert.Equal(Sweeps, Pieces.Count);
                Assert.All(Pieces, A => Assert.StartsWith("UNK_Sweep#", A.Name));
                // Each piece covers at most one 0.5 s sweep.
                Assert.All(Pieces, A => Assert.InRange(A.IntegrationPeriods.Single().EndTime - A.IntegrationPeriods.Single().StartTime, 0, 0.5));
                Assert.All(Pieces, A => Assert.InRange(A.IntegrationPeriods.Single().MidPoint, Signal.StartTime, Signal.EndTime));
                Main.Close();
            }
        }
    }
}
