namespace LorsaNor.FileLoading.OptionsPanels
{
    /// <summary>
    /// Loading options of Thermo Fisher iCAP Q (Qtegra) files: whether their timestamps are used, and their format.
    /// </summary>
    public partial class ThermoFisher_iCAPQQtegra_v1 : TimeStampOptions
    {
        public ThermoFisher_iCAPQQtegra_v1()
        {
            InitializeComponent();
            OptionPrefix = "Profile.FileLoading.ThermoFisher_iCAPQQtegra";
        }
    }
}
