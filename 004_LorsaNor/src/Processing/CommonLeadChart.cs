/*
 * Plots, for one reference material, a mass or isotope-ratio signal before and after the processed
 * data view of a quantification setup, with one trace for each working time span inside a
 * calibration-standard logbook entry. An InitControl overload stores the context and calls the
 * matching builder, which fills Traces and then, in a fixed order, shifts times, computes the
 * summary figures, normalises and sets the axis limits. Render reads the shared state (Traces,
 * axis limits, IsNormalised and the nullable statistics) and draws everything with GDI+, and
 * OnPaint calls it on each repaint. Split turns a multi-trace chart into single-trace charts that
 * share the parent's axis limits.
 */
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Plotting;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.Overlaps;
using LADRlib.SRM;
using LorsaNor.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.Processing
{
    public partial class CommonLeadChart : UserControl
    {
        /// <summary>
        /// One plotted series: a raw (Uncorrected) and a processed (Corrected) value for each time
        /// point in Time, at the same index. The builders and every per-point loop in the control
        /// rely on these three lists having equal length.
        /// </summary>
        public class CommonLeadTrace
        {
            /// <summary>
            /// Logbook entry the trace came from; its SampleSpan gives the time reference and its
            /// position in the logbook gives the legend label.
            /// </summary>
            public LADRlib.LogBook.LogBookEntry SourceEntry;
            public LADRlib.MathLib.TimePeriod SourceTimePeriod;
            public Color DisplayColour;
            /// <summary>
            /// Filled by ApplyTimeOffset with the aerosol arrival time for the entry's span. It is
            /// used only when every trace has one.
            /// </summary>
            public double LaserTime;
            public List<double> Uncorrected = new List<double>();
            public List<double> Corrected = new List<double>();
            public List<double> Time = new List<double>();
            /// <summary>
            /// Divisor applied to both value lists by Normalise; Split multiplies by it to undo the
            /// division. Stays at 1.0 until Normalise runs.
            /// </summary>
            public double NormalisationFactor = 1.0;
            public CommonLeadTrace()
            {

            }
        }


        /// <summary>
        /// Context set through InitControl and copied unchanged into each chart made by Split.
        /// Exactly one of Mass and Ratio is set by InitControl, and the builders, labels and title
        /// branch on which one is non-null.
        /// </summary>
        public Project WorkingProject;
        public QuantSetup QS;
        public SRM RM;
        public Isotope Mass;
        public IsotopeRatio Ratio;
        /// <summary>
        /// Screen DPI divided by 96, clamped to the range 1 to 10 in the constructor. Line widths,
        /// margins, tick lengths and legend sizes in Render are multiplied by it.
        /// </summary>
        public double ResolutionFactor = 1.0;
        List<CommonLeadTrace> Traces = new List<CommonLeadTrace>();
        /// <summary>
        /// Left null until ComputeStats or ComputePercentageRemoved fills them. Render adds the RSD
        /// line or the percentage text only when they are non-null.
        /// </summary>
        private double? RSDCorrected;
        private double? RSDUncorrected;
        private double? PercentageRemoved;

        /// <summary>
        /// Axis limits in data units: X is shifted time and Y covers both value lists. AutoScale
        /// sets them, Split copies them and Render builds its ChartMapper from them.
        /// </summary>
        private double MinX;
        private double MaxX;
        private double MinY;
        private double MaxY;
        /// <summary>
        /// True only while every trace's lists have been divided by its NormalisationFactor. Render
        /// uses it to choose the y-axis label, and Split uses it to decide whether to undo the
        /// division.
        /// </summary>
        public bool IsNormalised = false;
        /// <summary>
        /// With double buffering on, repaints don't flicker, and with ResizeRedraw on, each resize
        /// triggers a full repaint. The scale is read from the control's own Graphics, so 144 DPI
        /// gives 1.5 and 96 DPI gives 1.0.
        /// </summary>
        public CommonLeadChart()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            using (Graphics g = this.CreateGraphics())
            {
                ResolutionFactor = g.DpiX / 96.0F;
            }
            if (ResolutionFactor < 1.0)
            {
                ResolutionFactor = 1.0;
            }
            if (ResolutionFactor > 10.0)
            {
                ResolutionFactor = 10.0;
            }
        }

        /// <summary>
        /// Returns one new chart for each trace. The trace objects are shared by reference with
        /// this chart, not copied. If normalised, the division is undone first and AutoScale runs
        /// again, so this chart and all children end up in raw units with IsNormalised false. Each
        /// child recomputes its own percentage (mass) or RSD (ratio) from its single trace. Each
        /// child then takes the parent's axis limits, so all split charts use the same scale.
        /// </summary>
        public List<CommonLeadChart> Split()
        {
            List<CommonLeadChart> lcs = new List<CommonLeadChart>();


            if (IsNormalised)
            {
                foreach (CommonLeadTrace c in Traces)
                {
                    // Corrected and Uncorrected have equal length, so one index walks both.
                    for (int tp = 0; tp < c.Corrected.Count; tp++)
                    {
                        c.Corrected[tp] *= c.NormalisationFactor;
                        c.Uncorrected[tp] *= c.NormalisationFactor;
                    }
                }
                IsNormalised = false;
                AutoScale();
            }

            foreach (CommonLeadTrace t in Traces)
            {
                CommonLeadChart c = new CommonLeadChart();
                c.Size = this.Size;
                c.WorkingProject = this.WorkingProject;
                c.QS = this.QS;
                c.RM = this.RM;
                c.Mass = this.Mass;
                c.Ratio = this.Ratio;
                // Always false by this point, because a normalised chart was denormalised above.
                c.IsNormalised = IsNormalised;
                c.Traces.Add(t);


                if (c.Mass != null)
                {
                    c.ComputePercentageRemoved();
                }
                else if (c.Ratio != null)
                {
                    c.ComputeStats();
                }

                // Set after the statistics so that they override any limits the child would
                // otherwise have, keeping the split charts directly comparable.
                c.MinX = this.MinX;
                c.MaxX = this.MaxX;
                c.MinY = this.MinY;
                c.MaxY = this.MaxY;
                lcs.Add(c);
            }

            return lcs;

        }
        /// <summary>
        /// Sets the single-mass context and rebuilds Traces at once. Project, QS and RM must be
        /// non-null because the builder dereferences all three.
        /// </summary>
        public void InitControl(Project _WorkingProject, QuantSetup _QS, SRM _RM, Isotope _Mass)
        {
            this.WorkingProject = _WorkingProject;
            this.QS = _QS;
            this.RM = _RM;
            this.Mass = _Mass;
            CreateTracesForMass();
        }

        /// <summary>
        /// Sets the ratio context and rebuilds Traces at once, with the same non-null requirements
        /// as the mass overload.
        /// </summary>
        public void InitControl(Project _WorkingProject, QuantSetup _QS, SRM _RM, IsotopeRatio _Ratio)
        {
            this.WorkingProject = _WorkingProject;
            this.QS = _QS;
            this.RM = _RM;
            this.Ratio = _Ratio;
            CreateTracesForRatio();
        }

        /// <summary>
        /// Collects one trace per pair of calibration-standard entry (for this RM's UniqueName) and
        /// working calibration time span that the entry's SampleSpan contains. A span lying in two
        /// entries yields two traces. The raw series comes without a data-view key and the
        /// processed one with the QS's U-Pb dating view key. The order of the closing calls
        /// matters: the percentage removed is computed on background-subtracted CPS before
        /// Normalise divides the values.
        /// </summary>
        private void CreateTracesForMass()
        {
            this.Traces.Clear();
            var logbook = this.WorkingProject.LogBookLedger;

            var types = new List<LADRlib.LogBook.SampleType>();
            types.Add(LADRlib.LogBook.SampleType.CalibrationStandard);
            List<LADRlib.LogBook.LogBookEntry> stdEntries = logbook.GetAllEntries(types, null, null, this.RM.UniqueName);
            foreach (var entry in stdEntries)
            {
                for (int i = 0; i < this.WorkingProject.Calibrations.WorkingTimeSpans.Count; i++)
                {
                    var ts = this.WorkingProject.Calibrations.WorkingTimeSpans[i];
                    if (entry.SampleSpan.Contains(ts))
                    {
                        DataList massRaw = this.WorkingProject.ProjectData.GetMassDataList(Mass, ts.StartTime, ts.EndTime);
                        // Same mass and time window as massRaw, but read through the U-Pb dating
                        // data view, so the two lists differ only by that view's processing.
                        DataList massProc = this.WorkingProject.ProjectData.GetMassDataList(Mass, ts.StartTime, ts.EndTime, this.QS.GetDataViewKey(QuantificationPurpose.UPbDating));


                        var t = new CommonLeadTrace();
                        t.SourceEntry = entry;
                        t.SourceTimePeriod = ts;
                        // The colour is picked by position: the first trace takes entry 0 of the
                        // colour table, the second takes entry 1, and so on.
                        t.DisplayColour = new Colour(ColourHelper.indexcolors[this.Traces.Count]).ToNativeObject();

                        // Walks only as far as the shorter list, and pairs raw and processed
                        // points by index rather than by matching times.
                        int cnt = new List<int>()
                            {
                                massRaw.Count,
                                massProc.Count,
                            }.Min();

                        for (int j = 0; j < cnt; j++)
                        {
                            double time = massRaw.MassData[j].TimePoint;
                            if (double.IsNaN(time) | double.IsInfinity(time))
                            {
                                // A bad time aborts the whole build. The exception leaves
                                // InitControl, and Traces keeps only the traces added so far.
                                throw new Exception("Invalid time.");
                            }
                            // The background is looked up at the raw point's time and subtracted
                            // from both series, so the difference between them is the processing
                            // alone. For example, with a background of 50, raw 1050 and processed
                            // 950 become 1000 and 900.
                            double bgnsRaw = this.WorkingProject.GetBackgroundValue(Mass, time);

                            double mRaw = massRaw.MassData[j].GetCPSdbl() - bgnsRaw;
                            double mProc = massProc.MassData[j].GetCPSdbl() - bgnsRaw;

                            // A point is kept only if both values are finite, so a gap in either
                            // series removes the point from all three lists.
                            if (!double.IsNaN(mProc) & !double.IsInfinity(mProc) & !double.IsNaN(mRaw) & !double.IsInfinity(mRaw))
                            {
                                t.Time.Add(time);
                                t.Uncorrected.Add(mRaw);
                                t.Corrected.Add(mProc);
                            }
                        }

                        // Trims all three lists to the shortest so that the index-based loops in
                        // the rest of the control never run past the end of one list.
                        int listcnt = new List<int>()
                            {
                                t.Time.Count,
                                t.Corrected.Count,
                                t.Uncorrected.Count
                            }.Min();
                        while (t.Uncorrected.Count > listcnt)
                        {
                            t.Uncorrected.RemoveAt(t.Uncorrected.Count - 1);
                        }
                        while (t.Corrected.Count > listcnt)
                        {
                            t.Corrected.RemoveAt(t.Corrected.Count - 1);
                        }
                        while (t.Time.Count > listcnt)
                        {
                            t.Time.RemoveAt(t.Time.Count - 1);
                        }

                        this.Traces.Add(t);
                    }
                }
            }

            this.ApplyTimeOffset();
            this.ComputePercentageRemoved();
            this.Normalise();
            this.AutoScale();
        }

        /// <summary>
        /// Same pairing of entries and spans as CreateTracesForMass, but for the ratio of Mass1 to
        /// Mass2. Raw and processed lists differ only in the data-view key. No background is
        /// subtracted here. Normalise runs before ComputeStats, so when normalisation succeeds the
        /// pooled RSDs are taken on the normalised values.
        /// </summary>
        private void CreateTracesForRatio()
        {
            this.Traces.Clear();
            var logbook = this.WorkingProject.LogBookLedger;

            var types = new List<LADRlib.LogBook.SampleType>();
            types.Add(LADRlib.LogBook.SampleType.CalibrationStandard);
            List<LADRlib.LogBook.LogBookEntry> stdEntries = logbook.GetAllEntries(types, null, null, this.RM.UniqueName);
            foreach (var entry in stdEntries)
            {
                for (int i = 0; i < this.WorkingProject.Calibrations.WorkingTimeSpans.Count; i++)
                {
                    var ts = this.WorkingProject.Calibrations.WorkingTimeSpans[i];
                    if (entry.SampleSpan.Contains(ts))
                    {

                        List<NormDataPoint> ratioRaw = this.WorkingProject.GetNormDataList(Ratio.Mass1, Ratio.Mass2, ts, null, null, null, null);
                        List<NormDataPoint> ratioProc = this.WorkingProject.GetNormDataList(Ratio.Mass1, Ratio.Mass2, ts, null, null, null, this.QS.GetDataViewKey(QuantificationPurpose.UPbDating));

                        var t = new CommonLeadTrace();
                        t.SourceEntry = entry;
                        t.SourceTimePeriod = ts;
                        t.DisplayColour = new Colour(ColourHelper.indexcolors[this.Traces.Count]).ToNativeObject();

                        int cnt = new List<int>()
                            {
                                ratioProc.Count,
                                ratioRaw.Count,
                            }.Min();
                        for (int j = 0; j < cnt; j++)
                        {
                            double time = ratioRaw[j].TimePoint;
                            if (double.IsNaN(time) | double.IsInfinity(time))
                            {
                                throw new Exception("Invalid time.");
                            }
                            // A point is kept only when both the raw and the processed ratio
                            // report IsValid. The time always comes from the raw list.
                            if (ratioProc[j].IsValid() & ratioRaw[j].IsValid())
                            {
                                t.Time.Add(time);
                                t.Corrected.Add(ratioProc[j].RatioCPS);
                                t.Uncorrected.Add(ratioRaw[j].RatioCPS);
                            }
                        }

                        int listcnt = new List<int>()
                            {
                                t.Time.Count,
                                t.Corrected.Count,
                                t.Uncorrected.Count
                            }.Min();
                        while (t.Uncorrected.Count > listcnt)
                        {
                            t.Uncorrected.RemoveAt(t.Uncorrected.Count - 1);
                        }
                        while (t.Corrected.Count > listcnt)
                        {
                            t.Corrected.RemoveAt(t.Corrected.Count - 1);
                        }
                        while (t.Time.Count > listcnt)
                        {
                            t.Time.RemoveAt(t.Time.Count - 1);
                        }

                        this.Traces.Add(t);


                    }
                }
            }

            this.ApplyTimeOffset();
            this.Normalise();
            this.ComputeStats();
            this.AutoScale();
        }

        /// <summary>
        /// Makes each trace's Time relative to a start point, chosen all or nothing. If any trace's
        /// span has no aerosol arrival time, every trace is shifted by its entry's
        /// SampleSpan.StartTime instead, so all traces share one kind of zero. Each call subtracts
        /// again, so calling it a second time shifts the times twice.
        /// </summary>
        public void ApplyTimeOffset()
        {
            bool offsetValid = true;

            foreach (CommonLeadTrace t in Traces)
            {
                var aat = this.WorkingProject.LaserTimes.GetAerosolArrivalTime(t.SourceEntry.SampleSpan);
                if (aat == null)
                {
                    offsetValid = false;
                    // Traces before the failing one keep their LaserTime, but the flag makes the
                    // second loop ignore those values.
                    break;
                }
                else
                {
                    t.LaserTime = aat.Value;
                }
            }

            foreach (CommonLeadTrace t in Traces)
            {
                double laserTime = 0.0;

                if (offsetValid)
                {
                    laserTime = t.LaserTime;
                }
                else
                {
                    laserTime = t.SourceEntry.SampleSpan.StartTime;
                }

                for (int i = 0; i < t.Time.Count; i++)
                {
                    t.Time[i] -= laserTime;
                }
            }
        }

        /// <summary>
        /// Divides each trace by its own factor, the Mean() of its Corrected values, so traces of
        /// different intensity overlay near 1. For example, Corrected [2, 4, 6] gives a factor of 4
        /// and becomes [0.5, 1, 1.5]. Uncorrected is divided by the same factor, so the ratio
        /// between the two series at each point is kept. If any factor is NaN, infinite or not
        /// above zero, no trace is changed and IsNormalised stays false.
        /// </summary>
        public void Normalise()
        {
            this.IsNormalised = false;
            if (Traces.Count <= 0)
            {
                return;
            }

            bool normalisationPossible = true;

            //calculate normalisation factors 
            foreach (CommonLeadTrace t in Traces)
            {
                t.NormalisationFactor = new List<double>(t.Corrected).Mean();
                if (double.IsNaN(t.NormalisationFactor) | double.IsInfinity(t.NormalisationFactor) | t.NormalisationFactor <= 0.0)
                {
                    normalisationPossible = false;
                    // Factors already written for earlier traces stay on them, but they are not
                    // applied. IsNormalised being false also keeps Split from multiplying by them.
                    break;
                }
            }

            if (normalisationPossible)
            {

                foreach (CommonLeadTrace t in Traces)
                {
                    for (int i = 0; i < t.Time.Count; i++)
                    {
                        t.Uncorrected[i] = t.Uncorrected[i] / t.NormalisationFactor;
                        t.Corrected[i] = t.Corrected[i] / t.NormalisationFactor;
                    }
                }
                this.IsNormalised = true;
            }


        }

        /// <summary>
        /// Pools the points of all traces into one corrected and one uncorrected list and passes
        /// each to the RSD() extension. Render shows the two results side by side as measured and
        /// corrected scatter.
        /// </summary>
        public void ComputeStats()
        {

            RSDCorrected = null;
            RSDUncorrected = null;

            List<double> allCorrected = new List<double>();
            List<double> allUncorrected = new List<double>();

            foreach (CommonLeadTrace t in Traces)
            {
                for (int i = 0; i < t.Time.Count; i++)
                {
                    allCorrected.Add(t.Corrected[i]);
                    allUncorrected.Add(t.Uncorrected[i]);
                }
            }

            RSDCorrected = allCorrected.RSD();
            RSDUncorrected = allUncorrected.RSD();
        }

        /// <summary>
        /// Sums raw signal and raw-minus-processed over every point of every trace, then takes the
        /// ratio as a percentage. For example, raw totals of 1000 and processed totals of 900 give
        /// 100 × 100 / 1000 = 10%. A negative result means processing raised the signal, and Render
        /// shows it as added. A zero raw total gives NaN or infinity under double division. Ratio
        /// charts never set a value because Mass is null there.
        /// </summary>
        public void ComputePercentageRemoved()
        {

            this.PercentageRemoved = null;
            if (Mass == null)
            {
                return;
            }

            double totalSignal = 0.0;
            double totalCommonLead = 0.0;
            foreach (CommonLeadTrace t in Traces)
            {
                for (int i = 0; i < t.Time.Count; i++)
                {
                    totalSignal += t.Uncorrected[i];
                    totalCommonLead += (t.Uncorrected[i] - t.Corrected[i]);
                }
            }

            this.PercentageRemoved = 100.0 * (totalCommonLead / totalSignal);
        }

        /// <summary>
        /// Finds the extremes of Time for X and of both value lists together for Y, so neither
        /// curve is cut off. Only Y is then padded.
        /// </summary>
        public void AutoScale()
        {
            this.MinX = double.MaxValue;
            this.MaxX = double.MinValue;
            this.MinY = double.MaxValue;
            this.MaxY = double.MinValue;

            foreach (var t in this.Traces)
            {
                for (int i = 0; i < t.Time.Count; i++)
                {
                    if (t.Time[i] < this.MinX)
                    {
                        this.MinX = t.Time[i];
                    }
                    if (t.Time[i] > this.MaxX)
                    {
                        this.MaxX = t.Time[i];
                    }

                    if (t.Corrected[i] < this.MinY)
                    {
                        this.MinY = t.Corrected[i];
                    }
                    if (t.Corrected[i] > this.MaxY)
                    {
                        this.MaxY = t.Corrected[i];
                    }

                    if (t.Uncorrected[i] < this.MinY)
                    {
                        this.MinY = t.Uncorrected[i];
                    }
                    if (t.Uncorrected[i] > this.MaxY)
                    {
                        this.MaxY = t.Uncorrected[i];
                    }
                }
            }

            bool MinYBelowZero = MinY < 0.0;
            // The top pad uses the already lowered MinY, so it comes out slightly larger. For
            // example, a range of 0.8 to 1.2 gives 0.78 and then 1.221.
            this.MinY -= (MaxY - MinY) * 0.05;
            this.MaxY += (MaxY - MinY) * 0.05;

            // The lower padding may only cross zero if the data itself was negative. For example,
            // data from 0 to 10 pads to −0.5, which is reset to 0.
            if (MinY < 0.0 & !MinYBelowZero)
            {
                MinY = 0.0;
            }
        }

        /// <summary>
        /// All drawing goes through Render, which takes any Graphics but sizes its layout from this
        /// control's Width and Height.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
        }

        /// <summary>
        /// Draws in layers: background, gridlines, ticks, tick labels, axis titles, header, shaded
        /// traces, legend and frames. Any exception during drawing clears the surface and shows the
        /// exception message instead of a partial chart.
        /// </summary>
        public void Render(Graphics g)
        {
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                g.Clear(Color.White);


                float scaledALW = (float)(1.0 * this.ResolutionFactor);
                int chartMargin = (int)(60.0 * this.ResolutionFactor);
                // Margins scale with DPI. The chart area starts 1.5 margins from the left and one
                // margin from the top.
                Rectangle chartArea = new Rectangle((int)(chartMargin * 1.5), chartMargin, (int)(this.Width - (chartMargin * 2.5)), this.Height - (chartMargin * 2));
                bool displayAltAxis = true;
                if (displayAltAxis)
                {
                    // Leaves three margins of width in total, so a strip on the right stays free
                    // for the legend. For example, at scale 1 on a 600 × 400 control the area is
                    // (90, 60, 420, 280), and the legend starts just past x = 510.
                    chartArea = new Rectangle((int)(chartMargin * 1.5), chartMargin, this.Width - chartMargin * 3, this.Height - (chartMargin * 2));
                }

                ChartMapper map = new ChartMapper(MinX, MaxX, MinY, MaxY, ChartAxisType.Linear, chartArea, 0.0, 0.0);
                int intLinearGridLines = 1;
                bool doLinearTickMarks = true;
                bool doStringAxis = true;
                #region axislines
                //draw gridlines
                GDIHelper.SetClip(g, chartArea);
                if (intLinearGridLines > 0)
                {
                    using (Pen GridlineColour = new Pen(Color.FromArgb(128, Color.LightGray), scaledALW))
                    {
                        using (Pen MinorGridlineColour = new Pen(Color.FromArgb(64, Color.LightGray), scaledALW))
                        {
                            foreach (double v in map.GetMajorTicksX())
                            {
                                int loc = map.MapXtoPxX(v);
                                var p1 = new PointF((float)loc, (float)chartArea.Top);
                                var p2 = new PointF((float)loc, (float)chartArea.Bottom);
                                GDIHelper.DrawLine(g, GridlineColour, p1, p2);
                            }

                            foreach (double v in map.GetMajorTicksY())
                            {
                                int loc = map.MapYtoPxY(v);
                                var p1 = new PointF(chartArea.Left, (float)loc);
                                var p2 = new PointF(chartArea.Right, (float)loc);
                                GDIHelper.DrawLine(g, GridlineColour, p1, p2);
                            }
                        }
                    }

                    // A thicker black line marks zero whenever the lower Y limit does not exceed
                    // zero.
                    if (this.MinY <= 0.0)
                    {
                        using (Pen z = new Pen(Brushes.Black, scaledALW * 2))
                        {
                            var loc = map.MapYtoPxY(0.0);
                            var p1 = new PointF(chartArea.Left, (float)loc);
                            var p2 = new PointF(chartArea.Right, (float)loc);
                            GDIHelper.DrawLine(g, z, p1, p2);
                        }
                    }
                }


                GDIHelper.SetClip(g, new Rectangle(0, 0, this.Width, this.Height));

                //tickmarks
                int longtick = (int)Math.Ceiling(3.0 * this.ResolutionFactor);
                int shorttick = (int)Math.Ceiling(2.0 * this.ResolutionFactor);
                if (doLinearTickMarks)
                {
                    foreach (double gridValue in map.GetMajorTicksX())
                    {
                        int px = map.MapXtoPxX(gridValue);
                        using (Pen tmc = new Pen(Color.Black, scaledALW))
                        {
                            GDIHelper.DrawLine(g, tmc, new PointF(px, chartArea.Bottom + longtick), new PointF(px, chartArea.Bottom));
                        }
                    }

                    foreach (double gridValue in map.GetMinorTicksX())
                    {
                        int px = map.MapXtoPxX(gridValue);
                        using (Pen tmc = new Pen(Color.Black, scaledALW))
                        {
                            GDIHelper.DrawLine(g, tmc, new PointF(px, chartArea.Bottom + shorttick), new PointF(px, chartArea.Bottom));
                        }
                    }


                    foreach (double gridValue in map.GetMajorTicksY())
                    {
                        int py = map.MapYtoPxY(gridValue);
                        using (Pen tmc = new Pen(Color.Black, scaledALW))
                        {
                            GDIHelper.DrawLine(g, tmc, new PointF(chartArea.Left - longtick, py), new PointF(chartArea.Left, py));
                        }
                    }

                    foreach (double gridValue in map.GetMinorTicksY())
                    {
                        int py = map.MapYtoPxY(gridValue);
                        using (Pen tmc = new Pen(Color.Black, scaledALW))
                        {
                            GDIHelper.DrawLine(g, tmc, new PointF(chartArea.Left - shorttick, py), new PointF(chartArea.Left, py));
                        }
                    }

                }



                // Holds the rectangle of every label drawn so far, for both axes. A label that
                // would overlap an earlier one is skipped, which thins crowded ticks and avoids
                // clashes near the bottom-left corner.
                List<Rectangle> drawnLabels = new List<Rectangle>();
                bool drew = false;
                if (doStringAxis)
                {
                    //bottom string axis


                    List<double> majorX = map.GetMajorTicksX();
                    foreach (double gridValue in majorX)
                    {
                        float px = map.MapXtoPxX(gridValue);
                        string lbl = "N0";
                        // The number of decimals follows the data span per major tick. For
                        // example, 60 s over 6 ticks gives 10, shown with N0, and 0.5 gives N1.
                        // Spans of 0.001 or less use N4.
                        double range = (MaxX - MinX) / majorX.Count;
                        if (range <= 0.001)
                        {
                            lbl = "N4";
                        }
                        else if (range <= 0.01)
                        {
                            lbl = "N3";
                        }
                        else if (range <= 0.1)
                        {
                            lbl = "N2";
                        }
                        else if (range <= 1.0)
                        {
                            lbl = "N1";
                        }

                        string dispGridValue = gridValue.ToString(lbl);
                        Size tx = Size.Round(GDIHelper.MeasureString(g, dispGridValue, this.Font));
                        // The label's top edge sits one text height plus 2 px below the chart
                        // bottom, clear of the tick marks.
                        Point TextLocation = new Point((int)px - (tx.Width / 2), chartArea.Bottom + tx.Height + 2);

                        Rectangle l = new Rectangle(TextLocation, tx);
                        drew = false;
                        foreach (Rectangle lab in drawnLabels)
                        {
                            if (lab.IntersectsWith(l))
                            {
                                drew = true;
                                break;
                            }
                        }

                        if (!drew)
                        {
                            drawnLabels.Add(l);
                            GDIHelper.FillRectangle(g, Brushes.White, l);
                            GDIHelper.DrawString(g, dispGridValue, this.Font, Brushes.Black, l.Location);
                        }

                    }




                    List<double> y = map.GetMajorTicksY();
                    {
                        {
                            List<int> prec = new List<int>();
                            List<int> exp = new List<int>();
                            // The mapper gives, for each Y tick, the decimals to show and a power
                            // of ten to divide out. These two lists are read by the same index as
                            // the tick list.
                            map.GetTickPrecisionY(out prec, out exp);

                            for (int i = 0; i < y.Count; i++)
                            {
                                double val = y[i];
                                int p = prec[i];
                                int e = exp[i];

                                string expShowVal = e.ToString();
                                // For example, a tick of 2500 with exponent 3 and precision 1
                                // becomes the mantissa "2.5×10" with "3" passed as the exponent
                                // text.
                                double valTimes10Exp = val / Math.Pow(10, e);
                                string frontNum = "N" + p.ToString();
                                string numberSuffix = valTimes10Exp.ToString(frontNum) + "×10";
                                if (p > 3)
                                {
                                    // For precision above 3, the "×10" part moves to a second line
                                    // to keep the label narrow.
                                    numberSuffix = valTimes10Exp.ToString(frontNum) + System.Environment.NewLine + "×10";
                                }

                                Font f = this.Font;
                                // A zero tick is written as a bold plain "0" with no exponent
                                // part.
                                if (val == 0.0)
                                {
                                    f = new Font(this.Font, FontStyle.Bold);
                                    numberSuffix = "0";
                                    expShowVal = "";
                                }

                                int py = map.MapYtoPxY(val);
                                Rectangle tx = GDIHelper.MeasureStringExponent(g, numberSuffix, expShowVal, f);
                                // Right-aligned just left of the tick marks and centred vertically
                                // on the tick's pixel row.
                                Point tl = new Point(chartArea.Left - tx.Width - longtick - 2, py - (tx.Height / 2));

                                Rectangle l = new Rectangle(tl, tx.Size);
                                drew = false;
                                foreach (Rectangle lab in drawnLabels)
                                {
                                    if (lab.IntersectsWith(l))
                                    {
                                        drew = true;
                                        break;
                                    }
                                }

                                if (!drew)
                                {
                                    drawnLabels.Add(l);
                                    GDIHelper.FillRectangle(g, Brushes.White, l);
                                    GDIHelper.DrawStringExponent(g, numberSuffix, expShowVal, f, Brushes.Black, tl.X, tl.Y);
                                }

                            }
                        }
                    }
                }
                #endregion
                #region axislabels
                //draw axis labels
                int distanceFromChart = 10;
                using (Font f = new Font(Fonts.SafeFontFamilyName, this.Font.Size * 1.2F, FontStyle.Bold))
                {

                    string leftText = "";
                    // The y-axis label follows the normalisation state, so a chart whose
                    // normalisation failed keeps plain CPS units.
                    if (IsNormalised)
                    {
                        if (Mass != null)
                        {
                            leftText = "Drift-Corrected " + Mass.ToString() + " (CPS / CPS)";
                        }
                        else if (Ratio != null)
                        {
                            leftText = "Drift-Corrected " + Ratio.ToString() + " (CPS / CPS) / (CPS / CPS)";
                        }
                    }
                    else
                    {
                        if (Mass != null)
                        {
                            leftText = Mass.ToString() + " (CPS)";
                        }
                        else if (Ratio != null)
                        {
                            leftText = Ratio.ToString() + " (CPS / CPS)";
                        }
                    }


                    if (!string.IsNullOrEmpty(leftText))
                    {
                        SizeF s = GDIHelper.MeasureString(g, leftText, f);
                        // The anchor sits half the text length below the middle of the chart.
                        // After the 270° rotation the text runs upward from there, so it ends up
                        // centred on the chart's height.
                        Point tl = new Point(distanceFromChart, chartArea.Top + (chartArea.Height / 2) + (int)(s.Width / 2.0));
                        g.TranslateTransform(tl.X, tl.Y);
                        g.RotateTransform(270);
                        GDIHelper.DrawString(g, leftText, f, Brushes.Black, new Point(0, 0));
                        // Clears the rotation so that all later drawing uses the normal axes.
                        g.ResetTransform();
                    }

                    string bottomText = "Time (s)";
                    if (!string.IsNullOrEmpty(bottomText))
                    {
                        SizeF s = GDIHelper.MeasureString(g, bottomText, f);
                        Point tl = new Point(chartArea.Left + chartArea.Width / 2 - (int)(s.Width / 2.0), this.Height - distanceFromChart - (int)s.Height);
                        GDIHelper.DrawString(g, bottomText, f, Brushes.Black, tl);
                    }
                }
                #endregion

                using (Font f = new Font(Fonts.SafeFontFamilyName, this.Font.Size * 1.5F, FontStyle.Bold))
                {
                    string titleText = "";
                    if (Mass != null)
                    {
                        titleText += Mass.ToString() + " ";
                    }
                    else if (Ratio != null)
                    {
                        titleText += Ratio.ToString() + " ";
                    }
                    // RM is read without a null check; an exception here is caught below and shown
                    // as the message.
                    titleText += "on RM \"" + RM.UniqueName + "\"";


                    string subtitle = "";
                    if (this.PercentageRemoved != null)
                    {
                        double p = (double)this.PercentageRemoved;
                        // The sign of the percentage decides the wording: a negative value is
                        // shown as its absolute amount added.
                        if (p >= 0.0)
                        {
                            subtitle += p.ToString("N2") + "% CPb removed by ";
                        }
                        else
                        {
                            subtitle += Math.Abs(p).ToString("N2") + "% CPb added by ";
                        }
                    }
                    else
                    {
                        subtitle += "CPb removed by ";
                    }
                    // Names the QS's common-lead option through its ToString, so the header states
                    // which correction produced the processed series.
                    subtitle += QS.UPbDatingOptions.CommonLead.ToString();
                    subtitle += " for QS \"" + QS.UniqueName + "\"";



                    string rsd = "";
                    // Shown only when both RSDs are set, which happens on ratio charts after
                    // ComputeStats.
                    if (this.RSDCorrected != null & this.RSDUncorrected != null)
                    {
                        double u = (double)this.RSDUncorrected;
                        double c = (double)this.RSDCorrected;
                        rsd = "RSD measured: " + u.ToString("N2") + "%, RSD corrected:" + c.ToString("N2") + "%";
                    }


                    SizeF titleSize = GDIHelper.MeasureString(g, titleText, f);
                    SizeF subtitleSize = GDIHelper.MeasureString(g, subtitle, this.Font);
                    SizeF rsdSize = GDIHelper.MeasureString(g, rsd, this.Font);

                    float responsiveHeaderHeight = titleSize.Height + 2 + subtitleSize.Height + 2 + rsdSize.Height;

                    // Centres the three-line header block vertically in the top margin above the
                    // chart area.
                    float y = (chartArea.Top - responsiveHeaderHeight) / 2;

                    PointF titlelocation = new PointF(chartArea.Left + chartArea.Width / 2 - titleSize.Width / 2, y);
                    PointF subtitlelocation = new PointF(chartArea.Left + chartArea.Width / 2 - subtitleSize.Width / 2, y + titleSize.Height + 2);
                    PointF rsdlocation = new PointF(chartArea.Left + chartArea.Width / 2 - rsdSize.Width / 2, y + titleSize.Height + 2 + subtitleSize.Height + 2);

                    GDIHelper.DrawString(g, titleText, f, Brushes.Black, titlelocation);
                    GDIHelper.DrawString(g, subtitle, this.Font, Brushes.Black, subtitlelocation);
                    GDIHelper.DrawString(g, rsd, this.Font, Brushes.Black, rsdlocation);
                }

                //draw the traces

                foreach (CommonLeadTrace t in Traces)
                {
                    #region tracecalc
                    // One quadrilateral per pair of neighbouring points, joining the raw segment
                    // to the processed one. Filled, these show the size of the correction along
                    // the trace.
                    List<PointF[]> traceShade = new List<PointF[]>();

                    PointF[] tracecorr = new PointF[t.Time.Count];
                    PointF[] traceuncorr = new PointF[t.Time.Count];
                    for (int i = 0; i < t.Time.Count; i++)
                    {
                        var x = map.MapXtoPxX(t.Time[i]);
                        tracecorr[i] = new PointF(x, map.MapYtoPxY(t.Corrected[i]));
                        traceuncorr[i] = new PointF(x, map.MapYtoPxY(t.Uncorrected[i]));

                        // Only Y is clamped to the plot rectangle, so values outside the padded
                        // limits are flattened onto the edge. X is left as mapped.
                        if (tracecorr[i].Y < chartArea.Top)
                        {
                            tracecorr[i].Y = chartArea.Top;
                        }
                        if (tracecorr[i].Y > chartArea.Bottom)
                        {
                            tracecorr[i].Y = chartArea.Bottom;
                        }

                        if (traceuncorr[i].Y < chartArea.Top)
                        {
                            traceuncorr[i].Y = chartArea.Top;
                        }
                        if (traceuncorr[i].Y > chartArea.Bottom)
                        {
                            traceuncorr[i].Y = chartArea.Bottom;
                        }

                        if (i > 0)
                        {
                            PointF[] pts = new PointF[4];
                            pts[0] = traceuncorr[i - 1];
                            pts[1] = traceuncorr[i];
                            pts[2] = tracecorr[i];
                            pts[3] = tracecorr[i - 1];
                            traceShade.Add(pts);
                        }
                    }

                    // More traces give each one lighter shading so that overlaps stay readable.
                    // For example, 2 traces give 32 + 64 = 96, 4 give 64 and 3 give 32 + 42 = 74.
                    // A single trace is fixed at 96.
                    int alpha = 32 + (int)((128.0 / Traces.Count));
                    if (Traces.Count == 1)
                    {
                        alpha = 96;
                    }
                    if (alpha > 255)
                    {
                        alpha = 255;
                    }
                    if (alpha < 0)
                    {
                        alpha = 0;
                    }
                    #endregion
                    foreach (PointF[] poly in traceShade)
                    {
                        using (GraphicsPath gp = new GraphicsPath())
                        {
                            using (SolidBrush s = new SolidBrush(Color.FromArgb(alpha, t.DisplayColour)))
                            {
                                // Alternate fill lets a quadrilateral whose two segments cross,
                                // where raw and processed swap order, still fill as two triangles.
                                gp.FillMode = System.Drawing.Drawing2D.FillMode.Alternate;
                                gp.AddLines(poly);
                                gp.CloseFigure();
                                GDIHelper.FillPath(g, s, gp);
                            }
                        }
                    }


                    // Only the processed series is stroked. The raw series is visible only as the
                    // outer edge of the shading.
                    using (GraphicsPath gp = new GraphicsPath())
                    {
                        using (Pen p = new Pen(t.DisplayColour, scaledALW))
                        {
                            gp.AddLines(tracecorr);
                            GDIHelper.DrawPath(g, p, gp);
                        }
                    }


                }


                #region legend
                if (displayAltAxis)
                {
                    float scaleDim = (float)(10.0 * this.ResolutionFactor);
                    SizeF dim = new SizeF(scaleDim, scaleDim);
                    PointF loc = new PointF(chartArea.Right + scaleDim / 2.0F, (float)chartArea.Top);
                    foreach (CommonLeadTrace t in Traces)
                    {
                        RectangleF rf = new RectangleF(loc, dim);
                        using (SolidBrush b = new SolidBrush(t.DisplayColour))
                        {
                            GDIHelper.FillEllipse(g, b, rf);
                            GDIHelper.DrawEllipse(g, Pens.Black, rf);
                        }
                        // The label is the 1-based position of the trace's entry in the project
                        // logbook.
                        string Text = "LB#" + (this.WorkingProject.LogBookLedger.Log.IndexOf(t.SourceEntry) + 1).ToString();

                        SizeF TextSize = GDIHelper.MeasureString(g, Text, this.Font);
                        PointF TextLocation = new PointF(loc.X + (scaleDim * 1.5f), loc.Y + ((scaleDim / 2.0f) - (TextSize.Height / 2.0f)));
                        GDIHelper.DrawString(g, Text, this.Font, Brushes.Black, TextLocation);
                        loc.Y += scaleDim * 1.5F;
                        // Once a row passes the chart bottom, the remaining traces are summarised
                        // and the legend stops. For example, with 10 traces, stopping after the
                        // fourth shows "Plus 6 more...".
                        if (loc.Y > (float)chartArea.Bottom)
                        {
                            int num = Traces.Count - (Traces.IndexOf(t) + 1);
                            if (num > 0)
                            {
                                Text = "Plus " + num.ToString() + " more...";
                                TextSize = GDIHelper.MeasureString(g, Text, this.Font);
                                TextLocation = new PointF(loc.X + (scaleDim * 1.5f), loc.Y + ((scaleDim / 2.0f) - (TextSize.Height / 2.0f)));
                                GDIHelper.DrawString(g, Text, this.Font, Brushes.Black, TextLocation);
                            }
                            break;
                        }
                    }
                }
                #endregion

                // The frames are drawn last so that they sit on top of the shading and labels.
                GDIHelper.DrawRectangle(g, Pens.Black, chartArea);
                GDIHelper.DrawRectangle(g, Pens.LightGray, new Rectangle(0, 0, this.Width, this.Height));
            }
            catch (Exception ex)
            {
                // Replaces whatever was drawn before the failure with the exception text only.
                g.Clear(Color.White);
                GDIHelper.DrawString(g, ex.Message, this.Font, Brushes.LimeGreen, new Point(10, 10));
                return;
            }
        }
    }
}
