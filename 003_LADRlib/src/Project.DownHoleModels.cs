using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Imaging;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Plotting;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Processing.Overlaps;
using LADRlib.Processing.Spikes;
using LADRlib.Util;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static LADRlib.Util.ModularOptions;

namespace LADRlib {
    public partial class Project {

        /// <summary>
        /// Class to hold the status of the project with regards to readiness for a computation and whether and to what level the project is compromised.
        /// Is used for the interface graphics.
        /// </summary>
        public class ProjectStatus {
            /// <summary>
            /// Plain flags pair with a problem text. Validation-based items count as OK only below
            /// Warning.
            /// </summary>
            public bool Validate;
            public string Validate_Problem;

            public bool DataOK;
            public string DataOK_Problem;

            public bool LogBookOK;
            public string LogBookOK_Problem;

            public LADRlib.Misc.ValidationResult LaserTimes_Validation;
            public string LaserTimes_Message;
            /// <summary>
            /// OK only when the validation result is below Warning, so a warning already
            /// blocks computing.
            /// </summary>
            public bool LaserTimesOK { get { return LaserTimes_Validation < LADRlib.Misc.ValidationResult.Warning; } }

            public LADRlib.Misc.ValidationResult AnalysisLog_Validation;
            public string AnalysisLog_Message;
            public bool AnalysisLogOK { get { return AnalysisLog_Validation < LADRlib.Misc.ValidationResult.Warning; } }

            public bool BackgroundsOK;
            public string BackgroundsOK_Problem;

            public LADRlib.Misc.ValidationResult QuantificationSetups_Validation;
            public string QuantificationSetups_Message;
            public bool QuantificationSetupsOK { get { return QuantificationSetups_Validation < LADRlib.Misc.ValidationResult.Warning; } }

            public LADRlib.Misc.ValidationResult Calibrations_Validation;
            public string Calibrations_Message;
            public bool CalibrationsOK { get { return Calibrations_Validation < LADRlib.Misc.ValidationResult.Warning; } }

            /// <summary>
            /// Every check must pass before computing. ReadyToCompute_Problem lists the messages of
            /// the failing ones.
            /// </summary>
            public bool ReadyToCompute { get { return Validate && DataOK && AnalysisLogOK && QuantificationSetupsOK && LogBookOK && CalibrationsOK && BackgroundsOK && LaserTimesOK; } }
            public string ReadyToCompute_Problem {
                get {
                    List<string> Problems = new List<string>();
                    if (!Validate) Problems.Add(Validate_Problem);
                    if (!DataOK) Problems.Add(DataOK_Problem);
                    if (!AnalysisLogOK) Problems.Add(AnalysisLog_Message);
                    if (!QuantificationSetupsOK) Problems.Add(QuantificationSetups_Message);
                    if (!LogBookOK) Problems.Add(LogBookOK_Problem);
                    if (!CalibrationsOK) Problems.Add(Calibrations_Message);
                    if (!BackgroundsOK) Problems.Add(BackgroundsOK_Problem);
                    if (!LaserTimesOK) Problems.Add(LaserTimes_Message);
                    // Problems are joined one per line, and the result is an empty string when
                    // everything passes.
                    if (Problems.Count > 0) return string.Join(Environment.NewLine, Problems.ToArray()); else return "";
                }
            }
        }

        /// <summary>
        /// Class is used to block certain actions when recomputing the project. Is useful when the user manually changes some things and doesn't want it reset on computation.
        /// </summary>
        public class AutoProjectActionMask {
            /// <summary>
            /// Both actions run by default, so a recompute resets them unless they are masked off.
            /// </summary>
            public bool CopyQuantFromProfile = true;
            public bool ResetDataViews = true;
        }

        public enum AnalysisFillDownTypes {
            Everything = 0,
            IS_Composition = 1,
            QuantSetup = 2,
            AnalysisName = 3,
            IntegrationPeriods = 4,
            IntegrationDuration = 5,
            Comment = 6
        }

        /// <summary>
        /// The numbers run from the broadest clearance to the narrowest.
        /// </summary>
        public enum CacheClearanceLevel {
            Everything = 1,
            Backgrounds = 2,
            Calibrations = 3,
            Results = 4,
            BareMinimum = 5
        }

        public enum DataFilterAction {
            Remove = 0,
            NaN = 1,
            Zero = 2
        }

        public delegate DialogResult ShowPopupDelegate(string Message, string Title, MessageBoxButtons Buttons, MessageBoxIcon Icon);

        public enum SpikeResetAction {
            None = 0,
            UndoAndReset = 1,
            ResetOnly = 2
        }

        #region "Normalised data methods"
        /// <param name="MassA">The cleanup version for mass A</param>
        /// <param name="MassB">The cleanup version for mass B</param>
        /// <param name="Ratio">The cleanup version for ratio. If there is any version other than None specified, one should make sure that both Manual_LevelA and Manual_LevelB are None.</param>
        public CleanUpRatioOptions GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion MassA, RawDataCleanUpVersion MassB, RatioCleanUpVersion Ratio, QuantSetup QS) {
            CleanUpRatioOptions CurrentOptions = new CleanUpRatioOptions();
            CurrentOptions.MassACleanUp = GetDefaultRawDataCleanUpOptions(MassA, QS);
            CurrentOptions.MassBCleanUp = GetDefaultRawDataCleanUpOptions(MassB, QS);

            // Only v1 and v2 have ratio-level clean-up. Any other version leaves the ratio
            // clean-up at its default, while the per-mass settings still apply.
            switch (Ratio) {
                case RatioCleanUpVersion.v1:
                    double RejectionThreshold = QS.QuantOptions.GetOption("CleanUp.001.RejectionThreshold").DoubleValue;
                    double StdDevMultiplier = QS.QuantOptions.GetOption("CleanUp.001.StdDevMultiplier").DoubleValue;
                    // This threshold comes from the project options, unlike the others, which come
                    // from the quantification setup.
                    double Sig3_MinSignalError = this.Options.GetOption("SpikeRemoval.001.Level3.Signal.MinSignalError").DoubleValue;
                    // Sample break points are passed so that clean-up does not run across sample
                    // boundaries.
                    CurrentOptions.SetRatioVersion1(RejectionThreshold, StdDevMultiplier, Sig3_MinSignalError, this.LogBookLedger.GetSampleBreakPoints());
                    break;
                case RatioCleanUpVersion.v2:
                    int NumPasses = QS.QuantOptions.GetOption("CleanUp.002.NumCleanUpPasses").IntegerValue;
                    double MinSigError = QS.QuantOptions.GetOption("CleanUp.002.MinSignalError").DoubleValue;
                    double SigCleanThresh = QS.QuantOptions.GetOption("CleanUp.002.SignalCleanUpThreshold").DoubleValue;
                    CurrentOptions.SetRatioVersion2(NumPasses, SigCleanThresh, MinSigError, this.LogBookLedger.GetSampleBreakPoints());
                    break;
                default:
                    break;
            }
            return CurrentOptions;
        }
        /// <param name="Version">The cleanup version in question (just for a raw data statistic)</param>
        /// <param name="QS">The quantification setup, which tells whether cps cutoffs are used etc.</param>
        public CleanUpRawSignalOptions GetDefaultRawDataCleanUpOptions(RawDataCleanUpVersion Version, QuantSetup QS) {
            switch (Version) {
                case RawDataCleanUpVersion.None:
                    return CleanUpSignalOptionFactory.NewRawVersionNone();
                case RawDataCleanUpVersion.v0:
                    return CleanUpSignalOptionFactory.NewRawVersion0();
                case RawDataCleanUpVersion.v1:
                    double RejectionThreshold = QS.QuantOptions.GetOption("CleanUp.001.RejectionThreshold").DoubleValue;
                    double StdDevMultiplier = QS.QuantOptions.GetOption("CleanUp.001.StdDevMultiplier").DoubleValue;
                    double Sig3_MinSignalError = this.Options.GetOption("SpikeRemoval.001.Level3.Signal.MinSignalError").DoubleValue;
                    return CleanUpSignalOptionFactory.NewRawVersion1(RejectionThreshold, StdDevMultiplier, Sig3_MinSignalError, this.LogBookLedger.GetSampleBreakPoints());
                case RawDataCleanUpVersion.v2: {
                        int NumPasses = QS.QuantOptions.GetOption("CleanUp.002.NumCleanUpPasses").IntegerValue;
                        double MinSigError = QS.QuantOptions.GetOption("CleanUp.002.MinSignalError").DoubleValue;
                        double SigCleanThresh = QS.QuantOptions.GetOption("CleanUp.002.SignalCleanUpThreshold").DoubleValue;
                        return CleanUpSignalOptionFactory.NewRawVersion2(NumPasses, SigCleanThresh, MinSigError, this.LogBookLedger.GetSampleBreakPoints());
                    }
                default:
                    // Unknown versions fall back to no clean-up rather than throwing.
                    return CleanUpSignalOptionFactory.NewRawVersionNone();
            }
        }
        /// <summary>
        /// Action of getting a normalised data list. If DownHoleFractionationCorrections are enabled then it will first check if the cache has the model from prior, otherwise it will compute the uncorrected data, the model (if its available), then the corrected data and store all of it.
        /// The cache always gets the raw uncorrected data if its processing.
        /// </summary>
        public List<NormDataPoint> GetCorrectedNormDataList(QuantSetup QS, Isotope ElementA, Isotope ElementB, TimePeriod Span, QuantificationPurpose ModelType, ProxyRatio Proxies, out GetDataErrorType ErrorMessage) {

            ErrorMessage = GetDataErrorType.None;
            CleanUpRatioOptions CleanUpOptions = this.GetNormCleanUpOptionsForQuantification(QS, ElementA, ElementB, ModelType, Span);

            // The model fetch below already repeats the span and laser-time checks. The same
            // checks run again per data point span in CorrectNormDataListFromModel.
            if (this.IsDownHoleCorrectionEnabledForQuantification(QS, ElementA, ElementB, ModelType)) {

                DownHoleFractModel aDHFM = this.GetDownHoleModel(QS, ElementA, ElementB, Span, ModelType, out ErrorMessage);
                // A null model with no error means correction is not applicable for this pair or
                // setup, for example when A equals B or the correction is switched off. In that
                // case the call carries on with a null model, and the data is returned
                // uncorrected.
                if (aDHFM == null && ErrorMessage != GetDataErrorType.None) {
                    return new List<NormDataPoint>();

                }

                return this.GetCorrectedNormDataListFromModel(ElementA, ElementB, Span, aDHFM, Proxies, CleanUpOptions, QS.Interferences, QS.GetDataViewKey(ModelType), out ErrorMessage);


            } else {
                return GetNormDataList(ElementA, ElementB, Span, CleanUpOptions, Proxies, QS.Interferences, QS.GetDataViewKey(ModelType));
            }

        }
        /// <summary>
        /// The method to get a Corrected List of Normalised Ratio data from the actual signals and DownHole Model etc. 
        /// Checks cache if available.
        /// </summary>
        public List<NormDataPoint> CorrectedNormDataList(QuantSetup QS, Isotope ElementA, Isotope ElementB, TimePeriod Span, QuantificationPurpose ModelType,ProxyRatio Proxies, out GetDataErrorType ErrorMessage) {
            ErrorMessage = GetDataErrorType.None;
            CleanUpRatioOptions CleanUpOptions = this.GetNormCleanUpOptionsForQuantification(QS, ElementA, ElementB, ModelType, Span);

            if (this.IsDownHoleCorrectionEnabledForQuantification(QS, ElementA, ElementB, ModelType)) {

                DownHoleFractModel aDHFM = this.GetDownHoleModel(QS, ElementA, ElementB, Span, ModelType, out ErrorMessage);
                if (aDHFM == null && ErrorMessage != GetDataErrorType.None) {
                    return new List<NormDataPoint>();

                }

                return this.GetCorrectedNormDataListFromModel(ElementA, ElementB, Span, aDHFM, Proxies, CleanUpOptions, QS.Interferences, QS.GetDataViewKey(ModelType), out ErrorMessage);


            } else {
                return GetNormDataList(ElementA, ElementB, Span, CleanUpOptions, Proxies, QS.Interferences, QS.GetDataViewKey(ModelType));
            }

        }
        /// <summary>
        /// The method to get a Corrected List of Normalised Ratio data from a pre-existing mode on the range of the normdata. 
        /// Checks cache if available.
        /// </summary>
        public List<NormDataPoint> GetCorrectedNormDataListFromModel(Isotope ElementA, Isotope ElementB, TimePeriod Span, DownHoleFractModel aDHFM, ProxyRatio Proxies, CleanUpRatioOptions CleanUpOptions, QuantOverlaps Interferences, DataViewKey DataViewKey, out GetDataErrorType ErrorMessage) {

            ErrorMessage = GetDataErrorType.None;
            //Check NormDataCache:
            List<NormDataPoint> CachedResult = this.NormDataCache.CheckAndGet_NormalisedData(ElementA, ElementB,new List<TimePeriod> { Span }, CleanUpOptions, aDHFM,Proxies,Interferences, DataViewKey);
            if (CachedResult != null) return CachedResult;

            List<NormDataPoint> UncorrectedNormData = GetNormDataList(ElementA, ElementB, Span, CleanUpOptions, Proxies, Interferences, DataViewKey);
            List<NormDataPoint> ReturnData = this.CorrectNormDataListFromModel(UncorrectedNormData, aDHFM, out ErrorMessage);
            // On any correction error an empty list is returned and nothing is cached. A later
            // call with the same keys will therefore retry the whole computation.
            if(ErrorMessage!=GetDataErrorType.None) {
                //part of this is kinda redundant but it seems nonsensical to store pre-correction data in memory.
                return new List<NormDataPoint>();
            }
            // Only the corrected data is stored under the model key. The uncorrected data comes
            // from GetNormDataList, which has its own caching path.
            this.NormDataCache.Set_NormalisedData(ElementA, ElementB, new List<TimePeriod> { Span }, CleanUpOptions, aDHFM, Proxies,Interferences, ReturnData, DataViewKey);
            return ReturnData;

        }

        /// <summary>
        /// Dumb function, applies the DSF Model to the normalised 
        /// </summary>
        List<NormDataPoint> CorrectNormDataListFromModel(List<NormDataPoint> NormData, DownHoleFractModel aDHFM, out GetDataErrorType ErrorMessage) {
            ErrorMessage = GetDataErrorType.None;
            if (NormData == null) { ErrorMessage = GetDataErrorType.None; return new List<NormDataPoint>(); }
            if (NormData.Count <= 0) { ErrorMessage = GetDataErrorType.None; return new List<NormDataPoint>(); }
            // With no model or no fit, the data is returned unchanged and no error is set. Callers
            // therefore cannot tell this apart from a successful correction.
            if (aDHFM == null || aDHFM.TotalFit == null) { ErrorMessage = GetDataErrorType.None; return NormData; } //check if data falls within model validity period.

            // The span runs from the first to the last point, so the points are assumed to be in
            // time order. If they are not, the span check below tests the wrong interval.
            TimePeriod ActualDataTimespan = new TimePeriod(NormData[0].TimePoint, NormData[NormData.Count - 1].TimePoint);
            double? LaserTime = null;



            // The sample is looked up from the data's own span rather than the requested one, so
            // the laser time matches the sample the points actually fall in.
            LogBookEntry SampleContainer = LogBookLedger.GetContainingSample(ActualDataTimespan);
            if (SampleContainer == null) {
                ErrorMessage = GetDataErrorType.DownHole_NoSample;
                return NormData;
            }

            LaserTime = LaserTimes.GetAerosolArrivalTime(SampleContainer.SampleSpan);

            if (!LaserTime.HasValue) { ErrorMessage = GetDataErrorType.DownHole_NoLaserTimeForSample; return NormData; }

            // Relative time is data time minus laser arrival. Example: data 105 to 130 s with
            // arrival at 100 s gives 5 to 30 s, which must lie inside the model's validity period
            // or the data comes back uncorrected with an error.
            TimePeriod RelativeDataTime = new TimePeriod(ActualDataTimespan.StartTime - LaserTime.Value, ActualDataTimespan.EndTime - LaserTime.Value);

            if (!aDHFM.GetModelValidityPeriodRelativeToLaserTime(false).Contains(RelativeDataTime)) { ErrorMessage = GetDataErrorType.DownHole_AnalysisIntervalOutsideModelInterval; return NormData; }

            List<NormDataPoint> CorrectedData = new List<NormDataPoint>(NormData.Count);

            for (int i = 0; i < NormData.Count; i++) {
                // Each point is cloned before it is corrected, so the uncorrected list passed in
                // is never changed. That list may be one the cache already holds.
                NormDataPoint CorrectedPoint = NormData[i].Clone();
                CorrectedData.Add(CorrectedPoint);
                // This is time relative to laser arrival, which is the axis the
                // model fit is evaluated on. Using the raw time point would evaluate the fit far
                // outside its range.
                double TimeSinceLaserArrival = CorrectedPoint.TimePoint - LaserTime.Value;
                double correctionfactor = aDHFM.TotalFit.Compute(TimeSinceLaserArrival);
                // The ratio is divided by the fitted value at that time. Example: a ratio of 2.0
                // with a factor of 1.25 becomes 1.6. A factor of zero gives infinity or NaN,
                // because nothing guards against it here.
                CorrectedPoint.RatioCPS = CorrectedPoint.RatioCPS / correctionfactor;
                CorrectedPoint.DownHoleCorrection = correctionfactor;
            }

            return CorrectedData;

        }

        /// <summary>
        /// Get the downhole model, or null and an ErrorMessage if there isn't one available.
        /// </summary>
        public DownHoleFractModel GetDownHoleModel(QuantSetup QS, Isotope ElementA, Isotope ElementB, TimePeriod Span, QuantificationPurpose ModelType, out GetDataErrorType ErrorMessage) {

            ErrorMessage = GetDataErrorType.None;
            DownHoleFractModel aDHFM = null;
            double? LaserTime = null;

            // A ratio of an isotope to itself has no fractionation, so the method returns null
            // without setting an error.
            if (ElementA == ElementB) return null;
            if (QS == null) { ErrorMessage = GetDataErrorType.DownHole_NoQS; return null; }
            // These two checks only return early when that quantification type is enabled and
            // correction is off. For other purposes, such as U-Pb dating, the model is always
            // looked up.
            if (QS.EnableTraceElementQuant && ModelType == QuantificationPurpose.TraceElementAnalysis && !QS.ApplyDownHoleFractionationCorrection) return null;
            if (QS.EnableQuantRatios && ModelType == QuantificationPurpose.QuantifiedRatios && !QS.RatiosToQuantify.ApplyDownHoleCorrections) return null;


            //Get LogBookEntry, laserParameters from the QS:
            MassRatioResultKey ThisRatioKey = new MassRatioResultKey(ModelType, ElementA, ElementB, new IsotopeRatio(ElementA, ElementB));

            LogBookEntry SampleContainer = LogBookLedger.GetContainingSample(Span);

            if (SampleContainer == null) { ErrorMessage = GetDataErrorType.DownHole_NoSample; return null; }

            LaserParams lp = SampleContainer.LaserParameters;
            // The mask decides which laser parameters must match between this sample and a stored
            // model. It is keyed by the full ratio key, including the purpose.
            LaserParamsMask ThisMask = QS.GetDownHoleParamsMask(ThisRatioKey);



            aDHFM = this.DownHoleFractModels.GetModel(QS.UniqueName, ElementA, ElementB, ModelType, lp, ThisMask);
            if (aDHFM == null) { ErrorMessage = GetDataErrorType.DownHole_NoModel; return null; }


            //CHECK LASERTIME EXISTENCE:
            LaserTime = LaserTimes.GetAerosolArrivalTime(SampleContainer.SampleSpan);

            if (!LaserTime.HasValue) { ErrorMessage = GetDataErrorType.DownHole_NoLaserTimeForSample; return null; }

            //CHECK TIMESPAN VALIDITY
            TimePeriod RelativeDataTime = new TimePeriod(Span.StartTime - LaserTime.Value, Span.EndTime - LaserTime.Value);

            if (!aDHFM.GetModelValidityPeriodRelativeToLaserTime(false).Contains(RelativeDataTime)) { ErrorMessage = GetDataErrorType.DownHole_AnalysisIntervalOutsideModelInterval; return null; }


            return aDHFM;



        }
        /// <summary>
        /// Get all models that match the criterion in the selected quant setup
        /// </summary>
        public List<DownHoleFractModel> GetDownHoleModels_NoLaserParamMatchinng(QuantSetup QS, Isotope ElementA, Isotope ElementB, QuantificationPurpose ModelType, out GetDataErrorType ErrorMessage) {

            ErrorMessage = GetDataErrorType.None;
            List<DownHoleFractModel> aDHFM = new List<DownHoleFractModel>();

            // An empty list with no error means there is nothing to correct. A null return means
            // correction is disabled for that quantification type, so callers must handle both.
            if (ElementA == ElementB) return aDHFM;
            if (QS == null) { ErrorMessage = GetDataErrorType.DownHole_NoQS; return aDHFM; }
            if (QS.EnableTraceElementQuant && ModelType == QuantificationPurpose.TraceElementAnalysis && !QS.ApplyDownHoleFractionationCorrection) return null;
            if (QS.EnableQuantRatios && ModelType == QuantificationPurpose.QuantifiedRatios && !QS.RatiosToQuantify.ApplyDownHoleCorrections) return null;


            // Default laser parameters together with a mask that matches nothing let every model
            // for this setup, pair and purpose qualify, whatever laser settings they were built
            // with.
            LaserParams lp = new LaserParams();
            LaserParamsMask ThisMask = new LaserParamsMask(LaserParamsMaskMatching.None);


            aDHFM = this.DownHoleFractModels.GetModels(QS.UniqueName, ElementA, ElementB, ModelType, lp, ThisMask);
            if (aDHFM.Count <= 0) { ErrorMessage = GetDataErrorType.DownHole_NoModel; return aDHFM; }


            return aDHFM;



        }
        #endregion




        #region "DownHoleFractModel validity functions"

        public TimePeriod GetModelValidityPeriodRelativeToLaserTime(LogBookEntry aLBE, string QSname, Isotope aMass, Isotope ISMass, QuantificationPurpose QuantPurpose) {

            if (aLBE == null) return null;

            double? LaserTime = LaserTimes.GetAerosolArrivalTime(aLBE.SampleSpan);
            if (!LaserTime.HasValue) return null;

            //Get the LADRlib.Analysis.QuantSetup:
            QuantSetup ThisQS = this.QuantificationSetups.GetByName(QSname);
            if (ThisQS == null) return null;

            MassRatioResultKey ThisRatioKey = new MassRatioResultKey(QuantPurpose, aMass, ISMass, new IsotopeRatio(aMass, ISMass) { });
            DownHoleFractModel ThisDHFM = DownHoleFractModels.GetModel(QSname, aMass, ISMass, QuantPurpose, aLBE.LaserParameters, ThisQS.GetDownHoleParamsMask(ThisRatioKey));
            if (ThisDHFM == null) return null;

            TimePeriod ModelValidityRelativeToLaserTime = ThisDHFM.GetModelValidityPeriodRelativeToLaserTime(false);
            if (ModelValidityRelativeToLaserTime == null) return null;

            double LaserArrivalTime = LaserTime.Value; //this is the absolute time of the Spike due to laser arrival (from the LaserTimes U-Pb Registry.)
            // The model's relative validity is shifted back to absolute time. Example: a validity
            // of 5 to 40 s with arrival at 120 s gives 125 to 160 s.
            return new TimePeriod(LaserArrivalTime + ModelValidityRelativeToLaserTime.StartTime, LaserArrivalTime + ModelValidityRelativeToLaserTime.EndTime);


        }
        /// <summary>
        /// Gets a list of all the TimePeriods of validity by the models of each Log Book Entry as specified in the QS and range of masses to fit. List is in the same order as the Logbook List.
        /// </summary>
        public List<TimePeriod> GetAllValidDownHoleFractTimeperiods(string QSname, Isotope aMass, Isotope ISMass, QuantificationPurpose QuantPurpose) {


            //Get the LADRlib.Analysis.QuantSetup:
            if (QuantificationSetups.GetByName(QSname) == null) return new List<TimePeriod>();

            List<TimePeriod> ValidRanges = new List<TimePeriod>();

            //Go thru the entire LogBook, using the function above:
            foreach (LogBookEntry aLBE in this.LogBookLedger.Log) {
                TimePeriod ThisTP = this.GetModelValidityPeriodRelativeToLaserTime(aLBE, QSname, aMass, ISMass, QuantPurpose);

                // Entries with no usable model fall back to their whole sample span. The list
                // therefore keeps one entry per log book entry, in log book order.
                if (ThisTP == null)
                    ValidRanges.Add(aLBE.SampleSpan.Clone());
                else
                    ValidRanges.Add(ThisTP);

            }

            return ValidRanges;
        }



        /// <summary>
        /// Gets the total effective range of validity (considering the timepoints 
        /// </summary>
        /// <param name="QSname">The Quant Setup to search to for downholemodels</param>
        /// <param name="Ratios">The ratios that you want.</param>
        /// <param name="aLBE">LogBookEntry to test.</param>
        /// <returns>Returns a valid timeperiod if ratios exist for this QSName and that ratio for this LBE, else null.</returns>
        public TimePeriod GetValidDownHoleFractTimeperiod(LogBookEntry aLBE, string QSname, List<IsotopeRatio> Ratios, QuantificationPurpose QuantPurpose) {
            if (aLBE == null) return null;

            double? LaserTime = LaserTimes.GetAerosolArrivalTime(aLBE.SampleSpan);
            if (!LaserTime.HasValue) return null;

            //Get the LADRlib.Analysis.QuantSetup:
            QuantSetup ThisQS = this.QuantificationSetups.GetByName(QSname);
            if (ThisQS == null) return null;

            // Validity here is combined over all the given ratios by the model collection, for
            // this entry's laser parameters.
            TimePeriod Validity = DownHoleFractModels.GetModelValidityPeriodRelativeToLaserTime(ThisQS, Ratios, QuantPurpose, aLBE.LaserParameters);

            if (Validity == null) return null;

            double TimeAdjust = LaserTime.Value; //this is the absolute time of the Spike due to laser arrival (from the LaserTimes U-Pb Registry.)
            TimePeriod AbsoluteValidity = new TimePeriod(TimeAdjust + Validity.StartTime, TimeAdjust + Validity.EndTime);

            // The absolute validity is clipped to the sample span, so a chart never shows validity
            // outside the sample. Example: validity 125 to 160 s on a sample of 110 to 150 s gives
            // 125 to 150 s.
            if(!aLBE.SampleSpan.Intersects(AbsoluteValidity)) {
                return null;
            } else {
                if (AbsoluteValidity.EndTime > aLBE.SampleSpan.EndTime) {
                    AbsoluteValidity.EndTime = aLBE.SampleSpan.EndTime;
                }
                if(AbsoluteValidity.StartTime < aLBE.SampleSpan.StartTime) {
                    AbsoluteValidity.StartTime = aLBE.SampleSpan.StartTime;
                }
            }

            return AbsoluteValidity;

        }



        /// <summary>
        /// Gets a list of all the TimePeriods of model validity according to whatever ratios are input. List is in the same order as the Logbook List.
        /// </summary>
        public List<TimePeriod> GetAllValidDownHoleFractTimeperiods(string QSname, List<IsotopeRatio> Ratios, QuantificationPurpose QuantPurpose) {


            //Get the LADRlib.Analysis.QuantSetup:
            if (QuantificationSetups.GetByName(QSname) == null) return new List<TimePeriod>();

            List<TimePeriod> ValidRanges = new List<TimePeriod>();

            //Go thru the entire LogBook, using the function above:
            foreach (LogBookEntry aLBE in this.LogBookLedger.Log) {

                TimePeriod ThisTP = this.GetValidDownHoleFractTimeperiod(aLBE, QSname, Ratios, QuantPurpose);

                // This works like the single-pair overload: a missing validity falls back to the
                // whole sample span, so there is one entry per log book entry.
                if (ThisTP == null)
                    ValidRanges.Add(aLBE.SampleSpan.Clone());
                else
                    ValidRanges.Add(ThisTP);


            }

            return ValidRanges;
        }




        /// <summary>
        /// Get all Timeperiods with valid masses according to the logbook time period and according to the QS to be used for plotting.
        /// </summary>
        public List<TimePeriod> GetAllValidDownHoleFractTimeperiodsForChart(QuantSetup TheQS) {

            List<TimePeriod> TimePeriodsForPlot = new List<TimePeriod>();
            // When no correction of any kind is enabled, an empty list is returned rather than
            // sample spans.
            if (!TheQS.AnyDownHoleFractionationCorrection()) { return TimePeriodsForPlot; }

            List<IsotopeRatio> Ratios = new List<IsotopeRatio>();
            if (TheQS.EnableTraceElementQuant) {
                foreach (Isotope anIso in this.ProjectData.ListOfMasses) {
                    // Each mass is paired with its internal standard, including the internal
                    // standard itself. That self-ratio has no model, as GetDownHoleModel shows for
                    // A equals B.
                    Isotope IS = TheQS.GetInternalStandard(anIso);
                    Ratios.Add(new IsotopeRatio(anIso, IS));
                }
            }

            List<IsotopeRatio> UPbRatios = new List<IsotopeRatio>();
            if (TheQS.EnableUPbDating) {
                UPbRatios = TheQS.UPbDatingOptions.GetAllMassRatios();
            }

            List<IsotopeRatio> QuantRatios = new List<IsotopeRatio>();
            if (TheQS.EnableQuantRatios) {
                QuantRatios = TheQS.RatiosToQuantify.GetAllMassRatios();
            }

            foreach (LogBookEntry aLBE in this.LogBookLedger.Log) {


                TimePeriod TPTE = this.GetValidDownHoleFractTimeperiod(aLBE, TheQS.UniqueName, Ratios, QuantificationPurpose.TraceElementAnalysis);
                TimePeriod TPUPb = this.GetValidDownHoleFractTimeperiod(aLBE, TheQS.UniqueName, UPbRatios, QuantificationPurpose.UPbDating);
                TimePeriod TPQuant = this.GetValidDownHoleFractTimeperiod(aLBE, TheQS.UniqueName, QuantRatios, QuantificationPurpose.QuantifiedRatios);

                List<double> StartTimes = new List<double>();
                List<double> EndTimes = new List<double>();

                if (TPTE != null) { StartTimes.Add(TPTE.StartTime); EndTimes.Add(TPTE.EndTime); }
                if (TPUPb != null) { StartTimes.Add(TPUPb.StartTime); EndTimes.Add(TPUPb.EndTime); }
                if (TPQuant != null) { StartTimes.Add(TPQuant.StartTime); EndTimes.Add(TPQuant.EndTime); }

                // The per-purpose periods are intersected: the latest start and the earliest end.
                // Example: 125 to 150 s and 130 to 160 s give 130 to 150 s. Disjoint periods yield
                // a start after the end, which is added unchecked. Entries with no period at all
                // are skipped, so this list, unlike the others, need not follow the log book
                // order.
                if (StartTimes.Count > 0 & EndTimes.Count > 0) {
                    TimePeriodsForPlot.Add(new TimePeriod(StartTimes.Max(), EndTimes.Min()));
                }
            }

            return TimePeriodsForPlot;


        }
        #endregion
    }
}
