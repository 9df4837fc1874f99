/*
 * Holds one background definition for a mass: its integration periods, time validity, fit type and
 * display colour, plus three cached equations that outside code computes and stores here. The add
 * methods keep the integration periods sorted and without duplicates, and changes to them go
 * through TimePeriodsChanged, which empties the caches and clears IsAutoDefault. The Set methods
 * fill the caches, and the Get methods read them and throw when a cache is empty. XmlSerializer
 * writes short element names and consults the ShouldSerialize methods, so default values stay out
 * of the XML. A helper maps polynomial orders to computation types, and a parallel-list class
 * stores constant values per mass.
 */
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.RuleSet;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LADRlib.Background
{
    [Serializable()]
    public class BackgroundObject : IComparable<BackgroundObject>
    {
        [XmlElement(ElementName = "UN")]
        public string UniqueName;

        /// <summary>
        /// Not serialized, and no Set method touches it, so callers must set it to true after
        /// storing the caches. Only then do EquationHasBeenGenerated and
        /// UncertaintyHasBeenGenerated report true. ClearCache sets it back to false.
        /// </summary>
        [XmlIgnore()]
        public bool CachesFilled;

        [XmlElement(ElementName = "IAD")]
        public bool IsAutoDefault;

        [XmlElement(ElementName = "DC")]
        public Colour DisplayColour;

        [XmlElement(ElementName = "IPS")]
        public List<TimePeriod> IntegrationPeriods = new List<TimePeriod>();

        [XmlElement(ElementName = "M")]
        public Isotope Mass = new Isotope();

        [XmlElement(ElementName = "TV")]
        public TimeperiodRuleset TimeValidity = new TimeperiodRuleset();

        [XmlElement(ElementName = "CT")]
        public BackgroundComputationType CompType = BackgroundComputationType.Linear;

        [XmlElement(ElementName = "ATPS")]
        public bool AllowTimeperiodSelection = true;

        /// <summary>
        /// XmlSerializer calls each ShouldSerializeX method to decide whether to write X. A false
        /// result omits the element, so on reading the member keeps what the parameterless
        /// constructor gives it. Here a null, empty or whitespace-only name is left out.
        /// </summary>
        public bool ShouldSerializeUniqueName()
        {
            if (String.IsNullOrEmpty(UniqueName) || String.IsNullOrWhiteSpace(UniqueName))
                return false;
            return true;
        }
        public bool ShouldSerializeIntegrationPeriods()
        {
            if (IntegrationPeriods == null || IntegrationPeriods.Count==0)
                return false;
            return true;
        }
        public bool ShouldSerializeMass()
        {
            // Mass is omitted when it equals a freshly constructed Isotope, judged by Isotope's
            // own Equals.
            if (Mass == null || Mass.Equals(new Isotope()))
                return false;
            return true;
        }
        public bool ShouldSerializeTimeValidity()
        {
            if (TimeValidity == null || TimeValidity.IsEmpty())
                return false;
            return true;
        }
        public bool ShouldSerializeCompType()
        {
            if (CompType == BackgroundComputationType.Linear)
                return false;
            return true;
        }
        public bool ShouldSerializeIsAutoDefault()
        {
            if (IsAutoDefault == false)
                return false;
            return true;
        }
        /// <summary>
        /// Inverted relative to the others: the default is true, so only false is written.
        /// </summary>
        public bool ShouldSerializeAllowTimeperiodSelection()
        {
            if (AllowTimeperiodSelection == true)
                return false;
            return true;
        }
        /// <summary>
        /// Skipped only when null; when the element is missing, a deserialized object keeps the
        /// colour set by the parameterless constructor.
        /// </summary>
        public bool ShouldSerializeDisplayColour()
        {
            return !(DisplayColour == null);
        }

        public BackgroundObject()
        {
            DisplayColour = new Colour(true);
        }
        public BackgroundObject(Colour Col)
        {
            DisplayColour = Col.Clone();
        }

        /// <summary>
        /// Copies every serialized field plus the cache state. The colour goes through the
        /// constructor's Clone, the periods through GetIntegrationPeriods, and each non-null cache
        /// through its own Clone, so a null cache stays null in the copy.
        /// </summary>
        public BackgroundObject Clone()
        {
            BackgroundObject ret = new BackgroundObject(DisplayColour);
            ret.UniqueName = UniqueName;
            ret.IntegrationPeriods = GetIntegrationPeriods();
            ret.Mass = Mass.Clone();
            ret.TimeValidity = TimeValidity.Clone();
            ret.CompType = CompType;
            ret.IsAutoDefault = IsAutoDefault;
            ret.AllowTimeperiodSelection = AllowTimeperiodSelection;
            ret.CachesFilled = CachesFilled;
            if (ExternalCache_EquationCPS != null)
            {
                ret.ExternalCache_EquationCPS = ExternalCache_EquationCPS.Clone();
            }
            if (ExternalCache_Uncertainty_pc != null)
            {
                ret.ExternalCache_Uncertainty_pc = ExternalCache_Uncertainty_pc.Clone();
            }
            if (ExternalCache_BackgroundN != null)
            {
                ret.ExternalCache_BackgroundN = ExternalCache_BackgroundN.Clone();
            }
            return ret;
        }

        /// <summary>
        /// Returns a new list of cloned periods; adding to it or removing from it leaves
        /// IntegrationPeriods unchanged.
        /// </summary>
        public List<TimePeriod> GetIntegrationPeriods()
        {
            List<TimePeriod> ret = new List<TimePeriod>();
            for (int i = 0; i < IntegrationPeriods.Count; i++)
            {
                ret.Add(IntegrationPeriods[i].Clone());
            }
            return ret;
        }
        /// <summary>
        /// Decides by TimePeriod equality through Contains. When an equal period is present, it and
        /// all its duplicates are removed; otherwise aTP is added.
        /// </summary>
        public void ToggleIntegrationPeriod(TimePeriod aTP)
        {
            if (IntegrationPeriods.Contains(aTP))
            {
                RemoveIntegrationPeriod(aTP);
            }
            else
            {
                AddIntegrationPeriod(aTP);
            }
        }
        /// <summary>
        /// Appends only when no equal period is present, then re-sorts so the list stays in
        /// TimePeriod order. If the period is already there, nothing changes and the caches
        /// survive.
        /// </summary>
        public void AddIntegrationPeriod(TimePeriod aTP)
        {
            if (!IntegrationPeriods.Contains(aTP))
            {
                IntegrationPeriods.Add(aTP);
                IntegrationPeriods.Sort();
                TimePeriodsChanged();
            }
        }
        /// <summary>
        /// Skips periods equal to ones already held, including repeats within NewTimeperiods,
        /// because each is checked against the growing list. The sort and TimePeriodsChanged run
        /// even when nothing was added, so any call clears the caches, an empty list included.
        /// </summary>
        public void AddIntegrationPeriods(List<TimePeriod> NewTimeperiods)
        {
            for (int i = 0; i < NewTimeperiods.Count; i++)
            {
                if (!IntegrationPeriods.Contains(NewTimeperiods[i]))
                {
                    IntegrationPeriods.Add(NewTimeperiods[i]);
                }
            }
            IntegrationPeriods.Sort();
            TimePeriodsChanged();
        }
        /// <summary>
        /// Clearing first means an empty list leaves no periods at all.
        /// </summary>
        public void SetIntegrationPeriods(List<TimePeriod> NewTimeperiods)
        {
            ClearIntegrationPeriods();
            AddIntegrationPeriods(NewTimeperiods);
        }
        /// <summary>
        /// Loops so that every equal copy goes; TimePeriodsChanged runs once per removal, and not
        /// at all when aTP is absent.
        /// </summary>
        public void RemoveIntegrationPeriod(TimePeriod aTP)
        {
            while (IntegrationPeriods.Contains(aTP))
            {
                IntegrationPeriods.Remove(aTP);
                TimePeriodsChanged();
            }
        }
        public void ClearIntegrationPeriods()
        {
            if (IntegrationPeriods.Count > 0)
            {
                IntegrationPeriods.Clear();
                TimePeriodsChanged();
            }
        }
        /// <summary>
        /// Does nothing when OldTP is not held, so NewTP is not added in that case. If NewTP is
        /// already present, the net effect is only that OldTP is removed.
        /// </summary>
        public void UpdateIntegrationPeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
            if (!IsTimePeriodAllocated(OldTP))
                return;

            RemoveIntegrationPeriod(OldTP);
            AddIntegrationPeriod(NewTP);
        }
        public bool IsTimePeriodAllocated(TimePeriod aTP)
        {
            return IntegrationPeriods.Contains(aTP);
        }

        /// <summary>
        /// The cached equations depend on the periods, and after a period change the object no
        /// longer counts as the automatic default.
        /// </summary>
        public void TimePeriodsChanged()
        {
            ClearCache();
            IsAutoDefault = false;
        }

        /// <summary>
        /// The Set methods accept null, which makes the matching Get throw.
        /// </summary>
        private Equation ExternalCache_EquationCPS;
        public void SetEquationInCPS(Equation anEquation)
        {
            ExternalCache_EquationCPS = anEquation;
        }
        public Equation GetEquationInCPS()
        {
            if (ExternalCache_EquationCPS == null)
            {
                throw new Exception("CurveEquationInCPS not set.");
            }
            return ExternalCache_EquationCPS;
        }

        private Equation ExternalCache_Uncertainty_pc;
        public void SetUncertainty_pc(Equation anUncertainty)
        {
            ExternalCache_Uncertainty_pc = anUncertainty;
        }
        public Equation GetUncertainty_pc()
        {
            if (ExternalCache_Uncertainty_pc == null)
            {
                throw new Exception("Uncertainty_pc not set.");
            }
            return ExternalCache_Uncertainty_pc;
        }

        private Equation ExternalCache_BackgroundN;
        public void SetBackgroundNValues(Equation Ncache)
        {
            ExternalCache_BackgroundN = Ncache;
        }
        public Equation GetBackgroundNValues()
        {
            if (ExternalCache_BackgroundN == null)
            {
                throw new Exception("BackgroundN not set.");
            }
            return ExternalCache_BackgroundN;
        }

        /// <summary>
        /// True only when CachesFilled is set and the CPS equation is present; ClearCache resets
        /// both.
        /// </summary>
        [XmlIgnore()]
        public bool EquationHasBeenGenerated
        {
            get { return ((CachesFilled) && (ExternalCache_EquationCPS != null)); }
        }
        [XmlIgnore()]
        public bool UncertaintyHasBeenGenerated
        {
            get
            {
                return (CachesFilled && ExternalCache_BackgroundN!=null && ExternalCache_Uncertainty_pc != null);
            }
        }
        public void ClearCache()
        {
            ExternalCache_EquationCPS = null;
            ExternalCache_Uncertainty_pc = null;
            ExternalCache_BackgroundN = null;
            CachesFilled = false;
        }

        /// <summary>
        /// Orders by the first applicable time period when both objects have one, otherwise by the
        /// first integration period when both have one, otherwise by UniqueName. As a side effect
        /// it sorts both objects' TimeValidity and IntegrationPeriods in place. Example: if A has
        /// validity periods and B has none, the two are compared by their integration periods.
        /// </summary>
        public int CompareTo(BackgroundObject obj)
        {
            TimeValidity.Sort();
            obj.TimeValidity.Sort();
            if (TimeValidity.ApplicableTimePeriods.Count > 0 && obj.TimeValidity.ApplicableTimePeriods.Count > 0)
            {
                return TimeValidity.ApplicableTimePeriods[0].CompareTo(obj.TimeValidity.ApplicableTimePeriods[0]);
            }
            else
            {
                IntegrationPeriods.Sort();
                obj.IntegrationPeriods.Sort();
                if (IntegrationPeriods.Count > 0 && obj.IntegrationPeriods.Count > 0)
                {
                    return IntegrationPeriods[0].CompareTo(obj.IntegrationPeriods[0]);
                }
                else
                {
                    // string.CompareTo is culture-sensitive; a null UniqueName on this object
                    // throws here, while a null on obj makes this object sort after it.
                    return UniqueName.CompareTo(obj.UniqueName);
                }
            }
        }
    }

    /// <summary>
    /// Converts between polynomial orders 0 to 8 and BackgroundComputationType; other orders and
    /// unlisted enum values throw.
    /// </summary>
    public static class CalCompTypeHelper
    {
        public static BackgroundComputationType ToCompType(int Order)
        {
            switch (Order)
            {
                case 0: return BackgroundComputationType.Constant;
                case 1: return BackgroundComputationType.Linear;
                case 2: return BackgroundComputationType.Poly2;
                case 3: return BackgroundComputationType.Poly3;
                case 4: return BackgroundComputationType.Poly4;
                case 5: return BackgroundComputationType.Poly5;
                case 6: return BackgroundComputationType.Poly6;
                case 7: return BackgroundComputationType.Poly7;
                case 8: return BackgroundComputationType.Poly8;
                default:
                    throw new Exception("Unsupported poly order: " + Order.ToString());
            }
        }
        public static int ToOrder(BackgroundComputationType CompType)
        {
            switch (CompType)
            {
                case BackgroundComputationType.Constant: return 0;
                case BackgroundComputationType.Linear: return 1;
                case BackgroundComputationType.Poly2: return 2;
                case BackgroundComputationType.Poly3: return 3;
                case BackgroundComputationType.Poly4: return 4;
                case BackgroundComputationType.Poly5: return 5;
                case BackgroundComputationType.Poly6: return 6;
                case BackgroundComputationType.Poly7: return 7;
                case BackgroundComputationType.Poly8: return 8;
                default:
                    throw new Exception("Unsupported comp type: " + CompType.ToString());
            }
        }
        /// <summary>
        /// Goes through ToOrder, so an unsupported type throws: Poly3 gives 3 and then "Poly3",
        /// while Constant gives "Constant".
        /// </summary>
        public static string ToString(BackgroundComputationType CompType)
        {
            return ToString(ToOrder(CompType));
        }
        /// <summary>
        /// Checks no range: 0 and 1 get names, and any other order, such as 9 or -1, becomes "Poly"
        /// plus the number, e.g. "Poly9".
        /// </summary>
        public static string ToString(int Order)
        {
            string ret = "Poly" + Order.ToString();
            if (Order == 0) { ret = "Constant"; }
            if (Order == 1) { ret = "Linear"; }
            return ret;
        }
    }

    [Serializable()]
    public class SpecialBackgroundCompParams
    {
        public SpecialBackgroundCompParams() { }
    }
    /// <summary>
    /// Pairs Values[i] with Masses[i] in two parallel lists; Set grows both lists together.
    /// </summary>
    [Serializable()]
    public class ConstantBackgroundCompParams : SpecialBackgroundCompParams
    {
        public List<Isotope> Masses = new List<Isotope>();
        public List<Value> Values = new List<Value>();
        public ConstantBackgroundCompParams() { }
        public ConstantBackgroundCompParams Clone()
        {
            ConstantBackgroundCompParams ret = new ConstantBackgroundCompParams();
            foreach (Isotope M in Masses)
            {
                ret.Masses.Add(M.Clone());
            }
            foreach (Value V in Values)
            {
                ret.Values.Add(V.Clone());
            }
            return ret;
        }

        /// <summary>
        /// Looks up by Isotope equality through Contains and IndexOf, so the first matching mass
        /// wins. It returns null when the mass is absent and throws when the list lengths differ.
        /// </summary>
        public Value Get(Isotope Mass)
        {
            //find the value with this mass
            if (Masses.Count != Values.Count)
            {
                throw new Exception("Unbalanced lists in Background.ConstantBackgroundCompParams object.");
            }
            if (Masses.Contains(Mass))
            {
                int Index = Masses.IndexOf(Mass);
                return Values[Index];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Replaces the value of an equal mass already present; otherwise it appends the pair to
        /// both lists.
        /// </summary>
        public void Set(Isotope Mass, Value Value)
        {
            if (Masses.Contains(Mass))
            {
                int Index = Masses.IndexOf(Mass);
                Values[Index] = Value;
            }
            else
            {
                Masses.Add(Mass);
                Values.Add(Value);
            }
        }

        /// <summary>
        /// Returns equality, not an ordering: the lengths must match and the entries must pair up
        /// in the same order under the != operators of Isotope and Value. The same pairs stored in
        /// a different order count as different.
        /// </summary>
        public bool CompareTo(ConstantBackgroundCompParams y)
        {
            if (Masses.Count != y.Masses.Count || Values.Count != y.Values.Count)
            {
                return false;
            }
            //masses
            for (int i = 0; i < Masses.Count; i++)
            {
                if (Masses[i] != y.Masses[i])
                {
                    return false;
                }
            }
            for (int i = 0; i < Values.Count; i++)
            {
                if (Values[i] != y.Values[i])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Folds each non-null mass, then each non-null value, as Hash*31+h. One mass with hash 5
        /// and no values gives 17*31+5 = 532. Overflow wraps in C#'s default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            int Hash = 17;
            if (Masses != null)
            {
                foreach (Chem.Isotope mass in Masses)
                {
                    if (mass != null)
                    {
                        Hash = Hash * 31 + mass.GetHashCode();
                    }
                }
            }
            if (Values != null)
            {
                foreach (MathLib.Value V in Values)
                {
                    if (V != null)
                    {
                        Hash = Hash * 31 + V.GetHashCode();
                    }
                }
            }
            return Hash;
        }
    }
}
