using System;
using System.Windows.Forms;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor.LogBook
{
    /// <summary>
    /// Asks how a period is repeated after itself: the gap between copies, and whether copies go on
    /// to the end of the file (log book) or sample (analysis log), or are made a number of times.
    /// The caller makes the copies unless Cancelled.
    /// </summary>
    public partial class ModifyRepeatForm : ModifyDialog
    {
        /// <summary>
        /// Which log the period belongs to: it sets where "to the end" stops.
        /// </summary>
        public enum EditingStyle
        {
            LogBook,
            AnalysisLog
        }

        public enum RepeatStyle
        {
            EndOfFile,
            EndOfSample,
            NumberOfTimes
        }

        public decimal GapValue = 0m;
        public RepeatStyle StyleOfRepeat;
        public int NumRepeats = 1;

        private readonly RepeatStyle ToEndStyle;

        public ModifyRepeatForm(Project WorkingProject, Form Parent, EditingStyle Style)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);

            if (Style == EditingStyle.LogBook)
            {
                ToEndStyle = RepeatStyle.EndOfFile;
                rbToEnd.Text = "Until the end of the data file";
                Text = "Repeat Log Book Entry";
            }
            else
            {
                ToEndStyle = RepeatStyle.EndOfSample;
                rbToEnd.Text = "Until the end of the sample";
                Text = "Repeat Integration Period";
            }
            StyleOfRepeat = ToEndStyle;
            UpdateGUI();
        }

        private void UpdateGUI()
        {
            nudRepeats.Enabled = rbNumberOfTimes.Checked;
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        protected override bool TakeValues()
        {
            GapValue = nudGap.Value;
            StyleOfRepeat = rbNumberOfTimes.Checked ? RepeatStyle.NumberOfTimes : ToEndStyle;
            NumRepeats = (int)nudRepeats.Value;
            return true;
        }
    }
}
