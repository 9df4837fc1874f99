namespace LorsaNor.AnalysisLog
{
    partial class AnalysisLogPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.folvAnalysisLog = new BrightIdeasSoftware.FastObjectListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.automaticTimePeriodsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToAllSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fillDownToSelectedRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.everythingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.iSCompositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quantificationSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relativeIntegrationPeriodToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.integrationDurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showOnChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifySelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repeatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.truncateExtendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.importFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.DeleteAllEntries = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteSelectedEntries = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMultiIntegration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbSpikeControl_Selection = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbSpikes_Undo_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSpikes_RemoveLvl1_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl2_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl3_Selection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsddbSpikeControl = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbSpikes_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSpikes_RemoveLvl1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl3 = new System.Windows.Forms.ToolStripMenuItem();
            this.dataChart1 = new DataChart();
            this.analysisLogNavigator1 = new AnalysisLogNavigator();
            this.openImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.folvAnalysisLog)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.folvAnalysisLog);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataChart1);
            this.splitContainer1.Panel2.Controls.Add(this.analysisLogNavigator1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(1295, 784);
            this.splitContainer1.SplitterDistance = 500;
            this.splitContainer1.TabIndex = 0;
            // 
            // folvAnalysisLog
            // 
            this.folvAnalysisLog.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.folvAnalysisLog.CellEditUseWholeCell = false;
            this.folvAnalysisLog.ContextMenuStrip = this.contextMenuStrip1;
            this.folvAnalysisLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folvAnalysisLog.FullRowSelect = true;
            this.folvAnalysisLog.GridLines = true;
            this.folvAnalysisLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.folvAnalysisLog.HideSelection = false;
            this.folvAnalysisLog.Location = new System.Drawing.Point(0, 39);
            this.folvAnalysisLog.Name = "folvAnalysisLog";
            this.folvAnalysisLog.ShowGroups = false;
            this.folvAnalysisLog.ShowImagesOnSubItems = true;
            this.folvAnalysisLog.ShowItemToolTips = true;
            this.folvAnalysisLog.ShowSortIndicators = false;
            this.folvAnalysisLog.Size = new System.Drawing.Size(500, 745);
            this.folvAnalysisLog.SortGroupItemsByPrimaryColumn = false;
            this.folvAnalysisLog.TabIndex = 6;
            this.folvAnalysisLog.UseAlternatingBackColors = true;
            this.folvAnalysisLog.UseCompatibleStateImageBehavior = false;
            this.folvAnalysisLog.UseTranslucentSelection = true;
            this.folvAnalysisLog.View = System.Windows.Forms.View.Details;
            this.folvAnalysisLog.VirtualMode = true;
            this.folvAnalysisLog.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.olvAnalysisLog_CellEditFinished);
            this.folvAnalysisLog.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.olvAnalysisLog_CellEditFinishing);
            this.folvAnalysisLog.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.olvAnalysisLog_CellEditStarting);
            this.folvAnalysisLog.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.folvAnalysisLog_FormatRow);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.automaticTimePeriodsToolStripMenuItem,
            this.toolStripSeparator8,
            this.copyToAllSamplesToolStripMenuItem,
            this.fillDownToSelectedRowsToolStripMenuItem,
            this.toolStripSeparator2,
            this.showOnChartToolStripMenuItem,
            this.modifySelectionToolStripMenuItem,
            this.toolStripSeparator3,
            this.importFromFileToolStripMenuItem,
            this.exportToFileToolStripMenuItem,
            this.toolStripSeparator11});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(317, 294);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // automaticTimePeriodsToolStripMenuItem
            // 
            this.automaticTimePeriodsToolStripMenuItem.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.automaticTimePeriodsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.automaticTimePeriodsToolStripMenuItem.Name = "automaticTimePeriodsToolStripMenuItem";
            this.automaticTimePeriodsToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.automaticTimePeriodsToolStripMenuItem.Text = "Automatic Time Periods";
            this.automaticTimePeriodsToolStripMenuItem.Click += new System.EventHandler(this.automaticTimePeriodsToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(313, 6);
            // 
            // copyToAllSamplesToolStripMenuItem
            // 
            this.copyToAllSamplesToolStripMenuItem.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.copyToAllSamplesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToAllSamplesToolStripMenuItem.Name = "copyToAllSamplesToolStripMenuItem";
            this.copyToAllSamplesToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.copyToAllSamplesToolStripMenuItem.Text = "Copy Time Period to All Samples In Project";
            this.copyToAllSamplesToolStripMenuItem.Click += new System.EventHandler(this.copyToAllSamplesToolStripMenuItem_Click);
            // 
            // fillDownToSelectedRowsToolStripMenuItem
            // 
            this.fillDownToSelectedRowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.everythingToolStripMenuItem,
            this.toolStripSeparator1,
            this.iSCompositionToolStripMenuItem,
            this.quantificationSetupToolStripMenuItem,
            this.analysisNameToolStripMenuItem,
            this.relativeIntegrationPeriodToolStripMenuItem,
            this.integrationDurationToolStripMenuItem,
            this.commentToolStripMenuItem});
            this.fillDownToSelectedRowsToolStripMenuItem.Name = "fillDownToSelectedRowsToolStripMenuItem";
            this.fillDownToSelectedRowsToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.fillDownToSelectedRowsToolStripMenuItem.Text = "Fill Down To Selected Rows...";
            // 
            // everythingToolStripMenuItem
            // 
            this.everythingToolStripMenuItem.Name = "everythingToolStripMenuItem";
            this.everythingToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.everythingToolStripMenuItem.Text = "Everything";
            this.everythingToolStripMenuItem.Click += new System.EventHandler(this.everythingToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // iSCompositionToolStripMenuItem
            // 
            this.iSCompositionToolStripMenuItem.Name = "iSCompositionToolStripMenuItem";
            this.iSCompositionToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.iSCompositionToolStripMenuItem.Text = "I.S. Composition";
            this.iSCompositionToolStripMenuItem.Click += new System.EventHandler(this.iSCompositionToolStripMenuItem_Click);
            // 
            // quantificationSetupToolStripMenuItem
            // 
            this.quantificationSetupToolStripMenuItem.Name = "quantificationSetupToolStripMenuItem";
            this.quantificationSetupToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.quantificationSetupToolStripMenuItem.Text = "Quantification Setup";
            this.quantificationSetupToolStripMenuItem.Click += new System.EventHandler(this.quantificationSetupToolStripMenuItem_Click);
            // 
            // analysisNameToolStripMenuItem
            // 
            this.analysisNameToolStripMenuItem.Name = "analysisNameToolStripMenuItem";
            this.analysisNameToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.analysisNameToolStripMenuItem.Text = "Analysis Name";
            this.analysisNameToolStripMenuItem.Click += new System.EventHandler(this.analysisNameToolStripMenuItem_Click);
            // 
            // relativeIntegrationPeriodToolStripMenuItem
            // 
            this.relativeIntegrationPeriodToolStripMenuItem.Name = "relativeIntegrationPeriodToolStripMenuItem";
            this.relativeIntegrationPeriodToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.relativeIntegrationPeriodToolStripMenuItem.Text = "Integration Period(s)";
            this.relativeIntegrationPeriodToolStripMenuItem.Click += new System.EventHandler(this.relativeIntegrationPeriodToolStripMenuItem_Click);
            // 
            // integrationDurationToolStripMenuItem
            // 
            this.integrationDurationToolStripMenuItem.Name = "integrationDurationToolStripMenuItem";
            this.integrationDurationToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.integrationDurationToolStripMenuItem.Text = "Integration Duration";
            this.integrationDurationToolStripMenuItem.Click += new System.EventHandler(this.integrationDurationToolStripMenuItem_Click);
            // 
            // commentToolStripMenuItem
            // 
            this.commentToolStripMenuItem.Name = "commentToolStripMenuItem";
            this.commentToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.commentToolStripMenuItem.Text = "Comment";
            this.commentToolStripMenuItem.Click += new System.EventHandler(this.CommentToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(313, 6);
            // 
            // showOnChartToolStripMenuItem
            // 
            this.showOnChartToolStripMenuItem.Image = LorsaNor_Icons_v1.ZoomOptimal_32;
            this.showOnChartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.showOnChartToolStripMenuItem.Name = "showOnChartToolStripMenuItem";
            this.showOnChartToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.showOnChartToolStripMenuItem.Text = "Show on Chart";
            // 
            // modifySelectionToolStripMenuItem
            // 
            this.modifySelectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.timeShiftToolStripMenuItem,
            this.repeatToolStripMenuItem,
            this.truncateExtendToolStripMenuItem});
            this.modifySelectionToolStripMenuItem.Name = "modifySelectionToolStripMenuItem";
            this.modifySelectionToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(313, 6);
            // 
            // importFromFileToolStripMenuItem
            // 
            this.importFromFileToolStripMenuItem.Name = "importFromFileToolStripMenuItem";
            this.importFromFileToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.importFromFileToolStripMenuItem.Text = "Import From File...";
            this.importFromFileToolStripMenuItem.Click += new System.EventHandler(this.importFromFileToolStripMenuItem_Click);
            // 
            // exportToFileToolStripMenuItem
            // 
            this.exportToFileToolStripMenuItem.Name = "exportToFileToolStripMenuItem";
            this.exportToFileToolStripMenuItem.Size = new System.Drawing.Size(316, 38);
            this.exportToFileToolStripMenuItem.Text = "Export To File...";
            this.exportToFileToolStripMenuItem.Click += new System.EventHandler(this.exportToFileToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(313, 6);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.DeleteAllEntries,
            this.toolStripSeparator4,
            this.DeleteSelectedEntries,
            this.toolStripSeparator6,
            this.tsbMultiIntegration,
            this.toolStripSeparator7,
            this.tsddbSpikeControl_Selection,
            this.toolStripSeparator9,
            this.tsddbSpikeControl});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(500, 39);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.PeriodicTable_32;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(120, 36);
            this.toolStripButton1.Text = "Int. Std. Values";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // DeleteAllEntries
            // 
            this.DeleteAllEntries.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.DeleteAllEntries.AutoToolTip = false;
            this.DeleteAllEntries.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.DeleteAllEntries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeleteAllEntries.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteAllEntries.Name = "DeleteAllEntries";
            this.DeleteAllEntries.Size = new System.Drawing.Size(57, 36);
            this.DeleteAllEntries.Text = "All";
            this.DeleteAllEntries.Click += new System.EventHandler(this.DeleteAllEntries_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // DeleteSelectedEntries
            // 
            this.DeleteSelectedEntries.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.DeleteSelectedEntries.AutoToolTip = false;
            this.DeleteSelectedEntries.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteSelectedEntries.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.DeleteSelectedEntries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.DeleteSelectedEntries.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteSelectedEntries.Name = "DeleteSelectedEntries";
            this.DeleteSelectedEntries.Size = new System.Drawing.Size(36, 36);
            this.DeleteSelectedEntries.Text = "Delete";
            this.DeleteSelectedEntries.Click += new System.EventHandler(this.DeleteSelectedEntries_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMultiIntegration
            // 
            this.tsbMultiIntegration.AutoToolTip = false;
            this.tsbMultiIntegration.Checked = true;
            this.tsbMultiIntegration.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbMultiIntegration.Image = LorsaNor_Icons_v1.Signals_MultiSelect_32;
            this.tsbMultiIntegration.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMultiIntegration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMultiIntegration.Name = "tsbMultiIntegration";
            this.tsbMultiIntegration.Size = new System.Drawing.Size(132, 36);
            this.tsbMultiIntegration.Text = "Multi Integration";
            this.tsbMultiIntegration.Click += new System.EventHandler(this.tsbMultiIntegration_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // tsddbSpikeControl_Selection
            // 
            this.tsddbSpikeControl_Selection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSpikes_Undo_Selection,
            this.toolStripSeparator5,
            this.tsbSpikes_RemoveLvl1_Selection,
            this.tsbSpikes_RemoveLvl2_Selection,
            this.tsbSpikes_RemoveLvl3_Selection});
            this.tsddbSpikeControl_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsddbSpikeControl_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbSpikeControl_Selection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSpikeControl_Selection.Name = "tsddbSpikeControl_Selection";
            this.tsddbSpikeControl_Selection.Size = new System.Drawing.Size(144, 36);
            this.tsddbSpikeControl_Selection.Text = "Spikes (Selection)";
            // 
            // tsbSpikes_Undo_Selection
            // 
            this.tsbSpikes_Undo_Selection.Image = LorsaNor_Icons_v1.ActionUndo_32;
            this.tsbSpikes_Undo_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_Undo_Selection.Name = "tsbSpikes_Undo_Selection";
            this.tsbSpikes_Undo_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_Undo_Selection.Text = "Undo Spike Removal";
            this.tsbSpikes_Undo_Selection.Click += new System.EventHandler(this.tsbSpikes_Undo_Click_Selection);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);
            // 
            // tsbSpikes_RemoveLvl1_Selection
            // 
            this.tsbSpikes_RemoveLvl1_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl1_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl1_Selection.Name = "tsbSpikes_RemoveLvl1_Selection";
            this.tsbSpikes_RemoveLvl1_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl1_Selection.Text = "Remove At Level 1";
            this.tsbSpikes_RemoveLvl1_Selection.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl1_Click_Selection);
            // 
            // tsbSpikes_RemoveLvl2_Selection
            // 
            this.tsbSpikes_RemoveLvl2_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl2_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl2_Selection.Name = "tsbSpikes_RemoveLvl2_Selection";
            this.tsbSpikes_RemoveLvl2_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl2_Selection.Text = "Remove At Level 2";
            this.tsbSpikes_RemoveLvl2_Selection.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl2_Click_Selection);
            // 
            // tsbSpikes_RemoveLvl3_Selection
            // 
            this.tsbSpikes_RemoveLvl3_Selection.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl3_Selection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl3_Selection.Name = "tsbSpikes_RemoveLvl3_Selection";
            this.tsbSpikes_RemoveLvl3_Selection.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl3_Selection.Text = "Remove At Level 3";
            this.tsbSpikes_RemoveLvl3_Selection.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl3_Click_Selection);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // tsddbSpikeControl
            // 
            this.tsddbSpikeControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSpikes_Undo,
            this.toolStripSeparator10,
            this.tsbSpikes_RemoveLvl1,
            this.tsbSpikes_RemoveLvl2,
            this.tsbSpikes_RemoveLvl3});
            this.tsddbSpikeControl.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsddbSpikeControl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbSpikeControl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSpikeControl.Name = "tsddbSpikeControl";
            this.tsddbSpikeControl.Size = new System.Drawing.Size(116, 36);
            this.tsddbSpikeControl.Text = "Spikes (ALL)";
            // 
            // tsbSpikes_Undo
            // 
            this.tsbSpikes_Undo.Image = LorsaNor_Icons_v1.ActionUndo_32;
            this.tsbSpikes_Undo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_Undo.Name = "tsbSpikes_Undo";
            this.tsbSpikes_Undo.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_Undo.Text = "Undo Spike Removal";
            this.tsbSpikes_Undo.Click += new System.EventHandler(this.tsbSpikes_Undo_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(196, 6);
            // 
            // tsbSpikes_RemoveLvl1
            // 
            this.tsbSpikes_RemoveLvl1.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl1.Name = "tsbSpikes_RemoveLvl1";
            this.tsbSpikes_RemoveLvl1.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl1.Text = "Remove At Level 1";
            this.tsbSpikes_RemoveLvl1.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl1_Click);
            // 
            // tsbSpikes_RemoveLvl2
            // 
            this.tsbSpikes_RemoveLvl2.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl2.Name = "tsbSpikes_RemoveLvl2";
            this.tsbSpikes_RemoveLvl2.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl2.Text = "Remove At Level 2";
            this.tsbSpikes_RemoveLvl2.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl2_Click);
            // 
            // tsbSpikes_RemoveLvl3
            // 
            this.tsbSpikes_RemoveLvl3.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl3.Name = "tsbSpikes_RemoveLvl3";
            this.tsbSpikes_RemoveLvl3.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl3.Text = "Remove At Level 3";
            this.tsbSpikes_RemoveLvl3.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl3_Click);
            // 
            // dataChart1
            // 
            this.dataChart1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataChart1.Location = new System.Drawing.Point(0, 39);
            this.dataChart1.Name = "dataChart1";
            this.dataChart1.Size = new System.Drawing.Size(791, 745);
            this.dataChart1.TabIndex = 1;
            // 
            // analysisLogNavigator1
            // 
            this.analysisLogNavigator1.AutomaticZoom = true;
            this.analysisLogNavigator1.ControlState_AnalysisLogIndex = -1;
            this.analysisLogNavigator1.ControlState_LogBookIndex = -1;
            this.analysisLogNavigator1.CurrentAnalysisObject = null;
            this.analysisLogNavigator1.CurrentLogBookObject = null;
            this.analysisLogNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.analysisLogNavigator1.Location = new System.Drawing.Point(0, 0);
            this.analysisLogNavigator1.Name = "analysisLogNavigator1";
            this.analysisLogNavigator1.Size = new System.Drawing.Size(791, 39);
            this.analysisLogNavigator1.TabIndex = 0;
            // 
            // openImportFileDialog
            // 
            this.openImportFileDialog.DefaultExt = "csv";
            this.openImportFileDialog.Filter = "CSV Files|*.csv";
            this.openImportFileDialog.RestoreDirectory = true;
            this.openImportFileDialog.SupportMultiDottedExtensions = true;
            this.openImportFileDialog.Title = "Open Import File";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.Filter = "CSV Files|*.csv";
            this.saveFileDialog1.Title = "Save Export File";
            // 
            // AnalysisLogPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "AnalysisLogPanel";
            this.Size = new System.Drawing.Size(1295, 784);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.folvAnalysisLog)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToAllSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showOnChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fillDownToSelectedRowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem everythingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem iSCompositionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quantificationSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeIntegrationPeriodToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton DeleteAllEntries;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton DeleteSelectedEntries;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbMultiIntegration;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem automaticTimePeriodsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripDropDownButton tsddbSpikeControl_Selection;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_Undo_Selection;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl1_Selection;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl2_Selection;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl3_Selection;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripDropDownButton tsddbSpikeControl;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_Undo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl1;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl2;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl3;
        private BrightIdeasSoftware.FastObjectListView folvAnalysisLog;
        private DataChart dataChart1;
        private AnalysisLogNavigator analysisLogNavigator1;
        private System.Windows.Forms.ToolStripMenuItem commentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importFromFileToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openImportFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem exportToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem integrationDurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifySelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timeShiftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem repeatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem truncateExtendToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
    }
}
