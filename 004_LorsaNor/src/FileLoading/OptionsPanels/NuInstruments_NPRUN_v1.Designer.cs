namespace LorsaNor.FileLoading.OptionsPanels
{
    partial class NuInstruments_NPRUN_v1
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
            this.lblMassList = new System.Windows.Forms.Label();
            this.tbMassList = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblMassList
            // 
            this.lblMassList.AutoSize = true;
            this.lblMassList.Location = new System.Drawing.Point(3, 3);
            this.lblMassList.Name = "lblMassList";
            this.lblMassList.Size = new System.Drawing.Size(268, 13);
            this.lblMassList.TabIndex = 0;
            this.lblMassList.Text = "Masses, one a line in column order (e.g. Si29 or 29Si):";
            // 
            // tbMassList
            // 
            this.tbMassList.AcceptsReturn = true;
            this.tbMassList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMassList.Location = new System.Drawing.Point(3, 20);
            this.tbMassList.Multiline = true;
            this.tbMassList.Name = "tbMassList";
            this.tbMassList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbMassList.Size = new System.Drawing.Size(294, 97);
            this.tbMassList.TabIndex = 1;
            this.tbMassList.TextChanged += new System.EventHandler(this.tbMassList_TextChanged);
            // 
            // NuInstruments_NPRUN_v1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbMassList);
            this.Controls.Add(this.lblMassList);
            this.MinimumSize = new System.Drawing.Size(300, 120);
            this.Name = "NuInstruments_NPRUN_v1";
            this.Size = new System.Drawing.Size(300, 120);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMassList;
        private System.Windows.Forms.TextBox tbMassList;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
