/*
 * Hosts an SRMeditpanel in a dialog with Cancel, Save and Revert buttons. The dialog edits either
 * one reference material or a whole profile or project collection. The constructor binds the form
 * to a profile, project and target, and looks up the SRM to edit by name in that target's
 * collection. InitForm passes the same context to the panel, and UpdateGUI pushes ViewOnly and the
 * chosen SRM into it. Edits raised by the panel come back through OnWasEdited. Save sets a flag
 * that stops later refreshes before SaveForm runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LorsaNor.Helpers;

namespace LorsaNor.SRMs
{
	public partial class SRMeditform : LorsaNorForm
    {
        /// <summary>
        /// Read by UpdateGUI to pick the title and disable Save and Revert, and copied into the
        /// panel on every refresh.
        /// </summary>
        public bool ViewOnly = false;
        /// <summary>
        /// Once set, InitForm and UpdateGUI return early, so nothing rebuilds the panel while the
        /// form is saving.
        /// </summary>
        private bool IsFormSavingAndClosing = false;
        private readonly LADRlib.SRM.SRM SRMtoEdit;

		public event EventHandler WasEdited;
		public void OnWasEdited()
		{
            // Update the edit count. 
            if (this.Tag == null) { this.Tag = new Tuple<int, int>(0, 0); }
            // Tag holds a pair of counters: Item1 counts edits raised here and Item2 counts
            // UpdateGUI calls. Both start at (0, 0) the first time either method runs.
            int editcount = ((Tuple<int, int>)this.Tag).Item1; editcount++;
            this.Tag = new Tuple<int, int>(editcount, ((Tuple<int, int>)this.Tag).Item2);

			
			// When nothing subscribes, the form redraws itself; when something does, redrawing is
			// left to the subscriber.
			if (WasEdited != null)
				WasEdited(this, EventArgs.Empty);
			else
				UpdateGUI();
		}
        public void FormSavingAndClosing()
        {
            // The flag is set first, so UpdateObjects below no longer raises OnWasEdited.
            IsFormSavingAndClosing = true;
            UpdateObjects();

            srMeditpanel1.FormSavingAndClosing();
        }

        private void UpdateDebugText()
        {
        }
        public override void InitForm()
        {
            if (IsFormSavingAndClosing) return;

            srMeditpanel1.InitControl(FormProfile, FormProject, EditingTarget);
        }
        public override void UpdateGUI()
        {
            if (this.Tag == null) { this.Tag = new Tuple<int, int>(0, 0); }
            int updatecount = ((Tuple<int, int>)this.Tag).Item2; updatecount++;
            this.Tag = new Tuple<int, int>(((Tuple<int, int>)this.Tag).Item1, updatecount);
            UpdateDebugText();

            if (IsFormSavingAndClosing)
            {
                return;
            }

            LayoutGUI();

            // Accessing IsDisposed from another thread can cause problems!
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;

            if (ViewOnly) { this.Text = "View Reference Material"; }
            else { this.Text = "Edit Reference Material"; }

            srMeditpanel1.ViewOnly = ViewOnly;
			// A null SRMtoEdit lets the panel show the full list; a non-null one restricts the
			// panel to that single SRM.
			srMeditpanel1.OnlyDisplayThisSRM(SRMtoEdit);

            toolStripButton11.Enabled = !ViewOnly;
            toolStripButton12.Enabled = !ViewOnly;
        }
        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing == false) OnWasEdited();
        }
        public void LayoutGUI()
        {
        }
        public LADRlib.SRM.ProjectSRMs TargetCollection
		{
			get
			{ 
				LADRlib.Misc.Target t = this.EditingTarget;
				switch (t)
				{
					case LADRlib.Misc.Target.Profile:
						return FormProfile.StandardReferenceMaterials;
					case LADRlib.Misc.Target.Project:
						return FormProject.StandardReferenceMaterials;
				
					default:
						throw new Exception("Unsupported EditingTarget: " + this.EditingTarget.ToString());

				}
			}
		}

		public SRMeditform(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject, LADRlib.Misc.Target _EditingTarget, LADRlib.SRM.SRM _SRMtoEdit)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);
            
            this.EditingTarget = _EditingTarget;
            // The SRM is found by UniqueName, so SRMtoEdit is whatever entry TargetCollection
            // holds under that name, not necessarily the object passed in. It stays null when none
            // is passed.
            if (_SRMtoEdit != null) SRMtoEdit = this.TargetCollection.GetByName(_SRMtoEdit.UniqueName);
            
			srMeditpanel1.WasEdited += srMeditpanel1_WasEdited;
		}

		private void srMeditpanel1_WasEdited(object sender, EventArgs e)
		{
			OnWasEdited();
		}

		private void toolStripButton10_Click(object sender, EventArgs e)
		{
			CancelForm();
		}

		private void toolStripButton12_Click(object sender, EventArgs e)
		{
			RevertForm();
		}

		private void toolStripButton11_Click(object sender, EventArgs e)
		{
			// Verify that the isotopic composition is valid.

			if (srMeditpanel1.IsEditingComplete() == false)
			{
				Helpers.CrossThreadDialogManager.ShowPopUp(this, "The isotopic composition is not complete." + Environment.NewLine + Environment.NewLine +
					"Please check the isotopic composition carefully before trying to save these changes.", "Incomplete Isotopic Composition", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            

			// Both this form and the panel are put into saving mode, and the list's cell edit is
			// finished, before SaveForm runs.
			this.FormSavingAndClosing();
			SaveForm();
		}
    }
}
