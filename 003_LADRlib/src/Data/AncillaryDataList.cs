using LADRlib.MathLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LADRlib.Data
{
    [Serializable]
    public class AncillaryDataList
    {
        [XmlElement(ElementName = "K")]
        public string KEY="";
        [XmlElement(ElementName = "L")]
        public string Label = "";
        [XmlElement(ElementName = "D")]
        public string Description = "";

        /// <summary>
        /// All three header fields are written only when Description is non-empty, so a list with a
        /// key or label but no description loses both on XML output.
        /// </summary>
        public bool ShouldSerializeKEY() { return !string.IsNullOrEmpty(Description); }
        public bool ShouldSerializeLabel() { return !string.IsNullOrEmpty(Description); }
        public bool ShouldSerializeDescription() { return !string.IsNullOrEmpty(Description); }

        [XmlArrayItem("ADP")]
        public List<AncillaryDataPoint> Data = new List<AncillaryDataPoint>();
        /// <summary>
        /// An empty Data list is omitted from XML; reading it back gives the initializer's empty
        /// list.
        /// </summary>
        public bool ShouldSerializeData() { return Data.Count > 0; }

        public AncillaryDataList() { }

        public AncillaryDataList Clone()
        {
            AncillaryDataList newObj = new AncillaryDataList();

            newObj.KEY = this.KEY;
            newObj.Label = this.Label;
            newObj.Description = this.Description;

            // The cloned list gets fresh points and starts with no cached index or stats, which
            // are rebuilt on demand.
            newObj.Data = new List<AncillaryDataPoint>(this.Data.Count);
            for (int i = 0; i < this.Data.Count; i++)
            {
                newObj.Data.Add(this.Data[i].Clone());
            }
            return newObj;
        }


        /// <summary>
        /// Will take the master ancillary data list and create a list of 
        /// data points that are a subset starting at (or slightly earlier) 
        /// than the StartTime and ending at (or earlier) than the end time
        /// </summary>
        /// <param name="StartTime"></param>
        /// <param name="EndTime"></param>
        /// <returns></returns>
        public List<AncillaryDataPoint> GetData(double StartTime, double EndTime)
        {
            // Start rounds down and end rounds up to bracketing points, so the window can include
            // one point before StartTime and one after EndTime. For times 1,2,3,4 and window 1.5
            // to 2.5, indexes 0 to 2 are returned.
            int SearchStartPoint = SearchForDataPointIndex(StartTime, DataPointSearch.Prev);
            int SearchEndPoint = SearchForDataPointIndex(EndTime, DataPointSearch.Next);

            if (SearchStartPoint < 0 || SearchEndPoint < 0)
            {
                //No measurements in the list
                return new List<AncillaryDataPoint>();
            }

            // When the window spans the whole list, the internal Data list itself is returned, not
            // a copy, so callers changing it change this object.
            if (SearchStartPoint == 0 && SearchEndPoint == this.Data.Count - 1)
            {
                //In this case, all data points are within the specified start and end time
                return this.Data;
            }
            else
            {
                //In this case, we can run a few by index
                List<AncillaryDataPoint> ADPs = new List<AncillaryDataPoint>(SearchEndPoint - SearchStartPoint + 1);
                for (int i = SearchStartPoint; i <= SearchEndPoint; i++)
                {
                    ADPs.Add(this.Data[i]);
                }

                return ADPs;
            }
        }


        /// <summary>
        /// Search for a measurement within the ancillary list, Will 
        /// return a specific index number or closest to a specific time.
        /// </summary>
        /// <param name="TimePoint"></param>
        /// <param name="Match">Defaults to closest</param>
        /// <returns>A valid index from 0 to (Data.Count -1), or -1 if there
        /// are no measurements in the list</returns>
        public int SearchForDataPointIndex(double TimePoint, DataPointSearch Match)
        {
            //Safety check...
            if (this.Data == null) { return -1; }
            // An empty list returns -1, which GetData treats as no measurements.
            if (this.Data.Count <= 0) { return -1; }

            //Ensure the Data is properly put into lookup table
            EnsureIndexExists();

            //If the time point is before the first time in the list, just return the first
            //if it is after the last time in the list, just return the last.
            if (TimePoint <= this.Data[0].TimePoint) { return 0; }
            // Out-of-range times clamp to the ends for every match mode, so Next can return an
            // index earlier than TimePoint only at the start, and Prev later only at the end.
            if (TimePoint >= this.Data[this.Data.Count - 1].TimePoint) { return this.Data.Count - 1; }

            //Try and find the index of the value
            int Search = TimeLookupIndex.BinarySearch(TimePoint);
            // BinarySearch requires TimeLookupIndex to be sorted ascending; unsorted times give
            // meaningless indexes.
            if (Search < 0)
            {
                //In this case, the exact value was not found, but the index of the next larger number is returned by as the 2's compliment of the index
                int IndexAfter = ~Search;
                //Can't have an index of zero based on the if statement above (which checks if it is <= the first entry.
                //Can't be out of range of the upper limit either (Index entries = data list entries). 

                switch (Match)
                {
                    // On an exact tie the later point wins, since Before must be strictly smaller.
                    // For times 2 and 4 and TimePoint 3, index of 4 is chosen.
                    case DataPointSearch.Closest:
                        
                        //Check which of the two surrounding points is closer
                        double After = TimeLookupIndex[IndexAfter] - TimePoint;
                        double Before = TimePoint - TimeLookupIndex[IndexAfter - 1];
                        if (Before < After) { Search = IndexAfter - 1; }
                        else { Search = IndexAfter; }
                        break;

                    case DataPointSearch.Next:
                        Search = IndexAfter;

                        break;

                    case DataPointSearch.Prev:
                        Search = IndexAfter - 1;
                        break;
                    // An unknown match mode returns the negative complement unchanged, which is
                    // not a valid index.
                    default:
                        break;
                }
            }
            else
            {
                //If this line occured, Search is an exact index match (greater than or equal to zero)
            }

            //lastly
            return Search;
        }

        /// <summary>
        /// The index is built once and never refreshed; after Data changes, ClearCachedValues must
        /// be called or searches use stale times.
        /// </summary>
        private void EnsureIndexExists()
        {
            if (TimeLookupIndex == null)
            {
                this.TimeLookupIndex = new List<double>(this.Data.Count);
                for (int i = 0; i < Data.Count; i++)
                {
                    TimeLookupIndex.Add(Data[i].TimePoint);
                }
            }
        }

        private StatsSummary CachedStats_Time = null;
        private StatsSummary CachedStats_Values = null;

        public StatsSummary GetTimeStats()
        {
            // Stats are cached the same way and go stale if Data changes without
            // ClearCachedValues.
            if (this.CachedStats_Time == null)
            {
                CreateStats();
            }
            return CachedStats_Time;
        }

        public StatsSummary GetValueStats()
        {
            if (this.CachedStats_Values == null)
            {
                CreateStats();
            }
            return CachedStats_Values;
        }

        public void CreateStats()
        {
            // Both summaries are rebuilt together so time and value stats always describe the same
            // points.
            List<double> Times = new List<double>(this.Data.Count);
            List<double> Values = new List<double>(this.Data.Count);
            for (int i = 0; i < Data.Count; i++)
            {
                Times.Add(Data[i].TimePoint);
                Values.Add(Data[i].Reading.Number);
            }
            CachedStats_Time = new StatsSummary(Times);
            CachedStats_Values = new StatsSummary(Values);
        }

        /// <summary>
        /// Stores an index that relates a given measurement time point to the appropriate item 
        /// in the list of elements. Is derived during first check for index.
        /// To properly use, the time points must be continuously increasing without any zero indexing.
        /// </summary>
        private List<double> TimeLookupIndex = null;

        /// <summary>
        /// Call after any change to Data; the next search or stats request rebuilds from the
        /// current points.
        /// </summary>
        public void ClearCachedValues()
        {
            //Deletes the existing Table which indexes time to list values
            this.TimeLookupIndex = null;
            //Deletes the existing stats
            this.CachedStats_Time = null;
            this.CachedStats_Values = null;
        }
    }
}
