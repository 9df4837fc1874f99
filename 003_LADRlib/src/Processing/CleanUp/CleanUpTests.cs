/*
 * Builds a random synthetic count series and runs raw-signal clean-up on a copy of it. Both series
 * are drawn into one bitmap. The left half shows the original data's mean and theoretical ±2 SD
 * lines, and the right half shows the same lines for the cleaned data. The cleaned points are
 * drawn filled and the original points outlined, and the options text is written at the top.
 */
using System;
using System.Collections.Generic;
using LADRlib.Data;
using LADRlib.Util;
using LADRlib.MathLib;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace LADRlib.Processing.CleanUp
{
    public static class CleanUpTests
    {
        // create a plot in a bitmap of the data, the noise-reduced data, and the mean and theoretical std dev
        // of the normal data, and the same for the noise-reduced data
        public static Bitmap GenerateTestPlot_RawData(int Width, int Height, int Version)
        {
            double OverlayNumSigma = 2.0;

            // create some semi-realistic looking data

            CleanUpRawSignalOptions sigOp = new CleanUpRawSignalOptions();
            switch (Version)
            {
                case 0: sigOp = CleanUpSignalOptionFactory.NewRawVersion0(); break;
                case 1: sigOp = CleanUpSignalOptionFactory.NewRawVersion1(3.0, OverlayNumSigma, 1.5, null); break;
                case 2: sigOp = CleanUpSignalOptionFactory.NewRawVersion2(3, 1.0, 1.5, null); break;
            }

            // Example: Height 400 gives StdDevGoal 100 and PoissonStdDevGoal 10, the two values
            // passed to GetNormal for each point.
            int NumPoints = 300;
            double Mean = Width;
            double StdDev = Height;
            double StdDevGoal = StdDev / 4.0;
            double PoissonStdDevGoal = Math.Sqrt(StdDevGoal);

            DataList OriginalList = new DataList();

            for (int k = 0; k < NumPoints; k++)
            {
                // Timepoints are later used directly as x pixel positions, which is why Width is
                // the range passed here.
                double timepoint = Rand.NextDouble(Mean);
                double counts = SimpleRNG.GetNormal(StdDevGoal, PoissonStdDevGoal);

                // Rare points are scaled up by 1–3x or down by 0.1–0.5x, which gives the clean-up
                // outliers to remove.
                if (Rand.NextIntInclusive(50) <= 1)
                {
                    counts = counts * Rand.NextDouble(1.0, 3.0);
                }
                else if (Rand.NextIntInclusive(50) <= 1)
                {
                    counts = counts * Rand.NextDouble(0.1, 0.5);
                }

                // Negative draws are clamped to zero counts.
                if (counts < 0.0)
                {
                    counts = 0.0;
                }

                DataPoint dp = new DataPoint(timepoint, counts);
                dp.DwellTime = 0.001;

                // An exception from Add is swallowed, so that point is just left out of the
                // series.
                try
                {
                    OriginalList.Add(dp);
                }
                catch { }
            }

            // Sorting before cloning gives both lists the same order.
            OriginalList.Sort();

            // Clean-up works on the clone so OriginalList stays intact for the left-half
            // statistics and the outlined points.
            DataList Prepped = OriginalList.Clone();

            CleanUpSignal.CleanUpRawData(Prepped, sigOp);

            // write out a test plot to a bitmap

            Bitmap bmp = new Bitmap(Convert.ToInt32(Mean), Convert.ToInt32(StdDev));

            Graphics g = System.Drawing.Graphics.FromImage(bmp);

            g.SmoothingMode = SmoothingMode.HighQuality;

            g.Clear(Color.White);

            int halfWidth = bmp.Width / 2;

            // left side of bitmap is the original data mean and theo std dev
            // right side of bitmap is the prepped data mean and theo std dev

            Dictionary<Statistic, double> holder = ValueStats.SinglePassStats(OriginalList.MassData, new List<Statistic>() { Statistic.Mean, Statistic.StdDev, Statistic.PoissonStdDev });

            int m = Convert.ToInt32(holder[Statistic.Mean]);
            int sup = Convert.ToInt32(holder[Statistic.Mean] + holder[Statistic.StdDev]);
            int sdown = Convert.ToInt32(holder[Statistic.Mean] - holder[Statistic.StdDev]);

            int theoup = Convert.ToInt32(holder[Statistic.Mean] + OverlayNumSigma * holder[Statistic.PoissonStdDev]);
            int theodown = Convert.ToInt32(holder[Statistic.Mean] - OverlayNumSigma * holder[Statistic.PoissonStdDev]);

            // Image y grows downward, so a value is flipped as Height minus the value, less 3
            // pixels. For example, a mean of 100 with Height 400 is drawn at y 297.
            int tempY = Convert.ToInt32(Height - m - 2.0 - 1.0);

            g.DrawLine(Pens.Red, new Point(0, tempY), new Point(halfWidth, tempY));
            g.DrawString("Mean", SystemFonts.MenuFont, Brushes.Red, new Point(0, tempY));

            tempY = Convert.ToInt32(Height - theoup - 2.0 - 1.0);
            g.DrawLine(Pens.LightBlue, new Point(0, tempY), new Point(halfWidth, tempY));
            g.DrawString("+" + OverlayNumSigma.ToString() + " SD (Theo)", SystemFonts.MenuFont, Brushes.LightBlue, new Point(0, tempY));

            tempY = Convert.ToInt32(Height - theodown - 2.0 - 1.0);
            g.DrawLine(Pens.LightBlue, new Point(0, tempY), new Point(halfWidth, tempY));
            g.DrawString("-" + OverlayNumSigma.ToString() + " SD (Theo)", SystemFonts.MenuFont, Brushes.LightBlue, new Point(0, tempY));

            // ----------------------------------

            holder = ValueStats.SinglePassStats(Prepped.MassData, new List<Statistic>() { Statistic.Mean, Statistic.StdDev, Statistic.PoissonStdDev });

            m = Convert.ToInt32(holder[Statistic.Mean]);
            sup = Convert.ToInt32(holder[Statistic.Mean] + holder[Statistic.StdDev]);
            sdown = Convert.ToInt32(holder[Statistic.Mean] - holder[Statistic.StdDev]);

            theoup = Convert.ToInt32(holder[Statistic.Mean] + ((double)OverlayNumSigma * holder[Statistic.PoissonStdDev]));
            theodown = Convert.ToInt32(holder[Statistic.Mean] - ((double)OverlayNumSigma) * holder[Statistic.PoissonStdDev]);

            tempY = Convert.ToInt32(Height - m - 2.0 - 1.0);

            g.DrawLine(Pens.Red, new Point(halfWidth, tempY), new Point(bmp.Width - 1, tempY));
            // Right-half labels start 50 pixels from the right edge so they stay inside the
            // bitmap.
            g.DrawString("Mean", SystemFonts.MenuFont, Brushes.Red, new Point(bmp.Width - 50, tempY));

            tempY = Convert.ToInt32(Height - theoup - 2.0 - 1.0);
            g.DrawLine(Pens.LightBlue, new Point(halfWidth, tempY), new Point(bmp.Width - 1, tempY));
            g.DrawString("+" + OverlayNumSigma.ToString() + " SD (Theo)", SystemFonts.MenuFont, Brushes.LightBlue, new Point(bmp.Width - 50, tempY));

            tempY = Convert.ToInt32(Height - theodown - 2.0 - 1.0);
            g.DrawLine(Pens.LightBlue, new Point(halfWidth, tempY), new Point(bmp.Width - 1, tempY));
            g.DrawString("-" + OverlayNumSigma.ToString() + " SD (Theo)", SystemFonts.MenuFont, Brushes.LightBlue, new Point(bmp.Width - 50, tempY));

            // draw a rectangle
            g.DrawRectangle(Pens.Black, 0, 0, bmp.Width - 1, bmp.Height - 1);

            // draw the data now within the rectangle

            int ypos = 0;

            // Cleaned points are filled first and the originals outlined afterwards, so a point
            // that clean-up kept unchanged shows as a filled dot with an outline. Each dot is a
            // 4x4 box starting 2 pixels left of its timepoint.
            foreach (DataPoint dp in Prepped.MassData)
            {
                ypos = Convert.ToInt32(Height - dp.Counts.Number - 2.0 - 1.0);
                g.FillEllipse(Brushes.Blue, new RectangleF(((float)dp.TimePoint) - 2.0f, ((float)ypos), 4.0f, 4.0f));
            }

            foreach (DataPoint dp in OriginalList.MassData)
            {
                ypos = Convert.ToInt32(Height - dp.Counts.Number - 2.0 - 1.0);
                g.DrawEllipse(Pens.Blue, new RectangleF(((float)dp.TimePoint) - 2.0f, ((float)ypos), 4.0f, 4.0f));
            }

            g.DrawString("Clean Up: " + sigOp.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(20, 20));

            // Only the Graphics object is disposed here. The bitmap is returned and the caller
            // owns it.
            g.Dispose();
            return bmp;
        }

    }
}
