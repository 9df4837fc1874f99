/*
 * Holds one reference material's record (names and aliases, age, element concentrations, isotope
 * ratios, per-element isotope systems and provenance fields) and saves it through XmlSerializer,
 * where the ShouldSerialize methods decide which members are written. Element lookups go through a
 * per-instance cache, so code that changes Compositions must call ClearLookupCache afterwards.
 * Loose ratios and isotope systems overlap. AddSystem moves same-element ratios out of Ratios and
 * into the new system, and GetRatio asks a system before it searches Ratios. Import reads a text
 * file, detects its format from the content when asked, and passes the lines to one
 * format-specific parser that appends to or replaces the collections.
 */
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Util;
using LADRlib.Misc;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using LADRlib.DataIO.Importers;

namespace LADRlib.SRM
{
    /// <summary>
    /// Public fields plus Serializable mean every public field is part of the saved form unless it
    /// is marked XmlIgnore. CompareTo orders instances by UniqueName, so sorting a list of SRMs
    /// sorts by name.
    /// </summary>
    [Serializable()]
    public class SRM : IComparable<SRM>
    {
        /// <summary>
        /// A new value is created for each new instance, but Clone copies it, so a clone and its
        /// source share one identity. StandardEquals compares it only when non-essential items are
        /// included.
        /// </summary>
        public string GUID = Guid.NewGuid().ToString(); //A globally unique string that is specific to this SRM item.

        /// <summary>
        /// May stay null. The Iolite importers store it in Ma and multiply Ga values by 1000 before
        /// storing.
        /// </summary>
        public Value Age;
        public List<Composition> Compositions = new List<Composition>();
        public List<Ratio> Ratios = new List<Ratio>();
        /// <summary>
        /// The short element names given here (IC, DE, LE, FC, OR) are what appear in saved XML.
        /// Changing them changes the stored format, and files written with the old names would no
        /// longer fill these members when read.
        /// </summary>
        [XmlElement(ElementName = "IC")]
        public List<IsotopeSystem> IsotopeCompositions = new List<IsotopeSystem>();
        /// <summary>
        /// Compared after trimming and ignoring case by the three label-matching methods.
        /// StandardEquals sorts it in place when non-essential items are included.
        /// </summary>
        public List<string> KnownAliases = new List<string>();
        /// <summary>
        /// Compared without trimming, ignoring case, by the label matchers. It is also the sort key
        /// used by CompareTo.
        /// </summary>
        public string UniqueName = "";
        public string LongName = "";
        [XmlElement(ElementName = "DE")]
        public string DataEntryBy;
        [XmlElement(ElementName = "LE")]
        public DateTime LastEdited = DateTime.UtcNow;
        [XmlElement(ElementName = "FC")]
        public DateTime FirstCreated = DateTime.UtcNow;
        /// <summary>
        /// The importers either append file metadata to this or overwrite it completely, depending
        /// on the format.
        /// </summary>
        public string Note;
        [XmlElement(ElementName = "OR")]
        public List<SimpleReference> OriginReferences = new List<SimpleReference>();


        #region "Set_Should_Method XML"
        /// <summary>
        /// XmlSerializer calls a method named ShouldSerializeX before writing member X. These list
        /// checks return true for any non-null list, empty or not, so a list that exists is always
        /// written.
        /// </summary>
        public bool ShouldSerializeCompositions()
        { return this.Compositions != null || !(this.Compositions.Count > 0); }

        public bool ShouldSerializeRatios()
        { return this.Ratios != null || !(this.Ratios.Count > 0); }

        public bool ShouldSerializeIsotopeCompositions()
        { return this.IsotopeCompositions != null || !(this.IsotopeCompositions.Count > 0); }
        
        /// <summary>
        /// Null or empty names are left out of the XML. When such an SRM is read back, the field
        /// keeps its initialiser value instead of becoming null.
        /// </summary>
        public bool ShouldSerializeUniqueName()
        { return !string.IsNullOrEmpty(this.UniqueName); }

        public bool ShouldSerializeLongName()
        { return !string.IsNullOrEmpty(this.LongName); }

        /// <summary>
        /// DataEntryBy has no initialiser, so when it is omitted from the XML it reads back as
        /// null.
        /// </summary>
        public bool ShouldSerializeDataEntryBy()
        { return !string.IsNullOrEmpty(this.DataEntryBy); }

        /// <summary>
        /// SpecifyKind labels the stored value as UTC whatever Kind it came back with, so
        /// ToLocalTime always applies the local offset. For example, 12:00 stored on a UTC+2
        /// machine shows as 14:00. A value marked Local would otherwise be returned unshifted.
        /// </summary>
        [XmlIgnore]
        public DateTime LastEditedLocal
        {
            get
            {
                return DateTime.SpecifyKind(LastEdited, DateTimeKind.Utc).ToLocalTime();
            }
        }

        /// <summary>
        /// Uses the same UTC-labelling step as LastEditedLocal, so the created time is converted
        /// the same way.
        /// </summary>
        [XmlIgnore]
        public DateTime FirstCreatedLocal
        {
            get
            {
                return DateTime.SpecifyKind(FirstCreated, DateTimeKind.Utc).ToLocalTime();
            }
        }

        public bool ShouldSerializeNote()
        { return !string.IsNullOrEmpty(this.Note); }

        public bool ShouldSerializeOriginReferences()
        { return this.OriginReferences != null || !(this.OriginReferences.Count > 0); }
        #endregion

        #region "Loosy Functions needed for ease of access"
        /// <summary>
        /// The getter builds a new list from Compositions in their current order, with one symbol
        /// per composition and duplicates kept. Editing the returned list does not change the SRM;
        /// to change the elements, assign a list back through the setter.
        /// </summary>
        [XmlIgnore]
        public List<ElementSymbol> Elements { //A just-in-time getter/setter of the element list.
            get
            {
                List<ElementSymbol> tmp = new List<ElementSymbol>();
                foreach(Composition c in Compositions)
                {
                    tmp.Add(c.Element.Symbol);
                }
                return tmp;
            }
            // Makes Compositions match the given symbols. It adds an empty Composition for each
            // symbol that has none, removes each composition whose symbol is absent, and leaves
            // matching compositions and their data untouched.
            set
            {

                // IsCompositionDefined goes through GetComposition, which caches a null for every
                // missing element it is asked about. Those stale entries are why the cache is
                // cleared once all changes are made.
                foreach(ElementSymbol el in value)
                { //Add any missing compositions...
                    if(this.IsCompositionDefined(el) == false)
                    {
                        this.Compositions.Add(new Composition(el));
                    }
                }
                // Indices are collected first because removing items while a foreach walks the
                // same list throws.
                List<int> Recycler = new List<int>();
                foreach(Composition c in Compositions)
                { //flag element for deletion...
                    if (value.Contains(c.Element.Symbol) == false)
                    {
                        Recycler.Add(Compositions.IndexOf(c));
                    }
                }
                // Removal runs from the highest index down so each RemoveAt leaves the remaining
                // lower indices valid. For example, flagged indices 1 and 3 are removed as 3 then
                // 1; in ascending order the old item 3 would have moved to 2 after the first
                // removal.
                Recycler.Sort();
                Recycler.Reverse();
                foreach(int i in Recycler)
                {
                    Compositions.RemoveAt(i);
                }
                // Clearing here drops both the nulls cached by the first loop and entries for
                // removed compositions, so later lookups rescan the updated list.
                this.ClearLookupCache();
            }
        }
        #endregion

        #region "Copy Equality and Cloning"
        /// <summary>
        /// Builds the copy while holding this instance's lock. Age, compositions, ratios, isotope
        /// systems and references are each copied through their own Clone, alias strings are added
        /// as they are, and the GUID is kept, so the copy has the same identity.
        /// </summary>
        public SRM Clone()
        {
            lock (LockingObject)
            {
                SRM tmp = new SRM();
                tmp.GUID = this.GUID;
                tmp.UniqueName = this.UniqueName;
                tmp.LongName = this.LongName;
                tmp.DataEntryBy = this.DataEntryBy;
                tmp.Note = this.Note;
                tmp.FirstCreated = this.FirstCreated;
                tmp.LastEdited = this.LastEdited;
                if (this.Age != null)
                {
                    tmp.Age = this.Age.Clone();
                }
                // A null collection on the source is replaced with an empty list on the source
                // itself. Clone can therefore change this instance as well as build the copy, and
                // the copy always ends up with non-null lists.
                if (this.Compositions == null)
                {
                    this.Compositions = new List<Composition>();
                }
                foreach (Composition c in this.Compositions)
                {
                    tmp.Compositions.Add(c.Clone());
                }
                if (this.Ratios == null)
                {
                    this.Ratios = new List<Ratio>();
                }
                foreach (Ratio r in this.Ratios)
                {
                    tmp.Ratios.Add(r.Clone());
                }
                if (this.IsotopeCompositions == null)
                {
                    IsotopeCompositions = new List<IsotopeSystem>();
                }
                foreach (IsotopeSystem r in this.IsotopeCompositions)
                {
                    tmp.IsotopeCompositions.Add(r.Clone());
                }
                if (this.KnownAliases == null)
                {
                    this.KnownAliases = new List<string>();
                }
                foreach (string s in this.KnownAliases)
                {
                    tmp.KnownAliases.Add(s);
                }
                if (this.OriginReferences == null)
                {
                    this.OriginReferences = new List<SimpleReference>();
                }
                foreach(SimpleReference s in this.OriginReferences)
                {
                    tmp.OriginReferences.Add(s.Clone());
                }
                return tmp;
            }
        }

        /// <summary>
        /// Checks required properties of the data to see if they are equal
        /// </summary>
        /// <param name="IncludeNonEssentialItems">If true, checks user provided strings for differences, in addition to the natural properties of the SRM</param>
        public bool StandardEquals(SRM otherSRM, bool IncludeNonEssentialItems)
        {
            // A shared lock is taken first, so only one comparison at a time holds two SRM locks;
            // this SRM is then locked before the other.
            lock (PairLock)
            lock (LockingObject)
            {
                lock (otherSRM.LockingObject)
                {
                    // Identity, names, note, timestamps, aliases and references are checked only
                    // in this branch. With the flag false, two entries that differ only in these
                    // details compare equal, while Age and the three data lists are compared in
                    // both modes.
                    if (IncludeNonEssentialItems)
                    {
                        if (otherSRM.GUID != this.GUID) { return false; }
                        if (otherSRM.UniqueName != this.UniqueName) { return false; }
                        if (otherSRM.LongName != this.LongName) { return false; }
                        if (otherSRM.DataEntryBy != this.DataEntryBy) { return false; }
                        if (otherSRM.Note != this.Note) { return false; }
                        if (otherSRM.FirstCreated != this.FirstCreated) { return false; }
                        if (otherSRM.LastEdited != this.LastEdited) { return false; }
                        if (this.KnownAliases.Count != otherSRM.KnownAliases.Count) { return false; }
                        // Both lists are sorted in place so the index-by-index loop pairs matching
                        // items. The sort also leaves both SRMs reordered after the call, which is
                        // one reason both instance locks are held.
                        this.KnownAliases.Sort();
                        otherSRM.KnownAliases.Sort();
                        for (int i = 0; i < this.KnownAliases.Count; i++)
                        {
                            // Two nulls at the same sorted position count as equal. A null against
                            // a non-null value makes the SRMs unequal.
                            if (this.KnownAliases[i] == null && otherSRM.KnownAliases[i] == null) { continue; }
                            if (this.KnownAliases[i] == null) { return false; }
                            if (otherSRM.KnownAliases[i] == null) { return false; }
                            if (this.KnownAliases[i] != otherSRM.KnownAliases[i]) { return false; }
                        }
                        // References are sorted and paired the same way as aliases, and each pair
                        // is checked with its own StandardEquals.
                        if (this.OriginReferences.Count != otherSRM.OriginReferences.Count) { return false; }
                        this.OriginReferences.Sort();
                        otherSRM.OriginReferences.Sort();
                        for (int i = 0; i < this.OriginReferences.Count; i++)
                        {
                            if (this.OriginReferences[i] == null && otherSRM.OriginReferences[i] == null) { continue; }
                            if (this.OriginReferences[i] == null) { return false; }
                            if (otherSRM.OriginReferences[i] == null) { return false; }
                            if (this.OriginReferences[i].StandardEquals(otherSRM.OriginReferences[i]) == false) { return false; }
                        }
                    }
                    // From here on every check runs whatever the flag is. The flag is passed down
                    // to the StandardEquals of each composition, ratio and isotope system.
                    if (otherSRM.Age != Age) { return false; }
                    // A difference in count ends the comparison before any sorting, so unequal
                    // lengths leave both lists in their original order.
                    if (Compositions.Count != otherSRM.Compositions.Count) { return false; }
                    // Sorting reorders the compositions in place. The lookup cache maps elements
                    // to instances rather than positions, so it still finds the same objects as
                    // long as each element appears once.
                    Compositions.Sort();
                    otherSRM.Compositions.Sort();
                    for (int i = 0; i < Compositions.Count; i++)
                    {
                        if (Compositions[i] == null && otherSRM.Compositions[i] == null) { continue; }
                        if (Compositions[i] == null) { return false; }
                        if (otherSRM.Compositions[i] == null) { return false; }
                        if (Compositions[i].StandardEquals(otherSRM.Compositions[i], IncludeNonEssentialItems) == false) { return false; }
                    }
                    if (Ratios.Count != otherSRM.Ratios.Count) { return false; }
                    Ratios.Sort();
                    otherSRM.Ratios.Sort();
                    for (int i = 0; i < Ratios.Count; i++)
                    {
                        if (Ratios[i] == null && otherSRM.Ratios[i] == null) { continue; }
                        if (Ratios[i] == null) { return false; }
                        if (otherSRM.Ratios[i] == null) { return false; }
                        if (Ratios[i].StandardEquals(otherSRM.Ratios[i], IncludeNonEssentialItems) == false) { return false; }
                    }
                    // Isotope systems are compared last, after the same count check, in-place sort
                    // and paired StandardEquals used for compositions and ratios.
                    if (IsotopeCompositions.Count != otherSRM.IsotopeCompositions.Count) { return false; }
                    IsotopeCompositions.Sort();
                    otherSRM.IsotopeCompositions.Sort();
                    for (int i = 0; i < IsotopeCompositions.Count; i++)
                    {
                        if (IsotopeCompositions[i] == null && otherSRM.IsotopeCompositions[i] == null) { continue; }
                        if (IsotopeCompositions[i] == null) { return false; }
                        if (otherSRM.IsotopeCompositions[i] == null) { return false; }
                        if (IsotopeCompositions[i].StandardEquals(otherSRM.IsotopeCompositions[i], IncludeNonEssentialItems) == false) { return false; }
                    }
                    return true;
                }
            }
        }
        #endregion

        #region "Cleanup"
        /// <summary>
        /// Only UniqueName, LongName, each composition's Comment and DataEntryBy, and the aliases
        /// are trimmed. Ratios, isotope systems, Note and references are left as they are.
        /// </summary>
        public void TrimAllNames() //To clean up leading or trailing whitespace.
        {
            UniqueName = Tools.Trim(UniqueName);
            LongName = Tools.Trim(LongName);
            foreach(Composition co in Compositions)
            {
                co.Comment = Tools.Trim(co.Comment);
                co.DataEntryBy = Tools.Trim(co.DataEntryBy);
            }
            for (int i = 0; i < KnownAliases.Count; i++)
            {
                KnownAliases[i] = Tools.Trim(KnownAliases[i]);
            }
        }
        #endregion

        #region "Label Search and Match"
        /// <summary>
        /// Returns false at once when either the label or UniqueName is null, so aliases are never
        /// checked for an SRM that has no unique name.
        /// </summary>
        public bool MatchesLabelStrictly(string Label)
        {
            //This is strict, because it cannot be a sub-string match.
            if (Label == null) { return false; }
            if (this.UniqueName == null) { return false; }
            // The unique name is compared ignoring case but without trimming, while aliases are
            // trimmed on both sides. So the label " STD1 " does not match UniqueName "STD1", but
            // does match an alias "std1".
            if (Label.ToUpperInvariant() == this.UniqueName.ToUpperInvariant()) { return true; }
            foreach (string cn in this.KnownAliases)
            {
                // Aliases that are null, empty or all whitespace are skipped, so they never match.
                if (!string.IsNullOrEmpty(cn) && !string.IsNullOrWhiteSpace(cn))
                {
                    if (Label.Trim().ToUpperInvariant() == cn.Trim().ToUpperInvariant()) { return true; } //needs to be a string MATCH
                }
            }
            return false;
        }

        /// <summary>
        /// Matches when the label contains the unique name or an alias anywhere, ignoring case.
        /// "RUN-std1-spot4" matches "STD1". Because any string contains the empty string, an empty
        /// UniqueName makes every non-null label match.
        /// </summary>
        public bool MatchesLabelLoosly(string Label)
        {
            if (Label == null) { return false; }
            if (this.UniqueName == null) { return false; }
            if (Label.ToUpperInvariant().Contains(this.UniqueName.ToUpperInvariant())) { return true; }
            foreach (string cn in this.KnownAliases)
            {
                if (!string.IsNullOrEmpty(cn) && !string.IsNullOrWhiteSpace(cn))
                {
                    if (Label.Trim().ToUpperInvariant().Contains(cn.Trim().ToUpperInvariant())) { return true; } //needs to be a string MATCH
                }
            }
            return false;
        }

        /// <summary>
        /// Matches only when the label begins with the unique name or an alias, ignoring case.
        /// "STD1-spot4" matches "std1" but "spot4-STD1" does not. Only the alias test trims the
        /// label first.
        /// </summary>
        public bool MatchesLabelLooslyAtStart(string Label)
        {
            if (Label == null) { return false; }
            if (this.UniqueName == null) { return false; }
            if (Label.ToUpperInvariant().StartsWith(this.UniqueName.ToUpperInvariant())) { return true; }
            foreach (string cn in this.KnownAliases)
            {
                if (!string.IsNullOrEmpty(cn) && !string.IsNullOrWhiteSpace(cn))
                {
                    if (Label.Trim().ToUpperInvariant().StartsWith(cn.Trim().ToUpperInvariant())) { return true; } //needs to be a string MATCH
                }
            }
            return false;
        }
        #endregion

        #region "Element Lookup"
        /// <summary>
        /// Per-instance lock held by Clone, GetComposition and StandardEquals. StandardEquals also
        /// takes the other SRM's lock.
        /// </summary>
        private readonly object LockingObject = new object();
        private static readonly object PairLock = new object();
        /// <summary>
        /// Maps each element that has been looked up to the first matching composition, or to null
        /// when there was none. Any change to Compositions must be followed by ClearLookupCache, or
        /// earlier answers, including cached nulls, will keep being returned.
        /// </summary>
        private Dictionary<ElementSymbol, Composition> _Cache_CompLookup = new Dictionary<ElementSymbol, Composition>();
        
        public void ClearLookupCache()
        {
            _Cache_CompLookup.Clear();
        }

        /// <summary>
        /// Scans Compositions in list order, takes the first composition whose element symbol
        /// matches, and stores the result in the cache, even a null. For example, asking for a
        /// missing element caches null. If a composition for that element is added later, this
        /// still returns null until the cache is cleared.
        /// </summary>
        public Composition GetComposition(ElementSymbol anElement)
        {
            lock (LockingObject)
            {
                if (_Cache_CompLookup.TryGetValue(anElement, out Composition CachedResult))
                {
                    return CachedResult;
                }
                Composition tmp = null;
                foreach (Composition c in this.Compositions)
                {
                    if (c.Element.Symbol == anElement)
                    {
                        tmp = c;
                        break;
                    }
                }
                this._Cache_CompLookup[anElement] = tmp;
                return tmp;
            }
        }

        /// <summary>
        /// Starts from the elemental composition and returns null if the element has none, even
        /// when an isotope system exists. An isotope-specific composition is tried only when the
        /// element has a system and the project's mass list passes both system checks.
        /// </summary>
        public Composition GetIsotopeComposition(Isotope anElement, List<Isotope> ProjectMasses)
        { //If there is a Isotopic composition available, then use that. Otherwise, return the normal GetComposition
            Composition ThisEl = this.GetComposition(anElement.Symbol);
            if (ThisEl == null) { return null; }

            IsotopeSystem SysCheck = GetSystem(anElement.Symbol);
            if (SysCheck != null)
            {
                // Requires AreAllRequiredIsotopesInProject to be true and
                // AreExtraneousIsotopesPresentInTheProject to be false for the given project
                // masses. If either fails, the elemental composition is returned.
                if (SysCheck.AreAllRequiredIsotopesInProject(ProjectMasses) && SysCheck.AreExtraneousIsotopesPresentInTheProject(ProjectMasses) == false)
                {
                    // The system derives the composition from the elemental one and the isotope's
                    // mass number A. A null result falls through to the elemental value.
                    Composition AttemptIso = SysCheck.GetIsotopeComposition(ThisEl, anElement.A);
                    if (AttemptIso != null)
                    {
                        return AttemptIso; //Return the montopic isotope
                    }
                }
            }
            return ThisEl; //Return the elemental isotope
        }

        /// <summary>
        /// Goes through GetComposition, so a negative answer is cached too and stays false until
        /// ClearLookupCache runs.
        /// </summary>
        public bool IsCompositionDefined(ElementSymbol El)
        {
            Composition x = GetComposition(El);
            if (x == null) { return false; }
            return true;
        }

        /// <summary>
        /// Returns None when the element has no composition, Elemental when it has one but no
        /// isotope system or no abundance entry for this isotope, and Isotopic only when all three
        /// exist.
        /// </summary>
        public CompositionType CheckComp(Isotope anElement)
        {
            Composition Comp = GetComposition(anElement.Symbol);
            if (Comp == null) { return CompositionType.None; }
            IsotopeSystem Sys = GetSystem(anElement.Symbol);
            if (Sys == null) { return CompositionType.Elemental; }
            IsotopeAbundance Ab = Sys.GetAbundance(anElement);
            if (Ab == null) { return CompositionType.Elemental; }
            return CompositionType.Isotopic;
        }
        #endregion

        #region "Ratio Lookup"
        /// <summary>
        /// Runs the full GetRatio search, including the isotope-system, flipped and custom-symbol
        /// fallbacks, so a ratio stored only in reverse still counts as present.
        /// </summary>
        public bool ContainsRatio(IsotopeRatio aRatio)
        {
            if (GetRatio(aRatio) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches in order: the element's isotope system (same-element ratios only), an exact
        /// match in Ratios, a flipped match in Ratios, and finally a retry with the custom symbol
        /// names dropped. It returns the first hit or null.
        /// </summary>
        public Ratio GetRatio(IsotopeRatio aRatio)
        {
            // Only a ratio with the same element on both sides can belong to an isotope system.
            // The system is asked first, so its value wins over any loose copy in Ratios.
            if (aRatio.Mass1Symbol == aRatio.Mass2Symbol)
            { //This is to check if there is a system for this element...
                IsotopeSystem CheckSystem = GetSystem(aRatio.Mass1Symbol);
                if (CheckSystem != null)
                {
                    Ratio CheckResult = CheckSystem.GetRatio(aRatio);
                    if (CheckResult != null)
                    {
                        return CheckResult;
                    }
                }
            }

            // An exact match is returned through Clone rather than as the stored instance.
            foreach (Ratio r in this.Ratios)
            {
                if (r.MassRatio.Equals(aRatio))
                {
                    return r.Clone();
                }
            }

            // Only runs when no exact match exists. A stored B/A answers a request for A/B, and
            // Flip turns it into the orientation that was asked for.
            foreach (Ratio r in this.Ratios)
            {
                if (r.MassRatio.Equals(aRatio.Flip()))
                {
                    return r.Flip();
                }
            }
            // When either mass has a custom symbol name, the masses are rebuilt from only their
            // element symbol and mass number and the whole search runs once more. The single |
            // evaluates both checks.
            if (!string.IsNullOrEmpty(aRatio.Mass1.CustomSymbolName) | !string.IsNullOrEmpty(aRatio.Mass2.CustomSymbolName))
            { //Check without the custom symbols, if there was a custom symbol name.
                Isotope m1 = new Isotope(aRatio.Mass1.Symbol, (decimal)aRatio.Mass1.A);
                Isotope m2 = new Isotope(aRatio.Mass2.Symbol, (decimal)aRatio.Mass2.A);
                Ratio CheckResult = GetRatio(new IsotopeRatio(m1, m2));
                if (CheckResult != null)
                {
                    return CheckResult;
                }
            }
            return null; //Ratio not found.
        }

        /// <param name="MatchingRatios">Ratios to find</param>
        public List<Ratio> GetRatios(ElementSymbol Element, List<Ratio> MatchingRatios, out List<string> RatiosToBeLost)
        { //Returns all ratios that match a certain criteria, ie for a Uranium isotopic composition, return all ratios of a particular set. and tell us which ones would be lost.
            // Results holds entries from this SRM's Ratios, not the requested objects. Every
            // stored ratio that matches a requested one, directly or flipped, is included once,
            // and the second pass adds all other same-element ratios.
            List<Ratio> Results = new List<Ratio>();
            foreach (Ratio aRatio in MatchingRatios)
            {
                foreach (Ratio r in this.Ratios)
                {
                    if (r.MassRatio.Equals(aRatio.MassRatio))
                    {
                        // Copies the stored value into the requested ratio, so MatchingRatios is
                        // changed in place. AddSystem relies on this to carry existing values into
                        // the new system. In the flipped branch the value comes from the flipped
                        // copy, so it fits the requested orientation.
                        aRatio.PreciseRatio = r.PreciseRatio.Clone();
                        if (Results.Contains(r) == false)
                        {
                            Results.Add(r);
                        }
                    }
                    else if (r.Flip().MassRatio.Equals(aRatio.MassRatio))
                    {
                        aRatio.PreciseRatio = r.Flip().PreciseRatio.Clone();
                        if (Results.Contains(r) == false)
                        {
                            Results.Add(r);
                        }
                    }
                }
            }
            // Stored ratios that matched nothing but have Element on both sides are also returned,
            // and their MassRatioString values are listed as lost. Example: for element X with
            // request X1/X2 and stored X1/X2, X3/X2 and Y1/Y2, Results holds X1/X2 and X3/X2, the
            // lost list holds only X3/X2's string, and Y1/Y2 is left out.
            RatiosToBeLost = new List<string>();
            foreach (Ratio r in this.Ratios)
            {
                if (Results.Contains(r) == false)
                {
                    if (r.MassRatio.Mass1Symbol == Element & r.MassRatio.Mass2Symbol == Element)
                    {
                        RatiosToBeLost.Add(r.MassRatio.MassRatioString);
                        if (Results.Contains(r) == false)
                        {
                            Results.Add(r);
                        }
                    }
                }
            }
            return Results;
        }
        #endregion

        #region "Isotopic Composition Lookup"

        /// <summary>
        /// Gathers ratios from every isotope system in list order. With ShowAll false, a ratio is
        /// kept only when its numerator or denominator abundance is flagged Radiogenic.
        /// </summary>
        public List<Ratio> GetAllIsotopeSystemRatios(bool ShowAll)
        {
            List<Ratio> Results = new List<Ratio>();
            foreach (IsotopeSystem sys in this.IsotopeCompositions)
            {
                List<Ratio> SysRatios = sys.GetAllRatios();
                if (ShowAll == false)
                {
                    foreach (Ratio r in SysRatios)
                    {
                        // The single | evaluates both abundance lookups. A ratio is kept if either
                        // isotope is radiogenic, so a ratio with only its numerator flagged still
                        // appears.
                        if (sys.GetAbundance(r.MassRatio.Mass1).Radiogenic | sys.GetAbundance(r.MassRatio.Mass2).Radiogenic)
                        {
                            Results.Add(r);
                        }
                    }
                }
                else
                {
                    Results.AddRange(SysRatios);
                }
            }
            return Results;
        }

        /// <summary>
        /// Applies the same Radiogenic filter as the ratio version, but to each system's abundance
        /// entries. With ShowAll true, all entries are added in system order.
        /// </summary>
        public List<IsotopeAbundance> GetAllIsotopeSystemAbundances(bool ShowAll)
        {
            List<IsotopeAbundance> Results = new List<IsotopeAbundance>();
            foreach (IsotopeSystem sys in this.IsotopeCompositions)
            {
                if (ShowAll == false)
                {
                    foreach (IsotopeAbundance isob in sys.IsotopicComposition)
                    {
                        if (isob.Radiogenic)
                        {
                            Results.Add(isob);
                        }
                    }
                }
                else
                {
                    Results.AddRange(sys.IsotopicComposition);
                }
            }
            return Results;
        }

        public bool ContainsSystem(ElementSymbol Element)
        {
            if (this.GetSystem(Element) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Linear scan that returns the first system for the element. AddSystem keeps at most one
        /// system per element, so the first is the only one.
        /// </summary>
        public IsotopeSystem GetSystem(ElementSymbol Element)
        {
            foreach (IsotopeSystem sys in this.IsotopeCompositions)
            {
                if (sys.Element == Element)
                {
                    return sys;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns elements in the order of IsotopeCompositions, which AddSystem re-sorts after
        /// each addition.
        /// </summary>
        public List<ElementSymbol> GetDefinedSystems()
        {
            List<ElementSymbol> Results = new List<ElementSymbol>();

            foreach (IsotopeSystem sys in this.IsotopeCompositions)
            {
                Results.Add(sys.Element);
            }

            return Results;
        }

        /// <summary>
        /// Replaces any existing system for the element, then fills the new system's ratios from
        /// matching loose ratios and moves every same-element loose ratio out of Ratios. Each
        /// replacement and removal is written to the system log as a warning.
        /// </summary>
        public void AddSystem(IsotopeSystem NewSystem)
        {
            IsotopeSystem OldSystem = this.GetSystem(NewSystem.Element);
            if (OldSystem != null)
            {
                this.IsotopeCompositions.Remove(OldSystem);
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Removed pre-existing isotope system for element " + NewSystem.Element.ToString() + " from SRM \"" + this.UniqueName + "\"");
            }
            // The order matters. GetRatios must read Ratios before any are removed, and
            // SetComposition must run after GetRatios has written the stored values into
            // RequiredRatioSet.
            List<Ratio> RequiredRatioSet = NewSystem.GetAllRatios();
            List<string> junk = new List<string>();
            // This list holds both the ratios whose values were carried into the system and the
            // unmatched same-element ones, and all of them are removed from Ratios below. The out
            // list of names is not used here.
            List<Ratio> RatiosWeLostInnacurate = this.GetRatios(NewSystem.Element, RequiredRatioSet, out junk);
            NewSystem.SetComposition(RequiredRatioSet);
            foreach (Ratio r in RatiosWeLostInnacurate)
            {
                this.Ratios.Remove(r);
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Removing ratio " + r.MassRatio.MassRatioString + " from SRM \"" + this.UniqueName + "\" due to addition of " + NewSystem.Element.ToString() + " isotopic system composition.");
            }
            this.IsotopeCompositions.Add(NewSystem);
            // Sorting uses IsotopeSystem's own comparison and keeps GetDefinedSystems' output in
            // that order.
            this.IsotopeCompositions.Sort();
        }
        #endregion

        #region "Importers"
        /// <summary>
        /// Auto is replaced by content detection before dispatch. Content detection never returns
        /// Iolite_v4, so that format must be asked for explicitly. Passing Unknown reaches Import's
        /// final error.
        /// </summary>
        public enum ImportType
        {
            Unknown,
            Auto,
            GenericText,
            GeoReM,
            Iolite_v3,
            Iolite_v4,
            Glitter_Element,
            Glitter_Ratio,
        }

        /// <summary>
        /// Evaluates the content of the file to determine its import type from the first few lines.
        /// So this is a simpler solution than the multi-solveprocess for the ImportType.
        /// </summary>
        /// <param name="Lines">Lines of text. Only the first ~15 are used, but providing all of them can simplify some logic.</param>
        /// <returns>The format as determined by the content of the text file.</returns>
        public bool DetermineImportTypeFromContent(string[] Lines, out ImportType FileType, out string ErrorMessage)
        {
            // Tests run in order: GeoReM first line, the Iolite v3 seven-row header, the Glitter
            // element layout, the Glitter ratio layout, and otherwise GenericText. Only an empty
            // array returns false, so any non-empty input gets some type.
            ErrorMessage = "";
            FileType = ImportType.Unknown;
            if (Lines.Length == 0) { ErrorMessage = "File contains no data."; return false; }
            if (Lines[0].StartsWith("Our criteria for the \"GeoReM preferred values\""))
            {
                FileType = ImportType.GeoReM;
                return true;
            }
            // Each of the first seven rows must begin with its expected label. Only prefixes are
            // checked, so the values after the labels can be anything.
            if(Lines[0].StartsWith("Standard Name") && Lines[1].StartsWith("Data source") && Lines[2].StartsWith("Matrix") && Lines[3].StartsWith("Brief description") && Lines[4].StartsWith("Notes") && Lines[5].StartsWith("URL") && Lines[6].StartsWith("Parameter"))
            {
                FileType = ImportType.Iolite_v3;
                return true;
            }
            //Merged the Glitter_Element and Ratio, so they are examined for their content...
            int FirstLineCount = 10;
            // Only the first ten lines are examined, fewer when the file is shorter.
            if (Lines.Length < FirstLineCount) { FirstLineCount = Lines.Length; }
            bool GlitterElement = true;
            for (int i = 0; i < FirstLineCount; i++)
            {
                // Blank lines are skipped rather than failing the test, so a file whose first ten
                // lines are all blank is classed as a Glitter element file.
                if(string.IsNullOrEmpty(Lines[i]) == false & string.IsNullOrWhiteSpace(Lines[i]) == false)
                {
                    // Splits only on spaces, so a tab-separated line stays one token and fails.
                    // "Si 250000" passes: two tokens, a known element and a number.
                    string[] L = Lines[i].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (L.Length != 2)
                    {
                        GlitterElement = false;
                        break;
                    }
                    if(PeriodicTable.GetSymbolFromString(L[0]) == ElementSymbol.Empty)
                    {
                        GlitterElement = false;
                        break;
                    }
                    double junk;
                    if (Parsing.TryParseDouble(L[1], out junk) == false)
                    {
                        GlitterElement = false;
                        break;
                    }
                }
            }
            if (GlitterElement)
            {
                FileType = ImportType.Glitter_Element;
                return true;
            }
            // Uses the same ten-line window, but each non-blank line needs three space-separated
            // tokens: numerator isotope, denominator isotope and a number.
            FirstLineCount = 10;
            if (Lines.Length < FirstLineCount) { FirstLineCount = Lines.Length; }
            bool GlitterRatio = true;
            for (int i = 0; i < FirstLineCount; i++)
            {
                if (string.IsNullOrEmpty(Lines[i]) == false & string.IsNullOrWhiteSpace(Lines[i]) == false)
                {
                    string[] L = Lines[i].Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    if (L.Length != 3)
                    {
                        GlitterRatio = false;
                        break;
                    }
                    Isotope t1 = HeaderImporter.Process(L[0], HeaderImporterTypes.StandardElementMass);
                    if (t1 == null || t1.Symbol == ElementSymbol.Empty)
                    {
                        GlitterRatio = false;
                        break;
                    }
                    Isotope t2 = HeaderImporter.Process(L[1], HeaderImporterTypes.StandardElementMass);
                    if (t2 == null || t2.Symbol == ElementSymbol.Empty)
                    {
                        GlitterRatio = false;
                        break;
                    }
                    double junk;
                    if (Parsing.TryParseDouble(L[2], out junk) == false)
                    {
                        GlitterRatio = false;
                        break;
                    }
                }
            }
            if (GlitterRatio)
            {
                FileType = ImportType.Glitter_Ratio;
                return true;
            }
            // The fallback always succeeds. ImportFromGenericText then accepts only .txt or .csv
            // file names.
            FileType = ImportType.GenericText;
            return true;
        }

        /// <summary>
        /// Determines the style of the file import based on the file content, and executes the import.
        /// </summary>
        /// <param name="Filename">The file that contains the data to import.</param>
        /// <param name="ExpectedType">The expected style of the file import, or auto if the content should be tested.</param>
        /// <param name="ErrorMessage">Contains the error message, if the function returns False</param>
        public bool Import(string Filename, ImportType ExpectedType, out string ErrorMessage)
        {
            // Checks that the file exists, reads every line as UTF-8, resolves Auto through
            // content detection, then dispatches. Each parser gets the lines already read, except
            // GeoReM, which gets one joined string.
            if (File.Exists(Filename) == false) { ErrorMessage = "Unable to load file \"" + Filename + "\". File does not exist."; return false; }
            string[] Lines;
            try
            {
                Lines = File.ReadAllLines(Filename, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unable to read file \"" + Filename + "\". Error: " + ex.Message;
                return false;
            }
            if (ExpectedType == ImportType.Auto)
            {
                // Replaces ExpectedType with the detected type. Detection fails only on an empty
                // file, and then its message is returned.
                if(DetermineImportTypeFromContent(Lines, out ExpectedType, out ErrorMessage) == false) { return false; }
            }
            switch (ExpectedType)
            {
                case ImportType.GenericText:
                    return ImportFromGenericText(Filename, Lines, out ErrorMessage);
                case ImportType.GeoReM:
                    ErrorMessage = "";
                    // Lines are joined with Environment.NewLine because ImportFromGeoReM splits on
                    // that same separator. ErrorMessage stays empty even when that import returns
                    // false.
                    return ImportFromGeoReM(String.Join(Environment.NewLine, Lines));
                case ImportType.Iolite_v3:
                    return ImportFromIolite_v3(Filename, Lines, out ErrorMessage);
                case ImportType.Iolite_v4:
                    return ImportFromIolite_v4(Filename, Lines, out ErrorMessage);
                case ImportType.Glitter_Element:
                    return ImportFromGlitter_Element(Filename, Lines, out ErrorMessage);
                case ImportType.Glitter_Ratio:
                    return ImportFromGlitter_Ratio(Filename, Lines, out ErrorMessage);
            }
            // Reached for Unknown, the only value left without a case once Auto has been resolved.
            ErrorMessage = "Unable to import type: " + ExpectedType.ToString();
            return false;
        }

        /// <summary>
        /// Reads "symbol value" rows as concentrations in ppm and appends them to Compositions.
        /// Rows without exactly two tokens or whose first token is not an element are skipped
        /// silently. A bad number stops the import, but rows already added stay.
        /// </summary>
        public bool ImportFromGlitter_Element(string Filename, string[] Lines, out string ErrorMessage)
        {
            try
            {
                for (int i = 0; i <= Lines.GetUpperBound(0); i++)
                {
                    // Tabs become spaces before splitting, so here tab-separated rows are
                    // accepted, unlike in content detection.
                    string L = Lines[i].Trim().Replace("\t", " ");
                    if (!string.IsNullOrEmpty(L) && !string.IsNullOrWhiteSpace(L))
                    {
                        string[] items = L.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        if (items.Length == 2)
                        {
                            for (int j = 0; j < items.Length; j++)
                            {
                                items[j] = items[j].Trim();
                            }
                            if (PeriodicTable.GetSymbolFromString(items[0]) != ElementSymbol.Empty)
                            {
                                ElementSymbol El = PeriodicTable.GetSymbolFromString(items[0]);
                                double junk;
                                if (Parsing.TryParseDouble(items[1], out junk))
                                {
                                    Composition NewComposition = new Composition(El);
                                    // Multiplying by 0.0001 converts ppm to weight percent. For
                                    // example, 250000 ppm becomes 25 wt%.
                                    NewComposition.WeightPercent = new Value(junk * 0.0001);
                                    NewComposition.Comment = "Imported from Glitter file: " + Path.GetFileName(Filename);
                                    // Appended without checking for an existing composition for
                                    // the same element, so importing into a filled SRM can produce
                                    // duplicates.
                                    this.Compositions.Add(NewComposition);
                                }
                                else
                                {
                                    ErrorMessage = "Unable to parse concentration value \"" + items[1] + "\" as a number for element " + El.ToString() + ".";
                                    return false; // It was not a double.
                                }
                            }
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unexpected Glitter standard file format. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads "numerator denominator value" rows into new Ratio entries appended to Ratios. Rows
        /// with any other token count, or whose isotopes cannot be parsed, are skipped. An
        /// unparsable value stops the import and keeps the rows already added.
        /// </summary>
        public bool ImportFromGlitter_Ratio(string Filename, string[] Lines, out string ErrorMessage)
        {
            try
            {
                for (int i = 0; i <= Lines.GetUpperBound(0); i++)
                {
                    string L = Lines[i].Trim().Replace("\t", " ");
                    if (!string.IsNullOrEmpty(L) && !string.IsNullOrWhiteSpace(L))
                    {
                        string[] items = L.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        if (items.Length == 3)
                        {
                            for (int j = 0; j < items.Length; j++)
                            {
                                items[j] = items[j].Trim();
                            }
                            Isotope NUM = HeaderImporter.Process(items[0], HeaderImporterTypes.StandardElementMass);
                            if (NUM != null && NUM.Symbol != ElementSymbol.Empty)
                            {
                                Isotope DEN = HeaderImporter.Process(items[1], HeaderImporterTypes.StandardElementMass);
                                if (DEN != null && DEN.Symbol != ElementSymbol.Empty)
                                {
                                    // A denominator token of exactly "-" marks a row to skip. The
                                    // check comes after the denominator has already been parsed.
                                    if (items[1] != "-")
                                    {
                                        double junk;
                                        if (Parsing.TryParseDouble(items[2], out junk))
                                        {
                                            Ratio NewRatio = new Ratio(NUM, DEN, junk);
                                            NewRatio.Comment = "Imported from Glitter file: " + Path.GetFileName(Filename);
                                            this.Ratios.Add(NewRatio);
                                        }
                                        else
                                        {
                                            ErrorMessage = "Unable to parse ratio value \"" + items[2] + "\" as a number for ratio \"" + items[0] + " / " + items[1] + "\".";
                                            return false; // It was not a double.
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unexpected Glitter ratio standard file format. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Parses the whole file as one JSON object, sets the names and note, then turns each
        /// result into the age, an element concentration or a ratio. Any exception becomes a format
        /// error message.
        /// </summary>
        public bool ImportFromIolite_v4(string Filename, string[] Lines, out string ErrorMessage)
        {
            try
            {
                System.Web.Script.Serialization.JavaScriptSerializer j = new System.Web.Script.Serialization.JavaScriptSerializer();
                // Lines are joined with no separator, which JSON allows since line breaks between
                // tokens are only whitespace.
                Iolite4Json STD = j.Deserialize<Iolite4Json>(String.Join("", Lines));

                // Falls back to the file name without its extension when the JSON name is missing
                // or blank.
                if (string.IsNullOrEmpty(STD.Properties.Name) | string.IsNullOrWhiteSpace(STD.Properties.Name))
                {
                    this.UniqueName = Path.GetFileNameWithoutExtension(Filename);
                }
                else
                {
                    this.UniqueName = STD.Properties.Name;
                }
                this.LongName = this.UniqueName + " (Iolite Import)";

                // Each non-blank property is appended to the existing Note on its own line. A null
                // Note still works, because concatenation treats null as empty.
                if (!string.IsNullOrEmpty(STD.Properties.Matrix) & !string.IsNullOrWhiteSpace(STD.Properties.Matrix))
                {
                    Note += STD.Properties.Matrix + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD.Properties.DataSource) & !string.IsNullOrWhiteSpace(STD.Properties.DataSource))
                {
                    Note += STD.Properties.DataSource + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD.Properties.Description) & !string.IsNullOrWhiteSpace(STD.Properties.Description))
                {
                    Note += STD.Properties.Description + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD.Properties.URL) & !string.IsNullOrWhiteSpace(STD.Properties.URL))
                {
                    Note += STD.Properties.URL + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD.Properties.Notes) & !string.IsNullOrWhiteSpace(STD.Properties.Notes))
                {
                    Note += STD.Properties.Notes + Environment.NewLine;
                }
                // Trailing line breaks are trimmed before the import source line is added, so the
                // note ends with that line.
                Note = (Note ?? "").Trim();
                Note += "Imported From Iolite Standard File: " + Path.GetFileName(Filename);
                this.LastEdited = DateTime.UtcNow;
                foreach(Iolite4JsonResult R in STD.Results)
                {
                    // The result name "age" is matched ignoring case. Its value and optional
                    // uncertainty become Age before the units are checked.
                    if (R.Name.ToLowerInvariant() == "age")
                    {
                        if (R.ValueIsValid())
                        {
                            if (R.UncertaintyIsValid())
                            {
                                this.Age = new MathLib.Value(R.ValueAsDouble(), R.UncertaintyAsDouble());
                            }
                            else
                            {
                                this.Age = new MathLib.Value(R.ValueAsDouble());
                            }
                        }
                        // Units are lower-cased here, so "Ma" and "MA" both match. Ma is stored
                        // unchanged and Ga is multiplied by 1000: 1.5 Ga becomes 1500 Ma. Any
                        // other unit stops the import with an error.
                        switch (R.Units.ToLowerInvariant())
                        {
                            case "ma":
                                break;
                            case "ga":
                                this.Age.ScaleInPlace(1000);
                                break;
                            default:
                                ErrorMessage = "Unknown units for age entry \"" + R.Units + "\". Expected \"Ma\" or \"Ga\".";
                                return false;
                        }
                    }
                    else if (PeriodicTable.GetSymbolFromString(R.Name) != ElementSymbol.Empty)
                    {
                        ElementSymbol El = PeriodicTable.GetSymbolFromString(R.Name);
                        if (R.ValueIsValid())
                        {
                            Composition C = new Composition(El);
                            C.Comment = "Imported from Iolite file: " + Path.GetFileName(Filename);
                            if (R.UncertaintyIsValid())
                            {
                                C.WeightPercent = new Value(R.ValueAsDouble(), R.UncertaintyAsDouble());
                            }
                            else
                            {
                                C.WeightPercent = new Value(R.ValueAsDouble());
                            }
                            // Units here are compared exactly as written, without lower-casing.
                            // Both conversions lead to weight percent: 500 ppb times 1e-7 gives
                            // 5e-5 wt%, and 250 ppm times 0.0001 gives 0.025 wt%.
                            switch (R.Units)
                            {
                                case "%":
                                case "wtpc":
                                    break;
                                case "ppb":
                                case "pg/g":
                                    C.WeightPercent.ScaleInPlace(1e-7);
                                    break;
                                case "ppm":
                                case "ug/g":
                                    C.WeightPercent.ScaleInPlace(0.0001);
                                    break;
                                default:
                                    ErrorMessage = "Unknown units for concentration entry \"" + R.Units + "\" for element " + El.ToString() + ". Expected \"PPM\" or \"WTPC\".";
                                    return false;
                            }
                            this.Compositions.Add(C);
                        }
                    }
                    else if (R.Name.Contains("/"))
                    {
                        if (R.ValueIsValid())
                        {
                            string[] TmpFormula = R.Name.Trim(new char[] { '[', ']' }).Split(new string[] { "/" }, StringSplitOptions.None);
                            if (TmpFormula.Length != 2)
                            {
                                ErrorMessage = "Unable to separate ratio description \"" + R.Name + "\" into two parts.";
                                return false;
                            }
                            Isotope NUM = HeaderImporter.Process(TmpFormula[0].Trim(), HeaderImporterTypes.StandardElementMass);
                            if (NUM != null && NUM.Symbol != ElementSymbol.Empty)
                            {
                                Isotope DEN = HeaderImporter.Process(TmpFormula[1].Trim(), HeaderImporterTypes.StandardElementMass);
                                if (DEN != null && DEN.Symbol != ElementSymbol.Empty)
                                {

                                    Ratio NewRatio = new Ratio(NUM, DEN);
                                    NewRatio.Comment = "Imported From: " + Path.GetFileName(Filename);
                                    if (R.UncertaintyIsValid())
                                    {
                                        NewRatio.PreciseRatio = new Value(R.ValueAsDouble(), R.UncertaintyAsDouble());
                                    }
                                    else
                                    {
                                        NewRatio.PreciseRatio = new Value(R.ValueAsDouble());
                                    }
                                    this.Ratios.Add(NewRatio);
                                }
                            }
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unexpected Iolite standard file format. " + ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Reads the fixed Iolite v3 layout: six labelled header rows, a column-header row, then
        /// tab-separated data rows. Age, element and ratio rows are told apart by their first cell.
        /// </summary>
        public bool ImportFromIolite_v3(string Filename, string[] Lines, out string ErrorMessage)
        {
            try
            {
                string HdrLabel = "Standard Name";
                // Each header row's label is removed by its length, so only the text after it is
                // kept. Lines[6] is the column-header row and is never read.
                string STD_Name = Lines[0].Substring(HdrLabel.Length).Trim();
                HdrLabel = "Data source";
                string STD_DataSource = Lines[1].Substring(HdrLabel.Length).Trim();
                HdrLabel = "Matrix";
                string STD_Matrix = Lines[2].Substring(HdrLabel.Length).Trim();
                HdrLabel = "Brief description";
                string STD_BriefDescription = Lines[3].Substring(HdrLabel.Length).Trim();
                HdrLabel = "Notes";
                string STD_Note = Lines[4].Substring(HdrLabel.Length).Trim();
                HdrLabel = "URL";
                string STD_URL = Lines[5].Substring(HdrLabel.Length).Trim();
                // A blank standard name is the only header error. The other header fields are
                // optional.
                if (string.IsNullOrEmpty(STD_Name) | string.IsNullOrWhiteSpace(STD_Name))
                {
                    ErrorMessage = "Standard name (first row in Iolite SRM file) cannot be empty.";
                    return false;
                }
                this.UniqueName = STD_Name;
                this.LongName = STD_Name + " (Iolite Import)";

                if (!string.IsNullOrEmpty(STD_Matrix) & !string.IsNullOrWhiteSpace(STD_Matrix))
                {
                    Note += STD_Matrix + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD_DataSource) & !string.IsNullOrWhiteSpace(STD_DataSource))
                {
                    Note += STD_DataSource + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD_BriefDescription) & !string.IsNullOrWhiteSpace(STD_BriefDescription))
                {
                    Note += STD_BriefDescription + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD_Note) & !string.IsNullOrWhiteSpace(STD_Note))
                {
                    Note += STD_Note + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(STD_URL) & !string.IsNullOrWhiteSpace(STD_URL))
                {
                    Note += STD_URL + Environment.NewLine;
                }
                Note = (Note ?? "").Trim();
                Note += "Imported From Iolite Standard File: " + Path.GetFileName(Filename);
                this.LastEdited = DateTime.UtcNow;
                // Data rows start at index 7, right after the column-header row.
                for (int i = 7; i <= Lines.GetUpperBound(0); i++)
                {
                    string L = Lines[i].Trim();
                    if (!string.IsNullOrEmpty(L) && !string.IsNullOrWhiteSpace(L))
                    {
                        // Empty cells are dropped when splitting on tabs, so a blank cell moves
                        // every later cell one column to the left.
                        string[] items = L.Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int j = 0; j < items.Length; j++)
                        {
                            items[j] = items[j].Trim();
                        }
                        // Age rows hold units in the second cell, the value in the third and an
                        // optional uncertainty in the fourth. A value of "-" skips the row.
                        if (items[0] == "Age")
                        {
                            if (items[2] == "-") { continue; }
                            double junk;
                            if (Parsing.TryParseDouble(items[2], out junk))
                            {
                                this.Age = new Value(junk);
                                double junk2;
                                if (items.Length > 3 && Parsing.TryParseDouble(items[3], out junk2))
                                {
                                    this.Age.Error = new Error(junk2);
                                }
                                switch (items[1].ToLowerInvariant())
                                {
                                    case "ma":
                                        break;
                                    case "ga":
                                        this.Age.ScaleInPlace(1000);
                                        break;
                                    default:
                                        ErrorMessage = "Unknown units for age entry \"" + items[1] + "\". Expected \"Ma\" or \"Ga\".";
                                        return false;
                                }
                            }
                            else
                            {
                                ErrorMessage = "Unable to parse age value \"" + items[2] + "\" as a number.";
                                return false; // It was not a double.
                            }
                        }
                        else if (PeriodicTable.GetSymbolFromString(items[0]) != ElementSymbol.Empty)
                        {
                            ElementSymbol El = PeriodicTable.GetSymbolFromString(items[0]);
                            if (items[2] == "-") { continue; } //Skip any missing values...
                            double junk;
                            if (Parsing.TryParseDouble(items[2], out junk))
                            {
                                Composition C = new Composition(El);
                                C.WeightPercent = new Value(junk);
                                C.Comment = "Imported from Iolite file: " + Path.GetFileName(Filename);
                                // The uncertainty is attached before the unit switch, so
                                // ScaleInPlace sees the value together with its error.
                                if (items.Length > 3)
                                { //There is an error term
                                    double Uncert = 0.0;
                                    if (Parsing.TryParseDouble(items[3], out Uncert))
                                    {
                                        C.WeightPercent.Error = new Error(Uncert);
                                    }
                                }
                                // Units are lower-cased here, so "PPM" and "ppm" both match, and
                                // the same conversions to weight percent as in the JSON import
                                // apply.
                                switch (items[1].ToLowerInvariant())
                                {
                                    case "%":
                                    case "wtpc":
                                        break;
                                    case "ppb":
                                    case "pg/g":
                                        C.WeightPercent.ScaleInPlace(1e-7);
                                        break;
                                    case "ppm":
                                    case "ug/g":
                                        C.WeightPercent.ScaleInPlace(0.0001);
                                        break;
                                    default:
                                        ErrorMessage = "Unknown units for concentration entry \"" + items[1] + "\" for element " + El.ToString() + ". Expected \"PPM\" or \"WTPC\".";
                                        return false;
                                }
                                this.Compositions.Add(C);
                            }
                            else
                            {
                                ErrorMessage = "Unable to parse concentration value \"" + items[2] + "\" as a number for element " + El.ToString() + ".";
                                return false; // It was not a double.
                            }
                        }
                        else
                        {
                            // Ratio rows put the value in the second cell and the uncertainty in
                            // the third, one column earlier than age and element rows, because
                            // they have no units cell.
                            if (items[0].Contains("/"))
                            {
                                string[] TmpFormula = items[0].Trim(new char[] { '[', ']' }).Split(new string[] { "/" }, StringSplitOptions.None);
                                if (TmpFormula.Length != 2)
                                {
                                    ErrorMessage = "Unable to separate ratio description \"" + items[0] + "\" into two parts.";
                                    return false;
                                }
                                Isotope NUM = HeaderImporter.Process(TmpFormula[0].Trim(), HeaderImporterTypes.StandardElementMass);
                                if (NUM != null && NUM.Symbol != ElementSymbol.Empty)
                                {
                                    Isotope DEN = HeaderImporter.Process(TmpFormula[1].Trim(), HeaderImporterTypes.StandardElementMass);
                                    if (DEN != null && DEN.Symbol != ElementSymbol.Empty)
                                    {
                                        if (items[1] != "-")
                                        {
                                            double junk;
                                            if (Parsing.TryParseDouble(items[1], out junk))
                                            {
                                                Ratio NewRatio = new Ratio(NUM, DEN, junk);
                                                NewRatio.Comment = "Imported From: " + Path.GetFileName(Filename);
                                                if (items.Length > 2)
                                                { //Then there was an uncertainty as well.
                                                    double Uncert = 0.0;
                                                    if (Parsing.TryParseDouble(items[2], out Uncert))
                                                    {
                                                        NewRatio.PreciseRatio.Error = new Error(Uncert);
                                                    }
                                                }
                                                this.Ratios.Add(NewRatio);
                                            }
                                            else
                                            {
                                                ErrorMessage = "Unable to parse ratio value \"" + items[1] + "\" as a number for ratio \"" + items[0] + "\".";
                                                return false; // It was not a double.
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = "Unexpected Iolite standard file format. " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads rows of an element (atomic number or symbol) followed by numbers, and collects
        /// them into a new composition list. If any rows are found, that list replaces
        /// Compositions. Nothing is changed when no usable row is found.
        /// </summary>
        public bool ImportFromGenericText(string Filename, string[] Lines, out string ErrorMessage)
        {
            List<Composition> UpdatedComps = new List<Composition>();
            string Delimiter = "";
            string ext = Path.GetExtension(Filename);

            // The extension is compared ignoring case and chooses the delimiter: tab for .txt,
            // comma for .csv. Any other extension is rejected before the lines are read.
            if (ext.ToLowerInvariant() == ".txt")
            {
                Delimiter = "\t";
            }
            else if (ext.ToLowerInvariant() == ".csv")
            {
                Delimiter = ",";
            }
            else
            {
                ErrorMessage = "Expected extensions .txt or .csv for generic text import. Extension determines delimiter.";
                return false;
            }
            // Lines may be null when this is called directly, so the file is read here with
            // File.ReadAllLines' own encoding detection.
            if (Lines == null)
            {
                try
                {
                    Lines = File.ReadAllLines(Filename);
                }
                catch (Exception ex)
                {
                    ErrorMessage = "Unable to read file \"" + Filename + "\". Error: " + ex.Message;
                    return false;
                }
            }
            for (int i = 0; i <= Lines.GetUpperBound(0); i++)
            {
                string L = Lines[i].Trim();
                if (!string.IsNullOrEmpty(L) && !string.IsNullOrWhiteSpace(L))
                {
                    string[] items = L.Split(new string[] { Delimiter }, StringSplitOptions.None);
                    for (int j = 0; j < items.Length; j++)
                    {
                        items[j] = items[j].Trim();
                    }
                    // The first cell is read first as an atomic number, then as an element symbol.
                    // The row is used only when the result is positive.
                    int El = 0; //Element variable now, that it is not being used
                    if (Parsing.TryParseInt(items[0], out El) == false)
                    {
                        El = PeriodicTable.GetZFromSymbol(PeriodicTable.GetSymbolFromString(items[0]));
                    }
                    if (El > 0)
                    {
                        // Every later cell that parses as a number is collected, and text cells
                        // are skipped. The first number is the value, the second the uncertainty,
                        // and any extras are ignored. "Fe,5.2,0.1,note" gives 5.2 ± 0.1, and
                        // "Fe,5.2" gives 5.2 with zero error.
                        List<double> numbers = new List<double>();
                        for (int j = 1; j < items.Length; j++)
                        {
                            double Junk;
                            if (Parsing.TryParseDouble(items[j], out Junk))
                            {
                                numbers.Add(Junk);
                            }
                        }
                        Value NewValue = null;
                        if (numbers.Count == 1)
                        {
                            NewValue = new Value();
                            NewValue.Set(numbers[0], 0);
                        }
                        else if (numbers.Count >= 2)
                        {
                            NewValue = new Value();
                            NewValue.Set(numbers[0], numbers[1]);
                        }
                        // Rows with no numbers, or with a value of exactly zero, add nothing.
                        if (NewValue != null && NewValue.Number != 0)
                        {
                            Composition Com = new Composition(El);
                            Com.WeightPercent = NewValue;
                            Com.Comment = "Imported From: " + Path.GetFileName(Filename);
                            UpdatedComps.Add(Com);
                        }
                    }
                }
            }
            if (UpdatedComps.Count > 0)
            {
                // If the values add up to more than 100 they are taken to be ppm and divided by
                // 1e4. For example, Si 250000 and Al 80000 sum to 330000, so they become 25 and 8
                // wt%. Values already in weight percent that add up to more than 100 would be
                // divided too.
                double Sum = 0;
                foreach (Composition c in UpdatedComps) { Sum += c.WeightPercent.Number; }
                if (Sum > 100)
                {//Value looks to be in ppm, not wtpc.
                    foreach (Composition c in UpdatedComps)
                    {
                        c.WeightPercent.Number = c.WeightPercent.Number / 1e4;
                        c.WeightPercent.Error.PositiveError = c.WeightPercent.Error.PositiveError / 1e4;
                        c.WeightPercent.Error.NegativeError = c.WeightPercent.Error.NegativeError / 1e4;
                    }
                }
                // Note is overwritten rather than appended to, and Compositions is replaced as a
                // whole, so the cache is cleared afterwards.
                this.Note = "Imported From: " + Path.GetFileName(Filename);
                this.LastEdited = DateTime.UtcNow;
                this.Compositions.Clear();
                this.Compositions.AddRange(UpdatedComps);
                this.ClearLookupCache();
                ErrorMessage = "";
                return true;
            }
            else
            {
                ErrorMessage = "File contained no concentration data.";
                return false;
            }
        }

        /// <summary>
        /// Splits the exported text into a header block, a data table and a footer block. It builds
        /// element compositions from element and compound rows and ratios from "/" names. If
        /// anything was found, it replaces Compositions, Ratios and Note; otherwise it changes
        /// nothing.
        /// </summary>
        public bool ImportFromGeoReM(string FileContents)
        {

            List<Composition> UpdatedComps = new List<Composition>();
            List<Ratio> UpdatedRatios = new List<Ratio>();
            FileContents = FileContents.Replace("�g/g", "µg/g"); //For some reason, there was an encoding misread.
            // Splits on Environment.NewLine with empty entries removed. Import joins the lines
            // with that same separator, so the round trip keeps every non-empty line.
            string[] FileLines = FileContents.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            string Header = "";
            string Footer = "";
            bool HdrFlag = true;
            // The header runs until a line starts with the "Item" column-header text, and the
            // footer starts at the first line that begins with the download text. The
            // column-header line enters the data branch but adds nothing unless its value cell
            // parses as a number.
            string ColnHeaders = "\"Item\",";
            bool FtrFlag = false;
            string FtrCompare = "Download from GeoReM";
            string Delimiter = ",";
            char[] ItemsToTrim = new char[] { '"', '\'', ' ' };
            for (int i = 0; i <= FileLines.GetUpperBound(0); i++)
            {
                string L = FileLines[i].Trim();
                if (!string.IsNullOrEmpty(L) && !string.IsNullOrWhiteSpace(L))
                {
                    if (L.StartsWith(ColnHeaders))
                    {
                        HdrFlag = false; //We are not in the header portion of the file anymore
                    }
                    else if (L.StartsWith(FtrCompare))
                    {
                        FtrFlag = true;
                    }
                    if (HdrFlag)
                    {
                        Header = Header + L + Environment.NewLine;
                    }
                    else if (FtrFlag)
                    {
                        Footer = Footer + L + Environment.NewLine;
                    }
                    else
                    {
                        string[] items = L.Split(new string[] { Delimiter }, StringSplitOptions.None);
                        // Data columns used: 0 name, 2 value, 3 uncertainty, 4 uncertainty type, 5
                        // unit. Rows with fewer than six cells, or whose value does not parse, are
                        // ignored.
                        if (items.Length >= 6)
                        {
                            string Name = items[0].Trim(ItemsToTrim);
                            string value = items[2].Trim(ItemsToTrim);
                            string unc = items[3].Trim(ItemsToTrim);
                            string uncType = items[4].Trim(ItemsToTrim);
                            string conUnit = items[5].Trim(ItemsToTrim);
                            double valueNum = double.NaN;
                            if (Parsing.TryParseDouble(value, out valueNum))
                            {
                                double uncNum = double.NaN;
                                // The success of the uncertainty parse is not checked, so rows go
                                // ahead whether or not an uncertainty was read.
                                Parsing.TryParseDouble(unc, out uncNum);
                                int El = PeriodicTable.GetZFromSymbol(PeriodicTable.GetSymbolFromString(Name));
                                if (El > 0)
                                {
                                    bool Match = false;
                                    // Only the first row for each element is used. Later rows for
                                    // the same element, including values derived from compounds
                                    // further down, are skipped.
                                    foreach (Composition c in UpdatedComps)
                                    {
                                        if (c.Element.Z == El) { Match = true; break; }
                                    }
                                    if (Match == false)
                                    {
                                        Composition tmpComp = new Composition(El);
                                        // Mass-per-mass units fill PPM, percent units fill
                                        // WeightPercent, and any other unit uses continue to skip
                                        // the whole row.
                                        switch (conUnit)
                                        {
                                            case "µg/g":
                                                tmpComp.PPM = new Value(valueNum, uncNum);
                                                break;
                                            case "%m/m":
                                                tmpComp.WeightPercent = new Value(valueNum, uncNum);
                                                break;
                                            default:
                                                continue;
                                        }
                                        tmpComp.Comment = "Uncertainty: " + uncType + ", Imported from GeoReM on " + DateTime.Now.ToString("yyyy-MM-dd");
                                        UpdatedComps.Add(tmpComp);
                                    }
                                }
                                else
                                {
                                    //Maybe it was a compound?
                                    var Fx = new ChemicalFormula();
                                    // A name that is not a single element is parsed as a chemical
                                    // formula. Only formulas with more than one component are
                                    // treated as compounds.
                                    Fx.FromString(Name, false);
                                    if (Fx.Components.Count > 1)
                                    {
                                        double MW = (double)Fx.ExactMass;
                                        foreach (ChemicalFormulaComponent CFC in Fx.Components)
                                        {
                                            // Oxygen is never added from a compound. Each other
                                            // element gets the compound value times its share of
                                            // the formula's exact mass. If an element makes up
                                            // half the formula mass and the compound is 10 %m/m,
                                            // the element gets 5 %m/m, and the uncertainty is
                                            // scaled the same way.
                                            if (CFC.Element.Symbol != ElementSymbol.O) //Exclude Oxygen
                                            {
                                                bool Match = false;
                                                foreach (Composition c in UpdatedComps)
                                                {
                                                    if (c.Element.Symbol == CFC.Element.Symbol) { Match = true; break; }
                                                }
                                                if (Match == false)
                                                {
                                                    double ValueScaled = (double)CFC.ExactMass / MW * valueNum;
                                                    double UncScaled = (double)CFC.ExactMass / MW * uncNum;
                                                    //This component is not represented yet, so lets add it.
                                                    Composition tmpComp = new Composition(CFC.Element.Z);
                                                    switch (conUnit)
                                                    {
                                                        case "µg/g":
                                                            tmpComp.PPM = new Value(ValueScaled, UncScaled);
                                                            break;
                                                        case "%m/m":
                                                            tmpComp.WeightPercent = new Value(ValueScaled, UncScaled);
                                                            break;
                                                        default:
                                                            // Inside the component loop, continue skips only
                                                            // this component, so the other components of the
                                                            // same compound are still considered.
                                                            continue;
                                                    }
                                                    tmpComp.Comment = "From Compound: " + Name + ", Uncertainty: " + uncType + ", Imported from GeoReM on " + DateTime.Now.ToString("yyyy-MM-dd");
                                                    UpdatedComps.Add(tmpComp);
                                                }
                                            }
                                        }
                                    }
                                    // Names containing one "/" are read as ratios with each side
                                    // written mass first, then element. The value and uncertainty
                                    // go into the ratio's PreciseRatio.
                                    if (Name.Contains('/'))
                                    {
                                        string[] TmpRatio = Name.Split('/');
                                        if (TmpRatio.Length == 2)
                                        {
                                            string NumFld = TmpRatio[0];
                                            string DenFld = TmpRatio[1];
                                            Isotope NUM = HeaderImporter.StandardElementMassStringSplit(NumFld, HeaderMassElementOrder.MassElement);
                                            Isotope DEN = HeaderImporter.StandardElementMassStringSplit(DenFld, HeaderMassElementOrder.MassElement);
                                            if (NUM != null && DEN != null && NUM.Symbol != ElementSymbol.Empty && DEN.Symbol != ElementSymbol.Empty)
                                            {
                                                Ratio tmpRatio = new Ratio(NUM, DEN);
                                                tmpRatio.PreciseRatio = new Value(valueNum, uncNum);
                                                tmpRatio.Comment = "Ratio: " + Name + ", Uncertainty: " + uncType + ", Imported from GeoReM on " + DateTime.Now.ToString("yyyy-MM-dd");
                                                UpdatedRatios.Add(tmpRatio);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The single | evaluates both counts. If either list has entries, both collections are
            // replaced, so a file with only ratios still clears the existing compositions.
            if (UpdatedComps.Count > 0 | UpdatedRatios.Count > 0)
            {
                this.Compositions.Clear();
                this.Compositions.AddRange(UpdatedComps);
                this.ClearLookupCache();
                this.Ratios.Clear();
                this.Ratios.AddRange(UpdatedRatios);
                this.Note = Header + Footer;
                this.LastEdited = DateTime.UtcNow;
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region "Sorting functions"
        /// <summary>
        /// Compares UniqueName with string.CompareTo, which follows the current culture's ordering
        /// rules. Sorting lists of SRMs uses this order.
        /// </summary>
        public int CompareTo(SRM OtherValue)
        {
            return this.UniqueName.CompareTo(OtherValue.UniqueName);
        }
        #endregion

    }
}
