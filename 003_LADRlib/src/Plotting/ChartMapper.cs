/*
 * Maps chart values to pixel positions inside a rectangle and back, and chooses axis tick
 * positions and label precision. A constructor checks the limits and sets InitOK. Until a
 * constructor succeeds, every mapping passes values through unchanged and every tick list is
 * empty. UpdateChartBounds turns the limits and ChartBounds into pixels-per-unit factors. The
 * public Map methods dispatch on YAxis to a linear, log, symmetric-log or ECDF transform that uses
 * those factors. The ECDF axis needs the sample-based constructor, which builds a cumulative
 * lookup table from a histogram. Tick lists are built on first request and cached, and the
 * precision helpers read those cached major ticks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using LADRlib.MathLib;

namespace LADRlib.Plotting
{
    public class ChartMapper
    {
        #region "Variables"
        /// <summary>
        /// Set only when a constructor's checks pass. While false, each public Map method returns
        /// its input (rounded for pixel results) and each tick getter returns a new empty list.
        /// </summary>
        private bool InitOK = false;
        private double MinX;
        private double MaxX;
        private double MinY;
        private double MaxY;
        private double RangeX;
        private double RangeY;
        /// <summary>
        /// Scale of the symmetric-log transform: values much smaller than this map almost linearly
        /// and larger ones logarithmically. Zero makes the symlog functions fall back to plain
        /// log10.
        /// </summary>
        public double SymLog_C = 0.45;
        /// <summary>
        /// Lower end of the logarithmic tick range on a SymLog axis that spans zero. The
        /// explicit-limits constructor stores the absolute value of its argument here.
        /// </summary>
        public double ClosestValueToZero = 0;
        /// <summary>
        /// Pixel rectangle the chart occupies. After changing it, UpdateChartBounds must run so the
        /// scale factors match the new size.
        /// </summary>
        public Rectangle ChartBounds;
        public ChartAxisType YAxis;
        /// <summary>
        /// Largest log10 result that still maps back to a finite double, log10 of double.MaxValue
        /// (about 308.25). Beyond it PlotLogInverse returns double.MaxValue.
        /// </summary>
        private double LogInverseLimit;
        private double SymLogInverseLimit;
        /// <summary>
        /// Pixels per data unit on each axis; for example, a 400 px wide chart over X 0..100 gives
        /// 4.
        /// </summary>
        private double LinFactorX;
        private double LinFactorY;
        /// <summary>
        /// Pixels per decade of log10(Y) for the Log axis, and per unit of PlotSymLog(Y) for the
        /// SymLog axis.
        /// </summary>
        private double LogFactorY;
        public double SymLogFactorY;
        /// <summary>
        /// Parallel ECDF lookup tables: ECDF_input holds Y values and ECDF_output the cumulative
        /// fraction of samples at each one, running from 0 at MinY to 1 at MaxY.
        /// </summary>
        private double[] ECDF_output;
        private double[] ECDF_input;
        /// <summary>
        /// Tick caches, filled on the first call to the matching Get method and returned as they
        /// are afterwards.
        /// </summary>
        private List<double> MinorTicksX;
        private List<double> MajorTicksX;
        private List<double> MinorTicksY;
        private List<double> MajorTicksY;

        #endregion

        #region "Contructors"
        /// <summary>
        /// Leaves InitOK false, so the instance only passes values through.
        /// </summary>
        public ChartMapper()
        {

        }

        /// <summary>
        /// Builds an ECDF-axis mapper from sample values, with MinY and MaxY taken from the
        /// samples. Fewer than two samples, a non-finite limit or reversed limits return early,
        /// leaving InitOK false and the other fields unset.
        /// </summary>
        public ChartMapper(double _MinX, double _MaxX, List<double> YValues, Rectangle _ChartBounds)
        {
            //MinX or MaxX invalid
            if (double.IsNaN(_MinX) || double.IsInfinity(_MinX)) { return; }
            if (double.IsNaN(_MaxX) || double.IsInfinity(_MaxX)) { return; }
            //YValues invalid
            if (YValues == null) { return; }
            if (YValues.Count <= 1) { return; }
            Dictionary<Statistic, double> S = ValueStats.SinglePassStats<double>(YValues, new List<Statistic>() { Statistic.Min, Statistic.Max });
            double _MinY = S[Statistic.Min];
            double _MaxY = S[Statistic.Max];
            if (double.IsNaN(_MinY) || double.IsInfinity(_MinY)) { return; }
            if (double.IsNaN(_MaxY) || double.IsInfinity(_MaxY)) { return; }
            //Check values
            if (_MinX > _MaxX) { return; }
            if (_MinY > _MaxY) { return; }
            //All set
            InitOK = true;
            MinX = _MinX;
            MaxX = _MaxX;
            MinY = _MinY;
            MaxY = _MaxY;
            ChartBounds = _ChartBounds;
            YAxis = ChartAxisType.ECDF;
            //Create ECDF lookup tables
            LADRlib.MathLib.ValueStats.Histogram Hist = ValueStats.MakeHistogram(YValues, 512);
            int SoFarCount = 0;
            ECDF_output = new double[Hist.Bins.Count + 2];
            ECDF_input = new double[Hist.Bins.Count + 2];
            ECDF_input[0] = _MinY;
            ECDF_output[0] = 0;
            ECDF_input[ECDF_input.Length - 1] = _MaxY;
            ECDF_output[ECDF_input.Length - 1] = 1;
            for (int i = 0; i <= Hist.Bins.Count - 1; i++)
            {
                ValueStats.HistogramBin Bin = Hist.Bins[i];
                // Each inner entry pairs a bin midpoint with the fraction of all samples counted
                // up to and including that bin. With 200 samples and first two bins holding 10 and
                // 30, entries 1 and 2 get 0.05 and 0.2.
                ECDF_input[i + 1] = Bin.Mid;
                SoFarCount += Bin.Count;
                ECDF_output[i + 1] = Convert.ToDouble(SoFarCount) / Convert.ToDouble(YValues.Count);
            }
            UpdateChartBounds();
        }

        /// <summary>
        /// Builds a mapper with explicit Y limits and axis type. Any non-finite argument, MinX &gt;
        /// MaxX or MinY &gt; MaxY returns early with InitOK false.
        /// </summary>
        public ChartMapper(double _MinX, double _MaxX, double _MinY, double _MaxY, ChartAxisType _YAxis, Rectangle _ChartBounds, double _SymLog_C, double _Log_ClosestToZero)
        {
            //MinX or MaxX invalid
            if (double.IsNaN(_MinX) || double.IsInfinity(_MinX)) { return; }
            if (double.IsNaN(_MaxX) || double.IsInfinity(_MaxX)) { return; }
            //MinY or MaxY invalid
            if (double.IsNaN(_MinY) || double.IsInfinity(_MinY)) { return; }
            if (double.IsNaN(_MaxY) || double.IsInfinity(_MaxY)) { return; }
            //Other values invalid
            if (double.IsNaN(_SymLog_C) || double.IsInfinity(_SymLog_C)) { return; }
            if (double.IsNaN(_Log_ClosestToZero) || double.IsInfinity(_Log_ClosestToZero)) { return; }
            //Check values
            if (_MinX > _MaxX) { return; }
            if (_MinY > _MaxY) { return; }
            //All set
            InitOK = true;
            // Depends only on double.MaxValue, so it can be set before the limits are stored.
            LogInverseLimit = PlotLog(double.MaxValue);
            MinX = _MinX;
            MaxX = _MaxX;
            MinY = _MinY;
            MaxY = _MaxY;
            ChartBounds = _ChartBounds;
            YAxis = _YAxis;
            ClosestValueToZero = Math.Abs(_Log_ClosestToZero);
            SymLog_C = _SymLog_C;
            // Must come after the assignments above, since the scale factors are derived from the
            // stored limits, bounds and SymLog_C.
            UpdateChartBounds();
        }

        /// <summary>
        /// Recomputes ranges and scale factors from the current limits and ChartBounds; call it
        /// after changing ChartBounds, SymLog_C or the limits. A factor whose range is zero keeps
        /// its previous value, and the Map methods test for zero ranges themselves.
        /// </summary>
        public void UpdateChartBounds()
        {
            RangeX = MaxX - MinX;
            RangeY = MaxY - MinY;
            double RangeMinimum = 0.000000001;
            // A Y range under 1e-9 is widened to exactly 1e-9 around its midpoint, so MinY = MaxY
            // = 5 becomes 4.9999999995 to 5.0000000005. MinY and MaxY are overwritten, so later
            // calls see the widened limits.
            if (RangeY < RangeMinimum)
            {
                double Midpoint = MinY + RangeY / 2;
                MinY = Midpoint - RangeMinimum / 2;
                MaxY = Midpoint + RangeMinimum / 2;
                RangeY = MaxY - MinY;
            }
            if (RangeX != 0) { LinFactorX = (double)ChartBounds.Width / RangeX; }
            if (RangeY != 0) { LinFactorY = (double)ChartBounds.Height / RangeY; }
            // PlotLog returns 0 for non-positive values, so with MinY <= 0 the log range is just
            // log10(MaxY). Example: Height 300 over Y 1..1000 gives 100 px per decade.
            double LogRange = PlotLog(MaxY) - PlotLog(MinY);
            double SymLogRange;
            if (LogRange != 0) { LogFactorY = (double)ChartBounds.Height / LogRange; }
            // double.MaxValue is scaled by SymLog_C in opposite directions for factors above and
            // below 1, which keeps the value passed to PlotSymLog within the double range. Beyond
            // the resulting limit PlotSymLogInverse returns plus or minus double.MaxValue.
            if (SymLog_C > 1 )
            {
                SymLogInverseLimit = Math.Abs(PlotSymLog((double.MaxValue / SymLog_C)));
            } else
            {
                SymLogInverseLimit = Math.Abs(PlotSymLog((double.MaxValue * SymLog_C)));
            }
            SymLogRange = PlotSymLog(MaxY) - PlotSymLog(MinY);
            if (SymLogRange != 0) { SymLogFactorY = (double)ChartBounds.Height / SymLogRange; }
        }
        #endregion

        #region "Print Up/Down Mapping"

        /// <summary>
        /// The X axis is always linear, whatever YAxis is set to.
        /// </summary>
        public int MapXtoPxX(double X)
        {
            if (!InitOK) { return Convert.ToInt32(X); }
            return MapXtoPxX_Linear(X);
        }

        public double MapPxXtoX(int PxX)
        {
            if (!InitOK) { return PxX; }
            return MapPxXtoX_Linear(PxX);
        }

        /// <summary>
        /// Maps data Y to a screen pixel row: MinY lands on ChartBounds.Bottom and MaxY on
        /// ChartBounds.Top. Unknown axis types use the linear mapping.
        /// </summary>
        public int MapYtoPxY(double Y)
        {
            if (!InitOK) { return Convert.ToInt32(Y); }
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return MapYtoPxY_Linear(Y,true);
                case ChartAxisType.Log:
                    return MapYtoPxY_Log(Y, true);
                case ChartAxisType.SymLog:
                    return MapYtoPxY_SymLog(Y, true);
                case ChartAxisType.ECDF:
                    return MapYtoPxY_ECDF(Y, true);
                default:
                    return MapYtoPxY_Linear(Y, true);
            }
        }

        /// <summary>
        /// Inverse of MapYtoPxY for a screen pixel row, using the same YAxis transform.
        /// </summary>
        public double MapPxYtoY(int PxY)
        {
            if (!InitOK) { return PxY; }
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return MapPxYtoY_Linear(PxY, true);
                case ChartAxisType.Log:
                    return MapPxYtoY_Log(PxY, true);
                case ChartAxisType.SymLog:
                    return MapPxYtoY_SymLog(PxY, true);
                case ChartAxisType.ECDF:
                    return MapPxYtoY_ECDF(PxY, true);
                default:
                    return MapPxYtoY_Linear(PxY, true);
            }
        }

        /// <summary>
        /// Unflipped variant that returns the pixel offset upward from 0, so MinY gives 0 and MaxY
        /// gives ChartBounds.Height; ChartBounds.Top is not added.
        /// </summary>
        public int MapYtoPxY_NoFlip(double Y)
        {
            if (!InitOK) { return Convert.ToInt32(Y); }
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return MapYtoPxY_Linear(Y, false);
                case ChartAxisType.Log:
                    return MapYtoPxY_Log(Y, false);
                case ChartAxisType.SymLog:
                    return MapYtoPxY_SymLog(Y, false);
                case ChartAxisType.ECDF:
                    return MapYtoPxY_ECDF(Y, false);
                default:
                    return MapYtoPxY_Linear(Y, false);
            }
        }

        /// <summary>
        /// Inverse of MapYtoPxY_NoFlip: it takes an offset measured from 0 rather than a screen
        /// row.
        /// </summary>
        public double MapPxYtoY_NoFlip(int PxY)
        {
            if (!InitOK) { return PxY; }
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return MapPxYtoY_Linear(PxY, false);
                case ChartAxisType.Log:
                    return MapPxYtoY_Log(PxY, false);
                case ChartAxisType.SymLog:
                    return MapPxYtoY_SymLog(PxY, false);
                case ChartAxisType.ECDF:
                    return MapPxYtoY_ECDF(PxY, false);
                default:
                    return MapPxYtoY_Linear(PxY, false);
            }
        }

        private int MapXtoPxX_Linear(double X)
        {

            // A zero range, width or factor collapses every X to the left edge.
            if (RangeX == 0) { return ChartBounds.Left; }
            if (ChartBounds.Width == 0) { return ChartBounds.Left; }
            if (LinFactorX == 0) { return ChartBounds.Left; }

            // Example: MinX 0, factor 4 and Left 50 give pixel 150 for X 25.
            double D = ((X - MinX) * LinFactorX) + ChartBounds.Left;
            // Clamped to the int range because Convert.ToInt32 throws OverflowException outside
            // it; that call also rounds to the nearest integer, with halves going to even.
            if (D < int.MinValue) { D = int.MinValue; }
            if (D > int.MaxValue) { D = int.MaxValue; }
            return Convert.ToInt32(D);

        }

        private double MapPxXtoX_Linear(int PxX)
        {

            if (RangeX == 0) { return MinX; }
            if (ChartBounds.Width == 0) { return MinX; }
            if (LinFactorX == 0) { return MinX; }

            // Reverses the mapping above: with Left 50 and factor 4, pixel 150 gives 25. Pixels
            // outside the chart give values outside MinX..MaxX.
            return (PxX - ChartBounds.Left) / LinFactorX + MinX;
        }

        private int MapYtoPxY_Linear(double Y, bool Flip)
        {

            int TopLimit = ChartBounds.Top;
            int BottomLimit = ChartBounds.Bottom;
            if (!Flip) { TopLimit = ChartBounds.Bottom; BottomLimit = ChartBounds.Top; }

            // Degenerate cases and NaN return BottomLimit, which is ChartBounds.Bottom when
            // flipped and ChartBounds.Top when not.
            if (RangeY == 0) { return BottomLimit; }
            if (ChartBounds.Height == 0) { return BottomLimit; }
            if (LinFactorY == 0) { return BottomLimit; }
            if (double.IsNaN(Y)) { return BottomLimit; }

            // Offset upward from MinY in pixels. When flipped, it is subtracted from Height and
            // shifted by Top, since screen rows grow downward. Example: Top 10, Height 200, Y
            // range 0..100 and Y 25 give D = 50, then 200 - 50 + 10 = 160.
            double D = (Y - MinY) * LinFactorY;
            if (Flip)
            {
                D = ChartBounds.Height - D;
                D = D + ChartBounds.Top;
            }

            if (D < int.MinValue) { D = int.MinValue; }
            if (D > int.MaxValue) { D = int.MaxValue; }
            return Convert.ToInt32(D);

        }

        private double MapPxYtoY_Linear(int PxY, bool Flip)
        {

            if (RangeY == 0) { return MinY; }
            if (ChartBounds.Height == 0) { return MinY; }
            if (LinFactorY == 0) { return MinY; }
            
            // Undoes the flip: row 160 with Top 10 and Height 200 becomes offset 50, and 50 / 2 +
            // 0 = 25 with that example's factor of 2.
            if (Flip)
            {
                PxY = PxY - ChartBounds.Top;
                PxY = ChartBounds.Height - PxY;
            }

            return PxY / LinFactorY + MinY;
        }

        private int MapYtoPxY_Log(double Y, bool Flip)
        {

            int TopLimit = ChartBounds.Top;
            int BottomLimit = ChartBounds.Bottom;
            if (!Flip) { TopLimit = ChartBounds.Bottom; BottomLimit = ChartBounds.Top; }

            // Zero and negative values have no logarithm, so they are pinned to BottomLimit.
            if (Y <= 0) { return BottomLimit; }
            if (RangeY == 0) { return BottomLimit; }
            if (ChartBounds.Height == 0) { return BottomLimit; }
            if (LogFactorY == 0) { return BottomLimit; }

            // The offset is the number of decades above MinY times LogFactorY: with Y 1..1000 and
            // 100 px per decade, Y 100 sits 200 px up.
            double D = (PlotLog(Y) - PlotLog(MinY)) * LogFactorY;
            if (Flip)
            {
                D = ChartBounds.Height - D;
                D = D + ChartBounds.Top;
            }

            if (D < int.MinValue) { D = int.MinValue; }
            if (D > int.MaxValue) { D = int.MaxValue; }
            return Convert.ToInt32(D);

        }

        private double MapPxYtoY_Log(int PxY, bool Flip)
        {

            // Pixels outside the plot are clamped to the Y limits. Flipped input is checked against
            // screen pixels, unflipped input against offsets from zero.
            if (Flip && PxY > ChartBounds.Bottom) { return MinY; }
            if (Flip && PxY < ChartBounds.Top) { return MaxY; }
            if (!Flip && PxY > ChartBounds.Height) { return MaxY; }
            if (!Flip && PxY < 0) { return MinY; }

            if (RangeY == 0) { return MinY; }
            if (ChartBounds.Height == 0) { return MinY; }
            if (LogFactorY == 0) { return MinY; }

            if (Flip)
            {
                PxY = PxY - ChartBounds.Top;
                PxY = ChartBounds.Height - PxY;
            }

            // Converts the offset back to decades above log10(MinY) and raises 10 to that power:
            // offset 200 at 100 px per decade from MinY 1 gives 10^2 = 100.
            return PlotLogInverse((PxY / LogFactorY) + PlotLog(MinY));
        }

        private int MapYtoPxY_SymLog(double Y, bool Flip)
        {

            int TopLimit = ChartBounds.Top;
            int BottomLimit = ChartBounds.Bottom;
            if (!Flip) { TopLimit = ChartBounds.Bottom; BottomLimit = ChartBounds.Top; }

            if (RangeY == 0) { return BottomLimit; }
            if (ChartBounds.Height == 0) { return BottomLimit; }
            if (SymLogFactorY == 0) { return BottomLimit; }

            // Same layout as the log mapping but in PlotSymLog units, so zero and negative Y get
            // real positions instead of being pinned.
            double D = (PlotSymLog(Y) - PlotSymLog(MinY)) * SymLogFactorY;
            if (Flip)
            {
                D = ChartBounds.Height - D;
                D = D + ChartBounds.Top;
            }

            if (D < int.MinValue) { D = int.MinValue; }
            if (D > int.MaxValue) { D = int.MaxValue; }
            return Convert.ToInt32(D);

        }

        private double MapPxYtoY_SymLog(int PxY, bool Flip)
        {

            if (RangeY == 0) { return MinY; }
            if (ChartBounds.Height == 0) { return MinY; }
            if (SymLogFactorY == 0) { return MinY; }

            if (Flip)
            {
                PxY = PxY - ChartBounds.Top;
                PxY = ChartBounds.Height - PxY;
            }

            // Inverse in symlog units. Unlike the log inverse, pixels outside the chart are not
            // clamped, so they give values beyond MinY..MaxY.
            return PlotSymLogInverse((PxY / SymLogFactorY) + PlotSymLog(MinY));
        }

        private int MapYtoPxY_ECDF(double Y, bool Flip)
        {

            int TopLimit = ChartBounds.Top;
            int BottomLimit = ChartBounds.Bottom;
            if (!Flip) { TopLimit = ChartBounds.Bottom; BottomLimit = ChartBounds.Top; }

            if (RangeY == 0) { return BottomLimit; }
            if (ChartBounds.Height == 0) { return BottomLimit; }
            if (ECDF_input == null) { return BottomLimit; }
            if (ECDF_output == null) { return BottomLimit; }
            if (double.IsNaN(Y)) { return BottomLimit; }

            double D = 0;
            // Values at or beyond the limits go to the chart ends. Inside, the table is scanned
            // for the segment input[i] <= Y < input[i+1], and the offset is that segment's left
            // cumulative fraction times Height, a step function. Example: Height 200 and a match
            // with output 0.25 give 50 before flipping.
            if (Y <= MinY)
            {
                D = 0;
            }
            else if (Y >= MaxY)
            {
                D = ChartBounds.Height;
            }
            else
            {
                for (int i = 0; i <= ECDF_input.Length - 1 - 1; i++)
                {
                    if (Y >= ECDF_input[i] && Y < ECDF_input[i + 1])
                    {
                        D = ECDF_output[i] * ChartBounds.Height;
                    }
                }
            }

            if (Flip)
            {
                D = ChartBounds.Height - D;
                D = D + ChartBounds.Top;
            }

            if (D < int.MinValue) { D = int.MinValue; }
            if (D > int.MaxValue) { D = int.MaxValue; }
            return Convert.ToInt32(D);

        }

        private double MapPxYtoY_ECDF(int PxY, bool Flip)
        {

            if (RangeY == 0) { return MinY; }
            if (ChartBounds.Height == 0) { return MinY; }
            if (LinFactorY == 0) { return MinY; }
            if (ECDF_input == null) { return MinY; }
            if (ECDF_output == null) { return MinY; }

            if (Flip)
            {
                PxY = PxY - ChartBounds.Top;
                PxY = ChartBounds.Height - PxY;
            }

            // Converting to double first stops PxY / Height from being integer division, which
            // would truncate every inner fraction to 0.
            double P = PxY;
            P = P / ChartBounds.Height;

            double Y = 0;
            // Fractions outside 0..1 clamp to the limits. Otherwise the segment output[i] <= P <
            // output[i+1] is found and its left Y value is returned, so the inverse also steps
            // rather than interpolates.
            if (P <= 0)
            {
                Y = MinY;
            } else if (P >= 1)
            {
                Y = MaxY;
            } else
            {
                for (int i = 0; i <= ECDF_output.Length - 1 - 1; i++)
                {
                    if (P >= ECDF_output[i] && P < ECDF_output[i + 1])
                    {
                        Y = ECDF_input[i];
                    }
                }
            }

            return Y;
        }

        /// <summary>
        /// Log10 that returns 0 instead of a non-finite result for non-finite, zero or negative
        /// input.
        /// </summary>
        private double PlotLog(double x)
        {
            if (double.IsNaN(x) || double.IsInfinity(x)) { return 0; }
            if (x <= 0) { return 0; }
            return Math.Log10(x);
        }

        private double PlotLogInverse(double y)
        {
            if (double.IsNaN(y) || double.IsInfinity(y)) { return 0; }
            // Inputs far below 0 give 0, since 10^y would underflow to 0 there anyway.
            if (y < -LogInverseLimit) { return 0; }
            // Above LogInverseLimit the power would overflow to infinity, so the largest finite
            // double is returned instead.
            if (y > LogInverseLimit) { return double.MaxValue; }
            return Math.Pow(10, y);
        }

        /// <summary>
        /// Symmetric log, sign(x)·log10(1 + |x / SymLog_C|), near-linear for |x| well under
        /// SymLog_C and logarithmic above it. With SymLog_C 1: 9 gives 1, -99 gives -2 and 0 gives
        /// 0.
        /// </summary>
        private double PlotSymLog(double x)
        {
            if (double.IsNaN(x) || double.IsInfinity(x)) { return 0; }
            if (SymLog_C == 0) { return PlotLog(x); }
            return Math.Sign(x) * Math.Log10(1 + Math.Abs(x / SymLog_C));
        }

        /// <summary>
        /// Inverse of PlotSymLog, sign(y)·|SymLog_C|·(10^|y| - 1); with SymLog_C 1, y = -2 gives
        /// -99.
        /// </summary>
        private double PlotSymLogInverse(double y)
        {
            if (double.IsNaN(y) || double.IsInfinity(y)) { return 0; }
            if (SymLog_C == 0) { return PlotLogInverse(y); }
            if (y > SymLogInverseLimit) { return double.MaxValue; }
            if (y < -SymLogInverseLimit) { return double.MinValue; }
            return Math.Sign(y) * Math.Abs(SymLog_C) * (-1 + Math.Pow(10, Math.Abs(y)));
        }
        #endregion

        #region "Calculate Ticks"

        /// <summary>
        /// Each tick getter computes its list once and then returns the same cached list instance,
        /// so a caller that modifies it changes what later calls see.
        /// </summary>
        public List<double> GetMinorTicksX()
        {
            if (!InitOK) { return new List<double>(); }
            if (MinorTicksX != null) { return MinorTicksX; }
            MinorTicksX = CalculateMinorTicksX();
            return MinorTicksX;
        }

        public List<double> GetMajorTicksX()
        {
            if (!InitOK) { return new List<double>(); }
            if (MajorTicksX != null) { return MajorTicksX; }
            MajorTicksX = CalculateMajorTicksX();
            return MajorTicksX;
        }

        public List<double> GetMinorTicksY()
        {
            if (!InitOK) { return new List<double>(); }
            if (MinorTicksY != null) { return MinorTicksY; }
            MinorTicksY = CalculateMinorTicksY();
            return MinorTicksY;
        }

        public List<double> GetMajorTicksY()
        {
            if (!InitOK) { return new List<double>(); }
            if (MajorTicksY != null) { return MajorTicksY; }
            MajorTicksY = CalculateMajorTicksY();
            return MajorTicksY;
        }

        private List<double> CalculateMinorTicksX()
        {
            // Builds every minor position, then drops those equal to a major tick so the two sets
            // never mark the same value.
            List<double> AllMinorTicks = CalculateLinearMinorTicks(MinX,MaxX);
            List<double> MajorTicks = CalculateMajorTicksX();
            return FilterMinorTickList(AllMinorTicks, MajorTicks);
        }

        private List<double> CalculateMajorTicksX()
        {
            return CalculateLinearMajorTicks(MinX,MaxX);
        }

        private List<double> CalculateMinorTicksY()
        {
            List<double> AllMinorTicks = new List<double>();
            switch (YAxis)
            {
                case ChartAxisType.Log:
                    AllMinorTicks = CalculateLogMinorTicks(MinY, MaxY);
                    break;
                case ChartAxisType.SymLog:
                    //Check if range is all positive, just make a regular log scale
                    if (MinY > 0)
                    {
                        return CalculateLogMinorTicks(MinY, MaxY);
                    }
                    //See if we need to do a split range
                    // The ticks are made for the larger side and mirrored; those off the chart go.
                    double Extent = Math.Max(MaxY, -MinY);
                    // Example: MinY -50, MaxY 500 and ClosestValueToZero 1 give Extent 500. Log
                    // ticks from 1 to 500 are built, 0 is added, and negatives are mirrored only
                    // for ticks under 50.
                    if (Extent > ClosestValueToZero * 2)
                    {
                        //Range is big enough to split
                        List<double> Upper = CalculateLogMinorTicks(ClosestValueToZero, Extent);
                        AllMinorTicks = new List<double>(Upper);
                        AllMinorTicks.Add(0);
                        if (MinY < 0)
                        {
                            foreach (double X in Upper)
                            {
                                if (X < Math.Abs(MinY)) { AllMinorTicks.Add(-X); }
                            }
                        }
                        AllMinorTicks.Sort();
                    } else
                    {
                        //Range is small, just skip the log part
                        List<double> Upper = CalculateLinearMinorTicks(0, Extent); 
                        // When Extent is at most twice ClosestValueToZero, linear ticks from 0 to
                        // Extent are mirrored the same way.
                        AllMinorTicks = new List<double>(Upper);
                        AllMinorTicks.Add(0);
                        if (MinY < 0)
                        {
                            foreach (double X in Upper)
                            {
                                if (X < Math.Abs(MinY)) { AllMinorTicks.Add(-X); }
                            }
                        }
                        AllMinorTicks.Sort();
                    }
                    // Drops ticks outside MinY..MaxY. With MinY -400 and MaxY 300, Extent is 400,
                    // so upper ticks above 300 are removed here.
                    AllMinorTicks.RemoveAll(Y => Y < MinY || Y > MaxY);
                    break;
                case ChartAxisType.Linear:
                default:
                    AllMinorTicks = CalculateLinearMinorTicks(MinY, MaxY);
                    break;
            }
            // Major ticks are recomputed here rather than read from the cache.
            return FilterMinorTickList(AllMinorTicks,CalculateMajorTicksY());
        }

        private List<double> CalculateMajorTicksY()
        {
            switch (YAxis)
            {
                case ChartAxisType.Log:
                    return CalculateLogMajorTicks(MinY, MaxY);
                case ChartAxisType.SymLog:
                    //Check if range is all positive, just make a regular log scale
                    if (MinY > 0)
                    {
                        return CalculateLogMajorTicks(MinY, MaxY);
                    }
                    //See if we need to do a split range
                    List<double> Upper;
                    // The ticks are made for the larger side and mirrored; those off the chart go.
                    double Extent = Math.Max(MaxY, -MinY);
                    // With MinY -50, MaxY 500 and ClosestValueToZero 1, the log call gives 10, 15,
                    // 100 and 150. Mirroring the ticks under 50 adds -10 and -15, so the sorted
                    // result is -15, -10, 0, 10, 15, 100, 150.
                    if (Extent > ClosestValueToZero * 2)
                    {
                        //Range is big enough to split
                        Upper = CalculateLogMajorTicks(ClosestValueToZero, Extent);
                    } else
                    {
                        //Range is small, just skip the log part
                        Upper = CalculateLinearMajorTicks(0, Extent);
                    }
                    List<double> ReturnList = new List<double> (Upper);
                    ReturnList.Add(0);
                    if (MinY < 0)
                    {
                        foreach (double X in Upper)
                        {
                            if (X < Math.Abs(MinY)) { ReturnList.Add(-X); }
                        }
                    }
                    ReturnList.RemoveAll(Y => Y < MinY || Y > MaxY);
                    ReturnList.Sort();
                    return ReturnList;
                case ChartAxisType.Linear:
                default:
                    return CalculateLinearMajorTicks(MinY, MaxY);
            }
        }

        /// <summary>
        /// Uses exact equality through Contains, so a minor tick that differs from a major tick
        /// only by rounding error is kept.
        /// </summary>
        private List<double> FilterMinorTickList(List<double> AllMinorTicks, List<double> MajorTicks)
        {
            List<double> FilteredList = new List<double>();
            foreach (double X in AllMinorTicks)
            {
                if (!MajorTicks.Contains(X)) { FilteredList.Add(X); }
            }
            return FilteredList;
        }

        /// <summary>
        /// Picks a round spacing: DataRange / 10 is rounded up to a power of 10, then divided
        /// further when that leaves few lines. Range 0..3 gives 0.3, rounded up to 1; 3 / 1 is
        /// under 4, so the spacing becomes 0.25 and the ticks run 0, 0.25, ..., 3. Range 0..7 keeps
        /// spacing 1.
        /// </summary>
        private List<double> CalculateLinearMajorTicks(double Min, double Max)
        {
            List<double> Ticks = new List<double>();
            double DataRange = Max - Min;
            //Start at nice round base 10 and work down
            double GridSpacing = DataRange / 10.0;
            GridSpacing = Math.Pow(10, Math.Ceiling(Math.Log10(GridSpacing)));
            //Split into subranges until there are not too many gridlines
            if (DataRange / GridSpacing < 1)
            {
                GridSpacing = GridSpacing / 10;
            }
            else if (DataRange / GridSpacing < 2)
            {
                GridSpacing = GridSpacing / 5.0;
            }
            else if (DataRange / GridSpacing < 4)
            {
                GridSpacing = GridSpacing / 4.0;
            }
            else if (DataRange / GridSpacing < 5)
            {
                GridSpacing = GridSpacing / 2.0;
            }

            //Start with the lowest even multiple
            double Starter = Math.Floor(Min / GridSpacing) * GridSpacing;
            // Starter is the largest multiple of the spacing not above Min. If reaching Max would
            // take more than 1000 steps, no ticks are returned.
            if ((Max - Starter) / GridSpacing > 1000) { return Ticks; }
            //Infinite loop check
            if (Starter + GridSpacing == Starter) { return Ticks; }
            //Add ticks at each gridline
            double t = Starter;
            // Steps by repeated addition, so later ticks can carry small rounding error. If Min
            // equals Max, the spacing is 0 and the resulting NaN comparisons leave the list empty.
            while (t <= Max)
            {
                if (!(t < Min | t > Max)) { Ticks.Add(t); }
                t += GridSpacing;
            }
            return Ticks;
        }

        /// <summary>
        /// Same scheme with finer spacing: range 0..7 gives 1 / 5 = 0.2, and range 0..3 gives 1 /
        /// 20 = 0.05.
        /// </summary>
        private List<double> CalculateLinearMinorTicks(double Min,double Max)
        {
            List<double> Ticks = new List<double>();
            double DataRange = Max - Min;
            //Start at nice round base 10 and work down
            double GridSpacing = DataRange / 10.0;
            GridSpacing = Math.Pow(10, Math.Ceiling(Math.Log10(GridSpacing)));
            //Split into subranges until there are not too many gridlines
            if (DataRange / GridSpacing < 1)
            {
                GridSpacing = GridSpacing / 20;
            } else if (DataRange / GridSpacing < 2)
            {
                GridSpacing = GridSpacing / 20.0;
            } else if (DataRange / GridSpacing < 4)
            {
                GridSpacing = GridSpacing / 20.0;
            } else if (DataRange / GridSpacing < 5)
            {
                GridSpacing = GridSpacing / 8.0;
            } else
            {
                GridSpacing = GridSpacing / 5.0;
            }
            
            //Start with the lowest even multiple
            double Starter = Math.Floor(Min / GridSpacing) * GridSpacing;
            if ((Max - Starter) / GridSpacing > 1000) { return Ticks; }
            //Infinite loop check
            if (Starter + GridSpacing == Starter) { return Ticks; }
            //Add ticks at each gridline
            double t = Starter;
            while (t <= Max)
            {
                if (!(t < Min | t > Max)) { Ticks.Add(t); }
                t += GridSpacing;
            }
            return Ticks;
        }

        /// <summary>
        /// Places log ticks at powers of 10 strictly inside Min..Max, adding 1.5 times each one
        /// when the span is under three decades. Spans under one decade fall back to linear ticks.
        /// Min 1 and Max 500 give 10, 15, 100 and 150.
        /// </summary>
        private List<double> CalculateLogMajorTicks(double Min, double Max)
        {
            List<double> B = new List<double>();
            //Can't do logs with negatives

            if (Min <= 0 | Max <= 0) { return B; }
            //Decide if it should be log first
            double SpanOrders = Math.Log10(Max) - Math.Log10(Min);
            if (SpanOrders < 1)
            {
                return CalculateLinearMajorTicks(Min, Max);
            }
            //Start with highest power of 10
            double StartTick = Math.Pow(10, Math.Ceiling(Math.Log10(Max)));
            //Infinite Loop Check
            if (StartTick / 10 == StartTick) { return B; }

            //Add ticks to fill up the chart bounds
            for (double t = StartTick; t >= Min; t /= 10)
            {
                // Inserting at the front while t falls from the top power of 10 leaves the list
                // ascending.
                if (t > Min & t < Max)
                {
                    if (SpanOrders < 3)
                    {
                        //Add a half-way gridline as well
                        B.Insert(0, t * 1.5);
                    }
                    //Add full order gridline
                    B.Insert(0, t);
                }
            }
            return B;
        }

        /// <summary>
        /// Each decade t contributes t, 0.9t, ..., 0.2t, each kept only if strictly inside
        /// Min..Max. Min 1 and Max 100 give 2 through 10 and 20 through 90.
        /// </summary>
        private List<double> CalculateLogMinorTicks(double Min, double Max)
        {
            List<double> B = new List<double>();
            //Can't do logs with negatives
            if (Min <= 0 | Max <= 0) { return B; }
            //Decide if it should be log first
            double SpanOrders = Math.Log10(Max) - Math.Log10(Min);
            if (SpanOrders < 1)
            {
                return CalculateLinearMinorTicks(Min, Max);
            }
            //Start with highest power of 10
            double StartTick = Math.Pow(10, Math.Ceiling(Math.Log10(Max)));
            //Infinite Loop Check
            if (StartTick / 10 == StartTick) { return B; }

            //Add ticks to fill up the chart bounds
            for (double t = StartTick; t >= Min; t /= 10)
            {
                // Skips a decade so small that subtracting t / 10 no longer changes t, which would
                // otherwise keep the inner loop from ending.
                if (t - t / 10 != t)
                {
                    //Add the other 9 gridlines as well
                    for (double t2 = t; t2 > t/10; t2 -= t/10)
                    {
                        if (t2 > Min & t2 < Max)
                        {
                            B.Insert(0, t2);
                        }
                    }
                }
            }
            return B;
        }


        #endregion

        #region "Calculate Tick Precision & Exponents"

        /// <summary>
        /// Precision for X labels. With no major ticks it uses the whole range; with one tick, the
        /// larger need of its gaps to the two ends; otherwise, the gap between the first two ticks.
        /// Log precision is chosen when YAxis is Log or SymLog.
        /// </summary>
        public int RequiredLabelPrecisionX()
        {
            List<double> MajorTicksX = GetMajorTicksX();
            if (MajorTicksX.Count == 0)
            {
                return ComputePrecisionLinear(MinX, MaxX);
            }
            else if (MajorTicksX.Count == 1)
            {
                return Math.Max(ComputePrecisionLinear(MinX, MajorTicksX[0]), ComputePrecisionLinear(MajorTicksX[0], MaxX));
            }
            else
            {
                switch (YAxis)
                {
                    case ChartAxisType.Log:
                    case ChartAxisType.SymLog:
                        return ComputePrecisionLog(MajorTicksX[0], MajorTicksX[1]);
                    case ChartAxisType.Linear:
                    case ChartAxisType.ECDF:
                    default:
                        return ComputePrecisionLinear(MajorTicksX[0], MajorTicksX[1]);
                }
            }
        }

        public int GetBestExponent(double Value)
        {
            // Reads the exponent from scientific notation with a zero-digit mantissa, which rounds
            // first: 960 formats as 1E+003 and gives 3. A split that does not give two parts, or a
            // failed parse, returns 0.
            string[] ExponentSplit = Value.ToString("E0", System.Globalization.CultureInfo.InvariantCulture).Split("E".ToCharArray());
            if (ExponentSplit.Length != 2) { return 0; }
            int Output;
            if (!Misc.Parsing.TryParseInt(ExponentSplit[1], out Output)) { return 0; }
            return Output;
        }

        /// <summary>
        /// Gives, for each major Y tick, the exponent for its label and the digits its mantissa
        /// needs to differ from its neighbours. Both lists are empty with no ticks. With one tick
        /// they hold one entry, decided by the gaps to MinY and MaxY.
        /// </summary>
        public void GetTickPrecisionY(out List<int> MantissaPrecision, out List<int> Exponents)
        {
            List<double> MajorTicksY = GetMajorTicksY();
            MantissaPrecision = new List<int>();
            Exponents = new List<int>();
            if (MajorTicksY.Count == 0)
            {
                //Error, do nothing
                return;
            }
            else if (MajorTicksY.Count == 1)
            {
                int ExponentMin = GetBestExponent(MinY);
                int ExponentTick = GetBestExponent(MajorTicksY[0]);
                int ExponentMax = GetBestExponent(MaxY);
                double MinMantissa = MinY / Math.Pow(10, ExponentMin);
                double TickMantissa = MajorTicksY[0] / Math.Pow(10, ExponentTick);
                double MaxMantissa = MaxY / Math.Pow(10, ExponentMax);
                int Precision = Math.Max(ComputePrecisionLinear(MinMantissa, TickMantissa), ComputePrecisionLinear(TickMantissa, MaxMantissa));
                MantissaPrecision.Add(Precision);
                Exponents.Add(ExponentTick);
                return;
            }
            for (int i = 0; i < MajorTicksY.Count; i++)
            {
                Exponents.Add(GetBestExponent(MajorTicksY[i]));
            }
            for (int i = 0; i < MajorTicksY.Count; i++)
            {
                bool HasLeft = i > 0;
                bool HasRight = i < MajorTicksY.Count - 1;
                int ExponentLeft = 0;
                if (HasLeft) { ExponentLeft = Exponents[i - 1]; }
                int ExponentCenter = Exponents[i];
                int ExponentRight = 0;
                if (HasRight) { ExponentRight = Exponents[i + 1]; }
                double MantissaLeft = 0;
                if (HasLeft) { MantissaLeft = MajorTicksY[i-1] / Math.Pow(10, ExponentLeft); }
                // Each mantissa is scaled by its own tick's exponent, so neighbouring mantissas
                // may be on different scales.
                double MantissaCenter = MajorTicksY[i] / Math.Pow(10, ExponentCenter);
                double MantissaRight = 0;
                if (HasRight) { MantissaRight = MajorTicksY[i+1] / Math.Pow(10, ExponentRight); }
                //avoid floating point errors by rounding
                MantissaLeft = Math.Round(MantissaLeft, 6);
                MantissaCenter = Math.Round(MantissaCenter, 6);
                MantissaRight = Math.Round(MantissaRight, 6);
                int PrecisionLeft = 0;
                int PrecisionRight = 0;
                // Example: ticks 0.1, 0.2 and 0.3 all have exponent -1. Dividing 0.3 by 0.1 gives
                // 2.9999999999999996, rounded above to 3, so the gaps are whole and each precision
                // is 0.
                if (HasLeft) { PrecisionLeft = ComputePrecisionLinear(MantissaLeft, MantissaCenter); }
                if (HasRight) { PrecisionRight = ComputePrecisionLinear(MantissaCenter, MantissaRight); }
                MantissaPrecision.Add(Math.Max(PrecisionLeft, PrecisionRight));
            }
            return;
        }

        private int ComputePrecisionLinear(double Num1, double Num2)
        {
            double Spacing = Math.Abs(Num1 - Num2);
            if (Spacing == 0) { return 0; }
            // A whole-number gap needs no digits, so 500 gives 0.
            if (Spacing >= 1 && Spacing == Math.Floor(Spacing)) { return 0; }
            // This gives the digits needed for any other gap: 0.05 needs 2, and 0.5 and 2.5 need 1.
            return Convert.ToInt32(Math.Ceiling(Math.Abs(Math.Log10(Spacing))));
        }

        private int ComputePrecisionLog(double Num1, double Num2)
        {
            // Measures the gap in decades: 100 and 150 differ by about 0.176 decades, whose log10
            // magnitude rounds up to 1. Non-positive inputs use the linear rule.
            if (Num1 <= 0 | Num2 <= 0) { return ComputePrecisionLinear(Num1, Num2); }
            return Convert.ToInt32(Math.Ceiling(Math.Abs(Math.Log10(Math.Abs(Math.Log10(Num1) - Math.Log10(Num2))))));
        }
        #endregion

    }
}
