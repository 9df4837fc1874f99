/*
 * Parses a comma-separated export into one FileTemplate, but only after the machine configuration
 * line is found to name "iCAP TQ". The first line supplies an entry name from the text before its
 * first colon. Unless the loading options say to ignore it, that line also supplies a start
 * timestamp from between the first colon and the first semicolon. The line starting with "Time,"
 * gives the mass names, and the next line holds a dwell time for each column. Data rows follow
 * until a line with only commas and whitespace, and each row's first field is an absolute sweep
 * time. InitTimingTemplate only computes proportional jump times, since the file already provides
 * the dwell times.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LADRlib.DataIO.Importers
{
    public class Import_ThermoFisher_iCAPTQQtegra_v1
    {
        /// <summary>
        /// A day-first date with a 12-hour clock and an AM/PM designator.
        /// </summary>
        public static string TimestampFormat_AU_en = "dd/MM/yyyy hh:mm:ss tt";
        /// <summary>
        /// A month-first date with a 12-hour clock and an AM/PM designator.
        /// </summary>
        public static string TimestampFormat_US_en = "MM/dd/yyyy hh:mm:ss tt";

        public static Encoding CharacterEncoding = Encoding.ASCII;

        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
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
            /***BEGIN LOADING OPTIONS APPLIED********/
            bool UseDateFromFile = true;
            // The default format is read from the sibling Qtegra importer's US field, not from
            // this class's own field.
            string DateFormat = Import_ThermoFisher_iCAPQtegra_v1.TimestampFormat_US_en;

            if (DataFileObject.LoadingOptions != null)
            {
                UseDateFromFile = true; //Set default

                // Only an explicit true skips reading the timestamp. A forced format string
                // replaces only the stored format.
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

            // Sweep times are absolute seconds and dwell times are additive. Jump times are absent
            // and are later derived in InitTimingTemplate.
            FileTemplate currentTemplate = new FileTemplate(DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1);
            currentTemplate.DataType = DataValueType.CPS;
            currentTemplate.SweepTimeUnits = ImporterTimeUnits.Seconds;
            currentTemplate.SweepTimeType = SweepTimingType.Absolute;
            currentTemplate.DwellTimeType = DwellTimingType.Additive;
            currentTemplate.JumpTimeType = JumpTimingType.Absent;

            char separator = ',';

            //Load and parse file
            string[] fileContents;
            if (!Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out fileContents, out ErrorMessage))
                return false;

            /**** BEGIN TILE EXTRACT *****/
            string[] temp = fileContents[0].Split(new char[] { ':' }, StringSplitOptions.None);
            // The entry name is taken from the text before the first colon, but only when that
            // text is not blank.
            if ((temp.Length != 0) && (!string.IsNullOrEmpty(temp[0])) && (!string.IsNullOrWhiteSpace(temp[0])))
                currentTemplate.FileEntryName = temp[0].Trim();
            /**** END TILE EXTRACT *****/


            /**** BEGIN DATETIME GRABBING *****/
            if (UseDateFromFile == true)
            {
                // The timestamp is the text between the first colon and the first semicolon, so
                // "name:stamp;exp" gives "stamp". If either mark is missing, an exception is
                // thrown instead of returning false.
                string dateHeader = fileContents[0].Trim();
                int tempIndex = dateHeader.IndexOf(':');
                int colonPosAfterDate = dateHeader.IndexOf(";"); //iCAPs have <FileName>:<Date>;ExpName
                if (tempIndex < 0) throw new Exception("Unable to extract timestamp from first line of datafile.");
                if (colonPosAfterDate < 0) throw new Exception("Unable to extract timestamp from first line of datafile.");
                string timestampText = dateHeader.Substring(tempIndex + 1, colonPosAfterDate - tempIndex - 1);
                currentTemplate.AbsoluteStartTime = timestampText.Trim();
                currentTemplate.AbsoluteStartTimeFormat = DateFormat;
            }
            /**** END DATETIME GRABBING *****/

            /**** BEGIN MACHINE INFORMATION *****/
            string masterMachineHeader = "Configuration:Machine";
            int machineHeaderLine = -1;
            // Locates the machine configuration line, which is required before any data is read.
            for (int i = 0; i < fileContents.GetUpperBound(0); i++)
            {
                if (fileContents[i].Trim().StartsWith(masterMachineHeader))
                {
                    machineHeaderLine = i;
                    break;

                }            
            }

            if (machineHeaderLine < 0)
            {
                ErrorMessage = "Unable to find machine configuration in datafile.";
                return false;
            }

            // Other models are rejected with a message that points the user to the other Qtegra
            // format.
            if (!fileContents[machineHeaderLine].Contains("iCAP TQ"))
            {
                ErrorMessage = "Unable to match \"iCAP TQ\" to machine configuration in datafile. Please load iCAP Q or iCAP RQ data files using the \"iCAP Qtegra\" datafile format.";
                return false;
            }
            
            /**** END MACHINE INFORMATION *****/

            //Extract masses
            string dataHeaderLeader = "Time,"; //must lead fileentry with Time, so quotes will not interfere.
            // The first line whose trimmed text starts with "Time," is the mass header.
            int masterMassHeaderLine = -1;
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
            // The leading Time field is dropped, so "Time,a,b,c" gives 3 columns with headers a, b
            // and c.
            int numberOfDataColumns = massHeaders.GetUpperBound(0);
            currentTemplate.Headers = new string[numberOfDataColumns];
            for (int i = 0; i < numberOfDataColumns; i++) currentTemplate.Headers[i] = massHeaders[i + 1];


            //Extract dwell times
            string[] dataDwellTimes = fileContents[masterMassHeaderLine + 1].Split(new char[] { separator });
            // The dwell line is split without removing empty entries, so each field stays aligned
            // with its header.
            currentTemplate.DwellTimes = new string[numberOfDataColumns];
            for (int i = 0; i < numberOfDataColumns; i++)
            {
                // Keeps the first ';' segment of the field and takes the text after its first '='.
                // For example, "x=0.01;y=2" gives "0.01". A segment without '=' throws
                // IndexOutOfRangeException.
                string[] tempString = dataDwellTimes[i+1].Split(new char[] { ';' })[0].Split(new char[]{'='}); //extract timing from in between time+ticks is between start/stop
                currentTemplate.DwellTimes[i] = tempString[1].Trim();
            }

            // Data begins two lines below the header, skipping the dwell-time line.
            int firstDataLine = masterMassHeaderLine + 2;
            int lastDataLine = -1;
            for (int i = firstDataLine; i <= fileContents.GetUpperBound(0); i++)
            {
                // A line that holds only commas and whitespace ends the data block.
                if (fileContents[i].Replace(",", "").Trim().Length <= 0)
                {
                    lastDataLine = i - 1;
                    break;
                }
            }

            //Parse
            if (lastDataLine < 0) lastDataLine = fileContents.GetUpperBound(0);
            // The last line is included in the count and in the loop below, so a block from
            // line 10 to line 14 yields 5 sweeps.
            int numberOfSweeps = lastDataLine - firstDataLine + 1;
            currentTemplate.Data = new string[numberOfDataColumns, numberOfSweeps];
            currentTemplate.SweepTimes = new string[numberOfSweeps];
            // Preset so the first sweep has a time even if its row is skipped below.
            currentTemplate.SweepTimes[0] = "0.000";

            for (int i = firstDataLine; i <= lastDataLine; i++)
            {
                string[] splitLine = fileContents[i].Trim().Split(new char[]{separator}, StringSplitOptions.RemoveEmptyEntries);
                // Rows without a first field are skipped, which leaves their slots null.
                if ((splitLine.Length == 0) || (string.IsNullOrEmpty(splitLine[0]))) continue;

                if ((i - firstDataLine) <= currentTemplate.SweepTimes.GetUpperBound(0))
                    currentTemplate.SweepTimes[i - firstDataLine] = splitLine[0].Trim();

                // Field j goes into column j - 1, so a row must have at most one field more than
                // there are headers.
                for (int j = 1; j <= splitLine.GetUpperBound(0); j++) currentTemplate.Data[j - 1, i - firstDataLine] = splitLine[j].Trim();
            }
            // Marks the headers for the TQ-specific header handling.
            currentTemplate.HeaderType = HeaderImporterTypes.QtegraTQ;
            Templates = new List<FileTemplate>(1);
            Templates.Add(currentTemplate);
            ErrorMessage = "";
            return true;
            
        }
    }
}
