/*
 * Keeps a list of time periods linked to each isotope ratio and, separately, to each isotope mass,
 * and answers whether a given period is linked to a given ratio or mass. RatioTimeperiodsPairing
 * and MassTimeperiodsPairing each hold one key and its periods under their own lock.
 * RatioTimeperiodsRuleSet and MassTimeperiodsRuleSet hold lists of those pairings and reach the
 * pairing for a key through GetMassTimeperiodPairing, which creates one when none exists. Each
 * rule set memoizes containment answers under a string key and pairing lookups under the key
 * object. Methods that edit periods or remove pairings empty both memos through ClearCache. The
 * two rule-set classes mirror each other apart from the key type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LADRlib.Chem;
using LADRlib.MathLib;
using System.Xml.Serialization;

namespace LADRlib.RuleSet
{
    /// <summary>
    /// One ratio with the periods linked to it, written to XML as R and TPS elements.
    /// </summary>
    [Serializable]
    public class RatioTimeperiodsPairing
    {
        [XmlElement(ElementName = "R")]
        public IsotopeRatio Ratio;
        [XmlElement(ElementName = "TPS")]
        public List<TimePeriod> TimePeriods = new List<TimePeriod>();

        /// <summary>
        /// Leaves out the R element when no ratio is set.
        /// </summary>
        public bool ShouldSerializeRatio()
        {
            if (Ratio == null) return false;
            return true;
        }

        /// <summary>
        /// Leaves out the TPS elements when the list is null or empty.
        /// </summary>
        public bool ShouldSerializeTimePeriods()
        {
            if (TimePeriods == null) return false;
            if (TimePeriods.Count <= 0) return false;
            return true;
        }

        private readonly object LockingObject = new object();

        public RatioTimeperiodsPairing() { }
        public RatioTimeperiodsPairing(IsotopeRatio _Ratio)
        {
            Ratio = _Ratio;
        }

        /// <summary>
        /// Ratio must be set, since Ratio.Clone is called before the lock; the copy gets its own
        /// lock object and cloned periods.
        /// </summary>
        public RatioTimeperiodsPairing Clone()
        {
            RatioTimeperiodsPairing Result = new RatioTimeperiodsPairing();
            Result.Ratio = Ratio.Clone();
            lock (LockingObject)
            {
                foreach (TimePeriod TP in TimePeriods)
                    Result.TimePeriods.Add(TP.Clone());
            }

            return Result;
        }

        public bool ContainsTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                return TimePeriods.Contains(aTP);
            }
        }

        /// <summary>
        /// Stores the given instance itself, so RatioTimeperiodsRuleSet.AddPairing passes in a
        /// clone; an equal period already in the list is not added again.
        /// </summary>
        public void AddTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                if (!TimePeriods.Contains(aTP))
                {
                    TimePeriods.Add(aTP);
                }
            }
        }

        /// <summary>
        /// Repeats until no equal entry remains, removing every copy.
        /// </summary>
        public void RemoveTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                while (TimePeriods.Contains(aTP))
                {
                    TimePeriods.Remove(aTP);
                }
            }
        }

        /// <summary>
        /// Entries are matched with TimePeriod's == operator and changed in place through Set, so
        /// the list keeps its length and order and every matching entry takes NewTP's values.
        /// </summary>
        public void UpdateTimeperiod(TimePeriod OldTP, TimePeriod NewTP)
        {
            lock (LockingObject)
            {
                foreach (TimePeriod TP in TimePeriods)
                {
                    if (TP == OldTP)
                    {
                        TP.Set(NewTP);
                    }
                }
            }
        }

        public void ClearTimeperiods()
        {
            lock (LockingObject)
            {
                TimePeriods.Clear();
            }
        }
    }

    /// <summary>
    /// Same shape as RatioTimeperiodsPairing but keyed by one Isotope; with no XmlElement
    /// attributes or ShouldSerialize methods, XmlSerializer would write its fields under their own
    /// names even when empty.
    /// </summary>
    [Serializable]
    public class MassTimeperiodsPairing
    {
        public Isotope Mass;
        public List<TimePeriod> TimePeriods = new List<TimePeriod>();

        private readonly object LockingObject = new object();

        public MassTimeperiodsPairing() { }
        public MassTimeperiodsPairing(Isotope _Mass)
        {
            Mass = _Mass;
        }

        /// <summary>
        /// Mass must be set, since Mass.Clone is called before the lock.
        /// </summary>
        public MassTimeperiodsPairing Clone()
        {
            MassTimeperiodsPairing Result = new MassTimeperiodsPairing();
            Result.Mass = Mass.Clone();
            lock (LockingObject)
            {
                foreach (TimePeriod TP in TimePeriods)
                    Result.TimePeriods.Add(TP.Clone());
            }

            return Result;
        }

        public bool ContainsTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                return TimePeriods.Contains(aTP);
            }
        }

        /// <summary>
        /// Stores the given instance; MassTimeperiodsRuleSet.AddPairing passes in a clone.
        /// </summary>
        public void AddTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                if (!TimePeriods.Contains(aTP))
                {
                    TimePeriods.Add(aTP);
                }
            }
        }

        public void RemoveTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                while (TimePeriods.Contains(aTP))
                {
                    TimePeriods.Remove(aTP);
                }
            }
        }

        /// <summary>
        /// Same in-place update rule as RatioTimeperiodsPairing.UpdateTimeperiod.
        /// </summary>
        public void UpdateTimeperiod(TimePeriod OldTP, TimePeriod NewTP)
        {
            lock (LockingObject)
            {
                foreach (TimePeriod TP in TimePeriods)
                {
                    if (TP == OldTP)
                    {
                        TP.Set(NewTP);
                    }
                }
            }
        }

        public void ClearTimeperiods()
        {
            lock (LockingObject)
            {
                TimePeriods.Clear();
            }
        }
    }


    /// <summary>
    /// GetMassTimeperiodPairing adds a pairing only when no equal ratio exists, so pairings added
    /// through it have distinct ratios.
    /// </summary>
    [Serializable]
    public class RatioTimeperiodsRuleSet
    {
        [XmlElement(ElementName = "RTP")]
        public List<RatioTimeperiodsPairing> RatioTimeperiodPairings = new List<RatioTimeperiodsPairing>();


        public bool ShouldSerializeRatioTimeperiodPairings()
        {
            if (RatioTimeperiodPairings == null) return false;
            if (RatioTimeperiodPairings.Count <= 0) return false;
            return true;
        }

        private readonly object LockingObject = new object();

        /// <summary>
        /// Containment memo keyed by the string from MakeLookupKey for a ratio and period pair.
        /// </summary>
        Dictionary<string, bool> _Cache_ContainsTimeperiod = new Dictionary<string, bool>();
        /// <summary>
        /// Pairing memo; it must be emptied whenever a pairing leaves the list, or lookups would
        /// keep returning the removed pairing.
        /// </summary>
        Dictionary<IsotopeRatio, RatioTimeperiodsPairing> _Cache_RatioTimeperiodPairingsLookUp = new Dictionary<IsotopeRatio, RatioTimeperiodsPairing>();

        public RatioTimeperiodsRuleSet() { }

        public RatioTimeperiodsRuleSet Clone()
        {
            lock (LockingObject)
            {
                RatioTimeperiodsRuleSet Result = new RatioTimeperiodsRuleSet();
                foreach (RatioTimeperiodsPairing P in RatioTimeperiodPairings)
                {
                    Result.RatioTimeperiodPairings.Add(P.Clone());
                }
                return Result;
            }
        }

        public void ClearCache()
        {
            lock (LockingObject)
            {
                _Cache_ContainsTimeperiod.Clear();
                _Cache_RatioTimeperiodPairingsLookUp.Clear();
            }
        }

        /// <summary>
        /// Appends the ratio's two ExactA values, then the period's start and end, with no
        /// separator, each formatted by StringBuilder.Append for its type; a null part adds
        /// nothing, and the 4 is only the builder's starting capacity.
        /// </summary>
        private string MakeLookupKey(IsotopeRatio Ratio, TimePeriod TP)
        {
            System.Text.StringBuilder SB = new System.Text.StringBuilder(4);
            if (Ratio == null)
            {
                SB.Append("");
                SB.Append("");
            }
            else
            {
                SB.Append(Ratio.Mass1.ExactA);
                SB.Append(Ratio.Mass2.ExactA);
            }

            if (TP == null)
            {
                SB.Append("");
                SB.Append("");
            }
            else
            {
                SB.Append(TP.StartTime);
                SB.Append(TP.EndTime);
            }

            return SB.ToString();
        }

        /// <summary>
        /// Null arguments give false without touching the cache.
        /// </summary>
        public bool ContainsTimeperiod(IsotopeRatio Ratio, TimePeriod TP)
        {
            if (Ratio == null) return false;
            if (TP == null) return false;

            string LookupKey = MakeLookupKey(Ratio, TP);
            bool Result;

            // The lock covers only the cache read and the later write, not the pairing search in
            // between.
            lock (LockingObject)
            {
                if (_Cache_ContainsTimeperiod.TryGetValue(LookupKey, out Result)) return Result;
            }

            // GetMassTimeperiodPairing creates and stores an empty pairing for a ratio not yet
            // seen, so even a query can add an entry to RatioTimeperiodPairings; the answer for it
            // is then false.
            Result = GetMassTimeperiodPairing(Ratio).ContainsTimeperiod(TP);
            lock (LockingObject)
            {
                _Cache_ContainsTimeperiod[LookupKey] = Result;
            }

            return Result;
        }

        /// <summary>
        /// Finds or creates the ratio's pairing and adds TP.Clone() rather than TP itself.
        /// </summary>
        public void AddPairing(IsotopeRatio Ratio, TimePeriod TP)
        {
            if (Ratio == null) return;
            if (TP == null) return;

            RatioTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Ratio);

            MasterP.AddTimeperiod(TP.Clone());

            // A new link can turn a cached false into true, so both memos are emptied.
            ClearCache();
        }

        /// <summary>
        /// Runs the per-ratio overload for each pairing while holding the lock; the re-entrant lock
        /// lets the inner calls lock again, and ClearCache runs after each pairing and once more at
        /// the end.
        /// </summary>
        public void UpdateTimeperiod(TimePeriod OldTP, TimePeriod NewTP)
        {
            if (OldTP == null) return;
            if (NewTP == null) return;

            lock (LockingObject)
            {
                foreach (RatioTimeperiodsPairing P in RatioTimeperiodPairings)
                {
                    UpdateTimeperiod(P.Ratio, OldTP, NewTP);
                }
            }
            ClearCache();
        }

        /// <summary>
        /// For a ratio with no pairing this creates an empty one, and nothing then matches OldTP.
        /// </summary>
        public void UpdateTimeperiod(IsotopeRatio Ratio, TimePeriod OldTP, TimePeriod NewTP)
        {
            if (Ratio == null) return;
            if (OldTP == null) return;
            if (NewTP == null) return;

            RatioTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Ratio);

            MasterP.UpdateTimeperiod(OldTP, NewTP);

            ClearCache();
        }

        /// <summary>
        /// Removes every copy of TP from this ratio's pairing only; RemoveTimeperiod removes it
        /// from all ratios.
        /// </summary>
        public void RemovePairing(IsotopeRatio Ratio, TimePeriod TP)
        {
            if (Ratio == null) return;
            if (TP == null) return;

            RatioTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Ratio);

            MasterP.RemoveTimeperiod(TP);

            ClearCache();
        }

        /// <summary>
        /// The pairing stays in the list with no periods; RemoveRatio is what removes it.
        /// </summary>
        public void ClearPairings(IsotopeRatio Ratio)
        {
            if (Ratio == null) return;

            RatioTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Ratio);

            MasterP.ClearTimeperiods();

            ClearCache();
        }

        /// <summary>
        /// Empties every pairing's periods but keeps the pairings and their ratios.
        /// </summary>
        public void ClearAllPairings()
        {
            lock (LockingObject)
            {
                foreach (RatioTimeperiodsPairing P in RatioTimeperiodPairings)
                {
                    P.ClearTimeperiods();
                }
            }

            ClearCache();
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries still to be visited, removing every
        /// pairing whose ratio equals Ratio.
        /// </summary>
        public void RemoveRatio(IsotopeRatio Ratio)
        {
            if (Ratio == null) return;

            bool Found = false;

            lock (LockingObject)
            {
                for (int i = RatioTimeperiodPairings.Count - 1; i >= 0; i--)
                {
                    if (RatioTimeperiodPairings[i].Ratio.Equals(Ratio))
                    {
                        RatioTimeperiodPairings.RemoveAt(i);
                        Found = true;
                    }
                }
            }

            // Caches are cleared only when something was removed, since only then can the pairing
            // memo point at a removed pairing.
            if (Found) ClearCache();
        }

        /// <summary>
        /// Removes from every pairing each period not found by Contains in TPs. E.g. with TPs
        /// holding A and B, one pairing holding A and C and another holding C and D, the purge list
        /// is C then D, and both are removed from all pairings.
        /// </summary>
        public void SynchroniseAgainstTimeperiods(List<TimePeriod> TPs)
        {
            lock (LockingObject)
            {
                // Periods are collected first because RemoveTimeperiod edits P.TimePeriods, and
                // changing a List while foreach walks it throws InvalidOperationException.
                List<TimePeriod> TPsToPurge = new List<TimePeriod>();
                foreach (RatioTimeperiodsPairing P in RatioTimeperiodPairings)
                {
                    foreach (TimePeriod iTP in P.TimePeriods)
                    {
                        if (!TPs.Contains(iTP))
                        {
                            if (!TPsToPurge.Contains(iTP)) TPsToPurge.Add(iTP);
                        }
                    }
                }

                foreach (TimePeriod iTP in TPsToPurge)
                {
                    RemoveTimeperiod(iTP);
                }

                if (TPsToPurge.Count > 0) ClearCache();
            }
        }

        /// <summary>
        /// Each pairing removes every copy equal to aTP.
        /// </summary>
        public void RemoveTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                foreach (RatioTimeperiodsPairing P in RatioTimeperiodPairings)
                {
                    P.RemoveTimeperiod(aTP);
                }
            }

            ClearCache();
        }


        /// <summary>
        /// Returns the pairing of time-periods associated with a Ratio (generating a new one if one does not exist).
        /// </summary>
        /// <param name="Ratio"></param>
        /// <returns></returns>
        public RatioTimeperiodsPairing GetMassTimeperiodPairing(IsotopeRatio Ratio)
        {
            // The mutating methods here return early on null before calling, so this branch
            // matters only to outside callers.
            if (Ratio == null) return null;

            lock (LockingObject)
            {
                // Lookup whether this ratio is already cached.
                RatioTimeperiodsPairing Result;
                // Keyed through IsotopeRatio's Equals and hash code, not object identity.
                if (_Cache_RatioTimeperiodPairingsLookUp.TryGetValue(Ratio, out Result)) return Result;

                // If we didn't find the result in the cache above, search for it
                foreach (RatioTimeperiodsPairing P in RatioTimeperiodPairings)
                {
                    // On a cache miss, the pairings are searched in list order and the first equal
                    // ratio wins.
                    if (P.Ratio.Equals(Ratio))
                    {
                        // Cache the result for later
                        _Cache_RatioTimeperiodPairingsLookUp[Ratio] = P;
                        return P;
                    }
                }

                // If we didn't find the correct pairing, add it in
                RatioTimeperiodsPairing Result2 = new RatioTimeperiodsPairing(Ratio);
                // The new pairing holds the caller's Ratio instance, not a clone.
                RatioTimeperiodPairings.Add(Result2);

                // Cache the result for later
                _Cache_RatioTimeperiodPairingsLookUp[Ratio] = Result2;

                // Return result
                return Result2;
            }
        }
    }


    /// <summary>
    /// Mirrors RatioTimeperiodsRuleSet with one Isotope as the key; with no XmlElement attribute,
    /// its list is written under its own member name.
    /// </summary>
    [Serializable]
    public class MassTimeperiodsRuleSet
    {
        public List<MassTimeperiodsPairing> MassTimeperiodPairings = new List<MassTimeperiodsPairing>();

        public bool ShouldSerializeMassTimeperiodPairings()
        {
            if (MassTimeperiodPairings == null) return false;
            if (MassTimeperiodPairings.Count <= 0) return false;
            return true;
        }

        private readonly object LockingObject = new object();

        /// <summary>
        /// Containment memo keyed by the string from MakeLookupKey for a mass and period pair.
        /// </summary>
        Dictionary<string, bool> _Cache_ContainsTimeperiod = new Dictionary<string, bool>();
        /// <summary>
        /// Pairing memo; it must be emptied when a pairing leaves the list.
        /// </summary>
        Dictionary<Isotope, MassTimeperiodsPairing> _Cache_MassTimeperiodPairingsLookUp = new Dictionary<Isotope, MassTimeperiodsPairing>();

        public MassTimeperiodsRuleSet() { }

        public MassTimeperiodsRuleSet Clone()
        {
            lock (LockingObject)
            {
                MassTimeperiodsRuleSet Result = new MassTimeperiodsRuleSet();
                foreach (MassTimeperiodsPairing P in MassTimeperiodPairings)
                {
                    Result.MassTimeperiodPairings.Add(P.Clone());
                }
                return Result;
            }
        }

        public void ClearCache()
        {
            lock (LockingObject)
            {
                _Cache_ContainsTimeperiod.Clear();
                _Cache_MassTimeperiodPairingsLookUp.Clear();
            }
        }

        /// <summary>
        /// Appends the mass's ExactA, then the period's start and end, with no separator; a null
        /// part adds nothing.
        /// </summary>
        private string MakeLookupKey(Isotope Mass, TimePeriod TP)
        {
            System.Text.StringBuilder SB = new System.Text.StringBuilder(3);
            if (Mass == null)
                SB.Append("");
            else
                SB.Append(Mass.ExactA);

            if (TP == null)
            {
                SB.Append("");
                SB.Append("");
            }
            else
            {
                SB.Append(TP.StartTime);
                SB.Append(TP.EndTime);
            }

            return SB.ToString();
        }

        /// <summary>
        /// Null arguments give false without touching the cache.
        /// </summary>
        public bool ContainsTimeperiod(Isotope Mass, TimePeriod TP)
        {
            if (Mass == null) return false;
            if (TP == null) return false;

            string LookupKey = MakeLookupKey(Mass, TP);
            bool Result;

            lock (LockingObject)
            {
                if (_Cache_ContainsTimeperiod.TryGetValue(LookupKey, out Result)) return Result;
            }

            // Querying an unseen mass creates and stores an empty pairing for it and then gives
            // false.
            Result = GetMassTimeperiodPairing(Mass).ContainsTimeperiod(TP);
            lock (LockingObject)
            {
                _Cache_ContainsTimeperiod[LookupKey] = Result;
            }

            return Result;
        }

        /// <summary>
        /// Adds TP.Clone() to the mass's pairing, creating the pairing if needed, then empties both
        /// memos.
        /// </summary>
        public void AddPairing(Isotope Mass, TimePeriod TP)
        {
            if (Mass == null) return;
            if (TP == null) return;

            MassTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Mass);

            MasterP.AddTimeperiod(TP.Clone());

            ClearCache();
        }

        /// <summary>
        /// Runs the per-mass overload for each pairing under the re-entrant lock, emptying the
        /// memos after each one and again at the end.
        /// </summary>
        public void UpdateTimeperiod(TimePeriod OldTP, TimePeriod NewTP)
        {
            if (OldTP == null) return;
            if (NewTP == null) return;

            lock (LockingObject)
            {
                foreach (MassTimeperiodsPairing P in MassTimeperiodPairings)
                {
                    UpdateTimeperiod(P.Mass, OldTP, NewTP);
                }
            }

            ClearCache();
        }

        public void UpdateTimeperiod(Isotope Mass, TimePeriod OldTP, TimePeriod NewTP)
        {
            if (Mass == null) return;
            if (OldTP == null) return;
            if (NewTP == null) return;

            MassTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Mass);

            MasterP.UpdateTimeperiod(OldTP, NewTP);

            ClearCache();
        }

        public void RemovePairing(Isotope Mass, TimePeriod TP)
        {
            if (Mass == null) return;
            if (TP == null) return;

            MassTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Mass);

            MasterP.RemoveTimeperiod(TP);

            ClearCache();
        }

        /// <summary>
        /// Keeps the pairing but empties its periods.
        /// </summary>
        public void ClearPairings(Isotope Mass)
        {
            if (Mass == null) return;

            MassTimeperiodsPairing MasterP = GetMassTimeperiodPairing(Mass);

            MasterP.ClearTimeperiods();

            ClearCache();
        }

        /// <summary>
        /// Empties every pairing's periods but keeps the pairings.
        /// </summary>
        public void ClearAllPairings()
        {
            lock (LockingObject)
            {
                foreach (MassTimeperiodsPairing P in MassTimeperiodPairings)
                {
                    P.ClearTimeperiods();
                }
            }

            ClearCache();
        }

        /// <summary>
        /// Backward loop so RemoveAt does not skip entries; removes every pairing whose mass equals
        /// Mass, and clears the caches only if one was found.
        /// </summary>
        public void RemoveMass(Isotope Mass)
        {
            if (Mass == null) return;

            bool Found = false;

            lock (LockingObject)
            {
                for (int i = MassTimeperiodPairings.Count - 1; i >= 0; i--)
                {
                    if (MassTimeperiodPairings[i].Mass.Equals(Mass))
                    {
                        MassTimeperiodPairings.RemoveAt(i);
                        Found = true;
                    }
                }
            }

            if (Found) ClearCache();
        }

        /// <summary>
        /// Same two-pass purge as the ratio version: collect the periods missing from TPs, then
        /// remove each from all pairings.
        /// </summary>
        public void SynchroniseAgainstTimeperiods(List<TimePeriod> TPs)
        {
            lock (LockingObject)
            {
                List<TimePeriod> TPsToPurge = new List<TimePeriod>();
                foreach (MassTimeperiodsPairing P in MassTimeperiodPairings)
                {
                    foreach (TimePeriod iTP in P.TimePeriods)
                    {
                        if (!TPs.Contains(iTP))
                        {
                            if (!TPsToPurge.Contains(iTP)) TPsToPurge.Add(iTP);
                        }
                    }
                }

                foreach (TimePeriod iTP in TPsToPurge)
                    RemoveTimeperiod(iTP);

                if (TPsToPurge.Count > 0) ClearCache();
            }
        }

        /// <summary>
        /// Each pairing removes every copy equal to aTP.
        /// </summary>
        public void RemoveTimeperiod(TimePeriod aTP)
        {
            lock (LockingObject)
            {
                foreach (MassTimeperiodsPairing P in MassTimeperiodPairings)
                {
                    P.RemoveTimeperiod(aTP);
                }
            }

            ClearCache();
        }


        /// <summary>
        /// Returns the pairing of time-periods associated with a mass (generating a new one if one does not exist).
        /// </summary>
        /// <param name="Mass"></param>
        /// <returns></returns>
        public MassTimeperiodsPairing GetMassTimeperiodPairing(Isotope Mass)
        {
            if (Mass == null) return null;

            lock (LockingObject)
            {
                // Lookup whether this mass is already cached.
                MassTimeperiodsPairing Result;
                // Keyed through Isotope's Equals and hash code.
                if (_Cache_MassTimeperiodPairingsLookUp.TryGetValue(Mass, out Result)) return Result;

                // If we didn't find the result in the cache above, search for it
                foreach (MassTimeperiodsPairing P in MassTimeperiodPairings)
                {
                    // On a cache miss, the first pairing with an equal mass is returned and
                    // cached.
                    if (P.Mass.Equals(Mass))
                    {
                        // Cache the result for later
                        _Cache_MassTimeperiodPairingsLookUp[Mass] = P;
                        return P;
                    }
                }

                // If we didn't find the correct pairing, add it in
                MassTimeperiodsPairing Result2 = new MassTimeperiodsPairing(Mass);
                // The new pairing holds the caller's Mass instance, not a clone.
                MassTimeperiodPairings.Add(Result2);

                // Cache the result for later
                _Cache_MassTimeperiodPairingsLookUp[Mass] = Result2;

                // Return result
                return Result2;
            }
        }
    }



}
