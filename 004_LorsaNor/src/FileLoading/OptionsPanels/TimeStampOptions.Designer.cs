namespace LorsaNor.FileLoading.OptionsPanels
{
    partial class TimeStampOptions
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
            this.cbUseTimeStamps = new System.Windows.Forms.CheckBox();
            this.lblTimeStampFormat = new System.Windows.Forms.Label();
            this.tbTimeStampFormat = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cbUseTimeStamps
            // 
            this.cbUseTimeStamps.AutoSize = true;
            this.cbUseTimeStamps.Location = new System.Drawing.Point(3, 3);
            this.cbUseTimeStamps.Name = "cbUseTimeStamps";
            this.cbUseTimeStamps.Size = new System.Drawing.Size(196, 17);
            this.cbUseTimeStamps.TabIndex = 0;
            this.cbUseTimeStamps.Text = "Use the timestamps in the data files";
            this.cbUseTimeStamps.UseVisualStyleBackColor = true;
            this.cbUseTimeStamps.CheckedChanged += new System.EventHandler(this.cbUseTimeStamps_CheckedChanged);
            // 
            // lblTimeStampFormat
            // 
            this.lblTimeStampFormat.AutoSize = true;
            this.lblTimeStampFormat.Location = new System.Drawing.Point(3, 29);
            this.lblTimeStampFormat.Name = "lblTimeStampFormat";
            this.lblTimeStampFormat.Size = new System.Drawing.Size(95, 13);
            this.lblTimeStampFormat.TabIndex = 1;
            this.lblTimeStampFormat.Text = "Timestamp format:";
            // 
            // tbTimeStampFormat
            // 
            this.tbTimeStampFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTimeStampFormat.Location = new System.Drawing.Point(110, 26);
            this.tbTimeStampFormat.Name = "tbTimeStampFormat";
            this.tbTimeStampFormat.Size = new System.Drawing.Size(187, 20);
            this.tbTimeStampFormat.TabIndex = 2;
            this.tbTimeStampFormat.TextChanged += new System.EventHandler(this.tbTimeStampFormat_TextChanged);
            // 
            // TimeStampOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbTimeStampFormat);
            this.Controls.Add(this.lblTimeStampFormat);
            this.Controls.Add(this.cbUseTimeStamps);
            this.MinimumSize = new System.Drawing.Size(300, 50);
            this.Name = "TimeStampOptions";
            this.Size = new System.Drawing.Size(300, 50);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbUseTimeStamps;
        private System.Windows.Forms.Label lblTimeStampFormat;
        private System.Windows.Forms.TextBox tbTimeStampFormat;
        protected System.Windows.Forms.ToolTip toolTip1;
    }
}
