using System;

namespace LADRlib.Util
{
    /// <summary>
    /// Enumerator for where modular module options are set for, i.e. the current program instance or saved in a profile or project
    /// </summary>
    [Serializable]
    public enum ModularOptionsUse
    {
        /// <summary>
        /// The modular options (module.GlobalOptions) are set at the profile level or higher and can be saved in the settings file.
        /// </summary>
        Profile,

        /// <summary>
        /// The modular options (module.GlobalOptions) are set at the project level or higher and can be saved with the project
        /// </summary>
        Project,

        /// <summary>
        /// The modular options (module.GlobalOptions) are set specifically for the module.
        /// </summary>
        Module,

        /// <summary>
        /// The modular options (module.GlobalOptions) are set for a module which isn't tied to a project.
        /// </summary>
        Standalone
    }
}
