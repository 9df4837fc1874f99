using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Data;

namespace LADRlib.MathLib.Searching
{
    /// <summary>
    /// Searches over lists assumed sorted ascending by the search key. Each method reports through
    /// three out indices, where -1 means none: TargetDPIndex for an exact match, and PrevDPIndex
    /// and NextDPIndex for the neighbours.
    /// </summary>
    public static class BinarySearch
    {
        #region Search Project Sweeps By Time
        /// <summary>
        /// This binary search function searches for target project sweep number in
        /// the MassData list and returns PrevDPIndex and NextDPIndex of the sweep whose
        /// project sweep number is just above the target sweep number.
        /// The function returns project sweep number indices in PrevDPIndex and NextDPIndex
        /// such that targetSN belongs to interval [ PrevDPIndex, NextDPIndex )
        /// incase target SN is not found.
        /// In case target SN is found, TargetDPIndex contains the matching index
        /// </summary>
        /// <param name="MassData">
        /// // MassData is an input - it contains the data list to be searched
        /// </param>
        /// <param name="TargetSweepNumber">
        /// // TargetSN is an input - the project sweep number to be searched
        /// </param>
        /// <param name="TargetDPIndex"></param>
        /// <param name="PrevDPIndex">
        /// // Prev_Matching_Index is an Output - the index of the sweep number immediately preceeding TargetSN
        /// </param>
        /// <param name="NextDPIndex">
        /// // Next_Matching_Index is an Output - the index of the sweep number immediately at or following TargetSN
        /// </param>
        public static void BinarySearchByProjectSweepNumber(List<DataPoint> MassData, Int64 TargetSweepNumber,
                                            out int TargetDPIndex, out int PrevDPIndex, out int NextDPIndex)
        {
            // All outputs start at -1, so each early return below leaves the unset ones meaning
            // none. Callers must check for -1 before indexing.
            TargetDPIndex = -1;
            PrevDPIndex = -1;
            NextDPIndex = -1;

            // A null or empty list returns all three as -1.
            if (MassData == null) { return; }
            if (MassData.Count <= 0) { return; }
            
            // With a single point, an exact match sets only TargetDPIndex and leaves both
            // neighbours at -1, unlike the general case below.
            if (MassData.Count == 1)
            {
                if (TargetSweepNumber == MassData[0].ProjectSweepNumber)
                {
                    TargetDPIndex = 0;
                    return;
                }

                if (TargetSweepNumber < MassData[0].ProjectSweepNumber)
                {
                    NextDPIndex = 0;
                }
                else
                {
                    PrevDPIndex = 0;
                }
                return;
            }
          
            // Targets outside the list set just one side. Below the first point only NextDPIndex
            // is 0; above the last only PrevDPIndex is the last index. Past these checks the
            // target lies within [first, last], so jump_estimate below is never negative.
            if (TargetSweepNumber < MassData[0].ProjectSweepNumber)
            {
                NextDPIndex = 0;
                return;
            }
            if (TargetSweepNumber > MassData[MassData.Count - 1].ProjectSweepNumber)
            {
                PrevDPIndex = MassData.Count - 1;
                return;
            }

            // For efficiency, skip Binary Search if targetSN is simply at the index - which is same as the SN for LADR
            // This assumes a continuous sweep numbering with no gaps - which is mostly true for LADR
            int jump_estimate = System.Convert.ToInt32(TargetSweepNumber - MassData[0].ProjectSweepNumber);
            // The upper bound is still needed because gaps in the numbering push the estimate past
            // the end. Example: first sweep 100 and target 105 give index 5, which holds sweep 105
            // only if no sweep number is missing. Any other value falls through to the binary
            // search.
            if (jump_estimate >= 0 & jump_estimate < MassData.Count)
            {
                if (MassData[jump_estimate].ProjectSweepNumber == TargetSweepNumber)
                {
                    TargetDPIndex = jump_estimate;
                    // On a match, Prev and Next are the match's neighbours, not a bracket. They
                    // stay -1 at the first and last index.
                    if (jump_estimate > 0) { PrevDPIndex = jump_estimate - 1; }
                    if (jump_estimate < MassData.Count - 1) { NextDPIndex = jump_estimate + 1; }

                    return;
                }
            }

            // do a binary search for the target SN
            int startIndex = 0;
            int endIndex = MassData.Count - 1;

            // With duplicate keys, the match returned may be any of the equal entries.
            while (startIndex <= endIndex)
            {
                int middleIndex = (startIndex + endIndex) / 2;
                if (TargetSweepNumber == MassData[middleIndex].ProjectSweepNumber)
                {
                    TargetDPIndex = middleIndex;
                    if (middleIndex > 0) { PrevDPIndex = middleIndex - 1; }
                    if (middleIndex < MassData.Count - 1)  { NextDPIndex = middleIndex + 1; }

                    return;
                }
                else if (TargetSweepNumber < MassData[middleIndex].ProjectSweepNumber)
                { endIndex = middleIndex - 1; }
                else
                { startIndex = middleIndex + 1; }
            }

            // Not found: startIndex is now the first index whose key exceeds the target. The
            // target lies strictly between the first and last keys here, so both outputs get set.
            // Example: keys 10, 11, 13 and target 12 give PrevDPIndex 1 and NextDPIndex 2.
            if (startIndex > 0) { PrevDPIndex = startIndex - 1; }
            NextDPIndex = startIndex;
        }
        #endregion
        #region Search Data By Time
        /// <summary>
        /// This binary search function searches for target time point in
        /// the TimePoints list and returns PrevDPIndex and NextDPIndex of the point whose
        /// time is just above the target time.
        /// The function returns time indices in PrevDPIndex and NextDPIndex
        /// such that targetTime belongs to interval [ PrevDPIndex, NextDPIndex )
        /// incase target time is not found.
        /// In case target time is found, TargetDPIndex contains the matching index
        /// </summary>
        /// <param name="TimePoints">
        /// // TimePoints is an input - it contains the data list to be searched
        /// </param>
        /// <param name="TargetTimePoint">
        /// // TargetTimePoint is an input - the time point to be searched
        /// </param>
        /// <param name="TargetDPIndex"></param>
        /// <param name="PrevDPIndex">
        /// // PrevDPIndex is an Output - the index of the time point immediately preceeding TargetTimePoint
        /// </param>
        /// <param name="NextDPIndex">
        /// // NextDPIndex is an Output - the index of the time point immediately at or following TargetTimePoint
        /// </param>
        public static void BinarySearchByTime(List<double> TimePoints, double TargetTimePoint,
                                            out int TargetDPIndex, out int PrevDPIndex, out int NextDPIndex)
        {
            TargetDPIndex = -1;
            PrevDPIndex = -1;
            NextDPIndex = -1;

            if (TimePoints == null) { return; }
            if (TimePoints.Count <= 0) { return; }
            
            if (TimePoints.Count == 1)
            {
                // Times are matched with exact double equality. A target that differs in the last
                // bit is reported as bracketed, not found.
                if (TargetTimePoint == TimePoints[0])
                {
                    TargetDPIndex = 0;
                    return;
                }

                if (TargetTimePoint < TimePoints[0])
                {
                    NextDPIndex = 0;
                }
                else
                {
                    PrevDPIndex = 0;
                }

                return;
            }
          
            if (TargetTimePoint < TimePoints[0])
            {
                NextDPIndex = 0;
                return;
            }
            if (TargetTimePoint > TimePoints[TimePoints.Count - 1])
            {
                PrevDPIndex = TimePoints.Count - 1;
                return;
            }

            int startIndex = 0;
            int endIndex = TimePoints.Count - 1;

            // For long lists the search window is first narrowed around a linear estimate of the
            // target's index. dt_avg is points per unit of time, the index count over the time
            // span.
            if (TimePoints.Count > 20000)
            {
                // Extrapolate target index based on aerage time increment
                double dt_avg = (endIndex - startIndex) / (TimePoints[endIndex] - TimePoints[startIndex]);
                // The window reaches 100.0 time units either side of the target, plus one index.
                // Example: 30001 points spanning times 0 to 3000 give dt_avg 10, so target 1500
                // yields indices 13999 and 16001.
                int extrapolated_prev = startIndex + System.Convert.ToInt32((TargetTimePoint - 100.0 - TimePoints[startIndex]) * dt_avg) - 1;
                int extrapolated_next = startIndex + System.Convert.ToInt32((TargetTimePoint + 100.0 - TimePoints[startIndex]) * dt_avg) + 1;

                // Each bound is adopted only if it still lies on its side of the target, so
                // narrowing never drops the answer; otherwise the full range stays. The && order
                // matters: an estimate at or below zero fails the first test before the list is
                // read. The target does not exceed the last time, so the prev estimate stays below
                // endIndex.
                if (extrapolated_prev > startIndex && (TimePoints[extrapolated_prev] <= TargetTimePoint))
                { startIndex = extrapolated_prev; }
                // Likewise, a next estimate at or past endIndex is rejected before any read. It
                // cannot be negative because the target is at least the first time.
                if (extrapolated_next < endIndex && (TimePoints[extrapolated_next] >= TargetTimePoint))
                { endIndex = extrapolated_next; }
            }

            // do a binary search for the target Time point
            while (startIndex <= endIndex)
            {
                int middleIndex = (startIndex + endIndex) / 2;
                if (TargetTimePoint == TimePoints[middleIndex])
                {
                    TargetDPIndex = middleIndex;
                    if (middleIndex > 0) { PrevDPIndex = middleIndex - 1; }
                    if (middleIndex < TimePoints.Count - 1) { NextDPIndex = middleIndex + 1; }

                    return;
                }
                else if (TargetTimePoint < TimePoints[middleIndex])
                { endIndex = middleIndex - 1; }
                else
                { startIndex = middleIndex + 1; }
            }

            // Not found: the time at PrevDPIndex is below the target and the time at NextDPIndex
            // is above it.
            if (startIndex > 0) { PrevDPIndex = startIndex - 1; }
            NextDPIndex = startIndex;
        }

        /// <summary>
        /// Same contract as the List&lt;double&gt; overload, keyed on each DataPoint's TimePoint.
        /// The list must be sorted ascending by it.
        /// </summary>
        public static void BinarySearchByTime(List<DataPoint> MassData, double TargetTimePoint,
                                            out int TargetDPIndex, out int PrevDPIndex, out int NextDPIndex)
        {
            TargetDPIndex = -1;
            PrevDPIndex = -1;
            NextDPIndex = -1;

            if (MassData == null) { return; }
            if (MassData.Count <= 0) { return; }

            if (MassData.Count == 1)
            {
                if (TargetTimePoint == MassData[0].TimePoint)
                {
                    TargetDPIndex = 0;
                    return;
                }

                if (TargetTimePoint < MassData[0].TimePoint)
                {
                    NextDPIndex = 0;
                }
                else
                {
                    PrevDPIndex = 0;
                }
                return;
            }

            if (TargetTimePoint < MassData[0].TimePoint)
            {
                NextDPIndex = 0;
                return;
            }
            if (TargetTimePoint > MassData[MassData.Count - 1].TimePoint)
            {
                PrevDPIndex = MassData.Count - 1;
                return;
            }

            int startIndex = 0;
            int endIndex = MassData.Count - 1;

            // Same narrowing as in the List<double> overload, applied to TimePoint.
            if (MassData.Count > 20000)
            {
                // Extrapolate target index based on aerage time increment
                double dt_avg = (endIndex - startIndex) / (MassData[endIndex].TimePoint - MassData[startIndex].TimePoint);
                int extrapolated_prev = startIndex + System.Convert.ToInt32((TargetTimePoint - 100.0 - MassData[startIndex].TimePoint) * dt_avg) - 1;
                int extrapolated_next = startIndex + System.Convert.ToInt32((TargetTimePoint + 100.0 - MassData[startIndex].TimePoint) * dt_avg) + 1;
                
                if (extrapolated_prev > startIndex && (MassData[extrapolated_prev].TimePoint <= TargetTimePoint))
                { startIndex = extrapolated_prev; }
                if (extrapolated_next < endIndex && (MassData[extrapolated_next].TimePoint >= TargetTimePoint))
                { endIndex = extrapolated_next; }
            }

            // do a binary search for the target Time point
            while (startIndex <= endIndex)
            {
                int middleIndex = (startIndex + endIndex) / 2;
                if (TargetTimePoint == MassData[middleIndex].TimePoint)
                {
                    TargetDPIndex = middleIndex;
                    if (middleIndex > 0) { PrevDPIndex = middleIndex - 1; }
                    if (middleIndex < MassData.Count - 1) { NextDPIndex = middleIndex + 1; }

                    return;
                }
                else if (TargetTimePoint < MassData[middleIndex].TimePoint)
                { endIndex = middleIndex - 1; }
                else
                { startIndex = middleIndex + 1; }
            }

            if (startIndex > 0) { PrevDPIndex = startIndex - 1; }
            NextDPIndex = startIndex;
        }

        /// <summary>
        /// Same contract again, for NormDataPoint lists sorted ascending by TimePoint.
        /// </summary>
        public static void BinarySearchByTime(List<NormDataPoint> MassData, double TargetTimePoint,
                                            out int TargetDPIndex, out int PrevDPIndex, out int NextDPIndex)
        {
            TargetDPIndex = -1;
            PrevDPIndex = -1;
            NextDPIndex = -1;

            if (MassData == null) { return; }
            if (MassData.Count <= 0) { return; }

            if (MassData.Count == 1)
            {
                if (TargetTimePoint == MassData[0].TimePoint)
                {
                    TargetDPIndex = 0;
                    return;
                }

                if (TargetTimePoint < MassData[0].TimePoint)
                {
                    NextDPIndex = 0;
                }
                else
                {
                    PrevDPIndex = 0;
                }
                return;
            }

            if (TargetTimePoint < MassData[0].TimePoint)
            {
                NextDPIndex = 0;
                return;
            }
            if (TargetTimePoint > MassData[MassData.Count - 1].TimePoint)
            {
                PrevDPIndex = MassData.Count - 1;
                return;
            }

            int startIndex = 0;
            int endIndex = MassData.Count - 1;

            if (MassData.Count > 20000)
            {
                // Extrapolate target index based on aerage time increment
                double dt_avg = (endIndex - startIndex) / (MassData[endIndex].TimePoint - MassData[startIndex].TimePoint);
                int extrapolated_prev = startIndex + System.Convert.ToInt32((TargetTimePoint - 100.0 - MassData[startIndex].TimePoint) * dt_avg) - 1;
                int extrapolated_next = startIndex + System.Convert.ToInt32((TargetTimePoint + 100.0 - MassData[startIndex].TimePoint) * dt_avg) + 1;

                if (extrapolated_prev > startIndex && (MassData[extrapolated_prev].TimePoint <= TargetTimePoint))
                { startIndex = extrapolated_prev; }
                if (extrapolated_next < endIndex && (MassData[extrapolated_next].TimePoint >= TargetTimePoint))
                { endIndex = extrapolated_next; }
            }

            // do a binary search for the target Time point
            while (startIndex <= endIndex)
            {
                int middleIndex = (startIndex + endIndex) / 2;
                if (TargetTimePoint == MassData[middleIndex].TimePoint)
                {
                    TargetDPIndex = middleIndex;
                    if (middleIndex > 0) { PrevDPIndex = middleIndex - 1; }
                    if (middleIndex < MassData.Count - 1) { NextDPIndex = middleIndex + 1; }

                    return;
                }
                else if (TargetTimePoint < MassData[middleIndex].TimePoint)
                { endIndex = middleIndex - 1; }
                else
                { startIndex = middleIndex + 1; }
            }

            if (startIndex > 0) { PrevDPIndex = startIndex - 1; }
            NextDPIndex = startIndex;
        }
        #endregion
    }
}
