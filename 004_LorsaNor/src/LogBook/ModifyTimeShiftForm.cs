using System;
using System.Windows.Forms;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.LogBook
{
    /// <summary>
    /// Asks for the time, in seconds, by which the selected periods are moved (negative moves them
    /// earlier). The caller applies TimeShiftValue unless Cancelled.
    /// </summary>
    public partial class ModifyTimeShiftForm : Form
    {
        /// <summary>
        /// False only after Save; closing the window any other way cancels.
        /// </summary>
        public bool Cancelled = true;

        public decimal TimeShiftValue = 0m;

        public ModifyTimeShiftForm(Project WorkingProject, Form Parent)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            Close();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            TimeShiftValue = nudShift.Value;
            Cancelled = false;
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
                tsbSave_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
