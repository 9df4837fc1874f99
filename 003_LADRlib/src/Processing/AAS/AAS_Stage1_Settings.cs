/*
 * Finds clean-signal and inclusion time ranges in trace-element ratio data and holds the settings
 * and working data that search needs. RunAAS_Stage2 loads a raw and a cleaned ratio series for
 * each trace mass into an AASTempData and checks that they line up. It then calls
 * ProcessAAS_Stage2 for each mass through LADRlib.Util.Parallel.ParallelFor. Each call builds
 * parallel lists of times, ratios, cleaned ratios and uncertainties and passes them to
 * AASProcessing.FindCleanSample. The per-mass results are intersected (clean signal) or merged
 * (inclusions), then filtered by minimum duration and sweep count. AASSingleParam maps one 0–1
 * value onto two noise-multiplier options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Processing.CleanUp;
using LADRlib.Util;

namespace LADRlib.Processing.AAS
{
    public class AAS_Stage1_Settings
    {
        public bool IsIS;
        public double MinTimeperiodDuration;
        public int MinTimeperiodDataPoints;
        public double PermittedNoiseMultiplier;
        public double CombinationSEMThreshold;

        /// <summary>
        /// All five fields are value types, so the returned copy shares no state with the source
        /// and can be changed freely.
        /// </summary>
        public AAS_Stage1_Settings Clone()
        {
            AAS_Stage1_Settings oReturn = new AAS_Stage1_Settings();
            oReturn.IsIS = IsIS;
            oReturn.MinTimeperiodDuration = MinTimeperiodDuration;
            oReturn.MinTimeperiodDataPoints = MinTimeperiodDataPoints;
            oReturn.PermittedNoiseMultiplier = PermittedNoiseMultiplier;
            oReturn.CombinationSEMThreshold = CombinationSEMThreshold;
            return oReturn;
        }
    }
    /// <summary>
    /// Per-mass result of the clean-signal search. Both lists start empty rather than null, so
    /// RunAAS_Stage2 can read CleanSignal.Count and pass either list straight to the time-period
    /// AND/OR operations.
    /// </summary>
    public class TraceElementCleanSignalRanges
    {
        public List<TimePeriod> CleanSignal = new List<TimePeriod>();
        public List<TimePeriod> Inclusions = new List<TimePeriod>();
    }
    /// <summary>
    /// ProcessAAS_Stage2 fills one field from each AAS.002.TraceElements option and hands the
    /// object to AASProcessing.FindCleanSample. The _pc fields are percentages.
    /// </summary>
    public class FindCleanSignalSettings
    {
        public double MinTimeperiodToWorkOnDuration_s;
        public int MinTimeperiodToWorkOnDataPoints;
        public double MinInclusionDuration_s;
        public int MinInclusionDataPoints;
        public double MinCleanSignalDuration_s;
        public int MinCleanSignalDataPoints;
        public double NumStdDevToAccept;
        public double MaxInclusionDensity;
        public double AllowedPullback_pc;
        public double PullbackFactor_pc;
        public double VisualChangeFactor_pc;

        /// <summary>
        /// Adds VisualChangeFactor_pc percent of the value's magnitude, so the upper bound is never
        /// below Value. With a factor of 10, Value 200 gives 220 and Value -200 gives -180.
        /// </summary>
        public double VisualChangeThresholdUpper(double Value)
        {
            double dTemp = VisualChangeFactor_pc / 100 * Value;
            return Value + Math.Abs(dTemp);
        }
        /// <summary>
        /// Mirror of the upper bound. With a factor of 10, Value 200 gives 180 and Value -200 gives
        /// -220. A zero Value gives a zero-width band.
        /// </summary>
        public double VisualChangeThresholdLower(double Value)
        {
            double dTemp = VisualChangeFactor_pc / 100 * Value;
            return Value - Math.Abs(dTemp);
        }

        /// <summary>
        /// Every field is a value type, so this field-by-field copy is fully independent of the
        /// source.
        /// </summary>
        public FindCleanSignalSettings Clone()
        {
            FindCleanSignalSettings oReturn = new FindCleanSignalSettings();
            oReturn.MinTimeperiodToWorkOnDuration_s = MinTimeperiodToWorkOnDuration_s;
            oReturn.MinTimeperiodToWorkOnDataPoints = MinTimeperiodToWorkOnDataPoints;
            oReturn.MinInclusionDuration_s = MinInclusionDuration_s;
            oReturn.MinInclusionDataPoints = MinInclusionDataPoints;
            oReturn.MinCleanSignalDuration_s = MinCleanSignalDuration_s;
            oReturn.MinCleanSignalDataPoints = MinCleanSignalDataPoints;
            oReturn.NumStdDevToAccept = NumStdDevToAccept;
            oReturn.MaxInclusionDensity = MaxInclusionDensity;
            oReturn.AllowedPullback_pc = AllowedPullback_pc;
            oReturn.PullbackFactor_pc = PullbackFactor_pc;
            oReturn.VisualChangeFactor_pc = VisualChangeFactor_pc;
            return oReturn;
        }
    }

    /// <summary>
    /// Working data for one run, keyed by isotope. Each smoothed list must have the same length as
    /// its raw list, because ProcessAAS_Stage2 reads both with the same index i.
    /// </summary>
    public class AASTempData
    {
        public LinearFitEquation DownholeDropoffCorrection;
        public Dictionary<Isotope, List<NormDataPoint>> RatioData = new Dictionary<Isotope, List<NormDataPoint>>();
        public Dictionary<Isotope, List<NormDataPoint>> SmoothedRatioData = new Dictionary<Isotope, List<NormDataPoint>>();
        public DataList ISData;
        public DataList SmoothedISData;

        /// <summary>
        /// Succeeds only if both the internal-standard checks and the ratio checks pass.
        /// </summary>
        public bool IsValid()
        {
            if (ISDataAreValid() == false)
            {
                return false;
            }
            if (MassRatioDataAreValid() == false)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Needs both IS lists to be present, non-empty and of equal length, since smoothing writes
        /// the smoothed value for point i into slot i.
        /// </summary>
        public bool ISDataAreValid()
        {
            if (ISData == null)
            {
                return false;
            }
            if (ISData.Count <= 0)
            {
                return false;
            }
            if (SmoothedISData == null)
            {
                return false;
            }
            if (SmoothedISData.Count <= 0)
            {
                return false;
            }
            if (ISData.Count != SmoothedISData.Count)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Walks only the keys of RatioData, so extra keys in SmoothedRatioData are never checked.
        /// An empty RatioData dictionary returns true.
        /// </summary>
        public bool MassRatioDataAreValid()
        {
            foreach (KeyValuePair<Isotope, List<NormDataPoint>> oRatioDataPair in RatioData)
            {
                if (oRatioDataPair.Value == null)
                {
                    return false;
                }
                if (oRatioDataPair.Value.Count <= 0)
                {
                    return false;
                }
                if (SmoothedRatioData.ContainsKey(oRatioDataPair.Key) == false)
                {
                    return false;
                }
                if (SmoothedRatioData[oRatioDataPair.Key] == null)
                {
                    return false;
                }
                if (SmoothedRatioData[oRatioDataPair.Key].Count <= 0)
                {
                    return false;
                }
                if (SmoothedRatioData[oRatioDataPair.Key].Count != oRatioDataPair.Value.Count)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Centred moving average whose half-width is the number of points in half of
        /// SmoothingInterval_s, judged from the average point density. ISData must be non-null and
        /// non-empty. If ISData spans zero time, the division gives infinity and Convert.ToInt32
        /// throws.
        /// </summary>
        public void SmoothData(double SmoothingInterval_s)
        {

            // The smoothed list starts as a clone of ISData, and the loop below replaces each
            // point's CPS value in place.
            SmoothedISData = ISData.Clone();
            // The inner Convert.ToInt32 rounds the point count before it is halved and floored.
            // For example, 100 points over 10 s with a 1 s interval gives 10, so the half-width is
            // 5 and the window has 11 points; a count of 7 gives a half-width of 3.
            int iPointsNeeded = Convert.ToInt32(Math.Floor((Convert.ToInt32(ISData.Count / (ISData.MaximumTimepoint - ISData.MinimumTimepoint) * SmoothingInterval_s) / 2d)));
            // A half-width of at least 1 keeps every window at three points or more when the
            // series is long enough.
            if (iPointsNeeded < 1)
            {
                iPointsNeeded = 1;
            }
            for (int i = 0; i < ISData.Count; i++)
            {
                int Index1 = i - iPointsNeeded;
                int IndexN = i + iPointsNeeded;

                // Near the start, the window is shifted right instead of shrunk, so edge points
                // still average 2×half-width+1 values. With half-width 5, point 0 averages indices
                // 0–10.
                if (Index1 < 0)
                {
                    Index1 = 0;
                    IndexN = Index1 + (iPointsNeeded * 2);
                }
                // Near the end, the window is shifted left. With 50 points and half-width 5, point
                // 48 averages indices 39–49.
                if (IndexN >= SmoothedISData.Count)
                {
                    IndexN = SmoothedISData.Count - 1;
                    Index1 = IndexN - (iPointsNeeded * 2);
                }

                // These second clamps handle series shorter than one window. With 6 points and
                // half-width 5, every point averages the whole series, indices 0–5.
                if (Index1 < 0)
                {
                    Index1 = 0;
                }
                if (IndexN >= SmoothedISData.Count)
                {
                    IndexN = SmoothedISData.Count - 1;
                }

                double dThisStd2 = 0;
                // This reads from the unsmoothed source, so each average uses only raw values.
                for (int k = Index1; k <= IndexN; k++)
                {
                    dThisStd2 = dThisStd2 + ISData.MassData[k].GetCPSdbl();
                }
                // Divides by the inclusive count of points actually in the window, which can be
                // fewer than planned after clamping.
                dThisStd2 = dThisStd2 / ((IndexN - Index1) + 1);
                SmoothedISData.MassData[i].SetCPS(new Value(dThisStd2));
            }




            // Each isotope gets a new smoothed list that replaces any earlier entry, so repeated
            // calls do not append.
            foreach (KeyValuePair<Isotope, List<NormDataPoint>> oRatioDataPair in RatioData)
            {
                List<NormDataPoint> oUnsmoothedData = oRatioDataPair.Value;
                List<NormDataPoint> oSmoothedData = new List<NormDataPoint>(oUnsmoothedData.Count);
                SmoothedRatioData[oRatioDataPair.Key] = oSmoothedData;

                // Point density here divides ISData.Count by the ratio series' own time span, so
                // ISData must still be set. The ratio list must be non-empty, and its first and
                // last times must differ.
                iPointsNeeded = Convert.ToInt32(Math.Floor((Convert.ToInt32(ISData.Count / (oUnsmoothedData[oUnsmoothedData.Count - 1].TimePoint - oUnsmoothedData[0].TimePoint) * SmoothingInterval_s) / 2d)));
                if (iPointsNeeded < 1)
                {
                    iPointsNeeded = 1;
                }
                for (int i = 0; i < oUnsmoothedData.Count; i++)
                {
                    int Index1 = i - iPointsNeeded;
                    int IndexN = i + iPointsNeeded;

                    if (Index1 < 0)
                    {
                        Index1 = 0;
                        IndexN = Index1 + (iPointsNeeded * 2);
                    }
                    if (IndexN >= oUnsmoothedData.Count)
                    {
                        IndexN = oUnsmoothedData.Count - 1;
                        Index1 = IndexN - (iPointsNeeded * 2);
                    }

                    if (Index1 < 0)
                    {
                        Index1 = 0;
                    }
                    if (IndexN >= oUnsmoothedData.Count)
                    {
                        IndexN = oUnsmoothedData.Count - 1;
                    }

                    double dThisStd2 = 0;
                    // As in the IS pass, this reads from the unsmoothed list, so each average
                    // uses only raw values.
                    for (int k = Index1; k <= IndexN; k++)
                    {
                        dThisStd2 = dThisStd2 + oUnsmoothedData[k].RatioCPS;
                    }
                    dThisStd2 = dThisStd2 / ((IndexN - Index1) + 1);
                    // The smoothed point is a clone of the raw point i with only RatioCPS
                    // replaced, so its time and other fields stay aligned with the raw series.
                    NormDataPoint oCopyPoint = oUnsmoothedData[i].Clone();
                    oCopyPoint.RatioCPS = dThisStd2;
                    oSmoothedData.Add(oCopyPoint);
                }


            }

        }
    }

    /// <summary>
    /// Lets one 0–1 control drive the internal-standard and mass-ratio noise-multiplier options
    /// together.
    /// </summary>
    public static class AASSingleParam
    {
        /// <summary>
        /// A null setup is ignored. The parameter is clamped to 0–1 and stored as LastUsed. Each
        /// multiplier is then computed from its own option range and its IP weight option, and
        /// written back.
        /// </summary>
        public static void SetSingleParameterOptions(QuantSetup WorkingQS, double SingleParameter)
        {
            if (WorkingQS == null)
            {
                return;
            }
            if (SingleParameter < 0)
            {
                SingleParameter = 0;
            }
            if (SingleParameter > 1)
            {
                SingleParameter = 1;
            }
            WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.LastUsed").Set(SingleParameter);

            double dISPermittedNoise = WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_InternalStandardPermittedNoise").DoubleValue;
            double dRatioPermittedNoise = WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.SingleParam.IP_MassRatioPermittedNoise").DoubleValue;

            // For example, a multiplier option with range 1–5, IP weight 0.5 and parameter 0.8
            // gets 1 + 4 × 0.5 × 0.8 = 2.6.
            double dD1 = GetSingleParamDouble(WorkingQS, SingleParameter, "AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier", dISPermittedNoise);
            WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.InternalStandardPermittedNoiseMultiplier").Set(dD1);
            double dD2 = GetSingleParamDouble(WorkingQS, SingleParameter, "AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier", dRatioPermittedNoise);
            WorkingQS.QuantOptions.GetOption("AAS.002.MajSignals.MassRatioPermittedNoiseMultiplier").Set(dD2); 


        }
        /// <summary>
        /// Linear interpolation min + (max − min) × IP × SingleParam, with both factors clamped to
        /// 0–1. So the result stays within the option range, and an IP of 0 pins it at the minimum.
        /// </summary>
        private static double GetSingleParamDouble(QuantSetup WorkingQS, double SingleParam, string OptionName, double IP)
        {
            if (SingleParam < 0)
            {
                SingleParam = 0;
            }
            if (SingleParam > 1)
            {
                SingleParam = 1;
            }
            if (IP < 0)
            {
                IP = 0;
            }
            if (IP > 1)
            {
                IP = 1;
            }
            if (WorkingQS == null)
            {
                return 0;
            }
            ModularOption oOption = WorkingQS.QuantOptions.GetOption(OptionName);
            double dOptionMin = GetMinValueDouble(oOption);
            double dOptionMax = GetMaxValueDouble(oOption);
            return (dOptionMin + ((dOptionMax - dOptionMin) * IP * SingleParam));
        }
        /// <summary>
        /// An option with no lower bound is treated as starting at 0.
        /// </summary>
        private static double GetMinValueDouble(ModularOption TheOption)
        {
            if (TheOption.MinDoubleValue.HasValue == false)
            {
                return 0;
            }
            return Convert.ToDouble(TheOption.MinDoubleValue.Value);
        }
        /// <summary>
        /// An option with no upper bound is treated as ending at 100.
        /// </summary>
        private static double GetMaxValueDouble(ModularOption TheOption)
        {
            if (TheOption.MaxDoubleValue.HasValue == false)
            {
                return 100;
            }
            return Convert.ToDouble(TheOption.MaxDoubleValue.Value);
        }
        /// <summary>
        /// Integer form of the interpolation. IP is an int, so after clamping it can only be 0
        /// (result is the minimum) or 1. Convert.ToInt32 rounds half to even: range 2–10 with
        /// parameter 0.3125 gives 4.5, which becomes 4. The result is then clamped to any integer
        /// bounds the option defines.
        /// </summary>
        private static int GetSingleParamInt(QuantSetup WorkingQS, double SingleParam, string OptionName, int IP)
        {
            if (SingleParam < 0)
            {
                SingleParam = 0;
            }
            if (SingleParam > 1)
            {
                SingleParam = 1;
            }
            if (IP < 0)
            {
                IP = 0;
            }
            if (IP > 1)
            {
                IP = 1;
            }
            if (WorkingQS == null)
            {
                return 0;
            }
            ModularOption oOption = WorkingQS.QuantOptions.GetOption(OptionName);

            double dOptionMin = GetMinValueInt(oOption);
            double dOptionMax = GetMaxValueInt(oOption);
            int iValue = Convert.ToInt32(dOptionMin + ((dOptionMax - dOptionMin) * IP * SingleParam));

            if (oOption.MinIntegerValue.HasValue)
            {
                int iTemp = oOption.MinIntegerValue.Value;
                if (iValue < iTemp)
                {
                    iValue = iTemp;
                }
            }
            if (oOption.MaxIntegerValue.HasValue)
            {
                int iTemp = oOption.MaxIntegerValue.Value;
                if (iValue > iTemp)
                {
                    iValue = iTemp;
                }
            }
            return iValue;
        }
        /// <summary>
        /// An option with no integer lower bound is treated as starting at 0.
        /// </summary>
        private static int GetMinValueInt(ModularOption TheOption)
        {
            if (TheOption.MinIntegerValue.HasValue == false)
            {
                return 0;
            }
            return TheOption.MinIntegerValue.Value;
        }
        /// <summary>
        /// An option with no integer upper bound is treated as ending at 100.
        /// </summary>
        private static int GetMaxValueInt(ModularOption TheOption)
        {
            if (TheOption.MaxIntegerValue.HasValue == false)
            {
                return 100;
            }
            return TheOption.MaxIntegerValue.Value;
        }
    }

    public static class AAS_Stage2
    {

        /// <summary>
        /// Returns false with ErrorMessage set for data problems, and throws if the project or
        /// setup is null. On success, CleanSampleIntervals holds the time ranges clean for every
        /// trace mass, and InclusionIntervals holds the union of all masses' inclusions. Both are
        /// filtered by the minimum-duration and data-point options.
        /// </summary>
        public static bool RunAAS_Stage2(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, out List<TimePeriod> CleanSampleIntervals, out List<TimePeriod> InclusionIntervals, out string ErrorMessage)
        {
            if (WorkingProject == null | aQS == null )
            {
                throw new Exception("Routine requires Project and QS.");
            }
            AAS.CheckAASSettings(WorkingProject, aQS);

            // The out parameters get values before any early return, because C# requires them to
            // be assigned on every return path.
            CleanSampleIntervals = new List<TimePeriod>();
            InclusionIntervals = new List<TimePeriod>();
            ErrorMessage = "";


            List<Isotope> TraceElementAASMasses = AASHelpers.GetTraceElementMasses(WorkingProject, aQS);
            if (TraceElementAASMasses.Count <= 0)
            {
                ErrorMessage = "Unable to process Auto Analysis Selection. At least 1 trace element mass is required.";
                return false;
            }

            // The first option set gives the raw ratio series (v0 raw clean-up, no ratio
            // clean-up). The second uses v2 for all three steps and supplies the series stored as
            // SmoothedRatioData.
            CleanUpRatioOptions ratioCleanUpOptions = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v0, RawDataCleanUpVersion.v0, RatioCleanUpVersion.None, aQS);
            CleanUpRatioOptions smoothedRatio = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v2, RawDataCleanUpVersion.v2, RatioCleanUpVersion.v2, aQS);

            AASTempData AASData = new AASTempData();

            foreach (Isotope TheIsotope in TraceElementAASMasses)
            {
                Isotope IsotopeIS = aQS.GetInternalStandard(TheIsotope);

                // Each GetRatioData call overwrites ErrorMessage. A null result returns at once
                // with that message prefixed.
                AASData.RatioData[TheIsotope] = AASProcessing.GetRatioData(WorkingProject, aQS, TheIsotope, IsotopeIS, aTP, ratioCleanUpOptions, out ErrorMessage);
                if (AASData.RatioData[TheIsotope] == null)
                {
                    ErrorMessage = "Unable to get ratio data. " + ErrorMessage;
                    return false;
                }
                AASData.SmoothedRatioData[TheIsotope] = AASProcessing.GetRatioData(WorkingProject, aQS, TheIsotope, IsotopeIS, aTP, smoothedRatio, out ErrorMessage);
                if (AASData.SmoothedRatioData[TheIsotope] == null)
                {
                    ErrorMessage = "Unable to get ratio data. " + ErrorMessage;
                    return false;
                }
            }
            // This check guarantees that the raw and cleaned series have equal lengths for each
            // mass, which ProcessAAS_Stage2 relies on when it indexes both with the same i.
            if (AASData.MassRatioDataAreValid() == false)
            {
                ErrorMessage = "Invalid data structure produced for Auto Analysis Selection routine.";
                return false;
            }

            // Starting from the whole working period makes the first AND below yield exactly the
            // first mass's clean signal within aTP.
            CleanSampleIntervals = new List<TimePeriod>() { aTP };
            InclusionIntervals = new List<TimePeriod>();
            // One slot per mass, indexed by position, so concurrent iterations never write the
            // same element.
            TraceElementCleanSignalRanges[] FoundTimeRanges = new TraceElementCleanSignalRanges[TraceElementAASMasses.Count];
            bool EncounteredError = false;
            string EncounteredErrorMessage = "";
            LADRlib.Util.Parallel.ParallelFor(0, TraceElementAASMasses.Count, (int i, ParallelLoopState state) =>
            {
                // A loop state may be absent, so every use of it is null-guarded. Once stopped,
                // later iterations return without filling their slot.
                if (state != null)
                {
                    if (state.IsStopped)
                    {
                        return;
                    }
                }
                Isotope OneMass = TraceElementAASMasses[i];
                TraceElementCleanSignalRanges TheseCleanSignalIntervals;
                string LocalError;
                if (ProcessAAS_Stage2(AASData, aQS, OneMass, aTP, out TheseCleanSignalIntervals, out LocalError) == false)
                {
                    // The error flag and message are shared by all iterations. If several fail,
                    // the message kept is whichever was written last.
                    EncounteredError = true;
                    EncounteredErrorMessage = LocalError;
                    if (state != null)
                    {
                        state.Stop();
                    }
                    return;
                }
                FoundTimeRanges[i] = TheseCleanSignalIntervals;
                // A mass with no clean signal makes the final intersection empty, so the remaining
                // work is stopped. The non-short-circuit & still evaluates both sides when state
                // is null.
                if (TheseCleanSignalIntervals.CleanSignal.Count <= 0 & state != null)
                {
                    state.Stop();
                }
            });
            if (EncounteredError)
            {
                ErrorMessage = EncounteredErrorMessage;
                return false;
            }
            for (int i = 0; i < FoundTimeRanges.Length; i++)
            {
                // Null slots come from iterations that were stopped before they ran, and are
                // skipped.
                if (FoundTimeRanges[i] != null)
                {
                    CleanSampleIntervals = TimePeriodInteractions.AND(CleanSampleIntervals, FoundTimeRanges[i].CleanSignal);
                    InclusionIntervals = TimePeriodInteractions.OR(InclusionIntervals, FoundTimeRanges[i].Inclusions);

                    // Once the intersection is empty, no later AND can add to it, so the loop
                    // ends. Inclusions from the remaining masses are then not merged.
                    if (CleanSampleIntervals.Count <= 0)
                    {
                        break;
                    }
                }
            }

            double MinimumDuration = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinCleanSignalDuration").DoubleValue;
            int MinimumDataPointDuration = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinCleanSignalDataPoints").IntegerValue;
            // Iterating backwards lets RemoveAt delete an entry without shifting the entries still
            // to be visited.
            for (int i = CleanSampleIntervals.Count - 1; i >= 0; i--)
            {
                if (CleanSampleIntervals[i].TotalTimeSpan < MinimumDuration)
                {
                    CleanSampleIntervals.RemoveAt(i);
                    continue;
                }
                // The data-point count is the inclusive span of project sweep numbers. For
                // example, sweeps 120 at the start and 134 at the end give 15 points.
                Int64 StartParentSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(CleanSampleIntervals[i].StartTime);
                Int64 EndParentSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(CleanSampleIntervals[i].EndTime);
                int SampleCount = Convert.ToInt32(EndParentSweep - StartParentSweep) + 1;
                if (SampleCount < MinimumDataPointDuration)
                {
                    CleanSampleIntervals.RemoveAt(i);
                    continue;
                }
            }


            // Inclusions get the same duration and sweep-count filtering, using their own minimum
            // options.
            MinimumDuration = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinInclusionDuration").DoubleValue;
            MinimumDataPointDuration = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinInclusionDataPoints").IntegerValue;
            for (int i = InclusionIntervals.Count - 1; i >= 0; i--)
            {
                if (InclusionIntervals[i].TotalTimeSpan < MinimumDuration)
                {
                    InclusionIntervals.RemoveAt(i);
                    continue;
                }
                Int64 StartParentSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(InclusionIntervals[i].StartTime);
                Int64 EndParentSweep = WorkingProject.ProjectData.GetMinimumProjectSweepAtTime(InclusionIntervals[i].EndTime);
                int SampleCount = Convert.ToInt32(EndParentSweep - StartParentSweep) + 1;
                if (SampleCount < MinimumDataPointDuration)
                {
                    InclusionIntervals.RemoveAt(i);
                    continue;
                }
            }

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Builds the inputs for FindCleanSample for one mass, restricted to points inside
        /// WorkingTP. A first pass finds substitute values for zero counts; a second pass fills
        /// five parallel lists whose index i refers to the same point in each.
        /// </summary>
        static bool ProcessAAS_Stage2(AASTempData WorkingData, QuantSetup aQS, Isotope aMass, TimePeriod WorkingTP, out TraceElementCleanSignalRanges ChosenIntervals, out string ErrorMessage)
        {
            bool NormalizeData = false;

            double MinDataHalfInterval = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinTimeperiodToWorkOnDuration").DoubleValue;
            int MinDataPointTimePeriod = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinTimeperiodToWorkOnDataPoints").IntegerValue;
            double MinimumInclusionInterval = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinInclusionDuration").DoubleValue;
            int MinInclusionDataPoints = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinInclusionDataPoints").IntegerValue;
            double MinimumCleanInterval = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinCleanSignalDuration").DoubleValue;
            int MinCleanDataPoints = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MinCleanSignalDataPoints").IntegerValue;
            double HighestAcceptedStdDev = aQS.QuantOptions.GetOption("AAS.002.TraceElements.NumStdDevToAccept").DoubleValue;
            double MaxInclusionDensity = aQS.QuantOptions.GetOption("AAS.002.TraceElements.MaxInclusionDensity").DoubleValue;
            double PullbackPercent = aQS.QuantOptions.GetOption("AAS.002.TraceElements.AllowedPullBack").DoubleValue;
            double PullbackFactor = aQS.QuantOptions.GetOption("AAS.002.TraceElements.PullBackFactor").DoubleValue;
            double VisualChangeFactor = aQS.QuantOptions.GetOption("AAS.002.TraceElements.VisualChangeFactor").DoubleValue;


            List<double> TimePointsIonCountingData = new List<double>();
            List<double> RatioAContent = new List<double>();
            List<double> AllAverageCpsData = new List<double>();
            List<double> AllUncertainties = new List<double>();
            List<double> AllTheoreticalUncertainties = new List<double>();


            double MinSignalError = aQS.QuantOptions.GetOption("AAS.002.General.MinSignalError").DoubleValue;

            // The dwell count passed to the uncertainty model is the full series length, not the
            // number of points inside WorkingTP.
            int iDwellCount = WorkingData.RatioData[aMass].Count;
            // First pass: for each term, track the smallest non-zero absolute count and the
            // largest uncertainty seen at points that set or tied that running minimum. If a term
            // has no non-zero counts, its minimum stays at Double.MaxValue and its uncertainty
            // stays at 0.
            double dMinTermA_Counts = Double.MaxValue;
            double dMaxTermA_Unc = 0;
            double dMinTermB_Counts = Double.MaxValue;
            double dMaxTermB_Unc = 0;

            for (int i = 0; i < WorkingData.RatioData[aMass].Count; i++)
            {
                if (WorkingTP.Contains(WorkingData.RatioData[aMass][i].TimePoint) == false)
                {
                    continue;
                }
                if (WorkingData.RatioData[aMass][i].TermA.Raw_Counts != 0)
                {
                    if (Math.Abs(WorkingData.RatioData[aMass][i].TermA.Raw_Counts) <= dMinTermA_Counts)
                    {
                        dMinTermA_Counts = Math.Abs(WorkingData.RatioData[aMass][i].TermA.Raw_Counts);
                        double dThisUnc = LADRlib.MathLib.UncertaintyModels.IncludingZero.PoissonPercentFiltered(WorkingData.RatioData[aMass][i].TermA.Raw_Counts, iDwellCount, MinSignalError);
                        if (dThisUnc > dMaxTermA_Unc)
                        {
                            dMaxTermA_Unc = dThisUnc;
                        }
                    }
                }
                if (WorkingData.RatioData[aMass][i].TermB.Raw_Counts != 0)
                {
                    if (Math.Abs(WorkingData.RatioData[aMass][i].TermB.Raw_Counts) <= dMinTermB_Counts)
                    {
                        dMinTermB_Counts = Math.Abs(WorkingData.RatioData[aMass][i].TermB.Raw_Counts);
                        double dThisUnc = LADRlib.MathLib.UncertaintyModels.IncludingZero.PoissonPercentFiltered(WorkingData.RatioData[aMass][i].TermB.Raw_Counts, iDwellCount, MinSignalError);
                        if (dThisUnc > dMaxTermB_Unc)
                        {
                            dMaxTermB_Unc = dThisUnc;
                        }
                    }
                }
            }




            // Second pass: skips the same points as the first pass, so every list gets exactly one
            // entry per in-period point, in time order.
            for (int i = 0; i < WorkingData.RatioData[aMass].Count; i++)
            {
                if (WorkingTP.Contains(WorkingData.RatioData[aMass][i].TimePoint) == false)
                {
                    continue;
                }
                // TheISPoint holds raw ratio point i. Its RatioCPS is the divisor in the
                // uncertainty conversion below.
                NormDataPoint TheISPoint = WorkingData.RatioData[aMass][i];

                TimePointsIonCountingData.Add(WorkingData.RatioData[aMass][i].TimePoint);
                RatioAContent.Add(WorkingData.RatioData[aMass][i].RatioCPS);
                AllAverageCpsData.Add(WorkingData.SmoothedRatioData[aMass][i].RatioCPS);


                double dATempCounts = 0;
                double dATempUnc = 0;
                // A zero count is replaced by the term's minimum non-zero count and the
                // uncertainty from the first pass, so the count ratio below does not divide by
                // zero.
                if (WorkingData.RatioData[aMass][i].TermA.Raw_Counts == 0)
                {
                    dATempUnc = dMaxTermA_Unc;
                    dATempCounts = dMinTermA_Counts;
                }
                else
                {
                    dATempUnc = LADRlib.MathLib.UncertaintyModels.IncludingZero.PoissonPercentFiltered(WorkingData.RatioData[aMass][i].TermA.Raw_Counts, iDwellCount, MinSignalError);
                    dATempCounts = WorkingData.RatioData[aMass][i].TermA.Raw_Counts;
                }

                double dBTempCounts = 0;
                double dBTempUnc = 0;
                if (WorkingData.RatioData[aMass][i].TermB.Raw_Counts == 0)
                {
                    dBTempUnc = dMaxTermB_Unc;
                    dBTempCounts = dMinTermB_Counts;
                }
                else
                {
                    dBTempUnc = LADRlib.MathLib.UncertaintyModels.IncludingZero.PoissonPercentFiltered(WorkingData.RatioData[aMass][i].TermB.Raw_Counts, iDwellCount, MinSignalError);
                    dBTempCounts = WorkingData.RatioData[aMass][i].TermB.Raw_Counts;
                }
                // The percentage uncertainties of the two terms are added in quadrature; for
                // example, 3% and 4% give 5%.
                double dThisPoissonUnc = Math.Sqrt(Math.Pow(dATempUnc, 2) + Math.Pow(dBTempUnc, 2));

                // The percentage is applied to the count ratio and re-expressed against RatioCPS.
                // For example, 5%, a count ratio of 2 and RatioCPS 4 give 0.05 × 2 / 4 × 100 =
                // 2.5. A RatioCPS of 0 gives an infinite value.
                double dRatioCountsRaw = dATempCounts / dBTempCounts;
                double dActualPoissonCPS_Sigma = ((dThisPoissonUnc / 100) * dRatioCountsRaw) * (1 / TheISPoint.RatioCPS) * 100;
                AllUncertainties.Add(dActualPoissonCPS_Sigma);


                // The theoretical percentage is rescaled from the raw ratio to the cleaned ratio.
                // For example, 2% with raw 10 and cleaned 8 gives 2.5%.
                double dTempUnc = WorkingData.RatioData[aMass][i].GetTheoreticalUncertainty(MinSignalError) / 100 * WorkingData.RatioData[aMass][i].RatioCPS / WorkingData.SmoothedRatioData[aMass][i].RatioCPS * 100;
                AllTheoreticalUncertainties.Add(dTempUnc);


            }


            // Packs the options read above into the settings object the search expects, one field
            // per option.
            FindCleanSignalSettings CleanSettings = new FindCleanSignalSettings();
            CleanSettings.MinTimeperiodToWorkOnDuration_s = MinDataHalfInterval;
            CleanSettings.MinTimeperiodToWorkOnDataPoints = MinDataPointTimePeriod;
            CleanSettings.MinInclusionDuration_s = MinimumInclusionInterval;
            CleanSettings.MinInclusionDataPoints = MinInclusionDataPoints;
            CleanSettings.MinCleanSignalDuration_s = MinimumCleanInterval;
            CleanSettings.MinCleanSignalDataPoints = MinCleanDataPoints;
            CleanSettings.NumStdDevToAccept = HighestAcceptedStdDev;
            CleanSettings.MaxInclusionDensity = MaxInclusionDensity;
            CleanSettings.AllowedPullback_pc = PullbackPercent;
            CleanSettings.PullbackFactor_pc = PullbackFactor;
            CleanSettings.VisualChangeFactor_pc = VisualChangeFactor;

            // The clean and inclusion ranges returned here are what RunAAS_Stage2 combines across
            // masses. After this call, the method returns true with an empty message.
            ChosenIntervals = AASProcessing.FindCleanSample(TimePointsIonCountingData, RatioAContent, AllAverageCpsData, AllUncertainties, AllTheoreticalUncertainties, WorkingTP, CleanSettings, NormalizeData);

            ErrorMessage = "";
            return true;
        }

    }
}
