namespace LorsaNor.FileLoading.OptionsPanels
{
    partial class ThermoFisher_XSeriesIIPlasmaLab2_v1
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDataType = new System.Windows.Forms.Label();
            this.cboDataType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblDataType
            // 
            this.lblDataType.AutoSize = true;
            this.lblDataType.Location = new System.Drawing.Point(3, 56);
            this.lblDataType.Name = "lblDataType";
            this.lblDataType.Size = new System.Drawing.Size(56, 13);
            this.lblDataType.TabIndex = 3;
            this.lblDataType.Text = "Data type:";
            // 
            // cboDataType
            // 
            this.cboDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataType.FormattingEnabled = true;
            this.cboDataType.Location = new System.Drawing.Point(110, 53);
            this.cboDataType.Name = "cboDataType";
            this.cboDataType.Size = new System.Drawing.Size(100, 21);
            this.cboDataType.TabIndex = 4;
            this.cboDataType.SelectedIndexChanged += new System.EventHandler(this.cboDataType_SelectedIndexChanged);
            // 
            // ThermoFisher_XSeriesIIPlasmaLab2_v1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboDataType);
            this.Controls.Add(this.lblDataType);
            this.MinimumSize = new System.Drawing.Size(300, 77);
            this.Name = "ThermoFisher_XSeriesIIPlasmaLab2_v1";
            this.Size = new System.Drawing.Size(300, 77);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDataType;
        private System.Windows.Forms.ComboBox cboDataType;
    }
}
