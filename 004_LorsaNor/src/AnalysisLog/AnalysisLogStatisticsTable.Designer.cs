namespace LorsaNor.AnalysisLog
{
	partial class AnalysisLogStatisticsTable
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
			this.BGStats_TimeperiodList = new BrightIdeasSoftware.ObjectListView();
			this.olvColSampleName = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
			this.BST_splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.BGStats_StatisticList = new BrightIdeasSoftware.ObjectListView();
			this.olvColumn8 = new BrightIdeasSoftware.OLVColumn();
			this.statCellDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.inspectStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.BGStats_TimeperiodList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BST_splitContainer1)).BeginInit();
			this.BST_splitContainer1.Panel1.SuspendLayout();
			this.BST_splitContainer1.Panel2.SuspendLayout();
			this.BST_splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BGStats_StatisticList)).BeginInit();
			this.statCellDropDown.SuspendLayout();
			this.SuspendLayout();
			// 
			// BGStats_TimeperiodList
			// 
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColSampleName);
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColumn1);
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColumn2);
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColumn3);
			this.BGStats_TimeperiodList.CellEditUseWholeCell = false;
			this.BGStats_TimeperiodList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColSampleName,
            this.olvColumn1,
            this.olvColumn2,
            this.olvColumn3});
			this.BGStats_TimeperiodList.Cursor = System.Windows.Forms.Cursors.Default;
			this.BGStats_TimeperiodList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BGStats_TimeperiodList.EmptyListMsg = "Add timeperiods using the \"Time Intervals\" tab.";
			this.BGStats_TimeperiodList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_TimeperiodList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_TimeperiodList.FullRowSelect = true;
			this.BGStats_TimeperiodList.GridLines = true;
			this.BGStats_TimeperiodList.HasCollapsibleGroups = false;
			this.BGStats_TimeperiodList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.BGStats_TimeperiodList.HideSelection = false;
			this.BGStats_TimeperiodList.IncludeColumnHeadersInCopy = true;
			this.BGStats_TimeperiodList.Location = new System.Drawing.Point(0, 0);
			this.BGStats_TimeperiodList.Name = "BGStats_TimeperiodList";
			this.BGStats_TimeperiodList.SelectColumnsOnRightClick = false;
			this.BGStats_TimeperiodList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.BGStats_TimeperiodList.ShowGroups = false;
			this.BGStats_TimeperiodList.ShowSortIndicators = false;
			this.BGStats_TimeperiodList.Size = new System.Drawing.Size(679, 325);
			this.BGStats_TimeperiodList.SortGroupItemsByPrimaryColumn = false;
			this.BGStats_TimeperiodList.TabIndex = 6;
			this.BGStats_TimeperiodList.UseAlternatingBackColors = true;
			this.BGStats_TimeperiodList.UseCompatibleStateImageBehavior = false;
			this.BGStats_TimeperiodList.UseTranslucentSelection = true;
			this.BGStats_TimeperiodList.View = System.Windows.Forms.View.Details;
			this.BGStats_TimeperiodList.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.BGStats_TimeperiodList_CellRightClick);
			this.BGStats_TimeperiodList.Scroll += new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_TimeperiodList_Scroll);
			// 
			// olvColSampleName
			// 
			this.olvColSampleName.AspectName = "Label";
			this.olvColSampleName.ImageAspectName = "Icon";
			this.olvColSampleName.IsEditable = false;
			this.olvColSampleName.MinimumWidth = 80;
			this.olvColSampleName.Text = "Sample";
			this.olvColSampleName.Width = 120;
			// 
			// olvColumn1
			// 
			this.olvColumn1.AspectName = "StartTime";
			this.olvColumn1.AspectToStringFormat = "{0:0.00}";
			this.olvColumn1.IsEditable = false;
			this.olvColumn1.MaximumWidth = 80;
			this.olvColumn1.MinimumWidth = 60;
			this.olvColumn1.Text = "Start (s)";
			// 
			// olvColumn2
			// 
			this.olvColumn2.AspectName = "EndTime";
			this.olvColumn2.AspectToStringFormat = "{0:0.00}";
			this.olvColumn2.IsEditable = false;
			this.olvColumn2.MaximumWidth = 80;
			this.olvColumn2.MinimumWidth = 60;
			this.olvColumn2.Text = "End (s)";
			// 
			// olvColumn3
			// 
			this.olvColumn3.AspectName = "TotalTimeSpan";
			this.olvColumn3.AspectToStringFormat = "{0:0.00}";
			this.olvColumn3.IsEditable = false;
			this.olvColumn3.MaximumWidth = 80;
			this.olvColumn3.MinimumWidth = 60;
			this.olvColumn3.Text = "Duration (s)";
			// 
			// BST_splitContainer1
			// 
			this.BST_splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BST_splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.BST_splitContainer1.Name = "BST_splitContainer1";
			this.BST_splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// BST_splitContainer1.Panel1
			// 
			this.BST_splitContainer1.Panel1.Controls.Add(this.BGStats_StatisticList);
			// 
			// BST_splitContainer1.Panel2
			// 
			this.BST_splitContainer1.Panel2.Controls.Add(this.BGStats_TimeperiodList);
			this.BST_splitContainer1.Size = new System.Drawing.Size(679, 492);
			this.BST_splitContainer1.SplitterDistance = 163;
			this.BST_splitContainer1.TabIndex = 7;
			// 
			// BGStats_StatisticList
			// 
			this.BGStats_StatisticList.AllColumns.Add(this.olvColumn8);
			this.BGStats_StatisticList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
			this.BGStats_StatisticList.CellEditUseWholeCell = false;
			this.BGStats_StatisticList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn8});
			this.BGStats_StatisticList.Cursor = System.Windows.Forms.Cursors.Default;
			this.BGStats_StatisticList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BGStats_StatisticList.EmptyListMsg = "Add timeperiods using the \"Time Intervals\" tab.";
			this.BGStats_StatisticList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_StatisticList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_StatisticList.FullRowSelect = true;
			this.BGStats_StatisticList.GridLines = true;
			this.BGStats_StatisticList.HasCollapsibleGroups = false;
			this.BGStats_StatisticList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.BGStats_StatisticList.HideSelection = false;
			this.BGStats_StatisticList.Location = new System.Drawing.Point(0, 0);
			this.BGStats_StatisticList.MultiSelect = false;
			this.BGStats_StatisticList.Name = "BGStats_StatisticList";
			this.BGStats_StatisticList.SelectColumnsOnRightClick = false;
			this.BGStats_StatisticList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.BGStats_StatisticList.ShowGroups = false;
			this.BGStats_StatisticList.ShowSortIndicators = false;
			this.BGStats_StatisticList.Size = new System.Drawing.Size(679, 163);
			this.BGStats_StatisticList.SortGroupItemsByPrimaryColumn = false;
			this.BGStats_StatisticList.TabIndex = 7;
			this.BGStats_StatisticList.UseAlternatingBackColors = true;
			this.BGStats_StatisticList.UseCompatibleStateImageBehavior = false;
			this.BGStats_StatisticList.UseTranslucentSelection = true;
			this.BGStats_StatisticList.View = System.Windows.Forms.View.Details;
			this.BGStats_StatisticList.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.BGStats_StatisticList_CellRightClick);
			this.BGStats_StatisticList.SelectionChanged += new System.EventHandler(this.BGStats_StatisticList_SelectionChanged);
			this.BGStats_StatisticList.Scroll += new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_StatisticList_Scroll);
			// 
			// olvColumn8
			// 
			this.olvColumn8.AspectName = "Name";
			this.olvColumn8.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn8.IsEditable = false;
			this.olvColumn8.Text = "Statistic";
			this.olvColumn8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// statCellDropDown
			// 
			this.statCellDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inspectStatisticsToolStripMenuItem});
			this.statCellDropDown.Name = "contextMenuStrip1";
			this.statCellDropDown.Size = new System.Drawing.Size(178, 42);
			// 
			// inspectStatisticsToolStripMenuItem
			// 
			this.inspectStatisticsToolStripMenuItem.Image = global::LorsaNor.LorsaNor_Icons_v1.Statistics_32;
			this.inspectStatisticsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.inspectStatisticsToolStripMenuItem.Name = "inspectStatisticsToolStripMenuItem";
			this.inspectStatisticsToolStripMenuItem.Size = new System.Drawing.Size(177, 38);
			this.inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics";
			this.inspectStatisticsToolStripMenuItem.Click += new System.EventHandler(this.inspectStatisticsToolStripMenuItem_Click);
			// 
			// AnalysisLogStatisticsTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BST_splitContainer1);
			this.Name = "AnalysisLogStatisticsTable";
			this.Size = new System.Drawing.Size(679, 492);
			this.Resize += new System.EventHandler(this.BackgroundStatisticsTable_Resize);
			((System.ComponentModel.ISupportInitialize)(this.BGStats_TimeperiodList)).EndInit();
			this.BST_splitContainer1.Panel1.ResumeLayout(false);
			this.BST_splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BST_splitContainer1)).EndInit();
			this.BST_splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BGStats_StatisticList)).EndInit();
			this.statCellDropDown.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private BrightIdeasSoftware.ObjectListView BGStats_TimeperiodList;
		private BrightIdeasSoftware.OLVColumn olvColumn1;
		private BrightIdeasSoftware.OLVColumn olvColumn2;
		private BrightIdeasSoftware.OLVColumn olvColSampleName;
		private BrightIdeasSoftware.OLVColumn olvColumn3;
		private System.Windows.Forms.SplitContainer BST_splitContainer1;
		private BrightIdeasSoftware.ObjectListView BGStats_StatisticList;
		private BrightIdeasSoftware.OLVColumn olvColumn8;
		private System.Windows.Forms.ContextMenuStrip statCellDropDown;
		private System.Windows.Forms.ToolStripMenuItem inspectStatisticsToolStripMenuItem;
	}
}
