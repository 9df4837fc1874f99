/*
 * Reads a comma-separated text export into one FileTemplate of CPS values. The start timestamp is
 * built from the lines beginning "Date," and "Start Time,", found with FindLine. The column header
 * is the last line beginning "Cycle," that FindDataBlock finds, and rows after it are copied as
 * data while their first character passes IsNumeric. InitTimingTemplate is a separate later step
 * that gives each mass the template's sweep time as its dwell time. The two GetDefaultMass
 * overloads are plain lookups from a species label or an element symbol to a mass.
 */
using System;
using System.Collections.Generic;
using LADRlib.Util;
using LADRlib.Chem;
using LADRlib.Data;

namespace LADRlib.DataIO.Importers
{
    /// <para>Code to parse a DataFile into Templates based upon a NuInstruments_NP2TRA_v1 file format.</para>
    /// <para>This code must NOT reference any UI elements or implement any options.</para>
    public class Import_NuInstruments_NP2TRA
    {
        /// <summary>
        /// Initializes a template's timing information based upon the rules associated with this template.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate)
        {
            // With no masses there is nothing to time, so the template is left unchanged and the
            // call counts as a success.
            if (Template.GetNumberOfMasses() <= 0) { return true; }

            // Each Mass is treated as a separate template, and the Sweep time is the time for the scan, presumbably for all masses.
            double dwellTime = Template.SweepTime;
            // The full sweep time is given to each mass as its dwell time, with no division by the
            // number of masses; a false from SetUniformDwellTime is passed back to the caller.
            if (Template.SetUniformDwellTime(dwellTime) == false) { return false; }

            return true;
        }


        /// <para>Attempts to parses a DataFile object into a list of Templates.
        /// The number of templates is determined by this function.</para>
        public static bool ParseToTemplates(
            DataFile DataFileObject,
            out List<FileTemplate> Templates,
            out string ErrorMessage)
        {
            // Templates stays null on every failure return and is only filled at the end, once
            // parsing has succeeded.
            Templates = null;
            FileTemplate template = new FileTemplate(DataFileFormats.NuInstruments_NP2TRA_v1, 0);

            // Values are read as counts per second with all times in seconds; sweep times come
            // from the file as absolute values, while dwell and jump times are marked absent here.
            template.DataType = DataValueType.CPS;
            template.SweepTimeUnits = ImporterTimeUnits.Seconds;
            template.DwellTimeUnits = ImporterTimeUnits.Seconds;
            template.JumpTimeUnits = ImporterTimeUnits.Seconds;
            template.SweepTimeType = SweepTimingType.Absolute;
            template.DwellTimeType = DwellTimingType.Absent;
            template.JumpTimeType = JumpTimingType.Absent;

            char Delimiter = ',';

            string[] Lines;
            // The loader decodes the file bytes with CharacterEncoding into Lines; on failure its
            // error message is returned unchanged.
            if (Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out Lines, out ErrorMessage) == false) { return false; }

            // This is intentionally loose String entry; it is used by Find function
            string DateMatch = "Date,";
            int DateLineIndex;
            // The search covers every line from index 0 through the upper bound inclusive and
            // takes the first whose untrimmed text starts with the match, so the label must sit at
            // the very start of the line.
            if (FindLine(Lines, 0, Lines.GetUpperBound(0), DateMatch, out DateLineIndex) == false) { ErrorMessage = "Unable to find date in header."; return false; }
            string StartTimeMatch = "Start Time,";
            int StartTimeLineIndex;
            if (FindLine(Lines, 0, Lines.GetUpperBound(0), StartTimeMatch, out StartTimeLineIndex) == false) { ErrorMessage = "Unable to find start time in header."; return false; }
            // The timestamp is the trimmed text after "Date," and the trimmed text after "Start
            // Time,", joined by one space, which is the date-then-time shape TimestampFormat
            // describes.
            template.AbsoluteStartTime = Lines[DateLineIndex].Substring(DateMatch.Length).Trim() + " " + Lines[StartTimeLineIndex].Substring(StartTimeMatch.Length).Trim();
            template.AbsoluteStartTimeFormat = TimestampFormat;

            int HeaderIndex;
            int DataBlockEndIndex;
            // Only HeaderIndex is used from this call; the end of the data is found again below.
            if (FindDataBlock(Lines, new string[] { "Cycle," }, out HeaderIndex, out DataBlockEndIndex, out ErrorMessage) == false) { return false; }


            // Reject the first two columns ("cycle" and "Total Counts") from the data
            List<int> ValidColumnIndicies = new List<int>();
            // StringSplitOptions.None keeps empty fields in place, so header column indices stay
            // aligned with data rows that are split the same way.
            string[] Delimited = Lines[HeaderIndex].Split(new char[] { Delimiter }, StringSplitOptions.None);

            // Columns 2 through the upper bound minus 3 are kept, so the last three columns are
            // dropped as well. For a header of 10 fields (indices 0 to 9), the kept columns are 2
            // to 6, giving 5 headers; a header of 5 or fewer fields keeps none.
            for (int column = 2; column <= Delimited.GetUpperBound(0) - 3; column++) { ValidColumnIndicies.Add(column); }

            int NumValidHeaders = ValidColumnIndicies.Count;
            template.Headers = new string[NumValidHeaders];
            for (int v = 0; v < ValidColumnIndicies.Count; v++)
            {
                // Header text is stored untrimmed, exactly as split.
                template.Headers[v] = Delimited[ValidColumnIndicies[v]];
            }

            int DataListStart = HeaderIndex + 1;
            int DataListEnd = -1;

            // Data block finding step above is not robust to lack of newlines between footer.
            // Reimplement data block finding logic here that is specific to our own content below.
            for (int index = DataListStart; index <= Lines.GetUpperBound(0); index++)
            {
                // A row counts as data only if its trimmed text starts with a digit or '.', so a
                // row that is blank or starts with a sign or a letter ends the block. The empty
                // checks come first because Substring(0, 1) throws on an empty string.
                if ((!string.IsNullOrEmpty(Lines[index].Trim())) && (Lines[index].Trim().Length > 0) && (IsNumeric(Lines[index].Trim().Substring(0, 1))))
                {
                    // Contains data, all OK
                }
                else
                {
                    // The rest of the text does not start with numbers here - stop reading data
                    DataListEnd = index - 1;
                    break;
                }
            }

            if (DataListEnd < 0) { DataListEnd = Lines.GetUpperBound(0); } // Not found so assume the rest of the file is data

            // The end index is inclusive: with DataListStart 10 and DataListEnd 14 there are 5
            // rows. If the line right after the header is not data, DataListEnd equals HeaderIndex
            // and the count is 0, giving empty arrays.
            int NumDataRows = DataListEnd - DataListStart + 1;
            // Data is indexed as [header, row], so each mass's values run along the second
            // dimension.
            template.Data = new string[NumValidHeaders, NumDataRows];
            template.SweepTimes = new string[NumDataRows];

            for (int index = DataListStart; index <= DataListEnd; index++)
            {
                // Each row needs at least as many fields as the highest kept column index, because
                // splitLine is indexed through ValidColumnIndicies without a length check.
                string[] splitLine = Lines[index].Split(new char[] { Delimiter }, StringSplitOptions.None);
                if (splitLine.Length == 0) { continue; }
                if (string.IsNullOrEmpty(splitLine[0])) { continue; }

                // The sweep time is taken from column index 1, one of the two leading columns left
                // out of the headers.
                template.SweepTimes[index - DataListStart] = splitLine[1].Trim();

                for (int iHeaders = 0; iHeaders < ValidColumnIndicies.Count; iHeaders++)
                {
                    template.Data[iHeaders, index - DataListStart] = splitLine[ValidColumnIndicies[iHeaders]].Trim();
                }
            }

            template.HeaderType = HeaderImporterTypes.NuInstruments_2;

            // The uncertainty types run parallel to Headers: a header beginning "IC" gets Poisson,
            // and every other header gets Unknown.
            template.PerMassUncertaintyTypes = new DataPointUncertaintyType[template.Headers.Length];
            for (int m = 0; m < template.Headers.Length; m++)
            {
                if (template.Headers[m].StartsWith("IC"))
                {
                    template.PerMassUncertaintyTypes[m] = DataPointUncertaintyType.Poisson;
                }
                else
                {
                    template.PerMassUncertaintyTypes[m] = DataPointUncertaintyType.Unknown;
                }
            }

            // This format always yields exactly one template.
            Templates = new List<FileTemplate>(1);
            Templates.Add(template);
            ErrorMessage = "";
            return true;
        }

        /// <summary>Checks if string is a single digit or a decimal point.</summary>
        private static bool IsNumeric(string Test)
        {
            // The switch compares whole strings, so only a single-character string can match;
            // callers pass the first character of a trimmed line.
            switch (Test)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case ".":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps a species label to a decimal mass by exact, case-sensitive match; any label not
        /// listed, including null, returns 0.
        /// </summary>
        public static decimal GetDefaultMass(String Species)
        {
            switch (Species)
            {
                case "BKG":
                    return new decimal(220);
                case "Pr++":
                    return new decimal(70.5);
                case "Tb++":
                    return new decimal(79.5);
                case "Ar2":
                    return new decimal(80);
                case "Ho++":
                    return new decimal(82.5);


                case "CeO":
                    return new decimal(156);
                case "ThO":
                    return new decimal(248);
                case "UO":
                    return new decimal(254);
                default:
                    return new decimal(0);


            }
        }

        /// <summary>
        /// Returns the default mass number of a chemical element
        /// </summary>
        public static int GetDefaultMass(LADRlib.Chem.ElementSymbol Element)
        {
            // Returns a whole-number mass for each listed element symbol; any symbol without a
            // case returns 0.
            switch (Element)
            {
                case ElementSymbol.H: return 1;
                case ElementSymbol.He: return 4;
                case ElementSymbol.Li: return 7;
                case ElementSymbol.Be: return 9;
                case ElementSymbol.B: return 11;
                case ElementSymbol.C: return 12;
                case ElementSymbol.N: return 14;
                case ElementSymbol.O: return 16;
                case ElementSymbol.F: return 19;
                case ElementSymbol.Ne: return 20;
                case ElementSymbol.Na: return 23;
                case ElementSymbol.Mg: return 24;
                case ElementSymbol.Al: return 27;
                case ElementSymbol.Si: return 28;
                case ElementSymbol.P: return 31;
                case ElementSymbol.S: return 32;
                case ElementSymbol.Cl: return 35;
                case ElementSymbol.Ar: return 40;
                case ElementSymbol.K: return 39;
                case ElementSymbol.Ca: return 40;
                case ElementSymbol.Sc: return 45;
                case ElementSymbol.Ti: return 48;
                case ElementSymbol.V: return 51;
                case ElementSymbol.Cr: return 52;
                case ElementSymbol.Mn: return 55;
                case ElementSymbol.Fe: return 56;
                case ElementSymbol.Co: return 59;
                case ElementSymbol.Ni: return 58;
                case ElementSymbol.Cu: return 63;
                case ElementSymbol.Zn: return 64;
                case ElementSymbol.Ga: return 69;
                case ElementSymbol.Ge: return 74;
                case ElementSymbol.As: return 75;
                case ElementSymbol.Se: return 80;
                case ElementSymbol.Br: return 79;
                case ElementSymbol.Kr: return 84;
                case ElementSymbol.Rb: return 85;
                case ElementSymbol.Sr: return 88;
                case ElementSymbol.Y: return 89;
                case ElementSymbol.Zr: return 90;
                case ElementSymbol.Nb: return 93;
                case ElementSymbol.Mo: return 98; // Range: 92-100
                case ElementSymbol.Tc: return 98; // 97-98
                case ElementSymbol.Ru: return 102;
                case ElementSymbol.Rh: return 103;
                case ElementSymbol.Pd: return 106;
                case ElementSymbol.Ag: return 107;
                case ElementSymbol.Cd: return 114;
                case ElementSymbol.In: return 115;
                case ElementSymbol.Sn: return 120;
                case ElementSymbol.Sb: return 121;
                case ElementSymbol.Te: return 130;
                case ElementSymbol.I: return 127;
                case ElementSymbol.Xe: return 132;
                case ElementSymbol.Cs: return 133;
                case ElementSymbol.Ba: return 138;
                case ElementSymbol.La: return 139;
                case ElementSymbol.Ce: return 140;
                case ElementSymbol.Pr: return 141;
                case ElementSymbol.Nd: return 142;
                case ElementSymbol.Pm: return 145; // 144-147
                case ElementSymbol.Sm: return 152;
                case ElementSymbol.Eu: return 153;
                case ElementSymbol.Gd: return 158;
                case ElementSymbol.Tb: return 159;
                case ElementSymbol.Dy: return 164;
                case ElementSymbol.Ho: return 165;
                case ElementSymbol.Er: return 166;
                case ElementSymbol.Tm: return 169;
                case ElementSymbol.Yb: return 174;
                case ElementSymbol.Lu: return 175;
                case ElementSymbol.Hf: return 180;
                case ElementSymbol.Ta: return 181;
                case ElementSymbol.W: return 184;
                case ElementSymbol.Re: return 187;
                case ElementSymbol.Os: return 192;
                case ElementSymbol.Ir: return 193;
                case ElementSymbol.Pt: return 195;
                case ElementSymbol.Au: return 197;
                case ElementSymbol.Hg: return 202;
                case ElementSymbol.Tl: return 205;
                case ElementSymbol.Pb: return 208;
                case ElementSymbol.Bi: return 209;
                case ElementSymbol.Po: return 209; // 208-209
                case ElementSymbol.At: return 210;
                case ElementSymbol.Rn: return 222;
                case ElementSymbol.Fr: return 223;
                case ElementSymbol.Ra: return 226;
                case ElementSymbol.Ac: return 227;
                case ElementSymbol.Th: return 232;
                case ElementSymbol.Pa: return 231; // 231-234
                case ElementSymbol.U: return 238;
                default: return 0;
            }
        }

        /// <summary>Starts with a line starting with Match and finds the last following line that starts with a number.</summary>
        private static bool FindDataBlock(string[] Lines, string[] Match, out int StartIndex, out int EndIndex, out string ErrorMessage)
        {
            // Both indices start at -1 so a failed search can be detected, and ErrorMessage starts
            // empty so the success path returns it assigned.
            ErrorMessage = "";
            StartIndex = -1;
            EndIndex = -1;

            // The break only leaves the inner loop over Match, so the scan goes on and StartIndex
            // ends at the last matching line; the loop stops before the final line, which is not
            // tested.
            for (int i = 0; i < Lines.GetUpperBound(0); i++)
            {
                foreach (string start in Match)
                {
                    // Lines are trimmed before matching here, unlike in FindLine, so leading
                    // whitespace before the match is allowed.
                    if (Lines[i].Trim().StartsWith(start)) { StartIndex = i; break; }
                }
            }

            if (StartIndex < 0) { ErrorMessage = "Unable to find data block (" + String.Join("|", Match) + ") in file."; return false; }

            for (int i = StartIndex + 1; i <= Lines.GetUpperBound(0); i++)
            {
                // NuInstruments does not even leave an empty line between data block and footer lines sometimes or ever.
                if ((!string.IsNullOrEmpty(Lines[i].Trim())) && (Lines[i].Trim().Length > 0) && (IsNumeric(Lines[i].Trim().Substring(0, 1))))
                {
                    // OK
                }
                else
                {
                    // This line is not numeric, so this is our breaking point
                    EndIndex = i - 1;
                    break;
                }
            }
            if (EndIndex < 0) { EndIndex = Lines.GetUpperBound(0); } // Not found so assume the rest of the file is the data block.

            return true;
        }

        /// <summary>
        /// Returns the index of the first line in StartIndex..EndIndex (both inclusive) that starts
        /// with Match, without trimming, or -1 when none does; EndIndex must lie within Lines or
        /// the indexer throws.
        /// </summary>
        private static bool FindLine(string[] Lines, int StartIndex, int EndIndex, string Match, out int TargetIndex)
        {
            for (int i = StartIndex; i <= EndIndex; i++)
            {
                if (Lines[i].StartsWith(Match)) { TargetIndex = i; return true; }
            }
            TargetIndex = -1;
            return false;
        }

        /// <summary>Character Entry Format (must be a known subset of UTF8)</summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;
        /// <summary>Timestamp format for DateTime.ParseExact</summary>
        public static string TimestampFormat = "dd/MM/yyyy HH:mm:ss";
    }
}
