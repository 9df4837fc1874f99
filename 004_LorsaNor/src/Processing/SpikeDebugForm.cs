using System;
using System.Collections.Generic;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Processing.Spikes;

namespace LorsaNor.Processing
{
    /// <summary>
    /// Runs spike detection on one mass of the project at a chosen level and lists, point by
    /// point, what the detector worked with (SpikeDebugRow): the count rate, the spike factor,
    /// the noise either side and whether the point was taken as a spike. The project's data is
    /// not changed.
    /// </summary>
    public partial class SpikeDebugForm : LorsaNorForm
    {
        public SpikeDebugForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.None);
        }

        public override void InitForm()
        {
            comboBoxMass.Items.Clear();
            foreach (Isotope Mass in FormProject.ProjectData.ListOfMasses)
                comboBoxMass.Items.Add(Mass);
            if (comboBoxMass.Items.Count > 0)
                comboBoxMass.SelectedIndex = 0;

            comboBoxLevel.Items.Clear();
            foreach (SpikeRemovalLevel Level in Enum.GetValues(typeof(SpikeRemovalLevel)))
                comboBoxLevel.Items.Add(Level);
            comboBoxLevel.SelectedItem = SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes;
        }

        public override void UpdateGUI()
        {
            buttonRun.Enabled = comboBoxMass.SelectedItem != null && comboBoxLevel.SelectedItem != null;
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            Isotope Mass = (Isotope)comboBoxMass.SelectedItem;
            SpikeRemovalLevel Level = (SpikeRemovalLevel)comboBoxLevel.SelectedItem;
            List<SpikeDebugRow> Rows = null;
            List<Spike> Spikes = null;
            GenericAsync("detecting spikes", delegate
            {
                Spikes = SpikeProcessing.DetectSpikes(Level, FormProject.ProjectData.GetMassDataList(Mass).Clone(), FormProject.Options, false, true, out Rows);
            }, delegate
            {
                olvDebugRows.SetObjects(Rows);
                labelSummary.Text = Spikes.Count.ToString() + " spikes in " + Rows.Count.ToString() + " points";
            });
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void ClickButtonClose(object sender, EventArgs e)
        {
            Close();
        }
    }
}
