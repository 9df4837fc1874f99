/*
 * These tests save and reopen projects and profiles through ProjectManager and ProfileManager in a
 * temporary folder per test instance, which Dispose deletes. Helpers build a profile with one
 * reference material and a project with two isotopes, five points each. They also write XML
 * copies, which IO.FilesContentsAreEqual compares. The project format test changes a program-wide
 * option and restores it in finally. The tests also check the managers' CurrentWorkingFilename
 * after opening a file.
 */
using System;
using System.IO;
using System.Threading;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.MathLib;
using LADRlib.Util;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// Saving and opening projects (.la) and profiles (.pfl) as the Project and Profile menus do.
    /// "Equal" is judged as the program's own clone/save/load check does: both are saved as XML and
    /// the files must match byte for byte.
    /// </summary>
    public class ProjectAndProfileFileTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits with no hyphens, and xUnit makes a new instance
        /// for each test, so no two tests share a folder.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "ladr_files_" + Guid.NewGuid().ToString("N"));

        public ProjectAndProfileFileTests()
        {
            Directory.CreateDirectory(Dir);
            // bin7zip, datafiles and support are found relative to the program's folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        public void Dispose()
        {
            // The recursive delete removes every file the test wrote.
            Directory.Delete(Dir, true);
        }

        private string InDir(string Name)
        {
            return Path.Combine(Dir, Name);
        }

        private static Profile NewProfileWithAnRM()
        {
            Profile P = ProfileManager.New();
            // NewSRM adds the reference material named "New RM", which NewProjectWithData clones
            // from index 0.
            P.NewSRM();
            return P;
        }

        private static Project NewProjectWithData(Profile P)
        {
            Project Pr = ProjectManager.New(P);
            Pr.ProjectData.LoadingData = true;
            foreach (Isotope Mass in new[] { new Isotope(ElementSymbol.Si, 29), new Isotope(ElementSymbol.Ca, 43) })
            {
                for (int i = 0; i < 5; i++)
                {
                    // Sample times run 0.25, 0.75 … 2.25 s with counts 1000 to 1040; two isotopes
                    // give the 10 points the reopen test expects.
                    DataPoint Point = new DataPoint(0.25 + i * 0.5, 1000 + 10 * i);
                    Point.DwellTime = 0.01;
                    Point.SweepNumber = i + 1;
                    Pr.ProjectData.Add(Mass, Point);
                }
            }
            Pr.ProjectData.LoadingData = false;
            Pr.StandardReferenceMaterials.LazyAdd(P.StandardReferenceMaterials.StandardReferenceMaterials[0].Clone());
            // Opening a project sorts its mass colours; start sorted so the
            // comparison sees only what the file carries.
            Pr.MassPlottingParams.MassAppearances.Sort();
            return Pr;
        }

        private string SaveAsXml(Project Pr, string Name)
        {
            string Filename = InDir(Name);
            // The save always uses plain XML, whatever the configured format, so copies are
            // compared in one form.
            Assert.True(ProjectManager.SaveProject(Pr, Filename, out string Error, IO.FileSaveType.XML, false), Error);
            return Filename;
        }

        [Theory]
        [InlineData("XML7ZIP")]
        [InlineData("XML")]
        [InlineData("BIN")]
        public void ProjectSavedAndReopenedEqualsTheOriginal(string Format)
        {
            // This is a program-wide option, so it is restored in finally even when an assertion
            // fails.
            ModularOption FormatOption = LADRlibSystem.SystemConfig.Options.GetOption("Program.ProjectFileFormat");
            string PreviousFormat = FormatOption.StringValue;
            FormatOption.Set(Format);
            try
            {
                Profile P = NewProfileWithAnRM();
                Project Original = NewProjectWithData(P);
                // A period taken out of the Si29 calibration of setup "QS1".
                QuantSetup QS = new QuantSetup { UniqueName = "QS1" };
                MassRatioResultKey Si29 = new MassRatioResultKey(new Isotope(ElementSymbol.Si, 29));
                // The period 0.5–1.5 s holds the points at 0.75 and 1.25 s.
                Original.Calibrations.ExcludeTimeperiod(QS, Si29, new TimePeriod(0.5, 1.5));
                string Filename = InDir("saved.la");

                Assert.True(ProjectManager.SaveAs(Original, Filename, out string Error), Error);
                // The detected type of the written file must match the configured format, which
                // shows SaveAs followed the option.
                Assert.Equal(Format, IO.DetermineFileType(Filename).ToString());
                Assert.True(ProjectManager.Open(out Project Reopened, P, Filename, out Error), Error);

                // Opening a project makes its file the current working file.
                Assert.Equal(Filename, ProjectManager.CurrentWorkingFilename);
                Assert.Equal(10, Reopened.ProjectData.NumDataPoints);
                Assert.True(Reopened.Calibrations.ExclusionPeriods.IsExcluded(QS, Si29, new TimePeriod(0.5, 1.5)));
                Assert.True(IO.FilesContentsAreEqual(SaveAsXml(Original, "original.xml"), SaveAsXml(Reopened, "reopened.xml")));
            }
            finally
            {
                FormatOption.Set(PreviousFormat);
            }
        }

        [Fact]
        public void ProjectSavedCompressedWhileARecoveryFileIsSavedIsWhole()
        {
            Profile P = NewProfileWithAnRM();
            Project Large = ProjectManager.New(P);
            Large.ProjectData.LoadingData = true;
            // There are 200000 points 0.01 s apart with counts cycling from 1000 to 1099, enough
            // to keep the compressed save running while the second save starts.
            for (int i = 0; i < 200000; i++)
                Large.ProjectData.Add(new Isotope(ElementSymbol.Si, 29), new DataPoint(0.25 + i * 0.01, 1000 + i % 100) { DwellTime = 0.01 });
            Large.ProjectData.LoadingData = false;
            string Filename = InDir("large.la");
            bool Saved = false;
            string Error = null;
            // The large save runs on its own thread so the second save can run during it.
            Thread Saving = new Thread(() => Saved = ProjectManager.SaveProject(Large, Filename, out Error, IO.FileSaveType.XML7ZIP, false));
            Saving.Start();
            // Once 7za has made the file the project streams into it; the autosave's recovery file starts then.
            while (Saving.IsAlive && !File.Exists(InDir("~SAVING~large.la")))
                Thread.Sleep(1);
            Assert.True(ProjectManager.SaveProject(ProjectManager.New(P), InDir("recovery.la"), out string RecoveryError, IO.FileSaveType.XML7ZIP, false), RecoveryError);
            Saving.Join();

            Assert.True(Saved, Error);
            Assert.True(ProjectManager.LoadProject(Filename, out Error, out Project Reopened), Error);
            // Every point survives the overlapping save.
            Assert.Equal(200000, Reopened.ProjectData.NumDataPoints);
        }

        /// <summary>
        /// Two runs carried in as the file loader does it. The second starts where the first ends,
        /// so its times are sums; one of them (60.9939 for Ca43) Mono writes with too few digits.
        /// </summary>
        private static Project LoadedProject(Profile P)
        {
            Project Pr = ProjectManager.New(P);
            // Files are imported into a separate project that uses profile P; only its
            // OriginalDataFiles pass to Pr, which then builds timing templates, loads the data and
            // fills its log book in that order.
            Project HoldingPen = new Project { CurrentWorkingProfile = P };
            string[] Runs = { Path.Combine("data", "clone", "run1.csv"), Path.Combine("data", "clone", "run2.csv") };
            Assert.True(HoldingPen.ImportDataFiles(Runs, DataFileFormats.Agilent_MassHunter_v1, out int Bad, out string Error), Error);
            Pr.AddDataFiles(HoldingPen.OriginalDataFiles);
            Assert.True(Pr.AutomaticTimingTemplates(out Error), Error);
            Assert.True(Pr.LoadData(out Error), Error);
            Pr.LogBookAutoPopulation();
            return Pr;
        }

        [Fact]
        public void CloneSavesAsTheOriginalAndOnlyTheLightCloneSharesTheData()
        {
            Project Original = LoadedProject(NewProfileWithAnRM());

            Project Deep = Original.Clone();
            Project Light = Original.LightClone();

            string Saved = SaveAsXml(Original, "original.xml");
            Assert.True(IO.FilesContentsAreEqual(Saved, SaveAsXml(Deep, "deep.xml")));
            Assert.True(IO.FilesContentsAreEqual(Saved, SaveAsXml(Light, "light.xml")));
            Assert.NotSame(Original.ProjectData, Deep.ProjectData);
            // Only the light clone shares the data object; both clones save to the same bytes as
            // the original.
            Assert.Same(Original.ProjectData, Light.ProjectData);
            // Even the light clone holds its own reference-material collection.
            Assert.NotSame(Original.StandardReferenceMaterials, Light.StandardReferenceMaterials);
        }

        [Fact]
        public void ProfileSavedAndReopenedSavesTheSame()
        {
            Profile Original = NewProfileWithAnRM();
            string First = InDir("first.pfl");
            string Second = InDir("second.pfl");

            Assert.True(ProfileManager.SaveAs(Original, First, out string Error), Error);
            Assert.True(ProfileManager.Open(out Profile Reopened, First, out Error), Error);
            Assert.Equal(First, ProfileManager.CurrentWorkingFilename);
            Assert.Equal("New RM", Reopened.StandardReferenceMaterials.GetUniqueNameList()[0]);
            // The new profile's table of two interferences survives the file.
            Assert.Equal(2, Reopened.InterferenceTable.TableOfInterferences.Count);
            Assert.True(ProfileManager.SaveAs(Reopened, Second, out Error), Error);

            // A profile saved, opened and saved again gives the same bytes.
            Assert.True(IO.FilesContentsAreEqual(First, Second));
        }

        [Fact]
        public void ShippedDefaultProfileOpensWithoutBecomingTheWorkingFile()
        {
            string DefaultProfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "support", "default_profile.pfl");

            Assert.True(ProfileManager.OpenDefault(out Profile P, DefaultProfile, out string Error), Error);

            // Unlike Open, OpenDefault leaves no current working file.
            Assert.Null(ProfileManager.CurrentWorkingFilename);
            Assert.Equal(100, P.Options.GetOption("Profile.FileLoading.DefaultDataFileTimeGap").IntegerValue);
            Assert.NotNull(ProjectManager.New(P));
        }

        [Fact]
        public void OpeningAFileThatIsNotAProjectOrProfileReportsIt()
        {
            string Text = InDir("notes.la");
            // The file has a project extension but holds plain text.
            File.WriteAllText(Text, "These are not the files you are looking for.");
            Profile P = ProfileManager.New();

            // A failed open returns false, a null project and the message "Unknown file format.".
            Assert.False(ProjectManager.Open(out Project Pr, P, Text, out string Error));
            Assert.Null(Pr);
            Assert.Equal("Unknown file format.", Error);

            string ProjectFile = InDir("project.la");
            Assert.True(ProjectManager.SaveAs(ProjectManager.New(P), ProjectFile, out Error), Error);
            // A real project file is rejected when opened as a profile, with an error starting
            // "Not a profile file".
            Assert.False(ProfileManager.Open(out Profile NotAProfile, ProjectFile, out Error));
            Assert.Null(NotAProfile);
            Assert.StartsWith("Not a profile file", Error);
        }
    }
}
