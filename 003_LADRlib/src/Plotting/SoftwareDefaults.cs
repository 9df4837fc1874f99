/*
 * Builds and caches default plot appearances for isotopes, giving each newly added isotope the
 * next palette colour in a fixed order. CreateSoftwareDefaultColours fills the shared Appearances
 * list in three passes: a hand-picked isotope list plus ThO and BKG, every isotope in the periodic
 * table, then bare masses 1 to 255, skipping anything already added. SoftwareDefaultColour builds
 * the list on first use, looks up one isotope and appends an entry when none matches.
 * GetAllDefaultAppearances rebuilds the list and hands back clones.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Plotting
{
    public static class SoftwareDefaults
    {
        
        
        /// <summary>
        /// Shared cache; null until first built. Entries appended for unmatched isotopes stay here
        /// until the list is rebuilt.
        /// </summary>
        private static List<MassPlotProperties> Appearances;
        /// <summary>
        /// Returns the stored object itself, not a copy, so a caller's changes show up in later
        /// lookups of the same isotope. Matching uses Isotope's == operator; a miss stores and
        /// returns a new entry with the Colour(true) value.
        /// </summary>
        public static MassPlotProperties SoftwareDefaultColour(Chem.Isotope aMass)
        {
            if (Appearances == null)
            {
                CreateSoftwareDefaultColours();
            }
            foreach (MassPlotProperties appearance in Appearances)
            {
                if (appearance.Isotope == aMass)
                {
                    return appearance;
                }
            }
            MassPlotProperties mpp = new MassPlotProperties(aMass, new PlotProperties(new Misc.Colour(true)));
            Appearances.Add(mpp);
            return mpp;
        }

        /// <summary>
        /// Always rebuilds the list, so entries appended by SoftwareDefaultColour are dropped; the
        /// clones returned can be changed without touching the cache.
        /// </summary>
        public static List<MassPlotProperties> GetAllDefaultAppearances()
        {
            CreateSoftwareDefaultColours();
            List<MassPlotProperties> ReturnList = new List<MassPlotProperties>(Appearances.Count);
            foreach (MassPlotProperties mpp in Appearances)
            {
                ReturnList.Add(mpp.Clone());
            }
            return ReturnList;
        }

        /// <summary>
        /// IColor advances only when an isotope is added and a palette entry remains, so earlier
        /// isotopes take earlier colours: Fe 57 gets indexcolors[0], Si 29 gets indexcolors[1].
        /// Once the palette runs out, entries get the Colour(true) value. Reordering the passes or
        /// the list changes which isotope gets which colour.
        /// </summary>
        static void CreateSoftwareDefaultColours()
        {
            Appearances = new List<MassPlotProperties>();
            int IColor = 0;
            // Isotopes already given a colour; Contains relies on Isotope equality, so an isotope
            // that reappears in a later pass keeps its first colour.
            List<Chem.Isotope> used = new List<Chem.Isotope>();
            List<Chem.Isotope> firstis = new List<Chem.Isotope>()
            {
                new Chem.Isotope(Chem.ElementSymbol.Fe, 57),
                new Chem.Isotope(Chem.ElementSymbol.Si, 29),
                new Chem.Isotope(Chem.ElementSymbol.Pb, 208),
                new Chem.Isotope(Chem.ElementSymbol.Ag, 107),
                new Chem.Isotope(Chem.ElementSymbol.As, 75),
                new Chem.Isotope(Chem.ElementSymbol.Au, 197),
                new Chem.Isotope(Chem.ElementSymbol.B, 11),
                new Chem.Isotope(Chem.ElementSymbol.Ba, 137),
                new Chem.Isotope(Chem.ElementSymbol.Bi, 209),
                new Chem.Isotope(Chem.ElementSymbol.Cd, 111),
                new Chem.Isotope(Chem.ElementSymbol.Ce, 140),
                new Chem.Isotope(Chem.ElementSymbol.Co, 59),
                new Chem.Isotope(Chem.ElementSymbol.Cr, 53),
                new Chem.Isotope(Chem.ElementSymbol.Cs, 133),
                new Chem.Isotope(Chem.ElementSymbol.Cu, 65),
                new Chem.Isotope(Chem.ElementSymbol.Dy, 163),
                new Chem.Isotope(Chem.ElementSymbol.Er, 167),
                new Chem.Isotope(Chem.ElementSymbol.Ga, 71),
                new Chem.Isotope(Chem.ElementSymbol.Ge, 74),
                new Chem.Isotope(Chem.ElementSymbol.Hf, 178),
                new Chem.Isotope(Chem.ElementSymbol.Ho, 165),
                new Chem.Isotope(Chem.ElementSymbol.In, 115), 
                new Chem.Isotope(Chem.ElementSymbol.La, 139),
                new Chem.Isotope(Chem.ElementSymbol.Li, 7),
                new Chem.Isotope(Chem.ElementSymbol.Lu, 175),
                new Chem.Isotope(Chem.ElementSymbol.Mo, 95),
                new Chem.Isotope(Chem.ElementSymbol.Nb, 93),
                new Chem.Isotope(Chem.ElementSymbol.Nd, 146),
                new Chem.Isotope(Chem.ElementSymbol.Ni, 62),
                new Chem.Isotope(Chem.ElementSymbol.Pd, 105),
                new Chem.Isotope(Chem.ElementSymbol.Pr, 141),
                new Chem.Isotope(Chem.ElementSymbol.Rb, 85),
                new Chem.Isotope(Chem.ElementSymbol.Rh, 103),
                new Chem.Isotope(Chem.ElementSymbol.Sb, 121),
                new Chem.Isotope(Chem.ElementSymbol.Se, 77),
                new Chem.Isotope(Chem.ElementSymbol.Sn, 118),
                new Chem.Isotope(Chem.ElementSymbol.Sr, 88),
                new Chem.Isotope(Chem.ElementSymbol.Ta, 181),
                new Chem.Isotope(Chem.ElementSymbol.Tb, 159),
                new Chem.Isotope(Chem.ElementSymbol.Th, 232),
                new Chem.Isotope(Chem.ElementSymbol.Tl, 203),
                new Chem.Isotope(Chem.ElementSymbol.Tm, 169),
                new Chem.Isotope(Chem.ElementSymbol.U, 238),
                new Chem.Isotope(Chem.ElementSymbol.V, 51),
                new Chem.Isotope(Chem.ElementSymbol.W, 182),
                new Chem.Isotope(Chem.ElementSymbol.Y, 89),
                new Chem.Isotope(Chem.ElementSymbol.Yb, 173),
                new Chem.Isotope(Chem.ElementSymbol.Zn, 66)
            };
            // Mass-only entries with a custom symbol name, added after the listed isotopes so they
            // take the next palette colours.
            Chem.Isotope thO = new Chem.Isotope(248);
            thO.CustomSymbolName = "ThO";
            firstis.Add(thO);
            Chem.Isotope bkg = new Chem.Isotope(220);
            bkg.CustomSymbolName = "BKG";
            firstis.Add(bkg);
            foreach (Chem.Isotope i in firstis)
            {
                if (!used.Contains(i))
                {
                    Misc.Colour defaultcolor = new Misc.Colour(true);
                    if (IColor < Misc.ColourHelper.indexcolors.Length)
                    {
                        defaultcolor = new Misc.Colour(Misc.ColourHelper.indexcolors[IColor]);
                        IColor++;
                    }
                    // Darkens until RGB2HSL reports a lightness of 240 or less; this applies to
                    // the Colour(true) fallback as well as palette colours.
                    while(Misc.ColourHelper.RGB2HSL(defaultcolor).L > 240)
                    {
                        defaultcolor = new Misc.Colour(Misc.ColourHelper.Darken(defaultcolor.ToNativeObject()));
                    }
                    Appearances.Add(new MassPlotProperties(i, new PlotProperties(defaultcolor)));
                    used.Add(i);
                }
            }
            foreach (Chem.ElementData e in Chem.PeriodicTable.Elements)
            {
                foreach (Chem.Isotope i in e.Isotopes)
                {
                    // A fresh Isotope built from the symbol and A converted to decimal is what
                    // gets compared against used and stored.
                    Chem.Isotope i2 = new Chem.Isotope(i.Symbol, (decimal)i.A);
                    if (!used.Contains(i2))
                    {
                        Misc.Colour defaultcolor = new Misc.Colour(true);
                        if (IColor < Misc.ColourHelper.indexcolors.Length)
                        {
                            defaultcolor = new Misc.Colour(Misc.ColourHelper.indexcolors[IColor]);
                            IColor++;
                        }
                        while (Misc.ColourHelper.RGB2HSL(defaultcolor).L > 240)
                        {
                            defaultcolor = new Misc.Colour(Misc.ColourHelper.Darken(defaultcolor.ToNativeObject()));
                        }
                        Appearances.Add(new MassPlotProperties(i2, new PlotProperties(defaultcolor)));
                        used.Add(i2);
                    }
                }
            }
            // Bare masses 1 through 255 not matched above are added last, so each of them already
            // has an entry before any lookup.
            for (int i = 1; i <= 255; i++)
            {
                Chem.Isotope i2 = new Chem.Isotope((decimal)i);
                if (!used.Contains(i2))
                {
                    Misc.Colour defaultcolor = new Misc.Colour(true);
                    if (IColor < Misc.ColourHelper.indexcolors.Length)
                    {
                        defaultcolor = new Misc.Colour(Misc.ColourHelper.indexcolors[IColor]);
                        IColor++;
                    }
                    while (Misc.ColourHelper.RGB2HSL(defaultcolor).L > 240)
                    {
                        defaultcolor = new Misc.Colour(Misc.ColourHelper.Darken(defaultcolor.ToNativeObject()));
                    }
                    Appearances.Add(new MassPlotProperties(i2, new PlotProperties(defaultcolor)));
                    used.Add(i2);
                }
            }
        }
    }
}
