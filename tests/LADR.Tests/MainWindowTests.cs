using System.Windows.Forms;
using LADR;
using LADRlib;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The main window as the program opens it.</summary>
    public class MainWindowTests
    {
        [Fact]
        public void MainWindowOpensOnANewProfileAndProjectWithOnlyTheDataStepOpen()
        {
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();

            using (LADRMainForm Main = new LADRMainForm())
            {
                Main.Show();
                Application.DoEvents();

                Assert.NotNull(Main.FormProfile);
                Assert.NotNull(Main.FormProject);
                Assert.Same(Main.FormProfile, Main.FormProject.CurrentWorkingProfile);

                // A project with no data: only the data files step can be used.
                Control FileLoading = Main.Controls["gbFileLoading"];
                Assert.True(FileLoading.Enabled);
                foreach (string Step in new[] { "gbLogbook", "gbQS", "gbTimePeriods", "gbAnalysisLog", "gbInterferences", "gbBackgrounds", "gbImages", "gbCalibrations", "gbAnalysisLogReview", "gbResults" })
                    Assert.False(Main.Controls[Step].Enabled, Step);

                // Seven columns of equal boxes with equal gaps, the first box as tall as two
                // boxes of its neighbour column and the gap between them.
                Control LogBook = Main.Controls["gbLogbook"];
                Control Backgrounds = Main.Controls["gbBackgrounds"];
                Control Results = Main.Controls["gbResults"];
                int Gap = LogBook.Left - FileLoading.Right;
                Assert.True(Gap >= 1);
                Assert.Equal(FileLoading.Width, LogBook.Width);
                Assert.Equal(FileLoading.Left + 7 * FileLoading.Width + 6 * Gap, Results.Right);
                Assert.Equal(FileLoading.Top, LogBook.Top);
                Assert.Equal(FileLoading.Bottom, Backgrounds.Bottom);

                Main.Close();
            }
        }
    }
}
