using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Misc;
using LADRlib.Processing;
using LADRlib.Chem;
using LADRlib.SRM;
using LADRlib.MathLib;
using System.Xml.Serialization;

//This file contains all of the classes surrounding Quantification setup
// QuantSetups contains a collection of QuantSetupUnits
// QuantSetupUnits encapsulates individual quantification setups from
//   a single mass, including the StandardReferenceMaterial (SRM) that
//   concentration data will be drawn from and the InternalStandard (IS)
//   that should be used to normalize count rates in attempt to correct
//   for instrumental drift
namespace LADRlib.Analysis
{
    [Serializable]
    public class QuantSetupUnit : IComparable
    {
        //The mass that will be quantified. For example if quantification for Pb207 is desired, 
        //then the Mass would be 207 Pb and this unit would contain the information necessary to 
        //quantify Pb207.
        public Isotope Mass;
        //The internal standard over which sensitivity should be normalized to correct for drifts.  An
        //example might by quantifying Pb207 with 207 Pb from the SRM and 238 U as the IS.  Mass = Pb207.
        //InternalStandard = U238.
        public Isotope InternalStandard;
        //If ActiveSRM refers to a multi-standard "file/object" containing a collection of SRMs grouped
        //together to be viewed and evaluated within one another.  Sometimes it is helpful to combine
        //two or more SRMs if one SRM does not contain sufficient concentration of the desired mass to
        //provide a good signal.  The other SRM may be some thing that is easily and well homogenized like
        //a fine powder.  This combined SRM should not be used to calibrate against, but can be used as
        //way to provide all of the standard information externally and into the system.  If 
        //AllowMultiStandard is set to false then only a single SRM can be selected, and the dialogue box
        //that allows a selection to be made will not display.
        [XmlElement(ElementName = "MS")]
        public bool AllowMultiStandard;
        [XmlElement(ElementName = "ET")]
        public bool ExcludeFromTotal;

        [XmlElement(ElementName = "CU")]
        public bool CleanUpBeforeQuantification;

        //For cases in which stoichiometry is being used to quantify an element, this to refers to
        //another element present in the sample whose concentration is known.  This "compound" may not
        //necessarily actually be a chemical compound, but rather just another element, but the word
        //compound is used because it takes on more of a compound's role (as in stoichiometry).  For
        //example the case might be to quantify S.  The Stoichiometry compound would then perhaps be Fe,
        //because you can stoichiometric quantify S with Fe given the abundances of each.  In two cases
        //a compound step is added by stoichiometry as a shorthand because it's three steps that always
        //happen together - For instance when adding by stoichiometry, you must add all of that elements
        //isotopes.
        public ChemicalFormula StoichiometryCompound;
        //StoichiometryRatio is the ratio between the stoichiometric compound, and the element requested
        //for quantification.  In the case of QS mass 32 S, IS mass 56 Fe, QS stoich compound Fe, the
        //StoichiometryRatio might be 2.5, meaning that the sample has 2.5x more iron than sulfur -
        //useful to identify "pyrite" sialies, in which case you can quantify S without re-quadding due
        //to the stoich relationship.  ie Q Fe, then compute S is (number of S to Fe)x(number of Fe to S)
        //x(stoich ratio)
        public double StoichiometryRatio;

        public bool ShouldSerializeMatrixCorrectionFactorDEPRECATED()
        {
            return MatrixCorrectionFactorDEPRECATED != 1.0;
        }

        public bool ShouldSerializeMatrixCorrectionFactor()
        {
            return !MatrixCorrectionFactor.Equals(new Value(1.0));
        }

        public bool ShouldSerializeAllowMultiStandard()
        {
            return AllowMultiStandard;
        }
        public bool ShouldSerializeExcludeFromTotal()
        {
            return ExcludeFromTotal;
        }
        public bool ShouldSerializeCleanUpBeforeQuantification()
        {
            return CleanUpBeforeQuantification;
        }
        //Master correction for each QSU; performed after internal standard normalization
        [XmlElement(ElementName = "MCF")]
        public double MatrixCorrectionFactorDEPRECATED = 1.0;
        [XmlElement(ElementName = "MCFV")]
        public Value MatrixCorrectionFactor = new Value(1.0);
        //This is a list of the SRM's names associated with the QuantSetupUnit - this allows us to save
        //the relationship between the QSU and the SRM if the user wants, this will be used in the LADR3
        //setup preferences form to save the selections of the user if that option is checked.
        public List<string> StandardReferenceMaterials = new List<string>();
        //A list of secondary (drift-correction, should not be used to calibrate) SRMs to use to correct this isotope...
        public List<string> SecondarySRMs = new List<string>();

        public string CommentCalib = "";
        public string CommentDownHole = "";
        public string CommentSecStds = "";
        public string CommentStoich = "";

        //Stores what down hole model to use to correct for any down hole trends present during this element's
        //measurement.  This is usually selected such that it moves the easily down hole fractionated data into
        //the SG codomain that we desire.
        public Processing.DownHoleFract.FractCorrModel DownHoleModel;

        //The formula that will be displayed to the user when requesting set QSUs from the ColumnPicker
        [XmlIgnore]
        public string FormulaString;

        public QuantSetupUnit() 
        {
            //Don't do anything...
        }

        public QuantSetupUnit(Isotope _Mass, Isotope DefaultIS)
        {
            Mass = _Mass.Clone();
            InternalStandard = DefaultIS.Clone();
        }

        public void CopyFrom(QuantSetupUnit aQSU, bool UpdateCalibrationInfo, bool PropagateExcludeFromTotal, 
                            bool UpdateStoichInfo, bool UpdateSecondaryStdInfo, bool UpdateDownHoleInfo)
        {
            // A null source leaves this unit unchanged.
            if (aQSU == null)
            {
                return;
            }
            if (UpdateCalibrationInfo)
            {
                // The internal standard is cloned rather than shared, so later edits to the source
                // unit do not reach this one.
                if (aQSU.InternalStandard == null) { InternalStandard = null; }
                else { InternalStandard = aQSU.InternalStandard.Clone(); }
                MatrixCorrectionFactorDEPRECATED = aQSU.MatrixCorrectionFactorDEPRECATED;
                AllowMultiStandard = aQSU.AllowMultiStandard;
                // ExcludeFromTotal is copied only when the caller asks for it; with
                // PropagateExcludeFromTotal false it is always cleared, even when the source has
                // it set.
                ExcludeFromTotal = aQSU.ExcludeFromTotal & PropagateExcludeFromTotal;

                // Clear before AddRange, so the list replaces the old one instead of merging with
                // it; the source list must not be null.
                StandardReferenceMaterials.Clear();
                StandardReferenceMaterials.AddRange(aQSU.StandardReferenceMaterials);

                CommentCalib = aQSU.CommentCalib;
            }

            if (UpdateStoichInfo)
            {
                // A missing compound also zeroes the ratio, so the compound and the ratio are
                // always cleared together.
                if (aQSU.StoichiometryCompound == null)
                {
                    StoichiometryCompound = null;
                    StoichiometryRatio = 0;
                }
                else
                {
                    StoichiometryCompound = aQSU.StoichiometryCompound.Clone();
                    StoichiometryRatio = aQSU.StoichiometryRatio;
                }
                CommentStoich = aQSU.CommentStoich;
            }

            if (UpdateSecondaryStdInfo)
            {
                SecondarySRMs.Clear();
                SecondarySRMs.AddRange(aQSU.SecondarySRMs);
                CommentSecStds = aQSU.CommentSecStds;
            }

            if (UpdateDownHoleInfo)
            {
                DownHoleModel = aQSU.DownHoleModel;
                CommentDownHole = aQSU.CommentDownHole;
            }
        }

        public QuantSetupUnit Clone()
        {
            QuantSetupUnit nQSU = new QuantSetupUnit();
            if (Mass != null) { nQSU.Mass = Mass.Clone(); }
            if (InternalStandard != null) { nQSU.InternalStandard = InternalStandard.Clone(); }
            nQSU.AllowMultiStandard = AllowMultiStandard;
            nQSU.ExcludeFromTotal = ExcludeFromTotal;
            nQSU.MatrixCorrectionFactorDEPRECATED = MatrixCorrectionFactorDEPRECATED;
            if (MatrixCorrectionFactor != null)
            {
                nQSU.MatrixCorrectionFactor = MatrixCorrectionFactor.Clone();
            }
            nQSU.CleanUpBeforeQuantification = CleanUpBeforeQuantification;

            // CopyFrom runs after the fields above are set, so it overwrites InternalStandard,
            // AllowMultiStandard, ExcludeFromTotal and MatrixCorrectionFactorDEPRECATED with the
            // same values; it also fills the lists, the stoichiometry, secondary-standard and down
            // hole settings and the comments that are not set above.
            nQSU.CopyFrom(this, true, true, true, true, true);

            return nQSU;
        }

        public MassRatioResultKey GetRatioResultKey()
        {            
            return new MassRatioResultKey(this.Mass);
        }

        /// <summary>
        /// Units that share a Mass compare equal. A non-unit argument also returns 0, so mixed
        /// lists sort in no defined order; Mass must not be null here.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is QuantSetupUnit)
            {
                QuantSetupUnit target = obj as QuantSetupUnit;
                return Mass.CompareTo(target.Mass);
            }
            return 0;
        }

        /// <summary>
        /// Runs each check in turn and returns the most severe result, which relies on
        /// ValidationResult values being ordered by severity. The secondary-standard and down hole
        /// checks run only when the project enables them, so theQS must not be null. Messages are
        /// joined one per line.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, 
                                                QuantSetup theQS, out string HelpfulMessage)
        {
            List<string> issues = new List<string>();
            Misc.ValidationResult worstissue = Misc.ValidationResult.OK;

            //Check calibration info
            string ms;
            Misc.ValidationResult m1 = ValidateCalibration(WorkingProfile, WorkingProject, theQS, out ms);
            // Blank or whitespace-only messages are dropped so the joined message has no empty
            // lines.
            if (!string.IsNullOrEmpty(ms) & !string.IsNullOrWhiteSpace(ms)) { issues.Add(ms); }
            if (m1 > worstissue) { worstissue = m1; }

            //Check stoichiometry info
            string ms2;
            Misc.ValidationResult m2 = ValidateStoichiometry(WorkingProfile, WorkingProject, theQS, out ms2);
            if (!string.IsNullOrEmpty(ms2) & !string.IsNullOrWhiteSpace(ms2)) { issues.Add(ms2); }
            if (m2 > worstissue) { worstissue = m2; }

            if (theQS.ApplySecondaryStandardCorrections)
            {
                //Check Secondary standards & seccorrection info
                string ms3;
                Misc.ValidationResult m3 = ValidateSecStdCorrection(WorkingProfile, WorkingProject, theQS, out ms3);
                if (!string.IsNullOrEmpty(ms3) & !string.IsNullOrWhiteSpace(ms3)) { issues.Add(ms3); }
                if (m3 > worstissue) { worstissue = m3; }
            }

            if (theQS.ApplyDownHoleFractionationCorrection)
            {
                //Check down hole info
                string ms4;
                Misc.ValidationResult m4 = ValidateDownHole(WorkingProfile, WorkingProject, theQS, out ms4);
                if (!string.IsNullOrEmpty(ms4) & !string.IsNullOrWhiteSpace(ms4)) { issues.Add(ms4); }
                if (m4 > worstissue) { worstissue = m4; }
            }

            HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
            return worstissue;
        }

        /// <summary>
        /// Stops at the first structural problem (no mass, no SRM, an SRM missing from the project
        /// or logbook, or no IS), so later checks never see a null Mass or IS. Missing masses only
        /// warn, but missing concentrations are errors.
        /// </summary>
        public ValidationResult ValidateCalibration(Profile WorkingProfile, Project WorkingProject,
                                                    QuantSetup theQS, out string HelpfulMessage)
        {
            List<string> issues = new List<string>();
            Misc.ValidationResult worstissue = Misc.ValidationResult.OK;

            if (Mass == null)
            {
                Misc.ValidationResult w = Misc.ValidationResult.Error;
                issues.Add("Programming Error: No mass defined for QuantSetupUnit.");
                if (w > worstissue) { worstissue = w; }
                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            if (StandardReferenceMaterials == null || StandardReferenceMaterials.Count <= 0)
            {
                Misc.ValidationResult w = Misc.ValidationResult.Error;
                issues.Add("No SRM defined for trace element: " + this.Mass);
                if (w > worstissue) { worstissue = w; }
                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            //skip the rest if any SRM is not present
            bool skiprest = false;
            // The loop breaks on the first missing SRM, so only one such message is reported even
            // when several SRMs are missing.
            foreach(string s in StandardReferenceMaterials)
            {
                if(WorkingProject.StandardReferenceMaterials.GetByName(s) == null)
                {
                    Misc.ValidationResult w = Misc.ValidationResult.Error;
                    issues.Add("The SRM (" + s + ") for mass (" + Mass.ToString() + ") is not present in the Project.");
                    if (w > worstissue) { worstissue = w; }
                    skiprest = true;
                    break;
                }
                else if (skiprest) { break; }
                else if(!WorkingProject.LogBookLedger.ContainsCalibrationRM(s))
                {
                    Misc.ValidationResult w = Misc.ValidationResult.Error;
                    issues.Add("The SRM (" + s + ") for mass (" + Mass.ToString() + ") is not present in the LogBook.");
                    if (w > worstissue) { worstissue = w; }
                    skiprest = true;
                    break;
                }
                else if (skiprest) { break; }
            }
            if(skiprest)
            {
                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            if (InternalStandard == null)
            {
                Misc.ValidationResult w = Misc.ValidationResult.Error;
                issues.Add("No IS defined for trace element: " + Mass);
                if (w > worstissue) { worstissue = w; }
                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            if (!(WorkingProject.ProjectData.ListOfMasses.Contains(Mass)))
            {
                Misc.ValidationResult w = Misc.ValidationResult.Warning;
                issues.Add("Mass not present in Project: " + Mass);
                if (w > worstissue) { worstissue = w; }
            }

            if (!(WorkingProject.ProjectData.ListOfMasses.Contains(InternalStandard)))
            {
                Misc.ValidationResult w = Misc.ValidationResult.Warning;
                issues.Add("IS mass ("+ InternalStandard.ToString() +") not present in Project: " + Mass);
                if (w > worstissue) { worstissue = w; }
            }

            foreach (string s in StandardReferenceMaterials)
            {
                SRM.SRM W = WorkingProject.StandardReferenceMaterials.GetByName(s);
                if(W != null)
                {
                    if(W.CheckComp(Mass) == 0)
                    {
                        Misc.ValidationResult w = Misc.ValidationResult.Error;
                        // Lowered to Information for an excluded mass, since it adds nothing to
                        // the element total. A missing IS concentration stays an error either way.
                        if (this.ExcludeFromTotal) { w = Misc.ValidationResult.Information; }
                        issues.Add("Missing concentration for mass (" + Mass.ToString() + ") from SRM: " + s);
                        if(w > worstissue) { worstissue = w; }
                    }

                    if(W.CheckComp(InternalStandard) == 0)
                    {
                        Misc.ValidationResult w = Misc.ValidationResult.Error;
                        issues.Add("Missing concentration for IS mass (" + InternalStandard.ToString() + ") from SRM: " + s);
                        if (w > worstissue) { worstissue = w; }
                    }
                }
            }

            if(theQS != null)
            {
                //This could be a very time consuming question to answer. Checking that no other QuantSetupUnits in theQS apply to the same element
                //except when ExcludeFromTotal = True. Otherwise might "double dip" the concentration...
                //
                //There are some cases that are valid, e.g. if we are computing each isotope individually (that's probably the only case)
                foreach(QuantSetupUnit q in theQS.QuantSetups)
                {
                    string note;
                    // Two isotopes of one element that both count toward the total would add that
                    // element's concentration twice, unless the project computes its isotopes
                    // separately. Each pair is reported from both units, so the same warning
                    // appears twice.
                    if(q != this && q.Mass.Symbol == this.Mass.Symbol && !q.ExcludeFromTotal && !this.ExcludeFromTotal &&
                       !WorkingProject.AreElementIsotopesComputedSeparatelyForTraceElement(theQS, q.Mass.Symbol, out note))
                    {
                        Misc.ValidationResult w = Misc.ValidationResult.Warning;
                        issues.Add("Multiple masses included in total for element (" + Mass.ToString() +" and " + q.Mass.ToString() +
                            "). Use \"exclude from total\" to remove one, or enable per-isotope isotopic calculations and define an isotopic system on the SRM. The concentration is calculated as a total element abundance because: \""+note+"\"");
                        if (w > worstissue) { worstissue = w; }
                    }
                }
            }

            HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
            return worstissue;
        }


        /// <summary>
        /// A stoichiometry compound with a zero ratio is an error. A negative ratio marks this
        /// isotope as substituting for the compound, and only one isotope per element may do so.
        /// The compound may not contain this element.
        /// </summary>
        public ValidationResult ValidateStoichiometry(Profile WorkingProfile, Project WorkingProject, 
                                                        QuantSetup theQS, out string HelpfulMessage)
        {
            List<string> issues = new List<string>();
            Misc.ValidationResult worstissue = Misc.ValidationResult.OK;

            // Returns early because the later checks assume a usable ratio.
            if(StoichiometryCompound != null & StoichiometryRatio == 0)
            {
                Misc.ValidationResult w = Misc.ValidationResult.Error;
                issues.Add("Stoichiometry ratio set to 0 for trace element: " + Mass.ToString());
                if (w > worstissue) { worstissue = w; }
                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            //Check to see if the stoichiometric compound is set, but the stoich ratio is negative, which would indicate this 
            //  element is being substituted for the stoichiometric compound (in which case no other isotopes should ALSO be 
            //  substituting for the element - and the element can not be substituting for itself...)
            if (theQS != null & StoichiometryCompound != null & StoichiometryRatio < 0)
            {
                foreach(QuantSetupUnit q in theQS.QuantSetups)
                {
                    // The compounds are compared with ==, so two units match only when the
                    // comparison finds them equal, which for a class without an overloaded
                    // operator means the same object.
                    if(q != this && q.Mass.Symbol == Mass.Symbol && q.StoichiometryCompound == StoichiometryCompound && q.StoichiometryRatio < 0)
                    {
                        Misc.ValidationResult w = Misc.ValidationResult.Error;
                        issues.Add("Multiple isotopes (" + Mass.ToString() + " and " + q.Mass.ToString() + ") of same element substituting for stoich compound (" + 
                            q.StoichiometryCompound.ToString() + "). Only one isotope can substitute (negative ratio) for each element.");
                        if (w > worstissue) { worstissue = w; }
                    }
                }
            }

            if(StoichiometryCompound != null)
            {
                if(StoichiometryCompound.GetAllElements().Contains(Mass.Symbol))
                {
                    Misc.ValidationResult w = Misc.ValidationResult.Error;
                    issues.Add("Cannot add element by stoichiometry to itself: " + Mass.ToString());
                    if (w > worstissue) { worstissue = w; }
                }

                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
            return worstissue;
        }

        public ValidationResult ValidateSecStdCorrection(Profile WorkingProfile, Project WorkingProject,
                                                        QuantSetup theQS, out string HelpfulMessage)
        {
            HelpfulMessage = "";
            // Returns OK with an empty message when the corrections are disabled, so a direct call
            // still gives the same result as Validate.
            if (!theQS.ApplySecondaryStandardCorrections) { return ValidationResult.OK; }
            List<string> issues = new List<string>();
            Misc.ValidationResult worstissue = Misc.ValidationResult.OK;
            
            //skip the rest if any SEC SRM is not present
            bool skiprest = false;
            foreach (string s in SecondarySRMs)
            {
                if (WorkingProject.StandardReferenceMaterials.GetByName(s) == null)
                {
                    Misc.ValidationResult w = Misc.ValidationResult.Error;
                    issues.Add("The secondary standard SRM (" + s + ") for mass (" + Mass.ToString() + ") is not present in the Project.");
                    if (w > worstissue) { worstissue = w; }
                    skiprest = true;
                    break;
                }
                else if (skiprest) { break; }
                else if (!WorkingProject.LogBookLedger.ContainsSecondarySRM(s))
                {
                    Misc.ValidationResult w = Misc.ValidationResult.Error;
                    issues.Add("The secondary standard SRM (" + s + ") for mass (" + Mass.ToString() + ") is not present in the LogBook.");
                    if (w > worstissue) { worstissue = w; }
                    skiprest = true;
                    break;
                }
                else if (skiprest) { break; }
            }
            if (skiprest)
            {
                HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
                return worstissue;
            }

            foreach (string s in SecondarySRMs)
            {
                SRM.SRM W = WorkingProject.StandardReferenceMaterials.GetByName(s);
                if (W != null)
                {
                    if (W.CheckComp(Mass) == 0)
                    {
                        Misc.ValidationResult w = Misc.ValidationResult.Error;
                        issues.Add("Missing concentration for mass (" + Mass.ToString() + ") from secondary RM: " + s);
                        if (w > worstissue) { worstissue = w; }
                    }

                    if (W.CheckComp(InternalStandard) == 0)
                    {
                        Misc.ValidationResult w = Misc.ValidationResult.Error;
                        issues.Add("Missing concentration for IS mass (" + InternalStandard.ToString() + ") from secondary RM: " + s);
                        if (w > worstissue) { worstissue = w; }
                    }
                }
            }
            HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
            return worstissue;
        }

        public ValidationResult ValidateDownHole(Profile WorkingProfile, Project WorkingProject,
                                                        QuantSetup theQS, out string HelpfulMessage)
        {
            List<string> issues = new List<string>();
            Misc.ValidationResult worstissue = Misc.ValidationResult.OK;

            // Down hole correction on a mass used as its own internal standard is rejected. Mass
            // and InternalStandard are compared with ==, which matches only when the comparison
            // finds them equal.
            if(DownHoleModel != Processing.DownHoleFract.FractCorrModel.None && Mass == InternalStandard)
            {
                Misc.ValidationResult w = Misc.ValidationResult.Error;                
                issues.Add("Cannot have down hole enabled when IS matches Mass: " + Mass.ToString());
                if (w > worstissue) { worstissue = w; }
            }

            HelpfulMessage = string.Join(Environment.NewLine, issues).Trim();
            return worstissue;
        }

        //Determines if the SRM corresponding to this QuantSetupUnit can (with its current setup) 
        // also be quantified... This is meant to help the user keep track of what can be computed, and 
        // possibly some messages...
        public bool WillBeQuantified(SRM.ProjectSRMs WorkingSRMs)
        {
            foreach (string s in StandardReferenceMaterials)
            {
                SRM.SRM W = WorkingSRMs.GetByName(s);
                if (W == null)
                {
                    return false;
                }
                else if (W.CheckComp(Mass) == 0)
                {
                    return false;
                }
                else if (W.CheckComp(InternalStandard) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        public bool AutoClear(ProjectSRMs WorkingSRMs)
        {
            // The non-short-circuit | makes all three clears run; with || the later ones would be
            // skipped once one returned true.
            return AutoExcludeFromTotal(WorkingSRMs) | AutoClearStoichiometry(WorkingSRMs) | 
                        AutoClearSecStds(WorkingSRMs);
        }

        /// <summary>
        /// Returns true only when this call changed the flag, so callers can tell whether anything
        /// was updated.
        /// </summary>
        public bool AutoExcludeFromTotal(ProjectSRMs WorkingSRMs)
        {
            // Nothing is cleared when the unit can still be quantified.
            if (WillBeQuantified(WorkingSRMs)) { return false; }

            bool rv = !ExcludeFromTotal;

            ExcludeFromTotal = true;

            return rv;
        }

        public bool AutoClearStoichiometry(ProjectSRMs WorkingSRMs)
        {
            if (WillBeQuantified(WorkingSRMs)) { return false; }

            // Reports a change only when both the compound and a nonzero ratio were set, although
            // both fields are cleared in every case.
            bool rv = (StoichiometryCompound != null) & (StoichiometryRatio != 0);

            StoichiometryCompound = null;
            StoichiometryRatio = 0;

            return rv;
        }

        public bool AutoClearSecStds(ProjectSRMs WorkingSRMs)
        {
            if (WillBeQuantified(WorkingSRMs)) { return false; }

            bool rv = (SecondarySRMs.Count > 0);

            SecondarySRMs.Clear();

            return rv;
        }
    }
}
