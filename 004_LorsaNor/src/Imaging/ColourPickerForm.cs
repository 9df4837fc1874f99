using System;
using System.Windows.Forms;
using LADRlib.Misc;

namespace LorsaNor.Imaging
{
    /// <summary>
    /// Dialog around the ColourPicker. InitForm gives the colour to start from; OK sets FormSaved
    /// and leaves the picked colour in WorkingColour, Cancel or closing leaves FormSaved false.
    /// </summary>
    public partial class ColourPickerForm : Form
    {
        public bool FormSaved { get; protected set; }

        /// <summary>
        /// A new Colour on each read, so the caller may keep it.
        /// </summary>
        public Colour WorkingColour
        {
            get { return colourPicker1.WorkingColourRGB; }
        }

        public ColourPickerForm()
        {
            InitializeComponent();
        }

        public void InitForm(Colour StartColour)
        {
            // An entry without a colour starts from opaque black.
            colourPicker1.WorkingColourRGB = StartColour == null ? new Colour() : StartColour.Clone();
            colourPicker1.UpdateGUI();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            FormSaved = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
