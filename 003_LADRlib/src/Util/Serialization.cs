using System;
using System.Globalization;
using System.Text;
using LADRlib.MathLib;

namespace LADRlib.Util
{
    /// <summary>
    /// Compact one-line text form of data points, as the DIRHY1 project layout stores them (one
    /// line per point). Fields are split by a control character that depends on the nesting depth,
    /// so a nested value can be split off whole; numbers use the invariant culture and round-trip
    /// exactly.
    /// </summary>
    public static class Serialization
    {
        /// <summary>
        /// Encoding of the data files written with these strings (UTF-8 without byte order mark).
        /// </summary>
        public static readonly Encoding SerEncoding = new UTF8Encoding(false);

        private const int MaxDepth = 3;

        /// <summary>
        /// The field delimiter at a nesting depth (0 to 3): the ASCII unit, record, group and file
        /// separators, which never occur in the text written here.
        /// </summary>
        public static string Delim(int Depth)
        {
            if (Depth < 0 || Depth > MaxDepth) throw new ArgumentOutOfRangeException("Depth", "Serialization depth must be between 0 and " + MaxDepth + ".");
            return ((char)(0x1F - Depth)).ToString();
        }

        public static string BoolToStr(bool b)
        {
            return b ? "1" : "0";
        }

        public static bool StrToBool(string s)
        {
            return s == "1";
        }

        public static string LongToStr(long l)
        {
            return l.ToString(CultureInfo.InvariantCulture);
        }

        public static long StrToLong(string s)
        {
            return long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shortest text that reads back as exactly the same double (NaN and infinities included).
        /// </summary>
        public static string DoubleToStr(double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            // "R" is not exact for every double on every runtime; G17 always is.
            if (!double.IsNaN(d) && StrToDouble(s) != d)
                s = d.ToString("G17", CultureInfo.InvariantCulture);
            return s;
        }

        public static double StrToDouble(string s)
        {
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A value as its number, followed (at the next depth) by its error when it has one: the
        /// positive and negative errors, error type, calculation, number of readings, confidence
        /// interval and description. A null value gives an empty string. The error's history tree
        /// is not written.
        /// </summary>
        public static string ValueToStr(Value v, int Depth)
        {
            if (v == null) return "";
            StringBuilder sb = new StringBuilder();
            sb.Append(DoubleToStr(v.Number));
            if (v.Error != null)
            {
                string d = Delim(Depth + 1);
                Error e = v.Error;
                sb.Append(d).Append(DoubleToStr(e.PositiveError));
                sb.Append(d).Append(DoubleToStr(e.NegativeError));
                sb.Append(d).Append(((int)e.TypeOfError).ToString(CultureInfo.InvariantCulture));
                sb.Append(d).Append(((int)e.ErrorCalc).ToString(CultureInfo.InvariantCulture));
                sb.Append(d).Append(e.NumReadings.ToString(CultureInfo.InvariantCulture));
                sb.Append(d).Append(e.ConfidenceInterval.ToString(CultureInfo.InvariantCulture));
                // The description is free text, so it is written as Base64 to keep it on one line.
                sb.Append(d).Append(string.IsNullOrEmpty(e.Description) ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(e.Description)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads a value written by ValueToStr at the same depth; an empty string gives null.
        /// </summary>
        public static Value StrToValue(string s, int Depth)
        {
            if (string.IsNullOrEmpty(s)) return null;
            string[] Parts = s.Split(new string[] { Delim(Depth + 1) }, StringSplitOptions.None);
            Value v = new Value(StrToDouble(Parts[0]));
            if (Parts.Length >= 8)
            {
                Error e = new Error();
                e.PositiveError = StrToDouble(Parts[1]);
                e.NegativeError = StrToDouble(Parts[2]);
                e.TypeOfError = (ErrorType)int.Parse(Parts[3], CultureInfo.InvariantCulture);
                e.ErrorCalc = (ErrorCalculation)int.Parse(Parts[4], CultureInfo.InvariantCulture);
                e.NumReadings = uint.Parse(Parts[5], CultureInfo.InvariantCulture);
                e.ConfidenceInterval = decimal.Parse(Parts[6], NumberStyles.Float, CultureInfo.InvariantCulture);
                e.Description = Parts[7].Length == 0 ? "" : Encoding.UTF8.GetString(Convert.FromBase64String(Parts[7]));
                v.Error = e;
            }
            return v;
        }
    }
}
