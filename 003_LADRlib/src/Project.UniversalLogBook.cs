/*
 * Imports a comma-separated universal log book: it finds the first non-comment row, an optional
 * block of key/value header rows closed by a row starting with "---", "===", ":::" or "~~~", then
 * a column-header row followed by one data row per sample. Each data row is matched by its
 * DataIdent cell to a loaded data-file entry and becomes a LogBookEntry carrying a sample span, an
 * ablation window, laser settings, geometry, meta data and element compositions. A load runs the
 * method twice: a parse-only pass checks everything without writing to LogBookLedger, then a
 * writing pass resets the ledger and fills it. Rows for reference materials must resolve through
 * FindRMinProfile. On request, data-file entries that no row covers become entries of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// Returns true with ErrorMessage empty on success, or false with a message for the user.
        /// ParseOnly true checks the file against the loaded file entries and the profile without
        /// writing to LogBookLedger. ParseOnly false validates first and then rebuilds the ledger.
        /// CreateMissingEntries adds whole-file entries for data files that no row covers.
        /// </summary>
        public bool ProcessLogBook_UNIVERSAL(bool ParseOnly, Profile WorkingProfile, byte[] Contents, bool CreateMissingEntries, out string ErrorMessage)
        {
            if (ParseOnly == false)
            {
                // Validation pass first. Every write to LogBookLedger in this method is guarded by
                // ParseOnly == false, so a file that fails here returns before the Reset below and
                // leaves the existing ledger as it was. The validation pass's ErrorMessage is
                // passed straight back.
                if (ProcessLogBook_UNIVERSAL(true, WorkingProfile, Contents, CreateMissingEntries, out ErrorMessage) == false) { return false; }
            }

            // The out parameter is cleared here so the message left by the validation pass does
            // not carry into this pass.
            ErrorMessage = "";
            if (ParseOnly == false)
            {
                // Reached only after the validation pass has succeeded. Many of the later error
                // paths call Reset again so that a half-filled log is not kept.
                LogBookLedger.Reset();
                LogBookLedger.Format = LogBook.LogBookFormatType.Universal;
            }
            // Null and zero-length contents are rejected before the CSV parser sees them.
            if (Contents == null) { ErrorMessage = "Unable to load file."; return false; }
            if (Contents.Length == 0) { ErrorMessage = "File is empty."; return false; }
            List<List<string>> UniversalFile;

            // ParseCSV splits the raw bytes on commas into rows of cells. If parsing fails, the
            // parser's own message is returned unchanged.
            if (!Util.CSV.ParseCSV(",", Contents, out UniversalFile, out ErrorMessage)) { return false; }
            // A file that parses to no rows is treated the same as an empty file.
            if (UniversalFile.Count <= 0) { ErrorMessage = "File is empty."; return false; }

            //IF we have multiple rows of file start once, import those Header rows, then skip to rows with proper header.
            string MetaIdentifier = "#";
            // A row whose first cell begins with one of these three-character markers ends the
            // key/value header block, and the row after it holds the column names. Only the first
            // three characters are compared, so "=====" also matches.
            List<string> ValidEndHeaderBreakValues = new List<string>() { "---", "===", ":::", "~~~" };
            // These are the suffixes an element column name may carry to mark its uncertainty
            // column, such as "cu±" beside "cu".
            List<char> Uncertainty_Separators = new List<char>() { '±', '~', 'σ' };

            // StartRow is the first row that has at least one cell and whose first cell does not
            // begin with "#". Rows with no cells and comment rows before it are skipped.
            int StartRow = 0; bool StartRowFound = false;
            for (int i = 0; i < UniversalFile.Count & !StartRowFound; i++)
            {
                if (UniversalFile[i].Count > 0) { if (!UniversalFile[i][0].StartsWith(MetaIdentifier)) { StartRow = i; StartRowFound = true; break; } }
            }
            // A file made only of comment rows or empty rows has no usable content.
            if (!StartRowFound) { ErrorMessage = "Unable to locate any non-commented lines in the file."; return false; }

            // HeaderRow defaults to StartRow. When no marker row exists, the first non-comment row
            // is read as the column-header row and there are no key/value rows.
            int HeaderRow = StartRow; bool HeaderRowFound = false;
            // The search scans from row 0, not from StartRow. It stops at the first non-comment
            // row whose first cell has at least three characters and starts with a marker.
            // Example: rows "# note", "Lab,X", "===", "DataIdent,..." give StartRow 1 and
            // HeaderRow 3.
            for (int i = 0; i < UniversalFile.Count & !HeaderRowFound; i++)
            {
                if (UniversalFile[i].Count > 0)
                    if (!UniversalFile[i][0].StartsWith(MetaIdentifier))
                        if (UniversalFile[i][0].Length >= 3)
                            if (ValidEndHeaderBreakValues.Contains(UniversalFile[i][0].Substring(0, 3)))
                            {
                                // HeaderRow points past the marker row to the column-header row.
                                HeaderRow = i + 1;
                                HeaderRowFound = true;
                                break;
                            }
            }
            //store anything we found before the ===
            for (int i = StartRow; i < HeaderRow - 1; i++) //The second last row is the line of ===
            {
                // In the example above, i runs over row 1 only, so the key "Lab" is stored with
                // value "X". A row is stored only when its first two cells are non-empty, and any
                // further cells are ignored. Without a marker the bound is StartRow - 1, so the
                // loop body never runs. Nothing is stored on the validation pass.
                if (UniversalFile[i].Count > 0)
                    if (!UniversalFile[i][0].StartsWith(MetaIdentifier)) //we know the last row is not a comment, as --- is not a comment character.
                        if (UniversalFile[i].Count >= 2)
                            if (!String.IsNullOrEmpty(UniversalFile[i][0]) && !String.IsNullOrEmpty(UniversalFile[i][1]))
                                if (ParseOnly == false)
                                    LogBookLedger.HeaderValues.AddOrUpdate(UniversalFile[i][0], UniversalFile[i][1]);
            }

            // The header cells come from the row after the marker, or from StartRow when there is
            // no marker. This list is lowercased in place, so every later lookup uses lowercase
            // names such as "dataident" and "timestart", and the file's own header case does not
            // matter.
            List<string> DataHeaders = UniversalFile[HeaderRow];
            List<string> ElementColumns = new List<string>();
            // '\0' means no uncertainty columns were detected. Once it is set, the same suffix
            // character is used for every element column.
            char UncertaintyChar = '\0';//Indicates no uncertainty control.
            // This holds columns named "meta_" plus at least one more character. Their cells are
            // copied into each entry's MetaData under the lowercased column name.
            List<string> MetaKeys = new List<string>();
            // Each compulsory name found in the header is removed from this list, so whatever
            // remains after the scan is exactly the missing set reported below.
            List<string> CompulsoryHeaders = new List<string> { "dataident", "sample", "quantname", "sampletype", "ablationtype" };
            // The count is taken before any removal, so it is five. Each data row must have at
            // least this many cells.
            int CompulsoryHeadersCount = CompulsoryHeaders.Count;
            //now identify the header row, and any key stone compulsory rows.
            for (int i = 0; i < DataHeaders.Count; i++) { DataHeaders[i] = DataHeaders[i].ToLowerInvariant(); }
            for (int i = 0; i < DataHeaders.Count; i++)
            {
                if (!String.IsNullOrEmpty(DataHeaders[i]))
                {
                    if (CompulsoryHeaders.Contains(DataHeaders[i])) { CompulsoryHeaders.Remove(DataHeaders[i]); }

                    // A length over 5 excludes a bare "meta_" header that has no key after the
                    // prefix.
                    if (DataHeaders[i].Length > 5)
                    {
                        if (DataHeaders[i].Substring(0, 5) == "meta_") { MetaKeys.Add(DataHeaders[i]); }
                    }

                    //STD Header Elements have no separator, multiple columns are required for ([ppm],[±unc|~unc|σunc])
                    if (LADRlib.Chem.PeriodicTable.GetSymbolFromString(DataHeaders[i]) != LADRlib.Chem.ElementSymbol.Empty)
                    {
                        // Any header that GetSymbolFromString resolves to an element symbol
                        // becomes an element column, and its cells are read as composition values.
                        ElementColumns.Add(DataHeaders[i]);
                        //now find out if we have any uncertainty columns, if we have two matching columns then it is a delimiter
                        if (UncertaintyChar == '\0')
                        {
                            // Suffixes are probed only until one is found, so the first element
                            // with a partner column decides the character for all elements.
                            // Example: headers "cu" and "cu~" set '~', and a later "zn±" column is
                            // then not read as an uncertainty.
                            foreach (char UncChar in Uncertainty_Separators)
                            {
                                string Key = DataHeaders[i] + UncChar.ToString();
                                if (DataHeaders.Contains(Key)) { UncertaintyChar = UncChar; break; }
                            }
                        }
                    }
                }
            }

            if (CompulsoryHeaders.Count > 0)
            {
                if (ParseOnly == false) { LogBookLedger.Reset(); }
                // The message lists the compulsory names still left, for example
                // "sampletype,ablationtype" when both columns are absent.
                ErrorMessage = "Some compulsory headers missing, must include: " + String.Join(",", CompulsoryHeaders.ToArray());
                return false;
            }


            //Now match each of the sample rows, then match them to the correct datafiles.
            List<Data.FileEntryMetaData> FilesMetaData = GetAllFileEntryMetaDataEntries();


            //more checks before reading: order checks.  Does the file have the same order as the entries linked to it?
            if (FileTemplateListTimingType == DataIO.FileTemplateListTimingType.AllAbsolute)
            {
                // With absolute timing, the rows must appear in the same sequence as the file
                // entries. Both lists are reduced to the identifiers they share and then compared
                // position by position.
                List<string> LogBookSampleOrder = new List<string>();
                List<string> LogBookFileOrder = new List<string>();
                foreach (var Md in FilesMetaData) { LogBookFileOrder.Add(Md.EntryName); }

                // Only the first occurrence of each DataIdent is recorded, in row order. This
                // distinct check and the membership filters below are case-sensitive, while the
                // positional comparison ignores case.
                for (int i = HeaderRow + 1; i < UniversalFile.Count; i++)
                {
                    if (UniversalFile[i].Count > 0)
                        if (!UniversalFile[i][0].StartsWith(MetaIdentifier))
                        {
                            string OrderIdent = UniversalFile[i][Misc.Parsing.HeaderIndex(DataHeaders, "dataident")];
                            if (!LogBookSampleOrder.Contains(OrderIdent)) { LogBookSampleOrder.Add(OrderIdent); }
                        }
                }
                //remove anything that doesn't match from list
                for (int i = LogBookSampleOrder.Count - 1; i >= 0; i--)
                {
                    // Iterating backwards keeps the indices of unvisited items valid while
                    // RemoveAt shifts the list. Here, identifiers with no file entry of exactly
                    // the same name are dropped.
                    if (!LogBookFileOrder.Contains(LogBookSampleOrder[i])) { LogBookSampleOrder.RemoveAt(i); }
                }
                // File entries that the log book does not name are dropped, leaving both lists
                // with only the shared names.
                for (int i = LogBookFileOrder.Count - 1; i >= 0; i--)
                {
                    if (!LogBookSampleOrder.Contains(LogBookFileOrder[i])) { LogBookFileOrder.RemoveAt(i); }
                }

                // Duplicate DataIdent values are recorded only once in the sample order, so the
                // two filtered lists, each filtered by membership, have matching lengths.
                if (LogBookSampleOrder.Count != LogBookFileOrder.Count) { ErrorMessage = "Programming error. The order comparison between the ledger and the data files is not matching the lists correctly."; return false; }
                for (int i = 0; i < LogBookFileOrder.Count; i++)
                {
                    // Example: file entries A, B, C and rows naming C then A give the filtered
                    // lists [C, A] and [A, C]. Position 0 differs, so the load is refused.
                    if (LogBookSampleOrder[i].ToLowerInvariant() != LogBookFileOrder[i].ToLowerInvariant())
                    {
                        ErrorMessage = "The data files use absolute timing, yet the ledger file presents the entries in a different order. This is not compatible. Check line #" + (i + HeaderRow + 1).ToString() + " for the error.";
                        return false;
                    }
                }
            }




            // Sample names of standard rows that found no reference material. They are collected
            // across all rows so that one error at the end can list them all.
            List<string> RMUnmatched = new List<string>();
            // These characters are stripped from both ends of numeric cells, so units around a
            // number are tolerated: "12.5 s" becomes "12.5", "10 hz" becomes "10" and "5 µm/s"
            // becomes "5". Trim only touches the ends, so a character inside a value stays in it.
            var trimSet = new char[] { '±', 'µ', 'm', 'u', 'h', 'z', '/', 's', 'c', '?', ' ' };
            // Accepted sample spans, each paired with the 1-based file row that produced it (0 for
            // generated entries). They are used to reject overlapping rows, to find uncovered data
            // files and to detect an import that matched nothing.
            List<Tuple<int, MathLib.TimePeriod>> UsedTimePeriods = new List<Tuple<int, MathLib.TimePeriod>>();
            // Data rows start after the column-header row. Empty rows and rows whose first cell
            // starts with "#" are skipped.
            for (int i = HeaderRow + 1; i < UniversalFile.Count; i++)
            {
                if (UniversalFile[i].Count > 0)
                    if (!UniversalFile[i][0].StartsWith(MetaIdentifier))
                    {
                        // This checks only that the row has as many cells as there are compulsory
                        // headers, not that it reaches each column's index. Missing trailing
                        // cells are then filled with empty values.
                        if (UniversalFile[i].Count < CompulsoryHeadersCount) { ErrorMessage = "Problem on line #" + (i + 1).ToString() + " expected at least " + CompulsoryHeadersCount.ToString() + " values."; return false; }
                        // justTheValues is the parsed row itself, so padding it with empty strings
                        // to the header width also changes UniversalFile. After padding, every
                        // header index is a valid cell index for this row.
                        List<string> justTheValues = UniversalFile[i];
                        while (justTheValues.Count < DataHeaders.Count) { justTheValues.Add(""); }
                        //find the file
                        var DataIdentWanted = justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "dataident")];
                        Data.FileEntryMetaData foundTarget = null;

                        foreach (var FileEntry in FilesMetaData)
                        {
                            {
                                // The DataIdent cell is compared, ignoring case, with each file
                                // entry's Name and FileName, and the first entry that matches
                                // wins. A row that matches no entry is skipped without error and
                                // records no span.
                                if (FileEntry.Name.ToLowerInvariant() == DataIdentWanted.ToLowerInvariant() || FileEntry.FileName.ToLowerInvariant() == DataIdentWanted.ToLowerInvariant())
                                {
                                    foundTarget = FileEntry;
                                    break;
                                }
                            }
                        }
                        if (foundTarget != null)
                        {
                            // SampleName holds the raw sample cell. When it is empty the entry
                            // falls back to the file entry's name, but the reference-material
                            // lookup below still uses this raw value.
                            string SampleName = justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "sample")];
                            // LogBookFile provenance marks entries built from a row of this file,
                            // as opposed to the DataFile entries created below for uncovered
                            // files.
                            LogBook.LogBookEntry NewEntry = new LogBook.LogBookEntry(LogBook.EntryProvenance.LogBookFile);
                            NewEntry.SourceFilename = foundTarget.FileName;
                            NewEntry.SourceFileSpan = foundTarget.Span.Clone();

                            if (SampleName.Length > 0)
                            {
                                NewEntry.SampleName = SampleName;
                            }
                            else
                            {
                                NewEntry.SampleName = foundTarget.Name;
                            }

                            // Without a TimeStart value, the sample covers the whole span of the
                            // data file.
                            NewEntry.SampleSpan = foundTarget.Span.Clone();
                            //levels the SampleSpan if needed 
                            if (DataHeaders.Contains("timestart") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timestart")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timestart")]))))
                            {
                                // TimeStart and TimeEnd are seconds from the start of the data
                                // file. Example: "10 s" and "40 s" give the period 10..40, which
                                // GetFileSpanAbsoluteTimeperiod turns into the sample span. Equal
                                // or reversed values are rejected. Without TimeEnd, the period
                                // runs from TimeStart to the file span's total length.
                                double TimeStart = 0;
                                if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timestart")].ToLowerInvariant().Trim(trimSet), out TimeStart))
                                {
                                    if (DataHeaders.Contains("timeend") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timeend")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timeend")]))))
                                    {
                                        double TimeEnd = 0;
                                        if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timeend")].ToLowerInvariant().Trim(trimSet), out TimeEnd))
                                        {
                                            if (TimeEnd == TimeStart)
                                            {
                                                if (ParseOnly == false) { LogBookLedger.Reset(); }
                                                ErrorMessage = "Problem with line " + (i + 1).ToString() + ": The TimeStart and TimeEnd values \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timestart")] + "\" and \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timeend")] + "\" cannot be the same value.";
                                                return false;
                                            }
                                            else if (TimeEnd < TimeStart)
                                            {
                                                if (ParseOnly == false) { LogBookLedger.Reset(); }
                                                ErrorMessage = "Problem with line " + (i + 1).ToString() + ": The TimeStart and TimeEnd values \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timestart")] + "\" and \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timeend")] + "\" cannot have the end time before the start time.";
                                                return false;
                                            }
                                            // The converted period replaces the whole-file span
                                            // set above.
                                            NewEntry.SampleSpan = NewEntry.GetFileSpanAbsoluteTimeperiod(new MathLib.TimePeriod(TimeStart, TimeEnd));
                                        }
                                        else
                                        {
                                            if (ParseOnly == false) { LogBookLedger.Reset(); }
                                            ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse TimeEnd field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timeend")] + "\" as numeric value. Value should be decimal seconds from start of data file.";
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        //no time end value, use the file time span
                                        NewEntry.SampleSpan = NewEntry.GetFileSpanAbsoluteTimeperiod(new MathLib.TimePeriod(TimeStart, NewEntry.SourceFileSpan.TotalTimeSpan));
                                    }
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse TimeStart field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "timestart")] + "\" as numeric value. Value should be decimal seconds from start of data file.";
                                    return false;
                                }
                            }

                            //check that the timespan has not been used by a previous sample.

                            for (int j = 0; j < UsedTimePeriods.Count; j++)
                            {
                                // Every earlier accepted span is checked. An intersection reports
                                // the earlier row's number so the user can fix its TimeStart and
                                // TimeEnd cells. Two rows without TimeStart for the same data file
                                // both take the whole-file span and are compared here.
                                if (UsedTimePeriods[j].Item2.Intersects(NewEntry.SampleSpan)) { ErrorMessage = "Problem on line #" + (i + 1).ToString() + " the sample span intersects the entry from line " + UsedTimePeriods[j].Item1.ToString() + ". Check \"TimeStart\" and \"TimeEnd\" column values."; return false; }
                            }


                            //Set known ablation zone, AblationStart AblationEnd column values.
                            if (DataHeaders.Contains("ablationstart") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationstart")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationstart")]))))
                            {
                                double AblationStart = 0;
                                // AblationStart and AblationEnd are also seconds from the start of
                                // the data file, but KnownAblationSpan is stored relative to the
                                // sample span. Example: if GetFileSpanRelativeTimepoint gives 10
                                // for the sample start, cells 15 and 45 give a known ablation span
                                // of 5..35.
                                if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationstart")].ToLowerInvariant().Trim(trimSet), out AblationStart))
                                {
                                    if (DataHeaders.Contains("ablationend") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationend")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationend")]))))
                                    {
                                        double AblationEnd = 0;
                                        if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationend")].ToLowerInvariant().Trim(trimSet), out AblationEnd))
                                        {
                                            if (AblationEnd == AblationStart)
                                            {
                                                if (ParseOnly == false) { LogBookLedger.Reset(); }
                                                ErrorMessage = "Problem with line " + (i + 1).ToString() + ": The AblationStart and AblationEnd values \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationstart")] + "\" and \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationend")] + "\" cannot be the same value.";
                                                return false;
                                            }
                                            else if (AblationEnd < AblationStart)
                                            {
                                                if (ParseOnly == false) { LogBookLedger.Reset(); }
                                                ErrorMessage = "Problem with line " + (i + 1).ToString() + ": The AblationStart and AblationEnd values \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationstart")] + "\" and \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationend")] + "\" cannot have the end time before the start time.";
                                                return false;
                                            }

                                            double RelativeSpanTime = NewEntry.GetFileSpanRelativeTimepoint(NewEntry.SampleSpan.StartTime);
                                            NewEntry.KnownAblationSpan = new MathLib.TimePeriod(AblationStart - RelativeSpanTime, AblationEnd - RelativeSpanTime);

                                        }
                                        else
                                        {
                                            if (ParseOnly == false) { LogBookLedger.Reset(); }
                                            ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse AblationEnd field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationend")] + "\" as numeric value. Value should be decimal seconds from start of data file.";
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        //no AblationEnd value, use the file span time span
                                        double RelativeSpanTime = NewEntry.GetFileSpanRelativeTimepoint(NewEntry.SampleSpan.StartTime);
                                        // Without AblationEnd, the window ends at the sample
                                        // span's total length, and that end is not shifted by
                                        // RelativeSpanTime.
                                        NewEntry.KnownAblationSpan = new MathLib.TimePeriod(AblationStart - RelativeSpanTime, NewEntry.SampleSpan.TotalTimeSpan);
                                    }
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse AblationStart field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationstart")] + "\" as numeric value. Value should be decimal seconds from start of data file.";
                                    return false;
                                }
                            }

                            //THIS NEEDS TO BE BEFORE THE STANDARD ELEMENT INCLUSION. Or element can't be considered and SRM change the composition value.
                            //MineralName & SRMName
                            NewEntry.MineralName = justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "quantname")];

                            // The types come from the sampletype cell through SampleFlagTypes, and
                            // they decide whether the row is handled as a reference material
                            // below.
                            NewEntry.SetTypes(LogBook.LogBookTypeHelper.SampleFlagTypes(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "sampletype")]));

                            if (NewEntry.LogBookEntryType.IsAStandard())
                            {
                                // A standard must resolve its raw sample name through
                                // FindRMinProfile. An unmatched name is recorded once, and
                                // continue abandons the row, so it adds no entry and records no
                                // span. The error is raised only after all rows are read.
                                var RM = FindRMinProfile(SampleName);
                                if (RM != null)
                                {
                                    // The entry stores the reference material's UniqueName, not
                                    // the name written in the file.
                                    NewEntry.SRMName = RM.UniqueName;
                                }
                                else
                                {
                                    if (!RMUnmatched.Contains(SampleName))
                                    {
                                        RMUnmatched.Add(SampleName);
                                    }
                                    continue; //we will throw an error at the end if there were any unmatched RMs.
                                }
                            }


                            //BeamSize, 30x30,30
                            if (DataHeaders.Contains("beamsize") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "beamsize")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "beamsize")]))))
                            {
                                // Beam size accepts either one number or "width x height".
                                // Example: "30x20µm" becomes "30x20" after lowercasing and
                                // trimming, then splits into "30" and "20", and SpotSize becomes
                                // 30. The height must parse but is not stored. "30x20x10" splits
                                // into three parts and is rejected.
                                double P; string PrepInput = justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "beamsize")].ToLowerInvariant().Trim().Trim(trimSet);
                                if (PrepInput.Contains('x'))
                                {
                                    var Values = PrepInput.Split('x');
                                    if (Values.Length != 2) { if (ParseOnly == false) { LogBookLedger.Reset(); } ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse BeamSize field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "beamsize")] + "\" as \"width x height\" value."; return false; }
                                    double Width; double Height;
                                    if (Misc.Parsing.TryParseDouble(Values[0].Trim().Trim(trimSet), out Width) && Misc.Parsing.TryParseDouble(Values[1].Trim().Trim(trimSet), out Height))//these may need trimming
                                    {
                                        P = Width; //for now the width is considered the diameter.
                                        NewEntry.LaserParameters.SpotSize = P;
                                    }
                                    else
                                    {
                                        if (ParseOnly == false) { LogBookLedger.Reset(); }
                                        ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse BeamSize field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "beamsize")] + "\" as \"width x height\" value.";
                                        return false;
                                    }

                                }
                                else if (Misc.Parsing.TryParseDouble(PrepInput, out P))
                                {
                                    NewEntry.LaserParameters.SpotSize = P;
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse BeamSize field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "beamsize")] + "\" as numeric value.";
                                    return false;
                                }

                            }

                            //LaserFluence
                            if (DataHeaders.Contains("laserfluence") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfluence")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfluence")]))))
                            {
                                double P;
                                // Fluence, repetition rate and scan speed follow one pattern. An
                                // empty cell leaves the setting untouched. Any other value is
                                // lowercased, stripped of unit characters and parsed, and a
                                // non-numeric value fails the whole import.
                                if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfluence")].ToLowerInvariant().Trim(trimSet), out P))
                                {
                                    NewEntry.LaserParameters.Fluence = P;
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse LaserFluence field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfluence")] + "\" as numeric value.";
                                    return false;
                                }
                            }

                            //LaserFrequency
                            if (DataHeaders.Contains("laserfrequency") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfrequency")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfrequency")]))))
                            {
                                double P;
                                // Example: "10 Hz" is lowercased to "10 hz", trimmed to "10" and
                                // stored as RepRate 10.
                                if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfrequency")].ToLowerInvariant().Trim(trimSet), out P))
                                {
                                    NewEntry.LaserParameters.RepRate = P;
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse LaserFrequency field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "laserfrequency")] + "\" as numeric value.";
                                    return false;
                                }
                            }

                            //ScanSpeed
                            if (DataHeaders.Contains("scanspeed") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "scanspeed")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "scanspeed")]))))
                            {
                                double P;
                                // Example: "5 µm/s" trims to "5" and is stored as ScanRate 5.
                                if (Misc.Parsing.TryParseDouble(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "scanspeed")].ToLowerInvariant().Trim(trimSet), out P))
                                {
                                    NewEntry.LaserParameters.ScanRate = P;
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse ScanSpeed field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "scanspeed")] + "\" as numeric value.";
                                    return false;
                                }
                            }

                            //Ablation Type:Spot|Line|Map
                            if (DataHeaders.Contains("ablationtype") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationtype")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationtype")]))))
                            {
                                // Although ablationtype is a compulsory column, an empty cell is
                                // accepted here and leaves the type unset. A non-empty value must
                                // be spot, line or map after trimming, in any letter case.
                                if (justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationtype")].Trim().ToLowerInvariant() == "spot")
                                {
                                    NewEntry.LaserParameters.TypeOfAblation = LogBook.LaserAblationType.Spot;
                                }
                                else if (justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationtype")].Trim().ToLowerInvariant() == "line")
                                {
                                    NewEntry.LaserParameters.TypeOfAblation = LogBook.LaserAblationType.Line;
                                }
                                else if (justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationtype")].Trim().ToLowerInvariant() == "map")
                                {
                                    NewEntry.LaserParameters.TypeOfAblation = LogBook.LaserAblationType.Map;
                                }
                                else
                                {
                                    if (ParseOnly == false) { LogBookLedger.Reset(); }
                                    ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse AblationType field value  \"" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "ablationtype")] + "\" as {spot|line|map}.";
                                    return false;
                                }
                            }

                            //geometry
                            string GT = "";
                            // Each of two geometry points comes either from a single cell
                            // (geometry1, geometry2) holding a point string, or from separate x, y
                            // and optional z cells wrapped as "[x y]" or "[x y z]". The single
                            // cell wins when both forms are filled, and x and y are used only when
                            // both are present.
                            if (DataHeaders.Contains("geometry1") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1")]))))
                            {
                                GT += justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1")].ToLowerInvariant().Trim(trimSet);
                            }
                            else if (DataHeaders.Contains("geometry1x") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1x")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1x")]))) & (DataHeaders.Contains("geometry1y") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1y")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1y")])))))
                            {
                                string TempItem = "";
                                if (DataHeaders.Contains("geometry1z") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1z")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1z")]))))
                                {
                                    TempItem = "[" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1x")].Trim(trimSet) + " " + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1y")].Trim(trimSet) + " " + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1z")].Trim(trimSet) + "]";
                                }
                                else
                                {
                                    TempItem = "[" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1x")].Trim(trimSet) + " " + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry1y")].Trim(trimSet) + "]";
                                }
                                GT += TempItem;
                            }
                            if (DataHeaders.Contains("geometry2") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2")]))))
                            {
                                GT += justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2")].ToLowerInvariant().Trim(trimSet);
                            }
                            else if (DataHeaders.Contains("geometry2x") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2x")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2x")]))) & (DataHeaders.Contains("geometry2y") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2y")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2y")])))))
                            {
                                string TempItem = "";
                                if (DataHeaders.Contains("geometry2z") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2z")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2z")]))))
                                {
                                    TempItem = "[" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2x")].Trim(trimSet) + " " + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2y")].Trim(trimSet) + " " + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2z")].Trim(trimSet) + "]";
                                }
                                else
                                {
                                    TempItem = "[" + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2x")].Trim(trimSet) + " " + justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "geometry2y")].Trim(trimSet) + "]";
                                }
                                // The point strings are concatenated directly. For example,
                                // geometry1x 10 and geometry1y 20 with geometry2 "[30 40]" give
                                // "[10 20][30 40]".
                                GT += TempItem;
                            }

                            // SplitGeometryList breaks the combined string into point strings. If
                            // it returns none, the entry's geometry is left as it is. Otherwise
                            // the point count is initialised first, then points are set in order,
                            // and the first point SetPoint rejects fails the import with its
                            // 1-based number.
                            List<string> T = Misc.Parsing.SplitGeometryList(GT);
                            if (T.Count > 0)
                            {
                                NewEntry.Geometry.InitialisePoints(T.Count);
                                for (int j = 0; j < T.Count; j++)
                                {
                                    if (NewEntry.Geometry.SetPoint(j, T[j]) == false) { if (ParseOnly == false) { LogBookLedger.Reset(); } ErrorMessage = "Problem with line " + (i + 1).ToString() + ": Unable to parse point #" + (j + 1).ToString() + " having value  \"" + T[j] + "\" for geometry. Check all geometry fields. Expecting \"[X Y Z]\"."; return false; }
                                }
                            }

                            //Comments
                            if (DataHeaders.Contains("comment") && (!String.IsNullOrEmpty(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "comment")]) && (!String.IsNullOrWhiteSpace(justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "comment")]))))
                            {
                                // The comment text is stored as written, without lowercasing or
                                // trimming.
                                NewEntry.Comment = justTheValues[Misc.Parsing.HeaderIndex(DataHeaders, "comment")];
                            }


                            //MetaData, iterate through the meta keys and if we find any values then add them to the meta data directory
                            foreach (string Key in MetaKeys)
                            {
                                // Each meta_ column is copied, empty cells included, under its
                                // full lowercased header name. After the padding above, the bounds
                                // check passes whenever the header was found.
                                int Index = Misc.Parsing.HeaderIndex(DataHeaders, Key);
                                if (Index >= 0 & Index < justTheValues.Count)
                                {
                                    NewEntry.MetaData.Add(Key, justTheValues[Index]);
                                }
                            }



                            //Note each element could have a unc entry.
                            //If the lines are being used both as SAM and STD we need to be able to differentiate, or match them up.
                            foreach (string Element in ElementColumns)
                            {
                                // An element cell is read only when it is not exactly empty.
                                // Unlike the laser fields, it goes to TryParseDouble without being
                                // trimmed of unit characters, and a failed parse stops the import.
                                int Index = Misc.Parsing.HeaderIndex(DataHeaders, Element);
                                if (Index >= 0 & Index < justTheValues.Count)
                                {
                                    string ElementValueString = justTheValues[Index];
                                    if (ElementValueString != string.Empty)
                                    {
                                        //get the value, parse, then set for the element
                                        double ElementValue = 0;
                                        if (!Misc.Parsing.TryParseDouble(ElementValueString, out ElementValue))
                                        {
                                            ErrorMessage = "Problem with line " + (i + 1).ToString() + ". Unable to convert string value to double for Internal Standard composition for element: " + Element;
                                            return false;
                                        }

                                        //find the uncertainty if we have one.
                                        double Unc = 0;
                                        // The uncertainty defaults to 0. It is read only when a
                                        // suffix was detected and this element has its own partner
                                        // column, such as "cu±" for "cu". An empty uncertainty
                                        // cell keeps 0.
                                        if (UncertaintyChar != '\0')
                                        {
                                            if (DataHeaders.Contains(Element + UncertaintyChar))
                                            {
                                                int Index2 = Misc.Parsing.HeaderIndex(DataHeaders, Element + UncertaintyChar.ToString());
                                                if (Index2 >= 0 && Index2 < justTheValues.Count)
                                                {
                                                    string UncString = justTheValues[Index2];
                                                    if (UncString != string.Empty)
                                                    {
                                                        if (!Misc.Parsing.TryParseDouble(UncString, out Unc))
                                                        {
                                                            // An unparseable uncertainty returns false with a message.
                                                            ErrorMessage = "Problem with line " + (i + 1).ToString() + ". Unable to convert string value to double for Internal Standard uncertainty for column: " + Element + UncertaintyChar.ToString();
                                                            return false;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Each composition pairs the element symbol, resolved
                                        // again from the column name, with the value and
                                        // uncertainty read above.
                                        NewEntry.Compositions.Add(new SRM.Composition(Chem.PeriodicTable.GetSymbolFromString(Element), ElementValue, Unc));
                                    }
                                }


                            }


                            // The span is recorded with its 1-based file row only after every
                            // field of the row has been accepted. The entry reaches the ledger
                            // only on the writing pass.
                            UsedTimePeriods.Add(new Tuple<int, MathLib.TimePeriod>(i + 1, NewEntry.SampleSpan));
                            if (ParseOnly == false) { LogBookLedger.Log.Add(NewEntry); }
                        } //Else could not find the sample in the datafile ignore this line.
                    }
            }


            //Process the datafile entries that have not got a corresponding sample name.
            if (CreateMissingEntries == true)
            {
                //locate any data file entries that do not overlap with a sample.
                //these might be uncontextualised files, or an external standard we have not recorded properly in our logbook.
                //we cannot predict what kind of grouping they might be, or what quant name to identify them as (this may become mineral name dataproperty)
                foreach (var FileEntry in FilesMetaData)
                {
                    bool MatchMade = false;
                    for (int i = 0; i < UsedTimePeriods.Count; i++)
                    {
                        // A data-file entry counts as covered when its span intersects any
                        // recorded span, including spans added earlier in this loop for other
                        // uncovered files.
                        if (FileEntry.Span.Intersects(UsedTimePeriods[i].Item2))
                        {
                            MatchMade = true;
                        }
                    }

                    if (MatchMade == false)//add the full entry as a standard this will show up in the selection area at the end of the list
                    {
                        // An uncovered file becomes a DataFile entry that spans the whole file and
                        // is named after the file entry. This code sets no sample type, quant name
                        // or laser settings on it.
                        LogBook.LogBookEntry NewEntry = new LogBook.LogBookEntry(LogBook.EntryProvenance.DataFile);
                        NewEntry.SourceFilename = FileEntry.FileName;
                        NewEntry.SourceFileSpan = FileEntry.Span.Clone();
                        NewEntry.SampleName = FileEntry.Name;
                        NewEntry.SampleSpan = FileEntry.Span.Clone();
                        // Row number 0 marks a generated entry. Recording its span also makes any
                        // later file entry that overlaps this one count as covered.
                        UsedTimePeriods.Add(new Tuple<int, MathLib.TimePeriod>(0, NewEntry.SampleSpan)); //causes no arm on potential additional loop
                        if (ParseOnly == false) { LogBookLedger.Log.Add(NewEntry); }
                    }

                }
            }


            // Reference-material failures are reported only after all rows are read and after the
            // missing entries have been created. On the writing pass the ledger is then reset, so
            // none of those entries remain.
            if (RMUnmatched.Count > 0)
            {
                if (ParseOnly == false) { LogBookLedger.Reset(); }
                string SRM_List = "";
                // Fewer than 10 names are all listed in quotes. From 10 on, only the first five
                // appear, followed by a count of the rest; for example, 12 names show five plus
                // "... + 7 more entries".
                if (RMUnmatched.Count < 10)
                {
                    SRM_List = "\"" + String.Join("\",\"", RMUnmatched) + "\"";
                }
                else
                {
                    List<string> Top5 = new List<string>();
                    for (int i = 0; i < 5; i++)
                    {
                        // Exactly five names are read here, and they always exist because this
                        // branch requires at least 10.
                        Top5.Add(RMUnmatched[i]);
                    }
                    SRM_List = "\"" + String.Join("\",\"", Top5) + "\"" + "... + " + (RMUnmatched.Count - Top5.Count).ToString() + " more entries ";
                }
                ErrorMessage = "Unable to match " + SRM_List + " to RM collection.";
                ErrorMessage += Environment.NewLine + Environment.NewLine + "To resolve this issue all RM names must be present in the profile RM list, or be added as an alias to an existing RM entry.";
                ErrorMessage += Environment.NewLine + Environment.NewLine + "If the offending RM name is actually a typo, or otherwise invalid name, then we recommend fixing this in the LogBook File and trying again.";
                ErrorMessage += Environment.NewLine + Environment.NewLine;
                // The extra hint about numbered names appears only when the profile option
                // Profile.LogBookMatchForRMs is "Strict".
                if (WorkingProfile.Options.GetOption("Profile.LogBookMatchForRMs").StringValue == "Strict")
                {
                    ErrorMessage += "If RM names in the LogBook File have numbering attached then you may consider using the \"Loose\" or \"StartsWith\" RM matching option, or turning off/removing numbering from reference materials in the LogBook File.";
                    ErrorMessage += Environment.NewLine + Environment.NewLine;
                }
                ErrorMessage += "As a result of this error the LogBook File cannot be loaded.";
                //show the list of unknown rms. and what they should do.
                return false;
            }

            // An import that matched no rows is treated as a failure, and the ledger is cleared.
            // This check counts recorded spans, so the validation pass of a load (which creates
            // the missing entries as the load does) rejects such a file before the ledger is
            // reset. A plain parse, which may come before the data files are loaded, skips it.
            if (UsedTimePeriods.Count <= 0 && (ParseOnly == false || CreateMissingEntries))
            {
                ErrorMessage = "The file was opened but no entires could be matched to the loaded files.";
                if (ParseOnly == false) { LogBookLedger.Reset(); }
                return false;
            }

            // On success, ErrorMessage is left empty.
            ErrorMessage = "";
            return true;
        }
    }
}
