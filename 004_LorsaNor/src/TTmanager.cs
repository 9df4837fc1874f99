/*
 * Shows the active profile's and project's timing templates in two side-by-side lists and lets the
 * user copy templates between them, duplicate them, edit one in a sub-form, or delete them. Each
 * action changes FormProfile or FormProject and then calls OnWasEdited, which either raises
 * WasEdited for a listener or refreshes the form itself. UpdateGUI works out which buttons and
 * context-menu items are enabled from the selection counts and each side's lock, and rebuilds both
 * lists unless the refresh came from a selection change. Once FormSavingAndClosing sets
 * IsFormSavingAndClosing, InitForm, UpdateGUI and UpdateObjects all return without doing anything.
 * The constructor must call InitializeComponent before it attaches image lists and getters to the
 * designer's controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

using LorsaNor;
using static LorsaNor.Helpers.GUIEvents;
using LorsaNor.Helpers;
using BrightIdeasSoftware;
using LADRlib.DataIO;
using LADRlib.Misc;

namespace LorsaNor
{
    public partial class TTmanager : LorsaNorForm
    {
        /// <summary>
        /// Set only by the constructor; when true, every UpdateGUI pass hides the edit, delete and
        /// compare controls for a reduced add-to-project mode.
        /// </summary>
        bool SimpleAddToProjectVersion;

        /// <summary>
        /// Nothing in this class resets this flag, so once it is set the form stops refreshing for
        /// good.
        /// </summary>
        bool IsFormSavingAndClosing;

        public event EventHandler WasEdited;

        /// <summary>
        /// When nothing subscribes, the form refreshes itself; when a listener is attached, the
        /// listener must refresh the form.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                this.UpdateGUI();
        }

        public void FormSavingAndClosing()
        {
            // The flag is set first so that refresh paths triggered from here return early instead
            // of touching controls during shutdown.
            IsFormSavingAndClosing = true;
            this.UpdateObjects();
        }

        public override void InitForm()
        {

            if (IsFormSavingAndClosing)
                return;

            // The lists are bound to the live TimingTemplates collections, so later LazyAdd or
            // RemoveTTs calls only appear after BuildList runs in UpdateGUI.
            this.olvProjectTTs.SetObjects(FormProject.TimingTemplates.TimingTemplates);
            this.olvProfileTTs.SetObjects(FormProfile.TimingTemplates.TimingTemplates);

            UpdateGUI();
        }

        /// <summary>
        /// Set by TablesSelectionChanged just before it calls UpdateGUI, and cleared again at the
        /// end of UpdateGUI, so it only affects that one refresh.
        /// </summary>
        bool UpdateCameFromList;

        public override void UpdateGUI()
        {
            if (IsFormSavingAndClosing)
                return;

            // Layout runs before the disposal check, so it still happens while the form is
            // closing.
            LayoutGUI();

            // Stops here if the form is not hosted or is being torn down, because the code below
            // reads selections and sets control state.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
                return;

            // First update the context menu and the associated toolbar buttons.
            if (olvProfileTTs.SelectedObjects.Count > 1)
            {
                // With several templates selected, Edit is turned off because the edit form takes
                // a single template name. The non-short-circuit & means the validity check runs
                // even when the project is locked.
                btnCopyToProject.Enabled = !FormProject.Pass.Locked & FormProject.AreTimingTemplatesValid(this.GetSelectedProfileTTs());
                tsbProfile_Delete.Enabled = !FormProfile.Pass.Locked;
                tsbProfile_Copy.Enabled = !FormProfile.Pass.Locked;
                tsbProfile_Edit.Enabled = false;
            }
            else if (olvProfileTTs.SelectedObjects.Count == 1)
            {
                // With exactly one template selected, copying to the project also depends on that
                // template being valid for the project.
                btnCopyToProject.Enabled = !FormProject.Pass.Locked & FormProject.IsTimingTemplateValid(GetSelectedProfileTT());
                tsbProfile_Delete.Enabled = !FormProfile.Pass.Locked;
                tsbProfile_Copy.Enabled = !FormProfile.Pass.Locked;
                tsbProfile_Edit.Enabled = !FormProfile.Pass.Locked;
            }
            else
            {
                // With nothing selected, every profile-side action is disabled.
                btnCopyToProject.Enabled = false;
                tsbProfile_Delete.Enabled = false;
                tsbProfile_Copy.Enabled = false;
                tsbProfile_Edit.Enabled = false;
            }

            // Set the context menu enabled status to the same as the toolbar
            tsmProfile_Edit.Enabled = tsbProfile_Edit.Enabled;
            tsmProfile_Delete.Enabled = tsbProfile_Delete.Enabled;
            tsmProfile_Copy.Enabled = tsbProfile_Copy.Enabled;

            // Do the same for the project.
            if (olvProjectTTs.SelectedObjects.Count > 1)
            {
                // Copying to the profile depends only on the profile lock, not on validity, which
                // matches btnCopyQStoProfile_Click, where no template is filtered out.
                btnCopyToProfile.Enabled = !FormProfile.Pass.Locked;
                tsbProject_Delete.Enabled = !FormProject.Pass.Locked;
                tsbProject_Copy.Enabled = !FormProject.Pass.Locked;
                tsbProject_Edit.Enabled = false;
            }
            else if (olvProjectTTs.SelectedObjects.Count == 1)
            {
                btnCopyToProfile.Enabled = !FormProfile.Pass.Locked;
                tsbProject_Delete.Enabled = !FormProject.Pass.Locked;
                tsbProject_Copy.Enabled = !FormProject.Pass.Locked;
                tsbProject_Edit.Enabled = !FormProject.Pass.Locked;
            }
            else
            {
                btnCopyToProfile.Enabled = false;
                tsbProject_Delete.Enabled = false;
                tsbProject_Copy.Enabled = false;
                tsbProject_Edit.Enabled = false;
            }

            tsmProject_Edit.Enabled = tsbProject_Edit.Enabled;
            tsmProject_Delete.Enabled = tsbProject_Delete.Enabled;
            tsmProject_Copy.Enabled = tsbProject_Copy.Enabled;

            // Update the toolbar labels.
            SetToolbarHelper.ConfigureProfileProjectLabel(tsLabel_Project, FormProfile, FormProject, Target.Project);
            SetToolbarHelper.ConfigureProfileProjectLabel(tsLabel_Profile, FormProfile, FormProject, Target.Profile);

            // Compare needs exactly one template selected on each side; with 2 and 1 selected it
            // stays disabled.
            this.btnCompareQSs.Enabled = (olvProfileTTs.SelectedObjects.Count == 1) & (olvProjectTTs.SelectedObjects.Count == 1);

            // Reduced mode is applied again on every refresh, so these controls stay hidden even
            // after the enabling logic above has run.
            if (SimpleAddToProjectVersion)
            {
                this.tsbProfile_Edit.Visible = false;
                this.tsbProfile_Delete.Visible = false;
                this.olvProfileTTs.ContextMenu = new ContextMenu();
                this.toolStripSeparator2.Visible = false;
                this.toolStripSeparator3.Visible = false;
                this.tsbProject_Edit.Visible = false;
                this.olvProjectTTs.ContextMenu = new ContextMenu();
                this.btnCompareQSs.Visible = false;
                this.btnCopyToProfile.Visible = false;
            }

            // Force these to be hidden for the time being, as the compare method hasn't been attached yet.
            this.btnCompareQSs.Visible = false;

            // Unless we came from a selection being changed, update both lists. This is only done for performance reasons - sometimes
            // the lists don't need to be updated.
            if (!UpdateCameFromList)
            {
                // Passing true asks ObjectListView to keep the current selection and scroll
                // position while it rebuilds the rows from the bound collections.
                olvProfileTTs.BuildList(true);
                olvProjectTTs.BuildList(true);
            }

            UpdateCameFromList = false;
        }

        /// <summary>
        /// The common path after a change, unless the form is saving and closing.
        /// </summary>
        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing)
                return;

            OnWasEdited();
        }

        public void LayoutGUI()
        {
            // Centers each middle button horizontally. For example, a width of 800 and a button
            // width of 91 give x = 400 - 45 = 355, because the integer division turns 91/2 into
            // 45.
            btnCopyToProject.Location = new Point(this.Width / 2 - btnCopyToProject.Width / 2, btnCopyToProject.Location.Y);
            btnCopyToProfile.Location = new Point(this.Width / 2 - btnCopyToProfile.Width / 2, btnCopyToProfile.Location.Y);
            btnCompareQSs.Location = new Point(this.Width / 2 - btnCompareQSs.Width / 2, btnCompareQSs.Location.Y);

            // Continuing the example, the profile list becomes 355 - 12 = 343 wide and the project
            // list becomes 800 - 446 - 24 = 330 wide.
            olvProfileTTs.Width = btnCopyToProject.Left - 12;
            olvProjectTTs.Width = this.Width - btnCopyToProject.Right - 24;

        }

        /// <summary>
        /// Keys into the shared small image list; the name-column image getters return them.
        /// </summary>
        private string ImageKeyCompatible = "IMAGE_KEY_COMPATIBLE";
        private string ImageKeyIncompatible = "IMAGE_KEY_INCOMPATIBLE";

        public TTmanager(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject, bool _SimpleVersion)
        {
            // Must run first, because everything below uses the controls it creates.
            InitializeComponent();

            this.EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);
            this.TitleStyle = FormTitleStyle.ProfileAndProjectNames;

            SimpleAddToProjectVersion = _SimpleVersion;


            SetToolbarHelper.Set(new List<object> { tsbProfile_Edit, tsbProfile_Delete, tsbProfile_Copy, tsbProject_Edit, tsbProject_Delete, tsbProject_Copy });

            // One image list holds the two status icons plus one icon per company, keyed by
            // IMAGEKEY. The project list reuses it at the line below, so the same keys resolve in
            // both lists.
            this.olvProfileTTs.SmallImageList = new ImageList();
            this.olvProfileTTs.SmallImageList.Images.Add(ImageKeyCompatible, LorsaNor_Icons_v1.StatusGood_16);
            this.olvProfileTTs.SmallImageList.Images.Add(ImageKeyIncompatible, LorsaNor_Icons_v1.StatusBad_16);

            foreach (ICPCompany c in ICPCompanies.CompanyList)
            {
                this.olvProfileTTs.SmallImageList.Images.Add(c.IMAGEKEY, c.Icon16);
            }

            this.olvProjectTTs.SmallImageList = this.olvProfileTTs.SmallImageList;


            // Shows the company icon for the template's source format. Rows that are not
            // TimingTemplate objects get an empty key.
            this.olvCol_Profile_Format.ImageGetter =
                new ImageGetterDelegate(row =>
                {
                    var span = row as TimingTemplate;

                    if (span == null)
                        return "";

                    // Set the field image to the icon of the source format's company
                    return DataFileFormatsHelper.GetCompany(span.SourceFormat).IMAGEKEY;
                });

            this.olvCol_Project_Format.ImageGetter =
                new ImageGetterDelegate(row =>
                {
                    var span = row as TimingTemplate;

                    if (span == null)
                        return "";

                    // Set the field image to the icon of the source format's company
                    return DataFileFormatsHelper.GetCompany(span.SourceFormat).IMAGEKEY;
                });



            // The profile list is also marked against FormProject, so the icon tells whether
            // copying that template into the project would be accepted.
            this.olvCol_Profile_UName.ImageGetter =
                new ImageGetterDelegate(row =>
                {
                    var span = row as TimingTemplate;

                    if (span == null)
                        return "";

                    // Set the field image according to whether or not it is accepted currently
                    if (FormProject.IsTimingTemplateValid(span))
                        return ImageKeyCompatible;
                    else
                        return ImageKeyIncompatible;
                });

            this.olvCol_Project_UName.ImageGetter =
                new ImageGetterDelegate(row =>
                {
                    var span = row as TimingTemplate;

                    if (span == null)
                        return "";

                    // Set the field image according to whether or not it is accepted currently
                    if (FormProject.IsTimingTemplateValid(span))
                        return ImageKeyCompatible;
                    else
                        return ImageKeyIncompatible;
                });

            // Tell the column what data to try and pull from your row object for this column
            this.olvCol_Project_NumAllocated.AspectGetter =
                new AspectGetterDelegate(rowObject =>
                {
                    // Shows how many project items use this template by UniqueName. The count
                    // comes from the WorkingProject constructor argument that the lambda captures.
                    var ttpl = rowObject as TimingTemplate;

                    if (ttpl == null)
                    {
                        return "";
                    }

                    return WorkingProject.GetNumWithTT(ttpl.UniqueName);
                });

        }

        /// <summary>
        /// Keeps the middle buttons centered and the two lists sized to either side of them after
        /// every resize.
        /// </summary>
        private void SRMmanager_Resize(object sender, EventArgs e)
        {
            this.LayoutGUI();
        }

        /// <summary>
        /// toolStripButton1 is the Cancel button.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.CancelForm();
        }

        /// <summary>
        /// toolStripButton3 is the Revert button.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.RevertForm();
        }

        /// <summary>
        /// toolStripButton2 is the Save button.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.SaveForm();
        }

        /// <summary>
        /// Copies the selected profile templates into the project under their existing names. A
        /// clone is made for every template, but only clones whose source passes
        /// IsTimingTemplateValid are added, and the rest are dropped without a message.
        /// </summary>
        private void btnCopyQStoProject_Click(object sender, EventArgs e)
        {

            if (FormProject.Pass.Locked)
                return;

            List<TimingTemplate> SelectedQSes = GetSelectedProfileTTs();
            List<TimingTemplate> ClonedNewSRMs = new List<TimingTemplate>();

            foreach (TimingTemplate timingTemplate in SelectedQSes)
            {
                TimingTemplate clone = timingTemplate.Clone();

                // Don't copy the template if it isn't valid for the project.
                if (FormProject.IsTimingTemplateValid(timingTemplate))
                {
                    FormProject.TimingTemplates.LazyAdd( clone);
                    ClonedNewSRMs.Add(clone);
                }
            }
            OnWasEdited();

            // Moves the selection to the newly added clones in the project list, so the user can
            // see what was actually accepted.
            olvProfileTTs.SelectedObject = null;
            olvProjectTTs.SelectedObjects = ClonedNewSRMs;
        }

        /// <summary>
        /// Copies every selected project template into the profile under its existing name, with no
        /// validity check.
        /// </summary>
        private void btnCopyQStoProfile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked)
                return;

            List<TimingTemplate> SelectedQSes = GetSelectedProjectTTs();
            List<TimingTemplate> ClonedNewSRMs = new List<TimingTemplate>();

            foreach (TimingTemplate QS in SelectedQSes)
            {
                TimingTemplate clone = QS.Clone();

                ClonedNewSRMs.Add(clone);
                FormProfile.TimingTemplates.LazyAdd( clone );
            }
            OnWasEdited();

            this.olvProjectTTs.SelectedObject = null;
            this.olvProfileTTs.SelectedObjects = ClonedNewSRMs;
        }

        private void btnDeleteFromProfile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked)
                return;

            string Plural = "";

            // The template count comes from SelectedIndices and only changes the wording of the
            // confirmation prompt. With nothing selected, the method returns before any dialog
            // appears.
            if (this.olvProfileTTs.SelectedIndices.Count == 0)
                return;
            else if (this.olvProfileTTs.SelectedIndices.Count == 1)
                Plural = "this QS will remove it";
            else if (this.olvProfileTTs.SelectedIndices.Count > 1)
                Plural = "these QSes will remove them";


            DialogResult result = CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Deleting " + Plural + " from the currently active Profile.\n\nAre you sure you want to do this?", "Confirm Deletion",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                // The selection is read again after the modal dialog and passed to RemoveTTs as a
                // list.
                FormProfile.RemoveTTs(GetSelectedProfileTTs());
                OnWasEdited();
            }
        }

        /// <summary>
        /// Deletes project templates, but refuses the whole batch if any of them is assigned to a
        /// data template.
        /// </summary>
        private void tsbDeleteProjectQSes_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked)
                return;

            // Check whether any of the templates are assigned to data templates first.
            List<TimingTemplate> Selected = GetSelectedProjectTTs();
            List<string> Allocated = new List<string>();

            // For example, if "A" and "B" are selected and only "A" is assigned, the warning lists
            // "A" and nothing is deleted, not even "B".
            foreach(TimingTemplate ttpt in Selected)
            {
                if (FormProject.IsTimingTemplateAssigned(ttpt))
                    Allocated.Add(ttpt.UniqueName);
            }

            if (Allocated.Count > 0)
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "It is not possible to delete Timing Templates assigned to Data Templates." + Environment.NewLine + Environment.NewLine +
                    "The following are currently allocated: " + String.Join(", ", Allocated.ToArray()),
                    "Unable to Delete", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string Plural = "";

            // The assignment check above runs before this empty-selection return; with no
            // selection it finds nothing and the method stops here.
            if (this.olvProjectTTs.SelectedIndices.Count == 0)
                return;
            else if (this.olvProjectTTs.SelectedIndices.Count == 1)
                Plural = "this TT will remove it";
            else if (this.olvProjectTTs.SelectedIndices.Count > 1)
                Plural = "these TTs will remove them";


            DialogResult result = CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Deleting " + Plural + " from the currently active Project.\n\nAre you sure you want to do this?", "Confirm Deletion",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                FormProject.RemoveTTs(GetSelectedProjectTTs());
                OnWasEdited();
            }
        }


        /// <summary>
        /// Opens the editor modally on a Clone of the profile and a LightClone of the project,
        /// naming the target side and the selected template. Results come back only through the
        /// NewProjectProfile event handled by ReturnFromSubFormHandler, and the using block
        /// disposes the editor once ShowDialog returns.
        /// </summary>
        private void btnEditQS_Project_Click(object sender, EventArgs e)
        {
            if (olvProjectTTs.SelectedObjects.Count != 1)
                return;

            using (LorsaNor.FileLoading.TTeditform frmsragEdit = new FileLoading.TTeditform(FormProfile.Clone(), FormProject.LightClone(), Target.Project, GetSelectedProjectTTName()))
            {
                frmsragEdit.NewProjectProfile += new FormUpdatedProjectAndProfileEventHandler(ReturnFromSubFormHandler);
                frmsragEdit.ShowDialog(this);
            }
        }

        private void btnEditQS_Profile_Click(object sender, EventArgs e)
        {
            // Does nothing unless exactly one profile template is selected, matching the enabled
            // state that UpdateGUI gives the Edit button.
            if (olvProfileTTs.SelectedObjects.Count != 1)
                return;

            using (LorsaNor.FileLoading.TTeditform frmsragEdit = new FileLoading.TTeditform(FormProfile.Clone(), FormProject.LightClone(), Target.Profile, GetSelectedProfileTTName()))
            {
                frmsragEdit.NewProjectProfile += new FormUpdatedProjectAndProfileEventHandler(ReturnFromSubFormHandler);
                frmsragEdit.ShowDialog(this);
            }
        }

        /// <summary>
        /// Duplicates the selected templates within the profile and appends "_Copy" to each name,
        /// so "T1" becomes "T1_Copy" and copying that again gives "T1_Copy_Copy".
        /// </summary>
        private void tsbProfile_Copy_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked)
                return;

            List<TimingTemplate> SelectedQSes = GetSelectedProfileTTs();
            List<TimingTemplate> ClonedNewSRMs = new List<TimingTemplate>();

            foreach (TimingTemplate QS in SelectedQSes)
            {

                TimingTemplate clone = QS.Clone();
                clone.UniqueName += "_Copy";

                FormProfile.TimingTemplates.LazyAdd(clone);
                ClonedNewSRMs.Add(clone);
            }
            OnWasEdited();

            // Selects the new duplicates; SelectionChanged then runs UpdateGUI again with the new
            // selection.
            this.olvProfileTTs.SelectedObjects = ClonedNewSRMs;
        }

        /// <summary>
        /// The project-side version of the duplicate action, with the same "_Copy" suffix and the
        /// same reselection of the new copies.
        /// </summary>
        private void tsbProject_Copy_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked)
                return;

            List<TimingTemplate> SelectedQSes = GetSelectedProjectTTs();
            List<TimingTemplate> ClonedNewSRMs = new List<TimingTemplate>();

            foreach (TimingTemplate QS in SelectedQSes)
            {
                TimingTemplate clone = QS.Clone();
                clone.UniqueName += "_Copy";

                FormProject.TimingTemplates.LazyAdd( clone);
                ClonedNewSRMs.Add(clone);
            }
            OnWasEdited();

            this.olvProjectTTs.SelectedObjects = ClonedNewSRMs;
        }

        /// <summary>
        /// Returns a new list in selection order. Rows that are not TimingTemplate objects are left
        /// out, and an empty selection gives an empty list.
        /// </summary>
        private List<TimingTemplate> GetSelectedTTs(ObjectListView OLV)
        {
            List<TimingTemplate> TheList = new List<TimingTemplate>();
            foreach (object anObject in OLV.SelectedObjects)
            {
                // Skip any null objects.
                TimingTemplate CurrentObject = anObject as TimingTemplate;
                if (CurrentObject != null)
                    TheList.Add(CurrentObject);
            }

            return TheList;
        }

        /// <summary>
        /// Returns null unless exactly one row is selected, so callers can treat null as "not a
        /// single selection".
        /// </summary>
        private TimingTemplate GetSelectedTT(ObjectListView OLV)
        {
            if (OLV.SelectedIndices.Count == 1)
                return OLV.SelectedObject as TimingTemplate;
            else
                return null;
        }

        /// <summary>
        /// Returns an empty string when there is no single selected template, and that string is
        /// then passed to the edit form.
        /// </summary>
        private string GetSelectedTTName(ObjectListView OLV)
        {
            TimingTemplate span = GetSelectedTT(OLV);

            if (span != null)
                return span.UniqueName;
            else
                return "";
        }

        private TimingTemplate GetSelectedProfileTT()
        {
            return GetSelectedTT(olvProfileTTs);
        }

        private List<TimingTemplate> GetSelectedProfileTTs()
        {
            return GetSelectedTTs(olvProfileTTs);
        }

        private string GetSelectedProfileTTName()
        {
            return GetSelectedTTName(olvProfileTTs);
        }

        private TimingTemplate GetSelectedProjectTT()
        {
            return GetSelectedTT(olvProjectTTs);
        }

        private List<TimingTemplate> GetSelectedProjectTTs()
        {
            return GetSelectedTTs(olvProjectTTs);
        }

        private string GetSelectedProjectTTName()
        {
            return GetSelectedTTName(olvProjectTTs);
        }

        /// <summary>
        /// Marks this refresh as coming from a selection change, so UpdateGUI skips the costly
        /// BuildList calls.
        /// </summary>
        private void TablesSelectionChanged(object sender, EventArgs e)
        {
            UpdateCameFromList = true;
            this.UpdateGUI();
        }

        private void btnCompareSRMs_Click(object sender, EventArgs e)
        {

        }

        private void cmsProfile_Opening(object sender, CancelEventArgs e)
        {

        }

        private void olvProfileQSes_FormatCell(object sender, FormatCellEventArgs e)
        {
        }

        private void olvProjectTTs_FormatRow(object sender, FormatRowEventArgs e)
        {
            // Project rows whose template no project item uses get a dimmed text color; rows in
            // use keep the default color.
            var span = e.Model as TimingTemplate;

            if (span == null)
                return;

            if (FormProject.GetNumWithTT( span.UniqueName) <= 0 )
            {
                e.Item.ForeColor = SystemColors.ControlDark;
            }

        }
    }
}
