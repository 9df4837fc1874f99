/*
 * Scans an acquisition XML file line by line, without an XML parser, and collects one timing entry
 * per mass block. The block's mass value becomes an isotope, its name supplies the element symbol,
 * and its accumulation time becomes a loaded dwell time. Tags are recognised only when the whole
 * element sits on its own trimmed line.
 */
using System;
using System.Collections.Generic;

using LADRlib.Chem;
using LADRlib.DataIO.Importers;
using LADRlib.Util;
using LADRlib.Misc;

namespace LADRlib.DataIO.SupportFileImporters
{
    /// <summary>
    /// An importer for Agilent acquisition data MSTS XML files. Specifically, it's designed to pull out timing data for the masses.
    /// </summary>
    public static class AgilentAcqDataMSTS_xml
    {
        public static List<TimingTemplateEntry> ReadFile(string[] FileContents)
        {
            List<TimingTemplateEntry> Entries = new List<TimingTemplateEntry>();
            TimingTemplateEntry entry = null;

            for(int i = 0; i < FileContents.Length; i++)
            {
                // Each opening tag starts a fresh entry and the closing tag adds it, so the fields
                // between them belong to that entry.
                if(FileContents[i].Trim() == "<Masses>")
                {
                    entry = new TimingTemplateEntry();
                }
                else if (FileContents[i].Trim() == "</Masses>")
                {
                    Entries.Add(entry);
                }
                else if (FileContents[i].Trim().StartsWith("<Mass>"))
                {
                    decimal a;
                    // A value that fails to parse leaves the entry's mass unset.
                    if(Parsing.TryParseDecimal(FileContents[i].Trim().Replace("<Mass>", "").Replace("</Mass>", ""), out a))
                    {
                        entry.Mass = new Isotope(a);
                    }
                }
                else if (FileContents[i].Trim().StartsWith("<Name>"))
                {
                    string a = FileContents[i].Trim().Replace("<Name>", "").Replace("</Name>", "");
                    // The name sets the symbol on the isotope created from the mass tag, so the
                    // mass line must come before the name line within a block.
                    entry.Mass.Symbol = PeriodicTable.GetSymbolFromString(a);
                }
                else if(FileContents[i].Trim().StartsWith("<AccumulationTime>"))
                {
                    string a = FileContents[i].Trim().Replace("<AccumulationTime>", "").Replace("</AccumulationTime>", "");
                    double t;
                    // An unparseable time leaves the dwell fields at their defaults, but the entry
                    // is still added at the closing tag.
                    if(Parsing.TryParseDouble(a, out t))
                    {
                        entry.DwellTime = t;
                        entry.DwellTimeType = TimingTemplateValueType.Loaded;
                    }
                }
            }

            return Entries;
        }
    }
}
