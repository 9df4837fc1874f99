namespace LorsaNor.Calibrations
{
    partial class CalibrationsForm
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
            this.CAL_tabControl1 = new LorsaNor.Helpers.EnhancedTabControl();
            this.tpTimeIntervals = new System.Windows.Forms.TabPage();
            this.calibrationsPanelTimespans1 = new LorsaNor.Calibrations.CalibrationsTimespansPanel();
            this.tpStatisticsTable = new System.Windows.Forms.TabPage();
            this.calibrationStatisticsTable1 = new LorsaNor.Calibrations.CalibrationStatisticsTable();
            this.tpCommonPb = new System.Windows.Forms.TabPage();
            this.tpDownHole = new System.Windows.Forms.TabPage();
            this.downHoleFractPanel1 = new LorsaNor.Processing.DownHoleFractPanel();
            this.tpCalibrationReview = new System.Windows.Forms.TabPage();
            this.calibrationReviewPanel1 = new LorsaNor.Calibrations.CalibrationReviewPanel();
            this.tpDriftPanel = new System.Windows.Forms.TabPage();
            this.calibrationDriftPanel1 = new LorsaNor.Calibrations.CalibrationDriftPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFormHelp = new System.Windows.Forms.ToolStripButton();
            this.commonPbPanel1 = new LorsaNor.Calibrations.CommonPbPanel();
            this.CAL_tabControl1.SuspendLayout();
            this.tpTimeIntervals.SuspendLayout();
            this.tpStatisticsTable.SuspendLayout();
            this.tpCommonPb.SuspendLayout();
            this.tpDownHole.SuspendLayout();
            this.tpCalibrationReview.SuspendLayout();
            this.tpDriftPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CAL_tabControl1
            // 
            this.CAL_tabControl1.Controls.Add(this.tpTimeIntervals);
            this.CAL_tabControl1.Controls.Add(this.tpStatisticsTable);
            this.CAL_tabControl1.Controls.Add(this.tpCommonPb);
            this.CAL_tabControl1.Controls.Add(this.tpDownHole);
            this.CAL_tabControl1.Controls.Add(this.tpCalibrationReview);
            this.CAL_tabControl1.Controls.Add(this.tpDriftPanel);
            this.CAL_tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CAL_tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.CAL_tabControl1.Location = new System.Drawing.Point(0, 0);
            this.CAL_tabControl1.Name = "CAL_tabControl1";
            this.CAL_tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.CAL_tabControl1.SelectedIndex = 0;
            this.CAL_tabControl1.ShowToolTips = true;
            this.CAL_tabControl1.Size = new System.Drawing.Size(784, 523);
            this.CAL_tabControl1.TabIndex = 0;
            this.CAL_tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpTimeIntervals
            // 
            this.tpTimeIntervals.Controls.Add(this.calibrationsPanelTimespans1);
            this.tpTimeIntervals.Location = new System.Drawing.Point(4, 28);
            this.tpTimeIntervals.Name = "tpTimeIntervals";
            this.tpTimeIntervals.Padding = new System.Windows.Forms.Padding(3);
            this.tpTimeIntervals.Size = new System.Drawing.Size(776, 491);
            this.tpTimeIntervals.TabIndex = 0;
            this.tpTimeIntervals.Text = "Time Intervals";
            this.tpTimeIntervals.UseVisualStyleBackColor = true;
            // 
            // calibrationsPanelTimespans1
            // 
            this.calibrationsPanelTimespans1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationsPanelTimespans1.Location = new System.Drawing.Point(3, 3);
            this.calibrationsPanelTimespans1.Name = "calibrationsPanelTimespans1";
            this.calibrationsPanelTimespans1.Size = new System.Drawing.Size(770, 485);
            this.calibrationsPanelTimespans1.TabIndex = 0;
            // 
            // tpStatisticsTable
            // 
            this.tpStatisticsTable.Controls.Add(this.calibrationStatisticsTable1);
            this.tpStatisticsTable.Location = new System.Drawing.Point(4, 28);
            this.tpStatisticsTable.Name = "tpStatisticsTable";
            this.tpStatisticsTable.Padding = new System.Windows.Forms.Padding(3);
            this.tpStatisticsTable.Size = new System.Drawing.Size(776, 491);
            this.tpStatisticsTable.TabIndex = 3;
            this.tpStatisticsTable.Text = "Statistics";
            this.tpStatisticsTable.UseVisualStyleBackColor = true;
            // 
            // calibrationStatisticsTable1
            // 
            this.calibrationStatisticsTable1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationStatisticsTable1.Location = new System.Drawing.Point(3, 3);
            this.calibrationStatisticsTable1.Name = "calibrationStatisticsTable1";
            this.calibrationStatisticsTable1.Size = new System.Drawing.Size(770, 485);
            this.calibrationStatisticsTable1.TabIndex = 0;
            // 
            // tpCommonPb
            // 
            this.tpCommonPb.Controls.Add(this.commonPbPanel1);
            this.tpCommonPb.Location = new System.Drawing.Point(4, 28);
            this.tpCommonPb.Name = "tpCommonPb";
            this.tpCommonPb.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommonPb.Size = new System.Drawing.Size(776, 491);
            this.tpCommonPb.TabIndex = 6;
            this.tpCommonPb.Text = "Common Pb";
            this.tpCommonPb.UseVisualStyleBackColor = true;
            // 
            // tpDownHole
            // 
            this.tpDownHole.Controls.Add(this.downHoleFractPanel1);
            this.tpDownHole.Location = new System.Drawing.Point(4, 28);
            this.tpDownHole.Name = "tpDownHole";
            this.tpDownHole.Padding = new System.Windows.Forms.Padding(3);
            this.tpDownHole.Size = new System.Drawing.Size(776, 491);
            this.tpDownHole.TabIndex = 5;
            this.tpDownHole.Text = "Down-Hole";
            this.tpDownHole.UseVisualStyleBackColor = true;
            // 
            // downHoleFractPanel1
            // 
            this.downHoleFractPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.downHoleFractPanel1.Location = new System.Drawing.Point(3, 3);
            this.downHoleFractPanel1.Name = "downHoleFractPanel1";
            this.downHoleFractPanel1.Size = new System.Drawing.Size(770, 485);
            this.downHoleFractPanel1.TabIndex = 0;
            // 
            // tpCalibrationReview
            // 
            this.tpCalibrationReview.Controls.Add(this.calibrationReviewPanel1);
            this.tpCalibrationReview.Location = new System.Drawing.Point(4, 28);
            this.tpCalibrationReview.Name = "tpCalibrationReview";
            this.tpCalibrationReview.Padding = new System.Windows.Forms.Padding(3);
            this.tpCalibrationReview.Size = new System.Drawing.Size(776, 491);
            this.tpCalibrationReview.TabIndex = 1;
            this.tpCalibrationReview.Text = "Calibrations";
            this.tpCalibrationReview.UseVisualStyleBackColor = true;
            // 
            // calibrationReviewPanel1
            // 
            this.calibrationReviewPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationReviewPanel1.Location = new System.Drawing.Point(3, 3);
            this.calibrationReviewPanel1.Name = "calibrationReviewPanel1";
            this.calibrationReviewPanel1.Size = new System.Drawing.Size(770, 485);
            this.calibrationReviewPanel1.TabIndex = 0;
            // 
            // tpDriftPanel
            // 
            this.tpDriftPanel.Controls.Add(this.calibrationDriftPanel1);
            this.tpDriftPanel.Location = new System.Drawing.Point(4, 28);
            this.tpDriftPanel.Name = "tpDriftPanel";
            this.tpDriftPanel.Padding = new System.Windows.Forms.Padding(3);
            this.tpDriftPanel.Size = new System.Drawing.Size(776, 491);
            this.tpDriftPanel.TabIndex = 4;
            this.tpDriftPanel.Text = "Drift";
            this.tpDriftPanel.UseVisualStyleBackColor = true;
            // 
            // calibrationDriftPanel1
            // 
            this.calibrationDriftPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calibrationDriftPanel1.Location = new System.Drawing.Point(3, 3);
            this.calibrationDriftPanel1.Name = "calibrationDriftPanel1";
            this.calibrationDriftPanel1.Size = new System.Drawing.Size(770, 485);
            this.calibrationDriftPanel1.TabIndex = 0;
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
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.Image = LorsaNor.LorsaNor_Icons_v1.ActionCancel_32;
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
            this.toolStripButton2.Image = LorsaNor.LorsaNor_Icons_v1.ActionConfirm_32;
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
            this.toolStripButton3.Image = LorsaNor.LorsaNor_Icons_v1.ActionRevert_32;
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
            this.tsbFormHelp.Image = LorsaNor.LorsaNor_Icons_v1.Help_32;
            this.tsbFormHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFormHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFormHelp.Name = "tsbFormHelp";
            this.tsbFormHelp.Size = new System.Drawing.Size(68, 36);
            this.tsbFormHelp.Text = "Help";
            this.tsbFormHelp.Click += new System.EventHandler(this.tsbFormHelp_Click);
            // 
            // commonPbPanel1
            // 
            this.commonPbPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.commonPbPanel1.Location = new System.Drawing.Point(3, 3);
            this.commonPbPanel1.Name = "commonPbPanel1";
            this.commonPbPanel1.Size = new System.Drawing.Size(770, 485);
            this.commonPbPanel1.TabIndex = 0;
            // 
            // CalibrationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.CAL_tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "CalibrationsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calibrations";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalibrationsForm_FormClosing);
            this.CAL_tabControl1.ResumeLayout(false);
            this.tpTimeIntervals.ResumeLayout(false);
            this.tpStatisticsTable.ResumeLayout(false);
            this.tpCommonPb.ResumeLayout(false);
            this.tpDownHole.ResumeLayout(false);
            this.tpCalibrationReview.ResumeLayout(false);
            this.tpDriftPanel.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LorsaNor.Helpers.EnhancedTabControl CAL_tabControl1;
        private System.Windows.Forms.TabPage tpTimeIntervals;
        private System.Windows.Forms.TabPage tpCalibrationReview;
        private CalibrationsTimespansPanel calibrationsPanelTimespans1;
        private System.Windows.Forms.TabPage tpStatisticsTable;
        private CalibrationStatisticsTable calibrationStatisticsTable1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.TabPage tpDriftPanel;
        private CalibrationDriftPanel calibrationDriftPanel1;
        private CalibrationReviewPanel calibrationReviewPanel1;
        private System.Windows.Forms.TabPage tpDownHole;
        private LorsaNor.Processing.DownHoleFractPanel downHoleFractPanel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbFormHelp;
        private System.Windows.Forms.TabPage tpCommonPb;
        private CommonPbPanel commonPbPanel1;
    }
}
