using LADRlib.Chem;

namespace LorsaNor.SettingsAndOptions
{
    /// <summary>
    /// Adds an isotope of a given mass number to a colour table: the element typed (or a custom
    /// name) and the colour picked. FormSaved is set by OK.
    /// </summary>
    public partial class MassColourPickerForm : ColourPickerAdder
    {
        private int MassNumber;

        public MassColourPickerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ExistingMass, when given, fills in its element to start from.
        /// </summary>
        public void InitForm(int _MassNumber, Isotope ExistingMass)
        {
            MassNumber = _MassNumber;
            InitAdder(MassNumber);
            if (ExistingMass != null)
            {
                tbElement.Text = string.IsNullOrWhiteSpace(ExistingMass.CustomSymbolName) ? ExistingMass.SymbolString : ExistingMass.CustomSymbolName;
            }
        }

        /// <summary>
        /// The isotope of the mass number with the element typed; text that names no element is
        /// kept as a custom symbol name, and no text gives a mass without element.
        /// </summary>
        public Isotope GetNewMassFromGUI()
        {
            Isotope NewMass = new Isotope((decimal)MassNumber);
            if (!string.IsNullOrWhiteSpace(NewElement))
            {
                ElementSymbol Symbol = PeriodicTable.GetSymbolFromString(NewElement);
                if (Symbol == ElementSymbol.Empty)
                {
                    NewMass.CustomSymbolName = NewElement;
                }
                else
                {
                    NewMass.Symbol = Symbol;
                }
            }
            return NewMass;
        }
    }
}
