namespace LorsaNor.Processing
{
    partial class AutoTimePeriodsPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoTimePeriodsPanel));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbFewerPlots = new System.Windows.Forms.ToolStripButton();
            this.tsbMorePlots = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFirstPage = new System.Windows.Forms.ToolStripButton();
            this.tsbPrevpage = new System.Windows.Forms.ToolStripButton();
            this.tsbNextPage = new System.Windows.Forms.ToolStripButton();
            this.tsbLastPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbPageNumber = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.backgroundsOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisEntriesOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tsbAutoTimePeriodsSettings = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFewerPlots,
            this.tsbMorePlots,
            this.toolStripSeparator1,
            this.tsbFirstPage,
            this.tsbPrevpage,
            this.tsbNextPage,
            this.tsbLastPage,
            this.toolStripSeparator2,
            this.tsbPageNumber,
            this.tsbAutoTimePeriodsSettings,
            this.toolStripSeparator3,
            this.toolStripSplitButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1012, 39);
            this.toolStrip1.TabIndex = 2;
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
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backgroundsOnlyToolStripMenuItem,
            this.analysisEntriesOnlyToolStripMenuItem});
            this.toolStripSplitButton1.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.toolStripSplitButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(183, 36);
            this.toolStripSplitButton1.Text = "Automatic Time Periods";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // backgroundsOnlyToolStripMenuItem
            // 
            this.backgroundsOnlyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("backgroundsOnlyToolStripMenuItem.Image")));
            this.backgroundsOnlyToolStripMenuItem.Name = "backgroundsOnlyToolStripMenuItem";
            this.backgroundsOnlyToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.backgroundsOnlyToolStripMenuItem.Text = "Gas Blanks Only";
            this.backgroundsOnlyToolStripMenuItem.Click += new System.EventHandler(this.backgroundsOnlyToolStripMenuItem_Click);
            // 
            // analysisEntriesOnlyToolStripMenuItem
            // 
            this.analysisEntriesOnlyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("analysisEntriesOnlyToolStripMenuItem.Image")));
            this.analysisEntriesOnlyToolStripMenuItem.Name = "analysisEntriesOnlyToolStripMenuItem";
            this.analysisEntriesOnlyToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.analysisEntriesOnlyToolStripMenuItem.Text = "Analysis Entries Only";
            this.analysisEntriesOnlyToolStripMenuItem.Click += new System.EventHandler(this.analysisEntriesOnlyToolStripMenuItem_Click);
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
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1012, 429);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // tsbAutoTimePeriodsSettings
            // 
            this.tsbAutoTimePeriodsSettings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbAutoTimePeriodsSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAutoTimePeriodsSettings.Image = LorsaNor_Icons_v1.Settings_32;
            this.tsbAutoTimePeriodsSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbAutoTimePeriodsSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAutoTimePeriodsSettings.Name = "tsbAutoTimePeriodsSettings";
            this.tsbAutoTimePeriodsSettings.Size = new System.Drawing.Size(45, 36);
            this.tsbAutoTimePeriodsSettings.Text = "toolStripDropDownButton1";
            this.tsbAutoTimePeriodsSettings.DropDownOpening += new System.EventHandler(this.tsbAutoTimePeriodsSettings_DropDownOpening);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // AutoTimePeriodsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "AutoTimePeriodsPanel";
            this.Size = new System.Drawing.Size(1012, 468);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbFewerPlots;
        private System.Windows.Forms.ToolStripButton tsbMorePlots;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbFirstPage;
        private System.Windows.Forms.ToolStripButton tsbPrevpage;
        private System.Windows.Forms.ToolStripButton tsbNextPage;
        private System.Windows.Forms.ToolStripButton tsbLastPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel tsbPageNumber;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem backgroundsOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisEntriesOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton tsbAutoTimePeriodsSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    }
}
