// Stands in for ImageComboBox.ImageComboBox (a third-party owner-drawn ComboBox that no registry here serves): a
// ComboBox whose items are drawn with an image from an ImageList before their text, with only the members
// 004_LorsaNor's FileLoaderForm uses.
using System.Drawing;
using System.Windows.Forms;

namespace ImageComboBox
{
    public class ImageComboBox : ComboBox
    {
        /// <summary>
        /// The images the items name by ImageIndex; null draws text only.
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// Pixels left blank before each item's image.
        /// </summary>
        public int Indent { get; set; }

        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public void ComboBoxAddItem(ImageComboBoxItem Item)
        {
            Items.Add(Item);
        }

        /// <summary>
        /// Draws the item's image (when the list holds one at its ImageIndex) and then its text.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object Item = Items[e.Index];
                int Left = e.Bounds.Left + Indent;
                ImageComboBoxItem ImageItem = Item as ImageComboBoxItem;
                if (ImageItem != null && ImageList != null && ImageItem.ImageIndex >= 0 && ImageItem.ImageIndex < ImageList.Images.Count)
                {
                    Size ImageSize = ImageList.ImageSize;
                    ImageList.Draw(e.Graphics, Left, e.Bounds.Top + (e.Bounds.Height - ImageSize.Height) / 2, ImageItem.ImageIndex);
                    Left += ImageSize.Width + 2;
                }
                Rectangle TextBounds = new Rectangle(Left, e.Bounds.Top, e.Bounds.Right - Left, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, Item.ToString(), e.Font, TextBounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
