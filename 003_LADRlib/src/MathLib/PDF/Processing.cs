/*
 * Builds a discrete probability density from measured values with percentage errors, breaks such a
 * density into Gaussian components, groups those components into value ranges called populations,
 * and draws the results to a PNG. ComputePDF places one unit-area Gaussian on each value, sums
 * them over a channel grid and returns a PDF. GaussianComponents and the peak-stripping methods
 * fit curves to that PDF through Fit, which runs a Nelder-Mead search over a vector built by
 * EncodeCurves and scored by CheckFit and ComputeFit. AASPopulations and AASThresholds turn the
 * fitted curves into population ranges or into one lower/upper threshold pair, and RenderPDF plots
 * the PDF, values, curves and populations together. The class holds no static fields; the only
 * shared resource is the debug output folder, which CheckFit appends to while holding a lock on
 * the target PDF.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using MathNet.Numerics.Optimization;
using MathNet.Numerics.LinearAlgebra;

using LADRlib.Misc;
using LADRlib.Plotting;
using LADRlib.Util;

namespace LADRlib.MathLib.PDF
{
    public static class Processing
    {
        /// <summary>
        /// Draws onto a 2000x1200 white bitmap inside a frame with a 10-pixel margin, in layers:
        /// red ticks for the raw values, stacked population bars, each fitted curve, the dashed sum
        /// of the curves, the PDF itself, and a black line at value zero. Values, Curves and
        /// Populations may each be null, and that layer is then skipped; GaussianComponents calls
        /// it with only a PDF and curves. Any exception, including a failure to write Filename,
        /// gives false; true means the PNG was saved.
        /// </summary>
        public static bool RenderPDF(double[] Values, PDF ThePDF, List<GaussianFitEquation> Curves, List<Population> Populations, string Filename)
        {
            try
            {
                int width = 2000;
                int height = 1200;

                using (Bitmap bitmap = new Bitmap(width, height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;

                        g.Clear(Color.White);

                        Rectangle maprect = new Rectangle(10, 10, width - (10 * 2), height - (10 * 2));
                        g.DrawRectangle(Pens.Black, maprect);

                        ChartAxisType plottype = ChartAxisType.Linear;
                        // The y range reaches 1% above the PDF's peak, so the top of the curve
                        // stays inside the frame.
                        double ydelta = ThePDF.Curve.Max() * 1.01;

                        // The x axis runs from the PDF's smallest to its largest value; dividing
                        // by 1.0 leaves both unchanged.
                        double x0 = ThePDF.MinValue / 1.0;
                        double xspan = ThePDF.MaxValue / 1.0;
                        ChartMapper map = new ChartMapper(x0, xspan, 0, ydelta, plottype, maprect, 1.01, 0.01);

                        if (Values != null)
                        {
                            // do a gaussian parameter esitmation on the values
                            GaussianFitEquation curve = new GaussianFitEquation(new List<double>(Values));
                            // A Gaussian fitted to the raw values can be taller than the PDF, so
                            // the y range is stretched to fit whichever is higher; for example a
                            // PDF peak of 0.4 and a fitted height a of 0.5 give 0.505.
                            ydelta = Math.Max(curve.a, ThePDF.Curve.Max()) * 1.01;

                            // The mapper is rebuilt because ydelta changed; the ticks and every
                            // layer drawn after this use the new scale.
                            map = new ChartMapper(x0, xspan, 0, ydelta, plottype, maprect, 1.01, 0.01);

                            // An alpha of 64 makes each tick faint, so places where many values
                            // fall close together show up as darker bands.
                            using (Pen pen = new Pen(Color.FromArgb(64, Color.Red)))
                            {
                                for (int i = 0; i < Values.Length; i++)
                                {
                                    int px = map.MapXtoPxX(Values[i]);
                                    // Each value becomes a vertical tick filling the top half of
                                    // the frame.
                                    g.DrawLine(pen, new Point(px, maprect.Top), new Point(px, maprect.Top + (maprect.Height / 2)));
                                }
                            }
                        }

                        if (Populations != null)
                        {
                            // Each population becomes a 5-pixel bar from its lower to its upper
                            // limit; ty moves down by one bar each time, so the bars stack under
                            // the top edge in list order.
                            int thickness = 5;
                            int ty = maprect.Top;
                            for (int p = 0; p < Populations.Count; p++)
                            {
                                int left = map.MapXtoPxX(Populations[p].LowerLimit);
                                int width2 = map.MapXtoPxX(Populations[p].UpperLimit) - left;

                                Rectangle recto = new Rectangle(left, ty, width2, thickness);

                                // Population p takes colour p from ColourHelper.indexcolors, so
                                // that table needs at least as many entries as there are
                                // populations.
                                Colour tcolor = new Colour(ColourHelper.indexcolors[p]);
                                using (SolidBrush tbrush = new SolidBrush(tcolor.ToNativeObject()))
                                {
                                    g.FillRectangle(tbrush, recto);
                                }
                                ty = ty + recto.Height;
                            }
                        }

                        if (Curves != null)
                        {
                            List<Point> points2;
                            foreach (GaussianFitEquation curve in Curves)
                            {
                                // Each curve is sampled once per PDF channel and drawn as a
                                // one-pixel polyline.
                                points2 = new List<Point>();
                                for (int j = 0; j < ThePDF.N; j++)
                                {
                                    double vvv = ThePDF.MapIndexToValue(j);
                                    double res = curve.Compute(vvv);
                                    Point np = new Point(map.MapXtoPxX(vvv), map.MapYtoPxY(res));
                                    points2.Add(np);
                                }
                                using (var gp2 = new System.Drawing.Drawing2D.GraphicsPath())
                                {
                                    gp2.AddLines(points2.ToArray());
                                    // Curve colours start two entries into the colour table.
                                    // IndexOf returns the first match, so two equal curves in the
                                    // list get the same colour.
                                    Colour tcolor = new Colour(ColourHelper.indexcolors[Curves.IndexOf(curve) + 2]);
                                    using (var p2 = new Pen(Color.FromArgb(255, tcolor.ToNativeObject()), 1))
                                    {
                                        g.DrawPath(p2, gp2);
                                    }
                                }
                            }

                            // The dashed blue line is the sum of all curves at the PDF's own x
                            // positions, showing how closely the curves together match the PDF.
                            double[] ys = ComputeCurve(Curves, ThePDF.Xs);
                            List<Point> points3 = new List<Point>();
                            for (int j = 0; j < ThePDF.N; j++)
                            {
                                double vvv = ThePDF.MapIndexToValue(j);
                                Point np = new Point(map.MapXtoPxX(vvv), map.MapYtoPxY(ys[j]));
                                points3.Add(np);
                            }
                            using (var gp2 = new System.Drawing.Drawing2D.GraphicsPath())
                            {
                                gp2.AddLines(points3.ToArray());
                                using (var p2 = new Pen(Color.Blue, 1))
                                {
                                    p2.DashStyle = DashStyle.Dash;
                                    g.DrawPath(p2, gp2);
                                }
                            }
                        }

                        // The PDF is drawn last, two pixels wide, so it sits on top of the curves
                        // and their sum.
                        List<Point> points = new List<Point>();

                        for (int x = 0; x < ThePDF.N; x++)
                        {
                            double vvv = ThePDF.MapIndexToValue(x);
                            Point np = new Point(map.MapXtoPxX(vvv), map.MapYtoPxY(ThePDF.Curve[x]));
                            points.Add(np);
                        }

                        using (var gp2 = new System.Drawing.Drawing2D.GraphicsPath())
                        {
                            gp2.AddLines(points.ToArray());
                            using (var p2 = new Pen(Color.Blue, 2))
                            {
                                g.DrawPath(p2, gp2);
                            }
                        }

                        using (Pen aaapen = new Pen(Color.FromArgb(255, Color.Black)))
                        {
                            // Marks value zero on the x axis, stopping 3 pixels short of the
                            // frame's top and bottom edges.
                            int tx = map.MapXtoPxX(0.0);
                            g.DrawLine(aaapen, new Point(tx, maprect.Top + 3), new Point(tx, maprect.Bottom - 3));
                        }
                    }

                    // Saved after the Graphics object is disposed, so every drawing call has
                    // finished on the bitmap.
                    bitmap.Save(Filename, ImageFormat.Png);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a PDF from Values, with each entry of Errors a percentage of the matching value.
        /// Each finite value with a non-zero error adds a Gaussian of unit area, with sigma =
        /// |error/100 × value| and height 1/(sigma√(2π)). The sum is divided by the number of
        /// Gaussians added, so the total area stays close to one. With NumChannels &gt; 0 the grid
        /// has that many linear channels; otherwise a SymLog grid is grown until it is fine enough.
        /// Returns null for null arrays, fewer than two values or an empty grid, and throws when
        /// the array lengths differ.
        /// </summary>
        public static PDF ComputePDF(double[] Values, double[] Errors, int NumChannels)
        {
            if (Values == null) { return null; }
            if (Errors == null) { return null; }
            if (Values.Length <= 1) { return null; }
            if (Values.Length != Errors.Length) { throw new Exception("Unbalanced arrays."); }

            // Finds the non-zero value with the smallest magnitude and its absolute error. On ties
            // in magnitude the larger error is kept: values 2 and -2 with errors 10% and 20% give
            // minnonzero -2 and minnonzeroerror 0.4.
            bool allzero = true;
            double minnonzero = double.MaxValue;
            double minnonzeroerror = 0.0;
            for (int i = 0; i < Values.Length; i++)
            {
                if (Values[i] != 0.0)
                {
                    allzero = false;

                    if (Math.Abs(Values[i]) <= Math.Abs(minnonzero))
                    {
                        // A strictly smaller magnitude starts the tie group again, so an error
                        // from a larger value cannot carry over.
                        if (Math.Abs(Values[i]) < Math.Abs(minnonzero)) { minnonzeroerror = 0.0; }
                        minnonzero = Values[i];
                        double myerr = 1.0 * Math.Abs(Errors[i] / 100.0 * Values[i]);
                        if (myerr > minnonzeroerror)
                        {
                            minnonzeroerror = myerr;
                        }
                    }
                }
            }

            // With all values zero, or no usable error at the smallest value, a fallback width of
            // √(1/N) is used; for 4 values that is 0.5.
            if (allzero | minnonzeroerror == 0.0 | double.IsNaN(minnonzeroerror) | double.IsInfinity(minnonzeroerror))
            {
                minnonzeroerror = Math.Sqrt(1.0/Values.Length);
            }

            double summation = 0.0;
            double min = double.MaxValue;
            double max = double.MinValue;
            // maxp starts with position double.MaxValue, so the first curve replaces it, and it
            // ends as the curve whose position is closest to zero. minp starts at position 0 and
            // ends as the curve farthest from zero. Both are used only to size the automatic grid.
            GaussianFitEquation maxp = new GaussianFitEquation(1.0, double.MaxValue, 0.0, 0.0);
            GaussianFitEquation minp = new GaussianFitEquation(1.0, 0.0, 0.0, 0.0);
            List<GaussianFitEquation> parms2 = new List<GaussianFitEquation>();
            for (int i = 0; i < Values.Length; i++)
            {
                double tv = Values[i];
                if (double.IsNaN(tv) | double.IsInfinity(tv)) { continue; }

                double stderror1 = 0.0;
                // A zero value would get a zero percentage width, and a non-finite error gives no
                // width, so both use the fallback error from the smallest non-zero value.
                if (tv == 0.0 | double.IsNaN(Errors[i]) | double.IsInfinity(Errors[i]))
                {
                    stderror1 = minnonzeroerror;
                }
                else
                {
                    stderror1 = Math.Abs(Errors[i] / 100.0 * tv);
                }
                // A non-zero value with a 0% error adds no curve and is not counted in summation.
                if (stderror1 == 0.0) { continue; }

                // The height 1/(σ√(2π)) gives unit area; for example σ = 0.5 gives a height of
                // about 0.798.
                GaussianFitEquation tp = new GaussianFitEquation(1.0 / (stderror1 * Math.Sqrt(2.0 * Math.PI)), tv, stderror1, 0.0);

                parms2.Add(tp);

                if (Math.Abs(tp.b) < Math.Abs(maxp.b))
                {
                    maxp = tp;
                }
                if (Math.Abs(tp.b) > Math.Abs(minp.b))
                {
                    minp = tp;
                }

                // The grid range covers ±3σ around every value that adds a curve; value 10 with σ
                // = 1 reaches from 7 to 13.
                double mmmin = tv - (3.0 * stderror1);
                if (mmmin < min)
                {
                    min = mmmin;
                }
                double mmmax = tv + (3.0 * stderror1);
                if (mmmax > max)
                {
                    max = mmmax;
                }

                // Counts the curves actually added; the summed curve is divided by this count
                // later.
                summation += 1.0;
            }

            // generate the PDF

            Dictionary<Statistic, double> stats = ValueStats.SinglePassStats(new List<double>(Values) { max, min }, new List<Statistic>() { Statistic.Min, Statistic.Max, Statistic.ClosestToZero });
            ChartMapper yy_cmap = null;

            if (NumChannels <= 0)
            {
                #region Determine Number of Channels
                int NumPixels = 100;
                // For any non-zero closest-to-zero value z this is |z/(0.9z)| = 1/0.9 ≈ 1.111.
                double ratio = Math.Abs(stats[Statistic.ClosestToZero]/(stats[Statistic.ClosestToZero] * 0.9));
                // A one-column mapper whose NumPixels rows span min to max on a SymLog axis; each
                // row becomes one PDF channel.
                yy_cmap = new ChartMapper(0.0, 1.0, min, max, ChartAxisType.SymLog, new Rectangle(0, 0, 1, NumPixels), ratio, stats[Statistic.ClosestToZero]);
                // Spacing of the grid at the curve nearest zero: the distance to the next row up,
                // or to the row below when this curve sits in the top row.
                int px = yy_cmap.MapYtoPxY_NoFlip(maxp.b);
                double pxm = 0.0;
                if (px < NumPixels-1)
                {
                    pxm = yy_cmap.MapPxYtoY_NoFlip(px + 1) - maxp.b;
                }
                else if(px > 0)
                {
                    pxm = maxp.b - yy_cmap.MapPxYtoY_NoFlip(px - 1);
                }
                // The same spacing measured at the curve farthest from zero.
                int px2 = yy_cmap.MapYtoPxY_NoFlip(minp.b);
                double pxm2 = 0.0;
                if (px2 < NumPixels-1)
                {
                    pxm2 = yy_cmap.MapPxYtoY_NoFlip(px2 + 1) - minp.b;
                }
                else if (px2 > 0)
                {
                    pxm2 = minp.b - yy_cmap.MapPxYtoY_NoFlip(px2 - 1);
                }
                // Adds 50 rows at a time until the grid spacing at both reference curves is no
                // more than a tenth of their sigma; a sigma of 0.2 needs spacing of at most 0.02.
                // The break comes before a new mapper is built, so the grid never has more than
                // 5000 rows.
                while (pxm > (maxp.c * 0.1) | pxm2 > (minp.c * 0.1))
                {
                    NumPixels += 50;
                    if(NumPixels > 5000) { break; }
                    yy_cmap = new ChartMapper(0.0, 1.0, min, max, ChartAxisType.SymLog, new Rectangle(0, 0, 1, NumPixels), ratio, stats[Statistic.ClosestToZero]);
                    px = yy_cmap.MapYtoPxY_NoFlip(maxp.b);
                    pxm = 0.0;
                    if (px < NumPixels-1)
                    {
                        pxm = yy_cmap.MapPxYtoY_NoFlip(px + 1) - maxp.b;
                    }
                    else if (px > 0)
                    {
                        pxm = maxp.b - yy_cmap.MapPxYtoY_NoFlip(px - 1);
                    }
                    px2 = yy_cmap.MapYtoPxY_NoFlip(minp.b);
                    pxm2 = 0.0;
                    if (px2 < NumPixels-1)
                    {
                        pxm2 = yy_cmap.MapPxYtoY_NoFlip(px2 + 1) - minp.b;
                    }
                    else if (px2 > 0)
                    {
                        pxm2 = minp.b - yy_cmap.MapPxYtoY_NoFlip(px2 - 1);
                    }
                }
                #endregion
            }
            else
            {
                // create a uniform delta with one value for each channel, this way channel resolution is established consistently,
                // and it will be up to the decomposition to accurately reproduce the original distribution
                yy_cmap = new ChartMapper(0.0, 1.0, min, max, ChartAxisType.Linear, new Rectangle(0, 0, 1, NumChannels), 1.0, 1.0);
            }

            // One grid value per mapper row; ys[i] is the value at which channel i is evaluated.
            double[] ys = new double[yy_cmap.ChartBounds.Height];
            for (int i = 0; i < ys.Length; i++)
            {
                double ty = yy_cmap.MapPxYtoY_NoFlip(i);
                ys[i] = ty;
            }

            if (ys.Length == 0) { return null; }
            // Sum of every unit-area curve at each grid value, before normalising.
            double[] curves = ComputeCurve(parms2, ys);

            double maxv = 0.0;
            double maxx = 0.0;
            for (int j = 0; j < curves.Length; j++)
            {
                // Dividing by the curve count makes this an average density. The peak search keeps
                // the first channel with the highest value, and it only records strictly positive
                // values.
                curves[j] = curves[j] / summation;
                if (curves[j] > maxv)
                {
                    maxv = curves[j];
                    maxx = ys[j];
                }
            }

            // The PDF keeps the density, its grid values and the mapper, and the most likely value
            // and its density are stored with it.
            PDF result = new PDF(curves, ys, yy_cmap);
            result.SetMostLikelyProperties(maxx, maxv);

            return result;
        }

        // A population is a set of curves which share a common normal range
        public enum PopMembership
        {
            /// <summary>
            /// Neither and Both count as no membership change in PopulationsIntermixed; only PopA
            /// and PopB are compared.
            /// </summary>
            Neither,
            Both,
            PopA,
            PopB
        }
        /// <summary>
        /// A value range [LowerLimit, UpperLimit] that covers the ranges of its source curves at a
        /// given multiplier, with a cached total area. Populations sort by midpoint.
        /// </summary>
        public class Population : IComparable
        {
            public double LowerLimit;
            public double UpperLimit;
            public List<GaussianFitEquation> SourceCurves;
            /// <summary>
            /// NaN means not yet computed. The first read of Area caches the sum, so later changes
            /// to SourceCurves are not reflected, and moving the limits never changes Area.
            /// </summary>
            private double _Area = double.NaN;
            public double Area
            {
                get
                {
                    if (!double.IsNaN(_Area))
                    {
                        return _Area;
                    }
                    // With no source curves the area is zero.
                    double sum = 0.0;
                    if (SourceCurves != null)
                    {
                        foreach (GaussianFitEquation gau in SourceCurves)
                        {
                            sum += gau.Area;
                        }
                    }
                    _Area = sum;
                    return _Area;
                }
            }
            public double MidPoint 
            { 
                get 
                { 
                    return this.LowerLimit + ((this.UpperLimit - this.LowerLimit) / 2.0); 
                } 
            }
            public double Span
            {
                get
                {
                    return this.UpperLimit - this.LowerLimit;
                }
            }
            /// <summary>
            /// Spans the lowest lower limit to the highest upper limit of the curves' ranges at
            /// Multiplier; ranges [1,3] and [2,6] give [1,6]. A null or empty list leaves both
            /// limits at 0.
            /// </summary>
            public Population(List<GaussianFitEquation> _SourceCurves, double Multiplier)
            {
                if(_SourceCurves == null) { return; }
                // Copied, so later changes to the caller's list do not change this population.
                this.SourceCurves = new List<GaussianFitEquation>(_SourceCurves);
                if(this.SourceCurves.Count <= 0) { return; }
                List<double> vs = new List<double>();
                foreach (GaussianFitEquation gfe in this.SourceCurves)
                {
                    PopulationRange range = gfe.GetRange(Multiplier);
                    vs.Add(range.LowerLimit);
                    vs.Add(range.UpperLimit);
                }
                this.LowerLimit = vs.Min();
                this.UpperLimit = vs.Max();
                this.AutoSwap();
            }
            /// <summary>
            /// Puts the limits back in order when code assigns them directly and leaves Lower above
            /// Upper.
            /// </summary>
            public void AutoSwap()
            {
                if (this.LowerLimit > this.UpperLimit)
                {
                    double temp = this.UpperLimit;
                    this.UpperLimit = this.LowerLimit;
                    this.LowerLimit = temp;
                }
            }
            /// <summary>
            /// Valid only when both limits are finite; MemberOf, Overlaps and Encloses all return
            /// false for an invalid population.
            /// </summary>
            public bool IsValid()
            {
                if (double.IsNaN(LowerLimit) | double.IsInfinity(LowerLimit)) { return false; }
                if (double.IsNaN(UpperLimit) | double.IsInfinity(UpperLimit)) { return false; }
                return true;
            }
            /// <summary>
            /// IncludeUpper chooses a closed or half-open upper bound, so a value on a boundary
            /// shared by two neighbouring populations is counted only by the population whose bound
            /// is closed.
            /// </summary>
            public bool MemberOf(double Value, bool IncludeUpper)
            {
                if(!this.IsValid()) { return false; }
                if (double.IsNaN(Value) | double.IsInfinity(Value)) { return false; }
                bool result = false;
                if (IncludeUpper) { result = (Value >= this.LowerLimit) && (Value <= this.UpperLimit); }
                else              { result = (Value >= this.LowerLimit) && (Value < this.UpperLimit); }
                return result;
            }
            /// <summary>
            /// The population with the lower midpoint must end strictly after the other begins.
            /// Ranges that only touch, such as [0,5] and [5,9], do not overlap, and this is what
            /// lets the overlap-removal loop in AASPopulations stop.
            /// </summary>
            public bool Overlaps(Population Other)
            {
                if(Other == null) { return false; }
                if(!this.IsValid() | !Other.IsValid()) { return false; }
                if (this.MidPoint < Other.MidPoint)
                {
                    return Other.LowerLimit < this.UpperLimit;
                }
                else
                {
                    return this.LowerLimit < Other.UpperLimit;
                }
            }
            /// <summary>
            /// Both bounds are inclusive, so two populations with equal limits each enclose the
            /// other.
            /// </summary>
            public bool Encloses(Population Other)
            {
                if(Other == null) { return false; }
                if(!this.IsValid() | !Other.IsValid()) { return false; }
                return (Other.UpperLimit <= this.UpperLimit) && (Other.LowerLimit >= this.LowerLimit);
            }

            /// <summary>
            /// Null or a non-Population object compares as -1; otherwise ordering is by midpoint
            /// alone.
            /// </summary>
            public int CompareTo(object obj)
            {
                if(obj == null) { return -1; }
                if (!(obj is Population)) { return -1; }

                Population other = (Population)obj;
                return this.MidPoint.CompareTo(other.MidPoint);
            }
        }
        /// <summary>
        /// Walks the values in order, classifies each by membership, and counts direct switches
        /// between A-only and B-only. Values in both populations or in neither leave the last state
        /// unchanged, so A, neither, B counts as one switch. Returns true only for more than 10
        /// switches.
        /// </summary>
        private static bool PopulationsIntermixed(double[] Values, double[] Uncertainty, Population PopA, Population PopB)
        {
            int count = 0;
            PopMembership laststate = PopMembership.Neither;
            bool isstart = false;

            // The population with the higher upper limit gets the closed upper bound, so a value
            // on the top edge still counts for it.
            bool PopAUpper = PopA.UpperLimit > PopB.UpperLimit;
            bool PopBUpper = PopB.UpperLimit > PopA.UpperLimit;
            for (int i = 0; i < Values.Length; i++)
            {
                PopMembership res = PopMembership.Neither;
                bool isa = PopA.MemberOf(Values[i], PopAUpper);
                bool isb = PopB.MemberOf(Values[i], PopBUpper);
                if (isa & isb) { res = PopMembership.Both; }
                else if (isa) { res = PopMembership.PopA; }
                else if (isb) { res = PopMembership.PopB; }

                if (isstart && (res == PopMembership.PopA | res == PopMembership.PopB))
                {
                    laststate = res;
                    isstart = false;
                    continue;
                }

                if (laststate == PopMembership.PopA & res == PopMembership.PopB |
                    laststate == PopMembership.PopB & res == PopMembership.PopA)
                {
                    count++;
                }
                if(res == PopMembership.PopA | res == PopMembership.PopB)  { laststate = res; };
            }
            return count > 10;
        }
        /// <summary>
        /// Groups fitted curves into populations whose ranges do not overlap. Curves is sorted and
        /// trimmed in place, so the caller's list is changed. First, curves that capture too few
        /// values are dropped. Curves next to each other in sort order are then grouped by mutual
        /// overlap, populations enclosed by larger ones are removed, and overlapping neighbours are
        /// split at an area-weighted point. Returns false only for a null or empty Curves; Values
        /// must not be null.
        /// </summary>
        public static bool AASPopulations(PDF TargetPDF, List<GaussianFitEquation> Curves, double[] Values, double[] Uncertainty, double Multiplier, out List<Population> Populations)
        {
            Populations = new List<Population>();

            if (Curves == null || Curves.Count <= 0) { return false; }
            Curves.Sort();

            // At least 2% of the values, rounded, with a minimum of 1; 120 values give 2 and 25
            // values give 1.
            int MinPopulationLimit = Convert.ToInt32(Values.Length * 0.02);
            if(MinPopulationLimit < 1) { MinPopulationLimit = 1; }

            // The tallest curve is found before any removal and is exempt from it, so at least one
            // curve always remains.
            GaussianFitEquation biggest = GaussianFit.GetTallest(Curves);

            #region Eliminate Curves with No Sample
            // Runs backwards so RemoveAt does not shift curves not yet checked. The last curve in
            // sort order uses a closed upper bound, and counting stops as soon as the limit is
            // reached.
            for (int i = Curves.Count - 1; i >= 0; i--)
            {
                Population popi = new Population(new List<GaussianFitEquation>() { Curves[i] }, Multiplier);

                int count = 0;
                for (int vi = 0; vi < Values.Length; vi++)
                {
                    if (popi.MemberOf(Values[vi], i == Curves.Count - 1))
                    {
                        count++;
                        if (count >= MinPopulationLimit) { break; }
                    }
                }

                if (count < MinPopulationLimit)
                {
                    if (biggest == Curves[i]) { continue; }
                    Curves.RemoveAt(i);
                }
            }
            #endregion

            // We need a list of all bell curves which 'overlap' with Multiplier * Width in bell curve X
            
            // Create a list of lists. Each 'member' of the main list contains a list of all bell curves which overlap horizontally
            List<List<GaussianFitEquation>> OverlapLists = new List<List<GaussianFitEquation>>();
            List<GaussianFitEquation> newlist = new List<GaussianFitEquation>();
            // Fraction of the current group that a new curve must overlap; it gets smaller as
            // Multiplier grows, so wider ranges need fewer overlapping members to join.
            double pNormalOverlap = 1.0;
            if (Multiplier < 0.5) { pNormalOverlap = 0.6171; }
            else if (Multiplier < 1.0) { pNormalOverlap = 0.3173; }
            else if (Multiplier < 1.5) { pNormalOverlap = 0.13360000000000005; }
            else if (Multiplier < 2.0) { pNormalOverlap = 0.045499999999999985; }
            else if (Multiplier < 3.0) { pNormalOverlap = 0.0027000000000000357; }
            else { pNormalOverlap = 9.999999999998899e-05; }
            // Walks the sorted curves, adding each to the current group or starting a new one, so
            // every group is a run of neighbouring curves. newlist is empty only for the first
            // curve.
            for (int i = 0; i < Curves.Count; i++)
            {
                if (newlist.Count <= 0)
                {
                    newlist.Add(Curves[i]);
                    OverlapLists.Add(newlist);
                    continue;
                }

                int overlaps = 0;
                foreach (GaussianFitEquation li in newlist)
                {
                    if (GaussianFit.Overlap(Curves[i], li, Multiplier))
                    {
                        overlaps++;
                    }
                }

                // With 10 curves in the group and Multiplier 1.2, this is ceil(10 × 0.1336) = 2
                // overlaps; it is never less than 1.
                int thereshold = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(newlist.Count) * pNormalOverlap));
                if (thereshold < 1) { thereshold = 1; }

                if (overlaps >= thereshold)
                {
                    newlist.Add(Curves[i]);
                }
                else
                {
                    newlist = new List<GaussianFitEquation>();
                    newlist.Add(Curves[i]);
                    OverlapLists.Add(newlist);
                }
            }

            foreach (List<GaussianFitEquation> gflist in OverlapLists)
            {
                Populations.Add(new Population(gflist, Multiplier));
            }
            Populations.Sort();

            List<Population> toremove = new List<Population>();
            int change = 1;
            // While more than two populations remain and the last pass removed something, the
            // smaller-area member of each enclosing pair is removed. With equal areas the later
            // one in sort order goes. Once only two are left, an enclosed population is kept.
            while (change > 0 & Populations.Count > 2)
            {
                toremove = new List<Population>();
                for (int i = 0; i < Populations.Count; i++)
                {
                    for (int j = i + 1; j < Populations.Count; j++)
                    {
                        Population pop1 = Populations[i];
                        Population pop2 = Populations[j];

                        if (pop1.Encloses(pop2) | pop2.Encloses(pop1))
                        {
                            if (pop1.Area < pop2.Area)
                            {
                                if (!toremove.Contains(pop1))
                                {
                                    toremove.Add(pop1);
                                }
                            }
                            else
                            {
                                if (!toremove.Contains(pop2))
                                {
                                    toremove.Add(pop2);
                                }
                            }
                        }
                    }
                }
                foreach (Population ptr in toremove)
                {
                    Populations.Remove(ptr);
                }
                change = toremove.Count;
            }

            Populations.Sort();

            #region Eliminate Overlap of Populations 
            // For each overlapping pair of neighbours, the shared boundary is moved to an
            // area-weighted point inside the overlap. Example: [0,10] with area 3 and [8,20] with
            // area 1 give an overlap of 2, a fraction of 0.75 and a boundary of 9.5. Afterwards
            // the two only touch, so Overlaps is false, and passes repeat until nothing changes.
            change = 1;
            while (change > 0)
            {
                change = 0;
                for (int i = 0; i < Populations.Count-1; i++)
                {
                    Population popi = Populations[i];
                    Population popinext = Populations[i+1];

                    if (popi.Overlaps(popinext))
                    {
                        double overlap = popi.UpperLimit - popinext.LowerLimit;
                        double CenterPointFraction = popi.Area / (popi.Area + popinext.Area);
                        double CenterPoint = popinext.LowerLimit + (CenterPointFraction * overlap);
                        popi.UpperLimit = CenterPoint;
                        popinext.LowerLimit = CenterPoint;
                        change++;
                    }
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Gives one range around the dominant group of curves as LowerThreshold and
        /// UpperThreshold. A single curve gives b ± |c|·Multiplier; b = 10, c = 1.5 and Multiplier
        /// 2 give [7,13]. Returns false for no curves, or for five or more rival curves, and the
        /// thresholds then stay at double.MinValue and double.MaxValue.
        /// </summary>
        public static bool AASThresholds(List<GaussianFitEquation> Curves, out double LowerThreshold, out double UpperThreshold, double Multiplier)
        {
            LowerThreshold = double.MinValue;
            UpperThreshold = double.MaxValue;

            if (Curves == null || Curves.Count <= 0) { return false; }

            if (Curves.Count == 1)
            {
                GaussianFitEquation maingfe = Curves[0];
                UpperThreshold = maingfe.b + (Math.Abs(maingfe.c) * Multiplier);
                LowerThreshold = maingfe.b - (Math.Abs(maingfe.c) * Multiplier);
            }
            else
            {
                // Much Easier to do the tests when the main curve is separated
                GaussianFitEquation mainone = GaussianFit.GetTallest(Curves);

                // does it cross any others?
                List<GaussianFitEquation> others = GaussianFit.GetListWithout(Curves, mainone);
                List<GaussianFitEquation> overlappers = new List<GaussianFitEquation>();
                foreach (GaussianFitEquation gfe in others)
                {
                    // A curve is a rival when it is taller than half the tallest curve; only
                    // height decides this, not position.
                    if (gfe.a > (mainone.a * 0.5))
                    {
                        overlappers.Add(gfe);
                    }
                }

                if (overlappers.Count <= 0)
                {
                    UpperThreshold = mainone.b + (Math.Abs(mainone.c) * Multiplier);
                    LowerThreshold = mainone.b - (Math.Abs(mainone.c) * Multiplier);
                }
                else
                {
                    if (overlappers.Count >= 5) { return false; }

                    overlappers.Add(mainone);
                    overlappers.Sort();

                    // The lower threshold always comes from the first curve in sort order. The
                    // upper threshold comes from the first curve that does not overlap the next
                    // one, or from the last curve when every neighbouring pair overlaps.
                    LowerThreshold = overlappers[0].b - (Math.Abs(overlappers[0].c) * Multiplier);
                    for (int i = 0; i < overlappers.Count - 1; i++)
                    {
                        GaussianFitEquation tgfei = overlappers[i];
                        GaussianFitEquation tgfeiplus = overlappers[i + 1];

                        if (!GaussianFit.Overlap(tgfei, tgfeiplus, Multiplier))
                        {
                            UpperThreshold = tgfei.b + (Math.Abs(tgfei.c) * Multiplier);
                            break;
                        }
                        else
                        {
                            if (i >= overlappers.Count - 2)
                            {
                                UpperThreshold = tgfeiplus.b + (Math.Abs(tgfeiplus.c) * Multiplier);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Splits the PDF at its local minima and fits one Gaussian to each segment, starting at
        /// the segment's most likely value and height. With several segments both width and
        /// position are fitted; with one segment only the width is, so the curve stays centred on
        /// the peak. Height is never fitted. A segment adds a curve only when the fit returns
        /// exactly one.
        /// </summary>
        public static List<GaussianFitEquation> GaussianComponents(PDF ThePDF, bool DumpDebug)
        {
            List <GaussianFitEquation> Components = new List<GaussianFitEquation>();

            List<PopulationRange> PDFSegments = new List<PopulationRange>();
            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.GetMinima");
            List<double> minima = ThePDF.GetMinima();
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.GetMinima");
            double thelower = ThePDF.MinValue;
            foreach (double min in minima)
            {
                PopulationRange range = new PopulationRange(thelower, min);
                PDFSegments.Add(range);
                thelower = min;
            }
            // The last segment runs from the last minimum to the PDF's upper end, so there is
            // always at least one segment.
            PDFSegments.Add(new PopulationRange(thelower, ThePDF.MaxValue));

            if (PDFSegments.Count <= 0) { return Components; }

            int fit_pdfsegmentNum = 0;
            foreach (PopulationRange PopRange in PDFSegments)
            {
                PDF segmentedPDF = ThePDF.Segment(PopRange.LowerLimit, PopRange.UpperLimit);

                // A starting sigma of a quarter of the segment width makes ±2σ as wide as the
                // segment; a segment of [2,6] starts at σ = 1.
                double initialsigma = PopRange.Width / 4.0;
                List<GaussianFitEquation> curves2 = new List<GaussianFitEquation>() { new GaussianFitEquation(segmentedPDF.MostLikelyValueProbability, segmentedPDF.MostLikelyValue, initialsigma, 0.0) };

                BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit");
                List<GaussianFitEquation> TheseComponents = new List<GaussianFitEquation>();
                if (PDFSegments.Count > 1)
                {
                    // A perturbation of 0.5 gives a starting simplex step of 0.5% of each
                    // parameter; σ = 1 gives a step of 0.005.
                    TheseComponents = Fit(curves2, segmentedPDF, new List<VectorEncodeProperty>() {
                                                                                        VectorEncodeProperty.Width,
                                                                                        VectorEncodeProperty.Position
                                                                                    },
                                                                                    false,
                                                                                    DumpDebug,
                                                                                    0.5);
                }
                else if (PDFSegments.Count == 1)
                {
                    TheseComponents = Fit(curves2, segmentedPDF, new List<VectorEncodeProperty>() {
                                                                                        VectorEncodeProperty.Width
                                                                                    },
                                                                                    false,
                                                                                    DumpDebug,
                                                                                    0.5);
                }
                BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit");
                if (DumpDebug)
                {
                    // One image per segment, numbered in segment order, written to the current
                    // debug folder.
                    string fileResult = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "fit_pdfsegment_" + fit_pdfsegmentNum.ToString() + ".png");
                    RenderPDF(null, segmentedPDF, TheseComponents, null, fileResult);
                }
                fit_pdfsegmentNum++;

                if (TheseComponents == null || TheseComponents.Count != 1) { continue; }
                Components.Add(TheseComponents[0]);
            }

            return Components;
        }

        /// <summary>
        /// Public entry that leaves peak stripping to FitMultipleGaussianCurves.
        /// </summary>
        public static List<GaussianFitEquation> PeakStripPDF(PDF ThePDF, int MaxNumber, bool DumpDebug)
        {
            return FitMultipleGaussianCurves(ThePDF, MaxNumber, DumpDebug);
        }

        public static List<GaussianFitEquation> FitMultipleGaussianCurves(PDF ThePDF, int MaxNumber, bool DumpDebug)
        {
            List<GaussianFitEquation> peakstripped = PeakStripMultipleGaussianCurves(ThePDF, MaxNumber, DumpDebug);
            return peakstripped;
        }

        /// <summary>
        /// Recursive peak stripping. It fits a Gaussian to the highest point, subtracts it, and
        /// repeats on the remainder. It stops when the budget RemainingMaxNumber is used up, when
        /// the remaining area is below 0.05, or when a fit returns no curve. Curves come back in
        /// the order they were found, tallest remaining peak first.
        /// </summary>
        private static List<GaussianFitEquation> PeakStripMultipleGaussianCurves(PDF ThePDF, int RemainingMaxNumber, bool DumpDebug)
        {
            if (RemainingMaxNumber <= 0) { return new List<GaussianFitEquation>(); }
            if (ThePDF.Area < 0.05) { return new List<GaussianFitEquation>(); }

            double highest = 0.0;
            int highesti = 0;
            double highestx = 0.0;
            for (int i = 0; i < ThePDF.N; i++)
            {
                if (ThePDF.Curve[i] > highest)
                {
                    highest = ThePDF.Curve[i];
                    highesti = i;
                    highestx = ThePDF.Xs[i];
                }
            }

            // The starting width is the distance from the peak to where the curve first drops
            // below 80% of its height, taken on each side. Example: a peak of 0.5 at x = 3 that
            // drops below 0.4 at 3.6 and at 2.5 gives widths 0.6 and 0.5, and the smaller one,
            // 0.5, is used.
            double eightypercent = highest * 0.8;
            double rightwidth = 0.0;
            for (int i = highesti+1; i < ThePDF.N; i++)
            {
                if (ThePDF.Curve[i] < eightypercent)
                {
                    rightwidth = ThePDF.Xs[i] - highestx;
                    break;
                }
            }
            double leftwidth = 0.0;
            for (int i = highesti-1; i >= 0; i--)
            {
                if (ThePDF.Curve[i] < eightypercent)
                {
                    leftwidth = highestx - ThePDF.Xs[i];
                    break;
                }
            }

            double mindiff = Math.Min(rightwidth, leftwidth);
            // When either side never drops below 80%, that width stays zero, and a quarter of the
            // PDF's value range is used instead.
            if(mindiff <= 0.0) { mindiff = ThePDF.ValueRange / 4.0; }

            GaussianFitEquation curve1 = new GaussianFitEquation(highest, highestx, mindiff, 0.0);
            // Only the width is fitted, starting with a 5% step. FitUnderCurve makes overshooting
            // the PDF cost ten times more, which keeps the curve under the data.
            List<GaussianFitEquation> bestcurve = Fit(new List<GaussianFitEquation> { curve1 }, ThePDF, new List<VectorEncodeProperty>() {
                                                                                                                    VectorEncodeProperty.Width
                                                                                                                },
                                                                                                                true, DumpDebug, 5);

            double[] curall = ComputeCurve(bestcurve, ThePDF.Xs);
            double[] nextcur = new double[ThePDF.N];
            for (int i = 0; i < ThePDF.N; i++)
            {
                // The remainder is the PDF minus the fitted curve, clamped at zero, so the next
                // pass never sees negative density.
                nextcur[i] = ThePDF.Curve[i] - curall[i];
                if (nextcur[i] < 0.0) { nextcur[i] = 0.0; }
            }
            PDF nextPDF = new PDF(nextcur, ThePDF.Xs, ThePDF.CM);

            // The budget falls by the number of curves actually kept; if the fit kept none,
            // stripping stops here.
            if (bestcurve.Count <= 0) { return bestcurve; }
            List<GaussianFitEquation> recursion = PeakStripMultipleGaussianCurves(nextPDF, RemainingMaxNumber - bestcurve.Count, DumpDebug);

            bestcurve.AddRange(recursion);

            return bestcurve;
        }

        // for minimum cost to fit to the PDF
        private static List<GaussianFitEquation> Fit(List<GaussianFitEquation> CurrentBestFit, PDF TargetPDF, List<VectorEncodeProperty> PropertiesToFit, bool FitUnderCurve, bool DumpDebug, double PerturbationPercent)
        {
            // Encodes the chosen properties of each curve into one vector and minimises the
            // CheckFit cost with a Nelder-Mead simplex, using a tolerance of 0.001 and at most
            // 1000 iterations. The result is decoded against CurrentBestFit, so properties that
            // were not fitted keep their starting values. Any exception from the minimiser or from
            // decoding gives an empty list.
            double FitTolerance = 0.001;
            // EncodeCurves throws on an empty list, so an empty input is returned as it is.
            if(CurrentBestFit.Count <= 0) { return CurrentBestFit; }
            Vector<double> initial = EncodeCurves(CurrentBestFit, PropertiesToFit);
            // The starting simplex step for each parameter is PerturbationPercent percent of its
            // starting value; width 2 at 0.5% gives 0.01. A parameter that starts at zero gets a
            // zero step.
            Vector<double> pState = initial.Multiply(PerturbationPercent / 100);
            IObjectiveFunction func = ObjectiveFunction.Value(delegate (Vector<double> v) { return CheckFit(v, CurrentBestFit, TargetPDF, PropertiesToFit, FitUnderCurve, DumpDebug); });
            try
            {
                BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum");
                MinimizationResult nr = NelderMeadSimplex.Minimum(func, initial, pState, FitTolerance, 1000);
                BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum");
                List<GaussianFitEquation> fits = DecodeCurves(nr.MinimizingPoint, CurrentBestFit, PropertiesToFit);
                for (int f = fits.Count - 1; f >= 0; f--)
                {
                    // DecodeCurves already makes heights non-negative, so this drops only curves
                    // whose height is exactly zero.
                    if (fits[f].a <= 0.0)
                    {
                        fits.RemoveAt(f);
                    }
                }
                return fits;
            }
            catch
            {
                return new List<GaussianFitEquation>();
            }
        }
        
        /// <summary>
        /// Maps to the curve fields a, b, c and d. Within a vector block the fields always appear
        /// in this order, whatever order the property list has.
        /// </summary>
        public enum VectorEncodeProperty
        {
            Height,
            Position,
            Width,
            Offset
        }
        /// <summary>
        /// Cost of one simplex point: the decoded curves scored by ComputeFit. With DumpDebug,
        /// every call appends the first candidate's a, b, c and its cost to a CSV file named after
        /// the PDF range and the starting curve.
        /// </summary>
        private static double CheckFit(Vector<double> point, List<GaussianFitEquation> BaseCurves, PDF TargetPDF, List<VectorEncodeProperty> PropertiesToFit, bool FitUnderCurve, bool DumpDebug)
        {
            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.DecodeCurves");
            List<GaussianFitEquation> Candidate = DecodeCurves(point, BaseCurves, PropertiesToFit);
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.DecodeCurves");
            double fit = ComputeFit(Candidate, TargetPDF, FitUnderCurve);

            if (DumpDebug)
            {
                // The minimiser may call this from several places at once for the same PDF, so
                // appends to the shared file are done while holding a lock on it.
                lock (TargetPDF)
                {
                    string fileResult = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "fit_" + TargetPDF.MinValue.ToString("F5") + "-" + TargetPDF.MaxValue.ToString("F5") + "_" + BaseCurves[0].a.ToString("F5") + "_" + BaseCurves[0].b.ToString("F5") + "_" + BaseCurves[0].c.ToString("F5") + ".csv");
                    string line = Candidate[0].a.ToString("R") + "," + Candidate[0].b.ToString("R") + "," + Candidate[0].c.ToString("R") + "," + fit.ToString("R") + Environment.NewLine;
                    File.AppendAllText(fileResult, line);
                }
            }

            return fit;
        }
        /// <summary>
        /// Builds a vector of Curves.Count × Properties.Count entries, with one block per curve
        /// holding its chosen fields in the order Height, Position, Width, Offset. Two curves with
        /// {Width, Position} give [b0, c0, b1, c1]. Throws for a null or empty curve list.
        /// </summary>
        private static Vector<double> EncodeCurves(List<GaussianFitEquation> Curves, List<VectorEncodeProperty> Properties)
        {
            int offset = Properties.Count;

            if (Curves == null) { throw new Exception("Curves list cannot be null."); }
            if (Curves.Count == 0) { throw new Exception("Curves list cannot be empty."); }

            int resultlen = Curves.Count * offset;

            Vector<double> result = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.Dense(resultlen);

            for (int i = 0; i < Curves.Count; i++)
            {
                int loc = i * offset;
                int loci = 0;

                if (Properties.Contains(VectorEncodeProperty.Height)) { result[loc + loci] = Curves[i].a; loci++; }
                if (Properties.Contains(VectorEncodeProperty.Position)) { result[loc + loci] = Curves[i].b; loci++; }
                if (Properties.Contains(VectorEncodeProperty.Width)) { result[loc + loci] = Curves[i].c; loci++; }
                if (Properties.Contains(VectorEncodeProperty.Offset)) { result[loc + loci] = Curves[i].d; loci++; }
            }

            return result;
        }
        /// <summary>
        /// Inverse of EncodeCurves: fields not in Properties come from the matching base curve.
        /// Height and width are made non-negative and the offset is always reset to 0, so a fitted
        /// offset is dropped. Throws when the vector is empty, is not a whole number of blocks, or
        /// has a different curve count than BaseCurves.
        /// </summary>
        private static List<GaussianFitEquation> DecodeCurves(Vector<double> p, List<GaussianFitEquation> BaseCurves, List<VectorEncodeProperty> Properties)
        {
            int offset = Properties.Count;
            if(p == null) { throw new Exception("Vector point cannot be null."); }
            if(p.Count == 0) { throw new Exception("Vector point cannot be empty."); }
            if ((p.Count % offset) != 0) { throw new Exception("Vector point must be a multiple of " + offset.ToString() + "."); }

            int count = p.Count / offset;
            if (count != BaseCurves.Count) { throw new Exception("Vector does not match base curve list."); }

            List<GaussianFitEquation> Results = new List<GaussianFitEquation>(count);
            for (int i = 0; i < count; i++)
            {
                int loc = i * offset;
                int loci = 0;
                double aT = BaseCurves[i].a;
                if (Properties.Contains(VectorEncodeProperty.Height)) { aT = p[loc+loci]; loci++;}
                double bT = BaseCurves[i].b;
                if (Properties.Contains(VectorEncodeProperty.Position)) { bT = p[loc + loci]; loci++; }
                double cT = BaseCurves[i].c;
                if (Properties.Contains(VectorEncodeProperty.Width)) { cT = p[loc + loci]; loci++; }
                double dT = BaseCurves[i].d;
                if (Properties.Contains(VectorEncodeProperty.Offset)) { dT = p[loc + loci]; loci++; }
                GaussianFitEquation current = new GaussianFitEquation(aT, bT, cT, dT);
                current.a = Math.Abs(current.a);
                current.c = Math.Abs(current.c);
                current.d = 0.0;
                Results.Add(current);
            }

            return Results;
        }
        /// <summary>
        /// Recursive stripping with height and position fixed at the highest channel, and only the
        /// width searched. It stops when the PDF is null or has 5 or fewer channels, when
        /// Generation passes MaxNumber, or, from generation 3 on, when the peak is at most 1e-6.
        /// </summary>
        private static List<GaussianFitEquation> PeakStripPDF(PDF ThePDF, int Generation, int MaxNumber)
        {
            if (ThePDF == null) { return new List<GaussianFitEquation>(); }
            if (ThePDF.N <= 5) { return new List<GaussianFitEquation>(); }
            if (Generation > MaxNumber) { return new List<GaussianFitEquation>(); }

            double highest = 0.0;
            int highesti = 0;
            for (int i = 0; i < ThePDF.N; i++)
            {
                if (ThePDF.Curve[i] > highest)
                {
                    highest = ThePDF.Curve[i];
                    highesti = i;
                }
            }

            if ((Generation > 2) & (highest <= 0.000001))
            {
                // peakstrip is empty
                return new List<GaussianFitEquation>();
            }

            double c = ThePDF.Curve[highesti];
            double posstart = ThePDF.MapIndexToValue(highesti);
            // Width bounds run from a thousandth of one channel's width to five times the value
            // range. For a range of 10 over 100 channels that is 0.0001 to 50, with a starting
            // step of about 5 and a stopping step of about 0.005.
            double widthmin = ThePDF.ValueRange / ThePDF.N * 0.001;
            double widthmax = ThePDF.ValueRange * 5.0;
            double widthdelta = (widthmax - widthmin)/10.0;
            double epsilon = widthdelta / 1000.0;
            double widthstart = widthmin;

            double lastfit = ComputeFit(new GaussianFitEquation(c, posstart, widthstart, 0.0), ThePDF, true);

            long iterations = 0;
            // A step search: each step is kept, but when the cost rises or a bound is reached the
            // step reverses and halves. The search stops once the step is below epsilon, or after
            // 10,000,000 iterations.
            while (Math.Abs(widthdelta) > epsilon && iterations < 10000000)
            {
                iterations++;
                double widthtemp = widthstart + widthdelta;
                if (widthtemp < widthmin) { widthtemp = widthmin; }
                if (widthtemp > widthmax) { widthtemp = widthmax; }
                    
                double fittemp = ComputeFit(new GaussianFitEquation(c, posstart, widthtemp, 0.0), ThePDF, true);
                if ((fittemp > lastfit) | widthtemp >= widthmax | widthtemp <= widthmin)
                {
                    widthdelta = widthdelta * -0.5;
                }

                widthstart = widthtemp;
                // lastfit always takes the latest cost, so each step is compared with the one
                // before it rather than with the best so far.
                lastfit = fittemp;
            }

            if (c <= 0.0 | widthstart <= 0.0) { return new List<GaussianFitEquation>(); }

            GaussianFitEquation firstcurve = new GaussianFitEquation(c, posstart, widthstart, 0.0);

            // The curve is evaluated on an evenly spaced grid of N points starting at MinValue,
            // and index i is matched with channel i of the PDF.
            double[] curondata = ComputeCurve(firstcurve, ThePDF.N, ThePDF.MinValue, ThePDF.MaxValue);

            double[] leftover = new double[ThePDF.N];
            for (int i = 0; i < ThePDF.N; i++)
            {
                leftover[i] = ThePDF.Curve[i] - curondata[i];
                if (leftover[i] < 0) { leftover[i] = 0; }
            }

            PDF leftoverpdf = new PDF(leftover, ThePDF.Xs, ThePDF.CM);

            List<GaussianFitEquation> res2 = new List<GaussianFitEquation>() { firstcurve };
            // The stripped curve comes first, followed by whatever the recursion finds in the
            // remainder.
            res2.AddRange(PeakStripPDF(leftoverpdf, Generation + 1, MaxNumber));

            return res2;
        }

        /// <summary>
        /// A null curve gives all zeros; otherwise the work is done by the evenly spaced overload.
        /// </summary>
        private static double[] ComputeCurve(GaussianFitEquation Curve, int NumXs, double MinValue, double MaxValue)
        {
            if(Curve == null) { return new double[NumXs]; }

            return ComputeCurve(new List<GaussianFitEquation>() { Curve }, NumXs, MinValue, MaxValue);
        }
        /// <summary>
        /// Sums the curves at each x. Each curve is evaluated only inside its 5-sigma range, and
        /// non-finite results are skipped. Each curve writes into its own array inside ParallelFor,
        /// and the arrays are added up afterwards in list order, so no two iterations write the
        /// same slot. Throws for null or empty Xs; a null or empty curve list gives all zeros.
        /// </summary>
        private static double[] ComputeCurve(List<GaussianFitEquation> Curves, double[] Xs)
        {
            if(Xs == null) { throw new Exception("Must have an array of X values."); }
            if(Xs.Length == 0) { throw new Exception("Must have an array of X values."); }

            if(Curves == null) { return new double[Xs.Length]; }

            double[] ReturnArray = new double[Xs.Length];
            List<double[]> PerCurveArrays = new List<double[]>(Curves.Count);
            foreach (GaussianFitEquation gfe in Curves)
            {
                PerCurveArrays.Add(new double[Xs.Length]);
            }

            Parallel.ParallelFor(0, Curves.Count, i =>
            {
                GaussianFitEquation gfe = Curves[i];
                if (gfe == null) { return; }

                PopulationRange range = gfe.GetRange(5); // 5 sigma should be plenty to cover entire distribution
                    
                for (int j = 0; j < Xs.Length; j++)
                {
                    double x = Xs[j];
                    if(!range.Contains(x)) { continue; }
                    double y = gfe.Compute(x);
                    if (!double.IsNaN(y) & !double.IsInfinity(y))
                    {
                        PerCurveArrays[i][j] = y;
                    }
                }
            });
            for (int i = 0; i < Xs.Length; i++)
            {
                for (int j = 0; j < PerCurveArrays.Count; j++)
                {
                    ReturnArray[i] += PerCurveArrays[j][i];
                }
            }

            return ReturnArray;
        }
        /// <summary>
        /// Evaluates at x = MinValue + (i/NumXs)(MaxValue − MinValue), so the last point falls
        /// short of MaxValue; 4 points over 0..8 give 0, 2, 4, 6. Curves are not limited to any
        /// range here, and null entries and non-finite results are skipped.
        /// </summary>
        private static double[] ComputeCurve(List<GaussianFitEquation> Curves, int NumXs, double MinValue, double MaxValue)
        {
            if(Curves == null) { return new double[NumXs]; }

            double[] ReturnArray = new double[NumXs];
            int Step = 1;
            for (int i = 0; i < NumXs; )
            {
                double x = MinValue + (((double)i / (double)NumXs) * (MaxValue - MinValue));

                foreach (GaussianFitEquation gfe in Curves)
                {
                    if (gfe == null) { continue; }

                    double y = gfe.Compute(x);
                    if (!double.IsNaN(y) & !double.IsInfinity(y))
                    {
                        ReturnArray[i] += y;
                    }
                }

                i += Step;
            }

            return ReturnArray;
        }
        private static double ComputeFit(GaussianFitEquation aCurve, PDF ThePDF, bool FitUnderCurve)
        {
            return ComputeFit(new List<GaussianFitEquation>() { aCurve }, ThePDF, FitUnderCurve);
        }
        /// <summary>
        /// Cost of a set of curves against the PDF: the summed absolute difference over all
        /// channels, plus a penalty for curve height lying outside the PDF's value range. With
        /// FitUnderCurve, both overshoot and that penalty count ten times. A null PDF gives
        /// double.MaxValue; no curves gives 0. Curve and Xs are expected to have the same length,
        /// because the model is indexed by channel.
        /// </summary>
        private static double ComputeFit(List<GaussianFitEquation> Curves, PDF ThePDF, bool FitUnderCurve)
        {
            if (ThePDF == null) { return double.MaxValue; }
            if (Curves == null || Curves.Count <= 0) { return 0.0; }

            double factor = 1.0;
            if (FitUnderCurve) { factor = 10.0; }

            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit");

            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit.ComputeCurve");
            double[] nextcur = ComputeCurve(Curves, ThePDF.Xs);
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit.ComputeCurve");

            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit.IntegrateCurve");
            double difftotal = 0.0;
            for (int i = 0; i < ThePDF.Curve.Length; i++)
            {
                double diff = ThePDF.Curve[i] - nextcur[i];
                // A negative difference means the model is above the PDF; with a PDF value of 0.2,
                // a model value of 0.25 and factor 10, this channel adds 0.5.
                if (diff < 0.0) { diff = diff * factor; }
                double weight = 1.0;
                double val = diff * weight;
                difftotal += Math.Abs(val);
            }
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit.IntegrateCurve");

            BenchmarkTiming.Start("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit.IntegrateGaussianCurve");
            
            double NumStDev = 3.0;
            // StepSize works out to 12 × curve count / N; 600 channels and one curve give 0.02, so
            // about 150 multipliers are sampled below 3. When StepSize reaches 3, for example 8
            // channels and 2 curves, no sampling happens and there is no penalty.
            double StepSize = NumStDev / (Convert.ToDouble(ThePDF.N) / 2.0 / Convert.ToDouble(Curves.Count)) * 2.0;
            
            List<double> PerCurveSums = new List<double>(Curves.Count);
            foreach (GaussianFitEquation gfe in Curves)
            {
                PerCurveSums.Add(0.0);
            }

            // Each curve is sampled at both limits of GetRange for every multiplier, and a height
            // is added only where that limit lies outside the PDF's range. Each iteration writes
            // only its own slot in PerCurveSums.
            Parallel.ParallelFor(0, Curves.Count, i =>
            {
                GaussianFitEquation gfe = Curves[i];
                if (gfe == null) { return; }

                double Multiplier = StepSize;
                while (Multiplier < NumStDev)
                {
                    PopulationRange range = gfe.GetRange(Multiplier);
                    if (range.LowerLimit < ThePDF.MinValue | range.LowerLimit > ThePDF.MaxValue)
                    {
                        PerCurveSums[i] += gfe.Compute(range.LowerLimit);
                    }
                    if (range.UpperLimit < ThePDF.MinValue | range.UpperLimit > ThePDF.MaxValue)
                    {
                        PerCurveSums[i] += gfe.Compute(range.UpperLimit);
                    }
                    Multiplier += StepSize;
                }
            });
            foreach (double sum in PerCurveSums)
            {
                difftotal += sum * factor;
            }
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit.IntegrateGaussianCurve");
            
            BenchmarkTiming.Stop("FindAASs.MajorElements.Stage1.IntervalSearch.AssessPDF.GaussianComponents.Fit.NelderMeadSimplexMinimum.ComputeFit");

            return difftotal;
        }
    }
}
