using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Analysis.RadiogenicDating;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Data;

namespace LADRlib.Analysis
{
    /// <summary>
    /// One quantified result for a single mass or mass ratio within a result row. It holds the
    /// uncorrected values plus an optional secondary standard correction, and the corrected values
    /// are derived from these on every read.
    /// </summary>
    [Serializable]
    public class QuantResultObject
    {
        /// <summary>
        /// The parent result object.
        /// QuantResultObject is one specific measurement with a certain mass ratio, linked to a specific QuantProfileResultRow.
        /// QuantResultsRow has these as a dictionary.
        /// </summary>
        public MassRatioResultKey RatioKeyLookup;
        /// <summary>
        /// Never null after construction, because every constructor throws without it. The log
        /// book, analysis and quant setup accessors read through this row.
        /// </summary>
        public QuantResultObjectRow ResultRow;

        //Properties only to be used by referencing the row
        public LogBook.LogBookEntry TheLogBookEntry { get { return ResultRow.TheLogBookEntry; } }
        public AnalysisLogEntry TheAnalysisLogEntry { get { return ResultRow.TheAnalysisObject; } }
        public QuantSetup TheQuantSetup { get { return ResultRow.TheQuantificationSetup; } }
        
        //Results and things for results
        
        //Things gets set from the calculation analysis routines
        public CalcType CalculationType;
        /// <summary>
        /// Only the constructors that take a QuantificationPurpose set this, and they require it to
        /// match the key's own purpose.
        /// </summary>
        public QuantificationPurpose QuantPurpose;

        //Error Code
        public int ErrorCode;
        public string ErrorMessage;
        /// <summary>
        /// A deferred error is held back and is only copied into ErrorCode/ErrorMessage the next
        /// time SetError is called. Code -1 means the message carries the text.
        /// </summary>
        public int DeferredErrorCode;
        public string DeferredErrorMessage = "";

        /// <summary>
        /// Gets the semi-qualified composition of the internal standard
        /// </summary>
        public Value InternalStandardComposition;
        /// <summary>
        /// The uncorrected concentration value of the unknown.
        /// </summary>
        public double UncorrectedConcentration;
        /// <summary>
        /// The total combined absolute error for the unknown mass results (not including the LOB uncertainty).
        /// </summary>
        public Error UncertaintyU1;
        /// <summary>
        /// The total combined absolute error for the unknown mass results (including the LOB uncertainty).
        /// </summary>
        public Error UncertaintyU2;
        /// <summary>
        /// Same as U1, but with the SECONDARY SRM correction.
        /// </summary>
        public Error UncertaintyU3a;
        /// <summary>
        /// Same as U1, but with the secondary SRM correction and considering the reproducibility of secondary SRMs at different spot sizes
        /// </summary>
        public Error UncertaintyU3b;
        /// <summary>
        /// Same as U2, but with secondary SRM correction.
        /// </summary>
        public Error UncertaintyU4a;
        /// <summary>
        /// Gets the known composition as semi-qualified values.
        /// </summary>
        public Value KnownComposition;

        public List<string> CalibrationNames = new List<string>();
        public List<string> SRMNames = new List<string>();

        public double Time_Mean;
        public NormalisedDataStatsSummary NDSS;

        /// <summary>
        /// Calculated from NormalisedData. Word "Sweeps" is a bad word choice, as it doesn't really refer to sweeps per se. used to be under difference calc names depending on method "SweepsRaw", "Combined.SweepsRaw", "Combined.SweepsCoefRemoved"
        /// </summary>
        public double Result_Sweeps;
        /// <summary>
        /// Calculated from NormalisedData. Mean of the signal at different points. IsotopicRatio_Sweeps.Mean_CPS()
        /// </summary>
        public double Result_MeanRatio;
        /// <summary>
        /// Calculated from NormalisedData. Ratio of means of the mass channels. IsotopicRatio_Sweeps.Raw_RatioMean()
        /// </summary>
        public double Result_RatioOfMeans;
        /// <summary>
        /// Ratio, calculated mean of ratios, could include background correction.
        /// </summary>
        public double Ratio_MeanRatio_CPS;
        /// <summary>
        /// Ratio, calculated from the ratio of means
        /// </summary>
        public double Ratio_RatioOfMeans_CPS;

        #region Intermediate values for the calculations
        /// <summary>
        /// Result due to calibration curve (regression)
        /// </summary>
        public double Calibration_CurveValue;
        /// <summary>
        /// Result when using calibration standard yield regression (ppm per cps)
        /// </summary>
        public double Calibration_YieldValue;
        /// <summary>
        /// Result when using downhole correction.
        /// </summary>
        public double DownHole_RatioOfAverages;
        #endregion

        /// <summary>
        /// Null means no correction applies. Concentration, DetectionLimit, U3c, U4b and U4 then
        /// fall back to their uncorrected forms.
        /// </summary>
        public SecStdCorrection SecStdCorrection;
        /// <summary>
        /// Secondary standard corrected concentration.
        /// </summary>
        public double Concentration
        {
            get
            {              
                // The correction is a plain multiplier per mass. For example, an uncorrected 12.0
                // with a factor of 1.05 reads as 12.6.
                if (SecStdCorrection == null)
                    return UncorrectedConcentration;
                else
                    return UncorrectedConcentration * SecStdCorrection.GetCorrectionFactorForMass(RatioKeyLookup.Mass);                    
            }
        }

        //Autocalculated detection limit
        /// <summary>
        /// Not corrected for secondary standards, so UncorrectedConcentration = DetectionLimit for blank sample.
        /// </summary>
        public double UncorrectedDetectionLimit;

        public bool MassABelowDetection;
        public bool MassBBelowDetection;
        /// <summary>
        /// Uncorrected Detection limit CPS on mass A
        /// </summary>
        public double UncorrectedDetectionLimitCPS_MassA;
        /// <summary>
        /// Uncorrected Detection limit on mass B
        /// </summary>
        public double UncorrectedDetectionLimitCPS_MassB;
        /// <summary>
        /// Debugging values from the quantification process.
        /// </summary>
        public object DebuggingRef;

        /// <summary>
        /// Corrected detection limit.
        /// </summary>
        public double DetectionLimit
        {
            get
            {
                // The same factor as Concentration, so a below-detection result keeps its limit in
                // the same corrected scale as the concentrations it is compared with.
                if (SecStdCorrection == null)
                    return UncorrectedDetectionLimit;
                else
                    return UncorrectedDetectionLimit * SecStdCorrection.GetCorrectionFactorForMass(RatioKeyLookup.Mass);
            }
        }

        /// <summary>
        /// For interferences.
        /// </summary>
        public bool DetectionLimitSetByInterferences;
        public bool DetectionLimitInterferenceWarning;
        
        public Error AdditionalUncertainty_U4b;

        /// <summary>
        /// Return an error for U3c, including SecStdCorrection Factor uncertainty in the error.
        /// </summary>
        public Error UncertaintyU3c
        {
            get
            {
                // If there is no correction for this mass, U3c is simply U3b. The secondary SRM
                // term is only added when a per-mass entry exists.
                if (SecStdCorrection == null || SecStdCorrection.GetForMass(RatioKeyLookup.Mass) == null)
                    return UncertaintyU3b;
                
                List<Error> listOfErrors = new List<Error>();

                if (UncertaintyU3b != null)
                    listOfErrors.Add(UncertaintyU3b);
                Error error_SecStandard = SecStdCorrection.GetForMass(RatioKeyLookup.Mass).UncertaintySecSRM1;                
                if (error_SecStandard != null)
                    listOfErrors.Add(error_SecStandard);

                // Both terms are optional. If both are null, the combination runs on an empty
                // list.
                return ErrorMath.Combine(listOfErrors, "Full Within-Lab Analytical Precision With Secondary Standard Correction");
            }
        }
        /// <summary>
        /// Return an error for U4b
        /// </summary>
        public Error UncertaintyU4b
        {
            get
            {
                // Without a per-mass correction, U4b falls back to U4a, the uncorrected full
                // uncertainty.
                if (SecStdCorrection == null || SecStdCorrection.GetForMass(RatioKeyLookup.Mass) == null)
                    return UncertaintyU4a;
                
                List<Error> listOfErrors = new List<Error>();

                // U4b builds on U3c, not on U4a. It adds the second secondary SRM term and any
                // extra U4b term on top of the within-lab precision.
                if (UncertaintyU3c != null)
                    listOfErrors.Add(UncertaintyU3c);
                Error error_SecStandard = SecStdCorrection.GetForMass(RatioKeyLookup.Mass).UncertaintySecSRM2;
                if (error_SecStandard != null)
                    listOfErrors.Add(error_SecStandard);
                if (AdditionalUncertainty_U4b != null)
                    listOfErrors.Add(AdditionalUncertainty_U4b);
                          
                return ErrorMath.Combine(listOfErrors, "Full Analytical Uncertainty With Secondary Standard Correction");
            }
        }

        /// <summary>
        /// Get uncertainty, with or without secondary SRM applied.
        /// </summary>
        public Error UncertaintyU4
        {
            get
            {
                // This checks only for a correction object, not for a per-mass entry. U4b handles
                // that case itself.
                if(SecStdCorrection == null)
                    return UncertaintyU4a;
                else
                    return UncertaintyU4b;
            }
        }

        /// <summary>
        /// Contains the per-sweep results, where applicable.
        /// </summary>
        public List<QuantResultSweepObject> PerSweepResults;

        /// <summary>
        /// Clears both the active error and the deferred error.
        /// </summary>
        public void ClearError()
        {
            ErrorCode = 0;
            ErrorMessage = "";
            DeferredErrorCode = 0;
            DeferredErrorMessage = "";
        }

        public void SetError(int _ErrorCode)
        {
            //Apply the deferred error
            if (ContainsDeferredError())
            {
                ApplyDeferredError();
                return;
            }

            // A numeric code clears the message, so ContainsError never sees a message paired with
            // a code other than -1.
            ErrorCode = _ErrorCode;
            ErrorMessage = "";
        }

        public void SetError(string _ErrorMessage)
        {
            //Apply the deferred error
            if (ContainsDeferredError())
            {
                ApplyDeferredError();
                return;
            }

            // -1 marks a text error. ContainsError throws if a non-empty message is paired with
            // any other code.
            ErrorCode = -1;
            ErrorMessage = _ErrorMessage;
        }

        public void SetDeferredError(int _ErrorCode)
        {
            //Cannot set a deferred error if one is already set.
            if (ContainsDeferredError())
                return;

            DeferredErrorCode = _ErrorCode;
            DeferredErrorMessage = "";
        }

        public void SetDeferredError(string _ErrorMessage)
        {
            //Cannot set a deferred error if one is already set.
            if (ContainsDeferredError())
                return;

            DeferredErrorCode = -1;
            DeferredErrorMessage = _ErrorMessage;
        }

        public void ApplyDeferredError()
        {
            ErrorCode = DeferredErrorCode;
            ErrorMessage = DeferredErrorMessage;

            // Reset so the same deferred error cannot be applied twice.
            DeferredErrorCode = 0;
            DeferredErrorMessage = "";
        }

        /// <summary>
        /// For per-sweep calculations, initiate basic values for the result - just create a copy.
        /// </summary>
        public void FromQuantResultSweepObject(QuantResultSweepObject TheQRSO)
        {
            UncorrectedConcentration = TheQRSO.Concentration;
            UncorrectedDetectionLimit = TheQRSO.DetLimConcentration;
            MassABelowDetection = TheQRSO.MassABelowDetection;
            MassBBelowDetection = TheQRSO.MassBBelowDetection;
            Time_Mean = TheQRSO.TimePoint;

            // A single sweep has only one ratio, so all three ratio summaries take that same
            // value.
            Result_MeanRatio = TheQRSO.RatioCPS;
            Result_RatioOfMeans = TheQRSO.RatioCPS;
            Result_Sweeps = TheQRSO.RatioCPS;
        }

        /// <summary>
        /// Construct the result object from its relevant components
        /// </summary>
        /// <param name="ParentResultRow">The master link for the result - mostly used for display</param>
        /// <param name="ResultKey">The constructing ratio key object</param>
        /// <param name="QP">The quantification purpose required for the result</param>
        public QuantResultObject(QuantResultObjectRow ParentResultRow, MassRatioResultKey ResultKey, QuantificationPurpose QP)
        {
            if (ParentResultRow == null)
                throw new Exception("Parent row cannot be null.");
            ResultRow = ParentResultRow;

            if (ResultKey == null)
                throw new Exception("ResultKey cannot be null");

            if (!ResultKey.IsValid())
                throw new Exception("ResultKey cannot be invalid");
            RatioKeyLookup = ResultKey;

            // The key and the purpose passed in must agree. A mismatch is a caller bug, not a data
            // condition.
            if (ResultKey.QuantPurpose != QP)
                throw new Exception("Programming Error");
            QuantPurpose = QP;            
        }

        public QuantResultObject(QuantResultObjectRow ParentResultRow, int _ErrorCode, MassRatioResultKey ResultKey, QuantificationPurpose QP)
        {
            if (ParentResultRow == null)
                throw new Exception("Parent row cannot be null.");
            ResultRow = ParentResultRow;

            if (ResultKey == null)
                throw new Exception("ResultKey cannot be null");

            if (!ResultKey.IsValid())
                throw new Exception("ResultKey cannot be invalid");
            RatioKeyLookup = ResultKey;

            if (ResultKey.QuantPurpose != QP)
                throw new Exception("Programming Error");
            QuantPurpose = QP;          

            ErrorCode = _ErrorCode;
        }

        /// <summary>
        /// This overload leaves QuantPurpose at its default value.
        /// </summary>
        public QuantResultObject(QuantResultObjectRow ParentResultRow, MassRatioResultKey ResultKey, int _ErrorCode)
        {
            if (ParentResultRow == null)
                throw new Exception("Parent row cannot be null.");
            ResultRow = ParentResultRow;

            if (ResultKey == null)
                throw new Exception("ResultKey cannot be null");

            if (!ResultKey.IsValid())
                throw new Exception("ResultKey cannot be invalid");
            RatioKeyLookup = ResultKey;

            ErrorCode = _ErrorCode;
        }
        
        public QuantResultObject(QuantResultObjectRow ParentResultRow, MassRatioResultKey ResultKey, int _ErrorCode, NormalisedDataStatsSummary _NDSS)
        {
            if (ParentResultRow == null)
                throw new Exception("Parent row cannot be null.");
            ResultRow = ParentResultRow;

            if (ResultKey == null)
                throw new Exception("ResultKey cannot be null");

            if (!ResultKey.IsValid())
                throw new Exception("ResultKey cannot be invalid");
            RatioKeyLookup = ResultKey;

            ErrorCode = _ErrorCode;
            // The check runs after ErrorCode is assigned. A null summary still throws, so no
            // object is ever returned without NDSS.
            if (_NDSS == null)
                throw new Exception("NDSS cannot be null");
            NDSS = _NDSS;

            Ratio_MeanRatio_CPS = NDSS.MeanOfRatios;
            Ratio_RatioOfMeans_CPS = NDSS.RatioOfMeans;
            // The mean time is copied from the summary so it is available without keeping NDSS
            // around.
            Time_Mean = NDSS.Stats_Time.Mean; 
        }

        public QuantResultObject(QuantResultObjectRow ParentResultRow, MassRatioResultKey ResultKey, string _ErrorMessage)
        {
            if (ParentResultRow == null)
                throw new Exception("Parent row cannot be null.");
            ResultRow = ParentResultRow;

            if (ResultKey == null)
                throw new Exception("ResultKey cannot be null");

            if (!ResultKey.IsValid())
                throw new Exception("ResultKey cannot be invalid");
            RatioKeyLookup = ResultKey;

            ErrorCode = -1;
            ErrorMessage = _ErrorMessage; 
        }

        public bool IsBelowDetection()
        {
            // If either mass channel is below detection, the whole result counts as below
            // detection.
            return MassABelowDetection | MassBBelowDetection;
        }

        /// <summary>
        /// Returns data with less than the detection limit returned as <DL.
        /// </summary>
        /// <param name="DecimalPlaces"></param>
        public string FilteredComposition(CompositionDisplayType DisplayType, UncertaintyType UncType, int DecimalPlaces, bool ShowError, int UncertaintyMultiplier, QuantSetup TheQS)
        {
            if (IsBelowDetection())
            {
                // A limit that is NaN, infinite or zero cannot be printed as a number, so only the
                // bare marker is shown.
                if (double.IsNaN(DetectionLimit) | double.IsInfinity(DetectionLimit) | (DetectionLimit == 0))
                {
                    return "< DL";
                }
                else
                {
                    // Limits are shown with at most 3 decimals, or fewer if the caller asked for
                    // fewer. Their uncertainty is never shown.
                    int ReductionDP = 3;
                    if (DecimalPlaces < ReductionDP)
                        ReductionDP = DecimalPlaces;

                    return "<" + ToDisplayString(new Value(DetectionLimit), DisplayType, false, ReductionDP);
                }
            }
            else
            {
                return ToDisplayString(GetConcentrationWithUncertainty(UncType, UncertaintyMultiplier), DisplayType, ShowError, DecimalPlaces);
            }
        }

        /// <summary>
        /// Formats the composition (in weight percent) into various different units - this function doesn't do anything to the value, just returns it converted to a decent string.
        /// </summary>
        /// <param name="ValueToConvert_WtPc"></param>
        /// <returns></returns>
        public string ToDisplayString(Value ValueToConvert_WtPc, CompositionDisplayType DisplayType, bool ShowError, int DecimalPlaces)
        {
            if (ValueToConvert_WtPc == null)
                return "";
            if (!ValueToConvert_WtPc.IsValid())
                return ValueToConvert_WtPc.ToString();

            // The input is in weight percent. PPM output multiplies by 10000, so 0.0125 wt%
            // becomes 125.
            switch (DisplayType)
            {
                default: throw new Exception("Unsupported format.");
                case CompositionDisplayType.AutoPPM:
                    // AutoPPM keeps weight percent from 1 wt% upward and tags it with a unit
                    // suffix. Smaller values switch to ppm without a suffix, so 0.5 prints as
                    // 5000.
                    if (ValueToConvert_WtPc.Number >= 1)
                        return ValueToConvert_WtPc.ToString(DecimalPlaces, ShowError) + " ᵂᵗ%";
                    else
                        return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(10000)).ToString(DecimalPlaces, ShowError);
                case CompositionDisplayType.PPM:
                    return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(10000)).ToString(DecimalPlaces, ShowError);

                case CompositionDisplayType.WeightPercent:
                    return ValueToConvert_WtPc.ToString(DecimalPlaces, ShowError);

                case CompositionDisplayType.PPMCompound:
                    // The compound variants first apply CompoundConversionFactor, and the PPM
                    // variant then also multiplies by 10000.
                    return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(CompoundConversionFactor * 10000)).ToString(DecimalPlaces, ShowError);

                case CompositionDisplayType.WeightPercentCompound:
                    return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(CompoundConversionFactor)).ToString(DecimalPlaces, ShowError);
            }
        }

        /// <summary>
        /// This follows the same unit rules as ToDisplayString but prints only the absolute error.
        /// The scaling is applied before the error is taken, so the error ends up in the displayed
        /// unit.
        /// </summary>
        public string ToDisplayStringErrorAbsolute(Value ValueToConvert_WtPc, CompositionDisplayType DisplayType, int DecimalPlaces)
        {
            if (ValueToConvert_WtPc == null)
                return "";
            if (!ValueToConvert_WtPc.IsValid())
                return ValueToConvert_WtPc.ToString();

            switch (DisplayType)
            {
                default: throw new Exception("Unsupported format.");
                case CompositionDisplayType.AutoPPM:
                    if (ValueToConvert_WtPc.Number >= 1)
                        return ValueToConvert_WtPc.GetAbsoluteError().ToString(DecimalPlaces, true) + " ᵂᵗ%";
                    else
                        return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(10000)).GetAbsoluteError().ToString(DecimalPlaces, true);
                case CompositionDisplayType.PPM:
                    return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(10000)).GetAbsoluteError().ToString(DecimalPlaces, true);

                case CompositionDisplayType.WeightPercent:
                    return ValueToConvert_WtPc.GetAbsoluteError().ToString(DecimalPlaces, true);

                case CompositionDisplayType.PPMCompound:
                    return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(CompoundConversionFactor * 10000)).GetAbsoluteError().ToString(DecimalPlaces, true);

                case CompositionDisplayType.WeightPercentCompound:
                    return MathLib.ValueMath.Multiply(ValueToConvert_WtPc, new MathLib.Value(CompoundConversionFactor)).GetAbsoluteError().ToString(DecimalPlaces, true);
            }
        }

        //Scale factor when doing bulk conversion (things like for the whole compound)
        public double CompoundConversionFactor = 1;


        public bool ContainsError()
        {
            // Zero with no message is the only state with no error. A null message and an empty
            // message count the same.
            if (ErrorCode == 0)
                if (ErrorMessage == null || ErrorMessage == "")
                    return false;

            // A text message is only valid with code -1. Any other pairing is an inconsistent
            // state and throws.
            if (ErrorMessage != null && ErrorMessage.Length > 0 && ErrorCode != -1)
                throw new Exception("Invalid assignments to QuantResultsObject. Error code should be -1.");

            if (ErrorCode != 0 || ErrorMessage != null || ErrorMessage.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This follows the same rules as ContainsError, applied to the deferred pair.
        /// </summary>
        public bool ContainsDeferredError()
        {
            if (DeferredErrorCode == 0)
                if (DeferredErrorMessage == null || DeferredErrorMessage == "")
                    return false;

            if (DeferredErrorMessage != null && DeferredErrorMessage.Length > 0 && DeferredErrorCode != -1)
                throw new Exception("Invalid assignments to QuantResultsObject. DeferredError code should be -1.");

            if (DeferredErrorCode != 0 || DeferredErrorMessage != null || DeferredErrorMessage.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the secondary standard error message or "" if nothing gets reported. New in version 1.0.6. Used in several methods.
        /// </summary>
        /// <returns></returns>
        public string GetSecondaryStandardErrorMessage()
        {
            if (SecStdCorrectionFailed)
                return "Secondary Standard Correction Failed";
            else
                return "";
        }

        public bool SecStdCorrectionFailed;

        /// <summary>
        /// Returns the string equivalent of the contained error code
        /// </summary>
        /// <returns></returns>
        public string GetErrorMessage()
        {
            // Code -1 returns the stored text as it is. Any other non-zero code is looked up in
            // ErrorCodes.
            if (ErrorCode == 0)
                return "";

            if (ErrorCode == -1)
                return ErrorMessage;
            else
                return "Error (#" + ErrorCode.ToString() + "): " + ErrorCodes.GetErrorMessage(ErrorCode);
        }

        /// <summary>
        /// Return the uncorrected concentration value with the error included at a defined multiplier.
        /// </summary>
        /// <param name="CurrentUncertaintyType"></param>
        /// <param name="UncertaintyMultiplier"></param>
        /// <returns></returns>
        public Value GetConcentrationWithUncertainty(UncertaintyType Unc, double Multiplier)
        {
            // If the uncertainty is missing or the type is None, a zero-error value is returned,
            // so callers never get a null Value.
            Error ProjError = GetUncertainty(Unc, Multiplier);
            if (ProjError == null)
                return new Value(Concentration, 0);
            else
                return new Value(Concentration, ProjError);
        }

        public Value GetUncorrectedConcentrationWithUncertainty(UncertaintyType Unc, double Multiplier)
        {
            Error ProjError = GetUncertainty(Unc, Multiplier);
            if (ProjError == null)
                return new Value(UncorrectedConcentration, 0);
            else
                return new Value(UncorrectedConcentration, ProjError); 
        }

        /// <summary>
        /// Gets the uncertanty of the current type with an optional Uncertainty multiplier
        /// </summary>
        /// <param name="CurrentUncertaintyType"></param>
        /// <param name="UncertaintyMultiplier"></param>
        /// <returns></returns>
        public Error GetUncertainty(UncertaintyType Unc, double Multiplier)
        {
            // The multiplier scales whichever term is selected. A missing term yields null rather
            // than an exception.
            switch (Unc)
            {
                case UncertaintyType.None:
                    break;
                case UncertaintyType.U1:
                    if (UncertaintyU1 != null)
                        return UncertaintyU1.Scale(Multiplier);
                    break;
                case UncertaintyType.U2:                    
                    if (UncertaintyU2 != null)
                        return UncertaintyU2.Scale(Multiplier);
                    break;
                case UncertaintyType.U3a:
                    if (UncertaintyU3a != null)
                        return UncertaintyU3a.Scale(Multiplier);
                    break;
                case UncertaintyType.U3b:
                    if (UncertaintyU3b != null)
                        return UncertaintyU3b.Scale(Multiplier);
                    break;
                case UncertaintyType.U3c:
                    if (UncertaintyU3c != null)
                        return UncertaintyU3c.Scale(Multiplier);
                    break;
                case UncertaintyType.U4a:
                    if (UncertaintyU4a != null)
                        return UncertaintyU4a.Scale(Multiplier);
                    break;
                case UncertaintyType.U4b:
                    if (UncertaintyU4b != null)
                        return UncertaintyU4b.Scale(Multiplier);
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns the known age, with uncertainty, using ParentChildRange or RelativeError depending on project settings.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="UncertaintyMultiplier"></param>
        /// <returns></returns>
        public Value GetKnownAgeWithUncertainty(Profile WorkingProfile, int UncertaintyMultiplier)
        {
            //get the reaction.
            RadiogenicDecayReaction RDR = KnownRadiogenicDecays.GetKnownReaction(RatioKeyLookup.Ratio);

            // Without a known decay reaction or a known composition, the result is a zero age with
            // no uncertainty.
            if (RDR != null && KnownComposition != null)
            {
                double BaseAge = RDR.ComputeAgeParentDaughter(RatioKeyLookup.Ratio.Mass1, RatioKeyLookup.Ratio.Mass2, KnownComposition.Number);
                Value ResultAge = new Value(BaseAge);

                string AgeUncCalcType = WorkingProfile.Options.GetOption("Profile.Results.UPbDating.AgeUncertaintyCalc").StringValue;
                switch (AgeUncCalcType)
                {
                    case "RelativeError": //relative error
                        // RelativeError transfers the ratio's relative error directly to the age.
                        // For example, a 2% error on a 1000 age gives ±20.
                        ResultAge = new Value(BaseAge, KnownComposition.GetRelativeError().SymmetricError * BaseAge);
                        break;
                    case "ComputeAgeRange":
                        // ComputeAgeRange feeds the ratio's upper and lower bounds through the age
                        // equation. Asymmetric errors on the age follow from this.
                        double AgePosErr = RDR.ComputeAgeParentDaughter(RatioKeyLookup.Ratio.Mass1, RatioKeyLookup.Ratio.Mass2, KnownComposition.Number + KnownComposition.GetAbsoluteError().PositiveError);
                        double AgeNegErr = RDR.ComputeAgeParentDaughter(RatioKeyLookup.Ratio.Mass1, RatioKeyLookup.Ratio.Mass2, KnownComposition.Number - KnownComposition.GetAbsoluteError().NegativeError);
                        ResultAge = new Value(BaseAge, AgePosErr - BaseAge, BaseAge - AgeNegErr);
                        break;
                    default: throw new Exception("Age error calculation type not implemented.");
                }

                // Symmetrizing is applied after either method, and only when an error exists.
                if (WorkingProfile.Options.GetOption("Profile.Results.UPbDating.MakeAgeRangeUncertaintySymmetric").BooleanValue)
                {
                    if (ResultAge.Error != null)
                        ResultAge.Error.MakeSymmetric();
                }

                return ResultAge;
            }
            else
                return new Value(0);
            
        }

        /// <summary>
        /// Returns a radiogenic age of the specified type, with an optional uncertainty multiplier.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="CurrentUncertaintyType"></param>
        /// <param name="UncertaintyMultiplier"></param>
        /// <returns></returns>
        public Value GetAgeWithUncertainty(Profile WorkingProfile, UncertaintyType CurrentUncertaintyType, int UncertaintyMultiplier)
        {
            //get the reaction.
            RadiogenicDecayReaction RDR = KnownRadiogenicDecays.GetKnownReaction(RatioKeyLookup.Ratio);
            
            if (RDR != null)
            {
                //Compute the age.
                double BaseAge = RDR.ComputeAgeParentDaughter(RatioKeyLookup.Ratio.Mass1, RatioKeyLookup.Ratio.Mass2, Concentration);
                Value ResultAge = new Value(BaseAge);
                // Returns before the profile options are read, so a profile is only needed when an
                // uncertainty is requested.
                if (CurrentUncertaintyType == UncertaintyType.None)
                    return ResultAge;

                string AgeUncCalcType = WorkingProfile.Options.GetOption("Profile.Results.UPbDating.AgeUncertaintyCalc").StringValue;
                switch (AgeUncCalcType)
                {
                    case "RelativeError": //relative error
                        ResultAge = new Value(BaseAge, GetUncertainty(CurrentUncertaintyType, UncertaintyMultiplier));
                        break;
                    case "ComputeAgeRange":
                        
                        //Get the composition
                        Value Cv = GetConcentrationWithUncertainty(CurrentUncertaintyType, UncertaintyMultiplier);
                        double AgePosErr = RDR.ComputeAgeParentDaughter(RatioKeyLookup.Ratio.Mass1, RatioKeyLookup.Ratio.Mass2, Cv.Number + Cv.GetAbsoluteError().PositiveError);
                        double AgeNegErr = RDR.ComputeAgeParentDaughter(RatioKeyLookup.Ratio.Mass1, RatioKeyLookup.Ratio.Mass2, Cv.Number - Cv.GetAbsoluteError().NegativeError);
                        ResultAge = new Value(BaseAge, AgePosErr - BaseAge, BaseAge - AgeNegErr);
                        break;
                    default: throw new Exception("Age error calculation type not implemented.");
                }

                if (WorkingProfile.Options.GetOption("Profile.Results.UPbDating.MakeAgeRangeUncertaintySymmetric").BooleanValue)
                {
                    if (ResultAge.Error != null)
                        ResultAge.Error.MakeSymmetric();
                }

                return ResultAge;
            }
            else
                return new Value(0);
        }

        public QuantResultSweepObject GetPerSweepResultObject(long ProjectSweepNumber)
        {
            if (PerSweepResults == null || PerSweepResults.Count == 0)
                return null;

            // This fast path assumes sweeps are stored consecutively starting at the first entry's
            // number. For example, if the first entry is 100, sweep 105 is expected at index 5.
            long GuessedIndex = ProjectSweepNumber - PerSweepResults[0].ProjectSweepNumber;
            if (GuessedIndex >= 0 && GuessedIndex < PerSweepResults.Count && PerSweepResults[(int)GuessedIndex].ProjectSweepNumber == ProjectSweepNumber)
                return PerSweepResults[(int)GuessedIndex];

            // If the list has gaps or is out of order, a linear scan is the fallback.
            for (int I=0; I< PerSweepResults.Count; I++)
                if (PerSweepResults[I].ProjectSweepNumber == ProjectSweepNumber)
                    return PerSweepResults[I];

            return null;
        }
    }
}
