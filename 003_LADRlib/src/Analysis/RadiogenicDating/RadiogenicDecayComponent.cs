/*
 * Represents one term of a decay equation, an isotope with a stoichiometric coefficient, and
 * formats it for display.
 */
using LADRlib.Chem;

namespace LADRlib.Analysis.RadiogenicDating
{
    [System.Serializable()]
    public class RadiogenicDecayComponent
    {
        public Isotope Mass;
        public double Coefficient = 1;
        public RadiogenicDecayComponent()
        {
            return;
        }

        public RadiogenicDecayComponent(double _Coefficient, Isotope _Mass)
        {
            Coefficient = _Coefficient;
            Mass = _Mass;
            return;
        }

        public RadiogenicDecayComponent Clone()
        {
            var NewRDC = new RadiogenicDecayComponent();
            NewRDC.Coefficient = Coefficient;
            NewRDC.Mass = Mass.Clone();
            return NewRDC;
        }

        public string ToPrettyString()
        {
            // The two arrays are parallel: CommonStrs[i] is the fraction glyph printed for
            // CommonCoeffs[i].
            var CommonCoeffs = new double[] { 1d / 2, 1d / 4, 3d / 4,
                                              1d / 3, 2d / 3,
                                              1d / 5, 2d / 5, 3d / 5, 4d / 5,
                                              1d / 6, 5d / 6,
                                              1d / 8, 3d / 8, 5d / 8, 7d / 8 };
            var CommonStrs = new string[] { "½", "¼", "¾",
                                            "⅓", "⅔",
                                            "⅕", "⅖", "⅗", "⅘",
                                            "⅙", "⅚",
                                            "⅛", "⅜", "⅝", "⅞" };
            // An exact coefficient of 1 is left out, so a lone isotope prints without a number.
            if (Coefficient == 1)
            {
                return Mass.ToPrettyString();
            }
            else
            {
                for (int i = 0; i < CommonStrs.Length; i++)
                {
                    // The 1e-5 tolerance lets computed fractions match, e.g. 0.666667 prints as ⅔,
                    // but 0.6667 is 3.3e-5 away and falls through.
                    if (System.Math.Abs(Coefficient - CommonCoeffs[i]) < 1e-5)
                    {
                        return CommonStrs[i] + " " + Mass.ToPrettyString();
                    }
                }

                // Any other value, such as the 8 in the He-4 term, is printed with
                // double.ToString, giving 8 followed by the isotope.
                return Coefficient.ToString() + " " + Mass.ToPrettyString();
            }
        }
    }
}
