/*
 * Outlines one list cell in red and fills a small right triangle at its upper-left corner. Draw
 * takes its geometry only from the subitem stored through IDecoration.SubItem and leaves the olv
 * and r arguments unused, so that subitem has to be assigned first.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using BrightIdeasSoftware;
namespace LorsaNor.Results
{
    // This is a cell overlay that puts a red triangle
    // in the top left corner of a cell.
    internal class MissingErrorCellDecoration : IDecoration
    {

        #region IDecoration Members

        private OLVListItem _ListItem;
        OLVListItem IDecoration.ListItem
        {
            get { return _ListItem; }
            set { _ListItem = value; }
        }
        private OLVListSubItem _SubItem;
        OLVListSubItem IDecoration.SubItem
        {
            get { return _SubItem; }
            set { _SubItem = value; }
        }

        #endregion

        #region IOverlay Members

        public void Draw(ObjectListView olv, Graphics g, System.Drawing.Rectangle r)
        {
            Rectangle bounds = _SubItem.Bounds;
            // DrawRectangle strokes one pixel beyond Width and Height, so both are reduced to keep
            // the border within the cell.
            bounds.Width -= 1;
            bounds.Height -= 1;
            g.DrawRectangle(Pens.Red, bounds);
            using (GraphicsPath path = new GraphicsPath())
            {
                Point topLeft = new Point(bounds.Left, bounds.Top);
                // The legs point right and down from the top edge. For example, Left 10 and Top 5
                // give (10,5), (18,5) and (10,13).
                path.AddLines(new Point[] { topLeft, new Point(topLeft.X + 8, topLeft.Y), new Point(topLeft.X, topLeft.Y + 8) });
                path.CloseFigure();
                g.FillPath(Brushes.Red, path);
            }
        }

        #endregion
    }
}
