/*
 * Drives the data file loader window and the dialogs it opens, reaching its private members by
 * name through UI helpers. Each test makes a fresh profile and project, opens the loader on them
 * and then checks the project or profile. The tests cover a mass list typed for one file format
 * reaching the loaded file's options, a template choice filled down across entries, and the
 * element or mass number chosen in a dialog for a mass that lacks one. Dialogs are answered by
 * handlers registered before the call that opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.Misc;
using LorsaNor;
using LorsaNor.FileLoading;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The dialogs and option panels of the data file loader and the timing template manager,
    /// through the windows that open them.
    /// </summary>
    public class FileLoadingDialogTests
    {
        public FileLoadingDialogTests()
        {
            // Relative paths such as data/import are resolved from the test binaries' folder, so
            // the current directory is set there before any file is read.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        private static string DataPath(string Name)
        {
            // Resolves against the current directory set in the constructor and returns an
            // absolute path.
            return Path.GetFullPath(Path.Combine("data", "import", Name));
        }

        /// <summary>
        /// A mass as a data file may give it (without element or mass number), with one reading.
        /// </summary>
        private static void AddMass(Project Pr, Isotope Mass)
        {
            // The reading is added while LoadingData is set; clearing it and calling NewDataLoaded
            // afterwards completes the load.
            Pr.ProjectData.LoadingData = true;
            DataPoint Point = new DataPoint(0.5, 100);
            Point.DwellTime = 0.01;
            Pr.ProjectData.Add(Mass, Point);
            Pr.ProjectData.LoadingData = false;
            Pr.ProjectData.NewDataLoaded();
        }

        [Fact]
        public void MassListTypedIntoTheNuRunPanelLetsRunFilesLoad()
        {
            Profile P = ProfileManager.New();
            using (FileLoaderForm Loader = new FileLoaderForm(P, ProjectManager.New(P)))
            {
                Loader.Show();
                ComboBox Format = UI.Field<ComboBox>(Loader, "cbDataFileFormat");
                ComboBox Company = UI.Field<ComboBox>(Loader, "icbICPCompany");
                // Picks the first company whose format list contains the Nu RUN format, then
                // selects that format by its display name.
                Company.SelectedIndex = ICPCompanies.CompanyList.FindIndex(c => c.FileFormats.Contains(DataFileFormats.NuInstruments_NPRUN_v1));
                Format.SelectedItem = DataFileFormatsHelper.GetName(DataFileFormats.NuInstruments_NPRUN_v1);
                // Refreshes the window for the chosen format before the format panel's text box is
                // looked up.
                Loader.UpdateGUI();

                // The RUN file names no masses: they are typed one a line into the format's panel.
                TextBox MassList = UI.Find<TextBox>(Loader, "tbMassList");
                MassList.Text = "Li7,IC" + Environment.NewLine + "Na23";
                // Line breaks in the typed list are stored as '~' in the profile option, so
                // "Li7,IC", a newline and "Na23" become "Li7,IC~Na23".
                Assert.Equal("Li7,IC~Na23", Loader.FormProfile.Options.GetOption("Profile.FileLoading.NuInstruments_NPRUN.MassList").StringValue);

                // The file array is wrapped in an object array so it is passed as the method's
                // single argument, not spread as its argument list.
                UI.Call(Loader, "ProcessListOfFilesAsync", new object[] { new[] { DataPath("nu_nprun.run") } });
                // A file that reads cleanly goes straight on into the project.
                Assert.True(UI.WaitFor(() => Loader.FormProject.OriginalDataFiles.Count > 0));
                Assert.Equal("Li7,IC~Na23", Loader.FormProject.OriginalDataFiles[0].LoadingOptions.SupplementaryMassList);
            }
        }

        [Fact]
        public void NoTemplateFilledDownReachesEveryPickedEntry()
        {
            Profile P = ProfileManager.New();
            using (FileLoaderForm Loader = new FileLoaderForm(P, ProjectManager.New(P)))
            {
                Loader.Show();
                // Casting to object has the same effect as the object array in the Nu RUN test:
                // the string array is passed as one argument.
                UI.Call(Loader, "ProcessListOfFilesAsync", (object)new[] { Path.Combine("data", "steps", "std.csv"), Path.Combine("data", "steps", "unk.csv") });
                Assert.True(UI.WaitFor(() => Loader.FormProject.OriginalDataFiles.Count == 2));
                // "<No Template>" is picked for the first entry and filled down over both.
                Loader.FormProject.OriginalDataFiles[0].SetTimingTemplateName(0, "");
                BrightIdeasSoftware.ObjectListView Entries = UI.Field<BrightIdeasSoftware.ObjectListView>(Loader, "olvFileEntryList");
                // Both entries are selected so the fill down covers them.
                Entries.SelectedObjects = Loader.FormProject.AllFileTemplates;
                UI.Handle(Loader, "fillDownTimingTemplateToolStripMenuItem_Click");
                // The empty name is the No Template choice set on the first entry.
                Assert.Equal("", Loader.FormProject.OriginalDataFiles[1].GetTimingTemplateName(0));
            }
        }

        [Fact]
        public void ElementChosenForAMassWithoutOneIsApplied()
        {
            Profile P = ProfileManager.New();
            using (FileLoaderForm Loader = new FileLoaderForm(P, ProjectManager.New(P)))
            {
                AddMass(Loader.FormProject, new Isotope(40m));
                // The handler is registered before CheckMassesAndElements opens the chooser, and
                // Verify is called after that call returns.
                ModalDialog<ElementChooserForm> Dialog = new ModalDialog<ElementChooserForm>(D =>
                {
                    ListBox Candidates = UI.Find<ListBox>(D, "lbCandidates");
                    // Picks the candidate whose text names Calcium, wherever it sits in the list.
                    Candidates.SelectedIndex = Candidates.Items.Cast<string>().ToList().FindIndex(s => s.Contains("Calcium"));
                    UI.Item(D, "tsbOK").PerformClick();
                });
                UI.Call(Loader, "CheckMassesAndElements");
                Dialog.Verify();
                Assert.Equal(new Isotope(ElementSymbol.Ca, 40), Loader.FormProject.ProjectData.Masses[0].Element);
            }
        }

        [Fact]
        public void MassNumberChosenForAnElementIsAppliedAndRemembered()
        {
            Profile P = ProfileManager.New();
            using (FileLoaderForm Loader = new FileLoaderForm(P, ProjectManager.New(P)))
            {
                AddMass(Loader.FormProject, new Isotope(ElementSymbol.Pb));
                ModalDialog<MassChooserForm> Dialog = new ModalDialog<MassChooserForm>(D =>
                {
                    UI.Find<NumericUpDown>(D, "nudMassNumber").Value = 208;
                    UI.Item(D, "tsbOK").PerformClick();
                });
                UI.Call(Loader, "CheckMassesAndElements");
                Dialog.Verify();
                Assert.Equal(new Isotope(ElementSymbol.Pb, 208), Loader.FormProject.ProjectData.Masses[0].Element);
                // The choice is kept in the profile, so the next load maps the mass by itself.
                Assert.Equal(new Isotope(ElementSymbol.Pb, 208), Loader.FormProfile.MassMappings.GetMapping(new Isotope(ElementSymbol.Pb)).TargetMass);
            }
        }
    }
}
