using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace LADRlib.LogBook
{
    /// <summary>
    /// The laser settings of a log book entry. Calibrations, down-hole models and secondary
    /// standard corrections are matched to samples by comparing these under a LaserParamsMask.
    /// </summary>
    [Serializable]
    public class LaserParams : IEquatable<LaserParams>
    {
        /// <summary>
        /// Spot size in µm.
        /// </summary>
        public double SpotSize;
        /// <summary>
        /// Repetition rate in Hz.
        /// </summary>
        public double RepRate;
        /// <summary>
        /// Fluence in J/cm² (or pulse energy where the log only gives that).
        /// </summary>
        public double Fluence;
        /// <summary>
        /// Scan rate in µm/s, for lines and maps.
        /// </summary>
        public double ScanRate;
        public LaserAblationType TypeOfAblation = LaserAblationType.Unknown;
        /// <summary>
        /// The ablation type as text, as older projects stored it. It is turned into TypeOfAblation
        /// and emptied when a project is loaded, and takes no part in comparisons.
        /// </summary>
        public string TypeOfAblationString;
        public bool ShouldSerializeTypeOfAblationString() { return !string.IsNullOrEmpty(TypeOfAblationString); }

        public LaserParams() { }

        public LaserParams Clone()
        {
            return (LaserParams)this.MemberwiseClone();
        }

        /// <summary>
        /// True when every setting the mask selects is the same in both. Two NaN values count as
        /// the same setting.
        /// </summary>
        public bool CompareTo(LaserParams Other, LaserParamsMask Mask)
        {
            if (Other == null) return false;
            if (Mask == null) Mask = new LaserParamsMask(LaserParamsMaskMatching.All);
            if (Mask.CompareSpotSize && !SpotSize.Equals(Other.SpotSize)) return false;
            if (Mask.CompareRepRate && !RepRate.Equals(Other.RepRate)) return false;
            if (Mask.CompareFluence && !Fluence.Equals(Other.Fluence)) return false;
            if (Mask.CompareTypeOfAblation && TypeOfAblation != Other.TypeOfAblation) return false;
            if (Mask.CompareScanRate && !ScanRate.Equals(Other.ScanRate)) return false;
            return true;
        }

        /// <summary>
        /// Resets the settings the mask does not select, so that only the compared settings remain.
        /// </summary>
        public void Clear(LaserParamsMask Mask)
        {
            if (Mask == null) return;
            if (!Mask.CompareSpotSize) SpotSize = 0;
            if (!Mask.CompareRepRate) RepRate = 0;
            if (!Mask.CompareFluence) Fluence = 0;
            if (!Mask.CompareTypeOfAblation) TypeOfAblation = LaserAblationType.Unknown;
            if (!Mask.CompareScanRate) ScanRate = 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LaserParams);
        }

        public bool Equals(LaserParams Other)
        {
            return CompareTo(Other, new LaserParamsMask(LaserParamsMaskMatching.All));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + SpotSize.GetHashCode();
                hash = hash * 31 + RepRate.GetHashCode();
                hash = hash * 31 + Fluence.GetHashCode();
                hash = hash * 31 + TypeOfAblation.GetHashCode();
                hash = hash * 31 + ScanRate.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Short text of the settings that are set (non-zero, known), e.g. "Spot, 50 µm, 10 Hz".
        /// Empty when nothing is set.
        /// </summary>
        public string ToCompactString()
        {
            return Describe(new LaserParamsMask(LaserParamsMaskMatching.All), true, true);
        }

        /// <summary>
        /// Short text of the settings the mask selects.
        /// </summary>
        public string ToCompactString(LaserParamsMask Mask)
        {
            return Describe(Mask, true, false);
        }

        public override string ToString()
        {
            return Describe(new LaserParamsMask(LaserParamsMaskMatching.All), false, false);
        }

        /// <summary>
        /// Text of the settings the mask selects, with their names.
        /// </summary>
        public string ToString(LaserParamsMask Mask)
        {
            return Describe(Mask, false, false);
        }

        private string Describe(LaserParamsMask Mask, bool Compact, bool OnlySet)
        {
            if (Mask == null) Mask = new LaserParamsMask(LaserParamsMaskMatching.All);
            List<string> Parts = new List<string>();
            if (Mask.CompareTypeOfAblation && !(OnlySet && TypeOfAblation == LaserAblationType.Unknown))
                Parts.Add((Compact ? "" : "Ablation: ") + TypeOfAblation.ToString());
            AddNumber(Parts, Mask.CompareSpotSize, OnlySet, Compact, "Spot Size", SpotSize, "µm");
            AddNumber(Parts, Mask.CompareRepRate, OnlySet, Compact, "Rep Rate", RepRate, "Hz");
            AddNumber(Parts, Mask.CompareFluence, OnlySet, Compact, "Fluence", Fluence, "J/cm²");
            AddNumber(Parts, Mask.CompareScanRate, OnlySet, Compact, "Scan Rate", ScanRate, "µm/s");
            return string.Join(", ", Parts.ToArray());
        }

        private static void AddNumber(List<string> Parts, bool Selected, bool OnlySet, bool Compact, string Name, double Number, string Unit)
        {
            if (!Selected) return;
            if (OnlySet && (Number == 0 || double.IsNaN(Number))) return;
            string Text = Number.ToString("0.###", CultureInfo.InvariantCulture) + " " + Unit;
            Parts.Add(Compact ? Text : Name + ": " + Text);
        }
    }
}
