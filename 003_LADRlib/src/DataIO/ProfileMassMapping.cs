/*
 * Keeps an ordered list of MassMapping entries keyed by source isotope, with lookup,
 * insert-or-replace, removal and a built-in default set. Every lookup is a linear scan that
 * compares sources with Isotope.Equals and stops at the first match, so if two entries ever share
 * an equal source, GetMapping, AddOrUpdate and RemoveMapping only ever see the earlier one.
 * AddOrUpdate avoids such duplicates by replacing the target of an existing entry instead of
 * adding another. LoadDefaults rebuilds the list from scratch through AddOrUpdate, and Clone gives
 * a copy built from MassMapping.Clone.
 */
using System;
using System.Collections.Generic;
using LADRlib.Chem;

namespace LADRlib.DataIO
{
    [Serializable()]
    public class ProfileMassMapping
    {
        /// <summary>
        /// Public and mutable, so entries added straight to this list bypass the duplicate check in
        /// AddOrUpdate. Insertion order is kept, and it decides which entry a lookup hits first.
        /// </summary>
        public List<MassMapping> Mappings = new List<MassMapping>();

        /// <summary>
        /// Starts with an empty list; LoadDefaults fills it with the built-in set.
        /// </summary>
        public ProfileMassMapping()
        {
            
        }

        /// <summary>
        /// The copy gets its own list and its own MassMapping objects in the same order, so adding,
        /// removing or re-targeting entries in one profile does not affect the other.
        /// </summary>
        public ProfileMassMapping Clone()
        {
            ProfileMassMapping TempPMM = new ProfileMassMapping();

            for (int i=0;i<Mappings.Count;i++)
            {
                TempPMM.Mappings.Add(Mappings[i].Clone());
            }


            return TempPMM;
        }

        /// <summary>
        /// Removes only the first entry whose source equals _SourceMass. When none matches,
        /// GetMapping gives null and Remove finds nothing to take out, so the list is left
        /// unchanged.
        /// </summary>
        public void RemoveMapping(Isotope _SourceMass)
        {
            MassMapping TempMM = GetMapping(_SourceMass);

            Mappings.Remove(TempMM);
        }

        /// <summary>
        /// Insert-or-replace keyed on the source. With an entry Fe→56, AddOrUpdate(Fe, Fe 57) only
        /// swaps the target to Fe 57 and keeps that entry's position, source instance, Enabled and
        /// Comment. An unseen source appends a new entry with Enabled true and an empty Comment.
        /// The passed isotope instances are stored as given, not cloned.
        /// </summary>
        public void AddOrUpdate(Isotope _SourceMass, Isotope _TargetMass)
        {
            MassMapping TempMM = GetMapping(_SourceMass);

            if (TempMM==null)
            {//need to add it
                Mappings.Add(new MassMapping(_SourceMass, _TargetMass));
            }
            else
            {
                TempMM.TargetMass = _TargetMass;
            }
        }

        /// <summary>
        /// Returns the stored entry itself, so changes made through the result change this profile;
        /// returns null when no source matches.
        /// </summary>
        public MassMapping GetMapping(Isotope _SourceMass)
        {
            for (int i=0;i<Mappings.Count;i++)
            {
                if (Mappings[i].SourceMass.Equals(_SourceMass))
                {
                    return Mappings[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetMapping, this skips a match whose target is null or fails IsValid and keeps
        /// scanning, so a later entry with an equal source and a usable target can still answer.
        /// The result is TargetMass.Clone() rather than the stored instance, and Enabled is not
        /// consulted. Null means no usable target was found.
        /// </summary>
        public Isotope GetTargetMass(Isotope _SourceMass)
        {
            for (int i = 0; i < Mappings.Count; i++)
            {
                if (Mappings[i].SourceMass.Equals(_SourceMass))
                {
                    if (Mappings[i].TargetMass!=null && Mappings[i].TargetMass.IsValid())
                    {
                        return Mappings[i].TargetMass.Clone();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Clear runs first, so afterwards the list holds only the defaults below, in this order,
        /// and any entries added earlier are gone.
        /// </summary>
        public void LoadDefaults()
        {
            Mappings.Clear();


            // Named pseudo-species: each source is the name with mass 0, and each target keeps the
            // same name with a nonzero mass.
            AddOrUpdate(new Isotope("BKG", (decimal)0), new Isotope("BKG", (decimal)220)); //note - the "220" is meaningless except that it's not zero
            AddOrUpdate(new Isotope("Pr++", (decimal)0), new Isotope("Pr++", (decimal)70.5));
            AddOrUpdate(new Isotope("Tb++", (decimal)0), new Isotope("Tb++", (decimal)79.5));
            AddOrUpdate(new Isotope("Ar2", (decimal)0), new Isotope("Ar2", (decimal)80));
            AddOrUpdate(new Isotope("Ho++", (decimal)0), new Isotope("Ho++", (decimal)82.5));
            AddOrUpdate(new Isotope("CeO", (decimal)0), new Isotope("CeO", (decimal)156));
            AddOrUpdate(new Isotope("ThO", (decimal)0), new Isotope("ThO", (decimal)248));
            AddOrUpdate(new Isotope("UO", (decimal)0), new Isotope("UO", (decimal)254));

            // One entry per element from H to U. Each source is built from the element symbol
            // alone, and each target from the same symbol plus a whole-number mass. Because
            // AddOrUpdate replaces rather than duplicates, any two sources here that
            // Isotope.Equals treats as equal collapse into one entry carrying the later target.
            AddOrUpdate(new Isotope(ElementSymbol.H), new Isotope(ElementSymbol.H,(decimal)1));
            AddOrUpdate(new Isotope(ElementSymbol.He), new Isotope(ElementSymbol.He, (decimal)4));
            AddOrUpdate(new Isotope(ElementSymbol.Li), new Isotope(ElementSymbol.Li, (decimal)7));
            AddOrUpdate(new Isotope(ElementSymbol.Be), new Isotope(ElementSymbol.Be, (decimal)9));
            AddOrUpdate(new Isotope(ElementSymbol.B), new Isotope(ElementSymbol.B, (decimal)11));
            AddOrUpdate(new Isotope(ElementSymbol.C), new Isotope(ElementSymbol.C, (decimal)12));
            AddOrUpdate(new Isotope(ElementSymbol.N), new Isotope(ElementSymbol.N, (decimal)14));
            AddOrUpdate(new Isotope(ElementSymbol.O), new Isotope(ElementSymbol.O, (decimal)16));
            AddOrUpdate(new Isotope(ElementSymbol.F), new Isotope(ElementSymbol.F, (decimal)19));
            AddOrUpdate(new Isotope(ElementSymbol.Ne), new Isotope(ElementSymbol.Ne, (decimal)20));
            AddOrUpdate(new Isotope(ElementSymbol.Na), new Isotope(ElementSymbol.Na, (decimal)23));
            AddOrUpdate(new Isotope(ElementSymbol.Mg), new Isotope(ElementSymbol.Mg, (decimal)24));
            AddOrUpdate(new Isotope(ElementSymbol.Al), new Isotope(ElementSymbol.Al, (decimal)27));
            AddOrUpdate(new Isotope(ElementSymbol.Si), new Isotope(ElementSymbol.Si, (decimal)28));
            AddOrUpdate(new Isotope(ElementSymbol.P), new Isotope(ElementSymbol.P, (decimal)31));
            AddOrUpdate(new Isotope(ElementSymbol.S), new Isotope(ElementSymbol.S, (decimal)32));
            AddOrUpdate(new Isotope(ElementSymbol.Cl), new Isotope(ElementSymbol.Cl, (decimal)35));
            AddOrUpdate(new Isotope(ElementSymbol.Ar), new Isotope(ElementSymbol.Ar, (decimal)40));
            AddOrUpdate(new Isotope(ElementSymbol.K), new Isotope(ElementSymbol.K, (decimal)39));
            AddOrUpdate(new Isotope(ElementSymbol.Ca), new Isotope(ElementSymbol.Ca, (decimal)40));
            AddOrUpdate(new Isotope(ElementSymbol.Sc), new Isotope(ElementSymbol.Sc, (decimal)45));
            AddOrUpdate(new Isotope(ElementSymbol.Ti), new Isotope(ElementSymbol.Ti, (decimal)48));
            AddOrUpdate(new Isotope(ElementSymbol.V), new Isotope(ElementSymbol.V, (decimal)51));
            AddOrUpdate(new Isotope(ElementSymbol.Cr), new Isotope(ElementSymbol.Cr, (decimal)52));
            AddOrUpdate(new Isotope(ElementSymbol.Mn), new Isotope(ElementSymbol.Mn, (decimal)55));
            AddOrUpdate(new Isotope(ElementSymbol.Fe), new Isotope(ElementSymbol.Fe, (decimal)56));
            AddOrUpdate(new Isotope(ElementSymbol.Co), new Isotope(ElementSymbol.Co, (decimal)59));
            AddOrUpdate(new Isotope(ElementSymbol.Ni), new Isotope(ElementSymbol.Ni, (decimal)58));
            AddOrUpdate(new Isotope(ElementSymbol.Cu), new Isotope(ElementSymbol.Cu, (decimal)63));
            AddOrUpdate(new Isotope(ElementSymbol.Zn), new Isotope(ElementSymbol.Zn, (decimal)64));
            AddOrUpdate(new Isotope(ElementSymbol.Ga), new Isotope(ElementSymbol.Ga, (decimal)69));
            AddOrUpdate(new Isotope(ElementSymbol.Ge), new Isotope(ElementSymbol.Ge, (decimal)74));
            AddOrUpdate(new Isotope(ElementSymbol.As), new Isotope(ElementSymbol.As, (decimal)75));
            AddOrUpdate(new Isotope(ElementSymbol.Se), new Isotope(ElementSymbol.Se, (decimal)80));
            AddOrUpdate(new Isotope(ElementSymbol.Br), new Isotope(ElementSymbol.Br, (decimal)79));
            AddOrUpdate(new Isotope(ElementSymbol.Kr), new Isotope(ElementSymbol.Kr, (decimal)84));
            AddOrUpdate(new Isotope(ElementSymbol.Rb), new Isotope(ElementSymbol.Rb, (decimal)85));
            AddOrUpdate(new Isotope(ElementSymbol.Sr), new Isotope(ElementSymbol.Sr, (decimal)88));
            AddOrUpdate(new Isotope(ElementSymbol.Y), new Isotope(ElementSymbol.Y, (decimal)89));
            AddOrUpdate(new Isotope(ElementSymbol.Zr), new Isotope(ElementSymbol.Zr, (decimal)90));
            AddOrUpdate(new Isotope(ElementSymbol.Nb), new Isotope(ElementSymbol.Nb, (decimal)93));
            AddOrUpdate(new Isotope(ElementSymbol.Mo), new Isotope(ElementSymbol.Mo, (decimal)98));
            AddOrUpdate(new Isotope(ElementSymbol.Tc), new Isotope(ElementSymbol.Tc, (decimal)98));
            AddOrUpdate(new Isotope(ElementSymbol.Ru), new Isotope(ElementSymbol.Ru, (decimal)102));
            AddOrUpdate(new Isotope(ElementSymbol.Rh), new Isotope(ElementSymbol.Rh, (decimal)103));
            AddOrUpdate(new Isotope(ElementSymbol.Pd), new Isotope(ElementSymbol.Pd, (decimal)106));
            AddOrUpdate(new Isotope(ElementSymbol.Ag), new Isotope(ElementSymbol.Ag, (decimal)107));
            AddOrUpdate(new Isotope(ElementSymbol.Cd), new Isotope(ElementSymbol.Cd, (decimal)114));
            AddOrUpdate(new Isotope(ElementSymbol.In), new Isotope(ElementSymbol.In, (decimal)115));
            AddOrUpdate(new Isotope(ElementSymbol.Sn), new Isotope(ElementSymbol.Sn, (decimal)120));
            AddOrUpdate(new Isotope(ElementSymbol.Sb), new Isotope(ElementSymbol.Sb, (decimal)121));
            AddOrUpdate(new Isotope(ElementSymbol.Te), new Isotope(ElementSymbol.Te, (decimal)130));
            AddOrUpdate(new Isotope(ElementSymbol.I), new Isotope(ElementSymbol.I, (decimal)127));
            AddOrUpdate(new Isotope(ElementSymbol.Xe), new Isotope(ElementSymbol.Xe, (decimal)132));
            AddOrUpdate(new Isotope(ElementSymbol.Cs), new Isotope(ElementSymbol.Cs, (decimal)133));
            AddOrUpdate(new Isotope(ElementSymbol.Ba), new Isotope(ElementSymbol.Ba, (decimal)138));
            AddOrUpdate(new Isotope(ElementSymbol.La), new Isotope(ElementSymbol.La, (decimal)139));
            AddOrUpdate(new Isotope(ElementSymbol.Ce), new Isotope(ElementSymbol.Ce, (decimal)140));
            AddOrUpdate(new Isotope(ElementSymbol.Pr), new Isotope(ElementSymbol.Pr, (decimal)141));
            AddOrUpdate(new Isotope(ElementSymbol.Nd), new Isotope(ElementSymbol.Nd, (decimal)142));
            AddOrUpdate(new Isotope(ElementSymbol.Pm), new Isotope(ElementSymbol.Pm, (decimal)145));
            AddOrUpdate(new Isotope(ElementSymbol.Sm), new Isotope(ElementSymbol.Sm, (decimal)152));
            AddOrUpdate(new Isotope(ElementSymbol.Eu), new Isotope(ElementSymbol.Eu, (decimal)153));
            AddOrUpdate(new Isotope(ElementSymbol.Gd), new Isotope(ElementSymbol.Gd, (decimal)158));
            AddOrUpdate(new Isotope(ElementSymbol.Tb), new Isotope(ElementSymbol.Tb, (decimal)159));
            AddOrUpdate(new Isotope(ElementSymbol.Dy), new Isotope(ElementSymbol.Dy, (decimal)164));
            AddOrUpdate(new Isotope(ElementSymbol.Ho), new Isotope(ElementSymbol.Ho, (decimal)165));
            AddOrUpdate(new Isotope(ElementSymbol.Er), new Isotope(ElementSymbol.Er, (decimal)166));
            AddOrUpdate(new Isotope(ElementSymbol.Tm), new Isotope(ElementSymbol.Tm, (decimal)169));
            AddOrUpdate(new Isotope(ElementSymbol.Yb), new Isotope(ElementSymbol.Yb, (decimal)174));
            AddOrUpdate(new Isotope(ElementSymbol.Lu), new Isotope(ElementSymbol.Lu, (decimal)175));
            AddOrUpdate(new Isotope(ElementSymbol.Hf), new Isotope(ElementSymbol.Hf, (decimal)180));
            AddOrUpdate(new Isotope(ElementSymbol.Ta), new Isotope(ElementSymbol.Ta, (decimal)181));
            AddOrUpdate(new Isotope(ElementSymbol.W), new Isotope(ElementSymbol.W, (decimal)184));
            AddOrUpdate(new Isotope(ElementSymbol.Re), new Isotope(ElementSymbol.Re, (decimal)187));
            AddOrUpdate(new Isotope(ElementSymbol.Os), new Isotope(ElementSymbol.Os, (decimal)192));
            AddOrUpdate(new Isotope(ElementSymbol.Ir), new Isotope(ElementSymbol.Ir, (decimal)193));
            AddOrUpdate(new Isotope(ElementSymbol.Pt), new Isotope(ElementSymbol.Pt, (decimal)195));
            AddOrUpdate(new Isotope(ElementSymbol.Au), new Isotope(ElementSymbol.Au, (decimal)197));
            AddOrUpdate(new Isotope(ElementSymbol.Hg), new Isotope(ElementSymbol.Hg, (decimal)202));
            AddOrUpdate(new Isotope(ElementSymbol.Tl), new Isotope(ElementSymbol.Tl, (decimal)205));
            AddOrUpdate(new Isotope(ElementSymbol.Pb), new Isotope(ElementSymbol.Pb, (decimal)208));
            AddOrUpdate(new Isotope(ElementSymbol.Bi), new Isotope(ElementSymbol.Bi, (decimal)209));
            AddOrUpdate(new Isotope(ElementSymbol.Po), new Isotope(ElementSymbol.Po, (decimal)209));
            AddOrUpdate(new Isotope(ElementSymbol.At), new Isotope(ElementSymbol.At, (decimal)210));
            AddOrUpdate(new Isotope(ElementSymbol.Rn), new Isotope(ElementSymbol.Rn, (decimal)222));
            AddOrUpdate(new Isotope(ElementSymbol.Fr), new Isotope(ElementSymbol.Fr, (decimal)223));
            AddOrUpdate(new Isotope(ElementSymbol.Ra), new Isotope(ElementSymbol.Ra, (decimal)226));
            AddOrUpdate(new Isotope(ElementSymbol.Ac), new Isotope(ElementSymbol.Ac, (decimal)227));
            AddOrUpdate(new Isotope(ElementSymbol.Th), new Isotope(ElementSymbol.Th, (decimal)232));
            AddOrUpdate(new Isotope(ElementSymbol.Pa), new Isotope(ElementSymbol.Pa, (decimal)231));
            AddOrUpdate(new Isotope(ElementSymbol.U), new Isotope(ElementSymbol.U, (decimal)238));

            // Added last, so it lands at the end of the list or, if its source equals an earlier
            // one, overwrites that entry's target. Its source is built from a mass alone, while
            // its target reuses the ThO name and mass of the earlier ThO default.
            AddOrUpdate(new Isotope((decimal)248), new Isotope("ThO", (decimal)248)); //special case for 248 -> 248


        }
        
    }
}
