using System.Windows.Forms;
using LADRlib.Processing;

namespace LorsaNor
{
    /// <summary>
    /// For every nominal mass from 1 to 256, the isotopes that fall on it (isobaric interferences)
    /// and the common oxides that do (SpectrumStripping).
    /// </summary>
    public partial class InterferenceEstimates : Form
    {
        public InterferenceEstimates()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Works out the interferences and lists them.
        /// </summary>
        public void Init()
        {
            olvInterferences.SetObjects(SpectrumStripping.Strip());
        }
    }
}
