/*
 * A WinForms control that draws drift charts for a set of down-hole fractionation models over
 * project time. InitControl stores the project and the model list and requests a repaint. OnPaint
 * splits the control into one or two plot areas and calls RenderTotalDriftChart and
 * RenderDownHoleDriftChart. Each of these derives value bounds from the models and the project's
 * time range, or from a forced scale, then draws axes through CreateChartAxes and plots points
 * placed by MapTtoChart and MapYtoChart. Any exception thrown while painting is caught, and its
 * message is drawn in place of the charts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Plotting;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.Processing.DownHoleFract;

namespace LorsaNor.Processing
{
    public class DownHoleDriftChart : UserControl
    {
        /// <summary>
        /// Supplies MinimumTimepoint and MaximumTimepoint for the x axis. It is read only after the
        /// model list has passed the null and count checks, so it must be set whenever two or more
        /// models are given.
        /// </summary>
        private Project CurrentProject;
        /// <summary>
        /// Holds the same list instance passed to InitControl, not a copy. Both charts need at
        /// least two entries, or they draw only their frame.
        /// </summary>
        private List<DownHoleFractModel> CurrentModels;

        /// <summary>
        /// gets the current DownHole DRift models in use for the chart.
        /// </summary>
        /// <returns></returns>
        public List<DownHoleFractModel> GetCurrentModels()
        {
            // Returns the stored reference, so changes a caller makes to the list show up on the
            // next repaint.
            return this.CurrentModels;
        }

        public bool ShowCorrectedModels;//show drift corrected models as straight line at 1
        /// <summary>
        /// When true, both charts use one fit built from all models together instead of each
        /// model's own TotalFit.
        /// </summary>
        public bool ShowTotalFit;
        /// <summary>
        /// This int field hides the inherited Control.Padding property. It is the pixel margin
        /// around each plot area, and the constructor rescales it for DPI.
        /// </summary>
        public int Padding = 50;
        public int FontSize = 12;
        public int LineWidth = 2;
        public int MarkerSize = 9;
        /// <summary>
        /// Step in seconds between the fit evaluation times in the down-hole chart. OnPaint sets it
        /// back to 2.5 on every paint, so values assigned from outside are overwritten.
        /// </summary>
        public double TimeResolution = 2.5;

        /// <summary>
        /// Screen DPI divided by 96, clamped to the range 1 to 10. Fonts, line widths, markers and
        /// margins are scaled by it.
        /// </summary>
        private float ResolutionFactor = 1;

        /// <summary>
        /// Both flags start true and are not changed here, so OnPaint takes the stacked two-chart
        /// branch.
        /// </summary>
        private bool ShowTotalDrift = true;
        private bool ShowDownHoleDrift = true;
        /// <summary>
        /// Forced bounds: the X pair replaces the range of evaluation times, the Y pair replaces
        /// the factor range, and the T pair replaces the project time range used for the x axis.
        /// </summary>
        private double ForcedMinY;
        private double ForcedMaxY;
        private double ForcedMinX;
        private double ForcedMaxX;
        private double ForcedMinT;
        private double ForcedMaxT;
        private bool UseForcedScale;        

        public DownHoleDriftChart()
        {
            this.InitializeComponent();
            using (var g = this.CreateGraphics())
            {
                // For example, a 144 dpi screen gives 144 / 96 = 1.5.
                this.ResolutionFactor = g.DpiX / 96;
            }

            if (this.ResolutionFactor < 1)
            {
                this.ResolutionFactor = 1;
            }
            if (this.ResolutionFactor > 10)
            {
                this.ResolutionFactor = 10;
            }

            // With a factor of 1.5 this gives padding 75, font 18, line width ceil(3) = 3 and
            // marker 13, because 13.5 is truncated.
            this.Padding = (int)(50 * this.ResolutionFactor);
            this.FontSize = (int)(12 * this.ResolutionFactor);
            this.LineWidth = (int)Math.Ceiling(2 * this.ResolutionFactor);
            this.MarkerSize = (int)(9 * this.ResolutionFactor);
        }

        public void InitControl(Project _CurrentProject,
            List<DownHoleFractModel> _CurrentModels)
        {
            this.CurrentProject = _CurrentProject;
            this.CurrentModels = _CurrentModels;
            // Double buffering avoids flicker, because each paint clears and redraws the whole
            // surface.
            this.DoubleBuffered = true;

            this.UpdateGUI();
        }

        public void UpdateGUI()
        {
            // Only queues a repaint; all drawing happens in OnPaint.
            this.Invalidate();
        }

        /// <summary>
        /// The values are not checked for order or range, and no repaint is requested, so callers
        /// call UpdateGUI afterwards to see the change.
        /// </summary>
        public void SetForcedScale(double MinX, double MaxX, double MinY, double MaxY, double MinT, double MaxT)
        {
            this.ForcedMinX = MinX;
            this.ForcedMaxX = MaxX;
            this.ForcedMinY = MinY;
            this.ForcedMaxY = MaxY;
            this.ForcedMinT = MinT;
            this.ForcedMaxT = MaxT;
            this.UseForcedScale = true;
        }

        public void ClearForcedScale()
        {
            // Makes the next paint compute its bounds from the data and the project again.
            this.UseForcedScale = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.TimeResolution = 2.5;
            var g = e.Graphics;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(Color.White);

                // Height of each stacked chart. For a height of 700 and padding 50: (700 - 200) /
                // 2 = 250. The top chart spans y 50 to 300 and the bottom one y 400 to 650, and
                // the 100 px gap holds the tick labels of the first chart and the title of the
                // second.
                var chartheight = (this.Height - this.Padding * 4) / 2;
                // Single full-size area, used when only one chart is shown.
                var AreaTotalDrift = new Rectangle(this.Padding, this.Padding, this.Width - this.Padding * 2,
                    this.Height - this.Padding * 2);
                var Area1 = new Rectangle(this.Padding, this.Padding, this.Width - this.Padding * 2, chartheight);
                var Area2 = new Rectangle(this.Padding, this.Padding + chartheight + this.Padding * 2, this.Width - this.Padding * 2, chartheight);

                if (this.ShowTotalDrift && this.ShowDownHoleDrift)
                {
                    this.RenderTotalDriftChart(g, Area1);
                    this.RenderDownHoleDriftChart(g, Area2);
                }
                else if (this.ShowTotalDrift)
                {
                    this.RenderTotalDriftChart(g, AreaTotalDrift);
                }
                else if (this.ShowDownHoleDrift)
                {
                    this.RenderDownHoleDriftChart(g, AreaTotalDrift);
                }
                else
                {
                    g.DrawString("No chart selected.", SystemFonts.MenuFont, Brushes.Black, new Point(10, 10));
                }
                
            }
            catch (Exception ex)
            {
                // Clearing discards any partly drawn chart so that only the error text remains.
                g.Clear(Color.White);
                g.DrawString(ex.Message, SystemFonts.MenuFont, Brushes.Black, new Point(0, 0));
            }
        }

        /// <summary>
        /// ValueBounds carries time in X and Width and the factor in Y and Height. Ticks, labels
        /// and light-gray gridlines are drawn for both axes, plus rotated or centred axis titles.
        /// </summary>
        private void CreateChartAxes(Graphics g, Rectangle ChartBounds, RectangleF ValueBounds)
        {
            // Axis pen width steps from 1 to 2 to 3 px as the resolution factor reaches 1.25 and
            // 1.5.
            int AxisWidth = 1;
            if (this.ResolutionFactor >= 1.5)
            {
                AxisWidth = 3;
            }
            else if (this.ResolutionFactor >= 1.25)
            {
                AxisWidth = 2;
            }
            var Pen1 = new Pen(Brushes.Black, AxisWidth);
            var Pen2 = new Pen(Brushes.LightGray, AxisWidth);
            var BoldFont = new Font(Fonts.SafeFont, FontStyle.Bold);
            var FontMargin = (int)(3 * this.ResolutionFactor);

            double X1 = ValueBounds.Location.X;
            double X2 = X1 + ValueBounds.Width;
            double Y1 = ValueBounds.Location.Y;
            double Y2 = Y1 + ValueBounds.Height;

            double Dif1 = ValueBounds.Width;
            double Dif2 = ValueBounds.Height;

            var TickLength = (int)(3 * this.ResolutionFactor);
            // Tick spacing is the smallest power of ten at or above a tenth of the range, halved
            // if fewer than two ticks would fit. Width 3600 gives 360, then 10^3 = 1000, and 3.6
            // ticks, so it is kept. Width 1500 gives 1000, and 1.5 ticks, so it becomes 500.
            var MinorDif = Dif1 / 10;
            MinorDif = Math.Pow(10, Math.Ceiling(Math.Log10(MinorDif)));
            if ((Dif1 / MinorDif) < 2)
            {
                MinorDif = MinorDif / 2;
            }

            //Print x tick labels
            var Format = "N0";
            // Decimal places follow the spacing. A spacing of 0.05 gives log10 = -1.30, floor -2,
            // so "N2".
            if (MinorDif < 1)
            {
                Format = "N" + ((int)(-1.0 * Math.Floor( Math.Log10(MinorDif)))).ToString();
            }
            // Starts at the multiple of the spacing at or below X1 and skips any tick outside X1
            // to X2, so a tick lands on every multiple within the range.
            for (var i = Math.Floor(X1 / MinorDif) * MinorDif; i <= X2; i += MinorDif)
            {
                if (!(i < X1 || i > X2))
                {
                    var a = this.MapTtoChart(i, ValueBounds, ChartBounds);
                    g.DrawLine(Pen1, new Point(a, ChartBounds.Bottom), new Point(a, ChartBounds.Bottom + TickLength));
                    var s = i.ToString(Format);
                    var sz = g.MeasureString(s, Fonts.SafeFont);
                    g.DrawString(s, Fonts.SafeFont, Brushes.Black,
                        new Point(a - (int)(sz.Width / 2), ChartBounds.Bottom + TickLength + 1));
                    g.DrawLine(Pen2, new Point(a, ChartBounds.Top), new Point(a, ChartBounds.Bottom));
                }
            }
            // The axis title sits one text height below the chart, under the tick labels.
            var AxisText = "Absolute Project Time (s)";
            var AxisTextSize = g.MeasureString(AxisText, Fonts.SafeFont);
            g.DrawString(AxisText, Fonts.SafeFont, Brushes.Black,
                new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)AxisTextSize.Width / 2,
                    ChartBounds.Bottom + FontMargin + (int)AxisTextSize.Height));

            //print y tick labels
            MinorDif = Dif2 / 10;
            MinorDif = Math.Pow(10, Math.Ceiling(Math.Log10(MinorDif)));
            if ((Dif2 / MinorDif) < 2)
            {
                MinorDif = MinorDif / 2;
            }

            Format = "N0";
            if (MinorDif < 1)
            {
                Format = "N" + ((int)(-1.0 * Math.Floor(Math.Log10(MinorDif)))).ToString();
            }
            // The widest y label is tracked so the rotated "Factor" title can be placed to the
            // left of all labels.
            var MaxYLabelWidth = 0;
            for (var i = Math.Floor(Y1 / MinorDif) * MinorDif; i <= Y2; i += MinorDif)
            {
                if (!(i < Y1 || i > Y2))
                {
                    var a = this.MapYtoChart(i, ValueBounds, ChartBounds);
                    g.DrawLine(Pen1, new Point(ChartBounds.Left, a),
                        new Point(ChartBounds.Left - TickLength, a));
                    var s = i.ToString(Format);
                    var sz = g.MeasureString(s, Fonts.SafeFont);
                    if (sz.Width > MaxYLabelWidth)
                    {
                        MaxYLabelWidth = (int)sz.Width;
                    }

                    g.DrawString(s, Fonts.SafeFont, Brushes.Black, new Point(ChartBounds.Left - (int)sz.Width - TickLength - 1,
                        a - (int)(sz.Height / 2)));
                    g.DrawLine(Pen2, new Point(ChartBounds.Left, a), new Point(ChartBounds.Right, a));
                }
            }
            AxisText = "Factor";
            AxisTextSize = g.MeasureString(AxisText, Fonts.SafeFont);

            var ptLabel = new PointF(
                ChartBounds.Left - TickLength - FontMargin - MaxYLabelWidth - (int)AxisTextSize.Height,
                ChartBounds.Top + ChartBounds.Height / 2 - (int)AxisTextSize.Width / 2);

            // Moving the origin and then rotating 270 degrees makes the title read bottom-to-top.
            // ResetTransform sets the identity matrix, so it removes any transform that was in
            // effect before.
            g.TranslateTransform(ptLabel.X, ptLabel.Y);
            g.RotateTransform(270);
            g.DrawString(AxisText, Fonts.SafeFont, Brushes.Black, new Point(-(int)AxisTextSize.Width / 2, 0));
            g.ResetTransform();


        }

        //shows down hole drift
        private void RenderDownHoleDriftChart(Graphics g, Rectangle ChartBounds)
        {
            // Draws one line per evaluation time across the models. Each point sits at the
            // midpoint of a model's time span, and its height is the fit value at that time.
            var NormalFont = Fonts.SafeFont;
            var BoldFont = new Font(NormalFont, FontStyle.Bold);
            var MainPen = new Pen(Brushes.Black, this.LineWidth);
            var GridPen = new Pen(Brushes.LightGray, this.LineWidth);
            g.DrawRectangle(MainPen, ChartBounds);
            if (this.CurrentModels == null)
            {
                return;
            }

            // With fewer than two models only the frame drawn above remains.
            if (this.CurrentModels.Count <= 1)
            {
                return;
            }

            var FontMargin = (int)(3 * this.ResolutionFactor);
            // Title and subtitle take mass, QS and SRM names from the first model alone.
            var Label = "Down-Hole Drift: " + this.CurrentModels[0].Mass + "/" + this.CurrentModels[0].ISMass;
            var LabelSize = g.MeasureString(Label, BoldFont);
            g.DrawString(Label, BoldFont, Brushes.Black, new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)LabelSize.Width / 2, ChartBounds.Top - FontMargin * 2 - (int)LabelSize.Height * 2));
            Label = "QS: " + this.CurrentModels[0].QSname + ", SRM: " + this.CurrentModels[0].SRMname + ", #: " + this.CurrentModels.Count;
            var Label2Size = g.MeasureString(Label, NormalFont);
            g.DrawString(Label, NormalFont, Brushes.Black, new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)Label2Size.Width / 2, ChartBounds.Top - FontMargin - (int)LabelSize.Height));

            PolyFitEquation TotalFit = null;
            if (this.ShowTotalFit)
            {
                // A model built from all the models is fitted once here and reused for every time
                // step below.
                var TempModel = new DownHoleFractModel(this.CurrentModels);
                TempModel.GenerateFit();
                TotalFit = TempModel.TotalFit;
            }
            var AllXs = new List<double>();
            var AllT = new List<double>();
            var AllYs = new List<double>();
            foreach (var model in this.CurrentModels)
            {
                // Max and Min throw on an empty sequence. OnPaint then catches that exception and
                // shows its message.
                var ModelXs = model.GetAllXs(true);
                var MaxX = ModelXs.Max();
                var MinX = ModelXs.Min();

                AllT.Add(MaxX);
                AllT.Add(MinX);
            }
            // MinT and MaxT span every model's x values. They set which evaluation times get a
            // line, not the axis range.
            var MinT = AllT.Min();
            var MaxT = AllT.Max();
            foreach (var model in this.CurrentModels)
            {
                for (var t = MinT; t <= MaxT; t += this.TimeResolution)
                {
                    // A model with no fit contributes a factor of 1.
                    var Y = 1.0;
                    if (this.ShowTotalFit && TotalFit != null)
                    {
                        Y = TotalFit.Compute(t);
                    }
                    else if (model.TotalFit != null)
                    {
                        Y = model.TotalFit.Compute(t);
                    }

                    AllYs.Add(Y);

                }
            }
            var MinY = AllYs.Min();
            var MaxY = AllYs.Max();
            // Adds a 10% margin, for example 0.95 to 1.05 becomes 0.855 to 1.155.
            MinY *= .9;
            MaxY *= 1.1;
            // The x axis covers the whole project time range, not only the span of the models.
            var MinTPT = this.CurrentProject.ProjectData.MinimumTimepoint;
            var MaxTRT = this.CurrentProject.ProjectData.MaximumTimepoint;
            if (this.UseForcedScale)
            {
                MinT = this.ForcedMinX;
                MaxT = this.ForcedMaxX;
                MinY = this.ForcedMinY;
                MaxY = this.ForcedMaxY;
                MinTPT = this.ForcedMinT;
                MaxTRT = this.ForcedMaxT;
            }
            // Scaling by 0.9 and 1.1 leaves equal bounds only when both are 0, so the case of 1
            // comes from a forced scale. It is widened to 0.99 to 1.01 so the mapping never
            // divides by a zero height.
            if (MinY == MaxY)
            {
                if (MinY == 1)
                {
                    MinY = .99;
                    MaxY = 1.01;
                }
                else
                {
                    MaxY = MinY + .01;
                }
            }
            // A zero time range is widened by 1 s for the same reason.
            if (MaxTRT == MinTPT)
            {
                MaxTRT = MinTPT + 1;
            }
            var Width = MaxTRT - MinTPT;
            var Height = MaxY - MinY;
            var DisplayAndValueBounds = new RectangleF((float)MinTPT, (float)MinY,
                (float)Width, (float)Height);
            this.CreateChartAxes(g, ChartBounds, DisplayAndValueBounds);
            var ColorNumber = 0;
            var LegendX = ChartBounds.Left;
            // Each evaluation time gets the next colour from ColourHelper.indexcolors, a polyline
            // through the models and a legend entry.
            for (var t = MinT; t <= MaxT; t += this.TimeResolution)
            {
                var Colors = ColourHelper.indexcolors[ColorNumber];
                ColorNumber++;
                var Clr = new Colour(Colors).ToNativeObject();

                var Path = new List<Point>();
                foreach (var model in this.CurrentModels)
                {
                    // Models without x values are left out of the line but still counted in the
                    // subtitle.
                    if (model.GetAllXs(false).Count > 0)
                    {
                        var Y = 1.0;
                        if (this.ShowTotalFit && TotalFit != null)
                        {
                            Y = TotalFit.Compute(t);
                        }
                        else if (model.TotalFit != null)
                        {
                            Y = model.TotalFit.Compute(t);
                        }

                        // Corrected models are shown flat at 1 whatever the fit gives.
                        if (this.ShowCorrectedModels)
                        {
                            Y = 1;
                        }
                        var px = this.MapTtoChart(model.TotalModelSpan(false).MidPoint, DisplayAndValueBounds, ChartBounds);
                        var py = this.MapYtoChart(Y, DisplayAndValueBounds, ChartBounds);
                        Path.Add(new Point(px, py));
                    }

                }

                using (var LineBrush = new SolidBrush(Clr))
                {

                    using (var P = new System.Drawing.Drawing2D.GraphicsPath())
                    {
                        // AddLines joins the points in list order, which is the order of the
                        // models.
                        P.AddLines(Path.ToArray());
                        using (var P1 = new Pen(LineBrush, this.LineWidth))
                        {
                            g.DrawPath(P1, P);
                        }
                        foreach (var p in Path)
                        {
                            var Pt = new Rectangle(p.X - this.MarkerSize / 2, p.Y - this.MarkerSize / 2, this.MarkerSize, this.MarkerSize);
                            g.FillEllipse(LineBrush, Pt);
                            g.DrawEllipse(MainPen, Pt);

                        }

                        // Legend entries run left to right along the top edge, and each one
                        // advances LegendX by two marker widths plus its label width.
                        var TimeLabel = t.ToString("N1") + "s";
                        var TimeSize = g.MeasureString(TimeLabel, NormalFont);
                        var P2 = new Rectangle(LegendX - this.MarkerSize / 2, ChartBounds.Top - (int)TimeSize.Height - 1 + this.MarkerSize / 2, this.MarkerSize, this.MarkerSize);
                        g.FillEllipse(LineBrush, P2);
                        g.DrawEllipse(MainPen, P2);
                        g.DrawString(TimeLabel, NormalFont, Brushes.Black, new Point(LegendX + this.MarkerSize, ChartBounds.Top - (int)TimeSize.Height - 1));
                        LegendX += this.MarkerSize * 2 + (int)TimeSize.Width;
                    }
                }
            }

            // Redrawing the frame keeps it on top of lines that cross the edges.
            g.DrawRectangle(MainPen, ChartBounds);
        }

        //shows total drift
        private void RenderTotalDriftChart(Graphics g, Rectangle ChartBounds)
        {
            // Plots each model's total calibration factor at the midpoint of its time span as a
            // blue square on a connecting line, with light-blue error bars from the positive and
            // negative errors.
            var NormalFont = Fonts.SafeFont;
            var BoldFont = new Font(NormalFont, FontStyle.Bold);

            g.DrawRectangle(Pens.Black, ChartBounds);
            if (this.CurrentModels == null)
            {
                return;
            }

            if (this.CurrentModels.Count <= 1)
            {
                return;
            }

            // This margin stays at 3 px here instead of scaling with the resolution factor.
            var FontMargin = 3;
            var Label = "Total Drift: " + this.CurrentModels[0].Mass + "/" + this.CurrentModels[0].ISMass;
            var LabelSize = g.MeasureString(Label, BoldFont);
            g.DrawString(Label, BoldFont, Brushes.Black, new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)LabelSize.Width / 2, ChartBounds.Top - FontMargin * 2 - (int)LabelSize.Height * 2));
            Label = "QS: " + this.CurrentModels[0].QSname + ", SRM: " + this.CurrentModels[0].SRMname + ", #: " + this.CurrentModels.Count + ", Error Bars: 1σ";
            var Label2Size = g.MeasureString(Label, NormalFont);
            g.DrawString(Label, NormalFont, Brushes.Black, new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)Label2Size.Width / 2, ChartBounds.Top - FontMargin - (int)LabelSize.Height));

            PolyFitEquation TotalFit = null;
            if (this.ShowTotalFit)
            {
                var TempModel = new DownHoleFractModel(this.CurrentModels);
                TempModel.GenerateFit();
                TotalFit = TempModel.TotalFit;
            }
            var AllXs = new List<double>();
            var AllYs = new List<double>();
            foreach (var model in this.CurrentModels)
            {
                var ModelXs = model.GetAllXs(true);
                var MaxX = ModelXs.Max();
                var MinX = ModelXs.Min();

                AllXs.Add(MaxX);
                AllXs.Add(MinX);
            }
            var MinT = AllXs.Min();
            var MaxT = AllXs.Max();
            foreach (var model in this.CurrentModels)
            {
                // The y range covers the ends of the error bars, not just the central values.
                var CalFac = model.GetTotalCalibrationFactor(this.ShowCorrectedModels);
                if (this.ShowTotalFit)
                {
                    CalFac = model.GetTotalCalibrationFactor(this.ShowCorrectedModels, TotalFit);
                }
                AllYs.Add(CalFac.Number + CalFac.Error.PositiveError);
                AllYs.Add(CalFac.Number - CalFac.Error.NegativeError);
            }
            var MinY = AllYs.Min();
            var MaxY = AllYs.Max();
            MinY *= .9;
            MaxY *= 1.1;
            var MinTPT = this.CurrentProject.ProjectData.MinimumTimepoint;
            var MaxTRT = this.CurrentProject.ProjectData.MaximumTimepoint;
            if (this.UseForcedScale)
            {
                MinT = this.ForcedMinX;
                MaxT = this.ForcedMaxX;
                MinY = this.ForcedMinY;
                MaxY = this.ForcedMaxY;
                MinTPT = this.ForcedMinT;
                MaxTRT = this.ForcedMaxT;
            }
            if (MinY == MaxY)
            {
                if (MinY == 1)
                {
                    MinY = .99;
                    MaxY = 1.01;
                }
                else
                {
                    MaxY = MinY + .01;
                }
            }
            if (MaxTRT == MinTPT)
            {
                MaxTRT = MinTPT + 1;
            }
            var Width = MaxTRT - MinTPT;
            var Height = MaxY - MinY;
            var DisplayAndValueBounds = new RectangleF((float)MinTPT, (float)MinY,
                (float)Width, (float)Height);
            this.CreateChartAxes(g, ChartBounds, DisplayAndValueBounds);
            // Path holds the top and bottom ends of each error bar, and ErrorBars holds the
            // central points that the blue line joins.
            var Path = new List<Tuple<Point, Point>>();
            var ErrorBars = new List<Point>();
            foreach (var model in this.CurrentModels)
            {
                if (model.GetAllXs(false).Count > 0)
                {
                    Value d = null;
                    if (this.ShowTotalFit)
                    {
                        d = model.GetTotalCalibrationFactor(this.ShowCorrectedModels, TotalFit);
                    }
                    else
                    {
                        d = model.GetTotalCalibrationFactor(this.ShowCorrectedModels);
                    }

                    var v = d.Number;

                    // Error bar ends share the x of their centre, so each bar is vertical.
                    var px = this.MapTtoChart(model.TotalModelSpan(false).MidPoint, DisplayAndValueBounds, ChartBounds);
                    var py = this.MapYtoChart(v, DisplayAndValueBounds, ChartBounds);
                    ErrorBars.Add(new Point(px, py));
                    var py1 = this.MapYtoChart(d.Number + d.Error.PositiveError, DisplayAndValueBounds, ChartBounds);
                    var py2 = this.MapYtoChart(d.Number - d.Error.NegativeError, DisplayAndValueBounds, ChartBounds);
                    Path.Add(new Tuple<Point, Point>(new Point(px, py1), new Point(px, py2)));
                }
            }
            // Each cap extends a quarter marker size to either side of the bar.
            var OffSet = this.MarkerSize / 4;
            // Error bars are clipped to the plot area so long bars under a forced scale stay
            // inside it. The previous clip is restored before the squares are drawn.
            var PrevClip = g.ClipBounds;
            g.SetClip(ChartBounds);
            foreach (var t in Path)
            {
                g.DrawLine(Pens.LightBlue, new Point(t.Item1.X - OffSet, t.Item1.Y), new Point(t.Item1.X + OffSet, t.Item1.Y));
                g.DrawLine(Pens.LightBlue, new Point(t.Item2.X - OffSet, t.Item2.Y), new Point(t.Item2.X + OffSet, t.Item2.Y));
                g.DrawLine(Pens.LightBlue, t.Item1, t.Item2);
            }

            g.SetClip(PrevClip);
            using (var LineBrush = new SolidBrush(Color.Blue))
            {

                using (var P = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    // Squares are drawn after the line so they sit on top of it.
                    P.AddLines(ErrorBars.ToArray());
                    using (var P1 = new Pen(LineBrush, this.LineWidth))
                    {
                        g.DrawPath(P1, P);
                    }
                    foreach (var p in ErrorBars)
                    {
                        var pt = new Rectangle(p.X - this.MarkerSize / 2, p.Y - this.MarkerSize / 2, this.MarkerSize, this.MarkerSize);
                        g.FillRectangle(LineBrush, pt);
                        g.DrawRectangle(Pens.Black, pt);
                    }
                }
            }
            g.DrawRectangle(Pens.Black, ChartBounds);
        }

        /// <summary>
        /// Linear mapping from time to pixel x. With chart left 50, width 800 and a value range of
        /// 0 to 400 s, there are 2 px per second, so T = 100 maps to 250. Values outside the range
        /// map outside the chart.
        /// </summary>
        private int MapTtoChart(double T, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            var PixelPerUnit = ChartBounds.Width / ValueBounds.Width;
            var Distance = (T - ValueBounds.X) * PixelPerUnit;
            return ChartBounds.Left + (int)Distance;
        }

        /// <summary>
        /// Screen y grows downwards, so the offset is taken from the bottom edge. With top 50,
        /// height 250 and a range of 0.9 to 1.2, there are about 833 px per unit, so Y = 1 gives
        /// offset 83 and pixel 50 + 250 - 83 = 217.
        /// </summary>
        private int MapYtoChart(double Y, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            //Get Pixels per unit and invert Y
            var PixelPerUnit = ChartBounds.Height / ValueBounds.Height;
            var ChartY = (Y - ValueBounds.Y) * PixelPerUnit; ;
            return ChartBounds.Top + ChartBounds.Height - (int)ChartY;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the component container is released here. Pens, fonts and brushes created while
            // painting are not tracked by it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Sets up the component container and font-based autoscaling used by the designer pattern.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        private System.ComponentModel.IContainer components;
    }
}
