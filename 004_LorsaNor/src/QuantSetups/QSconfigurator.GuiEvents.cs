/*
 * Event handlers for a quant-setup editor control, built on ObjectListView tables. They edit the
 * shared WorkingQS, read WorkingProject or WorkingProfile depending on EditingTarget, and call
 * OnWasEdited when something changes. Cell edits run in a fixed order: a CellEditStarting handler
 * builds a ComboBox editor; choosing an item fires QSTableDropDownIndexChangedHandler, which
 * finishes the edit on the table stored in the combo's Tag; then the matching CellEditFinishing
 * handler parses the combo and writes to the row object. Context-menu handlers copy settings from
 * one row to all other rows ("set all") or to the selected rows ("fill down"). Toolbar handlers
 * add, delete, generate and reorder interference corrections and quantified ratios.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.Processing.Overlaps;
using LorsaNor.Helpers;

namespace LorsaNor.QuantSetups
{
    public partial class QSconfigurator : UserControl
    {
        #region Constructors
        #endregion

        #region "GUI Events"

        /// <summary>
        /// Chooses the editor for a quant setup cell: a mass picker for the internal standard, and
        /// a compound picker for the stoichiometry compound. Stoichiometry cells for masses that
        /// will not be quantified are made read-only by cancelling the edit before it starts.
        /// </summary>
        private void olvQuantSetupTable_CellEditStarting(object sender, CellEditEventArgs e)
        {
            QuantSetupUnit qsTar = e.RowObject as QuantSetupUnit;
            
            if (e.Column == olvCol_QS_IS_Mass)
            {
                e.Control = this.MakeMassDropDown(qsTar.InternalStandard, e.CellBounds, ((ObjectListView)sender).Font, this.olvQSTable_CalStds);
            }
            else if (e.Column == olvCol_Stoich_Ratio)
            {
                // A stoichiometry ratio only matters for a mass that will be quantified, so the
                // edit is cancelled and the cell never becomes editable for any other mass.
                if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, qsTar.Mass))
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.Column == olvCol_Stoich_Compound)
            {
                if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, qsTar.Mass))
                {
                    e.Cancel = true;
                    return;
                }
                
                // Items are "None" at index 0 followed by the default compounds in order, so item
                // i stands for DefaultCompounds()[i - 1]. The finishing handler calls
                // DefaultCompounds again to map the index back, so both calls must return the same
                // order.
                ComboBox cbAdd = new ComboBox();
                cbAdd.Bounds = e.CellBounds;
                cbAdd.Font = ((ObjectListView)sender).Font;

                cbAdd.DropDownStyle = ComboBoxStyle.DropDownList;
                cbAdd.Items.Add("None");
                foreach (ChemicalFormula cf in QuantStoichCompounds.DefaultCompounds())
                {
                    cbAdd.Items.Add(cf.ToString());
                }
                cbAdd.DropDownStyle = ComboBoxStyle.DropDownList;

                // Setting Text on a drop-down list selects the entry with the same text, which
                // shows the row's current compound. With no compound set, nothing is preselected.
                if (qsTar.StoichiometryCompound != null)
                {
                    cbAdd.Text = qsTar.StoichiometryCompound.ToString();
                }
                
                // The Tag names the stoichiometry table, so picking an entry commits the edit on
                // that table straight away.
                cbAdd.Tag = olvQSTable_ElStoich;
                cbAdd.SelectedIndexChanged +=
                    new EventHandler(QSTableDropDownIndexChangedHandler);

                e.Control = cbAdd;
            }
        }

        /// <summary>
        /// Writes the chosen value from the editor back to the QuantSetupUnit. Each branch that
        /// stores a value sets e.Cancel so the list view does not also apply its own value, and
        /// then rebuilds the affected table.
        /// </summary>
        private void olvQuantSetupTable_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // An edit that was already cancelled, such as a stoichiometry cell of an unquantified
            // mass, is left untouched.
            if (e.Cancel) return;

            QuantSetupUnit qsTar = e.RowObject as QuantSetupUnit;

            if (e.Column == olvCol_QS_IS_Mass)
            {
                // ParseDropDown returns null for an empty or unparsable choice, so the internal
                // standard keeps its old value.
                Isotope iso = this.ParseDropDown(e.Control as ComboBox);
                if (iso != null)
                {
                    e.Cancel = true;
                    qsTar.InternalStandard = iso;
                    olvQSTable_CalStds.BuildList(true);
                }
            }
            else if (e.Column == olvCol_Stoich_Compound)
            {
                ComboBox cb = (e.Control as ComboBox);
                List<ChemicalFormula> defComps = QuantStoichCompounds.DefaultCompounds();

                ChemicalFormula stoich = null;
                // Index 0 is "None" and -1 means nothing is selected; both give no compound. For
                // example, SelectedIndex 2 picks defComps[1], the second default compound.
                if ((cb.SelectedIndex < 1) || (cb.SelectedIndex > defComps.Count))
                {
                    stoich = null;
                }
                else
                {
                    stoich = defComps[cb.SelectedIndex - 1];
                    // A compound cannot be the stoichiometry basis for an element it contains
                    // itself.
                    if (stoich.GetAllElements().Contains(qsTar.Mass.Symbol))
                    {
                        // this stoich compound contains the current element, quitely disallow this action.
                        stoich = null;
                    }
                    // The choice is also refused when any compound already in use in this setup
                    // contains the row's element.
                    if (WorkingQS.GetAllStoichCompoundElements().Contains(qsTar.Mass.Symbol))
                    {
                        // a stoich compound in use contains the current element, quitely disallow this action.
                        stoich = null;
                    }
                }
                e.Cancel = true;
                qsTar.StoichiometryCompound = stoich;

                // Keeps compound and ratio consistent: no compound means ratio 0. A newly chosen
                // compound with ratio 0 gets 1, so the ratio only becomes 1 when it was 0 and is
                // otherwise kept.
                if (stoich == null)
                {
                    qsTar.StoichiometryRatio = 0;
                }
                else if (qsTar.StoichiometryRatio == 0)
                {
                    qsTar.StoichiometryRatio = 1;
                }

                // Effective names are recomputed after any compound change, before the table is
                // rebuilt to show them.
                WorkingQS.SetStoichFormulaEffectiveNames();
                olvQSTable_ElStoich.BuildList(true);
            }
            else if (e.Column == olvCol_Stoich_Ratio)
            {
                // The new value arrives either as typed text or as a double. sr starts at 0, so a
                // value of any other type stores 0.
                e.Cancel = true;
                double sr = 0;
                if (e.NewValue is string)
                {
                    Parsing.TryParseDouble((string)e.NewValue, out sr);
                }
                else if (e.NewValue is double)
                {
                    sr = (double)e.NewValue;
                }
                qsTar.StoichiometryRatio = sr;
                // A zero ratio removes the compound, which is the reverse of the compound rule
                // above.
                if (qsTar.StoichiometryRatio == 0)
                {
                    qsTar.StoichiometryCompound = null;
                }

                WorkingQS.SetStoichFormulaEffectiveNames();
                olvQSTable_ElStoich.BuildList(true);
            }

        }

        /// <summary>
        /// Opens a mass picker for the target or source mass of an interference correction; other
        /// columns keep the list view's default editor.
        /// </summary>
        private void olvIntTable_CellEditStarting(object sender, CellEditEventArgs e)
        {
            ObjectListView ol = sender as ObjectListView;
            OverlapOperation op = e.RowObject as OverlapOperation;

            if (e.Column == olvCol_Int_TargetMass)
            {
                e.Control = this.MakeMassDropDown(op.TargetMass, e.CellBounds, ol.Font, ol);
                return;
            }
            else if (e.Column == olvCol_Int_SourceMass)
            {
                e.Control = this.MakeMassDropDown(op.SourceMass, e.CellBounds, ol.Font, ol);
                return;
            }
        }

        /// <summary>
        /// Stores the picked isotope as the correction's target or source mass. The old value is
        /// compared before assignment, so choosing the same mass again does not raise OnWasEdited.
        /// </summary>
        private void olvIntTable_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel) return;

            OverlapOperation op = e.RowObject as OverlapOperation;

            if (e.Column == olvCol_Int_TargetMass)
            {
                Isotope iso = this.ParseDropDown(e.Control as ComboBox);
                if (iso != null)
                {
                    e.Cancel = true;
                    bool changed = op.TargetMass != iso;
                    op.TargetMass = iso;
                    if (changed)
                    {
                        OnWasEdited();
                    }
                }
            }
            else if (e.Column == olvCol_Int_SourceMass)
            {
                Isotope iso = this.ParseDropDown(e.Control as ComboBox);
                if (iso != null)
                {
                    e.Cancel = true;
                    bool changed = op.SourceMass != iso;
                    op.SourceMass = iso;
                    if (changed)
                    {
                        OnWasEdited();
                    }
                }
            }
        }

        /// <summary>
        /// Offers reference materials for a radiogenic ratio's standard. Ratios that are not
        /// available cannot be edited at all.
        /// </summary>
        private void olvUPb_Standards_CellEditStarting(object sender, CellEditEventArgs e)
        {
            if (e.Cancel) return;
            RadiogenicRatio RatTar = e.RowObject as RadiogenicRatio;

            if (!RatTar.Available)
            {
                e.Cancel = true;
                return;
            }

            if (e.Column == olvCol_UPb_SRMName)
            {
                ComboBox cbAdd = new ComboBox();
                cbAdd.Bounds = e.CellBounds;
                cbAdd.Font = ((ObjectListView)sender).Font;
                cbAdd.DropDownStyle = ComboBoxStyle.DropDownList;

                List<string> SRMNames = new List<string>();

                // For a profile, every reference material that defines this ratio is offered. For
                // a project, the list is further reduced to names that appear as calibration
                // standards in the project's log book.
                if (this.EditingTarget == Target.Profile)
                {
                    SRMNames = WorkingProfile.StandardReferenceMaterials.GetByRatio(RatTar.Ratio);
                }
                else if (this.EditingTarget == Target.Project)
                {
                    SRMNames = WorkingProject.StandardReferenceMaterials.GetByRatio(RatTar.Ratio);
                    List<string> Allowable = WorkingProject.LogBookLedger.GetAllCalibationStandards();
                    for (int i = SRMNames.Count - 1; i >= 0; i--)
                    {
                        // count backward to allow removal by index
                        if (!Allowable.Contains(SRMNames[i]))
                        {
                            SRMNames.RemoveAt(i);
                        }
                    }
                }

                // Names are sorted before "*No RM*" is inserted, so that entry always stays first
                // and the list is never empty.
                SRMNames.Sort();
                SRMNames.Insert(0, "*No RM*");

                if (SRMNames.Count > 0)
                {
                    foreach (string s in SRMNames)
                    {
                        cbAdd.Items.Add(s);
                    }

                    // The current name is preselected only when it is still offered. A name
                    // removed by the log-book filter shows as no selection.
                    if (SRMNames.Contains(RatTar.SRMName))
                    {
                        cbAdd.Text = RatTar.SRMName;
                    }
                }

                cbAdd.Tag = olvUPb_Standards;
                cbAdd.SelectedIndexChanged += new EventHandler(this.QSTableDropDownIndexChangedHandler);
                e.Control = cbAdd;
            }
        }

        /// <summary>
        /// Stores the chosen reference material name on the edited ratio and on every other
        /// available ratio with an equal Ratio, then rebuilds the table.
        /// </summary>
        private void olvUPb_Standards_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel) return;

            RadiogenicRatio rr = e.RowObject as RadiogenicRatio;
            if (rr == null) return;

            if (e.Column == olvCol_UPb_SRMName)
            {
                if (e.Control == null) return;
                ComboBox cb = (e.Control as ComboBox);
                if (cb == null) return;

                // Choosing the name already set is treated as no change.
                if (rr.SRMName == cb.Text)
                {
                    e.Cancel = true;
                    return;
                }
                
                // "*No RM*" is only a label in the list; the stored value for no reference
                // material is an empty string.
                if (cb.Text == "*No RM*")
                {
                    rr.SRMName = "";
                }
                else
                {
                    rr.SRMName = cb.Text;
                }

                foreach (RadiogenicRatio r2 in WorkingQS.UPbDatingOptions.Ratios)
                {
                    // cycle through all remaining ratios and if they happen to be the same, apply the change
                    if ((r2.Available) && (r2 != rr) && (r2.Ratio.Equals(rr.Ratio)))
                    {
                        r2.SRMName = rr.SRMName;
                    }
                }

                // Cancelled because the name was assigned directly above.
                e.Cancel = true;
                olvUPb_Standards.BuildList();
            }
        }
        #endregion

        #region "supporting functions"

        /// <summary>
        /// Builds a drop-down list for picking a mass. In profile mode there is no project mass
        /// list, so plain integers from 1 to 254 are offered and nothing is preselected. In project
        /// mode a helper fills the list from the project and selects CurrentMass.
        /// </summary>
        private ComboBox MakeMassDropDown(Isotope CurrentMass, Rectangle _Bounds, Font _Font, BrightIdeasSoftware.ObjectListView ParentTable)
        {
            ComboBox cb = new ComboBox();
            cb.Bounds = _Bounds;
            cb.Font = _Font;

            cb.DropDownStyle = ComboBoxStyle.DropDownList;

            if (this.EditingTarget == Target.Profile)
            {
                for (Int32 iMass = 1; iMass < 255; iMass++)
                {
                    cb.Items.Add(iMass);
                }
            }
            else if (this.EditingTarget == Target.Project)
            {
                GUIHelpers.InitISCombo(cb, WorkingProject);
                GUIHelpers.SetISComboFromIS(cb, CurrentMass);
            }

            // The Tag decides which table QSTableDropDownIndexChangedHandler commits when the
            // selection changes.
            cb.Tag = olvQSTable_IntFnc;
            cb.SelectedIndexChanged += new EventHandler(this.QSTableDropDownIndexChangedHandler);
            return cb;
        }

        /// <summary>
        /// Converts the combo's text back to an Isotope, returning null for a missing combo or
        /// empty text. In project mode the project helper resolves the entry. Otherwise the text is
        /// parsed as a decimal mass, so "56" becomes new Isotope(56), and text that fails to parse
        /// gives null.
        /// </summary>
        private Isotope ParseDropDown(ComboBox cb)
        {
            if (cb == null) return null;
            if (string.IsNullOrEmpty(cb.Text)) return null;

            Isotope iso = null;

            if (this.EditingTarget == Target.Project)
            {
                iso = GUIHelpers.GetISFromCombo(cb, WorkingProject);
            }
            else
            {
                decimal Mass;
                if (Parsing.TryParseDecimal(cb.Text, out Mass))
                {
                    iso = new Isotope(Mass);
                }
            }

            return iso;
        }

        /// <summary>
        /// Commits the pending cell edit as soon as a drop-down selection changes, so the user does
        /// not have to click elsewhere. Focus then returns to the table. Combos without an
        /// ObjectListView in their Tag are ignored.
        /// </summary>
        private void QSTableDropDownIndexChangedHandler(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (sender == null) return;
            if (cb.Tag == null) return;
            ObjectListView olv = cb.Tag as ObjectListView;
            if (olv == null) return;

            olv.FinishCellEdit(true);
            olv.Focus();
        }
#endregion

        #region "Events"
        private void QuantSetupConfigurator_Resize(object sender, EventArgs e)
        {
            this.LayoutGUI();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateObjects();
        }

        private void QSEditValidated_Validated(object sender, EventArgs e)
        {
            UpdateObjects();
        }

        /// <summary>
        /// Rejects a unique name that TargetCollection.CheckName refuses, given the setup's current
        /// name. Cancelling keeps focus in the text box until the name is accepted.
        /// </summary>
        private void tbUniqueName_Validating(object sender, CancelEventArgs e)
        {
            if (WorkingQS == null) return;

            if (!TargetCollection.CheckName(tbUniqueName.Text, WorkingQS.UniqueName))
            {
                e.Cancel = true;
                return;
            }
        }
        #endregion

        private void olvQSTable_SubItemChecking(object sender, SubItemCheckingEventArgs e)
        {
        }

        #region "Context Menus"
        /// <summary>
        /// Each context menu shows the current ShowAllStandards state before it opens.
        /// </summary>
        private void cmsCalStds_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.showAllStandardsToolStripMenuItem.Checked = this.ShowAllStandards;
        }

        private void cmsSecStds_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.showAllStandardsToolStripMenuItem1.Checked = this.ShowAllStandards;
        }

        /// <summary>
        /// Both menus toggle the same ShowAllStandards flag, and UpdateGUI redraws the tables with
        /// it.
        /// </summary>
        private void showAllStandardsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowAllStandards = !this.ShowAllStandards;
            this.UpdateGUI();
        }

        /// <summary>
        /// Copies calibration-standard settings from the single selected unit to every other unit
        /// in the setup. The quantification flag passed to CopyFrom comes from the source mass, not
        /// from each target. Each changed unit is run through AutoClear with the project's
        /// reference materials, and OnWasEdited fires once if anything changed.
        /// </summary>
        private void setAllToThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.olvQSTable_CalStds.SelectedIndices.Count == 1)
            {
                QuantSetupUnit SetupToCopy = this.olvQSTable_CalStds.SelectedObject as QuantSetupUnit;

                bool bWillBeQuantified = WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, SetupToCopy.Mass);

                bool DidSomething = false;
                foreach (QuantSetupUnit QS in this.WorkingQS.QuantSetups)
                {
                    // Units are matched by mass, so the source unit itself is skipped.
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        QS.CopyFrom(SetupToCopy, true, bWillBeQuantified, false, false, false);
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Copies calibration-standard settings from the first selected row to the other selected
        /// rows. Selected indices are used directly as positions in WorkingQS.QuantSetups, so this
        /// relies on the table listing that collection in the same order.
        /// </summary>
        private void fillDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.olvQSTable_CalStds.SelectedIndices.Count > 1)
            {
                QuantSetupUnit SetupToCopy = this.WorkingQS.QuantSetups[this.olvQSTable_CalStds.SelectedIndices[0]];

                bool bWillBeQuantified = WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, SetupToCopy.Mass);

                bool DidSomething = false;
                foreach (int i in this.olvQSTable_CalStds.SelectedIndices)
                {
                    QuantSetupUnit QS = this.WorkingQS.QuantSetups[i];
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        QS.CopyFrom(SetupToCopy, true, bWillBeQuantified, false, false, false);
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Same as "set all" for calibration standards, but uses the secondary-standard option of
        /// CopyFrom (the fourth flag) and has no quantification check.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            if (this.olvQSTable_SecStds.SelectedIndices.Count == 1) 
            {
                QuantSetupUnit SetupToCopy = this.olvQSTable_SecStds.SelectedObject as QuantSetupUnit;

                bool DidSomething = false;
                foreach (QuantSetupUnit QS in this.WorkingQS.QuantSetups)
                {
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        QS.CopyFrom(SetupToCopy, false, false, false, true, false);
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Fill-down version of the secondary-standard copy: the first selected row is the source,
        /// and the other selected rows are indexed into WorkingQS.QuantSetups.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            if (this.olvQSTable_SecStds.SelectedIndices.Count > 1)
            {
                QuantSetupUnit SetupToCopy = this.WorkingQS.QuantSetups[this.olvQSTable_SecStds.SelectedIndices[0]];

                bool DidSomething = false;
                foreach (int i in this.olvQSTable_SecStds.SelectedIndices)
                {
                    QuantSetupUnit QS = this.WorkingQS.QuantSetups[i];
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        QS.CopyFrom(SetupToCopy, false, false, false, true, false);
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Copies stoichiometry settings from the selected unit to all others. A target whose
        /// element is part of the source compound gets its compound cleared and its ratio set to 0
        /// instead of a copy. Effective formula names are refreshed afterwards whether or not
        /// anything changed.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.olvQSTable_ElStoich.SelectedIndices.Count == 1)
            {
                QuantSetupUnit SetupToCopy = this.olvQSTable_ElStoich.SelectedObject as QuantSetupUnit;

                bool DidSomething = false;
                foreach (QuantSetupUnit QS in this.WorkingQS.QuantSetups)
                {
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        if ((SetupToCopy.StoichiometryCompound != null) && (SetupToCopy.StoichiometryCompound.GetAllElements().Contains(QS.Mass.Symbol)))
                        {
                            // stoich compound contains the current element, quitly disallow this action.
                            QS.StoichiometryCompound = null;
                            QS.StoichiometryRatio = 0;
                        }
                        else
                        {
                            QS.CopyFrom(SetupToCopy, false, false, true, false, false);
                        }
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                    }
                }

                WorkingQS.SetStoichFormulaEffectiveNames();

                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Fill-down version of the stoichiometry copy, applying the same rule for elements inside
        /// the compound, limited to the selected rows.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (this.olvQSTable_ElStoich.SelectedIndices.Count > 1)
            {
                QuantSetupUnit SetupToCopy = this.WorkingQS.QuantSetups[this.olvQSTable_ElStoich.SelectedIndices[0]];

                bool DidSomething = false;
                foreach (int i in this.olvQSTable_ElStoich.SelectedIndices)
                {
                    QuantSetupUnit QS = this.WorkingQS.QuantSetups[i];
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        if ((SetupToCopy.StoichiometryCompound != null) && (SetupToCopy.StoichiometryCompound.GetAllElements().Contains(QS.Mass.Symbol)))
                        {
                            // stoich compound contains the current element, quitely disallow this action.
                            QS.StoichiometryCompound = null;
                            QS.StoichiometryRatio = 0;
                        }
                        else
                        {
                            QS.CopyFrom(SetupToCopy, false, false, true, false, false);
                        }
                        
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                    }
                }

                WorkingQS.SetStoichFormulaEffectiveNames();

                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Copies down-hole fractionation settings from the selected unit to all others. The model
        /// is then reset to None where it cannot apply: on a unit whose mass is its own internal
        /// standard, or on a mass that will not be quantified.
        /// </summary>
        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            if (this.olvDownHole.SelectedIndices.Count == 1)
            {
                QuantSetupUnit SetupToCopy = this.olvDownHole.SelectedObject as QuantSetupUnit;

                bool DidSomething = false;
                foreach (QuantSetupUnit QS in this.WorkingQS.QuantSetups)
                {
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        QS.CopyFrom(SetupToCopy, false, false, false, false, true); 
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                        if (QS.Mass == QS.InternalStandard)
                        {
                            QS.DownHoleModel = LADRlib.Processing.DownHoleFract.FractCorrModel.None;
                        }
                        if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, QS.Mass))
                        {
                            QS.DownHoleModel = LADRlib.Processing.DownHoleFract.FractCorrModel.None;
                        }
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Fill-down version of the down-hole copy, applying the same resets to None, limited to
        /// the selected rows.
        /// </summary>
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            
            if (this.olvDownHole.SelectedIndices.Count > 1)
            {
                QuantSetupUnit SetupToCopy = this.WorkingQS.QuantSetups[this.olvDownHole.SelectedIndices[0]];

                bool DidSomething = false;
                foreach (int i in this.olvDownHole.SelectedIndices)
                {
                    QuantSetupUnit QS = this.WorkingQS.QuantSetups[i];
                    if (QS.Mass != SetupToCopy.Mass)
                    {
                        QS.CopyFrom(SetupToCopy, false, false, false, false, true);
                        QS.AutoClear(WorkingProject.StandardReferenceMaterials);
                        DidSomething = true;
                        if (QS.Mass == QS.InternalStandard)
                        {
                            QS.DownHoleModel = LADRlib.Processing.DownHoleFract.FractCorrModel.None;
                        }
                        if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, QS.Mass))
                        {
                            QS.DownHoleModel = LADRlib.Processing.DownHoleFract.FractCorrModel.None;
                        }
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }
        #endregion

        /// <summary>
        /// Switching tabs needs both a new layout and a refresh, in that order.
        /// </summary>
        private void tcQSMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            LayoutGUI();
            UpdateGUI();
        }

        /// <summary>
        /// Precision is kept between 1 and Interferences_MaxPrecision. Clicks past either limit do
        /// nothing and skip the refresh.
        /// </summary>
        private void btnDecreasePrecision_Click(object sender, EventArgs e)
        {
            if (this.Interferences_Precision > 1)
            {
                this.Interferences_Precision--;
                this.UpdateGUI();
            }
        }

        private void btnIncreasePrecision_Click(object sender, EventArgs e)
        {
            if (this.Interferences_Precision < Interferences_MaxPrecision)
            {
                this.Interferences_Precision++;
                this.UpdateGUI();
            }
        }

        /// <summary>
        /// Toggles whether interference errors are shown and redraws.
        /// </summary>
        private void btnErrors_Click(object sender, EventArgs e)
        {
            this.Interferences_ShowErrors = !this.Interferences_ShowErrors;
            this.UpdateGUI();
        }

        /// <summary>
        /// Removes every selected correction from the list, then raises OnWasEdited even if nothing
        /// was selected.
        /// </summary>
        private void tsbInt_Delete(object sender, EventArgs e)
        {
            if (WorkingProject == null) return;
            if (WorkingQS == null) return;

            foreach (OverlapOperation o in this.GetSelectedInterferences())
            {
                WorkingQS.Interferences.InterferenceList.Remove(o);
            }
            this.OnWasEdited();
        }

        /// <summary>
        /// Replaces all corrections with the automatically computed isobaric list for the project's
        /// masses. The warning is based only on the first original data file's expected format.
        /// </summary>
        private void tsbInt_Auto(object sender, EventArgs e)
        {
            if (WorkingProject == null) return;
            if (WorkingQS == null) return;

            if ((WorkingProject.OriginalDataFiles.Count>0)&&(WorkingProject.OriginalDataFiles[0].ExpectedFormat == LADRlib.DataIO.DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1))
            {
                System.Windows.Forms.MessageBox.Show(this.FindForm(), "When working with triple-quad data files the automatic interferences routine may not suggest useful corrections." + Environment.NewLine + Environment.NewLine + "Please check them before using.");
            }

            // Existing corrections, including ones entered by hand, are cleared before the
            // automatic list is added.
            WorkingQS.Interferences.InterferenceList.Clear();
            WorkingQS.Interferences.InterferenceList.AddRange(OverlapProcessing.AutomaticIsobarics(WorkingProject.ProjectData.ListOfMasses));
            this.OnWasEdited();

        }

        private void tsbInt_AddNew_Click(object sender, EventArgs e)
        {
            if (WorkingProject == null) return;
            if (WorkingQS == null) return;

            // A new correction starts with the first project mass as both target and source; the
            // user then edits the masses in the table.
            OverlapOperation OOnew = new OverlapOperation(WorkingProject.ProjectData.ListOfMasses[0], WorkingProject.ProjectData.ListOfMasses[0], 1);
            WorkingQS.Interferences.InterferenceList.Add(OOnew);
            this.OnWasEdited();
        }

        /// <summary>
        /// Moves each selected correction up one place. If the first selected item is already at
        /// the top, nothing moves, so the block keeps its shape. Example: items at 2 and 3 are
        /// taken in selection order and end at 1 and 2.
        /// </summary>
        private void tsbInt_ShiftUp_Click(object sender, EventArgs e)
        {
            if (WorkingQS == null) return;
            List<OverlapOperation> OOs = this.GetSelectedInterferences();
            if (OOs.Count <= 0) return;
            if (WorkingQS.Interferences.InterferenceList.IndexOf(OOs[0]) <= 0) return;

            foreach (OverlapOperation o in OOs)
            {
                int newPos = WorkingQS.Interferences.InterferenceList.IndexOf(o);
                WorkingQS.Interferences.InterferenceList.Remove(o);
                WorkingQS.Interferences.InterferenceList.Insert(newPos - 1, o);
            }

            this.OnWasEdited();

        }

        private void tsbInt_ShiftDOwn_Click(object sender, EventArgs e)
        {
            if (WorkingQS == null) return;
            List<OverlapOperation> OOs = this.GetSelectedInterferences();
            if (OOs.Count <= 0) return;
            // If the last selected item is already at the bottom, nothing moves.
            if (WorkingQS.Interferences.InterferenceList.IndexOf(OOs[OOs.Count-1]) >= (WorkingQS.Interferences.InterferenceList.Count-1)) return;

            // Here the items are processed in reverse selection order, so when adjacent items are
            // moved down, each one moves into the place left by the one below it. This relies on
            // the selection order.
            foreach (OverlapOperation o in Enumerable.Reverse(OOs))
            {
                int newPos = WorkingQS.Interferences.InterferenceList.IndexOf(o);
                WorkingQS.Interferences.InterferenceList.Remove(o);
                WorkingQS.Interferences.InterferenceList.Insert(newPos + 1, o);
            }

            this.OnWasEdited();
        }

        /// <summary>
        /// Returns the interference table's selection in the order SelectedObjects gives it; the
        /// shift handlers depend on that order.
        /// </summary>
        private List<OverlapOperation> GetSelectedInterferences()
        {
            List<OverlapOperation> OOs = new List<OverlapOperation>();
            
            foreach (object o in this.olvQSTable_IntFnc.SelectedObjects)
            {
                OOs.Add(o as OverlapOperation);
            }
            
            return OOs;
        }

        /// <summary>
        /// Adds a new quantified ratio. In project mode both masses start as the first project
        /// mass; in profile mode they keep the IsotopeRatio defaults.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            QuantifiedRatio qr = new QuantifiedRatio();
            qr.MassRatio = new IsotopeRatio();

            if (this.EditingTarget == Target.Project)
            {
                qr.MassRatio.Mass1 = WorkingProject.ProjectData.ListOfMasses[0];
                qr.MassRatio.Mass2 = WorkingProject.ProjectData.ListOfMasses[0];
            }
            
            WorkingQS.RatiosToQuantify.Ratios.Add(qr);

            this.OnWasEdited();
        }

        /// <summary>
        /// Removes every selected ratio and raises OnWasEdited even if none was selected.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            foreach (QuantifiedRatio qr in this.olvRatioTable_Ratios.SelectedObjects)
            {
                WorkingQS.RatiosToQuantify.Ratios.Remove(qr);
            }
            this.OnWasEdited();
        }

        /// <summary>
        /// Opens a mass picker for either mass of a quantified ratio.
        /// </summary>
        private void olvRatioTable_Ratios_CellEditStarting(object sender, CellEditEventArgs e)
        {
            QuantifiedRatio QRTar = e.RowObject as QuantifiedRatio;
            
            if (e.Column == olvCol_QuantRatios_Ratios_Mass1)
            {
                e.Control = this.MakeMassDropDown(QRTar.MassRatio.Mass1, e.CellBounds, ((ObjectListView)sender).Font, this.olvRatioTable_Quant);
            }
            else if (e.Column == olvCol_QuantRatios_Ratios_Mass2)
            {
                e.Control = this.MakeMassDropDown(QRTar.MassRatio.Mass2, e.CellBounds, ((ObjectListView)sender).Font, this.olvRatioTable_Quant);
            }
        }

        /// <summary>
        /// Stores the picked isotope as Mass1 or Mass2. The row is refreshed either way, but
        /// OnWasEdited fires only when the mass actually changed.
        /// </summary>
        private void olvRatioTable_Ratios_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            bool DidSomething = false;

            if (e.Cancel) return;

            QuantifiedRatio QRTar = e.RowObject as QuantifiedRatio;

            if (e.Column == olvCol_QuantRatios_Ratios_Mass1)
            {
                Isotope iso = this.ParseDropDown(e.Control as ComboBox);
                if (iso != null)
                {
                    e.Cancel = true;
                    DidSomething |= (QRTar.MassRatio.Mass1 != iso);
                    QRTar.MassRatio.Mass1 = iso;
                    this.olvRatioTable_Ratios.UpdateObject(QRTar);
                    if (DidSomething)
                    {
                        this.OnWasEdited();
                    }
                }
            }
            if (e.Column == olvCol_QuantRatios_Ratios_Mass2)
            {
                Isotope iso = this.ParseDropDown(e.Control as ComboBox);
                if (iso != null)
                {
                    e.Cancel = true;
                    DidSomething |= (QRTar.MassRatio.Mass2 != iso);
                    QRTar.MassRatio.Mass2 = iso;
                    this.olvRatioTable_Ratios.UpdateObject(QRTar);
                    if (DidSomething)
                    {
                        this.OnWasEdited();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the quantification settings (first CopyFrom flag) from the selected ratio to
        /// every ratio whose mass pair differs from the source's.
        /// </summary>
        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            if (olvRatioTable_Quant.SelectedIndices.Count == 1)
            {
                QuantifiedRatio qr = this.olvRatioTable_Quant.SelectedObject as QuantifiedRatio;

                bool DidSomething = false;
                foreach (QuantifiedRatio QR in this.WorkingQS.RatiosToQuantify.Ratios)
                {
                    if (!QR.MassRatio.Equals(qr.MassRatio))
                    {
                        QR.CopyFrom(qr, true, false, false);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Fill-down version: the first selected ratio is the source and is skipped by Equals. The
        /// other selected ratios get the same settings.
        /// </summary>
        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            if (this.olvRatioTable_Quant.SelectedObjects.Count > 1)
            {
                QuantifiedRatio SetupToCopy = (QuantifiedRatio)this.olvRatioTable_Quant.SelectedObjects[0];

                bool DidSomething = false;
                foreach (QuantifiedRatio QR in this.olvRatioTable_Quant.SelectedObjects)
                {
                    if (!QR.Equals(SetupToCopy))
                    {
                        QR.CopyFrom(SetupToCopy, true, false, false);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Copies secondary-standard settings (second CopyFrom flag) from the selected ratio to all
        /// others. Here the source is skipped by Equals on the whole ratio, not by its mass pair.
        /// </summary>
        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            if (this.olvRatioTable_SecStds.SelectedIndices.Count == 1)
            {
                QuantifiedRatio qr = this.olvRatioTable_SecStds.SelectedObject as QuantifiedRatio;

                bool DidSomething = false;
                foreach (QuantifiedRatio QR in this.WorkingQS.RatiosToQuantify.Ratios)
                {
                    if (!QR.Equals(qr))
                    {
                        QR.CopyFrom(qr, false, true, false);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

        /// <summary>
        /// Fill-down version of the secondary-standard copy for ratios, limited to the selected
        /// rows.
        /// </summary>
        private void toolStripMenuItem12_Click(object sender, EventArgs e)
        {
            if (this.olvRatioTable_SecStds.SelectedObjects.Count > 1)
            {
                QuantifiedRatio SetupToCopy = (QuantifiedRatio)this.olvRatioTable_SecStds.SelectedObjects[0];

                bool DidSomething = false;
                foreach (QuantifiedRatio QR in this.olvRatioTable_SecStds.SelectedObjects)
                {
                    if (!QR.Equals(SetupToCopy))
                    {
                        QR.CopyFrom(SetupToCopy, false, true, false);
                        DidSomething = true;
                    }
                }
                if (DidSomething)
                {
                    this.OnWasEdited();
                }
            }
        }

    }
}
