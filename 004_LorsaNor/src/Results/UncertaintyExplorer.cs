/*
 * Form docking one UncertaintyExplorerPanel across its client area and forwarding its project,
 * profile and refresh requests to it.
 */
using System.Windows.Forms;

using LADRlib;

namespace LorsaNor.Results
{
    public partial class UncertaintyExplorer : LorsaNorForm
    {
        public UncertaintyExplorer(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();
            this.EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.None);
        }

        public override void InitForm()
        {
            // Panel argument order is project then profile, reversed from this constructor.
            uncertaintyExplorerPanel1.InitPanel(FormProject, FormProfile);
        }

        public override void UpdateGUI()
        {
            uncertaintyExplorerPanel1.UpdateGUI();
        }
    }
}
