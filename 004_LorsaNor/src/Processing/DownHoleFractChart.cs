/*
 * Draws a Windows Forms chart of a down-hole fractionation model: each calibration sample's factor
 * against time from the laser, plus an optional moving average and the model's total fit curve.
 * The host calls InitControl first, and UpdateGUI or any invalidation then runs OnPaint. OnPaint
 * works out the value range (or takes a forced one), draws the titles, axes, markers and legend,
 * and rebuilds the legend hit boxes and the plot rectangle. MouseMove records the cursor position,
 * and OnClick compares it with the hit boxes from the last paint. A legend click flips a sample's
 * Ignore flag, regenerates the fit and raises WasEdited, so the chart is repainted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.MathLib;
using LADRlib.Misc;

namespace LorsaNor.Processing
{
    /// <summary>
    /// Provides a chart for an Analyte
    /// </summary>
    public class DownHoleFractChart : UserControl
    {
        Project CurrentProject;
        LADRlib.Processing.DownHoleFract.DownHoleFractModel CurrentModel;
        /// <summary>
        /// Once FormSavingAndClosing sets this, nothing shown here clears it, so OnWasEdited stays
        /// silent for the rest of the control's life.
        /// </summary>
        private bool IsFormSavingAndClosing;   //We don't want to update the GUI after we're saved.  Actually the WasEdited event should be disconnected but this is simpler
        /// <summary>
        /// When true, a legend click that would mark the last non-ignored sample as ignored is
        /// refused.
        /// </summary>
        public bool DisallowTotalDeselection = false;
        public bool ShowMovingAverage = true;
        /// <summary>
        /// Passed unchanged as the window argument to MovingAverage.MovingAverageWindow when the
        /// moving average is drawn.
        /// </summary>
        public double MovingAverageWindow = 3;
        /// <summary>
        /// When true, sample points and the moving average are divided by the active total fit, and
        /// the fit itself is drawn as a flat line at 1.
        /// </summary>
        public bool ShowCorrectedModels = false;
        /// <summary>
        /// The external fit replaces CurrentModel.TotalFit only when this flag is set and
        /// ExternalTotalFit is not null; otherwise the model's own fit is used.
        /// </summary>
        public bool ShowExternalTotalFit = false;
        public PolyFitEquation ExternalTotalFit = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Gets the CurrentModel
        /// </summary>
        /// <returns></returns>
        public LADRlib.Processing.DownHoleFract.DownHoleFractModel GetCurrentModel() { return CurrentModel; }
        /// <summary>
        /// Raised when the user has done something
        /// </summary>
        public event EventHandler WasEdited;
        /// <summary>
        /// Raises the WasEdited
        /// </summary>
        public void OnWasEdited()
        {
            // Once FormSavingAndClosing has been called, edits raise no event and cause no
            // repaint.
            if (IsFormSavingAndClosing) return; //We don't want to update the GUI after we're saved.  Actually the WasEdited event should be disconnected but this is simpler
            // With no subscriber the control repaints itself; with a subscriber, the handler is
            // responsible for calling UpdateGUI.
            if (WasEdited != null)
                WasEdited(this, EventArgs.Empty);
            else
                //If no one is listening to us then we'll just update ourselves
                UpdateGUI();
        }
        /// <summary>
        /// Call when the form is in the process of saving and closing
        /// </summary>
        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
        }

        //Chart Params        
        public int Padding = 50;
        /// <summary>
        /// These sizes are in device pixels; the constructor overwrites them with values scaled by
        /// ResolutionFactor.
        /// </summary>
        public int FontSize = 12;
        public int MarkerSize = 5;
        public int SelectDeselectButtonSize = 12;
        public int LineWidth = 1;
        /// <summary>
        /// The ratio of screen DPI to the 96 DPI baseline, clamped to the range 1 to 10 in the
        /// constructor.
        /// </summary>
        float ResolutionFactor = 1;
        /// <summary>
        /// Updated only by the MouseMove handler, so OnClick tests the last position the mouse
        /// moved to.
        /// </summary>
        Point CurrentMousePosition = Point.Empty;
        /// <summary>
        /// Rebuilt on every paint; OnClick searches it, so a click only reaches legend entries from
        /// the most recent paint.
        /// </summary>
        List<PlotHitBox> LegendBoxes = new List<PlotHitBox>();
        /// <summary>
        /// The plot rectangle in pixels, set at the start of each paint and also used by OnClick to
        /// decide whether to forward a click.
        /// </summary>
        Rectangle ChartBounds;
        double ForcedMinY;
        double ForcedMaxY;
        double ForcedMinX;
        double ForcedMaxX;
        /// <summary>
        /// While true, OnPaint uses the four forced extents in place of the data's minimum and
        /// maximum.
        /// </summary>
        bool UseForcedScale;


        /// <summary>
        /// Initialize the chart
        /// </summary>
        public DownHoleFractChart()
        {
            this.InitializeComponent();
            // Double buffering prevents flicker on the full repaint, and ResizeRedraw makes every
            // resize invalidate the whole control.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            using (Graphics g = this.CreateGraphics())
            {
                // For example, a 144 DPI screen gives a factor of 1.5, so Padding becomes 105
                // pixels and MarkerSize becomes 12.
                ResolutionFactor = g.DpiX / 96f;               
            }
            // The factor is clamped so that low-DPI screens never shrink the layout below its 96
            // DPI size and extreme values cannot inflate it.
            if (ResolutionFactor < 1)
                ResolutionFactor = 1;
            if (ResolutionFactor > 10) ResolutionFactor = 10;
            this.Padding = (int)(70 * ResolutionFactor);
            this.FontSize = (int)(SystemFonts.MenuFont.Size * ResolutionFactor);            
            // The result is rounded up so lines stay at least 2 pixels wide even at fractional
            // factors.
            this.LineWidth = (int)Math.Ceiling((2 * ResolutionFactor));
            MarkerSize = (int)(8 * ResolutionFactor);
            SelectDeselectButtonSize = (int)(13 * ResolutionFactor);
        }

        /// <summary>
        /// Initializes the control
        /// </summary>
        /// <param name="_CurrentProject"></param>
        /// <param name="_CurrentModel"></param>
        public void InitControl(Project _CurrentProject, LADRlib.Processing.DownHoleFract.DownHoleFractModel _CurrentModel)
        {
            CurrentProject = _CurrentProject;
            // The model is only stored here; nothing is drawn until the next paint.
            CurrentModel = _CurrentModel;
        }

        /// <summary>
        /// This function is called by the parent form/control/whatever to display the new results in all the graphs
        /// </summary>
        public void UpdateGUI()
        {
            // Invalidation only queues a repaint; OnPaint reads the current model state when it
            // runs.
            this.Invalidate();
        }

        /// <summary>
        /// The values are not checked. A reversed X range makes the fit sampling loop skip
        /// entirely, because its step comes out negative.
        /// </summary>
        public void SetForcedScale(double MinX, double MaxX, double MinY, double MaxY)
        {
            ForcedMinX = MinX;
            ForcedMaxX = MaxX;
            ForcedMinY = MinY;
            ForcedMaxY = MaxY;
            UseForcedScale = true;
        }

        public void ClearForcedScale()
        {
            // Only the flag changes; the stored extents stay and are used again by the next
            // SetForcedScale call.
            UseForcedScale = false;
        }

        /// <summary>
        /// This is the function that actually draws the chart on to the surface
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Every drawing step sits inside the try block, so any exception replaces the chart
            // with its message instead of escaping the paint handler.
            Graphics g = e.Graphics;
            try
            {
                Pen BlackPen = new Pen(Brushes.Black, LineWidth);
                Pen GrayPen = new Pen(Brushes.Gray, LineWidth);
                Pen LightGrayPen = new Pen(Brushes.LightGray, LineWidth);

                g.SmoothingMode = SmoothingMode.HighQuality;
                g.Clear(Color.White);

                Font NormalFont = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, FontSize, FontStyle.Regular);
                Font BoldFont = new Font(NormalFont, FontStyle.Bold);

                // The plot area is inset by Padding on all four sides, which leaves room for the
                // titles, tick labels and the legend to the right.
                ChartBounds = new Rectangle(Padding, Padding, this.Width - Padding * 2, this.Height - Padding * 2);
                g.DrawRectangle(BlackPen, ChartBounds);

                // With no model, only the empty frame is drawn.
                if (CurrentModel == null) return;

                //Title
                {
                    int padding = (int)(5*ResolutionFactor);
                    string Title = CurrentModel.ModelName;
                    SizeF TitleSize = g.MeasureString(Title, BoldFont);                    
                    g.DrawString(Title, BoldFont, Brushes.Black, new Point(Width / 2 - (int)TitleSize.Width / 2, padding));

                    string Title2 = "QS: " + CurrentModel.QSname + ", SRM: " + CurrentModel.SRMname + ", #: " + CurrentModel.CalibrationSamples.Count.ToString() + ", " + CurrentModel.ModelType.ToString();
                    if (CurrentModel.LaserParameters != null)
                        Title2 += ", " + CurrentModel.LaserParameters.ToString();;


                    // The subtitle starts at the normal font size and shrinks by 5% per pass until
                    // it fits within the control width less a small margin. The loop stops at 4
                    // points even if the text is still too wide.
                    float sz = NormalFont.Size;
                    Font drawFont = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, sz, NormalFont.Style);
                    SizeF TitleSize2 = g.MeasureString(Title2, drawFont);
                    while (TitleSize2.Width > this.Width - 10 * ResolutionFactor)
                    {
                        sz *= .95f;
                        drawFont = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, sz, NormalFont.Style);
                        TitleSize2 = g.MeasureString(Title2, drawFont);
                        if (sz <= 4) break;                             
                    }
                    // The subtitle is centred and placed one padding below the bold title.
                    g.DrawString(Title2, drawFont, Brushes.Black, new Point(Width / 2 - (int)TitleSize2.Width / 2, padding + (int)TitleSize.Height + padding));                    
                }

                List<double> Xs = CurrentModel.GetAllXs(true);
                List<double> Ys = CurrentModel.GetAllYs(true);

                // With no data the chart stops after the titles, which also keeps Min and Max from
                // throwing on empty lists.
                if (Xs.Count == 0) return;
                if (Ys.Count == 0) return;
                double Xmin = Xs.Min();
                double Xmax = Xs.Max();
                double Ymin = Ys.Min();
                double Ymax = Ys.Max();

                // A forced scale overrides the data extents completely, so points outside it are
                // not drawn.
                if (UseForcedScale)
                {
                    Xmin = ForcedMinX;
                    Xmax = ForcedMaxX;
                    Ymin = ForcedMinY;
                    Ymax = ForcedMaxY;
                }

                // A flat range would make dY zero and break the pixel mapping. A value of exactly
                // 1 gets a band of 0.99 to 1.01 around it; any other value gets a band of 0.01
                // above it.
                if (Ymin == Ymax)
                {
                    if (Ymin == 1)
                    {
                        Ymin = .99;
                        Ymax = 1.01;
                    }
                    else
                        Ymax = Ymin + .01;
                }

                // The same guard for X, widened by a full unit.
                if (Xmin == Xmax) Xmax = Xmin + 1;
                double dX = Xmax - Xmin;
                double dY = Ymax - Ymin;

                // The value bounds are held as floats, so very close extents lose precision before
                // the mapping.
                RectangleF ValueBounds = new RectangleF((float)Xmin, (float)Ymin, (float)dX, (float)dY);

                int TickSize = (int)(3 * ResolutionFactor);

                //X Axis
                {
                    // Tick spacing is a power of ten near a tenth of the range, halved when that
                    // would give fewer than two intervals. For example, dX = 37 gives 3.7, which
                    // rounds up to 10 and yields ticks at 0, 10, 20 and 30. dX = 12 gives 10, but
                    // 12/10 is below 2, so the step becomes 5.
                    double Step = dX / 10;
                    Step = Math.Pow(10, Math.Ceiling(Math.Log10(Step)));
                    if (dX / Step < 2) Step /= 2;

                    string Format = "N0";
                    // Steps below 1 get one decimal place per order of magnitude. For example, a
                    // step of 0.05 gives floor(log10) = -2, so the format is "N2", and a step of
                    // 0.5 gives "N1".
                    if (Step < 1) Format = "N" + ((int)(-1 * Math.Floor(Math.Log10(Step)))).ToString();

                    // Starting at the multiple of Step at or below Xmin aligns ticks to round
                    // values; values below Xmin are skipped inside the loop.
                    for (double val = Math.Floor(Xmin / Step) * Step; val <= Xmax; val += Step)
                    {
                        if (val < Xmin) continue; if (val > Xmax) continue;
                        int ValChart  = MapXtoChart(val, ValueBounds, ChartBounds);
                        g.DrawLine(BlackPen, new Point(ValChart, ChartBounds.Bottom), new Point(ValChart, ChartBounds.Bottom + TickSize));
                        string S = val.ToString(Format);                        
                        SizeF SSz = g.MeasureString(S, NormalFont);
                        g.DrawString(S, NormalFont, Brushes.Black, new Point(ValChart - (int)(SSz.Width / 2f), ChartBounds.Bottom + TickSize + 1));
                        g.DrawLine(LightGrayPen, new Point(ValChart, ChartBounds.Top), new Point(ValChart, ChartBounds.Bottom));
                    }
                    string Title = "Time From Laser (s)";
                    SizeF TitleSize = g.MeasureString(Title, NormalFont);
                    // The axis title is centred horizontally and sits just above the bottom edge
                    // of the control.
                    g.DrawString(Title, NormalFont, Brushes.Black, new Point(Width / 2 - (int)TitleSize.Width / 2, Height - (int)(5 * ResolutionFactor) - (int)TitleSize.Height));
                }

                
                //Y Axis
                int YScaleLabelMaxWidth = 0;
                {
                    double Step = dY / 10;
                    Step = Math.Pow(10, Math.Ceiling(Math.Log10(Step)));
                    if (dY / Step < 2) Step /= 2;

                    string Format = "N0";
                    if (Step < 1) Format = "N" + ((int)(-1 * Math.Floor(Math.Log10(Step)))).ToString();


                    for (double val = Math.Floor(Ymin / Step) * Step; val <= Ymax; val += Step)
                    {
                        if (val < Ymin) continue; if (val > Ymax) continue;
                        int ValChart = MapYtoChart(val, ValueBounds, ChartBounds);
                        g.DrawLine(BlackPen, new Point(ChartBounds.Left, ValChart), new Point(ChartBounds.Left - TickSize, ValChart));
                        string S = val.ToString(Format);
                        SizeF SSz = g.MeasureString(S, NormalFont);                        
                        // The widest tick label is tracked so the rotated axis title can be placed
                        // clear of all labels.
                        if (SSz.Width > YScaleLabelMaxWidth) YScaleLabelMaxWidth = (int)SSz.Width;
                        g.DrawString(S, NormalFont, Brushes.Black, new Point(ChartBounds.Left - (int)SSz.Width - TickSize - 1, ValChart - (int)(SSz.Height/2f)));
                        g.DrawLine(LightGrayPen, new Point(ChartBounds.Left, ValChart), new Point(ChartBounds.Right, ValChart));
                    }
                    string Title = "Factor";
                    SizeF TitleSize = g.MeasureString(Title, NormalFont);
                    // The title is placed left of the widest label and roughly centred vertically
                    // on the plot.
                    PointF TitleLocation = new PointF(ChartBounds.Left - TickSize - (int)(5 * ResolutionFactor) - YScaleLabelMaxWidth - (int)TitleSize.Height, ChartBounds.Top + ChartBounds.Height / 2 - (int)TitleSize.Width / 2);
                    g.TranslateTransform(TitleLocation.X, TitleLocation.Y);
                    // Rotating by 270 degrees makes the title read from bottom to top. The
                    // transform is reset right after drawing so the plotting below uses normal
                    // coordinates.
                    g.RotateTransform(270);
                    g.DrawString(Title, NormalFont, Brushes.Black, new Point(-(int)TitleSize.Width / 2, 0));
                    g.ResetTransform();

                }

                //Plot the individual data points
                int LegendX = 0;
                // Legend entries stack downward from the top of the plot area, one per sample that
                // has data.
                int LegendY = ChartBounds.Top;
                                
                LegendBoxes.Clear();                


                // Each sample gets the next colour from the shared colour table, counted only over
                // samples whose Xs is not null, so colours match legend order.
                foreach(LADRlib.Processing.DownHoleFract.DownHoleFractSample aSample in CurrentModel.CalibrationSamples)
                {
                    if (aSample.Xs == null) continue;
                    string HCol = LADRlib.Misc.ColourHelper.indexcolors[LegendX];
                    LegendX++;
                    Color aCol = new Colour(HCol).ToNativeObject();
                    using (SolidBrush aBrush = new SolidBrush(aCol))
                    {
                        using (Pen aPen = new Pen(aCol))
                        {
                            // Clipping to the plot area keeps partly outside markers from spilling
                            // over the axes. It is reset to the whole control afterwards so the
                            // legend, which lies outside the plot, can be drawn.
                            g.SetClip(ChartBounds);
                            for (int cnt = 0; cnt < aSample.Xs.Count; cnt++)
                            {
                                double X = aSample.Xs[cnt];
                                double Y = aSample.Ys[cnt];
                                // The corrected view divides each Y by the fit at that X. For
                                // example, a factor of 1.2 where the fit is 1.2 plots at 1.
                                // Without any fit, the divisor stays 1.
                                if (ShowCorrectedModels)
                                {
                                    double fit = 1;
                                    if (ShowExternalTotalFit && ExternalTotalFit != null)
                                        fit = ExternalTotalFit.Compute(X);
                                    else
                                    {
                                        if (CurrentModel.TotalFit != null)
                                            fit = CurrentModel.TotalFit.Compute(X);
                                    }
                                    Y /= fit;
                                }
                                int ValChartX = MapXtoChart(X, ValueBounds, ChartBounds);
                                int ValChartY = MapYtoChart(Y, ValueBounds, ChartBounds);
                                // Points whose marker centre falls outside the plot area are
                                // skipped, not clamped to the edge.
                                if (ChartBounds.Contains(new Point(ValChartX, ValChartY)))
                                {
                                    Point pt = new Point(ValChartX, ValChartY);
                                    Rectangle MarkerBox = new Rectangle(ValChartX - MarkerSize / 2, ValChartY - MarkerSize / 2, MarkerSize, MarkerSize);
                                    // Ignored samples keep their position but are drawn grey
                                    // instead of in their legend colour.
                                    if (aSample.Ignore)
                                    {
                                        g.FillRectangle(Brushes.LightGray, MarkerBox);
                                        g.DrawRectangle(Pens.Gray, MarkerBox);
                                    }
                                    else
                                    {
                                        g.FillRectangle(aBrush, MarkerBox);
                                        g.DrawRectangle(Pens.Black, MarkerBox);
                                    }                                    
                                }
                            }
                            // Entries that would start below the plot bottom are not drawn and get
                            // no hit box, so those samples cannot be toggled from the legend.
                            g.SetClip(new Rectangle(0, 0, Width, Height));

                            //Legend Entry
                            if (LegendY > ChartBounds.Bottom) continue;
                            {
                                
                                Rectangle LegendBox = new Rectangle(ChartBounds.Right + TickSize * 3, LegendY, SelectDeselectButtonSize, SelectDeselectButtonSize);                                
                                LegendY += SelectDeselectButtonSize + TickSize;

                                g.FillRectangle(aBrush, LegendBox);                                                                
                                // An ignored sample's legend box is crossed with a white X under a
                                // black X, so the cross shows on any fill colour.
                                if (aSample.Ignore)
                                {                                                                        
                                    using (Pen XPen = new Pen(Color.White, 2 * LineWidth))
                                    {
                                        g.DrawLine(XPen, new Point(LegendBox.Left, LegendBox.Top), new Point(LegendBox.Right, LegendBox.Bottom));
                                        g.DrawLine(XPen, new Point(LegendBox.Left, LegendBox.Bottom), new Point(LegendBox.Right, LegendBox.Top));
                                        g.DrawLine(BlackPen, new Point(LegendBox.Left, LegendBox.Top), new Point(LegendBox.Right, LegendBox.Bottom));
                                        g.DrawLine(BlackPen, new Point(LegendBox.Left, LegendBox.Bottom), new Point(LegendBox.Right, LegendBox.Top));
                                    }
                                }
                                g.DrawRectangle(Pens.Black, LegendBox);
                                PlotHitBox phb = new PlotHitBox(HitBoxAction.Generic, LegendBox, null, "", NormalFont);
                                ActionHitBoxActionParams x = new ActionHitBoxActionParams();
                                // The action captures this iteration's sample. It runs later from
                                // OnClick, flips Ignore, regenerates the model fit and raises
                                // WasEdited so the chart is repainted.
                                x.GenericAction = new Action(() => 
                                {                                    
                                    // Only the change from included to ignored is checked;
                                    // re-including a sample is always allowed.
                                    if (DisallowTotalDeselection && !aSample.Ignore)
                                    {
                                        //DisallowTotalDeselection is true and we are trying to set a sample to ignore
                                        //So let's make sure we're not deselecting all the samples
                                        bool othersExist = false;
                                        foreach(LADRlib.Processing.DownHoleFract.DownHoleFractSample sample2 in CurrentModel.CalibrationSamples)
                                        {
                                            if (aSample == sample2) continue;
                                            if (sample2.Ignore) continue;
                                            othersExist = true;
                                            break;
                                        }
                                        if (!othersExist) return;
                                    }
                                    aSample.Ignore = !aSample.Ignore; CurrentModel.GenerateFit(); OnWasEdited();
                                }); 
                                phb.ActionParams = x;
                                LegendBoxes.Add(phb);
                            }
                        }
                    }
                }

                //Plot the moving average
                if (ShowMovingAverage)
                {
                    // The moving average is built from the model's X-ordered points and then
                    // mapped to pixels without the bounds test used for markers.
                    List<Tuple<Value, Value>> mvgAvgXY = MovingAverage.MovingAverageWindow(CurrentModel.GetAllXYsInXOrder(false), MovingAverageWindow);
                    List<Point> mvgAvgPoints = new List<Point>();
                    foreach (var tuple in mvgAvgXY)
                    {
                        if (ShowCorrectedModels)
                        {
                            //Normalize the y by dividing by the total fit.  This means if we are showing each laser with its own fit we will be overlaying a moving average.  
                            //Otherwise if we've divided by the aggregate fit we'll have something that starts at 1.
                            double fit = 1;
                            if (ShowExternalTotalFit && ExternalTotalFit != null)
                                fit = ExternalTotalFit.Compute(tuple.Item1.Number);
                            else
                            {
                                if (CurrentModel.TotalFit != null)
                                    fit = CurrentModel.TotalFit.Compute(tuple.Item1.Number);
                            }
                            // The division is applied to the Number of the Value returned in the
                            // tuple, normalising the average the same way as the points.
                            tuple.Item2.Number /= fit;
                        }

                        int ValChartX = MapXtoChart(tuple.Item1.Number, ValueBounds, ChartBounds);
                        int ValChartY = MapYtoChart(tuple.Item2.Number, ValueBounds, ChartBounds);
                        mvgAvgPoints.Add(new Point(ValChartX, ValChartY));
                    }
                    // At least two points are needed for a path. The average is drawn as a wide
                    // black stroke under a narrower yellow one, giving a yellow line with a dark
                    // outline.
                    if (mvgAvgPoints.Count > 1)
                        using (GraphicsPath gp = new GraphicsPath())
                        {
                            gp.AddLines(mvgAvgPoints.ToArray());                            
                            using (Pen BlackPen2 = new Pen(Brushes.Black, 3 * ResolutionFactor))
                                using (Pen YellowPen = new Pen(Brushes.Yellow, 2 * ResolutionFactor))
                            {
                                g.DrawPath(BlackPen2, gp);
                                g.DrawPath(YellowPen, gp);
                            }
                        }
                }


                //Plot the total fit
                using (GraphicsPath gp = new GraphicsPath())
                {
                    List<Point> aPointList = new List<Point>();
                    // The curve is sampled every 5 pixels of plot width. For example, a 500 pixel
                    // plot spanning 50 s samples every 0.5 s. The positive-step guard prevents an
                    // endless loop when dX is zero or negative.
                    double stepsize = (dX / (double)ChartBounds.Width) * 5;
                    for (double xpos = Xmin; stepsize > 0 && xpos <= Xmax; xpos += stepsize)
                    {
                        double val = 1;
                        if (ShowExternalTotalFit && ExternalTotalFit != null)
                            val = ExternalTotalFit.Compute(xpos);
                        else
                            {
                            if (CurrentModel.TotalFit != null)
                                val = CurrentModel.TotalFit.Compute(xpos);
                        }
                        // In the corrected view every sample has already been divided by the fit,
                        // so the fit itself becomes the constant 1.
                        if (ShowCorrectedModels) val = 1;
                        Point LocationInChartSpace = new Point(MapXtoChart(xpos, ValueBounds, ChartBounds),MapYtoChart(val, ValueBounds, ChartBounds));
                        // Curve samples outside the plot are dropped. Because the remaining points
                        // are joined with straight lines, a gap caused by leaving the area is
                        // bridged, not broken.
                        if (ChartBounds.Contains(LocationInChartSpace))
                        {
                            aPointList.Add(LocationInChartSpace);
                        }
                    }                    
                    if (aPointList.Count > 1)
                    {                        
                        gp.AddLines(aPointList.ToArray());
                        using (Pen pen = new Pen(Brushes.Black, 3 * ResolutionFactor))
                            g.DrawPath(pen, gp);
                    }
                }
                

                // The frame is drawn again last so that gridlines, markers and curves do not cover
                // the border.
                g.DrawRectangle(BlackPen, ChartBounds);
            }
            catch (Exception ex)
            {
                // On failure the partial drawing is cleared and only the exception message is
                // shown at the top left.
                g.Clear(Color.White);
                g.DrawString(ex.Message, SystemFonts.MenuFont, Brushes.Black, new Point(0, 0));
            }
        }

        /// <summary>
        /// This is a linear map from value space to pixels. For example, a 500 pixel plot starting
        /// at 70 with values 0 to 50 gives a factor of 10, so X = 12 maps to 190.
        /// </summary>
        private int MapXtoChart(double X, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            // ValueBounds.Width is a float, so this divides in floating point even though
            // ChartBounds.Width is an int.
            double factor = ChartBounds.Width / ValueBounds.Width;
            double val = (X - ValueBounds.X) * factor;
            return ChartBounds.Left + (int)val;
        }
        /// <summary>
        /// Pixel Y grows downward, so the offset is subtracted from the bottom edge: Ymin lands on
        /// the bottom and Ymax on the top.
        /// </summary>
        private int MapYtoChart(double Y, RectangleF ValueBounds, Rectangle ChartBounds)
        {
            double factor = ChartBounds.Height / ValueBounds.Height;
            double val = (Y - ValueBounds.Y) * factor;
            return ChartBounds.Top + ChartBounds.Height - (int)val;
        }

        //Click Detection
        protected override void OnClick(EventArgs e)
        {
            // A click on a legend hit box runs its action and is consumed, so it does not raise
            // the control's Click event.
            foreach(PlotHitBox PHB in LegendBoxes)
            {
                if (PHB.Contains(CurrentMousePosition))
                {
                    PHB.ActionParams.GenericAction();
                    return;
                }
            }
            // Other clicks raise Click only when they fall inside the plot area, using the last
            // recorded mouse position.
            if (ChartBounds.Contains(CurrentMousePosition))
                base.OnClick(e);
        }
        private void DownHoleFractChart_MouseMove(object sender, MouseEventArgs e)
        {
            // The position is stored because OnClick's EventArgs carries no coordinates.
            CurrentMousePosition = e.Location;
        }

        /// <summary>
        /// Only the designer container is disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the MouseMove handler that OnClick depends on for its position.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "DownHoleFractChart";
            this.MouseMove += new MouseEventHandler(this.DownHoleFractChart_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
