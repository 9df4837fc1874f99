/*
 * Holds the U/Pb dating setup as a serializable list of RadiogenicRatio entries, together with the
 * 207Pb/235U calculation option, the common-lead options and a down-hole laser-parameter mask.
 * EstablishDefaultRatios builds the default entries and then calls CheckRatiosAgainstProject,
 * which sets each entry's Available and Enabled flags from the masses the project measures and
 * from CalcOptionPb207U235. The Get methods read those flags to pick ratios for display,
 * quantification and common-lead correction. Validate walks the quantified ratios and the
 * common-lead settings and returns the most severe ValidationResult with the joined messages.
 * 207Pb/235U can appear twice, once without a quantification factor and once with one, and the
 * option and filters decide which of the two is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Processing.CommonLeadRemoval;
using LADRlib.Processing.DownHoleFract;
using LADRlib.Misc;
using LADRlib.SRM;
using LADRlib.MathLib;
//
namespace LADRlib.Analysis.RadiogenicDating
{	
    //
    /// <summary>
    /// Controls how U/Pb data quantification works.
    /// </summary>
	[Serializable]
    public class UPbDating
    {
        /// <summary>
        /// U/Pb needs 206Pb and 238U, and a null project counts as unavailable rather than
        /// throwing. Both isotope checks use a non-short-circuit &amp;, so each one is evaluated.
        /// </summary>
        public bool IsUPbAvailable(Project WorkingProject)
        {
            if (WorkingProject == null)
            {
                return false;
            }
            return WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.Pb, 206)) & WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.U, 238));
        }

        /// <summary>
        /// Serialized under the element name CO75, and written only when
        /// ShouldSerializeCalcOptionPb207U235 allows it. A missing element leaves the field at its
        /// default-initialized value on reading.
        /// </summary>
        [XmlElement(ElementName = "CO75")]
        public MassFilteringOption CalcOptionPb207U235;
        /// <summary>
        /// Which laser parameters will carry to all doanward fractionation samples.
        /// </summary>
        public LaserParamsMask DownHoleFractLaserParamsMask = new LaserParamsMask(LaserParamsMaskMatching.All); 
        /// <summary>
        /// Radiogenic ratios for which this data reduction procedure is aiming.
        /// </summary>       
        public List<RadiogenicRatio> Ratios = new List<RadiogenicRatio>();
        /// <summary>
        /// Serialized under the element name CPbO, and only when ShouldSerializeCommonLead reports
        /// a change from a default CommonLeadOptions.
        /// </summary>
        [XmlElement(ElementName = "CPbO")]
        /// <summary>
        /// Controls how U/Pb data is corrected for common lead.
        /// </summary>
        public CommonLeadOptions CommonLead = new CommonLeadOptions();

        //
        public UPbDating()
        {
            
        }

        /// <summary>
        /// Follows the XmlSerializer ShouldSerialize pattern for CalcOptionPb207U235, so the
        /// Measured value is never written out.
        /// </summary>
        public bool ShouldSerializeCalcOptionPb207U235()
        {
            return CalcOptionPb207U235 != MassFilteringOption.Measured;
        }

        /// <summary>
        /// The computed 207Pb/235U route derives 235U from 238U, so it needs 207Pb and 238U rather
        /// than 235U. There is no null check here; CheckRatiosAgainstProject calls it only after
        /// its own null guard.
        /// </summary>
        public bool IsCalcPb207U235Available(Project WorkingProject)
        {
            return WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.Pb, 207)) & WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.U, 238));
        }

        /// <summary>
        /// The measured route needs both 207Pb and 235U to be measured directly.
        /// </summary>
        public bool IsMeasuredPb207U235Available(Project WorkingProject)
        {
            return WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.Pb, 207)) & WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.U, 235));
        }

        //
        public bool ShouldSerializeCommonLead()
        {
            // Compares against a freshly constructed CommonLeadOptions through its Equals, so
            // settings equal to the defaults are left out of the XML.
            return !CommonLead
            .Equals(new CommonLeadOptions());
        }

        //
        public List<RadiogenicRatio> GetRatiosForInterface()
        {
            // Builds the list shown to the user: every ratio other than 207Pb/235U that has no
            // quantification factor, plus at most one 207Pb/235U entry.
            List<RadiogenicRatio> ReturnRatios = new List<RadiogenicRatio>();
            bool Found207235Measured = false;
            // Holds the 207Pb/235U entry without a quantification factor, while
            // AncientRatio207235Measured holds the one with a factor. With several such entries,
            // the last of each kind wins.
            RadiogenicRatio AncientRatio207235Calc = null;
            RadiogenicRatio AncientRatio207235Measured = null;
            for (int i = 0; i < Ratios.Count; i++)
            {
                RadiogenicRatio q = Ratios[i];
                if (q.Ratio.Equals(RadiogenicRatio.Ratio207235))
                {
                    if (!q.IsQuantFactorPresent)
                    {
                        // 207235 measured - first quantification candidate
                        AncientRatio207235Calc = q;
                        // Only this entry's Available flag decides below which 207Pb/235U entry is
                        // listed. For example, if CheckRatiosAgainstProject marked the factor-free
                        // entry unavailable, the "(calc)" entry is shown instead. If the
                        // factor-free entry is available, only it is shown.
                        Found207235Measured = q.Available;
                    }
                    else
                    {
                        // 207235 calcualted - second quantification candidate
                        AncientRatio207235Measured = q;
                    }
                }
                else if (!q.IsQuantFactorPresent)
                {
                    // Ratios other than 207Pb/235U that carry a quantification factor are not
                    // listed at all.
                    ReturnRatios.Add(q);
                }
            }
            // Now deal with the 207Pb/235U ratio either as measured or as quantification factor
            if (Found207235Measured & AncientRatio207235Calc != null)
            {
                // 207235 measured - display measured
                ReturnRatios.Add(AncientRatio207235Calc);
            }
            else if (AncientRatio207235Measured != null)
            {
                // 207235 calculated - display computed
                ReturnRatios.Add(AncientRatio207235Measured);
            }
            // Finally
            ReturnRatios.Sort();
            // Sorted with RadiogenicRatio's own comparison, so the order comes from that
            // comparison rather than from Ratios.
            return ReturnRatios;
        }

        //
        /// <summary>
        /// Ratios that should be quontified in the block.
        /// </summary>
        public List<RadiogenicRatio> GetRatiosToQuantify()
        {
            // Includes each entry whose ShouldQuantify is true, sorted. Validate, GetAllMassRatios
            // and AnyDownHoleForUPb all work from this list.
            List<RadiogenicRatio> ReturnRatios = new List<RadiogenicRatio>();
            foreach (var Q in Ratios)
            {
                if (Q.ShouldQuantify)
                {
                    ReturnRatios.Add(Q);
                }
            }
            ReturnRatios.Sort();
            return ReturnRatios;
        }

        /// <summary>
        /// Returns all ratios except the 207Pb/235U variant that CalcOptionPb207U235 does not
        /// select. Computed drops the entry without a quantification factor, Measured drops the one
        /// with a factor, and any other option value keeps both. The result is unsorted, and
        /// CheckRatiosAgainstProject uses it to decide which factor-based entries are enabled.
        /// </summary>
        private List<RadiogenicRatio> GetRatiosToEvaluate()
        {
            List<RadiogenicRatio> ReturnRatios = new List<RadiogenicRatio>(); ;
            //
            foreach (var Q in Ratios)
            {
                // The copy lets entries be removed without changing Ratios itself.
                ReturnRatios.Add(Q);
            }
            //
            // Now deal with both 207Pb/235U ratios - "as measured" and 207/206 x (1/238/235) x 238/206
            List<RadiogenicRatio> RatiosToRemove = new List<RadiogenicRatio>();
            // Removals are collected first and applied afterwards. Removing inside this index loop
            // would shift later entries and skip one.
            for (int i = 0; i < ReturnRatios.Count; i++)
            {
                RadiogenicRatio q = ReturnRatios[i];
                if (q.Ratio.Equals(RadiogenicRatio.Ratio207235))
                {
                    if (!q.IsQuantFactorPresent)
                    {
                        // Measured ratio
                        if (CalcOptionPb207U235 == MassFilteringOption.Computed)
                        {
                            RatiosToRemove.Add(q);
                        }
                    }
                    else
                    {
                        // Computed 207235 ratio
                        if (CalcOptionPb207U235 == MassFilteringOption.Measured)
                        {
                            RatiosToRemove.Add(q);
                        }
                    }
                }
            }
            foreach (var ratiosToRemove in RatiosToRemove)
            {
                // List.Remove deletes the first element that compares equal, so each collected
                // entry removes one occurrence.
                ReturnRatios.Remove(ratiosToRemove);
            }
            //
            return ReturnRatios;
        }

        //
        /// <summary>
        /// Ratios that should be corrected for common lead.
        /// </summary>
        public List<RadiogenicRatio> GetRatiosForCommonLeadCorrection()
        {
            // Keeps available, enabled ratios that have Pb on exactly one side. With the defaults,
            // 206Pb/238U and 238U/206Pb qualify. 207Pb/206Pb is excluded because both sides are
            // Pb, and 238U/235U is excluded because neither side is. Under StaceyKramersRMAge,
            // ValidateCommonLead requires an RM with an age for each of these.
            List<RadiogenicRatio> ReturnRatios = new List<RadiogenicRatio>();
            //
            foreach (var Q in Ratios)
            {
                // Must be Available, Enabled and must contain Pb in either nominator or denominator but not all Pb composition
                if (Q.Available && Q.Enabled && (Q.Ratio.Mass1Symbol == ElementSymbol.Pb || Q.Ratio.Mass2Symbol == ElementSymbol.Pb) && !(Q.Ratio.Mass1Symbol == ElementSymbol.Pb && Q.Ratio.Mass2Symbol == ElementSymbol.Pb))
                {
                    ReturnRatios.Add(Q);
                }
            }
            ReturnRatios.Sort();
            return ReturnRatios;
        }

        //
        /// <summary>
        /// Returns ratios that have the specified measured ratio - not quantification factors.
        /// </summary>
        public List<RadiogenicRatio> GetRatiosForMeasuredRatio(IsotopeRatio TargetRatio)
        {
            // Matches on MeasuredRatio, not Ratio, and skips unavailable entries. The result keeps
            // the order of Ratios and may be empty.
            List<RadiogenicRatio> ReturnRatios = new List<RadiogenicRatio>();
            //
            foreach (var Q in Ratios)
            {
                if (Q.Available && Q.MeasuredRatio.Equals(TargetRatio))
                {
                    ReturnRatios.Add(Q);
                }
            }
            //
            return ReturnRatios;
        }

        //
        /// <summary>
        /// Returns ratios of a specified isotopic ratio.
        /// </summary>        
        public List<RadiogenicRatio> GetRatiosForRatio(IsotopeRatio TargetRatio)
        {
            // Matches on Ratio and skips unavailable entries. Both 207Pb/235U entries can be
            // returned, since they share the same Ratio. ValidateCommonLead uses the first match
            // for 207Pb/206Pb.
            List<RadiogenicRatio> ReturnRatios = new List<RadiogenicRatio>();
            //
            foreach (var Q in Ratios)
            {
                if (Q.Available && Q.Ratio.Equals(TargetRatio))
                {
                    ReturnRatios.Add(Q);
                }
            }
            //
            return ReturnRatios;
        }
        
        //
        /// <summary>
        /// Returns the available ratio with the specified result key.
        /// </summary>
        public RadiogenicRatio GetRatio(MassRatioResultKey TargetRatioResultKey)
        {
            //
            foreach (var Q in Ratios)
            {
                // Returns the first available entry whose result key equals the target.
                // Unavailable entries never match, and null is returned when nothing matches.
                if (Q.Available && Q.GetRatioResultKey().Equals(TargetRatioResultKey))
                {
                    return Q;
                }
            }
            //
            return null;
        }        
        //
        /// <summary>
        /// Clones this object by returning a new one with indentical parameters.
        /// </summary>
		public UPbDating Clone()
		{
            // The constructor leaves Ratios as a new empty list, so a source with null Ratios
            // yields a clone with an empty list rather than null.
            UPbDating ReturnValue = new UPbDating();
            //
            ReturnValue.CalcOptionPb207U235 = CalcOptionPb207U235;
            // The mask, the common-lead options and each ratio go through their own Clone methods,
            // while CalcOptionPb207U235 is a plain value copy.
            ReturnValue.DownHoleFractLaserParamsMask = DownHoleFractLaserParamsMask.Clone();  
            ReturnValue.CommonLead = CommonLead.Clone();
            //
            if (Ratios != null)
            {
                ReturnValue.Ratios = new List<RadiogenicRatio>();
                for (int i = 0; i < Ratios.Count; i++)
                {
                    ReturnValue.Ratios.Add(Ratios[i].Clone());
                }
            }
            //
            return ReturnValue;
        }

        //
        public List<IsotopeRatio> GetAllMassRatios()
        {
            // Collects the Ratio of each entry to quantify, in that sorted order. If both
            // 207Pb/235U entries are quantified, the same ratio appears twice.
            List<IsotopeRatio> Ios = new List<IsotopeRatio>();
            foreach (var x in GetRatiosToQuantify())
            {
                Ios.Add(x.Ratio);
            }
            //
            return Ios;
        }

        //
        /// <summary>
        /// Establishes the default U/Pb quantification setup.
        /// </summary>
        public void EstablishDefaultRatios(Project WorkingProject)
        {
            //
            Ratios = new List<RadiogenicRatio>();
            // Replaces any existing entries with eight defaults. The two 207Pb/235U entries share
            // the same Ratio and differ only in name suffix and quantification factor.
            // Availability and enabling are left to CheckRatiosAgainstProject at the end.
            RadiogenicRatio Item;
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.U, 235));
            Item.Name = Item.Ratio.ToString();
            // Having no quantification factor makes this the measured 207Pb/235U entry.
            Item.QuantificationFactor = null;
            Item.Description = "";
            // Cross-element ratios (Pb/U, Pb/Th, U/Pb) get MiddleNormPoly3, while same-element
            // ratios (Pb/Pb, U/U) get None. AnyDownHoleForUPb reads this setting.
            Item.DownHoleModel = FractCorrModel.MiddleNormPoly3;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.U, 235));
            Item.Name = Item.Ratio.ToString() + "(calc)";
            // The factor-based 207Pb/235U entry: proxy B takes 238U as its source and outputs
            // 235U.
            Item.QuantificationFactor = new QuantFactor(Item.Ratio);
            Item.QuantificationFactor.ProxyB = new ProxyMass();
            Item.QuantificationFactor.ProxyB.SourceMass = new Isotope(ElementSymbol.U, 238);
            Item.QuantificationFactor.ProxyB.OutputMass = new Isotope(ElementSymbol.U, 235);
            // The factor is 1 divided by the natural 238U/235U abundance ratio. If that ratio is
            // R, the factor is 1/R, which scales a 238U amount to the matching 235U amount at
            // natural abundance when multiplied.
            Item.QuantificationFactor.ProxyB.ConversionFactor = ValueMath.Divide(new Value(1d), Constants.GetNaturalAbundanceRatioValueU238U235());
            Item.Description = "";
            Item.DownHoleModel = FractCorrModel.MiddleNormPoly3;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 206), new Isotope(ElementSymbol.U, 238));
            Item.Name = Item.Ratio.ToString();
            Item.QuantificationFactor = null;
            Item.Description = "";
            Item.DownHoleModel = FractCorrModel.MiddleNormPoly3;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";            
            // Has Pb on one side only, so it becomes a common-lead correction candidate when
            // available and enabled.
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Th, 232));
            Item.Name = Item.Ratio.ToString();
            Item.QuantificationFactor = null;
            Item.Description = "";
            Item.DownHoleModel = FractCorrModel.MiddleNormPoly3;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 207), new Isotope(ElementSymbol.Pb, 206));
            Item.Name = Item.Ratio.ToString();
            Item.QuantificationFactor = null;
            Item.Description = "";
            // A same-element ratio, so no down-hole fractionation model is set.
            Item.DownHoleModel = FractCorrModel.None;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.Pb, 208), new Isotope(ElementSymbol.Pb, 206));
            Item.Name = Item.Ratio.ToString();
            Item.QuantificationFactor = null;
            Item.Description = "";
            Item.DownHoleModel = FractCorrModel.None;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            // Has no Pb on either side, so it never enters the common-lead correction list.
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.U, 238), new Isotope(ElementSymbol.U, 235));
            Item.Name = Item.Ratio.ToString();
            Item.QuantificationFactor = null;
            Item.Description = "";
            Item.DownHoleModel = FractCorrModel.None;
            Ratios.Add(Item);
            //
            Item = new RadiogenicRatio();
            Item.SRMName = "";
            // The inverse of 206Pb/238U. It also has Pb on one side only, so it is a common-lead
            // correction candidate as well.
            Item.Ratio = new IsotopeRatio(new Isotope(ElementSymbol.U, 238), new Isotope(ElementSymbol.Pb, 206));
            Item.Name = Item.Ratio.ToString();
            Item.QuantificationFactor = null;
            Item.Description = "";
            Item.DownHoleModel = FractCorrModel.MiddleNormPoly3;
            Ratios.Add(Item);
            //
            CheckRatiosAgainstProject(WorkingProject);
        }

        //
        /// <summary>
        /// Ensures that ratios are properly setup.
        /// </summary>
        public void CheckRatiosAgainstProject(Project WorkingProject)
        {
            // A null project leaves every flag and the calculation option unchanged.
            if (WorkingProject == null)
            {
                return;
            }
            //
            if (!IsCalcPb207U235Available(WorkingProject))
            {
                // When 207Pb or 238U is missing, the computed route cannot work, so the option is
                // forced back to Measured. This must happen before GetRatiosToEvaluate runs, since
                // that method reads the option.
                CalcOptionPb207U235 = MassFilteringOption.Measured;
            }
            //
            List<RadiogenicRatio> ratiosToEvaluate = GetRatiosToEvaluate(); 
            //
            foreach (var r in Ratios)
            {
                // Erase Quantification Factor if it's no enabled
                if (r.QuantificationFactor != null)
                {
                    // Disabled quantification factors are set to null here. GetRatiosToEvaluate
                    // ran before this loop, so its selection saw the factors as they were before
                    // this erasure.
                    if (r.QuantificationFactor.IsEnabled() == false)
                    {
                        r.QuantificationFactor = null;
                    }
                }
                //
                if (!WorkingProject.ProjectData.ListOfMasses.Contains(r.MeasuredRatio.Mass1) || !WorkingProject.ProjectData.ListOfMasses.Contains(r.MeasuredRatio.Mass2))
                {
                    // An entry whose measured ratio uses a mass absent from ListOfMasses becomes
                    // unavailable and disabled, and its RM name is cleared.
                    r.Available = false;
                    r.Enabled = false;
                    r.SRMName = "";
                }
                else
                {
                    // Factor-based entries always become available, and their Enabled flag is
                    // recomputed from the option on every call. For example, with the option at
                    // Measured, the factor-based 207Pb/235U entry is left out of ratiosToEvaluate,
                    // so it ends up available but disabled; with Computed it is enabled.
                    if (r.IsQuantFactorPresent)
                    {
                        // Greyed out when Enabled
                        r.Available = true;
                        //
                        if (ratiosToEvaluate.Contains(r))
                        {
                            // Enable
                            r.Enabled = true;
                        }
                        else
                        {
                            // Disable
                            r.Enabled = false;
                        }
                    }
                    else
                    {
                        // These two can be switched on and off
                        if (!r.Available)
                        {
                            // Factor-free entries are switched on only when they were unavailable
                            // before. An entry that is already available keeps its Enabled value
                            // across calls, so an earlier choice to disable it survives.
                            r.Available = true;
                            r.Enabled = true;
                            //
                            // Check SRM name - if not previously established based on presence of another RMed ratio
                            if (string.IsNullOrEmpty(r.SRMName) | string.IsNullOrWhiteSpace(r.SRMName))
                            {
                                // A blank RM name is filled from the first other entry with an
                                // equal Ratio, such as the other 207Pb/235U entry. The copied name
                                // may itself be blank.
                                foreach (var rr in Ratios)
                                {
                                    if (!ReferenceEquals(r, rr))
                                    {
                                        if (r.Ratio.Equals(rr.Ratio))
                                        {
                                            r.SRMName = rr.SRMName;
                                            break;
                                        }
                                    }
                                }                                
                            }
                            //                            
                        }
                    }
                }
            }
        }

        //
        /// <summary>
        /// Ensures that ratios are properly setup.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
        {
            // Stops early with Error when 206Pb or 238U is missing or the project is null. So when
            // called from here, ValidateCommonLead never receives a null project.
            List<string> Messages = new List<string>();
            ValidationResult vr = ValidationResult.OK;
            //
            HelpfulMessage = null;
            //
            // U/Pb is only available when 
            // Pb206 and U238 are measured ==> All other conditions are secondary
            //
            if (!IsUPbAvailable(WorkingProject))
            {
                // In this early case, HelpfulMessage holds only this message.
                Messages.Add("UPb data processing requires masses Pb206 and U238 to be measured.");
                HelpfulMessage = string.Join(Environment.NewLine, Messages).Trim();
                return ValidationResult.Error;
            }
            //
            foreach (var r in GetRatiosToQuantify())
            {
                // Each quantified ratio validates itself, and only non-blank messages are kept.
                string currHelpMessage;
                // Generate validation
                ValidationResult vrLocal = r.Validate(WorkingProfile, WorkingProject, out currHelpMessage);
                if (!string.IsNullOrEmpty(currHelpMessage) & !string.IsNullOrWhiteSpace(currHelpMessage))
                {
                    Messages.Add(currHelpMessage);
                }
                // Apply to returned value VR
                if (vrLocal > vr)
                {
                    // The result is raised to the most severe value seen, relying on the order of
                    // ValidationResult values. One Error therefore outweighs any number of lower
                    // results.
                    vr = vrLocal;
                }
            }
            //
            string CommonLeadHelpMessage;
            // The common-lead checks run even when a ratio has already failed, so all problems are
            // reported together.
            ValidationResult commonLeadValid = ValidateCommonLead(WorkingProfile, WorkingProject, out CommonLeadHelpMessage);
            if (!string.IsNullOrEmpty(CommonLeadHelpMessage) & !string.IsNullOrWhiteSpace(CommonLeadHelpMessage))
            {
                Messages.Add(CommonLeadHelpMessage);
            }
            if (commonLeadValid > vr)
            {
                vr = commonLeadValid;
            }
            //
            HelpfulMessage = string.Join(Environment.NewLine, Messages).Trim();
            //
            return vr;
        }

        //
        /// <summary>
        /// Ensures that ratios are properly setup to corrct for common lead.
        /// </summary>
		public ValidationResult ValidateCommonLead(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage)
		{
			// Every failed check adds its own message and sets Error, so the caller sees all
			// problems at once. With CorrectionModel None nothing is checked, and the method
			// returns OK with an empty message.
			List<string> Messages = new List<string>();
			ValidationResult vr = ValidationResult.OK;
			//
			HelpfulMessage = null;
			//
			if (CommonLead.CorrectionModel != CommonLeadRemovalModel.None)
			{
				// The 207Pb/206Pb model needs both lead masses and an available 207Pb/206Pb ratio.
				// That ratio must be enabled and have an RM assigned, and the RM must hold a known
				// 207Pb/206Pb value.
				if (CommonLead.CorrectionModel == CommonLeadRemovalModel.v1_207206)
				{
					if (!WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.Pb, 206)))
					{
						ValidationResult VR = ValidationResult.Error;
						Messages.Add("Mass 206Pb must be in the project for common lead correction to work.");
						//
						if (VR > vr)
						{
							vr = VR;
						}
					}
					//
					if (!WorkingProject.ProjectData.IsMassDefined(new Isotope(ElementSymbol.Pb, 207)))
					{
						ValidationResult VR = ValidationResult.Error;
						Messages.Add("Mass 207Pb must be in the project for common lead correction to work.");
						//
						if (VR > vr)
						{
							vr = VR;
						}
					}
					//
					List<RadiogenicRatio> l = GetRatiosForRatio(RadiogenicRatio.Ratio207206);
					if (l.Count <= 0)
					{
						ValidationResult VR = ValidationResult.Error;
						Messages.Add("Ratio 207Pb/206Pb must be quantified for common lead correction to work.");
						//
						if (VR > vr)
						{
							vr = VR;
						}
					}
					else
					{
						//
						if (!l[0].Enabled)
						{
							ValidationResult VR = ValidationResult.Error;
							Messages.Add("Ratio 207Pb/206Pb must be enabled for common lead correction to work.");
							//
							if (VR > vr)
							{
								vr = VR;
							}
						}
						//
						var RM = WorkingProject.StandardReferenceMaterials.GetByName(l[0].SRMName);
						if (RM == null)
						{
							ValidationResult VR = ValidationResult.Error;
							Messages.Add("Ratio 207Pb/206Pb must have an RM assigned for common lead correction to work.");
							//
							if (VR > vr)
							{
								vr = VR;
							}
						}
						else
						{
							if (!RM.ContainsRatio(RadiogenicRatio.Ratio207206))
							{
								ValidationResult VR = ValidationResult.Error;
								Messages.Add("RM \"" + RM.UniqueName + "\" assigned to ratio 207Pb/206Pb must contain the known value of the ratio for common lead correction to work.");
								//
								if (VR > vr)
								{
									vr = VR;
								}
							}
						}
					}
				}
				//
				if (CommonLead.CorrectionModel != CommonLeadRemovalModel.None)
				{
					// The composition checks apply to every correction model other than None and
					// are added to the 207Pb/206Pb checks above. Composition values not handled in
					// this switch pass without checks.
					switch (CommonLead.CommonLeadComposition)
					{
						case CommonLeadCompositionModel.StaceyKramersRMAge:
							{
								// Each common-lead candidate needs its own RM with a defined age,
								// and that age must give a non-null Stacey and Kramers
								// composition. For example, if 206Pb/238U names an RM with no age,
								// the error names both that RM and that ratio.
								foreach (var CandidateRatio in GetRatiosForCommonLeadCorrection())
								{
									var RM = WorkingProject.StandardReferenceMaterials.GetByName(CandidateRatio.SRMName);
									//
									if (RM == null)
									{
										ValidationResult VR = ValidationResult.Error;
										Messages.Add("Ratio " + CandidateRatio.Name + " must have an RM assigned for common lead correction to work.");
										//
										if (VR > vr)
										{
											vr = VR;
										}
									}
									else
									{
										if (RM.Age == null)
										{
											ValidationResult VR = ValidationResult.Error;
											Messages.Add("RM \"" + RM.UniqueName + "\" for ratio " + CandidateRatio.Name + " must have an age defined for common lead correction to work.");
											//
											if (VR > vr)
											{
												vr = VR;
											}
										}
										else
										{
											if (StaceyKramers75.GetCommonLeadComposition(RM.Age.Number) == null)
											{
												ValidationResult VR = ValidationResult.Error;
												Messages.Add("The age (" + RM.Age.ToString() + ") of RM \"" + RM.UniqueName + "\" for ratio " + CandidateRatio.Name + " does not produce a valid common lead composition by Stacey and Kramers 1975.");
												//
												if (VR > vr)
												{
													vr = VR;
												}
											}
										}
									}
								}
							}
							break;
						case CommonLeadCompositionModel.StaceyKramersCustomAge:
							{
								// A custom age must be present, and it must give a non-null Stacey
								// and Kramers composition.
								if (CommonLead.StaceyKramersCustomAge == null)
								{
									ValidationResult VR = ValidationResult.Error;
									Messages.Add("Custom age for Stacey and Kramers 1975 common lead model is required.");
									//
									if (VR > vr)
									{
										vr = VR;
									}
								}
								else
								{
									if (StaceyKramers75.GetCommonLeadComposition(CommonLead.StaceyKramersCustomAge.Number) == null)
									{
										ValidationResult VR = ValidationResult.Error;
										Messages.Add("Custom age entered does not produce a valid common lead composition by Stacey and Kramers 1975.");
										//
										if (VR > vr)
										{
											vr = VR;
										}
									}
								}
							}
							break;
						case CommonLeadCompositionModel.Custom:
							{
								// A custom composition must be present and must pass its own
								// CheckConsistency.
								if (CommonLead.CustomCommonLeadComposition == null)
								{
									ValidationResult VR = ValidationResult.Error;
									Messages.Add("Custom common lead composition is required.");
									//
									if (VR > vr)
									{
										vr = VR;
									}
								}
								else
								{
									if (!CommonLead.CustomCommonLeadComposition.CheckConsistency())
									{
										ValidationResult VR = ValidationResult.Error;
										Messages.Add("Inconsistent custom common lead composition.");
										//
										if (VR > vr)
										{
											vr = VR;
										}
									}
								}
							}
							break;
					}
				}
			}
			//
			HelpfulMessage = string.Join(Environment.NewLine, Messages).Trim();
			//
			return vr;
		}

        /// <summary>
        /// Returns true if any down-hole analysis is defined for any ratio.
        /// </summary>        
		public bool AnyDownHoleForUPb()
		{
			// Returns true as soon as one quantified ratio has a down-hole model other than None.
			// With the defaults, that means any quantified Pb/U, Pb/Th or 238U/206Pb entry; if
			// only same-element ratios are quantified, the result is false.
			foreach (var Q in GetRatiosToQuantify())
			{
                if (Q.DownHoleModel != FractCorrModel.None)
				{
					return true;
				}
			}
			//
			return false;
		}
        //
    }
}
