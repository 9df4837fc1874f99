/*
 * Exercises the RM manager form and project setup operations with xUnit. The RM manager tests open
 * the form on a project, click toolbar items and buttons found by control name, and then check the
 * project's reference material list, answering the confirmation box before any deletion. The setup
 * tests build a project through ProjectManager, add data points between LoadingData = true and
 * false, then rename a setup or derive composition rules from a chemical formula. The last test
 * calls MineralNorm.NormToFormula directly with two tolerances that bracket one composition. The
 * constructor prepares the working folder and configuration that the library calls rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.SRM;
using LorsaNor.RMs;
using Xunit;
using static LADR.Tests.DialogTests;

namespace LADR.Tests
{
    /// <summary>
    /// Reference materials added to and deleted from a project in the RM manager, and setups
    /// renamed in a project or given composition rules from a formula.
    /// </summary>
    public class ReferenceMaterialAndSetupTests
    {
        public ReferenceMaterialAndSetupTests()
        {
            // The working folder is set before configuration is read, so that paths read relative
            // to it resolve in the test binaries' folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // Configuration is read only while SystemConfig is still null, so tests in the same
            // process share the first one read.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        [Fact]
        public void ANewProjectRMTakesAFreeNameAndCanBeDeleted()
        {
            Project Pr = new Project();
            // The project already holds "New RM", so the add click below has to pick the next free
            // name, "New RM_1".
            Pr.StandardReferenceMaterials.LazyAdd(new SRM { UniqueName = "New RM" });
            using (RMmanager Manager = new RMmanager(new Profile(), Pr, false))
            {
                Manager.Show();
                UI.Item(Manager, "tsbAddSRM_Project").PerformClick();
                ProjectSRMs RMs = Manager.FormProject.StandardReferenceMaterials;
                Assert.Equal(new[] { "New RM", "New RM_1" }, RMs.StandardReferenceMaterials.Select(S => S.UniqueName));
                // The newly added RM is checked to carry an element system for U, which GetSystem
                // returns as non-null.
                Assert.NotNull(RMs.GetByName("New RM_1").GetSystem(ElementSymbol.U));

                ObjectListView List = AllControls(Manager).OfType<ObjectListView>().Single(L => L.Name == "olvProjectSRMs");
                // The delete button acts on the list's selected objects, so the new RM is selected
                // first and "New RM" is left untouched.
                List.SelectedObjects = new[] { RMs.GetByName("New RM_1") };
                // The deletion is confirmed in a message box.
                UI.AnswerMessage("Confirm Deletion", DialogResult.Yes);
                // The answer is registered before the click, because the confirmation box appears
                // during it.
                UI.Item(Manager, "btnDeleteSRM_Project").PerformClick();
                Assert.Equal(new[] { "New RM" }, RMs.StandardReferenceMaterials.Select(S => S.UniqueName));
            }
        }

        [Fact]
        public void TheFirstRowOfTheSortedListCopiesTheRMShownInIt()
        {
            Project Pr = new Project();
            Pr.StandardReferenceMaterials.LazyAdd(new SRM { UniqueName = "Zircon" });
            // Apatite is added after Zircon, so the sorted list's first row differs from the
            // project's first RM.
            Pr.StandardReferenceMaterials.LazyAdd(new SRM { UniqueName = "Apatite" });
            using (RMmanager Manager = new RMmanager(new Profile(), Pr, false))
            {
                Manager.Show();
                // The list is sorted by name, so its first row shows the RM added last.
                ObjectListView List = AllControls(Manager).OfType<ObjectListView>().Single(L => L.Name == "olvProjectSRMs");
                Assert.Equal("Apatite", List.Items[0].Text);
                List.Items[0].Selected = true;
                // The copy of the selected RM is named with the suffix "_Copy" and is appended
                // after the existing entries, which keep their order.
                UI.Item(Manager, "tsbProject_Copy").PerformClick();
                Assert.Equal(new[] { "Zircon", "Apatite", "Apatite_Copy" }, Manager.FormProject.StandardReferenceMaterials.StandardReferenceMaterials.Select(S => S.UniqueName));
            }
        }

        [Fact]
        public void RenamedSetupKeepsItsAnalyses()
        {
            Project Pr = ProjectManager.New(ProfileManager.New());
            Pr.ProjectData.LoadingData = true;
            // One Ca43 point at 1 s is enough for NewQS to have a mass to build a setup unit from.
            Pr.ProjectData.Add(new Isotope(ElementSymbol.Ca, 43), new DataPoint(1, 100) { DwellTime = 0.1 });
            Pr.ProjectData.LoadingData = false;
            LogBookEntry Sample = new LogBookEntry();
            Sample.SampleSpan = new TimePeriod(0, 10);
            Pr.LogBookLedger.Log.Add(Sample);
            QuantSetup QS = Pr.NewQS(Pr.CurrentWorkingProfile);
            // A second setup gives the rename below a name that is already taken.
            QuantSetup Other = Pr.NewQS(Pr.CurrentWorkingProfile);
            AnalysisLogEntry Analysis = new AnalysisLogEntry { Name = "A1" };
            Analysis.IntegrationPeriods.Add(new TimePeriod(2, 8));
            Analysis.QuantSetupName = QS.UniqueName;
            Pr.AnalysisLog.AddAnalysisLogEntry(Analysis);

            // A name in use is refused and changes nothing.
            Assert.False(Pr.RenameQS(QS.UniqueName, Other.UniqueName));
            // The refused rename leaves the analysis still pointing at the setup's old name.
            Assert.Equal(QS.UniqueName, Analysis.QuantSetupName);

            Assert.True(Pr.RenameQS(QS.UniqueName, "Zircon"));
            // Automatic project actions run after the rename with a default mask; the analysis
            // must still name the setup by its new name afterwards.
            Pr.PerformAutomaticProjectActions(new Project.AutoProjectActionMask());
            Assert.Equal("Zircon", Analysis.QuantSetupName);
            // The renamed setup is the same object found under the new name, not a replacement.
            Assert.Same(QS, Pr.QuantificationSetups.GetByName("Zircon"));
        }

        [Fact]
        public void RulesFromAFormulaCountEveryAtomOfEachElement()
        {
            Project Pr = ProjectManager.New(ProfileManager.New());
            Pr.ProjectData.LoadingData = true;
            // Ca, Al and Si are measured while O is not, which is why the formula yields three
            // rules rather than four.
            foreach (Isotope Mass in new[] { new Isotope(ElementSymbol.Ca, 43), new Isotope(ElementSymbol.Al, 27), new Isotope(ElementSymbol.Si, 29) })
                Pr.ProjectData.Add(Mass, new DataPoint(1, 100) { DwellTime = 0.1 });
            Pr.ProjectData.LoadingData = false;
            QuantSetup QS = Pr.NewQS(Pr.CurrentWorkingProfile);

            // Anorthite: Al is 2 M(Al) of M(CaAl2Si2O8), about 19.4 wt%; O is not measured and gets no rule.
            QS.Applicability.ChemicalFormula = "CaAl2Si2O8";
            QS.Applicability.SetRulesFromFormula(ApplicabilityRuleType.WeightPercent, QS);
            double Total = IsotopeHelper.GetMolarMass(ElementSymbol.Ca) + 2 * IsotopeHelper.GetMolarMass(ElementSymbol.Al)
                + 2 * IsotopeHelper.GetMolarMass(ElementSymbol.Si) + 8 * IsotopeHelper.GetMolarMass(ElementSymbol.O);
            Assert.Equal(3, QS.Applicability.CompInclusiveRules.Count);
            CompApplicabilityRule Al = QS.Applicability.CompInclusiveRules.Single(R => R.Components.Single() == ElementSymbol.Al);
            // The rule's limits are centred on the formula's weight percent, so their midpoint
            // equals 2 M(Al) / M(CaAl2Si2O8) x 100.
            Assert.Equal(2 * IsotopeHelper.GetMolarMass(ElementSymbol.Al) / Total * 100, (Al.LowerLimit + Al.UpperLimit) / 2, 6);
        }

        [Fact]
        public void AFormulaToleranceIsInPercentOfEachComponent()
        {
            // Forsterite Mg2SiO4 with Mg at 0.25 of 2/7 atoms (12.5 % low) and O 6.25 % high: a
            // mean deviation of 6.25 %.
            var Composition = new List<MineralNormConcentration>
            {
                new MineralNormConcentration(ElementSymbol.Mg, 0.25, ConcentrationType.MolFraction),
                new MineralNormConcentration(ElementSymbol.Si, 1.0 / 7, ConcentrationType.MolFraction),
                new MineralNormConcentration(ElementSymbol.O, 0.75 - 1.0 / 7, ConcentrationType.MolFraction),
            };
            // Mg is 0.25 against 2/7 (about 0.2857), Si matches 1/7 exactly, and O is about 0.6071
            // against 4/7 (about 0.5714); a tolerance of 10 lies above the resulting deviation and
            // 5 lies below it.
            Assert.True(MineralNorm.NormToFormula(Composition, "Mg2SiO4", 10));
            Assert.False(MineralNorm.NormToFormula(Composition, "Mg2SiO4", 5));
        }
    }
}
