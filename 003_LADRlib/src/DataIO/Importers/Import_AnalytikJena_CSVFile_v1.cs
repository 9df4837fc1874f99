/*
 * Reads a delimited export that may hold several measurement blocks and produces one template per
 * block. Each block is introduced by a line starting with the processing time/date label. The
 * delimiter is chosen once for the whole file. Each block then yields a name and timestamp from
 * the next line, mass headers from the line after that, and rows of sweep times and values until a
 * blank line. Values are first gathered into the flexible lists and are converted to fixed arrays
 * only after every block has been read. The timestamp format is chosen by the text-format
 * importer's helper.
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
    public class Import_AnalytikJena_CSVFile_v1
    {
        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// Dwell times are absent from the file, so they are estimated and flagged as such: 95% of
        /// the sweep time is shared equally among the masses. For example, a sweep time of 0.5 over
        /// 10 masses gives 0.0475 each. Jump times are then derived from the settling time. With no
        /// masses it returns true before dividing, leaving the template unchanged.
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

        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            Templates = new List<FileTemplate>();
            FileTemplate t0 = null;
            char fileDelim = ',';

            string[] temparray; 
            if (!Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out temparray, out ErrorMessage)) { return false; }

            // The first line that holds either character decides the delimiter. The comma is
            // tested first on each line, so a line with both picks the comma, and if no line has
            // either the comma default stays.
            for (int i = 0; i < temparray.Length; ++i)
            {
                if(temparray[i].Contains(','))
                {
                    fileDelim = ',';
                    break;
                }
                else if(temparray[i].Contains(';'))
                {
                    fileDelim = ';';
                    break;
                }
            }

            for (int i = 0; i < temparray.Length; ++i)
            {
                // Each match starts a new template numbered by its position in the list. The two
                // following lines are read unconditionally, so they must exist.
                if(temparray[i].Trim().StartsWith("Processed Time/Date"))
                {
                    t0 = new FileTemplate(DataFileFormats.AnalytikJena_CSVFile_v1, Templates.Count);
                    t0.DataType = DataValueType.CPS;
                    t0.SweepTimeUnits = ImporterTimeUnits.Seconds;
                    t0.SweepTimeType = SweepTimingType.Absolute;
                    t0.DwellTimeType = DwellTimingType.Absent;
                    t0.JumpTimeType = JumpTimingType.Absent;
                    Templates.Add(t0);

                    // The first field is the entry name. The second field is the timestamp, with
                    // quotes removed, and goes to the helper that picks a parse format.
                    string[] arrline = temparray[i + 1].Split(fileDelim);
                    if (arrline.Length >= 1)
                    {
                        t0.FileEntryName = arrline[0].Trim();
                    }
                    if (arrline.Length >= 2)
                    {
                        Import_AnalytikJena_PRNFile_v1.ProcessAnalyticJenaTimestamp(arrline[1].Replace("\"", "").Trim(), out t0.AbsoluteStartTimeFormat, out t0.AbsoluteStartTime);
                    }

                    string[] HeaderValues = temparray[i + 2].Split(new char[] { fileDelim }, StringSplitOptions.RemoveEmptyEntries);
                    List<int> MassList = new List<int>();
                    List<int> MassListLocation = new List<int>();
                    // Columns 0 and 1 are skipped as non-mass columns. A later column is ignored
                    // if it yields no element or repeats an earlier mass number A, so
                    // MassListLocation keeps the source column of the first occurrence of each
                    // mass.
                    for (int j = 2; j < HeaderValues.Length; j++)
                    {
                        Isotope iso = HeaderImporter.Process(HeaderValues[j], HeaderImporterTypes.StandardElementMass);
                        if (iso.Symbol != ElementSymbol.Empty && !MassList.Contains(iso.A))
                        {
                            MassList.Add(iso.A);
                            MassListLocation.Add(j);
                        }
                    }
                    int CountMass = MassList.Count;

                    t0.FlexHeaders = new List<string>(CountMass);
                    for (int j = 0; j < MassListLocation.Count; j++)
                    {
                        t0.FlexHeaders.Add(HeaderValues[MassListLocation[j]]);
                    }

                    t0.HeaderType = HeaderImporterTypes.AnalytikJena;

                    int startDataLine = i + 3;
                    int endDataLine = -1;
                    // The block ends at the line before the first line that is blank or made only
                    // of null characters, or else at the final line.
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
                        endDataLine = temparray.GetUpperBound(0);
                    }
                    int SweepCount = endDataLine - startDataLine + 1;

                    t0.FlexSweepTimePoints = new List<string>(SweepCount);
                    t0.FlexData = new List<List<string>>(SweepCount);
                    // The time list starts with zero and takes column 1 from accepted rows other
                    // than the block's last line. A three-row block timed 1, 2, 3 gives {0.000, 1,
                    // 2}.
                    t0.FlexSweepTimePoints.Add("0.000");
                    for (int j = (startDataLine); j <= endDataLine; ++j)
                    {
                        string[] arrline2 = temparray[j].Trim().Split(new char[] { fileDelim }, StringSplitOptions.RemoveEmptyEntries);
                        // Rows whose first field is empty or null-only, or that contain '#', are
                        // skipped and add neither a time nor values. The last-row test uses the
                        // line position, not the count of accepted rows.
                        if (arrline2 != null && arrline2.Length > 0 && !string.IsNullOrEmpty(arrline2[0].Trim()) && !string.IsNullOrEmpty(arrline2[0].Trim('\0')) &&
                            !temparray[j].Contains("#")
                            )
                        {
                            if (j - startDataLine < SweepCount - 1)
                            {
                                t0.FlexSweepTimePoints.Add(arrline2[1].Trim());
                            }
                            List<string> tempdata = new List<string>();
                            // The row list is added before it is filled. Because the list is a
                            // reference, the values added afterwards still appear in FlexData.
                            t0.FlexData.Add(tempdata);
                            for (int k = 0; k < MassListLocation.Count; k++)
                            {
                                tempdata.Add(arrline2[MassListLocation[k]].Trim());
                            }
                        }
                    }

                    // Jumps past the block, and the loop increment then moves to the line after
                    // its end.
                    i = endDataLine;
                }
            }

            // Each template is converted only after all blocks are read. The first failure returns
            // false, with the templates built so far still in the list.
            if (Templates.Count > 0)
            {
                foreach (FileTemplate t in Templates)
                {
                    if(!t.ConvertFlexToTemplate(out ErrorMessage)) { return false; }
                }
                return true;
            }
            else
            {
                ErrorMessage = "File did not contain any data entries.";
                Templates = null;
                return false;
            }
        }
    }
}
