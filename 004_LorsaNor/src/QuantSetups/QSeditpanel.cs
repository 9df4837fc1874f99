/*
 * Lets the user view and edit the quantification setups of either the profile or the project,
 * chosen by EditingTarget, with a table on the left and an embedded configurator on the right.
 * Table selection is mirrored into WorkingQSs, and UpdateGUI pushes WorkingQSs back into the table
 * and hands a single selected setup to the configurator. Adds, copies, deletes and configurator
 * edits all go through OnWasEdited, which either raises WasEdited or refreshes the panel itself.
 * InitControl must run before UpdateGUI or any handler, because TargetCollection, the validation
 * image getter and the copy menus all read WorkingProfile and WorkingProject. The Tag property
 * holds a pair of counters: edits in Item1 and refreshes in Item2.
 */
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Misc;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorsaNor.Helpers;

namespace LorsaNor.QuantSetups
{
    public partial class QSeditpanel : UserControl
    {
        public Project WorkingProject;
        public Profile WorkingProfile;
        /// <summary>
        /// Decides which collection the table shows and where Add, Copy and Delete write: the
        /// profile's setups or the project's.
        /// </summary>
        public Target EditingTarget;
        /// <summary>
        /// The setups treated as selected. When it holds exactly one, that setup goes to the
        /// configurator and gets its LastEdited stamped on each edit.
        /// </summary>
        public List<QuantSetup> WorkingQSs = new List<QuantSetup>();
        /// <summary>
        /// When true, the Add, Copy and Delete buttons are disabled, every click handler returns at
        /// once, and the flag is passed on to the configurator in UpdateGUI.
        /// </summary>
        public bool ViewOnly = false;
        /// <summary>
        /// When true, UpdateGUI collapses and disables the table panel so only the configurator
        /// shows, and InitControl skips auto-selecting a lone setup.
        /// </summary>
        public bool SingleQS = false;

        /// <summary>
        /// If something subscribes, that subscriber is expected to refresh the panel; with no
        /// subscriber, OnWasEdited calls UpdateGUI itself.
        /// </summary>
        public event EventHandler WasEdited;

        /// <summary>
        /// Resolves the list for the current EditingTarget. Any target other than Profile or
        /// Project throws, and the matching WorkingProfile or WorkingProject must already be set.
        /// </summary>
        public ProjectQuantSetups TargetCollection
        {
            get
            {
                switch (EditingTarget)
                {
                    case Target.Profile:
                        return WorkingProfile.QuantificationSetups;

                    case Target.Project:
                        return WorkingProject.QuantificationSetups;
                }
                throw new Exception("Unsupported EditingTarget: " + EditingTarget.ToString());
            }
        }

        /// <summary>
        /// Set by FormSavingAndClosing and never cleared in this class; from then on UpdateGUI
        /// returns early and UpdateObjects stops raising edits.
        /// </summary>
        private bool IsFormSavingAndClosing = false;

        /// <summary>
        /// Item1 of the Tag pair counts edits, so a Tag of (2,5) becomes (3,5) and a null Tag
        /// starts from (0,0). Only a single working setup gets a UTC LastEdited stamp;
        /// multi-selections are not stamped.
        /// </summary>
        public void OnWasEdited()
        {
            if (this.Tag == null)
            {
                this.Tag = new Tuple<int, int>(0, 0);
            }
            int n = ((Tuple<int, int>)this.Tag).Item1;
            n++;
            this.Tag = new Tuple<int, int>(n, ((Tuple<int, int>)this.Tag).Item2);

            if (WorkingQSs.Count == 1)
            {
                WorkingQSs[0].LastEdited = DateTime.UtcNow;
            }

            // Refreshing is left to the subscriber in this branch, so a subscriber that never
            // calls UpdateGUI leaves the table stale.
            if (WasEdited != null)
            {
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                this.UpdateGUI();
            }
        }

        /// <summary>
        /// The flag is set first so the configurator's and table's closing work cannot trigger a
        /// redraw through UpdateGUI while the form is going away.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
            quantSetupConfigurator1.FormSavingAndClosing();
            olvQuantSetupTable.FinishCellEdit(false);
        }

        /// <summary>
        /// Forwards every configurator edit into OnWasEdited and sets up per-row validation icons
        /// and tooltips on the Name column.
        /// </summary>
        public QSeditpanel()
        {
            InitializeComponent();

            quantSetupConfigurator1.WasEdited += quantSetupConfigurator1_Edited;

            SetToolbarHelper.Set(new List<object> {btnDelete, btnAdd});

            olvQuantSetupTable.SmallImageList = GUIHelpers.GetValidationImageList();

            // The numeric value of the Validate result is used as an index into the validation
            // image list, so its order must match that list's image order.
            olvCol_QS_Name.ImageGetter = rowObject =>
            {
                string errormessage;
                QuantSetup qs = rowObject as QuantSetup;
                // Runs whenever a row is drawn, so WorkingProfile and WorkingProject must already
                // be set by InitControl.
                return (int)qs.Validate(WorkingProfile, WorkingProject, out errormessage);
            };

            // Only the Name column gets a tooltip, and its text is the message produced by the
            // same Validate call that chose the icon.
            olvQuantSetupTable.CellToolTipGetter = (col, x) =>
            {
                if (col != olvCol_QS_Name)
                {
                    return null;
                }
                string toret;
                QuantSetup qs = x as QuantSetup;

                qs.Validate(WorkingProfile, WorkingProject, out toret);

                return toret;
            };
        }

        private void quantSetupConfigurator1_Edited(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        /// <summary>
        /// Stores the context and clears the selection, but does not refresh the view; callers
        /// follow up with UpdateGUI or OnlyDisplayThisQS.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, Target _EditingTarget)
        {
            EditingTarget = _EditingTarget;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            WorkingQSs.Clear();

            // With exactly one setup in the collection, it is preselected so the configurator
            // opens it straight away.
            if (!SingleQS && TargetCollection.QuantSetups.Count == 1)
            {
                WorkingQSs.Add(TargetCollection.QuantSetups[0]);
            }

            quantSetupConfigurator1.InitControl(_WorkingProfile, _WorkingProject, _EditingTarget);
            olvQuantSetupTable.SetObjects(TargetCollection.QuantSetups);

            //unhook copy buttons
            btnCopyToTarget.Click -= Profile_CopyProfileToProject_Click;
            // All four handlers are removed from both items before one is attached, so repeated
            // InitControl calls never stack handlers. Removing a handler that is not attached is a
            // no-op in C#.
            btnCopyToTarget.Click -= Profile_CopyProjectToProfile_Click;
            btnCopyToTarget.Click -= Project_CopyProfileToProject_Click;
            btnCopyToTarget.Click -= Project_CopyProjectToProfile_Click;
            btnCopyFromTarget.Click -= Profile_CopyProfileToProject_Click;
            btnCopyFromTarget.Click -= Profile_CopyProjectToProfile_Click;
            btnCopyFromTarget.Click -= Project_CopyProfileToProject_Click;
            btnCopyFromTarget.Click -= Project_CopyProjectToProfile_Click;

            switch (EditingTarget)
            {
                case Target.Profile:
                    btnCopyFromTarget.Click += Profile_CopyProfileToProject_Click;
                    break;

                case Target.Project:
                    // A project without calibration standards disables the whole control after the
                    // warning; a later call with standards present enables it again.
                    if (WorkingProject.LogBookLedger.GetAllCalibationStandards().Count <= 0)
                    {
                        CrossThreadDialogManager.ShowPopUp(FindForm(), "Please allocate at least one Calibration Standard to the Sample Log before creating or editing Quantification Setups.", "No Calibration Standards", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Enabled = false;
                    }
                    else
                    {
                        Enabled = true;
                    }
                    btnCopyFromTarget.Click += Project_CopyProjectToProfile_Click;
                    break;
            }
        }

        /// <summary>
        /// A null target only leaves single-setup mode and keeps the current WorkingQSs. Otherwise
        /// the selection is replaced by that one setup before the refresh.
        /// </summary>
        public void OnlyDisplayThisQS(QuantSetup TargetQS)
        {
            if (TargetQS == null)
            {
                SingleQS = false;
                UpdateGUI();
                return;
            }
            SingleQS = true;
            WorkingQSs.Clear();
            WorkingQSs.Add(TargetQS);
            UpdateGUI();
        }

        /// <summary>
        /// Item2 of the Tag pair counts refresh calls and is bumped even when the method returns
        /// early. The view is not updated while closing or when the control is not hosted in a live
        /// form.
        /// </summary>
        public void UpdateGUI()
        {
            if (this.Tag == null)
            {
                this.Tag = new Tuple<int, int>(0, 0);
            }
            int n = ((Tuple<int, int>)this.Tag).Item2;
            n++;
            this.Tag = new Tuple<int, int>(((Tuple<int, int>)this.Tag).Item1, n);

            if (IsFormSavingAndClosing)
                return;

            LayoutGUI();

            if (FindForm()==null || FindForm().IsDisposed || FindForm().Disposing)
            {
                return;
            }

            if (SingleQS == true)
            {
                splitContainer1.Panel1.Enabled = false;
                splitContainer1.Panel1Collapsed = true;
            }
            else
            {
                splitContainer1.Panel1.Enabled = true;
                splitContainer1.Panel1Collapsed = false;
            }

            SetToolbarHelper.ConfigureProfileProjectLabel(toolStripLabel1, WorkingProfile, WorkingProject, EditingTarget);

            // On the project side, the hint label is shown as soon as one profile setup passes the
            // project compatibility check; the loop stops at the first match.
            switch (EditingTarget)
            {
                case Target.Profile:
                    tslProfileQSsAreAvailable.Visible = false;
                    break;

                case Target.Project:
                    tslProfileQSsAreAvailable.Visible = false;
                    foreach (QuantSetup qs in WorkingProfile.QuantificationSetups.QuantSetups)
                    {
                        string noneedforthis;
                        if (WorkingProject.IsQuantSetupCompatibleWithProject(qs, out noneedforthis))
                        {
                            tslProfileQSsAreAvailable.Visible = true;
                            break;
                        }
                    }
                    break;
            }
            // The handler is detached while the list is rebuilt and reselected, so setting
            // SelectedObjects here cannot call back into the selection handler and UpdateGUI
            // again.
            olvQuantSetupTable.SelectionChanged -= olvQuantSetupTable_SelectionChanged;
            olvQuantSetupTable.BuildList(true);
            olvQuantSetupTable.SelectedObjects = WorkingQSs;
            olvQuantSetupTable.SelectionChanged += olvQuantSetupTable_SelectionChanged;

            quantSetupConfigurator1.ViewOnly = ViewOnly;

            // Zero or several selected setups both clear the configurator; only a single selection
            // is editable there.
            if (WorkingQSs.Count == 1)
            {
                quantSetupConfigurator1.SetWorkingQS(WorkingQSs[0]);
            }
            else
            {
                quantSetupConfigurator1.SetWorkingQS(null);
            }

            if (ViewOnly)
            {
                btnAdd.Enabled = false;
                tsbCopy.Enabled = false;
                btnDelete.Enabled = false;
            }
            else
            {
                // Add is always available when editing is allowed, while Copy and Delete need a
                // table selection, which was just synced from WorkingQSs.
                if (GetCurrentlySelectedQSs().Count > 0)
                {
                    btnAdd.Enabled = true;
                    tsbCopy.Enabled = true;
                    btnDelete.Enabled = true;
                }
                else
                {
                    btnAdd.Enabled = true;
                    tsbCopy.Enabled = false;
                    btnDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Raises an edit notification only while the form is not closing.
        /// </summary>
        private void UpdateObjects()
        {
            if (!IsFormSavingAndClosing)
            {
                OnWasEdited();
            }
        }

        public void LayoutGUI()
        {
        }

        #region Button_Handlers

        /// <summary>
        /// The new setup is created by the owning profile or project, with the other one passed as
        /// context. It becomes the only selection, so the refresh in OnWasEdited opens it in the
        /// configurator.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (ViewOnly) { return; }
            QuantSetup newQS = null;
            switch (EditingTarget)
            {
                case Target.Profile:
                    newQS = WorkingProfile.NewQS(WorkingProject);
                    break;

                case Target.Project:
                    newQS = WorkingProject.NewQS(WorkingProfile);
                    break;
            }
            WorkingQSs.Clear();
            WorkingQSs.Add(newQS);
            OnWasEdited();
        }

        /// <summary>
        /// Each selected setup is cloned, renamed with a suffix and added to the current
        /// collection. For example, "Zircon" yields "Zircon_Copy", and copying that again yields
        /// "Zircon_Copy_Copy". The clones replace the selection.
        /// </summary>
        private void tsbCopy_Click(object sender, EventArgs e)
        {
            if (ViewOnly) { return; }
            var selection = GetCurrentlySelectedQSs();
            var replacement = new List<QuantSetup>();
            foreach(var QS in selection)
            {
                var clone = QS.Clone();
                clone.UniqueName += "_Copy";
                TargetCollection.LazyAdd(clone);
                replacement.Add(clone);
            }
            WorkingQSs = replacement;
            OnWasEdited();
        }

        /// <summary>
        /// The confirmation wording follows the selection count, for example "Deleting this
        /// Quantification Setup will remove it from the Profile." An empty selection returns with
        /// no prompt.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (ViewOnly)
            {
                return;
            }

            string confirmMsg = "";

            if (olvQuantSetupTable.SelectedIndices.Count <= 0)
            {
                return;
            }
            else if (olvQuantSetupTable.SelectedIndices.Count == 1)
            {
                confirmMsg = "this Quantification Setup will remove it";
            }
            else if (olvQuantSetupTable.SelectedIndices.Count > 1)
            {
                confirmMsg = "these Quantification Setups will remove them";
            }

            if (CrossThreadDialogManager.ShowPopUp(FindForm(), "Deleting " + confirmMsg + " from the " + EditingTarget.ToString() + ".\n\nAre you sure you want to do this?", "Confirm Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                switch (EditingTarget)
                {
                    case Target.Profile:
                        WorkingProfile.RemoveQSes(GetCurrentlySelectedQSs());
                        break;

                    case Target.Project:
                        WorkingProject.RemoveQSes(GetCurrentlySelectedQSs());
                        break;
                }
                // The deleted setups must not stay selected, so the selection is emptied before
                // the refresh.
                WorkingQSs.Clear();
                OnWasEdited();
            }
        }

        #endregion Button_Handlers

        #region Copy_To_And_From

        /// <summary>
        /// Copies the selected project setups into the profile, skipping any the profile rejects
        /// without telling the user. It is blocked when the profile's Pass is locked.
        /// </summary>
        private void Project_CopyProjectToProfile_Click(object sender, EventArgs e)
        {
            if (ViewOnly) { return; }
            if (EditingTarget != Target.Project) { return; }
            if (WorkingProfile.Pass.Locked) { return; }

            var QSes = GetCurrentlySelectedQSs();
            if (QSes.Count <= 0) { return; }

            // The success popup appears only when at least one clone was added, and it lists just
            // those names.
            List<string> names = new List<string>();             //Track names only for QSes that are added successfully (will be more than 0 if we add at least one)

            foreach (var QS in QSes)
            {
                //create a deep copy of the chosen QS
                QuantSetup cloneQS = QS.Clone();

                //stop if is incompatible
                if (!WorkingProfile.IsQuantSetupCompatible(QS))
                {
                    continue;
                }

                WorkingProfile.AddQSToProfile(cloneQS);
                names.Add(cloneQS.UniqueName);
            }

            if (names.Count > 0)
            {
                OnWasEdited();
                CrossThreadDialogManager.ShowPopUp(FindForm(), "The following QSes were copied from the Project to the Profile: " + String.Join(",", names.ToArray()), "Copy Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Copies the selected profile setups into the project, skipping any setup the project
        /// reports as incompatible. It is blocked when the project's Pass is locked.
        /// </summary>
        private void Profile_CopyProfileToProject_Click(object sender, EventArgs e)
        {
            if (ViewOnly) { return; }
            if (EditingTarget != Target.Profile) { return; }
            if (WorkingProject.Pass.Locked) { return; }

            var QSes = GetCurrentlySelectedQSs();
            if (QSes.Count <= 0) { return; }

            List<string> names = new List<string>();         //Track names only for QSes that are added successfully (will be more than 0 if we add at least one)

            foreach (var QS in QSes)
            {
                //create a deep copy of the chosen QS
                QuantSetup cloneQS = QS.Clone();

                //stop if is incompatible
                string im;
                // The compatibility check runs on the original setup; the clone made just above is
                // what gets added.
                if (!WorkingProject.IsQuantSetupCompatibleWithProject(QS, out im))
                {
                    continue;
                }

                WorkingProject.AddQSToProject(cloneQS);
                names.Add(cloneQS.UniqueName);
            }

            if (names.Count > 0)
            {
                OnWasEdited();
                CrossThreadDialogManager.ShowPopUp(FindForm(), "The following QSes were copied from the Profile to the Project: " + String.Join(",", names.ToArray()), "Copy Successful", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Handles one entry of the dynamic "Copy to Project" submenu, which lists compatible
        /// profile setups by name.
        /// </summary>
        private void Project_CopyProfileToProject_Click(object sender, EventArgs e)
        {
            if (ViewOnly) { return; }
            if (EditingTarget != Target.Project) { return; } //sanity check, shouldn't happen
            if (WorkingProject.Pass.Locked) { return; } //sanity check, shouldn't happen

            // The menu item's text is the setup's UniqueName, as built in the context-menu opening
            // handler, so lookup by name depends on that text being left unchanged.
            string QSName = ((ToolStripMenuItem)sender).Text;

            QuantSetup qsProfileToCopy = WorkingProfile.QuantificationSetups.GetByName(QSName);
            if (qsProfileToCopy == null) { return; } //sanity check, shouldn't happen

            //create a deep copy of the chosen QS
            QuantSetup cloneQS = qsProfileToCopy.Clone();

            //stop if is incompatible
            string im;
            if (!WorkingProject.IsQuantSetupCompatibleWithProject(cloneQS, out im))
            { return; } //sanity check, shouldn't happen

            //all good?  Add it.
            WorkingProject.AddQSToProject(cloneQS);
            OnWasEdited();
        }

        /// <summary>
        /// Handles one entry of the dynamic "Copy to Profile" submenu, mirroring the project-side
        /// handler with the roles of profile and project swapped.
        /// </summary>
        private void Profile_CopyProjectToProfile_Click(object sender, EventArgs e)
        {
            if (ViewOnly) { return; }
            if (EditingTarget != Target.Profile) { return; } //Sanity check, should not happen
            if (WorkingProfile.Pass.Locked) { return; } //sanity check, shouldn't happen

            string QSName = ((ToolStripMenuItem)sender).Text;

            QuantSetup qsProjectToCopy = WorkingProject.QuantificationSetups.GetByName(QSName);
            if (qsProjectToCopy == null) { return; } //sanity check, shouldn't happen

            //create a deep copy of the chosen QS
            QuantSetup cloneQS = qsProjectToCopy.Clone();

            //stop if is incompatible
            if (!WorkingProfile.IsQuantSetupCompatible(cloneQS))
            { return; } //sanity check, shouldn't happen

            //all good?  Add it.
            WorkingProfile.AddQSToProfile(cloneQS);
            OnWasEdited();
        }

        #endregion Copy_To_And_From

        /// <summary>
        /// Rebuilds both copy entries each time the menu opens. The selected-items entry is enabled
        /// only when every selected setup is compatible with the other side. The other entry gets a
        /// submenu of the other side's setups that this side accepts, or one disabled placeholder
        /// item.
        /// </summary>
        private void cmsQSes_ContextDropDown_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            btnCopyFromTarget.Enabled = true;
            btnCopyToTarget.Enabled = true;

            btnCopyFromTarget.DropDownItems.Clear();
            btnCopyToTarget.DropDownItems.Clear();

            // Only the two selected-items handlers are ever attached to this entry, so removing
            // both and adding one leaves exactly one attached.
            btnCopyFromTarget.Click -= Project_CopyProjectToProfile_Click;
            btnCopyFromTarget.Click -= Profile_CopyProfileToProject_Click;

            switch (EditingTarget)
            {
                case Target.Profile:
                    btnCopyFromTarget.Text = "Copy to Project (Selected Items)";
                    btnCopyFromTarget.Image = LorsaNor_Icons_v1.CopyFromProfile_32;
                    List<QuantSetup> profileQSes = GetCurrentlySelectedQSs();
                    btnCopyFromTarget.Enabled = profileQSes.Count > 0 && WorkingProject.AreQuantSetupsCompatible(profileQSes);
                    btnCopyFromTarget.Click += Profile_CopyProfileToProject_Click;

                    btnCopyToTarget.Text = "Copy to Profile";
                    btnCopyToTarget.Image = LorsaNor_Icons_v1.CopyToProfile_32;
                    bool atLeastOneProjectQSIsCompatible = false;
                    // Sorts the project's own list in place to order the submenu, which also
                    // changes that collection's stored order.
                    WorkingProject.QuantificationSetups.QuantSetups.Sort();
                    foreach (QuantSetup qs in WorkingProject.QuantificationSetups.QuantSetups)
                    {
                        if (WorkingProfile.IsQuantSetupCompatible(qs))
                        {
                            atLeastOneProjectQSIsCompatible = true;
                            ToolStripMenuItem tsmi = new ToolStripMenuItem(qs.UniqueName);
                            tsmi.Click += Profile_CopyProjectToProfile_Click;
                            btnCopyToTarget.DropDownItems.Add(tsmi);
                        }
                    }
                    if (!atLeastOneProjectQSIsCompatible)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem("No Compatible Quant Setups");
                        tsmi.Enabled = false;
                        btnCopyToTarget.DropDownItems.Add(tsmi);
                    }
                    break;

                case Target.Project:
                    btnCopyFromTarget.Text = "Copy to Profile (Selected Items)";
                    btnCopyFromTarget.Image = LorsaNor_Icons_v1.CopyToProfile_32;
                    List<QuantSetup> projectQSes = GetCurrentlySelectedQSs();
                    btnCopyFromTarget.Enabled = projectQSes.Count > 0 && WorkingProfile.AreQuantSetupsCompatible(projectQSes);
                    btnCopyFromTarget.Click += Project_CopyProjectToProfile_Click;

                    btnCopyToTarget.Text = "Copy to Project";
                    btnCopyToTarget.Image = LorsaNor_Icons_v1.CopyFromProfile_32;
                    bool atLeastOneProfileQSIsCompatible = false;
                    // Sorts the profile's own list in place, with the same side effect on its
                    // stored order.
                    WorkingProfile.QuantificationSetups.QuantSetups.Sort();
                    foreach (QuantSetup qs in WorkingProfile.QuantificationSetups.QuantSetups)
                    {
                        string notused;
                        if (WorkingProject.IsQuantSetupCompatibleWithProject(qs,out notused))
                        {
                            atLeastOneProfileQSIsCompatible = true;
                            ToolStripMenuItem tsmi = new ToolStripMenuItem(qs.UniqueName);
                            tsmi.Click += Project_CopyProfileToProject_Click;
                            btnCopyToTarget.DropDownItems.Add(tsmi);
                        }
                    }
                    if (!atLeastOneProfileQSIsCompatible)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem("No Compatible Quant Setups");
                        tsmi.Enabled = false;
                        btnCopyToTarget.DropDownItems.Add(tsmi);
                    }
                    break;
            }
        }

        #region TableListEdits

        /// <summary>
        /// Compares the table selection with WorkingQSs ignoring order, by sorting both lists in
        /// place. Only a real difference replaces WorkingQSs and refreshes, so a selection of [B,
        /// A] against [A, B] causes no redraw.
        /// </summary>
        private void olvQuantSetupTable_SelectionChanged(object sender, EventArgs e)
        {
            List<QuantSetup> temp = GetCurrentlySelectedQSs();
            bool listsAreDifferent = false;
            if (temp.Count != WorkingQSs.Count)
            {
                listsAreDifferent = true;
            }
            else
            {
                temp.Sort();
                WorkingQSs.Sort();
                for (int i = 0; i < temp.Count; i++)
                {
                    if (temp[i] != WorkingQSs[i])
                    {
                        listsAreDifferent = true;
                        break;
                    }
                }
            }
            if (listsAreDifferent)
            {
                WorkingQSs = temp;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Builds a new list on every call, keeping only QuantSetup objects from the table
        /// selection; the list is empty when nothing is selected.
        /// </summary>
        public List<QuantSetup> GetCurrentlySelectedQSs()
        {
            List<QuantSetup> toret = new List<QuantSetup>();
            foreach (var Obj in olvQuantSetupTable.SelectedObjects)
            {
                if (Obj is QuantSetup)
                {
                    toret.Add(Obj as QuantSetup);
                }
            }
            return toret;
        }

        #endregion TableListEdits
    }
}
