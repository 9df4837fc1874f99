using System;
using LADRlib;
using LADRlib.Misc;

namespace LorsaNor.FileLoading
{
    /// <summary>
    /// The form to edit one timing template of the project or the profile. It works on copies;
    /// Save hands them back through NewProjectProfile.
    /// </summary>
    public partial class TTeditform : LorsaNorForm
    {
        private bool IsFormSavingAndClosing = false;

        /// <summary>
        /// The unique name of the template to show.
        /// </summary>
        private readonly string TTtoEdit;

        /// <summary>
        /// Opens the editor on copies of the profile and project.
        /// </summary>
        /// <param name="WorkingProfile">The parent profile</param>
        /// <param name="WorkingProject">The parent project</param>
        /// <param name="_EditingTarget">Whether the template is the project's or the profile's</param>
        /// <param name="_TTtoEdit">The unique name of the template to edit</param>
        public TTeditform(Profile WorkingProfile, Project WorkingProject, Target _EditingTarget, string _TTtoEdit)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);

            this.EditingTarget = _EditingTarget;
            TTtoEdit = _TTtoEdit;
        }

        public override void InitForm()
        {
            if (IsFormSavingAndClosing) return;

            tTeditpanel1.InitControl(FormProfile, FormProject, EditingTarget);
        }

        /// <summary>
        /// Called on load and after a revert, when the panel holds fresh copies. Edits refresh the
        /// panel by themselves; they are not routed here because a rename in the panel would no
        /// longer match TTtoEdit.
        /// </summary>
        public override void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;

            // The panel looks the name up in its own (copied) collection.
            tTeditpanel1.OnlyDisplayThisTT(TTtoEdit);
        }

        /// <summary>
        /// Pushes the panel's pending edits and stops further refreshes before the form saves.
        /// </summary>
        private void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            tTeditpanel1.FormSavingAndClosing();
        }

        private void tsbCancel_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void tsbRevert_Click(object sender, EventArgs e)
        {
            RevertForm();
        }

        private void tsbSave_Click(object sender, EventArgs e)
        {
            FormSavingAndClosing();
            SaveForm();
        }
    }
}
