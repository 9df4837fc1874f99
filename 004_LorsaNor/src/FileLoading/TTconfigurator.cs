/*
 * A WinForms user control that edits one timing template: its name, notes and file sweep time,
 * plus the dwell and jump time of each mass in a grid. Callers first call InitControl to choose
 * the profile, project and editing target, then SetWorkingTT to select a template, which runs
 * UpdateGUI to fill the controls and set what can be edited. Edits come back through the Validated
 * handlers into UpdateObjects, which writes the notes and renames the template through the target
 * collection. OnWasEdited then stamps LastEdited and either raises WasEdited or redraws.
 * FormSavingAndClosing sets a flag that stops further redraws and edit events while the final
 * values are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using System.Drawing;
using LADRlib.DataIO;
using LADRlib.Misc;
using BrightIdeasSoftware;
using System.IO;
using LorsaNor.Helpers;
using System.Xml.XPath;
using static LADRlib.LADRlibSystem;
using OfficeOpenXml;


namespace LorsaNor.FileLoading
{
    public partial class TTconfigurator : UserControl
    {
        //locked cell color
        private Color LockedCellNormal = Color.Pink;
        /// <summary>
        /// Used instead of LockedCellNormal on rows with an odd display index, so locked cells keep
        /// the alternating stripe pattern.
        /// </summary>
        private Color LockedCellHighlight = Color.LightPink;

        //a method to:
            //1. Work on the appropriate TT collection at WorkingProfile or WorkingProject
            //2. Update WasEdited which will call UpdateGUI if there is no WasEdited event.
        #region

        //Key working variables
        public TimingTemplate WorkingTT = null; //the entry that will be changed by this.
        public Project WorkingProject = null;
        /// <summary>
        /// Read for the settling-time option by the proportional jump calculation and by both
        /// imports, whatever EditingTarget is, so it must be set even when editing at Project
        /// level.
        /// </summary>
        public Profile WorkingProfile = null;

        //Determines whether the control is configuring something at the WorkingProject level, or the WorkingProfile level.
        public Target EditingTarget;

        //set to true to make the control read-only
        public bool ViewOnly = false;

        /// <summary>
        /// Picks the collection from EditingTarget and dereferences the matching object without a
        /// null check, so that object must be set. Any other target value throws. Only
        /// tbName_Validating uses it, to check that a name is unique.
        /// </summary>
        private ProjectTimingTemplates TargetCollection
        {
            get
            {
                switch (EditingTarget)
                {
                    case Target.Profile:
                        return WorkingProfile.TimingTemplates;
                    case Target.Project:
                        return WorkingProject.TimingTemplates;
                    default:
                        throw new Exception("Unsupported EditingTarget: " + EditingTarget.ToString());
                }
            }
        }

        //occurs when a change is made to the working TT item
        public event EventHandler WasEdited;
        /// <summary>
        /// If anything subscribes to WasEdited, that subscriber must refresh the control; otherwise
        /// UpdateGUI runs here. The LastEdited stamp is in UTC and is skipped when no template is
        /// selected.
        /// </summary>
        public void OnWasEdited()
        {
            if (WorkingTT != null)
                WorkingTT.LastEdited = DateTime.UtcNow; //mark the function as changed
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                UpdateGUI();
        }

        //when true, prevents repeated updates during a form save and close action
        private bool IsFormSavingAndClosing = false;

        public TTconfigurator()
        {
            InitializeComponent();
        }

        //this will set the working profile and project and also the target that will be edited.
        //this will only prepare the control for input; UpdateGUI must take place to show the selected item.
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, Target _EditingTarget)
        {
            // Once saving has begun, later InitControl calls are ignored, so the template being
            // saved cannot be swapped out.
            if (IsFormSavingAndClosing) return;

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            EditingTarget = _EditingTarget;

            // Clearing the selection means the next UpdateGUI hides the control until SetWorkingTT
            // supplies a template.
            WorkingTT = null;
        }

        //a method to update the screen when workingpathway is set to null, or when an external edit may have occured.
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return; //do nothing if the form is being saved!

            // Layout runs before the form checks below, so the sizes are correct even when the
            // control ends up hidden.
            LayoutGUI();

            //Cross thread issue encountered sometimes
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing)
            {
                return;
            }

            // With no template selected, the whole control is hidden rather than showing stale
            // values.
            if (WorkingTT == null) //non-selection
            {
                this.Visible = false;
                return;
            }

            this.Visible = true;

            WorkingTT.ContainsUnseenEstimatedValues = false; //reset this here.

            // ViewOnly only toggles the text boxes, the two editable columns and the compute
            // buttons. Per-cell locking by value type is still applied separately in
            // CellEditStarting.
            if (ViewOnly)
            {
                tbName.ReadOnly = true;
                tbNotes.ReadOnly = true;

                olvCol_DwellTime.IsEditable = false;
                olvCol_JumpTime.IsEditable = false;

                btnComputeJumpTimesSimple.Enabled = false;
                btnUpdateTotals.Enabled = false;
                btnComputeDwellTimes.Enabled = false;
                btnComputeJumpTimesProportional.Enabled = false;
            }
            else
            {
                tbName.ReadOnly = false;
                tbNotes.ReadOnly = false;

                olvCol_DwellTime.IsEditable = true;
                olvCol_JumpTime.IsEditable = true;

                btnComputeJumpTimesSimple.Enabled = true;
                btnUpdateTotals.Enabled = true;
                btnComputeDwellTimes.Enabled = true;
                btnComputeJumpTimesProportional.Enabled = true;
            }

            //report & edit info section
            olvTimingTemplateEntryTable.SetObjects(WorkingTT.TimingInfo);
            tbName.Text = WorkingTT.UniqueName;
            tbNotes.Text = WorkingTT.Notes;
            // tbFormat is read-only in the designer, so this is display only.
            tbFormat.Text = WorkingTT.SourceFormat.ToString();

            //show/hide the appropriate menu items for import depending on the file types available.
            agilentMasshunterAcqMethodxmlFileToolStripMenuItem.Enabled = WorkingTT.SourceFormat == DataFileFormats.Agilent_MassHunter_v1;
            // The FIN import item is enabled for both the Element FIN and the Attom TRA source
            // formats. Each import item is disabled, not hidden, for other formats.
            elementFINFileToolStripMenuItem.Enabled = WorkingTT.SourceFormat == DataFileFormats.ThermoFisher_ElementFIN2_v1 || WorkingTT.SourceFormat == DataFileFormats.NuInstruments_AttomTRA_v1;

            //update the time areas
            nudFileSweepTime.Value = (decimal)WorkingTT.SweepTime;
            // Setting Value above throws if SweepTime is below the spin box Minimum (default 0) or
            // above its Maximum. A Loaded sweep time is read-only, pink and italic. Guidance stays
            // editable but uses the same pink as locked cells, and any other type is plain white.
            switch (WorkingTT.SweepTimeType)
            {
                case TimingTemplateValueType.Loaded:
                    nudFileSweepTime.ReadOnly = true;
                    nudFileSweepTime.BackColor = LockedCellNormal;
                    nudFileSweepTime.Font = new Font(nudFileSweepTime.Font, FontStyle.Italic);
                    break;
                case TimingTemplateValueType.Guidance:
                    nudFileSweepTime.ReadOnly = false;
                    nudFileSweepTime.BackColor = LockedCellNormal;
                    nudFileSweepTime.Font = new Font(nudFileSweepTime.Font, FontStyle.Regular);
                    break;
                default:
                    nudFileSweepTime.ReadOnly = false;
                    nudFileSweepTime.BackColor = Color.White;
                    nudFileSweepTime.Font = new Font(nudFileSweepTime.Font, FontStyle.Regular);
                    break;
            }

            // The sums use six decimal places, the same format as the grid columns.
            lblCalcSweepTime.Text = WorkingTT.SummedSweepTime().ToString("0.000000");
            lblSumDwellTimes.Text = WorkingTT.SummedDwellTime().ToString("0.000000");
            lblSumJumpTimes.Text = WorkingTT.SummedJumpTime().ToString("0.000000");

            //update summed values position
            lblCalcSweepTime.Location = new Point(nudFileSweepTime.Right - lblCalcSweepTime.Width, lblCalcSweepTime.Location.Y);
            // Like the sweep label above, each AutoSize label is moved so its right edge meets the
            // spin box's right edge. For example, a 50 px wide label with nudFileSweepTime.Right
            // at 310 goes to x = 260, which right-justifies the numbers.
            lblSumDwellTimes.Location = new Point(nudFileSweepTime.Right - lblSumDwellTimes.Width, lblSumDwellTimes.Location.Y);
            lblSumJumpTimes.Location = new Point(nudFileSweepTime.Right - lblSumJumpTimes.Width, lblSumJumpTimes.Location.Y);

            // A compute button is hidden only when values of that kind exist and their type is
            // Guidance. For example, dwell times present as Guidance with jump times absent hides
            // Compute Dwell Times but leaves both jump buttons and Update Totals visible.
            bool CanUpdateDwellTime = true;
            bool CanUpdateJumpTime = true;

            if (WorkingTT.AnyDwellTimesPresent && WorkingTT.DwellTimeType == TimingTemplateValueType.Guidance)
                CanUpdateDwellTime = false;

            if (WorkingTT.AnyJumpTimesPresent && WorkingTT.JumpTimeType == TimingTemplateValueType.Guidance)
                CanUpdateJumpTime = false;

            btnUpdateTotals.Visible = CanUpdateDwellTime || CanUpdateJumpTime;
            btnComputeDwellTimes.Visible = CanUpdateDwellTime;
            btnComputeJumpTimesSimple.Visible = CanUpdateJumpTime;
            btnComputeJumpTimesProportional.Visible = CanUpdateJumpTime;
        }

        /// <summary>
        /// Pushes text box values into WorkingTT. The name is applied by renaming inside the owning
        /// collection, not by setting a field. For any EditingTarget other than Profile or Project,
        /// the rename is silently skipped. tbName_Validating has already rejected names that
        /// CheckName refuses.
        /// </summary>
        private void UpdateObjects()
        {
            if (WorkingTT == null)
            {
                this.Visible = false;
                return;
            }

            WorkingTT.Notes = tbNotes.Text;
            // Runs before the rename, which uses WorkingTT.UniqueName as the key for the old name.
            WorkingTT.TrimAllNames();
            switch (EditingTarget)
            {
                case Target.Profile:
                    WorkingProfile.TimingTemplates.UpdateName(WorkingTT.UniqueName, tbName.Text);
                    break;
                case Target.Project:
                    WorkingProject.RenameTT(WorkingTT.UniqueName, tbName.Text);
                    break;
            }

            // During save, the values are still written but no edit event or redraw is raised.
            if (!IsFormSavingAndClosing)
                OnWasEdited();
        }

        /// <summary>
        /// The group boxes have a fixed 325 px width, and the grid, docked right, takes the rest
        /// minus 32 px. Sweep Time stretches to 12 px above the bottom. For example, at the
        /// designer size of 945 by 573, the grid is 588 wide. General sits at y 54 (toolstrip
        /// bottom 42 + 12) and ends at 203, so Sweep Time starts at 215 and is 346 high.
        /// </summary>
        public void LayoutGUI()
        {
            int gbw = 325;

            olvTimingTemplateEntryTable.Width = this.Width - gbw - 32;//31px border on right side

            gbGeneral.Location = new Point(toolStrip1.Location.X, toolStrip1.Bottom + 12);
            gbGeneral.Size = new Size(gbw, gbGeneral.Height);

            gbSweepTime.Location = new Point(gbGeneral.Location.X, gbGeneral.Bottom + 12);
            gbSweepTime.Size = new Size(gbw, this.Height - gbSweepTime.Top - 12);
        }

        #endregion

        #region menu functions
        /// <summary>
        /// The flag is never reset in this class. After this call, InitControl and UpdateGUI do
        /// nothing, so call it only as the form is closing.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true; //prevents calls to WasEdited & UpdateGUI

            UpdateObjects();
        }
        #endregion

        #region Subroutines 

        //sets the working object here to the defined object
        public void SetWorkingTT(TimingTemplate aTT)
        {
            // UpdateGUI runs even when the same template is passed again, so this also serves as a
            // refresh.
            if(aTT != WorkingTT)
                WorkingTT = aTT;

            UpdateGUI();
        }

        #endregion
        #region event handling

        /// <summary>
        /// Shared by the name, notes, format and sweep time controls. For tbName, it runs only if
        /// tbName_Validating did not cancel.
        /// </summary>
        private void TTEditValidated_Validated(object sender, EventArgs e)
        {
            UpdateObjects();
        }

        private void TTconfigurator_Resize(object sender, EventArgs e)
        {
            LayoutGUI();
        }

        /// <summary>
        /// Any checkbox toggle in the grid counts as an edit.
        /// </summary>
        private void olvTimingTemplateEdit_SubItemChecking(object sender, SubItemCheckingEventArgs e)
        {
            OnWasEdited();
        }

        /// <summary>
        /// The Update Summed Totals button only redraws, which recomputes the three sums from the
        /// current entries.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Compute Dwell Times. When the template reports failure, an error popup is shown and no
        /// edit event is raised, so nothing is marked changed.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (!WorkingTT.ComputeDwellTime())
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unable to compute dwell time due to insufficient information.", "Invalid Timing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            OnWasEdited();
        }

        /// <summary>
        /// Compute Jump Times (Simple), with the same failure handling as the dwell time button.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!WorkingTT.ComputeJumpTime_Simple())
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unable to compute jump time due to insufficient information.", "Invalid Timing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            OnWasEdited();
        }

        /// <summary>
        /// Compute Jump Times (Proportional). This variant takes the settling time from the profile
        /// options, so WorkingProfile must be set even for Project targets.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            double settleTime = WorkingProfile.Options.GetOption("Profile.FileLoading.MassSpecSettlingTime").DoubleValue;
            if (!WorkingTT.ComputeJumpTime_Proportional(settleTime))
            {
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), "Unable to compute jump time due to insufficient information.", "Invalid Timing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            OnWasEdited();
        }

        #endregion

        private void olvTimingTemplateEdit_FormatRow(object sender, FormatRowEventArgs e)
        {

        }

        /// <summary>
        /// Colors the dwell and jump cells by their value type. Loaded cells are pink and italic,
        /// Guidance cells are pink with regular text, and other cells take the table's normal or
        /// alternate back color. The Mass column is left unformatted.
        /// </summary>
        private void olvTimingTemplateEdit_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.Column == olvCol_DwellTime || e.Column == olvCol_JumpTime)
            {
                TimingTemplateEntry entry = e.Model as TimingTemplateEntry;
                if (entry == null)
                    return;

                bool rowIsHighlighted = true; //In older versions of the ObjectListView, 'e.ItemIndex' was used to determine which rows were being highlighted.  Later versions disabled, so must determine manually via 'DisplayIndex'
                // Even display indexes (0, 2, 4…) use the normal shade and odd ones use the
                // highlight shade. For example, the fourth visible row, DisplayIndex 3, gets
                // LockedCellHighlight if locked.
                if(e.DisplayIndex % 2 == 0)
                    rowIsHighlighted = false;

                if (e.Column == olvCol_DwellTime)
                {
                    switch (entry.DwellTimeType)
                    {
                        case TimingTemplateValueType.Loaded:
                            if(rowIsHighlighted)
                                e.SubItem.BackColor = LockedCellHighlight;
                            else
                                e.SubItem.BackColor = LockedCellNormal;
                            e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Italic);
                            break;
                        case TimingTemplateValueType.Guidance:
                            if (rowIsHighlighted)
                                e.SubItem.BackColor = LockedCellHighlight;
                            else
                                e.SubItem.BackColor = LockedCellNormal;
                            e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Regular);
                            break;
                        default:
                            if (rowIsHighlighted)
                                e.SubItem.BackColor = olvTimingTemplateEntryTable.AlternateRowBackColor;
                            else
                                e.SubItem.BackColor = olvTimingTemplateEntryTable.BackColor;
                            e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Regular);
                            break;
                    }

                }

                if (e.Column == olvCol_JumpTime)
                {
                    switch (entry.JumpTimeType)
                    {
                        case TimingTemplateValueType.Loaded:
                            if (rowIsHighlighted)
                                e.SubItem.BackColor = LockedCellHighlight;
                            else
                                e.SubItem.BackColor = LockedCellNormal;
                            e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Italic);
                            break;
                        case TimingTemplateValueType.Guidance:
                            if (rowIsHighlighted)
                                e.SubItem.BackColor = LockedCellHighlight;
                            else
                                e.SubItem.BackColor = LockedCellNormal;
                            e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Regular);
                            break;
                        default:
                            if (rowIsHighlighted)
                                e.SubItem.BackColor = olvTimingTemplateEntryTable.AlternateRowBackColor;
                            else
                                e.SubItem.BackColor = olvTimingTemplateEntryTable.BackColor;
                            e.SubItem.Font = new Font(e.SubItem.Font, FontStyle.Regular);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Blocks editing of any dwell or jump cell whose type is Loaded or Guidance, the same
        /// cells FormatCell paints pink. Mass is already non-editable from the designer.
        /// </summary>
        private void olvTimingTemplateEdit_CellEditStarting(object sender, CellEditEventArgs e)
        {
            TimingTemplateEntry entry = e.RowObject as TimingTemplateEntry;
            if (entry == null)
                return;

            if (e.Column == olvCol_DwellTime)
            {
                switch (entry.DwellTimeType)
                {
                    case TimingTemplateValueType.Loaded:
                    case TimingTemplateValueType.Guidance:
                        e.Cancel = true;
                        break;
                    default:
                        e.Cancel = false;
                        break;
                }
            }
            else if (e.Column == olvCol_JumpTime)
            {
                switch (entry.JumpTimeType)
                {
                    case TimingTemplateValueType.Loaded:
                    case TimingTemplateValueType.Guidance:
                        e.Cancel = true;
                        break;
                    default:
                        e.Cancel = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Needs at least two selected rows. The first object in SelectedObjects supplies the
        /// value, and every selected entry, including that one, receives it. DwellTimeType is not
        /// checked here, so Loaded or Guidance entries in the selection are overwritten too.
        /// </summary>
        private void fillDownDwellTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (olvTimingTemplateEntryTable.SelectedObjects.Count <= 1)
                return;

            TimingTemplateEntry TemplateEntry = (olvTimingTemplateEntryTable.SelectedObjects[0] as TimingTemplateEntry);

            foreach (TimingTemplateEntry entry in olvTimingTemplateEntryTable.SelectedObjects)
                entry.DwellTime = TemplateEntry.DwellTime;

            OnWasEdited();
        }

        /// <summary>
        /// Same as the dwell time fill-down, but for JumpTime.
        /// </summary>
        private void fillDownJumpTimeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (olvTimingTemplateEntryTable.SelectedObjects.Count <= 1)
                return;

            TimingTemplateEntry TemplateEntry = (olvTimingTemplateEntryTable.SelectedObjects[0] as TimingTemplateEntry);

            foreach (TimingTemplateEntry entry in olvTimingTemplateEntryTable.SelectedObjects)
                entry.JumpTime = TemplateEntry.JumpTime;

            OnWasEdited();
        }

        /// <summary>
        /// Cancelling keeps focus in the box and stops the Validated event, so UpdateObjects never
        /// renames with a name that CheckName rejects. The current UniqueName is passed so the
        /// template's own name is not treated as a clash.
        /// </summary>
        private void tbName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (WorkingTT == null)
                return;

            if (!TargetCollection.CheckName(tbName.Text, WorkingTT.UniqueName))
                e.Cancel = true;
        }

        /// <summary>
        /// The handler itself accepts three Agilent source formats, but the menu item is enabled
        /// only for MassHunter_v1. The chosen folder is remembered before parsing, so it is kept
        /// even if the import fails.
        /// </summary>
        private void btnOpenMassHunterXML_Click(object sender, EventArgs e)
        {
            if (WorkingTT == null) return;

            if (!(WorkingTT.SourceFormat == DataFileFormats.Agilent_MassHunter_v1 || WorkingTT.SourceFormat == DataFileFormats.Agilent_ChemStation_v1 || WorkingTT.SourceFormat == DataFileFormats.Agilent_MassHunterBatch_v1))
                return;

            openFileAgilentXML.InitialDirectory = LADRlibSystem.SystemConfig.PrevPaths.GetLastDataFileFolder();

            if (openFileAgilentXML.ShowDialog() == DialogResult.OK)
            {
                //remember the last folder
                LADRlibSystem.SystemConfig.PrevPaths.SetLastDataFileFolder(openFileAgilentXML.FileNames[0]);

                try
                {
                    List<TimingTemplateEntry> DwellTimes = LADRlib.DataIO.SupportFileImporters.AgilentAcqMethod_xml.ReadFile(System.IO.File.ReadAllLines(openFileAgilentXML.FileName));

                    // An empty result is logged as a warning and changes nothing.
                    if (DwellTimes.Count == 0)
                    {
                        LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "No dwell times loaded from the AcqMethod.xml file.");
                        return;
                    }

                    // Every mass is checked before any value is written, so the import is
                    // all-or-nothing. If the second of three masses is missing from the template,
                    // none change.
                    foreach (TimingTemplateEntry entry in DwellTimes)
                    {
                        if (WorkingTT.GetEntry(entry.Mass) == null)
                        {
                            LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to load XML file. " + Environment.NewLine + Environment.NewLine + "Mass " + entry.Mass.ToString() + " from the AcqMethod.xml file is not present in the timing template.");
                            return;
                        }
                    }

                    foreach (TimingTemplateEntry entry in DwellTimes)
                    {
                        WorkingTT.GetEntry(entry.Mass).DwellTime = entry.DwellTime;
                    }

                    // After the new dwell times, jump times are recomputed proportionally. Its
                    // true or false result is ignored here, and OnWasEdited runs either way.
                    double settleTime = WorkingProfile.Options.GetOption("Profile.FileLoading.MassSpecSettlingTime").DoubleValue;
                    WorkingTT.ComputeJumpTime_Proportional(settleTime);

                    OnWasEdited();
                }
                catch (Exception ex)
                {
                    // Read and parse errors are logged as warnings, not shown as popups.
                    LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to load XML file. " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Unlike the Agilent import, this has no null or format guard and no empty-list check. An
        /// empty file result passes both loops and still triggers the jump recompute and an edit
        /// event.
        /// </summary>
        private void btnOpenElementFIN_Click(object sender, EventArgs e)
        {
            openFileElementFIN.InitialDirectory = LADRlibSystem.SystemConfig.PrevPaths.GetLastDataFileFolder();
            
            if (openFileElementFIN.ShowDialog() == DialogResult.OK)
            {
                //remember the last folder
                LADRlibSystem.SystemConfig.PrevPaths.SetLastDataFileFolder(openFileElementFIN.FileNames[0]);

                try
                {
                    List<TimingTemplateEntry> DwellTimes = LADRlib.DataIO.SupportFileImporters.ElementFIN_fin.ReadFile(System.IO.File.ReadAllLines(openFileElementFIN.FileName));

                    // As with the Agilent import, a mass missing from the template stops the
                    // import before any dwell time is written.
                    foreach (TimingTemplateEntry entry in DwellTimes)
                    {
                        if (WorkingTT.GetEntry(entry.Mass) == null)
                        {
                            LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to load FIN file. " + Environment.NewLine + Environment.NewLine + "Mass " + entry.Mass.ToString() + " from the FIN file is not present in the timing template.");
                            return;
                        }
                    }

                    foreach (TimingTemplateEntry entry in DwellTimes)
                    {
                        WorkingTT.GetEntry(entry.Mass).DwellTime = entry.DwellTime;
                    }

                    double settleTime = WorkingProfile.Options.GetOption("Profile.FileLoading.MassSpecSettlingTime").DoubleValue;
                    WorkingTT.ComputeJumpTime_Proportional(settleTime);

                    OnWasEdited();
                }
                catch (Exception ex)
                {
                    LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to load FIN file. " + ex.Message);
                }
            }
        }

    }
}
