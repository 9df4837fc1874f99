namespace LorsaNor.SRMs
{
    partial class SRMeditform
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
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
			this.srMeditpanel1 = new LorsaNor.SRMs.SRMeditpanel();
			this.toolStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip2
			// 
			this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton10,
            this.toolStripButton11,
            this.toolStripSeparator3,
            this.toolStripButton12});
			this.toolStrip2.Location = new System.Drawing.Point(0, 523);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(784, 39);
			this.toolStrip2.TabIndex = 11;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// toolStripButton10
			// 
			this.toolStripButton10.Image = LorsaNor_Icons_v1.ActionCancel_32;
			this.toolStripButton10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton10.Name = "toolStripButton10";
			this.toolStripButton10.Size = new System.Drawing.Size(79, 36);
			this.toolStripButton10.Text = "Cancel";
			this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
			// 
			// toolStripButton11
			// 
			this.toolStripButton11.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButton11.Image = LorsaNor_Icons_v1.ActionConfirm_32;
			this.toolStripButton11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton11.Name = "toolStripButton11";
			this.toolStripButton11.Size = new System.Drawing.Size(67, 36);
			this.toolStripButton11.Text = "Save";
			this.toolStripButton11.Click += new System.EventHandler(this.toolStripButton11_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripButton12
			// 
			this.toolStripButton12.Image = LorsaNor_Icons_v1.ActionRevert_32;
			this.toolStripButton12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton12.Name = "toolStripButton12";
			this.toolStripButton12.Size = new System.Drawing.Size(76, 36);
			this.toolStripButton12.Text = "Revert";
			this.toolStripButton12.Click += new System.EventHandler(this.toolStripButton12_Click);
			// 
			// srMeditpanel1
			// 
			this.srMeditpanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.srMeditpanel1.Location = new System.Drawing.Point(0, 0);
			this.srMeditpanel1.Name = "srMeditpanel1";
			this.srMeditpanel1.Size = new System.Drawing.Size(784, 523);
			this.srMeditpanel1.TabIndex = 12;
			// 
			// SRMeditform
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 562);
			this.Controls.Add(this.srMeditpanel1);
			this.Controls.Add(this.toolStrip2);
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "SRMeditform";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Reference Materials";
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripButton toolStripButton11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton12;
        private LorsaNor.SRMs.SRMeditpanel srMeditpanel1;
    }
}
