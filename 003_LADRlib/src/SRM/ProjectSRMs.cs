using System;
using System.Collections.Generic;
using System.IO;
using LADRlib.Chem;
using LADRlib.Misc;
using System.Linq;

namespace LADRlib.SRM
{
    /// <summary>
    /// A list of SRMs that are relevant to a particular project.
    /// </summary>
    [Serializable]
    public class ProjectSRMs
    {
        /// <summary>
        /// The SRMs associated with the project.
        /// </summary>
        public List<SRM> StandardReferenceMaterials = new List<SRM>();
        /// <summary>
        /// The object used for locking.
        /// </summary>
        private readonly object LockingObject = new object();
        /// <summary>
        /// Contains SRMs with unique names mapped to the representations of their transformed names.
        /// </summary>
        private Dictionary<string, SRM> _Cache_SRMLookupCache = new Dictionary<string, SRM>();

        /// <summary>
        /// Creates a deep clone of this object.
        /// </summary>
        /// <returns></returns>
        public ProjectSRMs Clone()
        {
            // The lookup cache is not copied; the clone rebuilds it from its own SRM instances on
            // demand.
            ProjectSRMs cSRMs = new ProjectSRMs();
            foreach (SRM cSRM in this.StandardReferenceMaterials)
            {
                cSRMs.StandardReferenceMaterials.Add(cSRM.Clone());
            }
            return cSRMs;
        }

        /// <summary>
        /// Confirms that all SRMs in the list have unique names.
        /// </summary>
        /// <returns></returns>
        public bool Validate(out string ErrorMessage)
        {
            // Names are compared exactly here, while lookups by GetByName ignore case and
            // surrounding spaces, so this check can pass for names that GetByName treats as the
            // same.
            List<string> cNameList = new List<string>(StandardReferenceMaterials.Count);
            foreach (SRM cSRM in this.StandardReferenceMaterials)
            {
                if (cNameList.Contains(cSRM.UniqueName))
                {
                    ErrorMessage = "Non unique name in SRM list detected: " + cSRM.UniqueName;
                    return false;
                }
                cNameList.Add(cSRM.UniqueName);
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Adds the SRM specified.  If an SRM currently exists in the list with the same name, it is removed.  Returns the unique name of the newly added SRM.
        /// </summary>
        /// <param name="SRMToAdd"></param>
        /// <returns></returns>
        public string AddOrReplace(SRM SRMToAdd)
        {
            // The lock is re-entrant for the same thread, so the nested GetByName and RemoveSRM
            // calls, which also lock, do not deadlock.
            lock (LockingObject)
            {
                SRM cSRM = null;
                // Repeats until no match is left, so every entry whose name matches (ignoring case
                // and padding) is removed, not just the first.
                do
                {
                    cSRM = GetByName(SRMToAdd.UniqueName);
                    RemoveSRM(cSRM);
                }
                while (cSRM != null);

                this.StandardReferenceMaterials.Add(SRMToAdd);
                return SRMToAdd.UniqueName;
            }
        }

        /// <summary>
        /// Performs a lazy add operation.  If an SRM exists in the list with the same name, a different unique name is assigned and 
        /// both the new SRM as well as the old SRM's are retained.  Newly assigned unique names will append an ordinal using an underscore thus: _n.  n starts at 1.
        /// The unique name of the added SRM is returned.
        /// </summary>
        /// <param name="SRMToAdd"></param>
        /// <returns></returns>
        public string LazyAdd(SRM SRMToAdd)
        {
            lock (LockingObject)
            {
                // Name availability is tested case-insensitively through GetByName, so "abc"
                // collides with an existing "ABC ".
                if (CheckName(SRMToAdd.UniqueName))
                {
                    this.StandardReferenceMaterials.Add(SRMToAdd);
                    return SRMToAdd.UniqueName;
                }
                else
                {
                    int iCount = 1;
                    // Suffixes are tried in order from _1; if "BCR" and "BCR_1" exist, the new SRM
                    // becomes "BCR_2".
                    while (!CheckName(SRMToAdd.UniqueName + "_" + iCount.ToString()))
                    {
                        iCount += 1;
                        // Caps the search so that a list saturated with suffixed names cannot loop
                        // without end.
                        if (iCount > 10000) { throw new Exception("Counter reached 10000 when trying to determine unique name."); }
                    }
                    // The SRM passed in is renamed in place, and the caller sees the new name on
                    // its own object.
                    SRMToAdd.UniqueName += "_" + iCount.ToString();
                    this.StandardReferenceMaterials.Add(SRMToAdd);
                    return SRMToAdd.UniqueName;
                }
            }
        }

        /// <summary>
        /// Changes the unique name of the given SRM to a new unique name.  Returns whether or not the operation succeeded.
        /// </summary>
        /// <param name="OldName"></param>
        /// <param name="NewName"></param>
        /// <returns></returns>
        public bool UpdateName(string OldName, string NewName)
        {
            lock (LockingObject)
            {
                if (IsNameEmpty(OldName)) { return false; }                
                if (IsNameEmpty(NewName)) { return false; }                
                // This exact comparison is case-sensitive; a change of case only reaches
                // CheckName, which finds the old entry and returns false.
                if (OldName == NewName) { return true; }  //not null - no need to change the name.... returns true since the name is already what is desired
                // The new name must not match any existing SRM after lower-casing and trimming.
                if (!CheckName(NewName)) { return false; }
                SRM cSRM = GetByName(OldName);
                if (cSRM == null) { return false; }
                cSRM.UniqueName = NewName;
                // The cache is keyed by the transformed old name, so that entry must be dropped or
                // lookups by the old name would still find the renamed SRM.
                if (_Cache_SRMLookupCache.ContainsKey(TransformName(OldName))) { _Cache_SRMLookupCache.Remove(TransformName(OldName)); }
                return true;
            }
        }

        /// <summary>
        /// Indicates whether or not a specified SRM name is available.  Returns true if the name is available.  Returns false if the name is not
        /// available.
        /// </summary>
        /// <param name="ProposedName"></param>
        /// <returns></returns>
        public bool CheckName(string ProposedName)
        {
            return (GetByName(ProposedName) == null);
        }

        /// <summary>
        /// Removes all references to the specified SRM from this project.
        /// </summary>
        /// <param name="SRMtoRemove"></param>
        public void RemoveSRM(SRM SRMtoRemove)
        {
            if (SRMtoRemove == null) { return; }
            lock (LockingObject)
            {
                // Loops because the list can hold the same instance more than once, and Remove
                // deletes one occurrence per call.
                while (StandardReferenceMaterials.Contains(SRMtoRemove))
                {
                    this.StandardReferenceMaterials.Remove(SRMtoRemove);
                }
                // Invalidates the cache entry so that a later GetByName cannot return an SRM that
                // is no longer in the list.
                if (_Cache_SRMLookupCache.ContainsKey(TransformName(SRMtoRemove.UniqueName))) { _Cache_SRMLookupCache.Remove(TransformName(SRMtoRemove.UniqueName)); }
            }
        }

        public void RemoveSRMs(List<SRM> SRMs)
        {
            if (SRMs == null) { return; }
            foreach (SRM s in SRMs)
            {
                RemoveSRM(s);
            }
        }

        /// <summary>
        /// Adds a new, empty reference material under a unique name; like every RM the program
        /// makes, it carries the uranium isotope system.
        /// </summary>
        public SRM AddNew()
        {
            SRM NewRM = new SRM();
            NewRM.UniqueName = "New RM";
            NewRM.AddSystem(new IsotopeSystem(ElementSymbol.U));
            LazyAdd(NewRM);
            return NewRM;
        }

        /// <summary>
        /// Clears the cache of SRMs based on unique name.  This function might be useful in
        /// the event that there is a problem with the caching mechanism.
        /// </summary>
        public void ClearLookupCache()
        {
            // The cache is rebuilt lazily by GetByName, so clearing it only costs lookup speed.
            this._Cache_SRMLookupCache.Clear();
        }

        /// <summary>
        /// Gets an array of all of the elements that have data in the SRMs...
        /// </summary>
        /// <returns></returns>
        public List<ElementSymbol> GetAllElements()
        {
            List<ElementSymbol> cElements = new List<ElementSymbol>();
            foreach (SRM cSRM in this.StandardReferenceMaterials)
            {
                foreach (Composition cComposition in cSRM.Compositions)
                {
                    // Each symbol is listed once, in the order it first appears across the SRMs.
                    if (!cElements.Contains(cComposition.Element.Symbol))
                    {
                        cElements.Add(cComposition.Element.Symbol);
                    }
                }
            }
            return cElements;
        }

        /// <summary>
        /// Gets the SRMs that have data for all of the elements in the list.
        /// </summary>
        /// <param name="Elements"></param>
        /// <returns></returns>
        public List<SRM> GetAllByElement(List<ElementSymbol> Elements, Misc.Logic.Operator Operator)
        {
            List<SRM> cList = new List<SRM>();
            // A null list matches nothing; an empty list returns every SRM under AND and none
            // under OR.
            if (Elements == null) { return cList; }

            foreach (SRM cSRM in this.StandardReferenceMaterials)
            {
                // Check1 stays true only if every element has a composition; Check2 becomes true
                // if any element does.
                bool Check1 = true;
                bool Check2 = false;
                foreach (ElementSymbol cElement in Elements)
                {
                    if (cSRM.GetComposition(cElement) == null) { Check1 = false; } else { Check2 = true; }                    
                }
                bool Addlist = false;
                // Operators other than AND and OR leave Addlist false, so they select no SRMs.
                switch(Operator)
                {
                    case Logic.Operator.AND:
                        {
                            Addlist = Check1;
                            break;
                        }
                    case Logic.Operator.OR:
                        {
                            Addlist = Check2;
                            break;
                        }
                }
                if (Addlist) { cList.Add(cSRM); }
            }
            return cList;
        }

        /// <summary>
        /// Gets a list of the names, useful for identifying SRMs as name strings, for the SRMs in this project.
        /// The list is sorted.
        /// </summary>
        public List<string> GetUniqueNameList()
        {
            lock (LockingObject)
            {
                List<string> cList = new List<string>();
                foreach (SRM cSRM in this.StandardReferenceMaterials)
                {
                    cList.Add(cSRM.UniqueName);
                }
                // Sorted with the default string comparer, so the order does not follow the list
                // order.
                cList.Sort();
                return cList;
            }
        }

        /// <summary>
        /// Gets an SRM by index, for navigation purposes.  Returns Nothing if the item at the index does not exist.
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public SRM GetByIndex(int Index)
        {
            lock (LockingObject)
            {
                // Any out-of-range index, including negative ones, yields null instead of an
                // exception.
                if (this.StandardReferenceMaterials.Count > 0 && Index >= 0 && Index < this.StandardReferenceMaterials.Count)
                {
                    return this.StandardReferenceMaterials[Index];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets a ReferenceMaterial by name.  Returns nothing if the name is not found.
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public SRM GetByName(string Name)
        {
            // Null, empty and whitespace-only names never match and are never cached.
            if (IsNameEmpty(Name))
            {
                return null;
            }
            lock (LockingObject)
            {
                SRM cLookupResult;
                // Cached hits skip the scan; the cache stays consistent only because every removal
                // and rename clears the matching key.
                if (_Cache_SRMLookupCache.TryGetValue(TransformName(Name), out cLookupResult))
                {
                    return cLookupResult;
                }
                else
                {
                    SRM cSRMout = null;
                    foreach (SRM cSRM in this.StandardReferenceMaterials)
                    {
                        // Matching ignores case and surrounding spaces; the first match in list
                        // order wins.
                        if (TransformName(cSRM.UniqueName) == TransformName(Name))
                        {
                            cSRMout = cSRM;
                            break;
                        }
                    }
                    if (cSRMout != null)
                    {
                        // Only hits are cached, so an SRM added later under a name that previously
                        // missed is still found by the scan.
                        _Cache_SRMLookupCache[TransformName(Name)] = cSRMout;
                    }
                    return cSRMout;
                }
            }
        }

        private bool IsNameEmpty(string Name)
        {
            if (Name == null) { return true; }
            if (string.IsNullOrEmpty(Name.Trim())) { return true; }
            return false;
        }

        /// <summary>
        /// Transforms a name/unique identifier into a lower case version of that name, which can reliably used for dictionary keys etc.
        /// </summary>
        private string TransformName(string Name)
        {
            if (IsNameEmpty(Name)) { return ""; }
            // ToLowerInvariant keeps keys independent of the current culture, so lookups behave
            // the same on every machine.
            return Name.ToLowerInvariant().Trim();
        }

        /// <summary>
        /// Gets a list of the Unique names of the Reference Materials that have the indicated IsotopeRatio.  IsotopeRatios are bi-directional, for instance, the combination of Hf176 and Hf177
        /// will return the same data as Hf177 and Hf176.
        /// </summary>
        /// <returns></returns>
        public List<string> GetByRatio(IsotopeRatio TargetRatio)
        {
            List<string> cList = new List<string>();
            foreach (SRM cSRM in this.StandardReferenceMaterials)
            {
                // Direction does not matter, since ContainsRatio matches ratios in either
                // orientation.
                if (cSRM.ContainsRatio(TargetRatio))
                {
                    cList.Add(cSRM.UniqueName);
                }
            }
            cList.Sort();
            return cList;
        }

        #region "Importing"
        /// <summary>
        /// Imports and parses an array of files of the ExpectedType, storing the successfully imported ones to the SRMs list.
        /// </summary>
        /// <param name="Files"></param>
        /// <param name="ExpectedType"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public bool ImportSRMs(string[] Files, SRM.ImportType ExpectedType, out string ErrorMessage)
        {
            List<string> cOutputs = new List<string>();
            foreach (string sFilename in Files)
            {
                // A failing file does not stop the rest; every error message is collected and
                // joined with newlines.
                if (!ImportSRM(sFilename, ExpectedType, out ErrorMessage))
                {
                    cOutputs.Add(ErrorMessage);
                }
            }
            if (cOutputs.Count > 0)
            {
                ErrorMessage = string.Join(Environment.NewLine, cOutputs);
                return false;
            }
            else
            {
                ErrorMessage = "";
                return true;
            }
        }

        public bool ImportSRM(string Filename, SRM.ImportType ExpectedType, out string ErrorMessage)
        {
            // The SRM takes the file name without extension as its name, and LazyAdd may add an _n
            // suffix when that name is taken.
            string ShortName = Path.GetFileNameWithoutExtension(Filename);
            SRM cSRM = new SRM();
            cSRM.UniqueName = ShortName;
            // The uranium isotope system is added before Import runs, so every imported SRM
            // carries it.
            cSRM.AddSystem(new IsotopeSystem(ElementSymbol.U));
            if (!cSRM.Import(Filename, ExpectedType, out ErrorMessage))
            {
                return false;
            }
            // LazyAdd keeps existing SRMs of the same name instead of replacing them.
            this.LazyAdd(cSRM);
            ErrorMessage = "";
            return true;
        }
        #endregion
    }
}
