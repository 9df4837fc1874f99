/*
 * Part of the Project class that manages quantification setups, timing templates and the log book.
 * Setup validation asks each QuantSetup to check itself and keeps the most severe result. Timing
 * templates are matched to every file template of every original data file; the first template
 * that validates is assigned, and a new one is built when none fits. Removal by index, name or
 * object always ends in a removal by unique name. A log book file, converted from an Excel
 * worksheet to a temporary CSV when needed, is wrapped in a DataFile and stored together with its
 * format type; the later reload and parse calls read back that stored content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
//
using LADRlib;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.DataIO;
using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.Util;
using LADRlib.Data;
using LADRlib.LogBook;

namespace LADRlib
{
    public partial class Project
    {

        #region Quantification Setup management

        public ValidationResult ValidateQuantSetupsAAS(Profile WorkingProfile, out string HelpfulMessage)
        {
            // Collects the non-blank messages from failing setups so they can be returned as one
            // newline-separated text.
            List<string> HelpfulMessages = new List<string>();
            ValidationResult FunctionResult = ValidationResult.OK;
            // An empty setup list is reported as an Error straight away, before any setup is
            // checked.
            if (QuantificationSetups.QuantSetups.Count <= 0)
            {
                HelpfulMessage = "The project does not contain any Quantification Setups.";
                return ValidationResult.Error;
            }
            foreach (QuantSetup PQS in QuantificationSetups.QuantSetups)
            {
                string Message;
                ValidationResult SetupResult = PQS.ValidateTraceElementsAAS(WorkingProfile, this, out Message);
                if (SetupResult != ValidationResult.OK)
                {
                    if (!string.IsNullOrEmpty(Message) & !string.IsNullOrWhiteSpace(Message))
                    { HelpfulMessages.Add(Message); }
                    // Keeps the largest enum value seen, so the ordering of ValidationResult
                    // decides which outcome wins; one Error among several warnings makes the whole
                    // result an Error.
                    if (SetupResult > FunctionResult) { FunctionResult = SetupResult; }
                }
            }
            // Trim removes surrounding whitespace; when every setup passes the message is empty
            // and the result stays OK.
            HelpfulMessage = string.Join(Environment.NewLine, HelpfulMessages).Trim();
            return FunctionResult;
        }


        public QuantSetup NewQS(Profile WorkingProfile)
        {
            // Built with the project's mass list and the value of GetDefaultIS(), then handed to
            // LazyAdd; the returned object is the instance held in the collection, so the caller's
            // edits apply to it.
            QuantSetup QS = new QuantSetup("New QS", WorkingProfile,this, this.ProjectData.ListOfMasses, this.GetDefaultIS());
            QuantificationSetups.LazyAdd(QS);
            return QS;
        }
        public void RemoveQS(string UniqueName)
        {
            this.QuantificationSetups.RemoveQS(UniqueName);
        }
        public void RemoveQSes(List<string> QSs)
        {
            // A null list is ignored; each name is removed through RemoveQS in turn.
            if (QSs == null) { return; }
            foreach (string q in QSs)
            {
                this.RemoveQS(q);
            }
        }
        public void RemoveQSes(List<QuantSetup> QSs)
        {
            // Same as the name overload, using each setup's UniqueName.
            if (QSs == null) { return; }
            foreach (QuantSetup q in QSs)
            {
                this.RemoveQS(q.UniqueName);
            }
        }
        #endregion

        #region Timing Template management

        /// <summary>
        /// This will look for templates which have been assigned, and move them up to the top
        /// </summary>
        public void SortTimingTemplates()
        {
            // The count is kept so the rebuilt list can be checked against it, because the list is
            // cleared and refilled in place.
            int SizeThen = TimingTemplates.TimingTemplates.Count;
            List<TimingTemplate> ASSIGNED = new List<TimingTemplate>();
            List<TimingTemplate> NOT = new List<TimingTemplate>();
            foreach (TimingTemplate Q in TimingTemplates.TimingTemplates)
            {
                if (IsTimingTemplateAssigned(Q)) { ASSIGNED.Add(Q); }
                else { NOT.Add(Q); }
            }
            // Each group is sorted with TimingTemplate's default comparison; the assigned group is
            // added first so it comes out on top.
            ASSIGNED.Sort();
            NOT.Sort();
            this.TimingTemplates.TimingTemplates.Clear();
            foreach (TimingTemplate T in ASSIGNED)
            { this.TimingTemplates.TimingTemplates.Add(T); }
            foreach (TimingTemplate T in NOT)
            { this.TimingTemplates.TimingTemplates.Add(T); }
            // If the rebuilt list differs in size from the original, an exception is thrown
            // instead of continuing with a changed set.
            if (SizeThen != TimingTemplates.TimingTemplates.Count)
            { throw new Exception("Programming error in SortTimingTemplates()"); }

        }


        /// <summary>
        /// Get a list of all the timing templates which have been actually assigned to at least one file. 
        /// </summary>
        /// <returns></returns>
        public List<TimingTemplate> GetAssignedTimingTemplates()
        {
            // Checks each template with IsTimingTemplateAssigned, so the cost grows with templates
            // times data files.
            List<TimingTemplate> Ret = new List<TimingTemplate>();
            foreach (TimingTemplate T in TimingTemplates.TimingTemplates)
            {
                if (IsTimingTemplateAssigned(T)) { Ret.Add(T); }
            }
            return Ret;
        }

        /// <summary>
        /// Check to see if a Timing Template is assigned
        /// </summary>
        /// <param name="aTT"></param>
        /// <returns></returns>
        public bool IsTimingTemplateAssigned(TimingTemplate aTT)
        {
            // A template counts as assigned when its UniqueName appears in the TimingTemplateNames
            // of any original data file; the match is by name, not by object.
            foreach (DataFile Df in this.OriginalDataFiles)
            {
                if (Df.TimingTemplateNames.Contains(aTT.UniqueName))
                { return true; }
            }
            return false;
        }
        /// <summary>
        /// Checks templates to see which ones fit the files.  
        /// </summary>
        public bool AutomaticTimingTemplates(out string ErrorMessage)
        {
            // Both profile options are read up front and only used when a new template has to be
            // built for an unmatched file template.
            bool RejectNonUniquesFlag = this.CurrentWorkingProfile.Options.GetOption("Profile.FileLoading.RejectNonUniqueMasses").BooleanValue;
            double Stabilization_Time = this.CurrentWorkingProfile.Options.GetOption("Profile.FileLoading.MassSpecSettlingTime").DoubleValue;

            // With no data files nothing can be matched, so the method fails before touching any
            // template.
            if (this.OriginalDataFiles.Count <= 0)
            {
                ErrorMessage = "No FileTemplates";
                return false;
            }


            //Clear the timing template assignments of all files
            foreach (DataFile DF in this.OriginalDataFiles)
            {
                List<FileTemplate> FTs = DF.GetFileTemplates(out ErrorMessage);
                // When GetFileTemplates returns null the method returns false with that call's
                // message; files already processed keep whatever state they reached.
                if (FTs == null) { return false; }
                for (int i = 0; i < FTs.Count; i++)
                {
                    DF.SetTimingTemplateName(i, "");
                }

            }

            //Try to assign what we can
            foreach (DataFile DF in this.OriginalDataFiles)
            {
                List<FileTemplate> FTs = DF.GetFileTemplates(out ErrorMessage);
                if (FTs == null) { return false; }
                for (int i = 0; i < FTs.Count; i++)
                {
                    DF.SetTimingTemplateName(i, "");
                    // Templates are tried in list order and the first one whose ValidateAgainst
                    // accepts the file template wins, so the order set by SortTimingTemplates
                    // affects which template is chosen.
                    foreach (TimingTemplate TT in this.TimingTemplates.TimingTemplates)
                    {
                        if (TT.ValidateAgainst(FTs[i]))
                        {
                            DF.SetTimingTemplateName(i, TT.UniqueName);
                            break;
                        }
                    }
                    // An empty name here means no existing template fit this file template.
                    if (DF.GetTimingTemplateName(i) == "")
                    {
                        //NEED TO CONSTRUCT A NEW ONE
                        TimingTemplate TT = new TimingTemplate();
                        TT.UniqueName = "Auto Template";
                        // The new template is initialised from the unmatched file template; if
                        // Init fails the whole method returns false with Init's message.
                        if (!TT.Init(FTs[i], RejectNonUniquesFlag, Stabilization_Time,  out ErrorMessage))
                        { return false; }
                        // The new template joins the list straight away, so file templates later
                        // in the same loop can match it instead of creating another one.
                        this.TimingTemplates.LazyAdd(TT);
                        DF.SetTimingTemplateName(i, TT.UniqueName);
                    }
                }
            }
            ErrorMessage = "";
            return true;
        }
        /// <summary>
        /// Validates the timing templates. Currently always succeeds. 
        /// </summary>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public bool ValidateTimingTemplates(out string ErrorMessage)
        {
            ErrorMessage = "";
            return true;
        }
        /// <summary>
        /// How many Timing Templates have this name. Useful for determining if a timing template is used by at least one thing. 
        /// </summary>
        public int GetNumWithTT(string Name)
        {
            // Counts assignment slots, not files: two files that each use the name in two
            // file-template slots give 4, and an unused name gives 0.
            int R = 0;
            foreach (DataFile DF in this.OriginalDataFiles)
            {
                for (int i = 0; i < DF.GetTimingTemplateCount(); i++)
                {
                    if (DF.GetTimingTemplateName(i) == Name)
                    { R++; }
                }
            }
            return R;
        }


        /// <summary>
        /// Replaces a old TT with a new one, bringing all the files with it. 
        /// </summary>
        public bool ReplaceTT(string OldTTName, TimingTemplate NewTT)
        {
            // The old template must exist by name and must accept the new one through
            // ValidateAgainst; otherwise nothing is changed and false is returned.
            if (NewTT == null) { return false; }
            TimingTemplate T1 =this.TimingTemplates.GetTemplateByName(OldTTName);
            if (T1 == null) { return false; }
            if (!T1.ValidateAgainst(NewTT)) { return false; }
            // The old template leaves the list before the new one is added, so only one of them is
            // present at any time.
            this.TimingTemplates.TimingTemplates.Remove(T1);
            string AddedName = this.TimingTemplates.LazyAdd(NewTT);
            // The new template is given the old name so RenameTT can find it under that name, then
            // rename it and every file reference to whatever name LazyAdd returned.
            NewTT.UniqueName = T1.UniqueName;
            return RenameTT(NewTT.UniqueName, AddedName);
        }

        public bool RenameTT(string OldName, string NewName)
        {
            // Renaming a name to itself succeeds without touching anything.
            if (OldName == NewName) { return true; }
            // If the collection refuses the rename, no data file is changed, so files and
            // templates keep matching names.
            if (!this.TimingTemplates.UpdateName(OldName,NewName))
            { return false; }

            foreach (DataFile Df in this.OriginalDataFiles)
            {
                // Each original data file swaps references from the old name to the new one.
                Df.RenameTimingTemplate(OldName, NewName);
            }
            return true;
        }

        public bool AreTimingTemplatesValid(List<TimingTemplate> TTs)
        {
            // Stops at the first invalid template; an empty list counts as valid.
            foreach (TimingTemplate aTT in TTs)
            {
                if (!IsTimingTemplateValid(aTT)) { return false; }
            }
            return true;
        }


        /// <summary>
        /// A template is valid when at least one file template in the project accepts it; null, or
        /// a project with no file templates, gives false.
        /// </summary>
        public bool IsTimingTemplateValid(TimingTemplate aTT)
        {
            if (aTT == null) { return false; }
            bool ANYOK = false;
            foreach (FileTemplate FT in GetAllFileTemplates())
            {
                if (aTT.ValidateAgainst(FT))
                {
                    ANYOK = true;
                    break;
                }
            }
            return ANYOK;
        }
        public TimingTemplate NewTT()
        {
            // The new template is empty apart from the name "New TT" and goes through LazyAdd; the
            // returned object is the one held in the list.
            TimingTemplate TT = new TimingTemplate();
            TT.UniqueName = "New TT";
            TimingTemplates.LazyAdd(TT);
            return TT;
        }

        public void RemoveTT(string UniqueName)
        {
            // Only the first template with a matching name is removed.
            foreach (TimingTemplate c in TimingTemplates.TimingTemplates)
            {
                if (c.UniqueName == UniqueName)
                {
                    TimingTemplates.TimingTemplates.Remove(c);
                    // Returning right after Remove means the foreach never goes on over the list
                    // it has just changed.
                    return;
                }
            }
        }
        public void RemoveTT(int Index)
        {
            // An out-of-range index is ignored instead of throwing.
            if (Index >= 0 && Index < TimingTemplates.TimingTemplates.Count)
            { RemoveTT(TimingTemplates.TimingTemplates[Index].UniqueName); }
        }
        public void RemoveTTs(List<int> Indexes)
        {
            if (Indexes == null) { return; }
            // Indexes are turned into names before anything is removed, because each removal
            // shifts later indexes: with [A,B,C] and indexes 0 and 1, removing index 0 first would
            // leave index 1 pointing at C instead of B.
            List<string> names = new List<string>();
            foreach (int Index in Indexes)
            {
                if (Index >= 0 && Index < TimingTemplates.TimingTemplates.Count)
                { names.Add(TimingTemplates.TimingTemplates[Index].UniqueName); }
            }
            RemoveTTs(names);
        }
        public void RemoveTTs(List<string> TTs)
        {
            // A null list is ignored; each name goes through RemoveTT one at a time.
            if (TTs == null) { return; }
            foreach (string TTName in TTs)
            {
                RemoveTT(TTName);
            }
        }
        public void RemoveTTs(List<TimingTemplate> TTs)
        {
            // Same as the name overload, using each template's UniqueName.
            if (TTs == null) { return; }
            foreach (TimingTemplate TT in TTs)
            {
                RemoveTT(TT.UniqueName);
            }
        }

        #endregion

        #region LogBook Stuff

        public void TruncateLogBookEntriesToFileEntries()
        {
            // Each log book entry is checked against the time periods of all file entries; entries
            // that overlap none are removed, and those that overlap but stick out are clipped.
            List<MathLib.TimePeriod> TPs = this.GetAllFileEntryTimeperiods();
            List<int> DoubleDeleteList = new List<int>();
            for (int i=0;i<this.LogBookLedger.Log.Count;i++)
            {
                LogBookEntry v = this.LogBookLedger.Log[i];
                bool FOUND = false;
                for (int ii=0;ii<TPs.Count;ii++)
                {
                    // Only the first intersecting period is used, even if a later period would
                    // contain the entry fully.
                    if (TPs[ii].Intersects(v.SampleSpan))
                    {
                        if (!TPs[ii].Contains(v.SampleSpan))
                        {
                            //NEED TO TRUNCATE
                            TimePeriod oldSpan = v.SampleSpan.Clone();
                            // Clipping example: an entry spanning 10 to 20 against a period of 12
                            // to 30 gets its start moved to 12 and keeps its end at 20. The span
                            // is changed in place, which is why a clone was taken first for the
                            // message.
                            if (v.SampleSpan.StartTime<TPs[ii].StartTime)
                            { v.SampleSpan.StartTime = TPs[ii].StartTime; }
                            if (v.SampleSpan.EndTime>TPs[ii].EndTime)
                            { v.SampleSpan.EndTime = TPs[ii].EndTime; }
                            // The entry number in the warning is 1-based, and it is the entry's
                            // position before any removals.
                            AddToActionLog(ErrorLevel.Lv1_Warning, "Log Book entry #" + (i + 1) + " truncated from " + oldSpan.ToString() +" to " + v.SampleSpan.ToString() + ".");
                        }
                        FOUND = true;
                        break;
                    }
                }
                if (!FOUND)
                {
                    // Indexes to remove are only recorded here, because removing while the index
                    // loop runs would skip the entry after each removal.
                    DoubleDeleteList.Add(i);
                }
            }
            // Removing from the highest recorded index down keeps the lower recorded indexes
            // pointing at the right entries.
            for (int i=DoubleDeleteList.Count-1;i>=0;i--)
            {
                this.LogBookLedger.Log.RemoveAt(DoubleDeleteList[i]);
            }
        }
        

        /// <summary>
        /// Lets you set the LogBookEntryOK flags based on whether there's some sample with that timespan
        /// </summary>
        public bool UpdateLogBookFlags()
        {
            // Unlike truncation, an entry only passes when one period fully contains its span;
            // overlap alone is not enough, and no span is changed.
            List<TimePeriod> TPs = this.GetAllFileEntryTimeperiods();
            bool OK = true;
            for (int i=0;i<this.LogBookLedger.Log.Count;i++)
            {
                LogBookEntry v = this.LogBookLedger.Log[i];
                bool FOUND = false;
                for (int ii=0;ii<TPs.Count;ii++)
                {
                    if (TPs[ii].Contains(v.SampleSpan))
                    {
                        FOUND = true;
                        break;
                    }
                }
                v.LogBookEntryOKFlag = FOUND;
                // The result is true only if every entry was found; an empty log returns true.
                OK &= FOUND;
            }
            return OK;
        }


        /// <summary>
        /// Opens the file, optionally parses it, and sets it as the project's log book.
        /// </summary>
        public bool SetLogBookSourceFile(LogBookFormatType LogBookFileType, string Filename, Profile WorkingProfile, out string ErrorMessage, bool IgnoreParseErrors)
        {
            // The user's file name is kept before Filename may be replaced by a temporary CSV
            // path, so the stored DataFile shows the original name.
            string OriginalFilename = Path.GetFileName(Filename);

            // The extension check is case-insensitive, so ".XLSX" and ".Xls" also take the
            // worksheet-to-CSV route.
            if (Path.GetExtension(Filename).ToLowerInvariant() == ".xlsx" | Path.GetExtension(Filename).ToLowerInvariant() == ".xls")
            {
                //It WAS an XLSX file, so we're loading the TAB as a CSV file. 
                string StupidTempFilename = Path.GetTempFileName();
                List<string> Worksheets;
                if (!CSV.GetWorksheetsFromExcel(Filename, out Worksheets, out ErrorMessage))
                {
                    return false;
                }
                string WorkSheet = "";
                //If we don't show dialogs, just load the first thing.
                if (LADRlibSystem.SHOW_LADRlib_ESSENTIAL_DIALOGS)
                {
                    // With dialogs enabled, a single worksheet is taken without asking and several
                    // bring up a chooser; with none, WorkSheet stays empty.
                    if (Worksheets.Count == 1) { WorkSheet = Worksheets[0]; }
                    else if (Worksheets.Count > 0)
                    {
                        using (var CHOOSER = new Dialogs.ListChooserBox())
                        {
                            CHOOSER.InitControl("Choose Worksheet", Worksheets, null);
                            CHOOSER.ShowDialog();
                            WorkSheet = CHOOSER.SelectedItem;
                        }
                    }
                }
                else
                {
                    // With dialogs disabled, the first worksheet is used.
                    WorkSheet = Worksheets[0];
                }
                
                if (!CSV.ConvertExceltoCSV(Filename, WorkSheet, StupidTempFilename, out ErrorMessage))
                {
                    return false;
                }
                // From here on the CSV copy is the file that gets loaded.
                Filename = StupidTempFilename;
            }


            if (!File.Exists(Filename))
            {
                ErrorMessage = "File does not exist.";
                return false;
            }

            DataFile DATA;

            try
            {
                // The format is given as Unknown; any exception from loading becomes a false
                // result with the exception's message.
                DATA = new DataFile(Filename, DataFileFormats.Unknown, null);
                DATA.Filename = OriginalFilename;
            }
            catch (Exception ex) { ErrorMessage = "Unable to load file. " + ex.Message; return false; }

            // Unless parse errors are ignored, the content must pass a parse-only run before it is
            // stored; a failure leaves the previous log book in place.
            if (!IgnoreParseErrors)
            {
                if (!this.ParseLogBookFile(LogBookFileType, WorkingProfile, DATA.GetFileContents(), out ErrorMessage))
                {
                    return false;
                }
            }
            // The stored file and format type are what ReloadAlreadyLoadedLogBookFile and
            // ParseAlreadyLoadedLogBookFile read later.
            this.LogBookDataFile = DATA;
            this.ExpectedLogBookType = LogBookFileType;
            ErrorMessage = "";
            return true;



        }
        /// <summary>
        /// Uses the already loaded file (either uploaded from a file, or loaded programmatically) and parses it using the standard pathway.
        /// </summary>
        public bool ReloadAlreadyLoadedLogBookFile( Profile WorkingProfile, out string ErrorMessage)
        {
            // A missing file or zero-length content means SetLogBookSourceFile, or something else
            // that sets LogBookDataFile, has not run yet.
            if (this.LogBookDataFile == null || this.LogBookDataFile.FileContentsLength <= 0)
            {
                ErrorMessage = "Unable to re-load log book file, has it been set?";
                return false;
            }
            // Goes through the full load path, which can also trigger AutoSRMs.
            return LoadLogBookFile(this.ExpectedLogBookType, WorkingProfile, this.LogBookDataFile.GetFileContents(), out ErrorMessage);
        }


        /// <summary>
        /// Uses the already loaded file (either uploaded from a file, or loaded programmatically) and parses it using the standard pathway.
        /// </summary>
        public bool ParseAlreadyLoadedLogBookFile( Profile WorkingProfile, out string ErrorMessage)
        {
            if (this.LogBookDataFile == null || this.LogBookDataFile.FileContentsLength <= 0)
            {
                ErrorMessage = "Unable to load log book file, has it been set?";
                return false;
            }
            // Goes through the parse-only path, using the format stored with the file.
            return ParseLogBookFile(this.ExpectedLogBookType, WorkingProfile, this.LogBookDataFile.GetFileContents(), out ErrorMessage);
        }


        /// <summary>
        ///   Loads a log book file.  If already done before, it overwrites it.  Confusing, eh?
        /// </summary>
        private bool LoadLogBookFile(LogBookFormatType LogBookFileType,  Profile WorkingProfile, byte[] Contents, out string ErrorMessage)
        {
            if (Contents == null || Contents.Length == 0)
            {
                ErrorMessage = "Unable to load log book file, no content to file.";
                return false;
            }
            bool R;
            switch (LogBookFileType)
            {
                case LogBookFormatType.CODES:
                    // The load path passes false first and true last to the processors, the
                    // reverse of the parse-only path.
                    R = this.ProcessLogBook_CODES(false, WorkingProfile, Contents, true, out ErrorMessage);
                    break;
                case LogBookFormatType.Universal:
                    R = this.ProcessLogBook_UNIVERSAL(false, WorkingProfile, Contents, true, out ErrorMessage);
                    break;
                case LogBookFormatType.Unknown:
                default:
                    ErrorMessage = "Unable to load this log book type. Format not supported.";
                    return false;
            }
            if (R)
            {
                // AutoSRMs runs only after a successful load; its failure is only logged as a
                // warning and the result stays true, though ErrorMessage then holds the AutoSRMs
                // message.
                if (!this.AutoSRMs(out ErrorMessage))
                {
                    AddToActionLog(ErrorLevel.Lv1_Warning, "Project Auto-Actions Warning: " + ErrorMessage);                    
                }
            }
            return R;
        }


        /// <summary>
        /// Parses but does not load a log book file.  This is useful for pre-parsing a bunch of files. 
        /// </summary>
        private bool ParseLogBookFile(LogBookFormatType LogBookFileType, Profile WorkingProfile, byte[] Contents, out string ErrorMessage)
        {
            if (Contents == null || Contents.Length == 0)
            {
                ErrorMessage = "Unable to load log book file, no content to file.";
                return false;
            }
            // Unknown and any unlisted format type fail with a message instead of reaching a
            // processor.
            switch (LogBookFileType)
            {
                case LogBookFormatType.CODES:
                    return this.ProcessLogBook_CODES(true, WorkingProfile, Contents, false, out ErrorMessage);
                case LogBookFormatType.Universal:
                    return this.ProcessLogBook_UNIVERSAL(true, WorkingProfile, Contents, false, out ErrorMessage);
                case LogBookFormatType.Unknown:
                default:
                    ErrorMessage = "Unable to parse this log book type. Format not supported.";
                    return false;
            }
        }
        #endregion



    }
}
