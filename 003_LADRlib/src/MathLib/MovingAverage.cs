using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.MathLib
{
    public static class MovingAverage
    {
        /// <summary>
        /// Pairs the lists element by element; the longer list is truncated to the shorter length.
        /// </summary>
        public static List<Tuple<double, double>> Combine(List<double> Xs, List<double> Ys)
        {
            int MaxValues = new[] { Xs.Count, Ys.Count }.Min();
            var Temp = new List<Tuple<double, double>>(MaxValues);
            for (int n = 0; n < MaxValues; n++)
            {
                Temp.Add(new Tuple<double, double>(Xs[n], Ys[n]));
            }
            return Temp;
        }

        /// <summary>
        /// Moving Average Bin takes values in bins of size NumPerBin and averages them together. It returns a List of tuples of Values. Each tuple is the average and standard deviation of overlapping points, and then returns these overlapping values in order.
        /// WARNING: Values sorted according to Item1 MUST be strictly greater then or less then - it cannot be equal to!
        /// </summary>
        public static List<Tuple<Value, Value>> MovingAverageBin(List<Tuple<double, double>> SortedValues, int NumPerBin)
        {
            List<Tuple<Value, Value>> Averaged = new List<Tuple<Value, Value>>();
            if (SortedValues.Count <= 0)
                return Averaged;


            List<double> BinItem1 = new List<double>();
            List<double> BinItem2 = new List<double>();
            double Item1Value = SortedValues[0].Item1;
            for (int i = 0; i < SortedValues.Count; i++)
            {
                // Checked before adding, so a full bin is only emitted once the next point
                // arrives; the flush after the loop emits the last bin.
                if (BinItem1.Count >= NumPerBin)
                {
                    // If we have accumulated the maximum number of items per bin, reduce them to an average
                    var Item1Reduced = ValueStats.MeanWithStdDev(BinItem1);
                    var Item2Reduced = ValueStats.MeanWithStdDev(BinItem2);
                    Averaged.Add(new Tuple<Value, Value>(Item1Reduced, Item2Reduced));
                    // Clear the bins marking the start of a new bin
                    BinItem1.Clear();
                    BinItem2.Clear();
                }
                // Regardless of if the bin was filled or just integrated, we have not added any items to the active bin this go through
                BinItem1.Add(SortedValues[i].Item1);
                BinItem2.Add(SortedValues[i].Item2);
            }
            if (BinItem1.Count > 0)
            {
                // Flush the last bin now.
                var Item1Reduced = ValueStats.MeanWithStdDev(BinItem1);
                var Item2Reduced = ValueStats.MeanWithStdDev(BinItem2);
                Averaged.Add(new Tuple<Value, Value>(Item1Reduced, Item2Reduced));
            }
            return Averaged;
        }

        /// <summary>
        /// Moving Average Window takes values in bins of a specified X-Range (called MovingAverageWindow here) and averages all points in that range.
        /// WARNING: Values sorted according to Item1 MUST be strictly greater then or less then - it cannot be equal to!
        /// </summary>
        public static List<Tuple<Value, Value>> MovingAverageWindow(List<Tuple<double, double>> SortedValues, double MovingAverageWindow)
        {
            List<Tuple<Value, Value>> Averaged = new List<Tuple<Value, Value>>();
            if (SortedValues.Count <= 0)
                return Averaged;

            List<double> BinItem1 = new List<double>();
            List<double> BinItem2 = new List<double>();
            var Item1Value = SortedValues[0].Item1;
            var UpperLimit = Item1Value + MovingAverageWindow;
            for (int i = 0; i < SortedValues.Count; i++)
            {
                // Requires SortedValues ascending by Item1; unsorted input would close bins early.
                if (SortedValues[i].Item1 > UpperLimit)
                {
                    // If we've exceeded the active bin, take the current points that we have and walk the bin back if needed.
                    if (BinItem1.Count > 0)
                    {
                        // Reduce the points of the finished bin to an average
                        var Item1Reduced = ValueStats.MeanWithStdDev(BinItem1);
                        var Item2Reduced = ValueStats.MeanWithStdDev(BinItem2);
                        Averaged.Add(new Tuple<Value, Value>(Item1Reduced, Item2Reduced));
                    }
                    // i is always above 0 here, because the first point sets the limit and cannot
                    // exceed it; the else branch is never taken.
                    if (i > 0)
                    {
                        // Backup the bin by once tuple so we can have the last point added to the next bin as well (acts as an overlap)
                        Item1Value = SortedValues[i - 1].Item1;
                    }
                    else
                    {
                        Item1Value = SortedValues[i].Item1;
                    }
                    UpperLimit = Item1Value + MovingAverageWindow;

                    // Clear the bins marking the start of a new bin
                    BinItem1.Clear();
                    BinItem2.Clear();
                    if (i > 0)
                    {
                        BinItem1.Add(SortedValues[i - 1].Item1);
                        BinItem2.Add(SortedValues[i - 1].Item2);
                    }
                }
                // Regardless of if the bin was filled or just integrated, we have not added any items to the active bin this go through
                BinItem1.Add(SortedValues[i].Item1);
                BinItem2.Add(SortedValues[i].Item2);
            }
            if (BinItem1.Count > 0)
            {
                // Flush the last bin now.
                var Item1Reduced = ValueStats.MeanWithStdDev(BinItem1);
                var Item2Reduced = ValueStats.MeanWithStdDev(BinItem2);
                Averaged.Add(new Tuple<Value, Value>(Item1Reduced, Item2Reduced));
            }
            return Averaged;
        }
    }
}
