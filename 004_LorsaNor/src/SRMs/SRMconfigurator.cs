/*
 * Binds one reference material to a set of text boxes, three grids and a periodic table, and
 * writes each edit straight into the material object before announcing it. SetWorkingSRM loads the
 * material, and FillControls copies it into the controls with the Filling flag raised, so change
 * handlers that fire while the controls are being set write nothing back. TextBox_Validated
 * applies all text boxes together, grid cells are applied on CellEndEdit, and buttons add or
 * remove ratios and isotope systems and then refill their grid. Once FormSavingAndClosing has run,
 * InitControl, SetWorkingSRM, ApplyOpenEdits and the edit notifications all do nothing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.SRM;
using static LorsaNor.Helpers.GUIEvents;

namespace LorsaNor.SRMs
{
    /// <summary>
    /// Edits one reference material in place: names, aliases, age and note; the elements (on a
    /// periodic table) and their concentrations in the unit chosen; the isotope ratios; and the
    /// isotope systems with their atomic abundances. Every edit raises WasEdited. Text boxes take
    /// effect when they are left; IsEditingComplete and FormSavingAndClosing apply any edit still
    /// open first.
    /// </summary>
    public partial class SRMconfigurator : UserControl
    {
        /// <summary>
        /// Profile and project each hold a collection of materials; EditingTarget picks which
        /// collection renames go through, via TargetCollection.
        /// </summary>
        private Profile WorkingProfile;
        private Project WorkingProject;
        private Target EditingTarget;
        private SRM WorkingSRM;
        /// <summary>
        /// Set only by FormSavingAndClosing and never cleared here; after that, loading, applying
        /// and notifying are all skipped.
        /// </summary>
        private bool IsFormSavingAndClosing = false;
        /// <summary>
        /// True while FillControls writes into the controls, so handlers that react to those writes
        /// leave the material untouched and raise no WasEdited.
        /// </summary>
        private bool Filling = false;
        private bool _ViewOnly = false;

        /// <summary>
        /// Indexed by cboUnits.SelectedIndex, so its order must match the four unit strings the
        /// constructor adds: wt%, ppm, wt% oxide, ppm oxide.
        /// </summary>
        private static readonly CompositionDisplayType[] DisplayTypes = { CompositionDisplayType.WeightPercent, CompositionDisplayType.PPM, CompositionDisplayType.WeightPercentCompound, CompositionDisplayType.PPMCompound };

        public event EventHandler WasEdited;

        public bool ViewOnly
        {
            get { return _ViewOnly; }
            // Re-applies the read-only and enabled states at once, without refilling the controls.
            set { _ViewOnly = value; SetEditable(); }
        }

        public SRMconfigurator()
        {
            InitializeComponent();
            cboUnits.Items.AddRange(new object[] { "wt%", "µg/g (ppm)", "wt% oxide", "µg/g oxide" });
            // Index 1 starts the compositions in µg/g (ppm), the second entry of DisplayTypes.
            cboUnits.SelectedIndex = 1;
            foreach (ElementSymbol E in IsotopeSystemDefaults.GetKnownSystems()) cboNewSystem.Items.Add(E);
            // Preselects the first known system so the add button has something to add; an empty
            // list leaves no selection, and btnAddSystem_Click then returns without effect.
            if (cboNewSystem.Items.Count > 0) cboNewSystem.SelectedIndex = 0;
            periodicTableControl1.SelectedElementsChanged += PeriodicTableControl1_SelectedElementsChanged;
            // With no material loaded yet, every editor starts read-only and the tab control
            // starts disabled.
            SetEditable();
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, Target _EditingTarget)
        {
            // A re-initialisation that arrives after closing has begun is ignored.
            if (IsFormSavingAndClosing) return;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            EditingTarget = _EditingTarget;
        }

        /// <summary>
        /// Null shows nothing to edit.
        /// </summary>
        public void SetWorkingSRM(SRM _WorkingSRM)
        {
            if (IsFormSavingAndClosing) return;
            WorkingSRM = _WorkingSRM;
            // FillControls also runs SetEditable, so passing null leaves every editor disabled.
            FillControls();
        }

        /// <summary>
        /// False while an isotope system of the material lacks isotopes, its ratios and
        /// abundances cover different isotopes, or its abundances do not add up to 100 %.
        /// </summary>
        public bool IsEditingComplete()
        {
            // Cells and text boxes still being edited are written into the material first, so the
            // check sees the user's last input.
            ApplyOpenEdits();
            if (WorkingSRM == null) return true;
            // A material with no isotope systems counts as complete, because All returns true on
            // an empty sequence.
            return WorkingSRM.IsotopeCompositions.All(IsSystemComplete);
        }

        public void FormSavingAndClosing()
        {
            ApplyOpenEdits();
            // Set only after ApplyOpenEdits, because ApplyOpenEdits returns early once this flag
            // is set; the last edits have to go in first.
            IsFormSavingAndClosing = true;
        }

        private static bool IsSystemComplete(IsotopeSystem Sys)
        {
            // All three checks must pass; a system still flagged by AbundancesByMassBeingEdited
            // counts as incomplete whatever its numbers are.
            return !Sys.AbundancesByMassBeingEdited() && Sys.CheckConsistency() && Sys.CheckAbundanceComposition();
        }

        private ProjectSRMs TargetCollection
        {
            // Renames go through the project's collection when EditingTarget is Project and
            // through the profile's otherwise; InitControl must have set both before this is read.
            get { return EditingTarget == Target.Project ? WorkingProject.StandardReferenceMaterials : WorkingProfile.StandardReferenceMaterials; }
        }

        /// <summary>
        /// Raised after the current event, so a list refilled in answer is not refilled inside
        /// its own edit.
        /// </summary>
        private void OnWasEdited()
        {
            // Writes made by FillControls, and any writes after closing has begun, announce
            // nothing.
            if (Filling || IsFormSavingAndClosing) return;
            // BeginInvoke queues the call on the control's message loop and needs a window handle;
            // before the handle exists there is no loop to queue on, so the event is raised at
            // once.
            if (IsHandleCreated) BeginInvoke((Action)RaiseWasEdited);
            else RaiseWasEdited();
        }

        private void RaiseWasEdited()
        {
            // The queued call can run after the form began closing or the control was disposed.
            if (IsFormSavingAndClosing || IsDisposed) return;
            // With no subscriber, the control refills itself from the material, so labels such as
            // the incomplete-systems list stay current.
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else FillControls();
        }

        private void ApplyOpenEdits()
        {
            if (WorkingSRM == null || IsFormSavingAndClosing) return;
            // EndEdit commits a cell still in edit, which raises CellEndEdit and writes the value
            // to the material before the text boxes are read.
            dgvCompositions.EndEdit();
            dgvRatios.EndEdit();
            dgvSystems.EndEdit();
            ApplyTextBoxes();
        }

        private void SetEditable()
        {
            // Editing needs both a material and ViewOnly off; in view-only mode the tabs stay
            // browsable, and they are disabled only when there is no material.
            bool CanEdit = !_ViewOnly && WorkingSRM != null;
            foreach (TextBox T in new[] { tbUniqueName, tbLongName, tbAliases, tbAge, tbNote, tbNewRatio }) T.ReadOnly = !CanEdit;
            foreach (DataGridView D in new[] { dgvCompositions, dgvRatios, dgvSystems }) D.ReadOnly = !CanEdit;
            periodicTableControl1.Enabled = CanEdit;
            foreach (Control C in new Control[] { btnAddRatio, btnDeleteRatio, cboNewSystem, btnAddSystem, btnDeleteSystem, btnNormalise }) C.Enabled = CanEdit;
            tabControl1.Enabled = WorkingSRM != null;
        }

        #region Filling

        private void FillControls()
        {
            // Stays true until every control is set, including the periodic table, whose
            // SetSelection can raise SelectedElementsChanged.
            Filling = true;
            SetEditable();
            SRM S = WorkingSRM;
            tbUniqueName.Text = S == null ? "" : S.UniqueName;
            tbLongName.Text = S == null ? "" : S.LongName;
            tbAliases.Text = S == null ? "" : string.Join(", ", S.KnownAliases);
            // A missing or invalid age shows as empty; ApplyTextBoxes builds the same text to
            // compare against, so an untouched box is not taken as an edit.
            tbAge.Text = S == null || S.Age == null || !S.Age.IsValid() ? "" : S.Age.ToString();
            tbNote.Text = S == null ? "" : S.Note;
            // "g" is the current culture's short date and short time pattern.
            lblEdited.Text = S == null ? "" : "Created " + S.FirstCreatedLocal.ToString("g") + ", last edited " + S.LastEditedLocal.ToString("g");
            periodicTableControl1.SetSelection(S == null ? new List<ElementSymbol>() : S.Elements);
            FillCompositions();
            FillRatios();
            FillSystems();
            Filling = false;
        }

        private CompositionDisplayType CurrentUnits
        {
            // Math.Max turns the index -1 of an empty selection into 0, which falls back to wt%.
            get { return DisplayTypes[Math.Max(0, cboUnits.SelectedIndex)]; }
        }

        private static string NumberText(double Number)
        {
            // NaN stands for a missing number and shows as an empty cell; other numbers print with
            // six significant digits, so 0.000123456789 shows as 0.000123457.
            return double.IsNaN(Number) ? "" : Number.ToString("G6", CultureInfo.CurrentCulture);
        }

        private void FillCompositions()
        {
            dgvCompositions.Rows.Clear();
            if (WorkingSRM == null) return;
            // Rows are ordered by AspectZ, whatever order the material keeps them in; each row's
            // Tag holds its Composition, so an edited cell finds its object directly.
            foreach (Composition C in WorkingSRM.Compositions.OrderBy(C => C.AspectZ))
            {
                // Value and error are converted to the unit chosen in cboUnits, so the same
                // composition shows different numbers after the unit changes.
                Value V = C.GetComposition(CurrentUnits);
                // A missing error shows empty and only PositiveError is displayed; a typed error
                // goes back through SetCompositionError in the same unit.
                int i = dgvCompositions.Rows.Add(C.AspectElement, NumberText(V.Number), V.Error == null ? "" : NumberText(V.Error.PositiveError), C.Comment);
                dgvCompositions.Rows[i].Tag = C;
            }
        }

        private void FillRatios()
        {
            dgvRatios.Rows.Clear();
            if (WorkingSRM == null) return;
            foreach (Ratio R in WorkingSRM.Ratios)
            {
                // dgvRatios_CellEndEdit writes back only the value and comment columns; the ratio
                // label column is display only.
                int i = dgvRatios.Rows.Add(R.MassRatio.MassRatioString, R.PreciseRatio == null ? "" : R.PreciseRatio.ToString(), R.Comment);
                dgvRatios.Rows[i].Tag = R;
            }
        }

        private void FillSystems()
        {
            dgvSystems.Rows.Clear();
            // Names of the systems that fail the check, listed in the label below the grid.
            List<string> Incomplete = new List<string>();
            if (WorkingSRM != null)
            {
                foreach (IsotopeSystem Sys in WorkingSRM.IsotopeCompositions)
                {
                    // A system is listed once, although it gets one grid row per isotope.
                    if (!IsSystemComplete(Sys)) Incomplete.Add(Sys.Element.ToString());
                    // Isotopes are sorted by mass number A; the element text repeats on every row,
                    // and SelectedSystem uses it to find the system.
                    foreach (IsotopeAbundance A in Sys.IsotopicComposition.OrderBy(A => A.Mass.A))
                    {
                        int i = dgvSystems.Rows.Add(Sys.Element.ToString(), A.Mass.ToString(), NumberText(A.AbundancePercent.Number), A.Radiogenic ? "yes" : "");
                        dgvSystems.Rows[i].Tag = A;
                    }
                }
            }
            // Empty when every system is complete, so the label disappears.
            lblSystems.Text = Incomplete.Count == 0 ? "" : "Incomplete (abundances must cover the system's isotopes and add up to 100 %): " + string.Join(", ", Incomplete);
        }

        #endregion

        #region Edits

        private void ApplyTextBoxes()
        {
            // Skipped while filling, so text being loaded is not mistaken for edits, and in
            // view-only mode.
            if (WorkingSRM == null || Filling || _ViewOnly) return;
            bool Changed = false;
            // Trimmed before comparing, so spaces added around the same name do not count as a
            // rename.
            string NewName = tbUniqueName.Text.Trim();
            if (NewName != WorkingSRM.UniqueName)
            {
                // A name another material has, or an empty one, is refused and shown again.
                if (TargetCollection.UpdateName(WorkingSRM.UniqueName, NewName)) Changed = true;
                else tbUniqueName.Text = WorkingSRM.UniqueName;
            }
            if (tbLongName.Text != WorkingSRM.LongName) { WorkingSRM.LongName = tbLongName.Text; Changed = true; }
            // A null note is treated as equal to an empty box, so leaving the box of a material
            // without a note is not an edit.
            if (tbNote.Text != (WorkingSRM.Note ?? "")) { WorkingSRM.Note = tbNote.Text; Changed = true; }
            // Split on commas, trimmed and blanks dropped: " A, ,B " gives [A, B]; SequenceEqual
            // is order-sensitive, so reordering aliases counts as an edit.
            List<string> Aliases = tbAliases.Text.Split(',').Select(A => A.Trim()).Where(A => A.Length > 0).ToList();
            if (!Aliases.SequenceEqual(WorkingSRM.KnownAliases)) { WorkingSRM.KnownAliases = Aliases; Changed = true; }
            string AgeText = WorkingSRM.Age == null || !WorkingSRM.Age.IsValid() ? "" : WorkingSRM.Age.ToString();
            if (tbAge.Text.Trim() != AgeText)
            {
                Value NewAge = new Value();
                // An empty box clears the age; text that parses is stored as a new Value built
                // from that text; anything else is refused, and the box shows the old age again.
                if (tbAge.Text.Trim().Length == 0) { WorkingSRM.Age = null; Changed = true; }
                else if (NewAge.Parse(tbAge.Text)) { WorkingSRM.Age = new Value(tbAge.Text); Changed = true; }
                else tbAge.Text = AgeText;
            }
            // One WasEdited covers every box that changed in this pass.
            if (Changed) OnWasEdited();
        }

        private void TextBox_Validated(object sender, EventArgs e)
        {
            ApplyTextBoxes();
        }

        private void PeriodicTableControl1_SelectedElementsChanged(object sender, ElementSelectionChangedEventArgs e)
        {
            if (WorkingSRM == null || Filling || _ViewOnly) return;
            // The material's elements become the table's selection, then the composition grid is
            // refilled from the material.
            WorkingSRM.Elements = e.CurrentlySelectedElements;
            FillCompositions();
            OnWasEdited();
        }

        private void cboUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the display changes; the stored compositions are not touched.
            FillCompositions();
        }

        private void dgvCompositions_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Composition C = dgvCompositions.Rows[e.RowIndex].Tag as Composition;
            string Text = Convert.ToString(dgvCompositions.Rows[e.RowIndex].Cells[e.ColumnIndex].Value) ?? "";
            // Rows without a Composition tag are ignored.
            if (C == null || Filling) return;
            // The unit currently shown is passed with the text, so the composition knows which
            // unit the typed number is in.
            if (e.ColumnIndex == colCompValue.Index) C.SetCompositionValue(Text, CurrentUnits);
            else if (e.ColumnIndex == colCompError.Index) C.SetCompositionError(Text, CurrentUnits);
            else if (e.ColumnIndex == colCompComment.Index) C.Comment = Text;
            OnWasEdited();
        }

        private void dgvRatios_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Ratio R = dgvRatios.Rows[e.RowIndex].Tag as Ratio;
            string Text = Convert.ToString(dgvRatios.Rows[e.RowIndex].Cells[e.ColumnIndex].Value) ?? "";
            if (R == null || Filling) return;
            if (e.ColumnIndex == colRatioValue.Index)
            {
                Value NewValue = new Value();
                // Text that does not parse leaves the stored ratio as it was.
                if (NewValue.Parse(Text)) R.PreciseRatio = new Value(Text);
            }
            else if (e.ColumnIndex == colRatioComment.Index) R.Comment = Text;
            OnWasEdited();
        }

        /// <summary>
        /// Written as two isotopes with a slash, e.g. 238U/235U; a ratio the material already
        /// has is not added twice.
        /// </summary>
        private void btnAddRatio_Click(object sender, EventArgs e)
        {
            // Exactly one slash is required: "238U/235U" gives two parts, while "238U" or three
            // parts are ignored.
            string[] Parts = tbNewRatio.Text.Split('/');
            if (WorkingSRM == null || Parts.Length != 2) return;
            Isotope Num = new Isotope();
            Isotope Den = new Isotope();
            Num.FromString(Parts[0]);
            Den.FromString(Parts[1]);
            // Both halves must name an element and a positive mass number; otherwise nothing is
            // added and the text stays in the box.
            if (!Num.HasElement() || !Den.HasElement() || Num.A <= 0 || Den.A <= 0) return;
            IsotopeRatio NewRatio = new IsotopeRatio(Num, Den);
            // The check uses an IsotopeRatio built from the same two isotopes.
            if (WorkingSRM.ContainsRatio(NewRatio)) return;
            WorkingSRM.Ratios.Add(new Ratio(Num, Den));
            // The box is cleared only after a ratio has been added.
            tbNewRatio.Text = "";
            FillRatios();
            OnWasEdited();
        }

        private void btnDeleteRatio_Click(object sender, EventArgs e)
        {
            if (WorkingSRM == null) return;
            // Removes the ratio of every selected row; the grid itself changes only when
            // FillRatios rebuilds it.
            foreach (DataGridViewRow Row in dgvRatios.SelectedRows) WorkingSRM.Ratios.Remove(Row.Tag as Ratio);
            FillRatios();
            OnWasEdited();
        }

        private void dgvSystems_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            IsotopeAbundance A = dgvSystems.Rows[e.RowIndex].Tag as IsotopeAbundance;
            // Only the abundance column is written back; the element, mass and radiogenic columns
            // are display only.
            if (A == null || Filling || e.ColumnIndex != colSysAbundance.Index) return;
            double Percent;
            // Text that is not a number leaves the abundance as it was; nothing forces the sum to
            // 100 %, and IsEditingComplete reports a sum that is off.
            if (Parsing.TryParseDouble(Convert.ToString(dgvSystems.Rows[e.RowIndex].Cells[e.ColumnIndex].Value), out Percent))
            {
                A.AbundancePercent.Number = Percent;
            }
            OnWasEdited();
        }

        private IsotopeSystem SelectedSystem()
        {
            if (WorkingSRM == null || dgvSystems.CurrentRow == null) return null;
            // Finds the system from the element text of the current row, the same string
            // FillSystems wrote from Sys.Element.
            return WorkingSRM.GetSystem(PeriodicTable.GetSymbolFromString(Convert.ToString(dgvSystems.CurrentRow.Cells[colSysElement.Index].Value)));
        }

        /// <summary>
        /// The new system starts from the natural abundances, taking over the material's ratios
        /// of that element.
        /// </summary>
        private void btnAddSystem_Click(object sender, EventArgs e)
        {
            if (WorkingSRM == null || cboNewSystem.SelectedItem == null) return;
            WorkingSRM.AddSystem(new IsotopeSystem((ElementSymbol)cboNewSystem.SelectedItem));
            FillSystems();
            // The ratio grid is refilled too, because adding a system takes over the material's
            // ratios of that element.
            FillRatios();
            OnWasEdited();
        }

        private void btnDeleteSystem_Click(object sender, EventArgs e)
        {
            IsotopeSystem Sys = SelectedSystem();
            if (Sys == null) return;
            // Removes the whole system of the current row together with all its isotope rows.
            WorkingSRM.IsotopeCompositions.Remove(Sys);
            FillSystems();
            OnWasEdited();
        }

        /// <summary>
        /// Scales the selected system's abundances to add up to 100 %.
        /// </summary>
        private void btnNormalise_Click(object sender, EventArgs e)
        {
            IsotopeSystem Sys = SelectedSystem();
            // A zero or negative sum is left alone instead of being divided by.
            if (Sys == null || Sys.SumComposition() <= 0) return;
            // For example, abundances of 40 and 60.5 sum to 100.5, so Factor = 100/100.5 ≈ 0.995,
            // which scales them to about 39.80 and 60.20.
            double Factor = 100 / Sys.SumComposition();
            foreach (IsotopeAbundance A in Sys.IsotopicComposition) A.AbundancePercent.ScaleInPlace(Factor);
            FillSystems();
            OnWasEdited();
        }

        #endregion
    }
}
