/*
 * Checks whether a measured elemental composition fits a mineral formula within a tolerance, and
 * converts compositions among weight percent, atomic percent and mol fraction. NormToFormula
 * parses each ';'-separated formula and passes it to NormToMineral. NormToMineral converts the
 * composition to mol fraction through Convert, gives each formula component a normalizer, and
 * feeds each normalizer the sample amount of every element in its component. It then compares the
 * mean component deviation with the tolerance. Elements listed by more than one component are
 * shared out among those components according to what each still has remaining.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Chem
{
    /// <summary>
    /// One element's measured amount; ConcType says how Concentration is to be read, and Convert
    /// requires every entry of a list to carry the same ConcType.
    /// </summary>
    public class MineralNormConcentration
    {
        public ElementSymbol Element;
        public double Concentration;
        public ConcentrationType ConcType;

        public MineralNormConcentration()
        {
            // Does nothing
        }

        public MineralNormConcentration(ElementSymbol El, double Conc, ConcentrationType TypeOfConcentration)
        {
            this.Element = El;
            this.Concentration = Conc;
            this.ConcType = TypeOfConcentration;
        }
    }

    /// <summary>
    /// Stateless helpers; the composition lists passed in are never modified, and new lists are
    /// built instead, though Convert can hand back the input list itself when no conversion is
    /// needed.
    /// </summary>
    public static class MineralNorm
    {
        /// <summary>
        /// Returns whether a formula/composition pair can be normalized. The input
        /// concentration can be in any type including weight-percent, atomic-percent or 
        /// mol-fraction.
        /// </summary>
        public static bool NormToFormula(List<MineralNormConcentration> Composition, string Formula, double Tolerance)
        {
            // Iterate over all formulae. If any of them fit, then return true.
            string[] FormulaStrings = Formula.Split(';');

            // Formulas are tried in order and the first one that fits ends the search; a part the
            // parser rejects (null) is skipped instead of failing the whole call.
            foreach (string fs in FormulaStrings)
            {
                MineralFormula testformula = MineralFormulaParser.FromString(fs);
                if (testformula != null)
                {
                    if (NormToMineral(Composition, testformula, Tolerance)) return true;
                }
            }

            // Reached when no part both parses and fits, including when every part fails to parse.
            return false;
        }

        public static bool NormToMineral(List<MineralNormConcentration> Composition, MineralFormula Mineral, double Tolerance)
        {
            // A null mineral or composition, an empty composition or a negative tolerance all mean
            // no fit; the '||' short-circuits once the null test is true, so Composition.Count is
            // not read on a null list.
            if ((Mineral == null) | (Composition == null) || (Composition.Count == 0) || (Tolerance < 0.0)) return false;
            // A tolerance of 100 or more is accepted before the formula's atoms or components are
            // even examined.
            if (Tolerance >= 100.0) return true;


            // Check for weird circumstances.
            if (Mineral.NumberOfAtoms <= 0) return false;
            // A formula with no atoms or no components leaves nothing to compare the sample
            // against.
            if (Mineral.Components.Count <= 0) return false;


            // Convert Composition to mol fraction.
            if (Composition[0].ConcType != ConcentrationType.MolFraction)
            {
                // The first entry's type decides, and Convert throws if entries disagree.
                // Reassigning the parameter means later steps and the recursive call below use the
                // mol-fraction list, while the caller's list stays as it was.
                Composition = Convert(Composition, ConcentrationType.MolFraction);
            }
            // If an element appears twice in the composition, the later entry is the one looked
            // up.
            Dictionary<ElementSymbol, MineralNormConcentration> CompositionAsDictionary = ConvertToDictionary(Composition);
            // Every normalizer is given this same total atom count of the whole formula.
            double MineralTotalApfu = Mineral.NumberOfAtoms;

            // Wrap each formula component in a normalizer.
            List<MineralFormulaComponentNormalizer> ToleranceControls = new List<MineralFormulaComponentNormalizer>();


            foreach (MineralFormulaComponent c in Mineral.Components)
            {
                ToleranceControls.Add(new MineralFormulaComponentNormalizer(c, MineralTotalApfu));
            }

            // Now, count all the elements up. Determine if any are left that could have accountability problems.
            // Dictionary of Lists of components by element. Could have accountability problems means that they are in more than one mineral component.
            Dictionary<ElementSymbol, List<MineralFormulaComponentNormalizer>> CountTable = new Dictionary<ElementSymbol, List<MineralFormulaComponentNormalizer>>();
            // Maps each element to every normalizer whose component lists it; Fe listed in both
            // (Fe,Mg) and (Fe,Ti) ends up with two entries, which is how shared elements are
            // detected below.
            foreach (MineralFormulaComponentNormalizer t in ToleranceControls)
            {
                foreach (ElementSymbol e in t.TheComponent.Elements)
                {
                    if (!CountTable.ContainsKey(e))
                    {
                        CountTable[e] = new List<MineralFormulaComponentNormalizer>();
                    }
                    CountTable[e].Add(t);
                }
            }

            List<ElementSymbol> InCommonElements = new List<ElementSymbol>();
            foreach (KeyValuePair<ElementSymbol, List<MineralFormulaComponentNormalizer>> pair in CountTable)
            {
                // Only elements found in two or more components are shared; all others are
                // assigned directly.
                if (pair.Value.Count > 1) InCommonElements.Add(pair.Key);
            }

            // We have to determine whether we can actually evaluate the normalized factors using all the elements in common at once.

            bool BypassTheDivisionProblem = true;
            // The sharing step below settles one shared element per component at a time, so a
            // component holding two or more shared elements cannot be handled this way.
            foreach (MineralFormulaComponentNormalizer c in ToleranceControls)
            {
                int NumberOfElementsInCommon = 0;
                foreach (ElementSymbol ec in c.TheComponent.Elements)
                {
                    if (InCommonElements.Contains(ec)) NumberOfElementsInCommon++;
                }

                if (NumberOfElementsInCommon > 1)
                {
                    BypassTheDivisionProblem = false;
                    break;
                }
            }

            if (!BypassTheDivisionProblem)
            {
                // Then, merge the terms that need to be merged or else they won't work.
                MineralFormula clone = Mineral.Clone();
                // A merged copy is used so the caller's formula is not changed; the recursive call
                // repeats every step on it, with the composition already in mol fraction.
                clone.MergeTerms();
                return NormToMineral(Composition, clone, Tolerance);
            }

            // Elements owned by a single component take the sample's mol fraction directly; an
            // element missing from the sample is given 0.
            foreach (MineralFormulaComponentNormalizer t in ToleranceControls)
            {
                foreach (ElementSymbol e in t.TheComponent.Elements)
                {
                    if (InCommonElements.Contains(e)) continue;
                    else
                    {
                        double ModelledConc = 0.0;
                        if (CompositionAsDictionary.ContainsKey(e))
                        {
                            ModelledConc = CompositionAsDictionary[e].Concentration;
                        }
                        t.AddMolFraction(e, ModelledConc);
                    }
                }
            }

            // Shared elements are handled only after every unshared element has been added, so
            // MolFractionRemaining is read after those additions.
            foreach (ElementSymbol e in InCommonElements)
            {
                // Cannot trigger for elements picked by the Count > 1 test above; it checks that
                // CountTable and InCommonElements agree.
                if (CountTable[e].Count <= 1) throw new Exception("Programming error."); // This is a consistency problem.

                double ModelledConc = 0.0;
                if (CompositionAsDictionary.ContainsKey(e))
                {
                    ModelledConc = CompositionAsDictionary[e].Concentration;
                }

                // With none of the element in the sample, each sharing component still receives an
                // explicit 0 for it.
                if (ModelledConc <= 0.0)
                {
                    foreach (MineralFormulaComponentNormalizer t in CountTable[e])
                    {
                        t.AddMolFraction(e, 0);
                    }
                    continue;
                }

                // First, add all the remaining mol fraction of the mineral formula components we have.
                double DividendMineralMolFractionTotal = 0;
                foreach (MineralFormulaComponentNormalizer t in CountTable[e])
                {
                    // Every other element of each sharing component has been added already, and
                    // the bypass check allows at most one shared element per component, so e must
                    // be the only element left in each.
                    if (t.AllElementsAccountedFor) throw new Exception("Programming error.");
                    if (!t.SingleElementRemaining) throw new Exception("Programming error.");
                    if (t.GetSingleElementRemaining() != e) throw new Exception("Programming error."); // If true, there is a serious error.

                    // Only positive remainders enter the total; a zero or negative remainder
                    // contributes nothing to the split.
                    if (t.MolFractionRemaining > 0.0)
                    {
                        DividendMineralMolFractionTotal += t.MolFractionRemaining;
                    }
                }

                // There are three things that can happen.
                if (DividendMineralMolFractionTotal <= 0)
                {
                    // Then we've run into a circumstance where we're out of mineral modelling and there's some of the element left
                    // to compensate. Therefore we have to just divide the remaining sample amount amongst all the remaining mineral amounts.

                    double ModelledLeft = ModelledConc;
                    // Case where no sharing component has a positive remainder: the sample amount
                    // is split evenly, so 0.2 over two components gives 0.1 each.
                    double RemainderFromDividend = 0;

                    RemainderFromDividend = ModelledLeft / CountTable[e].Count;

                    foreach (MineralFormulaComponentNormalizer t in CountTable[e])
                    {
                        double DividedOut = 0;
                        DividedOut += RemainderFromDividend;
                        t.AddMolFraction(e, DividedOut);
                        ModelledLeft -= DividedOut;
                    }

                    // The leftover must be zero within 1e-9; the loop hands out exactly the sample
                    // amount, so this only absorbs rounding.
                    if ((ModelledLeft > 0.000000001) | (ModelledLeft < -0.000000001))
                    {
                        // Then this was a serious error. The amount doesn't add up.
                        throw new Exception("Programming error.");
                    }
                }
                else if (ModelledConc > DividendMineralMolFractionTotal)
                {
                    // Case where the sample holds more than the positive remainders: each
                    // component gets its remainder plus an equal share of the excess. With
                    // remainders 0.1 and 0.3 and a sample of 0.6, the excess of 0.2 gives 0.1
                    // each, so they receive 0.2 and 0.4, which sum to 0.6.
                    double ModelledLeft = ModelledConc;
                    double RemainderFromDividend = 0;
                    double MultiplierOnDividend = 1;

                    // Then we've run into the circumstance where we are lower in abundance of remaining mineral than the sample needs.
                    // Each component gets its full remaining amount, and the excess is metered out equally.
                    MultiplierOnDividend = 1;
                    RemainderFromDividend = (ModelledLeft - DividendMineralMolFractionTotal) / CountTable[e].Count;

                    foreach (MineralFormulaComponentNormalizer t in CountTable[e])
                    {
                        double MolFractionTotal = t.MolFractionRemaining;
                        // Matches the positive-only total above, so the amounts handed out still
                        // add up to the sample value.
                        if (MolFractionTotal < 0) MolFractionTotal = 0; // Negative remainders count as zero.

                        double DividedOut = 0;
                        if (MultiplierOnDividend > 0.0)
                        {
                            DividedOut += (MolFractionTotal * MultiplierOnDividend);
                        }

                        if (RemainderFromDividend > 0.0)
                        {
                            DividedOut += (RemainderFromDividend);
                        }

                        t.AddMolFraction(e, DividedOut);
                        ModelledLeft -= DividedOut;
                    }

                    if ((ModelledLeft> 0.000000001) | (ModelledLeft < -0.000000001))
                    {
                        // Then this was a serious error. The amount doesn't add up.
                        throw new Exception("Programming error.");
                    }


                }
                else
                {
                    // Case where the sample holds no more than the remainders: each remainder is
                    // scaled by sample over total. With remainders 0.1 and 0.3 and a sample of
                    // 0.2, the factor is 0.5, giving 0.05 and 0.15.
                    double ModelledLeft = ModelledConc;
                    double RemainderFromDividend = 0;
                    double MultiplierOnDividend = 1;

                    // Then the sample needs no more than the remaining mineral provides.
                    // Each component gets its remaining amount scaled down in proportion.
                    MultiplierOnDividend = (ModelledConc / DividendMineralMolFractionTotal);
                    RemainderFromDividend = 0;

                    foreach (MineralFormulaComponentNormalizer t in CountTable[e])
                    {
                        double MolFractionTotal = t.MolFractionRemaining;
                        if (MolFractionTotal < 0) MolFractionTotal = 0; // Negative remainders count as zero.

                        double DividedOut = 0;
                        if (MultiplierOnDividend > 0.0)
                        {
                            DividedOut += (MolFractionTotal * MultiplierOnDividend);
                        }

                        if (RemainderFromDividend > 0.0)
                        {
                            DividedOut += (RemainderFromDividend);
                        }
                        t.AddMolFraction(e, DividedOut);
                        ModelledLeft -= DividedOut;
                    }

                    if ((ModelledLeft > 0.000000001) | (ModelledLeft < -0.000000001))
                    {
                        // Then this was a serious error. The amount doesn't add up.
                        throw new Exception("Programming error.");
                    }
                }
            }

            // Collect the deviation of each component, skipping single-element H and He components.
            List<double> Deviations = new List<double>();
            // Components made of H alone or He alone are left out of the deviation list; a
            // multi-element component that includes H is still counted.
            List<ElementSymbol> ExemptElements = new List<ElementSymbol> { ElementSymbol.H, ElementSymbol.He };
            foreach (MineralFormulaComponentNormalizer t in ToleranceControls)
            {
                if ((!t.TheComponent.IsSingleElement) || (!ExemptElements.Contains(t.TheComponent.SingleElement)))
                {
                    // Deviations are computed only after every element of every component has had
                    // a mol fraction added above.
                    Deviations.Add(t.ComputeDeviation());
                }
            }

            // Now show the assessment and see whether it fits the normality criteria.
            double TestValue = 0.0;
            // The mean of the component deviations is the value compared against the tolerance.
            NormToleranceAssessment ToleranceAssessmentProtocol = NormToleranceAssessment.ByMean;
            switch (ToleranceAssessmentProtocol)
            {
                case NormToleranceAssessment.ByMax:
                    TestValue = LADRlib.MathLib.ValueStats.Max(Deviations);
                    break;

                case NormToleranceAssessment.ByMean:
                    TestValue = LADRlib.MathLib.ValueStats.Mean(Deviations);
                    break;
            }

            // The comparison is inclusive, so a mean deviation exactly equal to the tolerance
            // still counts as a fit.
            return TestValue <= Tolerance;
        }

        /// <summary>
        /// Converts a list of normalization concentrations to an indexable dictionary.
        /// </summary>
        public static Dictionary<ElementSymbol, MineralNormConcentration> ConvertToDictionary(List<MineralNormConcentration> Composition)
        {
            // A repeated element keeps only its last entry; earlier values for it are dropped, not
            // summed.
            Dictionary<ElementSymbol, MineralNormConcentration> Dict = new Dictionary<ElementSymbol, MineralNormConcentration>();
            foreach (MineralNormConcentration c in Composition)
            {
                Dict[c.Element] = c;
            }
            return Dict;
        }

        /// <summary>
        /// Primary conversion routine that does any conversion between supported concentration types.
        /// </summary>
        public static List<MineralNormConcentration> Convert(List<MineralNormConcentration> Composition, ConcentrationType OutputType)
        {
            // Check input.
            if (Composition.Count <= 0) return new List<MineralNormConcentration>();
            // The first entry's type is taken as the type of the whole list, and any entry that
            // differs causes an exception.
            ConcentrationType InputType = Composition[0].ConcType;
            foreach (MineralNormConcentration c in Composition)
            {
                if (c.ConcType != InputType) throw new Exception("Inconsistent composition. All input conc types must be the same.");
            }


            // Convert according to the input type.
            switch (InputType)
            {
                // Unknown input falls through to the exception after the switch.
                case ConcentrationType.Unknown:
                    break;

                case ConcentrationType.WeightPercent:
                    return ConvertFromWeightPercent(Composition, OutputType);

                case ConcentrationType.AtomicPercent:
                    return ConvertFromAtomicPercent(Composition, OutputType);

                case ConcentrationType.MolFraction:
                    return ConvertFromMolFraction(Composition, OutputType);
            }

            throw new Exception("Unable to convert from \"Unknown\" conc type.");
        }

        private static List<MineralNormConcentration> ConvertFromWeightPercent(List<MineralNormConcentration> Composition, ConcentrationType OutputType)
        {
            // A same-type request returns the input list itself, not a copy; the other two
            // converters do the same.
            if (OutputType == ConcentrationType.WeightPercent) return Composition;

            double ComputedSum = 0.0;
            foreach (MineralNormConcentration c in Composition)
            {
                ElementData ed = PeriodicTable.GetElementDataBySymbol(c.Element);
                // Weight percent divided by ExactA gives a relative atom amount, and the sum of
                // these normalizes the output. With 50 and 50 weight percent and ExactA values of
                // 10 and 40, the amounts are 5 and 1.25, sum 6.25, giving fractions 0.8 and 0.2.
                double AtomValue = c.Concentration / ((double)ed.ExactA);
                ComputedSum += AtomValue;
            }

            // Mol fraction output keeps a multiplier of 1, so the fractions add up to 1; atomic
            // percent scales them to add up to 100.
            double FinalMultiplier = 1.0;
            if (OutputType == ConcentrationType.AtomicPercent)
            {
                FinalMultiplier = 100.0;
            }

            List<MineralNormConcentration> OutputComposition = new List<MineralNormConcentration>();
            foreach (MineralNormConcentration c in Composition)
            {
                ElementData ed = PeriodicTable.GetElementDataBySymbol(c.Element);
                double AtomValue = c.Concentration / ((double)ed.ExactA);


                MineralNormConcentration NewOutput = new MineralNormConcentration();
                NewOutput.Element = c.Element;
                NewOutput.ConcType = OutputType;
                // Because each value is divided by the shared sum, the output is normalized even
                // when the input weight percents did not total 100.
                NewOutput.Concentration = (AtomValue / ComputedSum) * FinalMultiplier;
                OutputComposition.Add(NewOutput);
            }

            return OutputComposition;
        }

        private static List<MineralNormConcentration> ConvertFromAtomicPercent(List<MineralNormConcentration> Composition, ConcentrationType OutputType)
        {
            if (OutputType == ConcentrationType.AtomicPercent) return Composition;
            else if (OutputType == ConcentrationType.MolFraction)
            {
                List<MineralNormConcentration> OutputComposition = new List<MineralNormConcentration>();
                foreach (MineralNormConcentration c in Composition)
                {
                    MineralNormConcentration NewOutput = new MineralNormConcentration();
                    NewOutput.Element = c.Element;
                    NewOutput.ConcType = OutputType;
                    // Atomic percent becomes mol fraction by a plain division by 100 with no
                    // renormalization, so the output sums to 1 only when the input summed to 100.
                    NewOutput.Concentration = c.Concentration / 100.0;
                    OutputComposition.Add(NewOutput);
                }
                return OutputComposition;
            }
            else if (OutputType == ConcentrationType.WeightPercent)
            {
                double ResultantAtomicPercentValueSum = 0;
                foreach (MineralNormConcentration c in Composition)
                {
                    ElementData ed = PeriodicTable.GetElementDataBySymbol(c.Element);
                    // Multiplying by ExactA turns atom amounts into relative masses; dividing by
                    // their sum and multiplying by 100 yields weight percent that adds up to 100
                    // whatever the input total was.
                    double AtomicPercentToWeightPercent = c.Concentration * ((double)ed.ExactA);
                    ResultantAtomicPercentValueSum += AtomicPercentToWeightPercent;
                }

                List<MineralNormConcentration> OutputComposition = new List<MineralNormConcentration>();
                foreach (MineralNormConcentration c in Composition)
                {
                    ElementData ed = PeriodicTable.GetElementDataBySymbol(c.Element);
                    double AtomicPercentToWeightPercent = c.Concentration * ((double)ed.ExactA);

                    MineralNormConcentration NewOutput = new MineralNormConcentration();
                    NewOutput.Element = c.Element;
                    NewOutput.ConcType = OutputType;
                    NewOutput.Concentration = (AtomicPercentToWeightPercent / ResultantAtomicPercentValueSum) * 100.0;
                    OutputComposition.Add(NewOutput);
                }

                return OutputComposition;
            }

            // Reached for any output type not handled above, such as Unknown.
            throw new Exception("Unsupported output conc type.");
        }

        private static List<MineralNormConcentration> ConvertFromMolFraction(List<MineralNormConcentration> Composition, ConcentrationType OutputType)
        {
            if (OutputType == ConcentrationType.MolFraction) return Composition;
            else if (OutputType == ConcentrationType.AtomicPercent)
            {
                List<MineralNormConcentration> OutputComposition = new List<MineralNormConcentration>();
                foreach (MineralNormConcentration c in Composition)
                {
                    MineralNormConcentration NewOutput = new MineralNormConcentration();
                    NewOutput.Element = c.Element;
                    NewOutput.ConcType = OutputType;
                    // Mol fraction times 100 gives atomic percent, again without renormalizing.
                    NewOutput.Concentration = c.Concentration * 100.0;
                    OutputComposition.Add(NewOutput);
                }
                return OutputComposition;
            }
            else if (OutputType == ConcentrationType.WeightPercent)
            {
                double ResultantAtomicPercentValueSum = 0;
                foreach (MineralNormConcentration c in Composition)
                {
                    ElementData ed = PeriodicTable.GetElementDataBySymbol(c.Element);
                    // Same mass weighting as the atomic-percent path; the factor of 100 between
                    // mol fraction and atomic percent cancels in the normalization, so no division
                    // by 100 is needed here.
                    double AtomicPercentToWeightPercent = c.Concentration * ((double)ed.ExactA);
                    ResultantAtomicPercentValueSum += AtomicPercentToWeightPercent;
                }

                List<MineralNormConcentration> OutputComposition = new List<MineralNormConcentration>();
                foreach (MineralNormConcentration c in Composition)
                {
                    ElementData ed = PeriodicTable.GetElementDataBySymbol(c.Element);
                    double AtomicPercentToWeightPercent = c.Concentration * ((double)ed.ExactA);

                    MineralNormConcentration NewOutput = new MineralNormConcentration();
                    NewOutput.Element = c.Element;
                    NewOutput.ConcType = OutputType;
                    NewOutput.Concentration = (AtomicPercentToWeightPercent / ResultantAtomicPercentValueSum) * 100.0;
                    OutputComposition.Add(NewOutput);
                }

                return OutputComposition;
            }

            // Reached for any output type not handled above, such as Unknown.
            throw new Exception("Unsupported output conc type.");
        }
    }
}
