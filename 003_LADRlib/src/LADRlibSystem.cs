/*
 * Holds process-wide static state: the shared action log, mode flags, the debug output folder and
 * the loaded system configuration. The configuration is read from and written to an XML file
 * through XmlSerializer, and every access to the configuration reference goes through one lock.
 * The debug output folder is created lazily on first read and gets a fresh stamped name from
 * GenerateNewDebugOutputPath. Configuration read and write failures are written to the shared log
 * and reported by a false return.
 */
using LADRlib;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using LADRlib.ActionLog;
using LADRlib.Util;

namespace LADRlib
{
    public static class LADRlibSystem
    {
     
        /// <summary>
        /// Shared by all the AddToSystemLog overloads below.
        /// </summary>
        public static ActionLog.ActionLog SystemLog = new ActionLog.ActionLog();
        public static bool CALCULATION_IN_PROGRESS = false;
        
        public static bool DEVELOPMENT_VERSION = false;
        public static bool AUTOMATIC_MODE = false;
        public static bool ANIMATE_GUI = false;
        public static bool FIRST_RUN = true;
        public static ProgramErrorHandling ProgramErrors = new ProgramErrorHandling(); 

        public static bool SHOW_LADRlib_ESSENTIAL_DIALOGS = true;
        /// <summary>
        /// Set from the working profile's options by UpdateFromModularOptions.
        /// </summary>
        public static bool USE_BACKWARDS_MASS_ELEMENT = false;


        /// <summary>
        /// The error log sits directly in the debug dump folder, not in the per-session folder from
        /// CurrentDebugOutputPath.
        /// </summary>
        public static string GetProgramErrorLogFile()
        {
            string DebugDumpFolder = LADRlibPaths.LADRlibDebugDumpFolder();
            return Path.Combine(DebugDumpFolder, "error_log.txt");
        }


        
       
        /// <summary>
        /// Empty means no debug folder has been chosen yet, or the last attempt to create one
        /// failed; the getter then retries generation.
        /// </summary>
        private static string _CurrentDebugOutputPath = "";
        public static string CurrentDebugOutputPath
        {
            get
            {
                // On first use an empty value triggers GenerateNewDebugOutputPath, which may leave
                // it empty again if no dump folder is available.
                if (string.IsNullOrEmpty(_CurrentDebugOutputPath))
                {
                    GenerateNewDebugOutputPath();
                }
                // Recreates the folder if it was removed after generation; any failure is
                // swallowed, so callers can receive a path that does not exist, or an empty
                // string.
                try
                {
                    if (!Directory.Exists(_CurrentDebugOutputPath))
                    {
                        Directory.CreateDirectory(_CurrentDebugOutputPath);
                    }
                }
                catch { }
                return _CurrentDebugOutputPath;
            }
            set
            {
                _CurrentDebugOutputPath = value;
            }
        }

        /// <summary>
        /// Picks a new subfolder of the debug dump folder named by LADRlibPaths.FileSafeStampString
        /// and creates it. Assignment goes through the property, whose getter (read on the next
        /// lines) already tries to create the folder; on failure the error is logged and the path
        /// reset to empty so the next read tries again.
        /// </summary>
        public static void GenerateNewDebugOutputPath()
        {
            string tPath = LADRlibPaths.LADRlibDebugDumpFolder();
            if(!string.IsNullOrEmpty(tPath))
            {
                CurrentDebugOutputPath = Path.Combine(tPath, LADRlibPaths.FileSafeStampString());
                try
                {
                    if (!Directory.Exists(CurrentDebugOutputPath))
                    {
                        Directory.CreateDirectory(CurrentDebugOutputPath);
                    }
                }
                catch (Exception ex)
                {
                    LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to create path \"" + CurrentDebugOutputPath + "\". Exception: " + ex.Message, true, true);
                    CurrentDebugOutputPath = "";
                }
            }
            else
            {
                CurrentDebugOutputPath = "";
            }
        }

       
        /// <summary>
        /// Guards SystemConfiguration so reads, loads and saves of the configuration reference do
        /// not interleave.
        /// </summary>
        private static readonly object ConfigLockObject = new object();
        private static LADRlibSystemConf SystemConfiguration;
        public static LADRlibSystemConf SystemConfig
        {
            get
            {
                // Returns null until ReadConfiguration has run. The lock covers only fetching the
                // reference, not later use of the object returned.
                lock(ConfigLockObject)
                {
                    return SystemConfiguration;
                }
            }
        }
        
        /// <summary>
        /// A missing file gives an initialised default in memory and returns true without writing
        /// any file. A file that fails to deserialise or validate is replaced in memory by an
        /// initialised default and the method returns false.
        /// </summary>
        public static bool ReadConfiguration()
        {
             
            lock(ConfigLockObject)
            {
                string ConfigFileName = LADRlibPaths.LADRlibProgramConfigurationFilename();
                if (!File.Exists(ConfigFileName))
                {
                    SystemConfiguration = new LADRlibSystemConf();
                    SystemConfiguration.Initialise();
                    AddToSystemLog(ErrorLevel.Lv0_Info, "Created new LADR configuration file.", true, true);
                    return true;
                }

                try
                {
                    LADRlibSystemConf NewConfiguration;
                    using (FileStream fs = new FileStream(ConfigFileName, FileMode.Open))
                    {
                        XmlSerializer x = XmlSerializer.FromTypes(new[] { typeof(LADRlibSystemConf) })[0];

                        NewConfiguration = (LADRlibSystemConf)x.Deserialize(fs);     
                    }

                    if (!NewConfiguration.Validate())
                    {
                        throw new Exception("Unable to validate config.");
                    }
                    // Options may be absent from the file; filling them here keeps
                    // ValidateDefaultsInProgram below from hitting null.
                    if(NewConfiguration.Options == null)
                    {
                        NewConfiguration.Options = new ModularOptions(ModularOptionsUse.Standalone);
                    }
                    NewConfiguration.Options.ValidateDefaultsInProgram();
                    // Assigned only after validation, but an exception in the colouration check
                    // below still sends control to the catch, which swaps in a default.
                    SystemConfiguration = NewConfiguration;
                    AddToSystemLog(ErrorLevel.Lv0_Info, "Configuration file read successfully.", true, true);
                    if (!SystemConfiguration.DefaultMassColouration.IsComplete())
                    {
                        SystemConfiguration.ResetColouration();
                        AddToSystemLog(ErrorLevel.Lv0_Info, "Default program colouration detected as incomplete and was reset.", true, true);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    AddToSystemLog(ErrorLevel.Lv3_CriticalError, "Unable to read system configuration. Error: " + ex.Message, true, true);
                    SystemConfiguration = new LADRlibSystemConf();
                    SystemConfiguration.Initialise();
                    return false;
                }
            }

        }

        /// <summary>
        /// Refuses to save a null or invalid configuration; FileMode.Create overwrites any existing
        /// file.
        /// </summary>
        public static bool WriteConfiguration()
        {
            lock(ConfigLockObject)
            {
                if (SystemConfiguration == null)
                {
                    AddToSystemLog(ErrorLevel.Lv3_CriticalError, "Unable to save system configuration. Configuration object is null.", true, true);
                    return false;
                }
                if (!SystemConfiguration.Validate())
                {
                    AddToSystemLog(ErrorLevel.Lv3_CriticalError, "Unable to save system configuration. Configuration object does not validate.", true, true);
                    return false;
                }
                try
                {
                    string FileName = LADRlibPaths.LADRlibProgramConfigurationFilename();

                    XmlSerializer x = XmlSerializer.FromTypes(new[] { typeof(LADRlibSystemConf) })[0];

                    using (FileStream s = new FileStream(FileName, FileMode.Create))
                    {
                        x.Serialize(s, SystemConfiguration);
                    }
                    x = null;

                    AddToSystemLog(ErrorLevel.Lv0_Info, "Configuration file saved.", true, true);

                    return true;
                }
                catch (Exception ex)
                {
                    AddToSystemLog(ErrorLevel.Lv3_CriticalError, "Unable to save system configuration. Error: " + ex.Message, true, true);
                    return false;
                }
            }
        }


        /// <summary>
        /// Copies the profile's Profile.UseBackwardFormatForIsotopes option into the static flag;
        /// WorkingProfile and its Options must be non-null.
        /// </summary>
        public static void UpdateFromModularOptions(Profile WorkingProfile)
        {

            USE_BACKWARDS_MASS_ELEMENT = WorkingProfile.Options.GetOption("Profile.UseBackwardFormatForIsotopes").BooleanValue;

        }

        
        /// <summary>
        /// The short form shows dialogues but does not refresh the displayed list; both overloads
        /// pass false as the last AddNewItem argument.
        /// </summary>
        public static void AddToSystemLog(ErrorLevel Level, string Message)
        {
            SystemLog.AddNewItem(Level, Message, true, false, false);
        }
        public static void AddToSystemLog(ErrorLevel Level, string Message, bool ShowDialogues, bool UpdateList)
        {
            SystemLog.AddNewItem(Level, Message, ShowDialogues, UpdateList, false);
        }
        public static void UpdateSystemLog()
        {
            SystemLog.UpdateActionLog();
        }
        public static void ClearSystemLog(bool UpdateList)
        {
            SystemLog.Clear(UpdateList);
        }

    }

}
