using LADRlib.Chem;
using LADRlib.DataIO.Importers;
using System;
using System.IO;
using System.Dynamic;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows.Forms;


using System.Globalization;
using System.Windows.Forms.VisualStyles;
using LADRlib;

namespace LADRlib
{
    public static class VersionNumber
    {
        public const string BuildDateFile = "BuildDate.txt";


        public const string CopyRightYear = "2021";
#if DEBUG
        public const bool DEVEL_BUILD = false; // Should also be false for Demo Build
#else
        public const bool DEVEL_BUILD = false;
#endif

        public const string VersionNum = "1.1.07";

        public static string GetMajorVersionNum()
        {
            string[] V1 = VersionNum.Split(new char[] { '.' });
            if(V1.Length >= 2)
            {
                return V1[0] + "." + V1[1];
            }
            else
            {
                return VersionNum;
            }
        }

        public static DateTime GetBuildDateValue()
        {
            DateTime DefaultDateTime = new DateTime(2019, 07, 01);
            try
            {
                string A1 = GetBuildDate();
                DateTime R1;
                bool B1 = DateTime.TryParseExact(A1, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out R1);
                if(!B1)
                {
                    return DefaultDateTime;
                }
                if(R1 < DefaultDateTime)
                {
                    R1 = DefaultDateTime; // Give a little leeway
                }
                return R1;
            }
            catch
            {
                return DefaultDateTime;
            }
        }

        public static string GetBuildDate()
        {
            if (File.Exists(VersionNumber.BuildDateFile))
            {
                try
                {
                   string[] V1 = File.ReadAllLines(VersionNumber.BuildDateFile)[0].Trim().Split(new string[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                    if(V1.Length <= -1)
                    {
                        return "Empty";
                    }
                   return V1[0];
                }
                catch
                {
                    return "Error reading file BuildDate.txt";
                }
            }
            else
            {
                return "BuildDate.txt Not Found";
            }
        }

        public static string GetBuildDateFullStamp()
        {
            string V1;
            if (File.Exists(VersionNumber.BuildDateFile))
            {
                try
                {
                    string buildDate = File.ReadAllLines(VersionNumber.BuildDateFile)[0];
                    V1 = buildDate.Replace("_", " ").Trim();
                }
                catch
                {
                    V1 = "Error reading file BuildDate.txt";
                }
            }
            else
            {
                return "BuildDate.txt Not Found";
            }
            return V1;
        }

    }

}
