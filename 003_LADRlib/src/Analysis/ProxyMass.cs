using System;
using System.Collections.Generic;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.SRM;

namespace LADRlib.Analysis
{
    /// <summary>
    /// Describes reporting one isotope (OutputMass) from another isotope that was actually measured
    /// (SourceMass), scaled by ConversionFactor. A factor of 1 with equal masses means no
    /// substitution.
    /// </summary>
    [Serializable()]
    public class ProxyMass : IComparable<ProxyMass>, IEquatable<ProxyMass> // See user's guide for more information on proxy masses.
    {
        /// <summary>
        /// The outputted mass requested by the user.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "OM")]
        public Isotope OutputMass;
        /// <summary>
        /// The actual mass that was filtered from the original data stream.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "SM")]
        public Isotope SourceMass;
        public bool ShouldSerializeOutputMass()
        { return OutputMass != null; }
        public bool ShouldSerializeSourceMass()
        { return SourceMass != null; }
        /// <summary>
        /// A factor equal to 1.0 is not written. On reading, the field initializer supplies 1.0
        /// again, so omitting it round-trips to the same value.
        /// </summary>
        public bool ShouldSerializeConversionFactor()
        { return (ConversionFactor != null) && (!ConversionFactor.Equals(new Value(1.0))); }


        /// <summary>
        /// This is used by the software to do the actual proxy mass calculation. See the Manual for 
        /// the specific way this is calculated.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "CF")]
        public Value ConversionFactor = new Value(1.0);

        public ProxyMass() { }

        /// <summary>
        /// An identity mapping. Source and output get separate clones so they never share one
        /// Isotope instance.
        /// </summary>
        public ProxyMass(Isotope aMass)  // For a standard mass. It is the same as the original.
        {
            this.SourceMass = aMass.Clone();
            this.OutputMass = aMass.Clone();
            this.ConversionFactor = new Value(1.0);
        }

        public ProxyMass Clone()
        {
            ProxyMass ADP = new ProxyMass();
            if (this.OutputMass != null) ADP.OutputMass = this.OutputMass.Clone();
            if (this.SourceMass != null) ADP.SourceMass = this.SourceMass.Clone();
            if (this.ConversionFactor!= null) ADP.ConversionFactor= this.ConversionFactor.Clone();
            return ADP;
        }

        /// <summary>
        /// Is substitution, when this ProxyMass is null (just a mass) will return false.
        /// </summary>
        /// <returns></returns>
        public bool AnySubstitution()
        {
            // A substitution exists whenever source and output differ. A substitution with a null
            // factor cannot be scaled, so it throws here. This also makes ToString and
            // ToPrettyString throw for such an object.
            bool APUL = (SourceMass != OutputMass);
            if (APUL && (ConversionFactor == null)) throw new Exception("Programming Error: Invalid object properties. ProxyMass should not have null conversion factor if substitution is present.");
            return APUL;
        }

        /// <summary>
        /// Returns false if TheQS does not have 238U->235U setup and mass proxy setup as 238U->235U 
        /// </summary>
        /// <param name="TheQS"></param>
        public bool SetToDefaultFactor(QuantSetup TheQS)
        {
            // If not substituted, doesn't matter, return:
            if ((OutputMass == null) | (SourceMass == null)) return true;
            // A missing quant setup gives false and leaves the current factor unchanged.
            if (TheQS == null) return false;

            // Only the 238U↔235U pair has a default. The option holds 238U/235U, so 238U→235U uses
            // its reciprocal. For example, an option value of 200 gives a factor of 0.005. The
            // reverse direction, 235U→238U, uses 200 directly.
            if ((SourceMass == new Isotope(ElementSymbol.U, 238)) && (OutputMass == new Isotope(ElementSymbol.U, 235)))
            {
                // Get the ratio setting from the quant setup:
                Value UValue = TheQS.QuantOptions.GetOption("QSQuant.MassFiltering.DefaultRatioOfU238/U235").ValueValue;
                UValue = ValueMath.Divide(new Value(1.0), UValue); // Invert the ratio.
                if (UValue == null) return false;
                this.ConversionFactor = UValue.Clone();
                return true;
            }
            if ((SourceMass == new Isotope(ElementSymbol.U, 235)) && (OutputMass == new Isotope(ElementSymbol.U, 238)))
            {
                // Get the ratio setting from the quant setup:
                Value UValue = TheQS.QuantOptions.GetOption("QSQuant.MassFiltering.DefaultRatioOfU238/U235").ValueValue;
                if (UValue == null) return false;
                this.ConversionFactor = UValue.Clone();
                return true;
            }

            // Any other isotope pair has no default factor. The method returns false and keeps the
            // existing factor.
            return false;
        }

        /// <summary>
        /// Used to update the conversion factor between two isotope masses
        /// </summary>
        /// <param name="SourceSRM"></param>
        public bool UpdateFactor(SRM.SRM SourceSRM)
        {
            // If not substituted, doesn't matter, return:
            if ((OutputMass == null) | (SourceMass == null)) return true;
            if (SourceSRM == null) return false;

            // The lookup ratio is built from output then source. The factor taken from the SRM is
            // the ratio in that order, so swapping the arguments would look up a different ratio.
            IsotopeRatio IR = new IsotopeRatio(OutputMass, SourceMass);
            LADRlib.SRM.Ratio ra = SourceSRM.GetRatio(IR);
            // If the SRM lacks this ratio, the method reports false and the previous factor stays
            // in place.
            if (ra == null) return false; // The ratio must be in there somewhere.
            ConversionFactor = ra.PreciseRatio.Clone();

            return true;
        }

        /// <summary>
        /// Ordering uses only SourceMass. Two proxies with the same source compare as 0 even when
        /// their outputs or factors differ and Equals is false.
        /// </summary>
        public int CompareTo(ProxyMass OtherProxyMass)
        {
            return this.SourceMass.CompareTo(OtherProxyMass.SourceMass);
        }

        public static bool operator ==(ProxyMass a, ProxyMass b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b)) { return true; }
            if ((((object)a) == null) && (((object)b) == null)) { return true; }
            if ((((object)a) != null) && (((object)b) == null)) { return false; }
            if ((((object)a) == null) && (((object)b) != null)) { return false; }
            return a.StandardEquals(b);
        }

        public static bool operator !=(ProxyMass a, ProxyMass b)
        {
            return !(a == b);
        }

        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null) { return false; }

            // If parameter cannot be cast to ProxyMass return false.
            ProxyMass ADP = obj as ProxyMass;
            if ((object)ADP == null) // Casting to object avoids the overloaded == operator.
            { return false; }

            // Return true if the fields match:
            return StandardEquals(ADP);
        }

        public bool Equals(ProxyMass ADP)
        {
            // If parameter is null return false:
            if ((object)ADP == null) // Casting to object avoids the overloaded == operator.
            { return false; }

            // Return true if the fields match:
            return StandardEquals(ADP);
        }

        /// <summary>
        /// Hashes all three members that StandardEquals compares, keeping equal objects' hashes
        /// equal. The members are public and mutable, so do not change them while the object is a
        /// hash key.
        /// </summary>
        public override int GetHashCode()
        {
            int HashCode = 17;
            if (SourceMass != null) HashCode = (HashCode * 31) + SourceMass.GetHashCode();
            if (OutputMass != null) HashCode = (HashCode * 31) + OutputMass.GetHashCode();
            if (ConversionFactor != null) HashCode = (HashCode * 31) + ConversionFactor.GetHashCode();
            return HashCode;
        }

        /// <summary>
        /// Short form "Source→Output" for display. Returns "[None]" when nothing is substituted.
        /// </summary>
        public string ToPrettyString()
        {
            if (!AnySubstitution()) return "[None]";

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (SourceMass != null) sb.Append(SourceMass.ToString());
            sb.Append(@"→");
            if (OutputMass != null) sb.Append(OutputMass.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Long form that also shows the factor, for example "[Source→Output] Factor=…". Returns
        /// "[No Proxy Mass]" when nothing is substituted.
        /// </summary>
        public override string ToString()
        {
            if (!AnySubstitution()) return "[No Proxy Mass]";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("[");
            if (SourceMass != null) sb.Append(SourceMass.ToString());
            sb.Append(@"→");
            if (OutputMass != null) sb.Append(OutputMass.ToString());
            sb.Append("] Factor=");
            if (ConversionFactor != null) sb.Append(ConversionFactor.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// All three members must match. Null on both sides counts as a match, and null on only one
        /// side does not.
        /// </summary>
        private bool StandardEquals(ProxyMass OtherPM)// A standard is neccessary because ReferenceEquals or == may call this method.
        {
            // Quick null checks:
            if ((object)OtherPM == null) { return false; }
            // Check the members:
            if ((SourceMass != null) || (OtherPM.SourceMass != null))
            {
                if ((SourceMass == null) && (OtherPM.SourceMass != null)) return false;
                if ((SourceMass != null) && (OtherPM.SourceMass == null)) return false;
                if (!SourceMass.Equals(OtherPM.SourceMass)) return false;
            }
            if ((OutputMass != null) || (OtherPM.OutputMass != null))
            {
                if ((OutputMass == null) && (OtherPM.OutputMass != null)) return false;
                if ((OutputMass != null) && (OtherPM.OutputMass == null)) return false;
                if (!OutputMass.Equals(OtherPM.OutputMass)) return false;
            }
            if ((ConversionFactor != null) || (OtherPM.ConversionFactor != null))
            {
                if ((ConversionFactor == null) && (OtherPM.ConversionFactor != null)) return false;
                if ((ConversionFactor != null) && (OtherPM.ConversionFactor == null)) return false;
                if (!ConversionFactor.Equals(OtherPM.ConversionFactor)) return false;
            }
            return true;
        }

        public class EqualityComparer : IEqualityComparer<ProxyMass>
        {
            public bool Equals(ProxyMass x, ProxyMass y)
            {
                if (Object.ReferenceEquals(x, y)) { return true; }
                if ((((object)x) == null) && (((object)y) == null)) { return true; }
                if ((((object)x) == null)) { return false; }
                if ((((object)y) == null)) { return false; }
                return x.Equals(y);
            }

            public int GetHashCode(ProxyMass x)
            {
                return x.GetHashCode();
            }
        }
    }
}
