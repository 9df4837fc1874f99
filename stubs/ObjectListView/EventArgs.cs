// Stands in for the event-argument classes of the ObjectListView library (namespace BrightIdeasSoftware):
// cell clicks, cell editing, row and cell formatting, sub-item check boxes and sorting.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>Event data that a handler can cancel.</summary>
    public class CancellableEventArgs : EventArgs
    {
        /// <summary>Set by a handler to stop the action.</summary>
        public bool Canceled;
    }

    /// <summary>Raised before a column-header click sorts the rows.</summary>
    public class BeforeSortingEventArgs : CancellableEventArgs
    {
        /// <summary>Set by a handler that has put the rows in order itself.</summary>
        public bool Handled;
        public OLVColumn ColumnToSort;
        public SortOrder SortOrder;

        public BeforeSortingEventArgs(OLVColumn column, SortOrder order)
        {
            ColumnToSort = column;
            SortOrder = order;
        }
    }

    /// <summary>Raised after the rows were sorted.</summary>
    public class AfterSortingEventArgs : EventArgs
    {
    }

    /// <summary>Something happened to one cell (click, right click, mouse over).</summary>
    public class CellEventArgs : EventArgs
    {
        /// <summary>Set by a handler to stop the list's own handling.</summary>
        public bool Handled;
        public object Model { get; internal set; }
        public OLVColumn Column { get; internal set; }
        public int RowIndex { get; internal set; } = -1;
        public int ColumnIndex { get; internal set; } = -1;
        /// <summary>Mouse position in the list's client coordinates.</summary>
        public Point Location { get; internal set; }
        internal OLVListItem Item { get; set; }
    }

    public class CellClickEventArgs : CellEventArgs
    {
        /// <summary>1 for a single click, 2 for a double click.</summary>
        public int ClickCount { get; internal set; }
    }

    public class CellRightClickEventArgs : CellEventArgs
    {
    }

    public class CellOverEventArgs : CellEventArgs
    {
    }

    /// <summary>A sub-item check box is about to change; the new value is not stored yet.</summary>
    public class SubItemCheckingEventArgs : CancellableEventArgs
    {
        public OLVColumn Column { get; }
        public object RowObject { get; }
        public CheckState NewValue { get; set; }

        public SubItemCheckingEventArgs(OLVColumn column, object rowObject, CheckState newValue)
        {
            Column = column;
            RowObject = rowObject;
            NewValue = newValue;
        }
    }

    /// <summary>A row is being built; handlers may change its colours, font and decoration.</summary>
    public class FormatRowEventArgs : EventArgs
    {
        public OLVListItem Item { get; internal set; }
        public object Model { get { return Item.RowObject; } }
        /// <summary>Index of the row object in the list's objects.</summary>
        public int RowIndex { get; internal set; }
        /// <summary>Position of the row on screen.</summary>
        public int DisplayIndex { get; internal set; }
    }

    /// <summary>A cell is being built (only while UseCellFormatEvents is set).</summary>
    public class FormatCellEventArgs : FormatRowEventArgs
    {
        public OLVColumn Column { get; internal set; }
        public int ColumnIndex { get; internal set; }
        public OLVListSubItem SubItem { get; internal set; }
    }

    /// <summary>A cell edit is starting, finishing or finished.</summary>
    public class CellEditEventArgs : EventArgs
    {
        /// <summary>Set to stop the edit (Starting) or to stop the list storing NewValue (Finishing).</summary>
        public bool Cancel;
        /// <summary>The editor; a CellEditStarting handler may put its own control here.</summary>
        public Control Control;

        public OLVColumn Column { get; }
        public OLVListItem ListViewItem { get; }
        public object RowObject { get { return ListViewItem.RowObject; } }
        /// <summary>The cell's value when the edit started.</summary>
        internal object Value { get; }
        /// <summary>The value read from the editor when the edit finishes.</summary>
        public object NewValue { get; set; }
        public Rectangle CellBounds { get; }

        public CellEditEventArgs(OLVColumn column, Control control, Rectangle cellBounds, OLVListItem item, object value)
        {
            Column = column;
            Control = control;
            CellBounds = cellBounds;
            ListViewItem = item;
            Value = value;
        }
    }
}
