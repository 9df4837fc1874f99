/*
 * Drawable chart elements built on a shared base that holds two lists of BackingGraphic objects.
 * Each element's Render draws its backing graphics first, then its own content (a trace polyline,
 * a marker shape or an annotation text box), then its facing graphics. Extras can therefore sit
 * behind or in front of the content. PlotTrace drops points GDIHelper rejects when it is built,
 * and Resample can thin its polyline into 5-pixel buckets before drawing. PlotAnnotation stores
 * the box it last drew in HitBox so the chart can test mouse positions against it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorsaNor.Helpers;
using LADRlib.Plotting;
using System.Linq;
using LADRlib.Chem;

namespace LorsaNor
{
    /// <summary>
    /// Base for chart elements: it holds the graphic lists and the helpers that subclasses call
    /// before and after their own drawing.
    /// </summary>
    public class PlotElement
    {
        //currently, only clip trace paths to the chart, this avoids performance issues with annotations, hitboxes etc
        public bool ClipToChart = false;

        /// <summary>
        /// Drawn before the element's own content. FacingGraphics are drawn after it, so they land
        /// on top.
        /// </summary>
        public List<BackingGraphic> BackingGraphics = new List<BackingGraphic>();
        public List<BackingGraphic> FacingGraphics = new List<BackingGraphic>();

        /// <summary>
        /// Draws in list order, so later entries paint over earlier ones.
        /// </summary>
        protected void RenderBackingGraphics(ref Graphics g)
        {
            foreach(BackingGraphic BG in this.BackingGraphics)
            {
                BG.Render(ref g);
            }
        }

        protected void RenderFacingGraphics(ref Graphics g)
        {
            foreach (BackingGraphic BG in this.FacingGraphics)
            {
                BG.Render(ref g);
            }
        }
    }

    public class PlotGraphics : PlotElement
    {
        public void Render(ref Graphics g)
        {
            this.RenderBackingGraphics(ref g);

            this.RenderFacingGraphics(ref g);
        }
    }

    public class PlotTrace : PlotElement
    {
        public PointF[] Points;
        public PlotProperties Appearance;
        public bool IsHighlightedTrace;
        public string Tag = "";

        public Isotope Mass;

        /// <summary>
        /// The clone gets its own point list and new graphic lists. Adding or removing entries on
        /// the clone therefore leaves the original's lists unchanged.
        /// </summary>
        public PlotTrace Clone()
        {
            // A null Points array becomes an empty list, and the constructor then leaves the
            // clone's Points null.
            List<PointF> Points = new List<PointF>();
            if(this.Points != null)
            {
                Points = this.Points.ToList();
            }
            
            PlotTrace Clone = new PlotTrace(Points.ToList(), this.Tag, this.Mass);
            
            Clone.Appearance = this.Appearance.Clone();
            Clone.IsHighlightedTrace = this.IsHighlightedTrace;
            Clone.ClipToChart = this.ClipToChart;
            
            Clone.BackingGraphics = new List<BackingGraphic>();
            foreach(BackingGraphic BG in this.BackingGraphics)
            {
                Clone.BackingGraphics.Add(BG);
            }

            Clone.FacingGraphics = new List<BackingGraphic>();
            foreach (BackingGraphic BG in this.FacingGraphics)
            {
                Clone.FacingGraphics.Add(BG);
            }

            return Clone;
        }

        public PlotTrace(List<PointF> _Points, string _Tag, Isotope _Mass)
        {
            this.ClipToChart = true;
            // Removes unsafe points from the caller's own list, not a copy. It walks backwards so
            // each RemoveAt shifts only indices already visited.
            for (int i = _Points.Count-1; i >= 0; i--)
            {
                if(!GDIHelper.SafeGDIPointF(_Points[i]))
                {
                    _Points.RemoveAt(i);
                }
            }

            // If no point survives, Points stays null, and both Render and Resample treat that as
            // nothing to draw.
            if(_Points != null && _Points.Count > 0)
            {
                this.Points = _Points.ToArray();
            }

            this.Tag = _Tag;
            this.Mass = _Mass;
        }

        //once a trace is created by linking data points with lines, derive the points by resizing a larger trace down to an arbitrary number of pixels
        public void Resample(float PixelThreshold, RectangleF ChartBounds)
        {
            // A missing trace, or one with two points or fewer, is left unchanged.
            if (this.Points == null)
            {
                return;
            }

            if (this.Points.Length <= 2)
            {
                return;
            }

            //sanity check - is this a list in x order, should be since source datapoints are sorted...
            PointF Ref = this.Points[0];
            // Throws if any point lies left of the first point. The bucket scan below stops at the
            // first point past a bucket, so it depends on ascending X.
            for (int i = 1; i < this.Points.Length; i++)
            {
                if (this.Points[i].X < Ref.X)
                {
                    throw new Exception("Trace points are not in X order.");
                }
            }
         
            List<PointF> NewSampledPoints = new List<PointF>();
        
            // Buckets cover the chart's pixel columns from the floored left edge to the ceiling of
            // the right edge. For example, bounds 10.4 to 100.2 give buckets starting at 10, 15,
            // …, 100.
            int StartPoint = (int)Math.Floor(ChartBounds.Left);
            int EndPoint = (int)Math.Ceiling(ChartBounds.Right);
        
            //resample in 5px intervals
            int AmountToSample = 5;
            for (int i = StartPoint; i <= EndPoint; i += AmountToSample)
            {
                List<float> XBucket = new List<float>();
                List<float> YBucket = new List<float>();
        
                //get all points in the bucket
                foreach (PointF P in this.Points)
                {
                    // A point belongs to the bucket [i, i+5). Buckets with no points add nothing,
                    // so the line simply joins the neighbouring buckets across the gap.
                    if (P.X >= i && P.X < i + AmountToSample)
                    {
                        XBucket.Add(P.X);
                        YBucket.Add(P.Y);
                    }
                    
                    if (P.X > i + AmountToSample)
                    {
                        break;
                    }
                }
                
                //if there is only one point in the bucket, then just add it to the result
                if (XBucket.Count == 1)
                {
                    // A lone point keeps its exact position.
                    PointF ToAdd = new PointF(XBucket[0], YBucket[0]);
                    if (GDIHelper.SafeGDIPointF(ToAdd))
                    {
                        NewSampledPoints.Add(ToAdd);
                    }
                }
                 
                else if (XBucket.Count > 1)
                {
                    // Several points collapse to two: the bucket's smallest Y at a quarter of the
                    // way across and its largest Y at three quarters. This keeps the full vertical
                    // extent of spikes. For example, the bucket at i=20 with Y values 40, 12 and
                    // 33 gives (21.25, 12) then (23.75, 40).
                    float XLeft = i + AmountToSample * 0.25f;
                    float XRight = i + AmountToSample * 0.75f;
                    if (AmountToSample <= 1.5)
                    {
                        XLeft = i;
                        XRight = i;
                    }

                    float MinY = YBucket.Min();
                    float MaxY = YBucket.Max();

                    PointF LeftPoint = new PointF(XLeft, MinY);
                    if (GDIHelper.SafeGDIPointF(LeftPoint))
                    {
                        NewSampledPoints.Add(LeftPoint);
                    }
                    PointF RightPoint = new PointF(XRight, MaxY);
                    if (GDIHelper.SafeGDIPointF(RightPoint))
                    {
                        NewSampledPoints.Add(RightPoint);
                    }
                }
            }
        
            //tidy up - delete any runs of 3 points on the same y value, only need the start and end of the run - allows us to 'remove' the needless points without the intensive array resize operation for each point
            if (NewSampledPoints.Count > 2)
            {
                // Walks backwards from the second-to-last point, dropping a middle point when its
                // truncated Y equals both neighbours'. A flat run then keeps only its ends. For
                // example, Y values 5.2, 5.9, 5.1, 8 truncate to 5, 5, 5, 8. At i=2, 5 ≠ 8, so the
                // point stays. At i=1 both neighbours are 5, so 5.9 is removed, leaving 5.2, 5.1,
                // 8.
                for (int i = NewSampledPoints.Count - 2; i >= 1; i--)
                {
                    if ((int)NewSampledPoints[i].Y == (int)NewSampledPoints[i + 1].Y)
                    {
                        if ((int)NewSampledPoints[i].Y == (int)NewSampledPoints[i - 1].Y)
                        {
                            NewSampledPoints.RemoveAt(i);
                        }
                    }
                }
            }

            // Replaces the trace's points outright, so a later Resample works from the already
            // thinned points.
            this.Points = NewSampledPoints.ToArray();
        }

        public void Render(ref Graphics g)
        {
            // Backing graphics are drawn even when the trace is then skipped. The early returns
            // below also skip the facing graphics.
            this.RenderBackingGraphics(ref g);
            if(this.Points == null)
            {
                return;
            }
            if (this.Appearance == null)
            {
                return;
            }
            if (!this.Appearance.Visible)
            {
                return;
            }

            // A single point cannot form a line, so only the backing and facing graphics are drawn
            // for it.
            if (this.Points != null && this.Points.Length > 1)
            {
                using (GraphicsPath GP = new GraphicsPath())
                {
                    // The using block disposes the pen PlotPen returns once this draw finishes.
                    using (Pen P = this.Appearance.PlotPen)
                    {
                        GP.AddLines(this.Points);
                        if (GDIHelper.SafeGDIGraphicsPath(GP))
                        {
                            g.DrawPath(P, GP);
                        }
                    }
                }
            }
            this.RenderFacingGraphics(ref g);
        }
    }

    /// <summary>
    /// Draws the shape Appearance.MarkerPath builds for Location, filled with MarkerBrush and
    /// outlined in black.
    /// </summary>
    public class PlotMarker : PlotElement
    {
        public Point Location;
        public PlotProperties Appearance;
        public string Tag = "";


        public PlotMarker(Point _Location, string _Tag)
        {
            this.Location = _Location;
            this.Tag = _Tag;
        }

        public void Render(ref Graphics g)
        {
            this.RenderBackingGraphics(ref g);
            
            //is this plot marker valid to draw?
            if(this.Location == Point.Empty)
            {
                // A Location of (0,0) equals Point.Empty and counts as unset, so a marker exactly
                // at the origin is never drawn.
                return;
            }
            if (this.Appearance == null)
            {
                return;
            }
            if (!this.Appearance.Visible)
            {
                return;
            }

            using (GraphicsPath GP = this.Appearance.MarkerPath(this.Location))
            {
                if (GDIHelper.SafeGDIGraphicsPath(GP) && GDIHelper.SafeGDIGraphicsPath(GP))
                {
                    g.FillPath(this.Appearance.MarkerBrush, GP);
                    g.DrawPath(Pens.Black, GP);
                }
            }

            this.RenderFacingGraphics(ref g);
        }
    }

    /// <summary>
    /// A text label centred on Midpoint. When IsExpanded is set and a different complete message
    /// exists, that message is shown instead, on an opaque outlined box.
    /// </summary>
    public class PlotAnnotation : PlotElement
    {
        public string DisplayString;
        public string CompleteMessageString;
        public Point Midpoint;
        public Font DisplayFont;
        public Rectangle HitBox = Rectangle.Empty;
        public bool IsExpanded;

        /// <summary>
        /// The clone refers to the same Font object as the original, so disposing DisplayFont
        /// through one affects the other.
        /// </summary>
        public PlotAnnotation Clone()
        {
            PlotAnnotation Clone = new PlotAnnotation();
            Clone.DisplayString = this.DisplayString;
            Clone.CompleteMessageString = this.CompleteMessageString;
            Clone.Midpoint = this.Midpoint;
            Clone.DisplayFont = this.DisplayFont;
            Clone.IsExpanded = this.IsExpanded;
            Clone.HitBox = this.HitBox;
            Clone.ClipToChart = this.ClipToChart;

            Clone.BackingGraphics = new List<BackingGraphic>();
            foreach (BackingGraphic BG in this.BackingGraphics)
            {
                Clone.BackingGraphics.Add(BG);
            }

            Clone.FacingGraphics = new List<BackingGraphic>();
            foreach (BackingGraphic BG in this.FacingGraphics)
            {
                Clone.FacingGraphics.Add(BG);
            }

            return Clone;
        }

        public void Render(Graphics g)
        {
            this.RenderBackingGraphics(ref g);

            if (!String.IsNullOrEmpty(this.DisplayString) & !String.IsNullOrEmpty(this.DisplayString))
            {
                //draw the string, at point given
                string DrawString = this.DisplayString;
                // Expands only when IsExpanded is set and CompleteMessageString holds
                // non-whitespace text that differs from DisplayString. Otherwise the short
                // DisplayString is drawn.
                bool ExpandCheck = (this.IsExpanded && !String.IsNullOrEmpty(this.CompleteMessageString) && !String.IsNullOrWhiteSpace(this.CompleteMessageString) && DisplayString != this.CompleteMessageString);

                if (ExpandCheck) { DrawString = this.CompleteMessageString; }
                SizeF SF = g.MeasureString(DrawString, this.DisplayFont);
                // Centres the measured text on Midpoint. For example, text measuring 60×14 at
                // midpoint (200,100) starts at (170,93).
                int X = this.Midpoint.X - (int)(SF.Width / 2);
                int Y = this.Midpoint.Y - (int)(SF.Height / 2);
                Point DrawPoint = new Point(X, Y);

                using (StringFormat SR = new StringFormat())
                {
                    SR.LineAlignment = StringAlignment.Center;
                    SR.Alignment = StringAlignment.Center;

                    Rectangle TextBounds = Rectangle.Round(new RectangleF(DrawPoint, Size.Round(SF)));
                    // Pads 4 px on each side. Continuing the example, the box becomes (166,89)
                    // with size 68×22.
                    TextBounds = Rectangle.Inflate(TextBounds, 4, 4);

                    // Alpha 200 lets the chart show faintly through the label. Expanded labels are
                    // fully opaque.
                    int A = 200;
                    if (ExpandCheck) { A = 255; }

                    using (SolidBrush SB = new SolidBrush(Color.FromArgb(A, Color.White)))
                    {
                        //draw transparent rectangle behind text so we can see text if its over busy part of the chart
                        g.FillRectangle(SB, TextBounds);
                    }
                    // The centred StringFormat places the text in the middle of the padded box,
                    // not at DrawPoint.
                    g.DrawString(DrawString, this.DisplayFont, Brushes.Black, TextBounds, SR);
                    //outline expanded strings in black - for clarity over busy parts of chart?
                    if (ExpandCheck) { g.DrawRectangle(Pens.Black, TextBounds); }

                    //always assume we are checking if we need to expand - chart will update this ready for MouseMove event later
                    if (!ExpandCheck)
                    {
                        // HitBox is taken only from the collapsed rendering. While expanded, the
                        // hover area stays the short label's box, so the expansion does not
                        // enlarge its own trigger area.
                        this.HitBox = TextBounds;
                    }
                }
            }

            this.RenderFacingGraphics(ref g);
        }
    }
}
