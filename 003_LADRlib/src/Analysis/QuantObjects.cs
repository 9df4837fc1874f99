/*
 * Holds quantification results per element and per sweep, and converts element weight-percent
 * results into atomic percent. QuantResultElementObject pairs a concentration with three flags,
 * and ConcentrationOK is true only when none of them is set. Both the mineral-norm conversion and
 * CompConverter use ConcentrationOK to decide whether a concentration counts. CompConverter clones
 * each input entry and turns each usable concentration into moles by dividing by the element's
 * exact atomic mass. It then sums those moles and rescales each usable entry to its percentage of
 * the sum.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LADRlib.Chem;

namespace LADRlib.Analysis
{
    public class QuantResultElementObject
    {
        public ElementSymbol Element;
        public double Concentration;
        public ElementConcentrationType ConcentrationType; // Wt% or At%
        public bool MissingQRO = false;
        public bool ContainsError = false;
        public bool BelowDetection = false;
        public double DetLimConcentration;

        public bool ConcentrationOK
        {
            // A single flag that is set (missing, error or below detection) makes the
            // concentration unusable, and every conversion in this file then treats it as zero.
            get { return !this.MissingQRO & !this.ContainsError & !this.BelowDetection; }
        }

        public QuantResultElementObject()
        {
        }

        public QuantResultElementObject(ElementSymbol _Element, ElementConcentrationType _ConcentrationType)
        {
            this.Element = _Element;
            this.ConcentrationType = _ConcentrationType;
        }

        public QuantResultElementObject Clone()
        {
            QuantResultElementObject R = new QuantResultElementObject();
            R.Element = this.Element;
            R.Concentration = this.Concentration;
            R.ConcentrationType = this.ConcentrationType;
            R.MissingQRO = this.MissingQRO;
            R.ContainsError = this.ContainsError;
            R.BelowDetection = this.BelowDetection;
            R.DetLimConcentration = this.DetLimConcentration;
            return R;
        }

        public MineralNormConcentration ToMineralConcentration()
        {
            MineralNormConcentration R = new MineralNormConcentration();
            R.Element = this.Element;
            // Flagged results are written as 0 rather than their measured value. The type is
            // always set to weight percent, whatever ConcentrationType holds.
            if (this.ConcentrationOK)
                R.Concentration = this.Concentration;
            else
                R.Concentration = 0;
            R.ConcType = LADRlib.Chem.ConcentrationType.WeightPercent;
            return R;
        }
    }

    [System.Serializable]
    public class QuantResultSweepObject
    {
        public long ProjectSweepNumber;
        public double TimePoint;
        public double Concentration;
        public double RatioCPS;

        public bool MassABelowDetection;
        public bool MassBBelowDetection;
        public double DetLimConcentration;

        public QuantResultSweepObject()
        {
        }
    }

    public static class CompConverter
    {
        /// <summary>
        /// Converts wt% concentrations to at% for all elements in dictionary
        /// </summary>
        public static Dictionary<ElementSymbol, QuantResultElementObject> WeightPercentToAtomicPercent(
            Dictionary<ElementSymbol, QuantResultElementObject> ElementalWeightPercent)
        {
            Dictionary<ElementSymbol, QuantResultElementObject> Result =
                new Dictionary<ElementSymbol, QuantResultElementObject>();
            double totalMoles = 0;

            foreach (var v in ElementalWeightPercent)
            {
                // Cloning leaves the caller's dictionary unchanged, and it copies the flags so the
                // second pass skips the same entries as the first.
                Result[v.Key] = v.Value.Clone();

                if (v.Value.ConcentrationOK)
                {
                    // Convert to moles
                    double exactMass = (double)PeriodicTable.GetElementDataBySymbol(v.Key).ExactA;
                    // Example: Si 20 wt% gives 20 / 28.0855 ≈ 0.712, and O 40 wt% gives 40 /
                    // 15.999 ≈ 2.500, for a total of 3.212. The second pass then gives Si ≈ 22.2
                    // at% and O ≈ 77.8 at%.
                    double moles = v.Value.Concentration / exactMass;
                    Result[v.Key].Concentration = moles;
                    totalMoles += moles;
                }
                else
                {
                    Result[v.Key].Concentration = 0;
                }

                Result[v.Key].DetLimConcentration = 0; // Detection limits no longer make sense, clear them out
            }

            foreach (var v in Result)
            {
                // Only entries whose moles went into totalMoles are rescaled, and flagged entries
                // stay at 0.
                if (v.Value.ConcentrationOK)
                {
                    v.Value.Concentration =  (v.Value.Concentration / totalMoles);
                    v.Value.Concentration *= 100;
                }
            }

            return Result;
        }

        /// <summary>
        /// Converts wt% concentrations to at% for all cations
        /// </summary>
        public static Dictionary<ElementSymbol, QuantResultElementObject> WeightPercentToCationAtomicPercent(
            Dictionary<ElementSymbol, QuantResultElementObject> ElementalWeightPercent)
        {
            Dictionary<ElementSymbol, QuantResultElementObject> Result =
                new Dictionary<ElementSymbol, QuantResultElementObject>();
            double totalMoles = 0;

            foreach (var v in ElementalWeightPercent)
            {
                Result[v.Key] = v.Value.Clone();

                // Elements that IsotopeHelper.IsCation rejects are set to 0 and left out of the
                // total, so the usable cations alone sum to 100.
                if (v.Value.ConcentrationOK && IsotopeHelper.IsCation(v.Key))
                {
                    // Convert to moles
                    double exactMass = (double)PeriodicTable.GetElementDataBySymbol(v.Key).ExactA;
                    double moles = v.Value.Concentration / exactMass;
                    Result[v.Key].Concentration = moles;
                    totalMoles += moles;
                }
                else
                {
                    Result[v.Key].Concentration = 0;
                }

                Result[v.Key].DetLimConcentration = 0; // Detection limits no longer make sense, clear them out
            }

            foreach (var v in Result)
            {
                // The cation test is repeated because rejected elements still report
                // ConcentrationOK. Without it, when no cation is usable, their 0 / 0 would become
                // NaN instead of staying 0.
                if (v.Value.ConcentrationOK && IsotopeHelper.IsCation(v.Key))
                {
                    v.Value.Concentration /= totalMoles; // Divide by moles of included elements to get atomic %
                    v.Value.Concentration *= 100; // Multiply by 100 to get percentage
                }
            }

            return Result;
        }
    }

}
