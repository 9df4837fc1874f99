/*
 * Pairs a source Isotope with a target Isotope, plus an Enabled flag and a free-text Comment, as
 * one entry of a mass-mapping list. Clone builds a separate entry, and CompareTo orders entries by
 * source, then by target.
 */
using System;
using LADRlib.Chem;

namespace LADRlib.DataIO
{
    [Serializable()]
    public class MassMapping : IComparable
    {
        public Isotope SourceMass;
        public Isotope TargetMass;
        public bool Enabled = true;
        public string Comment = "";

        public MassMapping()
        {

        }

        /// <summary>
        /// Copies Enabled and Comment, and uses Isotope.Clone for each non-null isotope; a null
        /// source or target stays null in the copy.
        /// </summary>
        public MassMapping Clone()
        {
            MassMapping TempMM = new MassMapping();

            TempMM.Enabled = Enabled;
            TempMM.Comment = Comment;

            if (SourceMass != null)
            {
                TempMM.SourceMass = SourceMass.Clone();
            }

            if (TargetMass != null)
            {
                TempMM.TargetMass = TargetMass.Clone();
            }

            return TempMM;
        }

        /// <summary>
        /// Ties (returns 0) whenever either entry lacks a source or target, or obj is not a
        /// MassMapping; otherwise equal sources fall through to comparing targets.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (SourceMass == null | TargetMass == null)
            {
                return 0;
            }

            if (obj is MassMapping)
            {
                MassMapping TempMM = obj as MassMapping;

                if (TempMM.SourceMass==null | TempMM.TargetMass==null)
                {
                    return 0;
                }

                if (SourceMass.Equals(TempMM.SourceMass))
                {
                    return TargetMass.CompareTo(TempMM.TargetMass);
                } else
                {
                    return SourceMass.CompareTo(TempMM.SourceMass);
                }
            }

            return 0;
        }

        public MassMapping(Isotope _SourceMass, Isotope _TargetMass)
        {
            SourceMass = _SourceMass;
            TargetMass = _TargetMass;
        }
    }
}
