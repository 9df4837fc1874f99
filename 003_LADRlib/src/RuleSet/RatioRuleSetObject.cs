/*
 * Holds the isotope ratios and the time periods that one rule applies to, and answers whether a
 * given ratio, period or time point falls inside that rule. Both lists are XML-serialized under
 * short element names, and the add methods store clones of what callers pass in. Answers from
 * ValidForRatio and ValidForTimePeriod are memoized in two dictionaries. Each method that changes
 * a list empties the matching dictionary, and the methods that add or edit entries also mark that
 * list unsorted so that Sort runs again before the next read or period search. All members share
 * one private lock, and because C# locks are re-entrant, public methods can call each other while
 * holding it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.MathLib;
using System.Xml.Serialization;

namespace LADRlib.RuleSet
{
    [Serializable]
    public class RatioRuleSetObject
    {
        /// <summary>
        /// Editing this list directly skips the lock, the cache clearing and the sorted flag that
        /// AddRatio, RemoveRatio and ClearAllRatios maintain.
        /// </summary>
        [XmlElement(ElementName = "ARS")]
        public List<IsotopeRatio> ApplicableRatios = new List<IsotopeRatio>();
        [XmlElement(ElementName = "ATPS")]
        public List<TimePeriod> ApplicableTimePeriods = new List<TimePeriod>();

        /// <summary>
        /// XmlSerializer calls ShouldSerialize plus the member name, so returning false here leaves
        /// out the ARS elements when the list is null or empty.
        /// </summary>
        public bool ShouldSerializeApplicableRatios()
        {
            if (ApplicableRatios == null) return false;
            if (ApplicableRatios.Count <= 0) return false;
            return true;
        }

        /// <summary>
        /// Same rule for the ATPS elements.
        /// </summary>
        public bool ShouldSerializeApplicableTimePeriods()
        {
            if (ApplicableTimePeriods == null) return false;
            if (ApplicableTimePeriods.Count <= 0) return false;
            return true;
        }

        private readonly object LockingObject = new object();

        /// <summary>
        /// Memo of ValidForRatio answers, false as well as true, keyed through IsotopeRatio's
        /// Equals and hash code; each method here that changes ApplicableRatios empties it.
        /// </summary>
        private Dictionary<IsotopeRatio, bool> _Cache_ValidRatioLookUp = new Dictionary<IsotopeRatio, bool>();
        /// <summary>
        /// Memo of ValidForTimePeriod answers, including those for single time points; each method
        /// here that changes ApplicableTimePeriods empties it.
        /// </summary>
        private Dictionary<TimePeriod, bool> _Cache_ValidTimePeriodLookUp = new Dictionary<TimePeriod, bool>();

        /// <summary>
        /// True only after Sort has run and nothing has been added or edited since; the remove
        /// methods leave it alone because removing from a sorted List keeps the rest in order.
        /// </summary>
        private bool TimePeriodsSorted = false;
        private bool RatioListSorted = false;

        [XmlIgnore]
        public int CountTimePeriods
        {
            get
            {
                lock (LockingObject)
                {
                    return ApplicableTimePeriods.Count;
                }
            }
        }

        [XmlIgnore]
        public int CountRatios
        {
            get
            {
                lock (LockingObject)
                {
                    return ApplicableRatios.Count;
                }
            }
        }

        public RatioRuleSetObject() { }

        /// <summary>
        /// The copy is built from each element's Clone, and its caches start empty and its sorted
        /// flags false, so it sorts again on first use.
        /// </summary>
        public RatioRuleSetObject Clone()
        {
            lock (LockingObject)
            {
                RatioRuleSetObject Result = new RatioRuleSetObject();

                foreach (IsotopeRatio R in ApplicableRatios) Result.ApplicableRatios.Add(R.Clone());
                foreach (TimePeriod TP in ApplicableTimePeriods) Result.ApplicableTimePeriods.Add(TP.Clone());

                return Result;
            }
        }

        /// <summary>
        /// The two calls take the lock separately rather than as one step.
        /// </summary>
        public void Clear()
        {
            ClearAllRatios();
            ClearAllTimeperiods();
        }

        /// <summary>
        /// Sorts first so the entries come back in sorted order, then returns a new list of clones,
        /// so adding to or removing from the result does not touch ApplicableRatios.
        /// </summary>
        public List<IsotopeRatio> GetApplicableRatios()
        {
            Sort();
            List<IsotopeRatio> Result = new List<IsotopeRatio>();
            lock (LockingObject)
            {
                foreach (IsotopeRatio R in ApplicableRatios)
                    Result.Add(R.Clone());
            }

            return Result;
        }

        /// <summary>
        /// Same as GetApplicableRatios but for periods.
        /// </summary>
        public List<TimePeriod> GetApplicableTimeperiods()
        {
            Sort();
            List<TimePeriod> Result = new List<TimePeriod>();
            lock (LockingObject)
            {
                foreach (TimePeriod TP in ApplicableTimePeriods)
                    Result.Add(TP.Clone());
            }

            return Result;
        }

        /// <summary>
        /// Each list is sorted with its element type's default comparer only when its flag shows it
        /// has changed, so repeated calls with no edits in between do nothing.
        /// </summary>
        public void Sort()
        {
            lock (LockingObject)
            {
                if (!RatioListSorted) ApplicableRatios.Sort();
                RatioListSorted = true;

                if (!TimePeriodsSorted) ApplicableTimePeriods.Sort();
                TimePeriodsSorted = true;
            }
        }

        /// <summary>
        /// Holding the lock across the clear and the adds keeps other threads from seeing a
        /// half-built list.
        /// </summary>
        public void SetTimePeriods(List<TimePeriod> NewTPs)
        {
            lock (LockingObject)
            {
                ClearAllTimeperiods();
                AddTimePeriods(NewTPs);
            }
        }

        /// <summary>
        /// Duplicates within TimePeriods, or periods equal to ones already stored, are dropped by
        /// AddTimePeriod.
        /// </summary>
        public void AddTimePeriods(List<TimePeriod> TimePeriods)
        {
            lock (LockingObject)
            {
                foreach (TimePeriod TP in TimePeriods)
                    AddTimePeriod(TP);
            }
        }

        /// <summary>
        /// Adds a new time period to this run.
        /// </summary>
        /// <param name="TimePeriod">The time period to add.</param>
        public void AddTimePeriod(TimePeriod TimePeriod)
        {
            lock (LockingObject)
            {
                // Equality is decided by TimePeriod.Equals on the caller's instance; an equal
                // period already present leaves the list, the cache and the sorted flag unchanged.
                if (!ApplicableTimePeriods.Contains(TimePeriod))
                {
                    ApplicableTimePeriods.Add(TimePeriod.Clone());
                    // A new period can turn a cached false into true, so the whole memo must go.
                    ClearTimeperiodLookup();
                    TimePeriodsSorted = false;
                }
            }
        }

        /// <summary>
        /// Each AddRatio call locks on its own, so a concurrent reader may see only some of Ratios
        /// added.
        /// </summary>
        public void AddRatios(List<IsotopeRatio> Ratios)
        {
            foreach (IsotopeRatio iRatio in Ratios)
            {
                AddRatio(iRatio);
            }
        }

        public void AddRatio(IsotopeRatio aRatio)
        {
            lock (LockingObject)
            {
                // Same duplicate rule as AddTimePeriod, using IsotopeRatio.Equals.
                if (!ApplicableRatios.Contains(aRatio))
                {
                    ApplicableRatios.Add(aRatio.Clone());
                    ClearRatioLookup();
                    RatioListSorted = false;
                }
            }
        }

        public void ClearAllRatios()
        {
            lock (LockingObject)
            {
                ApplicableRatios.Clear();
                ClearRatioLookup();
                RatioListSorted = false;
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

        /// <summary>
        /// The ratio is checked first; if it fails, the period is never searched or cached.
        /// </summary>
        public bool ValidForRatioAndTimeperiod(IsotopeRatio TestRatio, TimePeriod TestTimePeriod)
        {
            if (!ValidForRatio(TestRatio)) return false;
            if (!ValidForTimePeriod(TestTimePeriod)) return false;
            return true;
        }

        public bool ValidForRatioAndTimepoint(IsotopeRatio TestRatio, double TestTimePoint)
        {
            if (!ValidForRatio(TestRatio)) return false;
            if (!ValidForTimePoint(TestTimePoint)) return false;
            return true;
        }

        public bool ValidForRatio(IsotopeRatio aRatio)
        {
            lock (LockingObject)
            {
                // These early returns do not touch the cache, so an empty rule set or a null ratio
                // always gives false.
                if (ApplicableRatios == null) return false;
                if (ApplicableRatios.Count <= 0) return false;
                if (aRatio == null) return false;

                // Perform a lookup to see if this ratio is in the cache
                bool Result;
                if (_Cache_ValidRatioLookUp.TryGetValue(aRatio, out Result)) return Result;

                //Search through our ratio list to see if we can find the ratio.
                Result = ApplicableRatios.Contains(aRatio);

                // Cache result (true or false)
                _Cache_ValidRatioLookUp[aRatio] = Result;

                // Return result                
                return Result;
            }
        }

        /// <summary>
        /// Builds a fresh ratio from the two masses, so the answer rests on IsotopeRatio equality
        /// rather than on object identity.
        /// </summary>
        public bool ValidForRatio(decimal ExactA1, decimal ExactA2)
        {
            return ValidForRatio(new IsotopeRatio(new Isotope(ExactA1), new Isotope(ExactA2)));
        }

        /// <summary>
        /// A time point becomes the zero-length period from TimePoint to TimePoint, e.g. 12.5
        /// becomes 12.5 to 12.5, so it shares the period search and the period cache.
        /// </summary>
        public bool ValidForTimePoint(double TimePoint)
        {
            return ValidForTimePeriod(new TimePeriod(TimePoint, TimePoint));
        }


        public bool ValidForTimePeriod(TimePeriod TimePeriod)
        {
            lock (LockingObject)
            {
                if (ApplicableTimePeriods == null) return false;
                if (ApplicableTimePeriods.Count <= 0) return false;

                // Perform a lookup to see if this time period is valid in the cache
                bool Result;
                // The cache is checked before sorting, so a hit costs no sort and no scan.
                if (_Cache_ValidTimePeriodLookUp.TryGetValue(TimePeriod, out Result)) return Result;

                // Sorting is needed only for the early exit in the loop below.
                Sort();

                bool bFound = false;

                //Search through our time-period list to see if we can find the time period.
                foreach (TimePeriod tPeriod in ApplicableTimePeriods)
                {
                    // A query is accepted only when one stored period alone contains it, as judged
                    // by TimePeriod.Contains.
                    if (tPeriod.Contains(TimePeriod))
                    {
                        bFound = true;
                        break;
                    }
                    else if (tPeriod.StartTime > TimePeriod.EndTime)
                    {
                        break;
                    }
                }

                // Cache result (true or false)
                _Cache_ValidTimePeriodLookUp[TimePeriod] = bFound;

                // Return result                
                return bFound;
            }
        }

        /// <summary>
        /// An empty TimePeriods argument returns true when this set has any period; otherwise each
        /// entry must pass ValidForTimePeriod and is cached on its own.
        /// </summary>
        public bool ValidForTimePeriods(List<TimePeriod> TimePeriods)
        {
            lock (LockingObject)
            {
                if (ApplicableTimePeriods == null) return false;
                if (ApplicableTimePeriods.Count <= 0) return false;

                //Search through our time-period list to see if we can find the time period.
                foreach (TimePeriod aTP in TimePeriods)
                    if (!ValidForTimePeriod(aTP))
                        return false;
                return true;
            }
        }

        public void RemoveRatio(IsotopeRatio aRatio)
        {
            lock (LockingObject)
            {
                // Repeats until no equal entry remains, so every entry equal to aRatio goes, not
                // just the first.
                while (ApplicableRatios.Contains(aRatio))
                {
                    ApplicableRatios.Remove(aRatio);
                    ClearRatioLookup();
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

        /// <summary>
        /// The index refers to the list's current order, which Sort may change; an index outside
        /// the list throws, as List.RemoveAt does.
        /// </summary>
        public void RemoveTimeperiodAt(int Index)
        {
            lock (LockingObject)
            {
                ApplicableTimePeriods.RemoveAt(Index);
                ClearTimeperiodLookup();
            }
        }

        /// <summary>
        /// Edits the stored period in place; the new start time can break the sort order, so the
        /// flag is reset.
        /// </summary>
        public void UpdateStartTime(int Index, double NewStartTime)
        {
            lock (LockingObject)
            {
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

        /// <summary>
        /// Only NewTP's start and end values are copied; the stored object stays the same instance.
        /// </summary>
        public void UpdateTimeperiod(int Index, TimePeriod NewTP)
        {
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

        #region Caches

        /// <summary>
        /// Clears any RatioLookup (HashList) caches of prewarmed lookup values.
        /// </summary>

        private void ClearLookups()
        {
            ClearRatioLookup();
            ClearTimeperiodLookup();
        }


        /// <summary>
        /// Clears any RatioValidityLookup (HashList) caches of prewarmed lookup values.
        /// </summary>
        private void ClearRatioLookup()
        {
            lock (LockingObject)
            {
                _Cache_ValidRatioLookUp.Clear();
            }
        }

        /// <summary>
        /// Clears any TimePeriodValidLookup (HashList) caches of prewarmed lookup values.
        /// </summary>
        private void ClearTimeperiodLookup()
        {
            lock (LockingObject)
            {
                _Cache_ValidTimePeriodLookUp.Clear();
            }
        }

        #endregion
    }
}
