/*
 * Reads a delimited export into one FileTemplate, in which each mass occupies a time field
 * followed by a value field. The delimiter is a comma unless the first line begins with "sep=".
 * The header is the first line starting with "Number", and the data block runs until a line
 * holding only delimiters and whitespace. Sweep times come from each row's second field. Dwell
 * times are estimated from the gaps between per-mass times and stored on the template.
 * InitTimingTemplate then uses those estimates, or falls back to ComputeDwellTime when they cannot
 * be set.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LADRlib.DataIO.Importers
{
    public class Import_ThermoFisher_iCAPInstrumentControl_v1
    {
        public static Encoding CharacterEncoding = Encoding.ASCII;

        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            Template.ContainsUnseenEstimatedValues = true;
            // If SetDwellTimes rejects the estimates, for example when they were left null by a
            // failed estimation, the dwell times are computed instead. If both fail, the method
            // returns false before computing jump times.
            if (!Template.SetDwellTimes(FileTemplate.EstimatedDwellTimes_Numeric))
                if (!Template.ComputeDwellTime())
                    return false;
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
        }

        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            Templates = null;
            FileTemplate currentTemplate = new FileTemplate(DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1);

            currentTemplate.DataType = DataValueType.CPS;
            currentTemplate.SweepTimeUnits = ImporterTimeUnits.Seconds;
            currentTemplate.SweepTimeType = SweepTimingType.Absolute;
            currentTemplate.DwellTimeType = DwellTimingType.Absent;
            currentTemplate.JumpTimeType = JumpTimingType.Absent;

            //Load and parse file
            string[] fileContents;
            if (!Util.Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out fileContents, out ErrorMessage))
                return false;

            char separator = ',';
            // The character right after "sep=" becomes the delimiter, so "sep=;" gives ';'.
            if (fileContents[0].StartsWith("sep=")) separator = fileContents[0][4];

            //Extract master dataheader
            string dataHeaderLeader = "Number";
            int masterMassHeaderLine = -1;
            // Unlike the data scan, this header search includes the last line of the file.
            for (int i = 0; i <= fileContents.GetUpperBound(0); i++)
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

            string[] massHeaders = fileContents[masterMassHeaderLine].Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            // Fields run Number, t1, v1, t2, v2 and so on. For example, 7 fields give an upper
            // bound of 6 and therefore 3 columns, with headers taken from indices 2, 4 and 6.
            // Integer division drops an unpaired trailing field.
            int numberOfDataColumns = massHeaders.GetUpperBound(0) / 2;
            currentTemplate.Headers = new string[numberOfDataColumns];
            for (int i = 0; i < numberOfDataColumns; i++) currentTemplate.Headers[i] = massHeaders[(i + 1) * 2];

            //Proceed to data
            int firstDataLine = masterMassHeaderLine + 1;
            int lastDataLine = -1;
            for (int i = firstDataLine; i <= fileContents.GetUpperBound(0); i++)
            {
                // Blank-line detection removes the delimiter actually in use, not only commas.
                if (fileContents[i].Replace(separator.ToString(), "").Trim().Length <= 0)
                {
                    lastDataLine = i - 1;
                    break;
                }
            }

            //Parse
            if (lastDataLine < 0) lastDataLine = fileContents.GetUpperBound(0);
            int numberOfSweeps = lastDataLine - firstDataLine + 1;
            currentTemplate.Data = new string[numberOfDataColumns, numberOfSweeps];
            currentTemplate.SweepTimes = new string[numberOfSweeps];

            for (int i = firstDataLine; i <= lastDataLine; i++)
            {
                string[] splitLine = fileContents[i].Trim().Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                if ((splitLine.Length == 0) || (string.IsNullOrEmpty(splitLine[0]))) continue;

                // The second field, which is the first mass's time, serves as the sweep's absolute
                // time.
                currentTemplate.SweepTimes[i - firstDataLine] = splitLine[1].Trim();
                for (int j = 0; j < numberOfDataColumns; j++)
                    currentTemplate.Data[j, i - firstDataLine] = splitLine[(j + 1) * 2].Trim();
            }

            //Extract time information
            try
            {
                // Any index or parse failure in this block leaves the estimates null.
                // InitTimingTemplate then computes the dwell times instead.
                double[] tempDwellTimes = new double[numberOfDataColumns];
                double[] tempJumpTimes = new double[numberOfDataColumns];
                string[] firstSweep = fileContents[firstDataLine].Trim().Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < numberOfDataColumns; i++)
                {
                    double tempTime;
                    // The times sit at odd indices 1, 3, 5 and so on. A time that does not parse
                    // stays 0.
                    if (Misc.Parsing.TryParseDouble(firstSweep[(i + 1) * 2 - 1].Trim(), out tempTime)) tempJumpTimes[i] = tempTime;
                }

                // Each mass's dwell time is the gap to the next mass's time. For example, 0.100
                // and 0.112 give 0.012, which EstimateDwellTime turns into 0.010.
                for (int i = 0; i < (numberOfDataColumns - 1); i++) tempDwellTimes[i] = EstimateDwellTime(tempJumpTimes[i + 1] - tempJumpTimes[i]);

                double lastCycleJump;
                // The last mass is measured against the second row's first time, so this step
                // needs at least two data rows. If the value does not parse, the last dwell time
                // stays 0.
                if (Misc.Parsing.TryParseDouble(fileContents[firstDataLine + 1].Trim().Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries)[1].Trim(), out lastCycleJump))
                    tempDwellTimes[numberOfDataColumns - 1] = EstimateDwellTime(lastCycleJump - tempJumpTimes[numberOfDataColumns - 1]);

                currentTemplate.EstimatedDwellTimes_Numeric = tempDwellTimes;
            }
            catch
            {
                currentTemplate.EstimatedDwellTimes_Numeric = null;
            }

            currentTemplate.HeaderType = HeaderImporterTypes.StandardElementMass;
            Templates = new List<FileTemplate>(1);
            Templates.Add(currentTemplate);
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Takes a dwelltime in seconds as input, and computes a 'nice' dwelltime that is close
        /// </summary>
        private static double EstimateDwellTime(double Time)
        {
            // Gaps up to 5 ms are rounded to the nearest millisecond, so 0.0034 gives 0.003.
            // Larger gaps are floored to a multiple of 5 ms, so 0.0128 gives 12.8 / 5 = 2.56,
            // which floors to 2 and becomes 0.010.
            if (Time <= 0.005) 
                return Math.Round(Time * 1000) / 1000;
            else 
                return Math.Floor(Time * 1000 / 5) * 5 / 1000;
        }
    }
}
