using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.Overlaps;


namespace LADRlib.Processing.DownHoleFract
{

    /// <summary>
    /// Class to compute down-hole fractionation models (DownHoleFractModel) and add to the project.
    /// </summary>
    public static class DownHoleFract
    {

        /// <summary>
        /// Perform new round-off operation on TimePeriod for decimal points for down-hole modelling purposes.
        /// </summary>
        /// <param name="CurrentProject">Current active project.</param>
        /// <param name="aTP">TimePeriod to round off.</param>
        /// <returns>Rounded off TimePeriod.</returns>
        public static TimePeriod RoundOffDownHoleTimePeriod(Project CurrentProject, TimePeriod aTP)
        {

            // Aligns the period to whole sweeps so that stored calibration periods match the sweep
            // grid of the data.
            return CurrentProject.ProjectData.RoundOutTimeperiodToAlignToSweeps(aTP);

        }


        /// <summary>
        /// Model the down-hole frationation for the specified Quantification setup and add the model to the current project.
        /// </summary>
        /// <param name="QSname">The quantification setup to use.</param>
        /// <param name="CurrentProject">the current project.</param>
        /// <returns>Whether the operations could be completed successfully without any fatal errors.</returns>
        public static bool ModelDownHoleFract(string QSname, Project CurrentProject)
        {

            QuantSetup qs = CurrentProject.QuantificationSetups.GetByName(QSname);
            if (qs == null)
            {
                // A missing QS is the only case that returns false. Problems found for single
                // masses or ratios are logged as warnings or errors, and the method still returns
                // true.
                CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ModelDownHoleFract: Unable to find QS \"" + QSname + "\" in current project.");
                return false;
            }




            //========== TRACE ELEMENTS ===============================================================================================

            if (qs.EnableTraceElementQuant & qs.AnyDownHoleForTraceElements())
            {
                //process each mass in the project
                foreach (Isotope m in CurrentProject.ProjectData.ListOfMasses)
                {
                    FractCorrModel m_mdl = qs.GetQuantSetupUnit(m).DownHoleModel;
                    if (m_mdl != FractCorrModel.None)
                    {

                        //Which internal standard (no-IS not allowed)
                        Isotope aIS = qs.GetInternalStandard(m);
                        // An internal standard is required, and it must differ from the mass,
                        // since a mass ratioed to itself is constant and carries no drift.
                        if ((aIS != null) && (aIS != m))
                        {

                            //which SRM
                            List<string> aStdList = qs.GetCalibrationSRMsForTraceElements(m);
                            if (aStdList.Count <= 0)
                            {
                                CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to model down-hole fractionation. No SRM defined for mass \"" + m.ToString() + "\" in QS: \"" + QSname + "\".");
                            }
                            else
                            {

                                //doit for each SRM
                                foreach (string aStd in aStdList)
                                {

                                    List<DownHoleFractModel> mod = MakeModels(CurrentProject, m, aIS, aStd, QSname, QuantificationPurpose.TraceElementAnalysis, m_mdl, null, qs.Interferences);
                                    if (mod.Count > 0)
                                    {
                                        CurrentProject.DownHoleFractModels.Models.AddRange(mod);
                                    }

                                }
                            }
                        }

                    }
                }
            }




            //=========== UPb RATIOS =============================================================================
            if (qs.EnableUPbDating & qs.UPbDatingOptions.AnyDownHoleForUPb())
            {
                //Loop through each U-Pb ratio to quantify.
                foreach (RadiogenicRatio r in qs.UPbDatingOptions.GetRatiosToQuantify())
                {
                    // Only available, enabled ratios that have a model type are modelled.
                    if ((r.Available) && (r.Enabled) && (r.DownHoleModel != FractCorrModel.None))
                    {
                        //Get the proxy ratio for this U-Pb ratio, if any.
                        ProxyRatio pr = qs.GetProxyRatio(CurrentProject, r.Ratio.Mass1, r.Ratio.Mass2);

                        //doit
                        List<DownHoleFractModel> mod_sub = MakeModels(CurrentProject, r.MeasuredRatio.Mass1, r.MeasuredRatio.Mass2, r.SRMName, QSname, QuantificationPurpose.UPbDating, r.DownHoleModel, pr, qs.Interferences);
                        foreach (DownHoleFractModel md in mod_sub)
                        {
                            // Models from different U-Pb ratios that share the measured masses,
                            // QS, laser parameters and mask are merged. Only the first model is
                            // kept, and its name collects every ratio that uses it.
                            DownHoleFractModel existing_comp_md = CurrentProject.DownHoleFractModels.GetModel(QSname, r.MeasuredRatio.Mass1, r.MeasuredRatio.Mass2, QuantificationPurpose.UPbDating, md.LaserParameters, CurrentProject.QuantificationSetups.GetByName(QSname).GetDownHoleParamsMask(r.GetRatioResultKey()));
                            if (existing_comp_md == null)
                            {
                                md.ModelName = r.Name;
                                CurrentProject.DownHoleFractModels.Models.Add(md);
                            }
                            else
                            {
                                // Names accumulate as a comma-separated list, for example "A, B".
                                existing_comp_md.ModelName = existing_comp_md.ModelName + ", " + r.Name;
                                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Discarding down model for UPb ratio \"" + r.Name + "\" as a compatible down hole model already exists.");
                            }

                        }
                    }
                }
            }





            //=========== QUANT RATIOS =============================================================================
            if (qs.EnableQuantRatios & qs.RatiosToQuantify.AnyDownHoleForQuantRatios())
            {
                //Loop through each Quant ratio to quantify.
                foreach (QuantifiedRatio r in qs.RatiosToQuantify.Ratios)
                {
                    FractCorrModel m_mdl = r.DownHoleModel;
                    // Ratios whose masses were not measured in this project are skipped silently.
                    if ((m_mdl != FractCorrModel.None) && (CurrentProject.ProjectData.ListOfMasses.Contains(r.MassRatio.Mass1)) && (CurrentProject.ProjectData.ListOfMasses.Contains(r.MassRatio.Mass2)))
                    {

                        //which SRM
                        if (r.StandardReferenceMaterials.Count <= 0)
                        {
                            CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to model down-hole fractionation. No SRM defined for quant ratio \"" + r.MassRatio.MassRatioString + "\" in QS: \"" + QSname + "\".");
                        }
                        else
                        {

                            //doit for each SRM
                            foreach (string aStd in r.StandardReferenceMaterials)
                            {

                                List<DownHoleFractModel> mod = MakeModels(CurrentProject, r.MassRatio.Mass1, r.MassRatio.Mass2, aStd, QSname, QuantificationPurpose.QuantifiedRatios, m_mdl, null, qs.Interferences);
                                if (mod.Count > 0)
                                {
                                    CurrentProject.DownHoleFractModels.Models.AddRange(mod);
                                }

                            }
                        }
                    }
                }
            }



            // Cached results are cleared after the new models are added, so later values are
            // recomputed with them.
            CurrentProject.ClearAllCachedValues();

            CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "ModelDownHoleFract: Modelled down-hole fractionation for QS \"" + QSname.ToString() + "\".");
            return true;
        }





        /// <summary>
        /// Driver method to actually create the DownHoleFractModel for a given ratio.
        /// </summary>
        /// <param name="CurrentProject">Current project.</param>
        /// <param name="aMass">Mass numerator in ratio.</param>
        /// <param name="IS">Denominator of ratio.</param>
        /// <param name="anSRM">The SRM used for generating the correction.</param>
        /// <param name="QSname">The QS name.</param>
        /// <param name="QSModelType">The QS purpose.</param>
        /// <param name="ModelType">The type of down-hole model to generate.</param>
        /// <param name="Proxies">Any proxies, or null if none.</param>
        /// <param name="Interferences">The interferences table to use.</param>
        /// <returns>The list of generated down-hole models which can be zero. Failures are entered in the action log.</returns>
        private static List<DownHoleFractModel> MakeModels(Project CurrentProject, Isotope aMass, Isotope IS, string anSRM, string QSname, QuantificationPurpose QSModelType, FractCorrModel ModelType, ProxyRatio Proxies, Overlaps.QuantOverlaps Interferences)
        {

            List<DownHoleFractModel> ret = new List<DownHoleFractModel>();

            //Get Options
            QuantSetup qs = CurrentProject.QuantificationSetups.GetByName(QSname);
            // The QS is looked up again here, so a name that does not resolve yields an empty list
            // rather than an exception.
            if (qs == null)
            {
                CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to model down-hole fractionation. Unable to find QS \"" + QSname + "\".");
                return ret;
            }

            double aDetectLimMultiplier = CurrentProject.Options.GetOption("Quant.DetectionLimitMultiplier").DoubleValue;
            double anAssumedRatioError = CurrentProject.Options.GetOption("Quant.RatioErrorMultiplier").DoubleValue;
            double aMinSysNoise = CurrentProject.Options.GetOption("Quant.MinSystemNoise").DoubleValue;

            // Trace-element models always clean data before normalisation. U-Pb and quantified
            // ratios do so only if the QS option is set.
            bool doBackFirst = true;
            //if UPb or QR does pre-clean-up make a user decision otherwise always use
            if ((QSModelType == QuantificationPurpose.UPbDating) || (QSModelType == QuantificationPurpose.QuantifiedRatios))
            {
                doBackFirst = qs.QuantOptions.GetOption("DownHoleFract.001.CleanUpUPbAndQuantRatiosBeforeNormalisation").BooleanValue;
            }
            bool doAfter = qs.QuantOptions.GetOption("DownHoleFract.001.CleanUpAfterNormalisation").BooleanValue;

            CleanUpRatioOptions cruOptionsBeforeNorm = null;
            if (doBackFirst)
            {
                // Before normalisation, only the raw signals are cleaned (v0) and no ratio
                // clean-up is done.
                cruOptionsBeforeNorm = CurrentProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v0, RawDataCleanUpVersion.v0, RatioCleanUpVersion.None, qs);
            }
            CleanUpRatioOptions cruOptionsAfterNorm = null;
            if (doAfter)
            {
                // After normalisation, only the ratio clean-up (v1) is used. When this is null,
                // the intermediate model is the one returned.
                cruOptionsAfterNorm = CurrentProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.None, RawDataCleanUpVersion.None, RatioCleanUpVersion.v1, qs);
            }


            //Check SRM
            if (CurrentProject.StandardReferenceMaterials.GetByName(anSRM) == null)
            {
                CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to model down-hole fractionation. Unable to find SRM \"" + anSRM + "\" defined for mass \"" + aMass.ToString() + "\" in QS: \"" + QSname + "\".");
                return ret;
            }

            // Only calibration-standard entries are used to build models.
            List<SampleType> sampType = new List<SampleType>() { SampleType.CalibrationStandard };

            LaserParamsMask lpMask = new LaserParamsMask();
            switch (QSModelType)
            {
                default:
                    lpMask.MatchAll();
                    break;
                case QuantificationPurpose.TraceElementAnalysis:
                    lpMask = qs.DownHoleFractLaserParamsMask.Clone();
                    break;
                case QuantificationPurpose.UPbDating:
                    lpMask = qs.UPbDatingOptions.DownHoleFractLaserParamsMask.Clone();
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    lpMask = qs.RatiosToQuantify.LaserParamsMask.Clone();
                    break;
            }

            // This key selects the calibration integration periods for this mass pair and purpose.
            MassRatioResultKey massRatKey = new MassRatioResultKey(QSModelType, aMass, IS, new IsotopeRatio(aMass, IS));

            //get all available laser Params
            List<LaserParams> LaserParamsList = CurrentProject.LogBookLedger.GetUniqueLaserParams(sampType, lpMask, new List<string>() { anSRM }, CurrentProject.Calibrations.WorkingTimeSpans);

            //put each SRM-laserparams combination on its own.
            foreach (LaserParams lParam in LaserParamsList)
            {

                //get times on this combination
                List<TimePeriod> timeList = new List<TimePeriod>();
                List<double> relativeArrivalTimesList = new List<double>(timeList.Count);
                foreach (TimePeriod t in CurrentProject.Calibrations.GetIntegrationPeriods(qs, massRatKey))
                {

                    LogBookEntry contEntry = CurrentProject.LogBookLedger.GetContainingSample(t);
                    // SRM names are matched ignoring case. The entry must also be a calibration
                    // standard whose laser parameters match lParam under lpMask.
                    if ((contEntry != null) && (contEntry.LogBookEntryType.IsA(sampType)) && (!(contEntry.SRMName.ToLowerInvariant() != anSRM.ToLowerInvariant())) && (contEntry.LaserParameters.CompareTo(lParam, lpMask)))
                    {

                        //add the timeperiod
                        timeList.Add(t);

                        //also Detmine aerosol arrival time to use for normalisation start
                        for (int i = 0; i < CurrentProject.LaserTimes.AerosolArrivalTimes.Count; i++)
                        {
                            double aerArr = CurrentProject.LaserTimes.AerosolArrivalTimes[i];
                            if (contEntry.SampleSpan.Contains(aerArr))
                            {
                                relativeArrivalTimesList.Add(aerArr);
                                break;
                            }
                        }
                    }
                }



                // If any laser-parameter set has no usable periods, the method returns the list at
                // once, including any models already built for earlier sets.
                if (timeList.Count <= 0)
                {
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to model down-hole fractionation. No working timeperiods on SRM \"" + anSRM + "\" with these laser parameters in this project.");
                    return ret;
                }

                // Every accepted period needs an aerosol arrival time inside its sample, because
                // times are measured from that arrival.
                if (timeList.Count != relativeArrivalTimesList.Count)
                {
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to model down-hole fractionation. All working timespans on SRM \"" + anSRM + "\" must also have a \"laser time\" defined.");
                    return ret;
                }


                //create the initial model
                DownHoleFractModel aModel = new DownHoleFractModel(ModelType, aMass, IS, anSRM, QSname, QSModelType, lParam);
                // projModel is filled and fitted only when clean-up after normalisation is on.
                // Otherwise it stays empty.
                DownHoleFractModel projModel = new DownHoleFractModel(ModelType, aMass, IS, anSRM, QSname, QSModelType, lParam);

                //Create the relativeSRMTimeList and quickly compute the minimum and maximum of the relative time lists - so that we can use an equal time period for all the SRM measurements during the computation of the linear term of the correction and shift the samples it ran over (It really doesnt matter if they have different numbers of time points.) This is also IMPORTANT as the baseline correction varies depending on the absolute time and since we find the linear drift over absolute time the start of one SRM measurement might map onto another, so this is a technique to rationalise that.
                List<TimePeriod> relativeSRMTimeList = new List<TimePeriod>();
                List<double> relativeStartTimes = new List<double>();
                List<double> relativeEndTimes = new List<double>();
                foreach (TimePeriod aPeriod in timeList)
                {
                    // timeList and relativeArrivalTimesList are parallel: each accepted period
                    // adds exactly one arrival time, because the inner loop stops at the first
                    // match, and the count check above rejects any mismatch. The index of a period
                    // in timeList is therefore the index of its arrival time.
                    double arTime = relativeArrivalTimesList[timeList.IndexOf(aPeriod)];
                    TimePeriod relativeTP = new TimePeriod(aPeriod.StartTime - arTime, aPeriod.EndTime - arTime);
                    // Integration periods that start before aerosol arrival are clamped to start
                    // at arrival, so the shared window never reaches into negative relative time.
                    if (relativeTP.StartTime < 0.0)
                    {
                        relativeTP.StartTime = 0.0;
                    }
                    relativeSRMTimeList.Add(relativeTP);

                    //compute the minimum and maximum
                    relativeStartTimes.Add(relativeTP.StartTime);
                    relativeEndTimes.Add(relativeTP.EndTime);

                }
                // Shared window over all standard runs, in time since aerosol arrival. Example:
                // relative periods [2,30] and [5,40] give [2,40], so aShift = 21 and aTimeSpanHalf
                // = 19. Every run is then averaged over the same relative interval, whatever its
                // absolute start time or number of sweeps.
                TimePeriod minMaxRelativeTime = new TimePeriod(relativeStartTimes.Min(), relativeEndTimes.Max());
                //compute shift
                double aShift = minMaxRelativeTime.MidPoint;
                double aTimeSpanHalf = minMaxRelativeTime.TotalTimeSpan / 2.0;

                //get all sample list and fix each value to have a value computed from the BG of mass and IS and record the %RSD of the SRM while we are at it.
                //Also record if any points were below the detection limit
                Dictionary<TimePeriod, List<Data.NormDataPoint>> Data_per_time = new Dictionary<TimePeriod, List<Data.NormDataPoint>>();
                Dictionary<TimePeriod, double> RSD_per_time = new Dictionary<TimePeriod, double>();
                // TotSweeps counts sweeps before removal, and SubDetectSweeps counts those removed
                // as below detection, across all periods for these laser parameters.
                long TotSweeps = 0; long SubDetectSweeps = 0;
                bool detectMarginal = false;
                foreach (TimePeriod t in timeList)
                {
                    Background.BackgroundObject bgObjMass = CurrentProject.GetFirstValidBackground(aMass, t);
                    Background.BackgroundObject bgObjIS = CurrentProject.GetFirstValidBackground(IS, t);
                    // Background uncertainty is generated only once per background object. The
                    // detection-limit calls below use it.
                    if (!bgObjMass.UncertaintyHasBeenGenerated)
                    {
                        CurrentProject.GenerateBackgroundEquations(bgObjMass, true);
                    }
                    if (!bgObjIS.UncertaintyHasBeenGenerated)
                    {
                        CurrentProject.GenerateBackgroundEquations(bgObjIS, true);
                    }
                    List<Data.NormDataPoint> aList = CurrentProject.GetNormDataList(aMass, IS, t, cruOptionsBeforeNorm, Proxies, Interferences, qs.GetDataViewKey(QSModelType));
                    TotSweeps += aList.Count;

                    //remove marginal sweeps
                    for (int i = aList.Count - 1; i >= 0; i--)
                    {
                        double aTerm, aTermBase;
                        if ((CurrentProject.GetDetectionLimitCPS(1, aDetectLimMultiplier, aMass, bgObjMass, aList[i].TimePoint, out aTerm)) && (CurrentProject.GetDetectionLimitCPS(1, aDetectLimMultiplier, IS, bgObjIS, aList[i].TimePoint, out aTermBase)))
                        {
                            // A sweep is dropped if either the mass or the internal standard is
                            // below its detection limit. If either limit cannot be computed, the
                            // sweep is kept.
                            if ((aList[i].TermA.GetFullTerm() < aTerm) | (aList[i].TermB.GetFullTerm() < aTermBase))
                            {
                                aList.RemoveAt(i);
                                detectMarginal = true;
                                SubDetectSweeps++;
                            }
                        }
                    }

                    Data_per_time[t] = aList;


                    Data.NormalisedDataStatsSummary aStat = new Data.NormalisedDataStatsSummary(aMass, IS, t, aList, aMinSysNoise, anAssumedRatioError, new Data.NormDataPointUncertaintyType(CurrentProject.ProjectData, aMass, IS));
                    // The RSD is taken after marginal sweeps are removed and is reused later as
                    // the forced statistic for the clean-up.
                    RSD_per_time[t] = aStat.SignalUncertaintyStdDev.PositiveErrorRelativePercent;


                    List<double> timePointList = new List<double>(aList.Count);
                    List<double> valueList = new List<double>(aList.Count);

                    //original arrival time in time-units
                    double orArrTime = relativeArrivalTimesList[timeList.IndexOf(t)];

                    //compute an average of signal in integration period in CPS cut the window to reduce effect of rolling correction
                    List<double> tempAvList = new List<double>();
                    double wyn = 0;
                    for (int i = 0; i < aList.Count; i++)
                    {
                        Data.NormDataPoint dp = aList[i];
                        // Offset of the sweep from the window centre, in time since arrival.
                        // |testVal| < aTimeSpanHalf keeps only sweeps strictly inside the shared
                        // window; with the example above, relative times between 2 and 40.
                        double testVal = (dp.TimePoint - orArrTime - aShift);
                        if ((dp.IsValid()) && (Math.Abs(testVal) < aTimeSpanHalf))
                        {
                            tempAvList.Add(dp.RatioCPS);
                        }
                    }
                    // With three or fewer points in the window, wyn stays 0. The loop below then
                    // drops every point, so no calibration sample is added for this period.
                    if (tempAvList.Count > 2)
                    {
                        wyn = tempAvList.Average();
                    }

                    for (int i = 0; i < aList.Count; i++)
                    {

                        Data.NormDataPoint dp = aList[i];
                        if (dp.IsValid() && !(Double.IsNaN(dp.TimePoint) | Double.IsInfinity(dp.TimePoint)))
                        {
                            if (!(Double.IsNaN(wyn) | Double.IsInfinity(wyn) | wyn == 0.0))
                            {
                                timePointList.Add(dp.TimePoint - orArrTime);
                                // Each run is divided by its own window mean, so the fitted model
                                // is a relative drift shape near 1 and does not depend on the
                                // signal level of each standard run.
                                valueList.Add(dp.RatioCPS / wyn);
                            }
                        }
                    }
                    if ((timePointList.Count > 0) & (valueList.Count > 0))
                    {
                        //add to model
                        DownHoleFractSample dSamp = new DownHoleFractSample(RoundOffDownHoleTimePeriod(CurrentProject, t), relativeArrivalTimesList[timeList.IndexOf(t)], wyn, timePointList, valueList);
                        aModel.CalibrationSamples.Add(dSamp);
                    }
                }

                string inabilityToProcess = "";
                if (detectMarginal)
                {
                    // Decimal.Divide keeps the long counts from truncating to an integer quotient.
                    // Example: 25 of 500 sweeps gives 5.00%. TotSweeps is non-zero here, since at
                    // least one sweep was removed.
                    double perc = (double)(double)Decimal.Divide(SubDetectSweeps, TotSweeps) * 100.0;
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: " + SubDetectSweeps.ToString() + "/" + TotSweeps.ToString() + " (" + perc.ToString("F2") + "%) sweeps were below detection for mass \"" + aMass.ToString() + "\" and IS \"" + IS.ToString() + "\" in calibration time periods. The routine will try to continue by omitting those sweeps but the generated model may not be meaningful.");
                    inabilityToProcess = SubDetectSweeps.ToString() + "/" + TotSweeps.ToString() + " (" + perc.ToString("F2") + "%) sweeps were below detection. Model generation requires sufficient signal to be measured on the standard. If signal levels are too low then the down hole correction cannot be performed for this ratio.";
                }


                //compute fit for initial model
                if (!aModel.GenerateFit())
                {
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ModelDownHoleFract: Unable to create intermediate model of down-hole fractionation. Insufficient sweeps for mass \"" + aMass.ToString() + "\" and IS \"" + IS.ToString() + "\" in calibration time periods." + inabilityToProcess);
                    projModel = null;
                    break;
                }

                //generate timepoints for checking
                double timePointIncrement = (minMaxRelativeTime.TotalTimeSpan / 100.0);
                bool isNeg = false;
                // The fit is tested at 101 evenly spaced points across the shared window. A
                // negative correction factor would flip the sign of corrected ratios, so such a
                // model is rejected.
                for (double val = minMaxRelativeTime.StartTime; val <= minMaxRelativeTime.EndTime; val += timePointIncrement)
                {
                    double checkVal = aModel.TotalFit.Compute(val);
                    if (checkVal < 0.0)
                    {
                        isNeg = true;
                        break;
                    }
                }
                if (isNeg)
                {
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ModelDownHoleFract: Intermediate model goes negative over valid timespan for mass \"" + aMass.ToString() + "\" and IS \"" + IS.ToString() + "\"." + inabilityToProcess);
                    projModel = null;
                    break;
                }



                //If projected model required generate it.
                if (cruOptionsAfterNorm == null)
                {
                    //no projected model so add the partial to the list
                    ret.Add(aModel);
                }
                else
                {
                    //compute the projected model
                    //generate the normalised series again for each Td
                    //modify by intermediate
                    //clean up
                    //generate final model
                    //THIS IS ALMOST A COPY OF THE ABOVE - REPLACED WITH SECOND MODEL

                    foreach (TimePeriod t in timeList)
                    {

                        List<Data.NormDataPoint> aList = Data_per_time[t];


                        //reintroduce the intermediate model
                        for (int i = 0; i < aList.Count; i++)
                        {
                            //find shifted value of model. As we normalised the down hole model on the first point in the scan BEFORE the rolling filter. We need to shift all the values back by the effect of the rolling filter so that they match the original model.
                            double val = (aList[i].TimePoint - relativeArrivalTimesList[timeList.IndexOf(t)]) - 0.0;
                            //add to the energy signal to reintroduce the drift so that we can clean-up
                            aList[i].RatioCPS = aList[i].RatioCPS / aModel.TotalFit.Compute(val);
                        }


                        //clean-up sample list
                        cruOptionsAfterNorm.ForcedStat_TheoStdDevRelativePercent = RSD_per_time[t];
                        Processing.CleanUp.CleanUpSignal.CleanUpNormalisedData(aList, cruOptionsAfterNorm);

                        for (int i = 0; i < aList.Count; i++)
                        {
                            //find shifted value of model. As we normalised the down hole model on the first point in the scan BEFORE the rolling filter. We need to shift all the values back by the effect of the rolling filter so that they match the original model.
                            double val = aList[i].TimePoint - relativeArrivalTimesList[timeList.IndexOf(t)];
                            //add to the energy signal to reintroduce the drift so that we can clean-up
                            aList[i].RatioCPS = aList[i].RatioCPS * aModel.TotalFit.Compute(val);
                        }

                        List<double> timePointList = new List<double>(aList.Count);
                        List<double> valueList = new List<double>(aList.Count);

                        //original arrival time in time-units
                        double orArrTime = relativeArrivalTimesList[timeList.IndexOf(t)];

                        //compute an average of signal in integration period in CPS cut the window to reduce effect of rolling correction
                        List<double> tempAvList = new List<double>();
                        double wyn = 0;
                        for (int i = 0; i < aList.Count; i++)
                        {
                            Data.NormDataPoint dp = aList[i];
                            double testVal = (dp.TimePoint - orArrTime - aShift);
                            if ((dp.IsValid()) && (Math.Abs(testVal) < aTimeSpanHalf))
                            {
                                tempAvList.Add(dp.RatioCPS);
                            }
                        }
                        if (tempAvList.Count > 2)
                        {
                            wyn = tempAvList.Average();
                        }

                        for (int i = 0; i < aList.Count; i++)
                        {

                            Data.NormDataPoint dp = aList[i];
                            if (dp.IsValid() && !(Double.IsNaN(dp.TimePoint) | Double.IsInfinity(dp.TimePoint)))
                            {
                                if (!(Double.IsNaN(wyn) | Double.IsInfinity(wyn) | wyn == 0.0))
                                {
                                    timePointList.Add(dp.TimePoint - orArrTime);
                                    valueList.Add(dp.RatioCPS / wyn);
                                }
                            }
                        }
                        if ((timePointList.Count > 0) & (valueList.Count > 0))
                        {
                            //add to model
                            DownHoleFractSample dSamp = new DownHoleFractSample(RoundOffDownHoleTimePeriod(CurrentProject, t), relativeArrivalTimesList[timeList.IndexOf(t)], wyn, timePointList, valueList);
                            projModel.CalibrationSamples.Add(dSamp);
                        }
                    }





                    //compute fit for final model
                    if (!projModel.GenerateFit())
                    {
                        CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "ModelDownHoleFract: Unable to create final model of down-hole fractionation. Insufficient sweeps for mass \"" + aMass.ToString() + "\" and IS \"" + IS.ToString() + "\" in calibration time periods." + inabilityToProcess);
                    }
                    else
                    {

                        //generate timepoints for checking
                        timePointIncrement = (minMaxRelativeTime.TotalTimeSpan / 100.0);
                        isNeg = false;
                        // The same 101-point test as for the intermediate model, applied to the
                        // final model.
                        for (double val = minMaxRelativeTime.StartTime; val <= minMaxRelativeTime.EndTime; val += timePointIncrement)
                        {
                            double checkVal = projModel.TotalFit.Compute(val);
                            if (checkVal < 0.0)
                            {
                                isNeg = true;
                                break;
                            }
                        }
                        if (isNeg)
                        {
                            CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv2_Error, "ModelDownHoleFract: Final model goes negative over valid timespan for mass \"" + aMass.ToString() + "\" and IS \"" + IS.ToString() + "\"." + inabilityToProcess);
                        }
                        else
                        {
                            //add the final model to the list
                            ret.Add(projModel);
                        }

                    }

                }
            }

            return ret;
        }

    }

}
