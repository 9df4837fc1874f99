/*
 * Exercises SimpleDataChart, the signal chart control, on a synthetic project holding a single
 * Cu63 mass whose signal rises linearly with time. Each chart is 600 by 400 pixels and is
 * initialised with the shared working profile and the project, then given a function, time range
 * or highlights before being drawn into a bitmap or sent mouse events through its named handlers
 * via DialogTests.Raise. The checks read the vertical range, pixel colours of the drawing, the
 * highlight-change event arguments, and private plot caches read through UI.Field after drawing.
 * One test uses ChartMapper on its own to check a log-axis round trip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Background;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Misc;
using LorsaNor;
using LorsaNor.Helpers;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The signal chart of the data, log book and review windows, set up the way those windows do.</summary>
    public class SimpleDataChartTests
    {
        /// <summary>
        /// Cu63 is the only mass in every project built here, and the colour check looks up its
        /// plot properties.
        /// </summary>
        private static readonly Isotope Cu63 = new Isotope(ElementSymbol.Cu, 63);
        private readonly Profile WorkingProfile;

        public SimpleDataChartTests()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            // The same profile serves both ProjectManager.New and the chart's InitControl.
            WorkingProfile = ProfileManager.New();
        }

        /// <summary>One mass over 0 to 10 s, 0.1 s sweeps, rising from 100 to 1100 CPS.</summary>
        private Project MakeProject()
        {
            Project P = ProjectManager.New(WorkingProfile);
            DataSet Data = new DataSet();
            Data.LoadingData = true;
            // This gives 101 points from 0 to 10 s; with 10 + i counts over a 0.1 s dwell, the
            // rate is 100 CPS at 0 s and 1100 CPS at 10 s, or 100 + 100 t.
            for (int i = 0; i <= 100; i++)
            {
                DataPoint DP = new DataPoint(i * 0.1, 10 + i);
                DP.DwellTime = 0.1;
                DP.SweepNumber = i;
                DP.ProjectSweepNumber = i;
                Data.Add(Cu63, DP);
            }
            Data.LoadingData = false;
            // NewDataLoaded is called after loading ends and before the data set is handed to the
            // project.
            Data.NewDataLoaded();
            P.ProjectData = Data;
            return P;
        }

        private SimpleDataChart MakeChart(Project P)
        {
            SimpleDataChart Chart = new SimpleDataChart();
            // The fixed size keeps the pixel positions computed from ChartBounds repeatable
            // between runs.
            Chart.Size = new Size(600, 400);
            Chart.InitControl(WorkingProfile, P);
            return Chart;
        }

        private static void Mouse(SimpleDataChart Chart, string Handler, MouseButtons Button, int X, int Y)
        {
            // Mouse input is simulated with a click count of 1 and a wheel delta of 0, sent to the
            // handler named by the caller.
            DialogTests.Raise(Chart, Handler, new MouseEventArgs(Button, 1, X, Y, 0));
        }

        [Fact]
        public void TimeRangeIsDrawnWithYFittedToTheSignal()
        {
            Project P = MakeProject();
            SimpleDataChart Chart = MakeChart(P);
            Chart.SetTimeRange(new TimePeriod(2, 8), true);

            double Bottom, Top;
            Chart.CurrentVerticalRange(out Bottom, out Top);
            // 300 to 900 CPS in view, widened by 5% of the span on each side.
            Assert.Equal(270, Bottom, 6);
            // At 2 s the rate is 300 CPS and at 8 s it is 900 CPS; 5 % of the 600 span is 30,
            // which gives 270 and 930.
            Assert.Equal(930, Top, 6);
            Assert.Equal(2, Chart.GetCurrentTimeperiod().StartTime);
            Assert.Equal(8, Chart.GetCurrentTimeperiod().EndTime);

            using (Bitmap Picture = new Bitmap(Chart.Width, Chart.Height))
            {
                Chart.DrawToBitmap(Picture, new Rectangle(0, 0, Chart.Width, Chart.Height));
                // The trace passes through (5 s, 600 CPS): find the mass colour near that pixel.
                Rectangle Plot = Chart.ChartBounds;
                // (5 - 2) / 6 and (600 - 270) / 660 are both 0.5, so the expected trace pixel lies
                // at the centre of the plot area.
                int X = Plot.Left + (int)((5 - 2) / 6.0 * Plot.Width);
                int Y = Plot.Bottom - (int)((600 - 270) / 660.0 * Plot.Height);
                Color Trace = P.MassPlottingParams.GetPlotProperties(Cu63).DisplayColour.ToNativeObject();
                bool Found = false;
                // A 5 by 5 pixel neighbourhood is searched, which absorbs the integer truncation
                // above and the width of the drawn line.
                for (int dx = -2; dx <= 2; dx++)
                {
                    for (int dy = -2; dy <= 2; dy++)
                    {
                        Color Pixel = Picture.GetPixel(X + dx, Y + dy);
                        // Only RGB is compared, so the alpha of the drawn pixel does not matter.
                        Found |= Pixel.R == Trace.R && Pixel.G == Trace.G && Pixel.B == Trace.B;
                    }
                }
                Assert.True(Found);
                // The top-left corner of the plot lies far above the trace, which starts near the
                // bottom at 300 CPS, so it must show the white background.
                Assert.Equal(Color.White.ToArgb(), Picture.GetPixel(Plot.Left + 5, Plot.Top + 5).ToArgb());
            }
        }

        [Fact]
        public void LogAxisReadsAPixelBelowOneBackAsItsValue()
        {
            // A log axis from 0.01 to 100 over 400 px, 100 px a decade: the pixel of 0.1 stands for
            // 0.1, within a pixel's 2.3%.
            ChartMapper Map = new ChartMapper(0, 10, 0.01, 100, ChartAxisType.Log, new Rectangle(0, 0, 600, 400), 0.45, 0.01);
            // A round trip through a whole pixel can be off by up to one pixel; the accepted range
            // of 0.097 to 0.103 allows about 3 % either side of 0.1.
            Assert.InRange(Map.MapPxYtoY(Map.MapYtoPxY(0.1)), 0.097, 0.103);
        }

        [Fact]
        public void DraggingAHighlightEndReportsTheNewTimes()
        {
            SimpleDataChart Chart = MakeChart(MakeProject());
            // With selection limited to X, the drag changes only the highlight's times.
            Chart.SelectionType = ChartSelectionType.OnlyX;
            Chart.SetShowHighlightTimeperiods(true);
            Chart.CanEditHighlightTimeperiods = true;
            Chart.SetHighlightTimeperiodsAsCopy(new System.Collections.Generic.List<TimePeriod> { new TimePeriod(4, 6) });
            // With the view from 0 to 10 s, time maps linearly to plot width: the 6 s end sits at
            // 0.6 of the width and 7.5 s at 0.75.
            Chart.SetZoomByRangeX(0, 10);
            GUIEvents.HighlightTimeperiodChangedEventArgs Edit = null;
            Chart.HighlightTimeperiodChanged += (s, e) => Edit = e;

            Rectangle Plot = Chart.ChartBounds;
            int EndPx = Plot.Left + (int)(0.6 * Plot.Width);
            int NewEndPx = Plot.Left + (int)(0.75 * Plot.Width);
            int MidY = Plot.Top + Plot.Height / 2;
            // Moves without a button come first, placing the pointer on the highlight's 6 s end
            // before the left button is pressed there.
            Mouse(Chart, "OnMouseMove", MouseButtons.None, EndPx, MidY);
            Mouse(Chart, "OnMouseMove", MouseButtons.None, EndPx, MidY);
            Mouse(Chart, "OnMouseDown", MouseButtons.Left, EndPx, MidY);
            Mouse(Chart, "OnMouseMove", MouseButtons.Left, NewEndPx, MidY);
            Mouse(Chart, "OnMouseUp", MouseButtons.Left, NewEndPx, MidY);

            Assert.NotNull(Edit);
            Assert.True(Edit.IsEditing);
            Assert.Equal(4, Edit.OldTimeperiodValue.StartTime);
            Assert.Equal(6, Edit.OldTimeperiodValue.EndTime);
            Assert.Equal(4, Edit.NewTimeperiodValue.StartTime);
            // Only one decimal place is checked, because the end is recovered from a pixel
            // position truncated to an integer.
            Assert.Equal(7.5, Edit.NewTimeperiodValue.EndTime, 1);
        }

        private static void Draw(SimpleDataChart Chart)
        {
            // Drawing into a throwaway bitmap makes the chart paint, which fills the caches that
            // the tests inspect afterwards.
            using (Bitmap Picture = new Bitmap(Chart.Width, Chart.Height))
                Chart.DrawToBitmap(Picture, new Rectangle(0, 0, Chart.Width, Chart.Height));
        }

        [Fact]
        public void ABackgroundIsDrawnOverItsPeriodInViewAfterOneLeftOfTheView()
        {
            // A gas blank fitted over 0 to 1 s and valid there and again from 5 to 9 s, viewed from
            // 2 to 10 s as the gas blank review shows it.
            Project P = MakeProject();
            BackgroundObject Blank = new BackgroundObject(new Colour(Color.Red)) { Mass = Cu63, UniqueName = "Blank1" };
            // The fit period of 0 to 1 s lies left of the 2 to 10 s view, while the validity
            // period of 5 to 9 s lies inside it.
            Blank.AddIntegrationPeriod(new TimePeriod(0, 1));
            Blank.TimeValidity.SetTimePeriods(new List<TimePeriod> { new TimePeriod(0, 1), new TimePeriod(5, 9) });
            P.Backgrounds.BackgroundList.Add(Blank);
            SimpleDataChart Chart = MakeChart(P);
            Chart.SetChartFunction(ChartFunction.AssessBackgrounds);
            Chart.SetBackgroundViewSingleMassMultiBackgrounds(new List<BackgroundObject> { Blank }, Cu63, ChartBackgroundScaling.FullSignalRange);
            Chart.SetTimeRange(new TimePeriod(2, 10), true);
            Draw(Chart);

            // A non-empty trace in the overlay shows that the blank was still drawn over its
            // in-view period, although its fit period is out of view.
            Assert.Contains(UI.Field<List<PlotElement>>(Chart, "PlotOverlay"), E => E is PlotTrace && ((PlotTrace)E).Points.Length > 0);
        }

        [Fact]
        public void RatiosAndAncillaryDataAreDrawnWhenAFileEntryHasNoSpan()
        {
            // Two file entries, the second saved with no span, and one ancillary channel, browsed
            // as ratios.
            Project P = MakeProject();
            P.GetAllFileEntryMetaDataEntries().Add(new FileEntryMetaData { FileName = "a.csv", Span = new TimePeriod(0, 10) });
            // This entry is left with no Span, which is the case the test is about.
            P.GetAllFileEntryMetaDataEntries().Add(new FileEntryMetaData { FileName = "b.csv" });
            AncillaryDataList Channel = new AncillaryDataList { KEY = "TIC", Label = "TIC" };
            for (int i = 0; i <= 10; i++)
                Channel.Data.Add(new AncillaryDataPoint { TimePoint = i, Reading = new Value(i * 10.0) });
            P.AncillaryData.Data.Add(Channel);

            SimpleDataChart Chart = MakeChart(P);
            Chart.SetChartFunction(ChartFunction.BrowseRatios);
            Chart.SetTimeRange(new TimePeriod(0, 10), true);
            Chart.SetShowAncillaryChartAndUpdate(true);
            Draw(Chart);
            // A non-empty ancillary trace cache after drawing shows that the entry with no span
            // did not stop the ancillary chart from being built.
            Assert.NotEmpty(UI.Field<List<PlotTrace>>(Chart, "AncillaryPlotTraceCache"));
            // The project's own break list, which the sweep-time options read, skips it as well.
            Assert.Empty(P.GetDataFileBreakPoints());
        }
    }
}
