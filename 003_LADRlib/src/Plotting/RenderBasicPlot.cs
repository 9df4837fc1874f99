/*
 * Draws simple line or scatter charts of numeric series onto a caller-supplied Graphics of size w
 * by h. Render places the values at equal horizontal steps in list order, while RenderXY maps
 * paired X and Y lists onto both axes. Both methods share one layout: a 50-pixel margin, a left
 * strip widened by the measured width of a number to hold labels, data drawn in red, five rounded
 * Y-axis labels with ticks, and a black outline of the plot area drawn last. Neither method
 * disposes the Graphics, and the only setting either changes on it is the smoothing mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace LADRlib.Plotting
{
    public static class RenderBasicPlot
    {
        /// <summary>
        /// A series with fewer than two values draws nothing. The Y axis runs from the series
        /// minimum at the bottom of the plot area to the maximum at the top.
        /// </summary>
        public static void Render(Graphics g, Int32 w, Int32 h, List<double> Values, Boolean ShowLine, Boolean ShowSpots)
        {
            if (Values.Count <= 1) { return; }

            Int32 iTickLength = 3;

            g.SmoothingMode = SmoothingMode.HighQuality;

            if (Values == null || Values.Count <= 0)
            {
                return;
            }
            //We want a blank area around the border of our output and a bit extra for labels on the left.
            Int32 YBuffer = 50;
            // Bounds starts as the surface inset by 50 pixels on every side; for w = 400 it is 300
            // wide from x = 50 before the label strip is removed.
            Rectangle Bounds = new Rectangle(YBuffer, YBuffer, w - (YBuffer * 2), h - (YBuffer * 2));

            // The label strip width is the text width of the series minimum, converted to a whole
            // number, plus 5 pixels. Bounds moves right and narrows by that amount, so the plot
            // keeps its right edge.
            Int32 iMaxValue = Convert.ToInt32(Values.Min());
            SizeF stMyTextSize = g.MeasureString(iMaxValue.ToString(), SystemFonts.MenuFont);
            Int32 iMyTextOffset = Convert.ToInt32(stMyTextSize.Width) + 5; //5 for padding

            Bounds.X += iMyTextOffset;
            Bounds.Width -= iMyTextOffset;

            Double dMin = Values.Min();
            Double dMax = Values.Max();

            // A flat series would make the range zero and the scale infinite, so it is widened by
            // 10% each way; with all values 10 this gives 9 to 11. When every value is 0 the range
            // becomes 0 to 1.
            if(dMin == dMax)
            {
                dMin = dMin - Math.Abs(dMin * 0.1);
                dMax = dMax + Math.Abs(dMax * 0.1);
                if (dMin == dMax) { dMax = dMin + 1; }
            }

            Double dRangeValue = dMax - dMin;

            Double PixelsPerValueY = (Double)Bounds.Height / dRangeValue;
            // X spacing divides the width by the count, not by count minus one, so the last point
            // stops one step short of the right edge. For example, 5 values over 500 pixels sit at
            // offsets 0, 100, 200, 300 and 400.
            Double PixelsPerValueX = (Double)Bounds.Width / (Double)Values.Count;

            Double PreviousX = 0;
            Double PreviousY = 0;
            Int32 SampleNumber = 0;
            foreach (Double dY in Values)
            {
                Double CurrentX = (Bounds.Left + (SampleNumber * PixelsPerValueX));
                // Screen Y grows downward, so the value's distance above dMin is subtracted from
                // the bottom edge; dMin lands on Bounds.Bottom and dMax on Bounds.Top.
                Double CurrentY = Bounds.Top + Bounds.Height - ((dY - dMin) * PixelsPerValueY);
                if (ShowLine)
                {
                    // The first sample has no predecessor, so segments start from the second
                    // sample; each one joins to the previous point saved at the end of the loop.
                    if (SampleNumber != 0)
                    {
                        PointF ptNew = new PointF((Single)CurrentX, (Single)CurrentY);
                        PointF ptPrevious = new PointF((Single)PreviousX, (Single)PreviousY);
                        g.DrawLine(Pens.Red, ptNew, ptPrevious);
                    }
                }

                if (ShowSpots)
                {
                    Single PointSize = 5.0F;
                    PointF myNewPoint = new PointF((Single)CurrentX, (Single)CurrentY);
                    // Each spot is a 5-pixel square centred on the point.
                    g.FillRectangle(new SolidBrush(Color.Red), new RectangleF(myNewPoint.X - PointSize / 2.0F,
                        myNewPoint.Y - PointSize / 2.0F, PointSize, PointSize));
                }
                PreviousX = CurrentX;
                PreviousY = CurrentY;
                SampleNumber += 1;
            }

            Int32 iLabelsCount = 5;

            //Draw axis:
            for (Int32 iLabel = 0; iLabel < iLabelsCount; iLabel++)
            {
                // Five labels split the range into four equal steps; for 0 to 8 they read 0, 2, 4,
                // 6 and 8 from bottom to top.
                Double dValue = dMin + ((Double)dRangeValue/(iLabelsCount - 1)) * iLabel;

                Int32 iLocationY = Convert.ToInt32(Bounds.Top + Bounds.Height - ((dValue - dMin) * PixelsPerValueY));
                g.DrawLine(Pens.Black, new Point(Bounds.Left-iTickLength, iLocationY), 
                                       new Point(Bounds.Left, iLocationY));

                // Decimal places grow as the range shrinks. A range above 1 shows whole numbers,
                // 0.5 shows one decimal, 0.05 shows two, and anything at or below 0.000001 shows
                // seven. Midpoints round away from zero.
                if (dRangeValue > 1)
                {
                    dValue = Math.Round(dValue, 0, MidpointRounding.AwayFromZero);
                }
                else if (dRangeValue > 0.1)
                {
                    dValue = Math.Round(dValue, 1, MidpointRounding.AwayFromZero);
                }
                else if (dRangeValue > 0.01)
                {
                    dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                }
                else if (dRangeValue > 0.001)
                {
                    dValue = Math.Round(dValue, 3, MidpointRounding.AwayFromZero);
                }
                else if (dRangeValue > 0.0001)
                {                    
                    dValue = Math.Round(dValue, 4, MidpointRounding.AwayFromZero);
                }
                else if (dRangeValue > 0.00001)
                {
                    dValue = Math.Round(dValue, 5, MidpointRounding.AwayFromZero);
                }
                else if (dRangeValue > 0.000001)
                {
                    dValue = Math.Round(dValue, 6, MidpointRounding.AwayFromZero);
                }
                else
                {
                    dValue = Math.Round(dValue, 7, MidpointRounding.AwayFromZero);
                }

                SizeF stThisTextSize = g.MeasureString(dValue.ToString(), SystemFonts.MenuFont);

                // The label is right-aligned 5 pixels left of the plot and centred vertically on
                // its tick.
                Point plocLabel = new Point(Bounds.Left - 5 - Convert.ToInt32(stThisTextSize.Width), iLocationY - Convert.ToInt32(stThisTextSize.Height/2));

                g.DrawString(dValue.ToString(), SystemFonts.MenuFont, Brushes.Black, plocLabel);
            }

            g.DrawRectangle(Pens.Black, Bounds);

        }



        /// <summary>
        /// Throws when the two lists differ in length and draws nothing for fewer than two points.
        /// Unlike Render, X is scaled so the X minimum sits on the left edge and the X maximum on
        /// the right edge.
        /// </summary>
        public static void RenderXY(Graphics g, Int32 w, Int32 h, List<double> Xs, List<double> Ys, Boolean ShowLine, Boolean ShowSpots)
        {
            if (Xs.Count != Ys.Count)
            {
                throw new Exception("Requires equal numbers of X and Y values.");
            }

            if (Xs.Count <= 1) { return; } //No sense attempting to draw dots if we don't even have enough points for a line.

            Int32 iTickLength = 3;

            g.SmoothingMode = SmoothingMode.HighQuality;

            //We want a blank area around the border of our output and a bit extra for labels on the left.
            Int32 YBuffer = 50;
            Rectangle rctBounds = new Rectangle(YBuffer, YBuffer, w - (YBuffer * 2), h - (YBuffer * 2));

            Int32 iMaxYValue = Convert.ToInt32(Ys.Max());
            SizeF stMyTextSize = g.MeasureString(iMaxYValue.ToString(), SystemFonts.MenuFont);
            Int32 iMyTextOffset = Convert.ToInt32(stMyTextSize.Width + 5); //5 for padding

            rctBounds.X += iMyTextOffset;
            rctBounds.Width -= iMyTextOffset;

            Double dMinX, dMaxX, dMinY, dMaxY;
            dMinX = Xs.Min();  dMaxX = Xs.Max();

            //Trap equal x values
            if (dMinX == dMaxX)
            {
                // Equal X values would give a zero range, so the axis is widened to one unit
                // starting at that value.
                dMaxX = dMinX + 1;
            }

            Double dRangeX = dMaxX - dMinX;

            Double PixelsPerValueX = (Double)rctBounds.Width / dRangeX;

            dMinY = Ys.Min(); dMaxY = Ys.Max();

            //Trap zeros in y values
            if (dMinY == 0 & dMaxY == 0)
            {
                // An all-zero Y series would keep a zero range after the padding below, since 10%
                // of zero is zero, so it gets the range 0 to 1. Equal non-zero values are widened
                // by the padding instead; all 5 gives 4.5 to 5.5.
                dMinY = 0;
                dMaxY = 1;
            }

            // Adds 10% of each end's own size rather than of the range; for Y from 2 to 10 the
            // axis runs 1.8 to 11. For zero values the padding is zero.
            dMinY = dMinY - Math.Abs(dMinY * 0.1);//A small amount of padding on the Y axis.
            dMaxY = dMaxY + Math.Abs(dMaxY * 0.1);

            Double dRangeY = dMaxY - dMinY;
            Double PixelsPerValueY = (Double)rctBounds.Height / dRangeY;

            Single PointSize = 5.0F;
            GraphicsPath GP = new GraphicsPath(); //This graphics path is used to store the dots/whatever we plot. Faster than actually drawing them.

            //Draw the points first...
            PointF[] arrPts = new PointF[Xs.Count];

            for (Int32 i = 0; i < Xs.Count; i++)
            {
                Single CurrentX = (float)(rctBounds.Left + ((Xs[i] - dMinX) * PixelsPerValueX));
                Single CurrentY = (float)(rctBounds.Top + rctBounds.Height - ((Ys[i] - dMinY) * PixelsPerValueY));
                PointF MyNewPoint = new PointF(CurrentX, CurrentY);

                // Points are stored only when a line is wanted; the whole polyline is then drawn
                // once after the loop as a single red path.
                if (ShowLine)
                {
                    arrPts[i] = MyNewPoint;
                }

                if (ShowSpots)
                {
                    // Spots are collected as 5-pixel squares in GP and filled black in one call
                    // after the loop.
                    GP.AddRectangle(new RectangleF(MyNewPoint.X - PointSize / 2.0F,
                        MyNewPoint.Y - PointSize / 2.0F, PointSize, PointSize));
                }
            }

            if (ShowLine)
            {
                using (GraphicsPath GPLine = new GraphicsPath())
                {
                    GPLine.AddLines(arrPts);
                    g.DrawPath(Pens.Red, GPLine);
                }
            }

            if (ShowSpots)
            {
                g.FillPath(Brushes.Black, GP);
            }
            GP.Dispose();

            //Only show 5 labels on the axis, also -> this doesn't take into account max and min.
            Int32 iLabelsCountY = 5;

            //Draw our axis labels.
            for (Int32 iLabel = 0; iLabel < iLabelsCountY; iLabel++)
            {
                // Labels use the same five-step layout and rounding rule as Render, applied to the
                // padded Y range.
                Double dValue = dMinY + ((Double)dRangeY / (iLabelsCountY - 1)) * iLabel;

                Int32 iLocationY = Convert.ToInt32(rctBounds.Top + rctBounds.Height - ((dValue - dMinY) * PixelsPerValueY));
                g.DrawLine(Pens.Black, new Point(rctBounds.Left-iTickLength, iLocationY), new Point(rctBounds.Left, iLocationY));

                if (dRangeY > 1)
                {
                    dValue = Math.Round(dValue, 0, MidpointRounding.AwayFromZero);
                }
                else if (dRangeY > 0.1)
                {
                    dValue = Math.Round(dValue, 1, MidpointRounding.AwayFromZero);
                }
                else if (dRangeY > 0.01)
                {
                    dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                }
                else if (dRangeY > 0.001)
                {
                    dValue = Math.Round(dValue, 3, MidpointRounding.AwayFromZero);
                }
                else if (dRangeY > 0.0001)
                {
                    dValue = Math.Round(dValue, 4, MidpointRounding.AwayFromZero);
                }
                else if (dRangeY > 0.00001)
                {
                    dValue = Math.Round(dValue, 5, MidpointRounding.AwayFromZero);
                }
                else if (dRangeY > 0.000001)
                {
                    dValue = Math.Round(dValue, 6, MidpointRounding.AwayFromZero);
                }
                else
                {
                    dValue = Math.Round(dValue, 7, MidpointRounding.AwayFromZero);
                }

                SizeF stThisTextSize = g.MeasureString(dValue.ToString(), SystemFonts.MenuFont);

                Point plocLabel = new Point(rctBounds.Left - 5 -Convert.ToInt32(stThisTextSize.Width), iLocationY - Convert.ToInt32(stThisTextSize.Height/2));

                g.DrawString(dValue.ToString(), SystemFonts.MenuFont, Brushes.Black, plocLabel);
            }

            g.DrawRectangle(Pens.Black, rctBounds);
        }
    }
}
