using System;
using System.Windows.Forms;
using LADRlib;
using LADRlib.MathLib;
using LorsaNor.Helpers;

namespace LorsaNor.LogBook
{
    /// <summary>
    /// Asks for the seconds added to the start and to the end of each selected period (a positive
    /// start truncates, a positive end extends). Save is only possible while the shortest selected
    /// period keeps its start before its end. The caller applies StartTimeValue and EndTimeValue
    /// unless Cancelled.
    /// </summary>
    public partial class ModifyTruncateExtendForm : ModifyDialog
    {
        public decimal StartTimeValue = 0m;
        public decimal EndTimeValue = 0m;

        private readonly TimePeriod ShortestTimeperiod;

        public ModifyTruncateExtendForm(Project WorkingProject, Form Parent, TimePeriod MinimumTimeperiodAllowed)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);

            ShortestTimeperiod = MinimumTimeperiodAllowed;
            UpdateGUI();
        }

        /// <summary>
        /// True when the shortest period, moved by both values, still ends after it starts.
        /// </summary>
        private bool ValuesAllowed()
        {
            return (double)(nudStart.Value - nudEnd.Value) < ShortestTimeperiod.TotalTimeSpan;
        }

        private void UpdateGUI()
        {
            double NewStart = ShortestTimeperiod.StartTime + (double)nudStart.Value;
            double NewEnd = ShortestTimeperiod.EndTime + (double)nudEnd.Value;
            lblResult.Text = "Shortest period: " + ShortestTimeperiod.ToString("0.###") + " s becomes " +
                NewStart.ToString("0.###") + " → " + NewEnd.ToString("0.###") + " s";
            tsbSave.Enabled = ValuesAllowed();
        }

        private void nud_ValueChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        protected override bool TakeValues()
        {
            if (!ValuesAllowed()) return false;
            StartTimeValue = nudStart.Value;
            EndTimeValue = nudEnd.Value;
            return true;
        }
    }
}
