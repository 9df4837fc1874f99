namespace LorsaNor.Processing
{
    partial class TimePeriodsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpLaserTimes;
        private System.Windows.Forms.TabPage tpAutoTimePeriods;
        private LorsaNor.Processing.LaserTimesPanel laserTimesPanel1;
        private LorsaNor.Processing.AutoTimePeriodsPanel autoTimePeriodsPanel1;
        private System.Windows.Forms.ToolStripButton tsbCancel;
        private System.Windows.Forms.ToolStripSeparator sep1;
        private System.Windows.Forms.ToolStripButton tsbRevert;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripSeparator sep2R;
        private System.Windows.Forms.ToolStripButton tsbFormHelp;
        private System.Windows.Forms.ToolStrip toolStrip1;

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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpLaserTimes = new System.Windows.Forms.TabPage();
            this.tpAutoTimePeriods = new System.Windows.Forms.TabPage();
            this.laserTimesPanel1 = new LorsaNor.Processing.LaserTimesPanel();
            this.autoTimePeriodsPanel1 = new LorsaNor.Processing.AutoTimePeriodsPanel();
            this.tsbCancel = new System.Windows.Forms.ToolStripButton();
            this.sep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRevert = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.sep2R = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFormHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpAutoTimePeriods.SuspendLayout();
            this.tpLaserTimes.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpAutoTimePeriods);
            this.tabControl1.Controls.Add(this.tpLaserTimes);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(984, 622);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpAutoTimePeriods
            // 
            this.tpAutoTimePeriods.Controls.Add(this.autoTimePeriodsPanel1);
            this.tpAutoTimePeriods.Location = new System.Drawing.Point(4, 22);
            this.tpAutoTimePeriods.Name = "tpAutoTimePeriods";
            this.tpAutoTimePeriods.Size = new System.Drawing.Size(976, 596);
            this.tpAutoTimePeriods.TabIndex = 0;
            this.tpAutoTimePeriods.Text = "Automatic Time Periods";
            this.tpAutoTimePeriods.UseVisualStyleBackColor = true;
            // 
            // tpLaserTimes
            // 
            this.tpLaserTimes.Controls.Add(this.laserTimesPanel1);
            this.tpLaserTimes.Location = new System.Drawing.Point(4, 22);
            this.tpLaserTimes.Name = "tpLaserTimes";
            this.tpLaserTimes.Size = new System.Drawing.Size(976, 596);
            this.tpLaserTimes.TabIndex = 1;
            this.tpLaserTimes.Text = "Laser Times";
            this.tpLaserTimes.UseVisualStyleBackColor = true;
            // 
            // autoTimePeriodsPanel1
            // 
            this.autoTimePeriodsPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.autoTimePeriodsPanel1.Location = new System.Drawing.Point(0, 0);
            this.autoTimePeriodsPanel1.Name = "autoTimePeriodsPanel1";
            this.autoTimePeriodsPanel1.Size = new System.Drawing.Size(976, 596);
            this.autoTimePeriodsPanel1.TabIndex = 0;
            // 
            // laserTimesPanel1
            // 
            this.laserTimesPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.laserTimesPanel1.Location = new System.Drawing.Point(0, 0);
            this.laserTimesPanel1.Name = "laserTimesPanel1";
            this.laserTimesPanel1.Size = new System.Drawing.Size(976, 596);
            this.laserTimesPanel1.TabIndex = 0;
            // 
            // tsbCancel
            // 
            this.tsbCancel.AutoToolTip = false;
            this.tsbCancel.Image = LorsaNor_Icons_v1.ActionCancel_32;
            this.tsbCancel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCancel.Name = "tsbCancel";
            this.tsbCancel.Size = new System.Drawing.Size(79, 36);
            this.tsbCancel.Text = "Cancel";
            this.tsbCancel.Click += new System.EventHandler(this.ClickButtonCancel);
            // 
            // sep1
            // 
            this.sep1.Name = "sep1";
            this.sep1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbRevert
            // 
            this.tsbRevert.AutoToolTip = false;
            this.tsbRevert.Image = LorsaNor_Icons_v1.ActionRevert_32;
            this.tsbRevert.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRevert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRevert.Name = "tsbRevert";
            this.tsbRevert.Size = new System.Drawing.Size(76, 36);
            this.tsbRevert.Text = "Revert";
            this.tsbRevert.Click += new System.EventHandler(this.ClickButtonRevert);
            // 
            // tsbSave
            // 
            this.tsbSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbSave.AutoToolTip = false;
            this.tsbSave.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.tsbSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(67, 36);
            this.tsbSave.Text = "Save";
            this.tsbSave.Click += new System.EventHandler(this.ClickButtonSave);
            // 
            // sep2R
            // 
            this.sep2R.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.sep2R.Name = "sep2R";
            this.sep2R.Size = new System.Drawing.Size(6, 39);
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
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCancel,
            this.sep1,
            this.tsbRevert,
            this.tsbSave,
            this.sep2R,
            this.tsbFormHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 622);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(984, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // TimePeriodsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "TimePeriodsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Time Periods";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tpLaserTimes.ResumeLayout(false);
            this.tpAutoTimePeriods.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
