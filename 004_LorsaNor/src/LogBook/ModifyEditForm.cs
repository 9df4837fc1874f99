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
    public partial class ModifyEditForm : Form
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
        /// False only after Save; closing the window any other way cancels.
        /// </summary>
        public bool Cancelled = true;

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

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            Close();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            if (nudStart.Value >= nudEnd.Value) return;
            NewTimeperiod = new TimePeriod((double)nudStart.Value, (double)nudEnd.Value);
            Cancelled = false;
            Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                tsbCancel_Click(null, EventArgs.Empty);
                return true;
            }
            if (keyData == Keys.Return)
            {
                tsbSave_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
