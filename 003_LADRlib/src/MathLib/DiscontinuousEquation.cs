using System;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Piecewise curve: BreakPoints must be sorted ascending, and Eqns[i] applies from
    /// BreakPoints[i] up to the next break point, so both arrays are expected to have the same
    /// length.
    /// </summary>
    [Serializable]
    public class DiscontinuousEquation
    {
        public double[] BreakPoints;
        public Equation[] Eqns;

        public DiscontinuousEquation()
        {
            return;
        }

        public DiscontinuousEquation(double[] _BPs, Equation[] _Eqns)
        {
            BreakPoints = _BPs;
            Eqns = _Eqns;
        }

        /// <summary>
        /// Scales every piece by the same factor; a null Eqns array is left alone, but a null entry
        /// inside it would throw.
        /// </summary>
        public void ScaleInPlace(double ScalingFactor)
        {
            if (Eqns != null)
            {
                for (int i = 0; i < Eqns.Length; i++)
                {
                    Eqns[i].ScaleInPlace(ScalingFactor);
                }
            }
        }

        /// <summary>
        /// Evaluates the piece selected for x; with no break points GetEquation returns null, so
        /// this throws instead of returning NaN.
        /// </summary>
        public double Compute(double x)
        {
            return GetEquation(x).Compute(x);
        }

        /// <summary>
        /// The arrays are new and each Equation entry is cloned, so scaling the clone leaves the
        /// original as it was.
        /// </summary>
        public DiscontinuousEquation Clone()
        {
            var NewObj = new DiscontinuousEquation();
            if (BreakPoints != null)
            {
                NewObj.BreakPoints = new double[BreakPoints.Length];
                BreakPoints.CopyTo(NewObj.BreakPoints, 0);
            }
            if (Eqns != null)
            {
                NewObj.Eqns = Array.ConvertAll(Eqns, E => E?.Clone());
            }
            return NewObj;
        }

        /// <summary>
        /// A time before the first break point uses the first piece and a time after the last uses
        /// the last piece, so the curve is extended flat-by-piece past both ends. Example with
        /// BreakPoints {0, 10, 20}: t=5 uses Eqns[0], t=10 uses Eqns[1], t=-3 uses Eqns[0], t=25
        /// uses Eqns[2].
        /// </summary>
        private Equation GetEquation(double Timepoint)
        {
            // This wants to use Timepoint to get the equation we need to use. Use BreakPoints and the times to search for the exact equation.
            int TargetIndex, PrevIndex, NextIndex;
            BinarySearchByTime(Timepoint, out TargetIndex, out PrevIndex, out NextIndex);
            // All three indices are -1 only when BreakPoints is null or empty; every other outcome
            // sets at least one of them.
            if (TargetIndex < 0 & PrevIndex < 0 & NextIndex < 0)
            {
                // We didn't find anything. This can happen if there are no BreakPoints
                return null;
            }
            else if (TargetIndex >= 0)
            {
                // We found the timepoint directly!
                return Eqns[TargetIndex];
            }
            else if (PrevIndex >= 0 & NextIndex >= 0)
            {
                // We found two adjacent timepoints but not the direct timepoint. Use the preceding one.
                return Eqns[PrevIndex];
            }
            else if (PrevIndex >= 0)
            {
                return Eqns[PrevIndex];
            }
            else if (NextIndex >= 0)
            {
                return Eqns[NextIndex];
            }
            else
            {
                throw new Exception("Logic failure.");
            }
        }

        /// <summary>
        /// Requires BreakPoints sorted ascending; on an unsorted array the halving step can skip
        /// the right index without any error.
        /// </summary>
        private void BinarySearchByTime(double TargetTimePoint, out int TargetIndex, out int PrevIndex, out int NextIndex)
        {
            /*
             * This searches the list of BreakPoints for a requested time point, TargetTimePoint.
             * This will try to find the TargetTimePoint within the list of BreakPoints.
             * If found, the index to that value will be set in TargetIndex, and PrevIndex and NextIndex are set to its neighbours where they exist.
             * If NOT found, the indices to the closest following (next) and preceeding (prev) datapoints will be returned. TargetIndex will be set to -1.
             * If we are searching before the start of BreakPoints (TargetTime is less than BreakPoints(0).TimePoint), then PrevIndex will be set to -1 and NextIndex will be set to 0.
             * If we are searching after the end of BreakPoints (TargetTime is greater than the time at BreakPoints(BreakPoints.Count - 1).TimePoint), then PrevIndex will be set to the last point in Data, BreakPoints.Count - 1 and NextIndex will be set to -1.
             * 
             * This emplys an extremely fast search method for a sorted list, called the binary search technique. It relies on progressively cutting the search area in half until the target value is either found, or it is determined cannot be found.
             * 
             * For very large lists (more than 20000 break points), the search window is first narrowed by estimating the index from the average spacing of the break points, widened by 100 time units on either side.
             */

            TargetIndex = -1;
            PrevIndex = -1;
            NextIndex = -1;
            if (BreakPoints == null)
            {
                return;
            }
            if (BreakPoints.Length == 0)
            {
                return;
            }
            // A single break point is handled before the general search so the neighbour logic
            // below can always assume at least two entries.
            if (BreakPoints.Length == 1)
            {
                // There is only 1 value in the entire list. This is a simple search then
                if (TargetTimePoint == BreakPoints[0])
                {
                    // We found the target value!
                    TargetIndex = 0;
                    return;
                }
                else if (TargetTimePoint < BreakPoints[0])
                {
                    // We did not find it, the target is earlier then the first value found
                    NextIndex = 0;
                    return;
                }
                else
                {
                    // We did not find it, the target is later then the first value founf
                    PrevIndex = 0;
                    return;
                }
            }
            // There is more then 1 item in the entire list.. lets start the actual Binary Search Algorithm
            int MinIndex = 0;
            int MaxIndex = BreakPoints.Length - 1;
            int MidIndex;
            // Times outside the range return early, which also keeps the index estimate below from
            // landing outside the array.
            if (TargetTimePoint < BreakPoints[0])
            {
                // We are before the start of data.. we can return
                NextIndex = 0;
                return;
            }
            else if (TargetTimePoint > BreakPoints[BreakPoints.Length - 1])
            {
                // We are after the end of data.. we can return
                PrevIndex = BreakPoints.Length - 1;
                return;
            }
            // Attempt to accelarte the search process now. Assuming we are not right at the ends of our search, we can attempt to cut the list in half now with great accuracy.
            else if (BreakPoints.Length > 20000)
            {
                // We have a sufficiently large data list to start attempting to cut the min and max index closer to the values we are searching for.
                // Calculate the number of indices per second of data.
                double IndexPerTime = (MaxIndex - MinIndex) / (BreakPoints[MaxIndex] - BreakPoints[MinIndex]);
                // When we attempt to cut the size in half, widen the search window by about 100 seconds. There is always a possibility that the data is not evenly spaced.. that is, 1 index per second is a gross assumption. This is to accommodate that potential. It rarely hurts to be less aggressive in dividing the search window.
                int NewMinGuessIndex = MinIndex + System.Convert.ToInt32((TargetTimePoint - 100.0 - BreakPoints[MinIndex]) * IndexPerTime) - 1;
                int NewMaxGuessIndex = MinIndex + System.Convert.ToInt32((TargetTimePoint + 100.0 - BreakPoints[MinIndex]) * IndexPerTime) + 1;
                // The guessed index is only read when it lies strictly inside the current bounds,
                // which keeps the array access within range.
                if (NewMinGuessIndex > MinIndex && BreakPoints[NewMinGuessIndex] <= TargetTimePoint)
                {
                    MinIndex = NewMinGuessIndex;
                }
                if (NewMaxGuessIndex < MaxIndex && BreakPoints[NewMaxGuessIndex] >= TargetTimePoint)
                {
                    MaxIndex = NewMaxGuessIndex;
                }
            }
            // Do the actual binary search algorithm now.
            while (MinIndex <= MaxIndex)
            {
                MidIndex = (MinIndex + MaxIndex) / 2;
                if (TargetTimePoint == BreakPoints[MidIndex])
                {
                    // We found the target value!
                    TargetIndex = MidIndex;
                    if (MidIndex > 0)
                    {
                        // There is a prior value to be had here as well.
                        PrevIndex = MidIndex - 1;
                    }
                    if (MidIndex < BreakPoints.Length - 1)
                    {
                        // There is a next value to be had here as well.
                        NextIndex = MidIndex + 1;
                    }
                    return;
                }
                else if (TargetTimePoint < BreakPoints[MidIndex])
                {
                    // The desired target is LESS THAN the value at the mid position. The desired target must lie to the left of the mid position.
                    MaxIndex = MidIndex - 1;
                }
                else
                {
                    // The desired target is GREATER THAN the value at the mid position. The desired target must lie to the right of the mid position.
                    MinIndex = MidIndex + 1;
                }
            }
            // If we get this far, it means we left the search loop above with a negative result.. the target value is not in the list.. so set the neighbouring indices.
            if (MinIndex > 0)
            {
                PrevIndex = MinIndex - 1;
            }
            NextIndex = MinIndex;

            return;
        }
    }
}
