using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LADRlib.Dialogs
{
    /// <summary>
    /// A small dialog in which the user picks one item of a list (for example the worksheet of a
    /// spreadsheet to load).
    /// </summary>
    public partial class ListChooserBox : Form
    {
        /// <summary>
        /// The item picked; empty when the dialog was cancelled or closed without a choice.
        /// </summary>
        public string SelectedItem = "";

        public ListChooserBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the title and the items, with Preselected (if it is one of them, else the first
        /// item) highlighted.
        /// </summary>
        public void InitControl(string Title, List<string> Items, string Preselected)
        {
            this.Text = Title;
            listBoxItems.Items.Clear();
            if (Items != null)
            {
                foreach (string Item in Items) listBoxItems.Items.Add(Item);
            }
            int Index = Preselected == null ? -1 : listBoxItems.Items.IndexOf(Preselected);
            if (Index < 0 && listBoxItems.Items.Count > 0) Index = 0;
            listBoxItems.SelectedIndex = Index;
            SelectedItem = "";
        }

        private void Accept()
        {
            if (listBoxItems.SelectedItem == null) return;
            SelectedItem = (string)listBoxItems.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            SelectedItem = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void listBoxItems_DoubleClick(object sender, EventArgs e)
        {
            Accept();
        }
    }
}
