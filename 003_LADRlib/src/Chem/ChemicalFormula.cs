/*
 * Models a chemical formula as an ordered list of components, each an isotope with a possibly
 * fractional atom count and a valence, and derives masses, atom totals, proportions and display
 * strings from that list. A formula is built from one element, parsed from text such as "Fe2O3" by
 * FromString, or combined with another by Add; the last two both end with GatherComponents, which
 * merges components of equal isotope and valence and drops empty ones. A non-empty EffectiveName
 * fixes the printed name and stops merging. Equality and hashing compare components position by
 * position, so the same atoms in another order count as a different formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using LADRlib.Misc;

namespace LADRlib.Chem
{
    /// <summary>
    /// One entry of a formula: an isotope, how many atoms of it, and the valence they carry. The
    /// short XML names E, N and V keep serialized formulas compact.
    /// </summary>
    [Serializable]
    public class ChemicalFormulaComponent : IComparable<ChemicalFormulaComponent>, IEquatable<ChemicalFormulaComponent>
    {
        [XmlElement(ElementName = "E")]
        public Isotope Element;

        /// <summary>
        /// A double so that parsed or mixed formulas can hold fractional counts, for example 0.5
        /// from "Si0.5" or the scaled counts produced by ChemicalFormula.Add.
        /// </summary>
        [XmlElement(ElementName = "N")]
        public double NumberOfAtoms;

        [XmlElement(ElementName = "V")]
        public int Valence;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; FromString also builds
        /// components through it, leaving Valence at 0.
        /// </summary>
        public ChemicalFormulaComponent() {}

        public ChemicalFormulaComponent(Isotope El, int NumAtoms, int _Valence)
        {
            this.Element = El;
            this.NumberOfAtoms = NumAtoms;
            this.Valence = _Valence;
        }

        /// <summary>
        /// Deep copy: the Isotope is cloned too, so changing the copy's element never touches this
        /// one; a null Element stays null.
        /// </summary>
        public ChemicalFormulaComponent Clone()
        {
            ChemicalFormulaComponent ret = new ChemicalFormulaComponent();

            if (this.Element != null)
            {
                ret.Element = this.Element.Clone();
            }
            ret.NumberOfAtoms = this.NumberOfAtoms;
            ret.Valence = this.Valence;

            return ret;
        }
        
        /// <summary>
        /// Mass number as superscript (only when ShowMasses), then symbol, then the count formatted
        /// by ChemMath. A component without an element prints as an empty string.
        /// </summary>
        public string ToPrettyString(bool ShowMasses)
        {
            if (this.Element == null)
            {
                return "";
            }

            string RetString = "";
            if (ShowMasses == true)
            {
                RetString += PeriodicTable.NumAsSuperscript(this.Element.A);
            }
            RetString += this.Element.SymbolString;
            
            RetString += ChemMath.NumberOfAtomsToString(this.NumberOfAtoms, true);

            return RetString;
        }

        /// <summary>
        /// Plain form used by ChemicalFormula.ToName: symbol followed by the count, with no mass
        /// number.
        /// </summary>
        public override string ToString()
        {
            if (this.Element == null)
            {
                return "";
            }
            string RetString = "";

            RetString += Element.SymbolString;
            
            RetString += ChemMath.NumberOfAtomsToString(this.NumberOfAtoms, false);

            return RetString;            
        }

        #region Calculated Properties
        /// <summary>
        /// Count times the isotope's exact mass; for example 2 atoms at 15.995 give 31.990. Needs a
        /// non-null Element.
        /// </summary>
        [XmlIgnore]
        public decimal ExactMass
        {
            get
            {
                return ((decimal)this.NumberOfAtoms) * this.Element.ExactA;
            }
        }

        #endregion

        #region IComparable, IEquatable
        /// <summary>
        /// Valence sign ranks first: if the signs differ, the lower valence sorts first, so an
        /// anion at -2 comes before a cation at +3. When the signs match (say +2 and +3), order
        /// falls back to the symbol text alone.
        /// </summary>
        public int CompareTo(ChemicalFormulaComponent OtherElement)
        {
            if (Math.Sign(this.Valence) != Math.Sign(OtherElement.Valence))
            {
                return this.Valence.CompareTo(OtherElement.Valence);
            }
            else
            {
                return this.Element.SymbolString.CompareTo(OtherElement.Element.SymbolString);
            }
        }

        /// <summary>
        /// Shared by both Equals overloads and ==; element, count and valence must all match
        /// exactly, with the count compared as a double.
        /// </summary>
        internal bool StandardEquals(ChemicalFormulaComponent OtherIsotope)
        {
            if (!this.Element.Equals(OtherIsotope.Element))
            {
                return false;
            }
            if (this.NumberOfAtoms != OtherIsotope.NumberOfAtoms)
            {
                return false;
            }
            if (this.Valence != OtherIsotope.Valence)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ReferenceEquals and the object casts avoid calling this operator recursively while
        /// checking for null.
        /// </summary>
        public static bool operator ==(ChemicalFormulaComponent a, ChemicalFormulaComponent b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(ChemicalFormulaComponent a, ChemicalFormulaComponent b)
        {
            return !(a == b);
        }

        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to ChemicalFormulaComponent return false.
            ChemicalFormulaComponent p = obj as ChemicalFormulaComponent;
            if ((object)p == null)
            {
                return false;
            }

            return StandardEquals(p);
        }

        public bool Equals(ChemicalFormulaComponent p)
        {
            // If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return StandardEquals(p);
        }

        /// <summary>
        /// Combines element, count and valence with the usual 17/31 scheme, matching the three
        /// fields StandardEquals compares, so equal components hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            if (Element != null)
            {
                hash = hash * 31 + Element.GetHashCode();
            }
            hash = hash * 31 + NumberOfAtoms.GetHashCode();
            hash = hash * 31 + Valence.GetHashCode();
            return hash;
        }

        /// <summary>
        /// An EqualityComparer object for ChemicalFormulaComponents. Usefull for Dictionaries/Sets etc.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<ChemicalFormulaComponent>
        {
            /// <summary>
            /// Handles nulls before delegating to the instance Equals, so dictionaries and sets can
            /// hold null keys consistently.
            /// </summary>
            public bool Equals(ChemicalFormulaComponent x, ChemicalFormulaComponent y)
            {
                // If both are null, or both are same instance, return true.
                if (System.Object.ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x == null && y == null)
                {
                    return true;
                }

                if (x == null)
                {
                    return false;
                }
                else if (y == null)
                {
                    return false;
                }

                return x.Equals(y);
            }

            /// <summary>
            /// Passes straight to the instance hash, which is non-null only.
            /// </summary>
            public int GetHashCode(ChemicalFormulaComponent x)
            {
                return x.GetHashCode();
            }
        }
        #endregion
    }

    /// <summary>
    /// A formula is an ordered list of components; order matters for equality, hashing, CompareTo
    /// and printing.
    /// </summary>
    [Serializable]
    public class ChemicalFormula : IComparable<ChemicalFormula>, IEquatable<ChemicalFormula>
    {
        /// <summary>
        /// Not serialized. Once set, ToString and ToPrettyString return it verbatim and
        /// GatherComponents returns without merging.
        /// </summary>
        [XmlIgnore]
        public string EffectiveName; // This holds the earth name that is used at the end for pretty printing only.

        [XmlElement(ElementName = "C")]
        public List<ChemicalFormulaComponent> Components = new List<ChemicalFormulaComponent>();

        #region Constructors

        /// <summary>
        /// Gives an empty formula; also required by XmlSerializer.
        /// </summary>
        public ChemicalFormula() {}

        /// <summary>
        /// One atom of the element at its tabulated exact mass and default valence; if the periodic
        /// table has no data for the symbol, both fall back to 0.
        /// </summary>
        public ChemicalFormula(ElementSymbol Element)
        {
            ElementData El = PeriodicTable.GetElementDataBySymbol(Element);

            decimal ExA = 0; 
            int Valence = 0;

            if (El != null)
            {
                ExA = El.ExactA;
                Valence = El.DefaultValence;
            }

            ChemicalFormulaComponent Cfc = new ChemicalFormulaComponent(new Isotope(Element, ExA), 1, Valence);

            this.Components = new List<ChemicalFormulaComponent>();
            this.Components.Add(Cfc);
        }

        /// <summary>
        /// Same as above but with caller-supplied mass and valence, bypassing the periodic table
        /// lookup.
        /// </summary>
        public ChemicalFormula(ElementSymbol Element, decimal _Mass, int _Valence)
        {
            ChemicalFormulaComponent Cfc = new ChemicalFormulaComponent(new Isotope(Element, _Mass), 1, _Valence);

            this.Components = new List<ChemicalFormulaComponent>();
            this.Components.Add(Cfc);
        }

        #endregion

        #region Element Component Getter Methods
        
        /// <summary>
        /// Sums over every component with this symbol, since isotopes of one element or different
        /// valences stay as separate entries.
        /// </summary>
        public double GetNumberOfAtoms(ElementSymbol Element)
        {
            double Ret = 0;

            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                if (Cfc.Element.Symbol == Element)
                {
                    Ret += Cfc.NumberOfAtoms;
                }
            }

            return Ret;
        }

        /// <summary>
        /// Mass contribution of one element, again summed over all its components.
        /// </summary>
        public double GetExactMass(ElementSymbol Element)
        {
            double Ret = 0;

            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                if (Cfc.Element.Symbol == Element)
                {
                    Ret += (double)Cfc.ExactMass;
                }
            }

            return Ret;
        }

        /// <summary>
        /// Returns only the first matching component even if the element appears several times, or
        /// null if absent.
        /// </summary>
        public ChemicalFormulaComponent GetComponent(ElementSymbol Element)
        {
            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                if (Cfc.Element.Symbol == Element)
                {
                    return Cfc;
                }
            }

            return null;
        }

        /// <summary>
        /// Element atoms over the whole formula's rounded integer atom total; for H2O and H this is
        /// 2 / 3 ≈ 0.667. A total that rounds to 0 gives Infinity or NaN.
        /// </summary>
        public double GetAtomicProportion(ElementSymbol Element)
        {
            return this.GetNumberOfAtoms(Element) / this.NumberOfAtoms;
        }

        /// <summary>
        /// Mass fraction of the element, for example about 0.112 for H in H2O.
        /// </summary>
        public double GetWeightProportion(ElementSymbol Element)
        {
            return this.GetExactMass(Element) / (double)this.ExactMass;
        }

        /// <summary>
        /// Distinct symbols in order of first appearance.
        /// </summary>
        public List<ElementSymbol> GetAllElements()
        {
            List<ElementSymbol> Ret = new List<ElementSymbol>();

            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                if (!Ret.Contains(Cfc.Element.Symbol))
                {
                    Ret.Add(Cfc.Element.Symbol);
                }
            }

            return Ret;
        }

        #endregion

        /// <summary>
        /// Replaces the contents with the components parsed from text. Any parse failure returns
        /// early with Components already cleared, so the formula is empty rather than partly
        /// filled.
        /// </summary>
        public void FromString(string Formula, bool AllowSingleElements)
        {
            Components.Clear();
            // Both old spellings are rewritten to FeO before parsing, since "t" and the
            // parentheses would otherwise stop the parse.
            Formula = Formula.Replace("FeOt", "FeO"); // Kludge to deal with old names.  This conversion should be good.
            Formula = Formula.Replace("FeO(t)", "FeO");

            List<string> ElementNames = new List<string>();
            List<string> ElementNumbers = new List<string>();

            // Single pass: an uppercase letter starts a new element with default count "1", and a
            // run of digits and dots replaces the count of the last element seen. "Fe2O3" yields
            // names Fe, O and counts "2", "3".
            for (int i = 0; i < Formula.Length; i++)
            {
                if (CharDigitIsNumeric(Formula[i]))
                {
                    string DigitBuffer = "";
                    for (; i < Formula.Length && CharDigitIsNumeric(Formula[i]); i++)
                    {
                        DigitBuffer += Formula[i].ToString();
                    }
                    // The inner loop stops one past the number; stepping back lets the outer
                    // loop's i++ land on the next unread character.
                    i--;
                    // Digits before any element (as in "2H") have nowhere to go and are dropped.
                    if (ElementNumbers.Count > 0)
                    {
                        ElementNumbers[ElementNumbers.Count - 1] = DigitBuffer;
                    }
                }
                else if (Char.IsUpper(Formula[i]))
                {
                    string ElementName = Formula[i].ToString();
                    // Only one lowercase letter is absorbed, so symbols are at most two
                    // characters.
                    if (i + 1 < Formula.Length && Char.IsLower(Formula[i + 1]))
                    {
                        ElementName += Formula[i + 1].ToString();
                        i++;
                    }
                    ElementNames.Add(ElementName);
                    ElementNumbers.Add("1");
                }
                else
                {
                    // Any other character, such as a parenthesis, space or charge sign, aborts the
                    // whole parse.
                    return;
                }
            }

            if (ElementNames.Count != ElementNumbers.Count)
            {
                return;
            }

            // Without AllowSingleElements at least two elements are required, so "O2" is rejected
            // while "H2O" is accepted.
            if (AllowSingleElements)
            {
                if (ElementNames.Count <= 0 || ElementNumbers.Count <= 0)
                {
                    return;
                }
            }
            else
            {
                if (ElementNames.Count <= 1 || ElementNumbers.Count <= 1)
                {
                    return;
                }
            }

            List<ChemicalFormulaComponent> NewComponents = new List<ChemicalFormulaComponent>();

            for (int i = 0; i < ElementNames.Count; i++)
            {
                // The symbol is resolved to an atomic number; a result of 0 or less means an
                // unknown symbol and aborts the parse.
                int Z = PeriodicTable.GetZFromSymbol(PeriodicTable.GetSymbolFromString(ElementNames[i]));
                if (Z <= 0)
                {
                    return;
                }
                double NumAtoms;
                // The count text may hold several dots (e.g. "1.2.3"), which makes TryParseDouble
                // fail and aborts.
                if (!Parsing.TryParseDouble(ElementNumbers[i], out NumAtoms))
                {
                    return;
                }
                ChemicalFormulaComponent Cfc = new ChemicalFormulaComponent();
                Cfc.Element = new Isotope(Z);
                // Exact mass comes from the periodic table when data exists for Z; otherwise it is
                // left as the Isotope constructor sets it.
                ElementData ED = PeriodicTable.GetElementDataByZ(Z);
                if (ED != null)
                {
                    Cfc.Element.ExactA = ED.ExactA;
                }
                Cfc.NumberOfAtoms = NumAtoms;
                NewComponents.Add(Cfc);
            }

            // Components are added only after every element parsed, then repeats such as "HOH"
            // merge into H2O.
            Components.AddRange(NewComponents);
            GatherComponents();
        }

        /// <summary>
        /// The dot counts as a digit so decimal counts parse as one number.
        /// </summary>
        private bool CharDigitIsNumeric(char c) { return Char.IsDigit(c) || c == '.'; }

        /// <summary>
        /// Deep copy of every component plus the display name, so the clone can be mutated or
        /// regathered independently.
        /// </summary>
        public ChemicalFormula Clone()
        {
            ChemicalFormula Ret = new ChemicalFormula();

            foreach (ChemicalFormulaComponent Cfc in this.Components)
            {
                Ret.Components.Add(Cfc.Clone());
            }
            Ret.EffectiveName = this.EffectiveName;

            return Ret;
        }

        /// <summary>
        /// Mixes Other into this formula. ChemMath.RatioToMultipliers turns the ratio into one
        /// multiplier for each side; this formula is scaled in place, Other is left untouched.
        /// </summary>
        public void Add(ChemicalFormula Other, double Ratio)
        {
            double ThisMultiplier, OtherMultiplier;
            ChemMath.RatioToMultipliers(Ratio, out ThisMultiplier, out OtherMultiplier);

            foreach (ChemicalFormulaComponent Cfc in this.Components)
            {
                Cfc.NumberOfAtoms *= ThisMultiplier;
            }

            // Other's components are cloned before scaling so its atom counts stay unchanged.
            foreach (ChemicalFormulaComponent Cfc in Other.Components)
            {
                ChemicalFormulaComponent NewCfc = Cfc.Clone();
                NewCfc.NumberOfAtoms *= OtherMultiplier;
                Components.Add(NewCfc);
            }

            // Merges overlapping elements, so mixing FeO with Fe2O3 leaves one Fe and one O entry.
            GatherComponents();
        }

        #region Calculated Properties

        /// <summary>
        /// Product of each isotope's abundance raised to its atom count, divided by the integer
        /// atom total.
        /// </summary>
        public double GetNormalisedIsotopicAbundance()
        {
            double RetVal = 1.0;
            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                RetVal *= Math.Pow(Cfc.Element.NaturalAbundancePercent, Cfc.NumberOfAtoms);
            }

            return RetVal / this.NumberOfAtoms;
        }

        /// <summary>
        /// Merges components sharing mass number, atomic number and valence into the first of them.
        /// Merged entries are zeroed rather than removed so indices stay valid during the nested
        /// loops, then cleared in a second pass.
        /// </summary>
        public void GatherComponents()
        {
            if (!string.IsNullOrEmpty(EffectiveName))
            {
                return; // Don't bother when this has already been used.
            }

            for (int i = 0; i < Components.Count; i++)
            {
                ChemicalFormulaComponent CurrentComp = Components[i];
                // Zeroed entries have already been absorbed and are skipped both as target and as
                // source.
                if (CurrentComp.NumberOfAtoms == 0)
                {
                    continue;
                }
                for (int j = i + 1; j < Components.Count; j++)
                {
                    ChemicalFormulaComponent ProspectiveComp = Components[j]; 
                    if (ProspectiveComp.NumberOfAtoms == 0)
                    {
                        continue;
                    }
                    // Valence is part of the key, so Fe at +2 and Fe at +3 stay separate even when
                    // the isotope is the same.
                    if (CurrentComp.Element.A == ProspectiveComp.Element.A &&
                        CurrentComp.Element.Z == ProspectiveComp.Element.Z &&
                        CurrentComp.Valence == ProspectiveComp.Valence)
                    {
                        CurrentComp.NumberOfAtoms += ProspectiveComp.NumberOfAtoms;
                        ProspectiveComp.NumberOfAtoms = 0;
                    }
                }
            }
            
            // Walking backwards keeps RemoveAt from shifting unvisited entries. Counts below zero
            // are removed too, not only merged zeros.
            for (int i = Components.Count - 1; i >= 0; i--)
            {
                if (Components[i].NumberOfAtoms <= 0)
                {
                    Components.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// EffectiveName wins; otherwise component strings are concatenated in list order.
        /// </summary>
        public string ToPrettyString(bool ShowMasses)
        {
            if (!string.IsNullOrEmpty(this.EffectiveName))
            {
                return this.EffectiveName;
            }

            List<string> ComponentStrings = new List<string>();
            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                ComponentStrings.Add(Cfc.ToPrettyString(ShowMasses));
            }

            return string.Join("", ComponentStrings.ToArray());
        }

        /// <summary>
        /// Like ToPrettyString but with plain counts and no mass numbers.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.EffectiveName))
            {
                return this.EffectiveName;
            }
            else
            {
                return this.ToName();
            }
        }
        /// <summary>
        /// Always built from the components, ignoring EffectiveName.
        /// </summary>
        public string ToName()
        {
            List<string> ComponentStrings = new List<string>();
            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                ComponentStrings.Add(Cfc.ToString());
            }

            return string.Join("", ComponentStrings.ToArray());
        }
        #endregion

        #region Internal Calculated Properties
        /// <summary>
        /// Used for stupid old/stupid stuff.
        /// </summary>
        [XmlIgnore]
        public int Mass
        {
            // Exact mass rounded by Convert.ToInt32, which rounds halves to the even integer.
            get
            {
                return Convert.ToInt32(this.ExactMass);
            }
        }

        /// <summary>
        /// Sum of component masses; a null list gives 0.
        /// </summary>
        [XmlIgnore]
        public decimal ExactMass
        {
            get
            {
                decimal ExMass = 0;
                if (Components != null)
                {
                    foreach (ChemicalFormulaComponent Cfc in Components)
                    {
                        ExMass += Cfc.ExactMass;
                    }
                }

                return ExMass;
            }
        }

        [XmlIgnore]
        public int NumberOfAtoms
        {
            // Fractional counts are summed as doubles and then rounded, so 0.5 + 2 = 2.5 becomes 2
            // (round half to even).
            get
            {
                double Num = 0;
                if (Components != null)
                {
                    foreach (ChemicalFormulaComponent Cfc in Components)
                    {
                        Num += Cfc.NumberOfAtoms;
                    }
                }

                return Convert.ToInt32(Num);
            }
        }

        /// <summary>
        /// Net charge: each valence times its count, rounded to an int. Fe2O3 with Fe at +3 and O
        /// at -2 gives 6 - 6 = 0.
        /// </summary>
        [XmlIgnore]
        public int TotalValence
        {
            get
            {
                double Num = 0;
                if (Components != null)
                {
                    foreach (ChemicalFormulaComponent Cfc in Components)
                    {
                        Num += Cfc.Valence * Cfc.NumberOfAtoms;
                    }
                }

                return Convert.ToInt32(Num);
            }
        }
        #endregion

        #region IComparable, IEquatable

        /// <summary>
        /// Compares only the first components. Returns 1 when Other is null or either list is
        /// empty, so two empty formulas each rank above the other.
        /// </summary>
        public int CompareTo(ChemicalFormula OtherFormula)
        {
            if (OtherFormula == null)
            {
                return 1;
            }
            if (this.Components.Count <= 0)
            {
                return 1;
            }
            if (OtherFormula.Components.Count <= 0)
            {
                return 1;
            }
            return this.Components[0].CompareTo(OtherFormula.Components[0]);
        }

        /// <summary>
        /// Position-by-position match, so H2O and OH2 are unequal even though they hold the same
        /// atoms.
        /// </summary>
        internal bool StandardEquals(ChemicalFormula OtherFormula)
        {
            if (this.Components.Count != OtherFormula.Components.Count)
            {
                return false;
            }
            for (int i = 0; i < Components.Count; i++)
            {
                if (!Components[i].Equals(OtherFormula.Components[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same null handling as the component operator, then component-wise equality.
        /// </summary>
        public static bool operator ==(ChemicalFormula a, ChemicalFormula b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(ChemicalFormula a, ChemicalFormula b)
        {
            return !(a == b);
        }

        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to ChemicalFormula return false.
            ChemicalFormula p = obj as ChemicalFormula;
            if ((object)p == null)
            {
                return false;
            }

            return StandardEquals(p);
        }

        public bool Equals(ChemicalFormula p)
        {
            // If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return StandardEquals(p);
        }

        /// <summary>
        /// Folds component hashes in list order, matching the order-sensitive StandardEquals.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            foreach (ChemicalFormulaComponent Cfc in Components)
            {
                hash = hash * 31 + Cfc.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// An EqualityComparer object for ChemicalFormulas. Usefull for Dictionaries/Sets etc.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<ChemicalFormula>
        {
            /// <summary>
            /// Null-aware wrapper around the instance Equals for use in dictionaries and sets.
            /// </summary>
            public bool Equals(ChemicalFormula x, ChemicalFormula y)
            {
                // If both are null, or both are same instance, return true.
                if (System.Object.ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x == null && y == null)
                {
                    return true;
                }

                if (x == null)
                {
                    return false;
                }
                else if (y == null)
                {
                    return false;
                }

                return x.Equals(y);
            }

            /// <summary>
            /// Uses the order-sensitive instance hash.
            /// </summary>
            public int GetHashCode(ChemicalFormula x)
            {
                return x.GetHashCode();
            }
        }
        #endregion
    }
}
