/*
 * Draws a tree of TreeViewNode objects in a control split at half its height. The bottom half
 * shows a radial graph of nodes and links whose positions and sizes animate after each layout
 * change. Once that animation is done, the top half lists the visible nodes as an indented
 * outline. Each paint rebuilds NodeHitBoxes from both views, and mouse move and click look up the
 * node under the pointer in that list, so hover and expand/collapse act only on what was last
 * painted. UpdateGUI lays out the tree, then drives AnimationProgress from 0 to 100 on a pool
 * thread and repaints through Invoke at each step.
 */
using LADRlib.Plotting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LorsaNor.Controls
{
    public partial class CustomTreeView : UserControl
    {
        /// <summary>
        /// Root of the tree to show; when it is null, painting draws only the background and the
        /// divider.
        /// </summary>
        public TreeViewNode RootNode;
        /// <summary>
        /// Last pointer position from MouseMove, in control pixels; Click has no coordinates of its
        /// own and uses this value.
        /// </summary>
        public Point MouseLocation = Point.Empty;
        /// <summary>
        /// Miss sentinel. LastHitBox holds the box under the pointer at the previous move; Tuple
        /// does not overload ==, so the comparisons with these fields compare references.
        /// </summary>
        public Tuple<Rectangle, TreeViewNode> EmptyHitBox = new Tuple<Rectangle, TreeViewNode>(Rectangle.Empty, null);
        public Tuple<Rectangle, TreeViewNode> LastHitBox = new Tuple<Rectangle, TreeViewNode>(Rectangle.Empty, null);
        /// <summary>
        /// Rebuilt on every paint: first the radial graph nodes in pre-order, then, once animation
        /// has finished, one box per outline row.
        /// </summary>
        public List<Tuple<Rectangle, TreeViewNode>> NodeHitBoxes = new List<Tuple<Rectangle, TreeViewNode>>();
        /// <summary>
        /// Node under the pointer; CreateNodes and the outline both draw it highlighted.
        /// </summary>
        public TreeViewNode ActiveNode;

        public TreeNodeSizeMode SizeMode;
        public TreeNodeLabelMode LabelMode = TreeNodeLabelMode.AutoHide;

        /// <summary>
        /// Runs from 0 to 100 in steps of 5 during an UpdateGUI animation, and positions, sizes and
        /// the outline's visibility read it during paint. It starts at 0, so the outline stays
        /// hidden until an animation has finished.
        /// </summary>
        double AnimationProgress = 0;
        /// <summary>
        /// Node size limits before and after the last UpdateMaxNodeSize; GetAnimatedMaxNodeSize
        /// blends between them.
        /// </summary>
        int PreviousMaxNodeSize;
        int CurrentMaxNodeSize;

        public CustomTreeView()
        {
            InitializeComponent();

            // Double buffering avoids flicker over the many animation repaints, and ResizeRedraw
            // repaints everything on a size change, since every coordinate scales with Width and
            // Height.
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            this.MouseMove += CustomTreeView_MouseMove;
            this.Click += CustomTreeView_Click;
            this.MouseLeave += CustomTreeView_MouseLeave;
            this.Resize += CustomTreeView_Resize;
        }

        private void CustomTreeView_Resize(object sender, EventArgs e)
        {
            // The old limit moves to PreviousMaxNodeSize; after an animation has run,
            // AnimationProgress is 100, so the new limit applies at once.
            UpdateMaxNodeSize();
        }

        private void CustomTreeView_Click(object sender, EventArgs e)
        {
            // Takes the first box under the last pointer position whose node has children, so
            // clicking either a graph node or its outline row toggles it; leaf nodes are ignored.
            foreach (var item in NodeHitBoxes)
            {
                if (item.Item1.Contains(MouseLocation) && item.Item2.HasChildren)
                {
                    item.Item2.IsExpanded = !item.Item2.IsExpanded;
                    // ExpansionChanging keeps this node's children in CreateNodes while the
                    // animation runs, even when collapsing; ClearExpandingFlag resets it at the
                    // end.
                    item.Item2.ExpansionChanging = true;

                    // Relayout and animate; returning stops after one toggle, and the next paint
                    // rebuilds NodeHitBoxes anyway.
                    UpdateGUI();
                    return;
                }
            }
        }

        private void CustomTreeView_MouseLeave(object sender, EventArgs e)
        {
            // Clears the hover box so the next move compares against the sentinel; ActiveNode is
            // left as it is.
            if (LastHitBox != EmptyHitBox)
            {
                LastHitBox = EmptyHitBox;
                this.Invalidate();
            }
        }

        private void CustomTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            MouseLocation = e.Location;
            // Invalidate is called only when GetCurrentHitBox yields a different tuple instance
            // from the last one.
            var NewHitBox = GetCurrentHitBox();

            if (LastHitBox != NewHitBox)
            {
                // Over empty space the miss tuple carries null, so ActiveNode becomes null.
                ActiveNode = NewHitBox.Item2;
                this.Invalidate();
                LastHitBox = NewHitBox;
            }
        }

        public Tuple<Rectangle, TreeViewNode> GetCurrentHitBox()
        {
            // Returns the first match in list order, so a graph node wins over an outline row, and
            // a parent, which is also drawn on top of its descendants, wins over them.
            foreach (var item in NodeHitBoxes)
            {
                if (item.Item1.Contains(MouseLocation))
                {
                    return item;
                }
            }
            // A fresh miss tuple, not the EmptyHitBox instance.
            return new Tuple<Rectangle, TreeViewNode>(Rectangle.Empty, null);
        }

        public void UpdateGUI()
        {
            // The helper computes new positions; UpdateMaxNodeSize then keeps the old limit in
            // PreviousMaxNodeSize so sizes can blend toward the new one.
            CustomTreeViewHelper.RadialLayout(RootNode, 0, Math.PI, 0);
            UpdateMaxNodeSize();
            // Restarting at 0 makes positions, sizes and the size limit animate from their
            // previous values and hides the outline until progress is back at 100.
            AnimationProgress = 0;

            // Each step sleeps 10 ms and adds 5, so 20 steps take at least about 200 ms; Invoke
            // marshals every repaint to the UI thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback((o) =>
            {
                try
                {
                    while (Animating)
                    {
                        Thread.Sleep(10);
                        AnimationProgress += 5;

                        this.Invoke(new Action(() =>
                        {
                            this.Invalidate();
                        }));
                    }

                    // After the last step, flags are cleared so collapsed children drop out of
                    // CreateNodes, and Refresh paints at once with progress at 100, which also
                    // draws the outline.
                    this.Invoke(new Action(() =>
                    {
                        ClearExpandingFlag(RootNode);
                        this.Refresh();
                    }));
                }
                catch (ObjectDisposedException)
                {
                    // The control was closed while the animation was running.
                }
                catch (InvalidOperationException) when (this.IsDisposed || this.Disposing || !this.IsHandleCreated)
                {
                    // The control's handle is gone, so there is nothing left to repaint.
                }

            }));
        }

        /// <summary>
        /// Pre-order recursive walk clearing ExpansionChanging on every node, expanded or not.
        /// </summary>
        private void ClearExpandingFlag(TreeViewNode ThisNode)
        {
            if (ThisNode == null)
            {
                return;
            }

            ThisNode.ExpansionChanging = false;
            foreach (TreeViewNode n in ThisNode.Children)
            {
                ClearExpandingFlag(n);
            }
        }

        private bool Animating
        {
            get { return AnimationProgress < 100; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paint order matters: background and divider, then links, then nodes so they cover
            // their links, then the outline in the top half.
            e.Graphics.Clear(Color.White);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;

            e.Graphics.DrawLine(Pens.LightGray, new Point(0, GetDividerPosition()), new Point(Width, GetDividerPosition()));

            int R = GetLimitingDimension();
            var CircleCentre = MapUnitCoordsToControl(new PointF(0, 0));
            var CircleRec = new RectangleF(CircleCentre.X - R, CircleCentre.Y - R, R * 2, R * 2);

            e.Graphics.SetClip(new Rectangle(0, GetDividerPosition(), this.Width, this.Height - GetDividerPosition()));
            e.Graphics.SetClip(new Rectangle(0, 0, this.Width, this.Height));

            RenderGraph(e.Graphics, RootNode);

            // Replacing the list drops last frame's boxes; CreateNodes fills it with the graph
            // nodes.
            NodeHitBoxes = new List<Tuple<Rectangle, TreeViewNode>>();
            var NodeList = CreateNodes(e.Graphics, RootNode);

            // The pre-order list runs backwards, so each parent is painted after, and over, its
            // descendants.
            for (int i = NodeList.Count - 1; i >= 0; i--)
            {
                this.RenderNode(e.Graphics, NodeList[i]);
            }

            if (AnimationProgress >= 100) // only render the tree view once animation is complete
            {
                e.Graphics.SetClip(new Rectangle(0, 0, this.Width, GetDividerPosition())); // only render to the top of the screen

                int Top = GetDividerPosition();

                // Row height is 1.5 times the height of sample text in the control font; a 13 px
                // text height gives NodeHeight 19.
                float largeStringHeight = e.Graphics.MeasureString("Test", this.Font).Height;
                int NodeHeight = (int)(largeStringHeight * 1.5);

                // The outline starts 5% in from the left and 5% down from the top of the upper
                // half.
                int DrawX = (int)(Width * 0.05);
                int DrawY = (int)(Top * 0.05);

                foreach (var item in NodeList)
                {
                    // Indent grows a quarter row per depth level, divided first: with NodeHeight
                    // 19, NodeHeight / 4 is 4, so depth 2 indents 8 px past DrawX.
                    int DepthIndent = DrawX + NodeHeight / 4 * item.SourceTreeNode.Depth;

                    // The icon is 60% of the row height, centred vertically: a 19 px row gives an
                    // 11 px square placed 9 − 5 = 4 px below the row top.
                    Size ShapeSize = new Size((int)(NodeHeight * 0.6f), (int)(NodeHeight * 0.6f));

                    Point ShapeDrawPoint;

                    ShapeDrawPoint = new Point(DepthIndent, DrawY + (NodeHeight / 2) - (ShapeSize.Height / 2));

                    var ShapeBounds = new Rectangle(ShapeDrawPoint, ShapeSize);

                    RenderNodeShape(e.Graphics, item.Shape, ShapeBounds, item.BackColor, item.BorderColor, item.BorderThickness);

                    // draw the text
                    string Text = item.SourceTreeNode.Description;

                    var tf2 = Color.Black;

                    // The hovered node's outline text is grey instead of black.
                    if (ActiveNode == item.SourceTreeNode)
                    {
                        tf2 = Color.Gray;
                    }

                    Rectangle TextBounds;

                    using (SolidBrush b = new SolidBrush(tf2))
                    {
                        // Text uses Fonts.SafeFont with the node's own style, starts 80% of a row
                        // right of the indent and is centred on the row.
                        using (Font f = new Font(Fonts.SafeFont, item.SourceTreeNode.LabelFontStyle))
                        {
                            SizeF TextSize = e.Graphics.MeasureString(Text, f);
                            Point TextDrawPoint = new Point(DepthIndent + (int)(NodeHeight * 0.8), DrawY + NodeHeight / 2 - (int)(TextSize.Height / 2));
                            TextBounds = new Rectangle(TextDrawPoint, Size.Round(TextSize));

                            e.Graphics.DrawString(Text, f, b, TextDrawPoint);
                        }
                    }



                    // The box covers icon and text together, so either can be hovered or clicked;
                    // these rows follow the graph boxes in the list.
                    var CombinedRec = Rectangle.Union(ShapeBounds, TextBounds);

                    NodeHitBoxes.Add(new Tuple<Rectangle, TreeViewNode>(CombinedRec, item.SourceTreeNode));

                    DrawY += NodeHeight;
                }

                e.Graphics.SetClip(new Rectangle(0, 0, this.Width, this.Height)); // turn off clipping with final render
            }
        }

        /// <summary>
        /// Recursively draw graph lines.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ThisNode"></param>
        private void RenderGraph(Graphics g, TreeViewNode ThisNode)
        {
            if (ThisNode == null)
            {
                return;
            }

            // Only non-root nodes get a link, joining the node's and its parent's positions at the
            // same progress so links move with the nodes.
            if (ThisNode.Parent != null)
            {
                var NodeCentre = MapUnitCoordsToControl(ThisNode.GetAnimatedLocation(AnimationProgress));
                var ParentNodeCentre = MapUnitCoordsToControl(ThisNode.Parent.GetAnimatedLocation(AnimationProgress));

                using (var p = new Pen(Color.Black, 1))
                {
                    g.DrawLine(p, ParentNodeCentre, NodeCentre);
                }
            }

            // Walks every child, expanded or not, whereas CreateNodes stops below unexpanded
            // nodes.
            foreach (TreeViewNode n in ThisNode.Children)
            {
                RenderGraph(g, n);
            }
        }

        /// <summary>
        /// Builds the draw list in pre-order, node first and then its visible subtrees, and adds
        /// each node's square to NodeHitBoxes along the way; OnPaint reverses this order for
        /// drawing and walks it as-is for the outline.
        /// </summary>
        private List<Node> CreateNodes(Graphics g, TreeViewNode ThisNode)
        {
            var res = new List<Node>();

            if (ThisNode == null)
            {
                return res;
            }

            var NodeCentre = MapUnitCoordsToControl(ThisNode.GetAnimatedLocation(AnimationProgress));
            int NodeSize = GetNodeSize(ThisNode.GetAnimatedNormalisedSize(AnimationProgress));
            // GetNodeSize returns an odd size, so the square has NodeSize / 2 pixels on each side
            // of the centre pixel; size 21 spans from centre − 10 to centre + 10.
            var NodeRec = new Rectangle(NodeCentre.X - (NodeSize / 2), NodeCentre.Y - (NodeSize / 2), NodeSize, NodeSize);

            NodeHitBoxes.Add(new Tuple<Rectangle, TreeViewNode>(NodeRec, ThisNode));

            var n = new Node();
            res.Add(n);

            n.SourceTreeNode = ThisNode;
            n.NodeRec = NodeRec;
            n.Shape = ThisNode.Shape;

            if (ActiveNode == ThisNode)
            {
                // Half-alpha fill; RenderNodeShape paints white underneath first, so the tint
                // shows over white rather than over links.
                n.BackColor = Color.FromArgb(128, ThisNode.BackColour);

                if (ThisNode.HasChildren)
                {
                    n.BorderColor = Color.Orange;
                }
                else
                {
                    n.BorderColor = Color.Red;
                }

                n.BorderThickness = 2;
            }
            else
            {
                n.BackColor = Color.FromArgb(255, ThisNode.BackColour);
                n.BorderColor = Color.Black;
                n.BorderThickness = 1;
            }

            // draw the label
            Font f = Fonts.SafeFont;
            SizeF TextSize = Size.Empty;
            bool Draw = false;

            var a = ThisNode.Label;

            switch (LabelMode)
            {
                case TreeNodeLabelMode.Show:
                    {
                        TextSize = g.MeasureString(a, this.Font);
                        f = this.Font;
                        Draw = true;
                        break;
                    }
                // The label is kept only when its measured width and height are both strictly
                // below the node size: a 30×13 px label fits a 41 px node but not a 29 px one.
                case TreeNodeLabelMode.AutoHide:
                    {
                        TextSize = g.MeasureString(a, this.Font);
                        f = this.Font;
                        Draw = (TextSize.Width < NodeSize) & (TextSize.Height < NodeSize);
                        break;
                    }
                // AutoSize and None leave Draw false, so no label is set.
                case TreeNodeLabelMode.AutoSize:
                    Draw = false;
                    break;
                case TreeNodeLabelMode.None:
                    break;
                default:
                    break;
            }

            // When nothing is drawn, Node.Label stays null, which RenderNode treats as no label.
            if (Draw)
            {
                // Centred on the node from the measurement in the control font.
                PointF TextDrawPoint = new PointF(NodeCentre.X - TextSize.Width / 2, NodeCentre.Y - TextSize.Height / 2);
                n.Label = ThisNode.Label;
                n.LabelFont = f;
                n.LabelFont = new Font(f, ThisNode.LabelFontStyle);
                n.LabelColor = ThisNode.ForeColour;
                n.LabelLocation = TextDrawPoint;
            }

            // Children stay in the list while the node is expanded, and also while
            // ExpansionChanging is set, so a collapsing subtree remains until the animation ends.
            if (ThisNode.IsExpanded | ThisNode.ExpansionChanging)
            {
                foreach (TreeViewNode node in ThisNode.Children)
                {
                    res.AddRange(CreateNodes(g, node));
                }

            }

            return res;
        }

        /// <summary>
        /// Get the pixel position of the dividing line.
        /// </summary>
        /// <returns></returns>
        private int GetDividerPosition()
        {
            return (int)(this.Height * 0.5f);
        }

        /// <summary>
        /// Get the maximum radius of the node map.
        /// </summary>
        /// <returns></returns>
        private int GetLimitingDimension()
        {
            // allow the map to operate in the bottom half of the control, with a 5% spacing around the edges
            // this will allow height and width to be limiting factors

            // allow extra space for the MaxNodeSize for all sides which will allow better separation between
            // two largest nodes that are on opposite ends of the control dimensions

            var dim = new List<int>() {
                        Width - (int)(Width * 0.05), // limit control to 5% overspill on either side
                        Height - GetDividerPosition()
                    };

            // For 800×600: min(760, 300) = 300, minus the overall maximum of 50 gives 250, and 98%
            // of that truncates to 245.
            int MaxDimension = dim.Min() - GetOverallMaxNodeSize();

            return (int)(MaxDimension * 0.98);
        }

        private int GetOverallMaxNodeSize()
        {
            var dim = new List<int>() {
                        Width,
                        Height - GetDividerPosition()
                    };

            // For 800×600: min(800, 300) / 6 = 50, by integer division.
            return dim.Min() / 6;
        }

        private void UpdateMaxNodeSize()
        {
            int MaxDimension = GetLimitingDimension();
            PreviousMaxNodeSize = CurrentMaxNodeSize;
            // The limit shrinks as the helper's greatest visible depth grows: with 245 and depth
            // 4, 4^0.8 ≈ 3.03, so 245 / 6.06 truncates to 40; depth 1 would give 122, which the
            // cap below cuts to 50.
            CurrentMaxNodeSize = (int)(MaxDimension / (Math.Pow(CustomTreeViewHelper.GreatestVisibleDepth(1, RootNode), 0.8) * 2));

            if (CurrentMaxNodeSize > GetOverallMaxNodeSize())
            {
                CurrentMaxNodeSize = GetOverallMaxNodeSize();
            }
        }

        private int GetAnimatedMaxNodeSize(double ProgressPercent)
        {
            // Equal limits skip blending; otherwise progress is clamped to 0..100 and the size
            // blends linearly, truncated: from 50 to 40 at progress 25 gives 47.5, so 47.
            if (PreviousMaxNodeSize == CurrentMaxNodeSize)
            {
                return CurrentMaxNodeSize;
            }

            if (ProgressPercent < 0)
            {
                ProgressPercent = 0;
            }

            if (ProgressPercent > 100)
            {
                ProgressPercent = 100;
            }

            double AnimationFraction = ProgressPercent / 100;

            return (int)(PreviousMaxNodeSize + ((CurrentMaxNodeSize - PreviousMaxNodeSize) * AnimationFraction));
        }

        /// <summary>
        /// Get node size in pixels.
        /// </summary>
        /// <param name="NormalisedSize">Normalised size [0..1]</param>
        /// <returns></returns>
        private int GetNodeSize(double NormalisedSize)
        {
            // convert normalised size to pixels
            // round to nearest 2 to get a single pixel in the middle of each node

            double MinSize = GetLimitingDimension() / 100;
            // MinSize comes from integer division by 100, is made odd, then raised to at least 7:
            // 245 gives 2, then 3, then 7.
            if (MinSize % 2 == 0)
            {
                MinSize++;
            }
            if (MinSize < 7)
            {
                MinSize = 7;
            }

            // The maximum follows the animated limit, so node sizes change along with the layout
            // animation.
            int MaxSize = GetAnimatedMaxNodeSize(AnimationProgress);
            if (MaxSize % 2 == 0)
            {
                MaxSize++; // make max odd so that nodes have a central pixel to draw the shape from
            }

            switch (SizeMode)
            {
                case TreeNodeSizeMode.Fixed:
                    {
                        return MaxSize;
                    }

                // Diameter proportional to NormalisedSize: with MaxSize 41 and 0.25, 10.25
                // truncates to 10 and is made odd as 11.
                case TreeNodeSizeMode.Length:
                    {
                        int Res = (int)(NormalisedSize * MaxSize);

                        if (Res < MinSize)
                        {
                            Res = (int)MinSize;
                        }

                        // Raising even results by one keeps every size odd; the minimum above is
                        // already odd.
                        if (Res % 2 == 0)
                        {
                            Res++;
                        }

                        return Res;
                    }

                // Diameter follows the square root, so drawn area is proportional to
                // NormalisedSize: 0.25 with MaxSize 41 gives 20.5, truncated to 20, made odd as
                // 21.
                case TreeNodeSizeMode.Area:
                    {
                        int Res = (int)(Math.Sqrt(NormalisedSize) * MaxSize);

                        if (Res < MinSize)
                        {
                            Res = (int)MinSize;
                        }

                        if (Res % 2 == 0)
                        {
                            Res++;
                        }

                        return Res;
                    }

                // Any other mode falls through to the plain maximum.
                default:
                    break;
            }

            return MaxSize;
        }

        private Point MapUnitCoordsToControl(PointF Location)
        {
            // considers the control as having the centre of the drawing area placed in the middle of the bottom half of the control space

            double Radius = GetLimitingDimension() / 10 * 9;

            // The origin sits one third across plus half the overall max node size, and below the
            // divider by 5% of the width plus that same half size. For 800×600: X = 266 + 25 =
            // 291, Y = 40 + 300 + 25 = 365, so unit point (1, 0) maps to (507, 365).
            double MoveX = (int)(this.Width * 0.3333) + (GetOverallMaxNodeSize() / 2) + (Location.X * Radius);
            double MoveY = (int)(this.Width * 0.05) + GetDividerPosition() + (GetOverallMaxNodeSize() / 2) + (Location.Y * Radius);

            return new Point((int)MoveX, (int)MoveY);
        }

        /// <summary>
        /// Draws one prepared Node: its shape, then any label from CreateNodes over a white box at
        /// alpha 196, grown by one pixel each side so the text stays readable over links and
        /// neighbours.
        /// </summary>
        public void RenderNode(Graphics g, Node ThisNode)
        {
            RenderNodeShape(g, ThisNode.Shape, ThisNode.NodeRec, ThisNode.BackColor, ThisNode.BorderColor, ThisNode.BorderThickness);

            // draw the label
            if (!string.IsNullOrEmpty(ThisNode.Label))
            {
                using (var b = new SolidBrush(ThisNode.LabelColor))
                {
                    var LabelRec = Rectangle.Round(new RectangleF(ThisNode.LabelLocation, g.MeasureString(ThisNode.Label, ThisNode.LabelFont)));
                    LabelRec.Inflate(1, 1);
                    using (var g1 = new SolidBrush(Color.FromArgb(196, Color.White)))
                    {
                        g.FillRectangle(g1, LabelRec);
                    }
                    g.DrawString(ThisNode.Label, ThisNode.LabelFont, b, ThisNode.LabelLocation);
                }
            }
        }

        /// <summary>
        /// Shared by graph nodes and outline icons. Each shape is filled white, then with
        /// BackColor, then outlined, so translucent colours blend over white; an unlisted shape
        /// draws nothing.
        /// </summary>
        public void RenderNodeShape(Graphics g, TreeViewNodeShape Shape, Rectangle NodeRec, Color BackColor, Color BorderColor, int BorderThickness)
        {
            // draw the node
            using (Pen p = new Pen(BorderColor, BorderThickness))
            {
                using (SolidBrush b = new SolidBrush(BackColor))
                {
                    switch (Shape)
                    {
                        case TreeViewNodeShape.Circle:
                            {
                                g.FillEllipse(Brushes.White, NodeRec);
                                g.FillEllipse(b, NodeRec);
                                g.DrawEllipse(p, NodeRec);
                                break;
                            }
                        case TreeViewNodeShape.Square:
                            {
                                g.FillRectangle(Brushes.White, NodeRec);
                                g.FillRectangle(b, NodeRec);
                                g.DrawRectangle(p, NodeRec);
                                break;
                            }
                        case TreeViewNodeShape.Diamond:
                            {
                                using (var p2 = new GraphicsPath())
                                {
                                    // The rectangle's edge midpoints, top, right, bottom and left,
                                    // plus the first point again to close the outline.
                                    var pts = new Point[5];

                                    pts[0] = new Point(NodeRec.Left + (NodeRec.Width / 2), NodeRec.Top);
                                    pts[1] = new Point(NodeRec.Right, NodeRec.Top + (NodeRec.Height / 2));
                                    pts[2] = new Point(NodeRec.Left + (NodeRec.Width / 2), NodeRec.Bottom);
                                    pts[3] = new Point(NodeRec.Left, NodeRec.Top + (NodeRec.Height / 2));
                                    pts[4] = pts[0];

                                    p2.AddLines(pts);

                                    g.FillPath(Brushes.White, p2);
                                    g.FillPath(b, p2);
                                    g.DrawPath(p, p2);
                                }

                                break;
                            }
                        default:
                            break;
                    }
                }
            }
        }

        #region context menu

        /// <summary>
        /// Expand and collapse change which nodes are visible, so they relayout and animate through
        /// UpdateGUI; the size and label options below only repaint.
        /// </summary>
        private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomTreeViewHelper.ExpandAll(this.RootNode);
            UpdateGUI();
        }

        private void collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomTreeViewHelper.CollapseAll(this.RootNode);
            UpdateGUI();
        }

        private void fixedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SizeMode = TreeNodeSizeMode.Fixed;
            this.Invalidate();
        }

        private void scaleByLengthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SizeMode = TreeNodeSizeMode.Length;
            this.Invalidate();
        }

        private void scaleByAreaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SizeMode = TreeNodeSizeMode.Area;
            this.Invalidate();
        }

        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LabelMode = TreeNodeLabelMode.None;
            this.Invalidate();
        }

        private void shideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LabelMode = TreeNodeLabelMode.Show;
            this.Invalidate();
        }

        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LabelMode = TreeNodeLabelMode.AutoHide;
            this.Invalidate();
        }

        #endregion
    }

    /// <summary>
    /// Per-paint drawing record built by CreateNodes for one TreeViewNode: resolved colours,
    /// border, shape and square bounds, plus label text, font and position when a label is drawn.
    /// </summary>
    public class Node
    {
        public TreeViewNode SourceTreeNode;
        public Rectangle NodeRec;
        public Color ForeColor;
        public Color BackColor;
        public Color BorderColor;
        public int BorderThickness;
        public TreeViewNodeShape Shape;

        public string Label;
        public Font LabelFont;
        public PointF LabelLocation;
        public Color LabelColor;

        public Node()
        {

        }
    }
}
