/*
 * Paints one ObjectListView cell over with a solid fill in its row's background colour, hiding the
 * cell's own content. The list view sets ListItem and SubItem through the interface properties
 * before Draw reads them.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LorsaNor.QuantSetups
{
    public class CellDecorations
    {
        public class MaskOutCheckboxCellDecoration : BrightIdeasSoftware.IDecoration
        {

            #region IDecoration Members

            private BrightIdeasSoftware.OLVListItem _ListItem;
            private BrightIdeasSoftware.OLVListSubItem _SubItem;

            BrightIdeasSoftware.OLVListItem BrightIdeasSoftware.IDecoration.ListItem
            {
                get { return _ListItem; }
                set { _ListItem = value; }
            }

            BrightIdeasSoftware.OLVListSubItem BrightIdeasSoftware.IDecoration.SubItem
            {
                get { return _SubItem; }
                set { _SubItem = value; }
            }

            #endregion

            #region IOverlay Members

            public void Draw(BrightIdeasSoftware.ObjectListView olv, Graphics g, Rectangle r)
            {

                // Uses the subitem's bounds rather than r, so only this cell is covered; an unset
                // SubItem throws here.
                Rectangle bounds = _SubItem.Bounds;

                // FillRectangle then leaves the cell's rightmost and bottom pixel lines unpainted.
                bounds.Width -= 1;
                bounds.Height -= 1;

                // Alpha 255 makes the fill opaque even when the row colour is translucent.
                using (SolidBrush greenBrush =
        new SolidBrush(Color.FromArgb(255, _ListItem.BackColor)))
                {
                    g.FillRectangle(greenBrush, bounds);
                }
            }

            #endregion
        }
    }
}
