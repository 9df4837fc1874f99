using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.DataIO;
using LADRlib.Util;
using LADRlib.Misc;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Data importer class for handling Perkin Elmer Elan ".xl" data files (yes, that's a LOWERCASE ell). 
    /// These files are actual Excel .xls type file, but the Perkin Elmer software overwrote the header.
    /// </summary>
    public class Import_PerkinElmer_XLFile_v1
    {

        /// <summary>
        /// Character encoding to use when reading files. Default is ASCII (smallest number of bytes per character)
        /// </summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;

        /// <summary>
        /// XL files have no dwell times, so 95% of the sweep time is split evenly across the masses
        /// and marked as estimated.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {

            //This should not happen, but catch it if it does
            if (Template.GetNumberOfMasses() <= 0)
            {
                return true;
            }

            Template.ContainsUnseenEstimatedValues = true;
            double dwell = (Template.SweepTime * (0.95)) / Template.GetNumberOfMasses();
            if (!Template.SetUniformDwellTime(dwell))
            {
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

            Templates = new List<FileTemplate>();

            // Make a base template
            FileTemplate template = new FileTemplate(DataFileFormats.PerkinElmer_XLFile_v1, 0);
            template.SweepTimeUnits = ImporterTimeUnits.Seconds;
            template.SweepTimeType = SweepTimingType.Absolute;
            template.DwellTimeType = DwellTimingType.Absent;
            template.JumpTimeType = JumpTimingType.Absent;

            // Load data file
            string[] FileContents;
            if (!Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out FileContents, out ErrorMessage))
            {
                return false;
            }

            // Check header
            if (FileContents[0].Length < "Intensity Vs Time".Length || FileContents[0].Substring(0, "Intensity Vs Time".Length).Trim() != "Intensity Vs Time")
            {
                ErrorMessage = "Invalid header, wrong format?";
                return false;
            }

            // Check if this is Cps or Counts
            if (FileContents[0].Contains("Counts Per Second"))
            {
                template.DataType = DataValueType.CPS;
            }
            else {
                template.DataType = DataValueType.Counts;
            }


            // Perkin-elmer is inconsistent with comma versus tab delimeters. Check this.
            char Comma = ',';
            // The header line decides the delimiter for the whole file: comma if present,
            // otherwise tab.
            if (!FileContents[1].Contains(Comma))
            {
                Comma = '\t';
            }

            // Now get the headers
            int HeaderLine = 1;
            string[] HeaderSplit = FileContents[HeaderLine].Split(new char[] {Comma});
            // The first column is time, so the mass count is the column count minus one.
            int nMasses = HeaderSplit.GetUpperBound(0);
            template.Headers = new string[nMasses];
            for (int i = 0; i < nMasses; i++)
            {
                template.Headers[i] = HeaderSplit[i + 1];
            }

            // Find the end
            int DataEnd = -1;
            for (int i = HeaderLine + 1; i <= FileContents.GetUpperBound(0); i++)
            {
                // Only commas are stripped here, so in tab-delimited files a line of tabs alone
                // still counts as blank after Trim.
                if (FileContents[i].Replace(",", "").Trim().Length <= 0)
                {
                    DataEnd = i - 1;
                    break;
                }
            }
            if (DataEnd < 0) {
                DataEnd = FileContents.GetUpperBound(0);
            }

            // DataEnd is inclusive here, so the row count equals DataEnd minus HeaderLine.
            int nRows = DataEnd - HeaderLine;
            template.Data = new string[nMasses, nRows];
            template.SweepTimes = new string[nRows];

            // Grab the data
            for (int i = HeaderLine + 1; i <= DataEnd; i++)
            {
                string[] DataSplit = FileContents[i].Trim().Split(new char[] {Comma});
                template.SweepTimes[i - (HeaderLine + 1)] = DataSplit[0];
                // A row with more columns than headers overflows Data and throws.
                for (int j = 1; j <= DataSplit.GetUpperBound(0); j++)
                {
                    template.Data[j - 1, i - (HeaderLine + 1)] = DataSplit[j];
                }
            }

            template.HeaderType = HeaderImporterTypes.StandardElementMass;

            // Sort
            if (!template.SortMasses(HeaderSortOrder.IncreasingMass, out ErrorMessage))
            {
                return false;
            }

            // All done
            Templates.Add(template);
            ErrorMessage = "";
            return true;

        }

    }
}
