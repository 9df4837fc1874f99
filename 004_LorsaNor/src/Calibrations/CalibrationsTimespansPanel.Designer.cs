namespace LorsaNor.Calibrations
{
    partial class CalibrationsTimespansPanel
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
            this.CalTimeSpans_TimeperiodList = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_LBNum = new BrightIdeasSoftware.OLVColumn();
            this.olvColSampleName = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_LocalTime_Start = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_LocalTime_End = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Duration = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Start = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_End = new BrightIdeasSoftware.OLVColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToAllPrimaryStandardsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToAllSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.showOnChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteTimespanToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataChartViewer1 = new DataChartViewer();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsddbSpikeControl = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbSpikes_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSpikes_RemoveLvl1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbSpikes_RemoveLvl4 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CalTimeSpans_TimeperiodList)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.CalTimeSpans_TimeperiodList);
            this.splitContainer1.Panel1MinSize = 10;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataChartViewer1);
            this.splitContainer1.Panel2MinSize = 10;
            this.splitContainer1.Size = new System.Drawing.Size(800, 561);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 6;
            // 
            // CalTimeSpans_TimeperiodList
            // 
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvCol_LBNum);
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvColSampleName);
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvCol_LocalTime_Start);
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvCol_LocalTime_End);
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvCol_Duration);
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvCol_Start);
            this.CalTimeSpans_TimeperiodList.AllColumns.Add(this.olvCol_End);
            this.CalTimeSpans_TimeperiodList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.CalTimeSpans_TimeperiodList.CellEditUseWholeCell = false;
            this.CalTimeSpans_TimeperiodList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_LBNum,
            this.olvColSampleName,
            this.olvCol_LocalTime_Start,
            this.olvCol_LocalTime_End,
            this.olvCol_Duration,
            this.olvCol_Start,
            this.olvCol_End});
            this.CalTimeSpans_TimeperiodList.ContextMenuStrip = this.contextMenuStrip1;
            this.CalTimeSpans_TimeperiodList.Cursor = System.Windows.Forms.Cursors.Default;
            this.CalTimeSpans_TimeperiodList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalTimeSpans_TimeperiodList.EmptyListMsg = "Click and drag on chart to add";
            this.CalTimeSpans_TimeperiodList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalTimeSpans_TimeperiodList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CalTimeSpans_TimeperiodList.FullRowSelect = true;
            this.CalTimeSpans_TimeperiodList.GridLines = true;
            this.CalTimeSpans_TimeperiodList.HasCollapsibleGroups = false;
            this.CalTimeSpans_TimeperiodList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.CalTimeSpans_TimeperiodList.Location = new System.Drawing.Point(0, 0);
            this.CalTimeSpans_TimeperiodList.Name = "CalTimeSpans_TimeperiodList";
            this.CalTimeSpans_TimeperiodList.ShowGroups = false;
            this.CalTimeSpans_TimeperiodList.ShowSortIndicators = false;
            this.CalTimeSpans_TimeperiodList.Size = new System.Drawing.Size(200, 561);
            this.CalTimeSpans_TimeperiodList.SortGroupItemsByPrimaryColumn = false;
            this.CalTimeSpans_TimeperiodList.TabIndex = 5;
            this.CalTimeSpans_TimeperiodList.UseAlternatingBackColors = true;
            this.CalTimeSpans_TimeperiodList.UseCompatibleStateImageBehavior = false;
            this.CalTimeSpans_TimeperiodList.UseTranslucentSelection = true;
            this.CalTimeSpans_TimeperiodList.View = System.Windows.Forms.View.Details;
            this.CalTimeSpans_TimeperiodList.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.TimeperiodList_CellEditFinishing);
            this.CalTimeSpans_TimeperiodList.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.BGTimeSpans_TimeperiodList_CellClick);
            // 
            // olvCol_LBNum
            // 
            this.olvCol_LBNum.IsEditable = false;
            this.olvCol_LBNum.Text = "LB#";
            this.olvCol_LBNum.Width = 40;
            // 
            // olvColSampleName
            // 
            this.olvColSampleName.IsEditable = false;
            this.olvColSampleName.Sortable = false;
            this.olvColSampleName.Text = "Sample";
            // 
            // olvCol_LocalTime_Start
            // 
            this.olvCol_LocalTime_Start.AspectToStringFormat = "{0:0.00}";
            this.olvCol_LocalTime_Start.Sortable = false;
            this.olvCol_LocalTime_Start.Text = "Start (s)";
            // 
            // olvCol_LocalTime_End
            // 
            this.olvCol_LocalTime_End.AspectToStringFormat = "{0:0.00}";
            this.olvCol_LocalTime_End.Sortable = false;
            this.olvCol_LocalTime_End.Text = "End (s)";
            // 
            // olvCol_Duration
            // 
            this.olvCol_Duration.AspectName = "TotalTimeSpan";
            this.olvCol_Duration.AspectToStringFormat = "{0:0.00}";
            this.olvCol_Duration.Sortable = false;
            this.olvCol_Duration.Text = "Duration (s)";
            // 
            // olvCol_Start
            // 
            this.olvCol_Start.AspectName = "StartTime";
            this.olvCol_Start.AspectToStringFormat = "{0:0.00}";
            this.olvCol_Start.Sortable = false;
            this.olvCol_Start.Text = "Global Start (s)";
            // 
            // olvCol_End
            // 
            this.olvCol_End.AspectName = "EndTime";
            this.olvCol_End.AspectToStringFormat = "{0:0.00}";
            this.olvCol_End.Sortable = false;
            this.olvCol_End.Text = "Global End (s)";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToAllPrimaryStandardsToolStripMenuItem,
            this.copyToAllSamplesToolStripMenuItem,
            this.toolStripSeparator2,
            this.showOnChartToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteTimespanToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(329, 168);
            // 
            // copyToAllPrimaryStandardsToolStripMenuItem
            // 
            this.copyToAllPrimaryStandardsToolStripMenuItem.Image = LorsaNor_Icons_v1.ActionCopy_32;
            this.copyToAllPrimaryStandardsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyToAllPrimaryStandardsToolStripMenuItem.Name = "copyToAllPrimaryStandardsToolStripMenuItem";
            this.copyToAllPrimaryStandardsToolStripMenuItem.Size = new System.Drawing.Size(328, 38);
            this.copyToAllPrimaryStandardsToolStripMenuItem.Text = "Copy Time Period To All Primary Standards";
            this.copyToAllPrimaryStandardsToolStripMenuItem.Click += new System.EventHandler(this.CopyTimeperiodToCalStandard_click);
            // 
            // copyToAllSamplesToolStripMenuItem
            // 
            this.copyToAllSamplesToolStripMenuItem.Name = "copyToAllSamplesToolStripMenuItem";
            this.copyToAllSamplesToolStripMenuItem.Size = new System.Drawing.Size(328, 38);
            this.copyToAllSamplesToolStripMenuItem.Text = "Update Time Period To All Primary Standards";
            this.copyToAllSamplesToolStripMenuItem.Click += new System.EventHandler(this.UpdateTimeperiodToCalStandard_click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(325, 6);
            // 
            // showOnChartToolStripMenuItem
            // 
            this.showOnChartToolStripMenuItem.Image = LorsaNor_Icons_v1.ZoomOptimal_32;
            this.showOnChartToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.showOnChartToolStripMenuItem.Name = "showOnChartToolStripMenuItem";
            this.showOnChartToolStripMenuItem.Size = new System.Drawing.Size(328, 38);
            this.showOnChartToolStripMenuItem.Text = "Show On Chart";
            this.showOnChartToolStripMenuItem.Click += new System.EventHandler(this.showOnChartToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(325, 6);
            // 
            // deleteTimespanToolStripMenuItem
            // 
            this.deleteTimespanToolStripMenuItem.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.deleteTimespanToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.deleteTimespanToolStripMenuItem.Name = "deleteTimespanToolStripMenuItem";
            this.deleteTimespanToolStripMenuItem.Size = new System.Drawing.Size(328, 38);
            this.deleteTimespanToolStripMenuItem.Text = "Delete";
            this.deleteTimespanToolStripMenuItem.Click += new System.EventHandler(this.deleteTimespanToolStripMenuItem_Click);
            // 
            // dataChartViewer1
            // 
            this.dataChartViewer1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dataChartViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataChartViewer1.Location = new System.Drawing.Point(0, 0);
            this.dataChartViewer1.Name = "dataChartViewer1";
            this.dataChartViewer1.Size = new System.Drawing.Size(596, 561);
            this.dataChartViewer1.TabIndex = 0;
            this.dataChartViewer1.ControlState_ViewerType = DataChartViewerType.FileEntries;
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddbSpikeControl});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(800, 39);
            this.tsMain.TabIndex = 7;
            this.tsMain.Text = "toolStrip1";
            // 
            // tsddbSpikeControl
            // 
            this.tsddbSpikeControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSpikes_Undo,
            this.toolStripSeparator10,
            this.tsbSpikes_RemoveLvl1,
            this.tsbSpikes_RemoveLvl2,
            this.tsbSpikes_RemoveLvl4});
            this.tsddbSpikeControl.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsddbSpikeControl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsddbSpikeControl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSpikeControl.Name = "tsddbSpikeControl";
            this.tsddbSpikeControl.Size = new System.Drawing.Size(85, 36);
            this.tsddbSpikeControl.Text = "Spikes";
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
            // tsbSpikes_RemoveLvl4
            // 
            this.tsbSpikes_RemoveLvl4.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbSpikes_RemoveLvl4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSpikes_RemoveLvl4.Name = "tsbSpikes_RemoveLvl4";
            this.tsbSpikes_RemoveLvl4.Size = new System.Drawing.Size(199, 38);
            this.tsbSpikes_RemoveLvl4.Text = "Remove At Level 3";
            this.tsbSpikes_RemoveLvl4.Click += new System.EventHandler(this.tsbSpikes_RemoveLvl4_Click);
            // 
            // CalibrationsTimespansPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tsMain);
            this.Name = "CalibrationsTimespansPanel";
            this.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CalTimeSpans_TimeperiodList)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BrightIdeasSoftware.ObjectListView CalTimeSpans_TimeperiodList;
        private BrightIdeasSoftware.OLVColumn olvColSampleName;
        private BrightIdeasSoftware.OLVColumn olvCol_Start;
        private BrightIdeasSoftware.OLVColumn olvCol_End;
        private BrightIdeasSoftware.OLVColumn olvCol_Duration;
        private DataChartViewer dataChartViewer1;
        public System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToAllSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteTimespanToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem showOnChartToolStripMenuItem;
        private BrightIdeasSoftware.OLVColumn olvCol_LocalTime_Start;
        private BrightIdeasSoftware.OLVColumn olvCol_LocalTime_End;
        private System.Windows.Forms.ToolStripMenuItem copyToAllPrimaryStandardsToolStripMenuItem;
        private BrightIdeasSoftware.OLVColumn olvCol_LBNum;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripDropDownButton tsddbSpikeControl;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_Undo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl1;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl2;
        private System.Windows.Forms.ToolStripMenuItem tsbSpikes_RemoveLvl4;
    }
}
