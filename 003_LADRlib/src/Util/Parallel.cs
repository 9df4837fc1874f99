using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using LADRlib.ActionLog;
using LADRlib.Chem;


namespace LADRlib.Util
{
    /// <summary>
    /// This class is a helper class to deal with parallel/threaded procccess of items.
    /// </summary>
    public static class Parallel
    { 
        /// <summary>
        /// This is used to force the global thread number to a specific number.
        /// </summary>
        public static int? ForceGlobalThreadNumber = null;

        /// <summary>
        /// This is used to force the thread number of other processes subject to demands on resources to a specific number.
        /// </summary>
        public static int? ForceThreadNumber = null;

        /// <summary>
        /// Returns whether multithreading is enabled in system options.
        /// </summary>
        public static bool MultiThreadEnabled()
        {
            return LADRlibSystem.SystemConfig.Options.GetOption("Program.MultiThreadedCalc").BooleanValue;
        }

        /// <summary>
        /// Gets the global number of processor cores that a single part of software is allowed to use in parallel environments.
        /// (Example is multiple sources being simulated using a single project simulator.)
        /// This is limited to the number of CPU cores, or a debug value.
        /// </summary>
        public static int GetGlobalNumThreads()
        {
            // A forced value is returned as is, with no lower or upper bound applied.
            if (ForceGlobalThreadNumber != null)
            {
                return (int)ForceGlobalThreadNumber;//DEBUG FORCING
            }

            if (Environment.ProcessorCount <= 1)
            {
                return 1;
            }

            return Environment.ProcessorCount; 
        }

        /// <summary>
        /// Gets the number of processor cores that should be used during a large file load operation.
        /// The number of CPU cores is always left for the foreground thread to prevent system hangs.
        /// Can redline pretty hard and slow the CPU down...just a warning to that effect.
        /// </summary>
        public static int GetNumThreads_Load_DataFile(int NumMasses)
        {
            if (ForceThreadNumber != null)
            {
                return (int)ForceThreadNumber;//DEBUG FORCING
            }


            if (Environment.ProcessorCount <= 1)
            {
                return 1;
            }

            // Example: on 8 cores Max is 7, whatever the number of masses, so the result stays
            // below the core count.
            int Max = Environment.ProcessorCount - 1; //Take everything except one CPU -- this is needed so the computer remains functional during high load
            return Max;

        }

        /// <summary>
        /// Gets the number of processor cores that should be used during a large file save operation.
        /// The number of CPU cores is always left for the foreground thread to prevent system hangs.
        /// Can redline pretty hard and slow the CPU down...just a warning to that effect.
        /// </summary>
        public static int GetNumThreads_Save_DataFile(int NumMasses)
        {
            if (ForceThreadNumber != null)
            {
                return (int)ForceThreadNumber;//DEBUG FORCING
            }

            if (Environment.ProcessorCount <= 1)
            {
                return 1;
            }

            // Same rule as the load case: 8 cores with 12 masses gives 7 threads, and 8 cores
            // with 3 masses gives 7.
            int Max = Environment.ProcessorCount - 1; //Take everything except one CPU -- this is needed so the computer remains functional during high load
            return Max;            
        }

        /// <summary>
        /// Gets the number of processor cores that should be used during a large file save operation.
        /// </summary>
        /// <param name="NumResultObjects"></param>
        public static int GetNumThreads_Save_ResultsFiles(int NumResultObjects)
        {
            if (ForceThreadNumber != null)
            {
                return (int)ForceThreadNumber;//DEBUG FORCING
            }
            // Fixed steps regardless of core count: 5001 to 10000 objects give 2 threads, and more
            // than 20000 give 4.
            if (NumResultObjects > 20000)
                return 4;
            if (NumResultObjects > 10000)
                return 3;
            if (NumResultObjects > 5000)
                return 2;
            return 1;
        }

        /// <summary>
        /// Gets the number of processor cores that should be used during a large file save operation.
        /// </summary>
        /// <param name="NumSourceFiles"></param>
        public static int GetNumThreads_Save_SourceFiles(int NumSourceFiles)
        {
            if (ForceThreadNumber != null)
            {
                return (int)ForceThreadNumber;//DEBUG FORCING
            }
            // Same step shape as results files with thresholds of 100, 200 and 400 source files.
            if (NumSourceFiles > 400)
                return 4;
            if (NumSourceFiles > 200)
                return 3;
            if (NumSourceFiles > 100)
                return 2;
            return 1;
        }



        /// <summary>
        /// Runs list of items in parallel. Dispatches tasks to thread pool and launches them in parallel.
        /// </summary>
        public static void RunTasks(int TotalNum, Action<int> WorkToPerform)
        {
            List<Task> TheseTasks = new List<Task>();

            for (int i = 0; i < TotalNum; i++)
            {
                // The loop variable is copied so that each task captures its own index and not the
                // final value of i.
                var Index = i;
                Task T = Task.Run(() =>
                {
                    try
                    {
                        LADRlib.ActionLog.ActionLogHelper.RegisterCurrentThread();
                        WorkToPerform.Invoke(Index);
                    }
                    catch (Exception e)
                    {
                        // Exceptions are logged per task and not rethrown, so RunTasks returns
                        // normally even when some work items failed.
                        ActionLogHelper.Add(System.Threading.Thread.CurrentThread, 
                            new ActionLogItem(ActionLogNonce.GetNextIndexNonce(), ErrorLevel.Lv2_Error, "Exception: " + e.Message ));
                    }
                });
                TheseTasks.Add(T);
            }

            foreach (var t in TheseTasks)
            {
                // Blocks until every task has finished. TotalNum of zero or less starts nothing
                // and returns at once.
                t.Wait();
            }

        }


        /// <summary>
        /// Runs list of items in parallel. Dispatches tasks to thread pool and launches them in parallel.
        /// </summary>
        public static void RunTasks(List<Action> TasksToRun)
        {
            List<Task> TheseTasks = new List<Task>();

            foreach (var t in TasksToRun)
            {
                // The item is copied to a local so each closure keeps its own action.
                Action aTask = t;
                Task Task = Task.Run(() =>
                {
                     LADRlib.ActionLog.ActionLogHelper.RegisterCurrentThread();
                    // Unlike the indexed overload there is no catch here, so an exception surfaces
                    // from Wait as an AggregateException and the remaining tasks are not waited
                    // for.
                    aTask();
                });
                TheseTasks.Add(Task);
            }

            foreach (var t in TheseTasks)
            {
                t.Wait();    
            }

        }

        /// <summary>
        /// Runs sequentially when the multithreading option is off. The loop state is then null, so
        /// CodeToRun must not call Break or Stop in that mode.
        /// </summary>
        public static void ParallelFor(int StartInclusive, int EndExclusive, Action<int, System.Threading.Tasks.ParallelLoopState> CodeToRun)
        {
            if (MultiThreadEnabled() == true)
            {
                System.Threading.Tasks.Parallel.For(StartInclusive, EndExclusive, CodeToRun);
            }
            else
            {
                for (int i = StartInclusive; i < EndExclusive; i++)
                {
                    CodeToRun(i, null);
                }

            }                    
        }
                    

        public static void ParallelFor(int StartInclusive, int EndExclusive, Action<int> CodeToRun)
        {
            if (MultiThreadEnabled() == true)
            {
                System.Threading.Tasks.Parallel.For(StartInclusive, EndExclusive, CodeToRun);                
            }
            else
            {
                for (int i = StartInclusive; i < EndExclusive; i++)
                {
                    CodeToRun(i);
                }
               
            }                    
        }





        /// <summary>
        /// Allows running user list of threads in a fixed number of parallel instances.
        /// </summary>
        public static void RunThreads(List<Thread> WorkerThreads, int ConcurrentNum)
        {
            int ShortSleep = 100;

            List<Thread> InUseThreads = new List<Thread>();
            // Scheduler loop that keeps at most ConcurrentNum of the queued threads alive at once
            // and consumes WorkerThreads from the front. The caller's list is left empty.
            while (WorkerThreads.Count > 0)
            {
                int ActiveCount = 0;
                foreach (var item in InUseThreads)
                {
                    if (item.IsAlive)
                    {
                        ActiveCount++;
                    }
                }

                // ConcurrentNum of zero or less never starts a thread, so the outer loop would
                // never end while threads are still queued.
                while (ActiveCount < ConcurrentNum)
                {
                    if (WorkerThreads.Count <= 0)
                    {
                        break;
                    }
                    //Get the thread
                    Thread t = WorkerThreads[0];
                    WorkerThreads.RemoveAt(0);

                    InUseThreads.Add(t);
                    ActiveCount++;
                    t.Start();
                }

                //Wait before starting the next thread
                foreach (var item in InUseThreads)
                {
                    if (item.IsAlive & item != Thread.CurrentThread)
                    {
                        // Bounded joins act as the polling delay, so finished slots are noticed
                        // about every 100 ms per live thread.
                        item.Join(ShortSleep);
                    }
                }
                Thread.Sleep(ShortSleep / 2);
            }

            // Waits for every started thread before returning. Threads are never restarted.
            foreach (var item in InUseThreads)
            {
                if (item.IsAlive & item != Thread.CurrentThread)
                {
                    item.Join();
                }
            }

        }



        /// <summary>
        /// Partitions a Count list of items (identified by Integers) as a set of index ranges.
        /// </summary>
        public static List<Tuple<int, int>> PartitionIndicesAsRanges(int Count, int NumberOfPartitions)
        {
            List<Tuple<int, int>> IndicesRanges = new List<Tuple<int, int>>();

            // Example: Count 10 in 3 partitions gives size 4 and ranges (0,3), (4,7), (8,9). Both
            // ends are inclusive, and there can be fewer ranges than requested.
            int PartitionSize = (int)Math.Ceiling((float)Count / (float)NumberOfPartitions);
            int Start = 0;
            // Count 0 returns an empty list. NumberOfPartitions 0 makes the size overflow to an
            // undefined int.
            while (Start < Count)
            {
                int S = Start;
                int E = Start + PartitionSize - 1;
                if (E >= Count - 1)
                {
                    E = Count - 1;
                }

                var New = new Tuple<int, int>(S, E);
                IndicesRanges.Add(New);

                Start += PartitionSize;
            }
            return IndicesRanges;

        }

        /// <summary>
        /// Partition a list count so it can be given to N threads.
        /// When possible, all but the last list will be of the same length.
        /// </summary>
        public static List<List<int>> PartitionIndicesAsLists(int Count, int NThreads)
        {
            // Example: Count 10 with 4 threads gives len 3 and lists of 3, 3, 3, 1. Count 0
            // returns no lists.
            int len = (int)Math.Ceiling((Double)Count / (Double)NThreads); //number of elements per thread
            if (len < 1)
                len = 1;

            List<List<int>> ret = new List<List<int>>();
            List<int> current = new List<int>();
            for (int i = 0; i < Count; i++)
            {
                current.Add(i);
                // The second test flushes the final, shorter list.
                if (current.Count >= len | i == Count - 1)//If this is last additional masses, make sure to dump the list
                {
                    ret.Add(current);
                    current = new List<int>();
                }
            }
            return ret;
        }



        /// <summary>
        /// Divides masses into partitions for parallel calculations.
        /// No threads are launched in this method.
        /// Masses are populated in a round robin fashion.
        /// </summary>
        public static List<List<Isotope>> PartitionMasses(List<Isotope> ListOfMasses, int NumberOfPartitions)
        {
            // Example: 5 masses in 2 partitions gives indexes {0,2,4} and {1,3}. Partitions beyond
            // the mass count stay empty but are still returned.
            if (NumberOfPartitions < 1)
                NumberOfPartitions = 1;

            List<List<Isotope>> ret = new List<List<Isotope>>(NumberOfPartitions);

            for (int i = 0; i < NumberOfPartitions; i++)
            {
                List<Isotope> IsotopeList = new List<Isotope>();
                ret.Add(IsotopeList);
            }
            int CurrentPartition = 0;
            for (int i = 0; i < ListOfMasses.Count; i++)
            {
                ret[CurrentPartition].Add(ListOfMasses[i]);
                CurrentPartition++;
                if (CurrentPartition >= NumberOfPartitions)
                {
                    CurrentPartition = 0;
                }
            }

            return ret;
        }


    }
}
