using System;
using System.Collections.Generic;
using System.Text;
using LADRlib.DataIO;
using LADRlib.Misc;
using LADRlib.Util;
using LADRlib.Chem;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Data importer class for handling ThermoFisher ICP MS raw data (X Series II) files saved using PlasmaLab V2. 
    /// These files should be output as *.csv type
    /// </summary>
    public class Import_ThermoFisher_XSeriesIIPlasmaLab2_v1
    {
        /// <summary>
        /// Single-digit day and hour are allowed, unlike the Qtegra formats.
        /// </summary>
        public static string TimestampFormat_AU_en = "d/MM/yyyy h:mm:ss tt";
        public static string TimestampFormat_US_en = "M/d/yyyy h:mm:ss tt";

        /// <summary>
        /// Character encoding to use when reading files. Default is ASCII (smallest number of bytes per character)
        /// </summary>
        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// These files carry no dwell times, so a uniform dwell is estimated and marked as
        /// estimated.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms) {

            //This should not happen, but catch it if it does
            if (Template.GetNumberOfMasses() <= 0) {
                return true;
            }

            Template.ContainsUnseenEstimatedValues = true;
            // 95% of the sweep is shared equally among the masses. For example, a 100 ms sweep
            // over 10 masses gives 9.5 ms each.
            double dwell = (Template.SweepTime * (0.95)) / Template.GetNumberOfMasses();
            if (!Template.SetUniformDwellTime(dwell)) {
                return false;
            }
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
            // Timestamps default to month-first, and the loading options can override this.
            string DateFormat = TimestampFormat_US_en;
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


            Templates = new List<FileTemplate>();

            // Incremented before each use, so the templates get indices 0, 1, 2 in file order.
            int iterating_index = -1;

            // Make a base template
            FileTemplate BaseTemplate = new FileTemplate(DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1, 0);
            BaseTemplate.DataType = DataValueType.CPS;
            if (DataFileObject.LoadingOptions != null && DataFileObject.LoadingOptions.ForcedDataType.HasValue)
            {
                // The forced data type replaces the CPS default for every template cloned from
                // this base.
                BaseTemplate.DataType = (DataValueType)DataFileObject.LoadingOptions.ForcedDataType.Value;
            }
            BaseTemplate.SweepTimeUnits = ImporterTimeUnits.Milliseconds;
            BaseTemplate.SweepTimeType = SweepTimingType.Absolute;
            BaseTemplate.DwellTimeType = DwellTimingType.Absent;
            BaseTemplate.JumpTimeType = JumpTimingType.Absent;
            BaseTemplate.HeaderType = HeaderImporterTypes.StandardElementMass;

            // File seperator character
            char CommaChar = ',';

            // Load data file
            string[] FileContents;
            if (!Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out FileContents, out ErrorMessage))
            {
                return false;
            }

            // Find first header
            int LineNum = 0;
            // Only the first line holds mass headers; every later sample reuses them through
            // BaseTemplate.
            string[] RawHeaderSplit = FileContents[LineNum].Split(new char[] { CommaChar });
            int nMasses = RawHeaderSplit.GetUpperBound(0);
            for (int j = 0; j < nMasses; j++)
            {
                BaseTemplate.FlexHeaders.Add(RawHeaderSplit[j + 1]);
            }

            // Each sample gets its own clone, so the FlexData and sweep lists are not shared
            // between samples.
            FileTemplate template = BaseTemplate.Clone();
            iterating_index++;
            template.IndexInDataFile = iterating_index;
            Templates.Add(template);

            // Iterate through rest of file
            for (int i = 1; i <= FileContents.GetUpperBound(0); i++)
            {

                // Split before the blank check. Lines containing only commas are treated as
                // separators below.
                string[] LineSplit = FileContents[i].Trim().Split(new char[] { CommaChar });

                // Check if blank, new data, or new file
                if (!string.IsNullOrEmpty(FileContents[i].Trim()))
                {

                    // Blank
                    if (string.IsNullOrEmpty(FileContents[i].Replace(CommaChar.ToString(), "").Trim()))
                    {
                        // There seem to be two blank lines at the end of the Excel converted file. Protect against it.
                        if (FileContents.GetUpperBound(0) - i <= 3)
                        {
                            break;
                        }

                        template = BaseTemplate.Clone();
                        iterating_index++;
                        template.IndexInDataFile = iterating_index;
                        Templates.Add(template);
                    }

                    // Description line
                    else if (LineSplit[0] == "")
                    {
                        // The description splits on runs of four spaces into exactly name,
                        // timestamp and run number.
                        string[] DataFileNameSplit = LineSplit[1].Split(new string[] { "    " }, StringSplitOptions.RemoveEmptyEntries);
                        if (DataFileNameSplit.Length != 3)
                        {
                            ErrorMessage = "Expected three parts (name,stamp,run number) to description on line #" + (i + 1).ToString();
                            return false;
                        }
                        template.FileEntryName = DataFileNameSplit[0].Trim();
                        if (UseAbsTime)
                        {
                            template.AbsoluteStartTime = DataFileNameSplit[1].Trim();
                            template.AbsoluteStartTimeFormat = DateFormat;
                        }
                    }

                    // Regular data
                    else if (LineSplit.Length == nMasses + 1)
                    {
                        template.FlexSweepTimePoints.Add(LineSplit[0].Trim());
                        List<string> TempRow = new List<string>();
                        for (int j = 1; j <= nMasses; j++)
                        {
                            TempRow.Add(LineSplit[j].Trim());
                        }
                        template.FlexData.Add(TempRow);

                    }

                }

            }

            // Flexible template to regular templates
            foreach (FileTemplate t in Templates)
            {
                // Conversion and mass sorting happen per sample. The first failure aborts the
                // whole file and leaves Templates partly built.
                if (!t.ConvertFlexToTemplate(out ErrorMessage))
                {
                    return false;
                }
                if (!t.SortMasses(HeaderSortOrder.IncreasingMass, out ErrorMessage))
                {
                    return false;
                }
            }

            // All done
            ErrorMessage = "";
            return true;

        }

    }

}
