/*
 * Edits the inclusive and exclusive composition rule lists of one QuantSetup, plus a formula panel
 * that can generate rules from a chemical formula or a looked-up mineral. InitControl stores the
 * profile and project and clears WorkingQS, so the control stays disabled until SetWorkingQS
 * supplies a setup. Every change goes through OnWasEdited, which stamps LastEdited and then either
 * raises WasEdited or repaints through UpdateGUI. UpdateGUI rebinds both lists, sets button states
 * and calls LayoutGUI. While the ShowingFormulaPanel flag is set, the toolstrip and both lists are
 * disabled and the panel covers them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LorsaNor.Helpers;

namespace LorsaNor.QuantSetups
{
    public partial class CompositionRuleConfigurator : UserControl
    {

        public QuantSetup WorkingQS = null;
        public Project WorkingProject = null;
        public Profile WorkingProfile = null;

        /// <summary>
        /// This flag is used to disable changes to the GUI once the containing form closes,
        /// which is important because updates triggered by the QS property grid would otherwise
        /// keep updating.
        /// </summary>
        bool IsFormSavingAndClosing = false;

        #region Events
        public event EventHandler WasEdited;
        /// <summary>
        /// When WasEdited has a subscriber, this method does not refresh the control itself; it
        /// calls UpdateGUI only when nobody is listening.
        /// </summary>
        public void OnWasEdited()
        {
            if (WorkingQS != null)
                WorkingQS.LastEdited = DateTime.UtcNow;

            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }

        public void FormSavingAndClosing()
        {
            // Nothing in this class clears the flag again, so every later InitControl call returns
            // at once.
            this.IsFormSavingAndClosing = true;
        }
        #endregion

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing)
                return;
            this.WorkingProfile = _WorkingProfile;
            this.WorkingProject = _WorkingProject;

            this.WorkingQS = null; // This control should be disabled until SetWorkingQS is called
            // Both lists get the same helper configuration once per InitControl, before any
            // objects are bound.
            OLVTableHelper.ConfigureOLVOverride(olvApp_InclusiveRules);
            OLVTableHelper.ConfigureOLVOverride(olvApp_ExclusiveRules);            
        }

        public void SetWorkingQS(QuantSetup QuantSetup)
        {
            // This is a reference comparison, so passing the already-active setup again does not
            // trigger a refresh.
            if (WorkingQS != QuantSetup)
            {
                this.WorkingQS = QuantSetup;
                UpdateGUI();
            }
        }


        public void UpdateGUI()
        {
            // Tag holds a pair of ints; Item1 is carried over unchanged and Item2 counts UpdateGUI
            // calls, starting from (0, 0).
            if (this.Tag == null)
                this.Tag = new Tuple<int, int>(0, 0);
            int iUpdateCount = ((Tuple<int, int>)this.Tag).Item2;
            iUpdateCount++;
            this.Tag = new Tuple<int, int>(((Tuple<int, int>)this.Tag).Item1, iUpdateCount);
            
            if (WorkingQS == null)
            {
                olvApp_InclusiveRules.ClearObjects();
                olvApp_ExclusiveRules.ClearObjects();
                this.Enabled = false;
                return;
            }

            this.Enabled = true;
            
            // The lists are bound directly to the setup's rule collections, so cell edits change
            // the rules in place.
            olvApp_InclusiveRules.SetObjects(WorkingQS.Applicability.CompInclusiveRules, true);
            olvApp_ExclusiveRules.SetObjects(WorkingQS.Applicability.CompExclusiveRules, true);

            if (WorkingQS.Applicability.InclusiveRulesEnabled)
                tsApp_InclusiveRules.Image = LorsaNor_Icons_v1.CheckTrue_32;
            else
                tsApp_InclusiveRules.Image = LorsaNor_Icons_v1.CheckFalse_32;
            tsbAddRule_Positive.Enabled = WorkingQS.Applicability.InclusiveRulesEnabled;
            tsbDeleteRule_Positive.Enabled = WorkingQS.Applicability.InclusiveRulesEnabled & olvApp_InclusiveRules.SelectedObjects.Count > 0;
            olvApp_InclusiveRules.Enabled = WorkingQS.Applicability.InclusiveRulesEnabled;

            if (WorkingQS.Applicability.ExclusiveRulesEnabled)
                tsApp_NegativeRules.Image = LorsaNor_Icons_v1.CheckTrue_32;
            else
                tsApp_NegativeRules.Image = LorsaNor_Icons_v1.CheckFalse_32;
            tsbAddRule_Negative.Enabled = WorkingQS.Applicability.ExclusiveRulesEnabled;
            tsbDeleteRule_Negative.Enabled = WorkingQS.Applicability.ExclusiveRulesEnabled & olvApp_ExclusiveRules.SelectedObjects.Count > 0;
            olvApp_ExclusiveRules.Enabled = WorkingQS.Applicability.ExclusiveRulesEnabled;

            LayoutGUI();

            // This branch runs after the per-list Enabled settings above, so while the formula
            // panel is open both lists are disabled whatever their rule flags say.
            if (ShowingFormulaPanel)
            {
                tsMain.Enabled = false;
                olvApp_ExclusiveRules.Enabled = false;
                olvApp_InclusiveRules.Enabled = false;
                panFormulaAdd.Visible = true;
            }
            else
            {
                tsMain.Enabled = true;
                panFormulaAdd.Visible = false;
            }
        }

        public void LayoutGUI()
        {
            // Formula Panel
            panFormulaAdd.Location = olvApp_InclusiveRules.Location;
            // The panel sits over the inclusive list and spans the full inner width, so it covers
            // both lists.
            panFormulaAdd.Width = this.Width - this.Padding.Horizontal;

            if (WorkingQS == null)
                return;

            if (WorkingQS.Applicability.ExclusiveRulesEnabled)
            {
                // Integer division splits the width in two, minus 3 px each: with Width 1030 and
                // no padding, each list is 512 px wide.
                int sz = ((this.Width - this.Padding.Horizontal) / 2) - 3;
                olvApp_InclusiveRules.Width = sz;
                olvApp_ExclusiveRules.Width = sz;

                olvApp_ExclusiveRules.Visible = true;
                this.tsbAddRule_Negative.Visible = true;
                this.tsbDeleteRule_Negative.Visible = true;
            }
            else
            {
                olvApp_ExclusiveRules.Visible = false;
                this.tsbAddRule_Negative.Visible = false;
                this.tsbDeleteRule_Negative.Visible = false;
                // With exclusive rules off, the inclusive list takes the whole width and the
                // exclusive list and its buttons are hidden.
                olvApp_InclusiveRules.Width = this.Width - this.Padding.Horizontal;
            }
        }
        
        public CompositionRuleConfigurator()
        {
            InitializeComponent();
        }

        private void CompositionRuleConfigurator_SizeChanged(object sender, EventArgs e)
        {
            LayoutGUI();
        }

        #region Rule tables

        private void tsbAddRule_Positive_Click(object sender, EventArgs e)
        {
            if (WorkingQS == null)
                return;
            
            // The new rule is appended with default values; the user fills it in through cell
            // editing.
            WorkingQS.Applicability.CompInclusiveRules.Add(new CompApplicabilityRule());
            OnWasEdited();
        }

        private void tsbDeleteRule_Positive_Click(object sender, EventArgs e)
        {
            if (WorkingQS == null)
                return;

            // The flag keeps an empty selection from stamping LastEdited or raising WasEdited.
            bool bDeleted = false;
            foreach (var sel in olvApp_InclusiveRules.SelectedObjects)
            {
                WorkingQS.Applicability.CompInclusiveRules.Remove((CompApplicabilityRule)sel);
                bDeleted = true;
            }
            if (bDeleted)
                OnWasEdited();
        }

        private void tsbAddRule_Negative_Click(object sender, EventArgs e)
        {
            if (WorkingQS == null)
                return;

            WorkingQS.Applicability.CompExclusiveRules.Add(new CompApplicabilityRule());
            OnWasEdited();
        }

        private void tsbDeleteRule_Negative_Click(object sender, EventArgs e)
        {
            if (WorkingQS == null)
                return;

            bool bDeleted = false;
            foreach (var sel in olvApp_ExclusiveRules.SelectedObjects)
            {
                WorkingQS.Applicability.CompExclusiveRules.Remove((CompApplicabilityRule)sel);
                bDeleted = true;
            }
            if (bDeleted)
                OnWasEdited();
        }

        /// <summary>
        /// The designer wires this handler to SelectionChanged on both lists, so it refreshes both
        /// Delete buttons whichever list changed.
        /// </summary>
        private void olvApp_PositiveRules_SelectionChanged(object sender, EventArgs e)
        {
            if (WorkingQS == null)
                return;

            tsbDeleteRule_Positive.Enabled = WorkingQS.Applicability.InclusiveRulesEnabled & olvApp_InclusiveRules.SelectedObjects.Count > 0;
            tsbDeleteRule_Negative.Enabled = WorkingQS.Applicability.ExclusiveRulesEnabled & olvApp_ExclusiveRules.SelectedObjects.Count > 0;
        }

        /// <summary>
        /// Shared by both lists: any finished cell edit counts as an edit of the setup.
        /// </summary>
        private void olvApp_PositiveRules_CellEditFinished(object sender, CellEditEventArgs e)
        {
            OnWasEdited();
        }
        #endregion

        #region Toolstrip buttons
        private void tsApp_PositiveRules_Click(object sender, EventArgs e)
        {
            // Flipping the flag and calling OnWasEdited lets UpdateGUI and LayoutGUI swap the
            // check icon and show or hide the matching list and buttons.
            WorkingQS.Applicability.InclusiveRulesEnabled = !WorkingQS.Applicability.InclusiveRulesEnabled;
            this.OnWasEdited();
        }

        private void tsApp_NegativeRules_Click(object sender, EventArgs e)
        {
            WorkingQS.Applicability.ExclusiveRulesEnabled = !WorkingQS.Applicability.ExclusiveRulesEnabled;
            this.OnWasEdited();
        }

        private void ShowFormulaPanel()
        {
            if (ShowingFormulaPanel == false)
            {
                // The flag is set before UpdateGUI so that the call disables the toolstrip and
                // lists and shows the panel.
                ShowingFormulaPanel = true;
                // Loading the stored formula without the TextChanged handler keeps the mineral
                // list from popping up when the panel opens.
                SetFormulaWithoutTriggeringSearch(this.WorkingQS.Applicability.ChemicalFormula);
                // The stored tolerance must lie within nudTolerance's Minimum to Maximum (the
                // NumericUpDown defaults of 0 to 100, as the designer sets neither), or the
                // assignment throws.
                nudTolerance.Value = (decimal)WorkingQS.Applicability.FormulaTolerance_pc;
                UpdateGUI();

                listBox1.Visible = false;
                textBox1.Focus();
                textBox1.SelectAll();

                EnableDisableFormulaButtons();
            }
        }

        private void HideFormulaPanel()
        {
            if (ShowingFormulaPanel == true)
            {
                // Cancel and Escape also end here, so the formula text and tolerance in the panel
                // are written back to the setup on every close.
                WorkingQS.Applicability.ChemicalFormula = textBox1.Text;
                WorkingQS.Applicability.FormulaTolerance_pc = (double)nudTolerance.Value;

                ShowingFormulaPanel = false;
                UpdateGUI();
                olvApp_InclusiveRules.Focus();
            }
        }


        #endregion
        #region Formula panel

        bool ShowingFormulaPanel = false;
        private void tsbAddFormula_Positive_Click(object sender, EventArgs e)
        {
            ShowFormulaPanel();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HideFormulaPanel();
        }

        private void btnAddFormula_WtPc_Click(object sender, EventArgs e)
        {
            // Rules are built from the formula already stored in Applicability, which TextChanged
            // or SetFormulaWithoutTriggeringSearch keeps in step with the text box.
            WorkingQS.Applicability.SetRulesFromFormula(ApplicabilityRuleType.WeightPercent, WorkingQS);
            HideFormulaPanel();
        }

        private void btnAddFormula_AtPc_Click(object sender, EventArgs e)
        {
            WorkingQS.Applicability.SetRulesFromFormula(ApplicabilityRuleType.AtomicPercent, WorkingQS);
            HideFormulaPanel();
        }

        private void btnAddFormula_CatAtPc_Click(object sender, EventArgs e)
        {
            WorkingQS.Applicability.SetRulesFromFormula(ApplicabilityRuleType.CationAtomicPercent, WorkingQS);
            HideFormulaPanel();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The formula is stored on every keystroke, not only when a button is pressed.
            WorkingQS.Applicability.ChemicalFormula = textBox1.Text;
            EnableDisableFormulaButtons();

            // The search runs only for typing the user does in the box and only from three
            // characters up, so programmatic text changes and short fragments never open the list.
            if (textBox1.Focused && textBox1.Text.Length >= 3)
            {
                List<Mineral> matches = MineralData.SearchMinerals(textBox1.Text);
                if (matches.Count > 0)
                {
                    listBox1.Font = new Font(FontFamily.GenericMonospace, listBox1.Font.Size);
                    listBox1.Items.Clear();
                    foreach (Mineral m in matches)
                    {
                        string sShow = "";
                        // Spaces in the name become underscores so that SelectAndHideMineralList
                        // can split the row on spaces and take the whole name as its first token.
                        sShow += m.Name.Replace(" ", "_");
                        sShow += "   ";
                        // Padding to 40 characters in a monospace font lines the formulas up in
                        // one column: "Zircon" plus three spaces is 9 characters, padded with 31
                        // more, so its formula starts at character 41. Names of 37 or more
                        // characters get only the three spaces.
                        while (sShow.Length < 40)
                            sShow += " ";
                        sShow += m.Formula;
                        listBox1.Items.Add(sShow);
                    }
                    listBox1.Location = new Point(textBox1.Location.X, this.textBox1.Bottom);
                    // The list hangs from the text box bottom and fills the rest of the group box.
                    listBox1.Height = this.groupBox1.Height - textBox1.Bottom;
                    listBox1.Width = textBox1.Width;
                    listBox1.Visible = true;
                }                
                else
                    listBox1.Visible = false;
            }
            else
                listBox1.Visible = false;

        }

        private void nudTolerance_ValueChanged(object sender, EventArgs e)
        {
            // Tolerance is written through immediately, like the formula text.
            WorkingQS.Applicability.FormulaTolerance_pc = (double)nudTolerance.Value;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down && listBox1.Visible == true)
            {
                listBox1.Focus();
                // Index 0 exists here because the list is only visible after a search returned at
                // least one match.
                this.listBox1.SelectedIndex = 0;
            }
            if (e.KeyData == Keys.Escape)
            {                
                // Escape in the text box closes the whole panel, which still writes back the
                // formula and tolerance.
                this.HideFormulaPanel();
            }
        }

        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Return:
                    this.SelectAndHideMineralList(true);
                    break;
                case Keys.Escape:
                    // Escape in the list only hides the list and leaves the typed text unchanged.
                    this.SelectAndHideMineralList(false);
                    break;
            }
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            this.SelectAndHideMineralList(true);
        }

        private void SelectAndHideMineralList(bool Select)
        {
            if (Select && listBox1.SelectedItem != null)
            {
                string sName = (string)(listBox1.SelectedItem);
                // The first token is the underscored mineral name; it is passed to GetMineral
                // exactly as it was shown in the list.
                string[] aName = sName.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                if (aName.Length > 0)
                {
                    Mineral m = MineralData.GetMineral(aName[0]);
                    if (m != null)
                        this.SetFormulaWithoutTriggeringSearch(m.Formula);
                }
            }
            // The buttons are re-evaluated even when nothing was chosen, because the formula may
            // have changed while typing.
            EnableDisableFormulaButtons();
            listBox1.Visible = false;
        }

        private void SetFormulaWithoutTriggeringSearch(string NewValue)
        {
            // Detaching the handler stops the search from reopening the list, so the formula must
            // be stored in Applicability here by hand.
            textBox1.TextChanged -= textBox1_TextChanged;
            textBox1.Text = NewValue;
            this.WorkingQS.Applicability.ChemicalFormula = NewValue;
            textBox1.TextChanged += textBox1_TextChanged;
        }

        private void EnableDisableFormulaButtons()
        {
            if (WorkingQS == null)
                return;

            // Each rule-type button is enabled only if the setup reports that type among its
            // available applicability rule types.
            List<ApplicabilityRuleType> aCounts = WorkingQS.GetApplicabilityRuleTypes();
            this.btnAddFormula_WtPc.Enabled = aCounts.Contains(ApplicabilityRuleType.WeightPercent);
            this.btnAddFormula_AtPc.Enabled = aCounts.Contains(ApplicabilityRuleType.AtomicPercent);
            this.btnAddFormula_CatAtPc.Enabled = aCounts.Contains(ApplicabilityRuleType.CationAtomicPercent);
        }

        #endregion
    }
}
