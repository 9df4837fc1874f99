/*
 * Builds one push-style toggle button per offered mass and keeps the Isotope in the button's Tag,
 * so the buttons themselves are the selection state. Every toggle re-runs UpdateGUI, which enables
 * OK only while the count picked is within the limits and rewrites the hint label. Callers read
 * GetSelectedMasses, LogicOperator and Saved after the form closes. Saved stays false unless OK is
 * pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Misc;

namespace LorsaNor
{
    /// <summary>
    /// Picks masses from a list, one toggle button per mass. OK is allowed while the number picked
    /// lies within the minimum and maximum given (-1: no limit) and sets Saved. The logic button,
    /// shown on request, chooses whether the masses are all (AND) or any (OR) to match.
    /// </summary>
    public partial class MassSelectionForm : Form
    {
        /// <summary>
        /// A negative value means no lower limit. Zero also leaves OK enabled with nothing
        /// selected.
        /// </summary>
        private readonly int MinMasses;
        /// <summary>
        /// A negative value means no upper limit.
        /// </summary>
        private readonly int MaxMasses;
        /// <summary>
        /// May be null, in which case the designer's CenterScreen position is kept.
        /// </summary>
        private readonly Form CallingForm;

        public bool Saved { get; private set; }

        /// <summary>
        /// Starts as AND. Only the logic button changes it, and that button is hidden until
        /// ShowLogicButton is called.
        /// </summary>
        public Logic.Operator LogicOperator { get; private set; } = Logic.Operator.AND;

        public MassSelectionForm(Form _CallingForm, List<Isotope> Masses, int _MinMasses, int _MaxMasses)
        {
            InitializeComponent();
            CallingForm = _CallingForm;
            MinMasses = _MinMasses;
            MaxMasses = _MaxMasses;
            foreach (Isotope Mass in Masses)
            {
                // A CheckBox with button appearance stays pressed while checked, which gives the
                // toggle look.
                CheckBox NewBtn = new CheckBox();
                NewBtn.Appearance = Appearance.Button;
                NewBtn.AutoSize = true;
                NewBtn.Text = Mass.ToString();
                // GetSelectedMasses and SetSelectedMasses read the mass back from this Tag, not
                // from the button text.
                NewBtn.Tag = Mass;
                NewBtn.CheckedChanged += MassButton_CheckedChanged;
                flpMasses.Controls.Add(NewBtn);
            }
            // Sets the OK state and label before any click, so a minimum of 1 starts with OK
            // disabled.
            UpdateGUI();
        }

        /// <summary>
        /// Offers the masses of the project's data.
        /// </summary>
        public MassSelectionForm(Form _CallingForm, Project WorkingProject, int _MinMasses, int _MaxMasses)
            : this(_CallingForm, WorkingProject.ProjectData.ListOfMasses, _MinMasses, _MaxMasses)
        {
        }

        public void ShowLogicButton()
        {
            btnLogic.Visible = true;
        }

        public List<Isotope> GetSelectedMasses()
        {
            // Results follow the order the buttons were added, which is the order of the list
            // passed in, not the order of clicking.
            return MassButtons().Where(B => B.Checked).Select(B => (Isotope)B.Tag).ToList();
        }

        public string GetSelectedMassesAsString()
        {
            return IsotopeHelper.MassListToString(GetSelectedMasses());
        }

        /// <summary>
        /// Masses not offered are ignored.
        /// </summary>
        public void SetSelectedMasses(List<Isotope> Masses)
        {
            foreach (CheckBox B in MassButtons())
            {
                // Setting Checked raises CheckedChanged for each box that changes, so UpdateGUI
                // runs and the OK state stays current.
                B.Checked = Masses.Contains((Isotope)B.Tag);
            }
        }

        public void SetSelectedMasses(string MassList)
        {
            SetSelectedMasses(IsotopeHelper.StringToMassList(MassList));
        }

        private IEnumerable<CheckBox> MassButtons()
        {
            // The panel holds only the mass buttons, so this covers every offered mass.
            return flpMasses.Controls.OfType<CheckBox>();
        }

        private void UpdateGUI()
        {
            int n = GetSelectedMasses().Count;
            // Example with Min 2 and Max 3: one pick disables OK and shows "1 selected. Choose 2
            // to 3 masses"; two or three picks enable it.
            bool EnoughMasses = MinMasses < 0 || n >= MinMasses;
            bool NotTooMany = MaxMasses < 0 || n <= MaxMasses;
            btnOK.Enabled = EnoughMasses && NotTooMany;

            string Need = "";
            // With no positive minimum and a negative maximum, no hint is shown, only the count.
            if (MinMasses > 0 && MaxMasses >= 0) { Need = "Choose " + MinMasses + " to " + MaxMasses + " masses"; }
            else if (MinMasses > 0) { Need = "Choose at least " + MinMasses + (MinMasses == 1 ? " mass" : " masses"); }
            else if (MaxMasses >= 0) { Need = "Choose at most " + MaxMasses + (MaxMasses == 1 ? " mass" : " masses"); }
            lblSelection.Text = n + " selected. " + Need;

            btnLogic.Text = LogicOperator == Logic.Operator.AND ? "Match all (AND)" : "Match any (OR)";
        }

        private void MassButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void btnLogic_Click(object sender, EventArgs e)
        {
            LogicOperator = LogicOperator == Logic.Operator.AND ? Logic.Operator.OR : Logic.Operator.AND;
            UpdateGUI();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Saved = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MassSelectionForm_Load(object sender, EventArgs e)
        {
            // Centred over the calling form, which the callers do not always pass as owner.
            if (CallingForm != null)
            {
                // Integer halves of the size difference. A 800-wide caller at Left 100 and this
                // 464-wide form give 100 + 168 = 268.
                Location = new System.Drawing.Point(CallingForm.Left + (CallingForm.Width - Width) / 2, CallingForm.Top + (CallingForm.Height - Height) / 2);
            }
        }
    }
}
