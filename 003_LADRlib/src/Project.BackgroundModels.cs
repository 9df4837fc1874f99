/*
 * Builds the gas blank (background) models for each mass in a project and keeps dependent results
 * consistent when they change. SetDefaultBackgrounds clears the existing models, optionally
 * removes spikes, then runs CreateAutoGasBlank for every mass, either in parallel or serially, and
 * honours the abort flag. CreateAutoGasBlank starts at a configured polynomial order and works
 * downward. It rejects candidate curves that go negative, have too many outlier intervals, or
 * wander outside envelopes between intervals or at the project ends. The first curve that passes
 * is kept; if none passes, it falls back to the piecewise models built by
 * CreateSeparateBackgroundCurvesForMass. Each model-building method first calls
 * BackgroundsForMassChanged so that stale results, calibrations and down-hole models for that mass
 * are dropped.
 */
using System;
using System.Collections.Generic;

namespace LADRlib

{
    public partial class Project
    {
        /// <summary>
        /// Replaces every gas blank model with freshly generated automatic ones. The steps run in
        /// this order: clear, reset results, despike, sort, then build per mass. On abort the list
        /// ends empty. Every surviving model is flagged as an automatic default.
        /// </summary>
        public void SetDefaultBackgrounds()
        {
            // Guarantees a list exists so the Clear below and the per-mass adds have somewhere to
            // go.
            if (Backgrounds.BackgroundList == null) {
                Backgrounds.BackgroundList = new List<Background.BackgroundObject>();
            }

            Backgrounds.BackgroundList.Clear();
            Backgrounds.ExclusionPeriods.Clear();

            // Results are reset before the empty-span check, so they are invalidated even when no
            // models end up being built.
            ResetResults("New gas blank models have been created.");

            // With no working spans there is nothing to fit, so the model list stays empty and no
            // model gets the auto-default flag.
            if ((Backgrounds.WorkingTimeSpans == null) || (Backgrounds.WorkingTimeSpans.Count <= 0))
            {
                return;
            }

            // Spike removal runs before the spans are sorted and the models are fitted, so the
            // fits see despiked data.
            if (Processing.Spikes.SpikeProcessing.OptionHelper.BackgroundsAuto(this))
            {
                Util.TaskControl.Message = "removing spikes";
                DetectAndRemoveSpike_Backgrounds(Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelBackgrounds(this));
            }

            // The spans are sorted once here, before any per-mass work starts and before the
            // parallel tasks read them.
            Backgrounds.WorkingTimeSpans.Sort();

            Util.TaskControl.Message = "generating gas blank models";
            // The progress total is the mass count; each mass increments it once, in either
            // branch.
            Util.TaskControl.StartTrackingProgress(ProjectData.ListOfMasses.Count);

            // Each task builds the models for one mass. Shared state touched by those tasks, such
            // as result clearing in BackgroundsForMassChanged, is guarded by a lock there.
            if (Util.Parallel.MultiThreadEnabled())
            {
                Util.Parallel.RunTasks(ProjectData.ListOfMasses.Count, i =>
                {
                    // Masses reached after an abort are skipped, not interrupted; a task already
                    // running finishes its mass.
                    if (Util.TaskControl.Abort)
                        return;

                    Util.TaskControl.IncrementProgress();

                    Chem.Isotope loopingMass = ProjectData.ListOfMasses[i];
                    // ClearFirst is false because the whole background list was already cleared
                    // above.
                    CreateAutoGasBlank(loopingMass, false);
                });
                // Flushes the action-log entries gathered by the worker tasks into the project
                // action log after the parallel run.
                ActionLog.ActionLogHelper.FlushThreads(ProjectActionLog, true, false);
            }
            else
            {
                // The serial path does the same per-mass work as the parallel one, in mass-list
                // order.
                for (int i = 0; i < ProjectData.ListOfMasses.Count; i++)
                {
                    if (!Util.TaskControl.Abort)
                    {
                        Util.TaskControl.IncrementProgress();

                        Chem.Isotope loopingMass = ProjectData.ListOfMasses[i];
                        CreateAutoGasBlank(loopingMass, false);
                    }
                }
            }

            Util.TaskControl.StopTrackingProgress();

            // An aborted run leaves only some masses modelled, so the partial set is discarded
            // entirely rather than kept.
            if (Util.TaskControl.Abort)
            {
                Backgrounds.BackgroundList.Clear();
            }

            // After an abort the list is empty and this loop does nothing.
            for (int i = 0; i < Backgrounds.BackgroundList.Count; i++)
            {
                Backgrounds.BackgroundList[i].IsAutoDefault = true;
            }
        }

        /// <summary>
        /// Called whenever a mass's gas blank models change. It logs the change, then drops all
        /// quantified results (not only those for this mass), every calibration using the mass, and
        /// its down-hole fractionation models.
        /// </summary>
        public void BackgroundsForMassChanged(Chem.Isotope aMass)
        {
            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Gas blank models for mass " + aMass.ToString() + " have changed. Clearing calibrations for this mass, and all results.");

            // The lock serialises these clears because CreateAutoGasBlank, and through it this
            // method, can run concurrently for several masses.
            lock (BackgroundChangedLockingObject)
            {
                QuantResults.Clear();
                Calibrations.ClearCalibrationsContainingMass(aMass);
                DownHoleFractModels.ClearAllModelsForMass(aMass);
            }
        }

        /// <summary>
        /// Chooses one continuous polynomial gas blank for a mass by trying orders from high to low
        /// and keeping the first that passes all checks. Constant end pieces are added when the
        /// curve would extrapolate too far. If every order fails, it falls back to per-sample
        /// piecewise models. ClearFirst removes the mass's existing models before anything is
        /// added.
        /// </summary>
        public void CreateAutoGasBlank(Chem.Isotope aMass, bool ClearFirst)
        {
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: CreateAutoGasBlank(" + aMass.ToString() + ")");

            // Dependent results are invalidated before any model is built, including on the
            // fallback path, which calls it again.
            BackgroundsForMassChanged(aMass);

            if (ClearFirst)
            {
                Backgrounds.ClearBackgroundsForMass(aMass);
            }

            string StrCurveType = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.CurveFit").StringValue;
            // The option string is parsed case-insensitively; a name that matches no enum value
            // makes Enum.Parse throw.
            Background.BackgroundComputationType InitialCurveType = (Background.BackgroundComputationType)Enum.Parse(typeof(Background.BackgroundComputationType), StrCurveType, true);
            // The minimum noise level is passed to every robust standard deviation or error call
            // below as its lower bound.
            double MinRSE = Options.GetOption("Quant.MinSystemNoiseGasBlanks").DoubleValue;

            // The option is a percentage; for example, 20 becomes 0.2, the fraction of intervals
            // allowed to be outliers.
            double MissfitThresholdNumOutliersPercent = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.NumOutliersThresholdPercent").DoubleValue / 100.0;
            double MissfitThresholdDistanceMultiplier = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.OutlierVarianceMultiplier").DoubleValue;
            // This option is read but the value is discarded.
            _ = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.MissfitThresholdSignalDistanceMultiplier").DoubleValue;
            string StrVarType = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.Variance").StringValue;
            // Parsed case-insensitively, like the curve type. A VarianceType other than
            // StandardDeviation or StandardError leaves the spread values below at 0.
            Misc.VarianceType VarType = (Misc.VarianceType)Enum.Parse(typeof(Misc.VarianceType), StrVarType, true);
            double MinIntPeriodFac = Options.GetOption("Quant.MinPolyFittingFactor").DoubleValue;
            double WiggleEnvelopeMultiplier = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.WiggleEnvelope_VarianceMultiplier").DoubleValue;

            double PolyExtrapolationThreshold = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.PolyExtrapolationThreshold").DoubleValue;
            // The extrapolation threshold is turned from a percentage of the project length into
            // seconds. For example, a 600 s project with a 10% threshold gives 60 s.
            double PolyExtrapolationThreshold_Abs = ProjectData.MaximumTimepoint * (PolyExtrapolationThreshold / 100.0);

            int PolyOrder = 8;
            // Maps the configured starting curve to a polynomial order. Any type outside Constant
            // through Poly8 throws. The initial value 8 is always overwritten.
            switch (InitialCurveType)
            {
                case Background.BackgroundComputationType.Constant:
                    PolyOrder = 0;
                    break;
                case Background.BackgroundComputationType.Linear:
                    PolyOrder = 1;
                    break;
                case Background.BackgroundComputationType.Poly2:
                    PolyOrder = 2;
                    break;
                case Background.BackgroundComputationType.Poly3:
                    PolyOrder = 3;
                    break;
                case Background.BackgroundComputationType.Poly4:
                    PolyOrder = 4;
                    break;
                case Background.BackgroundComputationType.Poly5:
                    PolyOrder = 5;
                    break;
                case Background.BackgroundComputationType.Poly6:
                    PolyOrder = 6;
                    break;
                case Background.BackgroundComputationType.Poly7:
                    PolyOrder = 7;
                    break;
                case Background.BackgroundComputationType.Poly8:
                    PolyOrder = 8;
                    break;
                default:
                    throw new System.Exception("Programing error: invalid curve type for method CreateAutomaticBackgroundCurvesForMassWithAutoPolyOrder()");
            }

            int ZeroFittingOverrideThreshold_Number = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.ZeroFittingOverride.Number").IntegerValue;
            double ZeroFittingOverrideThreshold_Percentage = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.ZeroFittingOverride.Percentage").DoubleValue;
            int ZeroFittingOverrideThreshold_Threshold = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.ZeroFittingOverride.Threshold").IntegerValue;

            //reduce the poly order for less sample numbers
            double ExpectedTimePeriodsForPolyOrder = PolyOrder * MinIntPeriodFac;
            // Each order needs MinIntPeriodFac spans. For example, order 8 with a factor of 2
            // expects 16 spans; with only 7 spans the order becomes floor(7/2) = 3.
            if (Backgrounds.GetWorkingTimeSpans(aMass).Count < ExpectedTimePeriodsForPolyOrder)
            {
                PolyOrder = (int)Math.Floor(Backgrounds.GetWorkingTimeSpans(aMass).Count / MinIntPeriodFac);
            }
            // The order is clamped so the descending loop below always includes the constant case.
            if (PolyOrder < 0)
            {
                PolyOrder = 0;
            }

            string UserMessage = "";

            Data.DataList PrimaryDataList = ProjectData.GetMassDataList(aMass);
            List<MathLib.TimePeriod> WorkingSpans = Backgrounds.GetWorkingTimeSpans(aMass);
            // Indexing here requires at least one working span for the mass; an empty list makes
            // the indexing throw.
            MathLib.TimePeriod firstSpan = WorkingSpans[0];
            MathLib.TimePeriod lastSpan = WorkingSpans[WorkingSpans.Count - 1];
            // True when the first span's midpoint lies later than the threshold. For example, a
            // midpoint at 90 s against a 60 s threshold means the curve would extrapolate too far
            // back, so a constant start piece is planned.
            bool ExtrapolateToStart = firstSpan.MidPoint > PolyExtrapolationThreshold_Abs;
            // Mirror of the start test. With a 600 s project, a last midpoint at 520 s and a 60 s
            // threshold, the gap of 80 s exceeds 60 s, so a constant end piece is planned.
            bool ExtrapolateToEnd = (ProjectData.MaximumTimepoint - lastSpan.MidPoint > PolyExtrapolationThreshold_Abs);
            Background.BackgroundObject GasBlankForMass = null;

            bool CurvePassedAssessment = false;

            // The zero-interval guard applies only above linear. Too many intervals with a
            // non-positive mean count drop the start straight to linear.
            if (PolyOrder > 1)
            {
                int numZeroIntervals = 0;
                foreach (var span in WorkingSpans)
                {
                    if (PrimaryDataList.GetStats(span).Stats_Counts.Mean <= 0)
                        numZeroIntervals++;
                }
                int thresholdNumOfZeros;
                // Above the span-count threshold, the allowed zero count is a percentage of the
                // spans, truncated; 10% of 25 spans gives 2. At or below the threshold, the fixed
                // number is used instead.
                if (WorkingSpans.Count > ZeroFittingOverrideThreshold_Threshold)
                {
                    thresholdNumOfZeros = (int)((ZeroFittingOverrideThreshold_Percentage / 100.0) * WorkingSpans.Count);
                }
                else
                {
                    thresholdNumOfZeros = ZeroFittingOverrideThreshold_Number;
                }

                if (numZeroIntervals > thresholdNumOfZeros)
                {
                    AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Too many zero intervals for poly assessment, starting at linear.");
                    PolyOrder = 1;
                }
            }
            //make new gas blank models, starting at this poly order.
            //if a curve fails assessment, move down to the next curve type and assess that one.
            for (int curvecheckindex = PolyOrder; curvecheckindex >= 0; curvecheckindex--)
            {
                // Each pass builds and tests one order; a failed check uses continue to move to
                // the next lower order, and a pass breaks out.
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Assessing poly order " + curvecheckindex.ToString() + ".");
                // A fresh object for each order means a rejected candidate leaves nothing behind.
                // After the loop, GasBlankForMass holds the last order tried, which is why
                // CurvePassedAssessment is checked as well.
                GasBlankForMass = new Background.BackgroundObject();
                GasBlankForMass.UniqueName = aMass.ToString() + " Auto";
                GasBlankForMass.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
                GasBlankForMass.Mass = aMass;
                GasBlankForMass.IntegrationPeriods = Backgrounds.GetIntegrationPeriods(aMass);
                // The candidate is valid over the whole project, from the start to the maximum
                // time point.
                GasBlankForMass.TimeValidity.FullApplicability(ProjectData.MaximumTimepoint);

                // Sets the candidate's curve type from the loop order, so every value from 8 down
                // to 0 has a case.
                switch (curvecheckindex)
                {
                    case 8:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly8; break;
                    case 7:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly7; break;
                    case 6:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly6; break;
                    case 5:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly5; break;
                    case 4:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly4; break;
                    case 3:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly3; break;
                    case 2:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Poly2; break;
                    case 1:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Linear; break;
                    case 0:
                        GasBlankForMass.CompType = Background.BackgroundComputationType.Constant; break;
                }

                // The message is overwritten on every pass, so only text set during the last pass
                // tried survives the loop.
                UserMessage = "Assessing curve order: " + GasBlankForMass.CompType.ToString();

                double WiggleCheckTimeStep = 0;
                double WiggleCheckMissfitUpperLimit = 0;
                double WiggleCheckMissfitLowerLimit = 0;

                double WiggleTestVariance = 0;
                bool CurveGoesNegative = false;

                // The negativity check samples the model across the mass's own data range, at a
                // step supplied by GetBackgroundAssessmentMassTimeStep.
                double LowestExpectedCheckTime = PrimaryDataList.MinimumTimepoint;
                double HighestExpectedCheckTime = PrimaryDataList.MaximumTimepoint;

                //Check curve does not go negative:
                double GoesNegCheckStep = GetBackgroundAssessmentMassTimeStep(aMass);
                // Every sample is evaluated through GetBackgroundValue on the candidate; any
                // single negative value rejects the order.
                for (double checktime = LowestExpectedCheckTime; checktime <= HighestExpectedCheckTime; checktime += GoesNegCheckStep)
                {
                    //get a bit of background for this time
                    if (GetBackgroundValue(GasBlankForMass, aMass, checktime) < 0)
                    {
                        CurveGoesNegative = true;
                        break;
                    }
                    //if this is a constant curve, no need to repeatedly test, just break when we get the first one
                    if (curvecheckindex == 0)
                    {
                        // A constant curve has the same value everywhere, so one sample decides
                        // it.
                        break;
                    }
                }

                // Only non-negative curves go on to the outlier and wiggle checks; negative ones
                // fall through to the else branch and the next order.
                if (CurveGoesNegative == false)
                {
                    List<MathLib.TimePeriod> OutlierSpans = new List<MathLib.TimePeriod>();
                    List<MathLib.TimePeriod> ZeroSpans = new List<MathLib.TimePeriod>();
                    int NumOutliers = 0;
                    int NumBackgroundIntervals = 0;
                    // Classifies each span as zero (mean CPS at or below 0, or an undefined
                    // spread), outlier, or normal. Zero spans are not counted in
                    // NumBackgroundIntervals.
                    foreach (MathLib.TimePeriod BackgroundTimeSpan in WorkingSpans)
                    {
                        Data.DataStatsSummary BackgroundTimeSpanStat = PrimaryDataList.GetStats(BackgroundTimeSpan);

                        //do zero check right here and now.
                        if (BackgroundTimeSpanStat.Stats_CPS.Mean <= 0)
                        {
                            ZeroSpans.Add(BackgroundTimeSpan);
                            continue;
                        }

                        // The model is evaluated at the span's mean time and compared with the
                        // span's mean CPS.
                        double BackgroundValueAtSpanTime = GetBackgroundValue(GasBlankForMass, aMass, BackgroundTimeSpanStat.Stats_Time.Mean);
                        double MissfitDistance = Math.Abs(BackgroundValueAtSpanTime - BackgroundTimeSpanStat.Stats_CPS.Mean);

                        double dataValue = 0;
                        switch (VarType)
                        {
                            case Misc.VarianceType.StandardDeviation:
                                dataValue = BackgroundTimeSpanStat.GetRobustStandardDeviation(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                break;
                            case Misc.VarianceType.StandardError:
                                dataValue = BackgroundTimeSpanStat.GetRobustStandardError(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                break;
                        }

                        // A NaN spread is handled like a zero span, so it is left out of both the
                        // outlier count and the later wiggle checks.
                        if (double.IsNaN(dataValue))
                        {
                            ZeroSpans.Add(BackgroundTimeSpan);
                            continue;
                        }

                        NumBackgroundIntervals++;

                        //sort out the missfit check
                        if (MissfitDistance > (dataValue * MissfitThresholdDistanceMultiplier))
                        {
                            OutlierSpans.Add(BackgroundTimeSpan);
                            NumOutliers++;
                        }
                    }

                    //do assessment
                    if (NumOutliers > (int)(NumBackgroundIntervals * MissfitThresholdNumOutliersPercent))
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Too many outliers ( " + NumOutliers.ToString() + "/" + NumBackgroundIntervals.ToString() + " > " + MissfitThresholdNumOutliersPercent.ToString("0.00") + "), trying next order.");
                        // This message survives only if this was the last order tried; if every
                        // order fails, it is prefixed below.
                        UserMessage = "Curve missfit assessment found too many outliers ( " + NumOutliers.ToString() + "/" + NumBackgroundIntervals.ToString() + " > " + MissfitThresholdNumOutliersPercent.ToString("0.00") + "). Splitting to per-sample gas blank models.";
                        continue;
                    }

                    //OK - so no ridiculous splines
                    //but is this curve a "wiggly real curve", with variation from start to end.
                    bool WiggleCurve = false;
                    //firstly, between missfit intervals
                    for (int i = 0; i < WorkingSpans.Count - 1; i++)
                    {
                        // The between-interval check compares the candidate against a straight
                        // line joining each pair of consecutive usable spans, skipping outlier and
                        // zero spans. A curve that leaves the envelope around that line anywhere
                        // between their midpoints is too wiggly.
                        MathLib.TimePeriod CurrentSpan = WorkingSpans[i];
                        MathLib.TimePeriod NextSpan = WorkingSpans[i + 1];
                        if (OutlierSpans.Contains(CurrentSpan) || ZeroSpans.Contains(CurrentSpan))
                            continue;

                        bool FoundSpanToCheck = false;
                        int NewSpanIndex = i + 1;
                        // Searches forward for the next usable span. If none remains, the
                        // between-interval check ends.
                        for (int z = i + 1; z < WorkingSpans.Count; z++)
                        {
                            NextSpan = WorkingSpans[z];
                            if ((!OutlierSpans.Contains(NextSpan)) && (!ZeroSpans.Contains(NextSpan)))
                            {
                                FoundSpanToCheck = true;
                                NewSpanIndex = z;
                                break;
                            }
                        }
                        if (!FoundSpanToCheck)
                        {
                            //no more spans to check in middle of project, so leave
                            break;
                        }
                        // Moves i to just before the found span, so the loop's i++ makes it the
                        // next CurrentSpan.
                        i = NewSpanIndex - 1;

                        WiggleCheckTimeStep = GoesNegCheckStep;
                        // The step is capped at half the midpoint gap so at least one sample falls
                        // between the two spans. For example, with a 10 s gap and a 20 s step, the
                        // step becomes 5 s, sampling once at +5 s.
                        if (WiggleCheckTimeStep > ((NextSpan.MidPoint - CurrentSpan.MidPoint) / 2.0))
                        {
                            WiggleCheckTimeStep = ((NextSpan.MidPoint - CurrentSpan.MidPoint) / 2.0);
                        }
                        Data.DataStatsSummary currStas = PrimaryDataList.GetStats(CurrentSpan);
                        Data.DataStatsSummary nextStas = PrimaryDataList.GetStats(NextSpan);

                        // Fits a straight line through the two spans' mean time and mean CPS; this
                        // is the reference the candidate must stay near.
                        MathLib.PolyFitEquation poly = MathLib.PolyFit.Fit(new double[] { currStas.Stats_Time.Mean, nextStas.Stats_Time.Mean },
                                                                           new double[] { currStas.Stats_CPS.Mean, nextStas.Stats_CPS.Mean },
                                                                           1);
                        double ciCurr = 0.0;
                        double ciNext = 0.0;
                        switch (VarType)
                        {
                            case Misc.VarianceType.StandardDeviation:
                                ciCurr = currStas.GetRobustStandardDeviation(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                ciNext = nextStas.GetRobustStandardDeviation(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                break;
                            case Misc.VarianceType.StandardError:
                                ciCurr = currStas.GetRobustStandardError(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                ciNext = nextStas.GetRobustStandardError(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                break;
                        }

                        // Relative spreads are used. The means are positive here because spans
                        // with a mean at or below 0 were set aside as zero spans.
                        double ciCurrVar = ciCurr / currStas.Stats_CPS.Mean;
                        double ciNextVar = ciNext / nextStas.Stats_CPS.Mean;

                        // Combines the relative spreads in quadrature and widens them. For
                        // example, 0.05 and 0.05 give about 0.0707; times an envelope of 2 and a
                        // multiplier of 3, that is about 0.424.
                        WiggleTestVariance = (Math.Sqrt(Math.Pow(ciCurrVar, 2.0) + Math.Pow(ciNextVar, 2.0)) * (WiggleEnvelopeMultiplier) * MissfitThresholdDistanceMultiplier);

                        //work out our variation limit
                        for (double checktime = CurrentSpan.MidPoint + WiggleCheckTimeStep; checktime < NextSpan.MidPoint; checktime += WiggleCheckTimeStep)
                        {
                            double BackgroundValue = GetBackgroundValue(GasBlankForMass, aMass, checktime);

                            double poly_hat = poly.Compute(checktime);
                            // The envelope scales with the line value. With a line value of 1000
                            // and 0.424, the limits are roughly 576 to 1424.
                            double poly_hat_delta = poly_hat * WiggleTestVariance;
                            WiggleCheckMissfitUpperLimit = poly_hat + poly_hat_delta;
                            WiggleCheckMissfitLowerLimit = poly_hat - poly_hat_delta;


                            if (BackgroundValue > WiggleCheckMissfitUpperLimit || BackgroundValue < WiggleCheckMissfitLowerLimit)
                            {
                                WiggleCurve = true;
                                break;
                            }
                        }
                        if (WiggleCurve)
                            break;
                    }
                    if (WiggleCurve)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Curve is too wiggly (between intervals check).");
                        continue;
                    }

                    //also, if curve is too huge to extrapolate at the start - before "minpolyintervals*data_timerange" - then just don't do such a curve.
                    if (ExtrapolateToStart)
                    {
                        // When a constant start piece will cover the early part, the
                        // start-of-project check is skipped entirely.
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Skipping wiggle check at start - will add constant curve here.");
                    }
                    else
                    {
                        //find first stat, thats not a zero-stat or an outlier
                        MathLib.TimePeriod FirstSpanToCheck = WorkingSpans[0];
                        // Finds the earliest usable span. If all spans are outliers or zeros, no
                        // start check is made and the curve passes this stage.
                        bool FoundSpanToCheck = false;
                        for (int i = 0; i < WorkingSpans.Count; i++)
                        {
                            FirstSpanToCheck = WorkingSpans[i];
                            if ((!OutlierSpans.Contains(FirstSpanToCheck)) && (!ZeroSpans.Contains(FirstSpanToCheck)))
                            {
                                FoundSpanToCheck = true;
                                break;
                            }
                        }

                        if (FoundSpanToCheck)
                        {
                            WiggleCheckTimeStep = GoesNegCheckStep;
                            // The step is capped at half of the first midpoint so at least one
                            // sample lies between time 0 and that midpoint.
                            if (WiggleCheckTimeStep > FirstSpanToCheck.MidPoint / 2.0)
                            {
                                WiggleCheckTimeStep = FirstSpanToCheck.MidPoint / 2.0;
                            }
                            Data.DataStatsSummary currStas = PrimaryDataList.GetStats(FirstSpanToCheck);
                            double ciCurr = 0.0;
                            switch (VarType)
                            {
                                case Misc.VarianceType.StandardDeviation:
                                    ciCurr = currStas.GetRobustStandardDeviation(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                    break;
                                case Misc.VarianceType.StandardError:
                                    ciCurr = currStas.GetRobustStandardError(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                    break;
                            }
                            // Here the envelope is absolute, around the span's mean. For example,
                            // a mean of 1000, a spread of 50, an envelope of 2 and a multiplier of
                            // 3 give limits of 700 to 1300.
                            ciCurr *= WiggleEnvelopeMultiplier;
                            ciCurr *= MissfitThresholdDistanceMultiplier;

                            WiggleCheckMissfitUpperLimit = currStas.Stats_CPS.Mean + ciCurr;
                            WiggleCheckMissfitLowerLimit = currStas.Stats_CPS.Mean - ciCurr;

                            // Samples from one step after 0 up to, but not including, the first
                            // usable midpoint.
                            for (double checktime = WiggleCheckTimeStep; checktime < FirstSpanToCheck.MidPoint; checktime += WiggleCheckTimeStep)
                            {
                                double BackgroundValue = GetBackgroundValue(GasBlankForMass, aMass, checktime);

                                if (BackgroundValue > WiggleCheckMissfitUpperLimit || BackgroundValue < WiggleCheckMissfitLowerLimit)
                                {
                                    WiggleCurve = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (WiggleCurve)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Curve is too wiggly (start of project check).");
                        continue;
                    }

                    if (ExtrapolateToEnd)
                    {
                        // When a constant end piece will cover the tail, the end-of-project check
                        // is skipped.
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Skipping wiggle check at end - will add constant curve here.");
                    }
                    else
                    {
                        //find last stat, thats not a zero-stat or an outlier
                        MathLib.TimePeriod FirstSpanToCheck = lastSpan;
                        // Scans backward for the latest usable span, mirroring the start search.
                        bool FoundSpanToCheck = false;
                        for (int i = WorkingSpans.Count - 1; i >= 0; i--)
                        {
                            FirstSpanToCheck = WorkingSpans[i];
                            if ((!OutlierSpans.Contains(FirstSpanToCheck)) && (!ZeroSpans.Contains(FirstSpanToCheck)))
                            {
                                FoundSpanToCheck = true;
                                break;
                            }
                        }

                        if (FoundSpanToCheck)
                        {

                            WiggleCheckTimeStep = GoesNegCheckStep;
                            // The step is capped at half of the time remaining after the last
                            // usable midpoint, so at least one sample lies in the tail.
                            if (WiggleCheckTimeStep > ((ProjectData.MaximumTimepoint - FirstSpanToCheck.MidPoint) / 2.0))
                            {
                                WiggleCheckTimeStep = ((ProjectData.MaximumTimepoint - FirstSpanToCheck.MidPoint) / 2.0);
                            }
                            Data.DataStatsSummary currStas = PrimaryDataList.GetStats(FirstSpanToCheck);
                            double ciCurr = 0.0;
                            switch (VarType)
                            {
                                case Misc.VarianceType.StandardDeviation:
                                    ciCurr = currStas.GetRobustStandardDeviation(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                    break;
                                case Misc.VarianceType.StandardError:
                                    ciCurr = currStas.GetRobustStandardError(Data.DataPointDataType.CPS, MinRSE, Data.RobustType.Background);
                                    break;
                            }
                            ciCurr *= WiggleEnvelopeMultiplier;
                            ciCurr *= MissfitThresholdDistanceMultiplier;

                            WiggleCheckMissfitUpperLimit = currStas.Stats_CPS.Mean + ciCurr;
                            WiggleCheckMissfitLowerLimit = currStas.Stats_CPS.Mean - ciCurr;

                            // Samples from one step past the last usable midpoint up to the
                            // project's maximum time point, using the same absolute envelope as
                            // the start check.
                            for (double checktime = FirstSpanToCheck.MidPoint + WiggleCheckTimeStep; checktime < ProjectData.MaximumTimepoint; checktime += WiggleCheckTimeStep)
                            {
                                double BackgroundValue = GetBackgroundValue(GasBlankForMass, aMass, checktime);

                                if (BackgroundValue > WiggleCheckMissfitUpperLimit || BackgroundValue < WiggleCheckMissfitLowerLimit)
                                {
                                    WiggleCurve = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (WiggleCurve)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Curve is too wiggly (end of project check).");
                        continue;
                    }


                    //PASSED assessment
                    CurvePassedAssessment = true;
                    // Reaching this point means every check passed. The break keeps this order, so
                    // the highest passing order is the one used.
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Poly order " + curvecheckindex.ToString() + " has passed checks and is valid..");
                    break;
                }
                else
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Curve goes negative, trying next order.");
                }
            }

            // Both conditions are needed because GasBlankForMass holds the last rejected candidate
            // when no order passed.
            if (CurvePassedAssessment && GasBlankForMass != null)
            {
                Backgrounds.LazyAdd(GasBlankForMass);
                // A constant model is flat everywhere, so it needs no separate end pieces.
                if (GasBlankForMass.CompType != Background.BackgroundComputationType.Constant)
                {
                    if (ExtrapolateToStart)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Extrapolation check at start failed (" + firstSpan.MidPoint.ToString() + " > " + PolyExtrapolationThreshold_Abs.ToString() + "s) adding constant model to start of project.");
                        GasBlankForMass.TimeValidity.Sort();
                        // The polynomial's first validity period is made to start at the first
                        // span's end. For example, with a first span at 80 to 100 s, the
                        // polynomial applies from 100 s and the constant covers 0 to 100 s.
                        GasBlankForMass.TimeValidity.UpdateStartTime(0, firstSpan.EndTime);

                        // The clone keeps the main model's settings, then becomes a constant
                        // fitted only on the first span, with its own validity window.
                        Background.BackgroundObject AddedGasBlank = GasBlankForMass.Clone();
                        AddedGasBlank.UniqueName = aMass.ToString() + " Auto (Start)";
                        AddedGasBlank.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
                        AddedGasBlank.CompType = Background.BackgroundComputationType.Constant;
                        AddedGasBlank.Mass = aMass;
                        AddedGasBlank.ClearIntegrationPeriods();
                        AddedGasBlank.AddIntegrationPeriod(firstSpan);
                        AddedGasBlank.TimeValidity.SetTimePeriod(new MathLib.TimePeriod(0, firstSpan.EndTime));
                        Backgrounds.LazyAdd(AddedGasBlank);
                    }
                    if (ExtrapolateToEnd)
                    {
                        LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: Extrapolation check at end failed (" + (ProjectData.MaximumTimepoint - lastSpan.MidPoint).ToString() + " > " + PolyExtrapolationThreshold_Abs.ToString() + "s) adding constant model to end of project.");
                        GasBlankForMass.TimeValidity.Sort();
                        // The polynomial's last validity period is cut back to where the last span
                        // starts, so the constant end piece takes over from there.
                        GasBlankForMass.TimeValidity.UpdateEndTime(GasBlankForMass.TimeValidity.GetLastIndex(), lastSpan.StartTime);

                        Background.BackgroundObject AddedGasBlank = GasBlankForMass.Clone();
                        AddedGasBlank.UniqueName = aMass.ToString() + " Auto (End)";
                        AddedGasBlank.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
                        AddedGasBlank.CompType = Background.BackgroundComputationType.Constant;
                        AddedGasBlank.Mass = aMass;
                        AddedGasBlank.ClearIntegrationPeriods();
                        AddedGasBlank.AddIntegrationPeriod(lastSpan);
                        // The end constant is fitted only on the last span and is valid from that
                        // span's start to the project's maximum time point.
                        AddedGasBlank.TimeValidity.SetTimePeriod(new MathLib.TimePeriod(lastSpan.StartTime, ProjectData.MaximumTimepoint));
                        Backgrounds.LazyAdd(AddedGasBlank);
                    }
                }
            }
            else
            {
                //we got nothing right with this approach, go back to normal per-sample curves.
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "DEBUG Auto GB [" + aMass.ToString() + "]: No valid poly order identified, splitting to per-sample models.");
                // The prefix explains the fallback; the rest is whatever message the last tried
                // order left.
                UserMessage = "No valid poly order identified. Splitting to per-sample models. " + UserMessage;
                // ClearFirst is false because nothing for this mass was added on this path.
                CreateSeparateBackgroundCurvesForMass(aMass, false);
            }

            // One summary entry per mass is always written to the action log, whichever path was
            // taken.
            AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Default Gas Blank Model for " + aMass.ToString() + ": " + UserMessage);
        }

        /// <summary>
        /// Builds piecewise models from the mass's integration periods: a constant before the first
        /// usable span, a constant after the last one, and one piece for each gap between
        /// consecutive usable spans. Each gap piece is either a linear interpolation between the
        /// two spans or a step holding the first span's value.
        /// </summary>
        public void CreateSeparateBackgroundCurvesForMass(Chem.Isotope aMass, bool ClearFirst)
        {
            BackgroundsForMassChanged(aMass);

            if (ClearFirst)
            {
                Backgrounds.ClearBackgroundsForMass(aMass);
            }

            bool interplateBetweenIntervals = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.InterpolateBetweenIntervals").BooleanValue;
            List<Background.BackgroundObject> NewCurves = new List<Background.BackgroundObject>();
            // The template carries shared settings; each piece clones it and sets its own name,
            // validity, integration periods and curve type.
            Background.BackgroundObject template = new Background.BackgroundObject();
            template.UniqueName = aMass.ToString() + " Auto";
            template.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
            template.CompType = Background.BackgroundComputationType.Linear;
            template.Mass = aMass;
            template.ClearIntegrationPeriods();
            template.TimeValidity.ClearApplicability();
            template.AllowTimeperiodSelection = false;

            // Integration periods are used here, not working spans. Only an exact zero mean CPS
            // marks a span as zero; negative means stay usable.
            List<MathLib.TimePeriod> spans = Backgrounds.GetIntegrationPeriods(aMass);
            List<MathLib.TimePeriod> ZeroSpans = new List<MathLib.TimePeriod>();
            List<MathLib.TimePeriod> WorkingSpans = new List<MathLib.TimePeriod>();
            //check for zero spans
            foreach (MathLib.TimePeriod span in spans)
            {
                if (ProjectData.GetMassDataList(aMass).GetStats(span).Stats_CPS.Mean == 0)
                {
                    ZeroSpans.Add(span);
                    continue;
                }
                WorkingSpans.Add(span);
            }
            // With at most one usable span, a single constant covering the whole project is fitted
            // on all periods, including the zero ones.
            if (WorkingSpans.Count <= 1)
            {
                Background.BackgroundObject ConstantCurve = template.Clone();
                ConstantCurve.UniqueName = ConstantCurve.UniqueName + "_Constant";
                ConstantCurve.DisplayColour = new Misc.Colour(true);
                ConstantCurve.TimeValidity.ClearApplicability();
                ConstantCurve.TimeValidity.AddTimePeriod(new MathLib.TimePeriod(ProjectData.MinimumTimepoint, ProjectData.MaximumTimepoint));
                ConstantCurve.IntegrationPeriods.Clear();
                ConstantCurve.IntegrationPeriods.AddRange(spans);
                ConstantCurve.CompType = Background.BackgroundComputationType.Constant;
                NewCurves.Add(ConstantCurve);
            }
            // With no usable spans, that constant is the only model. With exactly one, the start
            // and end constants are also added, and the middle loop below runs zero times.
            if (WorkingSpans.Count == 0)
            {
                Backgrounds.LazyAdd(NewCurves);
                return;
            }

            Background.BackgroundObject ConstantCurveStart = template.Clone();
            ConstantCurveStart.UniqueName = ConstantCurveStart.UniqueName + "_ConstantAtStart";
            ConstantCurveStart.DisplayColour = new Misc.Colour(true);
            ConstantCurveStart.TimeValidity.ClearApplicability();
            // The start constant is valid from the project's first time point to the start of the
            // first usable span, and is fitted only on that span.
            ConstantCurveStart.TimeValidity.AddTimePeriod(new MathLib.TimePeriod(ProjectData.MinimumTimepoint, WorkingSpans[0].StartTime));
            ConstantCurveStart.IntegrationPeriods.Clear();
            ConstantCurveStart.IntegrationPeriods.Add(WorkingSpans[0]);
            ConstantCurveStart.CompType = Background.BackgroundComputationType.Constant;
            NewCurves.Add(ConstantCurveStart);

            Background.BackgroundObject ConstantCurveEnd = template.Clone();
            ConstantCurveEnd.UniqueName = ConstantCurveEnd.UniqueName + "_ConstantAtEnd";
            ConstantCurveEnd.DisplayColour = new Misc.Colour(true);
            ConstantCurveEnd.TimeValidity.ClearApplicability();
            // The end constant is valid from the start of the last usable span to the project's
            // maximum time point, and is fitted only on that span.
            ConstantCurveEnd.TimeValidity.AddTimePeriod(new MathLib.TimePeriod(WorkingSpans[WorkingSpans.Count - 1].StartTime, ProjectData.MaximumTimepoint));
            ConstantCurveEnd.IntegrationPeriods.Clear();
            ConstantCurveEnd.IntegrationPeriods.Add(WorkingSpans[WorkingSpans.Count - 1]);
            ConstantCurveEnd.CompType = Background.BackgroundComputationType.Constant;
            NewCurves.Add(ConstantCurveEnd);

            // One piece per consecutive pair of usable spans. For example, spans at 10 to 20, 50
            // to 60 and 90 to 100 s give pieces valid over 10 to 50 s and 50 to 90 s.
            for (int i = 0; i < WorkingSpans.Count - 1; i++)
            {
                Background.BackgroundObject middleCurve = template.Clone();
                if (interplateBetweenIntervals)
                {
                    middleCurve.UniqueName = middleCurve.UniqueName + "_SinglesInterpolate_" + i.ToString();
                }
                else
                {
                    middleCurve.UniqueName = middleCurve.UniqueName + "_SinglesStep_" + i.ToString();
                }
                middleCurve.DisplayColour = new Misc.Colour(true);
                middleCurve.TimeValidity.ClearApplicability();

                MathLib.TimePeriod newSpan = new MathLib.TimePeriod(WorkingSpans[i].StartTime, WorkingSpans[i + 1].StartTime);
                middleCurve.TimeValidity.AddTimePeriod(newSpan);
                middleCurve.IntegrationPeriods.Clear();
                middleCurve.IntegrationPeriods.Add(WorkingSpans[i]);
                // Interpolating fits a line through both spans; otherwise the piece holds the
                // first span's constant value up to the next span.
                if (interplateBetweenIntervals)
                {
                    middleCurve.IntegrationPeriods.Add(WorkingSpans[i + 1]);
                    middleCurve.CompType = Background.BackgroundComputationType.Linear;
                }
                else
                {
                    middleCurve.CompType = Background.BackgroundComputationType.Constant;
                }
                // Zero spans inside a piece's window are added to its periods and force the piece
                // to constant. The early exit assumes ZeroSpans is in ascending start order.
                for (int zeroIndex = 0; zeroIndex < ZeroSpans.Count; zeroIndex++)
                {
                    //is this zero span within our range?
                    if (newSpan.Contains(ZeroSpans[zeroIndex]))
                    {
                        middleCurve.IntegrationPeriods.Add(ZeroSpans[zeroIndex]);
                        middleCurve.CompType = Background.BackgroundComputationType.Constant;
                    }
                    //break out when we've gone past our range.
                    if (ZeroSpans[zeroIndex].StartTime > newSpan.EndTime)
                    {
                        break;
                    }
                }
                // The added periods are sorted, so zero spans sit in time order with the usable
                // ones.
                middleCurve.IntegrationPeriods.Sort();
                NewCurves.Add(middleCurve);
            }


            NewCurves.Sort();

            // All pieces for the mass are added together after sorting.
            Backgrounds.LazyAdd(NewCurves);
        }

        /// <summary>
        /// Maps orders 1 to 8 onto curve types. Any other value, including 0 and negatives,
        /// produces a constant curve.
        /// </summary>
        public void CreateContinuousBackgroundCurveForMass(Chem.Isotope aMass, int PolyOrder, bool ClearFirst)
        {
            Background.BackgroundComputationType CurveType = Background.BackgroundComputationType.Constant;
            switch (PolyOrder)
            {
                case 1:
                    CurveType = Background.BackgroundComputationType.Linear;
                    break;
                case 2:
                    CurveType = Background.BackgroundComputationType.Poly2;
                    break;
                case 3:
                    CurveType = Background.BackgroundComputationType.Poly3;
                    break;
                case 4:
                    CurveType = Background.BackgroundComputationType.Poly4;
                    break;
                case 5:
                    CurveType = Background.BackgroundComputationType.Poly5;
                    break;
                case 6:
                    CurveType = Background.BackgroundComputationType.Poly6;
                    break;
                case 7:
                    CurveType = Background.BackgroundComputationType.Poly7;
                    break;
                case 8:
                    CurveType = Background.BackgroundComputationType.Poly8;
                    break;
            }

            CreateContinuousBackgroundCurveForMass(aMass, CurveType, ClearFirst);
        }

        /// <summary>
        /// Adds one curve of the given type, fitted on all of the mass's integration periods and
        /// valid over the whole project.
        /// </summary>
        public void CreateContinuousBackgroundCurveForMass(Chem.Isotope aMass, Background.BackgroundComputationType CurveType, bool ClearFirst)
        {
            BackgroundsForMassChanged(aMass);

            if (ClearFirst)
            {
                Backgrounds.ClearBackgroundsForMass(aMass);
            }


            Background.BackgroundObject ProjectCurve = new Background.BackgroundObject();
            ProjectCurve.UniqueName = aMass.ToString() + " Continuous";
            ProjectCurve.DisplayColour = MassPlottingParams.GetPlotProperties(aMass).DisplayColour;
            ProjectCurve.CompType = CurveType;
            ProjectCurve.Mass = aMass;
            ProjectCurve.IntegrationPeriods = Backgrounds.GetIntegrationPeriods(aMass);
            ProjectCurve.TimeValidity.FullApplicability(ProjectData.MaximumTimepoint);

            Backgrounds.LazyAdd(ProjectCurve);
        }

        /// <summary>
        /// Rebuilds a temporary dataset in which each point's CPS has the mass's gas blank at that
        /// point's time subtracted. The normalised temporary dataset is set to null alongside the
        /// rebuild.
        /// </summary>
        public void GenerateTempBackgroundSubtractedDataset()
        {
            _TempDBSubDataSet = new Data.DataSet();
            // LoadingData is held true during the bulk add, then cleared before NewDataLoaded is
            // signalled, once all points are in.
            _TempDBSubDataSet.LoadingData = true;
            _TempNormalisedDataSet = null;
            for (int i = 0; i < ProjectData.Masses.Count; i++)
            {
                Data.DataList MassX = ProjectData.Masses[i];
                for (int j = 0; j < MassX.MassData.Count; j++)
                {
                    Data.DataPoint dpX = MassX.MassData[j];
                    // Uses the per-element, per-time background lookup, so whichever model is
                    // valid at that time applies.
                    double BackgroundValue = GetBackgroundValue(MassX.Element, dpX.TimePoint);
                    // Each point is cloned before subtracting, so the project's own data is left
                    // unchanged.
                    Data.DataPoint dpNew = dpX.Clone();
                    dpNew.SetCPS(MathLib.ValueMath.Subtract(dpNew.GetCPS(), new MathLib.Value(BackgroundValue)));
                    _TempDBSubDataSet.Add(MassX.Element, dpNew);
                }
            }
            _TempDBSubDataSet.LoadingData = false;
            _TempDBSubDataSet.NewDataLoaded();
        }

    }
}
