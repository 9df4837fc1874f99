using System;
using LADRlib.Plotting;
using LADRlib.Util;

namespace LADRlib
{
    /// <summary>
    /// The program's own configuration, kept between runs in the XML file
    /// LADRlibPaths.LADRlibProgramConfigurationFilename() (read and written by LADRlibSystem).
    /// Field initialisers give the values a file without that element is read with.
    /// </summary>
    public class LADRlibSystemConf
    {
        /// <summary>
        /// The program-level options.
        /// </summary>
        public ModularOptions Options;

        /// <summary>
        /// Identifies this installation; projects record it when they are created.
        /// </summary>
        public string GUID = "";

        public PreviousPaths PrevPaths = new PreviousPaths();

        /// <summary>
        /// Optional password that locks the program options.
        /// </summary>
        public Security Pass = new Security();

        /// <summary>
        /// Open the manual with the system's PDF viewer, even when a viewer ships with the program.
        /// </summary>
        public bool UseSystemPDFViewer = false;

        /// <summary>
        /// The colours and line styles new projects start with for each mass.
        /// </summary>
        public MassColouration DefaultMassColouration = new MassColouration();

        /// <summary>
        /// Makes this a new configuration: default program options, a new installation GUID, no
        /// remembered folders or password, and the software's default mass colours.
        /// </summary>
        public void Initialise()
        {
            Options = new ModularOptions(ModularOptionsUse.Standalone);
            Options.ValidateDefaultsInProgram();
            GUID = Guid.NewGuid().ToString();
            PrevPaths = new PreviousPaths();
            Pass = new Security();
            UseSystemPDFViewer = false;
            ResetColouration();
        }

        /// <summary>
        /// True if the configuration can be used and saved: it has an installation GUID and all
        /// its parts (the options may be missing; the reader then gives the defaults).
        /// </summary>
        public bool Validate()
        {
            if (!Guid.TryParse(GUID, out Guid Parsed)) return false;
            if (PrevPaths == null || Pass == null) return false;
            if (DefaultMassColouration == null) return false;
            return true;
        }

        /// <summary>
        /// Puts back the software's default colours for every mass.
        /// </summary>
        public void ResetColouration()
        {
            MassColouration Colours = new MassColouration();
            Colours.AssignSoftwareDefaultColours();
            DefaultMassColouration = Colours;
        }

        /// <summary>
        /// The default mass colours, first reset to the software defaults if they are missing or
        /// do not cover every mass.
        /// </summary>
        public MassColouration GetDefaultMassColouration()
        {
            if (DefaultMassColouration == null || !DefaultMassColouration.IsComplete())
                ResetColouration();
            return DefaultMassColouration;
        }
    }
}
