/*
 * A WinForms control that draws a concordia diagram: a curve sampled from the Concordia model in
 * PlotConcordia, axes with tick labels, black age dots, measured ratio points or their binned and
 * error summaries, reference age standards, and clickable zoom buttons. The shared state is
 * ValueBounds, the visible window in ratio units. The SetZoom methods, Zoom, the Alt-drag
 * selection and ZoomToConcordia write it, and every paint reads it through MapXtoChart and
 * MapYtoChart to turn ratios into pixels inside GetChartBounds. Callers assign PlotConcordia
 * before zooming by ages or painting, then feed data through the Plot or Set methods. During a
 * paint, EstimateConcordiaSlope caches the curve's on-screen direction, and MoveLabelRec later
 * uses it to push overlapping labels away from the curve.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Misc;
using LADRlib.MathLib;
using LADRlib.Plotting;
using LADRlib.Util;
using LorsaNor.Helpers;

namespace LorsaNor.RadiogenicDating
{
	/// <summary>
	/// Keeps its own copies of the age and ratio lists, because SetAges and SetRatios copy elements
	/// with AddRange. Later edits to a caller's lists therefore show up only after another Set or
	/// Plot call.
	/// </summary>
	public class ConcordiaPlot : UserControl
	{
		/// <summary>
		/// A named reference age drawn by PlotAgeStandard. Age.Number places the marker on the
		/// curve, and ShowUncertainty adds a shaded shape built from the curve points at Number +
		/// PositiveError and Number − NegativeError.
		/// </summary>
		public class ConcordiaPlotAgeStandard
		{
			public string StandardName;

			public Value Age;

			public bool ShowUncertainty;
		}

		/// <summary>
		/// Chooses which spread PlotErrors scales by ErrorMultiplier: the group's standard
		/// deviation or its standard error.
		/// </summary>
		public enum ErrorCalcType
		{
			StandardDeviation,
			StandardError
		}

		/// <summary>
		/// None makes PlotErrors return before it draws anything, including the group label.
		/// Ellipse draws only when both axes of the group are valid. Cross draws the X bar and the
		/// Y bar independently, each only when its own axis is valid.
		/// </summary>
		public enum ErrorDisplayType
		{
			None,
			Ellipse,
			Cross
		}

		/// <summary>
		/// Selects which standards list OnPaint draws. None draws neither list.
		/// </summary>
		public enum AgeStandardDisplay
		{
			None,
			Project,
			Profile
		}

		private IContainer components;

		/// <summary>
		/// Screen DPI divided by 96, clamped to the range 1 to 10 by the constructor. It scales
		/// padding, fonts, marker sizes, tick lengths and legend spacing.
		/// </summary>
		public float ResolutionFactor = 1f;

		/// <summary>
		/// Base pen width. The constructor multiplies it once by 1, 2 or 3 depending on
		/// ResolutionFactor.
		/// </summary>
		public float LineWidth = 1f;

		/// <summary>
		/// Pixel margin on every side between the control edge and the plotting rectangle. It
		/// leaves room for tick labels, axis titles, the legend and the zoom buttons, and the
		/// constructor scales it once by ResolutionFactor.
		/// </summary>
		public int ChartPadding = 80;

		public int ChartFontSize = 16;

		/// <summary>
		/// Must be set before SetZoomByAges, before SetZoomByAgesAndRatios with ages, and before
		/// painting. When it is null, OnPaint clears to white and returns.
		/// </summary>
		public Concordia PlotConcordia;

		/// <summary>
		/// Copied into the main ratio group on every paint. It picks red-to-blue graduated markers
		/// over plain grey ones.
		/// </summary>
		public bool ShowGraduatedPalleteForSingleRatios = true;

		public bool ShowStdDevEllipseForBinnedRatios = true;

		public ErrorDisplayType ErrorDisplay = ErrorDisplayType.Ellipse;

		public ErrorCalcType ErrorCalc = ErrorCalcType.StandardError;

		/// <summary>
		/// Number of sigmas used for error bars and ellipses. With the default of 2 and a standard
		/// error of 0.001, a bar spans the mean ± 0.002.
		/// </summary>
		public double ErrorMultiplier = 2.0;

		/// <summary>
		/// For the main group: 0 plots every point, 1 draws a single error summary, and larger
		/// values average the points into that many moving bins. Binning happens only when there
		/// are more valid points than bins.
		/// </summary>
		public int NumRatioBins;

		/// <summary>
		/// When true, PlotErrors prints the group means, spreads and Rho in a red box at the top of
		/// the chart.
		/// </summary>
		public bool ShowRhos;

		public AgeStandardDisplay ShowAgeStandards = AgeStandardDisplay.Project;

		public List<ConcordiaPlotAgeStandard> ProjectAgeStandards = new List<ConcordiaPlotAgeStandard>();

		public List<ConcordiaPlotAgeStandard> ProfileAgeStandards = new List<ConcordiaPlotAgeStandard>();

		/// <summary>
		/// Ages drawn as plain black dots on the curve. SetAges replaces them.
		/// </summary>
		private List<double> AgesToShow = new List<double>();

		private List<double> XaxisRatios = new List<double>();

		private List<double> YaxisRatios = new List<double>();

		/// <summary>
		/// Extra groups drawn after the main group, without a legend, sharing the same
		/// label-avoidance list.
		/// </summary>
		public List<ConcordiaPlotRatioGroup> RatioGroups = new List<ConcordiaPlotRatioGroup>();

		/// <summary>
		/// Set to SelectingZoomArea by an Alt + left press. Only KeyUp clears it.
		/// </summary>
		private ChartDraggingAction CurrentDraggingAction;

		/// <summary>
		/// The visible window in ratio units. X and Y are the smallest ratios shown, because
		/// MapYtoChart puts Y at the pixel bottom. Empty or NaN makes OnPaint run an auto-zoom.
		/// </summary>
		private RectangleF ValueBounds = RectangleF.Empty;

		/// <summary>
		/// Bounds saved before the first manual zoom. It is Empty when no manual zoom is active,
		/// and a non-Empty value makes OnPaint add the Reset Zoom button.
		/// </summary>
		private RectangleF OriginalZoom = RectangleF.Empty;

		private Point DraggingActionStart = Point.Empty;

		private Point CurrentMousePosition = Point.Empty;

		/// <summary>
		/// Rebuilt at the start of each paint after the previous boxes are disposed. MouseDown
		/// tests clicks against this list.
		/// </summary>
		private List<PlotHitBox> PlotHitBoxes = new List<PlotHitBox>();

		/// <summary>
		/// Written only when EstimateConcordiaSlope reaches a real estimate; otherwise it keeps its
		/// last value, starting as NaN. With NaN, every comparison in MoveLabelRec fails, so labels
		/// move right.
		/// </summary>
		private float CachedEstimateConcordiaSlope = float.NaN;

		/// <summary>
		/// Reads the DPI from a temporary Graphics and derives every pixel size from it. For
		/// example, 144 DPI gives a factor of 1.5, padding 80 → 120 and line width 3. 120 DPI gives
		/// 1.25 and line width 2.
		/// </summary>
		public ConcordiaPlot()
		{
			InitializeComponent();
			DoubleBuffered = true;
			using (Graphics graphics = CreateGraphics())
			{
				ResolutionFactor = graphics.DpiX / 96f;
			}
			if (ResolutionFactor < 1f)
			{
				ResolutionFactor = 1f;
			}
			if (ResolutionFactor > 10f)
			{
				ResolutionFactor = 10f;
			}
			ChartPadding = (int)(ChartPadding * ResolutionFactor);
			// Rounded up so that a fractional scaled size never shrinks the font below the base
			// size times the factor.
			ChartFontSize = (int)Math.Ceiling((float)LADRlib.Plotting.Fonts.SafeFont.Size * ResolutionFactor);
			float lineWidthFactor = 1f;
			if (ResolutionFactor >= 1.5f)
			{
				lineWidthFactor = 3f;
			}
			else if (ResolutionFactor >= 1.25)
			{
				lineWidthFactor = 2f;
			}
			else
			{
				lineWidthFactor = 1f;
			}
			LineWidth *= lineWidthFactor;
		}

		public void UpdateGUI()
		{
			Refresh();
		}

		/// <summary>
		/// Fits the zoom to both the curve points of the given ages and the ratio pairs, then
		/// repaints.
		/// </summary>
		public void PlotAgesAndRatios(List<double> Ages, List<double> _XaxisRatios, List<double> _YaxisRatios)
		{
			SetAges(Ages);
			SetRatios(_XaxisRatios, _YaxisRatios);
			SetZoomByAgesAndRatios(Ages, _XaxisRatios, _YaxisRatios);
			UpdateGUI();
		}

		public void PlotAges(List<double> Ages)
		{
			SetAges(Ages);
			SetZoomByAges(Ages);
			UpdateGUI();
		}

		public void PlotRatios(List<double> _XaxisRatios, List<double> _YaxisRatios)
		{
			SetRatios(_XaxisRatios, _YaxisRatios);
			SetZoomByRatios(_XaxisRatios, _YaxisRatios);
			UpdateGUI();
		}

		public void SetAges(List<double> Ages)
		{
			AgesToShow.Clear();
			AgesToShow.AddRange(Ages);
		}

		public void SetRatios(List<double> _XaxisRatios, List<double> _YaxisRatios)
		{
			XaxisRatios.Clear();
			XaxisRatios.AddRange(_XaxisRatios);
			YaxisRatios.Clear();
			YaxisRatios.AddRange(_YaxisRatios);
		}

		/// <summary>
		/// Converts the four edges of ValueBounds into ages: left and right through the X ratio,
		/// bottom and top through the Y ratio. Each finite age is clamped into [1e-6, 10000] and
		/// the range is the min and max of these. For example, edges giving 120, 480, NaN and 510
		/// yield 120 to 510. If every edge age is non-finite, Min on the empty list throws, and the
		/// catch falls back to 1 to 5000.
		/// </summary>
		private void GetAgeRange(out double MinAge, out double MaxAge)
		{
			try
			{
				double ageAtLeft = PlotConcordia.ComputeAgeX(ValueBounds.X);
				double ageAtRight = PlotConcordia.ComputeAgeX(ValueBounds.X + ValueBounds.Width);
				double ageAtBottom = PlotConcordia.ComputeAgeY(ValueBounds.Y);
				double ageAtTop = PlotConcordia.ComputeAgeY(ValueBounds.Y + ValueBounds.Height);
				double minAllowedAge = 1E-06;
				double maxAllowedAge = 10000.0;
				List<double> ages = new List<double>();
				if (!double.IsInfinity(ageAtLeft) & !double.IsNaN(ageAtLeft))
				{
					if (ageAtLeft < minAllowedAge)
					{
						ages.Add(minAllowedAge);
					}
					else if (ageAtLeft > maxAllowedAge)
					{
						ages.Add(maxAllowedAge);
					}
					else
					{
						ages.Add(ageAtLeft);
					}
				}
				if (!double.IsInfinity(ageAtRight) & !double.IsNaN(ageAtRight))
				{
					if (ageAtRight < minAllowedAge)
					{
						ages.Add(minAllowedAge);
					}
					else if (ageAtRight > maxAllowedAge)
					{
						ages.Add(maxAllowedAge);
					}
					else
					{
						ages.Add(ageAtRight);
					}
				}
				if (!double.IsInfinity(ageAtBottom) & !double.IsNaN(ageAtBottom))
				{
					if (ageAtBottom < minAllowedAge)
					{
						ages.Add(minAllowedAge);
					}
					else if (ageAtBottom > maxAllowedAge)
					{
						ages.Add(maxAllowedAge);
					}
					else
					{
						ages.Add(ageAtBottom);
					}
				}
				if (!double.IsInfinity(ageAtTop) & !double.IsNaN(ageAtTop))
				{
					if (ageAtTop < minAllowedAge)
					{
						ages.Add(minAllowedAge);
					}
					else if (ageAtTop > maxAllowedAge)
					{
						ages.Add(maxAllowedAge);
					}
					else
					{
						ages.Add(ageAtTop);
					}
				}
				MinAge = ages.Min();
				MaxAge = ages.Max();
				// A zero-width range would give a zero age step later, so it is routed to the same
				// fallback range.
				if (MinAge == MaxAge)
				{
					throw new Exception("No age range.");
				}
			}
			catch
			{
				MinAge = 1.0;
				MaxAge = 5000.0;
			}
		}

		/// <summary>
		/// Averages the pixel positions of the first and last quarter of the sampled on-chart
		/// curve, then takes the slope between those two means with Y negated, because pixel Y
		/// grows downward. For example, means of (100,400) and (300,200) give (400−200)/(300−100) =
		/// 1, meaning the curve rises to the right on screen. Every early return yields 0.5 and
		/// leaves the cached slope untouched.
		/// </summary>
		private float EstimateConcordiaSlope(RectangleF ValueBounds, Rectangle ChartBounds)
		{
			float result = 0.5f;
			GetConcordiaPointsAndAges(out var _, out var _, out var _, out var _, out var PixelsOnChart);
			if (PixelsOnChart.Count < 2)
			{
				return result;
			}
			List<float> quarterXs = new List<float>();
			List<float> quarterYs = new List<float>();
			// Integer division: with 2 or 3 pixels this loop adds nothing, and the next check
			// returns the default.
			for (int i = 0; i < PixelsOnChart.Count / 4; i++)
			{
				quarterXs.Add(PixelsOnChart[i].X);
				quarterYs.Add(PixelsOnChart[i].Y);
			}
			if (quarterXs.Count < 1)
			{
				return result;
			}
			if (quarterYs.Count < 1)
			{
				return result;
			}
			float firstQuarterMeanX = quarterXs.Average();
			float firstQuarterMeanY = quarterYs.Average();
			quarterXs = new List<float>();
			quarterYs = new List<float>();
			for (int j = PixelsOnChart.Count * 3 / 4; j < PixelsOnChart.Count; j++)
			{
				quarterXs.Add(PixelsOnChart[j].X);
				quarterYs.Add(PixelsOnChart[j].Y);
			}
			if (quarterXs.Count < 1)
			{
				return result;
			}
			if (quarterYs.Count < 1)
			{
				return result;
			}
			float lastQuarterMeanX = quarterXs.Average();
			float lastQuarterMeanY = quarterYs.Average();
			if (lastQuarterMeanX - firstQuarterMeanX == 0f)
			{
				return result;
			}
			CachedEstimateConcordiaSlope = (firstQuarterMeanY - lastQuarterMeanY) / (lastQuarterMeanX - firstQuarterMeanX);
			return CachedEstimateConcordiaSlope;
		}

		/// <summary>
		/// Steps the age from GetAgeRange in about 1000 equal increments. Ages and Values get every
		/// sample. The OnChart lists get only samples whose ratio point lies inside ValueBounds
		/// grown by 20% of its size on each side, and a sample is kept only if it is the first,
		/// equals MaxAge, or lies at least one pixel from the last kept pixel. Any exception leaves
		/// the lists as filled so far.
		/// </summary>
		private void GetConcordiaPointsAndAges(out List<double> Ages, out List<PointF> Values, out List<double> AgesOnChart, out List<PointF> ValuesOnChart, out List<Point> PixelsOnChart)
		{
			Ages = new List<double>();
			Values = new List<PointF>();
			AgesOnChart = new List<double>();
			ValuesOnChart = new List<PointF>();
			PixelsOnChart = new List<Point>();
			try
			{
				Rectangle chartBounds = GetChartBounds();
				// Inflate adds the amount on each side, so the sampling window is 1.4 times the
				// view in each direction. This keeps the drawn path running past the clip edge.
				RectangleF samplingBounds = RectangleF.Inflate(ValueBounds, ValueBounds.Width * 0.2f, ValueBounds.Height * 0.2f);
				GetAgeRange(out var MinAge, out var MaxAge);
				double ageStep = (MaxAge - MinAge) / 1000.0;
				// Floors the step so the loop always advances. For example, a range of 100 to 1100
				// gives a step of 1 and about 1001 samples.
				if (ageStep <= 1E-06)
				{
					ageStep = 1E-06;
				}
				for (double age = MinAge; age <= MaxAge; age += ageStep)
				{
					Ages.Add(age);
					PointF ratioPoint = PlotConcordia.ComputePoint(age);
					Values.Add(ratioPoint);
					if (samplingBounds.Contains(ratioPoint))
					{
						Point pixel = MapValueToChart(ratioPoint, ValueBounds, chartBounds);
						if (PixelsOnChart.Count <= 0 | (age == MaxAge))
						{
							AgesOnChart.Add(age);
							ValuesOnChart.Add(ratioPoint);
							PixelsOnChart.Add(pixel);
						}
						else if (LADRlib.Util.Geometry.DistanceBetween(pixel, PixelsOnChart[PixelsOnChart.Count - 1]) >= 1.0)
						{
							AgesOnChart.Add(age);
							ValuesOnChart.Add(ratioPoint);
							PixelsOnChart.Add(pixel);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Places about ten ticks evenly by on-screen arc length rather than by age. The pixel path
		/// length is divided by 10, and each time the running length passes that spacing, the age
		/// of the next sample becomes a tick. The first on-chart age is always the first tick, and
		/// fewer than three on-chart samples give no ticks.
		/// </summary>
		private List<double> GetConcordiaTicks()
		{
			List<double> ticks = new List<double>();
			int tickCount = 10;
			GetConcordiaPointsAndAges(out var _, out var _, out var AgesOnChart, out var _, out var PixelsOnChart);
			if (AgesOnChart.Count <= 2)
			{
				return ticks;
			}
			double tickSpacing = LADRlib.Util.Geometry.PathLength(PixelsOnChart.ToArray()) / tickCount;
			ticks.Add(AgesOnChart[0]);
			double lengthSinceTick = 0.0;
			for (int i = 0; i < PixelsOnChart.Count - 1; i++)
			{
				lengthSinceTick += LADRlib.Util.Geometry.DistanceBetween(PixelsOnChart[i], PixelsOnChart[i + 1]);
				if (lengthSinceTick > tickSpacing)
				{
					ticks.Add(AgesOnChart[i + 1]);
					lengthSinceTick = 0.0;
				}
			}
			// Rounds each tick to one decade below its gap to the nearest neighbour. For example,
			// 103.7 and 251.2 have a gap of 147.5; log10 gives 2.17, minus 1 rounds to 1, so the
			// step is 10 and the ticks become 100 and 250.
			for (int j = 0; j < ticks.Count; j++)
			{
				double gapToNeighbour = 0.0;
				gapToNeighbour = ((j == 0) ? Math.Abs(ticks[j + 1] - ticks[j]) : ((j != ticks.Count - 1) ? Math.Min(Math.Abs(ticks[j + 1] - ticks[j]), Math.Abs(ticks[j - 1] - ticks[j])) : Math.Abs(ticks[j - 1] - ticks[j])));
				double decadesBelowGap = 1.0;
				double roundingStep = Math.Pow(10.0, Math.Round(Math.Log10(gapToNeighbour) - decadesBelowGap));
				ticks[j] = Math.Round(ticks[j] / roundingStep) * roundingStep;
			}
			ticks.Sort();
			return ticks;
		}

		/// <summary>
		/// Fits ValueBounds to the stored ages and ratios, then optionally widens it until enough
		/// of the curve is visible.
		/// </summary>
		public void AutoZoomToConcordiaAgesAndRatios(bool IncludeConcordia)
		{
			SetZoomByAgesAndRatios(AgesToShow, XaxisRatios, YaxisRatios);
			if (IncludeConcordia)
			{
				ZoomToConcordia(1);
			}
		}

		/// <summary>
		/// Leaves ValueBounds alone unless it is set, at least two ratio pairs of equal length
		/// exist, and the visible curve's pixel bounding box covers no more than 2% of the chart
		/// area. Otherwise it runs four trials, each growing the view by 1.2 times per step for up
		/// to 19 steps from a different fixed corner, and keeps the first bounds in each trial that
		/// pass 2%. The passing bounds with the smallest area win.
		/// </summary>
		private void ZoomToConcordia(int Counter)
		{
			Counter++;
			if (Counter > 500 || ValueBounds == RectangleF.Empty)
			{
				return;
			}
			if (XaxisRatios.Count <= 1)
			{
				return;
			}
			if (YaxisRatios.Count <= 1)
			{
				return;
			}
			if (XaxisRatios.Count != YaxisRatios.Count)
			{
				return;
			}
			Rectangle chartBounds = GetChartBounds();
			float chartArea = chartBounds.Width * chartBounds.Height;
			float growthFactor = 1.2f;
			float minCoverage = 0.02f;
			GetVisibleConcordiaPointRanges(out var MinX, out var MaxX, out var MinY, out var MaxY);
			// For example, a 600×500 chart has an area of 300000, so 2% is 6000. A curve box of
			// 100×50 = 5000 triggers growing. With no visible curve pixels, the sentinel MaxX −
			// MinX wraps to 1 in unchecked int arithmetic, so coverage is near zero and growing
			// proceeds.
			if (((MaxX - MinX) * (MaxY - MinY)) / chartArea > minCoverage)
			{
				return;
			}
			RectangleF grownRightDown = RectangleF.Empty;
			RectangleF grownLeftDown = RectangleF.Empty;
			RectangleF grownRightUp = RectangleF.Empty;
			RectangleF grownLeftUp = RectangleF.Empty;
			// startBounds holds the starting bounds. Each trial restarts from it, and a trial box
			// stays Empty unless that trial got past the threshold.
			RectangleF startBounds = (ValueBounds = ValueBounds);
			// Grows right and down: X stays fixed and Y moves lower by the added height. The
			// origin is clamped at zero because ratios are non-negative.
			for (int i = 1; i < 20; i++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float coverage = ((MaxX - MinX) * (MaxY - MinY)) / chartArea;
				if (coverage > minCoverage)
				{
					grownRightDown = ValueBounds;
					break;
				}
				float newWidth = ValueBounds.Width * growthFactor;
				float newHeight = ValueBounds.Height * growthFactor;
				ValueBounds = new RectangleF(ValueBounds.X, ValueBounds.Y - (newHeight - ValueBounds.Height), newWidth, newHeight);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			ValueBounds = startBounds;
			// Grows left and down: both the origin X and the origin Y move by the added size.
			for (int j = 1; j < 20; j++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float coverage = ((MaxX - MinX) * (MaxY - MinY)) / chartArea;
				if (coverage > minCoverage)
				{
					grownLeftDown = ValueBounds;
					break;
				}
				float newWidth = ValueBounds.Width * growthFactor;
				float newHeight = ValueBounds.Height * growthFactor;
				ValueBounds = new RectangleF(ValueBounds.X - (newWidth - ValueBounds.Width), ValueBounds.Y - (newHeight - ValueBounds.Height), newWidth, newHeight);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			ValueBounds = startBounds;
			// Grows right and up: the origin stays fixed and only the width and height grow.
			for (int k = 1; k < 20; k++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float coverage = ((MaxX - MinX) * (MaxY - MinY)) / chartArea;
				if (coverage > minCoverage)
				{
					grownRightUp = ValueBounds;
					break;
				}
				float newWidth = ValueBounds.Width * growthFactor;
				float newHeight = ValueBounds.Height * growthFactor;
				ValueBounds = new RectangleF(ValueBounds.X, ValueBounds.Y, newWidth, newHeight);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			ValueBounds = startBounds;
			// Grows left and up: only X shifts by the added width. No reset follows this loop, so
			// if no trial passes, ValueBounds stays where this trial ended.
			for (int l = 1; l < 20; l++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float coverage = ((MaxX - MinX) * (MaxY - MinY)) / chartArea;
				if (coverage > minCoverage)
				{
					grownLeftUp = ValueBounds;
					break;
				}
				float newWidth = ValueBounds.Width * growthFactor;
				float newHeight = ValueBounds.Height * growthFactor;
				ValueBounds = new RectangleF(ValueBounds.X - (newWidth - ValueBounds.Width), ValueBounds.Y, newWidth, newHeight);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			if (!(grownRightDown == RectangleF.Empty) || !(grownLeftDown == RectangleF.Empty) || !(grownRightUp == RectangleF.Empty) || !(grownLeftUp == RectangleF.Empty))
			{
				float smallestArea = float.MaxValue;
				// Starts from the current bounds, but any non-Empty candidate has an area below
				// float.MaxValue, so a candidate always replaces it.
				RectangleF bestBounds = ValueBounds;
				if (grownRightDown != RectangleF.Empty)
				{
					float area = grownRightDown.Width * grownRightDown.Height;
					if (area < smallestArea)
					{
						smallestArea = area;
						bestBounds = grownRightDown;
					}
				}
				if (grownLeftDown != RectangleF.Empty)
				{
					float area = grownLeftDown.Width * grownLeftDown.Height;
					if (area < smallestArea)
					{
						smallestArea = area;
						bestBounds = grownLeftDown;
					}
				}
				if (grownRightUp != RectangleF.Empty)
				{
					float area = grownRightUp.Width * grownRightUp.Height;
					if (area < smallestArea)
					{
						smallestArea = area;
						bestBounds = grownRightUp;
					}
				}
				if (grownLeftUp != RectangleF.Empty)
				{
					float area = grownLeftUp.Width * grownLeftUp.Height;
					if (area < smallestArea)
					{
						bestBounds = grownLeftUp;
					}
				}
				ValueBounds = bestBounds;
				// A view pinned at zero is pushed 2% of its width left of the origin, so a curve
				// starting at X = 0 sits just inside the left edge instead of on the frame.
				if (ValueBounds.X <= 0f)
				{
					ValueBounds.X = (0f - ValueBounds.Width) * 0.02f;
				}
			}
		}

		/// <summary>
		/// Gives the pixel bounding box of the finite, non-negative ratio pairs under the current
		/// bounds. All four outputs are 0 when the lists are unusable or the bounds are Empty. They
		/// stay at the int.MaxValue and int.MinValue sentinels when no pair qualifies.
		/// </summary>
		private void GetVisibleRatioRanges(out int MinX, out int MaxX, out int MinY, out int MaxY)
		{
			MinX = (MaxX = (MinY = (MaxY = 0)));
			if (!(ValueBounds == RectangleF.Empty) && XaxisRatios.Count > 1 && YaxisRatios.Count > 1 && XaxisRatios.Count == YaxisRatios.Count)
			{
				MinX = int.MaxValue;
				MaxX = int.MinValue;
				MinY = int.MaxValue;
				MaxY = int.MinValue;
				Rectangle chartBounds = GetChartBounds();
				for (int i = 0; i < XaxisRatios.Count; i++)
				{
					if (!double.IsNaN(XaxisRatios[i]) && !double.IsInfinity(XaxisRatios[i]) && !double.IsNaN(YaxisRatios[i]) && !double.IsInfinity(YaxisRatios[i]) && !(XaxisRatios[i] < 0.0) && !(YaxisRatios[i] < 0.0))
					{
						int pixelX = MapXtoChart(XaxisRatios[i], ValueBounds, chartBounds);
						if (pixelX < MinX)
						{
							MinX = pixelX;
						}
						if (pixelX > MaxX)
						{
							MaxX = pixelX;
						}
						int pixelY = MapYtoChart(YaxisRatios[i], ValueBounds, chartBounds);
						if (pixelY < MinY)
						{
							MinY = pixelY;
						}
						if (pixelY > MaxY)
						{
							MaxY = pixelY;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives the pixel bounding box of the sampled curve points that fall within the chart
		/// rectangle grown by one pixel. The result is all zeros for Empty bounds and the
		/// MaxValue/MinValue sentinels when no point lands inside.
		/// </summary>
		private void GetVisibleConcordiaPointRanges(out int MinX, out int MaxX, out int MinY, out int MaxY)
		{
			MinX = (MaxX = (MinY = (MaxY = 0)));
			if (!(ValueBounds == RectangleF.Empty))
			{
				MinX = int.MaxValue;
				MaxX = int.MinValue;
				MinY = int.MaxValue;
				MaxY = int.MinValue;
				GetConcordiaPointsAndAges(out var _, out var _, out var _, out var _, out var PixelsOnChart);
				if (PixelsOnChart.Count > 0)
				{
					Rectangle r = Rectangle.Inflate(GetChartBounds(), 1, 1);
					foreach (Point pixel in PixelsOnChart)
					{
						if (!r.Contains(pixel))
						{
							continue;
						}
						if (pixel.X < MinX)
						{
							MinX = pixel.X;
						}
						if (pixel.X > MaxX)
						{
							MaxX = pixel.X;
						}
						if (pixel.Y < MinY)
						{
							MinY = pixel.Y;
						}
						if (pixel.Y > MaxY)
						{
							MaxY = pixel.Y;
						}
					}
				}
			}
		}

		/// <summary>
		/// Fallback window of 0 to 1 on both ratios, used when the data cannot define a range.
		/// </summary>
		public void DefaultSafeZoom()
		{
			ValueBounds = new RectangleF(0f, 0f, 1f, 1f);
		}

		/// <summary>
		/// Converts each age to its point on the curve and fits the view to those points, so
		/// PlotConcordia must be set.
		/// </summary>
		public void SetZoomByAges(List<double> AgesMa)
		{
			List<double> xRatios = new List<double>();
			List<double> yRatios = new List<double>();
			foreach (double Age in AgesMa)
			{
				xRatios.Add(PlotConcordia.ComputeRatioX(Age));
				yRatios.Add(PlotConcordia.ComputeRatioY(Age));
			}
			SetZoomByRatios(xRatios, yRatios);
		}

		/// <summary>
		/// Needs two non-null lists of equal length with at least two entries. NaN, infinite and
		/// negative pairs are skipped, and the remaining extent is padded by 10% of its span on
		/// each side. For example, X from 0.05 to 0.15 (span 0.1) becomes 0.04 to 0.16. If nothing
		/// survives, max − min is negative, so the default window is used.
		/// </summary>
		public void SetZoomByRatios(List<double> Xs, List<double> Ys)
		{
			if (Xs == null || Xs.Count < 2 || Ys == null || Ys.Count < 2 || Xs.Count != Ys.Count)
			{
				DefaultSafeZoom();
				return;
			}
			double minX = double.MaxValue;
			double maxX = double.MinValue;
			double minY = double.MaxValue;
			double maxY = double.MinValue;
			for (int i = 0; i < Xs.Count; i++)
			{
				if (!(double.IsNaN(Xs[i]) | double.IsInfinity(Xs[i])) && !(double.IsNaN(Ys[i]) | double.IsInfinity(Ys[i])) && !(Xs[i] < 0.0) && !(Ys[i] < 0.0))
				{
					if (Xs[i] < minX)
					{
						minX = Xs[i];
					}
					if (Xs[i] > maxX)
					{
						maxX = Xs[i];
					}
					if (Ys[i] < minY)
					{
						minY = Ys[i];
					}
					if (Ys[i] > maxY)
					{
						maxY = Ys[i];
					}
				}
			}
			double spanX = maxX - minX;
			double spanY = maxY - minY;
			if (spanX <= 0.0 | (spanY <= 0.0))
			{
				DefaultSafeZoom();
				return;
			}
			double marginX = spanX * 0.2;
			double marginY = spanY * 0.2;
			minX -= marginX / 2.0;
			minY -= marginY / 2.0;
			spanX += marginX;
			spanY += marginY;
			ValueBounds = new RectangleF((float)minX, (float)minY, (float)spanX, (float)spanY);
		}

		/// <summary>
		/// Merges the ratio pairs with the curve points of the ages before fitting. Xs and Ys must
		/// be non-null because AddRange reads them, but AgesMa may be null.
		/// </summary>
		public void SetZoomByAgesAndRatios(List<double> AgesMa, List<double> Xs, List<double> Ys)
		{
			List<double> xRatios = new List<double>();
			List<double> yRatios = new List<double>();
			xRatios.AddRange(Xs);
			yRatios.AddRange(Ys);
			if (AgesMa != null)
			{
				foreach (double age in AgesMa)
				{
					xRatios.Add(PlotConcordia.ComputeRatioX(age));
					yRatios.Add(PlotConcordia.ComputeRatioY(age));
				}
			}
			SetZoomByRatios(xRatios, yRatios);
		}

		/// <summary>
		/// The plotting rectangle inside the padding. For example, the designer size 737×657 with
		/// padding 80 gives (80, 80, 577, 497).
		/// </summary>
		private Rectangle GetChartBounds()
		{
			return new Rectangle(ChartPadding, ChartPadding, base.Width - ChartPadding * 2, base.Height - ChartPadding * 2);
		}

		public void ZoomIn()
		{
			Zoom(0.75f);
		}

		public void ZoomOut()
		{
			Zoom(1.5f);
		}

		/// <summary>
		/// Scales the view about its centre: a Factor below 1 zooms in and above 1 zooms out. If
		/// the new origin would be negative, it is clamped to 0, which shifts the window rather
		/// than shrinking it. For example, (0.1, 0.2, 0.4, 0.4) at 1.5 gives a 0.6 square at X =
		/// 0.1 + 0.2 − 0.3 = 0 and Y = 0.1.
		/// </summary>
		public void Zoom(float Factor)
		{
			if (OriginalZoom == RectangleF.Empty)
			{
				OriginalZoom = ValueBounds;
			}
			float newWidth = ValueBounds.Width * Factor;
			float newHeight = ValueBounds.Height * Factor;
			float newX = ValueBounds.X + ValueBounds.Width / 2f - newWidth / 2f;
			float newY = ValueBounds.Y + ValueBounds.Height / 2f - newHeight / 2f;
			if (newX < 0f)
			{
				newX = 0f;
			}
			if (newY < 0f)
			{
				newY = 0f;
			}
			ValueBounds = new RectangleF(newX, newY, newWidth, newHeight);
			Invalidate();
		}

		/// <summary>
		/// Returns to the bounds recorded before the first manual zoom and clears the record, which
		/// also hides the Reset Zoom button on the next paint.
		/// </summary>
		public void ResetManualZoom()
		{
			if (!(OriginalZoom == RectangleF.Empty))
			{
				ValueBounds = OriginalZoom;
				OriginalZoom = RectangleF.Empty;
				Invalidate();
			}
		}

		/// <summary>
		/// Rebuilds the zoom buttons, clears the surface, then draws in a fixed order: auto-zoom if
		/// needed, sample the curve, cache its slope, axes, curve, age dots, main group, extra
		/// groups, curve ticks, standards, drag rectangle, and finally the buttons on top. Any
		/// exception is caught and its message is drawn at the top left instead of the plot.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle chartBounds = GetChartBounds();
			foreach (PlotHitBox plotHitBox in PlotHitBoxes)
			{
				plotHitBox.Dispose();
			}
			PlotHitBoxes.Clear();
			if (OriginalZoom != RectangleF.Empty)
			{
				// Buttons sit above the top-right corner of the chart, 30 pixels apart, with Reset
				// Zoom appearing only while a manual zoom is active.
				PlotHitBox resetZoomBox = new PlotHitBox(HitBoxAction.Generic, LorsaNor_Icons_v1.ZoomCancel_16, "Reset Zoom", Font);
				resetZoomBox.SetAsAutoSize(new Point(chartBounds.Right - 60, chartBounds.Top - 20));
				resetZoomBox.SetColours(Color.DarkGray, Color.White, Color.Gray);
				resetZoomBox.ActionParams = new ActionHitBoxActionParams
				{
					GenericAction = delegate
					{
						ResetManualZoom();
					}
				};
				PlotHitBoxes.Add(resetZoomBox);
			}
			PlotHitBox zoomInBox = new PlotHitBox(HitBoxAction.Generic, LorsaNor_Icons_v1.ZoomIn_16, "Zoom In", Font);
			zoomInBox.SetAsAutoSize(new Point(chartBounds.Right - 30, chartBounds.Top - 20));
			zoomInBox.SetColours(Color.DarkGray, Color.White, Color.Gray);
			zoomInBox.ActionParams = new ActionHitBoxActionParams
			{
				GenericAction = delegate
				{
					ZoomIn();
				}
			};
			PlotHitBoxes.Add(zoomInBox);
			PlotHitBox zoomOutBox = new PlotHitBox(HitBoxAction.Generic, LorsaNor_Icons_v1.ZoomOut_16, "Zoom Out", Font);
			zoomOutBox.SetAsAutoSize(new Point(chartBounds.Right, chartBounds.Top - 20));
			zoomOutBox.SetColours(Color.DarkGray, Color.White, Color.Gray);
			zoomOutBox.ActionParams = new ActionHitBoxActionParams
			{
				GenericAction = delegate
				{
					ZoomOut();
				}
			};
			PlotHitBoxes.Add(zoomOutBox);
			Graphics graphics = e.Graphics;
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.Clear(Color.White);
			// The buttons are already in PlotHitBoxes here, so clicks on them still work even
			// though nothing after this point is drawn.
			if (PlotConcordia == null)
			{
				return;
			}
			try
			{
				Font chartFont = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize, FontStyle.Regular);
				if (ValueBounds == RectangleF.Empty || float.IsNaN(ValueBounds.X) || float.IsNaN(ValueBounds.Y) || float.IsNaN(ValueBounds.Width) || float.IsNaN(ValueBounds.Height))
				{
					AutoZoomToConcordiaAgesAndRatios(IncludeConcordia: true);
				}
				GetConcordiaPointsAndAges(out var _, out var _, out var _, out var _, out var PixelsOnChart);
				// Must run before any label is placed, because MoveLabelRec reads the slope it
				// caches.
				EstimateConcordiaSlope(ValueBounds, chartBounds);
				CreateChartAxes(graphics, chartBounds, ValueBounds, PlotConcordia.XaxisRatio.MassRatioString, PlotConcordia.YaxisRatio.MassRatioString);
				// The curve is clipped to the chart. Group and error drawing later reset the clip
				// to the whole control, so the tick and standard markers drawn after them are
				// unclipped.
				graphics.SetClip(chartBounds);
				using (GraphicsPath graphicsPath = new GraphicsPath())
				{
					if (PixelsOnChart.Count > 1)
					{
						graphicsPath.AddLines(PixelsOnChart.ToArray());
						using (Pen pen = new Pen(Color.Blue, LineWidth))
						{
							graphics.DrawPath(pen, graphicsPath);
						}
					}
				}
				// Shared by every group, tick and standard in this paint, so each label avoids the
				// labels placed before it. Drawing order therefore decides which label keeps its
				// spot.
				List<RectangleF> AllLabelRecs = new List<RectangleF>();
				int markerSize = (int)(9f * ResolutionFactor);
				foreach (double age in AgesToShow)
				{
					PointF agePoint = PlotConcordia.ComputePoint(age);
					int x = MapXtoChart(agePoint.X, ValueBounds, chartBounds);
					int y = MapYtoChart(agePoint.Y, ValueBounds, chartBounds);
					Point pt = new Point(x, y);
					RectangleF markerRec = new RectangleF(pt.X - markerSize / 2, pt.Y - markerSize / 2, markerSize, markerSize);
					graphics.FillEllipse(Brushes.Black, markerRec);
				}
				// Built fresh on every paint around the field lists themselves, so its cached
				// means are recomputed each time by PlotRatioGroup.
				ConcordiaPlotRatioGroup mainGroup = new ConcordiaPlotRatioGroup
				{
					GroupName = "Main",
					NumRatioBins = NumRatioBins,
					Xratios = XaxisRatios,
					Yratios = YaxisRatios,
					StartCol = Color.Red,
					EndCol = Color.Blue,
					ShowGraduatedMarkers = ShowGraduatedPalleteForSingleRatios,
					ShowStdDevEllipseForBinnedRatios = ShowStdDevEllipseForBinnedRatios
				};
				PlotRatioGroup(graphics, mainGroup, true, chartBounds, ValueBounds, chartFont, AllLabelRecs);
				foreach (ConcordiaPlotRatioGroup ratioGroup in RatioGroups)
				{
					PlotRatioGroup(graphics, ratioGroup, false, chartBounds, ValueBounds, chartFont, AllLabelRecs);
				}
				List<double> concordiaTicks = GetConcordiaTicks();
				List<RectangleF> previousRecs = new List<RectangleF>();
				// Chosen from the gap to the next tick. For example, a gap of 120 gives F0, 2.5
				// gives F1 and 0.05 gives F3. The last tick and gaps below 0.0001 keep the
				// previous format.
				string PrecString = "F0";
				for (int i = 0; i < concordiaTicks.Count; i++)
				{
					double tickAge = concordiaTicks[i];
					if (i < concordiaTicks.Count - 1)
					{
						double gapToNextTick = concordiaTicks[i + 1] - tickAge;
						if (gapToNextTick >= 50.0)
						{
							PrecString = "F0";
						}
						else if (gapToNextTick >= 1.0)
						{
							PrecString = "F1";
						}
						else if (gapToNextTick >= 0.1)
						{
							PrecString = "F2";
						}
						else if (gapToNextTick >= 0.01)
						{
							PrecString = "F3";
						}
						else if (gapToNextTick >= 0.001)
						{
							PrecString = "F4";
						}
						else if (gapToNextTick >= 0.0001)
						{
							PrecString = "F5";
						}
					}
					// A tick whose dot-plus-label box meets an earlier accepted tick's box is
					// skipped rather than moved. The box is measured at the label's unmoved
					// position.
					bool overlapsEarlierTick = false;
					RectangleF currentRec = PlotConcordiaAgeMarkerRectangle(graphics, tickAge, PrecString, markerSize, chartBounds, ValueBounds);
					if (!(currentRec == RectangleF.Empty))
					{
						foreach (RectangleF previousRec in previousRecs)
						{
							if (previousRec.IntersectsWith(currentRec))
							{
								overlapsEarlierTick = true;
								break;
							}
						}
						if (!overlapsEarlierTick)
						{
							previousRecs.Add(currentRec);
							PlotConcordiaAgeMarker(graphics, tickAge, PrecString, markerSize, chartBounds, ValueBounds, AllLabelRecs);
						}
					}
				}
				switch (ShowAgeStandards)
				{
				case AgeStandardDisplay.Project:
					foreach (ConcordiaPlotAgeStandard projectAgeStandard in ProjectAgeStandards)
					{
						PlotAgeStandard(graphics, projectAgeStandard, (int)(markerSize * 1.5f), chartBounds, ValueBounds, AllLabelRecs);
					}
					break;
				case AgeStandardDisplay.Profile:
					{
						foreach (ConcordiaPlotAgeStandard profileAgeStandard in ProfileAgeStandards)
						{
							PlotAgeStandard(graphics, profileAgeStandard, (int)(markerSize * 1.5f), chartBounds, ValueBounds, AllLabelRecs);
						}
						break;
					}
				}
				if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
				{
					// The selection rectangle is in pixels between the drag start and the current
					// mouse position, so it follows the mouse until MouseUp applies it.
					GDIHelper.DrawRectangle(graphics, Pens.Red, FixZoomDragRectangle());
				}
				foreach (PlotHitBox plotHitBox in PlotHitBoxes)
				{
					// Buttons flagged ClipToChart render clipped to the chart, then the clip is
					// restored to the whole control.
					if (plotHitBox.ClipToChart)
					{
						graphics.SetClip(chartBounds);
					}
					plotHitBox.Render(graphics, CurrentMousePosition, chartBounds);
					if (plotHitBox.ClipToChart)
					{
						graphics.SetClip(new Rectangle(0, 0, base.Width, base.Height));
					}
				}
			}
			catch (Exception ex)
			{
				graphics.DrawString(ex.Message, SystemFonts.MenuFont, Brushes.Black, new Point(10, 10));
			}
		}

		/// <summary>
		/// Normalises the drag to a positive-size rectangle whatever the drag direction. For
		/// example, a start of (300,200) with the mouse at (100,250) gives (100, 200, 200, 50).
		/// </summary>
		private Rectangle FixZoomDragRectangle()
		{
			int width = Math.Abs(DraggingActionStart.X - CurrentMousePosition.X);
			int height = Math.Abs(DraggingActionStart.Y - CurrentMousePosition.Y);
			int left = new List<int> { DraggingActionStart.X, CurrentMousePosition.X }.Min();
			int top = new List<int> { DraggingActionStart.Y, CurrentMousePosition.Y }.Min();
			return new Rectangle(left, top, width, height);
		}

		/// <summary>
		/// Draws one error summary for a group around its mean. The Cross bars come from mean ±
		/// multiplier × spread mapped to pixels. The Ellipse draws the outline that the group
		/// computes itself. It then places the group name below the drawing, shifting it away from
		/// earlier labels.
		/// </summary>
		private void PlotErrors(Graphics g, Rectangle ChartBounds, Color ThisCol, ConcordiaPlotRatioGroup RatioGroup, List<RectangleF> AllLabelRecs, Font ChartFont)
		{
			int centreX = MapXtoChart(RatioGroup.XratiosMean, ValueBounds, ChartBounds);
			int plusErrorX = 0;
			int minusErrorX = 0;
			switch (ErrorCalc)
			{
			case ErrorCalcType.StandardDeviation:
				plusErrorX = MapXtoChart(RatioGroup.XratiosMean + RatioGroup.XratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				minusErrorX = MapXtoChart(RatioGroup.XratiosMean - RatioGroup.XratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			case ErrorCalcType.StandardError:
				plusErrorX = MapXtoChart(RatioGroup.XratiosMean + RatioGroup.XratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				minusErrorX = MapXtoChart(RatioGroup.XratiosMean - RatioGroup.XratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			}
			int errorWidth = Math.Abs(plusErrorX - minusErrorX);
			int centreY = MapYtoChart(RatioGroup.YratiosMean, ValueBounds, ChartBounds);
			int plusErrorY = 0;
			int minusErrorY = 0;
			switch (ErrorCalc)
			{
			case ErrorCalcType.StandardDeviation:
				plusErrorY = MapYtoChart(RatioGroup.YratiosMean + RatioGroup.YratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				minusErrorY = MapYtoChart(RatioGroup.YratiosMean - RatioGroup.YratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			case ErrorCalcType.StandardError:
				plusErrorY = MapYtoChart(RatioGroup.YratiosMean + RatioGroup.YratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				minusErrorY = MapYtoChart(RatioGroup.YratiosMean - RatioGroup.YratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			}
			int errorHeight = Math.Abs(plusErrorY - minusErrorY);
			Point point = new Point(centreX, centreY);
			RectangleF errorRec = new RectangleF(point.X - errorWidth / 2, point.Y - errorHeight / 2, errorWidth, errorHeight);
			int labelTop = 0;
			switch (ErrorDisplay)
			{
			case ErrorDisplayType.None:
				return;
			case ErrorDisplayType.Ellipse:
				if (RatioGroup.Xvalid & RatioGroup.Yvalid)
				{
					g.SetClip(ChartBounds);
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, ThisCol)))
					{
						using (Pen pen = new Pen(ThisCol, LineWidth))
						{
							LADRlib.MathLib.Correlation.ErrorEllipse errorEllipse = null;
							switch (ErrorCalc)
							{
							case ErrorCalcType.StandardDeviation:
								errorEllipse = RatioGroup.ComputeErrorEllipse(ErrorMultiplier, ConcordiaPlotRatioGroup.ErrorCalcType.StandardDeviation);
								break;
							case ErrorCalcType.StandardError:
								errorEllipse = RatioGroup.ComputeErrorEllipse(ErrorMultiplier, ConcordiaPlotRatioGroup.ErrorCalcType.StandardError);
								break;
							}
							if (errorEllipse != null)
							{
								if (errorEllipse.EllipsePoints != null && errorEllipse.EllipsePoints.Count > 2)
								{
									// One extra slot repeats the first point, closing the outline.
									PointF[] outline = new PointF[errorEllipse.EllipsePoints.Count + 1];
									for (int i = 0; i < errorEllipse.EllipsePoints.Count; i++)
									{
										// This uses the same linear mapping as MapXtoChart and
										// MapYtoChart but keeps fractional pixels for a smoother
										// outline.
										double scaleX = ChartBounds.Width / ValueBounds.Width;
										double offsetX = (errorEllipse.EllipsePoints[i].Item1 - ValueBounds.X) * scaleX;
										float x = (float)(ChartBounds.Left + offsetX);
										double scaleY = ChartBounds.Height / ValueBounds.Height;
										double offsetY = (errorEllipse.EllipsePoints[i].Item2 - ValueBounds.Y) * scaleY;
										float y = (float)((ChartBounds.Top + ChartBounds.Height) - offsetY);
										outline[i] = new PointF(x, y);
										// Pixel Y grows downward, so the largest Y is the bottom
										// of the ellipse, and the label goes just under it.
										if ((int)y > labelTop)
										{
											labelTop = (int)y;
										}
									}
									outline[errorEllipse.EllipsePoints.Count] = outline[0];
									using (GraphicsPath path = new GraphicsPath())
									{
										path.AddLines(outline);
										g.FillPath(brush, path);
										g.DrawPath(pen, path);
									}
								}
								// The stats box appears when the library's development flag or
								// ShowRhos is on. It is measured with the control's Font, not the
								// chart font.
								if (LADRlib.LADRlibSystem.DEVELOPMENT_VERSION || ShowRhos)
								{
									StringBuilder stringBuilder = new StringBuilder();
									stringBuilder.Append("X: " + RatioGroup.XratiosMean.ToString("F6") + "   ");
									stringBuilder.Append("Xsigma: " + RatioGroup.XratiosStdDev.ToString("F6") + "   ");
									stringBuilder.Append("Xstderr: " + RatioGroup.XratiosStdErr.ToString("F6") + Environment.NewLine);
									stringBuilder.Append("Y: " + RatioGroup.YratiosMean.ToString("F6") + "   ");
									stringBuilder.Append("Ysigma: " + RatioGroup.YratiosStdDev.ToString("F6") + "   ");
									stringBuilder.Append("Ystderr: " + RatioGroup.YratiosStdErr.ToString("F6") + Environment.NewLine);
									stringBuilder.Append("Rho: " + RatioGroup.Rho.ToString("F6") + Environment.NewLine);
									SizeF sizeF = g.MeasureString(stringBuilder.ToString(), Font);
									Rectangle statsRec = new Rectangle(new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)sizeF.Width / 2, ChartBounds.Top + 10), Size.Round(sizeF));
									Rectangle rect = Rectangle.Inflate(statsRec, 2, 2);
									g.FillRectangle(Brushes.White, rect);
									g.DrawRectangle(Pens.Red, rect);
									g.DrawString(stringBuilder.ToString(), Font, Brushes.Red, statsRec.Location);
								}
							}
						}
					}
					g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
				}
				break;
			case ErrorDisplayType.Cross:
				if (RatioGroup.Xvalid)
				{
					g.SetClip(ChartBounds);
					using (SolidBrush brush2 = new SolidBrush(Color.FromArgb(64, ThisCol)))
					{
						using (Pen pen2 = new Pen(ThisCol, LineWidth * 2f))
						{
							// Horizontal bar across the X error range, with short end caps of ±5
							// line widths.
							g.DrawLine(pen2, new Point((int)errorRec.Left, point.Y), new Point((int)errorRec.Right, point.Y));
							g.DrawLine(pen2, new Point((int)errorRec.Left, (int)(point.Y - LineWidth * 5f)), new Point((int)errorRec.Left, (int)(point.Y + LineWidth * 5f)));
							g.DrawLine(pen2, new Point((int)errorRec.Right, (int)(point.Y - LineWidth * 5f)), new Point((int)errorRec.Right, (int)(point.Y + LineWidth * 5f)));
						}
					}
					g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
				}
				if (RatioGroup.Yvalid)
				{
					g.SetClip(ChartBounds);
					using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(64, ThisCol)))
					{
						using (Pen pen3 = new Pen(ThisCol, LineWidth * 2f))
						{
							g.DrawLine(pen3, new Point(point.X, (int)errorRec.Top), new Point(point.X, (int)errorRec.Bottom));
							g.DrawLine(pen3, new Point((int)(point.X + LineWidth * 5f), (int)errorRec.Top), new Point((int)(point.X - LineWidth * 5f), (int)errorRec.Top));
							g.DrawLine(pen3, new Point((int)(point.X + LineWidth * 5f), (int)errorRec.Bottom), new Point((int)(point.X - LineWidth * 5f), (int)errorRec.Bottom));
						}
					}
					g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
				}
				// For crosses, the label goes under the bottom of the Y error range.
				labelTop = (int)errorRec.Bottom;
				break;
			}
			if (!RatioGroup.LabelGroup || string.IsNullOrEmpty(RatioGroup.GroupName))
			{
				return;
			}
			using (SolidBrush brush3 = new SolidBrush(ThisCol))
			{
				SizeF labelSize = g.MeasureString(RatioGroup.GroupName, ChartFont);
				RectangleF currentRec = new RectangleF(new PointF(errorRec.X + errorRec.Width / 2f - labelSize.Width / 2f, labelTop + 2), labelSize);
				// Nudges the label two pixels at a time until it clears every earlier label or
				// sticks out of the chart, then keeps it wherever it stopped.
				while (IntersectsPrevRec(currentRec, AllLabelRecs) && !GiveUpMovingLabel(currentRec, ChartBounds))
				{
					currentRec = MoveLabelRec(currentRec);
				}
				AllLabelRecs.Add(currentRec);
				g.FillRectangle(Brushes.White, Rectangle.Round(currentRec));
				g.DrawString(RatioGroup.GroupName, ChartFont, brush3, currentRec.Location);
			}
		}

		/// <summary>
		/// Filters out NaN, infinite and negative pairs, and fills the group's mean and standard
		/// deviation if they are NaN, writing them back into the group. It then uses one of three
		/// paths: a single error summary (one bin), moving-average bins drawn as ellipses or
		/// squares with an optional colour legend, or every point as a marker.
		/// </summary>
		private void PlotRatioGroup(Graphics g, ConcordiaPlotRatioGroup RatioGroup, bool ShowLegend, Rectangle ChartBounds, RectangleF ValueBounds, Font ChartFont, List<RectangleF> AllLabelRecs)
		{
			Pen pen = new Pen(Color.Black, LineWidth);
			int legendSpacing = (int)(5f * ResolutionFactor);
			int swatchSize = (int)(12f * ResolutionFactor);
			int markerSize = (int)(9f * ResolutionFactor);
			List<double> xRatios = new List<double>(RatioGroup.Xratios.Count);
			List<double> yRatios = new List<double>(RatioGroup.Xratios.Count);
			for (int i = 0; i < RatioGroup.Xratios.Count; i++)
			{
				if (!(double.IsNaN(RatioGroup.Xratios[i]) | double.IsInfinity(RatioGroup.Xratios[i])) && !(double.IsNaN(RatioGroup.Yratios[i]) | double.IsInfinity(RatioGroup.Yratios[i])) && !(RatioGroup.Xratios[i] < 0.0) && !(RatioGroup.Yratios[i] < 0.0))
				{
					xRatios.Add(RatioGroup.Xratios[i]);
					yRatios.Add(RatioGroup.Yratios[i]);
				}
			}
			if (double.IsNaN(RatioGroup.XratiosMean))
			{
				Value xStats = ValueStats.MeanWithStdDev(xRatios);
				RatioGroup.XratiosMean = xStats.Number;
				RatioGroup.XratiosStdDev = xStats.Error.SymmetricError;
			}
			if (double.IsNaN(RatioGroup.YratiosMean))
			{
				Value yStats = ValueStats.MeanWithStdDev(yRatios);
				RatioGroup.YratiosMean = yStats.Number;
				RatioGroup.YratiosStdDev = yStats.Error.SymmetricError;
			}
			// Binning needs more valid points than bins; otherwise all points are drawn
			// individually.
			if (RatioGroup.NumRatioBins > 0 && xRatios.Count > RatioGroup.NumRatioBins)
			{
				if (RatioGroup.NumRatioBins == 1)
				{
					Color thisCol = new Colour(ColourHelper.indexcolors[0]).ToNativeObject();
					PlotErrors(g, ChartBounds, thisCol, RatioGroup, AllLabelRecs, ChartFont);
					return;
				}
				// Rounds the bin size up. For example, 103 points in 10 bins gives 11 per bin, so
				// at most 10 bins result.
				int binsize = (int)Math.Ceiling((float)xRatios.Count / RatioGroup.NumRatioBins);
				List<Tuple<Value, Value>> bins = MovingAverage.MovingAverageBin(MovingAverage.Combine(xRatios, yRatios), binsize);
				int colourIndex = 0;
				foreach (Tuple<Value, Value> bin in bins)
				{
					// The colour index advances even for skipped bins, so each bin keeps the same
					// colour in the legend loop below. The palette must hold at least as many
					// entries as there are bins.
					string colourCode = ColourHelper.indexcolors[colourIndex];
					colourIndex++;
					Color binColour = new Colour(colourCode).ToNativeObject();
					if (!bin.Item1.IsValid() || !bin.Item2.IsValid() || bin.Item1.Error == null || bin.Item2.Error == null)
					{
						continue;
					}
					if (RatioGroup.ShowStdDevEllipseForBinnedRatios)
					{
						int x = MapXtoChart(bin.Item1.Number, ValueBounds, ChartBounds);
						int plusErrorX = MapXtoChart(bin.Item1.Number + bin.Item1.Error.PositiveError * ErrorMultiplier, ValueBounds, ChartBounds);
						int minusErrorX = MapXtoChart(bin.Item1.Number - bin.Item1.Error.NegativeError * ErrorMultiplier, ValueBounds, ChartBounds);
						int ellipseWidth = plusErrorX - minusErrorX;
						int y = MapYtoChart(bin.Item2.Number, ValueBounds, ChartBounds);
						int plusErrorY = MapYtoChart(bin.Item2.Number + bin.Item2.Error.PositiveError * ErrorMultiplier, ValueBounds, ChartBounds);
						int minusErrorY = MapYtoChart(bin.Item2.Number - bin.Item2.Error.NegativeError * ErrorMultiplier, ValueBounds, ChartBounds);
						int ellipseHeight = plusErrorY - minusErrorY;
						Point point = new Point(x, y);
						RectangleF ellipseRec = new RectangleF(point.X - ellipseWidth / 2, point.Y - ellipseHeight / 2, ellipseWidth, ellipseHeight);
						g.SetClip(ChartBounds);
						using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, binColour)))
						{
							using (Pen pen2 = new Pen(binColour, LineWidth))
							{
								g.FillEllipse(brush, Rectangle.Round(ellipseRec));
								g.DrawEllipse(pen2, Rectangle.Round(ellipseRec));
							}
						}
						g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
						if (!RatioGroup.LabelGroup || string.IsNullOrEmpty(RatioGroup.GroupName))
						{
							continue;
						}
						using (SolidBrush brush2 = new SolidBrush(binColour))
						{
							SizeF sizeF = g.MeasureString(RatioGroup.GroupName, ChartFont);
							RectangleF currentRec = new RectangleF(new PointF(ellipseRec.X + ellipseRec.Width / 2f - sizeF.Width / 2f, ellipseRec.Bottom - sizeF.Height - 2f), sizeF);
							while (IntersectsPrevRec(currentRec, AllLabelRecs) && !GiveUpMovingLabel(currentRec, ChartBounds))
							{
								currentRec = MoveLabelRec(currentRec);
							}
							AllLabelRecs.Add(currentRec);
							g.FillRectangle(Brushes.White, Rectangle.Round(currentRec));
							g.DrawString(RatioGroup.GroupName, ChartFont, brush2, currentRec.Location);
						}
						continue;
					}
					int markerX = MapXtoChart(bin.Item1.Number, ValueBounds, ChartBounds);
					int markerY = MapYtoChart(bin.Item2.Number, ValueBounds, ChartBounds);
					Point markerCentre = new Point(markerX, markerY);
					g.SetClip(ChartBounds);
					RectangleF markerRec = new RectangleF(markerCentre.X - markerSize / 2, markerCentre.Y - markerSize / 2, markerSize, markerSize);
					using (SolidBrush brush3 = new SolidBrush(binColour))
					{
						g.FillRectangle(brush3, markerRec);
						g.DrawRectangle(Pens.Black, Rectangle.Round(markerRec));
					}
					g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
				}
				// This test reads the control's own NumRatioBins, while the binning above reads
				// the group's.
				if (NumRatioBins > 1 & ShowLegend)
				{
					int swatchLeft = ChartBounds.Left;
					colourIndex = 0;
					foreach (Tuple<Value, Value> bin in bins)
					{
						string colourCode = ColourHelper.indexcolors[colourIndex];
						colourIndex++;
						Color swatchColour = new Colour(colourCode).ToNativeObject();
						string swatchLabel = string.Empty;
						// IndexOf finds the position of each bin, so only the first and last
						// swatches get the Start and End text.
						if (bins.IndexOf(bin) == 0)
						{
							swatchLabel = "Start";
						}
						else if (bins.IndexOf(bin) == bins.Count - 1)
						{
							swatchLabel = "End";
						}
						Rectangle swatchRec = new Rectangle(swatchLeft, ChartBounds.Top - legendSpacing - swatchSize, swatchSize, swatchSize);
						using (SolidBrush brush4 = new SolidBrush(swatchColour))
						{
							if (RatioGroup.ShowStdDevEllipseForBinnedRatios)
							{
								g.FillEllipse(brush4, swatchRec);
								g.DrawEllipse(pen, swatchRec);
							}
							else
							{
								g.FillRectangle(brush4, swatchRec);
								g.DrawRectangle(pen, swatchRec);
							}
						}
						if (string.IsNullOrEmpty(swatchLabel))
						{
							swatchLeft += swatchSize + legendSpacing;
							continue;
						}
						SizeF labelSize = g.MeasureString(swatchLabel, ChartFont);
						g.DrawString(swatchLabel, ChartFont, Brushes.Black, new Point(swatchRec.Right + legendSpacing, swatchRec.Top + swatchRec.Height / 2 - (int)(labelSize.Height / 2f)));
						swatchLeft += swatchSize + legendSpacing + (int)labelSize.Width + legendSpacing;
					}
				}
			}
			else
			{
				if (ShowLegend & RatioGroup.ShowGraduatedMarkers)
				{
					int swatchLeft = ChartBounds.Left;
					string swatchLabel = "Start";
					Rectangle swatchRec = new Rectangle(swatchLeft, ChartBounds.Top - legendSpacing - swatchSize, swatchSize, swatchSize);
					g.FillRectangle(Brushes.Red, swatchRec);
					g.DrawRectangle(pen, swatchRec);
					SizeF labelSize = g.MeasureString(swatchLabel, ChartFont);
					g.DrawString(swatchLabel, ChartFont, Brushes.Black, new Point(swatchRec.Right + legendSpacing, swatchRec.Top + swatchRec.Height / 2 - (int)(labelSize.Height / 2f)));
					swatchLeft += swatchSize + legendSpacing + (int)labelSize.Width + legendSpacing;
					swatchLabel = "End";
					swatchRec = new Rectangle(swatchLeft, ChartBounds.Top - legendSpacing - swatchSize, swatchSize, swatchSize);
					g.FillRectangle(Brushes.Blue, swatchRec);
					g.DrawRectangle(pen, swatchRec);
					labelSize = g.MeasureString(swatchLabel, ChartFont);
					g.DrawString(swatchLabel, ChartFont, Brushes.Black, new Point(swatchRec.Right + legendSpacing, swatchRec.Top + swatchRec.Height / 2 - (int)(labelSize.Height / 2f)));
					swatchLeft += swatchSize + legendSpacing + (int)labelSize.Width + legendSpacing;
				}
				// Points up to 1% of the view outside its edges are still drawn, so markers on the
				// border show partly.
				RectangleF drawBounds = RectangleF.Inflate(ValueBounds, ValueBounds.Width * 0.01f, ValueBounds.Height * 0.01f);
				g.SetClip(ChartBounds);
				for (int j = 0; j < xRatios.Count; j++)
				{
					PointF ratioPoint = new PointF((float)xRatios[j], (float)yRatios[j]);
					if (!drawBounds.Contains(ratioPoint))
					{
						continue;
					}
					int x = MapXtoChart(ratioPoint.X, ValueBounds, ChartBounds);
					int y = MapYtoChart(ratioPoint.Y, ValueBounds, ChartBounds);
					Point pt = new Point(x, y);
					RectangleF markerRec = new RectangleF(pt.X - markerSize / 2, pt.Y - markerSize / 2, markerSize, markerSize);
					bool inSubGroup = false;
					// A point counts as a subgroup member when a subgroup holds the same X and Y
					// after conversion to float. Members are drawn as circles, other points as
					// squares.
					if (RatioGroup.SubGroups != null)
					{
						foreach (ConcordiaPlotRatioGroup subGroup in RatioGroup.SubGroups)
						{
							for (int k = 0; k < subGroup.N; k++)
							{
								if ((float)subGroup.Xratios[k] == ratioPoint.X && (float)subGroup.Yratios[k] == ratioPoint.Y)
								{
									inSubGroup = true;
									break;
								}
							}
							if (inSubGroup)
							{
								break;
							}
						}
					}
					if (RatioGroup.ShowGraduatedMarkers)
					{
						// The colour position is the index among valid points divided by the
						// group's full point count. For example, index 25 of 50 gives 0.5, halfway
						// from red to blue.
						Colour colour = ColourHelper.PaletteRedBlue((float)j / RatioGroup.Xratios.Count);
						using (SolidBrush brush5 = new SolidBrush(Color.FromArgb(128, colour.ToNativeObject())))
						{
							if (inSubGroup)
							{
								g.FillEllipse(brush5, Rectangle.Round(markerRec));
							}
							else
							{
								g.FillRectangle(brush5, Rectangle.Round(markerRec));
							}
						}
					}
					else
					{
						using (SolidBrush brush6 = new SolidBrush(Color.FromArgb(64, Color.Black)))
						{
							if (inSubGroup)
							{
								g.FillEllipse(brush6, Rectangle.Round(markerRec));
							}
							else
							{
								g.FillRectangle(brush6, Rectangle.Round(markerRec));
							}
						}
					}
					if (inSubGroup)
					{
						g.DrawEllipse(Pens.Black, Rectangle.Round(markerRec));
					}
					else
					{
						g.DrawRectangle(Pens.Black, Rectangle.Round(markerRec));
					}
				}
				g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
			}
		}

		/// <summary>
		/// Draws nothing and returns false when the standard's age point lies outside the view,
		/// with no margin. Otherwise it draws a black dot and a boxed name, moving the box off
		/// earlier labels and joining it to the dot with a line.
		/// </summary>
		private bool PlotAgeStandard(Graphics g, ConcordiaPlotAgeStandard Std, int LabelMarkerSize, Rectangle ChartBounds, RectangleF ValueBounds, List<RectangleF> LabelRecs)
		{
			Pen pen = new Pen(Color.Black, LineWidth);
			PointF agePoint = PlotConcordia.ComputePoint(Std.Age.Number);
			if (!ValueBounds.Contains(agePoint))
			{
				return false;
			}
			using (Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize * 0.8f, FontStyle.Regular))
			{
				int x = MapXtoChart(agePoint.X, ValueBounds, ChartBounds);
				int y = MapYtoChart(agePoint.Y, ValueBounds, ChartBounds);
				Point pt = new Point(x, y);
				RectangleF markerRec = new RectangleF(pt.X - LabelMarkerSize / 2, pt.Y - LabelMarkerSize / 2, LabelMarkerSize, LabelMarkerSize);
				g.FillEllipse(Brushes.Black, markerRec);
				if (Std.ShowUncertainty)
				{
					PointF upperPoint = PlotConcordia.ComputePoint(Std.Age.Number + Std.Age.Error.PositiveError);
					PointF lowerPoint = PlotConcordia.ComputePoint(Std.Age.Number - Std.Age.Error.NegativeError);
					List<float> xs = new List<float> { upperPoint.X, lowerPoint.X, agePoint.X };
					List<float> ys = new List<float> { upperPoint.Y, lowerPoint.Y, agePoint.Y };
					RectangleF rect = new RectangleF(xs.Min(), ys.Min(), xs.Max() - xs.Min(), ys.Max() - ys.Min());
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, Color.Black)))
					{
						g.FillEllipse(brush, rect);
						g.DrawEllipse(Pens.Black, rect);
					}
				}
				SizeF sizeF = g.MeasureString(Std.StandardName, font);
				RectangleF currentRec = new RectangleF(new PointF(pt.X + LabelMarkerSize / 2.5f, pt.Y + LabelMarkerSize / 2.5f), sizeF);
				while (IntersectsPrevRec(currentRec, LabelRecs) && !GiveUpMovingLabel(currentRec, ChartBounds))
				{
					currentRec = MoveLabelRec(currentRec);
				}
				// Stores the label box joined with the marker, so later labels avoid both.
				LabelRecs.Add(RectangleF.Union(currentRec, markerRec));
				g.DrawLine(pen, pt, CenterRec(currentRec));
				g.DrawRectangle(pen, Rectangle.Round(currentRec));
				g.FillRectangle(Brushes.White, Rectangle.Round(currentRec));
				g.DrawString(Std.StandardName, font, Brushes.Black, currentRec.X, currentRec.Y);
			}
			return true;
		}

		/// <summary>
		/// Computes the box a tick's dot and label would occupy before any label moving, so OnPaint
		/// can drop ticks that collide. It returns Empty when the age is outside the view.
		/// </summary>
		private Rectangle PlotConcordiaAgeMarkerRectangle(Graphics g, double Age, string PrecString, int LabelMarkerSize, Rectangle ChartBounds, RectangleF ValueBounds)
		{
			PointF agePoint = PlotConcordia.ComputePoint(Age);
			if (!ValueBounds.Contains(agePoint))
			{
				return Rectangle.Empty;
			}
			using (Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize * 0.8f, FontStyle.Regular))
			{
				int x = MapXtoChart(agePoint.X, ValueBounds, ChartBounds);
				int y = MapYtoChart(agePoint.Y, ValueBounds, ChartBounds);
				Point pt = new Point(x, y);
				RectangleF markerRec = new RectangleF(pt.X - LabelMarkerSize / 2, pt.Y - LabelMarkerSize / 2, LabelMarkerSize, LabelMarkerSize);
				string s = Age.ToString(PrecString);
				SizeF sizeF = g.MeasureString(s, font);
				RectangleF labelRec = new RectangleF(new PointF(pt.X + LabelMarkerSize / 2.5f, pt.Y + LabelMarkerSize / 2.5f), sizeF);
				return Rectangle.Round(RectangleF.Union(markerRec, labelRec));
			}
		}

		/// <summary>
		/// Draws a tick as a blue dot with its age text, moving the text off earlier labels and
		/// linking it to the dot with a blue line. It returns false without drawing when the age is
		/// outside the view.
		/// </summary>
		private bool PlotConcordiaAgeMarker(Graphics g, double Age, string PrecString, int LabelMarkerSize, Rectangle ChartBounds, RectangleF ValueBounds, List<RectangleF> AllLabelRecs)
		{
			PointF agePoint = PlotConcordia.ComputePoint(Age);
			if (!ValueBounds.Contains(agePoint))
			{
				return false;
			}
			using (Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize * 0.8f, FontStyle.Regular))
			{
				int x = MapXtoChart(agePoint.X, ValueBounds, ChartBounds);
				int y = MapYtoChart(agePoint.Y, ValueBounds, ChartBounds);
				Point pt = new Point(x, y);
				RectangleF markerRec = new RectangleF(pt.X - LabelMarkerSize / 2, pt.Y - LabelMarkerSize / 2, LabelMarkerSize, LabelMarkerSize);
				g.FillEllipse(Brushes.Blue, markerRec);
				string text = Age.ToString(PrecString);
				SizeF sizeF = g.MeasureString(text, font);
				RectangleF currentRec = new RectangleF(new PointF(pt.X + LabelMarkerSize / 2.5f, pt.Y + LabelMarkerSize / 2.5f), sizeF);
				while (IntersectsPrevRec(currentRec, AllLabelRecs) && !GiveUpMovingLabel(currentRec, ChartBounds))
				{
					currentRec = MoveLabelRec(currentRec);
				}
				AllLabelRecs.Add(RectangleF.Union(currentRec, markerRec));
				g.DrawLine(Pens.Blue, pt, CenterRec(currentRec));
				g.FillRectangle(Brushes.White, currentRec);
				g.DrawString(text, font, Brushes.Black, currentRec.X, currentRec.Y);
			}
			return true;
		}

		private Point CenterRec(RectangleF Rec)
		{
			return new Point((int)(Rec.X + Rec.Width / 2f), (int)(Rec.Y + Rec.Height / 2f));
		}

		/// <summary>
		/// Moves a label two pixels roughly perpendicular to the curve's on-screen direction. A
		/// slope between −4 and −0.25 (curve descending right) moves it right and up. A slope
		/// between 0.25 and 4 (rising right) moves it right and down. A shallow curve moves it up,
		/// and a steep or unknown one moves it right.
		/// </summary>
		private RectangleF MoveLabelRec(RectangleF Rec)
		{
			float slope = CachedEstimateConcordiaSlope;
			PointF shift = default(PointF);
			if (slope < -0.25f && slope > -4f)
			{
				shift = new PointF(2f, -2f);
			}
			else if ((double)slope > 0.25 && slope < 4f)
			{
				shift = new PointF(2f, 2f);
			}
			else if (Math.Abs(slope) < 1f)
			{
				shift = new PointF(0f, -2f);
			}
			else
			{
				shift = new PointF(2f, 0f);
			}
			return new RectangleF(Rec.X + shift.X, Rec.Y + shift.Y, Rec.Width, Rec.Height);
		}

		/// <summary>
		/// True as soon as the rounded label extends beyond the chart, because then the union grows
		/// past ChartBounds.
		/// </summary>
		private bool GiveUpMovingLabel(RectangleF Rec, Rectangle ChartBounds)
		{
			return Rectangle.Union(Rectangle.Round(Rec), ChartBounds) != ChartBounds;
		}

		/// <summary>
		/// Grows the label by one pixel first, so labels that merely touch still count as
		/// overlapping.
		/// </summary>
		private bool IntersectsPrevRec(RectangleF Rec, List<RectangleF> AllRecs)
		{
			Rectangle rect = Rectangle.Inflate(Rectangle.Round(Rec), 1, 1);
			foreach (RectangleF previousRec in AllRecs)
			{
				if (previousRec.IntersectsWith(rect))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Picks a round tick step per axis: start from the power of ten at or above span/10, then
		/// divide it so a useful number of ticks fit. For example, a span of 1.5 gives 0.15 → 1,
		/// and 1.5/1 &lt; 2 gives step 0.2 with format N1. A span of 0.8 gives step 0.1.
		/// </summary>
		private void CreateChartAxes(Graphics g, Rectangle ChartBounds, RectangleF ValueBounds, string Xlabel, string Ylabel)
		{
			Pen axisPen = new Pen(Color.Black, LineWidth);
			Pen gridPen = new Pen(Color.LightGray, LineWidth);
			Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize, FontStyle.Regular);
			int axisLabelMargin = (int)(3f * ResolutionFactor);
			double minX = (double)ValueBounds.Location.X;
			double maxX = minX + (double)ValueBounds.Width;
			double minY = (double)ValueBounds.Location.Y;
			double maxY = minY + (double)ValueBounds.Height;
			double spanX = ValueBounds.Width;
			double spanY = ValueBounds.Height;
			int tickLength = (int)(3f * ResolutionFactor);
			double stepX = spanX / 10.0;
			stepX = Math.Pow(10.0, Math.Ceiling(Math.Log10(stepX)));
			if (spanX / stepX < 1.0)
			{
				stepX /= 10.0;
			}
			if (spanX / stepX < 2.0)
			{
				stepX /= 5.0;
			}
			else if (spanX / stepX < 4.0)
			{
				stepX /= 4.0;
			}
			else if (spanX / stepX < 5.0)
			{
				stepX /= 2.0;
			}
			string PrecString = "N0";
			if (stepX < 1.0)
			{
				// Uses as many decimals as the step's first significant digit needs. For example,
				// 0.025 has a floor of log10 of −2, which gives N2.
				PrecString = "N" + ((int)(-1.0 * Math.Floor(Math.Log10(stepX)))).ToString();
			}
			// The first tick is the step multiple at or below the minimum. Ticks below the minimum
			// are skipped, and the loop runs up to the maximum.
			double tickX = Math.Floor(minX / stepX) * stepX;
			while (tickX <= maxX)
			{
				if (!(tickX < minX) && !(tickX > maxX))
				{
					int pixelX = MapXtoChart(tickX, ValueBounds, ChartBounds);
					g.DrawLine(axisPen, new Point(pixelX, ChartBounds.Bottom), new Point(pixelX, ChartBounds.Bottom + tickLength));
					string tickLabel = tickX.ToString(PrecString);
					SizeF tickLabelSize = g.MeasureString(tickLabel, font);
					g.DrawString(tickLabel, font, Brushes.Black, new Point(pixelX - (int)(tickLabelSize.Width / 2f), ChartBounds.Bottom + tickLength + 1));
					g.DrawLine(gridPen, new Point(pixelX, ChartBounds.Top), new Point(pixelX, ChartBounds.Bottom));
				}
				tickX += stepX;
			}
			string text = Xlabel;
			SizeF axisLabelSize = g.MeasureString(text, font);
			g.DrawString(text, font, Brushes.Black, new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)axisLabelSize.Width / 2, base.Height - axisLabelMargin - (int)axisLabelSize.Height));
			double stepY = spanY / 10.0;
			stepY = Math.Pow(10.0, Math.Ceiling(Math.Log10(stepY)));
			if (spanY / stepY < 1.0)
			{
				stepY /= 10.0;
			}
			if (spanY / stepY < 2.0)
			{
				stepY /= 5.0;
			}
			else if (spanY / stepY < 4.0)
			{
				stepY /= 4.0;
			}
			else if (spanY / stepY < 5.0)
			{
				stepY /= 2.0;
			}
			PrecString = "N0";
			if (stepY < 1.0)
			{
				PrecString = "N" + ((int)(-1.0 * Math.Floor(Math.Log10(stepY)))).ToString();
			}
			int widestLabel = 0;
			double tickY = Math.Floor(minY / stepY) * stepY;
			while (tickY <= maxY)
			{
				if (!(tickY < minY) && !(tickY > maxY))
				{
					int pixelY = MapYtoChart(tickY, ValueBounds, ChartBounds);
					g.DrawLine(axisPen, new Point(ChartBounds.Left, pixelY), new Point(ChartBounds.Left - tickLength, pixelY));
					string tickLabel = tickY.ToString(PrecString);
					SizeF tickLabelSize = g.MeasureString(tickLabel, font);
					if (tickLabelSize.Width > widestLabel)
					{
						widestLabel = (int)tickLabelSize.Width;
					}
					g.DrawString(tickLabel, font, Brushes.Black, new Point(ChartBounds.Left - (int)tickLabelSize.Width - tickLength - 1, pixelY - (int)(tickLabelSize.Height / 2f)));
					g.DrawLine(gridPen, new Point(ChartBounds.Left, pixelY), new Point(ChartBounds.Right, pixelY));
				}
				tickY += stepY;
			}
			text = Ylabel;
			axisLabelSize = g.MeasureString(text, font);
			// The title is rotated 270 degrees about a point near the left edge, shifted down by
			// half its width, so it reads bottom to top centred on the chart height.
			PointF location = new PointF(axisLabelMargin, ChartBounds.Top + ChartBounds.Height / 2 + (int)(axisLabelSize.Width / 2f));
			g.TranslateTransform(location.X, location.Y);
			g.RotateTransform(270f);
			g.DrawString(text, font, Brushes.Black, new Point(0, 0));
			g.ResetTransform();
			g.DrawRectangle(axisPen, ChartBounds);
		}

		private Point MapValueToChart(PointF P, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			int x = MapXtoChart(P.X, ValueBounds, ChartBounds);
			int y = MapYtoChart(P.Y, ValueBounds, ChartBounds);
			return new Point(x, y);
		}

		/// <summary>
		/// Linear map from ratio to pixel, truncating toward zero. For example, with a view X of 0
		/// to 2 and a chart at left 80 with width 577, X = 1 maps to 80 + 288 = 368. NaN or
		/// infinity lands on the left edge.
		/// </summary>
		private int MapXtoChart(double X, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			if (double.IsNaN(X) || double.IsInfinity(X))
			{
				return ChartBounds.Left;
			}
			double scale = ChartBounds.Width / (double)ValueBounds.Width;
			double offset = (X - (double)ValueBounds.X) * scale;
			return ChartBounds.Left + (int)offset;
		}

		/// <summary>
		/// Same map with Y flipped: ValueBounds.Y lands on the chart bottom and Y + Height on the
		/// top. NaN or infinity lands on the bottom edge.
		/// </summary>
		private int MapYtoChart(double Y, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			if (double.IsNaN(Y) || double.IsInfinity(Y))
			{
				return ChartBounds.Bottom;
			}
			double scale = ChartBounds.Height / (double)ValueBounds.Height;
			double offset = (Y - (double)ValueBounds.Y) * scale;
			return ChartBounds.Top + ChartBounds.Height - (int)offset;
		}

		private PointF MapChartToValue(Point Px, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			double x = MapChartToX(Px.X, ValueBounds, ChartBounds);
			double y = MapChartToY(Px.Y, ValueBounds, ChartBounds);
			return new PointF((float)x, (float)y);
		}

		/// <summary>
		/// Inverse of MapXtoChart, without the truncation.
		/// </summary>
		private double MapChartToX(int PX, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			double scale = (double)ValueBounds.Width / ChartBounds.Width;
			double offset = (PX - ChartBounds.Left) * scale;
			return (double)ValueBounds.X + offset;
		}

		/// <summary>
		/// Inverse of MapYtoChart: the distance up from the chart bottom is scaled back to ratio
		/// units.
		/// </summary>
		private double MapChartToY(double PY, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			double scale = (double)ValueBounds.Height / ChartBounds.Height;
			double offset = (ChartBounds.Height - (PY - ChartBounds.Top)) * scale;
			return (double)ValueBounds.Y + offset;
		}

		/// <summary>
		/// Alt alone with the left button starts a zoom selection at the press point. Any other
		/// left click runs the action of the first button whose box holds the mouse position last
		/// recorded by MouseMove.
		/// </summary>
		private void ConcordiaPlot_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			if (Control.ModifierKeys == Keys.Alt)
			{
				CurrentDraggingAction = ChartDraggingAction.SelectingZoomArea;
				DraggingActionStart = e.Location;
				return;
			}
			foreach (PlotHitBox plotHitBox in PlotHitBoxes)
			{
				if (plotHitBox.HitBox.Contains(CurrentMousePosition))
				{
					plotHitBox.ActionParams.GenericAction();
					break;
				}
			}
		}

		private void ConcordiaPlot_MouseMove(object sender, MouseEventArgs e)
		{
			CurrentMousePosition = e.Location;
			// Taking focus on hover lets the control receive the KeyUp that ends a zoom selection.
			Focus();
			if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
			{
				Invalidate();
			}
			// Every move repaints so the buttons can show hover state under CurrentMousePosition.
			Invalidate();
		}

		/// <summary>
		/// The top pixel maps to the larger ratio Y, so the lower value edge, valueBottom, becomes the new
		/// origin. CurrentDraggingAction is cleared only in KeyUp, so the selection rectangle and
		/// this zoom keep applying until a key is released.
		/// </summary>
		private void ConcordiaPlot_MouseUp(object sender, MouseEventArgs e)
		{
			if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
			{
				// The first manual zoom of either kind records the starting bounds for Reset Zoom.
				if (OriginalZoom == RectangleF.Empty)
				{
					OriginalZoom = ValueBounds;
				}
				Rectangle rectangle = FixZoomDragRectangle();
				Rectangle chartBounds = GetChartBounds();
				float valueLeft = (float)MapChartToX(rectangle.Left, ValueBounds, chartBounds);
				float valueTop = (float)MapChartToY(rectangle.Top, ValueBounds, chartBounds);
				float valueRight = (float)MapChartToX(rectangle.Right, ValueBounds, chartBounds);
				float valueBottom = (float)MapChartToY(rectangle.Bottom, ValueBounds, chartBounds);
				ValueBounds = new RectangleF(valueLeft, valueBottom, Math.Abs(valueRight - valueLeft), Math.Abs(valueBottom - valueTop));
				Invalidate();
			}
		}

		/// <summary>
		/// Releasing any key ends the selection mode and repaints without the selection rectangle.
		/// </summary>
		private void ConcordiaPlot_KeyUp(object sender, KeyEventArgs e)
		{
			if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
			{
				CurrentDraggingAction = ChartDraggingAction.None;
				Invalidate();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires the mouse and key handlers that drive zoom selection and button clicks.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			DoubleBuffered = true;
			base.Name = "ConcordiaPlot";
			base.Size = new System.Drawing.Size(737, 657);
			KeyUp += new System.Windows.Forms.KeyEventHandler(ConcordiaPlot_KeyUp);
			MouseDown += new System.Windows.Forms.MouseEventHandler(ConcordiaPlot_MouseDown);
			MouseMove += new System.Windows.Forms.MouseEventHandler(ConcordiaPlot_MouseMove);
			MouseUp += new System.Windows.Forms.MouseEventHandler(ConcordiaPlot_MouseUp);
			ResumeLayout(false);
		}
	}
}
