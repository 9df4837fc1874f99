namespace LorsaNor.Processing.AAS
{
    partial class AASTuneQSPanel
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mopGeneral = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            this.gbTuningHistory = new System.Windows.Forms.GroupBox();
            this.tbTuneHistory = new System.Windows.Forms.TextBox();
            this.tpMajElSignal = new System.Windows.Forms.TabPage();
            this.mopMajElements = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            this.gbSingleParam = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.tpMajElConc = new System.Windows.Forms.TabPage();
            this.cocMajElements = new LorsaNor.QuantSetups.CompositionRuleConfigurator();
            this.tpTraceElements = new System.Windows.Forms.TabPage();
            this.mopTraceElements = new LorsaNor.SettingsAndOptions.ModularOptionsPanel();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tsbTuneSingleParam = new System.Windows.Forms.ToolStripButton();
            this.tsbEnabled = new System.Windows.Forms.ToolStripButton();
            this.tabControl1.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbTuningHistory.SuspendLayout();
            this.tpMajElSignal.SuspendLayout();
            this.gbSingleParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.tpMajElConc.SuspendLayout();
            this.tpTraceElements.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpGeneral);
            this.tabControl1.Controls.Add(this.tpMajElSignal);
            this.tabControl1.Controls.Add(this.tpMajElConc);
            this.tabControl1.Controls.Add(this.tpTraceElements);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 39);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(830, 517);
            this.tabControl1.TabIndex = 17;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.splitContainer1);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(12);
            this.tpGeneral.Size = new System.Drawing.Size(822, 491);
            this.tpGeneral.TabIndex = 3;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(12, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mopGeneral);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gbTuningHistory);
            this.splitContainer1.Size = new System.Drawing.Size(798, 467);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 16;
            // 
            // mopGeneral
            // 
            this.mopGeneral.AutoScroll = true;
            this.mopGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mopGeneral.Location = new System.Drawing.Point(0, 0);
            this.mopGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.mopGeneral.Name = "mopGeneral";
            this.mopGeneral.Padding = new System.Windows.Forms.Padding(6);
            this.mopGeneral.Size = new System.Drawing.Size(798, 233);
            this.mopGeneral.TabIndex = 14;
            // 
            // gbTuningHistory
            // 
            this.gbTuningHistory.Controls.Add(this.tbTuneHistory);
            this.gbTuningHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTuningHistory.Location = new System.Drawing.Point(0, 0);
            this.gbTuningHistory.Name = "gbTuningHistory";
            this.gbTuningHistory.Padding = new System.Windows.Forms.Padding(12);
            this.gbTuningHistory.Size = new System.Drawing.Size(798, 230);
            this.gbTuningHistory.TabIndex = 15;
            this.gbTuningHistory.TabStop = false;
            this.gbTuningHistory.Text = "Tuning History";
            // 
            // tbTuneHistory
            // 
            this.tbTuneHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbTuneHistory.Location = new System.Drawing.Point(12, 25);
            this.tbTuneHistory.Multiline = true;
            this.tbTuneHistory.Name = "tbTuneHistory";
            this.tbTuneHistory.ReadOnly = true;
            this.tbTuneHistory.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbTuneHistory.Size = new System.Drawing.Size(774, 193);
            this.tbTuneHistory.TabIndex = 0;
            // 
            // tpMajElSignal
            // 
            this.tpMajElSignal.Controls.Add(this.mopMajElements);
            this.tpMajElSignal.Controls.Add(this.gbSingleParam);
            this.tpMajElSignal.Location = new System.Drawing.Point(4, 22);
            this.tpMajElSignal.Name = "tpMajElSignal";
            this.tpMajElSignal.Padding = new System.Windows.Forms.Padding(12);
            this.tpMajElSignal.Size = new System.Drawing.Size(822, 491);
            this.tpMajElSignal.TabIndex = 0;
            this.tpMajElSignal.Text = "Stage 1";
            this.tpMajElSignal.UseVisualStyleBackColor = true;
            // 
            // mopMajElements
            // 
            this.mopMajElements.AutoScroll = true;
            this.mopMajElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mopMajElements.Location = new System.Drawing.Point(12, 97);
            this.mopMajElements.Margin = new System.Windows.Forms.Padding(0);
            this.mopMajElements.Name = "mopMajElements";
            this.mopMajElements.Padding = new System.Windows.Forms.Padding(6);
            this.mopMajElements.Size = new System.Drawing.Size(798, 382);
            this.mopMajElements.TabIndex = 12;
            // 
            // gbSingleParam
            // 
            this.gbSingleParam.Controls.Add(this.label2);
            this.gbSingleParam.Controls.Add(this.label1);
            this.gbSingleParam.Controls.Add(this.numericUpDown1);
            this.gbSingleParam.Controls.Add(this.trackBar1);
            this.gbSingleParam.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSingleParam.Location = new System.Drawing.Point(12, 12);
            this.gbSingleParam.Name = "gbSingleParam";
            this.gbSingleParam.Size = new System.Drawing.Size(798, 85);
            this.gbSingleParam.TabIndex = 14;
            this.gbSingleParam.TabStop = false;
            this.gbSingleParam.Text = "Amount of Change to Accept";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(724, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Accept More";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(82, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Accept Less";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(6, 34);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(70, 20);
            this.numericUpDown1.TabIndex = 1;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // trackBar1
            // 
            this.trackBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar1.Location = new System.Drawing.Point(82, 34);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(710, 45);
            this.trackBar1.TabIndex = 0;
            this.trackBar1.Value = 10;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            // 
            // tpMajElConc
            // 
            this.tpMajElConc.Controls.Add(this.cocMajElements);
            this.tpMajElConc.Location = new System.Drawing.Point(4, 22);
            this.tpMajElConc.Name = "tpMajElConc";
            this.tpMajElConc.Padding = new System.Windows.Forms.Padding(12);
            this.tpMajElConc.Size = new System.Drawing.Size(822, 491);
            this.tpMajElConc.TabIndex = 1;
            this.tpMajElConc.Text = "Stage 2";
            this.tpMajElConc.UseVisualStyleBackColor = true;
            // 
            // cocMajElements
            // 
            this.cocMajElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cocMajElements.Location = new System.Drawing.Point(12, 12);
            this.cocMajElements.Name = "cocMajElements";
            this.cocMajElements.Size = new System.Drawing.Size(798, 467);
            this.cocMajElements.TabIndex = 0;
            // 
            // tpTraceElements
            // 
            this.tpTraceElements.Controls.Add(this.mopTraceElements);
            this.tpTraceElements.Location = new System.Drawing.Point(4, 22);
            this.tpTraceElements.Name = "tpTraceElements";
            this.tpTraceElements.Padding = new System.Windows.Forms.Padding(12);
            this.tpTraceElements.Size = new System.Drawing.Size(822, 491);
            this.tpTraceElements.TabIndex = 2;
            this.tpTraceElements.Text = "Stage 3";
            this.tpTraceElements.UseVisualStyleBackColor = true;
            // 
            // mopTraceElements
            // 
            this.mopTraceElements.AutoScroll = true;
            this.mopTraceElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mopTraceElements.Location = new System.Drawing.Point(12, 12);
            this.mopTraceElements.Margin = new System.Windows.Forms.Padding(0);
            this.mopTraceElements.Name = "mopTraceElements";
            this.mopTraceElements.Padding = new System.Windows.Forms.Padding(6);
            this.mopTraceElements.Size = new System.Drawing.Size(798, 467);
            this.mopTraceElements.TabIndex = 13;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbTuneSingleParam,
            this.tsbEnabled});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(830, 39);
            this.toolStrip2.TabIndex = 16;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // tsbTuneSingleParam
            // 
            this.tsbTuneSingleParam.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbTuneSingleParam.Image = LorsaNor.LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbTuneSingleParam.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbTuneSingleParam.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTuneSingleParam.Name = "tsbTuneSingleParam";
            this.tsbTuneSingleParam.Size = new System.Drawing.Size(111, 36);
            this.tsbTuneSingleParam.Text = "Tune Stage 1";
            this.tsbTuneSingleParam.Click += new System.EventHandler(this.tsbTuneSingleParam_Click);
            // 
            // tsbEnabled
            // 
            this.tsbEnabled.Image = LorsaNor.LorsaNor_Icons_v1.CheckTrue_32;
            this.tsbEnabled.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbEnabled.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbEnabled.Name = "tsbEnabled";
            this.tsbEnabled.Size = new System.Drawing.Size(85, 36);
            this.tsbEnabled.Text = "Enabled";
            this.tsbEnabled.Click += new System.EventHandler(this.tsbEnabled_Click);
            // 
            // AASTuneQSPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip2);
            this.Name = "AASTuneQSPanel";
            this.Size = new System.Drawing.Size(830, 556);
            this.tabControl1.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.gbTuningHistory.ResumeLayout(false);
            this.gbTuningHistory.PerformLayout();
            this.tpMajElSignal.ResumeLayout(false);
            this.gbSingleParam.ResumeLayout(false);
            this.gbSingleParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.tpMajElConc.ResumeLayout(false);
            this.tpTraceElements.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpMajElSignal;
        private LorsaNor.SettingsAndOptions.ModularOptionsPanel mopMajElements;
        private System.Windows.Forms.GroupBox gbSingleParam;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.TabPage tpMajElConc;
        private LorsaNor.QuantSetups.CompositionRuleConfigurator cocMajElements;
        private System.Windows.Forms.TabPage tpTraceElements;
        private LorsaNor.SettingsAndOptions.ModularOptionsPanel mopTraceElements;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton tsbTuneSingleParam;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tpGeneral;
        private LorsaNor.SettingsAndOptions.ModularOptionsPanel mopGeneral;
        private System.Windows.Forms.ToolStripButton tsbEnabled;
        private System.Windows.Forms.GroupBox gbTuningHistory;
        private System.Windows.Forms.TextBox tbTuneHistory;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
