/*
 * Collects wall-clock timings under dotted names, so a name such as IO.Read is treated as a child
 * of IO. The static front end creates one timing object per name on first use and forwards Start,
 * Stop and Reset to it, doing nothing unless both its own switch and the development flag are on.
 * Each timing object keeps a stopwatch per managed thread, so one name can be timed on several
 * threads at once, and records either every interval or only a count and sum. GetResults clones
 * all objects under the lock, then fills in each clone's share of its parent and the time not
 * covered by its children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Threading;
using LADRlib.MathLib;

namespace LADRlib.Util
{
    public static class BenchmarkTiming
    {
        /// <summary>
        /// Reads go through Enabled, which also needs LADRlibSystem.DEVELOPMENT_VERSION; setting
        /// Enabled alone has no effect in a non-development run.
        /// </summary>
        private static bool _Enabled = false;    
        /// <summary>
        /// Read only when an object is first created, so changing it later does not affect names
        /// already timed.
        /// </summary>
        public static bool EnableStats = false;

        public static bool Enabled
        {
            get
            {
                return _Enabled & LADRlibSystem.DEVELOPMENT_VERSION;
            }
            set
            {
                _Enabled = value;
            }
        }

        /// <summary>
        /// Works on clones so later timing does not change the figures being reported, and uses
        /// per-thread time (total divided by threads seen) throughout. Example: parent Load took
        /// 200 ms on one thread and child Load.Parse 300 ms over three threads, so the child's
        /// per-thread 100 ms is 50% of Load, and Load's MissingTime is 100 ms, also 50%.
        /// </summary>
        public static List<BenchmarkTimingObject> GetResults()
        {
            if(!Enabled)
            {
                return new List<BenchmarkTimingObject>();
            }
            lock(LockingObject)
            {
                List<BenchmarkTimingObject> BenchObjectsCopy = new List<BenchmarkTimingObject>();
                foreach (KeyValuePair<string, BenchmarkTimingObject> item in BenchObjects)
                {
                    BenchObjectsCopy.Add(item.Value.Clone());
                }
                foreach(BenchmarkTimingObject TX1 in BenchObjectsCopy)
                {
                    BenchmarkTimingObject PX1 = null;
                    foreach(BenchmarkTimingObject TX2 in BenchObjectsCopy)
                    {
                        if(TX2.IsParentOf(TX1))
                        {
                            PX1 = TX2;
                            break;
                        }
                    }
                    // Only the direct parent is matched; a grandparent such as A for A.B.C is not
                    // considered. Roots keep SumTimePercent at 0.
                    if(PX1 != null)
                    {
                        TX1.SetParentTime(PX1.SumTimePerThread);
                    }

                    // Only direct children are summed, so an object without children reports all
                    // of its time as missing (100% when that time is non-zero).
                    double SumChild = 0d;

                    foreach(BenchmarkTimingObject TX2 in BenchObjectsCopy)
                    {
                        if(TX2.IsChildOf(TX1))
                        {
                            SumChild += TX2.SumTimePerThread;
                        }
                    }
                    TX1.SetChildTime(SumChild);
                }
                return BenchObjectsCopy;
            }
        }

        /// <summary>
        /// Restarts the calling thread's stopwatch for this name, creating the timing object if
        /// needed; a second Start before Stop discards the first interval.
        /// </summary>
        public static void Start(string Name)
        {
            if (!Enabled)
            {
                return;
            }
            BenchmarkTimingObject TBO = GetBenchObject(Name);
            TBO.Start();
        }
        /// <summary>
        /// Records the calling thread's elapsed time; a Stop without a matching Start on that
        /// thread records 0 ms and still counts as a sample.
        /// </summary>
        public static void Stop(string Name)
        {
            if (!Enabled)
            {
                return;
            }
            BenchmarkTimingObject TBO = GetBenchObject(Name);
            TBO.Stop();
        }
        public static void Reset(string Name)
        {
            if (!Enabled)
            {
                return;
            }
            BenchmarkTimingObject TBO = GetBenchObject(Name);
            TBO.Reset();
        }
        /// <summary>
        /// Drops every timing object, including its thread count and EnableStats choice, rather
        /// than only zeroing it as Reset does.
        /// </summary>
        public static void ResetAll()
        {
            if (!Enabled)
            {
                return;
            }
            lock(LockingObject)
            {
                BenchObjects.Clear();
            }
        }

        private static readonly object LockingObject = new object();
        /// <summary>
        /// Keyed by full dotted name; the methods here read and write it only while holding
        /// LockingObject.
        /// </summary>
        public static Dictionary<string, BenchmarkTimingObject> BenchObjects = new Dictionary<string, BenchmarkTimingObject>();

        private static BenchmarkTimingObject RetrieveBenchObject(string Name)
        {
            lock(LockingObject)
            {
                BenchmarkTimingObject Tobj;
                bool B = BenchObjects.TryGetValue(Name, out Tobj);
                if(!B)
                {
                    return null;
                }
                return Tobj;
            }
        }
        /// <summary>
        /// Retrieve-or-create runs under one lock so two threads starting the same new name share
        /// one object; the nested lock in RetrieveBenchObject is allowed because C# locks are
        /// re-entrant for the owning thread.
        /// </summary>
        private static BenchmarkTimingObject GetBenchObject(string Name)
        {
            lock(LockingObject)
            {
                BenchmarkTimingObject T = RetrieveBenchObject(Name);
                if(T == null)
                {
                    T = new BenchmarkTimingObject(Name, EnableStats);
                    BenchObjects.Add(Name, T);
                }
                return T;
            }
        }
    }

    /// <summary>
    /// Timing data for one name. With histograms on, every interval is kept in TimingResults;
    /// otherwise only TimingResultsN and TimingResultsSum are kept, which is why StDev is NaN in
    /// that mode.
    /// </summary>
    public class BenchmarkTimingObject
    {


        public string BenchmarkName;
        public string ParentName;
        public List<double> TimingResults;

        private readonly object LockingObject;
        /// <summary>
        /// One stopwatch per managed thread ID; its count becomes Nthreads when cloned.
        /// </summary>
        private Dictionary<int, Stopwatch> StopWatchLookup;

        public int N
        {
            get
            {
                if(TimingResults != null)
                {
                    return TimingResults.Count;
                }
                return TimingResultsN;
            }
        }

        public double Average
        {
            get
            {
                if (TimingResults != null)
                {
                    if (TimingResults.Count <= 0)
                    {
                        return 0.0;
                    }
                    return TimingResults.Average();
                }
                else
                {
                    // Both totals start at zero, so with no samples this is 0/0 and gives NaN,
                    // unlike the histogram branch, which returns 0.
                    return TimingResultsSum / TimingResultsN;
                }
            }
        }
        public double StDev
        {
            get
            {
                if (TimingResults != null)
                {
                    if (TimingResults.Count <= 0)
                    {
                        return 0.0;
                    }
                    return ValueStats.StandardDeviation(TimingResults);
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Set only by Clone, so on live objects it stays 0 and SumTimePerThread equals SumTime.
        /// </summary>
        public int Nthreads;
        public int TimingResultsN;
        public double TimingResultsSum;
        /// <summary>
        /// This field, MissingTime and MissingTimePercent are filled in by GetResults, on clones
        /// only.
        /// </summary>
        public double SumTimePercent;
        public double MissingTime;
        public double MissingTimePercent;


        public double SumTime
        {
            get
            {
                if (TimingResults != null)
                {
                    if (TimingResults.Count <= 0)
                    {
                        return 0.0;
                    }
                    return TimingResults.Sum();
                }
                else
                {
                    return TimingResultsSum;
                }
            }
        }

        /// <summary>
        /// Estimates time per thread when one name ran in parallel: 300 ms total over 3 threads
        /// gives 100 ms.
        /// </summary>
        public double SumTimePerThread
        {
            get
            {
                if (Nthreads > 0)
                {
                    return SumTime / Nthreads;
                }
                return SumTime;
            }
        }

        public BenchmarkTimingObject(string Name, bool EnableHistograms)
        {
            BenchmarkName = Name;
            LockingObject = new object();
            StopWatchLookup = new Dictionary<int, Stopwatch>();
            if(EnableHistograms)
            {
                TimingResults = new List<double>();
            }
            else
            {
                TimingResults = null;
                TimingResultsN = 0;
                TimingResultsSum = 0d;
            }
            // The parent name is everything before the last dot, e.g. IO.Read.Header gives
            // IO.Read; a name without a dot leaves ParentName null, making it a root. A null name
            // throws here.
            string[] Split = BenchmarkName.Split(new char[] { '.' });
            if(Split.Length > 1)
            {
                StringBuilder P = new StringBuilder(Split.Length - 1 + Split.Length - 2);
                for (int i = 0; i < (Split.Length - 1); i++)
                {
                    P.Append(Split[i]);
                    if (i < Split.Length - 2)
                    {
                        P.Append(".");
                    }
                }
                ParentName = P.ToString();
            }
        }

        public bool IsParentOf(BenchmarkTimingObject OtherObject)
        {
            return OtherObject.ParentName == BenchmarkName;
        }

        public bool IsChildOf(BenchmarkTimingObject OtherObject)
        {
            return ParentName == OtherObject.BenchmarkName;
        }

        public Stopwatch GetSW()
        {
            lock(LockingObject)
            {
                // Thread ID keys let concurrent Start and Stop calls on one name use separate
                // stopwatches.
                int myThreadID = Thread.CurrentThread.ManagedThreadId;
                Stopwatch R;
                bool B = StopWatchLookup.TryGetValue(myThreadID, out R);
                if(B)
                {
                    return R;
                }
                Stopwatch T = new Stopwatch();
                StopWatchLookup[myThreadID] = T;
                return T;
            }
        }

        public void Start()
        {
            GetSW().Restart();
        }

        public void Stop()
        {
            // Stopped before taking the lock below, so waiting for that lock is not counted in the
            // interval.
            GetSW().Stop();
            lock(LockingObject)
            {
                double ElapsedMS = GetSW().Elapsed.TotalMilliseconds;
                if (TimingResults != null)
                {
                    TimingResults.Add(ElapsedMS);
                }
                else
                {
                    TimingResultsN++;
                    TimingResultsSum += ElapsedMS;
                }
            }
        }

        public void Reset()
        {
            lock(LockingObject)
            {
                if (TimingResults != null)
                {
                    TimingResults.Clear();
                }
                else
                {
                    TimingResultsN = 0;
                    TimingResultsSum = 0d;
                }
                // Clearing the stopwatches also resets the thread count; a thread that started
                // before Reset and stops after it records 0 ms.
                StopWatchLookup.Clear();
            }

        }

        /// <summary>
        /// Copies the results and derives Nthreads from the stopwatches seen; the constructor
        /// rebuilds ParentName from the name. Stopwatches are not copied, so the clone is a
        /// snapshot for reporting.
        /// </summary>
        public BenchmarkTimingObject Clone()
        {
            lock(LockingObject)
            {
                bool B1 = TimingResults != null;
                BenchmarkTimingObject N = new BenchmarkTimingObject(BenchmarkName, B1);
                if(B1)
                {
                    N.TimingResults.AddRange(TimingResults);
                }
                else
                {
                    N.TimingResultsN = TimingResultsN;
                    N.TimingResultsSum = TimingResultsSum;
                }
                N.Nthreads = StopWatchLookup.Count;
                return N;
            }
        }

        public void SetParentTime(double ElapsedParentTime)
        {
            // A parent with zero time gives 0% instead of dividing by zero.
            if(ElapsedParentTime != 0d)
            {
                SumTimePercent = SumTimePerThread / ElapsedParentTime * 100d;
            }
            else
            {
                SumTimePercent = 0d;
            }
        }
        public void SetChildTime(double ElapsedChildTime)
        {
            MissingTime = SumTimePerThread - ElapsedChildTime;
            // With zero own time, MissingTimePercent is left unchanged.
            if(SumTimePerThread != 0d)
            {
                MissingTimePercent = MissingTime / SumTimePerThread * 100d;
            }
        }


    }
}
