namespace LorsaNor.Backgrounds
{
    partial class BackgroundsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BF_tabControl1 = new System.Windows.Forms.TabControl();
            this.tpTimeIntervals = new System.Windows.Forms.TabPage();
            this.backgroundsPanelTimespans1 = new LorsaNor.Backgrounds.BackgroundsTimespansPanel();
            this.tpStatisticsTable = new System.Windows.Forms.TabPage();
            this.backgroundStatisticsTable1 = new LorsaNor.Backgrounds.BackgroundStatisticsTable();
            this.tpGasBlankModels = new System.Windows.Forms.TabPage();
            this.backgroundReviewPanel1 = new LorsaNor.Backgrounds.BackgroundReviewPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFormHelp = new System.Windows.Forms.ToolStripButton();
            this.BF_tabControl1.SuspendLayout();
            this.tpTimeIntervals.SuspendLayout();
            this.tpStatisticsTable.SuspendLayout();
            this.tpGasBlankModels.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BF_tabControl1
            // 
            this.BF_tabControl1.Controls.Add(this.tpTimeIntervals);
            this.BF_tabControl1.Controls.Add(this.tpStatisticsTable);
            this.BF_tabControl1.Controls.Add(this.tpGasBlankModels);
            this.BF_tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BF_tabControl1.Location = new System.Drawing.Point(0, 0);
            this.BF_tabControl1.Name = "BF_tabControl1";
            this.BF_tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.BF_tabControl1.SelectedIndex = 0;
            this.BF_tabControl1.Size = new System.Drawing.Size(784, 523);
            this.BF_tabControl1.TabIndex = 0;
            this.BF_tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpTimeIntervals
            // 
            this.tpTimeIntervals.Controls.Add(this.backgroundsPanelTimespans1);
            this.tpTimeIntervals.Location = new System.Drawing.Point(4, 28);
            this.tpTimeIntervals.Name = "tpTimeIntervals";
            this.tpTimeIntervals.Padding = new System.Windows.Forms.Padding(3);
            this.tpTimeIntervals.Size = new System.Drawing.Size(776, 491);
            this.tpTimeIntervals.TabIndex = 0;
            this.tpTimeIntervals.Text = "Time Intervals";
            this.tpTimeIntervals.UseVisualStyleBackColor = true;
            // 
            // backgroundsPanelTimespans1
            // 
            this.backgroundsPanelTimespans1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundsPanelTimespans1.Location = new System.Drawing.Point(3, 3);
            this.backgroundsPanelTimespans1.Name = "backgroundsPanelTimespans1";
            this.backgroundsPanelTimespans1.Size = new System.Drawing.Size(770, 485);
            this.backgroundsPanelTimespans1.TabIndex = 0;
            // 
            // tpStatisticsTable
            // 
            this.tpStatisticsTable.Controls.Add(this.backgroundStatisticsTable1);
            this.tpStatisticsTable.Location = new System.Drawing.Point(4, 28);
            this.tpStatisticsTable.Name = "tpStatisticsTable";
            this.tpStatisticsTable.Padding = new System.Windows.Forms.Padding(3);
            this.tpStatisticsTable.Size = new System.Drawing.Size(776, 491);
            this.tpStatisticsTable.TabIndex = 3;
            this.tpStatisticsTable.Text = "Statistics";
            this.tpStatisticsTable.UseVisualStyleBackColor = true;
            // 
            // backgroundStatisticsTable1
            // 
            this.backgroundStatisticsTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundStatisticsTable1.Location = new System.Drawing.Point(3, 3);
            this.backgroundStatisticsTable1.Name = "backgroundStatisticsTable1";
            this.backgroundStatisticsTable1.Size = new System.Drawing.Size(770, 485);
            this.backgroundStatisticsTable1.TabIndex = 0;
            // 
            // tpGasBlankModels
            // 
            this.tpGasBlankModels.Controls.Add(this.backgroundReviewPanel1);
            this.tpGasBlankModels.Location = new System.Drawing.Point(4, 28);
            this.tpGasBlankModels.Name = "tpGasBlankModels";
            this.tpGasBlankModels.Padding = new System.Windows.Forms.Padding(3);
            this.tpGasBlankModels.Size = new System.Drawing.Size(776, 491);
            this.tpGasBlankModels.TabIndex = 1;
            this.tpGasBlankModels.Text = "Gas Blank Models";
            this.tpGasBlankModels.UseVisualStyleBackColor = true;
            // 
            // backgroundReviewPanel1
            // 
            this.backgroundReviewPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundReviewPanel1.Location = new System.Drawing.Point(3, 3);
            this.backgroundReviewPanel1.Name = "backgroundReviewPanel1";
            this.backgroundReviewPanel1.Size = new System.Drawing.Size(770, 485);
            this.backgroundReviewPanel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripSeparator3,
            this.tsbFormHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 523);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 39);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor_Icons_v1.ActionCancel_32;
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
            this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton2.Text = "Save";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.ActionRevert_32;
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(76, 36);
            this.toolStripButton3.Text = "Revert";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbFormHelp
            // 
            this.tsbFormHelp.AutoToolTip = false;
            this.tsbFormHelp.Image = LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new System.Drawing.Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new System.EventHandler(this.tsbFormHelp_Click);
            // 
            // BackgroundsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.BF_tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "BackgroundsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gas Blanks";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BackgroundsForm_FormClosing);
            this.BF_tabControl1.ResumeLayout(false);
            this.tpTimeIntervals.ResumeLayout(false);
            this.tpStatisticsTable.ResumeLayout(false);
            this.tpGasBlankModels.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl BF_tabControl1;
        private System.Windows.Forms.TabPage tpTimeIntervals;
        private System.Windows.Forms.TabPage tpGasBlankModels;
        private BackgroundsTimespansPanel backgroundsPanelTimespans1;
        private System.Windows.Forms.TabPage tpStatisticsTable;
        private BackgroundStatisticsTable backgroundStatisticsTable1;
        private BackgroundReviewPanel backgroundReviewPanel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbFormHelp;
    }
}
