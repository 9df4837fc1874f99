namespace LorsaNor
{
    partial class QuantSetupChooser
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
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tsbPrevQS = new System.Windows.Forms.ToolStripButton();
            this.tscbQSes = new System.Windows.Forms.ToolStripComboBox();
            this.tsbNextQS = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tsbPrevQS,
            this.tscbQSes,
            this.tsbNextQS,
            this.toolStripSeparator3});
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(844, 39);
            this.tsMain.TabIndex = 1;
            this.tsMain.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(34, 36);
            this.toolStripLabel1.Text = "QS:";
            // 
            // tsbPrevQS
            // 
            this.tsbPrevQS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrevQS.Image = LorsaNor_Icons_v1.GoToLeft_32;
            this.tsbPrevQS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbPrevQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrevQS.Name = "tsbPrevQS";
            this.tsbPrevQS.Size = new System.Drawing.Size(36, 36);
            this.tsbPrevQS.Text = "Previous QS";
            this.tsbPrevQS.ToolTipText = "Previous QS";
            this.tsbPrevQS.Click += new System.EventHandler(this.tsbPrevQS_Click);
            // 
            // tscbQSes
            // 
            this.tscbQSes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbQSes.Name = "tscbQSes";
            this.tscbQSes.Size = new System.Drawing.Size(180, 39);
            this.tscbQSes.SelectedIndexChanged += new System.EventHandler(this.tscbQSes_SelectedIndexChanged);
            // 
            // tsbNextQS
            // 
            this.tsbNextQS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNextQS.Image = LorsaNor_Icons_v1.GoToRight_32;
            this.tsbNextQS.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbNextQS.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNextQS.Name = "tsbNextQS";
            this.tsbNextQS.Size = new System.Drawing.Size(36, 36);
            this.tsbNextQS.Text = "Next QS";
            this.tsbNextQS.ToolTipText = "Next QS";
            this.tsbNextQS.Click += new System.EventHandler(this.tsbNextQS_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // QuantSetupChooser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tsMain);
            this.Name = "QuantSetupChooser";
            this.Size = new System.Drawing.Size(844, 94);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbPrevQS;
        private System.Windows.Forms.ToolStripComboBox tscbQSes;
        private System.Windows.Forms.ToolStripButton tsbNextQS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
