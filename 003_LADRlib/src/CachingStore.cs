using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LADRlib
{
    /// <summary>
    /// This is a general purpose caching store library to minimize repeated calculation for data processing
    /// </summary>
    public static class CachingStore
    {
        // control parameters
        public static int MaxNumCacheEntries = 100000;
        public static bool Enabled = true;

        /// <summary>
        /// Helper function to deep-verify if 2 lists are literally equal, including orders
        /// </summary>
        public static bool FastListCompare(List<string> List1, List<string> List2)
        {
            // Two null lists count as equal, so an absent list matches another absent list.
            if (List1 == null && List2 == null) return true;

            if (List1 != null && List2 == null) return false;
            if (List1 == null && List2 != null) return false;

            // Both lists are non-null here, because the two previous lines return when exactly one
            // is null.
            if (List1.Count != List2.Count)
                return false;

            for (int i = 0; i < List1.Count; i++)
            {
                // For strings, != compares by value. Element order matters, so the same items in
                // another order do not match.
                if (List1[i] != List2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Helper function to deep-verify if 2 lists are literally equal, including orders
        /// </summary>
        public static bool FastListCompare(List<double> List1, List<double> List2)
        {
            if (List1 == null && List2 == null) return true;

            if (List1 != null && List2 == null) return false;
            if (List1 == null && List2 != null) return false;

            if (List1.Count != List2.Count)
                return false;

            for (int i = 0; i < List1.Count; i++)
            {
                // Exact floating-point comparison. NaN never equals itself, so a list holding NaN
                // never matches, not even itself.
                if (List1[i] != List2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Helper function to deep-verify if 2 arrays are literally equal, including orders
        /// </summary>
        public static bool FastArrayCompare(Isotope[] Arr1, Isotope[] Arr2)
        {
            if (Arr1 == null && Arr2 == null) return true;

            if (Arr1 != null && Arr2 == null) return false;
            if (Arr1 == null && Arr2 != null) return false;

            if (Arr1.Length != Arr2.Length)
                return false;

            for (int i = 0; i < Arr1.Length; i++)
            {
                // Isotope elements are compared with the != operator. Unless Isotope overloads it,
                // this is a reference comparison.
                if (Arr1[i] != Arr2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Helper function to deep-verify if 2 arrays are literally equal, including orders
        /// </summary>
        public static bool FastArrayCompare(double[] Arr1, double[] Arr2)
        {
            if (Arr1 == null && Arr2 == null) return true;

            if (Arr1 != null && Arr2 == null) return false;
            if (Arr1 == null && Arr2 != null) return false;

            if (Arr1.Length != Arr2.Length)
                return false;

            for (int i = 0; i < Arr1.Length; i++)
            {
                // Exact double comparison: NaN never matches and 0.0 equals -0.0.
                if (Arr1[i] != Arr2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Helper function to deep-verify if 2 arrays are literally equal, including orders
        /// </summary>
        public static bool FastArrayCompare(byte[] Arr1, byte[] Arr2)
        {
            if (Arr1 == null && Arr2 == null) return true;

            if (Arr1 != null && Arr2 == null) return false;
            if (Arr1 == null && Arr2 != null) return false;

            if (Arr1.Length != Arr2.Length)
                return false;

            for (int i = 0; i < Arr1.Length; i++)
            {
                if (Arr1[i] != Arr2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Run the CachingStore Unit test
        /// </summary>
        public static void RunCachingUnitTest(int NumMasses)
        {
            // Any count below 1 is forced up to 1 so the test always has data to work on.
            if (NumMasses < 1) NumMasses = 1;

            // Each mass gives 500 sweeps. With 1 mass that is 500 sweeps.
            int NumSweeps = NumMasses * 500;
            int Interval = 100;

            List<TimePeriod> Spans = new List<TimePeriod>();
            // Windows are 100 sweeps wide and advance by 100/3 = 33, so neighbouring windows
            // overlap. For 500 sweeps the starts are 0, 33, ..., 396, which gives 13 spans.
            for (int i = 0; i < NumSweeps - Interval; i = i + Interval / 3)
                Spans.Add(new TimePeriod(i, i + Interval - 1));

            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "CACHING UNIT TEST [" + NumMasses.ToString() + " Masses, " + NumSweeps.ToString() + " Sweeps]");

            Stopwatch SW = new Stopwatch();
            SW.Start();

            DataSet ds = DataSetGenerator.GenerateRandomDataSet(NumMasses, NumSweeps);

            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test Data Generation: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            // sort the dataset
            SW.Restart();
            // A data list is sorted only once (DataList.Sort throws on a second sort), so the sort
            // is timed once.
            ds.Sort();
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test Data Indexing: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            // Test #1 - Calculate Mean/SD Test
            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses) // for each data
            {
                DataList MDL = ds.GetMassDataList(T);
                foreach (TimePeriod TP in Spans) // each TS from the span groups
                    MDL.GetStats(TP);
            }
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test1 - Phase1 - Cache Filling: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            // The second pass repeats the exact same requests, so the timing gap between the
            // passes measures cache hits against cache filling. This holds only while
            // CachingStore.Enabled is set.
            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses) // for each data
            {
                DataList MDL = ds.GetMassDataList(T);
                foreach (TimePeriod TP in Spans) // each TS from the span groups
                    MDL.GetStats(TP);
            }
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test1 - Phase2 - Cache Hitting: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            // Test #2 - Calculate Multiple Spans at once test (recently added into codes, use this one for speed)
            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses) // for each data
                ds.GetMassDataList(T).GetDataListTimeSpanStats(Spans);
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test2 - Phase1 - Cache Filling: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses) // for each data
                ds.GetMassDataList(T).GetDataListTimeSpanStats(Spans);
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test2 - Phase2 - Cache Hitting: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            // Test #3 - Norm DataList with No-Cleanups
            SW.Restart();
            Project P = new Project();
            P.Options.ApplyDefaultsToProject(Util.ModularOptionDefaults.GetProfileDefaults());
            P.ProjectData = ds;
            foreach (Isotope T in ds.ListOfMasses)
            {
                foreach (TimePeriod TP in Spans)
                    P.GetNormDataList(T, ds.ListOfMasses[0], TP, null, null, null, null);
            }
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test3 - Phase1 - Cache Filling: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses)
            {
                foreach (TimePeriod TP in Spans)
                    P.GetNormDataList(T, ds.ListOfMasses[0], TP, null, null, null, null);
            }
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test3 - Phase2 - Cache Hitting: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            // Test #4 - Norm DataList with CleanUps
            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses)
            {
                foreach (TimePeriod TP in Spans)
                    P.GetNormDataList(T, ds.ListOfMasses[0], TP, new Processing.CleanUp.CleanUpRatioOptions(), null, null, null);
            }
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test4 - Phase1 - Cache Filling: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            SW.Restart();
            foreach (Isotope T in ds.ListOfMasses)
            {
                foreach (TimePeriod TP in Spans)
                    P.GetNormDataList(T, ds.ListOfMasses[0], TP, new Processing.CleanUp.CleanUpRatioOptions(), null, null, null);
            }
            SW.Stop();
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv0_Info, "Test4 - Phase2 - Cache Hitting: " + (SW.ElapsedMilliseconds / 1000.0).ToString("N2") + "s");

            SW.Restart();
        }
    }

    /// <summary>
    /// CachingStore - helper structures for other CachingStore methods
    /// </summary>
    public class CachingStoreHelpers
    {
        // --------------------------- A general purpose function ----------------------------
        /// <summary>
        /// Helper functions to facilitate hash number calculation and equality comparison
        /// </summary>
        public static class EqualityHelpers
        {
            /// <summary>
            /// Special node equality helper to verify if an x,y MassSpansCachingKey pair is actually the same by content
            /// </summary>
            public static bool Equals(MassSpansCachingKey x, MassSpansCachingKey y)
            {
                // The non-short-circuit & evaluates both null tests. The three checks cover every
                // null case before any member is read, so the code below may dereference x and y.
                if ((x == null & y == null) == true)
                    return true;
                if ((x == null & y != null) == true)
                    return false;
                if ((x != null & y == null) == true)
                    return false;

                // x==null&&y==null is calculated above
                if (x == y) return true;

                // x,y != null at this point
                if (x.Mass != null || y.Mass != null)
                {
                    if (x.Mass == null && y.Mass != null) return false;
                    if (x.Mass != null && y.Mass == null) return false;
                    if (x.Mass.Equals(y.Mass) == false)
                        return false;
                }

                // x is not null at this point, check x against y for list length mismatch
                if (CachingStore.FastArrayCompare(x.Spans, y.Spans) == false)
                    return false;

                return true;
            }

            /// <summary>
            /// Special node equality helper to verify if an x,y DataCachingKey pair is actually the same by content
            /// </summary>
            public static bool Equals(DataCachingKey x, DataCachingKey y)
            {
                if ((x == null & y == null) == true)
                    return true;
                if ((x == null & y != null) == true)
                    return false;
                if ((x != null & y == null) == true)
                    return false;

                // x==null&&y==null is calculated above
                if (x == y) return true;

                // x,y != null at this point

                if (x.CleanUpOptions != null || y.CleanUpOptions != null)
                {
                    if (x.CleanUpOptions == null && y.CleanUpOptions != null) return false;
                    if (x.CleanUpOptions != null && y.CleanUpOptions == null) return false;
                    if (x.CleanUpOptions.Equals(y.CleanUpOptions) == false) return false;
                }

                if (x.DHFM != null || y.DHFM != null)
                {
                    if (x.DHFM == null && y.DHFM != null) return false;
                    if (x.DHFM != null && y.DHFM == null) return false;
                    if (x.DHFM.Equals(y.DHFM) == false) return false;
                }

                if (x.Proxies != null || y.Proxies != null)
                {
                    if (x.Proxies == null && y.Proxies != null) return false;
                    if (x.Proxies != null && y.Proxies == null) return false;
                    if (x.Proxies.Equals(y.Proxies) == false) return false;
                }

                if (x.Interferences != null || y.Interferences != null)
                {
                    if (x.Interferences == null && y.Interferences != null) return false;
                    if (x.Interferences != null && y.Interferences == null) return false;
                    if (x.Interferences.Equals(y.Interferences) == false) return false;
                }

                if (x.Mass1 != null || y.Mass1 != null)
                {
                    if (x.Mass1 == null && y.Mass1 != null) return false;
                    if (x.Mass1 != null && y.Mass1 == null) return false;
                    if (x.Mass1.Equals(y.Mass1) == false) return false;
                }

                if (x.Mass2 != null || y.Mass2 != null)
                {
                    if (x.Mass2 == null && y.Mass2 != null) return false;
                    if (x.Mass2 != null && y.Mass2 == null) return false;
                    if (x.Mass2.Equals(y.Mass2) == false) return false;
                }

                if (x.DataViewKey != null || y.DataViewKey != null)
                {
                    if (x.DataViewKey == null && y.DataViewKey != null) return false;
                    if (x.DataViewKey != null && y.DataViewKey == null) return false;
                    if (x.DataViewKey.Equals(y.DataViewKey) == false) return false;
                }

                // x is not null at this point, check x against y for list length mismatch
                if (CachingStore.FastArrayCompare(x.Spans, y.Spans) == false)
                    return false;

                return true;
            }
        }

        // ------------------------- used by CachingStore_DataStats.cs
        /// <summary>
        /// MassSpansCachingKey for CachingStore_DataStats caching store
        /// </summary>
        [Serializable]
        public class MassSpansCachingKey : IEquatable<MassSpansCachingKey>
        {
            public Isotope Mass;
            public double[] Spans;
            private int HashCode;

            public MassSpansCachingKey(Isotope _Mass, List<TimePeriod> _Spans)
            {
                Mass = _Mass;
                if (_Spans != null && _Spans.Count > 0)
                {
                    // Sort reorders the caller's list in place, so the caller sees its spans
                    // sorted after building a key. Sorting makes the key independent of span
                    // order: the same periods given in any order map to one cache entry.
                    _Spans.Sort();
                    // Spans are flattened as start,end pairs, so 3 periods give an array of 6
                    // doubles: [s0,e0,s1,e1,s2,e2]. A null or empty span list leaves Spans null,
                    // so both produce the same key.
                    Spans = new double[_Spans.Count * 2];
                    for (int i = 0; i < _Spans.Count; i++)
                    {
                        Spans[i * 2] = _Spans[i].StartTime;
                        Spans[i * 2 + 1] = _Spans[i].EndTime;
                    }
                }
                // The hash is computed once at construction and never refreshed. Changing Mass or
                // Spans afterwards leaves a stale hash, and a key already held in a dictionary
                // would no longer be found.
                HashCode = ComputeHashCode();
            }

            /// <summary>
            /// Combines the hash codes of the key's fields into a single hash code
            /// </summary>
            private int ComputeHashCode()
            {
                // Multiplying by 31 overflows int for long span arrays; unchecked lets it wrap
                // instead of throwing.
                unchecked
                {
                    // Standard 17/31 combine. Fields that are null are skipped rather than hashed
                    // as zero, which is consistent with the equality helper treating two nulls as
                    // equal.
                    int Hash = 17;
                    if (Mass != null)
                        Hash = Hash * 31 + Mass.GetHashCode();

                    if (Spans != null)
                        for (int i = 0; i < Spans.Length; i++)
                            Hash = Hash * 31 + Spans[i].GetHashCode();

                    return Hash;
                }
            }

            public override int GetHashCode()
            {
                return HashCode;
            }

            public bool Equals(MassSpansCachingKey other)
            {
                return CachingStoreHelpers.EqualityHelpers.Equals(this, other);
            }

            public override bool Equals(object obj)
            {
                // The exact runtime type must match, so an instance of a derived class never
                // equals a base-class key.
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != this.GetType()) return false;
                return Equals((MassSpansCachingKey)obj);
            }
        }

        // ------------------------- used by CachingStore_DataStats.cs
        /// <summary>
        /// Equality comparer for MassSpansCachingKey used by the statistics caching stores
        /// </summary>
        [Serializable]
        public class MassSpansObjectEqualityComparer : IEqualityComparer<MassSpansCachingKey>
        {
            public bool Equals(MassSpansCachingKey x, MassSpansCachingKey y)
            {
                return CachingStoreHelpers.EqualityHelpers.Equals(x, y);
            }

            public int GetHashCode(MassSpansCachingKey x)
            {
                // A null key hashes to 0, in keeping with the equality helper treating two null
                // keys as equal.
                if (x == null) return 0;
                return x.GetHashCode();
            }
        }

        // ------------------------- used by CachingStore_DataListTimeSpanStats.cs
        [Serializable]
        public class DataCachingKey : IEquatable<DataCachingKey>
        {
            public Isotope Mass1;
            public Isotope Mass2;
            public Processing.CleanUp.CleanUpRatioOptions CleanUpOptions;
            public Processing.DownHoleFract.DownHoleFractModel DHFM;
            public Analysis.ProxyRatio Proxies;
            public Processing.Overlaps.QuantOverlaps Interferences;
            public DataViewKey DataViewKey;
            public double[] Spans;
            private int HashCode;

            public DataCachingKey(Isotope _Mass1, Isotope _Mass2, List<TimePeriod> _Spans, Processing.CleanUp.CleanUpRatioOptions _CleanUpOptions, Processing.DownHoleFract.DownHoleFractModel _DHFM, Analysis.ProxyRatio _Proxies, Processing.Overlaps.QuantOverlaps _Interferences, DataViewKey _DataViewKey)
            {
                Mass1 = _Mass1;
                Mass2 = _Mass2;
                CleanUpOptions = _CleanUpOptions;
                DHFM = _DHFM;
                Proxies = _Proxies;
                Interferences = _Interferences;
                DataViewKey = _DataViewKey;

                // A null or empty span list leaves Spans null, so both produce the same key. Sort
                // reorders the caller's list in place and makes the key independent of span order.
                if (_Spans != null && _Spans.Count > 0)
                {
                    _Spans.Sort();
                    Spans = new double[_Spans.Count * 2];
                    for (int i = 0; i < _Spans.Count; i++)
                    {
                        Spans[i * 2] = _Spans[i].StartTime;
                        Spans[i * 2 + 1] = _Spans[i].EndTime;
                    }
                }
                // Hash is fixed at construction. Every field here is public, so assigning one
                // later leaves the cached hash out of step with Equals.
                HashCode = ComputeHashCode();
            }

            /// <summary>
            /// Combines the hash codes of the key's fields into a single hash code
            /// </summary>
            private int ComputeHashCode()
            {
                unchecked
                {
                    // Each non-null field adds one multiply-by-31 step. Null fields contribute
                    // nothing, so a key with only Mass1 set and one with only Mass2 set to the
                    // same isotope can hash alike; Equals still tells them apart because it
                    // compares field by field.
                    int Hash = 17;

                    if (Mass1 != null)
                        Hash = Hash * 31 + Mass1.GetHashCode();

                    if (Mass2 != null)
                        Hash = Hash * 31 + Mass2.GetHashCode();

                    if (CleanUpOptions != null)
                        Hash = Hash * 31 + CleanUpOptions.GetHashCode();

                    if (DHFM != null)
                        Hash = Hash * 31 + DHFM.GetHashCode();

                    if (Proxies != null)
                        Hash = Hash * 31 + Proxies.GetHashCode();

                    if (Interferences != null)
                        Hash = Hash * 31 + Interferences.GetHashCode();

                    if (DataViewKey != null)
                        Hash = Hash * 31 + DataViewKey.GetHashCode();

                    if (Spans != null)
                        for (int i = 0; i < Spans.Length; i++)
                            Hash = Hash * 31 + Spans[i].GetHashCode();

                    return Hash;
                }
            }

            public override int GetHashCode()
            {
                return HashCode;
            }

            public bool Equals(DataCachingKey other)
            {
                return CachingStoreHelpers.EqualityHelpers.Equals(this, other);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != this.GetType()) return false;
                return Equals((DataCachingKey)obj);
            }
        }

        // ---------------- used by CachingStore_DataListTimeSpanStats.cs
        /// <summary>
        /// DataCachingKey for CachingStore_DataListTimeSpanStats caching store
        /// </summary>
        [Serializable]
        public class DataCachingKeyEqualityComparer : IEqualityComparer<DataCachingKey>
        {
            public bool Equals(DataCachingKey x, DataCachingKey y)
            {
                return CachingStoreHelpers.EqualityHelpers.Equals(x, y);
            }

            public int GetHashCode(DataCachingKey x)
            {
                if (x == null) return 0;
                return x.GetHashCode();
            }
        }

        // ------------- used by CachingStore_TransmittedIntensityUncertainty.cs
        /// <summary>
        /// Background Uncertainty data for CachingStore_FormalUncertainty - Store usage as a class - CalU.TransmittedIntensityUncertainty
        /// </summary>
        public class CalibrationBackgroundUncertainty
        {
            public int N_datapoints_in_calibration_intervals;
            public int N_data_in_standard_background;
            public double StandardBackgroundCountSD;
            public CalibrationBackgroundUncertainty(int _N_datapoints_in_calibration_intervals, int _N_data_in_standard_background, double _StandardBackgroundCountSD)
            {
                this.N_datapoints_in_calibration_intervals = _N_datapoints_in_calibration_intervals;
                this.N_data_in_standard_background = _N_data_in_standard_background;
                this.StandardBackgroundCountSD = _StandardBackgroundCountSD;
            }
        }
    }

    /***********************************************
     * Caching Store API Handling Methods Region
     ***********************************************/
    #region Data Statistics (CachingStore_DataStats)

    /// <summary>
    /// Caching Store for Data Statistics
    /// </summary>
    [Serializable]
    public class CachingStore_DataStats
    {
        /// <summary>
        /// Copy ctor, if CachingStore.Enabled, clone the content, else no.
        /// </summary>
        public CachingStore_DataStats Clone()
        {
            // If store is not enabled simply allocate a new one
            if (CachingStore.Enabled == false) return new CachingStore_DataStats();

            // The copy shares the cached summary objects with the source, so a change to a cached
            // value shows in both stores. The copy keeps the source dictionary's comparer.
            return new CachingStore_DataStats { StatsSummary = new System.Collections.Concurrent.ConcurrentDictionary<CachingStoreHelpers.MassSpansCachingKey, DataStatsSummary>(this.StatsSummary) };
        }

        /// <summary>
        /// Clear the caching store
        /// </summary>
        public void ClearCache_StatsSummary()
        {
            // If store is not enabled simply return
            if (CachingStore.Enabled == false) return;

            // While caching is disabled, Clear does nothing, so entries stored before disabling
            // are still there when caching is turned back on.
            StatsSummary.Clear();
        }

        /// <summary>
        /// Check if the store has the data being asked
        /// </summary>
        public bool Check_StatsSummary(Isotope Mass, List<TimePeriod> Spans)
        {
            // If store is not enabled simply return false
            if (CachingStore.Enabled == false) return false;

            // An empty store answers at once and skips building a key, which would sort the
            // caller's span list.
            if (StatsSummary.Count <= 0)
                return false;

            CachingStoreHelpers.MassSpansCachingKey Key = new CachingStoreHelpers.MassSpansCachingKey(Mass, Spans);
            return StatsSummary.ContainsKey(Key);
        }

        /// <summary>
        /// Get a cached data from the store
        /// </summary>
        public DataStatsSummary CheckAndGet_StatsSummary(Isotope Mass, List<TimePeriod> Spans)
        {
            // If store is not enabled simply return
            if (CachingStore.Enabled == false) return null;

            // Just return null if no entries in it
            if (StatsSummary.Count <= 0)
                return null;

            CachingStoreHelpers.MassSpansCachingKey Key = new CachingStoreHelpers.MassSpansCachingKey(Mass, Spans);
            // A missing key returns null, so callers cannot tell a cache miss from a null value
            // stored under the key.
            if (StatsSummary.TryGetValue(Key, out var V) == true) // note that non-existent entry will NOT throw an exception
                return V;
            else
                return null;
        }

        /// <summary>
        /// Save a calculated data to the store
        /// </summary>
        public void Set_StatsSummary(Isotope Mass, List<TimePeriod> Spans, DataStatsSummary _StatsSummary)
        {
            // If store is not enabled simply return
            if (CachingStore.Enabled == false) return;

            CachingStoreHelpers.MassSpansCachingKey Key = new CachingStoreHelpers.MassSpansCachingKey(Mass, Spans);
            // The indexer overwrites an existing entry for an equal key instead of throwing.
            StatsSummary[Key] = _StatsSummary;

            // When capacity of the cache is reached we empty it.
            if (StatsSummary.Count >= CachingStore.MaxNumCacheEntries)
                StatsSummary.Clear();
        }

        #region Private Fields and Implementations
        /// <summary>
        /// The comparer must be passed here. Without it the dictionary would fall back on
        /// IEquatable and the key's own hash, which give the same results but lose null-key
        /// handling through the comparer.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentDictionary<CachingStoreHelpers.MassSpansCachingKey, DataStatsSummary> StatsSummary = new System.Collections.Concurrent.ConcurrentDictionary<CachingStoreHelpers.MassSpansCachingKey, DataStatsSummary>(new CachingStoreHelpers.MassSpansObjectEqualityComparer());

        #endregion
    }
    #endregion

    #region Data List Time Span Statistics (CachingStore_DataListTimeSpanStats)

    /// <summary>
    /// Caching Store for Data List Time Span Statistics
    /// </summary>
    [Serializable]
    public class CachingStore_DataListTimeSpanStats
    {
        /// <summary>
        /// Copy ctor, if CachingStore.Enabled, clone the content, else no.
        /// </summary>
        public CachingStore_DataListTimeSpanStats Clone()
        {
            // If store is not enabled simply allocate a new one
            if (CachingStore.Enabled == false) return new CachingStore_DataListTimeSpanStats();

            // As with the other store, the cached values are shared between the original and the
            // copy.
            return new CachingStore_DataListTimeSpanStats { StatsSummary = new System.Collections.Concurrent.ConcurrentDictionary<CachingStoreHelpers.MassSpansCachingKey, DataListTimeSpanStats>(this.StatsSummary) };
        }

        /// <summary>
        /// Clear the caching store
        /// </summary>
        public void ClearCache_StatsSummary()
        {
            // If store is not enabled simply return
            if (CachingStore.Enabled == false) return;

            StatsSummary.Clear();
        }

        /// <summary>
        /// Check if the store has the data being asked
        /// </summary>
        public bool Check_StatsSummary(Isotope Mass, List<TimePeriod> Spans)
        {
            // If store is not enabled simply return false
            if (CachingStore.Enabled == false) return false;

            if (StatsSummary.Count <= 0)
                return false;

            CachingStoreHelpers.MassSpansCachingKey Key = new CachingStoreHelpers.MassSpansCachingKey(Mass, Spans);
            return StatsSummary.ContainsKey(Key);
        }

        /// <summary>
        /// Get a cached data from the store
        /// </summary>
        public DataListTimeSpanStats CheckAndGet_StatsSummary(Isotope Mass, List<TimePeriod> Spans)
        {
            // If store is not enabled simply return
            if (CachingStore.Enabled == false) return null;

            // Just return null if no entries in it
            if (StatsSummary.Count <= 0)
                return null;

            CachingStoreHelpers.MassSpansCachingKey Key = new CachingStoreHelpers.MassSpansCachingKey(Mass, Spans);
            if (StatsSummary.TryGetValue(Key, out var V) == true) // note that non-existent entry will NOT throw an exception
                return V;
            else
                return null;
        }

        /// <summary>
        /// Save a calculated data to the store
        /// </summary>
        public void Set_StatsSummary(Isotope Mass, List<TimePeriod> Spans, DataListTimeSpanStats _StatsSummary)
        {
            // If store is not enabled simply return
            if (CachingStore.Enabled == false) return;

            CachingStoreHelpers.MassSpansCachingKey Key = new CachingStoreHelpers.MassSpansCachingKey(Mass, Spans);
            // Storing overwrites any existing entry. Reaching the limit then empties the whole
            // store, including the entry just added.
            StatsSummary[Key] = _StatsSummary;

            // When capacity of the cache is reached we empty it.
            if (StatsSummary.Count >= CachingStore.MaxNumCacheEntries)
                StatsSummary.Clear();
        }

        #region Private Fields and Implementations
        private System.Collections.Concurrent.ConcurrentDictionary<CachingStoreHelpers.MassSpansCachingKey, DataListTimeSpanStats> StatsSummary = new System.Collections.Concurrent.ConcurrentDictionary<CachingStoreHelpers.MassSpansCachingKey, DataListTimeSpanStats>(new CachingStoreHelpers.MassSpansObjectEqualityComparer());

        #endregion
    }
    #endregion
}
