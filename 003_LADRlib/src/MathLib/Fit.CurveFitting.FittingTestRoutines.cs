/*
 * Each public routine draws a random reference curve, samples 300 points from it at random x in
 * [0, Width), adds uniform noise, and stores them in a DataList. It then runs one or two fitters
 * on that list and paints the reference curve, the points and the fitted curves onto a new white
 * bitmap of the requested size. Plot y is the value subtracted from a baseline row (the bottom
 * edge, half height or three-quarters height), so larger values sit higher. The routines share no
 * state: each builds its own Random and Graphics, and hands the bitmap to the caller, who owns it.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using LADRlib.Data;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Routines that generate noisy test data from a known curve, fit it,
    /// and plot the source curve, the data and the fitted curves to a bitmap.
    /// </summary>
    public static class FittingTestRoutines
    {
        /// <summary>
        /// Fixed-order wrappers; all generation, fitting and drawing happen in
        /// GenerateTestPlot_Poly.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_Poly2(int Width, int Height)
        {
            return GenerateTestPlot_Poly(Width, Height, 2);
        }

        public static System.Drawing.Bitmap GenerateTestPlot_Poly3(int Width, int Height)
        {
            return GenerateTestPlot_Poly(Width, Height, 3);
        }

        /// <summary>
        /// PolyOrder sets both the random source polynomial and the order passed to PolyFit.Fit, so
        /// the blue fit is drawn against a red source of the same order; it also sizes Terms, which
        /// holds PolyOrder + 1 coefficients.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_Poly(int Width, int Height, int PolyOrder)
        {
            // Unseeded, so each call produces a different source curve and different noise.
            Random rand = new Random();
            int DataPoints = 300;
            // Noise half-width as a fraction of Height: with Height 400, each point moves by up to
            // 60 either way.
            double Variance = 0.15;

            double nWidth = (double)Width;
            double nHeight = (double)Height;

            PolyFitEquation Source = new PolyFitEquation();
            Source.Order = PolyOrder;
            Source.Terms = new double[PolyOrder + 1];
            for (int n = 0; n <= PolyOrder; n++)
            {
                // Each coefficient lies in [0, 0.1^(PolyOrder+1)), which is below 0.001 for order
                // 2 and below 0.0001 for order 3.
                Source.Terms[n] = rand.NextDouble() * System.Math.Pow(0.1, (double)(PolyOrder + 1));
            }

            DataList dataList = new DataList();
            for (int k = 0; k < DataPoints; k++)
            {
                double x = rand.NextDouble() * nWidth;
                double y = Source.Compute(x);
                // Adds uniform noise in [-Variance·Height, +Variance·Height). A draw r from
                // NextDouble gives Height·Variance·(2r − 1), so with Height 400, r = 0.25 shifts y
                // by −30 and r = 0.75 by +30.
                y = y + nHeight * -Variance + nHeight * 2.0 * Variance * rand.NextDouble();
                // Negative noisy values are clamped, so no point is stored below zero.
                if (y < 0) y = 0;

                DataPoint d = new DataPoint(x, y);
                // Any exception from Add is swallowed and that point is left out, so the list can
                // end up with fewer than DataPoints entries.
                try
                {
                    dataList.Add(d);
                }
                catch { }
            }

            // Calculate polynomial fit
            PolyFitEquation Result = PolyFit.Fit(dataList, PolyOrder, DataPointDataType.Counts);

            // Plot the data and the fit
            Bitmap imgResult = new Bitmap((int)Math.Ceiling(nWidth), (int)Math.Ceiling(nHeight));
            // The Graphics draws straight onto imgResult, so everything painted below ends up in
            // the returned bitmap.
            Graphics G = Graphics.FromImage(imgResult);

            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.Clear(Color.White);

            // GDI+ outlines a rectangle one pixel wider and taller than the given size, so Width −
            // 1 and Height − 1 keep the border on the last row and column.
            G.DrawRectangle(Pens.Black, 0, 0, imgResult.Width - 1, imgResult.Height - 1);

            // Curves are drawn as straight segments from i to i + 5. With Width 800 the loop runs
            // while i < 794, so the last segment spans 790 to 795 and the final few columns stay
            // empty.
            int Step = 5;
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                // Flips the axis: a value of 0 maps to row Height (the bottom edge) and a value of
                // Height maps to row 0.
                float y1 = (float)(nHeight - Source.Compute(i));
                float y2 = (float)(nHeight - Source.Compute(j));

                // A segment is drawn only when both of its ends fall within [0, Height]; any
                // segment that leaves the plot vertically is dropped whole.
                if ((y1 >= 0 && y1 <= nHeight) && (y2 >= 0 && y2 <= nHeight))
                {
                    G.DrawLine(Pens.Red, new PointF(i, y1), new PointF(j, y2));
                }
            }

            foreach (DataPoint dp in dataList.MassData)
            {
                // The 4×4 dot is shifted 2 left so it centres on x; vertically its top is 3 rows
                // above the flipped value, so it sits 1 row higher than centred.
                float y = (float)(nHeight - dp.Counts.Number - 2.0 - 1);
                G.FillEllipse(Brushes.Gray, new RectangleF((float)dp.TimePoint - 2, y, 4, 4));
            }


            // Same segment walk and visibility test as the source curve, using the fitted
            // polynomial.
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight - Result.Compute(i));
                float y2 = (float)(nHeight - Result.Compute(j));

                if ((y1 >= 0 && y1 <= nHeight) && (y2 >= 0 && y2 <= nHeight))
                {
                    G.DrawLine(Pens.Blue, new PointF(i, y1), new PointF(j, y2));
                }
            }

            // Both labels start 300 pixels in from the right edge, with the fit at row 20 above
            // the source at row 40; a bitmap narrower than 300 puts them at negative x.
            G.DrawString("Source: " + Source.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(imgResult.Width - 300, 40));
            G.DrawString("Fit: " + Result.ToString(), SystemFonts.DefaultFont, Brushes.Blue, new Point(imgResult.Width - 300, 20));

            // Only the Graphics is disposed here; the bitmap is returned to the caller.
            G.Dispose();

            return imgResult;
        }

        /// <summary>
        /// Straight-line variant: it does not clamp values to zero and does not test segments for
        /// visibility, and it prints the average of the data and of the fit on the plot.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_Linear(int Width, int Height)
        {
            Random rand = new Random();
            int DataPoints = 300;
            double Variance = 0.15;

            double nWidth = (double)Width;
            double nHeight = (double)Height;

            LinearFitEquation Source = new LinearFitEquation();
            // Intercept lies in [0, Height/2) and slope in [−2, 2); for example, Height 400 with r
            // = 0.5 gives intercept 100.
            Source.c = new Value(rand.NextDouble() * nHeight * 0.5);
            Source.m = new Value(-2.0 + rand.NextDouble() * 4.0);

            LADRlib.Data.DataList dataList = new LADRlib.Data.DataList();
            for (int k = 0; k < DataPoints; k++)
            {
                double x = rand.NextDouble() * nWidth;
                Value y = Source.Compute(x);
                // Same uniform noise as the polynomial test, written into the returned Value's
                // Number; unlike the other routines, negative results are kept.
                y.Number = y.Number + nHeight * -Variance + nHeight * 2.0 * Variance * rand.NextDouble();

                LADRlib.Data.DataPoint d = new LADRlib.Data.DataPoint(x, y);
                try
                {
                    dataList.Add(d);
                }
                catch { }
            }

            // Calculate linear fit
            LADRlib.MathLib.LinearFitEquation Result = LinearFit.Fit(dataList);

            // Totals of the stored y values and of the fitted line evaluated at the same x, taken
            // over every point actually added to the list.
            double DataTotal = 0;
            double FitTotal = 0;
            foreach (DataPoint V in dataList.MassData)
            {
                DataTotal += V.Counts.Number;
                FitTotal += Result.Compute(V.TimePoint).Number;
            }
            // Both averages divide by the stored count, not by DataPoints, so swallowed Add
            // failures do not skew them; an empty list gives 0/0, which prints as NaN.
            double DataAverage = DataTotal / (double)dataList.MassData.Count;
            double FitAverage = FitTotal / (double)dataList.MassData.Count;

            // Plot the data and the fit
            Bitmap imgResult = new Bitmap((int)Math.Ceiling(nWidth), (int)Math.Ceiling(nHeight));
            Graphics G = Graphics.FromImage(imgResult);

            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.Clear(Color.White);

            G.DrawRectangle(Pens.Black, 0, 0, imgResult.Width - 1, imgResult.Height - 1);

            int Step = 5;
            // Unlike the polynomial plot there is no range test, so parts of the line above or
            // below the image are handed to DrawLine as they are.
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight - Source.Compute((double)i).Number);
                float y2 = (float)(nHeight - Source.Compute((double)j).Number);

                G.DrawLine(Pens.Red, new PointF(i, y1), new PointF(j, y2));
            }

            foreach (DataPoint dp in dataList.MassData)
            {
                // The dot's top is 2 rows above the flipped value, so here it is centred on the
                // point.
                G.FillEllipse(Brushes.Red, new RectangleF((float)dp.TimePoint - 2, (float)(nHeight - dp.Counts.Number - 2.0), 4, 4));
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight - Result.Compute((double)i).Number);
                float y2 = (float)(nHeight - Result.Compute((double)j).Number);

                G.DrawLine(Pens.Blue, new PointF(i, y1), new PointF(j, y2));
            }

            // The text column starts 300 pixels from the right edge; rows 20 to 80 hold the
            // source, the fit and the two averages.
            G.DrawString("Source: " + Source.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(imgResult.Width - 300, 20));
            G.DrawString("Fit: " + Result.ToString(), SystemFonts.DefaultFont, Brushes.Blue, new Point(imgResult.Width - 300, 40));
            G.DrawString("Average Data Y Value: " + DataAverage.ToString(), SystemFonts.DefaultFont, Brushes.Black, new Point(imgResult.Width - 300, 60));
            G.DrawString("Average Fit Y Value: " + FitAverage.ToString(), SystemFonts.DefaultFont, Brushes.Black, new Point(imgResult.Width - 300, 80));
            G.Dispose();

            return imgResult;
        }

        /// <summary>
        /// Fits both a line and an exponential to the same exponential-shaped data, and draws them
        /// in light green and blue over the red source.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_Exponential(int Width, int Height)
        {
            Random rand = new Random();
            int DataPoints = 300;
            // Smaller noise than the other routines: ±5% of Height, e.g. ±20 for Height 400.
            double Variance = 0.05;

            double nWidth = (double)Width;
            double nHeight = (double)Height;

            LADRlib.MathLib.ExponentialFitEquation Source = new LADRlib.MathLib.ExponentialFitEquation();
            // A lies in [0.001, 0.001 + Height/2) and b in [0.99, 1.01).
            Source.A = new Value(0.001 + rand.NextDouble() * (nHeight / 2.0));
            Source.b = new Value(0.99 + rand.NextDouble() * (0.02));

            LADRlib.Data.DataList dataList = new LADRlib.Data.DataList();
            for (int k = 0; k < DataPoints; k++)
            {
                double x = rand.NextDouble() * nWidth;
                double y = Source.Compute(x);
                y = y + nHeight * -Variance + nHeight * 2.0 * Variance * rand.NextDouble();
                if (y < 0) y = 0;

                LADRlib.Data.DataPoint d = new LADRlib.Data.DataPoint(x, y);
                try
                {
                    dataList.Add(d);
                }
                catch { }
            }

            // Calculate linear and exponential fit
            LADRlib.MathLib.LinearFitEquation FitL = LinearFit.Fit(dataList);
            LADRlib.MathLib.ExponentialFitEquation FitE = ExponentialFit.Fit(dataList);

            // Plot the data and the fit
            Bitmap imgResult = new Bitmap((int)Math.Ceiling(nWidth), (int)Math.Ceiling(nHeight));
            Graphics G = Graphics.FromImage(imgResult);

            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.Clear(Color.White);

            G.DrawRectangle(Pens.Black, 0, 0, imgResult.Width - 1, imgResult.Height - 1);
            // The baseline is the bottom edge here, so the Zero label goes in the bottom-right
            // corner, 30 pixels in and 20 up.
            G.DrawString("Zero", SystemFonts.MenuFont, Brushes.Black, new PointF((float)(nWidth - 30), (float)(nHeight - 20)));

            int Step = 5;
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight - Source.Compute(i));
                float y2 = (float)(nHeight - Source.Compute(j));
                // There is no range test: every segment is attempted and clipped by GDI+, and the
                // catch covers the ones it rejects.
                try { G.DrawLine(Pens.Red, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            foreach (DataPoint dp in dataList.MassData)
            {
                // Dots are drawn only for x inside the width and values below Height, i.e. those
                // that land on or below the top edge.
                if (dp.TimePoint < nWidth && dp.Counts.Number < nHeight)
                    G.FillEllipse(Brushes.Red, new RectangleF((float)dp.TimePoint - 2, (float)(nHeight - dp.Counts.Number - 2.0), 4, 4));
            }


            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight - FitL.Compute(i).Number);
                float y2 = (float)(nHeight - FitL.Compute(j).Number);

                try { G.DrawLine(Pens.LightGreen, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight - FitE.Compute(i));
                float y2 = (float)(nHeight - FitE.Compute(j));

                // As with the source and linear curves, a segment that GDI+ refuses to draw is
                // skipped and the loop carries on.
                try { G.DrawLine(Pens.Blue, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            // Labels go on the left edge at rows 20, 40 and 60, each coloured to match its curve.
            G.DrawString("Source: " + Source.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(5, 20));
            G.DrawString("ExpFit: " + FitE.ToString(), SystemFonts.DefaultFont, Brushes.Blue, new Point(5, 40));
            G.DrawString("LinFit: " + FitL.ToString(), SystemFonts.DefaultFont, Brushes.LightGreen, new Point(5, 60));
            G.Dispose();

            return imgResult;
        }

        /// <summary>
        /// Same pipeline as the exponential test, but with larger noise (±15% of Height) and a
        /// smaller source, plotted about a mid-height baseline so that values below zero, such as
        /// parts of the linear fit, can stay on the image.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_ExponentialZeros(int Width, int Height)
        {
            Random rand = new Random();
            int DataPoints = 300;
            double Variance = 0.15;

            double nWidth = (double)Width;
            double nHeight = (double)Height;

            LADRlib.MathLib.ExponentialFitEquation Source = new LADRlib.MathLib.ExponentialFitEquation();
            // A lies in [0.001, 0.001 + Height/10) and b in [0.999, 1.001), a narrower band than
            // the plain exponential test.
            Source.A = new Value(0.001 + rand.NextDouble() * (nHeight / 10.0));
            Source.b = new Value(0.999 + rand.NextDouble() * (0.002));

            LADRlib.Data.DataList dataList = new LADRlib.Data.DataList();
            for (int k = 0; k < DataPoints; k++)
            {
                double x = rand.NextDouble() * nWidth;
                double y = Source.Compute(x);
                y = y + nHeight * -Variance + nHeight * 2.0 * Variance * rand.NextDouble();
                if (y < 0) y = 0;

                LADRlib.Data.DataPoint d = new LADRlib.Data.DataPoint(x, y);
                try
                {
                    dataList.Add(d);
                }
                catch { }
            }

            // Calculate linear and exponential fit
            LADRlib.MathLib.ExponentialFitEquation FitE = ExponentialFit.Fit(dataList);
            LADRlib.MathLib.LinearFitEquation FitL = LinearFit.Fit(dataList);

            // Plot the data and the fit
            Bitmap imgResult = new Bitmap((int)Math.Ceiling(nWidth), (int)Math.Ceiling(nHeight));
            Graphics G = Graphics.FromImage(imgResult);

            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.Clear(Color.White);

            // The zero line sits at row Convert.ToInt32(Height/2), which rounds halves to even for
            // odd heights: 401 gives 200.5 → 200 and 403 gives 201.5 → 202. The curves below use
            // the unrounded Height/2.
            G.DrawLine(Pens.LightGray, 0, Convert.ToInt32(nHeight / 2), imgResult.Width - 1, Convert.ToInt32(nHeight / 2));
            G.DrawString("Zero", SystemFonts.MenuFont, Brushes.LightGray, new PointF((float)(imgResult.Width - 30), (float)(Convert.ToInt32(nHeight / 2))));

            G.DrawRectangle(Pens.Black, 0, 0, imgResult.Width - 1, imgResult.Height - 1);

            int Step = 5;
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                // Curves and dots are offset from Height/2 instead of Height, so a value v is
                // drawn at row Height/2 − v and negative values fall below the grey line.
                float y1 = (float)(nHeight / 2 - Source.Compute(i));
                float y2 = (float)(nHeight / 2 - Source.Compute(j));

                try { G.DrawLine(Pens.Red, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            foreach (DataPoint dp in dataList.MassData)
            {
                if (dp.TimePoint < nWidth && dp.Counts.Number < nHeight)
                    G.FillEllipse(Brushes.Red, new RectangleF((float)dp.TimePoint - 2, (float)(nHeight / 2 - dp.Counts.Number - 2.0), 4, 4));
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight / 2 - FitL.Compute((double)i).Number);
                float y2 = (float)(nHeight / 2 - FitL.Compute((double)j).Number);
                try { G.DrawLine(Pens.LightGreen, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight / 2 - FitE.Compute(i));
                float y2 = (float)(nHeight / 2 - FitE.Compute(j));

                try { G.DrawLine(Pens.Blue, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            // Labels are placed 60, 80 and 100 rows below the zero line.
            G.DrawString("Source: " + Source.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(5, Convert.ToInt32(nHeight / 2) + 60));
            G.DrawString("ExpFit: " + FitE.ToString(), SystemFonts.DefaultFont, Brushes.Blue, new Point(5, Convert.ToInt32(nHeight / 2) + 80));
            G.DrawString("LinFit: " + FitL.ToString(), SystemFonts.DefaultFont, Brushes.LightGreen, new Point(5, Convert.ToInt32(nHeight / 2) + 100));
            G.Dispose();

            return imgResult;
        }

        

        /// <summary>
        /// Builds its source, noise, fits and layout exactly as GenerateTestPlot_ExponentialZeros
        /// does, line for line.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_Gaussian(int Width, int Height)
        {
            Random rand = new Random();
            int DataPoints = 300;
            double Variance = 0.15;

            double nWidth = (double)Width;
            double nHeight = (double)Height;

            LADRlib.MathLib.ExponentialFitEquation Source = new LADRlib.MathLib.ExponentialFitEquation();
            Source.A = new Value(0.001 + rand.NextDouble() * (nHeight / 10.0));
            Source.b = new Value(0.999 + rand.NextDouble() * (0.002));

            LADRlib.Data.DataList dataList = new LADRlib.Data.DataList();
            for (int k = 0; k < DataPoints; k++)
            {
                double x = rand.NextDouble() * nWidth;
                double y = Source.Compute(x);
                y = y + nHeight * -Variance + nHeight * 2.0 * Variance * rand.NextDouble();
                if (y < 0) y = 0;

                LADRlib.Data.DataPoint d = new LADRlib.Data.DataPoint(x, y);
                try
                {
                    dataList.Add(d);
                }
                catch { }
            }

            // Calculate linear and exponential fit
            LADRlib.MathLib.ExponentialFitEquation FitE = ExponentialFit.Fit(dataList);
            LADRlib.MathLib.LinearFitEquation FitL = LinearFit.Fit(dataList);

            // Plot the data and the fit
            Bitmap imgResult = new Bitmap((int)Math.Ceiling(nWidth), (int)Math.Ceiling(nHeight));
            Graphics G = Graphics.FromImage(imgResult);

            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.Clear(Color.White);

            G.DrawLine(Pens.LightGray, 0, Convert.ToInt32(nHeight / 2), imgResult.Width - 1, Convert.ToInt32(nHeight / 2));
            G.DrawString("Zero", SystemFonts.MenuFont, Brushes.LightGray, new PointF((float)(imgResult.Width - 30), (float)(Convert.ToInt32(nHeight / 2))));

            G.DrawRectangle(Pens.Black, 0, 0, imgResult.Width - 1, imgResult.Height - 1);

            int Step = 5;
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight / 2 - Source.Compute(i));
                float y2 = (float)(nHeight / 2 - Source.Compute(j));

                try { G.DrawLine(Pens.Red, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            foreach (DataPoint dp in dataList.MassData)
            {
                if (dp.TimePoint < nWidth && dp.Counts.Number < nHeight)
                    G.FillEllipse(Brushes.Red, new RectangleF((float)dp.TimePoint - 2, (float)(nHeight / 2 - dp.Counts.Number - 2.0), 4, 4));
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight / 2 - FitL.Compute((double)i).Number);
                float y2 = (float)(nHeight / 2 - FitL.Compute((double)j).Number);
                try { G.DrawLine(Pens.LightGreen, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight / 2 - FitE.Compute(i));
                float y2 = (float)(nHeight / 2 - FitE.Compute(j));

                try { G.DrawLine(Pens.Blue, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            G.DrawString("Source: " + Source.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(5, Convert.ToInt32(nHeight / 2) + 60));
            G.DrawString("ExpFit: " + FitE.ToString(), SystemFonts.DefaultFont, Brushes.Blue, new Point(5, Convert.ToInt32(nHeight / 2) + 80));
            G.DrawString("LinFit: " + FitL.ToString(), SystemFonts.DefaultFont, Brushes.LightGreen, new Point(5, Convert.ToInt32(nHeight / 2) + 100));
            G.Dispose();

            return imgResult;
        }

        /// <summary>
        /// Follows the exponential-zeros pipeline, but snaps each noisy value to a multiple of
        /// Quantizer before clamping and puts the baseline at three-quarters height, leaving that
        /// much room above it.
        /// </summary>
        public static System.Drawing.Bitmap GenerateTestPlot_ExponentialQuantized(int Width, int Height)
        {
            Random rand = new Random();
            int DataPoints = 300;
            double Variance = 0.15;
            double Quantizer = 50;

            double nWidth = (double)Width;
            double nHeight = (double)Height;

            LADRlib.MathLib.ExponentialFitEquation Source = new LADRlib.MathLib.ExponentialFitEquation();
            Source.A = new Value(0.001 + rand.NextDouble() * (nHeight / 10.0));
            Source.b = new Value(0.999 + rand.NextDouble() * (0.002));

            LADRlib.Data.DataList dataList = new LADRlib.Data.DataList();
            for (int k = 0; k < DataPoints; k++)
            {
                double x = rand.NextDouble() * nWidth;
                double y = Source.Compute(x);
                y = y + nHeight * -Variance + nHeight * 2.0 * Variance * rand.NextDouble();
                // Rounds to the nearest multiple of 50 with halves away from zero: 74.9 → 50, 75 →
                // 100, −24 → 0 (since −0.48 rounds to 0), and −30 → −50, which the next line then
                // clamps to 0.
                y = System.Math.Round(y / Quantizer, 0, MidpointRounding.AwayFromZero) * Quantizer;
                if (y < 0) y = 0;

                LADRlib.Data.DataPoint d = new LADRlib.Data.DataPoint(x, y);
                try
                {
                    dataList.Add(d);
                }
                catch { }
            }

            // Calculate linear and exponential fit
            LADRlib.MathLib.ExponentialFitEquation FitE = ExponentialFit.Fit(dataList);
            LADRlib.MathLib.LinearFitEquation FitL = LinearFit.Fit(dataList);

            // Plot the data and the fit
            Bitmap imgResult = new Bitmap((int)Math.Ceiling(nWidth), (int)Math.Ceiling(nHeight));
            Graphics G = Graphics.FromImage(imgResult);

            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            G.Clear(Color.White);

            // The quantizer step is printed in the top-left corner.
            G.DrawString("Quantizer: " + Quantizer.ToString(), SystemFonts.MenuFont, Brushes.LightGray, new PointF(10, 10));

            // The baseline row is Height·3/4 (300 for Height 400), computed in double. The grey
            // line and the curves therefore differ only by the rounding Convert.ToInt32 applies to
            // the line.
            G.DrawLine(Pens.LightGray, 0, Convert.ToInt32(nHeight * 3 / 4), imgResult.Width - 1, Convert.ToInt32(nHeight * 3 / 4));
            G.DrawString("Zero", SystemFonts.MenuFont, Brushes.LightGray, new PointF((float)(imgResult.Width - 30), (float)(Convert.ToInt32(nHeight * 3 / 4))));

            G.DrawRectangle(Pens.Black, 0, 0, imgResult.Width - 1, imgResult.Height - 1);

            int Step = 5;
            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight * 3 / 4 - Source.Compute(i));
                float y2 = (float)(nHeight * 3 / 4 - Source.Compute(j));

                try { G.DrawLine(Pens.Red, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            foreach (DataPoint dp in dataList.MassData)
            {
                if (dp.TimePoint < nWidth && dp.Counts.Number < nHeight)
                    G.FillEllipse(Brushes.Red, new RectangleF((float)dp.TimePoint - 2, (float)(nHeight * 3 / 4 - dp.Counts.Number - 2.0), 4, 4));
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;
                float y1 = (float)(nHeight * 3 / 4 - FitL.Compute((double)i).Number);
                float y2 = (float)(nHeight * 3 / 4 - FitL.Compute((double)j).Number);
                try { G.DrawLine(Pens.LightGreen, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            for (int i = 0; i < nWidth - Step - 1; i += Step)
            {
                int j = i + Step;

                float y1 = (float)(nHeight * 3 / 4 - FitE.Compute(i));
                float y2 = (float)(nHeight * 3 / 4 - FitE.Compute(j));

                try { G.DrawLine(Pens.Blue, new PointF(i, y1), new PointF(j, y2)); } catch { }
            }

            // Labels sit 60, 80 and 100 rows below the baseline, e.g. rows 360, 380 and 400 for
            // Height 400.
            G.DrawString("Source: " + Source.ToString(), SystemFonts.DefaultFont, Brushes.Red, new Point(5, Convert.ToInt32(nHeight * 3 / 4) + 60));
            G.DrawString("ExpFit: " + FitE.ToString(), SystemFonts.DefaultFont, Brushes.Blue, new Point(5, Convert.ToInt32(nHeight * 3 / 4) + 80));
            G.DrawString("LinFit: " + FitL.ToString(), SystemFonts.DefaultFont, Brushes.LightGreen, new Point(5, Convert.ToInt32(nHeight * 3 / 4) + 100));
            G.Dispose();

            return imgResult;
        }

    }

}
