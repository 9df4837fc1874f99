using System;
using System.Windows.Forms;
using LADRlib;
using LADRlib.DataIO;

namespace LorsaNor.FileLoading.OptionsPanels
{
    /// <summary>
    /// Loading options of Nu Instruments RUN files, which do not name their masses: the list of
    /// masses, one a line in the order of the file's columns. The profile keeps the list on one
    /// line; the translators convert between the two forms.
    /// </summary>
    public partial class NuInstruments_NPRUN_v1 : UserControl
    {
        private const string MassListOption = "Profile.FileLoading.NuInstruments_NPRUN.MassList";

        private Profile WorkingProfile;
        private bool Updating;

        public NuInstruments_NPRUN_v1()
        {
            InitializeComponent();
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            WorkingProfile = _WorkingProfile;
            toolTip1.SetToolTip(tbMassList, WorkingProfile.Options.GetOption(MassListOption).Description);
            UpdateGUI();
        }

        public void UpdateGUI()
        {
            if (WorkingProfile == null) return;
            string Stored = WorkingProfile.Options.GetOption(MassListOption).StringValue;
            // Rewritten only when the list differs, so the caret stays put while the user types.
            if (DataFileLoadingOptionsTranslators.MassListFromOnScreenFormat(tbMassList.Text) != Stored)
            {
                Updating = true;
                tbMassList.Text = DataFileLoadingOptionsTranslators.MassListToOnScreenFormat(Stored);
                Updating = false;
            }
        }

        private void tbMassList_TextChanged(object sender, EventArgs e)
        {
            if (Updating) return;
            WorkingProfile.Options.GetOption(MassListOption).Set(DataFileLoadingOptionsTranslators.MassListFromOnScreenFormat(tbMassList.Text));
        }
    }
}
