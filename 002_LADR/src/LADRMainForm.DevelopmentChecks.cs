/*
 * Implements the Development menu: checks of caching, project files, concordia maths, memory and
 * timings, plus tools that change or dump the project's data. Short checks run on the UI thread.
 * Longer ones go through GenericAsync, whose work delegate fills a local result (a string or a
 * StringBuilder) that the completion delegate shows in a pop-up or through ShowTextReport. Most
 * displays hand a control docked to fill to ThrowAwayObjects.Forms.ShowThrowAwayForm. Tests that
 * write project files use temporary files and delete them after each step chain. The dump tools
 * append CSV rows through WriteFlatData, into the debug folder or a file the user picks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.Chem;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Processing.Overlaps;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Helpers;

namespace LADR
{
    /// <summary>
    /// The Development menu: checks and tools for the program's own routines.
    /// </summary>
    public partial class LADRMainForm : LorsaNorForm
    {
        #region Clean-up and caching tests

        private void version1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowCleanUpTest(1);
        }

        private void version2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowCleanUpTest(2);
        }

        /// <summary>
        /// The clean-up test plot of the given version; a click on it draws a new one (the tag
        /// selects the version in ThrowAwayPB_Click).
        /// </summary>
        private void ShowCleanUpTest(int Version)
        {
            // The plot is 700 by 500 pixels; the using blocks dispose the bitmap and the picture
            // box once ShowThrowAwayForm returns.
            using (System.Drawing.Bitmap BMP = LADRlib.Processing.CleanUp.CleanUpTests.GenerateTestPlot_RawData(700, 500, Version))
            {
                using (PictureBox PB = new PictureBox())
                {
                    // For version 2 the tag reads cleanupversion2.
                    PB.Tag = "cleanupversion" + Version.ToString();
                    // CenterImage draws the plot at its own size in the middle of the window
                    // instead of scaling it.
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    PB.Click += ThrowAwayPB_Click;

                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Clean-Up Version " + Version.ToString() + " - Click to Update");
                }
            }
        }

        private void smallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 10, 50 and 100 masses give the small, medium and slow runs.
            RunCachingUnitTest(10);
        }

        private void mediumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunCachingUnitTest(50);
        }

        private void slow100MassesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RunCachingUnitTest(100);
        }

        /// <summary>
        /// The timings of the caching unit test go to the program's action log.
        /// </summary>
        private void RunCachingUnitTest(int NumMasses)
        {
            // No completion delegate is given, so nothing is shown when the test ends.
            GenericAsync("running caching unit test", delegate { CachingStore.RunCachingUnitTest(NumMasses); });
        }

        /// <summary>
        /// Computes a copy of the project with empty caches and again with the caches that run
        /// filled; the results must be the same.
        /// </summary>
        private void runCachingCloneTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string Outcome = null;
            GenericAsync("running caching/clone test", delegate
            {
                // The test works on a clone, so the working project and its caches are left as
                // they were.
                Project Working = FormProject.Clone();
                string Message;
                // If the first computation fails, the test stops here and reports its message.
                if (!Working.ComputeQuantAnalyses(LogBookTypeHelper.AllLogBookTypes(), out Message))
                {
                    Outcome = "The project could not be computed: " + Message;
                    return;
                }
                // The first hash comes from one computation of the clone as it was copied.
                string FirstHash = Working.QuantResults.GetResultsHash();
                // Caches are then cleared and the project computed twice, so the second hash comes
                // from a computation that could read values cached by the one just before it.
                Working.ClearAllCachedValues();
                Working.ComputeQuantAnalyses(LogBookTypeHelper.AllLogBookTypes(), out Message);
                Working.ComputeQuantAnalyses(LogBookTypeHelper.AllLogBookTypes(), out Message);
                // Equal hashes count as equal results; the outcome string is shown by the
                // completion delegate.
                Outcome = FirstHash == Working.QuantResults.GetResultsHash()
                    ? "ALL GOOD! Results computed from cached values equal the results computed without them."
                    : "Results computed from cached values differ from the results computed without them.";
            }, delegate
            {
                CrossThreadDialogManager.ShowPopUp(this, Outcome, "Caching/Clone Test", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        private void clearAllCachedValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProject.ClearAllCachedValues();
            RefreshGUIElements();
        }

        #endregion

        #region Processing tools

        /// <summary>
        /// The earlier way of correcting an overlap: one overlap operation, set up in the
        /// configurator (it starts as a new operation on the first mass, as in the quant setups),
        /// is applied to the project data itself once the window closes after an edit.
        /// </summary>
        private void overlapOperationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Isotope> Masses = FormProject.ProjectData.ListOfMasses;
            // With no masses there is nothing to build the starting operation from, since it needs
            // Masses[0].
            if (Masses.Count == 0)
            {
                CrossThreadDialogManager.ShowPopUp(this, "There is no data to apply an overlap operation to.", "Overlap Operations", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            OverlapOperation Operation = new OverlapOperation(Masses[0], Masses[0], 1);
            // Set by the configurator's WasEdited event; after the window closes it decides
            // whether the operation is applied.
            bool Edited = false;
            LorsaNor.Processing.OverlapConfigurator Configurator = new LorsaNor.Processing.OverlapConfigurator() { Dock = DockStyle.Fill };
            Configurator.InitControl(FormProfile, FormProject);
            Configurator.SetOverlapOperation(Operation);
            Configurator.WasEdited += delegate { Edited = true; };
            // UpdateGUI waits until the control has a window handle, which it gets once the
            // throw-away form shows it.
            Configurator.HandleCreated += delegate { Configurator.UpdateGUI(); };
            ThrowAwayObjects.Forms.ShowThrowAwayForm(this, Configurator, "Overlap Operations (Deprecated)");
            // This check depends on ShowThrowAwayForm returning after its window closes; closing
            // without an edit leaves the data untouched.
            if (!Edited)
                return;
            // The operation is applied directly to ProjectData, then recorded in the project's
            // action log with its equation and results.
            OverlapProcessing.ProcessOverlap(Operation, FormProject.ProjectData);
            FormProject.AddToActionLog(ErrorLevel.Lv0_Info, "Overlap operation " + Operation.Equation(6, false) + " applied to the data: " + Operation.Results, false, true);
            RefreshGUIElements();
        }

        /// <summary>
        /// Every unknown's integration periods become one analysis per sweep.
        /// </summary>
        private void splitUnknownsIntoSweepsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProject.SplitAnalysisListIntoSweeps(1);
            RefreshGUIElements();
        }

        private void tuneAASToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowSubForm(new LorsaNor.Processing.AAS.AASTuneForm_DEVEL(FormProfile, FormProject));
        }

        private void lightToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Callers refresh the GUI after AddSpikesToData themselves, while AddNoiseToData
            // refreshes on its own.
            AddSpikesToData(1);
            RefreshGUIElements();
        }

        private void hEavyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 10 here against 1 for the light option.
            AddSpikesToData(10);
            RefreshGUIElements();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // 5, 10 and 25 are the noise percentages of the three entries.
            AddNoiseToData(5);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            AddNoiseToData(10);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            AddNoiseToData(25);
        }

        /// <summary>
        /// Moves every data point's count rate by a random amount of up to NoisePercent of itself,
        /// up or down. As with the added spikes, the changes become part of the data.
        /// </summary>
        private void AddNoiseToData(double NoisePercent)
        {
            // Every data point of every mass is changed in place.
            foreach (DataList Mass in FormProject.ProjectData.Masses)
            {
                foreach (DataPoint D in Mass.MassData)
                {
                    // The factor is 1 plus a value between -NoisePercent and NoisePercent, over
                    // 100. With NoisePercent 5 and a draw of -3, 1000 cps becomes 1000 × 0.97 =
                    // 970 cps.
                    double NewCPS = D.GetCPSdbl() * (1 + Rand.NextDouble(-NoisePercent, NoisePercent) / 100.0);
                    Mass.EditDataPoint(D, NewCPS, DataPointDataType.CPS, true, true);
                }
                // Each mass's caches are cleared once all its points are edited, not after every
                // point.
                Mass.ClearCaches();
            }
            FormProject.ProjectData.ClearEditHistory();
            RefreshGUIElements();
        }

        #endregion

        #region Radiogenic dating

        private void vs207235ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowConcordiaTest(ConcordiaFactory.ConcordiaType.Concordia_206_238_vs_207_235, "206/238 vs 207/235");
        }

        private void vs206238ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowConcordiaTest(ConcordiaFactory.ConcordiaType.Concordia_208_232_vs_207_235, "208/232 vs 207/235");
        }

        private void reverse207206Vs238206ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowConcordiaTest(ConcordiaFactory.ConcordiaType.Concordia_207_206_vs_238_206, "\"Reverse\": 207/206 vs 238/206");
        }

        /// <summary>
        /// The concordia curve with ages from 500 Ma to 4000 Ma marked on it.
        /// </summary>
        private void ShowConcordiaTest(ConcordiaFactory.ConcordiaType Type, string Title)
        {
            LorsaNor.RadiogenicDating.ConcordiaPlot Plot = new LorsaNor.RadiogenicDating.ConcordiaPlot() { Dock = DockStyle.Fill };
            Plot.PlotConcordia = ConcordiaFactory.GetConcordia(Type);
            // Steps of 500 Ma give eight marks on the curve.
            Plot.PlotAges(new List<double>() { 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000 });
            ThrowAwayObjects.Forms.ShowThrowAwayForm(this, Plot, "Concordia Test Chart: " + Title);
        }

        /// <summary>
        /// For every concordia, ages from 1 Ma to 4500 Ma go to ratios and back; the ages must
        /// come back within 1e-6 Ma on both axes.
        /// </summary>
        private void uPbUnitTestsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder Report = new StringBuilder();
            bool Passed = true;
            // Every value of ConcordiaType is tested, so a new type is picked up without changing
            // this loop.
            foreach (ConcordiaFactory.ConcordiaType Type in Enum.GetValues(typeof(ConcordiaFactory.ConcordiaType)))
            {
                Concordia C = ConcordiaFactory.GetConcordia(Type);
                // The largest round-trip error on each axis for this type, starting at 0.
                double WorstX = 0, WorstY = 0;
                // 4500 ages, one Ma apart, each converted to its X and Y ratio and back.
                for (double Age = 1; Age <= 4500; Age += 1)
                {
                    WorstX = Math.Max(WorstX, Math.Abs(C.ComputeAgeX(C.ComputeRatioX(Age)) - Age));
                    WorstY = Math.Max(WorstY, Math.Abs(C.ComputeAgeY(C.ComputeRatioY(Age)) - Age));
                }
                // Both axes must stay below 1e-6 Ma; through Passed &=, one failing type makes the
                // overall result fail.
                bool TypePassed = WorstX < 1e-6 && WorstY < 1e-6;
                Passed &= TypePassed;
                // G3 prints three significant digits, e.g. 0.000000123 as 1.23E-07.
                Report.AppendLine(Type.ToString() + ": largest age difference X " + WorstX.ToString("G3") + " Ma, Y " + WorstY.ToString("G3") + " Ma" + (TypePassed ? "" : " FAILED"));
            }
            // The opening words and the icon both follow the overall result.
            CrossThreadDialogManager.ShowPopUp(this, (Passed ? "ALL GOOD! " : "FAILED. ") + "Age to ratio to age:" + Environment.NewLine + Environment.NewLine + Report.ToString(),
                "UPb Unit Test", MessageBoxButtons.OK, Passed ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }

        #endregion

        #region Project files

        /// <summary>
        /// The project is saved in the DIRHY1 format and read back; saved again as XML, the copy
        /// must equal the original saved as XML.
        /// </summary>
        private void fastDataTestingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string Outcome = null;
            GenericAsync("running DIRHY1 self-test", delegate
            {
                // GetTempFileName creates each file empty, so all three exist from here on.
                string DIRHY1File = Path.GetTempFileName();
                string XMLFile1 = Path.GetTempFileName();
                string XMLFile2 = Path.GetTempFileName();
                string Message;
                Project Loaded;
                // The else-if chain stops at the first step that fails, so Outcome holds that
                // step's message. Both XML files are written only after the DIRHY1 read succeeds,
                // and IO.FilesContentsAreEqual then compares the original with the copy read back.
                if (!ProjectManager.SaveProject(FormProject, DIRHY1File, out Message, IO.FileSaveType.DIRHY1, false))
                    Outcome = "The project could not be saved as DIRHY1: " + Message;
                else if (!ProjectManager.LoadProject_DIRHY1(DIRHY1File, out Message, out Loaded))
                    Outcome = "The DIRHY1 file could not be read back: " + Message;
                else if (!ProjectManager.SaveProject(FormProject, XMLFile1, out Message, IO.FileSaveType.XML, false)
                    || !ProjectManager.SaveProject(Loaded, XMLFile2, out Message, IO.FileSaveType.XML, false))
                    Outcome = "The projects could not be saved as XML: " + Message;
                else if (!IO.FilesContentsAreEqual(XMLFile1, XMLFile2))
                    Outcome = "The project read back from DIRHY1 differs from the original.";
                else
                    Outcome = "ALL GOOD! The DIRHY1 self-test has passed.";
                // Reached at the end of the chain whichever step failed, so all three temporary
                // files are removed.
                IO.DeleteIfExists(DIRHY1File);
                IO.DeleteIfExists(XMLFile1);
                IO.DeleteIfExists(XMLFile2);
            }, delegate
            {
                CrossThreadDialogManager.ShowPopUp(this, Outcome, "DIRHY1 Self-Test", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        /// <summary>
        /// Times saving and reading the project in each project file format.
        /// </summary>
        private void runProjectFilesPerformanceTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder Report = new StringBuilder();
            GenericAsync("running project files performance test", delegate
            {
                // The four formats are run in turn, each on its own temporary file.
                foreach (IO.FileSaveType Format in new[] { IO.FileSaveType.XML, IO.FileSaveType.XML7ZIP, IO.FileSaveType.BIN, IO.FileSaveType.DIRHY1 })
                {
                    string TestFile = Path.GetTempFileName();
                    string Message;
                    Project Loaded;
                    // The save is timed alone; the stopwatch is restarted before the read.
                    Stopwatch SW = Stopwatch.StartNew();
                    bool Saved = ProjectManager.SaveProject(FormProject, TestFile, out Message, Format, false);
                    double SaveSeconds = SW.Elapsed.TotalSeconds;
                    SW.Restart();
                    // When the save fails, && skips the read, so Read is false and Message still
                    // holds the save's reason.
                    bool Read = Saved && ProjectManager.LoadProject(TestFile, out Message, out Loaded);
                    double ReadSeconds = SW.Elapsed.TotalSeconds;
                    // The size in kB is the file length over 1024, e.g. 2,560,000 bytes shows as
                    // 2,500 kB; it is read before the file is deleted.
                    if (Saved && Read)
                        Report.AppendLine(Format.ToString() + ": save " + SaveSeconds.ToString("N2") + " s, read " + ReadSeconds.ToString("N2") + " s, " + (new FileInfo(TestFile).Length / 1024.0).ToString("N0") + " kB");
                    else
                        Report.AppendLine(Format.ToString() + ": failed (" + Message + ")");
                    IO.DeleteIfExists(TestFile);
                }
            }, delegate
            {
                // The report is filled in the background and shown only in the completion
                // delegate.
                ShowTextReport(Report.ToString(), "Project Files Performance Test");
            });
        }

        /// <summary>
        /// Writes the project data as one table per data file (a row per sweep, a column per
        /// mass) to the program's debug folder.
        /// </summary>
        private void dumpDataToFlatFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The folder is fetched on the UI thread before the job and named again in the
            // completion message.
            string Folder = LADRlibPaths.LADRlibDebugDumpFolder();
            GenericAsync("dumping project data", delegate
            {
                foreach (LogBookEntry Entry in FormProject.LogBookLedger.Log)
                {
                    // Entries without a source file span give no time range and are skipped.
                    if (Entry.SourceFileSpan == null)
                        continue;
                    // Named from the source file's name and the sample name, made safe for the
                    // file system. Two entries giving the same name write the same file, the later
                    // replacing the earlier.
                    string Filename = Path.Combine(Folder, LADRlibPaths.MakeFilenameSafe(Path.GetFileNameWithoutExtension(Entry.SourceFilename) + "_" + Entry.SampleName + ".csv"));
                    // Deleted first because WriteFlatData appends, and writes the header only for
                    // a new file.
                    IO.DeleteIfExists(Filename);
                    // With no sample name there is no Sample column and times stay as stored, with
                    // ZeroTime 0.
                    WriteFlatData(Filename, FormProject.ProjectData.Collapse(Entry.SourceFileSpan.StartTime, Entry.SourceFileSpan.EndTime), null);
                }
            }, delegate
            {
                CrossThreadDialogManager.ShowPopUp(this, "The project data has been written to " + Folder, "Dump Project Data", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        /// <summary>
        /// Writes the data of every sample with a laser (aerosol arrival) time to one CSV file,
        /// its times counted from that moment.
        /// </summary>
        private void dumpCSVRelativeToLaserTimesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog_CSVFiles.ShowDialog(this) != DialogResult.OK)
                return;
            string Filename = saveFileDialog_CSVFiles.FileName;
            GenericAsync("writing CSV", delegate
            {
                // Deleted once before the loop, so WriteFlatData writes the header for the first
                // sample and only appends rows for the rest.
                IO.DeleteIfExists(Filename);
                foreach (LogBookEntry Entry in FormProject.LogBookLedger.Log)
                {
                    // Samples without an aerosol arrival time are left out of the file.
                    double? LaserTime = FormProject.LaserTimes.GetAerosolArrivalTime(Entry.SampleSpan);
                    if (LaserTime == null)
                        continue;
                    // Times are shifted by the arrival time: with arrival at 30.0 s, a point at
                    // 31.25 s is written as 1.250000.
                    WriteFlatData(Filename, FormProject.ProjectData.Collapse(Entry.SampleSpan.StartTime, Entry.SampleSpan.EndTime), Entry.SampleName, LaserTime.Value);
                }
            });
        }

        /// <summary>
        /// Appends rows of flat data (time and the count rate of each mass) to a CSV file, with a
        /// header when the file is new. With a sample name, each row starts with it and the times
        /// are counted from ZeroTime.
        /// </summary>
        private void WriteFlatData(string Filename, List<FlatDataRow> Rows, string SampleName, double ZeroTime = 0)
        {
            StringBuilder Output = new StringBuilder();
            // The header is written only when the file is new; the Sample column appears only with
            // a sample name.
            if (!File.Exists(Filename))
            {
                Output.Append(SampleName == null ? "" : "Sample,");
                Output.Append("Sweep,Time (s)");
                // One header column per mass, in the order of ProjectData.Masses.
                foreach (Isotope Mass in FormProject.ProjectData.Masses.Select(m => m.Element))
                    Output.Append("," + Mass.ToString());
                Output.AppendLine();
            }
            foreach (FlatDataRow Row in Rows)
            {
                // The row's time comes from its first non-null point; a row with no points at all
                // is skipped.
                DataPoint First = Row.DataPoints.FirstOrDefault(d => d != null);
                if (First == null)
                    continue;
                Output.Append(SampleName == null ? "" : SampleName + ",");
                // Six decimals for the time, after ZeroTime is subtracted.
                Output.Append(Row.ProjectSweepNumber + "," + (First.TimePoint - ZeroTime).ToString("F6"));
                // A null point leaves an empty cell, so later values keep their columns. G10 gives
                // up to ten significant digits, e.g. 12345.678901 becomes 12345.6789.
                foreach (DataPoint D in Row.DataPoints)
                    Output.Append("," + (D == null ? "" : D.GetCPSdbl().ToString("G10")));
                Output.AppendLine();
            }
            // All rows are built in memory and appended in one write.
            File.AppendAllText(Filename, Output.ToString());
        }

        /// <summary>
        /// Each project chosen is read, computed with the working profile and closed; the number
        /// of results and the results hash of each go to a CSV file in the debug folder, to be
        /// compared between program versions.
        /// </summary>
        private void projectLoadCalcDumpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] Files;
            // Several projects can be chosen, with the same filter as the normal project open
            // dialog; the names are copied out before the dialog is disposed.
            using (OpenFileDialog Dialog = new OpenFileDialog() { Filter = openFileDialog_ProjectFiles.Filter, Multiselect = true, Title = "Projects to Load, Compute and Dump" })
            {
                if (Dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                Files = Dialog.FileNames;
            }
            // A timestamp to the second names the dump, so each run writes a new file.
            string DumpFile = Path.Combine(LADRlibPaths.LADRlibDebugDumpFolder(), "load_calc_dump_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv");
            GenericAsync("loading, computing and dumping projects", delegate
            {
                // Header row first; each project then adds one row.
                StringBuilder Output = new StringBuilder("Project,Loaded,Computed,Results,ResultsHash,Message" + Environment.NewLine);
                foreach (string Filename in Files)
                {
                    string Message;
                    Project Loaded;
                    bool Read = ProjectManager.LoadProject(Filename, out Message, out Loaded);
                    bool Computed = false;
                    if (Read)
                    {
                        // Each loaded project is given the working profile before computing, so
                        // all projects are computed with the same profile.
                        Loaded.CurrentWorkingProfile = FormProfile;
                        Computed = Loaded.ComputeQuantAnalyses(LogBookTypeHelper.AllLogBookTypes(), out Message);
                    }
                    // Results and hash are 0 and empty unless computing succeeded. Commas in the
                    // message become semicolons and line breaks become spaces, so each project
                    // stays one CSV row of six fields.
                    Output.AppendLine(Filename + "," + Read + "," + Computed + "," + (Computed ? Loaded.QuantResults.CountResults() : 0) + "," + (Computed ? Loaded.QuantResults.GetResultsHash() : "") + "," + (Message ?? "").Replace(",", ";").Replace(Environment.NewLine, " "));
                    // Only projects that were read are closed.
                    if (Read)
                        ProjectManager.CloseProject(Loaded);
                }
                // Written once, after every project has been handled.
                File.WriteAllText(DumpFile, Output.ToString());
            }, delegate
            {
                CrossThreadDialogManager.ShowPopUp(this, "The results have been written to " + DumpFile, "Load->Calc->Dump", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        #endregion

        #region Program checks

        private void performanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder Report = new StringBuilder();
            // One line per recorded benchmark: count, average and total seconds.
            foreach (BenchmarkTimingObject Timing in BenchmarkTiming.GetResults())
                Report.AppendLine(Timing.BenchmarkName + ": N " + Timing.N + ", average " + Timing.Average.ToString("N4") + " s, total " + Timing.SumTime.ToString("N3") + " s");
            ShowTextReport(Report.Length == 0 ? "No timings have been recorded." : Report.ToString(), "Performance");
        }

        /// <summary>
        /// The statistics of 1000 random values between 0 and 1000.
        /// </summary>
        private void randomStatsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<double> Values = new List<double>();
            for (int i = 0; i < 1000; i++)
                Values.Add(Rand.NextDouble(0, 1000));

            StringBuilder Report = new StringBuilder();
            // SinglePassStats with AllStats gives each statistic it has, printed to six
            // significant digits.
            foreach (KeyValuePair<Statistic, double> Stat in ValueStats.SinglePassStats(Values, ValueStats.AllStats))
                Report.AppendLine(Stat.Key.ToString() + ": " + Stat.Value.ToString("G6"));
            ShowTextReport(Report.ToString(), "Random Stats (1000 values, 0 to 1000)");
        }

        /// <summary>
        /// The memory a deep copy of the project takes.
        /// </summary>
        private void memoryUseageTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Memory is recovered first and GetTotalMemory(true) waits for a collection, so Before
            // is measured with as little garbage as possible.
            Memory.Recover();
            long Before = GC.GetTotalMemory(true);
            Project Copy = FormProject.Clone();
            // The growth after the clone is divided by 1048576 bytes per MB: 52,428,800 bytes
            // shows as 50.0 MB.
            long After = GC.GetTotalMemory(true);
            ShowTextReport("Memory in use: " + (Before / 1048576.0).ToString("N1") + " MB" + Environment.NewLine
                + "Memory taken by a deep copy of the project: " + ((After - Before) / 1048576.0).ToString("N1") + " MB", "Memory Useage Test");
            // Keeps Copy reachable until after the second measurement, so it can't be collected
            // before it is counted.
            GC.KeepAlive(Copy);
        }

        private void callGCCollectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // false does not force a collection, so Before is the memory in use before Recover
            // runs.
            long Before = GC.GetTotalMemory(false);
            Memory.Recover();
            // The before and after values go to the system log, not to a dialog.
            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "GC.Collect(): memory in use went from " + (Before / 1048576.0).ToString("N1") + " MB to " + (GC.GetTotalMemory(false) / 1048576.0).ToString("N1") + " MB.", false, true);
        }

        private void openBlankFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the form after its modal dialog closes.
            using (Form Blank = new Form() { Text = "Blank Form", StartPosition = FormStartPosition.CenterParent })
                Blank.ShowDialog(this);
        }

        /// <summary>
        /// Runs the testing hook.
        /// </summary>
        private void testToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Testing_OnStartup();
        }

        private void ShowTextReport(string Text, string Title)
        {
            // Read-only and unwrapped, with both scroll bars, so long report lines stay whole.
            TextBox Box = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = Text };
            ThrowAwayObjects.Forms.ShowThrowAwayForm(this, Box, Title);
        }

        #endregion
    }
}
