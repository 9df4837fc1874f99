/*
 * Supplies the uranium and thorium constants used by the dating code: the natural 238U/235U ratio,
 * and decay constants in 1/Ma derived from half-lives in Ma. Each call builds new objects. The two
 * conversion methods share one formula because λ = ln2/t½ and t½ = ln2/λ are the same division.
 */
using LADRlib.Chem;
using LADRlib.SRM;
using LADRlib.MathLib;
using System;

namespace LADRlib.Analysis.RadiogenicDating
{
    public static class Constants
    {
        public static LADRlib.SRM.Ratio GetNaturalRatioU238U235()
        {
            return new LADRlib.SRM.Ratio(new LADRlib.Chem.Isotope(LADRlib.Chem.ElementSymbol.U, 238), new LADRlib.Chem.Isotope(LADRlib.Chem.ElementSymbol.U, 235), GetNaturalAbundanceRatioValueU238U235()) { Comment = "Modern natural abundance: Hiess et al. 2012" };
        }

        public static LADRlib.MathLib.Value GetNaturalAbundanceRatioValueU238U235()
        {
            return new LADRlib.MathLib.Value(137.818, 0.0225);
        }

        public static LADRlib.MathLib.Value GetDecayConstantTh232()
        {
            // This half-life is built with a single argument, unlike the two uranium half-lives.
            return ConvertHalfLifeToDecayConstant(new LADRlib.MathLib.Value(14050));
        }

        public static LADRlib.MathLib.Value GetDecayConstantU238()
        {
            // A 4468.3 Ma half-life gives λ = ln2 / 4468.3 ≈ 1.5513e-4 per Ma.
            return ConvertHalfLifeToDecayConstant(new LADRlib.MathLib.Value(4468.3, 2.4));
        }

        public static LADRlib.MathLib.Value GetDecayConstantU235()
        {
            return ConvertHalfLifeToDecayConstant(new LADRlib.MathLib.Value(703.81, 0.48));
        }

        /// <summary>
        /// Half life has units of Ma
        /// </summary>
        /// <param name="DecayConstant"></param>
        /// <returns></returns>
        public static LADRlib.MathLib.Value ConvertDecayConstantToHalfLife(LADRlib.MathLib.Value DecayConstant)
        {
            // Dividing ln2 by λ undoes ConvertHalfLifeToDecayConstant, so setting a decay constant
            // and reading the half-life back returns the original value up to rounding.
            return LADRlib.MathLib.ValueMath.Divide(LADRlib.MathLib.ValueConsts.Ln2, DecayConstant);
        }

        /// <summary>
        /// DecayConstant measured in 1/Ma
        /// </summary>
        /// <returns></returns>
        public static LADRlib.MathLib.Value ConvertHalfLifeToDecayConstant(LADRlib.MathLib.Value HalfLife)
        {
            return LADRlib.MathLib.ValueMath.Divide(LADRlib.MathLib.ValueConsts.Ln2, HalfLife);
        }
    }
}
