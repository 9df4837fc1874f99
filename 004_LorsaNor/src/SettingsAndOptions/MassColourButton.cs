/*
 * A clickable colour swatch followed by Text, which resizes itself to fit the text. OnPaint
 * measures the text. If the needed width differs from Width and exceeds MinimumSize.Width, it sets
 * Width, invalidates and returns, so drawing happens on the next pass at the new size. MouseEnter
 * and MouseLeave toggle MouseOver, which adds an orange border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace LorsaNor.SettingsAndOptions
{
    public partial class MassColourButton : UserControl
    {
        public Color DisplayColour = Color.Black;
        /// <summary>
        /// This field hides Control.Text, and OnPaint draws this field.
        /// </summary>
        public new string Text = "";
        public bool MouseOver = false;

        public MassColourButton()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SizeF textsize = e.Graphics.MeasureString(Text, Font);
            int padding = 2;
            int captureheight = Height - (padding * 2) - 1;
            // Example: Height 97 gives captureheight 97 - 4 - 1 = 92. Text 30.2 wide rounds up to
            // 31, so desiredwidth = 2 + 92 + 2 + 31 + 2 = 129. With a MinimumSize width of 194
            // nothing changes.
            int desiredwidth = padding + captureheight + padding + (int)Math.Ceiling(textsize.Width) + padding;
            
            if (Width != desiredwidth && desiredwidth > MinimumSize.Width)
            {
                Width = desiredwidth;
                Invalidate();
                return;
            }
            
            Rectangle r = new Rectangle(padding, padding, captureheight, captureheight);
            using (SolidBrush sb = new SolidBrush(DisplayColour))
            {
                using (Pen p = new Pen(Color.Black, 1))
                {
                    e.Graphics.FillRectangle(sb, r);
                    e.Graphics.DrawRectangle(p, r);
                }
            }
            
            e.Graphics.DrawString(Text, Font, Brushes.Black, new PointF(
                padding + captureheight + padding, Height/2f - textsize.Height/2f));

            if (MouseOver)
            {
                e.Graphics.DrawRectangle(Pens.Orange, new Rectangle(0, 0, Width - 1, Height - 1));
            }
        }

        private void MassColourButton_MouseEnter(object sender, EventArgs e)
        {
            MouseOver = true;
            Invalidate();
        }

        private void MassColourButton_MouseLeave(object sender, EventArgs e)
        {
            MouseOver = false;
            Invalidate();
        }
    }
}
