/*
 * Keeps a per-pixel lookup from chart pixels to the isotopes drawn there, stored as a flat
 * row-major array sized to the chart bounds. Init must run first, because AddMass and GetMasses
 * return early while the array is null. AddMass fills cells lazily, GetMasses reads them back, and
 * DumpToBitmap paints each occupied pixel in its first isotope's colour.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.Plotting;

namespace LorsaNor
{

	//Stores a lookup table of isotopes per pixel
	public class TraceIDTable
	{

		/// <summary>
		/// One slot per pixel, and each slot stays null until a mass lands there.
		/// </summary>
		private TraceIDTableElement[] LookupTable;
		private Rectangle ChartBounds;

		/// <summary>
		/// Discards any earlier table. Empty or zero-area bounds leave the table null.
		/// </summary>
		public void Init(Rectangle _ChartBounds)
		{
			LookupTable = null;
			this.ChartBounds = _ChartBounds;

			if (ChartBounds.IsEmpty == true)
			{
				return;
			}

			int Size = ChartBounds.Width * ChartBounds.Height;

			if (Size <= 0)
			{
				return;
			}

			LookupTable = new TraceIDTableElement[Size];

		}

		public void AddMass(int x, int y, Isotope aMass)
		{

			if (LookupTable == null)
			{
				return;
			}

			if (ChartBounds.IsEmpty == true)
			{
				return;
			}

			if (ChartBounds.Contains(new Point(x, y)) == false)
			{
				return;
			}

			int Index = ComputeIndex(x, y);

			if (Index == -1)
			{
				return;
			}

			if (LookupTable[Index] == null)
			{
				LookupTable[Index] = new TraceIDTableElement();
			}

			LookupTable[Index].AddMass(aMass);

		}

		public List<Isotope> GetMasses(int x, int y)
		{

			List<Isotope> emptyList = new List<Isotope>();

			if (LookupTable == null)
			{
				return emptyList;
			}

			if (ChartBounds.IsEmpty == true)
			{
				return emptyList;
			}

			if (ChartBounds.Contains(new Point(x, y)) == false)
			{
				return emptyList;
			}

			int Index = ComputeIndex(x, y);

			if (Index == -1)
			{
				return emptyList;
			}

			if (LookupTable[Index] == null)
			{
				return emptyList;
			}

			// Returns the cell's own list, so any change the caller makes to it alters the table.
			return LookupTable[Index].MassesHere;

		}

		/// <summary>
		/// Converts to bounds-relative coordinates, then to a row-major index. With bounds at (10,
		/// 20) and width 100, the point (15, 22) gives 2*100+5 = 205. A result of -1 means outside.
		/// </summary>
		public int ComputeIndex(int x, int y)
		{

			x -= ChartBounds.X;
			y -= ChartBounds.Y;

			if (x < 0 | x > ChartBounds.Width)
			{
				return -1;
			}

			if (y < 0 | y > ChartBounds.Height)
			{
				return -1;
			}

			int Index = y * ChartBounds.Width + x;

			if (Index < 0)
			{
				return -1;
			}

			if (Index > LookupTable.Length - 1)
			{
				return -1;
			}

			return Index;

		}

		public Bitmap DumpToBitmap(MassColouration Colouration)
		{

			if (this.LookupTable == null)
			{
				return null;
			}

			if (ChartBounds.IsEmpty == true)
			{
				return null;
			}

			Bitmap b = new Bitmap(ChartBounds.Width, ChartBounds.Height);

			using (Graphics g = Graphics.FromImage(b))
			{

				// Pixels without masses stay white.
				g.Clear(Color.White);

				for (int x = 0; x < ChartBounds.Width; x++)
				{
					for (int y = 0; y < ChartBounds.Height; y++)
					{

						List<Isotope> Masses = GetMasses(x, y);
						if (Masses.Count > 0)
						{
							using (SolidBrush b2 = new SolidBrush(Colouration.GetPlotProperties(Masses[0]).DisplayColour.ToNativeObject()))
							{
								g.FillRectangle(b2, x, y, 1, 1);
							}
						}

					}
				}

			}

			return b;

		}

	}

	public class TraceIDTableElement
	{

		public List<Isotope> MassesHere = new List<Isotope>();

		public void AddMass(Isotope NewMass)
		{

			// Duplicates are skipped using List.Contains, which relies on Isotope's equality.
			if (!MassesHere.Contains(NewMass))
			{
				MassesHere.Add(NewMass);
			}

		}

	}

}
