using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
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
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        private static string DataPath(string Name)
        {
            return Path.GetFullPath(Path.Combine("data", "import", Name));
        }

        /// <summary>
        /// A mass as a data file may give it (without element or mass number), with one reading.
        /// </summary>
        private static void AddMass(Project Pr, Isotope Mass)
        {
            Pr.ProjectData.LoadingData = true;
            DataPoint Point = new DataPoint(0.5, 100);
            Point.DwellTime = 0.01;
            Pr.ProjectData.Add(Mass, Point);
            Pr.ProjectData.LoadingData = false;
            Pr.ProjectData.NewDataLoaded();
        }

        private static void Click(Form Dialog, string Name)
        {
            foreach (ToolStrip Strip in Dialog.Controls.OfType<ToolStrip>())
            {
                if (Strip.Items.ContainsKey(Name))
                {
                    Strip.Items[Name].PerformClick();
                    return;
                }
            }
            throw new Exception("No tool strip item " + Name);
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
                Company.SelectedIndex = ICPCompanies.CompanyList.FindIndex(c => c.FileFormats.Contains(DataFileFormats.NuInstruments_NPRUN_v1));
                Format.SelectedItem = DataFileFormatsHelper.GetName(DataFileFormats.NuInstruments_NPRUN_v1);
                Loader.UpdateGUI();

                // The RUN file names no masses: they are typed one a line into the format's panel.
                TextBox MassList = UI.Find<TextBox>(Loader, "tbMassList");
                MassList.Text = "Li7,IC" + Environment.NewLine + "Na23";
                Assert.Equal("Li7,IC~Na23", Loader.FormProfile.Options.GetOption("Profile.FileLoading.NuInstruments_NPRUN.MassList").StringValue);

                UI.Call(Loader, "ProcessListOfFilesAsync", new object[] { new[] { DataPath("nu_nprun.run") } });
                // A file that reads cleanly goes straight on into the project.
                Assert.True(UI.WaitFor(() => Loader.FormProject.OriginalDataFiles.Count > 0));
                Assert.Equal("Li7,IC~Na23", Loader.FormProject.OriginalDataFiles[0].LoadingOptions.SupplementaryMassList);
            }
        }

        [Fact]
        public void ElementChosenForAMassWithoutOneIsApplied()
        {
            Profile P = ProfileManager.New();
            using (FileLoaderForm Loader = new FileLoaderForm(P, ProjectManager.New(P)))
            {
                AddMass(Loader.FormProject, new Isotope(40m));
                ModalDialog<ElementChooserForm> Dialog = new ModalDialog<ElementChooserForm>(D =>
                {
                    ListBox Candidates = UI.Find<ListBox>(D, "lbCandidates");
                    Candidates.SelectedIndex = Candidates.Items.Cast<string>().ToList().FindIndex(s => s.Contains("Calcium"));
                    Click(D, "tsbOK");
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
                    Click(D, "tsbOK");
                });
                UI.Call(Loader, "CheckMassesAndElements");
                Dialog.Verify();
                Assert.Equal(new Isotope(ElementSymbol.Pb, 208), Loader.FormProject.ProjectData.Masses[0].Element);
                // The choice is kept in the profile, so the next load maps the mass by itself.
                Assert.Equal(new Isotope(ElementSymbol.Pb, 208), Loader.FormProfile.MassMappings.GetMapping(new Isotope(ElementSymbol.Pb)).TargetMass);
            }
        }

        [Fact]
        public void TimingTemplateEditedInTheEditorIsHeldByTheManager()
        {
            Profile P = ProfileManager.New();
            Project Pr = ProjectManager.New(P);
            Project HoldingPen = ProjectManager.New(P);
            Assert.True(HoldingPen.ImportDataFiles(new[] { DataPath("agilent_masshunter.csv") }, DataFileFormats.Agilent_MassHunter_v1, out int NumBad, out string Errors), Errors);
            Pr.AddDataFiles(HoldingPen.OriginalDataFiles);
            Assert.True(Pr.AutomaticTimingTemplates(out string Error), Error);
            string Name = Pr.TimingTemplates.TimingTemplates.Single().UniqueName;

            using (TTmanager Manager = new TTmanager(P, Pr, false))
            {
                Manager.Show();
                ObjectListView ProjectTTs = UI.Field<ObjectListView>(Manager, "olvProjectTTs");
                ProjectTTs.SelectedObjects = ProjectTTs.Objects.Cast<object>().ToList();
                ModalDialog<TTeditform> Dialog = new ModalDialog<TTeditform>(D =>
                {
                    UI.Find<TextBox>(D, "tbName").Text = "Checked Template";
                    UI.Find<TextBox>(D, "tbNotes").Text = "dwell times checked";
                    Click(D, "tsbSave");
                });
                UI.Field<ToolStripButton>(Manager, "tsbProject_Edit").PerformClick();
                Dialog.Verify();

                TimingTemplate Held = Manager.FormProject.TimingTemplates.GetTemplateByName("Checked Template");
                Assert.NotNull(Held);
                Assert.Equal("dwell times checked", Held.Notes);
                Assert.Null(Manager.FormProject.TimingTemplates.GetTemplateByName(Name));
            }
        }
    }
}
