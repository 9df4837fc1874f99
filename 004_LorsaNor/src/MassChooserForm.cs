using System;
using System.Windows.Forms;
using LADRlib.Chem;
using LorsaNor.Helpers;

namespace LorsaNor
{
    /// <summary>
    /// Asks for the mass number of a mass read without one. NewMassNumber is the number chosen
    /// with OK, and 0 when the dialog is cancelled.
    /// </summary>
    public partial class MassChooserForm : Form
    {
        public decimal NewMassNumber = 0m;

        public MassChooserForm(Form Parent, Isotope Mass)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);

            lblQuestion.Text = "Mass number of \"" + Mass.ToString() + "\":";
            // A known element starts at its default isotope.
            if (Mass.HasElement())
            {
                ElementData Element = PeriodicTable.GetElementDataBySymbol(Mass.Symbol);
                if (Element != null && Element.Isotopes.Count > 0)
                    nudMassNumber.Value = Element.DefaultIsotope.A;
            }
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            NewMassNumber = 0m;
            Close();
        }

        private void tsbOK_Click(object sender, EventArgs e)
        {
            NewMassNumber = nudMassNumber.Value;
            Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                tsbCancel_Click(null, EventArgs.Empty);
                return true;
            }
            if (keyData == Keys.Return)
            {
                tsbOK_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
