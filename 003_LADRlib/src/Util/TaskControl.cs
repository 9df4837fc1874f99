using System;
using System.Threading;

namespace LADRlib.Util
{
    /// <summary>
    /// Progress and cancellation of the one long task the program runs at a time. The task sets
    /// the total number of steps and counts them off (from any thread); the progress indicator
    /// reads Message, IsActive and Progress; the user's cancel sets Abort, which the task polls.
    /// Abort is only cleared by whoever starts a new job, never by the tracking calls, so a
    /// cancel given before tracking starts is not lost.
    /// </summary>
    public static class TaskControl
    {
        private static readonly object LockingObject = new object();
        private static volatile bool _Abort;
        private static volatile bool _IsActive;
        private static volatile string _Message = "";
        private static long Total;
        private static long Count;

        /// <summary>
        /// Set to ask the running task to stop.
        /// </summary>
        public static bool Abort
        {
            get { return _Abort; }
            set { _Abort = value; }
        }

        /// <summary>
        /// What the task is doing, shown to the user.
        /// </summary>
        public static string Message
        {
            get { return _Message; }
            set { _Message = value ?? ""; }
        }

        /// <summary>
        /// True between StartTrackingProgress and StopTrackingProgress.
        /// </summary>
        public static bool IsActive
        {
            get { return _IsActive; }
        }

        /// <summary>
        /// Progress of the tracked task in percent, always within 0..100.
        /// </summary>
        public static int Progress
        {
            get
            {
                lock (LockingObject)
                {
                    if (!_IsActive || Total <= 0) return 0;
                    long Percent = Interlocked.Read(ref Count) * 100 / Total;
                    return (int)Math.Max(0, Math.Min(100, Percent));
                }
            }
        }

        /// <summary>
        /// Begins tracking a task of NumberOfSteps steps, with none done yet.
        /// </summary>
        public static void StartTrackingProgress(int NumberOfSteps)
        {
            lock (LockingObject)
            {
                Total = NumberOfSteps;
                Interlocked.Exchange(ref Count, 0);
                _IsActive = true;
            }
        }

        /// <summary>
        /// Counts off one step; safe to call from several threads at once.
        /// </summary>
        public static void IncrementProgress()
        {
            Interlocked.Increment(ref Count);
        }

        /// <summary>
        /// Sets the progress directly, in percent of the whole task.
        /// </summary>
        public static void SetProgress(int Percent)
        {
            lock (LockingObject)
            {
                Interlocked.Exchange(ref Count, (long)Percent * Total / 100);
            }
        }

        /// <summary>
        /// Ends tracking; the progress bar is hidden again.
        /// </summary>
        public static void StopTrackingProgress()
        {
            lock (LockingObject)
            {
                _IsActive = false;
                Total = 0;
                Interlocked.Exchange(ref Count, 0);
            }
        }
    }
}
