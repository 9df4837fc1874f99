/*
 * Draws a histogram of counted bins onto a Graphics cleared to white, in one of four orientations
 * that set which edge the bars grow from. The list overload picks a bin count, either the one
 * given or one from AutomaticChannels, and has ValueStats.MakeHistogram build the bins. It then
 * passes them to the Histogram overload, which does all the drawing. That overload sizes its
 * margin from the rounded min and max labels and draws the frame, an optional zero line, the range
 * labels, bin boundary ticks, a count scale and finally the bars. It returns the plot rectangle it
 * used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using LADRlib.MathLib;

namespace LADRlib.Plotting
{
    public static class RenderHistogram
    {
        /// <summary>
        /// Picks decimal places for the min and max labels from the value range. A range of 1 or
        /// more gives 0, 0.5 gives 1 and 0.05 gives 2, continuing down to 9 for a range below
        /// 0.00000001.
        /// </summary>
        private static Int32 AppropriatePrecisionFromRange(Double MinChartValue, Double MaxChartValue)
        {
            Double Range = MaxChartValue - MinChartValue;
            Int32 Precision = 0;
            if (Range < 0.00000001)
            { Precision = 9; }
            else if (Range < 0.0000001)
            { Precision = 8; }
            else if (Range < 0.000001)
            { Precision = 7; }
            else if (Range < 0.00001)
            { Precision = 6; }
            else if (Range < 0.0001)
            { Precision = 5; }
            else if (Range < 0.001)
            { Precision = 4; }
            else if (Range < 0.01)
            { Precision = 3; }
            else if (Range < 0.1)
            { Precision = 2; }
            else if (Range < 1)
            { Precision = 1; }
            return Precision;
        }
        /// <summary>
        /// Returns a recommended number of histogram channels using the Freedman-Diaconis rule if there are greater than two values ```values```. Otherwise returns 1.
        /// </summary>
        /// <param name="Values"></param>
        /// <returns></returns>
        public static Int32 AutomaticChannels(List<Double> Values)
        {
            if(Values == null || Values.Count <= 2)
            {
                return 1;
            }
            // bin width of a histogram using the Freedman-Diaconis rule
            // union over of the min and max over each data set, use this to find range
            Dictionary<Statistic, Double> Dict = ValueStats.SinglePassStats<Double>(Values, new List<Statistic>() {Statistic.Min, Statistic.Max, Statistic.StdDev, Statistic.N});
            Double dSampleStandardDev = Dict[Statistic.StdDev]; //sample standadard deviation
            Double dSampleSize = Dict[Statistic.N]; //Sample size

            // The bin width is 3.49 times the standard deviation times n to the power -1/3. For n
            // = 8 and a deviation of 2 it is 3.49, so a span of 10 needs ceil(10 / 3.49) = 3 bins.
            Double dBin = 3.49*dSampleStandardDev*Math.Pow(dSampleSize,-1.0/3.0);
            // The span is divided by the bin width and rounded up; when every value is equal the
            // deviation is 0, so a single bin is returned instead.
            if (!(dBin > 0))
            {
                return 1;
            }
            Int32 iNoOfBins = Convert.ToInt32(Math.Ceiling((Dict[Statistic.Max] - Dict[Statistic.Min])/dBin));
            // The result is kept at one bin or more.
            if(iNoOfBins < 1)
            {
                iNoOfBins = 1;
            }
            return iNoOfBins;
        }

        /// <summary>
        /// Returns Rectangle.Empty without drawing when there are no values; a null channel count
        /// leaves the choice to AutomaticChannels.
        /// </summary>
        public static Rectangle Render(Graphics g, Int32 w, Int32 h, List<Double> Values, Int32? _NumChannels, HistogramOrientation Orientation, Color FillColour, Color LineColour)
        {
            if (Values == null || Values.Count <= 0)
            {
                return Rectangle.Empty;
            }
            Int32 _Bins = 0;
            if(_NumChannels == null)
            {
                _Bins = RenderHistogram.AutomaticChannels(Values);
            }
            else
            {
                _Bins = (Int32)_NumChannels;
            }
            // ValueStats.MakeHistogram divides the values into that many bins before the drawing
            // overload is called.
            ValueStats.Histogram Hist = ValueStats.MakeHistogram(Values, _Bins);
            return Render(g, w, h, Hist, Orientation, FillColour, LineColour);
        }

        public static Rectangle Render(Graphics g, Int32 w, Int32 h, ValueStats.Histogram Histo, HistogramOrientation Orientation, Color FillColour, Color LineColour)
        {

            Int32 iTickLength = 3;

            g.SmoothingMode = SmoothingMode.HighQuality;
            // The whole surface is cleared to white, so anything already drawn on g is lost.
            g.Clear(Color.White);

            Int32 iPrec = AppropriatePrecisionFromRange(Histo.Min, Histo.Max);

            // Min and max are rounded to that precision before measuring, so the margin fits the
            // text that is actually drawn.
            string sMaxValue = Math.Round(Histo.Max, iPrec, MidpointRounding.AwayFromZero).ToString();
            string sMinValue = Math.Round(Histo.Min, iPrec, MidpointRounding.AwayFromZero).ToString();

            SizeF stMaxValue = g.MeasureString(sMaxValue, SystemFonts.MenuFont);
            SizeF stMinValue = g.MeasureString(sMinValue, SystemFonts.MenuFont);
            // The margin on all four sides is 110% of the largest width or height of the two range
            // labels, rounded up. Labels of 20 by 13 pixels give a 22-pixel margin and a plot of w
            // - 44 by h - 44.
            Int32 iMaxLabelHeight = Convert.ToInt32(Math.Ceiling(new List<Single>() { stMaxValue.Width, stMaxValue.Height, stMinValue.Width, stMinValue.Height }.Max()*1.1));
            Rectangle rctBounds = new Rectangle(iMaxLabelHeight, iMaxLabelHeight, w - (iMaxLabelHeight * 2), h - (iMaxLabelHeight * 2));

            using (SolidBrush sbPen = new SolidBrush(LineColour))
            {
                using (Pen pTick = new Pen(LineColour))
                {
                    g.FillRectangle(Brushes.White, rctBounds);
                    g.DrawRectangle(pTick, rctBounds);

                    if(Histo.Min < 0)
                    {   //If that is the case, we need the bottom (or other) axis to show 0 (ie. the mean)
                        // The zero line sits |Min| / (Max - Min) of the way along the value axis.
                        // With Min -2, Max 6 and a 400-pixel span it is 100 pixels in from the
                        // minimum edge, and it is labelled on both sides.
                        PointF myZeroLoc = new PointF();
                        PointF myZeroLocTick = new PointF();
                        PointF myZeroLocLabel1 = new PointF();
                        PointF myZeroLocLabel2 = new PointF();
                        string sZeroLabel = "0";
                        SizeF stZeroLabel = g.MeasureString(sZeroLabel, SystemFonts.MenuFont);
                        switch (Orientation)
                        {
                            case HistogramOrientation.LeftToRight:
                            case HistogramOrientation.RightToLeft:
                                {
                                    // In the horizontal orientations the value axis runs down from
                                    // the top, so the zero line is horizontal, with labels to its
                                    // left and right.
                                    myZeroLoc = new PointF(rctBounds.Left, rctBounds.Top + (float)(Math.Abs(Histo.Min) * (rctBounds.Height / (Histo.Max - Histo.Min))));
                                    myZeroLocTick = new PointF(rctBounds.Right,myZeroLoc.Y);
                                    myZeroLocLabel1 = new PointF(rctBounds.Left - stZeroLabel.Width - iTickLength, myZeroLoc.Y - stZeroLabel.Height / 2);
                                    myZeroLocLabel2 = new PointF(rctBounds.Right + iTickLength, myZeroLoc.Y - stZeroLabel.Height / 2);

                                    break;
                                }
                            case HistogramOrientation.TopToBottom:
                            case HistogramOrientation.BottomToTop:
                                {
                                    // In the vertical orientations the value axis runs right from
                                    // the left edge, so the zero line is vertical, with labels
                                    // above and below.
                                    myZeroLoc = new PointF(rctBounds.Left + (float)(Math.Abs(Histo.Min) * (rctBounds.Width / (Histo.Max - Histo.Min))), rctBounds.Top);
                                    myZeroLocTick = new PointF(myZeroLoc.X, rctBounds.Bottom);
                                    myZeroLocLabel1 = new PointF(myZeroLoc.X - stZeroLabel.Width / 2, rctBounds.Top - stZeroLabel.Height - iTickLength);
                                    myZeroLocLabel2 = new PointF(myZeroLoc.X - stZeroLabel.Width / 2, rctBounds.Bottom + iTickLength);

                                    break;
                                }
                        }
                            
                        g.DrawString(sZeroLabel, SystemFonts.MenuFont, sbPen, myZeroLocLabel1);
                        g.DrawString(sZeroLabel, SystemFonts.MenuFont, sbPen, myZeroLocLabel2);
                        g.DrawLine(pTick, myZeroLoc, myZeroLocTick);
                    }

                    PointF myMaxLocLabel1 = new PointF();
                    PointF myMaxLocLabel2 = new PointF();
                    PointF myMinLocLabel1 = new PointF();
                    PointF myMinLocLabel2 = new PointF();

                    switch (Orientation)
                    {
                        case HistogramOrientation.TopToBottom:
                        case HistogramOrientation.BottomToTop:
                            {
                                // Vertical orientations put the minimum at the left end and the
                                // maximum at the right end, each labelled above and below the
                                // frame.
                                myMaxLocLabel1 = new PointF(rctBounds.Right - stMaxValue.Width, rctBounds.Top - stMaxValue.Height - iTickLength);
                                myMaxLocLabel2 = new PointF(rctBounds.Right - stMaxValue.Width, rctBounds.Bottom + iTickLength);
                                myMinLocLabel1 = new PointF(rctBounds.Left, rctBounds.Top- stMinValue.Height - iTickLength);
                                myMinLocLabel2 = new PointF(rctBounds.Left, rctBounds.Bottom + iTickLength);

                                break;
                            }
                        case HistogramOrientation.LeftToRight:
                        case HistogramOrientation.RightToLeft:
                            {
                                // Horizontal orientations put the minimum at the top and the
                                // maximum at the bottom, each labelled to the left and right of
                                // the frame.
                                myMaxLocLabel1 = new PointF(rctBounds.Left - stMaxValue.Width - iTickLength, rctBounds.Bottom - stMaxValue.Height);
                                myMaxLocLabel2 = new PointF(rctBounds.Right + iTickLength, rctBounds.Bottom - stMaxValue.Height);
                                myMinLocLabel1 = new PointF(rctBounds.Left - stMaxValue.Width - iTickLength, rctBounds.Top);
                                myMinLocLabel2 = new PointF(rctBounds.Right + iTickLength, rctBounds.Top);

                                break;
                            }
                    }

                    g.DrawString(sMaxValue, SystemFonts.MenuFont, sbPen, myMaxLocLabel1);
                    g.DrawString(sMaxValue, SystemFonts.MenuFont, sbPen, myMaxLocLabel2);
                    g.DrawString(sMinValue, SystemFonts.MenuFont, sbPen, myMinLocLabel1);
                    g.DrawString(sMinValue, SystemFonts.MenuFont, sbPen, myMinLocLabel2);

                    //Add tick marks.
                    for (int BinNo = 1; BinNo < Histo.Bins.Count; BinNo++)
                    {
                        // Ticks mark only the inner bin boundaries, at BinNo / bin count along the
                        // value axis, pointing outward from the edge the bars start at. For
                        // example, 4 bins over 400 pixels give ticks at 100, 200 and 300.
                        Point ptDepth1 = new Point();
                        Point ptDepth2 = new Point();
                        {
                            switch (Orientation)
                            {
                                case HistogramOrientation.BottomToTop:
                                    {
                                        ptDepth1 = new Point(rctBounds.Left + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Width), rctBounds.Bottom);
                                        ptDepth2 = new Point(ptDepth1.X, ptDepth1.Y + iTickLength);
                                        break;
                                    }
                                case HistogramOrientation.TopToBottom:
                                    {
                                        ptDepth1 = new Point(rctBounds.Left + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Width), rctBounds.Top);
                                        ptDepth2 = new Point(ptDepth1.X, ptDepth1.Y - iTickLength);
                                        break;
                                    }
                                case HistogramOrientation.LeftToRight:
                                    {
                                        ptDepth1 = new Point(rctBounds.Left, rctBounds.Top + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Height));
                                        ptDepth2 = new Point(ptDepth1.X-iTickLength, ptDepth1.Y);
                                        break;
                                    }
                                case HistogramOrientation.RightToLeft:
                                    {
                                        ptDepth1 = new Point(rctBounds.Right, rctBounds.Top + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Height));
                                        ptDepth2 = new Point(ptDepth1.X + iTickLength, ptDepth1.Y);
                                        break;
                                    }
                            }
                        }
                        g.DrawLine(pTick, ptDepth1, ptDepth2);
                    }
                    
                    //Find the maximum counts in any give bin
                    if(Histo.Bins != null)
                    {
                        // iMaxBins becomes the largest Bin.Count, starting from 0.
                        Int32 iMaxBins = 0;
                        Double VectorSize = 1;
                        foreach(ValueStats.HistogramBin Bin in Histo.Bins)
                        {
                            if(Bin.Count > iMaxBins) { iMaxBins = Bin.Count;}
                        }
                        {
                            Int32 StepSize = 1;
                            // StepSize is the largest of 10, 100, 1000, 10000 and 100000 that the
                            // maximum count exceeds, or 1 when the maximum is 10 or less; a
                            // maximum of exactly 100 gives 10.
                            if (iMaxBins > 100000)
                                StepSize = 100000;
                            else if (iMaxBins > 10000)
                                StepSize = 10000;
                            else if (iMaxBins > 1000)
                                StepSize = 1000;
                            else if (iMaxBins > 100)
                                StepSize = 100;
                            else if (iMaxBins > 10)
                                StepSize = 10;
                            else
                                StepSize = 1;

                            // VectorSize is the count that fills the full depth of the plot: the
                            // maximum rounded down to a step, plus one step. A maximum of 37 gives
                            // step 10, NoLines 4 and VectorSize 40, with scale marks 10, 20 and 30
                            // at 1/4, 2/4 and 3/4 of the depth.
                            Int32 NoLines = (iMaxBins / StepSize) + 1;
                            VectorSize = (StepSize * NoLines);

                            // Marks at 0 and at the full depth are not drawn; a maximum of 0 gives
                            // NoLines 1 and no marks at all.
                            for (Int32 LineNo = 1; LineNo < NoLines; LineNo++)
                            {
                                Point ptWidth1 = new Point();
                                Point ptWidth2 = new Point();
                                PointF BottomTextLocation = new PointF();

                                Int32 ThisValue = (LineNo * StepSize);

                                SizeF stThisTextSize = g.MeasureString(ThisValue.ToString(), SystemFonts.MenuFont);

                                switch(Orientation)
                                {
                                    case HistogramOrientation.TopToBottom:
                                        {
                                            // TopToBottom counts grow downward from the top, so
                                            // marks and labels go on the left edge, measured from
                                            // Top.
                                            ptWidth1 = new Point(rctBounds.Left, rctBounds.Top + Convert.ToInt32(((Double)LineNo / (Double)NoLines) * rctBounds.Height));
                                            ptWidth2 = new Point(ptWidth1.X - iTickLength, ptWidth1.Y);
                                            BottomTextLocation = new PointF(ptWidth1.X - stThisTextSize.Width - 1, ptWidth1.Y - (stThisTextSize.Height / 2));
                                            break;
                                        }
                                    case HistogramOrientation.BottomToTop:
                                        {
                                            // BottomToTop counts grow upward, measured from
                                            // Bottom, with labels on the left edge.
                                            ptWidth1 = new Point(rctBounds.Left, rctBounds.Bottom - Convert.ToInt32(((Double)LineNo / (Double)NoLines) * rctBounds.Height));
                                            ptWidth2 = new Point(ptWidth1.X - iTickLength, ptWidth1.Y);
                                            BottomTextLocation = new PointF(ptWidth1.X - stThisTextSize.Width - 1, ptWidth1.Y - (stThisTextSize.Height / 2));
                                            break;
                                        }
                                    case HistogramOrientation.LeftToRight:
                                        {
                                            // In the horizontal orientations the count scale runs
                                            // along the bottom edge: rightward from Left for
                                            // LeftToRight and leftward from Right for RightToLeft.
                                            // Labels are centred below each tick.
                                            ptWidth1 = new Point(rctBounds.Left + Convert.ToInt32(((Double)LineNo / (Double)NoLines) * rctBounds.Width), rctBounds.Bottom);
                                            ptWidth2 = new Point(ptWidth1.X, ptWidth1.Y + iTickLength);
                                            BottomTextLocation = new PointF(ptWidth1.X - (stThisTextSize.Width/2), ptWidth1.Y + 1);
                                            break;
                                        }
                                    case HistogramOrientation.RightToLeft:
                                        {
                                            ptWidth1 = new Point(rctBounds.Right - Convert.ToInt32(((Double)LineNo / (Double)NoLines) * rctBounds.Width), rctBounds.Bottom);
                                            ptWidth2 = new Point(ptWidth1.X, ptWidth1.Y + iTickLength);
                                            BottomTextLocation = new PointF(ptWidth1.X - (stThisTextSize.Width / 2), ptWidth1.Y + 1);
                                            break;
                                        }
                                }
                                g.DrawLine(pTick, ptWidth1, ptWidth2);
                                g.DrawString(ThisValue.ToString(), SystemFonts.MenuFont, sbPen, BottomTextLocation);
                            }
                        }

                        //Now we can draw our histogram, DEPTH DIRECTION:
                        Int32 BinNo = 0; //To avoid rounding errors with the drawing of the bars
                        foreach (ValueStats.HistogramBin Bin in Histo.Bins)
                        {
                            Int32 X1 = 0, X2 = 0, Y1 = 0, Y2 = 0;
                            switch (Orientation)
                            {
                                case HistogramOrientation.BottomToTop:
                                    {
                                        Y2 = rctBounds.Bottom;
                                        // Each bar spans its bin's share of the value axis, inset
                                        // by 2 pixels on each side. Its length along the depth is
                                        // Bin.Values.Count / VectorSize of the plot, so with
                                        // VectorSize 40 a bin of 20 values fills half the height.
                                        X1 = rctBounds.Left + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Width) + 2;
                                        X2 = rctBounds.Left + Convert.ToInt32(((Double)(BinNo + 1) / (Double)Histo.Bins.Count) * rctBounds.Width) - 2;
                                        Y1 = rctBounds.Bottom - Convert.ToInt32(((Double)Bin.Values.Count / (Double)VectorSize) * rctBounds.Height);
                                        break;
                                    }
                                case HistogramOrientation.TopToBottom:
                                    {
                                        Y2 = rctBounds.Top + Convert.ToInt32(((Double)Bin.Values.Count / (Double)VectorSize) * rctBounds.Height);
                                        X1 = rctBounds.Left + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Width) + 2;
                                        X2 = rctBounds.Left + Convert.ToInt32(((Double)(BinNo + 1) / (Double)Histo.Bins.Count) * rctBounds.Width) - 2;
                                        Y1 = rctBounds.Top;
                                        break;
                                    }
                                case HistogramOrientation.LeftToRight:
                                    {
                                        Y1 = rctBounds.Top + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Height) + 2;
                                        Y2 = rctBounds.Top + Convert.ToInt32(((Double)(BinNo + 1) / (Double)Histo.Bins.Count) * rctBounds.Height) - 2;
                                        X1 = rctBounds.Left;
                                        X2 = rctBounds.Left + Convert.ToInt32(((Double)Bin.Values.Count / (Double)VectorSize) * rctBounds.Width);
                                        break;
                                    }
                                case HistogramOrientation.RightToLeft:
                                    {
                                        Y1 = rctBounds.Top + Convert.ToInt32(((Double)BinNo / (Double)Histo.Bins.Count) * rctBounds.Height) + 2;
                                        Y2 = rctBounds.Top + Convert.ToInt32(((Double)(BinNo + 1) / (Double)Histo.Bins.Count) * rctBounds.Height) - 2;
                                        // RightToLeft bars grow leftward from the right edge.
                                        X1 = rctBounds.Right - Convert.ToInt32(((Double)Bin.Values.Count / (Double)VectorSize) * rctBounds.Width);
                                        X2 = rctBounds.Right;
                                        break;
                                    }
                            }
                            // Math.Abs keeps width and height non-negative; a bin narrower than 4
                            // pixels would otherwise get a negative width after the two 2-pixel
                            // insets.
                            Rectangle rctRectangle = new Rectangle(X1, Y1, Math.Abs(X2 - X1), Math.Abs(Y2 - Y1));
                            using (SolidBrush Brush = new SolidBrush(FillColour))
                                g.FillRectangle(Brush, rctRectangle);
                            // The outline is drawn after the fill, so its edge stays visible.
                            g.DrawRectangle(pTick, rctRectangle);

                            BinNo += 1;
                        }
                    }
                }
            }
            // Returns the plot rectangle, in g's coordinates, inside the label margin.
            return rctBounds;
        }

        /// <summary>
        /// Each value names the direction the bars grow in: LeftToRight grows from the left edge,
        /// RightToLeft from the right, TopToBottom from the top and BottomToTop from the bottom.
        /// </summary>
        public enum HistogramOrientation { LeftToRight, RightToLeft, TopToBottom, BottomToTop };
    }
}
