/*
 * Draws a scrollable grid of isotope display colours and lets the user add, recolour, reset or
 * remove entries in it. The grid has one column per entry in Targets and one 38-pixel row for each
 * A from 1 to 255. LayoutGUI builds button records for only the rows scrolled into view, in screen
 * coordinates, and both OnPaint and mouse hit-testing read that list, so it must be rebuilt after
 * every scroll, resize or data change. Each column reads and writes the MassColouration that
 * GetEditingTarget returns for its target. InitControl must supply the profile, project and
 * targets before anything is laid out or painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Misc;
using LADRlib.Plotting;
using LorsaNor.Helpers;
using LorsaNor.Imaging;



namespace LorsaNor.SettingsAndOptions
{
    public class IsotopeColours : UserControl
    {
        /// <summary>
        /// Layout and painting both bail out while any of these three is null, so the control stays
        /// blank until InitControl has run.
        /// </summary>
        Profile WorkingProfile;
        Project WorkingProject;
        List<GlobalTarget> Targets;

        private System.ComponentModel.IContainer components = null;
        private VScrollBar vScrollBar1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem removeTransparancyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem copyColourToOthersToolStripMenuItem;

        /// <summary>
        /// Stores the data sources and builds the button list; it does not invalidate, so a caller
        /// wanting an immediate redraw must also call UpdateGUI.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, List<GlobalTarget> _Targets)
        {
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            Targets = _Targets;
            LayoutGUI();
        }

        /// <summary>
        /// Maps a column's target to the colour table it edits: Program edits the system-wide
        /// defaults, Profile and Project edit their own MassPlottingParams. Any other value throws,
        /// so Targets may only hold these three.
        /// </summary>
        public MassColouration GetEditingTarget(GlobalTarget EditingTarget)
        {
            switch (EditingTarget)
            {
                case GlobalTarget.Program: return LADRlibSystem.SystemConfig.DefaultMassColouration;
                case GlobalTarget.Profile: return WorkingProfile.MassPlottingParams;
                case GlobalTarget.Project: return WorkingProject.MassPlottingParams;
                default: throw new Exception("Unsupported editing target.");
            }
        }

        /// <summary>
        /// True when the pointer was over some button at the last mouse move, not merely over the
        /// control; MouseMove compares against it to decide when to repaint.
        /// </summary>
        public bool MouseInsideControl = false;

        /// <summary>
        /// One clickable cell entry: either a colour swatch for an isotope or, when TargetMass is
        /// null, the Add button for its row and column.
        /// </summary>
        public class MassColourControl
        {
            /// <summary>
            /// TableCellBounds is the whole grid cell and ControlBounds the button inside it, both
            /// in client coordinates with the scroll offset already applied by LayoutGUI.
            /// </summary>
            public Rectangle TableCellBounds;
            public Rectangle ControlBounds;
            public Colour CurrentCol;
            public int TargetA;
            public Isotope TargetMass;
            public GlobalTarget EditingTarget;
            public bool IsAddButton()
            {
                return TargetMass == null;
            }

            /// <summary>
            /// Requires the point inside both rectangles, so any part of a button that overflows
            /// its cell to the right never responds to the mouse.
            /// </summary>
            public bool IsMouseInside(Point P)
            {
                return TableCellBounds.Contains(P) && ControlBounds.Contains(P);
            }
        }

        /// <summary>
        /// Holds only the buttons for rows currently visible; LayoutGUI clears and refills it, and
        /// its order decides which button wins a hit test.
        /// </summary>
        List<MassColourControl> ColourButtons = new List<MassColourControl>();
        /// <summary>
        /// Last pointer position in client coordinates, recorded by MouseMove; MouseDown hit-tests
        /// with this value rather than with its own event arguments.
        /// </summary>
        Point MouseLocation = Point.Empty;
        /// <summary>
        /// DoubleBuffered paints through an off-screen buffer, and ResizeRedraw invalidates on
        /// every resize. UpdateScrollBar runs here with the designer size, while Targets is still
        /// null.
        /// </summary>
        public IsotopeColours()
        {
            InitializeComponent();

            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.MouseMove += IsotopeColours2_MouseMove;
            this.MouseLeave += IsotopeColours2_MouseLeave;
            this.MouseEnter += IsotopeColours2_MouseEnter;
            this.MouseDown += IsotopeColours2_MouseDown;
            this.MouseWheel += IsotopeColours2_MouseWheel;
            UpdateScrollBar();
        }

        /// <summary>
        /// Left click opens a picker and writes the result into the column's colour table; right
        /// click shows the context menu for the button under the pointer. Clicks on empty space do
        /// nothing.
        /// </summary>
        private void IsotopeColours2_MouseDown(object sender, MouseEventArgs e)
        {
            MassColourControl UnderMouse = GetControlForPoint(MouseLocation);
            if(UnderMouse == null)
            {
                return;
            }
            if(e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // An Add button has no isotope yet, so the picker is seeded only with the row's A
                // and must yield a new isotope as well as a colour.
                if(UnderMouse.IsAddButton())
                {
                    using(MassColourPickerForm MCPF = new MassColourPickerForm())
                    {
                        MCPF.InitForm(UnderMouse.TargetA, null);
                        // MousePosition is the static screen-coordinate pointer position, so the
                        // dialog opens centred where the click happened.
                        LorsaNor.Helpers.GUIHelpers.CenterFormOnPoint(MCPF, MousePosition);
                        MCPF.ShowDialog(this.FindForm());
                        if(MCPF.FormSaved)
                        {
                            Isotope M = MCPF.GetNewMassFromGUI();
                            GetEditingTarget(UnderMouse.EditingTarget).GetPlotProperties(M).DisplayColour = MCPF.WorkingColour;
                            // LayoutGUI is needed, not just a repaint, because the new isotope
                            // adds a button that shifts the Add button to the right.
                            LayoutGUI();
                            UpdateGUI();
                        }
                    }
                }
                else
                {
                    using(ColourPickerForm CPF = new ColourPickerForm())
                    {
                        CPF.InitForm(UnderMouse.CurrentCol);
                        LorsaNor.Helpers.GUIHelpers.CenterFormOnPoint(CPF, MousePosition);
                        CPF.ShowDialog(this.FindForm());
                        // The table is only written when the dialog was saved and the colour
                        // actually changed; cancelling or re-picking the same colour leaves it
                        // untouched.
                        if(CPF.FormSaved && !CPF.WorkingColour.Equals(UnderMouse.CurrentCol))
                        {
                            GetEditingTarget(UnderMouse.EditingTarget).GetPlotProperties(UnderMouse.TargetMass).DisplayColour = CPF.WorkingColour;
                            LayoutGUI();
                            UpdateGUI();
                        }
                    }
                }
            }
            else if(e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // All four menu items carry the clicked button in Tag because their Click handlers
                // receive only the sender. Each handler then ignores Add buttons, whose TargetMass
                // is null.
                toolStripMenuItem1.Tag = UnderMouse;
                toolStripMenuItem2.Tag = UnderMouse;
                copyColourToOthersToolStripMenuItem.Tag = UnderMouse;
                removeTransparancyToolStripMenuItem.Tag = UnderMouse;
                // Add buttons have a null colour, so this item is disabled for them and for fully
                // opaque swatches; for example, alpha 128 enables it and alpha 255 does not.
                removeTransparancyToolStripMenuItem.Enabled = UnderMouse.CurrentCol != null && UnderMouse.CurrentCol.A < 255;
                toolStripMenuItem1.Enabled = true;
                contextMenuStrip1.Show(this.PointToScreen(MouseLocation));
            }
        }

        private void IsotopeColours2_MouseEnter(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void IsotopeColours2_MouseLeave(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Checks TableBounds first, so buttons whose rectangles lie in the header or label margin
        /// after scrolling cannot be hit. It returns the first matching button in list order, or
        /// null.
        /// </summary>
        private MassColourControl GetControlForPoint(Point MouseLocation)
        {
            if(GetTableBounds().Contains(MouseLocation))
            {
                foreach(MassColourControl MCE in ColourButtons)
                {
                    if(MCE.IsMouseInside(MouseLocation))
                    {
                        return MCE;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Repaints only when the pointer crosses between a button and empty space, because that is
        /// when the hover state flips.
        /// </summary>
        private void IsotopeColours2_MouseMove(object sender, MouseEventArgs e)
        {
            MouseLocation = e.Location;
            bool NowMouseInside = GetControlForPoint(MouseLocation) != null;
            if(MouseInsideControl != NowMouseInside)
            {
                UpdateGUI();
            }
            MouseInsideControl = NowMouseInside;
        }

        /// <summary>
        /// Used only for the total table height; the row loops in OnPaint and LayoutGUI use their
        /// own literal 255.
        /// </summary>
        int GetMaxMass()
        {
            return 255;
        }

        int GetPad()
        {
            return 3;
        }

        int GetRowHeight()
        {
            return 38;
        }

        Bitmap _CachedAddButtonImage = null;
        /// <summary>
        /// Loads the icon resource on first use and reuses the same Bitmap afterwards.
        /// </summary>
        Bitmap GetAddButtonImage()
        {
            if(_CachedAddButtonImage == null)
            {
                _CachedAddButtonImage = LorsaNor_Icons_v1.ListAdd_32;
            }
            return _CachedAddButtonImage;
        }

        string GetAddButtonLabel()
        {
            return "Add";
        }

        int GetHeaderHeight()
        {
            return 40;
        }

        /// <summary>
        /// Splits the width left of the scroll bar, less two pads, evenly between targets and
        /// floors the result. For example, with the scroll bar's Left at 521 and three targets,
        /// (521 - 6) / 3 = 171.67 gives 171. Before InitControl it falls back to the control width.
        /// </summary>
        int GetColumnWidth()
        {
            if(Targets == null)
            {
                return this.Width;
            }
            return (int)Math.Floor((float)(vScrollBar1.Left - GetPad() - GetPad()) / (float)Targets.Count);
        }

        /// <summary>
        /// Leaves 30 pixels plus a pad for row labels on the left and the header plus a pad on top.
        /// For example, a 538x518 control with a 17-pixel scroll bar gives X 33, Y 43, width 521 -
        /// 36 = 485 and height 518 - 46 = 472.
        /// </summary>
        Rectangle GetTableBounds()
        {
            int RowLabelsWidth = GetPad() * 10;
            return new Rectangle(RowLabelsWidth + GetPad(), GetHeaderHeight() + GetPad(), vScrollBar1.Left - RowLabelsWidth - GetPad() - GetPad(), this.Height - GetHeaderHeight() - GetPad() - GetPad());
        }

        int GetEntireTableHeight()
        {
            return GetMaxMass() * GetRowHeight();
        }

        /// <summary>
        /// Pins the scroll bar to the right edge below the header. Its maximum is total table
        /// height minus visible table height plus four pads; for example, 255 * 38 = 9690, then
        /// 9690 - 472 + 12 = 9230 for a 518-pixel-high control.
        /// </summary>
        void UpdateScrollBar()
        {
            vScrollBar1.Location = new Point(this.Width - vScrollBar1.Width, GetHeaderHeight());
            vScrollBar1.Size = new Size(vScrollBar1.Width, this.Height - GetHeaderHeight());
            vScrollBar1.Minimum = 0;
            vScrollBar1.Maximum = GetEntireTableHeight() - GetTableBounds().Height + GetPad() * 4;
        }

        public void UpdateGUI()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Draws the column headers first, then every button clipped to its cell, then column
        /// dividers and row lines over the buttons, and the table border last.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(Targets == null)
            {
                return;
            }
            if(WorkingProject == null)
            {
                return;
            }
            if(WorkingProfile == null)
            {
                return;
            }
            Rectangle TableBounds = GetTableBounds();

            Rectangle FullTableBounds = new Rectangle(0, 0, TableBounds.Width, GetEntireTableHeight());
            Rectangle ShownRegion = new Rectangle(0, vScrollBar1.Value, TableBounds.Width, TableBounds.Height);

            for(int t = 0; t < Targets.Count; t++)
            {
                GlobalTarget T = Targets[t];
                string name = T.ToString();
                Font Nf = new Font(this.Font, FontStyle.Bold);
                SizeF Nsize = e.Graphics.MeasureString(name, Nf);
                // Header text is placed by column index times the column width, offset by the
                // table's left edge; it is not clipped, so a long name can run into the next
                // column.
                Point Np = new Point(TableBounds.Left + (GetColumnWidth() * t), GetPad());
                e.Graphics.DrawString(name, Nf, Brushes.Black, Np);

                string subname = "";
                Font subNameFont = new Font(this.Font, FontStyle.Regular);
                switch(T)
                {
                    case GlobalTarget.Program:
                        {
                            subname = "Global Defaults";
                            subNameFont = new Font(this.Font, FontStyle.Italic);

                            break;
                        }
                    case GlobalTarget.Profile:
                        {
                            // Path.GetFileName gives null for a null path and an empty string for
                            // one ending in a separator, and either case falls through to the
                            // italic "Unsaved" label.
                            subname = Path.GetFileName(ProfileManager.CurrentWorkingFilename);
                            if(String.IsNullOrEmpty(subname))
                            {
                                subname = "Unsaved Profile";
                                subNameFont = new Font(this.Font, FontStyle.Italic);
                            }
                            break;
                        }
                    case GlobalTarget.Project:
                        {
                            subname = Path.GetFileName(ProjectManager.CurrentWorkingFilename);
                            if(String.IsNullOrEmpty(subname))
                            {
                                subname = "Unsaved Project";
                                subNameFont = new Font(this.Font, FontStyle.Italic);
                            }
                            break;
                        }
                }
                SizeF subsize = e.Graphics.MeasureString(subname, subNameFont);
                Point subp = new Point(TableBounds.Left + (GetColumnWidth() * t), GetPad() + (int)Nsize.Height + GetPad());
                e.Graphics.DrawString(subname, subNameFont, Brushes.Black, subp);
            }

            foreach(MassColourControl MCE in ColourButtons)
            {
                // Clipping to the cell within the table hides buttons that overflow their cell or
                // that are scrolled partly above or below the table.
                Rectangle ClipTo = Rectangle.Intersect(TableBounds, MCE.TableCellBounds);
                e.Graphics.SetClip(ClipTo);
                // Hover highlighting repeats the TableBounds check that GetControlForPoint makes,
                // so painting and clicking agree on which button is active.
                if(MCE.IsMouseInside(MouseLocation) && TableBounds.Contains(MouseLocation))
                {
                    e.Graphics.FillRectangle(SystemBrushes.ButtonHighlight, MCE.ControlBounds);
                    e.Graphics.DrawRectangle(SystemPens.Highlight, MCE.ControlBounds);
                }
                else
                {
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, MCE.ControlBounds);
                }

                if(MCE.IsAddButton())
                {
                    Point ImageLocation = new Point(MCE.ControlBounds.Left, MCE.ControlBounds.Top + (MCE.ControlBounds.Height / 2) - (GetAddButtonImage().Height / 2));
                    Rectangle DestR = new Rectangle(ImageLocation, GetAddButtonImage().Size);
                    Rectangle SourceR = new Rectangle(new Point(0, 0), GetAddButtonImage().Size);
                    e.Graphics.DrawImage(GetAddButtonImage(), DestR, SourceR, GraphicsUnit.Pixel);
                    int AddLabelLeft = MCE.ControlBounds.Left + GetAddButtonImage().Width + GetPad();
                    string str2 = GetAddButtonLabel();

                    SizeF strsize = e.Graphics.MeasureString(str2, this.Font);
                    Point ptt = new Point(AddLabelLeft, MCE.ControlBounds.Top + (MCE.ControlBounds.Height / 2) - (int)(strsize.Height / 2));
                    e.Graphics.DrawString(str2, this.Font, SystemBrushes.ControlText, ptt);
                }
                else
                {
                    // The swatch is a square whose side equals the button height, so the text
                    // after it starts one pad to its right.
                    Rectangle Coloured = new Rectangle(MCE.ControlBounds.X, MCE.ControlBounds.Y, MCE.ControlBounds.Height, MCE.ControlBounds.Height);
                    if(MCE.CurrentCol.A < 255)
                    {
                        e.Graphics.SetClip(Rectangle.Intersect(ClipTo, Coloured));
                        bool FillWhite = false;
                        bool FillLGreen = false;
                        int Checkerboard = 6;
                        // A translucent colour is shown over a 6-pixel white and light gray
                        // checkerboard. At y 0 FillWhite turns true with FillLGreen false, so the
                        // row starts white; at y 6 FillLGreen starts true, so the row starts gray.
                        // This offsets alternate rows.
                        for(int y = 0; y < Coloured.Height; y += Checkerboard)
                        {
                            //rotate lines so the boxes are offset
                            FillLGreen = FillWhite;
                            FillWhite = !FillWhite;
                            for(int x = 0; x < Coloured.Width; x += Checkerboard)
                            {
                                Rectangle CheckerR = new Rectangle(Coloured.Left + x, Coloured.Top + y, Checkerboard, Checkerboard);
                                if(FillLGreen)
                                {
                                    e.Graphics.FillRectangle(Brushes.LightGray, CheckerR);
                                }
                                else
                                {
                                    e.Graphics.FillRectangle(Brushes.White, CheckerR);
                                }
                                FillLGreen = !FillLGreen;
                            }
                        }
                        // The clip is restored to the cell because the swatch clip was narrowed to
                        // draw the checkerboard.
                        e.Graphics.SetClip(ClipTo);

                    }
                    // The colour is filled over the checkerboard, so any alpha below 255 lets the
                    // pattern show through.
                    using(SolidBrush SB = new SolidBrush(MCE.CurrentCol.ToNativeObject()))
                    {
                        e.Graphics.FillRectangle(SB, Coloured);
                    }
                    e.Graphics.DrawRectangle(Pens.Black, Coloured);
                    int MassLeft = Coloured.Right + GetPad();
                    string str1 = MCE.TargetMass.ToString();
                    SizeF size = e.Graphics.MeasureString(str1, this.Font);
                    Point pt = new Point(MassLeft, MCE.ControlBounds.Top + (MCE.ControlBounds.Height / 2) - (int)(size.Height / 2));
                    e.Graphics.DrawString(str1, this.Font, SystemBrushes.ControlText, pt);
                }
            }

            // The clip is reset to the whole control so dividers, row labels and the border can
            // draw outside any single cell.
            e.Graphics.SetClip(new Rectangle(0, 0, this.Width, this.Height));

            // Draw border lines for each target
            for(int t = 1; t < Targets.Count; t++)
            {
                // A divider is drawn only between columns, starting at the second, at the same X
                // where LayoutGUI starts that column's cells.
                int DrawX1 = GetColumnWidth() * t;
                int Screen_X1 = TableBounds.X + DrawX1;
                e.Graphics.DrawLine(SystemPens.ControlDarkDark, new Point(Screen_X1, TableBounds.Top), new Point(Screen_X1, TableBounds.Bottom));

                // Draws 24 one-pixel lines to the left of each divider in the background colour,
                // fading from opaque to clear so content overflowing a column fades out. For
                // example, y 0 gives alpha 255, y 12 gives 127 and y 23 gives 10.
                int MaxLine = 24;
                for(int y = 0; y < MaxLine; y++)
                {
                    int value = (int)(255 - 255 * (float)y / MaxLine);
                    if(value < 0) { value = 0; }
                    if(value > 255) { value = 255; }
                    int X = Screen_X1 - y - 1;
                    using(Pen P = new Pen(Color.FromArgb(value, BackColor)))
                    {
                        e.Graphics.DrawLine(P, new Point(X, TableBounds.Top), new Point(X, TableBounds.Bottom));
                    }
                }
            }

            // Draw border lines for every A from 1 to 255

            SizeF maxLabelSize = e.Graphics.MeasureString("255.", this.Font);

            // Rows are laid end to end from table-local Y 0, and the scroll value is subtracted to
            // reach screen Y. Lines are drawn only for rows whose top falls within the visible
            // region, inclusive of both edges.
            for(int A = 1; A <= 255; A++)
            {
                int DrawY1 = GetRowHeight() * (A - 1);
                int Screen_Y1 = TableBounds.Y + DrawY1 - vScrollBar1.Value;

                if(DrawY1 >= ShownRegion.Top & DrawY1 <= ShownRegion.Bottom)
                {
                    e.Graphics.DrawLine(SystemPens.ControlDarkDark, new Point(TableBounds.Left, Screen_Y1), new Point(TableBounds.Right, Screen_Y1));
                }


                //Draw Row Lables
                Point drawLabelPoint = new Point(TableBounds.Left - GetPad() - (int)maxLabelSize.Width, Screen_Y1 + (GetRowHeight() / 2) - (int)(maxLabelSize.Height / 2));
                // Every label is sized by the widest possible label "255." so numbers line up. A
                // label is drawn only if it fits wholly between the table's top and bottom, so
                // partly scrolled rows lose their number.
                Rectangle labelrect = new Rectangle(drawLabelPoint, Size.Round(maxLabelSize));
                if(labelrect.Top >= TableBounds.Top & labelrect.Bottom <= TableBounds.Bottom)
                {
                    string str = A.ToString() + ".";
                    e.Graphics.DrawString(str, this.Font, SystemBrushes.ControlText, drawLabelPoint);
                }
            }

            e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, TableBounds);
        }

        /// <summary>
        /// UpdateScrollBar must come first, because GetTableBounds and GetColumnWidth both read the
        /// scroll bar's Left.
        /// </summary>
        private void IsotopeColours2_SizeChanged(object sender, EventArgs e)
        {
            UpdateScrollBar();
            LayoutGUI();
            UpdateGUI();
        }

        /// <summary>
        /// Rebuilds ColourButtons for visible rows only: each cell is computed in table-local
        /// coordinates, tested against the scrolled visible region, then shifted to screen
        /// coordinates. A Graphics is created here only to measure text widths.
        /// </summary>
        public void LayoutGUI()
        {
            ColourButtons.Clear();
            if(Targets == null)
            {
                return;
            }
            if(WorkingProject == null)
            {
                return;
            }
            if(WorkingProfile == null)
            {
                return;
            }
            using(Graphics G = this.CreateGraphics())
            {
                Rectangle TableBoundsOnScreen = GetTableBounds();

                Rectangle FullTableBounds = new Rectangle(0, 0, TableBoundsOnScreen.Width, GetEntireTableHeight());
                Rectangle ShownRegion = new Rectangle(0, vScrollBar1.Value, TableBoundsOnScreen.Width, TableBoundsOnScreen.Height);

                for(int t = 0; t < Targets.Count; t++)
                {
                    GlobalTarget T = Targets[t];

                    for(int A = 1; A <= 255; A++)
                    {
                        Point ColourLocation = new Point(GetColumnWidth() * t, (A - 1) * GetRowHeight());
                        Size ColourSize = new Size(GetColumnWidth(), GetRowHeight());
                        Rectangle ColourBounds = new Rectangle(ColourLocation, ColourSize);
                        // Rows outside the visible region get no buttons, so they can neither be
                        // clicked nor painted until a scroll triggers another layout.
                        if(ShownRegion.IntersectsWith(ColourBounds))
                        {
                            Rectangle ColourBounds_Screen_wScroll = new Rectangle(TableBoundsOnScreen.X + ColourBounds.X,
                                                                                  TableBoundsOnScreen.Y + ColourBounds.Y - vScrollBar1.Value,
                                                                                  ColourBounds.Width, ColourBounds.Height);


                            // xl is the running left edge within the cell; each button starts one
                            // pad after the previous button's right edge.
                            int xl = ColourBounds_Screen_wScroll.Left;
                            foreach(Isotope M in GetEditingTarget(T).GetDefinedMasses(A))
                            {
                                // The Project column lists only isotopes the project's data also
                                // defines, while the other columns list every isotope defined in
                                // their table.
                                if(T != GlobalTarget.Project || WorkingProject.ProjectData.IsMassDefined(M))
                                {
                                    MassColourControl MCE = new MassColourControl();
                                    ColourButtons.Add(MCE);

                                    MCE.TableCellBounds = ColourBounds_Screen_wScroll;
                                    MCE.EditingTarget = T;
                                    MCE.TargetA = A;
                                    MCE.TargetMass = M;
                                    MCE.CurrentCol = GetEditingTarget(T).GetPlotProperties(M).DisplayColour;

                                    // ColoursWidth is the swatch side plus one pad; with a
                                    // 38-pixel row it is 38 - 6 + 3 = 35. Adding two pads and the
                                    // text width makes each button wide enough for swatch, gap and
                                    // label.
                                    int ColoursWidth = ColourBounds_Screen_wScroll.Height - (GetPad() * 2) + GetPad();
                                    string MName = M.ToString();
                                    SizeF namesize = G.MeasureString(MName, this.Font);
                                    int NameLabelLeft = ColoursWidth + (GetPad() * 2) + (int)namesize.Width;

                                    MCE.ControlBounds = new Rectangle(xl + GetPad(), ColourBounds_Screen_wScroll.Top + GetPad(), NameLabelLeft, ColourBounds_Screen_wScroll.Height - (GetPad() * 2));
                                    xl = MCE.ControlBounds.Right;
                                }
                            }

                            // Only the Program and Profile columns get an Add button, placed after
                            // the last isotope button in the cell.
                            if(T != GlobalTarget.Project)
                            {
                                MassColourControl MCE = new MassColourControl();
                                ColourButtons.Add(MCE);

                                MCE.TableCellBounds = ColourBounds_Screen_wScroll;
                                MCE.EditingTarget = T;
                                MCE.TargetA = A;
                                MCE.TargetMass = null;
                                MCE.CurrentCol = null;

                                int AddLabelLeft = GetAddButtonImage().Width + GetPad();
                                string str2 = GetAddButtonLabel();
                                SizeF addsize = G.MeasureString(str2, this.Font);

                                // Width covers the icon, one pad, the "Add" text and two more
                                // pads; xl is not advanced because nothing follows the Add button.
                                int AddWidth = AddLabelLeft + (GetPad() * 2) + (int)addsize.Width;
                                MCE.ControlBounds = new Rectangle(xl + GetPad(), ColourBounds_Screen_wScroll.Top + GetPad(), AddWidth, ColourBounds_Screen_wScroll.Height - (GetPad() * 2));
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the clicked swatch's colour to every isotope with the same A in every target's
        /// table, including itself. Unlike layout, this does not filter the Project table by the
        /// project's defined masses.
        /// </summary>
        private void copyColourToOthersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MassColourControl MCE = (sender as ToolStripMenuItem).Tag as MassColourControl;
            if(MCE.TargetMass == null)
            {
                return;
            }
            foreach(GlobalTarget T in Targets)
            {
                foreach(Isotope M in GetEditingTarget(T).GetDefinedMasses(MCE.TargetA))
                {
                    GetEditingTarget(T).GetPlotProperties(M).DisplayColour = MCE.CurrentCol;
                }
            }
            LayoutGUI();
            UpdateGUI();
        }

        /// <summary>
        /// Sets alpha to 255 on the colour object stored in the table, keeping its other channels.
        /// </summary>
        private void removeTransparancyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MassColourControl MCE = (sender as ToolStripMenuItem).Tag as MassColourControl;
            if(MCE.TargetMass != null)
            {
                GetEditingTarget(MCE.EditingTarget).GetPlotProperties(MCE.TargetMass).DisplayColour.A = 255;
                LayoutGUI();
                UpdateGUI();
            }
        }

        /// <summary>
        /// Deletes the isotope's plot properties from this column's table only; layout then drops
        /// its button.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MassColourControl MCE = (sender as ToolStripMenuItem).Tag as MassColourControl;
            if(MCE.TargetMass != null)
            {
                GetEditingTarget(MCE.EditingTarget).RemovePlotProperties(MCE.TargetMass);
                LayoutGUI();
                UpdateGUI();
            }
        }

        /// <summary>
        /// Replaces the stored colour with new Colour(true); this is the entry the menu labels
        /// "Random Colour".
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            MassColourControl MCE = (sender as ToolStripMenuItem).Tag as MassColourControl;
            if(MCE.TargetMass != null)
            {
                GetEditingTarget(MCE.EditingTarget).GetPlotProperties(MCE.TargetMass).DisplayColour = new Colour(true);
                LayoutGUI();
                UpdateGUI();
            }
        }

        /// <summary>
        /// Button rectangles include the scroll offset, so every scroll change must rebuild them
        /// before painting or hit-testing.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            LayoutGUI();
            UpdateGUI();
        }

        /// <summary>
        /// Returning true marks the key handled. Each assignment to Value raises ValueChanged,
        /// which relays out and repaints.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Handle keys that need to be preprocessed
            if(keyData == Keys.Home)
            {
                vScrollBar1.Value = vScrollBar1.Minimum;
                return true;
            }
            else if(keyData == Keys.End)
            {
                vScrollBar1.Value = vScrollBar1.Maximum;
                return true;
            }
            else if(keyData == Keys.PageUp)
            {
                // Page keys move five rows, 5 * 38 = 190 pixels, clamped to the scroll bar's
                // range.
                int Jump = GetRowHeight() * 5;
                int NewVal = vScrollBar1.Value - Jump;
                if(NewVal < vScrollBar1.Minimum)
                {
                    NewVal = vScrollBar1.Minimum;
                }
                vScrollBar1.Value = NewVal;
                return true;
            }
            else if(keyData == Keys.PageDown)
            {
                int Jump = GetRowHeight() * 5;
                int NewVal = vScrollBar1.Value + Jump;
                if(NewVal > vScrollBar1.Maximum)
                {
                    NewVal = vScrollBar1.Maximum;
                }
                vScrollBar1.Value = NewVal;
                return true;
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }

        }

        /// <summary>
        /// Each wheel notch of 120 moves one row; a positive delta scrolls up. Integer division
        /// means a delta under 120 gives zero and does not scroll.
        /// </summary>
        private void IsotopeColours2_MouseWheel(object sender, MouseEventArgs e)
        {
            int Jump = GetRowHeight() * (e.Delta / 120);
            int NewVal = vScrollBar1.Value - Jump;
            if(NewVal > vScrollBar1.Maximum)
            {
                NewVal = vScrollBar1.Maximum;
            }
            if(NewVal < vScrollBar1.Minimum)
            {
                NewVal = vScrollBar1.Minimum;
            }
            vScrollBar1.Value = NewVal;
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the context menu, before the
        /// base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup; the menu runs Random Colour, Remove Transparency, Copy, then Remove, and
        /// the scroll and resize handlers that drive relayout are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeTransparancyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyColourToOthersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(484, 115);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 360);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.removeTransparancyToolStripMenuItem,
            this.toolStripSeparator2,
            this.copyColourToOthersToolStripMenuItem,
            this.toolStripSeparator1,
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(219, 190);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(215, 6);
            // 
            // removeTransparancyToolStripMenuItem
            // 
            this.removeTransparancyToolStripMenuItem.Name = "removeTransparancyToolStripMenuItem";
            this.removeTransparancyToolStripMenuItem.Size = new System.Drawing.Size(218, 38);
            this.removeTransparancyToolStripMenuItem.Text = "Remove Transparency";
            this.removeTransparancyToolStripMenuItem.Click += new System.EventHandler(this.removeTransparancyToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = LorsaNor_Icons_v1.Colour_32;
            this.toolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(218, 38);
            this.toolStripMenuItem2.Text = "Random Colour";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = LorsaNor_Icons_v1.ActionDelete_32;
            this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(218, 38);
            this.toolStripMenuItem1.Text = "Remove";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // copyColourToOthersToolStripMenuItem
            // 
            this.copyColourToOthersToolStripMenuItem.Name = "copyColourToOthersToolStripMenuItem";
            this.copyColourToOthersToolStripMenuItem.Size = new System.Drawing.Size(218, 38);
            this.copyColourToOthersToolStripMenuItem.Text = "Copy Colour to Others...";
            this.copyColourToOthersToolStripMenuItem.Click += new System.EventHandler(this.copyColourToOthersToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(215, 6);
            // 
            // IsotopeColours
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.Name = "IsotopeColours2";
            this.Size = new System.Drawing.Size(538, 518);
            this.SizeChanged += new System.EventHandler(this.IsotopeColours2_SizeChanged);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
