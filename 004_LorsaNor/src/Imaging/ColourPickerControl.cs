using System;
using System.Windows.Forms;
using LADRlib.Misc;

namespace LorsaNor.Imaging
{
    /// <summary>
    /// The ColourPicker with OK and Cancel, for use as an in-place cell editor. Both buttons raise
    /// ControlClosed; only OK sets ColourSaved.
    /// </summary>
    public partial class ColourPickerControl : UserControl
    {
        public bool ColourSaved { get; private set; }

        public Colour WorkingColour
        {
            get { return colourPicker1.WorkingColourRGB; }
        }

        public event EventHandler ControlClosed;

        public ColourPickerControl()
        {
            InitializeComponent();
        }

        public void InitControl(Colour StartColour)
        {
            ColourSaved = false;
            colourPicker1.WorkingColourRGB = StartColour == null ? new Colour() : StartColour.Clone();
            colourPicker1.UpdateGUI();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            ColourSaved = true;
            ControlClosed?.Invoke(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ControlClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
