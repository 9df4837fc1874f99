using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Represents a number with value and an error. 
    /// </summary>
    /// <remarks>Decimal places literally refers the number of digits after the decimal point when writing a number.</remarks>
    [Serializable()]
    public class Value : IComparable<Value>, IEquatable<Value>
    {
        /// <summary>
        /// The errors associated with this value.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "E")]
        public Error Error;

        /// <summary>
        /// XmlSerializer calls ShouldSerialize&lt;Member&gt;, so a NaN Number and a null Error are
        /// left out of the XML.
        /// </summary>
        public bool ShouldSerializeNumber()
        {
            return !double.IsNaN(this.Number);
        }
        public bool ShouldSerializeError()
        {
            return (this.Error != null);
        }

        /// <summary>
        /// The value of the number.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "N")]
        public double Number = double.NaN;

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public Value()
        { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="ValueToCopy">The value being copied.</param>
        public Value(Value ValueToCopy)
        {
            this.Number = ValueToCopy.Number;
            this.Error = new Error(ValueToCopy.Error);
        }
        /// <summary>
        /// Create a number without any "error".
        /// </summary>
        /// <param name="NewNumber">The value of the number.</param>
        public Value(double NewNumber)
        {
            this.Number = NewNumber;
        }
        /// <summary>
        /// Create a number with associated error value.
        /// </summary>
        /// <param name="NewNumber">The value of the number.</param>
        /// <param name="_Error">The associated error value.</param>
        public Value(double NewNumber, Error _Error)
        {
            this.Number = NewNumber;
            this.Error = new Error(_Error);
        }
        /// <summary>
        /// Create a symetric error value with the provided number.
        /// </summary>
        /// <param name="NewNumber">The value of the number.</param>
        /// <param name="_Error">The error magnitude to be set as both positive and negative error.</param>
        public Value(double NewNumber, double _Error)
        {
            this.Number = NewNumber;
            // A NaN or infinite error leaves Error null, so the value is treated as having no
            // error at all.
            if (!double.IsNaN(_Error) & !double.IsInfinity(_Error))
            {
                this.Error = new Error(_Error);
            }
        }
        /// <summary>
        /// Create an number that has separate positive and negative errors.
        /// </summary>
        /// <param name="NewNumber">The value of the number.</param>
        /// <param name="PositiveError">The Non-Negative value that should be add to the number to create the new number with positive error.</param>
        /// <param name="NegativeError">The Non-Negative value that should be subtracted from the number to create the new number with the negative error.</param>
        public Value(double NewNumber, double PositiveError, double NegativeError)
        {
            this.Number = NewNumber;
            // If either side is NaN or infinite, both errors are dropped.
            if (!double.IsNaN(PositiveError) & !double.IsInfinity(PositiveError) & !double.IsNaN(NegativeError) & !double.IsInfinity(NegativeError))
            {
                this.Error = new Error(PositiveError, NegativeError);
            }
        }

        public Value(string ValueString)
        {
            this.Set(ValueString);
        }
        #endregion

        
        #region Copy and Math
        /// <summary>
        /// Create a deep copy of this object.
        /// </summary>
        /// <returns></returns>
        public Value Clone()
        {
            Value valueClone = new Value();
            valueClone.Number = this.Number;
            // A null Error stays null in the clone.
            if (this.Error != null)
            {
                valueClone.Error = this.Error.Clone();
            }
            return valueClone;
        }

        /// <summary>
        /// Scales this value by the factor.
        /// </summary>
        /// <param name="Factor"></param>
        /// <returns></returns>
        public Value Scale(double Factor)
        {
            // The factor is given no error.
            return Scale(new Value(Factor));
        }
        /// <summary>
        /// Scales this value by the factor.
        /// </summary>
        /// <param name="Factor"></param>
        /// <returns></returns>
        public Value Scale(Value Factor)
        {
            // The work is done on a clone so that this instance is not changed.
            Value tempValue = this.Clone();
            tempValue.ScaleInPlace(Factor);
            return tempValue;
        }
        /// <summary>
        /// Scales this value by the factor.
        /// </summary>
        /// <param name="Factor"></param>
        public void ScaleInPlace(double Factor)
        {
            ScaleInPlace(new Value(Factor));
        }
        /// <summary>
        /// Scales this value by the factor.
        /// </summary>
        /// <param name="Factor"></param>
        public void ScaleInPlace(Value Factor)
        {
            // The product is computed before either field is overwritten, because this instance is
            // one of the operands.
            Value newValue = ValueMath.Multiply(this, Factor);
            this.Number = newValue.Number;
            this.Error = newValue.Error;
        }
        #endregion

        
        /// <summary>
        /// Convert the Magnitude(Value) of this Number to a new number after rounding to the requested number of decimal places.
        /// </summary>
        /// <param name="DecimalPlaces"></param>
        public double NumberToDecimalPlaces(int DecimalPlaces)
        {
            // A negative count is used as positive: -2 acts as 2. With Math.Round and
            // AwayFromZero, 2.5 at 0 places gives 3 and -2.5 gives -3.
            DecimalPlaces = Math.Abs(DecimalPlaces);
            return Math.Round(this.Number, DecimalPlaces, MidpointRounding.AwayFromZero);
        }

        #region Set - String Parsing
        public void Set(double inNumber, double inError)
        {
            this.Number = inNumber;
            this.Error = new Error(inError);
        }
        public void Set(double inNumber, double inPositiveError, double inNegativeError)
        {
            this.Number = inNumber;
            this.Error = new Error(inPositiveError, inNegativeError);
        }

        public bool Parse(string inString)
        {
            // Parsing happens into a throwaway instance, so this one is never changed. The result
            // is false when Set throws, for example on a null string, or when the text gives no
            // valid value.
            Value result = new Value();
            try
            {
                result.Set(inString);
            }
            catch
            {
                return false;
            }
            return result.IsValid();
        }
        public void Set(string inString)
        {
            // Lower-casing lets "E+" and "E-" match the exponent test below.
            inString = inString.ToLowerInvariant();
            inString = inString.Replace("NaN", "0"); //Catch the NaN before it hits the other conversions.
            // The slash forms are folded into "+-" and "-+" so the separator checks only need
            // those spellings.
            inString = inString.Replace("+/-", "+-");
            inString = inString.Replace("-/+", "-+");
            string Numerator, ErrorPositive, ErrorNegative;

            //At this point, the best way I can see to do this is to look for the "±" sometimes written as "+-" then split it into 3 strings and pass it off to the other Set.
            string errorstring = "";
            // The separators are tested in a fixed order: ± first, then "+-", then "-+".
            if (inString.Contains(Constants.Strings.PlusMinus))
            {
                errorstring = Constants.Strings.PlusMinus;
            }
            else if (inString.Contains("+-"))
            {
                errorstring = "+-";
            }
            else if (inString.Contains("-+"))
            {
                errorstring = "-+";
            }

            if (errorstring != "")//this means it contains a + -
            {
                string[] parsedcomponets = inString.Split(new string[] { errorstring }, StringSplitOptions.None); //This will always return a 2 index array with no "+-" But I check anyway.
                // More than one separator, as in "5±1±2", produces three parts. That case sets a
                // NaN number and error.
                if (parsedcomponets.GetUpperBound(0) != 1)
                {
                    Set(double.NaN, double.NaN);
                    return;
                }
                Numerator = parsedcomponets[0];
                ErrorPositive = parsedcomponets[1];
                // The same text is used for both sides, so "5±0.2" gives +0.2 and -0.2, and
                // "5±10%" gives ±0.5.
                ErrorNegative = parsedcomponets[1];
                Set(Numerator, ErrorPositive, ErrorNegative);
            }
            else if (inString.Contains("e+") | inString.Contains("e-"))//this means that it is exponential
            {
                //I need to assume that this is a number
                Numerator = inString;
                // The exponent test runs before the +/- split so that "1.5e-3" is not cut at its
                // sign. The whole string becomes the number, with zero error.
                ErrorPositive = "0";
                ErrorNegative = "0";
                Set(Numerator, ErrorPositive, ErrorNegative);
            }
            else if (inString.Contains("+") & inString.Contains("-") & !inString.StartsWith("+") & !inString.StartsWith("-"))
            {
                //This means it contains both, and the string does NOT start with either so Numerator must be able to be found.
                string[] tempParts = inString.Split(new string[] { "+" }, StringSplitOptions.None);
                // For "5-0.1+0.2", splitting on "+" gives "5-0.1" and "0.2", which yields number
                // 5, negative error 0.1 and positive error 0.2. Only the first two pieces of each
                // split are used.
                if (tempParts[0].Contains("-"))//if the 1st part has the - in it then tempErrorString is positive and we got tempNumAndErrorNegString[0] to be split.
                {
                    ErrorPositive = tempParts[1];
                    string[] deStaticTwo = tempParts[0].Split(new string[] { "-" }, StringSplitOptions.None);
                    Numerator = deStaticTwo[0];
                    ErrorNegative = deStaticTwo[1];
                }
                else//In this case, the 2nd part must have the - since we know the string contains - and its not at the start.
                {
                    // For "5+0.2-0.1", the number is "5", the positive error is 0.2 and the
                    // negative error is 0.1. A leading sign, as in "-5+0.2-0.1", skips this branch
                    // and falls through to the bare-number case.
                    Numerator = tempParts[0];
                    string[] tempParts2 = tempParts[1].Split(new string[] { "-" }, StringSplitOptions.None);
                    ErrorPositive = tempParts2[0];
                    ErrorNegative = tempParts2[1];
                }
                Set(Numerator, ErrorPositive, ErrorNegative);
            }
            else
            {
                //for now, I'll just assume its an the number
                Numerator = inString;
                // Anything else is read as a bare number with zero error. If that number does not
                // parse, the three-argument Set leaves the instance unchanged.
                ErrorPositive = "0";
                ErrorNegative = "0";
                Set(Numerator, ErrorPositive, ErrorNegative);
            }
        }

        public void Set(string inNumber, string inError)
        {
            // Empty or whitespace number text is read as 0.
            if (string.IsNullOrEmpty(inNumber) | string.IsNullOrWhiteSpace(inNumber)) { inNumber = "0"; }
            double tempNumerator;
            if (!Misc.Parsing.TryParseDouble(inNumber, out tempNumerator))
            {
                tempNumerator = double.NaN;
            }
            // Number is written before the error is examined, so it changes even if the error text
            // turns out to be bad.
            this.Number = tempNumerator; //Sets the numerator to the NaN value if we failed to parse.

            //If its a relative error instead then we need to convert to absolute error.
            if (inError.EndsWith("%"))
            {
                double percentErrorMagnitude = 0;
                double temp;
                if (Misc.Parsing.TryParseDouble(inError.TrimEnd('%'), out temp))
                {
                    // A percent error is taken relative to the parsed number: "10%" on 5 gives
                    // 0.5. "G17" keeps the converted value exact when it is parsed again.
                    percentErrorMagnitude = (temp / 100d) * tempNumerator;
                    inError = percentErrorMagnitude.ToString("G17"); //Let the double error handling handle the rest.
                }
            }

            this.Error = new Error(inError);
        }

        public void Set(string inNumber, string inPositiveError, string inNegativeError)
        {
            // This overload is all-or-nothing: if any part fails, Number and Error keep their
            // previous values.
            bool NumberInvalid = false;
            bool ErrorInvalid = false;
            bool PositiveAbsoluteConversionFailed = false, NegativeAbsoluteConversionFailed = false;

            double tempNumerator;
            if (!Misc.Parsing.TryParseDouble(inNumber, out tempNumerator))
            {
                NumberInvalid = true;
            }

            //If its a relative error instead then we need to convert to absolute error.
            if (inPositiveError.EndsWith("%"))
            {
                double percentErrorMagnitude = 0;
                double temp;
                if (Misc.Parsing.TryParseDouble(inPositiveError.TrimEnd('%'), out temp))
                {
                    percentErrorMagnitude = (temp / 100d) * tempNumerator;
                    inPositiveError = percentErrorMagnitude.ToString("G17"); //Let the double error handling handle the rest.
                }
                else
                {
                    PositiveAbsoluteConversionFailed = true;
                }
            }
            if (inNegativeError.EndsWith("%"))
            {
                double percentErrorMagnitude = 0;
                double temp;
                if (Misc.Parsing.TryParseDouble(inNegativeError.TrimEnd('%'), out temp))
                {
                    percentErrorMagnitude = (temp / 100d) * tempNumerator;
                    inNegativeError = percentErrorMagnitude.ToString("G17"); //Let the double error handling handle the rest.
                }
                else
                {
                    NegativeAbsoluteConversionFailed = true;
                }
            }

            // The error is built even when the number failed to parse. Its validity is decided by
            // Error.IsValid.
            Error tempError = new Error(inPositiveError, inNegativeError);
            if (!tempError.IsValid())
            {
                ErrorInvalid = true;
            }

            //If anything failed, then it is NOT READY TO BE USED
            if (NumberInvalid | ErrorInvalid | PositiveAbsoluteConversionFailed | NegativeAbsoluteConversionFailed)
            {
                return;
            }

            this.Number = tempNumerator;
            this.Error = tempError;
        }
        #endregion

        public bool IsValid()
        {
            if (this.Error == null)
            {
                // With no error present, only the number has to be finite.
                if (!double.IsNaN(this.Number) & !double.IsInfinity(this.Number))
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (!double.IsNaN(this.Number) & !double.IsInfinity(this.Number) & this.Error.IsValid())
                {
                    return true;
                }
                return false;
            }
        }
        public override string ToString()
        {
            if (double.IsNaN(this.Number)) { return "NaN"; }

            if (this.Error == null)
            {
                // This uses the current culture, unlike ToString(int, bool), which uses the
                // invariant culture.
                return this.Number.ToString();
            }
            else
            {
                return this.Number.ToString() + this.Error.ToAbsoluteString(this.Number);
            }
        }

        /// <summary>
        /// Returns a string value rounded to the requested number of digits after the decimal place.
        /// </summary>
        /// <param name="DecimalPlaces">These are the digits after the decimal point, there is no limit.</param>
        /// <returns>Returns a formatted string where the magnitude of the error is affected by the value's decimal places.</returns>
        public string ToString(int DecimalPlaces)
        {
            return this.ToString(DecimalPlaces, true);
        }
        /// <summary>
        /// Returns a string value rounded to the requested number of digits after the decimal place.
        /// </summary>
        /// <param name="DecimalPlaces">These are the digits after the decimal point, there is no limit.</param>
        /// <param name="IncludeError">Determines if the value should include its error when generating the string.</param>
        /// <returns>Returns a formatted string where the magnitude of the error is affected by the value's decimal places.</returns>
        public string ToString(int DecimalPlaces, bool IncludeError)
        {
            if (double.IsNaN(this.Number)) { return "NaN"; }
            if (double.IsInfinity(this.Number)) { return "Infinity"; }

            // A negative count is clamped to 0 here, whereas NumberToDecimalPlaces would make it
            // positive.
            if (DecimalPlaces < 0) { DecimalPlaces = 0; }
            if (this.Error == null | !IncludeError)
            {
                //This formatstring must use invariant culture to remain stable or pasing would have to include a culture awareness as well.
                return NumberToDecimalPlaces(DecimalPlaces).ToString(DisplayFormatString(DecimalPlaces), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                //This formatstring must use invariant culture to remain stable or pasing would have to include a culture awareness as well.
                return NumberToDecimalPlaces(DecimalPlaces).ToString(DisplayFormatString(DecimalPlaces), System.Globalization.CultureInfo.InvariantCulture) + this.Error.ToAbsoluteString(this.Number, DecimalPlaces, false);
            }
        }

        /// <summary>
        /// Returns the fixed-point format string for the requested number of decimal places.
        /// </summary>
        /// <param name="DecimalPlaces">The digits after the decimal point.</param>
        /// <returns></returns>
        public static string DisplayFormatString(int DecimalPlaces)
        {
            // For example, 2 places gives "F2". The number is already rounded away from zero
            // before this format is applied.
            return "F" + DecimalPlaces.ToString();
        }

        public string ToStringSigFigs(int SigFigs, bool IncludeError)
        {
            // NaN and infinity return the double's own text in the current culture.
            if (double.IsNaN(this.Number)) { return this.Number.ToString(); }
            if (double.IsInfinity(this.Number)) { return this.Number.ToString(); }

            if (this.Error == null | !IncludeError)
            {
                return LADRlib.Util.SignificantDigits.LADRFormat(this.Number, SigFigs);
            }
            else
            {
                return LADRlib.Util.SignificantDigits.LADRFormat(this.Number, SigFigs) + this.Error.ToAbsoluteString(this.Number, SigFigs, false);
            }
        }

        public void SetRelativePercentError(double RelativePercentError)
        {  //returns a positive value symetric around the number.
            // The error is symmetric about the number: 5 percent of 20 gives ±1.
            double Error = (RelativePercentError / 100d) * this.Number;
            this.Error = new Error(Error);
        }

        public Error GetRelativePercentError()
        {
            // With no error, the result is a zero relative-percent error with CustomCalc and an
            // empty description.
            if (this.Error == null) { return new Error(0, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, ""); }
            Error te = new Error(this.Error.PositiveErrorToRelativePercent(this.Number), this.Error.NegativeErrorToRelativePercent(this.Number));
            te.TypeOfError = ErrorType.RelativePercent;
            te.ErrorCalc = this.Error.ErrorCalc;
            te.Description = this.Error.Description;
            // The history is carried over through its Clone only when one exists.
            if (this.Error.ErrorHistory != null)
            {
                te.ErrorHistory = this.Error.ErrorHistory.Clone();
            }
            return te;
        }

        public Error GetRelativeError()
        {
            // With no error, the result is a zero relative error with CustomCalc and an empty
            // description.
            if (this.Error == null) { return new Error(0, ErrorType.Relative, ErrorCalculation.CustomCalc, ""); }
            Error te = new Error(this.Error.PositiveErrorToRelative(this.Number), this.Error.NegativeErrorToRelative(this.Number));
            te.TypeOfError = ErrorType.Relative;
            te.ErrorCalc = this.Error.ErrorCalc;
            te.Description = this.Error.Description;
            if (this.Error.ErrorHistory != null)
            {
                te.ErrorHistory = this.Error.ErrorHistory.Clone();
            }
            return te;
        }

        public Error GetAbsoluteError()
        {
            // With no error, the result is a zero absolute error with CustomCalc and an empty
            // description.
            if (this.Error == null) {return new Error(0, ErrorType.Absolute, ErrorCalculation.CustomCalc, ""); }
            Error te = new Error(this.Error.PositiveErrorToAbsolute(this.Number), this.Error.NegativeErrorToAbsolute(this.Number));
            te.TypeOfError = ErrorType.Absolute;
            te.ErrorCalc = this.Error.ErrorCalc;
            te.Description = this.Error.Description;
            if (this.Error.ErrorHistory != null)
            {
                te.ErrorHistory = this.Error.ErrorHistory.Clone();
            }
            return te;
        }

        public bool EqualsWithinError(Value Other, double DifferenceThreshold)
        {
            return ValueMath.EqualWithinError(this, Other, DifferenceThreshold);
        }

        public int CompareTo(Value OtherValue)
        {
            // Only Number is compared. double.CompareTo sorts NaN before every other value, and a
            // null argument throws.
            return this.Number.CompareTo(OtherValue.Number);
        }

        internal bool StandardEquals(Value Comparison)
        {
            // NaN never equals NaN under ==, so two unset numbers are matched explicitly here.
            // Errors are compared with Error's == operator.
            if ((double.IsNaN(Comparison.Number) & double.IsNaN(this.Number)) & Comparison.Error == this.Error)
            {
                return true;
            }
            else
            {
                if (Comparison.Number == this.Number && Comparison.Error == this.Error)
                {
                    return true;
                }
            }
            return false;
        }
        public static bool operator ==(Value a, Value b)
        {
            // The reference check covers two nulls. The object casts keep this operator from
            // calling itself.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }
        public static bool operator !=(Value a, Value b)
        {
            return !(a == b);
        }
        public override bool Equals(System.Object obj)
        {
            if (obj == null) { return false; }

            Value p = obj as Value;
            if ((object)p == null) { return false; }

            return this.StandardEquals(p);
        }

        public bool Equals(Value p)
        {
            if ((object)p == null) { return false; }

            return this.StandardEquals(p);
        }
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 31 + this.Number.GetHashCode();
            // A null Error adds nothing to the hash.
            if (this.Error != null)
            {
                hash = hash * 31 + this.Error.GetHashCode();
            }
            return hash;
        }
        
        public class EqualityComparer : IEqualityComparer<Value>
        {
            public bool Equals(Value x, Value y)
            {
                return x.Number == y.Number && x.Error == y.Error;
            }

            public int GetHashCode(Value x)
            {
                return x.GetHashCode();
            }
        }
    }
}
