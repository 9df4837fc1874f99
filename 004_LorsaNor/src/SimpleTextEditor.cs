using System;
using System.Windows.Forms;

namespace LorsaNor
{
    /// <summary>
    /// Shows a text in a plain editor. ShowAndEdit returns the edited text after Save, and the
    /// text it was given otherwise (always when read-only).
    /// </summary>
    public partial class SimpleTextEditor : Form
    {
        private readonly string OriginalText;
        private bool Saved = false;

        public SimpleTextEditor(string TextToShow, bool ReadOnly)
        {
            InitializeComponent();
            OriginalText = TextToShow;
            tbText.Text = TextToShow;
            tbText.ReadOnly = ReadOnly;
            tbText.Select(0, 0);
            if (ReadOnly)
            {
                tsbSave.Visible = false;
                tsbCancel.Text = "Close";
                Text = "View Text";
            }
        }

        /// <summary>
        /// Shows the editor modally and returns the resulting text.
        /// </summary>
        public string ShowAndEdit()
        {
            ShowDialog();
            return Saved ? tbText.Text : OriginalText;
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            Saved = true;
            Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                tsbCancel_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
