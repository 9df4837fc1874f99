/*
 * Builds the default automatic calibration for one mass against its internal standard and adds it
 * to the project's calibration collection. It reads curve-fitting limits from the profile and
 * project options, then tries polynomial orders from constant upward and keeps the lowest order
 * whose curve never goes negative, has few enough outliers, and stays inside error envelopes
 * between, before and after the calibration time-span groups. When the chosen curve is not
 * constant and the first or last group lies far from the project's ends, extra constant
 * calibrations cover those ends. When no order passes, the work is handed to
 * CreateSeparateCalibrationCurves with the same arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LADRlib.Analysis;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Plotting;
using LADRlib.Processing;
using LADRlib.SRM;
using LADRlib.Util;
using MathNet.Numerics.LinearAlgebra.Double;
using LADRlib.Processing.CleanUp;
using System.Runtime.CompilerServices;

namespace LADRlib
{
    public partial class Project
    {
        #region Default Calibrations
        /// <summary>
        /// Returns true once calibrations are added, and false with ErrorMessage set when factor
        /// updates or ratio statistics fail. aMass_TimeSpanGroups drives every fitting check and
        /// must hold at least one group, because its first and last entries are indexed before any
        /// test. aMass_AllTimeSpans become the integration periods of the main calibration.
        /// </summary>
        private bool CreateAutoCalibration(QuantSetup aQS, Isotope aMass, Isotope aMass_IS, SRM.SRM aMass_SRM, List<TimePeriod> aMass_AllTimeSpans, List<TimePeriod> aMass_TimeSpans, List<List<TimePeriod>> aMass_TimeSpanGroups, List<List<TimePeriod>> aMass_AllTimeSpanGroups, QuantificationPurpose QuantPurpose, LaserParams someLaserParams, QuantFactor QuantificationFactor, ProxyRatio Proxies, bool ClearFirst, out string ErrorMessage)
        {
            if (Proxies != null)
            {
                // The parameter is reassigned to a Clone before UpdateFactors runs against the
                // SRM, so every later use in this method, including the copies attached to each
                // candidate, sees the updated clone.
                Proxies = Proxies.Clone();
                if (!Proxies.UpdateFactors(aMass_SRM, out ErrorMessage))
                {
                    return false;
                }
            }

            if (QuantificationFactor != null)
            {
                // Same pattern as for Proxies: clone first, then refresh the factors from the
                // quant setup and SRM, returning false with the updater's message on failure.
                QuantificationFactor = QuantificationFactor.Clone();
                if (!QuantificationFactor.UpdateFactors(aQS, aMass_SRM, out ErrorMessage))
                {
                    return false;
                }
            }

            // Both objects are updated before this check, so supplying both costs the two
            // UpdateFactors calls and then throws instead of returning false.
            if (Proxies != null && QuantificationFactor != null)
            {
                throw new Exception("Unable to generate calibration for mass " + aMass.ToString() + ". Can't have proxies and quantificationfactors at the same time.");
            }
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: CreateAutoCalibration(" + aMass.ToString() + ")");
            // On the earlier return-false paths ErrorMessage was already assigned through
            // UpdateFactors' out argument; from here on it starts empty and is overwritten only on
            // failure.
            ErrorMessage = "";
            if (ClearFirst)
            {
                // With ClearFirst, existing calibrations matching this mass, IS, setup, purpose,
                // laser parameters and factors are removed before new ones are added.
                RemoveMassFromCalibrations(aMass, aMass_IS, aQS, QuantPurpose, someLaserParams, Proxies, QuantificationFactor);
            }

            #region Pull parameters from profile options
            Isotope InitialMass = aMass;
            Isotope InitialIS = aMass_IS;
            // With a quantification factor, ratio data is read from the factor's measured ratio
            // masses, while the calibration is still labelled with aMass and aMass_IS.
            if (QuantificationFactor != null)
            {
                InitialMass = QuantificationFactor.MeasuredRatio.Mass1;
                InitialIS = QuantificationFactor.MeasuredRatio.Mass2;
            }
            // MassKey is used only to look up the laser-parameter mask for each candidate
            // calibration.
            MassRatioResultKey MassKey = new MassRatioResultKey(QuantPurpose, aMass, aMass_IS, new IsotopeRatio(InitialMass, InitialIS));
            string Mass_CurveFit = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.CurveFit").StringValue;
            // Enum.Parse ignores case here, and throws if the option text names no
            // CalibrationComputationType member.
            CalibrationComputationType CurveFit = (CalibrationComputationType)Enum.Parse(typeof(CalibrationComputationType), Mass_CurveFit, true);
            double Mass_MinSysNoise = Options.GetOption("Quant.MinSystemNoise").DoubleValue;
            double Mass_BinomialMultiplier = Options.GetOption("Quant.RatioErrorMultiplier").DoubleValue;
            // The option is stored as a percentage; dividing by 100 turns, for example, 20 into
            // 0.2 for the outlier count test.
            double Mass_NumOutliersThreshPerc = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.NumOutliersThresholdPercent").DoubleValue / 100.0;
            double Mass_OutliersVarMult = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.OutlierVarianceMultiplier").DoubleValue;
            double Mass_MinPolyFactor = Options.GetOption("Quant.MinPolyFittingFactor").DoubleValue;
            double Mass_WiggleEnvVarMult = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.WiggleEnvelope_VarianceMultiplier").DoubleValue;
            double Mass_PolyLimitThreshold = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.PolyExtrapolationThreshold").DoubleValue;
            // Converts the extrapolation threshold percentage to a time, e.g. a project ending at
            // 1000 with a threshold of 10 gives 100.
            double Mass_PolyLimitThresholdAsTimepoint = ProjectData.MaximumTimepoint * (Mass_PolyLimitThreshold / 100.0);
            // These clean-up options are used only when ratios are computed for the individual
            // sub-periods of a multi-period group.
            CleanUpRatioOptions NormCleanup = GetNormCleanUpOptionsForQuantification(aQS, InitialMass, InitialIS, QuantPurpose, aMass_AllTimeSpans);
            #endregion

            #region Set Max Polynomial Order
            // Maps the configured curve type to the highest polynomial order that will be tried;
            // any type outside Constant to Poly8 reaches the default branch and throws.
            int MaxPoly = 8;
            switch (CurveFit)
            {
                case CalibrationComputationType.Constant:
                    MaxPoly = 0;
                    break;
                case CalibrationComputationType.Linear:
                    MaxPoly = 1;
                    break;
                case CalibrationComputationType.Poly2:
                    MaxPoly = 2;
                    break;
                case CalibrationComputationType.Poly3:
                    MaxPoly = 3;
                    break;
                case CalibrationComputationType.Poly4:
                    MaxPoly = 4;
                    break;
                case CalibrationComputationType.Poly5:
                    MaxPoly = 5;
                    break;
                case CalibrationComputationType.Poly6:
                    MaxPoly = 6;
                    break;
                case CalibrationComputationType.Poly7:
                    MaxPoly = 7;
                    break;
                case CalibrationComputationType.Poly8:
                    MaxPoly = 8;
                    break;
                default:
                    throw new Exception("Programing error: invalid curve type for method CreateAutoCalibration()");
            }

            // Too few groups lower the maximum order. For example, Poly3 with a factor of 2 needs
            // 6 groups; with 5 groups the order becomes floor(5 / 2) = 2.
            double MinTimeSpansForPoly = MaxPoly * Mass_MinPolyFactor;
            if (aMass_TimeSpanGroups.Count < MinTimeSpansForPoly)
            {
                MaxPoly = (int)Math.Floor(aMass_TimeSpanGroups.Count / Mass_MinPolyFactor);
            }
            // Keeps the order at zero or above, so the search loop always runs at least once.
            if (MaxPoly < 0)
            {
                MaxPoly = 0;
            }
            #endregion

            string OutcomeMessage = "";
            CalibrationObject FinalCalibration = null;

            // This step sets the sampling spacing for every curve scan below: the negativity scan
            // and the three wiggle checks.
            double Mass_CalibrationAssessmentMassTimeStep = GetCalibrationAssessmentMassTimeStep(aMass);

            //Check if there is effectively no contribution at the begining
            List<TimePeriod> FirstPeriod = aMass_TimeSpanGroups[0];
            // An empty group list makes the indexing above throw. When the start or end constant
            // is added, these first and last groups stay as the plateau anchors, because the
            // wiggle checks that reassign them are skipped.
            List<TimePeriod> LastPeriod = aMass_TimeSpanGroups[aMass_TimeSpanGroups.Count - 1];


            GetDataErrorType GDET = GetDataErrorType.None;
            // Only the mean times of the first and last groups are used from these stats, to
            // decide whether constant plateaus are needed at either end.
            NormalisedDataStatsSummary FirstStats = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, FirstPeriod, QuantPurpose, Proxies, out GDET);
            if (GDET != GetDataErrorType.None)
            {
                ErrorMessage = "Unable to create automatic calibrations for " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                return false;
            }
            NormalisedDataStatsSummary LastStats = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, LastPeriod, QuantPurpose, Proxies, out GDET);
            if (GDET != GetDataErrorType.None)
            {
                ErrorMessage = "Unable to create automatic calibrations for mass " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                return false;
            }

            // With the 100 threshold from the example above, a first group centred at 150 adds a
            // start plateau. A last group centred at 850 in a 1000-long project leaves a gap of
            // 150, so an end plateau is added too.
            bool AddConstForStart = FirstStats.Stats_Time.Mean > Mass_PolyLimitThresholdAsTimepoint;
            bool AddConstForEnd = (ProjectData.MaximumTimepoint - LastStats.Stats_Time.Mean) > Mass_PolyLimitThresholdAsTimepoint;

            bool FoundPoly = false;
            // Orders are tried from lowest to highest and the first one passing every check wins.
            // FinalCalibration keeps the last candidate even when all orders fail, which is why
            // FoundPoly is tested afterwards.
            for (int i = 0; i <= MaxPoly; i++)
            {
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Assessing poly order " + i.ToString() + ".");
                // A fresh object for each order keeps any state from a rejected candidate out of
                // the next attempt.
                FinalCalibration = new CalibrationObject();
                FinalCalibration.QuantSetupName = aQS.UniqueName;
                FinalCalibration.QuantPurpose = QuantPurpose;
                FinalCalibration.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
                FinalCalibration.Mass = aMass;
                FinalCalibration.InternalStandard = aMass_IS;
                FinalCalibration.StandardReferenceMaterial = aMass_SRM.UniqueName;
                FinalCalibration.AddIntegrationPeriods(aMass_AllTimeSpans);
                FinalCalibration.LaserParameters = someLaserParams.Clone();
                // The mask comes from the quant setup for this mass and ratio key, while the laser
                // parameters themselves are a clone of the caller's.
                FinalCalibration.LaserParametersMask = aQS.GetCalibrationsParamsMask(MassKey);
                if (Proxies != null)
                {
                    FinalCalibration.Proxies = Proxies.Clone();
                }
                if (QuantificationFactor != null)
                {
                    FinalCalibration.QuantificationFactor = QuantificationFactor.Clone();
                }

                FinalCalibration.SetName("Auto");
                // Validity starts as the whole project from zero to MaximumTimepoint; the plateau
                // logic later trims its ends.
                FinalCalibration.TimeValidity.FullApplicability(ProjectData.MaximumTimepoint);
                //Check if mass and IS are the same
                if (InitialMass == InitialIS)
                {
                    // When the data mass equals the internal standard, a constant calibration is
                    // added on the first pass and the method returns at once, skipping all checks
                    // and the closing action-log entry.
                    FinalCalibration.SetName("Auto, Constant for IS");
                    FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Constant;
                    Calibrations.LazyAdd(FinalCalibration);
                    return true;
                }

                // The loop index picks the computation type, so order 1 is Linear and order 0 is
                // Constant; the curve values below are computed for this type.
                switch (i)
                {
                    case 8:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly8;
                        break;
                    case 7:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly7;
                        break;
                    case 6:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly6;
                        break;
                    case 5:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly5;
                        break;
                    case 4:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly4;
                        break;
                    case 3:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly3;
                        break;
                    case 2:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Poly2;
                        break;
                    case 1:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Linear;
                        break;
                    case 0:
                        FinalCalibration.CompType = LADRlib.Calibration.CalibrationComputationType.Constant;
                        break;
                }

                // The outcome text is overwritten by later rejections, and the final one reaches
                // the action log at the end.
                OutcomeMessage = "Assessing curve order: " + CurveFit.ToString();

                #region Check if linear or exponential goes negative at any point

                // The negativity scan covers only the time range where the data mass has data, not
                // the whole project.
                double StartTimeOfMass = ProjectData.GetMassDataList(InitialMass).MinimumTimepoint;
                double EndTimeOfMass = ProjectData.GetMassDataList(InitialMass).MaximumTimepoint;
                bool WorksOutNegative = false;
                for (double T = StartTimeOfMass; T <= EndTimeOfMass; T += Mass_CalibrationAssessmentMassTimeStep)
                {
                    // Any negative value of the candidate in that range rejects this order and
                    // moves to the next one.
                    double ResVal = GetCalibrationValue_Curve(FinalCalibration, T);
                    if (ResVal < 0)//Really we only want to bother if its negative
                    {
                        WorksOutNegative = true;
                        break;
                    }
                }
                if (WorksOutNegative)
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Curve goes negative, trying next order.");
                    continue;
                }
                #endregion

                #region Check curve missfit for global curve

                // Groups with a zero ratio go into GoodTimeSpans and failing groups into
                // OutlierTimeSpanGroups; the wiggle checks anchor only on groups found in neither
                // list.
                List<List<TimePeriod>> OutlierTimeSpanGroups = new List<List<TimePeriod>>();
                List<List<TimePeriod>> GoodTimeSpans = new List<List<TimePeriod>>();
                int NumOutliers = 0;
                int NumAssessed = 0;
                // Each group's corrected ratio is compared with the candidate's prediction at the
                // group's mean time.
                foreach (List<TimePeriod> CurrentTimeSpan in aMass_TimeSpanGroups)
                {
                    NormalisedDataStatsSummary Ratio_LiveInfo = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, CurrentTimeSpan, QuantPurpose, Proxies, out GDET);
                    if (GDET != GetDataErrorType.None)
                    {
                        ErrorMessage = "Unable to create automatic calibrations for mass " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                        return false;
                    }
                    Value ActualRatio = Ratio_LiveInfo.GetRatioForCalibrations(CurrentWorkingProfile,this);


                    // Zero-ratio groups are not counted in NumAssessed, so they neither raise nor
                    // lower the outlier threshold.
                    if (ActualRatio.Number == 0) //If we have no actual data, its not an outlier, but equally its not a data point we can use
                    {
                        GoodTimeSpans.Add(CurrentTimeSpan);
                        continue;
                    }

                    NumAssessed++;
                    double PredictedRatio = GetCalibrationValue_Curve(FinalCalibration, Ratio_LiveInfo.Stats_Time.Mean);

                    //Technically could total error but this is slow to solve and we are interested in median values at each time
                    #region Pos and neg error comparison
                    if (CurrentTimeSpan.Count > 1)//Only need this if we have integration periods with multiple time periods
                    {
                        // Each sub-period's ratio comes from GetNormDataStats with the clean-up
                        // options and interferences, not from the corrected group stats used
                        // above.
                        List<double> PerPeriodRatioAverages = new List<double>();
                        foreach (TimePeriod SubPeriod in CurrentTimeSpan)
                        {
                            NormalisedDataStatsSummary Ratio_LiveInfoPerPeriod = GetNormDataStats(InitialMass, InitialIS, SubPeriod, NormCleanup, Proxies, aQS.Interferences, aQS.GetDataViewKey(QuantPurpose));
                            PerPeriodRatioAverages.Add(Ratio_LiveInfoPerPeriod.GetRatioForCalibrations(CurrentWorkingProfile, this).Number);
                        }
                        // A prediction inside the spread of the sub-period averages accepts the
                        // group without the error test. For example, averages 0.9 and 1.1 with a
                        // prediction of 1.0 pass here.
                        if (PredictedRatio <= PerPeriodRatioAverages.Max() && PredictedRatio >= PerPeriodRatioAverages.Min())
                        {
                            continue;
                        }
                    }
                    #endregion

                    #region Is actual data outside of the convential uncert bounds?
                    // For example, an actual ratio of 1.00 with a symmetric absolute error of 0.02
                    // and a multiplier of 3 allows 0.06, so a prediction of 1.07 is an outlier.
                    if (Math.Abs(PredictedRatio - ActualRatio.Number) > (ActualRatio.GetAbsoluteError().Symmetric.SymmetricError * Mass_OutliersVarMult))
                    {
                        OutlierTimeSpanGroups.Add(CurrentTimeSpan);
                        NumOutliers++;
                    }
                    #endregion


                }
                // The threshold is truncated. With 10 groups assessed and 0.2, the limit is 2 and
                // 3 outliers reject the order. With nothing assessed the limit is 0 and zero
                // outliers pass.
                if (NumOutliers > (int)(NumAssessed * Mass_NumOutliersThreshPerc))
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Too many outliers ( " + NumOutliers.ToString() + "/" + NumAssessed.ToString() + " > " + Mass_NumOutliersThreshPerc.ToString("0.00") + "), trying next order.");
                    OutcomeMessage = "Curve missfit assessment found too many outliers ( " + NumOutliers.ToString() + "/" + NumAssessed.ToString() + " > " + Mass_NumOutliersThreshPerc.ToString("0.00") + "). Splitting to per-sample calibrations.";
                    continue;
                }
                #endregion

                #region Drunk Wiggle test between time periods
                bool TooWiggly = false;
                // Walks pairs of neighbouring usable groups, skipping over zero-ratio and outlier
                // groups between them.
                for (int i2 = 0; i2 < aMass_TimeSpanGroups.Count - 1; i2++)
                {
                    List<TimePeriod> TimeSpan1 = aMass_TimeSpanGroups[i2];
                    List<TimePeriod> TimeSpan2 = aMass_TimeSpanGroups[i2 + 1];
                    // Only a usable first group starts a pair; otherwise the loop moves on to the
                    // next index.
                    if (!OutlierTimeSpanGroups.Contains(TimeSpan1) && !GoodTimeSpans.Contains(TimeSpan1))//Check this span is OK first
                    {
                        bool FoundOK = false;
                        int iNext = i2 + 1;
                        // Searches forward for the next usable group. If none is found the scan
                        // stops, since no pair remains to compare.
                        for (int i2Next = i2 + 1; i2Next < aMass_TimeSpanGroups.Count; i2Next++)
                        {
                            TimeSpan2 = aMass_TimeSpanGroups[i2Next];
                            if (!OutlierTimeSpanGroups.Contains(TimeSpan2) && !GoodTimeSpans.Contains(TimeSpan2))//Check this span is OK first
                            {
                                FoundOK = true;
                                iNext = i2Next;
                                break;
                            }
                        }
                        if (!FoundOK)
                        {
                            break;
                        }
                        // Setting the index one short of the partner means the loop increment
                        // makes the partner the first group of the next pair.
                        i2 = iNext - 1;//Will get skipped to i2Next

                        NormalisedDataStatsSummary FirstStats2 = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, TimeSpan1, QuantPurpose, Proxies, out GDET);
                        if (GDET != GetDataErrorType.None)
                        {
                            ErrorMessage = "Unable to create automatic calibrations for mass " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                            return false;
                        }
                        NormalisedDataStatsSummary LastStats2 = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, TimeSpan2, QuantPurpose, Proxies, out GDET);
                        if (GDET != GetDataErrorType.None)
                        {
                            ErrorMessage = "Unable to create automatic calibrations for mass " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                            return false;
                        }
                        Value FirstRatio = FirstStats2.GetRatioForCalibrations(CurrentWorkingProfile,this);
                        Value LastRatio = LastStats2.GetRatioForCalibrations(CurrentWorkingProfile,this);
                        Error FirstRatio_RelError = FirstRatio.GetRelativeError();
                        Error LastRatio_RelError = LastRatio.GetRelativeError();
                        // Relative errors of the two groups are combined in quadrature. For
                        // example, 0.01 and 0.02 give sqrt(0.0005) ≈ 0.0224.
                        double AvgRelError_Up = Math.Sqrt(Math.Pow(FirstRatio_RelError.PositiveError, 2) + Math.Pow(LastRatio_RelError.PositiveError, 2));
                        double AvgRelError_Down = Math.Sqrt(Math.Pow(FirstRatio_RelError.NegativeError, 2) + Math.Pow(LastRatio_RelError.NegativeError, 2));


                        // The combined error is widened by both multipliers. With 2 and 3, 0.0224
                        // becomes about 0.134, an envelope of roughly ±13% around the chord.
                        double FirstError = AvgRelError_Up * Mass_WiggleEnvVarMult * Mass_OutliersVarMult;
                        double LastError = AvgRelError_Down * Mass_WiggleEnvVarMult * Mass_OutliersVarMult;
                        double RatioA = GetCalibrationValue_Curve(FinalCalibration, FirstStats2.Stats_Time.Mean);
                        double RatioB = GetCalibrationValue_Curve(FinalCalibration, LastStats2.Stats_Time.Mean);
                        // A straight line through the curve's own values at the two mean times
                        // forms the reference the curve must stay close to between them.
                        PolyFitEquation BestFit = PolyFit.Fit(new double[]{ FirstStats2.Stats_Time.Mean, LastStats2.Stats_Time.Mean}, new double[] { RatioA,RatioB}, 1);
                        double TimeStep = Mass_CalibrationAssessmentMassTimeStep;
                        // Capping the step at half the gap makes sure at least one interior point
                        // is sampled even when the groups are close together.
                        if (TimeStep > (LastStats2.Stats_Time.Mean - FirstStats2.Stats_Time.Mean) / 2)
                        {
                            TimeStep = (LastStats2.Stats_Time.Mean - FirstStats2.Stats_Time.Mean) / 2;
                        }
                        for (double T = FirstStats2.Stats_Time.Mean + TimeStep; T < LastStats2.Stats_Time.Mean; T += TimeStep)
                        {
                            double ActualRatio = GetCalibrationValue_Curve(FinalCalibration, T);
                            double BestFitRatio = BestFit.Compute(T);
                            // The envelope is relative to the chord value, with the upward error
                            // setting the upper bound and the downward error the lower bound.
                            double UpperBound = BestFitRatio + (BestFitRatio * FirstError);
                            double LowerBound = BestFitRatio - (BestFitRatio * LastError);
                            if (ActualRatio > UpperBound || ActualRatio < LowerBound)
                            {
                                TooWiggly = true;
                                break;
                            }
                        }

                        if (TooWiggly)
                        {
                            break;
                        }
                    }
                }
                // A single sample outside any pair's envelope rejects this order.
                if (TooWiggly)
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Curve is too wiggly (between intervals check).");
                    continue;
                }
                #endregion

                #region Wiggle check for start of data
                // When a start plateau will replace the curve there, the curve's shape before the
                // first group does not matter, so the check is skipped.
                if (AddConstForStart)
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Skipping wiggle check at start - will add constant curve here.");
                }
                else
                {
                    // Finds the earliest usable group. FirstPeriod is reassigned here, and the
                    // final calibration's plateau code reads this variable later.
                    bool FirstFound = false;
                    for (int i2 = 0; i2 < aMass_TimeSpanGroups.Count; i2++)
                    {
                        FirstPeriod = aMass_TimeSpanGroups[i2];
                        if (!OutlierTimeSpanGroups.Contains(FirstPeriod) && !GoodTimeSpans.Contains(FirstPeriod))//Check this span is OK first
                        {
                            FirstFound = true;
                            break;
                        }
                    }
                    if (FirstFound)
                    {
                        NormalisedDataStatsSummary FirstStats2 = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, FirstPeriod, QuantPurpose, Proxies, out GDET);
                        if (GDET != GetDataErrorType.None)
                        {
                            ErrorMessage = "Unable to create automatic calibrations for mass " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                            return false;
                        }
                        Value FirstRatio = FirstStats2.GetRatioForCalibrations(CurrentWorkingProfile,this);
                        double RatioFirst = GetCalibrationValue_Curve(FinalCalibration, FirstStats2.Stats_Time.Mean);
                        double FirstError = FirstRatio.GetRelativeError().PositiveError * Mass_WiggleEnvVarMult * Mass_OutliersVarMult;
                        double FirstErrorNeg = FirstRatio.GetRelativeError().NegativeError * Mass_WiggleEnvVarMult * Mass_OutliersVarMult;

                        // The envelope is centred on the curve's value at the first group's mean
                        // time, scaled by that group's own relative errors and both multipliers.
                        double FirstUpperBound = RatioFirst + (RatioFirst * FirstError);
                        double FirstLowerBound = RatioFirst - (RatioFirst * FirstErrorNeg);

                        double TimeStep = Mass_CalibrationAssessmentMassTimeStep;
                        // The step is capped at half the distance from time zero to the mean, so
                        // at least one point before the first group is sampled.
                        if (TimeStep > (FirstStats2.Stats_Time.Mean / 2))
                        {
                            TimeStep = FirstStats2.Stats_Time.Mean / 2;
                        }
                        // Sampling starts one step after zero and stops before the mean time,
                        // checking how the curve extrapolates back to the project start.
                        for (double T = TimeStep; T < FirstStats2.Stats_Time.Mean; T += TimeStep)
                        {
                            double ActualRatio = GetCalibrationValue_Curve(FinalCalibration, T);
                            if (ActualRatio > FirstUpperBound || ActualRatio < FirstLowerBound)
                            {
                                TooWiggly = true;
                                break;
                            }
                        }
                    }

                    if (TooWiggly)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Curve is too wiggly (start of project check).");
                        continue;
                    }
                }


                #endregion

                #region Wiggle check for end of data
                // Mirrors the start logic: an end plateau makes the extrapolation past the last
                // group irrelevant.
                if (AddConstForEnd)
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Skipping wiggle check at end - will add constant curve here.");
                }
                else
                {
                    // Scans backwards for the latest usable group and leaves LastPeriod set to it.
                    bool LastFound = false;
                    for (int i2 = aMass_TimeSpanGroups.Count - 1; i2 >= 0; i2--)
                    {
                        LastPeriod = aMass_TimeSpanGroups[i2];
                        if (!OutlierTimeSpanGroups.Contains(LastPeriod) && !GoodTimeSpans.Contains(LastPeriod))//Check this span is OK first
                        {
                            LastFound = true;
                            break;
                        }
                    }


                    if (LastFound)
                    {
                        NormalisedDataStatsSummary LastStats2 = GetCorrectedRatioStats(aQS, InitialMass, InitialIS, LastPeriod, QuantPurpose, Proxies, out GDET);
                        if (GDET != GetDataErrorType.None)
                        {
                            ErrorMessage = "Unable to create automatic calibrations for mass " + aMass.ToString() + ". Unable to get down hole corrected normalised data. Error: " + GDET.ToString();
                            return false;
                        }
                        Value LastRatio = LastStats2.GetRatioForCalibrations(CurrentWorkingProfile,this);
                        double RatioLast = GetCalibrationValue_Curve(FinalCalibration, LastStats2.Stats_Time.Mean);
                        double LastError = LastRatio.GetRelativeError().PositiveError * Mass_WiggleEnvVarMult * Mass_OutliersVarMult;
                        double LastErrorNeg = LastRatio.GetRelativeError().NegativeError * Mass_WiggleEnvVarMult * Mass_OutliersVarMult;

                        double LastUpperBound = RatioLast + (RatioLast * LastError);
                        double LastLowerBound = RatioLast - (RatioLast * LastErrorNeg);

                        double TimeStep = Mass_CalibrationAssessmentMassTimeStep;
                        // The step is capped at half the remaining distance to MaximumTimepoint,
                        // so at least one point after the last group is checked.
                        if (TimeStep > ((ProjectData.MaximumTimepoint - LastStats2.Stats_Time.Mean) / 2))
                        {
                            TimeStep = (ProjectData.MaximumTimepoint - LastStats2.Stats_Time.Mean) / 2;
                        }
                        for (double T = (LastStats2.Stats_Time.Mean + TimeStep); T < ProjectData.MaximumTimepoint; T += TimeStep)
                        {
                            double ActualRatio = GetCalibrationValue_Curve(FinalCalibration, T);
                            if (ActualRatio > LastUpperBound || ActualRatio < LastLowerBound)
                            {
                                TooWiggly = true;
                                break;
                            }
                        }
                    }

                    if (TooWiggly)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Curve is too wiggly (end of project check).");
                        continue;
                    }
                }
                #endregion

                // Reaching here means every check passed; FoundPoly marks FinalCalibration as
                // accepted.
                FoundPoly = true;
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: Poly order " + i.ToString() + " has passed checks and is valid..");
                break;
            }

            if (FoundPoly && FinalCalibration != null)
            {
                #region Fully valid poly found = Add in calibration and constants for large pockets at the start or end of a project
                // Assigns another Clone of the updated quantification factor to the accepted
                // calibration before it is added.
                if (QuantificationFactor != null)
                {
                    FinalCalibration.QuantificationFactor = QuantificationFactor.Clone();
                }
                Calibrations.LazyAdd(FinalCalibration);
                // Plateaus are added only beside non-constant curves, since a constant already
                // extrapolates flat.
                if (FinalCalibration.CompType != CalibrationComputationType.Constant)
                {
                    if (AddConstForStart)
                    {
                        FinalCalibration.TimeValidity.Sort();
                        // The main curve's validity now starts at the first group's first period.
                        // The plateau clone takes validity from zero to that time, with only that
                        // group as its integration periods.
                        double NewStartTime = FirstPeriod[0].StartTime;
                        FinalCalibration.TimeValidity.UpdateStartTime(0, NewStartTime);

                        CalibrationObject FinalPlateauCal = FinalCalibration.Clone();
                        FinalPlateauCal.SetName("Auto, Constant Start");
                        FinalPlateauCal.DisplayColour = new Colour(true);
                        FinalPlateauCal.ClearCache();
                        // ClearCache is called before the type changes to Constant, so the
                        // plateau's values are computed for its own type and periods.
                        FinalPlateauCal.CompType = CalibrationComputationType.Constant;
                        FinalPlateauCal.SetIntegrationPeriods(FirstPeriod);
                        FinalPlateauCal.TimeValidity.SetTimePeriod(new TimePeriod(0, NewStartTime));
                        Calibrations.LazyAdd(FinalPlateauCal);
                    }
                    if (AddConstForEnd)
                    {
                        FinalCalibration.TimeValidity.Sort();
                        // The end boundary is the start of the last group's first period, so the
                        // main curve ends there and the end plateau runs from that time to
                        // MaximumTimepoint.
                        double NewEndTime = LastPeriod[0].StartTime;
                        FinalCalibration.TimeValidity.UpdateEndTime(FinalCalibration.TimeValidity.GetLastIndex(), NewEndTime);


                        CalibrationObject FinalPlateauCal = FinalCalibration.Clone();
                        FinalPlateauCal.SetName("Auto, Constant End");
                        FinalPlateauCal.DisplayColour = new Colour(true);
                        FinalPlateauCal.ClearCache();
                        FinalPlateauCal.CompType = CalibrationComputationType.Constant;

                        FinalPlateauCal.SetIntegrationPeriods(LastPeriod);
                        FinalPlateauCal.TimeValidity.SetTimePeriod(new TimePeriod(NewEndTime, ProjectData.MaximumTimepoint));

                        Calibrations.LazyAdd(FinalPlateauCal);
                    }
                }
                #endregion
            }
            else
            {
                #region Outlier mass ends up with no full valid poly - may have just missing selection in builder so create an individual model for each time span
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto CAL [" + aMass.ToString() + "/" + aMass_IS.ToString() + ", " + QuantPurpose.ToString() + "]: No valid poly order identified, splitting to per-sample models.");
                OutcomeMessage = "No valid poly order identified. Splitting to per-sample calibrations.";

                // With no valid order, per-sample calibrations are built from the same inputs,
                // including ClearFirst and the updated factors; their failure message is passed
                // straight through.
                if (!CreateSeparateCalibrationCurves(aQS, aMass, aMass_IS, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_TimeSpanGroups, aMass_AllTimeSpanGroups, QuantPurpose, someLaserParams, QuantificationFactor, Proxies, ClearFirst, out ErrorMessage))
                {
                    return false;
                }
                #endregion

            }
            // Only paths that reach here log the outcome, so the early IS-equals-mass return and
            // the failure returns leave no action-log entry.
            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Default Calibration for " + aMass.ToString() + ": " + OutcomeMessage);
            return true;
        }
        #endregion
    }
}
