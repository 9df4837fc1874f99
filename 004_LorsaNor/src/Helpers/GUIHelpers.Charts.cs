using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Plotting;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// The parts of GUIHelpers that work on SimpleDataChart: guidelines and chart export.
    /// </summary>
    public static partial class GUIHelpers
    {
        #region Charts

        /// <summary>
        /// A dashed vertical line at the start and at the end of each known laser ablation in the
        /// log book.
        /// </summary>
        public static List<Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>> GetGuideLinesForChart(ProjectLogBook LogBook)
        {
            var Lines = new List<Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>>();
            foreach (LogBookEntry Entry in LogBook.Log)
            {
                if (!Entry.IsAblationSpanKnown())
                    continue;
                TimePeriod Ablation = Entry.GetKnownAblationSpanAbsolute();
                LineProperties Line = new LineProperties(new Colour(Color.DimGray));
                Line.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Lines.Add(new Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>(SimpleDataChart.GuideLineType.Vertical, Ablation.StartTime, Line, ""));
                Lines.Add(new Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>(SimpleDataChart.GuideLineType.Vertical, Ablation.EndTime, Line.Clone(), ""));
            }
            return Lines;
        }

        /// <summary>
        /// The file name for one of several charts saved together: the chosen name with the
        /// chart's axis title (or control name) added, e.g. "run.png" becomes "run_206Pb_238U.png".
        /// </summary>
        public static string MakeChartFilename(SimpleDataChart Chart, string FileName)
        {
            string Title = string.IsNullOrEmpty(Chart.ChartAxisTitleY1) ? Chart.Name : Chart.ChartAxisTitleY1;
            string Part = LADRlib.Util.LADRlibPaths.MakeFilenameSafe(string.IsNullOrEmpty(Title) ? "Chart" : Title);
            return Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName) + "_" + Part + Path.GetExtension(FileName));
        }

        /// <summary>
        /// Draws the chart into an enhanced metafile. A failure is written to the project's action
        /// log.
        /// </summary>
        public static void SaveChartToVector(Project WorkingProject, SimpleDataChart Chart, string FileName)
        {
            try
            {
                using (Graphics Reference = Chart.CreateGraphics())
                {
                    IntPtr hdc = Reference.GetHdc();
                    try
                    {
                        using (Metafile Vector = new Metafile(FileName, hdc, new Rectangle(0, 0, Chart.Width, Chart.Height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
                        using (Graphics g = Graphics.FromImage(Vector))
                        {
                            Chart.RenderChart(g);
                        }
                    }
                    finally
                    {
                        Reference.ReleaseHdc(hdc);
                    }
                }
            }
            catch (Exception ex)
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv2_Error, "The chart could not be saved to \"" + FileName + "\". " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the chart into a bitmap UpScale times the size shown, saved as PNG, JPEG or BMP by
        /// the file's extension. A failure is written to the project's action log.
        /// </summary>
        public static void SaveChartToBitmap(Project WorkingProject, SimpleDataChart Chart, string FileName, double UpScale)
        {
            try
            {
                int Width = Math.Max(1, (int)Math.Round(Chart.Width * UpScale));
                int Height = Math.Max(1, (int)Math.Round(Chart.Height * UpScale));
                using (Bitmap Picture = new Bitmap(Width, Height, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(Picture))
                    {
                        g.ScaleTransform((float)UpScale, (float)UpScale);
                        Chart.RenderChart(g);
                    }
                    Picture.Save(FileName, BitmapFormat(FileName));
                }
            }
            catch (Exception ex)
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv2_Error, "The chart could not be saved to \"" + FileName + "\". " + ex.Message);
            }
        }

        private static ImageFormat BitmapFormat(string FileName)
        {
            switch (Path.GetExtension(FileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                default: return ImageFormat.Png;
            }
        }

        #endregion
    }
}
