/*
 * Reads element definitions from an acquisition method XML by scanning trimmed lines for known
 * tags. The scan stops at the first of several later section tags. Each element block becomes a
 * timing entry holding an isotope and a dwell time. The nested entry class holds one block's raw
 * values: ToIsotope builds either a plain mass header or a two-stage header, and
 * ToTimingTemplateEntry pairs that isotope with the parsed integration time. The batch importer
 * matches these isotopes against its data column headers.
 */
using System;
using System.Collections.Generic;

using LADRlib.Chem;
using LADRlib.DataIO.Importers;
using LADRlib.Util;
using LADRlib.Misc;

namespace LADRlib.DataIO.SupportFileImporters
{
    public static class AgilentAcqMethod_xml
    {
        public class AgilentAcqMethodEntry
        {
            public string SymbolString = "";
            public int SelectedMZ;
            public int MZ;
            public string DwellTime_str = "";

            /// <summary>
            /// The dwell time is set and marked loaded only if DwellTime_str parses as a number;
            /// otherwise the entry keeps only its isotope.
            /// </summary>
            public TimingTemplateEntry ToTimingTemplateEntry()
            {
                TimingTemplateEntry tte = new TimingTemplateEntry();

                tte.Mass = ToIsotope();

                double t;
                if(Parsing.TryParseDouble(DwellTime_str, out t))
                {
                    tte.DwellTime = t;
                    tte.DwellTimeType = TimingTemplateValueType.Loaded;
                }

                return tte;
            }

            public Isotope ToIsotope()
            {
                // A zero or matching SelectedMZ gives a plain header such as "Fe56". Otherwise
                // both values are named: SymbolString "As", SelectedMZ 75 and MZ 91 give "As75 ->
                // 91", which is parsed with the two-stage header rules.
                if(SelectedMZ == 0 | SelectedMZ == MZ)
                {
                    return HeaderImporter.Process(SymbolString + MZ.ToString(), HeaderImporterTypes.StandardElementMass);
                }
                else
                {
                    return HeaderImporter.Process(SymbolString + SelectedMZ.ToString() + " -> " + MZ.ToString(), HeaderImporterTypes.AgilentQQQ);
                }
            }
        }

        public static List<TimingTemplateEntry> ReadFile(string[] FileContents)
        {
            List<AgilentAcqMethodEntry> Entries = new List<AgilentAcqMethodEntry>();
            AgilentAcqMethodEntry entry = null;

            for (int i = 0; i < FileContents.Length; i++)
            {
                // Any of these section tags ends the scan, so element blocks after it are ignored.
                if (FileContents[i].Trim() == "<IcpmsOptimize>" ||
                    FileContents[i].Trim() == "<SampleIntroductionParameter>" ||
                    FileContents[i].Trim() == "<PeriPumpParameter>" ||
                    FileContents[i].Trim() == "<DenominatorElement>" ||
                    FileContents[i].Trim() == "<SampleParameter>")
                {
                    break;
                }
                else if (FileContents[i].Trim() == "<IcpmsElement>")
                {
                    entry = new AgilentAcqMethodEntry();
                }
                else if (FileContents[i].Trim() == "</IcpmsElement>")
                {
                    Entries.Add(entry);
                    // A fresh entry follows each closing tag. Any stray fields before the next
                    // opening tag are discarded when that tag replaces the entry.
                    entry = new AgilentAcqMethodEntry();
                }
                else if (FileContents[i].Trim().StartsWith("<MZ>"))
                {
                    int a;
                    // A parse failure leaves MZ at zero. SelectedMZ behaves the same way, and a
                    // zero SelectedMZ makes ToIsotope build a plain mass header.
                    if(Parsing.TryParseInt(FileContents[i].Trim().Replace("<MZ>", "").Replace("</MZ>", ""), out a))
                    {
                        entry.MZ = a;
                    }
                }
                else if (FileContents[i].Trim().StartsWith("<SelectedMZ>"))
                {
                    int a;
                    if(Parsing.TryParseInt(FileContents[i].Trim().Replace("<SelectedMZ>", "").Replace("</SelectedMZ>", ""), out a))
                    {
                        entry.SelectedMZ = a;
                    }
                }
                else if (FileContents[i].Trim().StartsWith("<ElementName>"))
                {
                    string a = FileContents[i].Trim().Replace("<ElementName>", "").Replace("</ElementName>", "");
                    entry.SymbolString = a;
                }
                else if (FileContents[i].Trim().StartsWith("<IntegrationTime>"))
                {
                    string a = FileContents[i].Trim().Replace("<IntegrationTime>", "").Replace("</IntegrationTime>", "");
                    entry.DwellTime_str = a;
                }
            }

            List<TimingTemplateEntry> O = new List<TimingTemplateEntry>();
            foreach (AgilentAcqMethodEntry ame in Entries)
            {
                O.Add(ame.ToTimingTemplateEntry());
            }
            return O;
        }
    }
}
