/*
 * Keeps the project's ordered list of data files and turns it into the project's time line.
 * Import, add, remove and the move operations edit OriginalDataFiles and set
 * OriginalDataFilesModified when something changes. The template queries flatten every file's
 * entries in list order, so the list order is also the time order. LoadData walks that flattened
 * order, places each entry in time and builds new data, ancillary data and DataFileMetaData, which
 * the later lookups read. The project's fields are replaced only once every entry has loaded. The
 * reference material helpers read CurrentWorkingProfile and do nothing useful without one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.ActionLog;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.MathLib;
using LADRlib.Util;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// One entry per file entry loaded by LoadData, in the order the entries lie on the time line.
        /// </summary>
        public List<FileEntryMetaData> DataFileMetaData = new List<FileEntryMetaData>();

        #region Data file list

        /// <summary>
        /// Reads the files in the given format and adds those that parse to OriginalDataFiles. Files
        /// that cannot be read are counted and their errors listed, one per line.
        /// </summary>
        public bool ImportDataFiles(string[] Files, DataFileFormats Format, out int NumBadFiles, out string ErrorMessages)
        {
            NumBadFiles = 0;
            List<string> Errors = new List<string>();
            DataFileLoadingOptions Options = null;
            bool Abridge = false;
            bool EnforceUniqueMasses = false;
            // With no working profile the options stay null and both flags stay false, so files
            // load with default options, unabridged and without the unique-mass check.
            if (CurrentWorkingProfile != null)
            {
                Options = DataFileLoadingOptionsTranslators.ModularOptionsToLoadingOptions(Format, CurrentWorkingProfile.Options);
                Abridge = CurrentWorkingProfile.Options.GetOption("Profile.FileLoading.TOFWERK_Tofware.AbridgeDataFiles").BooleanValue;
                EnforceUniqueMasses = CurrentWorkingProfile.Options.GetOption("Profile.FileLoading.RejectNonUniqueMasses").BooleanValue;
            }

            // Progress is counted once per file, including files that fail, so the bar ends full
            // unless the run is aborted.
            TaskControl.StartTrackingProgress(Files.Length);
            try
            {
                foreach (string Filename in Files)
                {
                    if (TaskControl.Abort) { break; }
                    string Error = "";
                    try
                    {
                        // Each file gets its own clone of the options, so no two DataFile objects
                        // share one options object.
                        DataFile DF = new DataFile(Filename, Format, Options == null ? null : Options.Clone());
                        if (Abridge)
                        {
                            // Abridging replaces the stored contents before the templates are
                            // parsed, so every later step sees only the abridged data.
                            DF.SetFileContents(Import.AbridgeDataFile(DF.GetFileContents(), Format));
                        }
                        // A file is kept only if Error ends up empty after the template and
                        // consistency steps.
                        List<FileTemplate> Templates = DF.GetFileTemplates(out Error);
                        if (Templates != null)
                        {
                            foreach (FileTemplate FT in Templates)
                            {
                                // The first entry that fails the check stops the loop, and its
                                // message becomes the file's error.
                                if (!FT.RunConsistencyCheck(EnforceUniqueMasses, out Error)) { break; }
                            }
                        }
                        if (string.IsNullOrEmpty(Error))
                        {
                            OriginalDataFiles.Add(DF);
                            OriginalDataFilesModified = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A thrown exception marks the file as bad in the same way as an error
                        // message.
                        Error = ex.Message;
                    }
                    if (!string.IsNullOrEmpty(Error))
                    {
                        NumBadFiles++;
                        // Each error line starts with the bare file name, for example "STD.csv:
                        // message".
                        Errors.Add(Path.GetFileName(Filename) + ": " + Error);
                    }
                    TaskControl.IncrementProgress();
                }
            }
            finally
            {
                TaskControl.StopTrackingProgress();
            }
            // When every file was read, the message is the empty string.
            ErrorMessages = string.Join(Environment.NewLine, Errors);
            // An abort skips the remaining files without counting them as bad, so an aborted
            // import can still return true.
            return NumBadFiles == 0;
        }

        public void AddDataFiles(List<DataFile> Files)
        {
            // The files are appended without any check and go to the end of the time line.
            OriginalDataFiles.AddRange(Files);
            OriginalDataFilesModified = true;
        }

        public void RemoveDataFiles(List<int> Indices)
        {
            // Out-of-range and duplicate indices are dropped. If none is left, the list and the
            // modified flag stay as they were.
            List<int> Valid = Indices.Where(i => i >= 0 && i < OriginalDataFiles.Count).Distinct().ToList();
            if (Valid.Count <= 0) { return; }
            OriginalDataFiles.RemoveIndices(Valid);
            OriginalDataFilesModified = true;
        }

        /// <summary>
        /// Moves each listed file one place up, unless the file above it is also listed and cannot
        /// move. Returns whether anything moved.
        /// </summary>
        public bool ShiftDataFilesUp(List<int> Indices)
        {
            bool Moved = false;
            // FirstFree is the lowest index a selected file may move into. For example, with
            // indices {0,1,3}: 0 and 1 cannot move and push FirstFree to 2, so only 3 swaps to 2.
            // With {2,3} both move up one place and keep their order.
            int FirstFree = 0;
            foreach (int i in Indices.Where(i => i >= 0 && i < OriginalDataFiles.Count).Distinct().OrderBy(i => i))
            {
                if (i > FirstFree)
                {
                    SwapDataFiles(i, i - 1);
                    Moved = true;
                    FirstFree = i;
                }
                else
                {
                    // A selected file that cannot move blocks the slot just below it, so a
                    // selected block at the top stays together.
                    FirstFree = i + 1;
                }
            }
            return Moved;
        }

        public bool ShiftDataFilesDown(List<int> Indices)
        {
            bool Moved = false;
            // This mirrors ShiftDataFilesUp from the bottom. LastFree is the highest index a file
            // may move into. For example, with 5 files and {3,4}, neither file moves and the
            // method returns false.
            int LastFree = OriginalDataFiles.Count - 1;
            foreach (int i in Indices.Where(i => i >= 0 && i < OriginalDataFiles.Count).Distinct().OrderByDescending(i => i))
            {
                if (i < LastFree)
                {
                    SwapDataFiles(i, i + 1);
                    Moved = true;
                    LastFree = i;
                }
                else
                {
                    LastFree = i - 1;
                }
            }
            return Moved;
        }

        public bool ShiftDataFilesToTop(List<int> Indices)
        {
            return MoveDataFilesToEnd(Indices, true);
        }

        public bool ShiftDataFilesToBottom(List<int> Indices)
        {
            return MoveDataFilesToEnd(Indices, false);
        }

        /// <summary>
        /// Both indices must be valid; every caller filters them before calling.
        /// </summary>
        private void SwapDataFiles(int A, int B)
        {
            DataFile Tmp = OriginalDataFiles[A];
            OriginalDataFiles[A] = OriginalDataFiles[B];
            OriginalDataFiles[B] = Tmp;
            OriginalDataFilesModified = true;
        }

        /// <summary>
        /// Moves the listed files, in their present order, to the top or the bottom of the list.
        /// </summary>
        private bool MoveDataFilesToEnd(List<int> Indices, bool ToTop)
        {
            // Sorting keeps the selected files in their present relative order. For example, 4
            // files with {3,1} sent to the top become f1, f3, f0, f2.
            List<int> Valid = Indices.Where(i => i >= 0 && i < OriginalDataFiles.Count).Distinct().OrderBy(i => i).ToList();
            List<DataFile> Selected = Valid.Select(i => OriginalDataFiles[i]).ToList();
            // The files that are not selected also keep their relative order.
            List<DataFile> Others = OriginalDataFiles.Where((df, i) => !Valid.Contains(i)).ToList();
            List<DataFile> NewOrder = ToTop ? Selected.Concat(Others).ToList() : Others.Concat(Selected).ToList();
            // When the files are already at that end, nothing changes and the modified flag is
            // left alone.
            if (NewOrder.SequenceEqual(OriginalDataFiles)) { return false; }
            // Clearing and refilling keeps the same list object, so holders of OriginalDataFiles
            // see the new order.
            OriginalDataFiles.Clear();
            OriginalDataFiles.AddRange(NewOrder);
            OriginalDataFilesModified = true;
            return true;
        }

        /// <summary>
        /// Writes the stored contents of the files into the folder, under their own names.
        /// </summary>
        public void ExportDataFiles(List<DataFile> Files, string ExportPath)
        {
            TaskControl.StartTrackingProgress(Files.Count);
            try
            {
                foreach (DataFile DF in Files)
                {
                    // An abort leaves the remaining files unwritten.
                    if (TaskControl.Abort) { break; }
                    try
                    {
                        // File.WriteAllBytes replaces any file of the same name already in the
                        // folder.
                        File.WriteAllBytes(Path.Combine(ExportPath, DF.AspectGetFilename), DF.GetFileContents());
                    }
                    catch (Exception ex)
                    {
                        // A failure is only logged; the remaining files are still written and the
                        // caller gets no result.
                        AddToActionLog(ErrorLevel.Lv2_Error, "Unable to export data file \"" + DF.AspectGetFilename + "\": " + ex.Message);
                    }
                    TaskControl.IncrementProgress();
                }
            }
            finally
            {
                TaskControl.StopTrackingProgress();
            }
        }

        #endregion

        #region File templates

        /// <summary>
        /// Every entry of every data file, in file order: the order of the project time line.
        /// </summary>
        public List<FileTemplate> GetAllFileTemplates()
        {
            List<FileTemplate> All = new List<FileTemplate>();
            foreach (DataFile DF in OriginalDataFiles)
            {
                // A file whose templates cannot be read adds nothing and its error is dropped, so
                // the later entries take lower master indices.
                List<FileTemplate> Templates = DF.GetFileTemplates(out string ErrorMessage);
                if (Templates != null) { All.AddRange(Templates); }
            }
            return All;
        }

        /// <summary>
        /// The property rebuilds the list on every read and is kept out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public List<FileTemplate> AllFileTemplates
        {
            get { return GetAllFileTemplates(); }
        }

        public int GetTotalNumberOfFileTemplates()
        {
            return OriginalDataFiles.Sum(df => df.GetFileTemplateCount());
        }

        public FileTemplate GetFileTemplateByIndex(int Index)
        {
            // The whole flattened list is rebuilt on each call. An index out of range gives null
            // rather than an exception.
            List<FileTemplate> All = GetAllFileTemplates();
            return (Index >= 0 && Index < All.Count) ? All[Index] : null;
        }

        public int GetMasterIndexOfFileTemplate(FileTemplate Template)
        {
            // Gives -1 when no file holds the template.
            return GetAllFileTemplates().IndexOf(Template);
        }

        public DataFile GetDataFileByFileTemplate(FileTemplate Template)
        {
            // Gives the first file that holds the template, or null.
            return OriginalDataFiles.FirstOrDefault(df => df.GetFileTemplateIndex(Template) >= 0);
        }

        /// <summary>
        /// AllAbsolute when every entry carries an absolute start time, AllAdditive when none does
        /// (entries then follow each other with their timing gaps), otherwise Mixed.
        /// </summary>
        [XmlIgnore]
        public FileTemplateListTimingType FileTemplateListTimingType
        {
            get
            {
                List<FileTemplate> All = GetAllFileTemplates();
                int NumAbsolute = All.Count(ft => ft.AbsoluteStartTimePresent);
                // An empty project counts as AllAdditive, because zero entries carry an absolute
                // time.
                if (NumAbsolute == 0) { return FileTemplateListTimingType.AllAdditive; }
                if (NumAbsolute == All.Count) { return FileTemplateListTimingType.AllAbsolute; }
                return FileTemplateListTimingType.Mixed;
            }
        }

        #endregion

        #region Loading data

        /// <summary>
        /// Builds ProjectData and AncillaryData anew from every entry of every data file, each
        /// processed with its timing template. The first entry starts at time 0. An entry with an
        /// absolute start time is placed by its time relative to the first such entry; any other
        /// entry follows the previous one after that entry's timing gap.
        /// </summary>
        public bool LoadData(out string ErrorMessage)
        {
            // Read once here, so every entry is checked against the same setting.
            bool EnforceUniqueMasses = CurrentWorkingProfile != null && CurrentWorkingProfile.Options.GetOption("Profile.FileLoading.RejectNonUniqueMasses").BooleanValue;

            DataSet NewData = new DataSet();
            // LoadingData stays true while entries are added and is cleared only after the loop,
            // just before NewDataLoaded.
            NewData.LoadingData = true;
            AncillaryDataSet NewAncillaryData = new AncillaryDataSet();
            List<FileEntryMetaData> NewMetaData = new List<FileEntryMetaData>();

            // The running state: whether the first entry is still to come, the previous entry's
            // end time, gap and cumulative sweep count, and the anchor. The anchor is the first
            // absolute start time, paired with its position on the time line.
            bool First = true;
            double PreviousEnd = 0;
            int PreviousGap = 0;
            long PreviousSweeps = 0;
            // DateTime.MinValue marks "no anchor yet" here and "entry has no absolute time" in
            // AbsoluteStart.
            DateTime Anchor = DateTime.MinValue;
            double AnchorTime = 0;

            // Progress is counted per file entry, not per file.
            TaskControl.StartTrackingProgress(GetTotalNumberOfFileTemplates());
            try
            {
                foreach (DataFile DF in OriginalDataFiles)
                {
                    // A file whose templates cannot be read stops the whole load, with the message
                    // GetFileTemplates returned.
                    List<FileTemplate> Templates = DF.GetFileTemplates(out ErrorMessage);
                    if (Templates == null) { return false; }
                    for (int i = 0; i < Templates.Count; i++)
                    {
                        if (TaskControl.Abort)
                        {
                            ErrorMessage = "Loading was cancelled.";
                            return false;
                        }
                        FileTemplate FT = Templates[i];
                        // Entries are numbered from 1 in messages.
                        string EntryText = "entry #" + (i + 1).ToString() + " of \"" + DF.AspectGetFilename + "\"";
                        // Each entry's timing template is looked up by the name its file assigns
                        // to that entry index.
                        TimingTemplate TT = TimingTemplates.GetTemplateByName(DF.GetTimingTemplateName(i));
                        if (TT == null)
                        {
                            ErrorMessage = "No timing template is assigned to " + EntryText + ".";
                            return false;
                        }

                        DateTime AbsoluteStart = DateTime.MinValue;
                        if (FT.AbsoluteStartTimePresent)
                        {
                            try
                            {
                                // A start time that does not parse with its format ends the load
                                // with a message naming the text and the format.
                                AbsoluteStart = FT.GetStartTime();
                            }
                            catch (FormatException)
                            {
                                ErrorMessage = "The start time \"" + FT.AbsoluteStartTime + "\" of " + EntryText + " does not match the format \"" + FT.AbsoluteStartTimeFormat + "\".";
                                return false;
                            }
                        }

                        double StartTime;
                        // Example: A has no absolute time and ends at 100 s with a gap of 5. B, at
                        // 12:00:00, has no anchor yet and starts at PreviousEnd 100 with no gap,
                        // becoming the anchor at 100. C, at 12:03:00, then starts at 100 + 180 =
                        // 280.
                        if (AbsoluteStart != DateTime.MinValue && Anchor != DateTime.MinValue)
                        {
                            StartTime = AnchorTime + (AbsoluteStart - Anchor).TotalSeconds;
                        }
                        else if (First)
                        {
                            StartTime = 0;
                        }
                        else
                        {
                            // Only entries without an absolute time add the previous entry's gap;
                            // an absolute entry reaching here has no anchor yet and starts right
                            // at the previous end.
                            StartTime = PreviousEnd + (AbsoluteStart == DateTime.MinValue ? PreviousGap : 0);
                        }
                        // The first entry with an absolute time becomes the anchor, whatever its
                        // position on the time line.
                        if (AbsoluteStart != DateTime.MinValue && Anchor == DateTime.MinValue)
                        {
                            Anchor = AbsoluteStart;
                            AnchorTime = StartTime;
                        }
                        // Absolute times can place an entry before the end of the one before it;
                        // that ends the load instead of overlapping the data.
                        if (!First && StartTime < PreviousEnd)
                        {
                            ErrorMessage = "The start time of " + EntryText + " lies before the end of the entry before it. Check the order of the files.";
                            return false;
                        }

                        // The cumulative sweep count of the earlier entries goes into Process
                        // along with the start time.
                        if (!FT.Process(TT, StartTime, PreviousSweeps, EnforceUniqueMasses, out DataSet EntryData, out AncillaryDataSet EntryAncillaryData, out ErrorMessage))
                        {
                            return false;
                        }
                        NewMetaData.Add(new FileEntryMetaData(DF, FT, EntryData));
                        // The next entry is placed after this entry's last time point, not after
                        // its nominal length.
                        PreviousEnd = EntryData.MaximumTimepoint;
                        PreviousSweeps += FT.NumSweeps;
                        // The gap stored here is this entry's own, and it is applied before the
                        // next entry.
                        PreviousGap = DF.GetTimingGap(i);
                        First = false;

                        NewData.Add(EntryData);
                        if (EntryAncillaryData != null)
                        {
                            foreach (AncillaryDataList AL in EntryAncillaryData.Data)
                            {
                                // Ancillary lists are merged by KEY. The first list seen for a key
                                // is kept, and later entries' data are appended to it in time
                                // order.
                                AncillaryDataList Existing = NewAncillaryData.Data.FirstOrDefault(x => x.KEY == AL.KEY);
                                if (Existing == null) { NewAncillaryData.Data.Add(AL); }
                                else { Existing.Data.AddRange(AL.Data); }
                            }
                        }
                        TaskControl.IncrementProgress();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
            finally
            {
                TaskControl.StopTrackingProgress();
            }

            NewData.LoadingData = false;
            NewData.NewDataLoaded();
            // The project's data, ancillary data and metadata are swapped in together only after
            // every entry has loaded.
            ProjectData = NewData;
            AncillaryData = NewAncillaryData;
            DataFileMetaData = NewMetaData;
            ErrorMessage = "";
            return true;
        }

        #endregion

        #region File entries

        public List<FileEntryMetaData> GetAllFileEntryMetaDataEntries()
        {
            // Returns the project's own list, not a copy, so changes made by the caller reach the
            // project.
            return DataFileMetaData;
        }

        public List<TimePeriod> GetAllFileEntryTimeperiods()
        {
            // An entry with no span gives null here, one item per entry.
            return DataFileMetaData.Select(m => m.Span).ToList();
        }

        /// <summary>
        /// The file entry whose time span holds the whole given span, or null.
        /// </summary>
        public FileEntryMetaData GetMetaDataByTimespan(TimePeriod Span)
        {
            if (Span == null) { return null; }
            // Entries without a span are skipped, and the first entry that matches wins.
            return DataFileMetaData.FirstOrDefault(m => m.Span != null && m.Span.Contains(Span));
        }

        /// <summary>
        /// The times halfway between the end of each file entry and the start of the next; an
        /// entry with no span gives none.
        /// </summary>
        public List<double> GetDataFileBreakPoints()
        {
            List<double> BreakPoints = new List<double>();
            // This makes one comparison per adjacent pair, so zero or one entries give an empty
            // list. Pairs with a missing span are skipped, so the result can hold fewer than Count
            // - 1 points.
            for (int i = 0; i < DataFileMetaData.Count - 1; i++)
            {
                if (DataFileMetaData[i].Span == null || DataFileMetaData[i + 1].Span == null) { continue; }
                // Example: an entry ending at 30 and the next starting at 34 give a break point at
                // 32.
                BreakPoints.Add(DataFileMetaData[i].Span.EndTime + (DataFileMetaData[i + 1].Span.StartTime - DataFileMetaData[i].Span.EndTime) / 2);
            }
            return BreakPoints;
        }

        #endregion

        #region Reference materials

        /// <summary>
        /// The profile's reference material matching the sample name, under the profile's option
        /// "Profile.LogBookMatchForRMs" (Strict, Loose or StartsWith); null if none matches.
        /// </summary>
        public SRM.SRM FindRMinProfile(string SampleName)
        {
            // A missing profile or an empty name gives null without looking at any material.
            if (CurrentWorkingProfile == null || string.IsNullOrEmpty(SampleName)) { return null; }
            // Any value other than "Loose" or "StartsWith" falls through to the strict match.
            string MatchType = CurrentWorkingProfile.Options.GetOption("Profile.LogBookMatchForRMs").StringValue;
            // The first material in the profile's order that matches is returned.
            foreach (SRM.SRM RM in CurrentWorkingProfile.StandardReferenceMaterials.StandardReferenceMaterials)
            {
                bool Match;
                switch (MatchType)
                {
                    case "Loose":
                        Match = RM.MatchesLabelLoosly(SampleName);
                        break;
                    case "StartsWith":
                        Match = RM.MatchesLabelLooslyAtStart(SampleName);
                        break;
                    default:
                        Match = RM.MatchesLabelStrictly(SampleName);
                        break;
                }
                if (Match) { return RM; }
            }
            return null;
        }

        /// <summary>
        /// Copies into the project every reference material that the log book or the calibrations
        /// name and the project lacks, from the profile. Fails, naming them, when some are in
        /// neither.
        /// </summary>
        public bool AutoSRMs(out string ErrorMessage)
        {
            List<string> Missing = new List<string>();
            foreach (string Name in GetAllProjectSRMReferences())
            {
                // A material already in the project is left as it is, not replaced from the
                // profile.
                if (StandardReferenceMaterials.GetByName(Name) != null) { continue; }
                // Without a profile, every name the project lacks is reported as missing.
                SRM.SRM ProfileRM = CurrentWorkingProfile == null ? null : CurrentWorkingProfile.StandardReferenceMaterials.GetByName(Name);
                if (ProfileRM == null)
                {
                    Missing.Add(Name);
                    continue;
                }
                // The project receives a clone of the profile's material, not the profile's object
                // itself.
                StandardReferenceMaterials.AddOrReplace(ProfileRM.Clone());
                AddToActionLog(ErrorLevel.Lv0_Info, "Reference material \"" + Name + "\" copied from the profile into the project.");
            }
            // Materials that were found are still copied when others are missing, so a failed call
            // can still change the project.
            if (Missing.Count > 0)
            {
                ErrorMessage = "Reference materials not found in the project or the profile: " + string.Join(", ", Missing);
                return false;
            }
            ErrorMessage = "";
            return true;
        }

        #endregion
    }
}
