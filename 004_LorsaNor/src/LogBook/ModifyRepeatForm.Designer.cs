namespace LorsaNor.LogBook
{
    partial class ModifyRepeatForm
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
            this.nudGap = new System.Windows.Forms.NumericUpDown();
            this.rbToEnd = new System.Windows.Forms.RadioButton();
            this.rbNumberOfTimes = new System.Windows.Forms.RadioButton();
            this.nudRepeats = new System.Windows.Forms.NumericUpDown();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbCancel = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeats)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(156, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Gap between repeats (seconds):";
            // 
            // nudGap
            // 
            this.nudGap.DecimalPlaces = 3;
            this.nudGap.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.nudGap.Location = new System.Drawing.Point(190, 17);
            this.nudGap.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudGap.Name = "nudGap";
            this.nudGap.Size = new System.Drawing.Size(100, 20);
            this.nudGap.TabIndex = 1;
            // 
            // rbToEnd
            // 
            this.rbToEnd.AutoSize = true;
            this.rbToEnd.Checked = true;
            this.rbToEnd.Location = new System.Drawing.Point(15, 48);
            this.rbToEnd.Name = "rbToEnd";
            this.rbToEnd.Size = new System.Drawing.Size(160, 17);
            this.rbToEnd.TabIndex = 2;
            this.rbToEnd.TabStop = true;
            this.rbToEnd.Text = "Until the end";
            this.rbToEnd.UseVisualStyleBackColor = true;
            this.rbToEnd.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbNumberOfTimes
            // 
            this.rbNumberOfTimes.AutoSize = true;
            this.rbNumberOfTimes.Location = new System.Drawing.Point(15, 74);
            this.rbNumberOfTimes.Name = "rbNumberOfTimes";
            this.rbNumberOfTimes.Size = new System.Drawing.Size(106, 17);
            this.rbNumberOfTimes.TabIndex = 3;
            this.rbNumberOfTimes.Text = "Number of times:";
            this.rbNumberOfTimes.UseVisualStyleBackColor = true;
            this.rbNumberOfTimes.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // nudRepeats
            // 
            this.nudRepeats.Location = new System.Drawing.Point(190, 73);
            this.nudRepeats.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudRepeats.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudRepeats.Name = "nudRepeats";
            this.nudRepeats.Size = new System.Drawing.Size(100, 20);
            this.nudRepeats.TabIndex = 4;
            this.nudRepeats.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCancel,
            this.tsbSave});
            this.toolStrip1.Location = new System.Drawing.Point(0, 106);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(304, 39);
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
            // ModifyRepeatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 145);
            this.Controls.Add(this.nudRepeats);
            this.Controls.Add(this.rbNumberOfTimes);
            this.Controls.Add(this.rbToEnd);
            this.Controls.Add(this.nudGap);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyRepeatForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Repeat";
            ((System.ComponentModel.ISupportInitialize)(this.nudGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRepeats)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudGap;
        private System.Windows.Forms.RadioButton rbToEnd;
        private System.Windows.Forms.RadioButton rbNumberOfTimes;
        private System.Windows.Forms.NumericUpDown nudRepeats;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbCancel;
        private System.Windows.Forms.ToolStripButton tsbSave;
    }
}
