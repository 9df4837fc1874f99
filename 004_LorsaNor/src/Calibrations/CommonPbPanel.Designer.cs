namespace LorsaNor.Calibrations
{
    partial class CommonPbPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonPbPanel));
            this.quantSetupChooser1 = new QuantSetupChooser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbRemoveCPb_AllQSs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRemoveCPb_CurrentQS = new System.Windows.Forms.ToolStripButton();
            this.tsbShowAll = new System.Windows.Forms.ToolStripButton();
            this.tsbShowAllSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.tsbMakeSmaller = new System.Windows.Forms.ToolStripButton();
            this.tsbMakeLarger = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRatios = new System.Windows.Forms.ToolStripButton();
            this.tsbMasses = new System.Windows.Forms.ToolStripButton();
            this.lblNoCommonLead = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tsbModelType = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // quantSetupChooser1
            // 
            this.quantSetupChooser1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.quantSetupChooser1.Dock = System.Windows.Forms.DockStyle.Top;
            this.quantSetupChooser1.Location = new System.Drawing.Point(0, 0);
            this.quantSetupChooser1.Name = "quantSetupChooser1";
            this.quantSetupChooser1.Size = new System.Drawing.Size(1187, 35);
            this.quantSetupChooser1.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRemoveCPb_AllQSs,
            this.toolStripSeparator1,
            this.tsbRemoveCPb_CurrentQS,
            this.tsbShowAll,
            this.tsbShowAllSeparator,
            this.tsbMakeSmaller,
            this.tsbMakeLarger,
            this.toolStripSeparator2,
            this.tsbRatios,
            this.tsbMasses,
            this.toolStripSeparator3,
            this.toolStripLabel1,
            this.tsbModelType});
            this.toolStrip1.Location = new System.Drawing.Point(0, 35);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1187, 39);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbRemoveCPb_AllQSs
            // 
            this.tsbRemoveCPb_AllQSs.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRemoveCPb_AllQSs.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbRemoveCPb_AllQSs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRemoveCPb_AllQSs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRemoveCPb_AllQSs.Name = "tsbRemoveCPb_AllQSs";
            this.tsbRemoveCPb_AllQSs.Size = new System.Drawing.Size(168, 36);
            this.tsbRemoveCPb_AllQSs.Text = "Remove Common Lead";
            this.tsbRemoveCPb_AllQSs.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbRemoveCPb_CurrentQS
            // 
            this.tsbRemoveCPb_CurrentQS.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRemoveCPb_CurrentQS.Image = LorsaNor_Icons_v1.AutomaticAction_32;
            this.tsbRemoveCPb_CurrentQS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbRemoveCPb_CurrentQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRemoveCPb_CurrentQS.Name = "tsbRemoveCPb_CurrentQS";
            this.tsbRemoveCPb_CurrentQS.Size = new System.Drawing.Size(196, 36);
            this.tsbRemoveCPb_CurrentQS.Text = "Remove Common Lead \"QS\"";
            this.tsbRemoveCPb_CurrentQS.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // tsbShowAll
            // 
            this.tsbShowAll.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbShowAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbShowAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowAll.Name = "tsbShowAll";
            this.tsbShowAll.Size = new System.Drawing.Size(89, 36);
            this.tsbShowAll.Text = "Show All";
            this.tsbShowAll.ToolTipText = "Show all charts";
            this.tsbShowAll.Click += new System.EventHandler(this.tsbShowAll_Click);
            // 
            // tsbShowAllSeparator
            // 
            this.tsbShowAllSeparator.Name = "tsbShowAllSeparator";
            this.tsbShowAllSeparator.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbMakeSmaller
            // 
            this.tsbMakeSmaller.Image = LorsaNor_Icons_v1.ZoomOut_32;
            this.tsbMakeSmaller.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMakeSmaller.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMakeSmaller.Name = "tsbMakeSmaller";
            this.tsbMakeSmaller.Size = new System.Drawing.Size(82, 36);
            this.tsbMakeSmaller.Text = "Smaller";
            this.tsbMakeSmaller.Click += new System.EventHandler(this.tsbMakeSmaller_Click);
            // 
            // tsbMakeLarger
            // 
            this.tsbMakeLarger.Image = LorsaNor_Icons_v1.ZoomIn_32;
            this.tsbMakeLarger.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbMakeLarger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMakeLarger.Name = "tsbMakeLarger";
            this.tsbMakeLarger.Size = new System.Drawing.Size(76, 36);
            this.tsbMakeLarger.Text = "Larger";
            this.tsbMakeLarger.Click += new System.EventHandler(this.tsbMakeLarger_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // tsbRatios
            // 
            this.tsbRatios.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRatios.Image = ((System.Drawing.Image)(resources.GetObject("tsbRatios.Image")));
            this.tsbRatios.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRatios.Name = "tsbRatios";
            this.tsbRatios.Size = new System.Drawing.Size(43, 36);
            this.tsbRatios.Text = "Ratios";
            this.tsbRatios.ToolTipText = "Show charts for CPb corrected ratios.";
            this.tsbRatios.Click += new System.EventHandler(this.tsbRatios_Click);
            // 
            // tsbMasses
            // 
            this.tsbMasses.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbMasses.Image = ((System.Drawing.Image)(resources.GetObject("tsbMasses.Image")));
            this.tsbMasses.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMasses.Name = "tsbMasses";
            this.tsbMasses.Size = new System.Drawing.Size(62, 36);
            this.tsbMasses.Text = "Mass CPS";
            this.tsbMasses.ToolTipText = "Show individual charts for each CPb corrected mass in CPS.";
            this.tsbMasses.Click += new System.EventHandler(this.tsbMasses_Click);
            // 
            // lblNoCommonLead
            // 
            this.lblNoCommonLead.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNoCommonLead.AutoSize = true;
            this.lblNoCommonLead.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoCommonLead.Location = new System.Drawing.Point(224, 234);
            this.lblNoCommonLead.Name = "lblNoCommonLead";
            this.lblNoCommonLead.Size = new System.Drawing.Size(192, 13);
            this.lblNoCommonLead.TabIndex = 5;
            this.lblNoCommonLead.Text = "No common lead correction for this QS.";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(25, 97);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(250, 99);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // tsbModelType
            // 
            this.tsbModelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsbModelType.Items.AddRange(new object[] {
            "207/206",
            "208",
            "204"});
            this.tsbModelType.Name = "tsbModelType";
            this.tsbModelType.Size = new System.Drawing.Size(121, 39);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(56, 36);
            this.toolStripLabel1.Text = "Removal:";
            // 
            // CommonPbPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblNoCommonLead);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.quantSetupChooser1);
            this.Name = "CommonPbPanel";
            this.Size = new System.Drawing.Size(1187, 480);
            this.SizeChanged += new System.EventHandler(this.CommonPbPanel_SizeChanged);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private QuantSetupChooser quantSetupChooser1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbRemoveCPb_AllQSs;
        private System.Windows.Forms.Label lblNoCommonLead;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbRemoveCPb_CurrentQS;
        private System.Windows.Forms.ToolStripButton tsbMakeSmaller;
        private System.Windows.Forms.ToolStripButton tsbMakeLarger;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbRatios;
        private System.Windows.Forms.ToolStripButton tsbMasses;
        private System.Windows.Forms.ToolStripSeparator tsbShowAllSeparator;
        private System.Windows.Forms.ToolStripButton tsbShowAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripComboBox tsbModelType;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
