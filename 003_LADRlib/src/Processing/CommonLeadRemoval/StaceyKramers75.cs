/*
 * Computes the model common lead isotopic composition for an age given in millions of years, using
 * a two-stage growth model whose stages start at 4570 Ma and 3700 Ma. Each ratio function picks
 * its stage by comparing the age with 3700, then adds radiogenic growth to the 4570 Ma starting
 * ratios. Ages are multiplied by 1E6 so that the per-year decay constants apply.
 * GetCommonLeadComposition packages the three Pb ratios into an IsotopeSystem, and DumpDebugSK
 * tabulates every derived quantity as CSV.
 */
using System;
using System.Collections.Generic;

using System.Text;
using LADRlib.Chem;

namespace LADRlib.Processing.CommonLeadRemoval
{
    //All equations are from Stacey & Kramers 1975.
    public static class StaceyKramers75
    {
        public static string DumpDebugSK()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("AgeMa,U238/U235,Th232/U238,Pb206/Pb204,Pb207/Pb204,Pb208/Pb204,(mu)U238/Pb204");
            // Steps from 0 to 4570 inclusive in 10 Ma steps, giving 458 rows. The last row is
            // printed even though GetCommonLeadComposition rejects 4570.
            for (double i = 0; i <= 4570; i += 10)
            {
                sb.Append(i.ToString());
                sb.Append(",");
                sb.Append(SK_GetU238_235(i));
                sb.Append(",");
                sb.Append(SK_GetTh232_U238(i));
                sb.Append(",");
                sb.Append(SK_206_204(i));
                sb.Append(",");
                sb.Append(SK_207_204(i));
                sb.Append(",");
                sb.Append(SK_208_204(i));
                sb.Append(",");
                sb.Append(SK_Get_mu238_204(i));
                sb.Append(System.Environment.NewLine);
            }
            return sb.ToString();
        }

        public static IsotopeSystem GetCommonLeadComposition(double AgeMa)
        {
            // Valid ages run from 0 up to but not including 4570. Anything else returns null, so
            // callers must check for it.
            if (AgeMa < 0) return null;
            if (AgeMa >= 4570) return null;
            IsotopeSystem ret = new IsotopeSystem(ElementSymbol.Pb);
            List<LADRlib.SRM.Ratio> composition = new List<SRM.Ratio>();
            composition.Add(new LADRlib.SRM.Ratio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.Pb, 204), SK_206_204(AgeMa)));
            composition.Add(new LADRlib.SRM.Ratio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.Pb, 204), SK_207_204(AgeMa)));
            composition.Add(new LADRlib.SRM.Ratio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Pb, 204), SK_208_204(AgeMa)));
            ret.SetComposition(composition);
            return ret;
        }

        private static double SK_GetU238_235(double AgeMa)
        {
            // Scales the present-day 238/235 back in time by each isotope's decay. At age 0 both
            // exponentials are 1 and the result is 137.818.
            double a = SK_Constant_Current_238_235 * Math.Exp(SK_Constant_Lambda_238 * AgeMa * 1E6);
            double b = (double)Math.Exp(SK_Constant_Lambda_235 * AgeMa * 1E6);
            return a / b;
        }

        private static double SK_GetTh232_U238(double AgeMa)
        {
            // The 232/238 ratio is decayed from the value fixed at the start of whichever stage
            // contains the age.
            if (AgeMa >= 3700)
            {
                double a = SK_Constant_232_238_4570 * Math.Exp(-SK_Constant_Lambda_232 * (4570 - AgeMa) * 1E6);
                double b = (double)Math.Exp(-SK_Constant_Lambda_238 * (4570 - AgeMa) * 1E6);
                return a / b;
            }
            else
            {
                double a = SK_Constant_232_238_3700 * Math.Exp(-SK_Constant_Lambda_232 * (3700 - AgeMa) * 1E6);
                double b = (double)Math.Exp(-SK_Constant_Lambda_238 * (3700 - AgeMa) * 1E6);
                return a / b;
            }
        }

        private static double SK_206_204(double AgeMa)
        {
            if (AgeMa >= 3700)
            {
                return SK_Constant_206_204_4570 + SK_Constant_mu238_204_4570 * (1 - Math.Exp(-SK_Constant_Lambda_238 * (4570 - AgeMa) * 1E6));
            }
            else
            {
                // Stage two adds the full 870 Ma of first-stage growth (4570 minus 3700), then
                // growth at the second-stage mu since 3700 Ma. At age 0 this gives about 9.307 +
                // 1.845 + 7.551 = 18.70.
                return SK_Constant_206_204_4570 + SK_Constant_mu238_204_4570 * (1 - Math.Exp(-SK_Constant_Lambda_238 * 870 * 1E6))
                    + SK_Constant_mu238_204_3700 * (1 - Math.Exp(-SK_Constant_Lambda_238 * (3700 - AgeMa) * 1E6));
            }
        }

        private static double SK_207_204(double AgeMa)
        {
            if (AgeMa >= 3700)
            {
                // Dividing mu by the 238/235 ratio at the stage start turns U238/Pb204 into the
                // matching U235/Pb204 for that stage.
                return SK_Constant_207_204_4570 + SK_Constant_mu238_204_4570 / SK_GetU238_235(4570) * (1 - Math.Exp(-SK_Constant_Lambda_235 * (4570 - AgeMa) * 1E6));
            }
            else
            {
                return SK_Constant_207_204_4570 + SK_Constant_mu238_204_4570 / SK_GetU238_235(4570) * (1 - Math.Exp(-SK_Constant_Lambda_235 * 870 * 1E6))
                    + SK_Constant_mu238_204_3700 / SK_GetU238_235(3700) * (1 - Math.Exp(-SK_Constant_Lambda_235 * (3700 - AgeMa) * 1E6));
            }
        }

        private static double SK_208_204(double AgeMa)
        {
            if (AgeMa >= 3700)
            {
                // Growth of 208 uses mu times the stage's 232/238 as the thorium source, together
                // with the thorium decay constant.
                return SK_Constant_208_204_4570 + SK_Constant_mu238_204_4570 * SK_Constant_232_238_4570 * (1 - Math.Exp(-SK_Constant_Lambda_232 * (4570 - AgeMa) * 1E6));
            }
            else
            {
                return SK_Constant_208_204_4570 + SK_Constant_mu238_204_4570 * SK_Constant_232_238_4570 * (1 - Math.Exp(-SK_Constant_Lambda_232 * 870 * 1E6))
                    + SK_Constant_mu238_204_3700 * SK_Constant_232_238_3700 * (1 - Math.Exp(-SK_Constant_Lambda_232 * (3700 - AgeMa) * 1E6));
            }
        }

        private static double SK_Get_mu238_204(double AgeMa)
        {
            // Returns the stage-start mu decayed to the given age, so the value jumps at 3700.
            // Exactly 3700 gives about 12.77 from stage one, while just below it gives about
            // 17.29.
            if (AgeMa >= 3700)
            {
                return SK_Constant_mu238_204_4570 * Math.Exp(-SK_Constant_Lambda_238 * (4570 - AgeMa) * 1E6);
            }
            else
            {
                return SK_Constant_mu238_204_3700 * Math.Exp(-SK_Constant_Lambda_238 * (3700 - AgeMa) * 1E6);
            }
        }

        //Constants as labelled in S&K75
        private static double SK_Constant_206_204_4570
        {
            get { return 9.307; }
        }
        private static double SK_Constant_207_204_4570
        {
            get { return 10.294; }
        }
        private static double SK_Constant_208_204_4570
        {
            get { return 29.487; }
        }
        private static double SK_Constant_mu238_204_4570
        {
            // The second stage restarts at its own, higher mu instead of continuing the first
            // stage's decayed value.
            get { return 14.614; }
        }
        private static double SK_Constant_mu238_204_3700
        {
            get { return 17.291; }
        }
        private static double SK_Constant_232_238_4570
        {
            get { return 2.834; }
        }
        private static double SK_Constant_232_238_3700
        {
            get { return 2.565; }
        }
        private static double SK_Constant_Current_238_235
        {
            get { return 137.818; }
        }
        /// <summary>
        /// These decay constants are per year, matching the AgeMa * 1E6 conversion used in every
        /// exponent.
        /// </summary>
        private static double SK_Constant_Lambda_238
        {
            get { return 1.55125E-10; }
        }
        private static double SK_Constant_Lambda_235
        {
            get { return 9.8485E-10; }
        }
        private static double SK_Constant_Lambda_232
        {
            get { return 4.948E-11; }
        }
    }
}
