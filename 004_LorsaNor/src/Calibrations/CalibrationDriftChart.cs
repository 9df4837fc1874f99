/*
 * Draws a line chart of calibration drift for a list of DriftRow objects: the y axis is the drift
 * ratio and the x axis is the sorted union of mass ratio keys found in all rows. SetDriftValues
 * stores the rows and invalidates the control; OnPaint then calls Render, which rebuilds the
 * range, gridlines, axis labels, lines, point markers and legend on every paint. Nothing computed
 * in Render is cached, so resizing (via SizeChanged) or new data simply triggers a full redraw
 * against the current ChartBounds. InitControl stores the profile and project that were passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Misc;
using System.Drawing;
using static LorsaNor.Helpers.ThrowAwayObjects;
using System.Linq;
using System.Drawing.Drawing2D;

namespace LorsaNor.Calibrations
{
    public partial class CalibrationDriftChart : UserControl
    {
        //Dimension Setters:
        private int ChartPadding = 20;

        //Data structures:
        private Project WorkingProject;
        private Profile WorkingProfile;

        //These are the values to be drawn.
        private List<DriftRow> DriftValues;

        //The graph bounds are relative to the Width/Height of the user control and the ChartPadding.
        public Rectangle ChartBounds
        {
            // The frame leaves two paddings on the left for y labels and one on top and right, so
            // the bottom gets the rest. Example: a 300x200 control with padding 20 gives a 240x140
            // rectangle at (40,20), leaving 40 pixels below it for x labels.
            get
            {
                 int Width  = this.Width  - ChartPadding*3; //Four sides (but we want 3 sides).
                 int Height = this.Height - ChartPadding*3; //Four sides (but we want 3 sides).

                 // Clamping keeps the frame at least one padding wide and tall, so a very small
                 // control never yields a zero or negative size.
                 if (Width < ChartPadding)
                 {
                     Width = ChartPadding;
                 }
                 if (Height < ChartPadding)
                 {
                     Height = ChartPadding;
                 }
                 
                 return new Rectangle(ChartPadding*2, ChartPadding, Width, Height);
            }
        }

        public CalibrationDriftChart()
        {
            // InitializeComponent hooks SizeChanged, which repaints the chart whenever the control
            // is resized.
            InitializeComponent();
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
        }

        /// <summary>
        /// The list reference itself is kept rather than a copy, so later changes to that list show
        /// up on the next repaint.
        /// </summary>
        public void SetDriftValues(List<DriftRow> _DriftValues)
        {
            this.DriftValues = _DriftValues;
            UpdateGUI();
        }

        public void UpdateGUI()
        {
            // Invalidate only queues a repaint; the actual drawing happens later in OnPaint.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Render(e.Graphics);
        }

        private void Render(Graphics g)
        {
            //Raises the quality of the graphics, antialiasing text and shapes.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality; //Up the graphics quality.

            // The background and frame are drawn before the data checks, so a null or empty list
            // still shows an empty frame.
            g.Clear(Color.White);

            //We are going to need the QS-SRM-IS We have good data on.
            g.DrawRectangle(Pens.Black, ChartBounds);

            if(DriftValues == null)
            {
                return; //Null reference exception don't want to go any further!
            }

            if(DriftValues.Count <= 0)
            {
                return; //No more values to render.
            }


            //Create a master list of QS-SRM-IS and build a chart around it.
            List<MassRatioResultKey> CommonMassRatios = new List<MassRatioResultKey>();
            // Starting at the opposite extremes guarantees that the first row's own minimum and
            // maximum replace them.
            double HighestDrift = double.MinValue;
            double LowestDrift = double.MaxValue;

            foreach (DriftRow Row in DriftValues)
            {
                double tmpLowest, tmpHighest;
                Row.GetMinMaxDrift(out tmpLowest, out tmpHighest);
                if (tmpLowest < LowestDrift)
                {
                    LowestDrift = tmpLowest;
                }
                if (tmpHighest > HighestDrift)
                {
                    HighestDrift = tmpHighest;
                }
                // Keys are merged without duplicates; the order does not matter here because the
                // list is sorted afterwards.
                List<MassRatioResultKey> CommonMassRatios_Delegate = new List<MassRatioResultKey>(Row.DriftValues.Keys);
                for (int i = 0; i < CommonMassRatios_Delegate.Count; i++)
                {
                    if(!CommonMassRatios.Contains(CommonMassRatios_Delegate[i]))
                    {
                        CommonMassRatios.Add(CommonMassRatios_Delegate[i]);
                    }
                }
            }
            // Sorting with the default comparer of MassRatioResultKey fixes the left-to-right
            // order of the x axis.
            CommonMassRatios.Sort();

            // A flat range would make the y mapping divide by zero, so it is widened by 0.01 each
            // way; all values at 1.0 become 0.99 to 1.01.
            if(HighestDrift == LowestDrift)
            {
                HighestDrift = HighestDrift + 0.01;
                LowestDrift = LowestDrift - 0.01;
            }
            // Ten percent headroom is added; the second line uses the already raised top. Example:
            // 0.9 to 1.1 becomes 1.12 on top and 0.9 - 0.022 = 0.878 on the bottom.
            HighestDrift = HighestDrift + (Math.Abs(HighestDrift - LowestDrift) * 0.1);
            LowestDrift = LowestDrift - (Math.Abs(HighestDrift - LowestDrift) * 0.1);

            //Try to draw a line at 1.0 and 100% drift.
            if (HighestDrift > 1.0 & LowestDrift < 1.0)
            {
                // Values map linearly from the bottom of the frame upward. Example: bottom 160,
                // height 140, range 0.878 to 1.12: 160 - 0.122*140/0.242 = 89.42, truncated to 89.
                int OneLinePos = (int)(ChartBounds.Bottom - (1 - LowestDrift) * ChartBounds.Height / (HighestDrift - LowestDrift));

                g.DrawLine(Pens.Black, new Point(ChartBounds.Left, OneLinePos), new Point(ChartBounds.Right, OneLinePos));
                // A 2 pixel tick sits just outside the left edge, and the label is right-aligned 3
                // pixels left of the frame and centred vertically on the line.
                g.DrawLine(Pens.Black, new Point(ChartBounds.Left - 2, OneLinePos), new Point(ChartBounds.Left, OneLinePos));

                SizeF sizef = g.MeasureString("1", Font);
                g.DrawString("1", Font, Brushes.Black, new PointF(ChartBounds.Left - 3 - sizef.Width, OneLinePos - sizef.Height / 2));

            }

            //Make a list of percentile decisions
            List<Tuple<string, double>> GridlinePercentages = new List<Tuple<string, double>>();

            // Half the padded span picks one of five gridline sets. Example: 0.878 to 1.12 gives
            // 0.121, so the plus and minus 10 and 20 percent set is chosen.
            double x = Math.Abs((HighestDrift - LowestDrift) / 2); //Half the distance from the bottom to the top
            if (x < 0.05) //From 1.05 to 0.95
            {
                GridlinePercentages.Add(new Tuple<string, double>("-2%", 0.98));
                GridlinePercentages.Add(new Tuple<string, double>("-1%", 0.99));
                GridlinePercentages.Add(new Tuple<string, double>("+1%", 1.01));
                GridlinePercentages.Add(new Tuple<string, double>("+2%", 1.02));
            }
            else if (x < 0.1) //1.1 to 0.9
            {
                GridlinePercentages.Add(new Tuple<string, double>("-5%", 0.95));
                GridlinePercentages.Add(new Tuple<string, double>("-2%", 0.98));
                GridlinePercentages.Add(new Tuple<string, double>("+2%", 1.02));
                GridlinePercentages.Add(new Tuple<string, double>("+5%", 1.05));
            }
            else if (x < 0.5) //1.5 to 0.5
            {
                GridlinePercentages.Add(new Tuple<string, double>("-20%", 0.80));
                GridlinePercentages.Add(new Tuple<string, double>("-10%", 0.90));
                GridlinePercentages.Add(new Tuple<string, double>("+10%", 1.10));
                GridlinePercentages.Add(new Tuple<string, double>("+20%", 1.20));
            }
            else if (x < 1) //2.0 to 0.0
            {
                GridlinePercentages.Add(new Tuple<string, double>("-50%", 0.50));
                GridlinePercentages.Add(new Tuple<string, double>("-20%", 0.80));
                GridlinePercentages.Add(new Tuple<string, double>("+20%", 1.20));
                GridlinePercentages.Add(new Tuple<string, double>("+50%", 1.50));
            }
            else
            {
                GridlinePercentages.Add(new Tuple<string, double>("-100%", 0.00));
                GridlinePercentages.Add(new Tuple<string, double>("-50%", 0.50));
                GridlinePercentages.Add(new Tuple<string, double>("+50%", 1.50));
                GridlinePercentages.Add(new Tuple<string, double>("+100%", 2.00));
            }


            foreach (Tuple<string, double> pair in GridlinePercentages)
            {
                // Only gridlines strictly inside the range are drawn; with 0.878 to 1.12, 0.90 and
                // 1.10 appear while 0.80 and 1.20 are skipped.
                if (HighestDrift > pair.Item2 & LowestDrift < pair.Item2)
                {
                    // Despite its name, xPos holds a vertical pixel position, computed with the
                    // same mapping used for the line at 1.
                    int xPos = (int)(ChartBounds.Bottom - (pair.Item2 - LowestDrift) * ChartBounds.Height / (HighestDrift - LowestDrift));

                    g.DrawLine(Pens.LightGray, new Point(ChartBounds.Left, xPos), new Point(ChartBounds.Right, xPos));
                    g.DrawLine(Pens.Black, new Point(ChartBounds.Left - 2, xPos), new Point(ChartBounds.Left, xPos));

                    SizeF sizef = g.MeasureString(pair.Item1, Font);
                    g.DrawString(pair.Item1, Font, Brushes.Black, new PointF(ChartBounds.Left - 3 - sizef.Width, xPos - sizef.Height / 2));

                }
            }


            //Draw the ticks:
            float tickspace = (float)ChartBounds.Width / (CommonMassRatios.Count);

            //Keep track of the sizes of the values in the X axis, if some are going to overlap don't
            //Bother displaying the X axis.
            List<Rectangle> PreviouslyTakenSpots = new List<Rectangle>();

            // Each key owns a slot of width tickspace; ticks fall on slot boundaries and labels
            // and points on slot centres. Example: width 240 with 4 keys gives slots of 60, a
            // first tick at Left+60 and a first label centred on Left+30. With no keys tickspace
            // becomes infinite, but this loop and the point loop never run.
            for (int i = 0; i < CommonMassRatios.Count; i++)
            {
                //Find out where this will be drawn
                int tickcenter = (int)(ChartBounds.Left + (i+1) * tickspace);
                int tickleft = tickcenter - (int)(tickspace / 2);

                // The last slot boundary coincides with the right edge of the frame, so no tick is
                // drawn there.
                if(i < CommonMassRatios.Count-1)
                {
                    g.DrawLine(Pens.Black, new Point(tickcenter, ChartBounds.Bottom), new Point(tickcenter, ChartBounds.Bottom + 2));
                }

                string tick = CommonMassRatios[i].ToString();
                SizeF tmpsize = g.MeasureString(tick, Font);

                float tickX = tickleft - tmpsize.Width / 2;
                PointF tickpoint = new PointF(tickX, ChartBounds.Bottom + 4);
                Rectangle tickrect = new Rectangle(Point.Round(tickpoint), Size.Round(tmpsize));

                // A label is drawn only when its box touches none of the labels already drawn;
                // skipped labels are not recorded, so each later label is tested only against
                // visible ones.
                bool overlap = false;
                foreach (Rectangle rect in PreviouslyTakenSpots)
                {
                    if (rect.IntersectsWith(tickrect))
                    {
                        overlap = true;
                        break;
                    }
                }

                if (overlap == false)
                {
                    PreviouslyTakenSpots.Add(tickrect);
                    g.DrawString(tick, Font, Brushes.Black, tickpoint);
                }
            }

            //Now draw each line one at a time.
            int legendspotx = ChartBounds.Left + 5;
            // Legend entries stack downward from just inside the top-left corner of the frame.
            int legendspoty = ChartBounds.Top + 5;

            foreach (DriftRow Row in DriftValues)
            {
                // The colour comes from the row's position in the list; IndexOf returns the first
                // match, so a row object listed twice reuses the colour of its first entry.
                Color clr = new Colour(ColourHelper.indexcolors[DriftValues.IndexOf(Row)]).ToNativeObject();
                List<Point> LinePoints = new List<Point>(CommonMassRatios.Count);

                for(int i = 0; i < CommonMassRatios.Count; i++)
                {
                    // A key missing from this row reports NaN and gets no point, so the line joins
                    // the neighbouring points across the gap.
                    double TestValue = Row.GetValue(CommonMassRatios[i]);
                    if(double.IsNaN(TestValue))
                    {
                        continue; //Skip this mass ratio as it is not recorded in the list of drift rows.
                    }

                    // Uses the same slot-centre x position as the axis label for this key.
                    int xPos = (int)(ChartBounds.Left + (i+1) * tickspace) - (int)(tickspace / 2);
                    int yPos = (int)(ChartBounds.Bottom - (TestValue - LowestDrift) * ChartBounds.Height / (HighestDrift - LowestDrift));

                    Point NewPoint = new Point(xPos, yPos);

                    LinePoints.Add(NewPoint);
                    
                }

                // A path needs at least two points; a row with a single value still gets its
                // marker below.
                if (LinePoints.Count > 1)
                {
                    //Draw the lines
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddLines(LinePoints.ToArray());
                        using (Pen NormalRow = new Pen(clr, 2))
                        {
                            g.DrawPath(NormalRow, path);
                        }
                    }
                }


                //Draw the circles
                int CircleSize = 8;
                foreach (Point RawPoint in LinePoints)
                {
                    // Each marker is an 8 pixel circle centred on its point, filled in the row
                    // colour and outlined in black.
                    RectangleF CircleArea = new RectangleF(RawPoint.X - CircleSize / 2, RawPoint.Y - CircleSize / 2, CircleSize, CircleSize);
                    using (SolidBrush fGrid = new SolidBrush(clr))
                    {
                        g.FillEllipse(fGrid, CircleArea);
                        g.DrawEllipse(Pens.Black, CircleArea);
                    }
                }

                // The legend marker uses the same size and colours as the data markers so each
                // entry matches its line.
                Point BackLegendPosition = new Point(legendspotx + CircleSize, legendspoty + CircleSize);
                RectangleF LegendCircleArea = new RectangleF(BackLegendPosition.X - CircleSize / 2, BackLegendPosition.Y - CircleSize / 2, CircleSize, CircleSize);
                using (SolidBrush fGrid = new SolidBrush(clr))
                {
                    g.FillEllipse(fGrid, LegendCircleArea);
                    g.DrawEllipse(Pens.Black, LegendCircleArea);
                }

                // Builds text such as a quoted QS value followed by the SRM and IS values
                // separated by dashes.
                string LegendString = "\"" + Row.QS + "\" - " + Row.SRM + " - " + Row.IS;
                SizeF tmpsize2 = g.MeasureString(LegendString, Font);

                g.DrawString(LegendString, Font, Brushes.Black, new PointF(LegendCircleArea.Right + CircleSize, LegendCircleArea.Top + LegendCircleArea.Height / 2 - tmpsize2.Height/2));
                // The next entry moves down by this text's height plus the marker size.
                legendspoty = legendspoty + (int)tmpsize2.Height + CircleSize;
            }
        }

        private void CalibrationDriftChart_SizeChanged(object sender, EventArgs e)
        {
            // Repainting on resize makes Render recompute ChartBounds and every position from the
            // new size.
            this.Invalidate();
        }
    }
}
