/*
 * Holds one quantification setup: the per-mass units, the U-Pb dating ratios and the quantified
 * ratios, plus the laser-parameter masks, options and flags that control how a project's masses
 * are quantified. It is stored and loaded with XmlSerializer. After construction or loading,
 * CheckAndUpdateQSProperties (reached through its two public wrappers) fills in missing options
 * and U-Pb ratios and drops units whose Mass.A is 0. Given a project, it also trims the mass list
 * to the project and switches off features the project cannot support. Query methods gather
 * masses, elements, reference materials, internal standards and MassRatioResultKeys from the
 * lists, mostly gated by the three Enable flags. Validate and its helpers return the worst
 * ValidationResult they find, with their messages joined by new lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Processing.AAS;
using LADRlib.Processing.Overlaps;
using LADRlib.Util;

namespace LADRlib.Analysis
{
    /// <summary>
    /// IComparable orders instances by UniqueName, so List&lt;QuantSetup&gt;.Sort() sorts them by
    /// name. The public fields and the parameterless constructor are what XmlSerializer reads and
    /// writes.
    /// </summary>
    [Serializable]
    public class QuantSetup : IComparable<QuantSetup>
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string. Clone copies this string, so a clone carries
        /// the same identity as its source.
        /// </summary>
        public string GUID = Guid.NewGuid().ToString();
        /// <summary>
        /// Used in the U-Pb data view key built by GetDataViewKey, in every log message written
        /// during the repair checks, and by CompareTo for ordering. It is left out of the XML when
        /// null or empty.
        /// </summary>
        public string UniqueName;
        public string MineralName;
        [XmlElement(ElementName = "LE")]
        public DateTime LastEdited = DateTime.UtcNow;
        [XmlElement(ElementName = "FC")]
        public DateTime FirstCreated = DateTime.UtcNow;
        /// <summary>
        /// XmlSerializer calls a ShouldSerializeX method before writing member X and skips the
        /// member when it returns false. These two names are therefore written only when they hold
        /// text.
        /// </summary>
        public bool ShouldSerializeUniqueName() { return !string.IsNullOrEmpty(UniqueName); }
        public bool ShouldSerializeMineralName() { return !string.IsNullOrEmpty(MineralName); }
        /// <summary>
        /// Kind is forced to Utc before ToLocalTime, so the stored value is always read as UTC,
        /// whatever Kind deserialization or an assignment left on it. These derived properties are
        /// not written to XML.
        /// </summary>
        [XmlIgnore]
        public DateTime LastEditedLocal { get { return DateTime.SpecifyKind(LastEdited, DateTimeKind.Utc).ToLocalTime(); } }
        [XmlIgnore]
        public DateTime FirstCreatedLocal { get { return DateTime.SpecifyKind(FirstCreated, DateTimeKind.Utc).ToLocalTime(); } }

        /// <summary>
        /// TruncateMassList sets this to true when it removes at least one unit. Nothing in this
        /// class sets it back to false, and it is written only while it is true.
        /// </summary>
        [XmlElement(ElementName = "T")]
        public bool TruncatedMassList = false;
        public bool ShouldSerializeTruncatedMassList() { return TruncatedMassList; }

        /// <summary>
        /// Selects how concentrations are computed. GetApplicabilityRuleTypes offers atomic-percent
        /// rule types only for NORM and NORM_IS, and stage 2 of the AAS validation warns when IS is
        /// combined with such rules.
        /// </summary>
        public QuantCalcType QuantCalculationType = QuantCalcType.NORM_IS;
        /// <summary>
        /// Both totals start at 100 and Clone copies them separately. No code in this class keeps
        /// them in step.
        /// </summary>
        public Value NormCalculationTotalValue = new Value(100);
        public double NormCalculationTotal = 100;

        /// <summary>
        /// Both flags are written only when true. ApplyDownHoleFractionationCorrection gates the
        /// trace-element branches of the mask getters, AnyDownHoleForTraceElements and
        /// ValidateTraceElementsDownHole. ApplySecondaryStandardCorrections gates
        /// ValidateTraceElementsSecStdCorrection and the log book check in ValidateTraceElements.
        /// </summary>
        public bool ApplySecondaryStandardCorrections = false;
        public bool ShouldSerializeApplySecondaryStandardCorrections() { return ApplySecondaryStandardCorrections; }
        public bool ApplyDownHoleFractionationCorrection = false;
        public bool ShouldSerializeApplyDownHoleFractionationCorrection() { return ApplyDownHoleFractionationCorrection; }
        /// <summary>
        /// Null after the parameterless constructor until SetQuantSetupOptionsToDefault or
        /// CheckAndUpdateQSProperties fills it. AASEnabled, the AAS validators and GetProxyRatio
        /// read options from it, so they need one of those calls first.
        /// </summary>
        public ModularOptions QuantOptions = null;       
        /// <summary>
        /// By default the down-hole and secondary-standard masks match spot size only, and the
        /// calibration mask matches nothing. The getters below hand these masks out for
        /// trace-element keys only. U-Pb dating and quantified ratios use the masks held in
        /// UPbDatingOptions and RatiosToQuantify instead.
        /// </summary>
        public LaserParamsMask DownHoleFractLaserParamsMask = new LaserParamsMask(LaserParamsMaskMatching.SpotSizeOnly);
        public LaserParamsMask CalibrationLaserParamsMask = new LaserParamsMask(LaserParamsMaskMatching.None);
        public LaserParamsMask SecondaryStandardsLaserParamsMask = new LaserParamsMask(LaserParamsMaskMatching.SpotSizeOnly);

        /// <summary>
        /// Trace-element quantification defaults to on, so it is written only when switched off.
        /// The other two flags default to off and are written only when on. A file that lacks one
        /// of these elements reloads to the default.
        /// </summary>
        public bool EnableTraceElementQuant = true;
        public bool ShouldSerializeEnableTraceElementQuant() { return !EnableTraceElementQuant; }
        public bool EnableUPbDating = false;
        public bool ShouldSerializeEnableUPbDating() { return EnableUPbDating; }
        [XmlElement(ElementName = "EQR")]
        public bool EnableQuantRatios = false;
        public bool ShouldSerializeEnableQuantRatios() { return EnableQuantRatios; }
        /// <summary>
        /// Holds one unit per mass: CheckAndAddMass skips any mass already present by
        /// Isotope.Equals. Most lookups below return the first unit whose Mass matches.
        /// </summary>
        public List<QuantSetupUnit> QuantSetups = new List<QuantSetupUnit>();
        /// <summary>
        /// IsTimePointValid and IsTimePeriodValid accept a value when any listed period contains
        /// it. An empty list accepts nothing.
        /// </summary>
        public List<TimePeriod> ApplicableTimeperiods = new List<TimePeriod>();
        [XmlElement(ElementName = "INT")]
        public QuantOverlaps Interferences = new QuantOverlaps();
        /// <summary>
        /// Null after the parameterless constructor. CheckAndUpdateQSProperties replaces it
        /// whenever it is null or has no ratios. Clone and TrimAllNames read it directly, so it
        /// must be set before they are called.
        /// </summary>
        public RadiogenicDating.UPbDating UPbDatingOptions;     
        [XmlElement(ElementName = "RTQ")]
        public QuantifiedRatios RatiosToQuantify = new QuantifiedRatios();
        /// <summary>
        /// Auto and Computed both make GetProxyRatio build the rule that derives U-238 from U-235;
        /// Measured builds no rule. The value is written only when it is not Auto.
        /// CheckAndUpdateQSProperties forces Measured when the project lacks U-235 or U-238.
        /// </summary>
        [XmlElement(ElementName = "MF58")]
        public MassFilteringOption MassFilteringU235U238 = MassFilteringOption.Auto;
        public bool ShouldSerializeMassFilteringU235U238() { return MassFilteringU235U238 != MassFilteringOption.Auto; }
        /// <summary>
        /// CPS threshold for the ThresholdOver test of that proxy rule. It is written only when it
        /// differs exactly from the 1e6 default.
        /// </summary>
        [XmlElement(ElementName = "MFCR58")]
        public double MassFilteringU235U238_AutoCountRate = 1e6;
        public bool ShouldSerializeMassFilteringU235U238_AutoCountRate() { return MassFilteringU235U238_AutoCountRate != 1e6; }
        /// <summary>
        /// SetQuantSetupOptionsToDefault replaces this with a new, empty history.
        /// </summary>
        [XmlElement(ElementName = "TH")]
        public AASTuneHistory TuneHistory = new AASTuneHistory();
        [XmlElement(ElementName = "A")]
        public QuantSetupApplicability Applicability = new QuantSetupApplicability();
        [XmlElement(ElementName = "EM")]
        public QuantSetupElementMapping ElementMapping = new QuantSetupElementMapping();
        /// <summary>
        /// Reads and writes the "AAS.002.General.Enabled" option in QuantOptions rather than a
        /// field. QuantOptions must therefore be set before this property is used, and the property
        /// itself is not written to XML.
        /// </summary>
        [XmlIgnore]
        public bool AASEnabled
        {
            get { return QuantOptions.GetOption("AAS.002.General.Enabled").BooleanValue; }
            set { QuantOptions.GetOption("AAS.002.General.Enabled").Set(value); }
        }

        /// <summary>
        /// Free text. TrimAllNames trims it, and it is written only when it is not null or empty.
        /// </summary>
        public string Notes;
        public bool ShouldSerializeNotes() { return !string.IsNullOrEmpty(Notes); }


        #region Constructors

        /// <summary>
        /// XmlSerializer needs this constructor, and Clone uses it. It leaves QuantOptions and
        /// UPbDatingOptions null, so a loaded QS should next go through
        /// CheckAndUpdateQSPropertiesInProfile or CheckAndUpdateQSPropertiesInProject.
        /// </summary>
        public QuantSetup() { }

        /// <summary>
        /// The order matters. Options come from the profile first. Next the masses are added, each
        /// new unit taking DefaultIS as its internal standard, and the element mapping is set to
        /// its default. Only then does the full check run, which with a project also removes any
        /// listed mass the project does not define.
        /// </summary>
        public QuantSetup(string Name, Profile WorkingProfile, Project WorkingProject, List<Isotope> ListOfMasses, Isotope DefaultIS)
        {
            UniqueName = Name;
            SetQuantSetupOptionsToDefault(WorkingProfile);
            CheckAndAddMasses(ListOfMasses, DefaultIS);

            CheckAndUpdateQSProperties(WorkingProfile, WorkingProject);
        }

        #endregion

        #region Get and validate


        /// <summary>
        /// Returns clones of the masses of each unit for the element that is not excluded from the
        /// total, in list order. An element with no units gives an empty list.
        /// </summary>
        public List<Isotope> GetMassesNotExcluded(ElementSymbol anEl)
        {
            List<Isotope> result = new List<Isotope>();

            foreach (QuantSetupUnit QSU in QuantSetups)
            {
                if ((QSU.Mass.Symbol == anEl) & (!QSU.ExcludeFromTotal))
                {
                    result.Add(QSU.Mass.Clone());
                }
            }

            return result;
        }

        /// <summary>
        /// Same as GetMassesNotExcluded, but excluded units are kept as well.
        /// </summary>
        public List<Isotope> GetMasses(ElementSymbol anEl)
        {
            List<Isotope> result = new List<Isotope>();

            foreach (QuantSetupUnit QSU in QuantSetups)
            {
                if (QSU.Mass.Symbol == anEl)
                {
                    result.Add(QSU.Mass.Clone());
                }
            }

            return result;
        }

        /// <summary>
        /// Distinct element symbols in the order they first appear in QuantSetups. An element
        /// measured on several isotopes appears once.
        /// </summary>
        public List<ElementSymbol> GetMeasuredElements()
        {
            List<ElementSymbol> result = new List<ElementSymbol>();

            foreach (QuantSetupUnit QSU in QuantSetups)
            {
                if (!result.Contains(QSU.Mass.Symbol))
                {
                    result.Add(QSU.Mass.Symbol);
                }
            }

            return result;
        }

        /// <summary>
        /// Measured elements come first. Any element found only in a stoichiometry compound is
        /// appended after them.
        /// </summary>
        public List<ElementSymbol> GetMeasuredAndStoichElements()
        {
            List<ElementSymbol> result = GetMeasuredElements();

            foreach (ElementSymbol aSym in GetAllStoichCompoundElements())
            {
                if (!result.Contains(aSym))
                {
                    result.Add(aSym);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the applicability rule types that this quant setup is applicable to.
        /// </summary>
        /// <returns></returns>
        public List<ApplicabilityRuleType> GetApplicabilityRuleTypes()
        {

            List<ApplicabilityRuleType> result = new List<ApplicabilityRuleType>();

            // A null Applicability, an unparseable formula and a formula with no atoms all give an
            // empty list.
            if (Applicability == null)
            {
                return result;
            }

            MineralFormula formula = MineralFormulaParser.FromString(Applicability.ChemicalFormula);

            if (formula == null)
            {
                return result;
            }

            if (formula.NumberOfAtoms <= 0)
            {
                return result;
            }

            // Weight-percent rules require a formula without substitutions.
            if(!formula.AnySubstitutions())
            {
                result.Add(ApplicabilityRuleType.WeightPercent);
            }

            // Example: with QuantCalculationType NORM and every element of the formula measured,
            // AtomicPercent is added. Under IS neither atomic type is ever added. The single &
            // runs AllElementsMeasuredByQS even when the type test fails.
            if(formula.AllElementsMeasuredByQS(this) & (QuantCalculationType == QuantCalcType.NORM_IS | QuantCalculationType == QuantCalcType.NORM))
            {
                result.Add(ApplicabilityRuleType.AtomicPercent);
            }    
            
            // From here the checks use the formula without its anions. A formula whose anions are
            // not measured but whose cations are can therefore get CationAtomicPercent without
            // AtomicPercent.
            formula.RemoveAnions();

            if (formula.AllElementsMeasuredByQS(this) & (QuantCalculationType == QuantCalcType.NORM_IS | QuantCalculationType == QuantCalcType.NORM))
            {
                result.Add(ApplicabilityRuleType.CationAtomicPercent);
            }
            return result;
        }


        /// <summary>
        /// Gets a data view key for this QS, with the DataViewOption set to Both.
        /// </summary>
        /// <param name="QuantPurpose"></param>
        /// <returns></returns>
        public DataViewKey GetDataViewKey(QuantificationPurpose QuantPurpose)
        {
            // Only U-Pb dating has a named view, "UPbCommonLead_" followed by UniqueName, so
            // renaming the QS changes that key. Every other purpose gets a default key.
            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return new DataViewKey();                
                case QuantificationPurpose.UPbDating:
                    return new DataViewKey("UPbCommonLead_" + this.UniqueName, DataViewOption.Both);
                case QuantificationPurpose.QuantifiedRatios:
                    return new DataViewKey();                
                default:
                    return new DataViewKey();
            }
        }       
      
       
        /// <summary>
        /// Returns the required LaserParamsMask for a particular application, or
        /// returns an empty lasermask.
        /// </summary>
        /// <param name="QuantApplication"></param>
        /// <returns></returns>
        public LaserParamsMask GetDownHoleParamsMask(MassRatioResultKey MassRatioKey)
        {
            // The order of cases in a C# switch does not matter, so the leading default only
            // handles purposes not listed. Trace elements get DownHoleFractLaserParamsMask only
            // when the mass has a unit, that unit has a down-hole model, and
            // ApplyDownHoleFractionationCorrection is on. Otherwise they get a mask that matches
            // nothing.
            switch (MassRatioKey.QuantPurpose)
            {
                default:
                    return new LaserParamsMask(LaserParamsMaskMatching.None);
                case QuantificationPurpose.TraceElementAnalysis:
                    QuantSetupUnit QSU = GetQuantSetupUnit(MassRatioKey.Mass);
                    if (QSU == null || QSU.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None || !ApplyDownHoleFractionationCorrection)
                    {
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    }
                    return this.DownHoleFractLaserParamsMask;               
                case QuantificationPurpose.UPbDating:
                    // U-Pb ratios have no global switch here: any ratio found with a down-hole
                    // model gets the mask from UPbDatingOptions. UPbDatingOptions must be
                    // non-null.
                    RadiogenicRatio UPbRatio = UPbDatingOptions.GetRatio(MassRatioKey);
                    if (UPbRatio == null || UPbRatio.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None)
                    {
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    }
                    return this.UPbDatingOptions.DownHoleFractLaserParamsMask;                    
                case QuantificationPurpose.QuantifiedRatios:
                    QuantifiedRatio QR = RatiosToQuantify.GetRatio(MassRatioKey);
                    // As in the trace branch, a quantified ratio gets its mask only while
                    // ApplyDownHoleCorrections is on. Keep this in step with
                    // GetCalibrationsParamsMask.
                    if (QR == null || QR.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None || !RatiosToQuantify.ApplyDownHoleCorrections)
                    {
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    }
                    return this.RatiosToQuantify.LaserParamsMask;
            }
        }

        /// <summary>
        /// Returns the required LaserParamsMask for a particular application, or
        /// returns an empty lasermask.
        /// </summary>
        /// <param name="QuantApplication"></param>
        /// <returns></returns>
        public LaserParamsMask GetCalibrationsParamsMask(MassRatioResultKey MassRatioKey)
        {
            // Gated exactly like GetDownHoleParamsMask. Only the trace-element result differs,
            // returning CalibrationLaserParamsMask. U-Pb dating and quantified ratios return the
            // same masks as for down-hole correction.
            switch (MassRatioKey.QuantPurpose)
            {
                default:
                    return new LaserParamsMask(LaserParamsMaskMatching.None);
                case QuantificationPurpose.TraceElementAnalysis:
                    QuantSetupUnit QSU = GetQuantSetupUnit(MassRatioKey.Mass);
                    if (QSU == null || QSU.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None || !ApplyDownHoleFractionationCorrection)
                    {
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    }
                    return this.CalibrationLaserParamsMask;
                case QuantificationPurpose.UPbDating:
                    RadiogenicRatio UPbRatio = UPbDatingOptions.GetRatio(MassRatioKey);
                    if (UPbRatio == null || UPbRatio.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None)
                    {
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    }
                    return this.UPbDatingOptions.DownHoleFractLaserParamsMask;                   
                case QuantificationPurpose.QuantifiedRatios:
                    QuantifiedRatio QR = RatiosToQuantify.GetRatio(MassRatioKey);
                    if (QR == null || QR.DownHoleModel == Processing.DownHoleFract.FractCorrModel.None || !RatiosToQuantify.ApplyDownHoleCorrections)
                    {
                        return new LaserParamsMask(LaserParamsMaskMatching.None);
                    }
                    return this.RatiosToQuantify.LaserParamsMask;
            }
        }

        /// <summary>
        /// Gets the params mask for applying secondary standard corrections to 
        /// published calibration values.
        /// </summary>
        /// <param name="MassRatioKey"></param>
        /// <returns></returns>
        public LaserParamsMask GetSecondaryStandardsParamsMask(MassRatioResultKey MassRatioKey)
        {
            // Unlike the two getters above, trace elements get SecondaryStandardsLaserParamsMask
            // without any check on the mass or a flag. Quantified ratios get the single
            // RatiosToQuantify mask without a down-hole check.
            switch (MassRatioKey.QuantPurpose)
            {
                default:
                    return new LaserParamsMask(LaserParamsMaskMatching.None);
                case QuantificationPurpose.TraceElementAnalysis:
                    return this.SecondaryStandardsLaserParamsMask;                   
                case QuantificationPurpose.UPbDating:
                    // Asking for a U-Pb secondary-standard mask throws rather than returning a
                    // mask.
                    throw new Exception("Unsupported option for secondary standard correction.");
                case QuantificationPurpose.QuantifiedRatios:
                    return this.RatiosToQuantify.LaserParamsMask;
            }
        }


        /// <summary>
        /// Makes sure that this quant setup has a sick set of modular options from the profile.
        /// Plus set interful default of UPb dating.
        /// </summary>
        /// <param name="aProfile"></param>
        public void CheckAndUpdateQSPropertiesInProfile(Profile WorkingProfile)
        {
            // With no project, only the profile-side checks run: options, stoichiometry names, the
            // U-Pb object created without EstablishDefaultRatios, and removal of corrupted
            // entries.
            CheckAndUpdateQSProperties(WorkingProfile, null);
        }

        /// <summary>
        /// Makes sure that this quant setup has a sick set of modular options from the profile.
        /// Plus set interful default of UPb dating and sets default Ins.
        /// </summary>
        /// <param name="aProfile"></param>
        public void CheckAndUpdateQSPropertiesInProject(Profile WorkingProfile, Project WorkingProject)
        {
            // With a project, this also trims the mass list to the project, reconciles U-Pb ratios
            // and mass filtering with the project's masses, and runs the AAS settings check.
            CheckAndUpdateQSProperties(WorkingProfile, WorkingProject);
        }

        /// <summary>
        /// Repairs this QS in place and logs a warning for each repair. Later steps rely on earlier
        /// ones: QuantOptions exists before the AAS check reads it, and UPbDatingOptions is
        /// non-null before the project checks call into it.
        /// </summary>
        private void CheckAndUpdateQSProperties(Profile WorkingProfile, Project WorkingProject)
        {
            // The QS defaults are derived from the profile's option set, and ValidateAllDefaults
            // below checks the existing options against them.
            ModularOptions defaultsForQS = ModularOptionDefaults.GetQuantSetupDefaults(WorkingProfile.Options);

            if (this.QuantOptions == null)
            {
                // A QS loaded without options gets a new, empty Module set, which is then checked
                // against the profile defaults.
                this.QuantOptions = new ModularOptions(ModularOptionsUse.Module);
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Created new modular options list for QS: \"" + this.UniqueName + "\".");
            }

            // Use is forced to Module even for options that came from a file.
            this.QuantOptions.Use = ModularOptionsUse.Module;
            this.QuantOptions.ValidateAllDefaults(defaultsForQS);

            // Names are set before corrupted units are removed, so a unit dropped below has
            // already contributed to the compound names.
            this.SetStoichFormulaEffectiveNames();

            // A missing object, a missing list and an empty list all count as unset.
            if (this.UPbDatingOptions == null || this.UPbDatingOptions.Ratios == null || this.UPbDatingOptions.Ratios.Count <= 0)
            {
                this.UPbDatingOptions = new UPbDating();
                if (WorkingProject != null)
                {
                    // EstablishDefaultRatios needs the project, so a check without a project
                    // leaves the new object without default ratios.
                    this.UPbDatingOptions.EstablishDefaultRatios(WorkingProject);
                }

                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Set default UPb dating ratios for QS: \"" + this.UniqueName + "\".");
            }

            //Remove incomplete (corrupted) QS entries
            List<QuantSetupUnit> unitsToRemove = new List<QuantSetupUnit>();

            // Units with Mass.A equal to 0 are collected in one pass and removed in a second, so
            // the index walk is not disturbed while the list changes.
            for (int i=0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];

                if (qsu.Mass.A == 0)
                {
                    unitsToRemove.Add(qsu);
                }
            }

            foreach(QuantSetupUnit qsu in unitsToRemove)
            {
                this.QuantSetups.Remove(qsu);                
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning,"Removed corrupted entry ( " + qsu.Mass.ToString() + ") in quant setup list for QS: \"" + this.UniqueName + "\".");                
            }

            //Remove incomplete (corrupted) QuantifiedRatio entries
            List<QuantifiedRatio> ratiosToRemove = new List<QuantifiedRatio>();

            // Removal of quantified ratios also takes two passes, because a List<T> throws if it
            // changes during foreach enumeration. A ratio is dropped when either of its masses has
            // A equal to 0.
            foreach (QuantifiedRatio QR in this.RatiosToQuantify.Ratios)
            {
                // A null MassRatio is dropped here, and the log message below allows for it.
                if (QR.MassRatio == null || QR.MassRatio.Mass1.A == 0 || QR.MassRatio.Mass2.A == 0)
                {
                    ratiosToRemove.Add(QR);
                }
            }

            foreach (QuantifiedRatio QR in ratiosToRemove)
            {
                this.RatiosToQuantify.Ratios.Remove(QR);
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Removed corrupted entry (" + (QR.MassRatio == null ? "" : QR.MassRatio.MassRatioString) + ") in quantified ratio list for QS: \"" + this.UniqueName + "\".");
            }

            //Service that needs a project
            if (WorkingProject != null)
            {
                // Drops units for masses the project no longer defines, and sets TruncatedMassList
                // when anything is removed.
                this.TruncateMassList(WorkingProject.ProjectData.ListOfMasses);

                //If the project acquired U-Pb masses make sure ratios are oK
                this.UPbDatingOptions.CheckRatiosAgainstProject(WorkingProject);

                //If the project lost its U-Pb masses make sure ratios are oK
                if (!this.UPbDatingOptions.IsUPbAvailable(WorkingProject))
                {
                    this.EnableUPbDating = false;
                }

                // GetProxyRatio throws when a source mass is missing from the project, so without
                // both U-235 and U-238 the filtering falls back to Measured, which builds no rule.
                if(!this.IsMassFilteringU235U238Available(WorkingProject))
                {
                    this.MassFilteringU235U238 = MassFilteringOption.Measured;
                }               

                // Runs last, after truncation, so it sees the final mass list and settings.
                AAS.CheckAASSettings(WorkingProject, this);
            }
        }

        /// <summary>
        /// Returns the applicable MassRatioKeys depending on parameters supplied.
        /// </summary>
        /// <param name="IncludeTraces"></param>
        /// <param name="IncludeUPb"></param>
        /// <param name="IncludeRatios"></param>
        /// <returns></returns>
        public List<MassRatioResultKey> GetMassRatioKeys(QuantificationPurpose QuantPurpose)
        {
            // Maps a purpose onto one of the three include flags. An unknown purpose gives an
            // empty list.
            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return GetMassRatioKeys(true,false,false);
                case QuantificationPurpose.UPbDating:
                    return GetMassRatioKeys(false, true, false);
                case QuantificationPurpose.QuantifiedRatios:
                    return GetMassRatioKeys(false, false, true);
                default:
                    return new List<MassRatioResultKey>();
            }
        }

        /// <summary>
        /// Returns the applicable MassRatioKeys depending on parameters supplied.
        /// </summary>
        /// <param name="IncludeTraces"></param>
        /// <param name="IncludeUPb"></param>
        /// <param name="IncludeRatios"></param>
        /// <returns></returns>
        public List<MassRatioResultKey> GetMassRatioKeys(bool IncludeTraces, bool IncludeUPb, bool IncludeQuantRatios)
        {
            // A group is included only when both its argument and its Enable flag are true. Keys
            // come out as traces, then U-Pb ratios, then quantified ratios. Example: (true, true,
            // false) with U-Pb dating disabled returns only the trace keys, one per unit.
            List<MassRatioResultKey> result = new List<MassRatioResultKey>();

            if (IncludeTraces & this.EnableTraceElementQuant)
            {
                for (int i = 0; i < this.QuantSetups.Count; i++)
                {
                    result.Add(this.QuantSetups[i].GetRatioResultKey());
                }
            }

            if (IncludeUPb & this.EnableUPbDating)
            {
                for (int i = 0; i < this.UPbDatingOptions.Ratios.Count; i++)
                {
                    result.Add(this.UPbDatingOptions.Ratios[i].GetRatioResultKey());
                }
            }

            if (IncludeQuantRatios & this.EnableQuantRatios)
            {
                for (int i = 0; i < this.RatiosToQuantify.Ratios.Count; i++)
                {
                    result.Add(this.RatiosToQuantify.Ratios[i].GetRatioResultKey());
                }
            }

            return result;
        }
        #endregion

        #region Clone
        /// <summary>
        /// Builds an independent copy for editing. Nested objects are cloned rather than shared,
        /// while GUID, names and timestamps are copied unchanged, so the copy keeps the source's
        /// identity.
        /// </summary>
        public QuantSetup Clone()
        {
            // NormCalculationTotalValue, the three masks, UPbDatingOptions and Interferences are
            // cloned without a null test, so they must be set.
            QuantSetup result = new QuantSetup();

            result.GUID = this.GUID;
            result.UniqueName = this.UniqueName;
            result.MineralName = this.MineralName;
            result.FirstCreated = this.FirstCreated;
            result.LastEdited = this.LastEdited;
            result.QuantCalculationType = this.QuantCalculationType;
            result.TruncatedMassList = this.TruncatedMassList;
            result.NormCalculationTotalValue = this.NormCalculationTotalValue.Clone();
            result.NormCalculationTotal = this.NormCalculationTotal;
            result.ApplySecondaryStandardCorrections = this.ApplySecondaryStandardCorrections;
            result.ApplyDownHoleFractionationCorrection = this.ApplyDownHoleFractionationCorrection;
            // QuantOptions is cloned here only when present. The guarded copy below also
            // overwrites this one.
            result.QuantOptions = this.QuantOptions != null ? this.QuantOptions.Clone() : null;
            result.DownHoleFractLaserParamsMask = this.DownHoleFractLaserParamsMask.Clone();
            result.CalibrationLaserParamsMask = this.CalibrationLaserParamsMask.Clone();
            result.SecondaryStandardsLaserParamsMask = this.SecondaryStandardsLaserParamsMask.Clone();
            result.EnableTraceElementQuant = this.EnableTraceElementQuant;
            result.EnableUPbDating = this.EnableUPbDating;
            result.EnableQuantRatios = this.EnableQuantRatios;
            result.UPbDatingOptions = this.UPbDatingOptions.Clone();
            result.Interferences = this.Interferences.Clone();

            // Units and time periods are cloned one by one, so the lists of the clone and the
            // source hold separate entries.
            for (int i = 0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];
                result.QuantSetups.Add(qsu.Clone());
            }

            foreach (TimePeriod TP in this.ApplicableTimeperiods)
            {
                result.ApplicableTimeperiods.Add(TP.Clone());
            }

            if (QuantOptions != null)
            {
                result.QuantOptions = this.QuantOptions.Clone();
            }
            else
            {
                // A null QuantOptions becomes an empty Module option set in the clone rather than
                // null.
                result.QuantOptions = new ModularOptions(ModularOptionsUse.Module);
            }           

            // For RatiosToQuantify, TuneHistory, ElementMapping and Applicability, a null source
            // leaves the clone with the default object from its field initializer, not null.
            if (RatiosToQuantify != null)
            {
                result.RatiosToQuantify = RatiosToQuantify.Clone();
            }

            result.MassFilteringU235U238 = MassFilteringU235U238;
            result.MassFilteringU235U238_AutoCountRate = MassFilteringU235U238_AutoCountRate;

            if(TuneHistory != null)
            {
                result.TuneHistory = TuneHistory.Clone();
            }

            if (ElementMapping != null)
            {
                result.ElementMapping = ElementMapping.Clone();
            }

            if (Applicability != null)
            {
                result.Applicability = Applicability.Clone();
            }

            result.Notes = this.Notes;
            return result;
        }

        #endregion

        #region Helper methods to set this class up.

        /// <summary>
        /// Sets the Quant Setup options to the defaults defined in the profile
        /// </summary>
        /// <param name="ParentProfile"></param>
        public void SetQuantSetupOptionsToDefault(Profile ParentProfile)
        {
            // Replaces any existing QuantOptions outright with the profile's QS defaults, dropping
            // changes made to this QS.
            QuantOptions = ModularOptionDefaults.GetQuantSetupDefaults(ParentProfile.Options);

            // The profile flag picks Computed, otherwise Measured. Only Computed adds the U-235
            // proxy rule in GetProxyRatio.
            MassFilteringU235U238 = ParentProfile.Options.GetOption("Profile.MassFiltering.001.U235U238DefaultEnabled").BooleanValue ? MassFilteringOption.Computed : MassFilteringOption.Measured;
            // The auto threshold also comes from the profile and overwrites any value set on this
            // QS.
            MassFilteringU235U238_AutoCountRate = ParentProfile.Options.GetOption("Profile.MassFiltering.001.U235U238DefaultU238ThresholdCPS").DoubleValue;

            // The tune history is reset, discarding any earlier tuning records of this QS.
            TuneHistory = new AASTuneHistory();
        }
       
        /// <summary>
        /// One containing period is enough. An empty ApplicableTimeperiods list gives false for
        /// every time point.
        /// </summary>
        public bool IsTimePointValid(double TimePoint)
        {
            foreach (TimePeriod TP in ApplicableTimeperiods)
            {
                if (TP.Contains(TimePoint))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsTimePeriodValid(TimePeriod TimePeriod)
        {
            // A null period is never valid. Otherwise a single listed period must contain the
            // whole period, as decided by TimePeriod.Contains.
            if (TimePeriod == null)
            {
                return false;
            }

            foreach (TimePeriod TP in ApplicableTimeperiods)
            {
                if (TP.Contains(TimePeriod))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks a mass and element symbol against what is stored in this class.
        /// </summary>
        /// <param name="Mass"></param>
        public bool IsMassAndElementSymbolDefined(Isotope Mass)
        {
            // Matches on both ExactA and element symbol, unlike IsMassValueDefined, which ignores
            // the symbol.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit QSU = QuantSetups[i];

                if (QSU.Mass.ExactA == Mass.ExactA && QSU.Mass.Symbol == Mass.Symbol)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsMassDefined(Isotope Mass, bool CompareByMassValue)
        {
            // With CompareByMassValue true only ExactA is compared, so a different element with
            // the same ExactA counts as defined. With false, Isotope.Equals is used.
            if (CompareByMassValue)
            {
                return IsMassValueDefined(Mass.ExactA);
            }
            else
            {
                return IsMassDefined(Mass);
            }
        }

        /// <summary>
        /// Checks a mass against what is stored in this class.
        /// </summary>
        /// <param name="Mass"></param>
        public bool IsMassDefined(Isotope Mass)
        {
            // Uses Isotope.Equals, the same test that CheckAndAddMass and GetQuantSetupUnit rely
            // on.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                if (QuantSetups[i].Mass.Equals(Mass))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses exact decimal equality on ExactA, with no tolerance.
        /// </summary>
        public bool IsMassValueDefined(decimal MassValue)
        {
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                if (QuantSetups[i].Mass.ExactA == MassValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks a mass against what is stored in this class.
        /// </summary>
        /// <param name="Mass"></param>
        /// <param name="DefaultIS"></param>
        public void CheckAndAddMass(Isotope Mass, Isotope DefaultIS)
        {
            // Keeps QuantSetups free of Equals-duplicates. An existing unit is left as it is, so
            // DefaultIS does not replace its internal standard.
            if (IsMassDefined(Mass))
            {
                return;
            }

            // The new unit takes DefaultIS as its internal standard. Its other settings come from
            // the QuantSetupUnit constructor.
            QuantSetups.Add(new QuantSetupUnit(Mass, DefaultIS));
        }

        /// <summary>
        /// For each Mass in Masses that is not already defined,
        /// creates a new Quant Setup record for that Mass using the
        /// default Quant setup properties.
        /// </summary>
        /// <param name="Mass"></param>
        public void CheckAndAddMasses(List<Isotope> Masses, Isotope DefaultIS)
        {
            // Duplicates within Masses are added once. The element mapping is reset to its default
            // only after all masses are in place, so it sees the full list.
            foreach (Isotope aMass in Masses)
            {
                CheckAndAddMass(aMass, DefaultIS);
            }

            this.ElementMapping.SetDefaultMapping(this);
        }

        /// <summary>
        /// Example: units with ExactA values 24, 25, 24 return false at the third unit. An empty
        /// list returns true. The check takes time quadratic in the number of units.
        /// </summary>
        public bool AreAllMassValuesUnique()
        {
            List<decimal> massValues = new List<decimal>();

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit QSU = QuantSetups[i];

                if (massValues.Contains(QSU.Mass.ExactA))
                {
                    return false;
                }
                else
                {
                    massValues.Add(QSU.Mass.ExactA);
                }
            }

            return true;
        }

        #endregion

        #region Utilities for standards.

        public void TrimAllNames()
        {
            // Trims every user-entered name in place, including the reference-material names of
            // each unit and quantified ratio and the U-Pb ratio texts, so later name lookups
            // compare trimmed strings.
            UniqueName = Tools.Trim(UniqueName);
            MineralName = Tools.Trim(MineralName);
            Notes = Tools.Trim(Notes);

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit QSU = QuantSetups[i];
                for (int j = 0; j < QSU.StandardReferenceMaterials.Count; j++)
                {
                    QSU.StandardReferenceMaterials[j] = Tools.Trim(QSU.StandardReferenceMaterials[j]);
                }
                for (int j = 0; j < QSU.SecondarySRMs.Count; j++)
                {
                    QSU.SecondarySRMs[j] = Tools.Trim(QSU.SecondarySRMs[j]);
                }
            }

            // UPbDatingOptions must be non-null here.
            foreach (RadiogenicRatio ratio in UPbDatingOptions.Ratios)
            {
                ratio.Name = Tools.Trim(ratio.Name);
                ratio.SRMName = Tools.Trim(ratio.SRMName);
                ratio.Description = Tools.Trim(ratio.Description);
            }

            foreach (QuantifiedRatio qr in RatiosToQuantify.Ratios)
            {
                for (int j = 0; j < qr.StandardReferenceMaterials.Count; j++)
                {
                    qr.StandardReferenceMaterials[j] = Tools.Trim(qr.StandardReferenceMaterials[j]);
                }
                for (int j = 0; j < qr.SecondarySRMs.Count; j++)
                {
                    qr.SecondarySRMs[j] = Tools.Trim(qr.SecondarySRMs[j]);
                }
            }
        }

        /// <summary>
        /// Returns a list of all primary SRMs used in trace element calibration
        /// calculations by this QS.
        /// </summary>
        /// <returns></returns>
        public List<string> GetTraceElementCalibrationRMs()
        {
            List<string> result = new List<string>();

            // Returns nothing while trace-element quantification is off. Names are collected in
            // order of first appearance and compared with ordinary string equality, so names that
            // differ only by case stay separate. Blank and whitespace-only names are skipped.
            if (EnableTraceElementQuant)
            {
                for (int i = 0; i < this.QuantSetups.Count; i++)
                {
                    foreach (string SRMName in this.QuantSetups[i].StandardReferenceMaterials)
                    {
                        if (!(string.IsNullOrEmpty(SRMName) | string.IsNullOrWhiteSpace(SRMName)))
                        {
                            if (!result.Contains(SRMName))
                            {
                                result.Add(SRMName);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a list of all primary SRMs used in UPb dating calculations
        /// by this QS.
        /// </summary>
        /// <returns></returns>
        public List<string> GetUPbCalibrationRMs()
        {
            List<string> result = new List<string>();

            // Only the ratios returned by GetRatiosToQuantify contribute, one SRMName each, with
            // blank names and repeats skipped.
            if (EnableUPbDating)
            {
                foreach (RadiogenicRatio aRatio in UPbDatingOptions.GetRatiosToQuantify())
                {
                    if (!(string.IsNullOrEmpty(aRatio.SRMName) | string.IsNullOrWhiteSpace(aRatio.SRMName)))
                    {
                        if (!result.Contains(aRatio.SRMName))
                        {
                            result.Add(aRatio.SRMName);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a list of all primary SRMs used in quantified ratio calculations
        /// by this QS.
        /// </summary>
        /// <returns></returns>
        public List<string> GetQuantRatioCalibrationRMs()
        {
            List<string> result = new List<string>();

            // Applies the same filtering as the trace-element list to the primary reference
            // materials of every quantified ratio, while ratios are enabled.
            if (EnableQuantRatios)
            {
                foreach (QuantifiedRatio qr in RatiosToQuantify.Ratios)
                {
                    foreach (string SRMName in qr.StandardReferenceMaterials)
                    {
                        if (!(string.IsNullOrEmpty(SRMName) | string.IsNullOrWhiteSpace(SRMName)))
                        {
                            if (!result.Contains(SRMName))
                            {
                                result.Add(SRMName);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Union of the three lists, in the order trace, U-Pb, ratios, with repeats removed. Each
        /// part already respects its own Enable flag, so a disabled purpose adds nothing.
        /// </summary>
        public List<string> GetAllCalibrationRMs()
        {
            List<string> result = new List<string>();

            foreach (string rmName in GetTraceElementCalibrationRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            foreach (string rmName in GetUPbCalibrationRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            foreach (string rmName in GetQuantRatioCalibrationRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike GetMassRatioKeys, this throws for an unknown purpose instead of returning an
        /// empty list.
        /// </summary>
        public List<string> GetAllCalibrationRMs(QuantificationPurpose QuantPurpose)
        {
            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return GetTraceElementCalibrationRMs();
                case QuantificationPurpose.UPbDating:
                    return GetUPbCalibrationRMs();
                case QuantificationPurpose.QuantifiedRatios:
                    return GetQuantRatioCalibrationRMs();
                default:
                    throw new Exception("Unsupported quant purpose.");
            }
        }

        /// <summary>
        /// Returns a list of all secondary SRMs used in trace element
        /// calculations by this QS.
        /// </summary>
        /// <returns></returns>
        public List<string> GetTraceElementSecondaryRMs()
        {
            List<string> result = new List<string>();
            // Gated by EnableTraceElementQuant only. ApplySecondaryStandardCorrections is not
            // consulted when collecting these names.
            if (EnableTraceElementQuant)
            {
                for (int i = 0; i < this.QuantSetups.Count; i++)
                {
                    foreach (string SRMName in this.QuantSetups[i].SecondarySRMs)
                    {
                        if (!(string.IsNullOrEmpty(SRMName) | string.IsNullOrWhiteSpace(SRMName)))
                        {
                            if (!result.Contains(SRMName))
                            {
                                result.Add(SRMName);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a list of all secondary SRMs used in UPb dating calculations
        /// by this QS.
        /// </summary>
        /// <returns></returns>
        public List<string> GetUPbSecondaryRMs()
        {
            // Always a new, empty list, so U-Pb dating adds no secondary reference materials to
            // the combined lists.
            List<string> result = new List<string>();
            return result;
        }

        /// <summary>
        /// Returns a list of all secondary SRMs used in quantified ratio calculations
        /// by this QS.
        /// </summary>
        /// <returns></returns>
        public List<string> GetQuantRatioSecondaryRMs()
        {
            List<string> result = new List<string>();
            if (EnableQuantRatios)
            {
                foreach (QuantifiedRatio qr in RatiosToQuantify.Ratios)
                {
                    foreach (string SRMName in qr.SecondarySRMs)
                    {
                        if (!(string.IsNullOrEmpty(SRMName) | string.IsNullOrWhiteSpace(SRMName)))
                        {
                            if (!result.Contains(SRMName))
                            {
                                result.Add(SRMName);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns all secondary RM names as a list.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllSecondaryRMs()
        {
            // Combined in the order trace, U-Pb, ratios with repeats dropped, following the same
            // pattern as GetAllCalibrationRMs.
            List<string> result = new List<string>();

            foreach (string rmName in GetTraceElementSecondaryRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            foreach (string rmName in GetUPbSecondaryRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            foreach (string rmName in GetQuantRatioSecondaryRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            return result;
        }
       
        /// <summary>
        /// Throws for a purpose it does not know, like the calibration variant.
        /// </summary>
        public List<string> GetAllSecondaryRMs(QuantificationPurpose QuantPurpose)
        {
            switch (QuantPurpose)
            {
                case QuantificationPurpose.TraceElementAnalysis:
                    return GetTraceElementSecondaryRMs();
                case QuantificationPurpose.UPbDating:
                    return GetUPbSecondaryRMs();
                case QuantificationPurpose.QuantifiedRatios:
                    return GetQuantRatioSecondaryRMs();
                default:
                    throw new Exception("Unsupported quant purpose.");
            }

        }

        /// <summary>
        /// Returns all RM names as a list.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllRMs()
        {
            // Calibration names come first, then secondary names not already listed. A name used
            // in both roles appears once, at its calibration position.
            List<string> result = new List<string>();

            foreach (string rmName in GetAllCalibrationRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            foreach (string rmName in GetAllSecondaryRMs())
            {
                if (!result.Contains(rmName))
                {
                    result.Add(rmName);
                }
            }

            return result;
        }
        #endregion

        #region Stoichiomery Handling

        /// <summary>
        /// Checks if there are any stoich comopunds defined in this QS.
        /// </summary>
        /// <returns></returns>
        public bool AnyStoichCompounds()
        {
            // True as soon as any unit names a compound, whatever its ratio.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                if (QuantSetups[i].StoichiometryCompound != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns all stoichiometric compounds used
        /// </summary>
        /// <returns></returns>
        public List<ChemicalFormula> GetAllStoichCompounds()
        {
            // Distinct compounds in order of first use. Whether two compounds count as the same
            // follows ChemicalFormula's own equality.
            List<ChemicalFormula> result = new List<ChemicalFormula>();
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];
                if (qsu.StoichiometryCompound != null)
                {
                    if (!result.Contains(qsu.StoichiometryCompound))
                    {
                        result.Add(qsu.StoichiometryCompound);
                    }
                }
            }
            return result;
        }







        /// <summary>
        /// Returns a list of all elements known to this QS that are
        /// associated with stoichiometry compounds.  Useful for
        /// displaying normslation calculations (ppm-> %)
        /// </summary>
        /// <returns></returns>
        public List<ElementSymbol> GetAllStoichCompoundElements()
        {
            // Collects every component element of every unit's compound, each symbol once.
            // GetMeasuredAndStoichElements and SetStoichFormulaEffectiveNames both use this list.
            List<ElementSymbol> result = new List<ElementSymbol>();

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.StoichiometryCompound != null)
                {
                    foreach (ChemicalFormulaComponent component in qsu.StoichiometryCompound.Components)
                    {
                        if (!result.Contains(component.Element.Symbol))
                        {
                            result.Add(component.Element.Symbol);
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Rretunrs true if this mass belongs to a stoich compound.
        /// </summary>
        /// <param name="aMass"></param>
        /// <returns></returns>
        public bool IsAStoichCompoundComponent(Isotope aMass)
        {
            // A null mass or a mass without an element is never a component.
            if (aMass == null)
            {
                return false;
            }

            if (!aMass.HasElement())
            {
                return false;
            }

            // Matches by element symbol only, so any isotope of an element that appears in some
            // unit's compound counts, even when its own unit has no compound.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.StoichiometryCompound != null)
                {
                    foreach (ChemicalFormulaComponent component in qsu.StoichiometryCompound.Components)
                    {
                        if (aMass.Symbol == component.Element.Symbol)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rretunrs true if this mass is a single-element stoich compound
        /// </summary>
        /// <param name="aMass"></param>
        /// <returns></returns>
        public bool IsAStoichCompound(Isotope aMass)
        {
            if (aMass == null)
            {
                return false;
            }

            if (!aMass.HasElement())
            {
                return false;
            }

            // Only compounds with exactly one component qualify. A compound with several
            // components that contains the element does not.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.StoichiometryCompound != null)
                {
                    if (qsu.StoichiometryCompound.Components.Count == 1)
                    {
                        if (aMass.Symbol == qsu.StoichiometryCompound.Components[0].Element.Symbol)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns all masses with combine rations that are negative.
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetAllStoichSubstitutingMasses()
        {
            List<Isotope> result = new List<Isotope>();

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                // A negative StoichiometryRatio marks the unit as substituting into its compound.
                // Zero and positive ratios are left out.
                if (qsu.StoichiometryCompound != null && qsu.StoichiometryRatio < 0)
                {
                    if (!result.Contains(qsu.Mass))
                    {
                        result.Add(qsu.Mass);
                    }

                }
            }

            return result;
        }

        #endregion

        #region Exclusion Handling

        /// <summary>
        /// Returns true if this mass should be excluded from the total calculation.
        /// </summary>
        /// <param name="aMass"></param>
        /// <returns></returns>
        public bool MassExcludedFromTotal(Isotope aMass)
        {
            // A mass with no unit is treated as included in the total.
            QuantSetupUnit QSU = GetQuantSetupUnit(aMass);

            if (QSU == null)
            {
                return false;
            }

            return QSU.ExcludeFromTotal;
        }

        /// <summary>
        /// Returns a list of masses excluded from normalization calculations
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetExcludedMasses()
        {
            List<Isotope> result = new List<Isotope>();

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                // Distinct masses of the units flagged ExcludeFromTotal, in list order.
                if (qsu.ExcludeFromTotal && !result.Contains(qsu.Mass))
                {
                    result.Add(qsu.Mass);
                }
            }

            return result;
        }
        #endregion

        #region Helpers


        /// <summary>
        /// Returns true if this mass in this project will be quantified.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <param name="aMass"></param>
        /// <returns></returns>
        public bool WillMassBeQuantified(Profile WorkingProfile, Project WorkingProject, Isotope aMass)
        {
            // Requires a unit for the mass. EnableTraceElementQuant is not consulted here.
            QuantSetupUnit QSU = GetQuantSetupUnit(aMass);

            if (QSU == null)
            {
                return false;
            }

            string helpfulMessage = "";
            // Only an Error blocks the mass. A Warning or Information result from the calibration
            // check still lets it through.
            if (QSU.ValidateCalibration(WorkingProfile, WorkingProject, this, out helpfulMessage) == ValidationResult.Error)
            {
                return false;
            }

            // Every primary reference material of the unit must exist in the project and report
            // some composition for this mass. A unit with no reference materials passes this loop
            // and returns true.
            foreach (string srmName in QSU.StandardReferenceMaterials)
            {
                SRM.SRM RM = WorkingProject.StandardReferenceMaterials.GetByName(srmName);
                if (RM == null)
                {
                    return false;
                }
                if (RM.CheckComp(aMass) == SRM.CompositionType.None)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Validation

        /// <summary>
        /// Automatically determines what consitutes valid or invalid configurations
        /// in this QS for a particular project and profile.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="WorkingProject"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            // Runs the general, trace, U-Pb, quantified-ratio and interference checks in that
            // order and keeps the worst result, relying on the ValidationResult ordering in which
            // a larger value is more severe. Empty and whitespace-only messages are dropped.
            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;

            ValidationResult testResult = ValidationResult.OK;
            string temp = "";

            //General checks
            testResult = ValidateGeneral(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            //Check traces
            testResult = ValidateTraceElements(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            //Check UPbs
            testResult = ValidateUPbDating(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            //Check Quants Ratios
            testResult = ValidateQuantRatios(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }
            
            //Check overlaps
            testResult = Interferences.Validate(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            // The element-mapping check runs only when LADRlibSystem.DEVELOPMENT_VERSION is set.
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                testResult = ElementMapping.Validate(WorkingProfile, WorkingProject, this, out temp);
                if (testResult != ValidationResult.OK)
                {
                    if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                    {
                        helpfulMessages.Add(temp);
                    }
                    if (testResult > result)
                    {
                        result = testResult;
                    }
                }
            }

            // With no messages, the joined and trimmed text is an empty string.
            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Checks that this QS is actually quantifing something.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="WorkingProject"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateGeneral(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            // Returns Error when all three Enable flags are off. Any single enabled purpose
            // passes.
            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;
            
            if (!this.EnableTraceElementQuant & !this.EnableUPbDating & !this.EnableQuantRatios)
            {
                helpfulMessages.Add("No quantification enabled.");
                result = ValidationResult.Error;
            }
            
            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Checks for compatibility of a profile for trace elements.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="WorkingProject"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateTraceElements(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            // Returns OK with a null message when trace elements are off. Otherwise the message is
            // a joined string, which may be empty.
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;

            //Check that the secondary standard setting is off or on
            if (this.ApplySecondaryStandardCorrections == false
                && WorkingProject.LogBookLedger.ContainsAny(SampleType.SecondaryReferenceMaterial))
            {
                // Secondary reference materials in the log book while corrections are off raise
                // the result only to Information.
                string message = "Secondary Standards are present in the log book, but not used by QS \"" + this.UniqueName + "\".";
                ValidationResult localResult = ValidationResult.Information;
                helpfulMessages.Add(message);
                if (localResult > result)
                {
                    result = localResult;
                }
            }
            // Starts true and is cleared by the first unit that is not excluded, so it stays true
            // when every unit is excluded and also when QuantSetups is empty. Example: two units
            // both flagged ExcludeFromTotal raise the result to at least Warning.
            bool exclusionError = true;

            //Check all quant setup units
            for (int i = 0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];

                if (!qsu.ExcludeFromTotal)
                {
                    exclusionError = false;
                }

                string localHelpfulMessage;
                // Each unit's own result is merged by keeping the maximum, and its message is
                // added when it is not blank.
                ValidationResult localResult = qsu.Validate(WorkingProfile, WorkingProject, this, out localHelpfulMessage);

                if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                {
                    helpfulMessages.Add(localHelpfulMessage);
                }
                if (localResult > result)
                {
                    result = localResult;
                }
            }

            //Check for appropriate exclusion
            if (exclusionError)
            {
                ValidationResult localResult = ValidationResult.Warning;
                if (localResult > result)
                {
                    result = localResult;
                }
                helpfulMessages.Add("All masses are set to exclude from total.");
            }

            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Same shape as ValidateTraceElements, but it runs each unit's calibration check and skips
        /// the log book test. It repeats the all-excluded warning.
        /// </summary>
        public ValidationResult ValidateTraceElementsCalibration(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {

            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;
            
            bool exclusionError = true;

            //Check all quant setup units
            for (int i = 0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];

                if (!qsu.ExcludeFromTotal)
                {
                    exclusionError = false;
                }

                string localHelpfulMessage;
                ValidationResult localResult = qsu.ValidateCalibration(WorkingProfile, WorkingProject, this, out localHelpfulMessage);
                if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                {
                    helpfulMessages.Add(localHelpfulMessage);
                }
                if (localResult > result)
                {
                    result = localResult;
                }
            }

            //Check for appropriate exclusion
            if (exclusionError)
            {
                ValidationResult localResult = ValidationResult.Warning;
                if (localResult > result)
                {
                    result = localResult;
                }
                helpfulMessages.Add("All masses are set to exclude from total.");
            }


            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Merges each unit's stoichiometry check. This check has no exclusion warning.
        /// </summary>
        public ValidationResult ValidateTraceElementsStoichiometry(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;
                        
            //Check all quant setup units
            for (int i = 0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];

                string localHelpfulMessage;
                ValidationResult localResult = qsu.ValidateStoichiometry(WorkingProfile, WorkingProject, this, out localHelpfulMessage);
                if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                {
                    helpfulMessages.Add(localHelpfulMessage);
                }
                if (localResult > result)
                {
                    result = localResult;
                }
            }


            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Returns OK with a null message unless both trace quantification and secondary-standard
        /// corrections are on.
        /// </summary>
        public ValidationResult ValidateTraceElementsSecStdCorrection(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {

            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.ApplySecondaryStandardCorrections)
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;
            
            //Check all quant setup units
            for (int i = 0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];

                string localHelpfulMessage;
                ValidationResult localResult = qsu.ValidateSecStdCorrection(WorkingProfile, WorkingProject, this, out localHelpfulMessage);
                if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                {
                    helpfulMessages.Add(localHelpfulMessage);
                }
                if (localResult > result)
                {
                    result = localResult;
                }
            }
            
            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Skipped unless both trace quantification and ApplyDownHoleFractionationCorrection are
        /// on. It then merges each unit's down-hole check.
        /// </summary>
        public ValidationResult ValidateTraceElementsDownHole(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {

            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.ApplyDownHoleFractionationCorrection)
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;
            
            //Check all quant setup units
            for (int i = 0; i < this.QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = this.QuantSetups[i];

                string localHelpfulMessage;
                ValidationResult localResult = qsu.ValidateDownHole(WorkingProfile, WorkingProject, this, out localHelpfulMessage);
                if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                {
                    helpfulMessages.Add(localHelpfulMessage);
                }
                if (localResult > result)
                {
                    result = localResult;
                }
            }
            
            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        /// <summary>
        /// Checks for compatibility of a profile for UPb dating.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="WorkingProject"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateUPbDating(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {

            HelpfulMessage = null;

            if (!this.EnableUPbDating)
            {
                return ValidationResult.OK;
            }

            // A null UPbDatingOptions is replaced with a new object before validation, so
            // validating can change this QS.
            if (this.UPbDatingOptions == null)
            {
                this.UPbDatingOptions = new UPbDating();
            }

            // The message comes straight from UPbDatingOptions.Validate.
            return this.UPbDatingOptions.Validate(WorkingProfile, WorkingProject, out HelpfulMessage);
        }

        /// <summary>
        /// Checks for compatibility of a profile for qunat ratios.
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="WorkingProject"></param>
        /// <param name="HelpfulMessage"></param>
        /// <returns></returns>
        public ValidationResult ValidateQuantRatios(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {

            HelpfulMessage = null;

            if (!this.EnableQuantRatios)
            {
                return ValidationResult.OK;
            }

            // A null RatiosToQuantify is replaced in the same way before its validation.
            if (this.RatiosToQuantify == null)
            {
                this.RatiosToQuantify = new QuantifiedRatios();
            }

            return this.RatiosToQuantify.Validate(WorkingProfile, WorkingProject, out HelpfulMessage);
        }

        /// <summary>
        /// Runs the four AAS stages in order and keeps the worst result. Each stage repeats the
        /// trace-quantification and AASEnabled gates so it can also be called alone. AASEnabled
        /// needs QuantOptions to be set.
        /// </summary>
        public ValidationResult ValidateTraceElementsAAS(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.AASEnabled)
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;

            ValidationResult testResult = ValidationResult.OK;
            string temp = "";

            //Check that TOF keys are defined
            testResult = ValidateTraceElementsAAS_Stage1(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            //Check setup for trace elements
            testResult = ValidateTraceElementsAAS_Stage2(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            //Check setup for trace elements
            testResult = ValidateTraceElementsAAS_Stage3(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }

            //General settings
            testResult = ValidateTraceElementsAAS_General(WorkingProfile, WorkingProject, out temp);
            if (testResult != ValidationResult.OK)
            {
                if (!string.IsNullOrEmpty(temp) & !string.IsNullOrWhiteSpace(temp))
                {
                    helpfulMessages.Add(temp);
                }
                if (testResult > result)
                {
                    result = testResult;
                }
            }            

            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        public ValidationResult ValidateTraceElementsAAS_Stage1(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.AASEnabled)
            {
                return ValidationResult.OK;
            }

            Isotope tofMassUsed;
            List<Isotope> tofMassesDefined;
            // The TOF mass outputs are not used here. Only the pass or fail result and the message
            // from AAS matter, and a failure is an Error.
            if (!AAS.PerformStage1ValidityTest(WorkingProject, this, out tofMassUsed, out tofMassesDefined, out HelpfulMessage))
            {
                return ValidationResult.Error;
            }

            return ValidationResult.OK;
        }

        public ValidationResult ValidateTraceElementsAAS_Stage2(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.AASEnabled)
            {
                return ValidationResult.OK;
            }

            // Skipped unless the applicability settings are effective. The single check below
            // applies only to the Composition style.
            if (!this.Applicability.IsEffective())
            {
                return ValidationResult.OK;
            }

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;

            if(this.Applicability.AppStyle == QSApplicabilityStyle.Composition)
            {
                // Example: QuantCalculationType IS with any atomic-percent or
                // cation-atomic-percent rule gives a Warning. NORM and NORM_IS give OK, matching
                // the rule types GetApplicabilityRuleTypes offers.
                if(this.QuantCalculationType == QuantCalcType.IS & (this.Applicability.AnyAtomicPercentRules() | this.Applicability.AnyCationAtomicPercentRules()))
                {
                    string localHelpfulMessage = "Concentration rules based on atomic percent are present but the QS is quantified to an IS. Normalisation to a total is recommended.";
                    ValidationResult localResult = ValidationResult.Warning;
                    if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                    {
                        helpfulMessages.Add(localHelpfulMessage);
                    }
                    if (localResult > result)
                    {
                        result = localResult;
                    }
                }                
            }

            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }
        public ValidationResult ValidateTraceElementsAAS_Stage3(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.AASEnabled)
            {
                return ValidationResult.OK;
            }

            // An interval-selection option of "Disabled" turns this stage off.
            if (this.QuantOptions.GetOption("AAS.002.TraceElements.IntervalSelection").StringValue == "Disabled")
            {
                return ValidationResult.OK;
            }          

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;

            List<Isotope> teMasses = AASHelpers.GetTraceElementMasses(WorkingProject, this);
            // Zero trace masses is an Error and more than 20 is Information, each returned at once
            // with its own message; exactly 20 passes. Otherwise the message is the join of an
            // empty list, which is an empty string.
            if (teMasses.Count <= 0)
            {
                HelpfulMessage = "No trace elements have been selected.";
                return ValidationResult.Error;
            }
            else if (teMasses.Count > 20)
            {
                HelpfulMessage = "Filtering by many trace element masses may result in limited interval selection.";
                return ValidationResult.Information;
            }

            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        public ValidationResult ValidateTraceElementsAAS_General(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            HelpfulMessage = null;

            if (!this.EnableTraceElementQuant)
            {
                return ValidationResult.OK;
            }

            if (!this.AASEnabled)
            {
                return ValidationResult.OK;
            }            

            List<string> helpfulMessages = new List<string>();
            ValidationResult result = ValidationResult.OK;

            //Check list of SRMs for tuning.
            string SRMNamesToUse = this.QuantOptions.GetOption("AAS.002.General.RMsForTuning").StringValue;
            // The option holds comma-separated names. Empty entries are removed but names are not
            // trimmed, so a space after a comma becomes part of the next name. Each name unknown
            // to the project adds its own Error message.
            if (!string.IsNullOrEmpty(SRMNamesToUse))
            {
                string[] srmNames = SRMNamesToUse.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < srmNames.Length; i++)
                {
                    if (WorkingProject.StandardReferenceMaterials.GetByName(srmNames[i]) == null)
                    {
                        string localHelpfulMessage = "Unknown RM \"" + srmNames[i] + "\" in list of RMs to use for tuning.";
                        ValidationResult localResult = ValidationResult.Error;
                        if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                        {
                            helpfulMessages.Add(localHelpfulMessage);
                        }
                        if (localResult > result)
                        {
                            result = localResult;
                        }
                    }
                }
            }

            // Separately from the name list, having no tuning entries at all is an Error.
            if (TestAndTuneAAS.GetAllTuningEntries(WorkingProject, this).Count <= 0)
            {
                string localHelpfulMessage = "Insufficient samples available for tuning. Check list of RMs to use for tuning.";
                ValidationResult localResult = ValidationResult.Error;
                if (!string.IsNullOrEmpty(localHelpfulMessage) & !string.IsNullOrWhiteSpace(localHelpfulMessage))
                {
                    helpfulMessages.Add(localHelpfulMessage);
                }
                if (localResult > result)
                {
                    result = localResult;
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, helpfulMessages.ToArray()).Trim();
            return result;
        }

        #endregion

        #region UIhelpers

        /// <summary>
        /// Gets a string list of SRM names.
        /// </summary>
        /// <returns></returns>
        public string GetCalibrationSRMList()
        {
            // These UI helpers join names with ", " and return an empty string when nothing is
            // found.
            List<string> SRMs = GetAllCalibrationRMs();
            if (SRMs == null || SRMs.Count <= 0)
            {
                return "";
            }
            return string.Join(", ", SRMs.ToArray());
        }

        /// <summary>
        /// Gets a string list of SRM names.
        /// </summary>
        /// <returns></returns>
        public string GetSecondarySRMList()
        {
            List<string> SRMs = GetAllSecondaryRMs();
            if (SRMs == null || SRMs.Count <= 0)
            {
                return "";
            }
            return string.Join(", ", SRMs.ToArray());
        }

        /// <summary>
        /// Gets a string list of SRM names.
        /// </summary>
        /// <returns></returns>
        public string GetSRMList()
        {
            List<string> SRMs = GetAllRMs();
            if (SRMs == null || SRMs.Count <= 0)
            {
                return "";
            }
            return string.Join(", ", SRMs.ToArray());
        }

        /// <summary>
        /// Gets a string list of IS masses.
        /// </summary>
        /// <returns></returns>
        public string GetISList()
        {
            // Each internal-standard isotope is shown through its ToString, in the order
            // GetAllInternalStandardsForTraceElements returns them.
            List<Isotope> ISs = GetAllInternalStandardsForTraceElements();
            if (ISs == null || ISs.Count <= 0)
            {
                return "";
            }

            List<string> ISnames = new List<string>();

            foreach (Isotope ISMass in ISs)
            {
                ISnames.Add(ISMass.ToString());
            }

            return string.Join(", ", ISnames.ToArray());
        }

        /// <summary>
        /// Returns a list of all IS masses for trace elements.
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetAllInternalStandardsForTraceElements()
        {
            List<Isotope> result = new List<Isotope>();

            // Empty while trace quantification is off. Null internal standards are skipped, and
            // each isotope appears once.
            if (!this.EnableTraceElementQuant)
            {
                return result;
            }

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.InternalStandard != null)
                {
                    if (!result.Contains(qsu.InternalStandard))
                    {
                        result.Add(qsu.InternalStandard);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a list of all IS masses.
        /// </summary>
        /// <returns></returns>
        public List<Isotope> GetAllInternalStandards()
        {
            List<Isotope> result = new List<Isotope>();
           
            // After the trace-element internal standards, this adds Mass2 of each U-Pb ratio to
            // quantify and of each quantified ratio, so every ratio denominator counts as an
            // internal standard here. Each group is gated by its own Enable flag.
            if (EnableTraceElementQuant)
            {
                for (int i = 0; i < QuantSetups.Count; i++)
                {
                    QuantSetupUnit qsu = QuantSetups[i];

                    if (qsu.InternalStandard != null)
                    {
                        if (!result.Contains(qsu.InternalStandard))
                        {
                            result.Add(qsu.InternalStandard);
                        }
                    }
                }
            }

            if (EnableUPbDating)
            {
                foreach (RadiogenicRatio aRatio in UPbDatingOptions.GetRatiosToQuantify())
                {
                    // An isotope used by several ratios or units is listed once.
                    if (!result.Contains(aRatio.MeasuredRatio.Mass2))
                    {
                        result.Add(aRatio.MeasuredRatio.Mass2);
                    }
                }
            }

            if (EnableQuantRatios)
            {
                foreach(QuantifiedRatio qr in RatiosToQuantify.Ratios)
                {
                    if (!result.Contains(qr.MassRatio.Mass2))
                    {
                        result.Add(qr.MassRatio.Mass2);
                    }
                }
            }
          

            return result;
        }

        /// <summary>
        /// Give that this mass is measured, what individule is
        /// the internal standard?
        /// </summary>
        /// <param name="ForMass"></param>
        /// <returns></returns>
        public Isotope GetInternalStandard(Isotope ForMass)
        {
            // The first unit whose Mass equals ForMass wins. Null is returned both for an unknown
            // mass and for a unit without an internal standard.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.Mass.Equals(ForMass))
                {
                    return qsu.InternalStandard;
                }
            }

            return null;
        }

        /// <summary>
        /// Given that this mass is measured, returns the quant setup unit
        /// or null.
        /// </summary>
        /// <param name="ForMass"></param>
        /// <returns></returns>
        public QuantSetupUnit GetQuantSetupUnit(Isotope ForMass)
        {
            // Linear search with Isotope.Equals that returns the first match. The mask getters,
            // the exclusion check and WillMassBeQuantified all find units through this method.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.Mass.Equals(ForMass))
                {
                    return qsu;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true if there are any down hole corrections for 
        /// any traces.
        /// </summary>
        /// <returns></returns>
        public bool AnyDownHoleForTraceElements()
        {
            // The global switch is checked first, so with it off no unit's model matters.
            if (!this.ApplyDownHoleFractionationCorrection)
            {
                return false;
            }

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                if (QuantSetups[i].DownHoleModel != Processing.DownHoleFract.FractCorrModel.None)
                {
                    return true;
                }
            }

            return false;
        }

        public bool AnyDownHoleFractionationCorrection()
        {
            // A single & always evaluates both operands, so UPbDatingOptions and RatiosToQuantify
            // must be non-null even when their purpose is disabled. Returns true as soon as one
            // enabled purpose has a down-hole model.
            if (EnableTraceElementQuant & AnyDownHoleForTraceElements())
            {
                return true;
            }

            if (EnableUPbDating & UPbDatingOptions.AnyDownHoleForUPb())
            {
                return true;
            }

            if (EnableQuantRatios & RatiosToQuantify.AnyDownHoleForQuantRatios())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Given that this SRM is measured, what are the Internal standards?
        /// If different masses have different internal standards 
        /// </summary>
        /// <param name="ForMass"></param>
        /// <returns></returns>
        public List<Isotope> GetInternalStandards(string SRMName)
        {
            List<Isotope> result = new List<Isotope>();

            // Not gated by EnableTraceElementQuant, and there is no null test, so a unit without
            // an internal standard puts null into the result. SRM names must match exactly.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.StandardReferenceMaterials.Contains(SRMName))
                {
                    if (!result.Contains(qsu.InternalStandard))
                    {
                        result.Add(qsu.InternalStandard);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the number of masses for this QS.
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfMasses()
        {
            // Counts units, including those excluded from the total.
            return QuantSetups.Count;
        }

        /// <summary>
        /// Given the WM, the standard and the IS, what masses could possibly apply?
        /// Used for doing averages.
        /// </summary>
        /// <param name="ForMass"></param>
        /// <returns></returns>
        public List<Isotope> GetValidMasses(string SRMName, Isotope InternalStandard)
        {
            List<Isotope> result = new List<Isotope>();

            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                // Keeps the units calibrated on SRMName whose internal standard equals
                // InternalStandard under ==, adding each mass once.
                if (qsu.StandardReferenceMaterials.Contains(SRMName)
                    && qsu.InternalStandard == InternalStandard)
                {
                    if (!result.Contains(qsu.Mass))
                    {
                        result.Add(qsu.Mass);
                    }
                }
            }

            return result;
        }



        /// <summary>
        /// For a given MaskKey:  Gets the list of available and approved calibration standards
        /// for elements in Forelement
        /// </summary>
        /// <param name="aKey"></param>
        /// <returns></returns>
        public List<string> GetCalibrationSRMs(MassRatioResultKey aKey)
        {
            List<string> names = new List<string>();
            // Trace keys get a copy of the unit's list. U-Pb keys get the ratio's single SRMName,
            // added even if it is blank. Quantified-ratio keys get the list held by the matching
            // ratio. Other purposes get an empty list.
            switch (aKey.QuantPurpose)
            {
                default:
                    break;
                case QuantificationPurpose.TraceElementAnalysis:
                    names = GetCalibrationSRMsForTraceElements(aKey.Mass);
                    break;
                case QuantificationPurpose.UPbDating:
                    RadiogenicRatio ratio = UPbDatingOptions.GetRatio(aKey);
                    if (ratio != null)
                    {
                        names.Add(ratio.SRMName);
                    }
                    break;
                case QuantificationPurpose.QuantifiedRatios:
                    names = RatiosToQuantify.GetRatio(aKey).StandardReferenceMaterials;
                    break;
            }
            return names;
        }

        /// <summary>
        /// Gets the list of available and approved calibration standards
        /// for elements in Forelement
        /// </summary>
        /// <param name="ForElement"></param>
        /// <param name="aProject"></param>
        /// <returns></returns>
        public List<string> GetCalibrationSRMsForTraceElements(Isotope ForMass)
        {
            // Returns a new list copied from the first matching unit, so changing it does not
            // alter the unit. An unknown mass gives an empty list.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.Mass.Equals(ForMass))
                {
                    return new List<string>(qsu.StandardReferenceMaterials);
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Gets the list of available and approved secondary standards
        /// for elements in Forelement
        /// </summary>
        /// <param name="ForElement"></param>
        /// <param name="aProject"></param>
        /// <returns></returns>
        public List<string> GetSecondarySRMsForTraceElements(Isotope ForMass)
        {
            // Matches the unit with == and returns a copy of its secondary list, or an empty list
            // when no unit matches.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.Mass == ForMass)
                {
                    return new List<string>(qsu.SecondarySRMs);
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Removes masses not present in list.
        /// Used prior to saving quant setups to the profile when the masses
        /// defined in the instrument profile have changed.
        /// </summary>
        /// <param name="ValidMasses"></param>
        public void TruncateMassList(List<Isotope> ValidMasses)
        {
            List<Isotope> inValidMasses = new List<Isotope>();
            List<QuantSetupUnit> inValidQuantSetups = new List<QuantSetupUnit>();

            // Membership in ValidMasses follows List.Contains, which uses Isotope equality. Units
            // are gathered first and removed after the scan.
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (!ValidMasses.Contains(qsu.Mass))
                {
                    inValidMasses.Add(qsu.Mass);
                    inValidQuantSetups.Add(qsu);
                }
            }

            foreach (QuantSetupUnit qsu in inValidQuantSetups)
            {
                QuantSetups.Remove(qsu);
                // The flag is set once anything is removed, and it is never cleared here.
                TruncatedMassList = true;
            }

            // The element mapping is trimmed using the elements still measured after removal and
            // the masses just dropped.
            ElementMapping.Truncate(this.GetMeasuredElements(), inValidMasses);

        }

        #endregion
        #region Comparison

        public int CompareTo(QuantSetup OtherQS)
        {
            // Orders by UniqueName with culture-sensitive string comparison, so sorting a list of
            // QS orders them by name. UniqueName must be non-null on this instance.
            return UniqueName.CompareTo(OtherQS.UniqueName);
        }
        #endregion

        #region Helpers for stoich compounds

        /// <summary>
        /// Gets a dictionary that defines which element symbols are 
        /// associated with a stoich compound (including substitutions).
        /// There are two element symbol types returned as a list-- those
        /// subtracted and those added.  Those subtracted will have nemgative
        /// stoich ratio computed masses.
        /// </summary>
        /// <returns></returns>
        public Dictionary<ChemicalFormula, List<ElementSymbol>> GetStoichCompoundsWithSubstitutions()
        {
            // Besides building the map, this clears EffectiveName on the compound of every unit
            // that has one, including compounds without substitutions.
            // SetStoichFormulaEffectiveNames depends on that reset.
            Dictionary<ChemicalFormula, List<ElementSymbol>> result = new Dictionary<ChemicalFormula, List<ElementSymbol>>();

            //Determine element symbols included in compounds
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                if (qsu.StoichiometryCompound != null)
                {
                    qsu.StoichiometryCompound.EffectiveName = "";
                }

                // Only units with a negative ratio add their element symbol under their compound.
                // A compound reached only through positive ratios does not become a key.
                if ((qsu.StoichiometryCompound != null) & (qsu.StoichiometryRatio < 0))
                {
                    if (!result.ContainsKey(qsu.StoichiometryCompound))
                    {
                        result[qsu.StoichiometryCompound] = new List<ElementSymbol>();                        
                    }
                    if (!result[qsu.StoichiometryCompound].Contains(qsu.Mass.Symbol))
                    {
                        result[qsu.StoichiometryCompound].Add(qsu.Mass.Symbol);                        
                    }
                }
            }

            //Sort
            List<ChemicalFormula> keys = new List<ChemicalFormula>(result.Keys);
            Dictionary<ChemicalFormula, string> stoichCompoundUniqueNameDictionary = new Dictionary<ChemicalFormula, string>();
            
            foreach (ChemicalFormula CF in keys)
            {
                // Each symbol list is sorted by the default ordering of ElementSymbol, so names
                // built from it do not depend on unit order.
                result[CF].Sort();
                
            }

            return result;
        }

        /// <summary>
        /// Sets the effective names in every stoich formula
        /// </summary>
        public void SetStoichFormulaEffectiveNames()
        {
            // The element set is read before GetStoichCompoundsWithSubstitutions clears the
            // effective names. Afterwards only compounds with substitutions get a name again, and
            // the rest keep an empty EffectiveName.
            List<ElementSymbol> stoichCompEls = GetAllStoichCompoundElements();

            Dictionary<ChemicalFormula, string> stoichCompoundUniqueNameDictionary = new Dictionary<ChemicalFormula, string>();
            Dictionary<ChemicalFormula, List<ElementSymbol>> stoichCompoundsWithEls = GetStoichCompoundsWithSubstitutions();

            //Make unique names
            foreach (ChemicalFormula CF in new List<ChemicalFormula>(stoichCompoundsWithEls.Keys))
            {                
                // The name is the formula text followed by the sorted substituting symbols, all
                // comma-separated inside parentheses.
                string uniqueName = "(" + CF.ToString() + "," + string.Join(",", stoichCompoundsWithEls[CF].ToArray()) + ")";
                stoichCompoundUniqueNameDictionary[CF] = uniqueName;
            }
            //Determine fiorumla to use when computing element concentration
            for (int i = 0; i < QuantSetups.Count; i++)
            {
                QuantSetupUnit qsu = QuantSetups[i];

                // A unit's compound gets the name only if GetStoichCompoundsWithSubstitutions
                // keyed that compound, meaning at least one unit substitutes into it.
                if (qsu.StoichiometryCompound != null && stoichCompoundUniqueNameDictionary.ContainsKey(qsu.StoichiometryCompound))
                {
                    qsu.StoichiometryCompound.EffectiveName = stoichCompoundUniqueNameDictionary[qsu.StoichiometryCompound];
                }

                // Branch order matters: membership in any compound is tested before the unit's own
                // compound and ratio, so such an element gets an empty FormulaString even when its
                // ratio is positive.
                if (stoichCompEls.Contains(qsu.Mass.Symbol))
                { 
                    qsu.FormulaString = ""; //In this case don't compute this element because it will have been computed in the stoch compound.                    
                }
                else if (qsu.StoichiometryCompound == null | qsu.StoichiometryRatio == 0)
                {
                    qsu.FormulaString = qsu.Mass.SymbolString;                    
                }
                else if (qsu.StoichiometryRatio < 0)
                {
                    qsu.FormulaString = "";   //In this case don't compute this element because it will have been computed in the stoch compound.
                }
                else
                {
                    // A positive ratio is split into two multipliers by
                    // ChemMath.RatioToMultipliers, and the mass and its compound are combined into
                    // one formula string.
                    double multiplier1;
                    double multiplier2;

                    ChemMath.RatioToMultipliers(qsu.StoichiometryRatio, out multiplier1, out multiplier2);

                    qsu.FormulaString = ChemMath.SimpleCombine(qsu.Mass, multiplier1, qsu.StoichiometryCompound, multiplier2, false);
                }
            }

        }
        #endregion

        /// <summary>
        /// Checks if U235 and U238 are in the project.
        /// </summary>
        /// <param name="WorkingProject"></param>
        /// <returns></returns>
        public bool IsMassFilteringU235U238Available(Project WorkingProject)
        {
            // Both U-235 and U-238 must be defined in the project data; one alone is not enough.
            return WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.U, 235)) && WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.U, 238));
        }

        public ProxyRatio GetProxyRatio(Project WorkingProject, Isotope MassA, Isotope MassB)
        {
            // Builds at most one rule. For Auto or Computed, the rule maps source U-235 to output
            // U-238 with the option's U238/U235 conversion factor, the ThresholdOver rule on a CPS
            // threshold of MassFilteringU235U238_AutoCountRate, and measured background. Measured
            // adds no rule.
            List<ProxyRule> rules = new List<ProxyRule>();

            if(MassFilteringU235U238 == MassFilteringOption.Auto | MassFilteringU235U238 == MassFilteringOption.Computed)
            {
                ProxyRule rule = new ProxyRule();
                rule.Proxy = new ProxyMass();
                rule.Proxy.SourceMass = new Isotope(ElementSymbol.U, 235);
                rule.Proxy.OutputMass = new Isotope(ElementSymbol.U, 238);
                // The factor is read from QuantOptions on each call, so QuantOptions must be set.
                rule.Proxy.ConversionFactor = QuantOptions.GetOption("QSQuant.MassFiltering.DefaultRatioOfU238/U235").ValueValue;
                rule.ProxySubRule = ProxySubstitutionRule.ThresholdOver;
                rule.ThresholdType = DataPointDataType.CPS;
                rule.ProxyRuleThreshold = MassFilteringU235U238_AutoCountRate;
                rule.BackgroundRule = ProxyBackgroundRule.UseMeasured;
                rules.Add(rule);
            }

            ProxyRatio result = new ProxyRatio();

            // A rule attaches to side A or side B when that side's mass is == to the rule's output
            // mass, U-238. Example: MassA U-238 and MassB U-235 put the rule on side A only.
            foreach(ProxyRule rule in rules)
            {
                if(rule.Proxy.OutputMass == MassA)
                {
                    result.ProxyA = rule;
                }
                if (rule.Proxy.OutputMass == MassB)
                {
                    result.ProxyB = rule;
                }
            }

            // If the ratio is not enabled after matching, null is returned.
            if(!result.IsEnabled())
            {
                return null;
            }

            // The unmatched side gets a plain ProxyMass on its own mass with measured background,
            // so a returned ratio always has both sides set.
            if(!result.IsEnabledA())
            {
                result.ProxyA = new ProxyRule();
                result.ProxyA.Proxy = new ProxyMass(MassA);
                result.ProxyA.BackgroundRule = ProxyBackgroundRule.UseMeasured;
            }

            if (!result.IsEnabledB())
            {
                result.ProxyB = new ProxyRule();
                result.ProxyB.Proxy = new ProxyMass(MassB);
                result.ProxyB.BackgroundRule = ProxyBackgroundRule.UseMeasured;
            }

            // For each enabled side, the source mass must be in the project, and if that side
            // filters, its output mass too; a missing mass throws. In the example above, U-235
            // must be defined for side A, and U-238 as well when IsFilteringA is true.
            if (result.IsEnabledA())
            {
                if(!WorkingProject.ProjectData.IsMassDefined(result.ProxyA.Proxy.SourceMass))
                {
                    throw new Exception(string.Format("Invalid mass filter. Source mass {0} is not present in the project.", result.ProxyA.Proxy.SourceMass));
                }
                if(result.IsFilteringA() && !WorkingProject.ProjectData.IsMassDefined(result.ProxyA.Proxy.OutputMass))
                {
                    throw new Exception(string.Format("Invalid mass filter. Output mass {0} is not present in the project.", result.ProxyA.Proxy.OutputMass));
                }
            }

            if (result.IsEnabledB())
            {
                if (!WorkingProject.ProjectData.IsMassDefined(result.ProxyB.Proxy.SourceMass))
                {
                    throw new Exception(string.Format("Invalid mass filter. Source mass {0} is not present in the project.", result.ProxyB.Proxy.SourceMass));
                }
                if (result.IsFilteringB() && !WorkingProject.ProjectData.IsMassDefined(result.ProxyB.Proxy.OutputMass))
                {
                    throw new Exception(string.Format("Invalid mass filter. Output mass {0} is not present in the project.", result.ProxyB.Proxy.OutputMass));
                }
            }

            return result;
        }
    }
}
