// Stands in for ImageComboBox.ImageComboBoxItem (part of a third-party control that no registry here serves): one
// entry of an ImageComboBox, its text and the index of its image in the box's ImageList.
namespace ImageComboBox
{
    public class ImageComboBoxItem
    {
        public string Text { get; set; } = "";

        /// <summary>
        /// Index into the owning box's ImageList; -1 for no image.
        /// </summary>
        public int ImageIndex { get; set; } = -1;

        public override string ToString()
        {
            return Text;
        }
    }
}
