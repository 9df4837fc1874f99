/*
 * Holds one element's mapping in a quantification setup: the element, the isotope masses that feed
 * it, an operation and a comment. AspectMasses gives a string form of the mass list that is parsed
 * and formatted through IsotopeHelper. Validate checks the unit against the project's defined
 * masses and the setup's quantification and applicability rules, and returns a severity level with
 * a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.Misc;

namespace LADRlib.Analysis
{
    [Serializable]
    public class QuantSetupElementMappingUnit
    {
        /// <summary>
        /// Element starts as Empty, which both IsValid and Validate reject.
        /// </summary>
        public ElementSymbol Element = ElementSymbol.Empty;
        public List<Isotope> InputMasses = new List<Isotope>();

        public ElementMappingOperation Operation = ElementMappingOperation.None;
        public string CommentElements = "";
        /// <summary>
        /// Setting replaces the whole list with a newly parsed one, and getting formats the current
        /// list, so direct edits to InputMasses show up on the next read.
        /// </summary>
        public string AspectMasses
        {
            set { InputMasses = IsotopeHelper.StringToMassList(value); }
            get { return IsotopeHelper.MassListToString(InputMasses); }
        }

        public QuantSetupElementMappingUnit()
        { }

        public QuantSetupElementMappingUnit(ElementSymbol El)
        {
            this.Element = El;
        }

        public QuantSetupElementMappingUnit Clone()
        {
            // The clone gets its own list, so adding or removing masses on either unit does not
            // change the other.
            QuantSetupElementMappingUnit qsemu = new QuantSetupElementMappingUnit();
            qsemu.Element = this.Element;
            qsemu.InputMasses.AddRange(this.InputMasses);
            qsemu.Operation = this.Operation;
            qsemu.CommentElements = this.CommentElements;
            return qsemu;
        }

        public bool IsValid()
        {
            if (this.Element == ElementSymbol.Empty) return false;
            if (this.InputMasses == null) return false;
            if (this.InputMasses.Count <= 0) return false;
            return true;
        }

        public bool ContainsMass(Isotope TargetMass)
        {
            foreach (Isotope mass in InputMasses)
            {
                if (mass.Equals(TargetMass)) return true;
            }
            return false;
        }

        public void RemoveMass(Isotope TargetMass)
        {
            // Walks backward so RemoveAt does not shift entries not yet visited, and removes every
            // equal entry, not just the first: removing a from [a, b, a] drops index 2, keeps b,
            // then drops index 0, leaving [b].
            for (int i = InputMasses.Count - 1; i >= 0; i--)
            {
                if (InputMasses[i].Equals(TargetMass)) InputMasses.RemoveAt(i);
            }
        }

        /// <summary>
        /// In the empty-element and no-mass branches the first matching condition returns at once;
        /// with masses present, every mass is checked and the worst level wins.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, QuantSetup QS, out string HelpfulMessage)
        {
            List<string> HelpfulMessages = new List<string>();
            ValidationResult vr = ValidationResult.OK;

            if (Element == ElementSymbol.Empty)
            {
                HelpfulMessage = "Invalid element.";
                return ValidationResult.Error;
            }

            // Without input masses, an element used by applicability rules is an error; otherwise
            // severity depends on the project's own masses for the element.
            if (this.InputMasses == null || this.InputMasses.Count <= 0)
            {
                if (QS.Applicability.ElementUsedbyAnyRules(this.Element))
                {
                    HelpfulMessage = "No input mass for element " + this.Element.ToString() + " which is also used by applicability rules.";
                    return ValidationResult.Error;
                }
                List<Isotope> masses = WorkingProject.ProjectData.GetListOfMasses(this.Element);
                // If the project has no masses for this element, control falls through and the
                // method returns OK with an empty message.
                if (masses.Count > 0) //we found masses for this element, so there are suggestions to place here
                {
                    bool MassesForTheseElementsBeingQuantified = false;
                    foreach (Isotope subm in masses)
                    {
                        if (QS.WillMassBeQuantified(WorkingProfile, WorkingProject, subm))
                        {
                            MassesForTheseElementsBeingQuantified = true;
                            break;
                        }
                    }
                    // One quantified project mass for this element is enough to raise a warning;
                    // if none are quantified it is only information.
                    if (MassesForTheseElementsBeingQuantified)
                    {
                        HelpfulMessage = "Need at least one input mass for element " + this.Element.ToString() + " to define the concentration.";
                        return ValidationResult.Warning;
                    }
                    else
                    {
                        HelpfulMessage = "No input mass for element " + this.Element.ToString() + ", although it is not being quantified.";
                        return ValidationResult.Information;
                    }
                }
            }
            else
            {
                //we really do have input masses
                foreach (Isotope m in this.InputMasses)
                {
                    string thismessage = "";
                    ValidationResult thisvr = ValidationResult.OK;

                    // An undefined mass is an error, and the quantification check is skipped for
                    // it.
                    if (!WorkingProject.ProjectData.IsMassDefined(m)) //check see if this mass is part of the project!
                    {
                        thisvr = ValidationResult.Error;
                        thismessage = "Mass " + m.ToString() + " is not part of the project.";
                    }
                    else if (!QS.WillMassBeQuantified(WorkingProfile, WorkingProject, m))
                    {
                        thisvr = ValidationResult.Warning;
                        thismessage = "Component mass " + m.ToString() + " for element " + this.Element.ToString() + " will not be quantified.";
                    }

                    if (!string.IsNullOrEmpty(thismessage) && !string.IsNullOrWhiteSpace(thismessage)) HelpfulMessages.Add(thismessage);
                    // Keeps the greatest level seen, so one Warning and one Error give Error while
                    // both messages are kept.
                    if (thisvr > vr) vr = thisvr; //raise the level of current validation result if needed
                }
            }
            // Messages are joined one per line; with no messages the result is an empty string.
            HelpfulMessage = string.Join(Environment.NewLine, HelpfulMessages).Trim();
            return vr;
        }
    }
}
