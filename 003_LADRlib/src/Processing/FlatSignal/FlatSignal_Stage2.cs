using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.MathLib.PDF;
using LADRlib.Processing.CleanUp;

namespace LADRlib.Processing.FlatSignal
{
    /// <summary>
    /// Stage 2 of flat-signal processing: finds the clean and inclusion intervals of each trace
    /// element ratio inside one sample period.
    /// </summary>
    public static class FlatSignal_Stage2
    {
        //If intervals is 1 there exists a decision tree where the signal can be kept, otherwise, it can't be fixed so it should be dropped
        //Optional, CleanSampleIntervals, Maximal intervals in which we can attempt to correct
        //Optional, InclusionIntervals, Maximal intervals which are signficantly noisy in a flat signal manner that have been rejected
        public static bool RunFlatSignal_Stage2(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, out List<TimePeriod> CleanSampleIntervals, out List<TimePeriod> InclusionIntervals, out FlatSignalDecisionNode DecisionTree, out string ErrorMessage)
        {
            //IS SE cutoff
            double DetectionLimitMultiplier = WorkingProject.Options.GetOption("Quant.DetectionLimitMultiplier").DoubleValue;

            //Output arrays
            CleanSampleIntervals = new List<TimePeriod>();
            // Set before any early return, because out parameters must be assigned and callers may
            // read them on failure.
            InclusionIntervals = new List<TimePeriod>();
            ErrorMessage = "";
            DecisionTree = new FlatSignalDecisionNode();

            //Trace element masses to assess
            List<Isotope> MassesToAssess = FlatSignalHelpers.GetTraceElementMasses(WorkingProject, aQS);
            // With no trace element masses nothing can be assessed, so the run fails rather than
            // reporting the whole period as clean.
            if (MassesToAssess.Count <= 0)
            {
                ErrorMessage = "Unable to process Flat Signal. At least 1 trace element mass is required.";
                return false;
            }

            //Create new data structures for use
            //Starting Point
            CleanUpRatioOptions StageOneInitialCleanUp = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v0, RawDataCleanUpVersion.v0, RatioCleanUpVersion.None, aQS);
            // Raw lists use v0 clean-up and smoothed lists use v2, which may drop different
            // points. MassRatioDataAreValid then rejects any mass whose two lists differ in
            // length, because Stage 2 indexes both with one index.
            CleanUpRatioOptions StageTwoInitialCleanUp = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v2, RawDataCleanUpVersion.v2, RatioCleanUpVersion.v2, aQS);
            
            FlatSignalTempData WorkingData = new FlatSignalTempData();
            foreach (Isotope TargetMass in MassesToAssess)
            {
                Isotope IS = aQS.GetInternalStandard(TargetMass);
                // The same DecisionTree node is passed for every mass, so each call overwrites its
                // OriginalTimePeriod and TargetMass, and only the last mass assessed remains.
                WorkingData.RatioData[TargetMass] = WorkingProject.GetNormDataList(TargetMass, IS, aTP, StageOneInitialCleanUp, null, null, aQS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis));
                WorkingData.SmoothedRatioData[TargetMass] = WorkingProject.GetNormDataList(TargetMass, IS, aTP, StageTwoInitialCleanUp, null, null, aQS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis));
            }
            if (!WorkingData.MassRatioDataAreValid())
            {
                ErrorMessage = "Invalid data structure produced for Flat Signal routine.";
                return false;
            }

            //Generate a recursive decision path that may take a while~

            //Each mass may split a "noisy decision" narrative which our final TimePeriods correspond too.
            //This narrative fundamentally describes the process of how you discard a decision into smaller viable parts
            //Generally, we are interested in "clean" narratives as these are the intervals that we can remove downhole dropoff with and can recover the trace element

            //We just want to figure out if in the narrative there is ANY decision that will clean up and allow recovery
            //If all narratives are contaminated, we need to reject the measurement
            //Otherwise, the dissolution dropoff removal occurs on this decision narrative

            //By default, we else select everything to be "clean"
            CleanSampleIntervals = new List<TimePeriod>(new TimePeriod[]{ aTP });
            //No rejected portions by default
            InclusionIntervals = new List<TimePeriod>();

            //Excellent data. Should be fairly good to run things FAST.
            foreach (Isotope theMass in MassesToAssess)
            {
                TraceElementCleanSignalRanges OutputData;
                if (!ProcessFlatSignal_Stage2(DecisionTree, WorkingData, aQS, theMass, aTP, out OutputData, out ErrorMessage))
                    return false;

                // Clean intervals are intersected across masses, so a time stays clean only if
                // every mass is clean there; inclusions are unioned, so any one mass is enough.
                CleanSampleIntervals = TimePeriodInteractions.AND(CleanSampleIntervals, OutputData.CleanSignal);
                InclusionIntervals = TimePeriodInteractions.OR(InclusionIntervals, OutputData.Inclusions);

                //No intervals can be made clean.
                if (CleanSampleIntervals.Count <= 0)
                    break;
            }

            //Cull intervals based on time duration & num datapoints for final clean selection
            double MinCleanSignalDuration = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinCleanSignalDuration").DoubleValue;
            int MinCleanSignalDataPoints = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinCleanSignalDataPoints").IntegerValue;
            // Loops backwards so RemoveAt does not shift indices that have not been visited yet.
            for (int i = CleanSampleIntervals.Count - 1; i >= 0; i--)
            {
                if (CleanSampleIntervals[i].TotalTimeSpan < MinCleanSignalDuration)
                    CleanSampleIntervals.RemoveAt(i);
                else
                {
                    long AbsStart = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(CleanSampleIntervals[i].StartTime);
                    long AbsEnd = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(CleanSampleIntervals[i].EndTime);
                    // The point count is the number of sweeps from start to end inclusive. For
                    // example, sweeps 100 to 149 give 50 points.
                    int TotalNumPoints = (int)(AbsEnd - AbsStart) + 1;
                    if (TotalNumPoints < MinCleanSignalDataPoints)
                        CleanSampleIntervals.RemoveAt(i);
                }
            }

            //Cull intervals based on time duration & num datapoints for final selection of inclusions
            double MinInclusionDuration = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinInclusionDuration").DoubleValue;
            int MinInclusionDataPoints = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinInclusionDataPoints").IntegerValue;
            for (int i = InclusionIntervals.Count - 1; i >= 0; i--)
            {
                if (InclusionIntervals[i].TotalTimeSpan < MinInclusionDuration)
                    InclusionIntervals.RemoveAt(i);
                else
                {
                    long AbsStart = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(InclusionIntervals[i].StartTime);
                    long AbsEnd = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(InclusionIntervals[i].EndTime);
                    int TotalNumPoints = (int)(AbsEnd - AbsStart) + 1;
                    if (TotalNumPoints < MinInclusionDataPoints)
                        InclusionIntervals.RemoveAt(i);
                }
            }

            ErrorMessage = "";
            return true;
        }

        //Do the decision tree logic       
        private static bool ProcessFlatSignal_Stage2(FlatSignalDecisionNode DecisionNode, FlatSignalTempData WorkingData, QuantSetup aQS, Isotope aMass, TimePeriod WorkingTP, 
                                                    out TraceElementCleanSignalRanges ChosenIntervals, out string ErrorMessage)
        {

            // Debug output from FindCleanSample is always off here.
            bool DumpDebug = false;

            double MinTimeperiodToWorkOnDuration = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinTimeperiodToWorkOnDuration").DoubleValue;
            int MinTimeperiodToWorkOnDataPoints = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinTimeperiodToWorkOnDataPoints").IntegerValue;

            double MinInclusionDuration = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinInclusionDuration").DoubleValue;
            int MinInclusionDataPoints = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinInclusionDataPoints").IntegerValue;

            double MinCleanSignalDuration = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinCleanSignalDuration").DoubleValue;
            int MinCleanSignalDataPoints = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MinCleanSignalDataPoints").IntegerValue;

            double NumStdDevToAccept = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.NumStdDevToAccept").DoubleValue;
            double MaxInclusionDensity = aQS.QuantOptions.GetOption("FlatSignal.002.TraceElements.MaxInclusionDensity").DoubleValue;

            double MinSignalError = aQS.QuantOptions.GetOption("FlatSignal.001.MinSignalError").DoubleValue;


            //Place initial data for this problem into the decision node...
            DecisionNode.OriginalTimePeriod = WorkingTP.Clone();
            DecisionNode.TargetMass = aMass;
            DecisionNode.AssessmentType = FlatSignalAssessmentType.Ratio_Mass;

            /*
            //Modifying the ratio to smooth output of output alters the intended information outputs about noisiness since the noisy decisions are dependent on deviation clean deviation, can't change the noise level too much
            //Modifying the smoothed ratio to smooth IS output only changes the background to what the IS looks like while counting over this timeframe
            //Concern, modifying the smoothed ratio, the background may not look the same as where the original measurement took place if quantitation points are far apart unless the normal quant mode is used with decent amount of points
            */

            List<double> TimePoints = new List<double>();
            List<double> SignalData = new List<double>();
            List<double> SmoothedSignalData = new List<double>();
            List<double> SignalErrors = new List<double>();
            List<double> SignalRSE = new List<double>();
            // Only points inside WorkingTP are kept. The raw index i also reads the smoothed list,
            // which relies on the equal lengths checked before.
            for (int i = 0; i < WorkingData.RatioData[aMass].Count; i++)
            {
                if (WorkingTP.Contains(WorkingData.RatioData[aMass][i].TimePoint))
                {
                    TimePoints.Add(WorkingData.RatioData[aMass][i].TimePoint);
                    SignalData.Add(WorkingData.RatioData[aMass][i].RatioCPS);
                    SmoothedSignalData.Add(WorkingData.SmoothedRatioData[aMass][i].RatioCPS);
                    SignalErrors.Add(WorkingData.RatioData[aMass][i].GetTheoreticalUncertainty(MinSignalError));
                    // The /100 and *100 cancel, so this equals uncertainty times raw over smoothed
                    // CPS. For example, 2 at a raw value of 110 and a smoothed value of 100 gives
                    // 2.2. A smoothed value of zero gives infinity or NaN.
                    double RelSE = WorkingData.RatioData[aMass][i].GetTheoreticalUncertainty(MinSignalError) / 100.0 * WorkingData.RatioData[aMass][i].RatioCPS / WorkingData.SmoothedRatioData[aMass][i].RatioCPS * 100.0;
                    SignalRSE.Add(RelSE);
                }
            }

            FindCleanSignalSettings Settings = new FindCleanSignalSettings();
            Settings.MinTimeperiodToWorkOnDuration_s = MinTimeperiodToWorkOnDuration;
            Settings.MinTimeperiodToWorkOnDataPoints = MinTimeperiodToWorkOnDataPoints;
            Settings.MinInclusionDuration_s = MinInclusionDuration;
            Settings.MinInclusionDataPoints = MinInclusionDataPoints;
            Settings.MinCleanSignalDuration_s = MinCleanSignalDuration;
            Settings.MinCleanSignalDataPoints = MinCleanSignalDataPoints;
            Settings.NumStdDevToAccept = NumStdDevToAccept;
            Settings.MaxInclusionDensity = MaxInclusionDensity;
            ChosenIntervals = FlatSignalProcessing.FindCleanSample(DecisionNode, TimePoints, SignalData, SmoothedSignalData, SignalErrors, SignalRSE, WorkingTP, Settings, DumpDebug);

            // Always succeeds once FindCleanSample returns; failure is reported only through the
            // caller's own checks.
            ErrorMessage = "";
            return true;
        }
    }
}
