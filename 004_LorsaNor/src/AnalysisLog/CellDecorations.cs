using System.Drawing;
using System.Windows.Forms;

using BrightIdeasSoftware;

namespace LorsaNor.AnalysisLog
{
  /// <summary>
  /// Only a container for the two decoration types; it holds no state of its own.
  /// </summary>
  public class CellDecorations
  {
    // ----------------------------------------------------------------------
    // Decorations for AnalysisLog panel display
    // ----------------------------------------------------------------------
    public class InBetweenRowsCellDecoration : IDecoration, IOverlay
    {
      private OLVListItem _ListItem;
      /// <summary>
      /// The item that should be decorated. Set by the ListView
      /// </summary>
      OLVListItem IDecoration.ListItem { get { return _ListItem; } set { _ListItem = value; } }
  
      private OLVListSubItem _SubItem;
      /// <summary>
      /// The subitem that should be decorated. Set by the ListView
      /// </summary>
      OLVListSubItem IDecoration.SubItem { get { return _SubItem; } set { _SubItem = value; } }
  
      /// <summary>
      /// Uses the whole row bounds from _ListItem rather than r or the subitem, so the line spans
      /// the full row width. _ListItem must be set before drawing or this throws.
      /// </summary>
      public void Draw(ObjectListView olv, Graphics g, Rectangle r)
      {
        // Get the rectangle of the cell to be decorated
        Rectangle cellBounds = _ListItem.Bounds;

        // Make a pen to draw the border
        using (Pen pen = new Pen(Color.FromArgb(128, LookAndFeel.HiLightShade), 3))
        { // use Windows HighLight color but semi-transparent - works with all dark and light themes
          // draw a line at the top edge of the row
          g.DrawLine(pen, cellBounds.Left, cellBounds.Top, cellBounds.Right, cellBounds.Top);
        }
      }
    }

    public class FinalRowCellDecoration : IDecoration, IOverlay
    {
      private OLVListItem _ListItem;
      /// <summary>
      /// The item that should be decorated. Set by the ListView
      /// </summary>
      OLVListItem IDecoration.ListItem { get { return _ListItem; } set { _ListItem = value; } }
  
      private OLVListSubItem _SubItem;
      /// <summary>
      /// The subitem that should be decorated. Set by the ListView
      /// </summary>
      OLVListSubItem IDecoration.SubItem { get { return _SubItem; } set { _SubItem = value; } }
  
      /// <summary>
      /// Same as InBetweenRowsCellDecoration except the line sits on the bottom edge, marking the
      /// last row rather than a gap above it.
      /// </summary>
      public void Draw(ObjectListView olv, Graphics g, Rectangle r)
      {
        // Get the rectangle of the cell to be decorated
        Rectangle cellBounds = _ListItem.Bounds;

        // Make a pen to draw the border
        using (Pen pen = new Pen(Color.FromArgb(128, LookAndFeel.HiLightShade), 3)) 
        { // use Windows HighLight color but semi-transparent - works with all dark and light themes
          // draw a line at the bottom edge of the row
          g.DrawLine(pen, cellBounds.Left, cellBounds.Bottom, cellBounds.Right, cellBounds.Bottom);
        }
      }
    }
  }
}
