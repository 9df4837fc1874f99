/*
 * Draws a list of doubles as a scaled line or dot chart inside a padded frame, with five labelled
 * ticks along its left edge. Set stores the list and Clear empties it, and both request a repaint.
 * OnPaint calls Render, and if anything throws, it paints the exception message in yellow on black
 * instead of the chart. The right-click menu switches DisplayStyle between line and dot drawing
 * and repaints, so Render reads that field and Values afresh on every paint.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor
{
    public class LineChart : UserControl
    {
        /// <summary>
        /// Render reads this on every paint and draws only Line and Spots; any other value makes
        /// Render throw, and OnPaint turns that into an on-screen message.
        /// </summary>
        private LineChartDisplayStyle DisplayStyle = LineChartDisplayStyle.Line;
        /// <summary>
        /// Stays null until Set is called, and while it is null or empty Render returns after
        /// setting smoothing, so nothing is drawn.
        /// </summary>
        private List<double> Values = null;

        private IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem styleToolStripMenuItem;
        private ToolStripMenuItem lineToolStripMenuItem;
        private ToolStripMenuItem pointsToolStripMenuItem;

        public LineChart()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            // Set keeps the caller's list reference rather than a copy, so this empties the
            // caller's own list.
            if (Values != null)
                Values.Clear();
            Invalidate();
        }

        public void Set(List<double> _Values)
        {
            Values = _Values;

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            try
            {
                Render(g);
            }
            catch (System.Exception ex)
            {
                g.Clear(Color.Black);
                g.DrawString(ex.Message, SystemFonts.MenuFont, Brushes.Yellow, new Point(10, 10));
            }
        }

        private void Render(Graphics g)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            if (Values == null || Values.Count <= 0) return;

            int DataPadding = 50;

            // Insets the plot by 50 px on every side, so at the default 316 by 300 size the area
            // starts as 216 by 200 at (50, 50).
            Rectangle DataArea = new Rectangle(DataPadding, DataPadding, this.Width - DataPadding * 2, this.Height - DataPadding * 2);

            // Reserve space for label

            int LabelSpaceWidth = (int)g.MeasureString(((int)Values.Min()).ToString(), SystemFonts.MenuFont).Width + 5;

            // Shifts the left edge right by the width of the minimum value's integer text plus 5
            // px, leaving room for tick labels between the frame and the control edge.
            DataArea.X += LabelSpaceWidth;
            DataArea.Width -= LabelSpaceWidth;

            double YMin = Values.Min();
            double YMax = Values.Max();

            // When all values are equal the span would be zero, so both ends are pushed out by 10%
            // of the value's magnitude, or by 1 when the value is zero. For example, 50 becomes 45 to 55.
            if (YMin == YMax)
            {
                double Pad = YMin != 0 ? System.Math.Abs(YMin) * 0.1 : 1;
                YMin = YMin - Pad;
                YMax = YMax + Pad;
            }

            double YSpan = YMax - YMin;

            // Sets the pixels per unit of value, so YMin lands on the bottom edge and YMax on the
            // top.
            double YScale = DataArea.Height / YSpan;

            // Divides by Count rather than Count - 1, so the last point stops one step short of
            // the right edge; with 4 values over 200 px, the x offsets are 0, 50, 100 and 150.
            double XScale = ((double)DataArea.Width) / Values.Count;

            double PrevX = 0;
            double PrevY = 0;

            int k = 0;
            foreach (double Val in Values)
            {
                double CurrentX = DataArea.Left + (k) * XScale;
                // Screen y grows downward, so the value's height above YMin is subtracted from the
                // bottom edge.
                double CurrentY = DataArea.Top + DataArea.Height - (Val - YMin) * YScale;

                if (DisplayStyle == LineChartDisplayStyle.Spots)
                {

                    float rad = 5;
                    PointF CurrentPoint = new PointF((float)CurrentX, (float)CurrentY);

                    // Draws a 5 px square centred on the point.
                    Helpers.GDIHelper.FillRectangle(g, new SolidBrush(Color.Red), new RectangleF(CurrentPoint.X - (rad / 2f), CurrentPoint.Y - (rad / 2f), rad, rad));

                }
                else if (DisplayStyle == LineChartDisplayStyle.Line)
                {
                    // Each segment joins the previous point to this one, so the first value only
                    // seeds PrevX and PrevY, and a single value draws nothing in this style.
                    if (k != 0)
                    {
                        PointF CurrentPoint = new PointF((float)CurrentX, (float)CurrentY);
                        PointF PrevPoint = new PointF((float)PrevX, (float)PrevY);

                        Helpers.GDIHelper.DrawLine(g, Pens.Red, CurrentPoint, PrevPoint);
                    }
                }
                else throw new System.Exception("Display style not implemented: " + DisplayStyle.ToString());

                PrevX = CurrentX;
                PrevY = CurrentY;
                k += 1;
            }

            // Draw Y scale

            int NumDivisions = 5;

            // Places NumDivisions ticks at equal steps from YMin at the bottom to YMax at the top;
            // a range of 45 to 55 gives ticks at 45, 47.5, 50, 52.5 and 55.
            for (int i = 0; i < NumDivisions; i++)
            {
                double YVal = YMin + (YSpan / (NumDivisions - 1)) * i;

                int YPosit = (int)(DataArea.Top + DataArea.Height - (YVal - YMin) * YScale);

                Helpers.GDIHelper.DrawLine(g, Pens.Black, new Point(DataArea.Left - 3, YPosit), new Point(DataArea.Left, YPosit));

                // Decimal places grow as the span shrinks, which keeps the labels distinct. A span
                // of 10 keeps none, so 47.5 becomes 48 and 52.5 becomes 53 with midpoints rounded
                // away from zero, while a span of 0.5 keeps one decimal.
                if (YSpan > 1) YVal = System.Math.Round(YVal, 0, System.MidpointRounding.AwayFromZero);
                else if (YSpan > 0.1) YVal = System.Math.Round(YVal, 1, System.MidpointRounding.AwayFromZero);
                else if (YSpan > 0.01) YVal = System.Math.Round(YVal, 2, System.MidpointRounding.AwayFromZero);
                else if (YSpan > 0.001) YVal = System.Math.Round(YVal, 3, System.MidpointRounding.AwayFromZero);
                else if (YSpan > 0.0001) YVal = System.Math.Round(YVal, 4, System.MidpointRounding.AwayFromZero);
                else if (YSpan > 0.00001) YVal = System.Math.Round(YVal, 5, System.MidpointRounding.AwayFromZero);
                else if (YSpan > 0.000001) YVal = System.Math.Round(YVal, 6, System.MidpointRounding.AwayFromZero);
                else YVal = System.Math.Round(YVal, 7, System.MidpointRounding.AwayFromZero);

                SizeF LabelSize = g.MeasureString(YVal.ToString(), SystemFonts.MenuFont);

                // Right-aligns the label 5 px left of the frame and centres it vertically on its
                // tick.
                Point LabelOrigin = new Point(DataArea.Left - 5 - (int)LabelSize.Width, YPosit - (int)(LabelSize.Height / 2));
                g.DrawString(YVal.ToString(), SystemFonts.MenuFont, Brushes.Black, LabelOrigin);
            }

            // Drawn last, so the frame sits over any lines or dots that touch the plot edges.
            Helpers.GDIHelper.DrawRectangle(g, Pens.Black, DataArea);

        }

        /// <summary>
        /// Both menu handlers only set the style field and repaint, and Render picks up the change
        /// on the next paint.
        /// </summary>
        private void lineToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DisplayStyle = LineChartDisplayStyle.Line;

            Invalidate();
        }

        private void pointsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.DisplayStyle = LineChartDisplayStyle.Spots;

            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the Style context menu with Line and Dots entries and turns on double buffering,
        /// which keeps repaints from flickering.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.styleToolStripMenuItem = new ToolStripMenuItem();
            this.lineToolStripMenuItem = new ToolStripMenuItem();
            this.pointsToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.styleToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(153, 48);
            // 
            // styleToolStripMenuItem
            // 
            this.styleToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.lineToolStripMenuItem,
            this.pointsToolStripMenuItem});
            this.styleToolStripMenuItem.Name = "styleToolStripMenuItem";
            this.styleToolStripMenuItem.Size = new Size(152, 22);
            this.styleToolStripMenuItem.Text = "Style";
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new Size(152, 22);
            this.lineToolStripMenuItem.Text = "Line";
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.lineToolStripMenuItem_Click);
            // 
            // pointsToolStripMenuItem
            // 
            this.pointsToolStripMenuItem.Name = "pointsToolStripMenuItem";
            this.pointsToolStripMenuItem.Size = new Size(152, 22);
            this.pointsToolStripMenuItem.Text = "Dots";
            this.pointsToolStripMenuItem.Click += new System.EventHandler(this.pointsToolStripMenuItem_Click);
            // 
            // LineChart
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DoubleBuffered = true;
            this.Name = "LineChart";
            this.Size = new Size(316, 300);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
