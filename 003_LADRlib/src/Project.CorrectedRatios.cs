/*
 * Turns raw sweep data into drift-corrected, calibrated isotope ratios and summary statistics, and
 * builds concordia plot data from them. ComputeConcordiaAnalysisGroup calls
 * GetDriftCorrectedRatios for the x and y ratios, first over a whole period and then over each
 * integration period of a selected log entry, and pairs points by ProjectSweepNumber. Group means
 * come from stored quant results when both are usable; otherwise they are rebuilt from the
 * per-sweep points. GetDriftCorrectedRatios takes clean-up options from
 * GetNormCleanUpOptionsForQuantification and uses a down-hole model when
 * IsDownHoleCorrectionEnabledForQuantification allows it. It then scales each sweep by the SRM
 * reference ratio over the calibration valid at that sweep's time. GetCorrectedRatioStats and
 * GetCorrectedRatioStatsFromModel collect points across spans into a NormalisedDataStatsSummary,
 * and the latter caches its summaries in NormDataStatsCache.
 */
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.CommonLeadRemoval;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Processing.Overlaps;
using LADRlib.SRM;
using LADRlib.Util;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// All three outputs are created before any check, so callers get empty lists and an empty
        /// group rather than nulls. PlotXRatios and PlotYRatios are index-aligned x/y pairs
        /// covering ValidTimeperiod. AnalysisGroup holds the pairs, means and standard deviations
        /// for the selected log entry's integration periods. The early return skips
        /// ComputeCorrelation; every other path ends with it.
        /// </summary>
        public void ComputeConcordiaAnalysisGroup(QuantSetup CurrentQS, Concordia TheConcordia, TimePeriod ValidTimeperiod,
            AnalysisLogEntry CurrentSelectedObject,
            out ConcordiaPlotRatioGroup AnalysisGroup,
            out List<double> PlotXRatios, out List<double> PlotYRatios)
        {
            PlotXRatios = new List<double>();
            PlotYRatios = new List<double>();
            AnalysisGroup = new ConcordiaPlotRatioGroup();

            // Needs a valid period, a concordia and all four axis masses defined in ProjectData.
            // If any of these is missing, the method leaves the outputs empty and does no further
            // work.
            if (ValidTimeperiod is null || ValidTimeperiod.IsValid() == false || TheConcordia is null || ProjectData.IsMassDefined(TheConcordia.XaxisRatio.Mass1) == false || ProjectData.IsMassDefined(TheConcordia.XaxisRatio.Mass2) == false || ProjectData.IsMassDefined(TheConcordia.YaxisRatio.Mass1) == false || ProjectData.IsMassDefined(TheConcordia.YaxisRatio.Mass2) == false)
            {
                return; // Method returns if we don't have anything to process.
            }

            // #Stage 1: Get the normalised data for the overall plot.

            string errormsg;
            // Each lookup can come back empty when no log entry, calibration or down-hole data is
            // available. An empty axis list simply yields no plotted pairs in the loop below.
            var XaxisRatios = GetDriftCorrectedRatios(CurrentQS, TheConcordia.XaxisRatio.Mass1, TheConcordia.XaxisRatio.Mass2, QuantificationPurpose.UPbDating, ValidTimeperiod, out errormsg);
            var YaxisRatios = GetDriftCorrectedRatios(CurrentQS, TheConcordia.YaxisRatio.Mass1, TheConcordia.YaxisRatio.Mass2, QuantificationPurpose.UPbDating, ValidTimeperiod, out errormsg);

            //# We make sure that the Analysis Group points are unique, removing any 'duplicate' sweeps from the plotted list.
            for (int xindex = 0; xindex < XaxisRatios.Count; xindex++)
            {
                // An x point is plotted only when some y point shares its sweep number. The
                // matched y point is then removed, so a repeated x sweep number cannot reuse it.
                // Example: x sweeps [5, 5, 7] and y sweeps [5, 7] give the pairs for 5 and 7; the
                // second x 5 finds no y left and is dropped.
                var SearchResult = from nd in YaxisRatios where nd.ProjectSweepNumber == XaxisRatios[xindex].ProjectSweepNumber select XaxisRatios[xindex].ProjectSweepNumber;
                if (SearchResult.Count() > 0)
                {
                    PlotXRatios.Add(XaxisRatios[xindex].RatioCPS);
                    // Both this value lookup and the index removal below take the first y match
                    // for the sweep number, so the value plotted and the element removed are the
                    // same entry.
                    PlotYRatios.Add((from yr in YaxisRatios where yr.ProjectSweepNumber == XaxisRatios[xindex].ProjectSweepNumber select yr.RatioCPS).First());
                    YaxisRatios.RemoveAt((from yindex in Enumerable.Range(0, YaxisRatios.Count) where YaxisRatios[yindex].ProjectSweepNumber == XaxisRatios[xindex].ProjectSweepNumber select yindex).First());
                }
            }

            // #Stage 2: If we have an analysis bounding box specified, then compute all the cross-plot quantities.
            if (!(CurrentSelectedObject is null) && !(CurrentQS is null))
            {
                // #Stage 2A: Get The raw normalised ratios (with no calibrations).
                AnalysisGroup.GroupName = CurrentSelectedObject.Name;

                // These lists collect every point from every integration period without pairing.
                // They feed the per-sweep fallback in Stage 2B, so an x point with no y partner
                // still counts toward the x mean there.
                var XaxisRatiosForAnalysisGroup = new List<NormDataPoint>();
                var YaxisRatiosForAnalysisGroup = new List<NormDataPoint>();

                // Each integration period is queried and paired on its own. Sweep numbers are
                // matched only within one period, never across periods.
                foreach (MathLib.TimePeriod TP in CurrentSelectedObject.IntegrationPeriods)
                {
                    var XaxisRatiosForTP = GetDriftCorrectedRatios(CurrentQS, TheConcordia.XaxisRatio.Mass1, TheConcordia.XaxisRatio.Mass2, QuantificationPurpose.UPbDating, TP, out errormsg);
                    var YaxisRatiosForTP = GetDriftCorrectedRatios(CurrentQS, TheConcordia.YaxisRatio.Mass1, TheConcordia.YaxisRatio.Mass2, QuantificationPurpose.UPbDating, TP, out errormsg);
                    XaxisRatiosForAnalysisGroup.AddRange(XaxisRatiosForTP);
                    YaxisRatiosForAnalysisGroup.AddRange(YaxisRatiosForTP);

                    //# We make sure that the Analysis Group points are unique, removing any 'duplicate' sweeps from the plotted list.
                    for (int xindex = 0; xindex < XaxisRatiosForTP.Count; xindex++)
                    {
                        var SearchResult = from nd in YaxisRatiosForTP where nd.ProjectSweepNumber == XaxisRatiosForTP[xindex].ProjectSweepNumber select XaxisRatiosForTP[xindex].ProjectSweepNumber;
                        if (SearchResult.Count() > 0)
                        {
                            AnalysisGroup.Xratios.Add(XaxisRatiosForTP[xindex].RatioCPS);
                            AnalysisGroup.Yratios.Add((from yr in YaxisRatiosForTP where yr.ProjectSweepNumber == XaxisRatiosForTP[xindex].ProjectSweepNumber select yr.RatioCPS).First());
                            YaxisRatiosForTP.RemoveAt((from yindex in Enumerable.Range(0, YaxisRatiosForTP.Count) where YaxisRatiosForTP[yindex].ProjectSweepNumber == XaxisRatiosForTP[xindex].ProjectSweepNumber select yindex).First());
                        }
                    }

                }

                //# Stage 2B: Get the Calibrated Mean values from quant if available.

                var ratioFlippedX = false;
                QuantResultObject XRatioResult = null;
                var ratioFlippedY = false;
                QuantResultObject YRatioResult = null;

                // The quantified result may be configured for the inverse ratio. In that case the
                // mean is inverted below and the standard deviation is rescaled to match.
                var ratiosX = CurrentQS.UPbDatingOptions.GetRatiosForRatio(TheConcordia.XaxisRatio);
                if (ratiosX.Count <= 0)
                {
                    ratioFlippedX = true;
                    ratiosX = CurrentQS.UPbDatingOptions.GetRatiosForRatio(TheConcordia.XaxisRatio.Flip());
                }
                if (ratiosX.Count > 0)
                {
                    XRatioResult = QuantResults.GetResult(CurrentSelectedObject, CurrentQS, ratiosX[0].GetRatioResultKey());
                    if ((XRatioResult.ContainsError() || XRatioResult.IsBelowDetection() || double.IsNaN(XRatioResult.Concentration) || double.IsInfinity(XRatioResult.Concentration) || XRatioResult.Concentration == 0d))
                    {
                        XRatioResult = null;
                    }
                }

                var ratiosY = CurrentQS.UPbDatingOptions.GetRatiosForRatio(TheConcordia.YaxisRatio);
                if (ratiosY.Count <= 0)
                {
                    ratioFlippedY = true;
                    ratiosY = CurrentQS.UPbDatingOptions.GetRatiosForRatio(TheConcordia.YaxisRatio.Flip());
                }
                if (ratiosY.Count > 0)
                {
                    YRatioResult = QuantResults.GetResult(CurrentSelectedObject, CurrentQS, ratiosY[0].GetRatioResultKey());
                    if ((YRatioResult.ContainsError() || YRatioResult.IsBelowDetection() || double.IsNaN(YRatioResult.Concentration) || double.IsInfinity(YRatioResult.Concentration) || YRatioResult.Concentration == 0d))
                    {
                        YRatioResult = null;
                    }
                }

                // Both axes need a usable quant result. If either one is missing, both means are
                // rebuilt from sweeps, so x and y always come from the same source.
                if (!(XRatioResult is null) && !(YRatioResult is null))
                {
                    Value XValue = XRatioResult.GetConcentrationWithUncertainty(UncertaintyType.U1, 1.0);
                    AnalysisGroup.XratiosMean = XValue.Number;
                    // The U1 absolute uncertainty is scaled by the square root of AnalysisGroup.N
                    // to give a spread. Example: an uncertainty of 0.002 with N = 25 gives a
                    // standard deviation of 0.01.
                    AnalysisGroup.XratiosStdDev = XValue.GetAbsoluteError().SymmetricError * Math.Sqrt(AnalysisGroup.N);

                    if (ratioFlippedX == true)
                    {
                        AnalysisGroup.XratiosMean = 1.0d / AnalysisGroup.XratiosMean;
                        AnalysisGroup.XratiosStdDev = AnalysisGroup.XratiosStdDev * AnalysisGroup.XratiosMean * AnalysisGroup.XratiosMean;
                    }

                    Value YValue = YRatioResult.GetConcentrationWithUncertainty(UncertaintyType.U1, 1.0);
                    AnalysisGroup.YratiosMean = YValue.Number;
                    AnalysisGroup.YratiosStdDev = YValue.GetAbsoluteError().SymmetricError * Math.Sqrt(AnalysisGroup.N);

                    if (ratioFlippedY == true)
                    {
                        AnalysisGroup.YratiosMean = 1.0d / AnalysisGroup.YratiosMean;
                        AnalysisGroup.YratiosStdDev = AnalysisGroup.YratiosStdDev * AnalysisGroup.YratiosMean * AnalysisGroup.YratiosMean;
                    }
                }
                else
                {
                    // The fallback works from the accumulated per-sweep points. The project option
                    // chooses between ratio-of-means and a mean of the per-sweep calibrated
                    // ratios.
                    string QuantModelType = Options.GetOption("Quant.AnalysisComputationStyle").StringValue;
                    bool NegativeCapped = false;

                    var RatiosNumerators = new List<double>(XaxisRatiosForAnalysisGroup.Count);
                    var RatiosDenominators = new List<double>(XaxisRatiosForAnalysisGroup.Count);
                    var RatiosForCalc = new List<double>(XaxisRatiosForAnalysisGroup.Count);
                    var RatiosDownHoleCorrections = new List<double>(XaxisRatiosForAnalysisGroup.Count);
                    var RatiosDriftCorrections = new List<double>(XaxisRatiosForAnalysisGroup.Count);
                    foreach (NormDataPoint nd in XaxisRatiosForAnalysisGroup)
                    {
                        RatiosNumerators.Add(nd.TermA.GetFullTerm());
                        RatiosDenominators.Add(nd.TermB.GetFullTerm());
                        RatiosDownHoleCorrections.Add(nd.DownHoleCorrection);
                        // The drift factor is recovered per point: RatioCPS divided by the
                        // down-hole-corrected raw ratio TermA/TermB/DownHoleCorrection. Example:
                        // TermA 1000, TermB 200 and correction 1.25 give 4; with RatioCPS 4.4 the
                        // factor is 1.1.
                        RatiosDriftCorrections.Add(nd.RatioCPS / (nd.TermA.GetFullTerm() / nd.TermB.GetFullTerm() / nd.DownHoleCorrection));

                        if (nd.IsValid())
                        {
                            RatiosForCalc.Add(nd.RatioCPS);
                        }
                        else
                        {
                            NegativeCapped = true;
                        }
                    }

                    var NegativeCappedY = false;
                    var RatiosYNumerators = new List<double>(YaxisRatiosForAnalysisGroup.Count);
                    var RatiosYDenominators = new List<double>(YaxisRatiosForAnalysisGroup.Count);
                    var RatiosYForCalc = new List<double>(YaxisRatiosForAnalysisGroup.Count);
                    var RatiosYDownHoleCorrections = new List<double>(YaxisRatiosForAnalysisGroup.Count);
                    var RatiosYDriftCorrections = new List<double>(YaxisRatiosForAnalysisGroup.Count);
                    foreach (NormDataPoint nd in YaxisRatiosForAnalysisGroup)
                    {
                        RatiosYNumerators.Add(nd.TermA.GetFullTerm());
                        RatiosYDenominators.Add(nd.TermB.GetFullTerm());
                        RatiosYDownHoleCorrections.Add(nd.DownHoleCorrection);
                        RatiosYDriftCorrections.Add(nd.RatioCPS / (nd.TermA.GetFullTerm() / nd.TermB.GetFullTerm() / nd.DownHoleCorrection));

                        if (nd.IsValid())
                        {
                            RatiosYForCalc.Add(nd.RatioCPS);
                        }
                        else
                        {
                            NegativeCappedY = true;
                        }
                    }

                    // The ratio-of-means mean is the mean numerator over the mean denominator,
                    // divided by the mean down-hole correction and multiplied by the mean drift
                    // factor. Example: 1000/200 = 5, divided by 1.25 gives 4, times 1.1 gives 4.4.
                    // The standard deviation still comes only from the valid per-sweep ratios.
                    if ((QuantModelType == "RatioOfMeans" | NegativeCapped == true))
                    {
                        AnalysisGroup.XratiosMean = ValueStats.Mean(RatiosNumerators) / ValueStats.Mean(RatiosDenominators);
                        AnalysisGroup.XratiosMean /= ValueStats.Mean(RatiosDownHoleCorrections);
                        AnalysisGroup.XratiosMean *= ValueStats.Mean(RatiosDriftCorrections);
                        AnalysisGroup.XratiosStdDev = ValueStats.StandardDeviation(RatiosForCalc);
                    }
                    else
                    {
                        // This path gives the mean and standard deviation of the valid calibrated
                        // sweep ratios. If MeanWithStdDev returns null, or a value with no Error,
                        // the group keeps the values it already had.
                        Value VDownHoleCorrectedRatios = ValueStats.MeanWithStdDev(RatiosForCalc);
                        if (!(VDownHoleCorrectedRatios is null))
                        {
                            AnalysisGroup.XratiosMean = VDownHoleCorrectedRatios.Number;
                            if (!(VDownHoleCorrectedRatios.Error is null))
                            {
                                AnalysisGroup.XratiosStdDev = VDownHoleCorrectedRatios.Error.SymmetricError;
                            }
                        }
                    }

                    // The y axis follows the same rules but decides on its own. The two axes can
                    // therefore take different paths when only one of them had invalid points.
                    if ((QuantModelType == "RatioOfMeans" | NegativeCappedY == true))
                    {
                        AnalysisGroup.YratiosMean = ValueStats.Mean(RatiosYNumerators) / ValueStats.Mean(RatiosYDenominators);
                        AnalysisGroup.YratiosMean /= ValueStats.Mean(RatiosYDownHoleCorrections);
                        AnalysisGroup.YratiosMean *= ValueStats.Mean(RatiosYDriftCorrections);
                        AnalysisGroup.YratiosStdDev = ValueStats.StandardDeviation(RatiosYForCalc);
                    }
                    else
                    {
                        Value VDownHoleCorrectedRatiosY = ValueStats.MeanWithStdDev(RatiosYForCalc);
                        if (!(VDownHoleCorrectedRatiosY is null))
                        {
                            AnalysisGroup.YratiosMean = VDownHoleCorrectedRatiosY.Number;
                            if (!(VDownHoleCorrectedRatiosY.Error is null))
                            {
                                AnalysisGroup.YratiosStdDev = VDownHoleCorrectedRatiosY.Error.SymmetricError;
                            }
                        }
                    }
                }
            }


            // Runs for an empty group too, when the selected object or quant setup is null, so the
            // correlation always reflects what the group holds.
            AnalysisGroup.ComputeCorrelation();
        }
        /// <summary>
        /// Returns clones of the normalised points in Span, each with RatioCPS multiplied by the
        /// SRM reference ratio over the calibration value at that point's time. Most failures
        /// return an empty list with a message. The SRM lookup failures return NormData without
        /// calibration. Sweeps with no usable calibration are skipped, and ErrorMessage keeps only
        /// the last such message.
        /// </summary>
        public List<NormDataPoint> GetDriftCorrectedRatios(QuantSetup QS, Isotope MassA, Isotope MassB, QuantificationPurpose QuantPurpose, TimePeriod Span, out string ErrorMessage)
        {
            ErrorMessage = "";

            // Trace-element quantification is rejected with an exception rather than an error
            // message, so callers must not pass that purpose.
            if (QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
            {
                throw new Exception("Not supported.");
            }

            // The containing log book entry supplies LaserParameters for the calibration lookup. A
            // span that lies in no sample gives an empty result.
            var LBE = LogBookLedger.GetContainingSample(Span);
            if (LBE is null)
            {
                ErrorMessage = "No log book entry for timespan " + Span.ToString() + ".";
                return new List<NormDataPoint>();
            }

            if (QS is null)
            {
                ErrorMessage = "No QS defined, norm data not drift corrected.";
                return new List<NormDataPoint>();
            }

            var RatioKey = new MassRatioResultKey(QuantPurpose, MassA, MassB, new IsotopeRatio(MassA, MassB));

            var DVK = QS.GetDataViewKey(QuantPurpose);
            DVK.ViewOptions = DataViewOption.Both;

            // A null result means no clean-up applies. Substituting default options keeps the
            // RatioVersion access and the data calls below from working on null.
            CleanUpRatioOptions CleanUp = GetNormCleanUpOptionsForQuantification(QS, MassA, MassB, QuantPurpose, Span);
            if (CleanUp == null)
            {
                CleanUp = new CleanUpRatioOptions();
            }

            // V1 and V2 ratio-level clean-up is switched off for this path. Only the mass-level
            // clean-up settings in CleanUp stay in effect.
            if (CleanUp.RatioIsV1orV2() == true)
            {
                CleanUp.RatioVersion = RatioCleanUpVersion.None;
            }

            var Proxies = QS.GetProxyRatio(this, MassA, MassB);
            var errorCode = GetDataErrorType.None;
            var NormData = new List<NormDataPoint>();

            // With down-hole correction enabled, a failure either while building the model or
            // while applying it returns an empty list, and the error code is put in the message.
            if (IsDownHoleCorrectionEnabledForQuantification(QS, MassA, MassB, QuantPurpose) == true)
            {
                var DownHoleModel = GetDownHoleModel(QS, MassA, MassB, Span, QuantPurpose, out errorCode);
                if (errorCode != GetDataErrorType.None)
                {
                    ErrorMessage = "Error getting down-hole corrected ratios: " + errorCode.ToString();
                    return new List<NormDataPoint>();
                }

                NormData = GetCorrectedNormDataListFromModel(MassA, MassB, Span, DownHoleModel, Proxies, CleanUp, QS.Interferences, DVK, out errorCode);
                if (errorCode != GetDataErrorType.None)
                {
                    ErrorMessage = "Error getting down-hole corrected ratios: " + errorCode.ToString();
                    return new List<NormDataPoint>();
                }
            }
            else
            {
                NormData = GetNormDataList(MassA, MassB, Span, CleanUp, Proxies, QS.Interferences, DVK);
            }


            // #Stage 3: Get the calibration, see if it is being flipped.
            var Calibs = Calibrations.GetCalibrationsForRatio(QS, RatioKey, LBE.LaserParameters, QS.GetCalibrationsParamsMask(RatioKey));
            var flip = false;
            if (Calibs.Count <= 0)
            {
                Calibs = Calibrations.GetCalibrationsForRatio(QS, RatioKey.Flip(), LBE.LaserParameters, QS.GetCalibrationsParamsMask(RatioKey));
                if (Calibs.Count <= 0)
                {
                    ErrorMessage = "No calibrations available.";
                    return new List<NormDataPoint>();
                }
                else
                {
                    flip = true;
                }
            }

            // #Stage 4: Get the SRM for calibration used and the ratio, flipping aswell.
            var SRM = StandardReferenceMaterials.GetByName(Calibs[0].StandardReferenceMaterial);
            if (SRM is null)
            {
                ErrorMessage = "Unable to find calibration SRM \"" + Calibs[0].StandardReferenceMaterial + "\".";
                return NormData;
            }

            // The SRM is asked for MassA/MassB first. If only the inverse is stored, that one is
            // fetched and Flip is called on it before its PreciseRatio is used.
            var ref_r = new IsotopeRatio(MassA, MassB);
            var Ratio = SRM.GetRatio(ref_r);
            if (Ratio is null)
            {
                ref_r = ref_r.Flip();
                Ratio = SRM.GetRatio(ref_r);
                if (Ratio is null)
                {
                    ErrorMessage = "Unable to find ratio value on SRM (\"" + SRM.UniqueName + "\")";
                    return NormData;
                }
                else
                {
                    Ratio.Flip();
                }
            }

            // Without a precise reference value no scaling is possible, so the uncalibrated points
            // are returned along with a message.
            if (Ratio.PreciseRatio.Equals(null))
            {
                ErrorMessage = "Ratio on SRM (\"" + SRM.UniqueName + "\") has no ratio value for ratio " + Ratio.MassRatio.MassRatioString + ".";
                return NormData;
            }

            // Stage 5: Get the calibrated drift corrected ratios.
            var Results = new List<NormDataPoint>();
            for (int i = 0; i < NormData.Count; i++)
            {
                var Nd = NormData[i];
                CalibrationObject theCalibration = null;

                // The first calibration in Calibs whose time validity covers the sweep is taken,
                // so list order decides which one wins where validities overlap.
                foreach (CalibrationObject Cal in Calibs)
                {
                    if (Cal.TimeValidity.ValidForTimePoint(Nd.TimePoint))
                    {
                        theCalibration = Cal;
                        break;
                    }
                }

                if (theCalibration == null)
                {
                    ErrorMessage = "No calibration is valid for sweep.";
                    continue;
                }

                var Calibration = GetCalibrationValue_Curve(theCalibration, Nd.TimePoint);

                if (flip == true)
                {
                    Calibration = 1.0d / Calibration;
                }

                // Checked after inversion, so a zero curve value on a flipped calibration becomes
                // infinity and is rejected here too. A rejected sweep is left out of Results.
                if (double.IsNaN(Calibration) | double.IsInfinity(Calibration) | Calibration == 0d)
                {
                    ErrorMessage = "Calibration for sweep not returning valid value.";
                    continue;
                }

                var Ndcleaned = Nd.Clone();
                Results.Add(Ndcleaned);
                // Clone keeps NormData's points unchanged. Example: SRM ratio 0.05, calibration
                // 0.04 and measured 0.042 give 0.05 / 0.04 × 0.042 = 0.0525.
                Ndcleaned.RatioCPS = Ratio.PreciseRatio.Number / Calibration * Nd.RatioCPS;
            }

            return Results;
        }
        public NormalisedDataStatsSummary GetCorrectedRatioStats(QuantSetup QS, Isotope ElementA, Isotope ElementB, TimePeriod Span, QuantificationPurpose ModelType, ProxyRatio Proxies, out GetDataErrorType ErrorMessage)
        {
            // Wraps the single span in a list so that both overloads share one implementation.
            return GetCorrectedRatioStats(QS, ElementA, ElementB, new List<TimePeriod>() { Span }, ModelType, Proxies, out ErrorMessage);
        }

        /// <summary>
        /// Clean-up options are worked out once over all spans, so the common-lead overlap check
        /// sees the whole set. A down-hole model is fetched per span, and any failure returns an
        /// empty summary with ErrorMessage set. No SRM calibration is applied here. Spans must
        /// contain at least one period, because the summary period runs from the first span's start
        /// to the last span's end.
        /// </summary>
        public NormalisedDataStatsSummary GetCorrectedRatioStats(QuantSetup QS, Isotope ElementA, Isotope ElementB, List<TimePeriod> Spans, QuantificationPurpose ModelType, ProxyRatio Proxies, out GetDataErrorType ErrorMessage)
        {
            ErrorMessage = GetDataErrorType.None;
            var CleanUp = GetNormCleanUpOptionsForQuantification(QS, ElementA, ElementB, ModelType, Spans);

            var DownHoleCorrectionEnabled = IsDownHoleCorrectionEnabledForQuantification(QS, ElementA, ElementB, ModelType);

            var result = new List<NormDataPoint>();
            foreach (TimePeriod Span in Spans)
            {
                DownHoleFractModel DownHoleModel = null;
                if (DownHoleCorrectionEnabled == true)
                {
                    DownHoleModel = GetDownHoleModel(QS, ElementA, ElementB, Span, ModelType, out ErrorMessage);
                    // A null model returns an empty summary even when ErrorMessage is still None,
                    // so callers cannot rely on the error code alone.
                    if (DownHoleModel is null || ErrorMessage != GetDataErrorType.None)
                    {
                        return new NormalisedDataStatsSummary();
                    }
                }

                if (DownHoleModel is null)
                {
                    result.AddRange(GetNormDataList(ElementA, ElementB, Span, CleanUp, Proxies, QS.Interferences, QS.GetDataViewKey(ModelType)));
                }
                else
                {
                    var DriftCorDataPoints = GetCorrectedNormDataListFromModel(ElementA, ElementB, Span, DownHoleModel, Proxies, CleanUp, QS.Interferences, QS.GetDataViewKey(ModelType), out ErrorMessage);
                    if (ErrorMessage != GetDataErrorType.None)
                    {
                        return new NormalisedDataStatsSummary();
                    }

                    result.AddRange(DriftCorDataPoints);
                }
            }

            // These defaults apply when there is no working profile; otherwise both values are
            // read from the project options.
            var HetroExcessMultiplier = 1.0d;
            var MinSystemNoise = 0.1d;
            if (!(CurrentWorkingProfile is null))
            {
                HetroExcessMultiplier = Options.GetOption("Quant.RatioErrorMultiplier").DoubleValue;
                MinSystemNoise = Options.GetOption("Quant.MinSystemNoise").DoubleValue;
            }

            return new NormalisedDataStatsSummary(ElementA, ElementB, new TimePeriod(Spans[0].StartTime, Spans[Spans.Count - 1].EndTime), result, MinSystemNoise, HetroExcessMultiplier, new NormDataPointUncertaintyType(this.ProjectData, ElementA, ElementB));
        }

        /// <summary>
        /// The cache key covers the masses, spans, clean-up, model, proxies, interferences and view
        /// key. A hit is returned without touching the data.
        /// </summary>
        public NormalisedDataStatsSummary GetCorrectedRatioStatsFromModel(Isotope ElementA, Isotope ElementB, List<TimePeriod> TimeSpans, DownHoleFractModel aDHFM, CleanUpRatioOptions CleanUpOptions, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey, out GetDataErrorType ErrorMessage)
        {
            ErrorMessage = GetDataErrorType.None;

            var result = NormDataStatsCache.CheckAndGet_NormalisedDataStats(ElementA, ElementB, TimeSpans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            if (!(result is null))
            {
                return result;
            }

            var AllDriftCorrectedPoints = new List<NormDataPoint>();
            foreach (TimePeriod Span in TimeSpans)
            {
                // A failure in any span returns an empty summary at once, and that summary is not
                // cached.
                var DriftCorrectedDataPoints = GetCorrectedNormDataListFromModel(ElementA, ElementB, Span, aDHFM, Proxies, CleanUpOptions, Interferences, DataViewKey, out ErrorMessage);
                if (ErrorMessage != GetDataErrorType.None)
                {
                    return new NormalisedDataStatsSummary();
                }

                AllDriftCorrectedPoints.AddRange(DriftCorrectedDataPoints);
            }

            var HetroExcessMultiplier = 1.0d;
            var MinSystemNoise = 0.1d;
            if (!(CurrentWorkingProfile is null))
            {
                HetroExcessMultiplier = Options.GetOption("Quant.RatioErrorMultiplier").DoubleValue;
                MinSystemNoise = Options.GetOption("Quant.MinSystemNoise").DoubleValue;
            }

            var innerResult = new NormalisedDataStatsSummary(ElementA, ElementB, new TimePeriod(TimeSpans[0].StartTime, TimeSpans[TimeSpans.Count - 1].EndTime), AllDriftCorrectedPoints, MinSystemNoise, HetroExcessMultiplier, new NormDataPointUncertaintyType(this.ProjectData, ElementA, ElementB));
            // Only a summary built from every span is stored, so a later call with the same inputs
            // returns it from the cache.
            NormDataStatsCache.Set_NormalisedDataStats(ElementA, ElementB, TimeSpans, CleanUpOptions, aDHFM, Proxies, Interferences, innerResult, DataViewKey);
            return innerResult;

        }



        /// <summary>
        /// Returns true as soon as any quant setup has a down-hole model in any of three modes.
        /// Trace elements need both the enable and apply flags. U-Pb ratios must be available and
        /// enabled. Quantified ratios need their apply flag.
        /// </summary>
        public bool AnyDownHoleCorrectionEnabled()
        {
            foreach (var QS in QuantificationSetups.QuantSetups)
            {
                if (QS.EnableTraceElementQuant == true & QS.ApplyDownHoleFractionationCorrection == true)
                {
                    foreach (var QSU in QS.QuantSetups)
                    {
                        if (QSU.DownHoleModel != FractCorrModel.None)
                        {
                            return true;
                        }
                    }
                }

                if (QS.EnableUPbDating == true)
                {
                    var Ratios = QS.UPbDatingOptions.GetRatiosToQuantify();
                    foreach (RadiogenicRatio RR in Ratios)
                    {
                        if (RR.Available == true && RR.Enabled == true && RR.DownHoleModel != FractCorrModel.None)
                        {
                            return true;
                        }
                    }
                }

                if (QS.EnableQuantRatios == true && QS.RatiosToQuantify.ApplyDownHoleCorrections == true)
                {
                    foreach (QuantifiedRatio QR in QS.RatiosToQuantify.Ratios)
                    {
                        if (QR.DownHoleModel != FractCorrModel.None)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only ElementA is checked for trace elements, and a mass the setup does not know throws.
        /// U-Pb needs exactly one matching radiogenic ratio; zero or several give false. A
        /// quantified ratio the setup does not define also gives false.
        /// </summary>
        public bool IsDownHoleCorrectionEnabledForQuantification(QuantSetup QS, Isotope ElementA, Isotope ElementB, QuantificationPurpose ModelType)
        {
            bool result = false;
            var IR = new IsotopeRatio(ElementA, ElementB);

            switch (ModelType)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    {
                        if (QS.EnableTraceElementQuant == true & QS.ApplyDownHoleFractionationCorrection == true)
                        {
                            var QSU = QS.GetQuantSetupUnit(ElementA);
                            if (QSU is object)
                            {
                                result = QSU.DownHoleModel != FractCorrModel.None;
                            }
                            else
                            {
                                throw new Exception("Programming Error: Mass (" + ElementA.ToString() + ") unknown to QS \"" + QS.UniqueName + "\" for trace element analysis.");
                            }
                        }

                        break;
                    }

                case QuantificationPurpose.UPbDating:
                    {
                        if (QS.EnableUPbDating == true)
                        {
                            var Ratios = QS.UPbDatingOptions.GetRatiosForMeasuredRatio(IR);
                            if (Ratios.Count == 1)
                            {
                                result = Ratios[0].DownHoleModel != FractCorrModel.None;
                            }
                        }

                        break;
                    }

                case QuantificationPurpose.QuantifiedRatios:
                    {
                        if (QS.EnableQuantRatios == true & QS.RatiosToQuantify.ApplyDownHoleCorrections == true)
                        {
                            var QR = QS.RatiosToQuantify.GetRatio(IR);
                            if (QR != null)
                            {
                                result = QR.DownHoleModel != FractCorrModel.None;
                            }
                        }

                        break;
                    }
            }

            return result;
        }

        public CleanUpRatioOptions GetNormCleanUpOptionsForQuantification(QuantSetup QS, Isotope ElementA, Isotope ElementB, QuantificationPurpose QuantPurpose, TimePeriod TP)
        {
            // A null TP gives an empty span list, so WasCommonLeadAppliedToIntervals finds no
            // overlap and Pb mass clean-up is kept.
            var Spans = new List<TimePeriod>();
            if (!(TP is null))
            {
                Spans.Add(TP);
            }

            return GetNormCleanUpOptionsForQuantification(QS, ElementA, ElementB, QuantPurpose, Spans);
        }

        /// <summary>
        /// Returns null when no clean-up applies: QS is null, the purpose is trace elements or
        /// disabled, or the setting is neither Enabled nor a per-ratio true. Mass clean-up is v0
        /// only under the RatioOfMeans style and None otherwise. The ratio version passed on is v1.
        /// </summary>
        public CleanUpRatioOptions GetNormCleanUpOptionsForQuantification(QuantSetup QS, Isotope ElementA, Isotope ElementB, QuantificationPurpose QuantPurpose, List<TimePeriod> TPs)
        {
            var CleanUp = false;
            if (QS is null)
            {
                return null;
            }

            RawDataCleanUpVersion CleanUpMassA = RawDataCleanUpVersion.None;
            RawDataCleanUpVersion CleanUpMassB = RawDataCleanUpVersion.None;
            var RatioV = RatioCleanUpVersion.v1;

            var AnalysisComputationStyle = Options.GetOption("Quant.AnalysisComputationStyle").StringValue;
            if (AnalysisComputationStyle == "RatioOfMeans")
            {
                CleanUpMassA = RawDataCleanUpVersion.v0;
                CleanUpMassB = RawDataCleanUpVersion.v0;
            }

            var IR = new IsotopeRatio(ElementA, ElementB);
            string CleanupSetting;

            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    {
                        return null;
                    }
                // Too complex to clean up, it is done in processing and once again in quant.
                case QuantificationPurpose.UPbDating:
                    {
                        if (QS.EnableUPbDating)
                        {

                            var RadRatios = QS.UPbDatingOptions.GetRatiosForMeasuredRatio(IR);

                            CleanupSetting = QS.QuantOptions.GetOption("QSQuant.CleanUp.CleanUpBeforeQuantification").StringValue;
                            switch (CleanupSetting ?? "")
                            {
                                case "Enabled":
                                    {
                                        CleanUp = true;
                                        break;
                                    }

                                case "PerRatioSetting":
                                    {
                                        // A per-ratio setting is honoured only when exactly one
                                        // radiogenic ratio matches the measured ratio; otherwise
                                        // clean-up stays off.
                                        if (RadRatios.Count == 1)
                                        {
                                            CleanUp = RadRatios[0].CleanUpBeforeQuantification;
                                        }

                                        break;
                                    }
                            }

                            if (CleanUp == true)
                            {
                                // When common-lead correction overlaps the target intervals,
                                // clean-up is dropped for the Pb mass or masses and kept for the
                                // other mass. Example: for a Pb/U ratio under RatioOfMeans,
                                // CleanUpMassA becomes None while CleanUpMassB stays v0.
                                if ((ElementA.Symbol == ElementSymbol.Pb | ElementB.Symbol == ElementSymbol.Pb) &&
                                    WasCommonLeadAppliedToIntervals(QS, TPs))
                                {
                                    if (ElementA.Symbol == ElementSymbol.Pb)
                                    {
                                        CleanUpMassA = RawDataCleanUpVersion.None;
                                    }

                                    if (ElementB.Symbol == ElementSymbol.Pb)
                                    {
                                        CleanUpMassB = RawDataCleanUpVersion.None;
                                    }
                                }

                                return GetDefaultNormDataCleanUpOptions(CleanUpMassA, CleanUpMassB, RatioV, QS);
                            }
                        }

                        break;
                    }

                case QuantificationPurpose.QuantifiedRatios:
                    {
                        if (QS.EnableQuantRatios)
                        {
                            var QR = QS.RatiosToQuantify.GetRatio(IR);

                            CleanupSetting = QS.QuantOptions.GetOption("QSQuant.CleanUp.CleanUpBeforeQuantification").StringValue;
                            switch (CleanupSetting)
                            {
                                case "Enabled":
                                    {
                                        CleanUp = true;
                                        break;
                                    }

                                case "PerRatioSetting":
                                    {
                                        if (QR != null)
                                        {
                                            CleanUp = QR.CleanUpBeforeQuantification;
                                        }

                                        break;
                                    }
                            }

                            if (CleanUp == true)
                            {
                                return GetDefaultNormDataCleanUpOptions(CleanUpMassA, CleanUpMassB, RatioV, QS);
                            }
                        }

                        break;
                    }
            }

            return null;
        }
        /// <summary>
        /// True when any common-lead correction interval intersects any target period. A null list,
        /// U-Pb dating switched off, or no common-lead removal gives false.
        /// </summary>
        private bool WasCommonLeadAppliedToIntervals(QuantSetup QS, List<TimePeriod> TargetTPs)
        {
            if (TargetTPs is null)
            {
                return false;
            }

            if (QS.EnableUPbDating & QS.UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
            {
                var CommonLeadApplyToIntervals = CommonLeadRemoval.GetCommonLeadCorrectionIntervals(this, QS);
                for (int i = 0; i < CommonLeadApplyToIntervals.Count; i++)
                {
                    for (int j = 0; j < TargetTPs.Count; j++)
                    {
                        if (CommonLeadApplyToIntervals[i].Intersects(TargetTPs[j]))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
