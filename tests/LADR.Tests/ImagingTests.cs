using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.DataIO;
using LADRlib.LogBook;
using LADRlib.Processing.AutoTimePeriods;
using LADRlib.Processing.LaserTimes;
using LorsaNor.Imaging;
using LorsaNor.Processing;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The imaging steps of the main window on three line scans of the map "Map A" (100 µm beam
    /// at 200 µm/s, laser from 10.5 s to the end of each 25 s file) after a calibration spot. Na23
    /// reads 10000 × the line's number + 100 for each reading along the line; Ca43 is flat.
    /// </summary>
    public class ImagingTests : IDisposable
    {
        private readonly LADRMainForm Main;
        private static readonly string Folder = Path.Combine("data", "images");

        public ImagingTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Main = new LADRMainForm();
            Main.Show();
            Application.DoEvents();
            LoadLineScans();
        }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
        }

        /// <summary>
        /// The runs and their log book as the loader carries them in, with the laser times and
        /// analyses found as the time periods step finds them.
        /// </summary>
        private void LoadLineScans()
        {
            Main.FormProfile.NewSRM();
            Project P = Main.FormProject;
            Project HoldingPen = new Project { CurrentWorkingProfile = Main.FormProfile };
            string[] Runs = { "cal.csv", "line1.csv", "line2.csv", "line3.csv" };
            Assert.True(HoldingPen.ImportDataFiles(Runs.Select(r => Path.Combine(Folder, r)).ToArray(), DataFileFormats.Agilent_MassHunter_v1, out int Bad, out string Error), Error);
            P.AddDataFiles(HoldingPen.OriginalDataFiles);
            Assert.True(P.AutomaticTimingTemplates(out Error), Error);
            Assert.True(P.LoadData(out Error), Error);
            Assert.True(P.SetLogBookSourceFile(LogBookFormatType.Universal, Path.Combine(Folder, "universal_logbook.csv"), Main.FormProfile, out Error, false), Error);
            Assert.True(P.ReloadAlreadyLoadedLogBookFile(Main.FormProfile, out Error), Error);
            AutoLaserTimes.FindLaserTimesAutomatically(P);
            AutoTimePeriods.FindAutoTimePeriods(P, true, true);
        }

        private static float Brightness(Bitmap Image, int X, int Y)
        {
            Color C = Image.GetPixel(X, Y);
            Assert.Equal(255, C.A);
            return C.R + C.G + C.B;
        }

        [Fact]
        public void ImagesWindowMakesAMapOfTheLineScansAndSavesItsImages()
        {
            string SaveFolder = Path.Combine(Path.GetTempPath(), "ladr-images-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveFolder);
            try
            {
                ModalDialog<ImagesForm> Images = new ModalDialog<ImagesForm>(F =>
                {
                    ImagesSetupPanel Panel = UI.Field<ImagesSetupPanel>(F, "imagesSetupPanel1");
                    UI.Handle(Panel, "tsbAutoSamples_Click");
                    ObjectListView List = UI.Field<ObjectListView>(Panel, "olvImageList");
                    List.SelectedIndex = 0;
                    // 100 pixels a mm: each 100 µm scan line is 10 pixels high.
                    UI.Field<NumericUpDown>(UI.Field<ImageConfigurator>(Panel, "imageConfigurator1"), "nudResolution").Value = 100;

                    // The folder the save dialog is pointed at, accepted as the user's OK would.
                    SaveFileDialog Dialog = UI.Field<SaveFileDialog>(Panel, "saveFileDialog1");
                    Dialog.InitialDirectory = SaveFolder;
                    Dialog.FileName = Path.Combine(SaveFolder, "Save Here");
                    ModalDialog<Form> Save = new ModalDialog<Form>(D => D.AcceptButton.PerformClick(), D => D != F && D != Main);
                    UI.Handle(Panel, "tsbExportAll_Click");
                    Save.Verify();
                    UI.Handle(F, "ClickButtonSave");
                });
                UI.Handle(Main, "btnImagingSetup_Click");
                Images.Verify();

                LADRlib.Imaging.LAImage Map = Assert.Single(Main.FormProject.Images.ImageList);
                Assert.Equal("Map A", Map.Name);
                Assert.Equal(3, Map.ImageData.AnalysisHashCodes.Count);
                string MapFolder = Path.Combine(SaveFolder, "Map A [LOG]");
                Assert.Equal(new[] { "23Na.png", "43Ca.png", "Sum Data.png" }, Directory.GetFiles(MapFolder).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                using (Bitmap Na = new Bitmap(Path.Combine(MapFolder, "23Na.png")))
                {
                    Assert.Equal(30, Na.Height);
                    int Middle = Na.Width / 2;
                    // Each line reads more Na than the one before, and more along itself.
                    Assert.True(Brightness(Na, Middle, 5) < Brightness(Na, Middle, 15));
                    Assert.True(Brightness(Na, Middle, 15) < Brightness(Na, Middle, 25));
                    Assert.True(Brightness(Na, 15, 15) < Brightness(Na, Na.Width - 15, 15));
                }
            }
            finally
            {
                Directory.Delete(SaveFolder, true);
            }
        }

        [Fact]
        public void AutomaticImagesFindTheRowsOfALogBookListedOutOfTimeOrder()
        {
            // The same runs with a log book listing its samples last to first.
            Project P = Main.FormProject;
            Assert.True(P.SetLogBookSourceFile(LogBookFormatType.Universal, Path.Combine(Folder, "universal_logbook_reversed.csv"), Main.FormProfile, out string Error, false), Error);
            Assert.True(P.ReloadAlreadyLoadedLogBookFile(Main.FormProfile, out Error), Error);

            ModalDialog<TimePeriodsForm> TimePeriods = new ModalDialog<TimePeriodsForm>(F =>
            {
                UI.Handle(UI.Field<LaserTimesPanel>(F, "laserTimesPanel1"), "tsbAutoLaserTimes_Click");
                UI.WaitForWork(F);
                UI.Handle(F, "ClickButtonSave");
            });
            UI.Handle(Main, "btnTimePeriods_Click");
            TimePeriods.Verify();

            ModalDialog<ImagesForm> Images = new ModalDialog<ImagesForm>(F =>
            {
                UI.Handle(UI.Field<ImagesSetupPanel>(F, "imagesSetupPanel1"), "tsbAutoSamples_Click");
                UI.Handle(F, "ClickButtonSave");
            });
            UI.Handle(Main, "btnImagingSetup_Click");
            Images.Verify();

            Assert.Equal(3, Assert.Single(Main.FormProject.Images.ImageList).ImageData.AnalysisHashCodes.Count);
        }

        [Fact]
        public void ImagesReviewShowsTheProjectsMaps()
        {
            Main.FormProject.CreateMapsFromSamples();

            ModalDialog<ImagesReviewForm> Review = new ModalDialog<ImagesReviewForm>(F =>
            {
                Assert.Equal("Map A", ((LADRlib.Imaging.LAImage)UI.Field<ObjectListView>(F, "olvImages").SelectedObject).Name);
                SimpleImageViewer Viewer = UI.Field<SimpleImageViewer>(F, "simpleImageViewer1");
                // The summed data over 300 µm of three lines, at the image's 10 pixels a mm.
                Assert.False(UI.Field<Label>(Viewer, "lblErrorMessage").Visible);
                Assert.EndsWith("× 3 pixels", UI.Field<ToolStripLabel>(Viewer, "tslImageInfo").Text);
                F.Close();
            });
            UI.Handle(Main, "btnImagesReview_Click");
            Review.Verify();
        }
    }
}
