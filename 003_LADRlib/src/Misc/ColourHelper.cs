using System;
using System.Drawing;

namespace LADRlib.Misc
{
    /// <summary>
    /// Colour helpers: a palette of distinct colours for numbering things, and lighter, darker and
    /// blended shades. (RGB2HSL and HSL2RGB are in the other part of this class.)
    /// </summary>
    public static partial class ColourHelper
    {
        /// <summary>
        /// Colours that are easy to tell apart, to give each item of a list its own colour in
        /// order (K. L. Kelly's colours of maximum contrast, without white).
        /// </summary>
        public static readonly Color[] indexcolors = new Color[]
        {
            Color.FromArgb(0x22, 0x22, 0x22), Color.FromArgb(0xF3, 0xC3, 0x00), Color.FromArgb(0x87, 0x56, 0x92),
            Color.FromArgb(0xF3, 0x84, 0x00), Color.FromArgb(0xA1, 0xCA, 0xF1), Color.FromArgb(0xBE, 0x00, 0x32),
            Color.FromArgb(0xC2, 0xB2, 0x80), Color.FromArgb(0x84, 0x84, 0x82), Color.FromArgb(0x00, 0x88, 0x56),
            Color.FromArgb(0xE6, 0x8F, 0xAC), Color.FromArgb(0x00, 0x67, 0xA5), Color.FromArgb(0xF9, 0x93, 0x79),
            Color.FromArgb(0x60, 0x4E, 0x97), Color.FromArgb(0xF6, 0xA6, 0x00), Color.FromArgb(0xB3, 0x44, 0x6C),
            Color.FromArgb(0xDC, 0xD3, 0x00), Color.FromArgb(0x88, 0x2D, 0x17), Color.FromArgb(0x8D, 0xB6, 0x00),
            Color.FromArgb(0x65, 0x45, 0x22), Color.FromArgb(0xE2, 0x58, 0x22), Color.FromArgb(0x2B, 0x3D, 0x26)
        };

        /// <summary>
        /// The colour moved Amount (0..1) of the way towards Target, channel by channel; the alpha
        /// of From is kept. Amount 0 gives From, 1 gives Target's colour.
        /// </summary>
        public static Color Blend(Color From, Color Target, float Amount)
        {
            float t = Math.Max(0f, Math.Min(1f, Amount));
            return Color.FromArgb(From.A,
                (int)Math.Round(From.R + (Target.R - From.R) * t),
                (int)Math.Round(From.G + (Target.G - From.G) * t),
                (int)Math.Round(From.B + (Target.B - From.B) * t));
        }

        public static Color Darken(this Color TheColour)
        {
            return Blend(TheColour, Color.Black, 0.2f);
        }

        public static Color DarkenMore(this Color TheColour)
        {
            return Blend(TheColour, Color.Black, 0.4f);
        }

        public static Color Lighten(this Color TheColour)
        {
            return Blend(TheColour, Color.White, 0.2f);
        }

        public static Color LightenMore(this Color TheColour)
        {
            return Blend(TheColour, Color.White, 0.4f);
        }

        /// <summary>
        /// A colour running from red (0) to blue (1); positions outside 0..1 are held at the ends.
        /// </summary>
        public static Colour PaletteRedBlue(double Position)
        {
            return new Colour(Blend(Color.Red, Color.Blue, (float)Position));
        }
    }
}
