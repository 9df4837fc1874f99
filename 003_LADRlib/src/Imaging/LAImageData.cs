/*
 * Keeps, for one image, a time offset per analysis hash code in two parallel lists: entry i of
 * TimeOffsets belongs to entry i of AnalysisHashCodes. Every method here that adds or removes an
 * entry changes both lists at the same index, so the lists stay the same length. Code that edits
 * the public lists directly has to do the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Misc;
using LADRlib.LogBook;
using LADRlib.Analysis;
using LADRlib.Chem;

namespace LADRlib.Imaging
{
    [Serializable]
    public class LAImageData
    {
        public List<String> AnalysisHashCodes = new List<string>();
        public List<double> TimeOffsets = new List<double>();

        public LAImageData()
        {

        }

        /// <summary>
        /// Gives the copy its own lists, so adding or removing entries on one object leaves the
        /// other's entries unchanged.
        /// </summary>
        public LAImageData Clone()
        {
            LAImageData Ans = new LAImageData();
            Ans.AnalysisHashCodes = new List<string>(AnalysisHashCodes);
            Ans.TimeOffsets = new List<double>(TimeOffsets);
            return Ans;
        }

        public double GetTimeOffset(string AnalysisHashCode)
        {
            int i = AnalysisHashCodes.IndexOf(AnalysisHashCode);
            if (i < 0) throw new Exception("Analysis Hash Code is not present in image hash code list.");

            return TimeOffsets[i];
        }

        /// <summary>
        /// Works as an upsert: an unknown code is appended with its offset, and a known code has
        /// its offset replaced in place.
        /// </summary>
        public void SetTimeOffset(string AnalysisHashCode, double Offset)
        {
            if (!AnalysisHashCodes.Contains(AnalysisHashCode))
            {
                AddAnalysis(AnalysisHashCode, Offset);
                return;
            }

            int i = AnalysisHashCodes.IndexOf(AnalysisHashCode);
            if (i < 0) throw new Exception("Analysis Hash Code is not present in image hash code list.");
            TimeOffsets[i] = Offset;
        }

        public void AddAnalysis(string AnalysisHashCode, double Offset)
        {
            if (AnalysisHashCodes.Contains(AnalysisHashCode)) throw new Exception("Analysis already part of map.");
            AnalysisHashCodes.Add(AnalysisHashCode);
            TimeOffsets.Add(Offset);
        }

        public void RemoveAnalysis(string AnalysisHashCode)
        {
            if(!AnalysisHashCodes.Contains(AnalysisHashCode)) throw new Exception("Analysis not part of map.");

            int i = AnalysisHashCodes.IndexOf(AnalysisHashCode);
            AnalysisHashCodes.RemoveAt(i);
            TimeOffsets.RemoveAt(i);
        }
    }
}
