namespace LorsaNor.LogBook
{
    partial class LogBookPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.newEmptyLogBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allocateFromSourceFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.chooseNewReplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.universalLogBookFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cODESLogBookFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadLogBookFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLogBookFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.removeLogBookFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.llfChooseNewReplaceLaserLogFile = new System.Windows.Forms.ToolStripMenuItem();
            this.llfChangeFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.llfChooseFormat_GeostarCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.llfChooseFormat_GeostarVerbose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.llfChooseFormat_ESIActiveView2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.llfChooseFormat_TeledyneChromium = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.otherFileFormatsByRequestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.llfReloadLaserLogFile = new System.Windows.Forms.ToolStripMenuItem();
            this.llfSaveLaserLogFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.llfRemoveLaserLogFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tslAllOK = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGlobalDrag = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.fastObjectListView1 = new BrightIdeasSoftware.FastObjectListView();
            this.olvcSampleNum = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_OK = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_Filename = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_Name = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_CalibrationStandard = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_SecondaryReferenceMaterial = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_Unknown = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_InterferenceStandard = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_Background = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Type_Map = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_Mineral = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_LaserSpotSize = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_LaserRepRate = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_LaserFluence = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_LaserAblationType = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_LaserScanRate = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_Comment = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_SampleTimeStart = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_SampleTimeEnd = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_FileTimeStart = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_FileTimeEnd = new BrightIdeasSoftware.OLVColumn();
            this.logBookCol_EntryOrigin = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_Type = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_Geometry = new BrightIdeasSoftware.OLVColumn();
            this.logBookColumn_KnownAblation = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomToDataFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.fillDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.everythingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.entryTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.entryNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quantificationSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spotSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compositionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.everythingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.sampleTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sampleNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quantNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.laserConditionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compositionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.modifySelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.truncateExtendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteLogbookEntriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataChartViewer1 = new DataChartViewer();
            this.openLogBookOrLaserLogFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveLogBookOrLaserLogFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton4,
            this.toolStripSeparator3,
            this.toolStripDropDownButton3,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.toolStripSeparator2,
            this.toolStripDropDownButton2,
            this.tslAllOK,
            this.toolStripSeparator14,
            this.tsbGlobalDrag});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1073, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(171, 36);
            this.toolStripButton4.Text = "Add Reference Materials";
            this.toolStripButton4.Click += new System.EventHandler(this.manageSRMsToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newEmptyLogBookToolStripMenuItem,
            this.allocateFromSourceFilesToolStripMenuItem,
            this.toolStripSeparator10,
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem});
            this.toolStripDropDownButton3.Image = LorsaNor_Icons_v1.LogBook_32;
            this.toolStripDropDownButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(102, 36);
            this.toolStripDropDownButton3.Text = "Log Book";
            // 
            // newEmptyLogBookToolStripMenuItem
            // 
            this.newEmptyLogBookToolStripMenuItem.Image = LorsaNor_Icons_v1.FileNew_32;
            this.newEmptyLogBookToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newEmptyLogBookToolStripMenuItem.Name = "newEmptyLogBookToolStripMenuItem";
            this.newEmptyLogBookToolStripMenuItem.Size = new System.Drawing.Size(361, 38);
            this.newEmptyLogBookToolStripMenuItem.Text = "New Empty Log Book";
            this.newEmptyLogBookToolStripMenuItem.Click += new System.EventHandler(this.newEmptyLogBookToolStripMenuItem_Click);
            // 
            // allocateFromSourceFilesToolStripMenuItem
            // 
            this.allocateFromSourceFilesToolStripMenuItem.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.allocateFromSourceFilesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.allocateFromSourceFilesToolStripMenuItem.Name = "allocateFromSourceFilesToolStripMenuItem";
            this.allocateFromSourceFilesToolStripMenuItem.Size = new System.Drawing.Size(361, 38);
            this.allocateFromSourceFilesToolStripMenuItem.Text = "Allocate From Source Files";
            this.allocateFromSourceFilesToolStripMenuItem.Click += new System.EventHandler(this.allocateFromSourceFilesToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(358, 6);
            // 
            // manipulateSelectionUsingRightclickMenuToolStripMenuItem
            // 
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem.Enabled = false;
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem.Image = LorsaNor_Icons_v1.Help_32;
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem.Name = "manipulateSelectionUsingRightclickMenuToolStripMenuItem";
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem.Size = new System.Drawing.Size(361, 38);
            this.manipulateSelectionUsingRightclickMenuToolStripMenuItem.Text = "Manipulate table selection using right-click menu...";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chooseNewReplaceToolStripMenuItem,
            this.changeFormatToolStripMenuItem,
            this.reloadLogBookFileToolStripMenuItem,
            this.saveLogBookFileToolStripMenuItem,
            this.toolStripSeparator9,
            this.removeLogBookFileToolStripMenuItem});
            this.toolStripDropDownButton1.Image = LorsaNor_Icons_v1.LogbookUniversal_32;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(123, 36);
            this.toolStripDropDownButton1.Text = "Log Book File";
            // 
            // chooseNewReplaceToolStripMenuItem
            // 
            this.chooseNewReplaceToolStripMenuItem.Image = LorsaNor_Icons_v1.FileOpen_32;
            this.chooseNewReplaceToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.chooseNewReplaceToolStripMenuItem.Name = "chooseNewReplaceToolStripMenuItem";
            this.chooseNewReplaceToolStripMenuItem.Size = new System.Drawing.Size(209, 38);
            this.chooseNewReplaceToolStripMenuItem.Text = "Choose New / Replace";
            this.chooseNewReplaceToolStripMenuItem.Click += new System.EventHandler(this.chooseNewReplaceToolStripMenuItem_Click);
            // 
            // changeFormatToolStripMenuItem
            // 
            this.changeFormatToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.universalLogBookFormatToolStripMenuItem,
            this.cODESLogBookFormatToolStripMenuItem});
            this.changeFormatToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.changeFormatToolStripMenuItem.Name = "changeFormatToolStripMenuItem";
            this.changeFormatToolStripMenuItem.Size = new System.Drawing.Size(209, 38);
            this.changeFormatToolStripMenuItem.Text = "Change Format";
            // 
            // universalLogBookFormatToolStripMenuItem
            // 
            this.universalLogBookFormatToolStripMenuItem.Name = "universalLogBookFormatToolStripMenuItem";
            this.universalLogBookFormatToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.universalLogBookFormatToolStripMenuItem.Text = "Universal Log Book Format";
            this.universalLogBookFormatToolStripMenuItem.Click += new System.EventHandler(this.universalLogBookFormatToolStripMenuItem_Click);
            // 
            // cODESLogBookFormatToolStripMenuItem
            // 
            this.cODESLogBookFormatToolStripMenuItem.Name = "cODESLogBookFormatToolStripMenuItem";
            this.cODESLogBookFormatToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
            this.cODESLogBookFormatToolStripMenuItem.Text = "CODES Log Book Format";
            this.cODESLogBookFormatToolStripMenuItem.Click += new System.EventHandler(this.cODESLogBookFormatToolStripMenuItem_Click);
            // 
            // reloadLogBookFileToolStripMenuItem
            // 
            this.reloadLogBookFileToolStripMenuItem.Image = LorsaNor_Icons_v1.ActionRedo_32;
            this.reloadLogBookFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.reloadLogBookFileToolStripMenuItem.Name = "reloadLogBookFileToolStripMenuItem";
            this.reloadLogBookFileToolStripMenuItem.Size = new System.Drawing.Size(209, 38);
            this.reloadLogBookFileToolStripMenuItem.Text = "Reload Log Book File";
            this.reloadLogBookFileToolStripMenuItem.Click += new System.EventHandler(this.reloadLogBookFileToolStripMenuItem_Click);
            // 
            // saveLogBookFileToolStripMenuItem
            // 
            this.saveLogBookFileToolStripMenuItem.Image = LorsaNor_Icons_v1.FileSave_32;
            this.saveLogBookFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveLogBookFileToolStripMenuItem.Name = "saveLogBookFileToolStripMenuItem";
            this.saveLogBookFileToolStripMenuItem.Size = new System.Drawing.Size(209, 38);
            this.saveLogBookFileToolStripMenuItem.Text = "Save Log Book File";
            this.saveLogBookFileToolStripMenuItem.Click += new System.EventHandler(this.saveLogBookFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(206, 6);
            // 
            // removeLogBookFileToolStripMenuItem
            // 
            this.removeLogBookFileToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.removeLogBookFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.removeLogBookFileToolStripMenuItem.Name = "removeLogBookFileToolStripMenuItem";
            this.removeLogBookFileToolStripMenuItem.Size = new System.Drawing.Size(209, 38);
            this.removeLogBookFileToolStripMenuItem.Text = "Remove Log Book File";
            this.removeLogBookFileToolStripMenuItem.Click += new System.EventHandler(this.removeLogBookFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.llfChooseNewReplaceLaserLogFile,
            this.llfChangeFormat,
            this.llfReloadLaserLogFile,
            this.llfSaveLaserLogFile,
            this.toolStripSeparator15,
            this.llfRemoveLaserLogFile});
            this.toolStripDropDownButton2.Image = LorsaNor_Icons_v1.LaserLogFiles_32;
            this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(123, 36);
            this.toolStripDropDownButton2.Text = "Laser Log File";
            // 
            // llfChooseNewReplaceLaserLogFile
            // 
            this.llfChooseNewReplaceLaserLogFile.Image = LorsaNor_Icons_v1.FileOpen_32;
            this.llfChooseNewReplaceLaserLogFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfChooseNewReplaceLaserLogFile.Name = "llfChooseNewReplaceLaserLogFile";
            this.llfChooseNewReplaceLaserLogFile.Size = new System.Drawing.Size(209, 38);
            this.llfChooseNewReplaceLaserLogFile.Text = "Choose New / Replace";
            this.llfChooseNewReplaceLaserLogFile.Click += new System.EventHandler(this.llfChooseNewReplaceLaserLogFile_Click);
            // 
            // llfChangeFormat
            // 
            this.llfChangeFormat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.llfChooseFormat_GeostarCSV,
            this.llfChooseFormat_GeostarVerbose,
            this.toolStripSeparator16,
            this.llfChooseFormat_ESIActiveView2,
            this.toolStripSeparator17,
            this.llfChooseFormat_TeledyneChromium,
            this.toolStripSeparator18,
            this.otherFileFormatsByRequestToolStripMenuItem});
            this.llfChangeFormat.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfChangeFormat.Name = "llfChangeFormat";
            this.llfChangeFormat.Size = new System.Drawing.Size(209, 38);
            this.llfChangeFormat.Text = "Change Format";
            // 
            // llfChooseFormat_GeostarCSV
            // 
            this.llfChooseFormat_GeostarCSV.Image = LorsaNor_Icons_v1.GeoStar_32;
            this.llfChooseFormat_GeostarCSV.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfChooseFormat_GeostarCSV.Name = "llfChooseFormat_GeostarCSV";
            this.llfChooseFormat_GeostarCSV.Size = new System.Drawing.Size(273, 38);
            this.llfChooseFormat_GeostarCSV.Text = "GeoStar CSV Laser Log File";
            this.llfChooseFormat_GeostarCSV.Click += new System.EventHandler(this.llfChooseFormat_GeostarCSV_Click);
            // 
            // llfChooseFormat_GeostarVerbose
            // 
            this.llfChooseFormat_GeostarVerbose.Image = LorsaNor_Icons_v1.GeoStar_32;
            this.llfChooseFormat_GeostarVerbose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfChooseFormat_GeostarVerbose.Name = "llfChooseFormat_GeostarVerbose";
            this.llfChooseFormat_GeostarVerbose.Size = new System.Drawing.Size(273, 38);
            this.llfChooseFormat_GeostarVerbose.Text = "GeoStar Verbose Log File";
            this.llfChooseFormat_GeostarVerbose.Click += new System.EventHandler(this.llfChooseFormat_GeostarVerbose_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(270, 6);
            // 
            // llfChooseFormat_ESIActiveView2
            // 
            this.llfChooseFormat_ESIActiveView2.Image = LorsaNor_Icons_v1.ESI_32;
            this.llfChooseFormat_ESIActiveView2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfChooseFormat_ESIActiveView2.Name = "llfChooseFormat_ESIActiveView2";
            this.llfChooseFormat_ESIActiveView2.Size = new System.Drawing.Size(273, 38);
            this.llfChooseFormat_ESIActiveView2.Text = "ESI ActiveView2 Laser Log File";
            this.llfChooseFormat_ESIActiveView2.Click += new System.EventHandler(this.llfChooseFormat_ESIActiveView2_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(270, 6);
            // 
            // llfChooseFormat_TeledyneChromium
            // 
            this.llfChooseFormat_TeledyneChromium.Image = LorsaNor_Icons_v1.Teledyne_32;
            this.llfChooseFormat_TeledyneChromium.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfChooseFormat_TeledyneChromium.Name = "llfChooseFormat_TeledyneChromium";
            this.llfChooseFormat_TeledyneChromium.Size = new System.Drawing.Size(273, 38);
            this.llfChooseFormat_TeledyneChromium.Text = "Teledyne Chromium Laser Log File";
            this.llfChooseFormat_TeledyneChromium.Click += new System.EventHandler(this.llfChooseFormat_TeledyneChromium_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(270, 6);
            // 
            // otherFileFormatsByRequestToolStripMenuItem
            // 
            this.otherFileFormatsByRequestToolStripMenuItem.Enabled = false;
            this.otherFileFormatsByRequestToolStripMenuItem.Image = LorsaNor_Icons_v1.Help_32;
            this.otherFileFormatsByRequestToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.otherFileFormatsByRequestToolStripMenuItem.Name = "otherFileFormatsByRequestToolStripMenuItem";
            this.otherFileFormatsByRequestToolStripMenuItem.Size = new System.Drawing.Size(273, 38);
            this.otherFileFormatsByRequestToolStripMenuItem.Text = "Other file formats by request...";
            // 
            // llfReloadLaserLogFile
            // 
            this.llfReloadLaserLogFile.Image = LorsaNor_Icons_v1.ActionRedo_32;
            this.llfReloadLaserLogFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfReloadLaserLogFile.Name = "llfReloadLaserLogFile";
            this.llfReloadLaserLogFile.Size = new System.Drawing.Size(209, 38);
            this.llfReloadLaserLogFile.Text = "Reload Laser Log File";
            this.llfReloadLaserLogFile.Click += new System.EventHandler(this.llfReloadLaserLogFile_Click);
            // 
            // llfSaveLaserLogFile
            // 
            this.llfSaveLaserLogFile.Image = LorsaNor_Icons_v1.FileSave_32;
            this.llfSaveLaserLogFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfSaveLaserLogFile.Name = "llfSaveLaserLogFile";
            this.llfSaveLaserLogFile.Size = new System.Drawing.Size(209, 38);
            this.llfSaveLaserLogFile.Text = "Save Laser Log File";
            this.llfSaveLaserLogFile.Click += new System.EventHandler(this.llfSaveLaserLogFile_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(206, 6);
            // 
            // llfRemoveLaserLogFile
            // 
            this.llfRemoveLaserLogFile.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.llfRemoveLaserLogFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.llfRemoveLaserLogFile.Name = "llfRemoveLaserLogFile";
            this.llfRemoveLaserLogFile.Size = new System.Drawing.Size(209, 38);
            this.llfRemoveLaserLogFile.Text = "Remove Laser Log File";
            this.llfRemoveLaserLogFile.Click += new System.EventHandler(this.llfRemoveLaserLogFile_Click);
            // 
            // tslAllOK
            // 
            this.tslAllOK.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslAllOK.Image = LorsaNor_Icons_v1.StatusGood_32;
            this.tslAllOK.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tslAllOK.Name = "tslAllOK";
            this.tslAllOK.Size = new System.Drawing.Size(88, 36);
            this.tslAllOK.Text = "Log OK :)";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbGlobalDrag
            // 
            this.tsbGlobalDrag.Image = LorsaNor_Icons_v1.GlobalDrag_32;
            this.tsbGlobalDrag.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbGlobalDrag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGlobalDrag.Name = "tsbGlobalDrag";
            this.tsbGlobalDrag.Size = new System.Drawing.Size(105, 36);
            this.tsbGlobalDrag.Text = "Global Drag";
            this.tsbGlobalDrag.Click += new System.EventHandler(this.tsbGlobalDrag_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.fastObjectListView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataChartViewer1);
            this.splitContainer1.Size = new System.Drawing.Size(1073, 569);
            this.splitContainer1.SplitterDistance = 578;
            this.splitContainer1.TabIndex = 1;
            // 
            // fastObjectListView1
            // 
            this.fastObjectListView1.AllColumns.Add(this.olvcSampleNum);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_OK);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_Filename);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_Name);
            this.fastObjectListView1.AllColumns.Add(this.olvCol_Type_CalibrationStandard);
            this.fastObjectListView1.AllColumns.Add(this.olvCol_Type_SecondaryReferenceMaterial);
            this.fastObjectListView1.AllColumns.Add(this.olvCol_Type_Unknown);
            this.fastObjectListView1.AllColumns.Add(this.olvCol_Type_InterferenceStandard);
            this.fastObjectListView1.AllColumns.Add(this.olvCol_Type_Background);
            this.fastObjectListView1.AllColumns.Add(this.olvCol_Type_Map);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_Mineral);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_LaserSpotSize);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_LaserRepRate);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_LaserFluence);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_LaserAblationType);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_LaserScanRate);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_Comment);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_SampleTimeStart);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_SampleTimeEnd);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_FileTimeStart);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_FileTimeEnd);
            this.fastObjectListView1.AllColumns.Add(this.logBookCol_EntryOrigin);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_Type);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_Geometry);
            this.fastObjectListView1.AllColumns.Add(this.logBookColumn_KnownAblation);
            this.fastObjectListView1.AlternateRowBackColor = System.Drawing.Color.LightYellow;
            this.fastObjectListView1.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.fastObjectListView1.CellEditUseWholeCell = false;
            this.fastObjectListView1.CellPadding = new System.Drawing.Rectangle(2, 0, 0, 0);
            this.fastObjectListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcSampleNum,
            this.logBookColumn_Filename,
            this.logBookColumn_Name,
            this.olvCol_Type_CalibrationStandard,
            this.olvCol_Type_SecondaryReferenceMaterial,
            this.olvCol_Type_Unknown,
            this.logBookColumn_Mineral,
            this.logBookCol_LaserSpotSize,
            this.logBookCol_LaserRepRate,
            this.logBookCol_LaserFluence,
            this.logBookCol_LaserAblationType,
            this.logBookCol_LaserScanRate,
            this.logBookCol_Comment,
            this.logBookColumn_KnownAblation});
            this.fastObjectListView1.ContextMenuStrip = this.contextMenuStrip1;
            this.fastObjectListView1.Cursor = System.Windows.Forms.Cursors.Default;
            this.fastObjectListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fastObjectListView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.Location = new System.Drawing.Point(0, 0);
            this.fastObjectListView1.Name = "fastObjectListView1";
            this.fastObjectListView1.ShowGroups = false;
            this.fastObjectListView1.ShowImagesOnSubItems = true;
            this.fastObjectListView1.ShowSortIndicators = false;
            this.fastObjectListView1.Size = new System.Drawing.Size(578, 569);
            this.fastObjectListView1.TabIndex = 3;
            this.fastObjectListView1.UseAlternatingBackColors = true;
            this.fastObjectListView1.UseCellFormatEvents = true;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.UseOverlays = false;
            this.fastObjectListView1.UseTranslucentSelection = true;
            this.fastObjectListView1.View = System.Windows.Forms.View.Details;
            this.fastObjectListView1.VirtualMode = true;
            this.fastObjectListView1.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvLogBook_CellEditFinishing);
            this.fastObjectListView1.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvLogBook_CellEditStarting);
            this.fastObjectListView1.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.olvLogBook_CellClick);
            this.fastObjectListView1.SubItemChecking += new System.EventHandler<BrightIdeasSoftware.SubItemCheckingEventArgs>(this.olvLogBook_SubItemChecking);
            // 
            // olvcSampleNum
            // 
            this.olvcSampleNum.CellEditUseWholeCell = true;
            this.olvcSampleNum.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvcSampleNum.IsEditable = false;
            this.olvcSampleNum.MinimumWidth = 10;
            this.olvcSampleNum.Text = "LB#";
            this.olvcSampleNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.olvcSampleNum.Width = 40;
            // 
            // logBookCol_OK
            // 
            this.logBookCol_OK.IsEditable = false;
            this.logBookCol_OK.IsVisible = false;
            this.logBookCol_OK.Sortable = false;
            this.logBookCol_OK.Text = "OK";
            this.logBookCol_OK.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.logBookCol_OK.Width = 40;
            // 
            // logBookColumn_Filename
            // 
            this.logBookColumn_Filename.AspectName = "SourceFilename";
            this.logBookColumn_Filename.CellEditUseWholeCell = true;
            this.logBookColumn_Filename.Groupable = false;
            this.logBookColumn_Filename.IsEditable = false;
            this.logBookColumn_Filename.MinimumWidth = 10;
            this.logBookColumn_Filename.Sortable = false;
            this.logBookColumn_Filename.Text = "File";
            this.logBookColumn_Filename.UseFiltering = false;
            this.logBookColumn_Filename.Width = 100;
            // 
            // logBookColumn_Name
            // 
            this.logBookColumn_Name.AspectName = "SampleName";
            this.logBookColumn_Name.CellEditUseWholeCell = true;
            this.logBookColumn_Name.Groupable = false;
            this.logBookColumn_Name.MinimumWidth = 10;
            this.logBookColumn_Name.Sortable = false;
            this.logBookColumn_Name.Text = "Sample Name";
            this.logBookColumn_Name.UseFiltering = false;
            this.logBookColumn_Name.Width = 100;
            // 
            // olvCol_Type_CalibrationStandard
            // 
            this.olvCol_Type_CalibrationStandard.AspectName = "AspectTypeCalibrationStandard";
            this.olvCol_Type_CalibrationStandard.CellEditUseWholeCell = true;
            this.olvCol_Type_CalibrationStandard.CheckBoxes = true;
            this.olvCol_Type_CalibrationStandard.Groupable = false;
            this.olvCol_Type_CalibrationStandard.MaximumWidth = 40;
            this.olvCol_Type_CalibrationStandard.MinimumWidth = 10;
            this.olvCol_Type_CalibrationStandard.Searchable = false;
            this.olvCol_Type_CalibrationStandard.ShowTextInHeader = false;
            this.olvCol_Type_CalibrationStandard.Sortable = false;
            this.olvCol_Type_CalibrationStandard.Text = "C";
            this.olvCol_Type_CalibrationStandard.Width = 40;
            // 
            // olvCol_Type_SecondaryReferenceMaterial
            // 
            this.olvCol_Type_SecondaryReferenceMaterial.AspectName = "AspectTypeSecondaryReferenceMaterial";
            this.olvCol_Type_SecondaryReferenceMaterial.CellEditUseWholeCell = true;
            this.olvCol_Type_SecondaryReferenceMaterial.CheckBoxes = true;
            this.olvCol_Type_SecondaryReferenceMaterial.Groupable = false;
            this.olvCol_Type_SecondaryReferenceMaterial.MaximumWidth = 40;
            this.olvCol_Type_SecondaryReferenceMaterial.MinimumWidth = 10;
            this.olvCol_Type_SecondaryReferenceMaterial.Searchable = false;
            this.olvCol_Type_SecondaryReferenceMaterial.ShowTextInHeader = false;
            this.olvCol_Type_SecondaryReferenceMaterial.Sortable = false;
            this.olvCol_Type_SecondaryReferenceMaterial.Text = "S";
            this.olvCol_Type_SecondaryReferenceMaterial.Width = 40;
            // 
            // olvCol_Type_Unknown
            // 
            this.olvCol_Type_Unknown.AspectName = "AspectTypeUnknown";
            this.olvCol_Type_Unknown.CellEditUseWholeCell = true;
            this.olvCol_Type_Unknown.CheckBoxes = true;
            this.olvCol_Type_Unknown.Groupable = false;
            this.olvCol_Type_Unknown.HeaderImageKey = "(none)";
            this.olvCol_Type_Unknown.MaximumWidth = 40;
            this.olvCol_Type_Unknown.MinimumWidth = 10;
            this.olvCol_Type_Unknown.Searchable = false;
            this.olvCol_Type_Unknown.ShowTextInHeader = false;
            this.olvCol_Type_Unknown.Sortable = false;
            this.olvCol_Type_Unknown.Text = "U";
            this.olvCol_Type_Unknown.Width = 40;
            // 
            // olvCol_Type_InterferenceStandard
            // 
            this.olvCol_Type_InterferenceStandard.AspectName = "AspectTypeInterferenceStandard";
            this.olvCol_Type_InterferenceStandard.CellEditUseWholeCell = true;
            this.olvCol_Type_InterferenceStandard.CheckBoxes = true;
            this.olvCol_Type_InterferenceStandard.Groupable = false;
            this.olvCol_Type_InterferenceStandard.IsVisible = false;
            this.olvCol_Type_InterferenceStandard.MaximumWidth = 40;
            this.olvCol_Type_InterferenceStandard.MinimumWidth = 10;
            this.olvCol_Type_InterferenceStandard.Searchable = false;
            this.olvCol_Type_InterferenceStandard.ShowTextInHeader = false;
            this.olvCol_Type_InterferenceStandard.Sortable = false;
            this.olvCol_Type_InterferenceStandard.Text = "I";
            this.olvCol_Type_InterferenceStandard.Width = 40;
            // 
            // olvCol_Type_Background
            // 
            this.olvCol_Type_Background.AspectName = "AspectTypeBackground";
            this.olvCol_Type_Background.CellEditUseWholeCell = true;
            this.olvCol_Type_Background.CheckBoxes = true;
            this.olvCol_Type_Background.Groupable = false;
            this.olvCol_Type_Background.IsVisible = false;
            this.olvCol_Type_Background.MaximumWidth = 40;
            this.olvCol_Type_Background.MinimumWidth = 10;
            this.olvCol_Type_Background.Searchable = false;
            this.olvCol_Type_Background.ShowTextInHeader = false;
            this.olvCol_Type_Background.Sortable = false;
            this.olvCol_Type_Background.Text = "G";
            this.olvCol_Type_Background.Width = 40;
            // 
            // olvCol_Type_Map
            // 
            this.olvCol_Type_Map.AspectName = "AspectTypeMap";
            this.olvCol_Type_Map.CellEditUseWholeCell = true;
            this.olvCol_Type_Map.CheckBoxes = true;
            this.olvCol_Type_Map.Groupable = false;
            this.olvCol_Type_Map.IsVisible = false;
            this.olvCol_Type_Map.MaximumWidth = 40;
            this.olvCol_Type_Map.MinimumWidth = 10;
            this.olvCol_Type_Map.Searchable = false;
            this.olvCol_Type_Map.ShowTextInHeader = false;
            this.olvCol_Type_Map.Sortable = false;
            this.olvCol_Type_Map.Text = "M";
            this.olvCol_Type_Map.Width = 40;
            // 
            // logBookColumn_Mineral
            // 
            this.logBookColumn_Mineral.AspectName = "MineralName";
            this.logBookColumn_Mineral.CellEditUseWholeCell = true;
            this.logBookColumn_Mineral.MinimumWidth = 10;
            this.logBookColumn_Mineral.Text = "Quant Name";
            // 
            // logBookCol_LaserSpotSize
            // 
            this.logBookCol_LaserSpotSize.AspectName = "LaserParameters.SpotSize";
            this.logBookCol_LaserSpotSize.CellEditUseWholeCell = true;
            this.logBookCol_LaserSpotSize.MinimumWidth = 10;
            this.logBookCol_LaserSpotSize.Text = "Spot Size (µm)";
            this.logBookCol_LaserSpotSize.Width = 80;
            // 
            // logBookCol_LaserRepRate
            // 
            this.logBookCol_LaserRepRate.AspectName = "LaserParameters.RepRate";
            this.logBookCol_LaserRepRate.CellEditUseWholeCell = true;
            this.logBookCol_LaserRepRate.MinimumWidth = 10;
            this.logBookCol_LaserRepRate.Text = "Rep Rate (Hz)";
            this.logBookCol_LaserRepRate.Width = 80;
            // 
            // logBookCol_LaserFluence
            // 
            this.logBookCol_LaserFluence.AspectName = "LaserParameters.Fluence";
            this.logBookCol_LaserFluence.CellEditUseWholeCell = true;
            this.logBookCol_LaserFluence.MinimumWidth = 10;
            this.logBookCol_LaserFluence.Text = "Fluence (J/cm²)";
            this.logBookCol_LaserFluence.Width = 80;
            // 
            // logBookCol_LaserAblationType
            // 
            this.logBookCol_LaserAblationType.AspectName = "LaserParameters.TypeOfAblation";
            this.logBookCol_LaserAblationType.CellEditUseWholeCell = true;
            this.logBookCol_LaserAblationType.MinimumWidth = 10;
            this.logBookCol_LaserAblationType.Text = "Ablation Type";
            this.logBookCol_LaserAblationType.Width = 80;
            // 
            // logBookCol_LaserScanRate
            // 
            this.logBookCol_LaserScanRate.AspectName = "LaserParameters.ScanRate";
            this.logBookCol_LaserScanRate.CellEditUseWholeCell = true;
            this.logBookCol_LaserScanRate.MinimumWidth = 10;
            this.logBookCol_LaserScanRate.Text = "Scan Rate (µm/s)";
            this.logBookCol_LaserScanRate.Width = 80;
            // 
            // logBookCol_Comment
            // 
            this.logBookCol_Comment.AspectName = "Comment";
            this.logBookCol_Comment.CellEditUseWholeCell = true;
            this.logBookCol_Comment.MinimumWidth = 10;
            this.logBookCol_Comment.Text = "Comment";
            this.logBookCol_Comment.Width = 120;
            // 
            // logBookColumn_SampleTimeStart
            // 
            this.logBookColumn_SampleTimeStart.AspectName = "SampleSpan.StartTime";
            this.logBookColumn_SampleTimeStart.CellEditUseWholeCell = true;
            this.logBookColumn_SampleTimeStart.Groupable = false;
            this.logBookColumn_SampleTimeStart.IsVisible = false;
            this.logBookColumn_SampleTimeStart.MinimumWidth = 10;
            this.logBookColumn_SampleTimeStart.Sortable = false;
            this.logBookColumn_SampleTimeStart.Text = "Sample Start (s)";
            this.logBookColumn_SampleTimeStart.UseFiltering = false;
            this.logBookColumn_SampleTimeStart.Width = 100;
            // 
            // logBookColumn_SampleTimeEnd
            // 
            this.logBookColumn_SampleTimeEnd.AspectName = "SampleSpan.EndTime";
            this.logBookColumn_SampleTimeEnd.CellEditUseWholeCell = true;
            this.logBookColumn_SampleTimeEnd.Groupable = false;
            this.logBookColumn_SampleTimeEnd.IsVisible = false;
            this.logBookColumn_SampleTimeEnd.MinimumWidth = 10;
            this.logBookColumn_SampleTimeEnd.Sortable = false;
            this.logBookColumn_SampleTimeEnd.Text = "Sample End (s)";
            this.logBookColumn_SampleTimeEnd.UseFiltering = false;
            this.logBookColumn_SampleTimeEnd.Width = 100;
            // 
            // logBookColumn_FileTimeStart
            // 
            this.logBookColumn_FileTimeStart.AspectName = "SourceFileSpan.StartTime";
            this.logBookColumn_FileTimeStart.CellEditUseWholeCell = true;
            this.logBookColumn_FileTimeStart.Groupable = false;
            this.logBookColumn_FileTimeStart.IsEditable = false;
            this.logBookColumn_FileTimeStart.IsVisible = false;
            this.logBookColumn_FileTimeStart.MinimumWidth = 10;
            this.logBookColumn_FileTimeStart.Sortable = false;
            this.logBookColumn_FileTimeStart.Text = "File Start (s)";
            this.logBookColumn_FileTimeStart.UseFiltering = false;
            this.logBookColumn_FileTimeStart.Width = 100;
            // 
            // logBookColumn_FileTimeEnd
            // 
            this.logBookColumn_FileTimeEnd.AspectName = "SourceFileSpan.EndTime";
            this.logBookColumn_FileTimeEnd.CellEditUseWholeCell = true;
            this.logBookColumn_FileTimeEnd.Groupable = false;
            this.logBookColumn_FileTimeEnd.IsEditable = false;
            this.logBookColumn_FileTimeEnd.IsVisible = false;
            this.logBookColumn_FileTimeEnd.MinimumWidth = 10;
            this.logBookColumn_FileTimeEnd.Sortable = false;
            this.logBookColumn_FileTimeEnd.Text = "File End (s)";
            this.logBookColumn_FileTimeEnd.UseFiltering = false;
            this.logBookColumn_FileTimeEnd.Width = 100;
            // 
            // logBookCol_EntryOrigin
            // 
            this.logBookCol_EntryOrigin.IsEditable = false;
            this.logBookCol_EntryOrigin.IsVisible = false;
            this.logBookCol_EntryOrigin.MinimumWidth = 10;
            this.logBookCol_EntryOrigin.Text = "Entry Origin";
            this.logBookCol_EntryOrigin.Width = 80;
            // 
            // logBookColumn_Type
            // 
            this.logBookColumn_Type.AspectName = "MasterLogBookEntryType";
            this.logBookColumn_Type.CellEditUseWholeCell = true;
            this.logBookColumn_Type.Groupable = false;
            this.logBookColumn_Type.ImageAspectName = "AspectLogBookTypeIndex";
            this.logBookColumn_Type.IsVisible = false;
            this.logBookColumn_Type.MinimumWidth = 10;
            this.logBookColumn_Type.Sortable = false;
            this.logBookColumn_Type.Text = "Type";
            this.logBookColumn_Type.UseFiltering = false;
            this.logBookColumn_Type.Width = 100;
            // 
            // logBookColumn_Geometry
            // 
            this.logBookColumn_Geometry.AspectName = "AspectGeometry";
            this.logBookColumn_Geometry.DisplayIndex = 13;
            this.logBookColumn_Geometry.IsVisible = false;
            this.logBookColumn_Geometry.Text = "Geometry";
            this.logBookColumn_Geometry.Width = 100;
            // 
            // logBookColumn_KnownAblation
            // 
            this.logBookColumn_KnownAblation.AspectName = "AspectKnownAblationSpan";
            this.logBookColumn_KnownAblation.Text = "Ablation Time";
            this.logBookColumn_KnownAblation.Width = 120;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomToDataFileToolStripMenuItem,
            this.zoomToSelectionToolStripMenuItem,
            this.toolStripSeparator4,
            this.fillDownToolStripMenuItem,
            this.fillOutToolStripMenuItem,
            this.toolStripSeparator7,
            this.modifySelectionToolStripMenuItem,
            this.toolStripSeparator5,
            this.deleteLogbookEntriesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(263, 250);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // zoomToDataFileToolStripMenuItem
            // 
            this.zoomToDataFileToolStripMenuItem.Image = LorsaNor_Icons_v1.ZoomOptimal_32;
            this.zoomToDataFileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zoomToDataFileToolStripMenuItem.Name = "zoomToDataFileToolStripMenuItem";
            this.zoomToDataFileToolStripMenuItem.Size = new System.Drawing.Size(262, 38);
            this.zoomToDataFileToolStripMenuItem.Text = "Zoom to Data File";
            this.zoomToDataFileToolStripMenuItem.Click += new System.EventHandler(this.zoomToDataFileToolStripMenuItem_Click);
            // 
            // zoomToSelectionToolStripMenuItem
            // 
            this.zoomToSelectionToolStripMenuItem.Image = LorsaNor_Icons_v1.Zoom_32;
            this.zoomToSelectionToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.zoomToSelectionToolStripMenuItem.Name = "zoomToSelectionToolStripMenuItem";
            this.zoomToSelectionToolStripMenuItem.Size = new System.Drawing.Size(262, 38);
            this.zoomToSelectionToolStripMenuItem.Text = "Zoom to Selection";
            this.zoomToSelectionToolStripMenuItem.Click += new System.EventHandler(this.zoomToSelectionToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(259, 6);
            // 
            // fillDownToolStripMenuItem
            // 
            this.fillDownToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.everythingToolStripMenuItem,
            this.toolStripSeparator6,
            this.entryTypeToolStripMenuItem,
            this.entryNameToolStripMenuItem,
            this.quantificationSetupToolStripMenuItem,
            this.spotSizeToolStripMenuItem,
            this.compositionsToolStripMenuItem});
            this.fillDownToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fillDownToolStripMenuItem.Name = "fillDownToolStripMenuItem";
            this.fillDownToolStripMenuItem.Size = new System.Drawing.Size(262, 38);
            this.fillDownToolStripMenuItem.Text = "Fill Down (To Selected Rows)";
            // 
            // everythingToolStripMenuItem
            // 
            this.everythingToolStripMenuItem.Name = "everythingToolStripMenuItem";
            this.everythingToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.everythingToolStripMenuItem.Text = "Everything";
            this.everythingToolStripMenuItem.Click += new System.EventHandler(this.everythingToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(159, 6);
            // 
            // entryTypeToolStripMenuItem
            // 
            this.entryTypeToolStripMenuItem.Name = "entryTypeToolStripMenuItem";
            this.entryTypeToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.entryTypeToolStripMenuItem.Text = "Sample Type";
            this.entryTypeToolStripMenuItem.Click += new System.EventHandler(this.entryTypeToolStripMenuItem_Click);
            // 
            // entryNameToolStripMenuItem
            // 
            this.entryNameToolStripMenuItem.Name = "entryNameToolStripMenuItem";
            this.entryNameToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.entryNameToolStripMenuItem.Text = "Sample Name";
            this.entryNameToolStripMenuItem.Click += new System.EventHandler(this.entryNameToolStripMenuItem_Click);
            // 
            // quantificationSetupToolStripMenuItem
            // 
            this.quantificationSetupToolStripMenuItem.Name = "quantificationSetupToolStripMenuItem";
            this.quantificationSetupToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.quantificationSetupToolStripMenuItem.Text = "Quant Name";
            this.quantificationSetupToolStripMenuItem.Click += new System.EventHandler(this.quantificationSetupToolStripMenuItem_Click);
            // 
            // spotSizeToolStripMenuItem
            // 
            this.spotSizeToolStripMenuItem.Name = "spotSizeToolStripMenuItem";
            this.spotSizeToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.spotSizeToolStripMenuItem.Text = "Laser Conditions";
            this.spotSizeToolStripMenuItem.Click += new System.EventHandler(this.spotSizeToolStripMenuItem_Click);
            // 
            // compositionsToolStripMenuItem
            // 
            this.compositionsToolStripMenuItem.Name = "compositionsToolStripMenuItem";
            this.compositionsToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.compositionsToolStripMenuItem.Text = "Compositions";
            this.compositionsToolStripMenuItem.Click += new System.EventHandler(this.compositionsToolStripMenuItem_Click);
            // 
            // fillOutToolStripMenuItem
            // 
            this.fillOutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.everythingToolStripMenuItem1,
            this.toolStripSeparator11,
            this.sampleTypeToolStripMenuItem,
            this.sampleNameToolStripMenuItem,
            this.quantNameToolStripMenuItem,
            this.laserConditionsToolStripMenuItem,
            this.compositionsToolStripMenuItem1});
            this.fillOutToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fillOutToolStripMenuItem.Name = "fillOutToolStripMenuItem";
            this.fillOutToolStripMenuItem.Size = new System.Drawing.Size(262, 38);
            this.fillOutToolStripMenuItem.Text = "Fill Out (To Same Sample Name)";
            // 
            // everythingToolStripMenuItem1
            // 
            this.everythingToolStripMenuItem1.Name = "everythingToolStripMenuItem1";
            this.everythingToolStripMenuItem1.Size = new System.Drawing.Size(162, 22);
            this.everythingToolStripMenuItem1.Text = "Everything";
            this.everythingToolStripMenuItem1.Click += new System.EventHandler(this.fillOutToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(159, 6);
            // 
            // sampleTypeToolStripMenuItem
            // 
            this.sampleTypeToolStripMenuItem.Name = "sampleTypeToolStripMenuItem";
            this.sampleTypeToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.sampleTypeToolStripMenuItem.Text = "Sample Type";
            this.sampleTypeToolStripMenuItem.Click += new System.EventHandler(this.sampleTypeToolStripMenuItem_Click);
            // 
            // sampleNameToolStripMenuItem
            // 
            this.sampleNameToolStripMenuItem.Name = "sampleNameToolStripMenuItem";
            this.sampleNameToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.sampleNameToolStripMenuItem.Text = "Sample Name";
            this.sampleNameToolStripMenuItem.Click += new System.EventHandler(this.sampleNameToolStripMenuItem_Click);
            // 
            // quantNameToolStripMenuItem
            // 
            this.quantNameToolStripMenuItem.Name = "quantNameToolStripMenuItem";
            this.quantNameToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.quantNameToolStripMenuItem.Text = "Quant Name";
            this.quantNameToolStripMenuItem.Click += new System.EventHandler(this.quantNameToolStripMenuItem_Click);
            // 
            // laserConditionsToolStripMenuItem
            // 
            this.laserConditionsToolStripMenuItem.Name = "laserConditionsToolStripMenuItem";
            this.laserConditionsToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.laserConditionsToolStripMenuItem.Text = "Laser Conditions";
            this.laserConditionsToolStripMenuItem.Click += new System.EventHandler(this.laserConditionsToolStripMenuItem_Click);
            // 
            // compositionsToolStripMenuItem1
            // 
            this.compositionsToolStripMenuItem1.Name = "compositionsToolStripMenuItem1";
            this.compositionsToolStripMenuItem1.Size = new System.Drawing.Size(162, 22);
            this.compositionsToolStripMenuItem1.Text = "Compositions";
            this.compositionsToolStripMenuItem1.Click += new System.EventHandler(this.compositionsToolStripMenuItem1_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(259, 6);
            // 
            // modifySelectionToolStripMenuItem
            // 
            this.modifySelectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.timeShiftToolStripMenuItem,
            this.repeatToolStripMenuItem,
            this.truncateExtendToolStripMenuItem});
            this.modifySelectionToolStripMenuItem.Name = "modifySelectionToolStripMenuItem";
            this.modifySelectionToolStripMenuItem.Size = new System.Drawing.Size(262, 38);
            this.modifySelectionToolStripMenuItem.Text = "Modify Selected Entries...";
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // timeShiftToolStripMenuItem
            // 
            this.timeShiftToolStripMenuItem.Name = "timeShiftToolStripMenuItem";
            this.timeShiftToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.timeShiftToolStripMenuItem.Text = "Time Shift";
            this.timeShiftToolStripMenuItem.Click += new System.EventHandler(this.timeShiftToolStripMenuItem_Click);
            // 
            // repeatToolStripMenuItem
            // 
            this.repeatToolStripMenuItem.Name = "repeatToolStripMenuItem";
            this.repeatToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.repeatToolStripMenuItem.Text = "Repeat";
            this.repeatToolStripMenuItem.Click += new System.EventHandler(this.repeatToolStripMenuItem_Click);
            // 
            // truncateExtendToolStripMenuItem
            // 
            this.truncateExtendToolStripMenuItem.Name = "truncateExtendToolStripMenuItem";
            this.truncateExtendToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.truncateExtendToolStripMenuItem.Text = "Truncate / Extend";
            this.truncateExtendToolStripMenuItem.Click += new System.EventHandler(this.truncateExtendToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(259, 6);
            // 
            // deleteLogbookEntriesToolStripMenuItem
            // 
            this.deleteLogbookEntriesToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.deleteLogbookEntriesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteLogbookEntriesToolStripMenuItem.Name = "deleteLogbookEntriesToolStripMenuItem";
            this.deleteLogbookEntriesToolStripMenuItem.Size = new System.Drawing.Size(262, 38);
            this.deleteLogbookEntriesToolStripMenuItem.Text = "Delete Selected Entries";
            this.deleteLogbookEntriesToolStripMenuItem.Click += new System.EventHandler(this.deleteLogbookEntriesToolStripMenuItem_Click);
            // 
            // dataChartViewer1
            // 
            this.dataChartViewer1.AutomaticZoom = true;
            this.dataChartViewer1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataChartViewer1.ControlState_CurrentIndex = -1;
            this.dataChartViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataChartViewer1.Location = new System.Drawing.Point(0, 0);
            this.dataChartViewer1.Margin = new System.Windows.Forms.Padding(4);
            this.dataChartViewer1.Name = "dataChartViewer1";
            this.dataChartViewer1.Size = new System.Drawing.Size(491, 569);
            this.dataChartViewer1.TabIndex = 1;
            // 
            // openLogBookOrLaserLogFileDialog
            // 
            this.openLogBookOrLaserLogFileDialog.DefaultExt = "csv";
            this.openLogBookOrLaserLogFileDialog.Filter = "CSV Files|*.csv|TXT Files|*.txt|Excel Files|*.xlsx;*.xls";
            this.openLogBookOrLaserLogFileDialog.RestoreDirectory = true;
            this.openLogBookOrLaserLogFileDialog.SupportMultiDottedExtensions = true;
            this.openLogBookOrLaserLogFileDialog.Title = "Open Log Book File";
            // 
            // saveLogBookOrLaserLogFileDialog
            // 
            this.saveLogBookOrLaserLogFileDialog.DefaultExt = "csv";
            this.saveLogBookOrLaserLogFileDialog.Filter = "CSV Files|*.csv";
            this.saveLogBookOrLaserLogFileDialog.SupportMultiDottedExtensions = true;
            this.saveLogBookOrLaserLogFileDialog.Title = "Export CSV Log Book";
            // 
            // LogBookPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "LogBookPanel";
            this.Size = new System.Drawing.Size(1073, 608);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fastObjectListView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DataChartViewer dataChartViewer1;
        private BrightIdeasSoftware.FastObjectListView fastObjectListView1;
        private BrightIdeasSoftware.OLVColumn olvcSampleNum;
        private BrightIdeasSoftware.OLVColumn logBookColumn_Name;
        private BrightIdeasSoftware.OLVColumn logBookColumn_Type;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_Background;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_Unknown;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_CalibrationStandard;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_SecondaryReferenceMaterial;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_InterferenceStandard;
        private BrightIdeasSoftware.OLVColumn olvCol_Type_Map;
        private BrightIdeasSoftware.OLVColumn logBookColumn_Filename;
        private BrightIdeasSoftware.OLVColumn logBookColumn_FileTimeStart;
        private BrightIdeasSoftware.OLVColumn logBookColumn_FileTimeEnd;
        private BrightIdeasSoftware.OLVColumn logBookColumn_SampleTimeStart;
        private BrightIdeasSoftware.OLVColumn logBookColumn_SampleTimeEnd;
        private BrightIdeasSoftware.OLVColumn logBookCol_LaserSpotSize;
        private BrightIdeasSoftware.OLVColumn logBookCol_LaserRepRate;
        private BrightIdeasSoftware.OLVColumn logBookCol_LaserFluence;
        private BrightIdeasSoftware.OLVColumn logBookCol_LaserAblationType;
        private BrightIdeasSoftware.OLVColumn logBookCol_LaserScanRate;
        private BrightIdeasSoftware.OLVColumn logBookColumn_Mineral;
        private BrightIdeasSoftware.OLVColumn logBookCol_Comment;
        private BrightIdeasSoftware.OLVColumn logBookCol_EntryOrigin;
        private System.Windows.Forms.OpenFileDialog openLogBookOrLaserLogFileDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem zoomToDataFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem fillDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem everythingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem entryTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem entryNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quantificationSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spotSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fillOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem modifySelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeShiftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeatToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem deleteLogbookEntriesToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveLogBookOrLaserLogFileDialog;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripLabel tslAllOK;
        private System.Windows.Forms.ToolStripMenuItem newEmptyLogBookToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allocateFromSourceFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chooseNewReplaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadLogBookFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveLogBookFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compositionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeLogBookFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem universalLogBookFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cODESLogBookFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private BrightIdeasSoftware.OLVColumn logBookCol_OK;
        private System.Windows.Forms.ToolStripMenuItem truncateExtendToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem manipulateSelectionUsingRightclickMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem everythingToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem sampleTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sampleNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quantNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem laserConditionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compositionsToolStripMenuItem1;
        private BrightIdeasSoftware.OLVColumn logBookColumn_Geometry;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton tsbGlobalDrag;
        private BrightIdeasSoftware.OLVColumn logBookColumn_KnownAblation;
        private System.Windows.Forms.ToolStripMenuItem llfChooseNewReplaceLaserLogFile;
        private System.Windows.Forms.ToolStripMenuItem llfChangeFormat;
        private System.Windows.Forms.ToolStripMenuItem llfReloadLaserLogFile;
        private System.Windows.Forms.ToolStripMenuItem llfSaveLaserLogFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripMenuItem llfRemoveLaserLogFile;
        private System.Windows.Forms.ToolStripMenuItem llfChooseFormat_GeostarCSV;
        private System.Windows.Forms.ToolStripMenuItem llfChooseFormat_GeostarVerbose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem llfChooseFormat_ESIActiveView2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem llfChooseFormat_TeledyneChromium;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem otherFileFormatsByRequestToolStripMenuItem;
    }
}
