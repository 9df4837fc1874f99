using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Background;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Plotting;
using static LADRlib.Plotting.CustomFillStyles;

namespace LorsaNor
{
    public partial class SimpleDataChart : UserControl
    {
        #region Ranges and zoom

        public TimePeriod GetCurrentTimeperiod()
        {
            return new TimePeriod(MinX, MaxX);
        }

        /// <summary>
        /// The visible window as a rectangle in data units, its top at MaxY.
        /// </summary>
        public RectangleF ChartRange
        {
            get { return new ChartRange(MinX, MaxX, MinY, MaxY, 0, 0).ToRectangleF(); }
        }

        public void CurrentVerticalRange(out double YBottom, out double YTop)
        {
            YBottom = MinY;
            YTop = MaxY;
        }

        /// <summary>
        /// The extent of everything that can be shown: the project's time range and the range of
        /// the visible signals over it, with the smallest positive value for log axes.
        /// </summary>
        public ChartRange GetChartDisplayLimits()
        {
            if (CachedDisplayLimits != null)
            {
                return CachedDisplayLimits;
            }
            if (ChartProject == null || ChartProject.ProjectData.NumMasses <= 0)
            {
                return new ChartRange();
            }
            double MinNonZero, MaxNonZero, MinValue, MaxValue, MinNonZeroOrDefault;
            if (!AssessVerticalRanges(true, false, out MinNonZero, out MaxNonZero, out MinValue, out MaxValue, out MinNonZeroOrDefault))
            {
                MinValue = 0;
                MaxValue = 1;
            }
            if (MaxValue <= MinValue)
            {
                MaxValue = MinValue + 1;
            }
            CachedDisplayLimits = new ChartRange(ChartProject.ProjectData.MinimumTimepoint, ChartProject.ProjectData.MaximumTimepoint, MinValue, MaxValue, MinNonZeroOrDefault, MinNonZeroOrDefault);
            return CachedDisplayLimits;
        }

        private void ClearCachedDisplayLimits()
        {
            CachedDisplayLimits = null;
        }

        /// <summary>
        /// Scans the signals for their value range: only the visible masses when asked, and over
        /// the periods that set the scale (see GetScalingTimeperiods) or the whole data. Returns
        /// false when no value was found; MinNonZeroOrDefault is then 1.
        /// </summary>
        private bool AssessVerticalRanges(bool OnlyVisibleMasses, bool OnlyScalingTimeperiods, out double MinNonZero, out double MaxNonZero, out double MinValue, out double MaxValue, out double MinNonZeroOrDefault)
        {
            MinNonZero = double.MaxValue;
            MaxNonZero = double.MinValue;
            MinValue = double.MaxValue;
            MaxValue = double.MinValue;
            bool Any = false;
            DataSet Data = SourceData;
            if (Data != null)
            {
                List<TimePeriod> Spans = OnlyScalingTimeperiods ? GetScalingTimeperiods() : null;
                foreach (Isotope Mass in Data.ListOfMasses)
                {
                    if (OnlyVisibleMasses && !MassPlottingParams().IsMassVisible(Mass))
                    {
                        continue;
                    }
                    DataList List = Data.GetMassDataList(Mass);
                    List<double> Values = new List<double>();
                    if (Spans == null)
                    {
                        MaxMinDataStats Stats = List.GetMaxMinStats();
                        if (!Stats.AnyPoints())
                        {
                            continue;
                        }
                        Values.AddRange(new double[] { Stats.MinCPS, Stats.MaxCPS, Stats.MinCPS_NonZero, Stats.MaxCPS_NonZero });
                    }
                    else
                    {
                        foreach (TimePeriod Span in Spans)
                        {
                            foreach (DataPoint DP in List.GetData(Span.StartTime, Span.EndTime))
                            {
                                Values.Add(DP.GetCPSdbl());
                            }
                        }
                    }
                    foreach (double V in Values)
                    {
                        if (double.IsNaN(V) || double.IsInfinity(V))
                        {
                            continue;
                        }
                        Any = true;
                        MinValue = Math.Min(MinValue, V);
                        MaxValue = Math.Max(MaxValue, V);
                        if (V > 0)
                        {
                            MinNonZero = Math.Min(MinNonZero, V);
                            MaxNonZero = Math.Max(MaxNonZero, V);
                        }
                    }
                }
            }
            if (!Any)
            {
                MinValue = 0;
                MaxValue = 1;
            }
            if (MinNonZero == double.MaxValue)
            {
                MinNonZero = 1;
                MaxNonZero = 1;
            }
            MinNonZeroOrDefault = MinNonZero;
            return Any;
        }

        /// <summary>
        /// The visible window, or for the gas blank chart the parts of it the chosen background
        /// scaling looks at (gas blank or analysis periods, where there are any in view).
        /// </summary>
        private List<TimePeriod> GetScalingTimeperiods()
        {
            TimePeriod View = GetCurrentTimeperiod();
            List<TimePeriod> Candidates = null;
            if (ChartFunction == ChartFunction.AssessBackgrounds && ChartProject != null)
            {
                if (BackgroundScaling == ChartBackgroundScaling.BackgroundTimeperiodRange)
                {
                    Candidates = ChartProject.Backgrounds.WorkingTimeSpans;
                }
                else if (BackgroundScaling == ChartBackgroundScaling.AnalysisSignalRange)
                {
                    Candidates = ChartProject.AnalysisLog.GetAllIntegrationperiods();
                }
            }
            List<TimePeriod> Spans = new List<TimePeriod>();
            if (Candidates != null)
            {
                foreach (TimePeriod TP in Candidates)
                {
                    if (View.Intersects(TP))
                    {
                        Spans.Add(TP);
                    }
                }
            }
            if (Spans.Count == 0)
            {
                Spans.Add(View);
            }
            return Spans;
        }

        /// <summary>
        /// The range of the drift-corrected ratios shown in the visible window.
        /// </summary>
        private bool AssessRatioRange(out double MinValue, out double MaxValue, out double MinNonZero)
        {
            MinValue = double.MaxValue;
            MaxValue = double.MinValue;
            MinNonZero = double.MaxValue;
            bool Any = false;
            if (ChartProject != null && CurrentQS != null)
            {
                foreach (MassRatioResultKey Key in VisibleRatios)
                {
                    if (!ChartProject.ProjectData.IsMassDefined(Key.MeasuredRatio.Mass1) || !ChartProject.ProjectData.IsMassDefined(Key.MeasuredRatio.Mass2))
                    {
                        continue;
                    }
                    string Notes;
                    foreach (NormDataPoint NDP in ChartProject.GetDriftCorrectedRatios(CurrentQS, Key.MeasuredRatio.Mass1, Key.MeasuredRatio.Mass2, Key.QuantPurpose, GetCurrentTimeperiod(), out Notes))
                    {
                        if (double.IsNaN(NDP.RatioCPS) || double.IsInfinity(NDP.RatioCPS))
                        {
                            continue;
                        }
                        Any = true;
                        MinValue = Math.Min(MinValue, NDP.RatioCPS);
                        MaxValue = Math.Max(MaxValue, NDP.RatioCPS);
                        if (NDP.RatioCPS > 0)
                        {
                            MinNonZero = Math.Min(MinNonZero, NDP.RatioCPS);
                        }
                    }
                }
            }
            return Any;
        }

        /// <summary>
        /// The range of what the cached elements put on screen (traces, markers, range bars and
        /// period boxes), read back through the mapper. Used where the values come from
        /// calibration models rather than from the signals. Two passes, so that the second is
        /// drawn at a range close to the result.
        /// </summary>
        private bool AssessPlottedRange(out double MinValue, out double MaxValue)
        {
            MinValue = MinY;
            MaxValue = MaxY;
            bool Any = false;
            for (int Pass = 0; Pass < 2; Pass++)
            {
                CreatePlotCaches(false);
                float Top = float.MaxValue;
                float Bottom = float.MinValue;
                List<PlotElement> Elements = new List<PlotElement>(PlotTraceCache);
                Elements.AddRange(PlotMarkerCache);
                Elements.AddRange(PlotHitBoxes);
                Elements.AddRange(PlotOverlay);
                foreach (PlotElement Element in Elements)
                {
                    List<float> Ys = new List<float>();
                    if (Element is PlotTrace && ((PlotTrace)Element).Points != null)
                    {
                        foreach (PointF P in ((PlotTrace)Element).Points)
                        {
                            Ys.Add(P.Y);
                        }
                    }
                    else if (Element is PlotMarker)
                    {
                        Ys.Add(((PlotMarker)Element).Location.Y);
                    }
                    else if (Element is PlotYAxisRangeBar)
                    {
                        Ys.Add(((PlotYAxisRangeBar)Element).Bounds.Top);
                        Ys.Add(((PlotYAxisRangeBar)Element).Bounds.Bottom);
                    }
                    else if (Element is PlotHitBox && ((PlotHitBox)Element).HasSubPlot)
                    {
                        Ys.Add(((PlotHitBox)Element).HitBox.Top);
                        Ys.Add(((PlotHitBox)Element).HitBox.Bottom);
                    }
                    foreach (float Y in Ys)
                    {
                        Top = Math.Min(Top, Y);
                        Bottom = Math.Max(Bottom, Y);
                    }
                }
                if (Top > Bottom)
                {
                    break;
                }
                Any = true;
                MinValue = MapChartYToDataPointY((int)Bottom);
                MaxValue = MapChartYToDataPointY((int)Top);
                if (MaxValue <= MinValue)
                {
                    break;
                }
                MinY = MinValue;
                MaxY = MaxValue;
            }
            return Any;
        }

        /// <summary>
        /// Fits Y to what is shown in the visible window, with a 5% margin; non-negative data keeps
        /// the axis at zero or above and a log axis starts at the smallest positive value.
        /// </summary>
        public void AutoScaleY(bool Render)
        {
            if (ChartProject != null)
            {
                double MinValue, MaxValue, MinNonZero, MaxNonZero, MinNonZeroOrDefault;
                bool Found;
                switch (ChartFunction)
                {
                    case ChartFunction.BrowseRatios:
                        Found = AssessRatioRange(out MinValue, out MaxValue, out MinNonZero);
                        break;
                    case ChartFunction.AssessCalibrations:
                        Found = AssessPlottedRange(out MinValue, out MaxValue);
                        MinNonZero = MinValue > 0 ? MinValue : MaxValue / 1000;
                        break;
                    default:
                        Found = AssessVerticalRanges(true, true, out MinNonZero, out MaxNonZero, out MinValue, out MaxValue, out MinNonZeroOrDefault);
                        break;
                }
                if (Found)
                {
                    SetYFromValueRange(MinValue, MaxValue, MinNonZero);
                }
            }
            RaiseZoomChangedEvent();
            if (Render)
            {
                CreatePlotCaches(true);
            }
        }

        private void SetYFromValueRange(double MinValue, double MaxValue, double MinNonZero)
        {
            if (YAxisType == ChartAxisType.Log)
            {
                MinY = MinNonZero > 0 && MinNonZero != double.MaxValue ? MinNonZero / 1.5 : Math.Max(MaxValue, 1) / 1000;
                MaxY = Math.Max(MaxValue, MinY) * 1.5;
                return;
            }
            double Margin = (MaxValue - MinValue) * 0.05;
            if (Margin <= 0)
            {
                // A flat signal gets a window of 10% of its value, or of 1 around zero.
                Margin = MaxValue != 0 ? Math.Abs(MaxValue) * 0.05 : 0.5;
            }
            MinY = MinValue - Margin;
            MaxY = MaxValue + Margin;
            if (MinValue >= 0 && MinY < 0)
            {
                MinY = 0;
            }
        }

        /// <summary>
        /// Shows the whole project time range with Y fitted to it.
        /// </summary>
        public void AutoScaleBounds()
        {
            ChartRange Limits = GetChartDisplayLimits();
            MinX = Limits.MinX;
            MaxX = Limits.MaxX;
            _ManualZoomInEffect = false;
            AutoScaleY(true);
        }

        /// <summary>
        /// Shows the given time range, ending any manual zoom, with Y fitted to it when asked.
        /// </summary>
        public void SetTimeRange(TimePeriod Span, bool AutoZoomY)
        {
            if (Span == null || Span.EndTime <= Span.StartTime)
            {
                return;
            }
            MinX = Span.StartTime;
            MaxX = Span.EndTime;
            _ManualZoomInEffect = false;
            if (AutoZoomY)
            {
                AutoScaleY(false);
            }
            else
            {
                RaiseZoomChangedEvent();
            }
            CreatePlotCaches(true);
        }

        /// <summary>
        /// Shows ZoomSpan as a manual zoom within ChartSpan, the range a zoom reset returns to.
        /// </summary>
        public void SetTimeRangeAndZoomRange(TimePeriod ChartSpan, TimePeriod ZoomSpan)
        {
            if (ChartSpan == null || ZoomSpan == null || ZoomSpan.EndTime <= ZoomSpan.StartTime)
            {
                return;
            }
            PreManualZoomMinX = ChartSpan.StartTime;
            PreManualZoomMaxX = ChartSpan.EndTime;
            MinX = ZoomSpan.StartTime;
            MaxX = ZoomSpan.EndTime;
            _ManualZoomInEffect = ZoomSpan.StartTime != ChartSpan.StartTime || ZoomSpan.EndTime != ChartSpan.EndTime;
            AutoScaleY(true);
        }

        public void SetZoomByRangeX(double NewMinX, double NewMaxX)
        {
            SetZoomByRangeX(NewMinX, NewMaxX, false);
        }

        /// <summary>
        /// Moves the visible time window; the ends may come in either order. With DeferRedraw the
        /// caller redraws later.
        /// </summary>
        public void SetZoomByRangeX(double NewMinX, double NewMaxX, bool DeferRedraw)
        {
            if (double.IsNaN(NewMinX) || double.IsNaN(NewMaxX) || double.IsInfinity(NewMinX) || double.IsInfinity(NewMaxX) || NewMinX == NewMaxX)
            {
                return;
            }
            MinX = Math.Min(NewMinX, NewMaxX);
            MaxX = Math.Max(NewMinX, NewMaxX);
            RaiseZoomChangedEvent();
            if (!DeferRedraw)
            {
                CreatePlotCaches(true);
            }
        }

        public void SetZoomByRangeY(double NewMinY, double NewMaxY)
        {
            SetZoomByRangeY(NewMinY, NewMaxY, false);
        }

        /// <summary>
        /// Sets the visible value range; a log axis keeps its lower end above zero.
        /// </summary>
        public void SetZoomByRangeY(double NewMinY, double NewMaxY, bool DeferRedraw)
        {
            if (double.IsNaN(NewMinY) || double.IsNaN(NewMaxY) || double.IsInfinity(NewMinY) || double.IsInfinity(NewMaxY) || NewMinY == NewMaxY)
            {
                return;
            }
            MinY = Math.Min(NewMinY, NewMaxY);
            MaxY = Math.Max(NewMinY, NewMaxY);
            if (YAxisType == ChartAxisType.Log && MinY <= 0)
            {
                MinY = Math.Min(GetChartDisplayLimits().ClosestValueToZero, MaxY / 10);
            }
            RaiseZoomChangedEvent();
            if (!DeferRedraw)
            {
                CreatePlotCaches(true);
            }
        }

        /// <summary>
        /// Zooms to a box given by two pixel corners in any order. The time range before the
        /// first manual zoom is kept for ResetManualZoom.
        /// </summary>
        private void SetManualZoomWithMouse(int X1, int X2, int Y1, int Y2)
        {
            if (Math.Abs(X2 - X1) < 3 || Math.Abs(Y2 - Y1) < 3)
            {
                return;
            }
            double NewMinX = MapChartXToDataPointX(Math.Min(X1, X2));
            double NewMaxX = MapChartXToDataPointX(Math.Max(X1, X2));
            double NewMaxY = MapChartYToDataPointY(Math.Min(Y1, Y2));
            double NewMinY = MapChartYToDataPointY(Math.Max(Y1, Y2));
            if (!_ManualZoomInEffect)
            {
                PreManualZoomMinX = MinX;
                PreManualZoomMaxX = MaxX;
            }
            _ManualZoomInEffect = true;
            MinX = NewMinX;
            MaxX = NewMaxX;
            SetZoomByRangeY(NewMinY, NewMaxY);
        }

        private void ResetManualZoom()
        {
            if (_ManualZoomInEffect)
            {
                MinX = PreManualZoomMinX;
                MaxX = PreManualZoomMaxX;
            }
            _ManualZoomInEffect = false;
            AutoScaleY(true);
        }

        public bool ManualZoomInEffect
        {
            get { return _ManualZoomInEffect; }
        }

        #endregion

        #region Chart function and data shown

        public void SetChartFunction(ChartFunction NewFunction)
        {
            ChartFunction = NewFunction;
            InvalidatePlotCaches();
        }

        public void SetChartDisplayType(ChartDataType NewType)
        {
            ChartDisplayType = NewType;
            ClearCachedDisplayLimits();
            InvalidatePlotCaches();
        }

        /// <summary>
        /// Other display types differ in scale (counts or ratios), so Y is fitted again.
        /// </summary>
        public void SetChartDisplayTypeAndUpdate(ChartDataType NewType)
        {
            SetChartDisplayType(NewType);
            AutoScaleY(true);
        }

        public ChartDataType GetChartDisplayType()
        {
            return ChartDisplayType;
        }

        /// <summary>
        /// Names the quant setup whose internal standards and clean-up settings the processed
        /// display types use.
        /// </summary>
        public void SetNormDataQS(string QSName)
        {
            NormalisedDataQSToUse = QSName;
            InvalidatePlotCaches();
        }

        public string GetNormDataQS()
        {
            return NormalisedDataQSToUse;
        }

        public void SetCleanedUpDataNumPassesAndUpdate(int NumPasses)
        {
            CleanedUpDataNumPasses = NumPasses;
            AutoScaleY(true);
        }

        public int GetCleanedUpDataNumPasses()
        {
            return CleanedUpDataNumPasses;
        }

        public void SetStandalonePlottingParams(MassColouration PlottingParams)
        {
            UseStandalonePlottingParams = true;
            StandalonePlottingParams = PlottingParams.Clone();
        }

        public void SetChartYAxisType(ChartAxisType NewType)
        {
            YAxisType = NewType;
            InvalidatePlotCaches();
        }

        public void SetChartYAxisTypeAndUpdate(ChartAxisType NewType)
        {
            YAxisType = NewType;
            AutoScaleY(true);
        }

        public ChartAxisType GetChartYAxisType()
        {
            return YAxisType;
        }

        public void SetDrawingQuality(SmoothingMode Quality)
        {
            DrawingQuality = Quality;
            RequestRedraw();
        }

        public void SetDrawingQualityAndUpdate(SmoothingMode Quality)
        {
            DrawingQuality = Quality;
            CreatePlotCaches(true);
        }

        public void SetPadding(Padding NewPadding)
        {
            ChartPadding = NewPadding;
            InvalidatePlotCaches();
        }

        #endregion

        #region Backgrounds and calibrations

        public void SetBackgroundViewStyle(ChartBackgroundViewStyle ViewStyle)
        {
            BackgroundViewStyle = ViewStyle;
            InvalidatePlotCaches();
        }

        /// <summary>
        /// Shows the given backgrounds of one mass, Y scaled as asked.
        /// </summary>
        public void SetBackgroundViewSingleMassMultiBackgrounds(List<BackgroundObject> Backgrounds, Isotope Mass, ChartBackgroundScaling Scaling)
        {
            BackgroundViewStyle = ChartBackgroundViewStyle.SingleMassMultiBackgrounds;
            CurrentBackgrounds = Backgrounds ?? new List<BackgroundObject>();
            CurrentBackgroundMass = Mass;
            BackgroundScaling = Scaling;
            if (Mass != null)
            {
                MassPlottingParams().ShowOneMass(Mass);
            }
            AutoScaleY(false);
            InvalidatePlotCaches();
        }

        /// <summary>
        /// Shows the gas blank means of all visible masses, the given one highlighted.
        /// </summary>
        public void SetBackgroundViewMultiMassMultiBackground(Isotope HiLightedMass, ChartBackgroundScaling Scaling)
        {
            BackgroundViewStyle = ChartBackgroundViewStyle.MultiMassBackgroundSummary;
            CurrentBackgrounds = new List<BackgroundObject>();
            CurrentBackgroundMass = null;
            BackgroundScaling = Scaling;
            HiLightOnly(HiLightedMass);
            AutoScaleY(false);
            InvalidatePlotCaches();
        }

        public void SetCalibrationViewStyle(ChartCalibrationViewStyle ViewStyle)
        {
            CalibrationViewStyle = ViewStyle;
            InvalidatePlotCaches();
        }

        /// <summary>
        /// Shows the calibrations of one ratio (and laser set-up, when given) against the
        /// measured mass.
        /// </summary>
        public void SetCalibrationViewSingleRatioMultiCalibrations(QuantSetup QS, MassRatioResultKey RatioKey, LaserParams SomeLaserParams)
        {
            CalibrationViewStyle = ChartCalibrationViewStyle.SingleMassMultiCalibrations;
            CurrentQS = QS;
            CurrentCalibrationKey = RatioKey;
            CurrentCalibrationLaserParams = SomeLaserParams;
            CurrentCalibrations = new List<CalibrationObject>();
            if (QS != null && RatioKey != null && ChartProject != null)
            {
                CurrentCalibrations = ChartProject.Calibrations.GetCalibrationsForRatio(QS, RatioKey, SomeLaserParams, QS.GetCalibrationsParamsMask(RatioKey));
                MassPlottingParams().ShowOneMass(RatioKey.Mass ?? RatioKey.MeasuredRatio.Mass1);
            }
            AutoScaleY(false);
            InvalidatePlotCaches();
        }

        /// <summary>
        /// Shows every trace element's calibration ratios, the given mass highlighted.
        /// </summary>
        public void SetCalibrationViewMultiMassMultiCalibration(QuantSetup QS, Isotope HiLightedMass)
        {
            CalibrationViewStyle = ChartCalibrationViewStyle.MultiMassCalibrationSummary;
            CurrentQS = QS;
            CurrentCalibrationKey = null;
            CurrentCalibrations = new List<CalibrationObject>();
            HiLightOnly(HiLightedMass);
            AutoScaleY(false);
            InvalidatePlotCaches();
        }

        /// <summary>
        /// Shows the calibration ratios of the setup's U-Pb and quantified ratios, those of the
        /// given numerator mass highlighted. The summary draws every enabled ratio of the setup,
        /// so the purpose only names the list the caller shows.
        /// </summary>
        public void SetCalibrationViewMultiRatioMultiCalibration(QuantSetup QS, Isotope HiLightedMass, QuantificationPurpose QuantPurpose)
        {
            CalibrationViewStyle = ChartCalibrationViewStyle.MultiRatioCalibrationSummary;
            CurrentQS = QS;
            CurrentCalibrationKey = null;
            CurrentCalibrations = new List<CalibrationObject>();
            HiLightOnly(HiLightedMass);
            AutoScaleY(false);
            InvalidatePlotCaches();
        }

        private void HiLightOnly(Isotope Mass)
        {
            if (Mass != null)
            {
                MassPlottingParams().HiLightOneMass(Mass);
            }
            else
            {
                MassPlottingParams().UnHiLightAllMasses();
            }
        }

        #endregion

        #region Highlight time periods and guidelines

        public void SetShowHighlightTimeperiods(bool Show)
        {
            _ShowHighlightTimeperiods = Show;
            InvalidatePlotCaches();
        }

        public void SetHighlightTimeperiodColour(Color Colour)
        {
            HighlightTimeperiodColour = Colour;
            RequestRedraw();
        }

        /// <summary>
        /// The chart keeps its own copies, so edits on the chart reach the owner only through
        /// HighlightTimeperiodChanged. Null clears them.
        /// </summary>
        public void SetHighlightTimeperiodsAsCopy(List<TimePeriod> Timeperiods)
        {
            SetHighlightTimeperiodsAsCopy(Timeperiods, null, null);
        }

        public void SetHighlightTimeperiodsAsCopy(List<TimePeriod> Timeperiods, List<Color> Colours)
        {
            SetHighlightTimeperiodsAsCopy(Timeperiods, Colours, null);
        }

        /// <summary>
        /// Colours and fills go with the periods of the same index; periods without one use the
        /// chart's highlight colour and a plain fill.
        /// </summary>
        public void SetHighlightTimeperiodsAsCopy(List<TimePeriod> Timeperiods, List<Color> Colours, List<FillStyle> Fills)
        {
            HighlightTimeperiods = CopyTimeperiods(Timeperiods, 0);
            HighlightColours = Colours == null ? null : new List<Color>(Colours);
            HighlightFills = Fills == null ? null : new List<FillStyle>(Fills);
            InvalidatePlotCaches();
        }

        public void ClearHighlightTimeperiods()
        {
            SetHighlightTimeperiodsAsCopy(null, null, null);
        }

        public void SetShowGuidelines(bool Show)
        {
            _ShowGuidelines = Show;
            RequestRedraw();
        }

        public void SetGuidelines(List<Tuple<GuideLineType, double, LineProperties, string>> Guidelines)
        {
            _Guidelines = Guidelines == null ? new List<Tuple<GuideLineType, double, LineProperties, string>>() : new List<Tuple<GuideLineType, double, LineProperties, string>>(Guidelines);
            RequestRedraw();
        }

        public void AddGuideline(GuideLineType Type, double Position, LineProperties Line, string Label)
        {
            _Guidelines.Add(new Tuple<GuideLineType, double, LineProperties, string>(Type, Position, Line, Label));
            _ShowGuidelines = true;
            RequestRedraw();
        }

        public void ClearGuidelines()
        {
            _Guidelines.Clear();
            RequestRedraw();
        }

        public List<Tuple<GuideLineType, double, LineProperties, string>> GetGuidelines()
        {
            return _Guidelines;
        }

        /// <summary>
        /// The guideline list itself, so callers can clear it.
        /// </summary>
        public List<Tuple<GuideLineType, double, LineProperties, string>> GuideLinesY
        {
            get { return _Guidelines; }
        }

        private List<Tuple<double, string, string>> GetAnnotations()
        {
            return _Annotations;
        }

        #endregion

        #region Display options

        public void SetShowGrid(bool Show) { ShowGrid = Show; RequestRedraw(); }
        public void SetShowGridAndUpdate(bool Show) { ShowGrid = Show; CreatePlotCaches(true); }
        public bool GetShowGrid() { return ShowGrid; }

        public void SetShowScale(bool Show) { ShowScale = Show; RequestRedraw(); }
        public void SetShowScaleAndUpdate(bool Show) { ShowScale = Show; CreatePlotCaches(true); }
        public bool GetShowScale() { return ShowScale; }

        public void SetShowTicks(bool Show) { ShowTicks = Show; RequestRedraw(); }

        /// <summary>
        /// The trace under the cursor is looked up in a table built with the caches, so they are
        /// rebuilt.
        /// </summary>
        public void SetShowCursorAndUpdate(bool Show) { ShowCursor = Show; CreatePlotCaches(true); }
        public bool GetShowCursor() { return ShowCursor; }

        public void SetShowLegendAndUpdate(bool Show) { ShowLegend = Show; CreatePlotCaches(true); }
        public bool GetShowLegend() { return ShowLegend; }

        public void SetShowPointMarkersAndUpdate(bool Show) { ShowPointMarkers = Show; CreatePlotCaches(true); }
        public bool GetShowPointMarkers() { return ShowPointMarkers; }

        public void SetShowLaserTimes(bool Show) { ShowLaserTimes = Show; InvalidatePlotCaches(); }
        public void SetShowLaserTimesAndUpdate(bool Show) { ShowLaserTimes = Show; CreatePlotCaches(true); }
        public bool GetShowLaserTimes() { return ShowLaserTimes; }

        public void SetShowSumData(bool Show) { ShowSumData = Show; InvalidatePlotCaches(); }
        public void SetShowSumDataAndUpdate(bool Show) { ShowSumData = Show; CreatePlotCaches(true); }
        public bool GetShowSumData() { return ShowSumData; }

        public void SetShowAncillaryChartAndUpdate(bool Show) { ShowAncillaryChart = Show; CreatePlotCaches(true); }
        public bool GetShowAncillaryChart() { return ShowAncillaryChart; }

        public void SetShowDownHoleWindow(bool Show) { ShowDownHoleWindow = Show; InvalidatePlotCaches(); }
        public bool GetShowDownHoleWindow() { return ShowDownHoleWindow; }

        /// <summary>
        /// Kept for the callers; the sample name is drawn whenever the window lies in one sample.
        /// </summary>
        public void SetShowSampleTitles(bool Show) { ShowSampleTitles = Show; }

        #endregion
    }
}
