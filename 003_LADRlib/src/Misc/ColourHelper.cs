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
        /// order (K. L. Kelly's colours of maximum contrast, without white), as "#RRGGBB" text.
        /// </summary>
        public static readonly string[] indexcolors = new string[]
        {
            "#222222", "#F3C300", "#875692", "#F38400", "#A1CAF1", "#BE0032", "#C2B280",
            "#848482", "#008856", "#E68FAC", "#0067A5", "#F99379", "#604E97", "#F6A600",
            "#B3446C", "#DCD300", "#882D17", "#8DB600", "#654522", "#E25822", "#2B3D26"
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
