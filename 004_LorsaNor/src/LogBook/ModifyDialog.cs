using System;
using System.Windows.Forms;

namespace LorsaNor.LogBook
{
    /// <summary>
    /// What the log book's Modify dialogs share: the caller applies the dialog's values unless
    /// Cancelled; Escape cancels and Return saves.
    /// </summary>
    public class ModifyDialog : Form
    {
        /// <summary>
        /// False only after Save; closing the window any other way cancels.
        /// </summary>
        public bool Cancelled = true;

        /// <summary>
        /// Takes the dialog's values on Save; false refuses them and keeps the dialog open.
        /// </summary>
        protected virtual bool TakeValues()
        {
            return true;
        }

        protected void tsbCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            Close();
        }

        protected void tsbSave_Click(object sender, EventArgs e)
        {
            if (!TakeValues()) return;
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
