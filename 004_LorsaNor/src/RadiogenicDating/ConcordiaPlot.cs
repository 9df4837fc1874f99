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
	public class ConcordiaPlot : UserControl
	{
		public class ConcordiaPlotAgeStandard
		{
			public string StandardName;

			public Value Age;

			public bool ShowUncertainty;
		}

		public enum ErrorCalcType
		{
			StandardDeviation,
			StandardError
		}

		public enum ErrorDisplayType
		{
			None,
			Ellipse,
			Cross
		}

		public enum AgeStandardDisplay
		{
			None,
			Project,
			Profile
		}

		private IContainer components;

		public float ResolutionFactor = 1f;

		public float LineWidth = 1f;

		public int ChartPadding = 80;

		public int ChartFontSize = 16;

		public Concordia PlotConcordia;

		public bool ShowGraduatedPalleteForSingleRatios = true;

		public bool ShowStdDevEllipseForBinnedRatios = true;

		public ErrorDisplayType ErrorDisplay = ErrorDisplayType.Ellipse;

		public ErrorCalcType ErrorCalc = ErrorCalcType.StandardError;

		public double ErrorMultiplier = 2.0;

		public int NumRatioBins;

		public bool ShowRhos;

		public AgeStandardDisplay ShowAgeStandards = AgeStandardDisplay.Project;

		public List<ConcordiaPlotAgeStandard> ProjectAgeStandards = new List<ConcordiaPlotAgeStandard>();

		public List<ConcordiaPlotAgeStandard> ProfileAgeStandards = new List<ConcordiaPlotAgeStandard>();

		private List<double> AgesToShow = new List<double>();

		private List<double> XaxisRatios = new List<double>();

		private List<double> YaxisRatios = new List<double>();

		public List<ConcordiaPlotRatioGroup> RatioGroups = new List<ConcordiaPlotRatioGroup>();

		private ChartDraggingAction CurrentDraggingAction;

		private RectangleF ValueBounds = RectangleF.Empty;

		/// <summary>
		/// Non-empty only while a manual zoom is active; it holds the bounds to return to.
		/// </summary>
		private RectangleF OriginalZoom = RectangleF.Empty;

		private Point DraggingActionStart = Point.Empty;

		private Point CurrentMousePosition = Point.Empty;

		private List<PlotHitBox> PlotHitBoxes = new List<PlotHitBox>();

		/// <summary>
		/// Written only by EstimateConcordiaSlope and read by MoveLabelRec.
		/// </summary>
		private float CachedEstimateConcordiaSlope = float.NaN;

		/// <summary>
		/// The DPI scale is clamped to 1..10. At 144 dpi the factor is 1.5, so padding 80 becomes
		/// 120 and the line width becomes 3. At 120 dpi (1.25) the line width is 2.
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
			ChartPadding = (int)((float)ChartPadding * ResolutionFactor);
			ChartFontSize = (int)Math.Ceiling((float)LADRlib.Plotting.Fonts.SafeFont.Size * ResolutionFactor);
			float num = 1f;
			if (ResolutionFactor >= 1.5f)
			{
				num = 3f;
			}
			else if ((double)ResolutionFactor >= 1.25)
			{
				num = 2f;
			}
			else
			{
				num = 1f;
			}
			LineWidth *= num;
		}

		public void UpdateGUI()
		{
			Refresh();
		}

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
		/// Takes the ages at the four edges of ValueBounds and clamps each to 1e-6..10000; together
		/// they give the age span the curve is sampled over. Edges whose age is NaN or infinite are
		/// dropped. If all four are dropped, Min throws on the empty list. A zero span throws on
		/// purpose. Both cases fall back to 1..5000.
		/// </summary>
		private void GetAgeRange(out double MinAge, out double MaxAge)
		{
			try
			{
				double item = PlotConcordia.ComputeAgeX(ValueBounds.X);
				double item2 = PlotConcordia.ComputeAgeX(ValueBounds.X + ValueBounds.Width);
				double item3 = PlotConcordia.ComputeAgeY(ValueBounds.Y);
				double item4 = PlotConcordia.ComputeAgeY(ValueBounds.Y + ValueBounds.Height);
				double num = 1E-06;
				double num2 = 10000.0;
				List<double> list = new List<double>();
				if (!double.IsInfinity(item) & !double.IsNaN(item))
				{
					if (item < num)
					{
						list.Add(num);
					}
					else if (item > num2)
					{
						list.Add(num2);
					}
					else
					{
						list.Add(item);
					}
				}
				if (!double.IsInfinity(item2) & !double.IsNaN(item2))
				{
					if (item2 < num)
					{
						list.Add(num);
					}
					else if (item2 > num2)
					{
						list.Add(num2);
					}
					else
					{
						list.Add(item2);
					}
				}
				if (!double.IsInfinity(item3) & !double.IsNaN(item3))
				{
					if (item3 < num)
					{
						list.Add(num);
					}
					else if (item3 > num2)
					{
						list.Add(num2);
					}
					else
					{
						list.Add(item3);
					}
				}
				if (!double.IsInfinity(item4) & !double.IsNaN(item4))
				{
					if (item4 < num)
					{
						list.Add(num);
					}
					else if (item4 > num2)
					{
						list.Add(num2);
					}
					else
					{
						list.Add(item4);
					}
				}
				MinAge = list.Min();
				MaxAge = list.Max();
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
		/// Estimates the slope of the visible curve on screen from the mean pixel of its first
		/// quarter and of its last quarter. The Y difference is taken first minus last because
		/// pixel Y grows downward, so a curve that rises on screen gives a positive slope. Example:
		/// a first-quarter mean of (100, 400) and a last-quarter mean of (300, 200) give 200 / 200
		/// = 1. Fewer than four pixels leave the first quarter empty, and then 0.5 is returned and
		/// the cache is left as it was. The same happens when the two means share an X.
		/// </summary>
		private float EstimateConcordiaSlope(RectangleF ValueBounds, Rectangle ChartBounds)
		{
			float result = 0.5f;
			GetConcordiaPointsAndAges(out var _, out var _, out var _, out var _, out var PixelsOnChart);
			if (PixelsOnChart.Count < 2)
			{
				return result;
			}
			List<float> list = new List<float>();
			List<float> list2 = new List<float>();
			for (int i = 0; i < PixelsOnChart.Count / 4; i++)
			{
				list.Add(PixelsOnChart[i].X);
				list2.Add(PixelsOnChart[i].Y);
			}
			if (list.Count < 1)
			{
				return result;
			}
			if (list2.Count < 1)
			{
				return result;
			}
			float value = list.Average();
			float value2 = list2.Average();
			list = new List<float>();
			list2 = new List<float>();
			for (int j = PixelsOnChart.Count * 3 / 4; j < PixelsOnChart.Count; j++)
			{
				list.Add(PixelsOnChart[j].X);
				list2.Add(PixelsOnChart[j].Y);
			}
			if (list.Count < 1)
			{
				return result;
			}
			if (list2.Count < 1)
			{
				return result;
			}
			float value3 = list.Average();
			float value4 = list2.Average();
			if (value3 - value == 0f)
			{
				return result;
			}
			CachedEstimateConcordiaSlope = (value2 - value4) / (value3 - value);
			return CachedEstimateConcordiaSlope;
		}

		/// <summary>
		/// Samples the concordia at 1000 equal age steps over GetAgeRange, with a step of at least
		/// 1e-6; for 1..5000 the step is 4.999. It keeps the points inside ValueBounds grown by 20%
		/// of its size on each side, so the drawn line runs past the clipped chart edge instead of
		/// stopping short of it. Kept pixels are at least 1 px apart. Any exception leaves the
		/// lists as far as they were filled.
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
				RectangleF rectangleF = RectangleF.Inflate(ValueBounds, ValueBounds.Width * 0.2f, ValueBounds.Height * 0.2f);
				GetAgeRange(out var MinAge, out var MaxAge);
				double num = (MaxAge - MinAge) / 1000.0;
				if (num <= 1E-06)
				{
					num = 1E-06;
				}
				for (double num2 = MinAge; num2 <= MaxAge; num2 += num)
				{
					Ages.Add(num2);
					PointF pointF = PlotConcordia.ComputePoint(num2);
					Values.Add(pointF);
					if (rectangleF.Contains(pointF))
					{
						Point item = MapValueToChart(pointF, ValueBounds, chartBounds);
						if (PixelsOnChart.Count <= 0 | (num2 == MaxAge))
						{
							AgesOnChart.Add(num2);
							ValuesOnChart.Add(pointF);
							PixelsOnChart.Add(item);
						}
						else if (LADRlib.Util.Geometry.DistanceBetween(item, PixelsOnChart[PixelsOnChart.Count - 1]) >= 1.0)
						{
							AgesOnChart.Add(num2);
							ValuesOnChart.Add(pointF);
							PixelsOnChart.Add(item);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Places about ten ticks evenly along the pixel length of the visible curve. It then
		/// rounds each tick to one decade below the gap to its nearest neighbour. Example: an entry
		/// at 213.7 whose nearest neighbour is 100 has a gap of 113.7; log10 of that is about 2.06,
		/// which rounds to 2, minus 1 gives 10, so the entry becomes 210. Three or more pixels mean
		/// the running length passes one tenth of the total at least once. The list therefore holds
		/// two entries before the rounding loop reads neighbours.
		/// </summary>
		private List<double> GetConcordiaTicks()
		{
			List<double> list = new List<double>();
			int num = 10;
			GetConcordiaPointsAndAges(out var _, out var _, out var AgesOnChart, out var _, out var PixelsOnChart);
			if (AgesOnChart.Count <= 2)
			{
				return list;
			}
			double num2 = LADRlib.Util.Geometry.PathLength(PixelsOnChart.ToArray()) / (double)num;
			list.Add(AgesOnChart[0]);
			double num3 = 0.0;
			for (int i = 0; i < PixelsOnChart.Count - 1; i++)
			{
				num3 += LADRlib.Util.Geometry.DistanceBetween(PixelsOnChart[i], PixelsOnChart[i + 1]);
				if (num3 > num2)
				{
					list.Add(AgesOnChart[i + 1]);
					num3 = 0.0;
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				double num4 = 0.0;
				num4 = ((j == 0) ? Math.Abs(list[j + 1] - list[j]) : ((j != list.Count - 1) ? Math.Min(Math.Abs(list[j + 1] - list[j]), Math.Abs(list[j - 1] - list[j])) : Math.Abs(list[j - 1] - list[j])));
				double num5 = 1.0;
				double num6 = Math.Pow(10.0, Math.Round(Math.Log10(num4) - num5));
				list[j] = Math.Round(list[j] / num6) * num6;
			}
			list.Sort();
			return list;
		}

		public void AutoZoomToConcordiaAgesAndRatios(bool IncludeConcordia)
		{
			SetZoomByAgesAndRatios(AgesToShow, XaxisRatios, YaxisRatios);
			if (IncludeConcordia)
			{
				ZoomToConcordia(1);
			}
		}

		/// <summary>
		/// When the visible part of the concordia covers no more than 2% of the chart's pixel area,
		/// this widens ValueBounds so a tight zoom on the data still shows the curve. It needs at
		/// least two paired ratios. Four trials each grow the box 1.2 times per step, for up to 19
		/// steps (about 32 times in all), each anchored at a different corner. The smallest trial
		/// that gets past 2% wins.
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
			float num = chartBounds.Width * chartBounds.Height;
			float num2 = 1.2f;
			float num3 = 0.02f;
			GetVisibleConcordiaPointRanges(out var MinX, out var MaxX, out var MinY, out var MaxY);
			// Coverage is the pixel bounding box of the visible curve points divided by the chart
			// area. When no curve pixel falls inside the chart, the range sentinels stay at
			// int.MaxValue and int.MinValue. Each difference then wraps to 1 in unchecked
			// arithmetic, so an empty view counts as almost zero coverage.
			if ((float)((MaxX - MinX) * (MaxY - MinY)) / num > num3)
			{
				return;
			}
			RectangleF rectangleF = RectangleF.Empty;
			RectangleF rectangleF2 = RectangleF.Empty;
			RectangleF rectangleF3 = RectangleF.Empty;
			RectangleF rectangleF4 = RectangleF.Empty;
			// rectangleF5 holds the starting bounds. Each trial restarts from it, and a trial box
			// stays Empty unless that trial got past the threshold.
			RectangleF rectangleF5 = (ValueBounds = ValueBounds);
			for (int i = 1; i < 20; i++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float num4 = (float)((MaxX - MinX) * (MaxY - MinY)) / num;
				if (num4 > num3)
				{
					rectangleF = ValueBounds;
					break;
				}
				float num5 = ValueBounds.Width * num2;
				float num6 = ValueBounds.Height * num2;
				// Y moves down by the added height, so the top edge stays fixed and the box grows
				// right and downward. Clamping a negative origin to zero shifts the box rather
				// than shrinking it.
				ValueBounds = new RectangleF(ValueBounds.X, ValueBounds.Y - (num6 - ValueBounds.Height), num5, num6);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			ValueBounds = rectangleF5;
			for (int j = 1; j < 20; j++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float num7 = (float)((MaxX - MinX) * (MaxY - MinY)) / num;
				if (num7 > num3)
				{
					rectangleF2 = ValueBounds;
					break;
				}
				float num8 = ValueBounds.Width * num2;
				float num9 = ValueBounds.Height * num2;
				// Grows left and downward; the right and top edges stay fixed until the origin
				// clamp acts.
				ValueBounds = new RectangleF(ValueBounds.X - (num8 - ValueBounds.Width), ValueBounds.Y - (num9 - ValueBounds.Height), num8, num9);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			ValueBounds = rectangleF5;
			for (int k = 1; k < 20; k++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float num10 = (float)((MaxX - MinX) * (MaxY - MinY)) / num;
				if (num10 > num3)
				{
					rectangleF3 = ValueBounds;
					break;
				}
				float num11 = ValueBounds.Width * num2;
				float num12 = ValueBounds.Height * num2;
				// Grows right and upward from the fixed lower-left corner.
				ValueBounds = new RectangleF(ValueBounds.X, ValueBounds.Y, num11, num12);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			ValueBounds = rectangleF5;
			for (int l = 1; l < 20; l++)
			{
				GetVisibleConcordiaPointRanges(out MinX, out MaxX, out MinY, out MaxY);
				float num13 = (float)((MaxX - MinX) * (MaxY - MinY)) / num;
				if (num13 > num3)
				{
					rectangleF4 = ValueBounds;
					break;
				}
				float num14 = ValueBounds.Width * num2;
				float num15 = ValueBounds.Height * num2;
				// Grows left and upward; the right and bottom edges stay fixed until the clamp
				// acts.
				ValueBounds = new RectangleF(ValueBounds.X - (num14 - ValueBounds.Width), ValueBounds.Y, num14, num15);
				if (ValueBounds.X < 0f)
				{
					ValueBounds.X = 0f;
				}
				if (ValueBounds.Y < 0f)
				{
					ValueBounds.Y = 0f;
				}
			}
			if (!(rectangleF == RectangleF.Empty) || !(rectangleF2 == RectangleF.Empty) || !(rectangleF3 == RectangleF.Empty) || !(rectangleF4 == RectangleF.Empty))
			{
				float num16 = float.MaxValue;
				RectangleF rectangleF6 = ValueBounds;
				if (rectangleF != RectangleF.Empty)
				{
					float num17 = rectangleF.Width * rectangleF.Height;
					if (num17 < num16)
					{
						num16 = num17;
						rectangleF6 = rectangleF;
					}
				}
				if (rectangleF2 != RectangleF.Empty)
				{
					float num18 = rectangleF2.Width * rectangleF2.Height;
					if (num18 < num16)
					{
						num16 = num18;
						rectangleF6 = rectangleF2;
					}
				}
				if (rectangleF3 != RectangleF.Empty)
				{
					float num19 = rectangleF3.Width * rectangleF3.Height;
					if (num19 < num16)
					{
						num16 = num19;
						rectangleF6 = rectangleF3;
					}
				}
				if (rectangleF4 != RectangleF.Empty)
				{
					float num20 = rectangleF4.Width * rectangleF4.Height;
					if (num20 < num16)
					{
						rectangleF6 = rectangleF4;
					}
				}
				ValueBounds = rectangleF6;
				// A box that starts at or left of zero is moved left by 2% of its width, so values
				// at ratio zero sit just inside the left axis.
				if (ValueBounds.X <= 0f)
				{
					ValueBounds.X = (0f - ValueBounds.Width) * 0.02f;
				}
			}
		}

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
						int num = MapXtoChart(XaxisRatios[i], ValueBounds, chartBounds);
						if (num < MinX)
						{
							MinX = num;
						}
						if (num > MaxX)
						{
							MaxX = num;
						}
						int num2 = MapYtoChart(YaxisRatios[i], ValueBounds, chartBounds);
						if (num2 < MinY)
						{
							MinY = num2;
						}
						if (num2 > MaxY)
						{
							MaxY = num2;
						}
					}
				}
			}
		}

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
					foreach (Point item in PixelsOnChart)
					{
						if (!r.Contains(item))
						{
							continue;
						}
						if (item.X < MinX)
						{
							MinX = item.X;
						}
						if (item.X > MaxX)
						{
							MaxX = item.X;
						}
						if (item.Y < MinY)
						{
							MinY = item.Y;
						}
						if (item.Y > MaxY)
						{
							MaxY = item.Y;
						}
					}
				}
			}
		}

		/// <summary>
		/// 0..1 on both axes, used whenever the input gives no usable box.
		/// </summary>
		public void DefaultSafeZoom()
		{
			ValueBounds = new RectangleF(0f, 0f, 1f, 1f);
		}

		public void SetZoomByAges(List<double> AgesMa)
		{
			List<double> list = new List<double>();
			List<double> list2 = new List<double>();
			foreach (double Age in AgesMa)
			{
				list.Add(PlotConcordia.ComputeRatioX(Age));
				list2.Add(PlotConcordia.ComputeRatioY(Age));
			}
			SetZoomByRatios(list, list2);
		}

		/// <summary>
		/// Sets ValueBounds to the box around the finite, non-negative pairs, plus a 10% margin on
		/// every side. Example: X from 0.1 to 0.5 gives a width of 0.4 and a total margin of 0.08,
		/// so X runs from 0.06 to 0.54. Fewer than two pairs or unequal lengths fall back to 0..1
		/// on both axes. So does a zero or negative span, which comes from all points being equal
		/// or none surviving the filter.
		/// </summary>
		public void SetZoomByRatios(List<double> Xs, List<double> Ys)
		{
			if (Xs == null || Xs.Count < 2 || Ys == null || Ys.Count < 2 || Xs.Count != Ys.Count)
			{
				DefaultSafeZoom();
				return;
			}
			double num = double.MaxValue;
			double num2 = double.MinValue;
			double num3 = double.MaxValue;
			double num4 = double.MinValue;
			for (int i = 0; i < Xs.Count; i++)
			{
				if (!(double.IsNaN(Xs[i]) | double.IsInfinity(Xs[i])) && !(double.IsNaN(Ys[i]) | double.IsInfinity(Ys[i])) && !(Xs[i] < 0.0) && !(Ys[i] < 0.0))
				{
					if (Xs[i] < num)
					{
						num = Xs[i];
					}
					if (Xs[i] > num2)
					{
						num2 = Xs[i];
					}
					if (Ys[i] < num3)
					{
						num3 = Ys[i];
					}
					if (Ys[i] > num4)
					{
						num4 = Ys[i];
					}
				}
			}
			double num5 = num2 - num;
			double num6 = num4 - num3;
			if (num5 <= 0.0 | (num6 <= 0.0))
			{
				DefaultSafeZoom();
				return;
			}
			double num7 = num5 * 0.2;
			double num8 = num6 * 0.2;
			num -= num7 / 2.0;
			num3 -= num8 / 2.0;
			num5 += num7;
			num6 += num8;
			ValueBounds = new RectangleF((float)num, (float)num3, (float)num5, (float)num6);
		}

		/// <summary>
		/// Each age is added as its concordia point, so the box covers both the measured ratios and
		/// the age markers. Null ages are allowed.
		/// </summary>
		public void SetZoomByAgesAndRatios(List<double> AgesMa, List<double> Xs, List<double> Ys)
		{
			List<double> list = new List<double>();
			List<double> list2 = new List<double>();
			list.AddRange(Xs);
			list2.AddRange(Ys);
			if (AgesMa != null)
			{
				foreach (double item in AgesMa)
				{
					list.Add(PlotConcordia.ComputeRatioX(item));
					list2.Add(PlotConcordia.ComputeRatioY(item));
				}
			}
			SetZoomByRatios(list, list2);
		}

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
		/// Scales about the current centre. A negative origin is clamped to zero, which moves the
		/// centre instead of changing the size. The first manual zoom saves the bounds for
		/// ResetManualZoom, and later zooms keep that first copy. ZoomIn (0.75) and ZoomOut (1.5)
		/// are not inverses: one of each leaves the box 1.125 times its size.
		/// </summary>
		public void Zoom(float Factor)
		{
			if (OriginalZoom == RectangleF.Empty)
			{
				OriginalZoom = ValueBounds;
			}
			float num = ValueBounds.Width * Factor;
			float num2 = ValueBounds.Height * Factor;
			float num3 = ValueBounds.X + ValueBounds.Width / 2f - num / 2f;
			float num4 = ValueBounds.Y + ValueBounds.Height / 2f - num2 / 2f;
			if (num3 < 0f)
			{
				num3 = 0f;
			}
			if (num4 < 0f)
			{
				num4 = 0f;
			}
			ValueBounds = new RectangleF(num3, num4, num, num2);
			Invalidate();
		}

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
		/// Hit boxes are rebuilt on every paint so the zoom buttons follow the chart bounds. Reset
		/// Zoom appears only while a manual zoom is active.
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
				PlotHitBox item = new PlotHitBox(HitBoxAction.Generic, LorsaNor_Icons_v1.ZoomCancel_16, "Reset Zoom", Font);
				item.SetAsAutoSize(new Point(chartBounds.Right - 60, chartBounds.Top - 20));
				item.SetColours(Color.DarkGray, Color.White, Color.Gray);
				item.ActionParams = new ActionHitBoxActionParams
				{
					GenericAction = delegate
					{
						ResetManualZoom();
					}
				};
				PlotHitBoxes.Add(item);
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
			if (PlotConcordia == null)
			{
				return;
			}
			try
			{
				Font chartFont = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize, FontStyle.Regular);
				// Auto-zoom has to happen before the curve pixels are computed, since they are
				// mapped through ValueBounds.
				if (ValueBounds == RectangleF.Empty || float.IsNaN(ValueBounds.X) || float.IsNaN(ValueBounds.Y) || float.IsNaN(ValueBounds.Width) || float.IsNaN(ValueBounds.Height))
				{
					AutoZoomToConcordiaAgesAndRatios(IncludeConcordia: true);
				}
				GetConcordiaPointsAndAges(out var _, out var _, out var _, out var _, out var PixelsOnChart);
				// Must run before any label is placed, because MoveLabelRec reads the slope cached
				// here.
				EstimateConcordiaSlope(ValueBounds, chartBounds);
				CreateChartAxes(graphics, chartBounds, ValueBounds, PlotConcordia.XaxisRatio.MassRatioString, PlotConcordia.YaxisRatio.MassRatioString);
				// Clips the curve to the chart. The drawing helpers reset clipping to the whole
				// control after their own clipped parts.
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
				// Shared by the ratio groups, tick labels and age standards, so each later label
				// steers around the earlier ones.
				List<RectangleF> AllLabelRecs = new List<RectangleF>();
				int num = (int)(9f * ResolutionFactor);
				foreach (double agesToShow in AgesToShow)
				{
					PointF pointF = PlotConcordia.ComputePoint(agesToShow);
					int x = MapXtoChart(pointF.X, ValueBounds, chartBounds);
					int y = MapYtoChart(pointF.Y, ValueBounds, chartBounds);
					Point pt = new Point(x, y);
					RectangleF rectangleF = new RectangleF(pt.X - num / 2, pt.Y - num / 2, num, num);
					graphics.FillEllipse(Brushes.Black, rectangleF);
				}
				ConcordiaPlotRatioGroup ratioGroup = new ConcordiaPlotRatioGroup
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
				// The main group is rebuilt from the control's own ratios on every paint, so its
				// means are recomputed each time. Only this group draws a legend.
				PlotRatioGroup(graphics, ratioGroup, true, chartBounds, ValueBounds, chartFont, AllLabelRecs);
				foreach (ConcordiaPlotRatioGroup ratioGroup2 in RatioGroups)
				{
					PlotRatioGroup(graphics, ratioGroup2, false, chartBounds, ValueBounds, chartFont, AllLabelRecs);
				}
				List<double> concordiaTicks = GetConcordiaTicks();
				List<RectangleF> previousRecs = new List<RectangleF>();
				string PrecString = "F0";
				// Decimal places come from the gap to the next tick. A gap of 50 or more gives F0,
				// from 1 to 50 gives F1, and so on down to F5 at 0.0001. The last tick keeps the
				// precision of the one before it.
				for (int i = 0; i < concordiaTicks.Count; i++)
				{
					double num2 = concordiaTicks[i];
					if (i < concordiaTicks.Count - 1)
					{
						double num3 = concordiaTicks[i + 1] - num2;
						if (num3 >= 50.0)
						{
							PrecString = "F0";
						}
						else if (num3 >= 1.0)
						{
							PrecString = "F1";
						}
						else if (num3 >= 0.1)
						{
							PrecString = "F2";
						}
						else if (num3 >= 0.01)
						{
							PrecString = "F3";
						}
						else if (num3 >= 0.001)
						{
							PrecString = "F4";
						}
						else if (num3 >= 0.0001)
						{
							PrecString = "F5";
						}
					}
					bool flag = false;
					// A tick is skipped when its marker-and-label box meets an earlier tick's box.
					// Ticks outside ValueBounds give an empty box and are skipped as well.
					RectangleF currentRec = PlotConcordiaAgeMarkerRectangle(graphics, num2, PrecString, num, chartBounds, ValueBounds);
					if (!(currentRec == RectangleF.Empty))
					{
						foreach (RectangleF item in previousRecs)
						{
							if (item.IntersectsWith(currentRec))
							{
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							previousRecs.Add(currentRec);
							PlotConcordiaAgeMarker(graphics, num2, PrecString, num, chartBounds, ValueBounds, AllLabelRecs);
						}
					}
				}
				switch (ShowAgeStandards)
				{
				case AgeStandardDisplay.Project:
					foreach (ConcordiaPlotAgeStandard projectAgeStandard in ProjectAgeStandards)
					{
						PlotAgeStandard(graphics, projectAgeStandard, (int)((float)num * 1.5f), chartBounds, ValueBounds, AllLabelRecs);
					}
					break;
				case AgeStandardDisplay.Profile:
					{
						foreach (ConcordiaPlotAgeStandard profileAgeStandard in ProfileAgeStandards)
						{
							PlotAgeStandard(graphics, profileAgeStandard, (int)((float)num * 1.5f), chartBounds, ValueBounds, AllLabelRecs);
						}
						break;
					}
				}
				if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
				{
					GDIHelper.DrawRectangle(graphics, Pens.Red, FixZoomDragRectangle());
				}
				foreach (PlotHitBox plotHitBox in PlotHitBoxes)
				{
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
				// Any drawing failure is shown as text at the top left instead of leaving the
				// paint handler as an exception.
				graphics.DrawString(ex.Message, SystemFonts.MenuFont, Brushes.Black, new Point(10, 10));
			}
		}

		/// <summary>
		/// Turns a drag made in any direction into a rectangle with a non-negative size.
		/// </summary>
		private Rectangle FixZoomDragRectangle()
		{
			int num = Math.Abs(DraggingActionStart.X - CurrentMousePosition.X);
			int num2 = Math.Abs(DraggingActionStart.Y - CurrentMousePosition.Y);
			int num3 = new List<int> { DraggingActionStart.X, CurrentMousePosition.X }.Min();
			int num4 = new List<int> { DraggingActionStart.Y, CurrentMousePosition.Y }.Min();
			return new Rectangle(num3, num4, num, num2);
		}

		/// <summary>
		/// Draws the group's overall error as an ellipse or a cross at ErrorMultiplier times its
		/// standard deviation or standard error, then puts the group name under it. Y pixels fall
		/// as values rise, which is why the sizes use Math.Abs.
		/// </summary>
		private void PlotErrors(Graphics g, Rectangle ChartBounds, Color ThisCol, ConcordiaPlotRatioGroup RatioGroup, List<RectangleF> AllLabelRecs, Font ChartFont)
		{
			int val = MapXtoChart(RatioGroup.XratiosMean, ValueBounds, ChartBounds);
			int val2 = 0;
			int val3 = 0;
			switch (ErrorCalc)
			{
			case ErrorCalcType.StandardDeviation:
				val2 = MapXtoChart(RatioGroup.XratiosMean + RatioGroup.XratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				val3 = MapXtoChart(RatioGroup.XratiosMean - RatioGroup.XratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			case ErrorCalcType.StandardError:
				val2 = MapXtoChart(RatioGroup.XratiosMean + RatioGroup.XratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				val3 = MapXtoChart(RatioGroup.XratiosMean - RatioGroup.XratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			}
			int num = Math.Abs(val2 - val3);
			int val4 = MapYtoChart(RatioGroup.YratiosMean, ValueBounds, ChartBounds);
			int val5 = 0;
			int num2 = 0;
			switch (ErrorCalc)
			{
			case ErrorCalcType.StandardDeviation:
				val5 = MapYtoChart(RatioGroup.YratiosMean + RatioGroup.YratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				num2 = MapYtoChart(RatioGroup.YratiosMean - RatioGroup.YratiosStdDev * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			case ErrorCalcType.StandardError:
				val5 = MapYtoChart(RatioGroup.YratiosMean + RatioGroup.YratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				num2 = MapYtoChart(RatioGroup.YratiosMean - RatioGroup.YratiosStdErr * ErrorMultiplier, ValueBounds, ChartBounds);
				break;
			}
			int num3 = Math.Abs(val5 - num2);
			Point point = new Point(val, val4);
			RectangleF rectangleF = new RectangleF(point.X - num / 2, point.Y - num3 / 2, num, num3);
			int val6 = 0;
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
									PointF[] array = new PointF[errorEllipse.EllipsePoints.Count + 1];
									for (int i = 0; i < errorEllipse.EllipsePoints.Count; i++)
									{
										// Same mapping as MapXtoChart and MapYtoChart, but kept in
										// floating point so the outline stays smooth.
										double num4 = ChartBounds.Width / ValueBounds.Width;
										double num5 = (errorEllipse.EllipsePoints[i].Item1 - ValueBounds.X) * num4;
										float x = (float)((double)ChartBounds.Left + num5);
										double num6 = ChartBounds.Height / ValueBounds.Height;
										double num7 = (errorEllipse.EllipsePoints[i].Item2 - ValueBounds.Y) * num6;
										float num8 = (float)((double)(ChartBounds.Top + ChartBounds.Height) - num7);
										array[i] = new PointF(x, num8);
										// Tracks the lowest screen point of the ellipse so the
										// label is placed below it.
										if ((int)num8 > val6)
										{
											val6 = (int)num8;
										}
									}
									// Repeating the first point closes the outline.
									array[errorEllipse.EllipsePoints.Count] = array[0];
									using (GraphicsPath path = new GraphicsPath())
									{
										path.AddLines(array);
										g.FillPath(brush, path);
										g.DrawPath(pen, path);
									}
								}
								// The statistics box sits at the top centre of the chart.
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
									Rectangle rectangle = new Rectangle(new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)sizeF.Width / 2, ChartBounds.Top + 10), Size.Round(sizeF));
									Rectangle rect = Rectangle.Inflate(rectangle, 2, 2);
									g.FillRectangle(Brushes.White, rect);
									g.DrawRectangle(Pens.Red, rect);
									g.DrawString(stringBuilder.ToString(), Font, Brushes.Red, rectangle.Location);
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
							g.DrawLine(pen2, new Point((int)rectangleF.Left, point.Y), new Point((int)rectangleF.Right, point.Y));
							g.DrawLine(pen2, new Point((int)rectangleF.Left, (int)((float)point.Y - LineWidth * 5f)), new Point((int)rectangleF.Left, (int)((float)point.Y + LineWidth * 5f)));
							g.DrawLine(pen2, new Point((int)rectangleF.Right, (int)((float)point.Y - LineWidth * 5f)), new Point((int)rectangleF.Right, (int)((float)point.Y + LineWidth * 5f)));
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
							g.DrawLine(pen3, new Point(point.X, (int)rectangleF.Top), new Point(point.X, (int)rectangleF.Bottom));
							g.DrawLine(pen3, new Point((int)((float)point.X + LineWidth * 5f), (int)rectangleF.Top), new Point((int)((float)point.X - LineWidth * 5f), (int)rectangleF.Top));
							g.DrawLine(pen3, new Point((int)((float)point.X + LineWidth * 5f), (int)rectangleF.Bottom), new Point((int)((float)point.X - LineWidth * 5f), (int)rectangleF.Bottom));
						}
					}
					g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
				}
				// The cross label sits below the lower end of the vertical bar.
				val6 = (int)rectangleF.Bottom;
				break;
			}
			// With ErrorDisplayType.None the method has already returned, so no label is drawn.
			if (!RatioGroup.LabelGroup || string.IsNullOrEmpty(RatioGroup.GroupName))
			{
				return;
			}
			using (SolidBrush brush3 = new SolidBrush(ThisCol))
			{
				SizeF sizeF2 = g.MeasureString(RatioGroup.GroupName, ChartFont);
				RectangleF currentRec = new RectangleF(new PointF(rectangleF.X + rectangleF.Width / 2f - sizeF2.Width / 2f, val6 + 2), sizeF2);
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
		/// Pairs with a NaN, infinite or negative value on either axis are dropped before any
		/// statistics. Means and standard deviations are computed only while they are still NaN and
		/// are written back to the group, so a group reused across paints keeps its first values.
		/// </summary>
		private void PlotRatioGroup(Graphics g, ConcordiaPlotRatioGroup RatioGroup, bool ShowLegend, Rectangle ChartBounds, RectangleF ValueBounds, Font ChartFont, List<RectangleF> AllLabelRecs)
		{
			Pen pen = new Pen(Color.Black, LineWidth);
			int num = (int)(5f * ResolutionFactor);
			int num2 = (int)(12f * ResolutionFactor);
			int num3 = (int)(9f * ResolutionFactor);
			List<double> list = new List<double>(RatioGroup.Xratios.Count);
			List<double> list2 = new List<double>(RatioGroup.Xratios.Count);
			for (int i = 0; i < RatioGroup.Xratios.Count; i++)
			{
				if (!(double.IsNaN(RatioGroup.Xratios[i]) | double.IsInfinity(RatioGroup.Xratios[i])) && !(double.IsNaN(RatioGroup.Yratios[i]) | double.IsInfinity(RatioGroup.Yratios[i])) && !(RatioGroup.Xratios[i] < 0.0) && !(RatioGroup.Yratios[i] < 0.0))
				{
					list.Add(RatioGroup.Xratios[i]);
					list2.Add(RatioGroup.Yratios[i]);
				}
			}
			if (double.IsNaN(RatioGroup.XratiosMean))
			{
				Value value = ValueStats.MeanWithStdDev(list);
				RatioGroup.XratiosMean = value.Number;
				RatioGroup.XratiosStdDev = value.Error.SymmetricError;
			}
			if (double.IsNaN(RatioGroup.YratiosMean))
			{
				Value value2 = ValueStats.MeanWithStdDev(list2);
				RatioGroup.YratiosMean = value2.Number;
				RatioGroup.YratiosStdDev = value2.Error.SymmetricError;
			}
			// Binning applies only when there are more usable points than bins. A single bin draws
			// the whole group's error display in the first palette colour.
			if (RatioGroup.NumRatioBins > 0 && list.Count > RatioGroup.NumRatioBins)
			{
				if (RatioGroup.NumRatioBins == 1)
				{
					Color thisCol = new Colour(ColourHelper.indexcolors[0]).ToNativeObject();
					PlotErrors(g, ChartBounds, thisCol, RatioGroup, AllLabelRecs, ChartFont);
					return;
				}
				// Example: 103 usable points into 10 bins gives ceil(10.3) = 11 points per bin.
				int binsize = (int)Math.Ceiling((float)list.Count / (float)RatioGroup.NumRatioBins);
				List<Tuple<Value, Value>> list3 = MovingAverage.MovingAverageBin(MovingAverage.Combine(list, list2), binsize);
				int num4 = 0;
				foreach (Tuple<Value, Value> item in list3)
				{
					string color = ColourHelper.indexcolors[num4];
					num4++;
					Color color2 = new Colour(color).ToNativeObject();
					// A bin without a valid mean and error on both axes is skipped but still uses
					// up a palette colour, which keeps the colours in step with the legend.
					if (!item.Item1.IsValid() || !item.Item2.IsValid() || item.Item1.Error == null || item.Item2.Error == null)
					{
						continue;
					}
					if (RatioGroup.ShowStdDevEllipseForBinnedRatios)
					{
						int x = MapXtoChart(item.Item1.Number, ValueBounds, ChartBounds);
						int num5 = MapXtoChart(item.Item1.Number + item.Item1.Error.PositiveError * ErrorMultiplier, ValueBounds, ChartBounds);
						int num6 = MapXtoChart(item.Item1.Number - item.Item1.Error.NegativeError * ErrorMultiplier, ValueBounds, ChartBounds);
						int num7 = num5 - num6;
						int y = MapYtoChart(item.Item2.Number, ValueBounds, ChartBounds);
						int num8 = MapYtoChart(item.Item2.Number + item.Item2.Error.PositiveError * ErrorMultiplier, ValueBounds, ChartBounds);
						int num9 = MapYtoChart(item.Item2.Number - item.Item2.Error.NegativeError * ErrorMultiplier, ValueBounds, ChartBounds);
						int num10 = num8 - num9;
						Point point = new Point(x, y);
						// An axis-aligned ellipse spanning ErrorMultiplier times each bin's
						// positive and negative error.
						RectangleF rectangleF = new RectangleF(point.X - num7 / 2, point.Y - num10 / 2, num7, num10);
						g.SetClip(ChartBounds);
						using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, color2)))
						{
							using (Pen pen2 = new Pen(color2, LineWidth))
							{
								g.FillEllipse(brush, Rectangle.Round(rectangleF));
								g.DrawEllipse(pen2, Rectangle.Round(rectangleF));
							}
						}
						g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
						if (!RatioGroup.LabelGroup || string.IsNullOrEmpty(RatioGroup.GroupName))
						{
							continue;
						}
						using (SolidBrush brush2 = new SolidBrush(color2))
						{
							SizeF sizeF = g.MeasureString(RatioGroup.GroupName, ChartFont);
							RectangleF currentRec = new RectangleF(new PointF(rectangleF.X + rectangleF.Width / 2f - sizeF.Width / 2f, rectangleF.Bottom - sizeF.Height - 2f), sizeF);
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
					int x2 = MapXtoChart(item.Item1.Number, ValueBounds, ChartBounds);
					int y2 = MapYtoChart(item.Item2.Number, ValueBounds, ChartBounds);
					Point point2 = new Point(x2, y2);
					g.SetClip(ChartBounds);
					RectangleF rectangleF2 = new RectangleF(point2.X - num3 / 2, point2.Y - num3 / 2, num3, num3);
					using (SolidBrush brush3 = new SolidBrush(color2))
					{
						g.FillRectangle(brush3, rectangleF2);
						g.DrawRectangle(Pens.Black, Rectangle.Round(rectangleF2));
					}
					g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
				}
				// The legend depends on the control's NumRatioBins rather than the group's, and
				// only a group passed with ShowLegend draws it.
				if (NumRatioBins > 1 & ShowLegend)
				{
					int val = ChartBounds.Left;
					num4 = 0;
					foreach (Tuple<Value, Value> item2 in list3)
					{
						string color3 = ColourHelper.indexcolors[num4];
						num4++;
						Color color4 = new Colour(color3).ToNativeObject();
						string empty = string.Empty;
						if (list3.IndexOf(item2) == 0)
						{
							empty = "Start";
						}
						else if (list3.IndexOf(item2) == list3.Count - 1)
						{
							empty = "End";
						}
						// Swatches run left to right above the chart; only the first and the last
						// carry a Start or End label.
						Rectangle rectangle = new Rectangle(val, ChartBounds.Top - num - num2, num2, num2);
						using (SolidBrush brush4 = new SolidBrush(color4))
						{
							if (RatioGroup.ShowStdDevEllipseForBinnedRatios)
							{
								g.FillEllipse(brush4, rectangle);
								g.DrawEllipse(pen, rectangle);
							}
							else
							{
								g.FillRectangle(brush4, rectangle);
								g.DrawRectangle(pen, rectangle);
							}
						}
						if (string.IsNullOrEmpty(empty))
						{
							val += num2 + num;
							continue;
						}
						SizeF sizeF2 = g.MeasureString(empty, ChartFont);
						g.DrawString(empty, ChartFont, Brushes.Black, new Point(rectangle.Right + num, rectangle.Top + rectangle.Height / 2 - (int)(sizeF2.Height / 2f)));
						val += num2 + num + (int)sizeF2.Width + num;
					}
				}
			}
			else
			{
				if (ShowLegend & RatioGroup.ShowGraduatedMarkers)
				{
					int val2 = ChartBounds.Left;
					string empty2 = "Start";
					Rectangle rectangle2 = new Rectangle(val2, ChartBounds.Top - num - num2, num2, num2);
					g.FillRectangle(Brushes.Red, rectangle2);
					g.DrawRectangle(pen, rectangle2);
					SizeF sizeF3 = g.MeasureString(empty2, ChartFont);
					g.DrawString(empty2, ChartFont, Brushes.Black, new Point(rectangle2.Right + num, rectangle2.Top + rectangle2.Height / 2 - (int)(sizeF3.Height / 2f)));
					val2 += num2 + num + (int)sizeF3.Width + num;
					empty2 = "End";
					rectangle2 = new Rectangle(val2, ChartBounds.Top - num - num2, num2, num2);
					g.FillRectangle(Brushes.Blue, rectangle2);
					g.DrawRectangle(pen, rectangle2);
					sizeF3 = g.MeasureString(empty2, ChartFont);
					g.DrawString(empty2, ChartFont, Brushes.Black, new Point(rectangle2.Right + num, rectangle2.Top + rectangle2.Height / 2 - (int)(sizeF3.Height / 2f)));
					val2 += num2 + num + (int)sizeF3.Width + num;
				}
				// Points up to 1% outside the view are still drawn so markers at the edge are not
				// dropped; clipping trims them.
				RectangleF rectangleF3 = RectangleF.Inflate(ValueBounds, ValueBounds.Width * 0.01f, ValueBounds.Height * 0.01f);
				g.SetClip(ChartBounds);
				for (int j = 0; j < list.Count; j++)
				{
					PointF pointF = new PointF((float)list[j], (float)list2[j]);
					if (!rectangleF3.Contains(pointF))
					{
						continue;
					}
					int x3 = MapXtoChart(pointF.X, ValueBounds, ChartBounds);
					int y3 = MapYtoChart(pointF.Y, ValueBounds, ChartBounds);
					Point pt = new Point(x3, y3);
					RectangleF rectangleF4 = new RectangleF(pt.X - num3 / 2, pt.Y - num3 / 2, num3, num3);
					bool flag = false;
					if (RatioGroup.SubGroups != null)
					{
						foreach (ConcordiaPlotRatioGroup ratioGroup in RatioGroup.SubGroups)
						{
							for (int k = 0; k < ratioGroup.N; k++)
							{
								// A point found in any sub-group, by float comparison of both
								// ratios, is drawn as a circle; all other points are drawn as
								// squares.
								if ((float)ratioGroup.Xratios[k] == pointF.X && (float)ratioGroup.Yratios[k] == pointF.Y)
								{
									flag = true;
									break;
								}
							}
							if (flag)
							{
								break;
							}
						}
					}
					if (RatioGroup.ShowGraduatedMarkers)
					{
						// The palette position is the index among kept points divided by the count
						// before filtering.
						Colour colour = ColourHelper.PaletteRedBlue((float)j / (float)RatioGroup.Xratios.Count);
						using (SolidBrush brush5 = new SolidBrush(Color.FromArgb(128, colour.ToNativeObject())))
						{
							if (flag)
							{
								g.FillEllipse(brush5, Rectangle.Round(rectangleF4));
							}
							else
							{
								g.FillRectangle(brush5, Rectangle.Round(rectangleF4));
							}
						}
					}
					else
					{
						using (SolidBrush brush6 = new SolidBrush(Color.FromArgb(64, Color.Black)))
						{
							if (flag)
							{
								g.FillEllipse(brush6, Rectangle.Round(rectangleF4));
							}
							else
							{
								g.FillRectangle(brush6, Rectangle.Round(rectangleF4));
							}
						}
					}
					if (flag)
					{
						g.DrawEllipse(Pens.Black, Rectangle.Round(rectangleF4));
					}
					else
					{
						g.DrawRectangle(Pens.Black, Rectangle.Round(rectangleF4));
					}
				}
				g.SetClip(new Rectangle(0, 0, base.Width, base.Height));
			}
		}

		/// <summary>
		/// Returns false and draws nothing when the standard's concordia point lies outside
		/// ValueBounds.
		/// </summary>
		private bool PlotAgeStandard(Graphics g, ConcordiaPlotAgeStandard Std, int LabelMarkerSize, Rectangle ChartBounds, RectangleF ValueBounds, List<RectangleF> LabelRecs)
		{
			Pen pen = new Pen(Color.Black, LineWidth);
			PointF pointF = PlotConcordia.ComputePoint(Std.Age.Number);
			if (!ValueBounds.Contains(pointF))
			{
				return false;
			}
			using (Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, (float)ChartFontSize * 0.8f, FontStyle.Regular))
			{
				int x = MapXtoChart(pointF.X, ValueBounds, ChartBounds);
				int y = MapYtoChart(pointF.Y, ValueBounds, ChartBounds);
				Point pt = new Point(x, y);
				RectangleF rectangleF = new RectangleF(pt.X - LabelMarkerSize / 2, pt.Y - LabelMarkerSize / 2, LabelMarkerSize, LabelMarkerSize);
				g.FillEllipse(Brushes.Black, rectangleF);
				if (Std.ShowUncertainty)
				{
					PointF pointF2 = PlotConcordia.ComputePoint(Std.Age.Number + Std.Age.Error.PositiveError);
					PointF pointF3 = PlotConcordia.ComputePoint(Std.Age.Number - Std.Age.Error.NegativeError);
					List<float> list = new List<float> { pointF2.X, pointF3.X, pointF.X };
					List<float> list2 = new List<float> { pointF2.Y, pointF3.Y, pointF.Y };
					RectangleF rect = new RectangleF(list.Min(), list2.Min(), list.Max() - list.Min(), list2.Max() - list2.Min());
					using (SolidBrush brush = new SolidBrush(Color.FromArgb(64, Color.Black)))
					{
						g.FillEllipse(brush, rect);
						g.DrawEllipse(Pens.Black, rect);
					}
				}
				SizeF sizeF = g.MeasureString(Std.StandardName, font);
				RectangleF currentRec = new RectangleF(new PointF((float)pt.X + (float)LabelMarkerSize / 2.5f, (float)pt.Y + (float)LabelMarkerSize / 2.5f), sizeF);
				while (IntersectsPrevRec(currentRec, LabelRecs) && !GiveUpMovingLabel(currentRec, ChartBounds))
				{
					currentRec = MoveLabelRec(currentRec);
				}
				// The recorded box covers both the marker and the label, so later labels avoid
				// both.
				LabelRecs.Add(RectangleF.Union(currentRec, rectangleF));
				// The leader line is drawn before the label box is filled, so only the part
				// outside the label shows.
				g.DrawLine(pen, pt, CenterRec(currentRec));
				g.DrawRectangle(pen, Rectangle.Round(currentRec));
				g.FillRectangle(Brushes.White, Rectangle.Round(currentRec));
				g.DrawString(Std.StandardName, font, Brushes.Black, currentRec.X, currentRec.Y);
			}
			return true;
		}

		/// <summary>
		/// Must stay in step with the marker size, font and label offset in PlotConcordiaAgeMarker.
		/// Its result decides which ticks are dropped as overlapping.
		/// </summary>
		private Rectangle PlotConcordiaAgeMarkerRectangle(Graphics g, double Age, string PrecString, int LabelMarkerSize, Rectangle ChartBounds, RectangleF ValueBounds)
		{
			PointF pointF = PlotConcordia.ComputePoint(Age);
			if (!ValueBounds.Contains(pointF))
			{
				return Rectangle.Empty;
			}
			using (Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, (float)ChartFontSize * 0.8f, FontStyle.Regular))
			{
				int x = MapXtoChart(pointF.X, ValueBounds, ChartBounds);
				int y = MapYtoChart(pointF.Y, ValueBounds, ChartBounds);
				Point pt = new Point(x, y);
				RectangleF rectangleF = new RectangleF(pt.X - LabelMarkerSize / 2, pt.Y - LabelMarkerSize / 2, LabelMarkerSize, LabelMarkerSize);
				string s = Age.ToString(PrecString);
				SizeF sizeF = g.MeasureString(s, font);
				RectangleF val = new RectangleF(new PointF((float)pt.X + (float)LabelMarkerSize / 2.5f, (float)pt.Y + (float)LabelMarkerSize / 2.5f), sizeF);
				return Rectangle.Round(RectangleF.Union(rectangleF, val));
			}
		}

		/// <summary>
		/// The label starts at the marker's lower right, offset by size / 2.5, and MoveLabelRec
		/// shifts it while it meets an earlier label.
		/// </summary>
		private bool PlotConcordiaAgeMarker(Graphics g, double Age, string PrecString, int LabelMarkerSize, Rectangle ChartBounds, RectangleF ValueBounds, List<RectangleF> AllLabelRecs)
		{
			PointF pointF = PlotConcordia.ComputePoint(Age);
			if (!ValueBounds.Contains(pointF))
			{
				return false;
			}
			using (Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, (float)ChartFontSize * 0.8f, FontStyle.Regular))
			{
				int x = MapXtoChart(pointF.X, ValueBounds, ChartBounds);
				int y = MapYtoChart(pointF.Y, ValueBounds, ChartBounds);
				Point pt = new Point(x, y);
				RectangleF rectangleF = new RectangleF(pt.X - LabelMarkerSize / 2, pt.Y - LabelMarkerSize / 2, LabelMarkerSize, LabelMarkerSize);
				g.FillEllipse(Brushes.Blue, rectangleF);
				string text = Age.ToString(PrecString);
				SizeF sizeF = g.MeasureString(text, font);
				RectangleF currentRec = new RectangleF(new PointF((float)pt.X + (float)LabelMarkerSize / 2.5f, (float)pt.Y + (float)LabelMarkerSize / 2.5f), sizeF);
				while (IntersectsPrevRec(currentRec, AllLabelRecs) && !GiveUpMovingLabel(currentRec, ChartBounds))
				{
					currentRec = MoveLabelRec(currentRec);
				}
				AllLabelRecs.Add(RectangleF.Union(currentRec, rectangleF));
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
		/// Moves a blocked label 2 px at a time, steering away from the concordia by the slope that
		/// EstimateConcordiaSlope cached during this paint. The slope is measured on screen and is
		/// positive when the curve rises to the right. For a rising curve the label moves right and
		/// down, for a falling one right and up, for a near-flat one up, and for a steep one right.
		/// A NaN cache fails every comparison and falls through to the last case, (2, 0).
		/// </summary>
		private RectangleF MoveLabelRec(RectangleF Rec)
		{
			float cachedEstimateConcordiaSlope = CachedEstimateConcordiaSlope;
			PointF pointF = default(PointF);
			if (cachedEstimateConcordiaSlope < -0.25f && cachedEstimateConcordiaSlope > -4f)
			{
				pointF = new PointF(2f, -2f);
			}
			else if ((double)cachedEstimateConcordiaSlope > 0.25 && cachedEstimateConcordiaSlope < 4f)
			{
				pointF = new PointF(2f, 2f);
			}
			else if (Math.Abs(cachedEstimateConcordiaSlope) < 1f)
			{
				pointF = new PointF(0f, -2f);
			}
			else
			{
				pointF = new PointF(2f, 0f);
			}
			return new RectangleF(Rec.X + pointF.X, Rec.Y + pointF.Y, Rec.Width, Rec.Height);
		}

		/// <summary>
		/// Returns true once the label reaches outside the chart. The moving then stops and the
		/// label is placed where it is, even if it overlaps.
		/// </summary>
		private bool GiveUpMovingLabel(RectangleF Rec, Rectangle ChartBounds)
		{
			return Rectangle.Union(Rectangle.Round(Rec), ChartBounds) != ChartBounds;
		}

		private bool IntersectsPrevRec(RectangleF Rec, List<RectangleF> AllRecs)
		{
			// Inflating by 1 pixel keeps at least a pixel between labels.
			Rectangle rect = Rectangle.Inflate(Rectangle.Round(Rec), 1, 1);
			foreach (RectangleF allRec in AllRecs)
			{
				if (allRec.IntersectsWith(rect))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The tick step starts at a tenth of the span, rounded up to a power of ten, and is
		/// divided by 5, 4 or 2 when that leaves too few ticks. Example: a width of 0.37 gives
		/// 0.037, which rounds up to 0.1; 0.37 / 0.1 = 3.7 is under 4, so the step becomes 0.025,
		/// about 15 ticks. For steps below 1 the decimal count is minus the floor of log10 of the
		/// step, so 0.025 gives N2.
		/// </summary>
		private void CreateChartAxes(Graphics g, Rectangle ChartBounds, RectangleF ValueBounds, string Xlabel, string Ylabel)
		{
			Pen pen = new Pen(Color.Black, LineWidth);
			Pen pen2 = new Pen(Color.LightGray, LineWidth);
			Font font = new Font(LADRlib.Plotting.Fonts.SafeFontFamilyName, ChartFontSize, FontStyle.Regular);
			int num = (int)(3f * ResolutionFactor);
			double num2 = (double)ValueBounds.Location.X;
			double num3 = num2 + (double)ValueBounds.Width;
			double num4 = (double)ValueBounds.Location.Y;
			double num5 = num4 + (double)ValueBounds.Height;
			double num6 = ValueBounds.Width;
			double num7 = ValueBounds.Height;
			int num8 = (int)(3f * ResolutionFactor);
			double num9 = num6 / 10.0;
			num9 = Math.Pow(10.0, Math.Ceiling(Math.Log10(num9)));
			if (num6 / num9 < 1.0)
			{
				num9 /= 10.0;
			}
			if (num6 / num9 < 2.0)
			{
				num9 /= 5.0;
			}
			else if (num6 / num9 < 4.0)
			{
				num9 /= 4.0;
			}
			else if (num6 / num9 < 5.0)
			{
				num9 /= 2.0;
			}
			string PrecString = "N0";
			if (num9 < 1.0)
			{
				PrecString = "N" + ((int)(-1.0 * Math.Floor(Math.Log10(num9)))).ToString();
			}
			// Starts at the multiple of the step at or below the minimum; the check skips any
			// value below the minimum.
			double num10 = Math.Floor(num2 / num9) * num9;
			while (num10 <= num3)
			{
				if (!(num10 < num2) && !(num10 > num3))
				{
					int num11 = MapXtoChart(num10, ValueBounds, ChartBounds);
					g.DrawLine(pen, new Point(num11, ChartBounds.Bottom), new Point(num11, ChartBounds.Bottom + num8));
					string s = num10.ToString(PrecString);
					SizeF sizeF = g.MeasureString(s, font);
					g.DrawString(s, font, Brushes.Black, new Point(num11 - (int)(sizeF.Width / 2f), ChartBounds.Bottom + num8 + 1));
					g.DrawLine(pen2, new Point(num11, ChartBounds.Top), new Point(num11, ChartBounds.Bottom));
				}
				num10 += num9;
			}
			string text = Xlabel;
			SizeF sizeF2 = g.MeasureString(text, font);
			g.DrawString(text, font, Brushes.Black, new Point(ChartBounds.Left + ChartBounds.Width / 2 - (int)sizeF2.Width / 2, base.Height - num - (int)sizeF2.Height));
			double num12 = num7 / 10.0;
			num12 = Math.Pow(10.0, Math.Ceiling(Math.Log10(num12)));
			if (num7 / num12 < 1.0)
			{
				num12 /= 10.0;
			}
			if (num7 / num12 < 2.0)
			{
				num12 /= 5.0;
			}
			else if (num7 / num12 < 4.0)
			{
				num12 /= 4.0;
			}
			else if (num7 / num12 < 5.0)
			{
				num12 /= 2.0;
			}
			PrecString = "N0";
			if (num12 < 1.0)
			{
				PrecString = "N" + ((int)(-1.0 * Math.Floor(Math.Log10(num12)))).ToString();
			}
			int num13 = 0;
			double num14 = Math.Floor(num4 / num12) * num12;
			while (num14 <= num5)
			{
				if (!(num14 < num4) && !(num14 > num5))
				{
					int num15 = MapYtoChart(num14, ValueBounds, ChartBounds);
					g.DrawLine(pen, new Point(ChartBounds.Left, num15), new Point(ChartBounds.Left - num8, num15));
					string s2 = num14.ToString(PrecString);
					SizeF sizeF3 = g.MeasureString(s2, font);
					if (sizeF3.Width > (float)num13)
					{
						num13 = (int)sizeF3.Width;
					}
					g.DrawString(s2, font, Brushes.Black, new Point(ChartBounds.Left - (int)sizeF3.Width - num8 - 1, num15 - (int)(sizeF3.Height / 2f)));
					g.DrawLine(pen2, new Point(ChartBounds.Left, num15), new Point(ChartBounds.Right, num15));
				}
				num14 += num12;
			}
			text = Ylabel;
			sizeF2 = g.MeasureString(text, font);
			// Rotating by 270 degrees about this point writes the text upward. Shifting the point
			// down by half the text width centres the label vertically.
			PointF location = new PointF(num, ChartBounds.Top + ChartBounds.Height / 2 + (int)(sizeF2.Width / 2f));
			g.TranslateTransform(location.X, location.Y);
			g.RotateTransform(270f);
			g.DrawString(text, font, Brushes.Black, new Point(0, 0));
			g.ResetTransform();
			g.DrawRectangle(pen, ChartBounds);
		}

		private Point MapValueToChart(PointF P, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			int x = MapXtoChart(P.X, ValueBounds, ChartBounds);
			int y = MapYtoChart(P.Y, ValueBounds, ChartBounds);
			return new Point(x, y);
		}

		/// <summary>
		/// The pixel offset is truncated toward zero, and NaN or infinite input maps to the left
		/// edge.
		/// </summary>
		private int MapXtoChart(double X, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			if (double.IsNaN(X) || double.IsInfinity(X))
			{
				return ChartBounds.Left;
			}
			double num = (double)ChartBounds.Width / (double)ValueBounds.Width;
			double num2 = (X - (double)ValueBounds.X) * num;
			return ChartBounds.Left + (int)num2;
		}

		/// <summary>
		/// Screen Y grows downward, so the value is measured up from the bottom edge. NaN or
		/// infinite input maps to the bottom edge.
		/// </summary>
		private int MapYtoChart(double Y, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			if (double.IsNaN(Y) || double.IsInfinity(Y))
			{
				return ChartBounds.Bottom;
			}
			double num = (double)ChartBounds.Height / (double)ValueBounds.Height;
			double num2 = (Y - (double)ValueBounds.Y) * num;
			return ChartBounds.Top + ChartBounds.Height - (int)num2;
		}

		private PointF MapChartToValue(Point Px, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			double x = MapChartToX(Px.X, ValueBounds, ChartBounds);
			double y = MapChartToY(Px.Y, ValueBounds, ChartBounds);
			return new PointF((float)x, (float)y);
		}

		private double MapChartToX(int PX, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			double num = (double)ValueBounds.Width / (double)ChartBounds.Width;
			double num2 = (double)(PX - ChartBounds.Left) * num;
			return (double)ValueBounds.X + num2;
		}

		/// <summary>
		/// Inverse of MapYtoChart, without the integer truncation.
		/// </summary>
		private double MapChartToY(double PY, RectangleF ValueBounds, Rectangle ChartBounds)
		{
			double num = (double)ValueBounds.Height / (double)ChartBounds.Height;
			double num2 = ((double)ChartBounds.Height - (PY - (double)ChartBounds.Top)) * num;
			return (double)ValueBounds.Y + num2;
		}

		/// <summary>
		/// Alt must be the only modifier held. The hit test uses the position from the last
		/// MouseMove, and only the first box containing it, in PlotHitBoxes order, runs its action.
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
			// Taking focus lets KeyUp reach the control, so releasing Alt ends the zoom drag.
			CurrentMousePosition = e.Location;
			Focus();
			if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
			{
				Invalidate();
			}
			Invalidate();
		}

		/// <summary>
		/// The top pixel maps to the larger ratio Y, so the lower value edge, num4, becomes the new
		/// origin. CurrentDraggingAction is cleared only in KeyUp, so the selection rectangle and
		/// this zoom keep applying until a key is released.
		/// </summary>
		private void ConcordiaPlot_MouseUp(object sender, MouseEventArgs e)
		{
			if (CurrentDraggingAction == ChartDraggingAction.SelectingZoomArea)
			{
				if (OriginalZoom == RectangleF.Empty)
				{
					OriginalZoom = ValueBounds;
				}
				Rectangle rectangle = FixZoomDragRectangle();
				Rectangle chartBounds = GetChartBounds();
				float num = (float)MapChartToX(rectangle.Left, ValueBounds, chartBounds);
				float num2 = (float)MapChartToY(rectangle.Top, ValueBounds, chartBounds);
				float num3 = (float)MapChartToX(rectangle.Right, ValueBounds, chartBounds);
				float num4 = (float)MapChartToY(rectangle.Bottom, ValueBounds, chartBounds);
				ValueBounds = new RectangleF(num, num4, Math.Abs(num3 - num), Math.Abs(num4 - num2));
				Invalidate();
			}
		}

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
