/*
 * Inset preview of the chart shown beside a hit box. DetermineSize fixes the preview rectangle at
 * half the chart size and places it right of the box, else left of it, else centred. Vertically,
 * it centres on the box when it fits. SetUp must run after DetermineSize, because it sizes a
 * bitmap from SubPlot and renders a cloned, reconfigured chart into it. Render draws a white
 * backing, a callout triangle to the hit box centre, a thick border and the bitmap. Dispose frees
 * the bitmap.
 */
using LADRlib.MathLib;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LADRlib.Chem;
using LorsaNor.Helpers;

namespace LorsaNor
{
    public class PlotSubPlot : PlotElement
    {
        public Point HitBoxCenter;
        public Rectangle SubPlot;
        Bitmap RenderedSubPlot;

        public void DetermineSize(Rectangle HitBox, Rectangle ChartBounds)
        {
            // Kept for Render, which points the callout triangle at this centre.
            this.HitBoxCenter = new Point(HitBox.X + HitBox.Width / 2, HitBox.Y + HitBox.Height / 2);

            //size of subplot is half the chart size
            float Ratio = 0.5f;
            // For example, an 800×400 chart gives a 400×200 preview.
            Size SubPlotSize = new Size((int)(ChartBounds.Width*Ratio), (int)(ChartBounds.Height * Ratio));

            Point SubPlotPosition = new Point(0, 0);
            int ChartEdgeDistance = 20;

            //can subplot fit to left/right?
            if(ChartBounds.Right - HitBox.Right > SubPlotSize.Width + ChartEdgeDistance)
            {
                // Right side first. The space between the box's right edge and the chart's right
                // edge must exceed the width plus 20. For example, chart right 900, box right 300
                // and width 400 give 600 > 420, so X = 320.
                SubPlotPosition.X = HitBox.Right + ChartEdgeDistance;
            } 
            else if (HitBox.Left - ChartBounds.Left > SubPlotSize.Width + ChartEdgeDistance)
            {
                SubPlotPosition.X = HitBox.Left - ChartEdgeDistance - SubPlotSize.Width;
            }
            else
            {
                // With no room on either side, the preview is centred on the chart and may cover
                // the hit box.
                SubPlotPosition.X = ChartBounds.Left + ChartBounds.Width/2 - SubPlotSize.Width/2;
            }

            //can subplot fit above/below
            if (HitBox.Top + HitBox.Height /2 - SubPlotSize.Height/2 > ChartBounds.Top && HitBox.Top + HitBox.Height / 2 + SubPlotSize.Height / 2 < ChartBounds.Bottom)
            {
                // Centred vertically on the hit box when both edges fall strictly inside the
                // chart.
                SubPlotPosition.Y = HitBox.Top + HitBox.Height / 2 - SubPlotSize.Height / 2;
            }
            else if (HitBox.Top + HitBox.Height / 2  > ChartBounds.Top + ChartBounds.Height/2)
            {
                // Otherwise the preview is pinned 20 px from the bottom if the box sits in the
                // lower half, or 20 px from the top if not.
                SubPlotPosition.Y = ChartBounds.Bottom - SubPlotSize.Height - ChartEdgeDistance;
            }
            else
            {
                SubPlotPosition.Y = ChartBounds.Top + ChartEdgeDistance;
            }

            this.SubPlot = new Rectangle(SubPlotPosition, SubPlotSize);
        }

        public void Dispose()
        {
            if(RenderedSubPlot != null)
            {
                this.RenderedSubPlot.Dispose();
                this.RenderedSubPlot = null;
            }
        }

        public void SetUp(SimpleDataChart Parent, TimePeriod TP, List<Isotope> Masses, List<Isotope> ISes)
        {
            //clone the parent chart (not including annotations) and draw a scaled down version
            using (SimpleDataChart MiniChart = Parent.Clone())
            {
                MiniChart.SetupForSubPlot(this.SubPlot.Width, this.SubPlot.Height, TP, Masses);
                // The cloned chart is disposed when the using block ends. Only the bitmap is kept,
                // and this object owns it until Dispose.
                this.RenderedSubPlot = new Bitmap(this.SubPlot.Width, this.SubPlot.Height);
                using (Graphics g = Graphics.FromImage(this.RenderedSubPlot))
                {
                    MiniChart.RenderChart(g);
                }
            }
        }

        public void Render(ref Graphics g)
        {
            if(!GDIHelper.SafeGDIRectangle(this.SubPlot))
            {
                return;
            }

            //backing box
            Rectangle BackingBox = Rectangle.Inflate(this.SubPlot, 10, 10);
            // A white margin 10 px wider on each side separates the preview from the chart under
            // it.
            g.FillRectangle(Brushes.White, BackingBox);

            //triangle between subplot and highlit point
            
            Point SubPlotMidPoint = new Point(this.SubPlot.X + this.SubPlot.Width / 2, this.SubPlot.Y + this.SubPlot.Height / 2);
            List<Point> TrianglePoints = new List<Point>();

            // The triangle's base runs along the preview edge that faces the hit box, and its tip
            // sits at the box centre.
            if (SubPlotMidPoint.X > this.HitBoxCenter.X)
            {
                TrianglePoints.Add(new Point(this.SubPlot.Left, this.SubPlot.Top));
                TrianglePoints.Add(this.HitBoxCenter);
                TrianglePoints.Add(new Point(this.SubPlot.Left, this.SubPlot.Bottom));
            }
            else
            {
                TrianglePoints.Add(new Point(this.SubPlot.Right, this.SubPlot.Top));
                TrianglePoints.Add(this.HitBoxCenter);
                TrianglePoints.Add(new Point(this.SubPlot.Right, this.SubPlot.Bottom));
            }

            using (GraphicsPath GP = new GraphicsPath())
            {
                GP.AddLines(TrianglePoints.ToArray());
                // Closes the third side so the path fills as a solid triangle.
                GP.CloseFigure();
                if (GDIHelper.SafeGDIGraphicsPath(GP))
                {
                    g.FillPath(Brushes.White, GP);
                    g.DrawPath(Pens.Black, GP);
                }
            }

            using (Pen p = new Pen(Color.Black, 3))
            {
                g.DrawRectangle(p, this.SubPlot);
            }

            if (this.RenderedSubPlot != null)
            {
                // Drawn at native size. SetUp made the bitmap exactly SubPlot's size, so it fills
                // the bordered rectangle.
                g.DrawImage(this.RenderedSubPlot, this.SubPlot.Location);
            }
        }
    }
}
