using System;
using System.Xml.Serialization;
using LADRlib.Chem;
using LADRlib.MathLib;

namespace LADRlib.SRM
{
    /// <summary>
    /// A data structure that holds a single ratio of isotopes and a precise value.
    /// </summary>
    [Serializable]
    public class Ratio : IComparable<Ratio>
    {
        /// <summary>
        /// The ratio of two isotopes.
        /// </summary>
        public IsotopeRatio MassRatio = new IsotopeRatio();
        /// <summary>
        /// The precise measured value of the isotope ratio.
        /// </summary>
        [XmlElement(ElementName = "PreciseRatio")]
        public Value PreciseRatio = new Value(1, 0);
        /// <summary>
        /// Any comments associated with this ratio.
        /// </summary>
        public string Comment = "";

        /// <summary>
        /// The PreciseRatio times the ratio of the exact atomic masses of the two isotopes in MassRatio.  This is a run-time calculated value.
        /// </summary>
        [XmlIgnore()]
        public Value PreciseRatioByMass
        {
            get
            {
                double MassFactor;
                // Multiplies by Mass1/Mass2; for masses of 176 and 177 the factor is about
                // 0.99435.
                MassFactor = (double)this.MassRatio.Mass1.ExactA / (double)this.MassRatio.Mass2.ExactA;
                return ValueMath.Multiply(new Value(MassFactor), this.PreciseRatio);
            }
            set
            {
                double MassFactor;
                // Uses the inverse factor Mass2/Mass1, so setting the value read back from the
                // getter restores the same PreciseRatio.
                MassFactor = (double)this.MassRatio.Mass2.ExactA / (double)this.MassRatio.Mass1.ExactA;
                PreciseRatio = ValueMath.Multiply(new Value(MassFactor), value);
            }
        }

        /// <summary>
        /// Deep-copy clone.
        /// </summary>
        /// <returns></returns>
        public Ratio Clone()
        {
            Ratio cRatio = new Ratio()
            {
                MassRatio = this.MassRatio.Clone(),
                PreciseRatio = this.PreciseRatio.Clone(),
                Comment = this.Comment
            };
            return cRatio;
        }

        /// <summary>
        /// Returns a flipped copy of the Ratio so that 48/47 becomes 47/48 and both the isotope ratio and the value are flipped.
        /// </summary>
        public Ratio Flip()
        {
            Ratio cRatio = new Ratio()
            {
                MassRatio = this.MassRatio.Flip(),
                PreciseRatio = ValueMath.Divide(new Value(1, 0), this.PreciseRatio),
                Comment = this.Comment
            };
            return cRatio;
        }

        /// <summary>
        /// Compares the isotope ratios of two objects.
        /// </summary>
        /// <param name="OtherValue"></param>
        /// <returns></returns>
        public int CompareTo(Ratio OtherValue)
        {
            return this.MassRatio.CompareTo(OtherValue.MassRatio);
        }

        /// <summary>
        /// The PreciseRatio as a string.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore()]
        public string PreciseRatioString
        {
            get
            {
                return this.PreciseRatio.ToString(8);
            }
            set
            {
                this.PreciseRatio.Set(value);
            }
        }

        #region "New"
        /// <summary>
        /// Creates an empty instance of this class.
        /// </summary>
        public Ratio()
        {
        }

        /// <summary>
        /// Instantiates an instance of this class containing the specified mass ratio.
        /// </summary>
        /// <param name="Mass1"></param>
        /// <param name="Mass2"></param>
        public Ratio(Isotope Mass1, Isotope Mass2)
        {
            MassRatio = new IsotopeRatio(Mass1, Mass2);
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified mass ratio and precise value.
        /// </summary>
        /// <param name="Mass1"></param>
        /// <param name="Mass2"></param>
        /// <param name="Ratio"></param>
        public Ratio(Isotope Mass1, Isotope Mass2, double Ratio)
        {
            MassRatio = new IsotopeRatio(Mass1, Mass2);
            PreciseRatio = new Value(Ratio);
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified mass ratio and precise value.
        /// </summary>
        /// <param name="Mass1"></param>
        /// <param name="Mass2"></param>
        /// <param name="Ratio"></param>
        public Ratio(Isotope Mass1, Isotope Mass2, Value Ratio)
        {
            MassRatio = new IsotopeRatio(Mass1, Mass2);
            PreciseRatio = Ratio;
        }
        #endregion

        /// <summary>
        /// Compares the mass ratio, the precise value and, optionally, the comment.
        /// </summary>
        /// <param name="OtherRatio"></param>
        /// <returns></returns>
        public bool StandardEquals(Ratio OtherRatio, bool IncludeNonEssentialItems)
        {
            if (IncludeNonEssentialItems) { if (this.Comment != OtherRatio.Comment) { return false; } }
            // Returns early when only this side has no MassRatio, before StandardEquals is called
            // on it.
            if (this.MassRatio == null & OtherRatio.MassRatio != null) { return false; }
            if (!this.MassRatio.StandardEquals(OtherRatio.MassRatio)) { return false; }
            // Comment is only checked when IncludeNonEssentialItems is true; the mass ratio and
            // value are always checked.
            if (this.PreciseRatio != OtherRatio.PreciseRatio) { return false; }
            return true;
        }
    }
}
