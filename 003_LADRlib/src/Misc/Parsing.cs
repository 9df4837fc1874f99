using System;
using System.Collections.Generic;
using System.Globalization;

namespace LADRlib.Misc
{
    /// <summary>
    /// Culture-invariant parsing of the text that instruments, log books and the program's own
    /// files hold. Numbers are always read with "." as the decimal mark, whatever the culture of
    /// the machine, and thousands separators are not accepted.
    /// </summary>
    public static class Parsing
    {
        #region Numbers
        /// <summary>
        /// Reads a real number such as "12", "-0.5", "1.5E-3" or " 7.25 ". A null, empty or
        /// malformed text gives false and 0.
        /// </summary>
        public static bool TryParseDouble(string Text, out double Result)
        {
            return double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out Result);
        }

        /// <summary>
        /// Reads a whole number such as "42" or "-3". Fractions and exponents are rejected.
        /// </summary>
        public static bool TryParseInt(string Text, out int Result)
        {
            return int.TryParse(Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out Result);
        }

        /// <summary>
        /// Reads an exact decimal number, as used for isotope masses ("28.0855").
        /// </summary>
        public static bool TryParseDecimal(string Text, out decimal Result)
        {
            return decimal.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out Result);
        }
        #endregion

        #region Headers
        /// <summary>
        /// Position of a column header in a header row, or -1 when it is not there. Headers are
        /// compared trimmed and without regard to case.
        /// </summary>
        public static int HeaderIndex(List<string> Headers, string Name)
        {
            if (Headers == null || Name == null) return -1;
            string Wanted = Name.Trim();
            for (int i = 0; i < Headers.Count; i++)
            {
                if (Headers[i] != null && string.Equals(Headers[i].Trim(), Wanted, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// True if the header row holds a column of this name. An empty or null name (a header an
        /// importer does not use) is never valid.
        /// </summary>
        public static bool ValidHeader(List<string> Headers, string Name)
        {
            return ValidHeaderAndIndex(Headers, Name, out int Index);
        }

        /// <summary>
        /// As ValidHeader, also giving the column's position (-1 when it is not valid).
        /// </summary>
        public static bool ValidHeaderAndIndex(List<string> Headers, string Name, out int Index)
        {
            Index = -1;
            if (string.IsNullOrWhiteSpace(Name)) return false;
            Index = HeaderIndex(Headers, Name);
            return Index >= 0;
        }
        #endregion

        #region Text
        /// <summary>
        /// True if the text contains any of the keywords (ordinal comparison), so a flag such as
        /// "calibration2" matches the keyword "calibration".
        /// </summary>
        public static bool Contains(List<string> Keywords, string Text)
        {
            if (Keywords == null || string.IsNullOrEmpty(Text)) return false;
            foreach (string Keyword in Keywords)
            {
                if (!string.IsNullOrEmpty(Keyword) && Text.IndexOf(Keyword, StringComparison.Ordinal) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Splits a list of geometry points written as "[x y z][x y z]" (with or without space,
        /// comma or semicolon between the coordinates) into one item per point, each as its
        /// coordinates separated by single spaces ("x y z"). Text without brackets counts as one
        /// point. Empty text gives an empty list.
        /// </summary>
        public static List<string> SplitGeometryList(string Text)
        {
            List<string> Points = new List<string>();
            if (string.IsNullOrWhiteSpace(Text)) return Points;

            int Start = Text.IndexOf('[');
            if (Start < 0)
            {
                Points.Add(NormalisePoint(Text));
                return Points;
            }
            while (Start >= 0)
            {
                int End = Text.IndexOf(']', Start + 1);
                // An unclosed bracket takes the rest of the text as its point.
                string Inner = End < 0 ? Text.Substring(Start + 1) : Text.Substring(Start + 1, End - Start - 1);
                string Point = NormalisePoint(Inner);
                if (Point.Length > 0) Points.Add(Point);
                if (End < 0) break;
                Start = Text.IndexOf('[', End + 1);
            }
            return Points;
        }

        private static string NormalisePoint(string Text)
        {
            string[] Parts = Text.Split(new char[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", Parts);
        }
        #endregion
    }
}
