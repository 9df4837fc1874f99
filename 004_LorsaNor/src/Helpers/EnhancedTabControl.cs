/*
 * Owner-drawn TabControl whose pages carry a TabPageState in Tag. The state picks the text style
 * and a validation icon, and it hides or shows each page's controls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    public class EnhancedTabControl:TabControl
    {
        public EnhancedTabControl()
        {
            ShowToolTips = true;
            DrawMode = TabDrawMode.OwnerDrawFixed;
            DrawItem += EnhancedTabControl_DrawItem;
            // The extra horizontal padding widens each tab to leave room for the icon drawn at its
            // left.
            this.Padding = new Point(20, 6);
        }

        private void EnhancedTabControl_DrawItem(Object sender, DrawItemEventArgs e)
        {
            var page = TabPages[e.Index];
            e.Graphics.FillRectangle(new SolidBrush(page.BackColor), e.Bounds);

            Rectangle paddedBounds = e.Bounds;
            // The selected tab's text is raised by 2 pixels, and other tabs' text is lowered by 1.
            int yOffset = (e.State == DrawItemState.Selected) ? -2 : 1;
            paddedBounds.Offset(1, yOffset);

            TabPageState TabState = TabPageState.Enabled;
            // Pages whose Tag holds no TabPageState are drawn as Enabled.
            if (page.Tag != null && page.Tag is TabPageState)
                TabState = (TabPageState)page.Tag;

            SizeF Dims = Size.Empty;
            if (TabState == TabPageState.Disabled)
            {
                Color BaseColor = page.ForeColor;
                // Three successive Lighten calls fade the disabled text further than a single one
                // would, and it is also drawn in italics.
                BaseColor = LADRlib.Misc.ColourHelper.Lighten(BaseColor);
                BaseColor = LADRlib.Misc.ColourHelper.Lighten(BaseColor);
                BaseColor = LADRlib.Misc.ColourHelper.Lighten(BaseColor);
               
                using (Font Ital = new Font(this.Font, FontStyle.Italic))
                {
                    TextRenderer.DrawText(e.Graphics, page.Text, Ital, paddedBounds, BaseColor);
                    Dims= TextRenderer.MeasureText(page.Text, Ital);
                }
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, page.Text, this.Font, paddedBounds, page.ForeColor);
                Dims = TextRenderer.MeasureText(page.Text, this.Font);
            }

            // Draws only when the index falls inside the image list. An ImageIndex of -1, which
            // SetImage assigns for Disabled, skips the icon.
            if (page.ImageIndex >= 0 && ImageList != null && page.ImageIndex < ImageList.Images.Count)
            {
                Bitmap TabBit = new Bitmap(ImageList.Images[page.ImageIndex]);

                int X = paddedBounds.X + 8;
                // The icon sits 8 pixels in from the tab's left edge and is centred vertically.
                int Y = paddedBounds.Y + paddedBounds.Height / 2 - TabBit.Height / 2;
                e.Graphics.DrawImage(TabBit, new Point(X, Y));
            }
        }

     
        /// <summary>
        /// Stores the state in Tag for DrawItem, then hides or shows the page's controls. For any
        /// enabled state, Enable runs without images so that SetImage can then pick the icon for
        /// the exact state.
        /// </summary>
        public void Set(TabPage TP, TabPageState NewState,bool UpdateImages)
        {
            TP.Tag = NewState;
            switch (NewState)
            {
                case TabPageState.Disabled:
                    Disable(TP, UpdateImages);
                    break;
                default:
                    Enable(TP, false);
                    if (UpdateImages)
                        SetImage(TP, NewState);
                    break;
            }
        }

        public void SetImage(TabPage TP, TabPageState NewState)
        {
            // Assigns the validation image list on first use, so that indexes 0 to 3 below map to
            // OK, Information, Warning and Error icons.
            SetImageList();
            switch (NewState)
            {
                case TabPageState.Disabled:
                default:
                    TP.ImageIndex = -1;
                    break;
                case TabPageState.Enabled:
                    TP.ImageIndex = 0;
                    break;
                case TabPageState.Enabled_Information:
                    TP.ImageIndex = 1;
                    break;
                case TabPageState.Enabled_Warning:
                    TP.ImageIndex = 2;
                    break;
                case TabPageState.Enabled_Error:
                    TP.ImageIndex = 3;
                    break;
            }
        }


        public void Enable(TabPage TP, bool UpdateImages)
        {
            if (UpdateImages)
                SetImage(TP, TabPageState.Enabled);

            // Only the page's direct child controls are shown or hidden; the page itself stays
            // selectable.
            foreach (Control C in TP.Controls)
            {
                C.Visible = true;
            }

        }
        public void Disable(TabPage TP, bool UpdateImages)
        {
            if (UpdateImages)
                SetImage(TP, TabPageState.Disabled);

            foreach (Control C in TP.Controls)
            {
                C.Visible = false;
            }
        }

        private void SetImageList()
        {
            if (this.ImageList == null)
                this.ImageList=GUIHelpers.GetValidationImageList();
        }
    }
}
