/*
 * Maps one project folder onto fixed subfolders for source, data and results plus a project.xml
 * file, and builds the file paths used inside them. Index numbers become twelve-digit zero-padded
 * file names, and mass entries become CSV file names in the data folder. Check, CheckOrCreate and
 * the Reset methods verify, create or wipe that tree, and report failure through a bool and an
 * error message instead of throwing. The path helpers only build strings and do not check that
 * anything exists.
 */
using System;
using System.IO;

using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.DataIO.Importers;


namespace LADRlib
{
    public class DIRHY1Layout
    {

        
        /// <summary>
        /// Root folder of the layout; every other path is combined from it when read, so changing
        /// it redirects all later paths.
        /// </summary>
        public string Base;
        public string BaseFor7zip
        {
            get
            {
                // Trailing separators are trimmed first so exactly one separator precedes the
                // wildcard, e.g. a Base of C:\proj\ on Windows yields C:\proj\*.
                return Base.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "*";
            }
        }

        public DIRHY1Layout(string _Base)
        {
            Base = _Base;
        }

        public string SourceFiles
        {
            get { return Path.Combine(Base, "src"); }
        }


        public string DataFiles
        {
            get { return Path.Combine(Base, "dat"); }
        }

        public string ResultsFiles
        {
            get { return Path.Combine(Base, "res"); }
        }

        public string ProjectXML
        {
            get { return Path.Combine(Base, "project.xml"); }
        }

        

        /// <summary>
        /// Reverses MakeIndexFileName: leading zeros are stripped before parsing, so 000000000042
        /// gives 42. A name of only zeros, an empty name or text that Misc.Parsing.TryParseInt
        /// rejects all give 0, so 0 also stands for an unparseable name.
        /// </summary>
        public int ParseIndexFileName(string Name)
        {
            string n = Name.TrimStart(new char[] { '0' });
            if(String.IsNullOrEmpty(n))
            {
                return 0;
            }
            int R;
            if(Misc.Parsing.TryParseInt(n, out R))
            {
                return R;
            }
            return 0;
        }

        /// <summary>
        /// A non-negative int has at most ten digits, so such names are always exactly twelve
        /// characters and sort in numeric order, e.g. 42 becomes 000000000042.
        /// </summary>
        public string MakeIndexFileName(int Index)
        {
            return Index.ToString().PadLeft(12, '0');
        }

        /// <summary>
        /// Results files carry a .csv extension while source files from SrcDataFile carry none,
        /// though both use the same index name.
        /// </summary>
        public string ResultsDataFile(int IndexCounter)
        {
                return Path.Combine(ResultsFiles, MakeIndexFileName(IndexCounter) + ".csv" );
        }

        public string SrcDataFile(int IndexCounter)
        {
            return Path.Combine(SourceFiles, MakeIndexFileName(IndexCounter));
        }

        /// <summary>
        /// The file name comes from HeaderImporter.ToHeaderString in StandardElementMass format,
        /// the same format GetMasses uses when reading names back.
        /// </summary>
        public string MassDataFile(Isotope aMass)
        {
            string aMassTitle = HeaderImporter.ToHeaderString(aMass, HeaderImporterTypes.StandardElementMass);
            return Path.Combine(DataFiles, aMassTitle + ".csv");
        }


        /// <summary>
        /// Every file in the data folder is read as a mass, whatever its extension; the name
        /// without extension goes to HeaderImporter.Process. On any exception the method returns
        /// false and MassList keeps only the entries added before the failure.
        /// </summary>
        public bool GetMasses(out List<Isotope> MassList, out string ErrorMessage)
        {
            MassList = new List<Isotope>();
            try
            {
                string[] CSV_files = Directory.GetFiles(DataFiles);
                foreach (string f in CSV_files)
                {
                    string sub = Path.GetFileNameWithoutExtension(f);
                    Isotope n = HeaderImporter.Process(sub, HeaderImporterTypes.StandardElementMass);
                    MassList.Add(n);
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the results folder with all its contents and recreates it empty; CreateDirectory
        /// also recreates a missing Base.
        /// </summary>
        public bool ResetRes(out string ErrorMessage)
        {
            try
            {
                if (Directory.Exists(ResultsFiles))
                {
                    Directory.Delete(ResultsFiles, true);
                }
                Directory.CreateDirectory(ResultsFiles);
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Wipes the source folder the same way ResetRes wipes results, leaving it empty.
        /// </summary>
        public bool ResetSrc(out string ErrorMessage)
        {
            try
            {
                if (Directory.Exists(SourceFiles))
                {
                    Directory.Delete(SourceFiles, true);
                }
                Directory.CreateDirectory(SourceFiles);
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Checks in a fixed order and stops at the first missing item, so only one problem is
        /// reported per call. It also needs project.xml, which CheckOrCreate never creates, so
        /// Check can still fail after CheckOrCreate succeeds.
        /// </summary>
        public bool Check(out string ErrorMessage)
        {
            try
            {
                if (!Directory.Exists(Base))
                {
                    throw new Exception("No base folder.");
                }
                if (!Directory.Exists(SourceFiles))
                {
                    throw new Exception("No source data folder.");
                }
                if (!Directory.Exists(DataFiles))
                {
                    throw new Exception("No data folder.");
                }
                if (!Directory.Exists(ResultsFiles))
                {
                    throw new Exception("No resources folder.");
                }
                if (!File.Exists(ProjectXML))
                {
                    throw new Exception("No project XML file.");
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Creates only the missing folders and leaves existing contents untouched.
        /// </summary>
        public bool CheckOrCreate(out string ErrorMessage)
        {
            try
            {
                if(!Directory.Exists(Base))
                {
                    Directory.CreateDirectory(Base);
                }
                if (!Directory.Exists(SourceFiles))
                {
                    Directory.CreateDirectory(SourceFiles);
                }
                if (!Directory.Exists(DataFiles))
                {
                    Directory.CreateDirectory(DataFiles);
                }
                if (!Directory.Exists(ResultsFiles))
                {
                    Directory.CreateDirectory(ResultsFiles);
                }
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the whole base tree, then rebuilds the empty folders through CheckOrCreate. If
        /// Base does not exist, Directory.Delete throws and the method returns false without
        /// creating anything.
        /// </summary>
        public bool Reset(out string ErrorMessage)
        {
            try
            {
                Directory.Delete(Base, true);
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
            return CheckOrCreate(out ErrorMessage);
        }

    }




}
