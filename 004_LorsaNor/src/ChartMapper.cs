/*
 * Maps data values to pixel positions inside a chart rectangle and back, and builds tick lists and
 * label precisions for the axes. The full constructor checks the data limits, stores them, and
 * calls UpdateChartBounds. That method precomputes pixels-per-unit factors for linear, base-10 log
 * and symmetric-log Y scales, while X is always linear. The public Map methods dispatch on InitOK
 * and YAxis to private per-scale helpers that flip Y so larger values sit higher on screen. Tick
 * getters build their lists once and cache them in fields, and the precision methods read those
 * major ticks to decide how many digits labels need.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace LorsaNor
{
    public class ChartMapper
    {
        /// <summary>
        /// Set only after the full constructor's checks pass; while false, the Map methods return
        /// their input cast to the other type and the tick getters return new empty lists.
        /// </summary>
        bool InitOK = false;
        double MinX;
        double MaxX;
        double MinY;
        double MaxY;
        /// <summary>
        /// Data spans; UpdateChartBounds recomputes them and may widen the Y limits first.
        /// </summary>
        double RangeX;
        double RangeY;
        /// <summary>
        /// Lower bound for the positive side of symmetric-log tick lists when the Y range reaches
        /// zero or below.
        /// </summary>
        double ClosestValueToZero;
        /// <summary>
        /// Public so the drawing area can change; call UpdateChartBounds afterwards, since the
        /// scale factors are only computed there.
        /// </summary>
        public Rectangle ChartBounds;

        public ChartAxisType YAxis;

        /// <summary>
        /// log10 of Double.MaxValue (about 308.25), set in the constructor; PlotLogInverse
        /// saturates outside plus or minus this value.
        /// </summary>
        double LogInverseLimit;
        /// <summary>
        /// Width of the near-linear region of the symmetric-log transform; the full constructor
        /// replaces this default.
        /// </summary>
        double SymLog_C = 0.45;
        double SymLogInverseLimit;
        /// <summary>
        /// Pixels per data unit (per decade for LogFactorY, per symmetric-log unit for
        /// SymLogFactorY); each is left unchanged when its span is zero, so it is 0 until a nonzero
        /// span is seen, and the helpers treat 0 as a reason to return the edge.
        /// </summary>
        double LinFactorX;
        double LinFactorY;
        double LogFactorY;
        double SymLogFactorY;

        /// <summary>
        /// Leaves InitOK false, so every mapping is the identity and every tick list is empty.
        /// </summary>
        public ChartMapper()
        {
            //nothing
        }


        /// <summary>
        /// Any NaN or infinite argument, or a minimum above its maximum, returns early with InitOK
        /// false and no field assigned, giving the same identity behaviour as the empty
        /// constructor; equal minimum and maximum pass and are handled by UpdateChartBounds.
        /// </summary>
        public ChartMapper(double _MinX, double _MaxX, double _MinY, double _MaxY, ChartAxisType _YAxis, Rectangle _ChartBounds, double _SymLog_C, double _Log_ClosestToZero)
        {
            if (Double.IsNaN(_MinX) | Double.IsInfinity(_MinX))
            {
                return;
            }

            if (Double.IsNaN(_MaxX) | Double.IsInfinity(_MaxX))
            {
                return;
            }

            if (Double.IsNaN(_MinY) | Double.IsInfinity(_MinY))
            {
                return;
            }

            if (Double.IsNaN(_MaxY) | Double.IsInfinity(_MaxY))
            {
                return;
            }

            if (Double.IsNaN(_SymLog_C) | Double.IsInfinity(_SymLog_C))
            {
                return;
            }

            if (Double.IsNaN(_Log_ClosestToZero) | Double.IsInfinity(_Log_ClosestToZero))
            {
                return;
            }

            if (_MinX > _MaxX)
            {
                return;
            }

            if (_MinY > _MaxY)
            {
                return;
            }

            InitOK = true;
            
            // PlotLog reads no instance state, so it can run before the fields below are assigned.
            LogInverseLimit = PlotLog(Double.MaxValue);

            MinX = _MinX;
            MaxX = _MaxX;
            MinY = _MinY;
            MaxY = _MaxY;
            ChartBounds = _ChartBounds;

            YAxis = _YAxis;

            ClosestValueToZero = _Log_ClosestToZero;
            SymLog_C = _SymLog_C;
            // Must come last: it reads every field assigned above.
            UpdateChartBounds();
        }

        /// <summary>
        /// Recomputes the spans and all scale factors from the current limits and ChartBounds; a Y
        /// span below the tolerance is widened around its midpoint so a single value still gets a
        /// scale, while X is not widened.
        /// </summary>
        public void UpdateChartBounds()
        {
            RangeX = MaxX - MinX;
            RangeY = MaxY - MinY;
            double Tolerance = 0.00001;

            //check to see if range is smaller than tolerance
            if (RangeY < Tolerance)
            {
                // Example: MinY = MaxY = 5 becomes 4.999995 to 5.000005. At very large magnitudes
                // the half-tolerance can vanish in rounding, leaving RangeY at 0, which the Y
                // mapping helpers check for.
                double Mean_Y = MinY + RangeY / 2.0;
                MinY = Mean_Y - Tolerance / 2.0;
                MaxY = Mean_Y + Tolerance / 2.0;
                RangeY = MaxY - MinY;
            }


            // A zero X span leaves LinFactorX as it was; MapXtoPxX_Linear then returns
            // ChartBounds.Left through its RangeX check.
            if (RangeX != 0)
            {
                LinFactorX = ChartBounds.Width / RangeX;
            }

            if (RangeY != 0)
            {
                LinFactorY = ChartBounds.Height / RangeY;
            }

            //log factor needs to be recalculated
            double LogChartHeight = PlotLog(MaxY) - PlotLog(MinY);
            // PlotLog gives 0 for values at or below zero, so with MinY <= 0 this height runs from
            // 0 (log10 of 1) up to log10(MaxY).
            if (LogChartHeight != 0)
            {
                LogFactorY = ChartBounds.Height / LogChartHeight;
            }

            // The limit is the symmetric-log value whose inverse stays finite. Scaling MaxValue by
            // C before PlotSymLog divides by C means x / C never exceeds MaxValue when C <= 1. For
            // C above 1, the inverse of the limit is MaxValue / C. With C = 0 the limit is 0 but
            // is not consulted, because PlotSymLogInverse checks for C = 0 first.
            if (SymLog_C > 1)
            {
                SymLogInverseLimit = Math.Abs(PlotSymLog(Double.MaxValue / SymLog_C));
            }
            else
            {
                SymLogInverseLimit = Math.Abs(PlotSymLog(Double.MaxValue * SymLog_C));
            }

            double SymLogChartHeight = PlotSymLog(MaxY) - PlotSymLog(MinY);
            if (SymLogChartHeight != 0)
            {
                SymLogFactorY = ChartBounds.Height / SymLogChartHeight;
            }

            return;
        }

        /// <summary>
        /// X always maps linearly, whatever YAxis says.
        /// </summary>
        public int MapXtoPxX(double X)
        {
            if (!InitOK)
            {
                return (int)X;
            }
            return MapXtoPxX_Linear(X);
        }


        public double MapPxXtoX(int PxX)
        {
            if (!InitOK)
            {
                return PxX;
            }
            return MapPxXtoX_Linear(PxX);
        }


        /// <summary>
        /// Dispatches on YAxis; a value outside the three handled cases falls back to linear.
        /// </summary>
        public int MapYtoPxY(double Y)
        {
            if (!InitOK)
            {
                return (int)Y;
            }
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return MapYtoPxY_Linear(Y);
                case ChartAxisType.Log:
                    return MapYtoPxY_Log(Y);
                case ChartAxisType.SymLog:
                    return MapYtoPxY_SymLog(Y);
            }
            return MapYtoPxY_Linear(Y);
        }


        /// <summary>
        /// Inverse of MapYtoPxY with the same dispatch; pixels are whole numbers, so converting a
        /// value to pixels and back loses the pixel fraction.
        /// </summary>
        public double MapPxYtoY(int PxY)
        {
            if (!InitOK)
            {
                return PxY;
            }
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return MapPxYtoY_Linear(PxY);
                case ChartAxisType.Log:
                    return MapPxYtoY_Log(PxY);
                case ChartAxisType.SymLog:
                    return MapPxYtoY_SymLog(PxY);
            }
            return MapPxYtoY_Linear(PxY);
        }

        /// <summary>
        /// Offsets X from MinX, scales and shifts by Left; the cast truncates toward zero. Example:
        /// MinX 0, MaxX 10, Width 200, Left 50 give LinFactorX 20, so X = 2.5 maps to 50 + 50 =
        /// 100.
        /// </summary>
        int MapXtoPxX_Linear(double X)
        {
            if (RangeX == 0)
            {
                return ChartBounds.Left;
            }

            if (ChartBounds.Width == 0)
            {
                return ChartBounds.Left;
            }

            if (LinFactorX == 0)
            {
                return ChartBounds.Left;
            }

            return (int)((X - MinX) * LinFactorX + ChartBounds.Left);
        }

        /// <summary>
        /// Inverse of MapXtoPxX_Linear: pixel 100 with the numbers above gives (100 - 50) / 20 + 0
        /// = 2.5; degenerate spans return MinX.
        /// </summary>
        double MapPxXtoX_Linear(int PxX)
        {
            if (RangeX == 0)
            {
                return MinX;
            }

            if (ChartBounds.Width == 0)
            {
                return MinX;
            }

            if (LinFactorX == 0)
            {
                return MinX;
            }

            return (double)(PxX - ChartBounds.Left) / LinFactorX + MinX;
        }

        /// <summary>
        /// Screen Y grows downward, so the offset is subtracted from Height: MinY lands on Bottom
        /// and MaxY on Top. Example: Top 10, Height 200, MinY 0, MaxY 100 give LinFactorY 2; Y = 25
        /// is 50 px up, 200 - 50 = 150, plus Top is 160.
        /// </summary>
        int MapYtoPxY_Linear(double Y)
        {
            if (RangeY == 0)
            {
                return ChartBounds.Bottom;
            }

            if (ChartBounds.Height == 0)
            {
                return ChartBounds.Bottom;
            }

            if (LinFactorY == 0)
            {
                return ChartBounds.Bottom;
            }

            double PxY = ((Y - MinY) * LinFactorY);
            PxY = ChartBounds.Height - PxY;
            return (int)PxY + ChartBounds.Top;
        }

        double MapPxYtoY_Linear(int PxY)
        {
            if (RangeY == 0)
            {
                return MinY;
            }

            if (ChartBounds.Height == 0)
            {
                return MinY;
            }

            if (LinFactorY == 0)
            {
                return MinY;
            }

            // Undo the Top shift and the flip before dividing: pixel 160 above becomes 150, then
            // 200 - 150 = 50, and 50 / 2 + 0 = 25.
            PxY -= ChartBounds.Top;
            PxY = ChartBounds.Height - PxY;
            return (double)(PxY) / LinFactorY + MinY;
        }

        /// <summary>
        /// Works in decades: the offset is (log10(Y) - log10(MinY)) times LogFactorY. Example: MinY
        /// 1, MaxY 1000, Height 300 give LogFactorY 100, so Y = 10 is 100 px up, at Top + 200.
        /// Values at or below zero have no logarithm and go to Bottom.
        /// </summary>
        int MapYtoPxY_Log(double Y)
        {
            if (Y <= 0)
            {
                return ChartBounds.Bottom;
            }
            
            if (RangeY == 0)
            {
                return ChartBounds.Bottom;
            }

            if (ChartBounds.Height == 0)
            {
                return ChartBounds.Bottom;
            }

            if (LogFactorY == 0)
            {
                return ChartBounds.Bottom;
            }



            int PxY = (int)((PlotLog(Y) - PlotLog(MinY)) * LogFactorY);
            PxY = ChartBounds.Height - PxY;
            return PxY + ChartBounds.Top;
        }

        /// <summary>
        /// Pixels below Bottom clamp to MinY and pixels above Top clamp to MaxY before inverting,
        /// so only offsets within the chart height reach PlotLogInverse.
        /// </summary>
        double MapPxYtoY_Log(int PxY)
        {
            if (PxY > ChartBounds.Bottom)
            {
                return MinY;
            }

            if (PxY < ChartBounds.Top)
            {
                return MaxY;
            }
            
            if (RangeY == 0)
            {
                return MinY;
            }

            if (ChartBounds.Height == 0)
            {
                return MinY;
            }

            if (LogFactorY == 0)
            {
                return MinY;
            }

            PxY -= ChartBounds.Top;
            PxY = ChartBounds.Height - PxY;
            // Adds back log10(MinY) and raises 10 to the result: pixel Top + 200 in the example
            // above gives 100 / 100 + 0 = 1, and 10^1 = 10.
            return PlotLogInverse((double)PxY / LogFactorY + PlotLog(MinY));
        }

        /// <summary>
        /// Same flip as the other helpers, on the symmetric-log scale; negative values are mapped
        /// here, unlike in MapYtoPxY_Log.
        /// </summary>
        int MapYtoPxY_SymLog(double Y)
        {
            if (RangeY == 0)
            {
                return ChartBounds.Bottom;
            }

            if (ChartBounds.Height == 0)
            {
                return ChartBounds.Bottom;
            }

            if (SymLogFactorY == 0)
            {
                return ChartBounds.Bottom;
            }


            int PxY = (int)((PlotSymLog(Y) - PlotSymLog(MinY)) * SymLogFactorY);
            PxY = ChartBounds.Height - PxY;
            return PxY + ChartBounds.Top;
        }

        /// <summary>
        /// No clamping to the chart edges here; PlotSymLogInverse saturates only at its overflow
        /// limit.
        /// </summary>
        double MapPxYtoY_SymLog(int PxY)
        {
            if (RangeY == 0)
            {
                return MinY;
            }

            if (ChartBounds.Height == 0)
            {
                return MinY;
            }

            if (SymLogFactorY == 0)
            {
                return MinY;
            }

            PxY -= ChartBounds.Top;
            PxY = ChartBounds.Height - PxY;
            return PlotSymLogInverse((double)PxY / SymLogFactorY + PlotSymLog(MinY));
        }

        /// <summary>
        /// NaN, infinite, zero and negative inputs all give 0, the same as log10(1).
        /// </summary>
        double PlotLog(double x)
        {
            if (Double.IsNaN(x) | Double.IsInfinity(x))
            {
                return 0;
            }

            if (x <= 0)
            {
                return 0;
            }

            return Math.Log10(x);
        }

        /// <summary>
        /// Inverse of PlotLog; NaN or infinite input gives 0, and inputs above LogInverseLimit give
        /// Double.MaxValue rather than overflowing to infinity.
        /// </summary>
        double PlotLogInverse(double y)
        {
            if (Double.IsNaN(y) | Double.IsInfinity(y))
            {
                return 0;
            }

            // Logarithm values below the negated limit return 0; other negative values map to the
            // values between 0 and 1 that they stand for.
            if (y < -LogInverseLimit)
            {
                return 0;
            }

            if (y > LogInverseLimit)
            {
                return Double.MaxValue;
            }

            return Math.Pow(10, y);
        }

        /// <summary>
        /// sign(x) * log10(1 + |x / C|): near zero it is roughly linear, far out it grows like
        /// log10, and negatives mirror positives. Example with C = 1: 9 maps to 1, -9 to -1, 0 to
        /// 0. C = 0 falls back to the plain log.
        /// </summary>
        double PlotSymLog(double x)
        {
            if (Double.IsNaN(x) | Double.IsInfinity(x))
            {
                return 0;
            }

            if (SymLog_C == 0)
            {
                return PlotLog(x);
            }
            return Math.Sign(x) * Math.Log10(1.0 + Math.Abs(x / SymLog_C));
        }

        /// <summary>
        /// Inverse of PlotSymLog, sign(y) * |C| * (10^|y| - 1); with C = 1, y = 1 gives 9. Past
        /// SymLogInverseLimit the result saturates to Double.MaxValue or Double.MinValue, the most
        /// negative double.
        /// </summary>
        double PlotSymLogInverse(double y)
        {
            if (Double.IsNaN(y) | Double.IsInfinity(y))
            {
                return 0;
            }

            if (SymLog_C == 0)
            {
                return PlotLogInverse(y);
            }

            if (y > SymLogInverseLimit)
            {
                return Double.MaxValue;
            }
            if (y < -SymLogInverseLimit)
            {
                return Double.MinValue;
            }

            return Math.Sign(y) * Math.Abs(SymLog_C) * ( -1.0 + Math.Pow(10.0, Math.Abs(y)));
        }


        /// <summary>
        /// Lazily filled caches; nothing shown clears them, so they keep the lists built at first
        /// request, and each getter hands out the cached instance itself.
        /// </summary>
        List<double> MinorTicksX;
        List<double> MajorTicksX;
        List<double> MinorTicksY;
        List<double> MajorTicksY;

        /// <summary>
        /// This and the three getters below return a fresh empty list when InitOK is false,
        /// otherwise the cached list, building it on first call.
        /// </summary>
        public List<double> GetMinorTicksX()
        {
            if (!InitOK)
            {
                return new List<double>();
            }

            if (MinorTicksX != null)
            {
                return MinorTicksX;
            }

            MinorTicksX = CalculateMinorTicksX();
            return MinorTicksX;
        }

        public List<double> GetMajorTicksX()
        {
            if (!InitOK)
            {
                return new List<double>();
            }

            if (MajorTicksX != null)
            {
                return MajorTicksX;
            }

            MajorTicksX = CalculateMajorTicksX();
            return MajorTicksX;
        }

        public List<double> GetMinorTicksY()
        {
            if (!InitOK)
            {
                return new List<double>();
            }

            if (MinorTicksY != null)
            {
                return MinorTicksY;
            }

            MinorTicksY = CalculateMinorTicksY();
            return MinorTicksY;
        }

        public List<double> GetMajorTicksY()
        {
            if (!InitOK)
            {
                return new List<double>();
            }

            if (MajorTicksY != null)
            {
                return MajorTicksY;
            }

            
            MajorTicksY = CalculateMajorTicksY();
            return MajorTicksY;
        }

        /// <summary>
        /// Minor ticks are filtered against a freshly computed major list rather than the cached
        /// one; both come from the same limits.
        /// </summary>
        List<double> CalculateMinorTicksX()
        {
            return FilterMinorTickList(CalculateLinearMinorTicks(MinX, MaxX), CalculateMajorTicksX());
        }

        List<double> CalculateMajorTicksX()
        {
            return CalculateLinearMajorTicks(MinX, MaxX);
        }

        List<double> CalculateMinorTicksY()
        {
            List<double> TicksY = new List<double>();
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    TicksY = CalculateLinearMinorTicks(MinY, MaxY);
                    break;
                case ChartAxisType.Log:
                    TicksY = CalculateLogMinorTicks(MinY, MaxY);
                    break;
                // Same SymLog construction as in CalculateMajorTicksY, with the minor-tick
                // builders on the positive side.
                case ChartAxisType.SymLog:
                    if (MinY > 0)
                    {
                        return CalculateLogMinorTicks(MinY, MaxY);
                    }

                    List<double> MajorTicks;
                    if (MaxY > ClosestValueToZero * 2)
                    {
                        MajorTicks = CalculateLogMinorTicks(ClosestValueToZero, MaxY);
                    }
                    else
                    {
                        MajorTicks = CalculateLinearMinorTicks(0, MaxY);
                    }
                    TicksY = new List<double>(MajorTicks);
                    
                    TicksY.Add(0);
                    if (MinY < 0)
                    {
                        foreach (double MajorValue in MajorTicks)
                        {
                            if (MajorValue < Math.Abs(MinY))
                            {
                                TicksY.Add(MajorValue * -1);
                            }
                        }
                    }
                    TicksY.Sort();
                    break;
            }
            

            return FilterMinorTickList(TicksY, CalculateMajorTicksY());
        }

        List<double> CalculateMajorTicksY()
        {
            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return CalculateLinearMajorTicks(MinY, MaxY);
                case ChartAxisType.Log:
                    return CalculateLogMajorTicks(MinY, MaxY);
                // With MinY above zero the axis is treated as plain log. Otherwise positive ticks
                // come from the log builder starting at ClosestValueToZero when MaxY exceeds twice
                // that value, or from the linear builder starting at 0. Then 0 is added, each
                // positive tick below |MinY| is mirrored as a negative, and the list is sorted.
                case ChartAxisType.SymLog:
                    if (MinY > 0)
                    {
                        return CalculateLogMajorTicks(MinY, MaxY);
                    }
                    List<double> MajorTicks;
                    if (MaxY > ClosestValueToZero * 2)
                    {
                        MajorTicks = CalculateLogMajorTicks(ClosestValueToZero, MaxY);
                    }
                    else
                    {
                        MajorTicks = CalculateLinearMajorTicks(0, MaxY);
                    }
                    // Example: ClosestValueToZero 1, MinY -50, MaxY 500: the log majors from 1 to
                    // 500 are 10, 15, 100, 150; adding 0 and mirroring 10 and 15 gives -15, -10,
                    // 0, 10, 15, 100, 150.
                    List<double> TicksY = new List<double>(MajorTicks);

                    TicksY.Add(0);
                    if (MinY < 0)
                    {
                        foreach (double MajorValue in MajorTicks)
                        {
                            if (MajorValue < Math.Abs(MinY))
                            {
                                TicksY.Add(MajorValue * -1);
                            }
                        }
                    }
                    TicksY.Sort();
                    return TicksY;
            }
            return CalculateLinearMajorTicks(MinY, MaxY);
        }

        /// <summary>
        /// Keeps minor ticks in order, dropping any that Contains finds among the majors; the match
        /// is exact double equality, so a value differing only by rounding stays.
        /// </summary>
        List<double> FilterMinorTickList(List<double> AllMinorTicks, List<double> MajorTicks)
        {
            List<double> FilteredMinorTicks = new List<double>();
            foreach (double MinorTick in AllMinorTicks)
            {
                if (!MajorTicks.Contains(MinorTick))
                {
                    FilteredMinorTicks.Add(MinorTick);
                }
            }
            return FilteredMinorTicks;
        }


        /// <summary>
        /// Picks a round step: the power of ten at or above a tenth of the range normally leaves
        /// Range / Step between 1 and 10. That ratio is then divided by 5, 4 or 2 when small, for 5
        /// to under 16 intervals. Example: 0 to 35 gives 3.5, rounded up to 10; 35 / 10 = 3.5 &lt;
        /// 4, so the step is 2.5 and ticks run 0, 2.5, ..., 35.
        /// </summary>
        List<double> CalculateLinearMajorTicks(double Min, double Max)
        {
            List<double> Ticks = new List<double>();
            double Range = Max - Min;
            double Step = Range / 10.0;
            Step = Math.Pow(10.0, Math.Ceiling(Math.Log10(Step)));
            if (Range / Step < 1)
            {
                Step /= 10;
            }
            else if (Range / Step < 2)
            {
                Step /= 5;
            }
            else if (Range / Step < 4)
            {
                Step /= 4;
            }
            else if (Range / Step < 5)
            {
                Step /= 2;
            }

            // Starts at the step multiple at or below Min, and the loop adds only values inside
            // [Min, Max]. A zero range makes Step 0 and Tick NaN, so every check is false, the
            // loop never runs and the list is empty.
            double Tick = Math.Floor(Min / Step) * Step;
            if ((Max - Tick) / Step > 1000)
            {
                return Ticks; //too many ticks, return empty list
            }
            if (Tick + Step == Tick)
            {
                return Ticks; //numerical problem - will result in infinite loop - return empty list
            }

            while (Tick <= Max)
            {
                if (Tick >= Min & Tick <= Max)
                {
                    Ticks.Add(Tick);
                }
                // Repeated addition can drift by rounding, so later ticks may differ slightly from
                // exact multiples of Step.
                Tick += Step;
                
            }

            return Ticks;
        }

        /// <summary>
        /// Same stepping as CalculateLinearMajorTicks but finer, dividing the round power of ten by
        /// 20, 8 or 5. Example: 0 to 7 gives a power of 1 and a ratio of 7, so the minor step is
        /// 0.2 against a major step of 1.
        /// </summary>
        List<double> CalculateLinearMinorTicks(double Min, double Max)
        {
            List<double> Ticks = new List<double>();
            double Range = Max - Min;
            double Step = Range / 10.0;
            Step = Math.Pow(10.0, Math.Ceiling(Math.Log10(Step)));
            if (Range / Step < 1)
            {
                Step /= 20;
            }
            else if (Range / Step < 2)
            {
                Step /= 20;
            }
            else if (Range / Step < 4)
            {
                Step /= 20;
            }
            else if (Range / Step < 5)
            {
                Step /= 8;
            }
            else
            {
                Step /= 5;
            }

            double Tick = Math.Floor(Min / Step) * Step;
            if ((Max - Tick) / Step > 1000)
            {
                return Ticks; //too many ticks, return empty list
            }
            if (Tick + Step == Tick)
            {
                return Ticks; //numerical problem - will result in infinite loop - return empty list
            }

            while (Tick <= Max)
            {
                if (Tick >= Min & Tick <= Max)
                {
                    Ticks.Add(Tick);
                }
                
                Tick += Step;
            }

            return Ticks;
        }

        /// <summary>
        /// Majors at each power of ten strictly between Min and Max, plus 1.5 times that power when
        /// the span is under three decades; under one decade it uses linear ticks, and non-positive
        /// bounds give an empty list. Example: 1 to 500 spans 2.7 decades; walking down from 1000
        /// gives 10, 15, 100, 150.
        /// </summary>
        List<double> CalculateLogMajorTicks(double Min, double Max)
        {
            List<double> Ticks = new List<double>();
            if (Min <= 0 | Max <= 0)
            {
                return Ticks;
            }

            double Range = Math.Log10(Max) - Math.Log10(Min);
            if (Range < 1)
            {
                return CalculateLinearMajorTicks(Min, Max);
            }

            // Smallest power of ten at or above Max, where the downward walk starts. The check
            // below is true only when that power is infinite or zero, where dividing by ten would
            // never end the loop.
            double MaxNegExp = Math.Pow(10, Math.Ceiling(Math.Log10(Max)));
            if (MaxNegExp / 10.0 == MaxNegExp)
            {
                return Ticks;
            }

            for (double Tick = MaxNegExp; Tick >= Min; Tick /= 10.0)
            {
                if (Tick > Min & Tick < Max)
                {
                    if (Range < 3)
                    {
                        // Inserting at the front while walking downward leaves the list ascending,
                        // with each power placed before its 1.5 multiple.
                        Ticks.Insert(0, Tick * 1.5);
                    }
                    Ticks.Insert(0, Tick);
                }
            }

            return Ticks;
        }

        /// <summary>
        /// Within each decade below a power P, ticks run P, 0.9P, ..., 0.2P in steps of P/10, kept
        /// only strictly between Min and Max; 0.1P is left to the next decade. Example: 1 to 100
        /// gives 2 through 10 and 20 through 90, ascending.
        /// </summary>
        List<double> CalculateLogMinorTicks(double Min, double Max)
        {
            List<double> Ticks = new List<double>();
            if (Min <= 0 | Max <= 0)
            {
                return Ticks;
            }

            double MinPowerMax = Math.Log10(Max);
            double MinPowerMin = Math.Log10(Min);
            if (MinPowerMax - MinPowerMin < 1)
            {
                return CalculateLinearMinorTicks(Min, Max);
            }

            double MaxNegExp = Math.Pow(10, Math.Ceiling(Math.Log10(Max)));
            if (MaxNegExp / 10.0 == MaxNegExp)
            {
                return Ticks;
            }

            for (double MajorTick = MaxNegExp; MajorTick >= Min; MajorTick /= 10.0)
            {
                // Skips a decade where subtracting a tenth no longer changes the value, since the
                // inner loop could then never end.
                if (MajorTick - MajorTick / 10.0 != MajorTick)
                {
                    for (double Tick = MajorTick; Tick > MajorTick / 10.0; Tick -= MajorTick / 10.0)
                    {
                        if (Tick > Min & Tick < Max)
                        {
                            Ticks.Insert(0, Tick);
                        }
                    }
                }
            }

            return Ticks;
        }

        /// <summary>
        /// Returns the number of significant digits to show on tick labels.
        /// </summary>
        public int RequiredLabelPrecisionX()
        {
            // With no major ticks the whole X span sets the precision; with one tick, the larger
            // of the gaps to each limit; otherwise the gap between the first two ticks.
            List<double> TicksX = GetMajorTicksX();
            if (TicksX.Count == 0)
            {
                return ComputePrecisionLinear(MinX, MaxX);
            }
            else if(TicksX.Count == 1)
            {
                return Math.Max(ComputePrecisionLinear(MinX, TicksX[0]),
                    ComputePrecisionLinear(TicksX[0], MaxX));
            }

            switch (YAxis)
            {
                case ChartAxisType.Linear:
                    return ComputePrecisionLinear(TicksX[0], TicksX[1]);
                case ChartAxisType.Log:
                case ChartAxisType.SymLog:
                    return ComputePrecisionLog(TicksX[0], TicksX[1]);
            }
            
            return ComputePrecisionLinear(TicksX[0], TicksX[1]);
        }

        /// <summary>
        /// Formats in scientific notation with one significant digit and parses the part after 'E':
        /// 120 becomes "1E+002" and gives 2. Because of the rounding, 9.6 becomes "1E+001" and
        /// gives 1. Text without exactly one 'E', such as for NaN, gives 0.
        /// </summary>
        public int GetBestExponent(double Value)
        {
            string[] StringParts = Value.ToString("E0", System.Globalization.CultureInfo.InvariantCulture).Split('E');
            if (StringParts.Length != 2)
            {
                return 0;
            }

            int Exponent;
            if (!int.TryParse(StringParts[1], out Exponent))
            {
                return 0;
            }

            return (Exponent);
        }

        /// <summary>
        /// Fills two lists parallel to GetMajorTicksY: each tick's exponent, and the digits its
        /// mantissa needs, which is the larger of its precisions against its neighbours' mantissas.
        /// Both lists are empty when there are no majors, and a single tick gets one entry judged
        /// against MinY and MaxY.
        /// </summary>
        public void GetTickPrecisionY(out List<int> MantissaPrecision, out List<int> Exponents)
        {
            List<double> TicksY = GetMajorTicksY();
            MantissaPrecision = new List<int>();
            Exponents = new List<int>();
            if (TicksY.Count == 0)
            {
                return;
            }

            if (TicksY.Count == 1)
            {
                int MinExponent = GetBestExponent(MinY);
                int MajorExponent = GetBestExponent(TicksY[0]);
                int MaxExponent = GetBestExponent(MaxY);
                double MinYMantissa = MinY / Math.Pow(10, MinExponent);
                double MajorYMantissa = TicksY[0] / Math.Pow(10, MajorExponent);
                double MaxYMantissa = MaxY / Math.Pow(10, MaxExponent);
                int TickPrecision = Math.Max(ComputePrecisionLinear(MinYMantissa, MajorYMantissa),
                    ComputePrecisionLinear(MajorYMantissa, MaxYMantissa));
                MantissaPrecision.Add(TickPrecision);
                Exponents.Add(MajorExponent);
                return;
            }


            // Exponents go first so the second loop can read the neighbours' values.
            for (int c = 0; c < TicksY.Count; c++)
            {
                Exponents.Add(GetBestExponent(TicksY[c]));
            }

            for (int c = 0; c < TicksY.Count; c++)
            {
                bool HasPrevious = c > 0;
                bool HasNext = c < TicksY.Count - 1;
                int PrevExponent = 0;
                if (HasPrevious)
                {
                    PrevExponent = Exponents[c - 1];
                }
                int CurrentExponent = Exponents[c];
                int NextExponent = 0;
                if (HasNext)
                {
                    NextExponent = Exponents[c + 1];
                }

                double PrevMantissa = 0;
                if (HasPrevious)
                {
                    PrevMantissa = TicksY[c - 1] / Math.Pow(10, PrevExponent);
                }
                // Example: ticks 100 and 150 both have exponent 2 and mantissas 1 and 1.5; their
                // gap of 0.5 gives precision 1 to each.
                double CurrentMantissa = TicksY[c] / Math.Pow(10, CurrentExponent);
                double NextMantissa = 0;
                if (HasNext)
                {
                    NextMantissa = TicksY[c + 1] / Math.Pow(10, NextExponent);
                }

                int PrevDiff = 0;
                int NextDiff = 0;
                if (HasPrevious)
                {
                    PrevDiff = ComputePrecisionLinear(PrevMantissa, CurrentMantissa);
                }
                if (HasNext)
                {
                    NextDiff = ComputePrecisionLinear(CurrentMantissa, NextMantissa);
                }
                MantissaPrecision.Add(Math.Max(PrevDiff, NextDiff));
            }
        }

        /// <summary>
        /// Digits from the gap size, ceil(|log10(diff)|): 0.1 gives 1 and 0.05 gives 2. The
        /// absolute value makes a gap of 100 give 2, like 0.01. Equal numbers give 0.
        /// </summary>
        int ComputePrecisionLinear(double Num1, double Num2)
        {
            double Diff = Math.Abs(Num1 - Num2);
            if (Diff == 0)
            {
                return 0;
            }
            return (int) Math.Ceiling(Math.Abs(Math.Log10(Diff)));
        }

        /// <summary>
        /// Measures the gap in decades: 10 and 100 are one decade apart and log10(1) = 0 gives 0,
        /// while 10 and 15 are 0.176 decades apart, giving 1. Non-positive inputs use the linear
        /// rule.
        /// </summary>
        int ComputePrecisionLog(double Num1, double Num2)
        {
            if (Num1 <= 0 | Num2 <= 0)
            {
                return ComputePrecisionLinear(Num1, Num2);
            }

            return (int)Math.Ceiling(Math.Abs(Math.Log10(Math.Abs(Math.Log10(Num1) - Math.Log10(Num2)))));
        }

    }
}
