using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using LADRlib.Chem;
using LADRlib.Misc;

namespace LADRlib.Processing.Overlaps
{
    /// <summary>
    /// The overlap (interference) corrections of a quantification setup, in the order the user
    /// listed them. Each operation corrects its target mass from its source mass.
    /// </summary>
    [Serializable]
    public class QuantOverlaps : IEquatable<QuantOverlaps>
    {
        [XmlElement(ElementName = "OO")]
        public List<OverlapOperation> InterferenceList = new List<OverlapOperation>();

        /// <summary>
        /// Corrections are applied whenever at least one is listed.
        /// </summary>
        [XmlIgnore]
        public bool CorrectionEnabled
        {
            get { return InterferenceList.Count > 0; }
        }

        public QuantOverlaps() { }

        /// <summary>
        /// The operations that correct Mass (Mass is their target).
        /// </summary>
        public List<OverlapOperation> GetForMass(Isotope Mass)
        {
            List<OverlapOperation> Result = new List<OverlapOperation>();
            foreach (OverlapOperation OO in InterferenceList)
            {
                if (OO != null && OO.TargetMass != null && OO.TargetMass.Equals(Mass))
                    Result.Add(OO);
            }
            return Result;
        }

        /// <summary>
        /// The first operation correcting TargetMass from SourceMass, or null.
        /// </summary>
        public OverlapOperation Get(Isotope SourceMass, Isotope TargetMass)
        {
            foreach (OverlapOperation OO in GetForMass(TargetMass))
            {
                if (OO.SourceMass != null && OO.SourceMass.Equals(SourceMass))
                    return OO;
            }
            return null;
        }

        /// <summary>
        /// Validates every operation against the project; the result is the most severe one, and
        /// the message lists each operation's problems.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;
            for (int i = 0; i < InterferenceList.Count; i++)
            {
                string OneMessage;
                ValidationResult OneResult = InterferenceList[i].Validate(WorkingProfile, WorkingProject, this, out OneMessage);
                if (!string.IsNullOrWhiteSpace(OneMessage))
                    Messages.Add("Interference #" + (i + 1).ToString() + ": " + OneMessage);
                if (OneResult > Result) Result = OneResult;
            }
            HelpfulMessage = string.Join(Environment.NewLine, Messages.ToArray()).Trim();
            return Result;
        }

        public QuantOverlaps Clone()
        {
            QuantOverlaps R = new QuantOverlaps();
            foreach (OverlapOperation OO in InterferenceList)
                R.InterferenceList.Add(OO.Clone());
            return R;
        }

        /// <summary>
        /// Equal when both hold equal operations in the same order; the normalised-data caches are
        /// keyed on this.
        /// </summary>
        public bool Equals(QuantOverlaps Other)
        {
            if ((object)Other == null) return false;
            if (ReferenceEquals(this, Other)) return true;
            if (InterferenceList.Count != Other.InterferenceList.Count) return false;
            for (int i = 0; i < InterferenceList.Count; i++)
            {
                if (!Equals(InterferenceList[i], Other.InterferenceList[i])) return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QuantOverlaps);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                foreach (OverlapOperation OO in InterferenceList)
                    hash = hash * 31 + (OO == null ? 0 : OO.GetHashCode());
                return hash;
            }
        }
    }
}
