/*
 * Reads a comma-separated text export into one template. It checks the first line's signature,
 * optionally takes the start timestamp from the second line, reads CPS or Counts from the seventh,
 * finds the header line beginning "Time," and copies rows up to the first blank one. The per-row
 * times are then averaged and rounded to a multiple of the format's sweep time jitter. That single
 * value replaces every sweep time and becomes every dwell time, with jump times of "0", which
 * leaves InitTimingTemplate nothing to do.
 */
using System;
using System.Collections.Generic;
using LADRlib.Util;

namespace LADRlib.DataIO.Importers
{
    /// <para>Code to parse a DataFile into Templates based upon a ThermoFisher NeptuneFIN2_v1 file format.</para>
    /// <para>This code must NOT reference any UI elements or implement any options.</para>
    public class Import_ThermoFisher_NeptuneFIN2_v1
    {
        /// <summary>
        /// Initializes a template's timing information based upon the rules associated with this template.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate)
        {
            // Timing is fully set by ParseToTemplates, so this only reports success.
            return true;
        }


        /// <para>Attempts to parses a DataFile object into a list of Templates.
        /// The number of templates is determined by this function.</para>
        public static bool ParseToTemplates(
            DataFile DataFileObject,
            out List<FileTemplate> Templates,
            out string ErrorMessage)
        {
            bool ImportAbsoluteTimestamp = true;
            string timestampString = TimestampFormat_FIN2;
            // Without LoadingOptions, the timestamp is imported with TimestampFormat_FIN2.
            // IgnoreTimestampInFile set to true skips the timestamp, and a non-empty
            // ForcedDateFormatString replaces the format.
            if (DataFileObject.LoadingOptions != null)
            {
                ImportAbsoluteTimestamp = true;
                if (DataFileObject.LoadingOptions.IgnoreTimestampInFile.HasValue && DataFileObject.LoadingOptions.IgnoreTimestampInFile.Value) { ImportAbsoluteTimestamp = false; }
                if (!string.IsNullOrEmpty(DataFileObject.LoadingOptions.ForcedDateFormatString)) { timestampString = DataFileObject.LoadingOptions.ForcedDateFormatString; }
            }

            Templates = null;
            FileTemplate Template = new FileTemplate(DataFileFormats.ThermoFisher_NeptuneFIN2_v1, 0);

            Template.DataType = DataValueType.CPS;

            Template.SweepTimeUnits = ImporterTimeUnits.Seconds;
            Template.SweepTimeType = SweepTimingType.Additive;

            Template.DwellTimeType = DwellTimingType.Additive;

            Template.JumpTimeType = JumpTimingType.Additive;

            char Delimiter = ',';

            string[] Lines;
            if (Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out Lines, out ErrorMessage) == false) { return false; }

            if (Lines[0].Trim() != "Thermo Fisher Raw Data")
            {
                ErrorMessage = "First line does not match \"Thermo Fisher Raw Data\". Not a Neptune FIN2 file.";
                return false;
            }
            if (ImportAbsoluteTimestamp)
            {
                Template.AbsoluteStartTime = Lines[1].Trim();
                Template.AbsoluteStartTimeFormat = timestampString;
            }

            // Index 6 is the seventh line, matching the line number in the error message.
            if (Lines[6].Trim() == "CPS") { Template.DataType = DataValueType.CPS; }
            else if (Lines[6].Trim() == "Counts") { Template.DataType = DataValueType.Counts; }
            else { ErrorMessage = "Expected \"CPS\" or \"Counts\" on line #7."; return false; }

            string HeaderLineMatch = "Time,";
            int HeaderIndex = -1;
            for (int i = 0; i < Lines.GetUpperBound(0); i++)
            {
                if (Lines[i].Trim().StartsWith(HeaderLineMatch)) { HeaderIndex = i; break; }
            }
            if (HeaderIndex < 0) { ErrorMessage = "Unable to find header in file."; return false; }



            // RemoveEmptyEntries drops empty fields, so a trailing comma adds no header.
            string[] splitLine = Lines[HeaderIndex].Split(new char[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);

            // The upper bound equals the field count minus one, which leaves out the Time column:
            // "Time,A,B,C" gives 3 headers.
            int NumHeaders = splitLine.GetUpperBound(0);
            Template.Headers = new string[NumHeaders];
            for (int i = 0; i < NumHeaders; i++)
            {
                Template.Headers[i] = splitLine[i + 1];
            }
            int DataListStart = HeaderIndex + 1;
            int DataListEnd = -1;

            // Find where the majority of lines have 0 or zero text.
            for (int i = DataListStart; i <= Lines.GetUpperBound(0); i++)
            {
                // A line holding only commas and whitespace also counts as blank and ends the
                // data.
                if (Lines[i].Replace(",", "").Trim().Length <= 0) { DataListEnd = i - 1; break; }
            }

            if (DataListEnd < 0) { DataListEnd = Lines.GetUpperBound(0); } // Not found so assume the rest of the file is data

            // The end line is inclusive, so the last data row before the blank line is read too.
            int NumDataRows = DataListEnd - DataListStart + 1;
            Template.Data = new string[NumHeaders, NumDataRows];
            Template.SweepTimes = new string[NumDataRows];

            for (int i = DataListStart; i <= DataListEnd; i++)
            {
                // Empty fields are dropped here too, so each value is placed by its position among
                // the row's non-empty fields.
                string[] splitLine1 = Lines[i].Trim().Split(new char[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
                if (splitLine1.Length == 0) { continue; }
                if (string.IsNullOrEmpty(splitLine1[0])) { continue; }

                if ((i - DataListStart) <= Template.SweepTimes.GetUpperBound(0)) { Template.SweepTimes[i - DataListStart] = splitLine1[0].Trim(); }
                for (int h = 1; h <= splitLine1.GetUpperBound(0); h++)
                {
                    Template.Data[h - 1, (i - DataListStart)] = splitLine1[h].Trim();
                }
            }

            // This must run while SweepTimes still holds the times read from the file, before they
            // are overwritten below.
            double FinnigenSweepTime = Template.GetAverageSweepFromAbsoluteSweepValues();
            double FINNIGAN_SWEEP_TIME_JITTER = DataFileFormatsHelper.GetSweepTimeJitter(DataFileFormats.ThermoFisher_NeptuneFIN2_v1);
            // Rounds to the nearest multiple of the jitter, with halves going away from zero; for
            // a jitter of 0.1, an average of 0.262 gives 2.62, which rounds to 3, so about 0.3.
            FinnigenSweepTime = FINNIGAN_SWEEP_TIME_JITTER * Math.Round((FinnigenSweepTime / FINNIGAN_SWEEP_TIME_JITTER), 0, MidpointRounding.AwayFromZero);
            // Each mass gets the rounded sweep time as its dwell time and "0" as its jump time;
            // ToString formats with the current culture.
            Template.DwellTimes = new string[NumHeaders];
            Template.JumpTimes = new string[NumHeaders];
            for (int h = 0; h < NumHeaders; h++)
            {
                Template.JumpTimes[h] = "0";
                Template.DwellTimes[h] = FinnigenSweepTime.ToString();
            }
            // Every row gets the same rounded value, which fits the Additive sweep timing set
            // above.
            for (int i = 0; i < NumDataRows; i++)
            {
                Template.SweepTimes[i] = FinnigenSweepTime.ToString();
            }
            Template.HeaderType = HeaderImporterTypes.StandardElementMass;
            Templates = new List<FileTemplate>(1);
            Templates.Add(Template);
            ErrorMessage = "";
            return true;
        }

        /// <summary>Timestamp format for DateTime.ParseExact for ThermoFisher Neptune FIN2 Files</summary>
        public static string TimestampFormat_FIN2 = "dddd, MMMM dd, yyyy HH:mm:ss";
        /// <summary>Character Entry Format (must be a known subset of UTF8)</summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;
    }
}
