/*
 * A double-buffered user control that holds a project, an isotope and an image geometry to
 * display, plus public zoom and visibility settings. InitControl supplies all three and SetMass
 * later swaps only the isotope; both store their arguments and then call Refresh so the control
 * repaints at once.
 */
using LADRlib;
using LADRlib.Chem;
using LADRlib.Imaging;
using System.Windows.Forms;

namespace LorsaNor.Imaging
{
    public partial class DataPointGeometryVisualisation : UserControl
    {
        /// <summary>
        /// These are plain public fields, not properties, so changing one does not repaint the
        /// control; a later Refresh or InitControl call is needed.
        /// </summary>
        public float ZoomFactor = 0.1f;
        public bool ShowLaserSpots = false;
        public bool ShowVirtualSpots = false;
        public bool ShowDataPoints = true;
        public bool ShowDataPointPixels = false;

        private Project WorkingProject;
        private Isotope DisplayMass;
        private LAImageGeometry DisplayMap;

        public DataPointGeometryVisualisation()
        {
            InitializeComponent();
        }

        public void InitControl(Project _WorkingProject, Isotope _DisplayMass, LAImageGeometry _DisplayMap)
        {
            WorkingProject = _WorkingProject;
            DisplayMass = _DisplayMass;
            DisplayMap = _DisplayMap;

            Refresh();
        }

        public void SetMass(Isotope _DisplayMass)
        {
            DisplayMass = _DisplayMass;
            Refresh();
        }
    }
}
