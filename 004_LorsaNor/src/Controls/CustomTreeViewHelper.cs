/*
 * Turns an Error and the history of errors that fed it into a tree of TreeViewNode objects, then
 * lays that tree out radially for drawing. BuildTree walks the error history depth-first and
 * styles each node from its description and size. RadialLayout, when called on the depth-0 root,
 * saves the previous positions and sizes and rescales sizes against the largest visible node. It
 * then places each visible child on a ring whose radius grows with depth, inside an angular wedge
 * sized by how many visible nodes its branch holds. The other helpers walk the tree through the
 * IsExpanded flags, so expanding or collapsing nodes and rerunning RadialLayout from the root
 * gives a new layout that TreeViewNode can animate toward.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LADRlib;
using LADRlib.MathLib;
using LADRlib.Misc;

namespace LorsaNor.Controls
{
    public static class CustomTreeViewHelper
    {
        private static int RunningIndex = 0;

        /// <summary>
        /// Starting from depth -1 makes the root depth 0, which RadialLayout uses to recognise the
        /// root. Returns null when the root itself is null, invalid or not a relative-percent
        /// error.
        /// </summary>
        public static TreeViewNode BuildTree(Error RootError)
        {
            RunningIndex = 0;
            return BuildTree(-1, null, RootError);
        }

        /// <summary>
        /// A null return tells the caller to skip this error. Children are attached only after
        /// ThisNode is fully styled.
        /// </summary>
        private static TreeViewNode BuildTree(int PreviousDepth, TreeViewNode ParentNode, Error RootError)
        {
            if (RootError == null)
                return null;

            if (RootError.IsValid() == false)
                return null;

            // Only additive errors (the relative ones ErrorMath.Combine adds in quadrature) become
            // nodes; any other child is dropped together with its whole subtree.
            if (RootError.TypeOfError != LADRlib.MathLib.ErrorType.RelativePercent)
                return null;

            TreeViewNode ThisNode = new TreeViewNode();
            // Every node starts collapsed, so a freshly built tree shows only the root until
            // something expands it.
            ThisNode.IsExpanded = false;
            int ThisDepth = PreviousDepth + 1;
            ThisNode.Depth = ThisDepth;
            // The symmetric error is the raw size; RadialLayout later divides it by the largest
            // visible size to get NormalisedSize.
            ThisNode.AbsoluteSize = RootError.SymmetricError;

            // A zero error gets red for both fill and text. Any other error starts on a mid grey
            // that the uncertainty-level branch below may replace.
            if (RootError.IsZero())
            {
                ThisNode.BackColour = Color.Red;
                ThisNode.ForeColour = Color.Red;
            }
            else
            {
                ThisNode.BackColour = Color.FromArgb(196, 196, 196);
            }

            // Descriptions naming an uncertainty level become bold squares. The tests run from U4b
            // down to U1 and the first match sets the fill, so a description matching none keeps
            // the grey or red chosen above.
            if (StringLiterals.MatchesUncertaintyLevel(RootError.Description))
            {
                ThisNode.Shape = TreeViewNodeShape.Square;
                ThisNode.LabelFontStyle = FontStyle.Bold;


                if (StringLiterals.MatchesU4b(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.Blue;
                }
                else if (StringLiterals.MatchesU4a(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.Blue;
                }
                else if (StringLiterals.MatchesU3c(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.StrawGold;
                }
                else if (StringLiterals.MatchesU3b(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.StrawGold;
                }
                else if (StringLiterals.MatchesU3a(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.HotPink;
                }
                else if (StringLiterals.MatchesU2(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.Red;
                }
                else if (StringLiterals.MatchesU1(RootError.Description))
                {
                    ThisNode.BackColour = LookAndFeel.Green;
                }
            }
            else
            {
                ThisNode.Shape = TreeViewNodeShape.Circle;
                ThisNode.LabelFontStyle = FontStyle.Regular;
            }

             // The description carries four significant figures and the on-node label two.
             ThisNode.Description = RootError.Description + " (" +  RootError.ToStringSigFigs(4) + ")";
            ThisNode.Label = RootError.ToStringSigFigs(2);
            ThisNode.Parent = ParentNode;

            // Children follow the order of the error's history. A null result (a filtered child)
            // is skipped, so Children never holds null.
            foreach(Error E in RootError.GetErrorHistoryTree())
            {
                TreeViewNode TVN = BuildTree(ThisDepth, ThisNode, E);
                if(TVN != null)
                {
                    ThisNode.Children.Add(TVN);
                }
            }
            return ThisNode;
        }

        /// <summary>
        /// Places the children of ThisNode inside the angle range Alpha to Beta, in radians as
        /// passed to Math.Cos and Math.Sin, with ring spacing Xi. Only a depth-0 node saves the
        /// previous layout, renormalises sizes and recomputes Xi; recursive calls reuse that Xi.
        /// </summary>
        public static void RadialLayout(TreeViewNode ThisNode, double Alpha, double Beta, double Xi)
        {
            if (ThisNode == null)
                return;

            if(ThisNode.Depth == 0)
            {
                // The snapshot must come before any position or size changes, so the animation
                // runs from the old layout to the new one.
                RecordLayout(ThisNode);
                NormaliseNodesInTree(LargestAbsoluteNode(0, ThisNode), ThisNode);

                ThisNode.Location = new PointF(0, 0);

                // With deepest visible depth d, Xi = 1/d puts the outermost ring at radius 1; for
                // example, d = 4 gives rings at 0.25, 0.5, 0.75 and 1.
                int d = GreatestVisibleDepth(0, ThisNode);

                // A d of 0 means only the root is visible, so the root is drawn at full size and
                // Xi keeps the value passed in.
                if (d <= 0)
                {
                    ThisNode.NormalisedSize = 1;
                }
                else
                {
                    Xi = (1 / (double)d);
                }
            }

            int dd = ThisNode.Depth + 1;
            double alpha = Alpha;
            // Children sit on ring Depth+1, so all nodes of one depth share a radius.
            double r = (dd) * Xi;
            // The node's own count is excluded so the children's shares fill the whole wedge.
            int Nn = CountVisibleLeavesOnBranch(ThisNode) - 1;

            foreach (TreeViewNode C in ThisNode.Children)
            {
                int Nc = CountVisibleLeavesOnBranch(C);

                // Each child's wedge is its share of the parent's visible count. Example: a root
                // with collapsed child A (count 1) and expanded child B holding two collapsed
                // leaves (count 3) has Nn = 4. Over 0 to 2π, A gets 0 to π/2 and is placed at π/4;
                // B gets π/2 to 2π and is placed at 5π/4.
                double beta = alpha + ((Nc / (double)Nn) * (Beta - Alpha));

                if (ThisNode.IsExpanded)
                {
                    // The child sits at the angular midpoint of its wedge on ring r.
                    C.Location = new PointF((float)(r * Math.Cos((alpha + beta) / 2)), (float)(r * Math.Sin((alpha + beta) / 2)));

                    if (C.HasChildren)
                    {
                        RadialLayout(C, alpha, beta, Xi);
                    }
                }
                else
                {
                    // Under a collapsed node the whole subtree moves onto the parent, so hidden
                    // nodes animate into it and grow back out of it when it is expanded.
                    C.Location = ThisNode.Location;
                    SetLocation(ThisNode.Location, C);
                }

                // The next sibling's wedge starts where this one ended.
                alpha = beta;
            }
        }

        /// <summary>
        /// Moves ThisNode and every descendant to one point, whatever their expansion state.
        /// </summary>
        public static void SetLocation(PointF Location, TreeViewNode ThisNode)
        {
            if (ThisNode == null)
                return;

            ThisNode.Location = Location;

            foreach (TreeViewNode C in ThisNode.Children)
            {
                SetLocation(Location, C);
            }
        }

        /// <summary>
        /// Divides every node's AbsoluteSize by the given value, hidden nodes included.
        /// </summary>
        public static void NormaliseNodesInTree(double NormalisingAbsoluteSize, TreeViewNode ThisNode)
        {
            if (ThisNode == null)
                return;

            ThisNode.NormalisedSize = ThisNode.AbsoluteSize / NormalisingAbsoluteSize;

            foreach (TreeViewNode C in ThisNode.Children)
            {
                NormaliseNodesInTree(NormalisingAbsoluteSize, C);
            }
        }

        /// <summary>
        /// Copies the current Location and NormalisedSize into the Prev fields across the whole
        /// subtree.
        /// </summary>
        public static void RecordLayout(TreeViewNode ThisNode)
        {
            if (ThisNode == null)
                return;

            ThisNode.PrevLocation = ThisNode.Location;
            ThisNode.PrevNormalisedSize = ThisNode.NormalisedSize;

            foreach (TreeViewNode C in ThisNode.Children)
            {
                RecordLayout(C);
            }
        }

        /// <summary>
        /// Counts the node itself plus every descendant reachable through expanded nodes, not only
        /// leaves. A collapsed node counts 1 whatever it holds, so an expanded node's count minus 1
        /// equals the sum of its children's counts.
        /// </summary>
        public static int CountVisibleLeavesOnBranch(TreeViewNode ParentNode)
        {
            if (ParentNode == null)
                return 0;

            int a = 1;

            if (ParentNode.IsExpanded)
            {
                foreach (TreeViewNode C in ParentNode.Children)
                {
                    a += CountVisibleLeavesOnBranch(C);
                }
            }

            return a;
        }

        /// <summary>
        /// Returns the largest Depth among nodes visible through expanded ancestors, never below
        /// CurrentDeepestDepth. A collapsed root yields its own depth, 0.
        /// </summary>
        public static int GreatestVisibleDepth(int CurrentDeepestDepth, TreeViewNode ParentNode)
        {
            if (ParentNode == null)
                return CurrentDeepestDepth;

            if (ParentNode.Depth > CurrentDeepestDepth)
            {
                CurrentDeepestDepth = ParentNode.Depth;
            }

            if (ParentNode.IsExpanded)
            {
                foreach (TreeViewNode C in ParentNode.Children)
                {
                    int d = GreatestVisibleDepth(CurrentDeepestDepth, C);
                    if (d > CurrentDeepestDepth)
                    {
                        CurrentDeepestDepth = d;
                    }
                }
            }

            return CurrentDeepestDepth;
        }

        /// <summary>
        /// Returns the largest AbsoluteSize among visible nodes, never below the starting value
        /// passed in.
        /// </summary>
        public static double LargestAbsoluteNode(double CurrentLargestNode, TreeViewNode ParentNode)
        {
            if (ParentNode == null)
                return CurrentLargestNode;

            if (ParentNode.AbsoluteSize > CurrentLargestNode)
            {
                CurrentLargestNode = ParentNode.AbsoluteSize;
            }

            if (ParentNode.IsExpanded)
            {
                foreach (TreeViewNode C in ParentNode.Children)
                {
                    double a = LargestAbsoluteNode(CurrentLargestNode, C);
                    if (a > CurrentLargestNode)
                    {
                        CurrentLargestNode = a;
                    }
                }
            }

            return CurrentLargestNode;
        }

        /// <summary>
        /// Totals AbsoluteSize over the node and its visible descendants; a collapsed node
        /// contributes only itself.
        /// </summary>
        public static double SumOfTree(TreeViewNode ParentNode)
        {
            if (ParentNode == null)
                return 0;

            double a = ParentNode.AbsoluteSize;

            if (ParentNode.IsExpanded)
            {
                foreach (TreeViewNode C in ParentNode.Children)
                {
                    a += SumOfTree(C);
                }
            }

            return a;
        }

        /// <summary>
        /// Sets IsExpanded on the node and its whole subtree. RadialLayout must be rerun to update
        /// positions.
        /// </summary>
        public static void ExpandAll(TreeViewNode ThisNode)
        {
            if (ThisNode == null)
                return;

            ThisNode.IsExpanded = true;

            foreach (TreeViewNode C in ThisNode.Children)
            {
                ExpandAll(C);
            }
        }

        /// <summary>
        /// Clears IsExpanded across the whole subtree, including the node itself.
        /// </summary>
        public static void CollapseAll(TreeViewNode ThisNode)
        {
            if (ThisNode == null)
                return;

            ThisNode.IsExpanded = false;

            foreach (TreeViewNode C in ThisNode.Children)
            {
                CollapseAll(C);
            }
        }
    }
}
