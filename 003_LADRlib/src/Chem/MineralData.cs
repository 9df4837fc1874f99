/*
 * Loads mineral entries once, in the static constructor, from a tab-separated text file, and keeps
 * them in a dictionary keyed by trimmed, lower-case name. The public methods only read that
 * dictionary, after normalising the caller's text the same way. A failed load throws from the
 * static constructor, so the first use of the class fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LADRlib.Util;
using LADRlib.Analysis;
using System.IO;

namespace LADRlib.Chem
{
  public static class MineralData
  {
    /// <summary>
    /// Filled only by the static constructor; a later row with the same key replaces an earlier
    /// one.
    /// </summary>
    private static Dictionary<string, Mineral> Data;

    public static List<Mineral> GetAllMinerals()
    {
      return new List<Mineral>(Data.Values);
    }

    public static List<string> GetAllMineralnames()
    {
      // Returns each stored Name as written in the file, not the normalised key.
      List<string> TheResults = new List<string>(Data.Count);

      foreach (KeyValuePair<string, Mineral> TheKVP in Data)
      {
        TheResults.Add(TheKVP.Value.Name);
      }
      return TheResults;
    }

    public static Mineral GetMineral(string MineralName)
    {
      Mineral TheResult;
      // The lookup ignores case and surrounding whitespace, so "  Quartz " finds the key "quartz";
      // null when absent.
      if (Data.TryGetValue(MakeKey(MineralName), out TheResult))
      {
        return TheResult;
      }
      return null;
    }

    public static List<Mineral> SearchMinerals(string SearchTerm)
    {
      SearchTerm = MakeKey(SearchTerm);
      List<Mineral> Results = new List<Mineral>();
      foreach (KeyValuePair<string, Mineral> TheKVP in Data)
      {
        // A substring match against normalised keys, so "spar" finds any name containing it in any
        // case; an empty term matches every mineral.
        if (TheKVP.Key.Contains(SearchTerm))
        {
          Results.Add(TheKVP.Value);
        }
      }
      return Results;
    }

    private static string MakeKey(string MineralName)
    {
      // The input must not be null, since Trim is called on it directly.
      return MineralName.Trim().ToLowerInvariant();
    }

    /// <summary>
    /// Loads from "datafiles/Minerals.txt"
    /// </summary>
    static MineralData()
    {
      Data = new Dictionary<string, Mineral>();


      string DataSource = Path.Combine("datafiles", "Minerals.txt");

      string[] Lines;
      string ErrorMessage;
      //Read all lines
      if (!Tools.SimpleTextFileLoader(DataSource, Encoding.UTF8, out Lines, out ErrorMessage))
      {
        throw new Exception("Unable to load element data file: " + DataSource +
            "\nError message: " + ErrorMessage);
      }

      Data = new Dictionary<string, Mineral>();
      // Starts at index 1, which skips the first line as a header; GetUpperBound(0) is the last
      // index.
      for (int x = 1; x <= Lines.GetUpperBound(0); x++)
      {
        String[] TheLine = Lines[x].Split(new string[] { "\t" }, StringSplitOptions.None);
        Mineral TheMineral = new Mineral();
        // Missing trailing columns leave the matching fields null.
        if (TheLine.Length > 0)
        {
          TheMineral.Name = TheLine[0];
        }
        if (TheLine.Length > 1)
        {
          TheMineral.Formula = TheLine[1];
        }
        if (TheLine.Length > 2)
        {
          TheMineral.EmpiricalFormula = TheLine[2];
        }
        if (TheLine.Length > 3)
        {
          TheMineral.CompTotal = TheLine[3];
        }
        if (TheLine.Length > 4)
        {
          TheMineral.Composition = TheLine[4];
        }
        if (TheLine.Length > 5)
        {
          TheMineral.Source = TheLine[5];
        }
        if (TheLine.Length > 6)
        {
          TheMineral.Comment = TheLine[6];
        }
        TheMineral.ParseFormula();
        // Rows without a usable name, or whose formula parses to one atom or fewer, are dropped.
        if (TheMineral.IsValid())
        {
          Data[MakeKey(TheMineral.Name)] = TheMineral;
        }
      }

    }

  }
}
