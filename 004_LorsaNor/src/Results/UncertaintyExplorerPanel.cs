/*
 * Shows one uncertainty scatter plot for each reference material in the quant setup picked in the
 * chooser, stacked in a scrolling flow layout. A drop-down of seven uncertainty levels and the
 * chooser's NewQS event both trigger UpdateGUI, which discards and rebuilds every plot. UpdateGUI
 * reads results from WorkingProject, which only InitPanel sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LADRlib.Analysis;
using LADRlib;
using LADRlib.Chem;
using LADRlib.MathLib;

#pragma warning disable IDE1006 // Naming Styles

namespace LorsaNor.Results
{
    public partial class UncertaintyExplorerPanel : UserControl
    {
        LADRlib.Project WorkingProject;
        LADRlib.Profile WorkingProfile;

        public UncertaintyExplorerPanel()
        {
            InitializeComponent();

            this.quantSetupChooser1.NewQS += QuantSetupChooser1_NewQS;

            // Item order is the mapping CurrentUncertaintyType decodes by index, so adding or
            // reordering entries needs a matching change there.
            tscbUncertainty.Items.Add("Signal Precision");
            tscbUncertainty.Items.Add("Quantification Precision");
            tscbUncertainty.Items.Add("Within-Run Analytical Precision");
            tscbUncertainty.Items.Add("Full Within-Lab Analytical Precision");
            tscbUncertainty.Items.Add("Full Within-Lab Analytical Precision With Secondary Standard Correction");
            tscbUncertainty.Items.Add("Full Analytical Uncertainty Without Secondary Standard Correction");
            tscbUncertainty.Items.Add("Full Analytical Uncertainty With Secondary Standard Correction");
            tscbUncertainty.SelectedIndex = 0;
            // Subscribing after SelectedIndex = 0 keeps that initial selection from triggering
            // UpdateGUI before InitPanel has supplied a project.
            tscbUncertainty.SelectedIndexChanged += TscbUncertainty_SelectedIndexChanged;
        }

        public UncertaintyType CurrentUncertaintyType()
        {
            UncertaintyType thistype = UncertaintyType.U1;

            // Index 2 maps to U3a, for instance; any other index, including -1 with nothing
            // selected, keeps the U1 default.
            switch (tscbUncertainty.SelectedIndex)
            {
                case 0:
                    thistype = UncertaintyType.U1;
                    break;
                case 1:
                    thistype = UncertaintyType.U2;
                    break;
                case 2:
                    thistype = UncertaintyType.U3a;
                    break;
                case 3:
                    thistype = UncertaintyType.U3b;
                    break;
                case 4:
                    thistype = UncertaintyType.U3c;
                    break;
                case 5:
                    thistype = UncertaintyType.U4a;
                    break;
                case 6:
                    thistype = UncertaintyType.U4b;
                    break;
            }

            return thistype;
        }

        private void TscbUncertainty_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void QuantSetupChooser1_NewQS(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public void InitPanel(LADRlib.Project _WorkingProject, LADRlib.Profile _WorkingProfile)
        {
            this.WorkingProject = _WorkingProject;
            this.WorkingProfile = _WorkingProfile;
            this.quantSetupChooser1.InitControl(_WorkingProject, false);
        }

        public void UpdateGUI()
        {
            // Old plots are removed first, so with no current setup the panel is left empty.
            flowLayoutPanel1.Controls.Clear();

            QuantSetup thisqs = quantSetupChooser1.GetCurrentQS();

            if (thisqs == null)
                return;

            
            foreach (string thisrm in thisqs.GetAllRMs())
            {
                List<QuantResultObjectRow> qrors = new List<QuantResultObjectRow>();

                foreach (var item in this.WorkingProject.QuantResults.ResultStore)
                {
                    // Only standard-type log book entries whose SRM name matches this material are
                    // kept; a material with no matches still gets a plot showing N: 0.
                    if (!item.Value.TheLogBookEntry.LogBookEntryType.IsAStandard() || item.Value.TheLogBookEntry.SRMName != thisrm)
                        continue;
                    qrors.Add(item.Value);

                }

                UncertaintyExplorerPlot uep = new UncertaintyExplorerPlot();

                // Fixed 640 by 480 size; the flow layout wraps plots onto new rows as width
                // allows.
                uep.Size = new Size(640, 480);

                // Added before its fields are filled; the plot's own UpdateGUI then collates the
                // rows using the level chosen here.
                this.flowLayoutPanel1.Controls.Add(uep);

                uep.QSname = thisqs.UniqueName;
                uep.RMname = thisrm;
                uep.ResultsFromThisRM = qrors;
                uep.UncertaintyType = CurrentUncertaintyType();
                uep.UpdateGUI();
            }

        }
    }        
}
