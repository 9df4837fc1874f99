/*
 * Reads mass names and dwell times from two fixed comma-separated rows of a text file. The two
 * rows are paired by position into loaded timing entries, with dwell stored in milliseconds.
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
    /// An importer for Element FIN files. Specifically, it's designed to pull out timing data for the masses. 
    /// </summary> 
    public static class ElementFIN_fin
    {
        public static List<TimingTemplateEntry> ReadFile(string[] FileContents)
        {
            List<TimingTemplateEntry> Output = new List<TimingTemplateEntry>();
            // Files of ten lines or fewer, or with name and dwell rows of unequal length, give an
            // empty list rather than null.
            if (FileContents.Length <= 10) { return Output; }

            string[] MassNames = FileContents[9].Trim().Split(',');
            string[] Dwells = FileContents[10].Trim().Split(',');

            if (MassNames.Length != Dwells.Length) { return Output; }

            for (int i = 0; i < MassNames.Length; i++)
            {
                // Names that give no isotope and dwell values that do not parse are dropped, so
                // the output can be shorter than the rows.
                Isotope istpe = HeaderImporter.Process(MassNames[i], HeaderImporterTypes.StandardElementMass);
                if (istpe != null)
                {
                    TimingTemplateEntry tte = new TimingTemplateEntry(istpe);

                    double t;
                    if(Parsing.TryParseDouble(Dwells[i], out t))
                    {
                        tte.DwellTime_ms = t;
                        tte.DwellTimeType = TimingTemplateValueType.Loaded;

                        Output.Add(tte);
                    }
                }
            }

            return Output;
        }
    }
}
