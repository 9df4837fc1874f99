namespace LADRlib.Chem
{
  /// <summary>
  /// A single entry of the mineral data file
  /// </summary>
  public class Mineral
  {
    public string Name;
    public string Formula;
    public string EmpiricalFormula;
    public string CompTotal;
    public string Composition;
    public string Source;
    public string Comment;

    /// <summary>
    /// Parsed form of Formula
    /// </summary>
    public MineralFormula MinForm;

    public void ParseFormula()
    {
      // Must run before IsValid, which relies on MinForm.
      MinForm = MineralFormulaParser.FromString(Formula);
    }

    /// <summary>
    /// True if a name is present and the formula parsed to more than one atom
    /// </summary>
    public bool IsValid()
    {
      // Names that are blank or only whitespace are rejected. So are formulas of one atom or
      // fewer, which also filters empty or unparsable lines.
      return !string.IsNullOrEmpty(Name)
        && !string.IsNullOrWhiteSpace(Name)
        && MinForm != null
        && MinForm.NumberOfAtoms > 1;
    }

    public Mineral()
    {

    }

    public override string ToString()
    {
      // Tab-joined to match the layout of the data file.
      return Name + "\t" + Formula;
    }
  }
}
