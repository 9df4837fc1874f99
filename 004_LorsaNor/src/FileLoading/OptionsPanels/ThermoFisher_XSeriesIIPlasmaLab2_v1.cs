using System;

namespace LorsaNor.FileLoading.OptionsPanels
{
    /// <summary>
    /// Loading options of Thermo Fisher X-Series II (PlasmaLab) files: whether their timestamps
    /// are used and their format, and whether the files hold CPS or counts.
    /// </summary>
    public partial class ThermoFisher_XSeriesIIPlasmaLab2_v1 : TimeStampOptions
    {
        public ThermoFisher_XSeriesIIPlasmaLab2_v1()
        {
            InitializeComponent();
            OptionPrefix = "Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2";
        }

        public override void UpdateGUI()
        {
            base.UpdateGUI();
            if (WorkingProfile == null) return;
            Updating = true;
            var DataType = GetOption("DataType");
            if (cboDataType.Items.Count <= 0)
            {
                foreach (string s in DataType.StringEnumValues) cboDataType.Items.Add(s);
                toolTip1.SetToolTip(cboDataType, DataType.Description);
            }
            cboDataType.SelectedItem = DataType.StringValue;
            Updating = false;
        }

        private void cboDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Updating || cboDataType.SelectedItem == null) return;
            GetOption("DataType").Set((string)cboDataType.SelectedItem);
        }
    }
}
