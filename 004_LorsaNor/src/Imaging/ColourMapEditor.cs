/*
 * A Windows Forms control that edits a ColourMap: it draws the map as a gradient strip over a
 * checkered backdrop and places a handle above and a delete button below each node. UpdateGUI
 * rebuilds the list of NodeEditor geometry records from the map's nodes, and painting and
 * hit-testing both read that list. Mouse handlers change the map directly: a double-click adds a
 * node or opens a colour picker, a click deletes, and dragging moves a node. Each change ends in
 * UpdateGUI so the geometry is rebuilt. InitControl only stores the map, so callers must follow it
 * with UpdateGUI.
 */
using LADRlib.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.Imaging
{
    public class ColourMapEditor : UserControl
    {

        /// <summary>
        /// The map being edited. Every change made through the control is written straight into
        /// this object.
        /// </summary>
        public ColourMap WorkingColMap = new ColourMap();
        /// <summary>
        /// Rebuilt by each UpdateGUI, one entry per node in the same order as WorkingColMap.Nodes.
        /// </summary>
        private List<NodeEditor> NodeControls = new List<NodeEditor>();


        /// <summary>
        /// Last position seen by MouseMove. Click, DoubleClick and MouseDown hit-test against this
        /// value, not their own event arguments.
        /// </summary>
        private Point CurrentMousePosition = Point.Empty;
        /// <summary>
        /// Holds the node itself, not its NodeEditor, so the drag survives UpdateGUI discarding and
        /// rebuilding NodeControls.
        /// </summary>
        private ColourMapNode CurrentlyDraggingNode = null;

        private IContainer components = null;
        private RadioButton rbInterpNone;
        private RadioButton rbInterpLinear;
        private RadioButton rbInterpCubic;

        public ColourMapEditor()
        {
            InitializeComponent();

            this.DoubleBuffered = true;

            this.Click += ColourMapEditorControl_Click;
            this.DoubleClick += ColourMapEditorControl_DoubleClick;
            this.MouseMove += ColourMapEditorControl_MouseMove;
            this.MouseDown += ColourMapEditorControl_MouseDown;
            this.MouseUp += ColourMapEditorControl_MouseUp;
            this.MouseLeave += ColourMapEditorControl_MouseLeave;

        }

        public void InitControl(ColourMap _WorkingColMap)
        {
            WorkingColMap = _WorkingColMap;
        }

        /// <summary>
        /// Hides the control when there is no map. Otherwise it recomputes node geometry, syncs the
        /// radio buttons, repositions them and triggers a repaint.
        /// </summary>
        public void UpdateGUI()
        {
            if (WorkingColMap == null)
            {
                this.Visible = false;
                return;
            }
            this.Visible = true;

            Rectangle ColMapRec = GetColMapRec();

            NodeControls.Clear();

            int Dim = 20;
            int DimHalved = Dim / 2;
            for (int i = 0; i < WorkingColMap.N; i++)
            {
                NodeEditor NodeControl = new NodeEditor();
                NodeControls.Add(NodeControl);

                NodeControl.NodeIndex = i;
                // The first and last nodes stay fixed. With only two nodes, nothing can be moved
                // or deleted.
                NodeControl.CanMoveOrDelete = i > 0 & i < WorkingColMap.N - 1;

                NodeControl.NodeX = MapToX(WorkingColMap.Nodes[i].Location, ColMapRec);
                NodeControl.Node = WorkingColMap.Nodes[i];

                // With Dim 20, the edit box spans from 30 to 10 pixels above the strip and the
                // delete box from 10 to 30 pixels below it, both centred on NodeX.
                NodeControl.EditHitbox = new Rectangle(NodeControl.NodeX - DimHalved, ColMapRec.Top - (Dim + DimHalved), Dim, Dim);
                NodeControl.DeleteHitbox = new Rectangle(NodeControl.NodeX - DimHalved, ColMapRec.Bottom + DimHalved, Dim, Dim);
            }

            //interp buttons
            rbInterpNone.CheckedChanged -= RbInterpNone_CheckedChanged;
            rbInterpLinear.CheckedChanged -= RbInterpNone_CheckedChanged;
            rbInterpCubic.CheckedChanged -= RbInterpNone_CheckedChanged;

            switch (WorkingColMap.Interpolation)
            {
                case ColMapInterpolation.None:
                    rbInterpNone.Checked = true;
                    break;
                case ColMapInterpolation.Linear:
                    rbInterpLinear.Checked = true;
                    break;
                case ColMapInterpolation.Cubic:
                    rbInterpCubic.Checked = true;
                    break;
                default:
                    break;
            }

            rbInterpNone.CheckedChanged += RbInterpNone_CheckedChanged;
            rbInterpLinear.CheckedChanged += RbInterpNone_CheckedChanged;
            rbInterpCubic.CheckedChanged += RbInterpNone_CheckedChanged;


            //spread out down right side
            int ButtonH = rbInterpNone.Height * 3;
            int ButtonW = rbInterpNone.Width;
            // Centres the three stacked buttons vertically on the strip and places them 6 pixels
            // to its right.
            int ButtonY = ColMapRec.Top + (ColMapRec.Height / 2) - (ButtonH / 2);

            rbInterpNone.Location = new Point(ColMapRec.Right + (6), ButtonY);
            rbInterpLinear.Location = new Point(ColMapRec.Right + (6), rbInterpNone.Bottom + 1);
            rbInterpCubic.Location = new Point(ColMapRec.Right + (6), rbInterpLinear.Bottom + 1);


            this.Invalidate();
        }

        /// <summary>
        /// All three radio buttons share this handler. Whichever one is checked sets the
        /// interpolation, and the redraw follows.
        /// </summary>
        private void RbInterpNone_CheckedChanged(object sender, EventArgs e)
        {
            if (rbInterpNone.Checked)
            {
                WorkingColMap.Interpolation = ColMapInterpolation.None;
            }
            if (rbInterpLinear.Checked)
            {
                WorkingColMap.Interpolation = ColMapInterpolation.Linear;
            }
            if (rbInterpCubic.Checked)
            {
                WorkingColMap.Interpolation = ColMapInterpolation.Cubic;
            }

            this.UpdateGUI();
        }

        /// <summary>
        /// Converts a node location in 0..1 to a pixel column. With the default 495-wide strip at
        /// Left 30, location 0.5 gives 30 + round(247.5) = 278.
        /// </summary>
        private int MapToX(double Node, Rectangle ColMapRec)
        {
            return ColMapRec.Left + (int)Math.Round(Node * (double)ColMapRec.Width, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Inverse of MapToX, without rounding or clamping, so X values outside the strip give
        /// values below 0 or above 1. A zero width gives NaN or infinity.
        /// </summary>
        private double MapFromX(int X, Rectangle ColMapRec)
        {
            return (double)(X - ColMapRec.Left) / (double)ColMapRec.Width;
        }

        /// <summary>
        /// The strip keeps a 30-pixel margin on the left, 60 on the right, 60 above and 60 below.
        /// The default 585×216 size yields (30, 60, 495, 96).
        /// </summary>
        private Rectangle GetColMapRec()
        {
            int PaddingXY = 30;
            return new Rectangle(PaddingXY, PaddingXY * 2, this.Width - (PaddingXY * 3), this.Height - (PaddingXY * 4));
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            Rectangle ColMapRec = GetColMapRec();


            //prepare for printing colour section only
            e.Graphics.SetClip(ColMapRec);


            //paint checkered background
            bool PaintBlackRow = false;
            bool PaintBlackTile = false;
            int TileDim = 4;
            // Draws 4-pixel tiles. Each row starts with the opposite shade of the row before,
            // which produces the checkerboard that shows through transparent colours.
            for (int i = 0; i < ColMapRec.Height; i += TileDim)
            {
                PaintBlackTile = PaintBlackRow;
                for (int j = 0; j < ColMapRec.Width; j += TileDim)
                {
                    Rectangle TileRec = new Rectangle(ColMapRec.Left + j, ColMapRec.Top + i, TileDim, TileDim);

                    if (PaintBlackTile)
                    {
                        e.Graphics.FillRectangle(Brushes.Gray, TileRec);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.White, TileRec);
                    }

                    PaintBlackTile = !PaintBlackTile;
                }

                PaintBlackRow = !PaintBlackRow;
            }

            //paint colour map
            for (int i = 0; i <= ColMapRec.Width; i++)
            {
                double Params = ((double)i / (double)ColMapRec.Width);

                using (Pen P = new Pen(WorkingColMap.GetColour(Params).ToNativeObject()))
                {
                    e.Graphics.DrawLine(P, new Point(ColMapRec.Left + i, ColMapRec.Top), new Point(ColMapRec.Left + i, ColMapRec.Bottom));
                }
            }


            //remove print clip
            e.Graphics.SetClip(new Rectangle(0, 0, this.Width, this.Height));


            //outline colour map
            e.Graphics.DrawRectangle(Pens.Black, ColMapRec);




            //draw nodes
            if (WorkingColMap.IsValid() == false) { return; }
            foreach (NodeEditor NodeControl in NodeControls)
            {
                Pen EditHitboxOutline = SystemPens.Control;
                // Reference comparison: the node under drag gets a highlighted outline.
                if (CurrentlyDraggingNode == NodeControl.Node)
                {
                    EditHitboxOutline = SystemPens.Highlight;
                }

                using (SolidBrush B = new SolidBrush(NodeControl.Node.Colour.ToNativeObject()))
                {
                    e.Graphics.FillRectangle(B, NodeControl.EditHitbox);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, NodeControl.EditHitbox);
                }

                int NudgeAmount = 1;
                // Five points trace a pentagon around the edit box whose lower tip touches the
                // strip at the node's x, so each handle points at its node.
                Point[] EditPoints = new Point[]
                {
                    new Point(NodeControl.EditHitbox.Left - NudgeAmount, NodeControl.EditHitbox.Top - NudgeAmount),
                    new Point(NodeControl.EditHitbox.Right + NudgeAmount, NodeControl.EditHitbox.Top - NudgeAmount),
                    new Point(NodeControl.EditHitbox.Right + NudgeAmount, NodeControl.EditHitbox.Bottom + NudgeAmount),
                    new Point(NodeControl.NodeX, ColMapRec.Top - 1),
                    new Point(NodeControl.EditHitbox.Left - NudgeAmount, NodeControl.EditHitbox.Bottom + NudgeAmount),
                };

                using (GraphicsPath G = new GraphicsPath())
                {
                    G.AddLines(EditPoints);
                    G.CloseFigure();

                    e.Graphics.DrawPath(EditHitboxOutline, G);
                }




                if (NodeControl.CanMoveOrDelete)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, NodeControl.DeleteHitbox);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, NodeControl.DeleteHitbox);

                    using (Pen P = new Pen(Color.Black, 2))
                    {
                        int XMargin = 3;
                        e.Graphics.DrawLine(P, new Point(NodeControl.DeleteHitbox.Left + XMargin, NodeControl.DeleteHitbox.Top + XMargin), new Point(NodeControl.DeleteHitbox.Right - XMargin, NodeControl.DeleteHitbox.Bottom - XMargin));
                        e.Graphics.DrawLine(P, new Point(NodeControl.DeleteHitbox.Right - XMargin, NodeControl.DeleteHitbox.Top + XMargin), new Point(NodeControl.DeleteHitbox.Left + XMargin, NodeControl.DeleteHitbox.Bottom - XMargin));
                    }

                    // Same pentagon shape flipped, with its tip touching the strip's bottom edge.
                    Point[] DeletePoints = new Point[]
                    {
                        new Point(NodeControl.DeleteHitbox.Left - NudgeAmount, NodeControl.DeleteHitbox.Top - NudgeAmount),
                        new Point(NodeControl.NodeX, ColMapRec.Bottom + 1),
                        new Point(NodeControl.DeleteHitbox.Right + NudgeAmount, NodeControl.DeleteHitbox.Top - NudgeAmount),
                        new Point(NodeControl.DeleteHitbox.Right + NudgeAmount, NodeControl.DeleteHitbox.Bottom + NudgeAmount),
                        new Point(NodeControl.DeleteHitbox.Left - NudgeAmount, NodeControl.DeleteHitbox.Bottom + NudgeAmount),
                    };
                    using (GraphicsPath G = new GraphicsPath())
                    {
                        G.AddLines(DeletePoints);
                        G.CloseFigure();

                        e.Graphics.DrawPath(EditHitboxOutline, G);
                    }



                }
            }


        }


        /// <summary>
        /// Returns the first node whose edit box contains P, in list order, or null if none does.
        /// MoveOrDeleteOnly skips the fixed end nodes.
        /// </summary>
        public NodeEditor PointWithinNodeEditHitbox(Point P, bool MoveOrDeleteOnly)
        {
            foreach (NodeEditor NodeControl in NodeControls)
            {
                if (MoveOrDeleteOnly && NodeControl.CanMoveOrDelete == false) { continue; }

                if (NodeControl.EditHitbox.Contains(P))
                {
                    return NodeControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as the edit hit test, but against the delete boxes below the strip.
        /// </summary>
        public NodeEditor PointWithinNodeDeleteHitbox(Point P, bool MoveOrDeleteOnly)
        {
            foreach (NodeEditor NodeControl in NodeControls)
            {
                if (MoveOrDeleteOnly && NodeControl.CanMoveOrDelete == false) { continue; }

                if (NodeControl.DeleteHitbox.Contains(P))
                {
                    return NodeControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears any drag and repaints so the highlight disappears. Every mouse handler except
        /// MouseMove starts with this call.
        /// </summary>
        public void CancelDragging()
        {
            CurrentlyDraggingNode = null;
            this.Invalidate();

        }


        /// <summary>
        /// Hooked in InitializeComponent, so resizing recomputes the strip and all hitboxes.
        /// </summary>
        private void ColourMapEditorControl_SizeChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void ColourMapEditorControl_Click(object sender, EventArgs e)
        {
            CancelDragging();

            NodeEditor NodeControlClicked = PointWithinNodeDeleteHitbox(CurrentMousePosition, true);
            // Interior nodes only. The call above already filters on CanMoveOrDelete, and this
            // check repeats that rule.
            if (NodeControlClicked != null && NodeControlClicked.CanMoveOrDelete)
            {
                WorkingColMap.DeleteNode(NodeControlClicked.Node);
                UpdateGUI();
                return;
            }
        }


        private void ColourMapEditorControl_DoubleClick(object sender, EventArgs e)
        {
            CancelDragging();

            //detect if colmap double clicked
            Rectangle ColMapRec = GetColMapRec();
            // A double-click inside the strip takes precedence over the node-edit check below.
            if (ColMapRec.Contains(CurrentMousePosition) == true)
            {
                //add node
                double NewNodeParam = MapFromX(CurrentMousePosition.X, ColMapRec);
                // The new node copies the colour currently shown at that point, so adding it does
                // not change the gradient's appearance there. Cloning keeps the node from sharing
                // a colour object with the map.
                Colour NewNodeColour = WorkingColMap.GetColour(NewNodeParam).Clone();
                WorkingColMap.AddNode(NewNodeParam, NewNodeColour);

                UpdateGUI();
                return;
            }


            //detect if node edit hitbox double clicked
            NodeEditor NodeControlDoubleClicked = PointWithinNodeEditHitbox(CurrentMousePosition, false);
            if (NodeControlDoubleClicked != null)
            {
                using (ColourPickerForm F = new ColourPickerForm())
                {
                    F.InitForm(NodeControlDoubleClicked.Node.Colour);
                    F.ShowDialog(this);

                    // Cancelling the dialog leaves the node's colour untouched.
                    if (F.FormSaved)
                    {
                        NodeControlDoubleClicked.Node.Colour = F.WorkingColour;
                        UpdateGUI();
                    }
                }
            }
        }


        private void ColourMapEditorControl_MouseLeave(object sender, EventArgs e)
        {
            CancelDragging();
        }

        private void ColourMapEditorControl_MouseUp(object sender, MouseEventArgs e)
        {
            CancelDragging();
        }

        /// <summary>
        /// Starts a drag only on an interior node's edit box. Fixed end nodes ignore MouseDown.
        /// </summary>
        private void ColourMapEditorControl_MouseDown(object sender, MouseEventArgs e)
        {
            CancelDragging();

            NodeEditor NodeControlDown = PointWithinNodeEditHitbox(CurrentMousePosition, true);
            if (NodeControlDown != null && NodeControlDown.CanMoveOrDelete)
            {
                CurrentlyDraggingNode = NodeControlDown.Node;
            }
        }

        private void ColourMapEditorControl_MouseMove(object sender, MouseEventArgs e)
        {
            //get mouse position
            CurrentMousePosition = e.Location;


            Rectangle ColMapRec = GetColMapRec();






            // Without a drag in progress, MouseMove only records the position.
            if (CurrentlyDraggingNode != null)
            {
                double GetParams = MapFromX(CurrentMousePosition.X, ColMapRec);
                // Locations of 0 or 1 and beyond are rejected, keeping a dragged node strictly
                // between the fixed end nodes. Moving past the strip edges therefore freezes the
                // node rather than clamping it.
                if (GetParams <= 0 || GetParams >= 1 || double.IsNaN(GetParams) == true || double.IsInfinity(GetParams)) { return; }


                CurrentlyDraggingNode.Location = GetParams;
                // Sorting lets a dragged node pass its neighbours while keeping Nodes ordered by
                // location. UpdateGUI then re-indexes NodeControls to match.
                WorkingColMap.Sort();
                UpdateGUI();
                return;
            }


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
        /// Initial layout only. UpdateGUI overwrites the button locations, and the SizeChanged hook
        /// keeps them following the strip.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbInterpCubic = new RadioButton();
            this.rbInterpLinear = new RadioButton();
            this.rbInterpNone = new RadioButton();
            this.SuspendLayout();
            // 
            // rbInterpCubic
            // 
            this.rbInterpCubic.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.rbInterpCubic.AutoSize = true;
            this.rbInterpCubic.Image = LorsaNor_Icons_v1.InterpolationCubic_24;
            this.rbInterpCubic.Location = new Point(544, 127);
            this.rbInterpCubic.Name = "rbInterpCubic";
            this.rbInterpCubic.Size = new Size(38, 24);
            this.rbInterpCubic.TabIndex = 2;
            this.rbInterpCubic.TabStop = true;
            this.rbInterpCubic.UseVisualStyleBackColor = true;
            // 
            // rbInterpLinear
            // 
            this.rbInterpLinear.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.rbInterpLinear.AutoSize = true;
            this.rbInterpLinear.Image = LorsaNor_Icons_v1.InterpolationLinear_24;
            this.rbInterpLinear.Location = new Point(544, 97);
            this.rbInterpLinear.Name = "rbInterpLinear";
            this.rbInterpLinear.Size = new Size(38, 24);
            this.rbInterpLinear.TabIndex = 1;
            this.rbInterpLinear.TabStop = true;
            this.rbInterpLinear.UseVisualStyleBackColor = true;
            // 
            // rbInterpNone
            // 
            this.rbInterpNone.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.rbInterpNone.AutoSize = true;
            this.rbInterpNone.Image = LorsaNor_Icons_v1.InterpolationNearestNeighbour_24;
            this.rbInterpNone.Location = new Point(544, 67);
            this.rbInterpNone.Name = "rbInterpNone";
            this.rbInterpNone.Size = new Size(38, 24);
            this.rbInterpNone.TabIndex = 0;
            this.rbInterpNone.TabStop = true;
            this.rbInterpNone.UseVisualStyleBackColor = true;
            // 
            // ColourMapEditorControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbInterpCubic);
            this.Controls.Add(this.rbInterpLinear);
            this.Controls.Add(this.rbInterpNone);
            this.Name = "ColourMapEditorControl";
            this.Size = new Size(585, 216);
            this.SizeChanged += new EventHandler(this.ColourMapEditorControl_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// Per-node screen geometry that UpdateGUI computes and OnPaint and the hit tests read.
        /// NodeX is the node's pixel column, and the two rectangles are its handle and delete
        /// button.
        /// </summary>
        public class NodeEditor
        {
            public Rectangle EditHitbox;
            public Rectangle DeleteHitbox;
            public int NodeIndex;
            public int NodeX;
            public ColourMapNode Node;
            public bool CanMoveOrDelete = true;
        }
    }
}
