/*
 * Collects instrument data files into the working project, lets the user order them, assign timing
 * templates and a logbook file, then loads the data and saves. Picked or dropped files are
 * imported in the background into HoldingPen, counted, and moved into FormProject by
 * btnAddToProject_Click. That step resets timing gaps, builds templates, swaps in matching profile
 * templates and drops files whose templates fail. Handlers change FormProject or FormProfile and
 * then call UpdateGUI, which rebuilds every list, panel and button state. LoadDataAndSave_Click
 * runs the checks, the background load, mass and element resolution and the logbook and SRM steps
 * before SaveForm.
 */
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.DataIO;
using static LADRlib.LADRlibSystem;
using LADRlib.LogBook;
using LADRlib.Misc;
using LADRlib.Util;
using LorsaNor.FileLoading;
using LorsaNor.Helpers;
using static LorsaNor.Helpers.GUIEvents;
using LorsaNor.Help;
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace LorsaNor
{
    /// <summary>
    /// Works on FormProfile and FormProject, which the constructor sets through
    /// EstablishProfileAndProject. The designer wires these buttons to handlers with generic names:
    /// Delete to toolStripButton5_Click, Move Up to toolStripButton2_Click, Move Down to
    /// toolStripButton3_Click, Save to LoadDataAndSave_Click, Revert to toolStripButton3_Click_1
    /// and Cancel to toolStripButton1_Click.
    /// </summary>
    public class FileLoaderForm : LorsaNorForm
    {
        #region FORM VARIABLES

        /// <summary>
        /// Set true when an edit to the data file list, or a failed SRM step, throws away a logbook
        /// file that was attached. Set false when a new logbook file is chosen. While it is true,
        /// LoadDataAndSave_Click asks the user to confirm loading without a logbook before going
        /// on.
        /// </summary>
        private bool RemindUserThatLogBookFileWillBeCleared;
        /// <summary>
        /// A separate project that ProjectManager.New creates on the first import and reuses after
        /// that. It holds newly imported files until btnAddToProject_Click moves them into
        /// FormProject. Its file list is cleared at the start of each import, after the files are
        /// added and on Reset, so it never builds up across imports. It stays null until the first
        /// import, so any code that reads it before then has to check for null.
        /// </summary>
        private Project HoldingPen;

        /// <summary>
        /// Taken in the constructor from the designer font of lblBadFilesLabel. BoldLabelFont is a
        /// bold copy of it, and UpdateHoldingPenSummary switches the invalid-file labels between
        /// the two.
        /// </summary>
        readonly Font NormalLabelFont;
        readonly Font BoldLabelFont;

        #endregion
        #region FORM SETUP

        /// <summary>
        /// Owns the context menus created in InitializeComponent. Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The Files tab list. Its rows are the DataFile objects in FormProject.OriginalDataFiles,
        /// and its column AspectNames name members of DataFile. Its cell-edit events go to the same
        /// handlers as olvFileEntryList.
        /// </summary>
        private BrightIdeasSoftware.ObjectListView olvFileList;

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region FORM CREATION


        private BrightIdeasSoftware.OLVColumn fileListColumn_Name;
        private BrightIdeasSoftware.OLVColumn fileListColumn_Type;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton_MoveToTop;
        private ToolStripButton toolStripButton_MoveUp;
        private ToolStripButton toolStripButton_MoveDown;
        private ToolStripButton toolStripButton_MoveToBottom;
        private ToolStripButton toolStripButton_Delete;
        private GroupBox gbFileSelection;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button btnSelectFiles;
        /// <summary>
        /// Shows the format names of the company chosen in icbICPCompany. Wherever a format is
        /// needed, its Text is turned back into a DataFileFormats value with
        /// DataFileFormatsHelper.GetFormat.
        /// </summary>
        private ComboBox cbDataFileFormat;
        private OpenFileDialog openFileDialog1;
        private Button btnAddToProject;
        /// <summary>
        /// Holds one item per entry of ICPCompanies.CompanyList, added in list order, so
        /// SelectedIndex is also the index into CompanyList.
        /// </summary>
        private ImageComboBox.ImageComboBox icbICPCompany;
        private Label lblNumBad;
        private Label lblNumOK;
        private Label lblNumFiles;
        private Label lblBadFilesLabel;
        private Label label2;
        private Label label1;
        private OLVColumn fileListColumn_FileSize;
        private ContextMenuStrip cmsFileList;
        private ToolStripMenuItem viewFileContents;
        private GroupBox gbSelectedFilesReportBox;
        private Button btnClearFiles;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator2;
        private GroupBox gbTimingTemplates;
        /// <summary>
        /// Lists the project's timing templates. RowFormatter greys the rows of templates that no
        /// data file uses, and BeforeSorting sends sorting to the project.
        /// </summary>
        private ObjectListView olvTimingTemplates;
        private OLVColumn olvColTT_Name;
        private ToolStrip toolStrip3;
        private ToolStripButton tsbAddTT;
        private ToolStripButton tsbDeleteTT;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbCreateTT;
        private SplitContainer splitContainer1;
        private ContextMenuStrip cmsTimingTemplates;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem allocateToAllDatafilesToolStripMenuItem;
        private OLVColumn olvColTT_Masses;
        private OLVColumn olvColTT_Sweep;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// The Measurements tab list. Its rows are the FileTemplate objects in
        /// FormProject.AllFileTemplates, one for each entry of every data file.
        /// </summary>
        private ObjectListView olvFileEntryList;
        private OLVColumn fileEntryList_FileName;
        /// <summary>
        /// Its text comes from the AspectGetter set in the constructor, and
        /// olvFileEntryList_CellEditStarting supplies its editor as a combo box.
        /// </summary>
        private OLVColumn fileEntryListCol_TimingTemplate;
        private ContextMenuStrip cmsFileEntryList;
        private ToolStripMenuItem fillDownTimingTemplateToolStripMenuItem;
        private OLVColumn fileListColumn_NumEntries;
        private OLVColumn fileEntryList_EntryName;
        private OLVColumn fileEntryList_DataFileIndex;
        private OLVColumn fileEntryList_NumSweeps;
        private OLVColumn fileEntryList_NumMasses;
        /// <summary>
        /// The getter and putter set in the constructor read and write this value on the entry's
        /// DataFile, and they leave it blank when the entry has no following gap.
        /// </summary>
        private OLVColumn fileEntryListCol_TimingGap;
        private ToolStripMenuItem fillDownTimingGapToolStripMenuItem;
        /// <summary>
        /// SyncGUIElementsToProfileTT rebuilds its drop-down on each refresh with the profile
        /// templates that match the selection.
        /// </summary>
        private ToolStripMenuItem replaceFromProfileToolStripMenuItem;
        private ToolStripMenuItem saveToProfileToolStripMenuItem;
        private OLVColumn olvColTT_NumAllocated;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem duplicateToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem deleteAllTemplatesFromProfileToolStripMenuItem;
        /// <summary>
        /// Hidden by UpdateGUI when every entry uses additive timing.
        /// </summary>
        private OLVColumn fileEntryListCol_AbsoluteTime;
        /// <summary>
        /// The Save button. UpdateGUI changes its caption when saving will reload data from the
        /// source files.
        /// </summary>
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator7;
        /// <summary>
        /// Its filter and other settings are applied by GUIHelpers.SetUpOpenLogBookDialog each time
        /// it is opened.
        /// </summary>
        private OpenFileDialog openCSVLogFileDialog;
        /// <summary>
        /// The logbook button. Its text, icon and checked sub-item are kept in step with the
        /// project by SyncLogbookType.
        /// </summary>
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem universalToolStripMenuItem;
        private ToolStripMenuItem cODESToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        /// <summary>
        /// Shown only when at least one profile template fits the selected project templates.
        /// </summary>
        private ToolStripLabel tslProfileTTsAreAvailable;
        private ToolStripButton tsbRemoveLogBook;
        /// <summary>
        /// Holds at most one options panel, chosen by UpdateGUI for the current format.
        /// </summary>
        private GroupBox gbFormatOptions;
        /// <summary>
        /// A file dialog used to pick a folder. CheckFileExists is false and the file name is a
        /// placeholder, so the chosen folder is the directory part of the returned path.
        /// </summary>
        private OpenFileDialog openBatchFolderDialog;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripDropDownButton tsddbSortFiles;
        private ToolStripMenuItem sortAlphabeticallyToolStripMenuItem;
        private ToolStripMenuItem sortNumericallyToolStripMenuItem;
        private ToolStripMenuItem sortByTimestampToolStripMenuItem;
        private ToolStripMenuItem exportToToolStripMenuItem;
        /// <summary>
        /// Uses the same folder-picking method as openBatchFolderDialog, here for the export
        /// target.
        /// </summary>
        private OpenFileDialog exportToFolderDialog;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripButton tsbFormHelp;
        /// <summary>
        /// Uses the same handler as the context menu's Edit item.
        /// olvTimingTemplates_SelectionChanged enables it.
        /// </summary>
        private ToolStripMenuItem tsmEditTT;
        /// <summary>
        /// Uses the same handler as the context menu's Save To Profile item.
        /// </summary>
        private ToolStripMenuItem tsmSaveTT;
        private ToolStripSeparator toolStripSeparator11;

        /// <summary>
        /// Designer layout. It creates the controls, sets column AspectNames that ObjectListView
        /// reads by reflection, and wires every event handler in this class. Column AspectNames
        /// must keep matching real member names on DataFile, FileTemplate and TimingTemplate, or
        /// those cells show nothing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileLoaderForm));
            this.olvFileList = new BrightIdeasSoftware.ObjectListView();
            this.fileListColumn_Name = (new BrightIdeasSoftware.OLVColumn());
            this.fileListColumn_Type = (new BrightIdeasSoftware.OLVColumn());
            this.fileListColumn_FileSize = (new BrightIdeasSoftware.OLVColumn());
            this.fileListColumn_NumEntries = (new BrightIdeasSoftware.OLVColumn());
            this.cmsFileList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewFileContents = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_MoveToTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_MoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_MoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_MoveToBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbSortFiles = new System.Windows.Forms.ToolStripDropDownButton();
            this.sortAlphabeticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortNumericallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByTimestampToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbFileSelection = new System.Windows.Forms.GroupBox();
            this.gbFormatOptions = new System.Windows.Forms.GroupBox();
            this.gbSelectedFilesReportBox = new System.Windows.Forms.GroupBox();
            this.btnClearFiles = new System.Windows.Forms.Button();
            this.btnAddToProject = new System.Windows.Forms.Button();
            this.lblNumBad = new System.Windows.Forms.Label();
            this.lblBadFilesLabel = new System.Windows.Forms.Label();
            this.lblNumOK = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblNumFiles = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.icbICPCompany = new ImageComboBox.ImageComboBox();
            this.btnSelectFiles = new System.Windows.Forms.Button();
            this.cbDataFileFormat = new System.Windows.Forms.ComboBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.universalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cODESToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRemoveLogBook = new System.Windows.Forms.ToolStripButton();
            this.tsbFormHelp = new System.Windows.Forms.ToolStripButton();
            this.gbTimingTemplates = new System.Windows.Forms.GroupBox();
            this.olvTimingTemplates = new BrightIdeasSoftware.ObjectListView();
            this.olvColTT_Name = (new BrightIdeasSoftware.OLVColumn());
            this.olvColTT_NumAllocated = (new BrightIdeasSoftware.OLVColumn());
            this.olvColTT_Masses = (new BrightIdeasSoftware.OLVColumn());
            this.olvColTT_Sweep = (new BrightIdeasSoftware.OLVColumn());
            this.cmsTimingTemplates = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.allocateToAllDatafilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.replaceFromProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteAllTemplatesFromProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.tsbAddTT = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteTT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCreateTT = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmEditTT = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveTT = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tslProfileTTsAreAvailable = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.olvFileEntryList = new BrightIdeasSoftware.ObjectListView();
            this.fileEntryList_FileName = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryList_DataFileIndex = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryList_EntryName = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryList_NumSweeps = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryList_NumMasses = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryListCol_TimingTemplate = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryListCol_TimingGap = (new BrightIdeasSoftware.OLVColumn());
            this.fileEntryListCol_AbsoluteTime = (new BrightIdeasSoftware.OLVColumn());
            this.cmsFileEntryList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fillDownTimingTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillDownTimingGapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCSVLogFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openBatchFolderDialog = new System.Windows.Forms.OpenFileDialog();
            this.exportToFolderDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.olvFileList)).BeginInit();
            this.cmsFileList.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.gbFileSelection.SuspendLayout();
            this.gbSelectedFilesReportBox.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.gbTimingTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvTimingTemplates)).BeginInit();
            this.cmsTimingTemplates.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvFileEntryList)).BeginInit();
            this.cmsFileEntryList.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvFileList
            // 
            this.olvFileList.AllColumns.Add(this.fileListColumn_Name);
            this.olvFileList.AllColumns.Add(this.fileListColumn_Type);
            this.olvFileList.AllColumns.Add(this.fileListColumn_FileSize);
            this.olvFileList.AllColumns.Add(this.fileListColumn_NumEntries);
            this.olvFileList.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvFileList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvFileList.CellEditUseWholeCell = false;
            this.olvFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileListColumn_Name,
            this.fileListColumn_Type,
            this.fileListColumn_FileSize,
            this.fileListColumn_NumEntries});
            this.olvFileList.ContextMenuStrip = this.cmsFileList;
            this.olvFileList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvFileList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvFileList.FullRowSelect = true;
            this.olvFileList.GridLines = true;
            this.olvFileList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvFileList.HideSelection = false;
            this.olvFileList.Location = new System.Drawing.Point(3, 3);
            this.olvFileList.Name = "olvFileList";
            this.olvFileList.ShowGroups = false;
            this.olvFileList.ShowSortIndicators = false;
            this.olvFileList.Size = new System.Drawing.Size(734, 573);
            this.olvFileList.TabIndex = 0;
            this.olvFileList.UseAlternatingBackColors = true;
            this.olvFileList.UseCompatibleStateImageBehavior = false;
            this.olvFileList.UseOverlays = false;
            this.olvFileList.UseTranslucentSelection = true;
            this.olvFileList.View = System.Windows.Forms.View.Details;
            this.olvFileList.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvFileEntryList_CellEditFinishing);
            this.olvFileList.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvFileEntryList_CellEditStarting);
            this.olvFileList.SelectionChanged += new System.EventHandler(this.olvFileList_SelectionChanged);
            // 
            // fileListColumn_Name
            // 
            this.fileListColumn_Name.AspectName = "AspectGetFilename";
            this.fileListColumn_Name.IsEditable = false;
            this.fileListColumn_Name.Text = "File Name";
            this.fileListColumn_Name.Width = 150;
            // 
            // fileListColumn_Type
            // 
            this.fileListColumn_Type.AspectName = "AspectGetFileFormat";
            this.fileListColumn_Type.IsEditable = false;
            this.fileListColumn_Type.Text = "Type";
            this.fileListColumn_Type.Width = 150;
            // 
            // fileListColumn_FileSize
            // 
            this.fileListColumn_FileSize.AspectName = "AspectGetFileSize";
            this.fileListColumn_FileSize.IsEditable = false;
            this.fileListColumn_FileSize.Text = "Size";
            this.fileListColumn_FileSize.Width = 100;
            // 
            // fileListColumn_NumEntries
            // 
            this.fileListColumn_NumEntries.AspectName = "GetFileTemplateCount";
            this.fileListColumn_NumEntries.IsEditable = false;
            this.fileListColumn_NumEntries.Text = "# Entries";
            // 
            // cmsFileList
            // 
            this.cmsFileList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewFileContents,
            this.exportToToolStripMenuItem});
            this.cmsFileList.Name = "contextMenuStrip1";
            this.cmsFileList.Size = new System.Drawing.Size(188, 80);
            this.cmsFileList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // viewFileContents
            // 
            this.viewFileContents.Image = global::LorsaNor_Icons_v1.FileTypeTXT_32;
            this.viewFileContents.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.viewFileContents.Name = "viewFileContents";
            this.viewFileContents.Size = new System.Drawing.Size(187, 38);
            this.viewFileContents.Text = "View File Contents";
            this.viewFileContents.Click += new System.EventHandler(this.viewDataFileContents_Click);
            // 
            // exportToToolStripMenuItem
            // 
            this.exportToToolStripMenuItem.Image = global::LorsaNor_Icons_v1.FileSave_32;
            this.exportToToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exportToToolStripMenuItem.Name = "exportToToolStripMenuItem";
            this.exportToToolStripMenuItem.Size = new System.Drawing.Size(187, 38);
            this.exportToToolStripMenuItem.Text = "Export To...";
            this.exportToToolStripMenuItem.Click += new System.EventHandler(this.exportToToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Delete,
            this.toolStripSeparator2,
            this.toolStripButton_MoveToTop,
            this.toolStripButton_MoveUp,
            this.toolStripButton_MoveDown,
            this.toolStripButton_MoveToBottom,
            this.toolStripSeparator9,
            this.tsddbSortFiles});
            this.toolStrip1.Location = new System.Drawing.Point(737, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(2);
            this.toolStrip1.Size = new System.Drawing.Size(40, 573);
            this.toolStrip1.TabIndex = 2;
            // 
            // toolStripButton_Delete
            // 
            this.toolStripButton_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Delete.Image = global::LorsaNor_Icons_v1.ListRemove_32;
            this.toolStripButton_Delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Delete.Name = "toolStripButton_Delete";
            this.toolStripButton_Delete.Size = new System.Drawing.Size(35, 36);
            this.toolStripButton_Delete.Text = "Delete";
            this.toolStripButton_Delete.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(35, 6);
            // 
            // toolStripButton_MoveToTop
            // 
            this.toolStripButton_MoveToTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_MoveToTop.Image = global::LorsaNor_Icons_v1.GoToTop_32;
            this.toolStripButton_MoveToTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_MoveToTop.Name = "toolStripButton_MoveToTop";
            this.toolStripButton_MoveToTop.Size = new System.Drawing.Size(35, 36);
            this.toolStripButton_MoveToTop.Text = "Move to Top";
            this.toolStripButton_MoveToTop.Click += new System.EventHandler(this.toolStripButton_MoveToTop_Click);
            // 
            // toolStripButton_MoveUp
            // 
            this.toolStripButton_MoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_MoveUp.Image = global::LorsaNor_Icons_v1.GoToUp_32;
            this.toolStripButton_MoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_MoveUp.Name = "toolStripButton_MoveUp";
            this.toolStripButton_MoveUp.Size = new System.Drawing.Size(35, 36);
            this.toolStripButton_MoveUp.Text = "Move Up";
            this.toolStripButton_MoveUp.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton_MoveDown
            // 
            this.toolStripButton_MoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_MoveDown.Image = global::LorsaNor_Icons_v1.GoToDown_32;
            this.toolStripButton_MoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_MoveDown.Name = "toolStripButton_MoveDown";
            this.toolStripButton_MoveDown.Size = new System.Drawing.Size(35, 36);
            this.toolStripButton_MoveDown.Text = "Move Down";
            this.toolStripButton_MoveDown.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton_MoveToBottom
            // 
            this.toolStripButton_MoveToBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_MoveToBottom.Image = global::LorsaNor_Icons_v1.GoToBottom_32;
            this.toolStripButton_MoveToBottom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_MoveToBottom.Name = "toolStripButton_MoveToBottom";
            this.toolStripButton_MoveToBottom.Size = new System.Drawing.Size(35, 36);
            this.toolStripButton_MoveToBottom.Text = "Move to Bottom";
            this.toolStripButton_MoveToBottom.Click += new System.EventHandler(this.toolStripButton_MoveToBottom_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(35, 6);
            // 
            // tsddbSortFiles
            // 
            this.tsddbSortFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddbSortFiles.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortAlphabeticallyToolStripMenuItem,
            this.sortNumericallyToolStripMenuItem,
            this.sortByTimestampToolStripMenuItem});
            this.tsddbSortFiles.Image = global::LorsaNor_Icons_v1.Sort_24;
            this.tsddbSortFiles.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbSortFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSortFiles.Name = "tsddbSortFiles";
            this.tsddbSortFiles.Size = new System.Drawing.Size(35, 28);
            this.tsddbSortFiles.Text = "toolStripDropDownButton1";
            // 
            // sortAlphabeticallyToolStripMenuItem
            // 
            this.sortAlphabeticallyToolStripMenuItem.Name = "sortAlphabeticallyToolStripMenuItem";
            this.sortAlphabeticallyToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.sortAlphabeticallyToolStripMenuItem.Text = "Sort Alphabetically";
            this.sortAlphabeticallyToolStripMenuItem.Click += new System.EventHandler(this.sortAlphabeticallyToolStripMenuItem_Click);
            // 
            // sortNumericallyToolStripMenuItem
            // 
            this.sortNumericallyToolStripMenuItem.Name = "sortNumericallyToolStripMenuItem";
            this.sortNumericallyToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.sortNumericallyToolStripMenuItem.Text = "Sort Numerically";
            this.sortNumericallyToolStripMenuItem.Click += new System.EventHandler(this.sortNumericallyToolStripMenuItem_Click);
            // 
            // sortByTimestampToolStripMenuItem
            // 
            this.sortByTimestampToolStripMenuItem.Name = "sortByTimestampToolStripMenuItem";
            this.sortByTimestampToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.sortByTimestampToolStripMenuItem.Text = "Sort by File Modified Time";
            this.sortByTimestampToolStripMenuItem.Click += new System.EventHandler(this.sortByTimestampToolStripMenuItem_Click);
            // 
            // gbFileSelection
            // 
            this.gbFileSelection.BackColor = System.Drawing.SystemColors.Control;
            this.gbFileSelection.Controls.Add(this.gbFormatOptions);
            this.gbFileSelection.Controls.Add(this.gbSelectedFilesReportBox);
            this.gbFileSelection.Controls.Add(this.icbICPCompany);
            this.gbFileSelection.Controls.Add(this.btnSelectFiles);
            this.gbFileSelection.Controls.Add(this.cbDataFileFormat);
            this.gbFileSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbFileSelection.Location = new System.Drawing.Point(12, 12);
            this.gbFileSelection.Name = "gbFileSelection";
            this.gbFileSelection.Padding = new System.Windows.Forms.Padding(12);
            this.gbFileSelection.Size = new System.Drawing.Size(563, 384);
            this.gbFileSelection.TabIndex = 3;
            this.gbFileSelection.TabStop = false;
            this.gbFileSelection.Text = "Select and Add Files to Project";
            // 
            // gbFormatOptions
            // 
            this.gbFormatOptions.Location = new System.Drawing.Point(16, 83);
            this.gbFormatOptions.Name = "gbFormatOptions";
            this.gbFormatOptions.Padding = new System.Windows.Forms.Padding(12);
            this.gbFormatOptions.Size = new System.Drawing.Size(169, 65);
            this.gbFormatOptions.TabIndex = 11;
            this.gbFormatOptions.TabStop = false;
            this.gbFormatOptions.Text = "Options";
            // 
            // gbSelectedFilesReportBox
            // 
            this.gbSelectedFilesReportBox.Controls.Add(this.btnClearFiles);
            this.gbSelectedFilesReportBox.Controls.Add(this.btnAddToProject);
            this.gbSelectedFilesReportBox.Controls.Add(this.lblNumBad);
            this.gbSelectedFilesReportBox.Controls.Add(this.lblBadFilesLabel);
            this.gbSelectedFilesReportBox.Controls.Add(this.lblNumOK);
            this.gbSelectedFilesReportBox.Controls.Add(this.label1);
            this.gbSelectedFilesReportBox.Controls.Add(this.lblNumFiles);
            this.gbSelectedFilesReportBox.Controls.Add(this.label2);
            this.gbSelectedFilesReportBox.Location = new System.Drawing.Point(16, 209);
            this.gbSelectedFilesReportBox.Name = "gbSelectedFilesReportBox";
            this.gbSelectedFilesReportBox.Padding = new System.Windows.Forms.Padding(12);
            this.gbSelectedFilesReportBox.Size = new System.Drawing.Size(170, 160);
            this.gbSelectedFilesReportBox.TabIndex = 10;
            this.gbSelectedFilesReportBox.TabStop = false;
            this.gbSelectedFilesReportBox.Text = "Selected Files";
            // 
            // btnClearFiles
            // 
            this.btnClearFiles.Enabled = false;
            this.btnClearFiles.Image = global::LorsaNor_Icons_v1.ListRemove_24;
            this.btnClearFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearFiles.Location = new System.Drawing.Point(15, 123);
            this.btnClearFiles.Name = "btnClearFiles";
            this.btnClearFiles.Size = new System.Drawing.Size(140, 30);
            this.btnClearFiles.TabIndex = 10;
            this.btnClearFiles.Text = "Reset Selected Files";
            this.btnClearFiles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnClearFiles.UseVisualStyleBackColor = true;
            this.btnClearFiles.Click += new System.EventHandler(this.btnClearFiles_Click);
            // 
            // btnAddToProject
            // 
            this.btnAddToProject.Enabled = false;
            this.btnAddToProject.Image = global::LorsaNor_Icons_v1.ListAdd_32;
            this.btnAddToProject.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddToProject.Location = new System.Drawing.Point(15, 72);
            this.btnAddToProject.Name = "btnAddToProject";
            this.btnAddToProject.Size = new System.Drawing.Size(140, 45);
            this.btnAddToProject.TabIndex = 2;
            this.btnAddToProject.Text = "Add Valid Files\r\nto Project";
            this.btnAddToProject.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddToProject.UseVisualStyleBackColor = true;
            this.btnAddToProject.Click += new System.EventHandler(this.btnAddToProject_Click);
            // 
            // lblNumBad
            // 
            this.lblNumBad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNumBad.AutoSize = true;
            this.lblNumBad.Location = new System.Drawing.Point(142, 51);
            this.lblNumBad.Name = "lblNumBad";
            this.lblNumBad.Size = new System.Drawing.Size(13, 13);
            this.lblNumBad.TabIndex = 9;
            this.lblNumBad.Text = "0";
            this.lblNumBad.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblBadFilesLabel
            // 
            this.lblBadFilesLabel.AutoSize = true;
            this.lblBadFilesLabel.Location = new System.Drawing.Point(12, 51);
            this.lblBadFilesLabel.Name = "lblBadFilesLabel";
            this.lblBadFilesLabel.Size = new System.Drawing.Size(75, 13);
            this.lblBadFilesLabel.TabIndex = 6;
            this.lblBadFilesLabel.Text = "# Invalid Files:";
            // 
            // lblNumOK
            // 
            this.lblNumOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNumOK.AutoSize = true;
            this.lblNumOK.Location = new System.Drawing.Point(142, 38);
            this.lblNumOK.Name = "lblNumOK";
            this.lblNumOK.Size = new System.Drawing.Size(13, 13);
            this.lblNumOK.TabIndex = 8;
            this.lblNumOK.Text = "0";
            this.lblNumOK.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "# Files Selected:";
            // 
            // lblNumFiles
            // 
            this.lblNumFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNumFiles.AutoSize = true;
            this.lblNumFiles.Location = new System.Drawing.Point(142, 25);
            this.lblNumFiles.Name = "lblNumFiles";
            this.lblNumFiles.Size = new System.Drawing.Size(13, 13);
            this.lblNumFiles.TabIndex = 7;
            this.lblNumFiles.Text = "0";
            this.lblNumFiles.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "# Valid Files:";
            // 
            // icbICPCompany
            // 
            this.icbICPCompany.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.icbICPCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.icbICPCompany.ImageList = null;
            this.icbICPCompany.Indent = 0;
            this.icbICPCompany.ItemHeight = 15;
            this.icbICPCompany.Location = new System.Drawing.Point(16, 29);
            this.icbICPCompany.Name = "icbICPCompany";
            this.icbICPCompany.Size = new System.Drawing.Size(169, 21);
            this.icbICPCompany.TabIndex = 3;
            this.icbICPCompany.SelectedIndexChanged += new System.EventHandler(this.imageComboBox1_SelectedIndexChanged);
            // 
            // btnSelectFiles
            // 
            this.btnSelectFiles.Image = global::LorsaNor_Icons_v1.FileOpen_32;
            this.btnSelectFiles.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectFiles.Location = new System.Drawing.Point(16, 157);
            this.btnSelectFiles.Name = "btnSelectFiles";
            this.btnSelectFiles.Size = new System.Drawing.Size(170, 46);
            this.btnSelectFiles.TabIndex = 1;
            this.btnSelectFiles.Text = "Select New Files";
            this.btnSelectFiles.UseVisualStyleBackColor = true;
            this.btnSelectFiles.Click += new System.EventHandler(this.btnSelectFiles_Click);
            // 
            // cbDataFileFormat
            // 
            this.cbDataFileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataFileFormat.FormattingEnabled = true;
            this.cbDataFileFormat.Location = new System.Drawing.Point(16, 56);
            this.cbDataFileFormat.Name = "cbDataFileFormat";
            this.cbDataFileFormat.Size = new System.Drawing.Size(170, 21);
            this.cbDataFileFormat.TabIndex = 0;
            this.cbDataFileFormat.SelectedIndexChanged += new System.EventHandler(this.cbDataFileFormat_SelectedIndexChanged);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator7,
            this.toolStripSeparator10,
            this.toolStripButton3,
            this.toolStripSeparator1,
            this.toolStripSplitButton1,
            this.tsbRemoveLogBook,
            this.tsbFormHelp});
            this.toolStrip2.Location = new System.Drawing.Point(0, 611);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1381, 39);
            this.toolStrip2.TabIndex = 9;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = global::LorsaNor_Icons_v1.ActionCancel_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(79, 36);
            this.toolStripButton1.Text = "Cancel";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = global::LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.LoadDataAndSave_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = global::LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click_1);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSplitButton1.AutoToolTip = false;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.universalToolStripMenuItem,
            this.cODESToolStripMenuItem});
            this.toolStripSplitButton1.Image = global::LorsaNor_Icons_v1.LogbookUniversal_32;
            this.toolStripSplitButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(166, 36);
            this.toolStripSplitButton1.Text = "Choose LogBook File";
            this.toolStripSplitButton1.ToolTipText = "\r\n";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.ChooseLogBookFile);
            // 
            // universalToolStripMenuItem
            // 
            this.universalToolStripMenuItem.Image = global::LorsaNor_Icons_v1.LogbookUniversal_32;
            this.universalToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.universalToolStripMenuItem.Name = "universalToolStripMenuItem";
            this.universalToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.universalToolStripMenuItem.Text = "Universal";
            this.universalToolStripMenuItem.Click += new System.EventHandler(this.universalToolStripMenuItem_Click);
            // 
            // cODESToolStripMenuItem
            // 
            this.cODESToolStripMenuItem.Checked = true;
            this.cODESToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cODESToolStripMenuItem.Image = global::LorsaNor_Icons_v1.LogBookCODES_32;
            this.cODESToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cODESToolStripMenuItem.Name = "cODESToolStripMenuItem";
            this.cODESToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
            this.cODESToolStripMenuItem.Text = "CODES";
            this.cODESToolStripMenuItem.Click += new System.EventHandler(this.cODESToolStripMenuItem_Click);
            // 
            // tsbRemoveLogBook
            // 
            this.tsbRemoveLogBook.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRemoveLogBook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRemoveLogBook.Image = ((System.Drawing.Image)(resources.GetObject("tsbRemoveLogBook.Image")));
            this.tsbRemoveLogBook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRemoveLogBook.Name = "tsbRemoveLogBook";
            this.tsbRemoveLogBook.Size = new System.Drawing.Size(125, 36);
            this.tsbRemoveLogBook.Text = "Remove LogBook File";
            this.tsbRemoveLogBook.Click += new System.EventHandler(this.tsbRemoveLogBook_Click);
            // 
            // tsbFormHelp
            // 
            this.tsbFormHelp.AutoToolTip = false;
            this.tsbFormHelp.Image = global::LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new System.Drawing.Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new System.EventHandler(this.tsbFormHelp_Click);
            // 
            // gbTimingTemplates
            // 
            this.gbTimingTemplates.BackColor = System.Drawing.SystemColors.Control;
            this.gbTimingTemplates.Controls.Add(this.olvTimingTemplates);
            this.gbTimingTemplates.Controls.Add(this.toolStrip3);
            this.gbTimingTemplates.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbTimingTemplates.Location = new System.Drawing.Point(12, 425);
            this.gbTimingTemplates.Name = "gbTimingTemplates";
            this.gbTimingTemplates.Padding = new System.Windows.Forms.Padding(12);
            this.gbTimingTemplates.Size = new System.Drawing.Size(563, 174);
            this.gbTimingTemplates.TabIndex = 11;
            this.gbTimingTemplates.TabStop = false;
            this.gbTimingTemplates.Text = "Timing Templates";
            // 
            // olvTimingTemplates
            // 
            this.olvTimingTemplates.AllColumns.Add(this.olvColTT_Name);
            this.olvTimingTemplates.AllColumns.Add(this.olvColTT_NumAllocated);
            this.olvTimingTemplates.AllColumns.Add(this.olvColTT_Masses);
            this.olvTimingTemplates.AllColumns.Add(this.olvColTT_Sweep);
            this.olvTimingTemplates.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvTimingTemplates.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvTimingTemplates.CellEditUseWholeCell = false;
            this.olvTimingTemplates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColTT_Name,
            this.olvColTT_NumAllocated,
            this.olvColTT_Masses,
            this.olvColTT_Sweep});
            this.olvTimingTemplates.ContextMenuStrip = this.cmsTimingTemplates;
            this.olvTimingTemplates.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvTimingTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvTimingTemplates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvTimingTemplates.FullRowSelect = true;
            this.olvTimingTemplates.GridLines = true;
            this.olvTimingTemplates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvTimingTemplates.HideSelection = false;
            this.olvTimingTemplates.Location = new System.Drawing.Point(12, 64);
            this.olvTimingTemplates.Name = "olvTimingTemplates";
            this.olvTimingTemplates.ShowGroups = false;
            this.olvTimingTemplates.ShowSortIndicators = false;
            this.olvTimingTemplates.Size = new System.Drawing.Size(539, 98);
            this.olvTimingTemplates.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.olvTimingTemplates.TabIndex = 11;
            this.olvTimingTemplates.UseAlternatingBackColors = true;
            this.olvTimingTemplates.UseCompatibleStateImageBehavior = false;
            this.olvTimingTemplates.UseOverlays = false;
            this.olvTimingTemplates.UseTranslucentSelection = true;
            this.olvTimingTemplates.View = System.Windows.Forms.View.Details;
            this.olvTimingTemplates.BeforeSorting += new System.EventHandler<BrightIdeasSoftware.BeforeSortingEventArgs>(this.olvTimingTemplates_BeforeSorting);
            this.olvTimingTemplates.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.olvTimingTemplates_CellClick);
            this.olvTimingTemplates.SelectionChanged += new System.EventHandler(this.olvTimingTemplates_SelectionChanged);
            // 
            // olvColTT_Name
            // 
            this.olvColTT_Name.AspectName = "";
            this.olvColTT_Name.Text = "Timing Template";
            this.olvColTT_Name.Width = 70;
            // 
            // olvColTT_NumAllocated
            // 
            this.olvColTT_NumAllocated.IsEditable = false;
            this.olvColTT_NumAllocated.Text = "#";
            this.olvColTT_NumAllocated.Width = 40;
            // 
            // olvColTT_Masses
            // 
            this.olvColTT_Masses.AspectName = "GetNumberOfMasses";
            this.olvColTT_Masses.IsEditable = false;
            this.olvColTT_Masses.Text = "# Masses";
            this.olvColTT_Masses.Width = 70;
            // 
            // olvColTT_Sweep
            // 
            this.olvColTT_Sweep.AspectName = "SweepTime";
            this.olvColTT_Sweep.AspectToStringFormat = "{0:0.000000}";
            this.olvColTT_Sweep.IsEditable = false;
            this.olvColTT_Sweep.Text = "Sweep Time (s)";
            this.olvColTT_Sweep.Width = 70;
            // 
            // cmsTimingTemplates
            // 
            this.cmsTimingTemplates.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.allocateToAllDatafilesToolStripMenuItem,
            this.toolStripSeparator6,
            this.duplicateToolStripMenuItem,
            this.toolStripSeparator4,
            this.replaceFromProfileToolStripMenuItem,
            this.saveToProfileToolStripMenuItem,
            this.toolStripSeparator5,
            this.deleteAllTemplatesFromProfileToolStripMenuItem});
            this.cmsTimingTemplates.Name = "contextMenuStrip1";
            this.cmsTimingTemplates.Size = new System.Drawing.Size(289, 250);
            this.cmsTimingTemplates.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip3_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::LorsaNor_Icons_v1.ActionEdit_32;
            this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(288, 38);
            this.toolStripMenuItem1.Text = "Edit Timing Template";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // allocateToAllDatafilesToolStripMenuItem
            // 
            this.allocateToAllDatafilesToolStripMenuItem.Name = "allocateToAllDatafilesToolStripMenuItem";
            this.allocateToAllDatafilesToolStripMenuItem.Size = new System.Drawing.Size(288, 38);
            this.allocateToAllDatafilesToolStripMenuItem.Text = "Allocate to All Compatible File Entries";
            this.allocateToAllDatafilesToolStripMenuItem.Click += new System.EventHandler(this.allocateToAllDatafilesToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(285, 6);
            // 
            // duplicateToolStripMenuItem
            // 
            this.duplicateToolStripMenuItem.Image = global::LorsaNor_Icons_v1.ActionCopy_32;
            this.duplicateToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.Size = new System.Drawing.Size(288, 38);
            this.duplicateToolStripMenuItem.Text = "Duplicate Timing Template";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(285, 6);
            // 
            // replaceFromProfileToolStripMenuItem
            // 
            this.replaceFromProfileToolStripMenuItem.Image = global::LorsaNor_Icons_v1.CopyFromProfile_32;
            this.replaceFromProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.replaceFromProfileToolStripMenuItem.Name = "replaceFromProfileToolStripMenuItem";
            this.replaceFromProfileToolStripMenuItem.Size = new System.Drawing.Size(288, 38);
            this.replaceFromProfileToolStripMenuItem.Text = "Replace From Profile...";
            // 
            // saveToProfileToolStripMenuItem
            // 
            this.saveToProfileToolStripMenuItem.Image = global::LorsaNor_Icons_v1.CopyToProfile_32;
            this.saveToProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToProfileToolStripMenuItem.Name = "saveToProfileToolStripMenuItem";
            this.saveToProfileToolStripMenuItem.Size = new System.Drawing.Size(288, 38);
            this.saveToProfileToolStripMenuItem.Text = "Save To Profile";
            this.saveToProfileToolStripMenuItem.Click += new System.EventHandler(this.saveToProfileToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(285, 6);
            // 
            // deleteAllTemplatesFromProfileToolStripMenuItem
            // 
            this.deleteAllTemplatesFromProfileToolStripMenuItem.Image = global::LorsaNor_Icons_v1.ListRemove_32;
            this.deleteAllTemplatesFromProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteAllTemplatesFromProfileToolStripMenuItem.Name = "deleteAllTemplatesFromProfileToolStripMenuItem";
            this.deleteAllTemplatesFromProfileToolStripMenuItem.Size = new System.Drawing.Size(288, 38);
            this.deleteAllTemplatesFromProfileToolStripMenuItem.Text = "Delete All Templates From Profile";
            this.deleteAllTemplatesFromProfileToolStripMenuItem.Click += new System.EventHandler(this.deleteAllTemplatesFromProfileToolStripMenuItem_Click);
            // 
            // toolStrip3
            // 
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddTT,
            this.tsbDeleteTT,
            this.toolStripSeparator3,
            this.tsbCreateTT,
            this.toolStripSeparator8,
            this.tsmEditTT,
            this.tsmSaveTT,
            this.toolStripSeparator11,
            this.tslProfileTTsAreAvailable});
            this.toolStrip3.Location = new System.Drawing.Point(12, 25);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(539, 39);
            this.toolStrip3.TabIndex = 12;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // tsbAddTT
            // 
            this.tsbAddTT.Image = global::LorsaNor_Icons_v1.ListAdd_32;
            this.tsbAddTT.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAddTT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAddTT.Name = "tsbAddTT";
            this.tsbAddTT.Size = new System.Drawing.Size(36, 36);
            this.tsbAddTT.ToolTipText = "Add";
            this.tsbAddTT.Click += new System.EventHandler(this.tsbAddTT_Click);
            // 
            // tsbDeleteTT
            // 
            this.tsbDeleteTT.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbDeleteTT.Image = global::LorsaNor_Icons_v1.ListRemove_32;
            this.tsbDeleteTT.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDeleteTT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDeleteTT.Name = "tsbDeleteTT";
            this.tsbDeleteTT.Size = new System.Drawing.Size(36, 36);
            this.tsbDeleteTT.ToolTipText = "Delete";
            this.tsbDeleteTT.Click += new System.EventHandler(this.tsbDeleteTT_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbCreateTT
            // 
            this.tsbCreateTT.Image = global::LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbCreateTT.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCreateTT.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCreateTT.Name = "tsbCreateTT";
            this.tsbCreateTT.Size = new System.Drawing.Size(71, 36);
            this.tsbCreateTT.Text = "Reset";
            this.tsbCreateTT.ToolTipText = "Create";
            this.tsbCreateTT.Click += new System.EventHandler(this.tsbCreateTT_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // tsmEditTT
            // 
            this.tsmEditTT.Image = global::LorsaNor_Icons_v1.ActionEdit_32;
            this.tsmEditTT.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmEditTT.Name = "tsmEditTT";
            this.tsmEditTT.Size = new System.Drawing.Size(71, 39);
            this.tsmEditTT.Text = "Edit";
            this.tsmEditTT.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // tsmSaveTT
            // 
            this.tsmSaveTT.Image = global::LorsaNor_Icons_v1.CopyToProfile_32;
            this.tsmSaveTT.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsmSaveTT.Name = "tsmSaveTT";
            this.tsmSaveTT.Size = new System.Drawing.Size(129, 39);
            this.tsmSaveTT.Text = "Save To Profile";
            this.tsmSaveTT.Click += new System.EventHandler(this.saveToProfileToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
            // 
            // tslProfileTTsAreAvailable
            // 
            this.tslProfileTTsAreAvailable.Name = "tslProfileTTsAreAvailable";
            this.tslProfileTTsAreAvailable.Size = new System.Drawing.Size(158, 36);
            this.tslProfileTTsAreAvailable.Text = "Profile Template(s) Available";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel1.Controls.Add(this.gbFileSelection);
            this.splitContainer1.Panel1.Controls.Add(this.gbTimingTemplates);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(12);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(1381, 611);
            this.splitContainer1.SplitterDistance = 587;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 12;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            this.splitContainer1.Resize += new System.EventHandler(this.splitContainer1_Resize);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(788, 611);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.olvFileList);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Location = new System.Drawing.Point(4, 28);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(780, 579);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Files";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.olvFileEntryList);
            this.tabPage2.Location = new System.Drawing.Point(4, 28);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(780, 579);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Measurements";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // olvFileEntryList
            // 
            this.olvFileEntryList.AllColumns.Add(this.fileEntryList_FileName);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryList_DataFileIndex);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryList_EntryName);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryList_NumSweeps);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryList_NumMasses);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryListCol_TimingTemplate);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryListCol_TimingGap);
            this.olvFileEntryList.AllColumns.Add(this.fileEntryListCol_AbsoluteTime);
            this.olvFileEntryList.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.olvFileEntryList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvFileEntryList.CellEditUseWholeCell = false;
            this.olvFileEntryList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileEntryList_FileName,
            this.fileEntryList_DataFileIndex,
            this.fileEntryList_EntryName,
            this.fileEntryList_NumSweeps,
            this.fileEntryList_NumMasses,
            this.fileEntryListCol_TimingTemplate,
            this.fileEntryListCol_TimingGap,
            this.fileEntryListCol_AbsoluteTime});
            this.olvFileEntryList.ContextMenuStrip = this.cmsFileEntryList;
            this.olvFileEntryList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvFileEntryList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvFileEntryList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvFileEntryList.FullRowSelect = true;
            this.olvFileEntryList.GridLines = true;
            this.olvFileEntryList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvFileEntryList.HideSelection = false;
            this.olvFileEntryList.Location = new System.Drawing.Point(3, 3);
            this.olvFileEntryList.Name = "olvFileEntryList";
            this.olvFileEntryList.ShowGroups = false;
            this.olvFileEntryList.ShowSortIndicators = false;
            this.olvFileEntryList.Size = new System.Drawing.Size(774, 573);
            this.olvFileEntryList.TabIndex = 1;
            this.olvFileEntryList.UseAlternatingBackColors = true;
            this.olvFileEntryList.UseCompatibleStateImageBehavior = false;
            this.olvFileEntryList.UseOverlays = false;
            this.olvFileEntryList.UseTranslucentSelection = true;
            this.olvFileEntryList.View = System.Windows.Forms.View.Details;
            this.olvFileEntryList.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvFileEntryList_CellEditFinishing);
            this.olvFileEntryList.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvFileEntryList_CellEditStarting);
            // 
            // fileEntryList_FileName
            // 
            this.fileEntryList_FileName.AspectName = "SourceFilename";
            this.fileEntryList_FileName.IsEditable = false;
            this.fileEntryList_FileName.Text = "File Name";
            this.fileEntryList_FileName.Width = 120;
            // 
            // fileEntryList_DataFileIndex
            // 
            this.fileEntryList_DataFileIndex.AspectName = "IndexInDataFile";
            this.fileEntryList_DataFileIndex.IsEditable = false;
            this.fileEntryList_DataFileIndex.Text = "Index";
            this.fileEntryList_DataFileIndex.Width = 100;
            // 
            // fileEntryList_EntryName
            // 
            this.fileEntryList_EntryName.AspectName = "FileEntryName";
            this.fileEntryList_EntryName.IsEditable = false;
            this.fileEntryList_EntryName.Text = "Entry Name";
            this.fileEntryList_EntryName.Width = 100;
            // 
            // fileEntryList_NumSweeps
            // 
            this.fileEntryList_NumSweeps.AspectName = "NumSweeps";
            this.fileEntryList_NumSweeps.IsEditable = false;
            this.fileEntryList_NumSweeps.Text = "# Sweeps";
            this.fileEntryList_NumSweeps.Width = 100;
            // 
            // fileEntryList_NumMasses
            // 
            this.fileEntryList_NumMasses.AspectName = "NumMasses";
            this.fileEntryList_NumMasses.IsEditable = false;
            this.fileEntryList_NumMasses.Text = "# Masses";
            this.fileEntryList_NumMasses.Width = 100;
            // 
            // fileEntryListCol_TimingTemplate
            // 
            this.fileEntryListCol_TimingTemplate.AspectName = "";
            this.fileEntryListCol_TimingTemplate.MinimumWidth = 100;
            this.fileEntryListCol_TimingTemplate.Text = "Timing Template";
            this.fileEntryListCol_TimingTemplate.Width = 100;
            // 
            // fileEntryListCol_TimingGap
            // 
            this.fileEntryListCol_TimingGap.MinimumWidth = 100;
            this.fileEntryListCol_TimingGap.Text = "Timing Gap";
            this.fileEntryListCol_TimingGap.Width = 100;
            // 
            // fileEntryListCol_AbsoluteTime
            // 
            this.fileEntryListCol_AbsoluteTime.AspectName = "AbsoluteStartTime";
            this.fileEntryListCol_AbsoluteTime.IsEditable = false;
            this.fileEntryListCol_AbsoluteTime.Text = "Timestamp";
            this.fileEntryListCol_AbsoluteTime.Width = 100;
            // 
            // cmsFileEntryList
            // 
            this.cmsFileEntryList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fillDownTimingTemplateToolStripMenuItem,
            this.fillDownTimingGapToolStripMenuItem});
            this.cmsFileEntryList.Name = "cmsFileEntryList";
            this.cmsFileEntryList.Size = new System.Drawing.Size(218, 48);
            // 
            // fillDownTimingTemplateToolStripMenuItem
            // 
            this.fillDownTimingTemplateToolStripMenuItem.Name = "fillDownTimingTemplateToolStripMenuItem";
            this.fillDownTimingTemplateToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.fillDownTimingTemplateToolStripMenuItem.Text = "Fill Down Timing Template";
            this.fillDownTimingTemplateToolStripMenuItem.Click += new System.EventHandler(this.fillDownTimingTemplateToolStripMenuItem_Click);
            // 
            // fillDownTimingGapToolStripMenuItem
            // 
            this.fillDownTimingGapToolStripMenuItem.Name = "fillDownTimingGapToolStripMenuItem";
            this.fillDownTimingGapToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.fillDownTimingGapToolStripMenuItem.Text = "Fill Down Timing Gap";
            this.fillDownTimingGapToolStripMenuItem.Click += new System.EventHandler(this.fillDownTimingGapToolStripMenuItem_Click);
            // 
            // openCSVLogFileDialog
            // 
            this.openCSVLogFileDialog.DefaultExt = "csv";
            this.openCSVLogFileDialog.Filter = "CSV Files|*.csv|TXT Files|*.txt|Excel Files|*.xlsx;*.xls";
            this.openCSVLogFileDialog.RestoreDirectory = true;
            this.openCSVLogFileDialog.SupportMultiDottedExtensions = true;
            this.openCSVLogFileDialog.Title = "Open Log Book File";
            // 
            // openBatchFolderDialog
            // 
            this.openBatchFolderDialog.AddExtension = false;
            this.openBatchFolderDialog.CheckFileExists = false;
            this.openBatchFolderDialog.FileName = "Load From Here";
            this.openBatchFolderDialog.Filter = "Folder|Load From Here;";
            this.openBatchFolderDialog.Title = "Choose Folder";
            // 
            // exportToFolderDialog
            // 
            this.exportToFolderDialog.AddExtension = false;
            this.exportToFolderDialog.CheckFileExists = false;
            this.exportToFolderDialog.FileName = "Export To Here";
            this.exportToFolderDialog.Filter = "Folder|Export To Here;";
            this.exportToFolderDialog.Title = "Choose Folder";
            // 
            // FileLoaderForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1381, 650);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip2);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FileLoaderForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load Data Files";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FileLoader_FormClosing);
            this.Shown += new System.EventHandler(this.FileLoaderForm_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileDragDropOntoForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileDragDropOntoForm_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.olvFileList)).EndInit();
            this.cmsFileList.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.gbFileSelection.ResumeLayout(false);
            this.gbSelectedFilesReportBox.ResumeLayout(false);
            this.gbSelectedFilesReportBox.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.gbTimingTemplates.ResumeLayout(false);
            this.gbTimingTemplates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvTimingTemplates)).EndInit();
            this.cmsTimingTemplates.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvFileEntryList)).EndInit();
            this.cmsFileEntryList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// InitializeComponent must run first, because the delegates below attach to columns it
        /// creates and the fonts are read from one of its labels.
        /// </summary>
        public FileLoaderForm(Profile WorkingProfile, Project WorkingProject)
        {
            this.InitializeComponent();

            TitleStyle = FormTitleStyle.ProfileAndProjectNames;

            // Greys a template row unless at least one data file in FormProject lists its
            // UniqueName among its TimingTemplateNames. It returns as soon as it finds a match, so
            // only unused templates turn grey.
            olvTimingTemplates.RowFormatter = new RowFormatterDelegate(
                delegate (OLVListItem olvi)
                {
                    if (FormProject == null) { return; }
                    TimingTemplate tt = (TimingTemplate)olvi.RowObject;
                    foreach (DataFile df in FormProject.OriginalDataFiles)
                    {
                        if (df.TimingTemplateNames.Contains(tt.UniqueName))
                        {
                            olvi.ForeColor = olvTimingTemplates.ForeColor;
                            return;
                        }
                    }
                    olvi.ForeColor = Color.Gray;
                }
            );

            // Finds the DataFile that owns the entry, turns the entry into its index within that
            // file and returns the template name stored there. It returns an empty string when
            // there is no project or the entry has no owning file.
            fileEntryListCol_TimingTemplate.AspectGetter = new AspectGetterDelegate(
                delegate (Object rowObject)
                {

                    if (FormProject == null) { return ""; }

                    FileTemplate ft = rowObject as FileTemplate;
                    DataFile df = FormProject.GetDataFileByFileTemplate(ft);
                    if (df != null)
                    {
                        int index = df.GetFileTemplateIndex(ft);
                        return df.GetTimingTemplateName(index);
                    }
                    return "";
                }
            );

            // Gaps are stored per data file, but whether a gap exists is decided from the entry's
            // position in the whole project. For example, with 3 entries in total, master index 2
            // is not less than 3 - 1, so it shows "--".
            fileEntryListCol_TimingGap.AspectGetter = new AspectGetterDelegate(
                delegate (Object rowObject)
                {

                    if (FormProject == null) { return ""; }

                    FileTemplate ft = rowObject as FileTemplate;
                    int ftIndex = FormProject.GetMasterIndexOfFileTemplate(ft);
                    if (ftIndex >= FormProject.GetTotalNumberOfFileTemplates() - 1)//This file template is the last one and has no gap.
                    {
                        return "--";
                    }
                    else
                    {
                        if (FormProject.GetFileTemplateByIndex(ftIndex + 1).AbsoluteStartTimePresent)//The next file template has an absolute time, so it has no gap.
                        {
                            return "--";
                        }
                        else
                        {
                            DataFile df = FormProject.GetDataFileByFileTemplate(ft);
                            // An entry whose owning file cannot be found shows an empty cell
                            // instead of "--".
                            if (df == null) { return ""; }
                            int index = df.GetFileTemplateIndex(ft);
                            return df.GetTimingGap(index);
                        }
                    }
                }
            );

            // Uses the same rules as the getter, so edits to the last entry, or to an entry
            // followed by an absolute-time entry, are dropped without a message. NewValue is cast
            // straight to int before it is stored on the owning file.
            fileEntryListCol_TimingGap.AspectPutter = new AspectPutterDelegate(
                delegate (Object rowObject, Object NewValue)
                {

                    if (FormProject == null) { return; }

                    FileTemplate ft = rowObject as FileTemplate;
                    int ftIndex = FormProject.GetMasterIndexOfFileTemplate(ft);
                    if (ftIndex >= FormProject.GetTotalNumberOfFileTemplates() - 1)//This file template is the last one and has no gap.
                    {
                        return;
                    }
                    else
                    {
                        if (FormProject.GetFileTemplateByIndex(ftIndex + 1).AbsoluteStartTimePresent)//The next file template has an absolute time, so it has no gap.
                        {
                            return;
                        }
                        else
                        {
                            DataFile df = FormProject.GetDataFileByFileTemplate(ft);
                            int index = df.GetFileTemplateIndex(ft);
                            df.SetTimingGap(index, (int)NewValue);
                            return;
                        }
                    }
                }
            );

            // The name column has an empty AspectName, so this getter alone supplies the
            // UniqueName shown.
            olvColTT_Name.AspectGetter = new AspectGetterDelegate(
                delegate (Object rowObject)
                {
                    return (rowObject as TimingTemplate).UniqueName;
                }
            );

            // The rename goes through FormProject.RenameTT so the project can check the new name.
            // UpdateGUI runs whether or not the rename worked, so the list always shows the name
            // the project actually kept.
            olvColTT_Name.AspectPutter = new AspectPutterDelegate(
                delegate (Object rowObject, Object NewValue)
                {
                    if (FormProject == null) { return; }
                    TimingTemplate tt = rowObject as TimingTemplate;
                    string value = (string)NewValue;
                    if (!FormProject.RenameTT(tt.UniqueName, value))
                    {
                        CrossThreadDialogManager.ShowPopUp(this, "There was an error renaming this TimingTemplate,\nthe new name is invalid.",
                            "Error Renaming TimingTemplate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    UpdateGUI();
                }
            );

            // Shows how many entries use this template, as counted by GetNumWithTT, or an empty
            // string when there is no project.
            olvColTT_NumAllocated.AspectGetter = new AspectGetterDelegate(
                delegate (Object rowObject)
                {
                    if (FormProject == null) { return ""; }
                    TimingTemplate tt = rowObject as TimingTemplate;
                    return FormProject.GetNumWithTT(tt.UniqueName);
                }
            );

            
            // No logbook has been thrown away yet when the form opens.
            RemindUserThatLogBookFileWillBeCleared = false;

            // Both fonts come from the designer label, so a font change in the designer carries
            // over to both the normal and the bold style.
            NormalLabelFont = lblBadFilesLabel.Font;
            BoldLabelFont = new Font(NormalLabelFont, FontStyle.Bold);
            // Sets the form's profile and project with the ProjectDeep_Profile level.
            // SyncLogbookType on the next line reads FormProject, so this call has to come first.
            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.ProjectDeep_Profile);

            // Brings the logbook button's caption, icon and ticked type in line with the project
            // before the form is first shown.
            SyncLogbookType();

        }

        #endregion
        #region FORM EVENTS
        #region LOAD

        /// <summary>
        /// Refills the company combo and picks the starting company and format. With no data files
        /// it uses the profile option "Profile.FileLoading.DefaultDataFileFormat". With files it
        /// uses the first file's ExpectedFormat. Revert and TTF_NewProjectProfile call it again to
        /// resync the combos.
        /// </summary>
        public override void InitForm()
        {
            icbICPCompany.Items.Clear();
            // Images are added in the same loop as the items, so item i's ImageIndex points at
            // company i's icon.
            ImageList myimageList = new ImageList();
            myimageList.ImageSize = new Size(16, 16);
            myimageList.ColorDepth = ColorDepth.Depth32Bit;
            for (int i = 0; i < ICPCompanies.CompanyList.Count; i++)
            {
                ImageComboBox.ImageComboBoxItem item = new ImageComboBox.ImageComboBoxItem();
                item.Text = ICPCompanies.CompanyList[i].Name;
                item.ImageIndex = i;
                icbICPCompany.ComboBoxAddItem(item);
                myimageList.Images.Add(ICPCompanies.CompanyList[i].Icon16);
            }
            icbICPCompany.ImageList = myimageList;


            // Index 0 is the fallback for both company and format when the saved format does not
            // match any company.
            int SelectedCompany = 0;//start with first company in the list
            int SelectedCompanyDataFormat = 0;//start with first format in the list of that company
            DataFileFormats DefaultDataFormat = DataFileFormats.Unknown;
            // An empty project takes its default from the profile setting. The value "Last Choice"
            // instead reads the format that FileLoader_FormClosing saved in CustomFormFields.
            if (FormProject.OriginalDataFiles.Count <= 0)
            {
                string DefaultFormatSetting = FormProfile.Options.GetOption("Profile.FileLoading.DefaultDataFileFormat").StringValue;
                if (DefaultFormatSetting == "Last Choice")
                {
                    if (!Enum.TryParse(CustomFormFields.Get("LastUsedDataFileFormat"), out DefaultDataFormat))
                    {
                        DefaultDataFormat = DataFileFormats.Unknown;//not set yet, so the choice is made when selecting files
                    }
                }
                else
                {
                    if (!Enum.TryParse(DefaultFormatSetting, out DefaultDataFormat))
                    {
                        DefaultDataFormat = DataFileFormats.Unknown;//bad setting, so the choice is made when selecting files
                    }
                }
            }
            else
            {
                // Once the project has files, the combos show the first file's format. UpdateGUI
                // disables both combos while any files are present.
                DefaultDataFormat = FormProject.OriginalDataFiles[0].ExpectedFormat;
            }
            //Now decode the DefaultDataFormat into a selection of ICPCompany and DataFileFormat
            if (DefaultDataFormat != DataFileFormats.Unknown)
            {
                // The first company whose FileFormats contains the format wins. Its position in
                // that list becomes the combo index, because ShowICPCompanyFileFormats fills
                // cbDataFileFormat in FileFormats order.
                for (int i = 0; i < ICPCompanies.CompanyList.Count; i++)
                {
                    if (ICPCompanies.CompanyList[i].FileFormats.Contains(DefaultDataFormat))
                    {
                        SelectedCompany = i;
                        SelectedCompanyDataFormat = ICPCompanies.CompanyList[i].FileFormats.IndexOf(DefaultDataFormat);
                        break;
                    }
                }
            }
            else//use the default configuration
            {
                // For Unknown, it uses the first company and that company's DefaultFormatIndex
                // when the index is 0 or more, and otherwise format 0.
                SelectedCompany = 0;
                if ((SelectedCompany >= 0) && (SelectedCompany < ICPCompanies.CompanyList.Count))
                {
                    int SelectedCompanyDefaultDataFormat = ICPCompanies.CompanyList[SelectedCompany].DefaultFormatIndex;
                    if (SelectedCompanyDefaultDataFormat >= 0)
                    {
                        SelectedCompanyDataFormat = SelectedCompanyDefaultDataFormat;
                    }
                }
            }
            // Each handler is detached while its SelectedIndex is set in code, so the setup does
            // not start UpdateGUI halfway through. The company is set first and the format list
            // refilled for it before the format index is applied.
            try
            {
                icbICPCompany.SelectedIndexChanged -= imageComboBox1_SelectedIndexChanged;
                if (icbICPCompany.Items.Count > 0)
                {
                    icbICPCompany.SelectedIndex = SelectedCompany;
                }
                icbICPCompany.SelectedIndexChanged += imageComboBox1_SelectedIndexChanged;

                // Rebuilds the format list only if the format shown belongs to another company,
                // then selects that company's default format, which the next step replaces.
                ShowICPCompanyFileFormats();

                cbDataFileFormat.SelectedIndexChanged -= cbDataFileFormat_SelectedIndexChanged;
                if (cbDataFileFormat.Items.Count > 0)
                {
                    cbDataFileFormat.SelectedIndex = SelectedCompanyDataFormat;
                }
                cbDataFileFormat.SelectedIndexChanged += cbDataFileFormat_SelectedIndexChanged;
            }
            catch
            {
                // If any step above throws, for example an index past the end of a list, it falls
                // back to the first company and its first format, using the same detach and
                // reattach pattern.
                icbICPCompany.SelectedIndexChanged -= imageComboBox1_SelectedIndexChanged;
                if (icbICPCompany.Items.Count > 0)
                {
                    icbICPCompany.SelectedIndex = 0;
                }
                icbICPCompany.SelectedIndexChanged += imageComboBox1_SelectedIndexChanged;

                ShowICPCompanyFileFormats();

                cbDataFileFormat.SelectedIndexChanged -= cbDataFileFormat_SelectedIndexChanged;
                if (cbDataFileFormat.Items.Count > 0)
                {
                    cbDataFileFormat.SelectedIndex = 0;
                }
                cbDataFileFormat.SelectedIndexChanged += cbDataFileFormat_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// UpdateGUI calls this on every refresh. It rebuilds cbDataFileFormat only when the
        /// company of the format shown differs from the company selected, so a format the user
        /// picked survives later refreshes. After a rebuild it selects the company's
        /// DefaultFormatIndex, or 0 when that index is negative. Its handler is detached during the
        /// rebuild so that UpdateGUI is not entered again.
        /// </summary>
        private void ShowICPCompanyFileFormats()
        {
            int SelectedCompany = icbICPCompany.SelectedIndex;
            // A SelectedIndex of -1, meaning no company is chosen, leaves the format list as it
            // is.
            if (SelectedCompany >= 0)
            {
                ICPCompany comp = ICPCompanies.CompanyList[SelectedCompany];
                ICPCompany currentSelectedFormatCompany = null;
                // An empty format text leaves currentSelectedFormatCompany null, which never
                // equals a company, so the list is always rebuilt.
                if (!string.IsNullOrEmpty(cbDataFileFormat.Text))
                {
                    currentSelectedFormatCompany = DataFileFormatsHelper.GetCompany(DataFileFormatsHelper.GetFormat(cbDataFileFormat.Text));
                }
                if (currentSelectedFormatCompany != comp)
                {
                    cbDataFileFormat.SelectedIndexChanged -= cbDataFileFormat_SelectedIndexChanged;
                    cbDataFileFormat.Items.Clear();
                    for (int i = 0; i < ICPCompanies.CompanyList[SelectedCompany].FileFormats.Count; i++)
                    {
                        String FormatName = DataFileFormatsHelper.GetName(ICPCompanies.CompanyList[SelectedCompany].FileFormats[i]);
                        cbDataFileFormat.Items.Add(FormatName);
                    }
                    int SelectedFormat = comp.DefaultFormatIndex;
                    if (SelectedFormat >= 0)
                    {
                        cbDataFileFormat.SelectedIndex = SelectedFormat;
                    }
                    else
                    {
                        cbDataFileFormat.SelectedIndex = 0;
                    }
                    cbDataFileFormat.SelectedIndexChanged += cbDataFileFormat_SelectedIndexChanged;
                }
            }
        }

        /// <summary>
        /// UpdateGUI calls ShowICPCompanyFileFormats, which refills the format list for the newly
        /// chosen company.
        /// </summary>
        private void imageComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Stores the format shown as its enum name under "LastUsedDataFileFormat". InitForm reads
        /// it back when the profile default is "Last Choice".
        /// </summary>
        private void FileLoader_FormClosing(object sender, FormClosingEventArgs e)
        {
            string CurDisplayedDataFileFormatName = cbDataFileFormat.Text;
            DataFileFormats MostRecentlySelectedFormat = DataFileFormatsHelper.GetFormat(CurDisplayedDataFileFormatName);
            CustomFormFields.Set("LastUsedDataFileFormat", MostRecentlySelectedFormat.ToString());
        }

        /// <summary>
        /// Opens a dialog that fits the format shown, remembers the folder of the first path chosen
        /// and passes all chosen paths to ProcessListOfFilesAsync.
        /// </summary>
        private void btnSelectFiles_Click(object sender, EventArgs e)
        {
            String CurDisplayedDataFileFormatName = cbDataFileFormat.Text;
            DataFileFormats CurDisplayedDataFileFormat = DataFileFormatsHelper.GetFormat(CurDisplayedDataFileFormatName);
            // The batch format picks one folder rather than files, so it uses the folder-style
            // dialog. Its single returned path is a placeholder inside the chosen folder.
            if (CurDisplayedDataFileFormat == DataFileFormats.Agilent_MassHunterBatch_v1)
            {
                openBatchFolderDialog.Title = "Load: " + DataFileFormatsHelper.GetName(CurDisplayedDataFileFormat); 
                openBatchFolderDialog.InitialDirectory = SystemConfig.PrevPaths.GetLastDataFileFolder();
                if (openBatchFolderDialog.ShowDialog() == DialogResult.OK)
                {
                    SystemConfig.PrevPaths.SetLastDataFileFolder(openBatchFolderDialog.FileNames[0]);
                    ProcessListOfFilesAsync(openBatchFolderDialog.FileNames);
                }
            }
            else
            {
                openFileDialog1.Title = "Load: " + DataFileFormatsHelper.GetName(CurDisplayedDataFileFormat);
                openFileDialog1.DefaultExt = DataFileFormatsHelper.GetExtension(CurDisplayedDataFileFormat);
                openFileDialog1.Multiselect = true;
                // The filter is built from the format's extension. For example, the extension
                // "csv" gives "CSV Files|*.csv".
                openFileDialog1.Filter = DataFileFormatsHelper.GetExtension(CurDisplayedDataFileFormat).ToUpper() + " Files|*." + DataFileFormatsHelper.GetExtension(CurDisplayedDataFileFormat);
                openFileDialog1.FileName = "";
                openFileDialog1.InitialDirectory = SystemConfig.PrevPaths.GetLastDataFileFolder();
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    SystemConfig.PrevPaths.SetLastDataFileFolder(openFileDialog1.FileNames[0]);
                    ProcessListOfFilesAsync(openFileDialog1.FileNames);
                }
            }
        }

        /// <summary>
        /// The format is read from the combo before GenericAsync starts, because the delegate
        /// changes the UI only through Invoke. Each call replaces what is in the holding pen
        /// instead of adding to it.
        /// </summary>
        private void ProcessListOfFilesAsync(string[] Files)
        {
            String CurDisplayedDataFileFormatName = cbDataFileFormat.Text;
            DataFileFormats FileFormat = DataFileFormatsHelper.GetFormat(CurDisplayedDataFileFormatName);
            ((LorsaNorForm)FindForm()).GenericAsync("examining files", delegate
            {
                // Sorts the paths with the default string comparison so the files are imported in
                // that order.
                Array.Sort(Files);
                if (HoldingPen == null)
                {
                    HoldingPen = ProjectManager.New(FormProfile);
                }
                // Drops any files from an earlier import that were never added.
                HoldingPen.OriginalDataFiles.Clear();

                int NumFiles = 0;
                int NumOKFiles = 0;
                int NumBadFiles = 0;
                string ErrorMessages = "";

                // Expects exactly one path. Each direct subfolder of that folder whose name ends
                // in ".d" adds one CSV path, named like the subfolder with ".d" replaced by
                // ".csv". For example, subfolder "Run1.d" adds "Run1.d\Run1.csv".
                if (FileFormat == DataFileFormats.Agilent_MassHunterBatch_v1)
                {
                    //if it's an agilent batch folder format, the list is just the folder - we need to go through and build a list of all the files in it
                    try
                    {
                        if (Files.Length != 1) { throw new Exception("Invalid folder for batch loading."); }

                        Files[0] = Path.GetDirectoryName(Files[0]);//this function makes sure it descends to the lowest folder of the list. There should only be one anyway, in this case

                        if (!Directory.Exists(Files[0])) { throw new Exception("Invalid folder for batch loading."); }

                        string path = Files[0];
                        String CurrentDirectory = path;
                        List<string> SwapArr = new List<string>();
                        string[] Subfolders = Directory.GetDirectories(CurrentDirectory);

                        for (int i = 0; i < Subfolders.Length; i++)
                        {
                            if (Subfolders[i].EndsWith(".d"))
                            {
                                //contains the data, look for the csv file in it's csv directory
                                DirectoryInfo info = new DirectoryInfo(Subfolders[i]);
                                string dataFolderName = info.Name;
                                // Subfolders[i] is already a full path from GetDirectories, so
                                // Path.Combine drops CurrentDirectory and the result is that
                                // subfolder plus the CSV name.
                                String CSVFilePhysicalName = Path.Combine(CurrentDirectory, Subfolders[i], dataFolderName.Replace(".d", ".csv"));

                                // A missing CSV file stops the whole batch unless the profile
                                // option "IgnoreMissingCSVFiles" is true. In that case the folder
                                // is simply skipped.
                                if (!File.Exists(CSVFilePhysicalName))
                                {
                                    if (!FormProfile.Options.GetOption("Profile.FileLoading.Agilent_MassHunterBatch.IgnoreMissingCSVFiles").BooleanValue)
                                    {
                                        throw new Exception("Missing CSV file from method folder: " + dataFolderName);
                                    }
                                }
                                else
                                {
                                    SwapArr.Add(CSVFilePhysicalName);
                                }
                            }
                        }
                        // From here Files holds the CSV paths found, and NumFiles below counts
                        // those rather than the single folder.
                        Files = SwapArr.ToArray();
                    }
                    catch (Exception ex)
                    {
                        // On any batch error the method returns after the message. The holding pen
                        // stays empty and the summary labels are left as they were.
                        CrossThreadDialogManager.ShowPopUp(this, "Unable to load Agilent batch folder:" + Environment.NewLine +
                            Environment.NewLine +
                            ex.Message,
                            "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                //Have to do it this way so they get sorted - must sort all before importing.
                HoldingPen.ImportDataFiles(Files, FileFormat, out NumBadFiles, out ErrorMessages);

                // A cancelled task reports zero files, whatever was imported before it stopped.
                if (TaskControl.Abort)
                {
                    NumFiles = 0;
                    NumBadFiles = 0;
                    NumOKFiles = 0;
                }
                else
                {
                    // For example, 5 paths with 2 failures gives 3 valid files, and the 2 errors
                    // are shown together in one message.
                    NumFiles = Files.Length;
                    NumOKFiles = NumFiles - NumBadFiles;
                    if (NumBadFiles > 0)
                    {
                        CrossThreadDialogManager.ShowPopUp(this, NumBadFiles.ToString() + " file processing error(s):" + Environment.NewLine +
                            Environment.NewLine +
                            ErrorMessages,
                            "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Runs back on the UI thread. When nothing failed the files are added at once
                // without waiting for the Add button. With any failure the user checks the counts
                // and then presses Add or Reset.
                Invoke(new Action(delegate
                {
                    UpdateHoldingPenSummary(NumFiles, NumOKFiles, NumBadFiles);
                    if ((NumOKFiles == NumFiles) & (NumBadFiles == 0))
                    {
                        btnAddToProject_Click(null, EventArgs.Empty);//jump straight into adding these files to the project.
                    }
                }));

            });
        }

        /// <summary>
        /// Writes the three counts, bolds the invalid-file row when any file failed, enables Add
        /// when any file is valid and enables Reset when any file was selected. Calling it with
        /// zeros resets the box.
        /// </summary>
        private void UpdateHoldingPenSummary(int NumFiles, int NumOKFiles, int NumBadFiles)
        {
            lblNumFiles.Text = NumFiles.ToString();
            lblNumOK.Text = NumOKFiles.ToString();
            lblNumBad.Text = NumBadFiles.ToString();
            if (NumBadFiles > 0)
            {
                lblBadFilesLabel.Font = BoldLabelFont;
                lblNumBad.Font = BoldLabelFont;
            }
            else
            {
                lblBadFilesLabel.Font = NormalLabelFont;
                lblNumBad.Font = NormalLabelFont;
            }
            if (NumOKFiles > 0)
            {
                btnAddToProject.Enabled = true;
            }
            else
            {
                btnAddToProject.Enabled = false;
            }
            if (NumFiles > 0)
            {
                this.btnClearFiles.Enabled = true;
            }
            else
            {
                this.btnClearFiles.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Moves the holding pen into FormProject and then checks that every data file in the
        /// project can be timed.
        /// </summary>
        private void btnAddToProject_Click(object sender, EventArgs e)
        {
            // Does nothing when the holding pen has no files. The automatic call from
            // ProcessListOfFilesAsync can reach this point.
            if (HoldingPen.OriginalDataFiles.Count <= 0) { return; }

            //Set Timing Gaps to default timing gap.
            int DefaultTimingGapSetting = FormProfile.Options.GetOption("Profile.FileLoading.DefaultDataFileTimeGap").IntegerValue;

            // Every entry of every incoming file gets the profile's default gap, overwriting any
            // gap set during import.
            foreach (DataFile df in HoldingPen.OriginalDataFiles)
            {
                for (int i = 0; i < df.GetFileTemplateCount(); i++)
                {
                    df.SetTimingGap(i, DefaultTimingGapSetting);
                }
            }


            // The holding pen is cleared right after the add, so the same DataFile objects cannot
            // be added twice.
            FormProject.AddDataFiles(HoldingPen.OriginalDataFiles);
            HoldingPen.OriginalDataFiles.Clear();
            UpdateHoldingPenSummary(0, 0, 0);

            //jump tabs to the appropriate step
            if (FormProject.OriginalDataFiles.Count > 1)
            {
                // With more than one file the user is sent to the Files tab to order them. With
                // exactly one file, ordering does not apply, so the Measurements tab opens.
                tabControl1.SelectedTab = tabPage1;
            }
            else if (FormProject.OriginalDataFiles.Count == 1)
            {
                tabControl1.SelectedTab = tabPage2;
            }
            
            string ErrorMsg;

            // A failure here is reported, but the rest of the step still runs.
            if (!FormProject.AutomaticTimingTemplates(out ErrorMsg))
            {
                //some error in creating the templates
                CrossThreadDialogManager.ShowPopUp(this, ErrorMsg, "Invalid Timing Template", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            //Also try to assign timing templates that match any TTs we know from the user's profile (any TTs whose FileTemplates match the file templates in our current list).
            for (int i = FormProject.TimingTemplates.TimingTemplates.Count - 1; i >= 0; i--)
            {
                // Only the first profile template that accepts the project template is used. The
                // break stops the search for that project template.
                TimingTemplate MyTT = FormProject.TimingTemplates.TimingTemplates[i];

                foreach (TimingTemplate ProfileTT in FormProfile.TimingTemplates.TimingTemplates)
                {
                    if (MyTT.ValidateAgainst(ProfileTT))
                    {
                        //Replace MyTT with ProfileTT. But keep the name.
                        FormProject.ReplaceTT(MyTT.UniqueName, ProfileTT.Clone());
                        break;
                    }
                }
            }

            // The reminder is set only if a logbook had been attached, but the logbook is cleared
            // in every case.
            if (FormProject.LogBookDataFile != null)
            {
                RemindUserThatLogBookFileWillBeCleared = true;
            }
            FormProject.LogBookDataFile = null;
            //It's now the user's responsibility to choose a logbook file again

            //Now in case we added a new file, check to see if the user's configuration works for all the new datafiles
            FormProject.OriginalDataFiles.Sort();

            // Checks every file after sorting. A file is removed when any of its entries has no
            // template name, a name the project does not know, or a template that fails Validate.
            // The loop runs backwards so RemoveAt does not shift files that are still to be
            // checked.
            ErrorMsg = "";
            bool MadeChanges = false;
            for (int i = FormProject.OriginalDataFiles.Count - 1; i >= 0; i--)
            {
                string BadReplyMsg = "";
                bool BadReply = false;

                // Stops at the first bad entry. BadReplyMsg is filled only by a failed Validate,
                // so the other two cases add no detail to the message.
                for (int fti = 0; fti < FormProject.OriginalDataFiles[i].GetFileTemplateCount(); fti++)
                {
                    String TT_Name = FormProject.OriginalDataFiles[i].GetTimingTemplateName(fti);
                    if (string.IsNullOrEmpty(TT_Name))
                    {
                        //the ft does not have a timing template, so this datafile is invalid
                        BadReply = true;
                        break;
                    }
                    TimingTemplate TT = FormProject.TimingTemplates.GetTemplateByName(TT_Name);
                    if (TT == null)
                    {
                        BadReply = true;
                        break;
                    }
                    if (!TT.Validate(out BadReplyMsg))
                    {
                        //invalid
                        BadReply = true;
                        break;
                    }
                }

                if (BadReply)
                {
                    MadeChanges = true;
                    ErrorMsg = "Removed data file \"" + FormProject.OriginalDataFiles[i].AspectGetFilename + "\" due to invalid Timing Template. " + BadReplyMsg;
                    FormProject.OriginalDataFiles.RemoveAt(i);
                }

            }
            if (MadeChanges)
            {
                CrossThreadDialogManager.ShowPopUp(this, ErrorMsg, "Removed Data Files", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            UpdateGUI();
        }

        /// <summary>
        /// The single refresh point. It returns when the profile or the project is missing.
        /// Otherwise it syncs the format combos, which are enabled only while the project has no
        /// files, then the options panel, layout, Save caption, all three lists, timing columns,
        /// order buttons, tab captions, the template group and the logbook button.
        /// </summary>
        public override void UpdateGUI()
        {
            if ((FormProfile == null) | (FormProject == null)) { return; }
        
            ShowICPCompanyFileFormats();

            icbICPCompany.Enabled = (FormProject.OriginalDataFiles.Count <= 0);
            cbDataFileFormat.Enabled = (FormProject.OriginalDataFiles.Count <= 0);

            //Handle sync of the options
            DataFileFormats CurrentFormat = DataFileFormatsHelper.GetFormat(cbDataFileFormat.Text);
            // A format without options clears and hides the panel box. Every other case reuses the
            // panel already shown when it has the right type, and builds a new one only when the
            // type differs.
            switch (CurrentFormat)
            {
                default:
                    gbFormatOptions.Controls.Clear();
                    gbFormatOptions.Visible = false;
                    break;
                case DataFileFormats.Agilent_MassHunter_v1:
                    gbFormatOptions.Visible = true;
                    // A new panel is created and initialised only here. The box height is set from
                    // the panel's MinimumSize plus padding before the old panel is removed.
                    if (gbFormatOptions.Controls.Count <= 0 || (!(gbFormatOptions.Controls[0] is FileLoading.OptionsPanels.Agilent_MassHunter_v1)))
                    {
                        var AgilentControl = new LorsaNor.FileLoading.OptionsPanels.Agilent_MassHunter_v1();
                        AgilentControl.InitControl(FormProfile, FormProject);
                        AgilentControl.Dock = DockStyle.Fill;
                        gbFormatOptions.Height = AgilentControl.MinimumSize.Height + gbFormatOptions.Padding.Vertical + 12;
                        gbFormatOptions.Controls.Clear();
                        gbFormatOptions.Controls.Add(AgilentControl);
                    }
                    else
                    {
                        ((FileLoading.OptionsPanels.Agilent_MassHunter_v1)gbFormatOptions.Controls[0]).UpdateGUI();
                    }
                    break;
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    gbFormatOptions.Visible = true;
                    if (gbFormatOptions.Controls.Count <= 0 || (!(gbFormatOptions.Controls[0] is FileLoading.OptionsPanels.ThermoFisher_iCAPQQtegra_v1)))
                    {
                        var ThermoControl = new LorsaNor.FileLoading.OptionsPanels.ThermoFisher_iCAPQQtegra_v1();
                        ThermoControl.InitControl(FormProfile, FormProject);
                        ThermoControl.Dock = DockStyle.Fill;
                        gbFormatOptions.Height = ThermoControl.MinimumSize.Height + gbFormatOptions.Padding.Vertical + 12;
                        gbFormatOptions.Controls.Clear();
                        gbFormatOptions.Controls.Add(ThermoControl);
                    }
                    else
                    {
                        ((FileLoading.OptionsPanels.ThermoFisher_iCAPQQtegra_v1)gbFormatOptions.Controls[0]).UpdateGUI();
                    }
                    break;
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    gbFormatOptions.Visible = true;
                    if (gbFormatOptions.Controls.Count <= 0 || (!(gbFormatOptions.Controls[0] is FileLoading.OptionsPanels.ThermoFisher_XSeriesIIPlasmaLab2_v1)))
                    {
                        var ThermoControl = new LorsaNor.FileLoading.OptionsPanels.ThermoFisher_XSeriesIIPlasmaLab2_v1();
                        ThermoControl.InitControl(FormProfile, FormProject);
                        ThermoControl.Dock = DockStyle.Fill;
                        gbFormatOptions.Height = ThermoControl.MinimumSize.Height + gbFormatOptions.Padding.Vertical + 12;
                        gbFormatOptions.Controls.Clear();
                        gbFormatOptions.Controls.Add(ThermoControl);
                    }
                    else
                    {
                        ((FileLoading.OptionsPanels.ThermoFisher_XSeriesIIPlasmaLab2_v1)gbFormatOptions.Controls[0]).UpdateGUI();
                    }
                    break;
                case DataFileFormats.TOFWERK_Tofware_v3:
                    gbFormatOptions.Visible = true;
                    if (gbFormatOptions.Controls.Count <= 0 || (!(gbFormatOptions.Controls[0] is FileLoading.OptionsPanels.TofWerk_Tofware_v3)))
                    {
                        var TofWerkControl = new LorsaNor.FileLoading.OptionsPanels.TofWerk_Tofware_v3();
                        TofWerkControl.InitControl(FormProfile, FormProject);
                        TofWerkControl.Dock = DockStyle.Fill;
                        gbFormatOptions.Height = TofWerkControl.MinimumSize.Height + gbFormatOptions.Padding.Vertical + 12;
                        gbFormatOptions.Controls.Clear();
                        gbFormatOptions.Controls.Add(TofWerkControl);
                    }
                    else
                    {
                        ((FileLoading.OptionsPanels.TofWerk_Tofware_v3)gbFormatOptions.Controls[0]).UpdateGUI();
                    }
                    break;
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    gbFormatOptions.Visible = true;
                    if (gbFormatOptions.Controls.Count <= 0 || (!(gbFormatOptions.Controls[0] is FileLoading.OptionsPanels.NuInstruments_NPRUN_v1)))
                    {
                        var NuInstrumentsControl = new LorsaNor.FileLoading.OptionsPanels.NuInstruments_NPRUN_v1();
                        NuInstrumentsControl.InitControl(FormProfile, FormProject);
                        NuInstrumentsControl.Dock = DockStyle.Fill;
                        gbFormatOptions.Height = NuInstrumentsControl.MinimumSize.Height + gbFormatOptions.Padding.Vertical + 12;
                        gbFormatOptions.Controls.Clear();
                        gbFormatOptions.Controls.Add(NuInstrumentsControl);
                    }
                    else
                    {
                        ((FileLoading.OptionsPanels.NuInstruments_NPRUN_v1)gbFormatOptions.Controls[0]).UpdateGUI();
                    }
                    break;
            }

            // Must come after the options box changes visibility or height, because it moves the
            // Select button and the summary box below that box.
            ResizeElements();//resize elements in anticipation of all this tomfoolery with gbFormatOptions

            // SameSourceDatafiles compares the source files with the project the form was opened
            // with. LoadDataAndSave_Click uses the same test to decide whether data has to be
            // reloaded.
            if (!FormProject.SameSourceDatafiles(GetOriginalProjectRef))
            {
                toolStripButton2.Text = "Save (Will Load Data)";
            }
            else        
            {
                toolStripButton2.Text = "Save";
            }

            // Passing true makes ObjectListView keep the selection and scroll position while it
            // swaps in the new lists.
            olvFileList.SetObjects(FormProject.OriginalDataFiles, true);
            olvFileEntryList.SetObjects(FormProject.AllFileTemplates, true);//updates timing gaps / template names

            olvTimingTemplates.SetObjects(FormProject.TimingTemplates.TimingTemplates, true);
            bool ColVisibilityChanged = false;
            // Mixed timing shows both the gap and timestamp columns, AllAbsolute hides the gap
            // column and AllAdditive hides the timestamp column. RebuildColumns runs only when
            // visibility actually changed, because IsVisible takes effect only after a rebuild.
            switch (FormProject.FileTemplateListTimingType)
            {
                case FileTemplateListTimingType.Mixed:
                    if (!fileEntryListCol_TimingGap.IsVisible) { ColVisibilityChanged = true; };
                    fileEntryListCol_TimingGap.IsVisible = true;
                    if (!fileEntryListCol_AbsoluteTime.IsVisible) { ColVisibilityChanged = true; };
                    fileEntryListCol_AbsoluteTime.IsVisible = true;
                    break;
                case FileTemplateListTimingType.AllAbsolute:
                    if (fileEntryListCol_TimingGap.IsVisible) { ColVisibilityChanged = true; };
                    fileEntryListCol_TimingGap.IsVisible = false;
                    if (!fileEntryListCol_AbsoluteTime.IsVisible) { ColVisibilityChanged = true; };
                    fileEntryListCol_AbsoluteTime.IsVisible = true;
                    break;
                case FileTemplateListTimingType.AllAdditive:
                    if (!fileEntryListCol_TimingGap.IsVisible) { ColVisibilityChanged = true; };
                    fileEntryListCol_TimingGap.IsVisible = true;
                    if (fileEntryListCol_AbsoluteTime.IsVisible) { ColVisibilityChanged = true; };
                    fileEntryListCol_AbsoluteTime.IsVisible = false;
                    break;
            }
            if (ColVisibilityChanged) { olvFileEntryList.RebuildColumns(); }

            UpdateFileOrderControlButtons();

            if (FormProject.OriginalDataFiles.Count > 0)
            {
                tabPage1.Text = "Files (" + FormProject.OriginalDataFiles.Count.ToString() + ")";
            }
            else
            {
                tabPage1.Text = "Files";
            }
            if (FormProject.AllFileTemplates.Count > 0)
            {
                tabPage2.Text = "Measurements (" + FormProject.AllFileTemplates.Count.ToString() + ")";
            }
            else
            {
                tabPage2.Text = "Measurements";
            }
            // The timing template group is shown only on the Measurements tab and hidden on the
            // Files tab.
            if (tabControl1.SelectedTab == tabPage1)
            {
                gbTimingTemplates.Visible = false;
            }
            else if (tabControl1.SelectedTab == tabPage2)
            {
                gbTimingTemplates.Visible = true;
            }
            

            SyncGUIElementsToProfileTT();
            SyncLogbookType();

        }


        /// <summary>
        /// While any entry uses additive timing, each move button is enabled when at least one file
        /// is selected, and the sort menu needs two or more selected files even though it sorts all
        /// files. With only absolute timing, all reordering is disabled. Delete depends only on
        /// having a selection.
        /// </summary>
        private void UpdateFileOrderControlButtons()
        {
            switch (FormProject.FileTemplateListTimingType)
            {
                case FileTemplateListTimingType.Mixed:
                case FileTemplateListTimingType.AllAdditive:
                    toolStripButton_MoveToTop.Enabled = (olvFileList.SelectedObjects.Count > 0);
                    toolStripButton_MoveUp.Enabled = (olvFileList.SelectedObjects.Count > 0);
                    toolStripButton_MoveDown.Enabled = (olvFileList.SelectedObjects.Count > 0);
                    toolStripButton_MoveToBottom.Enabled = (olvFileList.SelectedObjects.Count > 0);
                    tsddbSortFiles.Enabled = (olvFileList.SelectedObjects.Count > 1);
                    break;
                case FileTemplateListTimingType.AllAbsolute:
                    toolStripButton_MoveToTop.Enabled = false;
                    toolStripButton_MoveUp.Enabled = false;
                    toolStripButton_MoveDown.Enabled = false;
                    toolStripButton_MoveToBottom.Enabled = false;
                    tsddbSortFiles.Enabled = false;
                    break;
            }
            toolStripButton_Delete.Enabled = (olvFileList.SelectedObjects.Count > 0);
        }

        /// <summary>
        /// Only file drops are accepted. Any other kind of drag leaves the effect at none.
        /// </summary>
        private void FileDragDropOntoForm_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;//copy is ok, but copy not displaying icon correctly in generic window.
        }

        /// <summary>
        /// Dropped paths take the same path as the dialog and use the format currently shown, but
        /// they skip the dialog's extension filter.
        /// </summary>
        private void FileDragDropOntoForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] Files = (string[])e.Data.GetData(DataFormats.FileDrop);
            ProcessListOfFilesAsync(Files);
        }

        /// <summary>
        /// Copies the selected objects first, because UpdateGUI swaps the list contents, and then
        /// re-selects them by object after the move. The logbook is cleared only when
        /// ShiftDataFilesUp reports that something moved.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)//move up
        {
            if (olvFileList.SelectedObjects.Count <= 0) { return; }

            List<DataFile> PreservedSelection = new List<DataFile>();
            foreach (DataFile df in olvFileList.SelectedObjects)
            {
                PreservedSelection.Add(df);
            }

            List<int> Indices = Helpers.GUIHelpers.GetSelectedIndices(olvFileList);
            if (Indices.Count > 0)
            {
                if (FormProject.ShiftDataFilesUp(Indices))
                {
                    if (FormProject.LogBookDataFile != null)
                    {
                        RemindUserThatLogBookFileWillBeCleared = true;
                    }
                    FormProject.LogBookDataFile = null;
                    UpdateGUI();
                    olvFileList.SelectedObjects = PreservedSelection;
                }
            }
        }

        /// <summary>
        /// Move Down. It uses the same selection-saving and logbook-clearing pattern as Move Up.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (olvFileList.SelectedObjects.Count <= 0) { return; }

            List<DataFile> PreservedSelection = new List<DataFile>();
            foreach (DataFile df in olvFileList.SelectedObjects)
            {
                PreservedSelection.Add(df);
            }

            List<int> Indices = Helpers.GUIHelpers.GetSelectedIndices(olvFileList);
            if (Indices.Count > 0)
            {
                if (FormProject.ShiftDataFilesDown(Indices))
                {
                    if (FormProject.LogBookDataFile != null)
                    {
                        RemindUserThatLogBookFileWillBeCleared = true;
                    }
                    FormProject.LogBookDataFile = null;
                    UpdateGUI();
                    olvFileList.SelectedObjects = PreservedSelection;
                }
            }
        }

        /// <summary>
        /// Deletes by row index, then selects the same index positions again before the refresh.
        /// The logbook is dropped in the same way as for the move buttons.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)//delete
        {
            List<int> Indices = Helpers.GUIHelpers.GetSelectedIndices(olvFileList);
            if (Indices.Count > 0)
            {
                FormProject.RemoveDataFiles(Indices);
                Helpers.GUIHelpers.SetSelectedIndices(olvFileList, Indices);
                if (FormProject.LogBookDataFile != null)
                {
                    RemindUserThatLogBookFileWillBeCleared = true;
                }
                FormProject.LogBookDataFile = null;
                UpdateGUI();
            }
        }

        /// <summary>
        /// Escape clears the file selection, and Delete removes the selected files when the program
        /// option "AllowDeleteKeyToDeleteFromLists" is on. Both apply only while the list has
        /// focus, has a selection and is not editing a cell. Returning true keeps the key from
        /// reaching the base form.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Test for what is in keyData here and react to that
            if ((keyData == Keys.Escape) & (olvFileList.Focused) & (olvFileList.SelectedObjects.Count > 0) & !olvFileList.IsCellEditing)//only process if we are hooked into the events
            {
                olvFileList.SelectedObjects = null;
                return true;//not passed up the chain
            }
            if ((keyData == Keys.Delete) & (olvFileList.Focused) & (olvFileList.SelectedObjects.Count > 0) & (!olvFileList.IsCellEditing) && SystemConfig.Options.GetOption("Program.AllowDeleteKeyToDeleteFromLists").BooleanValue)//only process if we are hooked into the events
            {
                toolStripButton5_Click(null, EventArgs.Empty);
                return true;//not passed up the chain
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Works only with exactly one file selected. The file's text is shown in SimpleTextEditor,
        /// and whatever ShowAndEdit returns is written back to the file before the refresh.
        /// </summary>
        private void viewDataFileContents_Click(object sender, EventArgs e)
        {
            List<int> Indices = Helpers.GUIHelpers.GetSelectedIndices(olvFileList);
            if (Indices.Count != 1) { return; }
            int index = Indices[0];

            using (SimpleTextEditor STE = new SimpleTextEditor(FormProject.OriginalDataFiles[index].GetFileContentsAsString(), true))
            {
                FormProject.OriginalDataFiles[index].SetFileContentsAsString(STE.ShowAndEdit());
            }

            UpdateGUI();

        }

        /// <summary>
        /// The export folder is the directory part of the placeholder path from the dialog. The
        /// selected files are copied into a new list before the background export starts.
        /// </summary>
        private void exportToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportToFolderDialog.InitialDirectory = SystemConfig.PrevPaths.GetLastDataFileFolder();
            if (exportToFolderDialog.ShowDialog() == DialogResult.OK)
            {
                SystemConfig.PrevPaths.SetLastDataFileFolder(exportToFolderDialog.FileNames[0]);
                List<DataFile> Files = new List<DataFile>();
                foreach (DataFile df in olvFileList.SelectedObjects)
                {
                    Files.Add(df);
                }
                string Path = System.IO.Path.GetDirectoryName(exportToFolderDialog.FileNames[0]);
                ExportToAsync(Files, Path);
            }
        }

        /// <summary>
        /// Runs the export through GenericAsync so the form stays responsive while the files are
        /// written.
        /// </summary>
        private void ExportToAsync(List<DataFile> Files, string ExportPath)
        {
            ((LorsaNorForm)FindForm()).GenericAsync("exporting files", delegate
            {
                FormProject.ExportDataFiles(Files, ExportPath);
            });
        }

        /// <summary>
        /// View Contents needs exactly one selected file, and Export needs at least one.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            viewFileContents.Enabled = (olvFileList.SelectedObjects.Count == 1);
            exportToToolStripMenuItem.Enabled = (olvFileList.SelectedObjects.Count >= 1);
        }

        /// <summary>
        /// Empties only the holding pen and its counters. Files already added to the project stay
        /// where they are.
        /// </summary>
        private void btnClearFiles_Click(object sender, EventArgs e)
        {
            if (HoldingPen != null)
            {
                HoldingPen.OriginalDataFiles.Clear();
            }
            UpdateHoldingPenSummary(0, 0, 0);
        }


        /// <summary>
        /// InitForm runs after RevertForm so the company and format combos match the reverted
        /// project.
        /// </summary>
        private void toolStripButton3_Click_1(object sender, EventArgs e)
        {
            RevertForm();
            InitForm();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        /// <summary>
        /// Runs a chain of gates before loading: templates with estimated values that have not been
        /// checked, the reminder about a dropped logbook, a first parse of the logbook and an empty
        /// project. Each gate can stop the save. The load itself then runs in the background, and
        /// SaveForm runs only if it succeeded.
        /// </summary>
        private void LoadDataAndSave_Click(object sender, EventArgs e)
        {
            var TTList = FormProject.GetAssignedTimingTemplates();
            var UnCheckedTemplatesNames = new List<String>();
            foreach (var TT in TTList)
            {
                if (TT.ContainsUnseenEstimatedValues)
                {
                    UnCheckedTemplatesNames.Add(TT.UniqueName);
                }
            }
            // The editor is offered for each template still marked ContainsUnseenEstimatedValues.
            // Answering No goes on with the save without checking them.
            if (UnCheckedTemplatesNames.Count > 0)
            {
                //There are templates with estimated values that have not been checked
                if (MessageBox.Show("The project contains Timing Templates (\"" + String.Join("\", \"", UnCheckedTemplatesNames.ToArray()) + "\") " +
                    "with estimated values that have not been checked." +
                    Environment.NewLine+Environment.NewLine+
                    "Using incorrect dwell times will result in erroneous data reduction." +
                    Environment.NewLine + Environment.NewLine +
                    "Do you wish to check your Timing Templates now?", 
                    "Check Timing Templates",
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (var TTName in UnCheckedTemplatesNames)
                    {
                        var TT = FormProject.TimingTemplates.GetTemplateByName(TTName);
                        //show the template for editing
                        using (var ET = new TTeditform(FormProfile, FormProject, Target.Project, TT.UniqueName))
                        {
                            ET.NewProjectProfile += ReturnFromSubFormHandler;
                            ET.ShowDialog(this);
                            // Closing any template editor without saving stops the whole save,
                            // including the templates still to be shown.
                            if (!ET.FormContentSaved) { return; }
                        }
                    }
                }
            }

            if (RemindUserThatLogBookFileWillBeCleared)
            {
                if (CrossThreadDialogManager.ShowPopUp(this, "The LogBook CSV file was removed because you edited the file list.\n\nDo you want to continue loading without a LogBook CSV file?", "Continue Loading?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // The logbook is parsed on the UI thread before the long load starts, so a bad logbook
            // stops the save before any data is read.
            if (FormProject.LogBookDataFile != null)
            {
                string ErrorMsg = "";
                if (!FormProject.ParseAlreadyLoadedLogBookFile(FormProfile, out ErrorMsg))
                {
                    CrossThreadDialogManager.ShowPopUp(this, "The logbook file could not be loaded.\n\nThe error message was: \n\n" + ErrorMsg + Environment.NewLine + Environment.NewLine, "LogBook Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    UpdateGUI();
                    return;
                }
            }
            if (FormProject.OriginalDataFiles.Count <= 0)
            {
                CrossThreadDialogManager.ShowPopUp(this, "No data files have been chosen.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Set inside the worker delegate and read by the completion delegate, which together
            // decide whether SaveForm runs.
            bool ErrorDuringLoading = false;
            // GenericAsync gets three delegates: the work, a completion step back on the UI
            // thread, and a cancel step. The cancel step sets TaskControl.Abort, and the work
            // checks that flag before showing any error.
            GenericAsync("loading data",
                delegate//thread        
                {//load the data
                    //this code will happen during the thread.
                    string ErrorMsg;

                    // Data is reloaded only when the source files differ from those of the
                    // original project. Otherwise the loaded data is reused.
                    if (!FormProject.SameSourceDatafiles(GetOriginalProjectRef))
                    {
                        if (!FormProject.LoadData(out ErrorMsg))
                        {
                            if (!TaskControl.Abort)
                            {
                                CrossThreadDialogManager.ShowPopUp(this, "Error loading data: " + ErrorMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            ErrorDuringLoading = true;
                            return;
                        }
                    }

                    //We need to make sure all the masses and elements are correct, and mass A remains as it is, unless element inferred, then A is set.
                    Invoke(new Action(delegate
                    {
                        //User may select certain elements/masses so we need to check for some error scenarios
                        CheckMassesAndElements();
                    }));


                    // An attached logbook is parsed again against the data just loaded. Without
                    // one, the project fills in its logbook details by itself through
                    // LogBookAutoPopulation.
                    if (FormProject.LogBookDataFile != null)
                    {
                        string ErrorMsg2;
                        if (!FormProject.ReloadAlreadyLoadedLogBookFile(FormProfile, out ErrorMsg2))
                        {
                            if (!TaskControl.Abort)
                            {
                                CrossThreadDialogManager.ShowPopUp(this, "That logbook file could not be loaded.\n\nThe error message was: \n\n" + ErrorMsg2, "LogBook Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            ErrorDuringLoading = true;
                            return;
                        }
                    }
                    else
                    {
                        FormProject.LogBookAutoPopulation();
                    }

                    // If required SRMs are missing, the logbook is dropped and the reminder set,
                    // so the next Save asks before going on without it.
                    string MissingSRMNames;
                    if (!FormProject.AutoSRMs(out MissingSRMNames))//attaches user / profile SRMs to the technique
                    {
                        if (!TaskControl.Abort)
                        {
                            CrossThreadDialogManager.ShowPopUp(this, "There are required SRMs missing from the project and profile.\n\n" + MissingSRMNames + "\n\nThe log book file can not be loaded.", "Missing SRM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        RemindUserThatLogBookFileWillBeCleared = true;
                        FormProject.LogBookDataFile = null;//not compatible...
                        ErrorDuringLoading = true;
                        return;
                    }

                    // The profile keeps this project's logbook type as its default.
                    FormProfile.DefaultLogBookType = FormProject.ExpectedLogBookType;

                },
                delegate//no thread - clean up
                {//this code will happen after the thread is finished running and we are back on the GUI thread.
                    // Saves only when no step failed and the user did not cancel. A cancelled task
                    // ends without saving.
                    if (!ErrorDuringLoading & (!LADRlib.Util.TaskControl.Abort))
                    {
                        SaveForm();
                    }
                },
                delegate
                {//if users cancels during the loading, we want to quit out.
                    LADRlib.Util.TaskControl.Abort = true;
                }
            );
        }

        /// <summary>
        /// For each mass channel, resolves the element and the mass number in this order: a mapping
        /// stored in the profile, then an element inferred from the mass, then a mass number
        /// inferred from the element, then asking the user. Any change clears the project's cached
        /// values so they are worked out again.
        /// </summary>
        private void CheckMassesAndElements()
        {
            bool AtLeastOneMappingPassUsed = false;

            foreach (var dl in FormProject.ProjectData.Masses)
            {
                // A copy of the channel as it was loaded. It is the lookup key for the profile
                // mapping and the "before" value in every log message.
                Isotope UnusedMasses = dl.Element.Clone();
                var MassMappingFromProfile = FormProfile.MassMappings.GetMapping(UnusedMasses);
                if (MassMappingFromProfile != null)
                {
                    dl.Element = MassMappingFromProfile.TargetMass.Clone();
                    FormProject.AddToActionLog(ErrorLevel.Lv0_Info, "Used mass mapping from profile, mass: " + UnusedMasses.ToString() +
                        " mapped to " + MassMappingFromProfile.TargetMass?.ToString() +
                        ". Edit the mass mapping table if this was undesired.");
                    AtLeastOneMappingPassUsed = true;
                    continue;
                }

                // Reached only when the channel has neither a symbol nor a custom name. Each
                // result below ends that channel's processing with continue.
                if ((dl.Element.Symbol == ElementSymbol.Empty) & string.IsNullOrEmpty(dl.Element.CustomSymbolName)) //user doesn't know the element being detected. We can still work out the element here, if the A number is the same as an isotope we know of.
                {
                    var world = PeriodicTable.GetAllIsotopesToNearestA(dl.Element.A);
                    if (world.Count == 0) 
                    {
                        //We don't know of this mass, no reaction
                        FormProject.AddToActionLog(ErrorLevel.Lv1_Warning, "No known default element for mass " + UnusedMasses.ToString());
                        continue;
                    }
                    // For example, a mass whose nearest-A lookup finds exactly one isotope takes
                    // that isotope's symbol without asking the user.
                    if (world.Count == 1)
                    {
                        dl.Element.CustomSymbolName = "";
                        dl.Element.Symbol = world[0].Symbol;
                        FormProject.AddToActionLog(ErrorLevel.Lv0_Info, "Default element for mass " + UnusedMasses.ToString() + " set to isotope " + dl.Element.ToString() + ".");
                        AtLeastOneMappingPassUsed = true;
                        continue;
                    }
                    if (world.Count > 1)
                    {
                        //We know of a few values, so we should ask the user which one they want to use. 
                        using (var ParentheticalForm = new ElementChooserForm(this, dl.Element, world))
                        {
                            // The symbol is taken from ElementChooserForm.NewElement however the
                            // dialog was closed.
                            ParentheticalForm.ShowDialog();
                            dl.Element.CustomSymbolName = "";
                            dl.Element.Symbol = ParentheticalForm.NewElement;
                            FormProject.AddToActionLog(ErrorLevel.Lv0_Info, "User selected isotope " + dl.Element.ToString() + " for mass " + UnusedMasses.ToString() + ".");
                            AtLeastOneMappingPassUsed = true;
                            continue;
                        }
                    }
                }

                // Because every branch above ends with continue, reaching this point means the
                // channel already had a symbol or a custom name.
                if (dl.Element.A <= 0) //need to now pick mass numbers
                {
                    if ((dl.Element.Symbol != ElementSymbol.Empty) & (string.IsNullOrEmpty(dl.Element.CustomSymbolName)))//the element is known, but we don't have the mass number.
                    {
                        ElementData elementdata = PeriodicTable.GetElementDataBySymbol(dl.Element.Symbol);
                        // An element with only one isotope gets that mass number without asking
                        // the user.
                        if (elementdata.Isotopes.Count == 1)
                        {
                            //Only one mass number, so that must be it
                            dl.Element.ExactA = (decimal)elementdata.Isotopes[0].A;
                            FormProject.AddToActionLog(ErrorLevel.Lv0_Info, "Default isotope for element " + UnusedMasses.ToString() + " set to isotope " + dl.Element.ToString() + ".");
                            AtLeastOneMappingPassUsed = true;
                            continue;
                        }
                    }

                    //The user wants to specify more than an element. Deal with it.
                    using (var ParentheticalForm = new MassChooserForm(this, dl.Element))
                    {
                        ParentheticalForm.ShowDialog();
                        // Only a positive mass number is applied. It is also saved in the
                        // profile's MassMappings under the original channel, so the next load
                        // settles this channel at the first step without asking.
                        if (ParentheticalForm.NewMassNumber > 0)
                        {
                            dl.Element.ExactA = ParentheticalForm.NewMassNumber;
                            FormProject.AddToActionLog(ErrorLevel.Lv0_Info, "User selected mass number " + dl.Element.A.ToString() + " for mass " + UnusedMasses.ToString() + ".");
                            FormProfile.MassMappings.AddOrUpdate(UnusedMasses, dl.Element.Clone());
                            AtLeastOneMappingPassUsed = true;
                        }
                    }
                }
            }

            if (AtLeastOneMappingPassUsed)
            {
                FormProject.ProjectData.ClearCachedValues();
            }
        }

        /// <summary>
        /// Takes whichever of the new profile or project the event carries, keeps the current one
        /// for a null value and then re-runs InitForm.
        /// </summary>
        private void TTF_NewProjectProfile(object sender, NewProjectProfileEventArgs e)
        {
            if (e.NewProfile != null) { FormProfile = e.NewProfile; }
            if (e.NewProject != null) { FormProject = e.NewProject; }
            InitForm();
        }

        /// <summary>
        /// Stacks the controls from the top down. The Select button goes 12 pixels below the
        /// options box, or below the format combo when that box is hidden, and the summary box goes
        /// 12 pixels below the button. The file group ends at the summary box and the timing group
        /// fills the rest of the panel. For example, an options box ending at Y=150 puts the button
        /// at Y=162. All widths follow the company combo, which spans the group less its padding
        /// and margin.
        /// </summary>
        private void ResizeElements()
        {
            if (gbFormatOptions.Visible)
            {
                btnSelectFiles.Location = new Point(btnSelectFiles.Location.X, gbFormatOptions.Bottom + 12);
            }
            else
            {
                btnSelectFiles.Location = new Point(btnSelectFiles.Location.X, cbDataFileFormat.Bottom + 12);
            }
            gbSelectedFilesReportBox.Location = new Point(gbSelectedFilesReportBox.Location.X, btnSelectFiles.Bottom + 12);

            gbFileSelection.Height = gbSelectedFilesReportBox.Bottom + gbTimingTemplates.Padding.Vertical + 12;
            gbTimingTemplates.Height = splitContainer1.Panel1.Height - gbFileSelection.Height - 39;

            icbICPCompany.Width = gbFileSelection.Width - icbICPCompany.Left - gbFileSelection.Padding.Right - icbICPCompany.Margin.Right;
            cbDataFileFormat.Width = icbICPCompany.Width;
            btnSelectFiles.Width = icbICPCompany.Width;
            gbSelectedFilesReportBox.Width = icbICPCompany.Width;
            gbFormatOptions.Width = icbICPCompany.Width;

            btnAddToProject.Width = gbSelectedFilesReportBox.Width - btnAddToProject.Left - gbSelectedFilesReportBox.Padding.Right - btnAddToProject.Margin.Right;
            btnClearFiles.Width = btnAddToProject.Width;
        }

        /// <summary>
        /// Resizing keeps the stacked layout in step with the panel size.
        /// </summary>
        private void splitContainer1_Resize(object sender, EventArgs e)
        {
            ResizeElements();
        }

        /// <summary>
        /// Moving the splitter also runs the layout pass.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ResizeElements();
        }

        #region Timing Templates

        /// <summary>
        /// Builds one template from the first entry of the first data file, using the profile's
        /// settling time and its option "RejectNonUniqueMasses". LazyAdd adds it to the project.
        /// With no data files nothing is added, and only the refresh runs.
        /// </summary>
        private void tsbAddTT_Click(object sender, EventArgs e)
        {
            TimingTemplate tt = new TimingTemplate();

            double settletime = FormProfile.Options.GetOption("Profile.FileLoading.MassSpecSettlingTime").DoubleValue;
            bool RepeatedMasses = FormProfile.Options.GetOption("Profile.FileLoading.RejectNonUniqueMasses").BooleanValue;

            if (FormProject.OriginalDataFiles.Count > 0)
            {
                string ErrorMsg;
                if (!tt.Init(FormProject.OriginalDataFiles[0].GetFileTemplate(0), RepeatedMasses, settletime, out ErrorMsg))
                {
                    CrossThreadDialogManager.ShowPopUp(this, ErrorMsg, "Timing Template Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    FormProject.TimingTemplates.LazyAdd(tt);
                }
            }
            UpdateGUI();
        }

        /// <summary>
        /// The toolbar's Reset button. It removes every project template and builds them again with
        /// AutomaticTimingTemplates, reporting any error.
        /// </summary>
        private void tsbCreateTT_Click(object sender, EventArgs e)
        {
            FormProject.TimingTemplates.TimingTemplates.Clear();

            string ErrorMsg;
            if (!FormProject.AutomaticTimingTemplates(out ErrorMsg))
            {
                CrossThreadDialogManager.ShowPopUp(this, ErrorMsg, "Timing Template Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            UpdateGUI();
        }

        /// <summary>
        /// Removes nothing if any selected template is assigned to any entry of any data file.
        /// Otherwise it removes all the selected templates at once.
        /// </summary>
        private void tsbDeleteTT_Click(object sender, EventArgs e)
        {
            List<string> SelectedTemplateNames = new List<string>();
            foreach (TimingTemplate tt in olvTimingTemplates.SelectedObjects)
            {
                SelectedTemplateNames.Add(tt.UniqueName);
            }

            //make sure none of the filetemplates have them assigned...
            foreach (DataFile df in FormProject.OriginalDataFiles)
            {
                //Get all the timing template names, and see if any selected templates match
                foreach (String Name in df.TimingTemplateNames)
                {
                    if (SelectedTemplateNames.Contains(Name))
                    {
                        CrossThreadDialogManager.ShowPopUp(this, "You may only delete timing templates that are not assigned to any data files.", "Timing Template Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }                    
                }
            }

            //remove them
            FormProject.TimingTemplates.RemoveTemplates(SelectedTemplateNames);

            UpdateGUI();

        }

        /// <summary>
        /// Assigns the single selected template to every entry of every data file it
        /// ValidateAgainst, overwriting any earlier assignment. Files whose GetFileTemplates
        /// returns null are skipped.
        /// </summary>
        private void allocateToAllDatafilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (olvTimingTemplates.SelectedObjects.Count == 1)
            {
                TimingTemplate tt = olvTimingTemplates.SelectedObject as TimingTemplate;
                if (tt == null) { return; }

                foreach (DataFile df in FormProject.OriginalDataFiles)
                {
                    string ErrorMsg;
                    List<FileTemplate> alltemplates = df.GetFileTemplates(out ErrorMsg);
                    if (alltemplates != null)
                    {
                        foreach (FileTemplate ft in alltemplates)
                        {
                            if (tt.ValidateAgainst(ft))
                            {
                                df.SetTimingTemplateName(alltemplates.IndexOf(ft), tt.UniqueName);
                            }
                        }
                    }
                }
                UpdateGUI();
            }
        }

        /// <summary>
        /// Opens TTeditform for the single selected template by name. The context menu, the toolbar
        /// Edit button and a double-click in the list all reach this handler.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (olvTimingTemplates.SelectedObjects.Count != 1) { return; }

            TimingTemplate tt = olvTimingTemplates.SelectedObject as TimingTemplate;//the currently selected one (the one whose menu we were clicking)

            using (TTeditform ETform = new TTeditform(FormProfile, FormProject, Target.Project, tt.UniqueName))
            {
                ETform.NewProjectProfile += ReturnFromSubFormHandler;
                ETform.ShowDialog(this);
            }
        }

        /// <summary>
        /// One selected template enables every item. Several selected enable only Replace and Save
        /// To Profile. None selected disables all of them. The profile submenu is then rebuilt for
        /// the current selection.
        /// </summary>
        private void contextMenuStrip3_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (olvTimingTemplates.SelectedObjects.Count == 1)
            {
                toolStripMenuItem1.Enabled = true;
                allocateToAllDatafilesToolStripMenuItem.Enabled = true;
                duplicateToolStripMenuItem.Enabled = true;
                replaceFromProfileToolStripMenuItem.Enabled = true;
                saveToProfileToolStripMenuItem.Enabled = true;
            }
            else if (olvTimingTemplates.SelectedObjects.Count > 1)
            {
                toolStripMenuItem1.Enabled = false;//can only edit one at a time!
                allocateToAllDatafilesToolStripMenuItem.Enabled = false;
                duplicateToolStripMenuItem.Enabled = false;
                replaceFromProfileToolStripMenuItem.Enabled = true;
                saveToProfileToolStripMenuItem.Enabled = true;
            }
            else
            {
                toolStripMenuItem1.Enabled = false;
                allocateToAllDatafilesToolStripMenuItem.Enabled = false;
                duplicateToolStripMenuItem.Enabled = false;
                replaceFromProfileToolStripMenuItem.Enabled = false;
                saveToProfileToolStripMenuItem.Enabled = false;
            }

            //Sync profile timing templates
            SyncGUIElementsToProfileTT();

        }

        #endregion

        #region Timing File list

        /// <summary>
        /// Shared by both list views. For the template column it supplies a drop-down of project
        /// templates that accept this entry, set to the current name. For the gap column it cancels
        /// the edit under the same no-gap rules as the column getter. Other columns keep the
        /// default editor.
        /// </summary>
        private void olvFileEntryList_CellEditStarting(object sender, CellEditEventArgs e)
        {
            FileTemplate MyFileTemplate = e.RowObject as FileTemplate;

            if (e.Column == fileEntryListCol_TimingTemplate)
            {
                //Setup a combo box editor using all the known Timing Templates.
                ComboBox comboBox = new ComboBox();
                comboBox.Bounds = e.CellBounds;
                comboBox.Font = ((ObjectListView)sender).Font;
                comboBox.DropDownStyle = ComboBoxStyle.DropDownList;//prevents editing and allows displaying combobox even if value not in list

                foreach (TimingTemplate TT in FormProject.TimingTemplates.TimingTemplates)
                {
                    if (TT.ValidateAgainst(MyFileTemplate))
                    {
                        comboBox.Items.Add(TT.UniqueName);
                    }
                }

                //Set the text of the editor to what the FormProject says the timing template is
                DataFile df = FormProject.GetDataFileByFileTemplate(MyFileTemplate);
                int index = df.GetFileTemplateIndex(MyFileTemplate);
                comboBox.Text = df.GetTimingTemplateName(index);

                //This control will do the editing
                e.Control = comboBox;
            }

            if (e.Column == fileEntryListCol_TimingGap)
            {
                // The position here comes from GetAllFileTemplates, whereas the getter and putter
                // use GetMasterIndexOfFileTemplate. Both are meant to give the entry's
                // project-wide index.
                int ftIndex = FormProject.GetAllFileTemplates().IndexOf(MyFileTemplate);
                if (ftIndex >= FormProject.GetAllFileTemplates().Count - 1)//This file template is the last one and has no gap.
                {
                    e.Cancel = true;
                }
                else
                {
                    if (FormProject.GetFileTemplateByIndex(ftIndex + 1).AbsoluteStartTimePresent)//The next file template has an absolute time, so it has no gap.
                    {
                        e.Cancel = true;
                    }
                }
            }

        }

        /// <summary>
        /// Cancelled edits change nothing. The template column writes the chosen name to the owning
        /// file, with "&lt;No Template&gt;" stored as an empty name. Other columns return without
        /// cancelling, so ObjectListView itself writes the value through the column's AspectPutter.
        /// </summary>
        private void olvFileEntryList_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel) { return; }//no changes

            FileTemplate MyFileTemplate = e.RowObject as FileTemplate;

            if (e.Column == fileEntryListCol_TimingTemplate)
            {
                ComboBox comboBox = e.Control as ComboBox;

                DataFile df = FormProject.GetDataFileByFileTemplate(MyFileTemplate);
                int index = df.GetFileTemplateIndex(MyFileTemplate);

                if (comboBox.Text == "<No Template>")
                {
                    df.SetTimingTemplateName(index, "");
                }
                else
                {
                    df.SetTimingTemplateName(index, comboBox.Text);
                }
            }
            else
            {
                return;
            }


            UpdateGUI();
            // The template column has no AspectPutter, so the edit is marked cancelled to stop
            // ObjectListView from trying to write the value again.
            e.Cancel = true;//we've handled the dirty work already

        }

        /// <summary>
        /// Needs at least two selected entries. The template name of the first selected entry is
        /// copied to every selected entry that its template ValidateAgainst, and entries it rejects
        /// keep their own template.
        /// </summary>
        private void fillDownTimingTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (olvFileEntryList.SelectedObjects.Count <= 1) return;//nothing to do.

            FileTemplate LeadingTemplateToCopyFrom = olvFileEntryList.SelectedObjects[0] as FileTemplate;
            DataFile df = FormProject.GetDataFileByFileTemplate(LeadingTemplateToCopyFrom);
            int index = df.GetFileTemplateIndex(LeadingTemplateToCopyFrom);
            string TTName = df.GetTimingTemplateName(index);

            // A source with "<No Template>" (an empty name, which finds no template) passes its
            // empty name to every selected entry.
            TimingTemplate TT = FormProject.TimingTemplates.GetTemplateByName(TTName);

            foreach (FileTemplate ft in olvFileEntryList.SelectedObjects)
            {
                if (TT == null || TT.ValidateAgainst(ft))
                {
                    DataFile AssociatedDF = FormProject.GetDataFileByFileTemplate(ft);
                    int ftIndex = AssociatedDF.GetFileTemplateIndex(ft);
                    AssociatedDF.SetTimingTemplateName(ftIndex, TTName);
                }
            }

            UpdateGUI();
        }

        private void FileLoaderForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the gap of the first selected entry to every selected entry that can have a gap.
        /// Entries that are last, or that are followed by an absolute-time entry, are skipped just
        /// as the column editor skips them.
        /// </summary>
        private void fillDownTimingGapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (olvFileEntryList.SelectedObjects.Count <= 1) return;//nothing to do.

            FileTemplate LeadingTemplateToCopyFrom = olvFileEntryList.SelectedObjects[0] as FileTemplate;
            DataFile df = FormProject.GetDataFileByFileTemplate(LeadingTemplateToCopyFrom);
            int index = df.GetFileTemplateIndex(LeadingTemplateToCopyFrom);
            int TimingGap = df.GetTimingGap(index);

            foreach (FileTemplate ft in olvFileEntryList.SelectedObjects)
            {
                int ftIndex = FormProject.GetMasterIndexOfFileTemplate(ft);
                if (ftIndex >= FormProject.GetTotalNumberOfFileTemplates() - 1)//This file template is the last one and has no gap.
                {
                    continue;
                }
                else
                {
                    if (FormProject.GetFileTemplateByIndex(ftIndex + 1).AbsoluteStartTimePresent)//The next file template has an absolute time, so it has no gap.
                    {
                        continue;
                    }
                    else
                    {
                        DataFile AssociatedDF = FormProject.GetDataFileByFileTemplate(ft);
                        int ftIndex2 = AssociatedDF.GetFileTemplateIndex(ft);
                        AssociatedDF.SetTimingGap(ftIndex2, TimingGap);
                    }
                }
            }

            UpdateGUI();

        }

        #endregion
        #region ProfileTimingTemplate GUI Elements

        /// <summary>
        /// Rebuilds the Replace From Profile submenu with the profile templates that
        /// ValidateAgainst every selected project template. The items follow the profile list's
        /// order and each one shows the icon of its source format's company. A disabled placeholder
        /// item appears when none match, and the "available" label appears when at least one does.
        /// </summary>
        private void SyncGUIElementsToProfileTT()
        {
            //Check if any templates that are compatible with the currently selected TT exist in the profile TT list. Show/hide the GUI elements accordingly.

            replaceFromProfileToolStripMenuItem.DropDownItems.Clear();//reset
            replaceFromProfileToolStripMenuItem.Enabled = true;

            tslProfileTTsAreAvailable.Visible = false;

            // Selects the first row when nothing is selected. If the list is empty there is still
            // nothing selected, and the check below returns.
            if (olvTimingTemplates.SelectedObjects.Count <= 0)
            {
                //No selected, so default to the first row, if one exists.
                olvTimingTemplates.SelectedIndex = 0;
            }

            List<String> SelectedProjectTT_Names = new List<string>();
            foreach (TimingTemplate tt in olvTimingTemplates.SelectedObjects)
            {
                SelectedProjectTT_Names.Add(tt.UniqueName);
            }

            if (SelectedProjectTT_Names.Count <= 0) { return; }

            List<String> SharedTemplateNames = new List<String>();

            foreach (TimingTemplate ProfileTemplate in FormProfile.TimingTemplates.TimingTemplates)
            {
                bool validatesAgainstAllSelectedTemplates = true;

                foreach (string ProjectTemplateName in SelectedProjectTT_Names)
                {
                    TimingTemplate ProjectTemplate = FormProject.TimingTemplates.GetTemplateByName(ProjectTemplateName);
                    //we have to check if the profile template validates against all the selected project templates
                    //That means for each selected project template, does it's file templates match profiletemplate?
                    if (!ProfileTemplate.ValidateAgainst(ProjectTemplate))
                    {
                        validatesAgainstAllSelectedTemplates = false;
                        break;
                    }
                }

                if (validatesAgainstAllSelectedTemplates)
                {
                    SharedTemplateNames.Add(ProfileTemplate.UniqueName);
                }
            }

            SharedTemplateNames.Sort();
            foreach (TimingTemplate tt in FormProfile.TimingTemplates.TimingTemplates)//loop through in order of profile's TT list (automatically alphabetical)
            {
                if (SharedTemplateNames.Contains(tt.UniqueName))
                {                    
                    ToolStripMenuItem NewMenuItem = new ToolStripMenuItem(tt.UniqueName);
                    NewMenuItem.Click += NewDropDownItem_Click;
                    // The icon comes from the company that DataFileFormatsHelper links to the
                    // template's SourceFormat.
                    NewMenuItem.Image = DataFileFormatsHelper.GetCompany(tt.SourceFormat).Icon16;
                    replaceFromProfileToolStripMenuItem.DropDownItems.Add(NewMenuItem);
                    replaceFromProfileToolStripMenuItem.DropDownItems.Add(NewMenuItem);
                }
            }
            if (replaceFromProfileToolStripMenuItem.DropDownItems.Count <= 0)
            {
                ToolStripMenuItem NewMenuItem = new ToolStripMenuItem("No Matching Templates");
                NewMenuItem.Enabled = false;
                replaceFromProfileToolStripMenuItem.DropDownItems.Add(NewMenuItem);
            }
            else
            {
                tslProfileTTsAreAvailable.Visible = true;
            }
        }

        /// <summary>
        /// The clicked item's text is the profile template's name. Nothing changes when the
        /// project's Pass is locked, the name is no longer in the profile, or not exactly one
        /// project template is selected. Otherwise a clone replaces the selected template through
        /// ReplaceTT under its UniqueName.
        /// </summary>
        private void NewDropDownItem_Click(object sender, EventArgs e)
        {
            if (FormProject.Pass.Locked) { return; }

            string ProfileTT_Name = (sender as ToolStripMenuItem).Text;

            TimingTemplate ProfileTT = FormProfile.TimingTemplates.GetTemplateByName(ProfileTT_Name);

            if (ProfileTT == null) { return; }

            if (olvTimingTemplates.SelectedObjects.Count != 1) { return; }
            TimingTemplate ProjectTT = olvTimingTemplates.SelectedObject as TimingTemplate;

            if (ProjectTT == null) { return; }

            FormProject.ReplaceTT(ProjectTT.UniqueName, ProfileTT.Clone());

            UpdateGUI();

        }

        /// <summary>
        /// For each selected template, a profile template with the same name that accepts it
        /// receives its values through CopyAcross. Otherwise a clone is added with LazyAdd, and the
        /// final name LazyAdd returns is kept. A message then lists the final names.
        /// </summary>
        private void saveToProfileToolStripMenuItem_Click(object sender, EventArgs e)//copy selected to profile
        {
            List<String> SelectedTemplateNames = new List<string>();
            foreach (TimingTemplate tt in olvTimingTemplates.SelectedObjects)
            {
                SelectedTemplateNames.Add(tt.UniqueName);
            }

            if (SelectedTemplateNames.Count <= 0) { return; }

            if (FormProfile.TimingTemplates == null)
            {
                FormProfile.TimingTemplates = new ProjectTimingTemplates();//shouldn't happen, but can just in case.
            }

            List<string> FinalTemplateNames = new List<string>();
            foreach (string Name in SelectedTemplateNames)
            {
                TimingTemplate MyTT = FormProject.TimingTemplates.GetTemplateByName(Name);
                TimingTemplate ExistingTTInProfile = FormProfile.TimingTemplates.GetTemplateByName(Name);
                if ((ExistingTTInProfile != null) && (ExistingTTInProfile.ValidateAgainst(MyTT)))
                {
                    //there's already a compatible TT with the same name defined in the profile.
                    ExistingTTInProfile.CopyAcross(MyTT);
                    //already there
                    FinalTemplateNames.Add(Name);
                }
                else
                {
                    //the copy is not in profile, or is not compatible with the filetemplates in this project, but the name may collide with another timing template in the profile, so a suffix may be used. 
                    //if the name doesn't match then it will use our name as is.
                    string FinalName = FormProfile.TimingTemplates.LazyAdd(MyTT.Clone());
                    FinalTemplateNames.Add(FinalName);
                }
            }

            //show a message about what has happened
            string Msg = "That TimingTemplate will be saved to your Profile with the name " + FinalTemplateNames[0] + "\" when you click \"Save\"";
            if (FinalTemplateNames.Count > 1)
            {
                Msg = "Those TimingTemplates will be saved to your Profile with the names: " + String.Join(", ", FinalTemplateNames) + " when you click \"Save\"";
            }
            CrossThreadDialogManager.ShowPopUp(this, Msg, "TimingTemplates Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);


        }

        #endregion

        #region Tabbing

        /// <summary>
        /// The refresh updates the tab captions and shows the timing group only on the Measurements
        /// tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        #endregion
        #region Misc Timing Templates

        /// <summary>
        /// The clone gets "_Copy" appended to its name, so "TT1" becomes "TT1_Copy". LazyAdd then
        /// adds it to the project.
        /// </summary>
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (olvTimingTemplates.SelectedObjects.Count == 1)
            {
                TimingTemplate ExistingTT = olvTimingTemplates.SelectedObject as TimingTemplate;
                TimingTemplate NewTT = ExistingTT.Clone();
                NewTT.UniqueName += "_Copy";
                FormProject.TimingTemplates.LazyAdd(NewTT);
                UpdateGUI();
            }
        }

        /// <summary>
        /// Empties the profile's template list at once, without asking and without a refresh. The
        /// Replace submenu shows the change the next time it is rebuilt.
        /// </summary>
        private void deleteAllTemplatesFromProfileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProfile.TimingTemplates.TimingTemplates.Clear();
        }

        /// <summary>
        /// Replaces ObjectListView's own sort with FormProject.SortTimingTemplates. Setting both
        /// Handled and Canceled stops the list from sorting itself, and the new order appears on
        /// the next SetObjects.
        /// </summary>
        private void olvTimingTemplates_BeforeSorting(object sender, BeforeSortingEventArgs e)
        {
            FormProject.SortTimingTemplates();
            e.Handled = true;
            e.Canceled = true;
        }

        #endregion
        #region LogBook
        /// <summary>
        /// Asks before replacing an attached logbook. It opens a dialog set up for the project,
        /// remembers the folder and filter, and attaches the file as the project's expected logbook
        /// type. Only a successful attach clears the reminder flag.
        /// </summary>
        private void ChooseLogBookFile(object sender, EventArgs e)
        {
            if (FormProject.LogBookDataFile != null)
            {
                if (CrossThreadDialogManager.ShowPopUp(this, "You are about to replace the LogBook file for this Project.\n\nDo you want to continue?", "Replace LogBook File?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            openCSVLogFileDialog.FileName = "";
            openCSVLogFileDialog.InitialDirectory = SystemConfig.PrevPaths.GetLastLogBookFolder();
            GUIHelpers.SetUpOpenLogBookDialog(openCSVLogFileDialog, FormProject, this);
            if (openCSVLogFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                SystemConfig.PrevPaths.SetLastLogBookFolder(openCSVLogFileDialog.FileName);
                GUIHelpers.SaveLogBookFilter(openCSVLogFileDialog, this);
                string File = openCSVLogFileDialog.FileName;

                if (System.IO.File.Exists(File))
                {
                    string ErrorMsg;
                    if (!FormProject.SetLogBookSourceFile(FormProject.ExpectedLogBookType, File, FormProfile, out ErrorMsg, false))
                    {
                        CrossThreadDialogManager.ShowPopUp(this, "That logbook file could not be imported.\n\nThe error message was: \n\n" + ErrorMsg, "LogBook Import Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    RemindUserThatLogBookFileWillBeCleared = false;
                    UpdateGUI();
                }
            }
        }

        /// <summary>
        /// Changes only the expected type. An attached logbook file stays attached.
        /// </summary>
        private void cODESToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProject.ExpectedLogBookType = LogBookFormatType.CODES;
            SyncLogbookType();
        }

        /// <summary>
        /// Like the other type item, this updates the button without loading or dropping any file.
        /// </summary>
        private void universalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProject.ExpectedLogBookType = LogBookFormatType.Universal;
            SyncLogbookType();
        }

        /// <summary>
        /// The caption names the attached file, or invites the user to choose one. The remove
        /// button shows only while a file is attached. Every sub-item is unticked before the item
        /// for the project's type is ticked. For example, "run.csv" with the Universal type gives
        /// Replace LogBook File: "run.csv" (Universal).
        /// </summary>
        private void SyncLogbookType()
        {
            if (FormProject.LogBookDataFile != null)
            {
                toolStripSplitButton1.Text = "Replace LogBook File: \"" + Path.GetFileName(FormProject.LogBookDataFile.Filename) + "\"";
                tsbRemoveLogBook.Visible = true;
            }
            else
            {
                toolStripSplitButton1.Text = "Choose LogBook File";
                tsbRemoveLogBook.Visible = false;
            }

            foreach (var i in toolStripSplitButton1.DropDown.Items)
            {
                (i as ToolStripMenuItem).Checked = false;
            }

            switch (FormProject.ExpectedLogBookType)
            {
                case LogBookFormatType.CODES:
                    cODESToolStripMenuItem.Checked = true;
                    toolStripSplitButton1.Image = LorsaNor_Icons_v1.LogBookCODES_32;
                    toolStripSplitButton1.ToolTipText = "CODES Logfile Format";
                    toolStripSplitButton1.Text = toolStripSplitButton1.Text + " (CODES)";
                    break;
                case LogBookFormatType.Universal:
                // Any type other than the two listed falls through to the Universal appearance.
                default:
                    universalToolStripMenuItem.Checked = true;
                    toolStripSplitButton1.Image = LorsaNor_Icons_v1.LogbookUniversal_32;
                    toolStripSplitButton1.ToolTipText = "Universal Logfile Format";
                    toolStripSplitButton1.Text = toolStripSplitButton1.Text + " (Universal)";
                    break;
            }
        }

        #endregion

        /// <summary>
        /// A double-click on a column that cannot be edited, or outside any column, opens the
        /// template editor. The editable name column keeps its in-place rename.
        /// </summary>
        private void olvTimingTemplates_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if (e.Column == null || !e.Column.IsEditable)
                {
                    toolStripMenuItem1_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Clears the attached logbook and refreshes. The reminder flag is left as it is.
        /// </summary>
        private void tsbRemoveLogBook_Click(object sender, EventArgs e)
        {
            FormProject.LogBookDataFile = null;
            UpdateGUI();
        }

        /// <summary>
        /// The refresh swaps the options panel for the newly chosen format.
        /// </summary>
        private void cbDataFileFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Move to Top. It saves and restores the selection, and clears the logbook only when
        /// ShiftDataFilesToTop reports a change.
        /// </summary>
        private void toolStripButton_MoveToTop_Click(object sender, EventArgs e)
        {
            if (olvFileList.SelectedObjects.Count <= 0) { return; }

            List<DataFile> PreservedSelection = new List<DataFile>();
            foreach (DataFile df in olvFileList.SelectedObjects)
            {
                PreservedSelection.Add(df);
            }

            List<int> Indices = Helpers.GUIHelpers.GetSelectedIndices(olvFileList);
            if (Indices.Count > 0)
            {
                if (FormProject.ShiftDataFilesToTop(Indices))
                {
                    if (FormProject.LogBookDataFile != null)
                    {
                        RemindUserThatLogBookFileWillBeCleared = true;
                    }
                    FormProject.LogBookDataFile = null;
                    UpdateGUI();
                    olvFileList.SelectedObjects = PreservedSelection;
                }
            }
        }

        /// <summary>
        /// Move to Bottom. It uses the same pattern as Move to Top, through ShiftDataFilesToBottom.
        /// </summary>
        private void toolStripButton_MoveToBottom_Click(object sender, EventArgs e)
        {
            if (olvFileList.SelectedObjects.Count <= 0) { return; }

            List<DataFile> PreservedSelection = new List<DataFile>();
            foreach (DataFile df in olvFileList.SelectedObjects)
            {
                PreservedSelection.Add(df);
            }

            List<int> Indices = Helpers.GUIHelpers.GetSelectedIndices(olvFileList);
            if (Indices.Count > 0)
            {
                if (FormProject.ShiftDataFilesToBottom(Indices))
                {
                    if (FormProject.LogBookDataFile != null)
                    {
                        RemindUserThatLogBookFileWillBeCleared = true;
                    }
                    FormProject.LogBookDataFile = null;
                    UpdateGUI();
                    olvFileList.SelectedObjects = PreservedSelection;
                }
            }
        }

        /// <summary>
        /// Reorders all of OriginalDataFiles with DataFile.CompareToAlphabetical. Unlike the move
        /// buttons, the sorts leave the logbook and the reminder flag as they are.
        /// </summary>
        private void sortAlphabeticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProject.OriginalDataFiles.Sort(delegate (DataFile x, DataFile y) { return x.CompareToAlphabetical(y); });
            UpdateGUI();
        }

        /// <summary>
        /// Reorders all files with DataFile.CompareToNumeric, then refreshes.
        /// </summary>
        private void sortNumericallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormProject.OriginalDataFiles.Sort(delegate (DataFile x, DataFile y) { return x.CompareToNumeric(y); });
            UpdateGUI();
        }

        private void sortByTimestampToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Orders files by FileModifiedTime, earliest first.
            FormProject.OriginalDataFiles.Sort(delegate (DataFile x, DataFile y) { return x.FileModifiedTime.CompareTo(y.FileModifiedTime); });
            UpdateGUI();
        }

        /// <summary>
        /// The move, sort and delete buttons depend on the current selection, so they are updated
        /// on every change.
        /// </summary>
        private void olvFileList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateFileOrderControlButtons();
        }

        /// <summary>
        /// Opens the manual PDF at the page that Help gives for the file-loading chapter.
        /// </summary>
        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(HelpChapter.FileLoading));
        }

        /// <summary>
        /// Follows the context menu's rules: Edit needs exactly one selected template, and Save To
        /// Profile needs at least one.
        /// </summary>
        private void olvTimingTemplates_SelectionChanged(object sender, EventArgs e)
        {
            if (olvTimingTemplates.SelectedObjects.Count == 1)
            {
                tsmEditTT.Enabled = true;
                tsmSaveTT.Enabled = true;
            }
            else if (olvTimingTemplates.SelectedObjects.Count > 1)
            {
                tsmEditTT.Enabled = false;
                tsmSaveTT.Enabled = true;
            }
            else
            {
                tsmEditTT.Enabled = false;
                tsmSaveTT.Enabled = false;
            }
        }
        #endregion
    }
}
