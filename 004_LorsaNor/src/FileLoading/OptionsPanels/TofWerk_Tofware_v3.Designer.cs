namespace LorsaNor.FileLoading.OptionsPanels
{
    partial class TofWerk_Tofware_v3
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
            this.components = new System.ComponentModel.Container();
            this.lblTriggering = new System.Windows.Forms.Label();
            this.cboTriggering = new System.Windows.Forms.ComboBox();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.nudThreshold = new System.Windows.Forms.NumericUpDown();
            this.cbAbridge = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.nudThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTriggering
            // 
            this.lblTriggering.AutoSize = true;
            this.lblTriggering.Location = new System.Drawing.Point(3, 6);
            this.lblTriggering.Name = "lblTriggering";
            this.lblTriggering.Size = new System.Drawing.Size(57, 13);
            this.lblTriggering.TabIndex = 0;
            this.lblTriggering.Text = "Triggering:";
            // 
            // cboTriggering
            // 
            this.cboTriggering.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTriggering.FormattingEnabled = true;
            this.cboTriggering.Location = new System.Drawing.Point(150, 3);
            this.cboTriggering.Name = "cboTriggering";
            this.cboTriggering.Size = new System.Drawing.Size(147, 21);
            this.cboTriggering.TabIndex = 1;
            this.cboTriggering.SelectedIndexChanged += new System.EventHandler(this.cboTriggering_SelectedIndexChanged);
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(3, 33);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(136, 13);
            this.lblThreshold.TabIndex = 2;
            this.lblThreshold.Text = "Sweep time precision (%):";
            // 
            // nudThreshold
            // 
            this.nudThreshold.DecimalPlaces = 3;
            this.nudThreshold.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nudThreshold.Location = new System.Drawing.Point(150, 30);
            this.nudThreshold.Name = "nudThreshold";
            this.nudThreshold.Size = new System.Drawing.Size(100, 20);
            this.nudThreshold.TabIndex = 3;
            this.nudThreshold.ValueChanged += new System.EventHandler(this.nudThreshold_ValueChanged);
            // 
            // cbAbridge
            // 
            this.cbAbridge.AutoSize = true;
            this.cbAbridge.Location = new System.Drawing.Point(3, 57);
            this.cbAbridge.Name = "cbAbridge";
            this.cbAbridge.Size = new System.Drawing.Size(205, 17);
            this.cbAbridge.TabIndex = 4;
            this.cbAbridge.Text = "Drop the sections that are not needed";
            this.cbAbridge.UseVisualStyleBackColor = true;
            this.cbAbridge.CheckedChanged += new System.EventHandler(this.cbAbridge_CheckedChanged);
            // 
            // TofWerk_Tofware_v3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbAbridge);
            this.Controls.Add(this.nudThreshold);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.cboTriggering);
            this.Controls.Add(this.lblTriggering);
            this.MinimumSize = new System.Drawing.Size(300, 77);
            this.Name = "TofWerk_Tofware_v3";
            this.Size = new System.Drawing.Size(300, 77);
            ((System.ComponentModel.ISupportInitialize)(this.nudThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTriggering;
        private System.Windows.Forms.ComboBox cboTriggering;
        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.NumericUpDown nudThreshold;
        private System.Windows.Forms.CheckBox cbAbridge;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
