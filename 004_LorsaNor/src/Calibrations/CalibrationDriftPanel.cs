using System;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;

namespace LorsaNor.Calibrations
{
    /// <summary>
    /// The drift of the calibrations over the project, one tab each for trace elements, U-Pb
    /// dating and quantified ratios. Only the tab in view is worked out.
    /// </summary>
    public partial class CalibrationDriftPanel : UserControl
    {
        public CalibrationDriftPanel()
        {
            InitializeComponent();
        }

        public void InitControl(Profile WorkingProfile, Project WorkingProject)
        {
            driftSubPanelTraceElements.InitControl(WorkingProfile, WorkingProject, QuantificationPurpose.TraceElementAnalysis);
            driftSubPanelUPb.InitControl(WorkingProfile, WorkingProject, QuantificationPurpose.UPbDating);
            driftSubPanelRatios.InitControl(WorkingProfile, WorkingProject, QuantificationPurpose.QuantifiedRatios);
        }

        public void UpdateGUI()
        {
            if (tabControl1.SelectedTab == tpTraceElements)
                driftSubPanelTraceElements.UpdateGUI();
            else if (tabControl1.SelectedTab == tpUPb)
                driftSubPanelUPb.UpdateGUI();
            else if (tabControl1.SelectedTab == tpRatios)
                driftSubPanelRatios.UpdateGUI();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }
    }
}
