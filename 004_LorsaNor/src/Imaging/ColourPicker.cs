/*
 * Provides a Windows Forms control for picking a colour with a hue ring, a saturation/lightness
 * square, an alpha slider and quick-set buttons, alongside numeric boxes and a hex text box that
 * edit the same value. The one piece of state is WorkingColourHSL; the RGB view is converted from
 * it on every read and written back into it on every write. LayoutGUI derives all hit and draw
 * geometry from the control size, and OnPaint draws nothing until that geometry exists. Mouse and
 * input-box handlers change the working colour through the Map* conversions and then call
 * UpdateGUI, which refreshes the boxes with their change events detached and repaints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LADRlib.Misc;

namespace LorsaNor.Imaging
{
    public class ColourPicker : UserControl
    {
        /// <summary>
        /// Only stored colour; every edit path, whether mouse, button, numeric box or hex box, ends
        /// by writing here.
        /// </summary>
        public ColourHSL WorkingColourHSL = new ColourHSL();
        /// <summary>
        /// Computed view: each get builds a new RGB colour from the HSL state, and each set
        /// replaces the HSL state, so a change to one channel only sticks if the colour is assigned
        /// back.
        /// </summary>
        public Colour WorkingColourRGB
        {
            get
            {
                return ColourHelper.HSL2RGB(this.WorkingColourHSL);
            }
            set
            {
                this.WorkingColourHSL = ColourHelper.RGB2HSL(value);
            }
        }

        /// <summary>
        /// Geometry filled in by LayoutGUI; while these keep their empty or zero defaults, OnPaint
        /// returns without drawing.
        /// </summary>
        public Point H_Centre = Point.Empty;
        public int H_R1;
        public int H_R2;
        public Rectangle SL_Square = Rectangle.Empty;
        public Rectangle A_Slider = Rectangle.Empty;
        /// <summary>
        /// Cleared and rebuilt on every LayoutGUI call, so the hit boxes always match the current
        /// size.
        /// </summary>
        public List<ActionButton> Buttons = new List<ActionButton>();

        /// <summary>
        /// The names mention 255 and 128, but the handlers set A and L on a 0 to 1 scale, to 1 and
        /// 0.5.
        /// </summary>
        public enum ActionButtonAction
        {
            SetA255,
            SetA128,
            SetToBrightColour,
            SetL255,
            SetL0
        }
        /// <summary>
        /// One rectangle serves both as the click target in ColourPicker_MouseDown and as the
        /// swatch drawn in OnPaint.
        /// </summary>
        public class ActionButton
        {
            public Rectangle HitBox;
            public ActionButtonAction Action;

            public ActionButton(Rectangle HitBoxRec, ActionButtonAction _Action)
            {
                HitBox = HitBoxRec;
                Action = _Action;
            }
        }

        /// <summary>
        /// The size set inside InitializeComponent happens before SizeChanged is hooked, so the
        /// geometry stays empty until a later resize or an explicit LayoutGUI call; the input boxes
        /// are also not wired until UpdateGUI first runs.
        /// </summary>
        public ColourPicker()
        {
            InitializeComponent();
            this.MouseMove += ColourPicker_MouseMove;
            this.MouseDown += ColourPicker_MouseDown;
            this.SizeChanged += ColourPicker_SizeChanged;
            // Painting sets many single pixels, so double buffering avoids visible flicker, and
            // ResizeRedraw repaints the whole control on every resize.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        private void ColourPicker_SizeChanged(object sender, EventArgs e)
        {
            LayoutGUI();
        }
        /// <summary>
        /// Fits the wheel, square, slider and buttons into the area left of the group box, all
        /// sized from the smaller of that width and the control height.
        /// </summary>
        public void LayoutGUI()
        {
            // Available width stops 12 pixels short of the group box and is capped by the height
            // so a square fits.
            int MaxForColourWheel = groupBox1.Left - 12;
            if (this.Height < MaxForColourWheel) { MaxForColourWheel = this.Height; }

            int SLWidth = 8;
            int HWidth = 8;
            // Ring and slider thickness are each a twelfth of the space, never below 4 pixels.
            SLWidth = (int)Math.Floor((double)MaxForColourWheel / 12);
            HWidth = (int)Math.Floor((double)MaxForColourWheel / 12);
            if (SLWidth < 4) { SLWidth = 4; }
            if (HWidth < 4) { HWidth = 4; }

            int ButtonWidth = 10;
            ButtonWidth = (int)Math.Floor((double)MaxForColourWheel / 25);
            if (ButtonWidth < 10) { ButtonWidth = 10; }

            // At the designer size of 448 by 371 with the group box at 342: space 330, thickness
            // 27, button width 13, leaving a 264-pixel square for the ring.
            MaxForColourWheel -= SLWidth + (ButtonWidth * 3);


            // Centred in the free area and the control height; with the numbers above the square
            // starts at (33, 53).
            Rectangle BigSquare = new Rectangle((groupBox1.Left - 12) / 2 - MaxForColourWheel / 2, this.Height / 2 - MaxForColourWheel / 2, MaxForColourWheel, MaxForColourWheel);
            A_Slider = new Rectangle(BigSquare.Left, BigSquare.Bottom, BigSquare.Width, SLWidth);
            // The slider is moved up by one button width and the ring square by two, leaving a row
            // for the alpha buttons under the slider; here the slider ends at (33, 304) and the
            // square at (33, 27).
            A_Slider.Y -= ButtonWidth;

            BigSquare.Y -= ButtonWidth * 2;

            H_Centre = new Point(BigSquare.Left + BigSquare.Width / 2, BigSquare.Top + BigSquare.Height / 2);
            H_R2 = BigSquare.Width / 2;
            H_R1 = H_R2 - HWidth;
            // R1 times half of the square root of two is the half-side of the largest square
            // inside the inner circle; trimming one button width leaves room for the lightness
            // strips and the bright button. Here R1 is 105, giving 74 minus 13, so a 122-pixel
            // square at (104, 98).
            int SelectionWindowSize = (int)Math.Floor(Math.Sqrt(2) / 2 * H_R1);
            SelectionWindowSize -= ButtonWidth;
            SL_Square = new Rectangle(H_Centre.X - SelectionWindowSize, H_Centre.Y - SelectionWindowSize, SelectionWindowSize * 2, SelectionWindowSize * 2);

            int ButtonSize = (int)(ButtonWidth * 0.9);
            int ButtonPad = 3;

            Buttons.Clear();
            // The full-alpha button straddles the slider's right end and the half-alpha button its
            // midpoint, both just below it.
            Rectangle Button255 = new Rectangle(A_Slider.Right - ButtonSize / 2, A_Slider.Bottom + ButtonPad, ButtonSize, ButtonSize);
            Buttons.Add(new ActionButton(Button255, ActionButtonAction.SetA255));
            Rectangle Button128 = new Rectangle(A_Slider.Left + A_Slider.Width / 2 - ButtonSize / 2, A_Slider.Bottom + ButtonPad, ButtonSize, ButtonSize);
            Buttons.Add(new ActionButton(Button128, ActionButtonAction.SetA128));
            // Lightness 0 and 1 are full-width strips under and over the square, matching
            // MapPYtoL, where the bottom is dark and the top light.
            Rectangle ButtonLMin = new Rectangle(SL_Square.Left, SL_Square.Bottom + ButtonPad, SL_Square.Width, ButtonSize);
            Buttons.Add(new ActionButton(ButtonLMin, ActionButtonAction.SetL0));
            Rectangle ButtonLMax = new Rectangle(SL_Square.Left, SL_Square.Top - ButtonSize - ButtonPad, SL_Square.Width, ButtonSize);
            Buttons.Add(new ActionButton(ButtonLMax, ActionButtonAction.SetL255));
            // Sits right of the square at its vertical middle; Width stands in for height because
            // the square's sides are equal.
            Rectangle ButtonBrightStrength = new Rectangle(SL_Square.Right + ButtonPad, SL_Square.Top + SL_Square.Width / 2 - ButtonSize / 2, ButtonSize, ButtonSize);
            Buttons.Add(new ActionButton(ButtonBrightStrength, ActionButtonAction.SetToBrightColour));


            // Only the vertical position is recomputed; the horizontal one is left to the group
            // box's right anchor.
            groupBox1.Location = new Point(groupBox1.Location.X, this.Height / 2 - groupBox1.Height / 2);
        }

        /// <summary>
        /// Buttons take priority: a hit applies that preset and returns, so a click never also
        /// moves a marker; otherwise the click is treated like a drag point.
        /// </summary>
        private void ColourPicker_MouseDown(object sender, MouseEventArgs e)
        {
            if (!CanEdit) { return; }

            foreach (ActionButton b in Buttons)
            {
                if (b.HitBox.Contains(e.Location))
                {
                    switch (b.Action)
                    {
                        case ActionButtonAction.SetA128:
                            {
                                WorkingColourHSL.A = 0.5;
                                break;
                            }
                        case ActionButtonAction.SetA255:
                            {
                                WorkingColourHSL.A = 1;
                                break;
                            }
                        case ActionButtonAction.SetL0:
                            {
                                WorkingColourHSL.L = 0;
                                break;
                            }
                        case ActionButtonAction.SetL255:
                            {
                                WorkingColourHSL.L = 1;
                                break;
                            }
                        case ActionButtonAction.SetToBrightColour:
                            {
                                WorkingColourHSL.L = 0.5;
                                WorkingColourHSL.S = 1;
                                break;
                            }
                    }
                    UpdateGUI();
                    return;
                }
            }

            UpdateColour(e.Location);
        }

        /// <summary>
        /// Only drags with the left button held edit the colour; other moves are ignored.
        /// </summary>
        private void ColourPicker_MouseMove(object sender, MouseEventArgs e)
        {
            if (!CanEdit) { return; }

            if (e.Button == MouseButtons.Left)
            {
                UpdateColour(e.Location);
            }
        }
        /// <summary>
        /// Regions are tested in a fixed order of slider, square, then ring, the ring being points
        /// whose distance from the centre lies between H_R1 and H_R2 inclusive. A point in none of
        /// them leaves the colour unchanged but still refreshes the view.
        /// </summary>
        private void UpdateColour(Point MouseLocation)
        {
            if (!CanEdit) { return; }
            // Rectangle.Contains excludes the right and bottom edges, so a click here gives an
            // alpha from 0 up to just under 1; only the full-alpha button reaches exactly 1.
            if (A_Slider.Contains(MouseLocation))
            {
                double Alpha = MapPXtoA(MouseLocation.X);
                this.WorkingColourHSL.A = Alpha;
            }
            else if (SL_Square.Contains(MouseLocation))
            {
                double Strength = MapPXtoS(MouseLocation.X);
                double Bright = MapPYtoL(MouseLocation.Y);
                this.WorkingColourHSL.S = Strength;
                this.WorkingColourHSL.L = Bright;
            }
            else if (DistanceBetween(MouseLocation, H_Centre) >= H_R1 && DistanceBetween(MouseLocation, H_Centre) <= H_R2)
            {
                double Hue = MapPtoH(MouseLocation);
                WorkingColourHSL.H = Hue;
            }
            UpdateGUI();
        }
        /// <summary>
        /// Shared last step of every edit path: push the colour into the input boxes, then queue a
        /// repaint.
        /// </summary>
        public void UpdateGUI()
        {
            UpdateInputBoxes();
            this.Invalidate();

        }

        /// <summary>
        /// Events are detached while values are written so that setting a box does not fire its
        /// handler, which would convert the colour back and call UpdateGUI again.
        /// </summary>
        private void UpdateInputBoxes()
        {
            UnWireUpdateEvents();
            this.nudR.Value = WorkingColourRGB.R;
            this.nudG.Value = WorkingColourRGB.G;
            this.nudB.Value = WorkingColourRGB.B;
            this.nudH.Value = (decimal)WorkingColourHSL.DecH;
            this.nudS.Value = (decimal)WorkingColourHSL.DecS;
            this.nudL.Value = (decimal)WorkingColourHSL.DecL;
            this.nudA.Value = WorkingColourRGB.A;
            this.tbHex.Text = WorkingColourRGB.ToString();
            // The preview is rebuilt at the picture box's current size on each refresh.
            this.pictureBox1.Image = LADRlib.Misc.Swatches.ColourSwatch(WorkingColourRGB.ToNativeObject(), pictureBox1.Width, pictureBox1.Height);
            WireUpdateEvents();
        }
        /// <summary>
        /// Detaching first means a handler is never attached twice, however often this runs;
        /// removing a handler that is not attached does nothing.
        /// </summary>
        void WireUpdateEvents()
        {
            UnWireUpdateEvents();
            nudR.ValueChanged += NudR_ValueChanged;
            nudG.ValueChanged += NudG_ValueChanged;
            nudB.ValueChanged += NudB_ValueChanged;
            nudH.ValueChanged += NudH_ValueChanged;
            nudS.ValueChanged += NudS_ValueChanged;
            nudL.ValueChanged += NudL_ValueChanged;
            nudA.ValueChanged += NudA_ValueChanged;
            tbHex.TextChanged += TbHex_TextChanged;
        }
        void UnWireUpdateEvents()
        {
            nudR.ValueChanged -= NudR_ValueChanged;
            nudG.ValueChanged -= NudG_ValueChanged;
            nudB.ValueChanged -= NudB_ValueChanged;
            nudH.ValueChanged -= NudH_ValueChanged;
            nudS.ValueChanged -= NudS_ValueChanged;
            nudL.ValueChanged -= NudL_ValueChanged;
            nudA.ValueChanged -= NudA_ValueChanged;
            tbHex.TextChanged -= TbHex_TextChanged;
        }
        /// <summary>
        /// Text that does not parse yet, such as a half-typed value, is ignored and leaves the
        /// colour as it was. A successful parse rewrites the box through ToString with events
        /// detached.
        /// </summary>
        private void TbHex_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Colour x = new Colour(tbHex.Text);
                this.WorkingColourRGB = x;
                UpdateGUI();
            }
            catch { }

        }

        /// <summary>
        /// Each RGB handler reads the converted colour, changes one channel and assigns it back, so
        /// the change goes through RGB2HSL into the HSL state.
        /// </summary>
        private void NudA_ValueChanged(object sender, EventArgs e)
        {
            Colour WCOL_RGB = this.WorkingColourRGB;
            WCOL_RGB.A = Convert.ToByte(nudA.Value);
            this.WorkingColourRGB = WCOL_RGB;
            UpdateGUI();
        }

        /// <summary>
        /// The H, S and L boxes write the Dec properties directly, with no RGB round trip.
        /// </summary>
        private void NudL_ValueChanged(object sender, EventArgs e)
        {
            this.WorkingColourHSL.DecL = Convert.ToDouble(nudL.Value);
            UpdateGUI();
        }

        private void NudS_ValueChanged(object sender, EventArgs e)
        {
            this.WorkingColourHSL.DecS = Convert.ToDouble(nudS.Value);
            UpdateGUI();
        }

        private void NudH_ValueChanged(object sender, EventArgs e)
        {
            this.WorkingColourHSL.DecH = Convert.ToDouble(nudH.Value);
            UpdateGUI();
        }

        private void NudB_ValueChanged(object sender, EventArgs e)
        {
            Colour WCOL_RGB = this.WorkingColourRGB;
            WCOL_RGB.B = Convert.ToByte(nudB.Value);
            this.WorkingColourRGB = WCOL_RGB;
            UpdateGUI();
        }

        private void NudG_ValueChanged(object sender, EventArgs e)
        {
            Colour WCOL_RGB = this.WorkingColourRGB;
            WCOL_RGB.G = Convert.ToByte(nudG.Value);
            this.WorkingColourRGB = WCOL_RGB;
            UpdateGUI();
        }

        private void NudR_ValueChanged(object sender, EventArgs e)
        {
            Colour WCOL_RGB = this.WorkingColourRGB;
            WCOL_RGB.R = Convert.ToByte(nudR.Value);
            this.WorkingColourRGB = WCOL_RGB;
            UpdateGUI();
        }
        private double DistanceBetween(Point P1, Point P2)
        {
            return Math.Sqrt(Math.Pow(P1.X - P2.X, 2) + Math.Pow(P1.Y - P2.Y, 2));
        }
        /// <summary>
        /// Draws in order the checkerboard and alpha gradient, the square, the ring, the preset
        /// swatches, then the markers, so the markers sit on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (A_Slider == Rectangle.Empty) { return; }
            if (SL_Square == Rectangle.Empty) { return; }
            if (H_Centre == Point.Empty) { return; }
            if (H_R1 == 0) { return; }
            if (H_R2 == 0) { return; }
            //Don't re-render the control if we don't have the data to draw it


            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            //turn on antialiasing

            int LineWidth = (int)Math.Floor((double)Math.Min(this.Width, this.Height) / 150);
            if (LineWidth < 1) { LineWidth = 1; }
            LineWidth = 2; //always 2 for now
            // Checker cell size is a 1/80 share of the shorter side, at least 4; at 448 by 371
            // that is 4.
            int TransparentBWChunkSize = (int)Math.Floor((double)Math.Min(this.Width, this.Height) / 80);
            if (TransparentBWChunkSize < 4) { TransparentBWChunkSize = 4; }

            // Marker diameter is a twentieth of the shorter side, at most two pixels less than the
            // slider thickness and at least 10; at the designer size it is 18.
            int RenderSize = (int)Math.Floor((double)Math.Min(this.Width, this.Height) / 20);
            if (RenderSize > (A_Slider.Height - 2)) { RenderSize = (A_Slider.Height - 2); }
            if (RenderSize < 10) { RenderSize = 10; }

            using (Pen BL = new Pen(Color.Black, LineWidth))
            {
                // A copy is read so every part of this paint uses the same values.
                ColourHSL WCOL_HSL = WorkingColourHSL.Clone();
                double Alpha = WCOL_HSL.A;
                double Hue = WCOL_HSL.H;
                double Strength = WCOL_HSL.S;
                double Bright = WCOL_HSL.L;
                //Draw the Alpha Bar

                e.Graphics.SetClip(A_Slider);
                bool EvenRow = false;
                bool ColourSquare = false;
                for (int y = 0; y < A_Slider.Height; y += TransparentBWChunkSize)
                {
                    ColourSquare = EvenRow;
                    for (int x = 0; x < A_Slider.Width; x += TransparentBWChunkSize)
                    {
                        Rectangle CheckeredBW = new Rectangle(A_Slider.Left + x, A_Slider.Top + y, TransparentBWChunkSize, TransparentBWChunkSize);
                        if (ColourSquare == true)
                        {
                            e.Graphics.FillRectangle(Brushes.LightGray, CheckeredBW);
                        }
                        else
                        {
                            e.Graphics.FillRectangle(Brushes.White, CheckeredBW);
                        }
                        ColourSquare = !ColourSquare;
                    }
                    EvenRow = !EvenRow;
                }

                // One-pixel vertical lines, each at the alpha MapPXtoA gives for its column, laid
                // over the checkerboard so lower alpha lets it show through. The loop includes the
                // Right column, where alpha is exactly 1.
                e.Graphics.SetClip(new Rectangle(0, 0, this.Width, this.Height));
                for (int x = A_Slider.Left; x <= A_Slider.Right; x += 1)
                {
                    using (Pen p_AxisColour = new Pen(ColourHelper.HSL2RGB(new ColourHSL(MapPXtoA(x), Hue, Strength, Bright)).ToNativeObject()))
                    {
                        e.Graphics.DrawLine(p_AxisColour, x, A_Slider.Top, x, A_Slider.Bottom);
                    }
                }
                e.Graphics.DrawRectangle(BL, A_Slider);


                // One filled pixel per point with the current alpha and hue, saturation rising to
                // the right and lightness rising upward; for a 122-pixel square that is 123 times
                // 123 fills, as both ends are inclusive.
                for (int x = SL_Square.Left; x <= SL_Square.Right; x++)
                {
                    for (int y = SL_Square.Top; y <= SL_Square.Bottom; y++)
                    {
                        double Bx = MapPXtoS(x);
                        double By = MapPYtoL(y);


                        using (SolidBrush b = new SolidBrush(ColourHelper.HSL2RGB(new ColourHSL(Alpha, Hue, Bx, By)).ToNativeObject()))
                        {
                            e.Graphics.FillRectangle(b, x, y, 1, 1);
                        }
                    }
                }
                e.Graphics.DrawRectangle(BL, SL_Square);


                Rectangle g1 = new Rectangle(H_Centre.X - H_R1, H_Centre.Y - H_R1, H_R1 * 2, H_R1 * 2);
                Rectangle g2 = new Rectangle(H_Centre.X - H_R2, H_Centre.Y - H_R2, H_R2 * 2, H_R2 * 2);

                // Scans the outer circle's bounding square and fills only pixels inside the ring,
                // each at full saturation and lightness 0.5 with the current alpha.
                for (int x = g2.Left; x <= g2.Right; x++)
                {
                    for (int y = g2.Top; y <= g2.Bottom; y++)
                    {


                        Point ptest = new Point(x, y);
                        double DistanceFromCentre = DistanceBetween(ptest, H_Centre);
                        if (DistanceFromCentre >= H_R1 & DistanceFromCentre <= H_R2)
                        {
                            double hx = MapPtoH(ptest);
                            using (SolidBrush b = new SolidBrush(ColourHelper.HSL2RGB(new ColourHSL(Alpha, hx, 1, 0.5)).ToNativeObject()))
                            {
                                e.Graphics.FillRectangle(b, x, y, 1, 1);
                            }

                        }
                    }
                }

                e.Graphics.DrawEllipse(BL, g1);
                e.Graphics.DrawEllipse(BL, g2);

                // Each swatch shows the colour its button would produce; this switch must stay in
                // step with the one in ColourPicker_MouseDown. With editing off the buttons are
                // neither drawn nor clickable.
                if (this.CanEdit == true)
                {
                    foreach (ActionButton abtn in Buttons)
                    {
                        ColourHSL WCOLTEMP = WorkingColourHSL.Clone();
                        switch (abtn.Action)
                        {
                            case ActionButtonAction.SetA128:
                                {
                                    WCOLTEMP.A = 0.5;
                                    break;
                                }
                            case ActionButtonAction.SetA255:
                                {
                                    WCOLTEMP.A = 1;
                                    break;
                                }
                            case ActionButtonAction.SetL0:
                                {
                                    WCOLTEMP.L = 0;
                                    break;
                                }
                            case ActionButtonAction.SetL255:
                                {
                                    WCOLTEMP.L = 1;
                                    break;
                                }
                            case ActionButtonAction.SetToBrightColour:
                                {
                                    WCOLTEMP.L = 0.5;
                                    WCOLTEMP.S = 1;
                                    break;
                                }
                            default:
                                {
                                    //do nothing
                                    break;
                                }
                        }
                        using (SolidBrush b = new SolidBrush(ColourHelper.HSL2RGB(WCOLTEMP).ToNativeObject()))
                        {
                            e.Graphics.FillRectangle(b, abtn.HitBox);
                            e.Graphics.DrawRectangle(BL, abtn.HitBox);
                        }
                    }
                }

                // The alpha marker rides along the slider's vertical middle.
                Point AMarker = new Point(MapAtoPX(Alpha), A_Slider.Top + A_Slider.Height / 2); ;
                RenderMarker(e.Graphics, RenderSize, AMarker);

                // The hue marker lies on the circle midway between H_R1 and H_R2.
                Point HMarker = MapHtoP(Hue);
                RenderMarker(e.Graphics, RenderSize, HMarker);

                Point SLMarker = new Point(MapStoPX(Strength), MapLtoPY(Bright));
                RenderMarker(e.Graphics, RenderSize, SLMarker);


            }
        }


        /// <summary>
        /// A solid white circle overlaid with a dashed black one, so the gaps show white and the
        /// marker stays visible on light or dark colours.
        /// </summary>
        private void RenderMarker(Graphics g, int MarkerSize, Point P)
        {
            float MarkerLineWidth = 3;
            RectangleF CircleRec = new RectangleF(P.X - (MarkerSize / 2f), P.Y - (MarkerSize / 2f), MarkerSize, MarkerSize);

            using (Pen PWhite = new Pen(Color.White, MarkerLineWidth))
            {
                g.DrawEllipse(PWhite, CircleRec);
            }
            using (Pen PBlack = new Pen(Color.Black, MarkerLineWidth))
            {
                PBlack.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawEllipse(PBlack, CircleRec);
            }
        }
        /// <summary>
        /// Inverse of MapPXtoA; with the slider at Left 33 and Width 264, an alpha of 0.5 gives 165
        /// and 1 gives the Right edge.
        /// </summary>
        public int MapAtoPX(double A)
        {
            return (int)Math.Round(A_Slider.Left + (A * A_Slider.Width), MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Inverse of MapPtoH. The angle is (H minus 0.5) times 2 pi plus pi/2: H 0.5 gives an
        /// angle of pi/2, so X is minus the radius and Y is 0, left of centre; H 0.25 gives 0,
        /// below centre; H 0 or 1 gives minus pi/2, right of centre. The radius is the mean of the
        /// two ring radii, 118.5 for 105 and 132.
        /// </summary>
        public Point MapHtoP(double H)
        {
            double ClockRadianPosX = (((H - 0.5) * 2) * Math.PI);
            ClockRadianPosX += (Math.PI / 2);
            double ClockRadian_R = ((double)H_R2 + (double)H_R1) / 2;

            double X = -ClockRadian_R * Math.Sin(ClockRadianPosX);
            double Y = ClockRadian_R * Math.Cos(ClockRadianPosX);
            return new Point((int)Math.Round((double)H_Centre.X + X, MidpointRounding.AwayFromZero), (int)Math.Round((double)H_Centre.Y + Y, MidpointRounding.AwayFromZero));
        }
        public int MapStoPX(double S)
        {
            return (int)Math.Round(SL_Square.Left + (S * SL_Square.Width), MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Flipped so lightness 1 maps to the top edge and 0 to the bottom, the reverse of screen
        /// Y.
        /// </summary>
        public int MapLtoPY(double L)
        {
            return (int)Math.Round(SL_Square.Bottom - (L * SL_Square.Height), MidpointRounding.AwayFromZero);
        }


        public double MapPXtoA(int PX)
        {
            double PX_Rel = PX - A_Slider.Left;
            return PX_Rel / A_Slider.Width;
        }
        /// <summary>
        /// Atan2 of the vector from the point to the centre lies between minus pi and pi; adding pi
        /// and dividing by 2 pi gives a value from 0 to 1. A point left of the centre gives 0.5,
        /// one below gives 0.25, one above gives 0.75, and one right gives 1.
        /// </summary>
        public double MapPtoH(Point P)
        {
            double DeltaX = H_Centre.X - P.X;
            double DeltaY = H_Centre.Y - P.Y;

            double Theta = Math.Atan2(DeltaY, DeltaX);

            Theta += Math.PI;
            //theta = 0 - 2pi

            Theta = Theta / (2 * Math.PI);
            //0-1

            return Theta;
        }



        public double MapPXtoS(int PX)
        {
            double PX_Rel = PX - SL_Square.Left;
            return PX_Rel / SL_Square.Width;
        }
        /// <summary>
        /// Measured up from the bottom edge, so a point inside the square, whose Y is below Bottom,
        /// gives a lightness above 0 up to 1.
        /// </summary>
        public double MapPYtoL(int PY)
        {
            double PY_Rel = SL_Square.Bottom - PY;
            return PY_Rel / SL_Square.Height;
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            nudR = new NumericUpDown();
            nudG = new NumericUpDown();
            nudB = new NumericUpDown();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            nudL = new NumericUpDown();
            nudS = new NumericUpDown();
            nudH = new NumericUpDown();
            tbHex = new TextBox();
            label7 = new Label();
            nudA = new NumericUpDown();
            groupBox1 = new GroupBox();
            pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)nudR).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudG).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudB).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudL).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudS).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudH).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudA).BeginInit();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // nudR
            // 
            nudR.Location = new Point(32, 19);
            nudR.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            nudR.Name = "nudR";
            nudR.Size = new Size(53, 20);
            nudR.TabIndex = 0;
            // 
            // nudG
            // 
            nudG.Location = new Point(32, 45);
            nudG.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            nudG.Name = "nudG";
            nudG.Size = new Size(53, 20);
            nudG.TabIndex = 1;
            // 
            // nudB
            // 
            nudB.Location = new Point(32, 71);
            nudB.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            nudB.Name = "nudB";
            nudB.Size = new Size(53, 20);
            nudB.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(9, 21);
            label1.Name = "label1";
            label1.Size = new Size(18, 13);
            label1.TabIndex = 3;
            label1.Text = "R:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(9, 47);
            label2.Name = "label2";
            label2.Size = new Size(18, 13);
            label2.TabIndex = 4;
            label2.Text = "G:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(9, 73);
            label3.Name = "label3";
            label3.Size = new Size(17, 13);
            label3.TabIndex = 5;
            label3.Text = "B:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(9, 157);
            label4.Name = "label4";
            label4.Size = new Size(16, 13);
            label4.TabIndex = 11;
            label4.Text = "L:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(9, 131);
            label5.Name = "label5";
            label5.Size = new Size(17, 13);
            label5.TabIndex = 10;
            label5.Text = "S:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(9, 105);
            label6.Name = "label6";
            label6.Size = new Size(18, 13);
            label6.TabIndex = 9;
            label6.Text = "H:";
            // 
            // nudL
            // 
            nudL.Location = new Point(32, 155);
            nudL.Name = "nudL";
            nudL.Size = new Size(53, 20);
            nudL.TabIndex = 8;
            // 
            // nudS
            // 
            nudS.Location = new Point(32, 129);
            nudS.Name = "nudS";
            nudS.Size = new Size(53, 20);
            nudS.TabIndex = 7;
            // 
            // nudH
            // 
            nudH.Location = new Point(32, 103);
            nudH.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            nudH.Name = "nudH";
            nudH.Size = new Size(53, 20);
            nudH.TabIndex = 6;
            // 
            // tbHex
            // 
            tbHex.Location = new Point(12, 219);
            tbHex.Name = "tbHex";
            tbHex.Size = new Size(73, 20);
            tbHex.TabIndex = 12;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(9, 189);
            label7.Name = "label7";
            label7.Size = new Size(17, 13);
            label7.TabIndex = 14;
            label7.Text = "A:";
            // 
            // nudA
            // 
            nudA.Location = new Point(32, 187);
            nudA.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            nudA.Name = "nudA";
            nudA.Size = new Size(53, 20);
            nudA.TabIndex = 13;
            // 
            // groupBox1
            // 
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            groupBox1.Controls.Add(pictureBox1);
            groupBox1.Controls.Add(nudR);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(nudG);
            groupBox1.Controls.Add(nudA);
            groupBox1.Controls.Add(nudB);
            groupBox1.Controls.Add(tbHex);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(nudH);
            groupBox1.Controls.Add(nudL);
            groupBox1.Controls.Add(nudS);
            groupBox1.Location = new Point(342, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(97, 365);
            groupBox1.TabIndex = 15;
            groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox1.Location = new Point(12, 245);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(73, 114);
            pictureBox1.TabIndex = 15;
            pictureBox1.TabStop = false;
            // 
            // ColourPicker
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Name = "ColourPicker";
            Size = new Size(448, 371);
            ((System.ComponentModel.ISupportInitialize)nudR).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudG).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudB).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudL).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudS).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudH).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudA).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Designer-made; nudH allows up to 360, nudR, nudG, nudB and nudA up to 255, and nudS and
        /// nudL keep the NumericUpDown default of 0 to 100. UpdateInputBoxes must write values
        /// inside these ranges, because NumericUpDown throws on values outside them.
        /// </summary>
        private NumericUpDown nudR;
        private NumericUpDown nudG;
        private NumericUpDown nudB;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private NumericUpDown nudL;
        private NumericUpDown nudS;
        private NumericUpDown nudH;
        private TextBox tbHex;
        private Label label7;
        private NumericUpDown nudA;
        private GroupBox groupBox1;
        private PictureBox pictureBox1;

        /// <summary>
        /// Tied to the group box's Enabled flag, so turning editing off also disables every input
        /// box inside it as well as the mouse edits and button swatches.
        /// </summary>
        public bool CanEdit { get { return groupBox1.Enabled; } set { groupBox1.Enabled = value; } }
    }
}
