/*
 * Turns a comma-separated Tofware v3 export into one FileTemplate, reading three
 * blank-line-terminated blocks: a "#" header block for acquisition time, unit flag and start
 * date/time, an integr block for per-isotope columns and row times, and a TotalIonCurrent block
 * stored as ancillary data. ParseToTemplates drives the whole path, locating each block with
 * FindDataBlock and pulling single header entries with ExtractHeaderValue, which searches through
 * FindLine. Loading options choose the triggering mode, which decides whether sweep times become
 * the header's fixed acquisition time or keep the file's absolute times. Most failures return
 * false with a message, while triggering-mode problems throw.
 */
using System;
using System.Collections.Generic;
using LADRlib.Util;
using LADRlib.Misc;
using LADRlib.Chem;

namespace LADRlib.DataIO.Importers
{
	/// <summary>
	/// TofWerk Tofware v3 data file importer.
	/// </summary>
	/// <remarks>Check AllowImports in DataIO.DataFilesFormats.vb!</remarks>
	public class Import_TOFWERK_Tofware_v3
	{
        #region Members
        /// <summary>
        /// Text summarizing compulsory sections of the data file.
        /// </summary>
        public static List<string> AbridgedSections_TOF
        {
            // Returns the same list instance as CompulsorySections_TOF, so a change made through
            // either property is seen through both.
            get { return CompulsorySections_TOF; }
        }
        /// <summary>
        /// Compulsory sections of the data file.
        /// </summary>
        public static List<string> CompulsorySections_TOF = new List<string> { "#", "integr", "bslIntegr","bslNoiseMetricL","bslNoiseMetricR","TotalIonCurrent" };
        /// <summary>
        /// Default character encoding for parsing.
        /// </summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;
        /// <summary>
        /// Default timestamp format for parsing.
        /// </summary>
        public static string DefaultTimestampFormat_TOF = "yyyy-MM-dd HH:mm:ss";
		#endregion

		/// <summary>
		/// Extracts templates with time data from the raw text.
		/// </summary>
		/// <param name="Template">Template.</param>
		/// <param name="FileTemplate">File template.</param>
		/// <returns>True if successful.</returns>
		public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate)
		{
			// Always returns true and leaves both arguments untouched.
			return true;
		}

		/// <summary>
		/// Parses a data file to FileTemplates.
		/// </summary>
		/// <param name="DataFileObject">Data file.</param>
		/// <param name="Templates">Resulting file templates.</param>
		/// <param name="ErrorMessage">Error message.</param>
		/// <returns>True if successfull.</returns>
		public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            #region Load Options
            // Defaults apply when LoadingOptions is null or a value is unset.
            var TriggeringMode = TriggeringType.InternalContinuous;
            // Read as a percentage: 0.01 becomes a fraction of 0.0001 in the comparison below.
            double Percent_Compare_SweepTime = 0.01; //corresponds to 0.01%
            if (DataFileObject.LoadingOptions != null)
            {
                if (DataFileObject.LoadingOptions.TriggeringType.HasValue)
                {
                    TriggeringMode = DataFileObject.LoadingOptions.TriggeringType.Value;
                }
                if (DataFileObject.LoadingOptions.TOFWERK_SweepTimeComparePercent.HasValue)
                {
                    Percent_Compare_SweepTime = (double)DataFileObject.LoadingOptions.TOFWERK_SweepTimeComparePercent.Value;
                }
            }
            #endregion

            // Set first so that every early false return leaves Templates null.
            Templates = null;
            //'Next, set up format parameters:
            var T = new FileTemplate(DataFileFormats.TOFWERK_Tofware_v3);
			// SweepTimeUnits is set again inside the triggering switch; these are starting values
			// only.
			T.SweepTimeUnits = ImporterTimeUnits.Seconds;
			T.DwellTimeUnits = ImporterTimeUnits.Microseconds; //This gives micro resolution on load.
			T.DwellTimeType = DwellTimingType.Additive;
			T.JumpTimeType = JumpTimingType.Additive;
            const char CH = (char)44; //ASC(",")
			string[] FileLines;

			//'Load raw text to a string array:
			if (!LADRlib.Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out FileLines, out ErrorMessage))
                return false;


            //Find Header Section (starting with #)
            int HeaderSectionStart, HeaderSectionEnd;
            // The header block runs from the first line whose trimmed text starts with "#" up to
            // the line before the next blank line.
            if (!FindDataBlock(FileLines, new string[]{ "#" }, out HeaderSectionStart, out HeaderSectionEnd, out ErrorMessage))
                return false;
            // Keeps the raw microsecond text, which is later written as-is into dwell and sweep
            // times.
            string AcquisitionTime_TOF;
            double AcquisitionTime;
            if(!ExtractHeaderValue(FileLines, HeaderSectionStart, HeaderSectionEnd, "#AcquisitionTimeForOneBuf_us=", out AcquisitionTime_TOF, out ErrorMessage))
            {
                return false;
            }
            // A value that fails to parse stops the import with a message instead of throwing.
            if(!Parsing.TryParseDouble(AcquisitionTime_TOF, out AcquisitionTime))
            {
                ErrorMessage = "Unable to parse acquisition time as number.";
                return false;
            }
            // Converts microseconds to seconds; for example, 100 becomes 100 / 1000 / 1000 =
            // 0.0001 s, which is the unit of the sweep estimate compared below.
            AcquisitionTime = (AcquisitionTime / 1000) / 1000; //  #AcquisitionTimeForOneBuf_us
            string UnitFlag;
            if (!ExtractHeaderValue(FileLines, HeaderSectionStart, HeaderSectionEnd, "#UnitFlag=", out UnitFlag, out ErrorMessage))
            {
                return false;
            }
            // Exact string match on the trimmed value, so "01" or "8.0" fall to the error branch.
            switch(UnitFlag)
            {
                case "1": //CPS
                    T.DataType = DataValueType.CPS;
                    break;
                case "8": //Counts
                    T.DataType = DataValueType.Counts;
                    break;
                default:
                    ErrorMessage = string.Format("Unexpected UnitFlag value (\"{0}\") in file. Tofware v3 data files must contain the UnitFlag in the header (\"#\") section, \"1\"=CPS, \"8\"=Counts.",UnitFlag);
                    return false;
            }
            //#AcquisitionStartDate=2018-09-10 14:32:55.0 → yyyy-MM-dd HH:mm:ss.S
            string AcquisitionDate;
            string AcquisitionTIme;
            if (!ExtractHeaderValue(FileLines, HeaderSectionStart, HeaderSectionEnd, "#AcquisitionStartDate=", out AcquisitionDate, out ErrorMessage))
            {
                return false;
            }
            if (!ExtractHeaderValue(FileLines, HeaderSectionStart, HeaderSectionEnd, "#AcquisitionStartTime=", out AcquisitionTIme, out ErrorMessage))
            {
                return false;
            }
            // Date and time are joined with one space and later parsed with
            // DefaultTimestampFormat_TOF.
            T.AbsoluteStartTime = AcquisitionDate + " " + AcquisitionTIme;
            T.AbsoluteStartTimeFormat = DefaultTimestampFormat_TOF;

            //Find Mass Section (starting with integr, or integr_time in old files)
            int MassSectionStart, MassSectionEnd;
            // Both prefixes end in a comma, so "integr_time,..." needs its own entry because it
            // does not start with "integr,". Matching is on trimmed lines, so "bslIntegr" rows are
            // not taken. The first matching line wins.
            if (!FindDataBlock(FileLines, new string[] { "integr,", "integr_time," }, out MassSectionStart, out MassSectionEnd, out ErrorMessage))
                return false;

			//'First, extract headers:
			var HeaderIndices = new List<int>();
			// Field 0 is the time column, so the scan starts at 1. An isotope seen twice keeps
			// only its first column, judged by Isotope equality through Contains.
			var FoundIsotopes = new List<Isotope>();
			string[] FileLineFields = FileLines[MassSectionStart].Split(CH);
			for (var i = 1; i <= FileLineFields.GetUpperBound(0); i++)
			{
				Isotope ImportedIsotope = HeaderImporter.Process(FileLineFields[i], HeaderImporterTypes.TofWerk);
                if (ImportedIsotope != null)
                {
                    if (!FoundIsotopes.Contains(ImportedIsotope))
                    {
                        FoundIsotopes.Add(ImportedIsotope);
                        // Stores the original column position so data rows can be read from the
                        // same field index later.
                        HeaderIndices.Add(i);
                    }
                }
            }
            //'Add them:
            var HeaderCount = HeaderIndices.Count;
            // Headers hold the raw header text of each kept column, in file order.
            T.Headers = new string[HeaderCount];
            for (var i = 0; i < HeaderIndices.Count; i++)
            {
                T.Headers[i] = FileLineFields[HeaderIndices[i]];
            }

            // For a header line at 10 and a block end at 15, rows 11 to 15 give 5 data rows. A
            // header followed at once by a blank line gives 0.
            var FirstDataRowIndex = MassSectionStart + 1;
            var LastDataRowIndex = MassSectionEnd;
            var DataRowsCount = LastDataRowIndex - FirstDataRowIndex + 1;

            //'Next, extract data.
            //'First, just create the storage space to avoid problems with empty lines:
            T.Data = new string[HeaderCount,DataRowsCount];

            //'Next, add non-empty data rows:
            T.SweepTimes = new string[DataRowsCount];
			// The offset i - FirstDataRowIndex gives each line's column in Data and its slot in
			// SweepTimes.
			for (var i = FirstDataRowIndex; i <= LastDataRowIndex; i++)
			{
                // Each kept column index must exist in the row; a shorter row raises an index
                // exception rather than returning false.
                string[] FileLineElements = FileLines[i].Split(CH);
				// A row with an empty first field leaves its slots null.
				if (FileLineElements.Length != 0 && !string.IsNullOrEmpty(FileLineElements[0]))
				{
					// Holds the file's time column for now, so the average sweep estimate below
					// can be taken from it.
					T.SweepTimes[i - FirstDataRowIndex] = FileLineElements[0].Trim();
					for (var j = 0; j < HeaderIndices.Count; j++)
						T.Data[j, i - FirstDataRowIndex] = FileLineElements[HeaderIndices[j]].Trim();
				}
			}

			//'Since TOFWARE exports all data as Absolute sweep times, need to calculate additive sweeptimes
			//'since that is the proper way to use MS_Converter:
			T.SweepTimeType = SweepTimingType.Absolute;
			// The sweep times still hold the file's time column here; every branch of the switch
			// below either overwrites them or keeps them as absolute times.
			var AverageSweepEstimatedFromAbsoluteValues = T.GetAverageSweepFromAbsoluteSweepValues();
            //Round to jitter:
            var Jitter = DataFileFormatsHelper.GetSweepTimeJitter(DataFileFormats.TOFWERK_Tofware_v3);
            // Snaps the estimate to a whole multiple of Jitter. For example, with Jitter 0.000001,
            // an estimate of 0.0001000004 gives 100.0004, which rounds to 100, giving 0.0001.
            AverageSweepEstimatedFromAbsoluteValues = Jitter * Math.Round(AverageSweepEstimatedFromAbsoluteValues / Jitter, 0, MidpointRounding.AwayFromZero);

            //'Now, write this to units sweeps, dwells and jumps:
            T.DwellTimes = new string[HeaderCount];
            // Both arrays are indexed like Headers, one entry per kept isotope column.
            T.JumpTimes = new string[HeaderCount];

            // Any mode other than the two handled values throws instead of returning false.
            switch(TriggeringMode)
            {
                // Tolerance example: with AcquisitionTime 0.0001 s and the default 0.01 percent,
                // the band is 0.0001 ± 0.00000001, so only estimates from 0.00009999 to 0.00010001
                // pass.
                case TriggeringType.InternalContinuous:
                    //If the Average SweepEstimated From Absolute Values deviates from the reported time by more than Percent_Compare_SweepTime then this
                    //is probably not an internal continuous run (most likely an external one). Throw an exception so the user knows this might be the
                    //case and adjust their settings
                    if (AverageSweepEstimatedFromAbsoluteValues < AcquisitionTime - ((Percent_Compare_SweepTime / 100) * AcquisitionTime) ||
                        AverageSweepEstimatedFromAbsoluteValues > AcquisitionTime + (Percent_Compare_SweepTime / 100) * AcquisitionTime)
                        throw new Exception("Average sweep time ("+ AverageSweepEstimatedFromAbsoluteValues.ToString("F9") + "s) does not agree with acquisition time ("+AcquisitionTime.ToString("F9")+"s). Was this file external/single-shot?");

                    // Switches from absolute to additive timing. Every sweep and dwell then takes
                    // the raw microsecond text, and every jump is zero; the rounded estimate
                    // serves only the check above.
                    T.SweepTimeType = SweepTimingType.Additive;
                    T.SweepTimeUnits = ImporterTimeUnits.Microseconds;
                    T.DwellTimeUnits = ImporterTimeUnits.Microseconds;
                    for (var i = 0; i < HeaderCount; i++)
                    {
                        T.JumpTimes[i] = "0";
                        T.DwellTimes[i] = AcquisitionTime_TOF;
                    }
                    for (var i = 0; i < DataRowsCount; i++)
                    {
                        T.SweepTimes[i] = AcquisitionTime_TOF;
                    }
                    break;
                // Keeps the file's absolute row times as seconds, so sweep times are not rewritten
                // here; only dwells and jumps are filled.
                case TriggeringType.ExternalSingleShot:
                    T.SweepTimeType = SweepTimingType.Absolute;
                    T.SweepTimeUnits = ImporterTimeUnits.Seconds;
                    T.DwellTimeUnits = ImporterTimeUnits.Microseconds;
                    for (var i = 0; i < HeaderCount; i++)
                    {
                        T.JumpTimes[i] = "0";
                        T.DwellTimes[i] = AcquisitionTime_TOF;
                    }
                    break;
                default:
                    throw new Exception(string.Format("Unknown triggering type ({0}). Unable to load file.",TriggeringMode.ToString()));
            }

            //Find TIC Section (starting with TotalIonCurrent)
            int TICSectionStart, TICSectionEnd;
            // Searched from the top of the file on its own, independent of where the mass block
            // ended.
            if (!FindDataBlock(FileLines, new string[] { "TotalIonCurrent" }, out TICSectionStart, out TICSectionEnd, out ErrorMessage))
                return false;
            // A single ancillary channel: the key, label, description, timepoint and value arrays
            // are parallel, each of length one.
            T.AncillaryDataKeys = new[] {"TOFWERK-TOTAL-ION-COUNTS"};
			T.AncillaryDataLabels = new[]{"Total Ion Counts (CPS)"};
			T.AncillaryDataDescriptions = new[]{ "" };
			T.AncillaryDataTimepoints = new string[1][];
			T.AncillaryDataValues = new string[1][];

			//'Find first and last line containing data:
			int TIC_FirstDataRowIndex = TICSectionStart + 1;
			int TIC_LastDataRowIndex = TICSectionEnd;
			// Counted the same way as the mass rows, from the line after the marker to the block
			// end.
			int TIC_DataRowsCount = TIC_LastDataRowIndex - TIC_FirstDataRowIndex + 1;
            // For example, 200 mass rows against 199 total-ion rows fails here with both counts in
            // the message.
            if (TIC_DataRowsCount != DataRowsCount)
            {
                ErrorMessage = string.Format("Number of data rows ({0}) does not match number of rows in total ion counts section ({1})",DataRowsCount,TIC_DataRowsCount);
                return false;
            }

			//'Next, extract data.
			//'First, just create the storage space to avoid problems with empty lines:
			T.AncillaryDataTimepoints[0] = new string[TIC_DataRowsCount];
			T.AncillaryDataValues[0] = new string[TIC_DataRowsCount];

			//'Next, add non-empty data rows:
			for (int i = TIC_FirstDataRowIndex; i <= TIC_LastDataRowIndex; i++)
			{
                // Unlike the mass rows, these lines are trimmed before splitting.
                string[] FileLineElements = FileLines[i].Trim().Split(CH);
				if (FileLineElements.Length != 0 && !string.IsNullOrEmpty(FileLineElements[0]))
				{
					T.AncillaryDataTimepoints[0][i - TIC_FirstDataRowIndex] = FileLineElements[0].Trim();
					// DataType can only be Counts or CPS here, because the UnitFlag switch
					// rejected every other flag.
					switch (T.DataType)
                    {
                        case DataValueType.Counts:
                            double TIC_CPS;
                            // Needs at least two fields; a single-field row raises an index
                            // exception.
                            if(!Parsing.TryParseDouble(FileLineElements[1].Trim(), out TIC_CPS))
                            {
                                ErrorMessage = "Unable to parse total ion counts as number.";
                                return false;
                            }
                            // Divides the parsed value by the acquisition time in seconds. For
                            // example, 5 / 0.0001 gives 50000. The "R" format writes the double so
                            // it parses back to the same value.
                            double TIC_Counts = TIC_CPS / AcquisitionTime;
                            T.AncillaryDataValues[0][i - TIC_FirstDataRowIndex] = TIC_Counts.ToString("R");
							break;
                        case DataValueType.CPS:
							// CPS values are copied as text without parsing.
							T.AncillaryDataValues[0][i - TIC_FirstDataRowIndex] = FileLineElements[1].Trim();
                            break;
                    }
				}
			}
			//Get and add data file header type:
			T.HeaderType = HeaderImporterTypes.TofWerk;

			//Add the template:
			Templates = new List<FileTemplate>(1) { T };
			// Cleared because success paths from the helpers may still have set this variable
			// earlier.
			ErrorMessage = "";
			return true;
		}

		/// <summary>
		/// Checks if a string is numeric.
		/// </summary>
		/// <param name="Test">Test string.</param>
		/// <returns>True if numeric.</returns>
		private static bool IsNumeric(string Test)
		{
            // Only a one-character string made of a digit or "." returns true, so "12", "" and "-"
            // all return false.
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
            }
            return false;
		}

        #region Optional Data Retrieval

        /// <summary>
        /// Gets the default mass for a specific species, if any.
        /// </summary>
        /// <param name="Species">Species string in file header.</param>
        /// <returns>Default mass, or zero.</returns>
        public static decimal GetDefaultMass(string Species)
		{
            // Exact, case-sensitive match on the species text; any other text gives 0.
            switch (Species)
            {
                case "BKG":
                    return 220;
                case "Pr++":
                    return (decimal)70.5;
                case "Tb++":
                    return (decimal)79.5;
                case "Ar2":
                    return 80;
                case "Ho++":
                    return (decimal)82.5;
                case "CeO":
                    return 156;
                case "ThO":
                    return 248;
                case "UO":
                    return 254;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Default mass for a given element, if any.
        /// </summary>
        public static int GetDefaultMass(ElementSymbol Element)
        {
            // Symbols not listed in this table return 0.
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
                case ElementSymbol.Mo: return 98;
                case ElementSymbol.Tc: return 98;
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
                case ElementSymbol.Pm: return 145;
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
                case ElementSymbol.Po: return 209;
                case ElementSymbol.At: return 210;
                case ElementSymbol.Rn: return 222;
                case ElementSymbol.Fr: return 223;
                case ElementSymbol.Ra: return 226;
                case ElementSymbol.Ac: return 227;
                case ElementSymbol.Th: return 232;
                case ElementSymbol.Pa: return 231;
                case ElementSymbol.U: return 238;
                default: return 0;
            }
        }

        #endregion

        #region Parsing Helper Methods

        /// <summary>
        /// Returns the first line whose trimmed text starts with any entry of Match, plus the last
        /// line before the next blank line, or the file's last line if no blank line follows.
        /// </summary>
        private static bool FindDataBlock(string[] Lines, string[] Match, out int StartIndex, out int EndIndex, out string ErrorMessage)
        {
            ErrorMessage = "";
            StartIndex = -1;
            EndIndex = -1;
            // The loop stops before the final line, so a marker only on the last line is not
            // found.
            for (int i = 0; i < Lines.GetUpperBound(0); i++)
            {
                foreach (var m in Match)
                {
                    // Case-sensitive prefix test on trimmed text. The first Match entry that fits
                    // ends the inner loop.
                    if (Lines[i].Trim().StartsWith(m))
                    {
                        StartIndex = i;
                        break;
                    }
                }
                // Stops at the first matching line, so later blocks with the same marker are
                // ignored.
                if (StartIndex >= 0)
                {
                    break;
                }
            }
            if (StartIndex < 0)
            {
                ErrorMessage = string.Format("Unable to find data block ({0}) in file.", string.Join("|", Match));
                return false;
            }
            // A line of only whitespace counts as blank and ends the block.
            for (int i = StartIndex + 1; i <= Lines.GetUpperBound(0); i++)
            {
                if (string.IsNullOrEmpty(Lines[i].Trim()) || Lines[i].Trim().Length <= 0)
                {
                    EndIndex = i - 1;
                    break;
                }
            }
            // No blank line after the start means the block runs to the end of the file.
            if (EndIndex < 0)
            {
                EndIndex = Lines.GetUpperBound(0);
            }
            return true;
        }

        /// <summary>
        /// Scans StartIndex to EndIndex inclusive and returns the first hit. The line is not
        /// trimmed, so leading spaces prevent a match.
        /// </summary>
        private static bool FindLine(string[] Lines, int StartIndex, int EndIndex, string Match, out int TargetIndex)
        {
            for (int i = StartIndex; i <= EndIndex; i++)
            {
                if (Lines[i].StartsWith(Match))
                {
                    TargetIndex = i;
                    return true;
                }
            }
            TargetIndex = -1;
            return false;
        }

        /// <summary>
        /// Finds an entry such as "#UnitFlag=" inside the given block range and returns the trimmed
        /// text after it; a missing or blank value returns false with a message naming the entry.
        /// </summary>
        private static bool ExtractHeaderValue(string[] Lines, int BlockStartIndex, int BlockEndIndex, string MatchString, out string HeaderValue, out string ErrorMessage)
        {
            HeaderValue = "";
            //Find the line starting with the match string within the block.
            int TargetIndex;
            if (!FindLine(Lines, BlockStartIndex, BlockEndIndex, MatchString, out TargetIndex))
            {
                ErrorMessage = string.Format("Tofware v3 data files must contain the {0} entry in the header (\"#\") section.", MatchString);
                return false;
            }
            // For "#UnitFlag= 8", cutting the match length leaves " 8", which trims to "8".
            HeaderValue = Lines[TargetIndex].Substring(MatchString.Length).Trim();
            //To be safe, also check that the value isn't empty.
            if (string.IsNullOrEmpty(HeaderValue) | string.IsNullOrWhiteSpace(HeaderValue))
            {
                ErrorMessage = string.Format("Tofware v3 data files must contain the {0} value in the header (\"#\") section.", MatchString);
                return false;
            }
            ErrorMessage = "";
            return true;
        }


        #endregion
    }
}
