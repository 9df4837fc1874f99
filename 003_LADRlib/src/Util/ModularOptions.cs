using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LADRlib.Util
{
    /// <summary>
    /// Defines a set of generic options that can be saved to XML and use anywhere in the software
    /// </summary>
    /// <remarks>
    /// For options to work in the options editor and also be passable between libraries, the options need to be in a Util assembly
    /// </remarks>
    [Serializable]
    public class ModularOptions
    {
        /// <summary>
        /// Lookup of options by lower case name; null when it needs to be rebuilt
        /// </summary>
        private Dictionary<string, ModularOption> SearchDictionary;

        /// <summary>
        /// The options
        /// </summary>
        public List<ModularOption> Options = new List<ModularOption>();

        /// <summary>
        /// Any comments that may be shown when options are displayed in the options editor
        /// </summary>
        /// <remarks>
        /// When options are edited here by hand, XML comments are not obeyed, so it can't adhere to a normal comment standard. That's why this was added- so when options are edited
        /// by hand or in the editor, all the information about the options stored in that options object is still near.
        /// </remarks>
        public string EditingComments = "Options can be edited here by hand or by using the options editor in the software. Min-Max ranges are re-checked when the file is " +
            "loaded and are only shown here for convenience.";

        /// <summary>
        /// Identifies the intended use of the options.
        /// </summary>
        public ModularOptionsUse Use;

        /// <summary>
        /// Default constructor, empty use and list of options
        /// </summary>
        public ModularOptions() {}

        /// <summary>
        /// Constructor; empty list of options
        /// </summary>
        public ModularOptions(ModularOptionsUse _Use) { Use = _Use; }

        /// <summary>
        /// Create a copy of the object
        /// </summary>
        /// <remarks>
        /// Copy construct the options because we want to be able to take this object and use it anywhere, regardless of whether the calling code will release.
        /// This way we don't need
        /// to store in some location and risk being left with a purged object.
        /// </remarks>
        public ModularOptions Clone()
        {
            ModularOptions retVal = new ModularOptions();
            retVal.Use = this.Use;

            retVal.Options = new List<ModularOption>(Options.Count);

            for (int ii = 0; ii < Options.Count; ii++)
            { retVal.Options.Add(Options[ii].Clone()); }

            // This rebuilds the lookup on this object, not on retVal; the copy starts with no
            // lookup and is searched by linear scan until its own BuildSearchDictionary is called.
            BuildSearchDictionary();

            return retVal;
        }

        /// <summary>
        /// Determine if an option is set by the options being used
        /// </summary>
        /// <param name="Option">The specific option we're looking for</param>
        /// <returns>True if there's an option with the same name. False otherwise.</returns>
        public bool IsOptionSet(ModularOption Option)
        {
            return IsOptionSet(Option.Name);
        }

        /// <summary>
        /// Determine if an option is set by the options being used
        /// </summary>
        /// <param name="Name">The option we're looking for by name</param>
        /// <returns>True if there's an option with the same name. False otherwise.</returns>
        public bool IsOptionSet(string Name)
        {
            // Names are compared in lower case with the invariant culture, so "Foo.Bar" and
            // "FOO.bar" count as the same option; a null Name throws here.
            string LowerName = Name.ToLowerInvariant();

            // A null SearchDictionary means it is stale; every mutation in this class sets it to
            // null, and lookups fall back to a linear scan until BuildSearchDictionary is called
            // again.
            if(SearchDictionary != null)
            { return SearchDictionary.ContainsKey(LowerName); }

            for (int ii = 0; ii < Options.Count; ii++)
            {
                if (Options[ii].NameAsLower == LowerName)
                { return true; }
            }

            return false;
        }

        /// <summary>
        /// Add an option to the options model, replacing any option with the same name
        /// </summary>
        /// <param name="Option">The option we want to add</param>
        public void AddOption(ModularOption Option)
        {
            // Removing first keeps at most one option per case-insensitive name. The option is
            // cloned, so later changes to the caller's instance do not reach this collection.
            RemoveOption(Option.Name);
            Options.Add(Option.Clone());
            SearchDictionary = null;
        }

        /// <summary>
        /// Ensures that this object as a copy of an option, this is used when validating whether saved options have defaults.
        /// </summary>
        /// <remarks>
        /// With the extensibility enabled in this class (replacing options and defaults in PreLAMDA), users can save
        /// options but not have the PreLAMDA defaults. When a module or the middle tier requests an option that isn't
        /// there, there isn't enough information for the software to react and fix the issue. As such, we need to
        /// run this check at load time
        /// </remarks>
        /// <param name="DefaultOption">The option that we want to validate exists</param>
        public void ValidateOption(ModularOption DefaultOption)
        {
            // Options missing from the loaded set are added straight from the default, keeping the
            // default value.
            if(!IsOptionSet(DefaultOption))
            {
                // Adds directly rather than through AddOption, since IsOptionSet has just shown
                // there is nothing to replace.
                Options.Add(DefaultOption.Clone());
                SearchDictionary = null;
                return;
            }

            ModularOption LoadedOption = GetOption(DefaultOption);
            ModularOption TempOption = DefaultOption.Clone();
            // Keeps the loaded value but takes everything else (behaviour, lockability and the
            // rest) from the default, so a saved option picks up changes made to its default
            // definition.
            TempOption.Set(LoadedOption.GetValue());
            // AddOption removes the loaded entry by name and adds a clone, so the stored option is
            // not the TempOption instance.
            this.AddOption(TempOption);
        }

        /// <summary>
        /// Get an option by name
        /// </summary>
        /// <param name="Option">The option we want to request by name</param>
        /// <returns>The option, or null if it's not found</returns>
        public ModularOption GetOption(ModularOption Option)
        {
            return GetOption(Option.Name);
        }

        /// <summary>
        /// Creates the search dictionary of options
        /// </summary>
        public void BuildSearchDictionary()
        {
            // Reuses the existing dictionary when there is one. Later duplicates by lower-case
            // name overwrite earlier ones, so with duplicates in Options the lookup holds the last
            // one while the linear scan in GetOption returns the first.
            if (SearchDictionary == null)
            { 
                
                SearchDictionary = new Dictionary<string, ModularOption>();

            }
            else
            {
                SearchDictionary.Clear();
            }

            for (int ii = 0; ii < Options.Count; ii++)
            {
                SearchDictionary[Options[ii].NameAsLower] = Options[ii];
            }
        }

        /// <summary>
        /// Get an option by name
        /// </summary>
        /// <param name="Name">The name of the option</param>
        /// <returns>The option, or null if it's not found</returns>
        public ModularOption GetOption(string Name)
        {
            string LowerName = Name.ToLowerInvariant();

            if (SearchDictionary != null)
            {
                ModularOption retVal = null;
                // TryGetValue leaves retVal null when the name is missing, which gives the
                // documented null return.
                SearchDictionary.TryGetValue(LowerName, out retVal);
                return retVal;
            }

            for (int ii = 0; ii < Options.Count; ii++)
            {
                if (Options[ii].NameAsLower == LowerName)
                { return Options[ii]; }
            }
            return null;
        }

        /// <summary>
        /// Removes options for a given module
        /// </summary>
        /// <remarks>
        /// Really used for modules to make them manage their own options and remove old options that are no longer valid. This
        /// way when something changes in the code the options wont get checked if they don't exist. This may not catch all errors, but it will at least be faster
        /// since we won't lug around a bunch of bad or redundant options.
        /// </remarks>
        /// <param name="ModuleName">The name of the module, and the name of the folder that holds its options</param>
        public void RemoveModuleOptions(string ModuleName)
        {
            string LowerModuleName = ModuleName.ToLowerInvariant();
            // Iterates backwards so RemoveAt does not shift options that have not been checked
            // yet.
            for (int ii = this.Options.Count - 1; ii >= 0; ii--)
            {
                // This is a plain prefix match, so a module name "Abc" also removes options of a
                // module named "Abcd" unless the names include a separator.
                if (this.Options[ii].NameAsLower.StartsWith(LowerModuleName))
                {
                    this.Options.RemoveAt(ii);
                    SearchDictionary = null;
                }
            }
        }

        /// <summary>
        /// Get a list of options satisfying a search for the beginning of the name. The options are sorted alphabetically.
        /// Name isn't case sensitive
        /// </summary>
        /// <param name="SearchTerm">The name we're looking for</param>
        /// <returns>A list of options that has names that start with the text, or an empty list if nothing found. The options are sorted.</returns>
        public List<ModularOption> FilterStartsWith(string SearchTerm)
        {
            List<ModularOption> retVal = new List<ModularOption>();
            string LowerSearchTerm = SearchTerm.ToLowerInvariant();
            
            for (int ii = 0; ii < Options.Count; ii++)
            {
                if (Options[ii].NameAsLower.StartsWith(LowerSearchTerm))
                {
                    retVal.Add(Options[ii]);
                }
            }

            // Sorting relies on ModularOption's own comparison; the filters return the stored
            // instances, not copies.
            retVal.Sort();

            return retVal;
        }

        /// <summary>
        /// Get a list of options satisfying a search for the end of the name. The options are sorted alphabetically.
        /// Name isn't case sensitive
        /// </summary>
        /// <param name="SearchTerm">The name we're looking for</param>
        /// <returns>A list of options that has names that end with the text, or an empty list if nothing found. The options are sorted.</returns>
        public List<ModularOption> FilterEndsWith(string SearchTerm)
        {
            List<ModularOption> retVal = new List<ModularOption>();
            string LowerSearchTerm = SearchTerm.ToLowerInvariant();

            for (int ii = 0; ii < Options.Count; ii++)
            {
                if (Options[ii].NameAsLower.EndsWith(LowerSearchTerm))
                {
                    retVal.Add(Options[ii]);
                }
            }

            retVal.Sort();

            return retVal;
        }

        /// <summary>
        /// Get a list of options satisfying a search for the containing words. The options are sorted alphabetically.
        /// Name isn't case sensitive
        /// </summary>
        /// <param name="SearchTerm">The name we're looking for</param>
        /// <returns>A list of options that has names that contain the text, or an empty list if nothing found. The options are sorted.</returns>
        public List<ModularOption> FilterContains(string SearchTerm)
        {
            List<ModularOption> retVal = new List<ModularOption>();
            string LowerSearchTerm = SearchTerm.ToLowerInvariant();

            for (int ii = 0; ii < Options.Count; ii++)
            {
                if (Options[ii].NameAsLower.Contains(LowerSearchTerm))
                {
                    retVal.Add(Options[ii]);
                }
            }

            retVal.Sort();

            return retVal;
        }

        /// <summary>
        /// Returns a copy of the module options that are module defaults
        /// </summary>
        /// <param name="ModuleName">The module name</param>
        /// <returns>A copy of the module options that are module defaults</returns>
        public ModularOptions GetModuleOptions(string ModuleName)
        {
            ModularOptions retVal = new ModularOptions(this.Use);
            string LowerModuleName = ModuleName.ToLowerInvariant();
            // Iterates backwards, so the options are added in reverse of their stored order.
            for (int ii = this.Options.Count - 1; ii >= 0; ii--)
            {
                if(this.Options[ii].Behaviour == ModularOptionBehaviour.ProfileIsModuleDefault 
                    && this.Options[ii].NameAsLower.StartsWith(LowerModuleName))
                {
                    // Clones so that edits to the returned set leave this one untouched.
                    retVal.Options.Add(this.Options[ii].Clone());
                }
            }

            retVal.BuildSearchDictionary();
            return retVal;
        }

        /// <summary>
        /// Restores a given module to program defaults
        /// </summary>
        /// <param name="ModuleName">The name of the module to restore</param>
        public void RestoreModuleDefaults(string ModuleName)
        {
            string LowerModuleName = ModuleName.ToLowerInvariant();
            // Only options with ProfileIsModuleDefault behaviour are restored; other options of
            // the module keep their current values.
            ModularOptions ProgramDefaults = ModularOptionDefaults.GetAllDefaults();
            for (int ii = 0; ii < ProgramDefaults.Options.Count; ii++)
            {
                if (ProgramDefaults.Options[ii].Behaviour == ModularOptionBehaviour.ProfileIsModuleDefault
                    && ProgramDefaults.Options[ii].NameAsLower.StartsWith(LowerModuleName))
                {
                    this.AddOption(ProgramDefaults.Options[ii]);
                }
            }
        }

        /// <summary>
        /// Search knows Options and remove any options with the given name
        /// </summary>
        /// <param name="Name">The name of the option to remove</param>
        public void RemoveOption(string Name)
        {
            string LowerName = Name.ToLowerInvariant();
            for(int ii = Options.Count - 1; ii >= 0; ii--)
            {
                if(Options[ii].NameAsLower == LowerName)
                {
                    Options.RemoveAt(ii);
                    SearchDictionary = null;
                }
            }
        }

        /// <summary>
        /// Update all the locked project options given a profile whose values we want the options to take
        /// </summary>
        /// <param name="WorkingProfile">The profile to get the options from</param>
        public void UpdateAllLockedProjectOptions(Profile WorkingProfile)
        {
            if (WorkingProfile == null)
            { return; }

            // The profile must contain this option; GetOption returns null when it is missing, and
            // the next line would then throw.
            ModularOption ShouldLockInProjects = WorkingProfile.Options.GetOption("Profile.Management.LockProjects");

            if (ShouldLockInProjects.BooleanValue == false)
            { return; }

            for (int ii = 0; ii < WorkingProfile.Options.Options.Count; ii++)
            {
                // Only options that are both ProfileIsDefault and lockable are copied, replacing
                // any project value under the same name.
                if (WorkingProfile.Options.Options[ii].Behaviour == ModularOptionBehaviour.ProfileIsDefault
                    && WorkingProfile.Options.Options[ii].LockableInProject)
                {
                    this.AddOption(WorkingProfile.Options.Options[ii]);
                }
            }

            BuildSearchDictionary();
        }

        #region Reset Options
        /// <summary>
        /// Resets the options to defaults for when the program first is used
        /// </summary>
        public void ApplyDefaultsToProgram()
        {
            // Clearing Options without nulling SearchDictionary is fine here because AddOption
            // nulls it on its first call. With no matching defaults the lookup is still rebuilt
            // below, from the empty list.
            this.Options.Clear();
            ModularOptions DefaultOpts = ModularOptionDefaults.GetAllDefaults();
            for (int ii = 0; ii < DefaultOpts.Options.Count; ii++)
            {
                if (DefaultOpts.Options[ii].Behaviour == ModularOptionBehaviour.Program)
                {
                    this.AddOption(DefaultOpts.Options[ii]);
                }
            }

            BuildSearchDictionary();
        }

        /// <summary>
        /// Resets the options to defaults for new profiles
        /// </summary>
        public void ApplyDefaultsToProfile()
        {
            this.Options.Clear();
            ModularOptions DefaultOpts = ModularOptionDefaults.GetAllDefaults();
            for (int ii = 0; ii < DefaultOpts.Options.Count; ii++)
            {
                ModularOptionBehaviour optBehavior = DefaultOpts.Options[ii].Behaviour;
                if (optBehavior == ModularOptionBehaviour.Profile || 
                    optBehavior == ModularOptionBehaviour.ProfileIsDefault || 
                    optBehavior == ModularOptionBehaviour.ProfileIsModuleDefault)
                {
                    this.AddOption(DefaultOpts.Options[ii]);
                }
            }

            BuildSearchDictionary();
        }

        /// <summary>
        /// Takes current options and checks them against default options for new profile options
        /// </summary>
        /// <param name="Defaults">The default options profile used to validate</param>
        public void ValidateAllDefaults(ModularOptions Defaults)
        {

            // Drops saved options that no longer exist in the defaults, checking from the end so
            // RemoveAt is safe.
            for (int ii = this.Options.Count - 1; ii >= 0; ii--)
            {
                if (!Defaults.IsOptionSet(this.Options[ii].Name))
                {
                    this.Options.RemoveAt(ii);
                    SearchDictionary = null;
                }
            }

            // Each default is then added if missing or refreshed with its saved value, so
            // afterwards the set matches Defaults name for name.
            foreach (ModularOption DefaultOpt in Defaults.Options)
            {
                this.ValidateOption(DefaultOpt);
            }

            BuildSearchDictionary();
        }

        /// <summary>
        /// Resets the options to defaults for when the project has different behavior
        /// </summary>
        /// <param name="Defaults">The default options profile used to validate</param>
        public void ApplyDefaults(ModularOptions Defaults)
        {
            this.Options.Clear();
            // Clearing the lookup here keeps it from being searched while it is stale if Defaults
            // is empty, since AddOption would never run to null it.
            SearchDictionary = null;
            foreach (ModularOption DefaultOpt in Defaults.Options)
            {
                this.AddOption(DefaultOpt);
            }

            BuildSearchDictionary();
        }

        /// <summary>
        /// Takes current options and checks them against default options for making defaults at the software level
        /// </summary>
        public void ValidateDefaultsInProgram()
        {
            ModularOptions Defaults = ModularOptionDefaults.GetProgramDefaults();
            ValidateAllDefaults(Defaults);
        }

        /// <summary>
        /// Takes current options and checks them against default options for making defaults at the profile level
        /// </summary>
        public void ValidateDefaultsInProfile()
        {
            ModularOptions Defaults = ModularOptionDefaults.GetProfileDefaults();
            ValidateAllDefaults(Defaults);
        }

        /// <summary>
        /// Resets the options to defaults for when the project has different behavior
        /// </summary>
        /// <param name="ProfileDefaults">Profile options whose ProfileIsDefault options are added</param>
        /// <remarks>Replaces current options with PreLAMDA project defaults, then adds any profile options that have ProfileIsDefault as behavior</remarks>
        public void ApplyDefaultsToProject(ModularOptions ProfileDefaults)
        {
            this.Options.Clear();
            ModularOptions DefaultOpts = ModularOptionDefaults.GetAllDefaults();
            for (int ii = 0; ii < DefaultOpts.Options.Count; ii++)
            {
                if (DefaultOpts.Options[ii].Behaviour == ModularOptionBehaviour.Project)
                {
                    this.AddOption(DefaultOpts.Options[ii]);
                }
            }

            // Profile options are added after the project defaults, so a ProfileIsDefault option
            // replaces a project default with the same name.
            for (int ii = 0; ii < ProfileDefaults.Options.Count; ii++)
            {
                if (ProfileDefaults.Options[ii].Behaviour == ModularOptionBehaviour.ProfileIsDefault)
                {
                    this.AddOption(ProfileDefaults.Options[ii]);
                }
            }

            BuildSearchDictionary();
        }

        /// <summary>
        /// Applies the project defaults over the current options
        /// </summary>
        /// <remarks>Merges current options with PreLAMDA project defaults</remarks>
        public void ApplyDefaultsToProject()
        {
            // Unlike the overload with ProfileDefaults, this keeps existing options and only
            // overwrites or adds Project defaults, which lose their current values.
            ModularOptions DefaultOpts = ModularOptionDefaults.GetAllDefaults();
            for (int ii = 0; ii < DefaultOpts.Options.Count; ii++)
            {
                if (DefaultOpts.Options[ii].Behaviour == ModularOptionBehaviour.Project)
                {
                    this.AddOption(DefaultOpts.Options[ii]);
                }
            }

            BuildSearchDictionary();
        }

        /// <summary>
        /// Takes current options and checks them against default options for newer project options
        /// </summary>
        /// <param name="SourceProfile">The profile whose options are used to validate</param>
        public void ValidateDefaultsInProject(Profile SourceProfile)
        {
            ModularOptions Defaults = ModularOptionDefaults.GetAllDefaults();

            // Pruning compares against all program defaults, not just Project ones, so any option
            // known to the program survives here.
            for (int ii = this.Options.Count - 1; ii >= 0; ii--)
            {
                if (!Defaults.IsOptionSet(this.Options[ii].Name))
                {
                    this.Options.RemoveAt(ii);
                    SearchDictionary = null;
                }
            }

            for (int ii = 0; ii < Defaults.Options.Count; ii++)
            {
                if(Defaults.Options[ii].Behaviour == ModularOptionBehaviour.Project)
                {
                    this.ValidateOption(Defaults.Options[ii]);
                } 
            }

            // Profile defaults are validated after project defaults, so for a shared name the
            // definition from the profile is the one kept.
            for (int ii = 0; ii < SourceProfile.Options.Options.Count; ii++)
            {
                if (SourceProfile.Options.Options[ii].Behaviour == ModularOptionBehaviour.ProfileIsDefault)
                {
                    this.ValidateOption(SourceProfile.Options.Options[ii]);
                }
            }

            // Locked profile values are pushed last so they override any value kept by validation.
            // SourceProfile must not be null here, since it is dereferenced above before this
            // null-safe call.
            UpdateAllLockedProjectOptions(SourceProfile);
            BuildSearchDictionary();
        }
        #endregion
    }
}
