using System;

namespace LADRlib.Util
{
    /// <summary>
    /// Enumerator defining different options visibility
    /// </summary>
    [Serializable]
    public enum ModularOptionStatus
    {
        /// <summary>
        /// Enabled: show it, let users change it
        /// </summary>
        Enabled,

        /// <summary>
        /// Disabled: show it, but don't let users change it
        /// </summary>
        Disabled,

        /// <summary>
        /// DevelOnly: show it, let developers change it
        /// </summary>
        DevelOnly,

        /// <summary>
        /// Hidden: usually used for technical note fields that shouldn't show in the GUI
        /// </summary>
        Hidden
    }
}
