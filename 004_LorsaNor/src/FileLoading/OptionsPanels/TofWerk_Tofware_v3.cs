/*
 * Ties three profile options to the panel's controls. InitControl fills the triggering list, sets
 * the threshold range from the option's bounds and adds tooltips, then calls UpdateGUI. UpdateGUI
 * copies the stored values into the controls with Updating raised. Each change handler writes the
 * user's edit straight back to its option. UpdateGUI does nothing until InitControl has given the
 * panel a profile.
 */
using System;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Util;

namespace LorsaNor.FileLoading.OptionsPanels
{
    /// <summary>
    /// Loading options of TOFWERK Tofware v3 files: how the acquisition was triggered, how closely
    /// the sweep times must match in continuous mode, and whether the sections the program does
    /// not need are dropped from the files.
    /// </summary>
    public partial class TofWerk_Tofware_v3 : UserControl
    {
        private const string TriggeringOption = "Profile.FileLoading.TOFWERK_Tofware_v3.Triggering";
        private const string ThresholdOption = "Profile.FileLoading.TOFWERK_Tofware_v3.SweepTimePrecisionThreshold";
        private const string AbridgeOption = "Profile.FileLoading.TOFWERK_Tofware.AbridgeDataFiles";

        private Profile WorkingProfile;
        private bool Updating;

        public TofWerk_Tofware_v3()
        {
            InitializeComponent();
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            WorkingProfile = _WorkingProfile;

            ModularOption Triggering = WorkingProfile.Options.GetOption(TriggeringOption);
            cboTriggering.Items.Clear();
            foreach (string s in Triggering.StringEnumValues) cboTriggering.Items.Add(s);
            ModularOption Threshold = WorkingProfile.Options.GetOption(ThresholdOption);
            // The bounds must be set before UpdateGUI assigns Value, because NumericUpDown throws
            // when Value falls outside Minimum and Maximum. A missing bound keeps the designer's
            // default range.
            if (Threshold.MinDoubleValue != null) nudThreshold.Minimum = (decimal)Threshold.MinDoubleValue;
            if (Threshold.MaxDoubleValue != null) nudThreshold.Maximum = (decimal)Threshold.MaxDoubleValue;

            toolTip1.SetToolTip(cboTriggering, Triggering.Description);
            toolTip1.SetToolTip(nudThreshold, Threshold.Description);
            toolTip1.SetToolTip(cbAbridge, WorkingProfile.Options.GetOption(AbridgeOption).Description);
            UpdateGUI();
        }

        public void UpdateGUI()
        {
            if (WorkingProfile == null) return;
            // Setting the controls below raises their change events, and the flag makes the
            // handlers ignore them instead of writing the same values back.
            Updating = true;
            cboTriggering.SelectedItem = WorkingProfile.Options.GetOption(TriggeringOption).StringValue;
            // The stored double is cast to decimal and must lie within the range set in
            // InitControl, or this assignment throws.
            nudThreshold.Value = (decimal)WorkingProfile.Options.GetOption(ThresholdOption).DoubleValue;
            cbAbridge.Checked = WorkingProfile.Options.GetOption(AbridgeOption).BooleanValue;
            Updating = false;
        }

        private void cboTriggering_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when no item is selected, and that case is not written to the
            // option.
            if (Updating || cboTriggering.SelectedItem == null) return;
            WorkingProfile.Options.GetOption(TriggeringOption).Set((string)cboTriggering.SelectedItem);
        }

        private void nudThreshold_ValueChanged(object sender, EventArgs e)
        {
            if (Updating) return;
            WorkingProfile.Options.GetOption(ThresholdOption).Set((double)nudThreshold.Value);
        }

        private void cbAbridge_CheckedChanged(object sender, EventArgs e)
        {
            if (Updating) return;
            WorkingProfile.Options.GetOption(AbridgeOption).Set(cbAbridge.Checked);
        }
    }
}
