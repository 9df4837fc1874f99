using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LADRlib.Data;
using LADRlib.DataIO.Importers;

namespace LADRlib.DataIO
{
    /// <summary>
    /// Maps each data file format to its importer and to the properties of the instrument behind it.
    /// </summary>
    public static class Import
    {
        /// <summary>
        /// Separates the files that make up one Agilent batch entry inside a DataFile's contents
        /// (the group separator, which text and XML files do not hold).
        /// </summary>
        private const byte PartSeparator = 0x1D;

        /// <summary>
        /// Runs the importer of the file's ExpectedFormat.
        /// </summary>
        public static bool ParseToTemplates(DataFile DataFileObject, out List<FileTemplate> Templates, out string ErrorMessage)
        {
            switch (DataFileObject.ExpectedFormat)
            {
                case DataFileFormats.Agilent_MassHunter_v1:
                    return Import_Agilent_MassHunter_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.Agilent_MassHunterBatch_v1:
                    return Import_Agilent_MassHunterBatch_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.Agilent_ChemStation_v1:
                    return Import_Agilent_ChemStation_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.PerkinElmer_XLFile_v1:
                    return Import_PerkinElmer_XLFile_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.PerkinElmer_REPFile_v1:
                    return Import_PerkinElmer_REPFile_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.PerkinElmer_NetCDF_v1:
                    return Import_PerkinElmer_NetCDF_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1:
                    return Import_ThermoFisher_XSeriesIIPlasmaLab2_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1:
                    return Import_ThermoFisher_iCAPQtegra_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1:
                    return Import_ThermoFisher_iCAPInstrumentControl_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1:
                    return Import_ThermoFisher_iCAPTQQtegra_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_ElementTXT_v1:
                    return Import_ThermoFisher_ElementTXT_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_ElementFIN2_v1:
                    return Import_ThermoFisher_ElementFIN2_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_Neptune_v1:
                    return Import_ThermoFisher_Neptune_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                    return Import_ThermoFisher_NeptuneFIN2_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.AnalytikJena_CSVFile_v1:
                    return Import_AnalytikJena_CSVFile_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.AnalytikJena_PRNFile_v1:
                    return Import_AnalytikJena_PRNFile_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.TOFWERK_Tofware_v2:
                    return Import_TOFWERK_Tofware_v2.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.TOFWERK_Tofware_v3:
                    return Import_TOFWERK_Tofware_v3.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.NuInstruments_AttomTRA_v1:
                    return Import_NuInstruments_AttomTRA.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                    return Import_NuInstruments_NP2TRA.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return Import_NuInstruments_NPRUN_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage);
                default:
                    Templates = null;
                    ErrorMessage = "No importer for the data file format \"" + DataFileObject.ExpectedFormat.ToString() + "\".";
                    return false;
            }
        }

        /// <summary>
        /// True for instruments that measure all masses at once (time-of-flight and multi-collector
        /// instruments), so every mass of a sweep shares one time point and no jump times apply.
        /// </summary>
        public static bool SimultaneousData(DataFileFormats Format)
        {
            switch (Format)
            {
                case DataFileFormats.TOFWERK_Tofware_v2:
                case DataFileFormats.TOFWERK_Tofware_v3:
                case DataFileFormats.TofWerk_TofWare_v1:
                case DataFileFormats.TofWerk_TofWare207_v1:
                case DataFileFormats.ThermoFisher_Neptune_v1:
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                case DataFileFormats.NuInstruments_NPRUN_v1:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The uncertainty model of a format's readings where the file gives none per mass: ion
        /// counting follows Poisson statistics; the Faraday readings of multi-collector instruments
        /// have no assumed model.
        /// </summary>
        public static DataPointUncertaintyType UncertaintyType(DataFileFormats Format)
        {
            switch (Format)
            {
                case DataFileFormats.ThermoFisher_Neptune_v1:
                case DataFileFormats.ThermoFisher_NeptuneFIN2_v1:
                case DataFileFormats.NuInstruments_NP2TRA_v1:
                case DataFileFormats.NuInstruments_NPRUN_v1:
                case DataFileFormats.Unknown:
                    return DataPointUncertaintyType.Unknown;
                default:
                    return DataPointUncertaintyType.Poisson;
            }
        }

        /// <summary>
        /// Reads a data file from disk. An Agilent batch entry is its CSV file joined with the
        /// AcqMethod.xml and Contents.xml found in the same ".d" folder, in that order.
        /// </summary>
        public static byte[] ReadDataFile(string Filename, DataFileFormats Format)
        {
            if (Format != DataFileFormats.Agilent_MassHunterBatch_v1)
            {
                return File.ReadAllBytes(Filename);
            }
            string Folder = Path.GetDirectoryName(Path.GetFullPath(Filename));
            List<byte> Joined = new List<byte>(File.ReadAllBytes(Filename));
            foreach (string SupportFile in new[] { "AcqMethod.xml", "Contents.xml" })
            {
                string Found = Directory.GetFiles(Folder, SupportFile, SearchOption.AllDirectories).OrderBy(f => f.Length).FirstOrDefault();
                if (Found == null)
                {
                    throw new FileNotFoundException("Missing " + SupportFile + " in the batch folder \"" + Folder + "\".");
                }
                Joined.Add(PartSeparator);
                Joined.AddRange(File.ReadAllBytes(Found));
            }
            return Joined.ToArray();
        }

        /// <summary>
        /// Splits the contents made by ReadDataFile back into the files they were joined from.
        /// </summary>
        public static List<byte[]> SplitDataFiles(byte[] Contents)
        {
            List<byte[]> Parts = new List<byte[]>();
            int Start = 0;
            for (int i = 0; i <= Contents.Length; i++)
            {
                if (i == Contents.Length || Contents[i] == PartSeparator)
                {
                    byte[] Part = new byte[i - Start];
                    Array.Copy(Contents, Start, Part, 0, Part.Length);
                    Parts.Add(Part);
                    Start = i + 1;
                }
            }
            if (Parts.Count < 3)
            {
                throw new Exception("The data file does not hold the CSV, AcqMethod.xml and Contents.xml of an Agilent batch entry.");
            }
            return Parts;
        }

        /// <summary>
        /// Drops the sections of a Tofware v3 export that loading does not need (those not starting
        /// with one of Import_TOFWERK_Tofware_v3.AbridgedSections_TOF). Sections are separated by
        /// blank lines. Other formats are returned unchanged.
        /// </summary>
        public static byte[] AbridgeDataFile(byte[] Contents, DataFileFormats Format)
        {
            if (Format != DataFileFormats.TOFWERK_Tofware_v3) { return Contents; }
            Encoding FileEncoding = Import_TOFWERK_Tofware_v3.CharacterEncoding;
            string[] Lines = FileEncoding.GetString(Contents).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            StringBuilder Kept = new StringBuilder();
            bool Keep = false;
            bool InSection = false;
            foreach (string Line in Lines)
            {
                if (Line.Trim().Length <= 0)
                {
                    if (Keep && InSection) { Kept.Append("\r\n"); }
                    InSection = false;
                    continue;
                }
                if (!InSection)
                {
                    Keep = Import_TOFWERK_Tofware_v3.AbridgedSections_TOF.Any(s => Line.Trim().StartsWith(s));
                    InSection = true;
                }
                if (Keep) { Kept.Append(Line).Append("\r\n"); }
            }
            return FileEncoding.GetBytes(Kept.ToString());
        }
    }
}
