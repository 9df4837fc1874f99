/*
 * Two user controls split their area between Panel1 and Panel2 by a percentage the user drags with
 * the mouse. The vertical one places the panels side by side, and the horizontal one stacks them.
 * Each keeps the split as SplitterDistance, clamped to 5–95, and recomputes both panel sizes on
 * every set or resize. This leaves a five-pixel strip of the control itself uncovered between the
 * panels. A press inside that strip starts a drag, moves during a drag turn the pointer position
 * into a new percentage, and release or leaving the control ends the drag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor.Controls
{
    public class SaneSplitContainerVertical : UserControl
    {
        /// <summary>
        /// Pixel size of the uncovered gap between the panels, which is also the area where a press
        /// starts a drag.
        /// </summary>
        private int SplitterThickness = 5;
        /// <summary>
        /// A percentage of the control's width, not a pixel count.
        /// </summary>
        private double _splitterDistance = 50.0f;

        private IContainer components;
        public Panel Panel2;
        public Panel Panel1;

        public double SplitterDistance
        {
            get => this._splitterDistance;
            set
            {
                // Out-of-range values are clamped rather than rejected, so setting 2 stores 5 and
                // setting 120 stores 95. The panels are resized right away.
                this._splitterDistance = value;

                if (this._splitterDistance < 5.0f) _splitterDistance = 5.0f;
                if (this._splitterDistance > 95.0f) _splitterDistance = 95.0f;

                SetSplitterPosition();
            }
        }

        private Point CurrentMousePosition = Point.Empty;
        private bool DraggingBoundary = false;

        public SaneSplitContainerVertical()
        {
            InitializeComponent();

            this.MouseDown += CustomSplitContainerHorizontal_MouseDown;
            this.MouseEnter += CustomSplitContainerHorizontal_MouseEnter;
            this.MouseLeave += CustomSplitContainerHorizontal_MouseLeave;
            this.MouseMove += CustomSplitContainerHorizontal_MouseMove;
            this.MouseUp += CustomSplitContainerHorizontal_MouseUp;
            this.Resize += CustomSplitContainerHorizontal_Resize;

            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        private int GetPanel1Width()
        {
            // Half the gap is taken from Panel1's share and the result truncated. At width 576 and
            // 50 percent, 288 - 2.5 = 285.5 becomes 285.
            return (int) ((SplitterDistance / 100.0f * this.Width) - (SplitterThickness / 2.0f));
        }

        private int GetPanel2Width()
        {
            // Panel2 takes what remains after Panel1 and the gap, so with the numbers above it
            // gets 576 - 285 - 5 = 286. The two widths plus the gap always equal the control's
            // width.
            return this.Width - GetPanel1Width() - SplitterThickness;
        }

        private void SetSplitterPosition()
        {
            this.Panel1.Width = GetPanel1Width();
            this.Panel2.Width = GetPanel2Width();
        }

        /// <summary>
        /// Recomputes pixel widths from the stored percentage, so the split keeps its proportion
        /// when the control is resized.
        /// </summary>
        private void CustomSplitContainerHorizontal_Resize(object sender, EventArgs e)
        {
            SetSplitterPosition();
        }


        private bool MouseWithinResizeArea()
        {
            // The strip begins at Panel1's right edge, the first column of the gap.
            // Rectangle.Contains excludes the right edge, so exactly SplitterThickness columns
            // count.
            var r = new Rectangle(new Point(this.Panel1.Right, 0), new Size(SplitterThickness, this.Height));
            return r.Contains(CurrentMousePosition);
        }

        private void SetDragCursor()
        {
            // Only assigns when different, so repeated mouse moves don't set the same cursor
            // again.
            if (this.Cursor != Cursors.VSplit)
                this.Cursor = Cursors.VSplit;
        }

        private void CustomSplitContainerHorizontal_MouseMove(object sender, MouseEventArgs e)
        {
            // Stored in this control's coordinates so MouseWithinResizeArea can test the latest
            // point.
            this.CurrentMousePosition = e.Location;

            if (this.DraggingBoundary)
            {
                SetDragCursor();
                // The pointer's X becomes a percentage of the width, so X 144 on a 576-wide
                // control gives 25. The setter then clamps the value and resizes both panels.
                SplitterDistance = ((double) this.CurrentMousePosition.X / (double) this.Width) * 100.0f;
                // Refresh repaints both panels immediately rather than waiting for a later paint
                // message.
                Panel1.Refresh();
                Panel2.Refresh();
            }
            else
            {
                if (MouseWithinResizeArea())
                {
                    SetDragCursor();
                }
                else
                {
                    this.ResetCursor();
                }
            }
        }

        private void CustomSplitContainerHorizontal_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the control ends any drag, so moves after re-entering don't keep moving the
            // split.
            this.DraggingBoundary = false;
            this.ResetCursor();
        }

        private void CustomSplitContainerHorizontal_MouseEnter(object sender, EventArgs e)
        {
            this.ResetCursor();
        }

        private void CustomSplitContainerHorizontal_MouseDown(object sender, MouseEventArgs e)
        {
            // A press starts dragging only inside the gap; presses elsewhere on the control are
            // ignored.
            if (MouseWithinResizeArea())
            {
                this.DraggingBoundary = true;
                SetDragCursor();
            }
        }

        private void CustomSplitContainerHorizontal_MouseUp(object sender, MouseEventArgs e)
        {
            this.DraggingBoundary = false;
            this.ResetCursor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Panel2 = new Panel();
            this.Panel1 = new Panel();
            this.SuspendLayout();

            this.Panel2.Dock = DockStyle.Right;
            this.Panel2.Location = new Point(449, 0);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new Size(127, 470);
            this.Panel2.TabIndex = 3;

            this.Panel1.Dock = DockStyle.Left;
            this.Panel1.Location = new Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new Size(174, 470);
            this.Panel1.TabIndex = 2;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Panel2);
            this.Controls.Add(this.Panel1);
            this.Name = "SaneSplitContainerVertical";
            this.Size = new Size(576, 470);
            this.ResumeLayout(false);
        }
    }
}

namespace LorsaNor.Controls
{
    /// <summary>
    /// Same logic as SaneSplitContainerVertical turned on its side. Panel1 docks to the top, Panel2
    /// to the bottom, and the split is a percentage of the height.
    /// </summary>
    public class SaneSplitContainerHorizontal : UserControl
    {
        private int SplitterThickness = 5;
        private double _splitterDistance = 50.0f;

        private IContainer components;
        public Panel Panel2;
        public Panel Panel1;

        public double SplitterDistance
        {
            get => this._splitterDistance;
            set
            {
                this._splitterDistance = value;

                if (this._splitterDistance < 5.0f) _splitterDistance = 5.0f;
                if (this._splitterDistance > 95.0f) _splitterDistance = 95.0f;

                SetSplitterPosition();
            }
        }

        private Point CurrentMousePosition = Point.Empty;
        private bool DraggingBoundary = false;

        public SaneSplitContainerHorizontal()
        {
            InitializeComponent();

            this.MouseDown += CustomSplitContainerHorizontal_MouseDown;
            this.MouseEnter += CustomSplitContainerHorizontal_MouseEnter;
            this.MouseLeave += CustomSplitContainerHorizontal_MouseLeave;
            this.MouseMove += CustomSplitContainerHorizontal_MouseMove;
            this.MouseUp += CustomSplitContainerHorizontal_MouseUp;
            this.Resize += CustomSplitContainerHorizontal_Resize;

            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        private int GetPanel1Height()
        {
            // At height 470 and 50 percent, 235 - 2.5 = 232.5 truncates to 232, and Panel2 then
            // gets 470 - 232 - 5 = 233.
            return (int) ((SplitterDistance / 100.0f * this.Height) - (SplitterThickness / 2.0f));
        }

        private int GetPanel2Height()
        {
            return this.Height - GetPanel1Height() - SplitterThickness;
        }

        private void SetSplitterPosition()
        {
            this.Panel1.Height = GetPanel1Height();
            this.Panel2.Height = GetPanel2Height();
        }

        private void CustomSplitContainerHorizontal_Resize(object sender, EventArgs e)
        {
            SetSplitterPosition();
        }


        private bool MouseWithinResizeArea()
        {
            // The strip starts at Panel1's bottom edge, spans the full width and is
            // SplitterThickness rows tall.
            var r = new Rectangle(new Point(0, this.Panel1.Bottom), new Size(this.Width, SplitterThickness));
            return r.Contains(CurrentMousePosition);
        }

        private void SetDragCursor()
        {
            if (this.Cursor != Cursors.HSplit)
                this.Cursor = Cursors.HSplit;
        }

        private void CustomSplitContainerHorizontal_MouseMove(object sender, MouseEventArgs e)
        {
            this.CurrentMousePosition = e.Location;

            if (this.DraggingBoundary)
            {
                SetDragCursor();
                // The pointer's Y as a percentage of the height, so Y 94 on a 470-high control
                // gives 20.
                SplitterDistance = ((double) this.CurrentMousePosition.Y / (double) this.Height) * 100.0f;
                // Invalidate only marks the panels for repainting on a later paint message, unlike
                // the immediate Refresh used in the vertical control.
                Panel1.Invalidate();
                Panel2.Invalidate();
            }
            else
            {
                if (MouseWithinResizeArea())
                {
                    SetDragCursor();
                }
                else
                {
                    this.ResetCursor();
                }
            }
        }

        private void CustomSplitContainerHorizontal_MouseLeave(object sender, EventArgs e)
        {
            this.DraggingBoundary = false;
            this.ResetCursor();
        }

        private void CustomSplitContainerHorizontal_MouseEnter(object sender, EventArgs e)
        {
            this.ResetCursor();
        }

        private void CustomSplitContainerHorizontal_MouseDown(object sender, MouseEventArgs e)
        {
            if (MouseWithinResizeArea())
            {
                this.DraggingBoundary = true;
                SetDragCursor();
            }
        }

        private void CustomSplitContainerHorizontal_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends the drag and restores the default cursor.
            this.DraggingBoundary = false;
            this.ResetCursor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Panel2 = new Panel();
            this.Panel1 = new Panel();
            this.SuspendLayout();

            this.Panel2.Dock = DockStyle.Bottom;
            this.Panel2.Location = new Point(0, 370);
            this.Panel2.Name = "Panel2";
            this.Panel2.Size = new Size(576, 100);
            this.Panel2.TabIndex = 3;

            this.Panel1.Dock = DockStyle.Top;
            this.Panel1.Location = new Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new Size(576, 100);
            this.Panel1.TabIndex = 2;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.Panel2);
            this.Controls.Add(this.Panel1);
            this.Name = "SaneSplitContainerHorizontal";
            this.Size = new Size(576, 470);
            this.ResumeLayout(false);
        }
    }
}
