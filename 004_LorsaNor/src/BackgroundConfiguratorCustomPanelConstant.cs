using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LADRlib;

namespace LorsaNor
{
    /// <summary>Panel for defining a simple regionally-constant background</summary>
    public partial class BackgroundConfiguratorCustomPanelConstant : UserControl
    {
        /// <summary>Workign project model.</summary>
        LADRlib.Project WorkingProject;

        /// <summary>The background object we are updating when the list changes</summary>
        LADRlib.Background.BackgroundObject WorkingBackgroundObject;

        /// <summary>Temp list of bg masses configured based on dataset BGMassList and any entries in the work BG object list.</summary>
        List<ConstantBGItem> TempObjectModel;

        /// <summary>Event triggered when the underlying background object has been modified. Always a change in object model, the GUI will update all other modifications.</summary>
        [Category("LADRlib")]
        [Description("Triggered when the BG object is edited")]
        public event EventHandler BackgroundObjectEdited;
        /// <summary>Invoker for the BackgroundObjectEdited event.</summary>
        public void OnBackgroundObjectEdited() {
            // No subscribers leaves the event field null, so it is checked before invoking.
            if (BackgroundObjectEdited != null)
                BackgroundObjectEdited(this, new EventArgs());
        }

        /// <summary>update this panel. </summary>
        /// <param name="BackgroundObject"></param>
        public void Update(LADRlib.Background.BackgroundObject BackgroundObject) {
            // This panel only edits Constant backgrounds; for any other type or null it drops its
            // object, empties the table and disables it.
            if (BackgroundObject == null || BackgroundObject.CompType != LADRlib.Background.BackgroundComputationType.Constant) {
                WorkingBackgroundObject = null;
                olvConstantBackgroundTable.SetObjects(null);
                olvConstantBackgroundTable.Enabled = false;
            } else {
                WorkingBackgroundObject = BackgroundObject;
                olvConstantBackgroundTable.Enabled = true;
                RebuildTempModel();
            }
        }


        /// <summary>Called when the working background has been updated.</summary>
        public void RebuildTempModel() {
        }

        private void UpdateBackgroundObject() {
        }

        /// <summary>Create thsi control, apply onto a working project model</summary>
        /// <param name="inWorkingProject"></param>
        public BackgroundConfiguratorCustomPanelConstant(LADRlib.Project inWorkingProject) {
            // The project is stored before InitializeComponent; the designer code does not use it.
            WorkingProject = inWorkingProject;
            InitializeComponent();

        }


        /// <summary>
        /// Cell edits and check toggles both go through UpdateBackgroundObject.
        /// </summary>
        private void olvConstantBackgroundTable_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e) {
            UpdateBackgroundObject();
        }

        private void removeAllManualEntriesToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        private void olvConstantBackgroundTable_ItemChecked(object sender, ItemCheckedEventArgs e) {
            UpdateBackgroundObject();
        }


        /// <summary>Stores info about each mass in the constant background</summary>
        internal class ConstantBGItem {
            /// <summary>The mass being configured</summary>
            public LADRlib.Chem.Isotope Mass;
            /// <summary>Background value</summary>
            public LADRlib.MathLib.Value BGValue;
            /// <summary>True if this mass has a constant BG value. False for auto loaded entries from the data that we might want to make specific.</summary>
            public bool ManualOverride;

            /// <summary>Create the ConstantBGItem class.</summary>
            /// <param name="inMass">Mass of this item.</param>
            /// <param name="inBGValue">Value for ba backgruond</param>
            /// <param name="inManual">True if this is a manual-only entry</param>
            public ConstantBGItem(LADRlib.Chem.Isotope inMass, LADRlib.MathLib.Value inBGValue, bool inManual) {
                // References are stored as given, without null checks; the Aspect properties below
                // dereference Mass and BGValue.
                Mass = inMass;
                BGValue = inBGValue;
                ManualOverride = inManual;
            }


            /// <summary>Name of the mass as a string, exported for use in OLV.</summary>
            public string AspectMass { get { return Mass.ToString(); } }
            /// <summary>Z of the mass being configured. Exported for use in OLV.</summary>
            public int AspectZ { get { return Mass.A; } }
            /// <summary>Background value. Exported for use in OLV.</summary>
            public string AspectValue {
                get {
                    return BGValue.ToString(2);
                } set {
                    // The edited cell text is handed straight to BGValue.Set.
                    BGValue.Set( value);
                }
            }
        }

    }
}
