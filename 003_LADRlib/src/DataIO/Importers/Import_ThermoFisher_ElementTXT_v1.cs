/*
 * Reads a tab-separated text export into a single FileTemplate of CPS or count values.
 * ParseToTemplates finds the first line whose trimmed text starts with the trace header and takes
 * every field after the first one as a column header. It reads the value unit from the fifth line
 * and then copies the data block that starts six lines below the header. The first field of each
 * row becomes an absolute sweep time, and the remaining fields fill Data column by column. The
 * file carries no dwell or jump times, so InitTimingTemplate estimates them for a TimingTemplate.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Contains routines to parse ThermoFisher Element txt data into templates
    /// </summary>
    public class Import_ThermoFisher_ElementTXT_v1
    {
        /// <summary>
        /// Decodes the raw file bytes in SimpleTextFileLoader. Because it is a public static field,
        /// changing it affects every later parse.
        /// </summary>
        public static Encoding CharacterEncoding = Encoding.ASCII;

        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            // Returning early avoids a division by zero in the next step and treats a template
            // with no masses as needing no work.
            if (Template.GetNumberOfMasses() <= 0) return true;

            Template.ContainsUnseenEstimatedValues = true;
            // Spreads 95% of the sweep time evenly over the masses. For example, a 0.5 s sweep
            // with 10 masses gives 0.5 * 0.95 / 10 = 0.0475 s per mass.
            double dwelltime = Template.SweepTime * 0.95 / Template.GetNumberOfMasses();
            // Jump times are computed only after the dwell times are set, so a failure here stops
            // before that step.
            if (!Template.SetUniformDwellTime(dwelltime)) return false;
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
        }

        /// <summary>
        /// Parses the data from a datafile object into templates
        /// </summary>
        /// <param name="DataFileObject">Datafile to parse</param>
        /// <param name="Templates">List of templates extracted from datafiles</param>
        /// <param name="ErrorMessage">Error message returned if there is a problem</param>
        /// <returns>True is successful</returns>
        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            Templates = null;

            // The default CPS type is replaced once the fifth line is read. Sweep times are
            // absolute seconds, and dwell and jump times are marked absent.
            FileTemplate currentTemplate = new FileTemplate(DataFileFormats.ThermoFisher_ElementTXT_v1);
            currentTemplate.DataType = DataValueType.CPS;
            currentTemplate.SweepTimeUnits = ImporterTimeUnits.Seconds;
            currentTemplate.SweepTimeType = SweepTimingType.Absolute;
            currentTemplate.DwellTimeType = DwellTimingType.Absent;
            currentTemplate.JumpTimeType = JumpTimingType.Absent;

            char separator = '\t';

            //Load and parse file
            string[] fileContents;
            if (!Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out fileContents, out ErrorMessage))
                return false;

            //Extract masses
            string dataHeaderLeader = "Trace for Mass:";
            int masterMassHeaderLine = -1;
            // The first matching line is used as the header.
            for (int i = 0; i < fileContents.GetUpperBound(0); i++)
            {
                if (fileContents[i].Trim().StartsWith(dataHeaderLeader))
                {
                    masterMassHeaderLine = i;
                    break;

                }
            }

            if (masterMassHeaderLine < 0)
            {
                ErrorMessage = "Unable to find header in file.";
                return false;
            }

            string[] massHeaders = fileContents[masterMassHeaderLine].Split(new char[]{separator}, StringSplitOptions.RemoveEmptyEntries);
            // GetUpperBound is Length - 1, so the leading label field is dropped. For example, a
            // label plus 3 masses gives 4 fields, 3 columns and headers taken from indices 1 to 3.
            int numberOfDataColumns = massHeaders.GetUpperBound(0);
            currentTemplate.Headers = new string[numberOfDataColumns];
            for (int i = 0; i < numberOfDataColumns; i++) currentTemplate.Headers[i] = massHeaders[i + 1];

            //Extract data type
            string[] dataType = fileContents[4].Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);

            // Field index 1 of the fifth line sets the unit for the whole file, and the loop below
            // requires every later field to match it.
            if(dataType[1] == "[cps]")
                currentTemplate.DataType = DataValueType.CPS;
            else if (dataType[1] == "[counts]")
                currentTemplate.DataType = DataValueType.Counts;
            else
            {
                ErrorMessage = "Expected \"[cps]\" or \"[counts]\" on line #5.";
                return false; 
            }

            for (int i = 2; i < dataType.Length; i++)
            {
                if(dataType[i] != dataType[1])
                {
                    ErrorMessage = "Format does not support mixed data types (counts or CPS) on different columns.";
                    return false;
                }
            }

            // The data block starts six lines after the header line.
            int firstDataLine = masterMassHeaderLine + 6;
            int lastDataLine = -1;
            for (int i = firstDataLine; i <= fileContents.GetUpperBound(0); i++)
            {
                // A line that holds only commas and whitespace ends the block, and the line before
                // it is the last data row. With no such line, the block runs to the end of the
                // file.
                if (fileContents[i].Replace(",", "").Trim().Length <= 0)
                {
                    lastDataLine = i - 1;
                    break;
                }
            }

            //Parse
            if (lastDataLine < 0) lastDataLine = fileContents.GetUpperBound(0);
            // The last line is inclusive, giving one sweep for each line in the block.
            int numberOfSweeps = lastDataLine - firstDataLine + 1;
            // Data is indexed [column, sweep], with one sweep per line of the block.
            currentTemplate.Data = new string[numberOfDataColumns, numberOfSweeps];
            currentTemplate.SweepTimes = new string[numberOfSweeps];
            // Preset so the first sweep has a time even if its row is skipped below.
            currentTemplate.SweepTimes[0] = "0.000";

            for (int i = firstDataLine; i <= lastDataLine; i++)
            {
                string[] splitLine = fileContents[i].Trim().Split(new char[]{separator}, StringSplitOptions.RemoveEmptyEntries);
                // Rows without a first field are skipped, which leaves their Data and SweepTimes
                // slots null.
                if ((splitLine.Length == 0) || (string.IsNullOrEmpty(splitLine[0]))) continue;

                if ((i - firstDataLine) <= currentTemplate.SweepTimes.GetUpperBound(0))
                    currentTemplate.SweepTimes[i - firstDataLine] = splitLine[0].Trim();

                // Field j goes into column j - 1, so a row must have at most one field more than
                // there are headers.
                for (int j = 1; j <= splitLine.GetUpperBound(0); j++) currentTemplate.Data[j - 1, i - firstDataLine] = splitLine[j].Trim();
            }
            currentTemplate.HeaderType = HeaderImporterTypes.Element;
            Templates = new List<FileTemplate>(1);
            Templates.Add(currentTemplate);
            // An empty message signals success to the caller.
            ErrorMessage = "";
            return true;
            
        }
    }
}
