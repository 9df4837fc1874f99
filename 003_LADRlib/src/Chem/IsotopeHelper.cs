using System;
using System.Collections.Generic;
using LADRlib.Analysis;

namespace LADRlib.Chem
{
    /// <summary>
    /// helper functions for dealing with lists of isotopes and elements
    /// </summary>
    public static class IsotopeHelper
    {
        /// <summary>
        /// get the exact A/Z isotope mass for an element
        /// return NaN if the element is emtpy (not defined)
        /// </summary>
        public static double GetMolarMass(ElementSymbol anEl)
        {
            // Returns NaN rather than throwing for Empty or unknown symbols, so NaN flows into
            // later arithmetic. Callers must check for it.
            if (anEl == ElementSymbol.Empty) return double.NaN;
            ElementData tmp = PeriodicTable.GetElementDataBySymbol(anEl);
            if (tmp == null) return double.NaN;
            return (double)tmp.ExactA;
        }

        /// <summary>
        /// check if an element has cation charge
        /// </summary>
        public static bool IsCation(ElementSymbol anEl)
        {
            return IsCation(new List<ElementSymbol>() {anEl});
        }

        /// <summary>
        /// check if an a group of elements has cation charge
        /// </summary>
        public static bool IsCation(List<ElementSymbol> Elements)
        {
            // Sums DefaultValence across the group, so mixed-sign valences can cancel out. Symbols
            // with no periodic table entry are skipped. An empty list gives 0 and therefore false.
            int charge = 0;
            foreach (ElementSymbol el in Elements)
            {
                ElementData d = PeriodicTable.GetElementDataBySymbol(el);
                if (d != null) charge += d.DefaultValence;
            }
            return charge > 0;
        }

        //-----------------------------------------------------------
        //converting between types

        /// <summary>
        /// print a list of element names as CSV
        /// </summary>
        /// <param name="Elements">list of elements</param>
        /// <returns>string printout</returns>
        public static string ElementListToString(List<ElementSymbol> Elements)
        {
            List<string> Symbols = new List<string>();
            // A null list yields an empty string instead of throwing.
            if (Elements != null)
                foreach (ElementSymbol mass in Elements)
                {
                    Symbols.Add(mass.ToString());
                }
            return string.Join(",", Symbols.ToArray());
        }

        /// <summary>
        /// make a list from CSV string of elements names
        /// </summary>
        /// <param name="Value">CSV string of elements</param>
        /// <returns>parsed list </returns>
        public static List<ElementSymbol> StringToElementList(string Value)
        {
            List<ElementSymbol> Elements = new List<ElementSymbol>();
            if (!string.IsNullOrEmpty(Value))
            {
                // Empty entries from doubled or trailing commas are dropped. Each token is trimmed
                // again so that spaces after commas still parse.
                string[] Symbols = Value.Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Symbols.Length; i++)
                {
                    ElementSymbol el = PeriodicTable.GetSymbolFromString(Symbols[i].Trim());
                    // Unrecognised symbols are skipped silently, so the result can be shorter than
                    // the number of tokens.
                    if (el != ElementSymbol.Empty)
                        Elements.Add(el);
                }
            }
            return Elements;
        }

        /// <summary>
        /// make a list of isotopic element symbols from a list of isotopes 
        /// </summary>
        public static List<ElementSymbol> MassListToElementList(List<Isotope> Masses)
        {
            List<ElementSymbol> Elements=new List<ElementSymbol>();
            // Masses must not be null. The output keeps first-seen order, drops duplicates and
            // ignores isotopes whose Symbol is Empty.
            foreach (Isotope mass in Masses)
              {
                        if ((mass.Symbol != ElementSymbol.Empty) && (!Elements.Contains(mass.Symbol)))
                            Elements.Add(mass.Symbol);
              }
            return Elements;
        }
        
        /// <summary>
        /// Inverse of StringToMassList, relying on Isotope.ToString and FromString using the same
        /// text form. A null list gives an empty string.
        /// </summary>
        public static string MassListToString(List<Isotope> Masses)
        {
            List<string> Symbols = new List<string>();
            if (Masses != null)
                foreach (Isotope mass in Masses)
                {
                    Symbols.Add(mass.ToString());
                }
            return string.Join(",", Symbols.ToArray());
        }

        public static List<Isotope> StringToMassList(string Value)
        {
            List<Isotope> Masses = new List<Isotope>();
            if (!string.IsNullOrEmpty(Value))
            {
                string[] Symbols = Value.Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Symbols.Length; i++)
                {
                    Isotope anIso = new Isotope();
                    anIso.FromString(Symbols[i].Trim());
                    // Tokens that fail IsValid after parsing are dropped rather than reported.
                    if (anIso.IsValid())
                        Masses.Add(anIso);
                }
            }
            return Masses;
        }

        //-------------------------------------------------------

        /// <summary>
        /// filter the list of isotopes only to those listed in the project
        /// </summary>
        /// <param name="MassList">input list of isotopes</param>
        /// <param name="WorkingProject">current project object</param>
        /// <returns>isotopes listed in the project</returns>
        public static List<Isotope> FilterMassListToProject(List<Isotope> MassList, Project WorkingProject)
        {
            // Keeps input order and duplicates. MassList and WorkingProject must both be non-null.
            List<Isotope> FilteredMassList = new List<Isotope>();
            foreach (Isotope mass in MassList)
            {
                if (WorkingProject.ProjectData.IsMassDefined(mass)) FilteredMassList.Add(mass);

            }
            return FilteredMassList;
        }

        /// <summary>
        /// filter the list of isotopes only to those listed in the quant setup
        /// </summary>
        /// <param name="MassList">input list of isotopes</param>
        /// <param name="aQS">a quant setup object</param>
        /// <returns>isotopes listed in the quant setup</returns>
        public static List<Isotope> FilterMassListToQS(List<Isotope> MassList, QuantSetup aQS)
        {
            // Same contract as the project filter, but checked against the quant setup.
            List<Isotope> FilteredMassList = new List<Isotope>();
            foreach (Isotope mass in MassList)
            {
                if (aQS.IsMassDefined(mass)) FilteredMassList.Add(mass);
            }
            return FilteredMassList;
        }
    }
}
