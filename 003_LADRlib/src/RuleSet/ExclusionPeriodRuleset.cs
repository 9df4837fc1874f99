using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Processing;

namespace LADRlib.RuleSet
{
    // in this context, the timeperiod has the teeniest potential to save space
    // if an inclusion timeperiod matches an exclusion timeperiod, then we dont care about the old one'
    // so, the exclusion period is a simpler and more compact object that simply says these things aren't valid
    // thats it. nothing else to it, no special business
    // also no "TimePeriodsSorted" because they just dont need it.
    [Serializable()]
    public class ExclusionPeriodRuleset
    {
        /// <summary>
        /// A short element name keeps the serialized XML compact.
        /// </summary>
        [System.Xml.Serialization.XmlElement("EP")]
        public List<TimePeriod> ExclusionPeriods = new List<TimePeriod>();

        public ExclusionPeriodRuleset()
        {
        }

        public void Clear()
        {
            ExclusionPeriods.Clear();
        }

        /// <summary>
        /// A null list on the source gives an empty clone instead of throwing.
        /// </summary>
        public ExclusionPeriodRuleset Clone()
        {
            ExclusionPeriodRuleset Ret = new ExclusionPeriodRuleset();
            if (ExclusionPeriods != null)
            {
                foreach (var a in ExclusionPeriods)
                    Ret.ExclusionPeriods.Add(a.Clone());
            }
            return Ret;
        }

        /// <summary>
        /// Returns -1 when the list is empty.
        /// </summary>
        public int GetLastIndex()
        {
            return ExclusionPeriods.Count - 1;
        }

        public void AddTimePeriods(List<TimePeriod> TimePeriods)
        {
            foreach (TimePeriod tp in TimePeriods)
                AddTimePeriod(tp);
        }

        public void AddTimePeriod(TimePeriod TimePeriod)
        {
            // Equal periods are skipped, and a clone is stored so the caller's object stays
            // separate.
            if (!ExclusionPeriods.Contains(TimePeriod))
                ExclusionPeriods.Add(TimePeriod.Clone());
        }

        public void RemoveTimeperiod(TimePeriod aTP)
        {
            // Remove drops only the first match, so the loop clears every equal entry.
            while (ExclusionPeriods.Contains(aTP))
            {
                ExclusionPeriods.Remove(aTP);
            }
        }

        /// <summary>
        /// This is a linear scan with no early exit, so the order of the list does not matter here.
        /// </summary>
        public bool IsExcluded(TimePeriod TimePeriod)
        {
            if (ExclusionPeriods == null)
                return false;
            if (ExclusionPeriods.Count <= 0)
                return false;

            for (int i = 0; i < ExclusionPeriods.Count; i++)
            {
                if (ExclusionPeriods[i].Contains(TimePeriod))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Every period must be excluded. An empty input returns true when exclusions exist, and
        /// false when there are none.
        /// </summary>
        public bool AreExcluded(List<TimePeriod> TimePeriods)
        {
            if (ExclusionPeriods == null)
                return false;
            if (ExclusionPeriods.Count <= 0)
                return false;

            foreach (var a in TimePeriods)
            {
                if (!IsExcluded(a))
                    return false;
            }
            return true;
        }

        public bool IsEmpty()
        {
            if (ExclusionPeriods == null)
                return true;
            if (ExclusionPeriods.Count <= 0)
                return true;
            return false;
        }

        /// <summary>
        /// Uses ==, which compares references unless TimePeriod overloads it. Matching entries are
        /// edited in place through Set.
        /// </summary>
        public void UpdateTimePeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
            for (int i = 0; i < ExclusionPeriods.Count; i++)
            {
                if (ExclusionPeriods[i] == OldTP)
                {
                    ExclusionPeriods[i].Set(NewTP);
                }
            }
        }

        public bool ShouldSerializeApplicableTimePeriods()
        {
            return ExclusionPeriods != null && ExclusionPeriods.Count > 0;
        }
    }
}
