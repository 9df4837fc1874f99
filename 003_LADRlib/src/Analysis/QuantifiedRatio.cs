/*
 * Describes one isotope ratio to be quantified, with its primary and secondary reference material
 * lists, a down-hole model and a clean-up flag, in a form XmlSerializer writes under short element
 * names. Clone builds a fresh instance, sets the ratio and text fields itself, and hands the list
 * and model settings to CopyFrom. Flip builds on Clone to return a reversed copy. Equals and
 * GetHashCode treat both reference material lists as unordered, while CompareTo orders by ratio
 * alone. Validate checks the entry against a Project, stopping at the first error but gathering
 * every warning into one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Misc;
using LADRlib.Processing.DownHoleFract;

namespace LADRlib.Analysis
{
    [Serializable]
    public class QuantifiedRatio : IEquatable<QuantifiedRatio>, IComparable<QuantifiedRatio>
    {
        [XmlElement(ElementName = "N")]
        public string Name;
        /// <summary>
        /// Copied only as part of the calibration group in CopyFrom, and left out of both Equals
        /// and GetHashCode.
        /// </summary>
        [XmlElement(ElementName = "MS")]
        public bool AllowMultiStandard;
        [XmlElement(ElementName = "D")]
        public string Description;
        [XmlElement(ElementName = "CU")]
        public bool CleanUpBeforeQuantification;

        /// <summary>
        /// XmlSerializer calls each ShouldSerialize&lt;Member&gt; method to decide whether to write
        /// that member, so false, empty or unset values are left out of the XML and come back as
        /// the field initializers when read.
        /// </summary>
        public bool ShouldSerializeName() { return !String.IsNullOrEmpty(this.Name); }
        public bool ShouldSerializeRatio() { return(this.MassRatio != null); }
        public bool ShouldSerializeStandardReferenceMaterials() { return(this.StandardReferenceMaterials.Count > 0); }
        public bool ShouldSerializeAllowMultiStandard() { return(this.AllowMultiStandard); }
        public bool ShouldSerializeSecondarySRMs() { return(this.SecondarySRMs.Count > 0); }
        public bool ShouldSerializeDescription() { return(!String.IsNullOrEmpty(this.Description)); }
        public bool ShouldSerializeCleanUpBeforeQuantification() { return(this.CleanUpBeforeQuantification); }

        [XmlElement(ElementName = "R")]
        public IsotopeRatio MassRatio = new IsotopeRatio(new Isotope(1, 1.0M), new Isotope(1,1.0M));         //Default Ratio to satisfy the XML serializer - it doesn't work with property setters, and when I make it a constructor that allows no parameters, it ignores that.
        /// <summary>
        /// Validate requires at least one name here, each non-empty, known to the Project and
        /// listed in its LogBook ledger.
        /// </summary>
        [XmlElement(ElementName = "S")]
        public List<String> StandardReferenceMaterials = new List<string>();
        [XmlElement(ElementName = "SS")]
        public List<String> SecondarySRMs = new List<String>();
        /// <summary>
        /// AnyDownHoleForQuantRatios treats None as no correction, so this default counts as an
        /// active model.
        /// </summary>
        [XmlElement(ElementName = "DH")]
        public FractCorrModel DownHoleModel = FractCorrModel.MiddleNormPoly3;

        public QuantifiedRatio()
        {
        }

        /// <summary>
        /// The key is built from the whole entry, and QuantifiedRatios.GetRatio compares these keys
        /// to find an entry by result.
        /// </summary>
        public MassRatioResultKey GetRatioResultKey()
        {
            return new MassRatioResultKey(this);
        }

        /// <summary>
        /// The copy gets new List instances, so editing its reference material lists leaves the
        /// source's lists alone; the strings themselves are shared, as they are immutable. A null
        /// MassRatio is replaced on this instance before copying, so calling Clone can change the
        /// source.
        /// </summary>
        public QuantifiedRatio Clone()
        {
            //This solves a serialization issue.
            if (this.MassRatio == null)
            {
                this.MassRatio = new IsotopeRatio(new Isotope(1, 1.0M), new Isotope(1, 1.0M));         //Default Ratio to satisfy the XML serializer - it doesn't work with property setters, and when I make it a constructor that allows no parameters, it ignores that.
            }

            QuantifiedRatio Result = new QuantifiedRatio();
            if (this.MassRatio != null) Result.MassRatio = this.MassRatio.Clone();
            Result.Name = this.Name;
            Result.Description = this.Description;
            Result.CleanUpBeforeQuantification = this.CleanUpBeforeQuantification;

            // With all three flags set, CopyFrom brings over AllowMultiStandard, both reference
            // material lists and DownHoleModel; the fields set above are ones CopyFrom never
            // touches.
            Result.CopyFrom(this, true, true, true);

            return Result;
        }

        /// <summary>
        /// Name stays the same and only MassRatio and Description change. A null Description
        /// becomes " (Flipped)" because string concatenation treats null as empty, and each call
        /// adds the suffix again.
        /// </summary>
        public QuantifiedRatio Flip()
        {
            QuantifiedRatio Result;
            Result = this.Clone();
            if (Result.MassRatio != null)
            {
                Result.MassRatio = Result.MassRatio.Flip();
                Result.Description = Result.Description + " (Flipped)";
            }
            return Result;
        }

        /// <summary>
        /// Each flag replaces one group wholesale by clearing and refilling it, so the target ends
        /// with exactly the source's items in the source's order rather than a merge. Name,
        /// Description, MassRatio and CleanUpBeforeQuantification are never copied here.
        /// </summary>
        public void CopyFrom(QuantifiedRatio aQuantRatio, bool UpdateCalibrationInfo, bool UpdateSecondaryStdInfo, bool UpdateDownHoleInfo)
        {
            if (aQuantRatio == null) return;

            if (UpdateCalibrationInfo)
            {
                this.AllowMultiStandard = aQuantRatio.AllowMultiStandard;
                this.StandardReferenceMaterials.Clear();
                this.StandardReferenceMaterials.AddRange(aQuantRatio.StandardReferenceMaterials);
            }

            if (UpdateSecondaryStdInfo)
            {
                this.SecondarySRMs.Clear();
                this.SecondarySRMs.AddRange(aQuantRatio.SecondarySRMs);
            }

            if (UpdateDownHoleInfo)
            {
                this.DownHoleModel = aQuantRatio.DownHoleModel;
            }
        }

        #region IComparable
        /// <summary>
        /// Two entries with the same ratio but different reference materials compare as 0 while
        /// Equals returns false. A null other, or a null MassRatio on this entry, throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(QuantifiedRatio other)
        {
            return (MassRatio.CompareTo(other.MassRatio));
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// This compares sorted copies of the reference material lists, so neither object is
        /// changed. It throws if other is null. If this MassRatio is null, the other's
        /// ratio is not compared at all.
        /// </summary>
        public bool Equals(QuantifiedRatio other)
        {
            // String.Equals compares ordinally and case-sensitively, so a null Name differs from
            // an empty one here even though GetHashCode treats the two alike.
            if (!String.Equals(this.Name, other.Name)) return(false);
            if (this.MassRatio != null)
            {
                if (!this.MassRatio.Equals(other.MassRatio)) return (false);
            }

            List<String> ThisSRMs = new List<String>(this.StandardReferenceMaterials);
            List<String> OtherSRMs = new List<String>(other.StandardReferenceMaterials);
            ThisSRMs.Sort();
            OtherSRMs.Sort();
            // Sorting first makes the test order-free but keeps repeats: sorted {A,A,B} and
            // {A,B,B} have equal counts yet differ at index 1.
            if (ThisSRMs.Count != OtherSRMs.Count) return(false);
            for (int i=0; i<ThisSRMs.Count; i++)
            {
                if (ThisSRMs[i] != OtherSRMs[i]) return(false);
            }

            List<String> ThisSecondarySRMs = new List<String>(this.SecondarySRMs);
            List<String> OtherSecondarySRMs = new List<String>(other.SecondarySRMs);
            ThisSecondarySRMs.Sort();
            OtherSecondarySRMs.Sort();
            if (ThisSecondarySRMs.Count != OtherSecondarySRMs.Count) return(false);
            for (int i=0; i<ThisSecondarySRMs.Count; i++)
            {
                if(ThisSecondarySRMs[i] != OtherSecondarySRMs[i]) return (false);
            }

            // Description is compared the same way as Name, so a flipped copy, with its added
            // suffix, never equals its source.
            if (!string.Equals(this.Description, other.Description)) return (false);

            if (!this.DownHoleModel.Equals(other.DownHoleModel)) return (false);

            if (!(this.CleanUpBeforeQuantification.Equals(other.CleanUpBeforeQuantification))) return (false);

            // AllowMultiStandard is not among the compared fields, so two entries that differ only
            // in it are equal.
            return(true);
        }

        /// <summary>
        /// The list items are combined without regard to order, matching Equals, which compares
        /// the lists sorted. Null and
        /// empty strings add nothing, so null and "" hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // 17 seeds the fold, and each field that is present is mixed in by multiplying by 31
            // and adding its hash, so the order of these steps fixes the result. Every hashed
            // field is public and writable, so the hash changes if an entry is edited while it
            // sits in a hashed collection.
            int Result = 17;
            if (!String.IsNullOrEmpty(this.Name)) Result = (Result * 31) + this.Name.GetHashCode();
            if (this.MassRatio != null) Result = (Result * 31) + this.MassRatio.GetHashCode();
            if (this.StandardReferenceMaterials != null)
            {
                int SRMHash = 0;
                foreach (String SRMName in this.StandardReferenceMaterials)
                {
                    if (!String.IsNullOrEmpty(SRMName)) SRMHash += SRMName.GetHashCode();
                }
                Result = (Result * 31) + SRMHash;
            }
            if (this.SecondarySRMs != null)
            {
                int SecondaryHash = 0;
                foreach (String SecondarySRM in this.SecondarySRMs)
                {
                    if (!String.IsNullOrEmpty(SecondarySRM)) SecondaryHash += SecondarySRM.GetHashCode();
                }
                Result = (Result * 31) + SecondaryHash;
            }
            if (!String.IsNullOrEmpty(this.Description)) Result = (Result * 31) + this.Description.GetHashCode();

            Result = (Result * 31) + this.DownHoleModel.GetHashCode();

            Result = (Result * 31) + this.CleanUpBeforeQuantification.GetHashCode();

            return Result;
        }
        #endregion

        /// <summary>
        /// An error returns at once, so HelpfulMessage then holds just that one line. Warnings
        /// accumulate, and Result keeps whichever ValidationResult compares highest. When nothing
        /// is found, the message is an empty string, since String.Join over an empty list gives "".
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            List<String> MessageStrings = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            // Checked first because every later message reads MassRatio.MassRatioString.
            if (this.MassRatio == null)
            {
                ValidationResult TestResult = ValidationResult.Error;
                MessageStrings.Add("Programming Error: No ratio defined for QuantifiedRatio.");
                if (TestResult > Result) Result = TestResult;
                HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
                return (Result);
            }

            if (this.MassRatio.Mass1.Equals (this.MassRatio.Mass2))
            {
                ValidationResult TestResult = ValidationResult.Error;
                MessageStrings.Add("Both masses the same in ratio (" + this.MassRatio.MassRatioString + ").");
                if (TestResult > Result) Result = TestResult;
                HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
                return (Result);
            }

            if ((this.StandardReferenceMaterials == null) || (this.StandardReferenceMaterials.Count <= 0))
            {
                ValidationResult TestResult = ValidationResult.Error;
                MessageStrings.Add("No SRM defined for ratio: " + this.MassRatio.MassRatioString);
                if (TestResult > Result) Result = TestResult;
                HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
                return (Result);
            }

            // Each name must pass three checks in turn: non-empty, found by name in the Project,
            // and listed as a calibration reference material in the LogBook ledger. The first
            // failure ends validation.
            foreach (String SRMName in this.StandardReferenceMaterials)
            {
                if (String.IsNullOrEmpty(SRMName))
                {
                    ValidationResult TestResult = ValidationResult.Error;
                    MessageStrings.Add("No SRM defined for ratio: " + this.MassRatio.MassRatioString);
                    if (TestResult > Result) Result = TestResult;
                    HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
                    return (Result);
                }

                if (WorkingProject.StandardReferenceMaterials.GetByName(SRMName) == null)
                {
                    ValidationResult TestResult = ValidationResult.Error;
                    MessageStrings.Add("The SRM (" + SRMName + ") for ratio (" + this.MassRatio.MassRatioString + ") is not present in the Project.");
                    if (TestResult > Result) Result = TestResult;
                    HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
                    return (Result);
                }

                if (!WorkingProject.LogBookLedger.ContainsCalibrationRM(SRMName))
                {
                    ValidationResult TestResult = ValidationResult.Error;
                    MessageStrings.Add("The SRM (" + SRMName + ") for ratio (" + this.MassRatio.MassRatioString + ") is not present in the LogBook ledger.");
                    if (TestResult > Result) Result = TestResult;
                    HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
                    return (Result);
                }
            }

            // A missing mass is only a warning and both masses are checked, so a ratio with
            // neither mass in the Project gives two lines.
            if (!(WorkingProject.ProjectData.ListOfMasses.Contains(this.MassRatio.Mass1)))
            {
                ValidationResult TestResult = ValidationResult.Warning;
                MessageStrings.Add("Ratio (" + this.MassRatio.MassRatioString + ") mass not present in Project: " + this.MassRatio.Mass1.ToString());
                if (TestResult > Result) Result = TestResult;
            }

            if (!(WorkingProject.ProjectData.ListOfMasses.Contains(this.MassRatio.Mass2)))
            {
                ValidationResult TestResult = ValidationResult.Warning;
                MessageStrings.Add("Ratio (" + this.MassRatio.MassRatioString + ") mass not present in Project: " + this.MassRatio.Mass2.ToString());
                if (TestResult > Result) Result = TestResult;
            }

            // This pass is reached only when every name was found in the Project. It warns for
            // each reference material whose GetRatio returns null for this ratio, reporting all of
            // them rather than just the first.
            foreach (String SRMName in this.StandardReferenceMaterials)
            {
                LADRlib.SRM.SRM aSRM = WorkingProject.StandardReferenceMaterials.GetByName(SRMName);
                if (aSRM != null)
                {
                    if (aSRM.GetRatio(this.MassRatio) == null)
                    {
                        ValidationResult TestResult = ValidationResult.Warning;
                        MessageStrings.Add("Missing ratio definition for ratio (" + this.MassRatio.MassRatioString + ") from SRM: " + SRMName);
                        if (TestResult > Result) Result = TestResult;
                    }
                }
            }

            HelpfulMessage = String.Join(Environment.NewLine, MessageStrings);
            return (Result);
        }

    }
}
