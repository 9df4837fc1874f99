/*
 * Development-menu handlers for the main form that exercise library features rather than normal
 * user work. Several handlers build test plots into a PictureBox whose Tag names the plot kind;
 * clicking the box regenerates that plot from the Tag, and each new image may be saved to the
 * desktop. Other handlers alter the open project directly: they inject random spikes, clear or
 * rerun spike detection, generate time periods or flip the global operation mode, then refresh the
 * GUI. CheckAndCompareProjects runs a save/clone/load/save cycle through four temporary XML files
 * and compares them byte for byte.
 */
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.Data;
using LADRlib.Plotting;
using LADRlib.Processing;
using LADRlib.Processing.Spikes;
using LADRlib.Util;
using static LADRlib.Util.IO;
using LorsaNor;
using LorsaNor.Helpers;
using System.Linq;
using System.Windows.Forms;

namespace LADR
{
    public partial class LADRMainForm : LorsaNorForm
    {
        /// <summary>
        /// Replaces a random share of every mass's data points with much larger CPS values, so
        /// spike detection can be tried on known bad data. SpikeIncidencePercent must lie strictly
        /// between 0 and 100; either end throws before any data is touched.
        /// </summary>
        private void AddSpikesToData(double SpikeIncidencePercent)
        {
            if (SpikeIncidencePercent <= 0)
                throw new System.Exception("Invalid value for SpikeIncidence");

            if (SpikeIncidencePercent >= 100)
                throw new System.Exception("Invalid value for SpikeIncidence");

            // Each mass is walked separately so its caches can be cleared once all of its points
            // have been edited.
            for (int m = 0; m < FormProject.ProjectData.Masses.Count; m++)
            {
                for (int i = 0; i < FormProject.ProjectData.Masses[m].MassData.Count; i++)
                {
                    // RandChoice is handed the percentage for each point, so the number of spiked
                    // points varies from run to run and is not a fixed count.
                    if (LADRlib.Util.Rand.RandChoice(SpikeIncidencePercent))
                    {
                        DataPoint D = FormProject.ProjectData.Masses[m].MassData[i];

                        // The spike is an offset from the 0 to 5000 range plus the old CPS scaled
                        // by a factor from the 10 to 1000 range. For example, an old CPS of 200
                        // with draws of 1000 and 50 gives 1000 + 200 * 50 = 11000. A point with
                        // zero CPS still gets the offset, so it also becomes a spike.
                        double NewCPS = LADRlib.Util.Rand.NextDouble(0, 5000) + D.GetCPSdbl() * LADRlib.Util.Rand.NextDouble(10, 1000);

                        FormProject.ProjectData.Masses[m].EditDataPoint(D, NewCPS, DataPointDataType.CPS, true, true);
                    }
                }

                // Runs after the inner loop so that cached values for this mass are rebuilt from
                // the edited points and not from the old ones.
                FormProject.ProjectData.Masses[m].ClearCaches();
            }

            // The edit history is cleared only after every mass has been processed, so none of the
            // injected values are kept as individual entries in that history.
            FormProject.ProjectData.ClearEditHistory();
        }

        /// <summary>
        /// Shows the shared progress indicator with a fixed test message. The hide item below
        /// closes it again.
        /// </summary>
        private void showProgressToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            ShowProgressIndicator("testing");
        }

        private void hideProgressToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CloseProgressIndicator();
        }

        /// <summary>
        /// The body is empty, so calling this method has no effect.
        /// </summary>
        public void Testing_OnStartup()
        {
        }

        /// <summary>
        /// Draws one sample line for each predefined dash pattern onto a 600 by 400 bitmap and
        /// shows it zoomed in a throw-away form.
        /// </summary>
        private void viewLinePatternsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            int SampleW = 600;
            int SampleH = 400;

            System.Drawing.Bitmap TBMP = new System.Drawing.Bitmap(SampleW, SampleH);

            using (var g = System.Drawing.Graphics.FromImage(TBMP))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                g.Clear(System.Drawing.Color.White);

                // Pattern 0 is the stop marker. The loop below ends at the first index whose
                // pattern is equal to it, element by element, so the pattern list is expected to
                // repeat.
                float[] FirstPattern = LADRlib.Plotting.CustomDashPatterns.GetDashPattern(0);

                // Index 0 is drawn once before the loop. If it were left to the while condition,
                // pattern 0 would match itself straight away and nothing would be drawn.
                int i = 0;
                {
                    DrawSample(g, i);
                    i++;
                }
                while (!FirstPattern.SequenceEqual(LADRlib.Plotting.CustomDashPatterns.GetDashPattern(i)))
                {
                    DrawSample(g, i);

                    i++;
                }
            }

            // The picture box is disposed when this block ends and the bitmap right after it. Both
            // therefore have to stay alive until ShowThrowAwayForm returns.
            using (PictureBox PB = new PictureBox())
            {
                PB.SizeMode = PictureBoxSizeMode.Zoom;
                PB.Dock = DockStyle.Fill;
                PB.BackColor = System.Drawing.Color.White;
                PB.Image = TBMP;

                ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Predefined Line Patterns");
            }

            TBMP.Dispose();
        }

        /// <summary>
        /// Draws row CurrentIndex at y = (CurrentIndex + 1) * 20 in one random colour. The row
        /// holds a dashed line from x = 20 and a 1-based label such as "3." at the left edge.
        /// </summary>
        private void DrawSample(System.Drawing.Graphics g, int CurrentIndex)
        {
            int Y = 20;
            int ExtraX = 20;

            System.Drawing.Font drawFont = System.Drawing.SystemFonts.DefaultFont;

            LADRlib.Misc.Colour TC = new LADRlib.Misc.Colour();
            // The pen and the brush both take this colour, so each label matches its line.
            TC.Random();

            using (System.Drawing.Pen p = new System.Drawing.Pen(TC.ToNativeObject()))
            {
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
                p.DashPattern = CustomDashPatterns.GetDashPattern(CurrentIndex);
                g.DrawLine(p, ExtraX, (CurrentIndex + 1) * Y, 640, (CurrentIndex + 1) * Y);
            }

            using (System.Drawing.SolidBrush drawBrush = new System.Drawing.SolidBrush(TC.ToNativeObject()))
            {
                string Text = (CurrentIndex + 1).ToString() + ".";
                var sizef = g.MeasureString(Text, System.Drawing.SystemFonts.DefaultFont);
                // The label's top is raised by half its measured height so the text is centred on
                // the line. For index 2 the line is at y = 60, and a label 14 pixels high starts
                // at y = 53.
                System.Drawing.PointF drawPoint = new System.Drawing.PointF(1, ((CurrentIndex + 1) * Y) - sizef.Height / 2.0f);

                g.DrawString(Text, drawFont, drawBrush, drawPoint);
            }
        }

        /// <summary>
        /// Shows a linear-fit test plot. The Tag "linear" is the key that ThrowAwayPB_Click uses to
        /// regenerate this same plot when the picture is clicked.
        /// </summary>
        private void linearToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (System.Drawing.Bitmap BMP = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Linear(700, 500))
            {
                using (PictureBox PB = new PictureBox())
                {
                    PB.Tag = "linear";
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    // The click handler is attached before the form is shown, so every click
                    // produces and saves a new random test plot of the same kind.
                    PB.Click += ThrowAwayPB_Click;

                    // The first plot is saved, if saving is enabled, before the form opens. Later
                    // plots are saved from the click handler.
                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Linear Fit - Click to Update");
                }
            }
        }

        /// <summary>
        /// Same steps as the linear handler, with the Tag "exp" selecting the exponential test plot
        /// when the picture is clicked.
        /// </summary>
        private void exponentialToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (System.Drawing.Bitmap BMP = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Exponential(700, 500))
            {
                using (PictureBox PB = new PictureBox())
                {
                    PB.Tag = "exp";
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    PB.Click += ThrowAwayPB_Click;

                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Exponential Fit - Click to Update");
                }
            }
        }

        /// <summary>
        /// Same steps as the linear handler, with the Tag "exp_zeros" selecting the
        /// exponential-with-zeros test plot when the picture is clicked.
        /// </summary>
        private void exponentialZerosToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (System.Drawing.Bitmap BMP = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_ExponentialZeros(700, 500))
            {
                using (PictureBox PB = new PictureBox())
                {
                    PB.Tag = "exp_zeros";
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    PB.Click += ThrowAwayPB_Click;

                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Exponential Fit - Click to Update");
                }
            }
        }

        /// <summary>
        /// Writes the picture box image to the user's desktop as a PNG, but only while the
        /// save-results menu item is checked.
        /// </summary>
        private void SavePBImagetoDesktop(PictureBox PB)
        {
            if (saveResultsToDesktopToolStripMenuItem.Checked)
            {
                try
                {
                    // The file name is "TestFit_" plus the Tag, an underscore and a 14-digit local
                    // timestamp, for example "TestFit_poly2_" followed by yyyyMMddHHmmss. It is
                    // passed through MakeFilenameSafe before being joined to the desktop folder.
                    // Two saves in the same second get the same name.
                    string DesktopSavePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory), LADRlib.Util.LADRlibPaths.MakeFilenameSafe("TestFit_" + PB.Tag + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".png"));
                    PB.Image.Save(DesktopSavePath, System.Drawing.Imaging.ImageFormat.Png);
                }
                catch (System.Exception EX)
                {
                    // A failed save goes to the project's action log as a critical error. With no
                    // project loaded the exception is dropped and the handler carries on.
                    if (FormProject != null)
                        FormProject.AddToActionLog(ErrorLevel.Lv3_CriticalError, "Error saving image to desktop: " + EX.Message, true, true);
                }
            }
        }

        /// <summary>
        /// Regenerates the clicked picture box's plot, using its Tag to choose which test generator
        /// to call, and then saves the new image if saving is on.
        /// </summary>
        private void ThrowAwayPB_Click(object sender, System.EventArgs e)
        {
            PictureBox PB = sender as PictureBox;

            // The current image is disposed before the switch. A Tag that matches no case leaves
            // the box holding that disposed image, which is then passed to the save step.
            PB.Image.Dispose();

            switch ((string)PB.Tag)
            {
                // The two cleanup tags pass a version number, 1 or 2, to the same raw-data
                // generator. The fitting tags each call their own generator, always at 700 by 500.
                case "cleanupversion1":
                    PB.Image = LADRlib.Processing.CleanUp.CleanUpTests.GenerateTestPlot_RawData(700, 500, 1);
                    break;
                case "cleanupversion2":
                    PB.Image = LADRlib.Processing.CleanUp.CleanUpTests.GenerateTestPlot_RawData(700, 500, 2);
                    break;
                case "linear":
                    PB.Image = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Linear(700, 500);
                    break;
                case "exp":
                    PB.Image = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Exponential(700, 500);
                    break;
                case "exp_zeros":
                    PB.Image = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_ExponentialZeros(700, 500);
                    break;
                case "exp_zeros_quant":
                    PB.Image = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_ExponentialQuantized(700, 500);
                    break;
                case "poly2":
                    PB.Image = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Poly2(700, 500);
                    break;
                case "poly3":
                    PB.Image = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Poly3(700, 500);
                    break;
            }

            SavePBImagetoDesktop(PB);
        }

        /// <summary>
        /// Opens the form-layout test dialog with the current profile and project, and disposes it
        /// once the dialog closes.
        /// </summary>
        private void formLayoutTestToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (LorsaNor.Test T = new LorsaNor.Test(FormProfile, FormProject))
                T.ShowDialog();
        }

        private void openPersistedProjectAndProfileFolderToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The path is created first, and then Process.Start is handed the same path name to
            // open.
            LADRlib.ProjectManager.CreatePreviousProjectPath();

            System.Diagnostics.Process.Start(LADRlib.ProjectManager.PreviousProjectPathname);
        }

        /// <summary>
        /// Saves a clone of the current profile to a file chosen by the user.
        /// </summary>
        private void saveAProfileCloneToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The clone is taken before the dialog opens, so it holds the profile as it was at the
            // moment the menu item was clicked.
            Profile Working = FormProfile.Clone();

            if (saveFileDialog_ProfileFiles.ShowDialog(this) == DialogResult.OK)
            {
                ActivityIndicator AI = new ActivityIndicator("saving cloned profile", this);
                // The activity indicator stays up while SaveAs runs and is closed by CTH.Close on
                // both the success and failure paths.
                CrossThreadHelper CTH = new CrossThreadHelper(AI);

                string Msg;
                if (!ProfileManager.SaveAs(Working, saveFileDialog_ProfileFiles.FileName, out Msg))
                {
                    // Unlike the project clone handlers, a failure here is reported through the
                    // action log, and only when a project is loaded.
                    if (FormProject != null)
                        FormProject.AddToActionLog(ErrorLevel.Lv3_CriticalError, "The cloned profile could not be saved to that file." + System.Environment.NewLine + System.Environment.NewLine
                            + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                            + Msg + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", true, true);
                }

                CTH.Close();
            }

            Working = null;
        }

        /// <summary>
        /// Saves a full clone of the current project. The light item below does the same with
        /// LightClone, and both report failures in a pop-up dialog.
        /// </summary>
        private void deepToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Project Working = FormProject.Clone();

            if (saveFileDialog_ProjectFiles.ShowDialog(this) == DialogResult.OK)
            {
                ActivityIndicator AI = new ActivityIndicator("saving project clone", this);
                CrossThreadHelper CTH = new CrossThreadHelper(AI);

                string Msg;
                if (!ProjectManager.SaveAs(Working, saveFileDialog_ProjectFiles.FileName, out Msg))
                    CrossThreadDialogManager.ShowPopUp(this, "The cloned project could not be saved to that file." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Msg + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                CTH.Close();
            }

            Working = null;
        }

        /// <summary>
        /// Differs from the deep handler only in calling LightClone instead of Clone.
        /// </summary>
        private void lightToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Project Working = FormProject.LightClone();

            if (saveFileDialog_ProjectFiles.ShowDialog(this) == DialogResult.OK)
            {
                ActivityIndicator AI = new ActivityIndicator("saving project clone", this);
                CrossThreadHelper CTH = new CrossThreadHelper(AI);

                string Msg;
                if (!ProjectManager.SaveAs(Working, saveFileDialog_ProjectFiles.FileName, out Msg))
                    CrossThreadDialogManager.ShowPopUp(this, "The cloned project could not be saved to that file." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Msg + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                CTH.Close();
            }

            Working = null;
        }

        /// <summary>
        /// Same steps as the linear handler, with the Tag "exp_zeros_quant" selecting the quantised
        /// exponential test plot.
        /// </summary>
        private void exponentialQuantisedCloseToZeroToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (System.Drawing.Bitmap BMP = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_ExponentialQuantized(700, 500))
            {
                using (PictureBox PB = new PictureBox())
                {
                    PB.Tag = "exp_zeros_quant";
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    PB.Click += ThrowAwayPB_Click;

                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Exponential Fit Test - Click to Update");
                }
            }
        }

        /// <summary>
        /// Same steps as the linear handler, with the Tag "poly3" selecting the third-order
        /// polynomial test plot.
        /// </summary>
        private void polyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (System.Drawing.Bitmap BMP = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Poly3(700, 500))
            {
                using (PictureBox PB = new PictureBox())
                {
                    PB.Tag = "poly3";
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    PB.Click += ThrowAwayPB_Click;

                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Poly3 Fit - Click to Update");
                }
            }
        }

        /// <summary>
        /// Same steps as the linear handler, with the Tag "poly2" selecting the second-order
        /// polynomial test plot.
        /// </summary>
        private void pol2ToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (System.Drawing.Bitmap BMP = LADRlib.MathLib.FittingTestRoutines.GenerateTestPlot_Poly2(700, 500))
            {
                using (PictureBox PB = new PictureBox())
                {
                    PB.Tag = "poly2";
                    PB.SizeMode = PictureBoxSizeMode.CenterImage;
                    PB.Dock = DockStyle.Fill;
                    PB.BackColor = System.Drawing.Color.White;
                    PB.Image = BMP;

                    PB.Click += ThrowAwayPB_Click;

                    SavePBImagetoDesktop(PB);

                    ThrowAwayObjects.Forms.ShowThrowAwayForm(this, PB, "Poly2 Fit - Click to Update");
                }
            }
        }

        /// <summary>
        /// Undoes every spike removal in the project and then refreshes the GUI so the restored
        /// data is shown.
        /// </summary>
        private void clearDetectedSpikesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FormProject.UndoAndResetAllSpikes();

            RefreshGUIElements();
        }

        private void clearAndRunDetectionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The reset comes first so detection works on the restored data and not on data from
            // which spikes were already removed.
            FormProject.UndoAndResetAllSpikes();
            FormProject.DetectAndRemoveAllSpikes(SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);

            RefreshGUIElements();
        }

        /// <summary>
        /// Opens the spike debug form. Its NewProjectProfile event is routed to the general
        /// handler, so a project or profile produced there reaches this form.
        /// </summary>
        private void debugSpikeDetectionToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (LorsaNor.Processing.SpikeDebugForm F = new LorsaNor.Processing.SpikeDebugForm(FormProfile, FormProject))
            {
                ActionLogWorkaround();

                F.NewProjectProfile += GENERAL_FORM_NewProjectProfile;

                F.ShowDialog();
            }
        }

        private void interferencesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (LorsaNor.InterferenceEstimates F = new LorsaNor.InterferenceEstimates())
            {
                // Init is called before ShowDialog so the estimates form is set up before it
                // becomes visible.
                F.Init();
                F.ShowDialog();
            }
        }

        private void generateAutomaticTimeperiodsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FormProject.GenerateAutomaticTimePeriods();

            RefreshGUIElements();
        }

        /// <summary>
        /// Flips the library-wide AUTOMATIC_MODE flag. The flag is static, so the change applies to
        /// everything that reads it and not only to this form.
        /// </summary>
        private void switchOperationModesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LADRlibSystem.AUTOMATIC_MODE = !LADRlibSystem.AUTOMATIC_MODE;
            RefreshGUIElements();
        }

        /// <summary>
        /// Opens the mass colour table viewer as a modal dialog owned by this form.
        /// </summary>
        private void viewMassColourTableToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            using (LorsaNor.Development.ColourTables F = new LorsaNor.Development.ColourTables(FormProfile, FormProject))
                F.ShowDialog(this);
        }

        private void cloneSaveLoadTestToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CheckAndCompareProjects(FormProject);
        }

        /// <summary>
        /// Runs a round-trip test on a project: save, clone, save the clone, compare, reload both,
        /// save both again and compare. It passes only if all three file comparisons match.
        /// </summary>
        private void CheckAndCompareProjects(Project OriginalProject)
        {
            ActivityIndicator AI = new ActivityIndicator("performing project unit testing", this);
            CrossThreadHelper CTH = new CrossThreadHelper(AI);

            string Message;

            // Four separate temporary files hold the original save, the clone save, the resaved
            // original and the resaved clone.
            string SaveFilename1 = System.IO.Path.GetTempFileName();
            string SaveFilename2 = System.IO.Path.GetTempFileName();

            string SaveFilename3 = System.IO.Path.GetTempFileName();
            string SaveFilename4 = System.IO.Path.GetTempFileName();

            // Each step writes its "n/9" text to TaskControl.Message before it starts, so the
            // activity indicator shows how far the test has got.
            TaskControl.Message = "1/9 saving project";
           // Every save uses the XML format, so the later comparisons check the file contents byte
           // for byte.
           if (!ProjectManager.SaveProject(OriginalProject, SaveFilename1, out Message, FileSaveType.XML, false))
           {
                CrossThreadDialogManager.ShowPopUp(this, "The original project could not be saved to a temporary file." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Message + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
           }

            TaskControl.Message = "2/9 cloning project";
            Project CloneProject = OriginalProject.Clone();

            TaskControl.Message = "3/9 saving cloned project";
            if (!ProjectManager.SaveProject(CloneProject, SaveFilename2, out Message, FileSaveType.XML, false))
            {
                CrossThreadDialogManager.ShowPopUp(this, "The cloned project could not be saved to a temporary file." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Message + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            TaskControl.Message = "4/9 comparing files";
            // The first comparison checks the clone. If Clone dropped or changed anything, its
            // saved file would differ from the original's.
            if (!FilesContentsAreEqual(SaveFilename1, SaveFilename2))
            {
                CrossThreadDialogManager.ShowPopUp(this, "The files on disk are not the same. Fail at first comparison (bug in clone).", "File Comparison Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            TaskControl.Message = "5/9 reading original";
            // Both files are loaded back so that the last two comparisons cover loading as well as
            // saving.
            if (!ProjectManager.LoadProject(SaveFilename1, out Message, out Project Project1))
            {
                CrossThreadDialogManager.ShowPopUp(this, "Unable to load the original file back." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Message, "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            TaskControl.Message = "6/9 reading clone";
            if (!ProjectManager.LoadProject(SaveFilename2, out Message, out Project Project2))
            {
                CrossThreadDialogManager.ShowPopUp(this, "Unable to load the cloned file back." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Message, "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            TaskControl.Message = "7/9 saving project again";
            if (!ProjectManager.SaveProject(Project1, SaveFilename3, out Message, FileSaveType.XML, false))
            {
                CrossThreadDialogManager.ShowPopUp(this, "The original project could not be saved to a temporary file." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Message + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            TaskControl.Message = "8/9 saving cloned project again";
            if (!ProjectManager.SaveProject(Project2, SaveFilename4, out Message, FileSaveType.XML, false))
            {
                CrossThreadDialogManager.ShowPopUp(this, "The cloned project could not be saved to a temporary file." + System.Environment.NewLine + System.Environment.NewLine
                        + "The error message was:" + System.Environment.NewLine + System.Environment.NewLine
                        + Message + System.Environment.NewLine + System.Environment.NewLine + "Nothing has been saved.", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            TaskControl.Message = "9/9 comparing files again";
            // The second comparison checks that the clone's saved data survives a load and save
            // just as the original's does.
            if (!FilesContentsAreEqual(SaveFilename3, SaveFilename4))
            {
                CrossThreadDialogManager.ShowPopUp(this, "The files on disk are not the same. Fail at second comparison (bug in clone).", "File Comparison Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The third comparison checks that one load and save of the original gives back
            // exactly the first file. Together with the earlier checks, all four files are then
            // identical.
            if (!FilesContentsAreEqual(SaveFilename1, SaveFilename3))
            {
                CrossThreadDialogManager.ShowPopUp(this, "The files on disk are not the same. Fail at third comparison (bug in save/load cycle).", "File Comparison Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The indicator is closed and the temporary files are deleted only on this passing
            // path, after every comparison has matched.
            CTH.Close();

            System.IO.File.Delete(SaveFilename1);
            System.IO.File.Delete(SaveFilename2);
            System.IO.File.Delete(SaveFilename3);
            System.IO.File.Delete(SaveFilename4);

            CrossThreadDialogManager.ShowPopUp(this, "ALL GOOD! The clone/save/load/save test has passed.", "Test Passed", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Profile counterpart of the project round-trip test, run on the current profile.
        /// </summary>
        private void profileToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            CheckAndCompareProfiles(FormProfile);
        }
    }
}
