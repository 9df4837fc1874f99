using LADRlib;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Util;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Threading;

namespace LADRlib.Data
{
	/// <summary>
	/// The DataSet class provides a structure to store acquired data in memory. 
	/// It contains items such as isotope masses and associated DataPoint objects.
	/// </summary>
	[Serializable()]
	public class DataSet
	{
		// An array list of DataList objects, one for each mass.
		public List<DataList> Masses = new List<DataList>();

		// Virtual masses are defined here.
        [XmlElement(ElementName = "VDLS")]
		public List<VirtualDataList> VirtualDataLists = new List<VirtualDataList>();

		/// <summary>
		/// For building or appending to data sets. When true data sorting is disabled.
		/// </summary>
		private bool _LoadingData = false;
		[XmlIgnore()]
		public bool LoadingData
		{
			get
			{
				return(_LoadingData);
			}
			set
			{
				_LoadingData = value;
				for (int i = 0; i < Masses.Count; i++)
				{
					Masses[i].LoadingData = value;
				}
				// Leaving loading mode rebuilds MassIndex, which GetMassDataList requires once
				// LoadingData is false. Its count must equal Masses.Count or lookups throw.
				if (value == false)
				{
					ClearCachedValues();
				}
			}
		}

		public bool ShouldSerializeVirtualDataLists()
		{
            if (VirtualDataLists.Count > 0)
                return(true);
            else
                return(false);
		} 

		/// <summary>
		/// Returns the index of the of the mass in the Masses list that matches the 
		/// input parameter.
		/// </summary>
		/// <param name="aMass"></param>
		/// <returns></returns>
		public int IndexOf(Isotope aMass)
		{
			for (int i = 0; i < Masses.Count; i++)
			{
				if (Masses[i].Element.Equals(aMass))
				{
					return (i);
				}
			}
			return (-1);
		}

        public bool IsMassDefined(Isotope aMass)
        {
            for (int i = 0; i < Masses.Count; i++)
            {
                if (Masses[i].Element.Equals(aMass))
                {
                    return (true);
                }
            }
            return (false);
        }

		private List<Isotope> MassIndex;

        private List<Isotope> _ListOfMasses;
		/// <summary>
		/// Returns a list of all isotopes added to this DataSet.
		/// INCLUDES VIRTUAL MASSES!
		/// </summary>
		[XmlIgnore()]
		public List<Isotope> ListOfMasses
		{
			get
			{
                // The list is cached until ClearCachedValues. Callers get the cached instance
                // itself, so changing it changes what later callers see.
                if (_ListOfMasses != null)
                    return (_ListOfMasses);

				List<Isotope> Masses = new List<Isotope>(this.Masses.Count);
				for (int i = 0; i < this.Masses.Count; i++)
				{
					Masses.Add(this.Masses[i].Element);
				}
				// Virtual masses are included and the whole list is sorted, so positions here do
				// not match positions in Masses.
				Masses.AddRange(GetVirtualMasses());
				Masses.Sort();
                _ListOfMasses = Masses;
				return (Masses);
			}
		}

        public bool AreAllMassValuesUnique()
        {
            List<Isotope> Masses = ListOfMasses;
            List<decimal> MassValues = new List<decimal>();
            for (int i = 0; i < Masses.Count; i++)
			{
                Isotope M = Masses[i];
                if (MassValues.Contains(M.ExactA))
                    return (false);
                MassValues.Add(M.ExactA);
			}
            return (true);
        }

        public List<List<Isotope>> GetPartitionedMasses(int NumberOfPartitions)
        {
            return (Parallel.PartitionMasses(ListOfMasses, NumberOfPartitions));
        }

        private List<ElementSymbol> _ListOfElements;
		[XmlIgnore()]
		public List<ElementSymbol> ListOfElements
		{
			get
			{
                if (_ListOfElements != null)
                    return (_ListOfElements);

				List<ElementSymbol> Elements = new List<ElementSymbol>();
				List<Isotope> Masses = ListOfMasses;
				foreach (Isotope m in Masses)
				{
					if (!Elements.Contains(m.Symbol))
					{
						Elements.Add(m.Symbol);
					}
				}
				Elements.Sort();
                _ListOfElements = Elements;
				return (Elements);
			}
		}

		public List<Isotope> GetListOfMasses(ElementSymbol Element)
		{
			List<Isotope> Masses = new List<Isotope>();
			foreach (Isotope m in ListOfMasses)
			{
				if (m.Symbol == Element)
				{
					Masses.Add(m);
				}
			}
			return (Masses);
		}

		private int? _NumDataPoints = null;
		[XmlIgnore()]
		public int NumDataPoints
		{
			get
			{
                if (_NumDataPoints.HasValue)
                    return (_NumDataPoints.Value);

				_NumDataPoints = CountNumDataPoints();
				return (_NumDataPoints.Value);
			}
		}
		private int CountNumDataPoints()
		{
			int PointCount = 0;
			for (int i = 0; i < Masses.Count; i++)
			{
				PointCount += Masses[i].Count;
			}
            foreach (VirtualDataList VDL in VirtualDataLists)
            {
                PointCount += this.GetVirtualDataList(VDL).Count;
            }
			return (PointCount);
		}
		private bool _HasBeenSorted = false;

        [XmlIgnore()]
		public int NumMasses
		{
			get
			{
				return (Masses.Count + VirtualDataLists.Count);
			}
		}

		public DataSet Clone()
		{
			DataSet Clone = new DataSet();

			// DataList clones are written into a fixed-size array by index so the parallel tasks
			// never write to the same slot, and the original mass order is kept.
			DataList[] ClonedData = new DataList[Masses.Count];
			Parallel.RunTasks(Masses.Count, delegate(int i)
			{
                ClonedData[i] = this.Masses[i].Clone();
			});
			Clone.Masses = new List<DataList>(this.Masses.Count);
			Clone.Masses.AddRange(ClonedData);

			Clone.VirtualDataLists = new List<VirtualDataList>(this.VirtualDataLists.Count);
            foreach (VirtualDataList VDL in this.VirtualDataLists)
            {
                Clone.VirtualDataLists.Add(VDL.Clone());
            }
			if (this.MassIndex != null)
			{
				Clone.MassIndex = new List<Isotope>();
				foreach (Isotope M in this.MassIndex)
				{
					Clone.MassIndex.Add(M);
				}
			}
			if (this._MaxMinStats != null)
				Clone._MaxMinStats = this._MaxMinStats.Clone();
			// NewDataLoaded clears the copied stats and rebuilds the index and stats, so the
			// cloned _MaxMinStats does not outlive this call.
			Clone.NewDataLoaded();
			return (Clone);
		}

		public DataSet Clone(List<Isotope> OnlyTheseMasses)
		{
			DataSet Clone = new DataSet();
			Clone.Masses = new List<DataList>(OnlyTheseMasses.Count);
			foreach (DataList DL in this.Masses)
			{
				if (OnlyTheseMasses.Contains(DL.Element))
					Clone.Masses.Add(DL.Clone());
			}
			Clone.VirtualDataLists = new List<VirtualDataList>(this.VirtualDataLists.Count);
            foreach (VirtualDataList VDL in this.VirtualDataLists)
            {
				// A virtual list is kept only if its source mass was requested, because it cannot
				// be resolved without that source.
				if (OnlyTheseMasses.Contains(VDL.SourceMass))
				{
					Clone.VirtualDataLists.Add(VDL.Clone());
				}
            }
			Clone.NewDataLoaded();
			return(Clone);
		}

		public void ClearEditHistory()
		{
			for (int i = 0; i < this.Masses.Count; i++)
			{
				this.Masses[i].ClearEditHistory();
			}
		}

		public void RestoreDataEdits()
		{
			for (int i = 0; i < this.Masses.Count; i++)
			{
				this.Masses[i].RestoreDataEdits();
			}
		}

		/// <summary>
		/// Sorts the contents of a all the DataList objects within this DataSet.
		/// </summary>
		public void Sort()
		{
			// The flag is only reset by ClearCachedValues; nothing in this class sets it to true.
			if (_HasBeenSorted)
				throw new Exception("Should only be sorted once.");
			
			// Measured lists are sorted on worker threads, one thread per mass partition. Virtual
			// lists are sorted afterwards from the cache, then Masses itself is sorted, so the
			// index must be rebuilt to match the new order.
			this.SortASync();
			Parallel.RunTasks(VirtualDataLists.Count, delegate(int i)
			{
				VirtualDataList VDL = this.VirtualDataLists[i];
				this.GetVirtualDataList(VDL).Sort();
			});
			this.Masses.Sort();
			CreateMassDataIndex();
		}

		/// <summary>
		/// Checks to make sure that all times of all DataList objects are unique.
		/// </summary>
		/// <returns></returns>
		public bool CheckUniqueness()
		{
			for (int i = 0; i < this.Masses.Count; i++)
			{
				if (this.Masses[i].CheckUniqueness() == false)
				{
					return (false);
				}
			}

			foreach (VirtualDataList VDL in this.VirtualDataLists)
            {
				if (this.GetVirtualDataList(VDL).CheckUniqueness() == false)
					return (false);
            }

			return (true);
		}

		/// <summary>
		/// Adds a DataPoint to the DataList of the given mass. If no DataList is present
		/// for the mass while loading data, one is appended to the Masses list.
		/// </summary>
		/// <param name="Mass"></param>
		/// <param name="DataPoint">An instance of a DataPoint to add to this DataSet</param>
		public void Add(Isotope Mass, DataPoint DataPoint)
		{
			if (IsMassVirtual(Mass))
				throw new Exception("Unable to add datapoint to virtual mass.");

			// Outside loading mode GetMassDataList throws for a mass that is not already present,
			// so new masses can only be introduced while LoadingData is true.
			GetMassDataList(Mass).Add(DataPoint);
			ClearCachedValues();
		}

		/// <summary>
		/// Adds the input DataSet to this DataSet.
		/// </summary>
		/// <param name="DataSet"></param>
		public void Add(DataSet DataSet)
		{
			Add(DataSet, 0.0);
		}

		/// <summary>
		/// Adds the input DataSet to this DataSet.
		/// </summary>
		/// <param name="DataSet"></param>
		public void Add(DataSet DataSet, double TimeOffset)
		{
			if (DataSet == null) return;

            // This shifts the times of the incoming DataSet itself, not a copy, so the caller's
            // object is changed by the offset.
            DataSet.ShiftAllTimePointsInDataSet(TimeOffset);

            int i;
            int j;

			// Add real data.
			for (i = 0; i < DataSet.Masses.Count; i++)
			{
				for (j = 0; j < DataSet.Masses[i].Count; j++)
				{
					Add(DataSet.Masses[i].Element, DataSet.Masses[i].GetDataPoint(j));
				}
			}

            // Make sure the uncertainty type lines up. Changing this type midway through a
            // project will create lots of errors because the time segments will not line up
            // with the PeakCenter calibrations.
            for (i = 0; i < DataSet.Masses.Count; i++)
			{
                DataList OldDL = GetMassDataList(DataSet.Masses[i].Element);
                DataList NewDL = DataSet.GetMassDataList(DataSet.Masses[i].Element);
                // A list whose type is still NeverSet takes the incoming type. Any later differing
                // type is rejected.
                if (OldDL.DataUncType == DataPointUncertaintyType.NeverSet)
                {
                    OldDL.DataUncType = NewDL.DataUncType;
                    continue;
                }
                else if (OldDL.DataUncType != NewDL.DataUncType)
                {
                    throw new Exception("The data uncertainty type for mass " + DataSet.Masses[i].Element.ToString() + " has changed. For MC instruments this may be due to a detector configuration change, which is not permitted within a project.");
                }
            }
            
            // Add any virtual data.
            foreach (VirtualDataList VDL in DataSet.VirtualDataLists)
            {
                // A virtual list can only be merged if its source mass is measured here, because
                // its data is produced by scaling that source list.
                if (!this.IsMassReal(VDL.SourceMass))
                    throw new Exception("Programming Error: Unable to add virtual mass " + VDL.ToString() + " because source mass is not in DataSet.");
                if (this.IsMassVirtual(VDL.VirtualMass))
                    throw new Exception("Programming Error: Unable to add virutal mass " + VDL.ToString() + " because the virtual mass is already present in this DataSet.");
                else
                    this.VirtualDataLists.Add(VDL.Clone());
            }
            ClearCachedValues();
		}

		/// <summary>
		/// Removes the target mass from the DataSet
		/// </summary>
		/// <param name="aMass"></param>
		public void Remove(Isotope aMass)
		{
			List<DataList> MassesToRemove = new List<DataList>();
			foreach (DataList DL in Masses)
			{
				if (DL.Element == aMass)
				{
					MassesToRemove.Add(DL);
				}
			}
			if (MassesToRemove.Count > 0)
			{
				foreach (DataList DL in MassesToRemove)
				{
					this.Masses.Remove(DL);
				}
				this.VirtualDataLists.RemoveAll(delegate(VirtualDataList VDL) { return (VDL.SourceMass == aMass); });
				ClearCachedValues();
			}
		}

		/// <summary>
		/// Removes any DataPoint from all the DataList objects that occur between Span.StartTime and Span.EndTime.
		/// </summary>
		/// <param name="Span"></param>
		public void Remove(TimePeriod Span)
		{
			if (this.Masses == null) return;
			for (int i = 0; i < this.Masses.Count; i++)
			{
				this.Masses[i].Remove(Span);
			}
			ClearCachedValues();
		}

		/// <summary>
		/// Creates an array of mass numbers so that the locations for data are the same in each DataList.
		/// This must be recalled if any new masses are added.
		/// </summary>
		private void CreateMassDataIndex()
		{
			lock (LockingObject)
            { 
		        List<Isotope> MassIndex = new List<Isotope>();
				for (int i = 0; i < Masses.Count; i++)
				{
					MassIndex.Add(Masses[i].Element);
				}
				this.MassIndex = MassIndex;
            }
			GetMaxMinStats();
		}

		/// <summary>
		/// This method is called after the data set is loaded from loaded from XML  
		/// or by serialization and the object becomes loaded in memory. This method 
		/// builds the DataMetaIndex so that GetMassDataList will work.
		/// </summary>
		public void NewDataLoaded()
		{
            ClearCachedValues();
            CreateMassDataIndex();
		}

        private void CreateAllVirtualDataLists()
        {
            foreach (VirtualDataList VDL in this.VirtualDataLists)
            {
                this.GetVirtualDataList(VDL);
            }
        }

        /// <summary>
        /// This method scales the data of the real source mass by the virtual mass factor.
        /// </summary>
        /// <param name="VDL"></param>
        /// <returns></returns>
        private DataList CreateVirtualDataList(VirtualDataList VDL)
        {
            if (VDL == null)
                throw new Exception("Programming Error: The VirtualDataList object cannot be null.");

            DataList DL = this.GetMassDataList(VDL.SourceMass);
            DataList VirtualDL = new DataList(VDL.VirtualMass);
            VirtualDL.IsVirtualDataList = true;
            // Virtual data is never stored. Each point is cloned from the source mass and its
            // counts scaled by the factor; for example, counts of 200 with a factor of 2.5 become
            // 500.
            VirtualDL.MassData = new List<DataPoint>(DL.MassData.Count);
            for (int i = 0; i < DL.MassData.Count; i++)
            {
                DataPoint DP = DL.MassData[i].Clone();
                DP.Counts.ScaleInPlace(VDL.Factor);
                VirtualDL.MassData.Add(DP);
            }

            return (VirtualDL);
        }

        /// <summary>
        /// Scaled lists are built on demand and kept until ClearCachedValues, so edits to a source
        /// mass only show up in its virtual mass after the cache is cleared.
        /// </summary>
        private Dictionary<VirtualDataList, DataList> VirtualDataListCache = new Dictionary<VirtualDataList, DataList>();

        private void ClearVirtualDataListCache()
        {
            this.VirtualDataListCache = new Dictionary<VirtualDataList, DataList>();
        }

        private DataList GetVirtualDataList(VirtualDataList VDL)
        {
            if (VDL == null)
                throw new Exception("Programming Error: The VirtualDataList object cannot be null.");

            lock (LockingObject)
            {
                if (VirtualDataListCache.ContainsKey(VDL))
                    return (VirtualDataListCache[VDL]);

                DataList DL = CreateVirtualDataList(VDL);
                VirtualDataListCache.Add(VDL, DL);
                return (DL);
            }
        }

		private VirtualDataList GetVirtualDataListObject(Isotope aMass)
		{
			foreach(VirtualDataList VDL in this.VirtualDataLists)
			{
				if (VDL.VirtualMass == aMass)
					return(VDL);
			}
			return(null);
		}

		private List<Isotope> GetVirtualMasses()
		{
			List<Isotope> Masses = new List<Isotope>();
			foreach(VirtualDataList VDL in this.VirtualDataLists)
			{
				Masses.Add(VDL.VirtualMass);
			}
			return(Masses);
		}

        private bool IsMassVirtual(Isotope aMass)
        {
            bool IsReal, IsVirtual;
            this.GetMassDefinitionType(aMass, out IsReal, out IsVirtual);
            return (IsVirtual);
        }

        private bool IsMassReal(Isotope aMass)
        {
            bool IsReal, IsVirtual;
            this.GetMassDefinitionType(aMass, out IsReal, out IsVirtual);
            return (IsReal);
        }


		private void GetMassDefinitionType(Isotope aMass, out bool IsMassReal, out bool IsMassVirtual)
		{
            IsMassReal = false;
			foreach(DataList DL in Masses)
            {
				if (DL.Element == aMass)
                {
                    IsMassReal = true;
					break;
                }
            }

            IsMassVirtual = false;
            foreach(VirtualDataList VDL in this.VirtualDataLists)
            {
                if (VDL.VirtualMass == aMass)
                {
                    IsMassVirtual = true;
					break;
                }
            }

			// A mass must be either measured or virtual, never both. Lookups would otherwise be
			// ambiguous about which list to return.
			if (IsMassReal && IsMassVirtual)
				throw new Exception("Programming Error: Mass " + aMass.ToString() + " is both real and virtual in the same DataSet.");
		}

		/// <summary>
		/// Searches the MassIndex for the requested mass. If it is
		/// there it will return the DataList. That happens to be located
		/// at the same array location as the mass number in the MassIndex.
		/// If the requested mass number is not there while data is loading
		/// then a new one is created and returned.
		/// </summary>
		/// <param name="Element">The target mass number</param>
		/// <returns>Found DataList or newly created (empty) DataList</returns>
        public DataList GetMassDataList(Isotope Element)
		{
			if (Element == null)
            {
                throw new Exception("Unable to create DataList for null Element. Check upstream code for error.");
            }
			else if (!Element.IsValid())
            {
                throw new Exception("Unable to create DataList for invalid isotope \"" + Element.ToString() + "\". Check upstream code for error.");
            }

			int i;

            // If the mass is virtual, return the DataList that was generated
            // by scaling up the DataList from the real, measured mass.
            if (this.IsMassVirtual(Element))
                return this.GetVirtualDataList(GetVirtualDataListObject(Element));

            // Otherwise, find the index of the mass and return it's DataList.
            if (!this.LoadingData)
            {
                // A count mismatch means a mass was added or removed without rebuilding the index,
                // so positions in MassIndex would no longer match positions in Masses.
                if (MassIndex == null || MassIndex.Count != Masses.Count)
                    throw new Exception("Programming error: mass index should not be null or empty.");
                else
                {
                    // MassIndex holds the isotopes in the same order as Masses, so the position
                    // found here is also the position of the DataList in Masses.
                    int MassIndex = this.MassIndex.IndexOf(Element);
                    if (MassIndex < 0)
                        throw new Exception("No data for mass " + Element.ToString() + " in DataSet. If loading data, set \"LoadingData\" property to true.");

                    return (this.Masses[MassIndex]);
                }
            }
            else // This (mess) is for loading data, before the MassIndex is built.
            {
			    for (i = 0; i < Masses.Count; i++)
                {
				    if (Masses[i].Element.Equals(Element))
				    {
					    return (Masses[i]);
				    }
                }

                // Only reached while loading: an unknown mass gets a new empty DataList appended,
                // and the list inherits the loading flag so it does not sort during appends.
                DataList DL = new DataList();
                DL.Element = Element;
                DL.LoadingData = this.LoadingData;
                Masses.Add(DL);
                ClearCachedValues();
                return (DL);
            }
		}

		/// <summary>
		/// Returns the data list for a specified time period.
		/// </summary>
        public DataList GetMassDataList(Isotope Element, double StartTimePoint, double EndTimePoint)
		{
            return (this.GetMassDataList(Element, StartTimePoint, EndTimePoint, null));
		}

        public DataList GetMassDataList(Isotope Element, double StartTimePoint, double EndTimePoint, DataViewKey DataViewKey)
        {
            if (double.IsNaN(StartTimePoint) || double.IsInfinity(StartTimePoint))
                throw new Exception("Invalid timepoint.");

            if (double.IsNaN(EndTimePoint) || double.IsInfinity(EndTimePoint))
                throw new Exception("Invalid timepoint.");

            DataList SourceDL;

            if (this.IsMassVirtual(Element))
                SourceDL = this.GetVirtualDataList(this.GetVirtualDataListObject(Element));
            else
                SourceDL = this.GetMassDataList(Element);

            DataList NewDL = new DataList(Element, SourceDL.PlottingProperties);
            NewDL.MassData = SourceDL.GetViewData(DataViewKey, StartTimePoint, EndTimePoint);

            return (NewDL);
        }

		public void GenerateMaxMinStats()
		{
			_MaxMinStats = null;
			GetMaxMinStats();
		}

		private MaxMinDataStats _MaxMinStats = null;
		public MaxMinDataStats GetMaxMinStats()
		{
			if (_MaxMinStats != null)
				return (_MaxMinStats);
			// Per-mass stats are regenerated in parallel, then folded in sequentially. Virtual
			// lists add counts and CPS but not time, because their times equal those of their
			// source mass.
			Parallel.RunTasks(Masses.Count, delegate(int i)
			{
				Masses[i].GenerateMaxMinStats();
			});
			MaxMinDataStats Stats = new MaxMinDataStats();
			for (int i = 0; i < Masses.Count; i++)
			{
				MaxMinDataStats MassStats = Masses[i].GetMaxMinStats();
				Stats.UpdateCounts(MassStats.MaxCounts);
				Stats.UpdateCounts(MassStats.MaxCounts_NonZero);
				Stats.UpdateCounts(MassStats.MinCounts);
				Stats.UpdateCounts(MassStats.MinCounts_NonZero);
				Stats.UpdateCPS(MassStats.MaxCPS);
				Stats.UpdateCPS(MassStats.MaxCPS_NonZero);
				Stats.UpdateCPS(MassStats.MinCPS);
				Stats.UpdateCPS(MassStats.MinCPS_NonZero);
				Stats.UpdateTime(MassStats.MaxTime);
				Stats.UpdateTime(MassStats.MinTime);
			}
			foreach (VirtualDataList VDL in this.VirtualDataLists)
			{
				DataList VMassList = this.GetVirtualDataList(VDL);
				MaxMinDataStats VMassStats = VMassList.GetMaxMinStats();
				Stats.UpdateCounts(VMassStats.MaxCounts);
				Stats.UpdateCounts(VMassStats.MaxCounts_NonZero);
				Stats.UpdateCounts(VMassStats.MinCounts);
				Stats.UpdateCounts(VMassStats.MinCounts_NonZero);
				Stats.UpdateCPS(VMassStats.MaxCPS);
				Stats.UpdateCPS(VMassStats.MaxCPS_NonZero);
				Stats.UpdateCPS(VMassStats.MinCPS);
				Stats.UpdateCPS(VMassStats.MinCPS_NonZero);
			}
			_MaxMinStats = Stats;
			return (Stats);
		}

        public bool IsTimespanEntireProject(double MinX, double MaxX)
        {
            // Ten seconds of slack at each end still counts as the whole project.
            double Tolerence = 10; // seconds
            return (MinX <= this.MinimumTimepoint + Tolerence && MaxX >= this.MaximumTimepoint - Tolerence);
        }

        [XmlIgnore()]
		public TimePeriod TimeSpan
		{
			get
			{
				return (new TimePeriod(this.MinimumTimepoint, this.MaximumTimepoint));
			}
		}

        [XmlIgnore()]
        public double TotalTimeSpan
        {
            get
            {
				return (MaximumTimepoint - MinimumTimepoint);
            }
        }

        [XmlIgnore()]
		public double MinimumTimepoint
		{
			get
			{
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) return(Stats.MinTime);
				else return (0);
			}
		}

        [XmlIgnore()]
		public double MaximumTimepoint
		{
			get
			{
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats !=null) return(Stats.MaxTime);
				else return (0);
			}
		}

        private double _Cache_AverageSweepTime = 0;
        public double GetAverageSweepTime(List<double> DataBreaks)
        {
            // Return default if there are no masses.
            if (this.NumMasses <= 0)
                return (0);

            // Zero means "not computed yet". The cache is never cleared in this class, so later
            // data changes or different DataBreaks do not change the result.
            if (_Cache_AverageSweepTime > 0)
                return (_Cache_AverageSweepTime);

            // Average the time differences between consecutive datapoints at the
            // first mass. A difference that spans a data break is skipped.
            int FirstMass = 0;
            DataBreaks.Sort();
            int DataBreakCursor = 0;
            double TimeDiff = 0;
            int NumberOfSweeps = 0;
            // Only the first measured mass is used. Each data break skips exactly one interval,
            // the first point past that break. For example, with times 0, 2, 4, 10, 12 and a break
            // at 5, the differences 2, 2, 2 average to 2.
            for(int i = 1; i < Masses[FirstMass].MassData.Count; i++)
            {
                if (DataBreakCursor < DataBreaks.Count && Masses[FirstMass].MassData[i].TimePoint > DataBreaks[DataBreakCursor])
                {
                    DataBreakCursor++;
                    continue;
                }
                else
                {
                    double Diff = Masses[FirstMass].MassData[i].TimePoint - Masses[FirstMass].MassData[i - 1].TimePoint;
                    TimeDiff += Diff;
                    NumberOfSweeps++;
                }
            }
            // If no interval was counted, this divides by zero and returns NaN. NaN is not cached
            // because the check above needs a value greater than 0.
            _Cache_AverageSweepTime = TimeDiff / NumberOfSweeps;
            return (_Cache_AverageSweepTime);
        }

        [XmlIgnore()]
        public double CountSpan
        {
            get
            {
                return (this.MaximumCountValue - this.MinimumCountValue);
            }
        }

        [XmlIgnore()]
        public double MinimumCPSValue
        {
            get
            {
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) 
                    return(Stats.MinCPS);
				else 
                    return (0);
            }
        }

        [XmlIgnore()]
        public double MinimumCountValue
        {
            get
            {
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) 
                    return(Stats.MinCounts);
				else 
                    return (0);
            }
        }

        [XmlIgnore()]
        public double MinimumNonZeroCPSValue
        {
            get
            {
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) 
                    return(Stats.MinCPS_NonZero);
				else 
                    return (0);
            }
        }

        [XmlIgnore()]
        public double MinimumNonZeroCountValue
        {
            get
            {
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) 
                    return(Stats.MinCounts_NonZero);
				else 
                    return (0);
            }
        }

        [XmlIgnore()]
        public double MaximumCPSValue
        {
            get
            {
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) 
                    return(Stats.MaxCPS);
				else 
                    return (0);
            }
        }

        [XmlIgnore()]
        public double MaximumCountValue
        {
            get
            {
				MaxMinDataStats Stats = GetMaxMinStats();
				if (Stats != null) 
                    return(Stats.MaxCounts);
				else 
                    return (0);
            }
        }

        public void FilterDataPoints(FilterOn FilterOn, FilterParams DataFilter, bool RemoveDataPoints, List<TimePeriod> OnlyInThesePeriods, out DataSet FilteredDataSet)
        {
            FilteredDataSet = new DataSet();

            foreach (DataList DL in this.Masses)
            {
                DataList FilteredDataList;

                DL.FilterDataPoints(FilterOn, DataFilter, RemoveDataPoints, OnlyInThesePeriods, out FilteredDataList);
                
                FilteredDataSet.Masses.Add(FilteredDataList);
            }
            FilteredDataSet.NewDataLoaded();
        }

        public void ShiftAllTimePointsAndUpdateProjectSweepInDataSet(double Shift, long SweepOffset)
		{
			if (Shift == 0.0 && SweepOffset == 0L)
			{
				return;
			}
			for (int i = 0; i < Masses.Count; i++)
			{
				Masses[i].ShiftAllTimePointsAndUpdateProjectSweepInDataSet(Shift, SweepOffset);
			}
			ClearCachedValues();
		}

		public void ShiftAllTimePointsInDataSet(double Shift)
		{
			if (Shift == 0.0)
			{
				return;
			}
			for (int i = 0; i < Masses.Count; i++)
			{
				Masses[i].ShiftAllTimePointsInDataList(Shift);
			}
			ClearCachedValues();
		}

        public void ShiftAllCountsInDataSet(double Shift)
        {
            if (Shift == 0.0)
            {
                return;
            }
            for (int i = 0; i < Masses.Count; i++)
            {
                this.Masses[i].ShiftAllCountsInDataList(Shift);
            }
            ClearCachedValues();
        }

		public void UpdateAllProjectSweepValuesInDataSet(long ProjectSweepOffset)
		{
			if (ProjectSweepOffset == 0L)
			{
				return;
			}
			for (int i = 0; i < Masses.Count; i++)
			{
				Masses[i].UpdateAllProjectSweepValuesInDataList(ProjectSweepOffset);
			}
			ClearCachedValues();
		}

		/// <summary>
		/// Returns the total number of sweeps from the minimum project
		/// sweep to the maximum project sweep. 
		/// </summary>
		/// <returns></returns>
		public long GetNumberOfSweeps()
		{
			if (Masses.Count == 0)
				return (0);
			// The count is inclusive of both ends: sweeps 5 through 9 give 5.
			return (this.GetMaximumProjectSweepInDataSet() - this.GetMinimumProjectSweepInDataSet() + 1);
		}

		/// <summary>
		/// Returns the total number of sweeps or set of datapoints for all masses within 
		/// the specified timespan from StartTimePoint to EndTimePoint.
		/// </summary>
		/// <param name="StartTimePoint"></param>
		/// <param name="EndTimePoint"></param>
		/// <returns></returns>
		public long GetNumberOfSweeps(double StartTimePoint, double EndTimePoint)
		{
			if (Masses.Count == 0)
				return (0);

			if (EndTimePoint < StartTimePoint)
			{
				double temp = EndTimePoint;
				EndTimePoint = StartTimePoint;
				StartTimePoint = temp;
			}

			return(this.GetMaximumProjectSweepAtTime(EndTimePoint) - this.GetMinimumProjectSweepAtTime(StartTimePoint) + 1);
		}

		/// <summary>
		/// Return the starting ProjectSweepNumber that matches the earliest dwell period
		/// to StartTime.
		/// </summary>
		/// <returns></returns>
		public long GetMinimumProjectSweepInDataSet()
		{
			return(this.GetMinimumProjectSweepAtTime(this.MinimumTimepoint));
		}

		public TimePeriod RoundInTimeperiodToAlignToSweeps(TimePeriod SourceTP)
		{
			long MaxStartSweep = this.GetMaximumProjectSweepAtTime(SourceTP.StartTime);
			long MinEndSweep = this.GetMinimumProjectSweepAtTime(SourceTP.EndTime);

			// Rounding in moves to the sweep after the one at the start time and the one before
			// the end time, so partial sweeps at the edges are dropped.
			if (MaxStartSweep < this.GetMaximumProjectSweepInDataSet()) MaxStartSweep++;
			if (MinEndSweep > 0) MinEndSweep--;

			double NewStartTime = this.GetMaximumTimeAtProjectSweep(MaxStartSweep);
			double NewEndTime = this.GetMinimumTimeAtProjectSweep(MinEndSweep);

			return (new TimePeriod(NewStartTime, NewEndTime));
		}

		public TimePeriod RoundOutTimeperiodToAlignToSweeps(TimePeriod SourceTP)
		{
			long MinStartSweep = this.GetMinimumProjectSweepAtTime(SourceTP.StartTime);
			long MaxEndSweep = this.GetMaximumProjectSweepAtTime(SourceTP.EndTime);

			if (MinStartSweep > 0) MinStartSweep--;
			if (MaxEndSweep < this.GetMaximumProjectSweepInDataSet()) MaxEndSweep++;

			double NewStartTime = this.GetMinimumTimeAtProjectSweep(MinStartSweep);
			double NewEndTime = this.GetMaximumTimeAtProjectSweep(MaxEndSweep);

			// Rounding out never shrinks the period: if the sweep edges fall inside the source
			// period, the source times are kept.
			if (NewStartTime > SourceTP.StartTime) NewStartTime = SourceTP.StartTime;
			if (NewEndTime < SourceTP.EndTime) NewEndTime = SourceTP.EndTime;

			return (new TimePeriod(NewStartTime, NewEndTime));
		}

		/// <summary>
		/// Returns the ProjectSweepNumber of the closest dwell period that starts 
		/// BEFORE the specified time.
		/// </summary>
		/// <param name="TimePoint"></param>
		/// <returns></returns>
		public long GetMinimumProjectSweepAtTime(double TimePoint)
		{
			// The smallest sweep number among each mass's closest earlier point. If no mass has
			// such a point, the result falls back to 0.
			long OutMPS = long.MaxValue;
			for (int i = 0; i < this.Masses.Count; i++)
			{
				DataPoint DP = this.Masses[i].GetDataPoint(TimePoint, DataPointSearch.ClosestPrev);
				if (DP != null && DP.ProjectSweepNumber < OutMPS)
					OutMPS = DP.ProjectSweepNumber;
			}
			if (OutMPS == long.MaxValue)
				OutMPS = 0;
			return (OutMPS);
		}

		/// <summary>
		/// Return the ending ProjectSweepNumber that matches the latest dwell period
		/// to EndTime.
		/// </summary>
		/// <returns></returns>
		public long GetMaximumProjectSweepInDataSet()
		{
			return(this.GetMaximumProjectSweepAtTime(this.MaximumTimepoint));
		}

		/// <summary>
		/// Returns the ProjectSweepNumber of the closest dwell period that starts 
		/// AFTER the specified time.
		/// </summary>
		/// <param name="TimePoint"></param>
		/// <returns></returns>
		public long GetMaximumProjectSweepAtTime(double TimePoint)
		{
			// The largest sweep number among each mass's closest later point. If no mass has one,
			// the result falls back to 0.
			long OutMPS = long.MinValue;
			for (int i = 0; i < this.Masses.Count; i++)
			{
				DataPoint DP = this.Masses[i].GetDataPoint(TimePoint, DataPointSearch.ClosestNext);
				if (DP != null && DP.ProjectSweepNumber > OutMPS)
					OutMPS = DP.ProjectSweepNumber;
			}
			if (OutMPS == long.MinValue)
				OutMPS = 0;
			return (OutMPS);
		}

        public double GetMinimumTimeAtProjectSweep(long ProjectSweep)
        {
            double OutTime = double.MaxValue;
            for (int i = 0; i < this.Masses.Count; i++)
            {
                DataPoint DP = this.Masses[i].GetDataPointByProjectSweep(ProjectSweep);
                // The minimum uses the start of each point's dwell period, while the maximum below
                // uses the point's time.
                if (DP != null && DP.GetDwellPeriod().StartTime < OutTime)
                    OutTime = DP.GetDwellPeriod().StartTime;
            }
            if (OutTime == double.MaxValue)
                OutTime = 0;
            return (OutTime);
        }

        public double GetMaximumTimeAtProjectSweep(long ProjectSweep)
        {
            double OutTime = double.MinValue;
            for (int i = 0; i < this.Masses.Count; i++)
            {
                DataPoint DP = this.Masses[i].GetDataPointByProjectSweep(ProjectSweep);
                if (DP != null && DP.TimePoint > OutTime)
                    OutTime = DP.TimePoint;
            }
            if (OutTime == double.MinValue)
                OutTime = 0;
            return (OutTime);
        }

        /// <summary>
        /// Collapses the data between StartTimePoint and EndTimePoint into one row
        /// per project sweep with a value for each mass.
        /// </summary>
        public List<FlatDataRow> Collapse(double StartTimePoint, double EndTimePoint)
        {
            int NumMasses = this.Masses.Count;
            if (NumMasses <= 0)
                return (new List<FlatDataRow>());

            if (EndTimePoint < StartTimePoint)
            {
                double temp = EndTimePoint;
                EndTimePoint = StartTimePoint;
                StartTimePoint = temp;
            }

            long MinimumProjectSweep = this.GetMinimumProjectSweepAtTime(StartTimePoint);
            long MaximumProjectSweep = this.GetMaximumProjectSweepAtTime(EndTimePoint);

			// Convert.ToInt32 throws OverflowException if the sweep span is larger than
			// int.MaxValue.
			int NumberOfSweeps = Convert.ToInt32(this.GetNumberOfSweeps(StartTimePoint, EndTimePoint));
			if (NumberOfSweeps <= 0)
                return (new List<FlatDataRow>());

			// There is one row per sweep starting at MinimumProjectSweep, and the column number is
			// the mass's position in Masses. Virtual masses are left out.
			List<FlatDataRow> FlatValues = FlatDataHelper.InitFlatData(MinimumProjectSweep, NumberOfSweeps, NumMasses);
			for (int i = 0; i < this.Masses.Count; i++)
			{
                List<DataPoint> SetOfPoints = this.Masses[i].GetData(StartTimePoint, EndTimePoint);
				for (int j = 0; j < SetOfPoints.Count; j++)
				{
					FlatDataHelper.SetFlatDataValue(ref FlatValues, i, SetOfPoints[j]);
				}
			}
            return (FlatValues);
        }

        public void ClearDataViews()
        {
            for (int i = 0; i < this.Masses.Count; i++)
            {
                this.Masses[i].ClearAllDataViews();
            }
        }

        public void ClearDataView(string DataViewKey)
        {
            for (int i = 0; i < Masses.Count; i++)
			{
                Masses[i].ClearDataView(DataViewKey);
			}
        }

        public bool AnyDataViews()
        {
            for (int i = 0; i < Masses.Count; i++)
			{
                if (Masses[i].AnyDataViews())
                    return (true);
			}
            return (false);
        }

        public List<string> GetDataViews()
        {
            List<string> RetVals = new List<string>();
            for (int i = 0; i < Masses.Count; i++)
            {
                if (Masses[i].AnyDataViews())
                {
                    List<string> Results = Masses[i].GetDataViewKeys();
                    foreach (string Result in Results)
                    {
                        if (!RetVals.Contains(Result))
                        {
                            RetVals.Add(Result);
                        }
                    }
                }
            }
            return (RetVals);
        }

        public bool AnyDataView(string DataViewKey)
        {
            for (int i = 0; i < Masses.Count; i++)
            {
                if (Masses[i].AnyDataView(DataViewKey))
                    return (true);
            }
            return (false);
        }

        public void ClearCachedValues()
        {
            // While loading, caches are left alone because points are still arriving; setting
            // LoadingData back to false clears them then.
            if (LoadingData) 
                return;

            this.ClearVirtualDataListCache();
			_MaxMinStats = null;

            _ListOfMasses = null;
            _ListOfElements = null;
            _NumDataPoints = null;
            _HasBeenSorted = false;

            foreach (DataList DL in this.Masses)
            {
                DL.ClearCaches();
            }

            // Rebuilding the index here also recomputes min/max stats, so every mutating call that
            // clears caches pays for a full stats pass across all masses.
            this.CreateMassDataIndex();
        }


        private readonly object LockingObject = new object();
		public void SortASync()
		{
			int NumThreads = Environment.ProcessorCount;
			if (NumThreads < 1) NumThreads = 1;

			// Partitions come from ListOfMasses, which includes virtual masses, so the worker
			// threads may also sort the cached virtual lists.
			List<List<Isotope>> MassPartitions = GetPartitionedMasses(NumThreads);

			List<Thread> Threads = new List<Thread>(NumThreads);
			int ThreadCounter = 1;
			foreach (List<Isotope> Masses in MassPartitions)
			{
				Thread T = new Thread(new ThreadStart(delegate()
				{
					foreach (Isotope M in Masses)
						this.GetMassDataList(M).Sort();
				}));
				Threading.FormatThread(T);
				T.Name = "BuildDataIndexWorker#" + ThreadCounter.ToString();
				T.Start();
				Threads.Add(T);
				ThreadCounter++;
			}

			// Joining every thread makes SortASync blocking, so callers can rely on all lists
			// being sorted when it returns.
			foreach (Thread T in Threads)
			{
				T.Join();
			}
		}

        /// <summary>
        /// Returns a random datapoint.
        /// </summary>
        /// <returns></returns>
        public DataPoint GetRandomDataPoint()
        {
            if (this.Masses.Count <= 0) return (null);
            // Returns null when the mass chosen at random has no points, even if other masses have
            // data.
            int MassIndex = Rand.NextIntExclusive(this.Masses.Count);
            DataList DL = this.Masses[MassIndex];
            if (DL.Count <= 0) return (null);
            int DataIndex = Rand.NextIntExclusive(DL.MassData.Count);
            return (DL.MassData[DataIndex]);
        }
	}
}
