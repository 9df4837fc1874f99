namespace LorsaNor.Processing
{
    partial class DownHoleFractPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownHoleFractPanel));
            this.flpTraces = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbShowAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCorrectedOriginal = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbInterpolateDrift = new System.Windows.Forms.ToolStripButton();
            this.tsbGenerateAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbGenerateModelsForQS = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbShowMovingAverage = new System.Windows.Forms.ToolStripButton();
            this.tstbWindowSize = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMakeSmaller = new System.Windows.Forms.ToolStripButton();
            this.tsbMakeLarger = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new LorsaNor.Helpers.EnhancedTabControl();
            this.tpTraceElements = new System.Windows.Forms.TabPage();
            this.tpUPb = new System.Windows.Forms.TabPage();
            this.flpUPb = new System.Windows.Forms.FlowLayoutPanel();
            this.tpQuantRatios = new System.Windows.Forms.TabPage();
            this.flpQuantRatios = new System.Windows.Forms.FlowLayoutPanel();
            this.quantSetupChooser1 = new LorsaNor.QuantSetupChooser();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpTraceElements.SuspendLayout();
            this.tpUPb.SuspendLayout();
            this.tpQuantRatios.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpTraces
            // 
            this.flpTraces.AutoScroll = true;
            this.flpTraces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpTraces.Location = new System.Drawing.Point(3, 3);
            this.flpTraces.Name = "flpTraces";
            this.flpTraces.Size = new System.Drawing.Size(1078, 280);
            this.flpTraces.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbShowAll,
            this.toolStripSeparator1,
            this.tsbCorrectedOriginal,
            this.toolStripSeparator2,
            this.tsbInterpolateDrift,
            this.tsbGenerateAll,
            this.toolStripSeparator4,
            this.tsbGenerateModelsForQS,
            this.toolStripSeparator3,
            this.tsbShowMovingAverage,
            this.tstbWindowSize,
            this.toolStripLabel1,
            this.toolStripSeparator5,
            this.tsbMakeSmaller,
            this.tsbMakeLarger});
            this.toolStrip1.Location = new System.Drawing.Point(0, 48);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1092, 39);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbShowAll
            // 
            this.tsbShowAll.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbShowAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbShowAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowAll.Name = "tsbShowAll";
            this.tsbShowAll.Size = new System.Drawing.Size(89, 36);
            this.tsbShowAll.Text = "Show All";
            this.tsbShowAll.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbCorrectedOriginal
            // 
            this.tsbCorrectedOriginal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbCorrectedOriginal.Image = ((System.Drawing.Image)(resources.GetObject("tsbCorrectedOriginal.Image")));
            this.tsbCorrectedOriginal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCorrectedOriginal.Name = "tsbCorrectedOriginal";
            this.tsbCorrectedOriginal.Size = new System.Drawing.Size(63, 36);
            this.tsbCorrectedOriginal.Text = "Corrected";
            this.tsbCorrectedOriginal.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbInterpolateDrift
            // 
            this.tsbInterpolateDrift.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbInterpolateDrift.Image = ((System.Drawing.Image)(resources.GetObject("tsbInterpolateDrift.Image")));
            this.tsbInterpolateDrift.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInterpolateDrift.Name = "tsbInterpolateDrift";
            this.tsbInterpolateDrift.Size = new System.Drawing.Size(68, 36);
            this.tsbInterpolateDrift.Text = "Interpolate";
            this.tsbInterpolateDrift.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // tsbGenerateAll
            // 
            this.tsbGenerateAll.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbGenerateAll.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbGenerateAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbGenerateAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGenerateAll.Name = "tsbGenerateAll";
            this.tsbGenerateAll.Size = new System.Drawing.Size(107, 36);
            this.tsbGenerateAll.Text = "Generate All";
            this.tsbGenerateAll.Click += new System.EventHandler(this.tsbGenerateAll_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbGenerateModelsForQS
            // 
            this.tsbGenerateModelsForQS.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbGenerateModelsForQS.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbGenerateModelsForQS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbGenerateModelsForQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGenerateModelsForQS.Name = "tsbGenerateModelsForQS";
            this.tsbGenerateModelsForQS.Size = new System.Drawing.Size(90, 36);
            this.tsbGenerateModelsForQS.Text = "Generate";
            this.tsbGenerateModelsForQS.Click += new System.EventHandler(this.tsbGenerateForQS_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbShowMovingAverage
            // 
            this.tsbShowMovingAverage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbShowMovingAverage.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowMovingAverage.Image")));
            this.tsbShowMovingAverage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowMovingAverage.Name = "tsbShowMovingAverage";
            this.tsbShowMovingAverage.Size = new System.Drawing.Size(98, 36);
            this.tsbShowMovingAverage.Text = "Moving Average";
            this.tsbShowMovingAverage.Click += new System.EventHandler(this.tsbShowMovingAverage_Click);
            // 
            // tstbWindowSize
            // 
            this.tstbWindowSize.Name = "tstbWindowSize";
            this.tstbWindowSize.Size = new System.Drawing.Size(40, 39);
            this.tstbWindowSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tstbWindowSize_KeyDown);
            this.tstbWindowSize.Validating += new System.ComponentModel.CancelEventHandler(this.tstbWindowSize_Validating);
            this.tstbWindowSize.Validated += new System.EventHandler(this.tstbWindowSize_Validated);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(12, 36);
            this.toolStripLabel1.Text = "s";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMakeSmaller
            // 
            this.tsbMakeSmaller.Image = LorsaNor_Icons_v1.ZoomOut_32;
            this.tsbMakeSmaller.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMakeSmaller.Name = "tsbMakeSmaller";
            this.tsbMakeSmaller.Size = new System.Drawing.Size(74, 36);
            this.tsbMakeSmaller.Text = "Smaller";
            this.tsbMakeSmaller.Click += new System.EventHandler(this.tsbMakeSmaller_Click);
            // 
            // tsbMakeLarger
            // 
            this.tsbMakeLarger.Image = LorsaNor_Icons_v1.ZoomIn_32;
            this.tsbMakeLarger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMakeLarger.Name = "tsbMakeLarger";
            this.tsbMakeLarger.Size = new System.Drawing.Size(68, 36);
            this.tsbMakeLarger.Text = "Larger";
            this.tsbMakeLarger.Click += new System.EventHandler(this.tsbMakeLarger_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpTraceElements);
            this.tabControl1.Controls.Add(this.tpUPb);
            this.tabControl1.Controls.Add(this.tpQuantRatios);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 87);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 6);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.ShowToolTips = true;
            this.tabControl1.Size = new System.Drawing.Size(1092, 318);
            this.tabControl1.TabIndex = 2;
            // 
            // tpTraceElements
            // 
            this.tpTraceElements.Controls.Add(this.flpTraces);
            this.tpTraceElements.Location = new System.Drawing.Point(4, 28);
            this.tpTraceElements.Name = "tpTraceElements";
            this.tpTraceElements.Padding = new System.Windows.Forms.Padding(3);
            this.tpTraceElements.Size = new System.Drawing.Size(1084, 286);
            this.tpTraceElements.TabIndex = 0;
            this.tpTraceElements.Text = "Traces";
            this.tpTraceElements.UseVisualStyleBackColor = true;
            // 
            // tpUPb
            // 
            this.tpUPb.Controls.Add(this.flpUPb);
            this.tpUPb.Location = new System.Drawing.Point(4, 28);
            this.tpUPb.Name = "tpUPb";
            this.tpUPb.Padding = new System.Windows.Forms.Padding(3);
            this.tpUPb.Size = new System.Drawing.Size(1084, 286);
            this.tpUPb.TabIndex = 1;
            this.tpUPb.Text = "UPb Dating";
            this.tpUPb.UseVisualStyleBackColor = true;
            // 
            // flpUPb
            // 
            this.flpUPb.AutoScroll = true;
            this.flpUPb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpUPb.Location = new System.Drawing.Point(3, 3);
            this.flpUPb.Name = "flpUPb";
            this.flpUPb.Size = new System.Drawing.Size(1078, 280);
            this.flpUPb.TabIndex = 1;
            // 
            // tpQuantRatios
            // 
            this.tpQuantRatios.Controls.Add(this.flpQuantRatios);
            this.tpQuantRatios.Location = new System.Drawing.Point(4, 28);
            this.tpQuantRatios.Name = "tpQuantRatios";
            this.tpQuantRatios.Padding = new System.Windows.Forms.Padding(3);
            this.tpQuantRatios.Size = new System.Drawing.Size(1084, 286);
            this.tpQuantRatios.TabIndex = 2;
            this.tpQuantRatios.Text = "Quant Ratios";
            this.tpQuantRatios.UseVisualStyleBackColor = true;
            // 
            // flpQuantRatios
            // 
            this.flpQuantRatios.AutoScroll = true;
            this.flpQuantRatios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpQuantRatios.Location = new System.Drawing.Point(3, 3);
            this.flpQuantRatios.Name = "flpQuantRatios";
            this.flpQuantRatios.Size = new System.Drawing.Size(1078, 280);
            this.flpQuantRatios.TabIndex = 2;
            // 
            // quantSetupChooser1
            // 
            this.quantSetupChooser1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.quantSetupChooser1.Dock = System.Windows.Forms.DockStyle.Top;
            this.quantSetupChooser1.Location = new System.Drawing.Point(0, 0);
            this.quantSetupChooser1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.quantSetupChooser1.Name = "quantSetupChooser1";
            this.quantSetupChooser1.Size = new System.Drawing.Size(1092, 48);
            this.quantSetupChooser1.TabIndex = 3;
            // 
            // DownHoleFractPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.quantSetupChooser1);
            this.Name = "DownHoleFractPanel";
            this.Size = new System.Drawing.Size(1092, 405);
            this.SizeChanged += new System.EventHandler(this.DownHoleFractPanel_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpTraceElements.ResumeLayout(false);
            this.tpUPb.ResumeLayout(false);
            this.tpQuantRatios.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flpTraces;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbShowAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbCorrectedOriginal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbInterpolateDrift;
        private System.Windows.Forms.ToolStripButton tsbGenerateModelsForQS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbShowMovingAverage;
        private System.Windows.Forms.ToolStripTextBox tstbWindowSize;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private Helpers.EnhancedTabControl tabControl1;
        private System.Windows.Forms.TabPage tpTraceElements;
        private System.Windows.Forms.TabPage tpUPb;
        private System.Windows.Forms.FlowLayoutPanel flpUPb;
        private System.Windows.Forms.TabPage tpQuantRatios;
        private System.Windows.Forms.FlowLayoutPanel flpQuantRatios;
        private QuantSetupChooser quantSetupChooser1;
        private System.Windows.Forms.ToolStripButton tsbGenerateAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbMakeSmaller;
        private System.Windows.Forms.ToolStripButton tsbMakeLarger;
    }
}
