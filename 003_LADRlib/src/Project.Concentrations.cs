/*
 * Computes quantification results for one analysis row: U-Pb dating ratios in ComputeUPbRatios and
 * trace-element concentrations per mass in ComputeConcentrations. Both first check the row's log
 * book entry, setup, reference material and gas-blank masses, then pick the first fitting
 * calibration from the analysis' shortlist and pass the numbers to ComputeSingleConcentration. A
 * top-level error on the QuantResultObjectRow ends the whole row, while an error set on a single
 * QuantResultObject skips only that ratio or mass. SplitAnalysisListIntoSweeps rebuilds
 * AnalysisLog.AnalysisList, cutting unknown analyses into groups of sweeps after saving the base
 * list.
 */
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;



using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.SRM;
using LADRlib.Util;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// Computes every available and enabled U-Pb dating ratio of the analysis, using the first matching calibration
        /// from the analysis' calibration shortlist.
        /// </summary>
        /// <param name="aQROR"></param>
        public void ComputeUPbRatios(QuantResultObjectRow aQROR)
        {

            // The four row members are read once. Each of the three checks below returns after
            // adding a top-level error, so no ratio of the row gets computed.
            LogBookEntry aLBE = aQROR.TheLogBookEntry;
            QuantSetup aQS = aQROR.TheQuantificationSetup;
            AnalysisLogEntry anAnalysis = aQROR.TheAnalysisObject;
            SRM.SRM anSRM = aQROR.TheSRM;

            if (aLBE == null)
            {
                aQROR.AddTopLevelError("Programming Error: AnalysisLogEntry integration time periods lie outside the LogBook.", QuantificationPurpose.UPbDating);
                return;
            }

            // Only standards must have an SRM, so an unknown with no SRM passes this check.
            if (aLBE.LogBookEntryType.IsAStandard() && anSRM == null)
            {
                aQROR.AddTopLevelError("Programming Error: SampleLogEntry is a standard without an SRM: \"" + aLBE.SRMName + "\".", QuantificationPurpose.UPbDating);
                return;
            }

            if (aQS == null)
            {
                aQROR.AddTopLevelError("Programming Error: No Quantification Setup has been set.", QuantificationPurpose.UPbDating);
                return;
            }

            // Masses with a valid gas blank model over the analysis' integration periods. A null
            // or empty list stops the whole row, because no ratio could be blank-corrected.
            List<Isotope> backgroundMassesOK = BackgroundMassesOK(anAnalysis.IntegrationPeriods);
            if (backgroundMassesOK == null || backgroundMassesOK.Count <= 0)
            {
                aQROR.AddTopLevelError("No valid gas blank models for any masses.", QuantificationPurpose.UPbDating);
                return;
            }

            // Ratios that are not both Available and Enabled are skipped with no error, so their
            // result objects stay untouched.
            foreach (RadiogenicRatio aDatingRatio in aQS.UPbDatingOptions.GetRatiosToQuantify())
            {
                if (!aDatingRatio.Available || !aDatingRatio.Enabled)
                {
                    continue;
                }
                // All later per-ratio errors go on this result object, and each one is followed by
                // continue to the next ratio.
                QuantResultObject aQRO = aQROR.GetResult(aDatingRatio.GetRatioResultKey());

                // Both masses of the measured ratio need a blank model. A missing one on either
                // side marks the ratio and skips it.
                if (!backgroundMassesOK.Contains(aDatingRatio.MeasuredRatio.Mass1))
                { aQRO.SetError(QuantNotice.BlankMissingUsingProxy); continue; }
                if (!backgroundMassesOK.Contains(aDatingRatio.MeasuredRatio.Mass2))
                { aQRO.SetError(QuantNotice.BlankMissingUsingProxy); continue; }

                CalibrationObject aCalObj = null;

                // The shortlist is searched in order and the first calibration that passes every
                // filter wins. An unknown name or a calibration made for another purpose returns
                // from the method, even when earlier ratios already have results.
                foreach (string aCalName in anAnalysis.CalibrationNames)
                {
                    CalibrationObject testCalObj = Calibrations.GetByName(aCalName);
                    if (testCalObj == null)
                    {
                        aQROR.AddTopLevelError("Unknown calibration name: \"" + aCalName + "\" from calibration shortlist.", QuantificationPurpose.UPbDating);
                        return;
                    }
                    if (testCalObj.QuantPurpose != QuantificationPurpose.UPbDating)
                    {
                        aQROR.AddTopLevelError("Programming Error: Calibration \"" + aCalName + "\" in calibration shortlist is not a UPb calibration curve.", QuantificationPurpose.UPbDating);
                        return;
                    }

                    // Filters, in order: same SRM name, same effective ratio, same measured ratio,
                    // time validity over the integration periods, and laser parameters compared
                    // under the mask the setup gives for this ratio key.
                    if (testCalObj.StandardReferenceMaterial != aDatingRatio.SRMName)
                        continue;
                    if (!testCalObj.EffectiveRatio.Equals(aDatingRatio.Ratio))
                        continue;

                    if (!testCalObj.MeasuredRatio.Equals(aDatingRatio.MeasuredRatio))
                        continue;
                    if (!testCalObj.TimeValidity.ValidForTimePeriods(anAnalysis.IntegrationPeriods))
                        continue;

                    if (!testCalObj.LaserParameters.CompareTo(aLBE.LaserParameters, aQS.GetCalibrationsParamsMask(aDatingRatio.GetRatioResultKey())))
                        continue;

                    aCalObj = testCalObj;
                    break;
                }
                // No shortlisted calibration passed all filters for this ratio.
                if (aCalObj == null)
                {
                    aQRO.SetError(QuantNotice.NotFoundMatchingCalibration);
                    continue;
                }

                // Dating ratios use a conversion factor of exactly 1, while concentrations use an
                // internal standard amount here.
                Value useCF = new Value(1);

                QuantFactor useQF = null;
                // The effective ratio's masses are used by default. With a quant factor, the
                // measured masses are used instead and the calibration's factor is cloned, so
                // UpdateFactors adjusts a copy for this setup and SRM and not the calibration's
                // own factor.
                Isotope useNumerator = aDatingRatio.Ratio.Mass1;
                Isotope useDenominator = aDatingRatio.Ratio.Mass2;

                if (aDatingRatio.IsQuantFactorPresent)
                {
                    useNumerator = aDatingRatio.MeasuredRatio.Mass1;
                    useDenominator = aDatingRatio.MeasuredRatio.Mass2;
                    useQF = aCalObj.QuantificationFactor.Clone();

                    string quantFactorCalcMethod;


                    // A false return from UpdateFactors marks the ratio as a computation failure
                    // and skips it.
                    if (!useQF.UpdateFactors(aQS, anSRM, out quantFactorCalcMethod))
                    {
                        aQRO.SetError(QuantNotice.ComputationFailure); continue;
                    }
                }

                //now check each mass to see if we need to use a mass substitution ratio
                ProxyRatio proxyRatio = aQS.GetProxyRatio(this, aDatingRatio.Ratio.Mass1, aDatingRatio.Ratio.Mass2);
                // For an enabled proxy ratio, ConversionUncertainty is set by combining the
                // conversion factor's relative percent error with the extra mass-bias percentage
                // from the quant options. It is stored on the proxy object before that object is
                // passed to ComputeSingleConcentration.
                if (proxyRatio != null && proxyRatio.IsEnabled())
                {
                    Error e1 = proxyRatio.ConversionFactor.GetRelativePercentError();
                    e1.Description = "Uncertainty in conversion factor from " + proxyRatio.MeasuredRatio.ToString() + " to " + proxyRatio.EffectiveRatio.ToString() + ".";
                    Error e2 = new Error(aQS.QuantOptions.GetOption("QSQuant.MassFiltering.AdditionalMassBiasUncertainty").DoubleValue, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Extra uncertainty from mass bias.");

                    proxyRatio.ConversionUncertainty = ErrorMath.Combine(e1, e2, "Mass substutition uncertainty: " + proxyRatio.MeasuredRatio.ToString() + " to " + proxyRatio.EffectiveRatio.ToString() + ".");
                }

                //do the ratios

                BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeRatios.ComputeSingleConcentration");
                // Here the arguments are: factor 1, the proxy, the cloned or null quant factor, no
                // matrix correction error, and the ratio's excess uncertainty as a relative
                // percent error.
                ComputeSingleConcentration(aQRO, aCalObj, useNumerator, useDenominator,
                    useCF,
                    proxyRatio,
                    useQF,
                    null,
                    new Error(aDatingRatio.ExcessUncertainty, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Excess uncertainty assigned to " + aDatingRatio.Name + ".")
                    );
                // The timing keys must match between Start and Stop for the measured span to pair
                // up.
                BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeRatios.ComputeSingleConcentration");
            }
        }

        /// <summary>
        /// Splits the integration periods of every unknown analysis into groups of at most SweepStep sweeps (1 to 20),
        /// each becoming its own analysis.  The previous analysis list is saved first.
        /// </summary>
        public void SplitAnalysisListIntoSweeps(long SweepStep)
        {
            // The step is clamped to 1..20. For example, 0 becomes 1 and 35 becomes 20.
            if (SweepStep < 1)
            {
                SweepStep = 1;
            }
            else if (SweepStep > 20)
            {
                SweepStep = 20;
            }

            List<AnalysisLogEntry> newlist = new List<AnalysisLogEntry>();

            foreach (AnalysisLogEntry analysis in AnalysisLog.AnalysisList)
            {
                // Analyses outside any sample, or not unknowns, are carried over as the same
                // object without being cloned.
                LogBookEntry aLBE = LogBookLedger.GetContainingSample(analysis.IntegrationPeriods);
                if (aLBE == null  ||  !aLBE.LogBookEntryType.IsAnUnknownForQuant())
                {
                    newlist.Add(analysis);
                    continue;
                }
                // Each integration period is handled on its own, so an analysis with k periods
                // yields at least k new analyses.
                foreach (TimePeriod ipd in analysis.IntegrationPeriods)
                {
                    // The +1 and -1 drop the first and last sweep touching the period, keeping
                    // only inner sweeps. Example: sweeps 5 to 16 give min 6, max 15, n 10.
                    long min = ProjectData.GetMinimumProjectSweepAtTime(ipd.StartTime) + 1;
                    long max = ProjectData.GetMaximumProjectSweepAtTime(ipd.EndTime) - 1;
                    long n = max - min + 1;

                    // A short period keeps its full original span, not just the inner sweeps, and
                    // the clone keeps the original name and hash code.
                    if (n <= SweepStep)
                    {
                        AnalysisLogEntry newAnalysis = analysis.Clone();
                        newAnalysis.IntegrationPeriods.Clear();
                        newAnalysis.IntegrationPeriods.Add(ipd);
                        newlist.Add(newAnalysis);
                    }
                    else
                    {
                        // Each group starts at sweep i and ends at sweep i + SweepStep - 1, capped
                        // at max. Example: min 2, max 11, SweepStep 4 gives starts 2, 6
                        // and 10, and the last group covers sweeps 10 to 11.
                        for (long i = min; i <= max; i += SweepStep)
                        {
                            TimePeriod newIPD = new TimePeriod(
                                ProjectData.GetMinimumTimeAtProjectSweep(i),
                                ProjectData.GetMaximumTimeAtProjectSweep(Math.Min(i + SweepStep - 1, max)));
                            AnalysisLogEntry newAnalysis = analysis.Clone();
                            // Each split piece gets a fresh hash code and a name suffix with its
                            // starting sweep number, so pieces of one analysis differ from each
                            // other.
                            newAnalysis.AnalysisHashCode = Rand.GenerateHashCode();
                            newAnalysis.Name = newAnalysis.Name + "_Sweep#" + i.ToString();
                            newAnalysis.IntegrationPeriods.Clear();
                            newAnalysis.IntegrationPeriods.Add(newIPD);
                            newlist.Add(newAnalysis);
                        }
                    }
                }
            }
            // The old list is saved before the assignment. newlist holds the unchanged entries and
            // the clones in the original analysis order.
            AnalysisLog.SaveBaseAnalysisList();
            AnalysisLog.AnalysisList = newlist;
        }

        /// <summary>
        /// Walks every project mass that has a setup unit. For each one it finds a calibration,
        /// derives the internal-standard conversion factor, computes the concentration, then scales
        /// the results by the matrix correction factor for unknowns. The order of checks and the
        /// top-level errors follow the same pattern as the U-Pb method.
        /// </summary>
        public void ComputeConcentrations(QuantResultObjectRow aQROR)
        {

            LogBookEntry aLBE = aQROR.TheLogBookEntry;
            QuantSetup aQS = aQROR.TheQuantificationSetup;
            AnalysisLogEntry anAnalysis = aQROR.TheAnalysisObject;
            SRM.SRM anSRM = aQROR.TheSRM;

            if (aLBE == null)
            {
                aQROR.AddTopLevelError("Programming Error: AnalysisLogEntry integration time periods lie outside the LogBook.", QuantificationPurpose.TraceElementAnalysis);
                return;
            }
            if (aLBE.LogBookEntryType.IsAStandard() && anSRM == null)
            {
                aQROR.AddTopLevelError("Programming Error: SampleLogEntry is a standard without an RM: \"" + aLBE.SRMName + "\".", QuantificationPurpose.TraceElementAnalysis);
                return;
            }
            if (aQS == null)
            {
                aQROR.AddTopLevelError("Programming Error: No Quantification Setup has been set.", QuantificationPurpose.TraceElementAnalysis);
                return;
            }

            // This correction factor stays at 1.0 and serves as the conversion factor for NORM_IS
            // unknowns.
            double internalstandardcorrectionfactor = 1.0;

            // Only the measured mass itself must have a blank model here. The internal standard's
            // mass is not checked.
            List<Isotope> backgroundMassesOK = BackgroundMassesOK(anAnalysis.IntegrationPeriods);
            if (backgroundMassesOK == null || backgroundMassesOK.Count <= 0)
            {
                aQROR.AddTopLevelError("No valid gas blank models for any masses.", QuantificationPurpose.TraceElementAnalysis);
                return;
            }

            /////////////////////////////////////////////////
            //foreach mass ...
            foreach (Isotope aM in ProjectData.ListOfMasses)
            {


                QuantSetupUnit anSQS = aQS.GetQuantSetupUnit(aM);
                // Masses without a setup unit have no result key and are skipped.
                if (anSQS == null)
                {
                    continue;
                }
                QuantResultObject aQRO = aQROR.GetResult(anSQS.GetRatioResultKey());

                if (!backgroundMassesOK.Contains(aM))
                {
                    aQRO.SetError(QuantNotice.BlankMissingUsingProxy);
                    continue;
                }

                CalibrationObject aCalObj = null;

                // The first shortlisted calibration for this mass that is valid in time is used.
                // Only an unknown name aborts here, with no purpose, SRM or laser-parameter
                // filter.
                foreach (string aCalName in anAnalysis.CalibrationNames)
                {
                    CalibrationObject testCalObj = Calibrations.GetByName(aCalName);
                    if (testCalObj == null)
                    {
                        aQROR.AddTopLevelError("Unknown calibration name: \"" + aCalName + "\"", QuantificationPurpose.TraceElementAnalysis);
                        return;
                    }
                    if (testCalObj.Mass != aM)
                        continue;
                    if (!testCalObj.TimeValidity.ValidForTimePeriods(anAnalysis.IntegrationPeriods))
                        continue;

                    aCalObj = testCalObj;
                    break;
                }
                if (aCalObj == null)
                {
                    aQRO.SetError(QuantNotice.NotFoundMatchingCalibration);
                    continue;
                }


                Value useCF = null;

                // The conversion factor below is based on the element of the calibration's
                // internal standard isotope.
                ElementSymbol anES = PeriodicTable.GetTraceElementSymbol(aCalObj.InternalStandard);

                // For standards, the factor is the SRM weight percent of the internal standard:
                // the isotope composition when isotopes are computed separately, otherwise the
                // element composition.
                if (aLBE.LogBookEntryType.IsAStandard())
                {
                    SRM.Composition val = null;
                    string specialMsg;
                    if (AreElementIsotopesComputedSeparatelyForTraceElement(aQS, anES, out specialMsg))
                    {
                        val = anSRM.GetIsotopeComposition(aCalObj.InternalStandard, ProjectData.ListOfMasses);
                    }
                    else
                    {
                        val = anSRM.GetComposition(anES);
                    }

                    // Missing SRM data leaves useCF null, which triggers the fallback below.
                    if (val == null)
                    {
                        aQRO.SetDeferredError(QuantNotice.MissingSRMData);
                    }
                    else
                    {
                        useCF = val.WeightPercent;
                    }
                }
                else
                {
                    // For unknowns, IS reads the internal standard weight percent from the
                    // analysis and NORM_IS uses 1.0. NORM, or any other type, leaves useCF null.
                    if (aQS.QuantCalculationType == QuantCalcType.IS)
                    {
                        useCF = anAnalysis.GetInternalStandardWeightPercent(anES);
                    }
                    else if (aQS.QuantCalculationType == QuantCalcType.NORM_IS)
                    {
                        useCF = new Value(internalstandardcorrectionfactor);
                    }
                    else if (aQS.QuantCalculationType == QuantCalcType.NORM)
                    {
                        //Possible, but not programmed, to quantify unknown elements by norming (relative conc) instead of by internal std
                        aQRO.SetDeferredError(QuantNotice.QuantMethodUnsupportedOption);
                    }
                }

                // Any path that leaves useCF null falls back to 1 and defers an internal-standard
                // error, so the computation still runs. A NORM unknown therefore carries two
                // deferred notices.
                if (useCF == null)
                {
                    useCF = new Value(1);
                    aQRO.SetDeferredError(QuantNotice.ErrorUsingInternalStd);
                }


                //now check each mass to see if we need to use a mass substitution ratio
                ProxyRatio proxyRatio = aQS.GetProxyRatio(this, aM,aCalObj.InternalStandard);
                // This is the same proxy uncertainty setup as for dating ratios, here for the pair
                // made of the mass and the internal standard.
                if (proxyRatio != null && proxyRatio.IsEnabled())
                {
                    Error e1 = proxyRatio.ConversionFactor.GetRelativePercentError();
                    e1.Description = "Uncertainty in conversion factor from " + proxyRatio.MeasuredRatio.ToString() + " to " + proxyRatio.EffectiveRatio.ToString() + ".";
                    Error e2 = new Error(aQS.QuantOptions.GetOption("QSQuant.MassFiltering.AdditionalMassBiasUncertainty").DoubleValue, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Extra uncertainty from mass bias.");

                    proxyRatio.ConversionUncertainty = ErrorMath.Combine(e1, e2, "Mass substutition uncertainty: " + proxyRatio.MeasuredRatio.ToString() + " to " + proxyRatio.EffectiveRatio.ToString() + ".");
                }


                Error matrixCorrError = null;

                // anSQS cannot be null here because of the earlier continue. Only unknowns pass a
                // matrix correction uncertainty into the computation.
                if (aLBE.LogBookEntryType.IsAnUnknownForQuant() && anSQS != null)
                {
                    matrixCorrError = anSQS.MatrixCorrectionFactor.GetRelativePercentError();
                    matrixCorrError.Description = "Uncertainty in Matrix Correction Factor";
                }

                /////////////////////////////////////////

                BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations.ComputeSingleConcentration");
                // Mass over internal standard, with no quant factor and no excess uncertainty. The
                // matrix correction error joins the uncertainty budget here, while its value is
                // applied afterwards.
                ComputeSingleConcentration(aQRO, aCalObj, aM, aCalObj.InternalStandard,
                    useCF,
                    proxyRatio,
                  null, //no extra QF adjust for conc
                    matrixCorrError,
                    null
                    );
                BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations.ComputeSingleConcentration");


                /////////////adjust for matrix correction factor
                if (aLBE.LogBookEntryType.IsAnUnknownForQuant() && anSQS != null && !anSQS.MatrixCorrectionFactor.Equals(new Value(1)))
                {
                    // Only the factor's Number scales the results, because its uncertainty was
                    // already passed in as matrixCorrError. Example: a factor of 1.2 turns a
                    // concentration of 50 into 60, and the detection limit and ratio results scale
                    // the same way.
                    aQRO.UncorrectedConcentration *= anSQS.MatrixCorrectionFactor.Number;
                    aQRO.UncorrectedDetectionLimit *= anSQS.MatrixCorrectionFactor.Number;
                    aQRO.Result_Sweeps *= anSQS.MatrixCorrectionFactor.Number;
                    aQRO.Result_MeanRatio *= anSQS.MatrixCorrectionFactor.Number;
                    aQRO.Result_RatioOfMeans *= anSQS.MatrixCorrectionFactor.Number;



                    // The per-sweep results may be null, and when present each sweep's
                    // concentration, detection limit and ratio get the same scaling.
                    if (aQRO.PerSweepResults != null)
                    {
                        foreach (QuantResultSweepObject SweepResult in aQRO.PerSweepResults)
                        {
                            SweepResult.Concentration = SweepResult.Concentration * anSQS.MatrixCorrectionFactor.Number;
                            SweepResult.DetLimConcentration = SweepResult.DetLimConcentration * anSQS.MatrixCorrectionFactor.Number;
                            SweepResult.RatioCPS = SweepResult.RatioCPS * anSQS.MatrixCorrectionFactor.Number;
                        }
                    }
                }
            }
        }
    }
}
