/*
 * A list control that shows a project's masses in an ObjectListView and lets the user pick
 * visibility with row checkboxes, highlight masses in a checkbox column and change each mass's
 * display colour through a pop-out picker. Rows come from WorkingProject.ProjectData.ListOfMasses,
 * and the check, highlight, colour and row-format delegates read and write
 * WorkingProject.MassPlottingParams, so InitControl must supply a project before rows are drawn.
 * Every edit ends in OnWasEdited, which raises WasEdited or, with no subscriber, redraws through
 * UpdateGUI; selection changes raise MassSelectionChanged. Context-menu handlers change the
 * plotting parameters in bulk, then call UpdateGUI followed by UpdateObjects. After
 * FormSavingAndClosing, InitControl, UpdateGUI and UpdateObjects return at once.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Plotting;
using static LorsaNor.Helpers.GUIEvents;
using LorsaNor.Imaging;
using System.Collections.Generic;
using System.Drawing;

namespace LorsaNor
{
    public class MassList : UserControl
    {

        /// <summary>
        /// Supplies the rows and the plotting parameters that every checkbox, highlight and colour
        /// delegate uses.
        /// </summary>
        Project WorkingProject;
        /// <summary>
        /// Only tested for null before drawing, and read as the source for the profile-default
        /// colour commands.
        /// </summary>
        Profile WorkingProfile;
        private bool _ViewOnly = false;
        public bool ViewOnly
        {
            get { return _ViewOnly; }
            set { _ViewOnly = value; UpdateGUI(); }
        }

        public event MassSelectionChangedEventHandler MassSelectionChanged;

        public void OnMassSelectionChanged()
        {
            MassSelectionChangedEventArgs MasslistEventArgs = new MassSelectionChangedEventArgs
            {
                CurrentlyHiLightedMasses = GetCurrentlySelectedMasses()
            };

            if (MassSelectionChanged != null)
            {
                MassSelectionChanged(this, MasslistEventArgs);
            }
        }

        public event EventHandler WasEdited;

        public void OnWasEdited()
        {

            if (WasEdited != null)
            {
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                UpdateGUI();
            }
        }

        /// <summary>
        /// Set by FormSavingAndClosing; nothing in this class clears it.
        /// </summary>
        private bool IsFormSavingAndClosing = false;
        /// <summary>
        /// The flag is set before the pending cell edit is finished, so CellEditFinishing can still
        /// store a chosen colour while the UpdateGUI and UpdateObjects calls in CellEditFinished
        /// return without doing anything.
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            MassList_OLV.FinishCellEdit(false);
            UpdateObjects();
        }

        /// <summary>
        /// Both references are stored before UpdateGUI runs, because UpdateGUI hides the control
        /// when either one is null.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing)
                return;

            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            UpdateGUI();
        }

        /// <summary>
        /// Order matters: mode settings, then column rebuild, then swatch images, then rows; the
        /// images must exist before SetObjects draws rows whose ImageGetter looks them up by colour
        /// key.
        /// </summary>
        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing)
                return;

            LayoutGUI();

            // Until the control sits on a form that is not being disposed, nothing is shown or
            // rebound.
            if (FindForm() == null || FindForm().IsDisposed || FindForm().Disposing)
                return;

            if (WorkingProject == null)
            {
                Visible = false;
                return;
            }

            if (WorkingProfile == null)
            {
                Visible = false;
                return;
            }
            Visible = true;

            //Grid view or picking?
            if (ViewOnly)
            {
                MassList_OLV.CheckBoxes = false;
                MassList_OLV.MultiSelect = false;
                MassList_OLV.ContextMenuStrip = null;
                olvcHiLight.IsVisible = false;
            }
            else
            {
                MassList_OLV.ContextMenuStrip = contextMenuStrip1;
                MassList_OLV.MultiSelect = true;
                MassList_OLV.CheckBoxes = true;
                olvcHiLight.IsVisible = true;
            }

            // Needed so the change to olvcHiLight.IsVisible takes effect; OLV only applies column
            // visibility when columns are rebuilt.
            MassList_OLV.RebuildColumns();
            CreateColourSwatchImageList();
            // Passing true asks OLV to keep selection and scroll position while the same list
            // object is rebound.
            MassList_OLV.SetObjects(WorkingProject.ProjectData.ListOfMasses, true);

        }



        /// <summary>
        /// Updates the working collection (contained in the controller) to reflect changes in objectpool
        /// </summary>
        private void UpdateObjects()
        {
            // Only forwards to OnWasEdited, so the closing flag also stops edit notifications.
            if (IsFormSavingAndClosing)
                return;

            OnWasEdited();
        }

        public void LayoutGUI()
        {

        }

        /// <summary>
        /// The delegates set here dereference WorkingProject, so they can only run safely once
        /// InitControl has given the control a project and UpdateGUI has bound rows.
        /// </summary>
        public MassList()
        {
            InitializeComponent();

            //Set OLV column getters
            olvCol_Isotopes.AspectGetter = delegate (object row)
            {
                // Each row's A is matched to isotopes in the periodic table and their names joined
                // with spaces; two matches printing as "X" and "Y" show as "X Y".
                List<Isotope> LA = PeriodicTable.GetAllIsotopesToNearestA(((Isotope)row).A);
                List<String> LS = new List<string>();
                foreach (Isotope i in LA)
                    LS.Add(i.ToString());
                return string.Join(" ", LS);
            };

            //iso hilight getter/setter
            olvcHiLight.AspectGetter = delegate (object row)
            {
                Isotope iso = (Isotope)row;
                return WorkingProject.MassPlottingParams.IsMassHiLighted(iso);
            };
            // Ticking a highlight also makes the mass visible; clearing it leaves visibility as it
            // was.
            olvcHiLight.AspectPutter = delegate (object row, object newValue)
            {
                Isotope iso = (Isotope)row;
                WorkingProject.MassPlottingParams.SetMassHiLight(iso, (bool)newValue);
                if ((bool)newValue == true)
                    WorkingProject.MassPlottingParams.ShowMass(iso);
                OnWasEdited();
            };

            //colour getter/setter
            olvcSymbol.ImageGetter = delegate (object row)
            {
                Isotope iso = (Isotope)row;
                // The image key is the colour's ToString(true), the same key
                // CreateColourSwatchImageList uses, so each row shows the swatch for its current
                // colour.
                return WorkingProject.MassPlottingParams.GetPlotProperties(iso).DisplayColour.ToString(true);
            };

            //visibility setter/getter
            MassList_OLV.BooleanCheckStateGetter = delegate (object rowObject)
            {
                Isotope iso = (Isotope)rowObject;
                return WorkingProject.MassPlottingParams.IsMassVisible(iso);
            };
            // Returns the visibility read back after setting it, so the checkbox shows the stored
            // state rather than the requested one.
            MassList_OLV.BooleanCheckStatePutter = delegate (object rowObject, bool newValue)
            {
                Isotope iso = (Isotope)rowObject;
                WorkingProject.MassPlottingParams.SetMassVisibility(iso, newValue);
                OnWasEdited();
                return WorkingProject.MassPlottingParams.IsMassVisible(iso);
            };

            //color row by object color
            MassList_OLV.RowFormatter = delegate (OLVListItem olvi)
            {
                // Row text is drawn in the mass's own display colour.
                Isotope iso = (Isotope)olvi.RowObject;
                PlotProperties PP = WorkingProject.MassPlottingParams.GetPlotProperties(iso);
                olvi.ForeColor = PP.DisplayColour.ToNativeObject();
            };
        }

        /// <summary>
        /// Returns null when zero or several masses are selected.
        /// </summary>
        private Isotope GetCurrentlySelectedMass()
        {
            List<Isotope> L = GetCurrentlySelectedMasses();
            if (L.Count == 1)
                return L[0];
            else
                return null;
        }

        /// <summary>
        /// Copies the selection into a new list, so callers may change it without affecting the
        /// list view.
        /// </summary>
        public List<Isotope> GetCurrentlySelectedMasses()
        {

            List<Isotope> LocalList = new List<Isotope>();
            foreach (Isotope iso in MassList_OLV.SelectedObjects)
                LocalList.Add(iso);
            return LocalList;
        }

        /// <summary>
        /// Walks the whole project list in its own order, not the rows as sorted or filtered in the
        /// view.
        /// </summary>
        public List<Isotope> CurrentlyVisibleMasses()
        {
            List<Isotope> LocalList = new List<Isotope>();
            foreach (Isotope iso in WorkingProject.ProjectData.ListOfMasses)
            {
                if (WorkingProject.MassPlottingParams.IsMassVisible(iso) == true)
                    LocalList.Add(iso);
            }
            return LocalList;
        }

        public List<Isotope> CurrentlyHiLightedMasses()
        {
            List<Isotope> LocalList = new List<Isotope>();
            foreach (Isotope iso in WorkingProject.ProjectData.ListOfMasses)
            {
                if (WorkingProject.MassPlottingParams.IsMassHiLighted(iso) == true)
                    LocalList.Add(iso);
            }
            return LocalList;
        }

        /// <summary>
        /// A null target clears the selection; otherwise the one mass is selected and the list
        /// scrolls to bring it into view.
        /// </summary>
        public void SelectMass(Isotope TargetMass)
        {
            if (TargetMass == null)
            {
                MassList_OLV.SelectObjects(new List<Isotope>());
                return;
            }
            MassList_OLV.SelectObjects(new List<Isotope> { TargetMass });
            MassList_OLV.EnsureModelVisible(TargetMass);
        }

        public void SelectMass(int TargetMassIndex)
        {
            // Out-of-range indexes clear the selection; with 5 masses, -1 or 5 both select
            // nothing, while 4 selects the last one.
            if (TargetMassIndex >= 0 & TargetMassIndex < WorkingProject.ProjectData.ListOfMasses.Count)
                SelectMass(WorkingProject.ProjectData.ListOfMasses[TargetMassIndex]);
            else
                SelectMass(null);
        }

        #region event handling

        /// <summary>
        /// Escape clears the selection, which raises SelectionChanged, and returning true stops the
        /// key from reaching anything else.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            // Check for Escape
            if (keyData == Keys.Escape)
            {
                MassList_OLV.SelectedObject = null;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region COLOURSWATCHES

        /// <summary>
        /// One 16x16 swatch per distinct display colour, keyed by the colour's ToString(true);
        /// assigned as the list's SmallImageList.
        /// </summary>
        private System.Windows.Forms.ImageList _MassImageList;

        /// <summary>
        /// Rebuilt only when some mass has a colour with no swatch yet: masses coloured red, red,
        /// blue give two images, and recolouring one to green forces a full rebuild, while swatches
        /// for colours no longer used stay until then.
        /// </summary>
        private void CreateColourSwatchImageList()
        {
            //return if no data
            if (WorkingProject == null)
            {
                _MassImageList = null;
                MassList_OLV.SmallImageList = null;
                return;
            }
            if (WorkingProfile == null)
            {
                _MassImageList = null;
                MassList_OLV.SmallImageList = null;
                return;
            }

            //return if no change detected
            if (_MassImageList != null)
            {
                bool boolMassesFailed = false;

                foreach (Isotope iso in WorkingProject.ProjectData.ListOfMasses)
                {
                    String key2 = WorkingProject.MassPlottingParams.GetPlotProperties(iso).DisplayColour.ToString(true);
                    if (_MassImageList.Images.ContainsKey(key2) == false)
                    {
                        boolMassesFailed = true;
                        break;
                    }
                }

                if (boolMassesFailed == false)
                    return;
            }

            //dispose of previous
            if (MassList_OLV.SmallImageList != null)
            {
                MassList_OLV.SmallImageList.Dispose();
                MassList_OLV.SmallImageList = null;
            }
            if (_MassImageList != null)
            {
                _MassImageList.Dispose();
                _MassImageList = null;
            }

            _MassImageList = new ImageList();
            _MassImageList.ImageSize = new System.Drawing.Size(16, 16);
            _MassImageList.ColorDepth = ColorDepth.Depth32Bit;

            // Duplicate colours share one image, so the image count equals the number of distinct
            // colour keys.
            foreach (Isotope iso in WorkingProject.ProjectData.ListOfMasses)
            {
                PlotProperties PP = WorkingProject.MassPlottingParams.GetPlotProperties(iso);
                String key = PP.DisplayColour.ToString(true);
                if (_MassImageList.Images.ContainsKey(key) == false)
                {
                    Image swatch = LADRlib.Misc.Swatches.ColourSwatch(PP.DisplayColour.ToNativeObject(), _MassImageList.ImageSize.Width, _MassImageList.ImageSize.Height);
                    _MassImageList.Images.Add(key, swatch);
                }
            }

            try
            {
                MassList_OLV.SmallImageList = _MassImageList;
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Per-selection commands are disabled when nothing is selected; the show, hide and
        /// load-all commands stay enabled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            bool IsVisibleEnabled = ((GetCurrentlySelectedMasses().Count > 0));
            selectionToolStripMenuItem.Enabled = IsVisibleEnabled;
            setSelectionToProgramDefaults.Enabled = IsVisibleEnabled;
            setSelectionToProfileDefaults.Enabled = IsVisibleEnabled;

        }

        /// <summary>
        /// Each bulk command redraws before notifying listeners through UpdateObjects.
        /// </summary>
        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WorkingProject.MassPlottingParams.ShowAllMasses();
            UpdateGUI();
            UpdateObjects();
        }

        private void hideAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WorkingProject.MassPlottingParams.HideAllMasses();
            UpdateGUI();
            UpdateObjects();
        }

        private void toggleMassesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WorkingProject.MassPlottingParams.ToggleAllMasses();
            UpdateGUI();
            UpdateObjects();
        }

        private void makeVisibleToolStripMenuItem_Click(object sender, EventArgs e)
        {

            foreach (Isotope iso in GetCurrentlySelectedMasses())
            {
                WorkingProject.MassPlottingParams.GetPlotProperties(iso).Visible = true;
            }

            UpdateGUI();
            UpdateObjects();
        }

        /// <summary>
        /// The selection is read before HideAllMasses, then only those masses are made visible
        /// again.
        /// </summary>
        private void makeExclusivelyVisibleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Isotope> L = GetCurrentlySelectedMasses();

            WorkingProject.MassPlottingParams.HideAllMasses();

            foreach (Isotope iso in L)
            {
                WorkingProject.MassPlottingParams.GetPlotProperties(iso).Visible = true;
            }

            UpdateGUI();
            UpdateObjects();
        }

        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (Isotope iso in GetCurrentlySelectedMasses())
            {
                WorkingProject.MassPlottingParams.GetPlotProperties(iso).Visible = false;
            }

            UpdateGUI();
            UpdateObjects();
        }

        /// <summary>
        /// The reverse of the command above: everything is shown first, then the selected masses
        /// are hidden.
        /// </summary>
        private void hideJustTheseMassesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<Isotope> L = GetCurrentlySelectedMasses();

            WorkingProject.MassPlottingParams.ShowAllMasses();

            foreach (Isotope iso in L)
            {
                WorkingProject.MassPlottingParams.GetPlotProperties(iso).Visible = false;
            }

            UpdateGUI();
            UpdateObjects();
        }

        /// <summary>
        /// Wired to ItemChecked, so a row check change also calls UpdateObjects in addition to the
        /// OnWasEdited call in BooleanCheckStatePutter.
        /// </summary>
        private void objectListView1_SubItemChecking(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
        {
            UpdateObjects();
        }

        private void MassList_OLV_SelectionChanged(object sender, EventArgs e)
        {
            OnMassSelectionChanged();
        }

        /// <summary>
        /// Only the colour column gets a custom editor: a picker placed on the cell, kept inside
        /// the list's bounds, and given to OLV as the edit control.
        /// </summary>
        private void MassList_OLV_CellEditStarting(System.Object sender, CellEditEventArgs e)
        {
            //if the column is the colour column, pop out the picker as the editor
            if (e.Column == olvcSymbol)
            {
                ColourPickerControl Picker = new ColourPickerControl();

                Isotope iso = e.RowObject as Isotope;
                var WorkingColour = WorkingProject.MassPlottingParams.GetPlotProperties(iso).DisplayColour;
                Picker.InitControl(WorkingColour);
                Picker.Location = e.CellBounds.Location;
                LorsaNor.Helpers.GUIHelpers.EnsureControlFitsOnParent(MassList_OLV, Picker);

                Picker.ControlClosed += Picker_ControlClosed;
                e.Control = Picker;
            }
        }

        /// <summary>
        /// Closing the picker asks OLV to end the edit, which runs CellEditFinishing and then
        /// CellEditFinished.
        /// </summary>
        private void Picker_ControlClosed(object sender, EventArgs e)
        {
            MassList_OLV.PossibleFinishCellEditing();
        }

        /// <summary>
        /// The colour is written only when the picker reports it was saved, so closing without
        /// saving leaves the mass unchanged; the picker is hidden either way.
        /// </summary>
        private void MassList_OLV_CellEditFinishing(object sender, CellEditEventArgs e)
        {

            //assert picker 
            if (e.Column == olvcSymbol)
            {
                Isotope iso = e.RowObject as Isotope;
                ColourPickerControl Picker = e.Control as ColourPickerControl;
                if (Picker.ColourSaved)
                {
                    WorkingProject.MassPlottingParams.GetPlotProperties(iso).DisplayColour = Picker.WorkingColour;
                }

                Picker.Visible = false;
            }
        }

        /// <summary>
        /// Redraws so a changed colour gets its swatch, then notifies listeners.
        /// </summary>
        private void MassList_OLV_CellEditFinished(object sender, CellEditEventArgs e)
        {
            UpdateGUI();
            UpdateObjects();
        }

        /// <summary>
        /// Replaces the whole parameter set with a clone of the program defaults, so later edits do
        /// not alter the defaults themselves.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            WorkingProject.MassPlottingParams = LADRlib.LADRlibSystem.SystemConfig.GetDefaultMassColouration().Clone();
            UpdateGUI();
            UpdateObjects();
        }

        /// <summary>
        /// Same replacement, cloned from the working profile's parameters.
        /// </summary>
        private void loadAllFromProfileToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            WorkingProject.MassPlottingParams = WorkingProfile.MassPlottingParams.Clone();
            UpdateGUI();
            UpdateObjects();
        }

        /// <summary>
        /// Copies only the selected masses' plot properties from the program defaults; other masses
        /// keep their settings.
        /// </summary>
        private void setSelectionToProgramDefaults_Click(object sender, EventArgs e)
        {
            foreach (Isotope iso in GetCurrentlySelectedMasses())
            {
                WorkingProject.MassPlottingParams.SetPlotProperties(iso, LADRlib.LADRlibSystem.SystemConfig.GetDefaultMassColouration().GetPlotProperties(iso));
            }
            UpdateGUI();
            UpdateObjects();
        }

        private void setSelectionToProfileDefaults_Click(object sender, EventArgs e)
        {
            foreach (Isotope iso in GetCurrentlySelectedMasses())
            {
                WorkingProject.MassPlottingParams.SetPlotProperties(iso, WorkingProfile.MassPlottingParams.GetPlotProperties(iso));
            }
            UpdateGUI();
            UpdateObjects();
        }

        #region designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base control
        /// finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the list with A, Mass, HiLight and Possible Isotopes columns shown and Symbol and
        /// Element hidden, double-click cell editing, and row checkboxes driven by the check-state
        /// delegates set in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MassList_OLV = new BrightIdeasSoftware.ObjectListView();
            this.olvcMass = new BrightIdeasSoftware.OLVColumn();
            this.olvcSymbol = new BrightIdeasSoftware.OLVColumn();
            this.olvcHiLight = new BrightIdeasSoftware.OLVColumn();
            this.olvcZ = new BrightIdeasSoftware.OLVColumn();
            this.olvcName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Isotopes = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleMassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeExclusivelyVisibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideJustTheseMassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.coloursToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setSelectionToProgramDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.setSelectionToProfileDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.loadAllFromProfileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.MassList_OLV)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MassList_OLV
            // 
            this.MassList_OLV.AllColumns.Add(this.olvcMass);
            this.MassList_OLV.AllColumns.Add(this.olvcSymbol);
            this.MassList_OLV.AllColumns.Add(this.olvcHiLight);
            this.MassList_OLV.AllColumns.Add(this.olvcZ);
            this.MassList_OLV.AllColumns.Add(this.olvcName);
            this.MassList_OLV.AllColumns.Add(this.olvCol_Isotopes);
            this.MassList_OLV.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.MassList_OLV.CheckBoxes = true;
            this.MassList_OLV.CheckedAspectName = "";
            this.MassList_OLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcMass,
            this.olvcSymbol,
            this.olvcHiLight,
            this.olvCol_Isotopes});
            this.MassList_OLV.ContextMenuStrip = this.contextMenuStrip1;
            this.MassList_OLV.Cursor = System.Windows.Forms.Cursors.Default;
            this.MassList_OLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MassList_OLV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MassList_OLV.FullRowSelect = true;
            this.MassList_OLV.GridLines = true;
            this.MassList_OLV.Location = new System.Drawing.Point(0, 0);
            this.MassList_OLV.Name = "MassList_OLV";
            this.MassList_OLV.ShowGroups = false;
            this.MassList_OLV.ShowImagesOnSubItems = true;
            this.MassList_OLV.Size = new System.Drawing.Size(302, 363);
            this.MassList_OLV.SmallImageList = this.imageList1;
            this.MassList_OLV.SortGroupItemsByPrimaryColumn = false;
            this.MassList_OLV.TabIndex = 0;
            this.MassList_OLV.UseAlternatingBackColors = true;
            this.MassList_OLV.UseCompatibleStateImageBehavior = false;
            this.MassList_OLV.UseSubItemCheckBoxes = true;
            this.MassList_OLV.UseTranslucentSelection = true;
            this.MassList_OLV.View = System.Windows.Forms.View.Details;
            this.MassList_OLV.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.MassList_OLV_CellEditFinished);
            this.MassList_OLV.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.MassList_OLV_CellEditFinishing);
            this.MassList_OLV.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.MassList_OLV_CellEditStarting);
            this.MassList_OLV.SelectionChanged += new System.EventHandler(this.MassList_OLV_SelectionChanged);
            this.MassList_OLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.objectListView1_SubItemChecking);
            // 
            // olvcMass
            // 
            this.olvcMass.AspectName = "ExactA";
            this.olvcMass.Groupable = false;
            this.olvcMass.Hideable = false;
            this.olvcMass.IsEditable = false;
            this.olvcMass.Text = "A";
            // 
            // olvcSymbol
            // 
            this.olvcSymbol.AspectName = "ToString";
            this.olvcSymbol.Groupable = false;
            this.olvcSymbol.Text = "Mass";
            // 
            // olvcHiLight
            // 
            this.olvcHiLight.CheckBoxes = true;
            this.olvcHiLight.Text = "HiLight";
            // 
            // olvcZ
            // 
            this.olvcZ.AspectName = "SymbolString";
            this.olvcZ.DisplayIndex = 3;
            this.olvcZ.IsEditable = false;
            this.olvcZ.IsVisible = false;
            this.olvcZ.Text = "Symbol";
            // 
            // olvcName
            // 
            this.olvcName.AspectName = "Name";
            this.olvcName.DisplayIndex = 4;
            this.olvcName.IsEditable = false;
            this.olvcName.IsVisible = false;
            this.olvcName.Text = "Element";
            // 
            // olvCol_Isotopes
            // 
            this.olvCol_Isotopes.IsEditable = false;
            this.olvCol_Isotopes.Text = "Possible Isotopes";
            this.olvCol_Isotopes.Width = 80;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAllToolStripMenuItem,
            this.hideAllToolStripMenuItem,
            this.toggleMassesToolStripMenuItem,
            this.toolStripSeparator2,
            this.selectionToolStripMenuItem,
            this.toolStripSeparator3,
            this.coloursToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(189, 188);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // showAllToolStripMenuItem
            // 
            this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
            this.showAllToolStripMenuItem.Size = new System.Drawing.Size(188, 30);
            this.showAllToolStripMenuItem.Text = "Show All";
            this.showAllToolStripMenuItem.Click += new System.EventHandler(this.showAllToolStripMenuItem_Click);
            // 
            // hideAllToolStripMenuItem
            // 
            this.hideAllToolStripMenuItem.Name = "hideAllToolStripMenuItem";
            this.hideAllToolStripMenuItem.Size = new System.Drawing.Size(188, 30);
            this.hideAllToolStripMenuItem.Text = "Hide All";
            this.hideAllToolStripMenuItem.Click += new System.EventHandler(this.hideAllToolStripMenuItem_Click);
            // 
            // toggleMassesToolStripMenuItem
            // 
            this.toggleMassesToolStripMenuItem.Name = "toggleMassesToolStripMenuItem";
            this.toggleMassesToolStripMenuItem.Size = new System.Drawing.Size(188, 30);
            this.toggleMassesToolStripMenuItem.Text = "Invert All";
            this.toggleMassesToolStripMenuItem.Click += new System.EventHandler(this.toggleMassesToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(185, 6);
            // 
            // selectionToolStripMenuItem
            // 
            this.selectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.makeVisibleToolStripMenuItem,
            this.makeExclusivelyVisibleToolStripMenuItem,
            this.toolStripSeparator1,
            this.hideToolStripMenuItem,
            this.hideJustTheseMassesToolStripMenuItem});
            this.selectionToolStripMenuItem.Name = "selectionToolStripMenuItem";
            this.selectionToolStripMenuItem.Size = new System.Drawing.Size(188, 30);
            this.selectionToolStripMenuItem.Text = "Selection...";
            // 
            // makeVisibleToolStripMenuItem
            // 
            this.makeVisibleToolStripMenuItem.Name = "makeVisibleToolStripMenuItem";
            this.makeVisibleToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.makeVisibleToolStripMenuItem.Text = "Show Masses";
            this.makeVisibleToolStripMenuItem.Click += new System.EventHandler(this.makeVisibleToolStripMenuItem_Click);
            // 
            // makeExclusivelyVisibleToolStripMenuItem
            // 
            this.makeExclusivelyVisibleToolStripMenuItem.Name = "makeExclusivelyVisibleToolStripMenuItem";
            this.makeExclusivelyVisibleToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.makeExclusivelyVisibleToolStripMenuItem.Text = "Show Masses and Hide Rest";
            this.makeExclusivelyVisibleToolStripMenuItem.Click += new System.EventHandler(this.makeExclusivelyVisibleToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.hideToolStripMenuItem.Text = "Hide Masses";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // hideJustTheseMassesToolStripMenuItem
            // 
            this.hideJustTheseMassesToolStripMenuItem.Name = "hideJustTheseMassesToolStripMenuItem";
            this.hideJustTheseMassesToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.hideJustTheseMassesToolStripMenuItem.Text = "Hide Masses and Show Rest";
            this.hideJustTheseMassesToolStripMenuItem.Click += new System.EventHandler(this.hideJustTheseMassesToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(185, 6);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // coloursToolStripMenuItem
            // 
            this.coloursToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setSelectionToProgramDefaults,
            this.setSelectionToProfileDefaults,
            this.toolStripSeparator4,
            this.toolStripMenuItem2,
            this.loadAllFromProfileToolStripMenuItem1});
            this.coloursToolStripMenuItem.Image = LorsaNor_Icons_v1.Colour_24;
            this.coloursToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.coloursToolStripMenuItem.Name = "coloursToolStripMenuItem";
            this.coloursToolStripMenuItem.Size = new System.Drawing.Size(188, 30);
            this.coloursToolStripMenuItem.Text = "Colours...";
            // 
            // setSelectionToProgramDefaults
            // 
            this.setSelectionToProgramDefaults.Name = "setSelectionToProgramDefaults";
            this.setSelectionToProgramDefaults.Size = new System.Drawing.Size(250, 22);
            this.setSelectionToProgramDefaults.Text = "Set Selection to Program Defaults";
            this.setSelectionToProgramDefaults.Click += new System.EventHandler(this.setSelectionToProgramDefaults_Click);
            // 
            // setSelectionToProfileDefaults
            // 
            this.setSelectionToProfileDefaults.Name = "setSelectionToProfileDefaults";
            this.setSelectionToProfileDefaults.Size = new System.Drawing.Size(250, 22);
            this.setSelectionToProfileDefaults.Text = "Set Selection to Profile Defaults";
            this.setSelectionToProfileDefaults.Click += new System.EventHandler(this.setSelectionToProfileDefaults_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(247, 6);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(250, 22);
            this.toolStripMenuItem2.Text = "Set All to Program Defaults";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // loadAllFromProfileToolStripMenuItem1
            // 
            this.loadAllFromProfileToolStripMenuItem1.Name = "loadAllFromProfileToolStripMenuItem1";
            this.loadAllFromProfileToolStripMenuItem1.Size = new System.Drawing.Size(250, 22);
            this.loadAllFromProfileToolStripMenuItem1.Text = "Set All to Profile Defaults";
            this.loadAllFromProfileToolStripMenuItem1.Click += new System.EventHandler(this.loadAllFromProfileToolStripMenuItem1_Click);
            // 
            // MassList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MassList_OLV);
            this.Name = "MassList";
            this.Size = new System.Drawing.Size(302, 363);
            ((System.ComponentModel.ISupportInitialize)(this.MassList_OLV)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The one child control, docked to fill this control; every handler in the class works
        /// through it.
        /// </summary>
        private BrightIdeasSoftware.ObjectListView MassList_OLV;
        private BrightIdeasSoftware.OLVColumn olvcMass;
        private BrightIdeasSoftware.OLVColumn olvcSymbol;
        private BrightIdeasSoftware.OLVColumn olvcZ;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toggleMassesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeExclusivelyVisibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideJustTheseMassesToolStripMenuItem;
        /// <summary>
        /// Empty designer image list; the first UpdateGUI with a project and profile disposes it
        /// and installs the swatch list.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private BrightIdeasSoftware.OLVColumn olvcName;
        private BrightIdeasSoftware.OLVColumn olvcHiLight;
        private BrightIdeasSoftware.OLVColumn olvCol_Isotopes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem coloursToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setSelectionToProgramDefaults;
        private System.Windows.Forms.ToolStripMenuItem setSelectionToProfileDefaults;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem loadAllFromProfileToolStripMenuItem1;

        #endregion
    }
}
