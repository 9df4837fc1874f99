/*
 * Reads pixel colours out of GDI+ bitmaps through unsafe pointers over locked bitmap data. Bitmaps
 * not already in 24-bit RGB or 32-bit ARGB format are first redrawn into a 24-bit copy by
 * ImageToFormat. ExtractColourMapFromBitmap averages a few horizontal rows into one colour per
 * column, while ExtractColourFromBitmap returns every pixel. All three methods return null on
 * failure instead of throwing.
 */
using LADRlib.Misc;
using System;
using System.Drawing;
using System.Drawing.Imaging;


namespace LADRlib.Util
{
    public static class Bitmaps
    {

        /// <summary>
        /// Redraws the image at the origin onto a new bitmap of the requested format and the same
        /// DPI. On success the input image is disposed, so callers must pass an image they no
        /// longer need, which is why the extract methods pass a clone.
        /// </summary>
        public static Bitmap ImageToFormat(Image imageIn, System.Drawing.Imaging.PixelFormat Format)
        {
            try
            {
                Bitmap bmp = new Bitmap(imageIn.Width, imageIn.Height, Format);
                bmp.SetResolution(imageIn.HorizontalResolution, imageIn.VerticalResolution);

                using (Graphics gr = Graphics.FromImage(bmp))
                {
                    gr.DrawImage(imageIn, 0, 0);
                }
                imageIn.Dispose();
                return bmp;
            }
            catch
            {
                return null;
            }
        }

        public static unsafe Colour[] ExtractColourMapFromBitmap(Bitmap aBitmap)
        {
            if (aBitmap == null)
            {
                return null;
            }
            try
            {
                if (!(aBitmap.PixelFormat == PixelFormat.Format24bppRgb) & !(aBitmap.PixelFormat == PixelFormat.Format32bppArgb))
                {
                    // Converting a clone leaves the caller's bitmap undisposed; if conversion
                    // fails, the null bitmap throws on the next line and the method returns null.
                    aBitmap = ImageToFormat((Image)aBitmap.Clone(), PixelFormat.Format24bppRgb);
                }
                
                Rectangle Rect = new Rectangle(0, 0, aBitmap.Width, aBitmap.Height);

                int W = Rect.Width;
                int H = Rect.Height;
                // Per-column sums across the sampled rows; H1 counts the rows so the sums can be
                // averaged.
                int[] G1 = new int[W];
                int[] R1 = new int[W];
                int[] B1 = new int[W];
                int[] A1 = new int[W];
                int H1 = 0;

                // Want the middle of the bitmap for the cal-map...

                int R3 = H / 4;
                // Rows are sampled at quarter steps from H/4 to 3H/4, e.g. H=100 gives rows 25, 50
                // and 75. Heights 3 to 10 use only the middle row H/2, and heights of 1 or 2 use
                // row 0; H=11 gives four rows (2, 4, 6, 8) because of integer division.
                int R4 = H * 3 / 4;
                int Rstep = H / 4;
                if(H <= 2)
                {
                    R3 = 0;
                    R4 = 0;
                    Rstep = 1;
                }
                else
                {
                    if(H <= 10)
                    {
                        R3 = H / 2;
                        R4 = H / 2;
                        Rstep = H / 2;
                    }
                }

                // Locked read-only in the bitmap's own format so the byte layout matches Nch
                // below.
                BitmapData bmpData = aBitmap.LockBits(Rect, ImageLockMode.ReadOnly, aBitmap.PixelFormat);


                // Bytes per pixel: 3 for the 24-bit format, 4 for 32-bit; no other format reaches
                // this point after the conversion above.
                int Nch = 3;
                if(aBitmap.PixelFormat == PixelFormat.Format32bppArgb)
                {
                    Nch = 4;
                }


                byte *pixelP;

                for (int y = R3; y <= R4; y+= Rstep)
                {
                    H1++;
                    for (int x = 0; x < W; x++)
                    {
                        // Rows are addressed with Stride rather than W*Nch because GDI+ may pad
                        // each row.
                        pixelP = (byte*)(void*)bmpData.Scan0 + y * bmpData.Stride;
                        byte R = pixelP[x * Nch];
                        byte G = pixelP[x * Nch + 1];
                        byte B = pixelP[x * Nch + 2];
                        // Three-byte pixels have no alpha byte and count as fully opaque.
                        byte A = 255;
                        if(Nch == 4)
                        {
                            A = pixelP[x * Nch + 3];
                        }
                        A1[x] += A;
                        B1[x] += B;
                        R1[x] += G;
                        G1[x] += R;
                    }

                }
                aBitmap.UnlockBits(bmpData);
                // Integer division truncates each average, so every result fits in a byte.
                Colour[] Result = new Colour[W];
                for(int i = 0; i < W; i++)
                {
                    Result[i] = new Colour(
                        Convert.ToByte(A1[i]/H1), 
                        Convert.ToByte(B1[i]/H1), 
                        Convert.ToByte(R1[i]/H1),
                        Convert.ToByte(G1[i]/H1));
                }
                return Result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Reads every pixel into an [x, y] array, using the same format handling and Stride
        /// addressing as the colour map but without averaging.
        /// </summary>
        public static unsafe Colour[,] ExtractColourFromBitmap(Bitmap aBitmap)
        {
            if (aBitmap == null)
            {
                return null;
            }
            try
            {
                if (!(aBitmap.PixelFormat == PixelFormat.Format24bppRgb) & !(aBitmap.PixelFormat == PixelFormat.Format32bppArgb))
                {
                    aBitmap = ImageToFormat((Image)aBitmap.Clone(), PixelFormat.Format24bppRgb);
                }

                Rectangle Rect = new Rectangle(0, 0, aBitmap.Width, aBitmap.Height);

                int W = Rect.Width;
                int H = Rect.Height;

                Colour[,] colourArray = new Colour[W, H];

                BitmapData bmpData = aBitmap.LockBits(Rect, ImageLockMode.ReadOnly, aBitmap.PixelFormat);


                int Nch = 3;
                if (aBitmap.PixelFormat == PixelFormat.Format32bppArgb)
                {
                    Nch = 4;
                }

                byte* pixelP;

                for (int y = 0; y < H; y++)
                {
                    for (int x = 0; x < W; x++)
                    {
                        pixelP = (byte*)(void*)bmpData.Scan0 + y * bmpData.Stride;
                        byte R = pixelP[x * Nch];
                        byte G = pixelP[x * Nch + 1];
                        byte B = pixelP[x * Nch + 2];
                        byte A = 255;
                        if (Nch == 4)
                        {
                            A = pixelP[x * Nch + 3];
                        }
                        Colour C = new Colour(A, B, G, R);
                        colourArray[x, y] = C;
                    }
                }
                aBitmap.UnlockBits(bmpData);
                return colourArray;
            }
            catch
            {
                return null;
            }
        }

    }

}
