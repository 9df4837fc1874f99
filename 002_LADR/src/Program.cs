using System;
using System.Threading;
using System.Windows.Forms;
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.Util;

namespace LADR
{
    static class Program
    {
        /// <summary>
        /// The main window while it is open; error reports record its profile and project.
        /// </summary>
        private static LADRMainForm MainForm;

        /// <summary>
        /// The program's start. The data and support files are found relative to the program's
        /// folder, so it becomes the working folder first. The program configuration is read
        /// before any window opens and written back when the main window has closed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LADRlibSystem.ReadConfiguration();

            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            MainForm = new LADRMainForm();
            Application.Run(MainForm);
            MainForm = null;

            LADRlibSystem.WriteConfiguration();
        }

        /// <summary>
        /// An exception on a window's thread is recorded as a program error and reported in the
        /// action log; the program goes on.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ReportProgramError("Unhandled exception on the user interface thread", e.Exception);
            LADRlibSystem.AddToSystemLog(ErrorLevel.Lv3_CriticalError, "A program error occurred: " + e.Exception.Message, true, true);
        }

        /// <summary>
        /// An exception on any other thread ends the program; it is recorded as a program error
        /// first.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ReportProgramError("Unhandled exception", e.ExceptionObject as Exception);
        }

        private static void ReportProgramError(string Name, Exception ex)
        {
            Profile WorkingProfile = MainForm?.FormProfile;
            Project WorkingProject = MainForm?.FormProject;
            string Description = ex == null ? "Unknown error." : ex.GetType().Name + ": " + ex.Message;
            LADRlibSystem.ProgramErrors.AddError(new ProgramError(Name, Description, WorkingProfile, WorkingProject, ex), WorkingProfile);
        }
    }
}
