/*
 * Draws one horizontal bar split into coloured segments, one segment per valid relative-percent
 * error in an error's history tree. Each segment's width is proportional to that error's squared
 * symmetric error. The Bitmap overload creates a white image, renders into it with a 5-pixel
 * margin and returns it for the caller to own. The other overload draws into any rectangle of a
 * given Graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LADRlib.MathLib;

namespace LADRlib.Plotting
{
    public static class RenderErrorPlotBar
    {
        public static Bitmap Render(Error Error, Int32 Width, Int32 Height)
        {
            Bitmap Result = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(Result))
            {
                g.Clear(Color.White);
                Render(Error, g, new Rectangle(5, 5, Width - 10, Height - 10));
            }
            return Result;
        }

        public static void Render(Error Error, Graphics g, Rectangle ChartBounds)
        {
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            g.FillRectangle(Brushes.White, ChartBounds);

            // Two passes run over the same list: the first sums the squared symmetric errors of
            // entries that are valid and of type RelativePercent, and the second lays out bars for
            // those same entries.
            List<Error> ErrorsList = Error.GetErrorHistoryTree();

            Double TotalSymError = 0;
            Double SumSymErrorSquared = 0;
            foreach (Error CurError in ErrorsList)
            {
                if(CurError.IsValid() && CurError.TypeOfError == ErrorType.RelativePercent)
                {
                    TotalSymError += CurError.SymmetricError;
                    SumSymErrorSquared += (CurError.SymmetricError*CurError.SymmetricError);
                }
            }
            Int32 iErrorCounter = 0;
            Single iLeftCounter = ChartBounds.Left;
            foreach (Error CurError in ErrorsList)
            {
                if(CurError.IsValid() && CurError.TypeOfError == ErrorType.RelativePercent)
                {
                    // Each share is the squared error over the sum of squares, so the shares add
                    // to 1. Errors of 3 and 4 give 9/25 and 16/25, filling 36% and 64% of the
                    // width.
                    Double PercentageValue = CurError.SymmetricError*CurError.SymmetricError / SumSymErrorSquared; //Should all equal 100% 0->1
                    Single numPercent = (Single)(ChartBounds.Width * PercentageValue);

                    RectangleF myRightBar = new RectangleF(iLeftCounter, ChartBounds.Top, numPercent, ChartBounds.Height);
                    // Colours are taken by bar index from ColourHelper.indexcolors, filled at
                    // alpha 128 and outlined at full opacity. Each segment starts where the
                    // previous one ended.
                    Color errBarColour = new LADRlib.Misc.Colour(LADRlib.Misc.ColourHelper.indexcolors[iErrorCounter]).ToNativeObject();
                    using (Pen penBarOutline = new Pen(errBarColour, 1))
                    {
                        using (SolidBrush sbBarFill = new SolidBrush(Color.FromArgb(128, errBarColour)))
                        {
                            g.FillRectangle(sbBarFill,Rectangle.Round(myRightBar));

                            g.DrawRectangle(penBarOutline, Rectangle.Round(myRightBar));
                        }
                    }
                    iErrorCounter += 1;
                    iLeftCounter += numPercent;
                }
            }

            //Draw the border of it all...
            g.DrawRectangle(Pens.Black, ChartBounds);
        }
    }
}
