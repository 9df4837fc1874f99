/*
 * Clickable action boxes drawn on the chart, and parameter classes that carry the objects each
 * action works on. A PlotHitBox holds a rectangle, a HitBoxAction, an icon or a text label, and
 * optional ActionParams. Render can first size the box around a centre point. While the mouse is
 * inside, it swaps in lightened fill and darkened border colours and adds an outline in
 * ColHiLight. With AutoHide set, it draws nothing while the mouse is out of range. Contains tests
 * points against the same rectangle Render uses. Dispose releases the cached sub-plot and the
 * icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using LADRlib.Misc;
using LorsaNor.Helpers;
using LADRlib.Background;
using LADRlib.Chem;
using LADRlib.Calibration;
using LADRlib.Plotting;
using LADRlib.MathLib;

namespace LorsaNor
{
    //action structures

    public class ActionHitBoxSplitBackgroundParams : ActionHitBoxActionParams
    {
        public BackgroundObject TargetBackgroundObject;
        public double TargetSplitPoint;
    }

    public class ActionHitBoxToggleTimeperiod : ActionHitBoxActionParams
    {
        public TimePeriod TheTimePeriod;
    }

    public class ActionHitBoxCalibrationMassHiLight : ActionHitBoxActionParams
    {
        //hilight mass, related trace plus the original appearance of that trace
        public Isotope HiLightMass;
        public PlotTrace RelatedTrace;
        public PlotProperties OriginalAppearance;
    }

    public class ActionHitBoxMergeCalibrationParams : ActionHitBoxActionParams
    {
        public CalibrationObject MergeCal1;
        public CalibrationObject MergeCal2;
    }

    public class ActionHitBoxSplitCalibrationParams : ActionHitBoxActionParams
    {
        public CalibrationObject TargetCalibrationObject;
        public double TargetSplitPoint;
    }

    public class ActionHitBoxCalibrationPolyOrderParams : ActionHitBoxActionParams
    {
        public CalibrationObject CalObj;
        public PolyOrderChange Action;
    }

    public class ActionHitBoxBackgroundPolyOrderParams : ActionHitBoxActionParams
    {
        public BackgroundObject BGObject;
        public PolyOrderChange Action; 
    }

    public class PlotHitBox : PlotElement
    {
        /// <summary>
        /// Set by SetAsAutoSize. Once IsAutoSize is on, each Render recomputes HitBox around this
        /// centre, replacing any box given to the constructor or SetBox.
        /// </summary>
        private Point AutoSizeCenter = Point.Empty;
        private bool IsAutoSize = false;

        public Rectangle HitBox;

        public HitBoxAction TargetAction;

        public Color ColBorder = Color.Black;
        public Color ColFill = Color.White;
        public Color ColText = Color.Black;
        public Color ColHiLight = Color.Orange;

        /// <summary>
        /// Gap in pixels added on each side of the icon or text when autosizing.
        /// </summary>
        public int Padding = 2;

        public Image Icon;
        public string Text;
        public Font TextFont;

        public ActionHitBoxActionParams ActionParams;

        public bool HasSubPlot;
        public TimePeriod SubPlotTimePeriod;
        public List<Isotope> SubPlotMasses;
        public bool ShowRatioToIS;
        public List<Isotope> SubPlotISes;
        public PlotSubPlot CachedSubPlot;

        //allows a hitbox to hide unless during a mouse movment event, when the pointer is within a specific distance
        public bool AutoHide = false;
        public bool AutoHidePreviousState = false;
        /// <summary>
        /// Radius in pixels, measured from the box centre. It is ignored when AutoHideRangeRec is
        /// non-empty.
        /// </summary>
        public float AutoHideRange = 100;
        public Rectangle AutoHideRangeRec = Rectangle.Empty;


        public void SetColours(Color Border, Color Fill, Color Text)
        {
            ColBorder = Border;
            ColFill = Fill;
            ColText = Text;
        }

        /// <summary>
        /// A non-empty AutoHideRangeRec decides on its own. Otherwise the straight-line distance
        /// from the box centre must be strictly below AutoHideRange. For example, box
        /// (100,100,20,10) has centre (110,105). A mouse at (170,185) is exactly 100 away and
        /// counts as outside.
        /// </summary>
        public bool PointWithinAutoHideRange(Point MousePoint)
        {
            if (this.AutoHideRangeRec != Rectangle.Empty)
            {
                return this.AutoHideRangeRec.Contains(MousePoint);
            }
            else
            {
                Point Center = new Point(this.HitBox.X + this.HitBox.Width / 2, this.HitBox.Y + this.HitBox.Height / 2);
                return Math.Sqrt(Math.Pow(Center.X - MousePoint.X, 2) + Math.Pow(Center.Y - MousePoint.Y, 2)) < this.AutoHideRange; 
            }
        }

        /// <summary>
        /// Leaves HitBox empty until SetBox or SetAsAutoSize gives it a size.
        /// </summary>
        public PlotHitBox(HitBoxAction anAction, Image _Icon, string _Text, Font _Font)
        {
            this.TargetAction = anAction;
            this.Icon = _Icon;
            this.Text = _Text;
            this.TextFont = _Font;
        }

        public PlotHitBox(HitBoxAction anAction, Rectangle aBox, Image _Icon, string _Text, Font _Font)
        {
            this.HitBox = aBox;
            this.TargetAction = anAction;
            this.Icon = _Icon;
            this.Text = _Text;
            this.TextFont = _Font;
        }

        /// <summary>
        /// Disposes the Icon handed to the constructor. An image object shared with other hit boxes
        /// becomes unusable for them too.
        /// </summary>
        public void Dispose()
        {
            if (this.CachedSubPlot != null)
            {
                this.CachedSubPlot.Dispose();
            }

            if (this.Icon != null)
            {
                this.Icon.Dispose();
            }
        }

        public void SetBox(Point CenterPoint, Size BoxSize)
        {
            // Halving uses integer division. For example, centre (50,50) with size 15×9 gives left
            // 43 and top 46.
            this.HitBox = new Rectangle(new Point(CenterPoint.X - BoxSize.Width / 2, CenterPoint.Y - BoxSize.Height / 2), BoxSize);
        }

        public void SetAsAutoSize(Point CenterPoint)
        {
            this.IsAutoSize = true;
            this.AutoSizeCenter = CenterPoint;
        }

        /// <summary>
        /// The icon takes priority over the text. With neither an icon nor text this throws, which
        /// stops Render.
        /// </summary>
        private void SetAutoSize(ref Graphics g)
        {
            if (this.Icon != null)
            {
                // Sizes the box from the icon's pixel size plus padding on both sides. For
                // example, a 16×16 icon with padding 2 gives a 20×20 box.
                Size NewSize = new Size(this.Icon.Width + this.Padding * 2, this.Icon.Height + this.Padding * 2);
                Point NewPoint = new Point(this.AutoSizeCenter.X - NewSize.Width / 2, this.AutoSizeCenter.Y - NewSize.Height / 2);
                this.HitBox = new Rectangle(NewPoint, NewSize);
            }
            else if (this.Text != null && this.Text.Length > 0)
            {
                SizeF TextSizeF = g.MeasureString(this.Text, this.TextFont);
                SizeF NewSizeF = new SizeF(TextSizeF.Width + this.Padding * 2, TextSizeF.Height + this.Padding * 2);
                PointF NewPointF = new PointF(this.AutoSizeCenter.X - NewSizeF.Width / 2, this.AutoSizeCenter.Y - NewSizeF.Height / 2);
                // The measured text size is fractional, so the box is rounded to whole pixels.
                this.HitBox = Rectangle.Round(new RectangleF(NewPointF, NewSizeF));
            }
            else
            {
                throw new Exception("Action hit box cannot autosize without an icon or a text label.");
            }
        }

        public bool Contains(Point P)
        {
            return this.HitBox.Contains(P);
        }

        /// <summary>
        /// Autosizing runs before the safety and auto-hide checks. A rejected or hidden box draws
        /// nothing at all, not even backing graphics.
        /// </summary>
        public void Render(Graphics g, Point CurrentMousePosition, Rectangle ChartBounds)
        {
            if (this.IsAutoSize)
            {
                this.SetAutoSize(ref g);
            }

            //should we return before rendering backing graphics - gets kinda complicated...
            if(!GDIHelper.SafeGDIRectangle(this.HitBox))
            {
                return;
            }

            if (this.AutoHide && !this.PointWithinAutoHideRange(CurrentMousePosition))
            {
                return;
            }

            this.RenderBackingGraphics(ref g);

            //hilight if moused-over?
            bool IsHiLight = this.HitBox.Contains(CurrentMousePosition);

            Color TargetColour = this.ColFill;
            Color TargetBorderColour = this.ColBorder;

            if (IsHiLight)
            {
                TargetColour = TargetColour.Lighten();
                TargetBorderColour = TargetBorderColour.Darken();

                // The highlight outline sits one pixel outside the box, so the border drawn next
                // does not cover it.
                Rectangle HiLightRec = Rectangle.Inflate(this.HitBox, 1, 1);
                using (Pen p = new Pen(this.ColHiLight))
                {
                    g.DrawRectangle(p, HiLightRec);
                }
            }

            using (SolidBrush sb = new SolidBrush(TargetColour))
            {
                g.FillRectangle(sb, this.HitBox);
            }

            using (Pen p = new Pen(TargetBorderColour))
            {
                g.DrawRectangle(p, this.HitBox);
            }

            //allow the Icon OR label text
            if (this.Icon != null)
            {
                Rectangle rectSource = new Rectangle(0, 0, this.Icon.Width, this.Icon.Height);
                // The icon is drawn at its own pixel size, centred, not scaled. An icon larger
                // than a fixed box extends past the box edges.
                Rectangle rectDest = new Rectangle(this.HitBox.X + this.HitBox.Width / 2 - this.Icon.Width / 2, this.HitBox.Y + this.HitBox.Height / 2 - this.Icon.Height / 2, this.Icon.Width, this.Icon.Height);
                g.DrawImage(this.Icon, rectDest, rectSource, GraphicsUnit.Pixel);
            }
            else if (this.Text != null && this.Text.Length > 0)
            {
                SizeF SR = g.MeasureString(this.Text, this.TextFont);
                using (SolidBrush sb = new SolidBrush(this.ColText))
                {
                    // Text is centred with float halves, so odd widths are not truncated as they
                    // are for the icon.
                    g.DrawString(this.Text, this.TextFont, sb, new PointF(this.HitBox.X + this.HitBox.Width / 2f - SR.Width / 2, this.HitBox.Y + this.HitBox.Height / 2f - SR.Height / 2));
                }
            }

            this.RenderFacingGraphics(ref g);
        } 
    }
}
