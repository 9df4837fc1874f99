using System.Collections.Generic;
using System.Text;
using LADRlib.DataIO;
using LADRlib.Misc;
using LADRlib.Util;
using LADRlib.Chem;

namespace LADRlib.DataIO.Importers
{
    /// <summary>
    /// Data importer class for handling Agilent 7900 MassHunter data files. These file types are CSV text type
    /// </summary>
    public class Import_Agilent_MassHunter_v1
    {

        /// <summary>
        /// Default timestamp format for Australian-English system time when opening a datafile. When a system uses
        /// both US and Australian time formats, this is critical.
        /// </summary>
        public static string TimestampFormat_AU_en = "d/MM/yyyy h:mm:ss tt";
        /// <summary>
        /// Default timestamp format for US-English system time.
        /// </summary>
        public static string TimestampFormat_US_en = "M/d/yyyy h:mm:ss tt";

        /// <summary>
        /// Character encoding to use when reading files. Default is ASCII (smallest number of bytes per character)
        /// </summary>
        public static System.Text.Encoding CharacterEncoding = Import_Agilent_ChemStation_v1.CharacterEncoding;

        /// <summary>
        /// Timing is taken entirely from the ChemStation importer.
        /// </summary>
        public static bool InitTimingTemplate(TimingTemplate Template, FileTemplate FileTemplate, double SettlingTime_ms) {

            return Import_Agilent_ChemStation_v1.InitTimingTemplate(Template, FileTemplate, SettlingTime_ms);
        
        }

        /// <summary>
        /// Parses a file to a list of templates.
        /// </summary>
        /// <param name="DataFileObject"></param>
        /// <param name="Templates"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public static bool ParseToTemplates(DataFile DataFileObject,
                                             out List<FileTemplate> Templates,
                                             out string ErrorMessage) {

            // The ChemStation and Mass Hunter v1 filetypes are very similar, except for the header type labels use, so I
            // call that importer and then make a few changes.
            if (!Import_Agilent_ChemStation_v1.ParseToTemplates(DataFileObject, out Templates, out ErrorMessage)) {
                return false;
            }

            foreach (FileTemplate t in Templates) {
                t.SourceFormat = DataFileFormats.Agilent_MassHunter_v1;
            }

            return true;

        }

    }

}
