/*
 * Lets the user pick elements on a periodic table control, limited to the list passed to the
 * constructor. Every selection change is filtered against that list, and the control is reset to
 * the filtered selection when anything was dropped. UpdateGUI then enables OK only while at least
 * one element is selected, and labels the logic button from ChosenOperator. Callers read
 * ChangesAccepted, SelectedElements and ChosenOperator after the form closes. Cancel, Escape or
 * closing the window leaves ChangesAccepted false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LADRlib.Chem;
using LADRlib.Misc;
using static LorsaNor.Helpers.GUIEvents;

namespace LorsaNor
{
    /// <summary>
    /// Picks elements on a periodic table from those offered; a click on an element not offered
    /// is undone. OK sets ChangesAccepted. The logic button, shown on request, chooses whether the
    /// elements are all (AND) or any (OR) to match.
    /// </summary>
    public partial class ElementChooser : Form
    {
        private readonly List<ElementSymbol> AvailableElements;

        public bool ChangesAccepted { get; private set; }

        public Logic.Operator ChosenOperator { get; private set; } = Logic.Operator.AND;

        public List<ElementSymbol> SelectedElements
        {
            // Builds a new list on every read, so a caller that changes it does not change the
            // control's selection.
            get { return new List<ElementSymbol>(periodicTableControl1.SelectedElements); }
        }

        public ElementChooser(List<ElementSymbol> _AvailableElements)
        {
            InitializeComponent();
            AvailableElements = _AvailableElements;
            periodicTableControl1.SelectedElementsChanged += PeriodicTableControl1_SelectedElementsChanged;
            // Lists the offered elements ordered by GetZFromSymbol, not in the order they were
            // given.
            lblAvailable.Text = "Elements to choose from: " + string.Join(", ", AvailableElements.OrderBy(E => PeriodicTable.GetZFromSymbol(E)));
            UpdateGUI();
        }

        public void ShowLogicButton()
        {
            btnLogic.Visible = true;
        }

        private void UpdateGUI()
        {
            btnOK.Enabled = periodicTableControl1.SelectedElements.Count > 0;
            btnLogic.Text = ChosenOperator == Logic.Operator.AND ? "Match all (AND)" : "Match any (OR)";
        }

        private void PeriodicTableControl1_SelectedElementsChanged(object sender, ElementSelectionChangedEventArgs e)
        {
            List<ElementSymbol> Offered = e.CurrentlySelectedElements.Where(E => AvailableElements.Contains(E)).ToList();
            // Resets the selection only when something was removed. For example, with Fe and Cu
            // offered and Fe and Pb selected, Offered holds only Fe, so its count of 1 is below 2
            // and the selection becomes Fe alone.
            if (Offered.Count != e.CurrentlySelectedElements.Count)
            {
                periodicTableControl1.SetSelection(Offered);
            }
            UpdateGUI();
        }

        private void btnLogic_Click(object sender, EventArgs e)
        {
            // Each click switches between AND and OR, starting from AND.
            ChosenOperator = ChosenOperator == Logic.Operator.AND ? Logic.Operator.OR : Logic.Operator.AND;
            UpdateGUI();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ChangesAccepted = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
