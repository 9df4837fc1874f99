/*
 * Fits a calibration curve to normalised ratio data taken from a calibration's integration
 * periods, and also works out the signal, misfit, concentration and micro-heterogeneity
 * uncertainties and a yield equation scaled by reference-material concentrations.
 * GenerateCalibrationEquations fetches and caches per-period data and statistics once, then reuses
 * them to build fit points, uncertainty terms and misfit values, and finally writes every result
 * onto the calibration object. DetermineCalibrationGroups splits sorted time periods into groups
 * using gap, duration and intervening-analysis rules. GetSamplesForCalibrationGroups takes those
 * groups and maps each one to the distinct log book entries that contain its periods.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

using LADRlib.ActionLog;
using LADRlib.Data;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Util;
using LADRlib.Calibration;
using LADRlib.Processing;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Processing.Overlaps;
using LADRlib.Analysis;


namespace LADRlib
{
	public partial class Project
	{
		/// <summary>
		/// Throws if the fitting-style option is unknown, the calibration has no integration
		/// periods, or its quantification setup cannot be found. When ComputeUncertainties is
		/// false, only the CPS curve is stored before returning.
		/// </summary>
		public void GenerateCalibrationEquations(CalibrationObject TheCalibration, bool ComputeUncertainties)
		{
			// The first data pass can still change this from MeanRatio to RatioOfMeans, so its
			// final value is known only after that loop.
			CurveFitStyle useThisFittingStyle;

			string calibrationFittingStyle = Options.GetOption("Quant.CalibrationFittingStyle").StringValue;
			//allowed values: RatioOfMeans, Sweeps, MeanRatio
			if (calibrationFittingStyle == "RatioOfMeans")
				useThisFittingStyle = CurveFitStyle.RatioOfMeans;
			else if (calibrationFittingStyle == "Sweeps")
				useThisFittingStyle = CurveFitStyle.Sweeps;
			else if (calibrationFittingStyle == "MeanRatio")
				useThisFittingStyle = CurveFitStyle.MeanRatio;
			else
				throw new Exception("Programming Error: Unknown fitting type \"" + calibrationFittingStyle + "\" for option \"Quant.CalibrationFittingStyle\".");

			// A reciprocal of 1 and the minimum system noise are passed unchanged to every
			// period's stats summary. The noise value is read from the working profile's options,
			// not from the project options used above.
			double TsquaredReciprocal = 1d;
			double SystemNoiseUncertainty = CurrentWorkingProfile.Options.GetOption("Quant.MinSystemNoise").DoubleValue;

			//--- init data
			List<TimePeriod> usedIntegrationPeriods = TheCalibration.IntegrationPeriods;
			// This guard keeps numIntegrations above zero for the later divisions by it and by its
			// square root.
			if (usedIntegrationPeriods.Count <= 0)
				throw new Exception("No integration periods for calibration: " + TheCalibration.UniqueName);
			int numIntegrations = usedIntegrationPeriods.Count;

			//--- get/setup options
			QuantSetup theQuantSetup = QuantificationSetups.GetByName(TheCalibration.QuantSetupName);
			if (theQuantSetup == null)
				throw new Exception("Programming error. Unknown QS.");

			List<string> uncertDescriptions = new List<string>();
			List<double> xPoints = new List<double>();
			List<double> yPoints = new List<double>();

			GetDataErrorType rawDataRetrieveErrorR = GetDataErrorType.None;
			DownHoleFractModel useThisDownHoleModel = null;
			// When this is false, useThisDownHoleModel stays null, so every period takes the
			// uncorrected GetNormDataList branch.
			bool useDownHoleCorrection = IsDownHoleCorrectionEnabledForQuantification(theQuantSetup, TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2, TheCalibration.QuantPurpose);
			CleanUpRatioOptions normDataCleanUpOptions = GetNormCleanUpOptionsForQuantification(theQuantSetup, TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2, TheCalibration.QuantPurpose, usedIntegrationPeriods);

			//--- pre-compute values
			double pre_totalUncertaintyUpper = 0;
			int pre_totalUncertainyCount = 0;

			//--- go over all integration periods
			Dictionary<TimePeriod, List<NormDataPoint>> cachedDataByTimePeriod = new Dictionary<TimePeriod, List<NormDataPoint>>();
			Dictionary<TimePeriod, NormalisedDataStatsSummary> cachedStatsByTimePeriod = new Dictionary<TimePeriod, NormalisedDataStatsSummary>();
			// First pass: data and stats for each period are fetched once and cached by period, so
			// the later passes and the misfit loop never query the data again.
			foreach (TimePeriod TP in usedIntegrationPeriods)
			{
				if (useDownHoleCorrection)
				{
					useThisDownHoleModel = GetDownHoleModel(theQuantSetup, TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2, TP, TheCalibration.QuantPurpose, out rawDataRetrieveErrorR);
					if (rawDataRetrieveErrorR != GetDataErrorType.None)
						throw (new Exception("Unable to generate curve for calibration \"" + TheCalibration.UniqueName + "\". Error with down-hole fractionation model: " + rawDataRetrieveErrorR.ToString() + "."));
				}

				List<NormDataPoint> normPoints;
				// A model only exists when down-hole correction is enabled; a retrieval error from
				// either the model or the corrected data aborts the whole calibration.
				if (useThisDownHoleModel != null)
				{
					GetDataErrorType rawDataRetrieveError;
					normPoints = GetCorrectedNormDataListFromModel(TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2, TP, useThisDownHoleModel, TheCalibration.Proxies, normDataCleanUpOptions, theQuantSetup.Interferences, theQuantSetup.GetDataViewKey(TheCalibration.QuantPurpose), out rawDataRetrieveError);
					if (rawDataRetrieveError != GetDataErrorType.None)
						throw (new Exception("Error getting normalised data for calibration curve. Error: " + rawDataRetrieveError.ToString()));
				}
				else
					normPoints = GetNormDataList(TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2, TP, normDataCleanUpOptions, TheCalibration.Proxies, theQuantSetup.Interferences, theQuantSetup.GetDataViewKey(TheCalibration.QuantPurpose));

				cachedDataByTimePeriod[TP] = normPoints;
				NormalisedDataStatsSummary summary = new NormalisedDataStatsSummary(TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2, TP, normPoints, SystemNoiseUncertainty, TsquaredReciprocal, new NormDataPointUncertaintyType(ProjectData, TheCalibration.MeasuredRatio.Mass1, TheCalibration.MeasuredRatio.Mass2));
				cachedStatsByTimePeriod[TP] = summary;

				// If any one period has invalid ratios, MeanRatio is replaced by RatioOfMeans.
				// Because this happens before any points are built, every period is then fitted
				// with the same style.
				if (useThisFittingStyle == CurveFitStyle.MeanRatio)
				{
					if (summary.AnyInvalidRatios)
						useThisFittingStyle = CurveFitStyle.RatioOfMeans;
				}
			} //--- end for each time period

			//--- go over all integration periods
			foreach (TimePeriod TP in usedIntegrationPeriods)
			{
				// Second pass: builds the fit points and collects signal-error figures from the
				// cached stats.
				List<NormDataPoint> normPoints = cachedDataByTimePeriod[TP];
				NormalisedDataStatsSummary cachedStats = cachedStatsByTimePeriod[TP];

				// Only valid standard errors go into the running sum and count used for the
				// average signal uncertainty.
				if (cachedStats.SignalUncertaintyStdErr.IsValid())
				{
					pre_totalUncertaintyUpper += cachedStats.SignalUncertaintyStdErr.SymmetricError;
					pre_totalUncertainyCount++;
				}

				string usedDataType = "Observed";
				// The label comes from searching the error tree. The order of the tests sets
				// precedence (robust, then theoretical, then undefined); if none matches, the
				// label stays "Observed".
				if (cachedStats.SignalUncertaintyStdErr.SearchErrorTreeForString("robust"))
					usedDataType = "Robust";
				else if (cachedStats.SignalUncertaintyStdErr.SearchErrorTreeForString("theoretical"))
					usedDataType = "Theoretical";
				else if (cachedStats.SignalUncertaintyStdErr.SearchErrorTreeForString("undefined"))
					usedDataType = "Undefined";


				// Each distinct label is kept once; more than one distinct label later produces
				// the tag "Mixed".
				if (!uncertDescriptions.Contains(usedDataType))
					uncertDescriptions.Add(usedDataType);

				// Non-sweep styles add one point per period at its mean time. Sweeps adds every
				// data point, so three periods of 50 points each give 150 points instead of 3.
				if (useThisFittingStyle != CurveFitStyle.Sweeps)
				{
					xPoints.Add(cachedStats.Stats_Time.Mean);
					if (useThisFittingStyle == CurveFitStyle.RatioOfMeans)
						yPoints.Add(cachedStats.RatioOfMeans);
					else if (useThisFittingStyle == CurveFitStyle.MeanRatio)
						yPoints.Add(cachedStats.MeanOfRatios);
				}
				else //individual fit
				{
					for (int i = 0; i < normPoints.Count; i++)
					{
						xPoints.Add(normPoints[i].TimePoint);
						yPoints.Add(normPoints[i].RatioCPS);
					}
				}

				// x and y must stay paired point for point for the curve fit.
				if (xPoints.Count != yPoints.Count)
					throw new Exception("Programming Error: Missmatch between number of ratios in counts and CPS.");
			}

			List<Error> preDefinedUncertEntries = new List<Error>();
			// Averages the valid per-period errors, then divides by the square root of the count
			// of all periods. Example: errors of 2% and 4% over 2 periods give 3, and 3/√2 ≈
			// 2.12%.
			double signalUncertainty_avg = pre_totalUncertaintyUpper / pre_totalUncertainyCount;
			string signalUncertainty_tag = "";
			// uncertDescriptions always has at least one entry here, because the loop adds a label
			// for every period and there is at least one period.
			signalUncertainty_tag = (uncertDescriptions.Count > 1 ? "Mixed" : uncertDescriptions[0]);
			preDefinedUncertEntries.Add(new Error(signalUncertainty_avg / Math.Sqrt(numIntegrations), ErrorType.RelativePercent, ErrorCalculation.StandardError, "Signal Precision (Mean Signal Error / SQRT(Num Intervals)) [" + signalUncertainty_tag + "]"));

			// Each interference operation for either mass adds its own uncertainty entry. Index i
			// of each period's influence-factor array is paired with operation i from these lists.
			List<OverlapOperation> massAInterferenceUncert = theQuantSetup.Interferences.GetForMass(TheCalibration.MeasuredRatio.Mass1);
			List<OverlapOperation> massBInterferenceUncert = theQuantSetup.Interferences.GetForMass(TheCalibration.MeasuredRatio.Mass2);
			int numA = massAInterferenceUncert.Count;
			int numB = massBInterferenceUncert.Count;
			if (numA > 0 || numB > 0)
			{
				double[] meanInterferenceCorrectionsMassA = new double[numA];
				double[] meanInterferenceCorrectionsMassB = new double[numB];
				foreach (TimePeriod TP in usedIntegrationPeriods)
				{
					NormalisedDataStatsSummary normStats = cachedStatsByTimePeriod[TP];
					for (int i = 0; i < numA; i++)
						meanInterferenceCorrectionsMassA[i] += normStats.MassA_InterferenceInfluenceFactors[i];
					for (int i = 0; i < numB; i++)
						meanInterferenceCorrectionsMassB[i] += normStats.MassB_InterferenceInfluenceFactors[i];
				}

				// Each mean is taken over all periods. Example: factors of 0.1 and 0.3 across two
				// periods give 0.2.
				for (int i = 0; i < numA; i++)
					meanInterferenceCorrectionsMassA[i] /= numIntegrations;
				for (int i = 0; i < numB; i++)
					meanInterferenceCorrectionsMassB[i] /= numIntegrations;

				for (int i = 0; i < numA; i++)
				{
					Error intUncert = massAInterferenceUncert[i].GetEffectiveMultiplierUncertainty;
					double useMean = meanInterferenceCorrectionsMassA[i];
					// The operation's multiplier uncertainty is scaled by the mean factor, and the
					// factor is appended to the description for traceability.
					intUncert = intUncert.Scale(useMean);
					intUncert.Description = intUncert.Description + " (Scaled by mean factor " + useMean.ToString() + ")";
					preDefinedUncertEntries.Add(intUncert);
				}

				for (int i = 0; i < numB; i++)
				{
					Error intUncert = massBInterferenceUncert[i].GetEffectiveMultiplierUncertainty;
					double useMean = meanInterferenceCorrectionsMassB[i];
					intUncert = intUncert.Scale(useMean);
					intUncert.Description = intUncert.Description + " (Scaled by mean factor " + useMean.ToString() + ")";
					preDefinedUncertEntries.Add(intUncert);
				}
			}

			// The signal precision and all scaled interference terms are merged into a single
			// signal-uncertainty entry.
			Error meanRatioUncertainty = ErrorMath.Combine(preDefinedUncertEntries, "Signal Precision (Calibration Standard: " + TheCalibration.StandardReferenceMaterial + ")");

			// The lists are released once copied; only the arrays are used from here on.
			double[] x = xPoints.ToArray(); xPoints = null;
			double[] y = yPoints.ToArray(); yPoints = null;
			Equation computedCurveInCPS;
			// The polynomial order comes from PolyFit.AutoOrder using the number of periods and
			// the requested type, not the number of fit points.
			switch (TheCalibration.CompType)
			{
				case CalibrationComputationType.Exponential:
					computedCurveInCPS = new Equation(EquationType.Exponential, null, x, y);
					break;

				case CalibrationComputationType.Constant:
				case CalibrationComputationType.Linear:
				case CalibrationComputationType.Poly2:
				case CalibrationComputationType.Poly3:
				case CalibrationComputationType.Poly4:
				case CalibrationComputationType.Poly5:
				case CalibrationComputationType.Poly6:
				case CalibrationComputationType.Poly7:
				case CalibrationComputationType.Poly8:
					int order = PolyFit.AutoOrder(usedIntegrationPeriods.Count, TheCalibration.CompType);
					computedCurveInCPS = new Equation(EquationType.Poly, order, x, y);
					break;

				default:
					throw new Exception("Unsupported calibration computation type.");
			}

			// The early exit stores only the curve; the signal, misfit and yield results already
			// on the calibration are left as they were.
			if (!ComputeUncertainties)
			{
				TheCalibration.SetCurveEquationInCPS(computedCurveInCPS);
				TheCalibration.CachesFilled = true;
				return;
			}

			//--- calibration missfit uncertainty, standard deviation of percent deviations of each ratio from the fitted curve
			List<double> missFits = new List<double>();
			// Misfit is the percent deviation of each period's ratio from the curve at that
			// period's mean time. Example: a ratio of 1.05 against a computed 1.00 gives 5. Points
			// where the curve evaluates to 0 are skipped to avoid dividing by zero.
			foreach (TimePeriod TP in usedIntegrationPeriods)
			{
				List<NormDataPoint> normPoints = cachedDataByTimePeriod[TP];
				NormalisedDataStatsSummary normStats = cachedStatsByTimePeriod[TP];

				double ratio = 0;
				// Only the RatioOfMeans and MeanRatio styles are accepted here; any other style
				// throws.
				if (useThisFittingStyle == CurveFitStyle.RatioOfMeans)
					ratio = normStats.RatioOfMeans;
				else if (useThisFittingStyle == CurveFitStyle.MeanRatio)
					ratio = normStats.MeanOfRatios;
				else throw new Exception("Programming error: invalid options for method GetCalibrationMissfitUncertainty();");

				double computed = computedCurveInCPS.Compute(normStats.Stats_Time.Mean);
				if (computed != 0)
				{
					double missfit = ((ratio - computed) / computed) * 100d;
					missFits.Add(missfit);
				}
			}

			double missFit;
			// With fewer than two deviations there is no spread to measure, so the misfit is set
			// to 0.
			if (missFits.Count > 1)
				missFit = ValueStats.StandardDeviation(missFits);
			else
				missFit = 0;

			// The curve uncertainty is an order-0 polynomial, i.e. a constant equal to the misfit
			// standard deviation; its single x value is 0.
			Equation calUncertEqu = new Equation(EquationType.Poly, 0, new double[1], new double[1] { missFit });

			Composition massAComposition = null, massBComposition = null;
			Error unknownIsotpicRelative = null;

			// doConcComp records whether a yield can be computed. Each failure sets an error code
			// on the calibration and clears this flag, and later checks skip once it is false.
			bool doConcComp = true;
			SRM.SRM RM = StandardReferenceMaterials.GetByName(TheCalibration.StandardReferenceMaterial);
			if (RM == null)
			{
				TheCalibration.SetYieldCurveErrorCode(1001, "");
				doConcComp = false;
			}
			else if (TheCalibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
			{
				// For trace elements, mass A uses the element's composition, or its isotope
				// composition plus an abundance uncertainty when isotopes are computed separately.
				// Mass B uses the internal standard element's composition.
				ElementSymbol elementMass = PeriodicTable.GetTraceElementSymbol(TheCalibration.Mass);
				ElementSymbol elementIS = PeriodicTable.GetTraceElementSymbol(TheCalibration.InternalStandard);
				string forQS;
				if (AreElementIsotopesComputedSeparatelyForTraceElement(theQuantSetup, elementMass, out forQS))
				{
					massAComposition = RM.GetIsotopeComposition(TheCalibration.Mass, ProjectData.ListOfMasses);
					unknownIsotpicRelative = RM.GetSystem(elementMass).GetAbundance(TheCalibration.Mass).AbundancePercent.GetRelativePercentError();
					unknownIsotpicRelative.Description = "Uncertainty in the isotopic abundance of " + TheCalibration.Mass.ToString() + " in calibration RM \"" + RM.UniqueName + "\".";

				}
				else
					massAComposition = RM.GetComposition(elementMass);
				massBComposition = RM.GetComposition(elementIS);
				// Only in development builds, this option fills a missing composition with a
				// default concentration that has zero error.
				if (LADRlibSystem.DEVELOPMENT_VERSION && Options.GetOption("Quant.UseDefaultConcentrationForUnknownElements").BooleanValue)
				{
					if (massAComposition == null)
						massAComposition = new Composition(elementMass, Options.GetOption("Quant.DefaultConcentrationForUnknownElements").DoubleValue, 0);
					if (massBComposition == null)
						massBComposition = new Composition(elementIS, Options.GetOption("Quant.DefaultConcentrationForUnknownElements").DoubleValue, 0);
				}
			}
			else if (TheCalibration.QuantPurpose == QuantificationPurpose.UPbDating | TheCalibration.QuantPurpose == QuantificationPurpose.QuantifiedRatios) // numerator/denominator
			{
				// For ratio purposes, the IS weight is fixed at 1 and mass A's weight holds the RM
				// ratio, so the intensity factor becomes 1/ratio. If a quantification factor is
				// enabled, its ratio replaces the calibration's effective ratio.
				massBComposition = new Composition(TheCalibration.InternalStandard);
				massBComposition.WeightPercent = new Value(1);
				massBComposition.Comment = "RM IS Wt% value is set to 1 for ratio calculation";
				IsotopeRatio massRatio = TheCalibration.EffectiveRatio;
				if (TheCalibration.QuantificationFactor != null && TheCalibration.QuantificationFactor.IsEnabled())
				{
					massRatio = TheCalibration.QuantificationFactor.EffectiveRatio;
				}
				Ratio ratio = RM.GetRatio(massRatio);
				if (ratio == null || ratio.Equals(null))
				{
					TheCalibration.SetYieldCurveErrorCode(1010, "");
					doConcComp = false;
				}
				else
				{
					massAComposition = new Composition(massRatio.Mass1.Symbol);
					massAComposition.WeightPercent = ratio.PreciseRatio;
					massAComposition.Comment = "Wt% value is actually mass ratio: " + ratio.MassRatio.MassRatioString;
				}

				// A failed factor update is only logged; the calibration carries on.
				string msg;
				if (TheCalibration.QuantificationFactor != null && TheCalibration.QuantificationFactor.IsEnabled()
					&& !TheCalibration.QuantificationFactor.UpdateFactors(theQuantSetup, RM, out msg))
				{
					LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, msg);
				}
			}

			// A missing or zero concentration blocks the yield, since it would be divided by or
			// multiplied into the curve. Mass A is checked first, so only the first problem gets
			// its own code.
			if (doConcComp && (massAComposition == null || massAComposition.WeightPercent.Number == 0))
			{
				TheCalibration.SetYieldCurveErrorCode(1003, "");
				doConcComp = false;
			}
			if (doConcComp && (massBComposition == null || massBComposition.WeightPercent.Number == 0))
			{
				TheCalibration.SetYieldCurveErrorCode(QuantNotice.MissingSRMData, "");
				doConcComp = false;
			}

			Equation currYield;
			if (!doConcComp)
				currYield = new Equation(EquationType.Invalid, null, null, null);
			else
			{
				// Example: an IS concentration of 10 and a mass A concentration of 2 give a factor
				// of 5, so the yield curve is the CPS curve multiplied by 5.
				double InternalStandardConcentration = massBComposition.WeightPercent.Number;
				double MassAConcentration = massAComposition.WeightPercent.Number;
				double IntensityFactor = InternalStandardConcentration / MassAConcentration;

				// The curve is cloned first so that scaling the yield leaves the stored CPS curve
				// unchanged.
				currYield = computedCurveInCPS.Clone();
				currYield.ScaleInPlace(IntensityFactor);
			}

			//concentration uncertainty

			Error concentrationUncert = null;
			Error microHeterogeneityUncert = null;
			if (doConcComp)
			{
				// Null errors are replaced with zero before any relative error is computed from
				// them.
				if (massAComposition.WeightPercent.Error == null)
					massAComposition.WeightPercent.Error = new Error(0);
				if (massBComposition.WeightPercent.Error == null)
					massBComposition.WeightPercent.Error = new Error(0);
				if (TheCalibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
				{
					if (massAComposition != null)
					{
						if (massAComposition.WeightPercent.Error == null)
							massAComposition.WeightPercent = new Value(massAComposition.WeightPercent.Number, 0);
						if (massBComposition.WeightPercent.Error == null)
							massBComposition.WeightPercent = new Value(massBComposition.WeightPercent.Number, 0);

						// The relative error of the mass concentration is multiplied by 100 to
						// form a RelativePercent entry. When an isotopic abundance uncertainty
						// exists, it is folded in.
						Error massError = new Error(BasicErrorMath.CalcRelativeError(massAComposition.WeightPercent.Number, massAComposition.WeightPercent.Error.SymmetricError) * 100, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in the concentration of " + TheCalibration.Mass.SymbolString + " in calibration RM \"" + RM.UniqueName + "\".");
						if (unknownIsotpicRelative != null)
							massError = ErrorMath.Combine(massError, unknownIsotpicRelative, "Uncertainty in the isotopic concentration of " + TheCalibration.Mass.ToString() + " in calibration RM \"" + RM.UniqueName + "\".");

						Error internalStandardError = new Error(BasicErrorMath.CalcRelativeError(massBComposition.WeightPercent.Number, massBComposition.WeightPercent.Error.SymmetricError) * 100, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in the concentration of " + TheCalibration.InternalStandard.SymbolString + " in calibration RM \"" + RM.UniqueName + "\".");
						// The mass and IS concentration uncertainties are combined into a single
						// term.
						concentrationUncert = ErrorMath.Combine(new List<Error>() { massError, internalStandardError }, "Uncertainty of Mass and IS concentrations in the RM.");
					}

				}
				else if (TheCalibration.QuantPurpose == QuantificationPurpose.UPbDating | TheCalibration.QuantPurpose == QuantificationPurpose.QuantifiedRatios)
				{
					// For ratio purposes, only the ratio value's relative error is used, because
					// the IS weight is the fixed value 1.
					concentrationUncert = new Error(massAComposition.WeightPercent.GetRelativePercentError().SymmetricError, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in the concentration of ratio " + TheCalibration.EffectiveRatio.MassRatioString + " in calibration RM \"" + RM.UniqueName + "\".");
				}

				// The micro-heterogeneity values of both compositions are wrapped as
				// relative-percent errors and combined.
				Error massAMHUncert = new Error(massAComposition.MicroHeterogeneity, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Micro-heterogeneity of the element in the RM.");
				Error massBMHUncert = new Error(massBComposition.MicroHeterogeneity, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Micro-heterogeneity of the internal standard in the RM.");
				microHeterogeneityUncert = ErrorMath.Combine(massAMHUncert, massBMHUncert, "Micro-heterogeneity of both the element and internal standard in the RM.");
			}

			// All results are written together. CachesFilled is set last, after every setter has
			// run.
			TheCalibration.SetSignalUncertainty(meanRatioUncertainty);
			TheCalibration.SetCurveEquationInCPS(computedCurveInCPS);
			TheCalibration.SetCurveUncertainty(calUncertEqu);
			TheCalibration.SetYieldEquation(currYield);
			TheCalibration.SetYieldConcentrationUncertainty(concentrationUncert);
			TheCalibration.SetYieldMicroHeterogeneity(microHeterogeneityUncert);
			TheCalibration.CachesFilled = true;
		}


		/// <summary>
		/// The gap limit is a percent of the project's total time span, capped at 600. Example: a
		/// 7200 span at 5% gives 360; at 20% it gives 1440, which is capped to 600. The group
		/// duration option is multiplied by 60 to give seconds.
		/// </summary>
		public List<List<TimePeriod>> DetermineCalibrationGroups(List<TimePeriod> SourceTimePeriods)
		{
			double groupingMaxDistancePercent = this.CurrentWorkingProfile.Options.GetOption("Profile.Quant.CalibrationGrouping.MaxTimeperiodSeparation").DoubleValue;
			double groupingMaxDistanceReal = ProjectData.TotalTimeSpan * (groupingMaxDistancePercent / 100);
			if (groupingMaxDistanceReal > 600) groupingMaxDistanceReal = 600;
			double groupingMaxDurationSeconds = this.CurrentWorkingProfile.Options.GetOption("Profile.Quant.CalibrationGrouping.MaxGroupDuration").DoubleValue * 60;

			// Sorts the caller's list in place; the grouping below depends on the periods being in
			// ascending order.
			SourceTimePeriods.Sort();

			List<List<TimePeriod>> timePeriodGroups = new List<List<TimePeriod>>();
			List<TimePeriod> currentGroup = new List<TimePeriod>();
			// The first group is added before the loop, so an empty input returns a list holding
			// one empty group.
			timePeriodGroups.Add(currentGroup);

			foreach (TimePeriod datum in SourceTimePeriods)
			{
				if (currentGroup.Count <= 0)
				{
					currentGroup.Add(datum);
					continue;
				}

				TimePeriod firstInGroup = currentGroup[0];
				TimePeriod lastInGroup = currentGroup[currentGroup.Count - 1];

				// Looks up the analysis ahead of the last grouped period's midpoint.
				AnalysisLogEntry preAnalysis = AnalysisLog.GetAnalysisAhead(lastInGroup.MidPoint);
				{
					// A new group starts when another analysis's integration midpoint falls
					// strictly between the last period's end and this period's start, when the
					// midpoint gap exceeds the limit, or when the span from the group's first
					// midpoint exceeds the duration limit. These are tested in that order.
					if (preAnalysis != null && (preAnalysis.GetTotalIntegrationSpan().MidPoint > lastInGroup.EndTime & preAnalysis.GetTotalIntegrationSpan().MidPoint < datum.StartTime))
					{
						currentGroup = new List<TimePeriod>();
						currentGroup.Add(datum);
						timePeriodGroups.Add(currentGroup);
					}
					else if (datum.MidPoint - lastInGroup.MidPoint > groupingMaxDistanceReal)
					{
						currentGroup = new List<TimePeriod>();
						currentGroup.Add(datum);
						timePeriodGroups.Add(currentGroup);
					}
					else if (datum.MidPoint - firstInGroup.MidPoint > groupingMaxDurationSeconds)
					{
						currentGroup = new List<TimePeriod>();
						currentGroup.Add(datum);
						timePeriodGroups.Add(currentGroup);
					}
					else
						currentGroup.Add(datum);
				}
			}
			return timePeriodGroups;
		}

		/// <summary>
		/// For each group, collects the distinct containing log book entries in order of first
		/// appearance. The output list matches the groups one for one.
		/// </summary>
		public List<List<LogBookEntry>> GetSamplesForCalibrationGroups(List<List<TimePeriod>> Groups)

		{
			List<List<LogBookEntry>> totalList = new List<List<LogBookEntry>>();

			foreach (List<TimePeriod> groupOfIntPeriods in Groups)
			{
				List<LogBookEntry> currentLogEntries = new List<LogBookEntry>();
				foreach (TimePeriod TP in groupOfIntPeriods)
				{
					LogBookEntry containingEntry = LogBookLedger.GetContainingSample(TP);
					// Only in development builds, each period must lie in an entry typed as a
					// calibration standard.
					if (LADRlibSystem.DEVELOPMENT_VERSION)
					{
						if (!containingEntry.LogBookEntryType.IsA(SampleType.CalibrationStandard))
							throw new Exception("Programming error: timeperiod for calibration not on standard log book entry.");
					}
					if (!currentLogEntries.Contains(containingEntry))
					{
						// Only in development builds, an entry that was already placed in an
						// earlier group causes an exception.
						if (LADRlibSystem.DEVELOPMENT_VERSION)
						{
							bool alreadyGrouped = false;
							foreach (List<LogBookEntry> otherGroup in totalList)
							{
								if (otherGroup.Contains(containingEntry))
								{
									alreadyGrouped = true;
									break;
								}
							}
							if (alreadyGrouped)
								throw new Exception("Log book entry already identified as part of other group.");
						}
						currentLogEntries.Add(containingEntry);
					}
				}
				totalList.Add(currentLogEntries);
			}
			return totalList;
		}
	}
}
