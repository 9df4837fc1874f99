using System;
using System.Xml;
using System.Xml.Serialization;

namespace LADRlib.LogBook
{
    /// <summary>
    /// Marks the class as serializable for the binary formatter; XML storage relies on the public
    /// fields and constructor instead.
    /// </summary>
    [Serializable()]
    /// <summary>
    /// A helper structure that holds booleans for comparing other laser parameter structures e.g. if we adjust the mask to only
    /// compare scan rate, we can use the matches function and it will return true if the scan rates are equal. Great for comparing
    /// depth measurements where we only really care about matching spot size - no point in comparing the whole thing!
    /// </summary>
    /// 
    public class LaserParamsMask : IEquatable<LaserParamsMask>
    {
        //Must be initialized to be true or they will be false by default coz bools xD

        [XmlElement(ElementName = "CSS")]
        public bool CompareSpotSize = true;
        /// <summary>
        /// The short element names are what the stored XML holds; renaming one means older saved
        /// masks read that setting back as its default of true.
        /// </summary>
        [XmlElement(ElementName = "CRR")]
        public bool CompareRepRate = true;
        [XmlElement(ElementName = "CF")]
        public bool CompareFluence = true;
        [XmlElement(ElementName = "CT")]
        public bool CompareTypeOfAblation = true;
        [XmlElement(ElementName = "CSR")]
        public bool CompareScanRate = true;
        /// <summary>
        /// Left empty so XML loading can build the object; every switch starts true, the same as
        /// the All preset.
        /// </summary>
        public LaserParamsMask() { }
        /// <summary>
        /// Contructor for a LaserParamsMask based on the default mask to match parameters to compare. This parameter can be 
        /// set to everything or nothing, or just spot size (the only thing worthy of comparison with depths really).
        /// </summary>
        /// <param name="Default"></param>
        public LaserParamsMask(LaserParamsMaskMatching Default) { Match(Default); }

        /// <summary>
        /// Set the laser parameters to match
        /// </summary>
        /// <param name="ToMatch"></param>
        public void Match(LaserParamsMaskMatching ToMatch)
        {
            // A value outside the three presets matches no case and leaves every flag as it was.
            switch (ToMatch)
            {
                case LaserParamsMaskMatching.SpotSizeOnly:
                    {
                        // Clearing every flag first is what makes this "only": any setting left on
                        // from an earlier call would otherwise still count.
                        MatchNone();
                        CompareSpotSize = true;
                        break;
                    }
                case LaserParamsMaskMatching.All:
                    {
                        MatchAll();
                        break;
                    }
                case LaserParamsMaskMatching.None:
                    {
                        MatchNone();
                        break;
                    }
            }
        }
        /// <summary>
        /// Match all laser params
        /// </summary>
        public void MatchAll()
        {
            CompareSpotSize = true;
            CompareRepRate = true;
            CompareFluence = true;
            CompareTypeOfAblation = true;
            CompareScanRate = true;
        }
        /// <summary>
        /// match no laser params.
        /// </summary>
        public void MatchNone()
        {

            CompareSpotSize = false;
            CompareRepRate = false;
            CompareFluence = false;
            CompareTypeOfAblation = false;
            CompareScanRate = false;
        }

        /// <summary>
        /// A plain bool copy gives a fully independent mask, so changing the copy never alters this
        /// one.
        /// </summary>
        public LaserParamsMask Clone()
        {
            return new LaserParamsMask
            {
                CompareSpotSize = this.CompareSpotSize,
                CompareRepRate = this.CompareRepRate,
                CompareFluence = this.CompareFluence,
                CompareTypeOfAblation = this.CompareTypeOfAblation,
                CompareScanRate = this.CompareScanRate
            };
        }

        public bool Equals(LaserParamsMask other)
        {
            // Checks every flag in the same set GetHashCode uses, so masks that are equal here
            // always hash alike.
            if (this.CompareSpotSize != other.CompareSpotSize) return false;

            if (this.CompareRepRate != other.CompareRepRate) return false;

            if (this.CompareFluence != other.CompareFluence) return false;

            if (this.CompareTypeOfAblation != other.CompareTypeOfAblation) return false;

            if (this.CompareScanRate != other.CompareScanRate) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Good algorithm from https://stackoverflow.com/a/263416/2858665
            unchecked // Overflow is fine, just wrap
            {
                // Hashing each flag in a fixed order means masks with the same switches set on
                // different settings give different hashes; with the first flag true, 17 * 31 + 1
                // = 528 after one step, or 527 if it is false.
                int hash = 17; // Largish prime number
                hash = hash * 31 + this.CompareSpotSize.GetHashCode(); // Large prime number multipliers
                hash = hash * 31 + this.CompareRepRate.GetHashCode();
                hash = hash * 31 + this.CompareFluence.GetHashCode();
                hash = hash * 31 + this.CompareTypeOfAblation.GetHashCode();
                hash = hash * 31 + this.CompareScanRate.GetHashCode();
                return hash;
            }
        }
    }
}
