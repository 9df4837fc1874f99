/*
 * Draws one scatter chart for a single reference material, placing each isotope at its mean
 * reported uncertainty across the horizontal axis and the RSD of its concentrations up the
 * vertical axis, with a red x = y line. Callers fill QSname, RMname, ResultsFromThisRM and
 * UncertaintyType, then call UpdateGUI, which reduces the rows into CollatedResults; Render, run
 * on every paint, only reads that dictionary and the public fields. Both axes share one range, so
 * points below the diagonal show a scatter smaller than the stated uncertainty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LADRlib;
using LADRlib.Chem;
using LADRlib.Analysis;

namespace LorsaNor.Results
{
    public partial class UncertaintyExplorerPlot : UserControl
    {
        Project WorkingProject;
        Profile WorkingProfile;

        public string QSname = "";
        public string RMname = "";
        public List<QuantResultObjectRow> ResultsFromThisRM = new List<QuantResultObjectRow>();
        public UncertaintyType UncertaintyType;

        /// <summary>
        /// Per isotope, Item1 is the mean uncertainty and Item2 the concentration RSD; filled only
        /// by UpdateGUI.
        /// </summary>
        Dictionary<LADRlib.Chem.Isotope, Tuple<double, double>> CollatedResults = new Dictionary<Isotope, Tuple<double, double>>();

        public UncertaintyExplorerPlot()
        {
            InitializeComponent();
        }

        public void UpdateGUI()
        {
            // Cleared first so a rebuild with one row or fewer leaves no stale points; Render also
            // skips the chart in that case.
            CollatedResults.Clear();
            if (ResultsFromThisRM.Count <= 1)
                return;

            
            // Both dictionaries gain a key for an isotope together, so AllUncert always has the
            // key looked up in the final loop, and the two lists stay the same length because
            // values are added in pairs.
            Dictionary<LADRlib.Chem.Isotope, List<double>> AllConc = new Dictionary<Isotope, List<double>>();
            Dictionary<LADRlib.Chem.Isotope, List<double>> AllUncert = new Dictionary<Isotope, List<double>>();

            foreach (QuantResultObjectRow res in ResultsFromThisRM)
            {
                foreach(Isotope thisiso  in res.GetAllMasses())
                {
                    // An isotope gets its lists as soon as any row lists it, even when every
                    // result for it is later skipped, leaving them empty.
                    if (!AllConc.ContainsKey(thisiso) || AllConc[thisiso] == null)
                        AllConc[thisiso] = new List<double>();
                    if (!AllUncert.ContainsKey(thisiso) || AllUncert[thisiso] == null)
                        AllUncert[thisiso] = new List<double>();


                    QuantResultObject qro = res.GetResult(new MassRatioResultKey(thisiso));
                    if (qro == null)
                        continue;

                    if (qro.ContainsError())
                        continue;

                    AllConc[thisiso].Add(qro.Concentration);
                    // Only the symmetric part of the uncertainty at the selected level is kept.
                    AllUncert[thisiso].Add(qro.GetUncertainty(UncertaintyType, 1).SymmetricError);

                }
            }

            // Each isotope becomes (Mean of its uncertainties, RSD of its concentrations); a pair
            // such as (3, 5) is later drawn at x 3, y 5.
            foreach(var item in AllConc)
            {
                double meanuncert = LADRlib.MathLib.ValueStats.Mean(AllUncert[item.Key]);
                double rsd = LADRlib.MathLib.ValueStats.RSD(item.Value);

                CollatedResults[item.Key] = new Tuple<double, double>(meanuncert, rsd);
            }
        }

        /// <summary>
        /// Paints everything itself through Render, using the values last collated by UpdateGUI.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        private void Render(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            int border = 25;

            g.Clear(Color.White);

            // The title joins setup, material and level label with ' | ' and is centred
            // horizontally, 25 pixels from the top.
            string title = QSname + " | " + RMname + " | " + UncertaintyTypeLabel();

            using (Font titlefont = new Font(this.Font, FontStyle.Bold))
            {
                SizeF titlesize = g.MeasureString(title, titlefont);

                PointF titlepoint = new PointF((this.Width / 2f) - (titlesize.Width / 2f), border);

                g.DrawString(title, titlefont, Brushes.Black, titlepoint);
            }

            if (ResultsFromThisRM == null)
                return;

            // N counts every row passed in, including ones whose results were skipped during
            // collation.
            string N_string = "N: " + ResultsFromThisRM.Count.ToString();

            g.DrawString(N_string, this.Font, Brushes.Black, new PointF(border, border));

            

            // With one row or fewer UpdateGUI collated nothing, so only title and N are shown.
            if (ResultsFromThisRM.Count <= 1)
                return;

            // loop to find the maximum...?
            double max = 0;
            // Scans both coordinates of every point so one range fits both axes; NaN values fail
            // each comparison and leave max unchanged.
            foreach(var item in CollatedResults)
            {
                if(item.Value.Item1 > max)
                    max = item.Value.Item1;
                if (item.Value.Item2 > max)
                    max = item.Value.Item2;

            }

            // A floor of 1 keeps the value range non-zero, so the mapping ratios never divide by
            // zero, and gives small values a 0 to 1 scale.
            if (max < 1)
                max = 1;

            // value system... full scale pct basically
            double xvmin = 0;
            double xvmax = max;
            double yvmin = 0;
            double yvmax = max;

            // Identical ranges on both axes keep the x = y line on the chart's diagonal.
            RectangleF valueBounds = new RectangleF((float)xvmin, (float)yvmin, (float)(xvmax - xvmin), (float)(yvmax - yvmin));

            // The chart is inset 50 pixels on every side; a 640 by 480 plot gets a 540 by 380 area
            // starting at (50, 50).
            Rectangle chartBounds = new Rectangle(border * 2, border * 2, this.Width - (border * 4), this.Height - (border * 4));

            g.DrawRectangle(Pens.Black, chartBounds);


            string strYlabel = "Average Uncertainty (%)";
            SizeF yLabelSize = g.MeasureString(strYlabel, this.Font);
            // This text sits centred below the chart and so names the horizontal axis, which
            // carries the mean uncertainty; border / 2 is integer 12 here.
            PointF YlabelPoint = new PointF(chartBounds.Left + (chartBounds.Width / 2f) - (yLabelSize.Width / 2f), this.Height - (border / 2) - (yLabelSize.Height / 2f));

            g.DrawString(strYlabel, this.Font, Brushes.Black, YlabelPoint);


            string strXlabel = "Observed RSD (%)";
            SizeF xlabelsize = g.MeasureString(strXlabel, this.Font);
            // rotate!
            PointF xlabelpoint = new PointF((border / 2f) - (xlabelsize.Height / 2), chartBounds.Top + (chartBounds.Height / 2f) + (xlabelsize.Width / 2));
            // Translating to the left margin and rotating 270 degrees makes the text read upward;
            // the origin sits half the text width below the chart middle so the label is
            // vertically centred beside the vertical axis, which carries RSD.
            g.TranslateTransform(xlabelpoint.X, xlabelpoint.Y);
            g.RotateTransform(270);


            g.DrawString(strXlabel, this.Font, Brushes.Black, new Point(0, 0));

            // Must reset before the ticks, or they would be drawn in the rotated frame.
            g.ResetTransform();

            // Draw the X axis
            float stepsize = 0.5f;
            // Tick spacing grows with the range: max 3 uses 0.5 steps (0 to 3.0), max 37 uses 2 (0
            // to 36.0), max 700 uses 100; the last tick may stop short of max.
            if (max > 1000)
                stepsize = 200;
            else if (max > 500)
                stepsize = 100;
            else if (max > 100)
                stepsize = 20;
            else if (max > 50)
                stepsize = 10;
            else if (max > 10)
                stepsize = 2;
            else if (max > 5)
                stepsize = 1;
            
            // Steps of 0.5 and whole numbers are exact in float, so repeated addition does not
            // drift past the i <= max test.
            for(float i = 0; i <= max; i += stepsize)
            {
                int px = MapXtoChart(i, valueBounds, chartBounds);
                g.DrawLine(Pens.Black, new Point(px, chartBounds.Bottom), new Point(px, chartBounds.Bottom + 2));

                string strLabel = i.ToString("F1");
                SizeF tickSize = g.MeasureString(strLabel, this.Font);
                PointF tickPoint = new PointF(px - (tickSize.Width / 2f), chartBounds.Bottom + 3);

                g.DrawString(strLabel, this.Font, Brushes.Black, tickPoint);
            }

           

            // Draw the Y axis

            for (float i = 0; i <= max; i += stepsize)
            {
                // The same ticks mirror onto the vertical axis, with labels right-aligned 3 pixels
                // left of the chart.
                int py = MapYtoChart(i, valueBounds, chartBounds);
                g.DrawLine(Pens.Black, new Point(chartBounds.Left, py), new Point(chartBounds.Left - 2, py));

                string strLabel = i.ToString("F1");
                SizeF tickSize = g.MeasureString(strLabel, this.Font);
                PointF tickPoint = new PointF(chartBounds.Left - 3 - tickSize.Width, py - (tickSize.Height / 2f));


                g.DrawString(strLabel, this.Font, Brushes.Black, tickPoint);
            }


            // Clip space to the chart bounds
            g.SetClip(chartBounds);

            //Draw the X = Y trendline
            g.DrawLine(Pens.Red, new Point(MapXtoChart(0, valueBounds, chartBounds), MapYtoChart(0, valueBounds, chartBounds)), new Point(MapXtoChart(max, valueBounds, chartBounds), MapYtoChart(max, valueBounds, chartBounds)));

            // Draw Scatter
            int scattermarkersize = 9;
            // Labels are always on; each sits just below and right of its marker and is clipped
            // with it at the chart edge.
            bool DrawLabel = true;
            foreach(var item in CollatedResults)
            {
                // A NaN or infinite value pins the marker to the left or bottom edge through the
                // mapping functions.
                int px = MapXtoChart(item.Value.Item1, valueBounds, chartBounds);
                int py = MapYtoChart(item.Value.Item2, valueBounds, chartBounds);
                Point p = new Point(px, py);
                // A 9-pixel square centred on the point; Rectangle.Round turns its 4.5-pixel
                // offsets into whole pixels.
                RectangleF mrkr_rect = new RectangleF(px - (scattermarkersize / 2f), py - (scattermarkersize / 2f), scattermarkersize, scattermarkersize);

                g.FillRectangle(Brushes.Yellow, Rectangle.Round(mrkr_rect));
                g.DrawRectangle(Pens.Black, Rectangle.Round(mrkr_rect));

                if(DrawLabel)
                {
                    PointF lbl = new PointF(px + (scattermarkersize/2f) + 1, py + (scattermarkersize/2f)+1);
                    g.DrawString(item.Key.ToString(), this.Font, Brushes.Black, Point.Round(lbl));
                }
            }

            //cancel clip
            g.SetClip(new Rectangle(0,0,this.Width, this.Height));

            

            // Draw border
            g.DrawRectangle(Pens.Black, chartBounds);
        }

        // convert X or Y value to Pixel value, masping to chart area
        private int MapXtoChart(double X, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            // debugging.... 
            if (double.IsNaN(X) || double.IsInfinity(X))
                return ChartBounds.Left;

            // Get width ratio
            double ratio = (double)ChartBounds.Width / (double)ValueBounds.Width;
            // multiply distance from X min
            double adjX = (X - ValueBounds.X) * ratio;

            // Truncates toward zero: with max 10 on a 540-pixel width, X = 5 gives 5 * 54 = 270
            // and px = 320.
            return ChartBounds.Left + (int)adjX;
        }

        private int MapYtoChart(double Y, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            // debugging.... 
            if (double.IsNaN(Y) || double.IsInfinity(Y))
                return ChartBounds.Bottom;

            // Get height ratio
            double ratio = (double)ChartBounds.Height / (double)ValueBounds.Height;
            // multiply distance from Y min
            double adjY = (Y - ValueBounds.Y) * ratio;

            // Pixel y grows downward, so the offset is taken from the bottom: with max 10 on a
            // 380-pixel height, Y = 5 gives 190 and py = 50 + 380 - 190 = 240.
            return ChartBounds.Top + ChartBounds.Height - (int)adjY;
        }

        /// <summary>
        /// Inverse of MapXtoChart: px 320 in the example above gives (320 - 50) * 10 / 540 = 5.
        /// </summary>
        private double MapChartToX(int PX, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            // Get width ratio
            double ratio = (double)ValueBounds.Width / (double)ChartBounds.Width;
            // multiply distance from Chart left side
            double adjPX = (PX - ChartBounds.Left) * ratio;

            return ValueBounds.X + adjPX;
        }

        /// <summary>
        /// Inverse of MapYtoChart, measured from the chart bottom: py 240 gives (380 - (240 - 50))
        /// * 10 / 380 = 5.
        /// </summary>
        private double MapChartToY(double PY, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            // Get height ratio
            double ratio = (double)ValueBounds.Height / (double)ChartBounds.Height;
            // multiply distance from Chart bottom side
            double adjPY = (ChartBounds.Height - (PY - ChartBounds.Top)) * ratio;


            return ValueBounds.Y + adjPY;
        }

        /// <summary>
        /// Returns the same texts the panel lists in its drop-down; an unlisted value gives an
        /// empty string, leaving the title ending in ' | '.
        /// </summary>
        public string UncertaintyTypeLabel()
        {
            switch(this.UncertaintyType)
            {
                case UncertaintyType.U1:
                    return "Signal Precision";
                case UncertaintyType.U2:
                    return "Quantification Precision";
                case UncertaintyType.U3a:
                    return "Within-Run Analytical Precision";
                case UncertaintyType.U3b:
                    return "Full Within-Lab Analytical Precision";
                case UncertaintyType.U3c:
                    return "Full Within-Lab Analytical Precision With Secondary Standard Correction";
                case UncertaintyType.U4a:
                    return "Full Analytical Uncertainty Without Secondary Standard Correction";
                case UncertaintyType.U4b:
                    return "Full Analytical Uncertainty With Secondary Standard Correction";
            }

            return "";
        }
    }
}
