/*
 * Shows the reference materials of the active Profile (left table) and the active Project (right
 * table) side by side. From here the user can add, edit, view, copy within or between the two
 * sides, delete, compare and search them. Materials can also be imported into the Profile from
 * GeoReM, Iolite, Glitter, generic text files or other LADR profile and project files. Each
 * table's selection is mirrored in a working list. Handlers change the Profile or Project
 * collection, set that list and call OnWasEdited, which either raises WasEdited or refreshes
 * through UpdateGUI. UpdateGUI derives every enabled state from the two list sizes and each side's
 * lock, then rebuilds both tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.Util;
using BrightIdeasSoftware;
using System.IO;
using LADRlib.SRM.Fetchers;

namespace LorsaNor.RMs
{
    public partial class RMmanager : LorsaNorForm
    {
        /// <summary>
        /// Set once from the constructor; when true, UpdateGUI hides the Profile editing controls,
        /// the add and import buttons, compare and copy-to-profile, leaving a reduced form for
        /// taking materials into the Project.
        /// </summary>
        private bool SimpleAddToProjectVersion;
        /// <summary>
        /// Latched by FormSavingAndClosing and never cleared here; while set, InitForm and
        /// UpdateGUI return at once and UpdateObjects raises nothing, so the tables are not rebuilt
        /// as the form closes.
        /// </summary>
        private bool IsFormSavingAndClosing;

        /// <summary>
        /// Raised by OnWasEdited after any change to either collection or to the working selection
        /// that follows it.
        /// </summary>
        public event EventHandler WasEdited;
        /// <summary>
        /// Every add, copy, delete and import handler ends here. With a subscriber, the refresh is
        /// left to whoever listens to WasEdited; without one, the form refreshes itself.
        /// </summary>
        public void OnWasEdited()
        {
            // With a subscriber this method does not call UpdateGUI itself.
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                this.UpdateGUI();
        }

        /// <summary>
        /// The flag is set before UpdateObjects runs, so that call sees it and raises no WasEdited.
        /// </summary>
        public void FormSavingAndClosing()
        {
            this.IsFormSavingAndClosing = true;
            this.UpdateObjects();
        }

        /// <summary>
        /// Binds each table to its live collection, so that UpdateGUI's BuildList shows materials
        /// added to or removed from those collections later. It also clears both working
        /// selections, so the form starts with nothing selected and every selection-dependent
        /// button disabled.
        /// </summary>
        public override void InitForm()
        {
            if (this.IsFormSavingAndClosing) return;
            olvProjectSRMs.SetObjects(FormProject.StandardReferenceMaterials.StandardReferenceMaterials);
            olvProfileSRMs.SetObjects(FormProfile.StandardReferenceMaterials.StandardReferenceMaterials);
            Project_WorkingSRMs.Clear();
            Profile_WorkingSRMs.Clear();
        }
        /// <summary>
        /// Recomputes layout, enabled and visible states from the two working lists and the Profile
        /// and Project locks, then rebuilds both tables. It is called after each edit and each real
        /// selection change.
        /// </summary>
        public override void UpdateGUI()
        {
            if (this.IsFormSavingAndClosing) return;
            // Layout runs before the host-form check, so the buttons are re-centred even when the
            // rest of the refresh is skipped.
            LayoutGUI();
            // A missing or disposing host form means the controls may already be gone, so nothing
            // further is touched.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
                return;

            tsbAddSRM_Profile.Enabled = !FormProfile.Pass.Locked;
            tsddbImport.Enabled = !FormProfile.Pass.Locked;
            // GeoReM import needs the network, so it depends on the network check rather than on
            // the lock.
            tsbImport_GeoRem.Enabled = LADRlib.Util.Net.IsNetworkAvailable();

            // Several Profile materials selected: copy to Project and delete or duplicate are
            // allowed, but Edit is only for a single material. For example, two selected with the
            // Profile unlocked give Copy and Delete enabled and Edit disabled.
            if (Profile_WorkingSRMs.Count > 1)
            {
                // Copying to the Project writes into the Project, so this button follows the
                // Project's lock, not the Profile's.
                btnCopyToProject.Enabled = !FormProject.Pass.Locked;
                btnDeleteSRM_Profile.Enabled = !FormProfile.Pass.Locked;
                tsbProfile_Copy.Enabled = !FormProfile.Pass.Locked;
                btnEditSRM_Profile.Enabled = false;
            }
            else if (Profile_WorkingSRMs.Count == 1)
            {
                btnCopyToProject.Enabled = !FormProject.Pass.Locked;
                btnDeleteSRM_Profile.Enabled = !FormProfile.Pass.Locked;
                tsbProfile_Copy.Enabled = !FormProfile.Pass.Locked;
                btnEditSRM_Profile.Enabled = !FormProfile.Pass.Locked;
            }
            else
            {
                // Nothing selected leaves every selection-based Profile action off, so the
                // handlers rarely see an empty selection.
                btnCopyToProject.Enabled = false;
                btnDeleteSRM_Profile.Enabled = false;
                tsbProfile_Copy.Enabled = false;
                btnEditSRM_Profile.Enabled = false;
            }

            // The right-click menu items mirror the toolbar buttons just set, so both routes into
            // the same handlers agree.
            tsmProfile_Edit.Enabled = btnEditSRM_Profile.Enabled;
            tsmProfile_Delete.Enabled = btnDeleteSRM_Profile.Enabled;
            tsmProfile_Copy.Enabled = tsbProfile_Copy.Enabled;

            // The Project side follows the same three cases, plus the View button. View stays
            // enabled for exactly one selection even when the Project is locked, because it opens
            // a read-only editor.
            tsbAddSRM_Project.Enabled = !FormProject.Pass.Locked;
            if (Project_WorkingSRMs.Count > 1)
            {
                // Copying to the Profile writes into the Profile, so this button follows the
                // Profile's lock.
                btnCopyToProfile.Enabled = !FormProfile.Pass.Locked;
                btnDeleteSRM_Project.Enabled = !FormProject.Pass.Locked;
                tsbProject_Copy.Enabled = !FormProject.Pass.Locked;
                btnEditSRM_Project.Enabled = false;
                tsbViewSRM_Project.Enabled = false;
            }
            else if (Project_WorkingSRMs.Count == 1)
            {
                btnCopyToProfile.Enabled = !FormProfile.Pass.Locked;
                btnDeleteSRM_Project.Enabled = !FormProject.Pass.Locked;
                tsbProject_Copy.Enabled = !FormProject.Pass.Locked;
                btnEditSRM_Project.Enabled = !FormProject.Pass.Locked;
                tsbViewSRM_Project.Enabled = true;
            }
            else
            {
                btnCopyToProfile.Enabled = false;
                btnDeleteSRM_Project.Enabled = false;
                tsbProject_Copy.Enabled = false;
                btnEditSRM_Project.Enabled = false;
                tsbViewSRM_Project.Enabled = false;
            }
            tsmProject_Edit.Enabled = btnEditSRM_Project.Enabled;
            tsmProject_Delete.Enabled = btnDeleteSRM_Project.Enabled;
            tsmProject_Copy.Enabled = tsbProject_Copy.Enabled;

            // Both header labels are configured by the same helper, told which side each label
            // belongs to.
            Helpers.SetToolbarHelper.ConfigureProfileProjectLabel(tsLabel_Project, FormProfile, FormProject, Target.Project);
            Helpers.SetToolbarHelper.ConfigureProfileProjectLabel(tsLabel_Profile, FormProfile, FormProject, Target.Profile);

            // Compare needs exactly one material on each side, matching btnCompareSRMs_Click,
            // which reads one SelectedObject from each table.
            if (Profile_WorkingSRMs.Count == 1 & Project_WorkingSRMs.Count == 1)
            {
                btnCompareSRMs.Enabled = true;
            }
            else
            {
                btnCompareSRMs.Enabled = false;
            }

            // The two branches fix visibility; enabled states set above still apply to whatever
            // stays visible.
            if (this.SimpleAddToProjectVersion)
            {
                btnEditSRM_Profile.Visible = false;
                btnDeleteSRM_Profile.Visible = false;
                // A fresh empty ContextMenu is assigned to each table in the reduced version.
                olvProfileSRMs.ContextMenu = new ContextMenu();
                toolStripSeparator2.Visible = false;
                tsbAddSRM_Profile.Visible = false;
                tsbAddSRM_Project.Visible = false;
                tsddbImport.Visible = false;
                toolStripSeparator3.Visible = false;
                btnEditSRM_Project.Visible = false;
                olvProjectSRMs.ContextMenu = new ContextMenu();
                btnCompareSRMs.Visible = false;
                btnCopyToProfile.Visible = false;
            }
            else
            {
                // In the full version the Project side is still view-only for editing and adding:
                // Edit, its menu item and separator, and Add stay hidden while View is shown.
                btnCopyToProfile.Visible = true;
                btnEditSRM_Project.Visible = false;
                tsmProject_Edit.Visible = false;
                tsbViewSRM_Project.Visible = true;
                toolStripSeparator5.Visible = false;
                tsbAddSRM_Project.Visible = false;
                // Compare is visible only when the library reports a development build.
                btnCompareSRMs.Visible = LADRlib.LADRlibSystem.DEVELOPMENT_VERSION;
            }

            // The handler is detached while the list is rebuilt and its selection restored.
            // Otherwise restoring the selection could run ProfileTable_SelectionChanged, which
            // calls UpdateGUI again.
            olvProfileSRMs.SelectionChanged -= new EventHandler(this.ProfileTable_SelectionChanged);
            // Passing true asks ObjectListView to keep its state across the rebuild; the working
            // list is then pushed back as the selection.
            olvProfileSRMs.BuildList(true);
            olvProfileSRMs.SelectedObjects = Profile_WorkingSRMs;
            olvProfileSRMs.SelectionChanged += new EventHandler(this.ProfileTable_SelectionChanged);

            // Same detach, rebuild, reselect and reattach pattern for the Project table.
            olvProjectSRMs.SelectionChanged -= new EventHandler(this.ProjectTable_SelectionChanged);
            olvProjectSRMs.BuildList(true);
            olvProjectSRMs.SelectedObjects = Project_WorkingSRMs;
            olvProjectSRMs.SelectionChanged += new EventHandler(this.ProjectTable_SelectionChanged);
        }

        /// <summary>
        /// Once the closing flag is set, this raises nothing.
        /// </summary>
        private void UpdateObjects()
        {
            if (!this.IsFormSavingAndClosing)
                this.OnWasEdited();
        }

        /// <summary>
        /// Centres the four middle buttons on the form's width and sizes each table to fill the
        /// space between its edge and those buttons. For example, with Width 800 and a 91-pixel
        /// button, Left = 400 - 45 = 355 (integer halves). The Profile table then gets 355 - 12 =
        /// 343 and the Project table 800 - 446 - 24 = 330.
        /// </summary>
        public void LayoutGUI()
        {
            btnCopyToProject.Location = new System.Drawing.Point((this.Width / 2) - (btnCopyToProject.Width / 2), btnCopyToProject.Location.Y);
            btnCopyToProfile.Location = new System.Drawing.Point((this.Width / 2) - (btnCopyToProfile.Width / 2), btnCopyToProfile.Location.Y);
            btnCompareSRMs.Location = new System.Drawing.Point((this.Width / 2) - (btnCompareSRMs.Width / 2), btnCompareSRMs.Location.Y);
            btnFind.Location = new System.Drawing.Point((this.Width / 2) - (btnFind.Width / 2), btnFind.Location.Y);
            // Only btnCopyToProject's edges are used for both tables. All four buttons share one
            // width, so they share the same left and right edges.
            olvProfileSRMs.Width = btnCopyToProject.Left - 12;
            olvProjectSRMs.Width = this.Width - btnCopyToProject.Right - 24;
        }


        /// <summary>
        /// Working selections, kept in step with each table by the SelectionChanged handlers.
        /// Handlers that create or copy materials replace these lists so the new items are selected
        /// on the next refresh.
        /// </summary>
        private List<LADRlib.SRM.SRM> Project_WorkingSRMs = new List<LADRlib.SRM.SRM>();
        private List<LADRlib.SRM.SRM> Profile_WorkingSRMs = new List<LADRlib.SRM.SRM>();

        /// <summary>
        /// InitializeComponent must run first, because everything after it touches the
        /// designer-created controls.
        /// </summary>
        public RMmanager(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject, bool _SimpleVersion)
        {
            InitializeComponent();

            // Supplies the FormProfile and FormProject that every handler reads and changes.
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);
            this.TitleStyle = FormTitleStyle.ProfileAndProjectNames;

            this.SimpleAddToProjectVersion = _SimpleVersion;

            // Hands the eight add, edit, delete and copy toolbar buttons to the shared toolbar
            // helper.
            Helpers.SetToolbarHelper.Set(new List<Object>() { btnEditSRM_Profile, btnDeleteSRM_Profile, tsbAddSRM_Profile, tsbProfile_Copy, btnEditSRM_Project, btnDeleteSRM_Project, tsbAddSRM_Project, tsbProject_Copy });

            // The Age column has no aspect name in the designer, so its text comes from this
            // getter. An empty or invalid age shows as blank.
            olvCol_Profile_Age.AspectGetter = delegate (Object x)
            {
                LADRlib.SRM.SRM srm = x as LADRlib.SRM.SRM;
                if (srm.Age == null || !srm.Age.IsValid())
                    return "";
                // The first argument to ToString depends on the age's size: 2 below 0.1, 1 below
                // 1, and 0 otherwise. For example, 0.05 uses 2, 0.5 uses 1 and 450 uses 0.
                if (srm.Age.Number < 0.1) return srm.Age.ToString(2, false);
                else if (srm.Age.Number < 1) return srm.Age.ToString(1, false);
                else return srm.Age.ToString(0, false);
            };
            // Same formatting as the Profile Age column, so both tables render ages alike.
            olvCol_Project_Age.AspectGetter = delegate (Object x)
            {
                LADRlib.SRM.SRM srm = x as LADRlib.SRM.SRM;
                if (srm.Age == null || !srm.Age.IsValid())
                    return "";
                if (srm.Age.Number < 0.1) return srm.Age.ToString(2, false);
                else if (srm.Age.Number < 1) return srm.Age.ToString(1, false);
                else return srm.Age.ToString(0, false);
            };
        }

        /// <summary>
        /// Keeps the middle buttons centred and the tables sized as the form is resized.
        /// </summary>
        private void SRMmanager_Resize(object sender, EventArgs e)
        {
            LayoutGUI();
        }

        /// <summary>
        /// Bottom toolbar: Cancel, Revert and Save each pass straight to the base form's routine.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CancelForm();
        }
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            RevertForm();
        }
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            SaveForm();
        }

        /// <summary>
        /// Creates a material in the Profile and makes it the sole working selection, so after the
        /// refresh only the new row is selected. This is also why Edit is enabled for it.
        /// </summary>
        private void tsbAddSRM_Profile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;
            LADRlib.SRM.SRM srm = FormProfile.NewSRM();
            Profile_WorkingSRMs.Clear();
            Profile_WorkingSRMs.Add(srm);
            this.OnWasEdited();
        }
        /// <summary>
        /// Project counterpart of the Profile add; the button is hidden in both layouts set by
        /// UpdateGUI.
        /// </summary>
        private void tsbAddSRM_Project_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;
            LADRlib.SRM.SRM srm = FormProject.NewSRM();
            Project_WorkingSRMs.Clear();
            Project_WorkingSRMs.Add(srm);
            this.OnWasEdited();
        }
        /// <summary>
        /// Clones each selected Profile material into the Project with AddOrReplace. Entries that
        /// are not materials are skipped.
        /// </summary>
        private void btnCopySRMtoProject_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;
            List<LADRlib.SRM.SRM> CopiedSRMs = new List<LADRlib.SRM.SRM>();
            foreach (Object x in olvProfileSRMs.SelectedObjects)
            {
                LADRlib.SRM.SRM srm = x as LADRlib.SRM.SRM;
                if (srm != null)
                {
                    LADRlib.SRM.SRM tmp = srm.Clone();
                    CopiedSRMs.Add(tmp);
                    FormProject.StandardReferenceMaterials.AddOrReplace(tmp);
                }
            }
            // The clones, not the selected originals, become the Project selection, so after the
            // refresh the copied rows are highlighted. An empty selection empties the Project
            // selection.
            Project_WorkingSRMs = CopiedSRMs;
            OnWasEdited();
        }
        /// <summary>
        /// Mirror of the copy to the Project: clones selected Project materials into the Profile
        /// with AddOrReplace and selects the clones.
        /// </summary>
        private void btnCopySRMtoProfile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;
            List<LADRlib.SRM.SRM> CopiedSRMs = new List<LADRlib.SRM.SRM>();
            foreach (Object x in olvProjectSRMs.SelectedObjects)
            {
                LADRlib.SRM.SRM srm = x as LADRlib.SRM.SRM;
                if (srm != null)
                {
                    LADRlib.SRM.SRM tmp = srm.Clone();
                    CopiedSRMs.Add(tmp);
                    FormProfile.StandardReferenceMaterials.AddOrReplace(tmp);
                }
            }
            Profile_WorkingSRMs = CopiedSRMs;
            OnWasEdited();
        }
        /// <summary>
        /// Asks for confirmation, wording the message for one or several selected rows, and returns
        /// at once when nothing is selected.
        /// </summary>
        private void btnDeleteFromProfile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;
            string strMsg = "";
            if (olvProfileSRMs.SelectedIndices.Count <= 0) return;
            else if (olvProfileSRMs.SelectedIndices.Count == 1) strMsg = "this SRM will remove it";
            else if (olvProfileSRMs.SelectedIndices.Count > 1) strMsg = "these SRMs will remove them";

            if (Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Deleting " + strMsg + " from the currently active Profile.\n\nAre you sure you want to do this?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The working selection is cleared because the removed materials no longer appear
                // in the table.
                FormProfile.RemoveSRMs(GetSelectedProfileSRMs());
                Profile_WorkingSRMs.Clear();
                OnWasEdited();
            }
        }
        /// <summary>
        /// Project counterpart of the Profile delete, with the same count-based wording and
        /// confirmation.
        /// </summary>
        private void tsbDeleteProjectSRMs_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;
            string strMsg = "";
            if (olvProjectSRMs.SelectedIndices.Count <= 0) return;
            else if (olvProjectSRMs.SelectedIndices.Count == 1) strMsg = "this SRM will remove it";
            else if (olvProjectSRMs.SelectedIndices.Count > 1) strMsg = "these SRMs will remove them";

            if (Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Deleting " + strMsg + " from the currently active Project.\n\nAre you sure you want to do this?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                FormProject.RemoveSRMs(GetSelectedProjectSRMs());
                Project_WorkingSRMs.Clear();
                OnWasEdited();
            }
        }
        /// <summary>
        /// Editing works on exactly one selected material; any other count returns without opening
        /// the editor.
        /// </summary>
        private void btnEditSRM_Project_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;
            if (olvProjectSRMs.SelectedObjects.Count != 1) return;
            using (SRMs.SRMeditform editform = new SRMs.SRMeditform(FormProfile, FormProject, Target.Project, GetSelectedProjectSRM()))
            {
                // Subscribed before ShowDialog so updates the editor raises while open reach this
                // form; the using block disposes the editor once it closes.
                editform.NewProjectProfile += new Helpers.GUIEvents.FormUpdatedProjectAndProfileEventHandler(this.ReturnFromSubFormHandler);
                editform.ShowDialog(this);
            }
        }
        /// <summary>
        /// Profile counterpart of the Project edit, passing Target.Profile so the editor knows
        /// which side it works on.
        /// </summary>
        private void btnEditSRM_Profile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;
            if (olvProfileSRMs.SelectedObjects.Count != 1) return;
            using (SRMs.SRMeditform editform = new SRMs.SRMeditform(FormProfile, FormProject, Target.Profile, GetSelectedProfileSRM()))
            {
                editform.NewProjectProfile += new Helpers.GUIEvents.FormUpdatedProjectAndProfileEventHandler(this.ReturnFromSubFormHandler);
                editform.ShowDialog(this);
            }
        }
        /// <summary>
        /// Duplicates each selected Profile material within the Profile, appending "_Copy" to its
        /// name; for example "BCR-2G" becomes "BCR-2G_Copy".
        /// </summary>
        private void tsbProfile_Copy_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;
            List<LADRlib.SRM.SRM> toCopy = GetSelectedProfileSRMs();
            List<LADRlib.SRM.SRM> results = new List<LADRlib.SRM.SRM>();
            foreach (var srm in toCopy)
            {
                var tmp = srm.Clone();
                tmp.UniqueName = tmp.UniqueName + "_Copy";
                FormProfile.StandardReferenceMaterials.LazyAdd(tmp);
                results.Add(tmp);
            }
            // The refresh comes before the new selection is set, so the copies are already rows in
            // the table when they are selected.
            OnWasEdited();
            olvProfileSRMs.SelectedObjects = results;
        }
        /// <summary>
        /// Same duplication within the Project list, with the same "_Copy" suffix.
        /// </summary>
        private void tsbProject_Copy_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;
            List<LADRlib.SRM.SRM> toCopy = GetSelectedProjectSRMs();
            List<LADRlib.SRM.SRM> results = new List<LADRlib.SRM.SRM>();
            foreach (var srm in toCopy)
            {
                var tmp = srm.Clone();
                tmp.UniqueName = tmp.UniqueName + "_Copy";
                FormProject.StandardReferenceMaterials.LazyAdd(tmp);
                results.Add(tmp);
            }
            OnWasEdited();
            olvProjectSRMs.SelectedObjects = results;
        }

        /// <summary>
        /// Returns the selected rows that are materials, in the table's order, or an empty list
        /// when nothing is selected; it never returns null.
        /// </summary>
        private List<LADRlib.SRM.SRM> GetSelectedSRMs(ObjectListView OLV)
        {
            List<LADRlib.SRM.SRM> SRMs = new List<LADRlib.SRM.SRM>();
            foreach (object item in OLV.SelectedObjects)
            {
                var tmp = item as LADRlib.SRM.SRM;
                if (tmp != null) SRMs.Add(tmp);
            }
            return SRMs;
        }
        /// <summary>
        /// Returns null unless exactly one row is selected, so callers can treat null as "none or
        /// several".
        /// </summary>
        private LADRlib.SRM.SRM GetSelectedSRM(ObjectListView OLV)
        {
            if (OLV.SelectedIndices.Count == 1)
            {
                return OLV.SelectedObject as LADRlib.SRM.SRM;
            }
            return null;
        }
        /// <summary>
        /// Gives an empty string rather than null when there is no single selection.
        /// </summary>
        private string GetSelectedSRMName(ObjectListView OLV)
        {
            LADRlib.SRM.SRM tmp = GetSelectedSRM(OLV);
            if (tmp != null) return tmp.UniqueName;
            else return "";
        }

        private LADRlib.SRM.SRM GetSelectedProfileSRM()
        {
            return GetSelectedSRM(olvProfileSRMs);
        }
        private List<LADRlib.SRM.SRM> GetSelectedProfileSRMs()
        {
            return GetSelectedSRMs(olvProfileSRMs);
        }
        private string GetSelectedProfileSRMName()
        {
            return GetSelectedSRMName(olvProfileSRMs);
        }
        private LADRlib.SRM.SRM GetSelectedProjectSRM()
        {
            return GetSelectedSRM(olvProjectSRMs);
        }
        private List<LADRlib.SRM.SRM> GetSelectedProjectSRMs()
        {
            return GetSelectedSRMs(olvProjectSRMs);
        }
        private string GetSelectedProjectSRMName()
        {
            return GetSelectedSRMName(olvProjectSRMs);
        }


        /// <summary>
        /// Takes the Profile table's new selection into the working list and refreshes only when
        /// the set of selected objects really changed. This matters because UpdateGUI itself
        /// rebuilds the list and reassigns the selection.
        /// </summary>
        private void ProfileTable_SelectionChanged(object sender, EventArgs e)
        {
            List<LADRlib.SRM.SRM> SelectedSRMs = GetSelectedSRMs(olvProfileSRMs);
            bool bEdited = false;
            // Different counts settle it at once without sorting.
            if (SelectedSRMs.Count != Profile_WorkingSRMs.Count) bEdited = true;
            else
            {
                // Both lists are sorted with the material type's default ordering so equal sets
                // line up. For example, working {A, B} and selected {B, A} both become {A, B}, and
                // no refresh follows.
                SelectedSRMs.Sort();
                Profile_WorkingSRMs.Sort();
                for (int i = 0; i < SelectedSRMs.Count; i++)
                {
                    // Identity, not value equality: a clone with the same contents still counts as
                    // a change.
                    if (!ReferenceEquals(SelectedSRMs[i], Profile_WorkingSRMs[i]))
                    {
                        bEdited = true;
                        break;
                    }
                }
            }
            if (bEdited)
            {
                // The freshly built list replaces the working list rather than being copied into
                // it.
                Profile_WorkingSRMs = SelectedSRMs;
                UpdateGUI();
            }
        }
        /// <summary>
        /// Project counterpart of the Profile selection handler, with the same count, sort and
        /// identity comparison.
        /// </summary>
        private void ProjectTable_SelectionChanged(object sender, EventArgs e)
        {
            List<LADRlib.SRM.SRM> SelectedSRMs = GetSelectedSRMs(olvProjectSRMs);
            bool bEdited = false;
            if (SelectedSRMs.Count != Project_WorkingSRMs.Count) bEdited = true;
            else
            {
                SelectedSRMs.Sort();
                Project_WorkingSRMs.Sort();
                for (int i = 0; i < SelectedSRMs.Count; i++)
                {
                    if (!ReferenceEquals(SelectedSRMs[i], Project_WorkingSRMs[i]))
                    {
                        bEdited = true;
                        break;
                    }
                }
            }
            if (bEdited)
            {
                Project_WorkingSRMs = SelectedSRMs;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Compares the single selected Profile material against the single selected Project one.
        /// It returns quietly when either side has no single selection.
        /// </summary>
        private void btnCompareSRMs_Click(object sender, EventArgs e)
        {
            LADRlib.SRM.SRM profile_srm = olvProfileSRMs.SelectedObject as LADRlib.SRM.SRM;
            if (profile_srm == null) return;
            LADRlib.SRM.SRM project_srm = olvProjectSRMs.SelectedObject as LADRlib.SRM.SRM;
            if (project_srm == null) return;
            // StandardEquals is first called with true; if that fails, it is called again with
            // false. A match on the first call reports identical materials. A match only on the
            // second reports matching compositions with other differences. Failing both reports
            // different materials.
            if (profile_srm.StandardEquals(project_srm, true))
            {
                Helpers.CrossThreadDialogManager.ShowPopUp(this, "The two SRMs selected are identical.", "Identical SRMs", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (profile_srm.StandardEquals(project_srm, false))
            {
                Helpers.CrossThreadDialogManager.ShowPopUp(this, "The two SRMs selected have some non-essential changes, but the compositions are identical.", "Identical SRM Compositions", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Helpers.CrossThreadDialogManager.ShowPopUp(this, "The two SRMs selected are different.\n\nTODO: Add difference tool to assist users with managing SRMs.", "Different SRMs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cmsProfile_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Opens the editor in view-only mode; for this reason the button is not gated by the
        /// Project's lock.
        /// </summary>
        private void tsbViewSRM_Project_Click(object sender, EventArgs e)
        {
            if (olvProjectSRMs.SelectedObjects.Count != 1) return;
            using (SRMs.SRMeditform editform = new SRMs.SRMeditform(FormProfile, FormProject, Target.Project, GetSelectedProjectSRM()))
            {
                editform.ViewOnly = true;
                editform.ShowDialog(this);
            }
        }

        /// <summary>
        /// Imports chosen GeoReM materials into the Profile. The catalogue download and
        /// per-material fetches run inside GenericAsync, with the user's choice taken in between.
        /// </summary>
        private void tsbImportSRMs_Profile_Click(object sender, EventArgs e)
        {
            if (!LADRlib.Util.Net.IsNetworkAvailable())
            {
                Helpers.CrossThreadDialogManager.ShowPopUp(this, "Please go online.", "Currently Offline", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                return;
            }
            // Nothing is contacted unless the user answers Yes.
            if (Helpers.CrossThreadDialogManager.ShowPopUp(this, "This action will import reference material compositions from the GeoReM database." + Environment.NewLine + Environment.NewLine + "Do you want to continue?", "Import from GeoReM?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

            // GenericAsync and Invoke are reached through the host form, which is cast to
            // LorsaNorForm.
            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)this.FindForm();
            ThisAsLorsaNorForm.GenericAsync("contacting GeoReM", () =>
            {
                Dictionary<string, string> NewSRMs = new Dictionary<string, string>();
                TaskControl.StartTrackingProgress(1);
                string Error;
                // A failed catalogue download is written to the Project's action log as a warning
                // and ends the import, with nothing added.
                if (!GeoReM.GetStandards(out NewSRMs, out Error))
                {
                    FormProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to download list of RMs. " + Error);
                    return;
                }
                // Checked between the download and the chooser so a cancelled task does not pop up
                // the dialog.
                if (TaskControl.Abort) return;
                Dictionary<string, string> SelectedSRMs = new Dictionary<string, string>();
                // The chooser is a dialog, so it is shown through Invoke on the form's thread;
                // SelectedSRMs is assigned inside that call before the loop reads it.
                ThisAsLorsaNorForm.Invoke((Action)delegate ()
                {
                    using (var RMimporter = new RMimportChooser())
                    {
                        RMimporter.InitControl(NewSRMs);
                        RMimporter.ShowDialog();
                        SelectedSRMs = RMimporter.GetSelectedSRMs();
                    }
                });
                // Progress is restarted with one step per chosen material; Abort is checked before
                // each, so cancelling keeps the materials already added.
                TaskControl.StartTrackingProgress(SelectedSRMs.Count);
                foreach (var item in SelectedSRMs)
                {
                    if (TaskControl.Abort) break;
                    TaskControl.IncrementProgress();
                    TaskControl.Message = "importing " + item.Key;

                    string TempFile = "";
                    // A material whose composition file cannot be fetched is logged and skipped;
                    // the rest continue.
                    if (!GeoReM.GetStandardCompositionFile(item.Key, out TempFile, out Error))
                    {
                        FormProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to import \"" + item.Key + "\". " + Error);
                        continue;
                    }
                    if (!String.IsNullOrEmpty(TempFile))
                    {
                        LADRlib.SRM.SRM newSRM = new LADRlib.SRM.SRM();
                        // The chooser entry's value becomes the material's unique name, while its
                        // key is used both to fetch the file and in the long name.
                        newSRM.UniqueName = item.Value;
                        newSRM.LongName = item.Key + " (GeoReM Preferred)";
                        newSRM.ImportFromGeoReM(TempFile);
                        // A material is kept only if the file produced at least one composition or
                        // one ratio.
                        if (newSRM.Compositions.Count > 0 | newSRM.Ratios.Count > 0)
                        {
                            // If no 238U/235U ratio is present, the natural value from the
                            // library's dating constants is added.
                            if (!newSRM.ContainsRatio( new LADRlib.Chem.IsotopeRatio( new Isotope(ElementSymbol.U, 238), new Isotope(ElementSymbol.U, 235))))
                            {
                                newSRM.Ratios.Add(LADRlib.Analysis.RadiogenicDating.Constants.GetNaturalRatioU238U235());
                            }
                            // Imported materials go into the Profile collection.
                            FormProfile.StandardReferenceMaterials.LazyAdd(newSRM);
                        }
                    }
                }
                TaskControl.StopTrackingProgress();
            });
        }
        /// <summary>
        /// Imports chosen materials from another LADR profile file into the current Profile.
        /// </summary>
        private void tsbImport_LADRprofile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Load LADR Profile";
            ofd.Filter = "LADR Profile|*.pfl";
            ofd.FileName = "";
            ofd.RestoreDirectory = false;
            ofd.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastProfileFolder();

            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            // The folder of the chosen file is remembered for the next profile dialog.
            LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastProfileFolder(ofd.FileName);
            string ProfileName = ofd.FileName;

            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)this.FindForm();
            ThisAsLorsaNorForm.GenericAsync("loading profile", () =>
            {
                // The manager's current working file name is saved before Open and restored on
                // both failure and success. Opening another file just to import from it then
                // leaves the name as it was.
                string CurrentWorkingProfileFile = LADRlib.ProfileManager.CurrentWorkingFilename;
                LADRlib.Profile importedProfile;
                string errMsg;
                if(!LADRlib.ProfileManager.Open(out importedProfile, ProfileName, out errMsg))
                {
                    LADRlib.ProfileManager.CurrentWorkingFilename = CurrentWorkingProfileFile;
                    // A failure is logged only if the task was not cancelled; either way nothing
                    // is imported.
                    if (!TaskControl.Abort)
                    {
                        LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "That profile could not be opened." + Environment.NewLine + Environment.NewLine + "The error message was:" + Environment.NewLine + Environment.NewLine + errMsg + Environment.NewLine + Environment.NewLine + "Nothing has been loaded.");
                    }
                    return;
                }
                LADRlib.ProfileManager.CurrentWorkingFilename = CurrentWorkingProfileFile;

                // The chooser is filled with the imported profile's unique names, and the keys it
                // returns are looked up by name.
                List<string> NewSRMs = importedProfile.StandardReferenceMaterials.GetUniqueNameList();
                Dictionary<string, string> SelectedSRMs = new Dictionary<string, string>();
                ThisAsLorsaNorForm.Invoke((Action)delegate ()
                {
                    using (var RMimporter = new RMimportChooser())
                    {
                        RMimporter.InitControl(NewSRMs);
                        RMimporter.ShowDialog();
                        SelectedSRMs = RMimporter.GetSelectedSRMs();
                    }
                });
                TaskControl.StartTrackingProgress(SelectedSRMs.Count);
                foreach (var item in SelectedSRMs)
                {
                    if (TaskControl.Abort) break;
                    TaskControl.IncrementProgress();
                    TaskControl.Message = "importing " + item.Key;

                    LADRlib.SRM.SRM newSRM = importedProfile.StandardReferenceMaterials.GetByName(item.Key);
                    // A name that no longer resolves is skipped without error.
                    if (newSRM != null)
                    {
                        // A clone of the looked-up material gets a U isotope system added before
                        // it joins the current Profile.
                        newSRM = newSRM.Clone();
                        newSRM.AddSystem(new LADRlib.Chem.IsotopeSystem(LADRlib.Chem.ElementSymbol.U));
                        FormProfile.StandardReferenceMaterials.LazyAdd(newSRM);
                    }
                }
                TaskControl.StopTrackingProgress();
            });
        }
        /// <summary>
        /// Imports chosen materials from a LADR project file; as written, they are added to the
        /// current Profile, not the Project.
        /// </summary>
        private void tsbImport_LADRproject_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Load LADR Project";
            ofd.Filter = "LADR Project|*.la";
            ofd.FileName = "";
            ofd.RestoreDirectory = false;
            ofd.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastProjectFolder();

            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastProjectFolder(ofd.FileName);
            string ProjectFileName = ofd.FileName;

            LorsaNorForm ThisAsLorsaNorForm = (LorsaNorForm)this.FindForm();
            ThisAsLorsaNorForm.GenericAsync("loading project", () =>
            {
                // Same save-and-restore of the working file name as the profile import, here for
                // the project manager.
                string CurrentWorkingProjectFile = LADRlib.ProjectManager.CurrentWorkingFilename;
                LADRlib.Project importedProject;
                string errMsg;
                if(!LADRlib.ProjectManager.LoadProject(ProjectFileName, out errMsg, out importedProject))
                {
                    LADRlib.ProjectManager.CurrentWorkingFilename = CurrentWorkingProjectFile;
                    if (!TaskControl.Abort)
                    {
                        LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "That project could not be opened." + Environment.NewLine + Environment.NewLine + "The error message was:" + Environment.NewLine + Environment.NewLine + errMsg + Environment.NewLine + Environment.NewLine + "Nothing has been loaded.");
                    }
                    return;
                }
                LADRlib.ProjectManager.CurrentWorkingFilename = CurrentWorkingProjectFile;

                // Names are read from the loaded project's collection and passed to the chooser.
                List<string> NewSRMs = importedProject.StandardReferenceMaterials.GetUniqueNameList();
                Dictionary<string, string> SelectedSRMs = new Dictionary<string, string>();
                ThisAsLorsaNorForm.Invoke((Action)delegate ()
                {
                    using (var RMimporter = new RMimportChooser())
                    {
                        RMimporter.InitControl(NewSRMs);
                        RMimporter.ShowDialog();
                        SelectedSRMs = RMimporter.GetSelectedSRMs();
                    }
                });
                TaskControl.StartTrackingProgress(SelectedSRMs.Count);
                foreach (var item in SelectedSRMs)
                {
                    if (TaskControl.Abort) break;
                    TaskControl.IncrementProgress();
                    TaskControl.Message = "importing " + item.Key;

                    // Each selected name is looked up in the loaded project; a missing one is
                    // skipped.
                    LADRlib.SRM.SRM newSRM = importedProject.StandardReferenceMaterials.GetByName(item.Key);
                    if (newSRM != null)
                    {
                        newSRM = newSRM.Clone();
                        newSRM.AddSystem(new LADRlib.Chem.IsotopeSystem(LADRlib.Chem.ElementSymbol.U));
                        FormProfile.StandardReferenceMaterials.LazyAdd(newSRM);
                    }
                }
                TaskControl.StopTrackingProgress();
            });
        }
        /// <summary>
        /// Imports one or more CSV or TXT files into the Profile in one ImportSRMs call.
        /// </summary>
        private void tsbImport_CSV_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Load Generic Text Files";
            ofd.Filter = "Generic CSV|*.csv|Generic TXT|*.txt";
            ofd.Multiselect = true;
            ofd.FileName = "";
            ofd.RestoreDirectory = false;
            ofd.InitialDirectory = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastMiscFolder();

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // With several files selected, FileName holds the first, and that is what sets the
                // remembered folder.
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastMiscFolder(ofd.FileName);

                string errMsg;
                // On failure the error is shown and no refresh follows.
                if (!FormProfile.StandardReferenceMaterials.ImportSRMs(ofd.FileNames, LADRlib.SRM.SRM.ImportType.GenericText, out errMsg))
                {
                    Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unfortunately an error occured when importing those SRM files. Error message:" + Environment.NewLine + Environment.NewLine + errMsg, "File Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                OnWasEdited();
            }
        }
        /// <summary>
        /// Imports Glitter standard files into the Profile. The user picks a folder through a file
        /// dialog, and the file list and long names come from Glitter's alias files in that folder.
        /// </summary>
        private void tsbImport_Glitter_Click(object sender, EventArgs e)
        {
            if (Helpers.CrossThreadDialogManager.ShowPopUp(this, "This action will import SRM compositions from your Glitter installation. When prompted, browse to the Glitter installation folder." + Environment.NewLine + Environment.NewLine + "Do you want to continue?", "Import from Glitter?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Load Glitter Standard Files From Folder";
            ofd.Filter = "";
            ofd.Multiselect = false;
            // Turning off the file-exists check and pre-filling a placeholder name lets the user
            // accept the dialog in a folder without picking a real file.
            ofd.CheckFileExists = false;
            ofd.CheckPathExists = true;
            ofd.FileName = "Load From Here";
            // Candidate install folders are tried in order, and the first that exists opens the
            // dialog. If none exists, the last misc folder is used.
            string[] initialLocations = new string[]{
                @"C:\GLITTER",
                @"C:\Program Files\GLITTER",
                @"C:\Program Files (x86)\GLITTER",
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "GLITTER"),
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GLITTER"),
            };
            string InitialLocation = "";
            for (int i = 0; i < initialLocations.Length; i++)
            {
                if (System.IO.Directory.Exists(initialLocations[i]))
                {
                    InitialLocation = initialLocations[i];
                    break;
                }
            }
            if (string.IsNullOrEmpty(InitialLocation)) InitialLocation = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastMiscFolder();

            ofd.RestoreDirectory = false;
            ofd.InitialDirectory = InitialLocation;

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastMiscFolder(ofd.FileName);

                Dictionary<string, string> NewSRMs = new Dictionary<string, string>(); // FileName, Long Name
                Dictionary<string, string> NewSRMaliases = new Dictionary<string, string>(); // FileName, Aliases
                Dictionary<string, string> NewSRMratioAliases = new Dictionary<string, string>(); // FileName, Long Name (ratio files)
                // Only the folder part of the chosen path is used; the file name itself is
                // ignored.
                string FolderPath = System.IO.Path.GetDirectoryName(ofd.FileName);
                string AliasFile = System.IO.Path.Combine(FolderPath, "alias.txt");
                string RatioAliasFile = System.IO.Path.Combine(FolderPath, "alias_ratio.txt");

                // parse the alias file
                try
                {
                    var linesAlias = System.IO.File.ReadAllLines(AliasFile);
                    for (int i = 1; i < linesAlias.Length; i += 3)
                    {
                        string FilePath = linesAlias[i].Trim();
                        string Aliases = linesAlias[i + 1].Trim();
                        string LongName = linesAlias[i + 2].Trim();
                        // A path repeated in the file keeps its last long name and aliases.
                        NewSRMs[FilePath] = LongName;
                        NewSRMaliases[FilePath] = Aliases;
                    }

                    // The ratio alias file uses the same three-line layout. Its paths go into a
                    // separate dictionary so they can be imported as ratio files, and their
                    // aliases go into the shared alias map.
                    var linesAliasRatio = System.IO.File.ReadAllLines(RatioAliasFile);
                    for (int i = 1; i < linesAliasRatio.Length; i += 3)
                    {
                        string FilePath = linesAliasRatio[i].Trim();
                        string Aliases = linesAliasRatio[i + 1].Trim();
                        string LongName = linesAliasRatio[i + 2].Trim();
                        NewSRMratioAliases[FilePath] = LongName;
                        NewSRMaliases[FilePath] = Aliases;
                    }
                }
                catch (Exception ex)
                {
                    // A missing or malformed alias file stops the import here with an error,
                    // before the chooser is shown.
                    Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unfortunately an error occured when parsing the Glitter alias.txt file. Error message:" + Environment.NewLine + Environment.NewLine + ex.Message, "File Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // put both the concentrations and ratios together
                Dictionary<string, string> combined = new Dictionary<string, string>();
                // Both dictionaries are merged for the chooser. Dictionary.Add throws if a path
                // appears in both alias files.
                foreach (var item in NewSRMs)
                {
                    combined.Add(item.Key, item.Value);
                }
                foreach (var item in NewSRMratioAliases)
                {
                    combined.Add(item.Key, item.Value);
                }

                // pass the list to the import chooser
                RMimportChooser RMimporter = new RMimportChooser();
                RMimporter.InitControl(combined);
                RMimporter.ShowDialog();
                var SelectedSRMs = RMimporter.GetSelectedSRMs();

                // Cancelling the chooser or choosing nothing adds nothing and skips the refresh.
                if (SelectedSRMs.Count > 0)
                {
                    List<string> Errors = new List<string>();
                    foreach (var file in SelectedSRMs)
                    {
                        LADRlib.SRM.SRM newSRM = new LADRlib.SRM.SRM();
                        // The unique name is the file name without its extension; for example
                        // "BCR2G.rep" gives "BCR2G".
                        newSRM.UniqueName = System.IO.Path.GetFileNameWithoutExtension(file.Key);
                        newSRM.LongName = file.Value;
                        newSRM.Note = "Imported from Glitter file: " + file.Key;
                        newSRM.AddSystem(new LADRlib.Chem.IsotopeSystem(LADRlib.Chem.ElementSymbol.U));
                        newSRM.KnownAliases = new List<string>();
                        // The aliases line is split on spaces with empty entries dropped; for
                        // example "A  B C" gives A, B and C.
                        newSRM.KnownAliases.AddRange(NewSRMaliases[file.Key].Trim().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries));

                        LADRlib.SRM.SRM.ImportType itype = LADRlib.SRM.SRM.ImportType.Glitter_Element;
                        // Files listed in the ratio alias file are read as ratio files; all others
                        // are read as element files.
                        if (NewSRMratioAliases.ContainsKey(file.Key)) itype = LADRlib.SRM.SRM.ImportType.Glitter_Ratio;

                        string errMsg;
                        // The file path is rebuilt from the chosen folder and the alias-file path.
                        if (!newSRM.Import(System.IO.Path.Combine(FolderPath, file.Key), itype, out errMsg))
                        {
                            // A failed file is recorded and skipped, so the remaining files still
                            // import.
                            Errors.Add(errMsg);
                        }
                        else
                        {
                            FormProfile.StandardReferenceMaterials.LazyAdd(newSRM);
                        }
                    }
                    // All recorded errors are shown together in one dialog, one per line.
                    if (Errors.Count > 0)
                    {
                        Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unfortunately an error occured when importing those Glitter standard files. Error message:" + Environment.NewLine + Environment.NewLine + String.Join(Environment.NewLine, Errors.ToArray()), "File Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The refresh runs even when some files failed, so the successful ones appear.
                    OnWasEdited();
                }
            }
        }
        /// <summary>
        /// Imports Iolite v2/v3 standard TXT files into the Profile in one ImportSRMs call.
        /// </summary>
        private void tsbImport_Iolite_Click(object sender, EventArgs e)
        {
            if (Helpers.CrossThreadDialogManager.ShowPopUp(this, "This action will import SRM compositions from your Iolite v2/v3 installation. When prompted, browse to the Iolite installation and select as many standard composition files as you wish to import." + Environment.NewLine + Environment.NewLine + "Do you want to continue?", "Import from Iolite?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Load Iolite v2/v3 Standard Files";
            ofd.Filter = "Iolite v2/v3 Standard File|*.txt";
            ofd.Multiselect = true;
            ofd.FileName = "";
            // One candidate folder is derived by resolving the IoliteApplication shortcut to its
            // target path and replacing "Global Procedures" in that path with "Standards".
            string startupIoliteLocation = LADRlib.Util.IO.LnkToFile(System.IO.Path.Combine(new string[]{
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                @"WaveMetrics",
                @"Igor Pro 6 User Files",
                @"Igor Procedures",
                @"IoliteApplication.lnk"
            })).Replace(@"Global Procedures", "Standards");
            // The derived folder is tried first, then fixed fallbacks; the first existing one
            // opens the dialog.
            string[] initialLocations = new string[]{
                startupIoliteLocation,
                @"C:\Iolite", 
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Iolite"),
                System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Iolite")
            };
            string InitialLocation = "";
            for (int i = 0; i < initialLocations.Length; i++)
            {
                if (System.IO.Directory.Exists(initialLocations[i]))
                {
                    InitialLocation = initialLocations[i];
                    break;
                }
            }
            if (string.IsNullOrEmpty(InitialLocation)) InitialLocation = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastMiscFolder();

            ofd.RestoreDirectory = false;
            ofd.InitialDirectory = InitialLocation;
            ofd.FileName = "";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The folder of the first chosen file is remembered for the next misc dialog.
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastMiscFolder(ofd.FileName);

                string errMsg;
                // On failure the error is shown and the refresh is skipped.
                if (!FormProfile.StandardReferenceMaterials.ImportSRMs(ofd.FileNames, LADRlib.SRM.SRM.ImportType.Iolite_v3, out errMsg))
                {
                    Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unfortunately an error occured when importing those Iolite v2/v3 standard files. Error message:" + Environment.NewLine + Environment.NewLine + errMsg, "File Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                OnWasEdited();
            }
        }

        /// <summary>
        /// Imports Iolite v4 JSON standard files into the Profile in one ImportSRMs call.
        /// </summary>
        private void V4JSONFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Helpers.CrossThreadDialogManager.ShowPopUp(this, "This action will import SRM compositions from your Iolite (v4) installation. When prompted, browse to the Iolite installation and select as many standard composition JSON files as you wish to import." + Environment.NewLine + Environment.NewLine + "Do you want to continue?", "Import from Iolite?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes) return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Load Iolite v4 Standard Files";
            ofd.Filter = "Iolite v4 Standard File|*.json";
            ofd.Multiselect = true;
            ofd.FileName = "";
            // The candidate list is empty, so the loop never runs and the dialog always opens in
            // the last misc folder.
            string[] initialLocations = new string[]{
            };
            string InitialLocation = "";
            for (int i = 0; i < initialLocations.Length; i++)
            {
                if (System.IO.Directory.Exists(initialLocations[i]))
                {
                    InitialLocation = initialLocations[i];
                    break;
                }
            }
            if (string.IsNullOrEmpty(InitialLocation)) InitialLocation = LADRlib.LADRlibSystem.SystemConfig.PrevPaths.GetLastMiscFolder();

            ofd.RestoreDirectory = false;
            ofd.InitialDirectory = InitialLocation;
            ofd.FileName = "";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LADRlib.LADRlibSystem.SystemConfig.PrevPaths.SetLastMiscFolder(ofd.FileName);

                string errMsg;
                // Same error handling as the v2/v3 import, with the v4 import type.
                if (!FormProfile.StandardReferenceMaterials.ImportSRMs(ofd.FileNames, LADRlib.SRM.SRM.ImportType.Iolite_v4, out errMsg))
                {
                    Helpers.CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unfortunately an error occured when importing those Iolite v4 standard files. Error message:" + Environment.NewLine + Environment.NewLine + errMsg, "File Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                OnWasEdited();
            }
        }

        /// <summary>
        /// Lets the user pick elements and selects, in both tables, the materials that match them
        /// under the chosen operator.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // The elements offered are the union of both collections' elements, with no
            // duplicates; Project elements are appended after the Profile's.
            List<ElementSymbol> elements = FormProfile.StandardReferenceMaterials.GetAllElements();
            foreach (var elem in FormProject.StandardReferenceMaterials.GetAllElements())
            {
                if (!elements.Contains(elem))
                    elements.Add(elem);
            }
            // With no elements in either collection there is nothing to choose, so no dialog
            // opens.
            if (elements.Count <= 0) return;
            using (ElementChooser jump = new ElementChooser(elements))
            {
                // The logic button lets the user pick the operator that GetAllByElement combines
                // the selected elements with.
                jump.ShowLogicButton();
                jump.ShowDialog(this);
                if (jump.ChangesAccepted)
                {
                    // Setting each table's selection goes through the selection handlers, which
                    // update the working lists and refresh the buttons.
                    olvProfileSRMs.SelectedObjects = FormProfile.StandardReferenceMaterials.GetAllByElement(jump.SelectedElements, jump.ChosenOperator);
                    olvProjectSRMs.SelectedObjects = FormProject.StandardReferenceMaterials.GetAllByElement(jump.SelectedElements, jump.ChosenOperator);
                }
            }
        }
    }
}
