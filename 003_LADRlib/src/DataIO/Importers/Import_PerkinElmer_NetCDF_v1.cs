/*
 * Turns a NetCDF file into one standardized template in two stages. GartaRel first converts the
 * file bytes to text holding four variables. A line-by-line state machine then sorts that text: a
 * "name =" line selects which list receives the following values, a value containing ';' or a
 * blank line ends the variable, and the experiment title and timestamp attributes are read
 * wherever they appear. The flat intensity list is cut into one row per scan time, and
 * ConvertFlexToTemplate and SortMasses produce the final template ordered by increasing mass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GartaRel;

namespace LADRlib.DataIO.Importers
{
    /// <para>Code to parse a DataFile into Templates based upon a PerkinElmer_NetCDF_v1 file format.</para>
    /// <para>This code must NOT reference any UI elements or implement any options.</para>
    public class Import_PerkinElmer_NetCDF_v1
    {
        /// <summary>
        /// Initializes a template's timing information based upon the rules associated with this template.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            // Dwell times come from the file, so only jump times are derived here, from
            // SettlingTime_ms, and the template's success flag is returned as is.
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
        }

        /// <summary>Character Entry Format (must be a known subset of UTF8)</summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.UTF8;


        /// <para>Attempts to parses a DataFile object into a list of Templates.
        /// The number of templates is determined by this function.</para>
        public static bool ParseToTemplates(
            DataFile DataFileObject,
            out List<FileTemplate> Templates,
            out string ErrorMessage)
        {
            // The list is created first so the new template's index, Templates.Count, is 0; the
            // list is returned non-null on every path.
            Templates = new List<FileTemplate>();

            // We start with a FileTemplate in FLEX format, which we need to convert to a standard template.

            string CDFDumpString;
            // Only these four variables are dumped, and each one feeds one of the lists filled
            // below.
            List<string> DumpVariables = new List<string>()
            {
                "scan_acquisition_time",
                "intensity_values",
                "group_sampling_times",
                "group_masses"
            };

            // Convert CDF file into human-readable-ish text
            if (GartaRel.GartaRel.ConvertSingleCDFFile(DataFileObject.GetFileContents(), DumpVariables, out CDFDumpString, out ErrorMessage) == false) { return false; }

            FileTemplate FLEX = new FileTemplate(DataFileFormats.PerkinElmer_NetCDF_v1, Templates.Count);
            Templates.Add(FLEX);

            FLEX.DataType = DataValueType.CPS;

            FLEX.SweepTimeUnits = ImporterTimeUnits.Seconds;
            FLEX.SweepTimeType = SweepTimingType.Absolute;

            FLEX.DwellTimeUnits = ImporterTimeUnits.Seconds;
            FLEX.DwellTimeType = DwellTimingType.Additive;

            FLEX.JumpTimeType = JumpTimingType.Absent;

            FLEX.HeaderType = HeaderImporterTypes.MassNumber;

            // The file's timestamp is expected as digits from year through seconds, followed by a
            // UTC offset.
            FLEX.AbsoluteStartTimeFormat = "yyyyMMddHHmmsszzz";

            // Now parse the document
            string[] Lines = CDFDumpString.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);

            string group_sampling_times_String = "group_sampling_times =";
            string scan_acquisition_time_String = "scan_acquisition_time =";
            string intensity_values_String = "intensity_values =";
            string group_masses_String = "group_masses =";
            // ncdump writes a variable's first value on its "name =" line; that value is moved to a line of its own.
            string[] VariableStarts = new string[] { group_sampling_times_String, scan_acquisition_time_String, intensity_values_String, group_masses_String };
            // For example, the line "intensity_values = 12," becomes "intensity_values =" and "
            // 12,". Without this split, the name branch below would skip the whole line with
            // continue and lose the first value of each variable.
            Lines = Lines.SelectMany(l => VariableStarts.Any(v => l.Trim().StartsWith(v)) && l.Substring(l.IndexOf('=') + 1).Trim().Length > 0 ? new[] { l.Substring(0, l.IndexOf('=') + 1), l.Substring(l.IndexOf('=') + 1) } : new[] { l }).ToArray();

            List<string> Data = new List<string>();
            bool ParsingDwellTimes = false;
            bool ParsingSweepTimes = false;
            bool ParsingPreAmpData = false;
            bool ParsingMassList = false;

            // Parse numeric data until we hit another data type with a different match
            for (int i = (0); i < Lines.Length; i++)
            {
                string Line = Lines[i].Trim();

                // A blank line ends whatever variable is being read, so values after it are
                // ignored until the next name line.
                if (string.IsNullOrEmpty(Line) | string.IsNullOrWhiteSpace(Line))
                { 
                    // Blank line
                    ParsingDwellTimes = false;
                    ParsingSweepTimes = false;
                    ParsingPreAmpData = false;
                    ParsingMassList = false;
                    continue;
                }

                // Each name line turns on exactly one flag and is itself skipped.
                if (Line.StartsWith(group_sampling_times_String))
                {
                    ParsingDwellTimes = true;
                    ParsingSweepTimes = false;
                    ParsingPreAmpData = false;
                    ParsingMassList = false;
                    continue;
                }
                else if (Line.StartsWith(scan_acquisition_time_String))
                {
                    ParsingSweepTimes = true;
                    ParsingDwellTimes = false;
                    ParsingPreAmpData = false;
                    ParsingMassList = false;
                    continue;
                }
                else if (Line.StartsWith(intensity_values_String))
                {
                    ParsingPreAmpData = true;
                    ParsingDwellTimes = false;
                    ParsingSweepTimes = false;
                    ParsingMassList = false;
                    continue;
                }

                else if (Line.StartsWith(group_masses_String))
                {
                    ParsingMassList = true;
                    ParsingDwellTimes = false;
                    ParsingSweepTimes = false;
                    ParsingPreAmpData = false;
                    continue;
                }
                else
                {
                    // Attribute lines are checked before the flags. The value is the text between
                    // the first and second '=', trimmed of semicolons, spaces and double quotes,
                    // so ':experiment_title = "Run 1" ;' gives Run 1.
                    if (Line.StartsWith(@":experiment_title ="))
                    {
                        string[] dat = Line.Split(new char[] { '=' });
                        if (dat.Length > 1)
                        {
                            FLEX.FileEntryName = dat[1].Trim(new char[] { ';', ' ', '\"' });
                        }
                    }
                    else
                    {
                        if (Line.StartsWith(@":experiment_date_time_stamp ="))
                        {
                            string[] dat = Line.Split(new char[] { '=' });
                            if (dat.Length > 1)
                            {
                                FLEX.AbsoluteStartTime = dat[1].Trim(new char[] { ';', ' ', '\"' });
                            }
                        }
                    }
                    // Only the text before the first delimiter is kept, so each value is expected
                    // on its own line. A ';' marks the variable's last value: the split switches
                    // to ';' and the flag is cleared, so "56 ;" stores "56".
                    if (ParsingDwellTimes)
                    {

                        char Delimiter = ',';
                        if (Line.Contains(";")) { Delimiter = ';'; ParsingDwellTimes = false; }
                        string[] vs = Line.Split(new char[] { Delimiter });
                        if (vs.Length != 0) { FLEX.FlexDwellTimes.Add(vs[0].Trim()); }
                    }
                    else
                    {
                        if (ParsingSweepTimes)
                        {
                            char Delimiter = ',';
                            if (Line.Contains(";")) { Delimiter = ';'; ParsingSweepTimes = false; }
                            string[] vs = Line.Split(new char[] { Delimiter });
                            if (vs.Length != 0) { FLEX.FlexSweepTimePoints.Add(vs[0].Trim()); }
                        }
                        else
                        {
                            if (ParsingPreAmpData)
                            {
                                char Delimiter = ',';
                                if (Line.Contains(";")) { Delimiter = ';'; ParsingPreAmpData = false; }
                                string[] vs = Line.Split(new char[] { Delimiter });
                                if (vs.Length != 0) { Data.Add(vs[0].Trim()); }
                            }
                            else
                            {
                                if (ParsingMassList)
                                {
                                    char Delimiter = ',';
                                    if (Line.Contains(";")) { Delimiter = ';'; ParsingMassList = false; }
                                    string[] vs = Line.Split(new char[] { Delimiter });
                                    if (vs.Length != 0) { FLEX.FlexHeaders.Add(vs[0].Trim()); }
                                }
                            }
                        }
                    }
                }
            }

            // Now convert data to the proper FILE format
            int max_headers = FLEX.FlexHeaders.Count;
            // The number of scan times sets the row count, and the number of masses sets the width
            // of each row.
            int Number_Timepoints = FLEX.FlexSweepTimePoints.Count;

            for (int i = 0; i < Number_Timepoints; i++)
            {
                List<string> TimePointData = new List<string>(max_headers);
                FLEX.FlexData.Add(TimePointData);
                for (int h = 0; h < max_headers; h++)
                {
                    // Intensities are stored scan by scan: with 3 masses, scan 2 and mass 1 read
                    // Data[7]. Data needs at least Number_Timepoints * max_headers entries, or the
                    // indexer throws.
                    int Index = (i * max_headers) + h;
                    TimePointData.Add(Data[Index]);
                }
            }

            // And now convert the temporary FLEX (PerkinElmer) type file into a standardized template.
            foreach (FileTemplate Template in Templates)
            {
                // The first conversion or sort error returns at once with its message.
                if (Template.ConvertFlexToTemplate(out ErrorMessage) == false) { return false; }
                if (Template.SortMasses(HeaderSortOrder.IncreasingMass, out ErrorMessage) == false) { return false; }
            }

            ErrorMessage = "";
            return true;
        }
    }
}
