using System;
using System.Collections.Generic;
using LADRlib.Util;
using LADRlib.Misc;
using LADRlib.Chem;
using System.IO;

namespace LADRlib.DataIO.Importers
{
	/// <summary>
	/// TofWerk Tofware v2 data file importer.
	/// </summary>
	/// <remarks>Check AllowImports in DataIO.DataFilesFormats.vb!</remarks>
	public class Import_TOFWERK_Tofware_v2
	{
		/// <summary>
		/// Default character encoding for parsing.
		/// </summary>
		public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;

        /// <summary>
        /// Default timestamp format for parsing.
        /// </summary>
        public static string TimestampFormat_TOF = "yyyy.MM.dd HH:mm:ss";


		/// <summary>
		/// Extracts templates with time data from the raw text.
		/// </summary>
		/// <param name="Template">Template.</param>
		/// <param name="FileTemplate">File template.</param>
		/// <returns>True if successful.</returns>
		public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate)
		{
			//'Doesn't have any timing data...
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
            #region Loading Options
            var ImportTimestampFromFile = true;
            var TOF_TimeStamp_Format = TimestampFormat_TOF;
            if (DataFileObject.LoadingOptions != null)
            {
                ImportTimestampFromFile = true;
                if (DataFileObject.LoadingOptions.IgnoreTimestampInFile.HasValue)
                {
                    if (DataFileObject.LoadingOptions.IgnoreTimestampInFile.Value)
                    {
                        ImportTimestampFromFile = false;
                    }
                }
                if (!string.IsNullOrEmpty(DataFileObject.LoadingOptions.ForcedDateFormatString))
                {
                    TOF_TimeStamp_Format = DataFileObject.LoadingOptions.ForcedDateFormatString;
                }
            }
            #endregion

            Templates = null;

            //'Next, set up format parameters:
            var T = new FileTemplate(DataFileFormats.TOFWERK_Tofware_v2);
			T.DataType = DataValueType.Counts;

			if (ImportTimestampFromFile)
			{
                //'2018.8.24_16-30-45_2018.08.24_16h30m45s_FB1_avg.txt
                var FileParts = Path.GetFileNameWithoutExtension(DataFileObject.Filename).Split('_');
				if (FileParts.Length > 2)
				{
					//'Check if the Part at index Length-2 looks like our Timestamp:
                    var PartialTimestamp = FileParts[FileParts.Length - 2];
                    //'Prefer ours if it matches:
                    if (PartialTimestamp.Length == 20)
                    {
                        // Replaces "h" and "m" with ":", drops "s" and turns "-" into a space, so
                        // the text fits the "yyyy.MM.dd HH:mm:ss" default format.
                        T.AbsoluteStartTime = PartialTimestamp.Replace("h", ":").Replace("m", ":").Replace("s", "").Replace("-", " ");
                        T.AbsoluteStartTimeFormat = TOF_TimeStamp_Format;
                    }
				}
			}

			//'Next, set up format parameters:
			T.SweepTimeUnits = ImporterTimeUnits.Seconds;
			T.SweepTimeType = SweepTimingType.Additive;
			T.DwellTimeType = DwellTimingType.Additive;
			T.JumpTimeType = JumpTimingType.Additive;
			var CH = (char)44; //ASC(",")
			string[] FileLines;

			//'Load raw text to a string array:
			if (!LADRlib.Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out FileLines, out ErrorMessage))
                return false;

			//'Next, find the header line; the last matching one is used:
			var UniqueSectionStarts = new string[] { "integr,", "integr_time," }; //'There may be a few. They're all similar, but we don't have to match them exactly.
			int FirstDataRowIndex = -1;
			// There is no break after a match, so the last matching line in the file wins; the
			// last line itself is never checked.
			for (int i = 0; i < FileLines.GetUpperBound(0); i++)
			{
                foreach (var u in UniqueSectionStarts)
                {
                    if (FileLines[i].Trim().StartsWith(u))
                    {
					FirstDataRowIndex = i;
                        break;
					}
				}
			}
			if (FirstDataRowIndex < 0)
			{
				ErrorMessage = "Unable to find header in file.";
                return false;
			}

			//'First, extract headers:
			var HeaderIndices = new List<int>();
            var FoundIsotopes = new List<Isotope>();
			string[] FileLineFields = FileLines[FirstDataRowIndex].Split(CH);
			for (var i = 1; i <= FileLineFields.GetUpperBound(0); i++)
			{
                Isotope ImportedIsotope = HeaderImporter.Process(FileLineFields[i], HeaderImporterTypes.TofWerk);
                if (ImportedIsotope != null)
                {
                    if (!FoundIsotopes.Contains(ImportedIsotope))
                    {
                        FoundIsotopes.Add(ImportedIsotope);
                        HeaderIndices.Add(i);
                    }
                }
			}
            //'Add them:
			var HeaderCount = HeaderIndices.Count;
            T.Headers = new string[HeaderCount];
            for (var i = 0; i < HeaderIndices.Count; i++)
            {
                T.Headers[i] = FileLineFields[HeaderIndices[i]];
            }

			//'Now find the last data row. It's the first blank line (could be empty, or start with NL/CR/LF), or non-numeric entry, after the first one.
			var DataFirstLineIndex = FirstDataRowIndex + 1;

			var DataLastLineIndex = -1;
			for (var i = DataFirstLineIndex; i <= FileLines.GetUpperBound(0); i++)
			{
				// A row ends the block if it is blank or starts with anything other than a digit
				// or ".", so a row with a leading minus sign also ends it.
				if (string.IsNullOrEmpty(FileLines[i].Trim()) || FileLines[i].Trim().Length <=0 || !(IsNumeric(FileLines[i].Trim().Substring(0, 1))))
				{
					DataLastLineIndex = i - 1;
					break;
				}
			}
			if (DataLastLineIndex < 0)
				DataLastLineIndex = FileLines.GetUpperBound(0);

			// This is the number of rows from DataFirstLineIndex to DataLastLineIndex, and the
			// loop below reads up to and including DataLastLineIndex.
			var DataRowsCount = DataLastLineIndex - DataFirstLineIndex + 1;

			//'Next, extract data.
			//'First, just create the storage space to avoid problems with empty lines:
            T.Data = new string[HeaderCount,DataRowsCount];

            //'Next, add non-empty data rows:
            T.SweepTimes = new string[DataRowsCount];
            // With no data rows this array is empty, so the first entry is only set when a
            // row exists.
            if (DataRowsCount > 0)
                T.SweepTimes[0] = "0.000";
			for (int i = DataFirstLineIndex; i <= DataLastLineIndex; i++)
			{
                string[] FileLineElements = FileLines[i].Trim().Split(CH);
				if (FileLineElements.Length != 0 && !string.IsNullOrEmpty(FileLineElements[0]))
				{
                    if ((i - DataFirstLineIndex) <= T.SweepTimes.GetUpperBound(0))
                    {
                        T.SweepTimes[i - DataFirstLineIndex] = FileLineElements[0].Trim();
                    }
					for (var j = 0; j < HeaderIndices.Count; j++)
						T.Data[j, i - DataFirstLineIndex] = FileLineElements[HeaderIndices[j]].Trim();
				}
            }

			//'Estimate the average sweep from the absolute timestamps:
			var AverageSweepEstimatedFromAbsoluteValues = T.GetAverageSweepFromAbsoluteSweepValues();
            //Round to jitter:
            var Jitter = DataFileFormatsHelper.GetSweepTimeJitter(DataFileFormats.TOFWERK_Tofware_v2);
            AverageSweepEstimatedFromAbsoluteValues = Jitter * Math.Round(AverageSweepEstimatedFromAbsoluteValues / Jitter, 0, MidpointRounding.AwayFromZero);

            //'Now write it to each dwell, jump, and sweeptime explicitly:
            T.DwellTimes = new string[HeaderCount];
            T.JumpTimes = new string[HeaderCount];
            for (var i = 0; i < HeaderCount; i++)
            {
                T.JumpTimes[i] = "0";
                // Dwell and sweep both take the rounded average in seconds from the double's
                // default ToString, replacing the per-row times read above.
                T.DwellTimes[i] = AverageSweepEstimatedFromAbsoluteValues.ToString();
            }
            for (var i = 0; i < DataRowsCount; i++)
            {
                T.SweepTimes[i] = AverageSweepEstimatedFromAbsoluteValues.ToString();
            }

			//Get and add data file header type:
			T.HeaderType = HeaderImporterTypes.TofWerk;

			//Add the template:
			Templates = new List<FileTemplate>(1) { T };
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
	}
}
