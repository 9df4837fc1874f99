namespace LorsaNor.Processing
{
    partial class LaserTimesPanel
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clearAllTimesFromAllSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyStableSignalTimeToAllSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.olvLaserTimes_ProblemList = new BrightIdeasSoftware.ObjectListView();
            this.olvCol_SampleNumber = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_Sample = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_LaserTimeProblem = new BrightIdeasSoftware.OLVColumn();
            this.olvCol_StableSignalTimeProblem = new BrightIdeasSoftware.OLVColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbFewerPlots = new System.Windows.Forms.ToolStripButton();
            this.tsbMorePlots = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsbFirstPage = new System.Windows.Forms.ToolStripButton();
            this.tsbPrevpage = new System.Windows.Forms.ToolStripButton();
            this.tsbNextPage = new System.Windows.Forms.ToolStripButton();
            this.tsbLastPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPageNumber = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsbLaserTimesSettings = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvLaserTimes_ProblemList)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 39);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1018, 561);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearAllTimesFromAllSamplesToolStripMenuItem,
            this.toolStripSeparator3,
            this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem,
            this.copyStableSignalTimeToAllSamplesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(291, 76);
            // 
            // clearAllTimesFromAllSamplesToolStripMenuItem
            // 
            this.clearAllTimesFromAllSamplesToolStripMenuItem.Name = "clearAllTimesFromAllSamplesToolStripMenuItem";
            this.clearAllTimesFromAllSamplesToolStripMenuItem.Size = new System.Drawing.Size(290, 22);
            this.clearAllTimesFromAllSamplesToolStripMenuItem.Text = "Clear All Times From All Samples";
            this.clearAllTimesFromAllSamplesToolStripMenuItem.Click += new System.EventHandler(this.clearAllTimesFromAllSamplesToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(287, 6);
            // 
            // copyAerosolArrivalTimeToAllSamplesToolStripMenuItem
            // 
            this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem.Name = "copyAerosolArrivalTimeToAllSamplesToolStripMenuItem";
            this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem.Size = new System.Drawing.Size(290, 22);
            this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem.Text = "Copy Aerosol Arrival Time to All Samples";
            this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem.Click += new System.EventHandler(this.copyAerosolArrivalTimeToAllSamplesToolStripMenuItem_Click);
            // 
            // copyStableSignalTimeToAllSamplesToolStripMenuItem
            // 
            this.copyStableSignalTimeToAllSamplesToolStripMenuItem.Name = "copyStableSignalTimeToAllSamplesToolStripMenuItem";
            this.copyStableSignalTimeToAllSamplesToolStripMenuItem.Size = new System.Drawing.Size(290, 22);
            this.copyStableSignalTimeToAllSamplesToolStripMenuItem.Text = "Copy Stable Signal Time To All Samples";
            this.copyStableSignalTimeToAllSamplesToolStripMenuItem.Click += new System.EventHandler(this.copyStableSignalTimeToAllSamplesToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.olvLaserTimes_ProblemList);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainer1.Size = new System.Drawing.Size(1362, 600);
            this.splitContainer1.SplitterDistance = 340;
            this.splitContainer1.TabIndex = 4;
            // 
            // olvLaserTimes_ProblemList
            // 
            this.olvLaserTimes_ProblemList.AllColumns.Add(this.olvCol_SampleNumber);
            this.olvLaserTimes_ProblemList.AllColumns.Add(this.olvCol_Sample);
            this.olvLaserTimes_ProblemList.AllColumns.Add(this.olvCol_LaserTimeProblem);
            this.olvLaserTimes_ProblemList.AllColumns.Add(this.olvCol_StableSignalTimeProblem);
            this.olvLaserTimes_ProblemList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.olvLaserTimes_ProblemList.CellEditUseWholeCell = false;
            this.olvLaserTimes_ProblemList.CheckedAspectName = "";
            this.olvLaserTimes_ProblemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvCol_SampleNumber,
            this.olvCol_Sample,
            this.olvCol_LaserTimeProblem,
            this.olvCol_StableSignalTimeProblem});
            this.olvLaserTimes_ProblemList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvLaserTimes_ProblemList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvLaserTimes_ProblemList.EmptyListMsg = "No problems with laser times.";
            this.olvLaserTimes_ProblemList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.olvLaserTimes_ProblemList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.olvLaserTimes_ProblemList.FullRowSelect = true;
            this.olvLaserTimes_ProblemList.GridLines = true;
            this.olvLaserTimes_ProblemList.HasCollapsibleGroups = false;
            this.olvLaserTimes_ProblemList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.olvLaserTimes_ProblemList.HideSelection = false;
            this.olvLaserTimes_ProblemList.Location = new System.Drawing.Point(0, 39);
            this.olvLaserTimes_ProblemList.MultiSelect = false;
            this.olvLaserTimes_ProblemList.Name = "olvLaserTimes_ProblemList";
            this.olvLaserTimes_ProblemList.ShowGroups = false;
            this.olvLaserTimes_ProblemList.ShowImagesOnSubItems = true;
            this.olvLaserTimes_ProblemList.ShowSortIndicators = false;
            this.olvLaserTimes_ProblemList.Size = new System.Drawing.Size(340, 561);
            this.olvLaserTimes_ProblemList.TabIndex = 16;
            this.olvLaserTimes_ProblemList.UseAlternatingBackColors = true;
            this.olvLaserTimes_ProblemList.UseCompatibleStateImageBehavior = false;
            this.olvLaserTimes_ProblemList.UseSubItemCheckBoxes = true;
            this.olvLaserTimes_ProblemList.UseTranslucentSelection = true;
            this.olvLaserTimes_ProblemList.View = System.Windows.Forms.View.Details;
            this.olvLaserTimes_ProblemList.SelectionChanged += new System.EventHandler(this.olvLaserTimes_ProblemList_SelectionChanged);
            // 
            // olvCol_SampleNumber
            // 
            this.olvCol_SampleNumber.AspectName = "AspectSampleNumber";
            this.olvCol_SampleNumber.IsEditable = false;
            this.olvCol_SampleNumber.Text = "#";
            // 
            // olvCol_Sample
            // 
            this.olvCol_Sample.AspectName = "AspectSampleName";
            this.olvCol_Sample.IsEditable = false;
            this.olvCol_Sample.Text = "Sample Name";
            this.olvCol_Sample.Width = 120;
            // 
            // olvCol_LaserTimeProblem
            // 
            this.olvCol_LaserTimeProblem.AspectName = "AspectLaserTimeProblem";
            this.olvCol_LaserTimeProblem.IsEditable = false;
            this.olvCol_LaserTimeProblem.Text = "Laser Time Problem?";
            this.olvCol_LaserTimeProblem.Width = 120;
            // 
            // olvCol_StableSignalTimeProblem
            // 
            this.olvCol_StableSignalTimeProblem.AspectName = "AspectStableSignalTimeProblem";
            this.olvCol_StableSignalTimeProblem.IsEditable = false;
            this.olvCol_StableSignalTimeProblem.Text = "Stable Signal Problem?";
            this.olvCol_StableSignalTimeProblem.Width = 120;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton6,
            this.toolStripButton7});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(340, 39);
            this.toolStrip2.TabIndex = 4;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(116, 36);
            this.toolStripButton6.Text = "Prev to Check";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.toolStripButton7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(117, 36);
            this.toolStripButton7.Text = "Next to Check";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFewerPlots,
            this.tsbMorePlots,
            this.toolStripSeparator1,
            this.tsbLaserTimesSettings,
            this.toolStripSeparator4,
            this.toolStripButton3,
            this.tsbFirstPage,
            this.tsbPrevpage,
            this.tsbNextPage,
            this.tsbLastPage,
            this.toolStripSeparator2,
            this.tsbPageNumber,
            this.toolStripLabel1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1018, 39);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbFewerPlots
            // 
            this.tsbFewerPlots.Image = LorsaNor_Icons_v1.ListRemove_32;
            this.tsbFewerPlots.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFewerPlots.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFewerPlots.Name = "tsbFewerPlots";
            this.tsbFewerPlots.Size = new System.Drawing.Size(103, 36);
            this.tsbFewerPlots.Text = "Fewer Plots";
            this.tsbFewerPlots.Click += new System.EventHandler(this.tsbFewerPlots_Click);
            // 
            // tsbMorePlots
            // 
            this.tsbMorePlots.Image = LorsaNor_Icons_v1.ListAdd_32;
            this.tsbMorePlots.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMorePlots.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMorePlots.Name = "tsbMorePlots";
            this.tsbMorePlots.Size = new System.Drawing.Size(100, 36);
            this.tsbMorePlots.Text = "More Plots";
            this.tsbMorePlots.Click += new System.EventHandler(this.tsbMorePlots_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(164, 36);
            this.toolStripButton3.Text = "Automatic Laser Times";
            this.toolStripButton3.Click += new System.EventHandler(this.tsbAutoLaserTimes_Click);
            // 
            // tsbFirstPage
            // 
            this.tsbFirstPage.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
            this.tsbFirstPage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFirstPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFirstPage.Name = "tsbFirstPage";
            this.tsbFirstPage.Size = new System.Drawing.Size(65, 36);
            this.tsbFirstPage.Text = "First";
            this.tsbFirstPage.Click += new System.EventHandler(this.tsbFirstPage_Click);
            // 
            // tsbPrevpage
            // 
            this.tsbPrevpage.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbPrevpage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbPrevpage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrevpage.Name = "tsbPrevpage";
            this.tsbPrevpage.Size = new System.Drawing.Size(66, 36);
            this.tsbPrevpage.Text = "Prev";
            this.tsbPrevpage.Click += new System.EventHandler(this.tsbPrevpage_Click);
            // 
            // tsbNextPage
            // 
            this.tsbNextPage.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.tsbNextPage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNextPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNextPage.Name = "tsbNextPage";
            this.tsbNextPage.Size = new System.Drawing.Size(67, 36);
            this.tsbNextPage.Text = "Next";
            this.tsbNextPage.Click += new System.EventHandler(this.tsbNextPage_Click);
            // 
            // tsbLastPage
            // 
            this.tsbLastPage.Image = LorsaNor_Icons_v1.GoToRightLast_32;
            this.tsbLastPage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbLastPage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLastPage.Name = "tsbLastPage";
            this.tsbLastPage.Size = new System.Drawing.Size(64, 36);
            this.tsbLastPage.Text = "Last";
            this.tsbLastPage.Click += new System.EventHandler(this.tsbLastPage_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbPageNumber
            // 
            this.tsbPageNumber.Name = "tsbPageNumber";
            this.tsbPageNumber.Size = new System.Drawing.Size(86, 36);
            this.tsbPageNumber.Text = "toolStripLabel1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Image = LorsaNor_Icons_v1.Help_32;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(148, 36);
            this.toolStripLabel1.Text = "Double-Click to Set...";
            this.toolStripLabel1.ToolTipText = "Double-Click to Set Laser Time (Red) | SHIFT + Double-Click to Set Stable Signal Time (Green)";
            // 
            // tsbLaserTimesSettings
            // 
            this.tsbLaserTimesSettings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbLaserTimesSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLaserTimesSettings.Image = LorsaNor_Icons_v1.Settings_32;
            this.tsbLaserTimesSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbLaserTimesSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLaserTimesSettings.Name = "tsbLaserTimesSettings";
            this.tsbLaserTimesSettings.Size = new System.Drawing.Size(45, 36);
            this.tsbLaserTimesSettings.Text = "toolStripDropDownButton1";
            this.tsbLaserTimesSettings.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpening);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // LaserTimesPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "LaserTimesPanel";
            this.Size = new System.Drawing.Size(1362, 600);
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.olvLaserTimes_ProblemList)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem clearAllTimesFromAllSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem copyAerosolArrivalTimeToAllSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyStableSignalTimeToAllSamplesToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbFewerPlots;
        private System.Windows.Forms.ToolStripButton tsbMorePlots;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton tsbFirstPage;
        private System.Windows.Forms.ToolStripButton tsbPrevpage;
        private System.Windows.Forms.ToolStripButton tsbNextPage;
        private System.Windows.Forms.ToolStripButton tsbLastPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel tsbPageNumber;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        private BrightIdeasSoftware.ObjectListView olvLaserTimes_ProblemList;
        private BrightIdeasSoftware.OLVColumn olvCol_LaserTimeProblem;
        private BrightIdeasSoftware.OLVColumn olvCol_Sample;
        private BrightIdeasSoftware.OLVColumn olvCol_StableSignalTimeProblem;
        private BrightIdeasSoftware.OLVColumn olvCol_SampleNumber;
        private System.Windows.Forms.ToolStripDropDownButton tsbLaserTimesSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
