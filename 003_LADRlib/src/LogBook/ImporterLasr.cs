using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace LADRlib.LogBook
{
    /// <summary>
    /// Provides consistency-checked meta-information for non-core-info in the importer lists.
    /// </summary>
    public class ImporterMeta
    {
        /// <summary>This log data contains detailed timestamps</summary>
        public bool ContainsTimestamps = false;

        /// <summary>This log data contains sample-type information</summary>
        public bool ContainsSampleTypes = false;

        /// <summary>This log data contains quant-name information</summary>
        public bool ContainsQuantNames = false;

        /// <summary>This log data contains data-identifier information</summary>
        public bool ContainsDataIdents = false;

        /// <summary>This log data contains ablation metadata</summary>
        public bool ContainsLaserParameters = false;

        /// <summary>This log data contains ablation geometry information</summary>
        public bool ContainsLaserGeometry = false;




        /// <summary>This format is used to convert string-based timestamps into parsed times.</summary>
        public string TimeStampFormat = "";

        /// <summary>Multiplied with any reported repetition rate so that the reported rep rate is units of Hertz.</summary>
        public double FactorRepRate = 1.0;

        /// <summary>Multiplied with any reported spot-size so that the reported spot size is units of microns.</summary>
        public double FactorSpotSize = 1.0;

        /// <summary>Multiplied with any reported fluence so that the fluency is reported in units of J / cm2.</summary>
        public double FactorFluence = 1.0;

        /// <summary>Multiplied with any reported energy so that the energy is reported in units of mJ.</summary>
        public double FactorEnergy = 1.0;

        /// <summary>Multiplied with any reported scan-rate so that the rate is units of microns per second.</summary>
        public double FactorScanRate = 1.0;

        /// <summary>A reference time for all times in the list of ablation events (usually the log-file start-time)</summary>
        public DateTime ReferenceTimeForLog = DateTime.MinValue;
    }

    /// <summary>
    /// Provides access to the details of a single ablation’s metadata
    /// </summary>
    public class ImporterAblation
    {
        /// <summary>This ablation started at this time.  Format is specified in the meta-information.</summary>
        public string AblationStartTime;
        
        /// <summary>This ablation ended at this time.  Format is specified in the meta-information.</summary>
        public string AblationEndTime;

        /// <summary>
        /// The type of ablation. Must exactly match the slection in LaserParams (this souldn’t be left to match on user input).
        /// Blank if not determined.
        /// </summary>
        public string AblationType;

        /// <summary>
        /// The ablation’s laser was repeated at this rate. Blank if not determined.
        /// </summary>
        public string RepRate;

        /// <summary>
        /// The ablation laser moved at this speed, as determiend by the ablation-type. Blank if not determined.
        /// </summary>
        public string ScanRate;

        /// <summary>
        /// The ablation laser was set to deliver this fluence on each laser shot. Blank if not determined.
        /// </summary>
        public string IntendedFluence;

        /// <summary>
        /// The ablation laser delivered this fluence on each laser shot, as reported from a sensor. Blank if not determined.
        /// </summary>
        public string RecordedFluence;

        /// <summary>
        /// The ablation laser was set to deliver this energy on each laser shot. Blank if not determined.
        /// </summary>
        public string IntendedEnergy;

        /// <summary>
        /// The ablation laser delivered this energy on each laser shot, as reported from a sensor. Blank if not determined.
        /// </summary>
        public string RecordedEnergy;
        
        /// <summary>
        /// The ablation-spot produced by the laser had this size. Blank if not determined.
        /// </summary>
        public string SpotSize;

        /// <summary>
        /// Each list-item defines the intended position of the ablation
        /// </summary>
        public List<string> Vertexes = new List<string>();


        /// <summary>
        /// Returns a copy of the object.
        /// </summary>
        public ImporterAblation Clone()
        {
            // Vertexes gets a new list so the clone can change its geometry without affecting the
            // source; the strings are immutable and are shared.
            return new ImporterAblation()
            {
                AblationStartTime=this.AblationStartTime,
                AblationEndTime=this.AblationEndTime,
                RepRate=this.RepRate,
                ScanRate=this.ScanRate,
                IntendedFluence=this.IntendedFluence,
                RecordedFluence=this.RecordedFluence,
                IntendedEnergy=this.IntendedEnergy,
                RecordedEnergy=this.RecordedEnergy,
                SpotSize=this.SpotSize,
                AblationType=this.AblationType,
                Vertexes= new List<string>(this.Vertexes)
            };
        }
    }

    /// <summary>
    /// Provides access to the details of a single log entry produced by the mass-spec.
    /// This record shows all details known to exist in the log file of all ablation systems,
    /// this class attempts to provide a "unified view" of the data.
    /// </summary>
    public class ImporterEntry
    {
        /// <summary>
        /// A data-ident for this log-entry.
        /// </summary>
        public string DataIdent;

        /// <summary>
        /// Sample-info that came with the mass-spec file.
        /// </summary>
        public string SampleName;

        /// <summary>
        /// Sample-type information that came with the mass-spec file.
        /// </summary>
        public string SampleType;

        /// <summary>
        /// Quant-name information that came with the mass-spec file.
        /// </summary>
        public string QuantName;

        /// <summary>
        /// Event happened at this time.  Format is specified in the meta-information.
        /// This is the time of this ablation, and is usually the start-time for the entire ablation event.
        /// </summary>
        public string StartTime;

        /// <summary>This ablation’s start-time is based on this type of time-capture</summary>
        public StartTimeType TypeOfStartTime = StartTimeType.Guess;

        /// <summary>
        /// This ablation ended at this time - not necessarilly when the laser stopped, just when PART II or III of
        /// the export occurred. This is almost the laser-off-time but not guaranteed to be so.
        /// Format is specified in the meta-information.
        /// </summary>
        public string EndTime;

        /// <summary>This ablation’s end-time is based on this type of time-capture</summary>
        public EndTimeType TypeOfEndTime = EndTimeType.Guess;

        /// <summary>
        /// This ablation event was described with this comment.
        /// </summary>
        public string Comment;

        /// <summary>
        /// Each line describes parameters for a single ablation,
        /// (list of laser-alone that is on, followed by the XY stage movement making the ablation, followed by dwell)
        /// Can be empty.
        /// </summary>
        public List<ImporterAblation> Ablations = new List<ImporterAblation>();


        /// <summary>
        /// Obtains the last ablation item from the list of ablation events
        /// </summary>
        /// <returns>The laser ablation type.</returns>
        public ImporterAblation GetAblation()
        {
            if (Ablations.Count <= 0)
                return null;
            else
                return Ablations.Last();
        }
        

        /// <summary>
        /// Parses laser-ablation parameters from the StepParameters fields, consistency-checks them
        /// and returns an instance.
        /// </summary>
        /// <returns>The instance of laser ablations.</returns>
        public LaserParams ParsedLaserParams(ImporterMeta LogMeta)
        {
            LaserParams LaserInfo = new LaserParams();
            ImporterAblation LogAblation = GetAblation();

            if (LogAblation == null)
                return LaserInfo;

            // Parse failures give NaN, and NaN times a factor stays NaN, so a missing spot size or
            // rep rate becomes NaN, not zero.
            LaserInfo.SpotSize = LogMeta.FactorSpotSize * ParseDoubleValue(CleanUpSpotSizeString(LogAblation.SpotSize));
            LaserInfo.RepRate = LogMeta.FactorRepRate * ParseDoubleValue(CleanUpNumericString(LogAblation.RepRate));

            // Fill in fluence or energy (fluence priority)
            double IntendedFluence = ParseDoubleValue(CleanUpNumericString(LogAblation.IntendedFluence));
            double IntendedEnergy = ParseDoubleValue(CleanUpNumericString(LogAblation.IntendedEnergy));
            double RecordedFluence = ParseDoubleValue(CleanUpNumericString(LogAblation.RecordedFluence));
            double RecordedEnergy = ParseDoubleValue(CleanUpNumericString(LogAblation.RecordedEnergy));
            // The order is intended fluence, intended energy, recorded fluence, recorded energy.
            // Energy is scaled by FactorEnergy but stored in Fluence, so Fluence can hold an
            // energy value. The single '&' evaluates all three tests, and a zero or negative value
            // moves on to the next source.
            if (!double.IsNaN(IntendedFluence) & !double.IsInfinity(IntendedFluence) & IntendedFluence > 0)
                LaserInfo.Fluence = LogMeta.FactorFluence * IntendedFluence;
            else if (!double.IsNaN(IntendedEnergy) & !double.IsInfinity(IntendedEnergy) & IntendedEnergy > 0)
                LaserInfo.Fluence = LogMeta.FactorEnergy * IntendedEnergy;
            else if (!double.IsNaN(RecordedFluence) & !double.IsInfinity(RecordedFluence) & RecordedFluence > 0)
                LaserInfo.Fluence = LogMeta.FactorFluence * RecordedFluence;
            else if (!double.IsNaN(RecordedEnergy) & !double.IsInfinity(RecordedEnergy) & RecordedEnergy > 0)
                LaserInfo.Fluence = LogMeta.FactorEnergy * RecordedEnergy;

            // Fill in ablation-type
            if (!string.IsNullOrEmpty(LogAblation.AblationType))
            {
                // Unknown or blank modes leave TypeOfAblation at whatever LaserParams sets by
                // default.
                string mode = LogAblation.AblationType.Trim().ToLowerInvariant();
                if (mode == "path" || mode == "scan" || mode == "line")
                    LaserInfo.TypeOfAblation = LaserAblationType.Line;
                else if (mode == "map")
                    LaserInfo.TypeOfAblation = LaserAblationType.Map;
                else if (mode == "spot")
                    LaserInfo.TypeOfAblation = LaserAblationType.Spot;
                else
                    LaserInfo.TypeOfAblation = LaserAblationType.Unknown;
            }

            // Fill in scan-rate for map or scan.
            if (LaserInfo.TypeOfAblation == LaserAblationType.Line | LaserInfo.TypeOfAblation == LaserAblationType.Map)
                LaserInfo.ScanRate = LogMeta.FactorScanRate * ParseDoubleValue(CleanUpNumericString(LogAblation.ScanRate));
            // Done.
            return LaserInfo;
        }



        /// <summary>
        /// Parses laser-ablation geometry from the StepParameters fields, consistency-checks them
        /// and returns an instance.
        /// </summary>
        /// <returns>The instance of laser-ablation geometry.</returns>
        public LaserGeometry ParsedLaserGeometry(ImporterMeta LogMeta)
        {
            LaserGeometry LaserGeom = new LaserGeometry();
            ImporterAblation LogAblation = GetAblation();

            if (LogAblation == null)
                return LaserGeom;

            // Get the vertices from the step-file
            LaserGeom.InitialisePoints(LogAblation.Vertexes.Count);
            for (int i = 0; i < LogAblation.Vertexes.Count; i++)
                if (!LaserGeom.SetPoint(i, LogAblation.Vertexes[i]))
                    return new LaserGeometry();

            // Done.
            return LaserGeom;
        }

        /// <summary>
        /// Returns a parsed start-time from the current selection
        /// </summary>
        /// <returns>Time associated with this ablation step.</returns>
        public DateTime ParsedStartTime(string TimeStampFormat)
        {
            return ParseTimeValue(StartTime, TimeStampFormat);
        }

        /// <summary>
        /// Return a parsed end-time from the step-details.
        /// DateTime.MinValue when not available.
        /// </summary>
        /// <returns>Time associated with this ablation step.</returns>
        public DateTime ParsedEndTime(string TimeStampFormat)
        {
            return ParseTimeValue(EndTime, TimeStampFormat);
        }

        /// <summary>
        /// Return a parsed ablation start-time from the step-details.
        /// DateTime.MinValue when not available.
        /// </summary>
        /// <returns>Time associated with this ablation step.</returns>
        public DateTime ParsedAblationStartTime(string TimeStampFormat)
        {
            // GetAblation is called twice; both calls return the same last item because nothing
            // changes in between.
            if (GetAblation() == null)
                return DateTime.MinValue;

            return ParseTimeValue(GetAblation().AblationStartTime, TimeStampFormat);
        }

        /// <summary>
        /// Return a parsed end-time from the step-details.
        /// DateTime.MinValue when not available.
        /// </summary>
        /// <returns>Time associated with this ablation step.</returns>
        public DateTime ParsedAblationEndTime(string TimeStampFormat)
        {
            if (GetAblation() == null)
                return DateTime.MinValue;

            return ParseTimeValue(GetAblation().AblationEndTime, TimeStampFormat);
        }

        /// <summary>
        /// Returns a copy of the object.
        /// </summary>
        public ImporterEntry Clone()
        {
            ImporterEntry o = new ImporterEntry();
            
            o.DataIdent = DataIdent;
            o.SampleName = SampleName;
            o.SampleType = SampleType;
            o.QuantName = QuantName;
            o.StartTime = StartTime;
            o.TypeOfStartTime = TypeOfStartTime;
            o.EndTime = EndTime;
            o.TypeOfEndTime = TypeOfEndTime;
            o.Comment = Comment;

            foreach (ImporterAblation A in Ablations)
                o.Ablations.Add(A.Clone());

            return o;
        }

        #region Helpers

        /// <summary>
        /// Determines if the DateTime is filled-in and can be parsed.
        /// </summary>
        public bool TimingIsPresentAndCorrect(string TimeStampFormat)
        {
            // zero length
            if (string.IsNullOrEmpty(StartTime))
                return false;

            // zero length
            if (string.IsNullOrEmpty(EndTime))
                return false;

            // failed parse
            if (ParsedStartTime(TimeStampFormat) == DateTime.MinValue)
                return false;

            // failed parse
            if (ParsedEndTime(TimeStampFormat) == DateTime.MinValue)
                return false;

            // has timing
            return true;
        }

        /// <summary>
        /// Check that the importer entry provided useful values.
        /// </summary>
        public bool Validate(out string ErrorMessage)
        {
            // Times are not checked here; entries with missing or unparseable times pass.
            if (Ablations.Count <= 0)
            {
                ErrorMessage = "Unable to identify ablation start and stop.";
                return false;
            }

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Returns a parsed datetime from the specified datetime string
        /// </summary>
        private DateTime ParseTimeValue(string Value, string TimeStampFormat)
        {
            try
            {
                // AllowWhiteSpaces tolerates padding around CSV cells. A null value or a format
                // mismatch throws and is caught below.
                DateTime D = DateTime.ParseExact(Value, TimeStampFormat, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
                return D;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Cleans up a spot-size string, keeping only the first dimension.
        /// </summary>
        private string CleanUpSpotSizeString(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                return "";

            // try a x a - just get the first number
            string[] Parts = Value.Split(new char[] { 'x', '×' });
            return CleanUpNumericString(Parts[0]);
        }

        /// <summary>
        /// Replaces every character that is not part of a number with a space.
        /// </summary>
        private string CleanUpNumericString(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                return "";

            // Remove everything but digits...
            return Regex.Replace(Value, "[^\\d\\.\\,\\-]", " ");
        }

        /// <summary>
        /// Parses a number from the string; NaN when it cannot be parsed.
        /// </summary>
        private double ParseDoubleValue(string Value)
        {
            double V;
            // NaN, not zero, marks a failed parse, so callers test with double.IsNaN.
            if (Misc.Parsing.TryParseDouble(Value, out V))
                return V;
            else
                return double.NaN;
        }

        #endregion
    }
}
