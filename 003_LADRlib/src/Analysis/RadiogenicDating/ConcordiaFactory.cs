/*
 * Builds concordia curve definitions by pairing two isotope ratios with the radiogenic decay
 * reactions behind them, for a fixed set of four plot types. GetAvailableConcordia creates all
 * four and then drops any that the project cannot plot. A curve is dropped unless all four of its
 * isotopes are defined masses in the project data and at least one U-Pb-enabled quant setup has an
 * enabled ratio for both axes. An unsupported type value throws instead of returning a curve.
 */
using System;
using System.Collections.Generic;
using LADRlib.Chem;
using System.Linq;
using LADRlib.MathLib;

namespace LADRlib.Analysis.RadiogenicDating
{
    public static class ConcordiaFactory
    {
        /// <summary>
        /// The four plot types GetConcordia can build; the names give the two isotope ratios of
        /// each plot.
        /// </summary>
        public enum ConcordiaType
        {
            Concordia_206_238_vs_207_235,
            Concordia_207_206_vs_238_206,
            Concordia_208_232_vs_206_238,
            Concordia_208_232_vs_207_235
        }

        /// <summary>
        /// Each case builds the two isotope ratios and fetches the decay reaction for each ratio's
        /// lead isotope. It passes every ratio to the Concordia constructor followed by its decay,
        /// then sets a display name.
        /// </summary>
        public static Concordia GetConcordia(ConcordiaType ConcType)
        {
            switch (ConcType)
            {
                case ConcordiaType.Concordia_206_238_vs_207_235 :
                    {
                        // Both reactions come from KnownRadiogenicDecays, so every curve of a
                        // given type is built from the same decay data.
                        RadiogenicDecayReaction Pb207Dose = KnownRadiogenicDecays.GetPb207U235();
                        RadiogenicDecayReaction Pb206Dose = KnownRadiogenicDecays.GetPb206U238();
                        IsotopeRatio Y = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.U, 235));
                        IsotopeRatio X = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.U, 238));
                        Concordia Conc = new Concordia(Y, Pb207Dose, X, Pb206Dose);
                        Conc.Name = "206/238 vs 207/235";


                        return Conc;
                    }
                case ConcordiaType.Concordia_208_232_vs_206_238 :
                    {
                        RadiogenicDecayReaction Pb206Dose = KnownRadiogenicDecays.GetPb206U238();
                        RadiogenicDecayReaction Pb208Dose = KnownRadiogenicDecays.GetPb208Th232();
                        IsotopeRatio X = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.U, 238));
                        IsotopeRatio Y = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Th, 232));
                        Concordia Conc = new Concordia(X, Pb206Dose, Y, Pb208Dose);
                        Conc.Name = "206/232 vs 206/238";

                        return Conc;
                    }
                case ConcordiaType.Concordia_208_232_vs_207_235 :
                    {
                        RadiogenicDecayReaction Pb207Dose = KnownRadiogenicDecays.GetPb207U235();
                        RadiogenicDecayReaction Pb208Dose = KnownRadiogenicDecays.GetPb208Th232();
                        IsotopeRatio X = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.U, 235));
                        IsotopeRatio Y = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Th, 232));
                        Concordia Conc = new Concordia(X, Pb207Dose, Y, Pb208Dose);
                        Conc.Name = "208/232 vs 207/235";

                        return Conc;
                    }
                case ConcordiaType.Concordia_207_206_vs_238_206 :
                    {
                        RadiogenicDecayReaction Pb206Dose = KnownRadiogenicDecays.GetPb206U238();
                        RadiogenicDecayReaction Pb207Dose = KnownRadiogenicDecays.GetPb207Pb206();
                        IsotopeRatio X = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.Pb, 206));
                        IsotopeRatio Y = new IsotopeRatio(new Isotope(ElementSymbol.U, 238), new Isotope(ElementSymbol.Pb, 206));
                        // Here the uranium ratio is passed with the 206 decay and the lead-lead
                        // ratio with the Pb207/Pb206 decay, in that order.
                        Concordia Conc = new Concordia(Y, Pb206Dose, X, Pb207Dose);
                        Conc.Name ="207/206 vs 238/206";

                        return Conc;
                    }
                default :
                    // Reached only for values outside the enum, such as an integer cast to
                    // ConcordiaType.
                    throw new Exception("Unsupported concordia type.");
            }
        }
        
        

        /// <summary>
        /// Creates a list of concordia based on assigned dating ratios for the project.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <returns></returns>
        public static List<Concordia> GetAvailableConcordia(Project WorkingProject)
        {
            List<Concordia> cons = new List<Concordia>();

            // Without any U-Pb dating setup, an empty list is returned and no concordia is built.
            if (!WorkingProject.QuantificationSetups.AnyUPbDating())
                return cons;

            // All four types are built first and then filtered, so the returned order is always
            // this order minus any removed entries.
            cons.Add(GetConcordia(ConcordiaType.Concordia_206_238_vs_207_235));
            cons.Add(GetConcordia(ConcordiaType.Concordia_207_206_vs_238_206));
            cons.Add(GetConcordia(ConcordiaType.Concordia_208_232_vs_206_238));
            cons.Add(GetConcordia(ConcordiaType.Concordia_208_232_vs_207_235));

            //Check that we have available data for these.
            for (int i = cons.Count - 1;i>=0;--i)
            {
                bool keep = true;

                //Masses.
                if (!WorkingProject.ProjectData.IsMassDefined(cons[i].XaxisRatio.Mass1))
                    keep = false;

                if (!WorkingProject.ProjectData.IsMassDefined(cons[i].XaxisRatio.Mass2))
                    keep = false;

                if (!WorkingProject.ProjectData.IsMassDefined(cons[i].YaxisRatio.Mass1))
                    keep = false;

                if (!WorkingProject.ProjectData.IsMassDefined(cons[i].YaxisRatio.Mass2))
                    keep = false;

                //You need at least ONE quant options mode ratio to use this radiogenic ratio.
                bool anyMethodWorks = false;
                // Only setups with U-Pb dating enabled are considered. The loop stops at the first
                // setup that supports both axes, so one working setup is enough.
                foreach (QuantSetup qso in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    if (qso.EnableUPbDating)
                    {
                        
                        bool methodWorks = true;
                        // A setup may store the ratio inverted; if nothing matches as given, the
                        // flipped ratio is tried. For example, a 206/238 axis matches a setup that
                        // holds 238/206.
                        List<RadiogenicRatio> ratios = qso.UPbDatingOptions.GetRatiosForRatio(cons[i].XaxisRatio);
                        if (ratios.Count <= 0)
                            ratios = qso.UPbDatingOptions.GetRatiosForRatio(cons[i].XaxisRatio.Flip());

                        //We need at least one enabled ratio, otherwise this method is not applicable.
                        if (ratios.Count <= 0)
                        {
                            methodWorks = false;
                        }

                        // An empty list also leaves this flag false, so an axis needs at least one
                        // ratio whose Enabled is true.
                        bool at_least_one_enabled = false;
                        foreach (RadiogenicRatio rr in ratios)
                            if (rr.Enabled)
                                at_least_one_enabled = true;
                        if (!at_least_one_enabled)
                            methodWorks = false;
                        

                        // The Y axis goes through the same lookup-then-flip and enabled check;
                        // both axes must pass within the same setup.
                        ratios = qso.UPbDatingOptions.GetRatiosForRatio(cons[i].YaxisRatio);
                        if (ratios.Count <= 0)
                            ratios = qso.UPbDatingOptions.GetRatiosForRatio(cons[i].YaxisRatio.Flip());

                        //We need at least one enabled ratio, otherwise this method is not applicable.
                        if (ratios.Count <= 0)
                        {
                            methodWorks = false;
                        }

                        at_least_one_enabled = false;
                        foreach (RadiogenicRatio rr in ratios)
                            if (rr.Enabled)
                                at_least_one_enabled = true;
                        if (!at_least_one_enabled)
                            methodWorks = false;



                        if (methodWorks)
                        {
                            anyMethodWorks = true;
                            break;
                        }

                    }
                }
                if (!anyMethodWorks)
                    keep = false;

                

                

                // The curve is removed if any mass check failed or no setup supports both axes.
                if (!keep)
                    cons.RemoveAt(i);
            }

            
            // May be empty when dating is enabled but no curve passes the checks.
            return cons;
        }
    }
}
