using System;
using System.Xml.Serialization;

namespace LADRlib.Util
{
    /// <summary>
    /// Enumerator controlling when a module option can be changed.
    /// </summary>
    [Serializable]
    public enum ModularOptionBehaviour
    {
        /// <summary>
        /// Program means at program-level or higher only and for all profiles and projects within the program environment.
        /// This option can therefore only be changed at the program level and subsequent profiles and projects will follow this option
        /// </summary>
        Program,

        /// <summary>
        /// This option can be set at the profile environment level for all Projects within that profile.
        /// </summary>
        Profile,

        /// <summary>
        /// This option is used to define the default value for a Profile level option
        /// </summary>
        ProfileIsDefault,

        /// <summary>
        /// This option is specific to the project and all calculations with that project.
        /// </summary>
        Project,

        /// <summary>
        /// DO NOT USE. For standalone window modules only which are not tied into a project.
        /// </summary>
        Standalone,

        /// <summary>
        /// This option is used to define the default value for a Module level option
        /// </summary>
        ProfileIsModuleDefault
    }
}
