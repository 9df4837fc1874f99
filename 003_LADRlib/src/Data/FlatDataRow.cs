using System.Collections.Generic;

namespace LADRlib.Data
{
    /// <summary>
    /// Funtions used in manipulating flat data
    /// FlatData is an enumerated list of all of the resultant data was produced.
    /// i.e.
    /// 
    /// Ion 1  Ion2  ...   Ion N
    /// 123    312   546   1
    /// </summary>

    public static class FlatDataHelper
    {

        public static void SetFlatDataValue(ref List<FlatDataRow> FlatData, int MassIndex, DataPoint DP)
        {
            // Rows are assumed to hold consecutive project sweep numbers starting at the first
            // row, as InitFlatData builds them. An empty list throws here, and a sweep gap too
            // large for an int makes the conversion below throw an overflow exception.
            long ProjectSweepOffset = FlatData[0].ProjectSweepNumber;

            //Will be much faster to directly index then to search, so lets try first
            var Index = System.Convert.ToInt32(DP.ProjectSweepNumber - ProjectSweepOffset);

            // The direct index is used only when it is in range and its row holds the same sweep
            // number, so lists with gaps or reordered rows still fall through to the search.
            if (Index >= 0 && Index < FlatData.Count)
                if (FlatData[Index].ProjectSweepNumber == DP.ProjectSweepNumber)
                {
                    FlatData[Index].DataPoints[MassIndex] = DP;
                    return;
                }
               
            // A linear search is the fallback, and the first matching row wins if sweep numbers
            // repeat.
            foreach (FlatDataRow FD in FlatData)
            {
                if (FD.ProjectSweepNumber == DP.ProjectSweepNumber)
                {
                    FD.DataPoints[MassIndex] = DP;
                    return;
                }
            }
            // The point is never dropped silently; a sweep with no row is an error.
            throw new System.Exception("Unable to set flat data value due to missing project sweep value.");
        }



        public static List<FlatDataRow> InitFlatData(long ProjectSweepOffset, int NumSweeps, int NumMasses)
        {
            List<FlatDataRow> ReturnData = new List<FlatDataRow>(NumSweeps);

            for (int i = 0; i < NumSweeps; i++)
            {
                // Project sweeps continue from the offset, while file sweeps are 1-based. For
                // example, an offset of 100 and 3 sweeps give project sweeps 100, 101 and 102 with
                // file sweeps 1, 2 and 3.
                ReturnData.Add(new FlatDataRow(ProjectSweepOffset + i, i + 1, NumMasses));
            }

            return ReturnData;

        }
    }

    public class FlatDataRow
    {
        #region items

        public long FileSweepNumber;
        public long ProjectSweepNumber;
        public DataPoint[] DataPoints;

        #endregion

        #region aspects


        /// <summary>
        /// Return the summed counts for a given DataPoint at a specified index
        /// </summary>
        /// <param name="Index"></param>
        /// <returns>DataPoint is null return "", DataPointCounts</returns>
        public string AspectGetCounts(int Index)
        {
            if (DataPoints[Index] == null) return "";           

            return DataPoints[Index].Counts.ToString();
        }

        /// <summary>
        /// Return the time point for a given DataPoint at a specified index
        /// </summary>
        /// <param name="Index"></param>
        /// <returns>DataPoint is null return "", DataPointTimePoint</returns>
        public string AspectGetTimePoint(int Index)
        {
            if (DataPoints[Index] == null) return "";

            return DataPoints[Index].TimePoint.ToString();
        }

        #endregion

        #region constructors

        /// <summary>
        /// Create FlatData Row
        /// </summary>
        /// <param name="ProjectSweep"></param>
        /// <param name="FileSweep"></param>
        /// <param name="NumElements"></param>
        public FlatDataRow(long ProjectSweep, long FileSweep, int NumElements)
        {
            ProjectSweepNumber = ProjectSweep;
            FileSweepNumber = FileSweep;
            // Every slot starts null until set, so the aspect getters return "" for unfilled
            // masses.
            DataPoints = new DataPoint[NumElements];
        }
        #endregion


    }

    public class SelectionRange
    {
        public double TP1;
        public double TP2;
        public double Counts1;
        public double Counts2;


        public SelectionRange(double _TP1, double _TP2, double _Counts1, double _Counts2)
        {
            TP1 = _TP1;
            TP2 = _TP2;
            Counts1 = _Counts1;
            Counts2 = _Counts2;

            // Ordering is applied only here; later writes to the public fields are not re-sorted.
            OrderFix();

        }

        private void OrderFix()
        {
            // Each pair is swapped independently, so equal values are left as they are.
            if (TP1 > TP2)
            {
                var TempTP = TP1;
                TP1 = TP2;
                TP2 = TempTP;
            }

            if (Counts1 > Counts2)
            {
                var TempCounts = Counts1;
                Counts1 = Counts2;
                Counts2 = TempCounts;
            }
        }
    }
}
