/*
 * Builds one file template from a three-part batch bundle. The loaded contents are split into the
 * data CSV, the acquisition method XML and the contents XML. The acquisition timestamp comes from
 * the contents file, the per-mass dwell times from the method file, and the intensities and sweep
 * times from the CSV. Parsed method entries are matched to the CSV column headers by isotope, so
 * every column needs a matching method entry or parsing fails. InitTimingTemplate only derives
 * jump times, because dwell times are already supplied here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LADRlib.Chem;
using LADRlib.Util;
using LADRlib.DataIO.SupportFileImporters;


namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Processes Agilent MassHunter batch data, using the data CSV, the AcqMethod.xml and the Contents.xml files.
    /// </summary>
    public class Import_Agilent_MassHunterBatch_v1
    {
        /// <summary>
        /// Initialised from the other importer's encoding, so both decode text the same way unless
        /// one of the two fields is reassigned later.
        /// </summary>
        public static Encoding CharacterEncoding = Import_Agilent_ChemStation_v1.CharacterEncoding;

        /// <summary>
        /// Dwell times come from the method file as loaded values, so only the jump times are
        /// computed, in proportion to the given settling time. The file template argument is not
        /// used.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
        }

        /// <summary>
        /// On any failure this returns false with ErrorMessage set and Templates null. On success
        /// Templates holds one template and ErrorMessage is empty. Parts are read in the order
        /// contents, method, data, so a missing timestamp is reported before any dwell or data
        /// problem.
        /// </summary>
        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            // The split is indexed as data CSV at 0, method XML at 1 and contents XML at 2, and at
            // least three parts are required.
            List<byte[]> Files = Import.SplitDataFiles(DataFileObject.GetFileContents());
            Templates = null;

            FileTemplate t0 = new FileTemplate(DataFileFormats.Agilent_MassHunterBatch_v1, 0);
            t0.SweepTimeUnits = ImporterTimeUnits.Seconds;
            t0.SweepTimeType = SweepTimingType.Absolute;
            t0.DwellTimeType = DwellTimingType.Additive;
            t0.JumpTimeType = JumpTimingType.Absent;


            // Fixed UTC pattern paired with the acquired-time text taken from the contents file.
            t0.AbsoluteStartTimeFormat = "yyyy-MM-ddTHH:mm:ssZ";

            string[] Headers;
            if (!Tools.SimpleTextFileLoader(new System.IO.MemoryStream(Files[2], false), CharacterEncoding, out Headers, out ErrorMessage))
            {
                return false;
            }
            // Tags are matched per line, so the element must sit on one line. The loop does not
            // stop at a match, so if several lines carry the tag the last one wins.
            for (int jj = 0; jj < Headers.Length; jj++)
            {
                if (Headers[jj].Trim().StartsWith("<AcquiredTime>"))
                {
                    string d = Headers[jj].Trim().Replace("<AcquiredTime>", "").Replace("</AcquiredTime>", "");
                    t0.AbsoluteStartTime = d;
                }
            }
            if (string.IsNullOrEmpty(t0.AbsoluteStartTime))
            {
                ErrorMessage = "Unable to load file timestamp from Contents.xml file.";
                return false;
            }

            string[] AcqMethodArray;
            if (!Tools.SimpleTextFileLoader(new System.IO.MemoryStream(Files[1], false), CharacterEncoding, out AcqMethodArray, out ErrorMessage))
            {
                return false;
            }

            // An empty result is reported as a method file without dwell times rather than as a
            // file with no masses.
            var DwellEntries = AgilentAcqMethod_xml.ReadFile(AcqMethodArray);
            if (DwellEntries.Count <= 0)
            {
                ErrorMessage = "Unable to load dwell times from AcqMethod.xml file.";
                return false;
            }

            char delim = ',';
            string[] temparray;
            if (!Tools.SimpleTextFileLoader(new System.IO.MemoryStream(Files[0], false), CharacterEncoding, out temparray, out ErrorMessage))
            {
                return false;
            }

            // The header row is the first line whose trimmed text begins with this label. Lines
            // before it are preamble and are searched below for the value unit.
            string tempstring = "Time [Sec]";
            int headerLine = -1;
            for (int i = 0; i < temparray.GetUpperBound(0); i++)
            {
                if (temparray[i].Trim().Substring(0, tempstring.Length) == tempstring)
                {
                    headerLine = i;
                    break;
                }
            }
            if (headerLine < 0)
            {
                ErrorMessage = "Unable to find header in file. Looking for: \"" + tempstring + "\"";
                return false;
            }

            // Defaults to counts. The first preamble line starting with the intensity label
            // decides the unit, and if that line names neither unit the default stays.
            t0.DataType = DataValueType.Counts;
            for (int jj = 0; jj < headerLine; jj++)
            {
                if (temparray[jj].Trim().StartsWith("Intensity Vs Time"))
                {
                    if (temparray[jj].Trim().Contains("CPS"))
                    {
                        t0.DataType = DataValueType.CPS;
                        break;
                    }
                    else if(temparray[jj].Trim().Contains("Counts"))
                    {
                        t0.DataType = DataValueType.Counts;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            #region Pivot Headers and Data
            // The first column is the time column, so CountData is one less than the column count.
            // For example, header "Time [Sec],A,B" gives Headers {A, B}.
            string[] HeaderColumns = temparray[headerLine].Split(delim);
            int CountData = HeaderColumns.GetUpperBound(0);
            t0.Headers = new string[CountData];
            for (int i = 0; i < CountData; i++)
            {
                t0.Headers[i] = HeaderColumns[i + 1];
            }

            // Data ends at the line before the first line that is empty once commas and spaces are
            // removed, or at the final line if no such line exists.
            int endDataLine = -1;
            for (int i = (headerLine + 1); i <= temparray.GetUpperBound(0); i++)
            {
                if (temparray[i].Replace(",", "").Trim().Length <= 0)
                {
                    endDataLine = i - 1;
                    break;
                }
            }
            if (endDataLine < 0)
            {
                endDataLine = temparray.GetUpperBound(0);
            }

            // Equals the number of data rows, since headerLine sits just before the first one.
            int CountSweeps = endDataLine - headerLine;
            t0.Data = new string[CountData, CountSweeps];
            t0.SweepTimes = new string[CountSweeps];
            // Sweep times are shifted by one row: entry 0 is zero and entry k holds the time from
            // data row k-1 (0-based). Rows timed 0.1, 0.2, 0.3 give {0.000, 0.1, 0.2}, and the
            // last row's time is not stored.
            t0.SweepTimes[0] = "0.000";
            for (int i = (headerLine + 1); i <= endDataLine; i++)
            {
                string[] DataLine = temparray[i].Split(delim);
                // Skips the write for the last data row, whose index would be one past the end of
                // the array.
                if (i - (headerLine) <= t0.SweepTimes.GetUpperBound(0))
                {
                    t0.SweepTimes[i - (headerLine)] = DataLine[0].Trim();
                }
                // CSV column jj lands in mass row jj-1, matching the header shift above, and the
                // row index is the sweep index counted from zero.
                for (int jj = 1; jj <= DataLine.GetUpperBound(0); jj++)
                {
                    t0.Data[jj - 1, i - (headerLine + 1)] = DataLine[jj].Trim();
                }
            }
            #endregion

            t0.DwellTimes = new string[t0.Headers.Length];
            for(int i = 0; i < t0.Headers.Length; i++)
            {
                // Each header is parsed with the same header type the template records below, then
                // compared against the method entries. The first equal entry supplies the dwell
                // time.
                Isotope iso = HeaderImporter.Process(t0.Headers[i], HeaderImporterTypes.AgilentQQQ);

                bool found = false;
                for(int j = 0; j < DwellEntries.Count; j++)
                {
                    if(iso.Equals(DwellEntries[j].Mass))
                    {
                        t0.DwellTimes[i] = DwellEntries[j].DwellTime.ToString();
                        found = true;
                        break;
                    }
                }

                // A single unmatched column aborts the whole import and leaves Templates null.
                if(!found)
                {
                    ErrorMessage = "Unable to find dwell time for mass " + iso.ToString() + 
                        " in AcqMethod.xml file. Note that QQQ files depend on how the mass is defined, it is likely " +
                        "that " + iso.ToString() + " is not in the AcqMethod.xml file.";
                    return false;
                }
            }


            t0.HeaderType = HeaderImporterTypes.AgilentQQQ;

            Templates = new List<FileTemplate>(1);
            Templates.Add(t0);
            ErrorMessage = "";
            return true;
        }

    }
}
