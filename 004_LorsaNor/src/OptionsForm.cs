/*
 * Shows one options panel for the program, the profile or the project, chosen by the target. The
 * target decides the window title and the cloning level passed to EstablishProfileAndProject. Save
 * and Cancel both let the panel finish first. Only the program target writes the system
 * configuration before SaveForm.
 */
using System;
using LADRlib;
using LADRlib.Misc;

namespace LorsaNor
{
    /// <summary>
    /// The options of the program, the profile or the project. Program options are written to the
    /// program configuration on Save; profile and project options are edited on a copy that Save
    /// hands back.
    /// </summary>
    public partial class OptionsForm : LorsaNorForm
    {
        private readonly GlobalTarget Target;

        public OptionsForm(Profile WorkingProfile, Project WorkingProject, GlobalTarget _Target)
        {
            InitializeComponent();

            Target = _Target;
            // Every target other than Profile or Project, including Program, takes the default
            // branch with cloning level None.
            switch (Target)
            {
                case GlobalTarget.Profile:
                    Text = "Profile Options";
                    EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.ProjectNone_Profile);
                    break;
                case GlobalTarget.Project:
                    Text = "Project Options";
                    EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);
                    break;
                default:
                    Text = "Program Settings";
                    EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.None);
                    break;
            }
        }

        public override void InitForm()
        {
            // The panel receives the form's FormProfile and FormProject and the same target, so it
            // edits whatever EstablishProfileAndProject set up.
            optionsPanel1.InitControl(FormProfile, FormProject, Target);
        }

        public override void UpdateGUI()
        {
            optionsPanel1.UpdateGUI();
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            // Runs before the options are read below, so ProgramOptions holds the panel's final
            // values.
            optionsPanel1.FormSavingAndClosing();
            if (Target == GlobalTarget.Program)
            {
                // Both steps are needed: the options are assigned to SystemConfig first, and only
                // then is the configuration written.
                LADRlibSystem.SystemConfig.Options = optionsPanel1.ProgramOptions;
                LADRlibSystem.WriteConfiguration();
            }
            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            // Called on cancel as well, before CancelForm.
            optionsPanel1.FormSavingAndClosing();
            CancelForm();
        }
    }
}
