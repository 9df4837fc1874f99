/*
 * Accumulates a running count, minimum, maximum and the smallest magnitudes on each side of zero
 * over streamed doubles, dropping values outside an optional filter window.
 */
using System;
namespace LorsaNor
{
	public class RangeCollator
	{
		public long N;

		/// <summary>
		/// These start values are sentinels, so until a value is added, Max sits below and Min
		/// above every real value.
		/// </summary>
		public double Max = Double.MinValue;
		public double Min = Double.MaxValue;
		public double ClosestToZeroPositive = Double.MaxValue;
		public double ClosestToZeroNegative = Double.MinValue;

		public double ClosestToZero
		{
			get
			{
				// After adding -0.5 and 2, this gives min(2, 0.5) = 0.5. With no nonzero input, it
				// stays at Double.MaxValue.
				return Math.Min(ClosestToZeroPositive, Math.Abs(ClosestToZeroNegative));
			}
		}

		private double FilterMax = Double.MaxValue;
		private double FilterMin = Double.MinValue;


		public RangeCollator()
		{
		}

		public RangeCollator(double _FilterMin, double _FilterMax)
		{
			FilterMin = _FilterMin;
			FilterMax = _FilterMax;
		}

		public void Add(double Number)
		{

			if (Double.IsNaN(Number) || Double.IsInfinity(Number))
			{
				return;
			}

			// Values equal to the extremes are rejected because they match the sentinels.
			if (Number == Double.MaxValue || Number == Double.MinValue)
			{
				return;
			}

			if (Number < FilterMin || Number > FilterMax)
			{
				return;
			}

			N += 1;

			if (Number > Max)
			{
				Max = Number;
			}

			if (Number < Min)
			{
				Min = Number;
			}

			// Zero counts toward N, Min and Max, but never toward the closest-to-zero values.
			if (Number > 0 & Number < ClosestToZeroPositive)
			{
				ClosestToZeroPositive = Number;
			}

			if (Number < 0 & Number > ClosestToZeroNegative)
			{
				ClosestToZeroNegative = Number;
			}

		}
	}

}
