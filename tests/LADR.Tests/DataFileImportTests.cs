/*
 * Imports sample files of each instrument format through the loader's steps and checks the masses,
 * times, sweep numbers, dwell times and readings that reach the project data. It also covers
 * bad-file reporting, gaps between untimed entries, timestamped entries, abridged Tofware exports,
 * XML round trips, and the sorting and shifting of files. Import parses the files in a holding
 * project, carries them into a second project and builds the timing templates. Load is kept
 * separate so that a test can change a timing gap in between. NewProfile supplies default options
 * plus the mass list that Nu Plasma RUN files need.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.Util;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// Instrument files carried into a project the way the file loader does it: ImportDataFiles into
    /// a holding project, AddDataFiles into the project, automatic timing templates, LoadData.
    /// </summary>
    public class DataFileImportTests
    {
        public DataFileImportTests()
        {
            // The periodic table and ncdump are found relative to the current folder, as beside LADR.exe.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        private static string DataPath(string Name)
        {
            // Relative to the current folder, which the constructor sets to the test binaries'
            // folder.
            return Path.Combine("data", "import", Name);
        }

        private static Profile NewProfile()
        {
            Profile P = new Profile();
            // Starts from the default profile options, among which GetOption finds the RUN file
            // mass list.
            P.Options = ModularOptionDefaults.GetProfileDefaults();
            // Nu Plasma RUN files hold no mass list; it is given as a profile option.
            P.Options.GetOption("Profile.FileLoading.NuInstruments_NPRUN.MassList").Set("Li7,IC~Na23");
            return P;
        }

        private static Project Import(Profile P, DataFileFormats Format, params string[] Files)
        {
            // A failing import passes its error text as the assertion message, so the cause shows
            // in the test output.
            Project HoldingPen = new Project { CurrentWorkingProfile = P };
            Assert.True(HoldingPen.ImportDataFiles(Files, Format, out int NumBadFiles, out string Errors), Errors);
            Project FormProject = new Project { CurrentWorkingProfile = P };
            // The parsed files move into a fresh project with the same profile, as the file loader
            // does.
            FormProject.AddDataFiles(HoldingPen.OriginalDataFiles);
            // The timing templates are built here, before LoadData, so that callers can still
            // change them.
            Assert.True(FormProject.AutomaticTimingTemplates(out string ErrorMessage), ErrorMessage);
            return FormProject;
        }

        private static Project Load(Project FormProject)
        {
            Assert.True(FormProject.LoadData(out string ErrorMessage), ErrorMessage);
            return FormProject;
        }

        private static string Label(Isotope Mass)
        {
            // Gives "Li7", or just "7" when the format carries no element symbol; this matches the
            // "7,23" cases in the data below.
            return (Mass.Symbol == ElementSymbol.Empty ? "" : Mass.Symbol.ToString()) + Mass.A.ToString();
        }

        /// <summary>
        /// Arguments are: the file, the format, the expected mass labels in order, whether readings
        /// are compared as CPS or as raw counts, the expected dwell of the first point, and the
        /// ancillary series whose three points are checked when the key is not null.
        /// </summary>
        [Theory]
        [InlineData("agilent_chemstation.csv", DataFileFormats.Agilent_ChemStation_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("agilent_masshunter.csv", DataFileFormats.Agilent_MassHunter_v1, "Li7,Na23", false, 0.0475, null)]
        [InlineData("agilent_batch/Sample1.d/Sample1.csv", DataFileFormats.Agilent_MassHunterBatch_v1, "Li7,Na23", false, 0.04, null)]
        [InlineData("perkinelmer.xl", DataFileFormats.PerkinElmer_XLFile_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("perkinelmer.rep", DataFileFormats.PerkinElmer_REPFile_v1, "Li7,Na23", false, 0.010, null)]
        [InlineData("perkinelmer.nc", DataFileFormats.PerkinElmer_NetCDF_v1, "7,23", true, 0.04, null)]
        [InlineData("thermo_xseries.csv", DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("thermo_icapq.csv", DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1, "Li7,Na23", true, 0.010, null)]
        [InlineData("thermo_icaptq.csv", DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1, "Li7,Na23", true, 0.010, null)]
        [InlineData("thermo_icap_ic.csv", DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1, "Li7,Na23", true, 0.030, null)]
        [InlineData("thermo_element.txt", DataFileFormats.ThermoFisher_ElementTXT_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("thermo_element.fin2", DataFileFormats.ThermoFisher_ElementFIN2_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("thermo_neptune.exp", DataFileFormats.ThermoFisher_Neptune_v1, "Li7,Na23", true, 0.1, null)]
        [InlineData("thermo_neptune.fin2", DataFileFormats.ThermoFisher_NeptuneFIN2_v1, "Li7,Na23", true, 0.1, null)]
        [InlineData("analytikjena.csv", DataFileFormats.AnalytikJena_CSVFile_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("analytikjena.prn", DataFileFormats.AnalytikJena_PRNFile_v1, "Li7,Na23", false, 0.0475, null)]
        [InlineData("tofwerk_2018.08.24-16h30m45s_avg.csv", DataFileFormats.TOFWERK_Tofware_v2, "Li7,Na23", false, 0.1, null)]
        [InlineData("tofwerk_v3.csv", DataFileFormats.TOFWERK_Tofware_v3, "Li7,Na23", false, 0.1, "TOFWERK-TOTAL-ION-COUNTS")]
        [InlineData("nu_attom.csv", DataFileFormats.NuInstruments_AttomTRA_v1, "Li7,Na23", true, 0.0475, null)]
        [InlineData("nu_np2.csv", DataFileFormats.NuInstruments_NP2TRA_v1, "7,23", true, 0.1, null)]
        [InlineData("nu_nprun.run", DataFileFormats.NuInstruments_NPRUN_v1, "Li7,Na23", true, 0.1, null)]
        public void InstrumentFileLandsInProjectData(string File, DataFileFormats Format, string Masses, bool ReadingsAreCPS, double Dwell, string AncillaryKey)
        {
            // Every file holds three sweeps 0.1 s apart; Li7 reads 100, 110, 120 and Na23 200, 210, 220.
            Project P = Load(Import(NewProfile(), Format, DataPath(File)));

            // The masses must come out in the order the file lists them.
            Assert.Equal(Masses, string.Join(",", P.ProjectData.Masses.Select(dl => Label(dl.Element))));
            Assert.All(P.ProjectData.Masses, dl => Assert.Equal(3, dl.MassData.Count));
            List<DataPoint> First = P.ProjectData.Masses[0].MassData;
            // Spacing is compared to three decimals, so both gaps must be 0.1 s within about
            // 0.0005.
            Assert.Equal(0.1, First[1].TimePoint - First[0].TimePoint, 3);
            Assert.Equal(0.1, First[2].TimePoint - First[1].TimePoint, 3);
            // Sweep numbers run from 1 and count across the project, not per file.
            Assert.Equal(new long[] { 1, 2, 3 }, First.Select(dp => dp.ProjectSweepNumber).ToArray());
            Assert.Equal(Dwell, First[0].DwellTime, 6);
            // Rounding to six places lets values that differ only by floating error match 100, 110
            // and 120.
            double[] Readings = First.Select(dp => ReadingsAreCPS ? dp.GetCPSdbl() : dp.Counts.Number).ToArray();
            Assert.Equal(new[] { 100.0, 110.0, 120.0 }, Readings.Select(r => Math.Round(r, 6)).ToArray());

            // A single file with one entry must give exactly one metadata entry, holding all three
            // sweeps.
            FileEntryMetaData Entry = Assert.Single(P.GetAllFileEntryMetaDataEntries());
            Assert.Equal(3, Entry.NumberOfSweeps);
            if (AncillaryKey != null)
            {
                // The ancillary series under the given key must hold one value per sweep.
                Assert.Equal(3, P.AncillaryData.Data.Single(a => a.KEY == AncillaryKey).Data.Count);
            }
        }

        [Fact]
        public void MalformedFileIsReportedAsBad()
        {
            Project HoldingPen = new Project { CurrentWorkingProfile = NewProfile() };
            // One malformed file is imported together with one good file in a single call.
            bool AllGood = HoldingPen.ImportDataFiles(new[] { DataPath("malformed_agilent.csv"), DataPath("agilent_chemstation.csv") },
                DataFileFormats.Agilent_ChemStation_v1, out int NumBadFiles, out string Errors);

            Assert.False(AllGood);
            // Only the malformed file counts as bad, and the error text names it and contains
            // "Time [Sec]".
            Assert.Equal(1, NumBadFiles);
            Assert.Contains("malformed_agilent.csv", Errors);
            Assert.Contains("Time [Sec]", Errors);
            // The good file is still kept in the holding project.
            Assert.Equal("agilent_chemstation.csv", Assert.Single(HoldingPen.OriginalDataFiles).AspectGetFilename);
        }

        [Fact]
        public void EntriesWithoutTimestampFollowAfterTheirGap()
        {
            // The same untimed file is imported twice, so the templates are all additive and the
            // second entry's time follows the first's.
            Project P = Import(NewProfile(), DataFileFormats.Agilent_ChemStation_v1, DataPath("agilent_chemstation.csv"), DataPath("agilent_chemstation.csv"));
            Assert.Equal(FileTemplateListTimingType.AllAdditive, P.FileTemplateListTimingType);
            // A 10 s gap is set on the first file's timing before loading.
            P.OriginalDataFiles[0].SetTimingGap(0, 10);
            Load(P);

            List<FileEntryMetaData> Entries = P.GetAllFileEntryMetaDataEntries();
            Assert.Equal(2, Entries.Count);
            // The second entry must start between 10 and 10.1 s after the first one ends.
            Assert.InRange(Entries[1].Span.StartTime - Entries[0].Span.EndTime, 10.0, 10.1);
            // The single break point sits midway across the gap; for example, an end at 0.2 and a
            // start at 10.25 put it at 5.225.
            Assert.Equal(Entries[0].Span.EndTime + (Entries[1].Span.StartTime - Entries[0].Span.EndTime) / 2, Assert.Single(P.GetDataFileBreakPoints()), 9);
            // The fourth point, the first of the second entry, continues the numbering as sweep 4.
            Assert.Equal(4, P.ProjectData.Masses[0].MassData[3].ProjectSweepNumber);
            // A lookup by the second entry's exact span must return that same entry object.
            Assert.Same(Entries[1], P.GetMetaDataByTimespan(new LADRlib.MathLib.TimePeriod(Entries[1].Span.StartTime, Entries[1].Span.EndTime)));
        }

        [Fact]
        public void EntriesWithTimestampsKeepTheirTimeApart()
        {
            // Two samples of one run table, started one minute apart.
            Project P = Load(Import(NewProfile(), DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1, DataPath("thermo_xseries_two_samples.csv")));

            // Both samples carry timestamps, so the templates are absolute.
            Assert.Equal(FileTemplateListTimingType.AllAbsolute, P.FileTemplateListTimingType);
            List<DataPoint> Li = P.ProjectData.Masses[0].MassData;
            Assert.Equal(6, Li.Count);
            // Point 3 opens the second sample, and it sits 60 s after point 0.
            Assert.Equal(60.0, Li[3].TimePoint - Li[0].TimePoint, 6);
            Assert.Equal(new[] { "Sample1", "Sample2" }, P.GetAllFileEntryMetaDataEntries().Select(m => m.Name).ToArray());
        }

        [Fact]
        public void TofwareExportIsAbridgedToTheSectionsLoadingNeeds()
        {
            Project HoldingPen = new Project { CurrentWorkingProfile = NewProfile() };
            Assert.True(HoldingPen.ImportDataFiles(new[] { DataPath("tofwerk_v3.csv") }, DataFileFormats.TOFWERK_Tofware_v3, out int NumBadFiles, out string Errors), Errors);

            // The stored contents drop the Spectrum sections but keep the bslIntegr and
            // TotalIonCurrent sections.
            string Contents = HoldingPen.OriginalDataFiles[0].GetFileContentsAsString();
            Assert.DoesNotContain("Spectrum", Contents);
            Assert.Contains("bslIntegr", Contents);
            Assert.Contains("TotalIonCurrent", Contents);
        }

        [Fact]
        public void DataFileKeepsContentsAndTemplateNamesThroughXml()
        {
            Project P = Import(NewProfile(), DataFileFormats.PerkinElmer_REPFile_v1, DataPath("perkinelmer.rep"));
            // Serialising a DataFile and reading it back must keep its format, raw contents,
            // template name and entry name.
            XmlSerializer Serializer = new XmlSerializer(typeof(DataFile));
            StringWriter Writer = new StringWriter();
            Serializer.Serialize(Writer, P.OriginalDataFiles[0]);
            DataFile Copy = (DataFile)Serializer.Deserialize(new StringReader(Writer.ToString()));

            Assert.Equal(DataFileFormats.PerkinElmer_REPFile_v1, Copy.ExpectedFormat);
            Assert.Equal(P.OriginalDataFiles[0].GetFileContents(), Copy.GetFileContents());
            Assert.Equal(P.OriginalDataFiles[0].GetTimingTemplateName(0), Copy.GetTimingTemplateName(0));
            Assert.Equal("Sample1", Copy.GetFileTemplate(0).FileEntryName);
        }

        [Fact]
        public void FilesSortByNumberOrTimeAndShiftAsAGroup()
        {
            // Only the file names are set, because sorting and shifting use nothing else here.
            List<DataFile> Files = new[] { "run10.csv", "run2.csv", "Run1.csv" }.Select(n => new DataFile { Filename = n }).ToList();
            // The numeric order ranks 1, 2, 10 by number, whatever the case of the prefix.
            Files.Sort((x, y) => x.CompareToNumeric(y));
            Assert.Equal(new[] { "Run1.csv", "run2.csv", "run10.csv" }, Files.Select(f => f.Filename).ToArray());
            // The alphabetical order puts run10 before run2, because the character '1' sorts
            // before '2'.
            Files.Sort((x, y) => x.CompareToAlphabetical(y));
            Assert.Equal(new[] { "Run1.csv", "run10.csv", "run2.csv" }, Files.Select(f => f.Filename).ToArray());

            Project P = new Project();
            P.AddDataFiles(Files);
            // In [Run1, run10, run2], index 0 is already at the top and index 2 moves above run10,
            // so the call reports a change.
            Assert.True(P.ShiftDataFilesUp(new List<int> { 0, 2 }));
            Assert.Equal(new[] { "Run1.csv", "run2.csv", "run10.csv" }, P.OriginalDataFiles.Select(f => f.Filename).ToArray());
            // Indices 0 and 1 are already the top two, so nothing moves and the call returns
            // false.
            Assert.False(P.ShiftDataFilesToTop(new List<int> { 0, 1 }));
            // Moving index 0 to the bottom sends Run1 after run2 and run10.
            Assert.True(P.ShiftDataFilesToBottom(new List<int> { 0 }));
            Assert.Equal(new[] { "run2.csv", "run10.csv", "Run1.csv" }, P.OriginalDataFiles.Select(f => f.Filename).ToArray());
        }
    }
}
