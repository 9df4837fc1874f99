// Stands in for OLVListItem and OLVListSubItem of the ObjectListView library (namespace BrightIdeasSoftware):
// a list row that knows its model object, and a cell that carries its image, check value and decoration.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>A row of an ObjectListView.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject, ListViewSubItem[] subItems) : base(subItems, -1)
        {
            RowObject = rowObject;
        }

        /// <summary>The model object this row shows.</summary>
        public object RowObject { get; }

        /// <summary>Drawn over the row after its cells.</summary>
        public IDecoration Decoration { get; set; }

        /// <summary>State of the row check box (list CheckBoxes).</summary>
        internal CheckState CheckState { get; set; }
    }

    /// <summary>A cell of an ObjectListView.</summary>
    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
        public OLVListSubItem(string text)
        {
            Text = text;
        }

        /// <summary>Drawn over the cell after it is painted.</summary>
        public IDecoration Decoration { get; set; }

        /// <summary>Image index (int), key (string) or Image of the cell, or null.</summary>
        internal object ImageSelector { get; set; }

        /// <summary>The cell's value for check-box columns (bool, CheckState or null).</summary>
        internal object CheckValue { get; set; }
    }
}
