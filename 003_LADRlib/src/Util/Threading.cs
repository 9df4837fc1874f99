using System.Globalization;
using System.Threading;

namespace LADRlib.Util
{
    /// <summary>
    /// Set-up shared by every worker thread the library starts.
    /// </summary>
    public static class Threading
    {
        /// <summary>
        /// Prepares a thread before it is started: it formats and parses with the invariant
        /// culture (as the files it reads and writes expect, whatever the user's settings), and it
        /// runs in the background, so an unfinished worker does not keep the program alive after
        /// its main window has closed.
        /// </summary>
        public static void FormatThread(Thread TheThread)
        {
            TheThread.CurrentCulture = CultureInfo.InvariantCulture;
            TheThread.CurrentUICulture = CultureInfo.InvariantCulture;
            TheThread.IsBackground = true;
        }
    }
}
