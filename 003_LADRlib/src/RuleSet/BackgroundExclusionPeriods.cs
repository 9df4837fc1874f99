/*
 * Keeps exclusion time periods as rules keyed by what was measured, at three nesting levels: per
 * isotope, per quant setup and result key, and a list of per-setup sets for calibration. Each
 * level stores keys and rulesets in parallel lists, where index i of the key list owns the ruleset
 * at index i, so every add and remove touches both lists together. Adding goes through a
 * get-or-add step that appends a new key and an empty ruleset at the end. Removing a period drops
 * any ruleset it leaves empty, and the setup-specific removal at the top level also drops a
 * per-setup set that becomes empty. Queries walk down the same path and report not excluded
 * wherever no matching entry exists, and Clone copies every level item by item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.MathLib;
using LADRlib.Analysis;

namespace LADRlib.RuleSet
{
	/// <summary>
	/// Maps isotopes to exclusion rulesets through the parallel lists Keys and ExclusionPeriods;
	/// lookups compare with Equals in list order, so the first matching key wins.
	/// </summary>
	[Serializable()]
	public class BackgroundExclusionPeriods
	{
        //Seralization helpers for XML
        public bool ShouldSerializeTraces_Keys() { return ((Keys != null) && (Keys.Count > 0)); }
        public bool ShouldSerializeTraces_ExclusionPeriods() { return ((ExclusionPeriods != null) && (ExclusionPeriods.Count > 0)); }

        /// <summary>
        /// Keys[i] is the isotope whose rules are ExclusionPeriods[i]; both lists must stay the
        /// same length and order, which is why every method here adds to and removes from them
        /// together.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "K")]
        public List<Chem.Isotope> Keys = new List<Chem.Isotope>();
        [System.Xml.Serialization.XmlElement(ElementName = "EPS")]
        public List<ExclusionPeriodRuleset> ExclusionPeriods = new List<ExclusionPeriodRuleset>();

        public BackgroundExclusionPeriods() { }

		public void Clear()
		{
			Keys.Clear();
			ExclusionPeriods.Clear();
		}
		/// <summary>
		/// Builds new lists filled with Clone() of each key and ruleset in the same order, so the
		/// index pairing carries over to the copy.
		/// </summary>
		public BackgroundExclusionPeriods Clone()
		{
			BackgroundExclusionPeriods newobj = new BackgroundExclusionPeriods();
			for (int i = 0; i < Keys.Count; i++)
			{
				newobj.Keys.Add(Keys[i].Clone());
			}

			for (int i = 0; i < ExclusionPeriods.Count; i++)
			{
				newobj.ExclusionPeriods.Add(ExclusionPeriods[i].Clone());
			}

			return newobj;
		}

		/// <summary>
		/// An isotope with no entry is never excluded; otherwise that isotope's ruleset decides for
		/// the given period.
		/// </summary>
		public bool IsExcluded(Chem.Isotope aMass, TimePeriod aTP)
		{
			ExclusionPeriodRuleset ret = GetExclusionPeriods(aMass);
			if (ret == null) { return false; }

			return ret.IsExcluded(aTP);
		}

		/// <summary>
		/// Reports empty when there are no rulesets or every ruleset is itself empty, so keys left
		/// holding empty rulesets do not make it non-empty; Keys is not consulted.
		/// </summary>
		public bool IsEmpty()
		{
			if (ExclusionPeriods == null) { return true; }
			if (ExclusionPeriods.Count <= 0) { return true; }

			for (int i = 0; i < ExclusionPeriods.Count; i++)
			{
				if (!ExclusionPeriods[i].IsEmpty())
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Linear search by Equals; returns the ruleset at the same index as the matching key, or
		/// null when no key matches.
		/// </summary>
		public ExclusionPeriodRuleset GetExclusionPeriods(Chem.Isotope aMass)
		{
			for (int i = 0; i < Keys.Count; i++)
			{
				if (aMass.Equals(Keys[i]))
				{
					return ExclusionPeriods[i];
				}
			}

			return null;
		}
		/// <summary>
		/// A new isotope is appended to the end of both lists with an empty ruleset, so a second
		/// call with an equal isotope returns that same ruleset instead of adding a duplicate.
		/// </summary>
		public ExclusionPeriodRuleset GetOrAddExclusionPeriods(Chem.Isotope aMass)
		{
			ExclusionPeriodRuleset ret = GetExclusionPeriods(aMass);
			if (ret == null)
			{
				Keys.Add(aMass);
				ret = new ExclusionPeriodRuleset();
				ExclusionPeriods.Add(ret);
			}

			return ret;
		}

		public void AddExclusionPeriod(Chem.Isotope aMass, TimePeriod aTP)
		{
			GetOrAddExclusionPeriods(aMass).AddTimePeriod(aTP);
		}
		/// <summary>
		/// Removes one period from one isotope and, if that leaves its ruleset empty, drops the
		/// isotope as well so no empty entry remains; an unknown isotope is ignored.
		/// </summary>
		public void RemoveExclusionPeriod(Chem.Isotope aMass, TimePeriod aTP)
		{
			ExclusionPeriodRuleset exc = GetExclusionPeriods(aMass); if (exc == null) { return; }

			exc.RemoveTimeperiod(aTP);
			if (exc.IsEmpty())
			{
				RemoveRuleset(aMass);
			}
		}
		/// <summary>
		/// Removes the period from every isotope's ruleset, then drops each entry that is left
		/// empty.
		/// </summary>
		public void RemoveExclusionPeriod(TimePeriod aTP)
		{
			List<int> removelist = new List<int>();
			for (int i = 0; i < ExclusionPeriods.Count; i++)
			{
				ExclusionPeriods[i].RemoveTimeperiod(aTP);
				if (ExclusionPeriods[i].IsEmpty())
				{
					removelist.Add(i);
				}
			}

			// Indices are removed from highest to lowest so earlier ones stay valid: with
			// removelist [1, 3], index 3 goes first and then 1, whereas removing 1 first would
			// shift the entry at 3 down to 2.
			removelist.Reverse();
			foreach (int aind in removelist)
			{
				Keys.RemoveAt(aind);
				ExclusionPeriods.RemoveAt(aind);
			}
		}

		/// <summary>
		/// Removes the isotope's key and the ruleset found for it from both lists; does nothing
		/// when the isotope has no entry.
		/// </summary>
		public void RemoveRuleset(Chem.Isotope aMass)
		{
			ExclusionPeriodRuleset exc = GetExclusionPeriods(aMass);
			if (exc == null) { return; }

			Keys.Remove(aMass);
			ExclusionPeriods.Remove(exc);
		}

		/// <summary>
		/// Replacement is remove-then-add: if removing OldTP empties the ruleset, the isotope is
		/// dropped and then re-added at the end of both lists, so its position changes.
		/// </summary>
		public void UpdateExclusionPeriod(Chem.Isotope aMass, TimePeriod OldTP, TimePeriod NewTP)
		{
			RemoveExclusionPeriod(aMass, OldTP);
			AddExclusionPeriod(aMass, NewTP);
		}
		/// <summary>
		/// Passes the replacement to every ruleset; unlike the isotope-specific overload it neither
		/// adds keys nor removes rulesets that end up empty.
		/// </summary>
		public void UpdateExclusionPeriod(TimePeriod OldTP, TimePeriod NewTP)
		{
			for (int i = 0; i < ExclusionPeriods.Count; i++)
			{
				ExclusionPeriods[i].UpdateTimePeriod(OldTP, NewTP);
			}
		}
	}

    /// <summary>
    /// Holds the exclusion rulesets of one quant setup, named by QSname, in three parallel
    /// key/ruleset list pairs, one per QuantificationPurpose; a key's QuantPurpose picks the pair,
    /// and the Generic helpers run the shared list logic on whichever pair was picked.
    /// </summary>
    [Serializable()]
    public class PerQSExclusionPeriods
    {
        //Seralization helpers for XML
        public bool ShouldSerializeQSname() { return (!String.IsNullOrEmpty(QSname) & !String.IsNullOrWhiteSpace(QSname)); }
        public bool ShouldSerializeTraces_Keys() { return ((Traces_Keys != null) && (Traces_Keys.Count > 0)); }
        public bool ShouldSerializeTraces_ExclusionPeriods() { return ((Traces_ExclusionPeriods != null) && (Traces_ExclusionPeriods.Count > 0)); }
        public bool ShouldSerializeUPb_Keys() { return ((UPb_Keys != null) && (UPb_Keys.Count > 0)); }
        public bool ShouldSerializeUPb_ExclusionPeriods() { return ((UPb_ExclusionPeriods != null) && (UPb_ExclusionPeriods.Count > 0)); }
        public bool ShouldSerializeQuantRatios_Keys() { return ((QuantRatios_Keys != null) && (QuantRatios_Keys.Count > 0)); }
        public bool ShouldSerializeQuantRatios_ExclusionPeriods() { return ((QuantRatios_ExclusionPeriods != null) && (QuantRatios_ExclusionPeriods.Count > 0)); }

        [System.Xml.Serialization.XmlElement(ElementName = "QS")]
        public String QSname = "";
        /// <summary>
        /// TK/TEP, UPBK/UPBE and QRK/QRE each form an index-aligned pair: Traces_Keys[i] owns
        /// Traces_ExclusionPeriods[i], and likewise for the other two pairs.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "TK")]
        public List<MassRatioResultKey> Traces_Keys = new List<MassRatioResultKey>();
        [System.Xml.Serialization.XmlElement(ElementName = "TEP")]
        public List<ExclusionPeriodRuleset> Traces_ExclusionPeriods = new List<ExclusionPeriodRuleset>();

        [System.Xml.Serialization.XmlElement(ElementName = "UPBK")]
        public List<MassRatioResultKey> UPb_Keys = new List<MassRatioResultKey>();
        [System.Xml.Serialization.XmlElement(ElementName = "UPBE")]
        public List<ExclusionPeriodRuleset> UPb_ExclusionPeriods = new List<ExclusionPeriodRuleset>();

        [System.Xml.Serialization.XmlElement(ElementName = "QRK")]
        public List<MassRatioResultKey> QuantRatios_Keys = new List<MassRatioResultKey>();
        [System.Xml.Serialization.XmlElement(ElementName = "QRE")]
        public List<ExclusionPeriodRuleset> QuantRatios_ExclusionPeriods = new List<ExclusionPeriodRuleset>();

        public PerQSExclusionPeriods() { }
        /// <summary>
        /// Copies the setup's UniqueName, which CalibrationExclusionPeriods later compares against
        /// to find this entry.
        /// </summary>
        public PerQSExclusionPeriods(QuantSetup TheQS) { QSname = TheQS.UniqueName; }

        /// <summary>
        /// Empties all three purposes; Clear(purpose) ignores any other purpose value instead of
        /// throwing.
        /// </summary>
        public void Clear() { Clear(QuantificationPurpose.TraceElementAnalysis); Clear(QuantificationPurpose.UPbDating); Clear(QuantificationPurpose.QuantifiedRatios); }
        public void Clear(QuantificationPurpose QuantPurpose)
        {
            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    {
                        Traces_Keys.Clear();
                        Traces_ExclusionPeriods.Clear();
                        break;
                    }
                case QuantificationPurpose.UPbDating:
                    {
                        UPb_Keys.Clear();
                        UPb_ExclusionPeriods.Clear();
                        break;
                    }
                case QuantificationPurpose.QuantifiedRatios:
                    {
                        QuantRatios_Keys.Clear();
                        QuantRatios_ExclusionPeriods.Clear();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Copies the name and clones every key and ruleset of all three pairs in order, keeping
        /// each pair index-aligned.
        /// </summary>
        public PerQSExclusionPeriods Clone()
        {
            PerQSExclusionPeriods newobj = new PerQSExclusionPeriods();
            newobj.QSname = QSname;
            for (int i = 0; i < Traces_Keys.Count; i++)
            {
                newobj.Traces_Keys.Add(Traces_Keys[i].Clone());
            }
            for (int i = 0; i < Traces_ExclusionPeriods.Count; i++)
            {
                newobj.Traces_ExclusionPeriods.Add(Traces_ExclusionPeriods[i].Clone());
            }

            for (int i = 0; i < UPb_Keys.Count; i++)
            {
                newobj.UPb_Keys.Add(UPb_Keys[i].Clone());
            }
            for (int i = 0; i < UPb_ExclusionPeriods.Count; i++)
            {
                newobj.UPb_ExclusionPeriods.Add(UPb_ExclusionPeriods[i].Clone());
            }

            for (int i = 0; i < QuantRatios_Keys.Count; i++)
            {
                newobj.QuantRatios_Keys.Add(QuantRatios_Keys[i].Clone());
            }
            for (int i = 0; i < QuantRatios_ExclusionPeriods.Count; i++)
            {
                newobj.QuantRatios_ExclusionPeriods.Add(QuantRatios_ExclusionPeriods[i].Clone());
            }

            return newobj;
        }

        /// <summary>
        /// Returns false when no ruleset exists for the key; a key whose QuantPurpose is not one of
        /// the three throws from GetExclusionPeriods instead.
        /// </summary>
        public bool IsExcluded(MassRatioResultKey MassRatioKey, TimePeriod aTP)
        {
            ExclusionPeriodRuleset ret = GetExclusionPeriods(MassRatioKey);
            if (ret == null) { return false; }
            
            return ret.IsExcluded(aTP);
        }

        /// <summary>
        /// Empty when all three lists are null, or none holds an item, or every ruleset in them is
        /// empty; the key lists are not checked.
        /// </summary>
        public bool IsEmpty()
        {
            if ((Traces_ExclusionPeriods == null) && (UPb_ExclusionPeriods == null) && (QuantRatios_ExclusionPeriods == null)) { return true; }
            if ((Traces_ExclusionPeriods.Count <= 0) && (UPb_ExclusionPeriods.Count <= 0) && (QuantRatios_ExclusionPeriods.Count <= 0)) { return true; }

            for (int i = 0; i < Traces_ExclusionPeriods.Count; i++)
            {
                if (!Traces_ExclusionPeriods[i].IsEmpty()) { return false; }
            }
            for (int i = 0; i < UPb_ExclusionPeriods.Count; i++)
            {
                if (!UPb_ExclusionPeriods[i].IsEmpty()) { return false; }
            }
            for (int i = 0; i < QuantRatios_ExclusionPeriods.Count; i++)
            {
                if (!QuantRatios_ExclusionPeriods[i].IsEmpty()) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Routes by the key's QuantPurpose to the matching list pair; any other purpose throws.
        /// </summary>
        public ExclusionPeriodRuleset GetExclusionPeriods(MassRatioResultKey MassRatioKey)
        {
            switch (MassRatioKey.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    {
                        return GetExclusionPeriodsGeneric(Traces_Keys, Traces_ExclusionPeriods, MassRatioKey);
                    }
                case QuantificationPurpose.UPbDating:
                    {
                        return GetExclusionPeriodsGeneric(UPb_Keys, UPb_ExclusionPeriods, MassRatioKey);
                    }
                case QuantificationPurpose.QuantifiedRatios:
                    {
                        return GetExclusionPeriodsGeneric(QuantRatios_Keys, QuantRatios_ExclusionPeriods, MassRatioKey);
                    }
                default:
                    {
                        throw new Exception("Unsupported quantification purpose.");
                    }
            }
        }
        /// <summary>
        /// Linear search by Equals over the given key list; returns the ruleset at the same index,
        /// or null.
        /// </summary>
        private ExclusionPeriodRuleset GetExclusionPeriodsGeneric(List<MassRatioResultKey> Keys, List<ExclusionPeriodRuleset> ExclusionPeriods, MassRatioResultKey MassRatioKey)
        {
            for (int i = 0; i < Keys.Count; i++)
            {
                if (MassRatioKey.Equals(Keys[i]))
                {
                    return ExclusionPeriods[i];
                }
            }
            return null;
        }

        public ExclusionPeriodRuleset GetOrAddExclusionPeriods(MassRatioResultKey MassRatioKey)
        {
            switch (MassRatioKey.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    {
                        return GetOrAddExclusionPeriodsGeneric(Traces_Keys, Traces_ExclusionPeriods, MassRatioKey);
                    }
                case QuantificationPurpose.UPbDating:
                    {
                        return GetOrAddExclusionPeriodsGeneric(UPb_Keys, UPb_ExclusionPeriods, MassRatioKey);
                    }
                case QuantificationPurpose.QuantifiedRatios:
                    {
                        return GetOrAddExclusionPeriodsGeneric(QuantRatios_Keys, QuantRatios_ExclusionPeriods, MassRatioKey);
                    }
                default:
                    {
                        throw new Exception("Unsupported quantification purpose.");
                    }
            }
        }
        /// <summary>
        /// When the key is absent, appends it and a new empty ruleset to the end of the chosen
        /// pair, keeping both lists the same length.
        /// </summary>
        private ExclusionPeriodRuleset GetOrAddExclusionPeriodsGeneric(List<MassRatioResultKey> Keys, List<ExclusionPeriodRuleset> ExclusionPeriods, MassRatioResultKey MassRatioKey)
        {
            ExclusionPeriodRuleset ret = GetExclusionPeriodsGeneric(Keys,ExclusionPeriods, MassRatioKey);
            if (ret == null)
            {
                Keys.Add(MassRatioKey);
                ret = new ExclusionPeriodRuleset();
                ExclusionPeriods.Add(ret);
            }

            return ret;
        }
        public void AddExclusionPeriod(MassRatioResultKey MassRatioKey, TimePeriod aTP)
        {
            GetOrAddExclusionPeriods(MassRatioKey).AddTimePeriod(aTP);
        }
        /// <summary>
        /// Removes one period from one key and drops that key's entry if its ruleset becomes empty;
        /// a missing key returns early, but an unsupported purpose still throws during the lookup.
        /// </summary>
        public void RemoveExclusionPeriod(MassRatioResultKey MassRatioKey, TimePeriod aTP)
        {
            ExclusionPeriodRuleset exc = GetExclusionPeriods(MassRatioKey); if (exc == null) { return; }

            exc.RemoveTimeperiod(aTP);
            if (exc.IsEmpty())
            {
                RemoveRuleset(MassRatioKey);
            }
        }
        /// <summary>
        /// Removes the period from all three pairs, pruning each pair on its own.
        /// </summary>
        public void RemoveExclusionPeriod(TimePeriod aTP)
        {
            RemoveExclusionPeriodGeneric(Traces_Keys, Traces_ExclusionPeriods, aTP);
            RemoveExclusionPeriodGeneric(UPb_Keys, UPb_ExclusionPeriods, aTP);
            RemoveExclusionPeriodGeneric(QuantRatios_Keys, QuantRatios_ExclusionPeriods, aTP);
        }
        private void RemoveExclusionPeriodGeneric(List<MassRatioResultKey> Keys, List<ExclusionPeriodRuleset> ExclusionPeriods, TimePeriod aTP)
        {
            List<int> removelist = new List<int>();
            for (int i = 0; i < ExclusionPeriods.Count; i++)
            {
                ExclusionPeriods[i].RemoveTimeperiod(aTP);
                if (ExclusionPeriods[i].IsEmpty())
                {
                    removelist.Add(i);
                }
            }

            // Highest index first, so removing one entry does not shift the indices still waiting
            // in removelist.
            removelist.Reverse();
            foreach (int aind in removelist)
            {
                Keys.RemoveAt(aind);
                ExclusionPeriods.RemoveAt(aind);
            }
        }
        public void RemoveRuleset(MassRatioResultKey MassRatioKey)
        {
            switch (MassRatioKey.QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    {
                        RemoveRulesetGeneric(Traces_Keys, Traces_ExclusionPeriods, MassRatioKey);
                        break;
                    }
                case QuantificationPurpose.UPbDating:
                    {
                        RemoveRulesetGeneric(UPb_Keys, UPb_ExclusionPeriods, MassRatioKey);
                        break;
                    }
                case QuantificationPurpose.QuantifiedRatios:
                    {
                        RemoveRulesetGeneric(QuantRatios_Keys, QuantRatios_ExclusionPeriods, MassRatioKey);
                        break;
                    }
                default:
                    {
                        throw new Exception("Unsupported quantification purpose.");
                    }
            }
        }
        /// <summary>
        /// Removes the matched key and its ruleset from the chosen pair; does nothing when the key
        /// is absent.
        /// </summary>
        private void RemoveRulesetGeneric(List<MassRatioResultKey> Keys, List<ExclusionPeriodRuleset> ExclusionPeriods, MassRatioResultKey MassRatioKey)
        {
            ExclusionPeriodRuleset exc = GetExclusionPeriodsGeneric(Keys,ExclusionPeriods, MassRatioKey);
            if (exc == null) { return; }

            Keys.Remove(MassRatioKey);
            ExclusionPeriods.Remove(exc);
        }

        /// <summary>
        /// Remove-then-add: when OldTP was the key's last period, the entry is deleted and
        /// re-created at the end of its pair.
        /// </summary>
        public void UpdateExclusionPeriod(MassRatioResultKey MassRatioKey, TimePeriod OldTP, TimePeriod NewTP)
        {
            RemoveExclusionPeriod(MassRatioKey, OldTP);
            AddExclusionPeriod(MassRatioKey, NewTP);
        }
        /// <summary>
        /// Hands the replacement to every ruleset in all three pairs without creating or pruning
        /// entries.
        /// </summary>
        public void UpdateExclusionPeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
            for (int i = 0; i < Traces_ExclusionPeriods.Count; i++)
            {
                Traces_ExclusionPeriods[i].UpdateTimePeriod(OldTP, NewTP);
            }
            for (int i = 0; i < UPb_ExclusionPeriods.Count; i++)
            {
                UPb_ExclusionPeriods[i].UpdateTimePeriod(OldTP, NewTP);
            }
            for (int i = 0; i < QuantRatios_ExclusionPeriods.Count; i++)
            {
                QuantRatios_ExclusionPeriods[i].UpdateTimePeriod(OldTP, NewTP);
            }
        }
    }

    /// <summary>
    /// Top level: a list of per-setup exclusion sets, each matched to a QuantSetup by comparing
    /// QSname with its UniqueName; an entry is created the first time a period is added for that
    /// setup.
    /// </summary>
    [Serializable()]
    public class CalibrationExclusionPeriods
    {
        //Seralization helpers for XML
        public bool ShouldSerializeExclusionsByQS() { return ((ExclusionsByQS != null) && (ExclusionsByQS.Count > 0)); }

        [System.Xml.Serialization.XmlElement(ElementName = "EBQS")]
        public List<PerQSExclusionPeriods> ExclusionsByQS = new List<PerQSExclusionPeriods>();
        public CalibrationExclusionPeriods() { }

        public void Clear()
        {
            ExclusionsByQS.Clear();
        }
        /// <summary>
        /// Clears that setup's rules but keeps its now-empty entry in ExclusionsByQS; an unknown
        /// setup is ignored.
        /// </summary>
        public void Clear(QuantSetup QS)
        {
            PerQSExclusionPeriods exc = FindExclusions(QS);
            if (exc != null) { exc.Clear(); }
        }
        public void Clear(QuantSetup QS, QuantificationPurpose QuantPurpose)
        {
            PerQSExclusionPeriods exc = FindExclusions(QS);
            if (exc != null) { exc.Clear(QuantPurpose); }
        }
        /// <summary>
        /// Drops the rules of one result key within the setup; the per-setup entry stays even if
        /// this leaves it empty.
        /// </summary>
        public void Clear(QuantSetup QS, MassRatioResultKey MassRatioKey)
        {
            PerQSExclusionPeriods exc = FindExclusions(QS);
            if (exc != null) { exc.RemoveRuleset(MassRatioKey); }
        }

        public CalibrationExclusionPeriods Clone()
        {
            CalibrationExclusionPeriods newobj = new CalibrationExclusionPeriods();
            foreach (PerQSExclusionPeriods q in ExclusionsByQS)
            {
                newobj.ExclusionsByQS.Add(q.Clone());
            }
            return newobj;
        }

        /// <summary>
        /// A setup with no entry means not excluded; otherwise the per-setup set decides, and that
        /// throws for an unsupported purpose.
        /// </summary>
        public bool IsExcluded(QuantSetup TheQS, MassRatioResultKey MassRatioKey, TimePeriod aTP)
        {
            PerQSExclusionPeriods PerQSEx = FindExclusions(TheQS);
            if (PerQSEx == null) { return false; }

            return PerQSEx.IsExcluded(MassRatioKey, aTP);
        }
        /// <summary>
        /// Matches with ordinal string equality of QSname and UniqueName; the first match wins, and
        /// null means the setup has no entry.
        /// </summary>
        private PerQSExclusionPeriods FindExclusions(QuantSetup TheQS)
        {
            for (int i = 0; i < ExclusionsByQS.Count; i++)
            {
                if (ExclusionsByQS[i].QSname == TheQS.UniqueName)
                {
                    return ExclusionsByQS[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Appends a new entry named after the setup when none exists, so later finds return it.
        /// </summary>
        private PerQSExclusionPeriods FindOrAddExclusions(QuantSetup TheQS)
        {
            PerQSExclusionPeriods ret = FindExclusions(TheQS);
            if (ret == null)
            {
                ret = new PerQSExclusionPeriods(TheQS);
                ExclusionsByQS.Add(ret);
            }
            return ret;
        }

        /// <summary>
        /// Empty when there are no entries or every entry is empty, so empty per-setup entries left
        /// behind by Clear still count as empty.
        /// </summary>
        public bool IsEmpty()
        {
            if (ExclusionsByQS == null) { return true; }
            if (ExclusionsByQS.Count <= 0) { return true; }

            for (int i = 0; i < ExclusionsByQS.Count; i++)
            {
                if (!ExclusionsByQS[i].IsEmpty())
                {
                    return false;
                }
            }

            return true;
        }

        public void AddExclusionPeriod(QuantSetup TheQS, MassRatioResultKey MassRatioKey, TimePeriod aTP)
        {
            PerQSExclusionPeriods PerQSEx = FindOrAddExclusions(TheQS);

            PerQSEx.AddExclusionPeriod(MassRatioKey,aTP);
        }
        /// <summary>
        /// After removing the period, drops the whole per-setup entry if nothing remains in it; an
        /// unknown setup is ignored.
        /// </summary>
        public void RemoveExclusionPeriod(QuantSetup TheQS, MassRatioResultKey MassRatioKey, TimePeriod aTP)
        {
			PerQSExclusionPeriods PerQSEx = FindExclusions(TheQS); if (PerQSEx == null) { return; }

            PerQSEx.RemoveExclusionPeriod(MassRatioKey, aTP);

			if (PerQSEx.IsEmpty())
			{
				ExclusionsByQS.Remove(PerQSEx);
			}
        }
        /// <summary>
        /// Removes the period across all setups; per-setup entries that become empty are kept here,
        /// unlike in the setup-specific overload.
        /// </summary>
        public void RemoveExclusionPeriod(TimePeriod aTP)
        {
			for (int i = 0; i < ExclusionsByQS.Count; i++)
			{
				ExclusionsByQS[i].RemoveExclusionPeriod(aTP);
			}
        }

        /// <summary>
        /// Remove-then-add: if removing OldTP emptied the setup's entry, that entry is deleted and
        /// a new one for the same setup is appended at the end of ExclusionsByQS.
        /// </summary>
        public void UpdateExclusionPeriod(QuantSetup TheQS, MassRatioResultKey MassRatioKey, TimePeriod OldTP, TimePeriod NewTP)
        {
            RemoveExclusionPeriod(TheQS, MassRatioKey,OldTP);
            AddExclusionPeriod(TheQS, MassRatioKey,NewTP);
        }
        /// <summary>
        /// Hands the replacement to every per-setup set.
        /// </summary>
        public void UpdateExclusionPeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
			for (int i = 0; i < ExclusionsByQS.Count; i++)
			{
				ExclusionsByQS[i].UpdateExclusionPeriod(OldTP,NewTP);
			}
        }
    }
}
