/*
 * Shows a profile's or project's reference materials in a list, beside a configurator that edits
 * the selected one. InitControl binds the panel to a profile, project and target, and fills the
 * list from that target's collection. Selection changes, adds, deletes and renames update
 * WorkingSRMs and raise OnWasEdited. That either notifies the host or redraws through UpdateGUI.
 * UpdateGUI rebuilds the list, reapplies the selection and hands the configurator a single SRM or
 * none. Once FormSavingAndClosing is called, InitControl and UpdateGUI do nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorsaNor.Helpers;

namespace LorsaNor.SRMs
{
	public partial class SRMeditpanel : UserControl
	{
		/// <summary>
		/// Holds the SRMs selected in the list. It is cleared by InitControl and replaced wholesale
		/// when the selection changes. The configurator edits an SRM only when exactly one is held.
		/// </summary>
		public List<LADRlib.SRM.SRM> WorkingSRMs = new List<LADRlib.SRM.SRM>();
		public LADRlib.Project WorkingProject;
		public LADRlib.Profile WorkingProfile;
		public LADRlib.Misc.Target EditingTarget;

        public bool ViewOnly = false;
        /// <summary>
        /// Set by OnlyDisplayThisSRM. It hides the list pane and stops InitControl from picking the
        /// SRM automatically.
        /// </summary>
        public bool SingleSRM = false;
        private bool IsFormSavingAndClosing = false;

		public event EventHandler WasEdited;
		public void OnWasEdited()
		{
            // Update the edit count. 
            if (this.Tag == null) { this.Tag = new Tuple<int, int>(0, 0); }
		    // Same counter pair as the host form: Item1 counts edits and Item2 counts redraws.
		    int editcount = ((Tuple<int, int>) this.Tag).Item1; editcount++;
		    this.Tag = new Tuple<int, int>(editcount, ((Tuple<int, int>) this.Tag).Item2);

			// Update the edit time when an SRM gets changed. 
			if (WorkingSRMs.Count == 1)
				WorkingSRMs[0].LastEdited = DateTime.UtcNow;

			// An edit with exactly one SRM selected has already stamped that SRM's LastEdited in
			// UTC above. With zero or several selected, nothing is stamped.
			if (WasEdited != null)
				WasEdited(this, EventArgs.Empty);
			else
				UpdateGUI();
		}
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            // The flag is already set, so UpdateObjects does not raise OnWasEdited here.
            UpdateObjects();

            // Order of operations seems to be an issue here. 
            srMconfigurator1.FormSavingAndClosing();
            olvSRMlist.FinishCellEdit(false);
        }

        public void InitControl(LADRlib.Profile _WorkingProfile, LADRlib.Project _WorkingProject, LADRlib.Misc.Target _EditingTarget)
        {
            if (IsFormSavingAndClosing) return;

			WorkingProfile = _WorkingProfile;
			WorkingProject = _WorkingProject;
			EditingTarget = _EditingTarget;

            // Any earlier selection is dropped on re-init. If SingleSRM is off and the collection
            // holds exactly one SRM, that SRM is selected, so a profile with one SRM opens
            // straight into its configurator.
            WorkingSRMs.Clear();

			// Show the SRM by default if it is the only one
			if (!SingleSRM && TargetCollection.StandardReferenceMaterials.Count == 1) WorkingSRMs.Add(TargetCollection.StandardReferenceMaterials[0]);
            

            srMconfigurator1.InitControl(WorkingProfile, WorkingProject, EditingTarget);

            // The list is bound to the target collection's own list, so Add and Delete show up
            // after the next BuildList.
            olvSRMlist.SetObjects(TargetCollection.StandardReferenceMaterials);
        }
		public bool IsEditingComplete()
		{
			return srMconfigurator1.IsEditingComplete();
		}
        public void UpdateGUI()
        {
            if (this.Tag == null) { this.Tag = new Tuple<int, int>(0, 0); }
            int updatecount = ((Tuple<int, int>)this.Tag).Item2; updatecount++;
            this.Tag = new Tuple<int, int>(((Tuple<int, int>)this.Tag).Item1, updatecount);

			if (IsFormSavingAndClosing)
			{
				return;
			}

			LayoutGUI();

			// Accessing IsDisposed from another thread can cause problems!
			if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;

            if (ViewOnly)
            {
                // View-only mode blocks adding and deleting, but the list stays selectable.
                tsbAddSRM.Enabled = false;
                tsbDeleteSRM.Enabled = false;
            }
            else
            {
                tsbAddSRM.Enabled = true;
                tsbDeleteSRM.Enabled = true;
            }

			if (SingleSRM)
			{
				// In single-SRM mode the list pane is both disabled and collapsed, leaving only
				// the configurator.
				splitContainer1.Panel1.Enabled = false;
				splitContainer1.Panel1Collapsed = true;
			}
			else
			{
				splitContainer1.Panel1.Enabled = true;
				splitContainer1.Panel1Collapsed = false;
			}

            SetToolbarHelper.ConfigureProfileProjectLabel(toolStripLabel3, WorkingProfile, WorkingProject, EditingTarget);

            // Disable the handler while we redraw everything. This eliminates a bunch of useless events that just confuse the program.
            olvSRMlist.SelectionChanged -= olvSRMlist_SelectionChanged;
            // The handler is detached while the rows are rebuilt and SelectedObjects is set.
            // Otherwise reapplying the selection would call olvSRMlist_SelectionChanged and
            // re-enter UpdateGUI.
            olvSRMlist.BuildList(true);
            olvSRMlist.SelectedObjects = WorkingSRMs;

            olvSRMlist.SelectionChanged += olvSRMlist_SelectionChanged;

			srMconfigurator1.ViewOnly = ViewOnly;
			
			// With exactly one SRM selected, the configurator gets it. With none or several, it
			// gets null, so selecting two rows blanks the editor.
			if (WorkingSRMs.Count == 1)
			{
				srMconfigurator1.SetWorkingSRM(WorkingSRMs[0]);
			}
			else
			{
				srMconfigurator1.SetWorkingSRM(null);
			}

		}

        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing == false) OnWasEdited();
        }

        public void LayoutGUI()
        {
		}

        /// <summary>
        /// Resolves the collection for EditingTarget; any target other than Profile or Project
        /// throws.
        /// </summary>
        private LADRlib.SRM.ProjectSRMs TargetCollection
        {
            get
            {
                LADRlib.Misc.Target t = this.EditingTarget;
                switch (t)
                {
                    case LADRlib.Misc.Target.Profile:
                        return WorkingProfile.StandardReferenceMaterials;
                    case LADRlib.Misc.Target.Project:
                        return WorkingProject.StandardReferenceMaterials;
                
                    default:
                        throw new Exception("Unsupported EditingTarget: " + this.EditingTarget.ToString());

                }
            }
        }

        public SRMeditpanel()
		{
			InitializeComponent();

			srMconfigurator1.WasEdited += srMconfigurator1_SRMWasEdited;
            olvSRMlist.SelectionChanged += olvSRMlist_SelectionChanged;

			SetToolbarHelper.Set(new List<object> { tsbAddSRM, tsbDeleteSRM });

			// Ages that are missing or fail IsValid show blank. Otherwise the argument to ToString
			// depends on size: 0.05 uses 2, 0.5 uses 1 and 12 uses 0.
			olvCol_SRM_Age.AspectGetter = (object x) =>
			{
				LADRlib.SRM.SRM s = x as LADRlib.SRM.SRM;

				if (s.Age == null || s.Age.IsValid() == false) return "";
				if (s.Age.Number < 0.1)
					return s.Age.ToString(2, false);
				if (s.Age.Number < 1)
					return s.Age.ToString(1, false);

				return s.Age.ToString(0, false);
			};
		}

		private void srMconfigurator1_SRMWasEdited(object sender, EventArgs e)
		{
			OnWasEdited();
		}

		public void OnlyDisplayThisSRM(LADRlib.SRM.SRM TargetSRM)
		{
			// A null SRM turns single mode off but leaves WorkingSRMs as it was.
			if (TargetSRM == null)
			{
				SingleSRM = false;
			}
			else
			{
				SingleSRM = true;
				WorkingSRMs.Clear();
				WorkingSRMs.Add(TargetSRM);
			}
			UpdateGUI();
		}
		
		private void tsbAddSRM_Click(object sender, EventArgs e)
		{
			LADRlib.SRM.SRM s = null;

			// Any target other than Project falls through to the profile.
			switch (EditingTarget)
			{
				case LADRlib.Misc.Target.Project:
					s = WorkingProject.NewSRM();
					break;
				case LADRlib.Misc.Target.Profile:
				default:
					s = WorkingProfile.NewSRM();
					break;
			}
			OnWasEdited(); // Invalidate the forms prior to selecting the new SRM 

			if (s != null)
			{
				// Setting SelectedObject raises SelectionChanged, which replaces WorkingSRMs with
				// the new SRM and redraws.
				olvSRMlist.SelectedObject = s;
			}
			
		}
		public List<LADRlib.SRM.SRM> GetCurrentlySelectedSRMs()
		{
			List<LADRlib.SRM.SRM> selectedsrms = new List<LADRlib.SRM.SRM>();
			foreach (object o in olvSRMlist.SelectedObjects)
			{
				// Selected rows that are not SRMs are skipped.
				var s = o as LADRlib.SRM.SRM;
				if (s != null) selectedsrms.Add(s);
			}

			return selectedsrms;
		}
		private void tsbDeleteSRM_Click(object sender, EventArgs e)
		{
			string descriptor = "";
			// With nothing selected, no confirmation is shown. One row and several rows get
			// different wording.
			if (olvSRMlist.SelectedIndices.Count <= 0) return;
			if (olvSRMlist.SelectedIndices.Count == 1) descriptor = "this SRM will remove it";
			else if (olvSRMlist.SelectedIndices.Count > 1) descriptor = "these SRMs will remove them";

			string targ = EditingTarget.ToString();

			// Confirm we're doing the right thing. 
			if (CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Deleting " + descriptor + " from the currently active " + targ + ".\n\nAre you sure you want to do this?",
				"Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{

				// The SRMs removed are the selection at the moment Yes is clicked.
				switch (EditingTarget)
				{
					case LADRlib.Misc.Target.Profile:
						WorkingProfile.RemoveSRMs(GetCurrentlySelectedSRMs());
						break;
					case LADRlib.Misc.Target.Project:
						WorkingProject.RemoveSRMs(GetCurrentlySelectedSRMs());
						break;

					default:
						throw new Exception("Unsupported EditingTarget: " + this.EditingTarget.ToString());

				}

				OnWasEdited();
			}
		}

		private void olvSRMlist_SelectionChanged(object sender, EventArgs e)
		{
            var selectedsrms = GetCurrentlySelectedSRMs();

			bool matches = true;
			// A different count is a mismatch straight away, for example WorkingSRMs [A] against a
			// selection [A, B].
			if (selectedsrms.Count != WorkingSRMs.Count)
			{
				matches = false;
			}
			else
			{
				// Both lists are sorted in place so that order does not matter. This also reorders
				// WorkingSRMs, and each position is then compared with !=.
				selectedsrms.Sort();
				WorkingSRMs.Sort();

				for (int i = 0; i < selectedsrms.Count; i++)
				{
					if (selectedsrms[i] != WorkingSRMs[i])
					{
						matches = false;
						break;

					}
				}
			}

			// Redrawing only on a real change avoids a redraw when the same selection is reported
			// again.
			if (matches == false)
			{
				WorkingSRMs = selectedsrms;

				UpdateGUI();
			}
		}

		private void olvSRMlist_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
		{
		    if (e.Cancel) return;

		    if (e.Column == olvCol_SRM_UniqueName)
		    {
		        var srm = e.RowObject as LADRlib.SRM.SRM;
		        // If UpdateName rejects the new name, the edit is cancelled and the cell keeps the
		        // old name.
		        if (TargetCollection.UpdateName(srm.UniqueName, e.NewValue as string) == false)
		            e.Cancel = true;

		        // Raised whether the rename was accepted or rejected, so the view is redrawn
		        // either way.
		        OnWasEdited();
		    }
        }
    }
}
