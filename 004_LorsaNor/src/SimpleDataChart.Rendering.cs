/*
 * Paints one complete chart frame onto a supplied Graphics in a fixed layer order, so each later
 * step draws over the earlier ones: selection tint, frame, grid, ticks, scale labels, an optional
 * age axis, titles, timeperiod bands, underlay, background or calibration boxes, legend, sample
 * badge, traces and markers, selection edges, an optional ancillary chart, annotations,
 * guidelines, hit boxes, overlay, cursor readout and zoom box. Stale plot caches are rebuilt
 * first, and later steps read them together with ChartMapper to find pixel positions. One list of
 * placed label rectangles is shared by every scale, so labels placed earlier win any overlap. The
 * clip is narrowed to ChartBounds for some steps and reopened to the whole control for others.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Background;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Plotting;
using LorsaNor.Helpers;
using LADRlib.MathLib;
using LADRlib.Misc;
using System.Runtime.CompilerServices;


namespace LorsaNor
{
    public partial class SimpleDataChart
    {

        /// <summary>
        /// Draws the whole chart into g. The clip, smoothing mode and transform of g all change
        /// along the way. Each rotated text resets the transform right after drawing, and the clip
        /// is reopened to the full control before the last layers.
        /// </summary>
        public void RenderChart(Graphics g)
        {
            // Rebuild the plot caches if they are out of date
            if(!PlotCacheState.Valid(this))
                CreatePlotCaches(false);

            // The frame counter advances before the empty-chart early return, so blank frames are
            // counted too. Its value appears only in the development-build timing text at the end.
            RenderFrameNumber++;

            // Clear the chart
            g.Clear(Color.White);

            // Don't do anything more if there is nothing to plot
            if (!AnythingToShow()) return;

            // Timing starts after the caches are rebuilt and the surface is cleared, so the
            // milliseconds shown at the end cover only the drawing work below.
            Stopwatch swx = new Stopwatch();
            swx.Start();

            // High-quality smoothing is used for the grid, ticks and labels. The data layers later
            // switch to DrawingQuality, and the selection and cursor layers switch back to
            // HighQuality.
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighSpeed;

            // Pixel padding used later around guideline labels and the cursor readout box.
            int VisualFudge = 3; // I like things a little bit tighter
            // Alpha out of 255 for the selection tint, so the grid and data drawn later show
            // through it.
            int SelectionOpacity = 32; // 32/255

            // Set up selection area in advance so it renders "behind" everything
            if (CurrentSelection != null && SelectionType != ChartSelectionType.None)
            {
                // An X selection fills the full chart height between the selected left and right
                // pixels, and a Y selection fills the full width between its top and bottom. With
                // Both, the two bands are drawn one after the other, so the area where they cross
                // gets twice the tint.
                if (SelectionType == ChartSelectionType.Both || SelectionType == ChartSelectionType.OnlyX)
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(SelectionOpacity, Color.Blue)))
                        g.FillRectangle(b, new Rectangle(CurrentSelection_px.Left, ChartBounds.Top, CurrentSelection_px.Width, ChartBounds.Height));
                if (SelectionType == ChartSelectionType.Both || SelectionType == ChartSelectionType.OnlyY)
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(SelectionOpacity, Color.Blue)))
                        g.FillRectangle(b, new Rectangle(ChartBounds.Left, CurrentSelection_px.Top, ChartBounds.Width, CurrentSelection_px.Height));
            }

            // Draw a border for the chart
            using (Pen p = new Pen(Color.FromArgb(255, Color.Black)))
                GDIHelper.DrawRectangle(g, p, ChartBounds);
            
            // Restrict drawing area to chart
            g.SetClip(ChartBounds);

            // Grid lines are drawn while the clip is still ChartBounds, so any part of a line
            // outside the plot area is cut off.
            if (ShowGrid)
            {

                using (Pen p = new Pen(Color.FromArgb(128, Color.LightGray), LineWidth))
                {

                    // The fainter pen is used only for minor Y lines, and those are drawn only
                    // when the Y axis is Log or SymLog.
                    using (Pen pm = new Pen(Color.FromArgb(64, Color.LightGray), LineWidth))
                    {

                        foreach (double x in ChartMapper.GetMajorTicksX())
                        {
                            int cx = ChartMapper.MapXtoPxX(x);
                            GDIHelper.DrawLine(g, p, new PointF(cx, ChartBounds.Top), new PointF(cx, ChartBounds.Bottom));
                        }
                        foreach (double y in ChartMapper.GetMajorTicksY())
                        {
                            int cy = ChartMapper.MapYtoPxY(y);
                            GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Left, cy), new PointF(ChartBounds.Right, cy));
                        }
                        if (YAxisType == ChartAxisType.Log || YAxisType == ChartAxisType.SymLog)
                        {
                            foreach (double y in ChartMapper.GetMinorTicksY())
                            {
                                int cy = ChartMapper.MapYtoPxY(y);
                                GDIHelper.DrawLine(g, pm, new PointF(ChartBounds.Left, cy), new PointF(ChartBounds.Right, cy));
                            }
                        }
                    }
                }

                // Zero (just in case)
                // OK, if it doesn't fall on a log tick, or show in the grey grid, oh well
                if (this.MinY <= 0)
                {
                    // A double-width black line marks y = 0 whenever MinY is at or below zero. It
                    // sits inside the grid block, so it is not drawn when ShowGrid is off.
                    using (Pen p = new Pen(Brushes.Black, LineWidth * 2.0F))
                    {
                        int zy = ChartMapper.MapYtoPxY(0);
                        GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Left, zy), new PointF(ChartBounds.Right, zy));
                    }
                }
            }

            // Open the drawing area back up to rest of form
            g.SetClip(new Rectangle(0, 0, this.Width, this.Height));

            // Allow tick labels to go just outside the chart
            int tickLength_LongPx = (int)Math.Ceiling(3.0F * ResolutionFactor);
            // Tick lengths scale with ResolutionFactor and are rounded up. At a factor of 1.5 the
            // long tick is ceil(4.5) = 5 px and the short tick is ceil(3.0) = 3 px.
            int tickLength_ShortPx = (int)Math.Ceiling(2.0F * ResolutionFactor);

            // Ticks are drawn with the clip open, pointing outward from the frame. X ticks go on
            // both the top and bottom edges; Y ticks go on the left edge only.
            if (ShowTicks)
            {
                // Ticks
                foreach (double x in ChartMapper.GetMajorTicksX())
                {
                    int cx = ChartMapper.MapXtoPxX(x);
                    using (Pen p = new Pen(Color.Black, LineWidth))
                    {
                        GDIHelper.DrawLine(g, p, new PointF(cx, ChartBounds.Top - tickLength_LongPx), new PointF(cx, ChartBounds.Top));
                        GDIHelper.DrawLine(g, p, new PointF(cx, ChartBounds.Bottom + tickLength_LongPx), new PointF(cx, ChartBounds.Bottom));
                    }
                }
                // Minor X ticks use the short length so they read as subdivisions between the
                // major ticks.
                foreach (double x in ChartMapper.GetMinorTicksX())
                {
                    int cx = ChartMapper.MapXtoPxX(x);
                    using (Pen p = new Pen(Color.Black, LineWidth))
                    {
                        GDIHelper.DrawLine(g, p, new PointF(cx, ChartBounds.Top - tickLength_ShortPx), new PointF(cx, ChartBounds.Top));
                        GDIHelper.DrawLine(g, p, new PointF(cx, ChartBounds.Bottom + tickLength_ShortPx), new PointF(cx, ChartBounds.Bottom));
                    }
                }
                foreach (double y in ChartMapper.GetMajorTicksY())
                {
                    int cy = ChartMapper.MapYtoPxY(y);
                    using (Pen p = new Pen(Color.Black, LineWidth))
                    {
                        GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Left - tickLength_LongPx, cy), new PointF(ChartBounds.Left, cy));
                    }
                }
                foreach (double y in ChartMapper.GetMinorTicksY())
                {
                    int cy = ChartMapper.MapYtoPxY(y);
                    using (Pen p = new Pen(Color.Black, LineWidth))
                    {
                        GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Left - tickLength_ShortPx, cy), new PointF(ChartBounds.Left, cy));
                    }
                }
            }

            // Scale
            bool scaleIsOutsideOfDataRange = false;
            // Every scale label placed in this frame is recorded here, from the main chart, the
            // age axis and the ancillary chart. A new label that intersects any recorded one is
            // skipped, so the order in which axes are labelled decides which labels survive when
            // space is tight.
            List<Rectangle> scaleTickRectangles = new List<Rectangle>();
            // Shared by every collision check below; each check resets it to false before testing.
            bool skipThisOverlappingTickLabel;

            if (ShowScale)
            {

                // True when the logbook reports no more than one sample inside the current
                // timeperiod, including none. Even then, GetSampleAtTime below must find a sample
                // at a tick before that tick gets a relative label.
                bool autoFormatFractionalTimeTicks = (this.ChartProject.LogBookLedger.GetSamplesWithinSpan(GetCurrentTimeperiod()).Count <= 1);
                // ^ No point to showing them more than once for the same sample

                // X Axis ticks

                List<double> XMajorTicks = ChartMapper.GetMajorTicksX();

                foreach (double XM in XMajorTicks)
                {

                    // Horizontal pixel of this tick; the label is centred on it.
                    float x = (float)MapDataPointXToChartX(XM);

                    // NOTE: Sync this logic with below for RangeX
                    string xformat = "N0";                 
                    // Decimal places follow the average spacing of the major ticks, RangeX divided
                    // by the tick count. For a 5 s range with 10 ticks the spacing is 0.5, which
                    // falls in the <= 1 band and gives N1, so a tick prints as 12.5. Any spacing
                    // above 1 keeps N0.
                    double interval = this.RangeX / XMajorTicks.Count;
                    if (interval <= 0.001)
                    {
                        xformat = "N4";
                    }
                    else if (interval <= 0.01)
                    {
                        xformat = "N3";
                    }
                    else if (interval <= 0.1)
                    {
                        xformat = "N2";
                    }     
                    else if (interval <= 1)
                    {
                        xformat = "N1";
                    }
                    // Leave N0, etc for everything else

                    string xtick = XM.ToString(xformat);
                    Size stringPixelSize = Size.Round(g.MeasureString(xtick, this.ChartFont));
                    // Absolute X labels sit above the chart's top edge with a 2 px gap.
                    var stringLocation = new Point((int)x - stringPixelSize.Width / 2, this.ChartBounds.Top - stringPixelSize.Height - 2);
                    // ForceRectangleToFitControl adjusts the placement before the overlap test, so
                    // the test and the drawing both use the adjusted rectangle.
                    var stringRectangle = ForceRectangleToFitControl(new Rectangle(stringLocation, stringPixelSize));

                    skipThisOverlappingTickLabel = false;
                    // First come wins: the label is dropped if it touches any rectangle already
                    // placed in this frame.
                    foreach (Rectangle r in scaleTickRectangles)
                    {
                        if (r.IntersectsWith(stringRectangle))
                        {
                            skipThisOverlappingTickLabel = true;
                            break;
                        }
                    }
                    if (!skipThisOverlappingTickLabel)
                    {
                        scaleTickRectangles.Add(stringRectangle);

                        // The white fill hides any grid line or tick underneath the label.
                        g.FillRectangle(Brushes.White, stringRectangle);

                        g.DrawString(xtick, this.ChartFont, Brushes.Black, stringRectangle.Location);

                        // Sample-relative scale tick for fractional times (so it shows when the sample name label also shows below)

                        if (autoFormatFractionalTimeTicks)
                        {
                            // Finds the logbook sample that contains this tick time. Ticks outside
                            // every sample get no relative label.
                            LADRlib.LogBook.LogBookEntry s = this.ChartProject.LogBookLedger.GetSampleAtTime(XM);

                            if (s != null)
                            {
                                // Converts the absolute tick time into a time measured within the
                                // sample's span. It is printed with the same number of decimals as
                                // the absolute label.
                                double sampleRelativeTick = s.GetSampleSpanRelativeTimepoint(XM);

                                xtick = sampleRelativeTick.ToString(xformat);
                                stringPixelSize = Size.Round(g.MeasureString(xtick, this.ChartFont));
                                // Relative labels go below the chart's bottom edge, mirroring the
                                // absolute labels above it.
                                stringLocation = new Point((int)x - stringPixelSize.Width / 2, this.ChartBounds.Bottom + 2);
                                stringRectangle = ForceRectangleToFitControl(new Rectangle(stringLocation, stringPixelSize));

                                skipThisOverlappingTickLabel = false;
                                foreach (Rectangle r in scaleTickRectangles)
                                {
                                    if (r.IntersectsWith(stringRectangle))
                                    {
                                        skipThisOverlappingTickLabel = true;
                                        break;
                                    }
                                }
                                if (!skipThisOverlappingTickLabel)
                                {
                                    scaleTickRectangles.Add(stringRectangle);

                                    g.FillRectangle(Brushes.White, stringRectangle);

                                    g.DrawString(xtick, this.ChartFont, Brushes.Black, stringRectangle.Location);

                                    // Records that at least one relative label was drawn below the
                                    // chart. The lower X axis title is drawn only when this flag
                                    // is set.
                                    scaleIsOutsideOfDataRange = true;
                                }
                            }

                        }

                    }

                }

                // Y Axis ticks

                List<double> YMajorTicks = ChartMapper.GetMajorTicksY();

                // Format to significant figures, not decimals
                // Try to match the sig figs on the precision on the axis

                List<int> Ns, Es;
                // Ns and Es are read by the same index as YMajorTicks, so the mapper must return
                // at least one precision and one exponent for each major Y tick.
                this.ChartMapper.GetTickPrecisionY(out Ns, out Es);
                for (int i = 0; i < YMajorTicks.Count; i++)
                {
                    double yMajor = YMajorTicks[i];
                    int n = Ns[i];
                    int e = Es[i];


                    string texp = e.ToString();
                    // Each Y label is written as mantissa ×10^e. For a tick at 2500 with e = 3 and
                    // n = 1, the mantissa is 2.5, the base text is "2.5×10" and the exponent text
                    // is "3".
                    double mantissa = yMajor / (Math.Pow(10, e));
                    string tbase = mantissa.ToString("N" + n.ToString()) + "×10";
                    // With more than three decimals, a line break goes before ×10, so the mantissa
                    // is stacked over ×10 instead of forming one long line.
                    if (n > 3)
                        tbase = mantissa.ToString("N" + n.ToString()) + Environment.NewLine + "×10";



                    Font sizeFont = ChartFont;

                    // A tick exactly at zero gets a bold plain 0 with no exponent instead of
                    // 0×10^e.
                    if (yMajor == 0)
                    {
                        sizeFont = new Font(ChartFont, FontStyle.Bold);
                        tbase = "0";
                        texp = "";
                    }

                    int cy = (int)MapDataPointYToChartY(yMajor);

                    // The combined size of the base text and the raised exponent sets the label
                    // box, which is used both for placement and for the overlap test.
                    var logTickSize = GDIHelper.MeasureStringExponent(g, tbase, texp, sizeFont);

                    // Labels are right-aligned against the chart's left edge, clear of the long
                    // tick plus 2 px, and centred vertically on the tick's pixel row.
                    var scaleTickPoint = new Point(this.ChartBounds.Left - logTickSize.Width - tickLength_LongPx - 2, cy - logTickSize.Height / 2);
                    var scaleTickRectangle = new Rectangle(scaleTickPoint, logTickSize.Size);

                    skipThisOverlappingTickLabel = false;
                    foreach (Rectangle r in scaleTickRectangles)
                    {
                        if (r.IntersectsWith(scaleTickRectangle))
                        {
                            skipThisOverlappingTickLabel = true;
                            break;
                        }
                    }
                    if (!skipThisOverlappingTickLabel)
                    {
                        scaleTickRectangles.Add(scaleTickRectangle);

                        g.FillRectangle(Brushes.White, scaleTickRectangle);

                        GDIHelper.DrawStringExponent(g, tbase, texp, sizeFont, Brushes.Black, scaleTickPoint.X, scaleTickPoint.Y);
                    }

                }
                
            }


            // Cleared every frame, so the right-hand title appears only while the age axis below
            // is computed.
            ChartAxisTitleY2 = "";
            // The age axis needs a decay chain and exactly one visible ratio, because converting
            // between ratio and age uses that ratio's two masses.
            if (ChartAxesY2DecayChain != null && VisibleRatios.Count == 1)
            {

                ChartAxisTitleY2 = "Age (Ma)";

                double ageAtMinY = ChartAxesY2DecayChain.ComputeAgeParentDaughter(VisibleRatios[0].Ratio.Mass1, VisibleRatios[0].Ratio.Mass2, this.MinY);
                // Negative ages are clamped to zero.
                if (ageAtMinY < 0) ageAtMinY = 0;
                double ageAtMaxY = ChartAxesY2DecayChain.ComputeAgeParentDaughter(VisibleRatios[0].Ratio.Mass1, VisibleRatios[0].Ratio.Mass2, this.MaxY);
                if (ageAtMaxY < 0) ageAtMaxY = 0;
                // Min and Max put the two ages in order, whichever ratio bound produced the older
                // one.
                List<double> allAges = new List<double>() { ageAtMinY, ageAtMaxY };
                double minAge = allAges.Min();
                double maxAge = allAges.Max();


                // If the two ages are equal (for example, both clamped to zero), the span is zero
                // and Log10 of zero would be negative infinity, so no age ticks are attempted.
                if(minAge != maxAge)
                {

                    // Now turn this into a tick mark set
                    // Decrease by powers of 10 until we have ~5-10 intervals
                    double interval = (maxAge - minAge) / 5;
                    // The interval is the power of ten at or below a fifth of the span, made five
                    // times larger if that would give more than 10 intervals. For ages 12 to 87,
                    // the span is 75 and a fifth is 15, giving 10; 75 / 10 = 7.5 intervals, so 10
                    // stays. For a span of 150, a fifth is 30, also giving 10, but that makes 15
                    // intervals, so the interval becomes 50.
                    interval = Math.Pow(10, Math.Floor(Math.Log10(interval)));
                    if(((maxAge - minAge) / interval) > 10)
                        interval *= 5;


                    // Starts at the multiple of the interval at or below minAge; with 12 and an
                    // interval of 10 it starts at 10. That first candidate can lie outside the
                    // visible range and is then filtered out below.
                    double floor_age = Math.Floor(minAge / interval) * interval;

                    // Steps upward one interval at a time until past maxAge.
                    while (floor_age <= maxAge)
                    {

                        // Each age is converted back into a ratio so the tick can be placed on the
                        // ratio-valued Y axis. Ages whose ratio falls outside MinY..MaxY are
                        // skipped.
                        double ratioForThisTick = ChartAxesY2DecayChain.ComputeRatioParentDaughter(VisibleRatios[0].Ratio.Mass1, VisibleRatios[0].Ratio.Mass2, floor_age);
                        if (!(ratioForThisTick < this.MinY || ratioForThisTick > this.MaxY))
                        {
                            int ymap = (int)MapDataPointYToChartY(ratioForThisTick);

                            string tick = floor_age.ToString("F0");
                            SizeF stringPixelSize = g.MeasureString(tick, this.ChartFont);

                            // A 3 px tick outside the right edge marks the age, and its
                            // whole-number label goes just to its right.
                            using (Pen p = new Pen(Color.Black, LineWidth))
                                GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Right, ymap), new PointF(ChartBounds.Right + 3, ymap));

                            PointF stringLocation = new PointF(ChartBounds.Right + 3, ymap - stringPixelSize.Height / 2);
                            Rectangle stringRectangle = new Rectangle(Point.Round(stringLocation), Size.Round(stringPixelSize));

                            // Age labels join the same collision list as the top and left labels.
                            // An age label that overlaps one of those is dropped, but its tick
                            // stays.
                            skipThisOverlappingTickLabel = false;
                            foreach (Rectangle r in scaleTickRectangles)
                            {
                                if (r.IntersectsWith(stringRectangle))
                                {
                                    skipThisOverlappingTickLabel = true;
                                    break;
                                }
                            }
                            if (!skipThisOverlappingTickLabel)
                            {
                                scaleTickRectangles.Add(stringRectangle);

                                // Unlike the other scale labels, age labels get no white backing
                                // box.
                                g.DrawString(tick, this.ChartFont, Brushes.Black, stringLocation);
                            }


                        }

                        floor_age += interval;
                        
                    }
                    
                }

                
            }


            // Add Y Axis Title

            if(!this.UseCustomAxesTitles && !this.IsSliderPreview)
                ChartAxisTitleY1 = GetMainAxisTitle();


            // Distance of the rotated Y titles from the control's outer edges.
            int gap_AxisFromTitle = 10;
            // Distance of the horizontal X titles from the chart's top or bottom edge, leaving
            // room for the scale labels drawn there.
            int gap_TickFromTitle = 20;

            // Titles use a bold font 30% larger than ChartFont, which is disposed once all titles
            // are drawn.
            using (Font largeFont = new Font(Fonts.SafeFontFamilyName, ChartFont.Size * 1.3f, FontStyle.Bold))
            {

                if (!string.IsNullOrEmpty(ChartAxisTitleY1))
                {
                    // A 270-degree rotation makes text run bottom to top, so its measured width
                    // becomes its vertical extent. Starting at the chart's middle plus half that
                    // width centres the title vertically beside the axis.
                    SizeF stringPixelSize = g.MeasureString(ChartAxisTitleY1, largeFont);
                    // Upper Left
                    Point stringLocation = new Point(gap_AxisFromTitle, this.ChartBounds.Top + this.ChartBounds.Height / 2 + (int)(stringPixelSize.Width / 2.0F));
                    // Translating and then rotating places the text origin (0, 0) at
                    // stringLocation. ResetTransform afterwards stops the rotation from affecting
                    // later drawing.
                    g.TranslateTransform(stringLocation.X, stringLocation.Y);
                    g.RotateTransform(270);
                    g.DrawString(ChartAxisTitleY1, largeFont, Brushes.Black, new Point(0, 0));
                    g.ResetTransform();
                }

                if (!string.IsNullOrEmpty(ChartAxisTitleY2))
                {
                    // On the right, the rotated title is inset from the control's right edge by
                    // its measured height, which becomes its horizontal extent after rotation.
                    SizeF stringPixelSize = g.MeasureString(ChartAxisTitleY2, largeFont);

                    // Upper Right
                    Point stringLocation = new Point(this.Width - gap_AxisFromTitle - (int)stringPixelSize.Height, this.ChartBounds.Top + this.ChartBounds.Height / 2 + (int)(stringPixelSize.Width / 2.0F));

                    g.TranslateTransform(stringLocation.X, stringLocation.Y);
                    g.RotateTransform(270);
                    g.DrawString(ChartAxisTitleY2, largeFont, Brushes.Black, new Point(0, 0));
                    g.ResetTransform();
                }

                // The lower X title is drawn only when at least one sample-relative label was
                // placed below the chart in this frame.
                if (!string.IsNullOrEmpty(ChartAxisTitleX1) && scaleIsOutsideOfDataRange)
                {
                    SizeF stringPixelSize = g.MeasureString(ChartAxisTitleX1, largeFont);
                    // Lower Center
                    Point stringLocation = new Point(this.ChartBounds.Left + this.ChartBounds.Width / 2 - (int)(stringPixelSize.Width / 2.0F), ChartBounds.Bottom + gap_TickFromTitle);
                    g.DrawString(ChartAxisTitleX1, largeFont, Brushes.Black, stringLocation);

                }

                // The upper X title sits above the top scale labels, its own height plus
                // gap_TickFromTitle above the chart.
                if (!string.IsNullOrEmpty(ChartAxisTitleX2))
                {
                    SizeF stringPixelSize = g.MeasureString(ChartAxisTitleX2, largeFont);
                    // Upper Center
                    Point stringLocation = new Point(this.ChartBounds.Left + this.ChartBounds.Width / 2 - (int)(stringPixelSize.Width / 2.0F), ChartBounds.Top - (int)stringPixelSize.Height - gap_TickFromTitle);
                    g.DrawString(ChartAxisTitleX2, largeFont, Brushes.Black, stringLocation);

                }

            }

            // Highlight Timeperiods
            if (this.MarkerTimeperiods != null)
            {
                // Marker timeperiods are drawn as translucent light-blue bands with solid edge
                // lines.
                for(int i = 0; i < this.MarkerTimeperiods.Count; i++)
                {

                    // When highlight timeperiods are shown, a marker equal to any of them is
                    // skipped here, and the highlight pass below draws it in its own colours.
                    if(this._ShowHighlightTimeperiods && this.HighlightTimeperiods != null)
                    {
                        bool skip = false;
                        // If the highlight timeperiods covers the marker timeperiod, skip it.
                        for (int j = 0; j < this.HighlightTimeperiods.Count; j++)
                        {
                            if (this.HighlightTimeperiods[j].Equals(this.MarkerTimeperiods[i]))
                            {
                                skip = true;
                                break;
                            }
                        }
                        if (skip) continue;
                    }

                    // While a highlight timeperiod is being resized by dragging, the marker equal
                    // to the period being edited is left out.
                    if (this.CurrentDraggingAction == ChartDraggingAction.ResizingHighlightTimeperiod && this.MarkerTimeperiods[i].Equals(this.TimeperiodEdit.TimeperiodToEdit))
                        continue;


                    // Periods that do not intersect the visible timeperiod are skipped.
                    if (this.GetCurrentTimeperiod().Intersects(this.MarkerTimeperiods[i]))
                    {

                        using (SolidBrush b = new SolidBrush(Color.FromArgb(64, Color.LightBlue)))
                        {
                            using (Pen p = new Pen(Color.LightBlue, LineWidth))
                            {

                                // Both ends are clamped into ChartBounds, so a period that runs
                                // past either side fills up to that edge.
                                int xmap1 = (int)MapDataPointXToChartX(this.MarkerTimeperiods[i].StartTime);
                                if (xmap1 < ChartBounds.Left) xmap1 = ChartBounds.Left;
                                if (xmap1 > ChartBounds.Right) xmap1 = ChartBounds.Right;

                                int xmap2 = (int)MapDataPointXToChartX(this.MarkerTimeperiods[i].EndTime);
                                if (xmap2 < ChartBounds.Left) xmap2 = ChartBounds.Left;
                                if (xmap2 > ChartBounds.Right) xmap2 = ChartBounds.Right;

                                // A minimum width of 2 px keeps very short or fully clamped
                                // periods visible. For example, ends mapping to 300.2 and 300.7
                                // both truncate to 300, giving width 0, which is raised to 2. The
                                // band starts at xmap1 and extends to the right.
                                int highlightWidth = Math.Abs(xmap2 - xmap1);
                                if (highlightWidth < 2) highlightWidth = 2;

                                Rectangle r = new Rectangle(xmap1, this.ChartBounds.Top, highlightWidth, this.ChartBounds.Height);
                                g.FillRectangle(b, r);

                                GDIHelper.DrawLine(g, p, new PointF(xmap1, ChartBounds.Top), new PointF(xmap1, ChartBounds.Bottom));
                                GDIHelper.DrawLine(g, p, new PointF(xmap2, ChartBounds.Top), new PointF(xmap2, ChartBounds.Bottom));

                            }

                        }
                    }
                        
                }
            }
                

            if(this._ShowHighlightTimeperiods && this.HighlightTimeperiods != null)
            {
                for (int i = 0; i < this.HighlightTimeperiods.Count; i++)
                {
                    if (this.GetCurrentTimeperiod().Intersects(this.HighlightTimeperiods[i]))
                    {
                        int xmap1 = (int)MapDataPointXToChartX(this.HighlightTimeperiods[i].StartTime);
                        if (xmap1 < ChartBounds.Left) xmap1 = ChartBounds.Left;
                        if (xmap1 > ChartBounds.Right) xmap1 = ChartBounds.Right;

                        int xmap2 = (int)MapDataPointXToChartX(this.HighlightTimeperiods[i].EndTime);
                        if (xmap2 < ChartBounds.Left) xmap2 = ChartBounds.Left;
                        if (xmap2 > ChartBounds.Right) xmap2 = ChartBounds.Right;

                        int highlightWidth = Math.Abs(xmap2 - xmap1);
                        if (highlightWidth < 2) highlightWidth = 2;

                        Brush highlightBrush;
                        Pen highlightPen;
                        // Brush and pen depend on the highlight's index. Both are disposed below
                        // after drawing, so GetHighlightTimeperodBrushAndPen must not hand back
                        // shared instances.
                        GetHighlightTimeperodBrushAndPen(i, out highlightBrush, out highlightPen);

                        Rectangle r = new Rectangle(xmap1, this.ChartBounds.Top, highlightWidth, this.ChartBounds.Height);
                        g.FillRectangle(highlightBrush, r);

                        GDIHelper.DrawLine(g, highlightPen, new PointF(xmap1, ChartBounds.Top), new PointF(xmap1, ChartBounds.Bottom));
                        GDIHelper.DrawLine(g, highlightPen, new PointF(xmap2, ChartBounds.Top), new PointF(xmap2, ChartBounds.Bottom));

                        highlightPen.Dispose();
                        highlightBrush.Dispose();
                    }
                }
            }
            

            // Restrict drawing area to chart
            g.SetClip(ChartBounds);

            // Data layers use the configurable DrawingQuality instead of the fixed high-quality
            // mode used for the axes.
            g.SmoothingMode = this.DrawingQuality;

            // Underlay elements draw beneath the cached traces. Each is matched by type and sent
            // to its own Render call; an element of none of the listed types draws nothing, though
            // the clip is still toggled for it.
            foreach (LorsaNor.PlotElement Element in this.PlotUnderlay)
            {

                // An element flagged ClipToChart is confined to ChartBounds, and the clip is
                // reopened to the whole control right after it.
                if (Element.ClipToChart)
                    g.SetClip(this.ChartBounds);
                
                if (Element is PlotTrace)
                {
                    PlotTrace Plot = Element as PlotTrace;
                    if (Plot != null) Plot.Render(ref g);
                }
                else if (Element is PlotMarker)
                {
                    PlotMarker Plot = Element as PlotMarker;
                    if (Plot != null) Plot.Render(ref g);
                }
                else if (Element is PlotHitBox)
                {
                    PlotHitBox Plot = Element as PlotHitBox;
                    // Hit boxes also receive the mouse position and chart bounds when they render.
                    if (Plot != null) Plot.Render(g, this.CurrentMousePosition, this.ChartBounds);
                }
                else if (Element is PlotAnnotation)
                {
                    PlotAnnotation Plot = Element as PlotAnnotation;
                    if (Plot != null) Plot.Render(g);
                }
                else if (Element is PlotYAxisRangeBar)
                {
                    PlotYAxisRangeBar Plot = Element as PlotYAxisRangeBar;
                    if (Plot != null) Plot.Render(ref g);
                }
                else if (Element is PlotGraphics)
                {
                    PlotGraphics Plot = Element as PlotGraphics;
                    if (Plot != null) Plot.Render(ref g);
                }

                if (Element.ClipToChart)
                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                
            }

            // Assess Background Product
            if (this.ChartFunction == ChartFunction.AssessBackgrounds)
            {

                // A header in the top margin states the outlier band used by the gas-blank models:
                // the variance multiplier, and whether the bars are standard deviations or
                // standard errors.
                if (this.BackgroundViewStyle == ChartBackgroundViewStyle.SingleBackground || this.BackgroundViewStyle == ChartBackgroundViewStyle.SingleMassMultiBackgrounds)
                {

                    // Add reference for the variance multiplier

                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));

                    // Both option values are read from the profile on every frame. Enum.Parse
                    // ignores case but throws if the stored text names no VarianceType member.
                    double varianceMultiplier = ChartProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.OutlierVarianceMultiplier").DoubleValue;
                    string varianceWindow = ChartProfile.Options.GetOption("Profile.Quant.DefaultGasBlankModels.Variance").StringValue;
                    VarianceType varianceType = (VarianceType)Enum.Parse(typeof(VarianceType), varianceWindow, true /*ignore case*/);

                    string mValue = varianceMultiplier.ToString("N2");
                    // Whole multipliers print with no decimals, halves with one and anything else
                    // with two: 3.0 gives "3", 2.5 gives "2.5" and 2.25 gives "2.25".
                    if (varianceMultiplier % 1.0 == 0)
                        mValue = varianceMultiplier.ToString("N0");
                    else if (varianceMultiplier % 1.0 == 0.50)
                        mValue = varianceMultiplier.ToString("N1");

                    // Any other VarianceType leaves the symbol empty, so the header ends in "× ".
                    string varName = "";
                    switch (varianceType)
                    {
                        case VarianceType.StandardDeviation:
                            varName = "σ";
                            break;
                        case VarianceType.StandardError:
                            varName = "StdErr";
                            break;
                    }

                    string headerText = "I: CPS, Vertical Bars: ±" + mValue + " × " + varName;

                    SizeF headerSize = g.MeasureString(headerText, ChartFont);

                    // Right-aligned to the chart's right edge and centred vertically in the margin
                    // above the chart.
                    g.DrawString(headerText, ChartFont, Brushes.Black, new PointF(ChartBounds.Right - headerSize.Width, ChartBounds.Top / 2 - headerSize.Height / 2f));

                    g.SetClip(ChartBounds);
                    
                }

                // Only SingleMassMultiBackgrounds draws anything more here; the other two styles
                // do nothing further in this switch.
                switch (BackgroundViewStyle)
                {
                    
                    case ChartBackgroundViewStyle.MultiMassBackgroundSummary:
                        break;
                    case ChartBackgroundViewStyle.SingleMassMultiBackgrounds:

                        // Draw Dragging Guideline

                        if (this.CurrentDraggingAction == ChartDraggingAction.DraggingBackgroundBoundary && this.DraggingBackgroundBoundary != null)
                        {
                            // While a boundary is being dragged, an orange line follows it. When
                            // no drag is under way, a boundary near the mouse gets the same line
                            // as a hover cue.
                            int dragXPixel = (int)MapDataPointXToChartX(DraggingBackgroundBoundary.TimePoint);
                            using (Pen p = new Pen(Color.Orange, LineWidth))
                                g.DrawLine(p, new Point(dragXPixel, ChartBounds.Top), new Point(dragXPixel, ChartBounds.Bottom));
                        }
                        else if (MouseNearBackgroundBoundary(this.CurrentMousePosition))
                        {
                            var boundary = GetBackgroundBoundaryNearMouse(this.CurrentMousePosition);
                            int nearXPixel = (int)MapDataPointXToChartX(boundary.TimePoint);
                            using (Pen p = new Pen(Color.Orange, LineWidth))
                                g.DrawLine(p, new Point(nearXPixel, ChartBounds.Top), new Point(nearXPixel, ChartBounds.Bottom));
                        }


                        // Add Boundary Timepoint Lines

                        foreach(BackgroundObject BO in this.CurrentBackgrounds)
                        {
                            
                            // Each background gets one outlined box per time period it applies to,
                            // inset 1 px so the box sits just inside the chart frame.
                            foreach(LADRlib.MathLib.TimePeriod applicableTimePeriod in BO.TimeValidity.GetApplicableTimePeriods())
                            {
                                double MappedBoundaryPixel1 = MapDataPointXToChartX(applicableTimePeriod.StartTime);
                                double MappedBoundaryPixel2 = MapDataPointXToChartX(applicableTimePeriod.EndTime);

                                // Periods that map to less than 10 px wide get neither a box nor a
                                // label.
                                if (MappedBoundaryPixel2 - MappedBoundaryPixel1 < 10) continue; // Skip

                                Rectangle resultRectangle = new Rectangle((int)MappedBoundaryPixel1, ChartBounds.Top, (int)(MappedBoundaryPixel2 - MappedBoundaryPixel1), ChartBounds.Height);
                                // Apply inset inside the chart bounds
                                resultRectangle.Inflate(-1, -1);
                                using (Pen p = new Pen(new SolidBrush(BO.DisplayColour.ToNativeObject()), LineWidth))
                                    GDIHelper.DrawRectangle(g, p, resultRectangle);

                                // labelC counts characters of UniqueName only. When the full "name
                                // | type" text is too wide, the label falls back to a prefix of
                                // the name plus an ellipsis, shortened one character per pass.
                                int labelC = BO.UniqueName.Length;
                                string text = BO.UniqueName + " | " + BO.CompType.ToString();
                                SizeF stringPixelSize = g.MeasureString(text, ChartFont);
                                // For example, a 7-character name that is too wide in full tries
                                // all 7 characters plus "…", then 6 plus "…", and so on, stopping
                                // at the first that fits. If labelC reaches zero, no label is
                                // drawn.
                                while (stringPixelSize.Width > resultRectangle.Width && labelC > 0)
                                {
                                    text = BO.UniqueName.Substring(0, labelC) + "…";
                                    stringPixelSize = g.MeasureString(text, ChartFont);
                                    labelC--;
                                }
                                if (labelC > 0)
                                {
                                    // The label box is anchored at the period box's top-left
                                    // corner and is 2 px larger than the text. It is filled white
                                    // and outlined in the background's display colour.
                                    var textPosition = new Rectangle(resultRectangle.Left, resultRectangle.Top, (int)stringPixelSize.Width + 2, (int)stringPixelSize.Height + 2);

                                    using (Pen p = new Pen(BO.DisplayColour.ToNativeObject()))
                                    using (SolidBrush b = new SolidBrush(BO.DisplayColour.ToNativeObject()))
                                    {
                                        // Write Background Text on screen
                                        g.FillRectangle(Brushes.White, textPosition);
                                        g.DrawString(text, this.ChartFont, Brushes.Black, new Point(textPosition.X + 1, textPosition.Y + 1));
                                        g.DrawRectangle(p, textPosition);

                                    }
                                }


                            }



                        }

                        break;
                    case ChartBackgroundViewStyle.SingleBackground:

                        break;

                        
                }

                
            }
            // Same variance-multiplier header as for backgrounds, but read from the
            // calibration-model options and drawn only for the multi-mass summary style.
            if (this.ChartFunction == ChartFunction.AssessCalibrations)
            {

                if (this.CalibrationViewStyle == ChartCalibrationViewStyle.MultiMassCalibrationSummary)
                {

                    // Add reference for the variance multiplier

                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));

                    double varianceMultiplier = ChartProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.OutlierVarianceMultiplier").DoubleValue;
                    string varianceWindow = ChartProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.Variance").StringValue;
                    VarianceType varianceType = (VarianceType)Enum.Parse(typeof(VarianceType), varianceWindow, true /*ignore case*/);

                    string mValue = varianceMultiplier.ToString("N2");
                    if (varianceMultiplier % 1.0 == 0)
                        mValue = varianceMultiplier.ToString("N0");
                    else if (varianceMultiplier % 1.0 == 0.50)
                        mValue = varianceMultiplier.ToString("N1");

                    string varName = "";
                    switch (varianceType)
                    {
                        case VarianceType.StandardDeviation:
                            varName = "σ";
                            break;
                        case VarianceType.StandardError:
                            varName = "StdErr";
                            break;
                    }

                    string headerText = "Vertical Bars: ±" + mValue + " × " + varName;

                    SizeF headerSize = g.MeasureString(headerText, ChartFont);

                    g.DrawString(headerText, ChartFont, Brushes.Black, new PointF(ChartBounds.Right - headerSize.Width, ChartBounds.Top / 2 - headerSize.Height / 2f));

                    g.SetClip(ChartBounds);

                }

                switch (CalibrationViewStyle)
                {

                    case ChartCalibrationViewStyle.MultiMassCalibrationSummary:
                        break;
                    // As with backgrounds, each calibration draws one inset outline for each
                    // applicable period that is at least 10 px wide.
                    case ChartCalibrationViewStyle.SingleMassMultiCalibrations:
                        // Add Boundary Timepoint Lines

                        foreach (CalibrationObject CO in this.CurrentCalibrations)
                        {

                            foreach (LADRlib.MathLib.TimePeriod applicableTimePeriod in CO.TimeValidity.GetApplicableTimePeriods())
                            {
                                double MappedBoundaryPixel1 = MapDataPointXToChartX(applicableTimePeriod.StartTime);
                                double MappedBoundaryPixel2 = MapDataPointXToChartX(applicableTimePeriod.EndTime);


                                if (MappedBoundaryPixel2 - MappedBoundaryPixel1 < 10) continue; // Skip
                                Rectangle resultRectangle = new Rectangle((int)MappedBoundaryPixel1, ChartBounds.Top, (int)(MappedBoundaryPixel2 - MappedBoundaryPixel1), ChartBounds.Height);
                                // Apply inset inside the chart bounds
                                resultRectangle.Inflate(-1, -1);

                                using (Pen p = new Pen(new SolidBrush(CO.DisplayColour.ToNativeObject()), LineWidth))
                                    GDIHelper.DrawRectangle(g, p, resultRectangle);

                                // Here the whole label, including reference material and type, is
                                // what gets truncated, so labelC starts at its full length.
                                string fullLabel = CO.UniqueName + " | " + CO.StandardReferenceMaterial + " | " + CO.CompType.ToString();
                                string text = fullLabel;
                                int labelC = text.Length;
                                SizeF stringPixelSize = g.MeasureString(text, ChartFont);

                                while (stringPixelSize.Width > resultRectangle.Width && labelC > 0)
                                {
                                    text = fullLabel.Substring(0, labelC) + "…";
                                    stringPixelSize = g.MeasureString(text, ChartFont);
                                    labelC--;
                                }
                                if (labelC > 0)
                                {
                                    var textPosition = new Rectangle(resultRectangle.Left, resultRectangle.Top, (int)stringPixelSize.Width + 2, (int)stringPixelSize.Height + 2);
                                    using (Pen p = new Pen(CO.DisplayColour.ToNativeObject()))
                                    using (SolidBrush b = new SolidBrush(CO.DisplayColour.ToNativeObject()))
                                    {
                                        // Write Calibration Text on screen
                                        g.FillRectangle(Brushes.White, textPosition);
                                        g.DrawString(text, this.ChartFont, Brushes.Black, new Point(textPosition.X + 1, textPosition.Y + 1));
                                        g.DrawRectangle(p, textPosition);

                                    }
                                }

                            }



                        }
                        break;
                }
            }

                // Add legend
                if (this.ChartFunction == ChartFunction.BrowseRatios && this.ShowLegend && this.LegendWidth > 0)
            {

                // The legend sits outside ChartBounds, 10 px to its right, so the clip is reopened
                // first. The legend area uses the chart's height and LegendWidth.
                g.SetClip(new Rectangle(0, 0, this.Width, this.Height));

                Rectangle LegendArea = new Rectangle(this.ChartBounds.Right + 10, ChartBounds.Top, this.LegendWidth, ChartBounds.Height);

                // List Goes From Left to Right, Top to Bottom
                List<LADRlib.Chem.Isotope> LegendKeys = this.MassPlottingParams().GetVisibleMasses(this.SourceData);

                if (LegendKeys.Count > 0)
                {

                    List<LADRlib.Chem.Isotope> OffChartLegendKeys = new List<LADRlib.Chem.Isotope>();

                    // Maps each trace Tag to the last point of whichever trace with that Tag ends
                    // furthest right.
                    Dictionary<string, PointF> massToFinalPx = new Dictionary<string, PointF>();

                    
                    foreach (PlotTrace trace in this.PlotTraceCache)
                    {
                        // Traces without a Tag are not tied to any legend entry.
                        if (trace.Tag == null) continue;
                        PointF endPixel = trace.Points[trace.Points.Length - 1];
                        if(massToFinalPx.ContainsKey(trace.Tag))
                        {
                            if (endPixel.X > massToFinalPx[trace.Tag].X) 
                                // This picks the final point of a given mass set (not all are on the same Y)
                                massToFinalPx[trace.Tag] = endPixel;
                        }
                        else
                        {
                            massToFinalPx[trace.Tag] = endPixel;
                        }
                    }

                    // Orders legend rows by where each mass's line ends on screen, in ascending
                    // pixel Y, so the mass ending highest on the chart is listed first. Masses
                    // with no trace are given the control height, so they fall to the bottom and
                    // are recorded as off-chart.
                    if (this.Legend_SortByFinalIntensity)
                    {
                        List<Tuple<float, LADRlib.Chem.Isotope>> LegendEndPoints = new List<Tuple<float, Isotope>>();

                        // Sort by the final intensity in initial view on the chart, with the control height for masses not in the chart
                        
                        foreach(LADRlib.Chem.Isotope i in LegendKeys)
                        {
                            string massKey = i.ToString();
                            if (massToFinalPx.ContainsKey(massKey))
                            {
                                LegendEndPoints.Add(new Tuple<float, LADRlib.Chem.Isotope>(massToFinalPx[massKey].Y, i));
                            }
                            else
                            {
                                LegendEndPoints.Add(new Tuple<float, LADRlib.Chem.Isotope>(this.Height, i));
                                OffChartLegendKeys.Add(i);
                            }
                        }

                        // In development builds a count mismatch raises an exception; in other
                        // builds it is not checked.
                        if (LegendEndPoints.Count != LegendKeys.Count && LADRlib.LADRlibSystem.DEVELOPMENT_VERSION)
                            throw new Exception("Broken sort in legend ordering.");

                        // Sorting by Y in descending order and then calling Reverse gives
                        // ascending order. Ends at Y 120 and 40 plus an off-chart mass at a height
                        // of 600 come out as 40, 120, 600.
                        LegendEndPoints.Sort((Tuple<float, Isotope> x, Tuple<float, Isotope> y) => y.Item1.CompareTo(x.Item1));
                        LegendKeys.Clear();
                        foreach (Tuple<float, LADRlib.Chem.Isotope> t in LegendEndPoints)
                            LegendKeys.Add(t.Item2);
                        LegendKeys.Reverse();

                    }
                    
                    // Off-chart masses are identified only while sorting by final intensity, so
                    // hiding them has an effect only when that option is also on.
                    if(this.Legend_HideOffChartMasses)
                    {
                        foreach (LADRlib.Chem.Isotope i in OffChartLegendKeys)
                            LegendKeys.Remove(i);
                        OffChartLegendKeys.Clear();
                    }


                    // Now Render
                    if (LegendKeys.Count > 0)
                    {
                        // Find Font Size
                        float FontSizeMinimum = 0.1F;
                        // Starts at 1.5 times ChartFont and steps down 1 pt at a time until the
                        // measured height of a sample word is below LegendRowHeight. If nothing
                        // fits, the loop ends at or below 0.1 and the size is clamped: from 12 pt,
                        // 18 counts down to 0, which becomes 0.1.
                        float testFont = this.ChartFont.SizeInPoints * 1.5F;
                        for (; testFont > FontSizeMinimum; testFont -= 1F)
                        {
                            using (Font f = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, testFont, FontStyle.Regular))
                            {
                                if ((int)Math.Ceiling(g.MeasureString("Testing", f).Height) < this.LegendRowHeight) break;
                            }

                        }
                        if (testFont < FontSizeMinimum) testFont = FontSizeMinimum;




                        // Italic marks off-chart masses, bold marks highlighted ones and regular
                        // is the default. Bold wins when both apply, because it is assigned last.
                        using (Font f1 = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, testFont, FontStyle.Italic))
                        {

                            using (Font f2 = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, testFont, FontStyle.Regular))
                            {

                                using (Font f3 = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, testFont, FontStyle.Bold))
                                {

                                    ///// Render Start

                                    int boxwidth = LegendRowHeight - LegendPadding;
                                    // Colour swatches are one row height minus the padding, but
                                    // never smaller than 5 px.
                                    if (boxwidth < 5) boxwidth = 5;

                                    int LegendX = LegendArea.Left;
                                    int LegendY = LegendArea.Top + LegendPadding;
                                    foreach (LADRlib.Chem.Isotope l in LegendKeys)
                                    {
                                        Font actualFont = f2;

                                        if (OffChartLegendKeys.Contains(l))
                                            actualFont = f1;
                                        if (this.MassPlottingParams().IsMassHiLighted(l))
                                            actualFont = f3;
                                        string key = l.ToString();
                                        SizeF stringPixelSize = g.MeasureString(key, actualFont);

                                        // The swatch is centred vertically on its text line.
                                        Rectangle legendKey = new Rectangle(LegendX + LegendPadding, (int)(LegendY + stringPixelSize.Height / 2F - boxwidth / 2), boxwidth, boxwidth);
                                        Point textPoint = new Point(legendKey.X + legendKey.Width / 2, legendKey.Y + legendKey.Height / 2);

                                        using (SolidBrush b = new SolidBrush(this.MassPlottingParams().GetPlotProperties(l).DisplayColour.ToNativeObject()))
                                        {
                                            g.FillRectangle(b, legendKey);
                                            using (Pen p = new Pen(Color.Black, LineWidth))
                                                g.DrawRectangle(p, legendKey);

                                        }


                                        g.DrawString(key, actualFont, Brushes.Black, new Point(LegendX + LegendPadding * 2 + boxwidth, LegendY));

                                        // Rows run down the legend. When the next row would pass
                                        // the bottom, a new column starts LegendColumnWidth to the
                                        // right, back at the top.
                                        LegendY += this.LegendRowHeight;
                                        if (LegendY > LegendArea.Bottom - this.LegendRowHeight)
                                        {
                                            LegendX += this.LegendColumnWidth;
                                            LegendY = LegendArea.Top + LegendPadding;
                                        }
                                    }

                                    ///// Render End


                                }

                            }

                        }

                        
                    }
                }

                // Outline
                using (Pen p = new Pen(Color.Black, LineWidth))
                    g.DrawRectangle(p, LegendArea);
                

            }

            // Open the drawing area back up to rest of form
            g.SetClip(new Rectangle(0, 0, this.Width, this.Height));



            // Append Sample Index / Sample Name to top left of chart                 
            int MarginX = (int)(3 * this.ResolutionFactor);
            // MarginY is twice MarginX; at a ResolutionFactor of 2 they are 6 and 12 px.
            int MarginY = MarginX * 2;

            // The sample badge is drawn only when the current timeperiod falls inside a logbook
            // sample.
            var currentSample = this.ChartProject.LogBookLedger.GetContainingSample(GetCurrentTimeperiod());
            if (currentSample != null)
            {
                // Shows the sample's 1-based position in the log, the log size and the sample
                // name, for example "3/40 " followed by the name. The mineral name is appended in
                // quotes when it is set.
                string sampleLabel = (this.ChartProject.LogBookLedger.Log.IndexOf(currentSample) + 1) + "/" + this.ChartProject.LogBookLedger.Log.Count + " " + currentSample.SampleName.ToString();

                if (!string.IsNullOrEmpty(currentSample.MineralName))
                    sampleLabel += " \"" + currentSample.MineralName + "\"";

                Image sampleIcon = GUIHelpers.GetComboIcon(currentSample.LogBookEntryType);
                // No badge at all is drawn when the entry type has no icon.
                if(sampleIcon != null)
                {

                    using (Font f = new Font(Fonts.SafeFont, FontStyle.Bold)) // No worry about size of bold as much
                    {
                        int x = ChartBounds.Left;

                        x = LegendPadding;

                        SizeF stringPixelSize = g.MeasureString(sampleLabel, f);
                        // Icon size scales with ResolutionFactor. The badge is as tall as the
                        // taller of the icon and the text, plus MarginY above and below.
                        Size iconPixelSize = new Size((int)(sampleIcon.Width * this.ResolutionFactor), (int)(sampleIcon.Height * this.ResolutionFactor));
                        int totalHeight = Math.Max((int)stringPixelSize.Height, iconPixelSize.Height);
                        // Badge width is the icon, one MarginX, the text and two more MarginX.
                        Rectangle background = new Rectangle(x, MarginY, iconPixelSize.Width + MarginX + (int)stringPixelSize.Width + (MarginX * 2), totalHeight + MarginY * 2);

                        using (SolidBrush b = new SolidBrush(LookAndFeel.TableRow))
                            g.FillRectangle(b, background);

                        // The icon is centred vertically in the badge and drawn from its full
                        // source rectangle at the scaled size.
                        g.DrawImage(sampleIcon, new Rectangle(background.X + MarginX, background.Y + background.Height / 2 - iconPixelSize.Height / 2, iconPixelSize.Width, iconPixelSize.Height), new Rectangle(0, 0, sampleIcon.Width, sampleIcon.Height), GraphicsUnit.Pixel);
                        g.DrawString(sampleLabel, f, Brushes.Black, new Point(background.X + MarginX + sampleIcon.Width + MarginX, background.Y + MarginX));

                        using (Pen p = new Pen(Color.Black, LineWidth))
                            g.DrawRectangle(Pens.Black, background);
                    }


                }
            }

            if (!this.IsSliderPreview)
            {

                // The main-axis description is right-aligned to the chart's right edge in the top
                // margin; slider previews skip it.
                string description = GetMainAxisDescription();

                if(!string.IsNullOrEmpty(description))
                {
                    SizeF descriptionSize = g.MeasureString(description, ChartFont);
                    g.DrawString(description, ChartFont, Brushes.Black, new PointF(this.ChartBounds.Right - descriptionSize.Width, MarginY));
                }

                

            }

            // Cached traces and then cached markers are drawn over the underlay, each clipped to
            // the chart when flagged.
            foreach(PlotTrace pt in this.PlotTraceCache)
            {
                if(pt.ClipToChart)
                    g.SetClip(ChartBounds);
                
                pt.Render(ref g);

                if (pt.ClipToChart)
                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
            }

            foreach (PlotMarker pm in this.PlotMarkerCache)
            {
                if (pm.ClipToChart)
                    g.SetClip(ChartBounds);

                pm.Render(ref g);

                if (pm.ClipToChart)
                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
            }

            // Show Selection
            g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
            // Selection edges are drawn after the data so they stay visible over it, while the
            // tint drawn earlier stays beneath. This test checks that the pixel rectangle is
            // non-empty, rather than testing CurrentSelection as the tint step did.
            g.SmoothingMode = SmoothingMode.HighQuality;
            if (this.CurrentSelection_px != Rectangle.Empty && SelectionType != ChartSelectionType.None)
            {
                if (SelectionType == ChartSelectionType.Both || SelectionType == ChartSelectionType.OnlyX)
                    using (Pen p = new Pen(Color.Magenta, LineWidth))
                    {
                        GDIHelper.DrawLine(g, p, new PointF(CurrentSelection_px.Left, ChartBounds.Top), new PointF(CurrentSelection_px.Left, ChartBounds.Bottom));
                        GDIHelper.DrawLine(g, p, new PointF(CurrentSelection_px.Right, ChartBounds.Top), new PointF(CurrentSelection_px.Right, ChartBounds.Bottom));
                    }
                if (SelectionType == ChartSelectionType.Both || SelectionType == ChartSelectionType.OnlyY)
                    using (Pen p = new Pen(Color.Magenta, LineWidth))
                    {
                        GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Left, CurrentSelection_px.Top), new PointF(ChartBounds.Right, CurrentSelection_px.Top));
                        GDIHelper.DrawLine(g, p, new PointF(ChartBounds.Left, CurrentSelection_px.Bottom), new PointF(ChartBounds.Right, CurrentSelection_px.Bottom));
                    }
            }


            // The ancillary chart repeats the grid, tick and scale steps of the main chart using
            // AncillaryChartBounds and AncillaryChartMapper. It is drawn only when enabled and
            // when the project holds ancillary data.
            if (this.ShowAncillaryChart & this.ChartProject.AncillaryData.AnyData())
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.SetClip(this.AncillaryChartBounds);

                if (this.ShowGrid)
                {

                    using (Pen p = new Pen(Color.FromArgb(128, Color.LightGray), LineWidth))
                    {

                        using (Pen pm = new Pen(Color.FromArgb(64, Color.LightGray), LineWidth))
                        {

                            // Only major grid lines are drawn here; minor Y lines are left out
                            // even for log axes.
                            foreach (double x in this.AncillaryChartMapper.GetMajorTicksX())
                            {
                                int cx = this.AncillaryChartMapper.MapXtoPxX(x);
                                GDIHelper.DrawLine(g, p, new PointF(cx, this.AncillaryChartBounds.Top), new PointF(cx, this.AncillaryChartBounds.Bottom));
                            }
                            foreach (double y in this.AncillaryChartMapper.GetMajorTicksY())
                            {
                                int cy = this.AncillaryChartMapper.MapYtoPxY(y);
                                GDIHelper.DrawLine(g, p, new PointF(this.AncillaryChartBounds.Left, cy), new PointF(this.AncillaryChartBounds.Right, cy));
                            }
                        }
                    }

                    // Zero (just in case)
                    if (this.MinY <= 0)
                    {
                        // This zero line is gated on the main chart's MinY, while its position
                        // comes from the ancillary mapper.
                        using (Pen p = new Pen(Brushes.Black, LineWidth * 2.0F))
                        {
                            int zy = this.AncillaryChartMapper.MapYtoPxY(0);
                            GDIHelper.DrawLine(g, p, new PointF(this.AncillaryChartBounds.Left, zy), new PointF(this.AncillaryChartBounds.Right, zy));
                        }
                    }


                }

                // Open the drawing area back up to rest of form
                g.SetClip(new Rectangle(0, 0, this.Width, this.Height));

                // Ticks follow the same layout as the main chart: top and bottom for X, left only
                // for Y.
                if (this.ShowTicks)
                {
                    // Ticks
                    foreach (double x in this.AncillaryChartMapper.GetMajorTicksX())
                    {
                        int cx = this.AncillaryChartMapper.MapXtoPxX(x);
                        using (Pen p = new Pen(Color.Black, LineWidth))
                        {
                            GDIHelper.DrawLine(g, p, new PointF(cx, this.AncillaryChartBounds.Top - tickLength_LongPx), new PointF(cx, this.AncillaryChartBounds.Top));
                            GDIHelper.DrawLine(g, p, new PointF(cx, this.AncillaryChartBounds.Bottom + tickLength_LongPx), new PointF(cx, this.AncillaryChartBounds.Bottom));
                        }
                    }
                    foreach (double x in this.AncillaryChartMapper.GetMinorTicksX())
                    {
                        int cx = this.AncillaryChartMapper.MapXtoPxX(x);
                        using (Pen p = new Pen(Color.Black, LineWidth))
                        {
                            GDIHelper.DrawLine(g, p, new PointF(cx, this.AncillaryChartBounds.Top - tickLength_ShortPx), new PointF(cx, this.AncillaryChartBounds.Top));
                            GDIHelper.DrawLine(g, p, new PointF(cx, this.AncillaryChartBounds.Bottom + tickLength_ShortPx), new PointF(cx, this.AncillaryChartBounds.Bottom));
                        }
                    }
                    foreach (double y in this.AncillaryChartMapper.GetMajorTicksY())
                    {
                        int cy = this.AncillaryChartMapper.MapYtoPxY(y);
                        using (Pen p = new Pen(Color.Black, LineWidth))
                        {
                            GDIHelper.DrawLine(g, p, new PointF(this.AncillaryChartBounds.Left - tickLength_LongPx, cy), new PointF(this.AncillaryChartBounds.Left, cy));
                        }
                    }
                    foreach (double y in this.AncillaryChartMapper.GetMinorTicksY())
                    {
                        int cy = this.AncillaryChartMapper.MapYtoPxY(y);
                        using (Pen p = new Pen(Color.Black, LineWidth))
                        {
                            GDIHelper.DrawLine(g, p, new PointF(this.AncillaryChartBounds.Left - tickLength_ShortPx, cy), new PointF(this.AncillaryChartBounds.Left, cy));
                        }
                    }
                }

                // Scale
                bool ancillaryScaleIsOutsideOfDataRange = false;
                // Ancillary scale labels go into the same collision list as the main chart's, so
                // any that would overlap a main-chart label are dropped.
                if (ShowScale)
                {
                    // X Axis ticks

                    List<double> XMajorTicks = this.AncillaryChartMapper.GetMajorTicksX();

                    foreach (double XM in XMajorTicks)
                    {

                        // The pixel comes straight from AncillaryChartMapper, whereas the main
                        // axis used MapDataPointXToChartX.
                        float x = this.AncillaryChartMapper.MapXtoPxX(XM);

                        // NOTE: Sync this logic with above for RangeX
                        string xformat = "N0";
                        // Decimal places use the main chart's RangeX divided by the ancillary tick
                        // count, with the same bands as the main X axis.
                        double interval = this.RangeX / XMajorTicks.Count;
                        if (interval <= 0.001)
                        {
                            xformat = "N4";
                        }
                        else if (interval <= 0.01)
                        {
                            xformat = "N3";
                        }
                        else if (interval <= 0.1)
                        {
                            xformat = "N2";
                        }
                        else if (interval <= 1)
                        {
                            xformat = "N1";
                        }
                        // Leave N0, etc for everything else

                        string xtick = XM.ToString(xformat);
                        Size stringPixelSize = Size.Round(g.MeasureString(xtick, this.ChartFont));
                        Point stringLocation = new Point((int)x - stringPixelSize.Width / 2, this.AncillaryChartBounds.Top - stringPixelSize.Height - 2);
                        var stringRectangle = ForceRectangleToFitControl(new Rectangle(stringLocation, stringPixelSize));

                        skipThisOverlappingTickLabel = false;
                        foreach (Rectangle r in scaleTickRectangles)
                        {
                            if (r.IntersectsWith(stringRectangle))
                            {
                                skipThisOverlappingTickLabel = true;
                                break;
                            }
                        }
                        if (!skipThisOverlappingTickLabel)
                        {
                            scaleTickRectangles.Add(stringRectangle);

                            g.FillRectangle(Brushes.White, stringRectangle);

                            g.DrawString(xtick, this.ChartFont, Brushes.Black, stringRectangle.Location);


                            // Sample-relative scale tick for fractional times (so it shows when the sample name label also shows below)
                            if (this.RangeX < 120)
                            {
                                // Here relative labels depend on a visible range under 120, not on
                                // the sample count used for the main chart.
                                LADRlib.LogBook.LogBookEntry s = this.ChartProject.LogBookLedger.GetSampleAtTime(XM);

                                if (s != null)
                                {
                                    double sampleRelativeTick = s.GetSampleSpanRelativeTimepoint(XM);

                                    xtick = sampleRelativeTick.ToString(xformat);
                                    stringPixelSize = Size.Round(g.MeasureString(xtick, this.ChartFont));
                                    stringLocation = new Point((int)x - stringPixelSize.Width / 2, this.AncillaryChartBounds.Bottom + 2);
                                    stringRectangle = ForceRectangleToFitControl(new Rectangle(stringLocation, stringPixelSize));

                                    skipThisOverlappingTickLabel = false;
                                    foreach (Rectangle r in scaleTickRectangles)
                                    {
                                        if (r.IntersectsWith(stringRectangle))
                                        {
                                            skipThisOverlappingTickLabel = true;
                                            break;
                                        }
                                    }
                                    if (!skipThisOverlappingTickLabel)
                                    {
                                        scaleTickRectangles.Add(stringRectangle);

                                        g.FillRectangle(Brushes.White, stringRectangle);

                                        g.DrawString(xtick, this.ChartFont, Brushes.Black, stringRectangle.Location);

                                        // Controls whether the lower X title is drawn under the
                                        // ancillary chart.
                                        ancillaryScaleIsOutsideOfDataRange = true;
                                    }
                                }
                            }



                        }


                    }

                    // Y Axis ticks

                    List<double> YMajorTicks = this.AncillaryChartMapper.GetMajorTicksY();

                    // Format to significant figures, not decimals
                    // Try to match the sig figs on the precision on the axis

                    List<int> Ns, Es;
                    // As on the main chart, the precision lists must have an entry for each major
                    // Y tick.
                    this.AncillaryChartMapper.GetTickPrecisionY(out Ns, out Es);
                    for (int i = 0; i < YMajorTicks.Count; i++)
                    {
                        double yMajor = YMajorTicks[i];
                        int n = Ns[i];
                        int e = Es[i];


                        string texp = e.ToString();
                        double mantissa = yMajor / (Math.Pow(10, e));
                        string tbase = mantissa.ToString("N" + n.ToString()) + "×10";
                        if (n > 3)
                            tbase = mantissa.ToString("N" + n.ToString()) + Environment.NewLine + "×10";

                        Font sizeFont = ChartFont;

                        // A zero tick gets the same bold plain 0 label as on the main chart.
                        if (yMajor == 0)
                        {
                            sizeFont = new Font(ChartFont, FontStyle.Bold);
                            tbase = "0";
                            texp = "";
                        }

                        int cy = this.AncillaryChartMapper.MapYtoPxY(yMajor);

                        var logTickSize = GDIHelper.MeasureStringExponent(g, tbase, texp, sizeFont);

                        var scaleTickPoint = new Point(AncillaryChartBounds.Left - logTickSize.Width - tickLength_LongPx - 2, cy - logTickSize.Height / 2);
                        var scaleTickRectangle = new Rectangle(scaleTickPoint, logTickSize.Size);

                        skipThisOverlappingTickLabel = false;
                        foreach (Rectangle r in scaleTickRectangles)
                        {
                            if (r.IntersectsWith(scaleTickRectangle))
                            {
                                skipThisOverlappingTickLabel = true;
                                break;
                            }
                        }
                        if (!skipThisOverlappingTickLabel)
                        {
                            scaleTickRectangles.Add(scaleTickRectangle);

                            g.FillRectangle(Brushes.White, scaleTickRectangle);

                            GDIHelper.DrawStringExponent(g, tbase, texp, sizeFont, Brushes.Black, scaleTickPoint.X, scaleTickPoint.Y);
                        }

                    }

                }


                // The threshold comes from the profile. It is drawn as a translucent, double-width
                // magenta line only when it maps strictly inside the ancillary area.
                double thresholdPosition = this.ChartProfile.Options.GetOption("Profile.Plotting.AncillaryData.Threshold").DoubleValue;

                // Add threshold
                using (Pen p = new Pen(Color.FromArgb(196, Color.Magenta), LineWidth * 2.0F))
                {
                    
                    int ymap1 = this.AncillaryChartMapper.MapYtoPxY(thresholdPosition);
                    if (ymap1 > AncillaryChartBounds.Top && ymap1 < AncillaryChartBounds.Bottom)
                        GDIHelper.DrawLine(g, p, new PointF(this.AncillaryChartBounds.Left, ymap1), new PointF(this.AncillaryChartBounds.Right, ymap1));

                }


                using (Font largeFont = new Font(Fonts.SafeFontFamilyName, ChartFont.Size*1.2f, FontStyle.Bold))
                {

                    // The rotated Y title is the label of the first ancillary data set.
                    string ancillaryDataLabel = this.ChartProject.AncillaryData.Data[0].Label;
                    if (!string.IsNullOrEmpty(ancillaryDataLabel))
                    {
                        var labelSize = g.MeasureString(ancillaryDataLabel, largeFont);
                        Point stringLocation = new Point(gap_AxisFromTitle, this.AncillaryChartBounds.Top + this.AncillaryChartBounds.Height / 2 + (int)(labelSize.Width / 2.0F));
                        g.TranslateTransform(stringLocation.X, stringLocation.Y);
                        g.RotateTransform(270);
                        g.DrawString(ancillaryDataLabel, largeFont, Brushes.Black, new Point(0, 0));
                        g.ResetTransform();
                    }

                    

                    if (!string.IsNullOrEmpty(ChartAxisTitleX1) && ancillaryScaleIsOutsideOfDataRange)
                    {
                        SizeF stringPixelSize = g.MeasureString(ChartAxisTitleX1, largeFont);
                        // The ancillary lower X title is measured up from the control's bottom
                        // edge, not from the chart's bottom.
                        Point stringLocation = new Point(this.AncillaryChartBounds.Left + this.AncillaryChartBounds.Width / 2 - (int)(stringPixelSize.Width / 2.0F), this.Height - gap_AxisFromTitle - (int)stringPixelSize.Height);
                        g.DrawString(ChartAxisTitleX1, largeFont, Brushes.Black, stringLocation);
                    }

                    if (!string.IsNullOrEmpty(ChartAxisTitleX2))
                    {
                        SizeF stringPixelSize = g.MeasureString(ChartAxisTitleX2, largeFont);
                        // Upper Center
                        Point stringLocation = new Point(this.AncillaryChartBounds.Left + this.AncillaryChartBounds.Width / 2 - (int)(stringPixelSize.Width / 2.0F), gap_AxisFromTitle);
                        g.DrawString(ChartAxisTitleX2, largeFont, Brushes.Black, stringLocation);

                    }

                }


                g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                g.SmoothingMode = this.DrawingQuality;
                // Ancillary traces and markers are drawn after the ancillary axes, each clipped to
                // the ancillary area when flagged.
                foreach (LorsaNor.PlotTrace pt in this.AncillaryPlotTraceCache)
                {
                    if (pt.ClipToChart)
                        g.SetClip(this.AncillaryChartBounds);

                    pt.Render(ref g);

                    if (pt.ClipToChart)
                        g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                }

                foreach (LorsaNor.PlotMarker pm in this.AncillaryPlotMarkerCache)
                {
                    if (pm.ClipToChart)
                        g.SetClip(this.AncillaryChartBounds);

                    pm.Render(ref g);

                    if (pm.ClipToChart)
                        g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                }

                // The ancillary frame is drawn after its data, so no trace covers it.
                g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                // Draw a border for the chart
                using (Pen p = new Pen(Color.FromArgb(255, Color.Black), LineWidth))
                    GDIHelper.DrawRectangle(g, p, AncillaryChartBounds);

            }

            // Annotations
            g.SmoothingMode = this.DrawingQuality;
            // Collapsed annotations are drawn here among the data layers. Expanded ones wait until
            // the very end, so they cover everything else.
            foreach (LorsaNor.PlotAnnotation Element in this.PlotAnnotationCache)
            {

                if (!Element.IsExpanded)
                {
                    if(Element.ClipToChart)
                        g.SetClip(this.ChartBounds);
                    Element.Render(g);
                    if (Element.ClipToChart)
                        g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                }

            }

            // Show guidelines
            if (this._ShowGuidelines && GetGuidelines() != null && GetGuidelines().Count > 0)
            {

                // Each guideline is a tuple of direction, data value, line properties and label
                // text.
                foreach (Tuple<GuideLineType, double, LineProperties, string> guideline in this._Guidelines)
                {

                    // Make sure it's within a visible range and also store pixel values for both axes, sanity check
                    int xchart1 = 0, xchart2 = 0, ychart1 = 0, ychart2 = 0;
                    switch (guideline.Item1)
                    {
                        case GuideLineType.Horizontal:
                            // Values outside the visible range are skipped: MinY..MaxY for
                            // horizontal lines and MinX..MaxX for vertical lines.
                            if (guideline.Item2 > MaxY) continue;
                            if (guideline.Item2 < MinY) continue;

                            break;
                        case GuideLineType.Vertical:
                            if (guideline.Item2 > MaxX || guideline.Item2 < MinX) continue;

                            break;
                    }

                    switch (guideline.Item1)
                    {
                        case GuideLineType.Horizontal:
                            xchart1 = ChartBounds.Left;
                            xchart2 = ChartBounds.Right;
                            ychart1 = (int)MapDataPointYToChartY(guideline.Item2);
                            ychart2 = ychart1;

                            break;
                        case GuideLineType.Vertical:
                            ychart1 = ChartBounds.Top;
                            ychart2 = ChartBounds.Bottom;
                            xchart1 = (int)MapDataPointXToChartX(guideline.Item2);
                            xchart2 = xchart1;
                            break;
                    }

                    // The pen returned by PlotPen is disposed by this using block once the line is
                    // drawn.
                    using (Pen p = guideline.Item3.PlotPen)
                        g.DrawLine(p, new Point(xchart1, ychart1), new Point(xchart2, ychart2));

                    // A label is drawn only when Item4 has text. Horizontal labels sit just above
                    // the line near the chart's left edge. Vertical labels are rotated to read
                    // upward, just left of the line.
                    if (!(string.IsNullOrEmpty(guideline.Item4) & string.IsNullOrEmpty(guideline.Item4)))
                    {
                        var labelPixelSize = g.MeasureString(guideline.Item4, ChartFont);
                        switch (guideline.Item1)
                        {
                            case GuideLineType.Horizontal:
                                var guidelineLabelHorizontalPoint = new Point(ChartBounds.Left + VisualFudge, ychart1 - VisualFudge - System.Convert.ToInt32(labelPixelSize.Height));
                                g.DrawString(guideline.Item4, ChartFont, Brushes.Black, guidelineLabelHorizontalPoint);
                                break;
                            case GuideLineType.Vertical:
                                // Rotated text extends upward from its origin, so the origin is
                                // one text width below the chart top plus VisualFudge; the label
                                // then begins VisualFudge below the top.
                                var guidelineLabelVerticalPoint = new Point(xchart1 - VisualFudge - System.Convert.ToInt32(labelPixelSize.Height), ChartBounds.Top + VisualFudge + System.Convert.ToInt32(labelPixelSize.Width));
                                g.TranslateTransform(guidelineLabelVerticalPoint.X, guidelineLabelVerticalPoint.Y);
                                g.RotateTransform(270);
                                g.DrawString(guideline.Item4, ChartFont, Brushes.Black, new Point(0, 0));
                                g.ResetTransform();
                                break;
                        }


                    }
                }
            }

            // Show HitBoxes
            foreach (LorsaNor.PlotHitBox Element in this.PlotHitBoxes)
            {

                if (Element.ClipToChart)
                    g.SetClip(this.ChartBounds);

                // Hit boxes are drawn after the guidelines and get the mouse position for their
                // rendering.
                Element.Render(g, this.CurrentMousePosition, this.ChartBounds);

                if (Element.ClipToChart)
                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));

            }

            // Overlay elements use the same type dispatch as the underlay, but are drawn after the
            // annotations, guidelines and hit boxes, so they sit above them.
            foreach (LorsaNor.PlotElement Element in this.PlotOverlay)
            {

                if (Element.ClipToChart)
                    g.SetClip(this.ChartBounds);
                
                if (Element is PlotTrace)
                {
                    PlotTrace Plot = Element as PlotTrace;
                    if (Plot != null) Plot.Render(ref g);
                }
                else if (Element is PlotMarker)
                {
                    PlotMarker Plot = Element as PlotMarker;
                    if (Plot != null) Plot.Render(ref g);
                }
                else if (Element is PlotHitBox)
                {
                    PlotHitBox Plot = Element as PlotHitBox;
                    if (Plot != null) Plot.Render(g, this.CurrentMousePosition, this.ChartBounds);
                }
                else if (Element is PlotAnnotation)
                {
                    PlotAnnotation Plot = Element as PlotAnnotation;
                    if (Plot != null) Plot.Render(g);
                }
                else if (Element is PlotYAxisRangeBar)
                {
                    PlotYAxisRangeBar Plot = Element as PlotYAxisRangeBar;
                    if (Plot != null) Plot.Render(ref g);
                }
                else if (Element is PlotGraphics)
                {
                    PlotGraphics Plot = Element as PlotGraphics;
                    if (Plot != null) Plot.Render(ref g);
                }

                if (Element.ClipToChart)
                    g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                
            }

            // Create chart cross-hairs at mouse, and draw chart coords of mouse
            g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
            g.SmoothingMode = SmoothingMode.HighQuality;
            // Cross-hairs and the readout appear only when ShowCursor is on and the mouse is
            // inside the plot area. Point.Empty is read as "no mouse position", so a pointer
            // exactly at (0, 0) gets no readout.
            if (this.ShowCursor && this.CurrentMousePosition != Point.Empty && this.ChartBounds.Contains(this.CurrentMousePosition))
            {
                using (Pen p = new Pen(SystemColors.ControlDark, LineWidth))
                {
                    g.DrawLine(p, new Point(ChartBounds.Left, CurrentMousePosition.Y), new Point(ChartBounds.Right, CurrentMousePosition.Y));
                    g.DrawLine(p, new Point(CurrentMousePosition.X, ChartBounds.Top), new Point(CurrentMousePosition.X, ChartBounds.Bottom));
                }

                
                // Mouse pixels are converted back into data units: time along X and the Y value.
                double MouseTimepoint = this.MapChartXToDataPointX(this.CurrentMousePosition.X);
                double MouseY = this.MapChartYToDataPointY(this.CurrentMousePosition.Y);

                // Masses whose lines are under the cursor, taken from the hover hit table. One
                // mass produces "Mass:" and several produce a comma-separated "Masses:" list.
                var HoveredMasses = this.HoverHitTable.GetMasses(CurrentMousePosition.X, CurrentMousePosition.Y);

                string HoverMass = "";
                List<string> interMasses = new List<string>();
                foreach (LADRlib.Chem.Isotope i in HoveredMasses)
                    interMasses.Add(i.ToString());
                if (interMasses.Count == 1)
                    HoverMass = "    Mass: " + interMasses[0];
                else if (interMasses.Count > 1)
                    HoverMass = "    Masses: " + string.Join(", ", interMasses);

                string SampleTime = "";
                string LaserTime = "";

                var currentSampleName = ChartProject.LogBookLedger.GetContainingSample(MouseTimepoint);
                if (currentSampleName != null)
                {
                    // Sample time is measured within the containing sample's span. Laser time is
                    // measured from that sample's aerosol arrival time and is added only when one
                    // is recorded.
                    double SampleRelativeTimepoint = currentSampleName.GetSampleSpanRelativeTimepoint(MouseTimepoint);
                    SampleTime = "    Sample Time: " + SampleRelativeTimepoint.ToString(this.ChartSigFigsFormatString) + "s";

                    var laserEnabled = ChartProject.LaserTimes.GetAerosolArrivalTime(currentSampleName.SampleSpan);

                    if (laserEnabled != null)
                    {
                        
                        double laserRelativeTimepoint = MouseTimepoint - laserEnabled.Value;
                        LaserTime = "    Laser Time: " + laserRelativeTimepoint.ToString(this.ChartSigFigsFormatString) + "s";
                    }
                }

                


                // Readout order: "Time:" in seconds, then sample and laser times when found, then
                // Y and the hovered masses, each part separated by four spaces, all formatted with
                // ChartSigFigsFormatString.
                string LabelText = "Time: " + MouseTimepoint.ToString(this.ChartSigFigsFormatString) + "s" + SampleTime + LaserTime + 
                    "    Y: " + MouseY.ToString(this.ChartSigFigsFormatString) + HoverMass;

                Size stringPixelSize = Size.Round(g.MeasureString(LabelText, ChartFont));
                // The box sits at the control's top-left corner, padded by VisualFudge on every
                // side. It is filled and outlined only when SafeGDIRectangle accepts it, but the
                // text is drawn either way.
                Rectangle labelChartBackground = new Rectangle(0, 0, stringPixelSize.Width + VisualFudge * 2, stringPixelSize.Height + (VisualFudge * 2));


                if (LorsaNor.Helpers.GDIHelper.SafeGDIRectangle(labelChartBackground))
                {

                    g.FillRectangle(Brushes.White, labelChartBackground);
                    using (Pen p = new Pen(Color.Black, LineWidth))
                        g.DrawRectangle(p, labelChartBackground);
                }

                g.DrawString(LabelText, ChartFont, Brushes.Black, new Point(VisualFudge, VisualFudge));


            }

            // Draw the zoom selection area
            if (this.CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
            {
                // The drag can go in any direction, so the rectangle takes the smaller coordinates
                // as its corner and the absolute differences as its size. Dragging from (200, 80)
                // to (120, 150) gives left 120, top 80, width 80 and height 70.
                int areaWidth = Math.Abs(this.DraggingActionStart.X - this.CurrentMousePosition.X);
                int areaHeight = Math.Abs(this.DraggingActionStart.Y - this.CurrentMousePosition.Y);
                int areaLeft = new List<int>() { this.DraggingActionStart.X, this.CurrentMousePosition.X }.Min();
                int areaTop = new List<int>() { this.DraggingActionStart.Y, this.CurrentMousePosition.Y }.Min();

                using (Pen p = new Pen(Color.Red, LineWidth))
                    GDIHelper.DrawRectangle(g, p, new RectangleF(areaLeft, areaTop, areaWidth, areaHeight));
            }

            // Plot Border
            GDIHelper.DrawRectangle(g, new Pen(SystemColors.ControlDarkDark, LineWidth), new Rectangle(0, 0, this.Width - 1, this.Height - 1));

            // Keep border on top of cursor
            using (Pen p = new Pen(Color.FromArgb(255, Color.Black), LineWidth))
                GDIHelper.DrawRectangle(g, p, ChartBounds);

            // The current sub-plot is drawn after the chart border, on top of it.
            if (this.CurrentSubPlot != null)
                this.CurrentSubPlot.Render(ref g);

            // Expanded Annotations
            g.SetClip(new Rectangle(0, 0, this.Width, this.Height));
            // Expanded annotations are drawn last, with the clip open, so they lie over every
            // other layer.
            foreach (LorsaNor.PlotAnnotation Element in this.PlotAnnotationCache)
            {

                if(Element.IsExpanded)
                    Element.Render(g);

            }

            swx.Stop();

            // Development builds stamp the frame number and elapsed milliseconds near the
            // bottom-left corner, except while SavingRender is set, so the stamp never appears in
            // saved renders.
            if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION && !this.SavingRender)
                g.DrawString("#" + RenderFrameNumber.ToString() + " [" + swx.ElapsedMilliseconds.ToString() + "ms]", ChartFont, Brushes.Red, new Point(10, this.Height - 20)); // Directly on the form means the mouse can be over it


        }

    }

}
