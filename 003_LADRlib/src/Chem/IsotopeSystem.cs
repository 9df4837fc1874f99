/*
 * Keeps one element's isotope data as atomic-percent abundances plus a list of configured isotope
 * ratios, and converts between atomic percent, weight percent and ratios. Most reads and
 * conversions first call CheckConsistency or ValidateConsistency. These require the abundance
 * masses and the ratio masses to be the same set of at least two isotopes of Element.
 * GetAbundancesByMass derives weight shares from atomic percent and exact masses.
 * SetAbundancesByMass and SetComposition write atomic values back, from weight percent or from
 * ratios. A by-mass list that does not sum to 100 is parked in TemporaryListByMass, and
 * GetAbundancesByMass returns it until a valid set clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using LADRlib.SRM;
using LADRlib.MathLib;

namespace LADRlib.Chem
{
    /// <summary>
    /// Holds the elemental isotopic composition and related ratios
    /// </summary>
    [Serializable]
    public class IsotopeSystem : IComparable<IsotopeSystem>, IEquatable<IsotopeSystem>
    {
        /// <summary>
        /// The element that every composition and ratio mass must belong to; CheckConsistency fails
        /// if any mass has another symbol, and CompareTo orders systems by this symbol's text
        /// alone.
        /// </summary>
        [XmlElement(ElementName="E")]
        public ElementSymbol Element = ElementSymbol.Empty;

        /// <summary>
        /// Can be calculated from isotopic composition but keeping this so no loss of accuracy
        /// </summary>
        [XmlElement(ElementName = "R")]
        public List<IsotopeRatio> Ratios = new List<IsotopeRatio>();

        /// <summary>
        /// Define composition of each isotope, in atomic percent
        /// </summary>
        [XmlElement(ElementName = "C")]
        public List<IsotopeAbundance> IsotopicComposition = new List<IsotopeAbundance>();

        /// <summary>
        /// Free text appended at the end of ToString; it only takes part in equality when
        /// StandardEquals is asked to include non-essential items, and CopyTo does not carry it
        /// over.
        /// </summary>
        [XmlElement(ElementName = "D")]
        public string Description = "";

        /// <summary>
        /// Used to allow editing of abundance by mass, must start null.
        /// If Set, update abundance by mass, but don't update weight -> atom or ratio. 
        /// </summary>
        private List<IsotopeAbundance> TemporaryListByMass;

        /// <summary>
        /// XmlSerializer calls a ShouldSerializeX method by naming convention to decide whether to
        /// write member X; a null or empty ratio list is left out of the output.
        /// </summary>
        public bool ShouldSerializeRatios()
        {
            return (Ratios != null && Ratios.Count > 0);
        }

        public bool ShouldSerializeIsotopeComposition()
        {
            return (IsotopicComposition != null && IsotopicComposition.Count > 0);
        }

        public bool ShouldSerializeDescription()
        {
            // An empty or null Description is not written.
            return (!string.IsNullOrEmpty(Description));
        }

        public IsotopeSystem()
        {
        }

        public IsotopeSystem(ElementSymbol DesiredSystem)
        {
            // All initial setup for the requested element is handed to IsotopeSystemDefaults.Set,
            // which receives this instance to fill in.
            IsotopeSystemDefaults.Set(this, DesiredSystem);
        }

        public override string ToString()
        {
            System.Text.StringBuilder theSB = new System.Text.StringBuilder();
            theSB.Append(Element.ToString() + " ");

            theSB.Append("[Atomic%: ");
            foreach (IsotopeAbundance theAbundance in IsotopicComposition)
            {
                theSB.Append(theAbundance.ToString());
                theSB.Append(", ");
            }
            theSB.Append("] ");

            // Weight percent comes from GetAbundancesByMass, so while a by-mass edit is pending
            // this prints the parked list, not values derived from atomic percent.
            List<IsotopeAbundance> TheAbundances = GetAbundancesByMass();
            theSB.Append("[Weight%: ");
            foreach (IsotopeAbundance theAbundance in TheAbundances)
            {
                theSB.Append(theAbundance.ToString());
                theSB.Append(", ");
            }
            theSB.Append("] ");

            // GetAllRatios calls ValidateConsistency, so ToString throws on an inconsistent system
            // instead of printing partial text.
            List<LADRlib.SRM.Ratio> TheRatios = GetAllRatios();
            theSB.Append("[Ratios(At%): ");
            foreach (LADRlib.SRM.Ratio theRatio in TheRatios)
            {
                theSB.Append(theRatio.MassRatio.ToString());
                theSB.Append("=");
                theSB.Append(theRatio.PreciseRatio.ToString());
                theSB.Append(", ");
            }
            theSB.Append("] ");
            // The same ratio set is listed a second time, this time taking PreciseRatioByMass from
            // each ratio.
            theSB.Append("[Ratios(Wt%): ");
            foreach (LADRlib.SRM.Ratio theRatio in TheRatios)
            {
              theSB.Append(theRatio.MassRatio.ToString());
              theSB.Append("=");
              theSB.Append(theRatio.PreciseRatioByMass.ToString());
              theSB.Append(", ");
            }
            theSB.Append("] ");

            theSB.Append(Description);
            return theSB.ToString();
        }

        public List<Isotope> GetIsotopesInSystem()
        {
            // Returns the Mass of each abundance entry in list order, duplicates included.
            List<Isotope> IsotopesInSystem = new List<Isotope>();
            foreach (IsotopeAbundance theAbundance in IsotopicComposition)
            {
                IsotopesInSystem.Add(theAbundance.Mass);
            }
            return IsotopesInSystem;
        }

        public bool AreAllRequiredIsotopesInProject(List<Isotope> ProjectMasses)
        {
            // True when every abundance flagged MustBeMeasured has its isotope in ProjectMasses;
            // unflagged isotopes may be absent, and an empty composition gives true.
            foreach (IsotopeAbundance theAbundance in IsotopicComposition)
            {
                if (theAbundance.MustBeMeasured && (!ProjectMasses.Contains(theAbundance.Mass)))
                {
                    return false;
                }
            }
            return true;
        }

        public bool AreExtraneousIsotopesPresentInTheProject(List<Isotope> ProjectMasses)
        {
            // Only project isotopes of this system's element are checked, and the first one with
            // no weight-percent entry gives true. GetAbundanceByMass searches GetAbundancesByMass,
            // and an inconsistent system yields an empty list there, so every project isotope of
            // this element then counts as extraneous.
            foreach (Isotope theMass in ProjectMasses)
            {
                if (theMass.Symbol == Element)
                {
                  if (GetAbundanceByMass(theMass) == null)
                  {
                    return true;
                  }
                }
            }
            return false;
        }

        public IsotopeAbundance GetAbundanceByMass(Isotope aMass)
        {
            // Searches the weight-percent list rather than IsotopicComposition, matching with
            // Equals; null when no entry matches.
            foreach (IsotopeAbundance theAbundance in GetAbundancesByMass())
            {
                if (theAbundance.Mass.Equals(aMass))
                {
                    return theAbundance;
                }
            }
            return null;
        }

        /// <summary>
        /// Based on atomic percent and atomic masses, gets weight percent.
        /// </summary>
        public List<IsotopeAbundance> GetAbundancesByMass()
        {
            // A pending by-mass edit takes precedence over any computation, even if the atomic
            // composition has changed since it was parked.
            if (TemporaryListByMass != null)
            {
                return TemporaryListByMass;
            }
            // An inconsistent system gives an empty list instead of throwing, so callers simply
            // see no abundances.
            if (!CheckConsistency())
            {
                return new List<IsotopeAbundance>();
            }

            //Sum of weighted masses
            double Sum = 0;
            // Sum is the atomic-percent-weighted total mass; for example, 50% at mass 10 plus 50%
            // at mass 30 gives 500 + 1500 = 2000.
            foreach (IsotopeAbundance Abundance in IsotopicComposition)
            {
                Sum += Abundance.AbundancePercent.Number * ((double)Abundance.Mass.ExactA);
            }

            List<IsotopeAbundance> NewAbundances = new List<IsotopeAbundance>();
            foreach (IsotopeAbundance Abundance in IsotopicComposition)
            {
                IsotopeAbundance NewAbundance = Abundance.Clone();
                NewAbundance.TypeOfAbundance = AbundanceType.ByMass;
                // Each share is that isotope's weighted mass over Sum, so the shares add to 1: in
                // the example, 500/2000 = 0.25 and 1500/2000 = 0.75.
                NewAbundance.AbundanceFraction =
                    ValueMath.Divide(ValueMath.Multiply(Abundance.AbundancePercent, new Value(((double)Abundance.Mass.ExactA))),
                    new Value(Sum));
                NewAbundances.Add(NewAbundance);
            }
            return NewAbundances;
        }

        /// <summary>
        /// Called in interface to tell us if data will be cleared at next get/doesn't account for abundances by
        /// atomic.
        /// </summary>
        public bool AbundancesByMassBeingEdited()
        {
            // True while an invalid by-mass list is parked, meaning GetAbundancesByMass returns
            // that list instead of values derived from atomic percent.
            return TemporaryListByMass != null;
        }

        /// <summary>
        /// Sets the abundance of the various isotopes, based only on the element itself, and
        /// not on any other elements in the aspect this system refers to.
        /// 
        /// Sum of AbundancePercent = 100 if all require masses present! (Vital)
        /// </summary>
        public bool SetAbundancesByMass(List<IsotopeAbundance> NewAbundancesByMass)
        {
            if (IsotopicComposition.Count != NewAbundancesByMass.Count)
            {
                // A list of a different length is rejected without changing any state.
                return false;
            }
            // Both lists are sorted in place, including the caller's, so that index x refers to
            // the same isotope in each; the loop below rejects any mismatch without parking the
            // list.
            IsotopicComposition.Sort();
            NewAbundancesByMass.Sort();

                for (int x = 0; x < IsotopicComposition.Count; x++)
                {
                    if (IsotopicComposition[x].Mass != NewAbundancesByMass[x].Mass)
                    {
                        return false;
                    }
                }

                Double Sum = 0.0;
                foreach (IsotopeAbundance ByMass in NewAbundancesByMass)
                {
                    Sum += ByMass.AbundancePercent.Number;
                }
                // The sum is rounded to two decimals before the comparison, so 99.996 passes and
                // 99.99 fails. A failing list is kept in TemporaryListByMass so it can still be
                // shown, and the atomic composition is left unchanged.
                if (Math.Round(Sum, 2, MidpointRounding.AwayFromZero) != 100.0)
                {
                    TemporaryListByMass = NewAbundancesByMass;
                    return false;
                }

                // Denominator sums weight percent over mass, the inverse of GetAbundancesByMass;
                // for example, 25% at mass 10 and 75% at mass 30 give 2.5 + 2.5 = 5.
                Double Denominator = 0.0;
                foreach (IsotopeAbundance theByMass in NewAbundancesByMass)
                {
                    Denominator += theByMass.AbundancePercent.Number / ((double)theByMass.Mass.ExactA);
                }
                for (int x = 0; x < IsotopicComposition.Count; x++)
                {
                    // Each atomic share is its weight percent over mass, divided by Denominator;
                    // the example gives 2.5/5 = 0.5 for both isotopes.
                    IsotopicComposition[x].AbundanceFraction = ValueMath.Divide(
                            ValueMath.Divide(NewAbundancesByMass[x].AbundancePercent, new Value(((double)NewAbundancesByMass[x].Mass.ExactA))),
                            new Value(Denominator));
                }
                // A successful set discards any parked list, so later reads derive weight percent
                // from the new atomic values.
                TemporaryListByMass = null;
                return true;

            }

        /// <summary>
        /// For sorting, we don't care about isotopic composition
        /// </summary>
        public int CompareTo(IsotopeSystem OtherAbundance)
        {
            if (OtherAbundance == null)
            {
                return 1;
            }
            if (this == OtherAbundance)
            {
                return 0;
            }
            return (Element.ToString().CompareTo(OtherAbundance.Element.ToString()));
        }

        /// <summary>
        /// Set all isotopes to natural abundances.
        /// </summary>
        public void SetToNaturalAbundances()
        {
            //Fill all values with 0;
            foreach (IsotopeAbundance Abundance in IsotopicComposition)
            {
                // Every entry is reset first, so an isotope without a single table match ends at
                // zero with zero uncertainty.
                Abundance.AbundancePercent.Set(0.0, 0.0);
            }

            foreach (IsotopeAbundance Abundance in IsotopicComposition)
            {
                // Looks up the isotopes of this element nearest the entry's mass number A; when
                // none or several match, the entry keeps the zero set above, so the total need not
                // be 100.
                List<Isotope> theIsotopes = PeriodicTable.GetElementDataBySymbol(Abundance.Mass.Symbol).GetAllIsotopesToNearestA(Abundance.Mass.A);
                //Only one isotope matched nearest mass number
                if (theIsotopes.Count == 1)
                {
                    Abundance.AbundancePercent.Set(theIsotopes[0].NaturalAbundancePercent, 0.0);

                }
            }

        }

        /// <summary>
        /// Set the composition from a list of ratios.
        /// </summary>
        public void SetComposition(List<LADRlib.SRM.Ratio> NewRatios)
        {
            // Throws when inconsistent, because later steps rely on GetAbundance finding every
            // ratio mass in the composition.
            ValidateConsistency(); //If not consistent, we can't rely on masses to be present!

            // Both lists are sorted in place, including the caller's, and then compared position
            // by position against the configured ratios.
            NewRatios.Sort();
            Ratios.Sort();

            //Same Number of Ratios
            if (NewRatios.Count != Ratios.Count)
            {
                throw new Exception("List of supplied ratios does not match ratios in isotopic system.");
            }

            //Check that we are still in sync with the ratios we configured for the element
            for (int x = 0; x < NewRatios.Count; x++)
            {
                if (!NewRatios[x].MassRatio.StandardEquals(Ratios[x]))
                {
                    throw new Exception("List of supplied ratios does not match ratios in isotopic system.");
                }
            }

            //Check for 0 ratios, no sense accepting these, we wont be able to convert into abundance

            foreach (LADRlib.SRM.Ratio TheRatio in NewRatios)
            {
                // A zero ratio is rejected before any conversion, along with the whole supplied
                // list.
                if (TheRatio.PreciseRatio.Number == 0)
                {
                    throw new Exception("Invalid ratio value of 0.");
                }
            }


            //Ensure that all supplied ratios have the same denominator isotope
            //To simplify math
            Isotope DenomenatorMass = null;

            // Only Pb, Sr, Nd and U have a reference denominator isotope; every other element
            // throws here, after the checks above have passed.
            switch (Element)
            {
                case ElementSymbol.Pb:
                    DenomenatorMass = new Isotope(ElementSymbol.Pb, 204);
                    break;

                case ElementSymbol.Sr:
                    DenomenatorMass = new Isotope(ElementSymbol.Sr, 86);
                    break;

                case ElementSymbol.Nd:
                    DenomenatorMass = new Isotope(ElementSymbol.Nd, 144);
                    break;

                case ElementSymbol.U:
                    DenomenatorMass = new Isotope(ElementSymbol.U, 235);
                    break;

                default:
                    throw new Exception("Unsupported element system, needs denomenator mass to be defined.");
            }

            // Ratios not taken over the reference isotope are rewritten in place, which changes
            // the caller's Ratio objects: x = a/b is multiplied by a ratio y = b/ref to give
            // a/ref. For Pb, 206/207 = 1.2 times 207/204 = 15 becomes 206/204 = 18. Ratio y must
            // already be over the reference when x is visited, and ratios converted earlier in
            // this loop qualify.
            for (int x = 0; x < NewRatios.Count; x++)
            {
                if (NewRatios[x].MassRatio.Mass2 != DenomenatorMass)
                {
                    //Find another ratio to convert this one
                    bool Converted = false;
                    for (int y = 0; y < NewRatios.Count; y++)
                    {
                        //Do not try to convert this ratio by itself
                        if (x == y)
                        {
                            continue;
                        }
                        if (NewRatios[y].MassRatio.Mass2 == DenomenatorMass)
                        {
                            if (NewRatios[y].MassRatio.Mass1 == NewRatios[x].MassRatio.Mass2)
                            {
                                NewRatios[x].MassRatio.Mass2 = DenomenatorMass.Clone();
                                NewRatios[x].PreciseRatio =
                                    ValueMath.Multiply(
                                        NewRatios[x].PreciseRatio,
                                        NewRatios[y].PreciseRatio);
                                Converted = true;
                                break;
                            }
                        }
                    }
                    //We need to know how to convert the other ratio.
                    if (Converted == false)
                    {
                        // No ratio links this denominator to the reference isotope, so the set
                        // cannot be brought to a common denominator.
                        throw new Exception("Unable to find other ratio to use for conversion to same denomenator.");
                    }
                }
            }



            //Validate
            for (int x = 0; x < NewRatios.Count; x++)
            {
                if (NewRatios[x].MassRatio.Mass2 != DenomenatorMass)
                {
                    throw new Exception("Failed to convert ratio to use same denomenator.");
                }

            }


            //Calculate Denomenator Abundance
            double DenominatorAbundance = 1;
            // With every ratio now written as isotope over reference, the reference counts as 1
            // and each other isotope counts as its ratio, so the total is 1 plus the sum of the
            // ratios. For example, Pb ratios of 18, 15 and 38 give 72, and Factor = 100/72 ≈
            // 1.389.
            foreach (LADRlib.SRM.Ratio TheRatio in NewRatios)
            {
                DenominatorAbundance += TheRatio.PreciseRatio.Number;
            }
            double Factor = 100.0 / DenominatorAbundance;

            //Assign Abundances
            GetAbundance(DenomenatorMass).AbundancePercent = new Value(Factor);
            // The reference isotope received Factor percent above, and each numerator isotope gets
            // Factor times its ratio. In the example, 204 gets 1.389 and 206 gets 18 × 1.389 = 25,
            // so all the values add to 100.
            foreach (LADRlib.SRM.Ratio TheRatio in NewRatios)
            {
                GetAbundance(TheRatio.MassRatio.Mass1).AbundancePercent =
                    ValueMath.Multiply(new Value(Factor), TheRatio.PreciseRatio);
            }
        }

        /// <summary>
        /// From an element, get the compositions of each isotope.
        /// </summary>
        public List<LADRlib.SRM.Composition> ExpandComposition(LADRlib.SRM.Composition ElementComp)
        {
            // Throws on an inconsistent system before the element check.
            ValidateConsistency();

            if (ElementComp.Element.Symbol != Element)
            {
                throw new Exception("Unable to expand isotopc composition as element is not part of system.");
            }

            List<Composition> IsotopicComps = new List<Composition>();

            foreach (IsotopeAbundance Abundance in IsotopicComposition)
            {
                // Gives one result per composition entry, in IsotopicComposition order; an entry
                // whose mass number is missing from the weight-percent list contributes null.
                IsotopicComps.Add(GetIsotopeComposition(ElementComp, Abundance.Mass.A));
            }
            return IsotopicComps;
        }


        /// <summary>
        /// From an element compute the composition of a specific isotope with mass number MassA
        /// </summary>
        public Composition GetIsotopeComposition(LADRlib.SRM.Composition ElementComp, int MassA)
        {
            if (ElementComp.Element.Symbol != Element)
            {
                throw new Exception("Unable to expand isotopic composition as element is not part of system.");
            }

            // Matches on mass number A only and reads the weight-percent list, so a parked by-mass
            // edit supplies the fraction. The result is null when no entry has that mass number,
            // which includes an inconsistent system whose list is empty.
            foreach (IsotopeAbundance Abundance in GetAbundancesByMass())
            {
                if (Abundance.Mass.A == MassA)
                {
                    Composition NewComp = ElementComp.Clone();
                    // The clone's weight percent is scaled by the isotope's weight share; for
                    // example, a total of 10 with a share of 0.25 gives 2.5.
                    NewComp.WeightPercent.ScaleInPlace(Abundance.AbundanceFraction);
                    NewComp.Element = ElementComp.Element.Clone();

                    // Any existing comment is kept, and a note with the source's aspect weight
                    // percent is appended after a semicolon.
                    if (!string.IsNullOrEmpty(NewComp.Comment))
                    {
                      NewComp.Comment += "; ";
                    }
                    NewComp.Comment += "Composition expanded by " + Element.ToString() +
                        " isotope system from total Wt%: " + ElementComp.AspectWeightPercent;

                    return NewComp;
                }
            }
            return null;
        }


        /// <summary>
        /// Compute the precise value of each configured ratio from the abundances, e.g.
        /// (206/204)Pb = 25.234043...0 
        /// </summary>
        public List<LADRlib.SRM.Ratio> GetAllRatios()
        {
            // Throws if inconsistent; otherwise returns one Ratio per configured IsotopeRatio, in
            // Ratios order.
            ValidateConsistency();

            List<LADRlib.SRM.Ratio> FinalRatios = new List<LADRlib.SRM.Ratio>();

            foreach (IsotopeRatio TheRatio in Ratios)
            {
                IsotopeAbundance Abun1 = GetAbundance(TheRatio.Mass1);
                IsotopeAbundance Abun2 = GetAbundance(TheRatio.Mass2);
                Value Composition = new Value(0);
                // When either abundance is zero or negative, the ratio is reported as 0 instead of
                // dividing.
                if ((Abun1.AbundancePercent.Number > 0) && (Abun2.AbundancePercent.Number > 0))
                {
                    Composition = ValueMath.Divide(Abun1.AbundancePercent, Abun2.AbundancePercent);
                }
                LADRlib.SRM.Ratio NewRatio = new LADRlib.SRM.Ratio(TheRatio.Mass1, TheRatio.Mass2);
                NewRatio.PreciseRatio = Composition; //This is the precise precente we compute
                FinalRatios.Add(NewRatio);
            }

            return FinalRatios;
        }

        /// <summary>
        /// Get a single ratio requiring two masses
        /// </summary>
        public LADRlib.SRM.Ratio GetRatio(IsotopeRatio aRatio)
        {
            ValidateConsistency();

            IsotopeAbundance Abun1 = GetAbundance(aRatio.Mass1);
            IsotopeAbundance Abun2 = GetAbundance(aRatio.Mass2);

            // Unlike GetAllRatios, a mass not in the composition or a non-positive abundance
            // yields null rather than a zero ratio.
            if (Abun1 == null)
            {
                return null;
            }
            if (Abun2 == null)
            {
                return null;
            }

            Value Composition = new Value(0);
            if ((Abun1.AbundancePercent.Number > 0) && (Abun2.AbundancePercent.Number > 0))
            {
                Composition = ValueMath.Divide(Abun1.AbundancePercent, Abun2.AbundancePercent);
            
                LADRlib.SRM.Ratio NewRatio = new LADRlib.SRM.Ratio(aRatio.Mass1, aRatio.Mass2);
                NewRatio.PreciseRatio = Composition; //This is the precise precente we compute
                return NewRatio;
            }
            return null;

        }

        /// <summary>
        /// Get a specific preconfigured isotope abundance
        /// </summary>
        public IsotopeAbundance GetAbundance(Isotope Mass)
        {
            // Compares with == and returns the entry held in IsotopicComposition itself, so
            // setting its AbundancePercent changes this system; null when absent.
            foreach (IsotopeAbundance theAbundance in IsotopicComposition)
            {
                if (theAbundance.Mass == Mass)
                {
                    return theAbundance;
                }
            }
            return null;
        }

        public Double SumComposition()
        {
            // A plain sum of atomic percent that ignores uncertainties; an empty composition gives
            // 0.
            Double Sum = 0.0;
            foreach (IsotopeAbundance theAbundance in IsotopicComposition)
            {
                Sum += theAbundance.AbundancePercent.Number;
            }
            return Sum;
        }

        /// <summary>
        /// Just force it to be normalised to 100
        /// </summary>
        public void NormaliseComposition()
        {
            // Validates first, so an inconsistent system throws before any scaling.
            ValidateConsistency();

            double Composition = SumComposition();
            foreach (IsotopeAbundance Abundance in IsotopicComposition)
            {
                // Every abundance is scaled by 100 over the current sum. A zero sum
                // divides by zero.
                Abundance.AbundancePercent.ScaleInPlace(100.0 / Composition);
            }
        }

        /// <summary>
        /// Since we deal with precission, we must do this checking slightly differently,
        /// with a small tolerance.
        /// </summary>
        public bool CheckAbundanceComposition()
        {
            Double Sum = SumComposition();
            double tol = 0.000001d;
            // Accepts a sum in the range from 100 - 1e-6 inclusive to 100 + 1e-6 exclusive, so
            // 99.9999995 passes and 100.00001 fails.
            return ((Sum >= 100.0 - tol) && (Sum < 100.0 + tol));
            
        }

        public void ValidateConsistency()
        {
            if (!CheckConsistency())
            {
                throw new Exception("Inconsistent isotopic system.");
            }
        }

        /// <summary>
        /// Ensure all the ratios and compositions match. All must be specified in a Ratio
        /// to be able to emulate at least a 1:1:1 set of ratios.
        /// </summary>
        public bool CheckConsistency()
        {
            // Duplicate masses are removed first, so at least two distinct composition isotopes
            // are needed.
            List<Isotope> CompositionMasses = GetCompositionMasses();
            if (CompositionMasses.Count <= 1)
            {
                return false;
            }
            foreach (Isotope ThasMass in CompositionMasses)
            {
                if (ThasMass.Symbol != Element)
                {
                    return false;
                }
            }
            // Ratio masses collect both the numerator and the denominator isotopes, also without
            // duplicates.
            List<Isotope> RatioMasses = GetRatioMasses();
            if (RatioMasses.Count <= 1)
            {
                return false;
            }
            foreach (Isotope theMass in RatioMasses)
            {
                if (theMass.Symbol != Element)
                {
                    return false;
                }
            }
            // Both lists are duplicate-free, so equal counts plus a sorted pairwise comparison
            // mean both sides hold the same isotope set.
            if (CompositionMasses.Count != RatioMasses.Count)
            {
                return false;
            }
            CompositionMasses.Sort();
            RatioMasses.Sort();
            for (int x = 0; x < CompositionMasses.Count; x++)
            {
                if (CompositionMasses[x] != RatioMasses[x])
                {
                    return false;
                }
            }
            //Checking abundance percent equality of course is not possible.

            return true;
        }

        private List<Isotope> GetCompositionMasses()
        {
            List<Isotope> CompMasses = new List<Isotope>();
            foreach (IsotopeAbundance theAbundance in IsotopicComposition)
            {
                if (!CompMasses.Contains(theAbundance.Mass))
                {
                    CompMasses.Add(theAbundance.Mass);
                }
            }
            return CompMasses;
        }

        private List<Isotope> GetRatioMasses()
        {
            List<Isotope> RatioMasses = new List<Isotope>();
            foreach (IsotopeRatio TheRatio in Ratios)
            {
                if (!RatioMasses.Contains(TheRatio.Mass1))
                {
                    RatioMasses.Add(TheRatio.Mass1);
                }
                if (!RatioMasses.Contains(TheRatio.Mass2))
                {
                    RatioMasses.Add(TheRatio.Mass2);
                }
            }
            return RatioMasses;
        }


        public IsotopeSystem Clone()
        {
            // Builds an empty system and fills it through CopyTo, so the clone gets its own lists
            // instead of sharing this system's.
            IsotopeSystem OtherFile = new IsotopeSystem();
            CopyTo(OtherFile);
            return OtherFile;
        }

        public void CopyTo(IsotopeSystem OtherSystem)
        {
            // Copies Element and rebuilds both lists from each entry's Clone, keeping null lists
            // null; Description and a parked by-mass list are not carried over.
            OtherSystem.Element = Element;
            if (Ratios != null)
            {
                OtherSystem.Ratios = new List<IsotopeRatio>();
                foreach (IsotopeRatio theRatio in Ratios)
                {
                    OtherSystem.Ratios.Add(theRatio.Clone());
                }
            }

            else
            {
                OtherSystem.Ratios = null;
            }
            if (IsotopicComposition != null)
            {
                OtherSystem.IsotopicComposition = new List<IsotopeAbundance>();
                foreach (IsotopeAbundance theAbundance in IsotopicComposition)
                {
                    OtherSystem.IsotopicComposition.Add(theAbundance.Clone());
                }
            }
            else
            {
                OtherSystem.IsotopicComposition = null;
            }
        }

        public bool StandardEquals(IsotopeSystem OtherSystem, bool IncludeNonEssentialItems)
        {
            // Both systems' lists are sorted in place as a side effect, so entries can be compared
            // by position; Description counts only when IncludeNonEssentialItems is true.
            if (IncludeNonEssentialItems)
            {
                if (Description != OtherSystem.Description)
                {
                    return false;
                }
            }
            if (Element != OtherSystem.Element)
            {
                return false;
            }

            //Check Ratios match
            if (Ratios.Count != OtherSystem.Ratios.Count)
            {
                return false;
            }
            Ratios.Sort();
            OtherSystem.Ratios.Sort();
            for (int x = 0; x < Ratios.Count; x++)
            {
                // A null slot at the same position in both lists counts as a match.
                if (Ratios[x] != null || OtherSystem.Ratios[x] != null)
                {
                    if (Ratios[x] == null)
                    {
                        return false;
                    }
                    if (OtherSystem.Ratios[x] == null)
                    {
                        return false;
                    }
                    if (!Ratios[x].StandardEquals(OtherSystem.Ratios[x]))
                    {
                        return false;
                    }
                }
            }

            //Now check composition
            if (IsotopicComposition.Count != OtherSystem.IsotopicComposition.Count)
            {
                return false;
            }
            IsotopicComposition.Sort();
            OtherSystem.IsotopicComposition.Sort();
            for (int x = 0; x < IsotopicComposition.Count; x++)
            {
                if (IsotopicComposition[x] != null || OtherSystem.IsotopicComposition[x] != null)
                {
                    if (IsotopicComposition[x] == null)
                    {
                        return false;
                    }
                    if (OtherSystem.IsotopicComposition[x] == null)
                    {
                        return false;
                    }
                    // Composition entries must agree by Equals, by AbundancePercent and by
                    // Radiogenic.
                    if (!IsotopicComposition[x].Equals(OtherSystem.IsotopicComposition[x]))
                    {
                        return false;
                    }
                    if (!IsotopicComposition[x].AbundancePercent.Equals(OtherSystem.IsotopicComposition[x].AbundancePercent))
                    {
                        return false;
                    }
                    if (IsotopicComposition[x].Radiogenic != OtherSystem.IsotopicComposition[x].Radiogenic)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool Equals(IsotopeSystem other)
        {
            // IEquatable equality uses the full comparison, Description included.
            return StandardEquals(other, true);
        }
    }
}
