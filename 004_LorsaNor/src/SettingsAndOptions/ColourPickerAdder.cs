using System.Drawing;
using LADRlib.Misc;
using LorsaNor.Imaging;

namespace LorsaNor.SettingsAndOptions
{
    /// <summary>
    /// The colour picker of an isotope colour strip. InitAdder asks for the element of a new
    /// isotope of the strip's mass number and starts from a random colour; InitPicker changes the
    /// colour of an existing isotope. AddOK is set by OK; DisplayColor is the picked colour after
    /// OK and the starting colour otherwise.
    /// </summary>
    public partial class ColourPickerAdder : ColourPickerForm
    {
        private Color StartColour;

        public ColourPickerAdder()
        {
            InitializeComponent();
        }

        public bool AddOK
        {
            get { return FormSaved; }
        }

        public Color DisplayColor
        {
            get { return FormSaved ? WorkingColour.ToNativeObject() : StartColour; }
        }

        /// <summary>
        /// Element symbol (or a custom name) typed for the new isotope; empty for none.
        /// </summary>
        public string NewElement
        {
            get { return tbElement.Text.Trim(); }
        }

        public void InitAdder(int MassNumber)
        {
            Colour Start = new Colour(true);
            StartColour = Start.ToNativeObject();
            InitForm(Start);
            lblMass.Text = "New isotope of mass " + MassNumber.ToString() + ", element:";
            tbElement.Visible = true;
            Text = "Add Isotope Colour";
        }

        public void InitPicker(Color CurrentColour, string MassName)
        {
            StartColour = CurrentColour;
            InitForm(new Colour(CurrentColour));
            lblMass.Text = MassName;
            tbElement.Visible = false;
        }
    }
}
