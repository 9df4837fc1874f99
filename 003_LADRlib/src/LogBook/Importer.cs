using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace LADRlib.LogBook
{
    #region HelperTypes


    public class LaserLogFileImportParams
    {
        // A collection of custom headers used to find important columns.
        public List<string> EssentialHeaders = new List<string>();

        public string TimestampFormat;
        public string HeaderNameTimestamp;
        public string HeaderNameSeqNum;
        public string HeaderNameSubPNum;
        public string HeaderNameVertNum;
        public string HeaderNameComment;
        public string HeaderNameSpotSize;
        public string HeaderNameScanRate;
        public string HeaderNameLaserState;
        public string HeaderNameLaserRepRate;
        public string HeaderNameLaserEnergy;
        public string HeaderNameLaserFluence;
        public string HeaderNameIntendedX;
        public string HeaderNameIntendedY;
    }

    #endregion

    #region Importer

    /// <summary>
    /// Contains importers for the log files of different types of laser ablation systems.
    /// The log file is the file saved by the ablation system at the end of the ablation
    /// (or in real-time).
    /// </summary>
    public static class Importer
    {
        #region Laser Log Files

        /// <summary>
        /// Imports a CSV LaserLogFile exported by the Photon Machines GeoStar ablation system.
        /// </summary>
        public static bool ImportGeoStarCSVLaserLogFile(string Filename, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            LaserLogFileImportParams Param;

            // Set up import parameters for GeoStar CSV files
            Param = new LaserLogFileImportParams();
            Param.TimestampFormat = "yyyy-MM-dd H:mm:ss.fff";
            Param.HeaderNameTimestamp = "Timestamp".ToLowerInvariant();
            Param.HeaderNameSeqNum = "Sequence Number".ToLowerInvariant();
            Param.HeaderNameSubPNum = "SubPoint Number".ToLowerInvariant();
            Param.HeaderNameVertNum = "Vertix Number".ToLowerInvariant();
            Param.HeaderNameComment = "Comment".ToLowerInvariant();
            Param.HeaderNameSpotSize = "Spot Size (um)".ToLowerInvariant();
            Param.HeaderNameScanRate = "Scan Velocity (um/s)".ToLowerInvariant();
            Param.HeaderNameLaserState = "Laser State".ToLowerInvariant();
            Param.HeaderNameLaserRepRate = "Laser Rep. Rate (Hz)".ToLowerInvariant();
            Param.HeaderNameLaserEnergy = "Laser Energy (mJ)".ToLowerInvariant();
            Param.HeaderNameLaserFluence = "On-Sample Fluence (J.cm⁻²)".ToLowerInvariant();
            Param.HeaderNameIntendedX = "Intended X(um)".ToLowerInvariant();
            Param.HeaderNameIntendedY = "Intended Y(um)".ToLowerInvariant();

            // to try importing again with the alternative header ("Vertex Number" rather than "Vertix Number")
            Param.EssentialHeaders.Add(Param.HeaderNameTimestamp);
            Param.EssentialHeaders.Add(Param.HeaderNameSeqNum);
            Param.EssentialHeaders.Add(Param.HeaderNameSubPNum);
            Param.EssentialHeaders.Add(Param.HeaderNameVertNum);
            Param.EssentialHeaders.Add(Param.HeaderNameComment);
            Param.EssentialHeaders.Add(Param.HeaderNameLaserState);
            // Essential headers are the columns whose absence rejects the file; spot size, scan
            // rate, fluence and intended X/Y stay optional and are read only when present.
            Param.EssentialHeaders.Add(Param.HeaderNameLaserRepRate);
            Param.EssentialHeaders.Add(Param.HeaderNameLaserEnergy);

            // The first attempt uses the "Vertix Number" spelling. On failure the out values are
            // thrown away and the file is parsed again in full.
            bool result = ImportLaserLogFile(Filename, Param, out LogMeta, out LogEntries, out ErrorMessage);
            if (result)
                return result;

            // Try again with the known alternative header name.
            Param.EssentialHeaders.Remove(Param.HeaderNameVertNum);
            Param.HeaderNameVertNum = "Vertex Number".ToLowerInvariant();
            Param.EssentialHeaders.Add(Param.HeaderNameVertNum);
            // If this second attempt also fails, its error message is the one returned, so the
            // caller sees why the "Vertex Number" variant was rejected.
            return ImportLaserLogFile(Filename, Param, out LogMeta, out LogEntries, out ErrorMessage);
        }

        /// <summary>
        /// Imports a CSV LaserLogFile exported by the Elemental Scientific Lasers (ESL) ActiveView
        /// ablation systems.
        /// </summary>
        public static bool ImportESLActiveView2CSVLaserLogFile(string Filename, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            LaserLogFileImportParams Param;

            // Set up import parameters for ESL ActiveView 2 CSV files
            Param = new LaserLogFileImportParams();
            Param.TimestampFormat = "yyyy-MM-dd H:mm:ss.fff";
            Param.HeaderNameTimestamp = "Timestamp".ToLowerInvariant();
            Param.HeaderNameSeqNum = "Sequence Number".ToLowerInvariant();
            Param.HeaderNameSubPNum = "SubPoint Number".ToLowerInvariant();
            Param.HeaderNameVertNum = "Vertix Number".ToLowerInvariant();
            Param.HeaderNameComment = "Comment".ToLowerInvariant();
            Param.HeaderNameSpotSize = "Spot Size (um)".ToLowerInvariant();
            Param.HeaderNameScanRate = "Scan Velocity (um/s)".ToLowerInvariant();
            Param.HeaderNameLaserState = "Laser State".ToLowerInvariant();
            Param.HeaderNameLaserRepRate = "Laser Rep. Rate (Hz)".ToLowerInvariant();
            Param.HeaderNameIntendedX = "Intended X(um)".ToLowerInvariant();
            Param.HeaderNameIntendedY = "Intended Y(um)".ToLowerInvariant();

            // to try importing again with the alternative header ("Vertex Number" rather than "Vertix Number")
            Param.EssentialHeaders.Add(Param.HeaderNameTimestamp);
            Param.EssentialHeaders.Add(Param.HeaderNameSeqNum);
            Param.EssentialHeaders.Add(Param.HeaderNameSubPNum);
            Param.EssentialHeaders.Add(Param.HeaderNameVertNum);
            Param.EssentialHeaders.Add(Param.HeaderNameComment);
            // Unlike the GeoStar importer, rep rate and energy are not required here and no energy
            // or fluence header is set, so those values stay blank for these files.
            Param.EssentialHeaders.Add(Param.HeaderNameLaserState);
            
            bool result = ImportLaserLogFile(Filename, Param, out LogMeta, out LogEntries, out ErrorMessage);
            if (result)
                return result;

            // Try again with the known alternative header name.
            Param.EssentialHeaders.Remove(Param.HeaderNameVertNum);
            Param.HeaderNameVertNum = "Vertex Number".ToLowerInvariant();
            Param.EssentialHeaders.Add(Param.HeaderNameVertNum);
            return ImportLaserLogFile(Filename, Param, out LogMeta, out LogEntries, out ErrorMessage);
        }

        /// <summary>
        /// Imports a CSV LaserLogFile exported by the Teledyne Chromium UP213 laser ablation system.
        /// </summary>
        public static bool ImportTeledyneChromiumCSVLaserLogFile(string Filename, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            LaserLogFileImportParams Param;

            // Set up import parameters for Teledyne Chromium CSV files
            Param = new LaserLogFileImportParams();
            Param.TimestampFormat = "yyyy-MM-dd H:mm:ss.fff";
            Param.HeaderNameTimestamp = "Timestamp".ToLowerInvariant();
            Param.HeaderNameSeqNum = "Sequence Number".ToLowerInvariant();
            Param.HeaderNameSubPNum = "SubPoint Number".ToLowerInvariant();
            Param.HeaderNameVertNum = "Vertix Number".ToLowerInvariant();
            Param.HeaderNameComment = "Comment".ToLowerInvariant();
            Param.HeaderNameSpotSize = "Spot Size (um)".ToLowerInvariant();
            Param.HeaderNameScanRate = "Scan Velocity (um/s)".ToLowerInvariant();
            Param.HeaderNameLaserState = "Laser State".ToLowerInvariant();
            Param.HeaderNameLaserRepRate = "Laser Rep. Rate (Hz)".ToLowerInvariant();
            Param.HeaderNameIntendedX = "Intended X(um)".ToLowerInvariant();
            Param.HeaderNameIntendedY = "Intended Y(um)".ToLowerInvariant();

            // to try importing again with the alternative header ("Vertex Number" rather than "Vertix Number")
            Param.EssentialHeaders.Add(Param.HeaderNameTimestamp);
            Param.EssentialHeaders.Add(Param.HeaderNameSeqNum);
            Param.EssentialHeaders.Add(Param.HeaderNameSubPNum);
            Param.EssentialHeaders.Add(Param.HeaderNameVertNum);
            Param.EssentialHeaders.Add(Param.HeaderNameComment);
            // These are the same essential headers as the ESL ActiveView 2 importer, and the same
            // "Vertex Number" retry follows below.
            Param.EssentialHeaders.Add(Param.HeaderNameLaserState);

            bool result = ImportLaserLogFile(Filename, Param, out LogMeta, out LogEntries, out ErrorMessage);
            if (result)
                return result;

            // Try again with the known alternative header name.
            Param.EssentialHeaders.Remove(Param.HeaderNameVertNum);
            Param.HeaderNameVertNum = "Vertex Number".ToLowerInvariant();
            Param.EssentialHeaders.Add(Param.HeaderNameVertNum);
            return ImportLaserLogFile(Filename, Param, out LogMeta, out LogEntries, out ErrorMessage);
        }


        /// <summary>
        /// Imports a CSV LaserLogFile with a column-oriented data structure, where each line contains
        /// all the data on a single ablation-shot.
        /// </summary>
        private static bool ImportLaserLogFile(string Filename, LaserLogFileImportParams Params, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            ErrorMessage = "";
            LogEntries = new List<ImporterEntry>();
            LogMeta = new ImporterMeta();

            // These are the features common to GeoStar and ESL ActiveView 2 and Teledyne Chromium UP213 CSV files.
            LogMeta.ContainsTimestamps = true;
            LogMeta.TimeStampFormat = Params.TimestampFormat;
            LogMeta.ContainsLaserParameters = true;
            LogMeta.ContainsLaserGeometry = true;

            // Parse the file.
            List<List<string>> CSVData;
            if (!LADRlib.Util.CSV.ParseCSV(",", Filename, out CSVData, out ErrorMessage))
                return false;
            // A file with only a header line still passes this check; it is rejected later by the
            // empty-entry check after the loop.
            if (CSVData.Count <= 0)
            {
                ErrorMessage = "File is empty.";
                return false;
            }

            // Handle the headers
            List<string> Headers = CSVData[0];
            for (int i = 0; i < Headers.Count; i++)
                Headers[i] = Headers[i].ToLowerInvariant().Trim();
            foreach (string S in Params.EssentialHeaders)
            {
                if (!Misc.Parsing.ValidHeader(Headers, S))
                {
                    ErrorMessage = "Missing column header \"" + S + "\" in first line of CSV file.";
                    return false;
                }
            }

            // Go through the CSV data and pull out all the ablation events.
            // GeoStar CSV files can record multiple ablation events within the same log event.
            // Each entry is only complete when the next entry has begun or the file has ended.
            // A single entry can contain multiple ablations.
            // Each ablation is associated with its start time.
            ImporterEntry Entry = null;
            ImporterAblation Ablation = null;
            // Row 0 is the header row, so data starts at row 1. Each row is indexed by header
            // position, so a row with fewer cells than the header line throws rather than
            // returning false.
            for (int i = 1; i < CSVData.Count; i++)
            {
                // if this is the first shot of a new ablation entry, begin a new entry
                if (!string.IsNullOrEmpty(CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameSubPNum)]))
                {
                    // Fill in the end-time for the previous entry
                    if (Entry != null)
                    {
                        // Look at the previous line
                        for (int j = i - 1; j >= 0; j--)
                            // Find the last timestamp before the row with SubPNum "1"
                            if (CSVData[j][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)] != CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)])
                            {
                                Entry.EndTime = CSVData[j][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)];
                                Entry.TypeOfEndTime = EndTimeType.EndOfLogEntry;
                                break;
                            }
                        // If there was no good endtime to be found (i.e. because there was no previous shift),
                        // then we use the start-time of this entry instead.
                        if (string.IsNullOrEmpty(Entry.EndTime) | string.IsNullOrWhiteSpace(Entry.EndTime))
                        {
                            Entry.EndTime = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)];
                            Entry.TypeOfEndTime = EndTimeType.EndOfLogEntry;
                        }
                    }

                    // Begin the new entry.
                    Entry = new ImporterEntry();
                    LogEntries.Add(Entry);
                    // The Comment column is used as the sample name; the entry's own Comment field
                    // is never filled by this importer.
                    Entry.SampleName = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameComment)];
                    Entry.StartTime = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)];
                    Entry.TypeOfStartTime = StartTimeType.StartOfLogEntry;
                }

                // Handle the case when the laser is on.
                if (Entry != null)
                    if (CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameLaserState)].ToLowerInvariant() == "on")
                    {
                        // If there was no ablation object, this must be the first ablation
                        if (Ablation == null)
                        {
                            // Create a new ablation object
                            Ablation = new ImporterAblation();
                            Entry.Ablations.Add(Ablation);

                            // Add the last vertex of the previous ablation as the first line in the intended geometry
                            // This is a "patch" to deal with the fact that GeoStar gives intended geometry with an
                            // offset start position by adding on the start of the previous ablation.
                            if (Misc.Parsing.ValidHeader(Headers, Params.HeaderNameIntendedX) && Misc.Parsing.ValidHeader(Headers, Params.HeaderNameIntendedY) && i > 1)
                            {
                                string ValX = CSVData[i - 1][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameIntendedX)];
                                string ValY = CSVData[i - 1][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameIntendedY)];
                                if (!string.IsNullOrEmpty(ValX) && !string.IsNullOrEmpty(ValY))
                                    Ablation.Vertexes.Add(ValX + " " + ValY);
                            }
                        }

                        // Add start-time for the ablation
                        int TimestampIndex;
                        // Start time, rep rate, spot size, fluence and energy keep their first
                        // value seen while the laser is on. Scan rate further down takes its last
                        // value instead.
                        if (string.IsNullOrEmpty(Ablation.AblationStartTime))
                            if (Misc.Parsing.ValidHeaderAndIndex(Headers, Params.HeaderNameTimestamp, out TimestampIndex))
                                Ablation.AblationStartTime = CSVData[i][TimestampIndex];

                        // Add rep-rate
                        int RepRateIndex;
                        if (string.IsNullOrEmpty(Ablation.RepRate))
                            if (Misc.Parsing.ValidHeaderAndIndex(Headers, Params.HeaderNameLaserRepRate, out RepRateIndex))
                                Ablation.RepRate = CSVData[i][RepRateIndex];

                        // Add spot-size
                        int SpotSizeIndex;
                        if (string.IsNullOrEmpty(Ablation.SpotSize))
                            if (Misc.Parsing.ValidHeaderAndIndex(Headers, Params.HeaderNameSpotSize, out SpotSizeIndex))
                                Ablation.SpotSize = CSVData[i][SpotSizeIndex];

                        // Add recorded fluence
                        int RecordedFluenceIndex;
                        if (string.IsNullOrEmpty(Ablation.RecordedFluence))
                            if (Misc.Parsing.ValidHeaderAndIndex(Headers, Params.HeaderNameLaserFluence, out RecordedFluenceIndex))
                                Ablation.RecordedFluence = CSVData[i][RecordedFluenceIndex];

                        // Add recorded energy
                        int RecordedEnergyIndex;
                        if (string.IsNullOrEmpty(Ablation.RecordedEnergy))
                            if (Misc.Parsing.ValidHeaderAndIndex(Headers, Params.HeaderNameLaserEnergy, out RecordedEnergyIndex))
                                Ablation.RecordedEnergy = CSVData[i][RecordedEnergyIndex];

                        // Add geometry data (if any)
                        if (Misc.Parsing.ValidHeader(Headers, Params.HeaderNameIntendedX) && Misc.Parsing.ValidHeader(Headers, Params.HeaderNameIntendedY))
                        {
                            string ValX = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameIntendedX)];
                            string ValY = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameIntendedY)];
                            if (!string.IsNullOrEmpty(ValX) && !string.IsNullOrEmpty(ValY))
                                Ablation.Vertexes.Add(ValX + " " + ValY);
                        }

                        // Use the last Scan-value found for the ablation
                        // Geostar gives the same scan value lots of times inside each scan, so this
                        // avoids adding additional lines to the scan geometry
                        if (Misc.Parsing.ValidHeader(Headers, Params.HeaderNameScanRate))
                            Ablation.ScanRate = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameScanRate)];
                    }

                // Handle the case when the laser is off.
                if (Ablation != null)
                    if (CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameLaserState)].ToLowerInvariant() == "off")
                    {
                        // Fill in laser-off-time
                        if (Misc.Parsing.ValidHeader(Headers, Params.HeaderNameTimestamp))
                            Ablation.AblationEndTime = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)];

                        // Finish off the ablation
                        if (Ablation.Vertexes.Count == 1)
                            Ablation.AblationType = "spot";
                        if (Ablation.Vertexes.Count > 1)
                            Ablation.AblationType = "scan";
                        Ablation = null;
                    }

                // If this is the last element of the list
                // fill in the end date for the last logentry
                if (i == CSVData.Count - 1)
                {
                    if (Entry != null)
                        Entry.EndTime = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)];
                    if (Ablation != null)
                        Ablation.AblationEndTime = CSVData[i][Misc.Parsing.HeaderIndex(Headers, Params.HeaderNameTimestamp)];
                }
            }

            // Cleanup, checks
            if (LogEntries.Count <= 0)
            {
                ErrorMessage = "CSV file contained no ablations.";
                return false;
            }
            // Validate only rejects entries with no ablations, so any entry whose laser never
            // turned on fails the whole import.
            foreach (ImporterEntry E in LogEntries)
            {
                string LocalError;
                if (!E.Validate(out LocalError))
                {
                    ErrorMessage = "Problem with ablation #" + (LogEntries.IndexOf(E) + 1).ToString() + ". " + LocalError;
                    return false;
                }
            }

            // Done.
            LogMeta.ReferenceTimeForLog = LogEntries[0].ParsedStartTime(LogMeta.TimeStampFormat);
            ErrorMessage = "";
            return true;
        }
        #endregion

        #region Teledyne LOG files
        /// <summary>
        /// Imports a Photon Machines GeoStar "verbose" log-file.
        /// </summary>
        public static bool ImportGeoStarVerboseLOGFile(string Filename, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            LogMeta = new ImporterMeta();
            LogMeta.ContainsLaserParameters = true;
            LogMeta.ContainsLaserGeometry = true;
            LogMeta.ContainsTimestamps = true;
            // Unlike the CSV importers this uses "HH", so single-digit hours without a leading
            // zero will not parse.
            LogMeta.TimeStampFormat = "yyyy-MM-dd HH:mm:ss.fff";
            // A factor of 1e3 means the scan speeds in this log are taken to be in units a
            // thousand times smaller than microns per second; for example "0.05" becomes 50 µm/s.
            LogMeta.FactorScanRate = 1e3;
            LogEntries = new List<ImporterEntry>();

            // Parse the CSV file - but use tab as the seperator, since we need to work with
            // the free-text comments that can contain commas (so they can't be the seperator).
            List<List<string>> CSVData;
            if (!LADRlib.Util.CSV.ParseCSV("\t", Filename, out CSVData, out ErrorMessage))
                return false;
            if (CSVData.Count <= 0)
            {
                ErrorMessage = "File is empty.";
                return false;
            }

            // Go through the CSV data and pull out all the ablation events.
            // each GeoStar verbose log-entry parses into two importer-log entries:
            // Part I is the log event and metadata
            // Part 2 is the ablation event
            ImporterEntry LogEntry = null;
            ImporterAblation LogAblation = null;

            // Make copies of the above for the acquisition entries (so we know that
            // LASER ON has already been called in PART II).
            ImporterEntry LogEntry2 = null;
            ImporterAblation LogAblation2 = null;

            // THis is the main parsing step
            for (int i = 0; i < CSVData.Count; i++)
            {
                // Fix for blank lines that don't get parsed properly
                if (CSVData[i].Count >= 2)
                {
                    // Start a NEW METADATA/ABLATION
                    if (CSVData[i][1].Trim() == "- Next Point -")
                    {
                        // Fill in the time for the end of the PART II from the metadata header
                        if (LogEntry2 != null)
                            if (string.IsNullOrEmpty(LogEntry2.EndTime))
                                for (int j = i - 1; j >= 0; j--)
                                    if (CSVData[j][0] != CSVData[i][0])
                                    {
                                        LogEntry2.EndTime = CSVData[j][0];
                                        break;
                                    }

                        // Reset the second LogEntry
                        LogEntry2 = null;

                        // Make Part I of the new entry
                        LogEntry = new ImporterEntry();
                        // The first column holds the timestamp of each log line and the second
                        // holds the message text.
                        LogEntry.StartTime = CSVData[i][0]; // first column gives time.
                        LogAblation = new ImporterAblation();
                        LogEntry.Ablations.Add(LogAblation);
                    }

                    // Fill in the new log-entry
                    else if (LogEntry != null)
                    {
                        // Fill out sample-name
                        if (CSVData[i][1].Trim().StartsWith("Comment:"))
                            LogEntry.SampleName = CSVData[i][1].Trim().Substring("Comment:".Length).Trim(new char[] { ' ', '"', '\n', '\r' });

                        // Fill out sample-type
                        if (CSVData[i][1].Trim().StartsWith("Sample Type:"))
                        {
                            LogMeta.ContainsSampleTypes = true;
                            LogEntry.SampleType = CSVData[i][1].Trim().Substring("Sample Type:".Length).Trim();
                        }

                        // Fill out Quant-Name
                        if (CSVData[i][1].Trim().StartsWith("Quant Name:"))
                        {
                            LogMeta.ContainsQuantNames = true;
                            LogEntry.QuantName = CSVData[i][1].Trim().Substring("Quant Name:".Length).Trim();
                        }

                        // Fill in Energy Mode
                        if (CSVData[i][1].Trim().StartsWith("Current Laser Energy:"))
                            LogAblation.RecordedEnergy = CSVData[i][1].Trim().Substring("Current Laser Energy:".Length).Trim();

                        // Fill in Energy Mode
                        if (CSVData[i][1].Trim().StartsWith("Requested Energy:"))
                            LogAblation.IntendedEnergy = CSVData[i][1].Trim().Substring("Requested Energy:".Length).Trim();

                        // Fill in Fluence Mode
                        if (CSVData[i][1].Trim().StartsWith("On-Sample Fluence:"))
                            LogAblation.IntendedFluence = CSVData[i][1].Trim().Substring("On-Sample Fluence:".Length).Trim();

                        // Fill in Fluence Mode
                        if (CSVData[i][1].Trim().StartsWith("Requested On-Sample Fluence:"))
                            LogAblation.IntendedFluence = CSVData[i][1].Trim().Substring("Requested On-Sample Fluence:".Length).Trim();

                        // Fill in Laser Mode and type
                        if (CSVData[i][1].Trim() == "Single Point" || CSVData[i][1].Trim() == "Points Along a Path" || CSVData[i][1].Trim() == "Points Within an Area")
                            LogAblation.AblationType = "spot";
                        if (CSVData[i][1].Trim() == "Single Path" || CSVData[i][1].Trim() == "Paths Within an Area")
                            LogAblation.AblationType = "scan";

                        // Start a NEW PART II
                        if (CSVData[i][1].Trim().StartsWith("Point Ablation (") | CSVData[i][1].Trim().StartsWith("Path Ablation ("))
                        {
                            // Fill in end-time for the LogEntry2
                            if (LogEntry2 != null)
                                if (string.IsNullOrEmpty(LogEntry2.EndTime))
                                    for (int j = i - 1; j >= 0; j--)
                                        if (CSVData[j][0] != CSVData[i][0])
                                        {
                                            LogEntry2.EndTime = CSVData[j][0];
                                            break;
                                        }

                            // Insert the "2nd" Entry that records parameters that are set AFTER the LASER STARTS
                            // but might be read and logged later.
                            LogEntry2 = LogEntry.Clone();
                            LogAblation2 = LogEntry2.GetAblation();
                            if (LogAblation2 == null)
                            {
                                // This should never happen, of course!
                                LogAblation2 = new ImporterAblation();
                                LogEntry2.Ablations.Add(LogAblation2);
                            }
                            LogEntries.Add(LogEntry2);

                            // Fill in start-time for the LogEntry2
                            LogEntry2.StartTime = CSVData[i][0];
                        }

                        // Fill in Part II information (laser and geometry settings / results)
                        if (LogAblation2 != null)
                        {
                            // Fill in rep-rate
                            if (CSVData[i][1].Trim().StartsWith("Rep. Rate:"))
                                LogAblation2.RepRate = CSVData[i][1].Trim().Substring("Rep. Rate:".Length).Trim();

                            // Fill in spot-size
                            if (CSVData[i][1].Trim().StartsWith("Spot Size:"))
                            {
                                LogAblation2.SpotSize = CSVData[i][1].Trim().Substring("Spot Size:".Length).Trim();
                                // Text from "(#" onward is cut off, leaving only the size text
                                // before it.
                                if (LogAblation2.SpotSize.Contains("(#"))
                                    LogAblation2.SpotSize = LogAblation2.SpotSize.Substring(0, LogAblation2.SpotSize.IndexOf("(#")).Trim();
                            }

                            // Fill in spot-size
                            if (CSVData[i][1].Trim().StartsWith("Set Spot Size:"))
                            {
                                LogAblation2.SpotSize = CSVData[i][1].Trim().Substring("Set Spot Size:".Length).Trim();
                                if (LogAblation2.SpotSize.Contains("(#"))
                                    LogAblation2.SpotSize = LogAblation2.SpotSize.Substring(0, LogAblation2.SpotSize.IndexOf("(#")).Trim();
                            }

                            // Fill in scan-speed
                            if (CSVData[i][1].Trim().StartsWith("Scan Speed:"))
                                LogAblation2.ScanRate = CSVData[i][1].Trim().Substring("Scan Speed:".Length).Trim();

                            // Fill in ablation start time
                            if (CSVData[i][1].Trim() == "Laser Started" | CSVData[i][1].Trim() == "Laser stage triggering enabled.")
                                LogAblation2.AblationStartTime = CSVData[i][0];

                            // Fill in ablation end time
                            if (CSVData[i][1].Trim() == "Laser Stopped" | CSVData[i][1].Trim() == "Laser stage triggering disabled.")
                                LogAblation2.AblationEndTime = CSVData[i][0];

                            // Fill in synchronisation details.
                            if (CSVData[i][1].Trim() == "MS Trigger: Sending Pulse" || CSVData[i][1].Trim() == "MS Trigger: Turn On (DO Set High)") // PULSE event triggered (extra sync)
                            {
                                // An MS trigger line overrides the start time taken from the
                                // ablation header, so that Part II's times line up with the mass
                                // spectrometer.
                                LogEntry2.StartTime = CSVData[i][0];
                                LogEntry2.TypeOfStartTime = StartTimeType.MSTriggerOn;
                            }
                            if (CSVData[i][1].Trim() == "MS Trigger: Turn Off (DO Set Low)") // PULSE event triggered (extra sync)
                            {
                                // An end time set here is kept because the backward-search fills
                                // above run only when EndTime is empty.
                                LogEntry2.EndTime = CSVData[i][0];
                                LogEntry2.TypeOfEndTime = EndTimeType.MSTriggerOff;
                            }


                            // Fill in vertices
                            if (CSVData[i][1].Trim().StartsWith("Vertexes:"))
                            {
                                string GeometryRaw = CSVData[i][1].Trim().Substring("Vertexes:".Length).Trim();
                                // Vertex lists replace rather than append, so the last "Vertexes:"
                                // or "Position:" line wins.
                                LogAblation2.Vertexes = Misc.Parsing.SplitGeometryList(GeometryRaw);
                            }

                            // Fill in point-position
                            if (CSVData[i][1].Trim().StartsWith("Position:"))  // Not tested as yet...
                            {
                                string GeometryRaw = CSVData[i][1].Trim().Substring("Position:".Length).Trim();
                                LogAblation2.Vertexes = Misc.Parsing.SplitGeometryList(GeometryRaw);
                            }
                        }
                    }
                }
            }

            // Consistency Checks
            if (LogEntries.Count <= 0)
            {
                ErrorMessage = "LOG file contained no ablations.";
                return false;
            }
            foreach (ImporterEntry E in LogEntries)
            {
                string LocalError;
                if (!E.Validate(out LocalError))
                {
                    ErrorMessage = "Problem with ablation #" + (LogEntries.IndexOf(E) + 1).ToString() + ". " + LocalError;
                    return false;
                }
            }

            // Done.
            LogMeta.ReferenceTimeForLog = LogEntries[0].ParsedStartTime(LogMeta.TimeStampFormat);
            ErrorMessage = "";
            return true;
        }


        /// <summary>
        /// Imports a Teledyne EXP or LASE LOG file.
        /// </summary>
        public static bool ImportTeledyneEXPorLASELogFile(string Filename, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            LogMeta = new ImporterMeta();
            LogMeta.ContainsLaserParameters = true;
            LogMeta.ContainsTimestamps = true;
            LogMeta.ContainsLaserGeometry = true;
            LogMeta.TimeStampFormat = "yyyy-MM-dd HH:mm:ss.fff";
            LogMeta.FactorScanRate = 1e3;
            LogEntries = new List<ImporterEntry>();
            // All metadata is set but the import always returns false with no entries.
            ErrorMessage = "Not implemented.";
            return false;
        }
        #endregion
    }

    #endregion
}
