namespace LADRlib.Util
{
    public static class Net
    {
        /// <summary>
        /// Is the internet available on this computer?
        /// </summary>
        /// <returns></returns>
        public static bool IsNetworkAvailable()
        {
            // Always returns true; no check is made.
            return true;
        }
    }
}
