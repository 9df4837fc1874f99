namespace LorsaNor.Processing
{
    partial class SpikeDebugForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BrightIdeasSoftware.ObjectListView olvDebugRows;
        private BrightIdeasSoftware.OLVColumn olvColSweep;
        private BrightIdeasSoftware.OLVColumn olvColTime;
        private BrightIdeasSoftware.OLVColumn olvColCounts;
        private BrightIdeasSoftware.OLVColumn olvColCPS;
        private BrightIdeasSoftware.OLVColumn olvColSpikeFactor;
        private BrightIdeasSoftware.OLVColumn olvColCurrentSpike;
        private BrightIdeasSoftware.OLVColumn olvColCurrentError;
        private BrightIdeasSoftware.OLVColumn olvColNoiseLeft;
        private BrightIdeasSoftware.OLVColumn olvColNoiseRight;
        private BrightIdeasSoftware.OLVColumn olvColIsSpike;
        private BrightIdeasSoftware.OLVColumn olvColIsInvalidSpike;
        private BrightIdeasSoftware.OLVColumn olvColProgress;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.ComboBox comboBoxMass;
        private System.Windows.Forms.ComboBox comboBoxLevel;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Label labelSummary;
        private System.Windows.Forms.ToolStripButton tsbClose;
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
            this.olvDebugRows = new BrightIdeasSoftware.ObjectListView();
            this.olvColSweep = new BrightIdeasSoftware.OLVColumn();
            this.olvColTime = new BrightIdeasSoftware.OLVColumn();
            this.olvColCounts = new BrightIdeasSoftware.OLVColumn();
            this.olvColCPS = new BrightIdeasSoftware.OLVColumn();
            this.olvColSpikeFactor = new BrightIdeasSoftware.OLVColumn();
            this.olvColCurrentSpike = new BrightIdeasSoftware.OLVColumn();
            this.olvColCurrentError = new BrightIdeasSoftware.OLVColumn();
            this.olvColNoiseLeft = new BrightIdeasSoftware.OLVColumn();
            this.olvColNoiseRight = new BrightIdeasSoftware.OLVColumn();
            this.olvColIsSpike = new BrightIdeasSoftware.OLVColumn();
            this.olvColIsInvalidSpike = new BrightIdeasSoftware.OLVColumn();
            this.olvColProgress = new BrightIdeasSoftware.OLVColumn();
            this.panelTop = new System.Windows.Forms.Panel();
            this.comboBoxMass = new System.Windows.Forms.ComboBox();
            this.comboBoxLevel = new System.Windows.Forms.ComboBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.labelSummary = new System.Windows.Forms.Label();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip1.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.olvDebugRows.SuspendLayout();
            this.SuspendLayout();
            // 
            // olvDebugRows
            // 
            this.olvDebugRows.AllColumns.Add(this.olvColSweep);
            this.olvDebugRows.AllColumns.Add(this.olvColTime);
            this.olvDebugRows.AllColumns.Add(this.olvColCounts);
            this.olvDebugRows.AllColumns.Add(this.olvColCPS);
            this.olvDebugRows.AllColumns.Add(this.olvColSpikeFactor);
            this.olvDebugRows.AllColumns.Add(this.olvColCurrentSpike);
            this.olvDebugRows.AllColumns.Add(this.olvColCurrentError);
            this.olvDebugRows.AllColumns.Add(this.olvColNoiseLeft);
            this.olvDebugRows.AllColumns.Add(this.olvColNoiseRight);
            this.olvDebugRows.AllColumns.Add(this.olvColIsSpike);
            this.olvDebugRows.AllColumns.Add(this.olvColIsInvalidSpike);
            this.olvDebugRows.AllColumns.Add(this.olvColProgress);
            this.olvDebugRows.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColSweep,
            this.olvColTime,
            this.olvColCounts,
            this.olvColCPS,
            this.olvColSpikeFactor,
            this.olvColCurrentSpike,
            this.olvColCurrentError,
            this.olvColNoiseLeft,
            this.olvColNoiseRight,
            this.olvColIsSpike,
            this.olvColIsInvalidSpike,
            this.olvColProgress});
            this.olvDebugRows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvDebugRows.FullRowSelect = true;
            this.olvDebugRows.HideSelection = false;
            this.olvDebugRows.Location = new System.Drawing.Point(0, 39);
            this.olvDebugRows.Name = "olvDebugRows";
            this.olvDebugRows.ShowGroups = false;
            this.olvDebugRows.Size = new System.Drawing.Size(984, 583);
            this.olvDebugRows.TabIndex = 0;
            this.olvDebugRows.UseCompatibleStateImageBehavior = false;
            this.olvDebugRows.View = System.Windows.Forms.View.Details;
            // 
            // olvColSweep
            // 
            this.olvColSweep.AspectName = "ProjectSweepNum";
            this.olvColSweep.IsEditable = false;
            this.olvColSweep.Text = "Sweep";
            this.olvColSweep.Width = 60;
            // 
            // olvColTime
            // 
            this.olvColTime.AspectName = "TimePoint";
            this.olvColTime.IsEditable = false;
            this.olvColTime.Text = "Time (s)";
            this.olvColTime.Width = 80;
            // 
            // olvColCounts
            // 
            this.olvColCounts.AspectName = "Counts";
            this.olvColCounts.IsEditable = false;
            this.olvColCounts.Text = "Counts";
            this.olvColCounts.Width = 70;
            // 
            // olvColCPS
            // 
            this.olvColCPS.AspectName = "CPS";
            this.olvColCPS.IsEditable = false;
            this.olvColCPS.Text = "CPS";
            this.olvColCPS.Width = 80;
            // 
            // olvColSpikeFactor
            // 
            this.olvColSpikeFactor.AspectName = "SpikeFactor";
            this.olvColSpikeFactor.IsEditable = false;
            this.olvColSpikeFactor.Text = "Spike Factor";
            this.olvColSpikeFactor.Width = 80;
            // 
            // olvColCurrentSpike
            // 
            this.olvColCurrentSpike.AspectName = "Current_Spike";
            this.olvColCurrentSpike.IsEditable = false;
            this.olvColCurrentSpike.Text = "Spike";
            this.olvColCurrentSpike.Width = 70;
            // 
            // olvColCurrentError
            // 
            this.olvColCurrentError.AspectName = "Current_Error";
            this.olvColCurrentError.IsEditable = false;
            this.olvColCurrentError.Text = "Error";
            this.olvColCurrentError.Width = 70;
            // 
            // olvColNoiseLeft
            // 
            this.olvColNoiseLeft.AspectName = "NoiseLeft";
            this.olvColNoiseLeft.IsEditable = false;
            this.olvColNoiseLeft.Text = "Noise Left";
            this.olvColNoiseLeft.Width = 70;
            // 
            // olvColNoiseRight
            // 
            this.olvColNoiseRight.AspectName = "NoiseRight";
            this.olvColNoiseRight.IsEditable = false;
            this.olvColNoiseRight.Text = "Noise Right";
            this.olvColNoiseRight.Width = 70;
            // 
            // olvColIsSpike
            // 
            this.olvColIsSpike.AspectName = "IsSpike";
            this.olvColIsSpike.IsEditable = false;
            this.olvColIsSpike.Text = "Is Spike";
            this.olvColIsSpike.Width = 60;
            // 
            // olvColIsInvalidSpike
            // 
            this.olvColIsInvalidSpike.AspectName = "IsInvalidSpike";
            this.olvColIsInvalidSpike.IsEditable = false;
            this.olvColIsInvalidSpike.Text = "Invalid Spike";
            this.olvColIsInvalidSpike.Width = 80;
            // 
            // olvColProgress
            // 
            this.olvColProgress.AspectName = "Progress";
            this.olvColProgress.IsEditable = false;
            this.olvColProgress.Text = "Progress";
            this.olvColProgress.Width = 100;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.comboBoxMass);
            this.panelTop.Controls.Add(this.comboBoxLevel);
            this.panelTop.Controls.Add(this.buttonRun);
            this.panelTop.Controls.Add(this.labelSummary);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(984, 39);
            this.panelTop.TabIndex = 2;
            // 
            // comboBoxMass
            // 
            this.comboBoxMass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMass.Location = new System.Drawing.Point(12, 9);
            this.comboBoxMass.Name = "comboBoxMass";
            this.comboBoxMass.Size = new System.Drawing.Size(120, 21);
            this.comboBoxMass.TabIndex = 0;
            this.comboBoxMass.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // comboBoxLevel
            // 
            this.comboBoxLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLevel.Location = new System.Drawing.Point(142, 9);
            this.comboBoxLevel.Name = "comboBoxLevel";
            this.comboBoxLevel.Size = new System.Drawing.Size(280, 21);
            this.comboBoxLevel.TabIndex = 1;
            this.comboBoxLevel.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(432, 8);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(110, 23);
            this.buttonRun.TabIndex = 2;
            this.buttonRun.Text = "Run Detection";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // labelSummary
            // 
            this.labelSummary.AutoSize = true;
            this.labelSummary.Location = new System.Drawing.Point(552, 13);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(0, 13);
            this.labelSummary.TabIndex = 3;
            // 
            // tsbClose
            // 
            this.tsbClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbClose.AutoToolTip = false;
            this.tsbClose.Image = LorsaNor_Icons_v1.ActionConfirm_32;
            this.tsbClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Size = new System.Drawing.Size(70, 36);
            this.tsbClose.Text = "Close";
            this.tsbClose.Click += new System.EventHandler(this.ClickButtonClose);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 622);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(984, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // SpikeDebugForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.olvDebugRows);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "SpikeDebugForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Debug Spike Detection";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.olvDebugRows.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
