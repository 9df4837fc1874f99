/*
 * Holds the state of a time-series chart control: the visible window in data units, the display
 * mode and its processing settings, what is shown, what the mouse may do, highlight and marker
 * periods, and caches of plot elements in pixels. InitControl binds a profile and project,
 * UpdateGUI drops processed data and cached limits and then rebuilds the plot caches, and OnPaint
 * hands the drawing to RenderChart. SourceData returns either the project's raw data or a
 * processed set for the visible masses over the current time period, and reuses that set until a
 * key built from the settings, window and masses changes. Edits made on the chart go into project
 * objects and are announced through WasEdited, whose subscriber then handles the redraw. Clone and
 * the SetupFor methods turn a copy of a chart into an inset or a preview strip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Background;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Plotting;
using LADRlib.Processing.CleanUp;
using static LorsaNor.Helpers.GUIEvents;
using static LADRlib.Plotting.CustomFillStyles;
using SelectionRange = LADRlib.Data.SelectionRange;

namespace LorsaNor
{
    /// <summary>
    /// Core part of the chart: its state, set-up, events and the data it draws. The drawing itself
    /// is in RenderChart and CreatePlotCaches, the mouse handling in the other parts.
    /// </summary>
    public partial class SimpleDataChart : UserControl
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set by InitControl; with a null project, SourceData returns null and AnythingToShow
        /// returns false.
        /// </summary>
        private Profile ChartProfile;
        private Project ChartProject;

        // The visible window in data units: time along X, the plotted value along Y.
        private double MinX = 0;
        private double MaxX = 1;
        private double MinY = 0;
        private double MaxY = 1;
        /// <summary>
        /// Zero for a window with no width; RaiseZoomChangedEvent guards against dividing by it.
        /// </summary>
        private double RangeX { get { return MaxX - MinX; } }
        private ChartAxisType YAxisType = ChartAxisType.Linear;
        private ChartMapper ChartMapper = new ChartMapper();
        private ChartMapper AncillaryChartMapper = new ChartMapper();
        /// <summary>
        /// InitControl and UpdateGUI clear it through ClearCachedDisplayLimits before the limits
        /// are read again.
        /// </summary>
        private ChartRange CachedDisplayLimits;

        private ChartFunction ChartFunction = ChartFunction.BrowseSignals;
        private ChartDataType ChartDisplayType = ChartDataType.RawSignal;
        /// <summary>
        /// Names the quantification setup that the processed display types use; it is looked up by
        /// name in CreateProcessedSourceData.
        /// </summary>
        private string NormalisedDataQSToUse = "";
        /// <summary>
        /// Number of passes handed to the clean-up routines and shown in the axis description.
        /// </summary>
        private int CleanedUpDataNumPasses = 3;
        /// <summary>
        /// The processed set built by SourceData, kept together with the key that it was built for.
        /// </summary>
        private DataSet ProcessedSourceData;
        private string ProcessedSourceDataKey = "";

        private ChartBackgroundViewStyle BackgroundViewStyle = ChartBackgroundViewStyle.SingleMassMultiBackgrounds;
        private ChartCalibrationViewStyle CalibrationViewStyle = ChartCalibrationViewStyle.SingleMassMultiCalibrations;
        private ChartBackgroundScaling BackgroundScaling = ChartBackgroundScaling.FullSignalRange;
        /// <summary>
        /// UpdateObjects fetches the background and calibration lists again from the project, using
        /// CurrentBackgroundMass and CurrentCalibrationKey.
        /// </summary>
        private List<BackgroundObject> CurrentBackgrounds = new List<BackgroundObject>();
        private BackgroundObject CurrentBackground;
        private Isotope CurrentBackgroundMass;
        private List<CalibrationObject> CurrentCalibrations = new List<CalibrationObject>();
        private CalibrationObject CurrentCalibration;
        private MassRatioResultKey CurrentCalibrationKey;
        private LaserParams CurrentCalibrationLaserParams;

        public QuantSetup CurrentQS;
        public AnalysisLogEntry CurrentAnalysisLogEntry;
        public List<MassRatioResultKey> VisibleRatios = new List<MassRatioResultKey>();
        public RadiogenicDecayReaction ChartAxesY2DecayChain;

        /// <summary>
        /// When true, the chart uses its own copy of the mass colours, so an inset can show other
        /// masses without changing the project's.
        /// </summary>
        public bool UseStandalonePlottingParams;
        private MassColouration StandalonePlottingParams;

        // Size and look; ResolutionFactor scales marker, icon and margin sizes for larger saved images.
        public float ResolutionFactor = 1;
        public float LineWidth = 1;
        public Font ChartFont = new Font(Fonts.SafeFontFamilyName, 8.25F);
        /// <summary>
        /// Margins around the plot area, in the order left 90, top 50, right 25, bottom 50 pixels;
        /// the bottom margin also separates the ancillary chart.
        /// </summary>
        private Padding ChartPadding = new Padding(90, 50, 25, 50);
        /// <summary>
        /// Zero when no legend is drawn; set by CalculateLegendWidth.
        /// </summary>
        private int LegendWidth;
        private int LegendPadding = 4;
        private int LegendRowHeight = 16;
        private int LegendColumnWidth = 90;
        private bool Legend_SortByFinalIntensity = true;
        private bool Legend_HideOffChartMasses = false;
        private float HiLightElementWidthMod = 3;
        private string ChartSigFigsFormatString = "G5";
        private SmoothingMode DrawingQuality = SmoothingMode.HighSpeed;
        public bool SavingRender;
        /// <summary>
        /// Set by SetupForSliderPreview.
        /// </summary>
        private bool IsSliderPreview;
        private int RenderFrameNumber;

        public string ChartAxisTitleX1 = "";
        public string ChartAxisTitleX2 = "";
        public string ChartAxisTitleY1 = "";
        public string ChartAxisTitleY2 = "";
        public bool UseCustomAxesTitles;

        private bool ShowGrid;
        private bool ShowTicks = true;
        private bool ShowScale = true;
        private bool ShowCursor;
        private bool ShowLegend = true;
        private bool ShowPointMarkers;
        private bool ShowLaserTimes;
        private bool ShowSumData;
        private bool ShowSpikes;
        private bool ShowAncillaryChart;
        private bool ShowDownHoleWindow;
        private bool ShowSampleTitles = true;
        private bool _ShowHighlightTimeperiods;
        private bool _ShowGuidelines;
        private bool _ShowAnnotations = true;
        public bool ShowSignalWithBackgroundsOrCalibrations;
        /// <summary>
        /// Set by both SetupFor methods for insets and preview strips.
        /// </summary>
        private bool SuppressButtons;

        // What the user may do with the mouse.
        public bool AllowZoom = true;
        public bool AllowGlobalDrag;
        public bool CanEditLaserTimes;
        public bool CanEditHighlightTimeperiods;
        public bool AllowEditedHighlightTimeperiodsToOverlap;
        public bool AllowNewHighlightTimeperiodsToOverlap;
        public bool AddSelectionAsNewHighlightTimeperiods;
        public ChartSelectionType SelectionType = ChartSelectionType.None;
        public DoubleClickAction CurrentDoubleClickAction = DoubleClickAction.None;
        private ChartZoomingMode ScrollWheelZoomingMode = ChartZoomingMode.Both;

        // Time periods drawn over the data. Highlights can be edited, markers are only shown, and
        // when AllowedHighlightTimeperiods holds periods, edited highlights must stay inside them.
        private List<TimePeriod> HighlightTimeperiods;
        private List<Color> HighlightColours;
        private List<FillStyle> HighlightFills;
        private Color HighlightTimeperiodColour = LookAndFeel.HiLightShade;
        public List<TimePeriod> MarkerTimeperiods;
        public List<TimePeriod> AllowedHighlightTimeperiods;
        /// <summary>
        /// Clone copies the guideline list but leaves annotations empty.
        /// </summary>
        private List<Tuple<GuideLineType, double, LineProperties, string>> _Guidelines = new List<Tuple<GuideLineType, double, LineProperties, string>>();
        private List<Tuple<double, string, string>> _Annotations = new List<Tuple<double, string, string>>();

        // Mouse interaction state.
        private Point CurrentMousePosition = Point.Empty;
        private Keys CurrentKeys = Keys.None;
        private ChartDraggingAction CurrentDraggingAction = ChartDraggingAction.None;
        private Point DraggingActionStart = Point.Empty;
        private HighlightTimeperiodEditVal TimeperiodEdit;
        private const int MouseEditPixelThreshold = 4;
        /// <summary>
        /// Held in data units; CurrentSelection_px maps it to pixels.
        /// </summary>
        private SelectionRange CurrentSelection;
        private BackgroundBoundary DraggingBackgroundBoundary;
        private CalibrationBoundary DraggingCalibrationBoundary;
        private double? DraggingLaserAerosolStartTime;
        private double? DraggingLaserStableSignalTime;
        private List<TimePeriod> GlobalDragHighlightSnapshot;
        private List<TimePeriod> GlobalDragMarkerSnapshot;
        private PlotHitBox InAHitBoxBox;
        private PlotAnnotation InAPlotAnnotation;

        // Zoom state. A manual zoom remembers the time range it was started from, so a reset
        // returns there; a temporary zoom lasts only while the Control key is held.
        private bool _ManualZoomInEffect;
        private double PreManualZoomMinX;
        private double PreManualZoomMaxX;
        private bool TempZoomApplied;
        private double PreTempZoomMinX;
        private double PreTempZoomMaxX;

        // Cached plot elements, in pixels, rebuilt by CreatePlotCaches.
        private List<PlotTrace> PlotTraceCache = new List<PlotTrace>();
        private List<PlotMarker> PlotMarkerCache = new List<PlotMarker>();
        private List<PlotHitBox> PlotHitBoxes = new List<PlotHitBox>();
        private List<PlotAnnotation> PlotAnnotationCache = new List<PlotAnnotation>();
        private List<PlotElement> PlotUnderlay = new List<PlotElement>();
        private List<PlotElement> PlotOverlay = new List<PlotElement>();
        private List<PlotTrace> AncillaryPlotTraceCache = new List<PlotTrace>();
        private List<PlotMarker> AncillaryPlotMarkerCache = new List<PlotMarker>();
        private PlotSubPlot CurrentSubPlot;
        private TraceIDTable HoverHitTable = new TraceIDTable();
        /// <summary>
        /// A fresh CachedPlotState marks every cache stale, as InitControl and InvalidatePlotCaches
        /// do.
        /// </summary>
        private CachedPlotState PlotCacheState = new CachedPlotState();
        /// <summary>
        /// The last string from CreateVisibleMassString that UpdateGUI saw; a different one raises
        /// VisibleElementsChanged.
        /// </summary>
        private string LastVisibleMassString;

        /// <summary>
        /// Set by FormSavingAndClosing; it stops OnWasEdited from redrawing a closing chart that
        /// nobody listens to.
        /// </summary>
        private bool IsFormSavingAndClosing;

        #endregion

        #region Events

        public event SimpleDataChartWasEditedEventHandler WasEdited;
        public event HighlightTimeperiodChangedEventHandler HighlightTimeperiodChanged;
        public event ZoomChangedEventHandler ZoomChanged;
        public event GlobalDragEventHandler GlobalDrag;
        public event MassSelectionChangedEventHandler NewMassesHiLighted;
        public event EventHandler VisibleElementsChanged;
        public event EventHandler PlotElementsChanged;

        /// <summary>
        /// With a subscriber, the subscriber is responsible for the redraw; without one the chart
        /// redraws itself.
        /// </summary>
        private void OnWasEdited(SimpleDataChartWasEditedUserAction UserAction)
        {
            if (WasEdited != null)
            {
                WasEdited(this, new SimpleDataChartWasEditedEventArgs(UserAction));
            }
            else if (!IsFormSavingAndClosing)
            {
                UpdateGUI();
            }
        }

        private void OnHighlightTimeperiodChanged(HighlightTimeperiodChangedEventArgs e)
        {
            if (HighlightTimeperiodChanged != null)
            {
                HighlightTimeperiodChanged(this, e);
            }
            // Redraws whether or not anyone listens, because this chart draws the periods itself.
            RequestRedraw();
        }

        private void OnGlobalDrag(GlobalDragEventArgs e)
        {
            if (GlobalDrag != null)
            {
                GlobalDrag(this, e);
            }
        }

        private void OnNewMassesHighLighted()
        {
            if (NewMassesHiLighted != null)
            {
                MassSelectionChangedEventArgs e = new MassSelectionChangedEventArgs();
                // Listeners get the highlighted masses from the colouring in use, whether
                // standalone or the project's.
                e.CurrentlyHiLightedMasses = MassPlottingParams().GetHiLightedMasses();
                NewMassesHiLighted(this, e);
            }
            else
            {
                // Without a listener, the chart rebuilds its own plot caches so that the new
                // highlighting shows.
                CreatePlotCaches(true);
            }
        }

        private void OnPlotElementsChanged()
        {
            if (PlotElementsChanged != null)
            {
                PlotElementsChanged(this, EventArgs.Empty);
            }
        }

        private void OnVisibleElementsChanged()
        {
            if (VisibleElementsChanged != null)
            {
                VisibleElementsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tells listeners the view window (View*) within the whole data range (Absolute*).
        /// </summary>
        private void RaiseZoomChangedEvent()
        {
            if (ZoomChanged == null)
            {
                return;
            }
            // The absolute range comes from GetChartDisplayLimits; the view range is the current
            // window.
            ChartRange Limits = GetChartDisplayLimits();
            ZoomChangedEventArgs e = new ZoomChangedEventArgs();
            e.AbsoluteMinX = Limits.MinX;
            e.AbsoluteMaxX = Limits.MaxX;
            e.AbsoluteMinY = Limits.MinY;
            e.AbsoluteMaxY = Limits.MaxY;
            e.ViewMinX = MinX;
            e.ViewMaxX = MaxX;
            e.ViewMinY = MinY;
            e.ViewMaxY = MaxY;
            // The zoom factor is the whole range over the visible range: 100 s of data with 20 s
            // visible gives 5, and a zero-width window gives 1 instead of dividing by zero.
            e.ViewZoomFactorX = RangeX != 0 ? Limits.RangeX / RangeX : 1;
            // Same rule for Y; a flat window reports 1.
            e.ViewZoomFactorY = MaxY != MinY ? Limits.RangeY / (MaxY - MinY) : 1;
            ZoomChanged(this, e);
        }

        #endregion

        #region Set-up

        public SimpleDataChart()
        {
            InitializeComponent();
            // The wheel handler is attached in code.
            this.MouseWheel += new MouseEventHandler(this.SimpleDataChart_MouseWheel);
        }

        /// <summary>
        /// A new project starts on its whole time range with Y fitted to the data; the same project
        /// again keeps the current view.
        /// </summary>
        public void InitControl(Profile _ChartProfile, Project _ChartProject)
        {
            // Projects are compared by reference: binding the same object again keeps zoom and
            // selection, while a different one resets them.
            bool NewProject = !ReferenceEquals(ChartProject, _ChartProject);
            ChartProfile = _ChartProfile;
            ChartProject = _ChartProject;
            // Processed data and cached limits belong to the previous binding and are dropped in
            // both cases.
            ProcessedSourceData = null;
            ClearCachedDisplayLimits();
            if (NewProject && ChartProject != null)
            {
                ChartRange Limits = GetChartDisplayLimits();
                // The new project opens on the whole data range in both axes.
                MinX = Limits.MinX;
                MaxX = Limits.MaxX;
                MinY = Limits.MinY;
                MaxY = Limits.MaxY;
                // Manual zoom is cleared so that a reset does not return to the old project's
                // times.
                _ManualZoomInEffect = false;
                ClearSelection();
            }
            // All caches are marked stale without requesting a redraw.
            PlotCacheState = new CachedPlotState();
        }

        /// <summary>
        /// Rebuilds everything drawn from the project, after the project or the chart settings
        /// changed.
        /// </summary>
        public void UpdateGUI()
        {
            // Dropping ProcessedSourceData makes SourceData rebuild even when its key is
            // unchanged, since the project data underneath may have changed.
            ProcessedSourceData = null;
            ClearCachedDisplayLimits();
            string VisibleMasses = CreateVisibleMassString();
            // VisibleElementsChanged is raised only when the visible or highlighted masses
            // actually differ.
            if (VisibleMasses != LastVisibleMassString)
            {
                LastVisibleMassString = VisibleMasses;
                OnVisibleElementsChanged();
            }
            CreatePlotCaches(true);
        }

        /// <summary>
        /// Edits made on the chart go straight into the project's objects; the objects shown are
        /// fetched again (a split or merge replaces them) and listeners are told.
        /// </summary>
        private void UpdateObjects(SimpleDataChartWasEditedUserAction UserAction)
        {
            if (ChartProject != null)
            {
                // Backgrounds are fetched again only when a mass is being shown.
                if (CurrentBackgroundMass != null)
                {
                    CurrentBackgrounds = ChartProject.Backgrounds.GetApplicableBackgrounds(CurrentBackgroundMass);
                }
                if (CurrentCalibrationKey != null && CurrentQS != null)
                {
                    // Calibrations need both a ratio key and a quantification setup; the setup
                    // also supplies the parameter mask for that ratio.
                    CurrentCalibrations = ChartProject.Calibrations.GetCalibrationsForRatio(CurrentQS, CurrentCalibrationKey, CurrentCalibrationLaserParams, CurrentQS.GetCalibrationsParamsMask(CurrentCalibrationKey));
                }
            }
            OnWasEdited(UserAction);
        }

        /// <summary>
        /// Passes the last edits on before the form closes; the chart does not redraw after this.
        /// </summary>
        public void FormSavingAndClosing()
        {
            // Set before UpdateObjects, so its OnWasEdited skips the self-redraw when nobody
            // listens.
            IsFormSavingAndClosing = true;
            UpdateObjects(SimpleDataChartWasEditedUserAction.FormSavingAndClosing);
        }

        /// <summary>
        /// A new chart showing the same project the same way; annotations, selections and
        /// listeners are not copied.
        /// </summary>
        public SimpleDataChart Clone()
        {
            SimpleDataChart Copy = new SimpleDataChart();
            Copy.Size = this.Size;
            Copy.ChartProfile = ChartProfile;
            Copy.ChartProject = ChartProject;
            Copy.MinX = MinX;
            Copy.MaxX = MaxX;
            Copy.MinY = MinY;
            Copy.MaxY = MaxY;
            Copy.YAxisType = YAxisType;
            Copy.ChartFunction = ChartFunction;
            Copy.ChartDisplayType = ChartDisplayType;
            Copy.NormalisedDataQSToUse = NormalisedDataQSToUse;
            Copy.CleanedUpDataNumPasses = CleanedUpDataNumPasses;
            Copy.BackgroundViewStyle = BackgroundViewStyle;
            Copy.CalibrationViewStyle = CalibrationViewStyle;
            Copy.BackgroundScaling = BackgroundScaling;
            // The lists are new, so adding to or removing from one chart's list leaves the other's
            // alone; the objects in them stay shared.
            Copy.CurrentBackgrounds = new List<BackgroundObject>(CurrentBackgrounds);
            Copy.CurrentBackground = CurrentBackground;
            Copy.CurrentBackgroundMass = CurrentBackgroundMass;
            Copy.CurrentCalibrations = new List<CalibrationObject>(CurrentCalibrations);
            Copy.CurrentCalibration = CurrentCalibration;
            Copy.CurrentCalibrationKey = CurrentCalibrationKey;
            Copy.CurrentCalibrationLaserParams = CurrentCalibrationLaserParams;
            Copy.CurrentQS = CurrentQS;
            Copy.CurrentAnalysisLogEntry = CurrentAnalysisLogEntry;
            Copy.VisibleRatios = new List<MassRatioResultKey>(VisibleRatios);
            Copy.ChartAxesY2DecayChain = ChartAxesY2DecayChain;
            Copy.UseStandalonePlottingParams = UseStandalonePlottingParams;
            if (StandalonePlottingParams != null)
            {
                // Standalone colours are cloned so that the copy can change its visible masses on
                // its own.
                Copy.StandalonePlottingParams = StandalonePlottingParams.Clone();
            }
            Copy.ResolutionFactor = ResolutionFactor;
            Copy.LineWidth = LineWidth;
            Copy.ChartFont = ChartFont;
            Copy.ChartPadding = ChartPadding;
            Copy.DrawingQuality = DrawingQuality;
            Copy.ChartAxisTitleX1 = ChartAxisTitleX1;
            Copy.ChartAxisTitleX2 = ChartAxisTitleX2;
            Copy.ChartAxisTitleY1 = ChartAxisTitleY1;
            Copy.ChartAxisTitleY2 = ChartAxisTitleY2;
            Copy.UseCustomAxesTitles = UseCustomAxesTitles;
            Copy.ShowGrid = ShowGrid;
            Copy.ShowTicks = ShowTicks;
            Copy.ShowScale = ShowScale;
            Copy.ShowLegend = ShowLegend;
            Copy.ShowPointMarkers = ShowPointMarkers;
            Copy.ShowLaserTimes = ShowLaserTimes;
            Copy.ShowSumData = ShowSumData;
            Copy.ShowSpikes = ShowSpikes;
            Copy.ShowAncillaryChart = ShowAncillaryChart;
            Copy.ShowDownHoleWindow = ShowDownHoleWindow;
            Copy.ShowSampleTitles = ShowSampleTitles;
            Copy._ShowHighlightTimeperiods = _ShowHighlightTimeperiods;
            Copy._ShowGuidelines = _ShowGuidelines;
            Copy.ShowSignalWithBackgroundsOrCalibrations = ShowSignalWithBackgroundsOrCalibrations;
            Copy.SuppressButtons = SuppressButtons;
            Copy.AllowZoom = AllowZoom;
            // Periods are copied with a zero shift into new lists; AllowedHighlightTimeperiods is
            // handed over as the same list.
            Copy.HighlightTimeperiods = CopyTimeperiods(HighlightTimeperiods, 0);
            Copy.HighlightColours = HighlightColours == null ? null : new List<Color>(HighlightColours);
            Copy.HighlightFills = HighlightFills == null ? null : new List<FillStyle>(HighlightFills);
            Copy.HighlightTimeperiodColour = HighlightTimeperiodColour;
            Copy.MarkerTimeperiods = CopyTimeperiods(MarkerTimeperiods, 0);
            Copy.AllowedHighlightTimeperiods = AllowedHighlightTimeperiods;
            Copy._Guidelines = new List<Tuple<GuideLineType, double, LineProperties, string>>(_Guidelines);
            // The origin of a manual zoom is copied, so a reset in the copy returns to the same
            // range.
            Copy._ManualZoomInEffect = _ManualZoomInEffect;
            Copy.PreManualZoomMinX = PreManualZoomMinX;
            Copy.PreManualZoomMaxX = PreManualZoomMaxX;
            return Copy;
        }

        /// <summary>
        /// Turns a clone into the small inset a hit box opens: only the given masses over the
        /// given period, without buttons, legend or cursor.
        /// </summary>
        public void SetupForSubPlot(int Width, int Height, TimePeriod TP, List<Isotope> Masses)
        {
            this.Size = new Size(Width, Height);
            SuppressButtons = true;
            ShowLegend = false;
            ShowCursor = false;
            ShowAncillaryChart = false;
            _ShowHighlightTimeperiods = false;
            _ShowGuidelines = false;
            MarkerTimeperiods = null;
            UseCustomAxesTitles = true;
            ChartAxisTitleX1 = ChartAxisTitleX2 = ChartAxisTitleY1 = ChartAxisTitleY2 = "";
            // Narrower margins for a small inset: left 60, top 20, right 10, bottom 20.
            ChartPadding = new Padding(60, 20, 10, 20);
            ChartFunction = ChartFunction.BrowseSignals;
            UseStandalonePlottingParams = true;
            // Cloned from the colours in use and then narrowed to the given masses, so the source
            // of the clone keeps its own visible masses.
            StandalonePlottingParams = MassPlottingParams().Clone();
            StandalonePlottingParams.ShowMasses(Masses);
            MinX = TP.StartTime;
            MaxX = TP.EndTime;
            _ManualZoomInEffect = false;
            // Y is fitted last, once the masses and the time window are set.
            AutoScaleY(false);
        }

        /// <summary>
        /// Turns a clone into the slider's preview strip: the whole project on the whole control,
        /// with nothing but the traces.
        /// </summary>
        public void SetupForSliderPreview()
        {
            IsSliderPreview = true;
            SuppressButtons = true;
            ShowScale = false;
            ShowTicks = false;
            ShowGrid = false;
            ShowCursor = false;
            ShowLegend = false;
            ShowPointMarkers = false;
            ShowLaserTimes = false;
            ShowAncillaryChart = false;
            _ShowHighlightTimeperiods = false;
            _ShowGuidelines = false;
            MarkerTimeperiods = null;
            ClearSelection();
            UseCustomAxesTitles = true;
            ChartAxisTitleX1 = ChartAxisTitleX2 = ChartAxisTitleY1 = ChartAxisTitleY2 = "";
            // No padding, so the traces fill the whole control.
            ChartPadding = new Padding(0);
            ChartFunction = ChartFunction.BrowseSignals;
            ChartRange Limits = GetChartDisplayLimits();
            // The window covers the whole data range in both axes.
            MinX = Limits.MinX;
            MaxX = Limits.MaxX;
            MinY = Limits.MinY;
            MaxY = Limits.MaxY;
            _ManualZoomInEffect = false;
        }

        #endregion

        #region Drawing support

        /// <summary>
        /// The plot rectangle in pixels: the control less its padding, less the legend on the
        /// right and, when the ancillary chart shows, less the band below for it.
        /// </summary>
        public Rectangle ChartBounds
        {
            get
            {
                // Legend space adds a 10-pixel gap and LegendPadding: a LegendWidth of 90 takes
                // 104 pixels.
                int LegendSpace = LegendWidth > 0 ? LegendWidth + 10 + LegendPadding : 0;
                int ChartWidth = this.Width - ChartPadding.Horizontal - LegendSpace;
                int ChartHeight = this.Height - ChartPadding.Vertical;
                if (AncillaryChartShown())
                {
                    // With the ancillary chart shown, the main plot keeps 70 % of the height left
                    // after one more bottom padding: a control 600 high with top and bottom
                    // padding 50 gives 500, then (500 - 50) × 0.7 = 315.
                    ChartHeight = (int)((ChartHeight - ChartPadding.Bottom) * 0.7);
                }
                // Negative sizes on a small control are clamped to zero, which AnythingToShow
                // treats as nothing to draw.
                return new Rectangle(ChartPadding.Left, ChartPadding.Top, Math.Max(ChartWidth, 0), Math.Max(ChartHeight, 0));
            }
        }

        /// <summary>
        /// The ancillary chart sits below the main one, a bottom padding apart, with the same
        /// width; empty while it is not shown.
        /// </summary>
        private Rectangle AncillaryChartBounds
        {
            get
            {
                if (!AncillaryChartShown())
                {
                    return Rectangle.Empty;
                }
                Rectangle Main = ChartBounds;
                // Continuing the example, the main plot spans 50 to 365, so the ancillary one
                // starts at 415 and is 600 - 50 - 415 = 135 high.
                int Top = Main.Bottom + ChartPadding.Bottom;
                return new Rectangle(Main.Left, Top, Main.Width, Math.Max(this.Height - ChartPadding.Bottom - Top, 0));
            }
        }

        private bool AncillaryChartShown()
        {
            // Needs the option turned on, a project, and ancillary data in it.
            return ShowAncillaryChart && ChartProject != null && ChartProject.AncillaryData.AnyData();
        }

        /// <summary>
        /// The legend is only drawn for ratio charts; it takes as many columns as the visible
        /// masses need at one row each.
        /// </summary>
        private void CalculateLegendWidth()
        {
            LegendWidth = 0;
            if (ChartFunction != ChartFunction.BrowseRatios || !ShowLegend || ChartProject == null)
            {
                return;
            }
            // Counts the visible masses of SourceData, which may build the processed set.
            int Keys = MassPlottingParams().GetVisibleMasses(SourceData).Count;
            if (Keys <= 0)
            {
                return;
            }
            // The number of rows that fit the height, at least one: 600 high with padding 100 and
            // LegendPadding 4 gives 496 / 16 = 31 rows.
            int RowsPerColumn = Math.Max(1, (this.Height - ChartPadding.Vertical - LegendPadding) / LegendRowHeight);
            // Ceiling division: 40 masses at 31 rows per column need 2 columns, so the legend is
            // 180 pixels wide.
            int Columns = (Keys + RowsPerColumn - 1) / RowsPerColumn;
            LegendWidth = Columns * LegendColumnWidth;
        }

        /// <summary>
        /// Moves the rectangle, keeping its size, so that it lies inside the control.
        /// </summary>
        private Rectangle ForceRectangleToFitControl(Rectangle Rec)
        {
            // Right and bottom are checked first, so a rectangle larger than the control ends up
            // against the left or top edge.
            if (Rec.Right > this.Width)
            {
                Rec.X = this.Width - Rec.Width;
            }
            if (Rec.Left < 0)
            {
                Rec.X = 0;
            }
            if (Rec.Bottom > this.Height)
            {
                Rec.Y = this.Height - Rec.Height;
            }
            if (Rec.Top < 0)
            {
                Rec.Y = 0;
            }
            return Rec;
        }

        private bool AnythingToShow()
        {
            if (ChartProject == null)
            {
                return false;
            }
            // Reading SourceData can build the processed set.
            DataSet Data = SourceData;
            return Data != null && Data.NumMasses > 0 && ChartBounds.Width > 0 && ChartBounds.Height > 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            RenderChart(e.Graphics);
        }

        public void RequestRedraw()
        {
            // Invalidate only queues a paint.
            this.Invalidate();
        }

        private void DemandRedraw()
        {
            this.Invalidate();
            // Update paints at once, before returning.
            this.Update();
        }

        /// <summary>
        /// Marks the cached elements stale, so the next paint rebuilds them.
        /// </summary>
        private void InvalidatePlotCaches()
        {
            // A new state object matches nothing cached.
            PlotCacheState = new CachedPlotState();
            RequestRedraw();
        }

        /// <summary>
        /// A highlight is filled in its own colour (or the chart's highlight colour) and, when one
        /// is set, its fill style; the caller disposes both.
        /// </summary>
        private void GetHighlightTimeperodBrushAndPen(int Index, out Brush HighlightBrush, out Pen HighlightPen)
        {
            Color Col = HighlightTimeperiodColour;
            // An index beyond the colour list falls back to the chart's highlight colour.
            if (HighlightColours != null && Index < HighlightColours.Count)
            {
                Col = HighlightColours[Index];
            }
            FillStyle Fill = FillStyle.None;
            if (HighlightFills != null && Index < HighlightFills.Count)
            {
                Fill = HighlightFills[Index];
            }
            // The fill uses the colour at alpha 96 and 48 out of 255, so the data stays visible
            // beneath it; the pen is opaque at the line width.
            HighlightBrush = GetBrush(Fill, Color.FromArgb(96, Col), Color.FromArgb(48, Col));
            HighlightPen = new Pen(Col, LineWidth);
        }

        /// <summary>
        /// The visible masses in order, highlighted ones marked, so the cache can tell when they
        /// change.
        /// </summary>
        public string CreateVisibleMassString()
        {
            if (ChartProject == null)
            {
                return "";
            }
            StringBuilder Masses = new StringBuilder();
            // Reads the project's full data rather than SourceData, so the string does not depend
            // on processing or the window.
            foreach (Isotope Mass in MassPlottingParams().GetVisibleMasses(ChartProject.ProjectData))
            {
                Masses.Append(Mass.ToString());
                if (MassPlottingParams().IsMassHiLighted(Mass))
                {
                    // Two masses with the second one highlighted give "A;B*;", so a highlight
                    // change alone also changes the string.
                    Masses.Append('*');
                }
                Masses.Append(';');
            }
            return Masses.ToString();
        }

        private string GetMainAxisTitle()
        {
            // Ratio, calibration and background charts are labelled by their function before the
            // display type is looked at.
            switch (ChartFunction)
            {
                case ChartFunction.BrowseRatios:
                case ChartFunction.AssessCalibrations:
                    return "Ratio";
                case ChartFunction.AssessBackgrounds:
                    return "Intensity (CPS)";
            }
            switch (ChartDisplayType)
            {
                case ChartDataType.InternalStandardNormalised:
                case ChartDataType.InternalStandardNormalisedCleanedUp:
                case ChartDataType.InternalStandardNormalisedDownHoleCorrected:
                    return "Ratio to Internal Standard";
                default:
                    return "Intensity (CPS)";
            }
        }

        /// <summary>
        /// Names the processing of the signals shown; empty for raw signals and non-signal charts.
        /// </summary>
        private string GetMainAxisDescription()
        {
            if (ChartFunction == ChartFunction.BrowseRatios || ChartFunction == ChartFunction.AssessCalibrations)
            {
                return "";
            }
            switch (ChartDisplayType)
            {
                case ChartDataType.BackgroundSubtractedSignal:
                    return "Background subtracted";
                case ChartDataType.CleanedUpRawSignal:
                    // The description names the number of passes and the setup used.
                    return "Cleaned up (" + CleanedUpDataNumPasses + " passes, " + NormalisedDataQSToUse + ")";
                case ChartDataType.InternalStandardNormalised:
                    return "Normalised to internal standard (" + NormalisedDataQSToUse + ")";
                case ChartDataType.InternalStandardNormalisedCleanedUp:
                    return "Normalised and cleaned up (" + CleanedUpDataNumPasses + " passes, " + NormalisedDataQSToUse + ")";
                case ChartDataType.InternalStandardNormalisedDownHoleCorrected:
                    return "Normalised and down-hole corrected (" + NormalisedDataQSToUse + ")";
                default:
                    return "";
            }
        }

        private Rectangle CurrentSelection_px
        {
            get
            {
                if (CurrentSelection == null)
                {
                    return Rectangle.Empty;
                }
                int X1 = (int)MapDataPointXToChartX(CurrentSelection.TP1);
                int X2 = (int)MapDataPointXToChartX(CurrentSelection.TP2);
                // Counts2 goes to Y1 and Counts1 to Y2, then Min and Max order both pairs, so the
                // rectangle is the same whichever corner the selection started from.
                int Y1 = (int)MapDataPointYToChartY(CurrentSelection.Counts2);
                int Y2 = (int)MapDataPointYToChartY(CurrentSelection.Counts1);
                return Rectangle.FromLTRB(Math.Min(X1, X2), Math.Min(Y1, Y2), Math.Max(X1, X2), Math.Max(Y1, Y2));
            }
        }

        private void ClearSelection()
        {
            CurrentSelection = null;
        }

        /// <summary>
        /// A global drag moves copies of the periods taken when it starts, by the distance from
        /// the start, so the moves do not add up.
        /// </summary>
        private void TakeGlobalDragSnapshot()
        {
            GlobalDragHighlightSnapshot = CopyTimeperiods(HighlightTimeperiods, 0);
            GlobalDragMarkerSnapshot = CopyTimeperiods(MarkerTimeperiods, 0);
        }

        private void ApplyGlobalDragSnapshot(double DeltaX)
        {
            if (GlobalDragHighlightSnapshot != null)
            {
                // Each move starts again from the snapshot with the full distance: dragging 2 s
                // and then 3 s further shifts the originals by 5 s, not the already moved periods
                // again.
                HighlightTimeperiods = CopyTimeperiods(GlobalDragHighlightSnapshot, DeltaX);
            }
            if (GlobalDragMarkerSnapshot != null)
            {
                MarkerTimeperiods = CopyTimeperiods(GlobalDragMarkerSnapshot, DeltaX);
            }
        }

        private void ClearGlobalDragSnapshots()
        {
            GlobalDragHighlightSnapshot = null;
            GlobalDragMarkerSnapshot = null;
        }

        private static List<TimePeriod> CopyTimeperiods(List<TimePeriod> Periods, double Shift)
        {
            if (Periods == null)
            {
                // A missing list stays null, so "none set" is kept apart from an empty list.
                return null;
            }
            List<TimePeriod> Copy = new List<TimePeriod>(Periods.Count);
            foreach (TimePeriod TP in Periods)
            {
                // Shift(0) is how plain copies are made.
                Copy.Add(TP.Shift(Shift));
            }
            return Copy;
        }

        #endregion

        #region Data shown

        /// <summary>
        /// The project's mass colours, or the chart's own copy when it keeps standalone ones (made
        /// from the project's on first use).
        /// </summary>
        public MassColouration MassPlottingParams()
        {
            if (UseStandalonePlottingParams)
            {
                // The copy is made from the project's colours the first time it is asked for.
                if (StandalonePlottingParams == null && ChartProject != null)
                {
                    StandalonePlottingParams = ChartProject.MassPlottingParams.Clone();
                }
                if (StandalonePlottingParams != null)
                {
                    return StandalonePlottingParams;
                }
            }
            if (ChartProject == null)
            {
                // With no project, a new empty colouring is returned on each call, so changes made
                // to it are lost.
                return new MassColouration();
            }
            return ChartProject.MassPlottingParams;
        }

        /// <summary>
        /// The signals drawn: the project's data for raw signals, otherwise the visible masses
        /// over the visible window processed as the display type asks (built again when the
        /// window, masses or settings change).
        /// </summary>
        public DataSet SourceData
        {
            get
            {
                if (ChartProject == null)
                {
                    return null;
                }
                if (ChartDisplayType == ChartDataType.RawSignal)
                {
                    // Raw signals are the project's own data and are never cached.
                    return ChartProject.ProjectData;
                }
                // The key includes the window, so panning or zooming rebuilds the set, e.g.
                // "InternalStandardNormalised|QS1|3|0|120|A;B*;".
                string Key = ChartDisplayType + "|" + NormalisedDataQSToUse + "|" + CleanedUpDataNumPasses + "|" + MinX + "|" + MaxX + "|" + CreateVisibleMassString();
                if (ProcessedSourceData == null || Key != ProcessedSourceDataKey)
                {
                    ProcessedSourceData = CreateProcessedSourceData();
                    ProcessedSourceDataKey = Key;
                }
                return ProcessedSourceData;
            }
        }

        private DataSet CreateProcessedSourceData()
        {
            DataSet Processed = new DataSet();
            // LoadingData stays true while masses are added, and NewDataLoaded completes the set
            // at the end.
            Processed.LoadingData = true;
            // Processing covers only the current time period, not the whole project.
            TimePeriod TP = GetCurrentTimeperiod();
            // A setup that is not found gives null: the cleaned-up display then adds no masses,
            // and the normalised types find no internal standard.
            QuantSetup QS = ChartProject.QuantificationSetups.GetByName(NormalisedDataQSToUse);
            foreach (Isotope Mass in MassPlottingParams().GetVisibleMasses(ChartProject.ProjectData))
            {
                DataList Raw = ChartProject.ProjectData.GetMassDataList(Mass);
                Isotope IS = QS == null ? null : QS.GetInternalStandard(Mass);
                DataList List = null;
                switch (ChartDisplayType)
                {
                    case ChartDataType.BackgroundSubtractedSignal:
                        List = new DataList(Mass);
                        List.MassData = new List<DataPoint>();
                        // Each point is cloned before its CPS is reduced by the background at its
                        // own time, so the project data stays unchanged.
                        foreach (DataPoint DP in Raw.GetData(TP.StartTime, TP.EndTime, true))
                        {
                            DataPoint NewDP = DP.Clone();
                            NewDP.SetCPS(ValueMath.Subtract(NewDP.GetCPS(), new Value(ChartProject.GetBackgroundValue(Mass, DP.TimePoint))));
                            List.MassData.Add(NewDP);
                        }
                        break;
                    case ChartDataType.CleanedUpRawSignal:
                        // The clean-up thresholds come from the setup's options, so without a
                        // setup the mass is left out.
                        if (QS == null)
                        {
                            break;
                        }
                        // A clone of the window is cleaned in place.
                        List = Raw.Clone(TP.StartTime, TP.EndTime);
                        ChartProject.CleanUpRawData(List, CleanUpSignalOptionFactory.NewRawVersion2(CleanedUpDataNumPasses,
                            QS.QuantOptions.GetOption("CleanUp.002.SignalCleanUpThreshold").DoubleValue,
                            QS.QuantOptions.GetOption("CleanUp.002.MinSignalError").DoubleValue,
                            ChartProject.LogBookLedger.GetSampleBreakPoints()));
                        break;
                    case ChartDataType.InternalStandardNormalised:
                    case ChartDataType.InternalStandardNormalisedCleanedUp:
                        // The mass is left out when it has no internal standard or the standard
                        // has no data in the project.
                        if (IS == null || !ChartProject.ProjectData.IsMassDefined(IS))
                        {
                            break;
                        }
                        List = ChartProject.GetFastNormData(Mass, IS, TP);
                        // The normalised list is cleaned in place for the cleaned-up variant.
                        if (ChartDisplayType == ChartDataType.InternalStandardNormalisedCleanedUp)
                        {
                            CleanUpSignal.CleanUpFastNormData_v2(List, CleanedUpDataNumPasses,
                                QS.QuantOptions.GetOption("CleanUp.002.SignalCleanUpThreshold").DoubleValue,
                                QS.QuantOptions.GetOption("CleanUp.002.MinSignalError").DoubleValue,
                                ChartProject.LogBookLedger.GetSampleBreakPoints());
                        }
                        break;
                    case ChartDataType.InternalStandardNormalisedDownHoleCorrected:
                        // Same rule as for the plain normalised types.
                        if (IS == null || !ChartProject.ProjectData.IsMassDefined(IS))
                        {
                            break;
                        }
                        GetDataErrorType Error;
                        List = new DataList(Mass);
                        List.MassData = new List<DataPoint>();
                        // A ratio is kept as counts over a dwell of 1, so it reads back as its CPS.
                        foreach (NormDataPoint NDP in ChartProject.GetCorrectedNormDataList(QS, Mass, IS, TP, QuantificationPurpose.TraceElementAnalysis, null, out Error))
                        {
                            DataPoint DP = new DataPoint(NDP.TimePoint, NDP.RatioCPS);
                            DP.DwellTime = 1;
                            // Sweep numbers are carried over so the points line up with the raw
                            // sweeps.
                            DP.SweepNumber = NDP.SweepNumber;
                            DP.ProjectSweepNumber = NDP.ProjectSweepNumber;
                            List.MassData.Add(DP);
                        }
                        break;
                }
                // A mass whose case produced no list is missing from the processed set rather than
                // shown empty.
                if (List != null)
                {
                    // The list is keyed by the displayed mass, as raw data lists are.
                    List.Element = Mass;
                    Processed.Masses.Add(List);
                }
            }
            Processed.LoadingData = false;
            Processed.NewDataLoaded();
            return Processed;
        }

        #endregion
    }
}
