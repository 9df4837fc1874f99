/*
 * Holds a project's logbook: the list of entries, header values, format and the index of the last
 * viewed entry, along with queries over them. Filters by type, reference-material name and laser
 * parameters scan the whole list. GetSampleAhead, GetSampleBehind, GetSampleBreakPoints and the
 * index navigation methods give the nearest or neighbouring samples only while the list is in time
 * order, which Sort establishes through LogBookEntry.CompareTo. Two caches, a period-to-entry
 * lookup used by GetContainingSample and the list of sample types, share one lock and are not
 * refreshed when Log changes, so ClearCaches or Reset must follow any edit. GetContainingSample
 * and IntersectsAnySample search in parallel through Util.Parallel.ParallelFor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Serialization;

using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.SRM;
using LADRlib.Util;

namespace LADRlib.LogBook
{
    [Serializable]
    public class ProjectLogBook
    {
        /// <summary>
        /// Index into Log; it becomes -1 when LastViewedLogBookSample is set to an entry that is
        /// not in Log, because List.IndexOf returns -1 for a miss.
        /// </summary>
        public int LastViewedLogBookSampleIndex;

        public LogBookFormatType Format;

        /// <summary>
        /// The getter range-checks the stored index and returns null for -1, for any index past the
        /// end and for an empty log.
        /// </summary>
        [XmlIgnore]
        public LogBookEntry LastViewedLogBookSample
        {
            get
            {
                if (Log.Count > 0 && LastViewedLogBookSampleIndex >= 0 && LastViewedLogBookSampleIndex < Log.Count)
                {
                    return Log[LastViewedLogBookSampleIndex];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                LastViewedLogBookSampleIndex = Log.IndexOf(value);
            }
        }

        public SerializableDictionary HeaderValues = new SerializableDictionary();

        public List<LogBookEntry> Log = new List<LogBookEntry>();

        /// <summary>
        /// Serialises access to both caches and to Sort; the other queries read Log without taking
        /// it.
        /// </summary>
        readonly object LockingObject = new object();

        /// <summary>
        /// Maps a searched period to the entry found for it, including null for a miss, so a miss
        /// stays cached until ClearCaches even if a matching entry is added later.
        /// </summary>
        Dictionary<TimePeriod, LogBookEntry> Cache_LookupDictionary = new Dictionary<TimePeriod, LogBookEntry>();

        /// <summary>
        /// The distinct sample types of all entries, built on demand by GetAllSampleTypes; null
        /// means it has not been built yet.
        /// </summary>
        private List<SampleType> _Cache_TypesInProject;

        public ProjectLogBook()
        {

        }

        /// <summary>
        /// Copies every entry through LogBookEntry.Clone and copies the type cache as a new list,
        /// but starts with an empty lookup cache, since cached lookups would otherwise return
        /// entries of the original logbook.
        /// </summary>
        public ProjectLogBook Clone()
        {
            ProjectLogBook New = new ProjectLogBook();

            New.LastViewedLogBookSampleIndex = LastViewedLogBookSampleIndex;

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];

                New.Log.Add(Entry.Clone());
            }

            New.HeaderValues = HeaderValues.Clone();

            New.Format = Format;

            if(_Cache_TypesInProject != null)
            {
                New._Cache_TypesInProject = new List<SampleType>(_Cache_TypesInProject);
            }

            return New;
        }

        /// <summary>
        /// Empties entries, headers and both caches and sets the format to Unknown;
        /// LastViewedLogBookSampleIndex keeps its value, and the getter returns null while Log is
        /// empty.
        /// </summary>
        public void Reset()
        {
            Log.Clear();
            HeaderValues.Clear();
            Format = LogBookFormatType.Unknown;
            ClearCaches();
        }

        /// <summary>
        /// Orders entries by time span through LogBookEntry.CompareTo; the time-based lookups and
        /// the navigation methods here depend on this order.
        /// </summary>
        public void Sort()
        {
            lock (LockingObject)
            {
                Log.Sort();
            }
        }

        public void ClearCaches()
        {
            lock (LockingObject)
            {
                Cache_LookupDictionary.Clear();
                _Cache_TypesInProject = null;
            }
        }

        /// <summary>
        /// Returns entries that pass three filters in turn: any of the requested types, with no
        /// type filter when Types is null or empty; the reference-material name compared without
        /// regard to case, skipped when SRMname is null or empty; and LaserParams.CompareTo against
        /// Params under ParamsMask.
        /// </summary>
        public List<LogBookEntry> GetAllEntries(List<SampleType> Types, LaserParams Params, LaserParamsMask ParamsMask, string SRMname)
        {
            if (Types == null)
            {
                Types = new List<SampleType>();
            }
            // A null Params is replaced by default parameters and a null mask by a fresh mask
            // after MatchNone, so the laser comparison always has both arguments.
            if (Params == null)
            {
                Params = new LaserParams();
            }
            if (ParamsMask == null)
            {
                ParamsMask = new LaserParamsMask();
                ParamsMask.MatchNone();
            }

            List<LogBookEntry> Results = new List<LogBookEntry>();

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];

                if (Types.Count > 0)
                {
                    if (Entry.LogBookEntryType.IsA(Types) == false)
                    {
                        continue;
                    }
                }
                if (string.IsNullOrEmpty(SRMname) == false)
                {
                    if (Entry.SRMName.ToLowerInvariant() != SRMname.ToLowerInvariant())
                    {
                        continue;
                    }
                }

                if (Entry.LaserParameters.CompareTo(Params, ParamsMask) == true)
                {
                    Results.Add(Entry);
                }
            }

            return Results;
        }

        /// <summary>
        /// Collects one cloned LaserParams for each distinct setting, judged by CompareTo under
        /// ParamsMask, among entries that pass the type filter, the reference-material filter and
        /// an overlap test against WorkingTimeperiods. WorkingTimeperiods must not be null, and an
        /// empty list means nothing is collected.
        /// </summary>
        public List<LaserParams> GetUniqueLaserParams(List<SampleType> Types, LaserParamsMask ParamsMask, List<string> SRMs, List<TimePeriod> WorkingTimeperiods)
        {
            if (Types == null)
            {
                Types = new List<SampleType>();
            }
            if (ParamsMask == null)
            {
                ParamsMask = new LaserParamsMask();
                ParamsMask.MatchNone();
            }

            List<LaserParams> Results = new List<LaserParams>();

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];

                if (Types.Count > 0)
                {
                    if (Entry.LogBookEntryType.IsA(Types) == false)
                    {
                        continue;
                    }
                }

                // The reference-material filter only applies to entries that carry a name, and
                // only when SRMs is given: unnamed entries always pass, and a named entry passes
                // if it matches any non-empty name in SRMs, ignoring case.
                if (string.IsNullOrEmpty(Entry.SRMName) == false)
                {
                    if (SRMs != null)
                    {
                        bool SRMfound = false;
                        foreach (string SRMname in SRMs)
                        {
                            if (string.IsNullOrEmpty(SRMname) == false)
                            {
                                if (Entry.SRMName.ToLowerInvariant() == SRMname.ToLowerInvariant())
                                {
                                    SRMfound = true;
                                    break;
                                }
                            }
                        }
                        if (SRMfound == false)
                        {
                            continue;
                        }
                    }
                }

                // The overlap search tries the period with the same index as the entry first, then
                // ten indexes either side, then a scan from the start that stops once a period
                // begins after the entry ends. For entry 3 among 50 periods it tests 3, then 1, 2
                // and 4 to 13, then 0 and 14 onward.
                if (WorkingTimeperiods.Count > 0)
                {
                    // Records the indexes already tested so the later passes do not test them
                    // again.
                    HashSet<int> VisitedTimePeriods = new HashSet<int>();

                    bool Intersected = false;

                    if (i < WorkingTimeperiods.Count)
                    {
                        if (Entry.SampleSpan.Intersects(WorkingTimeperiods[i]))
                        {
                            Intersected = true;
                        }
                    }
                    if (!Intersected)
                    {
                        VisitedTimePeriods.Add(i);

                        for (int j = i - 10; j <= i + 10; j++)
                        {
                            if (VisitedTimePeriods.Contains(j))
                            {
                                continue;
                            }

                            // Indexes of zero and below are skipped in the window, which leaves
                            // index 0 for the final scan.
                            if (j <= 0)
                            {
                                continue;
                            }
                            VisitedTimePeriods.Add(j);
                            if (j >= WorkingTimeperiods.Count)
                            {
                                break;
                            }

                            if (Entry.SampleSpan.Intersects(WorkingTimeperiods[j]))
                            {
                                Intersected = true;
                                break;
                            }
                        }
                        if (!Intersected)
                        {
                            for (int j = 0; j < WorkingTimeperiods.Count; j++)
                            {
                                if (VisitedTimePeriods.Contains(j))
                                {
                                    continue;
                                }
                                VisitedTimePeriods.Add(j);

                                if (Entry.SampleSpan.Intersects(WorkingTimeperiods[j]))
                                {
                                    Intersected = true;
                                    break;
                                }

                                // This early stop takes WorkingTimeperiods to be ordered by start
                                // time: once a period starts after the entry ends, the later
                                // periods are not tested.
                                if (WorkingTimeperiods[j].StartTime > Entry.SampleSpan.EndTime)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // An overlapping entry adds its parameters only if no collected set already
                    // compares equal under the mask; a clone is stored so that Clear below leaves
                    // the entry's own parameters untouched.
                    if (Intersected)
                    {
                        bool alreadyExists = false;
                        foreach (LaserParams P in Results)
                        {
                            if (P.CompareTo(Entry.LaserParameters, ParamsMask) == true)
                            {
                                alreadyExists = true;
                                break;
                            }
                        }
                        if (alreadyExists == false)
                        {
                            Results.Add(Entry.LaserParameters.Clone());
                        }
                    }
                }
            }

            // Every collected clone is passed to Clear with the same mask before the list is
            // returned.
            foreach (LaserParams P in Results)
            {
                P.Clear(ParamsMask);
            }

            return Results;
        }

        /// <summary>
        /// Gathers each distinct composition element across all entries in order of first
        /// appearance, with duplicates judged by the Isotope's equality.
        /// </summary>
        public List<Chem.Isotope> GetAllCompositionElements()
        {
            List<Chem.Isotope> Masses = new List<Chem.Isotope>();

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];
                if (Entry.Compositions != null)
                {
                    foreach (Composition Comp in Entry.Compositions)
                    {
                        if (Masses.Contains(Comp.Element) == false)
                        {
                            Masses.Add(Comp.Element);
                        }
                    }
                }
            }

            return Masses;
        }

        public bool ContainsAny(SampleType TypeOfSamples)
        {
            return ContainsAny(new List<SampleType>() { TypeOfSamples });
        }

        /// <summary>
        /// Returns true at the first entry whose type list reports IsA for the given types, and
        /// false for an empty log.
        /// </summary>
        public bool ContainsAny(List<SampleType> TypeOfSamples)
        {
            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.LogBookEntryType.IsA(TypeOfSamples))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the distinct types once, in order of first appearance, and keeps them until
        /// ClearCaches; the cached list itself is returned, so a caller that edits it changes the
        /// cache.
        /// </summary>
        public List<SampleType> GetAllSampleTypes()
        {
            lock (LockingObject)
            {
                if (_Cache_TypesInProject != null)
                {
                    return _Cache_TypesInProject;
                }

                List<SampleType> Types = new List<SampleType>();

                foreach (LogBookEntry Sample in Log)
                {
                    foreach (SampleType T in Sample.LogBookEntryType.SampleTypes)
                    {
                        if (Types.Contains(T) == false)
                        {
                            Types.Add(T);
                        }
                    }
                }

                _Cache_TypesInProject = Types;

                return Types;
            }
        }

        /// <summary>
        /// Compares the name exactly, including case, unlike the case-insensitive filters above;
        /// ContainsSecondarySRM does the same for secondary reference materials.
        /// </summary>
        public bool ContainsCalibrationRM(string SRMname)
        {
            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                {
                    if (Sample.SRMName == SRMname)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the distinct, non-empty names of calibration standards in order of first
        /// appearance.
        /// </summary>
        public List<string> GetAllCalibationStandards()
        {
            List<string> SRMnames = new List<string>();

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                {
                    if (Sample.SRMName != null && Sample.SRMName != "" && !SRMnames.Contains(Sample.SRMName))
                    {
                        SRMnames.Add(Sample.SRMName);
                    }
                }
            }

            return SRMnames;
        }

        /// <summary>
        /// Merges calibration and secondary names, calibration names first, and drops any name
        /// already present, so a material used in both roles appears once.
        /// </summary>
        public List<string> GetAllStandards()
        {
            List<string> SRMnames = new List<string>();

            foreach (string N in GetAllCalibationStandards())
            {
                if (SRMnames.Contains(N) == false)
                {
                    SRMnames.Add(N);
                }                
            }

            foreach (string N in GetAllSecondaryStandards())
            {
                if (SRMnames.Contains(N) == false)
                {
                    SRMnames.Add(N);
                }
            }

            return SRMnames;
        }

        public bool ContainsSecondarySRM(string SRMname)
        {
            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];
                if (Sample.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial))
                {
                    if (Sample.SRMName == SRMname)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the distinct, non-empty names of secondary reference materials in order of first
        /// appearance.
        /// </summary>
        public List<string> GetAllSecondaryStandards()
        {
            List<string> SRMnames = new List<string>();

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];
                if (Sample.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial))
                {
                    if (Sample.SRMName != null && Sample.SRMName != "" && !SRMnames.Contains(Sample.SRMName))
                    {
                        SRMnames.Add(Sample.SRMName);
                    }
                }
            }

            return SRMnames;
        }

        /// <summary>
        /// A logbook counts as valid only when it holds at least one entry typed as a calibration
        /// standard, so an empty log is invalid.
        /// </summary>
        public bool IsLogbookValid()
        {
            if (Log.Count < 1)
            {
                return false;
            }

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gives one point between each pair of neighbouring entries, halfway from the end of the
        /// first to the start of the next: spans ending at 10 and starting at 14 give 12. With zero
        /// or one entry the list is empty, and n entries give n - 1 points in list order.
        /// </summary>
        public List<double> GetSampleBreakPoints()
        {
            if (Log.Count <= 1)
            {
                return new List<double>();
            }

            List<double> Results = new List<double>(Log.Count - 1);

            for (int i = 0; i < Log.Count - 1; i++)
            {
                LogBookEntry SampleA = Log[i];
                LogBookEntry SampleB = Log[i + 1];

                Results.Add((SampleA.SampleSpan.EndTime + SampleB.SampleSpan.StartTime) / 2);
            }

            return Results;
        }

        /// <summary>
        /// Clones each span so that callers can change the returned periods without moving the
        /// entries themselves.
        /// </summary>
        public List<TimePeriod> GetSampleTimePeriods()
        {
            List<TimePeriod> Results = new List<TimePeriod>(Log.Count);

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                Results.Add(Sample.SampleSpan.Clone());
            }

            return Results;
        }

        /// <summary>
        /// Keeps entries whose whole sample span lies inside the given period, as judged by
        /// TimePeriod.Contains.
        /// </summary>
        public List<LogBookEntry> GetSamplesWithinSpan(TimePeriod TimeSpan)
        {
            List<LogBookEntry> Results = new List<LogBookEntry>();

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];

                if (TimeSpan.Contains(Entry.SampleSpan))
                {
                    Results.Add(Entry);
                }
            }

            return Results;
        }

        /// <summary>
        /// Returns the first entry in list order whose span contains the point, or null; unlike
        /// GetContainingSample it uses no cache.
        /// </summary>
        public LogBookEntry GetSampleAtTime(double TimePoint)
        {
            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.SampleSpan.Contains(TimePoint))
                {
                    return Sample;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches with a zero-length period at the point, so it shares the cache of the period
        /// overload.
        /// </summary>
        public LogBookEntry GetContainingSample(double TimePoint)
        {
            return GetContainingSample(new TimePeriod(TimePoint, TimePoint));
        }

        /// <summary>
        /// Reduces several periods to one search period running from the start of the first to the
        /// end of the last after sorting; the caller's list is sorted in place. Null or empty input
        /// gives null.
        /// </summary>
        public LogBookEntry GetContainingSample(List<TimePeriod> TimePeriods)
        {
            if (TimePeriods == null)
            {
                return null;
            }
            if (TimePeriods.Count <= 0)
            {
                return null;
            }

            TimePeriod SearchTimeperiod;

            if (TimePeriods.Count == 1)
            {
                SearchTimeperiod = TimePeriods[0];
            }
            else
            {
                TimePeriods.Sort();

                SearchTimeperiod = new TimePeriod(TimePeriods[0].StartTime, TimePeriods[TimePeriods.Count - 1].EndTime);
            }

            return GetContainingSample(SearchTimeperiod);
        }

        /// <summary>
        /// Checks the cache under the lock; on a miss it scans all entries in parallel for one
        /// whose span contains the period and caches the result, null included. The loop stops at
        /// the first hit any worker finds, so when several entries contain the period any one of
        /// them may be returned.
        /// </summary>
        public LogBookEntry GetContainingSample(TimePeriod Period)
        {
            if (Period == null)
            {
                return null;
            }

            LogBookEntry FoundSample = null;
            lock (LockingObject)
            {
                if (Cache_LookupDictionary.TryGetValue(Period, out FoundSample))
                {
                    return FoundSample;
                }

                // The loop state may be null, so every use of it is checked; once the loop is
                // stopped, the remaining iterations return at once.
                Util.Parallel.ParallelFor(0, Log.Count, (int i, ParallelLoopState state) =>
                {
                    if(state != null)
                    {
                        if(state.IsStopped)
                        {
                            return;
                        }
                    }

                    if (Log[i].SampleSpan.Contains(Period))
                    {
                        FoundSample = Log[i];
                        if (state != null)
                        {
                            state.Stop();
                        }
                    }
                });

                Cache_LookupDictionary.Add(Period, FoundSample);
            }

            return FoundSample;
        }

        /// <summary>
        /// Runs the same parallel search as GetContainingSample but tests overlap instead of
        /// containment, and neither locks nor caches.
        /// </summary>
        public bool IntersectsAnySample(TimePeriod Period)
        {
            if (Period == null)
            {
                return false;
            }

            LogBookEntry FoundSample = null;

            Util.Parallel.ParallelFor(0, Log.Count, (int i, ParallelLoopState state) =>
            {
                if (state != null)
                {
                    if (state.IsStopped)
                    {
                        return;
                    }
                }

                if (Log[i].SampleSpan.Intersects(Period))
                {
                    FoundSample = Log[i];
                    if (state != null)
                    {
                        state.Stop();
                    }
                }
            });

            return (FoundSample != null);
        }

        /// <summary>
        /// Returns the first entry in list order that starts at or after the point; with Log sorted
        /// this is the next sample.
        /// </summary>
        public LogBookEntry GetSampleAhead(double TimePoint)
        {
            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.SampleSpan.StartTime >= TimePoint)
                {
                    return Sample;
                }
            }

            return null;
        }

        /// <summary>
        /// Scans backwards for the last entry that starts at or before the point; with Log sorted
        /// this is the sample in progress or the one before it.
        /// </summary>
        public LogBookEntry GetSampleBehind(double TimePoint)
        {
            for (int i = Log.Count - 1; i >= 0; i--)
            {
                LogBookEntry Sample = Log[i];

                if (Sample.SampleSpan.StartTime <= TimePoint)
                {
                    return Sample;
                }
            }

            return null;
        }

        public List<LogBookEntry> GetNeighbouringSamples(double TimePoint)
        {
            return GetNeighbouringSamples(new TimePeriod(TimePoint, TimePoint));
        }

        /// <summary>
        /// Lists the sample after the period's end first and the one at or before its start second;
        /// for a zero-length period exactly at an entry's start both searches can return that
        /// entry, so it appears twice.
        /// </summary>
        public List<LogBookEntry> GetNeighbouringSamples(TimePeriod TP)
        {
            List<LogBookEntry> Neighbours = new List<LogBookEntry>();

            LogBookEntry NextSample = GetSampleAhead(TP.EndTime);
            if (NextSample != null)
            {
                Neighbours.Add(NextSample);
            }

            LogBookEntry PreviousSample = GetSampleBehind(TP.StartTime);
            if (PreviousSample != null)
            {
                Neighbours.Add(PreviousSample);
            }

            return Neighbours;
        }

        /// <summary>
        /// Each of the four navigation methods returns the Log index of an entry matching any of
        /// the types, or -1 when the types are null or empty or nothing matches.
        /// </summary>
        public int GetFirstEntry(List<SampleType> _NavigationTypes)
        {
            if (_NavigationTypes == null)
            {
                return -1;
            }
            if (_NavigationTypes.Count <= 0)
            {
                return -1;
            }

            bool Found = false;
            int Start;

            for (Start = 0; Start < Log.Count; Start++)
            {
                if (Log[Start].LogBookEntryType.IsA(_NavigationTypes))
                {
                    Found = true;
                    break;
                }
            }

            if (Found)
            {
                return Start;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Searches strictly before Start; a Start of 0 or less gives -1.
        /// </summary>
        public int GetPrevEntry(int Start, List<SampleType> _NavigationTypes)
        {
            if (_NavigationTypes == null)
            {
                return -1;
            }
            if (_NavigationTypes.Count <= 0)
            {
                return -1;
            }

            if (Start <= 0)
            {
                return -1;
            }

            bool Found = false;
            int I;

            for (I = Start - 1; I >= 0; I--)
            {
                if (Log[I].LogBookEntryType.IsA(_NavigationTypes))
                {
                    Found = true;
                    break;
                }
            }

            if (Found)
            {
                return I;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Searches strictly after Start, so a Start of -1 searches from index 0 like
        /// GetFirstEntry, and a Start at or past the last index gives -1.
        /// </summary>
        public int GetNextEntry(int Start, List<SampleType> _NavigationTypes)
        {
            if (_NavigationTypes == null)
            {
                return -1;
            }
            if (_NavigationTypes.Count <= 0)
            {
                return -1;
            }

            if (Start >= Log.Count - 1)
            {
                return -1;
            }

            bool Found = false;
            int I;

            for (I = Start + 1; I < Log.Count; I++)
            {
                if (Log[I].LogBookEntryType.IsA(_NavigationTypes))
                {
                    Found = true;
                    break;
                }
            }

            if (Found)
            {
                return I;
            }
            else
            {
                return -1;
            }
        }

        public int GetLastEntry(List<SampleType> _NavigationTypes)
        {
            if (_NavigationTypes == null)
            {
                return -1;
            }
            if (_NavigationTypes.Count <= 0)
            {
                return -1;
            }

            bool Found = false;
            int Start;

            for (Start = Log.Count - 1; Start >= 0; Start--)
            {
                if (Log[Start].LogBookEntryType.IsA(_NavigationTypes))
                {
                    Found = true;
                    break;
                }
            }

            if (Found)
            {
                return Start;
            }
            else
            {
                return -1;
            }
        }

        public bool AnyMapScans()
        {
            return (GetNumberMapScans() > 0);
        }

        /// <summary>
        /// Counts the entries typed as Map, which AnyMapScans above turns into a yes-or-no answer.
        /// </summary>
        public int GetNumberMapScans()
        {
            int Count = 0;

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];
                if (Entry.LogBookEntryType.IsA(SampleType.Map) == true)
                {
                    Count++;
                }
            }

            return Count;
        }

        /// <summary>
        /// Sums the TotalTimeSpan of map entries and divides by their count, so spans of 4 and 6
        /// give 5; with no map entries it returns 0 instead of dividing by zero.
        /// </summary>
        public double GetAverageMapScanDuration()
        {
            double SumMapScanDuration = 0;
            int Count = 0;

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];
                if (Entry.LogBookEntryType.IsA(SampleType.Map) == true)
                {
                    SumMapScanDuration += Entry.SampleSpan.TotalTimeSpan;
                    Count++;
                }
            }

            if (Count <= 0)
            {
                return 0;
            }

            return (SumMapScanDuration / Count);
        }

        /// <summary>
        /// Starts from 0, so with no map entries, or only zero-length ones, the result is 0.
        /// </summary>
        public double GetLongestMapScanDuration()
        {
            double Longest = 0;

            for (int i = 0; i < Log.Count; i++)
            {
                LogBookEntry Entry = Log[i];
                if (Entry.LogBookEntryType.IsA(SampleType.Map) == true)
                {
                    if (Entry.SampleSpan.TotalTimeSpan > Longest)
                    {
                        Longest = Entry.SampleSpan.TotalTimeSpan;
                    }
                }
            }

            return Longest;
        }
    }
}
