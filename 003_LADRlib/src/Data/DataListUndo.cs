using System;
using System.Collections.Generic;

namespace LADRlib.Data
{
    /// <summary>
    /// Undo history of the point edits of a DataList. It keeps a copy of each edited point as it
    /// was before its first edit, one per project sweep number, so a restore puts back the
    /// original readings however often a point was edited.
    /// </summary>
    [Serializable]
    public class DataListUndo
    {
        public List<DataPoint> UndoHistory = new List<DataPoint>();

        public DataListUndo() { }

        /// <summary>
        /// Call before a point is changed. A point already in the history keeps its first copy.
        /// </summary>
        public void SaveToHistory(DataPoint DP)
        {
            if (UndoHistory.Exists(H => H.ProjectSweepNumber == DP.ProjectSweepNumber))
                return;
            UndoHistory.Add(DP.Clone());
        }

        public void ClearEditHistory()
        {
            UndoHistory.Clear();
        }

        /// <summary>
        /// Writes the saved points back into the list by project sweep number and drops them from
        /// the history. A saved point whose sweep is no longer in the list stays in the history.
        /// </summary>
        public void RestoreHistory(DataList Target)
        {
            bool AnyRestored = false;
            for (int i = UndoHistory.Count - 1; i >= 0; i--)
            {
                DataPoint Current = Target.GetDataPointByProjectSweep(UndoHistory[i].ProjectSweepNumber);
                if (Current == null)
                    continue;
                Current.Update(UndoHistory[i]);
                UndoHistory.RemoveAt(i);
                AnyRestored = true;
            }
            if (AnyRestored)
                Target.ClearCaches();
        }

        public DataListUndo Clone()
        {
            return Clone(H => true);
        }

        /// <summary>
        /// Copy of the history of the points from StartTime to EndTime, both inclusive.
        /// </summary>
        public DataListUndo Clone(double StartTime, double EndTime)
        {
            return Clone(H => H.TimePoint >= StartTime && H.TimePoint <= EndTime);
        }

        /// <summary>
        /// Copy of the history of the points from FirstSweep to EndSweep (project sweep numbers),
        /// both inclusive.
        /// </summary>
        public DataListUndo Clone(long FirstSweep, long EndSweep)
        {
            return Clone(H => H.ProjectSweepNumber >= FirstSweep && H.ProjectSweepNumber <= EndSweep);
        }

        private DataListUndo Clone(Predicate<DataPoint> Keep)
        {
            DataListUndo Copy = new DataListUndo();
            foreach (DataPoint H in UndoHistory)
            {
                if (Keep(H))
                    Copy.UndoHistory.Add(H.Clone());
            }
            return Copy;
        }
    }
}
