using System;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Provides data for a debug update.
    /// </summary>
    public class DebugEventArgs : EventArgs
    {
        /// <summary>
        /// Status message
        /// </summary>
        public string Status;
    }
}
