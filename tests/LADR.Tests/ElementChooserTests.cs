/*
 * Builds a profile holding three reference materials and opens the reference material manager on
 * it. A handler waiting for the element chooser picks Si and Fe on the periodic table and
 * confirms. The manager's Find button, which opens that chooser, is then clicked, and the
 * materials left selected in the profile list are checked. With both elements to be held, only the
 * material containing both Si and Fe stays selected.
 */
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.SRM;
using LorsaNor;
using LorsaNor.RMs;
using Xunit;
using static LADR.Tests.DialogTests;
using static LorsaNor.Helpers.GUIEvents;

namespace LADR.Tests
{
    /// <summary>
    /// Finding reference materials by the elements chosen on the periodic table.
    /// </summary>
    public class ElementChooserTests
    {
        /// <summary>
        /// Gives the material one composition per listed element, each with the same values, so
        /// only the elements it holds tell the materials apart.
        /// </summary>
        private static SRM Material(string Name, params ElementSymbol[] Elements)
        {
            SRM S = new SRM { UniqueName = Name };
            foreach (ElementSymbol E in Elements) S.Compositions.Add(new Composition(E, 100, 1));
            return S;
        }

        [Fact]
        public void ElementsChosenSelectTheMaterialsHoldingThem()
        {
            // The configuration is read once per process; later tests find it set and skip the
            // read.
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Profile Prof = new Profile();
            Prof.StandardReferenceMaterials.LazyAdd(Material("Glass", ElementSymbol.Si, ElementSymbol.Ca));
            Prof.StandardReferenceMaterials.LazyAdd(Material("Metal", ElementSymbol.Fe));
            Prof.StandardReferenceMaterials.LazyAdd(Material("Slag", ElementSymbol.Si, ElementSymbol.Fe));

            using (RMmanager Manager = new RMmanager(Prof, new Project(), false))
            {
                Manager.Show();
                // The handler is set up before the Find click further down, since that click is
                // what opens the chooser.
                WhenShown<ElementChooser>(F =>
                {
                    // Si and Fe picked, both to be held (the operator the chooser starts with).
                    PeriodicTableControl Table = AllControls(F).OfType<PeriodicTableControl>().Single();
                    Table.SetSelection(new System.Collections.Generic.List<ElementSymbol> { ElementSymbol.Si, ElementSymbol.Fe });
                    // Raises the table's selection-changed notification with the selection just
                    // set, so the chooser receives the two elements.
                    Table.OnSelectedElementsChanged(new ElementSelectionChangedEventArgs { CurrentlySelectedElements = Table.SelectedElements.ToList() });
                    Click(F, "OK");
                });
                AllControls(Manager).OfType<Button>().Single(B => B.Name == "btnFind").PerformClick();

                ObjectListView ProfileList = AllControls(Manager).OfType<ObjectListView>().Single(L => L.Name == "olvProfileSRMs");
                var Selected = ProfileList.SelectedObjects.Cast<SRM>().Select(S => S.UniqueName).OrderBy(N => N);
                // Glass lacks Fe and Metal lacks Si, so Slag alone holds both picked elements.
                Assert.Equal(new[] { "Slag" }, Selected);
            }
        }
    }
}
