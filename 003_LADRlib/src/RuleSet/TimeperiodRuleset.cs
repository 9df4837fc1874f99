/*
 * Serializable list of applicable time periods that answers whether a point, a period or a list of
 * periods lies within one of them. Additions store clones and mark the list unsorted. Sort orders
 * the list and then Consolodate merges overlapping or touching neighbours. After that,
 * ValidForTimePeriod can stop scanning early. There is no lock and no answer cache, so lookups
 * always scan the current list.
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
    public class TimeperiodRuleset
    {
        [System.Xml.Serialization.XmlElement("ATPs")]
        public List<TimePeriod> ApplicableTimePeriods = new List<TimePeriod>();

        /// <summary>
        /// False after construction and after any change that can break order; true only once Sort
        /// has both sorted and merged the list.
        /// </summary>
        private bool TimePeriodsSorted;

        public TimeperiodRuleset()
        {
        }

        public TimeperiodRuleset(double StartTime, double EndTime)
        {
            ApplicableTimePeriods.Add(new TimePeriod(StartTime, EndTime));
        }
        
        public bool IsEmpty()
        {
            if (ApplicableTimePeriods == null)
                return true;
            if (ApplicableTimePeriods.Count <= 0)
                return true;
            return false;
        }

        /// <summary>
        /// Replaces the list with one period from 0 to MaxValue, so every time in that range
        /// becomes valid.
        /// </summary>
        public void FullApplicability(double MaxValue)
        {
            ApplicableTimePeriods.Clear();
            ApplicableTimePeriods.Add(new TimePeriod(0.0,MaxValue));
        }

        public void ClearApplicability()
        {
            ApplicableTimePeriods.Clear();
        }

        public TimeperiodRuleset Clone()
        {
            TimeperiodRuleset NewRuleset = new TimeperiodRuleset();
            if (ApplicableTimePeriods != null)
            {
                foreach (TimePeriod tp in ApplicableTimePeriods)
                    NewRuleset.ApplicableTimePeriods.Add(tp.Clone());
            }

            // The flag is copied because the cloned periods keep the same order.
            NewRuleset.TimePeriodsSorted = TimePeriodsSorted;
            return NewRuleset;
        }

        public List<TimePeriod> GetApplicableTimePeriods()
        {
            List<TimePeriod> Ret = new List<TimePeriod>();
            for (int i = 0; i < ApplicableTimePeriods.Count; i++)
                Ret.Add(ApplicableTimePeriods[i].Clone());
            return Ret;
        }

        /// <summary>
        /// Merging happens only here, so until Sort is called the list may hold overlapping periods
        /// and lookups scan it in full.
        /// </summary>
        public void Sort()
        {
            if (!TimePeriodsSorted)
            {
                ApplicableTimePeriods.Sort();
                Consolodate();
                TimePeriodsSorted = true;
            }
        }

        /// <summary>
        /// Assumes the list is sorted by start. Each pass walks adjacent pairs, and a pair that
        /// overlaps or touches becomes one period spanning its smallest to largest endpoint. Passes
        /// repeat until one makes no merge or a single period remains. For example,
        /// [0,5],[5,8],[9,12] becomes [0,8],[9,12] in the first pass, and the second pass finds
        /// nothing and stops.
        /// </summary>
        public void Consolodate()
        {
            if (ApplicableTimePeriods.Count <= 1)
                return;

            bool Consolodated = false;
            do
            {
                Consolodated = false;
                // Built fresh each pass and swapped in afterwards, so the pair indices stay valid
                // during the walk.
                List<TimePeriod> NewTPs = new List<TimePeriod>(ApplicableTimePeriods.Count);
                for (int i = 0; i < ApplicableTimePeriods.Count - 1; i++)                
                {
                    if (ApplicableTimePeriods[i].Intersects(ApplicableTimePeriods[i + 1]) ||
                        ApplicableTimePeriods[i].EndTime == ApplicableTimePeriods[i + 1].StartTime)
                    {
                        List<double> EndpointsSorted = new List<double>(4);
                        EndpointsSorted.Add(ApplicableTimePeriods[i].StartTime);
                        EndpointsSorted.Add(ApplicableTimePeriods[i].EndTime);
                        EndpointsSorted.Add(ApplicableTimePeriods[i + 1].StartTime);
                        EndpointsSorted.Add(ApplicableTimePeriods[i + 1].EndTime);

                        TimePeriod ConsolodatedTP = new TimePeriod(
                            EndpointsSorted.Min(),
                            EndpointsSorted.Max()
                                                                   );
                        NewTPs.Add(ConsolodatedTP);
                        // Skips the partner just merged. If exactly one element remains after it,
                        // the loop will end before visiting it, so it is appended here.
                        i++;
                        if (i == ApplicableTimePeriods.Count - 2)
                            NewTPs.Add(ApplicableTimePeriods[i + 1]);
                        Consolodated = true;
                    }
                    else
                    {
                        // On the last pair both elements are added, since the loop never starts a
                        // pair at the final index.
                        if (i == ApplicableTimePeriods.Count - 2)
                        {
                            NewTPs.Add(ApplicableTimePeriods[i]);
                            NewTPs.Add(ApplicableTimePeriods[i + 1]);
                        }
                        else
                            NewTPs.Add(ApplicableTimePeriods[i]);
                    }
                }
                
                ApplicableTimePeriods.Clear();
                ApplicableTimePeriods.AddRange(NewTPs);
            } while (Consolodated && ApplicableTimePeriods.Count > 1);
        }
        
        public int GetLastIndex()
        {
            return ApplicableTimePeriods.Count - 1;
        }

        public void AddTimePeriods(List<TimePeriod> TimePeriods)
        {
            foreach (TimePeriod tp in TimePeriods)
                AddTimePeriod(tp);
        }

        public void AddTimePeriod(TimePeriod TimePeriod)
        {
            // An equal entry already stored is skipped and the flag left alone, so a sorted,
            // merged list keeps its mark.
            if (!ApplicableTimePeriods.Contains(TimePeriod))
            {
                ApplicableTimePeriods.Add(TimePeriod.Clone());
                TimePeriodsSorted = false;
            }
        }

        public void SetTimePeriod(TimePeriod TimePeriod)
        {
            ClearApplicability();
            AddTimePeriod(TimePeriod);
        }

        public void SetTimePeriods(List<TimePeriod> TimePeriods)
        {
            ClearApplicability();
            AddTimePeriods(TimePeriods);
        }

        public void RemoveTimeperiod(TimePeriod aTP)
        {
            while (ApplicableTimePeriods.Contains(aTP))
            {
                ApplicableTimePeriods.Remove(aTP);
            }
        }

        /// <summary>
        /// Removal keeps the order, so the sort flag is left as it is.
        /// </summary>
        public void RemoveTimeperiodAt(int Index)
        {
            ApplicableTimePeriods.RemoveAt(Index);
        }

        public void UpdateStartTime(int Index, double NewStartTime)
        {
            // Edits the stored period in place and marks the list unsorted, so the next Sort
            // re-orders and re-merges it.
            ApplicableTimePeriods[Index].StartTime = NewStartTime;
            TimePeriodsSorted = false;
        }

        public void UpdateEndTime(int Index, double NewEndTime)
        {
            ApplicableTimePeriods[Index].EndTime = NewEndTime;
            TimePeriodsSorted = false;
        }

        public void UpdateTimeperiod(int Index, TimePeriod NewTP)
        {
            UpdateTimeperiod(Index, NewTP.StartTime, NewTP.EndTime);
        }

        /// <summary>
        /// Unlike the index overloads, this removes every entry equal to OldTP and then appends a
        /// clone of NewTP through AddTimePeriod.
        /// </summary>
        public void UpdateTimeperiod(TimePeriod OldTP, TimePeriod NewTP)
        {
            RemoveTimeperiod(OldTP);
            AddTimePeriod(NewTP);
        }

        public void UpdateTimeperiod(int Index, double NewStartTime, double NewEndTime)
        {
            ApplicableTimePeriods[Index].StartTime = NewStartTime;
            ApplicableTimePeriods[Index].EndTime = NewEndTime;
            TimePeriodsSorted = false;
        }
        
        public bool ValidForTimePoint(double TimePoint)
        {
            // A point is treated as a zero-length period.
            return ValidForTimePeriod(new TimePeriod(TimePoint, TimePoint));
        }

        public bool ValidForTimePeriod(TimePeriod TimePeriod)
        {
            if (ApplicableTimePeriods == null)
                return false;
            if (ApplicableTimePeriods.Count <= 0)
                return false;

            for (int i = 0; i < ApplicableTimePeriods.Count; i++)
            {
                if (ApplicableTimePeriods[i].Contains(TimePeriod))
                    return true;
                // The early exit applies only when sorted: every later period then starts even
                // later, so none can contain a query that ends before this start. Unsorted lists
                // are scanned in full.
                if (TimePeriodsSorted && ApplicableTimePeriods[i].StartTime > TimePeriod.EndTime)
                    break;
            }

            return false;
        }

        public bool ValidForTimePeriods(List<TimePeriod> TimePeriods)
        {
            if (ApplicableTimePeriods == null)
                return false;
            if (ApplicableTimePeriods.Count <= 0)
                return false;
            // An empty query list returns true once the rule set holds at least one period.
            for (int i = 0; i < TimePeriods.Count; i++)
            {
                if (!ValidForTimePeriod(TimePeriods[i]))
                    return false;
            }

            return true;
        }

        public bool ShouldSerializeApplicableTimePeriods()
        {
            // Matches the field name for XmlSerializer, so the ATPs element is omitted when the
            // list is null or empty.
            return ApplicableTimePeriods != null && ApplicableTimePeriods.Count > 0;
        }
    }
}
