using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.MathLib;
using System.Linq;

namespace LADRlib.SRM
{
    /// <summary>
    /// Represents a portion of a compound of a single element in an SRM, indexed by the Z (atomic number) of the element.
    /// </summary>
    [Serializable]
    public class Composition : IComparable<Composition>
    {
        /// <summary>
        /// (Required) In wt%, the value of the Element as it exists in the compound.
        /// </summary>
        public Value WeightPercent = new Value(0, 0);

        /// <summary>
        /// The element which this value and uncertainty corresponds to.
        /// </summary>
        public Isotope Element;
        /// <summary>
        /// The initials of the individual who entered the data.
        /// </summary>
        public string DataEntryBy;
        /// <summary>
        /// Any additional comments, such as basis.
        /// </summary>
        public string Comment;
        /// <summary>
        /// The Reference upon which the composition information is based.
        /// </summary>
        public SimpleReference Reference = new SimpleReference();
        /// <summary>
        /// Previous values.
        /// </summary>
        public List<Composition> PreviousValues = new List<Composition>();
        /// <summary>
        /// A relative, unitless uncertainty term that captures deviations from homogeneity.
        /// </summary>
        [XmlElement(ElementName = "MH")]
        public double MicroHeterogeneity;

        /// <summary>
        /// Compares the Compositions based on the order of their Z's.
        /// </summary>
        /// <param name="OtherValue"></param>
        /// <returns></returns>
        public int CompareTo(Composition OtherValue)
        {
            // Ordering follows Isotope.CompareTo on Element, so Sort() on a list of compositions
            // groups them by element rather than by value.
            return this.Element.CompareTo(OtherValue.Element);
        }

        /// <summary>
        /// Creates a deep-copy clone of this object.
        /// </summary>
        /// <returns></returns>
        public Composition Clone()
        {
            // Every reference-type member is cloned, so changing the copy's Element, WeightPercent
            // or Reference leaves this instance untouched.
            Composition cComposition = new Composition();
            cComposition.Element                                = Element.Clone();
            cComposition.WeightPercent                          = WeightPercent.Clone();
            cComposition.MicroHeterogeneity                     = MicroHeterogeneity;
            cComposition.DataEntryBy                            = DataEntryBy;
            cComposition.Comment                                = Comment;
            cComposition.Reference                              = Reference.Clone();

            // Each previous value is cloned in turn, so the whole history chain is copied, not
            // just the top level.
            foreach (Composition cPreviousComposition in PreviousValues)
            {
                cComposition.PreviousValues.Add(cPreviousComposition.Clone());
            }            

            return cComposition;
        }

        /// <summary>
        /// Compares two objects by value.
        /// </summary>
        /// <param name="OtherComp"></param>
        /// <returns></returns>
        public bool StandardEquals(Composition OtherComp, bool IncludeNonEssentialItems)
        {
            // When IncludeNonEssentialItems is false, only Element and WeightPercent decide
            // equality; metadata and history are ignored.
            if (IncludeNonEssentialItems)
            {
                if (this.MicroHeterogeneity != OtherComp.MicroHeterogeneity) { return false; }
                if (this.DataEntryBy != OtherComp.DataEntryBy) { return false; }
                if (this.Comment != OtherComp.Comment) { return false; }
                if (this.Reference != OtherComp.Reference) { return false; }
                if (this.PreviousValues.Count != OtherComp.PreviousValues.Count) { return false; }
                // Both history lists are sorted in place before the pairwise comparison, so
                // calling this reorders the PreviousValues of both objects.
                this.PreviousValues.Sort();
                OtherComp.PreviousValues.Sort();
                for (int i = 0; i < PreviousValues.Count; i++)
                {
                    // Two nulls at the same position count as equal; a null opposite a non-null
                    // makes the compositions unequal.
                    if (PreviousValues[i] == null & OtherComp.PreviousValues[i] == null)
                    {
                        continue;
                    }
                    else if (PreviousValues[i] == null)
                    {
                        return false;
                    }
                    else if (OtherComp.PreviousValues[i] == null)
                    {
                        return false;
                    }
                    else if (!PreviousValues[i].StandardEquals(OtherComp.PreviousValues[i], IncludeNonEssentialItems))
                    {
                        return false;
                    }
                }
            }
            // Checked in both modes; these two fields are the essential identity of a composition.
            if (this.Element != OtherComp.Element) { return false; }
            if (!this.WeightPercent.Equals(OtherComp.WeightPercent)) { return false; }

            return true;
        }

        #region "Constructors"
        public Composition()
        {
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified element.
        /// </summary>
        /// <param name="NewElement"></param>
        public Composition(Isotope NewElement)
        {
            Element = NewElement.Clone();
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified element symbol.
        /// </summary>
        /// <param name="Symbol"></param>
        public Composition(ElementSymbol Symbol)
        {
            Element = new Isotope(Symbol, 0);
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified element symbol, and parts-per-million
        /// </summary>
        /// <param name="Symbol"></param>
        /// <param name="Uncertainty"></param>
        public Composition(ElementSymbol Symbol, double _PPM, double Uncertainty)
        {
            Element = new Isotope(Symbol, 0);
            // Goes through the PPM setter, so only WeightPercent is stored, holding _PPM divided
            // by 10000.
            PPM = new Value(_PPM, Uncertainty);
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified element Z.
        /// </summary>
        /// <param name="Z"></param>
        public Composition(int Z)
        {
            Element = new Isotope(PeriodicTable.GetSymbolFromZ(Z), 0);
        }

        /// <summary>
        /// Instantiates an instance of this class using the specified element, and value.
        /// </summary>
        /// <param name="El"></param>
        /// <param name="Value"></param>
        public Composition(Isotope El, string Value, CompositionDisplayType DisplayType)
        {
            this.Element = El.Clone();
            SetCompositionValue(Value, DisplayType);
        }
        #endregion

        /// <summary>
        /// Gets the composition of the specific element in the specified display type.
        /// </summary>
        /// <param name="DisplayType"></param>
        /// <returns></returns>
        public Value GetComposition(CompositionDisplayType DisplayType)
        {
            // An invalid weight percent yields a plain zero Value for every display type instead
            // of a converted result.
            if (!WeightPercent.IsValid())
            {
                return new Value(0);
            }

            switch (DisplayType)
            {
                case CompositionDisplayType.PPM:
                    {
                        // PPM and the oxide forms are computed on each access from WeightPercent;
                        // none of them is stored separately.
                        return PPM;
                    }
                case CompositionDisplayType.WeightPercent:
                    {
                        return WeightPercent;
                    }
                case CompositionDisplayType.WeightPercentCompound:
                    {
                        return WeightPercentOxide;
                    }
                case CompositionDisplayType.PPMCompound:
                    {
                        // Oxide ppm is the oxide weight percent times 10000, for example 1.5 wt%
                        // oxide gives 15000 ppm.
                        return WeightPercentOxide.Scale(10000);
                    }
                default:
                    {
                        throw new Exception("Unsupported display type for method GetComposition() in class Composition.");
                    }
            }
        }

        /// <summary>
        /// Sets the value of the composition of the specific element and display type as specified in NewValue.  NewValue may be a single
        /// number, in which case the error term is not altered.  NewValue may also be of the form Value + Error or Value ± Error, in which case
        /// all elements will be adjusted.
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="DisplayType"></param>
        public void SetCompositionValue(string NewValue, CompositionDisplayType DisplayType)
        {
            if (NewValue == null) { return; }
            // A bare number replaces only the number part; the error term is set to 0 before the
            // value is written back.
            if (Parsing.TryParseDouble(NewValue, out double dblValue))
            {
                Value OldValue = GetComposition(DisplayType);
                OldValue.Number = dblValue;                
                if (OldValue.Error != null) { OldValue.Error.Set(0); }
                SetComposition(OldValue, DisplayType);
                return;
            }
            // Text that is not a plain number is only accepted when it carries a sign, and is then
            // parsed as both value and error; anything else is ignored without an error.
            if (NewValue.Contains('+') | NewValue.Contains('-') | NewValue.Contains('±')) //a "+" sign, "-" sign or "±" sign may indicate that the user wants to parse both the value and the error
            {
                Value cValue = new Value(NewValue);
                SetComposition(cValue, DisplayType);
                return;
            }
        }

        /// <summary>
        /// Sets the value of the composition of the specific element and display type as specified in NewValue.  NewValue may be a single
        /// number, in which case the value term is not altered.  NewValue may also be of the form Value + Error or Value ± Error, in which case
        /// all elements will be adjusted.
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="DisplayType"></param>
        public void SetCompositionError(string NewError, CompositionDisplayType DisplayType)
        {
            if (NewError == null) { return; }
            if (Parsing.TryParseDouble(NewError, out double dblValue))
            {
                Value cValue = GetComposition(DisplayType);
                cValue.Error.Set(dblValue);
                SetComposition(cValue, DisplayType);
                return;
            }
            if (NewError.Contains('+') | NewError.Contains('-') | NewError.Contains('±')) //a "+" sign, "-" sign or "±" sign may indicate that the user wants to parse both the value and the error
            {
                Value cValue = GetComposition(DisplayType);
                cValue.Error.Set(NewError);
                SetComposition(cValue, DisplayType);
                return;
            }
        }

        /// <summary>
        /// Sets the value of the Composition in the target DisplayType.
        /// </summary>
        /// <param name="NewValue"></param>
        /// <param name="DisplayType"></param>
        public void SetComposition(Value NewValue, CompositionDisplayType DisplayType)
        {
            switch (DisplayType)
            {
                case CompositionDisplayType.PPM:
                    {
                        PPM = NewValue;
                        break;
                    }
                case CompositionDisplayType.WeightPercent:
                    {
                        WeightPercent = NewValue;
                        break;
                    }
                case CompositionDisplayType.WeightPercentCompound:
                    {
                        WeightPercentOxide = NewValue;
                        break;
                    }
                case CompositionDisplayType.PPMCompound:
                    {
                        // Inverse of the ×10000 in GetComposition, so a ppm oxide value of 15000
                        // is stored as 1.5 wt% oxide.
                        WeightPercentOxide = NewValue.Scale(0.0001);
                        break;
                    }
                default:
                    {
                        throw new Exception("Unsupported display type for method SetComposition() in class Composition.");
                    }
            }
        }

        /// <summary>
        /// Gets the value, uncertainty and units as parts-per-million.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        [XmlIgnore()]
        public Value PPM
        {
            get
            {
                if (WeightPercent == null) { return null; }
                if (!WeightPercent.IsValid()) { return null; }

                // The factor is exact with zero uncertainty, so the relative uncertainty carries
                // over unchanged; 0.25 wt% becomes 2500 ppm.
                Value Conversion = new Value(10000, 0);
                Value cPPM = ValueMath.Multiply(WeightPercent, Conversion);
                return cPPM;
            }
            set
            {
                Value Conversion = new Value(10000, 0);
                // The setter writes WeightPercent only; PPM has no storage of its own.
                WeightPercent = ValueMath.Divide(value, Conversion);
            }
        }

        /// <summary>
        /// Gets the value representing the weight percent of this Composition as an oxide, calculated from the weight percent.  If the weight percent is not valid, the return value is also not valid.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore()]
        public Value WeightPercentOxide
        {
            get
            {
                if (WeightPercent == null) { return null; }
                if (!WeightPercent.IsValid()) { return null; }
                if (Element == null) { return null; }

                // The oxide form depends on the element, so without an Element the getter returns
                // null.
                Value cOxidePercent = Converter.ConvertFromWtPercent(this.WeightPercent, this.Element, CompositionDisplayType.WeightPercentCompound);
                return cOxidePercent;
            }
            set
            {
                if (Element == null) { return; }
                // Oxide stoichiometry comes from the element's default valence against oxygen at
                // valence 2.
                ElementData dat = PeriodicTable.GetElementDataByZ(Element.Z);
                int Valence = dat.DefaultValence;
                const int OxygenValence = 2;
                // Elements without a positive default valence have no oxide form, and the
                // assignment is dropped without an error.
                if (Valence <= 0) { return; }
                PeriodicTable.CompoundRatios(Valence, -1 * OxygenValence, out int ElementCount, out int OxygenWithoutOxygenCountersCount);
                ElementData OxygenData = PeriodicTable.GetElementDataByZ(8);
                // Denominator is the formula mass of the oxide built from the element and oxygen
                // counts returned by CompoundRatios.
                double Denom = (double)dat.ExactA * ElementCount + (double)OxygenData.ExactA * OxygenWithoutOxygenCountersCount;
                double Factor = (double)dat.ExactA * ElementCount / Denom;
                // A zero denominator would give an infinite or NaN factor; in that case
                // WeightPercent keeps its old value.
                if ((!Double.IsInfinity(Factor)) & (!Double.IsNaN(Factor)))
                {
                    WeightPercent = ValueMath.Scale(value, Factor);
                }
            }
        }

        /// <summary>
        /// Aspect element used for grids.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        [XmlIgnore]
        public int AspectZ { get { if (Element == null) { return -1; } else { return Element.Z; } } }

        /// <summary>
        /// Aspect element used for grids.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        [XmlIgnore]
        public string AspectElement { get { if (Element == null) { return ""; } else { return Element.SymbolString; } } }

        /// <summary>
        /// The name of the element this value etc corresponds to.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore]
        public string AspectElementName { get { if (Element == null) { return ""; } else { return Element.Name; } } }

        /// <summary>
        /// The WeightPercent of this Composition formatted for use in a datagridview.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore]
        public string AspectWeightPercent
        {
            get
            {
                if (WeightPercent == null) { return ""; }
                if (!WeightPercent.IsValid()) { return ""; }
                return WeightPercent.ToString();
            }
            set
            {
                // The text is parsed first so that input which fails to parse leaves the current
                // value unchanged.
                if (!WeightPercent.Parse(value)) { return; }
                WeightPercent.Set(value);
            }
        }

        /// <summary>
        /// The WeightPercent of this Composition converted to PPM formatted for use in a datagridview.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore]
        public string AspectPPM
        {
            get
            {
                if (WeightPercent == null) { return ""; }
                if (!WeightPercent.IsValid()) { return ""; }
                return PPM.ToString(2);
            }
            set
            {
                Value cValue = new Value();
                // A fresh Value is built so that a failed parse does not touch the stored weight
                // percent.
                if (!cValue.Parse(value)) { return; }
                cValue.Set(value);
                PPM = cValue;
            }
        }

        /// <summary>
        /// Gets the string identifying the formula of the oxide of the element included here.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore]
        public string AspectOxideString { get { if (Element == null) { return ""; } else { return PeriodicTable.GetOxideString(Element.Symbol); } } }

        /// <summary>
        /// The WeightPercentOxide of this Composition formatted for use in a datagridview.
        /// </summary>
        /// <returns></returns>
        [XmlIgnore]
        public string AspectOxideWeightPercent
        {
            get
            {
                if (WeightPercent == null) { return ""; }
                if (!WeightPercent.IsValid()) { return ""; }
                Value cOxide = WeightPercentOxide;
                if (cOxide == null) { return ""; }
                return cOxide.ToString(4);
            }
            set
            {
                // Without an element there is no oxide formula to convert from, so the input is
                // discarded.
                if (Element == null) { return; }

                Value cValue = new Value();
                if (!cValue.Parse(value)) { return; }
                cValue.Set(value);
                WeightPercentOxide = cValue;
            }
        }
    }
}
