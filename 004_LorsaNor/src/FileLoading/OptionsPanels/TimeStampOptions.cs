using System;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Util;

namespace LorsaNor.FileLoading.OptionsPanels
{
    /// <summary>
    /// The part shared by the options panels of formats whose files carry timestamps: whether the
    /// timestamps place the entries on the time line, and the format they are read with. Both are
    /// profile options ("[OptionPrefix].UseTimeStamps" and ".TimeStampFormat") that the loading
    /// options of the format are built from when files are read.
    /// </summary>
    public partial class TimeStampOptions : UserControl
    {
        /// <summary>
        /// The start of the format's option names, set by each panel.
        /// </summary>
        protected string OptionPrefix;

        protected Profile WorkingProfile;

        /// <summary>
        /// Set while the controls are filled from the options, so that filling them writes nothing
        /// back.
        /// </summary>
        protected bool Updating;

        public TimeStampOptions()
        {
            InitializeComponent();
        }

        protected ModularOption GetOption(string Name)
        {
            return WorkingProfile.Options.GetOption(OptionPrefix + "." + Name);
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            WorkingProfile = _WorkingProfile;
            toolTip1.SetToolTip(cbUseTimeStamps, GetOption("UseTimeStamps").Description);
            toolTip1.SetToolTip(tbTimeStampFormat, GetOption("TimeStampFormat").Description);
            UpdateGUI();
        }

        public virtual void UpdateGUI()
        {
            if (WorkingProfile == null) return;
            Updating = true;
            cbUseTimeStamps.Checked = GetOption("UseTimeStamps").BooleanValue;
            // Rewritten only when it differs, so the caret stays put while the user types.
            string Format = GetOption("TimeStampFormat").StringValue;
            if (tbTimeStampFormat.Text != Format) tbTimeStampFormat.Text = Format;
            tbTimeStampFormat.Enabled = cbUseTimeStamps.Checked;
            lblTimeStampFormat.Enabled = cbUseTimeStamps.Checked;
            Updating = false;
        }

        private void cbUseTimeStamps_CheckedChanged(object sender, EventArgs e)
        {
            if (Updating) return;
            GetOption("UseTimeStamps").Set(cbUseTimeStamps.Checked);
            UpdateGUI();
        }

        private void tbTimeStampFormat_TextChanged(object sender, EventArgs e)
        {
            if (Updating) return;
            GetOption("TimeStampFormat").Set(tbTimeStampFormat.Text);
        }
    }
}
