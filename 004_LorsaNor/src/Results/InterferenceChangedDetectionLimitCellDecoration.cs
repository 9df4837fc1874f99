/*
 * Outlines one list cell in blue and fills a small right triangle at its lower-left corner. The
 * SubItem must be assigned through the explicit IDecoration property before Draw runs, since Draw
 * reads only that subitem's bounds and ignores its olv and r arguments.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using BrightIdeasSoftware;
namespace LorsaNor.Results
{
    // This is a cell overlay that puts a blue triangle
    // in the bottom left corner of a cell.
    internal class InterferenceChangedDetectionLimitCellDecoration : IDecoration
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
            // The one-pixel shrink keeps the outline inside the cell, because DrawRectangle covers
            // Width+1 by Height+1 pixels.
            bounds.Width -= 1;
            bounds.Height -= 1;
            g.DrawRectangle(Pens.Blue, bounds);
            using (GraphicsPath path = new GraphicsPath())
            {
                Point bottomLeft = new Point(bounds.Left, bounds.Bottom);
                // Example: bounds with Left 10 and Bottom 30 give the corners (10,30), (18,30) and
                // (10,22), an 8-pixel right triangle.
                path.AddLines(new Point[] { bottomLeft, new Point(bottomLeft.X + 8, bottomLeft.Y), new Point(bottomLeft.X, bottomLeft.Y - 8) });
                path.CloseFigure();
                g.FillPath(Brushes.Blue, path);
            }
        }

        #endregion
    }
}
