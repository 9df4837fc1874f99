using LADRlib.Chem;
using LADRlib.MathLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.Processing.Spikes
{
    /// <summary>
    /// Stores information about the spike removal history for this project data
    /// Contains the list of spiks that have been removed
    /// Also stores Timeperiods that have already been checked but weren't flagged to be removed
    /// For faster spike detection - give a TimePeriod, look it up in the checked timeperiods list, and just skip it if it's found, so we don't have to re-analyze TimePeriods that have already been looked at and found no spikes
    /// Note: Each Timeperiod is stored in one of three lists, depending on which spike removal level it was analyzed at
    /// </summary>
    [Serializable]
    public class ProjectSpikes
    {
        #region "Props"
        /// <summary>
        /// List of all spikes in the History. These are spikes that have been detected and removed from the data.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "SH")]
        public List<Spike> SpikeHistory = new List<Spike>();
        /// <summary>
        /// Serializable List of time periods (start and end times) that have already been analyzed for spikes with Spike Removal Level 1 (Instrument Spikes Only)
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "CT1")]
        public List<TimePeriod> CheckedTimeperiods_Level1 = new List<TimePeriod>();
        /// <summary>
        /// Serializable List of time periods (start and end times) that have already been analyzed for spikes with Spike Removal Level 2 (Instrument and Contextually-Valid Spikes Only)
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "CT2")]
        public List<TimePeriod> CheckedTimeperiods_Level2 = new List<TimePeriod>();
        /// <summary>
        /// Serializable List of time periods (start and end times) that have already been analyzed for spikes with Spike Removal Level 3 (Instrument and Noise Spikes)
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "CT3")]
        public List<TimePeriod> CheckedTimeperiods_Level3 = new List<TimePeriod>();
        /// <summary>
        /// This dictionary is the main lookup table uses to determine if a spike has been removed from the data previously - by isotope and time of data
        /// It gets built optimistically, I.E. on demand, but once it's built, it gets maintained to keep the lookup going fast when processing lots of data
        /// We don't serialize this dictionary. This table will get built once after the master project is loaded from a save file, and it stays in memory until the project is closed.
        /// </summary>
        Dictionary<Tuple<Isotope, TimePeriod>, Spike> SpikeHistoryLookupDictionary = null;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Empty constructor just for serialization
        /// </summary>
        public ProjectSpikes() { }
        #endregion

        #region "Functions"
        /// <summary>
        /// Make a point-by-point copy here rather than use the native MemberwiseClone since we have deep data object hierarchies
        /// </summary>
        /// <returns></returns>
        public ProjectSpikes Clone()
        {
            // Each spike and checked time period is cloned so the copy can be edited without
            // touching this history. The lookup dictionary is not copied; the copy builds its own
            // on the first lookup.
            ProjectSpikes NewProjSpikes = new ProjectSpikes();
            foreach (Spike loopSpike in this.SpikeHistory)
            {
                NewProjSpikes.SpikeHistory.Add(loopSpike.Clone());
            }
            foreach (TimePeriod loopTP in this.CheckedTimeperiods_Level1)
            {
                NewProjSpikes.CheckedTimeperiods_Level1.Add(loopTP.Clone());
            }
            foreach (TimePeriod loopTP in this.CheckedTimeperiods_Level2)
            {
                NewProjSpikes.CheckedTimeperiods_Level2.Add(loopTP.Clone());
            }
            foreach (TimePeriod loopTP in this.CheckedTimeperiods_Level3)
            {
                NewProjSpikes.CheckedTimeperiods_Level3.Add(loopTP.Clone());
            }
            return NewProjSpikes;
        }

        /// <summary>
        /// Returns true if the given timeperiod has been previously checked according to the current spike Removal level
        /// This allows us to move along pretty fast and not do spike checking that's already been done before when reprocessing a file
        /// I.E. do complete spike checking with a certain Removal Level level the first time
        /// Then allow the user to either respike at the same level, or add a level
        /// When adding a level, we skip everything that's been checked before and just look at the new stuff from the added level - this greatly speeds the spike detection
        /// </summary>
        /// <param name="TheTP"></param>
        /// <param name="CheckLevel"></param>
        /// <returns></returns>
        public bool HasTimeperiodBeenChecked(TimePeriod TheTP, SpikeRemovalLevel CheckLevel)
        {
            // A null period counts as never checked, so the caller analyses it.
            if (TheTP == null) { return false; }
            // Each removal level has its own list. A period checked at one level still reads as
            // unchecked at the other levels. An unknown level always returns false.
            switch (CheckLevel)
            {
                case SpikeRemovalLevel.Level1_InstrumentSpikesOnly:
                    // Contains compares with the type's own equality. Matching an equal period
                    // rather than the same instance depends on how TimePeriod defines equality.
                    return CheckedTimeperiods_Level1.Contains(TheTP);
                case SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly:
                    return CheckedTimeperiods_Level2.Contains(TheTP);
                case SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes:
                    return CheckedTimeperiods_Level3.Contains(TheTP);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clear all of the Spikes and spike history - clear out everything being tracked by this class from a project processing standpoint
        /// Used when data is reprocessed at all
        /// </summary>
        public void ClearHistory()
        {
            // The lookup dictionary is cleared here rather than set to null. An empty, non-null
            // dictionary is never rebuilt from SpikeHistory, so after this only spikes added
            // through AddSpikeToHistory can be found.
            SpikeHistory.Clear();
            CheckedTimeperiods_Level1.Clear();
            CheckedTimeperiods_Level2.Clear();
            CheckedTimeperiods_Level3.Clear();
            if (SpikeHistoryLookupDictionary != null) { SpikeHistoryLookupDictionary.Clear(); }
        }

        /// <summary>
        /// Adds a spike to the project history for tracking
        /// </summary>
        /// <param name="aSpike"></param>
        public void AddSpikeToHistory(Spike aSpike)
        {
            // The list accepts duplicates. In the dictionary, a later spike with the same element
            // and time span replaces the earlier entry under that key.
            SpikeHistory.Add(aSpike);
            // The dictionary is updated only if it has already been built. If it is still null, it
            // is built from SpikeHistory on the first lookup, and that build includes this spike.
            if (SpikeHistoryLookupDictionary != null)
            {
                Tuple<Isotope, TimePeriod> ThisTuple = new Tuple<Isotope, TimePeriod>(aSpike.Element, aSpike.OriginalSpikeData.TimeSpan);
                SpikeHistoryLookupDictionary[ThisTuple] = aSpike;
            }
        }

        /// <summary>
        /// Removes the spike from the history list, making it so this Mass at this Timepoint is not recorded as being a spike.
        /// Useful when we need to re-analyze something, and maintain a spike history
        /// </summary>
        /// <param name="aSpike"></param>
        public void RemoveSpikeFromHistory(Spike aSpike)
        {
            // Remove deletes only the first match, so the loop runs until every copy added more
            // than once is gone.
            while (SpikeHistory.Contains(aSpike))
            {
                SpikeHistory.Remove(aSpike);
            }
            if (SpikeHistoryLookupDictionary != null)
            {
                // The key is built from the spike's element and time span. Removing it also drops
                // any other spike that was stored under the same key.
                Tuple<Isotope, TimePeriod> ThisTuple = new Tuple<Isotope, TimePeriod>(aSpike.Element, aSpike.OriginalSpikeData.TimeSpan);
                SpikeHistoryLookupDictionary.Remove(ThisTuple);
            }
        }

        /// <summary>
        /// Returns true if the given spike's removal has been undone by the user (so it doesn't need subsequent spike checking)
        /// </summary>
        /// <param name="aSpike"></param>
        /// <returns></returns>
        public bool SpikeRemovalUndoneByUser(Spike aSpike)
        {
            Spike foundSpike = this.CheckForSpike(aSpike);
            // A spike that is not in the history was never removed, so there is no removal for the
            // user to have undone.
            if (foundSpike == null) { return false; }
            return foundSpike.SpikeRemovalUndoneByUser;
        }

        /// <summary>
        /// Checks to see if the given spike is in the history, so we can continue to only detect new spikes, and let the user re-find spikes over an interval
        /// The user in this pic has already detected spikes at the Raw Data machspeed of 5, then changes to 10
        /// Now we should only look at spikes from the regular machspeed (10) - any other place that already has a spike detected (I.E. the raw data spikes of 5, should be maintained, meaning they 'back off', and no new spike removal is completed there)
        /// </summary>
        /// <param name="aSpike"></param>
        /// <returns></returns>
        public Spike CheckForSpike(Spike aSpike)
        {
            // Matching uses only the spike's original time span and element, not the spike object
            // itself.
            return CheckForSpikeInHistory(aSpike.OriginalSpikeData.TimeSpan, aSpike.Element);
        }

        /// <summary>
        /// Checks the spike history for a spike with the given timeperiod and mass
        /// </summary>
        /// <param name="TP"></param>
        /// <param name="Mass"></param>
        /// <returns></returns>
        public Spike CheckForSpikeInHistory(TimePeriod TP, Isotope Mass)
        {
            if (TP == null) { return null; }
            if (Mass == null) { return null; }
            // The dictionary is built lazily on the first lookup. After that it is kept current by
            // the add, remove and clear methods.
            if (SpikeHistoryLookupDictionary == null)
            {
                BuildSpikeHistoryLookupDictionary();
            }
            // The lookup depends on the equality of Isotope and TimePeriod, because Tuple compares
            // its items with their Equals and GetHashCode.
            Tuple<Isotope, TimePeriod> ThisTuple = new Tuple<Isotope, TimePeriod>(Mass, TP);
            Spike foundSpike;
            if (SpikeHistoryLookupDictionary.TryGetValue(ThisTuple, out foundSpike))
            {
                return foundSpike;
            }
            return null; // No spike matching the criteria was found
        }

        /// <summary>
        /// Returns all spikes in the spike history that are contained within the given timeperiod
        /// Primarily used to mark up the GUI to show where spikes have been detected
        /// </summary>
        /// <param name="aTP"></param>
        /// <returns></returns>
        public List<Spike> GetSpikes(TimePeriod aTP)
        {
            List<Spike> FoundSpikes = new List<Spike>();
            foreach (var loopSpike in this.SpikeHistory)
            {
                // The whole spike span must fall inside the given period. A spike that only partly
                // overlaps it is left out. A null period always returns an empty list.
                if (aTP != null && aTP.Contains(loopSpike.OriginalSpikeData.TimeSpan)) { FoundSpikes.Add(loopSpike); }
            }
            return FoundSpikes;
        }

        /// <summary>
        /// Remembers that the given timeperiod has been checked at the current CheckLevel
        /// So we can quickly determine if a Timeperiod has already been checked again later
        /// </summary>
        /// <param name="TheTP"></param>
        /// <param name="CheckLevel"></param>
        public void AddCheckedTimeperiod(TimePeriod TheTP, SpikeRemovalLevel CheckLevel)
        {
            if (TheTP == null) { return; } // Passed in a null timeperiod
            switch (CheckLevel)
            {
                case SpikeRemovalLevel.Level1_InstrumentSpikesOnly:
                    // The Contains check keeps the list free of repeats. It costs a linear scan on
                    // each add.
                    if (!CheckedTimeperiods_Level1.Contains(TheTP)) // Only add it if it's not already in there so we don't double up
                    {
                        CheckedTimeperiods_Level1.Add(TheTP);
                    }
                    break;
                case SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly:
                    if (!CheckedTimeperiods_Level2.Contains(TheTP)) // Only add it if it's not already in there so we don't double up
                    {
                        CheckedTimeperiods_Level2.Add(TheTP);
                    }
                    break;
                case SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes:
                    if (!CheckedTimeperiods_Level3.Contains(TheTP)) // Only add it if it's not already in there so we don't double up
                    {
                        CheckedTimeperiods_Level3.Add(TheTP);
                    }
                    break;
            }
        }

        /// <summary>
        /// When new data is added to the project, we don't know if the TimePeriods added are contained within the previous TimePeriods that comprise the CheckedTimePeriods lists
        /// The new TimePeriods can start partially in an already checked timeperiod and extend past it.
        /// We need to remove any TimePeriod from CheckedTimeperiods if it is contained within the TimePeriod being added
        /// THIS IS IMPORTANT BECAUSE IF THINGS DIDN'T GET CHECKED - THEY'LL NEED TO BE CHECKED LATER
        /// </summary>
        /// <param name="TheTP"></param>
        public void RemoveCheckedTimeperiod(TimePeriod TheTP)
        {
            // A change to the data invalidates earlier checks at every level, so the period is
            // removed from all three lists.
            if (TheTP == null) { return; } // Passed in a null timeperiod
            RemoveCheckedTimeperiod(TheTP, SpikeRemovalLevel.Level1_InstrumentSpikesOnly);
            RemoveCheckedTimeperiod(TheTP, SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly);
            RemoveCheckedTimeperiod(TheTP, SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes);
        }
        /// <summary>
        /// Removes any timeperiods that have been checked before at the same check level
        /// </summary>
        /// <param name="TheTP"></param>
        /// <param name="CheckLevel"></param>
        /// <returns></returns>
        public void RemoveCheckedTimeperiod(TimePeriod TheTP, SpikeRemovalLevel CheckLevel)
        {
            // A level that matches none of the cases leaves every list unchanged.
            if (TheTP == null) { return; } // Passed in a null timeperiod
            switch (CheckLevel)
            {
                case SpikeRemovalLevel.Level1_InstrumentSpikesOnly:
                    RemoveAllContainedTimeperiods(CheckedTimeperiods_Level1, TheTP);
                    break;
                case SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly:
                    RemoveAllContainedTimeperiods(CheckedTimeperiods_Level2, TheTP);
                    break;
                case SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes:
                    RemoveAllContainedTimeperiods(CheckedTimeperiods_Level3, TheTP);
                    break;
            }
        }

        /// <summary>
        /// Removes all of the timeperiods in the given list of TimePeriods that are contained in the given TimePeriod - so the list can be properly updated after a change to the data (such as adding data)
        /// </summary>
        /// <param name="TPList"></param>
        /// <param name="TP"></param>
        /// <returns></returns>
        public void RemoveAllContainedTimeperiods(List<TimePeriod> TPList, TimePeriod TP)
        {
            // Only periods wholly inside TP are dropped. A checked period that merely overlaps TP
            // stays in the list.
            List<int> IndexesToRemove = new List<int>(); // We can't remove while iterating, so we need to save the indexes that need to get removed until we're done checking
            for (int i = 0; i < TPList.Count; i++) // Loop through and see if any timeperiods are contained within it - they should be removed if they overlap if new data is added
            {
                if (TP.Contains(TPList[i])) { IndexesToRemove.Add(i); } // Add it as an index that needs to get removed after looping - can't remove while looping through
            }
            // The indexes were collected in ascending order. Removing from the highest down keeps
            // the lower indexes pointing at the same items. For example, with indexes 1 and 3,
            // removing 1 first would shift the item at 3 down to 2.
            for (int i = IndexesToRemove.Count - 1; i >= 0; i--) // All of these should be removed now (We'll remove in descending order for safety)
            {
                TPList.RemoveAt(IndexesToRemove[i]);
            }
        }

        /// <summary>
        /// Build Spike History Lookup Dictionary - ONLY called if the lookup table is null
        /// </summary>
        private void BuildSpikeHistoryLookupDictionary()
        {
            // This dictionary is used to lookup spikes to see if a particular time period and element has already been spiked.  
            // It is very helpful for speeding things up along, and stopping re-detecting spiking sections.  This is the deal breaker for high speed detection (sometimes > 200,000 cps)
            // Also helpful for automatic reprocessing when the user updates the detection criteria - if spikes inside a section being re-spiked were found - they are left alone
            SpikeHistoryLookupDictionary = new Dictionary<Tuple<Isotope, TimePeriod>, Spike>();
            // When two spikes share an element and time span, the later one in the list takes the
            // key.
            foreach (Spike loopSpike in this.SpikeHistory)
            {
                Tuple<Isotope, TimePeriod> ThisTuple = new Tuple<Isotope, TimePeriod>(loopSpike.Element, loopSpike.OriginalSpikeData.TimeSpan);
                SpikeHistoryLookupDictionary[ThisTuple] = loopSpike;
            }
        }
        #endregion
    }
}
