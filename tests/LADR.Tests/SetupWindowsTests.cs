/*
 * These tests drive the reference-material, quantification-setup and timing-template managers
 * through their own buttons, editors and list controls, then check what the managers hand out
 * through NewProjectProfile. Each UI test follows the same order: a ModalDialog handler for the
 * editor is prepared, the manager's button that opens the editor is pressed, Verify is called, and
 * the manager's save button raises the event that fills the captured result. Small helpers find
 * buttons by field name, locate list and grid cells, and send synthetic mouse input. The GeoReM
 * test serves the import's pages from a local HTTP listener on a background thread and collects
 * every request for checking.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.SRM;
using LADRlib.Util;
using LorsaNor;
using LorsaNor.Controls;
using LorsaNor.FileLoading;
using LorsaNor.QuantSetups;
using LorsaNor.RMs;
using LorsaNor.SRMs;
using Xunit;
using static LADR.Tests.DialogTests;

namespace LADR.Tests
{
    /// <summary>
    /// The managers of reference materials, quantification setups and timing templates, driven as
    /// a user does: New or Edit opens the editor, the editor's own controls are used, Save hands
    /// the copies back to the manager and the manager's Save hands them on.
    /// </summary>
    public class SetupWindowsTests
    {
        public SetupWindowsTests()
        {
            // Test data is read through relative "data" paths, so the working folder must be the
            // test binaries' folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // The configuration is static and shared, so it is read only once, by whichever test
            // instance finds none loaded.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        /// <summary>
        /// Item is a field name on Owner. A ToolStripItem is clicked as such; any other value is
        /// cast to Button, so a field of another type throws InvalidCastException.
        /// </summary>
        private static void Press(object Owner, string Item)
        {
            object Field = UI.Field<object>(Owner, Item);
            if (Field is ToolStripItem T) T.PerformClick();
            else ((Button)Field).PerformClick();
        }

        private static Point CellCentre(ObjectListView List, object Row, string Column)
        {
            // First throws if Row is not shown in the list, and likewise below if no column has
            // this header text.
            OLVListItem Item = List.Items.Cast<OLVListItem>().First(I => I.RowObject == Row);
            int Index = List.Columns.Cast<ColumnHeader>().First(C => C.Text == Column).Index;
            // In a WinForms ListView, the bounds of sub-item 0 span the whole row, so the first
            // column's cell is rebuilt from the row's position and that column's width.
            Rectangle Cell = Index > 0 ? Item.SubItems[Index].Bounds : new Rectangle(Item.Bounds.X, Item.Bounds.Y, List.Columns[0].Width, Item.Bounds.Height);
            // The centre uses integer halves; for a cell at (10, 20) sized 81 × 17 this gives (50,
            // 28).
            return new Point(Cell.Left + Cell.Width / 2, Cell.Top + Cell.Height / 2);
        }

        private static void Mouse(Control C, string Method, Point At, int Clicks = 1)
        {
            // A Clicks value of 0 gives a button-less event, used below as a plain pointer move;
            // any other value is a left-button event with that click count.
            Raise(C, Method, new MouseEventArgs(Clicks == 0 ? MouseButtons.None : MouseButtons.Left, Clicks, At.X, At.Y, 0));
        }

        private static void ClickElements(PeriodicTableControl Table, params ElementSymbol[] Elements)
        {
            // The element boxes are laid out when the table is painted.
            var Shown = UI.Field<List<ElementSymbol>>(Table, "AllElements");
            // The table is repainted on each poll until its element list is filled, which fails
            // the test if WaitFor gives up.
            Assert.True(UI.WaitFor(() => { Table.Refresh(); return Shown.Count > 0; }));
            var Boxes = UI.Field<List<Rectangle>>(Table, "AllElementsHitBoxes");
            foreach (ElementSymbol E in Elements)
            {
                // The hit-box list runs parallel to the element list, so an element's index in one
                // picks its box in the other.
                Rectangle Box = Boxes[Shown.IndexOf(E)];
                Point Centre = new Point(Box.Left + Box.Width / 2, Box.Top + Box.Height / 2);
                // Each element gets a hover at the centre of its box before the click at the same
                // point.
                Mouse(Table, "OnMouseMove", Centre, 0);
                Mouse(Table, "OnMouseClick", Centre);
            }
        }

        private static void TypeIntoCell(DataGridView Grid, int Row, int Column, string Text)
        {
            // The cell is made current first because BeginEdit works on the current cell.
            Grid.CurrentCell = Grid.Rows[Row].Cells[Column];
            Grid.BeginEdit(true);
            // The text goes into the grid's editing control and EndEdit commits it, so the grid's
            // own parsing of typed input runs.
            Grid.EditingControl.Text = Text;
            Grid.EndEdit();
        }

        private static double WeightPercent(SRM RM, ElementSymbol E)
        {
            // Single throws if the material lacks the element or lists it twice.
            return RM.Compositions.Single(C => C.Element.Symbol == E).WeightPercent.Number;
        }

        [Fact]
        public void ReferenceMaterialMadeInTheEditorReachesTheProfileWithItsConcentrations()
        {
            Profile Saved = null;
            using (RMmanager Manager = new RMmanager(ProfileManager.New(), new Project(), false))
            {
                // The handler keeps the profile that the manager's save passes on; the assertions
                // below read only that profile.
                Manager.NewProjectProfile += (s, e) => Saved = e.NewProfile;
                Manager.Show();
                Press(Manager, "tsbAddSRM_Profile");

                // The handler is set up before the Edit button is pressed, because that button
                // opens the editor as a modal dialog.
                var Editor = new ModalDialog<SRMeditform>(E =>
                {
                    SRMconfigurator Config = AllControls(E).OfType<SRMconfigurator>().Single();
                    TextBox Name = UI.Find<TextBox>(Config, "tbUniqueName");
                    Name.Text = "GLASS_A";
                    UI.Find<TextBox>(Config, "tbAliases").Text = "STD, STD2";
                    // The name's Validated handler is raised by hand, since no focus change
                    // happens in the test.
                    Raise(Name, "OnValidated", EventArgs.Empty);
                    TabControl Tabs = UI.Find<TabControl>(Config, "tabControl1");
                    Tabs.SelectedTab = UI.Find<TabPage>(Config, "tpElements");
                    ClickElements(UI.Find<PeriodicTableControl>(Config, "periodicTableControl1"), ElementSymbol.Na, ElementSymbol.Ca);

                    // Concentrations are typed in µg/g, the unit the grid starts in.
                    Tabs.SelectedTab = UI.Find<TabPage>(Config, "tpCompositions");
                    DataGridView Grid = UI.Find<DataGridView>(Config, "dgvCompositions");
                    // Clicking Na then Ca gives grid rows in that order, so row 0 is sodium and
                    // row 1 is calcium.
                    Assert.Equal(new[] { "Na", "Ca" }, Grid.Rows.Cast<DataGridViewRow>().Select(R => Convert.ToString(R.Cells[0].Value)));
                    // Column 1 holds the value in µg/g: 99400 µg/g is 99400 / 10000 = 9.94 wt%, as
                    // asserted below.
                    TypeIntoCell(Grid, 0, 1, "99400");
                    TypeIntoCell(Grid, 1, 1, "81480");
                    // Column 2 of the Ca row gets 1100 µg/g, which comes back as a positive error
                    // of 0.11 wt%.
                    TypeIntoCell(Grid, 1, 2, "1100");
                    Press(E, "toolStripButton11");
                });
                Press(Manager, "btnEditSRM_Profile");
                Editor.Verify();
                Press(Manager, "toolStripButton2");
            }

            // Saved stays null unless the manager's save raised NewProjectProfile, and then this
            // line throws.
            SRM Glass = Saved.StandardReferenceMaterials.GetByName("GLASS_A");
            // The aliases typed as "STD, STD2" are split at the comma, and the space after it is
            // dropped.
            Assert.Equal(new[] { "STD", "STD2" }, Glass.KnownAliases);
            Assert.Equal(9.94, WeightPercent(Glass, ElementSymbol.Na), 6);
            Assert.Equal(8.148, WeightPercent(Glass, ElementSymbol.Ca), 6);
            Assert.Equal(0.11, Glass.Compositions.Single(C => C.Element.Symbol == ElementSymbol.Ca).WeightPercent.Error.PositiveError, 6);
        }

        [Fact]
        public void OxideConcentrationTypedInTheEditorKeepsTheElementsShareOfTheOxide()
        {
            // What the editor's grid does with a value typed in "wt% oxide": two sodium atoms
            // are 74.2 % of the mass of Na2O.
            Composition Na = new Composition(ElementSymbol.Na);
            Na.SetCompositionValue("13.4", CompositionDisplayType.WeightPercentCompound);
            // Here 13.4 wt% Na2O × 0.742 gives 9.943 wt% Na, which falls inside the asserted
            // range.
            Assert.InRange(Na.WeightPercent.Number, 9.94, 9.95);
        }

        /// <summary>
        /// A stand-in for the GeoReM web site on this machine: the list of materials, the page
        /// that links the chosen material's file, and the file.
        /// </summary>
        private static HttpListener StartGeoReM(out string Address, List<string> Requests)
        {
            // Listening on port 0 makes the operating system pick a free port; the probe is
            // stopped at once so that HttpListener can bind that port.
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            Address = "http://127.0.0.1:" + Port + "/";
            HttpListener Server = new HttpListener();
            Server.Prefixes.Add(Address);
            Server.Start();
            // GetContext blocks until a request arrives. Closing the server makes it throw one of
            // the two caught exceptions, which ends the loop.
            new Thread(() =>
            {
                while (Server.IsListening)
                {
                    HttpListenerContext Call;
                    try { Call = Server.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    string Path = Call.Request.Url.AbsolutePath;
                    // Requests is locked because this thread adds to it while the test thread may
                    // read it.
                    lock (Requests) Requests.Add(Call.Request.HttpMethod + " " + Path);
                    string Body;
                    // The list page, the page with the download link, and every other path that
                    // serves the CSV file are chosen by path alone, so any file link the client
                    // follows gets the same file.
                    if (Path == "/sample_query_pref.asp")
                        Body = "<html><form><select name=\"refnames\" size=\"9\"><option value=\"GLASS-C\">GLASS-C glass</option></select></form></html>";
                    else if (Path == "/sample_query_pref_txt.asp")
                        Body = "<html><body>The file is ready: <a href=\"javascript:checkIE('/files/GLASS-C.csv','GLASS-C.csv')\">download</a></body></html>";
                    else
                        Body = File.ReadAllText(System.IO.Path.Combine("data", "rm", "georem_glass_c.csv"));
                    byte[] Bytes = Encoding.UTF8.GetBytes(Body);
                    Call.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                    Call.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return Server;
        }

        [Fact]
        public void GeoReMImportAsksTheServerNamedInTheProgramSettings()
        {
            List<string> Requests = new List<string>();
            HttpListener Server = StartGeoReM(out string Address, Requests);
            // The import reads its server address from this option, so it is pointed at the local
            // listener and restored in the finally block.
            ModularOption ServerOption = LADRlibSystem.SystemConfig.Options.GetOption("Program.GeoReMServer");
            string Previous = ServerOption.StringValue;
            ServerOption.Set(Address);
            try
            {
                using (RMmanager Manager = new RMmanager(ProfileManager.New(), new Project(), false))
                {
                    Manager.Show();
                    // The confirmation question is answered before the import button is pressed,
                    // so the answer is ready when the question appears.
                    UI.AnswerMessage("Import from GeoReM?", DialogResult.Yes);
                    var Chooser = new ModalDialog<RMimportChooser>(C =>
                    {
                        // The chooser is told to select every offered material and then to import
                        // them.
                        Click(C, "All");
                        Click(C, "Import");
                    });
                    Press(Manager, "tsbImport_GeoRem");
                    // The import is done only when the material exists and no ProgressIndicator is
                    // left on the manager, so the test waits for both.
                    Assert.True(UI.WaitFor(() => Manager.FormProfile.StandardReferenceMaterials.GetByName("GLASS-C glass") != null
                        && !Manager.Controls.OfType<ProgressIndicator>().Any()));
                    Chooser.Verify();

                    SRM Glass = Manager.FormProfile.StandardReferenceMaterials.GetByName("GLASS-C glass");
                    Assert.Equal(0.0515, WeightPercent(Glass, ElementSymbol.Sr), 6);
                    // CaO is given; calcium is 71.5 % of the oxide's mass.
                    Assert.InRange(WeightPercent(Glass, ElementSymbol.Ca), 8.17, 8.19);
                    // The expected sequence is the list page, a POST for the link page, then the
                    // file fetched twice.
                    Assert.Equal(new[] { "GET /sample_query_pref.asp", "POST /sample_query_pref_txt.asp", "GET /files/GLASS-C.csv", "GET /files/GLASS-C.csv" }, Requests);
                }
            }
            finally
            {
                // The previous server setting is put back even if an assertion fails, so later
                // tests see the configuration unchanged.
                ServerOption.Set(Previous);
                Server.Close();
            }
        }

        [Fact]
        public void GenericTextImportTakesConcentrationsAboveAHundredInTotalAsMicrogramsPerGram()
        {
            ProjectSRMs RMs = ProfileManager.New().StandardReferenceMaterials;

            // Error is passed as the failure message, so a failed import reports its own reason.
            Assert.True(RMs.ImportSRMs(new[] { Path.Combine("data", "rm", "GLASS_B.csv") }, SRM.ImportType.GenericText, out string Error), Error);

            SRM Glass = RMs.GetByName("GLASS_B");
            // Because the file's total exceeds 100, its values are read as µg/g and divided by
            // 10000; 0.0426 wt% Pb is 426 µg/g.
            Assert.Equal(8.148, WeightPercent(Glass, ElementSymbol.Ca), 6);
            Assert.Equal(0.0426, WeightPercent(Glass, ElementSymbol.Pb), 6);
            Assert.Equal(0.18, Glass.Compositions.Single(C => C.Element.Symbol == ElementSymbol.Na).WeightPercent.Error.PositiveError, 6);
        }

        /// <summary>
        /// A project with Na, Ca and Sr measured and a standard of GLASS_A in the log book.
        /// </summary>
        private static Project ProjectWithAStandard(Profile P)
        {
            Project Pr = ProjectManager.New(P);
            // The three isotopes are added while LoadingData is set and it is cleared afterwards.
            Pr.ProjectData.LoadingData = true;
            foreach (Isotope Mass in new[] { new Isotope(ElementSymbol.Na, 23), new Isotope(ElementSymbol.Ca, 43), new Isotope(ElementSymbol.Sr, 88) })
                Pr.ProjectData.Add(Mass, new DataPoint(1, 100) { DwellTime = 0.1 });
            Pr.ProjectData.LoadingData = false;
            SRM Glass = new SRM { UniqueName = "GLASS_A" };
            // These values are in µg/g, the same as GLASS_A in the first test: Na 99400 ± 1800, Ca
            // 81480 ± 1100, Sr 515.5 ± 0.5.
            Glass.Compositions.Add(new Composition(ElementSymbol.Na, 99400, 1800));
            Glass.Compositions.Add(new Composition(ElementSymbol.Ca, 81480, 1100));
            Glass.Compositions.Add(new Composition(ElementSymbol.Sr, 515.5, 0.5));
            Pr.StandardReferenceMaterials.LazyAdd(Glass);
            // The span from 0 to 10 contains the single reading at time 1. SRMName ties the entry
            // to GLASS_A, and the type set next makes it a calibration standard.
            LogBookEntry Standard = new LogBookEntry { SampleName = "STD", SampleSpan = new TimePeriod(0, 10), SRMName = "GLASS_A" };
            Standard.SetType(SampleType.CalibrationStandard);
            Pr.LogBookLedger.Log.Add(Standard);
            return Pr;
        }

        [Fact]
        public void SetupMadeInTheEditorReachesTheProjectAndIsCopiedToTheProfile()
        {
            Profile P = ProfileManager.New();
            Project SavedProject = null;
            Profile SavedProfile = null;
            using (QSmanager Manager = new QSmanager(P, ProjectWithAStandard(P), false))
            {
                Manager.NewProjectProfile += (s, e) => { SavedProject = e.NewProject; SavedProfile = e.NewProfile; };
                Manager.Show();
                Press(Manager, "tsbProject_New");

                var Editor = new ModalDialog<QSeditform>(E =>
                {
                    QSconfigurator Config = AllControls(E).OfType<QSconfigurator>().Single();
                    // WorkingQS is the editor's copy, and each of its units is edited below
                    // through the table.
                    QuantSetup QS = UI.Field<QuantSetup>(Config, "WorkingQS");
                    UI.Find<TabControl>(Config, "tcQSMain").SelectedTab = UI.Find<TabPage>(Config, "tpTraces");
                    ObjectListView Table = UI.Find<ObjectListView>(Config, "olvQSTable_CalStds");
                    foreach (QuantSetupUnit Unit in QS.QuantSetups)
                    {
                        // The internal standard is picked from the cell's drop-down; clicking
                        // the next cell ends the edit.
                        Mouse(Table, "OnMouseDoubleClick", CellCentre(Table, Unit, "Internal Standard"), 2);
                        ComboBox Masses = AllControls(Table).OfType<ComboBox>().Single();
                        // The drop-down's entries are matched by their text, and 43Ca is the
                        // calcium isotope added in ProjectWithAStandard.
                        Masses.SelectedIndex = Masses.Items.Cast<object>().ToList().FindIndex(M => M.ToString() == "43Ca");
                        Mouse(Table, "OnMouseDown", CellCentre(Table, Unit, "Analyte"));
                        // A mouse-down on the GLASS_A column cell selects that material for the
                        // unit, as the assertion on StandardReferenceMaterials shows.
                        Mouse(Table, "OnMouseDown", CellCentre(Table, Unit, "GLASS_A"));
                    }
                    // The first entry of comboBox1 is picked; the assertions below expect the
                    // calculation type IS.
                    UI.Find<ComboBox>(Config, "comboBox1").SelectedIndex = 0;
                    Press(E, "toolStripButton2");
                });
                Press(Manager, "tsbProject_Edit");
                Editor.Verify();

                // Every project setup is selected so that the copy button passes all of them to
                // the profile.
                UI.Find<ObjectListView>(Manager, "olvProjectQSes").SelectedObjects = Manager.FormProject.QuantificationSetups.QuantSetups;
                Press(Manager, "btnCopyToProfile");
                Press(Manager, "toolStripButton2");
            }

            QuantSetup Made = SavedProject.QuantificationSetups.QuantSetups.Single();
            Assert.Equal(QuantCalcType.IS, Made.QuantCalculationType);
            Assert.All(Made.QuantSetups, U => Assert.Equal(new Isotope(ElementSymbol.Ca, 43), U.InternalStandard));
            Assert.All(Made.QuantSetups, U => Assert.Equal(new[] { "GLASS_A" }, U.StandardReferenceMaterials));
            // Validation needs both saved objects, since the setup names a profile material and
            // project masses.
            Assert.Equal(ValidationResult.OK, Made.Validate(SavedProfile, SavedProject, out string Problems));
            Assert.Equal(Made.UniqueName, SavedProfile.QuantificationSetups.QuantSetups.Single().UniqueName);
        }

        [Fact]
        public void TimingTemplateEditedInTheEditorStaysWithItsDataFiles()
        {
            Profile P = ProfileManager.New();
            Project HoldingPen = new Project { CurrentWorkingProfile = P };
            // The files are imported into a separate project and then added to Pr, which gives Pr
            // the data to build its automatic timing template.
            Assert.True(HoldingPen.ImportDataFiles(new[] { Path.Combine("data", "import", "agilent_masshunter.csv") }, DataFileFormats.Agilent_MassHunter_v1, out int Bad, out string Error), Error);
            Project Pr = ProjectManager.New(P);
            Pr.AddDataFiles(HoldingPen.OriginalDataFiles);
            Assert.True(Pr.AutomaticTimingTemplates(out Error), Error);
            // The automatic step must make exactly one template, whose name is kept in order to
            // check that the rename replaced it.
            string OldName = Pr.TimingTemplates.TimingTemplates.Single().UniqueName;

            Project Saved = null;
            using (TTmanager Manager = new TTmanager(P, Pr, false))
            {
                Manager.NewProjectProfile += (s, e) => Saved = e.NewProject;
                Manager.Show();
                // The template is selected in the project list so that the Edit button opens it.
                UI.Find<ObjectListView>(Manager, "olvProjectTTs").SelectedObjects = Manager.FormProject.TimingTemplates.TimingTemplates;

                var Editor = new ModalDialog<TTeditform>(E =>
                {
                    TTconfigurator Config = AllControls(E).OfType<TTconfigurator>().Single();
                    TimingTemplate TT = UI.Field<TimingTemplate>(Config, "WorkingTT");
                    TextBox Name = UI.Find<TextBox>(Config, "tbName");
                    Name.Text = "Li and Na";
                    Raise(Name, "OnValidated", EventArgs.Empty);
                    ObjectListView Table = UI.Find<ObjectListView>(Config, "olvTimingTemplateEntryTable");
                    // A click on the dwell-time cell opens a text box inside the table, which is
                    // found next.
                    Mouse(Table, "OnMouseClick", CellCentre(Table, TT.TimingInfo[0], "Dwell Time (ms)"));
                    TextBox Dwell = AllControls(Table).OfType<TextBox>().Single();
                    Dwell.Text = "20";
                    // Pressing Enter commits the typed 20 ms, which is stored as 0.020 s.
                    Raise(Dwell, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    // Jump times are computed after the new dwell time is in, so they use the
                    // changed dwell.
                    Press(Config, "btnComputeJumpTimesSimple");
                    UI.Find<TextBox>(Config, "tbNotes").Text = "dwell times checked";
                    Press(E, "tsbSave");
                });
                Press(Manager, "tsbProject_Edit");
                Editor.Verify();
                Press(Manager, "toolStripButton2");
            }

            TimingTemplate Edited = Saved.TimingTemplates.GetTemplateByName("Li and Na");
            Assert.True(Saved.IsTimingTemplateAssigned(Edited));
            Assert.Equal("dwell times checked", Edited.Notes);
            // The renamed template replaces the automatic one rather than being added beside it.
            Assert.Null(Saved.TimingTemplates.GetTemplateByName(OldName));
            Assert.Equal(0.020, Edited.TimingInfo[0].DwellTime, 9);
            // The sweep left after both dwell times is shared out as equal jump times.
            double Jump = (Edited.SweepTime - Edited.TimingInfo.Sum(T => T.DwellTime)) / 2;
            Assert.All(Edited.TimingInfo, T => Assert.Equal(Jump, T.JumpTime, 9));
        }
    }
}
