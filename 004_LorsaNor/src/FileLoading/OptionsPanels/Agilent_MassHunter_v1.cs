namespace LorsaNor.FileLoading.OptionsPanels
{
    /// <summary>
    /// Loading options of Agilent MassHunter CSV files: whether their timestamps are used, and their format.
    /// </summary>
    public partial class Agilent_MassHunter_v1 : TimeStampOptions
    {
        public Agilent_MassHunter_v1()
        {
            InitializeComponent();
            OptionPrefix = "Profile.FileLoading.Agilent_MassHunter";
        }
    }
}
