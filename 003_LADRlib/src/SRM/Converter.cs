using System;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.MathLib;

namespace LADRlib.SRM
{
    /// <summary>
    /// Converts concentrations held in weight percent into the chosen display unit, carrying the
    /// value's errors along.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Converts and handles the different concentration display types.
        /// </summary>
        /// <param name="CompositionWeightPercent">Concentration Entry value, in WEIGHT PERCENT</param>
        public static Value ConvertFromWtPercent(Value CompositionWeightPercent, Isotope Mass, CompositionDisplayType DisplayType)
        {
            // Returns null, not a value, when the isotope has no element or the element has no
            // positive default valence.
            var TargetElementSymbol = Mass.Symbol;
            if (TargetElementSymbol == ElementSymbol.Empty)
            {
                return null;
            }

            var ElementData = PeriodicTable.GetElementDataBySymbol(TargetElementSymbol);
            if (ElementData.DefaultValence > 0)
            {
                var OxygenCompound = QuantStoichCompounds.DefaultOxide();
                // Oxygen ratio is 2 / valence, e.g. valence 3 gives 0.667 oxygen per atom, as in
                // Al2O3.
                var OxygenCompoundRatio = 2.0 / ElementData.DefaultValence;
                return ConvertFromWtPercent(CompositionWeightPercent, Mass, DisplayType, OxygenCompound, OxygenCompoundRatio);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Converts and handles the different concentration display types, from Weight Percent value to weight percent, PPM or compound's converted weight percent value / PPM. Passing a weight percent value into this function results in weight percent value. Unit or conversion errors may occur if inputs are mixes of percent and PPM values.
        /// </summary>
        /// <param name="CompositionWeightPercent">Concentration Entry value, in WEIGHT PERCENT</param>
        public static Value ConvertFromWtPercent(Value CompositionWeightPercent, Isotope Mass, CompositionDisplayType DisplayType, QuantSetup TheQS)
        {
            if (TheQS == null)
            {
                // Without a quant setup, or with no unit for this mass, compound display types
                // fall back to the plain weight-percent value.
                return ConvertFromWtPercent(CompositionWeightPercent, Mass, DisplayType, null, 0);
            }
            else
            {
                //Find Target Element
                QuantSetupUnit TheSetup = TheQS.GetQuantSetupUnit(Mass);

                if (TheSetup == null) //none found
                {
                    return ConvertFromWtPercent(CompositionWeightPercent, Mass, DisplayType, null, 0);
                }
                else
                {
                    var OxideComound = TheSetup.StoichiometryCompound;
                    var OxideComoundRatio = TheSetup.StoichiometryRatio;
                    return ConvertFromWtPercent(CompositionWeightPercent, Mass, DisplayType, OxideComound, OxideComoundRatio);
                }
            }
        }
        /// <summary>
        /// Converts and handles the different concentration display types, from Weight Percent value to weight percent, PPM or compound's converted weight percent value / PPM. This function assumes your input is weight percent.
        /// </summary>
        /// <param name="CompositionWeightPercent">Concentration Entry value, in WEIGHT PERCENT</param>
        public static Value ConvertFromWtPercent(Value CompositionWeightPercent, Isotope Mass, CompositionDisplayType DisplayType, ChemicalFormula StoichCompound, double StoichRatio)
        {
            switch (DisplayType)
            {
                default:
                    throw new Exception("Unsupported format.");
                case CompositionDisplayType.AutoPPM:
                    //Wt% -> WPPM
                    if (CompositionWeightPercent.Number >= 1)
                    {
                        return CompositionWeightPercent;
                    }
                    else
                    {
                        // 1 wt% is 10000 ppm, e.g. 0.05 wt% becomes 500 ppm.
                        return ValueMath.Multiply(CompositionWeightPercent, new Value(10000));
                    }
                case CompositionDisplayType.WeightPercent:
                    return CompositionWeightPercent;
                case CompositionDisplayType.PPM:
                    //Wt% -> WPPM
                    return ValueMath.Multiply(CompositionWeightPercent, new Value(10000));
                case CompositionDisplayType.WeightPercentCompound:
                case CompositionDisplayType.PPMCompound:
                    // A missing compound, a zero ratio or an unknown element returns the input
                    // unchanged as weight percent, even when PPMCompound was asked for.
                    if (StoichCompound == null) //stoichoimetry compound missing
                    {
                        return CompositionWeightPercent;
                    }
                    if (StoichRatio == 0) //stoichoimetry compound missing
                    {
                        return CompositionWeightPercent;
                    }

                    var element = PeriodicTable.GetElementDataBySymbol(Mass.Symbol);
                    if (element == null)
                    {
                        return CompositionWeightPercent;
                    }

                    double ChemCompoundMass = (double)StoichCompound.ExactMass;
                    double OxideMultiplier = StoichRatio;
                    double TargetElementMass = (double)element.ExactA;
                    // Adds the mass of the compound carried per unit of element: value / element
                    // mass / ratio * compound mass, plus the element's own share. For example 10
                    // wt% with element mass 27, ratio 0.667 and compound mass 16 gives
                    // 10/27/0.667*16 + 10 ≈ 18.9.
                    double NumVal = (CompositionWeightPercent.Number / TargetElementMass / OxideMultiplier * ChemCompoundMass) + CompositionWeightPercent.Number;

                    //Errors
                    var TheError = CompositionWeightPercent.GetAbsoluteError();
                    // Positive and negative errors are scaled by the same factor as the value, so
                    // the relative error stays the same.
                    double CompError_UncertaintyPositive = TheError.PositiveError / TargetElementMass / OxideMultiplier * ChemCompoundMass + TheError.PositiveError;
                    double CompError_UncertaintyNegative = TheError.NegativeError / TargetElementMass / OxideMultiplier * ChemCompoundMass + TheError.NegativeError;

                    if (DisplayType == CompositionDisplayType.PPMCompound) //wt% -> WPPM 
                    {
                        // The value and both errors are scaled together so they stay in the same
                        // unit.
                        NumVal *= 10000;
                        CompError_UncertaintyPositive *= 10000;
                        CompError_UncertaintyNegative *= 10000;
                    }
                    return new Value(NumVal, CompError_UncertaintyPositive, CompError_UncertaintyNegative);
            }
        }
    }
}
