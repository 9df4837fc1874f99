using System;
using System.Windows.Forms;
using LADRlib.Util;

namespace LorsaNor.Help
{
    /// <summary>
    /// The registration of this installation as the licence check found it: licence type, owner
    /// and keys, and the key of this machine.
    /// </summary>
    public partial class RegistrationForm : Form
    {
        public RegistrationForm(LADRlibLicencingInfo_v1 LicenceInfo)
        {
            InitializeComponent();

            textBoxLicenceType.Text = LicenceInfo.LicenceTypeLongString;
            textBoxLicenceOwner.Text = LicenceInfo.LicenceOwner;
            textBoxLicenceKey.Text = LicenceInfo.LicenceKey;
            textBoxUserKey.Text = LicenceInfo.UserKey;
            textBoxMachineKey.Text = LicenceInfo.MachineKey;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
