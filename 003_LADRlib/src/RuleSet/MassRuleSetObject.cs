/*
 * Serializable rule that applies to a set of isotopes and a set of time periods, answering whether
 * a given mass, period or time point falls under it. Both lists store clones of what callers pass
 * in. Two flags keep the lists lazily sorted, and one dictionary per list caches earlier answers.
 * Each method that changes a list does so under the shared lock and clears that list's cache.
 * Additions and edits also mark the list unsorted. Getters return sorted clones, so callers cannot
 * alter the stored items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Processing;

namespace LADRlib.RuleSet
{
    [Serializable()]
    public class MassRuleSetObject
    {
        /// <summary>
        /// Public so XmlSerializer can write it; changing these lists directly skips the cache
        /// clearing and sort flags that the methods maintain.
        /// </summary>
        public List<Isotope> ApplicableMasses = new List<Isotope>();
        public List<TimePeriod> ApplicableTimePeriods = new List<TimePeriod>();

        /// <summary>
        /// Set by Sort and reset by additions, edits and clears; removals keep the order, so they
        /// leave the flag as it is.
        /// </summary>
        private bool TimePeriodsSorted = false;
        private bool MassListSorted = false;

        /// <summary>
        /// C# lock is reentrant, so a method that holds it can call other locking methods such as
        /// Sort, AddTimePeriod or ClearMassLookup on the same thread.
        /// </summary>
        private readonly object LockingObject = new object();
        /// <summary>
        /// Maps each queried isotope or period to its computed answer through Dictionary equality
        /// and hashing; it stays correct only while every change to the matching list clears it.
        /// </summary>
        private Dictionary<Isotope, bool> _Cache_ValidMassLookUp = new Dictionary<Isotope, bool>();
        private Dictionary<TimePeriod, bool> _Cache_ValidTimePeriodLookUp = new Dictionary<TimePeriod, bool>();

        public MassRuleSetObject()
        {
        }

        public MassRuleSetObject Clone()
        {
            // Only the two lists are copied, so the clone starts with empty caches and unsorted
            // flags and sorts again on first use.
            lock (LockingObject)
            {
                MassRuleSetObject NewRuleset = new MassRuleSetObject();

                // bleh, this is SO dangerous if i got it wrong, I should create from the actual file
                // NOTE - this DOES get cloned when used as a multithresholdrule because its SourceMassRuleSetObject in the rule.
                foreach (Isotope tel in ApplicableMasses)
                    NewRuleset.ApplicableMasses.Add(tel.Clone());
                foreach (TimePeriod tp in ApplicableTimePeriods)
                    NewRuleset.ApplicableTimePeriods.Add(tp.Clone());

                return NewRuleset;
            }
        }

        public void Clear()
        {
            ClearAllMasses();
            ClearAllTimeperiods();
        }

        public List<Isotope> GetApplicableMasses()
        {
            // Sorting first makes the returned clones come out in order.
            Sort();
            List<Isotope> Ret = new List<Isotope>();
            lock (LockingObject)
            {
                foreach (Isotope m in ApplicableMasses)
                    Ret.Add(m.Clone());
            }
            return Ret;
        }

        public List<TimePeriod> GetApplicableTimeperiods()
        {
            Sort();
            List<TimePeriod> Ret = new List<TimePeriod>();
            lock (LockingObject)
            {
                foreach (TimePeriod tp in ApplicableTimePeriods)
                    Ret.Add(tp.Clone());
            }

            return Ret;
        }

        /// <summary>
        /// Each list is sorted at most once after any change; List.Sort uses the element type's
        /// default comparer.
        /// </summary>
        public void Sort()
        {
            lock (LockingObject)
            {
                if (!MassListSorted)
                    ApplicableMasses.Sort();
                MassListSorted = true;

                if (!TimePeriodsSorted)
                    ApplicableTimePeriods.Sort();
                TimePeriodsSorted = true;
            }
        }

        // reset the timeperiod list to a given new timeperiod list
        public void SetTimePeriods(List<TimePeriod> NewTPs)
        {
            // Clearing and adding run inside one lock, so another thread never sees the emptied
            // list before the new periods are in.
            lock (LockingObject)
            {
                ClearAllTimeperiods();
                AddTimePeriods(NewTPs);
            }
        }

        public void AddTimePeriods(List<TimePeriod> TimePeriods)
        {
            lock (LockingObject)
            {
                foreach (TimePeriod tp in TimePeriods)
                    AddTimePeriod(tp);
            }
        }

        public void AddTimePeriod(TimePeriod TimePeriod)
        {
            lock (LockingObject)
            {
                // An entry equal to one already stored is skipped. The stored item is a clone, so
                // the caller's later edits to its object do not reach this rule.
                if (!ApplicableTimePeriods.Contains(TimePeriod))
                {
                    ApplicableTimePeriods.Add(TimePeriod.Clone());
                    ClearTimeperiodLookup();
                    TimePeriodsSorted = false;
                }
            }
        }

        public void AddMasses(List<Isotope> Masses)
        {
            foreach (Isotope ma in Masses)
                AddMass(ma);
        }

        public void AddMass(Isotope Mass)
        {
            lock (LockingObject)
            {
                if (!ApplicableMasses.Contains(Mass))
                {
                    ApplicableMasses.Add(Mass.Clone());
                    ClearMassLookup();
                    MassListSorted = false;
                }
            }
        }

        public void ClearAllMasses()
        {
            lock (LockingObject)
            {
                ApplicableMasses.Clear();
                ClearMassLookup();
                MassListSorted = false;
            }
        }

        public void ClearAllTimeperiods()
        {
            lock (LockingObject)
            {
                ApplicableTimePeriods.Clear();
                ClearTimeperiodLookup();
                TimePeriodsSorted = false;
            }
        }

        public bool ValidForMassAndTimeperiod(Isotope TestElement, TimePeriod TestTimePeriod)
        {
            if (ValidForMass(TestElement) && ValidForTimePeriod(TestTimePeriod))
                return true;
            return false;
        }

        public bool ValidForMassAndTimepoint(Isotope TestElement, double TestTimePoint)
        {
            if (ValidForMass(TestElement) && ValidForTimePoint(TestTimePoint))
                return true;
            return false;
        }

        public bool ValidForMass(Isotope aMass)
        {
            lock (LockingObject)
            {
                if (ApplicableMasses == null)
                    return false;
                if (ApplicableMasses.Count <= 0)
                    return false;
                if (aMass == null)
                    return false;

                // A cache hit returns the earlier answer; a miss runs a linear Contains and stores
                // the result, so querying the same isotope twice scans the list once.
                bool Exists_HitOrMiss;
                if (_Cache_ValidMassLookUp.TryGetValue(aMass, out Exists_HitOrMiss))
                    return Exists_HitOrMiss;

                bool Hit_Or_Miss = ApplicableMasses.Contains(aMass);
                _Cache_ValidMassLookUp[aMass] = Hit_Or_Miss;
                return Hit_Or_Miss;
            }
        }

        public bool ValidForMass(decimal ExactA)
        {
            // Builds a temporary Isotope from the exact mass, so the lookup goes through the same
            // equality and cache.
            return ValidForMass(new Isotope(ExactA));
        }

        public bool ValidForTimePoint(double TimePoint)
        {
            // A point is treated as a zero-length period, so it is valid when some applicable
            // period contains it.
            return ValidForTimePeriod(new TimePeriod(TimePoint, TimePoint));
            
        }

        public bool ValidForTimePeriod(TimePeriod TimePeriod)
        {
            lock (LockingObject)
            {
                if (ApplicableTimePeriods == null)
                    return false;
                if (ApplicableTimePeriods.Count <= 0)
                    return false;

                bool Exists_HitOrMiss;
                if (_Cache_ValidTimePeriodLookUp.TryGetValue(TimePeriod, out Exists_HitOrMiss))
                    return Exists_HitOrMiss;

                // Sorting first lets the scan stop early. For example, with [0,10] and [20,30],
                // the query [12,14] fails on [0,10]. It then stops at [20,30] because 20 > 14, and
                // false is cached.
                Sort();
                bool ContainsTimePeriod = false;
                foreach (var a in ApplicableTimePeriods)
                {
                    if (a.Contains(TimePeriod))
                    {
                        ContainsTimePeriod = true;
                        break;
                    }
                    if (a.StartTime > TimePeriod.EndTime)
                        break;
                }

                _Cache_ValidTimePeriodLookUp[TimePeriod] = ContainsTimePeriod;
                return ContainsTimePeriod;
            }
        }

        public bool ValidForTimePeriods(List<TimePeriod> TimePeriods)
        {
            lock (LockingObject)
            {
                if (ApplicableTimePeriods == null)
                    return false;
                if (ApplicableTimePeriods.Count <= 0)
                    return false;

                // An empty query list returns true once at least one applicable period exists,
                // since no query fails.
                foreach (var a in TimePeriods)
                {
                    if (!ValidForTimePeriod(a))
                        return false;
                }
                return true;
            }
        }

        public void RemoveMass(Isotope aMass)
        {
            lock (LockingObject)
            {
                // The loop removes every equal entry and clears the cache on each pass; order is
                // unaffected, so the sort flag is kept.
                while (ApplicableMasses.Contains(aMass))
                {
                    ApplicableMasses.Remove(aMass);
                    ClearMassLookup();
                }
            }
        }

        public void RemoveTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                while (ApplicableTimePeriods.Contains(aTP))
                {
                    ApplicableTimePeriods.Remove(aTP);
                    ClearTimeperiodLookup();
                }
            }
        }

        public void RemoveTimeperiodAt(int Index)
        {
            lock (LockingObject)
            {
                // An out-of-range index makes List.RemoveAt throw ArgumentOutOfRangeException
                // before the cache is touched.
                ApplicableTimePeriods.RemoveAt(Index);
                ClearTimeperiodLookup();
            }
        }

        public void UpdateStartTime(int Index, double NewStartTime)
        {
            lock (LockingObject)
            {
                // Edits the stored clone in place, which can put the list out of order, hence the
                // cache clear and sort flag reset.
                ApplicableTimePeriods[Index].StartTime = NewStartTime;
                ClearTimeperiodLookup();
                TimePeriodsSorted = false;
            }
        }

        public void UpdateEndTime(int Index, double NewEndTime)
        {
            lock (LockingObject)
            {
                ApplicableTimePeriods[Index].EndTime = NewEndTime;
                ClearTimeperiodLookup();
                TimePeriodsSorted = false;
            }
        }

        public void UpdateTimeperiod(int Index, TimePeriod NewTP)
        {
            // Copies only the two times into the existing entry at Index; the passed period object
            // itself is not stored.
            UpdateTimeperiod(Index, NewTP.StartTime, NewTP.EndTime);
        }

        public void UpdateTimeperiod(int Index, double NewStartTime, double NewEndTime)
        {
            lock (LockingObject)
            {
                ApplicableTimePeriods[Index].StartTime = NewStartTime;
                ApplicableTimePeriods[Index].EndTime = NewEndTime;
                ClearTimeperiodLookup();
                TimePeriodsSorted = false;
            }
        }

        private void ClearLookups()
        {
            ClearMassLookup();
            ClearTimeperiodLookup();
        }

        private void ClearMassLookup()
        {
            lock (LockingObject)
                _Cache_ValidMassLookUp.Clear();
        }

        private void ClearTimeperiodLookup()
        {
            lock (LockingObject)
                _Cache_ValidTimePeriodLookUp.Clear();
        }

        /// <summary>
        /// XmlIgnore keeps these counts out of the serialized output, so only the two lists are
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int CountTimePeriods
        {
            get
            {
                lock (LockingObject)
                    return ApplicableTimePeriods.Count;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int CountMasses
        {
            get
            {
                lock (LockingObject)
                    return ApplicableMasses.Count;
            }
        }

        /// <summary>
        /// Follows the XmlSerializer ShouldSerialize naming pattern: a null or empty list is left
        /// out of the output.
        /// </summary>
        public bool ShouldSerializeApplicableMasses()
        {
            return ApplicableMasses != null && ApplicableMasses.Count > 0;
        }

        public bool ShouldSerializeApplicableTimePeriods()
        {
            return ApplicableTimePeriods != null && ApplicableTimePeriods.Count > 0;
        }

    }
}
