using System;


namespace LADRlib.Util
{
    /// <summary>
    /// This class allows some runtime specific operations for interfacing with different .Net platform implementations.
    /// </summary>
    public static class Runtime
    {
        /// <summary>
        /// The cache is not synchronized. Concurrent first calls may both compute the result, and
        /// the answer is the same either way.
        /// </summary>
        private static bool HaveChecked = false;
        private static bool CachedResult = false;
        public static bool IsRunningOnMono()
        {
            if (HaveChecked == true)
            {
                return CachedResult;                
            }

            // Detects Mono by the presence of its runtime type.
            CachedResult = Type.GetType("Mono.Runtime") != null;
            HaveChecked = true;
            return CachedResult;
        }
        
    }
}      
