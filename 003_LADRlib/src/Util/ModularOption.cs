/*
 * Defines a configurable setting, ModularOption, that holds exactly one typed value (string,
 * integer, double, boolean or Value), chosen by TypeOfOption, plus an optional range or list of
 * allowed strings, and a static factory that builds such options in one call. Each factory
 * overload creates the object with Status and Behaviour, calls one SetUp method that checks the
 * default against its limits and then resets and fills the fields, and finally sets Description.
 * After setup, callers change the value through Set or SetFromString, which convert, clamp outside
 * the development version and report whether anything changed. The ShouldSerialize methods follow
 * the XmlSerializer convention, so only the fields of the active type are written. Clone and
 * GetValue let ModularOptions copy options and move values between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Misc;
using LADRlib.MathLib;

namespace LADRlib.Util
{
    #region MODULAR OPTION FACTORY CLASS

    /// <summary>
    /// Every overload follows the same pattern: Status and Behaviour go in through the object
    /// initializer, because the SetUp methods reset only the value-related fields and leave these
    /// two, and Description, untouched.
    /// </summary>
    public static class ModularOptionFactory
    {
        /// <summary>
        /// A null minimum or maximum in these overloads means that side of the range is unbounded;
        /// the overloads without bounds pass null for both.
        /// </summary>
        static public ModularOption ModularOptionValue(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, Value _Value)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            // This throws if the default's Number falls outside the given bounds, so a factory
            // call with an out-of-range default fails immediately rather than returning an option.
            O.SetUpValueOption(_Name, _Value, null, null);

            return O;
        }

        static public ModularOption ModularOptionValue(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, Value _Value, double? _MinValue, double? _MaxValue)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpValueOption(_Name, _Value, _MinValue, _MaxValue);

            return O;
        }

        static public ModularOption ModularOptionValue(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, Value _Value, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpValueOption(_Name, _Value, null, null);
            // Description is set after SetUp only for ordering clarity; SetUp never touches
            // Description, so setting it earlier would give the same result.
            O.Description = _Description;

            return O;
        }

        static public ModularOption ModularOptionValue(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, Value _Value, double? _MinValue, double? _MaxValue, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpValueOption(_Name, _Value, _MinValue, _MaxValue);
            O.Description = _Description;

            return O;
        }



        /// <summary>
        /// With no allowed-values list the option accepts any string up to the length limit that
        /// Set enforces.
        /// </summary>
        static public ModularOption ModularOptionString(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, String _Value)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpStringOption(_Name, _Value, null);

            return O;
        }
        /// <summary>
        /// The default must appear in _EnumValues, compared case-insensitively, or
        /// SetUpStringOption throws; an empty list therefore always throws.
        /// </summary>
        static public ModularOption ModularOptionString(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, String _Value, List<string> _EnumValues)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpStringOption(_Name, _Value, _EnumValues);

            return O;
        }
        static public ModularOption ModularOptionString(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, String _Value, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpStringOption(_Name, _Value, null);
            O.Description = _Description;

            return O;
        }
        static public ModularOption ModularOptionString(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, String _Value, List<string> _EnumValues, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpStringOption(_Name, _Value, _EnumValues);
            O.Description = _Description;

            return O;
        }


        /// <summary>
        /// The bounds are inclusive: a default equal to the minimum or the maximum is accepted, and
        /// only strictly smaller or larger values throw.
        /// </summary>
        static public ModularOption ModularOptionInt(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, int _Value)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpIntegerOption(_Name, _Value, null, null);

            return O;
        }

        static public ModularOption ModularOptionInt(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, int _Value, int? _MinValue, int? _MaxValue)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpIntegerOption(_Name, _Value, _MinValue, _MaxValue);

            return O;
        }

        static public ModularOption ModularOptionInt(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, int _Value, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpIntegerOption(_Name, _Value, null, null);
            O.Description = _Description;

            return O;
        }

        static public ModularOption ModularOptionInt(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, int _Value, int? _MinValue, int? _MaxValue, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpIntegerOption(_Name, _Value, _MinValue, _MaxValue);
            O.Description = _Description;

            return O;
        }



        /// <summary>
        /// Same inclusive bound checks as the integer overloads, applied to a double default.
        /// </summary>
        static public ModularOption ModularOptionDbl(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, double _Value)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpDoubleOption(_Name, _Value, null, null);

            return O;
        }
        static public ModularOption ModularOptionDbl(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, double _Value, double? _MinValue, double? _MaxValue)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpDoubleOption(_Name, _Value, _MinValue, _MaxValue);

            return O;
        }
        static public ModularOption ModularOptionDbl(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, double _Value, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpDoubleOption(_Name, _Value, null, null);
            O.Description = _Description;

            return O;
        }

        static public ModularOption ModularOptionDbl(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, double _Value, double? _MinValue, double? _MaxValue, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpDoubleOption(_Name, _Value, _MinValue, _MaxValue);
            O.Description = _Description;

            return O;
        }


        /// <summary>
        /// Boolean options take no bounds or allowed list; only the name and default are stored.
        /// </summary>
        static public ModularOption ModularOptionBool(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, bool _Value)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpBooleanOption(_Name, _Value);

            return O;
        }
        static public ModularOption ModularOptionBool(ModularOptionStatus _Status, ModularOptionBehaviour _Behaviour, string _Name, bool _Value, string _Description)
        {
            ModularOption O = new ModularOption() { Status = _Status, Behaviour = _Behaviour };

            O.SetUpBooleanOption(_Name, _Value);
            O.Description = _Description;

            return O;
        }
    }
    #endregion MODULAR OPTION FACTORY CLASS


    #region MODULAR OPTION CLASS

    /// <summary>
    /// Options are sorted by Name through IComparable, which is what List.Sort relies on in the
    /// ModularOptions filter methods.
    /// </summary>
    [Serializable]
    public class ModularOption : IComparable
    {
        public ModularOptionStatus Status;
        public ModularOptionBehaviour Behaviour;
        public string Name;
        /// <summary>
        /// Backing field for NameAsLower; it is left null until the property is first read.
        /// </summary>
        private string _NameAsLower = null;
        /// <summary>
        /// Excluded from XML output, because it can always be derived from Name on demand.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string NameAsLower
        {
            get
            {
                // The lowercase name is computed on first read and reused afterwards.
                // ModularOptions compares names through this property, which makes lookups
                // case-insensitive: "Foo.Bar" and "foo.bar" count as the same option.
                if (_NameAsLower == null)
                    _NameAsLower = Name.ToLowerInvariant();

                return _NameAsLower;
            }
        }

        public ModularOptionType TypeOfOption;
        public string Description;

        

        /// <summary>
        /// ModularOptions.UpdateAllLockedProjectOptions copies an option into a project only when
        /// this is true and the behaviour is ProfileIsDefault; Reset sets it back to true on every
        /// SetUp call.
        /// </summary>
        public bool LockableInProject = true;
        /// <summary>
        /// Only the field that matches TypeOfOption is meaningful; the others stay at these
        /// defaults because Reset and Clone clear them.
        /// </summary>
        public string StringValue = "";
        public double DoubleValue = 0;
        public bool BooleanValue = false;
        public int IntegerValue = 0;
        public Value ValueValue = null;

        /// <summary>
        /// Null means any string is allowed; a non-null list restricts Set to its entries, compared
        /// case-insensitively.
        /// </summary>
        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public List<string> StringEnumValues;

        /// <summary>
        /// Null on either side means no limit on that side; the limits are inclusive and are
        /// enforced only in Set and the SetUp checks.
        /// </summary>
        public int? MinIntegerValue;
        public int? MaxIntegerValue;
        public double? MinDoubleValue;
        public double? MaxDoubleValue;
        /// <summary>
        /// These limits apply to the Number of the stored Value, not to the Value object as a
        /// whole.
        /// </summary>
        public double? MinValueValue;
        public double? MaxValueValue;

        /// <summary>
        /// XmlSerializer calls these ShouldSerialize methods by naming convention; each returns
        /// true only for the fields of the active type, so a saved option carries just its own
        /// value and limits.
        /// </summary>
        public bool ShouldSerializeStringValue()
        {
            return TypeOfOption == ModularOptionType.String;
        }

        public bool ShouldSerializeDoubleValue()
        {
            return TypeOfOption == ModularOptionType.Double;
        }

        public bool ShouldSerializeBooleanValue()
        {
            return TypeOfOption == ModularOptionType.Boolean;
        }

        public bool ShouldSerializeIntegerValue()
        {
            return TypeOfOption == ModularOptionType.Integer;
        }

        public bool ShouldSerializeValueValue()
        {
            return TypeOfOption == ModularOptionType.Value;
        }

        /// <summary>
        /// The list is written only for string options that actually have one, so a null list does
        /// not appear in the XML.
        /// </summary>
        public bool ShouldSerializeStringEnumValues()
        {
            return TypeOfOption == ModularOptionType.String && StringEnumValues != null;
        }

        public bool ShouldSerializeMinIntegerValue()
        {
            return TypeOfOption == ModularOptionType.Integer;
        }

        public bool ShouldSerializeMaxIntegerValue()
        {
            return TypeOfOption == ModularOptionType.Integer;
        }

        public bool ShouldSerializeMinDoubleValue()
        {
            return TypeOfOption == ModularOptionType.Double;
        }

        public bool ShouldSerializeMaxDoubleValue()
        {
            return TypeOfOption == ModularOptionType.Double;
        }

        public bool ShouldSerializeMinValueValue()
        {
            return TypeOfOption == ModularOptionType.Value;
        }

        public bool ShouldSerializeMaxValueValue()
        {
            return TypeOfOption == ModularOptionType.Value;
        }

        /// <summary>
        /// A parameterless constructor is needed for XML deserialization; the factory methods are
        /// the normal way to create a usable option.
        /// </summary>
        public ModularOption()
        {
            
        }

        /// <summary>
        /// Produces an independent copy: a change made through Set on the copy does not reach this
        /// option's ValueValue or StringEnumValues, because both are copied into new objects.
        /// </summary>
        public ModularOption Clone()
        {
            ModularOption Copy = new ModularOption();

            Copy.Status = this.Status;
            Copy.Name = this.Name;
            Copy.TypeOfOption = this.TypeOfOption;
            Copy.Behaviour = this.Behaviour;
            Copy.Description = this.Description;
            Copy.LockableInProject = this.LockableInProject;
            Copy.StringValue = this.StringValue;
            Copy.DoubleValue = this.DoubleValue;
            Copy.BooleanValue = this.BooleanValue;
            Copy.IntegerValue = this.IntegerValue;

            //Deep copy

            if (this.ValueValue != null)
                Copy.ValueValue = ValueValue.Clone();

            // The allowed-values list is copied into a new list, so adding to or removing from
            // either list does not affect the other.
            if (StringEnumValues != null)
            {
                Copy.StringEnumValues = new List<string>();
                Copy.StringEnumValues.AddRange(this.StringEnumValues);
            }

            // The nullable bounds are value types, so plain assignment copies them.
            Copy.MinIntegerValue = MinIntegerValue;
            Copy.MaxIntegerValue = MaxIntegerValue;
            Copy.MinDoubleValue = MinDoubleValue;
            Copy.MaxDoubleValue = MaxDoubleValue;
            Copy.MinValueValue = MinValueValue;
            Copy.MaxValueValue = MaxValueValue;

            //Set the option that is not used to default, these will not be serialized

            if (TypeOfOption != ModularOptionType.String)
            {
                // A string option keeps its list and text, while every other type loses them here;
                // for example, cloning an integer option returns StringValue "" and
                // StringEnumValues null, whatever this instance held.
                Copy.StringValue = "";
                Copy.StringEnumValues = null;
            }

            if (TypeOfOption != ModularOptionType.Integer)
            {
                Copy.IntegerValue = 0;
                Copy.MinIntegerValue = null;
                Copy.MaxIntegerValue = null;
            }

            if (TypeOfOption != ModularOptionType.Double)
            {
                Copy.DoubleValue = 0.0;
                Copy.MinDoubleValue = null;
                Copy.MaxDoubleValue = null;
            }

            if (TypeOfOption != ModularOptionType.Boolean)
            {
                Copy.BooleanValue = false;
            }

            if (TypeOfOption != ModularOptionType.Value)
            {
                Copy.ValueValue = null;
                Copy.MinValueValue = null;
                Copy.MaxValueValue = null;
            }

            return Copy;
        }

        /// <summary>
        /// The checks run before Reset, so a throw leaves the option exactly as it was; a null
        /// _Value throws when its Number is read.
        /// </summary>
        public void SetUpValueOption(string _Name, Value _Value, double? _MinValue, double? _MaxValue)
        {
            // Example: with _MinValue 0 and a Value whose Number is -1, this throws; a Number of 0
            // passes, because the comparison is strict.
            if (_MinValue != null)
                if (_Value.Number < _MinValue)
                    throw new Exception("Programming error, the Value(" + _Value.Number.ToString() + ") is less than the specified MinValue(" + _MinValue.ToString() + ").");

            if (_MaxValue != null)
                if (_Value.Number > _MaxValue)
                    throw new Exception("Programming error, the Value(" + _Value.Number.ToString() + ") is more than the specified MaxValue(" + _MaxValue.ToString() + ").");


            // Reset clears everything from any earlier setup, so an option can be reconfigured as
            // a different type without leftover limits or values.
            Reset();

            Name = _Name;
            TypeOfOption = ModularOptionType.Value;
            // A clone is stored, so later changes to the caller's Value object do not alter the
            // option's default.
            ValueValue = _Value.Clone();
            MinValueValue = _MinValue;
            MaxValueValue = _MaxValue;
        }
            

        /// <summary>
        /// Setting up a string option with a null list allows any string; a non-null list must
        /// contain _Value.
        /// </summary>
        public void SetUpStringOption(string _Name, string _Value, List<string> _EnumValues)
        {
            // The containment check compares lowercase forms, so a default of "high" passes
            // against an entry "High", and the default is then stored with the casing the caller
            // gave.
            if (_EnumValues != null)
            {
                //_EnumValues must contain the default value
                bool Found = false;
                for (var i = 0; i < _EnumValues.Count; i++)
                    if (_EnumValues[i].ToLowerInvariant() == _Value.ToLowerInvariant())
                    {
                        Found = true;
                        break;
                    }

                // Found stays false both when no entry matches and when the list is empty, so both
                // cases throw.
                if (!Found)
                    throw new Exception("Programming error, the Value(" + _Value + ") was not found in the list of allowed values.");
            }


            // As in the other SetUp methods, validation happens before Reset, so a failed check
            // leaves the option unchanged.
            Reset();

            Name = _Name;
            TypeOfOption = ModularOptionType.String;
            StringValue = _Value;
            // The caller's list is copied rather than kept, so the caller can change its own list
            // afterwards without affecting the option.
            if (_EnumValues != null)
            {
                StringEnumValues = new List<string>();
                StringEnumValues.AddRange(_EnumValues);
            }
        }

        /// <summary>
        /// Example: with bounds 1 to 10, a default of 10 is accepted and 11 throws an exception
        /// that names both numbers.
        /// </summary>
        public void SetUpIntegerOption(string _Name, int _Value, int? _MinValue, int? _MaxValue)
        {
            if (_MinValue != null)
                if (_Value < _MinValue)
                    throw new Exception("Programming error, the Value(" + _Value.ToString() + ") is less than the specified MinValue(" + _MinValue.ToString() + ").");

            if (_MaxValue != null)
                if (_Value > _MaxValue)
                    throw new Exception("Programming error, the Value(" + _Value.ToString() + ") is more than the specified MaxValue(" + _MaxValue.ToString() + ").");


            // Reset also sets TypeOfOption to String, which is immediately overwritten below.
            Reset();

            Name = _Name;
            TypeOfOption = ModularOptionType.Integer;
            IntegerValue = _Value;
            MinIntegerValue = _MinValue;
            MaxIntegerValue = _MaxValue;
        }

        /// <summary>
        /// Same rules as SetUpIntegerOption: inclusive bounds, a throw before any field changes,
        /// and null bounds meaning no limit.
        /// </summary>
        public void SetUpDoubleOption(string _Name, double _Value, double? _MinValue, double? _MaxValue)
        {
            if (_MinValue != null)
                if (_Value < _MinValue)
                    throw new Exception("Programming error, the Value(" + _Value.ToString() + ") is less than the specified MinValue(" + _MinValue.ToString() + ").");

            if (_MaxValue != null)
                if (_Value > _MaxValue)
                    throw new Exception("Programming error, the Value(" + _Value.ToString() + ") is more than the specified MaxValue(" + _MaxValue.ToString() + ").");


            // Clears limits and values left by any earlier setup before the double fields are
            // filled.
            Reset();

            Name = _Name;
            TypeOfOption = ModularOptionType.Double;
            DoubleValue = _Value;
            MinDoubleValue = _MinValue;
            MaxDoubleValue = _MaxValue;
        }

        /// <summary>
        /// No validation is needed here, since any bool is a valid value.
        /// </summary>
        public void SetUpBooleanOption(string _Name, bool _Value)
        {
            // Reset also restores LockableInProject to true, so the boolean option starts lockable
            // like every other type.
            Reset();

            Name = _Name;
            TypeOfOption = ModularOptionType.Boolean;
            BooleanValue = _Value;
        }



        public string Get()
        {
            return Get(3);
        }

        /// <summary>
        /// Formats the active value as display text; only the double case uses the decimal-place
        /// argument.
        /// </summary>
        public string Get(int NumDecimalPlaces)
        {
            // The count is clamped to 0..17, so Get(-2) behaves like Get(0) and Get(40) like
            // Get(17).
            if (NumDecimalPlaces < 0)
                NumDecimalPlaces = 0;

            if (NumDecimalPlaces > 17)
                NumDecimalPlaces = 17;


            switch (TypeOfOption)
            {
                case ModularOptionType.String:
                    return StringValue;
                case ModularOptionType.Integer:
                    return IntegerValue.ToString();
                case ModularOptionType.Double:
                    // The "N" format uses the current culture and adds group separators: 1234.5
                    // through Get() becomes "1,234.500" in a culture that groups with commas and
                    // uses a point for decimals.
                    return DoubleValue.ToString("N" + NumDecimalPlaces.ToString());
                case ModularOptionType.Boolean:
                    return BooleanValue.ToString();
                case ModularOptionType.Value:
                    // A Value option that was never set up returns an empty string rather than
                    // throwing.
                    if (ValueValue == null)
                        return "";
                    else
                        return ValueValue.ToString();
                default:
                    return "--";
            }
        }

        /// <summary>
        /// Converts text into the active type and passes it to Set, so clamping and change
        /// detection still apply. When parsing fails, nothing changes and no error is reported, and
        /// Set's changed flag is not returned.
        /// </summary>
        public void SetFromString(string _Value)
        {
            switch (TypeOfOption)
            {
                case ModularOptionType.String:
                    Set(_Value);
                    break;
                case ModularOptionType.Double:
                    {
                        // This conversion is needed because Set rejects strings for double
                        // options; only a parsed double reaches it.
                        if (Parsing.TryParseDouble(_Value, out double parsedDouble))
                            Set(parsedDouble);
                        break;
                    }
                case ModularOptionType.Integer:
                    {
                        if (Parsing.TryParseInt(_Value, out int parsedInt))
                            Set(parsedInt);
                        break;
                    }
                case ModularOptionType.Boolean:
                    {
                        if (bool.TryParse(_Value, out bool parsedBool))
                            Set(parsedBool);
                        break;
                    }
                case ModularOptionType.Value:
                    {
                        // A Value option builds a Value from the text and hands it to Set, which
                        // drops it if IsValid returns false.
                        Value v = new Value(_Value);
                        Set(v);
                        break;
                    }
            }
        }

        /// <summary>
        /// Decides whether Set will accept an argument for a double or integer option: the built-in
        /// integer and floating-point types count, while char, bool, string and other objects do
        /// not.
        /// </summary>
        public static bool IsNumericType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                // Nullable types report TypeCode.Object, so they are unwrapped and checked again:
                // typeof(int?) recurses to Int32 and returns true.
                case TypeCode.Object:
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                        return IsNumericType(Nullable.GetUnderlyingType(type));

                    return false;
                default:
                    return false;
            }
        }

        //returns true if the internal value has changed
        public bool Set(object _Value)  //not using generics so user can quickly do Set(someNumber/TextBox.Text/someValue);
        {
            // Set returns true only when the stored value actually changes. For double and integer
            // options the argument must be a numeric type; a string such as TextBox.Text returns
            // false, and a null argument throws when GetType is called.
            if (TypeOfOption == ModularOptionType.Double)
            {
                // The number is converted through its string form, so any numeric type, for
                // example an int or a decimal, can set a double option.
                if (IsNumericType(_Value.GetType()))
                {
                    double v = 0.0;
                    if (!Parsing.TryParseDouble(_Value.ToString(), out v))
                        return false;
                    // Limits are enforced only when LADRlib is not the development version, so in
                    // development builds out-of-range numbers are stored as given.
                    if (!LADRlibSystem.DEVELOPMENT_VERSION)
                    {
                        if (MaxDoubleValue != null && v > (double)MaxDoubleValue)
                            v = (double)MaxDoubleValue;

                        if (MinDoubleValue != null && v < (double)MinDoubleValue)
                            v = (double)MinDoubleValue;
                    }
                     
                    // Example: with MaxDoubleValue 10, Set(15.0) stores 10 and returns true;
                    // calling Set(15.0) again clamps to 10, finds no difference and returns false.
                    if (DoubleValue != v)
                    {
                        DoubleValue = v;
                        return true;
                    }
                }

                return false;
            }

            // Integer options follow the same steps as doubles: a numeric type check, a string
            // round trip through the integer parser, clamping outside development, and change
            // detection.
            if (TypeOfOption == ModularOptionType.Integer)
            {
                // Max is checked before Min, so if the minimum exceeded the maximum the minimum
                // would win.
                if (IsNumericType(_Value.GetType()))
                {
                    int v = 0;
                    if (!Parsing.TryParseInt(_Value.ToString(), out v))
                        return false;

                    if (!LADRlibSystem.DEVELOPMENT_VERSION)
                    {
                        if (MaxIntegerValue != null && v > MaxIntegerValue)
                            v = (int)MaxIntegerValue;

                        if (MinIntegerValue != null && v < MinIntegerValue)
                            v = (int)MinIntegerValue;
                    }

                    if (IntegerValue != v)
                    {
                        IntegerValue = v;
                        return true;
                    }
                }

                return false;
            }

            // Only a real string is accepted; a null or a non-string argument returns false
            // without changing anything.
            if (TypeOfOption == ModularOptionType.String)
            {
                if (_Value is string)
                {
                    string v = (string)_Value;

                    // The allowed list is searched once for both the new and the old value, and
                    // the loop stops as soon as both have been found.
                    if (StringEnumValues != null)
                    {
                        if (StringEnumValues.Count <= 0)   //this should be impossible
                            throw new Exception("If StringEnumValues is not null, it must contain at least one valid string.");

                        bool foundNew = false;
                        bool foundOld = false;

                        // Matching is case-insensitive, but the stored text keeps the caller's
                        // casing: with an entry "High", Set("high") stores "high".
                        for (var i = 0; i < StringEnumValues.Count; i++)
                        {
                            if (StringEnumValues[i].ToLowerInvariant() == v.ToLowerInvariant())
                                foundNew = true;

                            if (StringEnumValues[i].ToLowerInvariant() == StringValue.ToLowerInvariant())
                                foundOld = true;

                            if (foundNew && foundOld)
                                break;
                        }

                        // Example with the list {"Low","High"}: if StringValue is "Low",
                        // Set("Mid") returns false and keeps "Low"; if StringValue is "X", which
                        // is not in the list, Set("Mid") stores "Low", the first entry.
                        if (!foundNew)
                        {
                            if (foundOld)
                                return false; //silently return if the new string is not allowed but the old is. This simplifies the UI interface code
                            else
                                v = StringEnumValues[0];
                        }
                    } 
                    
                    if (v.Length > 10240) //10K chars max, we cannot have unbounded lenghts unfortunately as MDO files on hard drive could get corrupted and then cause programs to malfunction
                        return false; 

                    // This comparison is case-sensitive, so switching "High" to "high" counts as a
                    // change and returns true.
                    if (StringValue != v)
                    {
                        StringValue = v;
                        return true;
                    }
                }

                return false;
            }

            // Only a boxed bool is accepted; text such as "true" returns false here, so text input
            // should go through SetFromString.
            if (TypeOfOption == ModularOptionType.Boolean)
            {
                if (_Value is bool)
                {
                    bool v = (bool)_Value;
                    if (v != BooleanValue)
                    {
                        BooleanValue = v;
                        return true;
                    }
                }

                return false;
            }

            // A null argument fails the type test and returns false, so the null check inside is
            // reached only for a non-null Value.
            if (TypeOfOption == ModularOptionType.Value)
            {
                if (_Value is Value)
                {
                    Value v = (Value)_Value;
                    if (v == null)
                        return false;
                    // Values that report themselves invalid are rejected without changing the
                    // stored value.
                    if (!v.IsValid())
                        return false;

                    // Here Min is checked before Max, the reverse of the double and integer order.
                    // Clamping writes to the Number of the object passed in, and that same object
                    // is then stored.
                    if (!LADRlibSystem.DEVELOPMENT_VERSION)
                    {
                        if (MinValueValue != null && v.Number < (double)MinValueValue)
                            v.Number = (double)MinValueValue;

                        if (MaxValueValue != null && v.Number > (double)MaxValueValue)
                            v.Number = (double)MaxValueValue;
                    }

                    // When the option changes, it keeps the caller's object itself rather than a
                    // clone, unlike SetUpValueOption.
                    if (ValueValue != v)
                    {
                        ValueValue = v;
                        return true;
                    }
                }

                return false;
            }

            // Reached only when TypeOfOption holds a value outside the five handled types.
            throw new Exception("Unsupported value type for ModularOption.");
        }

        //returns the allowed range ("X - Y", "≤Y" or "≥X") or the allowed strings as string
        public string Guidance()
        {
            // Example outputs: a string list {"Low","High"} gives "{ Low | High }"; integer bounds
            // 1 and 5 give "1 - 5"; a maximum of 5 alone gives "≤5"; a minimum of 1 alone gives
            // "≥1"; no limits give "".
            switch (TypeOfOption)
            {
                case ModularOptionType.String:
                    // An empty list is treated like no list and produces an empty string.
                    if (StringEnumValues != null && StringEnumValues.Count > 0)
                        return "{ " + string.Join(" | ", StringEnumValues.ToArray()) + " }";
                    else
                        return "";

                case ModularOptionType.Integer:
                    if (MinIntegerValue != null && MaxIntegerValue != null)
                        return MinIntegerValue.ToString() + " - " + MaxIntegerValue.ToString();

                    if (MaxIntegerValue != null)
                        return "≤" + MaxIntegerValue.ToString();

                    if (MinIntegerValue != null)
                        return "≥" + MinIntegerValue.ToString();

                    return "";

                case ModularOptionType.Double:
                    if (MinDoubleValue != null && MaxDoubleValue != null)
                        return MinDoubleValue.ToString() + " - " + MaxDoubleValue.ToString();

                    if (MaxDoubleValue != null)
                        return "≤" + MaxDoubleValue.ToString();

                    if (MinDoubleValue != null)
                        return "≥" + MinDoubleValue.ToString();

                    return "";

                case ModularOptionType.Boolean:
                    return "";

                case ModularOptionType.Value:
                    if (MinValueValue != null && MaxValueValue != null)
                        return MinValueValue.ToString() + " - " + MaxValueValue.ToString();

                    if (MaxValueValue != null)
                        return "≤" + MaxValueValue.ToString();

                    if (MinValueValue != null)
                        return "≥" + MinValueValue.ToString();

                    return "";

                // Unlike Get, which returns "--" for an unknown type, this throws.
                default:
                    throw new Exception("Option type is not supported.");
            }
        }

        /// <summary>
        /// Returns the active value boxed in an object. ModularOptions.ValidateOption passes this
        /// result to Set on a clone of the default, so a loaded value survives only if Set accepts
        /// it for the default's type and limits.
        /// </summary>
        public object GetValue()
        {
            switch(TypeOfOption)
            {
                case ModularOptionType.String:
                    return StringValue;
                case ModularOptionType.Integer:
                    return IntegerValue;
                case ModularOptionType.Double:
                    return DoubleValue;
                case ModularOptionType.Boolean:
                    return BooleanValue;
                case ModularOptionType.Value:
                    return ValueValue;
                default:
                    throw new Exception("Option type is not supported.");
            }
        }

        /// <summary>
        /// Restores the value fields to their initial state before a SetUp call; Status, Behaviour
        /// and Description are not touched, so the values the factory assigns beforehand survive.
        /// </summary>
        private void Reset()
        {
            Name = "";
            TypeOfOption = ModularOptionType.String;
            LockableInProject = true;
            StringValue = "";
            DoubleValue = 0.0;
            BooleanValue = false;
            IntegerValue = 0;
            ValueValue = null;
            StringEnumValues = null;
            MinIntegerValue = null;
            MaxIntegerValue = null;
            MinDoubleValue = null;
            MaxDoubleValue = null;
            MinValueValue = null;
            MaxValueValue = null;
        }

        #region IComparable Interface

        /// <summary>
        /// Orders options by Name using string.CompareTo, which compares by the current culture, so
        /// FilterStartsWith and the other filters return names in that order.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Null and objects that are not options always report -1, placing this option before
            // them.
            if (obj == null)
                return -1;

            // A null Name on this option throws here when options are sorted.
            if (obj is ModularOption)
                return Name.CompareTo(((ModularOption)obj).Name);

            return -1;
        }
        #endregion IComparable Interface

    }
    #endregion MODULAR OPTION CLASS
}
