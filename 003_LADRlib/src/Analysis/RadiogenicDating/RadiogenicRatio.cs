/*
 * RadiogenicRatio describes one isotope ratio to be calibrated against a named reference material
 * (SRMName), and it is stored through XmlSerializer using short element names. Each
 * ShouldSerializeX method leaves a field out of the XML while it holds its default, so a missing
 * element reads back as that default. MeasuredRatio and IsQuantFactorPresent decide whether the
 * optional QuantFactor or the plain Ratio is used. Clone and Flip build independent copies, and
 * Equals, GetHashCode and CompareTo support comparison and sorting. Validate checks the ratio
 * against the project's reference materials and logbook ledger, and it reports the most severe
 * result found together with the joined messages.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Analysis.RadiogenicDating
{
    [Serializable]
    public class RadiogenicRatio : IEquatable<RadiogenicRatio>, IComparable<RadiogenicRatio>
    {
        /// <summary>
        /// Shared ratio definitions, including flipped pairs such as 206/238 and 238/206. Validate
        /// compares against Ratio206238 to decide whether a missing calibration ratio is an error
        /// or only information.
        /// </summary>
        public static Chem.IsotopeRatio Ratio207235 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 207), new Chem.Isotope(Chem.ElementSymbol.U, 235));
        public static Chem.IsotopeRatio Ratio206238 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 206), new Chem.Isotope(Chem.ElementSymbol.U, 238));
        public static Chem.IsotopeRatio Ratio238206 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.U, 238), new Chem.Isotope(Chem.ElementSymbol.Pb, 206));
        public static Chem.IsotopeRatio Ratio207206 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 207), new Chem.Isotope(Chem.ElementSymbol.Pb, 206));
        public static Chem.IsotopeRatio Ratio208206 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 208), new Chem.Isotope(Chem.ElementSymbol.Pb, 206));
        public static Chem.IsotopeRatio Ratio206204 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 206), new Chem.Isotope(Chem.ElementSymbol.Pb, 204));
        public static Chem.IsotopeRatio Ratio204206 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 204), new Chem.Isotope(Chem.ElementSymbol.Pb, 206));
        public static Chem.IsotopeRatio Ratio207204 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 207), new Chem.Isotope(Chem.ElementSymbol.Pb, 204));
        public static Chem.IsotopeRatio Ratio208204 = new Chem.IsotopeRatio(new Chem.Isotope(Chem.ElementSymbol.Pb, 208), new Chem.Isotope(Chem.ElementSymbol.Pb, 204));

        /// <summary>
        /// The XmlElement names are what appear in saved files. Renaming a C# field keeps existing
        /// XML readable, but changing an ElementName means older files no longer fill that field.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "A")] public bool Available = true;
        [System.Xml.Serialization.XmlElement(ElementName = "E")] public bool Enabled = true;
        [System.Xml.Serialization.XmlElement(ElementName = "Name")] public string Name = "";
        [System.Xml.Serialization.XmlElement(ElementName = "Ratio")] public Chem.IsotopeRatio Ratio;
        [System.Xml.Serialization.XmlElement(ElementName = "SRMName")] public string SRMName;
        [System.Xml.Serialization.XmlElement(ElementName = "QF")] public QuantFactor QuantificationFactor;
        [System.Xml.Serialization.XmlElement(ElementName = "Description")] public string Description = "";
        /// <summary>
        /// This default must match the value tested in ShouldSerializeDownHoleModel. If they
        /// differ, a non-default model could be left out of the XML and read back as this default.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "DownHoleModel")] public Processing.DownHoleFract.FractCorrModel DownHoleModel = Processing.DownHoleFract.FractCorrModel.MiddleNormPoly3;
        [System.Xml.Serialization.XmlElement(ElementName = "EU")] public double ExcessUncertainty;
        [System.Xml.Serialization.XmlElement(ElementName = "CU")] public bool CleanUpBeforeQuantification;

        public RadiogenicRatio()
        {
        }

        /// <summary>
        /// Available is written only when it is false, because a missing element reads back as the
        /// initializer value true. Enabled follows the same rule.
        /// </summary>
        public bool ShouldSerializeAvailable()
        {
            return !Available;
        }
        public bool ShouldSerializeEnabled()
        {
            return !Enabled;
        }
        public bool ShouldSerializeName()
        {
            // Only names containing non-whitespace characters are written. An empty or
            // whitespace-only name is omitted and comes back as "" from the field initializer.
            return (!(String.IsNullOrEmpty(Name) | String.IsNullOrWhiteSpace(Name)));
        }
        public bool ShouldSerializeRatio()
        {
            // A null Ratio is left out entirely and stays null after reading.
            if (Ratio == null)
            {
                return false;
            }
            return true;
        }
        public bool ShouldSerializeSRMName()
        {
            // SRMName has no initializer, so an omitted blank name reads back as null rather than
            // "".
            return (!(String.IsNullOrEmpty(SRMName) | String.IsNullOrWhiteSpace(SRMName)));
        }
        public bool ShouldSerializeDescription()
        {
            // Description is treated like Name: a blank value is omitted and reads back as "".
            return (!(String.IsNullOrEmpty(Description) | String.IsNullOrWhiteSpace(Description)));
        }
        public bool ShouldSerializeDownHoleModel()
        {
            return DownHoleModel != Processing.DownHoleFract.FractCorrModel.MiddleNormPoly3;
        }
        public bool ShouldSerializeQuantificationFactor()
        {
            return QuantificationFactor != null;
        }
        public bool ShouldSerializeExcessUncertainty()
        {
            // Only a positive excess uncertainty is written. Zero or a negative value is omitted
            // and reads back as 0.
            return ExcessUncertainty > 0d;
        }
        public bool ShouldSerializeCleanUpBeforeQuantification()
        {
            // The flag is written only when it is true.
            return CleanUpBeforeQuantification;
        }

        [System.Xml.Serialization.XmlIgnore]
        public Chem.IsotopeRatio MeasuredRatio
        {
            get
            {
                // With no factor, or a disabled one, the configured Ratio itself is the measured
                // ratio. This uses the same test as IsQuantFactorPresent.
                if (QuantificationFactor == null || !QuantificationFactor.IsEnabled())
                {
                    return Ratio;
                }
                return QuantificationFactor.MeasuredRatio;
            }
        }

        /// <summary>
        /// Create a deep clone copy of this RadiogenicRatio, all items are fully cloned.
        /// </summary>
        /// <returns>Cloned RadiogenicRatio</returns>
        public RadiogenicRatio Clone()
        {
            RadiogenicRatio NewClone = new RadiogenicRatio();
            NewClone.Available = Available;
            NewClone.Enabled = Enabled;
            NewClone.Name = Name;
            NewClone.SRMName = SRMName;
            // A clone always ends up with a quantification factor. When the source has none, a new
            // one is built from the source's Ratio.
            if (QuantificationFactor != null)
            {
                NewClone.QuantificationFactor = QuantificationFactor.Clone();
            }
            else
            {
                NewClone.QuantificationFactor = new QuantFactor(Ratio);
            }
            NewClone.Description = Description;
            NewClone.DownHoleModel = DownHoleModel;
            // Ratio is cloned only when it is present, so a null Ratio stays null in the copy.
            if (Ratio != null)
            {
                NewClone.Ratio = Ratio.Clone();
            }
            NewClone.ExcessUncertainty = ExcessUncertainty;
            NewClone.CleanUpBeforeQuantification = CleanUpBeforeQuantification;
            return NewClone;
        }

        /// <summary>
        /// Create a flipped version of this RadiogenicRatio.  Ratio and ratio used for calibration are
        /// both flipped.
        /// </summary>
        /// <returns>Flipped copy of this RadiogenicRatio</returns>
        public RadiogenicRatio Flip()
        {
            // Flip works on a full clone, so the original instance is never changed.
            RadiogenicRatio NewClone = Clone();
            if (NewClone.Ratio != null)
            {
                // Ratio.Flip returns a new ratio that must be assigned. The factor's Flip is
                // called without using a return value, so it acts on the clone's own factor.
                NewClone.Ratio = NewClone.Ratio.Flip();
                if (NewClone.QuantificationFactor != null)
                {
                    NewClone.QuantificationFactor.Flip();
                }
                else
                {
                    NewClone.QuantificationFactor = new QuantFactor(NewClone.Ratio);
                }
                // The suffix is added only when there was a ratio to flip. With a null Ratio, the
                // result is an unchanged copy.
                NewClone.Description += " (Flipped)";
            }
            return NewClone;
        }

        /// <summary>
        /// Is the quantification factor present and enabled?
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsQuantFactorPresent
        {
            get
            {
                // This is true only when a factor exists and reports itself enabled.
                if (QuantificationFactor == null)
                {
                    return false;
                }
                return QuantificationFactor.IsEnabled();
            }
        }

        /// <summary>
        /// The key is built from this whole instance.
        /// </summary>
        public MassRatioResultKey GetRatioResultKey()
        {
            return new MassRatioResultKey(this);
        }

        /// <summary>
        /// Sorting is by Ratio first, then MeasuredRatio, then Name. For example, two entries with
        /// equal Ratio and equal measured ratio are ordered by Name alone. Ratio on both instances
        /// and other itself must be non-null.
        /// </summary>
        public int CompareTo(RadiogenicRatio other)
        {
            if (Ratio.Equals(other.Ratio) && this.MeasuredRatio.Equals(other.MeasuredRatio))
            {
                return Name.CompareTo(other.Name);
            }
            if (Ratio.Equals(other.Ratio))
            {
                return this.MeasuredRatio.CompareTo(other.MeasuredRatio);
            }
            return Ratio.CompareTo(other.Ratio);
        }

        /// <summary>
        /// Every serialized field takes part in the comparison. Name is dereferenced directly, so
        /// this instance's Name must not be null.
        /// </summary>
        public bool Equals(RadiogenicRatio other)
        {
            if (other == null)
            {
                return false;
            }
            if (Available != other.Available)
            {
                return false;
            }
            if (Enabled != other.Enabled)
            {
                return false;
            }
            if (!Name.Equals(other.Name))
            {
                return false;
            }
            // Each reference field follows the same pattern: both null counts as a match, exactly
            // one null is a mismatch, and otherwise the field's own Equals decides.
            if (!(Ratio == null && other.Ratio == null))
            {
                if (Ratio == null && other.Ratio != null)
                {
                    return false;
                }
                if (Ratio != null && other.Ratio == null)
                {
                    return false;
                }
                if (!Ratio.Equals(other.Ratio))
                {
                    return false;
                }
            }
            if (!(QuantificationFactor == null && other.QuantificationFactor == null))
            {
                if (QuantificationFactor == null && other.QuantificationFactor != null)
                {
                    return false;
                }
                if (QuantificationFactor != null && other.QuantificationFactor == null)
                {
                    return false;
                }
                if (!QuantificationFactor.Equals(other.QuantificationFactor))
                {
                    return false;
                }
            }
            if (!(SRMName == null && other.SRMName == null))
            {
                if (SRMName == null && other.SRMName != null)
                {
                    return false;
                }
                if (SRMName != null && other.SRMName == null)
                {
                    return false;
                }
                if (!SRMName.Equals(other.SRMName))
                {
                    return false;
                }
            }
            if (!(Description == null && other.Description == null))
            {
                if (Description == null && other.Description != null)
                {
                    return false;
                }
                if (Description != null && other.Description == null)
                {
                    return false;
                }
                if (!Description.Equals(other.Description))
                {
                    return false;
                }
            }
            // The value-type fields are compared directly, with no null handling needed.
            if (!DownHoleModel.Equals(other.DownHoleModel))
            {
                return false;
            }
            if (!ExcessUncertainty.Equals(other.ExcessUncertainty))
            {
                return false;
            }
            if (!CleanUpBeforeQuantification.Equals(other.CleanUpBeforeQuantification))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The hash starts at 17 and folds each field in as result*31+hash. Null or empty strings
        /// and null references are skipped, so a null Name and an empty Name contribute
        /// identically. In C#'s default unchecked context the multiplications may wrap past the int
        /// range, which only changes the hash value.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 17;
            if (!String.IsNullOrEmpty(Name))
            {
                result = result * 31 + Name.GetHashCode();
            }
            if (Ratio != null)
            {
                result = result * 31 + Ratio.GetHashCode();
            }
            if (QuantificationFactor != null)
            {
                result = result * 31 + QuantificationFactor.GetHashCode();
            }
            if (!String.IsNullOrEmpty(SRMName))
            {
                result = result * 31 + SRMName.GetHashCode();
            }
            if (!String.IsNullOrEmpty(Description))
            {
                result = result * 31 + Description.GetHashCode();
            }
            // These five value fields are always included, in this fixed order.
            result = result * 31 + Available.GetHashCode();
            result = result * 31 + Enabled.GetHashCode();
            result = result * 31 + DownHoleModel.GetHashCode();
            result = result * 31 + ExcessUncertainty.GetHashCode();
            result = result * 31 + CleanUpBeforeQuantification.GetHashCode();
            return result;
        }

        /// <summary>
        /// Updates the quantification factor; an empty one is created if none is present.
        /// </summary>
        /// <param name="TheQS">The quant setup</param>
        /// <param name="StandardReferenceMaterials">The available SRM</param>
        /// <param name="ErrorMessage">Any error message.</param>
        public bool UpdateFactors(QuantSetup TheQS, SRM.ProjectSRMs StandardReferenceMaterials, out string ErrorMessage)
        {
            // When a factor exists, the SRM is looked up by SRMName and the work is delegated to
            // the factor, including its error message. StandardReferenceMaterials must be non-null
            // on this path.
            if (QuantificationFactor != null)
            {
                return QuantificationFactor.UpdateFactors(TheQS, StandardReferenceMaterials.GetByName(SRMName), out ErrorMessage);
            }
            // When there is no factor, an empty one is created and success is reported without
            // computing anything.
            QuantificationFactor = new QuantFactor();
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Should this ratio be brought through into the output spread sheet (Excel)
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ShouldQuantify
        {
            get
            {
                // Both flags must be true for the ratio to be quantified.
                return Available & Enabled;
            }
        }

        /// <summary>
        /// Is everything defined, otherwise, why wait until further?
        /// </summary>
        /// <returns>ValidationResult</returns>
        public Misc.ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            // Checks run in a fixed order, and each fatal one returns at once with its message.
            // Result only moves upward, because each check replaces it only when its own severity
            // is higher in the ValidationResult ordering.
            List<string> VMessages = new List<string>();
            Misc.ValidationResult Result = Misc.ValidationResult.OK;

            // A ratio that will not be quantified always validates as OK, with an empty message.
            if (!ShouldQuantify)
            {
                HelpfulMessage = String.Join(Environment.NewLine, VMessages);
                return Result;
            }
            // A missing Ratio is checked first because every later message uses
            // Ratio.MassRatioString.
            if (Ratio == null)
            {
                Misc.ValidationResult ThisResult = Misc.ValidationResult.Error;
                VMessages.Add("Programming Error: No ratio defined for RadiogenicRatio.");
                if (ThisResult > Result)
                {
                    Result = ThisResult;
                }
                HelpfulMessage = String.Join(Environment.NewLine, VMessages);
                return Result;
            }
            if (String.IsNullOrEmpty(SRMName))
            {
                Misc.ValidationResult ThisResult = Misc.ValidationResult.Error;
                VMessages.Add("No SRM defined for ratio: " + Ratio.MassRatioString);
                if (ThisResult > Result)
                {
                    Result = ThisResult;
                }
                HelpfulMessage = String.Join(Environment.NewLine, VMessages);
                return Result;
            }
            // The SRM must exist in the project before the logbook ledger is consulted for it.
            if (WorkingProject.StandardReferenceMaterials.GetByName(SRMName) == null)
            {
                Misc.ValidationResult ThisResult = Misc.ValidationResult.Error;
                VMessages.Add("The calibration RM (" + SRMName + ") for ratio (" + Ratio.MassRatioString + ") is not present in the Project.");
                if (ThisResult > Result)
                {
                    Result = ThisResult;
                }
                HelpfulMessage = String.Join(Environment.NewLine, VMessages);
                return Result;
            }
            // Even when the SRM exists in the project, validation still fails unless the ledger
            // lists it as a calibration RM.
            if (!(WorkingProject.LogBookLedger.ContainsCalibrationRM(SRMName)))
            {
                Misc.ValidationResult ThisResult = Misc.ValidationResult.Error;
                VMessages.Add("The calibration RM (" + SRMName + ") for ratio (" + Ratio.MassRatioString + ") is not present in the Project LogBook ledger.");
                if (ThisResult > Result)
                {
                    Result = ThisResult;
                }
                HelpfulMessage = String.Join(Environment.NewLine, VMessages);
                return Result;
            }
            // Problems reported by the factor's own validation are added to the messages and can
            // raise the severity, but they do not stop the remaining checks.
            if (QuantificationFactor != null)
            {
                string InnerMessage = null;
                Misc.ValidationResult ThisResult = QuantificationFactor.Validate(WorkingProfile, WorkingProject, out InnerMessage);
                if (!String.IsNullOrEmpty(InnerMessage) & !String.IsNullOrWhiteSpace(InnerMessage))
                {
                    VMessages.Add(InnerMessage);
                }
                if (ThisResult > Result)
                {
                    Result = ThisResult;
                }
            }
            // The SRM is looked up again here. After the check above, it is non-null unless the
            // collection changed in between.
            SRM.SRM TSRM = WorkingProject.StandardReferenceMaterials.GetByName(SRMName);
            if (TSRM != null)
            {
                var CalibrationRatio = TSRM.GetRatio(Ratio);
                if (CalibrationRatio == null)
                {
                    // A missing 206/238 calibration ratio is an Error. Any other missing ratio,
                    // such as 207/206, only raises the result to Information and validation
                    // continues.
                    if (Ratio.Equals(Ratio206238))
                    {
                        Misc.ValidationResult ThisResult = Misc.ValidationResult.Error;
                        VMessages.Add("Missing ratio definition for essential ratio (" + Ratio.MassRatioString + ") in calibration RM: " + SRMName);
                        if (ThisResult > Result)
                        {
                            Result = ThisResult;
                        }
                    }
                    else
                    {
                        Misc.ValidationResult ThisResult = Misc.ValidationResult.Information;
                        VMessages.Add("Missing ratio definition for ratio (" + Ratio.MassRatioString + ") in calibration RM: " + SRMName);
                        if (ThisResult > Result)
                        {
                            Result = ThisResult;
                        }
                    }
                }
            }

            // Messages collected along the way are joined with newlines. An empty list gives an
            // empty string.
            HelpfulMessage = String.Join(Environment.NewLine, VMessages);
            return Result;
        }

        public override string ToString()
        {
            // The output looks like "Name [mass ratio | factor text] Status: Available & Enabled".
            // The factor part is empty when there is no factor.
            string Result = "Status: ";
            if (Available)
            {
                Result += "Available & ";
            }
            else
            {
                Result += "Unavailable & ";
            }
            if (Enabled)
            {
                Result += "Enabled";
            }
            else
            {
                Result += "Not-Enabled";
            }
            string QuantificationFactorString = "";
            if (QuantificationFactor != null)
            {
                QuantificationFactorString = QuantificationFactor.ToString();
            }
            // Ratio must be non-null here, because MassRatioString is read without a check.
            return Name + " [" + Ratio.MassRatioString + " | " + QuantificationFactorString + "] " + Result;
        }
    }
}
