/*
 * Reads a quoted, comma-delimited text export made of one or more measurement blocks and turns
 * each block into a template. The block layout matches the delimited importer above, but quotes
 * are stripped and the values are typed as counts. Each block is converted from its flexible lists
 * to fixed arrays as soon as it is read, so a bad block stops parsing before any later block.
 * ProcessAnalyticJenaTimestamp, which the delimited importer also calls, strips weekday names from
 * a timestamp and picks a parse pattern from its leading characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LADRlib.Util;
using LADRlib.Misc;
using LADRlib.Chem;

namespace LADRlib.DataIO.Importers
{
    public class Import_AnalytikJena_PRNFile_v1
    {
        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// Uses the same estimate as the delimited importer: 95% of the sweep time is split evenly
        /// across the masses and flagged as estimated, then jump times come from the settling time.
        /// With no masses the template is left unchanged.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            if (Template.GetNumberOfMasses() <= 0) { return true; }
            Template.ContainsUnseenEstimatedValues = true;
            double DwellTime = Template.SweepTime * 0.95 / Template.GetNumberOfMasses();
            if(!Template.SetUniformDwellTime(DwellTime))
            {
                return false;
            }
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
        }


        /// <summary>
        /// Unlike the delimited importer, the delimiter here is always a comma and an empty mass
        /// list is an error.
        /// </summary>
        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            Templates = new List<FileTemplate>();
            FileTemplate t0 = null;
            char fileDelim = ',';

            string[] temparray; 
            if (!Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out temparray, out ErrorMessage)) { return false; }

            for (int i = 0; i < temparray.Length; ++i)
            {
                // Quotes are removed before the search and Contains is used, so the label may
                // appear anywhere on the line.
                if(temparray[i].Replace("\"", "").Trim().Contains("Processed Time/Date"))
                {
                    t0 = new FileTemplate(DataFileFormats.AnalytikJena_PRNFile_v1, Templates.Count);
                    t0.DataType = DataValueType.Counts;
                    t0.SweepTimeUnits = ImporterTimeUnits.Seconds;
                    t0.SweepTimeType = SweepTimingType.Absolute;
                    t0.DwellTimeType = DwellTimingType.Absent;
                    t0.JumpTimeType = JumpTimingType.Absent;
                    Templates.Add(t0);

                    string[] arrline = temparray[i + 1].Split(fileDelim);
                    if (arrline.Length >= 1)
                    {
                        t0.FileEntryName = arrline[0].Replace("\"", "").Trim();
                    }
                    if (arrline.Length >= 2)
                    {
                        ProcessAnalyticJenaTimestamp(arrline[1].Replace("\"", "").Trim(), out t0.AbsoluteStartTimeFormat, out t0.AbsoluteStartTime);
                    }

                    // Quotes are stripped before splitting and empty fields are dropped, so header
                    // positions count only non-empty fields.
                    string[] HeaderValues = temparray[i + 2].Replace("\"", "").Split(new char[] { fileDelim }, StringSplitOptions.RemoveEmptyEntries);
                    List<int> MassList = new List<int>();
                    List<int> MassListLocation = new List<int>();
                    // Columns from index 2 on are candidate masses parsed with the text-format
                    // header rules. Unparseable columns and repeats of a mass number are skipped,
                    // keeping the first column for each mass.
                    for (int j = 2; j < HeaderValues.Length; j++)
                    {
                        Isotope iso = HeaderImporter.Process(HeaderValues[j], HeaderImporterTypes.AnalytikJena);
                        if (iso.Symbol != ElementSymbol.Empty && !MassList.Contains(iso.A))
                        {
                            MassList.Add(iso.A);
                            MassListLocation.Add(j);
                        }
                    }
                    // Returns false with this template already added to Templates.
                    if (MassList.Count <= 0)
                    {
                        ErrorMessage = "No valid mass headers present in the file. Mass headers must contain at least an element symbol as well as a mass number.";
                        return false;
                    }

                    t0.FlexHeaders = new List<string>();
                    for (int j = 0; j < MassListLocation.Count; j++)
                    {
                        t0.FlexHeaders.Add(HeaderValues[MassListLocation[j]]);
                    }

                    t0.HeaderType = HeaderImporterTypes.AnalytikJena;

                    int startDataLine = i + 3;
                    int endDataLine = -1;
                    for (int j = (startDataLine); j <= temparray.GetUpperBound(0); ++j)
                    {
                        if (temparray[j].Trim().Length <= 0 || temparray[j].Trim('\0').Length <= 0)
                        {
                            endDataLine = j - 1;
                            break;
                        }
                    }
                    if (endDataLine < 0)
                    {
                        // With no blank line, the block runs to the final line.
                        endDataLine = temparray.GetUpperBound(0);
                    }
                    int SweepCount = endDataLine - startDataLine + 1;

                    t0.FlexSweepTimePoints = new List<string>();
                    t0.FlexData = new List<List<string>>();
                    // The time list is seeded with zero, and each accepted row not on the block's
                    // last line adds its column 1. Rows timed 1, 2, 3 give {0.000, 1, 2}.
                    t0.FlexSweepTimePoints.Add("0.000");
                    for (int j = (startDataLine); j <= endDataLine; ++j)
                    {
                        string[] arrline2 = temparray[j].Trim().Split(new char[] { fileDelim }, StringSplitOptions.RemoveEmptyEntries);
                        // Rows whose first field is empty or null-only, or that contain any '#',
                        // are passed over without adding a time or values.
                        if (arrline2 != null && arrline2.Length > 0 && !string.IsNullOrEmpty(arrline2[0].Trim()) && !string.IsNullOrEmpty(arrline2[0].Trim('\0')) &&
                            !temparray[j].Contains("#")
                            )
                        {
                            if (j - startDataLine < SweepCount - 1)
                            {
                                t0.FlexSweepTimePoints.Add(arrline2[1].Trim());
                            }
                            List<string> tempdata = new List<string>();
                            for (int k = 0; k < MassListLocation.Count; k++)
                            {
                                tempdata.Add(arrline2[MassListLocation[k]].Trim());
                            }
                            t0.FlexData.Add(tempdata);
                        }
                    }

                    // Conversion happens per block, so a failure here abandons the remaining
                    // blocks.
                    if (!t0.ConvertFlexToTemplate(out ErrorMessage)) { return false; }

                    // Moves the scan to the end of this block; the loop increment then steps to
                    // the following line.
                    i = endDataLine;
                }
            }

            if (Templates.Count > 0)
            {
                return true;
            }
            else
            {
                ErrorMessage = "File did not contain any data entries.";
                Templates = null;
                return false;
            }
        }

        /// <summary>
        /// Full weekday names are removed before the three-letter forms, so "Monday" is not cut
        /// down to "day". The remaining text is trimmed and returned as the timestamp. Only the
        /// leading characters choose the format: if the first four parse as an integer the year
        /// comes first, else if the first two do the month comes first, else a month-name pattern
        /// with the year last is used.
        /// </summary>
        public static void ProcessAnalyticJenaTimestamp(string InputString, out string FormatString, out string Timestamp)
        {
            FormatString = "";
            Timestamp = InputString;
            Timestamp = Timestamp.Replace("Monday", "");
            Timestamp = Timestamp.Replace("Tuesday", "");
            Timestamp = Timestamp.Replace("Wednesday", "");
            Timestamp = Timestamp.Replace("Thursday", "");
            Timestamp = Timestamp.Replace("Friday", "");
            Timestamp = Timestamp.Replace("Saturday", "");
            Timestamp = Timestamp.Replace("Sunday", "");
            Timestamp = Timestamp.Replace("Mon", "");
            Timestamp = Timestamp.Replace("Tue", "");
            Timestamp = Timestamp.Replace("Wed", "");
            Timestamp = Timestamp.Replace("Thu", "");
            Timestamp = Timestamp.Replace("Fri", "");
            Timestamp = Timestamp.Replace("Sat", "");
            Timestamp = Timestamp.Replace("Sun", "");
            Timestamp = Timestamp.Trim();

            int a;
            if(Parsing.TryParseInt(Timestamp.Substring(0,4), out a))
            {
                FormatString = "yyyy-MM-dd HH:mm:ss";
            }
            else if (Parsing.TryParseInt(Timestamp.Substring(0, 2), out a))
            {
                FormatString = "MM-dd-yyyy HH:mm:ss";
            }
            else
            {
                FormatString = "MMM dd HH:mm:ss yyyy";
            }
        }
    }
}
