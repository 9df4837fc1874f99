/*
 * Ends the process at once with a fixed exit code whenever a debugger is attached or logging;
 * Crypt calls Check at the start of its methods.
 */
using System.Diagnostics;

namespace LADRlib.Util
{
    /// <summary>
    /// Checks for debugger
    /// </summary>
    public static class RunCheck
    {
        public static void Check()
        {
            if (Debugger.IsAttached || Debugger.IsLogging())
            {
                ReportAndExit();
            }
        }

        public static void Prepare()
        {

        }

        private static void ReportAndExit()
        {
            System.Environment.Exit(666);
        }
    }
}
