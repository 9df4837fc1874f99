/*
 * Builds default calibrations for a project's quantification setups (QS). CreateAutoCalibrations
 * checks each chosen QS, resets results, may remove spikes, and clears the old calibrations of
 * each QS. Then, for every enabled kind of quantification (trace elements, U-Pb ratios, quantified
 * ratios), it walks the distinct laser parameter sets found on calibration-standard log entries
 * and calls a matching per-kind wrapper. Each wrapper gets the SRM, time spans and time-span
 * groups from a GetQSDetails_* helper, adds the internal standard, proxies and quantification
 * factor, and hands all of it to CreateAutoCalibration, CreateSeparateCalibrationCurves or
 * CreatePolyCalibration. Failures are gathered into one joined message, and an abort discards
 * every calibration.
 */
using System;
using System.Collections.Generic;
using Parallel = LADRlib.Util.Parallel;
namespace LADRlib
{
  public partial class Project
  {
    #region "Project auto-calibrate.."
    /// <summary>
    /// Creates default calibrations for one QS, or for every QS in the project when TargetQS is
    /// null. Returns true only when every calibration succeeds and the run was not aborted.
    /// Otherwise ErrorMessage holds the reason, or all failure messages, one per line.
    /// </summary>
    public bool CreateAutoCalibrations(Analysis.QuantSetup TargetQS, out string ErrorMessage)
    {
      // The working list is either the single target or a copy of all project QSes, so later loops
      // never change the project's own collection.
      List<Analysis.QuantSetup> QSList = new List<Analysis.QuantSetup>();
      if (TargetQS != null)
        QSList.Add(TargetQS);
      else
        QSList.AddRange(this.QuantificationSetups.QuantSetups);

      foreach (Analysis.QuantSetup aQS in QSList)
      {
        // Each QS gets its applicable periods reset to the whole project time span. This happens
        // in list order, so when a later QS fails the check, the earlier QSes have already been
        // changed.
        aQS.ApplicableTimeperiods.Clear();
        if (IsQuantSetupCompatibleWithProject(aQS, out ErrorMessage))
        {
          aQS.ApplicableTimeperiods.Add(ProjectData.TimeSpan);
        }
        else
        {
          // The compatibility message from IsQuantSetupCompatibleWithProject is kept and prefixed
          // with the name of the QS that failed.
          ErrorMessage = "Unable to create calibrations for invalid QS \"" + aQS.UniqueName + "\". " + ErrorMessage;
          return false; // Abort on invalid QS. the user has been told error detail
        }
      }

      // An empty list passes through the validation loop without ever setting ErrorMessage, so
      // this branch must set it before returning to satisfy the out parameter.
      if (QSList.Count <= 0)
      {
        ErrorMessage = "There no QSes to generate calibrations for. Check that at " +
                       "least one QS is in the project and assigned to at least one analysis log entry.";
        return false;
      }

      // Existing results are reset only after all QSes have passed the check, so a failed check
      // does not clear results.
      ResetResults("New default calibrations have been created.");
      // Spike removal runs once for the whole project, before any calibration is built, and only
      // when the project's options ask for automatic signal spike processing.
      if (Processing.Spikes.SpikeProcessing.OptionHelper.SignalsAuto(this))
      {
        Util.TaskControl.Message = "removing spikes";
        DetectAndRemoveSpikes_Calibrations(Processing.Spikes.SpikeProcessing.OptionHelper.GetProcessingLevelSignals(this));
      }
      // Failures are collected here instead of stopping the run, so one bad mass or ratio does not
      // prevent the others from being calibrated.
      List<string> Errors = new List<string>();
      
      foreach (Analysis.QuantSetup aQS in QSList)
      {
        // Only calibrations and exclusion periods belonging to this QS are cleared, which leaves
        // other setups' calibrations in place when a single TargetQS is processed.
        Calibrations.ClearCalibrationsForQS(aQS, "New default calibrations have been created.");
        Calibrations.ExclusionPeriods.Clear(aQS);
        // The progress message is prefixed with the QS name only when several QSes run. Names
        // longer than 16 characters are cut, e.g. "ThisIsAVeryLongName" becomes
        // "ThisIsAVeryLongN…: ".
        string QStags = "";
        if (QSList.Count > 1)
        {
          QStags = aQS.UniqueName;
          if (QStags.Length > 16)
            QStags = QStags.Substring(0, 16) + "…";
          QStags += ": ";
        }
  
        if (aQS.EnableTraceElementQuant)
        {
          Util.TaskControl.Message = QStags + "trace elements";
          // Progress is counted per mass, not per laser-parameter set, so one step may cover
          // several calibrations.
          Util.TaskControl.StartTrackingProgress(this.ProjectData.ListOfMasses.Count);
          if (Parallel.MultiThreadEnabled())
          {
            // Each task handles one mass by index. An abort makes the remaining tasks return at
            // once, but tasks already running finish their masses.
            Parallel.RunTasks(this.ProjectData.ListOfMasses.Count, i =>
              {
                if (Util.TaskControl.Abort)
                  return;
  
                Util.TaskControl.IncrementProgress();
                Chem.Isotope aMass = this.ProjectData.ListOfMasses[i];
                // Yields each distinct set of laser parameters among calibration-standard log
                // entries that use this mass's SRMs within the working time spans, compared under
                // the QS's mask for this mass. One calibration is attempted per set.
                foreach (LogBook.LaserParams aParam in this.LogBookLedger.GetUniqueLaserParams(
                  new List<LogBook.SampleType>() { LogBook.SampleType.CalibrationStandard },
                  aQS.GetCalibrationsParamsMask(new Analysis.MassRatioResultKey(aMass)),
                  aQS.GetQuantSetupUnit(aMass).StandardReferenceMaterials, this.Calibrations.WorkingTimeSpans
                ))
                {
                  string aErrorMessage;
                  if (!CreateAutoCalibration_Traces(aQS, aMass,
                    aParam,
                    false,
                    out aErrorMessage))
                  {
                    // Tasks can run at the same time and List<T> is not thread-safe, so additions
                    // are serialized on the list itself.
                    lock (Errors)
                      Errors.Add(aErrorMessage);
                  }
                }
              });
            // The action log is flushed only after the parallel branch, once all tasks have
            // finished.
            ActionLog.ActionLogHelper.FlushThreads(this.ProjectActionLog, true, false);
          }
          else
          {
            // The single-threaded path does the same work as the parallel one, but stops the whole
            // loop with break on abort.
            for (int i= 0; i < this.ProjectData.ListOfMasses.Count; i++)
            {
              if (Util.TaskControl.Abort)
                break;

              Util.TaskControl.IncrementProgress();
              Chem.Isotope aMass = this.ProjectData.ListOfMasses[i];
              foreach (LogBook.LaserParams aParam in this.LogBookLedger.GetUniqueLaserParams(
                new List<LogBook.SampleType>() { LogBook.SampleType.CalibrationStandard },
                aQS.GetCalibrationsParamsMask(new Analysis.MassRatioResultKey(aMass)),
                aQS.GetQuantSetupUnit(aMass).StandardReferenceMaterials, this.Calibrations.WorkingTimeSpans
              ))
              {
                string aErrorMessage;
                if (!CreateAutoCalibration_Traces(aQS, aMass,
                  aParam,
                  false,
                  out aErrorMessage))
                  Errors.Add(aErrorMessage);
              }
            }
          }
        }

        if (aQS.EnableUPbDating)
        {
          Util.TaskControl.Message = QStags + "UPb ratios";
          // Progress counts every ratio returned, including those skipped below as unavailable,
          // disabled or missing masses.
          Util.TaskControl.StartTrackingProgress(aQS.UPbDatingOptions.GetRatiosToQuantify().Count);
          foreach (Analysis.RadiogenicDating.RadiogenicRatio aRatio in aQS.UPbDatingOptions.GetRatiosToQuantify())
          {
            if (Util.TaskControl.Abort)
              break;

            Util.TaskControl.IncrementProgress();
            // A ratio is calibrated only when it is available and enabled, and both masses of its
            // measured ratio exist in the project data.
            if (aRatio.Available && aRatio.Enabled && this.ProjectData.IsMassDefined(aRatio.MeasuredRatio.Mass1) && this.ProjectData.IsMassDefined(aRatio.MeasuredRatio.Mass2))
            {
              foreach (LogBook.LaserParams someLaserParams in this.LogBookLedger.GetUniqueLaserParams(
                new List<LogBook.SampleType>() { LogBook.SampleType.CalibrationStandard},
                aQS.GetCalibrationsParamsMask(aRatio.GetRatioResultKey()),
                new List<string>() { aRatio.SRMName}, this.Calibrations.WorkingTimeSpans
              ))
              {
                string aErrorMessage;
                if (!CreateAutoCalibration_UPb(aQS, aRatio, someLaserParams,
                  false,
                  out aErrorMessage))
                  Errors.Add(aErrorMessage);
              }
            }
          }
        }

        if (aQS.EnableQuantRatios)
        {
          Util.TaskControl.Message = QStags + "quant ratios";
          Util.TaskControl.StartTrackingProgress(aQS.RatiosToQuantify.Ratios.Count);
          foreach (Analysis.QuantifiedRatio aQRatio in aQS.RatiosToQuantify.Ratios)
          {
            if (Util.TaskControl.Abort)
              break;

            Util.TaskControl.IncrementProgress();
            // Ratios whose masses are not defined in the project data are skipped silently and are
            // not reported as errors.
            if (this.ProjectData.IsMassDefined(aQRatio.MassRatio.Mass1) && this.ProjectData.IsMassDefined(aQRatio.MassRatio.Mass2))
            {
              foreach (LogBook.LaserParams someLaserParams in this.LogBookLedger.GetUniqueLaserParams(
                new List<LogBook.SampleType>() { LogBook.SampleType.CalibrationStandard },
                aQS.GetCalibrationsParamsMask(aQRatio.GetRatioResultKey()),
                aQRatio.StandardReferenceMaterials, this.Calibrations.WorkingTimeSpans
              ))
              {
                string aErrorMessage;
                if (!CreateAutoCalibration_QuantRatio(aQS, aQRatio, someLaserParams,
                  false,
                  out aErrorMessage))
                  Errors.Add(aErrorMessage);
              }
            }
          }
        }
      }
      // Progress tracking stops once, after all QSes and all kinds of quantification, whether the
      // loops ended normally or by abort.
      Util.TaskControl.StopTrackingProgress();

      // On abort, every calibration in the project is cleared, not only those of the QSes
      // processed in this run.
      if (Util.TaskControl.Abort)
      {
        Calibrations.ClearAllCalibrations("Operation aborted by user.");
        ErrorMessage = "Aborted by user.";
        return false;
      }

      // Calibrations that succeeded stay in place even when others failed. The caller just gets
      // false and the joined messages.
      if (Errors.Count > 0)
      {
        ErrorMessage = string.Join(Environment.NewLine, Errors);
        return false;
      }
      else
      {
        ErrorMessage = "";
        return true;
      }
    }

    /// <summary>
    /// Builds one automatic calibration for a trace-element mass against its internal standard
    /// under the given laser parameters. It returns false with the message from GetQSDetails_Traces
    /// when the SRM or time spans cannot be resolved.
    /// </summary>
    public bool CreateAutoCalibration_Traces(Analysis.QuantSetup aQS,
      Chem.Isotope aMass,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_Traces(aQS, aMass, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // The internal standard is looked up again here because GetQSDetails_Traces uses it
      // internally but does not return it.
      Chem.Isotope IS = aQS.GetInternalStandard(aMass);
      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aMass, IS);
      Analysis.QuantFactor aQuantFactor = null; // unused in this call
      return CreateAutoCalibration(aQS, aMass, IS, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.TraceElementAnalysis, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }

    /// <summary>
    /// Same lookup as CreateAutoCalibration_Traces, but it builds separate calibration curves
    /// through CreateSeparateCalibrationCurves.
    /// </summary>
    public bool CreateSeparateCalibrationCurves_Traces(Analysis.QuantSetup aQS,
      Chem.Isotope aMass,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_Traces(aQS, aMass, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      Chem.Isotope IS = aQS.GetInternalStandard(aMass);
      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aMass, IS);
      Analysis.QuantFactor aQuantFactor = null; // unused in this call
      return CreateSeparateCalibrationCurves(aQS, aMass, IS, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.TraceElementAnalysis, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }

    /// <summary>
    /// Same lookup as CreateAutoCalibration_Traces, but it fits a polynomial calibration of the
    /// given Order through CreatePolyCalibration.
    /// </summary>
    public bool CreatePolyCalibration_Traces(int Order, Analysis.QuantSetup aQS,
      Chem.Isotope aMass,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_Traces(aQS, aMass, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      Chem.Isotope IS = aQS.GetInternalStandard(aMass);
      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aMass, IS);
      Analysis.QuantFactor aQuantFactor = null; // unused in this call
      return CreatePolyCalibration(Order, aQS, aMass, IS, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.TraceElementAnalysis, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }


    /// <summary>
    /// Builds one automatic calibration for a U-Pb ratio, with Mass1 as the numerator and Mass2 in
    /// the internal-standard position.
    /// </summary>
    public bool CreateAutoCalibration_UPb(Analysis.QuantSetup aQS,
      Analysis.RadiogenicDating.RadiogenicRatio aRatio,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_UPb(aQS, aRatio, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // specific to U-Pb
      Chem.Isotope aMass1 = aRatio.Ratio.Mass1;
      Chem.Isotope aMass2 = aRatio.Ratio.Mass2;

      // Proxies are looked up for the ratio's numerator and denominator masses, not for an
      // internal standard.
      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aRatio.Ratio.Mass1, aRatio.Ratio.Mass2);
      Analysis.QuantFactor aQuantFactor = aRatio.QuantificationFactor;
      // A quantification factor that exists but is disabled is passed on as null, so the
      // calibration is built as if there were no factor.
      if (aQuantFactor != null && !aQuantFactor.IsEnabled())
        aQuantFactor = null;
      return CreateAutoCalibration(aQS, aMass1, aMass2, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.UPbDating, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }

    /// <summary>
    /// U-Pb variant that builds separate calibration curves. Its SRM, masses, proxies and factor
    /// handling are the same as in CreateAutoCalibration_UPb.
    /// </summary>
    public bool CreateSeparateCalibrationCurves_UPb(
      Analysis.QuantSetup aQS,
      Analysis.RadiogenicDating.RadiogenicRatio aRatio,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_UPb(aQS, aRatio, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // specific to U-Pb
      Chem.Isotope aMass1 = aRatio.Ratio.Mass1;
      Chem.Isotope aMass2 = aRatio.Ratio.Mass2;

      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aRatio.Ratio.Mass1, aRatio.Ratio.Mass2);
      Analysis.QuantFactor aQuantFactor = aRatio.QuantificationFactor;
      if (aQuantFactor != null && !aQuantFactor.IsEnabled())
        aQuantFactor = null;
      return CreateSeparateCalibrationCurves(aQS, aMass1, aMass2, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.UPbDating, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }

    /// <summary>
    /// U-Pb variant that fits a polynomial of the given Order. Its inputs are resolved the same way
    /// as in CreateAutoCalibration_UPb.
    /// </summary>
    public bool CreatePolyCalibration_UPb(int Order,
      Analysis.QuantSetup aQS, Analysis.RadiogenicDating.RadiogenicRatio aRatio,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_UPb(aQS, aRatio, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // specific to U-Pb
      Chem.Isotope aMass1 = aRatio.Ratio.Mass1;
      Chem.Isotope aMass2 = aRatio.Ratio.Mass2;

      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aRatio.Ratio.Mass1, aRatio.Ratio.Mass2);
      Analysis.QuantFactor aQuantFactor = aRatio.QuantificationFactor;
      if (aQuantFactor != null && !aQuantFactor.IsEnabled())
        aQuantFactor = null;
      return CreatePolyCalibration(Order, aQS, aMass1, aMass2, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.UPbDating, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }


    /// <summary>
    /// Builds one automatic calibration for a quantified ratio, with MassRatio.Mass1 over Mass2.
    /// The ratio's quantification factor is never passed here.
    /// </summary>
    public bool CreateAutoCalibration_QuantRatio(Analysis.QuantSetup aQS,
      Analysis.QuantifiedRatio aRatio,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_QuantRatios(aQS, aRatio, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // specific to quantified ratios
      Chem.Isotope aMass1 = aRatio.MassRatio.Mass1;
      Chem.Isotope aMass2 = aRatio.MassRatio.Mass2;

      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aRatio.MassRatio.Mass1, aRatio.MassRatio.Mass2);
      Analysis.QuantFactor aQuantFactor = null; // taken care of before reaching this call
      return CreateAutoCalibration(aQS, aMass1, aMass2, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.QuantifiedRatios, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }

    /// <summary>
    /// Quantified-ratio variant that builds separate calibration curves. Its inputs are resolved as
    /// in CreateAutoCalibration_QuantRatio.
    /// </summary>
    public bool CreateSeparateCalibrationCurves_QuantRatios(
      Analysis.QuantSetup aQS,
      Analysis.QuantifiedRatio aRatio,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_QuantRatios(aQS, aRatio, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // specific to quantified ratios
      Chem.Isotope aMass1 = aRatio.MassRatio.Mass1;
      Chem.Isotope aMass2 = aRatio.MassRatio.Mass2;

      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aRatio.MassRatio.Mass1, aRatio.MassRatio.Mass2);
      Analysis.QuantFactor aQuantFactor = null; // taken care of before reaching this call
      return CreateSeparateCalibrationCurves(aQS, aMass1, aMass2, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.QuantifiedRatios, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }
    
    /// <summary>
    /// Quantified-ratio variant that fits a polynomial of the given Order, again with no
    /// quantification factor.
    /// </summary>
    public bool CreatePolyCalibration_QuantRatios(int Order, Analysis.QuantSetup aQS,
      Analysis.QuantifiedRatio aRatio,
      LogBook.LaserParams someLaserParams,
      bool ClearFirst,
      out string ErrorMessage)
    {
      SRM.SRM aMass_SRM;
      List<MathLib.TimePeriod> aMass_AllTimeSpans, aMass_TimeSpans;
      List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, aMass_TimeSpanGroups;
      if (!GetQSDetails_QuantRatios(aQS, aRatio, someLaserParams, out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage))
        return false;

      // specific to quantified ratios
      Chem.Isotope aMass1 = aRatio.MassRatio.Mass1;
      Chem.Isotope aMass2 = aRatio.MassRatio.Mass2;

      Analysis.ProxyRatio aProxies = aQS.GetProxyRatio(this, aRatio.MassRatio.Mass1, aRatio.MassRatio.Mass2);
      Analysis.QuantFactor aQuantFactor = null; // taken care of before reaching this call
      return CreatePolyCalibration(Order, aQS, aMass1, aMass2, aMass_SRM, aMass_AllTimeSpans, aMass_TimeSpans, aMass_AllTimeSpanGroups, aMass_TimeSpanGroups,
        Analysis.QuantificationPurpose.QuantifiedRatios, someLaserParams, aQuantFactor, aProxies,
        ClearFirst, out ErrorMessage);
    }
    #endregion

    #region "Auto-calibrate helpers"
    /// <summary>
    /// Returns a time step for checking a mass, in the same time units as the mass data, and never
    /// less than the profile's MinimumSweepStep. E.g. with divisor 10, 1000 sweeps and times 0 to
    /// 200, the step is ceil(1000/10)=100 sweeps × 0.2 per sweep = 20. It is raised to the minimum
    /// if that is larger.
    /// </summary>
    private double GetCalibrationAssessmentMassTimeStep(Chem.Isotope aMass)
    {
      double MassCheckStepDivisor = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.SweepStepDivisor").DoubleValue;
      double CalcMinSweepStep = CurrentWorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.MinimumSweepStep").DoubleValue;
      // A divisor below 1 would make the step longer than the data. It is logged and clamped to 1,
      // so the step covers the full time range.
      if (MassCheckStepDivisor < 1)
      {
        AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "SweepStepDivisor value of " + MassCheckStepDivisor.ToString("N1") + " should not be less than 1. Changing to 1.");
        MassCheckStepDivisor = 1;
      }

      // Find total time and number of sweeps
      double MinimumTime = this.ProjectData.GetMassDataList(aMass).MinimumTimepoint;
      double MaximumTime = this.ProjectData.GetMassDataList(aMass).MaximumTimepoint;
      long MinimumSweepIndex = this.ProjectData.GetMassDataList(aMass).MinimumProjectSweep;
      int NumberOfSweeps = (int)(this.ProjectData.GetMassDataList(aMass).MaximumProjectSweep - MinimumSweepIndex);
      // Zero sweeps would divide by zero below, so the configured minimum step is returned
      // instead.
      if (NumberOfSweeps == 0)
      {
        AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "No sweeps in project. Using MinSweepStep value of " + CalcMinSweepStep.ToString("N1") + ".");
        return CalcMinSweepStep;
      }

      // The sweep count is divided by a double, so Math.Ceiling rounds up partial steps, e.g.
      // 1005/10 = 100.5 becomes 101 sweeps.
      double CalcSweepStep = Math.Ceiling(NumberOfSweeps / MassCheckStepDivisor);   // how many steps in the data for checking the mass
      double TimeCheckStep = ((MaximumTime - MinimumTime) / NumberOfSweeps) * CalcSweepStep;

      // After this clamp the value can be below zero only when the configured minimum is itself
      // negative. That case is logged as critical and the minimum is returned as is.
      if (TimeCheckStep < CalcMinSweepStep) TimeCheckStep = CalcMinSweepStep;
      if (TimeCheckStep < 0)
      {
        AddToActionLog(ActionLog.ErrorLevel.Lv3_CriticalError, "TimeCheckStep can not be less than zero. Value of " + TimeCheckStep.ToString("N1") + " is invalid. Returning MinSweepStep instead.");
        return CalcMinSweepStep;
      }

      return TimeCheckStep;
    }

    /// <summary>
    /// Removes from the project every calibration that matches this QS (by name, ignoring case),
    /// purpose, mass, internal standard, laser parameters under the QS mask, proxies and
    /// quantification factor.
    /// </summary>
    private void RemoveMassFromCalibrations(Chem.Isotope aMass, Chem.Isotope IS, Analysis.QuantSetup aQS, Analysis.QuantificationPurpose QuantPurpose, LogBook.LaserParams someLaserParams, Analysis.ProxyRatio Proxies, Analysis.QuantFactor QuantificationFactor)
    {
      // The key is built from mass and IS. With a quantification factor present, its measured
      // ratio replaces the key's, which can change which laser-parameter mask the QS returns.
      Analysis.MassRatioResultKey aKey = new Analysis.MassRatioResultKey(QuantPurpose, aMass, IS, new Chem.IsotopeRatio(aMass, IS));
      if (QuantificationFactor != null)
        aKey.MeasuredRatio = QuantificationFactor.MeasuredRatio;
      LogBook.LaserParamsMask LaserParamMask = aQS.GetCalibrationsParamsMask(aKey);
      List<Calibration.CalibrationObject> ToRemove = new List<Calibration.CalibrationObject>();
      foreach (Calibration.CalibrationObject aCalib in Calibrations.CalibrationList)
      {
        // Any mismatch in purpose, QS name, mass, internal standard or masked laser parameters
        // keeps the calibration.
        if (aCalib.QuantPurpose != QuantPurpose ||
          !aCalib.QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) ||
          aCalib.Mass != aMass ||
          aCalib.InternalStandard != IS ||
          !aCalib.LaserParameters.CompareTo(someLaserParams, LaserParamMask))
          continue;
        // Special check for Proxies
        if (!(aCalib.Proxies == null && Proxies == null) &&
          ((aCalib.Proxies == null && Proxies != null) || (aCalib.Proxies != null && Proxies == null) || !aCalib.Proxies.Equals(Proxies)))
          continue;

        // The quantification factor uses the same null-aware rule as proxies.
        if (!(aCalib.QuantificationFactor == null && QuantificationFactor == null) &&
          ((aCalib.QuantificationFactor == null && QuantificationFactor != null) || (aCalib.QuantificationFactor != null && QuantificationFactor == null) || !aCalib.QuantificationFactor.Equals(QuantificationFactor)))
          continue;
        
        ToRemove.Add(aCalib);
      }

      // Matches are removed only after enumeration, because removing from CalibrationList inside
      // the foreach would invalidate the enumerator.
      foreach (Calibration.CalibrationObject Cal in ToRemove)
        Calibrations.CalibrationList.Remove(Cal);
    }

    /// <summary>
    /// Resolves the SRM and time spans for calibrating a trace-element mass under the given laser
    /// parameters. It requires exactly one calibration SRM for the mass.
    /// </summary>
    public bool GetQSDetails_Traces(Analysis.QuantSetup aQS, Chem.Isotope aMass,
      LogBook.LaserParams LaserParams,
      out SRM.SRM aMass_SRM,
      out List<MathLib.TimePeriod> aMass_AllTimeSpans, out List<MathLib.TimePeriod> aMass_TimeSpans,
      out List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, out List<List<MathLib.TimePeriod>> aMass_TimeSpanGroups,
      out string ErrorMessage)
    {
      // Every out value starts as empty or null, so callers get non-null lists even when an early
      // return fails.
      ErrorMessage = "";
      aMass_SRM = null;
      aMass_AllTimeSpans = new List<MathLib.TimePeriod>();
      aMass_TimeSpans = new List<MathLib.TimePeriod>();
      aMass_AllTimeSpanGroups = new List<List<MathLib.TimePeriod>>();
      aMass_TimeSpanGroups = new List<List<MathLib.TimePeriod>>();

      Chem.Isotope aMass_IS = aQS.GetInternalStandard(aMass);
      Analysis.ProxyRatio aMass_Proxies = aQS.GetProxyRatio(this, aMass, aMass_IS);
      // Trace-element lookups always pass a null quantification factor.
      Analysis.QuantFactor aMass_QuantFactor = null;  // Quant factors not supported for trace elements at this time
      List<string> aMass_SRMOptions = aQS.GetCalibrationSRMsForTraceElements(aMass);
      // No SRM, or a null list, fails. So does more than one SRM, since multi-standard curves are
      // refused with their own message.
      if (aMass_SRMOptions == null || aMass_SRMOptions.Count <= 0)
      {
        ErrorMessage = "Undefined SRM for \"" + aMass.ToString() + "\" in QS \"" + aQS.UniqueName + "\".";
        return false;
      }
      else if (aMass_SRMOptions.Count > 1)
      {
        ErrorMessage = "Multi-standard calibration curves are not yet supported. Unable to create calibrations for \"" + aMass.ToString() + "\" in QS \"" + aQS.UniqueName + "\".";
        return false;
      }
      string aSRMName = aMass_SRMOptions[0];
      // The key is built from the mass alone, which matches the key CreateAutoCalibrations uses to
      // pick laser parameters for trace elements.
      Analysis.MassRatioResultKey aKey = new Analysis.MassRatioResultKey(aMass);
      LogBook.LaserParamsMask aLaserParamMask = aQS.GetCalibrationsParamsMask(aKey);
      // GetQSDetails overwrites all out values, including ErrorMessage, with the final result.
      return GetQSDetails(aQS, aMass, aMass_IS,
        aKey, aLaserParamMask,
        LaserParams,
        aSRMName, aMass_Proxies, aMass_QuantFactor,
        out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage);
    }

    /// <summary>
    /// Resolves the SRM and time spans for a U-Pb ratio. The SRM comes only from the ratio's
    /// SRMName, and its masses take the mass and internal-standard positions.
    /// </summary>
    public bool GetQSDetails_UPb(Analysis.QuantSetup aQS, Analysis.RadiogenicDating.RadiogenicRatio UPbRatio,
      LogBook.LaserParams LaserParams,
      out SRM.SRM aMass_SRM,
      out List<MathLib.TimePeriod> aMass_AllTimeSpans, out List<MathLib.TimePeriod> aMass_TimeSpans,
      out List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, out List<List<MathLib.TimePeriod>> aMass_TimeSpanGroups,
      out string ErrorMessage)
    {
      ErrorMessage = "";
      aMass_SRM = null;
      aMass_AllTimeSpans = new List<MathLib.TimePeriod>();
      aMass_TimeSpans = new List<MathLib.TimePeriod>();
      aMass_AllTimeSpanGroups = new List<List<MathLib.TimePeriod>>();
      aMass_TimeSpanGroups = new List<List<MathLib.TimePeriod>>();

      Chem.Isotope aMass1 = UPbRatio.Ratio.Mass1;
      Chem.Isotope aMass2 = UPbRatio.Ratio.Mass2;
      Analysis.ProxyRatio aQS_Proxies = aQS.GetProxyRatio(this, UPbRatio.Ratio.Mass1, UPbRatio.Ratio.Mass2);
      // The factor is passed as stored, even when disabled. Disabled factors are dropped only in
      // the CreateAutoCalibration_UPb family.
      Analysis.QuantFactor aQuantFactor = UPbRatio.QuantificationFactor;
      List<string> aMass_SRMOptions = new List<string>() { UPbRatio.SRMName };
      if (aMass_SRMOptions == null || aMass_SRMOptions.Count <= 0)
      {
        ErrorMessage = "Undefined SRM for \"" + UPbRatio.ToString() + "\" in QS \"" + aQS.UniqueName + "\".";
        return false;
      }
      else if (aMass_SRMOptions.Count > 1)
      {
        ErrorMessage = "Multi-standard calibration curves are not yet supported. Unable to create calibrations for \"" + UPbRatio.ToString() + "\" in QS \"" + aQS.UniqueName + "\".";
        return false;
      }
      string aSRMName = aMass_SRMOptions[0];
      // The key comes from the ratio itself, the same key CreateAutoCalibrations uses to find this
      // ratio's laser parameters.
      Analysis.MassRatioResultKey aKey = UPbRatio.GetRatioResultKey();
      LogBook.LaserParamsMask aLaserParamMask = aQS.GetCalibrationsParamsMask(aKey);
      // Depending on how we do downhole processing, the mask needs to change
      if (UPbRatio.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None)
        aLaserParamMask = new LogBook.LaserParamsMask(LogBook.LaserParamsMaskMatching.None);

      // Mass1 and Mass2 are passed in the mass and internal-standard positions, as the U-Pb
      // calibration wrappers do.
      return GetQSDetails(aQS, aMass1, aMass2,
        aKey, aLaserParamMask,
        LaserParams,
        aSRMName, aQS_Proxies, aQuantFactor,
        out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans, out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups, out ErrorMessage);
    }
    #endregion
  }
}
