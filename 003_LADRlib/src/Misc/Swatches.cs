using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LADRlib.Misc
{
    /// <summary>
    /// Small images showing a colour or a colour map, for lists and pickers.
    /// </summary>
    public static class Swatches
    {
        /// <summary>
        /// A Width × Height image filled with the colour. A see-through colour is drawn over a
        /// grey and white chequer so its transparency shows.
        /// </summary>
        public static Bitmap ColourSwatch(Color TheColour, int Width, int Height)
        {
            Bitmap Swatch = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(Swatch))
            {
                if (TheColour.A < 255)
                {
                    using (HatchBrush Chequer = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.White))
                    {
                        g.FillRectangle(Chequer, 0, 0, Swatch.Width, Swatch.Height);
                    }
                }
                using (SolidBrush Fill = new SolidBrush(TheColour))
                {
                    g.FillRectangle(Fill, 0, 0, Swatch.Width, Swatch.Height);
                }
            }
            return Swatch;
        }

        /// <summary>
        /// A swatch of two colours, Top over Bottom, as for the two masses of a ratio.
        /// </summary>
        public static Bitmap ColourSwatch(Color Top, Color Bottom, int Width, int Height)
        {
            Bitmap Swatch = ColourSwatch(Bottom, Width, Height);
            using (Bitmap TopHalf = ColourSwatch(Top, Width, Math.Max(1, Height / 2)))
            using (Graphics g = Graphics.FromImage(Swatch))
            {
                g.DrawImageUnscaled(TopHalf, 0, 0);
            }
            return Swatch;
        }

        /// <summary>
        /// A Width × Height image of the colour map running from left (0) to right (1), with Text
        /// written in the middle when it is not empty.
        /// </summary>
        public static Bitmap ColourSwatch(ColourMap Map, int Width, int Height, string Text)
        {
            Bitmap Swatch = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(Swatch))
            {
                for (int x = 0; x < Swatch.Width; x++)
                {
                    double Progress = Swatch.Width == 1 ? 0 : (double)x / (Swatch.Width - 1);
                    using (Pen p = new Pen(Map.GetColour(Progress).ToNativeObject()))
                    {
                        g.DrawLine(p, x, 0, x, Swatch.Height - 1);
                    }
                }
                if (!string.IsNullOrEmpty(Text))
                {
                    using (StringFormat Centre = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        g.DrawString(Text, SystemFonts.DefaultFont, Brushes.Black, new RectangleF(0, 0, Swatch.Width, Swatch.Height), Centre);
                    }
                }
            }
            return Swatch;
        }
    }
}
