namespace LorsaNor.LogBook
{
    partial class ModifyEditForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.nudStart = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudEnd = new System.Windows.Forms.NumericUpDown();
            this.lblDataRange = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbCancel = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEnd)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start (seconds):";
            // 
            // nudStart
            // 
            this.nudStart.DecimalPlaces = 3;
            this.nudStart.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudStart.Location = new System.Drawing.Point(150, 17);
            this.nudStart.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudStart.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(120, 20);
            this.nudStart.TabIndex = 1;
            this.nudStart.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "End (seconds):";
            // 
            // nudEnd
            // 
            this.nudEnd.DecimalPlaces = 3;
            this.nudEnd.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudEnd.Location = new System.Drawing.Point(150, 43);
            this.nudEnd.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudEnd.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.nudEnd.Name = "nudEnd";
            this.nudEnd.Size = new System.Drawing.Size(120, 20);
            this.nudEnd.TabIndex = 3;
            this.nudEnd.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // lblDataRange
            // 
            this.lblDataRange.AutoSize = true;
            this.lblDataRange.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblDataRange.Location = new System.Drawing.Point(12, 72);
            this.lblDataRange.Name = "lblDataRange";
            this.lblDataRange.Size = new System.Drawing.Size(70, 13);
            this.lblDataRange.TabIndex = 4;
            this.lblDataRange.Text = "Project data:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCancel,
            this.tsbSave});
            this.toolStrip1.Location = new System.Drawing.Point(0, 98);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(284, 39);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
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
            this.tsbCancel.Click += new System.EventHandler(this.tsbCancel_Click);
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
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // ModifyEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 137);
            this.Controls.Add(this.lblDataRange);
            this.Controls.Add(this.nudEnd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudStart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Edit";
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEnd)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudEnd;
        private System.Windows.Forms.Label lblDataRange;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbCancel;
        private System.Windows.Forms.ToolStripButton tsbSave;
    }
}
