/*
 * Parses a fixed-layout run file that holds values but no mass names. The masses therefore come
 * from the loading options as a '~'-separated list, where each item is a mass optionally followed
 * by ",FC" or ",IC". The list fixes both the header order and how many leading columns of each
 * data row are read, and the detector choices become per-mass uncertainty types. The file's first
 * line must name version 5. The entry name, start time and data start are read from fixed row
 * positions. InitTimingTemplate gives every mass the full sweep time as its dwell and computes no
 * jump time.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LADRlib.Chem;
using LADRlib.Util;

namespace LADRlib.DataIO.Importers
{
    public class Import_NuInstruments_NPRUN_v1
    {
        public static Encoding CharacterEncoding = Encoding.ASCII;

        /// <summary>
        /// Each mass gets a dwell equal to the whole sweep time, and no settling time is involved.
        /// With no masses it returns true and leaves the template untouched.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate)
        {
            if (Template.GetNumberOfMasses() <= 0) { return true; }
            double DwellTime = Template.SweepTime;
            if (!Template.SetUniformDwellTime(DwellTime))
            {
                return false;
            }
            return true;
        }


        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            Templates = null;

            // Both checks fail before the file is read, because headers cannot be built without
            // the supplied list.
            if(DataFileObject.LoadingOptions == null) { ErrorMessage = "Missing mass list. Loading options are null."; return false; }
            if(string.IsNullOrEmpty(DataFileObject.LoadingOptions.SupplementaryMassList)) { ErrorMessage = "Missing mass list. Nu Plasma RUN files do not contain the list of masses and they must be specified separately."; return false; }
            string[] masseslist = null; string[] detectorlist = null;
            masseslist = DataFileObject.LoadingOptions.SupplementaryMassList.Trim().Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
            detectorlist = new string[masseslist.Length];

            // Items are trimmed before validation. A detector field other than FC or IC
            // (case-insensitive) fails the import, and an item with no detector field defaults to
            // FC. For example "Si29,ic~Fe56" gives masses {Si29, Fe56} and detectors {IC, FC}.
            for(int i = 0; i < masseslist.Length; i++)
            {
                string[] tempparsing = masseslist[i].Split(',');
                string strtrim = tempparsing[0].Trim();
                if(!HeaderImporter.CheckFormat(strtrim, HeaderImporterTypes.StandardElementMass))
                {
                    ErrorMessage = "Invalid mass \"" + strtrim + "\" entered. Use either formatting, e.g. Si29 or 29Si."; return false;
                }
                masseslist[i] = strtrim;
                string FaraForIon = "FC";
                if(tempparsing.Length >= 2)
                {
                    if(tempparsing[1].Trim().ToUpperInvariant() == "FC")
                    {
                        FaraForIon = "FC";
                    }
                    else if(tempparsing[1].Trim().ToUpperInvariant() == "IC")
                    {
                        FaraForIon = "IC";
                    }
                    else
                    {
                        ErrorMessage = "Invalid detector type \"" + tempparsing[1] + "\" entered. Use either \"FC\" for Faraday Cup or \"IC\" for Ion Counter. Default is \"FC\"."; return false;
                    }
                }
                detectorlist[i] = FaraForIon;
            }

            FileTemplate t0 = new FileTemplate(DataFileFormats.NuInstruments_NPRUN_v1, 0);
            t0.DataType = DataValueType.CPS;
            t0.SweepTimeUnits = ImporterTimeUnits.Seconds;
            t0.DwellTimeUnits = ImporterTimeUnits.Seconds;
            t0.JumpTimeUnits = ImporterTimeUnits.Seconds;
            t0.SweepTimeType = SweepTimingType.Absolute;
            t0.DwellTimeType = DwellTimingType.Absent;
            t0.JumpTimeType = JumpTimingType.Absent;

            char delim = ',';
            string[] temparray;
            if (!Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out temparray, out ErrorMessage))
            {
                return false;
            }


            // The version line is compared after removing quotes and trimming, without regard to
            // case.
            if(temparray[0].Replace("\"", "").Trim().ToLowerInvariant() != "version 5")
            {
               ErrorMessage = "Currently LADR only loads \"Version 5\" of the Nu Plasma RUN file. If you have a different version please contact support."; return false;
            }

            // The timestamp and entry name come from fixed rows. Commas in the timestamp row
            // become spaces so its fields join into one string for the 12-hour pattern with AM/PM.
            int linetimestamp = 53;
            t0.AbsoluteStartTime = temparray[linetimestamp].Replace("\"", "").Replace(",", " ").Trim();
            t0.AbsoluteStartTimeFormat = "dd-MM-yyyy hh:mm:ss tt";
            int linenameofthefile = 52;
            t0.FileEntryName = temparray[linenameofthefile].Replace("\"", "").Trim();

            // Despite its name, this row is where data reading starts, and the row itself is
            // included.
            int startHeaderLine = 55;
            int CountData = masseslist.Length;
            t0.Headers = masseslist;

            int startDataLine = startHeaderLine;
            int endDataLine = -1;
            // Data ends before the first row that is empty after quote removal, or whose first
            // character is not a digit, point or minus as judged by IsNumeric.
            for (int i = (startDataLine); i <= temparray.GetUpperBound(0); i++)
            {
                if (string.IsNullOrEmpty(temparray[i].Replace("\"", "").Trim()) || temparray[i].Trim().Replace("\"", "").Length <= 0
                    || !IsNumeric(temparray[i].Replace("\"", "").Trim().Substring(0, 1))
                    )
                {
                    endDataLine = i - 1;
                    break;
                }
            }
            if (endDataLine < 0)
            {
                endDataLine = temparray.GetUpperBound(0);
            }
            // Rows are counted inclusively, so start and end on the same row give one sweep.
            int CountSweeps = endDataLine - startDataLine + 1;

            t0.Data = new string[CountData, CountSweeps];
            t0.SweepTimes = new string[CountSweeps];

            for (int i = (startDataLine); i <= endDataLine; i++)
            {
                // The first CountData fields are the values in mass-list order. The sweep time is
                // read from field CountData+1, skipping field CountData, so with three masses the
                // values come from fields 0-2 and the time from field 4. Times stay with their own
                // row rather than being shifted as in the other importers.
                string[] DataLine = temparray[i].Split(new char[] { delim }, StringSplitOptions.None);
                if (DataLine.Length > 0 && (!string.IsNullOrEmpty(DataLine[0])))
                {
                    for (int j = 0; j < CountData; j++)
                    {
                        t0.Data[j, i - startDataLine] = DataLine[j].Replace("\"", "").Trim();
                    }
                    t0.SweepTimes[i - startDataLine] = DataLine[CountData + 1].Replace("\"", "").Trim();
                }
            }



            t0.HeaderType = HeaderImporterTypes.StandardElementMass;
            // Ion counter masses get Poisson uncertainty and Faraday cup masses are marked
            // Unknown, in the same order as the mass list.
            t0.PerMassUncertaintyTypes = new LADRlib.Data.DataPointUncertaintyType[detectorlist.Length];
            for (int i = 0; i < detectorlist.Length; i++)
            {
                if(detectorlist[i] == "IC")
                {
                    t0.PerMassUncertaintyTypes[i] = Data.DataPointUncertaintyType.Poisson;
                }
                else
                {
                    t0.PerMassUncertaintyTypes[i] = Data.DataPointUncertaintyType.Unknown;
                }
            }



            Templates = new List<FileTemplate>(1);
            Templates.Add(t0);
            ErrorMessage = "";
            return true;
        }


        /// <summary>
        /// Tests a single-character string. Any longer or empty string returns false.
        /// </summary>
        private static bool IsNumeric(string Test)
        {
            switch (Test)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case ".":
                case "-":
                    return true;
                default:
                    return false;
            }
        }
    }
}
