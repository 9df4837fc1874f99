/*
 * Reports whether the process runs as 32-bit or 64-bit from the pointer size, caching the first
 * answer in static fields; Is32 just negates Is64.
 */
using System;

namespace GartaRel
{
    public static class Check64
    {
        /// <summary>
        /// Set only after TestResult holds a valid answer.
        /// </summary>
        private static bool HasBeenTested = false;
        private static bool TestResult;

        public static bool Is64
        {
            get
            {
                if (HasBeenTested)
                {
                    return TestResult;
                }

                if (System.IntPtr.Size == 4)
                {
                    TestResult = false;
                }
                else if (System.IntPtr.Size == 8)
                {
                    TestResult = true;
                }
                else
                {
                    // Throwing skips setting HasBeenTested, so each later call tests again.
                    throw new Exception("Architecture not supported.");
                }

                HasBeenTested = true;
                return TestResult;
            }
        }

        public static bool Is32
        {
            get
            {
                return !Is64;
            }
        }
    }

    
}
