/*
 * Stores the data extents of a chart's X and Y axes plus two extra values, and derives the axis
 * spans and a RectangleF from them.
 */
using System.Drawing;

namespace LorsaNor
{
	public class ChartRange
	{

		public double RangeX
		{
			get
			{
				return MaxX - MinX;
			}
		}

		public double RangeY
		{
			get
			{
				return MaxY - MinY;
			}
		}

		public double MinY;
		public double MinX;
		/// <summary>
		/// With these defaults, a range built by the empty constructor spans 0 to 1 on each axis.
		/// </summary>
		public double MaxY = 1;
		public double MaxX = 1;

		public double ClosestValueToZero;
		public double PreferredValueOfC;

		public ChartRange(double _MinX, double _MaxX, double _MinY, double _MaxY, double _ClosestValueToZero, double _PreferredValueOfC)
		{
			MinX = _MinX;
			MaxX = _MaxX;
			MinY = _MinY;
			MaxY = _MaxY;
			ClosestValueToZero = _ClosestValueToZero;
			PreferredValueOfC = _PreferredValueOfC;
		}

		public ChartRange()
		{
		}

		public RectangleF ToRectangleF()
		{
			// Uses MaxY, not MinY, as the Y origin. X from 0 to 10 and Y from -5 to 5 give (0, 5,
			// 10, 10).
			return new RectangleF((float)MinX, (float)MaxY, (float)RangeX, (float)RangeY);
		}
	}

}
