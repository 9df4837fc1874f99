using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Linq;
using System.Linq.Expressions;

namespace LADRlib.Util
{
    public static class Tools
    {
        ///<summary>
        ///Method that trims a string and issues warnings if whitespace needed trimming
        ///</summary>
        ///<param name="InputString">String to trim</param>
        public static string Trim(string InputString)
        {
            if (string.IsNullOrEmpty(InputString))
                return @"";
            // Whitespace-only input returns "" without writing the warning.
            if (string.IsNullOrWhiteSpace(InputString))
                return @"";
            string output = InputString.Trim();
            // The warning is logged only when trimming actually changed the string.
            if(output != InputString)
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Trimming whitespace from string \"" + InputString + "\" to make new string \"" + output + "\".");
            return output;
        }

        ///<summary>Method that creates a code of 128 random uppercase letters</summary>
        public static string GenerateUniqueHashCode()
        {
            int NumSymbols = 128;
            // Rand's per-thread generators are seeded from one shared generator, so calls within
            // the same clock tick do not restart the same clock-seeded sequence.
            System.Text.StringBuilder OutputBuilder = new System.Text.StringBuilder();
            char MyChar;
            for (int i = 0; i < NumSymbols; i++)
            {
                // 65 is 'A'. NextDouble is below 1, so the value is at most 90, 'Z'.
                MyChar = Convert.ToChar( Convert.ToInt32(Math.Floor(26 * Rand.NextDouble() + 65)) );
                OutputBuilder.Append(MyChar);
            }

            return OutputBuilder.ToString();
        }


        ///<summary>Method to find the 'precision' or order of magnitude of a number.
        ///AKA it is the exponent of the number in standard notation. Ex: 125 would yield 2,  0.025 would yield -2.
        ///</summary>
        ///<param name="Number">Number to find precision for</param>
        ///<returns>Exponent of the number in standard notation</returns>
        public static int FindOrderOfMagnitudePrecision(double Number)
        {
            // Log10 of zero gives negative infinity, so zero and the non-finite values return 0
            // before it is reached. The extreme finite values also return 0 instead of 308.
            if (Number == 0 || double.IsInfinity(Number) || double.IsNaN(Number) || Number == double.MaxValue || Number == double.MinValue)
            {
                return 0;
            }
            Number = Math.Abs(Number);
            // Floor rather than truncation keeps small numbers right: Log10(0.025) is about -1.6,
            // which floors to -2.
            return (int)Math.Floor(Math.Log10(Number));
        }

        ///<summary>Method to find the order of magnitude step of a number.
        ///AKA it is 10^(exponent of the number in standard notation). 
        ///Ex: 125 would yield 100,  0.025 would yield 0.01, which in practice is a positive number.
        ///</summary>
        ///<param name="Number">Number to find precision for</param>
        ///<returns>10 to the power of the exponent of the number in standard notation</returns>
        public static double FindOrderOfMagnitudeStep(double Number)
        {
            if (Number == 0 || double.IsInfinity(Number) || double.IsNaN(Number) || Number == double.MaxValue || Number == double.MinValue)
            {
                // Matches the 0 returned by FindOrderOfMagnitudePrecision for the same inputs,
                // since 10^0 is 1.
                return 1;
            }
            Number = Math.Abs(Number);
            return Math.Pow(10, FindOrderOfMagnitudePrecision(Number));
        }

        ///<summary>Converts bytes to a nice string</summary>
        ///<param name="Bytes">Bytes to convert to prettystr</param>
        ///<param name="Precision">Number of digits to display after decimal point</param>
        public static string MakePrettySize(double Bytes, int Precision)
        {
            string[] suffix = { @"KiB", @"MiB", @"GiB", @"TiB", @"PiB", @"EiB", @"ZiB", @"YiB" };
            for (int i = suffix.GetUpperBound(0); i >= 0; i--)
            {
                // KiB sits at index 0 but is 1024^1, hence i + 1. Units are tried from largest to
                // smallest. Example: 1536 with Precision 1 gives "1.5KiB".
                double curSize = Math.Pow(1024, i + 1);
                if (Math.Abs(Bytes) >= curSize)
                {
                    return Math.Round(Bytes / curSize, Precision, MidpointRounding.AwayFromZero).ToString() + suffix[i];
                }
            }
            // Below 1 KiB, Precision is ignored and whole bytes are shown. Both branches format
            // with the current culture's decimal separator.
            return Math.Round(Bytes, 0, MidpointRounding.AwayFromZero).ToString() + @"B";
        }



        ///<summary>Utility method that converts a bytestream to a string with a given encoding type, and catches exceptions for error output</summary>
        ///<param name="Data">Byte array to convert</param>
        ///<param name="FileEncoding">Text encoding type to use for conversion</param>
        ///<param name="ErrorMessage">String for receiving error messages, empty string on success</param>
        public static string ConvertByteArrayToString(byte[] Data, System.Text.Encoding FileEncoding, out string ErrorMessage)
        {
            if (Data == null)
            {
                ErrorMessage = @"Empty data object";
                return @"";
            }
            ErrorMessage = @"";
            try
            {
                // A null FileEncoding, or an encoding that throws on invalid bytes, is caught
                // below and reported through ErrorMessage.
                return FileEncoding.GetString(Data);
            }
            catch (Exception exc)
            {
                ErrorMessage = @"Unable to convert byte array to string: " + exc.Message;
            }
            return "";
        }// END ConvertByteArrayToString(byte[] Data, System.Text.Encoding FileEncoding, out string ErrorMessage)

        ///<summary>Method that loads a text file into a string of lines, returns false and outputs an error message if the file does not exist or a read error occurs</summary>
        ///<param name="Filename">Filename to load</param>
        ///<param name="FileEncoding">Encoding type to use when loading the file</param>
        ///<param name="FileLines">Output Liness of text from the file</param>
        ///<param name="ErrorMessage">Output error message</param>
        public static bool SimpleTextFileLoader(string Filename, System.Text.Encoding FileEncoding, out string[] FileLines, out string ErrorMessage)
        {
            FileLines = null;
            ErrorMessage = @"";
            // File.Exists also returns false for a null path or a file that cannot be accessed. A
            // file removed after this check is caught by the try below.
            if (!File.Exists(Filename))
            {
                ErrorMessage = @"Filename """ + Filename + @""" does not exist";
                return false;
            }
            try
            {
                // Lines are returned as read, with no trimming or spacer removal.
                FileLines = File.ReadAllLines(Filename, FileEncoding);
            }
            catch (Exception exc)
            {
                ErrorMessage = "Error reading file: " + exc.Message;
                return false;
            }
            return true;
        }

        ///<summary>Method that loads a text file into a string of trimmed lines from a memory stream, returns false if an error occurs</summary>
        ///<param name="FileStream">File stream object to load from (stream position is set to 0)</param>
        ///<param name="FileEncoding">Encoding type to use when loading the file</param>
        ///<param name="FileLines">Output Lines of text from the file</param>
        ///<param name="ErrorMessage">Output error message</param>
        public static bool SimpleTextFileLoader(MemoryStream FileStream, System.Text.Encoding FileEncoding, out string[] FileLines, out string ErrorMessage)
        {
            if (FileStream == null)
            {
                FileLines = null;
                ErrorMessage = @"FileStream is null.";
                return false;
            }
            try
            {
                // Reading always starts from the beginning, whatever position the caller left the
                // stream at.
                FileStream.Position = 0;
                List<string> FileLinesList = new List<string>();
                // Disposing the StreamReader also closes FileStream, so the caller cannot use the
                // stream after this call.
                using (var reader = new StreamReader(FileStream, FileEncoding))
                {
                    string currentLine;
                    while ((currentLine = reader.ReadLine()) != null)
                    {
                        // Unlike the byte-array overload, this one trims every line and keeps
                        // blank spacer lines.
                        FileLinesList.Add(currentLine.Trim());
                    }
                }
                FileLines = FileLinesList.ToArray();
            }
            catch (Exception exc)
            {
                FileLines = null;
                ErrorMessage = exc.Message;
                return false;
            }
            ErrorMessage = @"";
            return true;
        }// END SimpleTextFileLoader(MemoryStream FileStream, System.Text.Encoding FileEncoding, out string[] FileLines, out string ErrorMessage)


        ///<summary>Method that loads a text file into a string of lines from a byte[] array, returns false if an error occurs.
        ///Lines are split on CRLF, CR or LF line endings.
        ///If even lines are empty in the string, then the loader assumes that the file is line-spaced and loads only odd lines; 
        ///If odd lines are empty in the string, then the loader assumes that the file is line-spaced and loads only even lines. 
        ///If neither even nor odd lines are empty, then all text lines are loaded.
        ///</summary>
        ///<param name="FileContents">Binary file to load</param>
        ///<param name="FileEncoding">Encoding type to use when loading the file</param>
        ///<param name="FileLines">Output Lines of text from the file</param>
        ///<param name="ErrorMessage">Output error message</param>
        public static bool SimpleTextFileLoader(byte[] FileContents, System.Text.Encoding FileEncoding, out string[] FileLines, out string ErrorMessage)
        {
            if (FileContents == null)
            {
                FileLines = null;
                ErrorMessage = @"FileContents is null.";
                return false;
            }
            try
            {
                string FileText = FileEncoding.GetString(FileContents);
                // "\r\n" is listed before "\r" so a CRLF pair counts as one break; splitting it as
                // CR then LF would add an empty line and upset the parity test below.
                FileLines = FileText.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                // Index 0 counts as even. Lines are not trimmed here, so a line holding only
                // spaces counts as content. Example: "a\n\nb\n" splits into {"a","","b",""}; the
                // odd lines are empty, so {"a","b"} is returned.
                bool EvenLinesEmpty = true;
                bool OddLinesEmpty = true;
                for (int LineInd = 0; LineInd < FileLines.Length; LineInd++)
                {
                    if (LineInd == 0 || (LineInd % 2) == 0)
                    {
                        if (!string.IsNullOrEmpty(FileLines[LineInd]))
                        {
                            EvenLinesEmpty = false;
                        }
                    }
                    else if(!string.IsNullOrEmpty(FileLines[LineInd]))
                    {
                        OddLinesEmpty = false;
                    }

                    // Once both parities hold text, neither stripping branch can apply, so the
                    // rest of the scan is skipped.
                    if (!EvenLinesEmpty && !OddLinesEmpty)
                    {
                        break;
                    }
                }

                // If every line is empty, both flags stay true and this branch wins. Empty text
                // splits into {""}, so the result is an empty array. A trailing newline adds a
                // final empty line that takes part in the parity test: "a\nb\n" gives
                // {"a","b",""}, and all three lines are kept.
                if (EvenLinesEmpty)//If even lines are empty, then strip them out and return only the odd lines
                {
                    List<string> NewLinesArray = new List<string>(FileLines.Length / 2);
                    for (int LineInd = 1; LineInd < FileLines.Length; LineInd += 2)
                    {
                        NewLinesArray.Add(FileLines[LineInd]);
                    }
                    FileLines = NewLinesArray.ToArray();
                }
                else if (OddLinesEmpty)//If odd lines are empty, then strip them out and return only the even lines
                {
                    List<string> NewLinesArray = new List<string>(FileLines.Length / 2);
                    for (int LineInd = 0; LineInd < FileLines.Length; LineInd += 2)
                    {
                        NewLinesArray.Add(FileLines[LineInd]);
                    }
                    FileLines = NewLinesArray.ToArray();
                }
            }
            catch (Exception exc)
            {
                FileLines = null;
                ErrorMessage = exc.Message;
                return false;
            }
            ErrorMessage = @"";
            return true;
        }// END SimpleTextFileLoader(byte[] FileContents, System.Text.Encoding FileEncoding, out string[] FileLines, out string ErrorMessage)

    }
}
