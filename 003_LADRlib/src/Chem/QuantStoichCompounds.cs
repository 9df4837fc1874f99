/*
 * Supplies preset stoichiometry tables and anion formulas for quantification. Three methods return
 * element/number pairs for mono-sulfide, bisulfide and carbonate hosts; the remaining methods
 * build ChemicalFormula objects whose components come from PeriodicTable entries looked up by
 * atomic number, each made of the element's symbol and ExactA, a count and a signed per-atom
 * value. DefaultCompounds gathers ten such formulas in a fixed order. Every call builds new lists
 * and objects, so callers can change the results without affecting later calls.
 */
using System;
using System.Collections.Generic;
using LADRlib.SRM;

namespace LADRlib.Chem
{
    public static class QuantStoichCompounds
    {
        /// <summary>
        /// Most metals get 1; Ag and Au get 2, Sb and Bi get .667, W and Re get .5, and the two
        /// anion-forming elements As and Se get -1.
        /// </summary>
        public static List<Tuple<ElementSymbol, double>> GetDefaultMonoSulfideStoich()
        {
            return new List<Tuple<ElementSymbol, double>>() { 
            new Tuple<ElementSymbol, double>(ElementSymbol.Fe, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ni, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Co, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Cu, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ag, 2),
            new Tuple<ElementSymbol, double>(ElementSymbol.Cd, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Zn, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Hg, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Mo, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Sb, .667),
            new Tuple<ElementSymbol, double>(ElementSymbol.Bi, .667),
            new Tuple<ElementSymbol, double>(ElementSymbol.As, -1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Se, -1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Sn, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Te, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pb, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.W, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Re, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Au, 2),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pt, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pd, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ru, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Rh, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Os, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ir, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Tl, 1)
            };
        }

        /// <summary>
        /// Each value is the mono-sulfide value halved, e.g. Fe 1 to .5, Ag 2 to 1, W .5 to .25 and
        /// Sb .667 to .333 (rounded), except As and Se, which stay at -1.
        /// </summary>
        public static List<Tuple<ElementSymbol, double>> GetDefaultBiSulfideStoich()
        {
            return new List<Tuple<ElementSymbol, double>>() { 
            new Tuple<ElementSymbol, double>(ElementSymbol.Fe, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ni, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Co, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Cu, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ag, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Cd, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Zn, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Hg, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Mo, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Sb, .333),
            new Tuple<ElementSymbol, double>(ElementSymbol.Bi, .333),
            new Tuple<ElementSymbol, double>(ElementSymbol.As, -1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Se, -1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Sn, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Te, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pb, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.W, .25),
            new Tuple<ElementSymbol, double>(ElementSymbol.Re, .25),
            new Tuple<ElementSymbol, double>(ElementSymbol.Au, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pt, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pd, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ru, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Rh, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Os, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ir, .5),
            new Tuple<ElementSymbol, double>(ElementSymbol.Tl, .5)
            };
        }


        /// <summary>
        /// Ten carbonate cations, all at 1 except Na at 2.
        /// </summary>
        public static List<Tuple<ElementSymbol, double>> GetDefaultCarbonateStoich()
        {
            return new List<Tuple<ElementSymbol, double>>() { 
            new Tuple<ElementSymbol, double>(ElementSymbol.Ca, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Mg, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Cd, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Mn, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Fe, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Zn, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Pb, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Sr, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Ba, 1),
            new Tuple<ElementSymbol, double>(ElementSymbol.Na, 2)
            };
        }
        
        /// <summary>
        /// Returns ten formulas in this order: oxide, carbonate, phosphate, sulfate, orthosilicate,
        /// the chlorine formula, the fluorine formula, sulfide, arsenide and the combined
        /// sulfur-arsenic formula.
        /// </summary>
        public static List<ChemicalFormula> DefaultCompounds()
        {

            ElementData O = PeriodicTable.GetElementDataByZ(8);
            ElementData F = PeriodicTable.GetElementDataByZ(9);
            ElementData Cl = PeriodicTable.GetElementDataByZ(17);
            // The five oxygen-based anions come first because the list is seeded with them before
            // the single-element anions are appended.
            List<LADRlib.Chem.ChemicalFormula> bases = new List<ChemicalFormula> { DefaultOxide(), DefaultCarbonate(), DefaultPhosphate(), DefaultSulfate(), DefaultOrthosilicate() };

            // Built inline from chlorine (Z=17): one atom with a value of -1.
            ChemicalFormula aHalide = new ChemicalFormula();
            aHalide.Components.Add(new ChemicalFormulaComponent(new Isotope(Cl.Symbol, Cl.ExactA), 1, -1));
            bases.Add(aHalide);

            // The formula held in aHydroxide is built from fluorine (Z=9), one atom with a value
            // of -1, and added after the chlorine formula.
            ChemicalFormula aHydroxide = new ChemicalFormula();
            aHydroxide.Components.Add(new ChemicalFormulaComponent(new Isotope(F.Symbol, F.ExactA), 1, -1));
            bases.Add(aHydroxide);

            bases.Add(DefaultSulfide());
            bases.Add(DefaultArsenide());
            bases.Add(DefaultSulfurArsenic());
            return bases;
        }

        /// <summary>
        /// One oxygen atom with -2; like every builder here, it reads the element through
        /// GetElementDataByZ and would throw on member access if that lookup returned null.
        /// </summary>
        public static ChemicalFormula DefaultOxide()
        {
            ElementData O = PeriodicTable.GetElementDataByZ(8);
            ChemicalFormula theCompound = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(O.Symbol, O.ExactA), 1, -2) } };
            return theCompound;
        }

        public static ChemicalFormula DefaultSulfide()
        {
            ElementData S = PeriodicTable.GetElementDataByZ(16);
            // One sulfur atom (Z=16) with -2, the same shape as the oxide.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(S.Symbol, S.ExactA), 1, -2) } };
            return FoSp;
        }

        public static ChemicalFormula DefaultArsenide()
        {
            ElementData AS = PeriodicTable.GetElementDataByZ(33);
            // One arsenic atom (Z=33) with -1, matching the -1 that As carries in both sulfide
            // stoichiometry tables.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(AS.Symbol, AS.ExactA), 1, -1) } };
            return FoSp;
        }

        public static ChemicalFormula DefaultSulfurArsenic()
        {
            ElementData S = PeriodicTable.GetElementDataByZ(16);
            ElementData AS = PeriodicTable.GetElementDataByZ(33);
            // Taking the second argument as a count and the third as a per-atom value, the two
            // components sum to 1×-2 + 1×-1 = -3.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(S.Symbol, S.ExactA), 1, -2), new ChemicalFormulaComponent(new Isotope(AS.Symbol, AS.ExactA), 1, -1) } };
            return FoSp;
        }
        

        public static ChemicalFormula DefaultSulfate()
        {
            ElementData S = PeriodicTable.GetElementDataByZ(16);
            ElementData O = PeriodicTable.GetElementDataByZ(8);
            // Sulfur at +6 with four oxygens at -2 gives 6 + 4×-2 = -2 for the whole group.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(S.Symbol, S.ExactA), 1, 6), new ChemicalFormulaComponent(new Isotope(O.Symbol, O.ExactA), 4, -2) } };
            return FoSp;
        }

        public static ChemicalFormula DefaultCarbonate()
        {
            ElementData C = PeriodicTable.GetElementDataByZ(6);
            ElementData O = PeriodicTable.GetElementDataByZ(8);
            // Carbon at +4 with three oxygens: 4 + 3×-2 = -2.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(C.Symbol, C.ExactA), 1, 4), new ChemicalFormulaComponent(new Isotope(O.Symbol, O.ExactA), 3, -2) } };
            return FoSp;
        }

        public static ChemicalFormula DefaultPhosphate()
        {
            ElementData P = PeriodicTable.GetElementDataByZ(15);
            ElementData O = PeriodicTable.GetElementDataByZ(8);
            // Phosphorus at +5 with four oxygens: 5 + 4×-2 = -3.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(P.Symbol, P.ExactA), 1, 5), new ChemicalFormulaComponent(new Isotope(O.Symbol, O.ExactA), 4, -2) } };
            return FoSp;
        }

        public static ChemicalFormula DefaultOrthosilicate()
        {
            ElementData Si = PeriodicTable.GetElementDataByZ(14);
            ElementData O = PeriodicTable.GetElementDataByZ(8);
            // Silicon at +4 with four oxygens: 4 + 4×-2 = -4, the most negative group in
            // DefaultCompounds.
            ChemicalFormula FoSp = new ChemicalFormula() { Components = { new ChemicalFormulaComponent(new Isotope(Si.Symbol, Si.ExactA), 1, 4), new ChemicalFormulaComponent(new Isotope(O.Symbol, O.ExactA), 4, -2) } };
            return FoSp;
        }
    }
}
