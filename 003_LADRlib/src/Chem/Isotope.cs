/*
 * Models one atom or isotope entry as an atomic number Z, an exact mass and an optional custom
 * name suffix, from which the element symbol, element name and integer mass number are derived.
 * Symbol and Name are looked up from Z through PeriodicTable on every read, and writing ExactA
 * also recomputes A. FromString parses text into a temporary isotope and then copies it into this
 * one with CopyFrom. Equality and hashing use ExactA, Symbol and CustomSymbolName, while CompareTo
 * orders by mass rounded to six places, then symbol text, then custom name. XML serialization
 * writes only Z, ExactA and CSN.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;

namespace LADRlib.Chem
{
  [Serializable()]
  public class Isotope : IComparable<Isotope>, IEquatable<Isotope>
  {

    [XmlElement(ElementName = "Z")]
    public int Z; //atomic number.

    /// <summary>
    /// Backing store for ExactA; assign through the property so A stays in step.
    /// </summary>
    private decimal _ExactA;
    [XmlElement(ElementName = "ExactA")]
    public decimal ExactA //exact atomic mass.
    {
      get
      {
        return _ExactA;
      }
      set
      {
        _ExactA = value;
        // Convert.ToInt32 on a decimal rounds to the nearest integer with ties to even, so 12.5
        // gives A = 12 and 13.5 gives A = 14, and it throws OverflowException outside the int
        // range.
        _A = Convert.ToInt32(value);
      }
    }
    
    /// <summary>
    /// XmlSerializer calls this by naming convention, so the CSN element is left out when the name
    /// is empty or whitespace.
    /// </summary>
    public bool ShouldSerializeCustomSymbolName()
    {
      return (!string.IsNullOrEmpty(CustomSymbolName) & !string.IsNullOrWhiteSpace(CustomSymbolName));
    }

    /// <summary>
    /// Written only by the ExactA setter, so it is never set apart from the mass.
    /// </summary>
    private int _A;
    [XmlIgnore]
    public int A
    {
      get
      {
        return _A;
      }
    }//Mass number

    [XmlIgnore]
    public string Name
    {
      get
      {
        if (Symbol == ElementSymbol.Empty)
        {
          return "";
        }

        return PeriodicTable.GetNameByZ(Z);
      }
    }//element name
    public bool HasElement()
    {
      return (Symbol != ElementSymbol.Empty);
    }

    [XmlIgnore]
    public ElementSymbol Symbol
    {
      get
      {
        return PeriodicTable.GetSymbolFromZ(Z); //ElementSymbol
      }
      // No symbol is stored; the setter converts to Z, and the getter converts back.
      set
      {
        Z = PeriodicTable.GetZFromSymbol(value);
      }
    }

    [XmlIgnore]
    public string SymbolString
    {
      get
      {
        if (Symbol == ElementSymbol.Empty)
        {
          return "";
        }

        return Symbol.ToString();
      }
    }

    [XmlElement(ElementName = "CSN")]
    public string CustomSymbolName = ""; //only necessary for custom changes.

    /// <summary>
    /// Not serialized and not part of equality, but Clone and CopyFrom carry it across.
    /// </summary>
    [XmlIgnore]
    public double NaturalAbundancePercent;

    public Isotope Clone()
    {
      return new Isotope()
      {
        ExactA = ExactA,
        Z = Z,
        CustomSymbolName = CustomSymbolName,
        NaturalAbundancePercent = NaturalAbundancePercent,
      };
    }

    /// <summary>
    /// A null argument leaves this instance unchanged; ExactA goes through the property so A is
    /// recomputed.
    /// </summary>
    public void CopyFrom(Isotope Other)
    {
      if(Other != null)
      {
        ExactA = Other.ExactA;
        Z = Other.Z;
        CustomSymbolName = Other.CustomSymbolName;
        NaturalAbundancePercent = Other.NaturalAbundancePercent;
      }
    }

    public void RoundOffExactA()
    {
      // Unlike the A conversion this rounds ties away from zero, so 12.5 becomes 13 and A then
      // also becomes 13.
      ExactA = Math.Round(ExactA, 0, MidpointRounding.AwayFromZero);
    }

    public Isotope()
    {

    }

    public Isotope(decimal _ExactA)
    {
      this.ExactA = _ExactA;
      this.Z = 0;
    }

    public Isotope(ElementSymbol _Symbol)
    {
      this.Z = PeriodicTable.GetZFromSymbol(_Symbol);
      this.ExactA = 0; //let the code standardize it.
      this.CustomSymbolName = "";
    }

    public Isotope(int _Z)
    {
      this.Z = _Z;
      this.ExactA = 0; //let the code standardize it.
      this.CustomSymbolName = "";
    }
    /// <summary>
    /// Isotope constructor.
    /// <br></br>
    /// Note that this assumes that your input is a valid element, but does not throw failures.
    /// If the parameters are incorrect, it reverts to default values.
    /// </summary>
    /// <param name="_Symbol"></param>
    /// <param name="_ExactA"></param>
    public Isotope(ElementSymbol _Symbol, decimal _ExactA)
    {
      // A non-positive mass is stored only when PeriodicTable has data for the resolved Z;
      // otherwise ExactA stays at its default of zero.
      this.Z = PeriodicTable.GetZFromSymbol(_Symbol);
      if (_ExactA <= 0)
      {
        if (PeriodicTable.GetElementDataByZ(Z) != null)
        {
          this.ExactA = _ExactA;
        }
      }
      else
      {
        this.ExactA = _ExactA;
      }

      this.CustomSymbolName = "";
    }

    public Isotope(int _Z, decimal _ExactA)
    {
      // Rejects only the case where both values are non-positive; a non-positive Z with a positive
      // mass is accepted and the mass is stored as given.
      if (_Z <= 0 && _ExactA <= 0)
      {
        throw new Exception("Invalid parameters [0,0] for new isotope object.");
      }

      this.Z = _Z;
      if (Z > 0 & _ExactA <= 0)
      {
        if (PeriodicTable.GetElementDataByZ(Z) != null)
        {
          this.ExactA = _ExactA;
        }
      }
      else
      {
        this.ExactA = _ExactA;
      }
      this.CustomSymbolName = "";
    }

    /// <summary>
    /// Isotope constructor.
    /// <br></br>
    /// This makes a dummy atom that is not a real element.  Behaves differently with indexing than other
    /// styles of isotopes.
    /// </summary>
    /// <param name="_CustomSymbolName"></param>
    /// <param name="_ExactA"></param>
    public Isotope(string _CustomSymbolName, decimal _ExactA)
    {
      // Zero mass is allowed here, giving a name-only custom isotope.
      if (_ExactA < 0)
      {
        throw new Exception("Invalid mass.");
      }
      if (string.IsNullOrEmpty(_CustomSymbolName) | string.IsNullOrWhiteSpace(_CustomSymbolName))
      {
        throw new Exception("Invalid custom string.");
      }

      this.ExactA = _ExactA;
      // Z becomes whatever PeriodicTable maps the Empty symbol to, so HasElement is false for this
      // object.
      this.Symbol = ElementSymbol.Empty;
      this.CustomSymbolName = _CustomSymbolName;
    }

    public bool IsValid()
    {
      // Returns false only when A and Z are both non-positive and the custom name is null or
      // empty; a default-constructed Isotope is therefore invalid.
      if (A <= 0 & Z <= 0 & string.IsNullOrEmpty(CustomSymbolName))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Tries, in order, the whole input as a decimal, as an element symbol, and through
    /// HeaderImporter. After that it scans shorter prefixes, and the result is copied into this
    /// instance. A null input throws at Trim.
    /// </summary>
    public void FromString(string Input)
    {
      Input = Input.Trim();

      Isotope I = null;
      //first, check if it's a complete number.
      decimal ExactA = 0;
      if (LADRlib.Misc.Parsing.TryParseDecimal(Input, out ExactA)){
        I = new Isotope(ExactA);
      }else{
        if(PeriodicTable.GetSymbolFromString(Input) != ElementSymbol.Empty){
          I = new Isotope(PeriodicTable.GetSymbolFromString(Input));
        }else{
          I = LADRlib.DataIO.Importers.HeaderImporter.Process(Input,
            LADRlib.DataIO.Importers.HeaderImporterTypes.StandardElementMass);

          if (I == null){
            //Input has a long string that is a custom name.
            //We have to progressively make Input smaller and smaller, until a number or symbol fits.
            for (int j = (Input.Length - 1); j > 0; j--){
              string TestString = Input.Substring(0, j);
              string CustomString = Input.Substring(j);
              Isotope I2 = LADRlib.DataIO.Importers.HeaderImporter.Process(TestString,
                LADRlib.DataIO.Importers.HeaderImporterTypes.StandardElementMass);
              if (I2 != null){
                I = I2;
                I.CustomSymbolName = CustomString;
                break;
              }

              if(PeriodicTable.GetSymbolFromString(TestString) != ElementSymbol.Empty){
                I = new Isotope(PeriodicTable.GetSymbolFromString(TestString));
                I.CustomSymbolName = CustomString;
                break;
              }
              ExactA = 0;
              if (LADRlib.Misc.Parsing.TryParseDecimal(TestString, out ExactA)){
                I = new Isotope(ExactA);
                I.CustomSymbolName = CustomString;
                break;
              }
            }
            // If no prefix matched, the whole trimmed input becomes the custom name of an
            // otherwise empty isotope.
            if(I == null){
              I = new Isotope();
              I.CustomSymbolName = Input;
            }
          }
        }
      }

      if(I != null)
      {
        CopyFrom(I);
      }
    }

    /// <summary>
    /// Mass and symbol order follows USE_BACKWARDS_MASS_ELEMENT, so mass 13 with symbol C gives
    /// "13C" or "C13", and any custom name is appended last. Invariant culture keeps '.' as the
    /// decimal separator, and a decimal keeps its scale, so 13.00 prints as "13.00".
    /// </summary>
    public override string ToString()
    {
      if (!IsValid())
      {
        return "InvalidMass";
      }

      if (!string.IsNullOrEmpty(CustomSymbolName) & !string.IsNullOrWhiteSpace(CustomSymbolName))
      {
        if (Symbol == ElementSymbol.Empty)
        {
          //custom isotope, not based on an element symbol.
          if (ExactA > 0)
          {
            return ExactA.ToString(CultureInfo.InvariantCulture) + CustomSymbolName;
          }
          return CustomSymbolName;
        }
        else
        {
          //This has an element.
          if (ExactA > 0)
          {
            //isotope.
            string sResult = "";
            if (LADRlibSystem.USE_BACKWARDS_MASS_ELEMENT)
            {
              sResult = Symbol.ToString() + ExactA.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
              sResult = ExactA.ToString(CultureInfo.InvariantCulture) + Symbol.ToString();
            }
            return (sResult + CustomSymbolName);
          }
          return (Symbol.ToString() + CustomSymbolName);
        }
      }

      if (Symbol != ElementSymbol.Empty & ExactA > 0)
      {
        if(LADRlibSystem.USE_BACKWARDS_MASS_ELEMENT)
        {
          return (Symbol.ToString() + ExactA.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
          return (ExactA.ToString(CultureInfo.InvariantCulture) + Symbol.ToString());          
        }
      }
      else if (Symbol != ElementSymbol.Empty)
      {
        return Symbol.ToString();
      }
      else if (ExactA > 0)
      {
        return ExactA.ToString(CultureInfo.InvariantCulture);
      }

      return "";
    }

    public string ToPrettyString()
    {
      if (!string.IsNullOrEmpty(CustomSymbolName) & !string.IsNullOrWhiteSpace(CustomSymbolName))
      {
        return this.ToString();
      }

      // Decimal-to-int comparison is numeric, so 13.00 counts as whole here and falls through to
      // the superscript path.
      if (ExactA != A)
      {
        //There's a decimal.  Return it.
        return this.ToString();
      }

      //Otherwise, there's an A number which is an integer.

      string sResult = this.ToString();
      string displayVersion = "";
      var wholepart = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
      var sResultarray = sResult;
      // Each digit character is replaced by PeriodicTable.NumAsSuperscript of its value;
      // "InvalidMass" and symbol-only strings contain no digits and pass through unchanged.
      foreach (char Character in sResultarray)
      {
        if (wholepart.Contains(Character))
        {
          int Val;
          if(LADRlib.Misc.Parsing.TryParseInt(Character.ToString(), out Val))
          {
            displayVersion += PeriodicTable.NumAsSuperscript(Val);
          }
        }
        else
        {
          displayVersion += Character;
        }
      }
      return displayVersion;
    }

    /// <summary>
    /// A null argument sorts before any instance. Masses are rounded to six places first, so
    /// 12.0000001 and 12.0000004 compare equal here even though Equals treats them as different.
    /// </summary>
    public int CompareTo(Isotope OtherElement)
    {
      if (OtherElement == null)
        return 1;

      //Sort by exact mass.
      int r = decimal.Compare(Math.Round(this.ExactA, 6, MidpointRounding.AwayFromZero),
        Math.Round(OtherElement.ExactA, 6, MidpointRounding.AwayFromZero));
      if (r != 0)
        return r;

      // The symbol text comparison is culture-sensitive, not ordinal.
      r = string.Compare(this.SymbolString, OtherElement.SymbolString);
      if (r != 0)
        return r;

      r = this.CustomSymbolName.CompareTo(OtherElement.CustomSymbolName);
      if (r != 0)
        return r;

      return 0;
    }

    public static bool operator ==(Isotope a, Isotope b)
    {
      if (ReferenceEquals(a, b))
      {
        return true;
      }

      // Casting to object avoids calling this operator again, which would recurse without end.
      if ((object)a == null && (object)b == null)
      {
        return true;
      }

      if ((object)a != null && (object)b == null)
      {
        return false;
      }

      if ((object)a == null && (object)b != null)
      {
        return false;
      }

      return a.StandardEquals(b);
    }

    public static bool operator !=(Isotope a, Isotope b)
    {
      return !(a == b);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      Isotope Other = obj as Isotope;
      if ((object)Other == null)
      {
        return false;
      }

      return StandardEquals(Other);
    }

    public bool Equals(Isotope I)
    {
      if ((object)I == null)
      {
        return false;
      }

      return StandardEquals(I);
    }

    /// <summary>
    /// Uses the same three values as StandardEquals, so equal isotopes hash alike; decimal hashing
    /// treats 13m and 13.0m as the same. The fields are mutable, so changing one while the object
    /// is a key changes its hash.
    /// </summary>
    public override int GetHashCode()
    {
      int hash = 17;

      hash = hash * 31 + ExactA.GetHashCode();
      hash = hash * 31 + Symbol.GetHashCode();
      if (CustomSymbolName != null)
      {
        hash = hash * 31 + CustomSymbolName.GetHashCode();
      }

      return hash;
    }

    /// <summary>
    /// Decimal == compares by value, while the string comparison is ordinal, so a null custom name
    /// and an empty one are not equal.
    /// </summary>
    private bool StandardEquals(Isotope OtherIsotope)
    {
      if ((object)OtherIsotope == null)
      {
        return false;
      }

      return (this.ExactA == OtherIsotope.ExactA &&
              this.Symbol == OtherIsotope.Symbol &&
              this.CustomSymbolName == OtherIsotope.CustomSymbolName);
    }

    /// <summary>
    /// Lets hash-based collections use the value equality of Isotope explicitly; both methods
    /// delegate to the instance Equals and GetHashCode.
    /// </summary>
    public class EqualityComparer : IEqualityComparer<Isotope>
    {
      public bool Equals(Isotope x, Isotope y)
      {
        if (ReferenceEquals(x, y))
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
        if (y == null)
        {
          return false;
        }

        return x.Equals(y);
      }

      public int GetHashCode(Isotope x) { return x.GetHashCode(); }
    }
  }
}
