using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.Analysis.RadiogenicDating;

namespace LADRlib.Analysis
{
    /// <summary>
    /// This class describes how a ratio should be quantified. A user can declare, for example, that the
    /// UPbRatio should be 206Pb/238U or that the result for mass 238 (trace element) should be quantified.
    /// </summary>
    [Serializable()]
    public class MassRatioResultKey : IComparable<MassRatioResultKey>, IEquatable<MassRatioResultKey>
    {
        /// <summary>
        /// The purpose of this result.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "QP")]
        public QuantificationPurpose QuantPurpose;
        /// <summary>
        /// This is the mass to be quantified. It is not the numerator as in IUPAC but the mass we
        /// want to quantify. If the "mass" is a molar ratio it is divided by an internal standard mass.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "M")]
        public Isotope Mass;
        /// <summary>
        /// This is the ratio setup used in the actual calculations. That is the measured 
        /// ratio IN THE DATA FILE. The measured ratios in LADR are INVERTED with respect to 
        /// IUPAC. So for a 206/238+235 ratio, the numerator would be 238+235 and the 
        /// denominator would be 206.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "R")]
        public IsotopeRatio Ratio;
        /// <summary>
        /// This is how the measured ratios were named in raw data. This is to provide a mapping between
        /// raw data and reported data. THIS RATIO USES IUPAC NOMENCLATURE. It is, therefore, different
        /// from Ratio AND IS INVERTED.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "MR")]
        public IsotopeRatio MeasuredRatio;
        /// <summary>
        /// XmlSerializer calls ShouldSerializeX to decide whether to write member X. QP is written
        /// only for keys that are not trace-element analyses.
        /// </summary>
        public bool ShouldSerializeQuantPurpose()
        { return (QuantPurpose != QuantificationPurpose.TraceElementAnalysis); }
        public bool ShouldSerializeMass()
        { return Mass != null; }
        public bool ShouldSerializeRatio()
        { return Ratio != null; }
        public bool ShouldSerializeQuantificationRatio()
        { return MeasuredRatio != null; }

        public MassRatioResultKey() { }
        /// <summary>
        /// aMass_IS and aMeasuredRatio are used only by the ratio purposes. A trace-element key
        /// keeps just aMass. Any purpose not listed throws, so callers must name the purpose
        /// explicitly.
        /// </summary>
        public MassRatioResultKey(QuantificationPurpose aQuantPurpose, Isotope aMass, Isotope aMass_IS, IsotopeRatio aMeasuredRatio)
        {
            QuantPurpose = aQuantPurpose; // MAKE SURE TO SPECIFY THE TYPE!! NOT SO EASY TO MISTAKEN AS A TRACE ELEMENT.
            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    Mass = aMass;
                    return;
                case QuantificationPurpose.UPbDating: // Fall through.
                case QuantificationPurpose.QuantifiedRatios:
                    Mass = null;
                    // The ratio is built from the quantified mass and the internal-standard mass,
                    // in that argument order. Swapping them gives a different key.
                    Ratio = new IsotopeRatio(aMass, aMass_IS);  // User is instructed to use the SAME internal standard for a given session.
                    MeasuredRatio = aMeasuredRatio;
                    return;
                default:
                    throw new Exception("Unsupported quantification purpose.");
            }
        }

        /// <summary>
        /// This creates an ADE for a trace element analysis.
        /// </summary>
        /// <param name="aMass"></param>
        public MassRatioResultKey(Isotope aMass)
        {
            QuantPurpose = QuantificationPurpose.TraceElementAnalysis;
            Mass = aMass;
            Ratio = null;
            MeasuredRatio = null;
        }
        /// <summary>
        /// This creates an ADE for a U-Pb dating ratio.
        /// </summary>
        /// <param name="UPbRatio"></param>
        public MassRatioResultKey(RadiogenicRatio UPbRatio)
        {
            QuantPurpose = QuantificationPurpose.UPbDating;
            Mass = null;
            // Ratio gets its own copy, but MeasuredRatio is assigned without Clone. It is the same
            // object as UPbRatio.MeasuredRatio, so changing either one in place changes both.
            Ratio = UPbRatio.Ratio.Clone();
            MeasuredRatio = UPbRatio.MeasuredRatio;
        }
        /// <summary>
        /// This creates an ADE for a quantified ratio.
        /// </summary>
        /// <param name="QuantRatio"></param>
        public MassRatioResultKey(QuantifiedRatio QuantRatio)
        {
            QuantPurpose = QuantificationPurpose.QuantifiedRatios;
            Mass = null;
            Ratio = QuantRatio.MassRatio.Clone();
            // A separate Clone keeps Ratio and MeasuredRatio as distinct instances even though
            // they start out equal.
            MeasuredRatio = Ratio.Clone(); // The calculated is also the measured.
        }

        /// <summary>
        /// Deep copy of every member. Members that are null stay null in the copy.
        /// </summary>
        public MassRatioResultKey Clone()
        {
            MassRatioResultKey Clone = new MassRatioResultKey();
            Clone.QuantPurpose = this.QuantPurpose;
            if (this.Mass != null) Clone.Mass = this.Mass.Clone();
            if (this.Ratio != null) Clone.Ratio = this.Ratio.Clone();
            if (this.MeasuredRatio != null) Clone.MeasuredRatio = this.MeasuredRatio.Clone();
            return Clone;
        }

        /// <summary>
        /// Only ratio keys can be flipped. Mass is left null, which matches what the ratio
        /// constructors set. Both the calculation ratio and the measured ratio are flipped, so the
        /// two stay paired.
        /// </summary>
        public MassRatioResultKey Flip()
        {
            MassRatioResultKey FlippedKey = new MassRatioResultKey();
            if (this.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
            {
                throw new Exception("Unable to flip trace elemnent MassRatioKey.");
            }
            else
            {
                FlippedKey.QuantPurpose = this.QuantPurpose;
                if (this.Ratio != null) FlippedKey.Ratio = this.Ratio.Flip();
                if (this.MeasuredRatio != null) FlippedKey.MeasuredRatio = this.MeasuredRatio.Flip();
            }
            return FlippedKey;
        }

        /// <summary>
        /// The required members depend on the purpose. A trace-element key needs Mass. The ratio
        /// keys need both Ratio and MeasuredRatio. Mass on a ratio key is not checked.
        /// </summary>
        public bool IsValid()
        {
            switch (this.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return (Mass != null);
                case QuantificationPurpose.UPbDating:
                case QuantificationPurpose.QuantifiedRatios:
                    return ((Ratio != null) && (MeasuredRatio != null));
                default:
                    throw new Exception("Unsupported quantification purpose.");
            }
        }

        /// <summary>
        /// The text format depends on the purpose. A U-Pb key appends "|MeasuredRatio" only when it
        /// differs from Ratio. For example, two equal ratios print once, and different ones print
        /// as "Ratio|MeasuredRatio".
        /// </summary>
        public override string ToString()
        {
            switch (this.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return Mass.ToString();
                case QuantificationPurpose.UPbDating:
                    if (this.Ratio.Equals(this.MeasuredRatio)) return this.Ratio.ToString();
                    else return this.Ratio.ToString() + @"|" + this.MeasuredRatio.ToString();
                case QuantificationPurpose.QuantifiedRatios:
                    return this.Ratio.MassRatioString;
                default:
                    throw new Exception("Unsupported quantification purpose.");
            }
        }

        /// <summary>
        /// Used for sorting.
        /// </summary>
        /// <param name="OtherRatioKey"></param>
        /// <returns></returns>
        public int CompareTo(MassRatioResultKey OtherRatioKey)
        {
            // Trace element analyses are ALWAYS first.
            if ((this.QuantPurpose == QuantificationPurpose.TraceElementAnalysis) && (OtherRatioKey.QuantPurpose != QuantificationPurpose.TraceElementAnalysis)) return -1;
            // UPb ratios are next.
            if ((this.QuantPurpose == QuantificationPurpose.UPbDating) &&
                (OtherRatioKey.QuantPurpose != QuantificationPurpose.UPbDating))
            {
                // Reached only when this key is U-Pb and the other is a different purpose. This
                // places U-Pb between trace elements and quantified ratios.
                if (OtherRatioKey.QuantPurpose == QuantificationPurpose.TraceElementAnalysis) return 1; // Trace elements are always first.
                if (OtherRatioKey.QuantPurpose == QuantificationPurpose.QuantifiedRatios) return -1;
            }
            if ((this.QuantPurpose == QuantificationPurpose.QuantifiedRatios) && (OtherRatioKey.QuantPurpose != QuantificationPurpose.QuantifiedRatios)) return 1;

            // From here both keys have the same purpose, so the purpose-specific members can be
            // compared directly.
            switch (this.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return this.Mass.CompareTo(OtherRatioKey.Mass);
                case QuantificationPurpose.UPbDating:
                    // U-Pb keys are ordered by Ratio first. When Ratio ties, MeasuredRatio breaks
                    // the tie, so keys that differ only in the measured ratio still sort apart.
                    if (this.Ratio.Equals(OtherRatioKey.Ratio)) return this.MeasuredRatio.CompareTo(OtherRatioKey.MeasuredRatio);
                    return this.Ratio.CompareTo(OtherRatioKey.Ratio);
                case QuantificationPurpose.QuantifiedRatios:
                    return this.Ratio.CompareTo(OtherRatioKey.Ratio);
                default:
                    throw new Exception("Unsupported quantification purpose.");
            }
        }

        /// <summary>
        /// The casts to object keep the null tests from calling this operator again, which would
        /// recurse without end.
        /// </summary>
        public static bool operator ==(MassRatioResultKey a, MassRatioResultKey b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            { return true; }
            if ((((object)a) == null) && (((object)b) == null)) { return true; }
            if ((((object)a) != null) && (((object)b) == null))
            { return false; }
            if ((((object)a) == null) && (((object)b) != null))
            { return false; }
            return a.StandardEquals(b);
        }

        public static bool operator !=(MassRatioResultKey a, MassRatioResultKey b)
        {
            return !(a == b);
        }

        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null) { return false; }

            // If parameter cannot be cast to MassRatioResultKey return false.
            MassRatioResultKey ADE = obj as MassRatioResultKey;
            if ((object)ADE == null) // Casting to object avoids the overloaded == operator.
            { return false; }

            // Return true if the fields match:
            return StandardEquals(ADE);
        }

        public bool Equals(MassRatioResultKey OtherRatioKey)
        {
            // If parameter is null return false:
            if ((object)OtherRatioKey == null) // Casting to object avoids the overloaded == operator.
            { return false; }

            // Return true if the fields match:
            return StandardEquals(OtherRatioKey);
        }

        /// <summary>
        /// Only the members that StandardEquals compares for each purpose are hashed, so keys that
        /// compare equal get equal hashes. A quantified-ratio key ignores MeasuredRatio, and ratio
        /// keys ignore Mass. The members are public and mutable, so changing one after the key is
        /// placed in a hash set or dictionary changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            int HashCode = 17;
            // The 17/31 multiply-add wraps on int overflow in the default unchecked context, which
            // is harmless for a hash.
            HashCode = HashCode * 31 + this.QuantPurpose.GetHashCode();
            switch (this.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    if (this.Mass != null) HashCode = HashCode * 31 + this.Mass.GetHashCode();
                    break;
                case QuantificationPurpose.UPbDating:
                    if (this.Ratio != null) HashCode = HashCode * 31 + this.Ratio.GetHashCode();
                    if (this.MeasuredRatio != null) HashCode = HashCode * 31 + this.MeasuredRatio.GetHashCode();
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if (this.Ratio != null) HashCode = HashCode * 31 + this.Ratio.GetHashCode();
                    break;
            }
            return HashCode;
        }

        /// <summary>
        /// Keys with different purposes are never equal. Within one purpose only the relevant
        /// members are compared, and null on both sides counts as a match.
        /// </summary>
        private bool StandardEquals(MassRatioResultKey OtherMassRatio)// A standard is neccessary because ReferenceEquals or == may call this method.
        {
            // Quick null checks:
            if ((object)OtherMassRatio == null) { return false; }
            if (this.QuantPurpose != OtherMassRatio.QuantPurpose) return false;

            switch (this.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    // The outer test skips the comparison when both sides are null. The inner
                    // tests reject the case where only one side is null before Equals is called.
                    if ((this.Mass != null) || (OtherMassRatio.Mass != null))
                    {
                        if ((this.Mass == null) && (OtherMassRatio.Mass != null)) return false;
                        if ((this.Mass != null) && (OtherMassRatio.Mass == null)) return false;
                        if (!this.Mass.Equals(OtherMassRatio.Mass)) return false;
                    }
                    break;
                case QuantificationPurpose.UPbDating:
                    if ((this.Ratio != null) || (OtherMassRatio.Ratio != null))
                    {
                        if ((this.Ratio == null) && (OtherMassRatio.Ratio != null)) return false;
                        if ((this.Ratio != null) && (OtherMassRatio.Ratio == null)) return false;
                        if (!this.Ratio.Equals(OtherMassRatio.Ratio)) return false;
                    }
                    if ((this.MeasuredRatio != null) || (OtherMassRatio.MeasuredRatio != null))
                    {
                        if ((this.MeasuredRatio == null) && (OtherMassRatio.MeasuredRatio != null)) return false;
                        if ((this.MeasuredRatio != null) && (OtherMassRatio.MeasuredRatio == null)) return false;
                        if (!this.MeasuredRatio.Equals(OtherMassRatio.MeasuredRatio)) return false;
                    }
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    if ((this.Ratio != null) || (OtherMassRatio.Ratio != null))
                    {
                        if ((this.Ratio == null) && (OtherMassRatio.Ratio != null)) return false;
                        if ((this.Ratio != null) && (OtherMassRatio.Ratio == null)) return false;
                        if (!this.Ratio.Equals(OtherMassRatio.Ratio)) return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Lets collections use value equality. Equals accepts nulls. GetHashCode calls
        /// x.GetHashCode() on its argument, so x must not be null.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<MassRatioResultKey>
        {
            public bool Equals(MassRatioResultKey x, MassRatioResultKey y)
            {
                if (Object.ReferenceEquals(x, y)) { return true; }
                if ((((object)x) == null) && (((object)y) == null)) { return true; }
                if ((((object)x) == null)) { return false; }
                if ((((object)y) == null)) { return false; }
                return x.Equals(y);
            }

            public int GetHashCode(MassRatioResultKey x)
            {
                return x.GetHashCode();
            }
        }
    }
}
