/*
 * Fills a read-only two-column table with statistics and draws a bar histogram, for one of three
 * kinds of input. Each constructor calls InitializeComponent first, then SetTitle, then adds rows
 * through AddRow or AddStats, and ends with SetHistogram. SetHistogram stores the finite numbers
 * in HistogramValues and invalidates the panel, so drawing happens later in pnlHistogram_Paint.
 * The painter rebins HistogramValues on every repaint, which makes that field the only state
 * shared between building the form and drawing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Data;
using LADRlib.MathLib;

namespace LorsaNor
{
    /// <summary>
    /// Shows the statistics of a set of results, readings or ratios in a table, with a histogram
    /// of the numbers they are taken from. Readings are described by their counts and count
    /// rates with the robust spread that uses the system noise floor; ratios by the mean of
    /// ratios, the ratio of means and the observed, counting and robust uncertainties.
    /// </summary>
    public partial class StatisticsExplorer : Form
    {
        /// <summary>
        /// Starts empty, so a paint that comes before SetHistogram draws "No values" instead of
        /// failing; each SetHistogram call replaces the whole list.
        /// </summary>
        private List<double> HistogramValues = new List<double>();

        /// <summary>
        /// Results or values of one kind, e.g. one element over a set of analyses.
        /// </summary>
        public StatisticsExplorer(List<Value> Values, string Title)
        {
            InitializeComponent();
            SetTitle(Title, "Values");
            AddStats("", new StatsSummary(Values));
            // Null entries are dropped only for the histogram; the whole list is passed to
            // StatsSummary unfiltered.
            SetHistogram(Values.Where(V => V != null).Select(V => V.Number));
        }

        /// <summary>
        /// The readings of one mass; MinSystemNoise (percent) floors the counting spread.
        /// </summary>
        public StatisticsExplorer(DataList Data, double MinSystemNoise, string Title)
        {
            InitializeComponent();
            SetTitle(Title, "Count rate (CPS)");
            DataStatsSummary S = Data.GetStats();
            AddStats("Counts ", S.Stats_Counts);
            AddStats("CPS ", S.Stats_CPS);
            // These rows depend on MinSystemNoise, so they are added separately after the Counts
            // and CPS blocks instead of through AddStats.
            AddRow("Robust standard deviation (CPS)", S.GetRobustStandardDeviation(DataPointDataType.CPS, MinSystemNoise));
            AddRow("Robust standard error (CPS)", S.GetRobustStandardError(DataPointDataType.CPS, MinSystemNoise));
            if (S.AdvancedStatsComputed)
            {
                AddRow("Time of highest count rate (s from start)", S.TimeOfMaxValue_Relative);
                AddRow("Peak half maximum starts (s from start)", S.FWHM_Start_Relative);
                AddRow("Peak full width at half maximum (s)", S.FWHM_Width);
            }
            // Every reading's CPS is passed in, and SetHistogram drops any NaN or infinite rate.
            SetHistogram(Data.MassData.Select(P => P.GetCPSdbl()));
        }

        /// <summary>
        /// The ratios of two masses reading by reading; MinSystemNoise (percent) floors the
        /// counting uncertainty of each term and RatioErrorMultiplier scales the counting
        /// uncertainty where it floors the observed one.
        /// </summary>
        public StatisticsExplorer(List<NormDataPoint> Points, double MinSystemNoise, double RatioErrorMultiplier, string Title)
        {
            InitializeComponent();
            SetTitle(Title, "Ratio");
            // With no points the span falls back to 0 to 0, because Min and Max throw on an empty
            // sequence.
            TimePeriod Span = Points.Count > 0 ? new TimePeriod(Points.Min(P => P.TimePoint), Points.Max(P => P.TimePoint)) : new TimePeriod(0, 0);
            NormalisedDataStatsSummary S = new NormalisedDataStatsSummary(null, null, Span, Points, MinSystemNoise, RatioErrorMultiplier, new NormDataPointUncertaintyType());
            AddRow("N", S.N);
            AddRow("Mean of ratios", S.MeanOfRatios);
            AddRow("Ratio of means", S.RatioOfMeans);
            AddRow("Mean numerator (CPS)", S.Mean_MassA_FullTerm_CPS);
            AddRow("Mean denominator (CPS)", S.Mean_MassB_FullTerm_CPS);
            AddRow("Mean down-hole correction", S.AverageCorrection);
            // Each uncertainty row shows only the PositiveError side of its value.
            AddRow("Observed standard deviation (%)", S.SignalUncertainty_ObservedStdDev.PositiveError);
            AddRow("Observed standard error (%)", S.SignalUncertainty_ObservedStdErr.PositiveError);
            AddRow("Counting standard deviation (%)", S.SignalUncertainty_TheoreticalStdDev.PositiveError);
            AddRow("Counting standard error (%)", S.SignalUncertainty_TheoreticalStdErr.PositiveError);
            AddRow("Robust standard deviation (%)", S.SignalUncertaintyStdDev.PositiveError);
            AddRow("Robust standard error (%)", S.SignalUncertaintyStdErr.PositiveError);
            if (S.AnyInvalidRatios)
            {
                AddRow("Readings with an undefined ratio", Points.Count(P => !P.IsValid()));
            }
            SetHistogram(Points.Where(P => P.IsValid()).Select(P => P.RatioCPS));
        }

        /// <summary>
        /// The caption gets the "Statistics: " prefix, while the bold label shows the bare title.
        /// </summary>
        private void SetTitle(string Title, string WhatIsCounted)
        {
            Text = "Statistics: " + Title;
            lblTitle.Text = Title;
            lblHistogram.Text = "Distribution: " + WhatIsCounted;
        }

        /// <summary>
        /// Prefix is prepended as given, so callers supply their own trailing space: "CPS " gives
        /// "CPS Mean", and an empty prefix gives plain names.
        /// </summary>
        private void AddStats(string Prefix, StatsSummary S)
        {
            AddRow(Prefix + "N", S.N);
            AddRow(Prefix + "Mean", S.Mean);
            AddRow(Prefix + "Median", S.Median);
            AddRow(Prefix + "Standard deviation", S.StandardDeviation);
            AddRow(Prefix + "Standard error", S.StandardErrorInMean);
            AddRow(Prefix + "Relative standard deviation (%)", S.RelativeStandardDeviation);
            AddRow(Prefix + "Relative standard error (%)", S.RelativeStandardErrorInMean);
            AddRow(Prefix + "Minimum", S.Min);
            AddRow(Prefix + "Maximum", S.Max);
            AddRow(Prefix + "Sum", S.Sum);
        }

        /// <summary>
        /// Integer counts such as N convert implicitly to double. Finite values use G6 in the
        /// current culture, so 1234.5678 shows as "1234.57" and 0.000012345678 as "1.23457E-05".
        /// </summary>
        private void AddRow(string Name, double Number)
        {
            string Text = double.IsNaN(Number) || double.IsInfinity(Number) ? "-" : Number.ToString("G6", CultureInfo.CurrentCulture);
            dgvStats.Rows.Add(Name, Text);
        }

        private void SetHistogram(IEnumerable<double> Values)
        {
            // Bins and axis labels then come only from finite numbers, and ToList takes a snapshot
            // so the source sequence is not enumerated again on each paint.
            HistogramValues = Values.Where(V => !double.IsNaN(V) && !double.IsInfinity(V)).ToList();
            pnlHistogram.Invalidate();
        }

        /// <summary>
        /// About the square root of the number of values as bins, from 5 to 50.
        /// </summary>
        private void pnlHistogram_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            // The margins leave 40 px on the left for count labels, 10 px at the top, 10 px on the
            // right and 30 px at the bottom for value labels; for example, a 420 by 413 panel
            // gives a 370 by 373 area.
            Rectangle Area = new Rectangle(40, 10, pnlHistogram.Width - 50, pnlHistogram.Height - 40);
            // An area narrower than 10 px means the panel is narrower than 60 px.
            if (HistogramValues.Count == 0 || Area.Width < 10 || Area.Height < 10)
            {
                g.DrawString("No values", Font, Brushes.Gray, 10, 10);
                return;
            }
            // For example, 10 values give a square root of 3.16, rounded up to 4 and raised to the
            // minimum of 5; 400 values give 20 bins; 10000 values give 100, capped at 50.
            int NumBins = Math.Min(50, Math.Max(5, (int)Math.Ceiling(Math.Sqrt(HistogramValues.Count))));
            ValueStats.Histogram H = ValueStats.MakeHistogram(HistogramValues, NumBins);
            int MaxCount = H.Bins.Max(B => B.Count);
            float BinWidth = (float)Area.Width / H.Bins.Count;
            using (Brush Fill = new SolidBrush(Color.SteelBlue))
            {
                for (int i = 0; i < H.Bins.Count; i++)
                {
                    // Heights are relative to the tallest bin; for example, with MaxCount 12 and
                    // an area 373 px high, a bin of 3 is 93.25 px tall.
                    float BarHeight = (float)H.Bins[i].Count / MaxCount * Area.Height;
                    // Each bar leaves a 1 px gap but is never narrower than 1 px; for example, 370
                    // px over 20 bins gives an 18.5 px step and a 17.5 px bar.
                    RectangleF Bar = new RectangleF(Area.Left + i * BinWidth, Area.Bottom - BarHeight, Math.Max(1, BinWidth - 1), BarHeight);
                    g.FillRectangle(Fill, Bar);
                }
            }
            g.DrawRectangle(Pens.Black, Area);
            // The vertical axis is labelled only at the largest count and at zero.
            g.DrawString(MaxCount.ToString(), Font, Brushes.Black, 2, Area.Top);
            g.DrawString("0", Font, Brushes.Black, 2, Area.Bottom - Font.Height);
            string MinText = H.Min.ToString("G4", CultureInfo.CurrentCulture);
            string MaxText = H.Max.ToString("G4", CultureInfo.CurrentCulture);
            g.DrawString(MinText, Font, Brushes.Black, Area.Left, Area.Bottom + 4);
            // The maximum label is right-aligned by measuring its width, so it ends at the area's
            // right edge.
            g.DrawString(MaxText, Font, Brushes.Black, Area.Right - g.MeasureString(MaxText, Font).Width, Area.Bottom + 4);
        }

        private void pnlHistogram_Resize(object sender, EventArgs e)
        {
            // Paint works out the area from the panel's current size, so a resize only needs a
            // repaint.
            pnlHistogram.Invalidate();
        }
    }
}
