/*
 * Builds a table of possible spectral interferences for each integer mass from 1 to 256. For each
 * mass it records the isotopes that the periodic table reports at that nearest mass. It then
 * searches oxides: for every element, each valence of at most 3 is passed to the periodic table to
 * get element and oxygen atom counts. Isotope choices for both atoms are enumerated, and formulas
 * are kept when their mass equals the target and their normalised abundance exceeds 0.5.
 * StrippingEntry holds one mass's results and joins them into slash-separated display strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.MathLib;

namespace LADRlib.Processing
{
    public class StrippingEntry
    {
        public int A;

        /// <summary>
        /// Joins each isobaric isotope's pretty string with " / "; an empty list yields an empty
        /// string.
        /// </summary>
        public string AspectIsobaric
        {
            get
            {
                List<string> Components = new List<string>();
                foreach (Isotope a in IsobaricInterferences)
                    Components.Add(a.ToPrettyString());
                return String.Join(" / ", Components.ToArray());
            }
        }

        /// <summary>
        /// Same joining for the polyatomic formulas. An entry with a null Formula would throw here,
        /// but Strip always sets Formula before adding.
        /// </summary>
        public string AspectPolyAtomic
        {
            get
            {
                List<string> Components = new List<string>();
                foreach (PolyAtomic a in PolyAtomicInterferences)
                    Components.Add(a.Formula.ToPrettyString(true));
                return String.Join(" / ", Components.ToArray());
            }
        }

        public List<Isotope> IsobaricInterferences = new List<Isotope>();
        public List<PolyAtomic> PolyAtomicInterferences = new List<PolyAtomic>();
    }
    
    public static class SpectrumStripping
    {
        public static List<StrippingEntry> Strip()
        {
            // Both bounds are inclusive, so exactly 256 entries are returned, one per integer
            // mass.
            int Min_Mass = 1;
            int Max_Mass = 256;

            List<StrippingEntry> Ret = new List<StrippingEntry>();
            for (int A = Min_Mass; A <= Max_Mass; A++)
            {
                StrippingEntry NewStrippingEntry = new StrippingEntry();
                NewStrippingEntry.A = A;

                List<Isotope> IsobaricInterferences = PeriodicTable.GetAllIsotopesToNearestA(A); // pretty easy right?
                NewStrippingEntry.IsobaricInterferences.AddRange(IsobaricInterferences);

                // Oxide search limits: at most 3 atoms in a formula, valences up to 3, and
                // normalised abundance strictly above 0.5.
                int Max_Number_Of_Elements_In_Formula = 3;
                int Max_Valence = 3;
                double Desired_Abundance = 0.5;

                // oxygen should specifically be included here
                
                List<Isotope> IsotopesOfO = PeriodicTable.GetElementDataByZ(PeriodicTable.GetZFromSymbol(ElementSymbol.O)).Isotopes;
                // Each oxygen isotope index is encoded as a char so the combinations generator can
                // work over chars; Combinatorics.ToInt turns it back into an index into
                // IsotopesOfO.
                List<char> SafeIsotopesOfO = new List<char>();
                for (int i = 0; i < IsotopesOfO.Count; i++)
                {
                    SafeIsotopesOfO.Add(Combinatorics.ToSafeChar(i));
                }

                // Z runs from 1 to 118 inclusive, and each element's own isotope indices are
                // encoded the same way.
                for (int Z = 1; Z < 119; Z++)
                {
                    ElementData ed = PeriodicTable.GetElementDataByZ(Z);
                    List<char> CurrentSafeIsotopes = new List<char>();
                    for (int i = 0; i < ed.Isotopes.Count; i++)
                        CurrentSafeIsotopes.Add(Combinatorics.ToSafeChar(i));

                    foreach (int Val in ed.Valences)
                    {
                        if (Val <= Max_Valence)
                        {
                            int Number_Of_This_Element_In_Compound; // yes i know
                            int Number_Of_Oxygen_In_Compound;
                            PeriodicTable.CompoundRatios(-2, Val, out Number_Of_This_Element_In_Compound, out Number_Of_Oxygen_In_Compound);
                            // A ratio pair is kept only if both counts are positive and together
                            // make at most 3 atoms. For example, counts of 1 and 1 pass, while 2
                            // and 3 total 5 and are skipped.
                            if (Number_Of_This_Element_In_Compound > 0 && 
                                Number_Of_Oxygen_In_Compound > 0 && 
                                Number_Of_This_Element_In_Compound + Number_Of_Oxygen_In_Compound <= Max_Number_Of_Elements_In_Formula)
                            {
                                // Combinations with repetition produce unordered multisets of
                                // isotope indices, so two atoms of one element try each isotope
                                // pairing once rather than in both orders.
                                Combinatorics.Combinations<char> WithoutReps_O = new Combinatorics.Combinations<char>(SafeIsotopesOfO, Number_Of_This_Element_In_Compound, Combinatorics.GenerateOption.WithRepetition);
                                Combinatorics.Combinations<char> WithoutReps_X = new Combinatorics.Combinations<char>(CurrentSafeIsotopes, Number_Of_Oxygen_In_Compound, Combinatorics.GenerateOption.WithRepetition);
                                foreach (IList<char> o_isotope in WithoutReps_O)
                                {
                                    foreach (IList<char> x_isotope in WithoutReps_X)
                                    {
                                        // finally have all the combinations for this element state, now just see if it gives the right mass
                                        ChemicalFormula ThisCompound = new ChemicalFormula();
                                        // Every atom is added as its own component with count 1
                                        // and its charge; GatherComponents is only called on
                                        // formulas that pass the test below.
                                        foreach (char c in x_isotope)
                                        {
                                            Isotope RealX = ed.Isotopes[Combinatorics.ToInt(c)];
                                            ThisCompound.Components.Add(new ChemicalFormulaComponent(RealX, 1, Val));
                                        }

                                        foreach (char c in o_isotope)
                                        {
                                            Isotope RealO = IsotopesOfO[Combinatorics.ToInt(c)];
                                            ThisCompound.Components.Add(new ChemicalFormulaComponent(RealO, 1, -2));
                                        }

                                        // Both tests must pass. A formula of the right mass built
                                        // from rare isotopes is dropped when its normalised
                                        // abundance is 0.5 or less.
                                        if (ThisCompound.Mass == A && ThisCompound.GetNormalisedIsotopicAbundance() > Desired_Abundance)
                                        {
                                            ThisCompound.GatherComponents();
                                            PolyAtomic NewPoly = new PolyAtomic();
                                            NewPoly.PolyType = PolyAtomicType.Oxide;
                                            NewPoly.Formula = ThisCompound;
                                            NewStrippingEntry.PolyAtomicInterferences.Add(NewPoly);
                                        }
                                        
                                    }
                                }
                            }
                                
                        }
                    }

                }


                // Every mass gets an entry, even when no interference was found for it.
                Ret.Add(NewStrippingEntry);
            }


            return Ret;
        }

    }
}
