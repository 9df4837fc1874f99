using System;
using System.Windows.Forms;

namespace LADR
{
    static class Program
    {
        /// <summary>The program's start. Until the main window compiles, an empty window stands in for it.</summary>
        [STAThread]
        static void Main()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form { Text = "LADR" });
        }
    }
}
