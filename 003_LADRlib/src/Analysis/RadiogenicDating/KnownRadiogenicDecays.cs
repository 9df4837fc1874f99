/*
 * Builds the decay reactions the dating code knows about and finds the one that matches an isotope
 * ratio. GetKnownReaction compares the ratio against four fixed isotope pairs in either
 * orientation and returns a newly built reaction for the first match. The three single-chain
 * reactions take their decay constant from Constants. The 207Pb/206Pb reaction merges both uranium
 * chains and is flagged for the custom calculation in RadiogenicDecayReaction.
 */
using LADRlib.Chem;
using LADRlib.SRM;
using LADRlib.MathLib;
using System.Collections.Generic;
using System;

namespace LADRlib.Analysis.RadiogenicDating
{
    public static class KnownRadiogenicDecays
    {
        /// <summary>
        /// Returns null if no known reaction matches the ratio.
        /// </summary>
        /// <returns></returns>
        public static RadiogenicDecayReaction GetKnownReaction(IsotopeRatio aRatio)
        {
            var Pb207U235 = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.U, 235));
            // Both orientations are tested, so 235U/207Pb matches as well as 207Pb/235U; the
            // reaction itself handles the reversed order when computing ratios.
            if (aRatio.Equals(Pb207U235) | aRatio.Equals(Pb207U235.Flip()))
            {
                return GetPb207U235();
            }
            var Pb206U238 = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.U, 238));
            if (aRatio.Equals(Pb206U238) | aRatio.Equals(Pb206U238.Flip()))
            {
                return GetPb206U238();
            }
            var Pb208Th232 = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Th, 232));
            if (aRatio.Equals(Pb208Th232) | aRatio.Equals(Pb208Th232.Flip()))
            {
                return GetPb208Th232();
            }
            var Pb207OverPb206 = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.Pb, 206));
            if (aRatio.Equals(Pb207OverPb206) | aRatio.Equals(Pb207OverPb206.Flip()))
            {
                return GetPb207Pb206();
            }
            // Any ratio outside these four pairs gets null, so callers must check before computing
            // with it.
            return null;
        }

        public static RadiogenicDecayReaction GetPb207U235()
        {
            // Assigning DecayConstant goes through its setter, which stores ln2/λ as HalfLife and
            // so recovers the 703.81 Ma half-life. Parents = { ... } adds to the list the field
            // initializer already created rather than replacing it.
            return new RadiogenicDecayReaction()
            {
                DecayConstant = Constants.GetDecayConstantU235(),
                Parents =
                {
                    new RadiogenicDecayComponent(1,new Isotope(ElementSymbol.U,235))
                },
                Daughters =
                {
                    new RadiogenicDecayComponent(1,new Isotope(ElementSymbol.Pb,207)),
                    new RadiogenicDecayComponent(7,new Isotope(ElementSymbol.He,4))
                },
                AccessoryDaughters = " + 4β–"
            };
        }

        public static RadiogenicDecayReaction GetPb206U238()
        {
            // The He-4 coefficient of 8 matters only if He-4 itself is requested; for 206Pb/238U
            // both coefficients are 1, so the daughter/parent ratio is e^(λt) − 1.
            return new RadiogenicDecayReaction()
            {
                DecayConstant = Constants.GetDecayConstantU238(),
                Parents =
                {
                    new RadiogenicDecayComponent(1,new Isotope(ElementSymbol.U,238))
                },
                Daughters =
                {
                    new RadiogenicDecayComponent(1,new Isotope(ElementSymbol.Pb,206)),
                    new RadiogenicDecayComponent(8,new Isotope(ElementSymbol.He,4))
                },
                AccessoryDaughters = " + 6β–"
            };
        }

        public static RadiogenicDecayReaction GetPb208Th232()
        {
            // There is a single daughter plus a free-text accessory string, so only 208Pb/232Th or
            // its inverse can be computed from this reaction.
            return new RadiogenicDecayReaction()
            {
                DecayConstant = Constants.GetDecayConstantTh232(),
                Parents =
                {
                    new RadiogenicDecayComponent(1,new Isotope(ElementSymbol.Th,232))
                },
                Daughters =
                {
                    new RadiogenicDecayComponent(1,new Isotope(ElementSymbol.Pb,208)),
                },
                AccessoryDaughters = " + Extensive Fissile Products"
            };
        }

        public static RadiogenicDecayReaction GetPb207Pb206()
        {
            // The true flag routes ratio and age calculations to the custom 207Pb/206Pb formulas,
            // so the HalfLife left at its default is never used for this reaction.
            var NewRadiogenicDecay = new RadiogenicDecayReaction(true);
            var Pb206Decay = GetPb206U238();
            var Pb207Decay = GetPb207U235();

            NewRadiogenicDecay.Parents.AddRange(Pb206Decay.Parents);
            NewRadiogenicDecay.Daughters.AddRange(Pb206Decay.Daughters);
            // Concatenation makes AccessoryDaughters + 6β– followed by + 4β–, while
            // AccessoryParents stays empty because neither source reaction sets it.
            NewRadiogenicDecay.AccessoryDaughters = NewRadiogenicDecay.AccessoryDaughters + Pb206Decay.AccessoryDaughters;
            NewRadiogenicDecay.AccessoryParents = NewRadiogenicDecay.AccessoryParents + Pb206Decay.AccessoryParents;

            NewRadiogenicDecay.Parents.AddRange(Pb207Decay.Parents);
            NewRadiogenicDecay.Daughters.AddRange(Pb207Decay.Daughters);
            NewRadiogenicDecay.AccessoryDaughters = NewRadiogenicDecay.AccessoryDaughters + Pb207Decay.AccessoryDaughters;
            NewRadiogenicDecay.AccessoryParents = NewRadiogenicDecay.AccessoryParents + Pb207Decay.AccessoryParents;

            return NewRadiogenicDecay;
        }
    }
}
