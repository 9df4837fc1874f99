using LADRlib.Analysis;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing.LaserTimes;
using LADRlib.Util;
using System.Collections.Generic;

namespace LADRlib.Processing.AutoTimePeriods
{
    /// <summary>
    /// This is used to make automatic time periods from LaserTimes found in .LaserTimePro
    /// </summary>
    public static class AutoTimePeriods
    {
        /// <summary>
        /// This is the version of this code.
        /// </summary>
        /// <remarks>
        /// This gets put in project options in order to keep track
        /// of which version of code made which results.
        /// </remarks>
        private const string NomenclatureDescriptor = "AutoTimePeriods.001.";

        /// <summary>
        /// Finds auto-time periods given a project with laser times.
        /// </summary>
        /// <param name="CurrentProject">The project.</param>
        /// <param name="GenerateBackgrounds">If true, the script will find and add TimePeriods to <see cref="Backgrounds"/>.</param>
        /// <param name="GenerateAnalyses">If true, the script will find and add TimePeriods to <see cref="AnalysisLog"/>.</param>
        public static void FindAutoTimePeriods(Project CurrentProject, bool GenerateBackgrounds, bool GenerateAnalyses)
        {
            //Make sure this script has something to, well, script.
            if (!GenerateBackgrounds & !GenerateAnalyses)
            {
                // Calling with both flags false is rejected before anything gets cleared.
                throw new System.Exception("Must generate something.");
            }

            //Remove any quant results.
            CurrentProject.QuantResults.Clear();
            // Quant results have to be gone before the downhole models are cleared, as the
            // original note says.
            CurrentProject.DownHoleFractModels.ClearAllModels(); //Must be called after the quant results are removed.

            //Remove any calibration time periods.
            CurrentProject.Calibrations.CalibrationList.Clear();
            CurrentProject.Calibrations.ClearCache();

            if (GenerateAnalyses)
            {
                //Remove all analysis periods.  This must be done before the other stuff is removed.
                foreach (AnalysisLogEntry PreExistingLogEntry in new List<AnalysisLogEntry>(CurrentProject.AnalysisLog.AnalysisList))
                {
                    // The loop runs over a copy of the list because removing entries changes
                    // AnalysisList while it is being walked.
                    CurrentProject.ANLYS_RemoveAnalysisLogEntry(PreExistingLogEntry);
                }
                // This is called once after all removals instead of once per entry.
                CurrentProject.AnalysisLog.TimeperiodsChanged();

                //Remove calibration working timeperiods
                CurrentProject.Calibrations.WorkingTimeSpans.Clear();
            }


            //Remove background periods
            if (GenerateBackgrounds)
            {
                CurrentProject.Backgrounds.WorkingTimeSpans.Clear();
                CurrentProject.Backgrounds.BackgroundList.Clear();
                CurrentProject.Backgrounds.ClearCache();
            }

            //The make-new-timespan backend works off the project log.
            //If it's not there then skip the whole thing.
            if (CurrentProject.LogBookLedger.Log.Count <= 0)
            {
                // Earlier results have already been cleared at this point, so an empty log leaves
                // the project without any periods.
                return;
            }

            //If there's no aerosol on list then no point in continuing
            if (CurrentProject.LaserTimes.AerosolArrivalTimes.Count <= 0)
            {
                //No error.
                //It just means that there aren't any standards in this project.
                return;
            }

            //Get preferences
            string AnalysisTimeMethod = CurrentProject.Options.GetOption(NomenclatureDescriptor + "AnalysisTimeMethod").StringValue;
            // The method names are compared as exact, case-sensitive strings in the switches
            // below.
            string GasBlankTimeMethod = CurrentProject.Options.GetOption(NomenclatureDescriptor + "GasBlankTimeMethod").StringValue;
            double MinimumInterval = CurrentProject.Options.GetOption(NomenclatureDescriptor + "MinimumInterval").DoubleValue;
            double FixedAnalysisTime = CurrentProject.Options.GetOption(NomenclatureDescriptor + "FixedAnalysisTime").DoubleValue;
            double AnalysisSampleMinusOffset = CurrentProject.Options.GetOption(NomenclatureDescriptor + "AnalysisSampleMinusOffset").DoubleValue;
            double GasBlankFixedTime = CurrentProject.Options.GetOption(NomenclatureDescriptor + "FixedGasBlankTime").DoubleValue;
            double GasBlankLaserMinusOffset = CurrentProject.Options.GetOption(NomenclatureDescriptor + "GasBlankLaserMinusOffset").DoubleValue;

            //Are there downhole samples in the project?
            bool DownholeSamplesInProject = CurrentProject.QuantificationSetups.AnyDownHole();


            //------Code for handling backgrounds for downhole samples------
            //We want all samples to start with a background of the same duration.
            //We do this by figuring out how many microseconds of aerosol there is for each sample
            //and then taking the minimum.


            //Go ahead and preemptively check LaserTimes, because of the way that I did this, we'll need to have it sorted out early.
            List<LaserTimeProblem> LaserTimeList = CurrentProject.ReportOnLaserTimes(false);

            //Set up for downhole / deltaT background scripting
            double MinMicrosecondsOfAersol = double.MaxValue;


            if (DownholeSamplesInProject)
            {
                // The total is twice the log count because each entry increments progress once
                // here and once in the main loop. Without downhole samples only the main loop
                // runs, so progress never reaches this total.
                TaskControl.StartTrackingProgress(CurrentProject.LogBookLedger.Log.Count * 2); //This loop gets run twice.

                foreach (LogBookEntry SampleLogEntry in CurrentProject.LogBookLedger.Log)
                {
                    //Track work
                    TaskControl.IncrementProgress();

                    //Check for Abort signal
                    if (TaskControl.Abort)
                    {
                        // Breaking only leaves this loop. The main loop checks Abort on its first
                        // entry and returns, so nothing gets generated.
                        break;
                    }

                    // Only standards set the shared aerosol duration. Unknowns are still capped by
                    // it in the main loop.
                    if (!SampleLogEntry.LogBookEntryType.IsAStandard())
                    {
                        continue;
                    }

                    double? AAT = CurrentProject.LaserTimes.GetAerosolArrivalTime(SampleLogEntry.SampleSpan);
                    if (!AAT.HasValue)
                    {
                        continue;
                    }

                    double? SST = CurrentProject.LaserTimes.GetStableSignalTime(SampleLogEntry.SampleSpan);
                    if (!SST.HasValue)
                    {
                        continue;
                    }

                    //Figure out how much aerosol there is.
                    double Laser = (double)AAT.Value;
                    double Start = (double)SST.Value;
                    double End = 0;

                    switch (AnalysisTimeMethod)
                    {
                        case "RestOfSample":
                            End = SampleLogEntry.SampleSpan.EndTime;
                            break;
                        case "SampleMinusOffset":
                            End = SampleLogEntry.SampleSpan.EndTime - AnalysisSampleMinusOffset;
                            break;
                        default:
                            End = Start + FixedAnalysisTime;
                            if (End > SampleLogEntry.SampleSpan.EndTime)
                            {
                                End = SampleLogEntry.SampleSpan.EndTime;
                            }
                            break;
                    }


                    // This span runs from aerosol arrival (Laser), not from the stable signal
                    // time, so it covers the whole ablation. It uses the same end rules as the
                    // main loop, and the minimum is taken over standards only.
                    double MicrosecondsOfAersol = End - Laser;
                    if (MicrosecondsOfAersol < MinMicrosecondsOfAersol)
                    {
                        MinMicrosecondsOfAersol = MicrosecondsOfAersol;
                    }
                }
            }
            //-----End code for handling downhole/deltaT backgrounds-----


            //--Main loop for finding and assigning time periods for each sample--
            foreach (LogBookEntry SampleLogEntry in CurrentProject.LogBookLedger.Log)
            {
                //Track Work
                TaskControl.IncrementProgress();

                //Check for Abort signal
                if (TaskControl.Abort)
                {
                    return;
                }

                //Get aerosolarrivaltime
                double? AAT = CurrentProject.LaserTimes.GetAerosolArrivalTime(SampleLogEntry.SampleSpan);
                if (!AAT.HasValue)
                {
                    // A sample without laser times is skipped with a warning, even when only
                    // backgrounds are being generated.
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "AutoTimePeriods: Unable to make analysis interval for sample \"" + SampleLogEntry.SampleName + "\" due to missing aerosol arrival time.");
                    continue;
                }
                double? SST = CurrentProject.LaserTimes.GetStableSignalTime(SampleLogEntry.SampleSpan);
                if (!SST.HasValue)
                {
                    CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "AutoTimePeriods: Unable to make analysis interval for sample \"" + SampleLogEntry.SampleName + "\" due to missing stable signal time.");
                    continue;
                }

                double Laser = (double)AAT.Value;
                double Start = (double)SST.Value;


                //--BEGIN GENERATING ANALYSES--
                if (GenerateAnalyses)
                {
                    //Generate analysis interval

                    TimePeriod NewInterval = null;

                    switch (AnalysisTimeMethod)
                    {
                        case "RestOfSample":
                            NewInterval = new TimePeriod(Start, SampleLogEntry.SampleSpan.EndTime);
                            break;
                        case "SampleMinusOffset":
                            NewInterval = new TimePeriod(Start, SampleLogEntry.SampleSpan.EndTime - AnalysisSampleMinusOffset);
                            break;
                        // Any unrecognised analysis method is treated as a fixed duration from the
                        // stable signal time, clipped to the sample end.
                        default:
                            NewInterval = new TimePeriod(Start, Start + FixedAnalysisTime);
                            if (NewInterval.EndTime > SampleLogEntry.SampleSpan.EndTime)
                            {
                                NewInterval.EndTime = SampleLogEntry.SampleSpan.EndTime;
                            }
                            break;
                    }
                    

                    //Check to see if the analysis time period extends past the deltat stopping point - if so meet in the middle
                    if (NewInterval.EndTime > (Laser + MinMicrosecondsOfAersol))
                    {
                        // When the project has downhole samples, MinMicrosecondsOfAersol caps
                        // every analysis end at the shortest aerosol span measured from laser
                        // arrival, so all standards share the same laser-to-end duration. Example:
                        // laser at 20 with a minimum of 30 cuts an end of 65 back to 50. With no
                        // downhole samples the value stays double.MaxValue, and the sum stays far
                        // above any real end, so nothing is clipped.
                        NewInterval.EndTime = Laser + MinMicrosecondsOfAersol;
                    }
                    TimePeriod PossiblePeriod = new TimePeriod(Start, SampleLogEntry.SampleSpan.EndTime);

                    // PossiblePeriod only accepts intervals that start at the stable signal time
                    // and end by the sample end. An offset method or the downhole cap can push the
                    // end before Start or past the sample. Such intervals, and any not longer than
                    // MinimumInterval, are rejected with a warning instead of being added.
                    if ((NewInterval.TotalTimeSpan > MinimumInterval) && (PossiblePeriod.Contains(NewInterval)))
                    {
                        AnalysisLogEntry TempValue = null;
                        // A null out value means the entry was not created, and that is logged as
                        // the same warning.
                        CurrentProject.ANLYS_CreateNewAnalysisLogEntry(NewInterval, out TempValue, true);
                        if (TempValue == null)
                        {
                            CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "AutoTimePeriods: Unable to make analysis interval for sample \"" + SampleLogEntry.SampleName + "\".");
                        }
                    }
                    else
                    {
                        CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "AutoTimePeriods: Unable to make analysis interval for sample \"" + SampleLogEntry.SampleName + "\".");
                    }
                }
                //--END ANALYSIS TIMEPERIODS--

                //--BEGIN BACKGROUND PERIODS--
                if (GenerateBackgrounds)
                {
                    TimePeriod BkgTimePeriod = null;

                    switch (GasBlankTimeMethod)
                    {
                        case "Fixed":
                            BkgTimePeriod = new TimePeriod(SampleLogEntry.SampleSpan.StartTime, SampleLogEntry.SampleSpan.StartTime + GasBlankFixedTime);
                            // A fixed-length blank is cut off at laser arrival. Example: sample
                            // start 0, fixed time 15, laser at 10 gives a blank of 0 to 10.
                            if (BkgTimePeriod.EndTime > Laser)
                            {
                                BkgTimePeriod.EndTime = Laser;
                            }
                            break;
                        case "LaserMinusOffset":
                            BkgTimePeriod = new TimePeriod(SampleLogEntry.SampleSpan.StartTime, Laser - GasBlankLaserMinusOffset);
                            break;
                        // Any unrecognised gas-blank method falls back to the same rule as
                        // "LaserMinusOffset".
                        default:
                            BkgTimePeriod = new TimePeriod(SampleLogEntry.SampleSpan.StartTime, Laser - GasBlankLaserMinusOffset);
                            break;
                    }
                    

                    TimePeriod PossiblePeriod = new TimePeriod(SampleLogEntry.SampleSpan.StartTime, Laser);
                    // The blank must sit between the sample start and laser arrival. A
                    // "LaserMinusOffset" end that falls before the sample start, or a window not
                    // longer than MinimumInterval, gets a warning instead.
                    if ((BkgTimePeriod.TotalTimeSpan > MinimumInterval) && (PossiblePeriod.Contains(BkgTimePeriod)))
                    {
                        CurrentProject.Backgrounds.AddWorkingTimePeriod(BkgTimePeriod);
                    }
                    else
                    {
                        CurrentProject.AddToActionLog(ActionLog.ErrorLevel.Lv1_Warning, "AutoTimePeriods: Unable to make background interval for sample \"" + SampleLogEntry.SampleName + "\".");
                    }
                }
                //--END BACKGROUND PERIODS--
            }
            //--End Main loop--
        }
    }
}
