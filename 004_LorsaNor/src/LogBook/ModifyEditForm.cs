using System;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Data;
using LADRlib.MathLib;
using LorsaNor.Helpers;

namespace LorsaNor.LogBook
{
    /// <summary>
    /// Edits the start and end time of one period: a log book sample or an analysis log
    /// integration period. The caller applies NewTimeperiod unless Cancelled.
    /// </summary>
    public partial class ModifyEditForm : ModifyDialog
    {
        /// <summary>
        /// Which log the period belongs to; only the wording differs.
        /// </summary>
        public enum EditingStyle
        {
            LogBook,
            AnalysisLog
        }

        /// <summary>
        /// The edited period, always with its start before its end.
        /// </summary>
        public TimePeriod NewTimeperiod;

        public ModifyEditForm(Project WorkingProject, Form Parent, TimePeriod Timeperiod, EditingStyle Style)
        {
            InitializeComponent();
            GUIHelpers.CenterFormOnParent(this, Parent);

            Text = (Style == EditingStyle.LogBook) ? "Edit Log Book Entry" : "Edit Integration Period";
            NewTimeperiod = Timeperiod.Clone();
            nudStart.Value = (decimal)Timeperiod.StartTime;
            nudEnd.Value = (decimal)Timeperiod.EndTime;
            // The project's data range, for orientation.
            DataSet Data = WorkingProject.ProjectData;
            lblDataRange.Text = (Data.Masses.Count > 0) ? "Project data: " + Data.MinimumTimepoint.ToString("0.###") + " → " + Data.MaximumTimepoint.ToString("0.###") + " s" : "";
            UpdateGUI();
        }

        private void UpdateGUI()
        {
            tsbSave.Enabled = nudStart.Value < nudEnd.Value;
        }

        private void nud_ValueChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        protected override bool TakeValues()
        {
            if (nudStart.Value >= nudEnd.Value) return false;
            NewTimeperiod = new TimePeriod((double)nudStart.Value, (double)nudEnd.Value);
            return true;
        }
    }
}
