using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib.Chem;
using LorsaNor.Helpers;

namespace LorsaNor
{
    /// <summary>
    /// Asks which element a mass read without one belongs to, from the isotopes near its mass
    /// number. NewElement is the chosen isotope's element; it stays the mass's own symbol when the
    /// dialog is closed without a choice.
    /// </summary>
    public partial class ElementChooserForm : Form
    {
        public ElementSymbol NewElement;

        private readonly List<Isotope> Candidates;

        public ElementChooserForm(Form Parent, Isotope Mass, List<Isotope> _Candidates)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);

            NewElement = Mass.Symbol;
            Candidates = _Candidates;
            lblQuestion.Text = "Which element is the mass \"" + Mass.ToString() + "\"?";
            foreach (Isotope I in Candidates)
            {
                lbCandidates.Items.Add(I.ToString() + "  (" + I.Name + ")");
            }
            if (lbCandidates.Items.Count > 0) lbCandidates.SelectedIndex = 0;
        }

        private void tsbOK_Click(object sender, EventArgs e)
        {
            if (lbCandidates.SelectedIndex < 0) return;
            NewElement = Candidates[lbCandidates.SelectedIndex].Symbol;
            Close();
        }

        private void lbCandidates_DoubleClick(object sender, EventArgs e)
        {
            tsbOK_Click(sender, e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                tsbOK_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
