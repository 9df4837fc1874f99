using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LADRlib.DataIO;
using LADRlib.Util;

namespace LADRlib.DataIO.Importers
{
    public class Import_Agilent_ChemStation_v1
    {
        public static Encoding CharacterEncoding = System.Text.Encoding.ASCII;

        /// <summary>
        /// Spreads 95% of the sweep time evenly over the masses as an estimated dwell, then derives
        /// jump time from the settling time. Returns true without changing anything when there are
        /// no masses.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            if (Template.GetNumberOfMasses() <= 0)
                return true; //not enough masses


            //Assume sweep time is constant, and set a uniform dwell time from it.
            double totalMassSweepTime = Template.SweepTime * 0.95;
            // Marks the template because the dwell below is estimated, not read from the file.
            Template.ContainsUnseenEstimatedValues = true;
            // For example, a 1.0 s sweep with 10 masses gives 0.95 / 10 = 0.095 s per mass.
            double dwell = totalMassSweepTime / Template.GetNumberOfMasses();
            if (!Template.SetUniformDwellTime(dwell))
                return false;

            //Now compute the jump time since that won't need any timestamps.
            if (!Template.ComputeJumpTime_Proportional(SettlingTime_ms))
                return false;

            return true;
        }

        /// <summary>
        /// Builds one template from a file whose header row starts with "Time [Sec]". Returns false
        /// with a message if the file cannot be loaded or the header is missing.
        /// </summary>
        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            // Set before any early return, so callers see null rather than a stale list on
            // failure.
            Templates = null; //Need to set now in case we return early with a failure.

            //Create a new template structure
            FileTemplate Template = new FileTemplate(DataFileFormats.Agilent_ChemStation_v1, 0);
            Template.SweepTimeUnits = ImporterTimeUnits.Seconds;
            Template.SweepTimeType = SweepTimingType.Absolute;
            Template.DwellTimeType = DwellTimingType.Absent;
            Template.JumpTimeType = JumpTimingType.Absent;
            char DelimChar = ',';

            //Load the file
            if (!Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out string[] FileContentsByLine, out ErrorMessage))
                return false;

            //Look for the start of the data
            string HeaderLeader = "Time [Sec]";
            int FirstDataLine = -1;
            for (int i = 0; i < FileContentsByLine.Length; i++)
            {
                if (FileContentsByLine[i].Trim().StartsWith(HeaderLeader))
                {
                    FirstDataLine = i;
                    break;
                }
            }
            if (FirstDataLine < 0)
            {
                ErrorMessage = "Unable to find header in file. Looking for: \"" + HeaderLeader + "\"";
                return false;
            }

            //Parse the data type from the file.
            Template.DataType = DataValueType.Counts;
            string Sig1 = "Intensity Vs Time";
            for (int i = 0; i < FirstDataLine; i++)
            {
                if (FileContentsByLine[i].Trim().StartsWith(Sig1))
                {
                    // CPS is checked first, so a line mentioning both is read as CPS.
                    if (FileContentsByLine[i].Trim().Contains("CPS"))
                        Template.DataType = DataValueType.CPS;
                    else if (FileContentsByLine[i].Trim().Contains("Counts"))
                        Template.DataType = DataValueType.Counts;
                    break;
                }
            }


            //Parse the absolute start time and timestamp format
            //The date can often be parsed without knowing the format, but not always, so we force this.
            //Given that this is a c# implementation of a Python script, force US_EN time format.
            bool useFileTimestamp = false;
            var TimestampFormat = Import_Agilent_MassHunter_v1.TimestampFormat_US_en;
            // The file timestamp is used only when loading options exist and do not ask to ignore
            // it.
            if (DataFileObject.LoadingOptions != null)
            {
                useFileTimestamp = true;
                if (DataFileObject.LoadingOptions.IgnoreTimestampInFile.HasValue && DataFileObject.LoadingOptions.IgnoreTimestampInFile.Value)
                    useFileTimestamp = false;
                if (!String.IsNullOrEmpty(DataFileObject.LoadingOptions.ForcedDateFormatString))
                    TimestampFormat = DataFileObject.LoadingOptions.ForcedDateFormatString;
            }
            if (useFileTimestamp)
            {
                Template.AbsoluteStartTimeFormat = TimestampFormat;

                //Exact string "\r\nAcquired: 7/26/2018 12:36:11 PM using AcqMethod MSMS_LowRes_Dwell_4ms-110ms_250+6_100e_1_1Transits-150-2200mz -repeats.m"
                for (int i = 0; i < FirstDataLine; i++)
                {
                    if (FileContentsByLine[i].Trim().StartsWith("Acquired"))
                    {
                        string line = FileContentsByLine[i].Trim();
                        // The first ':' is the one after "Acquired", so the substring runs from
                        // there to "using" and keeps the time's own colons. For example,
                        // "Acquired: 7/26/2018 12:36:11 PM using ..." gives "7/26/2018 12:36:11
                        // PM".
                        int date_start = line.IndexOf(':');
                        int date_end = line.IndexOf("using");
                        // Throws instead of returning false, so callers must handle the exception
                        // as well as the false result.
                        if (date_start < 0) throw new Exception("Unable to extract timestamp from datafile.");
                        if (date_end < 0) throw new Exception("Unable to extract timestamp from datafile.");
                        string date_string = line.Substring(date_start + 1, date_end - date_start - 1);
                        Template.AbsoluteStartTime = date_string.Trim();
                        break;
                    }
                }
            }

            //Parse the headers.
            string[] HeaderParts = FileContentsByLine[FirstDataLine].Split(DelimChar);
            // The upper bound is one less than the column count, and column 0 is time. So "Time
            // [Sec],A,B" gives 2 masses.
            int NumMasses = HeaderParts.GetUpperBound(0);
            Template.Headers = new string[NumMasses];
            for (int i = 0; i < NumMasses; i++)
            {
                Template.Headers[i] = HeaderParts[i + 1];
            }


            //Check to see if there are any blank lines at the end of the data.
            int LastDataLine = -1;
            for (int i = FirstDataLine + 1; i <= FileContentsByLine.GetUpperBound(0); i++)
            {
                // A row with only commas and whitespace ends the data, and anything after it is
                // ignored.
                if (FileContentsByLine[i].Replace(",", "").Trim().Length <= 0)
                {
                    //This is the first empty line that contains just commas.
                    LastDataLine = i - 1;
                    break;
                }
            }
            //If not, just extend the last line to the end of the file.
            if (LastDataLine < 0)
                LastDataLine = FileContentsByLine.GetUpperBound(0);

            // Counts the data rows between the header and LastDataLine. For example, a header at
            // row 5 and data to row 9 gives 4 sweeps.
            int NumSweeps = LastDataLine - FirstDataLine;
            Template.Data = new string[NumMasses, NumSweeps];

            // Holds one more entry than there are sweeps. Index 0 is a fixed "0.000" origin, and
            // data row k lands at index k.
            Template.SweepTimes = new string[NumSweeps + 1];
            Template.SweepTimes[0] = "0.000";
            for (int i = FirstDataLine + 1; i <= LastDataLine; i++)
            {
                string[] LineParts = FileContentsByLine[i].Split(DelimChar);
                if (i - FirstDataLine <= Template.SweepTimes.GetUpperBound(0)) //skip the 0th element, we've already set it.
                    Template.SweepTimes[i - FirstDataLine] = LineParts[0].Trim();
                for (int j = 1; j <= LineParts.GetUpperBound(0); j++)
                {
                    // Column j holds mass j-1, and the sweep index starts at 0 for the first row
                    // after the header.
                    Template.Data[j - 1, i - (FirstDataLine + 1)] = LineParts[j].Trim();
                }
            }

            //Finish off the template structure
            Template.HeaderType = HeaderImporterTypes.AgilentQQQ;
            Templates = new List<FileTemplate>(1);
            Templates.Add(Template);
            ErrorMessage = "";
            return true;
        }



    }
}
