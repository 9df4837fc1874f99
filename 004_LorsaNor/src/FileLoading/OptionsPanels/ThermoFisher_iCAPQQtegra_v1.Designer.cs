namespace LorsaNor.FileLoading.OptionsPanels
{
    partial class ThermoFisher_iCAPQQtegra_v1
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ThermoFisher_iCAPQQtegra_v1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ThermoFisher_iCAPQQtegra_v1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
