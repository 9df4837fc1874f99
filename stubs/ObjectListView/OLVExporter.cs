// Stands in for OLVExporter of the ObjectListView library (namespace BrightIdeasSoftware): writes the shown
// columns and every row of a list as tab- or comma-separated text, with a header line.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVExporter
    {
        public enum ExportFormat
        {
            TabSeparated,
            CSV
        }

        private readonly ObjectListView listView;

        public OLVExporter(ObjectListView olv)
        {
            listView = olv;
        }

        public string ExportTo(ExportFormat format)
        {
            List<OLVColumn> columns = listView.Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex).OfType<OLVColumn>().ToList();
            string separator = format == ExportFormat.CSV ? "," : "\t";
            var text = new StringBuilder();
            text.AppendLine(string.Join(separator, columns.Select(c => Field(c.Text, format))));
            foreach (object model in listView.Objects)
                text.AppendLine(string.Join(separator, columns.Select(c => Field(c.GetStringValue(model), format))));
            return text.ToString();
        }

        private static string Field(string value, ExportFormat format)
        {
            if (format == ExportFormat.TabSeparated)
                return value.Replace('\t', ' ').Replace("\r", "").Replace('\n', ' ');
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
