using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using LADRlib.Chem;
using LADRlib.Calibration;
using LADRlib.MathLib;
using LADRlib.Plotting;
using LADRlib.MathLib.Searching;

namespace LADRlib.Data
{
    /// <summary>
    /// This object holds a list of mass spectrometer data along with additional information about
    /// the data set including the mass isotope measured.
    /// </summary>
    [Serializable]
    public class DataList : System.IComparable<DataList>
    {
        /// <summary>
        /// True when data is being loaded (speeds up loading by avoiding unnecessary cache clear calls)
        /// </summary>
        [XmlIgnore]
        public bool LoadingData = false;

        /// <summary>
        /// Data uncertainty type. This is used by some funcitons to determine how to best
        /// estimate the data point uncertainty from either counts or cps. When set to Auto
        /// the functions will try to determine the uncertainty based on which value is valid.
        /// </summary>
        [XmlElement(ElementName = "DUT")]
        public DataPointUncertaintyType DataUncType;

        /// <summary>
        /// When true the data is generated virtual data lists are those
        /// that are generated from a real data point and one or more virtual points
        /// to create a continual signal, for eample the sample isotope data list and
        /// all the normalized data lists.
        /// </summary>
        [XmlElement(ElementName = "IVDL")]
        public bool IsVirtualDataList = false;
        public bool ShouldSerializeIsVirtualDataList() { return IsVirtualDataList; }

        /// <summary>
        /// Data view indexes are used to keep track of and direct the loading of
        /// certain ion count values and CPS values as needed based on the specific
        /// data view. Commonly used in LADR for storing bad, removed, or corrected
        /// data sets separately from the real data.
        /// </summary>
        [XmlElement(ElementName = "DVI")]
        public List<string> DataViewIndex = null;
        /// <summary>
        /// The view keys are written to XML only when at least one key is non-empty.
        /// </summary>
        public bool ShouldSerializeDataViewIndex() { return AnyDataViews(); }

        /// <summary>
        /// This contains the actual mass spectrometer data, see DataPoint object for details.
        /// </summary>
        [XmlArrayItem("MD")]
        public List<DataPoint> MassData = null;
        /// <summary>
        /// MassData is left out of the XML in hybrid mode, so it must be saved and loaded
        /// separately.
        /// </summary>
        public bool ShouldSerializeMassData() { return !UseHybridSerialization; }

        /// <summary>
        /// True when we are drop dead serializing to/from the project file.
        /// </summary>
        [XmlIgnore]
        public bool UseHybridSerialization = false;

        /// <summary>
        /// Keeps track of if the datalist has changed since entering this mode.
        /// </summary>
        [XmlIgnore]
        public bool DataListModified = false;

        /// <summary>
        /// First data point in the Mass Data List, or null if MassData is null or empty. 
        /// </summary>
        [XmlIgnore]
        public DataPoint FirstDataPoint { get { if (MassData == null) { return null; } if (MassData.Count <= 0) { return null; } return MassData[0]; } }

        /// <summary>
        /// Last data point in the Mass Data List, or null if MassData is null or empty. 
        /// </summary>
        [XmlIgnore]
        public DataPoint LastDataPoint { get { if (MassData == null) { return null; } if (MassData.Count <= 0) { return null; } return MassData[MassData.Count - 1]; } }

        /// <summary>
        /// Cached set of all the data point counts in a list object for fast computations. Cache generated on first access.
        /// </summary>
        private List<Value> _DataCounts = null;

        /// <summary>
        /// Gets a list of all the data point counts in a List object. Cached for fast computations.
        /// </summary>
        [XmlIgnore]
        public List<Value> DataCounts
        {
            get
            {
                if (MassData == null) { return null; }
                // The cached list is rebuilt only after ClearCaches. Changing MassData directly,
                // instead of through Add or the shift methods, leaves this list out of date.
                if (_DataCounts != null) { return _DataCounts; }
                List<Value> tmpLst = new List<Value>();
                foreach (DataPoint DP in MassData)
                {
                    tmpLst.Add(DP.Counts);
                }
                _DataCounts = tmpLst;
                return tmpLst;
            }
        }

        /// <summary>
        /// Cached set of time points for speed in computation.
        /// This is a very bad way to store timepoints because the Value object contains and error and count uncertainties have nothing to do with timepoint errors.
        /// </summary>
        private List<Value> _DataTimepoints = null;

        /// <summary>
        /// Gets a list of all the data point times in a List object. Cached for fast computations.
        /// This is a very bad way to store timepoints because the Value object contains and error and count uncertainties have nothing to do with timepoint errors.
        /// </summary>
        [XmlIgnore]
        public List<Value> DataTimepoints
        {
            get
            {
                if (MassData == null) { return null; }
                if (_DataTimepoints != null) { return _DataTimepoints; }
                List<Value> tmpLst = new List<Value>();
                foreach (DataPoint DP in MassData)
                {
                    // Each time is wrapped in a Value built from the time alone, so the list can
                    // be passed to code that takes Value lists.
                    tmpLst.Add(new Value(DP.TimePoint));
                }
                _DataTimepoints = tmpLst;
                return tmpLst;
            }
        }

        /// <summary>
        /// Gets the number of data point counts for the un-normalized data.
        /// </summary>
        [XmlIgnore]
        public int Count
        {
            get
            {
                if (MassData == null) { return 0; }
                return MassData.Count;
            }
        }

        /// <summary>
        /// Gets the minimum project sweep value from the data list. This is the start of a continuous project.
        /// </summary>
        [XmlIgnore]
        public long MinimumProjectSweep { get { return FirstDataPoint.ProjectSweepNumber; } }

        /// <summary>
        /// Gets the maximum project sweep value from the data list. This is the end of a continuous project.
        /// </summary>
        [XmlIgnore]
        public long MaximumProjectSweep { get { return LastDataPoint.ProjectSweepNumber; } }

        /// <summary>
        /// Gets the time span for the data list.
        /// </summary>
        public TimePeriod TimeSpan { get { return new TimePeriod(MinimumTimepoint, MaximumTimepoint); } }

        /// <summary>
        /// Gets the minimum time value from the data list.
        /// </summary>
        [XmlIgnore]
        public double MinimumTimepoint { get { if (Count <= 0) { return 0; } return FirstDataPoint.TimePoint; } }

        /// <summary>
        /// Gets the maximum time value from the data list.
        /// </summary>
        [XmlIgnore]
        public double MaximumTimepoint { get { if (Count <= 0) { return 0; } return LastDataPoint.TimePoint; } }

        /// <summary>
        /// Plotting properties contains the color and point size, and other plotting information
        /// used when the data is plotted.
        /// </summary>
        public PlotProperties PlottingProperties;

        /// <summary>
        /// Element contains the rough mass of the isotope the data represents along with it's name and element symbol.
        /// </summary>
        public Isotope Element;

        /// <summary>
        /// Shifts the time and project sweep values of every data point by the amount passed.
        /// This is designed for project stitching.
        /// </summary>
        /// <param name="Shift">Amount to shift the timepoints by.</param>
        /// <param name="ProjectSweepOffset">Amount to add to the sweep numbers to shift the project sweep numbers by.</param>
        public void ShiftAllTimePointsAndUpdateProjectSweepInDataSet(double Shift, long ProjectSweepOffset)
        {
            if (MassData == null) { return; }
            for (int w = 0; w < MassData.Count; w++)
            {
                MassData[w].TimePoint += Shift;
                // The project sweep is rebuilt from the point's own SweepNumber rather than added
                // to, so calling this again with the same offset gives the same result.
                MassData[w].ProjectSweepNumber = MassData[w].SweepNumber + ProjectSweepOffset;
            }
            ClearCaches();
        }

        /// <summary>
        /// Shifts the time values of every data point by the amount passed.
        /// </summary>
        /// <param name="Shift">Amount to shift the timepoints by.</param>
        public void ShiftAllTimePointsInDataList(double Shift)
        {
            if (MassData == null) { return; }
            for (int w = 0; w < MassData.Count; w++)
            {
                MassData[w].TimePoint += Shift;
            }
            ClearCaches();
        }

        /// <summary>
        /// Shifts the counts values of every data point by the value passed; can be positive or negative
        /// </summary>
        /// <param name="Shift">Amount to shift the counts by.</param>
        public void ShiftAllCountsInDataList(double Shift)
        {
            if (MassData == null) { return; }
            for (int w = 0; w < MassData.Count; w++)
            {
                // This changes Number in place on each point's Counts, which DataCounts also holds
                // when it is cached. ClearCaches then drops that list.
                MassData[w].Counts.Number += Shift;
            }
            ClearCaches();
        }

        /// <summary>
        /// Modifies all the Project sweep values in a data list.
        /// This is designed for project stitching.
        /// </summary>
        /// <param name="ProjectSweepOffset">Amount to add to the sweep numbers to change the project sweep numbers by.</param>
        public void UpdateAllProjectSweepValuesInDataList(long ProjectSweepOffset)
        {
            if (MassData == null) { return; }
            for (int w = 0; w < MassData.Count; w++)
            {
                MassData[w].ProjectSweepNumber = MassData[w].SweepNumber + ProjectSweepOffset;
            }
            ClearCaches();
        }

        /// <summary>
        /// Max min stats are useful for plotting and contain the absolute minimum and the absolute
        /// maximum values of counts, cps, and time of the dataset.
        /// </summary>
        private MaxMinDataStats _MaxMinStats = null;

        /// <summary>
        /// Generates the Max and Min stats value based on the current state of this
        /// mass data list. This will clear the cache of the current value then re-compute.
        /// </summary>
        public void GenerateMaxMinStats()
        {
            lock (CacheLockingObject)
            {
                _MaxMinStats = null;
                GetMaxMinStats();
            }
        }

        /// <summary>
        /// Get Max and Min stats value for this mass data list.
        /// </summary>
        /// <returns></returns>
        public MaxMinDataStats GetMaxMinStats()
        {
            lock (CacheLockingObject)
            {
                if (_MaxMinStats != null) { return _MaxMinStats; }
                MaxMinDataStats Results = new MaxMinDataStats();
                // MassData must not be null here. GenerateMaxMinStats clears the cache first so
                // that this loop runs again.
                for (int w = 0; w < MassData.Count; w++)
                {
                    DataPoint DP = MassData[w];
                    Results.UpdateCounts(DP.Counts.Number);
                    Results.UpdateCPS(DP.GetCPS().Number);
                    Results.UpdateTime(DP.TimePoint);
                }
                _MaxMinStats = Results;
                return Results;
            }
        }

        /// <summary>
        /// Caching store for data stat summaries. Clears whenever the data list changes or is re-sorted.
        /// </summary>
        private CachingStore_DataStats CacheDataStats = new CachingStore_DataStats();

        /// <summary>
        /// Caching store for data list time span stats. Clears whenever the data list changes or is re-sorted.
        /// </summary>
        private CachingStore_DataListTimeSpanStats CacheDataLisTimeSpanStats = new CachingStore_DataListTimeSpanStats();

        /// <summary>
        /// Object for the caching object to lock against.
        /// </summary>
        private readonly object CacheLockingObject = new object();

        /// <summary>
        /// Allows for the undo history to be kept track of in cases where the datapoints 
        /// have been edited in this dataset. This object should contain the original data
        /// point information prior to editing.
        /// </summary>
        [XmlIgnore]
        public DataListUndo UndoHistory = new DataListUndo();
        
        /// <summary>
        /// Creates a blank mass data list object with no isotope and with the 
        /// data supplied with.
        /// </summary>
        public DataList()
        {
            Element = new Isotope();
            MassData = new List<DataPoint>();
            PlottingProperties = new PlotProperties();
        }

        /// <summary>
        /// Creates a blank mass data list object with the isotope supplied and a blank mass data list.
        /// </summary>
        /// <param name="Mass">Isotope to assign to the element variable.</param>
        public DataList(Isotope Mass)
        {
            Element = Mass;
            MassData = new List<DataPoint>();
            PlottingProperties = new PlotProperties();
        }

        /// <summary>
        /// Creates a blank mass data list object with the isotope supplied and a blank mass data list.
        /// </summary>
        /// <param name="Mass">Isotope to assign to the element variable.</param>
        /// <param name="_PlotProperties">Plot Properties that should be assigned.</param>
        public DataList(Isotope Mass, PlotProperties _PlotProperties)
        {
            Element = Mass;
            MassData = new List<DataPoint>();
            PlottingProperties = _PlotProperties.Clone();
        }

        /// <summary>
        /// Creates a blank mass data list object with the roung mass and z values supplied and a blank mass data list.
        /// </summary>
        /// <param name="MassA">Round mass value to assign.</param>
        /// <param name="MassZ">Z value to assign.</param>
        public DataList(int MassA, int MassZ)
        {
            Element = new Isotope(MassA, MassZ);
            MassData = new List<DataPoint>();
            PlottingProperties = new PlotProperties();
        }

        /// <summary>
        /// Sets data in a single data point to the values specified. The relative uncertainty
        /// of the edited value is kept. 
        /// Ion counts and CPS will both be updated. This also stores the original data point in the edit history.
        /// </summary>
        /// <param name="ProjectSweepNumber">Project sweep number corresponding to the data point that was edited.</param>
        /// <param name="NewCountValue">New count value edited by the user.</param>
        /// <param name="DataType">Specify if the new value was sent in CPS or ion counts.</param>
        /// <param name="SuppressCacheClear">Set to override clearing the cached results.</param>
        /// <param name="ResetUserEditFlag">
        /// If True, the data point is prepared for deletion and is recalled from the original file.
        /// if False, the data point is marked as user modified.
        /// </param>
        /// <returns></returns>
        public DataPoint EditDataPoint(long ProjectSweepNumber, double NewCountValue, DataPointDataType DataType, bool SuppressCacheClear, bool ResetUserEditFlag)
        {
            DataPoint DP = GetDataPointByProjectSweep(ProjectSweepNumber);
            return EditDataPoint(DP, NewCountValue, DataType, SuppressCacheClear, ResetUserEditFlag);
        }

        /// <summary>
        /// Sets data in a single data point to the values specified. The relative uncertainty
        /// of the edited value is kept. 
        /// Ion counts and CPS will both be updated. This also stores the original data point in the edit history.
        /// </summary>
        /// <param name="DP">Data point to edit.</param>
        /// <param name="NewValue">New count or cps value edited by the user.</param>
        /// <param name="DataType">Data type uncertainty should be assigned.</param>
        /// <param name="SuppressCacheClear">Set to override clearing the cached results.</param>
        /// <param name="ResetUserEditFlag">
        /// If True, the data point is prepared for deletion and is recalled from the original file.
        /// if False, the data point is marked as user modified.
        /// </param>
        /// <returns></returns>
        public DataPoint EditDataPoint(DataPoint DP, double NewValue, DataPointDataType DataType, bool SuppressCacheClear, bool ResetUserEditFlag)
        {
            if (DP != null)
            {
                // The point is saved to the undo history before any field changes, so a restore
                // gets back the values from before this edit.
                UndoHistory.SaveToHistory(DP);

                switch (DataType)
                {
                    case DataPointDataType.Counts:
                        // The new value keeps the old relative error. For example, 1000±50 (5%)
                        // set to 2000 becomes 2000±100.
                        DP.Counts = new Value(NewValue, DP.Counts.GetRelativeError());
                        break;
                    case DataPointDataType.CPS:
                        DP.SetCPS(new Value(NewValue, DP.GetCPS().GetRelativeError()));
                        break;
                }
                // ResetUserEditFlag set to true clears UserModified and set to false sets it, so
                // every edit writes the flag one way or the other.
                if (ResetUserEditFlag)
                {
                    DP.UserModified = false;
                }
                else
                {
                    DP.UserModified = true;
                }

                if (!SuppressCacheClear)
                {
                    ClearCaches();
                }
                // DataListModified is set even when cache clearing is suppressed. A null point
                // changes nothing and is returned as null.
                DataListModified = true;
            }
            return DP;
        }

        /// <summary>
        /// Clears the undo history for this data list.
        /// </summary>
        public void ClearEditHistory()
        {
            if (UndoHistory != null)
            {
                UndoHistory.ClearEditHistory();
            }
        }
        
        /// <summary>
        /// Restores data edits back from the history edits. This also clears the undo history for this data list.
        /// </summary>
        public void RestoreDataEdits()
        {
            if (UndoHistory != null)
            {
                UndoHistory.RestoreHistory(this);
                // The modified flag is cleared only when the restore has emptied the undo history.
                if (UndoHistory.UndoHistory.Count <= 0)
                {
                    DataListModified = false;
                }
            }
        }

        /// <summary>
        /// Clone a section of a data list out into a new data list.
        /// Data is cloned out given the start and end time point given.
        /// Both the start and end are inclusive when cloning a data list.
        /// </summary>
        /// <param name="StartTime">Start time point to start cloning from.</param>
        /// <param name="EndTime">End time point cloning should stop at.</param>
        /// <returns>New cloned data list.</returns>
        public DataList Clone(double StartTime, double EndTime)
        {
            DataList NewML = new DataList();
            NewML.MassData = new List<DataPoint>(this.MassData.Count);
            foreach (DataPoint DP in MassData)
            {
                // Both ends of the time range are inclusive. The single & on two bools evaluates
                // both sides.
                if (DP.TimePoint >= StartTime & DP.TimePoint <= EndTime)
                {
                    NewML.MassData.Add(DP.Clone());
                }
            }
            NewML.DataUncType = this.DataUncType;
            NewML.Element = Element.Clone();
            NewML.PlottingProperties = PlottingProperties.Clone();
            NewML.UndoHistory = UndoHistory.Clone(StartTime, EndTime);
            if (DataViewIndex != null)
            {
                NewML.DataViewIndex = new List<string>(DataViewIndex);
            }
            // Max/min stats are copied as they are, even though they were computed over the whole
            // list and not only the cloned range.
            if (_MaxMinStats != null)
            {
                NewML._MaxMinStats = _MaxMinStats.Clone();
            }
            return NewML;
        }

        /// <summary>
        /// Clone a section of a data list out into a new data list.
        /// Data is cloned out given the start and end project sweep values given.
        /// Both the start and end are inclusive when cloning a data list.
        /// </summary>
        /// <param name="FirstSweep">Project sweep number to start cloning from.</param>
        /// <param name="EndSweep">Project sweep number to end cloning at.</param>
        /// <returns>New cloned data list.</returns>
        public DataList Clone(long FirstSweep, long EndSweep)
        {
            DataList NewML = new DataList();
            NewML.MassData = new List<DataPoint>(this.MassData.Count);
            foreach (DataPoint DP in MassData)
            {
                if (DP.ProjectSweepNumber >= FirstSweep & DP.ProjectSweepNumber <= EndSweep)
                {
                    NewML.MassData.Add(DP.Clone());
                }
            }
            NewML.DataUncType = this.DataUncType;
            NewML.Element = Element.Clone();
            NewML.PlottingProperties = PlottingProperties.Clone();
            // The cloned undo history is limited to the same sweep range as the points. This
            // overload does not copy the max/min stats.
            NewML.UndoHistory = UndoHistory.Clone(FirstSweep, EndSweep);
            if (DataViewIndex != null)
            {
                NewML.DataViewIndex = new List<string>(DataViewIndex);
            }

            return NewML;
        }

        /// <summary>
        /// Clone a data list into a new data list.
        /// Cached data is also stored in the cloned mass data list.
        /// </summary>
        /// <returns>New cloned data list.</returns>
        public DataList Clone()
        {
            DataList NewDL = new DataList();
            NewDL.MassData = new List<DataPoint>(this.MassData.Count);
            foreach (DataPoint DP in MassData)
            {
                NewDL.MassData.Add(DP.Clone());
            }
            NewDL.DataUncType = this.DataUncType;
            NewDL.Element = Element.Clone();
            NewDL.PlottingProperties = PlottingProperties.Clone();
            // The whole-list clone carries over both stats caches, so stats the original already
            // computed are not computed again.
            NewDL.CacheDataStats = CacheDataStats.Clone();
            NewDL.CacheDataLisTimeSpanStats = CacheDataLisTimeSpanStats.Clone();
            NewDL.UndoHistory = UndoHistory.Clone();
            if (DataViewIndex != null)
            {
                NewDL.DataViewIndex = new List<string>(DataViewIndex);
            }
            return NewDL;
        }

        /// <summary>
        /// Clon for backwards compatability.
        /// </summary>
        /// <param name="StartTimePoint"></param>
        /// <param name="EndTimePoint"></param>
        /// <param name="DVK"></param>
        /// <returns></returns>
        public DataList ExtractMassDataList(double StartTimePoint, double EndTimePoint, DataViewKey DVK)
        {
            // This shares the same UndoHistory object with the source list. Edits made through
            // either list record to the same history.
            return new DataList(this.Element, PlottingProperties) { MassData = GetViewData(DVK, StartTimePoint, EndTimePoint), UndoHistory = UndoHistory, DataUncType = DataUncType };
        }

        /// <summary>
        /// Check uniqueness of the data list. This ensures data points don't cross. IE the current data point does not match the previous data point and the future data point.
        /// </summary>
        /// <returns>True if the data list is unique, false if the one data point has a timepoint match with a neighbor</returns>
        public bool CheckUniqueness()
        {
            //Speed Up Check for legacy data.
            if (this.MassData.Count <= 1) { return true; }
            // The cases for two and three points are needed because the general loop below checks
            // only points that have a neighbour on each side.
            if (this.MassData.Count == 2)
            {
                DataPoint DP1 = this.MassData[0];
                DataPoint DP2 = this.MassData[1];
                return !DP1.Intersects(DP2);
            }
            else if (this.MassData.Count == 3)
            {
                DataPoint DP1 = this.MassData[0];
                DataPoint DP2 = this.MassData[1];
                DataPoint DP3 = this.MassData[2];
                return (!DP1.Intersects(DP2) & !(DP2.Intersects(DP3)));
            }

            //For larger data lists the full check is performed.
            for (int w = 1; w < this.MassData.Count - 1; w++)
            {
                DataPoint DP1 = this.MassData[w - 1];
                DataPoint DP2 = this.MassData[w];
                DataPoint DP3 = this.MassData[w + 1];
                // Each point is compared only with its direct neighbours. Overlaps between points
                // further apart are not detected.
                if (DP1.Intersects(DP2) | DP3.Intersects(DP2))
                {
                    return false;
                }
            }
            return true;
        }

        #region Manipulation Subroutines

        /// <summary>
        /// Adds a data point to this Data Point list, and clears the cache.
        /// This function should be used in place of MassData.Add() so that the
        /// caches will be cleared.
        /// </summary>
        /// <param name="NewDataPoint">Data point to add to this mass data list.</param>
        public void Add(DataPoint NewDataPoint)
        {
            // Adding does not re-sort. The binary searches need MassData in time order, so points
            // should be added in increasing time.
            MassData.Add(NewDataPoint);
            this.ClearCaches();
        }

        /// <summary>
        /// Adds a set of data points to this Data Point list, and clears the cache.
        /// This function should be used in place of MassData.AddRange() so that the
        /// caches will be cleared.
        /// </summary>
        /// <param name="DataPoints">Data points to add to this mass data list.</param>
        public void Add(List<DataPoint> DataPoints)
        {
            MassData.AddRange(DataPoints);
            this.ClearCaches();
        }

        /// <summary>
        /// Removes all data points between the two time points (inclusive).
        /// This changes the underlying MassData for this DataList.
        /// </summary>
        /// <param name="Span">Time period to remove all data points from.</param>
        public void Remove(TimePeriod Span)
        {
            if (MassData == null || MassData.Count <= 0) { return; }
            // The search can return indexes just outside the span because Next and Prev fall back
            // to the other side. Every candidate is therefore checked again with Span.Contains
            // before it is removed.
            int startIdx = SearchForDataPointIndex(Span.StartTime,DataPointSearch.Next);
            int endIdx = SearchForDataPointIndex(Span.EndTime,DataPointSearch.Prev);
            // Caches are cleared only when something was actually removed, so a span with no
            // points leaves the cached stats in place.
            int cnt = 0;
            // Walking backwards keeps the lower indexes valid while RemoveAt shifts the later
            // entries down.
            for (int w = endIdx; w >= startIdx; w--)
            {
                if (Span.Contains(MassData[w].TimePoint))
                {
                    MassData.RemoveAt(w);
                    cnt++;
                }
            }

            if (cnt > 0)
            {
                ClearCaches();
            }
        }

        #endregion

        #region Data Point Fetching

        /// <summary>
        /// Gets a data point based on the data point you want to match, and the search matching
        /// requirement.
        /// </summary>
        /// <param name="MatchingDP">Data point you wish to compare.</param>
        /// <param name="PairingStrategy">The strategy for pairing data points.</param>
        /// <returns></returns>
        public DataPoint GetDataPoint(DataPoint MatchingDP, CalNormPairingStrategy PairingStrategy)
        {
            switch (PairingStrategy)
            {
                case CalNormPairingStrategy.ClosestTime:
                    return GetDataPoint(MatchingDP.TimePoint, DataPointSearch.Closest);
                case CalNormPairingStrategy.SameProjectSweep:
                    return GetDataPointByProjectSweep(MatchingDP.ProjectSweepNumber);
                case CalNormPairingStrategy.ClosestDistance:
                    // This strategy always throws. Callers must choose one of the others.
                    throw new Exception("Calibration.CalNormPairingStrategy.ClosestDistance is not implemented yet.");
                case CalNormPairingStrategy.InterpolateIS:
                    return GetDataPointByInterpolation(MatchingDP.TimePoint);
                default:
                    throw new Exception("Unknown pairing strategy.");
            }
        }

        /// <summary>
        /// Gets a data point by interpolation.
        /// Value given primarily for standards and blanks use, others would probably prefer not to use this.
        /// </summary>
        /// <param name="TimePoint"></param>
        /// <returns></returns>
        public DataPoint GetDataPointByInterpolation(double TimePoint)
        {
            //Comments: Interpolatation
            //Searches for a datapoint and returns the closest exact data point
            //if a perfect match is not found then the two neighboring data points
            //are searched and the counts are interpolated to give a "value" for
            //the standard/sample data point.

            int MatchIndex, PrevIndex, NextIndex;
            BinarySearch.BinarySearchByTime(this.MassData, TimePoint, out MatchIndex, out PrevIndex, out NextIndex);
            //if none match then null is returned.
            if (MatchIndex < 0 & PrevIndex < 0 & NextIndex < 0) { return null; }

            //if an exact match is found then that is returned,
            if (MatchIndex >= 0)
            {
                return this.MassData[MatchIndex];
            }

            //when a match isn't found then an interpolation is returned between the
            //two neighboring data points.
            if ((PrevIndex >= 0) & (NextIndex >= 0))
            {
                DataPoint PreDP = this.MassData[PrevIndex];
                DataPoint PostDP = this.MassData[NextIndex];

                // Straight-line interpolation between the two neighbours. For example, neighbours
                // at t=10 with 100 counts and t=20 with 200 counts give 150 counts at t=15.
                // PrevIndex and NextIndex both being set is taken to mean the two times differ, so
                // the division is not by zero.
                double InterpolatedCnts = PreDP.Counts.Number + (TimePoint - PreDP.TimePoint) / (PostDP.TimePoint - PreDP.TimePoint) * (PostDP.Counts.Number - PreDP.Counts.Number);
                // The interpolated point is a new object that is not added to MassData. An exact
                // match instead returns the stored point itself.
                DataPoint NewDP = new DataPoint(TimePoint, InterpolatedCnts);
                if (PreDP.DwellTime == PostDP.DwellTime)
                {
                    NewDP.DwellTime = PreDP.DwellTime;
                }
                else
                {
                    // Dwell time is interpolated with the same fraction as the counts. For
                    // example, dwell 0.01 at t=10 and 0.03 at t=20 gives 0.02 at t=15.
                    NewDP.DwellTime = PreDP.DwellTime + (TimePoint - PreDP.TimePoint) / (PostDP.TimePoint - PreDP.TimePoint) * (PostDP.DwellTime - PreDP.DwellTime);
                }
                return NewDP;

            }

            //with some limited options remaining it is assumed that only 1 timepoint
            //and not both of the timepoints bounding the match are found. So simply
            //return the first non-null match.

            if (PrevIndex >= 0)
            {
                // Only one neighbour exists, which means the time lies outside the data range. The
                // nearest end point is returned as is, with no extrapolation.
                return this.MassData[PrevIndex];
            }
            if (NextIndex >= 0)
            {
                return this.MassData[NextIndex];
            }
            //if this point is reached the algorithm is a buggy mess.
            throw new Exception("Logic failure.");
        }

        /// <summary>
        /// Gets the first found data point that matches the timepoint, or after timepoint, or
        /// just before the timepoint or the closest data point.
        /// </summary>
        /// <param name="TimePoint">Time point to match the data point with</param>
        /// <param name="Match">Search geometry.</param>
        /// <returns>Data point that was matched from the geometry given.</returns>
        public DataPoint GetDataPoint(double TimePoint, DataPointSearch Match)
        {
            int idx = SearchForDataPointIndex(TimePoint, Match);
            return GetDataPoint(idx);
        }

        /// <summary>
        /// Gets the first found data point index that matches the timepoint, or after timepoint, or
        /// just before the timepoint or the closest data point.
        /// </summary>
        /// <param name="TimePoint">Time point to match the data point with</param>
        /// <param name="Match">Search geometry.</param>
        /// <returns>Data point index that was matched from the geometry given.</returns>
        public int SearchForDataPointIndex(double TimePoint, DataPointSearch Match)
        {
            int idxMatch, PrevIndex, NextIndex;
            BinarySearch.BinarySearchByTime(this.MassData, TimePoint, out idxMatch, out PrevIndex, out NextIndex);
            //if none match then null is returned.
            if (idxMatch < 0 & PrevIndex < 0 & NextIndex < 0) { return -1; }

            //if an exact match is found then that is returned,
            if (idxMatch >= 0) { return idxMatch; }
            int idx = -1;
            switch (Match)
            {
                case DataPointSearch.Closest:
                case DataPointSearch.ClosestNext:
                case DataPointSearch.ClosestPrev:
                    // At either end of the data only one neighbour exists, so that neighbour is
                    // returned without comparing distances.
                    if (PrevIndex < 0) { return NextIndex; }
                    if (NextIndex < 0) { return PrevIndex; }
                    double distNext = this.MassData[NextIndex].TimePoint - TimePoint;
                    double distPrev = TimePoint - this.MassData[PrevIndex].TimePoint;

                    // A tie in distance goes to the later point for Closest and ClosestNext and to
                    // the earlier point for ClosestPrev. TimePointComparison decides what counts
                    // as equal.
                    if (TimePointComparison.Equals(distNext, distPrev))
                    {
                        if (Match == DataPointSearch.Closest)
                        {
                            idx = NextIndex;
                        }
                        else if (Match == DataPointSearch.ClosestNext)
                        {
                            idx = NextIndex;
                        }
                        else if (Match == DataPointSearch.ClosestPrev)
                        {
                            idx = PrevIndex;
                        }
                    }
                    else if (TimePointComparison.LessThan(distPrev, distNext))
                    {
                        idx = PrevIndex;
                    }
                    else
                    {
                        idx = NextIndex;
                    }
                    break;
                case DataPointSearch.Next:
                    // Next falls back to the earlier point when no later point exists, and Prev
                    // falls back the other way below. Callers can therefore get an index outside
                    // the requested side of the time. The range functions catch this with their
                    // MinIndex > MaxIndex check.
                    if (NextIndex < 0)
                    {
                        idx = PrevIndex;
                    }
                    else
                    {
                        idx = NextIndex;
                    }
                    break;
                case DataPointSearch.Prev:
                    if (PrevIndex < 0)
                    {
                        idx = NextIndex;
                    }
                    else
                    {
                        idx = PrevIndex;
                    }
                    break;
            }
            return idx;
        }
        /// <summary>
        /// Get the data point with a matching project sweep number.
        /// </summary>
        /// <param name="ProjectSweepNumber">Project sweep value to match.</param>
        /// <returns>Data point that was matched from the geometry given.</returns>
        public DataPoint GetDataPointByProjectSweep(long ProjectSweepNumber)
        {
            int idxMatch, PrevIndex, NextIndex;
            BinarySearch.BinarySearchByProjectSweepNumber(this.MassData, ProjectSweepNumber, out idxMatch, out PrevIndex, out NextIndex);
            //if none match then null is returned.
            if (idxMatch < 0 & PrevIndex < 0 & NextIndex < 0) { return null; }

            //if an exact match is found then that is returned,
            if (idxMatch < 0)
            {
                // Only an exact sweep match counts. A missing sweep gives null, with no fallback
                // to a nearby point.
                return null;
            }
            else
            {
                return this.MassData[idxMatch];
            }
        }

        /// <summary>
        /// Gets the data point at the given index, or null if the index is out of range.
        /// </summary>
        /// <param name="DataPointIndex"></param>
        /// <returns>The data point requested. </returns>
        public DataPoint GetDataPoint(int DataPointIndex)
        {
            if (DataPointIndex < 0) { return null; }
            // Out-of-range indexes, including -1 from a failed search, give null instead of an
            // exception.
            if (DataPointIndex > MassData.Count - 1) { return null; }

            return MassData[DataPointIndex];

        }

        /// <summary>
        /// Gets a list of all the data point time points in a List object for the indicated interval. Not Cached.
        /// </summary>
        public List<double> GetDataTimepoints(double StartTimePoint, double EndTimePoint)
        {
            // Unlike GetData, a reversed range here throws instead of being swapped.
            if (EndTimePoint < StartTimePoint) { throw new Exception("End time point prior to start time point."); }
            if (MassData.Count <= 0) { return new List<double>(); }
            // When the whole range lies before the first point or after the last, the result is
            // empty. A range that overlaps the data is clamped by the searches below.
            if (StartTimePoint < MinimumTimepoint & EndTimePoint < MinimumTimepoint) { return new List<double>(); }
            if (StartTimePoint > MaximumTimepoint & EndTimePoint > MaximumTimepoint) { return new List<double>(); }

            int MinIndex = SearchForDataPointIndex(StartTimePoint, DataPointSearch.Next);
            int MaxIndex = SearchForDataPointIndex(EndTimePoint, DataPointSearch.Prev);

            //Catchall for some very strange cases not expected but it has happened.
            if (MinIndex > MaxIndex) { return new List<double>(); }

            if (MinIndex == MaxIndex)
            {
                return new List<double>(1) { MassData[MinIndex].TimePoint };
            }
            // The capacity is one less than the number of points added, so the list grows once.
            // This does not change the result.
            List<double> Timepoints = new List<double>(MaxIndex - MinIndex);
            for (int w = MinIndex; w <= MaxIndex; w++)
            {
                Timepoints.Add(MassData[w].TimePoint);
            }
            return Timepoints;
        }

        /// <summary>
        /// Gets a list of all the data point counts in a List object for the indicated interval. Not Cached.
        /// </summary>
        public void GetDataCounts(double StartTimePoint, double EndTimePoint, out List<Value> Counts, out List<Value> CPS, out List<Value> Time)
        {
            Counts = new List<Value>();
            CPS = new List<Value>();
            Time = new List<Value>();

            if (EndTimePoint < StartTimePoint) { throw new Exception("End time point prior to start time point."); }
            if (MassData.Count <= 0) { return; }
            if (StartTimePoint < MinimumTimepoint & EndTimePoint < MinimumTimepoint) { return; }
            if (StartTimePoint > MaximumTimepoint & EndTimePoint > MaximumTimepoint) { return; }

            int MinIndex = SearchForDataPointIndex(StartTimePoint, DataPointSearch.Next);
            int MaxIndex = SearchForDataPointIndex(EndTimePoint, DataPointSearch.Prev);

            //Catchall for some very strange cases not expected but it has happened.
            if (MinIndex > MaxIndex) { return; }

            if (MinIndex == MaxIndex)
            {
                Counts = new List<Value>(1);
                CPS = new List<Value>(1);
                Time = new List<Value>(1);
                if (MassData[MinIndex].Counts.IsValid()) { Counts.Add(MassData[MinIndex].Counts); }
                if (MassData[MinIndex].GetCPS().IsValid()) { CPS.Add(MassData[MinIndex].GetCPS()); }
                Time.Add(new Value(MassData[MinIndex].TimePoint));
                return;
            }
            Counts = new List<Value>(MaxIndex - MinIndex);
            CPS = new List<Value>(MaxIndex - MinIndex);
            Time = new List<Value>(MaxIndex - MinIndex);
            for (int w = MinIndex; w <= MaxIndex; w++)
            {
                if (MassData[w].Counts.IsValid()) { Counts.Add(MassData[w].Counts); }
                if (MassData[w].GetCPS().IsValid()) { CPS.Add(MassData[w].GetCPS()); }
                Time.Add(new Value(MassData[w].TimePoint));
            }
        }

        /// <summary>
        /// Gets a list of all the data point counts in a List object for the indicated interval. Not Cached.
        /// </summary>
        public List<DataPoint> GetData(double StartTimePoint, double EndTimePoint)
        {
            return GetData(StartTimePoint, EndTimePoint, false);
        }

        /// <summary>
        /// Gets a list of all the data point counts in a List object for the indicated interval. Not Cached.
        /// </summary>
        public List<DataPoint> GetData(double StartTimePoint, double EndTimePoint, bool ExpandByOne)
        {
            if (EndTimePoint < StartTimePoint)
            {
                double tmp = EndTimePoint;
                EndTimePoint = StartTimePoint;
                StartTimePoint = tmp;
            }
            if (MassData.Count <= 0) { return new List<DataPoint>(); }

            if (StartTimePoint < MinimumTimepoint & EndTimePoint < MinimumTimepoint) { return new List<DataPoint>(); }
            if (StartTimePoint > MaximumTimepoint & EndTimePoint > MaximumTimepoint) { return new List<DataPoint>(); }

            int MinIndex = SearchForDataPointIndex(StartTimePoint, DataPointSearch.Next);
            int MaxIndex = SearchForDataPointIndex(EndTimePoint, DataPointSearch.Prev);
            if (ExpandByOne)
            {
                // Widening by one point on each side is limited at the ends of the list.
                if (MinIndex > 0)
                {
                    MinIndex--;
                }
                if (MaxIndex < this.MassData.Count - 1)
                {
                    MaxIndex++;
                }
            }

            //Catchall for some very strange cases not expected but it has happened.
            if (MinIndex > MaxIndex) { return new List<DataPoint>(); }

            if (MinIndex == MaxIndex)
            {
                return new List<DataPoint>(1) { MassData[MinIndex] };
            }

            List<DataPoint> DPs = new List<DataPoint>(MaxIndex - MinIndex);
            for (int w = MinIndex; w <= MaxIndex; w++)
            {
                DPs.Add(MassData[w]);
            }

            return DPs;
        }

        /// <summary>
        /// Gets a list of all the data point counts in a List object for the indicated interval. Not Cached.
        /// </summary>
        /// <param name="Spans">Collections of time periods for which to get timepoints for.</param>
        /// <param name="CollatedCounts">List of ion counts based on the given spans</param>
        /// <param name="CollatedCPS">List of CPS based on the given spans</param>
        /// <param name="CollatedTimePoints">List of timepoints from the spans.</param>
        public void GetData(List<TimePeriod> Spans, out List<double> CollatedCounts, out List<double> CollatedCPS, out List<double> CollatedTimePoints)
        {
            CollatedCounts = new List<double>();
            CollatedCPS = new List<double>();
            CollatedTimePoints = new List<double>();
            if (Spans != null)
            {
                for (int cnt = 0; cnt < Spans.Count; cnt++)
                {
                    TimePeriod Span = Spans[cnt];
                    // A point with invalid counts or CPS is left out of all three lists, so the
                    // lists stay aligned: the same index is the same point in each.
                    foreach (DataPoint DP in this.GetData(Span.StartTime, Span.EndTime))
                    {
                        if (DP.Counts.IsValid() && DP.GetCPS().IsValid())
                        {
                            CollatedCounts.Add(DP.Counts.Number);
                            CollatedCPS.Add(DP.GetCPS().Number);
                            CollatedTimePoints.Add(DP.TimePoint);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Gets a list of all the data point counts in a List object for the indicated intervals. Not Cached.
        /// </summary>
        /// <param name="Spans">Collections of time periods for which to get timepoints for.</param>
        /// <param name="CollatedCounts">List of ion counts based on the given spans</param>
        /// <param name="CollatedCPS">List of CPS based on the given spans</param>
        /// <param name="CollatedTimePoints">List of timepoints from the spans.</param>
        public void GetData(List<TimePeriod> Spans, out List<Value> CollatedCounts, out List<Value> CollatedCPS, out List<Value> CollatedTimePoints)
        {
            CollatedCounts = new List<Value>();
            CollatedCPS = new List<Value>();
            CollatedTimePoints = new List<Value>();
            if (Spans != null)
            {
                for (int w = 0; w < Spans.Count; w++)
                {
                    TimePeriod Span = Spans[w];
                    List<Value> Counts;
                    List<Value> CPS;
                    List<Value> TimePoints;
                    this.GetDataCounts(Span.StartTime, Span.EndTime, out Counts, out CPS, out TimePoints);
                    CollatedCounts.AddRange(Counts);
                    CollatedCPS.AddRange(CPS);
                    CollatedTimePoints.AddRange(TimePoints);
                }
            }
        }

        /// <summary>
        /// Gets the data based on the provided data view key and start/end time points.
        /// </summary>
        /// <param name="DataViewKey">Data view key to get the data based on.</param>
        /// <param name="StartTimePoint">Start time point to include the count values for.</param>
        /// <param name="EndTimePoint">End time point to include the count values for.</param>
        /// <returns>Data points from the view key given and within the period provided.</returns>
        public List<DataPoint> GetViewData(DataViewKey DataViewKey, double StartTimePoint, double EndTimePoint)
        {
            return GetViewData(DataViewKey, StartTimePoint, EndTimePoint, false);
        }

        /// <summary>
        /// Gets the data based on the provided data view key and start/end time points.
        /// </summary>
        /// <param name="DataViewKey">Data view key to get the data based on.</param>
        /// <param name="StartTimePoint">Start time point to include the count values for.</param>
        /// <param name="EndTimePoint">End time point to include the count values for.</param>
        /// <param name="ExpandByOne">Provides one extra neighbor datapoint on the edge to allow for cross section selection.</param>
        /// <returns>Data points from the view key given and within the period provided.</returns>
        public List<DataPoint> GetViewData(DataViewKey DataViewKey, double StartTimePoint, double EndTimePoint, bool ExpandByOne)
        {
            if (DataViewKey == null)
            {
                // A null key is replaced by a default key, whose view key then decides the index
                // and options used.
                DataViewKey = new DataViewKey();
            }
            int vIdx = GetDataViewIndex(DataViewKey.ViewKey);
            DataViewOption Option = DataViewKey.ViewOptions;

            TimePeriod TP = new TimePeriod(StartTimePoint, EndTimePoint);
            //Deal with auto now to minimse function calls.
            if (Option == DataViewOption.ViewAuto)
            {
                // ViewAuto resolves to ViewOnly when any point in the period carries this view.
                // Otherwise it resolves to Measured. This happens once here rather than once per
                // point.
                if (AnyDataViewPresent(DataViewKey.ViewKey, TP))
                {
                    Option = DataViewOption.ViewOnly;
                }
                else
                {
                    Option = DataViewOption.Measured;
                }
            }

            // The resolution above runs before the swap below, so a reversed start and end are
            // passed unchanged to AnyDataViewPresent.
            if (EndTimePoint < StartTimePoint)
            {
                double tmp = EndTimePoint;
                EndTimePoint = StartTimePoint;
                StartTimePoint = tmp;
            }
            if (MassData.Count <= 0) { return new List<DataPoint>(); }

            if (StartTimePoint < MinimumTimepoint & EndTimePoint < MinimumTimepoint) { return new List<DataPoint>(); }
            if (StartTimePoint > MaximumTimepoint & EndTimePoint > MaximumTimepoint) { return new List<DataPoint>(); }

            int MinIndex = SearchForDataPointIndex(StartTimePoint, DataPointSearch.Next);
            int MaxIndex = SearchForDataPointIndex(EndTimePoint, DataPointSearch.Prev);
            if (ExpandByOne)
            {
                if (MinIndex > 0)
                {
                    MinIndex--;
                }
                if (MaxIndex < this.MassData.Count - 1)
                {
                    MaxIndex++;
                }
            }
            //Catchall for some very strange cases not expected but it has happened.
            if (MinIndex > MaxIndex) { return new List<DataPoint>(); }

            if (MinIndex == MaxIndex)
            {
                List<DataPoint> tDP = new List<DataPoint>(1);
                // GetDataViewDP may return null for a point with no entry in the chosen view. Such
                // points are left out, so the result can be shorter than the index range.
                DataPoint dp = this.MassData[MinIndex].GetDataViewDP(vIdx, Option);
                if (dp != null) { tDP.Add(dp); }
                return tDP;
            }

            List<DataPoint> DPs = new List<DataPoint>(MaxIndex - MinIndex);
            for (int w = MinIndex; w <= MaxIndex; w++)
            {
                DataPoint dp = this.MassData[w].GetDataViewDP(vIdx, Option);
                if (dp != null) { DPs.Add(dp); }
            }

            return DPs;
        }

        /// <summary>
        /// Filters the data points based on a minimum or maximum for the ion counts, or the CPS.
        /// </summary>
        /// <param name="FilterOn">Which property of the data point you want to filter on.</param>
        /// <param name="DataFilter">Filtering information.</param>
        /// <param name="RemoveDataPoints">If true then the data points read are removed from source DataList, default is true.</param>
        /// <param name="OnlyInThesePeriods">Timeperiods that can have the data filtered.</param>
        /// <param name="FilteredDataList">Filtered data is added to this data list.</param>
        public void FilterDataPoints(FilterOn FilterOn, FilterParams DataFilter, bool RemoveDataPoints, List<TimePeriod> OnlyInThesePeriods, out DataList FilteredDataList)
        {
            FilteredDataList = new DataList(Element);

            if (MassData.Count <= 0) { return; }
            // Walking from the end lets RemoveAt run inside the loop without skipping the next
            // element. Because of this order, FilteredDataList receives the points in reverse time
            // order.
            for (int w = MassData.Count - 1; w >= 0; w--)
            {
                double val = 0;
                switch (FilterOn)
                {
                    case FilterOn.Counts:
                        val = MassData[w].Counts.Number;
                        break;
                    case FilterOn.CPS:
                        val = MassData[w].GetCPSdbl();
                        break;
                }
                // A matching point is taken only when it lies in one of OnlyInThesePeriods. A null
                // or empty list means every matching point is taken.
                if (DataFilter.Filter(val))
                {
                    bool Remove = false;
                    if (OnlyInThesePeriods != null && OnlyInThesePeriods.Count > 0)
                    {
                        foreach (TimePeriod Per in OnlyInThesePeriods)
                        {
                            if (Per.Contains(this.MassData[w].TimePoint))
                            {
                                Remove = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        Remove = true;
                    }
                    if (Remove)
                    {
                        FilteredDataList.Add(MassData[w].Clone());
                        if (RemoveDataPoints)
                        {
                            // The caches are cleared with each removal, so cached counts, time
                            // points and stats never describe the data from before the filter.
                            MassData.RemoveAt(w);
                            ClearCaches();
                        }
                    }
                }
            }
        }

        #endregion

        #region Data Views

        /// <summary>
        /// Gets all the Data View keys active on this mass data list.
        /// </summary>
        /// <returns>A list of all the data view keys.</returns>
        public List<string> GetDataViewKeys()
        {
            List<string> tmp = new List<string>();
            if (DataViewIndex != null)
            {
                foreach (string V in DataViewIndex)
                {
                    if (!string.IsNullOrEmpty(V))
                    {
                        tmp.Add(V);
                    }
                }
            }
            return tmp;
        }

        /// <summary>
        /// Tells us if there are any data views for this mass data list.
        /// </summary>
        /// <returns>True if there are any data views, false otherwise.</returns>
        public bool AnyDataViews()
        {
            if (DataViewIndex == null) { return false; }
            foreach (string V in DataViewIndex)
            {
                if (!string.IsNullOrEmpty(V))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tells us if there are any view select data points found.
        /// </summary>
        /// <param name="ViewKey">View key to match for the view select points.</param>
        /// <param name="aTP">Acceptable time span to violate.</param>
        /// <returns>True when any view select points are found. False otherwise.</returns>
        public bool AnyDataViewPresent(string ViewKey, TimePeriod aTP)
        {
            int idx = GetDataViewIndex(ViewKey);
            if (idx < 0 || MassData.Count <= 0) { return false; }
            // Both ends are looked up with ClosestNext, so the scan covers the points nearest each
            // end of aTP and may include one just outside the period.
            int s = SearchForDataPointIndex(aTP.StartTime, DataPointSearch.ClosestNext);
            int e = SearchForDataPointIndex(aTP.EndTime, DataPointSearch.ClosestNext);
            for (int i = e; i >= s; i--)
            {
                if (this.MassData[i].ViewPresent(idx))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tells us if there is a particular data view present.
        /// </summary>
        /// <param name="ViewKey">Key to be tested</param>
        /// <returns>True if a view key is present</returns>
        public bool AnyDataView(string ViewKey)
        {
            return this.GetDataViewIndex(ViewKey) >= 0;
        }

        /// <summary>
        /// Creates a data view index if it doesn't already exist. This doesn't create the alternate count placeholders.
        /// Only creates the ViewKey space to index the data to later assign counts (or not) to the individual data points.
        /// </summary>
        /// <param name="ViewKey">Key to be created.</param>
        /// <returns>Index of the view key specified.</returns>
        public int CreateDataViewIndex(string ViewKey)
        {
            int idx = this.GetDataViewIndex(ViewKey);
            if (idx >= 0) { return idx; }
            if (DataViewIndex == null)
            {
                DataViewIndex = new List<string>();
            }
            // A new key is appended at the end, so the indexes of existing views do not change.
            this.DataViewIndex.Add(ViewKey);
            return this.GetDataViewIndex(ViewKey);
        }

        /// <summary>
        /// Gets a dataview index for the view key supplied. If the view key does not exist then a -1 is returned.
        /// The view index returned.
        /// </summary>
        /// <param name="ViewKey">View Key for which to get the index of.</param>
        /// <returns>Zero based index of the view key from the the DataViewIndex list.</returns>
        public int GetDataViewIndex(string ViewKey)
        {
            if (this.DataViewIndex == null) { return -1; }
            if (string.IsNullOrEmpty(ViewKey)) { return -1; }
            for (int w = 0; w < DataViewIndex.Count; w++)
            {
                // Keys are compared by exact ordinal string equality. A null or empty key is never
                // found, and neither is one that differs only in case.
                if (DataViewIndex[w] == ViewKey) { return w; }
            }
            return -1;
        }

        /// <summary>
        /// Clears a particular data view if it has already been created.
        /// </summary>
        /// <param name="ViewKey">Key to be cleared.</param>
        public void ClearDataView(string ViewKey)
        {
            int idx = GetDataViewIndex(ViewKey);
            if (idx < 0) { return; }
            for (int w = 0; w < MassData.Count; w++)
            {
                MassData[w].ClearDataView(idx);
            }
            // Removing the key shifts the positions of every later key down by one. The position
            // is the index each point uses for its view data, so points must drop their entry
            // first, as the loop above does.
            this.DataViewIndex.RemoveAt(idx);
        }

        /// <summary>
        /// Clears all the data view indexes for this mass data list.
        /// </summary>
        public void ClearAllDataViews()
        {
            for (int w = 0; w < MassData.Count; w++)
            {
                MassData[w].ClearAllDataViews();
            }
            this.DataViewIndex = null;
        }

        #endregion

        #region Built-in Functions

        /// <summary>
        /// Keeps track of if this dataset has been sorted so that it is not sorted twice.
        /// </summary>
        private bool _HasBeenSorted = false;

        /// <summary>
        /// Sorts this mass data list based of time.
        /// </summary>
        public void Sort()
        {
            // A second call throws rather than sorting again. Sorting does not clear the caches.
            if (_HasBeenSorted) { throw new Exception("DataList should only be sorted once."); }
            this.MassData.Sort();
            this._HasBeenSorted = true;
        }

        /// <summary>
        /// This clears all cached data related to the search results and stats
        /// since the data lists internals have changed.
        /// </summary>
        public void ClearCaches()
        {
            // While LoadingData is set, no cache is cleared. Callers that change data during
            // loading must call ClearCaches after setting LoadingData back to false, or stale
            // caches will remain.
            if (LoadingData) { return; }
            // The same lock guards the max/min stats. The list caches DataCounts and
            // DataTimepoints are built without this lock.
            lock (this.CacheLockingObject)
            {
                this.CacheDataStats.ClearCache_StatsSummary();
                this.CacheDataLisTimeSpanStats.ClearCache_StatsSummary();
                this._DataCounts = null;
                this._DataTimepoints = null;
                this._MaxMinStats = null;
            }
        }

        #endregion

        /// <summary>
        /// Ordering of data lists comes only from the isotope in Element; the data points are not
        /// compared.
        /// </summary>
        public int CompareTo(DataList OtherDataList)
        {
            return Element.CompareTo(OtherDataList.Element);
        }


        #region "Data Stats"

        /// <summary>
        /// Evaluates if the data stats for the entire time period of the data exist in the cache.
        /// </summary>
        /// <returns>True if the stats are present in the cache, false otherwise.</returns>
        public bool StatsInCache() { return this.StatsInCache(new TimePeriod(this.MinimumTimepoint, this.MaximumTimepoint)); }

        /// <summary>
        /// Evaluates if the data stats for a particular time period exist in the cache.
        /// </summary>
        /// <param name="Span">Time span to get the stats for.</param>
        /// <returns>True if the stats are present in the cache, false otherwise.</returns>
        public bool StatsInCache(TimePeriod Span) { return this.StatsInCache(new List<TimePeriod>() { Span }); }

        /// <summary>
        /// Evaluates if the data stats for a particular set of time periods exist in the cache.
        /// </summary>
        /// <param name="Spans">Time spans to get the stats for.</param>
        /// <returns></returns>
        public bool StatsInCache(List<TimePeriod> Spans)
        {
            if (Spans == null || Spans.Count <= 0)
            {
                // With no spans there is nothing to compute, so the stats are reported as present.
                return true;
            }
            return CacheDataStats.Check_StatsSummary(this.Element, Spans);
        }

        /// <summary>
        /// Gets the data stats for the entire time period of the data. Cached.
        /// </summary>
        /// <returns>Data stats for counts, cps and time based on the entire span of this mass data list.</returns>
        public DataStatsSummary GetStats() { return this.GetStats(new TimePeriod(this.MinimumTimepoint, this.MaximumTimepoint)); }

        /// <summary>
        /// Gets the data stats for this mass data list based on a specific time period. Cached.
        /// </summary>
        /// <param name="Span">Time period to get the stats for.</param>
        /// <returns>Data stats for this time period.</returns>
        public DataStatsSummary GetStats(TimePeriod Span) { return GetStats(new List<TimePeriod>() { Span }); }

        /// <summary>
        /// Gets the data stats for this mass data list based on a set of time periods. Cached.
        /// </summary>
        /// <param name="Spans">Time periods to get the stats for.</param>
        /// <returns>Data stats for this time period.</returns>
        public DataStatsSummary GetStats(List<TimePeriod> Spans)
        {
            if (Spans == null || Spans.Count <= 0)
            {
                return new DataStatsSummary();
            }
            DataStatsSummary DSS = CacheDataStats.CheckAndGet_StatsSummary(this.Element, Spans);
            if (DSS != null) { return DSS; }

            //Not found in cache we have to fetch results.
            List<Value> Counts;
            List<Value> CPS;
            List<Value> Time;
            // Counts and CPS drop invalid values while Time keeps every point, so the three lists
            // can differ in length for the same spans.
            GetData(Spans, out Counts, out CPS, out Time);

            //Compute stats based on the total span of the periods.
            Spans.Sort();

            // Spans was sorted just above, so the reported period runs from the start of the
            // earliest span to the end of the latest, gaps included. For example, spans 10-20 and
            // 40-50 give a summary period of 10-50 while only points inside the two spans are
            // counted.
            DSS = new DataStatsSummary(new TimePeriod(Spans[0].StartTime, Spans[Spans.Count - 1].EndTime), Counts, CPS, Time);
            CacheDataStats.Set_StatsSummary(this.Element, Spans, DSS);
            return DSS;
        }

        /// <summary>
        /// Gets the data stats for this mass data list based on a set of time periods. Not Cached.
        /// </summary>
        /// <param name="Spans">Time periods to get the stats for.</param>
        /// <returns>Data stats for this time period.</returns>
        public DataStatsSummary GetStatsNoCaching(List<TimePeriod> Spans)
        {
            if (Spans == null || Spans.Count <= 0)
            {
                return new DataStatsSummary();
            }
            List<Value> counts = new List<Value>();
            List<Value> cps = new List<Value>();
            List<Value> time = new List<Value>();
            for (int i = 0; i < Spans.Count; i++)
            {
                TimePeriod TP = Spans[i];
                List<Value> Counts;
                List<Value> CPS;
                List<Value> Time;
                GetDataCounts(TP.StartTime, TP.EndTime, out Counts, out CPS, out Time);
                counts.AddRange(Counts);
                cps.AddRange(CPS);
                time.AddRange(Time);
            }
            //Compute stats based on the total span of the periods.
            Spans.Sort();
            return new DataStatsSummary(new TimePeriod(Spans[0].StartTime, Spans[Spans.Count - 1].EndTime), counts, cps, time);
        }

        #endregion

        #region "Data List Time Span Summary"

        /// <summary>
        /// Evaluates if the data list time span stats for a particular set of time periods exist in the cache.
        /// </summary>
        /// <param name="Spans">Time spans to get the stats for.</param>
        /// <returns>True if stats are in the cache, false otherwise.</returns>
        public bool DataListTimeSpanStatsInCache(List<TimePeriod> Spans)
        {
            if (Spans == null || Spans.Count <= 0)
            {
                return true;
            }
            return CacheDataLisTimeSpanStats.Check_StatsSummary(this.Element, Spans);
        }

        /// <summary>
        /// Gets the data stats for this mass data list based on a set of time periods. Cached.
        /// </summary>
        /// <param name="Spans">Time periods to get the stats for.</param>
        /// <returns>Data stats for this time period.</returns>
        public DataListTimeSpanStats GetDataListTimeSpanStats(List<TimePeriod> Spans)
        {
            //Not enough time periods.
            if (Spans == null || Spans.Count <= 1)
            {
                return null;
            }
            DataListTimeSpanStats DSS = CacheDataLisTimeSpanStats.CheckAndGet_StatsSummary(this.Element, Spans);
            if (DSS != null) { return DSS; }

            //Not found in cache we have to fetch results.
            DSS = new DataListTimeSpanStats(this, Spans);
            CacheDataLisTimeSpanStats.Set_StatsSummary(this.Element, Spans, DSS);
            return DSS;
        }

        #endregion
    }
}
