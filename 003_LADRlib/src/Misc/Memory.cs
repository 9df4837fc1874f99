using System;
using System.Runtime;

namespace LADRlib.Misc
{
    /// <summary>
    /// Memory housekeeping around the loading, saving and closing of large projects.
    /// </summary>
    public static class Memory
    {
        /// <summary>
        /// Gives back the memory of objects no longer in use, including the large-object heap
        /// where the big data arrays of a closed project live.
        /// </summary>
        public static void Recover()
        {
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
