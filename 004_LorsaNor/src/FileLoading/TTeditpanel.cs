using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LADRlib;
using LADRlib.Misc;
using LADRlib.DataIO;
using LorsaNor.Helpers;

namespace LorsaNor.FileLoading {
    public partial class TTeditpanel : UserControl {

        public Profile WorkingProfile = null;
        public Project WorkingProject = null;

        public Target EditingTarget = Target.Profile;
        public List<TimingTemplate> WorkingTTs = new List<TimingTemplate>();

        public bool ViewOnly = false;
        public bool SingleTT = false; //if True only shows the working TT (used for internal timing templates), if True, doesn't show name & doesn't show left panel
        bool IsFormSavingAndClosing = false;

        public TTeditpanel() {
            InitializeComponent();

            // Edits made in the embedded editor are routed through OnWasEdited, so they stamp
            // LastEdited and raise this panel's own WasEdited.
            this.tTconfigurator1.WasEdited += this.tTconfigurator1_WasEdited;

            SetToolbarHelper.Set(new List<object>() { btnDelete }); //set default stuff that is generic

            //set up the images for the TT entries

            //build up icons directly in a shared image list with keys from company names
            olvTimingTemplateTable.SmallImageList = new ImageList();
            foreach (ICPCompany c in ICPCompanies.CompanyList) {
                olvTimingTemplateTable.SmallImageList.Images.Add(c.IMAGEKEY, c.Icon16);
            }

            //create the getter
            olvCol_Format.ImageGetter = delegate (object row) { // row is of type Model. return index here 
                TimingTemplate mt = row as TimingTemplate;
                if (mt == null) return "";
                return DataFileFormatsHelper.GetCompany(mt.SourceFormat).IMAGEKEY;
            };

            //set up getter for number assigned column
            olvCol_NumAssigned.AspectGetter = rowObject => {
                // Profiles have no assignments to count; the column is also hidden in profile
                // mode.
                if (EditingTarget == Target.Profile) return "--";

                TimingTemplate t = rowObject as TimingTemplate; if (t == null) return "";
                return WorkingProject.GetNumWithTT(t.UniqueName);
            };
            
        }

        private void tTconfigurator1_WasEdited(object sender, EventArgs e) {
            OnWasEdited();
        }

        public event EventHandler WasEdited;

        public void OnWasEdited() {
            if (IsFormSavingAndClosing) return;

            //if only one displayed TT, indicate it has been edited
            if (WorkingTTs.Count == 1) 
                WorkingTTs[0].LastEdited = DateTime.UtcNow;


            // if listening to events use them, otherwise just try to run your own UpdateGUI()
            if (this.WasEdited != null)
                this.WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }

        /// <summary>
        /// The flag is set first, so from here on UpdateObjects, OnWasEdited and UpdateGUI return
        /// at once. The closing steps then cannot start a refresh against a form that is going
        /// away.
        /// </summary>
        public void FormSavingAndClosing() {
            IsFormSavingAndClosing = true;
            UpdateObjects();
            tTconfigurator1.FormSavingAndClosing();
            olvTimingTemplateTable.FinishCellEdit();
        }

		#region Refresh Methods (InitControl, then UpdateGUI->LayoutGUI for changes)
		public void InitControl(Profile _WorkingProfile, Project _WorkingProject, Target _EditingTarget) {
            EditingTarget = _EditingTarget;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            //clear our stored working TT(s)
            this.WorkingTTs.Clear();

            //if the Editing set is of size one, automatically start working with it
            if (this.SingleTT == false && this.TargetCollection.TimingTemplates.Count == 1) {
                // This runs before the table and editor are loaded, so the first UpdateGUI selects
                // it.
                this.WorkingTTs.Add(this.TargetCollection.TimingTemplates[0]);
            }

            //hand off the variables which the micro config needs
            this.tTconfigurator1.InitControl(WorkingProfile, WorkingProject, EditingTarget);

            //update the object list with the loaded TTs
            this.olvTimingTemplateTable.SetObjects(TargetCollection.TimingTemplates);

            //clear the configure icon menu buttons 
            this.btnCopyToTarget.Click -= Profile_CopyProfileToProject_Click;
            // All four handlers are detached from both buttons before one is attached. Without
            // this, each repeated InitControl call would stack another handler and one click would
            // copy several times. Removing a handler that is not attached does nothing.
            this.btnCopyToTarget.Click -= Profile_CopyProjectToProfile_Click;
            this.btnCopyToTarget.Click -= Project_CopyProfileToProject_Click;
            this.btnCopyToTarget.Click -= Project_CopyProjectToProfile_Click;
            this.btnCopyFromTarget.Click -= Profile_CopyProfileToProject_Click;
            this.btnCopyFromTarget.Click -= Profile_CopyProjectToProfile_Click;
            this.btnCopyFromTarget.Click -= Project_CopyProfileToProject_Click;
            this.btnCopyFromTarget.Click -= Project_CopyProjectToProfile_Click;

            //configure the right button for our edit mode
            switch (EditingTarget) {
                case Target.Profile:
                    this.btnCopyToTarget.Click += Profile_CopyProfileToProject_Click;

                    //hide the "number of assigned" column, which is just pointless right now
                    this.olvCol_NumAssigned.IsVisible = false;
                    break;
                case Target.Project:
                    this.btnCopyFromTarget.Click += Project_CopyProjectToProfile_Click;

                    //show the "number of assigned" column, useful for a project
                    this.olvCol_NumAssigned.IsVisible = true;
                    break;
            }
            UpdateGUI();
        }

        public void UpdateGUI() {

            // Returns early while saving and closing.
            if (IsFormSavingAndClosing) return;

            this.LayoutGUI();

            // (additionally, don't update if the base form has closed, we can get pyramids of update events)
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;

            //update the left panel Select editing TT menubar for visibility
            if (ViewOnly) {
                btnDelete.Enabled = false;
                tsbCopy.Enabled = false;
            } else if (this.GetCurrentlySelectedTTs().Count > 0) {
                btnDelete.Enabled = true;
                tsbCopy.Enabled = true;
            } else {
                btnDelete.Enabled = false;
                tsbCopy.Enabled = false;
            }

            //if single TT, collapse the left collumn and don't show the TT name
            if (SingleTT) {
                this.splitContainer1.Panel1.Enabled = false;
                this.splitContainer1.Panel1Collapsed = true;
            } else {
                this.splitContainer1.Panel1.Enabled = true;
                this.splitContainer1.Panel1Collapsed = false;
            }

            //update the large label with the project/profile name and warn if either one is locked
            LorsaNor.Helpers.SetToolbarHelper.ConfigureProfileProjectLabel(toolStripLabel1, WorkingProfile, WorkingProject, EditingTarget);

            //Show the "Profiles available for use" indicator if we're an open project
            if (EditingTarget == Target.Profile)
                tslProfileTTsAreAvailable.Visible = false;
            else if (EditingTarget == Target.Project) {

                //and only really visible if there are actually valid profile templates
                tslProfileTTsAreAvailable.Visible = false;
                // In project mode WorkingProfile must be set, since its templates are scanned
                // here. The label shows if at least one of them is valid for the project.
                foreach (TimingTemplate t in WorkingProfile.TimingTemplates.TimingTemplates) {
                    if (WorkingProject.IsTimingTemplateValid(t)) {
                        tslProfileTTsAreAvailable.Visible = true;
                        break;
                    }
                }
            }

            //select the working TT
            this.olvTimingTemplateTable.SelectionChanged -= olvTimingTemplateTable_SelectionChanged;
            // SelectionChanged is detached while the list is rebuilt and the selection is set in
            // code. Otherwise setting SelectedObjects would call the handler, which can replace
            // WorkingTTs and call UpdateGUI again.
            this.olvTimingTemplateTable.BuildList(true);
            this.olvTimingTemplateTable.SelectedObjects = this.WorkingTTs;
            this.olvTimingTemplateTable.SelectionChanged += olvTimingTemplateTable_SelectionChanged;

            //apply the read-only to viewing mode
            tTconfigurator1.ViewOnly = ViewOnly;

            //update with the new working TT
            if (WorkingTTs.Count == 1) {
                // The editor works on one template only. Selecting none or several clears it.
                tTconfigurator1.SetWorkingTT(this.WorkingTTs[0]);
            } else {
                tTconfigurator1.SetWorkingTT(null);
            }
        }

        void UpdateObjects() {
            if (IsFormSavingAndClosing) return;

            OnWasEdited();
        }

        public void LayoutGUI() {

        }
        #endregion

        #region Accessors and procedural routines

        //shows where to find the person's currently editing TTs, either Project or Profile TTs
        public ProjectTimingTemplates TargetCollection {
            // Returns the collection for the current EditingTarget. Any other target value throws
            // rather than returning null.
            get {
                switch (EditingTarget) {
                    case Target.Profile:
                        return WorkingProfile.TimingTemplates;
                    case Target.Project:
                        return WorkingProject.TimingTemplates;
                }

                throw new Exception("Unsupported EditingTarget: " + EditingTarget.ToString());
            }
        }


        /// <summary>
        /// An unknown name turns SingleTT off but leaves WorkingTTs as it was. A found name makes
        /// it the sole working template.
        /// </summary>
        public void OnlyDisplayThisTT(string _WorkingTT) {
            TimingTemplate t = this.TargetCollection.GetTemplateByName(_WorkingTT);
            if (t == null) {
                this.SingleTT = false;
            } else {
                this.SingleTT = true;
                this.WorkingTTs.Clear();
                this.WorkingTTs.Add(t);
            }

            this.UpdateGUI();
        }

        /// <summary>
        /// Table entries that are not TimingTemplate are dropped, so the result may be shorter than
        /// the selection count.
        /// </summary>
        public List<TimingTemplate> GetCurrentlySelectedTTs() {
            List<TimingTemplate> ret = new List<TimingTemplate>();
            foreach (object o in olvTimingTemplateTable.SelectedObjects) {
                TimingTemplate t = o as TimingTemplate;
                if (t != null)
                    ret.Add(t);
            }
            return ret;
        }
        #endregion

        #region Boxes, filters, and buttons
        /// <summary>
        /// Syncs WorkingTTs with the table selection, and refreshes only when the set of selected
        /// templates has actually changed.
        /// </summary>
        private void olvTimingTemplateTable_SelectionChanged(object sender, EventArgs e) {
            //significantly annoying that I have to do this at all, refactor into more useful framework later

            List<TimingTemplate> ttList = GetCurrentlySelectedTTs();

            //check if they're equal to skip updating the GUI
            bool isequal = false;
            // A true isequal means the selection differs from WorkingTTs; only then does the GUI
            // update. Different counts skip the element check.
            if (ttList.Count != WorkingTTs.Count) {
                isequal = true;
            } else {
                // Both lists are sorted in place so that equal sets line up index by index. This
                // reorders WorkingTTs itself and needs TimingTemplate to be sortable.
                ttList.Sort();
                WorkingTTs.Sort();
                for (int i = 0; i < ttList.Count; i++) {

                    //if the elements aren't identical
                    if (ttList[i] != WorkingTTs[i]) {
                        isequal = true;
                        break;
                    }
                }
            }

            //if they're different, update the GUI
            if (isequal) {
                // WorkingTTs is replaced with the new list rather than filled, so it no longer
                // shares the old list instance.
                WorkingTTs = ttList;
                UpdateGUI();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) {
			string properTitle = "";

            //if we are editing a Project, check for TTs being held by DTs, those cannot be deleted
            if (EditingTarget == Target.Project) {
                // Only projects have Data Templates, so the assignment check applies to project
                // deletes only. If any selected template is assigned, nothing is deleted.
                List<TimingTemplate> deleteTTs = GetCurrentlySelectedTTs();
                List<string> containedBy = new List<string>();
                foreach (TimingTemplate d in deleteTTs) {
                    if (WorkingProject.IsTimingTemplateAssigned(d)) {
                        containedBy.Add(d.UniqueName);
                    }
                }

                if (containedBy.Count > 0) {
                    CrossThreadDialogManager.ShowPopUp(this.FindForm(), "It is not possible to delete Timing Templates assigned to Data Templates."
                                               + Environment.NewLine + Environment.NewLine + "The following are currently allocated: " + string.Join(", ", containedBy.ToArray()),
                                               "Unable to Delete", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            //otherwise user is trying to delete properly, make sure they know what they want to do
            if (this.olvTimingTemplateTable.SelectedIndices.Count <= 0) return;
            // Picks singular or plural wording; an empty selection has already returned.
            if (this.olvTimingTemplateTable.SelectedIndices.Count == 1) properTitle = "this Timing Template will remove it";
            else if (this.olvTimingTemplateTable.SelectedIndices.Count > 1) properTitle = "these Timing Templates will remove them";

            // EditingTarget.ToString() gives the enum name, e.g. "Project", which is used as the
            // word in the prompt.
            if (CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Deleting " + properTitle + " from the " + EditingTarget.ToString() 
				+ ".\n\nAre you sure you want to do this?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {

				switch (EditingTarget) {
					case Target.Profile:
						// The selection is read again here because the dialog came in between.
						WorkingProfile.RemoveTTs(GetCurrentlySelectedTTs());
						break;
					case Target.Project:
						WorkingProject.RemoveTTs(GetCurrentlySelectedTTs());
						break;
				}

				// Clears the selection so the editor empties, since the removed templates are
				// gone.
				this.WorkingTTs.Clear();
                OnWasEdited();
            }
        }

        private void tsbCopy_Click(object sender, EventArgs e) {
            if (ViewOnly) return;

            List<TimingTemplate> ttList = GetCurrentlySelectedTTs();

            List<TimingTemplate> newSelectionList = new List<TimingTemplate>();
            foreach (TimingTemplate t in ttList) {
                TimingTemplate newtt = t.Clone();
                // Each clone gets a suffix, e.g. "Scan1" becomes "Scan1_Copy". The name actually
                // stored is whatever LazyAdd keeps.
                newtt.UniqueName += "_Copy";
                this.TargetCollection.LazyAdd(newtt);
                newSelectionList.Add(newtt);
            }
            // The new copies become the selection, so the refresh selects them instead of their
            // sources.
            this.WorkingTTs = newSelectionList;

            OnWasEdited();
        }
        #endregion

        #region Timing Template Copy Functions

        private void Project_CopyProjectToProfile_Click(object sender, EventArgs e) {
            if (ViewOnly) return;
            if (this.EditingTarget != Target.Project) return;
            // Nothing is copied into a locked profile; the check is on the destination's Pass.
            if (WorkingProfile.Pass.Locked) return;

			List<TimingTemplate> copyThese = GetCurrentlySelectedTTs();
			if (copyThese.Count <= 0) return;

			List<string> copiedNames = new List<string>();
			foreach (TimingTemplate t in copyThese) {
				TimingTemplate newtt = t.Clone();
				// The name LazyAdd returns is the one reported, as it may differ from the source
				// name.
				copiedNames.Add(WorkingProfile.TimingTemplates.LazyAdd(newtt));
			}

			if (copiedNames.Count > 0) {
				OnWasEdited();
				CrossThreadDialogManager.ShowPopUp(this.FindForm(), "The following TTs were copied from the Project to the Profile: " + string.Join(",", copiedNames.ToArray()), "Copy Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
        }

		private void Profile_CopyProfileToProject_Click(object sender, EventArgs e) {
			if (ViewOnly) return;
			if (this.EditingTarget != Target.Profile) return;
			if (WorkingProject.Pass.Locked) return;

			List<TimingTemplate> copyThese = GetCurrentlySelectedTTs();
			if (copyThese.Count <= 0) return;

			List<string> copiedNames = new List<string>();
			foreach (TimingTemplate t in copyThese) {
				TimingTemplate newtt = t.Clone();
				// Templates not valid for the project are skipped without notice. The popup
				// appears only if at least one was copied.
				if (WorkingProject.IsTimingTemplateValid(t))
					copiedNames.Add(WorkingProject.TimingTemplates.LazyAdd(newtt));
			}

			if (copiedNames.Count > 0) {
				OnWasEdited();
				CrossThreadDialogManager.ShowPopUp(this.FindForm(), "The following TTs were copied from the Profile to the Project: " + string.Join(",", copiedNames.ToArray()), "Copy Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void Project_CopyProfileToProject_Click(object sender, EventArgs e) {
			if (ViewOnly) return;
            if (this.EditingTarget != Target.Project) return;
            if (WorkingProject.Pass.Locked) return;

            // The menu item's text is the template name, set when the drop-down is built on
            // opening.
            string ttName = (sender as ToolStripMenuItem).Text;
            TimingTemplate copyThis = WorkingProfile.TimingTemplates.GetTemplateByName(ttName);
            if (copyThis == null) return;

			// Templates not valid for the project are skipped, but OnWasEdited still runs.
			if (WorkingProject.IsTimingTemplateValid(copyThis))
				this.TargetCollection.LazyAdd(copyThis.Clone());

			OnWasEdited();
		}

		private void Profile_CopyProjectToProfile_Click(object sender, EventArgs e) {
			if (ViewOnly) return;
            if (this.EditingTarget != Target.Profile) return;
            if (WorkingProfile.Pass.Locked) return;

            string ttName = (sender as ToolStripMenuItem).Text;
            TimingTemplate copyThis = WorkingProject.TimingTemplates.GetTemplateByName(ttName);
            if (copyThis == null) return;

			this.TargetCollection.LazyAdd(copyThis.Clone());

			OnWasEdited();
		}

		private void cmsTTs_ContextDropDown_Opening(object sender, CancelEventArgs e) {
            // Both sub-menus are rebuilt each time the context menu opens, so they reflect the
            // current collections and selection.
            btnCopyToTarget.Enabled = true;
            btnCopyFromTarget.Enabled = true;

            btnCopyFromTarget.DropDownItems.Clear();
            btnCopyToTarget.DropDownItems.Clear();

            if (EditingTarget == Target.Profile) {
                if (GetCurrentlySelectedTTs().Count <= 0) btnCopyToTarget.Enabled = false;

                // This sorts the project's own list in place, not a copy.
                WorkingProject.TimingTemplates.TimingTemplates.Sort();
                foreach (TimingTemplate myTT in WorkingProject.TimingTemplates.TimingTemplates) {
                    ToolStripMenuItem tsMI = new ToolStripMenuItem(myTT.UniqueName);
                    tsMI.ImageScaling = ToolStripItemImageScaling.None;
                    tsMI.Image = DataFileFormatsHelper.GetCompany(myTT.SourceFormat).Icon16;
                    tsMI.Click += Profile_CopyProjectToProfile_Click;
                    btnCopyFromTarget.DropDownItems.Add(tsMI);
                }

                // With an empty project, a disabled placeholder stands in for an empty drop-down.
                if (WorkingProject.TimingTemplates.TimingTemplates.Count <= 0) {
                    ToolStripMenuItem tsMI = new ToolStripMenuItem("No Timing Templates In Project");
                    tsMI.Enabled = false;
                    btnCopyFromTarget.DropDownItems.Add(tsMI);
                }

            } else if (EditingTarget == Target.Project) {
                if (GetCurrentlySelectedTTs().Count <= 0) btnCopyFromTarget.Enabled = false;

                bool found = false;
                WorkingProfile.TimingTemplates.TimingTemplates.Sort();
                foreach (TimingTemplate myProfileTT in WorkingProfile.TimingTemplates.TimingTemplates) {
                    // Only profile templates valid for the open project are offered.
                    if (WorkingProject.IsTimingTemplateValid(myProfileTT)) {
                        found = true;
                        ToolStripMenuItem tsMI = new ToolStripMenuItem(myProfileTT.UniqueName);
                        tsMI.ImageScaling = ToolStripItemImageScaling.None;
                        tsMI.Image = DataFileFormatsHelper.GetCompany(myProfileTT.SourceFormat).Icon16;
                        tsMI.Click += Project_CopyProfileToProject_Click;
                        btnCopyToTarget.DropDownItems.Add(tsMI);
                    }
                }

                // A disabled placeholder appears when no profile template passes the validity
                // check.
                if (!found) {
                    ToolStripMenuItem tsMI = new ToolStripMenuItem("No Compatible Timing Templates");
                    tsMI.Enabled = false;
                    btnCopyToTarget.DropDownItems.Add(tsMI);
                }
            }
        }

        /// <summary>
        /// In project mode, rows for templates with no assignments are drawn in the greyed
        /// ControlDark colour.
        /// </summary>
        private void olvTimingTemplateTable_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e) {
            //no need to grey out when editing the profile
            if (EditingTarget == Target.Profile) return;

            //we do have a problem if the model isn't our expected type...
            TimingTemplate mi = e.Model as TimingTemplate;
            if (mi == null) return;

            //mark the row entry as disabled if it's not present in Project's masslist
            if (WorkingProject.GetNumWithTT(mi.UniqueName) <= 0)
                e.Item.ForeColor = SystemColors.ControlDark;
        }
        #endregion

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e) {

        }
    }
}
