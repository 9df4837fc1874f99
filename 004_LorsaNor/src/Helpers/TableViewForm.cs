using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LADRlib.Util;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Shows a table read from a CSV file, its first row as the column headers.
    /// </summary>
    public partial class TableViewForm : Form
    {
        public TableViewForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows shorter than the header are padded; a file that cannot be read shows the reason
        /// in place of the table.
        /// </summary>
        public void LoadCSV(string FileName)
        {
            Text = Path.GetFileName(FileName);
            dgvTable.Rows.Clear();
            dgvTable.Columns.Clear();

            List<List<string>> Rows;
            string ErrorMessage;
            if (!CSV.ParseCSV(",", FileName, out Rows, out ErrorMessage))
            {
                lblMessage.Text = ErrorMessage;
                lblMessage.Visible = true;
                return;
            }
            lblMessage.Visible = false;
            if (Rows.Count == 0) return;

            int NumColumns = 0;
            foreach (List<string> Row in Rows) NumColumns = Math.Max(NumColumns, Row.Count);
            for (int i = 0; i < NumColumns; i++)
            {
                string Header = i < Rows[0].Count ? Rows[0][i] : "";
                dgvTable.Columns.Add("col" + i, Header);
                dgvTable.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            for (int r = 1; r < Rows.Count; r++)
            {
                dgvTable.Rows.Add(Rows[r].ToArray());
            }
        }
    }
}
