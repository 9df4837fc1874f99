/*
 * Fills the project's log book ledger from two kinds of source: a CODES-style CSV that is matched
 * to the project's data files by file name, or a laser log file that a format-specific importer
 * reads from a temporary copy. The imported entries are then laid onto the ledger in one of three
 * ways: by position, by rebuilding one entry per data file, or by converting log timestamps into
 * project time. SetLaserLogFileSourceFile stores the file and its format in LaserLogFileDataFile
 * and ExpectedLaserLogFileType, and ReloadLaserLogFile needs that to have happened first. The file
 * also forwards messages to the action log and error collator, and derives a time step for gas
 * background assessment from profile options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.SRM;
using LADRlib.DataIO;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.ActionLog;
using LADRlib.Util;

namespace LADRlib
{
    public partial class Project
    {
        #region Methods        

        #region LogBook

        /// <summary>
        /// Seeds a LogBook with data from an ablative pattern, CODES_LADR naming adheres to basis pattern naming:
        /// {SampleName}-{DateTime=”HHMM“}{SampleSec}-{RM} … where SampleName_SampleSeries is ALWAYS one set of characters, may include underscores, but NEVER a space otherwise it will 'break' the [Sample ID].
        /// Expects columns:
        ///         Col. 1: Filename (as written in ICP filenames.dat)
        ///         Col. 2: Sample Name
        ///         Col. 7: Mineral name (MSOffice/Excel "Select Concatenate" converted "\n" to <space>)
        ///         Col. 8: Sample type flags (only processes "Q" for QSC.).
        ///         Col. 9: Spot diameter (�m)
        ///         Col. 10: Repetition rate (Hz)
        ///         Col. 12: Fluence (J/cm2) 
        ///         Col. 13: Type (Spot, Map, Line, scan)
        ///         Col. 14: blank
        /// Accepted as widthCol MS/Excel csv format. minimum size for successful parse is 15 comma delimited columns (5 headers plus 10 element columns). 
        /// Will overwrite any determination is performed by the comparison to Master StdCSV.
        /// </summary>
        public bool ProcessLogBook_CODES(bool ParseOnly, Profile WorkingProfile, byte[] Contents, bool CreateMissingEntries, out string ErrorMessage)
        {
            // A full run first makes a complete parse-only pass over the same contents. If any row
            // would fail, for example a standard with no matching RM, the method returns before
            // the ledger is reset, so the existing log book survives a bad file.
            if (!ParseOnly)
            {
                if (!ProcessLogBook_CODES(true, WorkingProfile, Contents, CreateMissingEntries, out ErrorMessage)) //interel Parse Only
                    return false;
            }

            ErrorMessage = "";

            // Only a real pass clears the ledger and marks it as CODES format. A parse-only pass
            // never touches LogBookLedger.
            if (!ParseOnly) { LogBookLedger.Reset(); LogBookLedger.Format = LogBookFormatType.CODES; };

            if (Contents == null)
            {
                ErrorMessage = "Unable to load file."; return false;
            }

            if (Contents.Length == 0)
            {
                ErrorMessage = "File is empty."; return false;
            }

            List<List<string>> IU;
            // The bytes are split on commas into rows of cells. IU[row][column] is zero-based from
            // here on.
            if (!CSV.ParseCSV(",", Contents, out IU, out ErrorMessage))
                return false;

            if (IU.Count <= 0)
            {
                ErrorMessage = "File is empty."; return false;
            }

            // The element header is read from row index 3 and data rows start at index 6, so fewer
            // than 4 rows cannot hold the header.
            if (IU.Count < 4)
            {
                ErrorMessage = "File does not contain the expected header rows."; return false;
            }

            //Process the header
            List<int> ColumnsWithNumbers = new List<int>();
            // ColumnsWithNumbers and EncounteredIsotopes are parallel lists: position k of each
            // refers to the same element column. Data rows read values through that shared index.
            List<ElementSymbol> EncounteredIsotopes = new List<ElementSymbol>();

            //Zero index based, was col19 in the old version.
            List<string> CSVElementRow = IU[3];
            // Cells from index 15 onward are scanned. Any cell that resolves to an element symbol
            // becomes a data column, and cells that resolve to ElementSymbol.Empty are ignored, so
            // gaps between element columns are allowed.
            for (int i = 15; i < CSVElementRow.Count; i++)
            {
                ElementSymbol symp = PeriodicTable.GetSymbolFromString(CSVElementRow[i]);

                if (symp != ElementSymbol.Empty)
                {
                    ColumnsWithNumbers.Add(i);
                    EncounteredIsotopes.Add(symp);
                }
            }

            //Process the lines after the header
            foreach (FileEntryMetaData FEMD in GetAllFileEntryMetaDataEntries())
            {
                // Matching is driven by the project's data files, not by the CSV rows, so every
                // data file gets at most one ledger entry. CSV rows that name no loaded file are
                // silently unused. The extension is dropped and both sides are lowercased, so data
                // file "Run01.csv" matches a cell reading "RUN01".
                string FileName = Path.GetFileNameWithoutExtension(FEMD.FileName).ToLowerInvariant();

                bool IUFileFound = false;
                // The search starts at row index 6, below the header block. The first matching row
                // wins and the loop stops, so later duplicate file names are never read.
                for (int i = 6; i < IU.Count && !IUFileFound; i++)
                {
                    List<string> CSVLine = IU[i];
                    // At least 13 cells are needed because index 12 (ablation type) is the highest
                    // fixed column read below. Element columns past the end of a shorter row are
                    // skipped.
                    if (CSVLine.Count >= 13 && !(string.IsNullOrEmpty(CSVLine[0]) | string.IsNullOrWhiteSpace(CSVLine[0])))
                    {
                        // Cell 0 is lowercased but neither trimmed nor stripped of an extension.
                        // It must equal the bare file name exactly.
                        string FN = CSVLine[0].ToLowerInvariant();
                        if (FileName == FN)
                        {
                            string SampleName = CSVLine[1].Trim();

                            // The entry takes its time span from the data file itself. The CSV
                            // supplies only descriptive fields, not timing.
                            LogBookEntry LBE = new LogBookEntry(EntryProvenance.LogBookFile);
                            LBE.SourceFilename = FEMD.FileName;
                            LBE.SourceFileSpan = FEMD.Span.Clone();

                            // An empty Sample Name cell falls back to the data file's own name.
                            LBE.SampleName = (SampleName.Length > 0 ? SampleName : FEMD.Name);
                            LBE.SampleSpan = FEMD.Span.Clone();

                            LBE.MineralName = CSVLine[6].Trim();
                            // Column index 7 holds the sample type flags. These decide whether the
                            // entry is treated as a standard in the branch below.
                            LBE.SetTypes(LogBookTypeHelper.SampleFlagTypes(CSVLine[7]));

                            //If this is an SRM, find out which one it is, need M/A settings
                            if (LBE.LogBookEntryType.IsAStandard())
                            {
                                SRM.SRM foundsrm = null;

                                //Try RM's
                                if (WorkingProfile != null && WorkingProfile.StandardReferenceMaterials.StandardReferenceMaterials != null)
                                {
                                    // The first RM in the profile whose label strictly matches the
                                    // sample name is taken. Order in the profile therefore settles
                                    // which RM wins when several would match.
                                    foreach (SRM.SRM SRM in WorkingProfile.StandardReferenceMaterials.StandardReferenceMaterials)
                                    {
                                        if (SRM.MatchesLabelStrictly(SampleName))
                                        {
                                            //SRM is a match!
                                            foundsrm = SRM;
                                            break;
                                        }
                                    }

                                }
                                if (foundsrm != null)
                                {
                                    LBE.SRMName = foundsrm.UniqueName;
                                }

                                //if its an RM and an SRM, its an SRM
                                //if its not an RM and an SRM, its not an SRM
                                //if its an RM but no SRM, its unknown, 
                                if (foundsrm == null)
                                {
                                    // A standard that matches no RM aborts the whole import, not
                                    // just this row. On a real pass the partly filled ledger is
                                    // reset so no half-loaded log book remains.
                                    if (!ParseOnly) LogBookLedger.Reset();
                                    ErrorMessage = "Unable to match \"" + SampleName + "\" to SRM collection."; return false;
                                }

                            }

                            //Get laser params, which we only expect if there is a RepRate and Fluence
                            LBE.LaserParameters = new LaserParams();

                            //'' Mhz, or  '' Hz
                            double RepRate;
                            // Column index 9 is the repetition rate. Trim strips the listed
                            // characters from both ends, so "10 Hz" becomes "10 hz" and then "10".
                            // A cell that still fails to parse leaves RepRate unset rather than
                            // failing the row.
                            if (Parsing.TryParseDouble(CSVLine[9].Trim().ToLowerInvariant().Trim(new char[] { 'ΐ', 'h', 'z', ' ' }), out RepRate))
                            {
                                LBE.LaserParameters.RepRate = RepRate;
                            }
                            //15 or 10 or 25 um
                            double SpotSize;
                            // Column index 8 is the spot size. Unit letters and spaces are
                            // stripped the same way, so "25 um" becomes 25.
                            if (Parsing.TryParseDouble(CSVLine[8].Trim().ToLowerInvariant().Trim(new char[] { 'ΐ', 'µ', 'm', 'u', ' ' }), out SpotSize))
                            {
                                LBE.LaserParameters.SpotSize = SpotSize;
                            }
                            //XX J/cm2
                            double Fluence;
                            // Column index 11 is the fluence. Only the listed characters and
                            // spaces are trimmed here, and a cell that does not parse is skipped
                            // without error.
                            if (Parsing.TryParseDouble(CSVLine[11].Trim().Trim().ToLowerInvariant().Trim(new char[] { 'ΐ', ' ' }), out Fluence))
                            {
                                LBE.LaserParameters.Fluence = Fluence;
                            }

                            // Column index 12 names the ablation type. Comparison is
                            // case-insensitive after trimming, and any other text, including
                            // "scan", becomes Unknown.
                            switch (CSVLine[12].Trim().ToLowerInvariant())
                            {
                                case "spot":
                                    {
                                        LBE.LaserParameters.TypeOfAblation = LaserAblationType.Spot;
                                        break;
                                    }
                                case "line":
                                    {
                                        LBE.LaserParameters.TypeOfAblation = LaserAblationType.Line;
                                        break;
                                    }
                                case "map":
                                    {
                                        LBE.LaserParameters.TypeOfAblation = LaserAblationType.Map;
                                        break;
                                    }
                                default:
                                    {
                                        LBE.LaserParameters.TypeOfAblation = LaserAblationType.Unknown;
                                        break;
                                    }
                            }

                            //Parsing the Wt% percent for each found element
                            for (int cir = 0; cir < ColumnsWithNumbers.Count; cir++)
                            {
                                // col is the CSV column of the cir-th element. The same cir
                                // indexes EncounteredIsotopes to name the element.
                                int col = ColumnsWithNumbers[cir];
                                double dbl;

                                // The bounds check lets shorter rows skip trailing element
                                // columns. A value such as "12.5%" loses its percent sign and is
                                // stored as 12.5 weight percent.
                                if (col < CSVLine.Count && Parsing.TryParseDouble(CSVLine[col].Trim().Trim().ToLowerInvariant().Trim(new char[] { '%' }), out dbl))
                                {
                                    // The composition list is created only when the first element
                                    // value parses. If no element cell parses, Compositions keeps
                                    // whatever value the new entry started with.
                                    if (LBE.Compositions == null)
                                        LBE.Compositions = new List<Composition>();

                                    Composition comp = new Composition(EncounteredIsotopes[cir]);
                                    comp.WeightPercent = new LADRlib.MathLib.Value(dbl);

                                    LBE.Compositions.Add(comp);
                                }
                            }

                            // In the parse-only pass the fully built entry is discarded. Only the
                            // real pass adds it to the ledger.
                            if (!ParseOnly)
                                LogBookLedger.Log.Add(LBE);

                            IUFileFound = true;
                            break;
                        }
                    }

                }

                // With CreateMissingEntries set, a data file that has no CSV row still gets a bare
                // DataFile-provenance entry. It is named after the file, with no type, laser
                // parameters or compositions.
                if (!IUFileFound && CreateMissingEntries)
                {
                    LogBookEntry LBE = new LogBookEntry(EntryProvenance.DataFile);
                    LBE.SourceFilename = FEMD.FileName;
                    LBE.SourceFileSpan = FEMD.Span.Clone();

                    LBE.SampleName = FEMD.Name;
                    LBE.SampleSpan = FEMD.Span.Clone();

                    if (!ParseOnly)
                        LogBookLedger.Log.Add(LBE);
                }
            }

            // A real pass that added nothing, for example because no names matched and
            // CreateMissingEntries was false, counts as a failure and leaves the ledger reset.
            if (!ParseOnly && LogBookLedger.Log.Count <= 0)
            {
                ErrorMessage = "The file was opened but no entires could be matched to the loaded files.";
                LogBookLedger.Reset();
                return false;
            }

            ErrorMessage = "";
            return true;
        }

        public bool SetLaserLogFileSourceFile(LaserLogFileFormat LaserLogFileType, string Filename, Profile WorkingProfile, out string ErrorMessage, bool IgnoreParseErrors)
        {
            // Only the bare file name is kept on the DataFile. The full path is used just to load
            // it.
            string TruncFilename = Path.GetFileName(Filename);

            if (!System.IO.File.Exists(Filename))
            {
                ErrorMessage = "File does not exist.";
                return false;
            }

            DataFile F;
            try
            {
                F = new DataFile(Filename, LADRlib.DataIO.DataFileFormats.Unknown, null); ;
                F.Filename = TruncFilename;
                
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unable to load file. " + ex.Message; return false;
            }

            ImporterMeta LogMeta;
            List<ImporterEntry> LogEntries;
            // With IgnoreParseErrors false, the file is parsed once purely to validate it, and the
            // parsed meta and entries are thrown away. The ledger itself is only filled later by
            // ReloadLaserLogFile.
            if (!IgnoreParseErrors)
            {
                if (!ParseLaserLogFile(LaserLogFileType, WorkingProfile, F.GetFileContents(), out LogMeta, out LogEntries, out ErrorMessage))
                {
                    return false;
                }
            }

            // These two fields are set only after every check has passed, so a failed call leaves
            // any previously set laser log file and format in place. ReloadLaserLogFile reads
            // both.
            LaserLogFileDataFile = F;
            ExpectedLaserLogFileType = LaserLogFileType;

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Parse Laser Log File Contents.
        /// </summary>
        public bool ParseLaserLogFile(LaserLogFileFormat ExpectedFormat, Profile WorkingProfile, byte[] FileContents, out ImporterMeta LogMeta, out List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            LogMeta = null;
            LogEntries = null;

            // Null and zero-length contents are rejected before any temporary file is created.
            if (FileContents == null || FileContents.Length == 0)
            {
                ErrorMessage = "The laser log file is empty.";
                return false;
            }

            //so the importer can try and parse all the various formats by itself.
            string TempFile = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(TempFile, FileContents);
            }
            catch (Exception)
            {
                ErrorMessage = "Unable to create temporary file: " + TempFile;
                return false;
            }

            // Each supported format has its own importer that fills LogMeta and LogEntries. Any
            // other enum value fails with a message naming the format.
            switch (ExpectedFormat)
            {
                case LaserLogFileFormat.GeoStar_Verbose_v1:
                    if (!Importer.ImportGeoStarVerboseLOGFile(TempFile, out LogMeta, out LogEntries, out ErrorMessage))
                        return false;
                    break;

                case LaserLogFileFormat.Geostar_CSV_v1:
                    if (!Importer.ImportGeoStarCSVLaserLogFile(TempFile, out LogMeta, out LogEntries, out ErrorMessage))
                        return false;
                    break;

                case LaserLogFileFormat.ESI_v1:
                    if (!Importer.ImportESLActiveView2CSVLaserLogFile(TempFile, out LogMeta, out LogEntries, out ErrorMessage))
                        return false;
                    break;

                case LaserLogFileFormat.Teledyne_v1:
                    if (!Importer.ImportTeledyneChromiumCSVLaserLogFile(TempFile, out LogMeta, out LogEntries, out ErrorMessage))
                        return false;
                    break;

                default:
                    {
                        ErrorMessage = "Unknown or unsupported laser log file format \"" + ExpectedFormat.ToString() + "\"."; ;
                        return false;
                    }
            }

            // An importer can report success yet yield no entries. Callers rely on at least one
            // entry, so that case is turned into a failure here.
            if (LogEntries == null || LogEntries.Count <= 0)
            {
                ErrorMessage = "The laser log file did not contain any complete entries to import.";
                return false;
            }

            // Later steps read flags such as ContainsTimestamps and TimeStampFormat from LogMeta
            // without a null check, so a missing meta object is rejected here.
            if (LogMeta == null)
            {
                ErrorMessage = "The laser log file importer did not assign any meta data, this is most likely a programing error, sorry.";
                return false;
            }

            ErrorMessage = "";
            return true;
        }

        public bool ReloadLaserLogFile(ShowPopupDelegate ShowPopup, Profile WorkingProfile, out string ErrorMessage)
        {
            // SetLaserLogFileSourceFile must have succeeded earlier, because this method re-reads
            // the stored file and reuses the stored format instead of taking them as arguments.
            if (LaserLogFileDataFile == null)
            {
                ErrorMessage = "The laser log file has not been set.";
                return false;
            }

            //So we know which parser to use since we did not re-specify.
            //Now re-import from it
            ImporterMeta LogMeta;
            List<ImporterEntry> LogEntries;
            // The stored DataFile supplies the bytes again, so edits to the log book or profile
            // since the file was set are applied on this fresh parse.
            if (!ParseLaserLogFile(ExpectedLaserLogFileType, WorkingProfile, LaserLogFileDataFile.GetFileContents(), out LogMeta, out LogEntries, out ErrorMessage))
            {
                return false;
            }

            if (!PopulateLogBook(ShowPopup, LogMeta, LogEntries, out ErrorMessage))
            {
                return false;
            }

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Given loaded importer meta data and importer entries within it, apply that to the project's log book.
        /// </summary>
        private bool PopulateLogBook(ShowPopupDelegate ShowPopUp, ImporterMeta LogMeta, List<ImporterEntry> LogEntries, out string ErrorMessage)
        {
            // The import style is picked from counts, tested in this order. If the ledger already
            // has as many entries as the log, entries are paired by position. Otherwise, if the
            // number of data file entries equals it, the ledger is rebuilt per file. Otherwise an
            // empty ledger plus timestamps allows matching by time. For example, an empty ledger,
            // 3 data files and 3 log entries gives ByFile, while an empty ledger, 1 data file and
            // 40 timestamped entries gives ByTime.
            ImportStyle whichstyle = ImportStyle.Unknown;
            if (LogBookLedger.Log.Count == LogEntries.Count)
            {
                //As best as we can know, a one-to-one correspondance.
                whichstyle = ImportStyle.ByEntry;

            }
            else if (GetAllFileEntryMetaDataEntries().Count == LogEntries.Count)
            {
                //One to many, the same log entry applies to all of the entries in the file.
                whichstyle = ImportStyle.ByFile;

            }
            else if (LogBookLedger.Log.Count <= 0 & LogMeta.ContainsTimestamps)
            {
                //Nothing in the log book and we have time stamps.
                whichstyle = ImportStyle.ByTime;

            }

            // When no style fits, the public overload turns Unknown into an explanatory error and
            // nothing further happens.
            if (!PopulateLogBook(LogMeta, LogEntries, whichstyle, out ErrorMessage))
            {
                return false;
            }

            //if no RMs 
            if (LogBookLedger.GetAllCalibationStandards().Count <= 0)
            {
                //No RMs in the file, see if any RMaxes from the menu are included in the import

                Dictionary<string, int> RMsFound = new Dictionary<string, int>();

                foreach (LogBookEntry LBE in LogBookLedger.Log)
                {
                    if (LBE.LogBookEntryType.IsA(SampleType.Unknown))
                    {
                        SRM.SRM TRM = FindRMinProfile(LBE.SampleName);
                        if (TRM != null)
                        {
                            // The dictionary counts entries per RM. For example, three entries all
                            // named after one RM give a single key with the value 3.
                            if (!RMsFound.ContainsKey(TRM.UniqueName)) RMsFound[TRM.UniqueName] = 0;
                            RMsFound[TRM.UniqueName]++;
                        }
                    }
                }

                if (RMsFound.Count > 0)
                {
                    StringBuilder SB = new StringBuilder();

                    SB.Append("Laser log files are not ideal because they do not explicitely identify the primary and secondary RMs. In this case there was a match based on the sample name for " + RMsFound.Count + " RMs in the profile. They are:");
                    SB.Append(Environment.NewLine);
                    SB.Append(Environment.NewLine);

                    foreach (KeyValuePair<string, int> TKVP in RMsFound)
                    {
                        SB.Append(TKVP.Key + " (" + TKVP.Value + " times)");
                        SB.Append(Environment.NewLine);
                    }

                    SB.Append(Environment.NewLine);
                    SB.Append("The option \"Profile.LogBookMatchForRMs\" used for name matching is currently set to \"" + CurrentWorkingProfile.Options.GetOption("Profile.LogBookMatchForRMs").StringValue + "\".");
                    SB.Append(Environment.NewLine);
                    SB.Append(Environment.NewLine);

                    SB.Append("Do you wish to import these RMs and assign them as calibration standards for this Project?");

                    // A null ShowPopUp is treated as answering Yes, so a caller with no UI
                    // converts the matches automatically.
                    if (ShowPopUp == null || ShowPopUp(SB.ToString(), "Import RMs?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        //Make it so.
                        foreach (LogBookEntry LBE in LogBookLedger.Log)
                        {
                            // The same name lookup is repeated here, so each entry counted above
                            // is now marked as a calibration standard and linked to its RM.
                            if (LBE.LogBookEntryType.IsA(SampleType.Unknown))
                            {
                                SRM.SRM TRM = FindRMinProfile(LBE.SampleName);
                                if (TRM != null)
                                {
                                    LBE.SRMName = TRM.UniqueName;
                                    LBE.LogBookEntryType.SetType(SampleType.CalibrationStandard);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Leave it unknown, the user can add SRM references into the log book if they want, its harmless basically. 
                    }
                }
                else
                {
                    //Note that that the user had an option and why it failed, but that they can try again or edit log book manually.
                    //so the user can edit their aliases and try again, that was likely the issue that caused the mismatch
                    if (ShowPopUp != null)
                    {
                        StringBuilder SB = new StringBuilder();

                        SB.Append("Laser log files are not ideal because they do not explicitely identify the primary and secondary RMs. In this case the file was loaded but the laser log file did not contain any RMs from your Profile.");
                        SB.Append(Environment.NewLine);
                        SB.Append(Environment.NewLine);
                        SB.Append("You may need to add RMs or add \"Alias\" entries to your existing RM definition, or try a more relaxed option for name matching");
                        SB.Append(Environment.NewLine);
                        SB.Append(Environment.NewLine);

                        SB.Append("The option \"Profile.LogBookMatchForRMs\" used for name matching is currently set to \"" + CurrentWorkingProfile.Options.GetOption("Profile.LogBookMatchForRMs").StringValue + "\".");

                        SB.Append(Environment.NewLine);
                        SB.Append(Environment.NewLine);
                        SB.Append("Consider using the Universal Log Book format instead.");

                        ShowPopUp(SB.ToString(), "No Known RMs in Laser Log File", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }

            }

            // When this profile option is on, an Unknown entry that has a positive scan rate and
            // scan geometry is retyped as Map. Each change is logged with its 1-based entry
            // number.
            if (CurrentWorkingProfile.Options.GetOption("Profile.LoadLaserLogBookScansAsMap").BooleanValue)
            {
                AddToActionLog(ErrorLevel.Lv0_Info, "Profile option \"Profile.LoadLaserLogBookScansAsMap\" is true, converting samples marked as \"Unknown\" to \"Map\" if they satisfy the requirements...");
                for (int i = 0; i < LogBookLedger.Log.Count; i++)
                {
                    LogBookEntry LBE = LogBookLedger.Log[i];
                    if (LBE.LogBookEntryType.IsA(SampleType.Unknown) && LBE.LaserParameters.ScanRate > 0 && LBE.Geometry.IsAScan)
                    {
                        LBE.LogBookEntryType.SetType(SampleType.Map);
                        AddToActionLog(ErrorLevel.Lv0_Info, "Changing entry #" + (i + 1) + " to \"Map\" because it has both a scan rate and the expected geometry defined.");
                    }
                }
            }

            // A failure in AutoSRMs is only logged as a warning. The log book import itself still
            // reports success.
            if (!AutoSRMs(out ErrorMessage))
            {
                AddToActionLog(ErrorLevel.Lv1_Warning, "Project Auto-Actions Warning: " + ErrorMessage);
            }

            return true;
        }

        public bool PopulateLogBook(ImporterMeta ImportedMeta, List<ImporterEntry> ImportedEntries, ImportStyle Style, out string ErrorMessage)
        {
            // ByTime rebuilds the ledger from the log alone. ByFile rebuilds it from the data
            // files and then pairs entries by position. ByEntry pairs entries with the existing
            // ledger without changing its spans.
            switch (Style)
            {
                case ImportStyle.Unknown:
                    {
                        ErrorMessage = "Unsupported populate style.\n\nTo import by time, ensure the Project contains a single data file and the log book ledger is empty.\n\nTo import by data file ensure the number of entries in the laser log file (" + ImportedEntries.Count + ") matches the number of data file entries in the Project (" + GetAllFileEntryMetaDataEntries().Count + ").\n\nTo import by entry, edit the log book ledge to ensure the number of log book entries matches the number of entries in the laser log file (" + ImportedEntries.Count + ").";
                        return false;
                    }
                case ImportStyle.ByTime:
                    return PopulateLogBook_ByTime(ImportedMeta, ImportedEntries, out ErrorMessage);

                case ImportStyle.ByFile:
                    return PopulateLogBook_ByFile(ImportedMeta, ImportedEntries, out ErrorMessage);

                case ImportStyle.ByEntry:
                    return PopulateLogBook_ByEntry(ImportedMeta, ImportedEntries, out ErrorMessage);

                default:
                    // Only the four listed styles are handled. Any other value throws instead of
                    // returning false.
                    throw new Exception("Unsupported import style.");
            }
        }

        private bool PopulateLogBook_ByTime(ImporterMeta LogMeta, List<ImporterEntry> ImportedEntries, out string ErrorMessage)
        {
            if (!LogMeta.ContainsTimestamps)
            {
                ErrorMessage = "Unable to populate by time, log file does not contain any timestamps.";
                return false;
            }

            // DateTime.MinValue serves as the "not set" marker for times throughout this file, so
            // a log without a reference time cannot be placed on the project time axis.
            if (LogMeta.ReferenceTimeForLog == DateTime.MinValue)
            {
                ErrorMessage = "Unable to populate by time, unknown reference time.";
                return false;
            }

            if (ImportedEntries == null || ImportedEntries.Count <= 0)
            {
                ErrorMessage = "No entries to populate.";
                return false;
            }

            //Check
            foreach (ImporterEntry TIE in ImportedEntries)
            {
                if (!TIE.TimingIsPresentAndCorrect(LogMeta.TimeStampFormat))
                {
                    ErrorMessage = "Invalid or missing timing on ablation #" + (ImportedEntries.IndexOf(TIE) + 1) + ".";
                    return false;
                }
            }

            //Prep
            LogBookLedger.Reset();

            //Populate
            DateTime reftime = LogMeta.ReferenceTimeForLog;

            foreach (ImporterEntry TIE in ImportedEntries)
            {
                LogBookEntry TLBE = new LogBookEntry(EntryProvenance.LaserLogFile);

                //Times. 
                double ablation_start_delta_secs = (TIE.ParsedStartTime(LogMeta.TimeStampFormat) - reftime).TotalSeconds;
                // Times become seconds on the project axis, offset from the project's minimum time
                // point. For example, with reference 10:00:00, start 10:01:00, end 10:02:30 and a
                // minimum time point of 0, the sample span is 60 to 150 s.
                double ablation_end_delta_secs = ablation_start_delta_secs + (TIE.ParsedEndTime(LogMeta.TimeStampFormat) - TIE.ParsedStartTime(LogMeta.TimeStampFormat)).TotalSeconds;
                TLBE.SampleSpan = new TimePeriod(ProjectData.MinimumTimepoint + ablation_start_delta_secs, ProjectData.MinimumTimepoint + ablation_end_delta_secs);

                DateTime lstm = TIE.ParsedAblationStartTime(LogMeta.TimeStampFormat);
                DateTime letm = TIE.ParsedAblationEndTime(LogMeta.TimeStampFormat);
                // The known ablation span is stored relative to the sample start, not in project
                // time. For example, ablation from 10:01:10 to 10:02:20 gives project times 70 and
                // 140, then 10 to 80 s within the 60 to 150 s sample.
                if (lstm != DateTime.MinValue & letm != DateTime.MinValue)
                {
                    double abl_start_dt = ProjectData.MinimumTimepoint + (lstm - reftime).TotalSeconds;
                    double abl_end_dt = abl_start_dt + (letm - lstm).TotalSeconds;
                    TLBE.KnownAblationSpan = new TimePeriod(abl_start_dt - TLBE.SampleSpan.StartTime, abl_end_dt - TLBE.SampleSpan.StartTime);
                }
                else if (lstm != DateTime.MinValue)
                {
                    double abl_start_dt = ProjectData.MinimumTimepoint + (lstm - reftime).TotalSeconds;
                    double abl_end_dt = TLBE.SampleSpan.EndTime;
                    TLBE.KnownAblationSpan = new TimePeriod(abl_start_dt - TLBE.SampleSpan.StartTime, abl_end_dt - TLBE.SampleSpan.StartTime);
                }

                // Entries whose span is shorter than 5 s are dropped and never reach the ledger.
                // The ledger can therefore end up with fewer entries than the log.
                if (TLBE.SampleSpan.TotalTimeSpan < 5) continue; //Prevent crazy small internal log timing issues (i.e. GeoStar) from messing up merge.

                TLBE.SampleName = TIE.SampleName;
                if (LogMeta.ContainsLaserParameters)
                {
                    // Each optional block is applied only when the importer's meta data says the
                    // log carries that kind of field. Otherwise the entry keeps its defaults.
                    TLBE.LaserParameters = TIE.ParsedLaserParams(LogMeta);
                }
                //Geometry
                if (LogMeta.ContainsLaserGeometry)
                {
                    TLBE.Geometry = TIE.ParsedLaserGeometry(LogMeta);
                }
                if (LogMeta.ContainsSampleTypes)
                {
                    TLBE.SetTypes(LogBookTypeHelper.SampleFlagTypes(TIE.SampleType));
                    if (TLBE.LogBookEntryType.IsAStandard())
                    {
                        // The RM lookup uses SampleEntryName rather than SampleName. A standard
                        // with no RM in the profile is demoted to Unknown instead of failing the
                        // import.
                        SRM.SRM FRM = FindRMinProfile(TLBE.SampleEntryName);
                        if (FRM != null)
                            TLBE.SRMName = FRM.UniqueName;
                        else TLBE.LogBookEntryType.SetType(SampleType.Unknown); //Not an error, LogBooks often mark secondaries as unknown. Just don't add it to the SRM table.
                    }
                }
                if (LogMeta.ContainsQuantNames)
                {
                    TLBE.QSName = TIE.QuantName;
                }

                //The backup plan.
                FileEntryMetaData TFEMD = GetMetaDataByTimespan(TLBE.SampleSpan);
                if (TFEMD != null)
                {
                    TLBE.SourceFilename = TFEMD.FileName;
                    TLBE.SourceFileSpan = TFEMD.Span;
                }

                //Add it to the log.
                LogBookLedger.Log.Add(TLBE);
            }

            ErrorMessage = "";
            return true;
        }
        private bool PopulateLogBook_ByFile(ImporterMeta LogMeta, List<ImporterEntry> ImportedEntries, out string ErrorMessage)
        {
            if (ImportedEntries == null || ImportedEntries.Count <=0)
            {
                ErrorMessage = "No entries to populate.";
                return false;
            }

            // This check compares against OriginalDataFiles, while the error text reports the
            // count of data file entries.
            if (ImportedEntries.Count != OriginalDataFiles.Count)
            {
                ErrorMessage = "The number of data file entries (" + GetAllFileEntryMetaDataEntries().Count + ") does not match the number of entries in the laser log file (" + ImportedEntries.Count + "). If you have a non-standard Project you can \"Allocate from Source Files\" then edit the log book so it has " + ImportedEntries.Count + " entries and then try again.";
                return false;
            }

            //Make it so.
            LogBookAutoPopulation();

            return PopulateLogBook_ByEntry(LogMeta, ImportedEntries, out ErrorMessage);
        }

        private bool PopulateLogBook_ByEntry(ImporterMeta LogMeta, List<ImporterEntry> ImportedEntries, out string ErrorMessage)
        {
            if (ImportedEntries == null || ImportedEntries.Count <= 0)
            {
                ErrorMessage = "No entries to populate.";
                return false;
            }

            // Pairing is purely positional, so the i-th log entry updates the i-th ledger entry.
            // The counts must therefore match exactly.
            if (ImportedEntries.Count != LogBookLedger.Log.Count)
            {
                ErrorMessage = "The number of entries in the log (" + LogBookLedger.Log.Count + ") does not match the number of entries in the laser log file (" + ImportedEntries.Count.ToString() + "). If you have a non-standard Project you can edit the log book so it has " + ImportedEntries.Count + " entries and then try again.";
                return false;
            }

            for (int i = 0; i < ImportedEntries.Count; i++)
            {
                ImporterEntry TIE = ImportedEntries[i];
                LogBookEntry TLBE = LogBookLedger.Log[i];

                // Existing sample spans are kept. Only the known ablation span is changed, and
                // only when the log has a start time whose type is MSTriggerOn.
                DateTime LaserOnTime = TIE.ParsedStartTime(LogMeta.TimeStampFormat);
                if (LaserOnTime != DateTime.MinValue)
                {
                    //Only set the known ablation span if the known start is "MS trigger on".
                    if (TIE.TypeOfStartTime == StartTimeType.MSTriggerOn)
                    {
                        //it should be an offset from laser on time.
                        DateTime AblationStart = TIE.ParsedAblationStartTime(LogMeta.TimeStampFormat);
                        DateTime AblationEnd = TIE.ParsedAblationEndTime(LogMeta.TimeStampFormat);
                        if (AblationStart != DateTime.MinValue & AblationEnd != DateTime.MinValue)
                        {
                            // Offsets are measured from the logged start time. For example, a
                            // start of 12:00:00 with ablation from 12:00:05 to 12:00:35 gives a
                            // known span of 5 to 35 s.
                            double known_dt_from_msson_to_ablation_start_secs = (AblationStart - LaserOnTime).TotalSeconds;
                            double known_dt_from_msson_to_ablation_end_secs = (AblationEnd - LaserOnTime).TotalSeconds;

                            TLBE.KnownAblationSpan = new TimePeriod(known_dt_from_msson_to_ablation_start_secs, known_dt_from_msson_to_ablation_end_secs);
                        }
                        else if (AblationStart != DateTime.MinValue)
                        {
                            double known_dt_from_msson_to_ablation_start_secs = (AblationStart - LaserOnTime).TotalSeconds;
                            // With only an ablation start known, the span ends at the sample's
                            // duration, meaning its total length rather than its end time on the
                            // project axis.
                            TLBE.KnownAblationSpan = new TimePeriod(known_dt_from_msson_to_ablation_start_secs, TLBE.SampleSpan.TotalTimeSpan);
                        }
                    }
                }

                // The sample name from the log always replaces the ledger's name. The other fields
                // are replaced only when the meta data says the log carries them.
                TLBE.SampleName = TIE.SampleName;
                if (LogMeta.ContainsLaserParameters) TLBE.LaserParameters = TIE.ParsedLaserParams(LogMeta);
                //Geometry
                if (LogMeta.ContainsLaserGeometry) TLBE.Geometry = TIE.ParsedLaserGeometry(LogMeta);

                if (LogMeta.ContainsSampleTypes)
                {
                    TLBE.SetTypes(LogBookTypeHelper.SampleFlagTypes(TIE.SampleType));
                    if (TLBE.LogBookEntryType.IsAStandard())
                    {
                        // Standards are resolved exactly as in the by-time path. An unmatched
                        // standard becomes Unknown.
                        SRM.SRM FRM = FindRMinProfile(TLBE.SampleEntryName);
                        if (FRM != null)
                            TLBE.SRMName = FRM.UniqueName;
                        else TLBE.LogBookEntryType.SetType(SampleType.Unknown); //Not an error, LogBooks often mark secondaries as unknown. Just don't add it to the SRM table.
                    }
                }
                if (LogMeta.ContainsQuantNames) TLBE.QSName = TIE.QuantName;
            }

            ErrorMessage = "";
            return true;
        }

        public void LogBookAutoPopulation()
        {
            // Any existing entries are dropped first, so the ledger mirrors the current data
            // files.
            LogBookLedger.Log.Clear();

            List<FileEntryMetaData> TheFiles = this.GetAllFileEntryMetaDataEntries();

            if (TheFiles.Count <= 0) return;

            //Protect against making a log entry for every file if it shouldn't be, i.e. shadow mode iCap data. Not prefect, but a good first pass.
            // Either have more than one file in the project, or a single file shorter than 5 minutes.
            if (TheFiles.Count > 1 | TheFiles[0].Span.TotalTimeSpan < 300)
            {
                foreach (FileEntryMetaData FEMD in TheFiles)
                {
                    // Each entry spans its whole data file, and its sample name comes from the
                    // file.
                    LogBookEntry TEntry = new LogBookEntry(EntryProvenance.DataFile);
                    TEntry.SourceFilename = FEMD.FileName;
                    TEntry.SourceFileSpan = FEMD.Span.Clone();

                    TEntry.SampleName = FEMD.Name;
                    TEntry.SampleSpan = FEMD.Span.Clone();

                    LogBookLedger.Log.Add(TEntry);
                }
            }
            else
            {
                AddToActionLog(ErrorLevel.Lv0_Info, "Not populating log book because the project only contains a single data file.");
            }
        }

        #endregion

        /// <summary>
        /// Forwards to the error collator's Add.
        /// </summary>
        public void AddToErrorCollator(ErrorLevel Level, string Message)
        {
            ErrorCollator.Add(Level, Message);
        }

        /// <summary>
        /// Forwards to Add_NoTS on the same collator.
        /// </summary>
        public void AddToErrorCollatorWithoutThreadSafety(ErrorLevel Level, string Message)
        {
            ErrorCollator.Add_NoTS(Level, Message);
        }

        /// <summary>
        /// The short form shows dialogues and does not refresh the list.
        /// </summary>
        public void AddToActionLog(ErrorLevel Level, string Message)
        {
            AddToActionLog(Level, Message, true, false);
        }

        public void AddToActionLog(ErrorLevel Level, string Message, bool ShowDialogues, bool UpdateList)
        {
            // The last argument is always false from this class.
            ProjectActionLog.AddNewItem(Level, Message, ShowDialogues, UpdateList, false);
        }

        public void UpdateActionLog()
        {
            ProjectActionLog.UpdateActionLog();
        }

        public void ClearActionLog(bool UpdateList)
        {
            ProjectActionLog.Clear(UpdateList);
        }
        #endregion

        #region Gas Background Assesment Settings

        private double GetBackgroundAssessmentMassTimeStep(Isotope aMass)
        {
            // Both values come from the working profile's options, so the profile must be loaded
            // before this is called.
            double SweepStepDivisor = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.SweepStepDivisor").DoubleValue;
            double MinSweepStep = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.MinimumSweepStep").DoubleValue;

            //May be used to more or less squish background assessment
            //1 = every sweep in the entire run (slowest)
            //10 = every 10 sweeps (faster)
            //100 = every 100 sweeps (faster)
            //1000 = every 1000 sweeps (fastest)
            //If high, a very small (a few sweeps) background run may not be accurately determined
            if (SweepStepDivisor < 1)
            {
                AddToActionLog(ErrorLevel.Lv1_Warning, "SweepStepDivisor value of " + SweepStepDivisor.ToString("N1") + " should not be less than 1. Changing to 1.");
                SweepStepDivisor = 1;
            }

            // Time and sweep bounds come from this mass's own data list, which may start after the
            // project's first sweep.
            double InitialAcquisitionTimepoint = ProjectData.GetMassDataList(aMass).MinimumTimepoint; //When the mass was selected. Need not be equal to the first sweep.
            double FinalAcquisitionTimepoint = ProjectData.GetMassDataList(aMass).MaximumTimepoint;

            long FirstSweepNumber = ProjectData.GetMassDataList(aMass).MinimumProjectSweep;
            // The long sweep difference is cast to int. A mass with a single sweep, where maximum
            // equals minimum, gives 0.
            int TotalSweeps = (int)(ProjectData.GetMassDataList(aMass).MaximumProjectSweep - FirstSweepNumber);

            // With zero sweeps there is no duration per sweep to scale, so the option value is
            // returned directly and the division below is avoided.
            if (TotalSweeps == 0)
            {
                AddToActionLog(ErrorLevel.Lv1_Warning, "No sweeps in project. Using MinSweepStep value of " + MinSweepStep.ToString("N1") + ".");
                return MinSweepStep;
            }

            //if timestep = 10 sweep, total sweeps = 100, sweepstep only = 20
            //if timestep = 20 sweeps, total sweeps = 200, sweepstep only = 20
            //so "20 sweeps" represents a uniform step down the time scan.
            double NormalizedNumberOfSweeps = System.Math.Ceiling(TotalSweeps / SweepStepDivisor);
            double SweepStep = (FinalAcquisitionTimepoint - InitialAcquisitionTimepoint) / TotalSweeps * NormalizedNumberOfSweeps;
            // The step is never allowed below the profile minimum.
            if (SweepStep < MinSweepStep)
                SweepStep = MinSweepStep;

            // After that clamp, SweepStep can be below zero only when MinSweepStep itself is
            // negative. In that case the minimum is returned as it is, along with a critical log
            // message.
            if (SweepStep < 0)
            {
                AddToActionLog(ErrorLevel.Lv3_CriticalError, "TimeCheckStep can not be less than zero. Value of " + SweepStep.ToString("N1") + " is invalid. Returning MinSweepStep instead.");
                return MinSweepStep;
            }

            return SweepStep;
        }

        #endregion

    }
}
