/*
 * Keeps two thread-safe caches, one holding lists of normalised data points and the other holding
 * statistics summaries. Both are keyed on a composite key built from two isotopes, the time spans,
 * the clean-up options, the down-hole model, the proxy ratio, the interferences and the data view
 * key. Every method first checks the global CachingStore.Enabled switch and does nothing when
 * caching is off: lookups then return false or null, and clones come back empty. A miss returns
 * null, so a caller can compute the value and store it with the matching Set method. When a store
 * makes the entry count reach CachingStore.MaxNumCacheEntries, the whole cache is emptied rather
 * than evicting single entries.
 */
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Processing.Overlaps;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib
{
    [Serializable]
    public class CachingStore_NormalisedData
    {
        /// <summary>
        /// Keys are matched with DataCachingKeyEqualityComparer, so it alone decides whether two
        /// keys built from the same arguments find the same entry.
        /// </summary>
        ConcurrentDictionary<CachingStoreHelpers.DataCachingKey, List<NormDataPoint>> NormalisedDataCache = new ConcurrentDictionary<CachingStoreHelpers.DataCachingKey, List<NormDataPoint>>(new CachingStoreHelpers.DataCachingKeyEqualityComparer());

        public CachingStore_NormalisedData Clone()
        {
            // With caching disabled the clone is empty, whatever this instance currently holds.
            if (!CachingStore.Enabled) return new CachingStore_NormalisedData();
            CachingStore_NormalisedData R = new CachingStore_NormalisedData();
            // Copies the entries into a new dictionary, but each List<NormDataPoint> value is the
            // same list object in both stores, so changing a list through one store shows in the
            // other.
            R.NormalisedDataCache = new ConcurrentDictionary<CachingStoreHelpers.DataCachingKey, List<NormDataPoint>>(NormalisedDataCache);
            return R;
        }
        public void ClearCache_NormalisedData()
        {
            if (!CachingStore.Enabled) return;
            NormalisedDataCache.Clear();
            // Runs only after a real clear, so it is skipped when caching is disabled.
            Memory.Recover();
        }
        public bool Check_NormalisedData(Isotope Mass1, Isotope Mass2, List<TimePeriod> Spans, CleanUpRatioOptions CleanUpOptions, DownHoleFractModel aDHFM, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey)
        {
            if (!CachingStore.Enabled) return false;
            // first check that we HAVE a NormalisedDataCache..
            // if not, returning false is necessary but not sufficient
            // to determine whether the caching store contains our data.. 
            if (NormalisedDataCache.Count <= 0) return false;

            // All eight arguments go into the key, so a change in any one of them, for example a
            // different DataViewKey, is looked up as a separate entry unless the comparer counts
            // them as equal.
            CachingStoreHelpers.DataCachingKey TestKey = new CachingStoreHelpers.DataCachingKey(Mass1, Mass2, Spans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            return NormalisedDataCache.ContainsKey(TestKey);
        }

        public List<NormDataPoint> CheckAndGet_NormalisedData(Isotope Mass1, Isotope Mass2, List<TimePeriod> Spans, CleanUpRatioOptions CleanUpOptions, DownHoleFractModel aDHFM, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey)
        {
            if (!CachingStore.Enabled) return null;
            // first check that we HAVE a NormalisedDataCache..
            // if not, returning null is necessary but not sufficient
            // to determine whether the caching store contains our data.. 
            if (NormalisedDataCache.Count <= 0) return null;

            CachingStoreHelpers.DataCachingKey TestKey = new CachingStoreHelpers.DataCachingKey(Mass1, Mass2, Spans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            List<NormDataPoint> Results;
            // A single TryGetValue call cannot be split by a concurrent Clear, which a ContainsKey
            // check followed by a read could be.
            if (NormalisedDataCache.TryGetValue(TestKey, out Results))
            {
                return Results;
            }
            else
            {
                // The same null is returned when caching is disabled, when the cache is empty and
                // on a miss, so a caller cannot tell these cases apart.
                return null;
            }
        }

        public void Set_NormalisedData(Isotope Mass1, Isotope Mass2, List<TimePeriod> Spans, CleanUpRatioOptions CleanUpOptions, DownHoleFractModel aDHFM, ProxyRatio Proxies, QuantOverlaps Interferences, List<NormDataPoint> _NormalisedData, DataViewKey DataViewKey)
        {
            if (!CachingStore.Enabled) return;
            CachingStoreHelpers.DataCachingKey TestKey = new CachingStoreHelpers.DataCachingKey(Mass1, Mass2, Spans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            // The indexer replaces any existing value for an equal key instead of throwing.
            NormalisedDataCache[TestKey] = _NormalisedData;
            // With a MaxNumCacheEntries of 100, the store that brings the count to 100 empties the
            // dictionary, and the entry just added is lost along with the rest.
            while (NormalisedDataCache.Count >= CachingStore.MaxNumCacheEntries)
            {
                NormalisedDataCache.Clear();
            }
        }
    }

    /// <summary>
    /// Mirrors CachingStore_NormalisedData but holds one NormalisedDataStatsSummary per key, with
    /// the same enabled checks, the same null on a miss, shared references in clones and the same
    /// clear-when-full rule.
    /// </summary>
    [Serializable]
    public class CachingStore_NormalisedDataStats
    {
        ConcurrentDictionary<CachingStoreHelpers.DataCachingKey, NormalisedDataStatsSummary> NormalisedDataStats = new ConcurrentDictionary<CachingStoreHelpers.DataCachingKey, NormalisedDataStatsSummary>(new CachingStoreHelpers.DataCachingKeyEqualityComparer());

        public CachingStore_NormalisedDataStats Clone()
        {
            if (!CachingStore.Enabled) return new CachingStore_NormalisedDataStats();
            CachingStore_NormalisedDataStats R = new CachingStore_NormalisedDataStats();
            // The clone shares the same summary objects as this store.
            R.NormalisedDataStats = new ConcurrentDictionary<CachingStoreHelpers.DataCachingKey, NormalisedDataStatsSummary>(NormalisedDataStats);
            return R;
        }
        public void ClearCache_NormalisedDataStats()
        {
            if (!CachingStore.Enabled) return;
            NormalisedDataStats.Clear();
            Memory.Recover();
        }
        public bool Check_NormalisedDataStats(Isotope Mass1, Isotope Mass2, List<TimePeriod> Spans, CleanUpRatioOptions CleanUpOptions, DownHoleFractModel aDHFM, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey)
        {
            if (!CachingStore.Enabled) return false;
            // first check that we HAVE a NormalisedDataStatsCache..
            // if not, returning false is necessary but not sufficient
            // to determine whether the caching store contains our data.. 
            if (NormalisedDataStats.Count <= 0) return false;

            CachingStoreHelpers.DataCachingKey TestKey = new CachingStoreHelpers.DataCachingKey(Mass1, Mass2, Spans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            return NormalisedDataStats.ContainsKey(TestKey);
        }

        public NormalisedDataStatsSummary CheckAndGet_NormalisedDataStats(Isotope Mass1, Isotope Mass2, List<TimePeriod> Spans, CleanUpRatioOptions CleanUpOptions, DownHoleFractModel aDHFM, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey)
        {
            if (!CachingStore.Enabled) return null;
            // first check that we HAVE a NormalisedDataStatsCache..
            // if not, returning null is necessary but not sufficient
            // to determine whether the caching store contains our data.. 
            if (NormalisedDataStats.Count <= 0) return null;

            CachingStoreHelpers.DataCachingKey TestKey = new CachingStoreHelpers.DataCachingKey(Mass1, Mass2, Spans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            NormalisedDataStatsSummary Results;
            if (NormalisedDataStats.TryGetValue(TestKey, out Results))
            {
                return Results;
            }
            else
            {
                return null;
            }
        }

        public void Set_NormalisedDataStats(Isotope Mass1, Isotope Mass2, List<TimePeriod> Spans, CleanUpRatioOptions CleanUpOptions, DownHoleFractModel aDHFM, ProxyRatio Proxies, QuantOverlaps Interferences, NormalisedDataStatsSummary _NormalisedDataStats, DataViewKey DataViewKey)
        {
            if (!CachingStore.Enabled) return;

            CachingStoreHelpers.DataCachingKey TestKey = new CachingStoreHelpers.DataCachingKey(Mass1, Mass2, Spans, CleanUpOptions, aDHFM, Proxies, Interferences, DataViewKey);
            // Overwrites any summary already stored under an equal key.
            NormalisedDataStats[TestKey] = _NormalisedDataStats;
            // Reaching the limit empties every summary, including the one just stored.
            while (NormalisedDataStats.Count >= CachingStore.MaxNumCacheEntries)
            {
                NormalisedDataStats.Clear();
            }
        }
    }
}
