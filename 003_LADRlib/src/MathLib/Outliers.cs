using System;
using System.Collections.Generic;

namespace LADRlib.MathLib
{

    public static class Outliers
    {

        /// <summary>
        /// Removes floor(PercentageToRemove% of Count) points from each end of the sorted values,
        /// so twice that number in total. Example: 100 values at 5% remove the 5 lowest and the 5
        /// highest. Uncertainties, when given, must be index-aligned with Values and the same
        /// length.
        /// </summary>
        public static List<double> Trim(List<double> Values, List<double> Uncertainties, double PercentageToRemove)
        {
            /*
             * Trim uses simple math to find the 1st and 49th percentiles, etc, remove those strict outliers.
             * Modifies the provided Values array in place, and returns the numbers that were removed.
             * Potentially also modifies the provided Uncertainties array in place too. Pass NULL if you don't want uncertainties checked.
             */
            List<double> OutliersFound = new List<double>();

            // Above 50% both tails would overlap, so every value is moved out of Values, while
            // Uncertainties is left untouched in this case.
            if (PercentageToRemove > 50)
            {
                // Someone asked us to remove everything, we're removing everything. That is bad, so we'll just remove everything at that point, rather then crashing.
                OutliersFound.AddRange(Values);
                Values.Clear();
                return OutliersFound;
            }

            // First, calculate how many points we're talking about removing
            int NumberOfPointsToRemove = Convert.ToInt32(Math.Floor((PercentageToRemove / 100.0) * Values.Count));

            if (NumberOfPointsToRemove == 0)
            {
                // The user wants to remove nothing, so we have nothing to do then!
                return OutliersFound;
            }

            // Assemble a sortable list of values now, push the overall list ID upwards so we can remove the outlier objects later.
            List<Tuple<int, double>> SortableValues = new List<Tuple<int, double>>(Values.Count);
            for (int i = 0; i < Values.Count; i++)
            {
                SortableValues.Add(new Tuple<int, double>(i, Values[i]));
            }
            // Sort it
            // Item1 is the ID, Item2 is the value, we sort Item2's which corresponds to value
            SortableValues.Sort((left, right) => left.Item2.CompareTo(right.Item2));
            // Remove the necessary number of outliers from the top and bottom.
            List<int> OutlierIDsToRemove = new List<int>(NumberOfPointsToRemove * 2);
            for (int i = 0; i < NumberOfPointsToRemove; i++)
            {
                // Get the bottom value
                int RemoveMe = SortableValues[0].Item1;
                // Order its removal
                OutlierIDsToRemove.Add(RemoveMe);
                // Remove it from the sorted values list.
                SortableValues.RemoveAt(0);
            }
            for (int i = 0; i < NumberOfPointsToRemove; i++)
            {
                // Get the top value
                int RemoveMe = SortableValues[SortableValues.Count - 1].Item1;
                // Remove it from the sorted values list.
                OutlierIDsToRemove.Add(RemoveMe);
                SortableValues.RemoveAt(SortableValues.Count - 1);
            }
            // Sort the outlier ID's.
            OutlierIDsToRemove.Sort();
            // Actually remove the outliers from the Values and Uncertainties lists, but written up top do down so that index values are not corrupted upon element removal.
            for (int i = OutlierIDsToRemove.Count - 1; i >= 0; i--)
            { // Iterate down to ensure I can iterate down - so that the elements move after I remove them.
                OutliersFound.Add(Values[OutlierIDsToRemove[i]]);
                Values.RemoveAt(OutlierIDsToRemove[i]);
                if (Uncertainties != null)
                {
                    Uncertainties.RemoveAt(OutlierIDsToRemove[i]);
                }
            }

            // Return the outliers we found to the user
            return OutliersFound;
        }

        public static List<double> Trim(List<double> Values, double PercentageToRemove)
        {
            return Trim(Values, null, PercentageToRemove);
        }


        /// <summary>
        /// Returns an empty list whatever the input; MaxNum is only normalised. Fewer than 7 values
        /// returns empty immediately.
        /// </summary>
        public static List<double> GenESD(List<double> Values, int MaxNum)
        {
            /*
             * The generalized Extreme Studentized Deviate (ESD) Test mixes both a test and mild statistics to statistically eliminate outliers.
             */
            if (Values == null || Values.Count <= 6)
            {
                // Not enough data for this test to be valid, do nothing, return nothing
                return new List<double>() { };
            }
            // Out-of-range limits fall back to ceil(1% of Count). Example: 250 values give 3.
            if (MaxNum <= 0 | MaxNum >= Values.Count / 2)
            {
                // Assume 1% of data can be outliers, max, if a max limit was not specified.
                MaxNum = Convert.ToInt32(Math.Ceiling((0.01) * Values.Count));
            }

            return new List<double>() { };
        }

        /// <summary>
        /// Returns an empty list for any input, and throws on a null list because Count is read
        /// first.
        /// </summary>
        public static List<double> Grubbs(List<double> Values)
        {
            /*
             * Grubbs is a single-outlier version of ESD.
             */
            //Note that ESD is generally preferred over Grubbs and generally yields similar but cleaner results.
            int n = Values.Count;
            return new List<double>() { };
        }
    }
}
