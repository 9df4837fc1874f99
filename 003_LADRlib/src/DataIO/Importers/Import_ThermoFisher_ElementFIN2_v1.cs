using System;
using System.Collections.Generic;
using LADRlib.Util;

namespace LADRlib.DataIO.Importers
{
    /// <para>Code to parse a DataFile into Templates based upon a ThermoFisher ElementFIN2_v1 file format.</para>
    /// <para>This code must NOT reference any UI elements or implement any options.</para>
    public class Import_ThermoFisher_ElementFIN2_v1
    {
        /// <summary>
        /// Initializes a template's timing information based upon the rules associated with this template.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            // Quite a lot of the following is arbitrary because this instrument/file has no timing information.

            if (Template.GetNumberOfMasses() <= 0) { return true; }

            // Each Mass is treated as a separate template, and the Sweep time is the time for the scan, presumbably for all masses.
            // Estimate the dwell time by dividing the sweepTime equally among the masses. Note this means there is zero jump time EVEN at mass switching and so the very
            // first data can be kinda noisey.
            Template.ContainsUnseenEstimatedValues = true;
            // 95% of the sweep is shared equally among the masses, e.g. 1.0 s over 4 masses gives
            // 0.2375 s each.
            double dwellTime = Template.SweepTime * 0.95 / Template.GetNumberOfMasses();
            if (Template.SetUniformDwellTime(dwellTime) == false) { return false; }

            // Estimate the jump time based upon the settling time (note I have NO idea whether this is sensible)
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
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
            if (DataFileObject.LoadingOptions != null)
            {
                // Without options the file timestamp is imported using the FIN2 format.
                ImportAbsoluteTimestamp = true;
                if (DataFileObject.LoadingOptions.IgnoreTimestampInFile.HasValue && DataFileObject.LoadingOptions.IgnoreTimestampInFile.Value) { ImportAbsoluteTimestamp = false; }
                if (!string.IsNullOrEmpty(DataFileObject.LoadingOptions.ForcedDateFormatString)) { timestampString = DataFileObject.LoadingOptions.ForcedDateFormatString; }
            }

            Templates = null;
            FileTemplate Template = new FileTemplate(DataFileFormats.ThermoFisher_ElementFIN2_v1, 0);

            Template.DataType = DataValueType.CPS;

            Template.SweepTimeUnits = ImporterTimeUnits.Seconds;
            Template.SweepTimeType = SweepTimingType.Absolute;

            Template.DwellTimeType = DwellTimingType.Absent;

            Template.JumpTimeType = JumpTimingType.Absent;

            char Delimiter = ',';

            string[] Lines;
            if (Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out Lines, out ErrorMessage) == false) { return false; }

            // Lines 1 and 6 are read by fixed position below, so the file must begin with this
            // exact banner.
            if (Lines[0].Trim() != "Finnigan MAT ELEMENT Raw Data")
            {
                ErrorMessage = "First line does not match \"Finnigan MAT ELEMENT Raw Data\". Not an Element FIN2 file.";
                return false;
            }

            if (ImportAbsoluteTimestamp)
            {
                Template.AbsoluteStartTime = Lines[1].Trim();
                Template.AbsoluteStartTimeFormat = timestampString;
            }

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

            string[] splitLine = Lines[HeaderIndex].Split(new char[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);

            // Empty fields are dropped, so the header count excludes only the leading time column.
            int NumHeaders = splitLine.GetUpperBound(0);
            Template.Headers = new string[NumHeaders];
            for (int i = 0; i < NumHeaders; i++)
            {
                Template.Headers[i] = splitLine[i + 1]; // Column 0 contains the time values
            }
            int DataListStart = HeaderIndex + 1;
            int DataListEnd = -1;

            // Find where the majority of lines have 0 or zero text.
            for (int i = DataListStart; i <= Lines.GetUpperBound(0); i++)
            {
                if (Lines[i].Replace(",", "").Trim().Length <= 0) { DataListEnd = i - 1; break; }
            }

            if (DataListEnd < 0) { DataListEnd = Lines.GetUpperBound(0); } // Not found so assume the rest of the file is data

            // The end index is inclusive, so the last data row before the blank line is read. Zero
            // rows makes the next assignment throw.
            int NumDataRows = DataListEnd - DataListStart + 1;
            Template.Data = new string[NumHeaders, NumDataRows];
            Template.SweepTimes = new string[NumDataRows];
            // This value is overwritten by the first data row that is not skipped.
            Template.SweepTimes[0] = "0.000"; // Fix from Finnigan, no more matter for the element data

            for (int i = DataListStart; i <= DataListEnd; i++)
            {
                string[] splitLine1 = Lines[i].Trim().Split(new char[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
                if (splitLine1.Length == 0) { continue; }
                if (string.IsNullOrEmpty(splitLine1[0])) { continue; }

                if ((i - DataListStart) <= Template.SweepTimes.GetUpperBound(0)) { Template.SweepTimes[i - DataListStart] = splitLine1[0].Trim(); }
                for (int h = 1; h <= splitLine1.GetUpperBound(0); h++)
                {
                    Template.Data[h - 1, (i - DataListStart)] = splitLine1[h].Trim();
                }
            }
            Template.HeaderType = HeaderImporterTypes.Element;
            Templates = new List<FileTemplate>(1);
            Templates.Add(Template);
            ErrorMessage = "";
            return true;
        }

        /// <summary>Timestamp format for DateTime.ParseExact for ThermoFisher Element FIN2 Files</summary>
        public static string TimestampFormat_FIN2 = "dddd, MMMM dd, yyyy HH:mm:ss";
        /// <summary>Character Entry Format (must be a known subset of UTF8)</summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;
    }
}
