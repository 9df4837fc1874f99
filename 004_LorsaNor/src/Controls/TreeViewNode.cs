/*
 * Holds one drawable node of the error tree: its place in the hierarchy, its style, its raw and
 * normalised size, and both its current and previous layout. CustomTreeViewHelper fills these
 * fields and, before each new layout, copies Location and NormalisedSize into PrevLocation and
 * PrevNormalisedSize, so the two GetAnimated methods can move from the old layout to the new one
 * as progress runs from 0 to 100.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LADRlib.MathLib;
using LADRlib.Misc;

namespace LorsaNor.Controls
{
    public class TreeViewNode
    {
        public TreeViewNode Parent;

        public int Depth;

        public bool IsExpanded;
        public bool ExpansionChanging;

        /// <summary>
        /// AbsoluteSize is the raw error; NormalisedSize is that value divided by the largest
        /// visible node's size, so 1 marks the largest.
        /// </summary>
        public double AbsoluteSize;
        public double NormalisedSize;

        public string Label = "";
        public string Description = "";

        public Color BackColour = Color.White;
        public Color ForeColour = Color.Black;

        public TreeViewNodeShape Shape;

        public FontStyle LabelFontStyle;

        public PointF Location = PointF.Empty;
        /// <summary>
        /// Interpolates linearly between PrevLocation and Location, with progress clamped to 0–100;
        /// for example, Prev (0,0) and Location (10,20) at 25 give (2.5,5). Equal points return
        /// Location at once.
        /// </summary>
        public PointF GetAnimatedLocation(double ProgressPercent)
        {
            if (PrevLocation == Location)
                return Location;

            if (ProgressPercent < 0)
                ProgressPercent = 0;

            if (ProgressPercent > 100)
                ProgressPercent = 100;

            double dp = ProgressPercent / 100;
            double x = PrevLocation.X + (Location.X - PrevLocation.X) * dp;
            double y = PrevLocation.Y + (Location.Y - PrevLocation.Y) * dp;

            return new PointF((float)x, (float)y);
        }

        public PointF PrevLocation = PointF.Empty;

        public double PrevNormalisedSize;
        /// <summary>
        /// Uses the same clamped linear blend for size: Prev 0.5 to 1.0 at 50 gives 0.75.
        /// </summary>
        public double GetAnimatedNormalisedSize(double ProgressPercent)
        {
            if (PrevNormalisedSize == NormalisedSize)
                return NormalisedSize;

            if (ProgressPercent < 0)
                ProgressPercent = 0;

            if (ProgressPercent > 100)
                ProgressPercent = 100;

            double dp = ProgressPercent / 100;

            return (PrevNormalisedSize + ((NormalisedSize - PrevNormalisedSize) * dp));
        }

        public List<TreeViewNode> Children = new List<TreeViewNode>();

        public bool HasChildren
        {
            get
            {
                return (Children.Count > 0);
            }
        }
    }
}
