/*
 * Presets an IsotopeSystem for uranium, lead, strontium or neodymium and throws for any other
 * element. Each case follows the same order: set Element, assign a new Ratios list, assign a new
 * IsotopicComposition list with every isotope starting at a value of 1, call NormaliseComposition,
 * then call SetToNaturalAbundances, and finally set Description. Only the uranium case then reads
 * the ratios back with GetAllRatios, overwrites the 238/235 value with a constant, and feeds the
 * list to SetComposition. GetKnownSystems reports only Pb and U, although Set also accepts Sr and
 * Nd.
 */
using System;
using System.Collections.Generic;
using LADRlib.SRM;

namespace LADRlib.Chem
{
    public static class IsotopeSystemDefaults
    {
        /// <summary>
        /// provide a list of element symbols that are known isotope systems
        /// </summary>
        public static List<ElementSymbol> GetKnownSystems()
        {
            // Returns a new list on each call, so a caller can change it without touching later
            // results; Sr and Nd are handled by Set but are not listed here.
            return new List<ElementSymbol>() { ElementSymbol.Pb, ElementSymbol.U };
        }

        /// <summary>
        /// fill an empty isotope system with preset monoisotopic values and natural abundance ratios
        /// will clear any existing data, uncertainties, ratios measurements or corrections
        /// </summary>
        public static void Set(IsotopeSystem TheSystem, ElementSymbol TheElement)
        {
            // Nothing on TheSystem is changed before the switch, so an unsupported element
            // (including ElementSymbol.Empty) throws from the default branch and leaves the system
            // as it was.
            switch (TheElement)
            {
                case ElementSymbol.U:
                    // Ratios and IsotopicComposition are assigned fresh lists rather than cleared,
                    // so any list object a caller held from before stays detached from the system
                    // afterwards.
                    TheSystem.Element = ElementSymbol.U;

                    //set the ratios
                    TheSystem.Ratios = new List<IsotopeRatio>();
                    // Both uranium ratios use 235 as the denominator: 238/235 here and 234/235 on
                    // the next line.
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.U, 238), new Isotope(ElementSymbol.U, 235)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.U, 234), new Isotope(ElementSymbol.U, 235)));

                    //add the isotopic abundance
                    TheSystem.IsotopicComposition = new List<IsotopeAbundance>();
                    // Of the three uranium isotopes, only 234 has false as its last flag; 235 and
                    // 238 have true for both flags.
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.U, 234), new MathLib.Value(1), true, false));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.U, 235), new MathLib.Value(1), true, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.U, 238), new MathLib.Value(1), true, true));
                    TheSystem.NormaliseComposition();
                    TheSystem.SetToNaturalAbundances();

                    //make sure all ratios are preset to natural abundance
                    List<Ratio> TheRatios = TheSystem.GetAllRatios();
                    foreach (var rat in TheRatios)
                    {
                        // The match compares against a newly built 238/235 IsotopeRatio, so it can
                        // only succeed if IsotopeRatio.Equals compares the isotopes rather than
                        // object references; the 234/235 entry is left as GetAllRatios returned
                        // it.
                        if (rat.MassRatio.Equals(new IsotopeRatio(new Isotope(ElementSymbol.U, 238), new Isotope(ElementSymbol.U, 235))))
                        {
                            // The 238/235 value comes from the radiogenic dating constants rather
                            // than from whatever SetToNaturalAbundances produced.
                            rat.PreciseRatio = Analysis.RadiogenicDating.Constants.GetNaturalAbundanceRatioValueU238U235();
                        }
                    }
                    // This runs after SetToNaturalAbundances, so the composition is rebuilt from
                    // the ratio list that now carries the overwritten 238/235 value.
                    TheSystem.SetComposition(TheRatios);

                    TheSystem.Description = "U Isotope System";
                    break;

                case ElementSymbol.Pb:
                    TheSystem.Element = ElementSymbol.Pb;

                    //set the ratios
                    TheSystem.Ratios = new List<IsotopeRatio>();
                    // All three lead ratios share 204 as the denominator.
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.Pb, 204)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.Pb, 204)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Pb, 204)));

                    //add the isotopic abundance
                    TheSystem.IsotopicComposition = new List<IsotopeAbundance>();
                    // 204 is the only lead isotope given false for both flags; 206, 207 and 208
                    // get true for both.
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Pb, 204), new MathLib.Value(1), false, false));

                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Pb, 206), new MathLib.Value(1), true, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Pb, 207), new MathLib.Value(1), true, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Pb, 208), new MathLib.Value(1), true, true));
                    TheSystem.NormaliseComposition();
                    TheSystem.SetToNaturalAbundances();

                    TheSystem.Description = "Pb Isotope System";
                    break;

                case ElementSymbol.Sr:

                    TheSystem.Element = ElementSymbol.Sr;

                    //set the ratios
                    TheSystem.Ratios = new List<IsotopeRatio>();
                    // Strontium ratios are taken over 86; 84 is placed in the numerator, so one
                    // ratio has a lighter isotope on top.
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Sr, 84), new Isotope(ElementSymbol.Sr, 86)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Sr, 87), new Isotope(ElementSymbol.Sr, 86)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Sr, 88), new Isotope(ElementSymbol.Sr, 86)));

                    //add the isotopic abundance
                    TheSystem.IsotopicComposition = new List<IsotopeAbundance>();
                    // Every strontium isotope has true as its last flag, and 87 is the only one
                    // with true as its first flag.
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Sr, 84), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Sr, 86), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Sr, 87), new MathLib.Value(1), true, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Sr, 88), new MathLib.Value(1), false, true));
                    TheSystem.NormaliseComposition();
                    TheSystem.SetToNaturalAbundances();

                    TheSystem.Description = "Sr Isotope System";
                    break;

                case ElementSymbol.Nd:

                    TheSystem.Element = ElementSymbol.Nd;

                    //set the ratios
                    TheSystem.Ratios = new List<IsotopeRatio>();
                    // Neodymium gets six ratios, one for each of the other six isotopes, all over
                    // 144.
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Nd, 142), new Isotope(ElementSymbol.Nd, 144)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Nd, 143), new Isotope(ElementSymbol.Nd, 144)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Nd, 145), new Isotope(ElementSymbol.Nd, 144)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Nd, 146), new Isotope(ElementSymbol.Nd, 144)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Nd, 148), new Isotope(ElementSymbol.Nd, 144)));
                    TheSystem.Ratios.Add(new IsotopeRatio(new Isotope(ElementSymbol.Nd, 150), new Isotope(ElementSymbol.Nd, 144)));

                    //add the isotopic abundance
                    TheSystem.IsotopicComposition = new List<IsotopeAbundance>();
                    // Seven neodymium isotopes are listed; 143 is the only one with true as its
                    // first flag, and all have true as the last flag.
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 142), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 143), new MathLib.Value(1), true, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 144), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 145), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 146), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 148), new MathLib.Value(1), false, true));
                    TheSystem.IsotopicComposition.Add(new IsotopeAbundance(new Isotope(ElementSymbol.Nd, 150), new MathLib.Value(1), false, true));
                    TheSystem.NormaliseComposition();
                    TheSystem.SetToNaturalAbundances();

                    TheSystem.Description = "Nd Isotope System";
                    break;

                // Reached for any element without a case above, including U and Pb siblings not
                // written here; the message does not name the element.
                default:
                    throw new Exception("Unsupported isotope system.");

            }
        }
    }
}
