using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.RMs
{
    /// <summary>
    /// Lets the user tick which of the offered reference materials to import. Each entry pairs a
    /// key (the name or file the importer reads) with the name shown; GetSelectedSRMs returns the
    /// ticked pairs after OK and none after Cancel.
    /// </summary>
    public partial class RMimportChooser : Form
    {
        private List<KeyValuePair<string, string>> Offered = new List<KeyValuePair<string, string>>();
        private bool Accepted = false;

        public RMimportChooser()
        {
            InitializeComponent();
        }

        public void InitControl(Dictionary<string, string> KeysAndNames)
        {
            Offered = KeysAndNames.OrderBy(KV => KV.Value, StringComparer.CurrentCultureIgnoreCase).ToList();
            clbRMs.Items.Clear();
            foreach (var KV in Offered)
            {
                clbRMs.Items.Add(KV.Key == KV.Value ? KV.Value : KV.Value + "  [" + KV.Key + "]");
            }
            UpdateGUI(0);
        }

        /// <summary>
        /// Entries that are their own key, such as the reference materials of another profile.
        /// </summary>
        public void InitControl(List<string> Names)
        {
            Dictionary<string, string> KeysAndNames = new Dictionary<string, string>();
            foreach (string Name in Names)
            {
                KeysAndNames[Name] = Name;
            }
            InitControl(KeysAndNames);
        }

        public Dictionary<string, string> GetSelectedSRMs()
        {
            Dictionary<string, string> Selected = new Dictionary<string, string>();
            if (!Accepted) return Selected;
            foreach (int i in clbRMs.CheckedIndices)
            {
                Selected[Offered[i].Key] = Offered[i].Value;
            }
            return Selected;
        }

        private void UpdateGUI(int NumChecked)
        {
            lblCount.Text = NumChecked + " of " + clbRMs.Items.Count + " selected";
        }

        private void clbRMs_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the item's state changes, so the change is counted here.
            int Change = (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0);
            UpdateGUI(clbRMs.CheckedIndices.Count + Change);
        }

        private void SetAll(bool Checked)
        {
            for (int i = 0; i < clbRMs.Items.Count; i++)
            {
                clbRMs.SetItemChecked(i, Checked);
            }
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            SetAll(true);
        }

        private void btnNone_Click(object sender, EventArgs e)
        {
            SetAll(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Accepted = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
