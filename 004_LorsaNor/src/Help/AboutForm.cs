using System;
using System.Windows.Forms;
using LADRlib;

namespace LorsaNor.Help
{
    /// <summary>
    /// The program's name, version, build date and copyright, under its banner.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();

            // These must follow InitializeComponent, which leaves the picture box empty and sets
            // placeholder label texts that these lines replace.
            pictureBoxBanner.Image = LADRlibBrandingData.LADR_Banner_600;
            labelVersion.Text = "Version " + VersionNumber.VersionNum;
            labelBuildDate.Text = "Build date: " + VersionNumber.GetBuildDate();
            labelCopyright.Text = "Copyright © " + VersionNumber.CopyRightYear;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
