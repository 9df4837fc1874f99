using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LADR
{
    public partial class LADRMainForm : LorsaNor.LorsaNorForm
    {
        #region Windows Forms Designer Support

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.openFileDialog_ProjectFiles = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog_ProjectFiles = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog_ProfileFiles = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog_ProfileFiles = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.lADRlibToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.profileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.saveProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openRecentProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadExternalProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.manageProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageSRMsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageQSsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageTTsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openRecentProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.developmentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSpikesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.programSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLinePatternsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkFitRoutinesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exponentialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exponentialWithZerosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exponentialQuantisedCloseToZeroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pol2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.saveResultsToDesktopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useExponentialFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanUpTestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.version1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.version2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formLayoutTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cachingEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slow100MassesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openPersistedProjectAndProfileFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAProjectCloneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAProfileCloneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cloneSaveLoadTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.profileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.spikesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugSpikeDetectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAndRunDetectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDetectedSpikesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.interferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateAutomaticTimeperiodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.switchOperationModesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overlapOperationsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.concordiaTestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vs207235ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vs206238ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reverse207206Vs238206ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uPbUnitTestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.performanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fastDataTestingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runProjectFilesPerformanceTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpDataToFlatFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.randomStatsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitUnknownsIntoSweepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpCSVRelativeToLaserTimesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryUseageTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.callGCCollectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openBlankFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cachingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runCachingCloneTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllCachedValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectLoadCalcDumpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gUIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showProgressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideProgressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tuneAASToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSpikesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lightToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hEavyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNoiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lADRManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lADRGettingStartedGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timerRoutineLicenceCheck = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog_CSVFiles = new System.Windows.Forms.SaveFileDialog();
            this.bgwCheckLicence = new System.ComponentModel.BackgroundWorker();
            this.gbLogbook = new LorsaNor.Controls.GroupBox();
            this.btnLogBook = new System.Windows.Forms.Button();
            this.gbQS = new LorsaNor.Controls.GroupBox();
            this.btnQuantSetups = new System.Windows.Forms.Button();
            this.gbTimePeriods = new LorsaNor.Controls.GroupBox();
            this.btnTimePeriods = new System.Windows.Forms.Button();
            this.gbAnalysisLog = new LorsaNor.Controls.GroupBox();
            this.btnAnalysisLog = new System.Windows.Forms.Button();
            this.gbInterferences = new LorsaNor.Controls.GroupBox();
            this.btnInterferences = new System.Windows.Forms.Button();
            this.gbBackgrounds = new LorsaNor.Controls.GroupBox();
            this.btnBackgrounds = new System.Windows.Forms.Button();
            this.gbImages = new LorsaNor.Controls.GroupBox();
            this.btnImages = new System.Windows.Forms.Button();
            this.gbCalibrations = new LorsaNor.Controls.GroupBox();
            this.btnCalibrations = new System.Windows.Forms.Button();
            this.gbAnalysisLogReview = new LorsaNor.Controls.GroupBox();
            this.btnAnalysisLogReview = new System.Windows.Forms.Button();
            this.gbFileLoading = new LorsaNor.Controls.GroupBox();
            this.btnViewDataChart = new System.Windows.Forms.Button();
            this.btnLoadData = new System.Windows.Forms.Button();
            this.btnViewDataTable = new System.Windows.Forms.Button();
            this.gbResults = new LorsaNor.Controls.GroupBox();
            this.btnCompute = new System.Windows.Forms.Button();
            this.btnImagesReview = new System.Windows.Forms.Button();
            this.btnResults = new System.Windows.Forms.Button();
            this.actionLogPanel1 = new LorsaNor.ActionLogPanel();
            this.menuStrip1.SuspendLayout();
            this.gbLogbook.SuspendLayout();
            this.gbQS.SuspendLayout();
            this.gbTimePeriods.SuspendLayout();
            this.gbAnalysisLog.SuspendLayout();
            this.gbInterferences.SuspendLayout();
            this.gbBackgrounds.SuspendLayout();
            this.gbImages.SuspendLayout();
            this.gbCalibrations.SuspendLayout();
            this.gbAnalysisLogReview.SuspendLayout();
            this.gbFileLoading.SuspendLayout();
            this.gbResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialogProjectFiles
            // 
            this.openFileDialog_ProjectFiles.DefaultExt = "la";
            this.openFileDialog_ProjectFiles.Filter = "LA Project Files|*.la";
            this.openFileDialog_ProjectFiles.RestoreDirectory = true;
            this.openFileDialog_ProjectFiles.Title = "Open LA Project File (*.la)";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // saveFileDialog_ProjectFiles
            // 
            this.saveFileDialog_ProjectFiles.DefaultExt = "la";
            this.saveFileDialog_ProjectFiles.Filter = "LA Project Files|*.la";
            this.saveFileDialog_ProjectFiles.RestoreDirectory = true;
            this.saveFileDialog_ProjectFiles.Title = "Save LA Project File (*.la)";
            // 
            // saveFileDialog_ProfileFiles
            // 
            this.saveFileDialog_ProfileFiles.DefaultExt = "pfl";
            this.saveFileDialog_ProfileFiles.Filter = "LA Profile Files|*.pfl";
            this.saveFileDialog_ProfileFiles.RestoreDirectory = true;
            this.saveFileDialog_ProfileFiles.Title = "Save LA Profile File (*.plf)";
            // 
            // openFileDialog_ProfileFiles
            // 
            this.openFileDialog_ProfileFiles.DefaultExt = "pfl";
            this.openFileDialog_ProfileFiles.Filter = "LA Profile Files|*.pfl";
            this.openFileDialog_ProfileFiles.RestoreDirectory = true;
            this.openFileDialog_ProfileFiles.Title = "Open LA Profile File (*.plf)";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lADRlibToolStripMenuItem,
            this.profileToolStripMenuItem,
            this.projectToolStripMenuItem,
            this.developmentToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // lADRlibToolStripMenuItem
            // 
            this.lADRlibToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.lADRlibToolStripMenuItem.Name = "lADRlibToolStripMenuItem";
            this.lADRlibToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.lADRlibToolStripMenuItem.Text = "LADR";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // profileToolStripMenuItem
            // 
            this.profileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProfileToolStripMenuItem,
            this.toolStripSeparator4,
            this.saveProfileToolStripMenuItem,
            this.saveAsToolStripMenuItem1,
            this.toolStripSeparator6,
            this.toolStripMenuItem1,
            this.openRecentProfileToolStripMenuItem,
            this.loadExternalProfileToolStripMenuItem,
            this.toolStripSeparator5,
            this.manageProfileToolStripMenuItem,
            this.manageSRMsToolStripMenuItem,
            this.manageQSsToolStripMenuItem,
            this.manageTTsToolStripMenuItem});
            this.profileToolStripMenuItem.Name = "profileToolStripMenuItem";
            this.profileToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.profileToolStripMenuItem.Text = "Profile";
            // 
            // newProfileToolStripMenuItem
            // 
            this.newProfileToolStripMenuItem.Image = global::LADR.LADRicons_v1.FileTypePFL_32;
            this.newProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newProfileToolStripMenuItem.Name = "newProfileToolStripMenuItem";
            this.newProfileToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.newProfileToolStripMenuItem.Text = "New Profile";
            this.newProfileToolStripMenuItem.Click += new System.EventHandler(this.newProfileToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(247, 6);
            // 
            // saveProfileToolStripMenuItem
            // 
            this.saveProfileToolStripMenuItem.Image = global::LADR.LADRicons_v1.FileSave_32;
            this.saveProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveProfileToolStripMenuItem.Name = "saveProfileToolStripMenuItem";
            this.saveProfileToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.saveProfileToolStripMenuItem.Text = "Save Profile";
            this.saveProfileToolStripMenuItem.Click += new System.EventHandler(this.saveProfileToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem1
            // 
            this.saveAsToolStripMenuItem1.Image = global::LADR.LADRicons_v1.FileSaveAs_32;
            this.saveAsToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsToolStripMenuItem1.Name = "saveAsToolStripMenuItem1";
            this.saveAsToolStripMenuItem1.Size = new System.Drawing.Size(250, 38);
            this.saveAsToolStripMenuItem1.Text = "Save As...";
            this.saveAsToolStripMenuItem1.Click += new System.EventHandler(this.saveAsToolStripMenuItem1_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(247, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::LADR.LADRicons_v1.FileOpen_32;
            this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(250, 38);
            this.toolStripMenuItem1.Text = "Open Profile...";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.openProfileToolStripMenuItem_Click);
            // 
            // openRecentProfileToolStripMenuItem
            // 
            this.openRecentProfileToolStripMenuItem.Name = "openRecentProfileToolStripMenuItem";
            this.openRecentProfileToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.openRecentProfileToolStripMenuItem.Text = "Open Recent Profile...";
            this.openRecentProfileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.openRecentProfileToolStripMenuItem_DropDownOpening);
            // 
            // loadExternalProfileToolStripMenuItem
            // 
            this.loadExternalProfileToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.loadExternalProfileToolStripMenuItem.Name = "loadExternalProfileToolStripMenuItem";
            this.loadExternalProfileToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.loadExternalProfileToolStripMenuItem.Text = "Open LADR Default Profile";
            this.loadExternalProfileToolStripMenuItem.Click += new System.EventHandler(this.loadDefaultProfileToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(247, 6);
            // 
            // manageProfileToolStripMenuItem
            // 
            this.manageProfileToolStripMenuItem.Name = "manageProfileToolStripMenuItem";
            this.manageProfileToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.manageProfileToolStripMenuItem.Text = "Manage Profile";
            this.manageProfileToolStripMenuItem.Click += new System.EventHandler(this.manageProfileToolStripMenuItem_Click);
            // 
            // manageSRMsToolStripMenuItem
            // 
            this.manageSRMsToolStripMenuItem.Name = "manageSRMsToolStripMenuItem";
            this.manageSRMsToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.manageSRMsToolStripMenuItem.Text = "Manage Reference Materials";
            this.manageSRMsToolStripMenuItem.Click += new System.EventHandler(this.manageRMsToolStripMenuItem_Click);
            // 
            // manageQSsToolStripMenuItem
            // 
            this.manageQSsToolStripMenuItem.Name = "manageQSsToolStripMenuItem";
            this.manageQSsToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.manageQSsToolStripMenuItem.Text = "Manage Quantification Setups";
            this.manageQSsToolStripMenuItem.Click += new System.EventHandler(this.manageQSsToolStripMenuItem_Click);
            // 
            // manageTTsToolStripMenuItem
            // 
            this.manageTTsToolStripMenuItem.Name = "manageTTsToolStripMenuItem";
            this.manageTTsToolStripMenuItem.Size = new System.Drawing.Size(250, 38);
            this.manageTTsToolStripMenuItem.Text = "Manage Timing Templates";
            this.manageTTsToolStripMenuItem.Click += new System.EventHandler(this.manageTTsToolStripMenuItem_Click);
            // 
            // projectToolStripMenuItem
            // 
            this.projectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectToolStripMenuItem,
            this.toolStripSeparator1,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.openToolStripMenuItem,
            this.openRecentProjectToolStripMenuItem});
            this.projectToolStripMenuItem.Name = "projectToolStripMenuItem";
            this.projectToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.projectToolStripMenuItem.Text = "Project";
            // 
            // newProjectToolStripMenuItem
            // 
            this.newProjectToolStripMenuItem.Image = global::LADR.LADRicons_v1.FileType_LA_32;
            this.newProjectToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
            this.newProjectToolStripMenuItem.Size = new System.Drawing.Size(207, 38);
            this.newProjectToolStripMenuItem.Text = "New Project";
            this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(204, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::LADR.LADRicons_v1.FileSave_32;
            this.saveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(207, 38);
            this.saveToolStripMenuItem.Text = "Save Project";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = global::LADR.LADRicons_v1.FileSaveAs_32;
            this.saveAsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(207, 38);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(204, 6);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::LADR.LADRicons_v1.FileOpen_32;
            this.openToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(207, 38);
            this.openToolStripMenuItem.Text = "Open Project...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // openRecentProjectToolStripMenuItem
            // 
            this.openRecentProjectToolStripMenuItem.Name = "openRecentProjectToolStripMenuItem";
            this.openRecentProjectToolStripMenuItem.Size = new System.Drawing.Size(207, 38);
            this.openRecentProjectToolStripMenuItem.Text = "Open Recent Project...";
            this.openRecentProjectToolStripMenuItem.DropDownOpening += new System.EventHandler(this.openRecentProjectToolStripMenuItem_DropDownOpening);
            // 
            // developmentToolStripMenuItem
            // 
            this.developmentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ddToolStripMenuItem,
            this.filterDataToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.viewSpikesToolStripMenuItem,
            this.programSettingsToolStripMenuItem});
            this.developmentToolStripMenuItem.Name = "developmentToolStripMenuItem";
            this.developmentToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.developmentToolStripMenuItem.Text = "Tools";
            // 
            // ddToolStripMenuItem
            // 
            this.ddToolStripMenuItem.Name = "ddToolStripMenuItem";
            this.ddToolStripMenuItem.Size = new System.Drawing.Size(181, 38);
            this.ddToolStripMenuItem.Text = "Reset Forms";
            this.ddToolStripMenuItem.Click += new System.EventHandler(this.resetFormsToolStripMenuItem_Click);
            // 
            // filterDataToolStripMenuItem
            // 
            this.filterDataToolStripMenuItem.Name = "filterDataToolStripMenuItem";
            this.filterDataToolStripMenuItem.Size = new System.Drawing.Size(181, 38);
            this.filterDataToolStripMenuItem.Text = "Filter Data";
            this.filterDataToolStripMenuItem.Click += new System.EventHandler(this.filterDataToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = global::LADR.LADRicons_v1.Settings_32;
            this.optionsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(181, 38);
            this.optionsToolStripMenuItem.Text = "Edit Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // viewSpikesToolStripMenuItem
            // 
            this.viewSpikesToolStripMenuItem.Name = "viewSpikesToolStripMenuItem";
            this.viewSpikesToolStripMenuItem.Size = new System.Drawing.Size(181, 38);
            this.viewSpikesToolStripMenuItem.Text = "Review Spikes";
            this.viewSpikesToolStripMenuItem.Click += new System.EventHandler(this.viewSpikesToolStripMenuItem_Click);
            // 
            // programSettingsToolStripMenuItem
            // 
            this.programSettingsToolStripMenuItem.Image = global::LADR.LADRicons_v1.Settings_32;
            this.programSettingsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.programSettingsToolStripMenuItem.Name = "programSettingsToolStripMenuItem";
            this.programSettingsToolStripMenuItem.Size = new System.Drawing.Size(181, 38);
            this.programSettingsToolStripMenuItem.Text = "Program Settings";
            this.programSettingsToolStripMenuItem.Click += new System.EventHandler(this.programSettingsToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewLinePatternsToolStripMenuItem,
            this.checkFitRoutinesToolStripMenuItem,
            this.cleanUpTestsToolStripMenuItem,
            this.formLayoutTestToolStripMenuItem,
            this.cachingEnabledToolStripMenuItem,
            this.openPersistedProjectAndProfileFolderToolStripMenuItem,
            this.saveAProjectCloneToolStripMenuItem,
            this.saveAProfileCloneToolStripMenuItem,
            this.cloneSaveLoadTestToolStripMenuItem,
            this.spikesToolStripMenuItem,
            this.interferencesToolStripMenuItem,
            this.generateAutomaticTimeperiodsToolStripMenuItem,
            this.switchOperationModesToolStripMenuItem,
            this.overlapOperationsToolStripMenuItem1,
            this.concordiaTestsToolStripMenuItem,
            this.uPbUnitTestsToolStripMenuItem,
            this.performanceToolStripMenuItem,
            this.fastDataTestingToolStripMenuItem,
            this.runProjectFilesPerformanceTestToolStripMenuItem,
            this.dumpDataToFlatFilesToolStripMenuItem,
            this.randomStatsToolStripMenuItem,
            this.splitUnknownsIntoSweepsToolStripMenuItem,
            this.dumpCSVRelativeToLaserTimesToolStripMenuItem,
            this.memoryUseageTestToolStripMenuItem,
            this.callGCCollectToolStripMenuItem,
            this.openBlankFormToolStripMenuItem,
            this.cachingToolStripMenuItem,
            this.projectLoadCalcDumpToolStripMenuItem,
            this.gUIToolStripMenuItem,
            this.tuneAASToolStripMenuItem1,
            this.testToolStripMenuItem1,
            this.modifyDataToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.toolsToolStripMenuItem.Text = "Development";
            // 
            // viewLinePatternsToolStripMenuItem
            // 
            this.viewLinePatternsToolStripMenuItem.Name = "viewLinePatternsToolStripMenuItem";
            this.viewLinePatternsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.viewLinePatternsToolStripMenuItem.Text = "View Line Patterns";
            this.viewLinePatternsToolStripMenuItem.Click += new System.EventHandler(this.viewLinePatternsToolStripMenuItem_Click);
            // 
            // checkFitRoutinesToolStripMenuItem
            // 
            this.checkFitRoutinesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linearToolStripMenuItem,
            this.exponentialToolStripMenuItem,
            this.exponentialWithZerosToolStripMenuItem,
            this.exponentialQuantisedCloseToZeroToolStripMenuItem,
            this.pol2ToolStripMenuItem,
            this.polyToolStripMenuItem,
            this.toolStripSeparator8,
            this.saveResultsToDesktopToolStripMenuItem,
            this.useExponentialFitToolStripMenuItem});
            this.checkFitRoutinesToolStripMenuItem.Name = "checkFitRoutinesToolStripMenuItem";
            this.checkFitRoutinesToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.checkFitRoutinesToolStripMenuItem.Text = "Check Fit Routines...";
            // 
            // linearToolStripMenuItem
            // 
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.linearToolStripMenuItem.Text = "Linear";
            this.linearToolStripMenuItem.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);
            // 
            // exponentialToolStripMenuItem
            // 
            this.exponentialToolStripMenuItem.Name = "exponentialToolStripMenuItem";
            this.exponentialToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.exponentialToolStripMenuItem.Text = "Exponential";
            this.exponentialToolStripMenuItem.Click += new System.EventHandler(this.exponentialToolStripMenuItem_Click);
            // 
            // exponentialWithZerosToolStripMenuItem
            // 
            this.exponentialWithZerosToolStripMenuItem.Name = "exponentialWithZerosToolStripMenuItem";
            this.exponentialWithZerosToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.exponentialWithZerosToolStripMenuItem.Text = "Exponential (Close to Zero)";
            this.exponentialWithZerosToolStripMenuItem.Click += new System.EventHandler(this.exponentialZerosToolStripMenuItem_Click);
            // 
            // exponentialQuantisedCloseToZeroToolStripMenuItem
            // 
            this.exponentialQuantisedCloseToZeroToolStripMenuItem.Name = "exponentialQuantisedCloseToZeroToolStripMenuItem";
            this.exponentialQuantisedCloseToZeroToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.exponentialQuantisedCloseToZeroToolStripMenuItem.Text = "Exponential (Quantized Close to Zero)";
            this.exponentialQuantisedCloseToZeroToolStripMenuItem.Click += new System.EventHandler(this.exponentialQuantisedCloseToZeroToolStripMenuItem_Click);
            // 
            // pol2ToolStripMenuItem
            // 
            this.pol2ToolStripMenuItem.Name = "pol2ToolStripMenuItem";
            this.pol2ToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.pol2ToolStripMenuItem.Text = "Poly2";
            this.pol2ToolStripMenuItem.Click += new System.EventHandler(this.pol2ToolStripMenuItem_Click);
            // 
            // polyToolStripMenuItem
            // 
            this.polyToolStripMenuItem.Name = "polyToolStripMenuItem";
            this.polyToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.polyToolStripMenuItem.Text = "Poly3";
            this.polyToolStripMenuItem.Click += new System.EventHandler(this.polyToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(270, 6);
            // 
            // saveResultsToDesktopToolStripMenuItem
            // 
            this.saveResultsToDesktopToolStripMenuItem.CheckOnClick = true;
            this.saveResultsToDesktopToolStripMenuItem.Name = "saveResultsToDesktopToolStripMenuItem";
            this.saveResultsToDesktopToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.saveResultsToDesktopToolStripMenuItem.Text = "Save All Test Images to Desktop";
            // 
            // useExponentialFitToolStripMenuItem
            // 
            this.useExponentialFitToolStripMenuItem.Name = "useExponentialFitToolStripMenuItem";
            this.useExponentialFitToolStripMenuItem.Size = new System.Drawing.Size(273, 22);
            this.useExponentialFitToolStripMenuItem.Text = "Use Exponential Fit";
            // 
            // cleanUpTestsToolStripMenuItem
            // 
            this.cleanUpTestsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.version1ToolStripMenuItem,
            this.version2ToolStripMenuItem});
            this.cleanUpTestsToolStripMenuItem.Name = "cleanUpTestsToolStripMenuItem";
            this.cleanUpTestsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.cleanUpTestsToolStripMenuItem.Text = "Check Clean-Up Routines...";
            // 
            // version1ToolStripMenuItem
            // 
            this.version1ToolStripMenuItem.Name = "version1ToolStripMenuItem";
            this.version1ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.version1ToolStripMenuItem.Text = "Version 1";
            this.version1ToolStripMenuItem.Click += new System.EventHandler(this.version1ToolStripMenuItem_Click);
            // 
            // version2ToolStripMenuItem
            // 
            this.version2ToolStripMenuItem.Name = "version2ToolStripMenuItem";
            this.version2ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.version2ToolStripMenuItem.Text = "Version 2";
            this.version2ToolStripMenuItem.Click += new System.EventHandler(this.version2ToolStripMenuItem_Click);
            // 
            // formLayoutTestToolStripMenuItem
            // 
            this.formLayoutTestToolStripMenuItem.Name = "formLayoutTestToolStripMenuItem";
            this.formLayoutTestToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.formLayoutTestToolStripMenuItem.Text = "Form Layout Test";
            this.formLayoutTestToolStripMenuItem.Click += new System.EventHandler(this.formLayoutTestToolStripMenuItem_Click);
            // 
            // cachingEnabledToolStripMenuItem
            // 
            this.cachingEnabledToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smallToolStripMenuItem,
            this.mediumToolStripMenuItem,
            this.slow100MassesToolStripMenuItem});
            this.cachingEnabledToolStripMenuItem.Name = "cachingEnabledToolStripMenuItem";
            this.cachingEnabledToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.cachingEnabledToolStripMenuItem.Text = "Run Caching Unit Test";
            // 
            // smallToolStripMenuItem
            // 
            this.smallToolStripMenuItem.Name = "smallToolStripMenuItem";
            this.smallToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.smallToolStripMenuItem.Text = "Small (10 Masses)";
            this.smallToolStripMenuItem.Click += new System.EventHandler(this.smallToolStripMenuItem_Click);
            // 
            // mediumToolStripMenuItem
            // 
            this.mediumToolStripMenuItem.Name = "mediumToolStripMenuItem";
            this.mediumToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.mediumToolStripMenuItem.Text = "Medium (50 Masses)";
            this.mediumToolStripMenuItem.Click += new System.EventHandler(this.mediumToolStripMenuItem_Click);
            // 
            // slow100MassesToolStripMenuItem
            // 
            this.slow100MassesToolStripMenuItem.Name = "slow100MassesToolStripMenuItem";
            this.slow100MassesToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.slow100MassesToolStripMenuItem.Text = "Large (100 Masses)";
            this.slow100MassesToolStripMenuItem.Click += new System.EventHandler(this.slow100MassesToolStripMenuItem_Click);
            // 
            // openPersistedProjectAndProfileFolderToolStripMenuItem
            // 
            this.openPersistedProjectAndProfileFolderToolStripMenuItem.Name = "openPersistedProjectAndProfileFolderToolStripMenuItem";
            this.openPersistedProjectAndProfileFolderToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.openPersistedProjectAndProfileFolderToolStripMenuItem.Text = "Open Persisted Project and Profile Folder";
            this.openPersistedProjectAndProfileFolderToolStripMenuItem.Click += new System.EventHandler(this.openPersistedProjectAndProfileFolderToolStripMenuItem_Click);
            // 
            // saveAProjectCloneToolStripMenuItem
            // 
            this.saveAProjectCloneToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deepToolStripMenuItem,
            this.lightToolStripMenuItem});
            this.saveAProjectCloneToolStripMenuItem.Name = "saveAProjectCloneToolStripMenuItem";
            this.saveAProjectCloneToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.saveAProjectCloneToolStripMenuItem.Text = "Save a Project Clone...";
            // 
            // deepToolStripMenuItem
            // 
            this.deepToolStripMenuItem.Name = "deepToolStripMenuItem";
            this.deepToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.deepToolStripMenuItem.Text = "Deep";
            this.deepToolStripMenuItem.Click += new System.EventHandler(this.deepToolStripMenuItem_Click);
            // 
            // lightToolStripMenuItem
            // 
            this.lightToolStripMenuItem.Name = "lightToolStripMenuItem";
            this.lightToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.lightToolStripMenuItem.Text = "Light";
            this.lightToolStripMenuItem.Click += new System.EventHandler(this.lightToolStripMenuItem_Click);
            // 
            // saveAProfileCloneToolStripMenuItem
            // 
            this.saveAProfileCloneToolStripMenuItem.Name = "saveAProfileCloneToolStripMenuItem";
            this.saveAProfileCloneToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.saveAProfileCloneToolStripMenuItem.Text = "Save a Profile Clone...";
            this.saveAProfileCloneToolStripMenuItem.Click += new System.EventHandler(this.saveAProfileCloneToolStripMenuItem_Click);
            // 
            // cloneSaveLoadTestToolStripMenuItem
            // 
            this.cloneSaveLoadTestToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectToolStripMenuItem1,
            this.profileToolStripMenuItem1});
            this.cloneSaveLoadTestToolStripMenuItem.Name = "cloneSaveLoadTestToolStripMenuItem";
            this.cloneSaveLoadTestToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.cloneSaveLoadTestToolStripMenuItem.Text = "Run Clone/Save/Load/Save Test";
            // 
            // projectToolStripMenuItem1
            // 
            this.projectToolStripMenuItem1.Name = "projectToolStripMenuItem1";
            this.projectToolStripMenuItem1.Size = new System.Drawing.Size(111, 22);
            this.projectToolStripMenuItem1.Text = "Project";
            this.projectToolStripMenuItem1.Click += new System.EventHandler(this.cloneSaveLoadTestToolStripMenuItem_Click);
            // 
            // profileToolStripMenuItem1
            // 
            this.profileToolStripMenuItem1.Name = "profileToolStripMenuItem1";
            this.profileToolStripMenuItem1.Size = new System.Drawing.Size(111, 22);
            this.profileToolStripMenuItem1.Text = "Profile";
            this.profileToolStripMenuItem1.Click += new System.EventHandler(this.profileToolStripMenuItem1_Click);
            // 
            // spikesToolStripMenuItem
            // 
            this.spikesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.debugSpikeDetectionToolStripMenuItem,
            this.clearAndRunDetectionToolStripMenuItem,
            this.clearDetectedSpikesToolStripMenuItem});
            this.spikesToolStripMenuItem.Name = "spikesToolStripMenuItem";
            this.spikesToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.spikesToolStripMenuItem.Text = "Spikes";
            // 
            // debugSpikeDetectionToolStripMenuItem
            // 
            this.debugSpikeDetectionToolStripMenuItem.Name = "debugSpikeDetectionToolStripMenuItem";
            this.debugSpikeDetectionToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.debugSpikeDetectionToolStripMenuItem.Text = "Debug Spike Detection";
            this.debugSpikeDetectionToolStripMenuItem.Click += new System.EventHandler(this.debugSpikeDetectionToolStripMenuItem_Click);
            // 
            // clearAndRunDetectionToolStripMenuItem
            // 
            this.clearAndRunDetectionToolStripMenuItem.Name = "clearAndRunDetectionToolStripMenuItem";
            this.clearAndRunDetectionToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.clearAndRunDetectionToolStripMenuItem.Text = "Clear and Run Detection";
            this.clearAndRunDetectionToolStripMenuItem.Click += new System.EventHandler(this.clearAndRunDetectionToolStripMenuItem_Click);
            // 
            // clearDetectedSpikesToolStripMenuItem
            // 
            this.clearDetectedSpikesToolStripMenuItem.Name = "clearDetectedSpikesToolStripMenuItem";
            this.clearDetectedSpikesToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.clearDetectedSpikesToolStripMenuItem.Text = "Clear Detected Spikes";
            this.clearDetectedSpikesToolStripMenuItem.Click += new System.EventHandler(this.clearDetectedSpikesToolStripMenuItem_Click);
            // 
            // interferencesToolStripMenuItem
            // 
            this.interferencesToolStripMenuItem.Name = "interferencesToolStripMenuItem";
            this.interferencesToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.interferencesToolStripMenuItem.Text = "Interference Estimates";
            this.interferencesToolStripMenuItem.Click += new System.EventHandler(this.interferencesToolStripMenuItem_Click);
            // 
            // generateAutomaticTimeperiodsToolStripMenuItem
            // 
            this.generateAutomaticTimeperiodsToolStripMenuItem.Name = "generateAutomaticTimeperiodsToolStripMenuItem";
            this.generateAutomaticTimeperiodsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.generateAutomaticTimeperiodsToolStripMenuItem.Text = "Generate Automatic Timeperiods (Old Code)";
            this.generateAutomaticTimeperiodsToolStripMenuItem.Click += new System.EventHandler(this.generateAutomaticTimeperiodsToolStripMenuItem_Click);
            // 
            // switchOperationModesToolStripMenuItem
            // 
            this.switchOperationModesToolStripMenuItem.Name = "switchOperationModesToolStripMenuItem";
            this.switchOperationModesToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.switchOperationModesToolStripMenuItem.Text = "Switch Operation Modes (Auto-Manual)";
            this.switchOperationModesToolStripMenuItem.Click += new System.EventHandler(this.switchOperationModesToolStripMenuItem_Click);
            // 
            // overlapOperationsToolStripMenuItem1
            // 
            this.overlapOperationsToolStripMenuItem1.Name = "overlapOperationsToolStripMenuItem1";
            this.overlapOperationsToolStripMenuItem1.Size = new System.Drawing.Size(310, 22);
            this.overlapOperationsToolStripMenuItem1.Text = "Overlap Operations (Deprecated)";
            this.overlapOperationsToolStripMenuItem1.Click += new System.EventHandler(this.overlapOperationsToolStripMenuItem_Click);
            // 
            // concordiaTestsToolStripMenuItem
            // 
            this.concordiaTestsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vs207235ToolStripMenuItem,
            this.vs206238ToolStripMenuItem,
            this.reverse207206Vs238206ToolStripMenuItem});
            this.concordiaTestsToolStripMenuItem.Name = "concordiaTestsToolStripMenuItem";
            this.concordiaTestsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.concordiaTestsToolStripMenuItem.Text = "Concordia Test Charts...";
            // 
            // vs207235ToolStripMenuItem
            // 
            this.vs207235ToolStripMenuItem.Name = "vs207235ToolStripMenuItem";
            this.vs207235ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.vs207235ToolStripMenuItem.Text = "206/238 vs 207/235";
            this.vs207235ToolStripMenuItem.Click += new System.EventHandler(this.vs207235ToolStripMenuItem_Click);
            // 
            // vs206238ToolStripMenuItem
            // 
            this.vs206238ToolStripMenuItem.Name = "vs206238ToolStripMenuItem";
            this.vs206238ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.vs206238ToolStripMenuItem.Text = "208/232 vs 207/235";
            this.vs206238ToolStripMenuItem.Click += new System.EventHandler(this.vs206238ToolStripMenuItem_Click);
            // 
            // reverse207206Vs238206ToolStripMenuItem
            // 
            this.reverse207206Vs238206ToolStripMenuItem.Name = "reverse207206Vs238206ToolStripMenuItem";
            this.reverse207206Vs238206ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.reverse207206Vs238206ToolStripMenuItem.Text = "\"Reverse\": 207/206 vs 238/206";
            this.reverse207206Vs238206ToolStripMenuItem.Click += new System.EventHandler(this.reverse207206Vs238206ToolStripMenuItem_Click);
            // 
            // uPbUnitTestsToolStripMenuItem
            // 
            this.uPbUnitTestsToolStripMenuItem.Name = "uPbUnitTestsToolStripMenuItem";
            this.uPbUnitTestsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.uPbUnitTestsToolStripMenuItem.Text = "Run UPb Unit Test";
            this.uPbUnitTestsToolStripMenuItem.Click += new System.EventHandler(this.uPbUnitTestsToolStripMenuItem_Click);
            // 
            // performanceToolStripMenuItem
            // 
            this.performanceToolStripMenuItem.Name = "performanceToolStripMenuItem";
            this.performanceToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.performanceToolStripMenuItem.Text = "Performance";
            this.performanceToolStripMenuItem.Click += new System.EventHandler(this.performanceToolStripMenuItem_Click);
            // 
            // fastDataTestingToolStripMenuItem
            // 
            this.fastDataTestingToolStripMenuItem.Name = "fastDataTestingToolStripMenuItem";
            this.fastDataTestingToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.fastDataTestingToolStripMenuItem.Text = "Run DIRHY1 Self-Test";
            this.fastDataTestingToolStripMenuItem.Click += new System.EventHandler(this.fastDataTestingToolStripMenuItem_Click);
            // 
            // runProjectFilesPerformanceTestToolStripMenuItem
            // 
            this.runProjectFilesPerformanceTestToolStripMenuItem.Name = "runProjectFilesPerformanceTestToolStripMenuItem";
            this.runProjectFilesPerformanceTestToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.runProjectFilesPerformanceTestToolStripMenuItem.Text = "Run Project Files Performance Test";
            this.runProjectFilesPerformanceTestToolStripMenuItem.Click += new System.EventHandler(this.runProjectFilesPerformanceTestToolStripMenuItem_Click);
            // 
            // dumpDataToFlatFilesToolStripMenuItem
            // 
            this.dumpDataToFlatFilesToolStripMenuItem.Name = "dumpDataToFlatFilesToolStripMenuItem";
            this.dumpDataToFlatFilesToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.dumpDataToFlatFilesToolStripMenuItem.Text = "Dump Project Data to Flat Files";
            this.dumpDataToFlatFilesToolStripMenuItem.Click += new System.EventHandler(this.dumpDataToFlatFilesToolStripMenuItem_Click);
            // 
            // randomStatsToolStripMenuItem
            // 
            this.randomStatsToolStripMenuItem.Name = "randomStatsToolStripMenuItem";
            this.randomStatsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.randomStatsToolStripMenuItem.Text = "Random Stats";
            this.randomStatsToolStripMenuItem.Click += new System.EventHandler(this.randomStatsToolStripMenuItem_Click);
            // 
            // splitUnknownsIntoSweepsToolStripMenuItem
            // 
            this.splitUnknownsIntoSweepsToolStripMenuItem.Name = "splitUnknownsIntoSweepsToolStripMenuItem";
            this.splitUnknownsIntoSweepsToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.splitUnknownsIntoSweepsToolStripMenuItem.Text = "Split Unknowns into Sweeps";
            this.splitUnknownsIntoSweepsToolStripMenuItem.Click += new System.EventHandler(this.splitUnknownsIntoSweepsToolStripMenuItem_Click);
            // 
            // dumpCSVRelativeToLaserTimesToolStripMenuItem
            // 
            this.dumpCSVRelativeToLaserTimesToolStripMenuItem.Name = "dumpCSVRelativeToLaserTimesToolStripMenuItem";
            this.dumpCSVRelativeToLaserTimesToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.dumpCSVRelativeToLaserTimesToolStripMenuItem.Text = "Dump CSV Relative To Laser Times...";
            this.dumpCSVRelativeToLaserTimesToolStripMenuItem.Click += new System.EventHandler(this.dumpCSVRelativeToLaserTimesToolStripMenuItem_Click);
            // 
            // memoryUseageTestToolStripMenuItem
            // 
            this.memoryUseageTestToolStripMenuItem.Name = "memoryUseageTestToolStripMenuItem";
            this.memoryUseageTestToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.memoryUseageTestToolStripMenuItem.Text = "Memory Useage Test";
            this.memoryUseageTestToolStripMenuItem.Click += new System.EventHandler(this.memoryUseageTestToolStripMenuItem_Click);
            // 
            // callGCCollectToolStripMenuItem
            // 
            this.callGCCollectToolStripMenuItem.Name = "callGCCollectToolStripMenuItem";
            this.callGCCollectToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.callGCCollectToolStripMenuItem.Text = "Call GC.Collect()";
            this.callGCCollectToolStripMenuItem.Click += new System.EventHandler(this.callGCCollectToolStripMenuItem_Click);
            // 
            // openBlankFormToolStripMenuItem
            // 
            this.openBlankFormToolStripMenuItem.Name = "openBlankFormToolStripMenuItem";
            this.openBlankFormToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.openBlankFormToolStripMenuItem.Text = "Open Blank Form";
            this.openBlankFormToolStripMenuItem.Click += new System.EventHandler(this.openBlankFormToolStripMenuItem_Click);
            // 
            // cachingToolStripMenuItem
            // 
            this.cachingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runCachingCloneTestToolStripMenuItem,
            this.clearAllCachedValuesToolStripMenuItem,
            this.testToolStripMenuItem});
            this.cachingToolStripMenuItem.Name = "cachingToolStripMenuItem";
            this.cachingToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.cachingToolStripMenuItem.Text = "Caching";
            // 
            // runCachingCloneTestToolStripMenuItem
            // 
            this.runCachingCloneTestToolStripMenuItem.Name = "runCachingCloneTestToolStripMenuItem";
            this.runCachingCloneTestToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.runCachingCloneTestToolStripMenuItem.Text = "Run Caching/Clone Test";
            this.runCachingCloneTestToolStripMenuItem.Click += new System.EventHandler(this.runCachingCloneTestToolStripMenuItem_Click);
            // 
            // clearAllCachedValuesToolStripMenuItem
            // 
            this.clearAllCachedValuesToolStripMenuItem.Name = "clearAllCachedValuesToolStripMenuItem";
            this.clearAllCachedValuesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.clearAllCachedValuesToolStripMenuItem.Text = "Clear All Cached Values";
            this.clearAllCachedValuesToolStripMenuItem.Click += new System.EventHandler(this.clearAllCachedValuesToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.testToolStripMenuItem.Text = "Generate All Cached Values";
            // 
            // projectLoadCalcDumpToolStripMenuItem
            // 
            this.projectLoadCalcDumpToolStripMenuItem.Name = "projectLoadCalcDumpToolStripMenuItem";
            this.projectLoadCalcDumpToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.projectLoadCalcDumpToolStripMenuItem.Text = "Projects: Load->Calc->Dump (Unit Testing)";
            this.projectLoadCalcDumpToolStripMenuItem.Click += new System.EventHandler(this.projectLoadCalcDumpToolStripMenuItem_Click);
            // 
            // gUIToolStripMenuItem
            // 
            this.gUIToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showProgressToolStripMenuItem,
            this.hideProgressToolStripMenuItem});
            this.gUIToolStripMenuItem.Name = "gUIToolStripMenuItem";
            this.gUIToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.gUIToolStripMenuItem.Text = "GUI";
            // 
            // showProgressToolStripMenuItem
            // 
            this.showProgressToolStripMenuItem.Name = "showProgressToolStripMenuItem";
            this.showProgressToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.showProgressToolStripMenuItem.Text = "Show Progress";
            this.showProgressToolStripMenuItem.Click += new System.EventHandler(this.showProgressToolStripMenuItem_Click);
            // 
            // hideProgressToolStripMenuItem
            // 
            this.hideProgressToolStripMenuItem.Name = "hideProgressToolStripMenuItem";
            this.hideProgressToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.hideProgressToolStripMenuItem.Text = "Hide Progress";
            this.hideProgressToolStripMenuItem.Click += new System.EventHandler(this.hideProgressToolStripMenuItem_Click);
            // 
            // tuneAASToolStripMenuItem1
            // 
            this.tuneAASToolStripMenuItem1.Name = "tuneAASToolStripMenuItem1";
            this.tuneAASToolStripMenuItem1.Size = new System.Drawing.Size(310, 22);
            this.tuneAASToolStripMenuItem1.Text = "Tune Auto Analysis Selection";
            this.tuneAASToolStripMenuItem1.Click += new System.EventHandler(this.tuneAASToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem1
            // 
            this.testToolStripMenuItem1.Name = "testToolStripMenuItem1";
            this.testToolStripMenuItem1.Size = new System.Drawing.Size(310, 22);
            this.testToolStripMenuItem1.Text = "Test";
            this.testToolStripMenuItem1.Click += new System.EventHandler(this.testToolStripMenuItem1_Click);
            // 
            // modifyDataToolStripMenuItem
            // 
            this.modifyDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSpikesToolStripMenuItem,
            this.addNoiseToolStripMenuItem});
            this.modifyDataToolStripMenuItem.Name = "modifyDataToolStripMenuItem";
            this.modifyDataToolStripMenuItem.Size = new System.Drawing.Size(310, 22);
            this.modifyDataToolStripMenuItem.Text = "Modify Data";
            // 
            // addSpikesToolStripMenuItem
            // 
            this.addSpikesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lightToolStripMenuItem1,
            this.hEavyToolStripMenuItem});
            this.addSpikesToolStripMenuItem.Name = "addSpikesToolStripMenuItem";
            this.addSpikesToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.addSpikesToolStripMenuItem.Text = "Add Spikes";
            // 
            // lightToolStripMenuItem1
            // 
            this.lightToolStripMenuItem1.Name = "lightToolStripMenuItem1";
            this.lightToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
            this.lightToolStripMenuItem1.Text = "Light";
            this.lightToolStripMenuItem1.Click += new System.EventHandler(this.lightToolStripMenuItem1_Click);
            // 
            // hEavyToolStripMenuItem
            // 
            this.hEavyToolStripMenuItem.Name = "hEavyToolStripMenuItem";
            this.hEavyToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.hEavyToolStripMenuItem.Text = "Heavy";
            this.hEavyToolStripMenuItem.Click += new System.EventHandler(this.hEavyToolStripMenuItem_Click);
            // 
            // addNoiseToolStripMenuItem
            // 
            this.addNoiseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
            this.addNoiseToolStripMenuItem.Name = "addNoiseToolStripMenuItem";
            this.addNoiseToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.addNoiseToolStripMenuItem.Text = "Add Noise";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(96, 22);
            this.toolStripMenuItem3.Text = "5%";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(96, 22);
            this.toolStripMenuItem4.Text = "10%";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(96, 22);
            this.toolStripMenuItem5.Text = "25%";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lADRManualToolStripMenuItem,
            this.lADRGettingStartedGuideToolStripMenuItem,
            this.toolStripSeparator3,
            this.aboutToolStripMenuItem,
            this.registrationToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // lADRManualToolStripMenuItem
            // 
            this.lADRManualToolStripMenuItem.Image = global::LADR.LADRicons_v1.Help_32;
            this.lADRManualToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lADRManualToolStripMenuItem.Name = "lADRManualToolStripMenuItem";
            this.lADRManualToolStripMenuItem.Size = new System.Drawing.Size(235, 38);
            this.lADRManualToolStripMenuItem.Text = "LADR Manual";
            this.lADRManualToolStripMenuItem.Click += new System.EventHandler(this.lADRManualToolStripMenuItem_Click);
            // 
            // lADRGettingStartedGuideToolStripMenuItem
            // 
            this.lADRGettingStartedGuideToolStripMenuItem.Image = global::LADR.LADRicons_v1.Help_32;
            this.lADRGettingStartedGuideToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.lADRGettingStartedGuideToolStripMenuItem.Name = "lADRGettingStartedGuideToolStripMenuItem";
            this.lADRGettingStartedGuideToolStripMenuItem.Size = new System.Drawing.Size(235, 38);
            this.lADRGettingStartedGuideToolStripMenuItem.Text = "LADR Getting Started Guide";
            this.lADRGettingStartedGuideToolStripMenuItem.Click += new System.EventHandler(this.lADRGettingStartedGuideToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(232, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(235, 38);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // registrationToolStripMenuItem
            // 
            this.registrationToolStripMenuItem.Name = "registrationToolStripMenuItem";
            this.registrationToolStripMenuItem.Size = new System.Drawing.Size(235, 38);
            this.registrationToolStripMenuItem.Text = "Registration";
            this.registrationToolStripMenuItem.Click += new System.EventHandler(this.registrationToolStripMenuItem_Click);
            // 
            // timerRoutineLicenceCheck
            // 
            this.timerRoutineLicenceCheck.Enabled = true;
            this.timerRoutineLicenceCheck.Interval = 120000;
            this.timerRoutineLicenceCheck.Tick += new System.EventHandler(this.timerRoutineLicenceCheck_Tick);
            // 
            // saveFileDialog_CSVFiles
            // 
            this.saveFileDialog_CSVFiles.DefaultExt = "csv";
            this.saveFileDialog_CSVFiles.Filter = "CSV Files|*.csv";
            this.saveFileDialog_CSVFiles.RestoreDirectory = true;
            this.saveFileDialog_CSVFiles.Title = "Save CSV File (*.csv)";
            // 
            // bgwCheckLicence
            // 
            this.bgwCheckLicence.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCheckLicence_DoWork);
            this.bgwCheckLicence.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCheckLicence_RunWorkerCompleted);
            // 
            // gbLogbook
            // 
            this.gbLogbook.Controls.Add(this.btnLogBook);
            this.gbLogbook.Enabled = false;
            this.gbLogbook.HeaderText = "2. Log Book";
            this.gbLogbook.Location = new System.Drawing.Point(178, 44);
            this.gbLogbook.Name = "gbLogbook";
            this.gbLogbook.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbLogbook.ShadeColourHex = "#F0F0F0";
            this.gbLogbook.Size = new System.Drawing.Size(160, 162);
            this.gbLogbook.TabIndex = 2;
            this.gbLogbook.X = 178;
            this.gbLogbook.Y = 44;
            // 
            // btnLogBook
            // 
            this.btnLogBook.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnLogBook.Location = new System.Drawing.Point(24, 34);
            this.btnLogBook.Name = "btnLogBook";
            this.btnLogBook.Size = new System.Drawing.Size(112, 107);
            this.btnLogBook.TabIndex = 0;
            this.btnLogBook.Text = "Log Book";
            this.btnLogBook.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnLogBook.UseVisualStyleBackColor = true;
            this.btnLogBook.Click += new System.EventHandler(this.btnLogBook_Click);
            // 
            // gbQS
            // 
            this.gbQS.Controls.Add(this.btnQuantSetups);
            this.gbQS.Enabled = false;
            this.gbQS.HeaderText = "3. Quantification Setups";
            this.gbQS.Location = new System.Drawing.Point(344, 44);
            this.gbQS.Name = "gbQS";
            this.gbQS.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbQS.ShadeColourHex = "#F0F0F0";
            this.gbQS.Size = new System.Drawing.Size(160, 162);
            this.gbQS.TabIndex = 3;
            this.gbQS.X = 344;
            this.gbQS.Y = 44;
            // 
            // btnQuantSetups
            // 
            this.btnQuantSetups.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnQuantSetups.Location = new System.Drawing.Point(24, 34);
            this.btnQuantSetups.Name = "btnQuantSetups";
            this.btnQuantSetups.Size = new System.Drawing.Size(112, 107);
            this.btnQuantSetups.TabIndex = 0;
            this.btnQuantSetups.Text = "Quant Setups";
            this.btnQuantSetups.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnQuantSetups.UseVisualStyleBackColor = true;
            this.btnQuantSetups.Click += new System.EventHandler(this.btnQuantSetups_Click);
            // 
            // gbTimePeriods
            // 
            this.gbTimePeriods.Controls.Add(this.btnTimePeriods);
            this.gbTimePeriods.Enabled = false;
            this.gbTimePeriods.HeaderText = "4. Time Periods";
            this.gbTimePeriods.Location = new System.Drawing.Point(510, 44);
            this.gbTimePeriods.Name = "gbTimePeriods";
            this.gbTimePeriods.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbTimePeriods.ShadeColourHex = "#F0F0F0";
            this.gbTimePeriods.Size = new System.Drawing.Size(160, 162);
            this.gbTimePeriods.TabIndex = 4;
            this.gbTimePeriods.X = 510;
            this.gbTimePeriods.Y = 44;
            // 
            // btnTimePeriods
            // 
            this.btnTimePeriods.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnTimePeriods.Location = new System.Drawing.Point(24, 34);
            this.btnTimePeriods.Name = "btnTimePeriods";
            this.btnTimePeriods.Size = new System.Drawing.Size(112, 106);
            this.btnTimePeriods.TabIndex = 0;
            this.btnTimePeriods.Text = "Time Periods";
            this.btnTimePeriods.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnTimePeriods.UseVisualStyleBackColor = true;
            this.btnTimePeriods.Click += new System.EventHandler(this.btnTimePeriods_Click);
            // 
            // gbAnalysisLog
            // 
            this.gbAnalysisLog.Controls.Add(this.btnAnalysisLog);
            this.gbAnalysisLog.Enabled = false;
            this.gbAnalysisLog.HeaderText = "5. Analysis Log";
            this.gbAnalysisLog.Location = new System.Drawing.Point(676, 44);
            this.gbAnalysisLog.Name = "gbAnalysisLog";
            this.gbAnalysisLog.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbAnalysisLog.ShadeColourHex = "#F0F0F0";
            this.gbAnalysisLog.Size = new System.Drawing.Size(160, 162);
            this.gbAnalysisLog.TabIndex = 5;
            this.gbAnalysisLog.X = 676;
            this.gbAnalysisLog.Y = 44;
            // 
            // btnAnalysisLog
            // 
            this.btnAnalysisLog.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAnalysisLog.Location = new System.Drawing.Point(24, 34);
            this.btnAnalysisLog.Name = "btnAnalysisLog";
            this.btnAnalysisLog.Size = new System.Drawing.Size(112, 107);
            this.btnAnalysisLog.TabIndex = 0;
            this.btnAnalysisLog.Text = "Analysis Log";
            this.btnAnalysisLog.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAnalysisLog.UseVisualStyleBackColor = true;
            this.btnAnalysisLog.Click += new System.EventHandler(this.btnAnalysisLog_Click);
            // 
            // gbInterferences
            // 
            this.gbInterferences.Controls.Add(this.btnInterferences);
            this.gbInterferences.Enabled = false;
            this.gbInterferences.HeaderText = "6. Interferences";
            this.gbInterferences.Location = new System.Drawing.Point(842, 44);
            this.gbInterferences.Name = "gbInterferences";
            this.gbInterferences.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbInterferences.ShadeColourHex = "#F0F0F0";
            this.gbInterferences.Size = new System.Drawing.Size(160, 162);
            this.gbInterferences.TabIndex = 6;
            this.gbInterferences.X = 842;
            this.gbInterferences.Y = 44;
            // 
            // btnInterferences
            // 
            this.btnInterferences.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnInterferences.Location = new System.Drawing.Point(24, 34);
            this.btnInterferences.Name = "btnInterferences";
            this.btnInterferences.Size = new System.Drawing.Size(112, 107);
            this.btnInterferences.TabIndex = 0;
            this.btnInterferences.Text = "Interferences";
            this.btnInterferences.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnInterferences.UseVisualStyleBackColor = true;
            this.btnInterferences.Click += new System.EventHandler(this.btnInterferences_Click);
            // 
            // gbBackgrounds
            // 
            this.gbBackgrounds.Controls.Add(this.btnBackgrounds);
            this.gbBackgrounds.Enabled = false;
            this.gbBackgrounds.HeaderText = "7. Gas Blanks";
            this.gbBackgrounds.Location = new System.Drawing.Point(344, 212);
            this.gbBackgrounds.Name = "gbBackgrounds";
            this.gbBackgrounds.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbBackgrounds.ShadeColourHex = "#F0F0F0";
            this.gbBackgrounds.Size = new System.Drawing.Size(160, 162);
            this.gbBackgrounds.TabIndex = 7;
            this.gbBackgrounds.X = 344;
            this.gbBackgrounds.Y = 212;
            // 
            // btnBackgrounds
            // 
            this.btnBackgrounds.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnBackgrounds.Location = new System.Drawing.Point(24, 34);
            this.btnBackgrounds.Name = "btnBackgrounds";
            this.btnBackgrounds.Size = new System.Drawing.Size(112, 107);
            this.btnBackgrounds.TabIndex = 0;
            this.btnBackgrounds.Text = "Gas Blanks";
            this.btnBackgrounds.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnBackgrounds.UseVisualStyleBackColor = true;
            this.btnBackgrounds.Click += new System.EventHandler(this.btnBackgrounds_Click);
            // 
            // gbImages
            // 
            this.gbImages.Controls.Add(this.btnImages);
            this.gbImages.Enabled = false;
            this.gbImages.HeaderText = "8. Images";
            this.gbImages.Location = new System.Drawing.Point(510, 212);
            this.gbImages.Name = "gbImages";
            this.gbImages.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbImages.ShadeColourHex = "#F0F0F0";
            this.gbImages.Size = new System.Drawing.Size(160, 162);
            this.gbImages.TabIndex = 8;
            this.gbImages.X = 510;
            this.gbImages.Y = 212;
            // 
            // btnImages
            // 
            this.btnImages.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnImages.Location = new System.Drawing.Point(24, 34);
            this.btnImages.Name = "btnImages";
            this.btnImages.Size = new System.Drawing.Size(112, 107);
            this.btnImages.TabIndex = 0;
            this.btnImages.Text = "Images";
            this.btnImages.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnImages.UseVisualStyleBackColor = true;
            this.btnImages.Click += new System.EventHandler(this.btnImagingSetup_Click);
            // 
            // gbCalibrations
            // 
            this.gbCalibrations.Controls.Add(this.btnCalibrations);
            this.gbCalibrations.Enabled = false;
            this.gbCalibrations.HeaderText = "9. Calibrations";
            this.gbCalibrations.Location = new System.Drawing.Point(676, 212);
            this.gbCalibrations.Name = "gbCalibrations";
            this.gbCalibrations.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbCalibrations.ShadeColourHex = "#F0F0F0";
            this.gbCalibrations.Size = new System.Drawing.Size(160, 162);
            this.gbCalibrations.TabIndex = 9;
            this.gbCalibrations.X = 676;
            this.gbCalibrations.Y = 212;
            // 
            // btnCalibrations
            // 
            this.btnCalibrations.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCalibrations.Location = new System.Drawing.Point(24, 34);
            this.btnCalibrations.Name = "btnCalibrations";
            this.btnCalibrations.Size = new System.Drawing.Size(112, 107);
            this.btnCalibrations.TabIndex = 0;
            this.btnCalibrations.Text = "Calibrations";
            this.btnCalibrations.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCalibrations.UseVisualStyleBackColor = true;
            this.btnCalibrations.Click += new System.EventHandler(this.btnCalibrations_Click);
            // 
            // gbAnalysisLogReview
            // 
            this.gbAnalysisLogReview.Controls.Add(this.btnAnalysisLogReview);
            this.gbAnalysisLogReview.Enabled = false;
            this.gbAnalysisLogReview.HeaderText = "10. Analysis Log Review";
            this.gbAnalysisLogReview.Location = new System.Drawing.Point(842, 212);
            this.gbAnalysisLogReview.Name = "gbAnalysisLogReview";
            this.gbAnalysisLogReview.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbAnalysisLogReview.ShadeColourHex = "#F0F0F0";
            this.gbAnalysisLogReview.Size = new System.Drawing.Size(160, 162);
            this.gbAnalysisLogReview.TabIndex = 10;
            this.gbAnalysisLogReview.X = 842;
            this.gbAnalysisLogReview.Y = 212;
            // 
            // btnAnalysisLogReview
            // 
            this.btnAnalysisLogReview.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnAnalysisLogReview.Location = new System.Drawing.Point(24, 34);
            this.btnAnalysisLogReview.Name = "btnAnalysisLogReview";
            this.btnAnalysisLogReview.Size = new System.Drawing.Size(112, 107);
            this.btnAnalysisLogReview.TabIndex = 0;
            this.btnAnalysisLogReview.Text = "Analysis Log\r\nReview";
            this.btnAnalysisLogReview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAnalysisLogReview.UseVisualStyleBackColor = true;
            this.btnAnalysisLogReview.Click += new System.EventHandler(this.btnAnalysisLogReview_Click);
            // 
            // gbFileLoading
            // 
            this.gbFileLoading.Controls.Add(this.btnViewDataChart);
            this.gbFileLoading.Controls.Add(this.btnLoadData);
            this.gbFileLoading.Controls.Add(this.btnViewDataTable);
            this.gbFileLoading.Enabled = false;
            this.gbFileLoading.HeaderText = "1. Load Files";
            this.gbFileLoading.Location = new System.Drawing.Point(12, 44);
            this.gbFileLoading.Name = "gbFileLoading";
            this.gbFileLoading.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbFileLoading.ShadeColourHex = "#B3CAE2";
            this.gbFileLoading.Size = new System.Drawing.Size(160, 330);
            this.gbFileLoading.TabIndex = 1;
            this.gbFileLoading.X = 12;
            this.gbFileLoading.Y = 44;
            // 
            // btnViewDataChart
            // 
            this.btnViewDataChart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnViewDataChart.Location = new System.Drawing.Point(24, 259);
            this.btnViewDataChart.Name = "btnViewDataChart";
            this.btnViewDataChart.Size = new System.Drawing.Size(112, 50);
            this.btnViewDataChart.TabIndex = 2;
            this.btnViewDataChart.Text = "Data\r\nChart";
            this.btnViewDataChart.UseVisualStyleBackColor = true;
            this.btnViewDataChart.Click += new System.EventHandler(this.btnDataViewChart_Click);
            // 
            // btnLoadData
            // 
            this.btnLoadData.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnLoadData.Location = new System.Drawing.Point(24, 34);
            this.btnLoadData.Name = "btnLoadData";
            this.btnLoadData.Size = new System.Drawing.Size(112, 106);
            this.btnLoadData.TabIndex = 0;
            this.btnLoadData.Text = "Data Files";
            this.btnLoadData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnLoadData.UseVisualStyleBackColor = true;
            this.btnLoadData.Click += new System.EventHandler(this.btnLoadData_Click);
            // 
            // btnViewDataTable
            // 
            this.btnViewDataTable.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnViewDataTable.Location = new System.Drawing.Point(24, 202);
            this.btnViewDataTable.Name = "btnViewDataTable";
            this.btnViewDataTable.Size = new System.Drawing.Size(112, 50);
            this.btnViewDataTable.TabIndex = 1;
            this.btnViewDataTable.Text = "Data\r\nTable";
            this.btnViewDataTable.UseVisualStyleBackColor = true;
            this.btnViewDataTable.Click += new System.EventHandler(this.btnDataViewTable_Click);
            // 
            // gbResults
            // 
            this.gbResults.Controls.Add(this.btnCompute);
            this.gbResults.Controls.Add(this.btnImagesReview);
            this.gbResults.Controls.Add(this.btnResults);
            this.gbResults.Enabled = false;
            this.gbResults.HeaderText = "12. Results";
            this.gbResults.Location = new System.Drawing.Point(1008, 44);
            this.gbResults.Name = "gbResults";
            this.gbResults.Padding = new System.Windows.Forms.Padding(10, 20, 10, 5);
            this.gbResults.ShadeColourHex = "#EDDFC9";
            this.gbResults.Size = new System.Drawing.Size(160, 330);
            this.gbResults.TabIndex = 12;
            this.gbResults.X = 1008;
            this.gbResults.Y = 44;
            // 
            // btnCompute
            // 
            this.btnCompute.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCompute.Location = new System.Drawing.Point(24, 34);
            this.btnCompute.Name = "btnCompute";
            this.btnCompute.Size = new System.Drawing.Size(112, 107);
            this.btnCompute.TabIndex = 0;
            this.btnCompute.Text = "Compute";
            this.btnCompute.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnCompute.UseVisualStyleBackColor = true;
            this.btnCompute.Click += new System.EventHandler(this.StartComputation);
            // 
            // btnImagesReview
            // 
            this.btnImagesReview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImagesReview.Location = new System.Drawing.Point(24, 259);
            this.btnImagesReview.Name = "btnImagesReview";
            this.btnImagesReview.Size = new System.Drawing.Size(112, 50);
            this.btnImagesReview.TabIndex = 1;
            this.btnImagesReview.Text = "Images\r\nReview";
            this.btnImagesReview.UseVisualStyleBackColor = true;
            this.btnImagesReview.Click += new System.EventHandler(this.btnImagesReview_Click);
            // 
            // btnResults
            // 
            this.btnResults.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnResults.Location = new System.Drawing.Point(24, 202);
            this.btnResults.Name = "btnResults";
            this.btnResults.Size = new System.Drawing.Size(112, 50);
            this.btnResults.TabIndex = 0;
            this.btnResults.Text = "Results";
            this.btnResults.UseVisualStyleBackColor = true;
            this.btnResults.Click += new System.EventHandler(this.btnResults_Click);
            // 
            // actionLogPanel1
            // 
            this.actionLogPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.actionLogPanel1.Location = new System.Drawing.Point(0, 393);
            this.actionLogPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.actionLogPanel1.Name = "actionLogPanel1";
            this.actionLogPanel1.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.actionLogPanel1.Size = new System.Drawing.Size(1184, 269);
            this.actionLogPanel1.TabIndex = 13;
            // 
            // LADRMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 662);
            this.Controls.Add(this.gbLogbook);
            this.Controls.Add(this.gbQS);
            this.Controls.Add(this.gbTimePeriods);
            this.Controls.Add(this.gbAnalysisLog);
            this.Controls.Add(this.gbInterferences);
            this.Controls.Add(this.gbBackgrounds);
            this.Controls.Add(this.gbImages);
            this.Controls.Add(this.gbCalibrations);
            this.Controls.Add(this.gbAnalysisLogReview);
            this.Controls.Add(this.gbFileLoading);
            this.Controls.Add(this.gbResults);
            this.Controls.Add(this.actionLogPanel1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(680, 240);
            this.Name = "LADRMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LADR";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.SizeChanged += new System.EventHandler(this.LADRMainForm_SizeChanged);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gbLogbook.ResumeLayout(false);
            this.gbQS.ResumeLayout(false);
            this.gbTimePeriods.ResumeLayout(false);
            this.gbAnalysisLog.ResumeLayout(false);
            this.gbInterferences.ResumeLayout(false);
            this.gbBackgrounds.ResumeLayout(false);
            this.gbImages.ResumeLayout(false);
            this.gbCalibrations.ResumeLayout(false);
            this.gbAnalysisLogReview.ResumeLayout(false);
            this.gbFileLoading.ResumeLayout(false);
            this.gbResults.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
