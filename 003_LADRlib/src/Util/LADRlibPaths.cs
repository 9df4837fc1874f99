using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace LADRlib.Util
{
    /// <summary>
    /// The program's folders and file-name conventions. Everything the program keeps between
    /// runs lives in one folder under the user's application data (the configuration file,
    /// project snapshots and fragments, debug output); working copies of open projects live
    /// under the temporary folder. Folder functions create their folder when it is missing and
    /// return "" when that fails.
    /// </summary>
    public static class LADRlibPaths
    {
        /// <summary>
        /// Prefix of a file that is still being written. ProjectManager saves into such a file
        /// and renames it when the save has finished.
        /// </summary>
        private const string SavingFlag = "~SAVING~";
        private const string StampFormat = "yyyyMMdd'T'HHmmssfff'Z'";
        private const string SnapshotExtension = ".lasnap";
        private const string FragmentExtension = ".lafrag";

        #region Folders
        private static string LADRlibProgramFolder()
        {
            return EnsureFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LADRlib"));
        }

        private static string ProgramSubFolder(string Name)
        {
            string Root = LADRlibProgramFolder();
            if (Root == "") return "";
            return EnsureFolder(Path.Combine(Root, Name));
        }

        private static string EnsureFolder(string Folder)
        {
            try
            {
                if (!Directory.Exists(Folder))
                    Directory.CreateDirectory(Folder);
                return Folder;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Where debug files and the program error log are written.
        /// </summary>
        public static string LADRlibDebugDumpFolder()
        {
            return ProgramSubFolder("debug");
        }

        /// <summary>
        /// Where automatic snapshots of open projects are kept.
        /// </summary>
        public static string LADRlibProjectSnapshotFolder()
        {
            return ProgramSubFolder("snapshots");
        }

        /// <summary>
        /// Where project fragments (partial saves of the parts that changed) are kept.
        /// </summary>
        public static string LADRlibProjectFragmentFolder()
        {
            return ProgramSubFolder("fragments");
        }

        /// <summary>
        /// The folder that holds the working folders of open projects; everything in it may be
        /// cleared when no project is open.
        /// </summary>
        public static string LADRlibTempProjectSpace()
        {
            return EnsureFolder(Path.Combine(Path.GetTempPath(), "LADRlib_projects"));
        }

        /// <summary>
        /// A new, empty working folder for one project inside LADRlibTempProjectSpace.
        /// </summary>
        public static string LADRlibTempProjectFolder()
        {
            string Space = LADRlibTempProjectSpace();
            if (Space == "") return "";
            string Folder = Path.Combine(Space, Guid.NewGuid().ToString("N"));
            if (Directory.Exists(Folder)) return "";
            return EnsureFolder(Folder);
        }

        /// <summary>
        /// The program's configuration file.
        /// </summary>
        public static string LADRlibProgramConfigurationFilename()
        {
            string Root = LADRlibProgramFolder();
            if (Root == "") return Path.Combine(Path.GetTempPath(), "LADRlib_config.xml");
            return Path.Combine(Root, "LADRlib_config.xml");
        }
        #endregion

        #region File names
        /// <summary>
        /// Replaces every character that a file name may not hold on Windows or here with "_".
        /// The text should be a file name, not a path.
        /// </summary>
        public static string MakeFilenameSafe(string Name)
        {
            if (string.IsNullOrEmpty(Name)) return "_";
            HashSet<char> Invalid = new HashSet<char>(Path.GetInvalidFileNameChars().Concat("<>:\"/\\|?*"));
            char[] Chars = Name.ToCharArray();
            for (int i = 0; i < Chars.Length; i++)
            {
                if (Invalid.Contains(Chars[i]) || Chars[i] < 32)
                    Chars[i] = '_';
            }
            return new string(Chars);
        }

        /// <summary>
        /// Marks a path as a file being written, by prefixing its file name.
        /// </summary>
        public static string PrependSavingFlag(string Filename)
        {
            return Path.Combine(Path.GetDirectoryName(Filename), SavingFlag + Path.GetFileName(Filename));
        }

        /// <summary>
        /// The path without the being-written prefix; a path without it is returned as it is.
        /// </summary>
        public static string StripSavingFlag(string Filename)
        {
            string Name = Path.GetFileName(Filename);
            if (!Name.StartsWith(SavingFlag, StringComparison.Ordinal)) return Filename;
            return Path.Combine(Path.GetDirectoryName(Filename), Name.Substring(SavingFlag.Length));
        }

        /// <summary>
        /// True if the file name carries the being-written prefix.
        /// </summary>
        public static bool IsFileBeingSaved(string Filename)
        {
            return Path.GetFileName(Filename).StartsWith(SavingFlag, StringComparison.Ordinal);
        }

        /// <summary>
        /// The present time, UTC, as text that can be part of a file name and sorts in time order
        /// (for example "20240131T094512345Z").
        /// </summary>
        public static string FileSafeStampString()
        {
            return DateTime.UtcNow.ToString(StampFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a stamp made by FileSafeStampString, as local and as UTC time.
        /// </summary>
        public static bool ParseFileStampString(string Stamp, out DateTime Local, out DateTime UTC)
        {
            if (DateTime.TryParseExact(Stamp, StampFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out UTC))
            {
                Local = UTC.ToLocalTime();
                return true;
            }
            Local = DateTime.MinValue;
            UTC = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// Name of a new snapshot of the project with this GUID: "GUID_stamp.lasnap".
        /// </summary>
        public static string AssembleSnapshotFilename(string GUID)
        {
            return GUID + "_" + FileSafeStampString() + SnapshotExtension;
        }

        /// <summary>
        /// Name of a new fragment of the project with this GUID: "GUID_stamp.lafrag".
        /// </summary>
        public static string AssembleFragmentFilename(string GUID)
        {
            return GUID + "_" + FileSafeStampString() + FragmentExtension;
        }

        /// <summary>
        /// Splits a snapshot file name (or path) into the project GUID and the stamp.
        /// </summary>
        public static bool ParseSnapshotFilename(string Filename, out string GUID, out string Stamp)
        {
            return ParseStampedFilename(Filename, SnapshotExtension, out GUID, out Stamp);
        }

        /// <summary>
        /// Splits a fragment file name (or path) into the project GUID and the stamp.
        /// </summary>
        public static bool ParseFragmentFilename(string Filename, out string GUID, out string Stamp)
        {
            return ParseStampedFilename(Filename, FragmentExtension, out GUID, out Stamp);
        }

        /// <summary>
        /// The time stamp in a snapshot or fragment file name, as local and as UTC time.
        /// </summary>
        public static bool ParseFileNameStamp(string Filename, out DateTime Local, out DateTime UTC)
        {
            if (ParseStampedFilename(Filename, SnapshotExtension, out string GUID, out string Stamp)
                || ParseStampedFilename(Filename, FragmentExtension, out GUID, out Stamp))
            {
                return ParseFileStampString(Stamp, out Local, out UTC);
            }
            Local = DateTime.MinValue;
            UTC = DateTime.MinValue;
            return false;
        }

        private static bool ParseStampedFilename(string Filename, string Extension, out string GUID, out string Stamp)
        {
            GUID = "";
            Stamp = "";
            string Name = StripSavingFlag(Path.GetFileName(Filename ?? ""));
            if (!Name.EndsWith(Extension, StringComparison.OrdinalIgnoreCase)) return false;
            Name = Name.Substring(0, Name.Length - Extension.Length);
            int Split = Name.LastIndexOf('_');
            if (Split <= 0 || Split == Name.Length - 1) return false;
            if (!ParseFileStampString(Name.Substring(Split + 1), out DateTime Local, out DateTime UTC)) return false;
            GUID = Name.Substring(0, Split);
            Stamp = Name.Substring(Split + 1);
            return true;
        }
        #endregion
    }
}
