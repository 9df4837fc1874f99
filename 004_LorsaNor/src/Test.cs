using System;
using LADRlib;

namespace LorsaNor
{
    /// <summary>
    /// An empty editing window for checking the layout the base form restores (size, place and
    /// splitter) and its Save, Revert and Cancel handling.
    /// </summary>
    public partial class Test : LorsaNorForm
    {
        public Test(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);
        }

        private void ClickButtonSave(object sender, EventArgs e)
        {
            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            RevertForm();
        }
    }
}
