/*
 * Builds display strings for chemical formulas. An atom count of 1 is shown as nothing, a
 * non-whole count with two decimals, and a whole count as plain digits or, via
 * PrettyNumberSubscripts, as Unicode subscripts. SimpleCombine joins an isotope and a formula,
 * each followed by its count. RatioToMultipliers turns common fractional ratios into a pair of
 * whole multipliers.
 */
using System;
using System.Linq;
using LADRlib.Misc;

namespace LADRlib.Chem
{
    public static class ChemMath
    {
        /// <summary>Converts normal numbers to unicode subscript form (digits 0-9 only; any other character returns the input unchanged)</summary>
        public static string PrettyNumberSubscripts(string ToStringValue)
        {
            string tmp = "";
            char[] Cov = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            string ValueToConvert = ToStringValue;
            for (int i = 0; i < ValueToConvert.Length; i++)
            {
                char Val = ValueToConvert[i];
                // Any non-digit, such as '.' or '-', returns the original input, so "12" becomes
                // two subscript characters but "1.5" comes back unchanged; an empty input returns
                // an empty string.
                if (Cov.Contains(Val))
                {
                    if (Parsing.TryParseInt(Val.ToString(), out int Value))
                        tmp += PeriodicTable.NumAsSubscript(Value);
                }
                else
                    return ToStringValue; //if we hit a wild character, shortcut and exit at this point
            }
            return tmp;
        }

        public static string SimpleCombine(Isotope Part1, double NumAtoms1, ChemicalFormula Part2, double NumAtoms2, bool PrettyStrings)
        {
            string p1 = Part1.SymbolString + ChemMath.NumberOfAtomsToString(NumAtoms1, PrettyStrings);
            string p2 = "";
            if (PrettyStrings)
                p2 = Part2.ToPrettyString(false);
            else
                p2 = Part2.ToString();
            // The formula part is wrapped only when it has more than one component and its count
            // is not 1, so a multi-component formula with count 2 comes out as "(...)2" after the
            // isotope.
            if (!String.IsNullOrEmpty(p2) && !String.IsNullOrWhiteSpace(p2) && Part2.Components.Count > 1 && NumAtoms2 != 1)
                p2 = '(' + p2 + ')';
            return p1 + p2 + ChemMath.NumberOfAtomsToString(NumAtoms2, PrettyStrings);
        }

        public static string NumberOfAtomsToString(double NumberOfAtoms, bool PrettyStrings)
        {
            if (NumberOfAtoms != 1.0)
            {
                // A count is treated as whole when rounding to 0 and to 5 places agree: 2.000001
                // gives 2 both ways and prints "2", while 2.5 gives 2 against 2.5 and prints
                // "2.50", which is never subscripted.
                if (Math.Round(NumberOfAtoms, 0) != Math.Round(NumberOfAtoms, 5))
                {
                    return NumberOfAtoms.ToString("F2");
                }
                else if (PrettyStrings)
                    return PrettyNumberSubscripts(NumberOfAtoms.ToString("F0"));
                else
                    return NumberOfAtoms.ToString("F0");
            }
            else
                return ""; //No need to show 1's
        }

        public static void RatioToMultipliers(double Ratio, out double FirstTermMultiplier, out double OtherTermMultiplier)
        {
            // These defaults stay when no case below matches, so a ratio of 0.3 yields 0.3 and 1.
            FirstTermMultiplier = Ratio;
            OtherTermMultiplier = 1.0;

            //Special cases for the most common co-elution ratios
            if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.667)
            {
                // Each test rounds to three places away from zero, so 0.6666 and 0.6671 both
                // become 0.667 and map to 2 and 3.
                FirstTermMultiplier = 2; OtherTermMultiplier = 3; return;
            }
            else if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.5)
            {
                FirstTermMultiplier = 1; OtherTermMultiplier = 2; return;
            }
            else if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.4)
            {
                FirstTermMultiplier = 2; OtherTermMultiplier = 5; return;
            }
            else if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.333)
            {
                FirstTermMultiplier = 1; OtherTermMultiplier = 3; return;
            }
            else if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.25)
            {
                FirstTermMultiplier = 1; OtherTermMultiplier = 4; return;
            }
            else if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.2)
            {
                FirstTermMultiplier = 1; OtherTermMultiplier = 5; return;
            }
            else if (Math.Round(Ratio, 3, MidpointRounding.AwayFromZero) == 0.1)
            {
                FirstTermMultiplier = 1; OtherTermMultiplier = 10; return;
            }
        }

    }
}
