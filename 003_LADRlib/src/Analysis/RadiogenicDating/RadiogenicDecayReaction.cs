/*
 * Describes a decay reaction as lists of parent and daughter components plus free-text accessory
 * terms, and converts between age and daughter/parent isotope ratio. The half-life is stored and
 * the decay constant is derived from it on every read. Ratio and age calculations look up the
 * requested isotopes among the daughters and parents, retry with the two swapped so an inverted
 * ratio also works, and then apply D/P = (Dcoeff/Pcoeff)(e^(λt) − 1) or its inverse.
 * Custom-flagged reactions skip the lookup, use the combined 207Pb/206Pb uranium formula, and
 * solve for age by repeated halving.
 */
using System;
using LADRlib.Chem;
using LADRlib.MathLib;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LADRlib.Analysis.RadiogenicDating
{
    [Serializable()]
    public class RadiogenicDecayReaction
    {
        /// <summary>
        /// When true, both public calculations delegate to the private custom methods, which use
        /// only Constants and ignore the component lists and HalfLife.
        /// </summary>
        public bool CustomDecayCalculation = false;
        /// <summary>
        /// Half-life in Ma; the default of 1 gives λ = ln2 ≈ 0.693 per Ma until a real value is
        /// set.
        /// </summary>
        public Value HalfLife = new Value(1);
        public List<RadiogenicDecayComponent> Parents = new List<RadiogenicDecayComponent>();
        public List<RadiogenicDecayComponent> Daughters = new List<RadiogenicDecayComponent>();

        public string AccessoryParents = "";
        public string AccessoryDaughters = "";
        public RadiogenicDecayReaction()
        {
            return;
        }

        public RadiogenicDecayReaction(bool CustomCalc)
        {
            CustomDecayCalculation = CustomCalc;
            return;
        }

        public RadiogenicDecayReaction Clone()
        {
            var NewDR = new RadiogenicDecayReaction();
            NewDR.AccessoryParents = AccessoryParents;
            NewDR.AccessoryDaughters = AccessoryDaughters;
            NewDR.CustomDecayCalculation = CustomDecayCalculation;
            NewDR.HalfLife = HalfLife;
            foreach (var I in Parents)
            {
                NewDR.Parents.Add(I.Clone());
            }
            foreach (var I in Daughters)
            {
                NewDR.Daughters.Add(I.Clone());
            }
            return NewDR;
        }

        public string ToPrettyString()
        {
            var PStr = new List<string>();
            foreach (var I in Parents)
            {
                PStr.Add(I.ToPrettyString());
            }
            var DStr = new List<string>();
            foreach (var I in Daughters)
            {
                DStr.Add(I.ToPrettyString());
            }
            // Parents and daughters are each joined with +, and the accessory strings are appended
            // directly, so they must carry their own leading separator such as a space and +.
            return string.Join(" + ", PStr) + AccessoryParents + "➝" + string.Join(" + ", DStr) + AccessoryDaughters;
        }
        /// <summary>
        /// Decay Constant measured in 1/Ma
        /// </summary>
        /// <returns></returns>
        [XmlIgnore()]
        public Value DecayConstant { get { return Constants.ConvertHalfLifeToDecayConstant(HalfLife); } set { HalfLife = Constants.ConvertDecayConstantToHalfLife(value); } }
        /// <summary>
        /// Returns null if no decay component of an isotope with the specified mass was found.
        /// </summary>
        /// <param name="Mass"></param>
        /// <returns></returns>
        public RadiogenicDecayComponent GetDaughter(Isotope Mass)
        {
            // Returns the first match found with ==, so if an isotope appears twice only the
            // earlier component is seen.
            foreach (var I in Daughters)
            {
                if (I.Mass == Mass)
                {
                    return I;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null if no decay component of an isotope with the specified mass was found.
        /// </summary>
        /// <param name="Mass"></param>
        /// <returns></returns>
        public RadiogenicDecayComponent GetParent(Isotope Mass)
        {
            foreach (var I in Parents)
            {
                if (I.Mass == Mass)
                {
                    return I;
                }
            }
            return null;
        }

        private double ComputeRatioCustom(Isotope DaughterMass, Isotope ParentMass, double AgeInMa)
        {
            var MassByAs = new List<int>() { 206, 207 };
            // Only the mass numbers are checked, so any pair of isotopes with A of 206 or 207
            // takes this path; anything else throws.
            if (MassByAs.Contains(DaughterMass.A) & MassByAs.Contains(ParentMass.A))
            {
                if (AgeInMa <= 0)
                {
                    return double.NaN;
                }
                var Is206Pb = false;
                if (DaughterMass.A == 206)
                {
                    Is206Pb = true;
                }
                var U235Lambda = Constants.GetDecayConstantU235();
                var U238Lambda = Constants.GetDecayConstantU238();
                // Flipping the 238U/235U natural ratio gives the 235U/238U value that scales the
                // 235U decay term.
                var NatRatio = Constants.GetNaturalRatioU238U235().Flip().PreciseRatio.Number;
                // e0 is the radiogenic 207Pb/206Pb ratio at the given age, NatRatio·(e^(λ235·t) −
                // 1)/(e^(λ238·t) − 1); it rises with age because 235U decays faster.
                var e0 = NatRatio * ((System.Math.Exp(U235Lambda.Number * AgeInMa)) - 1) / ((System.Math.Exp(U238Lambda.Number * AgeInMa)) - 1);
                // When 206Pb is the daughter the requested ratio is 206/207, so e0 is inverted; in
                // both cases the result is DaughterMass over ParentMass.
                if (Is206Pb)
                {
                    return 1d / e0;
                }
                else
                {
                    return e0;
                }
            }
            else
            {
                throw new Exception("Unsupported custom calc...");
            }
        }

        private double ComputeAgeCustom(Isotope DaughterMass, Isotope ParentMass, double Ratio)
        {
            var MassByAs = new List<int>() { 206, 207 };
            if (MassByAs.Contains(DaughterMass.A) & MassByAs.Contains(ParentMass.A))
            {
                var Is206Pb = false;
                if (DaughterMass.A == 206)
                {
                    Is206Pb = true;
                }
                if (Is206Pb)
                {
                    // Inverts a 206/207 ratio; the comparison below uses the 207/206 value, which
                    // rises with age.
                    Ratio = 1d / Ratio;
                }
                // The search spans 0 to 10000 Ma: it starts at 5000 with a previous guess of
                // 10000, and each step moves by half the last gap, so the steps are 2500, 1250,
                // 625 and so on.
                double dFTol = 1E-07;
                int MAX_ITERATIONS = 1000;
                double MaxAgeInMa = 10000;
                double InitialGuess = MaxAgeInMa / 2;
                double LastGuess = MaxAgeInMa;
                double RetVal = 0;
                double f = 1;
                double d2 = 1;
                //start the loop
                for (int Iteration = 0; Iteration < MAX_ITERATIONS; Iteration++)
                {
                    // f is always the model 207Pb/206Pb at the guess: when 206Pb is the daughter
                    // the arguments are swapped so the 207 isotope is the daughter, matching the
                    // inverted Ratio.
                    f = Is206Pb ? ComputeRatioParentDaughter(ParentMass, DaughterMass, InitialGuess) : ComputeRatioParentDaughter(DaughterMass, ParentMass, InitialGuess);
                    //check if convergence criterion is satisfied
                    if (System.Math.Abs(LastGuess - InitialGuess) < dFTol)
                    {
                        // The gap halves on each pass regardless of f, falling from 5000 to below
                        // 1e-7 after 36 passes; a Ratio outside the model range ends near 0 or
                        // 10000 Ma.
                        return InitialGuess;
                    }
                    //modify x by an amount that will cause it to advance towards the root. 
                    d2 = System.Math.Abs(LastGuess - InitialGuess);
                    // Because the 207/206 value rises with age, a model value above the target
                    // means the guess is too old.
                    if (f > Ratio)
                    {
                        //the root is to left, so decrease x
                        RetVal = InitialGuess - d2 / 2.0;
                    }
                    else
                    {
                        //root is to right, so increase x
                        RetVal = InitialGuess + d2 / 2.0;
                    }
                    //update the values
                    LastGuess = InitialGuess;
                    InitialGuess = RetVal;
                }
                return -1;
            }
            else
            {
                throw new Exception("Unsupported custom calc...");
            }
        }

        public double ComputeRatioParentDaughter(Isotope DaughterMass, Isotope ParentMass, double AgeInMa)
        {
            if (AgeInMa <= 0)
            {
                return Double.NaN;
            }
            if (CustomDecayCalculation)
            {
                return ComputeRatioCustom(DaughterMass, ParentMass, AgeInMa);
            }
            var D = GetDaughter(DaughterMass);
            var P = GetParent(ParentMass);
            var IsReversed = false;
            // If either lookup fails, both are redone with the masses swapped, which handles a
            // ratio written parent over daughter; -1 signals that neither orientation matched.
            if ((D == null) | (P == null))
            {
                D = GetDaughter(ParentMass);
                P = GetParent(DaughterMass);
                if (D == null)
                {
                    return -1;
                }
                if (P == null)
                {
                    return -1;
                }
                IsReversed = true;
            }
            // Example for 206Pb/238U at 1000 Ma: λ ≈ 1.5513e-4 per Ma, e^0.15513 − 1 ≈ 0.1678,
            // times a coefficient ratio of 1; in reversed order the result is 1/0.1678 ≈ 5.96.
            var ExpComp = (System.Math.Exp(DecayConstant.Number * AgeInMa) - 1);
            var ParentCoeff = D.Coefficient / P.Coefficient;
            var Ratio = ExpComp * ParentCoeff;
            if (IsReversed)
            {
                return 1 / Ratio;
            }
            else
            {
                return Ratio;
            }
        }

        /// <summary>
        /// Ratio is always D/P
        /// </summary>
        /// <param name="DaughterMass"></param>
        /// <param name="ParentMass"></param>
        /// <param name="Ratio"></param>
        /// <returns></returns>
        public double ComputeAgeParentDaughter(Isotope DaughterMass, Isotope ParentMass, double Ratio)
        {
            if (CustomDecayCalculation)
            {
                return ComputeAgeCustom(DaughterMass, ParentMass, Ratio);
            }
            // This uses the same swapped lookup as ComputeRatioParentDaughter, and a reversed
            // match inverts Ratio back to daughter over parent before solving.
            var D = GetDaughter(DaughterMass);
            var P = GetParent(ParentMass);
            var IsFlipped = false;
            if ((D == null) | (P == null))
            {
                D = GetDaughter(ParentMass);
                P = GetParent(DaughterMass);
                if (D == null)
                {
                    return -1;
                }
                if (P == null)
                {
                    return -1;
                }
                IsFlipped = true;
            }
            if (IsFlipped)
            {
                Ratio = 1 / Ratio;
            }
            double ParentCoeff = D.Coefficient / P.Coefficient;
            // This inverts the ratio formula as t = ln(R/(Dcoeff/Pcoeff) + 1)/λ; R = 0.1678 for
            // 206Pb/238U gives ln(1.1678)/1.5513e-4 ≈ 1000 Ma.
            double Age = (System.Math.Log((Ratio / ParentCoeff) + 1)) / DecayConstant.Number;
            return Age;
        }

    }
}
