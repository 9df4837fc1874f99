/*
 * Marks a rectangle of the chart background with a colour, drawn between its backing and facing
 * graphics. Solid selects a filled rectangle over a one-pixel outline.
 */
using LorsaNor.Helpers;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LorsaNor
{
    //Plot element to allow a part of the chart background that has no data visible to be marked
    public class PlotYAxisRangeBar : PlotElement
    {
        public Color DisplayColour;
        public RectangleF Bounds;
        public bool Solid = true;

        public PlotYAxisRangeBar(RectangleF _Bounds, Color _C, bool _Solid)
        {
            this.Solid = _Solid;
            this.DisplayColour = _C;
            this.Bounds = _Bounds;
        }

        public void Render(ref Graphics g)
        {
            this.RenderBackingGraphics(ref g);
            
            // When GDIHelper rejects Bounds, only the backing graphics have been drawn, and facing
            // graphics are skipped.
            if (!GDIHelper.SafeGDIRectangle(this.Bounds))
            {
                return;
            }

            if (Solid)
            {
                using (SolidBrush SB = new SolidBrush(this.DisplayColour))
                {
                    // Bounds is in float pixels and is rounded to whole pixels for both fill and
                    // outline.
                    g.FillRectangle(SB, Rectangle.Round(this.Bounds));
                }
            }
            else
            {
                using (Pen P = new Pen(this.DisplayColour))
                {
                    g.DrawRectangle(P, Rectangle.Round(this.Bounds));
                }
            }

            this.RenderFacingGraphics(ref g);
        }
    }
}
