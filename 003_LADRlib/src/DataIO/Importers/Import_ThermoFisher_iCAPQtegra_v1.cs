/*
 * Reads a Qtegra CSV export from an iCAP Q or iCAP RQ into a single FileTemplate. ParseToTemplates
 * takes the entry name and, optionally, the start timestamp from the first line. It then rejects
 * files whose machine configuration line is missing, names iCAP TQ, or names neither supported
 * model. Next it reads the header row that starts with "Time,", the dwell row under it, and data
 * rows up to the first blank line. The headers are marked for the QTegra branch of
 * HeaderImporter.Process. InitTimingTemplate keeps the dwell times read from the file and only
 * derives jump times from the settling time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LADRlib.DataIO;
using LADRlib.Util;
using LADRlib.Misc;
using LADRlib.Chem;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Data importer class for handling ThermoFisher iCAPQ Qtegra files. Qtegra is their proprietary ICP-MS interface software
    /// </summary>
    public class Import_ThermoFisher_iCAPQtegra_v1
    {

        /// <summary>
        /// These patterns use two-digit day, month and hour fields.
        /// </summary>
        public static string TimestampFormat_AU_en = "dd/MM/yyyy hh:mm:ss tt";
        /// <summary>
        /// This US pattern is stored as AbsoluteStartTimeFormat unless LoadingOptions supplies
        /// ForcedDateFormatString.
        /// </summary>
        public static string TimestampFormat_US_en = "MM/dd/yyyy hh:mm:ss tt";

        /// <summary>
        /// Character encoding to use when reading files. Default is ASCII (smallest number of bytes per character)
        /// </summary>
        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// The template's dwell times come from the file, so only jump times are computed here, in
        /// proportion to the settling time.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {

            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);

        }


        /// <summary>
        /// Parses a file to a list of templates.
        /// </summary>
        /// <param name="DataFileObject"></param>
        /// <param name="Templates"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool ParseToTemplates(DataFile DataFileObject,
                                             out List<FileTemplate> Templates,
                                             out string ErrorMessage)
        {

            // Note: LoadingOptions.AssumeFileNameIsUId is handled by the calling method.
            bool UseAbsTime = true;
            string DateFormat = TimestampFormat_US_en;
            // With no LoadingOptions, the file's timestamp is used with the US pattern.
            if (DataFileObject.LoadingOptions != null)
            {
                UseAbsTime = true;
                if (DataFileObject.LoadingOptions.IgnoreTimestampInFile.HasValue && DataFileObject.LoadingOptions.IgnoreTimestampInFile.Value)
                {
                    UseAbsTime = false;
                }
                if (!string.IsNullOrEmpty(DataFileObject.LoadingOptions.ForcedDateFormatString))
                {
                    DateFormat = DataFileObject.LoadingOptions.ForcedDateFormatString;
                }
            }

            // Prepare output
            Templates = null;
            FileTemplate template = new FileTemplate(DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1, 0);
            template.DataType = DataValueType.CPS;
            template.SweepTimeUnits = ImporterTimeUnits.Seconds;
            template.SweepTimeType = SweepTimingType.Absolute;
            template.DwellTimeType = DwellTimingType.Additive;
            template.JumpTimeType = JumpTimingType.Absent;
            char Comma = ',';

            // Load data file
            string[] FileContents;
            // On a load failure the loader's ErrorMessage is passed back and Templates is still
            // null.
            if (!Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out FileContents, out ErrorMessage))
            {
                return false;
            }

            // Split first sample name and set as data file entry name
            string[] EntryNameSplit = FileContents[0].Split(new char[] { ':' });
            // Split always returns at least one element, so the name test below decides the
            // result; a blank or whitespace-only text before the first colon leaves FileEntryName
            // unset.
            if (EntryNameSplit.Length > 0)
            {
                if (!string.IsNullOrEmpty(EntryNameSplit[0]) && !string.IsNullOrWhiteSpace(EntryNameSplit[0]))
                {
                    template.FileEntryName = EntryNameSplit[0].Trim();
                }
            }

            if (UseAbsTime)
            {
                // Grab the absolute start time of acquisition
                string firstLine = FileContents[0].Trim();
                // The timestamp is the text between the first ':' and the first ';'; for a first
                // line "Name: X ;rest" it becomes "X" after trimming.
                int semicolon1 = firstLine.IndexOf(":");
                int semicolon2 = firstLine.IndexOf(";");

                // Unlike the format checks further down, a missing marker throws here instead of
                // returning false.
                if (semicolon1 < 0)
                {
                    throw new Exception("Unable to extract timestamp from first line of datafile.");
                }
                if (semicolon2 < 0)
                {
                    throw new Exception("Unable to extract timestamp from first line of datafile.");
                }

                string timestamp = firstLine.Substring(semicolon1 + 1, semicolon2 - semicolon1 - 1);

                template.AbsoluteStartTime = timestamp.Trim();
                template.AbsoluteStartTimeFormat = DateFormat;
            }


            // Check for correct file type
            string MachineLine = "Configuration:Machine";
            int MachineLineNumber = -1;
            for (int i = 0; i < FileContents.GetUpperBound(0); i++)
            {
                if (FileContents[i].Trim().StartsWith(MachineLine))
                {
                    MachineLineNumber = i;
                    break;
                }
            }
            if (MachineLineNumber < 0)
            {
                ErrorMessage = "Unable to find machine configuration in datafile.";
                return false;
            }

            // TQ files are sent to their own file format, so they are refused here with a pointer
            // to it.
            if (FileContents[MachineLineNumber].Contains("iCAP TQ"))
            {
                ErrorMessage = "Please load TQ data files using the \"iCAP TQ\" datafile format.";
                return false;
            }

            if (!FileContents[MachineLineNumber].Contains("iCAP Q") && !FileContents[MachineLineNumber].Contains("iCAP RQ"))
            {
                ErrorMessage = "Unable to match \"iCAP Q\" or \"iCAP RQ\" to machine configuration in datafile.";
                return false;

            }

            // Find the headers (isotopes)
            string HeaderLine = "Time,";
            int HeaderLineNumber = -1;
            for (int i = 0; i < FileContents.GetUpperBound(0); i++)
            {
                if (FileContents[i].Trim().StartsWith(HeaderLine))
                {
                    HeaderLineNumber = i;
                    break;
                }
            }
            if (HeaderLineNumber < 0)
            {
                ErrorMessage = "Unable to find header in file.";
                return false;
            }

            // Empty cells are dropped, so a row "Time,7Li,59Co," splits into three parts, and its
            // upper bound of 2 gives two masses.
            string[] HeaderSplit = FileContents[HeaderLineNumber].Split(new char[] { Comma }, StringSplitOptions.RemoveEmptyEntries);
            int nMasses = HeaderSplit.GetUpperBound(0); // subtract one from the length to account for the "Time", and one to convert length to upper index
            template.Headers = new string[nMasses];
            for (int i = 0; i < nMasses; i++)
            {
                template.Headers[i] = HeaderSplit[i + 1];
            }

            // Get the dwell times
            string[] DwellLineSplit = FileContents[HeaderLineNumber + 1].Split(new char[] { Comma });
            template.DwellTimes = new string[nMasses];
            for (int i = 0; i < nMasses; i++)
            {
                // The value is taken from before the first ';' and then after the '='; a cell
                // "a=10;b" gives "10", so each dwell cell needs an '=' in front of any ';'.
                string[] DwellTempSplit = DwellLineSplit[i + 1].Split(new char[] { ';' })[0].Split(new char[] { '=' });
                template.DwellTimes[i] = DwellTempSplit[1].Trim();
            }

            // Grab the data
            int DataStart = HeaderLineNumber + 2;
            // Find the end
            int DataEnd = -1;
            // The data ends at the first line that is empty once its commas are removed; if no
            // such line exists, it ends at the file's last line.
            for (int i = DataStart; i <= FileContents.GetUpperBound(0); i++)
            {
                if (FileContents[i].Replace(",","").Trim().Length <= 0)
                {
                    DataEnd = i - 1;
                    break;
                }
            }
            if (DataEnd < 0)
            {
                DataEnd = FileContents.GetUpperBound(0);
            }
            // DataEnd is the last data row, and this count and the loop below both include it.
            int nRows = DataEnd - DataStart + 1;
            // Data is indexed [mass, row], and its row index matches the SweepTimes index.
            template.Data = new string[nMasses, nRows];
            template.SweepTimes = new string[nRows];
            // This placeholder survives only when the first data row gives no fields.
            template.SweepTimes[0] = "0.000";
            for (int i = DataStart; i <= DataEnd; i++)
            {
                // Empty cells are removed before values are placed, so each value goes to a mass
                // by its position among the non-empty cells.
                string[] DataSplit = FileContents[i].Trim().Split(new char[] { Comma }, StringSplitOptions.RemoveEmptyEntries);
                if (DataSplit.Length > 0)
                {
                    if (!string.IsNullOrEmpty(DataSplit[0]))
                    {
                        if (i - DataStart <= template.SweepTimes.GetUpperBound(0))
                        {
                            template.SweepTimes[i - DataStart] = DataSplit[0].Trim();
                        }
                        for (int j = 1; j <= DataSplit.GetUpperBound(0); j++)
                        {
                            template.Data[j - 1, i - DataStart] = DataSplit[j].Trim();
                        }
                    }
                }
            }

            // Import by isotope
            template.HeaderType = HeaderImporterTypes.QTegra;

            // All done
            Templates = new List<FileTemplate>(1);
            // Templates gets a list only at this point, so every earlier false return or throw
            // leaves it null.
            Templates.Add(template);
            // ErrorMessage is cleared on success, because the loader call set it earlier.
            ErrorMessage = "";
            return true;

        }

    }

}
