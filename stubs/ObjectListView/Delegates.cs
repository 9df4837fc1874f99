// Stands in for the delegate types of the ObjectListView library (namespace BrightIdeasSoftware)
// that the LorsaNor forms assign to columns and lists.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>Returns the value a column shows for a row object.</summary>
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary>Writes an edited value back into a row object.</summary>
    public delegate void AspectPutterDelegate(object rowObject, object newValue);

    /// <summary>Returns an image index (int) or image key (string) into the list's SmallImageList.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary>Formats a whole row after it is built.</summary>
    public delegate void RowFormatterDelegate(OLVListItem olvItem);

    /// <summary>Returns a cell's tool tip, or null for none.</summary>
    public delegate string CellToolTipGetterDelegate(OLVColumn column, object modelObject);

    /// <summary>Reads the row check box of a row object.</summary>
    public delegate bool BooleanCheckStateGetterDelegate(object rowObject);

    /// <summary>Writes the row check box of a row object and returns the state it now holds.</summary>
    public delegate bool BooleanCheckStatePutterDelegate(object rowObject, bool newValue);

    /// <summary>Handler of the cell editing events.</summary>
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);
}
