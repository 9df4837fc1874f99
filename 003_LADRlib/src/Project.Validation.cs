using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using System.Collections.Generic;

namespace LADRlib
{
    /// <summary>
    /// Contains the project information for a given LADRLibProject
    /// </summary>
    public partial class Project
    {
        /// <summary>
        /// Performs a validation check on the project's setup files to make sure that downhole correction will work with the specified QuantSetup.
        /// </summary>
        /// <param name="aQS"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateDownHole(QuantSetup aQS, out string HelpfulMessage)
        {
            // Sub-check messages are collected only when that sub-check is not OK, so a fully
            // valid setup yields an empty HelpfulMessage.
            List<string> HelpfulMessages = new List<string>();
            ValidationResult FunctionResult = ValidationResult.OK;
            string Message = "";

            // ValidationResult values are compared with '>', so the enum must be ordered by
            // severity (OK lowest, Error highest). The overall result is the worst of the three
            // sub-checks, not the last one run.
            ValidationResult tVR = ValidationResult.OK;
            tVR = ValidateDownHoleTraces(aQS, out Message);
            if (tVR != ValidationResult.OK)
            {
                HelpfulMessages.Add(Message);
                if (tVR > FunctionResult) { FunctionResult = tVR; }
            }

            tVR = ValidateDownHoleUPb(aQS, out Message);
            if (tVR != ValidationResult.OK)
            {
                HelpfulMessages.Add(Message);
                if (tVR > FunctionResult) { FunctionResult = tVR; }
            }

            tVR = ValidateDownHoleQuantRatios(aQS, out Message);
            if (tVR != ValidationResult.OK)
            {
                HelpfulMessages.Add(Message);
                if (tVR > FunctionResult) { FunctionResult = tVR; }
            }

            // Messages are joined one per line in the fixed order traces, U–Pb, ratios.
            HelpfulMessage = string.Join(System.Environment.NewLine, HelpfulMessages);

            return FunctionResult;
        }
        /// <summary>
        /// Performs a validation check on the project's setup files to make sure that TraceElementQuant will work with the specified QuantSetup.
        /// </summary>
        /// <param name="aQS"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateDownHoleTraces(QuantSetup aQS, out string HelpfulMessage)
        {
            List<string> HelpfulMessages = new List<string>();
            ValidationResult FunctionResult = ValidationResult.OK;
            HelpfulMessage = "";

            // Nothing is checked when trace-element quantification is off or no mass uses
            // down-hole correction. In that case the message stays empty and the result is OK.
            if(!aQS.EnableTraceElementQuant) { return ValidationResult.OK; }
            if (!aQS.AnyDownHoleForTraceElements()) { return ValidationResult.OK; }

            foreach (Isotope aM in ProjectData.ListOfMasses)
            {
                if (IsDownHoleCorrectionEnabledForQuantification(aQS, aM, aQS.GetInternalStandard(aM), QuantificationPurpose.TraceElementAnalysis))
                {

                    // This check does not skip the model lookup below. A mass that is its own
                    // internal standard can report both this error and a missing-model error.
                    if (aM == aQS.GetInternalStandard(aM))
                    {
                        ValidationResult tempVR = ValidationResult.Error;
                        HelpfulMessages.Add("Downhole curve should be set to \"none\" when IS matches Mass: " + aM.ToString());
                        if (tempVR > FunctionResult) { FunctionResult = tempVR; }
                    }

                    GetDataErrorType dret = GetDataErrorType.None;
                    // The non-short-circuit '|' always runs the model lookup, so dret is always
                    // filled. Either no matching model or any lookup error counts as a missing
                    // model.
                    if (GetDownHoleModels_NoLaserParamMatchinng(aQS, aM, aQS.GetInternalStandard(aM), QuantificationPurpose.TraceElementAnalysis, out dret).Count <= 0 | dret != GetDataErrorType.None)
                    {
                        ValidationResult tempVR = ValidationResult.Error;
                        HelpfulMessages.Add("Missing trace element down hole model for " + aM.ToString());
                        if (tempVR > FunctionResult) { FunctionResult = tempVR; }
                    }
                }
            }

            HelpfulMessage = string.Join(System.Environment.NewLine, HelpfulMessages);
            return FunctionResult;
        }
        /// <summary>
        /// Performs a validation check on the project's setup files to make sure that UPbDating will work with the specified QuantSetup.
        /// </summary>
        /// <param name="aQS"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateDownHoleUPb(QuantSetup aQS, out string HelpfulMessage)
        {
            List<string> HelpfulMessages = new List<string>();
            ValidationResult FunctionResult = ValidationResult.OK;
            HelpfulMessage = "";

            if (!aQS.EnableUPbDating) { return ValidationResult.OK; }
            if (!aQS.UPbDatingOptions.AnyDownHoleForUPb()) { return ValidationResult.OK; }

            foreach (RadiogenicRatio aRR in aQS.UPbDatingOptions.GetRatiosToQuantify())
            {
                // A ratio is only checked when it is both available and enabled. '&' evaluates
                // both flags, but on bools the outcome matches '&&'.
                if (aRR.Available & aRR.Enabled)
                {
                    // For U–Pb, the pair is the measured ratio's numerator and denominator masses,
                    // not an internal standard.
                    if (IsDownHoleCorrectionEnabledForQuantification(aQS, aRR.MeasuredRatio.Mass1, aRR.MeasuredRatio.Mass2, QuantificationPurpose.UPbDating))
                    {
                        GetDataErrorType dret = GetDataErrorType.None;
                        if (GetDownHoleModels_NoLaserParamMatchinng(aQS, aRR.MeasuredRatio.Mass1, aRR.MeasuredRatio.Mass2, QuantificationPurpose.UPbDating, out dret).Count <= 0 | dret != GetDataErrorType.None)
                        {
                            ValidationResult tempVR = ValidationResult.Error;
                            HelpfulMessages.Add("Missing UPb down hole model for " + aRR.Name + " (" + aRR.MeasuredRatio.MassRatioString + ")");
                            if (tempVR > FunctionResult) { FunctionResult = tempVR; }
                        }
                    }
                }
            }

            HelpfulMessage = string.Join(System.Environment.NewLine, HelpfulMessages);
            return FunctionResult;
        }
        /// <summary>
        /// Performs a validation check on the project's setup files to make sure that QuantRatios will work with the specified QuantSetup.
        /// </summary>
        /// <param name="aQS"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateDownHoleQuantRatios(QuantSetup aQS, out string HelpfulMessage)
        {
            List<string> HelpfulMessages = new List<string>();
            ValidationResult FunctionResult = ValidationResult.OK;
            HelpfulMessage = "";

            if (!aQS.EnableQuantRatios) { return ValidationResult.OK; }
            if (!aQS.RatiosToQuantify.AnyDownHoleForQuantRatios()) { return ValidationResult.OK; }

            // Every listed ratio is checked; unlike U–Pb, there is no availability or enabled
            // filter.
            foreach (QuantifiedRatio aRR in aQS.RatiosToQuantify.Ratios)
            {
                if (IsDownHoleCorrectionEnabledForQuantification(aQS, aRR.MassRatio.Mass1, aRR.MassRatio.Mass2, QuantificationPurpose.QuantifiedRatios))
                {
                    GetDataErrorType dret = GetDataErrorType.None;
                    if (GetDownHoleModels_NoLaserParamMatchinng(aQS, aRR.MassRatio.Mass1, aRR.MassRatio.Mass2, QuantificationPurpose.QuantifiedRatios, out dret).Count <= 0 | dret != GetDataErrorType.None)
                    {
                        ValidationResult tempVR = ValidationResult.Error;
                        HelpfulMessages.Add("Missing quantified ratio down hole model for " + aRR.MassRatio.MassRatioString);
                        if (tempVR > FunctionResult) { FunctionResult = tempVR; }
                    }
                }
            }

            HelpfulMessage = string.Join(System.Environment.NewLine, HelpfulMessages);
            return FunctionResult;
        }
        /// <summary>
        /// Validates the Backgrounds object in the project
        /// </summary>
        /// <param name="Problem"></param>
        /// <returns></returns>
        public bool BackgroundsOK(out string Problem)
        {
            Problem = "";
            // When Backgrounds.Validate fails, its own Problem text is returned as is. The count
            // checks below only run once that structural validation has passed.
            if (!Backgrounds.Validate(out Problem)) { return false; }

            // Time spans are checked before models. A project with neither reports only the
            // missing time periods.
            if (Backgrounds.WorkingTimeSpans.Count <= 0)
            {
                Problem = "The project does not contain any time periods for any gas blanks.";
                return false;
            }

            if (Backgrounds.BackgroundList.Count <= 0)
            {
                Problem = "The project does not contain any gas blank models.";
                return false;
            }

            return true;
        }
        /// <summary>
        /// Validates the full project and returns a ProjectStatus object
        /// </summary>
        /// <returns></returns>
        public ProjectStatus ValidateProject()
        {
            ProjectStatus aPS = new ProjectStatus();

            // Every check runs and fills its own out field, even after an earlier one fails. The
            // resulting ProjectStatus therefore reports all problems at once rather than only the
            // first.
            aPS.Validate = Validate(out aPS.Validate_Problem);
            aPS.DataOK = DataOK(out aPS.DataOK_Problem);
            aPS.LogBookOK = LogBookOK(out aPS.LogBookOK_Problem);
            aPS.BackgroundsOK = BackgroundsOK(out aPS.BackgroundsOK_Problem);

            //MISC VALIDATION INFO FROM VARIOUS SOURCES, LATE ADDITION
            aPS.QuantificationSetups_Validation = ValidateQuantSetups(CurrentWorkingProfile, out aPS.QuantificationSetups_Message);
            aPS.LaserTimes_Validation = LaserTimes.Validate(CurrentWorkingProfile, this, out aPS.LaserTimes_Message);
            aPS.Calibrations_Validation = ValidateCalibrations(out aPS.Calibrations_Message);
            aPS.AnalysisLog_Validation = ValidateAnalysisLog(out aPS.AnalysisLog_Message);
            return aPS;
        }
        /// <summary>
        /// Returns a list of the isotopes that have applicable background models in the ProjectBackgrounds object for the specified time period
        /// </summary>
        /// <param name="aTP"></param>
        /// <returns></returns>
        public List<Isotope> BackgroundMassesOK(TimePeriod aTP)
        {
            List<Isotope> OKList = new List<Isotope>();
            // A mass counts only if some background model applies to it within this period. Clones
            // are returned so callers can't change ProjectData.ListOfMasses through the list.
            foreach (Isotope aM in ProjectData.ListOfMasses) { if (Backgrounds.GetApplicableBackground(aM, aTP) != null) { OKList.Add(aM.Clone()); } }


            return OKList;
        }
        /// <summary>
        /// Returns a list of the isotopes that have applicable background models in the ProjectBackgrounds object across the range of specified time periods
        /// </summary>
        /// <param name="TPs"></param>
        /// <returns></returns>
        public List<Isotope> BackgroundMassesOK(List<TimePeriod> TPs)
        {
            List<Isotope> OKList = new List<Isotope>();
            // The result is the union over all periods. Contains keeps one copy per isotope as
            // judged by Isotope equality. An empty TPs gives an empty list.
            foreach (TimePeriod TP in TPs) { foreach (Isotope aM in BackgroundMassesOK(TP)) { if(!OKList.Contains(aM)) { OKList.Add(aM); } } }
            return OKList;
        }
        /// <summary>
        /// Returns a list of the isotopes that have applicable background models in the ProjectBackgrounds object across all time periods in the project AnalysisLog
        /// </summary>
        /// <returns></returns>
        public List<Isotope> BackgroundMassesOK()
        {
            List<Isotope> OKList = new List<Isotope>();
            // The union is taken over every entry's integration periods. An empty AnalysisLog
            // gives an empty list rather than an error.
            foreach (AnalysisLogEntry aALE in AnalysisLog.AnalysisList) { foreach (Isotope aM in BackgroundMassesOK(aALE.IntegrationPeriods)) { if (!OKList.Contains(aM)) { OKList.Add(aM); } } }
            return OKList;
        }
        /// <summary>
        /// Validates the AnalysisLog for the project. Results are passed through a helpful message (string) and the validation result (enum)
        /// </summary>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateAnalysisLog(out string HelpfulMessage)
        {
            // An empty log is an Error on its own, and the per-entry checks are skipped.
            if (AnalysisLog.AnalysisList.Count <= 0)
            {
                HelpfulMessage = "The AnalysisLog does not contain any entries.";
                return ValidationResult.Error;
            }

            List<string> HelpfulMessages = new List<string>();

            ValidationResult FunctionResult = ValidationResult.OK;

            string Helpful;
            ValidationResult tempResult;
            foreach (AnalysisLogEntry aALE in AnalysisLog.AnalysisList)
            {

                tempResult = ValidateAnalysisLogEntry(aALE, out Helpful);
                // Entries that passed return a blank message. Skipping those keeps the joined text
                // free of empty lines.
                if (!string.IsNullOrEmpty(Helpful) && !string.IsNullOrWhiteSpace(Helpful)) { HelpfulMessages.Add(Helpful); }
                // The log's result is the most severe result of any single entry.
                if (tempResult > FunctionResult) { FunctionResult = tempResult; }
            }

            HelpfulMessage = string.Join(System.Environment.NewLine, HelpfulMessages);
            return FunctionResult;
        }
        /// <summary>
        /// Validates an individual AnalysisLogEntry object within the project AnalysisLog. Results are passed through a helpful message (string) and the validation result (enum)
        /// </summary>
        /// <param name="aALE"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateAnalysisLogEntry(Analysis.AnalysisLogEntry aALE, out string HelpfulMessage)
        {
            // The label uses a 1-based position, so the first entry is "AL#1". An entry not found
            // in AnalysisLog.AnalysisList gets IndexOf -1, which shows as "AL#0".
            string RunLabel = "AL#" + (AnalysisLog.AnalysisList.IndexOf(aALE) + 1).ToString() + " \"" + aALE.Name + "\"";

            //name of quantification setup doesn't exist in project
            if (!string.IsNullOrEmpty(aALE.QuantSetupName) && QuantificationSetups.GetByName(aALE.QuantSetupName) == null)
            {
                HelpfulMessage = "Quantification Setup \"" + aALE.QuantSetupName + "\" is not a part of this project. Allocated to " + RunLabel;
                return ValidationResult.Error;
            }

            //get the lbe
            LogBookEntry lbe = LogBookLedger.GetContainingSample(aALE.GetTotalIntegrationSpan());
            if (lbe == null)
            {
                HelpfulMessage = "Analysis log entry falls outside of log book. This is invalid and should not occur. " + RunLabel;
                return ValidationResult.Error;
            }

            List<string> HelpfulMessages = new List<string>();


            ValidationResult FunctionResult = ValidationResult.OK;

            string tempmsg;
            ValidationResult tempvalid;

            //no integration periods set
            if (aALE.IntegrationPeriods.Count <= 0)
            {
                tempmsg = "No integration periods set on " + RunLabel;
                tempvalid = ValidationResult.Warning;
                if (!string.IsNullOrEmpty(tempmsg) && !string.IsNullOrWhiteSpace(tempmsg)) { HelpfulMessages.Add(tempmsg); }
                if (tempvalid > FunctionResult) { FunctionResult = tempvalid; }
            }

            //no quantification setup for unknown run type
            if (lbe.LogBookEntryType.IsAnUnknownForQuant() && string.IsNullOrEmpty(aALE.QuantSetupName))
            {
                tempmsg = "No QS allocated to " + RunLabel;
                tempvalid = ValidationResult.Warning;
                if (!string.IsNullOrEmpty(tempmsg) && !string.IsNullOrWhiteSpace(tempmsg)) { HelpfulMessages.Add(tempmsg); }
                if (tempvalid > FunctionResult) { FunctionResult = tempvalid; }
            }

            // The warnings above can both apply, so up to two lines are returned for one entry.
            HelpfulMessage = string.Join(System.Environment.NewLine, HelpfulMessages);
            return FunctionResult;
        }
    }
}
