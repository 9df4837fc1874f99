using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Chem;

namespace LADRlib.Analysis
{
    /// <summary>
    /// One composition rule: the summed concentration of its components, in the rule's unit (wt%,
    /// at% or cation at%), lies between LowerLimit and UpperLimit.
    /// </summary>
    [Serializable]
    public class CompApplicabilityRule
    {
        public List<ElementSymbol> Components = new List<ElementSymbol>();
        public ApplicabilityRuleType RuleType = ApplicabilityRuleType.WeightPercent;
        public double LowerLimit = 0;
        public double UpperLimit = 100;

        /// <summary>
        /// The components as a comma separated list of element symbols.
        /// </summary>
        [XmlIgnore]
        public string AspectComponents
        {
            get { return IsotopeHelper.ElementListToString(Components); }
            set { Components = IsotopeHelper.StringToElementList(value); }
        }

        /// <summary>
        /// Sums the components in the composition (missing or unusable elements count as 0).
        /// </summary>
        public bool IsWithinLimits(Dictionary<ElementSymbol, QuantResultElementObject> Composition, out double Sum)
        {
            Sum = 0;
            foreach (ElementSymbol El in Components)
            {
                QuantResultElementObject QREO;
                if (Composition.TryGetValue(El, out QREO) && QREO.ConcentrationOK)
                    Sum += QREO.Concentration;
            }
            return Sum >= LowerLimit && Sum <= UpperLimit;
        }

        public override string ToString()
        {
            return AspectComponents + " " + RuleType.ToString() + " [" + LowerLimit.ToString("G4") + ", " + UpperLimit.ToString("G4") + "]";
        }

        public CompApplicabilityRule Clone()
        {
            CompApplicabilityRule R = (CompApplicabilityRule)this.MemberwiseClone();
            R.Components = new List<ElementSymbol>(this.Components);
            return R;
        }
    }

    /// <summary>
    /// Decides to which analyses a quantification setup applies: always, never, to compositions
    /// that fit a mineral formula, or to compositions that pass the inclusive rules and match none
    /// of the exclusive rules.
    /// </summary>
    [Serializable]
    public class QuantSetupApplicability
    {
        public QSApplicabilityStyle AppStyle = QSApplicabilityStyle.Always;
        /// <summary>
        /// Mineral formula(s), several separated by ';'.
        /// </summary>
        public string ChemicalFormula = "";
        /// <summary>
        /// Tolerance of the formula fit in percent.
        /// </summary>
        public double FormulaTolerance_pc = 10;
        public bool InclusiveRulesEnabled = true;
        public bool ExclusiveRulesEnabled = true;
        public List<CompApplicabilityRule> CompInclusiveRules = new List<CompApplicabilityRule>();
        public List<CompApplicabilityRule> CompExclusiveRules = new List<CompApplicabilityRule>();

        public QuantSetupApplicability() { }

        /// <summary>
        /// True when the setting can tell analyses apart: a formula that parses, or composition
        /// rules in force.
        /// </summary>
        public bool IsEffective()
        {
            switch (AppStyle)
            {
                case QSApplicabilityStyle.Formula:
                    return !string.IsNullOrWhiteSpace(ChemicalFormula) && ChemicalFormula.Split(';').Any(F => MineralFormulaParser.FromString(F) != null);
                case QSApplicabilityStyle.Composition:
                    return CompositionRulesEffective();
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when an enabled rule list holds at least one rule.
        /// </summary>
        public bool CompositionRulesEffective()
        {
            return GetActiveRules().Count > 0;
        }

        public bool AnyAtomicPercentRules()
        {
            return GetActiveRules().Any(R => R.RuleType == ApplicabilityRuleType.AtomicPercent);
        }

        public bool AnyCationAtomicPercentRules()
        {
            return GetActiveRules().Any(R => R.RuleType == ApplicabilityRuleType.CationAtomicPercent);
        }

        public bool ElementUsedbyAnyRules(ElementSymbol Element)
        {
            return GetActiveRules().Any(R => R.Components.Contains(Element));
        }

        /// <summary>
        /// Tests an elemental composition in wt%. On failure the message says which test failed.
        /// </summary>
        public bool IsApplicable(Dictionary<ElementSymbol, QuantResultElementObject> Composition, out string FailureMessage)
        {
            FailureMessage = "";
            switch (AppStyle)
            {
                case QSApplicabilityStyle.Never:
                    FailureMessage = "Quantification setup is never applicable.";
                    return false;
                case QSApplicabilityStyle.Formula:
                    List<MineralNormConcentration> Concentrations = Composition.Values.Select(E => E.ToMineralConcentration()).ToList();
                    if (!MineralNorm.NormToFormula(Concentrations, ChemicalFormula ?? "", FormulaTolerance_pc))
                    {
                        FailureMessage = "Composition does not fit formula \"" + ChemicalFormula + "\" within " + FormulaTolerance_pc.ToString("G4") + "%.";
                        return false;
                    }
                    return true;
                case QSApplicabilityStyle.Composition:
                    return RulesPass(Composition, out FailureMessage);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Replaces the inclusive rules with one rule per component of the formula, at the
        /// formula's content in the given unit plus or minus the formula tolerance. Components with
        /// an element the setup does not measure are left out.
        /// </summary>
        public void SetRulesFromFormula(ApplicabilityRuleType RuleType, QuantSetup QS)
        {
            MineralFormula Formula = MineralFormulaParser.FromString(ChemicalFormula);
            if (Formula == null) return;
            Dictionary<MineralFormulaComponent, double> Contents;
            switch (RuleType)
            {
                case ApplicabilityRuleType.AtomicPercent: Contents = Formula.GetCompositionInAtomicPercent(); break;
                case ApplicabilityRuleType.CationAtomicPercent: Contents = Formula.GetCompositionInCationAtomicPercent(); break;
                default: Contents = Formula.GetCompositionInWeightPercent(); break;
            }
            List<ElementSymbol> Measured = QS.GetMeasuredAndStoichElements();
            CompInclusiveRules.Clear();
            foreach (KeyValuePair<MineralFormulaComponent, double> Content in Contents)
            {
                if (!Content.Key.Elements.All(E => Measured.Contains(E))) continue;
                CompApplicabilityRule Rule = new CompApplicabilityRule();
                Rule.Components.AddRange(Content.Key.Elements);
                Rule.RuleType = RuleType;
                Rule.LowerLimit = Content.Value * (1 - FormulaTolerance_pc / 100);
                Rule.UpperLimit = Content.Value * (1 + FormulaTolerance_pc / 100);
                CompInclusiveRules.Add(Rule);
            }
        }

        public QuantSetupApplicability Clone()
        {
            QuantSetupApplicability R = (QuantSetupApplicability)this.MemberwiseClone();
            R.CompInclusiveRules = CompInclusiveRules.Select(C => C.Clone()).ToList();
            R.CompExclusiveRules = CompExclusiveRules.Select(C => C.Clone()).ToList();
            return R;
        }

        private List<CompApplicabilityRule> GetActiveRules()
        {
            List<CompApplicabilityRule> Rules = new List<CompApplicabilityRule>();
            if (InclusiveRulesEnabled) Rules.AddRange(CompInclusiveRules);
            if (ExclusiveRulesEnabled) Rules.AddRange(CompExclusiveRules);
            return Rules;
        }

        /// <summary>
        /// Every enabled inclusive rule must hold and no enabled exclusive rule may hold. Atomic
        /// rules read the composition converted from wt%.
        /// </summary>
        private bool RulesPass(Dictionary<ElementSymbol, QuantResultElementObject> Composition, out string FailureMessage)
        {
            FailureMessage = "";
            Dictionary<ApplicabilityRuleType, Dictionary<ElementSymbol, QuantResultElementObject>> ByType = new Dictionary<ApplicabilityRuleType, Dictionary<ElementSymbol, QuantResultElementObject>>();
            ByType[ApplicabilityRuleType.WeightPercent] = Composition;
            ByType[ApplicabilityRuleType.AtomicPercent] = CompConverter.WeightPercentToAtomicPercent(Composition);
            ByType[ApplicabilityRuleType.CationAtomicPercent] = CompConverter.WeightPercentToCationAtomicPercent(Composition);

            double Sum;
            if (InclusiveRulesEnabled)
            {
                foreach (CompApplicabilityRule Rule in CompInclusiveRules)
                {
                    if (!Rule.IsWithinLimits(ByType[Rule.RuleType], out Sum))
                    {
                        FailureMessage = "Inclusive rule " + Rule.ToString() + " failed: " + Sum.ToString("G4") + ".";
                        return false;
                    }
                }
            }
            if (ExclusiveRulesEnabled)
            {
                foreach (CompApplicabilityRule Rule in CompExclusiveRules)
                {
                    if (Rule.IsWithinLimits(ByType[Rule.RuleType], out Sum))
                    {
                        FailureMessage = "Exclusive rule " + Rule.ToString() + " matched: " + Sum.ToString("G4") + ".";
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
