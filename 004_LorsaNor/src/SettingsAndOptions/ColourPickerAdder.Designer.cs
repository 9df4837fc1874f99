namespace LorsaNor.SettingsAndOptions
{
    partial class ColourPickerAdder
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblMass = new System.Windows.Forms.Label();
            this.tbElement = new System.Windows.Forms.TextBox();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.tbElement);
            this.panelTop.Controls.Add(this.lblMass);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(448, 30);
            this.panelTop.TabIndex = 2;
            // 
            // lblMass
            // 
            this.lblMass.AutoSize = true;
            this.lblMass.Location = new System.Drawing.Point(9, 9);
            this.lblMass.Name = "lblMass";
            this.lblMass.Size = new System.Drawing.Size(0, 13);
            this.lblMass.TabIndex = 0;
            // 
            // tbElement
            // 
            this.tbElement.Location = new System.Drawing.Point(230, 5);
            this.tbElement.Name = "tbElement";
            this.tbElement.Size = new System.Drawing.Size(80, 20);
            this.tbElement.TabIndex = 1;
            // 
            // ColourPickerAdder
            // 
            this.ClientSize = new System.Drawing.Size(448, 437);
            this.Controls.Add(this.panelTop);
            this.Name = "ColourPickerAdder";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblMass;
        protected System.Windows.Forms.TextBox tbElement;
    }
}
