using System;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

namespace LADRlib.Misc
{
    /// <summary>
    /// An ARGB colour that can be saved with projects and profiles (XML and binary), standing for a
    /// System.Drawing.Color. The bytes are the colour; the double forms are the same channels
    /// scaled to 0..1.
    /// </summary>
    [Serializable]
    public class Colour
    {
        private static readonly Random RandomSource = new Random();

        [XmlAttribute]
        public byte A = 255;
        [XmlAttribute]
        public byte R;
        [XmlAttribute]
        public byte G;
        [XmlAttribute]
        public byte B;

        #region Constructors
        /// <summary>
        /// Opaque black.
        /// </summary>
        public Colour()
        {
        }

        /// <summary>
        /// A random opaque colour when Random is true, else opaque black.
        /// </summary>
        public Colour(bool Random)
        {
            if (Random) this.Random();
        }

        public Colour(Color TheColour)
        {
            Update(TheColour);
        }

        /// <summary>
        /// An opaque colour.
        /// </summary>
        public Colour(byte _R, byte _G, byte _B)
        {
            R = _R;
            G = _G;
            B = _B;
        }

        public Colour(byte _A, byte _R, byte _G, byte _B)
        {
            A = _A;
            R = _R;
            G = _G;
            B = _B;
        }

        /// <summary>
        /// Reads hexadecimal text, "RRGGBB" (opaque) or "AARRGGBB", with or without a leading "#",
        /// as ToString writes it. Throws a FormatException for anything else.
        /// </summary>
        public Colour(string Hex)
        {
            string Digits = (Hex ?? "").Trim();
            if (Digits.StartsWith("#")) Digits = Digits.Substring(1);
            if ((Digits.Length != 6 && Digits.Length != 8) || !uint.TryParse(Digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out uint Value))
                throw new FormatException("\"" + Hex + "\" is not a colour in hexadecimal notation (#RRGGBB or #AARRGGBB).");
            if (Digits.Length == 8) A = (byte)(Value >> 24);
            R = (byte)(Value >> 16);
            G = (byte)(Value >> 8);
            B = (byte)Value;
        }
        #endregion

        #region Channels as 0..1
        [XmlIgnore]
        public double Ad { get { return A / 255.0; } }
        [XmlIgnore]
        public double Rd { get { return R / 255.0; } }
        [XmlIgnore]
        public double Gd { get { return G / 255.0; } }
        [XmlIgnore]
        public double Bd { get { return B / 255.0; } }
        #endregion

        /// <summary>
        /// Makes this a random opaque colour.
        /// </summary>
        public void Random()
        {
            byte[] Channels = new byte[3];
            lock (RandomSource)
            {
                RandomSource.NextBytes(Channels);
            }
            A = 255;
            R = Channels[0];
            G = Channels[1];
            B = Channels[2];
        }

        /// <summary>
        /// Takes over the channels of a System.Drawing.Color.
        /// </summary>
        public void Update(Color TheColour)
        {
            A = TheColour.A;
            R = TheColour.R;
            G = TheColour.G;
            B = TheColour.B;
        }

        public Color ToNativeObject()
        {
            return Color.FromArgb(A, R, G, B);
        }

        /// <summary>
        /// The same colour at the given opacity (0..255), e.g. for faded fills.
        /// </summary>
        public Color ToNativeObject(int Alpha)
        {
            return Color.FromArgb(Alpha, R, G, B);
        }

        public Colour Clone()
        {
            return new Colour(A, R, G, B);
        }

        /// <summary>
        /// How far apart two colours are: the distance between them in ARGB space, in byte steps
        /// (0 for the same colour, about 510 between transparent black and opaque white).
        /// </summary>
        public double Delta(Colour Other)
        {
            double dA = A - Other.A;
            double dR = R - Other.R;
            double dG = G - Other.G;
            double dB = B - Other.B;
            return Math.Sqrt(dA * dA + dR * dR + dG * dG + dB * dB);
        }

        /// <summary>
        /// Colours are equal when all four channels are.
        /// </summary>
        public override bool Equals(object obj)
        {
            Colour Other = obj as Colour;
            return Other != null && A == Other.A && R == Other.R && G == Other.G && B == Other.B;
        }

        public override int GetHashCode()
        {
            return (A << 24) | (R << 16) | (G << 8) | B;
        }

        /// <summary>
        /// "#RRGGBB" for an opaque colour, "#AARRGGBB" otherwise.
        /// </summary>
        public override string ToString()
        {
            return ToString(A != 255);
        }

        /// <summary>
        /// "#AARRGGBB" when IncludeAlpha, else "#RRGGBB".
        /// </summary>
        public string ToString(bool IncludeAlpha)
        {
            string RGB = R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
            return "#" + (IncludeAlpha ? A.ToString("X2") : "") + RGB;
        }
    }
}
