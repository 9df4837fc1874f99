/*
 * Pairs an Isotope with its abundance, stored as a percent, along with flags for radiogenic origin
 * and for whether it must be measured, and maps these to short XML element names for
 * XmlSerializer. The fraction view is computed from the percent on each access, so only the
 * percent is persisted. Equality and hashing consider Mass alone, and ordering defers to the
 * Isotope's CompareTo. Two abundances of the same isotope with different percents are therefore
 * equal.
 */
using System;
using System.Xml.Serialization;

namespace LADRlib.Chem
{
    [Serializable]
    public class IsotopeAbundance : IComparable<IsotopeAbundance>, IEquatable<IsotopeAbundance>
    {
        [XmlElement(ElementName = "R")]
        public bool Radiogenic;

        [XmlElement(ElementName = "M")]
        public Isotope Mass;
        [XmlElement(ElementName = "A")]
        public MathLib.Value AbundancePercent; // default is in percent
        [XmlIgnore]
        public MathLib.Value AbundanceFraction // the fraction is derived from the stored percent for compatibility with old data
        {
            // Reading scales the stored percent by 0.01 and writing scales the given fraction by
            // 100, so the fraction has no storage of its own.
            get { return AbundancePercent.Scale(0.01); }
            set { AbundancePercent = value.Scale(100.0); }
        }
        [XmlElement(ElementName = "MBM")]
        public bool MustBeMeasured = true;
        /// <summary>
        /// XmlSerializer calls ShouldSerializeMustBeMeasured to decide whether to write the field.
        /// The field is written only when false, and an absent element leaves the initializer's
        /// true in place on reading.
        /// </summary>
        public bool ShouldSerializeMustBeMeasured()
        {
            return !MustBeMeasured;
        }

        /// <summary>
        /// This field is not serialized, so after deserializing it holds the enum default, although
        /// Clone does copy it.
        /// </summary>
        [XmlIgnore]
        public AbundanceType TypeOfAbundance;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public IsotopeAbundance() {}

        public IsotopeAbundance(Isotope _Mass, MathLib.Value _AbundancePercent, bool _Radiogenic, bool _MustBeMeasured)
        {
            Radiogenic = _Radiogenic;
            Mass = _Mass;
            AbundancePercent = _AbundancePercent;
            MustBeMeasured = _MustBeMeasured;
        }

        /// <summary>
        /// Mass and AbundancePercent are copied through their own Clone methods, so Mass must be
        /// non-null here or the call throws.
        /// </summary>
        public IsotopeAbundance Clone()
        {
            return new IsotopeAbundance
            {
                Radiogenic = this.Radiogenic,
                MustBeMeasured = this.MustBeMeasured,
                Mass = this.Mass.Clone(),
                AbundancePercent = this.AbundancePercent.Clone(),
                TypeOfAbundance = this.TypeOfAbundance
            };
        }



        public override string ToString()
        {
            return Mass.ToString() + "=" + AbundancePercent.ToString() + "%";
        }

        public int CompareTo(IsotopeAbundance OtherAbundance)
        {
            if (OtherAbundance == null)
                return 1; // we assume that all elements are ahead of null

            // A null Mass on either side returns 1, and this check runs before the reference test,
            // so an instance with a null Mass yields 1 even against itself.
            if (this.Mass == null | OtherAbundance.Mass == null)
                return 1;
            if (ReferenceEquals(this, OtherAbundance))
                return 0;
            else
                return this.Mass.CompareTo(OtherAbundance.Mass);
        }

        // START STANDARD CODE
        public static bool operator ==(IsotopeAbundance a, IsotopeAbundance b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object) a == null) || ((object) b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.StandardEquals(b);
        }

        public static bool operator !=(IsotopeAbundance a, IsotopeAbundance b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            IsotopeAbundance therecord = obj as IsotopeAbundance;
            if (therecord == null)
                return false;
            else
                return StandardEquals(therecord);
        }

        public bool Equals(IsotopeAbundance p)
        {
            if ((object) p == null)
                return false;
            else
                return StandardEquals(p);
        }

        /// <summary>
        /// Two null Masses count as equal; otherwise Isotope's Equals decides.
        /// </summary>
        private bool StandardEquals(IsotopeAbundance OtherAbundance)
        {
            if (this.Mass == null)
                return OtherAbundance.Mass == null;
            return this.Mass.Equals(OtherAbundance.Mass);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            if (this.Mass != null)
                hash = hash*31 + this.Mass.GetHashCode();
            return hash;
        }

        // END STANDARD CODE

        // START EQUALITY COMPARER

        public class EqualityComparer : System.Collections.Generic.IEqualityComparer<IsotopeAbundance>
        {
            public bool Equals(IsotopeAbundance x, IsotopeAbundance y)
            {
                // The null checks use the overloaded ==, which handles null by reference. Null x
                // and y are equal, a single null is unequal, and non-null pairs go to
                // Equals(IsotopeAbundance).
                if (ReferenceEquals(x, y)) return true;
                if (x == null && y == null) return true;
                if (x == null) return false;
                if (y == null) return false;
                return x.Equals(y);
            }

            public int GetHashCode(IsotopeAbundance x)
            {
                return x.GetHashCode();
            }
        }

        // END EQUALITY COMPARER
    }
}
