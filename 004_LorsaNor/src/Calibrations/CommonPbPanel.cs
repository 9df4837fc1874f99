/*
 * Shows common lead correction charts for one quantification setup at a time and runs common lead
 * removal for all setups or the current one. UpdateGUI is the central refresh: it checks the
 * project and the setup picked in the chooser, then either shows a "no common lead" label or
 * rebuilds the charts through SetupCommonLeadCharts and CreateCharts. Charts are kept in
 * CommonLeadCharts so they can be disposed on every rebuild. Clicking a chart replaces the panel
 * with the charts it splits into, and clicking one of those, or Show All, rebuilds the full set.
 * Chart size comes from a base size times a screen DPI factor and a user zoom factor, which the
 * zoom buttons, SetScalingFactor and panel resizing all apply through ResizeAllCharts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.SRM;
using LADRlib.Analysis;
using LADRlib.Processing.CommonLeadRemoval;
using LADRlib.Misc;
using LorsaNor.Helpers;
using LorsaNor.Processing;
using LADRlib.Analysis.RadiogenicDating;

namespace LorsaNor.Calibrations
{
    public partial class CommonPbPanel : UserControl
    {
        public Project WorkingProject;
        public Profile WorkingProfile;
        /// <summary>
        /// Once set by FormSavingAndClosing, InitControl, UpdateGUI and UpdateObjects all return at
        /// once; nothing here clears it again.
        /// </summary>
        private bool IsFormSavingAndClosing;
        
        /// <summary>
        /// Screen DPI relative to 96, clamped to 1..10 in the constructor, so charts grow on
        /// high-DPI screens but never shrink below base size.
        /// </summary>
        double ResolutionFactor = 1.0;
        /// <summary>
        /// User zoom, kept within the two limits below by SetScalingFactor and changed by a factor
        /// of 1.2 per zoom click.
        /// </summary>
        double ChartScalingFactor = 1.0;
        double ChartScalingFactor_LowLimit = 0.5;
        double ChartScalingFactor_HighLimit = 3.0;
        int BaseChartSize_Width = 800;
        int BaseChartSize_Height = 500;
        /// <summary>
        /// Every chart created for the panel, including ones not currently shown after a split, so
        /// RemoveCommonLeadCharts can dispose them all.
        /// </summary>
        List<Control> CommonLeadCharts = new List<Control>();

        public CommonPbPanel()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            quantSetupChooser1.NewQS += QuantSetupChooser1_NewQS;
                        
            // For example, a 144 dpi screen gives 144 / 96 = 1.5, so a base 800 x 500 chart
            // becomes 1200 x 750 at zoom 1.0.
            using (Graphics graphics = this.CreateGraphics())
            {
                ResolutionFactor = graphics.DpiX / 96f;
            }
            if (ResolutionFactor < 1.0) ResolutionFactor = 1.0;
            if (ResolutionFactor > 10.0) ResolutionFactor = 10.0;
        }

        public string GetScalingFactor()
        {
            // The "R" format round-trips the double, so passing this string back to
            // SetScalingFactor restores the same factor.
            return ChartScalingFactor.ToString("R");
        }
        public void SetScalingFactor(string Value)
        {
            double v;
            // Text that fails to parse leaves the factor unchanged; a parsed value is clamped, so
            // "5" becomes 3.0 and "0.1" becomes 0.5.
            if (Parsing.TryParseDouble(Value, out v))
            {
                if (v < ChartScalingFactor_LowLimit) v = ChartScalingFactor_LowLimit;
                if (v > ChartScalingFactor_HighLimit) v = ChartScalingFactor_HighLimit;
                ChartScalingFactor = v;
                ResizeAllCharts();
            }
        }

        #region parent controls
        public event EventHandler WasEdited;
        /// <summary>
        /// With a subscriber, the refresh is left to the host, which is expected to call UpdateGUI;
        /// without one the panel refreshes itself.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }

        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
        }

        /// <summary>
        /// Ignored once the form is saving and closing, so a closing form does not rebind the
        /// chooser.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) return;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            quantSetupChooser1.InitControl(WorkingProject, false);
        }
        #endregion

        #region general control management
        /// <summary>
        /// Disposes all charts before disabling, so an inactive panel holds no chart controls.
        /// </summary>
        public void DeactivatePanel()
        {
            RemoveCommonLeadCharts();
            this.Enabled = false;
        }

        public void ActivatePanel()
        {
            this.Enabled = true;
        }
        #endregion

        #region object management -> USER CONTROL SPECIFIC

        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            LayoutGUI();
            // Checks run in order and each one stops with the panel disabled: no host form or a
            // disposing one, no project, no quantification setups, or no setup using common lead.
            if (FindForm() == null || FindForm().IsDisposed || FindForm().Disposing)
            {
                DeactivatePanel();
                return;
            }
            if (WorkingProject == null)
            {
                DeactivatePanel();
                return;
            }
            if (WorkingProject.QuantificationSetups.QuantSetups.Count <= 0)
            {
                DeactivatePanel();
                return;
            }

            if (!WorkingProject.QuantificationSetups.AnyCommonLead())
            {
                DeactivatePanel();
                return;
            }
            ActivatePanel();

            List<Tuple<string, Image>> images = new List<Tuple<string, Image>>();
            // One validation icon per setup, keyed by its UniqueName, so the chooser can mark each
            // setup's common lead state.
            foreach (QuantSetup qs in WorkingProject.QuantificationSetups.QuantSetups)
            {
                string strErrorMessage;
                ValidationResult vr = WorkingProject.ValidateCommonLead(qs, out strErrorMessage);
                images.Add(new Tuple<string, Image>(qs.UniqueName, GUIHelpers.GetValidationImage(vr)));
            }

            quantSetupChooser1.SetValidationIcons(images);
            // The per-setup removal button only matters when there is more than one setup to
            // choose between.
            tsbRemoveCPb_CurrentQS.Visible = (WorkingProject.QuantificationSetups.QuantSetups.Count > 1);
            toolStripSeparator1.Visible = (WorkingProject.QuantificationSetups.QuantSetups.Count > 1);

            

            tsbMasses.Visible = true;
            tsbRatios.Visible = true;
            toolStripSeparator1.Visible = true;
            toolStripSeparator2.Visible = true;
            tsbMasses.Checked = ShowMassCPS;
            tsbRatios.Checked = ShowMassRatios;
            tsbShowAll.Visible = false;
            tsbShowAllSeparator.Visible = false;

            // The handler is detached while the combo box is set from the model, so syncing the
            // display does not count as a user change and start a removal run.
            tsbModelType.SelectedIndexChanged -= TsbModelType_SelectedIndexChanged;
            // With no current setup the switch gets null and leaves the combo box as it is.
            switch (quantSetupChooser1.GetCurrentQS()?.UPbDatingOptions.CommonLead.CorrectionModel)
            {
                case CommonLeadRemovalModel.v1_207206:
                    tsbModelType.SelectedIndex = 0;
                    break;
                case CommonLeadRemovalModel.v1_208:
                    tsbModelType.SelectedIndex = 1;
                    break;
                case CommonLeadRemovalModel.v1_204:
                    tsbModelType.SelectedIndex = 2;
                    break;
                default:
                    break;
            }
            tsbModelType.SelectedIndexChanged += TsbModelType_SelectedIndexChanged;

            // Without a current setup, with U-Pb dating off, or with no common lead removal set
            // for it, only the centered label is shown.
            if (quantSetupChooser1.GetCurrentQS() == null || 
                !quantSetupChooser1.GetCurrentQS().EnableUPbDating ||
                !quantSetupChooser1.GetCurrentQS().UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
            {
                NoCommonLead();
                return;
            }
            else
            {
                tsbRemoveCPb_CurrentQS.Text = "Remove Common Lead for \"" + quantSetupChooser1.GetCurrentQS().UniqueName + "\"";
                SetupCommonLeadCharts();
            }
        }

        /// <summary>
        /// Maps the combo box index to a correction model in the same order as the designer items:
        /// 0, 1 and 2 for the three models.
        /// </summary>
        private void TsbModelType_SelectedIndexChanged(object sender, EventArgs e)
        {
            QuantSetup CurrentQS = quantSetupChooser1.GetCurrentQS();
            bool modified = false;
            
            switch (tsbModelType.SelectedIndex)
            {
                case 0: //207206
                    if (CurrentQS.UPbDatingOptions.CommonLead.CorrectionModel != CommonLeadRemovalModel.v1_207206)
                    {
                        CurrentQS.UPbDatingOptions.CommonLead.CorrectionModel = CommonLeadRemovalModel.v1_207206;
                        modified = true;
                    }
                    break;
                case 1: //208206
                    if (CurrentQS.UPbDatingOptions.CommonLead.CorrectionModel != CommonLeadRemovalModel.v1_208)
                    {
                        CurrentQS.UPbDatingOptions.CommonLead.CorrectionModel = CommonLeadRemovalModel.v1_208;
                        modified = true;
                    }
                    break;
                case 2: //204206
                    if (CurrentQS.UPbDatingOptions.CommonLead.CorrectionModel != CommonLeadRemovalModel.v1_204)
                    {
                        CurrentQS.UPbDatingOptions.CommonLead.CorrectionModel = CommonLeadRemovalModel.v1_204;
                        modified = true;
                    }
                    break;
                default:
                    break;
            }
            toolStrip1.Focus();
            // Only an actual model change reruns common lead removal for the current setup,
            // through the same path as its toolbar button.
            if (modified)
            {
                toolStripButton2_Click(null, EventArgs.Empty);
            }
        }

        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing) return;
            OnWasEdited();
        }

        public void LayoutGUI()
        {
            if (this.Disposing || this.IsDisposed) return;
        }

        /// <summary>
        /// The panel is emptied before disposing, so it never lays out disposed controls.
        /// </summary>
        public void RemoveCommonLeadCharts()
        {
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.Controls.Clear();
            flowLayoutPanel1.ResumeLayout();
            foreach (Control c in CommonLeadCharts)
            {
                c.Dispose();
            }
            CommonLeadCharts.Clear();
        }

        public void NoCommonLead()
        {
            RemoveCommonLeadCharts();
            toolStrip1.Enabled = false;
            flowLayoutPanel1.Visible = false;

            lblNoCommonLead.Visible = true;
            // Centers the label in the panel; for example a 1187 x 480 panel and a 192 x 13 label
            // give (593 - 96, 240 - 6) = (497, 234).
            lblNoCommonLead.Location = new System.Drawing.Point(this.Width / 2 - lblNoCommonLead.Width / 2, this.Height / 2 - lblNoCommonLead.Height / 2);
        }

        /// <summary>
        /// Charts are built only when common lead validation for the current setup returns OK;
        /// otherwise the chart area stays visible but empty.
        /// </summary>
        public void SetupCommonLeadCharts()
        {
            RemoveCommonLeadCharts();
            toolStrip1.Enabled = true;
            lblNoCommonLead.Visible = false;
            flowLayoutPanel1.Visible = true;
            flowLayoutPanel1.Dock = DockStyle.Fill;
            QuantSetup CurrentQS = quantSetupChooser1.GetCurrentQS();
            if (CurrentQS == null) return;
            string ValErrors;
            ValidationResult valRes = WorkingProject.ValidateCommonLead(CurrentQS, out ValErrors);
            if (valRes == ValidationResult.OK)
            {
                CreateCharts();
            }
        }
        /// <summary>
        /// Builds one chart per reference material for each selected ratio and each selected mass,
        /// for example 2 materials, 3 ratios and 4 masses give 2 x (3 + 4) = 14 charts.
        /// </summary>
        private void CreateCharts()
        {
            QuantSetup CurrentQS = quantSetupChooser1.GetCurrentQS();
            if (CurrentQS == null) return;
            List<string> SRMNames = new List<string>();
            
            List<Isotope> masses = new List<Isotope>();
            List<IsotopeRatio> ratios = new List<IsotopeRatio>();

            // Distinct reference material names come from the ratios used for the correction;
            // names that GetByName cannot resolve are skipped below.
            foreach (var ratio in CurrentQS.UPbDatingOptions.GetRatiosForCommonLeadCorrection())
            {
                if (SRMNames.Contains(ratio.SRMName) == false)
                    SRMNames.Add(ratio.SRMName);
            }

            //Mass CPS
            masses = new List<Isotope>();

            //Mass ratios
            ratios = new List<IsotopeRatio>();
            if (ShowMassRatios)
            {
                // A ratio is offered only when both of its masses are defined in the project data.
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio207206.Mass1) & WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio207206.Mass2))
                    ratios.Add(RadiogenicRatio.Ratio207206);
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio208206.Mass1) & WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio208206.Mass2))
                    ratios.Add(RadiogenicRatio.Ratio208206);
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio204206.Mass1) & WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio204206.Mass2))
                    ratios.Add(RadiogenicRatio.Ratio204206);
            }
            if (ShowMassCPS)
            {
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio207206.Mass1)) masses.Add(RadiogenicRatio.Ratio207206.Mass1);
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio207206.Mass2)) masses.Add(RadiogenicRatio.Ratio207206.Mass2);
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio208204.Mass1)) masses.Add(RadiogenicRatio.Ratio208204.Mass1);
                if (WorkingProject.ProjectData.IsMassDefined(RadiogenicRatio.Ratio208204.Mass2)) masses.Add(RadiogenicRatio.Ratio208204.Mass2);
            }

            SRMNames.Sort(); // sorts strings alphabetically            
            foreach (string SRMName in SRMNames)
            {
                SRM RM = WorkingProject.StandardReferenceMaterials.GetByName(SRMName);
                if (RM != null)
                {
                    //ratios
                    foreach (var massrat in ratios)
                        CreateCommonLeadChart(CurrentQS, RM, massrat);

                    // each mass
                    foreach (var quant in masses)
                        CreateCommonLeadChart(CurrentQS, RM, quant);
                }
            }
            // Charts are collected first and added in one batch, so the panel lays out once.
            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.Controls.AddRange(CommonLeadCharts.ToArray());
            flowLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// Centers the charts in each row by splitting the spare width into equal margins. For
        /// example, a 1700 px client width and 800 px charts give floor(1700 / 800) = 2 per row;
        /// with at least 2 charts shown, the spare 100 px becomes floor(100 / 2 / 2) = 25 px on
        /// each side.
        /// </summary>
        private Padding GetChartMargin()
        {
            int itemWidth = (int)Math.Floor((double)flowLayoutPanel1.ClientSize.Width / (double)GetChartSize().Width);
            // With fewer charts than fit in a row, only the charts present count, so a single
            // chart gets the whole spare width split on its two sides.
            if (flowLayoutPanel1.Controls.Count < itemWidth)
                itemWidth = flowLayoutPanel1.Controls.Count;
            if (itemWidth <= 0)
                return new Padding(0);
            int totalWidth = itemWidth * GetChartSize().Width;
            int horizMargin = (int)Math.Floor((double)(flowLayoutPanel1.ClientSize.Width - totalWidth) / (double)itemWidth / 2.0);
            return new Padding(horizMargin, 0, horizMargin, 0);
        }

        private Size GetChartSize()
        {
            return new Size(
                (int)(BaseChartSize_Width * ResolutionFactor * ChartScalingFactor),
                (int)(BaseChartSize_Height * ResolutionFactor * ChartScalingFactor));
        }

        /// <summary>
        /// During CreateCharts the panel is still empty when this runs, so new charts get zero
        /// margins until ResizeAllCharts recomputes them.
        /// </summary>
        private CommonLeadChart BaseChartCreation()
        {
            CommonLeadChart ToAdd = new CommonLeadChart();
            ToAdd.Size = GetChartSize();
            ToAdd.Margin = GetChartMargin();
            ToAdd.MouseClick += NewChart_MouseClick;
            // Registering here is what makes RemoveCommonLeadCharts dispose the chart on the next
            // rebuild.
            CommonLeadCharts.Add(ToAdd);
            return ToAdd;
        }

        /// <summary>
        /// A left click swaps the panel to the charts this chart splits into and hides the view
        /// toggles, leaving Show All as the way back.
        /// </summary>
        private void NewChart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            tsbShowAll.Visible = true;
            tsbShowAllSeparator.Visible = true;
            tsbMasses.Visible = false;
            tsbRatios.Visible = false;
            toolStripSeparator1.Visible = false;
            toolStripSeparator2.Visible = false;
            
            CommonLeadChart TheChart = sender as CommonLeadChart;
            var ListChart = TheChart.Split();

            // The split charts join the tracked list so they are disposed with the rest; the
            // original chart stays tracked while off screen.
            CommonLeadCharts.AddRange(ListChart);

            flowLayoutPanel1.SuspendLayout();
            flowLayoutPanel1.Controls.Clear();
            foreach (CommonLeadChart c in ListChart)
            {
                c.MouseClick += AChart_MouseClick;
                flowLayoutPanel1.Controls.Add(c);
            }
            flowLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// Any left click on a split chart rebuilds the full chart set through UpdateGUI, the same
        /// as Show All.
        /// </summary>
        private void AChart_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            UpdateGUI();
        }

        private void CreateCommonLeadChart(QuantSetup CurrentQS, SRM RM, Isotope aMass)
        {
            var ToAdd = BaseChartCreation();
            ToAdd.InitControl(WorkingProject, CurrentQS, RM, aMass);
        }

        private void CreateCommonLeadChart(QuantSetup CurrentQS, SRM RM, IsotopeRatio aRatio)
        {
            var ToAdd = BaseChartCreation();
            ToAdd.InitControl(WorkingProject, CurrentQS, RM, aRatio);
        }

        public bool ShowMassCPS = true;
        public bool ShowMassRatios = true;
        #endregion

        #region local class independant functions

        private void QuantSetupChooser1_NewQS(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Resets common lead for the whole project, creates an undo point, then runs removal for
        /// every setup, all inside the form's GenericAsync call.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The cast requires the host form to be a LorsaNorForm.
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)FindForm();
            ThisAsLorsaNorForm.GenericAsync("common lead removal", () =>
            {
                CommonLeadRemoval.ResetCommonLead(WorkingProject);
                ProjectManager.CreateUndoPoint(WorkingProject);
                string ErrorMessage = "";
                if (!CommonLeadRemoval.RemoveCommonLead(WorkingProject, out ErrorMessage))
                {
                    // The message box goes through Invoke so it is shown on the form's UI thread
                    // from inside the GenericAsync work.
                    ThisAsLorsaNorForm.Invoke(new Action(() =>
                    {
                        MessageBox.Show(ThisAsLorsaNorForm, "Unable to remove common lead.\n\n" + ErrorMessage, "Common Lead Removal",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                }
            });
        }

        /// <summary>
        /// Same sequence as the all-setups button but limited to the setup selected when clicked;
        /// also called after a model change with a null sender.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            QuantSetup CurrentQS = quantSetupChooser1.GetCurrentQS();
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)FindForm();
            ThisAsLorsaNorForm.GenericAsync("common lead removal \"" + CurrentQS.UniqueName + "\"", () =>
            {
                CommonLeadRemoval.ResetCommonLead(WorkingProject, CurrentQS);
                ProjectManager.CreateUndoPoint(WorkingProject);
                string ErrorMessage = "";
                if (!CommonLeadRemoval.RemoveCommonLead(WorkingProject, CurrentQS, out ErrorMessage))
                {
                    ThisAsLorsaNorForm.Invoke(new Action(() =>
                    {
                        MessageBox.Show(ThisAsLorsaNorForm, "Unable to remove common lead for QS \"" + CurrentQS.UniqueName + "\".\n\n" + ErrorMessage, "Common Lead Removal",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                }
            });
        }

        /// <summary>
        /// The limit is checked before scaling, so from 1.0 clicks give 1.2, 1.44, 1.728 and so on.
        /// </summary>
        private void tsbMakeLarger_Click(object sender, EventArgs e)
        {
            if (ChartScalingFactor < ChartScalingFactor_HighLimit)
            {
                ChartScalingFactor *= 1.2;
                ResizeAllCharts();
            }
        }

        private void tsbMakeSmaller_Click(object sender, EventArgs e)
        {
            if (ChartScalingFactor > ChartScalingFactor_LowLimit)
            {
                ChartScalingFactor /= 1.2;
                ResizeAllCharts();
            }
        }

        /// <summary>
        /// Only controls currently in the panel are resized; tracked charts hidden by a split keep
        /// their old size until they are rebuilt.
        /// </summary>
        public void ResizeAllCharts()
        {
            flowLayoutPanel1.SuspendLayout();
            foreach (Control cl in flowLayoutPanel1.Controls)
            {
                cl.Size = GetChartSize();
                cl.Margin = GetChartMargin();
            }
            flowLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// At least one of the two views must stay on: turning off ratios while mass CPS is off
        /// switches ratios straight back on.
        /// </summary>
        private void tsbRatios_Click(object sender, EventArgs e)
        {
            ShowMassRatios = !ShowMassRatios;
            if (!ShowMassRatios & !ShowMassCPS) ShowMassRatios = true;
            UpdateGUI();
        }

        private void tsbMasses_Click(object sender, EventArgs e)
        {
            ShowMassCPS = !ShowMassCPS;
            if (!ShowMassRatios & !ShowMassCPS) ShowMassCPS = true;
            UpdateGUI();
        }

        /// <summary>
        /// Recomputes sizes and margins so the row centering follows the panel width.
        /// </summary>
        private void CommonPbPanel_SizeChanged(object sender, EventArgs e)
        {
            ResizeAllCharts();
        }

        private void tsbShowAll_Click(object sender, EventArgs e)
        {
            UpdateGUI();
        }
        #endregion

    }
}
