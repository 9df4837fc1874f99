/*
 * Locates the program's PDF manual and default profile under a "support" folder beside the
 * executable, and opens the manual at a given page in a PDF viewer. ShowPDF picks the viewer
 * through the string FindExecutable overload. That overload prefers a bundled SumatraPDF unless
 * the system config asks for the system viewer, and otherwise asks shell32 for the program
 * associated with the file. GetPDFArgs then sorts that viewer into a family by substrings of its
 * path and builds that family's command line for jumping to a page. The manual path is kept in a
 * static field once a matching file is found, so later calls skip the folder scan.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using LADRlib;

namespace LorsaNor.Help
{
    public static class Help
    {
        /// <summary>
        /// Viewer families that need different page-jump argument syntax; GetPDFArgs maps each
        /// family to a command line.
        /// </summary>
        enum PDFApplication
        {
            AdobeAcrobat,
            Sumatra,
            Foxit,
            Nitro,
            MozillaFirefox,
            Chrome,
            Unknown,
            NotChecked
        }

        /// <summary>
        /// The shell32 call writes the associated program's path into lpResult; the string overload
        /// below reads only that buffer and does not inspect the int result.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern int FindExecutable(string lpFile, string lpDirectory, [Out] StringBuilder lpResult);


        /// <summary>
        /// Returns the page number of the specified help chapter within the manual.
        /// </summary>
        public static int GetPageNumber(HelpChapter Chapter)
        {
            // Page numbers are fixed offsets into the manual; any chapter not listed returns -1,
            // which GetPDFArgs turns into page 1.
            switch (Chapter)
            {
                case HelpChapter.GettingStarted: return 17;
                case HelpChapter.FileLoading: return 49;
                case HelpChapter.LogBook: return 60;
                case HelpChapter.QuantSetups: return 84;
                case HelpChapter.LaserTimes: return 110;
                case HelpChapter.AnalysisLog: return 121;
                case HelpChapter.InternalStandards: return 127;
                case HelpChapter.GasBlanks: return 132;
                case HelpChapter.Calibrations: return 144;
                case HelpChapter.AnalysisLogReview: return 160;
                case HelpChapter.AAS: return 165;
                case HelpChapter.AASWizard: return 167;
                case HelpChapter.Results: return 170;
                default: return -1;
            }
        }

        /// <summary>
        /// Stays empty until GetFilePath_Manual finds a matching file; when only the fallback path
        /// is returned, it stays empty and the next call scans again.
        /// </summary>
        static string CurrentManual = "";

        /// <summary>
        /// Gets the full path to the support folder located within the folder where the current executable is.
        /// </summary>
        static string GetSupportPath()
        {
            string startup_path = Path.GetDirectoryName(Application.ExecutablePath);
            return Path.Combine(startup_path, "support");
        }

        /// <summary>
        /// Gets the full path to the help folder located within the support folder.
        /// </summary>
        static string GetHelpPath()
        {

            return Path.Combine(GetSupportPath(), "help");

        }


        /// <summary>
        /// Returns the full path to the manual.
        /// </summary>
        public static string GetFilePath_Manual()
        {
            if (!String.IsNullOrEmpty(CurrentManual))
            {
                return CurrentManual;
            }
          
            // Any I/O error, such as a missing help folder, is swallowed so the method still
            // returns a path.
            try
            {
                foreach (string p in Directory.GetFiles(GetHelpPath()))
                {
                    // The match ignores case, so "User_Manual.PDF" qualifies; the first match in
                    // Directory.GetFiles order wins.
                    if (Path.GetFileName(p).ToLowerInvariant().Contains("manual") && Path.GetExtension(p).ToLowerInvariant() == ".pdf")
                    {
                        CurrentManual = p;
                        return p;
                    }
                }
            }
            catch 
            { 
            }

            // This fallback may not exist on disk; ShowPDF checks for the file and logs an error
            // instead of launching.
            return Path.Combine(GetHelpPath(), "manual.pdf");

        }

        /// <summary>
        /// Returns the path to the default profile file.
        /// </summary>
        public static string GetFilePath_DefaultProfile()
        {
            return Path.Combine(GetSupportPath(), "default_profile.pfl");
        }

        /// <summary>
        /// Shows the specified PDF file on the specified page.
        /// </summary>
        public static void ShowPDF(string TargetFile, int PageNumber)
        {
            if (!File.Exists(TargetFile))
            {
                LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Unable to locate PDF document: \"" + TargetFile + "\"");
                return;
            }
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo();
            // This calls the private string overload, not the shell32 import, because the argument
            // count differs.
            p.StartInfo.FileName = FindExecutable(TargetFile);
            if (String.IsNullOrEmpty(p.StartInfo.FileName))
            {
                LADRlibSystem.AddToSystemLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Unable to find an application to open PDF document: \"" + TargetFile + "\"");
                return;
            }
            // GetPDFArgs resolves the viewer again through GetPDFApp, which repeats the
            // FindExecutable lookup.
            p.StartInfo.Arguments = GetPDFArgs(TargetFile, PageNumber);
            
            p.Start();
        }



        /// <summary>
        /// Produces an argument string that will display the desired PDF on the specified page.
        /// </summary>
        public static string GetPDFArgs(string TargetFile, int PageNum)
        {
            string Page = "";
            // Zero, negative values such as -1 from GetPageNumber, and 1 all yield "1"; 84 yields
            // "84".
            if(PageNum > 1)
            {
                Page = PageNum.ToString();
            }
            else
            {
                Page = "1";
            }
            // Adobe, Foxit, Nitro and Unknown share the "/A page=N" form. Firefox gets only the
            // file, with no page. Any other value gives an empty argument string.
            switch (GetPDFApp(TargetFile))
            {
                case PDFApplication.AdobeAcrobat: return "/A \"page=" + Page + "\" \"" + TargetFile + "\"";
                case PDFApplication.Sumatra: return "\"" + TargetFile + "\" -reuse-instance -page " + Page;
                case PDFApplication.Foxit: return "/A \"page=" + Page + "\" \"" + TargetFile + "\"";
                // Chrome opens the file in app mode with a "#page=N" fragment appended to the
                // path.
                case PDFApplication.Chrome: return "--app=\"" + TargetFile + "#page=" + Page + "\"";
                case PDFApplication.MozillaFirefox: return "-url \"" + TargetFile + "\"";
                case PDFApplication.Nitro: return "/A \"page=" + Page + "\" \"" + TargetFile + "\"";
                case PDFApplication.Unknown: return "/A \"page=" + Page + "\" \"" + TargetFile + "\"";
                default: return "";
            }
        }

        /// <summary>
        /// Returns one of the main PDF applications common to Windows operating systems.
        /// </summary>
        static PDFApplication GetPDFApp(string PathToPDF)
        {
            string Executable = "";
            // A missing file is classed as Unknown, which GetPDFArgs treats like Acrobat.
            if(File.Exists(PathToPDF) == false)
            {
                return PDFApplication.Unknown;
            }
            Executable = FindExecutable(PathToPDF).ToLowerInvariant();

            // The checks run in order and the first hit wins, so a path containing both "foxit"
            // and "adobe" is classed as Foxit.
            if (Executable.Contains("sumatra")) return PDFApplication.Sumatra;
            if (Executable.Contains("foxit")) return PDFApplication.Foxit;
            if (Executable.Contains("nitro")) return PDFApplication.Nitro;
            if (Executable.Contains("mozilla")) return PDFApplication.MozillaFirefox;
            if (Executable.Contains("chrome") | Executable.Contains("chromium")) return PDFApplication.Chrome;
            if (Executable.Contains("adobe")) return PDFApplication.AdobeAcrobat;

            return PDFApplication.Unknown;
        }

        /// <summary>
        /// Returns the application that is associated with the PDF type of the target file.
        /// </summary>
        static string FindExecutable(string Target)
        {
            // With the system viewer turned off, the bundled SumatraPDF in a "binPDF" folder
            // beside the executable is used if it exists, even before the target file is checked.
            // If the bundle is missing, the code falls through to the shell association.
            if (LADRlibSystem.SystemConfig.UseSystemPDFViewer == false)
            {
                string SumatraPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "binPDF", "SumatraPDF.exe");
                if (File.Exists(SumatraPath))
                {
                    return SumatraPath;
                }

            }
            if (File.Exists(Target) == false)
            {
                return "";
            }
            // The buffer holds 260 characters. ToString returns whatever the call wrote, possibly
            // empty, and ShowPDF treats an empty result as having no viewer.
            StringBuilder sb = new StringBuilder(260);
            // The API takes the file name and its directory as separate arguments.
            FindExecutable(Path.GetFileName(Target), Path.GetDirectoryName(Target), sb);
            return sb.ToString();
        }


    }
}
