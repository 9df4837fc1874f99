using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.Misc;

namespace LADRlib.Analysis
{
    /// <summary>
    /// How each measured element of a quantification setup is put together from its quantified
    /// masses: one mapping unit per element.
    /// </summary>
    [Serializable]
    public class QuantSetupElementMapping
    {
        public List<QuantSetupElementMappingUnit> Mappings = new List<QuantSetupElementMappingUnit>();

        public QuantSetupElementMapping() { }

        /// <summary>
        /// One unit per measured element, fed by the element's masses that count toward the total;
        /// several masses are averaged.
        /// </summary>
        public void SetDefaultMapping(QuantSetup QS)
        {
            Mappings.Clear();
            foreach (ElementSymbol El in QS.GetMeasuredElements())
            {
                QuantSetupElementMappingUnit Unit = new QuantSetupElementMappingUnit(El);
                Unit.InputMasses.AddRange(QS.GetMassesNotExcluded(El));
                Unit.Operation = Unit.InputMasses.Count > 1 ? ElementMappingOperation.Average : ElementMappingOperation.None;
                Mappings.Add(Unit);
            }
        }

        /// <summary>
        /// Drops the units of elements no longer measured, and the removed masses from the others.
        /// </summary>
        public void Truncate(List<ElementSymbol> MeasuredElements, List<Isotope> RemovedMasses)
        {
            Mappings.RemoveAll(U => !MeasuredElements.Contains(U.Element));
            foreach (QuantSetupElementMappingUnit Unit in Mappings)
            {
                foreach (Isotope Mass in RemovedMasses)
                    Unit.RemoveMass(Mass);
            }
        }

        /// <summary>
        /// The most severe result of the units; the message names the element of each problem.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, QuantSetup QS, out string HelpfulMessage)
        {
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;
            foreach (QuantSetupElementMappingUnit Unit in Mappings)
            {
                string OneMessage;
                ValidationResult OneResult = Unit.Validate(WorkingProfile, WorkingProject, QS, out OneMessage);
                if (!string.IsNullOrWhiteSpace(OneMessage))
                    Messages.Add(Unit.Element.ToString() + ": " + OneMessage);
                if (OneResult > Result) Result = OneResult;
            }
            HelpfulMessage = string.Join(Environment.NewLine, Messages.ToArray()).Trim();
            return Result;
        }

        public QuantSetupElementMapping Clone()
        {
            QuantSetupElementMapping R = new QuantSetupElementMapping();
            foreach (QuantSetupElementMappingUnit Unit in Mappings)
                R.Mappings.Add(Unit.Clone());
            return R;
        }
    }
}
