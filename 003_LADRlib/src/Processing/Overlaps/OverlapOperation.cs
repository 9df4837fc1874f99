using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.Chem;
namespace LADRlib.Processing.Overlaps
{
    /// <summary>
    /// Represents a (linear) mass calculation required to calculate the corrected count rate in one mass from an overlapping interfering mass.
    /// Usually contains the isotope from whence the count rate correction comes, "Source."
    /// Usually contains the isotope to be corrected, "Target."
    /// Contains the operation to be performed, e.g. Target = Target - Source*Multiplier
    /// Can contain a mass-dependent bias for fractionation checking.
    /// </summary>
    [Serializable]
    public class OverlapOperation : IEquatable<OverlapOperation>
    {
        /// <summary>
        /// Has a allowable name different than the property to support this being serialized within legacy data.Holds the target mass isotope.
        /// </summary>
        [XmlElement(ElementName = "TM")]
        public Isotope TargetMass;

        /// <summary>
        /// The user-supplied comment.  Not used during processing.
        /// </summary>
        [XmlElement(ElementName = "C")]
        public string Comment = "";  //nice to have, not used really; should survive serialization though (free notes from user)

        /// <summary>
        /// Holds the operator to use on the target mass.
        /// </summary>
        [XmlElement(ElementName = "O")]
        public Operator Operation = Operator.Subtract;

        /// <summary>
        /// Holds the multiplier value of the operation. This is taken from production rate ratio tables, usually in the form of CPS_33S / CPS_32S.
        /// </summary>
        [XmlElement(ElementName = "M")]
        public Value Multiplier = new Value(0);  //could be non-integer

        /// <summary>
        /// Holds mass bias ratio value to apply.
        /// </summary>
        [XmlElement(ElementName = "MB")]
        public Value MassBias = new Value(1);

        /// <summary>
        /// Has a allowable name different than the property to support this being serialized within legacy data.Holds the source mass isotope- equation: TargetMass = TargetMass - SourceMass*Multipler (*MassBias)
        /// </summary>
        [XmlElement(ElementName = "M2")]
        public Isotope SourceMass;
        
        /// <summary>
        /// First step of effective multiplier calculation.
        /// Used when all masses are in CPS first.
        /// Do not use Math.Round on these or output!
        /// </summary>
        /// <returns>effective mulitplier in CPS</returns>
        public double GetEffectiveMultiplier_CPS()
        {
            // A missing multiplier or mass bias yields a factor of 0, so the correction subtracts
            // nothing instead of throwing.
            if (this.Multiplier == null) { return 0.0; }
            if (this.MassBias == null) { return 0.0; }
            // Example: Multiplier 0.045 and MassBias 1.02 give 0.0459, the share of the source
            // count rate removed from the target.
            return this.Multiplier.Number * this.MassBias.Number;
        }

        /// <summary>
        /// Second step of effective multiplier calculation.
        /// Used when intermediate processed checkpoint results are in counts.
        /// Do not use Math.Round on these or output!
        /// </summary>
        /// <param name="TargetMassDwellTime">target mass dwell time in [s]</param>
        /// <param name="SourceMassDwellTime">source mass dwell time in [s]</param>
        /// <returns>effective multiplier in counts</returns>
        public double GetEffectiveMultiplier_Counts(double TargetMassDwellTime, double SourceMassDwellTime)
        {
            // Same null rule as the CPS form: no multiplier or no mass bias gives 0.
            if (this.Multiplier == null) { return 0.0; }
            if (this.MassBias == null) { return 0.0; }
            // Scales the CPS factor by the dwell-time ratio. Example: 0.0459 with target dwell 0.1
            // s and source dwell 0.01 s gives 0.0459 × 10 = 0.459. A source dwell of 0 gives
            // Infinity or NaN under double arithmetic, not an exception.
            return this.Multiplier.Number * this.MassBias.Number * (TargetMassDwellTime / SourceMassDwellTime);
        }

        /// <summary>
        /// Returns the uncertainty of the effective multiplier (Multiplier times MassBias)
        /// Per line, independent of processing results.
        /// </summary>
        [XmlIgnore]
        public Error GetEffectiveMultiplierUncertainty
        {
            get
            {
                Error MultiplierError = null;
                Error MassBiasError = null;

                //Error will always be considered percent, not counts
                if (this.Multiplier != null)
                    MultiplierError = this.Multiplier.GetRelativePercentError();
                else
                    MultiplierError = new Error(0.0, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "");  //0% if no multiplier
                // Labels this component inside the combined error, whichever branch produced it.
                MultiplierError.Description = "Uncertainty in production rate multiplier";

                if (this.MassBias != null)
                    MassBiasError = this.MassBias.GetRelativePercentError();
                else
                    MassBiasError = new Error(0.0, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "");  //0% if no mass bias
                MassBiasError.Description = "Uncertainty in mass bias";

                // SourceMass and TargetMass are dereferenced for the label, so both must be set
                // before reading this property, or it throws NullReferenceException.
                Error EffectiveMultiplierError = ErrorMath.Combine(MultiplierError, MassBiasError, "Uncertainty in Interference Correction Factor: " + this.SourceMass.ToString() + "-->" + this.TargetMass.ToString());
                return EffectiveMultiplierError;
            }
        }

        /// <summary>
        /// Gets a new clone of this instance
        /// </summary>
        /// <returns></returns>
        public OverlapOperation Clone()
        {
            // The copy starts with the constructor defaults (Multiplier 0, MassBias 1, Subtract).
            // A null member in this instance leaves that default in place rather than copying the
            // null.
            OverlapOperation newOverlapOperation = new OverlapOperation();
            newOverlapOperation.Comment = this.Comment;
            if (this.TargetMass != null) { newOverlapOperation.TargetMass = this.TargetMass.Clone(); }
            newOverlapOperation.Operation = this.Operation;
            if (this.MassBias != null) { newOverlapOperation.MassBias = this.MassBias.Clone(); }
            if (this.Multiplier != null) { newOverlapOperation.Multiplier = this.Multiplier.Clone(); }
            if (this.SourceMass != null) { newOverlapOperation.SourceMass = this.SourceMass.Clone(); }
            // ProcessingResults is not copied, so the clone starts with an empty result list.
            return newOverlapOperation;
        }

        /// <summary>
        /// Runtime status only. It is not serialized and takes no part in equality or the hash, so
        /// operations with different results still compare equal.
        /// </summary>
        [XmlIgnore]
        public List<OperationResult> ProcessingResults = new List<OperationResult>();  //OK to not serialize, runtime info; can be holder for reporting of status of a processing operation

        /// <summary>
        /// Constructor
        /// Notes: Subtraction ISO operation is set by default.
        /// </summary>
        public OverlapOperation()
        {

        }

        /// <summary>
        /// Constructor with initial values
        /// </summary>
        /// <param name="Target">Target mass(will be corrected; aka the "signal" mass)</param>
        /// <param name="Src">Source of overlap (source mass, the "interferer")</param>
        /// <param name="Factor">Operated by multplication against the source </param>
        public OverlapOperation(Isotope Target, Isotope Src, double Factor)
        {
            // Target and Src must be non-null, since Clone is called on both. MassBias keeps its
            // default of 1.
            this.TargetMass = Target.Clone();
            this.Operation = Operator.Subtract;
            this.Multiplier = new Value(Factor);
            this.SourceMass = Src.Clone();
        }

        /// <summary>
        /// Stringifies results for sorting/identification purposes
        /// </summary>
        [XmlIgnore]
        public string Results
        {
            get
            {
                // Sorting makes the string independent of the order results were added. An empty
                // list gives an empty string.
                List<string> resultStrings = new List<string>();
                foreach (OperationResult result in this.ProcessingResults)
                {
                    resultStrings.Add(result.ToString());
                }
                resultStrings.Sort();
                return String.Join("|", resultStrings.ToArray());
            }
        }


        /// <summary>
        /// Adds result to the ProcessingResults. Maintains distinct/exclusive results between
        ///   OK vs other flags- if OK it should be teh only one EXCEPT if ProcessingResults is empty
        ///   (that is it can be blank, vs also OK)
        /// </summary>
        /// <param name="NewResult">The enumerated result to add</param>
        public void AddResult(OperationResult NewResult)
        {
            // OK is recorded only when the list is empty, and it never clears existing flags.
            // Other results are added once each. One added after OK sits alongside it, because OK
            // is not removed.
            if (NewResult == OperationResult.OK)
            {
                if (this.ProcessingResults.Count <= 0)
                {
                    this.ProcessingResults.Add(NewResult);
                }

                return;  //just don't add the result  (do not "clear" result either, as this is to be non-destructive to ProcessResults)
            }

            //at this point, result is warning or something else- just add it if not present
            if (!this.ProcessingResults.Contains(NewResult))
                this.ProcessingResults.Add(NewResult);
        }

        /// <summary>
        /// Formats the equation (TargetMass = TargetMass (Operator) Multiplier * MassBias* SourceMass) so it looks pretty 
        /// </summary>
        /// <param name="MultiplierPrecision"></param>
        /// <param name="ShowUncertainty"></param>
        /// <returns></returns>
        public string Equation(int MultiplierPrecision, bool ShowUncertainty)
        {
            // TargetMass, SourceMass, Multiplier and MassBias must all be non-null here. The
            // output has the form "T = T − (m × b × S)".
            StringBuilder sb = new StringBuilder();

            sb.Append(this.TargetMass.ToString() + " = ");
            sb.Append(this.TargetMass.ToString() + " ");

            // An Operator value not listed here appends no symbol, so the target is followed
            // directly by the parenthesis.
            switch (this.Operation)
            {
                case Operator.Add:
                    sb.Append("+ ");
                    break;
                case Operator.Subtract:
                    sb.Append("\u2212 ");  //use mathematical minus sign
                    break;
                case Operator.Multiply:
                    sb.Append("\u00D7 ");  //use times symbol
                    break;
                case Operator.Divide:
                    sb.Append("\u00F7 ");  //use divide symbol
                    break;
            }

            sb.Append("(");
            // MultiplierPrecision is applied to the mass bias as well as the multiplier.
            sb.Append(this.Multiplier.ToString(MultiplierPrecision, ShowUncertainty) + " \u00D7 ");  //use times symbol
            sb.Append(this.MassBias.ToString(MultiplierPrecision, ShowUncertainty) + " \u00D7 ");  //use times symbol
            sb.Append(this.SourceMass.ToString());
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Default string representation.
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // Uses four digits with uncertainty. Callers needing other formatting call Equation
            // directly.
            return Equation(4, true);
        }

        /// <summary>
        /// Equivalence using the == operator
        /// </summary>
        /// <param name="a">first isotope to compare</param>
        /// <param name="b">seceond isotope to compare</param>
        /// <returns>true if each side of the == is equal</returns>
        public static bool operator ==(OverlapOperation a, OverlapOperation b)
        {
            // Covers the same instance and the case where both are null.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            // The object casts force reference comparison. Comparing without them would call this
            // operator again and recurse without end.
            if ((((object)a == null) && ((object)b == null)))
            {
                return true;
            }
            if (((object)a != null) && ((object)b == null))
            {
                return false;
            }
            if (((object)a == null) && ((object)b != null))
            {
                return false;
            }
            return a.StandardEquals(b);
        }

        /// <summary>
        /// Non-equivalence using the != operator
        /// </summary>
        /// <param name="a">first isotope to compare</param>
        /// <param name="b">second isotope to compare</param>
        /// <returns>true if each side of the == is NOT equal</returns>
        public static bool operator !=(OverlapOperation a, OverlapOperation b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Tests for equality
        /// </summary>
        /// <param name="obj">isotope to campare</param>
        /// <returns>True if supplied object is equal</returns>
        public override bool Equals(object obj)
        {
            // obj is typed object, so this is a plain reference null check.
            if (obj == null) { return false; }
            OverlapOperation anOO = obj as OverlapOperation;
            if (anOO == null) { return false; }
            return this.StandardEquals(anOO);
        }

        /// <summary>
        /// Tests for equality against an overlap
        /// </summary>
        /// <param name="anOO">isotope to compare</param>
        /// <returns>True if supplied isotope is equal</returns>
        public bool Equals(OverlapOperation anOO)
        {
            // Goes through the overloaded ==, which returns false for a non-null left side and a
            // null right side without reaching StandardEquals.
            if (anOO == null)
            {
                return false;
            }
            return this.StandardEquals(anOO);
        }

        /// <summary>
        /// Gets a hash for usage in dictionaries and other collections.
        /// </summary>
        /// <returns>has by which two instances are equalable</returns>
        public override int GetHashCode()  //http://stackoverflow.com/questions/371328/why-is-it-important-to-override-gethashcode-when-equals-method-is-overridden
        {
            // Hashes the same fields StandardEquals compares, Comment included. Integer overflow
            // wraps in the default unchecked context. The fields are public and mutable, so
            // changing one while the instance is a dictionary key or set member makes it
            // unfindable.
            int hash = 17;
            if (this.Comment != null) { hash = (hash * 31) + this.Comment.GetHashCode(); }
            if (this.TargetMass != null) { hash = (hash * 31) + this.TargetMass.GetHashCode(); }
            hash = (hash * 31) + this.Operation.GetHashCode();
            if (this.Multiplier != null) { hash = (hash * 31) + this.Multiplier.GetHashCode(); }
            if (this.SourceMass != null) { hash = (hash * 31) + this.SourceMass.GetHashCode(); }
            if (this.MassBias != null) { hash = (hash * 31) + this.MassBias.GetHashCode(); }

            return hash;
        }

        /// <summary>
        /// Provides classic equality comparer.
        /// </summary>
        /// <param name="otherOO">Isotope to compare</param>
        /// <returns>true if "this" is equal to supplied isotope</returns>
        private bool StandardEquals(OverlapOperation otherOO) //put all equality logic here per .Net
        {
            // Each nullable member below counts as equal when null on both sides and unequal when
            // null on only one.
            if (otherOO == null) { return false; }
            if ((this.TargetMass == null) && (otherOO.TargetMass == null)) { /* true */ }
            else
            {
                if (this.TargetMass == null && otherOO.TargetMass != null) { return false; }
                if (this.TargetMass != null && otherOO.TargetMass == null) { return false; }
                if (!this.TargetMass.Equals(otherOO.TargetMass)) { return false; }
            }
            if ((this.SourceMass == null) && (otherOO.SourceMass == null)) { /* true */ }
            else
            {
                if (this.SourceMass == null && otherOO.SourceMass != null) { return false; }
                if (this.SourceMass != null && otherOO.SourceMass == null) { return false; }
                if (!this.SourceMass.Equals(otherOO.SourceMass)) { return false; }
            }
            // Comment takes part in equality, so two otherwise identical corrections with
            // different notes are unequal. The string comparison is ordinal and case-sensitive.
            if (this.Comment != otherOO.Comment) { return false; }  //strings with case sensitivity
            if (this.Operation != otherOO.Operation) { return false; }  //enum
            if ((this.Multiplier == null) && (otherOO.Multiplier == null)) { /* true */ }
            else
            {
                if (this.Multiplier == null && otherOO.Multiplier != null) { return false; }
                if (this.Multiplier != null && otherOO.Multiplier == null) { return false; }
                if (!this.Multiplier.Equals(otherOO.Multiplier)) { return false; }
            }
            if ((this.MassBias == null) && (otherOO.MassBias == null)) { /* true */ }
            else
            {
                if (this.MassBias == null && otherOO.MassBias != null) { return false; }
                if (this.MassBias != null && otherOO.MassBias == null) { return false; }
                if (!this.MassBias.Equals(otherOO.MassBias)) { return false; }
            }

            return true; //pass all equality checks
        }

        /// <summary>
        /// Gets validation status for this overlap operation.  If empty string is returned, the operation is OK.
        /// </summary>
        /// <param name="WorkingProject">The LADR project (needed for access to mass information).</param>
        /// <returns>string; empty string if validation is successful.</returns>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, QuantOverlaps QuantOverlapsInProject, out string HelpfulMessage)
        {
            // Checks run in order, and the first error returns at once with its single message.
            // Later checks dereference members, so the null and value checks must stay ahead of
            // them. Only the final warning lets the method run to the end.
            List<string> problems = new List<string>();
            ValidationResult ValidationStatus = ValidationResult.OK;

            //1. Check for null masses first
            if ((this.SourceMass  == null) | (this.TargetMass == null))
            {
                // Severity only ever rises. This relies on ValidationResult ordering OK below
                // Warning below Error.
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Programming Error: Missing mass in overlap operation.");
                // HelpfulMessage is assigned on every return path, as an out parameter requires.
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //2. Masses must be different
            if (this.SourceMass == this.TargetMass)
            {
                // Reached only with both masses non-null.
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Masses must be different.");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //3. Check that target mass is valid in current project
            if (!WorkingProject.ProjectData.IsMassDefined(this.TargetMass))
            {
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Target mass " + this.TargetMass.ToString() + " not in project.");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //4. Check that source mass is valid in current project
            if (!WorkingProject.ProjectData.IsMassDefined(this.SourceMass))
            {
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Source mass " + this.SourceMass.ToString() + " not in project.");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //5. Multiplier must be valid and non-zero
            if ((this.Multiplier == null) || //no value
                !this.Multiplier.IsValid() || //invalid value
                (this.Multiplier.Number == 0)) //zero value is effectively nothing- don't register overlap
            {
                // A zero multiplier gives an effective factor of 0, so the overlap would change
                // nothing. This check must precede the warning test, which reads
                // Multiplier.Number.
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Invalid multiplier value.");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //5_5. Mass Bias must be valid
            if ((this.MassBias == null) || //no value
                !this.MassBias.IsValid() || //invalid value
                (this.MassBias.Number == 0))  //zero value is effectively nothing- don't register overlap
            {
                // A zero mass bias also zeroes the effective factor. This check must likewise
                // precede the warning test.
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Invalid mass bias value.");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //6. Source mass cannot already have overlaps (recursive overlaps not supported); think of the source mass as the thing that is changing in an overlap... 
            if (QuantOverlapsInProject.GetForMass(this.SourceMass).Count > 0)
            {
                // Any entry returned for the source mass rejects this operation, keeping
                // corrections one level deep.
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Unsupported recursive overlap on " + this.SourceMass.ToString() + ".");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }

            //7. Operation should be subtraction (blanks are subtracted)
            if (this.Operation != Operator.Subtract)
            {
                // Add, Multiply and Divide are rejected, even though Equation can format them.
                if (ValidationResult.Error > ValidationStatus) { ValidationStatus = ValidationResult.Error; }
                problems.Add("Unsupported operation. Only subtraction is supported.");
                HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
                return ValidationStatus;
            }
            //8. If both Mult and Bias are 1, might be a problem (not fatal)
            if ((this.Multiplier.Number == 1.0) & (this.MassBias.Number == 1.0))
            {
                // This is a warning only; the method carries on to the end. With both values
                // exactly 1.0, the full source rate is subtracted. For example, a target of 1000
                // cps minus a source of 1000 cps leaves 0.
                if (ValidationResult.Warning > ValidationStatus) { ValidationStatus = ValidationResult.Warning; }
                problems.Add("Both multiplier and mass bias are equal to 1.");
            }

            // An OK result gives an empty message; a warning gives its single line.
            HelpfulMessage = String.Join(System.Environment.NewLine, problems).Trim();
            return ValidationStatus;
        }

        #region IEqualityComparer classes
        /// <summary>
        /// Provides a way to compare OverlapOperations
        /// </summary>
        public class EqualityComparer : IEqualityComparer<OverlapOperation>
        {
            /// <summary>
            /// Compares x and y for equality.
            /// Just uses the default OverlapOperation.Equals override method, basically.
            /// </summary>
            /// <param name="x">first overlap to test</param>
            /// <param name="y">second overlap to test</param>
            /// <returns>true if x equals y</returns>
            public bool Equals(OverlapOperation x, OverlapOperation y)
            {
                // Handles the same instance and the case where both are null.
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if ((x == null) && (y == null))
                {
                    return true;
                }
                if (x == null)
                {
                    return false;
                }
                if (y == null)
                {
                    return false;
                }
                return x.Equals(y);
            }

            /// <summary>
            /// Returns an arbitrary combination of hash codes to comparer uniqueness.
            /// Ideally, hash codes are always changing and unique for every unique object.
            /// </summary>
            /// <param name="x">Overlap to get hash for</param>
            /// <returns>Hash code from supplied overlap</returns>
            public int GetHashCode(OverlapOperation x)
            {
                // x must be non-null; a null argument throws here.
                return x.GetHashCode();
            }

        }
        #endregion
    }
}
