/*
 * Converts colours between RGB bytes and an HSL form where alpha, hue, saturation and lightness
 * are all fractions from 0 to 1. RGB2HSL gets lightness from the midpoint of the largest and
 * smallest channel, and hue from which channel is largest. HSL2RGB reverses this through two
 * intermediate levels and the piecewise hue ramp in ColorCalc. Inputs are clamped with
 * RangeLimitTo1, so out-of-range values saturate. ColourHSL holds the four fractions and offers
 * byte, degree and percent views that write back to the same fields.
 */
using System;


namespace LADRlib.Misc
{
	public static partial class ColourHelper
	{
		/// <summary>
		/// Returns every component as a fraction of 1, with alpha copied from rgb.Ad. For pure red
		/// (255,0,0): max is 1, min is 0, l is 0.5, s is 1 and h is 0.
		/// </summary>
		public static ColourHSL RGB2HSL(Colour rgb)
		{
			double r = RangeLimitTo1((rgb.R / 255f));
			double g = RangeLimitTo1((rgb.G / 255f));
			double b = RangeLimitTo1((rgb.B / 255f));

			double min = Math.Min(Math.Min(r, g), b);
			double max = Math.Max(Math.Max(r, g), b);
            double delta = max - min;

			double h = 0.0d;
			double s = 0.0d;
			double l = (double)((max + min) / 2.0d);

			// A zero delta means all three channels are equal, a grey, so hue and saturation stay
			// 0.
			if (delta != 0.0d)
			{
				if (l < 0.5)
				{
					s = (double)(delta / (max + min));
				}
				else
				{
					s = (double)(delta / (2.0d - max - min));
				}

				// Hue is first measured in sixths of the wheel: red-max colours sit around 0,
				// green-max around 2 and blue-max around 4, shifted by the other two channels.
				if (r == max)
				{
					h = ((g - b) / (double)delta);
				}
				else if (g == max)
				{
					h = 2.0d + ((b - r) / (double)delta);
				}
				else if (b == max)
				{
					h = 4.0d + ((r - g) / (double)delta);
				}
			}

			// Red-max hues can be negative. For (255,0,128), h is about -0.502, which wraps to
			// 5.498 and divides down to about 0.916.
			h %= 6d;
			if (h < 0d)
			{
				h += 6d;
			}
			h = RangeLimitTo1(h / 6.0d);

            ColourHSL xHSL = new ColourHSL(rgb.Ad, h, s, l);
			return xHSL;
		}

        public static Colour HSL2RGB(ColourHSL HSL)
		{
			double hue = RangeLimitTo1(HSL.H) * 6d;
			double saturation = RangeLimitTo1(HSL.S);
			double lightness = RangeLimitTo1(HSL.L);

			byte r, g, b;

			// With no saturation every channel equals lightness, so L 0.5 gives grey 128.
			if (saturation == 0d)
			{
				r = (byte)Math.Round(lightness * 255d);
				g = (byte)Math.Round(lightness * 255d);
				b = (byte)Math.Round(lightness * 255d);
			}
			else
			{
				double tempHue = hue / 6d;

				double tempR, tempG, tempB;

				double tHue, tSaturation, tLightness;

				tHue = tempHue;
				tSaturation = saturation;
				tLightness = lightness;

				double tcb;

				// tcb is the highest channel level and tca the lowest, mirrored around lightness.
				// With S 1 and L 0.5 they are 1 and 0.
				if (tLightness < 0.5)
				{
					tcb = tLightness * (1d + tSaturation);
				}
				else
				{
					tcb = (tLightness + tSaturation) - (tLightness * tSaturation);
				}

				double tca = 2 * tLightness - tcb;

				// Red and blue sample the hue ramp a third of a turn either side of green.
				tempR = tHue + 0.333333333333333d;
				tempG = tHue;
				tempB = tHue - 0.333333333333333d;

				tempR = ColorCalc(tempR, tca, tcb);
				tempG = ColorCalc(tempG, tca, tcb);
				tempB = ColorCalc(tempB, tca, tcb);

				r = (byte)RangeLimitTo255(Math.Round(tempR * 255d));
				g = (byte)RangeLimitTo255(Math.Round(tempG * 255d));
				b = (byte)RangeLimitTo255(Math.Round(tempB * 255d));
			}
			return new Colour(HSL.ByteA,r, g, b);
		}

		private static double RangeLimitTo1(double Number)
		{
			if (Number < 0d)
			{
				return 0d;
			}
			else if (Number > 1d)
			{
				return 1d;
			}
			else
			{
				return Number;
			}
		}

		private static double RangeLimitTo255(double Number)
		{
			if (Number < 0d)
			{
				return 0d;
			}
			else if (Number > 255d)
			{
				return 255d;
			}
			else
			{
				return Number;
			}
		}

		/// <summary>
		/// Maps a hue position to a channel level. c is wrapped once into 0 to 1, since the
		/// callers' offsets reach at most a third outside it. The level rises from t1 to t2 over
		/// the first sixth, holds t2 up to one half, falls back to t1 by two thirds and stays at t1
		/// after that.
		/// </summary>
		private static double ColorCalc(double c, double t1, double t2)
		{
			if (c < 0)
			{
				c++;
			}

			if (c > 1)
			{
				c--;
			}

			if (6d * c < 1)
			{
				return t1 + ((t2 - t1) * 6d * c);
			}
			else if (2d * c < 1)
			{
				return t2;
			}
			else if (3d * c < 2)
			{
				return t1 + ((t2 - t1) * (0.6666666666666666d - c) * 6d);
			}
			else
			{
				return t1;
			}
		}
	}

    [Serializable]
    public class ColourHSL
    {
        public double A = 1.0d;
        public double H = 1.0d;
        public double S = 1.0d;
        public double L = 1.0d;

        /// <summary>
        /// The byte and decimal views are excluded from XML, so only the four doubles are
        /// serialised. Convert.ToByte rounds to the nearest even value, so H 0.5 reads as 128, and
        /// it throws OverflowException when the scaled value falls outside the byte range.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public byte ByteA
        {
            get
            {
                return Convert.ToByte(A * 255);
            }
            set
            {
                A = (double)value / 255.0d;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public byte ByteH
        {
            get
            {
                return Convert.ToByte(H * 255);
            }
            set
            {
                H = (double)value / 255.0d;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public byte ByteS
        {
            get
            {
                return Convert.ToByte(S * 255);
            }
            set
            {
                S = (double)value / 255.0d;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public byte ByteL
        {
            get
            {
                return Convert.ToByte(L * 255);
            }
            set
            {
                L = (double)value / 255.0d;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double DecA
        {
            get
            {
                return A * 100d;
            }
            set
            {
                A = value / 100d;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double DecH
        {
            get
            {
                return H* 360d;
            }
            set
            {
                H = value / 360d;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public double DecS
        {
            get
            {
                return S * 100d;
            }
            set
            {
                S = value / 100d;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public double DecL
        {
            get
            {
                return L * 100d;
            }
            set
            {
                L = value / 100d;
            }
        }

        public ColourHSL()
        {

        }

        /// <summary>
        /// Each byte is divided by 255, so 128 becomes about 0.502.
        /// </summary>
        public ColourHSL(byte _A, byte _H, byte _S, byte _L)
        {
            ByteA = _A;
            ByteH = _H;
            ByteS = _S;
            ByteL = _L;
        }

        public ColourHSL(double _A, double _H, double _S, double _L)
        {
            A = _A;
            H = _H;
            S = _S;
            L = _L;
        }

        public override string ToString()
        {
            return "{AHSL:" + A.ToString() + "," + H.ToString() + "," + S.ToString() + "," + L.ToString() + "}";
        }


        public ColourHSL Clone()
        {
            ColourHSL other = new ColourHSL();
            other.A = A;
            other.H = H;
            other.S = S;
            other.L = L;
            return other;
        }
    }
}
