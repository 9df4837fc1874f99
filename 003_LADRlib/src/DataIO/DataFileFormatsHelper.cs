/*
 * Maps each instrument data file format to its display name, manufacturer, file extension, text
 * encoding and timing jitter, all through hand-kept switch statements over the DataFileFormats
 * enum. GetName and GetFormat are inverse string tables, and the string overload of GetCompany
 * reuses the same display strings to fetch a company object from ICPCompanies, so the three tables
 * must spell each name identically. The three jitter tables feed JitterToPrecision, which turns a
 * jitter in milliseconds into a count of decimal digits. CheckFormats cross-checks the name,
 * format and company tables against ICPCompanies and throws on the first mismatch, while the
 * extension, encoding and jitter tables are only exercised when they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LADRlib.DataIO
{
    // Helper methods for the DataFileFormats enum
    public static class DataFileFormatsHelper
    {
        // Get the company name of the instrument manufacturer for the specified file format
        public static ICPCompany GetCompany(DataFileFormats Format)
        { return GetCompany(GetName(Format)); }

        // Get the company name of the instrument manufacturer for the specified file format, specifying the file format name
        public static ICPCompany GetCompany(string FormatName)
        {
            // Matching is exact and case-sensitive on the display strings that GetName produces.
            // The enum overload forwards here, so any format that GetName reports as "Unknown",
            // including DataFileFormats.Unknown itself, reaches the default branch and throws
            // rather than returning null.
            switch (FormatName)
            {
                // Case labels are grouped by manufacturer; a new format needs a label here with
                // exactly the string GetName returns for it, or both overloads throw for that
                // format.
                case "Agilent (Mass Hunter CSV Files)":
                case "Agilent (Mass Hunter Batch Folder)":
                case "Agilent (Chemstation CSV Files)":
                    // The name passed on must equal an ICPCompany.Name set in
                    // ICPCompanies.CompanyList, otherwise ICPCompanies.GetCompany throws its own
                    // exception; each group of labels must also match that company's FileFormats
                    // list, or CheckFormats fails.
                    return ICPCompanies.GetCompany("Agilent");
                case "Perkin Elmer (XL Files)":
                case "Perkin Elmer (REP File)":
                case "Perkin Elmer (NetCDF Files)":
                    return ICPCompanies.GetCompany("Perkin Elmer");
                case "Thermo Fisher (X-Series II / PlasmaLab 2)":
                case "Thermo Fisher (iCAP / QTegra)":
                case "Thermo Fisher (iCAP / InstrumentControl)":
                case "Thermo Fisher (iCAP TQ / QTegra)":
                case "Thermo Fisher (Element TXT)":
                case "Thermo Fisher (Element FIN2)":
                case "Thermo Fisher (Neptune EXP)":
                case "Thermo Fisher (Neptune FIN2)":
                    return ICPCompanies.GetCompany("Thermo Fisher");
                case "Analytik Jena (CSV File)":
                case "Analytik Jena (PRN File)":
                    return ICPCompanies.GetCompany("Analytik Jena");
                case "TOFWERK (Tofware v2)":
                case "TOFWERK (Tofware v3)":
                    return ICPCompanies.GetCompany("TOFWERK");
                case "Nu Instruments (Attom TRA)":
                case "Nu Instruments (NPII TRA)":
                case "Nu Instruments (NPI RUN)":
                    return ICPCompanies.GetCompany("Nu Instruments");
                default:
                    throw new Exception("Unknown format passed for company retrieval.");
            }
        }

        // Get the format from the list of strings naming the file format (reverse of GetName)
        public static DataFileFormats GetFormat(string Name)
        {
            // Inverse of GetName: the strings must be identical to those GetName returns, because
            // CheckFormats requires GetFormat(GetName(f)) to equal f for each checked format.
            // Unlike GetCompany, an unrecognised or differently cased name does not throw but
            // yields Unknown, so code parsing stored or typed text has to test for Unknown itself.
            switch (Name)
            {
                case "Agilent (Mass Hunter CSV Files)":
                    return DataFileFormats.Agilent_MassHunter_v1;
                case "Agilent (Mass Hunter Batch Folder)":
                    return DataFileFormats.Agilent_MassHunterBatch_v1;
                case "Agilent (Chemstation CSV Files)":
                    return DataFileFormats.Agilent_ChemStation_v1;
                case "Perkin Elmer (XL Files)":
                    return DataFileFormats.PerkinElmer_XLFile_v1;
                case "Perkin Elmer (REP File)":
                    return DataFileFormats.PerkinElmer_REPFile_v1;
                case "Perkin Elmer (NetCDF Files)":
                    return DataFileFormats.PerkinElmer_NetCDF_v1;
                case "Thermo Fisher (X-Series II / PlasmaLab 2)":
                    return DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1;
                case "Thermo Fisher (iCAP / QTegra)":
                    return DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1;
                case "Thermo Fisher (iCAP / InstrumentControl)":
                    return DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1;
                case "Thermo Fisher (iCAP TQ / QTegra)":
                    return DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1;
                case "Thermo Fisher (Element TXT)":
                    return DataFileFormats.ThermoFisher_ElementTXT_v1;
                case "Thermo Fisher (Element FIN2)":
                    return DataFileFormats.ThermoFisher_ElementFIN2_v1;
                case "Thermo Fisher (Neptune EXP)":
                    return DataFileFormats.ThermoFisher_Neptune_v1;
                case "Thermo Fisher (Neptune FIN2)":
                    return DataFileFormats.ThermoFisher_NeptuneFIN2_v1;
                case "Analytik Jena (CSV File)":
                    return DataFileFormats.AnalytikJena_CSVFile_v1;
                case "Analytik Jena (PRN File)":
                    return DataFileFormats.AnalytikJena_PRNFile_v1;
                case "TOFWERK (Tofware v2)":
                    return DataFileFormats.TOFWERK_Tofware_v2;
                case "TOFWERK (Tofware v3)":
                    return DataFileFormats.TOFWERK_Tofware_v3;
                case "Nu Instruments (Attom TRA)":
                    return DataFileFormats.NuInstruments_AttomTRA_v1;
                case "Nu Instruments (NPII TRA)":
                    return DataFileFormats.NuInstruments_NP2TRA_v1;
                case "Nu Instruments (NPI RUN)":
                    return DataFileFormats.NuInstruments_NPRUN_v1;
                default:
                    // Also covers the literal "Unknown" that GetName returns in its default case,
                    // so Unknown round-trips back to Unknown.
                    return DataFileFormats.Unknown;
            }
        }

        // Get the textual name of the specified format
        public static string GetName(DataFileFormats Format)
        {
            // These display strings double as lookup keys for GetFormat and for the string
            // overload of GetCompany, so renaming one here means renaming it in both of those
            // switches as well.
            switch (Format)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                    return "Agilent (Mass Hunter CSV Files)";
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                    return "Agilent (Mass Hunter Batch Folder)";
                case DataFileFormats.Agilent_ChemStation_v1:
                    return "Agilent (Chemstation CSV Files)";
                case DataFileFormats.PerkinElmer_XLFile_v1:
                    return "Perkin Elmer (XL Files)";
                case DataFileFormats.PerkinElmer_REPFile_v1:
                    return "Perkin Elmer (REP File)";
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                    return "Perkin Elmer (NetCDF Files)";
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    return "Thermo Fisher (X-Series II / PlasmaLab 2)";
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    return "Thermo Fisher (iCAP / QTegra)";
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                    return "Thermo Fisher (iCAP / InstrumentControl)";
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                    return "Thermo Fisher (iCAP TQ / QTegra)";
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                    return "Thermo Fisher (Element TXT)";
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return "Thermo Fisher (Element FIN2)";
                case DataFileFormats.ThermoFisher_Neptune_v1:
                    return "Thermo Fisher (Neptune EXP)";
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                    return "Thermo Fisher (Neptune FIN2)";
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                    return "Analytik Jena (CSV File)";
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return "Analytik Jena (PRN File)";
                case DataFileFormats.TOFWERK_Tofware_v2:
                    return "TOFWERK (Tofware v2)";
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return "TOFWERK (Tofware v3)";
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    return "Nu Instruments (Attom TRA)";
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                    return "Nu Instruments (NPII TRA)";
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return "Nu Instruments (NPI RUN)";
                default:
                    // Any enum value without its own case gets this string, not only Unknown;
                    // passing it on to GetCompany then throws, while GetFormat turns it back into
                    // Unknown.
                    return "Unknown";
            }
        }

        // Get the file extension that the data file requires
        public static string GetExtension(DataFileFormats Format)
        {
            // Extensions are lower case with no leading dot. Several formats share one extension
            // (csv for most, fin2 for both FIN2 formats), so the extension alone cannot identify a
            // format.
            switch (Format)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                    return "csv";
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                    return "";
                case DataFileFormats.Agilent_ChemStation_v1:
                    return "csv";
                case DataFileFormats.PerkinElmer_XLFile_v1:
                    return "xl";
                case DataFileFormats.PerkinElmer_REPFile_v1:
                    return "rep";
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                    return "nc";
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    return "csv";
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    return "csv";
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                    return "csv";
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                    return "csv";
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                    return "txt";
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return "fin2";
                case DataFileFormats.ThermoFisher_Neptune_v1:
                    return "exp";
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                    return "fin2";
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                    return "csv";
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return "prn";
                case DataFileFormats.TOFWERK_Tofware_v2:
                    return "csv";
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return "csv";
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    return "csv";
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                    return "csv";
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return "run";
                default:
                    // Unlike GetName, Unknown has no case here and throws together with every
                    // other unlisted value.
                    throw new Exception("Unknown format passed for file extension retrieval.");
            }
        }

        // Get the character encoding that the format uses
        public static Encoding GetCharacterEncoding(DataFileFormats Format)                           
        {
            // Each case reads the static CharacterEncoding of the importer class for that format,
            // so the encoding is defined beside the parser and this switch only dispatches to it.
            switch (Format)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                    return Importers.Import_Agilent_MassHunter_v1.CharacterEncoding;
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                    return Importers.Import_Agilent_MassHunterBatch_v1.CharacterEncoding;
                case DataFileFormats.Agilent_ChemStation_v1:
                    return Importers.Import_Agilent_ChemStation_v1.CharacterEncoding;
                case DataFileFormats.PerkinElmer_XLFile_v1:
                    return Importers.Import_PerkinElmer_XLFile_v1.CharacterEncoding;
                case DataFileFormats.PerkinElmer_REPFile_v1:
                    return Importers.Import_PerkinElmer_REPFile_v1.CharacterEncoding;
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                    return Importers.Import_PerkinElmer_NetCDF_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    return Importers.Import_ThermoFisher_XSeriesIIPlasmaLab2_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    return Importers.Import_ThermoFisher_iCAPQtegra_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                    return Importers.Import_ThermoFisher_iCAPInstrumentControl_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                    return Importers.Import_ThermoFisher_iCAPTQQtegra_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                    return Importers.Import_ThermoFisher_ElementTXT_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return Importers.Import_ThermoFisher_ElementFIN2_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_Neptune_v1:
                    return Importers.Import_ThermoFisher_Neptune_v1.CharacterEncoding;
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                    return Importers.Import_ThermoFisher_NeptuneFIN2_v1.CharacterEncoding;
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                    return Importers.Import_AnalytikJena_CSVFile_v1.CharacterEncoding;
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return Importers.Import_AnalytikJena_PRNFile_v1.CharacterEncoding;
                case DataFileFormats.TOFWERK_Tofware_v2:
                    return Importers.Import_TOFWERK_Tofware_v2.CharacterEncoding;
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return Importers.Import_TOFWERK_Tofware_v3.CharacterEncoding;
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    return Importers.Import_NuInstruments_AttomTRA.CharacterEncoding;
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                    return Importers.Import_NuInstruments_NP2TRA.CharacterEncoding;
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return Importers.Import_NuInstruments_NPRUN_v1.CharacterEncoding;
                // Unknown is the only value given a fixed fallback, UTF8, instead of an exception;
                // any other value without a case, such as the two TofWerk values that CheckFormats
                // skips, throws below.
                case DataFileFormats.Unknown:
                    return System.Text.Encoding.UTF8;
                default:
                    throw new Exception("Unknown format passed for character encoding retrieval.");
            }
        }                                                        

        // Get the recommended precision for the instrument timing measurement
        public static int GetTimingPrecision(DataFileFormats Format)                                  
        { return JitterToPrecision(new List<double>{ GetSweepTimeJitter(Format), GetDwellTimeJitter(Format), GetJumpTimeJitter(Format) }.Max()); }

        // Get the recommended precision for the instrument sweep time measurement
        public static int GetSweepTimePrecision(DataFileFormats Format)                              
        { return JitterToPrecision(GetSweepTimeJitter(Format)); }

        // Converts a jitter value to a relative precision
        private static int JitterToPrecision(double Jitter)                                        
        {
            // GetTimingPrecision passes the largest of the sweep, dwell and jump jitters, so the
            // coarsest of the three sets the digit count; GetSweepTimePrecision passes the sweep
            // jitter alone. For TOFWERK the maximum is 0.002 ms, from dwell and jump, over a sweep
            // jitter of 0.001 ms.
            double Precision;

            // Translate jitter to possible precision
            Precision = Math.Ceiling(Math.Log10(Jitter));

            // The digit count is the magnitude of the ceiling of log10 of the jitter, plus one.
            // Example: 0.002 gives log10 about -2.70, ceiling -2, so 3 digits. A jitter of 1 or
            // more gives a non-negative ceiling and 0 digits; so does any jitter above 0.1 and
            // below 1, whose ceiling is negative zero and does not compare below 0. A jitter of 0
            // gives negative infinity, which Convert.ToInt32 cannot convert, so it throws
            // OverflowException.
            if (Precision < 0) // Higher precision available
                return Convert.ToInt32(Math.Abs(Precision)) + 1;
            else // No decimal digits needed
                return 0;
        }

        // Get the sweep start time estimated jitter (in milliseconds)
        public static double GetSweepTimeJitter(DataFileFormats Format)                               
        {
            // Jitters are fixed per format and given in milliseconds. Unknown and any unlisted
            // value throw, so GetTimingPrecision and GetSweepTimePrecision throw for them too. The
            // Nu Instruments formats have the smallest sweep jitter, 0.000001 ms, which yields the
            // most digits from GetSweepTimePrecision.
            switch (Format)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                case DataFileFormats.Agilent_ChemStation_v1:
                case DataFileFormats.PerkinElmer_XLFile_v1:
                case DataFileFormats.PerkinElmer_REPFile_v1:
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                case DataFileFormats.ThermoFisher_Neptune_v1:
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                    return 0.001d;
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return 0.0001d;
                case DataFileFormats.TOFWERK_Tofware_v2:
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return 0.001d;
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return 0.0001d;
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return 0.000001d;
                default:
                    throw new Exception("Unknown format passed for sweep time jitter retrieval.");
            }
        }

        // Get the dwell time start time estimated jitter (in milliseconds)
        public static double GetDwellTimeJitter(DataFileFormats Format)
        {
            // Mostly 0.001 ms, with TOFWERK coarser at 0.002 ms and Attom TRA finer than the other
            // Nu Instruments formats. Because GetTimingPrecision takes the maximum, a coarse dwell
            // jitter can lower the digit count even when the sweep jitter is fine: for NPII TRA
            // the 0.001 ms here outweighs a sweep jitter of 0.000001 ms.
            switch (Format)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                case DataFileFormats.Agilent_ChemStation_v1:
                case DataFileFormats.PerkinElmer_XLFile_v1:
                case DataFileFormats.PerkinElmer_REPFile_v1:
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                case DataFileFormats.ThermoFisher_Neptune_v1:
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return 0.001d;
                case DataFileFormats.TOFWERK_Tofware_v2:
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return 0.002d;
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return 0.0001d;
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    return 0.000001d;
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return 0.001d;
                default:
                    throw new Exception("Unknown format passed for dwell time jitter retrieval.");
            }
        }

        // Get the jump time start time estimated jitter (in milliseconds)
        public static double GetJumpTimeJitter(DataFileFormats Format)
        {
            // Same grouping as the dwell table, except that the Agilent, Perkin Elmer, Analytik
            // Jena and all non-Element Thermo Fisher formats use 0.000001 ms here, so for them the
            // dwell jitter, not this one, decides the maximum taken in GetTimingPrecision.
            switch (Format)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                case DataFileFormats.Agilent_ChemStation_v1:
                case DataFileFormats.PerkinElmer_XLFile_v1:
                case DataFileFormats.PerkinElmer_REPFile_v1:
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                case DataFileFormats.ThermoFisher_Neptune_v1:
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return 0.000001d;
                case DataFileFormats.TOFWERK_Tofware_v2:
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return 0.002d;
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return 0.0001d;
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    return 0.000001d;
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return 0.001d;
                default:
                    throw new Exception("Unknown format passed for jump time jitter retrieval.");
            }
        }

        // Check that this class and ICPCompanies are self-consistent
        public static void CheckFormats()                             
        {

            // The enum values are read once, but Cast returns a lazy sequence, so the Contains
            // call in the company loop below enumerates it again for each company format it tests.
            IEnumerable<DataFileFormats> AllFormats;

            // Iterate through all data file formats
            AllFormats = Enum.GetValues(typeof(DataFileFormats)).Cast<DataFileFormats>();
            // Each checked format must belong to the company that GetCompany names for it and must
            // survive a round trip through GetName and GetFormat; the first failure throws, so
            // later formats are not checked.
            foreach (DataFileFormats Format in AllFormats)
            {
                // Unknown and the two TofWerk values below appear in no company list and have no
                // display string of their own, so they would fail both checks; skipping them
                // limits the checks to formats that have their own cases in the name and company
                // switches.
                if (Format == DataFileFormats.Unknown)
                    continue;
                if (Format == DataFileFormats.TofWerk_TofWare207_v1)
                    continue;
                if (Format == DataFileFormats.TofWerk_TofWare_v1)
                    continue;

                // Check that companies and GetCompany are consistent
                if (!GetCompany(Format).FileFormats.Contains(Format))
                    throw new Exception("Programming Error: Formats are not self-consistent, check all methods in class DataFileFormatsHelper.");

                // Check that GetFormat and GetName are self-consistent
                if (GetFormat(GetName(Format)) != Format)
                    throw new Exception("Programming Error: Formats are not self-consistent, check all methods in class DataFileFormatsHelper.");
            }

            // Check that all ICP companies in Data File Formats helper are self-consistent
            //   Also check that all companies referenced in ICPcompanies' ICP company lists are in the data file formats enumeration
            foreach (ICPCompany Company in ICPCompanies.CompanyList)
            {

                // These checks read the instances held in ICPCompanies.CompanyList, so running
                // this method also forces that list to be built.
                if (Company.Icon16 == null)
                    throw new Exception("Programming Error: ICP company icon is null, check all properties and methods in class ICPCompanies.");
                if (Company.Icon32 == null)
                    throw new Exception("Programming Error: ICP company icon is null, check all properties and methods in class ICPCompanies.");
                if (Company.Icon64 == null)
                    throw new Exception("Programming Error: ICP company icon is null, check all properties and methods in class ICPCompanies.");

                // Check that companies' names are not null, and that the company's name returns the self company
                if (string.IsNullOrEmpty(Company.Name))
                    throw new Exception("Programming Error: ICP company name is null, check all properties and methods in class ICPCompanies.");
                // ICPCompany does not overload equality, so this is a reference comparison; it
                // fails when an earlier company in the list has the same name, because GetCompany
                // returns the first match.
                if ((ICPCompanies.GetCompany(Company.Name) != Company))
                    throw new Exception("Programming Error: ICP company name lookup failed, check all properties and methods in class ICPCompanies.");

                // Check that formats of the industrial ICP companies are self-consistent
                foreach (DataFileFormats Format in Company.FileFormats)
                {
                    // Catches a company format that is not a defined enum value, such as an
                    // integer cast into the enum; the first loop is what requires each checked
                    // format to sit in its own company's list.
                    if (!AllFormats.Contains(Format))
                        throw new Exception("Programming Error: ICP company data file format not in format list, check all properties and methods in classes ICPCompanies and DataFileFormatsHelper.");
                }
            }

        }

    }
}
