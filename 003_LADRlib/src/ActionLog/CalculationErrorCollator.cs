using System;
using System.Collections.Generic;

namespace LADRlib.ActionLog
{
    /// <summary>
    /// A class for gathering more then one instance of the same error or info item. This has thread safe locks. 
    /// </summary>
    [Serializable]
    public class CalculationErrorCollator
    {
        /// <summary>
        /// A locking object which is used to ensure thread safe access
        /// </summary>
        private readonly Object LockingObject = new object();

        /// <summary>
        /// An internal dictionary of counts of unique informational items
        /// </summary>
        private Dictionary<Tuple<ErrorLevel, string>, uint> InfoDict = new Dictionary<Tuple<ErrorLevel, string>, uint>();

        /// <summary>
        /// An internal dictionary of counts of unique error items
        /// </summary>
        private Dictionary<Tuple<ErrorLevel, string>, uint> ErrorDict = new Dictionary<Tuple<ErrorLevel, string>, uint>();

        // ============================== PUBLICS

        #region Getters

        /// <summary>
        /// A thread safe method for getting a list of the unique errors in the internal dictionary
        /// </summary>
        public List<Tuple<ErrorLevel, string>> GetErrors()
        {
            // Returns a copy of the keys, so callers can iterate it while other threads keep
            // adding errors.
            lock(LockingObject)
            {
                return new List<Tuple<ErrorLevel, string>>(ErrorDict.Keys);
            }
        }

        /// <summary>
        /// A thread safe method for getting the count of a unique error
        /// </summary>
        public uint GetErrorCount(Tuple<ErrorLevel, string> Error)
        {
            lock (LockingObject)
            {
                // Throws KeyNotFoundException for an error that was never added or was removed by
                // Clear; there is no zero default.
                return ErrorDict[Error];
            }
        }

        /// <summary>
        /// The total number of errors stored
        /// </summary>
        public uint NumTotalErrors
        {
            get
            {
                // The lock is re-entered by GetErrors on the same thread, which C# monitors allow,
                // so the key snapshot and the counts read here stay consistent.
                lock (LockingObject)
                {
                    uint Count = 0;
                    foreach (Tuple<ErrorLevel, string> Key in GetErrors())
                    {
                        // Counts are uint, so the total wraps silently past uint.MaxValue rather
                        // than throwing, unless built with checked arithmetic.
                        Count += ErrorDict[Key];
                    }
                    return Count;
                }
            }
        }

        /// <summary>
        /// A thread safe method for getting the number of unique error that are stored
        /// </summary>
        public UInt64 NumErrors
        {
            get
            {
                lock (LockingObject)
                {
                    // Counts unique level and message pairs only; the same message at two levels
                    // counts twice.
                    return (UInt64)ErrorDict.Count;
                }
            }
        }

        /// <summary>
        /// A thread safe method for getting a true/false indicating if at least one error is stored
        /// </summary>
        public bool AnyErrors
        {
            get
            {
                lock (LockingObject)
                {
                    return ErrorDict.Count > 0;
                }
            }
        }

        /// <summary>
        /// A thread safe method for getting a list of the unique info items in the internal dictionary
        /// </summary>
        public List<Tuple<ErrorLevel, string>> GetInfos()
        {
            lock (LockingObject)
            {
                return new List<Tuple<ErrorLevel, string>>(InfoDict.Keys);
            }
        }

        /// <summary>
        /// A thread safe method for getting the count of a unique info
        /// </summary>
        public uint GetInfoCount(Tuple<ErrorLevel, string> Info)
        {
            lock (LockingObject)
            {
                // Throws KeyNotFoundException for an info item not currently stored.
                return InfoDict[Info];
            }
        }

        /// <summary>
        /// The total number of infos stored
        /// </summary>
        public uint NumTotalInfos
        {
            get
            {
                lock (LockingObject)
                {
                    uint Count = 0;
                    foreach (Tuple<ErrorLevel, string> Key in GetInfos())
                    {
                        // Sums per-item counts, for example two items seen 3 and 4 times give 7.
                        Count += InfoDict[Key];
                    }
                    return Count;
                }
            }
        }

        /// <summary>
        /// A thread safe method for getting the number of unique infos that are stored
        /// </summary>
        public UInt64 NumInfos
        {
            get
            {
                lock (LockingObject)
                {
                    return (UInt64)InfoDict.Count;
                }
            }
        }

        /// <summary>
        /// A thread safe method for getting a true/false indicating if at least one info is stored
        /// </summary>
        public bool AnyInfos 
        {
            get
            {
                lock (LockingObject)
                {
                    return InfoDict.Count > 0;
                }
            }
        }
        #endregion

        #region Command On Self

        /// <summary>
        /// Add a new log entry of the specified ErrorLevel to the internal dictionary, increment the count of it
        /// </summary>
        /// <param name="Level">the level of the entry</param>
        /// <param name="Message">the message of the entry</param>
        public void Add(ErrorLevel Level, string Message)
        {
            lock (LockingObject)
            {
                // All locked access funnels through Add_NoTS so info and error routing is kept in
                // one place.
                Add_NoTS(Level, Message);
            }
        }

        /// <summary>
        /// Add a new log entry of the specified ErrorLevel to the internal dictionary, increment the count of it
        /// This is not Thread Safe!
        /// </summary>
        /// <param name="Level">the level of the entry</param>
        /// <param name="Message">the message of the entry</param>
        public void Add_NoTS(ErrorLevel Level, string Message)
        {
            // Tuple compares by value, so the same level and message always land on the same key
            // and bump its count.
            Tuple<ErrorLevel, string> NewKey = new Tuple<ErrorLevel, string>(Level, Message);

            // Only Lv0_Info goes to the info dictionary; every other level, including
            // DoNotShowAny, is counted as an error.
            if(Level == LADRlib.ActionLog.ErrorLevel.Lv0_Info)
            {

                if(InfoDict.ContainsKey(NewKey))
                {
                    InfoDict[NewKey]++;
                }
                else
                {
                    InfoDict.Add(NewKey, 1);
                }
            }
            else
            {
                // Callers of Add_NoTS must already hold LockingObject or have exclusive access,
                // since Dictionary is not safe under concurrent writes.
                if (ErrorDict.ContainsKey(NewKey))
                {
                    ErrorDict[NewKey]++;
                }
                else
                {
                    ErrorDict.Add(NewKey, 1);
                }
            }
        }

        /// <summary>
        /// Clears out the internal dictionaries to empty
        /// </summary>
        public void Clear()
        {
            lock(LockingObject)
            {
                // Both dictionaries are cleared under one lock so no reader sees errors gone while
                // infos remain.
                ErrorDict.Clear();
                InfoDict.Clear();
            }

        }

        #endregion

    }

}
