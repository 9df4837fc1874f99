/*
 * Reports whether the process uses 8-byte pointers, testing IntPtr.Size on the first read and
 * caching the answer.
 */
using System;
using System.Runtime.InteropServices;

namespace SelneNex
{
    public static class Check64
    {
        static private bool HasBeenTested = false;
        static private bool TestResult = false;
        public static bool Is64
        {
            get
            {
                if (HasBeenTested)
                {
                    return TestResult;
                }
                // A pointer size other than 4 or 8 throws before HasBeenTested is set, so every
                // later read tests again.
                if (IntPtr.Size == 4)
                {
                    TestResult = false;
                }
                else if (IntPtr.Size == 8)
                {
                    TestResult = true;
                }
                else
                {
                    throw new Exception("Architecture not supported.");
                }
                HasBeenTested = true;
                return TestResult;
            }
        }
        public static bool Is32
        {
            // Simply negates Is64, so it throws whenever Is64 does.
            get { return !Is64; }
        }
    }
}
