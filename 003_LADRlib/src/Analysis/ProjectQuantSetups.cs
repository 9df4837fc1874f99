using System.Collections.Generic;
using LADRlib.Chem;
using static LADRlib.Misc.Logic;
using MathNet.Numerics;

namespace LADRlib.Analysis
{
    [System.Serializable]
    public class ProjectQuantSetups
    {
        public List<QuantSetup> QuantSetups = new List<QuantSetup>();
        private readonly object LockingObject = new object();
        /// <summary>
        /// Maps TransformName keys (lower-case, trimmed) to setups found by GetByName. Entries go
        /// stale on direct edits to QuantSetups or UniqueName, so renames and removals in this
        /// class clear or prune it.
        /// </summary>
        private Dictionary<string, QuantSetup> _Cache_QuantSetupLookup = new Dictionary<string, QuantSetup>();

        /// <summary>
        /// Copied by Clone; nothing else in this class reads it.
        /// </summary>
        private bool NoCalibrationsWithoutQuantSetups = true;

        public ProjectQuantSetups()
        {
        }

        /// <summary>
        /// Deep-copies each setup but not the lookup cache, so the copy starts with an empty cache
        /// and fills it on first lookup.
        /// </summary>
        public ProjectQuantSetups Clone()
        {
            lock (LockingObject)
            {
                ProjectQuantSetups C = new ProjectQuantSetups();
                C.NoCalibrationsWithoutQuantSetups = this.NoCalibrationsWithoutQuantSetups;
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    C.QuantSetups.Add(QS.Clone());
                }

                return C;
            }
        }

        /// <summary>
        /// Checks to see if any of our quant setups has a downhole option enabled
        /// </summary>
        public bool AnyDownHole()
        {
            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.AnyDownHoleFractionationCorrection())
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Checks to see if any of our quant setups has quant trace elements enabled
        /// </summary>
        public bool AnyQuantTraceElements()
        {
            lock (LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.EnableTraceElementQuant)
                        return true;
                }

                return false;
            }
        }

        public bool AnyUPbDating()
        {
            lock (LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.EnableUPbDating)
                        return true;
                }

                return false;
            }
        }

        public bool AnyCommonLead()
        {
            lock (LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.EnableUPbDating && QS.UPbDatingOptions.CommonLead.AnyCommonLeadRemoval())
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Checks to see if any of our quant setups has quant ratios enabled
        /// </summary>
        public bool AnyQuantRatios()
        {
            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.EnableQuantRatios)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false when there are no setups.
        /// </summary>
        public bool AnyIsAStoichCompoundComponent(Isotope aMass)
        {
            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.IsAStoichCompoundComponent(aMass))
                        return true;
                }

                return false;
            }
        }

        public bool AnyIsAStoichCompound(Isotope aMass)
        {
            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.IsAStoichCompound(aMass))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true when there are no setups, because no setup fails the test.
        /// </summary>
        public bool AllIsAStoichCompoundComponent(Isotope aMass)
        {
            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (!QS.IsAStoichCompoundComponent(aMass))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns true on an empty collection, as in AllIsAStoichCompoundComponent.
        /// </summary>
        public bool AllIsAStoichCompound(Isotope aMass)
        {
            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (!QS.IsAStoichCompound(aMass))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets all of our QuantSetups that quantify the provided mass
        /// </summary>
        public List<QuantSetup> GetAllByTraceElementMass(Isotope aMass)
        {
            // Runs without taking LockingObject, unlike most readers here.
            List<QuantSetup> pte = new List<QuantSetup>();

            foreach (QuantSetup QS in QuantSetups)
            {
                if (!QS.EnableTraceElementQuant)
                    continue;
                if (QS.IsMassDefined(aMass))
                    pte.Add(QS);
            }

            return pte;
        }

        /// <summary>
        /// Gets all of our QuantSetups that quantify AND of the provided list or OR of the provided list
        /// depending on the operator we are passed.
        /// </summary>
        public List<QuantSetup> GetAllByTraceElementMass(List<Isotope> Masses, Operator Operator)
        {
            // A null list gives an empty result.
            List<QuantSetup> pte = new List<QuantSetup>();

            if (Masses == null)
                return pte;

            foreach (QuantSetup QS in QuantSetups)
            {
                if (!QS.EnableTraceElementQuant)
                    continue;
                // With an empty Masses list, allDefined stays true and anyDefined stays false, so
                // AND matches every trace-enabled setup and OR matches none.
                bool allDefined = true;
                bool anyDefined = false;
                foreach (Isotope Mass in Masses)
                {
                    if (!QS.IsMassDefined(Mass))
                        allDefined = false;
                    else
                        anyDefined = true;
                }

                bool result = false;
                // Any Operator value other than AND or OR leaves result false and adds nothing.
                switch (Operator)
                {
                    case Operator.AND:
                        result = allDefined;
                        break;
                    case Operator.OR:
                        result = anyDefined;
                        break;
                }

                if (result)
                    pte.Add(QS);
            }

            return pte;
        }

        /// <summary>
        /// Gets all unighe quantified masses across all quant setups
        /// </summary>
        public List<Isotope> GetAllTraceElementMasses()
        {
            // Contains is a linear scan, so gathering is quadratic in the number of distinct
            // masses. Sort relies on Isotope's default comparer.
            List<Isotope> MassList = new List<Isotope>();

            foreach (QuantSetup QS in QuantSetups)
            {
                if (!QS.EnableTraceElementQuant)
                    continue;
                foreach (QuantSetupUnit Unit in QS.QuantSetups)
                {
                    if (!MassList.Contains(Unit.Mass))
                        MassList.Add(Unit.Mass);
                }
            }


            MassList.Sort();
            return MassList;
        }

        /// <summary>
        /// Gets all unique internal standards across all quant setups
        /// </summary>
        public List<Isotope> GetAllInternalStandards()
        {
            // Same gathering as GetAllTraceElementMasses, but for each unit's InternalStandard.
            // Setups with trace quant disabled are skipped.
            List<Isotope> MassList = new List<Isotope>();

            foreach (QuantSetup QS in QuantSetups)
            {
                if (!QS.EnableTraceElementQuant)
                    continue;
                foreach (QuantSetupUnit Unit in QS.QuantSetups)
                {
                    if (!MassList.Contains(Unit.InternalStandard))
                        MassList.Add(Unit.InternalStandard);
                }
            }


            MassList.Sort();
            return MassList;
        }

        public List<RadiogenicDating.RadiogenicRatio> GetAllUPbRatios()
        {
            lock (this.LockingObject)
            {
                List<RadiogenicDating.RadiogenicRatio> ratioslist = new List<RadiogenicDating.RadiogenicRatio>();

                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.EnableUPbDating)
                    {
                        foreach (RadiogenicDating.RadiogenicRatio R in QS.UPbDatingOptions.GetRatiosToQuantify())
                        {
                            // Contains compares against the clones already added, so duplicates
                            // are found by the ratio's own equality. Callers get copies, not the
                            // setups' own ratio objects.
                            if (!ratioslist.Contains(R))
                                ratioslist.Add(R.Clone());
                        }
                    }
                }

                ratioslist.Sort();

                return ratioslist;
            }
        }

        public List<string> GetAllCalibrationSRMs()
        {
            lock (this.LockingObject)
            {
                // Keeps first-seen order with duplicates dropped; unlike the ratio lists, this one
                // is not sorted.
                List<string> R = new List<string>();

                foreach (QuantSetup QS in this.QuantSetups)
                {
                    foreach (string s in QS.GetAllCalibrationRMs())
                    {
                        if (!R.Contains(s))
                            R.Add(s);
                    }
                }

                return R;
            }
        }

        public List<string> GetAllSecondaryRMs()
        {
            lock (this.LockingObject)
            {
                List<string> R = new List<string>();

                foreach (QuantSetup QS in this.QuantSetups)
                {
                    foreach (string s in QS.GetAllSecondaryRMs())
                    {
                        if (!R.Contains(s))
                            R.Add(s);
                    }
                }

                return R;
            }
        }

        public List<QuantifiedRatio> GetAllQuantRatios()
        {
            lock (this.LockingObject)
            {
                // Ratios are cloned so the returned list can be changed without touching any
                // setup.
                List<QuantifiedRatio> ratioslist = new List<QuantifiedRatio>();

                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (QS.EnableQuantRatios)
                    {
                        foreach (QuantifiedRatio R in QS.RatiosToQuantify.Ratios)
                        {
                            if (!ratioslist.Contains(R))
                                ratioslist.Add(R.Clone());
                        }
                    }
                }

                ratioslist.Sort();

                return ratioslist;
            }
        }

        public bool AnyStoichCompounds()
        {
            // Does not take LockingObject, unlike the other Any* checks.
            foreach (QuantSetup QS in this.QuantSetups)
            {
                if (QS.AnyStoichCompounds())
                    return true;
            }

            return false;
        }

        public List<ChemicalFormula> GetAllStoichCompounds()
        {
            lock (this.LockingObject)
            {
                List<ChemicalFormula> formulalist = new List<ChemicalFormula>();

                foreach (QuantSetup QS in this.QuantSetups)
                {
                    foreach (ChemicalFormula F in QS.GetAllStoichCompounds())
                    {
                        if (!formulalist.Contains(F))
                            formulalist.Add(F);
                    }
                }

                formulalist.Sort();
                return formulalist;
            }
        }

        public List<ElementSymbol> GetAllStoichCompoundElements()
        {
            lock (this.LockingObject)
            {
                List<ElementSymbol> elementlist = new List<ElementSymbol>();

                foreach (QuantSetup QS in this.QuantSetups)
                {
                    foreach (ElementSymbol E in QS.GetAllStoichCompoundElements())
                    {
                        if (!elementlist.Contains(E))
                            elementlist.Add(E);
                    }
                }

                elementlist.Sort();
                return elementlist;
            }
        }

        public void SetAllStoichEffectiveNames()
        {
            lock (LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    QS.SetStoichFormulaEffectiveNames();
                }
            }
        }

        // This needs to run immediately after loading for v 3.0 23 May profiles so we can get the correct correction factors.
        public void ApplyFix_20190527()
        {
            // Moves any value left in the deprecated factor into MatrixCorrectionFactor.Number,
            // then resets the old field to 1. A value of 1 is treated as "nothing to move", so
            // running this twice changes nothing.
            foreach (QuantSetup QS in this.QuantSetups)
            {
                foreach (QuantSetupUnit Unit in QS.QuantSetups)
                {
                    if (Unit.MatrixCorrectionFactorDEPRECATED != 1)
                    {
                        Unit.MatrixCorrectionFactor.Number = Unit.MatrixCorrectionFactorDEPRECATED;
                        Unit.MatrixCorrectionFactorDEPRECATED = 1;
                    }
                }
            }
        }

        public List<string> GetUniqueNameList()
        {
            lock (LockingObject)
            {
                // Names come back as stored, not transformed, in collection order.
                List<string> uniquenameslist = new List<string>();
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    uniquenameslist.Add(QS.UniqueName);
                }

                return uniquenameslist;
            }
        }

        /// <summary>
        /// Attempt to add the item provided. This method will catch errors we get from adding
        /// a duplicate, and simply rename the QuantSetup so that it is unique and then add it.
        /// </summary>
        /// <param name="QuantSetupToAdd">Quant Setup we want to add</param>
        /// <returns>Final name</returns>
        public string LazyAdd(QuantSetup QuantSetupToAdd)
        {
            lock (LockingObject)
            {
                // The plain name is kept when it is free. Otherwise "_1", "_2", ... is appended to
                // the original name until CheckName accepts one.
                if (this.CheckName(QuantSetupToAdd.UniqueName))
                {
                    this.QuantSetups.Add(QuantSetupToAdd);
                    return QuantSetupToAdd.UniqueName;
                }

                int i = 1;
                while (!this.CheckName(QuantSetupToAdd.UniqueName + "_" + i.ToString()))
                {
                    i += 1;
                    // Stops after 10000 attempts instead of looping forever on a crowded
                    // collection.
                    if (i > 10000)
                        throw new System.Exception("Counter reached 10000 when trying to determine unique name.");
                }

                // The name is changed on the caller's object itself before it is added.
                QuantSetupToAdd.UniqueName = QuantSetupToAdd.UniqueName + "_" + i.ToString();
                this.QuantSetups.Add(QuantSetupToAdd);
                return QuantSetupToAdd.UniqueName;
            }
        }

        /// <summary>
        /// Add the provided Quant Setup to our collection. If an item with the same unique name
        /// is already in the collection, out with the old and in with the new!
        /// </summary>
        /// <param name="QuantSetupToAdd">Quant setup we want to add</param>
        /// <returns>Final name</returns>
        public string AddOrReplace(QuantSetup QuantSetupToAdd)
        {
            lock (LockingObject)
            {
                QuantSetup oldQuantSetup = null;
                // Loops until no setup matches, so every entry with this name is removed, even
                // duplicates added directly to QuantSetups. GetByName may return a cached entry;
                // RemoveQS drops that cache key, so the next pass finds the following match.
                do
                {
                    oldQuantSetup = this.GetByName(QuantSetupToAdd.UniqueName);
                    RemoveQS(oldQuantSetup);
                }

                while (!(oldQuantSetup == null));

                this.QuantSetups.Add(QuantSetupToAdd);
                return QuantSetupToAdd.UniqueName;
            }
        }

        public void RemoveQS(string Name)
        {
            RemoveQS(GetByName(Name));
        }

        public void RemoveQS(QuantSetup QS)
        {
            if (QS == null)
                return;
            lock (LockingObject)
            {
                // Remove deletes only the first occurrence, so the loop clears every reference to
                // the same object.
                while (this.QuantSetups.Contains(QS))
                {
                    QuantSetups.Remove(QS);
                }

                // The cache key comes from the setup's current name. If the setup was cached under
                // a name that has since changed, that key stays.
                if (this._Cache_QuantSetupLookup.ContainsKey(TransformName(QS.UniqueName)))
                {
                    this._Cache_QuantSetupLookup.Remove(TransformName(QS.UniqueName));
                }
            }
        }

        /// <summary>
        /// Renames (when tied to a UI) can be nasty, since you could accidentally hit
        /// an existing name unless you do something first to prevent it. This method
        /// renames the quant setup provided to a new name, but if another entry
        /// with that name exists we just silently fail.
        /// </summary>
        /// <param name="OldName">Current name... rename from...</param>
        /// <param name="NewName">New name... rename to...</param>
        /// <returns>Rename success</returns>
        public bool UpdateName(string OldName, string NewName)
        {
            if (IsNameEmpty(NewName))
                return false;
            if (IsNameEmpty(OldName))
                return false;

            // Plain string comparison, so a change only in case or spacing goes on to CheckName.
            // GetByName finds the same setup, and the rename is rejected as a clash.
            if (OldName == NewName)
                return true; //Well, as requested, we renamed to the same name...

            lock (LockingObject)
            {
                QuantSetup QS = this.GetByName(OldName);
                if (QS == null)
                    return false; //No matching quant setup found, so we did nothing.

                if (!this.CheckName(NewName))
                    return false; //New name check failed, so someone else is using it.

                QS.UniqueName = NewName;
                // The whole cache is cleared because the old name's key still points to this
                // setup.
                this._Cache_QuantSetupLookup.Clear();
                return true;
            }
        }

        /// <summary>
        /// Checks to see if the proposed name is already in use by another Quant Setup, returns
        /// true if the proposed name is unused. Empty names are rejected.
        ///
        /// If you are instead passing in the old name because you are renaming, this will
        /// ignore *that* collision and only check other names. This is essential for GUI
        /// editors, so you can rename things without crashes like duplicate names.
        /// </summary>
        /// <param name="ProposedName"></param>
        /// <param name="OldName"></param>
        /// <returns></returns>
        public bool CheckName(string ProposedName, string OldName)
        {
            // An empty OldName is rejected rather than treated as "no rename".
            if (IsNameEmpty(ProposedName))
                return false;
            if (IsNameEmpty(OldName))
                return false;

            lock (this.LockingObject)
            {
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    // Skips the setup being renamed, compared after transformation, so keeping
                    // one's own name counts as free.
                    if (TransformName(QS.UniqueName) == TransformName(OldName))
                        continue;
                    if (TransformName(QS.UniqueName) == TransformName(ProposedName))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Checks to see if the proposed name is already in use by another Quant Setup, returns
        /// true if the proposed name is unused. Empty names are rejected.
        /// </summary>
        /// <param name="ProposedName"></param>
        /// <returns></returns>
        public bool CheckName(string ProposedName)
        {
            if (IsNameEmpty(ProposedName))
                return false;

            // A name is free when no setup matches it after trimming and ignoring case, so "Abc "
            // clashes with "abc".
            return this.GetByName(ProposedName) == null;
        }

        public QuantSetup GetByName(string Name)
        {
            if (IsNameEmpty(Name))
                return null;

            lock (this.LockingObject)
            {
                // A cache hit is returned without checking that the setup is still in the
                // collection.
                if (this._Cache_QuantSetupLookup.TryGetValue(TransformName(Name), out QuantSetup Result))
                {
                    return Result;
                }

                Result = null;
                foreach (QuantSetup QS in this.QuantSetups)
                {
                    if (TransformName(QS.UniqueName) == TransformName(Name))
                    {
                        Result = QS;
                        break;
                    }
                }

                if (Result != null)
                {
                    // Only hits are cached; a missing name scans the list again on every call.
                    this._Cache_QuantSetupLookup[TransformName(Name)] = Result;
                }

                return Result;
            }
        }

        private bool IsNameEmpty(string Name)
        {
            // IsNullOrWhiteSpace already covers null and empty, so whitespace-only names count as
            // empty as well.
            return string.IsNullOrEmpty(Name) || string.IsNullOrWhiteSpace(Name);
        }

        private string TransformName(string Name)
        {
            // Empty, null and whitespace-only names all map to "".
            if (IsNameEmpty(Name))
                return "";
            return Name.ToLowerInvariant().Trim();
        }

        public void CheckPropertiesInProfile(Profile SourceProfile)
        {
            foreach (QuantSetup QS in QuantSetups)
            {
                QS.CheckAndUpdateQSPropertiesInProfile(SourceProfile);
            }
        }

        public void CheckPropertiesInProject(Profile SourceProfile, Project WorkingProject)
        {
            foreach (QuantSetup QS in QuantSetups)
            {
                QS.CheckAndUpdateQSPropertiesInProject(SourceProfile, WorkingProject);
            }
        }
    }
}
