using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace LADRlib.ActionLog
{
    /// <summary>
    /// Helper functions for adding items and such to the Action log
    /// </summary>
    public static class ActionLogHelper
    {

        /// <summary>
        /// Thread safe collection of threads with their local log, should be empty if no MT threads running!
        /// </summary>       
        public static ConcurrentDictionary<int, List<ActionLogItem>> PerThreadLogs = new ConcurrentDictionary<int, List<ActionLogItem>>();


        /// <summary>
        /// Creates a new thread local Action Log held in a concurrent dict of the main log
        /// </summary>
        public static void RegisterCurrentThread()
        {
            // TryAdd does nothing if the thread is already registered, so an existing log keeps
            // its items.
            PerThreadLogs.TryAdd(System.Threading.Thread.CurrentThread.ManagedThreadId, new List<ActionLogItem>());
        }

        /// <summary>
        /// Returns true if the specified thread is registered to use action logs, else false.
        /// </summary>
        /// <param name="NewThread"></param>
        public static bool IsThreadRegistered(System.Threading.Thread NewThread)
        {
            // Managed thread ids can be reused after a thread ends, so a stale entry may match a
            // new thread until FlushThreads clears it.
            return PerThreadLogs.ContainsKey(NewThread.ManagedThreadId);
        }

        /// <summary>
        /// Adds an entry to the appropriate per thread log
        /// </summary>
        /// <param name="NewThread"></param>
        /// <param name="NewItem"></param>
        public static void Add(System.Threading.Thread NewThread, ActionLogItem NewItem)
        {
            // Throws KeyNotFoundException if the thread was never registered; entries beyond 10000
            // per thread are dropped without notice.
            if (PerThreadLogs[NewThread.ManagedThreadId].Count < 10000)
            {
                // The inner List is not synchronised, so only the owning thread should add to its
                // own list.
                PerThreadLogs[NewThread.ManagedThreadId].Add(NewItem);
            }
        }

        /// <summary>
        /// Migrates all the entries from all the thread logs in the per thread log container into the master log. Clears the container. 
        /// </summary>
        /// <param name="MasterLog"></param>
        public static void FlushThreads(ActionLog MasterLog, bool ShowDialogs, bool UpdateGUIList)
        {
            foreach (KeyValuePair<int, List<ActionLogItem>> KVP in PerThreadLogs)
            {
                // Per-thread items are added with list updates off, so the GUI refresh happens
                // once below rather than once per thread.
                MasterLog.AddItems(KVP.Value, ShowDialogs, false, true);
            }
            if (UpdateGUIList) MasterLog.UpdateActionLog();

            // Items added by threads between the loop and this Clear are lost, so worker threads
            // must have finished before flushing.
            PerThreadLogs.Clear();
        }

        /// <summary>
        /// The list of error levels in a format suitable for being added to drop down boxes or similar.
        /// </summary>
        public static List<string> NiceLevelList
        {
            // Built fresh on every read, in level order; the strings must match StringToErrorLevel
            // exactly for a round trip.
            get
            {
                List<string> Items = new List<string>();
                Items.Add(ErrorLevelToString(LADRlib.ActionLog.ErrorLevel.Lv0_Info));
                Items.Add(ErrorLevelToString(LADRlib.ActionLog.ErrorLevel.Lv1_Warning));
                Items.Add(ErrorLevelToString(LADRlib.ActionLog.ErrorLevel.Lv2_Error));
                Items.Add(ErrorLevelToString(LADRlib.ActionLog.ErrorLevel.Lv3_CriticalError));
                Items.Add(ErrorLevelToString(LADRlib.ActionLog.ErrorLevel.DoNotShowAny));
                return Items;
            }

        }

        /// <summary>
        /// converts a string of Error level to an actionlog error level enum
        /// </summary>
        /// <param name="Level"></param>
        public static ErrorLevel StringToErrorLevel(string Level)
        {
            switch (Level)
            {
                case "Info": return ErrorLevel.Lv0_Info;
                case "Warning": return ErrorLevel.Lv1_Warning;
                case "Error": return ErrorLevel.Lv2_Error;
                case "Critical Error": return ErrorLevel.Lv3_CriticalError;
                case "Do Not Show Any": return ErrorLevel.DoNotShowAny;
                // Any unrecognised or differently cased string, and null, falls back to Info.
                default: return ErrorLevel.Lv0_Info;
            }
        }

        /// <summary>
        /// converts an actionlog error level enum to a string
        /// </summary>
        /// <param name="Level"></param>
        public static string ErrorLevelToString(ErrorLevel Level)
        {
            switch (Level)
            {
                case ErrorLevel.Lv0_Info: return "Info";
                case ErrorLevel.Lv1_Warning: return "Warning";
                case ErrorLevel.Lv2_Error: return "Error";
                case ErrorLevel.Lv3_CriticalError: return "Critical Error";
                case ErrorLevel.DoNotShowAny: return "Do Not Show Any";
                // Undefined enum values cast from integers fall back to "Info".
                default: return "Info";
            }
        }
    }
}
