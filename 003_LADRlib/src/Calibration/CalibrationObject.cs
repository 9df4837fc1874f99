/*
 * Holds one calibration definition: the analyte and internal-standard isotopes, the quant setup
 * and reference material it belongs to, the time periods integrated for it, and its laser and
 * conversion settings. These are persisted through XmlSerializer with short element names, and
 * ShouldSerialize methods leave out values still at their defaults. Computed results such as curve
 * and yield equations and uncertainties are stored in private cache fields through Set methods and
 * read back through Get methods that throw until they are set. Every change to the integration
 * periods goes through TimePeriodsChanged, which empties all caches and clears IsAutoDefault, so
 * results must be set again after editing periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.MathLib;
using LADRlib.LogBook;
using LADRlib.SRM;
using LADRlib.Chem;
using LADRlib.RuleSet;
using LADRlib.Util;
using LADRlib.Misc;
using LADRlib.Analysis;

namespace LADRlib.Calibration
{
    /// <summary>
    /// Instances order themselves through CompareTo, copy through Clone, and can be tested for
    /// merge compatibility with CompareToForMerge.
    /// </summary>
    [Serializable]
    public class CalibrationObject : IComparable<CalibrationObject>
    {
        /// <summary>
        /// Periods whose signal is integrated for this calibration; the add methods keep the list
        /// sorted and free of equal entries, and every edit through them clears the caches.
        /// </summary>
        [XmlElement(ElementName = "IPS")]
        public List<TimePeriod> IntegrationPeriods = new List<TimePeriod>();

        [XmlElement(ElementName = "QS")]
        public string QuantSetupName;

        [XmlElement(ElementName = "UN")]
        public string UniqueName;

        /// <summary>
        /// Rules for when this calibration applies; its first applicable period is the primary sort
        /// key in CompareTo.
        /// </summary>
        [XmlElement(ElementName = "TV")]
        public TimeperiodRuleset TimeValidity = new TimeperiodRuleset();

        [XmlElement(ElementName = "CT")]
        public CalibrationComputationType CompType = CalibrationComputationType.Linear;

        /// <summary>
        /// Analyte isotope; together with InternalStandard it forms EffectiveRatio and the display
        /// name built by SetName.
        /// </summary>
        [XmlElement(ElementName = "M")]
        public Isotope Mass = new Isotope();

        [XmlElement(ElementName = "IS")]
        public Isotope InternalStandard = new Isotope();

        [XmlElement(ElementName = "RM")]
        public string StandardReferenceMaterial;

        [XmlElement(ElementName = "IAD")]
        public bool IsAutoDefault = false;

        [XmlElement(ElementName = "ATPS")]
        public bool AllowTimeperiodSelection = true;

        /// <summary>
        /// Starts as the enum value 0, and ShouldSerializeQuantPurpose omits it while it equals
        /// Unknown.
        /// </summary>
        [XmlElement(ElementName = "QP")]
        public QuantificationPurpose QuantPurpose = 0;

        [XmlElement(ElementName = "LP")]
        public LaserParams LaserParameters = new LaserParams();

        /// <summary>
        /// The default mask uses LaserParamsMaskMatching.None, and
        /// ShouldSerializeLaserParametersMask compares against that same value to decide whether to
        /// write it.
        /// </summary>
        [XmlElement(ElementName = "LPM")]
        public LaserParamsMask LaserParametersMask = new LaserParamsMask(LaserParamsMaskMatching.None);

        /// <summary>
        /// Optional; only counts once IsQuantFactorPresent confirms it is non-null and enabled,
        /// which changes MeasuredRatio, SetName and both quant factor terms.
        /// </summary>
        [XmlElement(ElementName = "QF")]
        public QuantFactor QuantificationFactor;

        [XmlElement(ElementName = "P")]
        public ProxyRatio Proxies;

        [XmlElement(ElementName = "DC")]
        public Colour DisplayColour;

        /// <summary>
        /// Reset to false by ClearCache and copied by Clone; not written to XML.
        /// </summary>
        [XmlIgnore]
        public bool CachesFilled = false;
        /// <summary>
        /// Private fields are ignored by XmlSerializer, so none of these cached results survive
        /// serialization and must be recomputed after loading.
        /// </summary>
        private Equation ExternalCache_EquationCPS;
        private Equation ExternalCache_EquationCPS_Intercept;
        private Error ExternalCache_SignalUncertainty;
        private Composition ExternalCache_IS_Comp;
        private Composition ExternalCache_Mass_Comp;
        private Tuple<int, string> ExternalCache_YieldErrorCodes;
        private Equation ExternalCache_YieldCPS;
        private Equation ExternalCache_YieldCPS_Intercept;
        private Equation ExternalCache_CurveUncertainty;
        private Error ExternalCache_ConcentrationUncertainty;
        private Error ExternalCache_MicroHeterogeneity;

        #region Serialization Helpers
        /// <summary>
        /// XmlSerializer calls each ShouldSerialize method for its matching member and skips that
        /// member when it returns false; names that are null, empty or only whitespace are omitted.
        /// </summary>
        public bool ShouldSerializeQuantSetupName()
        {
            return (!String.IsNullOrEmpty(this.QuantSetupName) && !String.IsNullOrWhiteSpace(this.QuantSetupName));
        }
        public bool ShouldSerializeUniqueName()
        {
            return (!String.IsNullOrEmpty(this.UniqueName) && !String.IsNullOrWhiteSpace(this.UniqueName));
        }
        public bool ShouldSerializeIntegrationPeriods()
        {
            return ((this.IntegrationPeriods != null) && (this.IntegrationPeriods.Count > 0));
        }
        public bool ShouldSerializeTimeValidity()
        {
            return ((this.TimeValidity != null) && (!this.TimeValidity.IsEmpty()));
        }
        /// <summary>
        /// Linear is the field default, so it is written only when it differs.
        /// </summary>
        public bool ShouldSerializeCompType()
        {
            return ((this.CompType != CalibrationComputationType.Linear));
        }
        public bool ShouldSerializeMass()
        {
            return ((this.Mass != null) && (!this.Mass.Equals(new Isotope())));
        }
        public bool ShouldSerializeInternalStandard()
        {
            return ((this.InternalStandard != null) && (!this.InternalStandard.Equals(new Isotope())));
        }
        public bool ShouldSerializeStandardReferenceMaterial()
        {
            return ((!String.IsNullOrEmpty(this.StandardReferenceMaterial)) && (!String.IsNullOrWhiteSpace(this.StandardReferenceMaterial)));
        }
        public bool ShouldSerializeIsAutoDefault()
        {
            return (this.IsAutoDefault);
        }
        /// <summary>
        /// AllowTimeperiodSelection defaults to true, so only a false value is written.
        /// </summary>
        public bool ShouldSerializeAllowTimeperiodSelection()
        {
            return (!this.AllowTimeperiodSelection);
        }
        public bool ShouldSerializeQuantPurpose()
        {
            return (this.QuantPurpose != QuantificationPurpose.Unknown);
        }
        public bool ShouldSerializeLaserParameters()
        {
            return ((this.LaserParameters != null) && (!this.LaserParameters.Equals(new LaserParams())));
        }
        public bool ShouldSerializeLaserParametersMask()
        {
            return ((this.LaserParametersMask != null) && (!this.LaserParametersMask.Equals(new LaserParamsMask(LaserParamsMaskMatching.None))));
        }
        public bool ShouldSerializeQuantificationFactor()
        {
            return (this.QuantificationFactor != null);
        }
        public bool ShouldSerializeProxies()
        {
            return (this.Proxies != null);
        }
        public bool ShouldSerializeDisplayColour()
        {
            return (this.DisplayColour != null);
        }
        #endregion


        /// <summary>
        /// Built fresh on every read, so changes to Mass or InternalStandard are reflected at once.
        /// </summary>
        [XmlIgnore]     
        public IsotopeRatio EffectiveRatio      
        {
            get
            {
                return new IsotopeRatio(this.Mass, this.InternalStandard);
            }
        }

        /// <summary>
        /// Returns the quant factor's own measured ratio only when an enabled quant factor supplies
        /// a non-null one; in every other case, including enabled proxies, the result is
        /// EffectiveRatio.
        /// </summary>
        [XmlIgnore]
        public IsotopeRatio MeasuredRatio
        {
            get
            {
                IsotopeRatio mr = null;
                if (IsQuantFactorPresent())
                {
                    mr = QuantificationFactor.MeasuredRatio;
                }
                else if (AreProxiesPresent() && Proxies.MeasuredRatio != null)
                {
                    mr = this.EffectiveRatio;
                }
                // Covers an enabled quant factor whose MeasuredRatio is null.
                if(mr == null)
                {
                    mr = this.EffectiveRatio;
                }
                return mr;
            }
        }

        /// <summary>
        /// A new object gets a fresh Colour(true); the other constructor clones the given colour so
        /// the caller's instance is not shared.
        /// </summary>
        public CalibrationObject()
        {
            this.DisplayColour = new Colour(true);
        }

        public CalibrationObject(Colour Col)
        {
            this.DisplayColour = Col.Clone();
        }

        /// <summary>
        /// Produces a deep copy: integration periods, isotopes, rules and laser settings are cloned
        /// rather than shared, and Mass, InternalStandard, TimeValidity, LaserParameters and
        /// LaserParametersMask must be non-null or the Clone calls on them throw.
        /// </summary>
        public CalibrationObject Clone()
        {
            CalibrationObject co = new CalibrationObject(this.DisplayColour);

            co.QuantSetupName = this.QuantSetupName;
            co.UniqueName = this.UniqueName;
            co.IntegrationPeriods = this.GetIntegrationPeriods();
            co.CompType = this.CompType;
            co.Mass = this.Mass.Clone();
            co.InternalStandard = this.InternalStandard.Clone();
            co.StandardReferenceMaterial = this.StandardReferenceMaterial;
            co.TimeValidity = this.TimeValidity.Clone();
            co.IsAutoDefault = this.IsAutoDefault;
            co.AllowTimeperiodSelection = this.AllowTimeperiodSelection;
            co.QuantPurpose = this.QuantPurpose;
            co.LaserParameters = this.LaserParameters.Clone();
            co.LaserParametersMask = this.LaserParametersMask.Clone();

            if(this.QuantificationFactor != null)
            {
               co.QuantificationFactor = this.QuantificationFactor.Clone();
            }

            if(this.Proxies != null)
            {
                co.Proxies = this.Proxies.Clone();
            }

            // Cached results are cloned as well, so the copy can be used without recomputing; null
            // caches stay null on the copy.
            co.CachesFilled = this.CachesFilled;

            if(this.ExternalCache_EquationCPS != null)
            {
                co.ExternalCache_EquationCPS = this.ExternalCache_EquationCPS.Clone();
            }

            if(this.ExternalCache_EquationCPS_Intercept != null)
            {
                co.ExternalCache_EquationCPS_Intercept = this.ExternalCache_EquationCPS_Intercept.Clone();
            }

            if(this.ExternalCache_SignalUncertainty != null)
            {
                co.ExternalCache_SignalUncertainty = this.ExternalCache_SignalUncertainty.Clone();
            }

            if(this.ExternalCache_IS_Comp != null)
            {
                co.ExternalCache_IS_Comp = this.ExternalCache_IS_Comp.Clone();
            }

            if(this.ExternalCache_Mass_Comp != null)
            {
                co.ExternalCache_Mass_Comp = this.ExternalCache_Mass_Comp.Clone();
            }

            if(this.ExternalCache_YieldErrorCodes != null)
            {
                co.ExternalCache_YieldErrorCodes = new Tuple<int, string>(this.ExternalCache_YieldErrorCodes.Item1, this.ExternalCache_YieldErrorCodes.Item2);
            }

            if(this.ExternalCache_YieldCPS != null)
            {
                co.ExternalCache_YieldCPS = this.ExternalCache_YieldCPS.Clone();
            }

            if(this.ExternalCache_YieldCPS_Intercept != null)
            {
                co.ExternalCache_YieldCPS_Intercept = this.ExternalCache_YieldCPS_Intercept.Clone();
            }

            if(this.ExternalCache_CurveUncertainty != null)
            {
                co.ExternalCache_CurveUncertainty = this.ExternalCache_CurveUncertainty.Clone();
            }

            if(this.ExternalCache_ConcentrationUncertainty != null)
            {
                co.ExternalCache_ConcentrationUncertainty = this.ExternalCache_ConcentrationUncertainty.Clone();
            }

            if(this.ExternalCache_MicroHeterogeneity != null)
            {
                co.ExternalCache_MicroHeterogeneity = this.ExternalCache_MicroHeterogeneity.Clone();
            }

            return co;
        }

        /// <summary>
        /// Only QuantSetupName and StandardReferenceMaterial are trimmed; UniqueName is left as it
        /// is.
        /// </summary>
        public void TrimAllNames()
        {
            this.QuantSetupName = Tools.Trim(this.QuantSetupName);
            this.StandardReferenceMaterial = Tools.Trim(this.StandardReferenceMaterial);
        }

        /// <summary>
        /// True when every entry of TPs is found by Equals in IntegrationPeriods; an empty TPs
        /// returns true.
        /// </summary>
        public bool IntegrationPeriodsContain(List<TimePeriod> TPs)
        {
            for (int i = 0; i < TPs.Count; i++)
            {
                if (this.IntegrationPeriods.Contains(TPs[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns clones of each period, so editing the returned list or its entries does not
        /// touch this object or clear its caches.
        /// </summary>
        public List<TimePeriod> GetIntegrationPeriods()
        {
            List<TimePeriod> periods = new List<TimePeriod>();
            for (int i = 0; i < this.IntegrationPeriods.Count; i++)
            {
                periods.Add(this.IntegrationPeriods[i].Clone());
            }
            return periods;
        }

        /// <summary>
        /// Removes the period when present, otherwise adds it; both branches end in
        /// TimePeriodsChanged, so the caches are always cleared.
        /// </summary>
        public void ToggleIntegrationPeriod(TimePeriod aTP)
        {
            if (this.IntegrationPeriods.Contains(aTP) == true)
            {
                RemoveIntegrationPeriod(aTP);
            }
            else
            {
                AddIntegrationPeriod(aTP);
            }
        }

        /// <summary>
        /// Nothing happens, not even a cache clear, when an equal period is already listed.
        /// </summary>
        public void AddIntegrationPeriod(TimePeriod aTP)
        {
            if (this.IntegrationPeriods.Contains(aTP) == false)
            {
                this.IntegrationPeriods.Add(aTP);
                // Sorting after each add keeps the list ordered by TimePeriod's comparison.
                this.IntegrationPeriods.Sort();

                this.TimePeriodsChanged();
            }
        }

        /// <summary>
        /// Unlike AddIntegrationPeriod, this clears the caches and IsAutoDefault even when no new
        /// period was added or the input list is empty. Duplicates inside NewTimeperiods are
        /// skipped because each Contains check sees the items added before it.
        /// </summary>
        public void AddIntegrationPeriods(List<TimePeriod> NewTimeperiods)
        {
            foreach (TimePeriod TP in NewTimeperiods)
            {
                if (this.IntegrationPeriods.Contains(TP) == false)
                {
                    this.IntegrationPeriods.Add(TP);
                }
            }
            this.IntegrationPeriods.Sort();

            this.TimePeriodsChanged();
        }

        /// <summary>
        /// The caller's TimePeriod instances are stored directly, not cloned. Clearing first and
        /// then adding means both steps can clear the caches.
        /// </summary>
        public void SetIntegrationPeriods(List<TimePeriod> NewTimeperiods)
        {
            this.ClearIntegrationPeriods();
            this.AddIntegrationPeriods(NewTimeperiods);
        }
     
        /// <summary>
        /// Loops until no equal entry remains, so duplicates placed directly in the public list are
        /// all removed; each removal clears the caches again. An absent period leaves the caches
        /// untouched.
        /// </summary>
        public void RemoveIntegrationPeriod(TimePeriod aTP)
        {
            while (this.IntegrationPeriods.Contains(aTP) == true)
            {
                this.IntegrationPeriods.Remove(aTP);

                this.TimePeriodsChanged();
            }
        }

        public void ClearIntegrationPeriods()
        {
            if (this.IntegrationPeriods.Count > 0)
            {
                this.IntegrationPeriods.Clear();
                this.TimePeriodsChanged();
            }
        }

        /// <summary>
        /// If NewTP is already listed, the add step does nothing and the net effect is only the
        /// removal of OldTP.
        /// </summary>
        public void UpdateIntegrationPeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
            // Do nothing if the time period is not in the list to begin with.
            if (this.IsTimePeriodAllocated(OldTP) == false) { return; }

            this.RemoveIntegrationPeriod(OldTP);
            this.AddIntegrationPeriod(NewTP);
        }

        public bool IsTimePeriodAllocated(TimePeriod aTP)
        {
            return this.IntegrationPeriods.Contains(aTP);
        }

        /// <summary>
        /// Two calibrations can merge only when reference material (exact string match), quant
        /// setup name (case-insensitive), computation type and internal standard all agree; Mass is
        /// not compared. This object's QuantSetupName must be non-null or Equals throws.
        /// </summary>
        public bool CompareToForMerge(CalibrationObject aCalObject)
        {
            if (this.StandardReferenceMaterial != aCalObject.StandardReferenceMaterial)
            {
                return false;
            }
            if (this.QuantSetupName.Equals(aCalObject.QuantSetupName, StringComparison.InvariantCultureIgnoreCase) == false)
            {
                return false;
            }
            if (this.CompType != aCalObject.CompType)
            {
                return false;
            }
            if (this.InternalStandard != aCalObject.InternalStandard)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Called by every integration-period edit: cached results computed from the old periods
        /// are discarded, and the object no longer counts as an automatic default.
        /// </summary>
        public void TimePeriodsChanged()
        {
            this.ClearCache();
            this.IsAutoDefault = false;
        }

        /// <summary>
        /// Example: with QuantSetupName "QS1", isotopes printing as "A" and "B", an enabled quant
        /// factor and SourceDescription "run1", the name becomes "QS1 A/B(calc) (run1)"; a null or
        /// empty description adds nothing.
        /// </summary>
        public void SetName(string SourceDescription)
        {
            this.UniqueName = this.QuantSetupName + " " +
                                this.Mass.ToString() + "/" + this.InternalStandard.ToString();

            if (this.IsQuantFactorPresent() == true)
            {
                this.UniqueName += "(calc)";
            }

            if (String.IsNullOrEmpty(SourceDescription) == false)
            {
                this.UniqueName = this.UniqueName + " (" + SourceDescription + ")";
            }
        }

        /// <summary>
        /// Storing a new curve also resets its intercept cache to a new Equation(0.0).
        /// </summary>
        public void SetCurveEquationInCPS(Equation anEquation)
        {
            this.ExternalCache_EquationCPS = anEquation;
            this.ExternalCache_EquationCPS_Intercept = new Equation(0.0);
        }

        /// <summary>
        /// Throws until SetCurveEquationInCPS is called, and again after any ClearCache.
        /// </summary>
        public Equation GetCurveEquationInCPS()
        {
            if (this.ExternalCache_EquationCPS == null)
            {
                throw new Exception("CurveEquationInCPS not set.");
            }
            return this.ExternalCache_EquationCPS;
        }

        /// <summary>
        /// Marks both yield equations as Invalid, so GetYieldEquation then returns an invalid
        /// equation instead of throwing.
        /// </summary>
        public void SetYieldCurveErrorCode(int ErrorCode, string ErrorMessage)
        {
            this.ExternalCache_YieldErrorCodes = new Tuple<int, string>(ErrorCode, ErrorMessage);
            this.ExternalCache_YieldCPS = new Equation(EquationType.Invalid, null, null, null);
            this.ExternalCache_YieldCPS_Intercept = new Equation(EquationType.Invalid, null, null, null);
        }

        /// <summary>
        /// Returns the stored code and message, or (0, "") when none was recorded since the last
        /// ClearCache.
        /// </summary>
        public Tuple<int, string> GetYieldCurveErrorCode(Isotope aMass)
        {
            if (this.ExternalCache_YieldErrorCodes != null)
            {

                return this.ExternalCache_YieldErrorCodes;
            }

            return new Tuple<int, string>(0, "");
       }

        /// <summary>
        /// A null equation is stored as an Invalid equation, so a later GetYieldEquation returns it
        /// rather than throwing.
        /// </summary>
        public void SetYieldEquation(Equation anEquation)
        {
            if(anEquation == null)
            {
                this.ExternalCache_YieldCPS = new Equation(EquationType.Invalid, null, null, null);
                this.ExternalCache_YieldCPS_Intercept = new Equation(EquationType.Invalid, null, null, null);
            }
            else
            {
                this.ExternalCache_YieldCPS = anEquation;
                this.ExternalCache_YieldCPS_Intercept = new Equation(0.0);
            }
        }

        public Equation GetYieldEquation()
        {
            if (this.ExternalCache_YieldCPS == null)
            {
                throw new Exception("YieldEquation not set.");
            }

            return this.ExternalCache_YieldCPS;
        }

        /// <summary>
        /// Stored as given without copying; GetSignalUncertainty returns the same instance.
        /// </summary>
        public void SetSignalUncertainty(Error anError)
        {
            this.ExternalCache_SignalUncertainty = anError;
        }

        public Error GetSignalUncertainty()
        {
            if (this.ExternalCache_SignalUncertainty == null)
            {
                throw new Exception("SignalUncertainty not set.");
            }

            return this.ExternalCache_SignalUncertainty;
        }

        public void SetCurveUncertainty(Equation anEquation)
        {
            this.ExternalCache_CurveUncertainty = anEquation;
        }

        /// <summary>
        /// Throws until SetCurveUncertainty is called; a null argument to the setter leaves it in
        /// this throwing state.
        /// </summary>
        public Equation GetCurveUncertainty()
        {
            if (this.ExternalCache_CurveUncertainty == null)
            {
                throw new Exception("CurveUncertainty not set.");
            }

            return this.ExternalCache_CurveUncertainty;
        }

        public void SetYieldConcentrationUncertainty(Error anError)
        {
            this.ExternalCache_ConcentrationUncertainty = anError;
        }

        public Error GetYieldConcentrationUncertainty()
        {
            if (this.ExternalCache_ConcentrationUncertainty == null)
            {
                throw new Exception("YieldConcentrationUncertainty not set.");
            }

            return this.ExternalCache_ConcentrationUncertainty;
        }

        public void SetYieldMicroHeterogeneity(Error anError)
        {
            this.ExternalCache_MicroHeterogeneity = anError;
        }

        public Error GetYieldMicroHeterogeneity()
        {
            if (this.ExternalCache_MicroHeterogeneity == null)
            {
                throw new Exception("YieldMicroHeterogeneity not set.");
            }

            return this.ExternalCache_MicroHeterogeneity;
        }

        /// <summary>
        /// Resets every cached result to null, so each Get method throws again until its Set method
        /// is called.
        /// </summary>
        public void ClearCache()
        {
            this.ExternalCache_SignalUncertainty = null;

            this.ExternalCache_EquationCPS = null;
            this.ExternalCache_EquationCPS_Intercept = null;

            this.ExternalCache_YieldCPS = null;
            this.ExternalCache_YieldCPS_Intercept = null;

            this.ExternalCache_IS_Comp = null;
            this.ExternalCache_Mass_Comp = null;
            this.ExternalCache_YieldErrorCodes = null;

            this.ExternalCache_CurveUncertainty = null;
            this.ExternalCache_ConcentrationUncertainty = null;
            this.ExternalCache_MicroHeterogeneity = null;


            this.CachesFilled = false;
        }

        /// <summary>
        /// The key uses MeasuredRatio, so the same isotopes with and without an enabled quant
        /// factor may give different keys.
        /// </summary>
        public MassRatioResultKey GetMassRatioKey()
        {
            return new MassRatioResultKey(this.QuantPurpose, this.Mass, this.InternalStandard, this.MeasuredRatio);
        }

        /// <summary>
        /// Proxies count only when the object exists and reports itself enabled.
        /// </summary>
        public bool AreProxiesPresent()
        {
            if (this.Proxies == null)
            {
                return false;
            }

            if (this.Proxies.IsEnabled() == false)
            {
                return false;
            }

            return true;
        }

        public bool IsQuantFactorPresent()
        {
            if (this.QuantificationFactor == null)
            {
                return false;
            }

            if (this.QuantificationFactor.IsEnabled() == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns 1 when no enabled quant factor exists. Otherwise a clone takes the sample
        /// conversion factors for each enabled proxy, and the standard's conversion factor is
        /// divided by the clone's; e.g. a standard factor of 2.0 and a sample-based factor of 1.6
        /// give 1.25.
        /// </summary>
        public Value GetQuantFactorCorrectionTerm(Value ConversionFactorSample_MassA, Value ConversionFactorSample_MassB)
        {
            if (!IsQuantFactorPresent())
            {
                return new Value(1);
            }

            // Working on a clone keeps the stored standard conversion factors unchanged for later
            // samples.
            QuantFactor thisSampleQuantFactor = this.QuantificationFactor.Clone();

            if(thisSampleQuantFactor.IsEnabledA())
            {
                 thisSampleQuantFactor.ProxyA.ConversionFactor = ConversionFactorSample_MassA;
            }

            if(thisSampleQuantFactor.IsEnabledB())
            {
                 thisSampleQuantFactor.ProxyB.ConversionFactor = ConversionFactorSample_MassB;
            }

            return ValueMath.Divide(this.QuantificationFactor.ConversionFactor, thisSampleQuantFactor.ConversionFactor);
        }

        /// <summary>
        /// Returns null without an enabled quant factor. Otherwise it gathers a relative percent
        /// error for the standard and for the sample for each enabled proxy, plus the mass bias
        /// option, giving one, three or five terms that ErrorMath.Combine merges.
        /// </summary>
        public Error GetQuantFactorUncertaintyTerm(QuantSetup TheQS, QuantFactor SampleQuantFactor)
        {
            if (!IsQuantFactorPresent())
            {
                return null;
            }

            List<Error> CFErrors = new List<Error>();

            // Which proxies are enabled is read from this object's factor, so SampleQuantFactor
            // must carry a ProxyA or ProxyB wherever this one is enabled.
            if (this.QuantificationFactor.IsEnabledA())
            {
                CFErrors.Add(new Error(this.QuantificationFactor.ProxyA.ConversionFactor.GetRelativePercentError().SymmetricError, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in factor converting " + this.QuantificationFactor.ProxyA.ToPrettyString() + " on standard."));
                CFErrors.Add(new Error(SampleQuantFactor.ProxyA.ConversionFactor.GetRelativePercentError().SymmetricError, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in factor converting " + this.QuantificationFactor.ProxyA.ToPrettyString() + " on sample."));
            }

            if (this.QuantificationFactor.IsEnabledB())
            {
                CFErrors.Add(new Error(this.QuantificationFactor.ProxyB.ConversionFactor.GetRelativePercentError().SymmetricError, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in factor converting " + this.QuantificationFactor.ProxyB.ToPrettyString() + " on standard."));
                CFErrors.Add(new Error(SampleQuantFactor.ProxyB.ConversionFactor.GetRelativePercentError().SymmetricError, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Uncertainty in factor converting " + this.QuantificationFactor.ProxyB.ToPrettyString() + " on sample."));
            }

            // The additional mass bias term is always included, read from the quant setup option
            // by name.
            CFErrors.Add(new Error(TheQS.QuantOptions.GetOption("QSQuant.MassFiltering.AdditionalMassBiasUncertainty").DoubleValue, ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Extra uncertainty from mass bias."));

            return ErrorMath.Combine(CFErrors, "Uncertainty converting isotopes");
        }

        /// <summary>
        /// Sorts both objects' TimeValidity and IntegrationPeriods in place before comparing,
        /// without clearing caches. Order is by earliest applicable period when both have one, then
        /// by earliest integration period when both have one, then by UniqueName, which must be
        /// non-null on this object.
        /// </summary>
        public int CompareTo(CalibrationObject obj)
        {
            this.TimeValidity.Sort();
            obj.TimeValidity.Sort();
            if (this.TimeValidity.ApplicableTimePeriods.Count > 0 && obj.TimeValidity.ApplicableTimePeriods.Count > 0)
            {
                return this.TimeValidity.ApplicableTimePeriods[0].CompareTo(obj.TimeValidity.ApplicableTimePeriods[0]);
            }

            this.IntegrationPeriods.Sort();
            obj.IntegrationPeriods.Sort();
            if (this.IntegrationPeriods.Count > 0 && obj.IntegrationPeriods.Count > 0)
            {
                return this.IntegrationPeriods[0].CompareTo(obj.IntegrationPeriods[0]);
            }

            return this.UniqueName.CompareTo(obj.UniqueName);
        }
    }
}
