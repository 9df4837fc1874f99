using System;
using System.IO;

namespace LADRlib.Util
{
    /// <summary>
    /// The folders the user last opened or saved each kind of file in, kept in the program
    /// configuration so file dialogs start there next time.
    /// </summary>
    [Serializable]
    public class PreviousPaths
    {
        public string LastDataFileFolder = "";
        public string LastFileOutputFolder = "";
        public string LastLogBookFolder = "";
        public string LastMiscFolder = "";
        public string LastProfileFolder = "";
        public string LastProjectFolder = "";

        public string GetLastDataFileFolder() { return Existing(LastDataFileFolder); }
        public string GetLastFileOutputFolder() { return Existing(LastFileOutputFolder); }
        public string GetLastLogBookFolder() { return Existing(LastLogBookFolder); }
        public string GetLastMiscFolder() { return Existing(LastMiscFolder); }
        public string GetLastProfileFolder() { return Existing(LastProfileFolder); }
        public string GetLastProjectFolder() { return Existing(LastProjectFolder); }

        /// <summary>
        /// Each setter takes the file (or folder) the user picked and keeps its folder.
        /// </summary>
        public void SetLastDataFileFolder(string Picked) { LastDataFileFolder = FolderOf(Picked, LastDataFileFolder); }
        public void SetLastFileOutputFolder(string Picked) { LastFileOutputFolder = FolderOf(Picked, LastFileOutputFolder); }
        public void SetLastLogBookFolder(string Picked) { LastLogBookFolder = FolderOf(Picked, LastLogBookFolder); }
        public void SetLastMiscFolder(string Picked) { LastMiscFolder = FolderOf(Picked, LastMiscFolder); }
        public void SetLastProfileFolder(string Picked) { LastProfileFolder = FolderOf(Picked, LastProfileFolder); }
        public void SetLastProjectFolder(string Picked) { LastProjectFolder = FolderOf(Picked, LastProjectFolder); }

        /// <summary>
        /// The folder if it still exists, else the user's documents folder.
        /// </summary>
        private static string Existing(string Folder)
        {
            if (!string.IsNullOrEmpty(Folder) && Directory.Exists(Folder)) return Folder;
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        private static string FolderOf(string Picked, string Previous)
        {
            if (string.IsNullOrWhiteSpace(Picked)) return Previous;
            try
            {
                if (Directory.Exists(Picked)) return Picked;
                string Folder = Path.GetDirectoryName(Picked);
                return string.IsNullOrEmpty(Folder) ? Previous : Folder;
            }
            catch (ArgumentException)
            {
                return Previous;
            }
        }
    }
}
