using System;
using System.Collections.Generic;
using System.IO;

namespace LADRlib
{
    /// <summary>
    /// A list of recently used files (profiles or projects), most recent first, kept between runs
    /// as a text file (one path a line) in the folder where the previous project is persisted.
    /// The program options Program.RecentItems.NumberToShow and
    /// Program.RecentItems.OnlyShowAvailableItems set how many are kept and whether files that
    /// can no longer be found are dropped.
    /// </summary>
    public class RecentItems
    {
        public static readonly RecentItems Profiles = new RecentItems("recent_profiles.txt");
        public static readonly RecentItems Projects = new RecentItems("recent_projects.txt");

        private static readonly object LockingObject = new object();
        private readonly string ListName;

        private RecentItems(string Name)
        {
            ListName = Name;
        }

        private string ListFilename
        {
            get { return Path.Combine(ProjectManager.PreviousProjectPathname, ListName); }
        }

        private static int NumberToShow
        {
            get { return LADRlibSystem.SystemConfig.Options.GetOption("Program.RecentItems.NumberToShow").IntegerValue; }
        }

        public List<string> GetItems()
        {
            lock (LockingObject)
            {
                List<string> Items = Read();
                if (LADRlibSystem.SystemConfig.Options.GetOption("Program.RecentItems.OnlyShowAvailableItems").BooleanValue)
                {
                    Items.RemoveAll(f => !File.Exists(f));
                }
                if (Items.Count > NumberToShow)
                {
                    Items.RemoveRange(NumberToShow, Items.Count - NumberToShow);
                }
                return Items;
            }
        }

        /// <summary>
        /// Puts the file at the top of the list (once only).
        /// </summary>
        public void Add(string Filename)
        {
            lock (LockingObject)
            {
                string FullName = Path.GetFullPath(Filename);
                List<string> Items = Read();
                Items.RemoveAll(f => String.Equals(f, FullName, StringComparison.OrdinalIgnoreCase));
                Items.Insert(0, FullName);
                if (Items.Count > NumberToShow)
                {
                    Items.RemoveRange(NumberToShow, Items.Count - NumberToShow);
                }
                try
                {
                    ProjectManager.CreatePreviousProjectPath();
                    File.WriteAllLines(ListFilename, Items);
                }
                catch (Exception ex)
                {
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Unable to update the list of recent items \"" + ListFilename + "\". Error: " + ex.Message);
                }
            }
        }

        private List<string> Read()
        {
            List<string> Items = new List<string>();
            try
            {
                if (File.Exists(ListFilename))
                {
                    foreach (string Line in File.ReadAllLines(ListFilename))
                    {
                        if (!String.IsNullOrWhiteSpace(Line))
                            Items.Add(Line.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Unable to read the list of recent items \"" + ListFilename + "\". Error: " + ex.Message);
            }
            return Items;
        }
    }
}
