using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using LADRlib.Analysis;

namespace LADRlib.Chem
{
  /// <summary>
  /// Tracks the normalization of a single formula component
  /// </summary>
  public class MineralFormulaComponentNormalizer
  {
    /// <summary>
    /// The component we are normalising
    /// </summary>
    public MineralFormulaComponent TheComponent;

    /// <summary>
    /// Our accumulation of the elemental normalization fractions.
    /// </summary>
    public List<ElementSymbol> AccumulatedElements = new List<ElementSymbol>();
    /// <summary>
    /// Running sum of mol fractions added for this component's elements.
    /// </summary>
    public double AccumulatedMolFraction;

    /// <summary>
    /// Total number of atoms in the formula
    /// </summary>
    private Double TotalNumberOfAtoms;

    /// <summary>
    /// Add the composition for a given element, useful for ordered normalization
    /// </summary>
    public void AddMolFraction(ElementSymbol TheElement, double Composition)
    {
      if (AccumulatedElements.Contains(TheElement))
      {
        // Each element may be accounted for once per component.
        throw new Exception("Can't add twice.");
      }
      AccumulatedElements.Add(TheElement);
      AccumulatedMolFraction += Composition;
    }

    public Double ComputeDeviation()
    {
      // The remaining mol fraction in percent of the target. Example: target 0.4,
      // accumulated 0.3 gives 25. A zero target divides by zero.
      return Math.Abs(MolFractionRemaining) / TargetMolFraction * 100;
    }

    public double MolFractionRemaining
    {
      get
      {
        return TargetMolFraction - AccumulatedMolFraction;
      }
    }

    public Double TargetMolFraction
    {
      get
      {
        // Example: 2 atoms in an 8-atom formula gives 0.25.
        return TheComponent.NumberOfAtoms / TotalNumberOfAtoms;
      }
    }

    public bool AllElementsAccountedFor
    {
      get
      {
        return (GetElementsRemaining().Count <= 0);
      }
    }

    /// <summary>
    /// If true, a single element of this component remains that has not
    /// been normalized yet.
    /// </summary>
    public bool SingleElementRemaining
    {
      get
      {
        return (GetElementsRemaining().Count == 1);
      }
    }

    /// <summary>
    /// Returns the element that is the only one not already normalized in this component,
    /// or Empty if there is not exactly one.
    /// </summary>
    public ElementSymbol GetSingleElementRemaining()
    {
      List<ElementSymbol> TempRemaining = GetElementsRemaining();
      if (TempRemaining.Count == 1)
      {
        return TempRemaining[0];
      }
      return ElementSymbol.Empty;
    }

    /// <summary>
    /// Get elements for this component that have not already been normalized for
    /// </summary>
    public List<ElementSymbol> GetElementsRemaining()
    {
      List<ElementSymbol> ElementsRemaining = new List<ElementSymbol>();
      foreach (ElementSymbol ThisElem in TheComponent.Elements)
      {
        if (AccumulatedElements.Contains(ThisElem))
        {
          continue;
        }
        ElementsRemaining.Add(ThisElem);
      }

      return ElementsRemaining;
    }

    public MineralFormulaComponentNormalizer(
      MineralFormulaComponent _TheComponent,
      Double _TotalNumberOfAtoms)
    {
      TheComponent = _TheComponent;
      TotalNumberOfAtoms = _TotalNumberOfAtoms;
    }
  }

  #region MineralFormulaComponent
  [Serializable]
  public class MineralFormulaComponent
  {
    /// <summary>
    /// The number of atoms of this component
    /// </summary>
    public Double NumberOfAtoms;

    public List<ElementSymbol> Elements = new List<ElementSymbol>();

    /// <summary>
    /// True if this component is a list of substitutions
    /// Do not want to serialize this, not really necessary.
    /// </summary>
    [XmlIgnore]
    public bool IsSubstitutionList
    {
      get
      {
        // More than one element means the component lists substitutes sharing one site.
        return (Elements.Count > 1);
      }
    }

    /// <summary>
    /// Do not serialize this, not necessary
    /// </summary>
    [XmlIgnore]
    public bool IsSingleElement
    {
      get
      {
        return (Elements.Count == 1);
      }
    }

    [XmlIgnore]
    public ElementSymbol SingleElement
    {
      get
      {
        if (IsSingleElement == false)
        {
          throw new Exception("Not a single element.");
        }
        return Elements[0];
      }
      set
      {
        // Adds to an empty list or replaces the only element. A substitution list cannot be set to
        // a single element.
        if (Elements.Count < 1)
        {
          Elements.Add(value);
        }
        else if (Elements.Count == 1)
        {
          Elements[0] = value;
        }
        else
        {
          throw new Exception("Not a single element.");
        }
      }
    }

    /// <summary>
    /// The elements in this component as a string, useful for display
    /// Do not serialize this, not needed as Elements contains stuff.
    /// </summary>
    [XmlIgnore]
    public string ElementList
    {
      get
      {
        List<String> TheElements = new List<String>();
        foreach (ElementSymbol ThisElem in Elements)
        {
          TheElements.Add(ThisElem.ToString());
        }
        return string.Join("+", TheElements.ToArray());
      }

    }

    /// <summary>
    /// Returns the molar mass of a single element.
    /// </summary>
    public Double GetMolarMass()
    {
      if (IsSubstitutionList)
      {
        // A substitution list has no single molar mass. The NaN carries into TotalMolarMass and
        // from there into every weight percent.
        return Double.NaN;
      }
      return IsotopeHelper.GetMolarMass(SingleElement);
    }

    [XmlIgnore]
    public bool IsCation
    {
      get
      {
        return IsotopeHelper.IsCation(Elements);
      }
    }

    public MineralFormulaComponent()
    {

    }

    public MineralFormulaComponent Clone()
    {
      MineralFormulaComponent NewComponent = new MineralFormulaComponent();
      NewComponent.Elements = new List<ElementSymbol>(Elements);
      NewComponent.NumberOfAtoms = this.NumberOfAtoms;
      return NewComponent;
    }

    public override string ToString()
    {
      System.Text.StringBuilder NewResult = new StringBuilder();
      if (IsSingleElement)
      {
        NewResult.Append(SingleElement.ToString());
      }
      else//Create a list...
      {
        NewResult.Append("(");
        // Assumes at least one element. An emptied component would throw here.
        NewResult.Append(Elements[0].ToString());
        for (int x = 1; x < Elements.Count; x++)
        {
          NewResult.Append(",");
          NewResult.Append(Elements[x].ToString());
        }
        NewResult.Append(")");
      }
      // A count of 1 is omitted, e.g. Si with 1 and O with 2 print as "SiO2".
      if (NumberOfAtoms != 1)
      {
        NewResult.Append(NumberOfAtoms);
      }

      return NewResult.ToString();
    }
  }
  #endregion

  [Serializable]
  public class MineralFormula
  {
    /// <summary>
    /// The list of terms and substitutions in this formula
    /// </summary>
    public List<MineralFormulaComponent> Components = new List<MineralFormulaComponent>();

    public MineralFormula()
    {

    }

    public MineralFormula Clone()
    {
      MineralFormula NewResult = new MineralFormula();
      foreach (MineralFormulaComponent Comp in Components)
      {
        NewResult.Components.Add(Comp.Clone());
      }
      return NewResult;
    }

    public override string ToString()
    {
      System.Text.StringBuilder NewResult = new StringBuilder();
      foreach (MineralFormulaComponent Comp in Components)
      {
        NewResult.Append(Comp.ToString());
      }
      return NewResult.ToString();
    }

    /// <summary>
    /// Returns the total number of atoms in this formula
    /// </summary>
    public Double NumberOfAtoms
    {
      get
      {
        Double NewResult = 0;
        foreach (MineralFormulaComponent TheComponent in Components)
        {
          NewResult += TheComponent.NumberOfAtoms;
        }
        return NewResult;
      }
    }

    public Double NumberOfCationAtoms
    {
      get
      {
        Double NewResult = 0;
        foreach (MineralFormulaComponent TheComponent in Components)
        {
          //Only add cations 
          if (TheComponent.IsCation)
          {
            NewResult += TheComponent.NumberOfAtoms;
          }
        }
        return NewResult;
      }
    }

    /// <summary>
    /// Returns true if any component of this formula is a substitution list, e.g. A(B,C,D) or (A,B,C)D
    /// </summary>
    public bool AnySubstitutions()
    {
      foreach (MineralFormulaComponent TheComponent in Components)
      {
        if (TheComponent.IsSubstitutionList)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Return the total atomic mass for all formula terms.
    /// </summary>
    public Double TotalMolarMass()
    {
      Double NewResult = 0;
      foreach (MineralFormulaComponent TheComponent in Components)
      {
        NewResult += TheComponent.GetMolarMass() * TheComponent.NumberOfAtoms;
      }
      return NewResult;
    }

    /// <summary>
    /// Remove any terms not immediately recognizable as a cation
    /// </summary>
    public void RemoveAnions()
    {
      // Iterates backwards so RemoveAt does not shift unvisited entries.
      for (int x = Components.Count - 1; x >= 0; x--)
      {
        if (!Components[x].IsCation)
        {
          Components.RemoveAt(x);
        }
      }
    }

    public Dictionary<MineralFormulaComponent, double> GetCompositionInWeightPercent()
    {
      Dictionary<MineralFormulaComponent, double> NewResult = new Dictionary<MineralFormulaComponent, double>();

      Double TotalValue = TotalMolarMass();
      foreach (MineralFormulaComponent TheComponent in Components)
      {
        // Every component is divided by the total. If any component is a substitution list, all
        // results are NaN.
        NewResult[TheComponent] = TheComponent.GetMolarMass() * TheComponent.NumberOfAtoms / TotalValue * 100;
      }

      return NewResult;
    }

    public Dictionary<MineralFormulaComponent, double> GetCompositionInAtomicPercent()
    {
      Dictionary<MineralFormulaComponent, double> NewResult = new Dictionary<MineralFormulaComponent, double>();

      Double TotalValue = NumberOfAtoms;
      foreach (MineralFormulaComponent TheComponent in Components)
      {
        NewResult[TheComponent] = TheComponent.NumberOfAtoms / TotalValue * 100;
      }

      return NewResult;
    }

    public Dictionary<MineralFormulaComponent, double> GetCompositionInCationAtomicPercent()
    {
      Dictionary<MineralFormulaComponent, double> NewResult = new Dictionary<MineralFormulaComponent, double>();

      // With no cation components the total is zero, but then nothing is added either.
      Double TotalValue = NumberOfCationAtoms;
      foreach (MineralFormulaComponent TheComponent in Components)
      {
        if (TheComponent.IsCation)
        {
          NewResult[TheComponent] = TheComponent.NumberOfAtoms / TotalValue * 100;
        }
      }

      return NewResult;
    }

    /// <summary>
    /// Merge all components that share an element into the first such component,
    /// dropping the components that were merged.
    /// </summary>
    public void MergeTerms()
    {
      List<MineralFormulaComponent> NewComponentList = new List<MineralFormulaComponent>();
      for (int x = 0; x < Components.Count; x++)
      {
        MineralFormulaComponent OldComponent = Components[x];
        //Ignore emptied components
        if (OldComponent.Elements.Count > 0)
        {
          // Component objects are shared with the original list and changed in place. Merged ones
          // are emptied, not removed from the old list.
          NewComponentList.Add(OldComponent);

          //Now look for all instances of each of the elements in this component, and merge them into this component
          for (int elem = 0; elem < OldComponent.Elements.Count; elem++)
          {
            ElementSymbol TheElement = OldComponent.Elements[elem];
            // Only later components are merged into this one, so the first component containing a
            // shared element collects all of them.
            for (int i = (x + 1); i < Components.Count; i++)//Only handle later components
            {
              MineralFormulaComponent OtherComponent = Components[i];
              // The other component's whole atom count is added, even when only one of its
              // substitutes matches. Its other elements are pulled in too.
              if (OtherComponent.Elements.Contains(TheElement))
              {
                //Adding the entire number of atoms might cause slight precission errors, but we don't care...
                OldComponent.NumberOfAtoms += OtherComponent.NumberOfAtoms;

                //Add atoms from other component into the old component
                foreach (ElementSymbol ElementInOtherComponent in OtherComponent.Elements)
                {
                  if (!OldComponent.Elements.Contains(ElementInOtherComponent))
                  {
                    OldComponent.Elements.Add(ElementInOtherComponent);
                  }
                }
                //Empty the other component because it was merged into the original
                OtherComponent.Elements.Clear();
              }
            }
          }
        }
      }

      Components = NewComponentList;

    }

    /// <summary>
    /// Takes composition terms like Al:2, Al:1, Al:0.5 and combine them to Al:3.5
    /// </summary>
    public void GatherTerms()
    {
      List<MineralFormulaComponent> UpdatedComponents = new List<MineralFormulaComponent>();
      for (int x = 0; x < Components.Count; x++)
      {
        MineralFormulaComponent theComponent = Components[x];
        // Substitution lists are kept unchanged and never merged with single elements.
        if (theComponent.IsSubstitutionList)
        {
          //Do nothign special
          UpdatedComponents.Add(theComponent);
        }
        else if (theComponent.IsSingleElement)
        {
          UpdatedComponents.Add(theComponent);

          //Now gather terms, and remove gathered ones
          for (int i = (x + 1); i < Components.Count; i++)
          {
            MineralFormulaComponent subTheComponent = Components[i];

            //Only gather if both components are single elements as well
            if (
              (subTheComponent.IsSingleElement)
              && (theComponent.SingleElement == subTheComponent.SingleElement))
            {
              //Add up the atoms for the duplicate element
              theComponent.NumberOfAtoms
                += subTheComponent.NumberOfAtoms;

              //Remove the element from the old list (empty list, we don't delete the component)
              subTheComponent.Elements.Remove(subTheComponent.SingleElement);
            }
          }
        }
      }

      //rebuild list
      Components = UpdatedComponents;
    }

    /// <summary>
    /// True if all elements have been measured by this quant setup. This test does not
    /// validate if there is sufficient Stoich or quant data to complete your calculations, since
    /// that depends on what data you actually plan to implement.
    /// </summary>
    public bool AllElementsMeasuredByQS(QuantSetup aQS)
    {
      // Elements assigned by stoichiometry count as measured as well.
      List<ElementSymbol> MeasuredElements =
        aQS.GetMeasuredAndStoichElements();
      foreach (MineralFormulaComponent theComponent in Components)
      {
        foreach (ElementSymbol mout in theComponent.Elements)
        {
          if (!MeasuredElements.Contains(mout))
          {
            return false;
          }
        }
      }
      return true;
    }

  }
}
