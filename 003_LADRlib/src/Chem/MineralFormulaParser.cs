using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LADRlib.Chem
{
    /// <summary>
    /// Parses a mineral formula string into a MineralFormula. Accepts an optional "~" between
    /// cation and anion parts, nested (), [] and {} brackets, comma substitution lists, and counts
    /// that may be decimals or fractions like "1/2". Returns null for any input it cannot parse, so
    /// callers must null-check.
    /// </summary>
    public static class MineralFormulaParser
    {
        private static char SubstitutionDivider = ',';

        /// <summary>
        /// The REE expansion happens before the null and empty check, which is why it uses "?.": a
        /// null input passes through as null and then returns null. Because the expansion is a
        /// plain text replace, "REE" becomes a bracketed substitution list wherever it appears, for
        /// example "REE2O3" becomes "(Ce,...,Y)2O3".
        /// </summary>
        public static MineralFormula FromString(string value)
        {
            // Preprocess things.
            value = value?.Replace("REE", "(Ce,Dy,Er,Eu,Gd,Ho,La,Lu,Nd,Pr,Pm,Sm,Sc,Tb,Tm,Yb,Y)");

            // Build the formula.
            MineralFormula TheFormula = new MineralFormula();

            // If there's nothing to build, then return null.
            if (string.IsNullOrEmpty(value)) return null;

            // If the string has the divider between cation formula and anion formula, grab them.
            string[] FormulaParts = value.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops empty pieces, so "~O4" yields a single piece. That piece is
            // then treated as the cation part, and the anion part stays empty.
            string sCationPart = FormulaParts[0];
            string sAnionPart = "";
            if (FormulaParts.Length == 2)
            {
                sAnionPart = FormulaParts[1];
            }
            else if (FormulaParts.Length > 2)
            {
                // More than one "~" is rejected instead of guessing which part is which.
                return null;
            }

            // Check if the cations have a number attached at the front. If so move it to the back and add brackets.
            StringBuilder FrontNumber = new StringBuilder();
            // A leading count is collected with CharIsNumeric, so "1/2" and "0.5" are collected as
            // well as plain digits.
            for (int i = 0; i < sCationPart.Length; i++)
            {
                if (!CharIsNumeric(sCationPart[i])) break;
                else FrontNumber.Append(sCationPart[i]);
            }
            if (FrontNumber.Length > 0)
            {
                sCationPart = sCationPart.Substring(FrontNumber.Length);
                if (sCationPart.Length > 0)
                {
                    // The wrapping brackets are added unless the remainder both starts with an
                    // opening bracket and ends with a closing one. For example, "2SiO4" becomes
                    // "(SiO4)2" and "2(SiO4)" becomes "(SiO4)2". The later bracket pass then
                    // applies the count to everything inside.
                    if ((!CharIsOpeningBracket(sCationPart[0])) | (!CharIsClosingBracket(sCationPart[sCationPart.Length - 1])))
                    {
                        // The formula component is of the form "2(Si,Ad)O8"
                        // As a kind of hack, we want to format it as "(2(Si,Al)O8)" so that
                        // all the components of the breaking down process happen inside brackets. This causes the multiplier
                        // to apply to all the stuff inside brackets.
                        sCationPart = "(" + sCationPart + ")";
                    }
                }
                // The count is appended even when nothing followed it, so an input of only "2"
                // becomes "2". That string then fails the component scan because it does not start
                // with a letter or a bracket.
                sCationPart += FrontNumber.ToString();
            }

            // Check if the anions have a number attached at the front. If so move it to the back and add brackets.
            FrontNumber = new StringBuilder();
            for (int i = 0; i < sAnionPart.Length; i++)
            {
                if (!CharIsNumeric(sAnionPart[i])) break;
                else FrontNumber.Append(sAnionPart[i]);
            }
            if (FrontNumber.Length > 0)
            {
                sAnionPart = sAnionPart.Substring(FrontNumber.Length);
                if (sAnionPart.Length > 0)
                {
                    if ((!CharIsOpeningBracket(sAnionPart[0])) | (!CharIsClosingBracket(sAnionPart[sAnionPart.Length - 1])))
                    {
                        // The formula component is of the form "2(Si,Ad)O8"
                        // As a kind of hack, we want to format it as "(2(Si,Al)O8)" so that
                        // all the components of the breaking down process happen inside brackets. This causes the multiplier
                        // to apply to all the stuff inside brackets.
                        sAnionPart = "(" + sAnionPart + ")";
                    }
                }

                sAnionPart += FrontNumber.ToString();
            }

            // After this point the "~" divider is gone, and cations and anions are parsed as one
            // string.
            value = sCationPart + sAnionPart;

            // Check to see that the value string only contains acceptable characters.
            int OpeningBracketsTally = 0;
            int ClosingBracketsTally = 0;
            for (int i = 0; i < value.Length; i++)
            {
                // Only letters, digits, '.', '/', brackets and ',' are allowed. Spaces or a
                // leftover "~" make the whole parse fail.
                if (!(CharIsUpper(value[i]) | CharIsLower(value[i]) | CharIsNumeric(value[i]) | CharIsOpeningBracket(value[i]) | CharIsClosingBracket(value[i]) | CharIsSubstitutionDivider(value[i]))) return null; // False means exit.
                if (CharIsOpeningBracket(value[i])) OpeningBracketsTally++;
                if (CharIsClosingBracket(value[i])) ClosingBracketsTally++;
            }
            // Only the counts of opening and closing brackets are compared, not their kinds or
            // order. So "(Fe]" passes this check.
            if (OpeningBracketsTally != ClosingBracketsTally) return null; // False means exit.

            // Break into componenets.
            List<string> Components = new List<string>();
            // This splits the string into top-level components. A component is either an element
            // run such as "Al2" or "Fe1/2", or a whole bracket group with its trailing count, such
            // as "(Si,Al)4" or "(Mg(OH)2)3".
            for (int i = 0; i < value.Length; i++)
            {
                if (CharIsUpper(value[i]))
                {
                    StringBuilder currentComponent = new StringBuilder();
                    currentComponent.Append(value[i]); // Whatever it is must start with an Uppercase character.
                    i++;

                    // Now get the rest of it.
                    while (i < value.Length)
                    {
                        // Lowercase letters and numeric characters may interleave here, so "Al2a"
                        // would be taken as one run. Symbol checking happens later.
                        if (!(CharIsLower(value[i]) | CharIsNumeric(value[i]))) break;
                        currentComponent.Append(value[i]);
                        i++;
                    }

                    Components.Add(currentComponent.ToString());
                    // Both the while loop and the outer loop advance i, so it steps back one.
                    // Without this, the character after the run would be skipped.
                    i--; // Move back to the last character in this streak.
                }
                else if (CharIsOpeningBracket(value[i]))
                {
                    StringBuilder currentComponent = new StringBuilder();
                    currentComponent.Append(value[i]); // This component starts with the opening bracket.

                    // Now get the rest of it.
                    int BracketCounter = 0;
                    i++;
                    while (i < value.Length)
                    {
                        if (CharIsOpeningBracket(value[i]))
                        {
                            currentComponent.Append(value[i]);
                            BracketCounter++;
                        }
                        else if (CharIsClosingBracket(value[i]))
                        {
                            currentComponent.Append(value[i]);
                            if (BracketCounter <= 0)
                            {
                                // Then we're at the end of this bracket.

                                // Check for a numeral attached on the end. When we've got the full number we're done.
                                i++;
                                while (i < value.Length)
                                {
                                    if (!CharIsNumeric(value[i])) break;
                                    currentComponent.Append(value[i]);
                                    i++;
                                }

                                break; // We're done with this component.
                            }
                            else
                            {
                                BracketCounter--;
                            }
                        }
                        else
                        {
                            currentComponent.Append(value[i]);
                        }

                        i++;
                    }

                    Components.Add(currentComponent.ToString());
                    // If the bracket group reached the end of the string without closing, i equals
                    // value.Length here. Stepping back keeps the outer loop ending correctly.
                    i--; // Move back to the last character in this streak.
                }
                else
                {
                    // A component must start with an uppercase letter or an opening bracket.
                    return null;
                }
            }

            // Then break each component down. Look for any bracket strings using syntax like (Ca,Fe,Mg), etc.
            // If the bracketed section has a number directly after it, apply that number to the components.
            for (int i = 0; i < Components.Count; i++)
            {
                string SingleComponentString = Components[i];
                double BracketMultiplier = (double)1.0;
                if (StringContainsBrackets(SingleComponentString))
                {
                    // Find the last brackets before beginning to build the component.
                    int iClosingBracketPosition = -1;
                    // Searches backwards for the last closing bracket. Numeric characters after it
                    // become the group multiplier, for example "(Si,Al)4" gives 4 and "(Fe,Mg)1/2"
                    // gives 0.5.
                    for (int j = (SingleComponentString.Length - 1); j >= 0; j--)
                    {
                        if (CharIsClosingBracket(SingleComponentString[j]))
                        {
                            iClosingBracketPosition = j;
                            StringBuilder NumericalBuilder = new StringBuilder();
                            for (int l = j + 1; l < SingleComponentString.Length; l++)
                            {
                                if (CharIsNumeric(SingleComponentString[l]))
                                {
                                    NumericalBuilder.Append(SingleComponentString[l]);
                                }
                            }
                            // A missing count leaves BracketMultiplier at 1.0. A count that cannot
                            // be parsed fails the whole formula.
                            if ((NumericalBuilder.Length > 0) && !NumericParse(NumericalBuilder.ToString(), out BracketMultiplier))
                            {
                                return null;
                            }
                            break;
                        }
                    }

                    // Then find the opening bracket to finish off.
                    int iOpeningBracketPosition = -1;
                    // Pairs the first opening bracket with the last closing bracket, so only the
                    // outermost pair is stripped. For example, "(Mg(OH)2)3" becomes "Mg(OH)2" with
                    // a multiplier of 3.
                    for (int l = 0; l < SingleComponentString.Length; l++)
                    {
                        if (CharIsOpeningBracket(SingleComponentString[l]))
                        {
                            iOpeningBracketPosition = l;
                            break;
                        }
                    }

                    // Then turn the component into a manageable length.
                    SingleComponentString = SingleComponentString.Substring(iOpeningBracketPosition + 1, iClosingBracketPosition - iOpeningBracketPosition - 1);
                }

                // Now decide if we have a string that is a list of elements, like (Fe,Ca,Mg) -- OR if we have a simple string like "Ca" or "Al2" or "Na4"

                if (StringContainsSubstitutionDivider(SingleComponentString) && !StringContainsTopLevelSubstitutionDivider(SingleComponentString))
                {
                    // The substitution lists sit in inner brackets beside other parts, so the content is parsed on its own.
                    MineralFormula InnerFormula = FromString(SingleComponentString);
                    if (InnerFormula == null) return null;
                    foreach (MineralFormulaComponent InnerComponent in InnerFormula.Components)
                    {
                        InnerComponent.NumberOfAtoms *= BracketMultiplier;
                        TheFormula.Components.Add(InnerComponent);
                    }
                }
                else if (StringContainsSubstitutionDivider(SingleComponentString))
                {
                    MineralFormulaComponent currentComponent = new MineralFormulaComponent();
                    TheFormula.Components.Add(currentComponent);
                    // A substitution site holds a set of interchangeable elements sharing one atom
                    // count. Any counts written after individual elements inside it are read and
                    // then discarded.
                    currentComponent.NumberOfAtoms = BracketMultiplier;

                    // If it has those divider characters, then remove the brackets if there are brackets.
                    SingleComponentString = SingleComponentString.Replace("(", "").Replace(")", "");
                    SingleComponentString = SingleComponentString.Replace("[", "").Replace("]", "");
                    SingleComponentString = SingleComponentString.Replace("{", "").Replace("}", "");
                    // Only a single pair of doubled commas is collapsed. The split below also
                    // removes empty entries, so stray commas are harmless either way.
                    SingleComponentString = SingleComponentString.Replace(",,", ",");

                    string[] SingleComponentStrings = SplitIntoSubstitutionList(SingleComponentString);

                    foreach (string ssElementString in SingleComponentStrings)
                    {
                        for (int k = 0; k < ssElementString.Length; k++)
                        {
                            if (CharIsUpper(ssElementString[k]))
                            {
                                StringBuilder ElementStringBuilder = new StringBuilder();
                                ElementStringBuilder.Append(ssElementString[k]); // Whatever it is must start with an Uppercase character.
                                k++;

                                // Now get the rest of it.
                                while (k < ssElementString.Length)
                                {
                                    if (CharIsLower(ssElementString[k])) ElementStringBuilder.Append(ssElementString[k]);
                                    else if (!CharIsNumeric(ssElementString[k])) break; // This should mean that the only things left are numbers.
                                    k++;
                                }

                                // Now parse this element based on the string we have.
                                ElementSymbol thisSymbol = PeriodicTable.GetSymbolFromString(ElementStringBuilder.ToString());

                                // Check it.
                                if (thisSymbol == ElementSymbol.Empty) return null;

                                // Ok, go ahead and add this to the composition.
                                if (!currentComponent.Elements.Contains(thisSymbol)) currentComponent.Elements.Add(thisSymbol);
                                k--; // Move back to the last character in this streak.
                            }
                        }
                    }
                }
                else
                {
                    // This is more complicated than the other decomposition--because there might be brackets, and brackets still need to be removed carefully first.

                    List<List<MineralFormulaComponent>> OpeningBrackets = new List<List<MineralFormulaComponent>>();
                    for (int j = 0; j < SingleComponentString.Length; j++)
                    {
                        if (CharIsOpeningBracket(SingleComponentString[j]))
                        {
                            OpeningBrackets.Add(new List<MineralFormulaComponent>());
                        }
                        else if (CharIsClosingBracket(SingleComponentString[j]))
                        {
                            // If it is a closing bracket, then look ahead for a number, and multiply every individual component by whatever comes as a number,
                            // then remove that Bracket opening from the bracket list.

                            StringBuilder NumericString = new StringBuilder();
                            j++;
                            while (j < SingleComponentString.Length)
                            {
                                if (!CharIsNumeric(SingleComponentString[j])) break;
                                else NumericString.Append(SingleComponentString[j]);
                                j++;
                            }

                            double NumberFollowedBracket = 1.0;
                            if (NumericString.Length > 0)
                            {
                                if (!NumericParse(NumericString.ToString(), out NumberFollowedBracket)) return null;
                            }

                            // The innermost bracket list is removed only when its count differs
                            // from 1. With no count, or a count of exactly 1, the list stays open,
                            // and later elements are added to it too. Any multiplier applied later
                            // then reaches them as well.
                            if (NumberFollowedBracket != 1.0)
                            {
                                List<MineralFormulaComponent> LastBracketBuild = OpeningBrackets[OpeningBrackets.Count - 1];
                                foreach (MineralFormulaComponent ThisComponent in LastBracketBuild)
                                {
                                    ThisComponent.NumberOfAtoms *= NumberFollowedBracket;
                                }
                                OpeningBrackets.Remove(LastBracketBuild);
                            }

                            // j ends on the first non-numeric character after the count. It is
                            // stepped back so the for loop's increment lands on that character.
                            j--; // Move to the num chars. The counter will bump up after this iteration.
                        }
                        else if (CharIsUpper(SingleComponentString[j]))
                        {
                            // If it's a letter, then check for other letters, then check for numbers, then add a new component, then
                            // Add the component to each of the bracket lists.

                            // Check for more letters.
                            StringBuilder ElementString = new StringBuilder();
                            ElementString.Append(SingleComponentString[j]);

                            // Check for a numeric.
                            StringBuilder NumericString = new StringBuilder();

                            j++;
                            while (j < SingleComponentString.Length)
                            {
                                // Are we working on the letter part?
                                if (CharIsLower(SingleComponentString[j])) ElementString.Append(SingleComponentString[j]);
                                else
                                {
                                    // Are we working on the numeric part?
                                    if (CharIsNumeric(SingleComponentString[j])) NumericString.Append(SingleComponentString[j]);
                                    else break; // Otherwise we are done.
                                }

                                j++;
                            }


                            // Now parse the element based on the string we have.
                            ElementSymbol TheElement = PeriodicTable.GetSymbolFromString(ElementString.ToString());

                            // Check it.
                            if (TheElement == ElementSymbol.Empty) return null;

                            // Compute the number of atoms.
                            double Atoms = 1.0;
                            if (NumericString.Length > 0)
                            {
                                if (!NumericParse(NumericString.ToString(), out Atoms)) return null;
                            }

                            // Ok, now we have all the stuff we need to build this component.
                            MineralFormulaComponent thisComponent = new MineralFormulaComponent();
                            TheFormula.Components.Add(thisComponent);
                            thisComponent.SingleElement = TheElement;
                            // BracketMultiplier is the outer group's count, applied here at
                            // creation time. Inner bracket counts are applied afterwards through
                            // the OpeningBrackets lists. For "(Mg(OH)2)3": Mg gets 3, O gets 1×3×2
                            // = 6, and H gets 6.
                            thisComponent.NumberOfAtoms = Atoms * BracketMultiplier;

                            // Then, add this to all the brackets.
                            for (int k = 0; k < OpeningBrackets.Count; k++)
                            {
                                OpeningBrackets[k].Add(thisComponent);
                            }

                            j--; // Move to the "last" character of what we have. when the counter goes up after this iteration, it should then be on the next unexamined character.
                        }
                    }
                }
            }

            // Called once at the end, after every multiplier has been applied to the components.
            TheFormula.GatherTerms();

            return TheFormula;
        }

        /// <summary>
        /// Low-level utility routine that tells whether the provided string contains any of the respected substitution characters.
        /// </summary>
        private static bool StringContainsSubstitutionDivider(string FormulaString)
        {
            for (int i = 0; i < FormulaString.Length; i++)
            {
                if (CharIsSubstitutionDivider(FormulaString[i])) return true;
            }
            return false;
        }

        /// <summary>
        /// Low-level utility routine that tells whether a substitution character occurs outside all brackets of the provided string.
        /// </summary>
        private static bool StringContainsTopLevelSubstitutionDivider(string FormulaString)
        {
            int Depth = 0;
            for (int i = 0; i < FormulaString.Length; i++)
            {
                if (CharIsOpeningBracket(FormulaString[i])) Depth++;
                else if (CharIsClosingBracket(FormulaString[i])) Depth--;
                else if ((Depth == 0) && CharIsSubstitutionDivider(FormulaString[i])) return true;
            }
            return false;
        }

        /// <summary>
        /// Low-level utility routine that tells whether the provided string character is part of the set of substitution characters.
        /// </summary>
        private static bool CharIsSubstitutionDivider(char c)
        {
            return c == SubstitutionDivider;
        }

        /// <summary>
        /// Low-level utility routine that breaks a bracketed substitution like Fe,Mg,Ti into a list of separate strings.
        /// </summary>
        private static string[] SplitIntoSubstitutionList(string FormulaString)
        {
            return FormulaString.Split(new char[] { SubstitutionDivider }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Low-level utility routine that tells whether the provided string
        /// has any brackets or not.
        /// </summary>
        private static bool StringContainsBrackets(string FormulaString)
        {
            for (int i = 0; i < FormulaString.Length; i++)
            {
                if (CharIsOpeningBracket(FormulaString[i]) | CharIsClosingBracket(FormulaString[i])) return true;
            }
            return false;
        }

        /// <summary>
        /// Low-level utility routine that tells whether the character
        /// passed in is an opening bracket.
        /// </summary>
        private static bool CharIsOpeningBracket(char c)
        {
            return (c == '(') | (c == '[') | (c == '{');
        }

        /// <summary>
        /// Low-level utility routine that tells whether the character
        /// passed in is a closing bracket.
        /// </summary>
        private static bool CharIsClosingBracket(char c)
        {
            return (c == ')') | (c == ']') | (c == '}');
        }

        /// <summary>
        /// Low-level utility that tells whether a character is uppercase letter
        /// </summary>
        private static bool CharIsUpper(char c)
        {
            return Char.IsUpper(c);
        }

        /// <summary>
        /// Low-level utility that tells whether a character is lowercase letter
        /// </summary>
        private static bool CharIsLower(char c)
        {
            return Char.IsLower(c);
        }

        /// <summary>
        /// Low-level utility that tells whether a character is numeric or not.
        /// </summary>
        private static bool CharIsNumeric(char c)
        {
            // Treats '.' and '/' as numeric so that decimal and fractional counts are read in the
            // same scan as digits. As a result, "..", "/" or "1/2/3" can be gathered here and are
            // only rejected later, in NumericParse.
            return ((Char.IsDigit(c)) | (c == '.') | (c == '/'));
        }

        /// <summary>
        /// Low-level utility routine that returns whether the numeric content of the string can be parsed.
        /// </summary>
        private static bool NumericParse(string NumericString, out double DoubleValue)
        {
            DoubleValue = double.NaN;
            // Only one '/' is allowed. For example, "3/4" gives 0.75, while "1/2/3" and "/2" fail.
            if (NumericString.Contains('/'))
            {
                // If it contains this slash, it has to have one only. 
                string[] Divisor = NumericString.Split('/');
                if (Divisor.Length != 2) return false;
                double Top;
                if (!LADRlib.Misc.Parsing.TryParseDouble(Divisor[0], out Top)) return false;
                double Bottom;
                if (!LADRlib.Misc.Parsing.TryParseDouble(Divisor[1], out Bottom)) return false;

                DoubleValue = Top / Bottom;
            }
            else
            {
                if (!LADRlib.Misc.Parsing.TryParseDouble(NumericString, out DoubleValue)) return false;
            }

            // Rejects NaN and infinity. This catches a division by zero such as "1/0", so a zero
            // denominator makes the caller fail instead of storing infinity.
            return (!double.IsNaN(DoubleValue)) & (!double.IsInfinity(DoubleValue));
        }
    }
}
