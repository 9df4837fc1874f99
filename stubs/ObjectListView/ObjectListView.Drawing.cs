// Stands in for the drawing of the ObjectListView library (namespace BrightIdeasSoftware): cells with their
// colours, images, check boxes and text, translucent selection, header images, and row and cell decorations.
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public partial class ObjectListView
    {
        private const int CheckSize = 13;

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            OLVColumn column = e.Header as OLVColumn;
            Image image = column == null ? null : ResolveImage(column.HeaderImageKey);
            if (image == null)
            {
                e.DrawDefault = true;
            }
            else
            {
                e.DrawBackground();
                Rectangle r = e.Bounds;
                int x = column.ShowTextInHeader ? r.X + 3 : r.X + (r.Width - image.Width) / 2;
                e.Graphics.DrawImage(image, x, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                if (column.ShowTextInHeader)
                {
                    Rectangle textBounds = Rectangle.FromLTRB(x + image.Width + 2, r.Top, r.Right, r.Bottom);
                    TextRenderer.DrawText(e.Graphics, column.Text, e.Font, textBounds, e.ForeColor, TextFlags(column.HeaderTextAlign ?? column.TextAlign));
                }
            }
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            OLVListItem item = e.Item as OLVListItem;
            OLVListSubItem cell = e.SubItem as OLVListSubItem;
            OLVColumn column = e.Header as OLVColumn;
            if (item == null || cell == null || column == null)
            {
                e.DrawDefault = true;
                base.OnDrawSubItem(e);
                return;
            }
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            if (e.ColumnIndex == 0)
                bounds.Width = column.Width;
            bool selected = (e.ItemState & ListViewItemStates.Selected) != 0 || item.Selected;

            Color back = cell.BackColor;
            Color fore = cell.ForeColor;
            if (selected && SelectedRowDecoration == null)
            {
                Color highlight = HighlightBackgroundColor.IsEmpty ? SystemColors.Highlight : HighlightBackgroundColor;
                if (UseTranslucentSelection)
                {
                    back = Blend(back, highlight, 0.3);
                }
                else
                {
                    back = highlight;
                    fore = HighlightForegroundColor.IsEmpty ? SystemColors.HighlightText : HighlightForegroundColor;
                }
            }
            using (var brush = new SolidBrush(back))
                g.FillRectangle(brush, bounds);

            Rectangle content = bounds;
            if (e.ColumnIndex == 0 && CheckBoxes)
            {
                DrawCheck(g, CheckBounds(content, HorizontalAlignment.Left), item.CheckState);
                content = Rectangle.FromLTRB(content.Left + CheckSize + 4, content.Top, content.Right, content.Bottom);
            }
            if (column.CheckBoxes)
            {
                CheckState? state = ToCheckState(cell.CheckValue, column.TriStateCheckBoxes);
                if (state.HasValue)
                    DrawCheck(g, CheckBounds(content, column.TextAlign), state.Value);
            }
            Image image = ResolveImage(cell.ImageSelector);
            if (image != null)
            {
                int height = System.Math.Min(image.Height, content.Height);
                g.DrawImage(image, content.X + 2, content.Y + (content.Height - height) / 2, image.Width, height);
                content = Rectangle.FromLTRB(content.Left + image.Width + 4, content.Top, content.Right, content.Bottom);
            }
            TextRenderer.DrawText(g, cell.Text, cell.Font ?? Font, content, fore, TextFlags(column.TextAlign));

            DrawDecoration(g, cell.Decoration, item, cell, bounds);
            if (e.ColumnIndex == Columns.Count - 1)
            {
                DrawDecoration(g, item.Decoration, item, null, item.Bounds);
                if (selected)
                    DrawDecoration(g, SelectedRowDecoration, item, null, item.Bounds);
            }
            base.OnDrawSubItem(e);
        }

        private void DrawDecoration(Graphics g, IDecoration decoration, OLVListItem item, OLVListSubItem cell, Rectangle bounds)
        {
            if (decoration == null)
                return;
            decoration.ListItem = item;
            decoration.SubItem = cell;
            decoration.Draw(this, g, bounds);
        }

        /// <summary>An image index (int), key (string) or Image, looked up in SmallImageList.</summary>
        private Image ResolveImage(object selector)
        {
            if (selector is Image image)
                return image;
            if (SmallImageList == null)
                return null;
            if (selector is int index)
                return index >= 0 && index < SmallImageList.Images.Count ? SmallImageList.Images[index] : null;
            if (selector is string key && key.Length > 0 && SmallImageList.Images.ContainsKey(key))
                return SmallImageList.Images[key];
            return null;
        }

        private static Color Blend(Color under, Color over, double amount)
        {
            return Color.FromArgb(
                (int)(under.R + (over.R - under.R) * amount),
                (int)(under.G + (over.G - under.G) * amount),
                (int)(under.B + (over.B - under.B) * amount));
        }

        private static TextFormatFlags TextFlags(HorizontalAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (align == HorizontalAlignment.Center)
                return flags | TextFormatFlags.HorizontalCenter;
            if (align == HorizontalAlignment.Right)
                return flags | TextFormatFlags.Right;
            return flags;
        }

        /// <summary>Where the check box of a cell sits.</summary>
        internal static Rectangle CheckBounds(Rectangle cell, HorizontalAlignment align)
        {
            int x = cell.X + 3;
            if (align == HorizontalAlignment.Center)
                x = cell.X + (cell.Width - CheckSize) / 2;
            else if (align == HorizontalAlignment.Right)
                x = cell.Right - CheckSize - 3;
            return new Rectangle(x, cell.Y + (cell.Height - CheckSize) / 2, CheckSize, CheckSize);
        }

        private static void DrawCheck(Graphics g, Rectangle r, CheckState state)
        {
            if (state == CheckState.Indeterminate)
                ControlPaint.DrawMixedCheckBox(g, r, ButtonState.Checked | ButtonState.Flat);
            else
                ControlPaint.DrawCheckBox(g, r, (state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
        }

        /// <summary>A check-box cell's value as a state; null when the cell shows no box.</summary>
        internal static CheckState? ToCheckState(object value, bool triState)
        {
            if (value is bool b)
                return b ? CheckState.Checked : CheckState.Unchecked;
            if (value is CheckState state)
                return state;
            return triState ? CheckState.Indeterminate : (CheckState?)null;
        }
    }
}
