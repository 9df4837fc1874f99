/*
 * Models a measurement error with separate positive and negative magnitudes, read as absolute,
 * relative or relative-percent values according to TypeOfError, along with XML-serializable
 * history records. Error holds the live values: it parses them from text, converts them between
 * error types against an associated measured value, and formats them for display. ErrorHistoryItem
 * is a flat snapshot of an Error's values, tagged with its own NodeID and a ParentNodeID. An Error
 * keeps its history in an ErrorHistoryStore, builds a List<Error> tree from it on first request
 * and caches that tree in a private field. Both types use value equality: ==, Equals and their
 * nested EqualityComparer classes all lead into a StandardEquals method, and each GetHashCode is
 * built from the same fields it compares.
 */
using LADRlib.Constants;
using LADRlib.Misc;
using LADRlib.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LADRlib.MathLib
{
    /// <summary>
    /// A snapshot of one error's values, placed in a history tree by NodeID and ParentNodeID.
    /// Equality compares every field, both IDs included, and ordering groups items by parent first
    /// and then by description.
    /// </summary>
    [Serializable]
    public class ErrorHistoryItem : IEquatable<ErrorHistoryItem>, IComparable<ErrorHistoryItem>
    {
        /// <summary>
        /// Lets ErrorHistoryItem serve as a key in hashed collections with the same value equality
        /// as its own Equals. Two nulls match, and a null never matches a non-null.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<ErrorHistoryItem>
        {
            public bool Equals(ErrorHistoryItem x, ErrorHistoryItem y)
            {
                // Reference-equal arguments match without any field comparison, and two nulls take
                // this path too.
                if ((object)x == (object)y)
                    // Account for the null,null case.
                    return true;
                else if ((object)x == null && (object)y == null)
                    return true;
                else if ((object)x == null)
                    return false;
                else if ((object)y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Uses the item's own field-based hash, so it agrees with Equals above.
            /// </summary>
            public int GetHashCode(ErrorHistoryItem x)
            {
                return x.GetHashCode();
            }
        }

        /// <summary>
        /// Every new instance draws a fresh ID from Rand.GenerateHashCode. This includes instances
        /// created by the XML reader, which overwrites the ID only if the element is present. Clone
        /// copies the ID instead of drawing a new one.
        /// </summary>
        [XmlElement(ElementName = "ID")]
        public string NodeID = LADRlib.Util.Rand.GenerateHashCode();

        /// <summary>
        /// Defaults to the literal "ROOT". CompareTo groups items by this value before looking at
        /// Description.
        /// </summary>
        [XmlElement(ElementName = "PID")]
        public string ParentNodeID = "ROOT";

        /// <summary>
        /// Unlike in Error, the value fields here default to 0 rather than NaN. No ShouldSerialize
        /// method covers them, so XmlSerializer always writes them.
        /// </summary>
        [XmlElement(ElementName = "P")]
        public double PositiveError;

        [XmlElement(ElementName = "N")]
        public double NegativeError;

        [XmlElement(ElementName = "T")]
        public ErrorType TypeOfError;

        [XmlElement(ElementName = "EC")]
        public ErrorCalculation ErrorCalc;

        [XmlElement(ElementName = "CI")]
        public decimal ConfidenceInterval;

        [XmlElement(ElementName = "NR")]
        public uint NumReadings;

        [XmlElement(ElementName = "D")]
        public string Description;

        /// <summary>
        /// XmlSerializer calls ShouldSerializeNodeID before it writes the ID element and skips the
        /// element when this returns false, so a null or empty ID is left out of the XML.
        /// </summary>
        public bool ShouldSerializeNodeID()
        {
            if (string.IsNullOrEmpty(NodeID))
                return false;
            return true;
        }

        public bool ShouldSerializeParentNodeID()
        {
            if (string.IsNullOrEmpty(ParentNodeID))
                return false;
            return true;
        }

        /// <summary>
        /// Null or empty descriptions are left out. On reading, the field then stays null because
        /// it has no initializer.
        /// </summary>
        public bool ShouldSerializeDescription()
        {
            if (string.IsNullOrEmpty(Description))
                return false;
            return true;
        }

        /// <summary>
        /// The parameterless constructor that XmlSerializer needs. It keeps the generated NodeID
        /// and the "ROOT" parent from the field initializers.
        /// </summary>
        public ErrorHistoryItem()
        {
        }

        /// <summary>
        /// Copies only the source's value fields, not its ErrorHistory. The new item keeps a
        /// freshly generated NodeID and the "ROOT" parent.
        /// </summary>
        public ErrorHistoryItem(Error SourceError)
        {
            PositiveError = SourceError.PositiveError;
            NegativeError = SourceError.NegativeError;
            TypeOfError = SourceError.TypeOfError;
            ErrorCalc = SourceError.ErrorCalc;
            NumReadings = SourceError.NumReadings;
            ConfidenceInterval = SourceError.ConfidenceInterval;
            Description = SourceError.Description;
        }

        /// <summary>
        /// A case-insensitive substring test on Description that uses invariant-culture comparison.
        /// A null Description is searched as an empty string, so only an empty search string
        /// matches it; an empty search string matches any description, at position 0.
        /// </summary>
        public bool SearchErrorTreeForString(string SearchString)
        {
            if (System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(Description ?? "", SearchString, System.Globalization.CompareOptions.IgnoreCase) >= 0)
                return true;
            return false;
        }

        /// <summary>
        /// Searches the ErrorTree for error values that are zero
        /// </summary>
        /// <returns></returns>
        public bool SearchErrorTreeForEmptyValues()
        {
            // True only when both values are exactly zero. A default-constructed item therefore
            // counts as empty, and NaN never does.
            if (PositiveError == 0 & NegativeError == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Rebuilds a plain Error from the stored values. The result has no ErrorHistory and no
        /// NodeID or ParentNodeID, so passing it back through the ErrorHistoryItem(Error)
        /// constructor gives an item with a new ID.
        /// </summary>
        public Error ToError()
        {
            return new Error
            {
                PositiveError = PositiveError,
                NegativeError = NegativeError,
                TypeOfError = TypeOfError,
                ErrorCalc = ErrorCalc,
                Description = Description,
                ConfidenceInterval = ConfidenceInterval,
                NumReadings = NumReadings
            };
        }

        /// <summary>
        /// Returns a deep copy of this ErrorHistoryItem
        /// </summary>
        /// <returns></returns>
        public ErrorHistoryItem Clone()
        {
            // Every field is a value type or a string, so a field-by-field copy gives an
            // independent item. The copy keeps the same NodeID and so compares equal to the
            // original.
            return new ErrorHistoryItem
            {
                NodeID = NodeID,
                ParentNodeID = ParentNodeID,
                PositiveError = PositiveError,
                NegativeError = NegativeError,
                TypeOfError = TypeOfError,
                ErrorCalc = ErrorCalc,
                Description = Description,
                NumReadings = NumReadings,
                ConfidenceInterval = ConfidenceInterval
            };
        }

        /// <summary>
        /// Value equality, not reference equality: two separate items with identical fields, NodeID
        /// included, compare equal.
        /// </summary>
        public static bool operator ==(ErrorHistoryItem a, ErrorHistoryItem b)
        {
            // Check if both are same object or both are null
            if ((object)a == (object)b)
                return true;
            else if ((object)a == null & (object)b == null)
                return true;
            else if ((object)a != null & (object)b == null)
                return false;
            else if ((object)a == null & (object)b != null)
                return false;

            // Both operands are known to be non-null at this point.
            return a.StandardEquals(b);
        }

        public static bool operator !=(ErrorHistoryItem a, ErrorHistoryItem b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Any argument that is not an ErrorHistoryItem, null included, gives false before any
        /// field is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null, return false.
            if (obj == null)
                return false;

            // Return true if the fields match:
            ErrorHistoryItem objAsEHI = obj as ErrorHistoryItem;
            if ((object)objAsEHI == null)
                return false;
            return StandardEquals(objAsEHI);
        }

        public bool Equals(ErrorHistoryItem aEHI)
        {
            // If parameter is null, return false.
            if ((object)aEHI == null)
                return false;

            // Return true if the fields match:
            return StandardEquals(aEHI);
        }

        /// <summary>
        /// Mixes in every field that StandardEquals compares, so equal items get equal hashes.
        /// Multiplying by 31 at each step makes the field order part of the result.
        /// </summary>
        public override int GetHashCode()
        {
            // Overflow is fine, just wrap
            unchecked
            {
                int hash = 17;
                hash = hash * 31 + NodeID.GetHashCode();
                hash = hash * 31 + ParentNodeID.GetHashCode();
                hash = hash * 31 + PositiveError.GetHashCode();
                hash = hash * 31 + NegativeError.GetHashCode();
                hash = hash * 31 + TypeOfError.GetHashCode();
                hash = hash * 31 + ErrorCalc.GetHashCode();
                // A null Description is hashed as the empty string. A null and an empty
                // description then share a hash yet still compare unequal, which the hash contract
                // allows.
                hash = hash * 31 + (Description ?? "").GetHashCode();
                hash = hash * 31 + NumReadings.GetHashCode();
                hash = hash * 31 + ConfidenceInterval.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Does an equality comparison on the two errors.
        /// Used instead of MyBase.Equals()
        /// </summary>
        /// <param name="Other"></param>
        /// <returns></returns>
        private bool StandardEquals(ErrorHistoryItem Other)
        {
            // Fields are tested one by one, and the first mismatch returns false. Doubles are
            // compared with !=, so a NaN value matches nothing, not even another NaN.
            if ((object)Other == null)
                return false;

            if (NodeID != Other.NodeID) return false;
            if (ParentNodeID != Other.ParentNodeID) return false;
            if (PositiveError != Other.PositiveError) return false;
            if (NegativeError != Other.NegativeError) return false;
            if (TypeOfError != Other.TypeOfError) return false;
            if (ErrorCalc != Other.ErrorCalc) return false;
            if (Description != Other.Description) return false;
            if (NumReadings != Other.NumReadings) return false;
            if (ConfidenceInterval != Other.ConfidenceInterval) return false;

            return true;
        }

        /// <summary>
        /// Sorts by ParentNodeID, then sorts items with the same parent by Description using the
        /// culture-sensitive string.Compare, which places null before any string. For example, two
        /// items under "ROOT" described "b" and "a" come out in the order "a", "b".
        /// </summary>
        public int CompareTo(ErrorHistoryItem other)
        {
            if (ParentNodeID == other.ParentNodeID)
                return string.Compare(Description, other.Description);
            else
                return ParentNodeID.CompareTo(other.ParentNodeID);
        }
    }

    /// <summary>
    /// The working error value: positive and negative magnitudes whose meaning depends on
    /// TypeOfError, plus how they were calculated and an optional history. A NaN in a value field
    /// means unset, and that state drives serialization, validity checks, formatting and the
    /// conversions, which return 0 for it.
    /// </summary>
    [Serializable]
    public class Error : IEquatable<Error>
    {
        /// <summary>
        /// Error's comparer: two nulls match, a single null never does, and otherwise Equals
        /// decides, which compares history and ignores Description.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<Error>
        {
            public bool Equals(Error x, Error y)
            {
                // Account for the null,null case.
                if ((object)x == null && (object)y == null)
                    return true;
                else if ((object)x == null && (object)y != null)
                    return false;
                else if ((object)x != null && (object)y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Delegates to Error.GetHashCode, which agrees with Equals.
            /// </summary>
            public int GetHashCode(Error x)
            {
                return x.GetHashCode();
            }
        }

        /// <summary>
        /// NaN marks a value as not set. Such a value is left out of the XML, fails IsValid,
        /// produces empty string output, and converts to 0.
        /// </summary>
        [XmlElement(ElementName = "P")]
        public double PositiveError = double.NaN;

        [XmlElement(ElementName = "N")]
        public double NegativeError = double.NaN;

        [XmlElement(ElementName = "T")]
        public ErrorType TypeOfError;

        [XmlElement(ElementName = "EC")]
        public ErrorCalculation ErrorCalc;

        [XmlElement(ElementName = "NR")]
        public uint NumReadings;

        [XmlElement(ElementName = "CI")]
        public decimal ConfidenceInterval;

        /// <summary>
        /// Not part of equality or the hash code, so errors that differ only in description compare
        /// equal.
        /// </summary>
        [XmlElement(ElementName = "D")]
        public string Description = "";

        /// <summary>
        /// Clone and the copy constructor copy this through ErrorHistoryStore.Clone, and equality
        /// compares it through ErrorHistoryStore.Equals.
        /// </summary>
        [XmlElement(ElementName = "EH")]
        public ErrorHistoryStore ErrorHistory;
        /// <summary>
        /// Caches the tree built from ErrorHistory. It is private, so XmlSerializer does not write
        /// it. Clone and the copy constructor do not copy it, so a copy builds its own tree on
        /// first request.
        /// </summary>
        private List<Error> ErrorHistoryTree;

        /// <summary>
        /// An unset value is left out of the XML. On reading, the field initializer then gives NaN
        /// again.
        /// </summary>
        public bool ShouldSerializePositiveError()
        {
            if (double.IsNaN(PositiveError))
                return false;
            return true;
        }

        public bool ShouldSerializeNegativeError()
        {
            if (double.IsNaN(NegativeError))
                return false;
            return true;
        }

        /// <summary>
        /// Absolute is not written. On reading, a missing T element leaves TypeOfError at whatever
        /// value the parameterless constructor gives it.
        /// </summary>
        public bool ShouldSerializeTypeOfError()
        {
            if (TypeOfError == ErrorType.Absolute)
                return false;
            return true;
        }

        public bool ShouldSerializeErrorCalc()
        {
            // An Unknown calculation method is left out of the XML.
            if (ErrorCalc == ErrorCalculation.Unknown)
                return false;
            return true;
        }

        /// <summary>
        /// A count of zero is left out, and on reading the field then keeps its default of 0.
        /// </summary>
        public bool ShouldSerializeNumReadings()
        {
            if (NumReadings == 0)
                return false;
            return true;
        }

        /// <summary>
        /// The interval is written only when the calculation method is ConfidenceInterval and the
        /// interval is non-zero. An interval left on an error of another calculation kind is
        /// dropped from the XML.
        /// </summary>
        public bool ShouldSerializeConfidenceInterval()
        {
            if (ErrorCalc == ErrorCalculation.ConfidenceInterval && ConfidenceInterval != 0)
                return true;
            return false;
        }

        /// <summary>
        /// History is written only when a store exists and its AnyHistory reports content.
        /// </summary>
        public bool ShouldSerializeErrorHistory()
        {
            if (ErrorHistory == null || !ErrorHistory.AnyHistory())
                return false;
            return true;
        }

        /// <summary>
        /// Replaces the cached tree outright. GetErrorHistoryTree then returns this list without
        /// consulting ErrorHistory.
        /// </summary>
        public void SetErrorHistoryTree(List<Error> Tree)
        {
            ErrorHistoryTree = Tree;
        }

        /// <summary>
        /// Returns the cached tree if there is one; otherwise it builds the tree with
        /// ErrorHistory.BuildTree and caches it. Changes to ErrorHistory after the first build are
        /// not seen until SetErrorHistoryTree replaces the cache. With no store, a new empty list
        /// is returned on each call and nothing is cached.
        /// </summary>
        public List<Error> GetErrorHistoryTree()
        {
            if (ErrorHistoryTree != null)
                return ErrorHistoryTree;
            else if (ErrorHistory != null)
            {
                ErrorHistoryTree = ErrorHistory.BuildTree();
                return ErrorHistoryTree;
            }
            else
                return new List<Error>();
        }

        /// <summary>
        /// Checks this error's own Description first, then each item in the flat HistoryItemList in
        /// order, and stops at the first case-insensitive match.
        /// </summary>
        public bool SearchErrorTreeForString(string SearchString)
        {
            if (System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(Description, SearchString, System.Globalization.CompareOptions.IgnoreCase) >= 0)
                return true;

            if (ErrorHistory == null || ErrorHistory.HistoryItemList == null)
                return false;

            foreach (var myErrorHistoryItem in ErrorHistory.HistoryItemList)
            {
                if (myErrorHistoryItem.SearchErrorTreeForString(SearchString))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Searches the ErrorTree for error values that are zero
        /// </summary>
        /// <returns></returns>
        public bool SearchErrorTreeForEmptyValues()
        {
            // Exact zeros on this error end the search at once. NaN values never count as empty,
            // so a fresh Error with no values set goes on to check its history.
            if (PositiveError == 0 & NegativeError == 0)
                return true;

            if (ErrorHistory == null || ErrorHistory.HistoryItemList == null)
                return false;

            foreach (var myErrorHistoryItem in ErrorHistory.HistoryItemList)
            {
                if (myErrorHistoryItem.SearchErrorTreeForEmptyValues())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves both values NaN, Description empty and no history.
        /// </summary>
        public Error()
        {
        }

        public Error(double ErrorValue)
        {
            Set(ErrorValue);
        }

        public Error(double PositiveErrorValue, double NegativeErrorValue)
        {
            Set(PositiveErrorValue, NegativeErrorValue);
        }

        public Error(string PositiveErrorValue, string NegativeErrorValue)
        {
            Set(PositiveErrorValue, NegativeErrorValue);
        }

        /// <summary>
        /// Parses text such as "±0.2" or "+0.5-0.3" through Set(string).
        /// </summary>
        public Error(string ErrorValue)
        {
            Set(ErrorValue);
        }

        /// <summary>
        /// A null source is accepted and leaves the NaN defaults. Otherwise the value fields are
        /// copied and the history is cloned, which matches what Clone does.
        /// </summary>
        public Error(Error ErrorToCopy)
        {
            if (ErrorToCopy != null)
            {
                PositiveError = ErrorToCopy.PositiveError;
                NegativeError = ErrorToCopy.NegativeError;
                TypeOfError = ErrorToCopy.TypeOfError;
                ErrorCalc = ErrorToCopy.ErrorCalc;
                NumReadings = ErrorToCopy.NumReadings;
                ConfidenceInterval = ErrorToCopy.ConfidenceInterval;
                Description = ErrorToCopy.Description;

                if (ErrorToCopy.ErrorHistory != null)
                    ErrorHistory = ErrorToCopy.ErrorHistory.Clone();
            }
        }

        /// <summary>
        /// The single value becomes both the positive and the negative error.
        /// </summary>
        public Error(double ErrorVal, ErrorType Type, ErrorCalculation Calc, string _Description)
        {
            Set(ErrorVal);
            TypeOfError = Type;
            ErrorCalc = Calc;
            Description = _Description;
        }

        /// <summary>
        /// Equal values are symmetric. So is any error whose negative side is NaN or infinite; for
        /// example, +0.2 with a NaN negative counts as symmetric, and SymmetricError then reports
        /// 0.2.
        /// </summary>
        [XmlIgnore]
        public bool IsSymmetric
        {
            get
            {
                if (PositiveError == NegativeError)
                    return true;

                if (double.IsNaN(NegativeError) | double.IsInfinity(NegativeError))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// If the positive and negative error are different then they become the maximum of the origianl values
        /// If left unmodified both values will equal the maximum existing error.
        /// </summary>
        public void MakeSymmetric()
        {
            // Symmetric errors, including those with a NaN or infinite negative side, are left
            // unchanged.
            if (IsSymmetric)
                return;

            // Both sides take the larger value: +0.3 -0.5 becomes ±0.5, and +0.7 -0.2 becomes
            // ±0.7.
            var values = new List<double>() { PositiveError, NegativeError };
            PositiveError = values.Max();
            NegativeError = values.Max();
        }

        [XmlIgnore]
        public double SymmetricError
        {
            get
            {
                // Reads from a symmetric clone, so this error is not modified. For an error that
                // is already symmetric, the result is just PositiveError.
                return Symmetric.PositiveError;
            }
        }

        [XmlIgnore]
        public Error Symmetric
        {
            get
            {
                // Each read returns a new copy with a cloned history, and this instance stays
                // unchanged.
                var result = Clone();
                result.MakeSymmetric();
                return result;
            }
        }

        /// <summary>
        /// A multiplier of exactly 1 returns this same instance rather than a copy, so changes to
        /// that result change the original. Any other multiplier scales both sides of a copy and
        /// leaves type, calculation and history alone; for example, +2 -1 times 3 gives +6 -3.
        /// </summary>
        public Error Scale(double Multiplier)
        {
            if (Multiplier == 1)
                return this;
            else
            {
                var result = new Error(this);
                result.PositiveError = result.PositiveError * Multiplier;
                result.NegativeError = result.NegativeError * Multiplier;
                return result;
            }
        }

        /// <summary>
        /// Returns a deep copy of this error.
        /// </summary>
        /// <returns></returns>
        public Error Clone()
        {
            // Copies the same fields as the copy constructor. The cached ErrorHistoryTree is not
            // copied.
            var newError = new Error();
            newError.PositiveError = PositiveError;
            newError.NegativeError = NegativeError;
            newError.TypeOfError = TypeOfError;
            newError.ErrorCalc = ErrorCalc;
            newError.NumReadings = NumReadings;
            newError.ConfidenceInterval = ConfidenceInterval;
            newError.Description = Description;

            if (ErrorHistory != null)
                newError.ErrorHistory = ErrorHistory.Clone();
            return newError;
        }

        /// <summary>
        /// The sign of DecimalPlaces is dropped, so -2 and 2 both round to two places. Math.Round
        /// accepts at most 15 digits and throws an exception beyond that.
        /// </summary>
        public double PositiveErrorToDecimalPlaces(int DecimalPlaces)
        {
            return Math.Round(PositiveError, Math.Abs(DecimalPlaces));
        }

        public double NegativeErrorToDecimalPlaces(int DecimalPlaces)
        {
            return Math.Round(NegativeError, Math.Abs(DecimalPlaces));
        }

        /// <summary>
        /// Presents the PositiveError as a number representing the number of units a measurements will deviate by according to the error.
        /// Returns PositiveError if in RelativePercent type. Returns PositiveError * 100 if in Relative form.
        /// </summary>
        /// <returns></returns>
        public double PositiveErrorRelativePercent
        {
            // Only the relative types can be shown as a percent without an associated value:
            // Relative 0.05 becomes 5, RelativePercent 5 stays 5, and Absolute throws. A NaN value
            // returns 0 before the type is checked, so an Absolute error with a NaN value also
            // returns 0.
            get
            {
                if (double.IsNaN(PositiveError))
                    return 0;

                switch (TypeOfError)
                {
                    case ErrorType.Relative:
                        return PositiveError * 100;

                    case ErrorType.RelativePercent:
                        return PositiveError;

                    case ErrorType.Absolute:
                    default:
                        throw new Exception("Unsupported ErrorType");
                }
            }
        }

        /// <summary>
        /// Presents the NegativeError as a number representing the number of units a measurements will deviate by according to the error.
        /// Returns NegativeError if in RelativePercent type. Returns NegativeError * 100 if in Relative form.
        /// </summary>
        /// <returns></returns>
        public double NegativeErrorRelativePercent
        {
            // The same rules as PositiveErrorRelativePercent, applied to the negative side.
            get
            {
                if (double.IsNaN(NegativeError))
                    return 0;

                switch (TypeOfError)
                {
                    case ErrorType.Relative:
                        return NegativeError * 100;

                    case ErrorType.RelativePercent:
                        return NegativeError;

                    case ErrorType.Absolute:
                    default:
                        throw new Exception("Unsupported ErrorType");
                }
            }
        }

        /// <summary>
        /// Converts to an absolute magnitude against the measured value, and the result is never
        /// negative. Relative 0.02 with a value of 50 gives 1, RelativePercent 2 with 50 also gives
        /// 1, and Absolute just drops the sign. A NaN value gives 0.
        /// </summary>
        public double PositiveErrorToAbsolute(double AssociatedValue)
        {
            if (double.IsNaN(PositiveError))
                return 0;

            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return Math.Abs(PositiveError);

                case ErrorType.Relative:
                    return Math.Abs(PositiveError * AssociatedValue);

                case ErrorType.RelativePercent:
                    return Math.Abs(PositiveError * AssociatedValue / 100);

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// Mirrors PositiveErrorToAbsolute for the negative side.
        /// </summary>
        public double NegativeErrorToAbsolute(double AssociatedValue)
        {
            if (double.IsNaN(NegativeError))
                return 0;

            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return Math.Abs(NegativeError);

                case ErrorType.Relative:
                    return Math.Abs(NegativeError * AssociatedValue);

                case ErrorType.RelativePercent:
                    return Math.Abs(NegativeError * AssociatedValue / 100);

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// Converts to a fraction of the measured value. Absolute 1 with a value of 50 gives 0.02;
        /// RelativePercent 2 gives 0.02 without using the value. An Absolute error against a value
        /// of 0 gives infinity or NaN through double division, not an exception.
        /// </summary>
        public double PositiveErrorToRelative(double AssociatedValue)
        {
            if (double.IsNaN(PositiveError))
                return 0;

            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return Math.Abs(PositiveError / AssociatedValue);

                case ErrorType.Relative:
                    return Math.Abs(PositiveError);

                case ErrorType.RelativePercent:
                    return Math.Abs(PositiveError / 100);

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// Mirrors PositiveErrorToRelative for the negative side.
        /// </summary>
        public double NegativeErrorToRelative(double AssociatedValue)
        {
            if (double.IsNaN(NegativeError))
                return 0;

            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return Math.Abs(NegativeError / AssociatedValue);

                case ErrorType.Relative:
                    return Math.Abs(NegativeError);

                case ErrorType.RelativePercent:
                    return Math.Abs(NegativeError / 100);

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// The same conversions expressed in percent. Absolute 1 with a value of 50 gives 2,
        /// Relative 0.02 gives 2, and RelativePercent keeps its magnitude.
        /// </summary>
        public double PositiveErrorToRelativePercent(double AssociatedValue)
        {
            if (double.IsNaN(PositiveError))
                return 0;

            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return Math.Abs(PositiveError / AssociatedValue) * 100;

                case ErrorType.Relative:
                    return Math.Abs(PositiveError) * 100;

                case ErrorType.RelativePercent:
                    return Math.Abs(PositiveError);

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// Mirrors PositiveErrorToRelativePercent for the negative side.
        /// </summary>
        public double NegativeErrorToRelativePercent(double AssociatedValue)
        {
            if (double.IsNaN(NegativeError))
                return 0;

            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return Math.Abs(NegativeError / AssociatedValue) * 100;

                case ErrorType.Relative:
                    return Math.Abs(NegativeError) * 100;

                case ErrorType.RelativePercent:
                    return Math.Abs(NegativeError);

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// Overwrites both values and nothing else; type, calculation and history stay as they
        /// were.
        /// </summary>
        public void Set(double ErrorValue)
        {
            PositiveError = ErrorValue;
            NegativeError = ErrorValue;
        }

        public void Set(double PositiveErrorValue, double NegativeErrorValue)
        {
            PositiveError = PositiveErrorValue;
            NegativeError = NegativeErrorValue;
        }

        /// <summary>
        /// Accepts either one value or an asymmetric pair. Blank input is treated as "0". The "±"
        /// and "+/-" markers are removed first, so "±0.2" parses as the symmetric value 0.2.
        /// </summary>
        public void Set(string ErrorValue)
        {
            if (string.IsNullOrEmpty(ErrorValue) | string.IsNullOrWhiteSpace(ErrorValue))
                ErrorValue = "0";
            ErrorValue = ErrorValue.Replace("±", string.Empty);
            ErrorValue = ErrorValue.Replace("+/-", string.Empty);
            double result;
            // When both signs are present, the text splits into two parts, and the part after "+"
            // is always the positive error. "+0.5-0.3" loses its "+" to become "0.5-0.3", which
            // splits on '-' into "0.5" and "0.3", giving +0.5 -0.3. "-0.3+0.5" loses its "-" to
            // become "0.3+0.5", which splits on '+'; the swapped arguments again give +0.5 -0.3.
            if (ErrorValue.Contains('+') && ErrorValue.Contains('-'))
            {
                if (ErrorValue.IndexOf('+') < ErrorValue.IndexOf('-'))
                {
                    string[] ErrorValues = ErrorValue.Replace("+", string.Empty).Split('-');
                    Set(ErrorValues[0], ErrorValues[1]);
                }
                else
                {
                    string[] ErrorValues = ErrorValue.Replace("-", string.Empty).Split('+');
                    Set(ErrorValues[1], ErrorValues[0]);
                }
            }
            else
            {
                // With one sign or none, the whole text is a single symmetric value. Text that
                // fails to parse leaves both sides NaN, so the error becomes invalid instead of
                // throwing.
                if (!Parsing.TryParseDouble(ErrorValue, out result))
                    result = double.NaN;
                PositiveError = result;
                NegativeError = result;
            }
        }

        /// <summary>
        /// An empty string on either side sets that side to NaN without parsing it. Each side is
        /// parsed on its own, so one bad side does not affect the other.
        /// </summary>
        public void Set(string PositiveErrorValue, string NegativeErrorValue)
        {
            double PositiveResult;
            if (PositiveErrorValue == "")
                PositiveResult = double.NaN;
            else if (!Parsing.TryParseDouble(PositiveErrorValue, out PositiveResult))
                PositiveResult = double.NaN;

            double NegativeResult;
            if (NegativeErrorValue == "")
                NegativeResult = double.NaN;
            else if (!Parsing.TryParseDouble(NegativeErrorValue, out NegativeResult))
                NegativeResult = double.NaN;
            PositiveError = PositiveResult;
            NegativeError = NegativeResult;
        }

        /// <summary>
        /// Returns true if positive and negative errors are set to valid values.
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Both sides must be finite. A single NaN or infinite side makes the whole error
            // invalid, and every string method then returns an empty string.
            if (double.IsNaN(PositiveError))
                return false;
            if (double.IsInfinity(PositiveError))
                return false;
            if (double.IsNaN(NegativeError))
                return false;
            if (double.IsInfinity(NegativeError))
                return false;
            return true;
        }

        /// <summary>
        /// Returns true if the error information is set to valid values and the errors are both zero.
        /// </summary>
        /// <returns></returns>
        public bool IsZero()
        {
            // NaN or infinite values make this false through IsValid; otherwise only exact zeros
            // on both sides pass.
            if (!IsValid())
                return false;
            return PositiveError == 0 & NegativeError == 0;
        }

        /// <summary>
        /// The text that follows a number to mark the error type: nothing for Absolute, "%" for
        /// RelativePercent, and for Relative a "1⁄1" ratio marker built with a fraction-slash
        /// character.
        /// </summary>
        public string TypeSuffix()
        {
            switch (TypeOfError)
            {
                case ErrorType.Absolute:
                    return "";

                case ErrorType.Relative:
                    return "1" + '⁄' + "1";

                case ErrorType.RelativePercent:
                    return "%";

                default:
                    throw new Exception("Unsupported ErrorType");
            }
        }

        /// <summary>
        /// Much like "ToString" except ignores Error.TypeOfError. Simply presents the error value and ignores all associated values such as units.
        /// Also, this function displays error up to 10 decimal places for small numbers. This is useful for looking at a values aspect ratio.
        /// </summary>
        /// <returns></returns>
        public string AspectToString()
        {
            // Invalid or zero errors fall back to ToString(). Otherwise, the smaller the positive
            // error, the more decimal places are shown: 2 for 0.1 and above, up to 10 below
            // 0.00000001. For example, 0.0005 is below 0.001 but not below 0.0001, so it is shown
            // with 5 places. Only PositiveError sets the precision, which then applies to both
            // sides.
            if (!IsValid() | PositiveError == 0)
                return ToString();
            if (PositiveError < 0.00000001)
                return ToString(10, false);
            if (PositiveError < 0.0000001)
                return ToString(9, false);
            if (PositiveError < 0.000001)
                return ToString(8, false);
            if (PositiveError < 0.00001)
                return ToString(7, false);
            if (PositiveError < 0.0001)
                return ToString(6, false);
            if (PositiveError < 0.001)
                return ToString(5, false);
            if (PositiveError < 0.01)
                return ToString(4, false);
            if (PositiveError < 0.1)
                return ToString(3, false);

            return ToString(2, false);
        }

        /// <summary>
        /// Displays error in a string limited to a number of Significant Digits.
        /// </summary>
        /// <param name="SigFigs"></param>
        /// <returns></returns>
        public string ToStringSigFigs(int SigFigs)
        {
            // Invalid errors have already returned, so IsSymmetric here means the two sides are
            // exactly equal, and SymmetricError is then just PositiveError. The asymmetric form
            // repeats the type suffix after each side.
            if (!IsValid())
                return "";

            if (IsSymmetric)
                return Strings.PlusMinus + SignificantDigits.LADRFormat(SymmetricError, SigFigs) + TypeSuffix();
            else
                return "+" + SignificantDigits.LADRFormat(PositiveError, SigFigs) + TypeSuffix() + " -" + SignificantDigits.LADRFormat(NegativeError, SigFigs) + TypeSuffix();
        }

        /// <summary>
        /// Uses the default double ToString, so the current culture's decimal separator and full
        /// precision apply. A NaN or infinite negative side has already failed IsValid, so
        /// IsSymmetric here means exactly equal sides.
        /// </summary>
        public override string ToString()
        {
            if (!IsValid())
                return "";

            if (IsSymmetric)
                return Strings.PlusMinus + PositiveError.ToString() + TypeSuffix();
            else
                return "+" + PositiveError.ToString() + TypeSuffix() + " -" + NegativeError.ToString() + TypeSuffix();
        }

        public string ToAbsoluteString(double AssociatedValue)
        {
            if (!IsValid())
                return "";

            if (IsSymmetric)
                return Strings.PlusMinus + PositiveErrorToAbsolute(AssociatedValue).ToString();
            else
                return "+" + PositiveErrorToAbsolute(AssociatedValue).ToString() + " -" + NegativeErrorToAbsolute(AssociatedValue).ToString();
        }

        /// <summary>
        /// SuppressLeadingSymbol can drop the leading ± only from symmetric output. Asymmetric
        /// output always shows both signs and starts with a space, and no type suffix is added to
        /// these absolute values.
        /// </summary>
        public string ToAbsoluteString(double AssociatedValue, int SigFigs, bool SuppressLeadingSymbol)
        {
            if (!IsValid())
                return "";

            if (IsSymmetric)
            {
                if (SuppressLeadingSymbol)
                    return SignificantDigits.Format(PositiveErrorToAbsolute(AssociatedValue), SigFigs, true, false);
                else
                    return Strings.PlusMinus + SignificantDigits.Format(PositiveErrorToAbsolute(AssociatedValue), SigFigs, true, false);
            }
            else
                return " +" + SignificantDigits.Format(PositiveErrorToAbsolute(AssociatedValue), SigFigs, true, false) + " -" + SignificantDigits.Format(NegativeErrorToAbsolute(AssociatedValue), SigFigs, true, false);
        }

        /// <summary>
        /// A shorthand overload that keeps the type suffix.
        /// </summary>
        public string ToString(int DecimalPlaces, bool SuppressLeadingSymbol)
        {
            return ToString(DecimalPlaces, SuppressLeadingSymbol, true);
        }

        /// <summary>
        /// Symmetry is judged on the rounded values, not on IsSymmetric, so +0.123 -0.121 at 2
        /// places prints as ±0.12. The "N" format uses the current culture and adds group
        /// separators. In the asymmetric form the suffix appears only once, after the negative
        /// value, and ShowPercentSign false hides any suffix, not just "%".
        /// </summary>
        public string ToString(int DecimalPlaces, bool SuppressLeadingSymbol, bool ShowPercentSign)
        {
            if (!IsValid())
                return "";

            string myFormat = "N" + DecimalPlaces.ToString();
            string TypeSuffixStr = TypeSuffix();
            if (!ShowPercentSign)
                TypeSuffixStr = "";

            if (PositiveErrorToDecimalPlaces(DecimalPlaces) == NegativeErrorToDecimalPlaces(DecimalPlaces))
            {
                if (SuppressLeadingSymbol)
                    return PositiveErrorToDecimalPlaces(DecimalPlaces).ToString(myFormat) + TypeSuffixStr;
                else
                    return Strings.PlusMinus + PositiveErrorToDecimalPlaces(DecimalPlaces).ToString(myFormat) + TypeSuffixStr;
            }
            else
                return "+" + PositiveErrorToDecimalPlaces(DecimalPlaces).ToString(myFormat) + " -" + NegativeErrorToDecimalPlaces(DecimalPlaces).ToString(myFormat) + TypeSuffixStr;
        }

        /// <summary>
        /// Standard equality comparison.
        /// Used instead of MyBase.Equals()
        /// </summary>
        /// <param name="Other"></param>
        /// <returns></returns>
        internal bool StandardEquals(Error Other)
        {
            // Errors whose values are all NaN are treated as equal.
            if (double.IsNaN(Other.PositiveError) & double.IsNaN(Other.NegativeError) & double.IsNaN(PositiveError) & double.IsNaN(NegativeError))
                return true;

            // Apart from the all-NaN case, doubles are compared with !=, so a NaN on only one side
            // makes two otherwise identical errors unequal. Description is not compared.
            if (PositiveError != Other.PositiveError) return false;
            if (NegativeError != Other.NegativeError) return false;

            if (ErrorCalc != Other.ErrorCalc) return false;
            if (TypeOfError != Other.TypeOfError) return false;
            if (NumReadings != Other.NumReadings) return false;
            if (ConfidenceInterval != Other.ConfidenceInterval) return false;

            // History matters only when at least one error has it. A null store on just one side
            // means unequal, and two stores are compared with ErrorHistoryStore.Equals.
            if ((object)this.ErrorHistory != null | (object)Other.ErrorHistory != null)
            {
                if ((object)this.ErrorHistory == null && (object)Other.ErrorHistory != null) return false;
                if ((object)this.ErrorHistory != null && (object)Other.ErrorHistory == null) return false;
                if (!this.ErrorHistory.Equals(Other.ErrorHistory)) return false;
            }

            return true;
        }

        /// <summary>
        /// Nulls are settled here. Any two non-null errors, even the same instance, are compared
        /// field by field.
        /// </summary>
        public static bool operator ==(Error a, Error b)
        {
            // Check if both are null
            if ((object)a == null && (object)b == null)
                return true;
            else if ((object)a == null && (object)b != null)
                return false;
            else if ((object)a != null && (object)b == null)
                return false;

            return a.StandardEquals(b);
        }

        public static bool operator !=(Error a, Error b)
        {
            return !(a == b);
        }

        /// <summary>
        /// An argument that is not an Error gives false, so the cast below cannot fail.
        /// </summary>
        public override bool Equals(object Other)
        {
            // If parameter is null, return false.
            if (Other == null)
                return false;

            // Return true if the fields match:
            if (!(Other is Error))
                return false;
            var OtherAsError = Other as Error;
            return StandardEquals(OtherAsError);
        }

        public bool Equals(Error Other)
        {
            // If parameter is null, return false.
            if ((object)Other == null)
                return false;

            // Return true if the fields match:
            return StandardEquals(Other);
        }

        /// <summary>
        /// Mirrors StandardEquals: Description is left out, and the history store's own hash is
        /// mixed in only when a store is present.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                // Errors whose values are all NaN are equal, so they share one hash.
                if (double.IsNaN(PositiveError) & double.IsNaN(NegativeError))
                    return hash;
                hash = hash * 31 + PositiveError.GetHashCode();
                hash = hash * 31 + NegativeError.GetHashCode();
                hash = hash * 31 + TypeOfError.GetHashCode();
                hash = hash * 31 + ErrorCalc.GetHashCode();
                hash = hash * 31 + NumReadings.GetHashCode();
                hash = hash * 31 + ConfidenceInterval.GetHashCode();
                if (this.ErrorHistory != null)
                    hash = hash * 31 + ErrorHistory.GetHashCode();
                return hash;
            }
        }
    }
}
