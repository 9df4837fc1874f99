/*
 * Keeps a project's working list of analysis log entries, each with its own integration time
 * periods, plus an optional snapshot list that can be saved and restored later. Every method that
 * adds, removes or edits entries or periods calls TimeperiodsChanged, which drops the cached list
 * of distinct periods that GetAllIntegrationperiods builds lazily. A hash-keyed lookup dictionary
 * is built on demand and rebuilt whenever its size differs from the working list's. The sample and
 * time-position queries walk AnalysisList in list order, so their answers depend on that ordering.
 */
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LADRlib.Analysis
{
    /// <summary>
    /// Only public fields are written by XmlSerializer, so the private period cache and lookup
    /// dictionary are never persisted and start empty after loading.
    /// </summary>
    [Serializable()]
    public class ProjectAnalysis
    {
        /// <summary>
        /// Working list that every query and mutator below reads directly.
        /// </summary>
        public List<AnalysisLogEntry> AnalysisList = new List<AnalysisLogEntry>();
        /// <summary>
        /// Holds -1 after the setter is given an entry that is not in AnalysisList; the getter then
        /// returns null.
        /// </summary>
        public int LastViewedAnalysisLogIndex;
        /// <summary>
        /// A null value means there is no snapshot. Marking the element nullable keeps that null as
        /// an explicit nil element in the XML.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public List<AnalysisLogEntry> BaseAnalysisList;

        /// <summary>
        /// Distinct periods across all entries; null means it must be rebuilt on the next
        /// GetAllIntegrationperiods call.
        /// </summary>
        private List<TimePeriod> CachedMasterList = null;

        /// <summary>
        /// Excluded from XML because only the index is stored; the entry is resolved again from
        /// AnalysisList on read.
        /// </summary>
        [XmlIgnore]
        public AnalysisLogEntry LastViewedAnalysisLogEntry
        {
            // An empty list or an out-of-range index gives null instead of throwing.
            get { return (AnalysisList.Count > 0) && (LastViewedAnalysisLogIndex >= 0) && (LastViewedAnalysisLogIndex < AnalysisList.Count) ? AnalysisList[LastViewedAnalysisLogIndex] : null; }
            set { LastViewedAnalysisLogIndex = AnalysisList.IndexOf(value); }
        }

        /// <summary>
        /// Copies each entry through its own Clone, so edits to the copy leave this object's
        /// entries untouched. A null snapshot stays null, and the cache and lookup dictionary are
        /// left to rebuild on demand.
        /// </summary>
        public ProjectAnalysis Clone()
        {
            ProjectAnalysis aClone = new ProjectAnalysis();
            aClone.LastViewedAnalysisLogIndex = LastViewedAnalysisLogIndex;
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                aClone.AnalysisList.Add(t_ale.Clone());
            }
            if (BaseAnalysisList != null)
            {
                aClone.BaseAnalysisList = new List<AnalysisLogEntry>();
                foreach (AnalysisLogEntry t_ale in BaseAnalysisList)
                {
                    aClone.BaseAnalysisList.Add(t_ale.Clone());
                }
            }
            return aClone;
        }

        /// <summary>
        /// Returns an entry that has a period whose Contains accepts Period, or null if none does.
        /// After a match the callback calls Stop when it has a state, and later callbacks that see
        /// IsStopped return without searching.
        /// </summary>
        public AnalysisLogEntry GetContainingEntry(TimePeriod Period)
        {
            AnalysisLogEntry FoundEntry = null;
            Parallel.ParallelFor(0, AnalysisList.Count,(i, state) => {
                if ((state != null) && (state.IsStopped)) return;
                AnalysisLogEntry t_ale = AnalysisList[i];
                foreach (TimePeriod atp in t_ale.IntegrationPeriods)
                {
                    if (atp.Contains(Period))
                    {
                        FoundEntry = AnalysisList[i];
                        if (state!=null) state.Stop();
                        break;
                    }
                }
            });
            return FoundEntry;
        }

        /// <summary>
        /// Same search over the snapshot list; returns null when no snapshot exists.
        /// </summary>
        public AnalysisLogEntry GetContainingEntryFromBaseList(TimePeriod Period)
        {
            if (BaseAnalysisList == null) { return null; }
            AnalysisLogEntry FoundEntry = null;
            Parallel.ParallelFor(0, BaseAnalysisList.Count, (i, state) => {
                if ((state != null) && (state.IsStopped)) return;
                AnalysisLogEntry t_ale = BaseAnalysisList[i];
                foreach (TimePeriod atp in t_ale.IntegrationPeriods)
                {
                    if (atp.Contains(Period))
                    {
                        FoundEntry = BaseAnalysisList[i];
                        if (state != null) state.Stop();
                        break;
                    }
                }
            });
            return FoundEntry;
        }

        /// <summary>
        /// Counts entries whose QuantSetupName is neither null nor empty.
        /// </summary>
        public int NumQuantifiable()
        {
            int RetCount = 0;
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                if (!string.IsNullOrEmpty(t_ale.QuantSetupName)) { RetCount++; }
            }
            return RetCount;
        }

        /// <summary>
        /// Uses exact string equality, so a null QSName counts only entries with a null name, not
        /// entries with an empty one.
        /// </summary>
        public int NumWithQS(string QSName)
        {
            int RetCount = 0;
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                if (t_ale.QuantSetupName == QSName) { RetCount++; }
            }
            return RetCount;
        }

        /// <summary>
        /// Entries with no setup name are included too: for names "A", "", "B" and QSName "A", the
        /// result holds the first two entries.
        /// </summary>
        public List<AnalysisLogEntry> GetAnalysisListByQS(string QSName)
        {
            List<AnalysisLogEntry> RetVal = new List<AnalysisLogEntry>();
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                if ((t_ale.QuantSetupName == QSName)||(string.IsNullOrEmpty(t_ale.QuantSetupName)))
                {
                    RetVal.Add(t_ale);
                }
            }
            return RetVal;
        }

        public bool Validate(out string ErrorMessage)
        {
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Only entries without a hash get a new one. Existing hashes are kept, so the lookup
        /// dictionary and the result keys built from them still find those entries.
        /// </summary>
        public void SetUniqueHashCodes()
        {
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                if (string.IsNullOrEmpty(t_ale.AnalysisHashCode))
                {
                    t_ale.GenerateHashCode();
                }
            }
        }

        public AnalysisLogEntry GetAnalysisObjectByHash(string Hashcode)
        {
            throw new Exception("Deprecated feature");
        }

        /// <summary>
        /// Distinct, non-empty setup names in the order they first appear.
        /// </summary>
        public List<string> GetAllQuantSetups()
        {
            List<string> RetVal = new List<string>();
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                if ((t_ale.QuantSetupName != null) && (t_ale.QuantSetupName != "") && (!RetVal.Contains(t_ale.QuantSetupName)))
                {
                    RetVal.Add(t_ale.QuantSetupName);
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Returns the cached list object itself, so every caller shares one instance until the
        /// next TimeperiodsChanged. Duplicates are removed with List.Contains, which relies on
        /// TimePeriod's equality.
        /// </summary>
        public List<TimePeriod> GetAllIntegrationperiods()
        {
            if(CachedMasterList != null) { return CachedMasterList; }
            List<TimePeriod> RetVal = new List<TimePeriod>();

            for (int i = 0; i < AnalysisList.Count; i++)
            {
                for (int j = 0; j < AnalysisList[i].IntegrationPeriods.Count; j++)
                {
                    TimePeriod CurrentPeriod = AnalysisList[i].IntegrationPeriods[j];
                    if (!RetVal.Contains(CurrentPeriod))
                    {
                        RetVal.Add(CurrentPeriod);
                    }
                }
            }

            CachedMasterList = RetVal;
            return CachedMasterList;
        }

        /// <summary>
        /// All four list mutators below invalidate the period cache. The lookup dictionary rebuilds
        /// itself when its count no longer matches the list.
        /// </summary>
        public void AddAnalysisLogEntry(AnalysisLogEntry TheAO)
        {
            AnalysisList.Add(TheAO);
            TimeperiodsChanged();
        }

        public void AddAnalysisLogEntries(List<AnalysisLogEntry> NewEntries)
        {
            AnalysisList.AddRange(NewEntries);
            TimeperiodsChanged();
        }

        public void RemoveAnalysisLogEntry(AnalysisLogEntry TheAO)
        {
            AnalysisList.Remove(TheAO);
            TimeperiodsChanged();
        }

        public void Clear()
        {
            AnalysisList.Clear();
            TimeperiodsChanged();
        }

        /// <summary>
        /// Updates matching periods in place through Set, so any other holder of the same
        /// TimePeriod object sees the new value.
        /// </summary>
        public void UpdateIntegrationTimePeriod(AnalysisLogEntry TheAO, TimePeriod OldTP, TimePeriod NewTP)
        {
            for (int i = 0; i < TheAO.IntegrationPeriods.Count; i++)
            {
                if(TheAO.IntegrationPeriods[i] == OldTP)
                {
                    TheAO.IntegrationPeriods[i].Set(NewTP);
                }
            }
            TimeperiodsChanged();
        }

        /// <summary>
        /// Same in-place update, applied to every entry's periods.
        /// </summary>
        public void UpdateIntegrationTimePeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
            for (int i = 0; i < AnalysisList.Count; i++)
            {
                for (int j = 0; j < AnalysisList[i].IntegrationPeriods.Count; j++)
                {
                    if(AnalysisList[i].IntegrationPeriods[j] == OldTP)
                    {
                        AnalysisList[i].IntegrationPeriods[j].Set(NewTP);
                    }
                }
            }
            TimeperiodsChanged();
        }

        /// <summary>
        /// Returns false and adds nothing if NewTP intersects any period already on the entry. A
        /// clone is stored, so later changes to the caller's object do not reach the entry, and the
        /// list is then sorted.
        /// </summary>
        public bool AddIntegrationTimePeriod(AnalysisLogEntry TheAO, TimePeriod NewTP)
        {
            //Check it doesn't overlap another
            foreach (TimePeriod TestTP in TheAO.IntegrationPeriods)
            {
                if(TestTP.Intersects(NewTP))
                {
                    return false;
                }
            }

            TheAO.IntegrationPeriods.Add(NewTP.Clone());
            TheAO.IntegrationPeriods.Sort();
            TimeperiodsChanged();
            return true;
        }

        public void RemoveIntegrationTimePeriod(AnalysisLogEntry TheAO, TimePeriod OldTP, bool KeepAO)
        {
            // List.Remove drops only the first occurrence, so the loop repeats until every copy is
            // gone.
            while (TheAO.IntegrationPeriods.Contains(OldTP))
            {
                TheAO.IntegrationPeriods.Remove(OldTP);
            }

            //If sorted out all imtervals, remove the AO
            if ((TheAO.IntegrationPeriods.Count <= 0) && (!KeepAO))
            {
                // With KeepAO false, an entry left with no periods is taken out of the project.
                AnalysisList.Remove(TheAO);
            }
            
            TimeperiodsChanged();
        }

        /// <summary>
        /// Walks backwards because the inner call can remove the current entry; a forward index
        /// would then skip the entry that moves into its place.
        /// </summary>
        public void RemoveIntegrationTimePeriod(TimePeriod OldTP, bool KeepAO)
        {
            for(int i = AnalysisList.Count - 1; i >= 0; i--)
            {
                RemoveIntegrationTimePeriod(AnalysisList[i], OldTP, KeepAO);
            }
        }

        /// <summary>
        /// Returns the entries whose total integration span lies inside the sample's span, and an
        /// empty list for a null sample.
        /// </summary>
        public List<AnalysisLogEntry> GetFromSample(LogBookEntry LogBookSample)
        {
            List<AnalysisLogEntry> RetVal = new List<AnalysisLogEntry>();

            if(LogBookSample == null) { return RetVal; }

            foreach (AnalysisLogEntry AO in AnalysisList)
            {
                if(LogBookSample.SampleSpan.Contains(AO.GetTotalIntegrationSpan()))
                {
                    RetVal.Add(AO);
                }

                // Stops at the first entry that starts after the sample ends, so entries listed
                // after it are never checked; this matches only when AnalysisList is ordered by
                // start time.
                if (AO.GetTotalIntegrationSpan().StartTime > LogBookSample.SampleSpan.EndTime) { break; } //Performance opt
            }

            return RetVal;
        }

        /// <summary>
        /// Replaces the snapshot with clones, so later edits to working entries do not change what
        /// a restore brings back.
        /// </summary>
        public void SaveBaseAnalysisList()
        {
            if (AnalysisList != null)
            {
                ClearBaseAnalysisList();
                foreach (AnalysisLogEntry t_ale in AnalysisList)
                {
                    BaseAnalysisList.Add(t_ale.Clone());
                }
            }
        }

        /// <summary>
        /// Leaves BaseAnalysisList non-null and empty, which SaveBaseAnalysisList needs before it
        /// adds clones.
        /// </summary>
        public void ClearBaseAnalysisList()
        {
            if (BaseAnalysisList == null)
            {
                BaseAnalysisList = new List<AnalysisLogEntry>();
            }
            else
            {
                BaseAnalysisList.Clear();
            }
        }

        /// <summary>
        /// An empty snapshot counts as nothing to restore.
        /// </summary>
        public bool CanRestoreBaseAnalysisList()
        {
            return (BaseAnalysisList != null) && (BaseAnalysisList.Count > 0);
        }

        /// <summary>
        /// Puts the snapshot's own entry objects back into the working list, without cloning, and
        /// sorts them. The snapshot is set to null in every case, so a restore can happen once, and
        /// calling this with an empty snapshot just discards it.
        /// </summary>
        public void RestoreBaseAnalysisList()
        {
            if (CanRestoreBaseAnalysisList())
            {
                if (AnalysisList == null)
                {
                    AnalysisList = new List<AnalysisLogEntry>(BaseAnalysisList.Count);
                }
                AnalysisList.Clear();
                // AddRange copies the references before the snapshot is cleared below, so clearing
                // it does not empty the working list.
                AnalysisList.AddRange(BaseAnalysisList);
                AnalysisList.Sort();
                TimeperiodsChanged();
                ClearLookupDictionary();
                BaseAnalysisList.Clear();
            }
            BaseAnalysisList = null;
        }

        /// <summary>
        /// Call this after changing periods by any means other than the methods here, or
        /// GetAllIntegrationperiods keeps returning the stale list.
        /// </summary>
        public void TimeperiodsChanged()
        {
            CachedMasterList = null;
        }

        /// <summary>
        /// Maps AnalysisHashCode to entry. The indexer assignment lets a later entry with the same
        /// hash replace an earlier one instead of throwing. A null hash throws, so entries need
        /// hashes, as from SetUniqueHashCodes, before a build.
        /// </summary>
        private Dictionary<string, AnalysisLogEntry> LookupDictionary = null;
        public void MakeLookupDictionary()
        {
            if(LookupDictionary != null)
            {
                ClearLookupDictionary();
            }
            LookupDictionary = new Dictionary<string, AnalysisLogEntry>();
            foreach (AnalysisLogEntry t_ale in AnalysisList)
            {
                LookupDictionary[t_ale.AnalysisHashCode] = t_ale;
            }
        }
        public void ClearLookupDictionary()
        {
            if (LookupDictionary != null) { LookupDictionary.Clear(); }
            LookupDictionary = null;
        }
        /// <summary>
        /// Rebuilds when the dictionary is missing or its size differs from AnalysisList's. The
        /// null or empty key check comes after the rebuild, so a rebuild can still happen for such
        /// a key.
        /// </summary>
        public AnalysisLogEntry GetFromLookupDictionary(string AnalysisHashCode)
        {
            if ((LookupDictionary == null)||(LookupDictionary.Count != AnalysisList.Count))
            {
                MakeLookupDictionary();
            }

            if(string.IsNullOrEmpty(AnalysisHashCode)) { return null; }

            AnalysisLogEntry RetVal;
            if (LookupDictionary.TryGetValue(AnalysisHashCode, out RetVal))
            {
                return RetVal;
            }
            else { return null; }
        }

        /// <summary>
        /// Returns the first entry in list order that starts at or after TimePoint. With starts 5,
        /// 12 and 20 and TimePoint 10, it returns the entry starting at 12.
        /// </summary>
        public AnalysisLogEntry GetAnalysisAhead(double TimePoint)
        {
            for(int i = 0; i < AnalysisList.Count; i++)
            {
                AnalysisLogEntry CurrentALE = AnalysisList[i];
                if(CurrentALE.GetTotalIntegrationSpan().StartTime >= TimePoint)
                {
                    return CurrentALE;
                }
            }
            return null;
        }

        /// <summary>
        /// Scans from the end and returns the last entry that starts at or before TimePoint. With
        /// starts 5, 12 and 20 and TimePoint 10, it returns the entry starting at 5.
        /// </summary>
        public AnalysisLogEntry GetAnalysisBehind(double TimePoint)
        {
            for (int i = AnalysisList.Count - 1; i >= 0; i--)
            {
                AnalysisLogEntry CurrentALE = AnalysisList[i];
                if (CurrentALE.GetTotalIntegrationSpan().StartTime <= TimePoint)
                {
                    return CurrentALE;
                }
            }
            return null;
        }
    }
}
