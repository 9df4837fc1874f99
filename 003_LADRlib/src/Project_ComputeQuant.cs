/*
 * Computes one analyte concentration for an analysis against a calibration, and fills the given
 * result object with the values, detection limits and uncertainties. For each integration period
 * it gathers background-subtracted, normalised data points, with or without a down-hole model, and
 * feeds each point with its yield value into a per-sweep collator. All points then go into one
 * statistics summary. The result comes from per-sweep collation, mean of ratios or ratio of means,
 * and is scaled by the quantification-factor conversion. Detection limits are computed overall and
 * per sweep, and uncertainty levels U1 to U4a are combined step by step. Recoverable failures set
 * an error code on the result object and return false; broken preconditions throw.
 */
using LADRlib.Analysis;
using LADRlib.Analysis.QuantComputations;
using LADRlib.Background;
using LADRlib.Calibration;
using CurveFitStyle = LADRlib.Calibration.CurveFitStyle;
using LADRlib.MathLib;
using LADRlib.Processing;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Processing.Overlaps;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Util;
using LADRlib.ActionLog;
using LADRlib.LogBook;

namespace LADRlib;

public partial class Project
{
	#region Quantification

	/// <summary>
	/// Returns true only after every result field on aQRO has been written; any false return leaves
	/// an error on aQRO and writes none of the final fields. Proxies and SampleQuantFactor must not
	/// both be given, and the same holds for the calibration's own proxies and quantification
	/// factor.
	/// </summary>
	public bool ComputeSingleConcentration(QuantResultObject aQRO, CalibrationObject AnalysisCalibration, Isotope Mass, Isotope ISMass,
		Value InternalStandardComposition, ProxyRatio Proxies, QuantFactor SampleQuantFactor, Error ExcessUncertaintyLevel3, Error ExcessUncertaintyLevel4)
	{
		// Only the property getter runs here; its value is not used.
		_ = aQRO.RatioKeyLookup;
		QuantSetup thisQuantSetup = aQRO.TheQuantSetup;
		AnalysisLogEntry thisLE = aQRO.TheAnalysisLogEntry;
		// Copies the log entry's periods into a new list, so the sort below does not reorder the
		// entry's own list.
		List<TimePeriod> analysisTimePeriods = new List<TimePeriod>(thisLE.IntegrationPeriods);
		// Held at one sample per second and passed unchanged to the statistics summary.
		double AnalysisSamplesPerSecond = 1;

		// Noise floor passed to the statistics summary.
		double sysnoise = Options.GetOption("Quant.MinSystemNoise").DoubleValue;
		// In development builds, the per-sweep collation and both alternative computations run
		// whatever style is chosen, and the debug CSV can be written.
		bool DEBUG_PER_SWEEP = LADRlibSystem.DEVELOPMENT_VERSION;
		// Because KeepPerSweepResults is always true, the per-sweep collation and the per-sweep result list are
		// built whatever computation style is chosen.
		bool KeepPerSweepResults = true;

		CurveFitStyle AnalysisComputationStyle;
		// Maps the option text to a computation style; any other text throws rather than falling
		// back to a default.
		switch (Options.GetOption("Quant.AnalysisComputationStyle").StringValue)
		{
			case "RatioOfMeans":
				AnalysisComputationStyle = CurveFitStyle.RatioOfMeans;
				break;
			case "Sweeps":
				AnalysisComputationStyle = CurveFitStyle.Sweeps;
				break;
			case "MeanRatio":
				AnalysisComputationStyle = CurveFitStyle.MeanRatio;
				break;
			default:
				throw new Exception("Programming Error: Unknown computation style \"" + Options.GetOption("Quant.AnalysisComputationStyle").StringValue + "\" for option \"Quant.AnalysisComputationStyle\".");
		}

		// Sanity checks.
		if (analysisTimePeriods == null) throw new Exception("IntegrationPeriods can not be null in method ComputeComposition(). There is a bug.");
		if (AnalysisCalibration == null) throw new Exception("Calibration can not be null in method ComputeComposition(). There is a bug.");
		if (Mass == null) throw new Exception("Mass can not be null in method ComputeComposition(). There is a bug.");
		if (thisQuantSetup == null) throw new Exception("Mass " + Mass.ToString() + ". QP: " + AnalysisCalibration.QuantPurpose + ". QS cannot be null in ComputeComposition(). There is a bug.");
		if (InternalStandardComposition == null) throw new Exception("Mass " + Mass.ToString() + ". QP: " + AnalysisCalibration.QuantPurpose + ". InternalStandardComposition can not be null in method ComputeComposition(). There is a bug.");
		// Proxies and quant factors are mutually exclusive, for the sample here and for the
		// calibration on the next line.
		if (SampleQuantFactor != null && Proxies != null) throw new Exception("Mass " + Mass.ToString() + ". QP: " + AnalysisCalibration.QuantPurpose + ". Sample: simultaneous proxies and quant factors are unsupported. There is a bug.");
		if (AnalysisCalibration.QuantificationFactor != null && AnalysisCalibration.Proxies != null) throw new Exception("Mass " + Mass.ToString() + ". QP: " + AnalysisCalibration.QuantPurpose + ". Calibration: simultaneous proxies and quant factors are unsupported. There is a bug.");

		// An analysis with no periods is reported as a result error, while a calibration with no
		// periods throws below.
		if (analysisTimePeriods.Count <= 0)
		{
			aQRO.SetError((int)ErrorLib.ErrorCode.NoIntegrationTimePeriods);
			return false;
		}

		List<TimePeriod> calibIntegrationPeriods = AnalysisCalibration.IntegrationPeriods;
		if (calibIntegrationPeriods.Count <= 0)
		{
			throw new Exception("Unable to quantify calibration with no integration periods.");
		}

		// Item1 of zero means the yield curve for this mass is usable. A non-zero Item1 skips
		// per-sweep collection in the loop and fails the result after the statistics are built,
		// using Item2 as the message when it has text.
		Tuple<int, string> ValueFinder = AnalysisCalibration.GetYieldCurveErrorCode(Mass);

		// The same clean-up settings feed both the down-hole-corrected and the uncorrected data
		// paths.
		Processing.CleanUp.CleanUpRatioOptions CleanUpSettings = GetNormCleanUpOptionsForQuantification(thisQuantSetup, Mass, ISMass, AnalysisCalibration.QuantPurpose, analysisTimePeriods);

		// This is our estimate of how many sweeps there are. Efficiency thing.
		int totalSweeps = 200;

		// Capacity hint only; the list grows past 200 if needed.
		List<NormDataPoint> ourDataPoints = new List<NormDataPoint>(totalSweeps);

		if (analysisTimePeriods.Count > 1)
		{
			// After sorting, the aggregate period runs from the first period's start to the last
			// period's end, so gaps are included: periods 10–20 and 5–8 sort to 5–8, 10–20 and
			// give 5–20.
			analysisTimePeriods.Sort(); // must be sorted for next step
		}

		TimePeriod AggregateAnalysisTimePeriod = new TimePeriod(analysisTimePeriods[0].StartTime, analysisTimePeriods[analysisTimePeriods.Count - 1].EndTime);

		// The collator receives the internal standard composition once, and a yield value with
		// each point added below.
		LongerichCollator longCollate = new LongerichCollator(totalSweeps, 1, 1, InternalStandardComposition.Number);

		// Running sum of calibration curve values at each collated point, later divided by the
		// sweep count to get a mean curve value.
		double DEBUG_CompareToRawCalibs = 0;

		for (int i = 0; i < analysisTimePeriods.Count; i++)
		{
			TimePeriod thisInterval = analysisTimePeriods[i];

			BackgroundObject mass_bg = null;
			BackgroundObject massIS_bg = null;

			// Grab an example of each, any is ok.
			mass_bg = GetFirstValidBackground(Mass, thisInterval);
			massIS_bg = GetFirstValidBackground(ISMass, thisInterval);

			if (mass_bg == null)
			{
				aQRO.SetError((int)ErrorLib.ErrorCode.NoPrimaryBackground);
				return false;
			}

			if (massIS_bg == null)
			{
				aQRO.SetError((int)ErrorLib.ErrorCode.NoSecondaryBackground);
				return false;
			}

			var dhErrorType = GetDataErrorType.None;

			List<NormDataPoint> thisNDPList = new List<NormDataPoint>();

			// Down-hole errors are checked twice with the same mapping: once after the model
			// lookup and again after the corrected data are built. Error kinds not listed in the
			// switches fall through and processing continues.
			if (IsDownHoleCorrectionEnabledForQuantification(thisQuantSetup, Mass, ISMass, AnalysisCalibration.QuantPurpose))
			{
				DownHoleFractModel thisDownHoleModel = GetDownHoleModel(thisQuantSetup, Mass, ISMass, thisInterval, AnalysisCalibration.QuantPurpose, out dhErrorType);

				#region Down-hole error checking
				switch (dhErrorType)
				{
					case GetDataErrorType.DownHole_NoSample:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionNoSampleCount);
						return false;
					case GetDataErrorType.DownHole_NoQS:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionNoQSCount);
						return false;
					case GetDataErrorType.DownHole_NoModel:
						aQRO.SetError((int)ErrorLib.ErrorCode.NoDownHoleModelForProject);
						return false;
					case GetDataErrorType.DownHole_NoLaserTimeForSample:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionNoSampleLaserTime);
						return false;
					case GetDataErrorType.DownHole_AnalysisIntervalOutsideModelInterval:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionAnalysisIntervalOutside);
						return false;
				}

				#endregion

				thisNDPList = GetCorrectedNormDataListFromModel(Mass, ISMass,
										thisInterval, thisDownHoleModel, Proxies, CleanUpSettings, thisQuantSetup.Interferences,
										thisQuantSetup.GetDataViewKey(AnalysisCalibration.QuantPurpose), out dhErrorType);

				#region Down-hole error checking
				switch (dhErrorType)
				{
					case GetDataErrorType.DownHole_NoSample:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionNoSampleCount);
						return false;
					case GetDataErrorType.DownHole_NoQS:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionNoQSCount);
						return false;
					case GetDataErrorType.DownHole_NoModel:
						aQRO.SetError((int)ErrorLib.ErrorCode.NoDownHoleModelForProject);
						return false;
					case GetDataErrorType.DownHole_NoLaserTimeForSample:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionNoSampleLaserTime);
						return false;
					case GetDataErrorType.DownHole_AnalysisIntervalOutsideModelInterval:
						aQRO.SetError((int)ErrorLib.ErrorCode.DownHoleCorrectionAnalysisIntervalOutside);
						return false;
				}

				#endregion
			}
			else
			{
				// Uncorrected path; dhErrorType stays None here.
				thisNDPList = GetNormDataList(Mass, ISMass, thisInterval, CleanUpSettings, Proxies, thisQuantSetup.Interferences,
					thisQuantSetup.GetDataViewKey(AnalysisCalibration.QuantPurpose));
			}

			ourDataPoints.AddRange(thisNDPList);

			if ((AnalysisComputationStyle == CurveFitStyle.Sweeps) || DEBUG_PER_SWEEP || KeepPerSweepResults)
			{
				// When the yield curve has an error, no sweeps are collated, and the method fails
				// later on the same error code.
				if (ValueFinder.Item1 == 0)
				{
					for (int n = 0; n < thisNDPList.Count; n++)
					{
						// The curve value only feeds the mean curve value; the yield value is what
						// the collator uses.
						DEBUG_CompareToRawCalibs += GetCalibrationValue_Curve(AnalysisCalibration, thisNDPList[n].TimePoint);
						double yieldVal = GetCalibrationValue_Yield(AnalysisCalibration, thisNDPList[n].TimePoint);

						longCollate.Add(thisNDPList[n], yieldVal);
					}
				}
			}
		}

		// All periods together produced no points.
		if (ourDataPoints.Count <= 0)
		{
			aQRO.SetError((int)ErrorLib.ErrorCode.NoDataPointsForQuant);
			return false;
		}

		// FOR THE ANALYSIS
		NormalisedDataStatsSummary ndss = new NormalisedDataStatsSummary(Mass, ISMass, AggregateAnalysisTimePeriod, ourDataPoints, sysnoise, AnalysisSamplesPerSecond, 
											new NormDataPointUncertaintyType(ProjectData, Mass, ISMass));
		aQRO.NDSS = ndss;

		// NDSS is attached first, so it stays on the result object even when a deferred error ends
		// the computation here.
		if (aQRO.ContainsDeferredError())
		{
			aQRO.ApplyDeferredError();
			return false;
		}

		//
		// Set the error if there was a error in the calibration Yield Curve.
		//
		if (ValueFinder.Item1 != 0)
		{
			// The numeric code is used when the message is null or empty; any other text,
			// including whitespace only, is set as the message.
			if (string.IsNullOrEmpty(ValueFinder.Item2) && string.IsNullOrWhiteSpace(ValueFinder.Item2))
			{
				aQRO.SetError(ValueFinder.Item1);
			}
			else
			{
				aQRO.SetError(ValueFinder.Item2);
			}
			return false;
		}

		// A zero composition is rejected before any computation uses it as the sample's internal
		// standard concentration.
		if (InternalStandardComposition == null || InternalStandardComposition.Number == 0)
		{
			aQRO.SetError((int)ErrorLib.ErrorCode.AnalysisHasInvalidInternalStandardComposition);
			return false;
		}

		bool DEBUG_NEGATIVE = false;
		// Yield and curve are evaluated once at the mean time of all points. These values drive
		// the mean-ratio and ratio-of-means computations and the overall detection limit.
		double DEBUG_MeanTimePoint = ndss.Stats_Time.Mean;
		double DEBUG_Yield = GetCalibrationValue_Yield(AnalysisCalibration, DEBUG_MeanTimePoint);
		double DEBUG_Curve = GetCalibrationValue_Curve(AnalysisCalibration, DEBUG_MeanTimePoint);
		if ((DEBUG_Curve <= 0) | (DEBUG_Yield <= 0))
		{
			DEBUG_NEGATIVE = true;
		}
		// The style chosen in the options decides the check. Sweeps uses the collator's per-sweep
		// flag; the other two styles use the yield or curve at the mean time being zero or below.
		switch (AnalysisComputationStyle)
		{
			case CurveFitStyle.RatioOfMeans:
				if (DEBUG_NEGATIVE)
				{
					aQRO.SetError((int)ErrorLib.ErrorCode.PerSweepYieldCurveValuesNegativeOrZero);
					return false;
				}
				break;
			case CurveFitStyle.Sweeps:
				if (longCollate.AnyCalibrationCurveValuesNegative)
				{
					aQRO.SetError((int)ErrorLib.ErrorCode.PerSweepYieldCurveValuesNegativeOrZero);
					return false;
				}
				break;
			case CurveFitStyle.MeanRatio:
				if (DEBUG_NEGATIVE)
				{
					aQRO.SetError((int)ErrorLib.ErrorCode.PerSweepYieldCurveValuesNegativeOrZero);
					return false;
				}
				break;
		}

		// Negative counts on either mass, or zero counts on the internal standard mass, switch the
		// style to ratio of means and log a warning. The negativity check above has already run
		// with the original style.
		if ((ndss.StatsA.AnyNegativeNumbers || ndss.StatsB.AnyNegativeNumbers || ndss.StatsB.AnyZeroNumbers) &&
										AnalysisComputationStyle != CurveFitStyle.RatioOfMeans)
		{
			AnalysisComputationStyle = CurveFitStyle.RatioOfMeans;
			AddToActionLog(ErrorLevel.Lv1_Warning, "Quantification of " + Mass.ToString() + "/" + ISMass?.ToString() + " changed to \"RatioOfMeans\" due to presence of negative (or zero) values in gas blank-subtracted counts for either mass.");
		}

		// These stay NaN for any computation that does not run and are stored on aQRO that way.
		double CalcCurveAtMean = double.NaN;
		double CalcRatioMean_AtMean = double.NaN;
		double CalcRatio_AtMean = double.NaN;
		double CalcYield = double.NaN;
		double CalcDownhole = double.NaN;

		if ((AnalysisComputationStyle == CurveFitStyle.Sweeps) || DEBUG_PER_SWEEP || KeepPerSweepResults)
		{
			if (KeepPerSweepResults)
			{
				// The per-sweep objects are filled before Collate() runs, so they take each
				// sweep's values as they stand at that point. They are built in the same order as
				// IndividualSweeps, so index i refers to the same sweep in both lists later on.
				aQRO.PerSweepResults = new List<QuantResultSweepObject>(longCollate.IndividualSweeps.Count);

				foreach (Longerich sw in longCollate.IndividualSweeps)
				{
					QuantResultSweepObject sweepObj = new QuantResultSweepObject();
					
					sweepObj.ProjectSweepNumber = sw.REF_ProjectSweepNumber;
					sweepObj.TimePoint = sw.REF_TimePoint;
					sweepObj.RatioCPS = sw.IN_SAM_Ratio;
					sweepObj.Concentration = sw.OUT_SAM_EL_Concentration;

					aQRO.PerSweepResults.Add(sweepObj);
				}
			}

			// Collate() fills Mean, which the next lines read.
			longCollate.Collate();

			CalcRatioMean_AtMean = longCollate.Mean.OUT_SAM_EL_Concentration;
			CalcRatio_AtMean = longCollate.Mean.IN_SAM_Ratio;
			// Mean curve value from the running sum: curve values 2, 2 and 5 over three sweeps
			// give 9 / 3 = 3.
			CalcCurveAtMean = DEBUG_CompareToRawCalibs / longCollate.IndividualSweeps.Count;
			CalcYield = longCollate.Mean.IN_STD_CalCurve;
			CalcDownhole = longCollate.Mean.IN_SAM_DownHoleFactor;
		}

		double CalcMeanRatio = double.NaN;

		// Mean of ratios: standard concentrations are 1 and the internal standard signal is 1, so
		// the element signal and the ratio are both the mean of the per-point ratios.
		if ((AnalysisComputationStyle == CurveFitStyle.MeanRatio) || DEBUG_PER_SWEEP)
		{
			Longerich aLonger = new Longerich();
			aLonger.IN_STD_EL_Concentration = 1;
			aLonger.IN_STD_IS_Concentration = 1;
			aLonger.IN_SAM_IS_Concentration = InternalStandardComposition.Number; // If we had an IS mass array, we would use that, but we don't, and we never should.
			aLonger.REF_TimePoint = DEBUG_MeanTimePoint;
			aLonger.IN_STD_CalCurve = DEBUG_Yield;
			aLonger.IN_SAM_EL_Signal = ndss.MeanOfRatios;
			aLonger.IN_SAM_IS_Signal = 1;
			aLonger.IN_SAM_Ratio = ndss.MeanOfRatios;

			aLonger.Compute();

			CalcMeanRatio = aLonger.OUT_SAM_EL_Concentration;
			CalcCurveAtMean = DEBUG_Curve;
			CalcYield = DEBUG_Yield;
			CalcDownhole = ndss.AverageCorrection;
		}

		double CalcRatioMean_RatioOfMeans = double.NaN;
		double CalcRatio_RatioOfMeans = double.NaN;

		// Ratio of means: the ratio is the ratio of the mean counts multiplied by the average
		// down-hole correction, and the same correction is also set as the down-hole factor.
		if ((AnalysisComputationStyle == CurveFitStyle.RatioOfMeans) || DEBUG_PER_SWEEP)
		{
			Longerich aLonger = new Longerich();
			aLonger.IN_STD_EL_Concentration = 1;
			aLonger.IN_STD_IS_Concentration = 1;
			aLonger.IN_SAM_IS_Concentration = InternalStandardComposition.Number; // If we had an IS mass array, we would use that, but we don't, and we never should.
			aLonger.REF_TimePoint = DEBUG_MeanTimePoint;
			aLonger.IN_STD_CalCurve = DEBUG_Yield;
			aLonger.IN_SAM_EL_Signal = ndss.StatsA.Mean;
			aLonger.IN_SAM_IS_Signal = ndss.StatsB.Mean;
			aLonger.IN_SAM_Ratio = ndss.RatioOfMeans * ndss.AverageCorrection;
			aLonger.IN_SAM_DownHoleFactor = ndss.AverageCorrection; // This sets the stats.

			aLonger.Compute();

			CalcRatioMean_RatioOfMeans = aLonger.OUT_SAM_EL_Concentration;
			CalcRatio_RatioOfMeans = aLonger.IN_SAM_Ratio;
			CalcCurveAtMean = DEBUG_Curve;
			CalcYield = DEBUG_Yield;
			CalcDownhole = ndss.AverageCorrection;
		}

		// The debug CSV is written only in development builds with the option on. Failures to
		// create the folder or write the file are logged, not thrown.
		if (DEBUG_PER_SWEEP && CurrentWorkingProfile.Options.GetOption("Debug.SaveDebugFiles").BooleanValue)
		{
			string debugOutPath = LADRlibSystem.CurrentDebugOutputPath;

			if (debugOutPath != "")
			{
				string filenameExtras = Mass.ToString();

				// Ratio purposes name the folder after the mass ratio instead of the single mass.
				if ((AnalysisCalibration.QuantPurpose == QuantificationPurpose.UPbDating) || (AnalysisCalibration.QuantPurpose == QuantificationPurpose.QuantifiedRatios))
				{
					IsotopeRatio thisRatio = new IsotopeRatio(Mass, ISMass);
					filenameExtras = thisRatio.MassRatioString;
				}

				string ourpath = Path.Combine(debugOutPath, LADRlibPaths.MakeFilenameSafe(filenameExtras));

				try
				{
					if (!Directory.Exists(ourpath))
					{
						Directory.CreateDirectory(ourpath);
					}
				}
				catch (Exception ex)
				{
					LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to create path \"" + ourpath + "\". Exception: " + ex.Message);
				}

				LogBookEntry sampleInitialFilenameIndex = LogBookLedger.GetContainingSample(analysisTimePeriods);

				string filenameSafeSampleName = "";
				if (sampleInitialFilenameIndex != null)
				{
					// One-based position padded to three digits: IndexOf returning 6 gives 7 and
					// the prefix "007_[name]_".
					int overallIndex = LogBookLedger.Log.IndexOf(sampleInitialFilenameIndex) + 1;
					filenameSafeSampleName = overallIndex.ToString().PadLeft(3, '0')
												+ "_[" + sampleInitialFilenameIndex.SampleName + "]_";
				}

				string debugfilename = filenameSafeSampleName
										+ "[" + AnalysisCalibration.UniqueName + "]_["
										+ analysisTimePeriods[0].StartTime.ToString()
										+ "]_[" + Mass.ToString()
										+ "].csv";

				if (!Directory.Exists(ourpath))
				{
					Directory.CreateDirectory(ourpath);
				}

				string filenameFull = Path.Combine(ourpath, LADRlibPaths.MakeFilenameSafe(debugfilename));

				List<string> contents = new List<string>();

				contents.Add("SAMPLE");
				if (sampleInitialFilenameIndex == null)
				{
					contents.Add("");
					contents.Add("Name,NO VALID SAMPLE - THIS SHOULD NOT BE ALLOWED!!");
				}
				else
				{
					contents.Add("");
					contents.Add("Name," + sampleInitialFilenameIndex.SampleName);
					contents.Add("QS," + sampleInitialFilenameIndex.QSName);
					contents.Add("File," + sampleInitialFilenameIndex.SourceFilename);
					contents.Add("TimeSpan," + sampleInitialFilenameIndex.SampleSpan.ToString());
				}

				contents.Add("");
				contents.Add("ANALYSIS");
				contents.Add("");
				contents.Add("Name" + "," + "Unknown to this method");
				contents.Add("QS" + "," + "Unknown to this method");
				contents.Add("Mass" + "," + Mass.ToString());
				contents.Add("IS" + "," + ISMass.ToString());
				contents.Add("IS Composition" + "," + InternalStandardComposition.ToString());
				contents.Add("Quant Factor" + "," + AnalysisCalibration.QuantificationFactor.ToString());

				contents.Add("# TimePeriods" + "," + analysisTimePeriods.Count);
				foreach (TimePeriod aTP in analysisTimePeriods)
				{
					contents.Add("," + aTP.ToString());
				}

				contents.Add("");
				contents.Add("CALIBRATION");
				contents.Add("");
				contents.Add("Name" + "," + AnalysisCalibration.UniqueName);
				contents.Add("QS" + "," + AnalysisCalibration.QuantSetupName);

				contents.Add("IS" + "," + ISMass.ToString());

				contents.Add("# Integration TimePeriods" + "," + calibIntegrationPeriods.Count);
				foreach (TimePeriod aTP in calibIntegrationPeriods)
				{
					contents.Add("," + aTP.ToString());
				}

				contents.Add("");
				contents.Add("PER-SWEEP RATIOS");
				contents.Add("");

				contents.Add(longCollate.Mean.ToHeaderString());
				foreach (Longerich aLonger in longCollate.IndividualSweeps)
				{
					contents.Add(aLonger.ToString());
				}

				contents.Add("# Sweeps: " + longCollate.IndividualSweeps.Count());

				contents.Add("");
				contents.Add("COLLATED MEANS OF ALL PER-SWEEP RATIOS");
				contents.Add("");
				contents.Add(longCollate.Mean.ToHeaderString());
				contents.Add(longCollate.Mean.ToString());

				contents.Add("");
				contents.Add("PER-SWEEP RESULT");
				contents.Add("");
				contents.Add(CalcRatioMean_AtMean.ToString());

				contents.Add("");
				contents.Add("MEAN RATIO RESULT");
				contents.Add("");
				contents.Add(CalcMeanRatio.ToString());

				contents.Add("");
				contents.Add("RATIO OF MEANS RESULT");
				contents.Add("");
				contents.Add(CalcRatioMean_RatioOfMeans.ToString());

				try
				{
					if (!Directory.Exists(Path.GetDirectoryName(filenameFull)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(filenameFull));
					}

					File.WriteAllLines(filenameFull, contents);
					LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Wrote debug data to file \"" + filenameFull + "\".");
				}
				catch (Exception ex)
				{
					LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to write debug data to file \"" + filenameFull + "\". Exception: " + ex.Message);
				}
			}
		}

		double Result_Uncor = double.NaN;
		// Ratio of means is always taken as computed. For the other styles, && binds before ||, so
		// the result is NaN when mass A has negatives outside trace element analysis, or mass B
		// has any negative or zero values.
		if (AnalysisComputationStyle == CurveFitStyle.RatioOfMeans)
		{
			Result_Uncor = CalcRatioMean_RatioOfMeans;
		}
		else if (ndss.StatsA.AnyNegativeNumbers && AnalysisCalibration.QuantPurpose != QuantificationPurpose.TraceElementAnalysis ||
							ndss.StatsB.AnyNegativeNumbers || ndss.StatsB.AnyZeroNumbers)
		{
			Result_Uncor = double.NaN;
		}
		else switch (AnalysisComputationStyle)
		{
			case CurveFitStyle.Sweeps:
				{
					Result_Uncor = CalcRatioMean_AtMean;
				}
				break;
			case CurveFitStyle.MeanRatio:
				{
					Result_Uncor = CalcMeanRatio;
				}
				break;
		}

		double ProxyErrors_Conversion = 1;
		// Conversion is the sample factor over the calibration factor: 0.5 over 0.25 gives 2,
		// which doubles every result and each sweep's ratio and concentration. SampleQuantFactor
		// is dereferenced here, so it must be present whenever the calibration has a
		// quantification factor.
		if (AnalysisCalibration.IsQuantFactorPresent())
		{
			ProxyErrors_Conversion = SampleQuantFactor.ConversionFactor.Number / AnalysisCalibration.QuantificationFactor.ConversionFactor.Number;
			CalcRatioMean_RatioOfMeans = CalcRatioMean_RatioOfMeans * ProxyErrors_Conversion;
			CalcRatioMean_AtMean = CalcRatioMean_AtMean * ProxyErrors_Conversion;
			CalcMeanRatio = CalcMeanRatio * ProxyErrors_Conversion;
			Result_Uncor = Result_Uncor * ProxyErrors_Conversion;

			if (aQRO.PerSweepResults != null)
			{
				foreach (var ps in aQRO.PerSweepResults)
				{
					ps.RatioCPS = ps.RatioCPS * ProxyErrors_Conversion;
					ps.Concentration = ps.Concentration * ProxyErrors_Conversion;
				}
			}
		}

		#region Detection+ Limit
		BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations.ComputeSingleConcentration.DETLIM");

		// Multiplier applied by GetDetectionLimitCPS when it turns background into a
		// counts-per-second limit.
		double DetLimMultiplier = Options.GetOption("Quant.DetectionLimitMultiplier").DoubleValue;

		bool MassABelowDetection = false;
		bool MassBBelowDetection = false;
		double DetLim = double.NaN;

		double DetLimCPS_massA = 0;
		double DetLimCPS_massB = 0;

		BackgroundObject massA_bg = null;
		BackgroundObject massB_bg = null;

		// Grab any, they're all the same.
		massB_bg = GetFirstValidBackground(ISMass, AggregateAnalysisTimePeriod.MidPoint);

		if (GetDetectionLimitCPS(ndss.N, DetLimMultiplier, ISMass, massB_bg, AggregateAnalysisTimePeriod.MidPoint, out DetLimCPS_massB))
		{
			if (ndss.StatsB.Mean < DetLimCPS_massB)
			{
				MassBBelowDetection = true;
				DetLim = 0;
			}
		}

		if (!MassBBelowDetection)
		{
			// Grab any, they're all the same.
			massA_bg = GetFirstValidBackground(Mass, AggregateAnalysisTimePeriod.MidPoint);

			// When mass A is below its limit, DetLim becomes 0. For trace element analysis with a
			// finite result, it is then replaced by the computed limit below.
			if (GetDetectionLimitCPS(ndss.N, DetLimMultiplier, Mass, massA_bg, AggregateAnalysisTimePeriod.MidPoint, out DetLimCPS_massA))
			{
				if (ndss.StatsA.Mean < DetLimCPS_massA)
				{
					MassABelowDetection = true;
					DetLim = 0;
				}

				if (!double.IsNaN(Result_Uncor) & !double.IsInfinity(Result_Uncor) &
					 AnalysisCalibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
				{
					// Computes the limit as a concentration: the mass A limit in counts per second
					// replaces the analyte signal, over the mean internal standard signal, with
					// the same yield, composition and down-hole factor as the result. It is then
					// scaled by the same conversion.
					Longerich aLonger = new Longerich();
					aLonger.IN_STD_EL_Concentration = 1;
					aLonger.IN_STD_IS_Concentration = 1;
					aLonger.IN_SAM_IS_Concentration = InternalStandardComposition.Number;
					aLonger.REF_TimePoint = DEBUG_MeanTimePoint;
					aLonger.IN_STD_CalCurve = DEBUG_Yield;
					aLonger.IN_SAM_Ratio = 0;
					aLonger.IN_SAM_EL_Signal = DetLimCPS_massA;
					aLonger.IN_SAM_IS_Signal = ndss.StatsB.Mean;
					aLonger.IN_SAM_Ratio = DetLimCPS_massA / ndss.StatsB.Mean;
					aLonger.IN_SAM_DownHoleFactor = ndss.AverageCorrection; // This sets the stats.

					aLonger.Compute();

					DetLim = aLonger.OUT_SAM_EL_Concentration;
					DetLim *= ProxyErrors_Conversion;

					// A negative limit fails the whole result, even though the concentration
					// itself was already computed.
					if (DetLim < 0)
					{
						aQRO.SetError((int)ErrorLib.ErrorCode.DetectionLimitIsNegative);
						return false;
					}
				}
			}
		}

		#region Per-Sweeps Border limit computation

		// Per-sweep limits use a count of 1 and each sweep's own time point, and reuse the
		// backgrounds found above. Unlike the overall limit, there is no check that the result is
		// finite.
		if (aQRO.PerSweepResults != null)
		{
			for (int i = 0; i < longCollate.IndividualSweeps.Count; i++)
			{
				double DetLimCPS_massA1 = 0;
				double DetLimCPS_massB1 = 0;

				if (GetDetectionLimitCPS(1, DetLimMultiplier, ISMass, massB_bg, longCollate.IndividualSweeps[i].REF_TimePoint, out DetLimCPS_massB1))
				{
					if (longCollate.IndividualSweeps[i].IN_SAM_IS_Signal < DetLimCPS_massB1)
					{
						aQRO.PerSweepResults[i].MassBBelowDetection = true;
						aQRO.PerSweepResults[i].DetLimConcentration = 0;
					}
				}

				if (!aQRO.PerSweepResults[i].MassBBelowDetection)
				{
					// Mass A background was not fetched above when the internal standard was below
					// its overall limit.
					if (massA_bg == null)
					{
						// Grab any, they're all the same.
						massA_bg = GetFirstValidBackground(Mass, AggregateAnalysisTimePeriod.MidPoint);
					}

					if (GetDetectionLimitCPS(1, DetLimMultiplier, Mass, massA_bg, longCollate.IndividualSweeps[i].REF_TimePoint, out DetLimCPS_massA1))
					{
						if (longCollate.IndividualSweeps[i].IN_SAM_EL_Signal < DetLimCPS_massA1)
						{
							aQRO.PerSweepResults[i].MassABelowDetection = true;
							// For trace element analysis this zero is overwritten by the computed
							// per-sweep limit just below.
							aQRO.PerSweepResults[i].DetLimConcentration = 0;
						}

						// Same substitution as the overall limit, but using this sweep's
						// composition, yield, internal standard signal and down-hole factor.
						if (AnalysisCalibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
						{
							Longerich aLonger = new Longerich();
							aLonger.IN_STD_EL_Concentration = 1;
							aLonger.IN_STD_IS_Concentration = 1;
							aLonger.IN_SAM_IS_Concentration = longCollate.IndividualSweeps[i].IN_SAM_IS_Concentration;
							aLonger.REF_TimePoint = longCollate.IndividualSweeps[i].REF_TimePoint;
							aLonger.IN_STD_CalCurve = longCollate.IndividualSweeps[i].IN_STD_CalCurve;
							aLonger.IN_SAM_Ratio = 0;
							aLonger.IN_SAM_EL_Signal = DetLimCPS_massA1;
							aLonger.IN_SAM_IS_Signal = longCollate.IndividualSweeps[i].IN_SAM_IS_Signal;
							aLonger.IN_SAM_Ratio = aLonger.IN_SAM_EL_Signal / aLonger.IN_SAM_IS_Signal;
							aLonger.IN_SAM_DownHoleFactor = longCollate.IndividualSweeps[i].IN_SAM_DownHoleFactor; // This sets the stats.

							aLonger.Compute();

							aQRO.PerSweepResults[i].DetLimConcentration = aLonger.OUT_SAM_EL_Concentration;
							aQRO.PerSweepResults[i].DetLimConcentration *= ProxyErrors_Conversion;
						}
					}
				}
			}
		}

		#endregion

		BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations.ComputeSingleConcentration.DETLIM");
		#endregion

		#region Uncertainties
		BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations.ComputeSingleConcentration.UNCERTAINTY");
		// Overlap lists for each mass; the summary's influence-factor arrays are indexed in the
		// same order.
		List<OverlapOperation> ovsA = thisQuantSetup.Interferences.GetForMass(Mass);
		List<OverlapOperation> ovsB = thisQuantSetup.Interferences.GetForMass(ISMass);

		List<Error> ourSignalErrors = new List<Error>();
		// The alternative signal error types are honoured only in development builds; otherwise
		// the standard error is always used.
		if (LADRlibSystem.DEVELOPMENT_VERSION && Options.GetOption("Quant.SignalErrorType").StringValue == "ObsStdDev")
		{
			ourSignalErrors.Add(ndss.SignalUncertainty_ObservedStdDev);
		}
		else if (LADRlibSystem.DEVELOPMENT_VERSION && Options.GetOption("Quant.SignalErrorType").StringValue == "ObsStdErr")
		{
			ourSignalErrors.Add(ndss.SignalUncertainty_ObservedStdErr);
		}
		else if (LADRlibSystem.DEVELOPMENT_VERSION && Options.GetOption("Quant.SignalErrorType").StringValue == "TheoStdDev")
		{
			ourSignalErrors.Add(ndss.SignalUncertainty_TheoreticalStdDev);
		}
		else if (LADRlibSystem.DEVELOPMENT_VERSION && Options.GetOption("Quant.SignalErrorType").StringValue == "TheoStdErr")
		{
			ourSignalErrors.Add(ndss.SignalUncertainty_TheoreticalStdErr);
		}
		else
		{
			ourSignalErrors.Add(ndss.SignalUncertaintyStdErr);
		}

		for (int i = 0; i < ovsA.Count; i++)
		{
			// Each overlap's multiplier uncertainty is scaled by its influence factor, and the
			// factor is appended to the description, for example "(Scaled by 0.2)".
			var intUncert = ovsA[i].GetEffectiveMultiplierUncertainty;
			double InfluenceFactor = ndss.MassA_InterferenceInfluenceFactors[i];
			intUncert = intUncert.Scale(InfluenceFactor);
			intUncert.Description = intUncert.Description + " (Scaled by " + InfluenceFactor.ToString() + ")";
			ourSignalErrors.Add(intUncert);
		}

		for (int i = 0; i < ovsB.Count; i++)
		{
			var intUncert = ovsB[i].GetEffectiveMultiplierUncertainty;
			double InfluenceFactor = ndss.MassB_InterferenceInfluenceFactors[i];
			intUncert = intUncert.Scale(InfluenceFactor);
			intUncert.Description = intUncert.Description + " (Scaled by " + InfluenceFactor.ToString() + ")";
			ourSignalErrors.Add(intUncert);
		}

		// U1 is the sample's signal precision; U2 adds the calibration's signal uncertainty.
		Error Uncertainty_U1 = ErrorMath.Combine(ourSignalErrors, "Signal Precision (Sample)");

		Error Uncertainty_U2 = ErrorMath.Combine(
			new List<Error> { Uncertainty_U1, AnalysisCalibration.GetSignalUncertainty() }, "Quantification Precision");

		List<Error> Uncertainty_U3_Fin = new List<Error>();

		// U2 joins the within-run term only when the analysis periods are not contained in the
		// calibration's own integration periods.
		if (!AnalysisCalibration.IntegrationPeriodsContain(analysisTimePeriods))
		{
			Uncertainty_U3_Fin.Add(Uncertainty_U2);
		}

		// Yield & Curve interpolation uncertainty.
		Error Uncertainty_U3_C = new Error(AnalysisCalibration.GetCurveUncertainty().Compute(AggregateAnalysisTimePeriod.MidPoint), ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Calibration curve missfit");
		Uncertainty_U3_Fin.Add(Uncertainty_U3_C);

		Error Uncertainty_U3a = ErrorMath.Combine(Uncertainty_U3_Fin, "Within-Run Analytical Precision");

		List<Error> Uncertainty_U3_Fin_Full = new List<Error>();

		// U3b adds micro-heterogeneity, the quant factor term when present, proxy conversion
		// uncertainty when proxies are enabled, and the level-3 excess when given.
		Uncertainty_U3_Fin_Full.Add(Uncertainty_U3a);
		Uncertainty_U3_Fin_Full.Add(AnalysisCalibration.GetYieldMicroHeterogeneity());

		if (AnalysisCalibration.IsQuantFactorPresent())
		{
			Uncertainty_U3_Fin_Full.Add(AnalysisCalibration.GetQuantFactorUncertaintyTerm(thisQuantSetup, SampleQuantFactor));
		}

		// Proxy uncertainty/correction when merged together.
		if (Proxies != null && Proxies.IsEnabled())
		{
			Uncertainty_U3_Fin_Full.Add(Proxies.ConversionUncertainty);
		}

		if (ExcessUncertaintyLevel3 != null)
		{
			// THIS VARIABLE CAME FROM SAMPLE ANALYSIS, BUT CAN BE NULL FOR PRIMARY CALIBS (NOT EVEN SPECIFIED YET).
			Uncertainty_U3_Fin_Full.Add(ExcessUncertaintyLevel3);
		}

		Error Uncertainty_U3b = ErrorMath.Combine(Uncertainty_U3_Fin_Full, "Full Within-Lab Analytical Precision");

		// U4a adds the reference material concentration uncertainty and the level-4 excess when
		// given, plus one purpose-specific term below.
		List<Error> Uncertainty_U4_Fin = new List<Error>();
		Uncertainty_U4_Fin.Add(Uncertainty_U3b);
		Uncertainty_U4_Fin.Add(AnalysisCalibration.GetYieldConcentrationUncertainty()); // This would relate to the composition of the reference material in the calibration.

		if (ExcessUncertaintyLevel4 != null)
		{
			// THIS VARIABLE CAME FROM SAMPLE ANALYSIS, BUT CAN BE NULL FOR PRIMARY CALIBS (NOT EVEN SPECIFIED YET).
			Uncertainty_U4_Fin.Add(ExcessUncertaintyLevel4);
		}

		Error addlUnc = null;

		if (AnalysisCalibration.QuantPurpose == QuantificationPurpose.TraceElementAnalysis)
		{
			// Other calculation types add nothing, and the additional uncertainty stays null.
			switch (thisQuantSetup.QuantCalculationType)
			{
				case QuantCalcType.IS:
					{
						Error ValueError_AnalyteComposition = InternalStandardComposition.GetRelativePercentError();
						ValueError_AnalyteComposition.Description = "Uncertainty of IS concentration in the sample.";
						Uncertainty_U4_Fin.Add(ValueError_AnalyteComposition);
						addlUnc = ValueError_AnalyteComposition;
					}
					break;
				case QuantCalcType.NORM:
				case QuantCalcType.NORM_IS:
					{
						// For normalisation types, the uncertainty of the log entry's
						// stoichiometric normalisation total is used instead of the internal
						// standard composition.
						Error NormalisationError = thisLE.StoichNormalisationTotalValue.GetRelativePercentError();
						NormalisationError.Description = "Uncertainty of normalisation total.";
						Uncertainty_U4_Fin.Add(NormalisationError); // Uncertainty of normalisation total . . . the 100 part.
						addlUnc = NormalisationError;
					}
					break;
			}
		}

		Error Uncertainty_U4a = ErrorMath.Combine(Uncertainty_U4_Fin, "Full Analytical Uncertainty Without Secondary Standard Correction");
		BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations.ComputeSingleConcentration.UNCERTAINTY");
		#endregion

		// Results
		aQRO.CalibrationNames.Add(AnalysisCalibration.UniqueName);
		aQRO.UncorrectedConcentration = Result_Uncor;

		aQRO.MassABelowDetection = MassABelowDetection;
		aQRO.MassBBelowDetection = MassBBelowDetection;
		aQRO.UncorrectedDetectionLimit = DetLim;
		aQRO.UncorrectedDetectionLimitCPS_MassA = DetLimCPS_massA;
		aQRO.UncorrectedDetectionLimitCPS_MassB = DetLimCPS_massB;

		aQRO.SRMNames.Add(AnalysisCalibration.StandardReferenceMaterial);
		aQRO.InternalStandardComposition = InternalStandardComposition?.Clone();
		aQRO.UncertaintyU1 = Uncertainty_U1;
		aQRO.UncertaintyU2 = Uncertainty_U2;
		aQRO.UncertaintyU3a = Uncertainty_U3a;
		aQRO.UncertaintyU3b = Uncertainty_U3b;
		aQRO.UncertaintyU4a = Uncertainty_U4a;
		aQRO.AdditionalUncertainty_U4b = addlUnc;
		aQRO.Time_Mean = DEBUG_MeanTimePoint;
		// Results of computations that did not run stay NaN here, and the conversion leaves NaN
		// unchanged.
		aQRO.Result_Sweeps = CalcRatioMean_AtMean;
		aQRO.Result_MeanRatio = CalcMeanRatio;
		aQRO.Result_RatioOfMeans = CalcRatioMean_RatioOfMeans;
		aQRO.Calibration_CurveValue = CalcCurveAtMean;
		aQRO.Calibration_YieldValue = CalcYield;
		aQRO.Ratio_MeanRatio_CPS = CalcRatio_AtMean;
		aQRO.Ratio_RatioOfMeans_CPS = CalcRatio_RatioOfMeans;
		aQRO.DownHole_RatioOfAverages = CalcDownhole;

		return true;
	}

	#endregion
}
