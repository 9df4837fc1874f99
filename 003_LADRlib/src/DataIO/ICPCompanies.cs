/*
 * Builds, on first use, the fixed list of instrument manufacturers with their names, logo bitmaps,
 * supported data file formats and default format, and looks companies up by exact name.
 * DataFileFormatsHelper maps each format's display string to one of these names, and its
 * CheckFormats method verifies that each company's FileFormats list agrees with that mapping. The
 * cached list is the one instance handed to every caller, so a change made to it or to a company
 * in it is seen by all later lookups.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;

namespace LADRlib.DataIO
{

    // Class to manage ICP companies
    public static class ICPCompanies
    {

        // ICP company list backing field
        private static List<ICPCompany> _CompanyList = null;
        
        // Get an ICP company by its name
        public static ICPCompany GetCompany(string Name)
        {
            // Linear scan with an exact, case-sensitive comparison; the first match wins, so a
            // duplicate name would hide the later entry. Reading CompanyList here builds the list
            // if needed, and a missing name throws instead of returning null.
            foreach (ICPCompany Company in CompanyList)
            {
                if (Company.Name == Name)
                    return Company;
            }
            throw new Exception("Unable to find ICP company called \"" + Name + "\" in list of companies.");
        }

        // Create a list of currently-supported ICP companies
        public static List<ICPCompany> CompanyList
        {
            get
            {
                // Built once: later reads return this same list object, not a copy.
                if (_CompanyList != null)
                    return _CompanyList;

                _CompanyList = new List<ICPCompany>();
                ICPCompany NewCompany;

                // Load Agilent default settings
                NewCompany = new ICPCompany();
                NewCompany.Name = "Agilent";
                NewCompany.Icon16 = ICPCompanyData.ICPCompanyAgilent16;
                NewCompany.Icon32 = ICPCompanyData.ICPCompanyAgilent32;
                NewCompany.Icon64 = ICPCompanyData.ICPCompanyAgilent64;
                // The order of Add calls fixes each format's index in FileFormats, which
                // DefaultFormatIndex reports; ChemStation is added first at index 0, so the
                // MassHunter default below gives index 1.
                NewCompany.FileFormats.Add(DataFileFormats.Agilent_ChemStation_v1);
                NewCompany.FileFormats.Add(DataFileFormats.Agilent_MassHunter_v1);
                NewCompany.FileFormats.Add(DataFileFormats.Agilent_MassHunterBatch_v1);
                NewCompany.DefaultFileFormat = DataFileFormats.Agilent_MassHunter_v1;
                _CompanyList.Add(NewCompany);
                
                // Load Perkin Elmer default settings
                NewCompany = new ICPCompany();
                NewCompany.Name = "Perkin Elmer";
                NewCompany.Icon16 = ICPCompanyData.ICPCompanyPerkinElmer16;
                NewCompany.Icon32 = ICPCompanyData.ICPCompanyPerkinElmer32;
                NewCompany.Icon64 = ICPCompanyData.ICPCompanyPerkinElmer64;
                NewCompany.FileFormats.Add(DataFileFormats.PerkinElmer_XLFile_v1);
                NewCompany.FileFormats.Add(DataFileFormats.PerkinElmer_REPFile_v1);
                NewCompany.FileFormats.Add(DataFileFormats.PerkinElmer_NetCDF_v1);
                NewCompany.DefaultFileFormat = DataFileFormats.PerkinElmer_REPFile_v1;
                _CompanyList.Add(NewCompany);
                
                // Load Thermo Fisher default settings
                NewCompany = new ICPCompany();
                NewCompany.Name = "Thermo Fisher";
                NewCompany.Icon16 = ICPCompanyData.ICPCompanyThermoFisher16;
                NewCompany.Icon32 = ICPCompanyData.ICPCompanyThermoFisher32;
                NewCompany.Icon64 = ICPCompanyData.ICPCompanyThermoFisher64;
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_XSeriesII_PlasmaLab2_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_iCAP_InstrumentControl_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_iCAPTQ_Qtegra_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_ElementTXT_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_ElementFIN2_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_Neptune_v1);
                NewCompany.FileFormats.Add(DataFileFormats.ThermoFisher_NeptuneFIN2_v1);
                // iCAPQ QTegra was added second, so DefaultFormatIndex is 1 for this company.
                NewCompany.DefaultFileFormat = DataFileFormats.ThermoFisher_iCAPQ_Qtegra_v1;
                _CompanyList.Add(NewCompany);
                
                // Load Analytik Jena default settings
                NewCompany = new ICPCompany();
                NewCompany.Name = "Analytik Jena";
                NewCompany.Icon16 = ICPCompanyData.ICPCompanyAnalytikJena16;
                NewCompany.Icon32 = ICPCompanyData.ICPCompanyAnalytikJena32;
                NewCompany.Icon64 = ICPCompanyData.ICPCompanyAnalytikJena64;
                NewCompany.FileFormats.Add(DataFileFormats.AnalytikJena_CSVFile_v1);
                NewCompany.FileFormats.Add(DataFileFormats.AnalytikJena_PRNFile_v1);
                NewCompany.DefaultFileFormat = DataFileFormats.AnalytikJena_CSVFile_v1;
                _CompanyList.Add(NewCompany);
                
                // Load TOFWERK settings
                NewCompany = new ICPCompany();
                NewCompany.Name = "TOFWERK";
                NewCompany.Icon16 = ICPCompanyData.ICPCompanyTofWerk16;
                NewCompany.Icon32 = ICPCompanyData.ICPCompanyTofWerk32;
                NewCompany.Icon64 = ICPCompanyData.ICPCompanyTofWerk64;
                NewCompany.FileFormats.Add(DataFileFormats.TOFWERK_Tofware_v2);
                NewCompany.FileFormats.Add(DataFileFormats.TOFWERK_Tofware_v3);
                NewCompany.DefaultFileFormat = DataFileFormats.TOFWERK_Tofware_v3;
                _CompanyList.Add(NewCompany);
                
                // Load Nu Instruments default settings
                NewCompany = new ICPCompany();
                NewCompany.Name = "Nu Instruments";
                NewCompany.Icon16 = ICPCompanyData.ICPCompanyNu16;
                NewCompany.Icon32 = ICPCompanyData.ICPCompanyNu32;
                NewCompany.Icon64 = ICPCompanyData.ICPCompanyNu64;
                NewCompany.FileFormats.Add(DataFileFormats.NuInstruments_AttomTRA_v1);
                NewCompany.FileFormats.Add(DataFileFormats.NuInstruments_NP2TRA_v1);
                NewCompany.FileFormats.Add(DataFileFormats.NuInstruments_NPRUN_v1);
                // Attom TRA was added first, so DefaultFormatIndex is 0 for this company.
                NewCompany.DefaultFileFormat = DataFileFormats.NuInstruments_AttomTRA_v1;
                _CompanyList.Add(NewCompany);

                return _CompanyList;
            }
        }
    }

    // ICP company
    [Serializable]
    public class ICPCompany
    {
        public string Name;                // Name of company
        public string Website;             // Company's website.
        public Bitmap Icon16;              // Logo (16x16)
        public Bitmap Icon32;              // Logo (32x32)
        public Bitmap Icon64;              // Logo (64x64)
        public List<DataFileFormats> FileFormats;  // List of data file formats associated with this ICP company.
        public DataFileFormats DefaultFileFormat;  // Default data file format for this company (can be "Unknown" if not existing in FileFormats list).
        /// <summary>
        /// Excluded from XML serialization because the value is derived from FileFormats and
        /// DefaultFileFormat.
        /// </summary>
        [XmlIgnore]
        public int DefaultFormatIndex      // Index of the Default File Format (if exists in FileFormats list), or -1 if not.
        {
            get
            {
                // Unknown returns -1 without searching; otherwise IndexOf gives the first
                // position, and a default that was never added to FileFormats also yields -1, so
                // -1 means no default in the list.
                if (DefaultFileFormat == DataFileFormats.Unknown)
                    return -1;
                if (FileFormats.Contains(DefaultFileFormat))
                    return FileFormats.IndexOf(DefaultFileFormat);
                return -1;
            }
        }
        [XmlIgnore]
        public string IMAGEKEY
        {
            // Upper-cases with the invariant culture and keeps spaces, so "Perkin Elmer" gives
            // "IMAGE_KEY_PERKIN ELMER"; a null Name throws NullReferenceException here.
            get
            { return "IMAGE_KEY_" + Name.ToUpperInvariant(); }
        }
        public ICPCompany()
        {
            // FileFormats starts as an empty list so CompanyList can Add to it directly, and
            // DefaultFileFormat starts as Unknown so DefaultFormatIndex returns -1 until a default
            // is set.
            FileFormats = new List<DataFileFormats>();
            DefaultFileFormat = DataFileFormats.Unknown;
        }
    }
   
}
