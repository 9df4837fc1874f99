/*
 * Parses a tab-separated Neptune export into one FileTemplate. Loading options decide whether a
 * start date and time are read from the ninth and tenth lines, and which format string is stored
 * with them. The "Cycle" header gives the column names up to the first ratio-like column. Data
 * rows follow until a "***" line or a blank line. Each row's second field is a clock time. The
 * sweep offsets from those times are averaged and snapped to a jitter step, and that single value
 * then becomes every sweep time and every dwell time, with all jump times set to zero.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Contains routines to parse Thermo Fisher Neptune data files into templates
    /// </summary>
    public class Import_ThermoFisher_Neptune_v1
    {
        /// <summary>
        /// The default start-time format: day.month.year with a 24-hour clock and seconds.
        /// </summary>
        public static string TimestampFormat_EXP = "dd.MM.yyyy HH:mm:ss";

        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// No timing setup is done here, because the parser already fills in the dwell, jump and
        /// sweep times.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate)
        {
            return true;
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
            /***BEGIN LOADING OPTIONS APPLIED********/
            bool UseDateFromFile = true;
            // Used only as the stored AbsoluteStartTimeFormat. The per-row clock times are parsed
            // with their own fixed format.
            string DateFormat = TimestampFormat_EXP;

            if (DataFileObject.LoadingOptions != null)
            {
                UseDateFromFile = true; //Set default

                // Only an explicit true disables reading the date. A null or false value keeps the
                // default.
                if (
                    (DataFileObject.LoadingOptions.IgnoreTimestampInFile.HasValue)
                    && (DataFileObject.LoadingOptions.IgnoreTimestampInFile.Value == true))
                {
                    UseDateFromFile = false;
                }

                if (!string.IsNullOrEmpty(DataFileObject.LoadingOptions.ForcedDateFormatString))
                {
                    DateFormat = DataFileObject.LoadingOptions.ForcedDateFormatString;
                }

            }
            /***END LOADING OPTIONS APPLIED********/

            Templates = null;

            // All timing values are marked additive in seconds, matching the averaged per-sweep
            // durations stored at the end.
            FileTemplate currentTemplate = new FileTemplate(DataFileFormats.ThermoFisher_Neptune_v1);
            currentTemplate.DataType = DataValueType.CPS;
            currentTemplate.SweepTimeUnits = ImporterTimeUnits.Seconds;
            currentTemplate.SweepTimeType = SweepTimingType.Additive;
            currentTemplate.DwellTimeType = DwellTimingType.Additive;
            currentTemplate.JumpTimeType = JumpTimingType.Additive;

            char separator = '\t';

            //Load and parse file
            string[] fileContents;
            if (!Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out fileContents, out ErrorMessage))
                return false;

            /**** BEGIN DATETIME GRABBING *****/
            if (UseDateFromFile == true)
            {
                // The date is the text after the first colon on the ninth line (index 8). A
                // missing colon throws instead of returning false.
                string dateHeader = fileContents[8].Trim(); //Trim leading and trailing spaces
                int tempIndex = dateHeader.IndexOf(':');
                if (tempIndex < 0) throw new Exception("Unable to extract date stamp from line #9 of datafile.");
                string dateText = dateHeader.Substring(tempIndex + 1);

                string timeHeader = fileContents[9].Trim(); //Trim leading and trailing spaces
                tempIndex = timeHeader.IndexOf(':');
                if (tempIndex < 0) throw new Exception("Unable to extract time stamp from line #10 of datafile.");
                string timeText = timeHeader.Substring(tempIndex + 1);

                // The date and time are joined with a space and stored as text. They are parsed
                // later using AbsoluteStartTimeFormat.
                currentTemplate.AbsoluteStartTime = dateText.Trim() + " " + timeText.Trim();
                currentTemplate.AbsoluteStartTimeFormat = DateFormat;
            }
            /**** END DATETIME GRABBING *****/

            //Extract masses
            string dataHeaderLeader = "Cycle";
            int masterMassHeaderLine = -1;
            // The first line whose trimmed text starts with "Cycle" is taken as the column header.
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
            int numberOfDataColumns = 0;
            for (int i = 0; i < massHeaders.Length; i++)
            {
                // The first header that contains '/', '(' or ')' ends the mass columns. The cycle
                // and time fields are excluded, so the count is i - 2. For example, with Cycle,
                // Time, three masses and then "a/b" at index 5, there are 3 columns. If no such
                // header exists, the count stays 0.
                if (massHeaders[i].Contains("/") | massHeaders[i].Contains("(") | massHeaders[i].Contains(")"))
                { numberOfDataColumns = i - 2; break; }
            }

            currentTemplate.Headers = new string[numberOfDataColumns];
            for (int i = 0; i < numberOfDataColumns; i++) currentTemplate.Headers[i] = massHeaders[i + 2];

            // Data rows begin directly below the header.
            int firstDataLine = masterMassHeaderLine + 1;
            int lastDataLine = -1;
            for (int i = firstDataLine; i <= fileContents.GetUpperBound(0); i++)
            {
                // A line starting with "***", or one holding only commas and whitespace, ends the
                // block.
                if (fileContents[i].StartsWith("***") | fileContents[i].Replace(",", "").Trim().Length <= 0) 
                { lastDataLine = i - 1; break; }
            }

            //Parse
            if (lastDataLine < 0) lastDataLine = fileContents.GetUpperBound(0);
            // The last line is inclusive, so the number of sweeps equals the number of lines in
            // the block.
            int numberOfSweeps = lastDataLine - firstDataLine + 1;
            currentTemplate.Data = new string[numberOfDataColumns, numberOfSweeps];
            currentTemplate.SweepTimes = new string[numberOfSweeps];

            // This is the reference clock time from the first row's second field. The fixed format
            // uses a colon before the milliseconds, and a mismatch throws FormatException.
            string firstLineTimeStamp = fileContents[firstDataLine].Trim().Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
            string timeFormat = "HH:mm:ss:fff";
            DateTime firstSweepTime = DateTime.ParseExact(firstLineTimeStamp, timeFormat, System.Globalization.CultureInfo.InvariantCulture);
            for (int i = firstDataLine; i <= lastDataLine; i++)
            {
                string[] splitLine = fileContents[i].Trim().Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                if ((splitLine.Length == 0) || (string.IsNullOrEmpty(splitLine[0]))) continue;

                if ((i - firstDataLine) <= currentTemplate.SweepTimes.GetUpperBound(0))
                {
                    DateTime thisSweepTimeStamp = DateTime.ParseExact(splitLine[1].Trim(), timeFormat,System.Globalization.CultureInfo.InvariantCulture);
                    // A clock time earlier than the first one is treated as the next day. For
                    // example, 23:59:59:500 followed by 00:00:00:500 gives an offset of 1 s
                    // instead of a negative value.
                    if (thisSweepTimeStamp < firstSweepTime) thisSweepTimeStamp = thisSweepTimeStamp.AddDays(1);
                    // Stores the offset from the first row in seconds with four decimals. These
                    // offsets are the input to the averaging step below.
                    currentTemplate.SweepTimes[i - firstDataLine] = ((thisSweepTimeStamp - firstSweepTime).TotalSeconds).ToString("F4");
                }

                // Mass values start at field index 2, after the cycle and time fields.
                for (int j = 0; j < numberOfDataColumns; j++) currentTemplate.Data[j, i - firstDataLine] = splitLine[j + 2].Trim();
            }

            //Compute average sweep time
            double averageSweepTime = currentTemplate.GetAverageSweepFromAbsoluteSweepValues();
            double sweepTimeJitter = DataFileFormatsHelper.GetSweepTimeJitter(DataFileFormats.ThermoFisher_Neptune_v1);
            // Rounds the average to the nearest multiple of the jitter, with halves rounded away
            // from zero. For example, if the jitter were 0.001, an average of 0.1315 would become
            // 132 steps, or 0.132.
            averageSweepTime = (double)sweepTimeJitter * Math.Round((averageSweepTime / sweepTimeJitter), 0, MidpointRounding.AwayFromZero);
            currentTemplate.DwellTimes = new string[numberOfDataColumns];
            currentTemplate.JumpTimes = new string[numberOfDataColumns];

            for (int i = 0; i < numberOfDataColumns; i++)
            {
                currentTemplate.JumpTimes[i] = "0";
                // Each column's dwell time is the whole averaged sweep time, formatted with the
                // current culture.
                currentTemplate.DwellTimes[i] = averageSweepTime.ToString();
            }

            // Overwrites the offsets computed above. This must come after the averaging step,
            // which reads them.
            for (int i = 0; i < numberOfSweeps; i++) currentTemplate.SweepTimes[i] = averageSweepTime.ToString();
            currentTemplate.HeaderType = HeaderImporterTypes.StandardElementMass;
            Templates = new List<FileTemplate>(1);
            Templates.Add(currentTemplate);
            ErrorMessage = "";
            return true;
        }
    }
}
