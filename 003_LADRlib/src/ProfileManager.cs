using System;
using System.IO;
using System.Xml.Serialization;
using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.DataIO;
using LADRlib.Util;

namespace LADRlib
{
    /// <summary>
    /// Creates, opens and saves profiles (.pfl files: the profile as XML) and keeps the name of
    /// the file the working profile belongs to.
    /// </summary>
    public static class ProfileManager
    {
        public static string CurrentWorkingFilename;

        private static XmlSerializer _ProfileSerializer;
        private static readonly object SerializerLockingObject = new object();
        private static XmlSerializer ProfileSerializer
        {
            get
            {
                lock (SerializerLockingObject)
                {
                    if (_ProfileSerializer == null)
                    {
                        _ProfileSerializer = new XmlSerializer(typeof(Profile));
                    }
                    return _ProfileSerializer;
                }
            }
        }

        public static bool FilenameDefined
        {
            get { return !String.IsNullOrEmpty(CurrentWorkingFilename); }
        }

        /// <summary>
        /// A profile with the default options, interference table and the program's default mass
        /// colours, not yet saved anywhere.
        /// </summary>
        public static Profile New()
        {
            Profile NewProfile = new Profile();
            NewProfile.Options.ApplyDefaultsToProfile();
            NewProfile.InterferenceTable.AddDefaultEntries();
            NewProfile.MassPlottingParams = LADRlibSystem.SystemConfig.GetDefaultMassColouration().Clone();
            CurrentWorkingFilename = null;
            return NewProfile;
        }

        public static bool Save(Profile TargetProfile, out string ErrorMessage)
        {
            return SaveAs(TargetProfile, CurrentWorkingFilename, out ErrorMessage);
        }

        /// <summary>
        /// Writes the whole profile to Filename, which becomes the working file. The file is
        /// written under a temporary name first, so a failed save leaves the old file as it was.
        /// </summary>
        public static bool SaveAs(Profile TargetProfile, string Filename, out string ErrorMessage)
        {
            if (String.IsNullOrEmpty(Filename))
            {
                ErrorMessage = "No file name given for the profile.";
                return false;
            }
            TargetProfile.Mask.SetForSave();
            string TempFilename = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Filename)), "~SAVING~" + Path.GetFileName(Filename));
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(TempFilename));
                using (FileStream fs = new FileStream(TempFilename, FileMode.Create))
                {
                    ProfileSerializer.Serialize(fs, TargetProfile);
                }
                IO.MoveWithOverwrite(TempFilename, Filename);
            }
            catch (Exception ex)
            {
                IO.DeleteIfExists(TempFilename);
                ErrorMessage = "\t" + InnermostMessage(ex);
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to save Profile to \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            CurrentWorkingFilename = Filename;
            ErrorMessage = "";
            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Profile saved to \"" + Filename + "\".");
            return true;
        }

        /// <summary>
        /// Reads a profile, which becomes the working file. A file that is not a profile is
        /// reported in ErrorMessage and gives false.
        /// </summary>
        public static bool Open(out Profile TargetProfile, string Filename, out string ErrorMessage)
        {
            if (!LoadProfile(Filename, out TargetProfile, out ErrorMessage))
            {
                return false;
            }
            CurrentWorkingFilename = Filename;
            return true;
        }

        /// <summary>
        /// Reads the default profile shipped with the program. It is not made the working file, so
        /// saving asks for a new one and the shipped file stays as it is, and it gets a GUID of
        /// its own.
        /// </summary>
        public static bool OpenDefault(out Profile TargetProfile, string DefaultProfileFilename, out string ErrorMessage)
        {
            if (!LoadProfile(DefaultProfileFilename, out TargetProfile, out ErrorMessage))
            {
                return false;
            }
            TargetProfile.GUID = Guid.NewGuid().ToString();
            CurrentWorkingFilename = null;
            return true;
        }

        private static bool LoadProfile(string Filename, out Profile LoadedProfile, out string ErrorMessage)
        {
            LoadedProfile = null;
            if (!File.Exists(Filename))
            {
                ErrorMessage = "Unable to load file. File does not exist: " + Filename;
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Profile from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }
            try
            {
                using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                {
                    LoadedProfile = (Profile)ProfileSerializer.Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                LoadedProfile = null;
                ErrorMessage = "Not a profile file: " + Filename + Environment.NewLine + "\t" + InnermostMessage(ex);
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv2_Error, "Unable to load Profile from \"" + Filename + "\". Error: " + ErrorMessage);
                return false;
            }

            LoadedProfile.Options.Use = ModularOptionsUse.Profile;
            LoadedProfile.Options.ValidateDefaultsInProfile();
            // Profiles saved before 23 May 2019 keep their correction factors in the old field.
            LoadedProfile.QuantificationSetups.ApplyFix_20190527();
            LoadedProfile.QuantificationSetups.CheckPropertiesInProfile(LoadedProfile);
            foreach (QuantSetup Setup in LoadedProfile.QuantificationSetups.QuantSetups)
            {
                Setup.TrimAllNames();
            }
            foreach (TimingTemplate Template in LoadedProfile.TimingTemplates.TimingTemplates)
            {
                Template.TrimAllNames();
            }
            foreach (SRM.SRM Standard in LoadedProfile.StandardReferenceMaterials.StandardReferenceMaterials)
            {
                Standard.TrimAllNames();
                if (!Standard.ContainsSystem(ElementSymbol.U))
                    Standard.AddSystem(new IsotopeSystem(ElementSymbol.U));
            }
            LoadedProfile.QuantificationSetups.SetAllStoichEffectiveNames();

            if (!LoadedProfile.MassPlottingParams.IsComplete())
            {
                LoadedProfile.MassPlottingParams = LADRlibSystem.SystemConfig.GetDefaultMassColouration().Clone();
                LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Profile colouration detected as incomplete and was reset.");
            }

            ErrorMessage = "";
            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv0_Info, "Profile loaded from \"" + Filename + "\".");
            return true;
        }

        private static string InnermostMessage(Exception ex)
        {
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            return ex.Message;
        }
    }
}
