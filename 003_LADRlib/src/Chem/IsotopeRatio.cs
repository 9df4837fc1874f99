/*
 * Represents a ratio of two isotopes, Mass1 over Mass2, with equality, hashing, ordering and text
 * forms. The order of the two isotopes matters throughout, so a/b and b/a are different ratios.
 * The XmlIgnore properties flatten each isotope's ExactA, Symbol and Z for binding. Their getters
 * return defaults when an isotope is null, and their setters create an empty Isotope first, so
 * setting one of these properties never fails on a missing isotope. XML serialization therefore
 * carries only the Mass1 and Mass2 fields.
 */
using System;
using System.Xml.Serialization;

namespace LADRlib.Chem
{
    [Serializable]
    public class IsotopeRatio : IComparable<IsotopeRatio>, IEquatable<IsotopeRatio>
    {
        /// <summary>
        /// False if either isotope is missing, otherwise true only when both isotopes report valid.
        /// </summary>
        public bool IsValid()
        {
            if (Mass1 == null || Mass2 == null)
            {
                return false;
            }
            return Mass1.IsValid() && Mass2.IsValid();
        }
        /// <summary>
        /// Each default is a new Isotope(1). The two-argument constructor stores the objects it is
        /// given as they are, without cloning them.
        /// </summary>
        public Isotope Mass1 = new Isotope(1);
        public Isotope Mass2 = new Isotope(1);
        public IsotopeRatio()
        { }
        public IsotopeRatio(Isotope Mass1, Isotope Mass2)
        {
            this.Mass1 = Mass1;
            this.Mass2 = Mass2;
        }
        /// <summary>
        /// Swaps the two isotopes but reuses the same objects, so editing an isotope through the
        /// flipped ratio also changes this one.
        /// </summary>
        public IsotopeRatio Flip()
        {
            return new IsotopeRatio(Mass2, Mass1);
        }
        /// <summary>
        /// Clones both isotopes, so the copy shares nothing; it throws if either isotope is null.
        /// </summary>
        public IsotopeRatio Clone()
        {
            return new IsotopeRatio() { Mass1 = Mass1.Clone(), Mass2 = Mass2.Clone()};
        }
        /// <summary>
        /// Compares each isotope by position with Isotope.Equals; a null Mass1 on this instance
        /// throws.
        /// </summary>
        public bool Equals(IsotopeRatio Other)
        {
            if (Other == null)
            {
                return false;
            }
            if (!Mass1.Equals(Other.Mass1))
                return false;
            if (!Mass2.Equals(Other.Mass2))
                return false;
            return true;
        }
        /// <summary>
        /// A null isotope is skipped rather than hashed, which keeps this from throwing when a
        /// field is unset.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            if (Mass1 != null)
                hash = hash * 31 + Mass1.GetHashCode();
            if (Mass2 != null)
                hash = hash * 31 + Mass2.GetHashCode();
            return hash;
        }
        /// <summary>
        /// Orders by Mass1, then by Mass2 when the two Mass1 values are the same by ==. A null
        /// argument throws.
        /// </summary>
        public int CompareTo(IsotopeRatio OtherValue)
        {
            if (Mass1 == OtherValue.Mass1)
                return Mass2.CompareTo(OtherValue.Mass2);
            return Mass1.CompareTo(OtherValue.Mass1);
        }
        [XmlIgnore]
        public string MassRatioPrettyString
        {
            get
            {
                if (Mass1 == null | Mass2 == null)
                    return "N/A";
                return Mass1.ToPrettyString() + "/" + Mass2.ToPrettyString();
            }
        }
        [XmlIgnore]
        public string MassRatioString
        {
            get
            {
                if (Mass1 == null | Mass2 == null)
                    return "N/A";
                return Mass1.ToString() + "/" + Mass2.ToString();
            }
        }
        /// <summary>
        /// Gives the same text as MassRatioString.
        /// </summary>
        public override string ToString()
        {
            if (Mass1 == null | Mass2 == null)
                return "N/A";
            return Mass1.ToString() + "/" + Mass2.ToString();
        }
        /// <summary>
        /// Getter returns 0 for a missing isotope and converts ExactA from decimal. The setter's
        /// decimal cast throws on NaN or values beyond the decimal range.
        /// </summary>
        [XmlIgnore]
        public double A1
        {
            get
            {
                if (Mass1 == null)
                    return 0;
                return (double)Mass1.ExactA;
            }
            set
            {
                if (Mass1 == null)
                    Mass1 = new Isotope();
                Mass1.ExactA = (decimal)value;
            }
        }
        /// <summary>
        /// Returns ElementSymbol.Empty when Mass1 is missing.
        /// </summary>
        [XmlIgnore]
        public ElementSymbol Mass1Symbol
        {
            get
            {
                if (Mass1 == null)
                    return ElementSymbol.Empty;
                return Mass1.Symbol;
            }
            set
            {
                if (Mass1 == null)
                    Mass1 = new Isotope();
                Mass1.Symbol = value;
            }
        }
        [XmlIgnore]
        public int Mass1Z
        {
            get
            {
                if (Mass1 == null)
                    return 0;
                return Mass1.Z;
            }
            set
            {
                if (Mass1 == null)
                    Mass1 = new Isotope();
                Mass1.Z = value;
            }
        }
        /// <summary>
        /// Same as A1, applied to Mass2.
        /// </summary>
        [XmlIgnore]
        public double A2
        {
            get
            {
                if (Mass2 == null)
                    return 0;
                return (double)Mass2.ExactA;
            }
            set
            {
                if (Mass2 == null)
                    Mass2 = new Isotope();
                Mass2.ExactA = (decimal)value;
            }
        }
        [XmlIgnore]
        public ElementSymbol Mass2Symbol
        {
            get
            {
                if (Mass2 == null)
                    return ElementSymbol.Empty;
                return Mass2.Symbol;
            }
            set
            {
                if (Mass2 == null)
                    Mass2 = new Isotope();
                Mass2.Symbol = value;
            }
        }
        [XmlIgnore]
        public int Mass2Z
        {
            get
            {
                if (Mass2 == null)
                    return 0;
                return Mass2.Z;
            }
            set
            {
                if (Mass2 == null)
                    Mass2 = new Isotope();
                Mass2.Z = value;
            }
        }
        /// <summary>
        /// Unlike Equals, this uses the == operator on each isotope and evaluates both comparisons.
        /// A null argument throws.
        /// </summary>
        public bool StandardEquals(IsotopeRatio OtherComp)
        {
            return Mass1 == OtherComp.Mass1 & Mass2 == OtherComp.Mass2;
        }
    }
}
