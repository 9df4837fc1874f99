/*
 * Builds the master table of default options and the filtered sets the program uses at each
 * settings level. GetAllDefaults registers every option in order through ModularOptionFactory,
 * giving each one a status, a behaviour level, a dotted key, a default value, optional limits or
 * allowed choices, and help text. GetProfileDefaults, GetProgramDefaults and GetProjectDefaults
 * each rebuild that table and keep options by Behaviour, and each one ends with
 * BuildSearchDictionary before it returns. The project and quant-setup builders also read a
 * profile ModularOptions passed in: project sets take clones of its ProfileIsDefault options, and
 * quant-setup sets take whole module groups by key prefix. The list of choices for the data-file
 * format option is filled at runtime from the ICP company list.
 */
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.DataIO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.Util
{
    /// <summary>
    /// These are the default settings that are applied to any missing keys in the options system.
    /// 
    /// Important notes:
    /// - To control Enabled state: Overriding anything with exactly the same key will override the Enabled state on all levels!
    /// </summary>
    public static class ModularOptionDefaults
    {
        /// <summary>
        /// Builds the string option for the default data-file format. Its allowed values are
        /// assembled at runtime instead of being written out. It starts from a list that holds only
        /// "Last Choice", which is also the default, and then appends one entry for each file
        /// format of each company in ICPCompanies.CompanyList. If the company list is empty, "Last
        /// Choice" is the only choice. A format listed under two companies is appended twice,
        /// because nothing filters repeats. GetAllDefaults adds the result among the profile
        /// file-loading options.
        /// </summary>
        private static ModularOption MakeOptionForICPDataFileFormat()
        {
            // Profile behaviour puts this option in profile sets and keeps it out of the program
            // settings set. The choices are added after creation through the option's
            // StringEnumValues list.
            var opt = ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.DefaultDataFileFormat", "Last Choice", new List<string> { "Last Choice" }, "The default make and model to use for ICP data file selection.");

            // Companies are visited in CompanyList order, and each company's FileFormats in their
            // stored order. That order becomes the order of the choices that follow "Last Choice".
            foreach (ICPCompany m in LADRlib.DataIO.ICPCompanies.CompanyList)
            {
                foreach (DataIO.DataFileFormats dff in m.FileFormats)
                {
                    // Each choice is the enum member name produced by ToString, so renaming a
                    // DataFileFormats member changes the text offered and stored for this option.
                    opt.StringEnumValues.Add(dff.ToString());
                }
            }

            // At this point the option holds "Last Choice" plus every appended format name.
            return opt;

        }

        /// <summary>
        /// Developer-editable. Build default options for ModularOptions file.
        /// </summary>
        public static ModularOptions GetAllDefaults()
        {
            // Every call builds a new table by running all the factory calls again, and the other
            // builders here filter that result. Behaviour, not the first segment of the key,
            // decides which derived set an option reaches. For example, Debug.SaveDebugFiles and
            // the Results keys carry Profile behaviour, so they go to profile sets. A new option
            // must be added before the BuildSearchDictionary call at the end, and its behaviour
            // must be chosen with those filters in mind.
            ModularOptions options = new ModularOptions();

            // - Program level: Subsystem.Context.Key ( Subsystem = default_namepace, Context = None)
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Program, "Program.ProjectFileFormat", "XML7ZIP", new List<string> { "BIN", "XML", "XML7ZIP", "DIRHY1" }, "Format to use for saving project files."));
            // The help text gives 0 the meaning "use the CPU count", and 0 is both the default and
            // the first bound passed. This option is DevelOnly, while the switch on the next line
            // that it depends on is Enabled.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Program, "Program.MultiThreadedCalc.NumThreads", 0, 0, 50, "For debugging multi-threaded calculations (Program.MultiThreadedCalc == True). Set to 0 (default) to use the CPU count."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.MultiThreadedCalc", true, "Enables multi-threaded calculations."));
            // Disk logging and server logging both default to true. The server address two lines
            // below defaults to an empty string, which its help text says means reports are not
            // sent.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.LogProgramErrorsToDisk", true, "Enables program errors to be logged to disk."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.LogProgramErrorsToServer", true, "Enables program errors to be logged directly to the Zenvotec Scientific development server."));
            // A plain null would be ambiguous between the string overloads, so the cast to
            // List<string> selects the overload that takes a choice list. Passing null there gives
            // a free-text option with no fixed choices. The same cast appears on every other
            // free-text string option that has help text.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.ErrorReportServer", "", (List<string>)null, "Address (URL) that program error reports are posted to when Program.LogProgramErrorsToServer is set. Empty: reports are not sent."));
            // Free-text address with a non-empty default, used as the source for importing
            // reference material compositions. It uses the same null-list cast as the line above.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.GeoReMServer", "http://georem.mpch-mainz.gwdg.de/", (List<string>)null, "Address (URL) of the GeoReM server that reference material compositions are imported from."));
            // DevelOnly status and a false default, so automatic snapshots start off.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Program, "Program.EnableSnapshots", false, "Enables automatic snapshot saving."));
            // This option and the next control form titles independently: by default, project
            // titles show the full path and profile titles show only the file name.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.ShowFullProjectPathInFormTitles", true, "When set to true the full path of the current Project is shown in form titles. If false, just the filename is shown."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.ShowFullProfilePathInFormTitles", false, "When set to true the full path of the current Profile is shown in form titles. If false, just the filename is shown."));
            // Four of the five choices match member names of the .NET SecurityProtocolType
            // enumeration. "Auto" does not, and it is the default. The help text asks for a
            // restart after a change.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.SecurityProtocolType", "Auto", new List<string> { "Auto", "Tls12", "Tls11", "Tls", "Ssl3" }, "Auto should work on most systems. Use this to force a specific protocol for HTTPS connections. Restart after changing."));
            // Defaults to true, which prunes entries that can no longer be reached. Users with
            // removable or network storage are told to turn it off.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.RecentItems.OnlyShowAvailableItems", true, "When enabled, files that are no longer accessible will be removed from the recent item lists. Set to false if you work with removable storage or network drives and want to keep items in the history."));
            // The default of 10 sits between the two values 5 and 50 passed after it.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.RecentItems.NumberToShow", 10, 5, 50, "How many items to remember for the recently used item lists."));
            // Defaults to false, so the delete key does not remove list items unless this is
            // switched on.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Program, "Program.AllowDeleteKeyToDeleteFromLists", false, "Allow the delete key to delete items from lists, e.g. Data Files, LogBook, AnalysisLog, or Images."));

            // - Profile level: Subsystem.Context.Key ( Subsystem = default_namepace, Context = None)
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Management.LockProjects", false, "When true, ProfileIsDefault values in the project are locked to the profile defaults."));

            // - Profile level: Subsystem.Context.Key ( Subsystem = default_namepace, Context = None)
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.AllowDataEditing", true, "When true, the user is able to edit single sweep values on the data table."));
            // Worked case from the help text. A logbook entry "ABC-1 spot 3" and an alias "ABC-1"
            // fail under Strict but match under Loose and StartsWith. The entry "run ABC-1"
            // matches only under Loose.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.LogBookMatchForRMs", "Strict", new List<string> { "Strict", "Loose", "StartsWith" }, "When loading log bok files how should the RM names be matched. \"Strict\" forces the full string in the logbook to match an alias of the RM. \"Loose\" allows the RM alias values to be sub-strings of the logbook entry. \"StartsWith\" will match the start of the logbook entry."));
            // Affects only laser log imports: the help text says the universal log book states
            // sample types explicitly.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.LoadLaserLogBookScansAsMap", true, "Should ablation scans be imported from laser log files as the \"Map\" sample type? Note: Does not affect Universal Log Book which is always explicit with regards to sample type."));
            // The choices of this option depend on the contents of ICPCompanies.CompanyList at the
            // moment GetAllDefaults runs.
            options.AddOption(MakeOptionForICPDataFileFormat());
            // The value is in decimal milliseconds, so the default 1.5 means 1500 microseconds. It
            // is applied only with the proportional jump-time method.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.MassSpecSettlingTime", 1.5, 0, null, "When computing jump times using \"proportional\" (the default) apply this fixed settling time. Specified in decimal milliseconds."));
            // Whole seconds. With the default 100, each file that lacks absolute time is placed
            // 100 s after the previous one.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.DefaultDataFileTimeGap", 100, 0, null, "For data files without absolute time information, this is the default time gap to insert between data files. Specified in whole seconds."));
            // Defaults to false, so masses shared by two isotopes are kept when loading.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.RejectNonUniqueMasses", false, "When true non-unique masses (e.g. Sn115 and In115) will be rejected during file loading."));
            // Defaults to true, so the extra sections are discarded during load unless this is
            // switched off.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.TOFWERK_Tofware.AbridgeDataFiles", true, "Tofware data files contain additional sections that are not required. If this options is true then those extraneous sections are discarded."));
            // Percent, not a fraction. With an acquisition time of 1000 ms and the default 0.1,
            // the average sweep time must fall between 999 and 1001 ms.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.TOFWERK_Tofware_v3.SweepTimePrecisionThreshold", 0.1, 0, 100, "When loading internal/continuous data, the average sweep time from the file must match the acquisition time to within this precent.."));
            // The default is the first choice, "Internal (Continuous)". That is also the
            // triggering mode that the precision check on the line above applies to.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.TOFWERK_Tofware_v3.Triggering", "Internal (Continuous)", new List<string> { "Internal (Continuous)", "External (Single-Shot)" }, "How was TOF data acquisition triggered?"));
            // Selects whether this importer reads the file's values as CPS or as raw counts. The
            // default is CPS.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.DataType", "CPS", new List<string> { "CPS", "Counts" }, "What data type is present in Thermo X-Series II data files."));
            // This importer uses file timestamps by default. The two importers that follow default
            // to false.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.UseTimeStamps", true, "If true, then use the timestamps from the data files."));
            // The default format string comes from a constant on the importer class, so changing
            // that constant changes the default for new profiles. This overload takes no choice
            // list, so any format string can be stored.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.ThermoFisher_XSeriesIIPlasmaLab2.TimeStampFormat", DataIO.Importers.Import_ThermoFisher_XSeriesIIPlasmaLab2_v1.TimestampFormat_US_en, "The timestamp format string to use."));
            // Defaults to false, so this importer ignores file timestamps unless the user switches
            // it on.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.ThermoFisher_iCAPQQtegra.UseTimeStamps", false, "If true, then use the timestamps from the data files."));
            // Same pattern as the other timestamp options: the default comes from the importer's
            // own US-English constant.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.ThermoFisher_iCAPQQtegra.TimeStampFormat",  DataIO.Importers.Import_ThermoFisher_iCAPQtegra_v1.TimestampFormat_US_en, "The timestamp format string to use."));
            // When true, batch loading skips absent CSV files instead of failing, which allows
            // partial batch runs to load.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.Agilent_MassHunterBatch.IgnoreMissingCSVFiles", false, "If true, then missing CSV files will be ignored. Use this option to easily load incomplete batch runs."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.Agilent_MassHunter.UseTimeStamps", false, "If true, then use the timestamps from the data files."));
            // The default comes from this importer's own constant, in the same way as the two
            // earlier timestamp formats.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.Agilent_MassHunter.TimeStampFormat", DataIO.Importers.Import_Agilent_MassHunter_v1.TimestampFormat_US_en, "The timestamp format string to use."));
            // Empty by default. The help text asks for one mass per line, in column order, written
            // either element-first or mass-first.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.NuInstruments_NPRUN.MassList", "", "The list of masses in the RUN file. Enter them using either Si29 or 29Si formatting. One mass per line in the same order as the columns in the file."));
            // Three ways to handle readings marked "######". The default skips only the bad point.
            // The other choices drop the whole sweep or refuse the load.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.FileLoading.AnalytikJena_PRN_v1.InvalidReadings", "Skip Data Point", new List<string>() { "Reject Loading", "Skip Entire Sweep", "Skip Data Point" }, "How to handle invalid readings (represented by \"######\") during loading."));
            // Display only. False shows signals in CPS. Computation follows the
            // Quant.ComputeAnalysisInCounts option instead.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.ShowSignalsInCounts", false, "False == Show in CPS"));
            // Controls the order of isotope labels. The default false gives the mass-first form.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.UseBackwardFormatForIsotopes", false, "True == Ar40, False == 40Ar"));
            // Both legend options default to true: masses are sorted by final intensity, and
            // masses that are off the chart are hidden.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Plotting.Legend.SortByFinalIntensity", true, "When true, the masses in the legend are shown in final intensity order, making it easier to identify them."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Plotting.Legend.HideOffChartMasses", true, "When true, masses that are set to be visible but are not shown on the current plot (out of range, for example) are removed from the legend."));
            // The key begins with "Debug", but Profile behaviour still places this option in
            // profile sets.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Debug.SaveDebugFiles", false, "If true then extra debug information is saved to the temp folder."));
            // This overload passes only a default and help text, with no limits.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Plotting.AncillaryData.Threshold", 30000000, "A Y axis value to plot as a threshold on the ancillary data chart."));
            // Percent of the chart area. The default 20 lies inside the 10 and 90 passed after it.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Plotting.AncillaryData.ChartHeightPercent", 20, 10, 90, "How much of the chart area should the ancillary chart use?"));

            // - Profile level: Subsytem.Context.Key (Subsystem = Analysis or Reports, Context = Quant)
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.UPb.ShowRhos", false, "The rho value reported is the observed correlation of the measured ratios over the intergration period. The correlations reported are for the three supported concordia plots available in the interface, provided the required masses have been measured."));
            // Defaults to false, so measured stoichiometric compound values are left out of the
            // results.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.DisplayMeasuredStoichCompoundConcentration", false, "False == Do not show measured values in the results."));
            // Colouring is off by default. The three levels below pair increasing thresholds (10,
            // 25 and 50) with hex colour strings stored as free text.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Enabled", false, "Show colouration of the results table."));
            // The thresholds are relative uncertainties in percent, each accepting 0 to 100.
            // Nothing in this table enforces that the levels stay in increasing order.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Level1.Threshold", 10.0, 0.0, 100.0, "Level 1 threshold, in relative uncertainty at the current level."));
            // The colour is free text in hex notation. It uses the null-list cast, so no colour
            // palette restricts it.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Level1.Colour", "#FFCC00", (List<string>)null, "The colour (in HEX notation) for level 1."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Level2.Threshold", 25.0, 0.0, 100.0, "Level 2 threshold, in relative uncertainty at current level."));
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Level2.Colour", "#FF3300", (List<string>)null, "The colour (in HEX notation) for level 2."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Level3.Threshold", 50.0, 0.0, 100.0, "Level 3 threshold, in relative uncertainty at current level."));
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.Colouration.Level3.Colour", "#FF0000", (List<string>)null, "The colour (in HEX notation) for level 3."));
            // "Latest" is the default. The other choice names one specific export format version.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Results.ExportFormat", "Latest", new List<string>() { "Latest", "v1.1.03" }, "This option sets the export format to a specific version of LADR."));

            // - Project level: Subsytem.Context.Key (Subsystem = Analysis or Reports, Context = Quant)
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.ReportedUncertaintyMultiplier", 1, 1, 5, "Report uncertainties using this multiple, e.g. 1 x SD, 2 x SD, etc..."));
            // DevelOnly. The default is the first choice in the list, and the help text asks for
            // that value in normal use.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.SignalErrorType", "LADR", new List<string> { "LADR", "ObsStdDev", "ObsStdErr", "TheoStdDev", "TheoStdErr" }, "Only to be used for testing purposes! This option should be set to \"LADR\" for general use."));
            // Disabled status with a default of true.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Disabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.ComputeAnalysisInCounts", true, "False == Compute in CPS"));
            // Example. RM A has factors 1.0, 1.2 and 1.4 (mean 1.2), and RM B has 2.0.
            // AverageAllRMs gives (1.0+1.2+1.4+2.0)/4 = 1.4. The default AverageEachRMSeparately
            // gives (1.2+2.0)/2 = 1.6.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.SecondaryCorrection.AveragingStyle", "AverageEachRMSeparately", new List<string> { "AverageAllRMs", "AverageEachRMSeparately" }, "When combining corrections from multiple secondary standards, how to average the correction factors? \"AverageAllRMs\" averages all RM concentrations; \"AverageEachRMSeparately\" averages each standard first, then averages the averages."));
            // The lower bound is 0 and the upper bound is null, so only the lower end is limited.
            // The default is 3.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.DetectionLimitMultiplier", 3.0, 0.0, null, "The multiplier used in the detection limit calculation."));
            // Selects whether calibration uncertainty comes from misfit averaged over time periods
            // (the default) or over sweeps.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.CalibrationUncertaintyCalculation", "MeanMissfitTimeperiods", new List<string>() { "MeanMissfitTimeperiods", "MeanMissfitSweeps" }, "How to assess uncertainty of calibration curves?"));
            // Gas blank models are fitted to individual sweeps by default, or to means if
            // switched.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.GasBlankFittingStyle", "Sweeps", new List<string> { "Sweeps", "Means" }, "How should gas blank models be fitted?"));
            // Sets how N, the number of gas blank readings used in the detection limit, is
            // collected. The default takes bracketing intervals.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.GasBlankNumReadingsCollation", "BracketingIntervals", new List<string> { "BracketingIntervals", "IntervalBehind", "AllIntervals" }, "When computing the detection limit how should the value of N (number of readings in the gas blank) be computed?"));
            // This option and the next have the same three choices and the same default,
            // RatioOfMeans, so fitting and quantification agree unless a user changes only one of
            // them.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.CalibrationFittingStyle", "RatioOfMeans", new List<string> { "Sweeps", "MeanRatio", "RatioOfMeans" }, "How should calibration curves be fitted?"));
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.AnalysisComputationStyle", "RatioOfMeans", new List<string> { "Sweeps", "MeanRatio", "RatioOfMeans" }, "When quantifying, how to collate ratios over integration period? Should be same as Profile.Quant.CalibrationFittingStyle for correct results."));
            // Four strategies for choosing the denominator point when normalising. The default
            // interpolates the internal standard.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "Quant.PairingStrategy", "InterpolateIS", new List<string> { "SameProjectSweep", "ClosestTime", "ClosestDistance", "InterpolateIS" }, "When normalising a single DataPoint, how to choose the denomenator DataPoint?"));
            // Example with the default 1.0: a Poly3 fit needs more than 3 × 1.0 intervals, so at
            // least 4. At 2.0 it would need at least 7.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.MinPolyFittingFactor", 1.0, 0.0001, 100000.0, "How many fitting points are required to fit a poly of a certain order: NumIntervals > (PolyOrder * This Value)."));
            // This option and the next are separate percent floors, one for signals and one for
            // gas blanks. Both default to 1.5 within 0 to 100.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.MinSystemNoise", 1.5, 0, 100, "Practical lower limit to noise in the system. In percent."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.MinSystemNoiseGasBlanks", 1.5, 0, 100, "Practical lower limit to noise in the system. In percent."));
            // Per the help text, this is applied only when the spread of ratios is unusually low.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.RatioErrorMultiplier", 0.75, 0, 100, "When the standard deviation of ratios is unusually low (i.e. four same-values in a row) then this is applied to the combined robust standard deviations of each mass in the ratio."));
            // Works together with the next option, which holds the concentration to use when this
            // switch is true.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.UseDefaultConcentrationForUnknownElements", false, "Use the defualt concentration for RMs that do not have a concentration defined. This is useful for computing a value for Hg or ThO for comparative purposes."));
            // Used only when the switch on the previous line is on. The default is 1.0, within 0
            // to 100.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.DefaultConcentrationForUnknownElements", 1.0, 0, 100, "When \"Quant.UseDefaultConcentrationForUnknownElements\" is true, use this concentration for unknown elements on the RM."));

            // Estimated interferences are scaled by this value. The default 2.0 lies inside 1 to
            // 3.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "Quant.InterferenceTable.WarningThresholdMultiplier", 2.0, 1.0, 3.0, "Used when refining detection limits with the interference table. Estimated interferences are multiplied by this term."));

            // Laser Times !!! Managed from Profile ... if it goes here it won't get saved when the profile saved..
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.DetectionMethod", "AdvancedSumThreshold", new List<string> { "SimpleSumThreshold", "PeakGasBlankRatio", "AdvancedSumThreshold" }, "This routine determines the laser start time. It assumes each sample starts with a gas blank period prior to ablation."));
            // The start and end skips each default to 10. For a 200-sweep sample, sweeps 10 to 189
            // are examined, which is 180 sweeps.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.SkipSweepsAtStart", 10, 0, 1000, "Exclude this many sweeps from the start of the sample. Used to avoid  changes caused by signal clean up routine."));
            // Pairs with the start skip above. Both accept 0 to 1000.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.SkipSweepsAtEnd", 10, 0, 1000, "Exclude this many sweeps from the end of the sample. Used to avoid  changes caused by signal clean up routine."));
            // The default 0 switches to the automatic bin count, which is computed from the two
            // options that follow.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.SignalHistogramNumBins", 0, 0, 1000, "Sets the number of bins to use on the signal histogram. If set to 0 then the number of bins will be computed using \"AutoSignalHistogramNumBinsFactor\"."));
            // With 300 sweeps and the default factor 10, the help text gives 300 / 10 = 30 bins.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.AutoSignalHistogramNumBinsFactor", 10, 1, 10000, "Used to compute the number of bins to use on the signal histogram: Num Bins = [Num Sweeps In Sample] / [AutoSignalHistogramNumBinsFactor]."));
            // Floor on the automatic count. With 40 sweeps, 40 / 10 = 4 bins, which this default
            // raises to 6.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.AutoSignalHistogramNumBinsMinLimit", 6, 1, 1000, "When computing the number of bins with \"AutoSignalHistogramNumBinsFactor\" this sets the lower limit to the number computed."));
            // A fraction, not a percent. With 500 sweeps and the default 0.01, bins holding fewer
            // than 5 sweeps are trimmed.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.MinimumBinThreshold", 0.01, 0, 1, "When pruning the signal histogram, trim bins with fewer than this fraction of sweeps."));
            // With 500 sweeps and the default 0.02, bins holding fewer than 10 sweeps count as
            // part of the saddle.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.MinimumSaddleThreshold", 0.02, 0, 1, "When assessing the signal histogram, consider bins with fewer than this fraction of sweeps to be in the \"saddle\" made by the rise time."));
            // By the help text, mass data enters the summed signal only when observed over
            // theoretical variation exceeds this factor.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.SumSignalFilter_SignalChangeFactor", 1.0, 0, 100, "When summing data, to include mass data the signal variation (observed / theoretical) must vary by more than this factor."));
            // DevelOnly. Per the help text, it adjusts the saddle threshold when the gas blank
            // holds too many sweeps.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.MinimumSaddleThresholdThreshold", 0.2, 0, 1, "When the gas blank contains too many sweeps, use this factor to adjust the SaddleThreshold."));
            // When true, the stable start comes from the fixed rise time on the next line instead
            // of from the algorithm.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.UseFixedRiseTime", true, "If true apply a fixed rise time (\"FixedRiseTime\") to find start of stable signal. If false, use the algorithm value to find the stable signal time."));
            // Example: aerosol arriving at 20 s with the default 3 s rise gives a stable signal
            // from 23 s.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.FixedRiseTime", 3.0, 0, null, "If \"UseFixedRiseTime\" is true, use this time (in seconds) from the aersol arrival time for the stable signal time."));
            // With a median relative laser time of 20 s and the default 1.0, accepted laser times
            // fall between 19 and 21 s.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "LaserTimes.001.ExpectedTimeWindow", 1.0, 0.001, 100, "All laser times should fall within +/- this value relative to the median relative laser time."));

            // Automatic Time Periods !!! Managed from Profile ... if it goes here it won't get saved when the profile saved..
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.MinimumInterval", 5.0, 0, null, "The minimum allowed duration (in seconds) of any one analysis or gas blank time period."));
            // Defaults to Fixed, which makes the analysis end at laser start plus the fixed
            // duration two lines below.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.AnalysisTimeMethod", "Fixed", new List<string> { "Fixed", "RestOfSample", "SampleMinusOffset" }, "How to determine the end point of an automatic analysis time period. Start time is laser start."));
            // Example: with the laser starting at 20 s and the default 25 s, the analysis period
            // runs from 20 to 45 s.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.FixedAnalysisTime", 25.0, 0, null, "Duration in seconds of the \"Fixed\" analysis time."));
            // For SampleMinusOffset, a 60 s sample with the default 5 s offset ends the analysis
            // at 55 s.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.AnalysisSampleMinusOffset", 5.0, 0, null, "When creating analysis time periods using \"SampleMinusOffset\" this is the offset from the end of the sample."));
            // Defaults to LaserMinusOffset. The gas blank runs from sample start to the laser time
            // less the offset below.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.GasBlankTimeMethod", "LaserMinusOffset", new List<string> { "Fixed", "LaserMinusOffset" }, "How to determine the end point of an automatic gas blank time period. Start time is sample start."));
            // Used only under the Fixed method: the gas blank ends 20 s after sample start by
            // default.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.FixedGasBlankTime", 20.0, 0, null, "Duration in seconds of the \"Fixed\" gas blank time."));
            // Example: sample start at 0 s and laser at 20 s give a gas blank from 0 to 15 s with
            // the default 5 s offset.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "AutoTimePeriods.001.GasBlankLaserMinusOffset", 5.0, 0, null, "When creating gas blank time periods using \"LaserMinusOffset\" this is the offset from the laser time."));

            // Default Intervals
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.ReselectAllTimePeriodsOnSingleMassAuto", true, "False == De-selected time periods remain de-selected."));
            // The nine choices are listed in increasing order, and the default Poly8 is the
            // highest. The help text calls this the maximum order, to which other rules also
            // apply.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.CurveFit", "Poly8", new List<string> { "Constant", "Linear", "Poly2", "Poly3", "Poly4", "Poly5", "Poly6", "Poly7", "Poly8" }, "What is the maximum polynomial order to use for calibration models by default. NB: Other rules also apply."));
            // Example: a project of 30000 sweeps divided by the default 3000 gives a step of 10
            // for assessing curves.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.SweepStepDivisor", 3000.0, 1, null, "Divide sweeps in project by this number to get step size for assessing curves."));
            // The minimum step keeps the step from falling below 2, even when the divisor above
            // gives a smaller value.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.MinimumSweepStep", 2.0, 0, 100, "When assessing curves never go below this minimum sweep step. In seconds."));
            // Percent of groups. With 30 groups and the default 10, the help text needs 3 outliers
            // to switch to individual intervals.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.NumOutliersThresholdPercent", 10.0, 0.0001, 100.0, "How many outliers (% of total number of groups) are needed to switch to individual intervals."));
            // Calibration uses StandardError by default, while the matching gas blank option
            // further down defaults to StandardDeviation.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.Variance", "StandardError", new List<string> { "StandardDeviation", "StandardError" }, "What kind of variance is used for assessing missfits and curve fitting suitability?"));
            // This multiplier is applied to variance when judging whether a curve wiggles too
            // much. The default is 2.0.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.WiggleEnvelope_VarianceMultiplier", 2.0, 0.01, 100.0, "Multiplier to variance when assessing curve fitting suitability."));
            // This multiplier applies to interval misfit, a separate check from the
            // curve-suitability multiplier above.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.OutlierVarianceMultiplier", 1.0, 0.0, 10.0, "Multiplier to variance when assessing interval missfit."));
            // Example: in a 120-minute project, extrapolating a poly curve beyond 6 minutes (5 %)
            // switches to a constant curve.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultCalibrationModels.PolyExtrapolationThreshold", 5.0, 0.0, 100.0, "If extrapolating a poly curve for more than this % of total project time, use a constant curve for extrapolation instead."));
            // Percent of project time. In a 200-minute project, the default 2 allows at most 4
            // minutes between calibration intervals in one group.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.CalibrationGrouping.MaxTimeperiodSeparation", 2.0, 0.0, 100.0, "As a percentage of project time. This is the maximum time between calibration intervals inside a group."));
            // In minutes, unlike the percent-based separation above. The default caps a group at
            // 15 minutes.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.CalibrationGrouping.MaxGroupDuration", 15.0, 0.0, 1000.0, "In minutes. This is the maximum duration of a single group."));

            // When true, models are linear between intervals. When false, they step as constants
            // between samples.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.InterpolateBetweenIntervals", true, "When true, gas blank models are linear between adjacent intervals. When false, curves are constant and step between samples."));
            // The gas blank options from here on mirror the calibration options above under their
            // own keys. Changing one set leaves the other unchanged.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.ReselectAllTimePeriodsOnSingleMassAuto", true, "False == De-selected time periods remain de-selected."));
            // Same nine choices and Poly8 default as the calibration curve option.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.CurveFit", "Poly8", new List<string> { "Constant", "Linear", "Poly2", "Poly3", "Poly4", "Poly5", "Poly6", "Poly7", "Poly8" }, "What is the maximum polynomial order to use for gas blank models by default. NB: Other rules also apply."));
            // Same 3000 default as the calibration divisor, but held under a separate key.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.SweepStepDivisor", 3000.0, 1, null, "Divide sweeps in project by this number to get step size for assessing curves."));
            // Same 2.0 floor as the calibration step, held separately.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.MinimumSweepStep", 2.0, 0, 100, "When assessing curves never go below this minimum sweep step. In seconds."));
            // Example: 20 gas blank intervals with the default 10 % need 2 outliers to switch to
            // separate models.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.NumOutliersThresholdPercent", 10.0, 0.0001, 100.0, "How many outliers (% total number) are needed to switch to separate interval gas blank models?"));
            // StandardDeviation here differs from the StandardError default used for calibration.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.Variance", "StandardDeviation", new List<string> { "StandardDeviation", "StandardError" }, "What variance is used for assessing missfits and curve fitting suitability?"));
            // Same default 2.0 as the calibration wiggle multiplier.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.WiggleEnvelope_VarianceMultiplier", 2.0, 0.01, 100.0, "Multiplier to variance when assessing curve fitting suitability."));
            // Same default 1.0 as the calibration misfit multiplier.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.OutlierVarianceMultiplier", 1.0, 0.0, 10.0, "Multiplier to variance when assessing interval missfit."));

            // Same 5 % extrapolation rule as for calibration, applied to gas blank curves.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.PolyExtrapolationThreshold", 5.0, 0.0, 100.0, "If extrapolating a poly curve for more than this % of total project time, use a constant curve for extrapolation instead."));

            // The next three options work together. The count 3 applies to small fits, and the
            // percentage applies once the fit has more intervals than the threshold.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.ZeroFittingOverride.Number", 3, 1, null, "To minimise wiggle in poly curves when fitting to signals with zero intervals. Number of zero intervals."));
            // Example: 100 fitting intervals exceed the threshold of 20, so 5 % gives 5 zero
            // intervals. With 15 fitting intervals, the count of 3 applies.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.ZeroFittingOverride.Percentage", 5.0, 0.01, 100.0, "To minimise wiggle in poly curves when fitting to signals with zero intervals. Percentage of (number of fitting intervals) zero intervals."));
            // Sets the cut-over from the fixed count to the percentage rule. Null is passed for
            // the upper bound.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.ZeroFittingOverride.Threshold", 20, 1, null, "To minimise wiggle in poly curves when fitting to signals with zero intervals. Use percentage if there are more fitting intervals than this number."));

            // Disabled status, with a default of 0.05 between 0.0001 and 1.0.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Disabled, ModularOptionBehaviour.Profile, "Profile.Quant.DefaultGasBlankModels.MissfitThresholdSignalDistanceMultiplier", 0.05, 0.0001, 1.0, "Missfit threshold is distance to signal intervals multiplied by this value. If larger, switch to separate gas blank models."));

            // Signal and gas blank modes are separate keys. Both default to Manual.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Signal.EnabledMode", "Manual", new List<string> { "Disabled", "Manual", "AutoWithUndo", "AutoForced" }, "Operating mode for spike removal on signals."));
            // Gas blank counterpart of the mode above, with the same four choices.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.GasBlank.EnabledMode", "Manual", new List<string> { "Disabled", "Manual", "AutoWithUndo", "AutoForced" }, "Operating mode for spike removal on gas blanks."));

            // Defaults to true for both signals and gas blanks, each under its own key.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Signal.DetectDoubleSpikes", true, "If enabled then spikes up to 2 sweeps wide are accepted. If enabled spikes can only be 1 sweep wide."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.GasBlank.DetectDoubleSpikes", true, "If enabled then spikes up to 2 sweeps wide are accepted. If enabled spikes can only be 1 sweep wide."));
            // The help text names the three levels in order. Both signals and gas blanks default
            // to Level2.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Signal.ProcessingLevel", "Level2", new List<string> { "Level1", "Level2", "Level3" }, "ICP-MS Sampling Anomallies / Significant Isolated Spikes / All Statistically Identified"));
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.GasBlank.ProcessingLevel", "Level2", new List<string> { "Level1", "Level2", "Level3" }, "ICP-MS Sampling Anomallies / Significant Isolated Spikes / All Statistically Identified"));

            // Example: 10 minutes of checked signal with the default 0.2 allows at most 2 level 1
            // spikes.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.MaxLevel1SpikeFrequency", 0.2, "For Level 1 spike detection, maximum number of spikes per minute of checked signal."));

            // Level 1 Gas Blank
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.MinSystemError", 1.5, 0.1, 100, "Minimum error on counting statistics for the setup in %. TYPICALLY SET TO BE THE SAME FOR AAS!"));

            // The x² and x coefficients use the same defaults in every level and type, and this
            // overload passes no limits. Only the constant term further below takes limits, 1 to
            // 1.6.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.SpikeFactorCoeff_X2", 18.127, "Coefficient for the spike factor curve, x²"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.SpikeFactorCoeff_X1", 4.0782, "Coefficient for the spike factor curve, x"));
            // The constant term defaults to 1.2 everywhere except the level 3 signal, which uses
            // 1.1.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.SpikeFactorCoeff_X0", 1.2, 1, 1.6, "Coefficient for the spike factor curve, constant term (error_offset)"));

            // The spike height threshold takes a lower bound of 0 and a null upper bound, at every
            // level where it appears.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.SpikeHeightThreshold", 100, 0, null, "Height of spike when you do not worry about signal variability around the spike"));

            // These three modifiers use the overload without limits. At level 1 the gas blank
            // defaults are 1, 1 and 5.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.SpikeFactorModifier", 1, "Coefficient applied to the spike factor to assess the signal intensity around the spike"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.SignalSlopeSpikeFactorModifier", 1, "Slope on the signal around the spike to eliminate a spiky-end inclusion."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.NoiseThresholdLeftRightModifier", 5, "Coefficient applied to the allowed noise on the signal left and right of the spike (resultant noise is then scaled by the height of the spike relative to the spike factor)"));
            // Number of sweeps checked on each side of a spike. Gas blank levels 1 and 2 default
            // to 5.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.GasBlank.WidthOfSignalToCheckNoiseAroundSpike", 5, 0, null, "How many sweeps to assess for signal noise around the spike"));

            // Level 1 Signal
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.MinSignalError", 2.5, 0.1, 10, "Minimum error on counting statistics for the setup in %. TYPICALLY SET TO BE THE SAME FOR AAS!"));

            // For signals the error floor key is MinSignalError, while gas blanks use
            // MinSystemError, so a lookup has to use the key that matches the type.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.SpikeFactorCoeff_X2", 18.127, "Coefficient for the spike factor curve, x²"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.SpikeFactorCoeff_X1", 4.0782, "Coefficient for the spike factor curve, x"));
            // Same 1.2 constant and the same 1 to 1.6 limits as the level 1 gas blank.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.SpikeFactorCoeff_X0", 1.2, 1, 1.6, "Coefficient for the spike factor curve, constant term (error_offset)"));

            // Same 100 height threshold as for gas blanks.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.SpikeHeightThreshold", 100, 0, null, "Height of spike when you do not worry about signal variability around the spike"));

            // For signals the slope modifier below is 2.5, against 1 for gas blanks. The other two
            // modifiers match.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.SpikeFactorModifier", 1, "Coefficient applied to the spike factor to assess the signal intensity around the spike"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.SignalSlopeSpikeFactorModifier", 2.5, "Slope on the signal around the spike to eliminate a spiky-end inclusion."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.NoiseThresholdLeftRightModifier", 5, "Coefficient applied to the allowed noise on the signal left and right of the spike (resultant noise is then scaled by the height of the spike relative to the spike factor)"));
            // The level 1 signal also checks 5 sweeps around a spike.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level1.Signal.WidthOfSignalToCheckNoiseAroundSpike", 5, 0, null, "How many sweeps to assess for signal noise around the spike"));

            // Level 2 GasBlank
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.MinSystemError", 1.5, 0.1, 100, "Minimum error on counting statistics for the setup in %. TYPICALLY SET TO BE THE SAME FOR AAS!"));

            // At level 2 most entries are Enabled, while the x² and x coefficients below stay
            // DevelOnly.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X0", 1.2, 1, 1.6, "Coefficient for the spike factor curve, constant term (error_offset)"));

            // Same 100 height threshold as at level 1.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.SpikeHeightThreshold", 100, 0, null, "Height of spike when you do not worry about signal variability around the spike"));

            // Level 2 lowers the spike factor modifier to 0.8, from 1 at level 1.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.SpikeFactorModifier", 0.8, "Coefficient applied to the spike factor to assess the signal intensity around the spike"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.SignalSlopeSpikeFactorModifier", 1, "Slope on the signal around the spike to eliminate a spiky-end inclusion."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.NoiseThresholdLeftRightModifier", 5, "Coefficient applied to the allowed noise on the signal left and right of the spike (resultant noise is then scaled by the height of the spike relative to the spike factor)"));
            // Level 2 gas blanks still check 5 sweeps, while level 2 signals check 3.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.WidthOfSignalToCheckNoiseAroundSpike", 5, 0, null, "How many sweeps to assess for signal noise around the spike"));

            // These coefficients are placed after the other level 2 options here. In the level 1
            // blocks they come first.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X2", 18.127, "Coefficient for the spike factor curve, x²"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X1", 4.0782, "Coefficient for the spike factor curve, x"));

            // Level 2 Signal
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.MinSignalError", 5, 0.1, 10, "Minimum error on counting statistics for the setup in %. TYPICALLY SET TO BE THE SAME FOR AAS!"));
            
            // The level 2 signal floor defaults to 5, above the 2.5 used at levels 1 and 3.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X0", 1.2, 1, 1.6, "Coefficient for the spike factor curve, constant term (error_offset)"));

            // The signal height threshold again defaults to 100.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.SpikeHeightThreshold", 100, 0, null, "Height of spike when you do not worry about signal variability around the spike"));

            // Same 0.8 modifier as the level 2 gas blank.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.SpikeFactorModifier", 0.8, "Coefficient applied to the spike factor to assess the signal intensity around the spike"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.SignalSlopeSpikeFactorModifier", 2.5, "Slope on the signal around the spike to eliminate a spiky-end inclusion."));
            // Narrower noise check for level 2 signals: a modifier of 3 and 3 sweeps, against 5
            // and 5 for gas blanks.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.NoiseThresholdLeftRightModifier", 3, "Coefficient applied to the allowed noise on the signal left and right of the spike (resultant noise is then scaled by the height of the spike relative to the spike factor)"));
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.WidthOfSignalToCheckNoiseAroundSpike", 3, 0, null, "How many sweeps to assess for signal noise around the spike"));

            // Same x² and x defaults as every other level.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X2", 18.127, "Coefficient for the spike factor curve, x²"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X1", 4.0782, "Coefficient for the spike factor curve, x"));

            // Level 3 GasBlank
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.GasBlank.MinSystemError", 1.5, 0.1, 100, "Minimum error on counting statistics for the setup in %. TYPICALLY SET TO BE THE SAME FOR AAS!"));
            // Level 3 registers only the error floor and the three curve coefficients for each
            // type.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X0", 1.2, 1, 1.6, "Coefficient for the spike factor curve, constant term (error_offset)"));

            // Same shared coefficient defaults as levels 1 and 2.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X2", 18.127, "Coefficient for the spike factor curve, x²"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X1", 4.0782, "Coefficient for the spike factor curve, x"));

            // Level 3 Signal
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.Signal.MinSignalError", 2.5, 0.1, 10, "Minimum error on counting statistics for the setup in %. TYPICALLY SET TO BE THE SAME FOR AAS!"));
            // The lowest constant term in the table, 1.1. All other levels and types use 1.2.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X0", 1.1, 1, 1.6, "Coefficient for the spike factor curve, constant term (error_offset)"));

            // Same shared coefficient defaults as the other levels.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X2", 18.127, "Coefficient for the spike factor curve, x²"));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X1", 4.0782, "Coefficient for the spike factor curve, x"));

            // Clean Up
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "CleanUp.001.RejectionThreshold", 2.0, 0, 50, "Remove this % from top and bottom of data. Basic outlier rejection."));
            // Applied to the theoretical standard deviation. Null is passed for the upper bound.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "CleanUp.001.StdDevMultiplier", 2.0, 0, null, "Applied to the theoretical standard deviation. Basic outlier rejection."));

            // The CleanUp.002 values (3 passes, multiplier 2.0, floor 1.5) recur under
            // AAS.002.General, each under its own key.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "CleanUp.002.NumCleanUpPasses", 3, 1, 10, "How many clean up passes to apply."));
            // This overload passes no limits.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "CleanUp.002.SignalCleanUpThreshold", 2.0, "This is a multiplier to the theoretical error to be used as a parameter to determine if the data point is to be considered for smoothing."));
            // The help text ties this floor to the spike removal value, but the two are separate
            // keys.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "CleanUp.002.MinSignalError", 1.5, 0.1, 10, "Minimum error on counting statistics for the setup in %. Used as a cut-off for counting statistics at high counts. TYPICALLY SET TO BE THE SAME AS SPIKE REMOVAL VALUE!"));

            // QSQuant
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.CleanUp.CleanUpBeforeQuantification", "Disabled", new List<string> { "Enabled", "Disabled" }, "During quantification, should data be cleaned-up before quantification? Applies to UPb, and quantified ratios. Support for traces will be added in future versions."));

            // The two mass filtering defaults carry Profile behaviour and are used only when a new
            // quant setup is created.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.MassFiltering.001.U235U238DefaultEnabled", false, "When creating new Quant Setups: should U238 mass filtering be enabled by default?"));
            // 1e6, that is 1,000,000 CPS, with a lower bound of 0 and no upper bound.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.MassFiltering.001.U235U238DefaultU238ThresholdCPS", 1e6, 0, null, "When creating new Quant Setups: use this U238 CPS threshold by default."));
            // The default comes from GetNaturalRatioU238U235, whose PreciseRatio becomes the value
            // and whose Comment is appended to the help text. That call runs twice on each
            // GetAllDefaults call.
            options.AddOption(ModularOptionFactory.ModularOptionValue(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.MassFiltering.DefaultRatioOfU238/U235", Analysis.RadiogenicDating.Constants.GetNaturalRatioU238U235().PreciseRatio, "Used when converting U235<=>U238. The default value provided is taken from: " + Analysis.RadiogenicDating.Constants.GetNaturalRatioU238U235().Comment));
            // Relative percent, with a default of 0 and a lower bound of 0.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.MassFiltering.AdditionalMassBiasUncertainty", 0, 0, null, "Added to the signal uncertainty when converting U235<=>U238 on unknown samples. Enter as relative percent."));

            // The Pb switch defaults to false and the U switch to true. Each depends on the RM
            // isotopic composition and the isotopes that the help text lists.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.TraceElement.ComputePbIsotopesSeparately", false, "When computing Pb, should isotopes be computed separately? To use this, the RM must have the Pb isotopic composition defined, and the Pb isotopes 206, 207, and 208 must be analysed in the Project."));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.TraceElement.ComputeUIsotopesSeparately", true, "When computing U, should isotopes be computed separately? To use this, the RM must have the U isotopic composition defined, and the U isotopes 235 and 238 must be analysed in the Project."));

            // Only the 207/206 method defaults to adding as well as removing common lead. The 208
            // and 204 methods default to false.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.UPb.CPb207206.AddCommonLead", true, "When removing common lead by 207/206 can the routine add as well as remove?"));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.UPb.CPb208.AddCommonLead", false, "When removing common lead by 208 can the routine add as well as remove?"));

            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.UPb.CPb204.AddCommonLead", false, "When removing common lead by 204 can the routine add as well as remove?"));

            // This switch enables the check whose factor is on the next line.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.UPb.CPb208.CheckTh232Signal", true, "When removing common lead by 208, should the Th232 abundance be checked beforehand? Use of this option is highly recommended."));
            // Example: with a measured Pb208 of 10000 CPS and the default 0.05, radiogenic Pb208
            // from Th232 must stay below 500 CPS.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "QSQuant.UPb.CPb208.Th232Pb208SignalCheckFactor", 0.05, 0, 1, "When removing common lead by 208, the radiogenic Pb208 computed from the Th232 signal must be less than the measured Pb208 signal multiplied by this factor."));

            // Sum To Total
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "SumToTotal.BelowDetectionLimitHandling", "Exclude", new List<string> { "Include", "Exclude", "DetectionLimitMultiplier" }, "When computing a total, how should concentrations below detection limit be handled?"));
            // A multiplier between 0 and 1, used only when the handling above is
            // DetectionLimitMultiplier.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "SumToTotal.BelowDetectionLimitMultiplier", 0.5, 0, 1, "This is the multiplier when using \"DetectionLimitMultiplier\" option to compute a total."));

            // Down Hole Fractionation
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "DownHoleFract.001.InterpolateCorrection", false, "Whether to interpolate down-hole fractionation correction between standards by default (user can manually override on case-by-case basis)."));
            // Both down-hole clean-up switches default to true. The interpolation switch above
            // defaults to false.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "DownHoleFract.001.CleanUpUPbAndQuantRatiosBeforeNormalisation", true, "Whether to clean up the mass and IS raw signals before normalisation. For UPb and quant ratios only. This option is always true for trace elements."));
            // Clean-up after normalisation acts on the mass/IS ratio, before the model is fitted.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "DownHoleFract.001.CleanUpAfterNormalisation", true, "Whether to clean up the mass/IS ratio before fitting the model."));

            // Important NOTE: QS ID values are NOT zero based. The first QS has an ID number of "001"

            // Auto Analysis Selection
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.Enabled", false, "Whether this QS will be assigned by the Auto Analysis Selection routine."));
            // Example: a QS with priority 10 is assessed before one with priority 5. Later QSs
            // work on the time periods that remain.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.Priority", 0, 0, 100, "The QS with the highest priority will be assessed for first. Other QSs, in descending priority order, will then be assessed on the remaining time periods."));
            // A comma-separated list that starts empty.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.RMsForTuning", "", "A comma separated list of RMs to exclude when tuning. Use to exclude RMs that are deficient in the major elements used by this QS. "));
            // The name and comments fields are free text, and both start empty.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.EstablishedBy", "", "The name of the user who estabished the Auto Analysis Selection options for this QS."));
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.Comments", "", "Any comments related to the Auto Analysis Selection options for this QS."));
            // The same defaults as the CleanUp.002 group, held under separate AAS keys, so editing
            // one group leaves the other as it is.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.MinSignalError", 1.5, 0.1, 100, "Minimum error on counting statistics for the setup in %. Used as a cut-off for counting statistics at high counts. TYPICALLY SET TO BE THE SAME AS SPIKE REMOVAL VALUE!"));
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.NumCleanUpPasses", 3, 1, 10, "How many clean up passes to apply."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.General.SignalCleanUpThreshold", 2.0, "This is a multiplier to the theoretical error to be used as a parameter to determine if the data point is to be considered for smoothing."));

            // Defaults to true, so the raw internal standard signal is assessed.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.AssessInternalStandardSignal", true, "Whether to run an assessment against the raw internal standard signal."));
            // Smoothing defaults to CleanUp. TimeBasedMedian is the other choice.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.SmoothingStyle", "CleanUp", new List<string> { "CleanUp", "TimeBasedMedian" }, "To find stable intervals signal noise is first removed by smoothing. How should that smoothing be performed?"));
            // Starts empty. Masses are entered in the form the software displays.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.TargetMasses", "", "Comma separated list of masses to use for identification of Auto Analysis Selections. Can not be empty. All masses should be present in the project and should be entered in the same format as shown in the software."));
            // Example from the help text: preserving intervals of at least 5 s allows a constant
            // of up to 10, which is the default.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.SmoothingTimeConstant", 10, 0.1, 10000, "The interval used for first stage smoothing. It should be as long as possible, but no more than twice the shortest interval you wish to preserve."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.CombiningIntervalDifferenceThreshold", 0, 0, 20, "When comparing intervals for combination how much difference (in SD) to accept?"));
            // The minimum interval length (3 s) and the minimum point count (10, floor 6) are both
            // required.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.MinimumIntervalTime", 3, 1, 1000, "Minimum acceptable analysis interval in seconds."));
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.MinimumIntervalDataPoints", 10, 6, 1000, "Minimum acceptable number of datapoints in an analysis interval. This is also the minimum number of datapoints required for meaningful statistics on the interval."));
            // Multiples of the counting statistics uncertainty. The internal standard accepts 10
            // and the mass ratio accepts 5 by default.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier", 10, 0, 100, "How much noise to accept in the internal standard intensity. Value is the multiple of counting statistics uncertainty to accept."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier", 5, 0, 100, "How much noise to accept in the ratio of the mass to the internal standard. Value is the multiple of counting statistics uncertainty to accept."));
            // The three single-parameter values all lie between 0 and 1. The two interaction
            // parameters start at 1.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.SingleParam.LastUsed", 0.5, 0, 1, "The last used single parameter value for the routine."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise", 1, 0, 1, "Interaction parameter for single parameter value. Adjusted by auto tune routine."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise", 1, 0, 1, "Interaction parameter for single parameter value. Adjusted by auto tune routine."));

            // Selects which intervals to pick. The default is "Free of Inclusions", and "Disabled"
            // turns selection off.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.IntervalSelection", "Free of Inclusions", new List<string> { "Disabled", "Free of Inclusions", "Inclusions", "Both" }, "What to select?"));
            // Starts empty, which per the help text leaves the trace-element routine disabled.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.TargetMasses", "", "Comma separated list of trace element masses. If no masses are selected then the routine is disabled."));
            // Default 1.0 standard deviation, within 0.01 to 100.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.NumStdDevToAccept", 1.0, 0.01, 100, "The number of standard deviations to accept as a single population."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MinTimeperiodToWorkOnDuration", 0.0, 0, 1000, "What is the shortest source time period (in seconds) that we can work on."));
            // Both point-count minimums use a floor of 6 and a default of 10, while the duration
            // minimums default to 0 s.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints", 10, 6, 1000, "What is the minimum number of datapoints (sweeps) in the source time period that we can work on."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MinInclusionDuration", 0.0, 0, 1000, "Inclusions shorter than this timeperiod (in seconds) will be ignored and skipped over."));
            // A default of 0 data points means no inclusion is skipped for being too small.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MinInclusionDataPoints", 0, 0, 1000, "Inclusions smaller than this many datapoints (sweeps) will be ignored and skipped over."));
            // The default 2 equals the upper bound, so the default accepts the highest density
            // allowed.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MaxInclusionDensity", 2, 0, 2, "Maximum permitted density of inclusions (#/sweep) to accept. Any more than this and the entire interval is rejected."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MinCleanSignalDuration", 0, 0, 1000, "Clean Signal periods must be at least this long."));
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.MinCleanSignalDataPoints", 10, 6, 1000, "Clean Signal periods must contain at least this many data points."));
            // Percent of pull-back from interval boundaries, 20 by default.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.AllowedPullBack", 20.0, 0, 100, "To improve delineation of transitions between intervals this is the amount (in %) of \"pull back\" from boundaries to apply."));
            // Percent change in signal intensity to pull back from edges, 50 by default.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.PullBackFactor", 50.0, 0, 100, "How much change in signal intensity to \"pull back\" from interval edges (in %)."));
            // Percent change taken as reliably visible, 10 by default, up to 1000.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.Enabled, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.002.TraceElements.VisualChangeFactor", 10.0, 0, 1000, "The meaningful change in signal intensity that can be reliably observed (in %)."));

            // Important NOTE: QS ID values are NOT zero based. The first QS has an ID number of "001"
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.Enabled", false, "Whether the Auto Analysis Selection routine is available."));
            // The default lists three masses, separated by commas.
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.TraceElements", "Ti49,Fe57,Sr88", "Comma separated list of masses to use for identification of Auto Analysis Selections. Can not be empty. All masses should be present in the project and should be entered in the same format as shown in the software."));
            // The minimum interval is 5 s, within 1 to 1000.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.MinimumInterval", 5, 1, 1000, "Minimum acceptable analysis interval. Entered in seconds."));
            // Default 1.0, with the lower bound also 1.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.TheorErrMultiplier", 1.0, 1, 5, "Multiplier to the theoretical error to be used for comparing with the calculated signal RSD"));
            // This overload passes no limits.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.AASThreshold", 5, "A replacement for the theoretical error for signals which are above the level where it equals the minimum signal error."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.PsychometricFactor", 1, "Controls the acceptable variation of mid-range signals. Lowering the value increases the acceptable variation at these count rates."));
            // Default 0, which applies no adjustment.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.TheorErrMultiplierAdjustment", 0, 0, 2, "Adjusts the theoretical error multiplier, at count rates below the MinSignalError to make the theoretical error closer to Poisson at low count rates."));
            // Example from the help text: only odd sizes are used, rounded down, so 10 acts as 9.
            // The default is 9 and the lower bound is 5.
            options.AddOption(ModularOptionFactory.ModularOptionInt(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.WindowSizeForRSD", 9, 5, null, "The number of surrounding datapoints to use for RSD evaluation at each data point. Odd numbers only, rounded down."));
            // Default 2, between 0.01 and 10.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.SimilarityThresholdForJoiningTimePeriods", 2, 0.01, 10, "How similar should concentration be to add timeperiods to same analysis entry."));
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.WindowSlopeThreshold", 1.4, 0.01, 10, "How much slope to accept in normalised values over all timeperiods for new analysis entry."));
            // This overload passes no limits.
            options.AddOption(ModularOptionFactory.ModularOptionDbl(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.InternalStandardChangeThreshold", 1.5, "How much change is accepted in the counts of the internal standard mass."));
            // The five DEBUG switches use the overload without help text, and all default to true.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.DEBUG_SlopeCheck_Window", true));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.DEBUG_SlopeCheck_Interval", true));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.DEBUG_SlopeCheck_TotalAnalysis", true));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.DEBUG_AnalysisDurationCheck", true));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsModuleDefault, "AAS.001.DEBUG_RejoinIntervals", true));
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.ProfileIsDefault, "AAS.001.Enabled", true));


            // Live results
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.LiveResults.Enabled", true, "When enabled the fully quantified results are shown in the Analysis Log Review form."));

            // Primary concordia uncertainty method
            options.AddOption(ModularOptionFactory.ModularOptionString(ModularOptionStatus.Enabled, ModularOptionBehaviour.Profile, "Profile.Results.UPbDating.AgeUncertaintyCalc", "RelativeError", new List<string>() { "RelativeError", "ComputeAgeRange" }, "When computing age from ratios, how to compute the error? \"RelativeError\" propagates the % error from the ratios, while \"ComputeAgeRange\" computes an age range (often assymetric)."));
            // Used only with ComputeAgeRange. The default true reports the larger absolute
            // uncertainty on both sides.
            options.AddOption(ModularOptionFactory.ModularOptionBool(ModularOptionStatus.DevelOnly, ModularOptionBehaviour.Profile, "Profile.Results.UPbDating.MakeAgeRangeUncertaintySymmetric", true, "When using \"ComputeAgeRange\" for the age calculation, make the uncertainty symmetric by reporting the largest of the absolute uncertainty."));

            // Finally build the dictionary
            options.BuildSearchDictionary();

            // This table is returned only after the search dictionary has been built over every
            // option added above.
            return options;
        }

        /// <summary>
        /// Gets defaults will all options set to PROJECT level or ProfileIsDefault. Use when loading legcay projects.
        /// </summary>
        public static ModularOptions GetProjectDefaults(ModularOptions ProfileOptions)
        {
            // Builds a project set for loading older projects. It first takes Project-behaviour
            // entries from a newly built default table, then clones of every ProfileIsDefault
            // option in the profile passed in, and then builds the dictionary. Passing a null
            // profile throws when the second loop starts. An empty profile yields only the
            // Project-behaviour defaults.
            ModularOptions options = new ModularOptions(ModularOptionsUse.Project);

            foreach (ModularOption o in GetAllDefaults().Options)
            {
                // Only Behaviour is tested here, so options of every status pass this filter.
                if (o.Behaviour == ModularOptionBehaviour.Project)
                {
                    options.Options.Add(o);
                }
            }

            // Values come from the caller's profile rather than from the built-in defaults, so any
            // user changes to ProfileIsDefault options carry into the project.
            foreach (ModularOption o in ProfileOptions.Options)
            {
                if (o.Behaviour == ModularOptionBehaviour.ProfileIsDefault)
                {
                    // Profile options are passed through Clone before they are added. Defaults
                    // from GetAllDefaults are added directly, since that table is built new on
                    // each call.
                    options.Options.Add(o.Clone());
                }
            }

            // Must follow both loops so that the dictionary sees every option added.
            options.BuildSearchDictionary();

            // Profile-derived options come after the defaults in Options, following the order of
            // the two loops.
            return options;
        }

        /// <summary>
        /// Gets defaults will all options set to PROFILE or ProfileIsDefault. Use for creating a new profile file.
        /// </summary>
        public static ModularOptions GetProfileDefaults()
        {
            // Builds the set for a new profile file from Profile, ProfileIsDefault and
            // ProfileIsModuleDefault entries. Every option in GetAllDefaults uses one of these
            // three behaviours or Program, so each option lands either here or in the program set,
            // never in both.
            ModularOptions options = new ModularOptions(ModularOptionsUse.Profile);

            foreach (ModularOption o in GetAllDefaults().Options)
            {
                // Options keep their order from GetAllDefaults, and only Program entries are left
                // out.
                if (o.Behaviour == ModularOptionBehaviour.Profile || o.Behaviour == ModularOptionBehaviour.ProfileIsDefault || o.Behaviour == ModularOptionBehaviour.ProfileIsModuleDefault)
                {
                    options.Options.Add(o);
                }
            }

            // Called after the last add, in the same way as the other builders.
            options.BuildSearchDictionary();

            // The values are the built-in defaults, because this builder takes no profile
            // argument.
            return options;
        }

        /// <summary>
        /// Gets defaults will all options set to PROGRAM. Use for creating a new ini file...
        /// </summary>
        public static ModularOptions GetProgramDefaults()
        {
            // Builds a Standalone-use set that holds only Program-behaviour options, the
            // complement of the profile set above.
            ModularOptions options = new ModularOptions(ModularOptionsUse.Standalone);

            foreach (ModularOption o in GetAllDefaults().Options)
            {
                // Program behaviour appears only in the opening group of GetAllDefaults, so this
                // set holds that group in its original order.
                if (o.Behaviour == ModularOptionBehaviour.Program)
                {
                    options.Options.Add(o);
                }
            }

            // Called after the last add, in the same way as the other builders.
            options.BuildSearchDictionary();

            return options;
        }

        /// <summary>
        /// Builds a Module-use set for a quant setup from the caller's profile, not from the
        /// built-in defaults. It appends five groups by key prefix: AAS, DownHoleFract, SumToTotal,
        /// QSQuant and CleanUp. These prefixes match the first key segment of the groups in
        /// GetAllDefaults that mostly carry ProfileIsModuleDefault behaviour. The order of the
        /// AddRange calls sets the order of Options, and the dictionary is built once at the end.
        /// </summary>
        public static ModularOptions GetQuantSetupDefaults(ModularOptions ProfileOptions)
        {
            ModularOptions options = new ModularOptions(ModularOptionsUse.Module);
            // Each group comes from GetModuleOptions on the profile. The AAS group includes both
            // the 001 and 002 numbered keys.
            options.Options.AddRange(ProfileOptions.GetModuleOptions("AAS").Options);
            options.Options.AddRange(ProfileOptions.GetModuleOptions("DownHoleFract").Options);
            options.Options.AddRange(ProfileOptions.GetModuleOptions("SumToTotal").Options);
            options.Options.AddRange(ProfileOptions.GetModuleOptions("QSQuant").Options);
            options.Options.AddRange(ProfileOptions.GetModuleOptions("CleanUp").Options);

            // Built only after all five groups are in, so lookups cover every module option.
            options.BuildSearchDictionary();
            return options;
        }
    }
}
