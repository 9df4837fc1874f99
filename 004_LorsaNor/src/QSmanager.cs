/*
 * Shows the quantification setups of a profile and of a project in two lists, side by side. The
 * user can create, view or edit, duplicate and delete setups, copy them between the two sides, and
 * select setups by trace-element mass. Every handler changes FormProfile or FormProject and then
 * calls OnWasEdited. OnWasEdited either raises WasEdited or calls UpdateGUI. UpdateGUI sets each
 * button from the selection count and the lock state of each side, then rebuilds both lists. Two
 * flags are shared across calls: IsFormSavingAndClosing makes InitForm, UpdateGUI and
 * UpdateObjects return at once, and UpdateCameFromList skips the list rebuild for one UpdateGUI
 * call.
 */
namespace LorsaNor
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using LorsaNor.Helpers;
    using static LorsaNor.Helpers.GUIEvents;

    using LADRlib.Analysis;
    using LADRlib.Chem;

    using BrightIdeasSoftware;

    #endregion

    public partial class QSmanager : LorsaNorForm
    {
        // Events and methods related to object being edited.
        public event EventHandler WasEdited;

        /// <summary>
        /// When any handler is attached to WasEdited, this method does not call UpdateGUI itself,
        /// so the refresh then depends on that subscriber. With no subscriber, the form refreshes
        /// itself directly.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }

        /// <summary>
        /// Set once from the constructor. When true, UpdateGUI hides most controls on every refresh
        /// and leaves the profile-to-project copy button as the main action.
        /// </summary>
        private bool SimpleAddToProjectVersion = false;

        // Flag if the form is saving and closing.
        private bool IsFormSavingAndClosing = false;

        // If we don't actually need to mess with the lists, set this true so we don't update/reset them
        // every time selected index changes.
        private bool UpdateCameFromList = false;

        /// <summary>
        /// The flag is set before UpdateObjects runs, so UpdateObjects returns at its own guard and
        /// raises nothing. From then on, InitForm, UpdateGUI and UpdateObjects all return
        /// immediately.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
        }

        /// <summary>
        /// Binds each list to the QuantSetups collection of the working profile or project, then
        /// refreshes the buttons and rows.
        /// </summary>
        public override void InitForm()
        {
            if (IsFormSavingAndClosing) return;

            // Set up the datasources for the listboxes.
            olvProjectQSes.SetObjects(FormProject.QuantificationSetups.QuantSetups);
            olvProfileQSes.SetObjects(FormProfile.QuantificationSetups.QuantSetups);

            UpdateGUI();
        }

        /// <summary>
        /// LayoutGUI runs before the disposal check, so positions are recomputed even when the rest
        /// of the refresh is skipped.
        /// </summary>
        public override void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            LayoutGUI();
            // FindForm gives the containing form. If that form is gone or being disposed, the
            // method stops before setting control states or rebuilding lists.
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;

            //
            // Update Profile Side
            //

            // Check for locked, auto backup.
            tsbProfile_New.Enabled = !FormProfile.Pass.Locked;

            // Example: one profile setup selected that is compatible with an unlocked project
            // enables Copy to Project and View. With two selected, copying needs
            // AreQuantSetupsCompatible to accept the whole list, and View is turned off because
            // the viewer opens exactly one setup.
            switch (olvProfileQSes.SelectedObjects.Count)
            {
                case 0:
                    {
                        btnCopyToProject.Enabled = false;
                        tsbProfile_Delete.Enabled = false;
                        tsbProfile_Copy.Enabled = false;
                        tsbProfile_View.Enabled = false;
                        break;

                    }
                default:
                    {
                        if (olvProfileQSes.SelectedObjects.Count == 1)
                        {
                            bool Compatible;
                            // Only the true/false result matters here, so the reason string is
                            // discarded.
                            Compatible = FormProject.IsQuantSetupCompatibleWithProject(GetSelectedProfileQS(), out string _);
                            btnCopyToProject.Enabled = !FormProject.Pass.Locked && Compatible;
                            tsbProfile_Delete.Enabled = !FormProfile.Pass.Locked;
                            tsbProfile_Copy.Enabled = !FormProfile.Pass.Locked;
                            tsbProfile_View.Enabled = true;
                        }
                        else
                        {
                            btnCopyToProject.Enabled = !FormProject.Pass.Locked && FormProject.AreQuantSetupsCompatible(GetSelectedProfileQSes());
                            tsbProfile_Delete.Enabled = !FormProfile.Pass.Locked;
                            tsbProfile_Copy.Enabled = !FormProfile.Pass.Locked;
                            tsbProfile_View.Enabled = false;
                        }
                        break;
                    }

            }
            // The context-menu items copy the toolbar buttons' enabled state, so both paths follow
            // the same lock and selection rules.
            tsmProfile_View.Enabled = tsbProfile_View.Enabled;
            tsmProfile_Delete.Enabled = tsbProfile_Delete.Enabled;
            tsmProfile_Copy.Enabled = tsbProfile_Copy.Enabled;

            //
            // Update Project Side
            //

            // Check for locked, auto backup
            tsbProject_New.Enabled = !FormProject.Pass.Locked;


            // Mirrors the profile side, except that compatibility is checked with
            // FormProfile.IsQuantSetupCompatible. Edit needs exactly one selected setup and an
            // unlocked project.
            switch (olvProjectQSes.SelectedObjects.Count)
            {
                case 0:
                    {
                        btnCopyToProfile.Enabled = false;
                        tsbProject_Delete.Enabled = false;
                        tsbProject_Copy.Enabled = false;
                        tsbProject_Edit.Enabled = false;
                        break;
                    }
                default:
                    {
                        if (olvProjectQSes.SelectedObjects.Count == 1)
                        {
                            btnCopyToProfile.Enabled = !FormProfile.Pass.Locked && FormProfile.IsQuantSetupCompatible(GetSelectedProjectQS());
                            tsbProject_Delete.Enabled = !FormProject.Pass.Locked;
                            tsbProject_Copy.Enabled = !FormProject.Pass.Locked;
                            tsbProject_Edit.Enabled = !FormProject.Pass.Locked;
                        }
                        else
                        {
                            btnCopyToProfile.Enabled = !FormProfile.Pass.Locked && FormProfile.AreQuantSetupsCompatible(GetSelectedProjectQSes());
                            tsbProject_Delete.Enabled = !FormProject.Pass.Locked;
                            tsbProject_Copy.Enabled = !FormProject.Pass.Locked;
                            tsbProject_Edit.Enabled = false;
                        }
                        break;
                    }
            }
            tsmProject_Edit.Enabled = tsbProject_Edit.Enabled;
            tsmProject_Delete.Enabled = tsbProject_Delete.Enabled;
            tsmProject_Copy.Enabled = tsbProject_Copy.Enabled;

            // use the static method for setting toolbar labels
            SetToolbarHelper.ConfigureProfileProjectLabel(tsLabel_Project, FormProfile, FormProject, LADRlib.Misc.Target.Project);
            // Both labels are set from the same helper; the Target value picks which side a label
            // describes.
            SetToolbarHelper.ConfigureProfileProjectLabel(tsLabel_Profile, FormProfile, FormProject, LADRlib.Misc.Target.Profile);

            // Compare QSs button
            if ((olvProfileQSes.SelectedObjects.Count == 1) & (olvProjectQSes.SelectedObjects.Count == 1)) btnCompareQSs.Enabled = true;
            else btnCompareQSs.Enabled = false;

            // ***************************************************
            // Turn off everything but copy to Project if using the
            // simplified version of SRM manager.
            if (SimpleAddToProjectVersion)
            {
                // These statements run on every UpdateGUI call, so each refresh in the simple
                // version creates a new empty ContextMenu for both lists.
                tsbProfile_View.Visible = false;
                tsbProfile_Delete.Visible = false;
                olvProfileQSes.ContextMenu = new ContextMenu();
                toolStripSeparator2.Visible = false;

                tsbProfile_New.Visible = false;

                tsbProject_New.Visible = false;

                toolStripSeparator3.Visible = false;
                tsbProject_Edit.Visible = false;
                olvProjectQSes.ContextMenu = new ContextMenu();
                btnCompareQSs.Visible = false;
                // Copy to Profile is hidden here, while Copy to Project stays visible and keeps
                // the enable rules set above.
                btnCopyToProfile.Visible = false;
            }
            // ***************************************************

            // Compare QSes button not working yet, so let's just hide it
            btnCompareQSs.Visible = false;

            // BuildList(true) rebuilds the rows while keeping selection and scroll state. A
            // refresh caused only by a selection change does not change the rows, so the rebuild
            // is skipped.
            if (!UpdateCameFromList)
            {
                olvProfileQSes.BuildList(true);
                olvProjectQSes.BuildList(true);
            }

            // Reset parameter for next UpdateGUI call.
            UpdateCameFromList = false;
        }

        /// <summary>
        /// When the form is not closing, this only raises the edit notification through
        /// OnWasEdited.
        /// </summary>
        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing) return;

            // Nothing special to do here.
            OnWasEdited();
        }

        #region GUI Controls

        /// <summary>
        /// Centres the four middle buttons on the form width, then sizes the two lists to fill the
        /// gaps. Example: Width 800 and a button width of 91 give x = 400 - 45 = 355 (integer
        /// division). The profile list is then 355 - 12 = 343 wide, and the project list is 800 -
        /// 446 - 24 = 330 wide.
        /// </summary>
        public void LayoutGUI()
        {
            //  Center the buttons and resize the boxes
            btnCopyToProject.Location = new Point(this.Width / 2 - btnCopyToProject.Width / 2, btnCopyToProject.Location.Y);
            btnCopyToProfile.Location = new Point(this.Width / 2 - btnCopyToProfile.Width / 2, btnCopyToProfile.Location.Y);
            btnCompareQSs.Location = new Point(this.Width / 2 - btnCompareQSs.Width / 2, btnCompareQSs.Location.Y);
            btnFind.Location = new Point(this.Width / 2 - btnFind.Width / 2, btnFind.Location.Y);

            // The profile list is docked left and the project list docked right, so only their
            // widths need setting. Both widths are measured from the Copy to Project button.
            olvProfileQSes.Width = btnCopyToProject.Left - 12;
            olvProjectQSes.Width = this.Width - btnCopyToProject.Right - 24;
        }

        #endregion

        #region Local Variables

        // Internal strings for the image keys.

        private string ImageKeyCompatible = "IMAGE_KEY_COMPATIBLE";
        /// <summary>
        /// These key strings are both the names of images in the profile list's SmallImageList and
        /// the values its ImageGetter returns.
        /// </summary>
        private string ImageKeyIncompatible = "IMAGE_KEY_INCOMPATIBLE";

        #endregion

        #region Form Constructor, Load and Unload

        /// <summary>
        /// Constructor.
        /// </summary>
        public QSmanager(LADRlib.Profile WorkingProfile, LADRlib.Project WorkingProject, bool _SimpleVersion)
        {
            // Must run first so that the controls exist before they are registered with the
            // toolbar helper and given image lists and getters.
            InitializeComponent();

            // We'll make copies of these two files, so we can allow escaping from this form
            // and just discarding any datalist/profile changes made within.
            this.EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_Profile);

            // This adds "Profile Name" and "Project Name" to the title bar.
            this.TitleStyle = FormTitleStyle.ProfileAndProjectNames;

            // Read by UpdateGUI to hide controls for the simplified version.
            this.SimpleAddToProjectVersion = _SimpleVersion;

            // List the ToolstripButtons that need on/off updating on the GUI
            LorsaNor.Helpers.SetToolbarHelper.Set(new List<Object>()
            {
                tsbProfile_View,
                tsbProfile_Delete,
                tsbProfile_Copy,
                tsbProfile_New,
                tsbProject_Edit,
                tsbProject_Delete,
                tsbProject_Copy,
                tsbProject_New,
            });
            // Needed to get the image indexing thing to work.
            olvProfileQSes.SmallImageList = new ImageList();
            // The ImageGetter below returns these keys, and ObjectListView resolves them against
            // this image list.
            olvProfileQSes.SmallImageList.Images.Add(this.ImageKeyCompatible, LorsaNor_Icons_v1.StatusGood_16);
            olvProfileQSes.SmallImageList.Images.Add(this.ImageKeyIncompatible, LorsaNor_Icons_v1.StatusBad_16);

            // Allow the Green/Red images in the table.
            this.olvCol_Profile_UName.ImageGetter = delegate (object row)
            {
                // A direct cast, so a row of any other type throws here. A null row returns an
                // empty string instead of either key.
                LADRlib.Analysis.QuantSetup QS = (LADRlib.Analysis.QuantSetup)row;
                if (QS == null) return "";
                if (this.FormProject.IsQuantSetupCompatibleWithProject(QS, out string _))
                    return this.ImageKeyCompatible;
                else
                    return this.ImageKeyIncompatible;
            };
            // Only the name column gets a tooltip, and only for setups the project rejects. The
            // tooltip shows the reason produced by the compatibility check.
            this.olvProfileQSes.CellToolTipGetter = delegate (OLVColumn col, object x)
            {
                if (col != this.olvCol_Profile_UName) return null;
                LADRlib.Analysis.QuantSetup QS = (LADRlib.Analysis.QuantSetup)x;
                if (QS == null) return null;
                if (this.FormProject.IsQuantSetupCompatibleWithProject(QS, out string whyNot))
                    return null;
                else
                    return whyNot;
            };

            // For the image choosing and marking of this column:
            olvProjectQSes.SmallImageList = GUIHelpers.GetValidationImageList();

            // The project list shows validation images by index, not key: the Validate result is
            // cast to int and used as a position in the list from GetValidationImageList, so those
            // enum values must stay in step with that list's image order. The rows are assumed to
            // be QuantSetup; unlike the profile getter there is no null check. Validation here
            // uses the form's working copies, FormProfile and FormProject.
            this.olvCol_Project_UName.ImageGetter = delegate (object rowObject)
            {
                return (int)(rowObject as QuantSetup).Validate(this.FormProfile, this.FormProject, out string _);
            };
            // Every project row's name cell shows the message from Validate, whatever the
            // validation result is.
            this.olvProjectQSes.CellToolTipGetter = delegate (OLVColumn col, object x)
            {
                if (col != this.olvCol_Project_UName) return null;
                (x as QuantSetup).Validate(this.FormProfile, this.FormProject, out string msg);
                return msg;
            };
        }
        #endregion

        #region Form Event Handlers

        private void SRMmanager_Resize(object sender, EventArgs e)
        {
            // Keeps the buttons centred and the lists sized whenever the form is resized.
            LayoutGUI();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Cancel, Revert and Save each hand off to the matching method on the base form.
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
        /// Adds a QS to the profile.
        /// </summary>
        private void tsbAddQS_Profile_Click(object sender, EventArgs e)
        {
            // Returns before any change when the profile is locked, whatever the button's enabled
            // state.
            if (FormProfile.Pass.Locked) return;
        
            // NewQS receives the working project and may return null. The null check below handles
            // that case.
            QuantSetup newThing = FormProfile.NewQS(FormProject);

            // The refresh comes before the selection so that the new setup can be among the
            // rebuilt rows when it is selected.
            OnWasEdited();

            if (newThing != null)
                olvProfileQSes.SelectedObject = newThing;
        }

        /// <summary>
        /// Adds a QS to the project.
        /// </summary>
        private void tsbAddQS_Project_Click(object sender, EventArgs e)
        {
            // Mirrors the profile add: the lock guard, then NewQS given the working profile, then
            // a refresh and selection of the result.
            if (FormProject.Pass.Locked) return;

            QuantSetup newThing = FormProject.NewQS(FormProfile);

            // Reset maps, etc.
            this.OnWasEdited();

            //Set the new thing to the current one selected, if new one is not null.
            if (newThing != null)
                this.olvProjectQSes.SelectedObject = newThing;
        }

        /// <summary>
        /// Copy the Profile QSes to the Project.
        /// </summary>
        private void btnCopyQStoProject_Click(object sender, EventArgs e)
        {
            // Each selected profile setup is checked on its own. Incompatible ones are skipped
            // without a message. Example: of three selected, one rejected, two clones are added
            // and then selected.
            if (FormProject.Pass.Locked) return;
            List<QuantSetup> ommitted = GetSelectedProfileQSes();
            var QSsAdded = new List<QuantSetup>();
            // Transfer copies
            foreach (var s in ommitted)
            {
                // First, check  to see we have a compatible mineral; we also need to have the masses needed???
                if (FormProject.IsQuantSetupCompatibleWithProject(s, out _))
                {
                    // The project receives a clone, not the profile's own instance.
                    var copy = s.Clone();
                    FormProject.AddQSToProject(copy);
                    QSsAdded.Add(copy);
                }
            }

            // Force update.
            if (QSsAdded.Count > 0)
            {
                // The refresh and the selection change happen only when at least one setup was
                // copied.
                this.OnWasEdited();

                // Clears the profile selection, then selects the new copies on the project side.
                // Each change fires TablesSelectionChanged.
                olvProfileQSes.SelectedObject = null;
                olvProjectQSes.SelectedObjects = QSsAdded;
            }
        }
        /// <summary>
        /// Copy the Project QSes to the Profile.
        /// </summary>
        private void btnCopyQStoProfile_Click(object sender, EventArgs e)
        {
            // Mirrors the copy to the project, but checks each setup with
            // FormProfile.IsQuantSetupCompatible and adds it through AddQSToProfile.
            if (FormProfile.Pass.Locked) return;
            List<QuantSetup> selected = GetSelectedProjectQSes();
            var QSsAdded = new List<QuantSetup>();
            // Transfer copies
            foreach (var s in selected)
            {
                // First, check  to see we have a compatible mineral; we also need to have the masses needed???
                if (FormProfile.IsQuantSetupCompatible(s))
                {
                    var copy = s.Clone();
                    FormProfile.AddQSToProfile(copy);
                    QSsAdded.Add(copy);
                }
            }

            // Force update.
            if (QSsAdded.Count > 0)
            {
                this.OnWasEdited();

                olvProjectQSes.SelectedObject = null;
                olvProfileQSes.SelectedObjects = QSsAdded;
            }
        }

        /// <summary>
        /// Delete QSes from the profile.
        /// </summary>
        private void btnDeleteFromProfile_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;

            string msg = "";
            // With nothing selected, no dialog is shown. The count only picks singular or plural
            // wording in the prompt.
            if (this.olvProfileQSes.SelectedIndices.Count <= 0) return;

            if (this.olvProfileQSes.SelectedIndices.Count == 1) msg = "this QS will remove it";
            else if (this.olvProfileQSes.SelectedIndices.Count > 1) msg = "these QSes will remove them";
            // Setups are removed only when the user answers Yes; any other answer leaves the
            // profile unchanged.
            if (DialogResult.Yes == CrossThreadDialogManager.ShowPopUp(this.FindForm(),"Deleting " + msg + " from the currently active Profile.\n\nAre you sure you want to do this?", 
                                                                       "Confirm Deletion", 
                                                                       MessageBoxButtons.YesNo, 
                                                                       MessageBoxIcon.Question))
            {
                // The selection is read again after the dialog closes, and every selected setup is
                // removed in one call.
                FormProfile.RemoveQSes(GetSelectedProfileQSes());
                this.OnWasEdited();
            }
        }

        /// <summary>
        /// Delete QSes from Project.
        /// </summary>
        private void tsbDeleteProjectQSes_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;

            string msg = "";
            // Same count rules as the profile delete: no dialog when nothing is selected, and the
            // count only chooses the wording.
            if (this.olvProjectQSes.SelectedIndices.Count <= 0) return;

            if (this.olvProjectQSes.SelectedIndices.Count == 1) msg = "this QS will remove it";
            else if (this.olvProjectQSes.SelectedIndices.Count > 1) msg = "these QSes will remove them";
            if (DialogResult.Yes == CrossThreadDialogManager.ShowPopUp(this.FindForm(),"Deleting " + msg + " from the currently active Project.\n\nAre you sure you want to do this?", 
                                                                       "Confirm Deletion",                                                                        
                                                                       MessageBoxButtons.YesNo, 
                                                                       MessageBoxIcon.Question))
            {
                // Removes every setup still selected in the project list once the user confirms.
                FormProject.RemoveQSes(GetSelectedProjectQSes());
                this.OnWasEdited();
            }
        }

        /// <summary>
        /// View/Edit a QS in the Project.
        /// </summary>
        private void btnEditQS_Project_Click(object sender, EventArgs e)
        {
            // The editor opens only with exactly one setup selected. Zero or several selected does
            // nothing.
            if (this.olvProjectQSes.SelectedObjects.Count != 1) return;

            // The editor gets a Clone of the profile, a LightClone of the project, and the
            // selected setup itself.
            using (var form = new global::LorsaNor.QuantSetups.QSeditform(
                                            FormProfile.Clone(),
                                            FormProject.LightClone(),
                                            LADRlib.Misc.Target.Project,
                                            this.GetSelectedProjectQS()))
            {
                // Subscribed before the modal dialog opens, so ReturnFromSubFormHandler receives
                // the editor's NewProjectProfile event while the editor is open.
                form.NewProjectProfile += this.ReturnFromSubFormHandler;

                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// View a QS in the Profile.
        /// </summary>
        private void btnViewQS_Profile_Click(object sender, EventArgs e)
        {
            if (this.olvProfileQSes.SelectedObjects.Count != 1) return;

            // Unlike the project editor, the viewer gets the working profile and project directly,
            // with no clones and no event subscription.
            using (var form = new global::LorsaNor.QuantSetups.QSeditform(
                                            FormProfile,
                                            FormProject,
                                            LADRlib.Misc.Target.Profile,
                                            this.GetSelectedProfileQS()))
            {
                // Set before ShowDialog so that the dialog opens in view-only mode.
                form.ViewOnly = true;

                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Duplicates the selected profile setups within the profile itself, with no compatibility
        /// check. Example: "A1" becomes "A1_Copy". With nothing selected, no copies are made, but
        /// the refresh still runs.
        /// </summary>
        private void tsbProfile_Copy_Click(object sender, EventArgs e)
        {
            if (FormProfile.Pass.Locked) return;
            List<QuantSetup> selected = GetSelectedProfileQSes();
            var newList = new List<QuantSetup>();
            foreach (var p in selected)
            {
                var newP = p.Clone();
                newP.UniqueName += "_Copy";
                // Uses LazyAdd on the collection, not AddQSToProfile as the transfer between sides
                // does.
                this.FormProfile.QuantificationSetups.LazyAdd(newP);
                newList.Add(newP);
            }

            this.OnWasEdited();
            this.olvProfileQSes.SelectedObjects = newList;
        }

        /// <summary>
        /// The project-side version of the duplicate: the same "_Copy" suffix, LazyAdd on the
        /// project collection, and a refresh followed by selecting the copies.
        /// </summary>
        private void tsbProject_Copy_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) return;
            var selected = GetSelectedProjectQSes();
            var newList = new List<QuantSetup>();

            foreach (var p in selected)
            {
                var newP = p.Clone();
                newP.UniqueName += "_Copy";
                this.FormProject.QuantificationSetups.LazyAdd(newP);
                newList.Add(newP);
            }

            this.OnWasEdited();
            this.olvProjectQSes.SelectedObjects = newList;
        }

        #endregion

        #region Selected SRM Getters

        /// <summary>
        /// Keeps only the selected objects that are QuantSetup and drops any others. Never returns
        /// null; with no selection, the list is empty.
        /// </summary>
        List<QuantSetup> GetSelectedQSes(ObjectListView OLV)
        {
            var list = new List<QuantSetup>();
            foreach (var item in OLV.SelectedObjects)
            {
                var itemq = item as QuantSetup;
                if (itemq != null) list.Add(itemq);
            }
            // Retrieve the selected SRMs
            return list;
        }
        QuantSetup GetSelectedQS(ObjectListView OLV)
        {
            // Returns null when zero or several rows are selected, so callers get a setup only for
            // a single selection.
            if (OLV.SelectedIndices.Count != 1) return null;
            return OLV.SelectedObject as QuantSetup;
        }

        string GetSelectedQSName(ObjectListView OLV)
        {
            QuantSetup SRM = GetSelectedQS(OLV);
            // Gives the empty string when no single setup is selected.
            if (SRM != null) return SRM.UniqueName;
            return "";
        }


        QuantSetup GetSelectedProfileQS()
        {
            // The side-specific getters below each pass one of the two lists to the shared
            // helpers.
            return GetSelectedQS(this.olvProfileQSes);
        }

        List<QuantSetup> GetSelectedProfileQSes()
        {
            return GetSelectedQSes(this.olvProfileQSes);
        }

        string GetSelectedProfileQSName()
        {
            return GetSelectedQSName(this.olvProfileQSes);
        }

        QuantSetup GetSelectedProjectQS()
        {
            return GetSelectedQS(this.olvProjectQSes);
        }

        List<QuantSetup> GetSelectedProjectQSes()
        {
            return GetSelectedQSes(this.olvProjectQSes);
        }

        string GetSelectedProjectQSName()
        {
            return GetSelectedQSName(this.olvProjectQSes);
        }

        #endregion

        // Let us know to udpate the GUI.
        void TablesSelectionChanged(object sender, EventArgs e)
        {
            // Set before UpdateGUI so that it skips BuildList. UpdateGUI clears the flag at its
            // end, so the next refresh rebuilds again. Both lists' SelectionChanged events come
            // here.
            this.UpdateCameFromList = true;
            UpdateGUI();
        }

        private void btnCompareQSs_Click(object sender, EventArgs e)
        {
            throw new Exception("Not implemented.");
        }

        private void cmsProfile_Opening(object sender, CancelEventArgs e)
        {

        }

        private void olvProfileQSes_FormatRow(object sender, FormatRowEventArgs e)
        {
            // Rows that are not a QuantSetup keep their default formatting.
            var myQS = e.Model as QuantSetup;
            if (myQS == null) return;

            // Setups the project accepts are drawn in bold. Each such row gets a new Font built
            // from its current one.
            if (this.FormProject.IsQuantSetupCompatibleWithProject(myQS, out string _))
            {
                // This one will show up green - has a compatible QS to the project.
                e.Item.Font = new Font(e.Item.Font, FontStyle.Bold);
            }
        }

        private void olvProfileQSes_FormatCell(object sender, FormatCellEventArgs e)
        {
            // Only these four columns get red text, each tied to one of the detailed check
            // results.
            if ((e.Column == this.olvCol_Profile_NumMasses)
                || (e.Column == this.olvCol_Profile_SRMs)
                || (e.Column == this.olvCol_Profile_IS)
                || (e.Column == this.olvCol_Profile_SecSRMs))
            {
                QuantSetup myQS = e.Model as QuantSetup;
                if (myQS == null) return;

                // Check details on profile/QS compatibility.
                this.FormProject.IsQuantSetupCompatibleWithProject(myQS, out bool whyNot1, out bool whyNot2, out bool whyNot3, out bool whyNot4);

                // whyNot1 marks the masses column, whyNot2 the internal-standard column, and
                // whyNot3 or whyNot4 either SRM column.
                if (e.Column == this.olvCol_Profile_NumMasses)
                    if (whyNot1) e.SubItem.ForeColor = Color.Red;
                if (e.Column == this.olvCol_Profile_SRMs
                    || e.Column == this.olvCol_Profile_SecSRMs)
                    if (whyNot3 || whyNot4) e.SubItem.ForeColor = Color.Red;
                if (e.Column == this.olvCol_Profile_IS)
                    if (whyNot2) e.SubItem.ForeColor = Color.Red;
            }
        }

        private void olvProjectQSes_FormatCell(object sender, FormatCellEventArgs e)
        {
            // On the project side only the masses column is checked, using the profile's
            // single-flag compatibility overload.
            if (e.Column == this.olvCol_Project_NumMasses)
            {
                QuantSetup myQS = e.Model as QuantSetup;
                if (myQS == null) return;

                // Check details on profile/QS compatibility.
                this.FormProfile.IsQuantSetupCompatible(myQS, out bool whyNot1);

                if (e.Column == this.olvCol_Project_NumMasses)
                    if (whyNot1) e.SubItem.ForeColor = Color.Red;
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // Poll the masses in the QS manager
            List<Isotope> traceMasses = this.FormProfile.QuantificationSetups.GetAllTraceElementMasses();
            // Joins the trace-element masses from both sides. The Contains check stops a mass
            // shared by both sides from appearing twice.
            foreach (var a in this.FormProject.QuantificationSetups.GetAllTraceElementMasses())
                if (!traceMasses.Contains(a)) traceMasses.Add(a);
            // With no masses on either side, no dialog is shown.
            if (traceMasses.Count <= 0) return;
            using (var msf = new MassSelectionForm(this, traceMasses, 1, -1))
            {
                // The logic button lets the user choose how the selected masses are combined, and
                // that choice comes back as LogicOperator.
                msf.ShowLogicButton();
                msf.ShowDialog();
                // Cancel out if not saving.
                if (!msf.Saved) return;

                // Reset the selected SRMs in both.
                this.olvProfileQSes.SelectedObjects = this.FormProfile.QuantificationSetups.GetAllByTraceElementMass(msf.GetSelectedMasses(), msf.LogicOperator);
                // Both lists are reselected with the same masses and operator, each against its
                // own collection. This replaces any earlier selection on both sides.
                this.olvProjectQSes.SelectedObjects = this.FormProject.QuantificationSetups.GetAllByTraceElementMass(msf.GetSelectedMasses(), msf.LogicOperator);
            }
        }
    }
}
