/*
 * Declares enumerations for tree node label modes, size modes and node shapes.
 */
using System.Windows.Forms;

namespace LorsaNor.Controls
{
    public enum TreeNodeLabelMode
    {
        None, Show, AutoHide, AutoSize
    }

    public enum TreeNodeSizeMode
    {
        Area, Length, Fixed
    }

    public enum TreeViewNodeShape
    {
        Circle, Square, Diamond
    }
}
