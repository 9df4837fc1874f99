using System;
using OfficeOpenXml;
using BrightIdeasSoftware;
using LADRlib.Misc;
using LADRlib.MathLib;
using System.IO;



using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Each method can be called from any thread; all ObjectListView access is marshalled to the UI
    /// thread.
    /// </summary>
    public static class TableSave
    {

        /// <summary>
        /// Saves the current data to a new worksheet in an existing ExcelPackage
        /// </summary>
        /// <param name="package"></param>
        /// <param name="olv"></param>
        public static void SaveAsXLSXAutoInvoke(ObjectListView olv, ExcelPackage package, string WorksheetName)
        {
            // Create a new worksheet for the table data
            ExcelWorksheet ws = package.Workbook.Worksheets.Add(WorksheetName);

            // Iterate over all cells in the data
            string[] Rows = ExportTableSafelyTABAutoInvoke(olv).Split(new string[] { "\n" }, StringSplitOptions.None);
            for (int r = 0; r < Rows.Length; r++)
            {
                // TrimEnd strips the "\r" left over from "\r\n" line ends after splitting on "\n".
                string[] Cols = Rows[r].TrimEnd('\r').Split(new string[] { "\t" }, StringSplitOptions.None);
                for (int c = 0; c < Cols.Length; c++)
                {
                    // Get cell value
                    string val = (Cols[c]).Trim(new char[] { ' ', '\"' });

                    // Test if it is a double
                    double d;
                    // Cells that parse as numbers are stored as doubles so Excel treats them as
                    // numbers; everything else is stored as text.
                    bool parsed = Parsing.TryParseDouble(val, out d);

                    // Save accordingly as a value or as text.
                    if (parsed)
                    {
                        // EPPlus cells are 1-based, so exported line r, cell c goes to row r + 1,
                        // column c + 1.
                        ws.Cells[r + 1, c + 1].Value = d;
                    }
                    else
                    {
                        ws.Cells[r + 1, c + 1].Value = val;
                    }
                }
            }
         
        }

        /// <summary>
        /// Force processing on GUI thread, returning clipboard contents in which no recalculation of column (especially dirty columns) occurs.
        /// </summary>
        /// <param name="olv"></param>
        /// <returns></returns>
        private static string ExportTableSafelyTABAutoInvoke(ObjectListView olv)
        {
            string TableContents = "";
            // Invoke blocks until the delegate has run on the UI thread, so TableContents is set
            // before it is returned.
            if (olv.InvokeRequired)
            {
                olv.Invoke(new Action(() =>
                {
                    OLVExporter osv = new OLVExporter(olv); // Nb this accesses all columns al least once - which recalculates columns!
                    TableContents = osv.ExportTo(OLVExporter.ExportFormat.TabSeparated);
                }));
            }
            else
            {
                OLVExporter osv = new OLVExporter(olv); // Nb this accesses all columns al least once - which recalculates columns!
                TableContents = osv.ExportTo(OLVExporter.ExportFormat.TabSeparated);
            }
            return TableContents;
        }

        /// <summary>
        /// Save to CSV (providing we are aware of any potential InvokeRequired issues to worry about, nonGUI or GUI respectively)
        /// </summary>
        /// <param name="olv"></param>
        /// <param name="sw"></param>
        public static void SaveAsCSVAutoInvoke(ObjectListView olv , StreamWriter sw)
        {
            // Force processing on GUI thread
            string TableContents = ExportTableSafelyCSVAutoInvoke(olv);
            
            // Save output
            sw.Write(TableContents);
        }


        /// <summary>
        /// Force processing on GUI thread, returning clipboard contents in which no recalculation of column (especially dirty columns) occurs.
        /// </summary>
        /// <param name="olv"></param>
        /// <returns></returns>
        private static string ExportTableSafelyCSVAutoInvoke(ObjectListView olv)
        {
            string TableContents = "";
            // Invoke blocks until the export has finished on the UI thread, so the captured
            // TableContents is filled before the return.
            if (olv.InvokeRequired)
            {
                olv.Invoke(new Action(() =>
                {
                    OLVExporter osv = new OLVExporter(olv); // Nb this accesses all columns al least once - which recalculates columns!
                    TableContents = osv.ExportTo(OLVExporter.ExportFormat.CSV);
                }));
            }
            else
            {
                OLVExporter osv = new OLVExporter(olv); // Nb this accesses all columns al least once - which recalculates columns!
                TableContents = osv.ExportTo(OLVExporter.ExportFormat.CSV);
            }
            return TableContents;
        }
    }
}
