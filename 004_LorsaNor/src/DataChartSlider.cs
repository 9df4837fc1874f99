/*
 * Shows a scrollable thumbnail of a whole project's chart and lets the user pick the time range
 * that a parent SimpleDataChart displays. SetParentChart hooks the chart's zoom event and starts a
 * background worker, which renders one wide preview bitmap or takes it from LorsaNor_Caching; when
 * the worker completes, the viewport and the scroll bar are sized from that bitmap. Positions move
 * between three spaces: world time, buffer pixels across the bitmap, and screen pixels, which are
 * buffer pixels offset by the viewport's left edge. The mouse handlers drive a state held in
 * CurrentUserAction, build a pending range and commit it to the parent chart on release, while the
 * timer pans the view when a slid box reaches the display edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using static LorsaNor.Helpers.GUIEvents;

namespace LorsaNor
{
    public partial class DataChartSlider : UserControl
    {
        public DataChartSlider()
        {
            InitializeComponent();
        }

        public int SliderHeights = 16;

        private Bitmap ChartPreview;
        private Project ChartProject;
        private SimpleDataChart ParentChart;

        /// <summary>
        /// The mouse interaction in progress; set on mouse-down, changed by mouse-move, read by the
        /// timer and painting, and reset to None on mouse-up or leave.
        /// </summary>
        private DataChartSliderUserAction CurrentUserAction = DataChartSliderUserAction.None;
        private Point CurrentMousePosition = Point.Empty;
        /// <summary>
        /// Half-width, in screen pixels, of the zone around either edge of the view box that counts
        /// as grabbing that edge.
        /// </summary>
        private int MouseProximity = 3;

        /// <summary>
        /// The pending time range drawn as the new-view box while the user drags; it reaches the
        /// parent chart only through SetZoomByRangeX on mouse-up.
        /// </summary>
        private double NewViewStartTime;
        private double NewViewEndTime;

        /// <summary>
        /// The slice of world time currently visible in the slider. Its Left anchors every
        /// screen-pixel mapping, and its width is one display's worth of time.
        /// </summary>
        private RectangleF _ViewPortRec;
        private RectangleF ViewPortRec
        {
            get
            {
                return _ViewPortRec;
            }
            set
            {
                // The setter clamps the incoming rectangle into the project's world bounds: it
                // shrinks the size first, then shifts X so that neither edge sticks out. For
                // example, with bounds 0..100 and a value of X 98 and width 5, X becomes 95.
                var bounds = EntireProjectViewPortRec;

                if (value.Width > bounds.Width)
                {
                    value.Width = bounds.Width;
                }
                if (value.Height > bounds.Height)
                {
                    value.Height = bounds.Height;
                }

                if (value.X < bounds.X)
                {
                    value.X = bounds.X;
                }
                if (value.Right > bounds.Right)
                {
                    value.X = bounds.Right - value.Width;
                }

                _ViewPortRec = value;
            }
        }

        /// <summary>
        /// Gets a rectangle (in window coordinates) that corresponds to the Display Rectangle.
        /// This is the area where the chart is drawn
        /// </summary>
        private Rectangle DisplayRec_px
        {
            get
            {
                // Insets the drawing area by one pixel and stops it above the docked scroll bar.
                // At the designer size of 480x151 with the bar's top at 134, this gives
                // (1,1,478,132).
                return new Rectangle(1, 1, Width - 2, hScrollBar1.Top - 2);
            }
        }

        /// <summary>
        /// Gets a rect that coreesponds to the entire window area being drasn onto.  We sometimes scroll through this area
        /// </summary>
        private Rectangle EntireProjectChartRec_px
        {
            get
            {
                if (ChartProject == null)
                {
                    return this.DisplayRec_px;
                }

                // The buffer gets one pixel per MaxSweepsPerPixel sweeps. For example, 30000
                // sweeps give 10000 px. 900 sweeps give 300 px, which is narrower than the
                // display, so the display rectangle is used. 90000 sweeps give 30000 px, which is
                // capped at 20000.
                var NumberOfScans = (double)ChartProject.ProjectData.GetNumberOfSweeps();

                var _EntireProjectChartRec_px_Width = (NumberOfScans / MaxSweepsPerPixel);
                if (_EntireProjectChartRec_px_Width < DisplayRec_px.Width)
                {
                    return DisplayRec_px;
                }
                else // we need the rec to be bigger than the display
                {
                    if (_EntireProjectChartRec_px_Width > 20000)
                    {
                        _EntireProjectChartRec_px_Width = 20000;
                    }

                    // The entire rec is stretched/cut to the correct size
                    return new Rectangle(0, 0, (int)Math.Ceiling((double)_EntireProjectChartRec_px_Width), DisplayRec_px.Height);
                }
            }
        }

        /// <summary>
        /// Gets a rect that corresponds to the entire project worldspace (in world coordinate)
        /// </summary>
        private RectangleF EntireProjectViewPortRec
        {
            get
            {
                if (ParentChart == null)
                {
                    // With no parent chart, a unit rectangle stands in as the world range so that
                    // the mapping methods still have a non-zero width to divide by.
                    return new RectangleF(0, 0, 1, 1);
                }
                else
                {
                    return ParentChart.GetChartDisplayLimits().ToRectangleF();
                }
            }
        }

        public void SetParentChart(SimpleDataChart Chart, Project _ChartProject)
        {
            // Removing each handler before adding it keeps repeated calls from subscribing the
            // same handler twice.
            Chart.ZoomChanged -= Chart_ZoomChanged;
            Chart.ZoomChanged += Chart_ZoomChanged;

            Chart.VisibleElementsChanged -= Chart_VisibleElementsChanged;
            Chart.VisibleElementsChanged += Chart_VisibleElementsChanged;

            ParentChart = Chart;
            ChartProject = _ChartProject;

            // The preview is generated only once per control. It is skipped when a bitmap already
            // exists or the worker is still running, since RunWorkerAsync on a busy worker would
            // throw.
            lock (ChartCanvasLockingObject)
            {
                if (ChartPreview == null)
                {
                    if (!backgroundWorker1.IsBusy)
                    {
                        backgroundWorker1.RunWorkerAsync();
                    }
                }
            }
        }
        private void Chart_VisibleElementsChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// When the parent chart's zoom changes from any source, the thumbnail scrolls so that the
        /// new range is on screen, and the view box is redrawn.
        /// </summary>
        private void Chart_ZoomChanged(object sender, ZoomChangedEventArgs e)
        {
            EnsureTimePeriodVisible(e.ViewMinX, e.ViewMaxX);
            this.Invalidate();
        }
        public void EnsureTimePeriodVisible(double TimeMinX, double TimeMaxX)
        {
            // In world space, this rectangle is always fully visible
            // In real space, this rectangle is usually not fully visible
            // Need to make sure that (as a minimum), part of it is

            var xBufferMin = MapTimeToBufferPixel(TimeMinX);
            // The scroll bar's value is a buffer-pixel offset, so the requested range is converted
            // into that space before it is compared and clamped.
            var xBufferMax = MapTimeToBufferPixel(TimeMaxX);

            var curValue = hScrollBar1.Value;
            var newValue = curValue;
            // The Scroll handler is detached while Value is set here, so this update does not pass
            // through SetX, which would also move the parent chart.
            hScrollBar1.Scroll -= hScrollBar1_Scroll;

            // The thumbnail scrolls only if the range lies outside the viewport. If the range
            // starts before it, its start goes to the left edge; if it ends after it, its end goes
            // to the right edge; otherwise the value stays unchanged.
            if (TimeMinX < ViewPortRec.Left)
            {
                newValue = xBufferMin;
            }
            else if (TimeMaxX > ViewPortRec.Right)
            {
                newValue = xBufferMax - DisplayRec_px.Width;
            }

            if (newValue < hScrollBar1.Minimum)
            {
                newValue = hScrollBar1.Minimum;
            }
            if (newValue > hScrollBar1.Maximum)
            {
                newValue = hScrollBar1.Maximum;
            }

            hScrollBar1.Value = newValue;

            // How many timeunit worth of pixels buffer would be
            var Time = MapBufferPixelToTime(newValue) - MapBufferPixelToTime(curValue);

            this._ViewPortRec.X += (float)Time;
            hScrollBar1.Scroll += hScrollBar1_Scroll;
            
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (e.Graphics == null) { return; }
            e.Graphics.Clear(BackColor);

            bool ChartPreviewIsNotNull = false;
            // ChartPreview is replaced on the worker thread, so both the null check and the draw
            // read it under the same lock.
            lock (ChartCanvasLockingObject)
            {
                ChartPreviewIsNotNull = ChartPreview != null;
            }

            if (ChartPreviewIsNotNull)
            {
                lock (ChartCanvasLockingObject)
                {
                    // Copies the buffer slice that starts at the viewport's left edge and is one
                    // display wide onto the display area.
                    Rectangle src = new Rectangle(MapTimeToBufferPixel(ViewPortRec.Left), 0, DisplayRec_px.Width, ChartPreview.Height);
                    Rectangle dest = DisplayRec_px;

                    e.Graphics.DrawImage(ChartPreview, dest, src, GraphicsUnit.Pixel);
                }

                if (ParentChart != null)
                {
                    // Draws the parent chart's current range as a highlighted box over the
                    // thumbnail.
                    using (SolidBrush b = new SolidBrush(LookAndFeel.HiLightShadeOverlayLight))
                    {
                        using (Pen p = new Pen(LookAndFeel.HiLightShade, 2))
                        {
                            e.Graphics.FillRectangle(b, GetViewBox());
                            e.Graphics.DrawRectangle(p, GetViewBox());
                        }
                    }

                    // During an edge drag, a slide or a new selection, the pending range is drawn
                    // on top in a second shade.
                    switch (CurrentUserAction)
                    {
                        case DataChartSliderUserAction.SelectionNewView:
                        case DataChartSliderUserAction.DraggingMinX:
                        case DataChartSliderUserAction.DraggingMaxX:
                        case DataChartSliderUserAction.SlidingView:
                            using (SolidBrush b = new SolidBrush(LookAndFeel.NewSelectionShadeOverlay))
                            {
                                using (Pen p = new Pen(LookAndFeel.NewSelectionShade, 2))
                                {
                                    e.Graphics.FillRectangle(b, GetNewViewBox());
                                    e.Graphics.DrawRectangle(p, GetNewViewBox());
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                // Until the worker delivers a bitmap, a centred placeholder message is shown
                // instead.
                var s = "Generating preview...";
                SizeF Size = e.Graphics.MeasureString(s, SystemFonts.DefaultFont);
                e.Graphics.DrawString(s, SystemFonts.DefaultFont, Brushes.Black,
                    new PointF(Width / 2f - Size.Width / 2, Height / 2f - Size.Height / 2));
            }

            // If we're in debug mode, show some performance info
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                e.Graphics.DrawString("#" + ChartRenderCounter.ToString() + " [" + ChartRenderTimer.ToString() + "ms]",
                    SystemFonts.DefaultFont, Brushes.Red, new Point(5, 5));
            }
        }
        private Rectangle GetNewViewBox()
        {
            // The box is normalised by swapping the ends, so a selection dragged leftwards still
            // gives a rectangle with positive width.
            var x1 = MapTimeToScreenPixel(NewViewStartTime);
            var x2 = MapTimeToScreenPixel(NewViewEndTime);
            if (x2 < x1)
            {
                var temp = x1;
                x1 = x2;
                x2 = temp;
            }
            return new Rectangle(new Point(x1, DisplayRec_px.Top), new Size(x2 - x1, DisplayRec_px.Height));
        }
        private Rectangle GetViewBox()
        {
            return new Rectangle(new Point(ViewMinX(), DisplayRec_px.Top), new Size(ViewMaxX() - ViewMinX(), DisplayRec_px.Height));
        }
        private int ViewMinX()
        {
            if (ParentChart == null) { return 0; }
            // Screen x of the parent chart's start time; 0 when there is no parent chart.
            return MapTimeToScreenPixel(ParentChart.GetCurrentTimeperiod().StartTime);
        }
        private int ViewMaxX()
        {
            if (ParentChart == null) { return 0; }
            return MapTimeToScreenPixel(ParentChart.GetCurrentTimeperiod().EndTime);
        }

        private int MapTimeToBufferPixel(double Time)
        {
            var WindowRec = EntireProjectChartRec_px;
            var bounds = EntireProjectViewPortRec;
            // Linear mapping from world time to buffer pixels. For example, with bounds 0..100 and
            // a buffer 10000 px wide, the scale is 100, so time 25 maps to pixel 2500. The result
            // is truncated toward zero.
            var Scale = (double)WindowRec.Width / bounds.Width;
            return (int)((Time - bounds.Left) * Scale);
        }
        private double MapBufferPixelToTime(int Pixel)
        {
            var WindowRec = EntireProjectChartRec_px;
            var bounds = EntireProjectViewPortRec;
            // The inverse of MapTimeToBufferPixel. With the same example, pixel 2500 gives 0 +
            // 0.01 × 2500 = 25.
            var Scale = (double)bounds.Width / WindowRec.Width;
            return bounds.Left + (Scale * Pixel);
        }

        private int MapTimeToScreenPixel(double Time)
        {
            // Screen pixels are buffer pixels minus the buffer pixel of the viewport's left edge,
            // so time at ViewPortRec.Left maps to 0.
            return MapTimeToBufferPixel(Time) - MapTimeToBufferPixel(ViewPortRec.Left);
        }
        private double MapScreenPixelToTime(int Pixel)
        {
            return MapBufferPixelToTime(Pixel + MapTimeToBufferPixel(ViewPortRec.Left));
        }

        /// <summary>
        /// Sweeps per preview pixel; a larger value makes the buffer narrower.
        /// </summary>
        private double MaxSweepsPerPixel = 3;

        private long ChartRenderTimer;
        /// <summary>
        /// Counts actual renders; cache hits do not increase it. The count is shown only in
        /// development builds.
        /// </summary>
        private int ChartRenderCounter;

        /// <summary>
        /// Renders the actual chart preview if necessary
        /// </summary>
        private void RenderChartPreview()
        {
            // Runs on the background worker. Without a project there is neither a cache key nor a
            // sweep count, so nothing is done and the placeholder stays.
            if (ChartProject == null) { return; }

            // The rendered preview is cached by project GUID, so a cached bitmap skips rendering
            // entirely.
            Bitmap CanvasBitmap = LorsaNor_Caching.GetTimelineImage(ChartProject.GUID);
            if (CanvasBitmap == null)
            {
                ChartRenderCounter += 1;

                var ChartDataSize = this.EntireProjectChartRec_px;
                // The bitmap height is fixed at 200 px; OnPaint scales it to fit the display
                // height.
                int newHeight = 200;

                // Create a bitmap as wide as the entire project chart area
                CanvasBitmap = new Bitmap(ChartDataSize.Width, newHeight, PixelFormat.Format32bppPArgb);
                using (Graphics dcImage = Graphics.FromImage(CanvasBitmap))
                {
                    if (ParentChart == null)
                    {
                        // Just draw a blank image
                        dcImage.Clear(this.BackColor);
                    }
                    else
                    {
                        // The chart is drawn from a clone, so the preview setup and bitmap-sized
                        // dimensions are applied to the copy rather than to the chart on screen.
                        // The clone is disposed once it has been drawn.
                        SimpleDataChart Chart = ParentChart.Clone();
                        Chart.SetupForSliderPreview();
                        Chart.Width = CanvasBitmap.Width;
                        Chart.Height = CanvasBitmap.Height;

                        Chart.RenderChart(dcImage);

                        Chart.Dispose();
                    }
                }

                LorsaNor_Caching.SetTimelineImage(ChartProject.GUID, CanvasBitmap);
            }

            lock (ChartCanvasLockingObject)
            {
                // The previous preview is disposed and the new one is stored under the lock that
                // OnPaint uses, so a paint never sees a half-made swap.
                if (ChartPreview != null) { ChartPreview.Dispose(); }
                ChartPreview = CanvasBitmap;
            }
        }

        private void DataChartSlider_Resize(object sender, EventArgs e)
        {
            // Repaints so that the display-sized slice is redrawn at the new size.
            this.Invalidate();
        }

        private bool CursorCloseToMinEdge()
        {
            // True only strictly inside MouseProximity pixels of the box's left edge. For example,
            // with ViewMinX at 100, an x from 98 to 102 matches.
            if ((CurrentMousePosition.X > ViewMinX() - MouseProximity) & (CurrentMousePosition.X < ViewMinX() + MouseProximity))
            {
                return true;
            }
            return false;
        }
        private bool CursorCloseToMaxEdge()
        {
            if ((CurrentMousePosition.X > ViewMaxX() - MouseProximity) & (CurrentMousePosition.X < ViewMaxX() + MouseProximity))
            {
                return true;
            }
            return false;
        }

        private void DataChartSlider_MouseMove(object sender, MouseEventArgs e)
        {
            // The previous position is kept so that sliding can move the pending range by the
            // mouse's delta.
            var PreviousMousePosition = CurrentMousePosition;
            CurrentMousePosition = e.Location;


            if (ParentChart == null) { return; }
            SetCursor();

            // The pointer's time is clamped to the visible viewport, so drags cannot set an end
            // outside the thumbnail's current slice.
            double TempTime = MapScreenPixelToTime(CurrentMousePosition.X);

            if (TempTime < ViewPortRec.Left)
            {
                TempTime = ViewPortRec.Left;
            }

            if (TempTime > ViewPortRec.Right)
            {
                TempTime = ViewPortRec.Right;
            }

            // A new selection moves only its end. An edge drag moves one end and keeps the other
            // end at the parent chart's current value.
            if (CurrentUserAction == DataChartSliderUserAction.SelectionNewView)
            {
                NewViewEndTime = TempTime;
                this.Invalidate();
            }
            else if (CurrentUserAction == DataChartSliderUserAction.DraggingMinX)
            {
                NewViewStartTime = TempTime;
                NewViewEndTime = ParentChart.GetCurrentTimeperiod().EndTime;
                this.Invalidate();
            }
            else if (CurrentUserAction == DataChartSliderUserAction.DraggingMaxX)
            {
                NewViewStartTime = ParentChart.GetCurrentTimeperiod().StartTime;
                NewViewEndTime = TempTime;
                this.Invalidate();
            }
            else if (
                CurrentUserAction == DataChartSliderUserAction.SlidingView ||
                CurrentUserAction == DataChartSliderUserAction.DraggingAndSlidingRight ||
                CurrentUserAction == DataChartSliderUserAction.DraggingAndSlidingLeft)
            {
                // Prevent shifting right
                if (ViewMaxX() > DisplayRec_px.Right - 10 && CurrentMousePosition.X - PreviousMousePosition.X >= 0)
                {
                    // Activate the timer to always pan right
                    CurrentUserAction = DataChartSliderUserAction.DraggingAndSlidingRight;
                    return;
                }
                // Prevent shifting left
                if (ViewMinX() < DisplayRec_px.Left + 10 && CurrentMousePosition.X - PreviousMousePosition.X <= 0)
                {
                    // Activate the timer to always pan left
                    CurrentUserAction = DataChartSliderUserAction.DraggingAndSlidingLeft;
                    return;
                }

                // Leaving either edge zone returns to plain sliding, which stops the timer from
                // panning.
                CurrentUserAction = DataChartSliderUserAction.SlidingView;

                // The pending range moves by the time distance the mouse travelled. If an end
                // would leave the viewport, it is pinned there and the span is kept. For example,
                // a range of 10..20 shifted by +3 with the viewport's right at 22 becomes 12..22.
                double ShiftByX = MapScreenPixelToTime(CurrentMousePosition.X) - MapScreenPixelToTime(PreviousMousePosition.X);
                if (ShiftByX != 0)
                {
                    double tStart = NewViewStartTime + ShiftByX;
                    double tEnd = NewViewEndTime + ShiftByX;
                    double totalTimeSpan = tEnd - tStart;
                    if (ShiftByX > 0)
                    {
                        if (tEnd > ViewPortRec.Right)
                        {
                            tEnd = ViewPortRec.Right;
                            tStart = tEnd - totalTimeSpan;
                        }
                    }
                    else if (ShiftByX < 0)
                    {
                        if (tStart < ViewPortRec.Left)
                        {
                            tStart = ViewPortRec.Left;
                            tEnd = tStart + totalTimeSpan;
                        }
                    }
                    NewViewStartTime = tStart;
                    NewViewEndTime = tEnd;
                    this.Invalidate();
                }
            }
        }

        public void SetCursor()
        {
            // The single | binds tighter than &&, so the last clause means idle near either edge.
            // The resize cursor is shown in that case and while dragging an edge.
            if (CurrentUserAction == DataChartSliderUserAction.DraggingMinX |
                         CurrentUserAction == DataChartSliderUserAction.DraggingMaxX |
                         (CurrentUserAction == DataChartSliderUserAction.None && CursorCloseToMinEdge() | CursorCloseToMaxEdge()))
            {
                this.Cursor = Cursors.SizeWE;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void DataChartSlider_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse-down sets these states only when ParentChart is set, so ParentChart is
            // non-null in every case here. The DraggingAndSliding states commit nothing because
            // the timer has already moved the parent chart during them.
            switch (CurrentUserAction)
            {
                case DataChartSliderUserAction.DraggingMinX:
                case DataChartSliderUserAction.DraggingMaxX:
                case DataChartSliderUserAction.SlidingView:
                    ParentChart.SetZoomByRangeX(NewViewStartTime, NewViewEndTime);
                    break;
                case DataChartSliderUserAction.SelectionNewView:
                    // A new selection takes its end from the release point without the viewport
                    // clamp used while moving, and the range is passed unsorted.
                    NewViewEndTime = MapScreenPixelToTime(e.Location.X);
                    ParentChart.SetZoomByRangeX(NewViewStartTime, NewViewEndTime);
                    break;
            }

            CurrentUserAction = DataChartSliderUserAction.None;
            SetCursor();
            this.Invalidate();
        }

        private void DataChartSlider_MouseDown(object sender, MouseEventArgs e)
        {
            // Any earlier state is dropped first, so a non-left button or a missing parent chart
            // leaves the control idle.
            CurrentUserAction = DataChartSliderUserAction.None;
            CurrentMousePosition = e.Location;
            if (e.Button != MouseButtons.Left) { return; }
            if (ParentChart == null) { return; }

            NewViewStartTime = ParentChart.GetCurrentTimeperiod().StartTime;
            NewViewEndTime = ParentChart.GetCurrentTimeperiod().EndTime;

            // The checks run in order, so the edge zones win over the inside of the box. A click
            // anywhere else starts a zero-width selection at the pointer.
            if (CursorCloseToMinEdge())
            {
                CurrentUserAction = DataChartSliderUserAction.DraggingMinX;
            }
            else if (CursorCloseToMaxEdge())
            {
                CurrentUserAction = DataChartSliderUserAction.DraggingMaxX;
            }
            else if (GetViewBox().Contains(e.Location))
            {
                CurrentUserAction = DataChartSliderUserAction.SlidingView;
            }
            else
            {
                CurrentUserAction = DataChartSliderUserAction.SelectionNewView;
                NewViewStartTime = MapScreenPixelToTime(CurrentMousePosition.X);
                NewViewEndTime = NewViewStartTime;
            }
            this.Invalidate();
        }

        private void DataChartSlider_MouseLeave(object sender, EventArgs e)
        {
            SetCursor();
            // Leaving the control abandons the interaction without committing the pending range.
            CurrentUserAction = DataChartSliderUserAction.None;
            this.Invalidate();
        }

        private void SlideX(double XShift)
        {
            SetX(ViewPortRec.X + XShift);
        }
        private void SetX(double NewX)
        {
            // The new left edge is clamped so that the whole viewport stays inside the world
            // range. For example, with a world of 0..100 and a viewport width of 4.78, a request
            // for 98 becomes 95.22.
            if (NewX < EntireProjectViewPortRec.Left)
            {
                NewX = EntireProjectViewPortRec.Left;
            }
            if (NewX > EntireProjectViewPortRec.Right - _ViewPortRec.Width)
            {
                NewX = EntireProjectViewPortRec.Right - _ViewPortRec.Width;
            }
            float XShift = (float)NewX - _ViewPortRec.X;
            _ViewPortRec.X = (float)NewX;

            // The parent chart's range moves by the same amount as the viewport, so the view box
            // stays in the same screen position while the thumbnail scrolls under it.
            ParentChart.SetZoomByRangeX(ParentChart.GetCurrentTimeperiod().StartTime + XShift, ParentChart.GetCurrentTimeperiod().EndTime + XShift);
            
            // Scroll is detached so that syncing the bar's value does not route back into SetX.
            hScrollBar1.Scroll -= hScrollBar1_Scroll;
            hScrollBar1.Value = MapTimeToBufferPixel(NewX);
            hScrollBar1.Scroll += hScrollBar1_Scroll;
        }

        /// <summary>
        /// The timer runs from construction onward, but it acts only in the two DraggingAndSliding
        /// states that mouse-move enters at the display edges.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (ParentChart == null) { return; }

            double timerSlideRate_px = 5; // How fast the timer causes the slider to move the slider (in terms of px)
            // The time span of 5 screen pixels, used as the distance from the world's end at which
            // panning snaps instead of stepping.
            double LeftOffsetRight = MapScreenPixelToTime((int)(0 + timerSlideRate_px)) - MapScreenPixelToTime(0);
            // Each tick pans by 1% of the world width, or by 10% when Ctrl alone is held, since
            // the comparison is an exact match on ModifierKeys.
            double SmallAmountAcrossViewPort = this.EntireProjectViewPortRec.Width / 100f;
            double LargeAmountAcrossViewPort = SmallAmountAcrossViewPort * 10;

            switch (CurrentUserAction)
            {
                case DataChartSliderUserAction.DraggingAndSlidingRight:

                    // Near the end, the parent chart's range is aligned to finish exactly at the
                    // world's right edge, keeping its span, instead of taking another step.
                    if (ViewPortRec.Right > EntireProjectViewPortRec.Right - LeftOffsetRight)
                    {
                        // Align the window so that it is as far right as possble
                        ParentChart.SetZoomByRangeX(EntireProjectViewPortRec.Right - ParentChart.GetCurrentTimeperiod().TotalTimeSpan, EntireProjectViewPortRec.Right);
                    }
                    else
                    {
                        if (ModifierKeys == Keys.Control) // ctrl 
                        {
                            SlideX(LargeAmountAcrossViewPort);
                        }
                        else
                        {
                            SlideX(SmallAmountAcrossViewPort);
                        }
                    }
                    break;
                case DataChartSliderUserAction.DraggingAndSlidingLeft:

                    if (ViewPortRec.Left < EntireProjectViewPortRec.Left + LeftOffsetRight)
                    {
                        // Align the window so that it is as far left as possble
                        ParentChart.SetZoomByRangeX(EntireProjectViewPortRec.Left, (double)EntireProjectViewPortRec.Left + ParentChart.GetCurrentTimeperiod().TotalTimeSpan);
                    }
                    else
                    {
                        if (ModifierKeys == Keys.Control) // ctrl 
                        {
                            SlideX(-LargeAmountAcrossViewPort);
                        }
                        else
                        {
                            SlideX(-SmallAmountAcrossViewPort);
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Guards ChartPreview, which the worker thread replaces while the UI thread paints from
        /// it.
        /// </summary>
        private readonly object ChartCanvasLockingObject = new object();

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // The new scroll value is a buffer pixel, so it is converted to world time before the
            // viewport and the parent chart are moved.
            SetX(MapBufferPixelToTime(e.NewValue));
        }
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            RenderChartPreview();
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread once the preview exists, and sizes the viewport and scroll bar
            // from the now-final buffer width.
            var bounds = EntireProjectViewPortRec;
            var WindowRec = EntireProjectChartRec_px;
            var display = this.DisplayRec_px;

            // Example: a world width of 100 over a 10000 px buffer is 0.01 units per pixel; with a
            // 478 px display the viewport spans 4.78.
            var NumberOfUnitsPerPixel = (double)bounds.Width / WindowRec.Width;
            var NewWidth = display.Width * NumberOfUnitsPerPixel;

            // The viewport starts at world X 0, which sets Left to the start of the world only
            // when the bounds begin at 0.
            _ViewPortRec = new RectangleF(0, 0, (float)NewWidth, bounds.Height);

            // The scroll range covers the whole buffer. Because a WinForms scroll bar's reachable
            // maximum is Maximum − LargeChange + 1, setting LargeChange to the display width keeps
            // the last display-wide slice inside the bitmap.
            hScrollBar1.Maximum = WindowRec.Width;
            hScrollBar1.Minimum = 0;
            hScrollBar1.Value = display.Left;
            hScrollBar1.LargeChange = display.Width;
            hScrollBar1.SmallChange = 20;

            this.Invalidate();
        }
    }
}
