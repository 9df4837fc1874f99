namespace LorsaNor.Controls
{
    partial class DataSplitChart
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.simpleDataChart1 = new SimpleDataChart();
            this.simpleDataChart2 = new SimpleDataChart();
            this.massList1 = new MassList();
            this.massesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.rawSignalsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.massList1);
            this.splitContainer1.Size = new System.Drawing.Size(751, 577);
            this.splitContainer1.SplitterDistance = 542;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.simpleDataChart1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.simpleDataChart2);
            this.splitContainer2.Size = new System.Drawing.Size(542, 577);
            this.splitContainer2.SplitterDistance = 274;
            this.splitContainer2.TabIndex = 0;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.massesToolStripMenuItem,
            this.toolStripSeparator1,
            this.rawSignalsToolStripMenuItem,
            this.toolStripSeparator2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(197, 114);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // simpleDataChart1
            // 
            this.simpleDataChart1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.simpleDataChart1.ContextMenuStrip = this.contextMenuStrip1;
            this.simpleDataChart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleDataChart1.Location = new System.Drawing.Point(0, 0);
            this.simpleDataChart1.Name = "simpleDataChart1";
            this.simpleDataChart1.Size = new System.Drawing.Size(542, 274);
            this.simpleDataChart1.TabIndex = 0;
            // 
            // simpleDataChart2
            // 
            this.simpleDataChart2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.simpleDataChart2.ContextMenuStrip = this.contextMenuStrip1;
            this.simpleDataChart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.simpleDataChart2.Location = new System.Drawing.Point(0, 0);
            this.simpleDataChart2.Name = "simpleDataChart2";
            this.simpleDataChart2.Size = new System.Drawing.Size(542, 299);
            this.simpleDataChart2.TabIndex = 0;
            // 
            // massList1
            // 
            this.massList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.massList1.Location = new System.Drawing.Point(0, 0);
            this.massList1.Name = "massList1";
            this.massList1.Size = new System.Drawing.Size(205, 577);
            this.massList1.TabIndex = 0;
            this.massList1.ViewOnly = false;
            // 
            // massesToolStripMenuItem
            // 
            this.massesToolStripMenuItem.Image = LorsaNor_Icons_v1.PeriodicTable_32;
            this.massesToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.massesToolStripMenuItem.Name = "massesToolStripMenuItem";
            this.massesToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.massesToolStripMenuItem.Text = "Masses";
            this.massesToolStripMenuItem.Click += new System.EventHandler(this.massesToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
            // 
            // rawSignalsToolStripMenuItem
            // 
            this.rawSignalsToolStripMenuItem.Name = "rawSignalsToolStripMenuItem";
            this.rawSignalsToolStripMenuItem.Size = new System.Drawing.Size(196, 38);
            this.rawSignalsToolStripMenuItem.Text = "Raw Signals";
            this.rawSignalsToolStripMenuItem.Click += new System.EventHandler(this.rawSignalsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(193, 6);
            // 
            // DataSplitChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DataSplitChart";
            this.Size = new System.Drawing.Size(751, 577);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private MassList massList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public SimpleDataChart simpleDataChart1;
        public SimpleDataChart simpleDataChart2;
        private System.Windows.Forms.ToolStripMenuItem massesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem rawSignalsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
