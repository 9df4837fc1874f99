using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using LADRlib.MathLib;
using LADRlib.Analysis;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Util;
using LADRlib.Data;
using LADRlib.DataIO;
using LADRlib.Plotting;
using LADRlib.LogBook;
using LADRlib.Processing;
using LADRlib.Processing.Spikes;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Misc;
using LADRlib.Processing.CleanUp;
using LADRlib.SRM;
using LADRlib.Background;
using LADRlib.Processing.CommonLeadRemoval;
using LADRlib.InterferenceCalibration;
using LADRlib.InterferenceTable;
using LADRlib.Processing.AAS;
using LADRlib.Processing.LaserTimes;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Imaging;
using LADRlib.ActionLog;

namespace LADRlib
{
    /// <summary>
    /// Serializable class contains all data and options associated with a project.
    /// Is the fundamental complete record of the data
    /// This is the fundamental object that holds the data for analysis.
    /// </summary>
    [Serializable()]
    public partial class Project
    {
        /// <summary>
        /// Does this project have the project data and setup saved to a file?
        /// </summary>
        /// <returns></returns>
        public bool HasBeenSaved()
        {
            // The project counts as saved once ProjectFileName differs from the default
            // placeholder it is initialised with.
            return (!(this.ProjectFileName == "Project Never Saved"));
        }


        [XmlIgnore]
        public System.DateTime ProjectLastSaveTimeLocal
        { get { return System.DateTime.SpecifyKind(ProjectLastSaveTimeUTC, System.DateTimeKind.Utc).ToLocalTime(); } }

        [XmlIgnore]
        public ProjectMask Mask = new ProjectMask();

        [XmlIgnore]
        public string HybridSerializationWorkFolder = "";

        /// <summary>
        /// Which version of the software was the projectc last saved with?
        /// Doesn't necessarily reflect the version of the software the current instance was created with, 
        /// especially if app.settings carried it's configuration from a previous version.
        /// </summary>
        public string LADRlibVersion = "";

        public Security Pass = new Security();
        /// <summary>
        /// A fresh GUID is made for every instance. A deserialized project then replaces it with
        /// the saved value.
        /// </summary>
        public string GUID = System.Guid.NewGuid().ToString();
        public string InstallationGUID = "";

        public System.DateTime ProjectCreationTimeUTC;
        public string ProjectAuthor;

        /// <summary>
        /// The file name of the project, including extension.
        /// </summary>
        public string ProjectFileName = "Project Never Saved";
        public System.DateTime ProjectLastSaveTimeUTC;

        public InterferenceCalibrations InterferenceCalibrations = new InterferenceCalibrations();
        public ProjectBackgrounds Backgrounds = new ProjectBackgrounds();
        public ProjectCalibrations Calibrations = new ProjectCalibrations();

        public ProjectCommonLead CommonLead = new ProjectCommonLead();

        [XmlIgnore]
        public Profile CurrentWorkingProfile;

        /// <summary>
        /// For convenience, we now store a cached version of the sum of the data that is currently being worked on.
        /// This cache will get updates, such as when data attachements are imported or applied, or when blanks are removed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DataList SumData;

        /// <summary>
        /// We store a cached version of the data currently being worked on with the spikes removed, for convenience across the project.
        /// If there are no spikes in the data, we don't bother with this object and just use SumData.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DataList SumDataCleanedUp;

        /// <summary>
        /// This flag indicates that one or more of the data files that make up the current project have been modified,
        /// mean that this project file has not been resaved to capture those modifications.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool OriginalDataFilesModified = false;

        /// <summary>
        /// We just need a serial code for each project submitted, to make sure that 
        /// each one is unique.
        /// </summary>
        public long LastSerialCode = 0;    

        public Processing.AAS.AASDebug_v1 AASDebug_v1;

        public DataFile LogBookDataFile;
        public LogBookFormatType ExpectedLogBookType;

        public DataFile LaserLogFileDataFile;

        public DataSet ProjectData = new DataSet();
        public AncillaryDataSet AncillaryData = new AncillaryDataSet();
        public ProjectLaserTimes LaserTimes = new ProjectLaserTimes();

        public ProjectDownHoleFractModels DownHoleFractModels = new ProjectDownHoleFractModels();

        public ProjectInterferenceTable InterferenceTable = new ProjectInterferenceTable();

        public ProjectTimingTemplates TimingTemplates = new ProjectTimingTemplates();

        public List<DataFile> OriginalDataFiles = new List<DataFile>();
        public MassColouration MassPlottingParams = new MassColouration();

        public ModularOptions Options = new ModularOptions(ModularOptionsUse.Project);

        public Processing.Spikes.ProjectSpikes SpikeRemoval = new Processing.Spikes.ProjectSpikes();

        public ProjectQuantSetups QuantificationSetups = new ProjectQuantSetups();

        public ProjectSRMs StandardReferenceMaterials = new ProjectSRMs();

        public ProjectAnalysis AnalysisLog = new ProjectAnalysis();

        [XmlIgnore]
        public ProjectQuantResults QuantResults = new ProjectQuantResults();

        [XmlIgnore]
        public ProjectSecStdCorrections SecStdCorrections = new ProjectSecStdCorrections();

        public LogBook.ProjectLogBook LogBookLedger = new LogBook.ProjectLogBook();

        /// <summary>
        /// Defines the file format expected to be used for the LaserLogFile that corresponds to the logbook.
        /// Often Logbooks are a bit missing a Time column, or have AcqStart = 0 etc.  These values can be filled in by the LaserLog file.
        /// There is no reliable and generic way to analyze the format of laser log files (which is a full time series csv with anything between 14 to 40 columns in it),
        /// so we need this flag in order to know how to parse the file.
        /// </summary>
        public LaserLogFileFormat ExpectedLaserLogFileType = LaserLogFileFormat.Geostar_CSV_v1;

        [XmlIgnore]
        public CalculationErrorCollator ErrorCollator = new CalculationErrorCollator();

        [XmlIgnore]
        public ActionLog.ActionLog ProjectActionLog = new ActionLog.ActionLog();

        public ProjectImaging Images = new ProjectImaging();

        #region Analysis Caching

        /// <summary>
        /// Tracks whether the software is currently computing a quant analysis.  During these computations, we don't want to store
        /// QuantSetup objects, and instead we want to provide a dummy quant object so that the final results are informative.
        /// </summary>
        [XmlIgnore]
        public bool COMPUTING_QUANT_ANALYSIS = false;

        #region Caching for convenience

        /// <summary>
        /// This stores a list of isotopes that have been checked to pass error checking.
        /// It is generated in the normalisation calculation, and cleared during the cleaned-up spikes calculation.
        /// It is user for convenience checking in the background corrected spikes calculation later.
        /// </summary>
        List<Isotope> _CachedMassListForErrorChecking = null;

        /// <summary>
        /// Temporary dataset that has been sub-selected from the real data with the sample and blank timeperiods.
        /// This data set is used in computing the medians.
        /// </summary>
        DataSet _TempDBSubDataSet = null;

        /// <summary>
        /// Temporary dataset that has been sub-selected from the real data with the sample and blank timeperiods, and then the spike points have been removed.
        /// This data set is used in computing the medians.
        /// </summary>
        DataSet _TempCleanedUpDataSet = null;
        /// <summary>
        /// These name, option and mass fields record what the cleaned-up dataset was built from, so
        /// a cached set built with different inputs can be told apart.
        /// </summary>
        string _TempCleanedUpDataSet_QSName = "";
        Processing.CleanUp.CleanUpRawSignalOptions _TempCleanedUpDataSet_CleanUpOptions = new Processing.CleanUp.CleanUpRawSignalOptions();
        List<Isotope> _TempCleanedUpDataSet_Masses = new List<Isotope>();

        DataSet _TempNormalisedDataSet = null;
        string _TempNormalisedDataSet_QSName = "";

        DataSet _TempNormalisedDownHoleCorrectedDataSet = null;
        string _TempNormalisedDownHoleCorrectedDataSet_QSName = "";

        DataSet _TempNormalisedCleanedUpDataSet = null;
        string _TempNormalisedCleanedUpDataSet_QSName = "";
        Processing.CleanUp.CleanUpRatioOptions _TempNormalisedCleanedUpDataset_CleanUpOptions = new Processing.CleanUp.CleanUpRatioOptions();
        List<Isotope> _TempNormalisedCleanedUpDataSet_Masses = new List<Isotope>();

        TimePeriod _FastNormData_TP = null;
        Isotope[] _FastNormData_VisibleMasses = null;
        int _FastNormData_NumPasses = 0;
        DataSet _FastNormData_LastResult = null;
        /// <summary>
        /// This lock guards the fast normalised-data fields, which together make up one cached
        /// result.
        /// </summary>
        private readonly object _FastNormData_LockingObject = new object();
        string _FastNormData_QSName = "";
        private readonly object BackgroundChangedLockingObject = new object();
        #endregion

        /// <summary>
        /// In order to improve computational speed over repeated executions, we cache the normalised data,
        /// For measyring in the measured background state, and in the background corrected background state. 
        /// This is a complete normalised record of the entire project, and so is invalidated basically 
        /// any time any part of the project is modified.
        /// </summary>
        private CachingStore_NormalisedData NormDataCache = new CachingStore_NormalisedData();

        /// <summary>
        /// In order to improve performance over multiple executions, we cache the aggregated statistics of such background corrected
        /// activities. It is important that these are generated *with* background correction, since that will have a significant effect on them.
        /// </summary>
        private CachingStore_NormalisedDataStats NormDataStatsCache = new CachingStore_NormalisedDataStats();


        #endregion  // caching for analysis

        #region Object creation

        public Project() { }

        /// <summary>
        /// Constructor with defaults applied from a Profile object
        /// </summary>
        /// <param name="CurrentProfile"></param>
        public Project(Profile CurrentProfile)
        {
            this.InstallationGUID = LADRlibSystem.SystemConfig.GUID;
            this.ProjectCreationTimeUTC = System.DateTime.UtcNow;
            if (CurrentProfile != null)
            {
                // The colours are cloned so that later edits to the project do not change the
                // profile.
                this.MassPlottingParams = CurrentProfile.MassPlottingParams.Clone();

                this.Options.ApplyDefaultsToProject(CurrentProfile.Options);

                // The interference table is only built from a profile. Without one it stays empty
                // and is not serialized.
                this.InterferenceTable.CreateProjectTable(CurrentProfile, this);
            }
            else
            {
                // With no profile, the software's default options and colours are used instead.
                this.Options.ApplyDefaultsToProject();
                this.MassPlottingParams = new MassColouration();
                MassPlottingParams.AssignSoftwareDefaultColours();
            }

            // This may be null. Later checks such as the common-lead options receive it as it is.
            this.CurrentWorkingProfile = CurrentProfile;

            if (CurrentProfile != null)
            {
                this.ExpectedLogBookType = CurrentProfile.DefaultLogBookType;
                this.ExpectedLaserLogFileType = CurrentProfile.DefaultLaserLogFileType;
            }
        }
        #endregion
        
        #region Two-way serialization

        public bool ShouldSerializeInterferenceCalibrations()
        { return Mask.Interferences; }

        public bool ShouldSerializeBackgrounds()
        { return Mask.Backgrounds; }

        public bool ShouldSerializeCalibrations()
        { return Mask.Calibrations; }

        /// <summary>
        /// Common lead is saved whenever any removal has been done, whatever the mask says.
        /// </summary>
        public bool ShouldSerializeCommonLead()
        { return CommonLead.AnyCommonLeadRemoved(); }

        public bool ShouldSerializeProjectData()
        { return Mask.Data; }

        public bool ShouldSerializeAncillaryData()
        { return Mask.AncillaryData; }

        public bool ShouldSerializeLaserTimes()
        { return Mask.LaserTimes; }

        public bool ShouldSerializeDownHoleFractModels()
        { return Mask.DownHole; }

        public bool ShouldSerializeInterferenceTable()
        {
            //check for case that there are no entries so we can save space.
            if (this.InterferenceTable == null || this.InterferenceTable.TableOfInterferences.Count <= 0)
            { return false; }
            else
            { return true; }
        }

        public bool ShouldSerializeTimingTemplates()
        { return Mask.TimingTemplates; }

        public bool ShouldSerializeOriginalDataFiles()
        { return Mask.DataFiles; }

        public bool ShouldSerializeMassPlottingParams()
        { return Mask.PlotAppearance; }

        public bool ShouldSerializeOptions()
        { return Mask.Options; }

        public bool ShouldSerializeSpikeRemoval()
        { return Mask.Spikes; }

        public bool ShouldSerializeQuantificationSetups()
        { return Mask.QuantSetups; }

        public bool ShouldSerializeStandardReferenceMaterials()
        { return Mask.SRMs; }

        public bool ShouldSerializeAnalysisLog()
        { return Mask.AnalysisLog; }

        /// <summary>
        /// AASDebug_v1 shares the AnalysisLog mask bit, so both are saved or skipped together.
        /// </summary>
        public bool ShouldSerializeAASDebug_v1()
        { return Mask.AnalysisLog; }

        public bool ShouldSerializeLogBookLedger()
        { return Mask.LogBook; }

        /// <summary>
        /// The logbook, its data file and the laser log file all follow the LogBook mask bit
        /// together.
        /// </summary>
        public bool ShouldSerializeLogBookDataFile()
        { return Mask.LogBook; }

        public bool ShouldSerializeLaserLogFileDataFile()
        { return Mask.LogBook; }

        public bool ShouldSerializeImages()
        { return Mask.Images; }

        #endregion



        /// <summary>
        /// Performs basic checks to see if the project data is OK to perform further work on.
        /// </summary>
        /// <param name="ErrorMessage">Explanation of what it wrong, if anything.</param>
        /// <returns></returns>
        public bool Validate(out string ErrorMessage)
        {
            //check for bad masses
            foreach (Isotope anIso in this.ProjectData.ListOfMasses)
            {
                // A null isotope, or a mass number of zero or below, marks data that cannot be
                // processed. The first one found ends validation.
                if ((anIso == null) || (anIso.A <= 0))
                {
                    ErrorMessage = "Project contains invalid masses.\n\nThis can occur when loading projects from old deprecated file formats.";
                    return false;
                }
            }

            //check the background clusters
            if (!this.Backgrounds.Validate(out ErrorMessage))
            {
                return false;
            }

            // Check the calibrations
            if (!this.Calibrations.Validate(out ErrorMessage))
            {
                return false;
            }

            //Check the analysis log next
            if (!this.AnalysisLog.Validate(out ErrorMessage))
            {
                return false;
            }

            // Check the SRMs can be validated
            if (!this.StandardReferenceMaterials.Validate(out ErrorMessage))
            {
                return false;
            }


            //Check we can validate the timing templates properly

            if (!ValidateTimingTemplates(out ErrorMessage))
            {
                return false;
            }

            //Check we can validate the available SRMs
            if (!ValidateAvailableSRMs(out ErrorMessage))
            {
                return false;
            }

            // All out-parameter paths have assigned ErrorMessage by this point. The last
            // successful check leaves the message it wrote.
            return true;
        }

        /// <summary>
        /// A quick check to determine if it is probable that the data (or some of the data) has been removed from the project.
        /// 
        /// If this is encountered in the project, then any calculations should be terminated, since various limits calculations
        /// will probably have been messed up.
        /// </summary>
        /// <param name="Problem"></param>
        /// <returns></returns>
        public bool DataOK(out string Problem)
        {
            Problem = "";

            //Check the list of original data files in the project has some content!!
            if (this.OriginalDataFiles.Count <= 0)
            {
                Problem = "The project does not contain any data files.";
                return false;
            }

            //Check that the project data contains something!!
            if (this.ProjectData.NumMasses <= 0)
            {
                Problem = "The project does not contain any data points.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check every SRM in the project to see if those containing the isotopic systems required for the given trace element
        /// have all their isotopes defined and measured in the project.
        /// </summary>
        /// <param name="TheElement"></param>
        /// <returns></returns>
        public bool AreElementIsotopesComputedSeparatelyForTraceElement(QuantSetup TheQS, ElementSymbol TheElement, out string HelpfulMessage)
        {
            // These are the measured masses of this element only. The counts below decide whether
            // a separate per-isotope calculation is worthwhile at all.
            List<Isotope> ElementIsotopes = ProjectData.GetListOfMasses(TheElement);

            //check the easy stuff first
            //no element isotopes measured in project
            if (ElementIsotopes.Count == 0)
            {
                HelpfulMessage = "No isotopes measured for element.";
                return false;
            }

            //if only one isotope found, then we want to do a normal calc.
            if (ElementIsotopes.Count == 1)
            {
                HelpfulMessage = "Only single isotope measured for element.";
                return false;
            }

            //Only the Pb and U isotopic systems are supported.
            if (TheElement != ElementSymbol.Pb && TheElement != ElementSymbol.U)
            {
                HelpfulMessage = "Only the Pb and U isotopic systems are supported at this stage.";
                return false;
            }

            // Option in the QS to do this must be enabled for Pb or U systems.
            if (TheElement == ElementSymbol.Pb && !TheQS.QuantOptions.GetOption("QSQuant.TraceElement.ComputePbIsotopesSeparately").BooleanValue)
            {
                HelpfulMessage = "Option to calculate Pb isotopes separately is disabled.";
                return false;
            }
            if (TheElement == ElementSymbol.U && !TheQS.QuantOptions.GetOption("QSQuant.TraceElement.ComputeUIsotopesSeparately").BooleanValue)
            {
                HelpfulMessage = "Option to calculate U isotopes separately is disabled.";
                return false;
            }

            
            List<string> AllReferenceMaterials = new List<string>();
            foreach (Isotope anIso in ElementIsotopes)
            {
                QuantSetupUnit QSUnit = TheQS.GetQuantSetupUnit(anIso);
                // Isotopes that have no unit in this QS are skipped. An isotope whose unit exists
                // but has no RMs fails the whole check.
                if (QSUnit != null)
                {
                    if (QSUnit.StandardReferenceMaterials.Count <= 0)
                    {
                        HelpfulMessage = "No RMs assigned to isotope " + anIso.ToString() + ".";
                        return false;
                    }

                    for (int i = 0; i < QSUnit.StandardReferenceMaterials.Count; i++)
                    {
                        // Each RM name is collected once, even when several isotopes share it. For
                        // example, 206Pb and 207Pb both on RM "X" give the list ["X"].
                        if (!AllReferenceMaterials.Contains(QSUnit.StandardReferenceMaterials[i]))
                        {
                            AllReferenceMaterials.Add(QSUnit.StandardReferenceMaterials[i]);
                        }
                    }
                }
            }
            // This is reached when none of the element's isotopes has a QS unit, so no RM was
            // collected.
            if (AllReferenceMaterials.Count <= 0)
            {
                HelpfulMessage = "No RMs assigned to any isotopes.";
                return false;
            }

            //check all appropriate SRMs in project, and see if they have all the required isotopes defined.
            foreach (string srmName in AllReferenceMaterials)
            {
                SRM.SRM anSRM = StandardReferenceMaterials.GetByName(srmName);
                if (anSRM == null)
                {
                    HelpfulMessage = "RM \"" + srmName + "\" does not exist.";
                    return false;
                }
                IsotopeSystem anIsotopeSystem = anSRM.GetSystem(TheElement);
                if (anIsotopeSystem == null)
                {
                    HelpfulMessage = "RM \"" + srmName + "\" does not have the " + TheElement.ToString() + " system defined.";
                    return false;
                }

                // check all isotopes required in anIsotopeSystem are present in the project.
                if(!anIsotopeSystem.AreAllRequiredIsotopesInProject(this.ProjectData.ListOfMasses))
                {
                    HelpfulMessage = "Some of the required isotopes for the " + TheElement.ToString() + " system have not been measured in the project.";
                    return false;
                }

                //make sure there are no extraneous masses present in the project.
                if (anIsotopeSystem.AreExtraneousIsotopesPresentInTheProject(this.ProjectData.ListOfMasses))
                {
                    HelpfulMessage = "The project contains extraneous masses of " + TheElement.ToString() + " that are not defined in the isotopic abundance on the RM. This means that it is not possible to compute " + TheElement.ToString() + " isotope concentrations separately.";
                    return false;
                }
            }

            // if we get here, everything checks out
            HelpfulMessage = "";
            return true;
        }

        /// <summary>
        /// Does the QS require laser times to operate?
        /// </summary>
        /// <returns></returns>
        public bool LaserTimesRequired()
        { return this.QuantificationSetups.AnyDownHole(); }


        /// <summary>
        /// Performs a basic check to see if the Logbook is valid for working with.
        /// </summary>
        /// <param name="Problem"></param>
        /// <returns></returns>
        public bool LogBookOK(out string Problem)
        {
            Problem = "";

            //Check the logbook contains a list of entries
            if (this.LogBookLedger.Log.Count <= 0)
            {
                Problem = "The SampleLog does not contain any entries.";
                return false;
            }

            //confirm log book validity
            if (!this.LogBookLedger.IsLogbookValid())
            {
                Problem = "SampleLog must contain at least one standard entry.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Is U-Pb dating enabled in any of the quant setups?
        /// </summary>
        /// <returns></returns>
        public bool ProjectUsesRadiogenicDating()
        {
            return this.QuantificationSetups.AnyUPbDating();
        }

        /// <summary>
        /// Validates that all the required fields are present to perform calibrations as specified by the qs setups.
        /// </summary>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateCalibrations(out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;
            

            // need to validate each of these individually
            //first check there is some content in the calibrations
            if (!this.Calibrations.Validate(out HelpfulMessage))
            {
                // An empty or invalid calibration collection ends validation at once with Error.
                // HelpfulMessage then holds only that message, and the timeperiod, curve and
                // down-hole checks are skipped.
                return ValidationResult.Error;
            }

            string singlemessage;

            ValidationResult singleresult = ValidateCalibrationTimeperiods(out singlemessage);
            // Treat a null, empty or whitespace-only message as "nothing to report", so that only
            // real messages get joined. IsNullOrWhiteSpace already covers the IsNullOrEmpty case.
            if (!(string.IsNullOrEmpty(singlemessage) || string.IsNullOrWhiteSpace(singlemessage)))
            {
                Messages.Add(singlemessage);
            }
            // ValidationResult values are ordered by severity, so keeping the maximum means the
            // overall result is the worst of the individual checks. For example, OK then Warning
            // then OK gives Warning.
            if (singleresult > Result) { Result = singleresult; }


            singleresult = ValidateCalibrationCurves(out singlemessage);
            if (!(string.IsNullOrEmpty(singlemessage) || string.IsNullOrWhiteSpace(singlemessage)))
            {
                Messages.Add(singlemessage);
            }
            if (singleresult > Result) { Result = singleresult; }

            singleresult = ValidateDownHole(out singlemessage);
            if (!(string.IsNullOrEmpty(singlemessage) || string.IsNullOrWhiteSpace(singlemessage)))
            {
                Messages.Add(singlemessage);
            }
            if (singleresult > Result) { Result = singleresult; }

            // Messages are joined with newlines. If every check passes without a message,
            // HelpfulMessage is an empty string.
            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }


        /// <summary>
        /// Checks that the timeperiods are sensible to use for calibrations;
        /// - the samples used as calibration standards exist on the logbook.
        /// </summary>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateCalibrationTimeperiods(out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            // With no working timeperiods there is nothing to match against. This returns Error at
            // once and skips the per-SRM checks.
            if (Calibrations.WorkingTimeSpans.Count <= 0)
            {
                ValidationResult singleresult = ValidationResult.Error;
                Messages.Add("No working timeperiods for calibrations.");
                if (singleresult > Result) { Result = singleresult; }

                HelpfulMessage = string.Join(Environment.NewLine, Messages);
                return Result;
            }


            //find all calibration srms required in the quant setups.
            List<string> RequiredCalibrationSRMs = QuantificationSetups.GetAllCalibrationSRMs();
            //check that there's a calibration timeperiod on every one required
            foreach (string aSRM in RequiredCalibrationSRMs)
            {
                bool found = false;
                foreach (TimePeriod aTP in Calibrations.WorkingTimeSpans)
                {
                    // Every working timespan is expected to fall inside a logbook sample. A null
                    // Entry here would throw before the sample-type test is reached.
                    LogBookEntry Entry = LogBookLedger.GetContainingSample(aTP);
                    if (Entry.LogBookEntryType.IsA(SampleType.CalibrationStandard) && Entry.SRMName == aSRM)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // A missing timeperiod for a required calibration SRM is only a Warning. The
                    // loop carries on so that every missing SRM gets its own line.
                    ValidationResult singleresult = ValidationResult.Warning;
                    Messages.Add("No working timeperiod on calibration SRM \"" + aSRM + "\".");
                    if (singleresult > Result) { Result = singleresult; }
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }


        /// <summary>
        /// Check which calibrations in the Quant setup we need in the project, and confirms that they are present in the project.
        /// Useful for validation before starting any work, to catch dumb things like SRMs not defined on the logbook, or no calibrations defined in the current profile.
        /// </summary>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateCalibrationCurves(out string HelpfulMessage)
        {
            // No curves at all is an Error without looking at any QS. The per-QS checks below
            // would only repeat this for every QS.
            if (this.Calibrations.CalibrationList.Count <= 0)
            {
                HelpfulMessage = "No calibration curves.";
                return ValidationResult.Error;
            }

            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            // figure out what QSs we need
            List<string> RequiredQSs = this.AnalysisLog.GetAllQuantSetups();
            foreach (string aQSName in RequiredQSs)
            {
                string singlemessage;
                // All three parts are validated for each QS: trace elements, U-Pb ratios and
                // quantified ratios.
                ValidationResult singleresult = ValidateCalibrationCurves(aQSName, true, true, true, out singlemessage);
                // Each QS message is added even when it is empty. A QS that passes can therefore
                // add a blank line to the joined message.
                Messages.Add(singlemessage);
                if (singleresult > Result) { Result = singleresult; }
            }

            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }

        /// <summary>
        /// Validate trace elements, U-Pb ratios and quantified ratios.
        /// </summary>
        /// <param name="aQS_name"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateCalibrationCurves(string aQS_name, bool ValidateTraces, bool ValidateUPb, bool ValidateQR, out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            QuantSetup QS = this.QuantificationSetups.GetByName(aQS_name);
            if (QS == null)
            {
                // An unknown QS name is an Error, returned before any of the purpose-specific
                // checks run.
                HelpfulMessage = "Missing QS: \"" + aQS_name + "\"";
                return ValidationResult.Error;
            }

            if (ValidateTraces && QS.EnableTraceElementQuant)
            {
                //First, check there are some calibrations for this.
                List<CalibrationObject> ElementCalibrations = Calibrations.GetCalibrationsForQS(QS, QuantificationPurpose.TraceElementAnalysis);
                if (ElementCalibrations.Count <= 0)
                {
                    ValidationResult singleresult = ValidationResult.Error;
                    Messages.Add("Missing calibrations for trace element analysis. QS: \"" + QS.UniqueName + "\"");
                    if (singleresult > Result) { Result = singleresult; }
                }
                else
                {
                    foreach (Isotope anIso in this.ProjectData.ListOfMasses)
                    {
                        MassRatioResultKey aResultKey = new MassRatioResultKey(anIso);

                        //list the RMs required by the QS for this isotope
                        QuantSetupUnit QSUnit = QS.GetQuantSetupUnit(anIso);
                        if (QSUnit == null)
                        {
                            ValidationResult singleresult = ValidationResult.Warning;
                            Messages.Add("No quant setup unit for trace element analysis. QS: \"" + QS.UniqueName + "\", Mass: " + anIso.ToString());
                            if (singleresult > Result) { Result = singleresult; }
                            continue;
                        }
                        List<string> Required_SRMs = QSUnit.StandardReferenceMaterials;

                        //foreach RM, we then need to find all the unique laser params in which it is measured.
                        foreach (string aSRM in Required_SRMs)
                        {
                            // Laser parameters are grouped using the QS's calibration mask, and
                            // only calibration-standard entries inside the working timespans are
                            // counted. Each distinct group needs its own calibration.
                            List<LaserParams> UniqueParams = LogBookLedger.GetUniqueLaserParams(new List<SampleType>() { SampleType.CalibrationStandard }, QS.GetCalibrationsParamsMask(aResultKey), new List<string>() { aSRM }, Calibrations.WorkingTimeSpans);

                            //for each set of unique params, check we can find a calibration object for it!
                            foreach (var aParamSet in UniqueParams)
                            {
                                var PossibleCalibrations = Calibrations.GetCalibrationsForRatio(QS, aResultKey, aParamSet, QS.GetCalibrationsParamsMask(aResultKey));
                                if (PossibleCalibrations.Count <= 0)
                                {
                                    ValidationResult singleresult = ValidationResult.Error;
                                    Messages.Add("Missing calibrations for trace element analysis. QS: \"" + QS.UniqueName + "\", Mass: " + anIso.ToString() + ", SRM: " + aSRM + ", Laser Params: " + aParamSet.ToCompactString());
                                    if (singleresult > Result) { Result = singleresult; }
                                }
                                else
                                {
                                    foreach (var CObject in PossibleCalibrations)
                                    {
                                        // A calibration that matches the key and the laser params
                                        // but belongs to a different SRM does not count. It is
                                        // reported the same way as a missing calibration.
                                        if (CObject.StandardReferenceMaterial != aSRM) 
                                        {
                                            ValidationResult singleresult = ValidationResult.Error;
                                            Messages.Add("Missing calibrations for trace element analysis. QS: \"" + QS.UniqueName + "\", Mass: " + anIso.ToString() + ", SRM: " + aSRM + ", Laser Params: " + aParamSet.ToCompactString());
                                            if (singleresult > Result) { Result = singleresult; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // now check the U-Pb ratios if appropiate
            if (ValidateUPb && QS.EnableUPbDating && QS.UPbDatingOptions.GetRatiosToQuantify().Count > 0)
            {
                //first we need to get all the calibrations for the desired t-i
                List<CalibrationObject> AllCalibrations = Calibrations.GetCalibrationsForQS(QS, QuantificationPurpose.UPbDating);
                if (AllCalibrations.Count <= 0)
                {
                    ValidationResult singleresult = ValidationResult.Error;
                    Messages.Add("No calibrations for UPb dating. QS: \"" + QS.UniqueName + "\"");
                    if (singleresult > Result) { Result = singleresult; }
                }
                else
                {
                    foreach (RadiogenicRatio aRatio in QS.UPbDatingOptions.GetRatiosToQuantify())
                    {
                        MassRatioResultKey aResultKey = new MassRatioResultKey(aRatio);

                        //we just need to check for the laser params of the srm for this ratio.
                        //foreach RM, we then need to find all the unique laser params in which it is measured.
                        List<LaserParams> UniqueParams = LogBookLedger.GetUniqueLaserParams(new List<SampleType>() { SampleType.CalibrationStandard }, QS.GetCalibrationsParamsMask(aResultKey), new List<string>() { aRatio.SRMName }, Calibrations.WorkingTimeSpans);

                        //for each set of unique params, check we can find a calibration object for it!
                        foreach (var aParamSet in UniqueParams)
                        {
                            var PossibleCalibrations = Calibrations.GetCalibrationsForRatio(QS, aResultKey, aParamSet, QS.GetCalibrationsParamsMask(aResultKey));
                            if (PossibleCalibrations.Count <= 0)
                            {
                                ValidationResult singleresult = ValidationResult.Error;
                                Messages.Add("Missing calibrations for UPb ratio. QS: \"" + QS.UniqueName + "\", Ratio: " + aRatio.Name + ", SRM: " + aRatio.SRMName + ", Laser Params: " + aParamSet.ToCompactString());
                                if (singleresult > Result) { Result = singleresult; }
                            }
                            else
                            {
                                foreach (var CObject in PossibleCalibrations)
                                {
                                    if (CObject.StandardReferenceMaterial != aRatio.SRMName)
                                    {
                                        ValidationResult singleresult = ValidationResult.Error;
                                        Messages.Add("Missing calibrations for UPb ratio. QS: \"" + QS.UniqueName + "\", Mass: " + aRatio.Name + ", SRM: " + aRatio.SRMName + ", Laser Params: " + aParamSet.ToCompactString());
                                        if (singleresult > Result) { Result = singleresult; }
                                    }
                                }
                            }
                        }

                    }
                }
            }

            //arbitrary quantified ratios are similar
            if (ValidateQR && QS.EnableQuantRatios && QS.RatiosToQuantify.Ratios.Count > 0)
            {
                //first we need to get all the calibrations for the desired t-i
                List<CalibrationObject> AllCalibrations = Calibrations.GetCalibrationsForQS(QS, QuantificationPurpose.QuantifiedRatios);
                if (AllCalibrations.Count <= 0)
                {
                    ValidationResult singleresult = ValidationResult.Error;
                    Messages.Add("Missing calibrations for quantified ratios. QS: \"" + QS.UniqueName + "\"");
                    if (singleresult > Result) { Result = singleresult; }
                }
                else
                {
                    foreach (QuantifiedRatio AQR in QS.RatiosToQuantify.Ratios)
                    {
                        MassRatioResultKey aResultKey = new MassRatioResultKey(AQR);

                        //these ones use any number of RMs, so we need to get the params foreach RM
                        foreach (string aSRM in AQR.StandardReferenceMaterials)
                        {
                            List<LaserParams> UniqueParams = LogBookLedger.GetUniqueLaserParams(new List<SampleType>() { SampleType.CalibrationStandard }, QS.GetCalibrationsParamsMask(aResultKey), new List<string>() { aSRM }, Calibrations.WorkingTimeSpans);

                            //for each set of unique params, check we can find a calibration object for it!
                            foreach (var aParamSet in UniqueParams)
                            {
                                var PossibleCalibrations = Calibrations.GetCalibrationsForRatio(QS, aResultKey, aParamSet, QS.GetCalibrationsParamsMask(aResultKey));
                                if (PossibleCalibrations.Count <= 0)
                                {
                                    ValidationResult singleresult = ValidationResult.Error;
                                    Messages.Add("Missing calibrations for quantified ratio. QS: \"" + QS.UniqueName + "\", Ratio: " + AQR.Name + ", SRM: " + aSRM + ", Laser Params: " + aParamSet.ToCompactString());
                                    if (singleresult > Result) { Result = singleresult; }
                                }
                                else
                                {
                                    foreach (var CObject in PossibleCalibrations)
                                    {
                                        if (CObject.StandardReferenceMaterial != aSRM)
                                        {
                                            ValidationResult singleresult = ValidationResult.Error;
                                            Messages.Add("Missing calibrations for quantified ratio. QS: \"" + QS.UniqueName + "\", Mass: " + AQR.Name + ", SRM: " + aSRM + ", Laser Params: " + aParamSet.ToCompactString());
                                            if (singleresult > Result) { Result = singleresult; }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }

        /// <summary>
        /// Validates all QSs in the project for common lead correction.
        /// </summary>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateCommonLead(out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            string singlemessage = "";
            ValidationResult singleresult = ValidationResult.OK;

            foreach (QuantSetup aQS in this.QuantificationSetups.QuantSetups)
            {
                singleresult = ValidateCommonLead(aQS, out singlemessage);
                //check whether the test failed or not
                if (singleresult != ValidationResult.OK)
                {
                    Messages.Add(singlemessage);
                    if (singleresult > Result) { Result = singleresult; }
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }

        /// <summary>
        /// Validates the aQS
        /// </summary>
        /// <param name="aQS"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateCommonLead(QuantSetup aQS, out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            string singlemessage = "";
            ValidationResult singleresult = ValidationResult.OK;

            // Nothing is checked for a QS that removes no common lead, and it returns OK with an
            // empty message.
            if (aQS.UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
            {
                singleresult = aQS.UPbDatingOptions.ValidateCommonLead(this.CurrentWorkingProfile, this, out singlemessage);
                //check whether the test failed or not
                if (singleresult != ValidationResult.OK)
                {
                    Messages.Add(singlemessage);
                    if (singleresult > Result) { Result = singleresult; }
                }

                //chekc the project also.
                if (!this.CommonLead.CheckCommonLeadRemoval(aQS))
                {
                    singlemessage = "Common lead not yet removed from project data.";
                    singleresult = ValidationResult.Error;
                    Messages.Add(singlemessage);
                    if (singleresult > Result) { Result = singleresult; }
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }

        /// <summary>
        /// Validates all QSs in the project for down-hole fractionation correction.
        /// </summary>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateDownHole(out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            string singlemessage = "";
            ValidationResult singleresult = ValidationResult.OK;

            // This checks every QS defined in the project, not just those named in the analysis
            // log.
            foreach (QuantSetup aQS in this.QuantificationSetups.QuantSetups)
            {
                singleresult = ValidateDownHole(aQS, out singlemessage);
                //check whether the test failed or not
                if (singleresult != ValidationResult.OK)
                {
                    Messages.Add(singlemessage);
                    if (singleresult > Result) { Result = singleresult; }
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, Messages);
            return Result;
        }
    }
}
