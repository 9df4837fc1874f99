using System;

namespace LADRlib.ActionLog
{
    /// <summary>
    /// This class serves one purpose. To produce a Thread Safe "Nonce" or number used once for the indexing of action log items. 
    /// </summary>
    public static class ActionLogNonce
    {
        /// <summary>
        /// A Locking object for ensuring thread safety
        /// </summary>
        private static readonly object LockingObject = new object();

        /// <summary>
        /// The next nonce index to produce
        /// </summary>
        private static UInt64 _Index = 0;

        /// <summary>
        /// Get the next index nonce to be used for indexing action log items
        /// </summary>
        public static UInt64 GetNextIndexNonce()
        {
            lock (LockingObject)
            {
                // Incremented before returning, so the first nonce is 1 and 0 is never issued.
                _Index++;
                return _Index;
            }
        }
    }
}
