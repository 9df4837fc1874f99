using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LADRlib.MathLib;
using LADRlib.Plotting;

namespace LADRlib.Processing.AAS
{
    #region SINGLE-ELEMENT PROCESSING............

    /// <summary>
    /// Record of how each reduction stage narrowed one sample's time periods. SourceTPs holds
    /// clones of the sample's periods, so later edits to the originals do not reach the record, and
    /// RunRecords holds one entry per run.
    /// </summary>
    [Serializable]
    public class AASDebug_SampleRecord_v1
    {
        /// <summary>
        /// Hash of the reduction QS that was applied to this sample (for comparison to the one currently in use).
        /// </summary>
        public string SourceALEHash = "";
        /// <summary>
        /// All the TimePeriods in the original data record.
        /// </summary>
        public List<TimePeriod> SourceTPs = new List<TimePeriod>();

        /// <summary>
        /// A list of run records for different elements.
        /// </summary>
        public List<AASDebug_RunRecord_v1> RunRecords = new List<AASDebug_RunRecord_v1>();
        /// <summary>
        /// Blank constructor for (de)serialization.
        /// </summary>
        public AASDebug_SampleRecord_v1()
        {

        }
        /// <summary>
        /// Make a new record with the given source hash and sample TPs (cloned).
        /// </summary>
        /// <param name="AnalHash"></param>
        /// <param name="_SourceTPs"></param>
        public AASDebug_SampleRecord_v1(string AnalHash, List<TimePeriod> _SourceTPs)
        {
            // The hash is stored as given so it can be compared to the hash of the reduction QS
            // currently in use.
            SourceALEHash = AnalHash;
            SourceTPs = new List<TimePeriod>();
            // This throws if _SourceTPs is null; only the clone path further down checks for null.
            foreach (TimePeriod tp in _SourceTPs)
            {
                SourceTPs.Add(tp.Clone());
            }

        }

        /// <summary>
        /// Create a clone of this object. SourceALEHash is copied as is (not cloned).
        /// </summary>
        /// <returns></returns>
        public AASDebug_SampleRecord_v1 Clone()
        {
            // The parameterless constructor starts with empty lists, so a null SourceTPs on this
            // object stays empty in the clone rather than null.
            AASDebug_SampleRecord_v1 clone = new AASDebug_SampleRecord_v1();
            clone.SourceALEHash = this.SourceALEHash;
            if (SourceTPs != null)
            {
                clone.SourceTPs = new List<TimePeriod>();
                foreach (TimePeriod tp in this.SourceTPs)
                {
                    clone.SourceTPs.Add(tp.Clone());
                }
            }
            // RunRecords is not checked for null here, unlike SourceTPs above.
            foreach (AASDebug_RunRecord_v1 rec in RunRecords)
            {
                clone.RunRecords.Add(rec.Clone());
            }
            return clone;
        }
        /// <summary>
        /// Convenience function to return the Total TP.
        /// </summary>
        /// <returns></returns>
        public TimePeriod GetTotalSourceTP()
        {
            // Returns null rather than an empty period when there is nothing recorded, so callers
            // must check the result.
            if(SourceTPs == null || SourceTPs.Count <= 0)
            {
                return null;
            }

            // A single period is returned as the stored instance, not a copy, so changes made by
            // the caller affect this record.
            if(SourceTPs.Count == 1)
            {
                return SourceTPs[0];
            }

            //Otherwise...
            List<double> TPValues = new List<double>();
            // The span runs from the earliest start to the latest end across all periods, and any
            // gaps between them are ignored. For example, 2–5 and 8–12 give 2–12.
            foreach(TimePeriod tp in SourceTPs)
            {
                TPValues.Add(tp.StartTime);
                TPValues.Add(tp.EndTime);
            }
            // This always builds a new object, unlike the single-period case above.
            return new TimePeriod(TPValues.Min(), TPValues.Max());
        }

        /// <summary>
        /// Returns a collection of TimePeriods representing all the major-element source periods as left by
        /// their respective analyses. If not null/empty, is used to filter results to the reduction QS specified.
        /// </summary>
        /// <param name="QSname"></param>
        /// <returns></returns>
        public List<TimePeriod> GetAfterMajorElements(String QSname)
        {
            List<TimePeriod> Result = new List<TimePeriod>();
            // A null or empty QSname collects every run, so periods from several runs can be
            // listed together and may repeat or overlap.
            foreach (AASDebug_RunRecord_v1 rec in this.RunRecords)
            {
                if(String.IsNullOrEmpty(QSname) || QSname == rec.QSname)
                {
                    // The stored periods are added without cloning, so the caller shares them with
                    // this record.
                    Result.AddRange(rec.AfterMajorElements);
                }
            }
            return Result;
        }
        /// <summary>
        /// Returns a collection of TimePeriods representing all the composition source periods as left by
        /// their respective analyses. If not null/empty, is used to filter results to the reduction QS specified.
        /// </summary>
        /// <param name="QSname"></param>
        /// <returns></returns>
        public List<TimePeriod> GetAfterComposition(String QSname)
        {
            List<TimePeriod> Result = new List<TimePeriod>();
            foreach (AASDebug_RunRecord_v1 rec in this.RunRecords)
            {
                if (String.IsNullOrEmpty(QSname) || QSname == rec.QSname)
                {
                    Result.AddRange(rec.AfterComposition);
                }
            }
            return Result;
        }
        /// <summary>
        /// Returns a collection of TimePeriods representing all the trace-element source periods as left by
        /// their respective analyses. If not null/empty, is used to filter results to the reduction QS specified.
        /// </summary>
        /// <param name="QSname"></param>
        /// <returns></returns>
        public List<TimePeriod> GetAfterTraceElements(String QSname)
        {
            List<TimePeriod> Result = new List<TimePeriod>();
            foreach (AASDebug_RunRecord_v1 rec in this.RunRecords)
            {
                if (String.IsNullOrEmpty(QSname) || QSname == rec.QSname)
                {
                    Result.AddRange(rec.AfterTraceElements);
                }
            }
            return Result;
        }
    }

    /// <summary>
    /// The periods are kept in stage order: Start, then AfterMajorElements (stage 1),
    /// AfterComposition (stage 2), then AfterTraceElements (stage 3). Each stage holds either its
    /// own result or the periods carried over from the stage before.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Record object to store results from one set of CF runs.
    /// </summary>
    public class AASDebug_RunRecord_v1
    {
        /// <summary>
        /// Reference name of the reduction QS.
        /// </summary>
        public String QSname;
        /// <summary>
        /// Starting points for this sequence (always available; where it all started).
        /// </summary>
        public List<TimePeriod> Start;
        /// <summary>
        /// InterferenceFiltering result (or carry-over).
        /// </summary>
        public List<TimePeriod> AfterMajorElements;
        /// <summary>
        /// Intensity Composition result (or carry-over).
        /// </summary>
        public List<TimePeriod> AfterComposition;
        /// <summary>
        /// TraceElementCleanup result (or carry-over).
        /// </summary>
        public List<TimePeriod> AfterTraceElements;
        /// <summary>
        /// List of composition failures.
        /// </summary>
        public List<AASDebug_CompositionFailureReport_v1> CompFailures;

        /// <summary>
        /// The trace-element results used for chart notes. They stay null until
        /// SetTraceElementResults is called, and while either is null the stage-1 notes are used
        /// instead.
        /// </summary>
        public List<TimePeriod> TraceElementCleanSignals;
        public List<TimePeriod> TraceElementInclusions;

        /// <summary>
        /// Return true if the analysis had any effect on the starting TPs.
        /// </summary>
        /// <returns></returns>
        public bool AnyChange()
        {
            // A record with no starting periods counts as unchanged, whatever the later stages
            // hold.
            if(this.Start == null || this.Start.Count <= 0)
            {
                return false;
            }
            // Only the first and last stages are compared, so a period removed by one stage and
            // restored by a later one does not count as a change.
            return !TimePeriodInteractions.Compare(this.Start, this.AfterTraceElements);
        }

        /// <summary>
        /// Make a clone of this object.
        /// </summary>
        public AASDebug_RunRecord_v1 Clone()
        {
            // Every list field is deep-cloned, and a null source becomes an empty list. A clone
            // therefore never has null lists, even though the original can.
            AASDebug_RunRecord_v1 Clone = new AASDebug_RunRecord_v1();
            Clone.QSname = this.QSname;
            Clone.Start = new List<TimePeriod>();
            if (Start != null)
            {
                foreach (TimePeriod tp in this.Start)
                {
                    Clone.Start.Add(tp.Clone());
                }
            }
            Clone.AfterMajorElements = new List<TimePeriod>();
            if (AfterMajorElements != null)
            {
                foreach (TimePeriod tp in this.AfterMajorElements)
                {
                    Clone.AfterMajorElements.Add(tp.Clone());
                }
            }
            Clone.AfterComposition = new List<TimePeriod>();
            if (AfterComposition != null)
            {
                foreach (TimePeriod tp in this.AfterComposition)
                {
                    Clone.AfterComposition.Add(tp.Clone());
                }
            }
            Clone.AfterTraceElements = new List<TimePeriod>();
            if (AfterTraceElements != null)
            {
                foreach (TimePeriod tp in this.AfterTraceElements)
                {
                    Clone.AfterTraceElements.Add(tp.Clone());
                }
            }
            Clone.CompFailures = new List<AASDebug_CompositionFailureReport_v1>();
            if (CompFailures != null)
            {
                foreach (AASDebug_CompositionFailureReport_v1 rec in this.CompFailures)
                {
                    Clone.CompFailures.Add(rec.Clone());
                }
            }

            // After cloning, both lists are non-null, so GetChartAnnotations on the clone takes
            // the stage-3 branch rather than the stage-1 branch the original may have used.
            Clone.TraceElementCleanSignals = new List<TimePeriod>();
            if(TraceElementCleanSignals != null)
            {
                foreach (TimePeriod tp in this.TraceElementCleanSignals)
                {
                    Clone.TraceElementCleanSignals.Add(tp.Clone());
                }
            }
            Clone.TraceElementInclusions = new List<TimePeriod>();
            if(TraceElementInclusions != null)
            {
                foreach (TimePeriod tp in this.TraceElementInclusions)
                {
                    Clone.TraceElementInclusions.Add(tp.Clone());
                }
            }

            return Clone;
        }

        /// <summary>
        /// Blank constructor for (de)serialization.
        /// </summary>
        public AASDebug_RunRecord_v1()
        {

        }
        /// <summary>
        /// Make a new record with the QS name and starting TPs. Will not clone any other values (e.g. the AfterX TPs)
        /// but will clone the start list.
        /// </summary>
        /// <param name="_QS"></param>
        /// <param name="StartingTPs"></param>
        public AASDebug_RunRecord_v1(String _QS, List<TimePeriod> StartingTPs)
        {
            // The three stage-result lists start empty rather than null, so the Set methods and
            // the set arithmetic in GetHilightTimePeriods can work on them right away.
            this.QSname = _QS;

            this.Start = new List<TimePeriod>();
            this.AfterMajorElements = new List<TimePeriod>();
            this.AfterComposition = new List<TimePeriod>();
            this.AfterTraceElements = new List<TimePeriod>();

            // Start is cloned, so the caller can keep changing its working list without affecting
            // this record.
            CloneList(StartingTPs, ref this.Start);

        }
        /// <summary>
        /// Sets the results of interference filtering, which are stored as AfterMajorElements result.
        /// </summary>
        /// <param name="WorkingTPs"></param>
        public void SetAfterMajorElements(List<TimePeriod> WorkingTPs)
        {
            // Each Set call replaces the earlier contents instead of adding to them.
            CloneList(WorkingTPs, ref this.AfterMajorElements);
        }
        public void SetAfterComposition(List<TimePeriod> WorkingTPs)
        {
            CloneList(WorkingTPs, ref this.AfterComposition);
        }
        /// <summary>
        /// Sets the results of trace-element cleanup, which are stored as AfterTraceElements result.
        /// </summary>
        /// <param name="WorkingTPs"></param>
        public void SetAfterTraceElements(List<TimePeriod> WorkingTPs)
        {
            CloneList(WorkingTPs, ref this.AfterTraceElements);
        }
        /// <summary>
        /// Sets TargetList to be a clone of SourceList, or an empty list if SourceList is null.
        /// </summary>
        /// <param name="SourceList"></param>
        /// <param name="TargetList"></param>
        private void CloneList(List<TimePeriod> SourceList, ref List<TimePeriod> TargetList)
        {
            // The list is cleared in place when it already exists, so any other reference to the
            // old list sees it emptied.
            if (TargetList == null)
            {
                TargetList = new List<TimePeriod>();
            }
            else
            {
                TargetList.Clear();
            }
            if(SourceList != null)
            {
                foreach (TimePeriod tp in SourceList)
                {
                    TargetList.Add(tp.Clone());
                }
            }
        }
        /// <summary>
        /// Records a report at a particular TP.
        /// </summary>
        /// <param name="TP"></param>
        public void AddCompFailure(TimePeriod TP, String Report)
        {
            // The list is created lazily because it stays null after the parameterless
            // constructor.
            if(this.CompFailures == null)
            {
                this.CompFailures = new List<AASDebug_CompositionFailureReport_v1>();
            }
            this.CompFailures.Add(new AASDebug_CompositionFailureReport_v1(TP, Report));
        }

        //Lists of TPs to highlight on a plot (Chart plug-in).
        public void GetHilightTimePeriods(out List<TimePeriod> NewTPs, out List<Color> NewCols, out List<LADRlib.Plotting.CustomFillStyles.FillStyle> NewFills)
        {
            // The three out lists are parallel: item i of the colours and fills belongs to item i
            // of the periods.
            NewTPs = new List<TimePeriod>();
            NewCols = new List<Color>();
            NewFills = new List<CustomFillStyles.FillStyle>();

            // Each NOT gives the periods present before a stage and gone after it, so every
            // removed period is coloured by the stage that removed it.
            List<TimePeriod> BeforeInterferenceFiltering = TimePeriodInteractions.NOT(this.Start, this.AfterMajorElements);
            List<TimePeriod> BeforeIntensityComposition = TimePeriodInteractions.NOT(this.AfterMajorElements, this.AfterComposition);
            List<TimePeriod> BeforeTEprocessing = TimePeriodInteractions.NOT(this.AfterComposition, this.AfterTraceElements);

            foreach(TimePeriod tp in BeforeInterferenceFiltering)
            {
                NewTPs.Add(tp);
                NewCols.Add(AASHelpers.GetExcludedByStage1Colour());
                NewFills.Add(AASHelpers.GetExcludedByStage1Fill());
            }
            foreach (TimePeriod tp in BeforeIntensityComposition)
            {
                NewTPs.Add(tp);
                NewCols.Add(AASHelpers.GetExcludedByStage2Colour());
                NewFills.Add(AASHelpers.GetExcludedByStage2Fill());
            }
            foreach (TimePeriod tp in BeforeTEprocessing)
            {
                NewTPs.Add(tp);
                NewCols.Add(AASHelpers.GetExcludedByStage3Colour());
                NewFills.Add(AASHelpers.GetExcludedByStage3Fill());
            }
            // The periods that survive all stages are added last. This throws if
            // AfterTraceElements is null, which can only happen for a record made with the
            // parameterless constructor and never set.
            foreach (TimePeriod tp in this.AfterTraceElements)
            {
                NewTPs.Add(tp);
                NewCols.Add(AASHelpers.GetSelectedIntervalColor());
                NewFills.Add(AASHelpers.GetSelectedIntervalFill());
            }
        }

        /// <summary>
        /// Produce a list of chart annotations based on the composition failures recorded.
        /// </summary>
        /// <param name="ChartDisplayPeriod"></param>
        /// <returns></returns>
        public List<Tuple<double, String, String>> GetChartAnnotations(TimePeriod ChartDisplayPeriod)
        {
            // Each tuple holds the chart position (the period midpoint), a short label, and a
            // longer text.
            List<Tuple<double, String, String>> Result = new List<Tuple<double, string, string>>();
            if(this.CompFailures != null)
            {
                foreach(AASDebug_CompositionFailureReport_v1 Fail in this.CompFailures)
                {
                    // Failures without text are skipped, and so are failures whose period is not
                    // within the displayed range.
                    if(!String.IsNullOrEmpty(Fail.Report) && ChartDisplayPeriod.Contains(Fail.TP))
                    {
                        Result.Add(new Tuple<double, string, string>(Fail.TP.MidPoint, "[?]", Fail.Report));
                    }
                }
            }
            if(AfterTraceElements != null)
            {
                // Having both lists set is taken to mean the trace-element stage ran.
                if(TraceElementCleanSignals != null && TraceElementInclusions != null)
                {
                    foreach(TimePeriod tp in AfterTraceElements)
                    {
                        if (ChartDisplayPeriod.Contains(tp))
                        {
                            // A period in both lists gets only the inclusion label, and a period
                            // in neither gets no note at all.
                            if (IsInclusion(tp))//takes precedence.
                            {
                                Result.Add(new Tuple<double, string, string>(tp.MidPoint, "STG 3.\nINCL.", "")); 
                            }
                            else if (IsCleanSignal(tp))
                            {
                                Result.Add(new Tuple<double, string, string>(tp.MidPoint, "STG 3.\nINCL.\nFREE", ""));
                            }
                        }
                    }
                }
                else//Annotations when not running TE analysis.
                {
                    // When the trace-element results are missing, every surviving period is
                    // labelled as stage 1.
                    foreach(TimePeriod tp in AfterTraceElements)
                    {
                        if(ChartDisplayPeriod.Contains(tp))
                        {
                            Result.Add(new Tuple<double, string, string>(tp.MidPoint, "STG 1.", ""));
                        }
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Returns true if the given TP is in the inclusion list.
        /// </summary>
        /// <param name="aTP"></param>
        /// <returns></returns>
        public bool IsInclusion(TimePeriod aTP)
        {
            // A match depends on TimePeriod.Equals. The list is searched in order, so each check
            // costs time in proportion to the list length.
            if(TraceElementInclusions == null)
            {
                return false;
            }
            for(int i = 0; i < TraceElementInclusions.Count; i++)
            {
                if(TraceElementInclusions[i].Equals(aTP))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Returns true if the given TP is in the clean-signal list.
        /// </summary>
        /// <param name="aTP"></param>
        /// <returns></returns>
        public bool IsCleanSignal(TimePeriod aTP)
        {
            if (TraceElementCleanSignals == null)
            {
                return false;
            }
            for (int i = 0; i < TraceElementCleanSignals.Count; i++)
            {
                if (TraceElementCleanSignals[i].Equals(aTP))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Record the final results of the trace-element cleanup analysis.
        /// </summary>
        /// <param name="CleanSignals"></param>
        /// <param name="Inclusions"></param>
        public void SetTraceElementResults(List<TimePeriod> CleanSignals, List<TimePeriod> Inclusions)
        {
            // The two lists are replaced together, which keeps the stage-3 branch of
            // GetChartAnnotations in use once this has been called.
            this.CloneList(CleanSignals, ref this.TraceElementCleanSignals);
            this.CloneList(Inclusions, ref this.TraceElementInclusions);
        }
    }
    #endregion

    /// <summary>
    /// Simple start/end index pair.
    /// </summary>
    internal class Interval
    {
        /// <summary>
        /// Plain index pair. No check is made that Start is not greater than End.
        /// </summary>
        public int Start;
        public int End;
        public Interval(int _Start, int _End)
        {
            Start = _Start;
            End = _End;
        }
    }

    /// <summary>
    /// Index window around a midpoint, clipped to the range 0 to MaxLength - 1.
    /// </summary>
    internal class RSDWindow
    {
        public int Start;
        public int End;
        public RSDWindow(int Midpoint, int Width, int MaxLength)
        {
            // With an odd width the window is centred: a midpoint of 10 and width of 5 gives 8 to
            // 12. With an even width one index is dropped at the end: a width of 4 gives 8 to
            // 11, which is 4 indices.
            int StartIndex = Midpoint - System.Convert.ToInt32(System.Math.Floor(Width / 2d));
            int EndIndex = Midpoint + System.Convert.ToInt32(System.Math.Floor(Width / 2d));
            if (Width % 2 == 0)
            {
                EndIndex--;
            }
            // Clipping at either edge shrinks the window instead of shifting it. With a midpoint
            // of 1 and width of 5, the window is 0 to 3.
            if (StartIndex < 0)
            {
                StartIndex = 0;
            }
            // When MaxLength is 0 this gives an End of -1, below Start.
            if (EndIndex > MaxLength - 1)
            {
                EndIndex = MaxLength - 1;
            }
            Start = StartIndex;
            End = EndIndex;
        }
    }
}
