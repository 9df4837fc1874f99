/*
 * Draws a custom group box: a rounded, gradient-shaded panel with its border inset into the
 * Padding and a header label that sits across the top border line. Child controls can optionally
 * keep their proportions when the box is resized. TakeSnapshot stores each child's position and
 * size as fractions of the content area in the child's Tag and turns ScaleControl on. After that,
 * every Resize and SizeChanged event calls ApplySnapshot, which maps those fractions back onto the
 * new content area. ClearSnapshot removes the stored fractions and turns scaling off. Painting
 * derives all of its colours from ShadeColour, TextColour, BackColor and Enabled each time it
 * runs.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using LADRlib.Processing.AAS;

namespace LorsaNor.Controls
{
    /// <summary>
    /// ParentControlDesigner lets other controls be dropped into this control in the Windows Forms
    /// designer, so they become its children.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public class GroupBox : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        [Description("The colour to use for the border.")]
        [Category("Data")]
        public Color ForeColour = SystemColors.ControlDark;

        /// <summary>
        /// Text form of ShadeColour, converted through LADRlib.Misc.Colour in both directions.
        /// </summary>
        [Description("The colour to use for filling the group box")]
        [Category("Data")]
        public string ShadeColourHex
        {
            get { return new LADRlib.Misc.Colour(ShadeColour).ToString(); }
            // A null or empty value, or any string the Colour constructor rejects, leaves
            // ShadeColour as SystemColors.Control.
            set { if (string.IsNullOrEmpty(value)) { ShadeColour = SystemColors.Control; } try { ShadeColour = new LADRlib.Misc.Colour(value).ToNativeObject(); } catch { ShadeColour = SystemColors.Control; } }
        }
        [Description("The colour to use for the header text.")]
        [Category("Data")]
        public Color TextColour = SystemColors.ControlText;
        /// <summary>
        /// Base colour for the whole box. The fill gradient, both border pens and the disabled
        /// shade are all derived from it at paint time.
        /// </summary>
        [Description("The colour to use for filling the group box")]
        [Category("Data")]
        public Color ShadeColour = SystemColors.Control;
        /// <summary>
        /// Stored in the control's own Text, so the truncation loop in OnPaint can read it through
        /// either name.
        /// </summary>
        [Description("The text to show as a header.")]
        [Category("Data")]
        public string HeaderText 
        {
            get { return Text; }
            set { Text = value; }
        }
        /// <summary>
        /// Radius in pixels of each corner arc. Zero makes RoundedRect return a plain rectangle.
        /// </summary>
        [Description("How much curvature to use on the corners.")]
        [Category("Data")]
        public int CornerRadius = 3;

        [Description("How much space to place around the header.")]
        [Category("Data")]
        public int HeaderPadding = 2;

        /// <summary>
        /// TakeSnapshot and ClearSnapshot switch this on and off. While it is false, resizing
        /// leaves child controls where they are.
        /// </summary>
        [Description("Whether to resize and reposition all internal controls when the group box changes size.")]
        [Category("Data")]
        public bool ScaleControl;
        /// <summary>
        /// X and Y each replace Location with a new Point and keep the other coordinate unchanged.
        /// </summary>
        public int X
        {
            get { return Location.X; }
            set { Location = new Point(value, Location.Y); }
        }
        public int Y
        {
            get { return Location.Y; }
            set { Location = new Point(Location.X, value); }
        }

        public GroupBox()
        {
            InitializeComponent();
            // Repaints the whole control on every resize, because the border, gradient and header
            // all depend on Width and Height.
            ResizeRedraw = true;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Holds a child's bounds as fractions of the content rectangle. Example: content X=10,
        /// Width=200, child X=60, Width=50 gives Location.X=0.25 and Size.Width=0.25. After a
        /// resize to content Width=400, Apply places the child at X=10+100=110 with Width=100.
        /// </summary>
        public class RelativePositionAndSize
        {
            public PointF Location;
            public SizeF Size;

            public RelativePositionAndSize(GroupBox Parent, Control Child)
            {
                // If either argument is null, the constructor returns early and Location and Size
                // stay at their zero defaults.
                if (Parent == null | Child == null)
                    return;
                Rectangle CRect = Parent.GetContentRec();
                Location = new PointF((float)(Child.Location.X - CRect.X) / (float)CRect.Width, (float)(Child.Location.Y - CRect.Y) / (float)CRect.Height);
                Size = new SizeF((float)Child.Width / (float)CRect.Width, (float)Child.Height / (float)CRect.Height);
            }
            public void Apply(GroupBox Parent, Control Child)
            {
                if (Parent == null | Child == null)
                    return;
                Rectangle CRect = Parent.GetContentRec();

                // Convert.ToInt32 rounds each scaled float to the nearest integer, with ties going
                // to the even number, so pixel positions can drift by one between resizes.
                Child.Location = new Point(CRect.X + Convert.ToInt32(Location.X * CRect.Width), CRect.Y + Convert.ToInt32(Location.Y * CRect.Height));
                Child.Size = new Size(Convert.ToInt32(Size.Width * CRect.Width), Convert.ToInt32(Size.Height * CRect.Height));
            }
        }

        /// <summary>
        /// Replaces whatever Tag each current child holds. Children added after this call have no
        /// snapshot, so ApplySnapshot leaves them untouched.
        /// </summary>
        public void TakeSnapshot()
        {
            foreach (Control C in Controls)
            {
                C.Tag = new RelativePositionAndSize(this, C);
            }
            ScaleControl = true;
        }

        public void ClearSnapshot()
        {
            foreach (Control C in Controls)
            {
                C.Tag = null;
            }
            ScaleControl = false;
        }

        /// <summary>
        /// Only children whose Tag is a RelativePositionAndSize are moved. Every other Tag value is
        /// ignored.
        /// </summary>
        public void ApplySnapshot()
        {
            foreach (Control C in Controls)
            {
                if (C.Tag != null)
                {
                    if (C.Tag is RelativePositionAndSize)
                        ((RelativePositionAndSize)C.Tag).Apply(this, C);
                }
            }
        }

        /// <summary>
        /// The area inside the full Padding, which is what child positions are measured against.
        /// </summary>
        private Rectangle GetContentRec()
        {
            return new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom);
        }
        /// <summary>
        /// The border runs halfway into each side of the Padding. With Padding 10, the rectangle
        /// starts at 5 and is 10 pixels narrower than the control.
        /// </summary>
        private Rectangle GetBorderRec()
        {
            return new Rectangle(Padding.Left / 2, Padding.Top / 2, Width - Padding.Left / 2 - Padding.Right / 2, Height - Padding.Top / 2 - Padding.Bottom / 2);
        }
        /// <summary>
        /// Shifted right and down by one pixel and two pixels narrower than the border rectangle,
        /// so the highlight line is drawn just inside the dark border.
        /// </summary>
        private Rectangle GetInsideBorderRec()
        {
            return new Rectangle(Padding.Left / 2 + 1, Padding.Top / 2 + 1, Width - Padding.Left / 2 - Padding.Right / 2 - 2, Height - Padding.Top / 2 - Padding.Bottom / 2);
        }

        /// <summary>
        /// Builds the outline clockwise from the top-left corner using four quarter arcs of size
        /// 2·radius. CloseFigure joins the straight edges between the arcs.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // With a zero radius the arc size would be zero, so a plain rectangle path is used
            // instead.
            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // Each arc reuses the same rectangle, moved to the next corner: top-right, then
            // bottom-right, then bottom-left.
            path.AddArc(arc, 180, 90);

            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }


        /// <summary>
        /// When disabled, the text is drawn in ControlDark, the shade is blended with BackColor at
        /// 0.75, and the font becomes italic. The border colours follow the shade automatically.
        /// </summary>
        private Color RenderColText
        {
            get
            {
                return this.Enabled ? TextColour : SystemColors.ControlDark;
            }
        }
        private Color RenderColShade
        {
            get
            {
                return this.Enabled ? ShadeColour : LADRlib.Misc.ColourHelper.Blend(ShadeColour, this.BackColor, 0.75f);
            }
        }
        private Color RenderColBorder
        {
            get
            {
                return LADRlib.Misc.ColourHelper.DarkenMore(RenderColShade);
            }
        }
        private Color RenderColBorderHilight
        {
            get
            {
                return LADRlib.Misc.ColourHelper.LightenMore(RenderColShade);

            }
        }
        private Color RenderColBacking
        {
            get
            {
                return this.BackColor;
            }
        }
        private Font RenderFont
        {
            get
            {
                return this.Enabled ? this.Font : new Font(this.Font, FontStyle.Italic);
            }
        }

        /// <summary>
        /// Paints in layers: first the gradient fill, then the inner highlight and outer border,
        /// then a BackColor patch under the header, and finally the header text on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (SolidBrush TextBrush = new SolidBrush(RenderColText))
            using (Pen BorderPen = new Pen(RenderColBorder))
            using (Pen BorderPenHILIGHT = new Pen(RenderColBorderHilight))
            using (SolidBrush ShadeBrush = new SolidBrush(RenderColShade))
            using (SolidBrush BackBrush= new SolidBrush(RenderColBacking))
            {
                {
                    using (System.Drawing.Drawing2D.GraphicsPath InsidePath = RoundedRect(GetInsideBorderRec(), CornerRadius))
                    using (System.Drawing.Drawing2D.GraphicsPath BorderPath = RoundedRect(GetBorderRec(), CornerRadius))
                    {
                        // The fill uses the outer border path, so the gradient reaches the dark
                        // outline.
                        e.Graphics.FillPath(GetGradientShade(), BorderPath);
                        e.Graphics.DrawPath(BorderPenHILIGHT, InsidePath);
                        e.Graphics.DrawPath(BorderPen, BorderPath);
                    }
                }
                // The header starts one pixel past Padding.Left plus HeaderPadding. Its available
                // width stops the same distance short of the right padding.
                int HeaderLeft = Padding.Left + HeaderPadding + 1;
                int HeaderWidth = Width - Padding.Right - HeaderPadding - HeaderLeft;
                string Trunked = HeaderText;
                int r = 0;
                SizeF TextSize = e.Graphics.MeasureString(Trunked, RenderFont);
                // Trims one character at a time and adds an ellipsis until the text fits. Example:
                // for "Settings" with little room, the loop tries "Setting…", then "Settin…", and
                // so on. It stops when r reaches Length−2, which leaves "Set…" as the shortest
                // result.
                while (TextSize.Width > HeaderWidth)
                {
                    r++;
                    if (r >= this.Text.Length - 2)
                        break;
                    Trunked = HeaderText.Substring(0, Text.Length - r) + "…";
                    TextSize = e.Graphics.MeasureString(Trunked, RenderFont);
                }
                // Only header strings longer than three characters, counting any ellipsis, are
                // drawn. Shorter strings leave the border unbroken.
                if (Trunked.Length > 3)
                {
                    // The text is vertically centred on Padding.Top/2, which is the line the top
                    // border is drawn on.
                    Rectangle TextRect = new Rectangle(HeaderLeft, Padding.Top / 2 - (int)Math.Ceiling(TextSize.Height) / 2, (int)Math.Ceiling(TextSize.Width), (int)Math.Ceiling(TextSize.Height));
                    Rectangle HeaderRec = Rectangle.Inflate(TextRect, HeaderPadding, HeaderPadding);
                    Rectangle HeaderShadeRec = new Rectangle(HeaderRec.X + 1, HeaderRec.Y + 1, HeaderRec.Width - 2, HeaderRec.Height);

                    // Filling with BackColor hides the border segment behind the header.
                    e.Graphics.FillRectangle(BackBrush, HeaderRec);
                    // The header frame lines are drawn only when the shade differs from the
                    // background. Otherwise the label just interrupts the border.
                    if (ShadeColour != RenderColBacking)
                    {
                        e.Graphics.DrawRectangle(BorderPenHILIGHT, HeaderShadeRec);
                        e.Graphics.DrawRectangle(BorderPen, HeaderRec);
                    }
                    e.Graphics.DrawString(Trunked, RenderFont, TextBrush, TextRect.Location);
                }
            }
            
            base.OnPaint(e);
        }
        private System.Drawing.Drawing2D.LinearGradientBrush GetGradientShade()
        {
            // Goes from the shade to a darkened shade at 67.5 degrees across the border rectangle.
            System.Drawing.Drawing2D.LinearGradientBrush fillGradient = new System.Drawing.Drawing2D.LinearGradientBrush(GetBorderRec(), RenderColShade, LADRlib.Misc.ColourHelper.Darken(RenderColShade), 67.5f);
            System.Drawing.Drawing2D.Blend newBlend = new System.Drawing.Drawing2D.Blend();
            // With factors 0, 0.1 and 1 at positions 0, 0.6 and 1, the first 60% of the span moves
            // only a tenth of the way toward the dark colour, and the rest darkens quickly.
            newBlend.Factors = new float[] { 0.0F, 0.1F, 1.0F };
            newBlend.Positions = new float[] { 0.0F, 0.6F, 1.0F };
            fillGradient.Blend = newBlend;
            return fillGradient;
        }

        /// <summary>
        /// Both Resize and SizeChanged trigger ApplySnapshot, so children are repositioned whenever
        /// either event fires.
        /// </summary>
        private void GroupBox_Resize(object sender, EventArgs e)
        {
            if (ScaleControl)
                ApplySnapshot();
        }

        private void GroupBox_SizeChanged(object sender, EventArgs e)
        {
            if (ScaleControl)
                ApplySnapshot();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "GroupBox";
            this.SizeChanged += new System.EventHandler(this.GroupBox_SizeChanged);
            this.Resize += new System.EventHandler(this.GroupBox_Resize);
            this.ResumeLayout(false);
        }

    }
}
