/*
 * Turns one comma-separated text export into a single FileTemplate for later import. It takes the
 * start time from the first line beginning "Date: " and treats the last line beginning "Cycle," as
 * the column header row. Every second column from index 2 becomes a species, and the rows after
 * it, up to the first non-numeric line, fill a species-by-scan grid of strings along with per-scan
 * sweep times. InitTimingTemplate is a separate step that fills a TimingTemplate with estimated
 * dwell and jump times. The GetDefaultMass overloads map species labels or element symbols to
 * nominal masses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using LADRlib.Util;
using LADRlib.Chem;

namespace LADRlib.DataIO.Importers
{
    public class Import_NuInstruments_AttomTRA
    {
        /// <summary>
        /// Shared by every call to ParseToTemplates because it is a public static; changing it
        /// changes how all later files are decoded.
        /// </summary>
        public static System.Text.Encoding CharacterEncoding = System.Text.Encoding.ASCII;
        /// <summary>
        /// Stored with the start time so the raw string can be parsed later, with hours first and
        /// the day before the month.
        /// </summary>
        public static string TimestampFormat = "HH:mm:ss dd/MM/yyyy";

        /// <summary>
        /// Estimates timing values that the file does not carry. It spreads 95% of the sweep time
        /// evenly over all masses, so a 0.1 sweep with 4 masses gives 0.095 / 4 = 0.02375 per mass.
        /// It then calls ComputeJumpTime_Proportional with the settling time, and returns false as
        /// soon as either step fails.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms)
        {
            // With no masses there is nothing to spread, and the division below would be by zero,
            // so it returns success without changing the template.
            if (Template.GetNumberOfMasses() <= 0) return true;
            // Marks the template so later code knows these timing values are estimates rather than
            // values read from the file.
            Template.ContainsUnseenEstimatedValues = true;
            double dblSweepTimeUsed = Template.SweepTime * 0.95;
            double dblDwellTime = dblSweepTimeUsed / Template.GetNumberOfMasses();
            if (Template.SetUniformDwellTime(dblDwellTime) == false) return false;
            return Template.ComputeJumpTime_Proportional(SettlingTime_ms);
        }
       
        /// <summary>
        /// Returns false with ErrorMessage set, leaving Templates null, if loading fails or the
        /// "Date: " or "Cycle," line is missing. On success it returns a one-element list and an
        /// empty message.
        /// </summary>
        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {

            Templates = null;
            FileTemplate tTemplate = new FileTemplate(DataFileFormats.NuInstruments_AttomTRA_v1, 0);
            // Values are counts per second and sweep times are absolute seconds. Dwell and jump
            // times are marked Absent because no column holds them, which is why
            // InitTimingTemplate must estimate them.
            tTemplate.DataType = DataValueType.CPS;
            tTemplate.SweepTimeUnits = ImporterTimeUnits.Seconds;          
            tTemplate.DwellTimeUnits = ImporterTimeUnits.Microseconds;
            tTemplate.SweepTimeType = SweepTimingType.Absolute;
            tTemplate.DwellTimeType = DwellTimingType.Absent;
            tTemplate.JumpTimeType =  JumpTimingType.Absent ; 

            const char strSeperatorCharacter = ',';

            string[] Lines;
            // On failure the loader's own ErrorMessage is passed back unchanged.
            if (Tools.SimpleTextFileLoader(DataFileObject.GetFileContents(), CharacterEncoding, out  Lines, out ErrorMessage) == false) return false;

            //Get header
            const string strHeaderSearchString = "Date: ";
            int HeaderAt;
            // The match is against the untrimmed line, so a leading space before "Date: " means
            // the header is not found.
            if (FindLine(Lines, 0, Lines.GetUpperBound(0), strHeaderSearchString, out HeaderAt) == false)
            {
                ErrorMessage = "Unable to find timestamp in header.";
                return false;
            }
            // Drops the "Date: " prefix, then trims and removes all double quotes, so a quoted
            // timestamp is reduced to the bare text that TimestampFormat describes.
            tTemplate.AbsoluteStartTime = Lines[HeaderAt].Substring(strHeaderSearchString.Length).Trim().Replace ("\"","");
            tTemplate.AbsoluteStartTimeFormat = TimestampFormat;

            int StartSection, EndSection;
            // Only StartSection is used here; it is the index of the column header row.
            if (FindDataBlock(Lines, new string[] { "Cycle," }, out StartSection, out EndSection, out ErrorMessage) == false)
            {
                return false;
            }  

            //Find headers
            List<int> HeaderIndexes = new List<int>();
            // Columns 0 and 1 hold the cycle and the sweep time, and species sit at even indexes
            // after them. For a header with six fields (upper bound 5), i takes 2 and 4, giving
            // two species. Header names are stored without trimming.
            string[] tHeaders = Lines[StartSection].Split(new char[] { strSeperatorCharacter });
            for (int i = 2; i <= tHeaders.GetUpperBound(0); i += 2)
            {
                HeaderIndexes.Add(i);
            }
            int NumberSpecies = HeaderIndexes.Count ;

            tTemplate.Headers = new string[NumberSpecies];
            for (int i = 0; i <HeaderIndexes.Count; i++)
            {
                tTemplate.Headers[i] = tHeaders[HeaderIndexes[i]];
            }

            // Data starts two lines below the header, so the line directly after the header is
            // never read as data.
            int DataStart = StartSection + 2;
            int DataEnd = -1;
            for (int i = DataStart; i <= Lines.GetUpperBound(0); i++)
            {
                // The emptiness test comes first so that Substring(0, 1) is never called on an
                // empty string. Any row whose first trimmed character is not a digit or '.' ends
                // the block, including a row starting with '-'.
                if (string.IsNullOrEmpty(Lines[i].Trim()) || Lines[i].Trim().Length <= 0 || IsNumeric(Lines[i].Trim().Substring(0, 1)) == false)
                {
                    DataEnd = i - 1;
                    break;
                }
            }
            // If no terminating line exists, the data runs to the end of the file.
            if (DataEnd < 0)
            {
                DataEnd = Lines.GetUpperBound(0);
            }
            int NumberScans = (DataEnd - DataStart) + 1;

            tTemplate.Data = new string[NumberSpecies, NumberScans];
            tTemplate.SweepTimes = new string[NumberScans ];

            for (int i = DataStart; i <=  DataEnd ; i++)
            {
                string[] tSections = Lines[i].Split(new char[] { strSeperatorCharacter });
                // A row whose first field is empty is skipped, leaving nulls in its slot of
                // SweepTimes and Data. Each row is expected to have at least as many fields as the
                // header, otherwise indexing throws.
                if (tSections.Length > 0 && !string.IsNullOrEmpty(tSections[0]))
                {     
                    // Data is indexed [species, scan], and the scan index is the row's offset from
                    // DataStart.
                    tTemplate.SweepTimes[i - DataStart] = tSections[1].Trim();
                
                    for (int t = 0; t < HeaderIndexes.Count; t++)
                    {
                        tTemplate.Data[t, i - DataStart] = tSections[HeaderIndexes[t]].Trim();
                    }
                }
            }
            // The header type is set only on success, tagging how later code should read these
            // header names.
            tTemplate.HeaderType = HeaderImporterTypes.NuInstruments_1;
            Templates = new List<FileTemplate>(1);
            Templates.Add(tTemplate);
            ErrorMessage = "";
            return true;

        }


        /// <summary>
        /// Checks a single character only: the digits 0–9 and '.' count as numeric, while '-', '+'
        /// and 'e' do not.
        /// </summary>
        private static bool IsNumeric(string Test)
        {
            switch (Test  )  
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                case ".":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Matches labels exactly and case-sensitively, and returns 0 for anything unlisted. The
        /// values follow the element table below: Pr++ is 141 / 2 = 70.5, Ar2 is 2 × 40 = 80, CeO
        /// is 140 + 16 = 156, and UO is 238 + 16 = 254.
        /// </summary>
        public static decimal GetDefaultMass(string Species)
        {
            switch (Species)
            {
                case "BKG":
                    return 220;
                case "Pr++":
                    return 70.5M;
                case "Tb++":
                    return 79.5M;
                case"Ar2":
                    return 80.0M;
                case "Ho++":
                    return 82.5M;
                case "CeO":
                    return 156.0M;
                case "ThO":
                    return 248.0M;
                case "UO":
                    return 254.0M;
                default:
                    return 0.0M;
            }
        }

        /// <summary>
        /// Returns an integer mass for each element from H to U in this switch, and 0 for any
        /// symbol not listed. Separate symbols can share a value, such as Ar and Ca (both 40) or Bi
        /// and Po (both 209).
        /// </summary>
        public static int GetDefaultMass(ElementSymbol Element)
        {
            switch (Element)
            {
                case  ElementSymbol.H:
                    return 1;
                case  ElementSymbol.He :
                    return 4;
                case  ElementSymbol.Li:
                    return 7;
                case  ElementSymbol.Be:
                    return 9;
                case  ElementSymbol.B:
                    return 11;
                case  ElementSymbol.C:
                    return 12;
                case  ElementSymbol.N:
                    return 14;
                case  ElementSymbol.O:
                    return 16;
                case  ElementSymbol.F:
                    return 19;
                case  ElementSymbol.Ne :
                    return 20;
                case  ElementSymbol.Na:
                    return 23;
                case  ElementSymbol.Mg:
                    return 24;
                case  ElementSymbol.Al:
                    return 27;
                case  ElementSymbol.Si:
                    return 28;
                case ElementSymbol.P:
                    return 31;
                case ElementSymbol.S:
                    return 32;
                case ElementSymbol.Cl:
                    return 35;
                case ElementSymbol.Ar:
                    return 40;
                case ElementSymbol.K:
                    return 39;
                case ElementSymbol.Ca:
                    return 40;
                case ElementSymbol.Sc:
                    return 45;
                case ElementSymbol.Ti:
                    return 48;
                case ElementSymbol.V:
                    return 51;
                case ElementSymbol.Cr:
                    return 52;
                case ElementSymbol.Mn:
                    return 55;
                case ElementSymbol.Fe:
                    return 56;
                case ElementSymbol.Co:
                    return 59;
                case ElementSymbol.Ni:
                    return 58;
                case ElementSymbol.Cu:
                    return 63;
                case ElementSymbol.Zn:
                    return 64;
                case ElementSymbol.Ga:
                    return 69;
                case ElementSymbol.Ge:
                    return 74;
                case ElementSymbol.As:
                    return 75;
                case ElementSymbol.Se:
                    return 80;
                case ElementSymbol.Br:
                    return 79;
                case ElementSymbol.Kr:
                    return 84;
                case ElementSymbol.Rb:
                    return 85;
                case ElementSymbol.Sr:
                    return 88;
                case ElementSymbol.Y:
                    return 89;
                case ElementSymbol.Zr:
                    return 90;
                case ElementSymbol.Nb:
                    return 93;
                case ElementSymbol.Mo:
                    return 98;
                case ElementSymbol.Tc:
                    return 98;
                case ElementSymbol.Ru:
                    return 102;
                case ElementSymbol.Rh:
                    return 103;
                case ElementSymbol.Pd:
                    return 106;
                case ElementSymbol.Ag:
                    return 107;
                case ElementSymbol.Cd:
                    return 114;
                case ElementSymbol.In:
                    return 115;
                case ElementSymbol.Sn:
                    return 120;
                case ElementSymbol.Sb:
                    return 121;
                case ElementSymbol.Te:
                    return 130;
                case ElementSymbol.I:
                    return 127;
                case ElementSymbol.Xe:
                    return 132;
                case ElementSymbol.Cs:
                    return 133;
                case ElementSymbol.Ba:
                    return 138;
                case ElementSymbol.La:
                    return 139;
                case ElementSymbol.Ce:
                    return 140;
                case ElementSymbol.Pr:
                    return 141;
                case ElementSymbol.Nd:
                    return 142;
                case ElementSymbol.Pm:
                    return 145;
                case ElementSymbol.Sm:
                    return 152;
                case ElementSymbol.Eu:
                    return 153;
                case ElementSymbol.Gd:
                    return 158;
                case ElementSymbol.Tb:
                    return 159;
                case ElementSymbol.Dy:
                    return 164;
                case ElementSymbol.Ho:
                    return 165;
                case ElementSymbol.Er:
                    return 166;
                case ElementSymbol.Tm:
                    return 169;
                case ElementSymbol.Yb:
                    return 174;
                case ElementSymbol.Lu:
                    return 175;
                case ElementSymbol.Hf:
                    return 180;
                case ElementSymbol.Ta:
                    return 181;
                case ElementSymbol.W:
                    return 184;
                case ElementSymbol.Re:
                    return 187;
                case ElementSymbol.Os:
                    return 192;
                case ElementSymbol.Ir:
                    return 193;
                case ElementSymbol.Pt:
                    return 195;
                case ElementSymbol.Au:
                    return 197;
                case ElementSymbol.Hg:
                    return 202;
                case ElementSymbol.Tl:
                    return 205;
                case ElementSymbol.Pb:
                    return 208;
                case ElementSymbol.Bi:
                    return 209;
                case ElementSymbol.Po:
                    return 209;
                case ElementSymbol.At:
                    return 210;
                case ElementSymbol.Rn:
                    return 222;
                case ElementSymbol.Fr:
                    return 223;
                case ElementSymbol.Ra:
                    return 226;
                case ElementSymbol.Ac:
                    return 227;
                case ElementSymbol.Th:
                    return 232;
                case ElementSymbol.Pa:
                    return 231;
                case ElementSymbol.U:
                    return 238;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The outer loop runs to one before the upper bound, so the final line is never tested.
        /// Because break only leaves the inner foreach, later matches overwrite earlier ones and
        /// StartIndex ends at the last matching line. If nothing matches, it returns false with a
        /// message listing the patterns joined by '|'.
        /// </summary>
        private static bool FindDataBlock(string[] Lines, string[] Match, out int StartIndex, out int EndIndex, out string ErrorMessage)
        {
            ErrorMessage = "";
            StartIndex = -1;
            EndIndex = -1;
            for (int i = 0; i < Lines.GetUpperBound(0); i++)
            {
                foreach (string m in Match)
                {
                    if (Lines[i].Trim().StartsWith (m))
                    {
                        StartIndex = i;
                        break;
                    }
                }
            }
            if (StartIndex < 0)
            {
                ErrorMessage = "Unable to find data block (" + string.Join("|", Match) + ") in file.";
                return false;
            }

            // Uses the same end rule as ParseToTemplates but starts right after the header, so
            // EndIndex is the last line before the first blank or non-numeric line, or the last
            // line of the file.
            for (int i = StartIndex + 1; i <= Lines.GetUpperBound(0); i++)
            {
                if (string.IsNullOrEmpty(Lines[i].Trim()) || Lines[i].Trim().Length <= 0 || IsNumeric(Lines[i].Trim().Substring (0,1)) == false)
                {
                    EndIndex = i - 1;
                    break;
                }
            }
            if (EndIndex < 0)
            {
                EndIndex = Lines.GetUpperBound(0);
            }
            return true;
        }

        /// <summary>
        /// Searches the inclusive range StartIndex..EndIndex against untrimmed lines and returns
        /// the first match. When there is no match, TargetIndex is -1 and the result is false.
        /// </summary>
        private static bool FindLine(string[] Lines, int StartIndex, int EndIndex, string Match, out int TargetIndex)
        {
            for (int i = StartIndex; i <= EndIndex; i++)
            {
                if (Lines[i].StartsWith(Match))
                {
                    TargetIndex = i;
                    return true;
                }
            }
            TargetIndex = -1;
            return false;
        }
    }
}
