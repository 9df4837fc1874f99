/*
 * Keeps running extremes of count, CPS and time values that are fed in one at a time. Each Update
 * method drops NaN or infinite input, seeds its statistics from the first finite value, then
 * widens them with each later value. Fields start as NaN to mean that nothing has been recorded
 * yet. Clone copies all twelve values, and AnyPoints reports whether every category has been fed.
 */
using System;

namespace LADRlib.Data
{
    [Serializable]
    public class MaxMinDataStats
    {
        /// <summary>
        /// NaN is the "unset" marker; any comparison with NaN is false, so a field must be seeded
        /// before it can change.
        /// </summary>
        public double MaxCounts = double.NaN;
        public double MinCounts = double.NaN;
        /// <summary>
        /// The _NonZero fields and the ClosestToZero fields skip values that are exactly zero.
        /// </summary>
        public double MaxCounts_NonZero = double.NaN;
        public double MinCounts_NonZero = double.NaN;
        public double Counts_ClosestToZero = double.NaN; 

        public double MaxCPS = double.NaN;
        public double MinCPS = double.NaN;
        public double MaxCPS_NonZero = double.NaN;
        public double MinCPS_NonZero = double.NaN;
        public double CPS_ClosestToZero = double.NaN;

        public double MaxTime = double.NaN;
        public double MinTime = double.NaN;

        public bool AnyPoints()
        {
            // True only once MaxCounts, MaxCPS and MaxTime have each received at least one finite
            // value.
            return (!Double.IsNaN(MaxCounts) & !Double.IsNaN(MaxCPS) & !Double.IsNaN(MaxTime));
        }

        public MaxMinDataStats Clone()
        {
            MaxMinDataStats ReturnStats = new MaxMinDataStats();
            ReturnStats.MaxCounts = this.MaxCounts;
            ReturnStats.MinCounts = this.MinCounts;
            ReturnStats.MaxCounts_NonZero = this.MaxCounts_NonZero;
            ReturnStats.MinCounts_NonZero = this.MinCounts_NonZero;
            ReturnStats.Counts_ClosestToZero = this.Counts_ClosestToZero;

            ReturnStats.MaxCPS = this.MaxCPS;
            ReturnStats.MinCPS = this.MinCPS;
            ReturnStats.MaxCPS_NonZero = this.MaxCPS_NonZero;
            ReturnStats.MinCPS_NonZero = this.MinCPS_NonZero;
            ReturnStats.CPS_ClosestToZero = this.CPS_ClosestToZero;

            ReturnStats.MaxTime = this.MaxTime;
            ReturnStats.MinTime = this.MinTime;

            return ReturnStats;
        }

        public void UpdateCounts(double CountsValue)
        {
            // Rejecting NaN and infinity here means no extreme can ever become NaN again or become
            // infinite.
            if (Double.IsNaN(CountsValue) || Double.IsInfinity(CountsValue)) { return; }

            // Seeding must come before the comparisons below, because a comparison against NaN
            // would never update the field.
            if (Double.IsNaN(this.MaxCounts)) { this.MaxCounts = CountsValue; }
            if (Double.IsNaN(this.MinCounts)) { this.MinCounts = CountsValue; }

            if (CountsValue > this.MaxCounts) { this.MaxCounts = CountsValue; }
            if (CountsValue < this.MinCounts) { this.MinCounts = CountsValue; }

            // Example: feed 0, 4, -1. Then MaxCounts=4 and MinCounts=-1. The 0 is skipped here, 4
            // seeds the NonZero fields, and -1 gives MinCounts_NonZero=-1 and
            // Counts_ClosestToZero=-1.
            if (CountsValue != 0)
            {
                if (Double.IsNaN(this.MaxCounts_NonZero)) { this.MaxCounts_NonZero = CountsValue; }
                if (Double.IsNaN(this.MinCounts_NonZero)) { this.MinCounts_NonZero = CountsValue; }
                if (Double.IsNaN(this.Counts_ClosestToZero)) { this.Counts_ClosestToZero = CountsValue; }

                if (CountsValue > this.MaxCounts_NonZero) { this.MaxCounts_NonZero = CountsValue; }
                if (CountsValue < this.MinCounts_NonZero) { this.MinCounts_NonZero = CountsValue; }
                // This keeps the sign of the value with the smallest magnitude. On a tie, such as
                // -2 then 2, the first value stays because the test is strict.
                if (Math.Abs(CountsValue) < Math.Abs(Counts_ClosestToZero)) { Counts_ClosestToZero = CountsValue; }
            }
        }

        public void UpdateCPS(double CPSValue)
        {
            // Follows the same seeding and nonzero rules as UpdateCounts, applied to the CPS
            // fields.
            if (Double.IsNaN(CPSValue) || Double.IsInfinity(CPSValue)) { return; }
            if (Double.IsNaN(this.MaxCPS)) { this.MaxCPS = CPSValue; }
            if (Double.IsNaN(this.MinCPS)) { this.MinCPS = CPSValue; }

            if (CPSValue > this.MaxCPS) { this.MaxCPS = CPSValue; }
            if (CPSValue < this.MinCPS) { this.MinCPS = CPSValue; }

            if (CPSValue != 0)
            {
                if (Double.IsNaN(this.MaxCPS_NonZero)) { this.MaxCPS_NonZero = CPSValue; }
                if (Double.IsNaN(this.MinCPS_NonZero)) { this.MinCPS_NonZero = CPSValue; }
                if (Double.IsNaN(this.CPS_ClosestToZero)) { this.CPS_ClosestToZero = CPSValue; }

                if (CPSValue > this.MaxCPS_NonZero) { this.MaxCPS_NonZero = CPSValue; }
                if (CPSValue < this.MinCPS_NonZero) { this.MinCPS_NonZero = CPSValue; }
                if (Math.Abs(CPSValue) < Math.Abs(this.CPS_ClosestToZero)) { this.CPS_ClosestToZero = CPSValue; }
            }
        }

        public void UpdateTime(double TimeValue)
        {
            // Time tracks only the range, with no nonzero or closest-to-zero variants.
            if (Double.IsNaN(TimeValue) || Double.IsInfinity(TimeValue)) { return; }
            if (Double.IsNaN(this.MaxTime)) { this.MaxTime = TimeValue; }
            if (Double.IsNaN(this.MinTime)) { this.MinTime = TimeValue; }

            if (TimeValue > this.MaxTime) { this.MaxTime = TimeValue; }
            if (TimeValue < this.MinTime) { this.MinTime = TimeValue; }
        }
    }
}
