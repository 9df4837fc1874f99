using LADRlib.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Threading;

namespace LADRlib.Util
{
    public static class SignificantDigits
    {
        /// <summary>
        /// Captured once from the culture of the thread that first touches this class. Later
        /// culture changes are not seen. ToString("F…") and E formatting still use the current
        /// culture, so the two separators can differ.
        /// </summary>
        public static string DecimalSeparator;

        /// <summary>
        /// Returns the argument unchanged.
        /// </summary>
        public static string PrecisionString_PPMtoWtPC(string PrecisionString)
        {
            //Precision String never converts to % at this time
            return PrecisionString;
        }

        static SignificantDigits()
        {
            DecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        public static string LADRFormat(double Number, int SigFigs)
        {
            // NaN and infinities are returned as their ToString text.
            if (double.IsNaN(Number) || double.IsInfinity(Number))
            {
                return Number.ToString();
            }
            if (SigFigs < 0)
            {
                //Force okay, no sig figs - just be sure the formatter is happy
                SigFigs = 0;
            }
            #region Main
            if (Math.Abs(Number) >= 1)
            {
                //Find the integer part digits so we can shunt the decimal point over and format with the rest
                int IntegerPortionDigits = Math.Round(Math.Abs(Number)).ToString("F0").Length;
                // Digits are counted after rounding, so 9.7 counts as 2. The decimals make up the
                // rest of SigFigs, never fewer than 0. Example: 123.456 with 5 gives "123.46", and
                // 12345.6 with 3 gives "12346". Magnitudes below 1 go to Format without trailing
                // zeros.
                int DecPlaces = SigFigs - IntegerPortionDigits;
                //Function below is not happy with -1 as an input, for example with Math.abs(number) > 10, it tries to use -1 decimal places
                if (DecPlaces < 0)
                {
                    DecPlaces = 0;
                }
                return Number.ToString("F" + DecPlaces.ToString());
            }
            if (Number == 0)
            {
                return "0";
            }
            //Number must be less than one in magnitude - small number
            return Format(Number, SigFigs, false, false);
            #endregion
        }

        /// <summary>
        /// Format a number to decimal precision
        /// </summary>
        /// <param name="number">The number to be formatted</param>
        /// <param name="digits">The number of digits to format to</param>
        /// <param name="showTrailingZeros">Trailing zeros will be removed if seShowTrailingZeros is false.</param>
        /// <returns>Formatted number as a string.</returns>
        /// <remarks>Date : 9/26/2018</remarks>
        public static string Format(double number, int digits, bool showTrailingZeros = true, bool alwaysShowDecimalSeparator = false)
        {
            // Formats to `digits` significant figures. Zero digits falls back to a plain "F0"
            // rounding. Zero gives "0", or "0" plus the separator and "0" when
            // alwaysShowDecimalSeparator is set.
            if (double.IsNaN (number) || double.IsInfinity (number))
            {
                return number.ToString();
            }
            if (digits < 0)
            {
                //Force okay, no sig figs - just be sure the formatter is happy
                digits = 0;
            }
            if (digits == 0)
            {
                return number.ToString("F0");
            }
            #region Main
            string SignString = "";
            string IntegerPart = "0";
            string DecimalPart = "";
            if (number != 0d)
            {
                if (digits < 1) throw new ArgumentException("The digits parameter must be greater than zero.");

                // Pull out the sign.
                if (number < 0)
                {
                    SignString = "-";
                    number = Math.Abs(number);
                }

                // Use G to format the number. This will produce something
                // like 1.2300E-05
                string g_format = string.Format("{0:" + new string('#', digits) + "E0}", number);
                // The first `digits` characters are read as an integer mantissa, and the text
                // after the following character as its power of ten. Example: mantissa 123 with
                // exponent -6 stands for 0.000123.
                string MantissaPortion = g_format.Substring(0, digits);
                int ExponentPortion;
                if (!Parsing.TryParseInt(g_format.Substring(digits + 1), out ExponentPortion))
                {
                    throw new Exception("Invalid exponent.");
                }

                StringBuilder ReturnSB = new StringBuilder(MantissaPortion);
                
                // Each zero removed raises the exponent by one, so the value stays the same.
                // Example: "1200" with -5 becomes "12" with -3.
                if (!showTrailingZeros)
                {
                    //Remove training zeros - the best preserves significant figures by 0
                    //Only run if desired, otherwise like calling format on value with trailing zeros
                    while (ReturnSB[ReturnSB.Length - 1] == '0')
                    {
                        ReturnSB.Length--;
                        ExponentPortion++;
                    }
                }

                int DecimalPlaceIndex = 0;
                // There are three cases. Below 1, leading zeros are added and the point goes after
                // the first one: 123 with -6 gives "0000123", read as 0.000123. A positive
                // exponent appends zeros with no decimals: 123 with 2 gives 12300. Otherwise the
                // point falls inside the mantissa: 123 with -1 gives 12.3.
                if (ReturnSB.Length + ExponentPortion < 1)
                {
                    ReturnSB.Insert(0, "0", 1 - ReturnSB.Length - ExponentPortion);
                    DecimalPlaceIndex = 1;
                }
                else if (ExponentPortion > 0)
                {
                    ReturnSB.Append('0', ExponentPortion);
                    DecimalPlaceIndex = ReturnSB.Length;
                }
                else
                {
                    DecimalPlaceIndex = ReturnSB.Length + ExponentPortion;
                }

                IntegerPart = ReturnSB.ToString();

                if (DecimalPlaceIndex < IntegerPart.Length)
                {
                    DecimalPart = IntegerPart.Substring(DecimalPlaceIndex);
                    IntegerPart = IntegerPart.Remove(DecimalPlaceIndex);
                }
            }

            string ReturnString = SignString + IntegerPart;
            if (DecimalPart == "")
            {
                if (alwaysShowDecimalSeparator)
                {
                    // Uses the cached DecimalSeparator, not the current thread's culture.
                    ReturnString = ReturnString + DecimalSeparator + "0";
                }
            }
            else
            {
                ReturnString = ReturnString + DecimalSeparator + DecimalPart;
            }

            return ReturnString;
            #endregion
        }
    }
}
