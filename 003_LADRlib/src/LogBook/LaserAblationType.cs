using System.Linq;

namespace LADRlib.LogBook
{
    /// <summary>
    /// An enum for known Laser Ablation classification types, usually from the logbook entry but not nessecarily true.
    /// </summary>
    public enum LaserAblationType
    {
        /// <summary>
        /// Unknown is the implicit 0 and default.
        /// </summary>
        Unknown,
        Spot,
        Line,
        Map
    }
}
