using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.MathLib;
using LADRlib.Processing.AAS;
using LADRlib.Processing.FlatSignal;
using LADRlib.Util;

namespace LADRlib.Processing.MinSignalError
{
    /// <summary>
    /// Tunes the minimum signal error (option "AAS.002.General.MinSignalError") of each setup
    /// with auto analysis selection from the flat-signal search on its tuning standards.
    /// </summary>
    public static class MinSignalError
    {
        /// <summary>
        /// Progress steps of DetermineMinSignalError: one per quantification setup.
        /// </summary>
        public static int GetTaskTrackingNumberOfEntries(Project WorkingProject)
        {
            return WorkingProject.QuantificationSetups.QuantSetups.Count;
        }

        /// <summary>
        /// For each setup with auto analysis selection, runs the per-mass search for the smallest
        /// signal error that makes the signal distribution look Gaussian over the integration
        /// periods of (a random subset of) its tuning standards, and stores the median of the masses'
        /// values. A setup for which no mass gives a value keeps its setting. Progress tracking is
        /// started here unless the call is part of a larger tuning run that tracks it.
        /// </summary>
        public static bool DetermineMinSignalError(Project WorkingProject, bool PartOfTuneEverything, out string ErrorMessage)
        {
            if (!PartOfTuneEverything)
                TaskControl.StartTrackingProgress(GetTaskTrackingNumberOfEntries(WorkingProject));
            try
            {
                foreach (QuantSetup QS in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    TaskControl.Message = "Determining minimum signal error for QS \"" + QS.UniqueName + "\"";
                    TaskControl.IncrementProgress();
                    if (TaskControl.Abort)
                    {
                        ErrorMessage = "Aborted by user";
                        return false;
                    }
                    if (!QS.AASEnabled) continue;

                    List<AnalysisLogEntry> Entries = TestAndTuneAAS.GetRandomSubset(TestAndTuneAAS.GetAllTuningEntries(WorkingProject, QS));
                    if (Entries.Count <= 0)
                    {
                        ErrorMessage = "DetermineMinSignalError() routine requires at least one Analysis Log entry from either a Calibration or Secondary standard.";
                        return false;
                    }
                    List<TimePeriod> Periods = Entries.SelectMany(E => E.IntegrationPeriods).ToList();
                    List<double> Values = FlatSignal_MinSignalError.RunFlatSignal_MinSignalError(WorkingProject, QS, Periods, false);
                    if (Values.Count <= 0)
                    {
                        WorkingProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "No minimum signal error could be determined for QS \"" + QS.UniqueName + "\"; the setting is kept.");
                        continue;
                    }
                    double Median = ValueStats.Median(Values);
                    QS.QuantOptions.GetOption("AAS.002.General.MinSignalError").Set(Median);
                    WorkingProject.AddToActionLog(ActionLog.ErrorLevel.Lv0_Info, "Minimum signal error for QS \"" + QS.UniqueName + "\" set to " + Median.ToString("F1") + "%.");
                }
                ErrorMessage = "";
                return true;
            }
            finally
            {
                if (!PartOfTuneEverything)
                    TaskControl.StopTrackingProgress();
            }
        }
    }
}
