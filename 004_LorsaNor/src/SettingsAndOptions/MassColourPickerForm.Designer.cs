namespace LorsaNor.SettingsAndOptions
{
    partial class MassColourPickerForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MassColourPickerForm
            // 
            this.Name = "MassColourPickerForm";
            this.Text = "Add Isotope Colour";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
