using System;
using System.Drawing;
using System.Windows.Forms;
using LADRlib;
using LADRlib.ActionLog;

namespace LorsaNor
{
    /// <summary>
    /// Shows one action log message with its level and time. The level chooser sets the lowest
    /// level that pops up a message (the setting the action log panel reads). Unless
    /// DoNotAutoClose is set, the dialog closes itself after AutoCloseSeconds.
    /// </summary>
    public partial class ActionLogDialog : Form
    {
        private const int AutoCloseSeconds = 30;

        private readonly ActionLogItem Item;
        private int SecondsLeft = AutoCloseSeconds;

        /// <summary>
        /// Set by a caller that opens the dialog at the user's request, so it stays until closed.
        /// </summary>
        public bool DoNotAutoClose = false;

        public ActionLogDialog(Project WorkingProject, ActionLogItem _Item)
        {
            InitializeComponent();
            Item = _Item;

            switch (Item.Level)
            {
                case ErrorLevel.Lv3_CriticalError: pbLevel.Image = LorsaNor_Icons_v1.ErrCritical_24; break;
                case ErrorLevel.Lv2_Error: pbLevel.Image = LorsaNor_Icons_v1.ErrError_24; break;
                case ErrorLevel.Lv1_Warning: pbLevel.Image = LorsaNor_Icons_v1.ErrWarning_24; break;
                default: pbLevel.Image = LorsaNor_Icons_v1.ErrInfo_24; break;
            }

            // An item of the project's own log concerns the open project, any other the program.
            bool FromProject = WorkingProject != null && WorkingProject.ProjectActionLog.Log.Contains(Item);
            lblHeader.Text = ActionLogHelper.ErrorLevelToString(Item.Level) + " at " + Item.CreationStampLocal.ToString() +
                (FromProject ? " (project)" : " (program)");
            tbMessage.Text = Item.HelpfulMessage;
            Text = "Action Log: " + ActionLogHelper.ErrorLevelToString(Item.Level);

            foreach (string s in ActionLogHelper.NiceLevelList)
                tscbThreshold.Items.Add(s);
            // A stored index outside the list shows the first level, as in the action log panel.
            int Threshold = LorsaNor_Settings.Default.ActionLogPanelLastNotificationThreshold;
            tscbThreshold.SelectedIndex = (Threshold >= 0 && Threshold < tscbThreshold.Items.Count) ? Threshold : 0;
            tscbThreshold.SelectedIndexChanged += tscbThreshold_SelectedIndexChanged;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (!DoNotAutoClose)
            {
                ShowCountdown();
                timerAutoClose.Start();
            }
        }

        private void ShowCountdown()
        {
            tsbOK.Text = "OK (" + SecondsLeft.ToString() + ")";
        }

        private void timerAutoClose_Tick(object sender, EventArgs e)
        {
            SecondsLeft--;
            if (SecondsLeft <= 0)
            {
                timerAutoClose.Stop();
                Close();
                return;
            }
            ShowCountdown();
        }

        private void tscbThreshold_SelectedIndexChanged(object sender, EventArgs e)
        {
            LorsaNor_Settings.Default.ActionLogPanelLastNotificationThreshold = tscbThreshold.SelectedIndex;
        }

        private void tsbOK_Click(object sender, EventArgs e)
        {
            Item.Acknowledged = true;
            Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape || keyData == Keys.Return)
            {
                tsbOK_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
