/*
 * Handles a project's life on disk: creating, saving, opening and closing it, plus background
 * fragment and snapshot copies kept in separate folders. A save runs SaveAs → SaveProject →
 * SaveProjectDirectly, which writes one of four formats to a ~SAVING~ temp file and moves it over
 * the target only after success. LoadProject picks the reader from the file's detected type, and
 * Open then normalises the loaded project through a long fixed sequence. CurrentWorkingFilename,
 * the undo list, the Aborted flag and the two 7zip process fields are shared static state.
 * Fragments and snapshots are matched to a project by GUID and compared with
 * ProjectLastSaveTimeUTC.
 */
using SelneNex;
using LADRlib.Chem;
using LADRlib.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using System.Xml.Serialization;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.SRM;
using LADRlib.Calibration;
using LADRlib.Processing.AAS;
using LADRlib.Processing.CommonLeadRemoval;
using LADRlib.Analysis;
using LADRlib.Misc;
using LADRlib.Imaging;
using LADRlib.LogBook;
using LADRlib.ActionLog;

namespace LADRlib
{
    public static class ProjectManager
    {
        /// <summary>
        /// Path used by Save. It is set only after a successful SaveAs or Open and reset to null by
        /// New, so after New a plain Save has no target until SaveAs supplies one.
        /// </summary>
        public static string CurrentWorkingFilename;

        /// <summary>
        /// Appended to the second folder name in PreviousProjectPathname, so each distinct tag gets
        /// its own previous-project folder. The default empty string adds nothing.
        /// </summary>
        public static string PersistentProjectTag = "";

        /// <summary>
        /// Used as a stack: the newest entry is the last element, and Undo removes from the end.
        /// New empties it.
        /// </summary>
        private static List<Project> UndoSteps = new List<Project>();

        #region Undo
        public static void CreateDeepUndoPoint(Project CurrentProject)
        {
        }
        public static void CreateUndoPoint(Project CurrentProject)
        {
        }
        /// <summary>
        /// Pops the newest entry. An empty list returns null instead of throwing, so callers must
        /// treat null as "nothing to undo".
        /// </summary>
        public static Project Undo()
        {
            if (UndoSteps.Count <= 0)
                return null;
            Project CurrentProject = UndoSteps.Last();
            UndoSteps.RemoveAt(UndoSteps.Count - 1);
            return CurrentProject;
        }
        #endregion

        #region Previous Project Handling
        /// <summary>
        /// Full path of the previous-project file inside PreviousProjectPathname. The fixed name
        /// goes through MakeFilenameSafe just like the folder segments.
        /// </summary>
        public static string PreviousProjectFilename { get { return Path.Combine(PreviousProjectPathname, LADRlib.Util.LADRlibPaths.MakeFilenameSafe("previous_project.la")); } }
        /// <summary>
        /// Built from the per-user ApplicationData folder plus two nested segments, each passed
        /// through MakeFilenameSafe; the second segment carries PersistentProjectTag, so changing
        /// the tag moves this path. Nothing is created here; CreatePreviousProjectPath does that.
        /// </summary>
        public static string PreviousProjectPathname { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine(LADRlibPaths.MakeFilenameSafe("Zenvotec Scientific"), LADRlibPaths.MakeFilenameSafe("LADRlib_1.1.07" + PersistentProjectTag))); } }
        /// <summary>
        /// Returns true at once if the folder exists. Any exception from CreateDirectory is
        /// swallowed and reported as false. After creation it checks the folder again instead of
        /// assuming success, so a call that returned without creating the folder still gives false.
        /// </summary>
        public static bool CreatePreviousProjectPath()
        {
            if (Directory.Exists(PreviousProjectPathname))
                return true;
            try
            {
                Directory.CreateDirectory(PreviousProjectPathname);
            }
            catch
            {
                return false;
            }
            return Directory.Exists(PreviousProjectPathname);
        }
        #endregion

        #region Project Management
        public static bool FilenameDefined
        {
            get
            {
                if (CurrentWorkingFilename == null)
                    return false;
                if (CurrentWorkingFilename.Length <= 0)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// Requires a non-empty CurrentWorkingFilename, a file that already exists at that path,
        /// and no ReadOnly attribute. A path chosen for a file not yet written is therefore
        /// reported as not savable, as is a read-only file.
        /// </summary>
        public static bool CanBeSaved()
        {
            //Must have a defined filename
            if (!FilenameDefined)
                return false;
            //File must already exist
            if (!File.Exists(CurrentWorkingFilename))
                return false;
            //Check read-only status
            FileInfo fi = new FileInfo(CurrentWorkingFilename);
            if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                return false;
            return true;
        }

        /// <summary>
        /// Builds a project from the given profile, drops the remembered filename and empties the
        /// undo list. The old project is not closed here, so its work folder and cached values stay
        /// until CloseProject is called on it.
        /// </summary>
        public static Project New(Profile CurrentProfile)
        {
            Project OpenProject = new Project(CurrentProfile);
            CurrentWorkingFilename = null;
            UndoSteps.Clear();
            return OpenProject;
        }

        public static bool Save(Project TargetProject, out string ErrorMessage)
        {
            return SaveAs(TargetProject, CurrentWorkingFilename, out ErrorMessage);
        }

        /// <summary>
        /// A null project becomes a default-constructed Project, so a file is still written. The
        /// version field is stamped and Validate runs before anything touches disk; a validation
        /// failure returns with Validate's message. The format comes from the system option
        /// Program.ProjectFileFormat. On success the filename becomes current and ClearSnapshots is
        /// passed as true, so snapshots of this GUID are deleted in the XML, XML7ZIP and BIN paths.
        /// </summary>
        public static bool SaveAs(Project TargetProject, string Filename, out string ErrorMessage)
        {
            //If TargetProject is null, create a new one
            if (TargetProject == null)
            {
                TargetProject = new Project();
            }
            Memory.Recover();
            TargetProject.LADRlibVersion = "1.1.07";

            if (!TargetProject.Validate(out ErrorMessage))
            {
                return false;
            }

            LADRlib.Util.IO.FileSaveType FileSaveTypeToUse = LADRlib.Util.IO.FileSaveTypeFromString(LADRlibSystem.SystemConfig.Options.GetOption("Program.ProjectFileFormat").StringValue);
            TargetProject.Mask.SetForSave();
            // The new save time is set before serialising so the written file carries it. On
            // failure the old value is restored, so AnyFragments and AnyMoreRecentSnapshot still
            // compare against the last save that really happened.
            DateTime PreviousLastSaveTimeUTC = TargetProject.ProjectLastSaveTimeUTC;
            TargetProject.ProjectLastSaveTimeUTC = DateTime.UtcNow;
            if (SaveProject(TargetProject, Filename, out ErrorMessage, FileSaveTypeToUse, true))
            {
                CurrentWorkingFilename = Filename;
                TargetProject.ProjectFileName = Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project saved.");
                Memory.Recover();
                return true;
            }
            TargetProject.ProjectLastSaveTimeUTC = PreviousLastSaveTimeUTC;
            Memory.Recover();
            return false;
        }

        /// <summary>
        /// Loads the file, then runs each post-load step in the order below. The first Validate
        /// failure returns false, but CurrentWorkingFilename, the profile and ProjectFileName are
        /// already set on the returned project by then. A LoadProject failure returns false with
        /// its message and TargetProject null.
        /// </summary>
        public static bool Open(out Project TargetProject, Profile WorkingProfile, string Filename, out string ErrorMessage)
        {
            Memory.Recover();
            if (LoadProject(Filename, out ErrorMessage, out TargetProject))
            {
                CurrentWorkingFilename = Filename;
                TargetProject.CurrentWorkingProfile = WorkingProfile;
                TargetProject.ProjectFileName = Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project loaded.");
                if (!TargetProject.Validate(out ErrorMessage))
                {
                    return false;
                }
                // The options, cached and ephemeral values, data-loaded notice and quant-setup
                // property checks all run before any later step reads the project. The later steps
                // query masses, templates and setups, so this order must stay.
                TargetProject.Options.Use = ModularOptionsUse.Project;
                TargetProject.Options.ValidateDefaultsInProject(WorkingProfile);
                TargetProject.ClearAllCachedValues();
                TargetProject.SetAllEphemeralValues();
                TargetProject.ProjectData.NewDataLoaded();
                TargetProject.QuantificationSetups.CheckPropertiesInProject(WorkingProfile, TargetProject);
                // Each opened project gets a fresh temp folder, replacing any folder recorded in
                // the file, so a later DIRHY1 save of this project writes into this new folder. An
                // empty result is logged as an error but does not stop the load.
                TargetProject.HybridSerializationWorkFolder = LADRlibPaths.LADRlibTempProjectFolder();
                if (String.IsNullOrEmpty(TargetProject.HybridSerializationWorkFolder))
                {
                    ErrorMessage = "Unable to create temp working directory for Project \"" + Filename + "\".";
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, ErrorMessage);
                }
                //Cleanup: Remove any mass data that is in there but whose mass doesn't exist in the data
                List<Isotope> EmptyMasses = new List<Isotope>();
                // Any listed mass with zero data points is collected here and removed in the
                // second loop, after the scan over ListOfMasses has finished. Each removal is
                // logged as a warning.
                foreach (Isotope iso in TargetProject.ProjectData.ListOfMasses)
                {
                    if (TargetProject.ProjectData.GetMassDataList(iso).Count <= 0)
                        EmptyMasses.Add(iso);
                }
                foreach (Isotope iso in EmptyMasses)
                {
                    TargetProject.ProjectData.Remove(iso);
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "FIX1: Removed superfluous mass " + iso.ToString() + " from project data.");
                }

                #region Trim names
                // Names are trimmed on every setup, reference material, calibration, timing
                // template and analysis entry, so later lookups by name compare trimmed strings.
                foreach (QuantSetup Setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    Setup.TrimAllNames();
                }
                foreach (SRM.SRM Standard in TargetProject.StandardReferenceMaterials.StandardReferenceMaterials)
                {
                    Standard.TrimAllNames();
                }
                foreach (CalibrationObject Cal in TargetProject.Calibrations.CalibrationList)
                {
                    Cal.TrimAllNames();
                }
                foreach (TimingTemplate Template in TargetProject.TimingTemplates.TimingTemplates)
                {
                    Template.TrimAllNames();
                }
                foreach (AnalysisLogEntry Entry in TargetProject.AnalysisLog.AnalysisList)
                {
                    Entry.TrimAllNames();
                }
                #endregion

                #region Ensure U isotope system in SRMs
                // Every reference material ends up holding a U isotope system. Materials that
                // already have one are left as they are, so repeated opens add nothing.
                foreach (SRM.SRM Standard in TargetProject.StandardReferenceMaterials.StandardReferenceMaterials)
                {
                    if (!Standard.ContainsSystem(ElementSymbol.U))
                        Standard.AddSystem(new IsotopeSystem(ElementSymbol.U));
                }
                #endregion

                //Data load transition code
                foreach (DataFile df in TargetProject.OriginalDataFiles)
                {
                    // Both listed ExpectedFormat values are mapped onto TOFWERK_Tofware_v2, so
                    // after load only that value of the three remains on any DataFile. Other
                    // formats are untouched.
                    if (df.ExpectedFormat == DataFileFormats.TofWerk_TofWare207_v1)
                        df.ExpectedFormat = DataFileFormats.TOFWERK_Tofware_v2;
                    if (df.ExpectedFormat == DataFileFormats.TofWerk_TofWare_v1)
                        df.ExpectedFormat = DataFileFormats.TOFWERK_Tofware_v2;
                }
                //Timing template transition code
                foreach (TimingTemplate Template in TargetProject.TimingTemplates.TimingTemplates)
                {
                    // Same mapping as for the data files, applied to each timing template's
                    // SourceFormat, so templates and files agree on the format value.
                    if (Template.SourceFormat == DataFileFormats.TofWerk_TofWare207_v1)
                        Template.SourceFormat = DataFileFormats.TOFWERK_Tofware_v2;
                    if (Template.SourceFormat == DataFileFormats.TofWerk_TofWare_v1)
                        Template.SourceFormat = DataFileFormats.TOFWERK_Tofware_v2;
                }

                #region Fix 20180417 - Colouration
                // ApplyFix_20180417 runs first. If the colour parameters still fail IsComplete for
                // this project, they are replaced wholesale by a clone of the system default. The
                // clone keeps the project from sharing one object with the system config.
                TargetProject.MassPlottingParams.ApplyFix_20180417();
                if (!TargetProject.MassPlottingParams.IsComplete(TargetProject))
                {
                    TargetProject.MassPlottingParams = LADRlibSystem.SystemConfig.GetDefaultMassColouration().Clone();
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project colouration detected as incomplete and was reset.");
                }
                #endregion

                #region LogBook and Lasers
                foreach (LogBookEntry entry in TargetProject.LogBookLedger.Log)
                {
                    // Entries with a non-empty TypeOfAblationString get the enum set
                    // case-insensitively: "Spot", "LINE" and "map" map to their members, and
                    // anything else, such as "Raster", maps to Unknown. The string is then
                    // emptied, so later opens skip the entry and keep the enum value already set.
                    if (entry.LaserParameters != null && !String.IsNullOrEmpty(entry.LaserParameters.TypeOfAblationString))
                    {
                        switch (entry.LaserParameters.TypeOfAblationString.ToLowerInvariant())
                        {
                            case "spot":
                                entry.LaserParameters.TypeOfAblation = LaserAblationType.Spot;
                                break;
                            case "line":
                                entry.LaserParameters.TypeOfAblation = LaserAblationType.Line;
                                break;
                            case "map":
                                entry.LaserParameters.TypeOfAblation = LaserAblationType.Map;
                                break;
                            default:
                                entry.LaserParameters.TypeOfAblation = LaserAblationType.Unknown;
                                break;
                        }
                        entry.LaserParameters.TypeOfAblationString = "";
                    }
                }
                #endregion

                #region Fix 20180622 - UU212 Cleanup
                //QuantificationSetups Fix
                TargetProject.QuantificationSetups.ApplyFix_20190527();

                //Secondary Standards
                foreach (QuantSetup Setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    // For each unit of each setup, AutoClearSecStds and AutoClearStoichiometry are
                    // checked against the project's reference materials. Each returns true when it
                    // removed something, and only then is a line logged. Setups were first passed
                    // through ApplyFix_20190527 above.
                    foreach (QuantSetupUnit Unit in Setup.QuantSetups)
                    {
                        if (Unit.AutoClearSecStds(TargetProject.StandardReferenceMaterials))
                            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Secondary Standards removed from " + Unit.Mass.ToString() + " in project QS \"" + Setup.UniqueName + "\" because mass will not be quantified (typically due to missing concentration on RM).");
                        if (Unit.AutoClearStoichiometry(TargetProject.StandardReferenceMaterials))
                            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Stoichiometry removed from " + Unit.Mass.ToString() + " in project QS \"" + Setup.UniqueName + "\" because mass will not be quantified (typically due to missing concentration on RM).");
                    }
                }
                #endregion

                #region Fix 20180706 - Loading SLATE QuantSetups with Variable Spotsizes and Fluence
                foreach (QuantSetup Setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    // Every setup's mask is overwritten with a spot-size-only match on every open,
                    // whatever value was loaded. Any other matching mode set earlier does not
                    // survive a reopen.
                    Setup.DownHoleFractLaserParamsMask = new LaserParamsMask(LaserParamsMaskMatching.SpotSizeOnly);
                }
                #endregion

                #region Fix 20180710 - NormCalculationTotal now a Value
                foreach (QuantSetup Setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    // A positive legacy total moves into the Value field and the double is zeroed.
                    // For example, 100 becomes NormCalculationTotalValue = Value(100) with
                    // NormCalculationTotal = 0, so the next open skips it. Zero or negative totals
                    // leave the Value field as loaded. The analysis-log loop does the same for
                    // StoichNormalisationTotal.
                    if (Setup.NormCalculationTotal > 0)
                    {
                        Setup.NormCalculationTotalValue = new MathLib.Value(Setup.NormCalculationTotal);
                        Setup.NormCalculationTotal = 0;
                    }
                }
                foreach (AnalysisLogEntry Entry in TargetProject.AnalysisLog.AnalysisList)
                {
                    if (Entry.StoichNormalisationTotal > 0)
                    {
                        Entry.StoichNormalisationTotalValue = new MathLib.Value(Entry.StoichNormalisationTotal);
                        Entry.StoichNormalisationTotal = 0;
                    }
                }
                #endregion

                #region Fix 20181211 - Update DataUncType (Sub-fix 1)
                foreach (DataList ThisMass in TargetProject.ProjectData.Masses)
                {
                    // A mass with an Unknown uncertainty type takes the type that the first file
                    // template reports for its element. With no templates it stays Unknown. The
                    // template list is rebuilt for each such mass. The log line appears only in
                    // development builds.
                    if (ThisMass.DataUncType == Data.DataPointUncertaintyType.Unknown)
                    {
                        //Assign to first data file template's option
                        List<FileTemplate> AllTemplates = TargetProject.GetAllFileTemplates();
                        if (AllTemplates.Count > 0)
                        {
                            ThisMass.DataUncType = AllTemplates[0].UncertaintyType(ThisMass.Element);
                            if (LADRlibSystem.DEVELOPMENT_VERSION)
                                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Assigning \"" + ThisMass.DataUncType.ToString() + "\" uncertainty model to mass \"" + ThisMass.Element.ToString() + "\".");
                        }
                    }
                }
                #endregion

                #region Fix 20181213 - Image z-offset, max-offset and project settings do not match
                // Each image is brought into line with the project by
                // EnsureImageIsConsistentWithProject. This runs after mass cleanup, so images are
                // checked against the final mass list.
                foreach (LAImage img in TargetProject.Images.ImageList)
                {
                    img.EnsureImageIsConsistentWithProject(TargetProject);
                }
                #endregion

                #region Fix for 1.1.07: QuantSetup ElementMapping
                foreach (QuantSetup setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    // A null mapping is created and filled with defaults. An existing mapping with
                    // no entries is refilled. A mapping that has entries is left alone, so user
                    // edits survive reopening.
                    if (setup.ElementMapping == null)
                    {
                        setup.ElementMapping = new QuantSetupElementMapping();
                        setup.ElementMapping.SetDefaultMapping(setup);
                    }
                    else if(setup.ElementMapping.Mappings.Count == 0)
                    {
                        setup.ElementMapping.SetDefaultMapping(setup);
                    }
                }
                #endregion

                #region Fix for 1.1.07: AAS initialise
                foreach (QuantSetup setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    //These are done separately to change as few feedback views as possible
                    AAS.CheckAASSettings(TargetProject, setup);
                }
                #endregion

                #region Fix for 1.1.07: Alter CommUPb dataview from *_CommUPb to *_U_Th_Pb
                // For a setup named "QS1" the old key is "QS1_CommUPb", and every DataViewIndex
                // slot holding exactly that string is replaced with the key GetDataViewKey returns
                // for UPbDating. Each replacement is logged separately, so one list with several
                // matches logs several times. Lists with a null index are skipped.
                foreach (QuantSetup setup in TargetProject.QuantificationSetups.QuantSetups)
                {
                    //For replacing _CommUPb in data view indexes
                    string OldCommUPbViewKey = setup.UniqueName + "_CommUPb";
                    string NewCommUPbViewKey = setup.GetDataViewKey(QuantificationPurpose.UPbDating).ViewKey;

                    //Datalists
                    foreach (DataList ThisList in TargetProject.ProjectData.Masses)
                    {
                        if (ThisList.DataViewIndex != null)
                        {
                            for (int i = 0; i < ThisList.DataViewIndex.Count; i++)
                            {
                                if (ThisList.DataViewIndex[i] == OldCommUPbViewKey)
                                {
                                    ThisList.DataViewIndex[i] = NewCommUPbViewKey;
                                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Changing common lead data view index from \"" + OldCommUPbViewKey + "\" to \"" + NewCommUPbViewKey + "\". This shouldn't change anything, but if you see this message we recommend running common lead removal again, which will require you to redo your calibrations.");
                                }
                            }
                        }
                    }
                }
                #endregion

                //Post-load validity check for Common Lead Removal
                CommonLeadRemoval.CleanUpCommonLeadRemoval(TargetProject);

                #region Auto make mass visible if need be
                // Visibility is checked in the working profile, not the project. If no project
                // mass is visible there, every project mass is shown, so a freshly opened project
                // never plots nothing. If even one is visible, nothing changes.
                bool AnyMassesVisible = false;
                foreach (Isotope i in TargetProject.ProjectData.ListOfMasses)
                {
                    if (WorkingProfile.MassPlottingParams.IsMassVisible(i))
                    {
                        AnyMassesVisible = true;
                        break;
                    }
                }
                if (!AnyMassesVisible)
                {
                    foreach (Isotope i in TargetProject.ProjectData.ListOfMasses)
                    {
                        WorkingProfile.MassPlottingParams.ShowMass(i);
                    }
                }
                #endregion

                Memory.Recover();
                // The final step runs automatic actions with a default mask, after all
                // normalisation above, so the actions see the adjusted project.
                TargetProject.PerformAutomaticProjectActions(new Project.AutoProjectActionMask());
                return true;
            }
            Memory.Recover();
            return false;
        }
        #endregion

        #region Serialization Management
        /// <summary>
        /// Shared by every streaming save and load. When it is set, their catch blocks report
        /// AbortedOperationMessage instead of the exception text, and they skip the error log.
        /// </summary>
        private static bool Aborted = false;

        /// <summary>
        /// Clears the abort flag and forgets both 7zip processes. It runs at the start of
        /// SaveProjectDirectly and XML7ZIP loading, so an earlier abort does not mark the next
        /// operation as aborted.
        /// </summary>
        public static void ResetAbort()
        {
            Aborted = false;
            DecompressionProcess = null;
            CompressionProcess = null;
        }
        public static string AbortedOperationMessage = "Aborted by user.";
        /// <summary>
        /// Sets Aborted first, then calls Finish7zipStreaming on whichever process is recorded. The
        /// serializer working on that process's stream then fails, and because the flag is already
        /// set, the failure is reported as a user abort. The out messages are discarded.
        /// </summary>
        public static void AbortSerialization()
        {
            Aborted = true;
            if (DecompressionProcess != null)
            {
                SelneNex.SelneNex.Finish7zipStreaming(DecompressionProcess, out string Dummy);
            }
            if (CompressionProcess != null)
            {
                SelneNex.SelneNex.Finish7zipStreaming(CompressionProcess, out string Dummy);
            }
        }
        static Process DecompressionProcess;
        static Process CompressionProcess;
        /// <summary>
        /// Polls the 7zip process's standard error on a pool thread until the process exits or
        /// reading fails. The null checks test the parameter, which shadows the static field of the
        /// same name, so ResetAbort clearing the field does not end this loop.
        /// </summary>
        private static void StartMonitoringDecompressionProcess(Process DecompressionProcess)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                while (true)
                {
                    if (DecompressionProcess == null)
                        return;
                    if (DecompressionProcess.HasExited)
                        return;
                    if (DecompressionProcess.StandardError.BaseStream == null)
                        return;
                    try
                    {
                        // A line such as "37% 2 file.xml" gives 37: the text before the first '%'
                        // is parsed and rounded into TaskControl progress. At end of stream
                        // ReadLine returns null, Contains then throws, and the catch ends the
                        // loop.
                        string progress = DecompressionProcess.StandardError.ReadLine();
                        if (progress.Contains("%"))
                        {
                            if (Parsing.TryParseDouble(progress.Substring(0, progress.IndexOf('%')), out double ThisProgress))
                            {
                                TaskControl.SetProgress((int)Math.Round(ThisProgress));
                            }
                        }
                    }
                    catch
                    {
                        break;
                    }
                    Thread.Sleep(10);
                }
            });
        }
        /// <summary>
        /// The byte total is converted to megabytes once, outside the loop: 50331648 bytes gives 48
        /// MB. Progress is therefore a percentage of the estimate passed in, not of the true
        /// compressed output.
        /// </summary>
        private static void StartMonitoringCompressionProcess(Process CompressionProcess, Int64 TotalStreamLength)
        {
            double TotalLengthMB = (double)TotalStreamLength / (1024 * 1024);
            ThreadPool.QueueUserWorkItem(o =>
            {
                while (true)
                {
                    if (CompressionProcess == null)
                        return;
                    if (CompressionProcess.HasExited)
                        return;
                    if (CompressionProcess.StandardError.BaseStream == null)
                        return;
                    try
                    {
                        string progress = CompressionProcess.StandardError.ReadLine();
                        if (progress.Contains("M "))
                        {
                            // A line such as "12M 3.bin" gives 12 processed MB; against a 48 MB
                            // estimate that is round(12 / 48 * 100) = 25%. Only lines containing
                            // "M " are parsed, and when the estimate is low the result can pass
                            // 100.
                            if (Parsing.TryParseDouble(progress.Substring(0, progress.IndexOf('M')), out double TotalMBProccessed))
                            {
                                TaskControl.SetProgress((int)Math.Round(TotalMBProccessed / TotalLengthMB * 100));
                            }
                        }
                    }
                    catch
                    {
                        break;
                    }
                    Thread.Sleep(10);
                }
            });
        }
        #endregion

        #region File Management
        /// <summary>
        /// Thin pass-through; every save and background copy in this class goes through here to
        /// SaveProjectDirectly.
        /// </summary>
        public static bool SaveProject(Project ProjectToSave, string Filename, out string ErrorMessage, LADRlib.Util.IO.FileSaveType SaveType, bool ClearSnapshots)
        {
            return SaveProjectDirectly(ProjectToSave, Filename, out ErrorMessage, SaveType, ClearSnapshots);
        }
        /// <summary>
        /// Creates the target's directory if needed, resets abort state, then writes in the chosen
        /// format. Every format writes to a temp name in the same directory and calls
        /// MoveWithOverwrite only after the full write succeeds. An interrupted save can therefore
        /// leave a stray temp file, but never a partly written target. Unlisted SaveType values
        /// fall through to the XML7ZIP branch.
        /// </summary>
        public static bool SaveProjectDirectly(Project ProjectToSave, string Filename, out string ErrorMessage, LADRlib.Util.IO.FileSaveType SaveType, bool ClearSnapshots)
        {
            //Make directory
            if (!Directory.Exists(Path.GetDirectoryName(Filename)))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Filename));
                }
                catch (Exception ex)
                {
                    ErrorMessage = "Unable to create output directory for project \"" + Filename + "\". Error: " + ex.Message;
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, ErrorMessage);
                    return false;
                }
            }

            ResetAbort();
            //Determine tempfilename
            string TempFilename = Path.Combine(Path.GetDirectoryName(Filename), "~SAVING~" + Path.GetFileName(Filename));
            // For "C:\data\run.la" the temp file is "C:\data\~SAVING~run.la". Being in the same
            // folder keeps the final move on the same volume.
            switch (SaveType)
            {
                case LADRlib.Util.IO.FileSaveType.DIRHY1:
                    // DIRHY1 builds an uncompressed directory tree in the project's work folder,
                    // writes its parts in parallel threads, then compresses the tree into one 7zip
                    // file. A missing work folder is created here. Failure to create one is a
                    // critical error and writes nothing.
                    if (String.IsNullOrEmpty(ProjectToSave.HybridSerializationWorkFolder))
                    {
                        ProjectToSave.HybridSerializationWorkFolder = LADRlibPaths.LADRlibTempProjectFolder();
                        if (String.IsNullOrEmpty(ProjectToSave.HybridSerializationWorkFolder))
                        {
                            ErrorMessage = "Unable to create temp working directory for Project \"" + Path.GetFileName(Filename) + "\".";
                            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv3_CriticalError, ErrorMessage);
                            return false;
                        }
                    }
                    DIRHY1Layout DirLayout = new DIRHY1Layout(ProjectToSave.HybridSerializationWorkFolder);
                    if (!DirLayout.CheckOrCreate(out ErrorMessage))
                        return false;

                    List<Thread> ThreadList = new List<Thread>();
                    ConcurrentBag<string> SavingErrors = new ConcurrentBag<string>();

                    ProjectToSave.SetHybridSerialization();
                    int ThreadCounter = 0;
                    //DataList
                    if (!DirLayout.GetMasses(out List<Isotope> AllMassesTmp, out ErrorMessage))
                        return false;
                    // Mass files in the work folder whose mass the project no longer defines are
                    // deleted before writing. Otherwise they would be packed into the archive and
                    // read back as data on the next load, because loading reads every mass file
                    // present.
                    foreach (Isotope m in AllMassesTmp)
                    {
                        if (!ProjectToSave.ProjectData.IsMassDefined(m))
                        {
                            try
                            {
                                File.Delete(DirLayout.MassDataFile(m));
                            }
                            catch
                            {
                                ErrorMessage = "Unable to remove old mass data file: " + m.ToString();
                                return false;
                            }
                        }
                    }

                    //Global thread counts:
                    int NumDataSaveThreads = Parallel.GetNumThreads_Save_DataFile(ProjectToSave.ProjectData.NumMasses);
                    // Masses are split into per-thread lists by ProjectData. Each partition
                    // becomes one thread that writes its masses in sequence, so no two threads
                    // touch the same file.
                    List<List<Isotope>> MassThreadPartitions = ProjectToSave.ProjectData.GetPartitionedMasses(NumDataSaveThreads);


                    ThreadCounter = 0;
                    foreach (List<Isotope> MassList in MassThreadPartitions.ToList())
                    {
                        ThreadCounter++;
                        Thread DataThread = new Thread(
                            delegate ()
                            {
                                try
                                {
                                    foreach (Isotope m in MassList)
                                    {
                                        DataList MassDataList = ProjectToSave.ProjectData.GetMassDataList(m);
                                        string MassDataFile = DirLayout.MassDataFile(m);
                                        // A mass file is rewritten only if its DataList is marked
                                        // modified or the file is missing. Unchanged masses keep
                                        // the file already in the work folder. Each data point is
                                        // written as one line from ToSerStr, the same format
                                        // LoadProject_DIRHY1 reads with FromSerStr.
                                        if (MassDataList.DataListModified || !File.Exists(MassDataFile))
                                        {
                                            using (StreamWriter sw = new StreamWriter(MassDataFile, false, LADRlib.Util.Serialization.SerEncoding, 500))
                                        {
                                                foreach (DataPoint dp in MassDataList.MassData)
                                                {
                                                    sw.WriteLine(dp.ToSerStr());
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    SavingErrors.Add("Error Saving Data: " + ex.Message);
                                }
                            });
                        LADRlib.Util.Threading.FormatThread(DataThread);
                        DataThread.Name = "LADRlib Project Save - Data Thread: " + ThreadCounter.ToString();
                        ThreadList.Add(DataThread);
                    }

                    //SourceFiles
                    if (ProjectToSave.OriginalDataFilesModified || Directory.GetFiles(DirLayout.SourceFiles).Length != ProjectToSave.OriginalDataFiles.Count)
                    {
                        // Source files are rewritten in full when the modified flag is set or the
                        // file count on disk differs from OriginalDataFiles.Count. ResetSrc clears
                        // the folder first, so removed files do not linger. A reset failure is
                        // recorded as an error but lets the other threads run.
                        if (!DirLayout.ResetSrc(out string ResetError))
                        {
                            SavingErrors.Add("Error Saving Source Files: " + ResetError);
                        }
                        else
                        {
                            int NumSourceFileThreads = Parallel.GetNumThreads_Save_SourceFiles(ProjectToSave.OriginalDataFiles.Count);
                            List<Tuple<int, int>> SourceFilesPartitions = Parallel.PartitionIndicesAsRanges(ProjectToSave.OriginalDataFiles.Count, NumSourceFileThreads);

                            ThreadCounter = 0;
                            foreach (Tuple<int, int> ThisSegment in SourceFilesPartitions)
                            {
                                ThreadCounter++;
                                Tuple<int, int> aSegment = ThisSegment;
                                Thread SourceThread = new Thread(
                                    delegate ()
                                    {
                                        try
                                        {
                                            // Ranges are inclusive at both ends: a segment (0, 4)
                                            // writes indices 0 to 4, five files, each named by its
                                            // index through SrcDataFile.
                                            for (int i = aSegment.Item1; i <= aSegment.Item2; i++)
                                            {
                                                File.WriteAllBytes(DirLayout.SrcDataFile(i), ProjectToSave.OriginalDataFiles[i].GetFileContents());
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            SavingErrors.Add("Error Saving Source File: " + ex.Message);
                                        }
                                    });
                                LADRlib.Util.Threading.FormatThread(SourceThread);
                                SourceThread.Name = "LADRlib Project Save - Source File Thread: " + ThreadCounter.ToString();
                                ThreadList.Add(SourceThread);
                            }
                        }
                    }

                    //Project Xml
                    Thread ProjectThread = new Thread(
                        delegate ()
                        {
                            try
                            {
                                // The project XML is written on its own thread alongside the data
                                // threads. SetHybridSerialization was called before any thread was
                                // created, and CancelHybridSerialization runs only after all
                                // threads finish, so the XML is written while hybrid mode is on.
                                XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(Project) })[0];
                                using (FileStream fs = new FileStream(DirLayout.ProjectXML, FileMode.Create))
                                {
                                    xmlser.Serialize(fs, ProjectToSave);
                                }
                                xmlser = null;
                            }
                            catch (Exception ex)
                            {
                                SavingErrors.Add("Error Saving Project XML: " + ex.Message);
                            }
                        });
                    LADRlib.Util.Threading.FormatThread(ProjectThread);
                    ProjectThread.Name = "LADRlib Project Save - Project XML";
                    ThreadList.Add(ProjectThread);

                    // RunThreads runs the whole list with the global thread limit. Errors from
                    // every thread are collected in the bag, and the save fails afterwards with
                    // all messages joined one per line.
                    int GlobalNumThreads = LADRlib.Util.Parallel.GetGlobalNumThreads();
                    //Parallel!
                    LADRlib.Util.Parallel.RunThreads(ThreadList, GlobalNumThreads);
                    //Cancel the hybrid serialization
                    ProjectToSave.CancelHybridSerialization();
                    //Finished! Check if any errors were encountered while saving and die if so
                    if (SavingErrors.Count > 0)
                    {
                        ErrorMessage = String.Join(Environment.NewLine, SavingErrors);
                        return false;
                    }
                    //Compress with 7zip
                    if (!SelneNex.SelneNex.CompressSingle7zipFile(DirLayout.BaseFor7zip, TempFilename, CompressionLevel7zip.mx3, out ErrorMessage))
                        return false;
                    //Move file when done
                    LADRlib.Util.IO.MoveWithOverwrite(TempFilename, Filename);
                    // Modified flags are cleared only after the archive is in place, so a failed
                    // save leaves them set and the next save rewrites the same files. The work
                    // folder is kept, because later saves reuse it.
                    ProjectToSave.OriginalDataFilesModified = false;
                    foreach (DataList DL in ProjectToSave.ProjectData.Masses)
                        DL.DataListModified = false;
                    //Clean up serialization path? Let project do this on load and close, but not here
                    ErrorMessage = "";
                    return true;
                // Plain XML is serialised straight to the temp file and then moved. ClearSnapshots
                // decides whether this project's snapshots are deleted afterwards; background
                // fragment and snapshot saves pass false.
                case LADRlib.Util.IO.FileSaveType.XML:
                    try
                    {
                        XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(Project) })[0];
                        using (FileStream fs = new FileStream(TempFilename, FileMode.Create))
                        {
                            xmlser.Serialize(fs, ProjectToSave);
                        }
                        xmlser = null;
                        //Move file when done
                        LADRlib.Util.IO.MoveWithOverwrite(TempFilename, Filename);
                        ErrorMessage = "";
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project saved to \"" + Filename + "\".");
                        if (ClearSnapshots)
                            RemoveAllProjectSnapshots(ProjectToSave.GUID);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        LADRlib.Util.IO.DeleteIfExists(TempFilename);
                        // XmlSerializer reports errors wrapped in InvalidOperationException, so
                        // the innermost exception is walked to and its message, prefixed with a
                        // tab, is returned and logged.
                        while (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                        }
                        ErrorMessage = "\t" + ex.Message;
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to save Project to \"" + Filename + "\". Error: " + ErrorMessage);
                        return false;
                    }
                // XML is streamed into a 7zip process's standard input, so the full XML never sits
                // in memory. The process is stored in CompressionProcess so AbortSerialization can
                // reach it. Progress runs 0-100 against EstimateSerializationSizeXML, and
                // Finish7zipStreaming must succeed before the temp file is moved.
                case LADRlib.Util.IO.FileSaveType.XML7ZIP:
                default:
                    try
                    {
                        XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(Project) })[0];
                        if (!SelneNex.SelneNex.Begin7zipStreamingCompression(out Process Compression, TempFilename, CompressionLevel7zip.mx3, out ErrorMessage)) return false;
                        if (Compression == null) throw new Exception("Unable to establish 7z compression process.");
                        CompressionProcess = Compression;
                        long EstimatedSizeBytes = ProjectToSave.EstimateSerializationSizeXML();
                        TaskControl.StartTrackingProgress(100);
                        StartMonitoringCompressionProcess(Compression, EstimatedSizeBytes);
                        xmlser.Serialize(Compression.StandardInput.BaseStream, ProjectToSave);
                        TaskControl.StopTrackingProgress();
                        if (!SelneNex.SelneNex.Finish7zipStreaming(Compression, out ErrorMessage)) throw new Exception(ErrorMessage);
                        //Move file when done
                        LADRlib.Util.IO.MoveWithOverwrite(TempFilename, Filename);
                        xmlser = null;
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project saved to \"" + Filename + "\".");
                        if (ClearSnapshots)
                            RemoveAllProjectSnapshots(ProjectToSave.GUID);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        LADRlib.Util.IO.DeleteIfExists(TempFilename);
                        CompressionProcess = null;
                        // On failure the temp file is deleted and the process forgotten. If
                        // Aborted is set, the caller gets AbortedOperationMessage and nothing is
                        // logged; otherwise the innermost exception message is logged and
                        // returned.
                        if (Aborted)
                            ErrorMessage = AbortedOperationMessage;
                        else
                        {
                            while (ex.InnerException != null)
                            {
                                ex = ex.InnerException;
                            }
                            ErrorMessage = "\t" + ex.Message;
                            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to save Project to \"" + Filename + "\". Error: " + ErrorMessage);
                        }
                        return false;
                    }
                // The project is first serialised whole into a MemoryStream, then written
                // compressed to the temp file and moved. Memory use therefore grows with the full
                // serialised size.
                case LADRlib.Util.IO.FileSaveType.BIN:
                    try
                    {
                        BinaryFormatter binser = new BinaryFormatter();
                        using (MemoryStream ms = new MemoryStream())
                        {
                            binser.Serialize(ms, ProjectToSave);
                            LADRlib.Util.IO.WriteToCompressedFileFromMemoryStream(ms, TempFilename);
                        }
                        binser = null;
                        //Move file when done
                        LADRlib.Util.IO.MoveWithOverwrite(TempFilename, Filename);
                        ErrorMessage = "";
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project saved to \"" + Filename + "\".");
                        if (ClearSnapshots)
                            RemoveAllProjectSnapshots(ProjectToSave.GUID);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        LADRlib.Util.IO.DeleteIfExists(TempFilename);
                        while (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                        }
                        ErrorMessage = "\t" + ex.Message;
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to save Project to \"" + TempFilename + "\". Error: " + ErrorMessage);
                        return false;
                    }
            }
        }
        /// <summary>
        /// Null is ignored. The work folder is deleted recursively; a failure to delete is logged
        /// only in development builds. The cached, pre-calculated, action-log and quant-result data
        /// are then cleared.
        /// </summary>
        public static void CloseProject(Project LoadedProject)
        {
            if (LoadedProject == null)
                return;
            #region Remove hybrid folder
            if (!String.IsNullOrEmpty(LoadedProject.HybridSerializationWorkFolder))
            {
                try
                {
                    Directory.Delete(LoadedProject.HybridSerializationWorkFolder, true);
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Closed project and removed folder \"" + LoadedProject.HybridSerializationWorkFolder + "\".");
                }
                catch (Exception ex)
                {
                    if (LADRlibSystem.DEVELOPMENT_VERSION)
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to remove project folder \"" + LoadedProject.HybridSerializationWorkFolder + "\". Error: " + ex.Message);
                }
            }
            #endregion
            LoadedProject.ClearAllCachedValues();
            LoadedProject.ClearAnalysisPreCalc();
            LoadedProject.ClearActionLog(true);
            LoadedProject.QuantResults.Clear();
            Misc.Memory.Recover();
            // Removes every fragment and snapshot of this GUID, including fragments still being
            // saved, because the project is closing.
            ManageSnapshotsFragmentsOnClose(LoadedProject.GUID);
        }
        /// <summary>
        /// The reader is chosen by DetermineFileType, not by the extension. Unknown types return
        /// "Unknown file format." without logging. A missing file is reported before detection
        /// runs.
        /// </summary>
        public static bool LoadProject(string Filename, out string ErrorMessage, out Project LoadedProject)
        {
            ErrorMessage = "";
            LoadedProject = null;
            if (!File.Exists(Filename))
            {
                ErrorMessage = "Unable to load file. File does not exist: " + Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            LADRlib.Util.IO.FileSaveType SaveType = LADRlib.Util.IO.DetermineFileType(Filename);
            bool loaded = false;
            switch (SaveType)
            {
                case LADRlib.Util.IO.FileSaveType.DIRHY1:
                    loaded = LoadProject_DIRHY1(Filename, out ErrorMessage, out LoadedProject);
                    break;
                case LADRlib.Util.IO.FileSaveType.XML7ZIP:
                    loaded = LoadProject_XML7ZIP(Filename, out ErrorMessage, out LoadedProject);
                    break;
                case LADRlib.Util.IO.FileSaveType.XML:
                    loaded = LoadProject_XML(Filename, out ErrorMessage, out LoadedProject);
                    break;
                case LADRlib.Util.IO.FileSaveType.BIN:
                    loaded = LoadProject_BIN(Filename, out ErrorMessage, out LoadedProject);
                    break;
                case LADRlib.Util.IO.FileSaveType.Unknown:
                default:
                    ErrorMessage = "Unknown file format.";
                    return false;
            }
            return loaded;
        }
        /// <summary>
        /// Decompresses the archive into a new temp folder, deserialises the project XML, then
        /// fills mass data and source file contents in parallel threads. Any exception is unwrapped
        /// to its innermost message, LoadedProject is set to null, and false is returned.
        /// </summary>
        public static bool LoadProject_DIRHY1(string Filename, out string ErrorMessage, out Project LoadedProject)
        {
            ErrorMessage = "";
            LoadedProject = null;
            if (!File.Exists(Filename))
            {
                ErrorMessage = "Unable to load file. File does not exist: " + Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            try
            {
                if (!SelneNex.SelneNex.Is7ZipFile(Filename))
                    throw new Exception("Not a 7zip file.");
                //Determine project path and decompress the file into it
                string ProjectFolder = LADRlibPaths.LADRlibTempProjectFolder();
                // A fresh temp folder is used for each load. Check then confirms the expected
                // layout exists before any file is read.
                if (!SelneNex.SelneNex.Decompress7zipFileToFolder(Filename, ProjectFolder, out ErrorMessage)) throw new Exception(ErrorMessage);
                //Check if the directory layout is as expected
                DIRHY1Layout DirLayout = new DIRHY1Layout(ProjectFolder);
                if (!DirLayout.Check(out ErrorMessage)) throw new Exception(ErrorMessage);
                //Read all files to build the project
                Project HybridLoadedProject = null;
                using (FileStream fs = new FileStream(DirLayout.ProjectXML, FileMode.Open))
                {
                    XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(Project) })[0];
                    HybridLoadedProject = (Project)xmlser.Deserialize(fs);
                    xmlser = null;
                }

                // The extracted folder becomes the project's work folder, so a DIRHY1 save can
                // reuse these files and rewrite only changed masses.
                HybridLoadedProject.HybridSerializationWorkFolder = ProjectFolder;

                List<Thread> ThreadSuite = new List<Thread>();
                ConcurrentBag<string> LoadingErrors = new ConcurrentBag<string>();

                //Load data per mass
                if (!DirLayout.GetMasses(out List<Isotope> AllMasses2, out ErrorMessage)) return false;
                // LoadingData stays true while the threads add points and is cleared only after
                // every thread succeeds.
                HybridLoadedProject.ProjectData.LoadingData = true;
                int NumDataLoadingThreads = Parallel.GetNumThreads_Load_DataFile(AllMasses2.Count);
                List<List<Isotope>> MassThreadPartitions = Parallel.PartitionMasses(AllMasses2, NumDataLoadingThreads);

                int ThreadCounter = 0;
                foreach (List<Isotope> ThisMassList in MassThreadPartitions)
                {
                    ThreadCounter++;
                    Thread DataThread = new Thread(
                        delegate ()
                        {
                            foreach (Isotope i in ThisMassList)
                            {
                                // Each lookup uses a clone of the isotope. Read errors are
                                // recorded per mass and do not stop the other masses in the same
                                // partition.
                                Isotope Tmp = i.Clone();
                                try
                                {
                                    DataList ThisList = HybridLoadedProject.ProjectData.GetMassDataList(Tmp);
                                    //Read from file, line by line, and add to the list
                                    using (StreamReader sr = new StreamReader(DirLayout.MassDataFile(Tmp), LADRlib.Util.Serialization.SerEncoding, false, 500))
                                    {
                                        string line = null;
                                        while ((line = sr.ReadLine()) != null)
                                        {
                                            DataPoint NewPoint = new DataPoint();
                                            NewPoint.FromSerStr(line);
                                            ThisList.Add(NewPoint);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LoadingErrors.Add("Error Loading Data for mass " + Tmp.ToString() + ": " + ex.Message);
                                }
                            }
                        });
                    LADRlib.Util.Threading.FormatThread(DataThread);
                    DataThread.Name = "LADRlib Project Load - Data Thread: " + ThreadCounter.ToString();
                    ThreadSuite.Add(DataThread);
                }

                HybridLoadedProject.QuantResults.Clear();

                //Load source files
                Thread SourceThread = new Thread(
                    delegate ()
                    {
                        try
                        {
                            foreach (string f in Directory.GetFiles(DirLayout.SourceFiles))
                            {
                                // The file name is parsed back to the index SrcDataFile gave it,
                                // and the bytes go into that slot of OriginalDataFiles. All source
                                // files are read by this one thread; the first failure ends the
                                // loop.
                                int ThisIndex = DirLayout.ParseIndexFileName(Path.GetFileName(f));
                                HybridLoadedProject.OriginalDataFiles[ThisIndex].SetFileContents(File.ReadAllBytes(f));
                            }
                        }
                        catch (Exception ex)
                        {
                            LoadingErrors.Add("Error Loading Source Data File: " + ex.Message);
                        }
                    });
                LADRlib.Util.Threading.FormatThread(SourceThread);
                SourceThread.Name = "LADRlib Project Load - Source Data Files Thread";
                ThreadSuite.Add(SourceThread);

                int GlobalNumThreads = LADRlib.Util.Parallel.GetGlobalNumThreads();
                //Parallel!
                LADRlib.Util.Parallel.RunThreads(ThreadSuite, GlobalNumThreads);

                //Finished! Check if any errors were encountered while loading and die if so
                if (LoadingErrors.Count > 0)
                {
                    ErrorMessage = String.Join(Environment.NewLine, LoadingErrors);
                    return false;
                }
                HybridLoadedProject.ProjectData.LoadingData = false;
                LoadedProject = HybridLoadedProject;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project loaded from \"" + Filename + "\".");
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                LoadedProject = null;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                ErrorMessage = "\t" + ex.Message;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
        }
        /// <summary>
        /// Streams decompressed XML from a 7zip process's standard output straight into the
        /// deserialiser. The process is stored in DecompressionProcess so AbortSerialization can
        /// reach it. Abort state is reset at the start and again after a failure.
        /// </summary>
        public static bool LoadProject_XML7ZIP(string Filename, out string ErrorMessage, out Project LoadedProject)
        {
            ErrorMessage = "";
            LoadedProject = null;
            ResetAbort();
            if (!File.Exists(Filename))
            {
                ErrorMessage = "Unable to load file. File does not exist: " + Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            try
            {
                if (!SelneNex.SelneNex.Is7ZipFile(Filename))
                    throw new Exception("Not a 7zip file.");
                if (!SelneNex.SelneNex.Begin7zipStreamingDecompression(out Process Decompression, Filename, out ErrorMessage)) throw new Exception(ErrorMessage);
                DecompressionProcess = Decompression;
                TaskControl.StartTrackingProgress(100);
                StartMonitoringDecompressionProcess(Decompression);
                XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(Project) })[0];
                // Deserialize reads until the XML ends. Finish7zipStreaming must then succeed,
                // otherwise the load fails even though a project object was built.
                LoadedProject = (Project)xmlser.Deserialize(Decompression.StandardOutput.BaseStream);
                xmlser = null;
                TaskControl.StopTrackingProgress();
                if (!SelneNex.SelneNex.Finish7zipStreaming(Decompression, out ErrorMessage)) throw new Exception(ErrorMessage);
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project loaded from \"" + Filename + "\".");
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                if (Aborted)
                    ErrorMessage = AbortedOperationMessage;
                else
                {
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }
                    ErrorMessage = "\t" + ex.Message;
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                }
                ResetAbort();
                return false;
            }
        }
        /// <summary>
        /// The file is read as raw XML through a FileStream. As in every loader here, failure
        /// returns null with the innermost exception message prefixed by a tab.
        /// </summary>
        public static bool LoadProject_XML(string Filename, out string ErrorMessage, out Project LoadedProject)
        {
            ErrorMessage = "";
            LoadedProject = null;
            if (!File.Exists(Filename))
            {
                ErrorMessage = "Unable to load file. File does not exist: " + Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            try
            {
                using (FileStream fs = new FileStream(Filename, FileMode.Open))
                {
                    XmlSerializer xmlser = XmlSerializer.FromTypes(new[] { typeof(Project) })[0];
                    LoadedProject = (Project)xmlser.Deserialize(fs);
                    xmlser = null;
                }
                ErrorMessage = "";
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project loaded from \"" + Filename + "\".");
                return true;
            }
            catch (Exception ex)
            {
                LoadedProject = null;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                ErrorMessage = "\t" + ex.Message;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
        }
        /// <summary>
        /// Lets a binary project file make only the types a project is built of: the library's own,
        /// and the system values and collections (with their comparers) that hold them.
        /// </summary>
        private sealed class ProjectTypesBinder : SerializationBinder
        {
            private static readonly HashSet<Type> SystemTypes = new HashSet<Type> { typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(System.Drawing.PointF), typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(ConcurrentDictionary<,>), typeof(Tuple<,>), typeof(Nullable<>) };

            /// <summary>
            /// Called for each type name found in the stream. throwOnError is true, so a name that
            /// does not resolve throws instead of returning null. A resolved type outside
            /// IsProjectType throws SerializationException, which aborts the whole Deserialize
            /// call.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type Bound = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsProjectType(Bound))
                    throw new SerializationException("Type \"" + typeName + "\" is not part of a project.");
                return Bound;
            }

            /// <summary>
            /// Arrays are judged by their element type, and generic types by all their arguments
            /// and then their open definition. For example,
            /// List&lt;Dictionary&lt;string,int&gt;&gt; checks string (in the set), int
            /// (primitive), then Dictionary&lt;,&gt; and List&lt;&gt; (both in the set), and
            /// passes. Types from the Project assembly, primitives, enums and the core-library
            /// equality comparers also pass.
            /// </summary>
            private static bool IsProjectType(Type T)
            {
                if (T.HasElementType)
                    return IsProjectType(T.GetElementType());
                if (T.IsGenericType)
                {
                    if (!T.GetGenericArguments().All(IsProjectType))
                        return false;
                    T = T.GetGenericTypeDefinition();
                }
                return T.Assembly == typeof(Project).Assembly || T.IsPrimitive || T.IsEnum || SystemTypes.Contains(T)
                    || (T.Assembly == typeof(object).Assembly && T.Namespace == "System.Collections.Generic" && T.Name.Contains("EqualityComparer"));
            }
        }
        /// <summary>
        /// The compressed file is read into memory and deserialised with ProjectTypesBinder
        /// attached, so any type outside the binder's set ends the load with the binder's
        /// SerializationException as the message.
        /// </summary>
        public static bool LoadProject_BIN(string Filename, out string ErrorMessage, out Project LoadedProject)
        {
            ErrorMessage = "";
            LoadedProject = null;
            if (!File.Exists(Filename))
            {
                ErrorMessage = "Unable to load file. File does not exist: " + Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            try
            {
                using (MemoryStream ms = LADRlib.Util.IO.ReadToMemoryStreamFromCompressedFile(Filename))
                {
                    BinaryFormatter binser = new BinaryFormatter { Binder = new ProjectTypesBinder() };
                    LoadedProject = (Project)binser.Deserialize(ms);
                    binser = null;
                }
                ErrorMessage = "";
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project loaded from \"" + Filename + "\".");
                return true;
            }
            catch (Exception ex)
            {
                LoadedProject = null;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                ErrorMessage = "\t" + ex.Message;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Project from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
        }
        #endregion

        #region Fragment Management
        /// <summary>
        /// Fragments still being written are kept, because a background SaveFragment may be running
        /// during a main save. All snapshots of the GUID are removed.
        /// </summary>
        public static void ManageSnapshotsFragmentsOnSave(string ProjectGUID)
        {
            RemoveAllProjectFragments(ProjectGUID, true);
            RemoveAllProjectSnapshots(ProjectGUID);
        }
        /// <summary>
        /// On load, every fragment of this GUID is deleted, in-progress ones included, along with
        /// all of its snapshots.
        /// </summary>
        public static void ManageSnapshotsFragmentsOnLoad(string ProjectGUID)
        {
            RemoveAllProjectFragments(ProjectGUID, false);
            RemoveAllProjectSnapshots(ProjectGUID);
        }
        public static void ManageSnapshotsFragmentsOnClose(string ProjectGUID)
        {
            RemoveAllProjectFragments(ProjectGUID, false);
            RemoveAllProjectSnapshots(ProjectGUID);
        }
        /// <summary>
        /// Serialises fragment listing, selection and deletion between the UI thread and background
        /// fragment threads. Snapshot methods do not take this lock.
        /// </summary>
        private static readonly object FragmentLockingObject = new object();
        /// <summary>
        /// Picks the newest completed fragment newer than the last save. With a last save at 10:00
        /// and fragments stamped 09:55, 10:05 and 10:20, it returns the 10:20 one. Names whose
        /// stamp does not parse are ignored, and false means none qualified.
        /// </summary>
        public static bool AnyFragments(Project LoadedProject, out string FragmentFilename)
        {
            lock (FragmentLockingObject)
            {
                FragmentFilename = "";
                List<string> Fragments = GetAllProjectFragments(LoadedProject.GUID, true);
                string MostRecentFragment = "";
                DateTime MostRecentFragmentTimestampUTC = DateTime.MinValue;
                foreach (string f in Fragments)
                {
                    if (LADRlibPaths.ParseFileNameStamp(f, out DateTime CreationTimestampLocal, out DateTime CreationTimestampUTC))
                    {
                        if (CreationTimestampUTC > LoadedProject.ProjectLastSaveTimeUTC && CreationTimestampUTC > MostRecentFragmentTimestampUTC)
                        {
                            MostRecentFragmentTimestampUTC = CreationTimestampUTC;
                            MostRecentFragment = f;
                        }
                    }
                }
                if (MostRecentFragment == "")
                    return false;
                FragmentFilename = MostRecentFragment;
                return true;
            }
        }
        /// <summary>
        /// Returns null without saving if the project has never been saved. The Cache part throws.
        /// The mask is set only long enough to take a MaskClone and is then restored with the old
        /// save time. Only the clone gets the current time, so the live project's last save time is
        /// unchanged.
        /// </summary>
        public static Thread SaveFragment(Project TargetProject, ProjectParts Parts)
        {
            if (!TargetProject.HasBeenSaved())
                return null;
            if (Parts.HasFlag(ProjectParts.Cache))
                throw new Exception("Project part \"Cache\" not supported by Fragment system.");
            //Save the original values so they can be restored
            ProjectMask PreviousMask = TargetProject.Mask.Clone();
            DateTime PreviousLastSaveTimeUTC = TargetProject.ProjectLastSaveTimeUTC;
            //Apply the mask to the target project
            TargetProject.Mask.Set(Parts);
            //Clone
            Project ProjectFragment = TargetProject.MaskClone();
            ProjectFragment.ProjectLastSaveTimeUTC = DateTime.UtcNow;
            //Restore
            TargetProject.Mask = PreviousMask;
            TargetProject.ProjectLastSaveTimeUTC = PreviousLastSaveTimeUTC;
            //Make filename
            string FragmentPath = LADRlib.Util.LADRlibPaths.LADRlibProjectFragmentFolder();
            string FragmentFilename = LADRlib.Util.LADRlibPaths.AssembleFragmentFilename(ProjectFragment.GUID);
            string TmpFragmentFilename = LADRlibPaths.PrependSavingFlag(Path.Combine(FragmentPath, LADRlibPaths.MakeFilenameSafe(FragmentFilename)));
            Thread Fragmenter = new Thread(() =>
            {
                // The fragment is saved as XML7ZIP under a name carrying the saving flag, which
                // GetAllProjectFragments skips when excluding in-progress files. After the save
                // succeeds, File.Move strips the flag, and all other completed fragments of the
                // GUID are deleted, keeping only the new one.
                if (SaveProject(ProjectFragment, TmpFragmentFilename, out string ErrorMessage, LADRlib.Util.IO.FileSaveType.XML7ZIP, false))
                {
                    string FinalSaveFilename = LADRlibPaths.StripSavingFlag(TmpFragmentFilename);
                    try
                    {
                        File.Move(TmpFragmentFilename, FinalSaveFilename);
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project fragment saved: " + FinalSaveFilename);
                    }
                    catch
                    {
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to move Project fragment from \"" + TmpFragmentFilename + "\" to \"" + LADRlibPaths.StripSavingFlag(FinalSaveFilename) + "\". Error: " + ErrorMessage);
                    }
                    CleanUpProjectFragments(ProjectFragment.GUID, FinalSaveFilename);
                }
                else
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to save Project fragment to \"" + TmpFragmentFilename + "\". Error: " + ErrorMessage);
                }
            });
            LADRlib.Util.Threading.FormatThread(Fragmenter);
            Fragmenter.Name = "LADRlib.ASyncProjectSaver.Fragment";
            Fragmenter.Start();
            return Fragmenter;
        }
        /// <summary>
        /// Deletes every completed fragment of the GUID except the one given. In-progress files are
        /// excluded, so a fragment still being written elsewhere survives. Deletion errors are
        /// logged only in development builds.
        /// </summary>
        public static void CleanUpProjectFragments(string GUID, string KeepThisFragment)
        {
            lock (FragmentLockingObject)
            {
                List<string> PFragments = GetAllProjectFragments(GUID, true);
                foreach (string s in PFragments)
                {
                    if (s == KeepThisFragment)
                        continue;
                    try
                    {
                        File.Delete(s);
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Deleted Project Fragment \"" + s + "\".");
                    }
                    catch (Exception ex)
                    {
                        if (LADRlibSystem.DEVELOPMENT_VERSION)
                            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to delete old Project Fragment \"" + s + "\". Error: " + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// With ExcludeFilesBeingSaved false, files still being written are deleted too. Both flag
        /// values are used by the Manage methods above.
        /// </summary>
        public static void RemoveAllProjectFragments(string GUID, bool ExcludeFilesBeingSaved)
        {
            lock (FragmentLockingObject)
            {
                List<string> PFragments = GetAllProjectFragments(GUID, ExcludeFilesBeingSaved);
                foreach (string s in PFragments)
                {
                    try
                    {
                        File.Delete(s);
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Deleted Project Fragment \"" + s + "\".");
                    }
                    catch (Exception ex)
                    {
                        if (LADRlibSystem.DEVELOPMENT_VERSION)
                            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to delete old Project Fragment \"" + s + "\". Error: " + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Scans the fragment folder each call and keeps files whose name parses with a matching
        /// GUID. Unparsable names are skipped, and the GUID comparison is exact and case-sensitive.
        /// </summary>
        public static List<string> GetAllProjectFragments(string GUID, bool ExcludeFilesBeingSaved)
        {
            List<string> ProjectFragments = new List<string>();
            string[] Fragments = Directory.GetFiles(LADRlib.Util.LADRlibPaths.LADRlibProjectFragmentFolder());
            foreach (string s in Fragments)
            {
                if (ExcludeFilesBeingSaved && LADRlibPaths.IsFileBeingSaved(s))
                    continue;
                if (LADRlibPaths.ParseFragmentFilename(s, out string FragmentGUID, out string FragmentStamp))
                {
                    if (GUID == FragmentGUID)
                        ProjectFragments.Add(s);
                }
            }
            return ProjectFragments;
        }
        #endregion

        #region Snapshot Management
        /// <summary>
        /// MaskClone failure returns null and nothing is written. Unlike SaveFragment, it needs no
        /// prior save and leaves the mask alone. The thread saves as XML7ZIP under a flagged temp
        /// name, moves it to the final name, deletes older snapshots of the GUID, then drops the
        /// clone.
        /// </summary>
        public static Thread SaveSnapshot(Project TargetProject)
        {
            Project SnapshotProject = null;
            try
            {
                SnapshotProject = TargetProject.MaskClone();
            }
            catch
            {
                return null;
            }
            //Make filename
            string SnapshotPath = LADRlib.Util.LADRlibPaths.LADRlibProjectSnapshotFolder();
            string SnapshotFilename = LADRlib.Util.LADRlibPaths.AssembleSnapshotFilename(SnapshotProject.GUID);
            string TmpSnapshotFilename = LADRlibPaths.PrependSavingFlag(Path.Combine(SnapshotPath, LADRlibPaths.MakeFilenameSafe(SnapshotFilename)));
            Thread Snapshotter = new Thread(() =>
            {
                string ErrorMessage;
                if (SaveProject(SnapshotProject, TmpSnapshotFilename, out ErrorMessage, LADRlib.Util.IO.FileSaveType.XML7ZIP, false))
                {
                    string FinalSaveFilename = LADRlibPaths.StripSavingFlag(TmpSnapshotFilename);
                    try
                    {
                        File.Move(TmpSnapshotFilename, FinalSaveFilename);
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Project snapshot saved: " + FinalSaveFilename);
                    }
                    catch
                    {
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to move Project snapshot from \"" + TmpSnapshotFilename + "\" to \"" + LADRlibPaths.StripSavingFlag(FinalSaveFilename) + "\". Error: " + ErrorMessage);
                    }
                    CleanUpProjectSnapshots(SnapshotProject.GUID, FinalSaveFilename);
                }
                else
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to save Project Snapshot to \"" + TmpSnapshotFilename + "\". Error: " + ErrorMessage);
                }
                SnapshotProject = null;
                Misc.Memory.Recover();
            });
            LADRlib.Util.Threading.FormatThread(Snapshotter);
            Snapshotter.Name = "LADRlib.ASyncProjectSaver";
            Snapshotter.Start();
            return Snapshotter;
        }
        /// <summary>
        /// Deletes every completed snapshot of the GUID except the one kept. Files still carrying
        /// the saving flag are never listed, so a concurrent snapshot is not removed.
        /// </summary>
        public static void CleanUpProjectSnapshots(string GUID, string KeepThisSnapshot)
        {
            List<string> PSnapshots = GetAllProjectSnapshots(GUID);
            foreach (string s in PSnapshots)
            {
                if (s == KeepThisSnapshot)
                    continue;
                try
                {
                    File.Delete(s);
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Deleted Project snapshot \"" + s + "\".");
                }
                catch (Exception ex)
                {
                    if (LADRlibSystem.DEVELOPMENT_VERSION)
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to delete Project snapshot \"" + s + "\". Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Deletes every subfolder of the temp project space, whichever project it belongs to. Any
        /// folder still in use by an open project would be removed too, so callers must run this
        /// before any DIRHY1 work folder is in use.
        /// </summary>
        public static void EmptyDIRHY1ProjectWorkingSpace()
        {
            string TempProjectPath = LADRlibPaths.LADRlibTempProjectSpace();

            //Remove all folders in the disposable folders
            string[] FolderList = Directory.GetDirectories(TempProjectPath);
            foreach (string s in FolderList)
            {
                try
                {
                    Directory.Delete(s, true);
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Deleted old project folder \"" + s + "\".");
                }
                catch (Exception ex)
                {
                    if (LADRlibSystem.DEVELOPMENT_VERSION)
                        LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to delete old project folder \"" + s + "\". Error: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Applies to snapshots of every GUID. A file is removed only if both its name and its
        /// stamp parse and the UTC stamp is older than UtcNow.AddMonths(-3); AddMonths clamps the
        /// day when the target month is shorter. Unparsable files are left alone.
        /// </summary>
        public static void ManageProjectSnapshots()
        {
            //Delete snapshots more than 3 months old, compared to UTC
            DateTime ThreeMonthsAgo = DateTime.UtcNow.AddMonths(-3);
            string SnapshotPath = LADRlib.Util.LADRlibPaths.LADRlibProjectSnapshotFolder();
            string[] AllSnapshotFiles = Directory.GetFiles(SnapshotPath);
            foreach (string aFile in AllSnapshotFiles)
            {
                //does this file parse as a snapshot?
                if (LADRlibPaths.ParseSnapshotFilename(aFile, out string GUID, out string FileStampString))
                {
                    //Check its filestamp, compare to UTC
                    if (LADRlibPaths.ParseFileStampString(FileStampString, out DateTime Local, out DateTime UTC))
                    {
                        if (UTC < ThreeMonthsAgo)
                        {
                            try
                            {
                                File.Delete(aFile);
                                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Deleted old Project snapshot \"" + aFile + "\".");
                            }
                            catch (Exception ex)
                            {
                                if (LADRlibSystem.DEVELOPMENT_VERSION)
                                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to delete old Project snapshot \"" + aFile + "\". Error: " + ex.Message);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same selection as AnyFragments but over snapshots: the newest stamp later than
        /// ProjectLastSaveTimeUTC wins. The out stamps stay DateTime.MinValue and the name stays
        /// empty when none qualifies.
        /// </summary>
        public static bool AnyMoreRecentSnapshot(Project LoadedProject, out string RecentSnapshotFileName, out DateTime RecentSnapShotStampUTC, out DateTime RecentSnapShotStampLocal)
        {
            RecentSnapShotStampUTC = DateTime.MinValue;
            RecentSnapShotStampLocal = DateTime.MinValue;
            RecentSnapshotFileName = "";
            List<string> Snapshots = GetAllProjectSnapshots(LoadedProject.GUID);
            if (Snapshots.Count <= 0)
                return false;
            DateTime ComparisonTime = LoadedProject.ProjectLastSaveTimeUTC;
            string MostRecentSnapshot = "";
            DateTime MostRecentSnapshotTimestampUTC = DateTime.MinValue;
            DateTime MostRecentSnapshotTimestampLocal = DateTime.MinValue;
            foreach (string s in Snapshots)
            {
                if (LADRlibPaths.ParseFileNameStamp(s, out DateTime CreationTimestampLocal, out DateTime CreationTimestampUTC))
                {
                    if (CreationTimestampUTC > ComparisonTime && CreationTimestampUTC > MostRecentSnapshotTimestampUTC)
                    {
                        MostRecentSnapshotTimestampUTC = CreationTimestampUTC;
                        MostRecentSnapshotTimestampLocal = CreationTimestampLocal;
                        MostRecentSnapshot = s;
                    }
                }
            }
            if (MostRecentSnapshot == "")
                return false;
            RecentSnapshotFileName = MostRecentSnapshot;
            RecentSnapShotStampUTC = MostRecentSnapshotTimestampUTC;
            RecentSnapShotStampLocal = MostRecentSnapshotTimestampLocal;
            return true;
        }
        /// <summary>
        /// Deletes all completed snapshots of the GUID. Failures are logged in every build, unlike
        /// the other deletion helpers.
        /// </summary>
        public static void RemoveAllProjectSnapshots(string GUID)
        {
            List<string> PSnapshots = GetAllProjectSnapshots(GUID);
            foreach (string s in PSnapshots)
            {
                try
                {
                    File.Delete(s);
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Deleted Project Snapshot \"" + s + "\".");
                }
                catch (Exception ex)
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to delete old Project Snapshot \"" + s + "\". Error: " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Files still being saved are always skipped. The remaining names must parse as snapshots
        /// with an exactly matching GUID.
        /// </summary>
        public static List<string> GetAllProjectSnapshots(string GUID)
        {
            List<string> ProjectSnapshots = new List<string>();
            string[] Snapshots = Directory.GetFiles(LADRlib.Util.LADRlibPaths.LADRlibProjectSnapshotFolder());
            foreach (string s in Snapshots)
            {
                if (LADRlibPaths.IsFileBeingSaved(s))
                    continue;
                if (LADRlibPaths.ParseSnapshotFilename(s, out string Gu, out string Stamp))
                {
                    if (GUID == Gu)
                        ProjectSnapshots.Add(s);
                }
            }
            return ProjectSnapshots;
        }
        #endregion

        #region SRM Management
        /// <summary>
        /// Each project reference material goes to NewSRMs when the profile is null or has no
        /// material with that UniqueName. It goes to UpdatedSRMs when the profile's copy fails
        /// StandardEquals(…, false). Identical materials appear in neither list.
        /// </summary>
        public static void AssessProjectSRMs(Project CurrentProject, Profile CurrentProfile, out List<string> NewSRMs, out List<string> UpdatedSRMs)
        {
            NewSRMs = new List<string>();
            UpdatedSRMs = new List<string>();
            foreach (SRM.SRM srm in CurrentProject.StandardReferenceMaterials.StandardReferenceMaterials)
            {
                if (CurrentProfile == null)
                {
                    NewSRMs.Add(srm.UniqueName);
                    continue;
                }
                SRM.SRM CurrentProfileSRM = CurrentProfile.StandardReferenceMaterials.GetByName(srm.UniqueName);
                if (CurrentProfileSRM == null)
                {
                    NewSRMs.Add(srm.UniqueName);
                    continue;
                }
                if (!srm.StandardEquals(CurrentProfileSRM, false))
                {
                    UpdatedSRMs.Add(srm.UniqueName);
                    continue;
                }
            }
        }
        #endregion

        #region Fixes
        /// <summary>
        /// Rewrites line by line with plain substring replacement, so opening and closing tags both
        /// change: "&lt;PositiveError&gt;0.1&lt;/PositiveError&gt;" becomes
        /// "&lt;P&gt;0.1&lt;/P&gt;". OutFile is created or overwritten, and SourceFile is only
        /// read.
        /// </summary>
        public static void UpdateXML(string SourceFile, string OutFile)
        {
            List<Tuple<string, string>> fixes = new List<Tuple<string, string>>();

            fixes.Add(new Tuple<string, string>("PositiveError>", "P>"));
            fixes.Add(new Tuple<string, string>("NegativeError>", "N>"));

            using (StreamReader sr = File.OpenText(SourceFile))
            {
                using (StreamWriter sw = new StreamWriter(OutFile))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        foreach (Tuple<string, string> Tag in fixes)
                        {
                            line = line.Replace(Tag.Item1, Tag.Item2);
                        }
                        sw.WriteLine(line);
                    }
                }
            }
        }
        #endregion
    }

}
