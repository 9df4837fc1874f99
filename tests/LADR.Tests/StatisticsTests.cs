using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using Xunit;

namespace LADR.Tests
{
    /// <summary>The statistics that backgrounds, calibrations and quantification read.</summary>
    public class StatisticsTests : IDisposable
    {
        private const double Tol = 1e-9;

        // The stats caches key on the isotope's hash, which loads the periodic table; these tests
        // use no isotopes, so the lists are read uncached.
        public StatisticsTests()
        {
            LADRlib.CachingStore.Enabled = false;
        }

        public void Dispose()
        {
            LADRlib.CachingStore.Enabled = true;
        }

        /// <summary>Counts at t = 1..5 (a peak), 6..9 (flat), 10..13 (zero); dwell 1 s, so CPS = counts.</summary>
        private static DataList MakeList()
        {
            DataList DL = new DataList();
            double[] Counts = { 100, 400, 900, 400, 100, 100, 100, 100, 100, 0, 0, 0, 0 };
            for (int i = 0; i < Counts.Length; i++)
                DL.MassData.Add(new DataPoint(i + 1, Counts[i]) { DwellTime = 1, ProjectSweepNumber = i + 1 });
            return DL;
        }

        [Fact]
        public void ValueStatsSkipNonFiniteValuesAndCountZeros()
        {
            var S = ValueStats.SinglePassStats(new List<double> { 0, 2, 4, 4, 5, double.NaN }, ValueStats.AllStats);
            // n = 5, mean 15/5 = 3, squared deviations 9+1+1+1+4 = 16 over n-1 = 4, so SD 2.
            Assert.Equal(5, S[Statistic.N]);
            Assert.Equal(3, S[Statistic.Mean], Tol);
            Assert.Equal(2, S[Statistic.StdDev], Tol);
            Assert.Equal(2 / Math.Sqrt(5), S[Statistic.StdErr], Tol);
            Assert.Equal(200.0 / 3, S[Statistic.RSD], Tol);
            Assert.Equal(4, S[Statistic.Median]);
            Assert.Equal(4, S[Statistic.Mode]);
            Assert.Equal(2, S[Statistic.MinNonZero]);
            Assert.Equal(1, S[Statistic.AnyZeros]);
            // Sorted 0,2,4,4,5: the 90th percentile lies at rank 3.6, 4 + 0.6 * (5 - 4).
            List<double> Percentiles = ValueStats.Percentiles(new List<double> { 5, 4, 0, 4, 2 }, new List<double> { 25, 90 });
            Assert.Equal(2, Percentiles[0], Tol);
            Assert.Equal(4.6, Percentiles[1], Tol);
            Assert.True(double.IsNaN(ValueStats.Mean(new List<double>())));
            Assert.False(ValueStats.MeanWithStdDev(new List<double> { 7 }).IsValid());
        }

        [Fact]
        public void DataListStatsGiveRobustSpreadAndPeakWidth()
        {
            DataList DL = MakeList();
            StatsOptions.ComputeAdvanced = true;
            DataStatsSummary Peak;
            try
            {
                Peak = DL.GetStats(new TimePeriod(0.5, 5.5));
            }
            finally
            {
                StatsOptions.ComputeAdvanced = false;
            }
            // Mean 380; squared deviations 78400+400+270400+400+78400 = 428000 over 4.
            Assert.Equal(380, Peak.Stats_CPS.Mean, Tol);
            Assert.Equal(Math.Sqrt(107000), Peak.GetRobustStandardDeviation(DataPointDataType.CPS, 1, RobustType.Signal), Tol);
            // Half maximum 450 is crossed at 2 + 50/500 = 2.1 and 4 - 50/500 = 3.9.
            Assert.True(Peak.AdvancedStatsComputed);
            Assert.Equal(2.5, Peak.TimeOfMaxValue_Relative, Tol);
            Assert.Equal(2.1, Peak.FWHM_Start, Tol);
            Assert.Equal(1.8, Peak.FWHM_Width, Tol);

            // Flat at 100 counts: no observed spread, so the Poisson spread 10% of 100 stands.
            DataStatsSummary Flat = DL.GetStats(new TimePeriod(5.5, 9.5));
            Assert.False(Flat.AdvancedStatsComputed);
            Assert.Equal(10, Flat.GetRobustStandardDeviation(DataPointDataType.CPS, 1, RobustType.Background), Tol);
            Assert.Equal(5, Flat.GetRobustStandardError(DataPointDataType.CPS, 1, RobustType.Background), Tol);

            // Zero counts: the gas-blank checks see a zero mean and a zero minimum.
            DataStatsSummary Zero = DL.GetStats(new TimePeriod(9.5, 13.5));
            Assert.Equal(0, Zero.Stats_Counts.Mean);
            Assert.True(Zero.Stats_Counts.AnyZeroNumbers);
            Assert.Equal(0, Zero.GetRobustStandardDeviation(DataPointDataType.CPS, 1, RobustType.Background));

            // An empty period has no readings, a NaN mean and a NaN spread.
            DataStatsSummary Empty = DL.GetStats(new TimePeriod(20, 30));
            Assert.Equal(0, Empty.N);
            Assert.True(double.IsNaN(Empty.Stats_CPS.Mean));
            Assert.True(double.IsNaN(Empty.GetRobustStandardDeviation(DataPointDataType.CPS, 1, RobustType.Background)));
        }

        [Fact]
        public void RestoringDataEditsPutsBackTheOriginalReadings()
        {
            DataList DL = MakeList();
            TimePeriod Span = new TimePeriod(0.5, 5.5);
            DL.EditDataPoint(2, 1000, DataPointDataType.Counts, false, false);
            DL.EditDataPoint(2, 2000, DataPointDataType.Counts, false, false);
            Assert.Equal(380 + 1600 / 5.0, DL.GetStats(Span).Stats_Counts.Mean, Tol);

            DL.RestoreDataEdits();
            Assert.Equal(400, DL.GetDataPointByProjectSweep(2).Counts.Number);
            Assert.False(DL.GetDataPointByProjectSweep(2).UserModified);
            Assert.Empty(DL.UndoHistory.UndoHistory);
            Assert.False(DL.DataListModified);
            Assert.Equal(380, DL.GetStats(Span).Stats_Counts.Mean, Tol);
        }

        [Fact]
        public void RemovingFromAnEmptiedListDoesNothing()
        {
            DataList DL = MakeList();
            DL.Remove(new TimePeriod(0, 20));
            Assert.Empty(DL.MassData);
            DL.Remove(new TimePeriod(0, 20));
            Assert.Empty(DL.MassData);
        }

        [Fact]
        public void AutoViewDataOfAnEmptiedListIsEmpty()
        {
            DataList DL = new DataList();
            DL.CreateDataViewIndex("Cleaned");
            Assert.Empty(DL.GetViewData(new DataViewKey("Cleaned", DataViewOption.ViewAuto), 0, 10));
        }

        [Fact]
        public void CollatedSpanDataLeavesOutInvalidReadingsInStep()
        {
            DataList DL = MakeList();
            DL.MassData[1].Counts = new Value(double.NaN);
            DL.GetData(new List<TimePeriod> { new TimePeriod(0.5, 5.5) }, out List<double> Counts, out List<double> CPS, out List<double> Times);
            Assert.Equal(new List<double> { 100, 900, 400, 100 }, Counts);
            Assert.Equal(Counts, CPS);
            Assert.Equal(new List<double> { 1, 3, 4, 5 }, Times);
        }

        [Fact]
        public void FilteringOutReadingsRenewsTheListsCaches()
        {
            DataList DL = MakeList();
            Assert.Equal(13, DL.DataCounts.Count);
            Assert.Equal(900, DL.GetMaxMinStats().MaxCounts);
            DL.FilterDataPoints(FilterOn.Counts, new FilterParams(0, 200, FilterType.HighPass), true, null, out DataList Removed);
            Assert.Equal(3, Removed.Count);
            Assert.Equal(10, DL.DataCounts.Count);
            Assert.Equal(10, DL.DataTimepoints.Count);
            Assert.Equal(100, DL.GetMaxMinStats().MaxCounts);
        }

        [Fact]
        public void FlatRowsShowEachReadingsTime()
        {
            DataSet DS = new DataSet();
            DS.Masses.Add(MakeList());
            FlatDataRow Row = DS.Collapse(0.5, 3.5).Find(R => R.ProjectSweepNumber == 2);
            Assert.Equal("400", Row.AspectGetCounts(0));
            Assert.Equal("2", Row.AspectGetTimePoint(0));
        }

        private static NormDataPoint Point(long Sweep, double RawA, double B)
        {
            NormDataPointTerm A = new NormDataPointTerm(1, 1) { Raw_CPS = RawA };
            // Interference of 0.1 x 1000 cps = 100 cps on mass A.
            A.InterferenceCorrections[0] = new NormDataPointIntCorr(1, 0.1, 1000, 0);
            NormDataPoint P = new NormDataPoint(Sweep, Sweep, Sweep, A, new NormDataPointTerm(1, 0) { Raw_CPS = B });
            // As a down-hole model of factor 2 leaves the point.
            P.RatioCPS /= 2;
            P.DownHoleCorrection = 2;
            return P;
        }

        [Fact]
        public void NormalisedStatsSeparateObservedRobustAndUndefinedUncertainty()
        {
            Isotope MassA = null, MassB = null;
            // Net A 1000, 1100, 900, 1000 over B 10000 (the last B is zero, an invalid ratio).
            List<NormDataPoint> Points = new List<NormDataPoint> { Point(1, 1100, 10000), Point(2, 1200, 10000), Point(3, 1000, 10000), Point(4, 1100, 0) };
            // Fixed 3% and 4% per term: 5% per ratio.
            NormDataPointUncertaintyType Fixed = new NormDataPointUncertaintyType(DataPointUncertaintyType.Fixed, DataPointUncertaintyType.Fixed) { FixedUncertaintyMassA = 0.03, FixedUncertaintyMassB = 0.04 };
            TimePeriod TP = new TimePeriod(0, 5);

            var Stats = new NormalisedDataStatsSummary(MassA, MassB, TP, Points, 1, 1, Fixed);
            Assert.Equal(4, Stats.N);
            Assert.True(Stats.AnyInvalidRatios);
            Assert.True(Stats.StatsB.AnyZeroNumbers);
            Assert.Equal(0.05, Stats.MeanOfRatios, Tol);
            Assert.Equal(2, Stats.AverageCorrection, Tol);
            // Mean A 1000 over mean B 7500, divided by the mean down-hole factor 2.
            Assert.Equal(1000.0 / 7500 / 2, Stats.RatioOfMeans, Tol);
            // 400 cps of interference in 4000 cps of net A.
            Assert.Equal(new double[] { 0.1 }, Stats.MassA_InterferenceInfluenceFactors);
            Assert.Empty(Stats.MassB_InterferenceInfluenceFactors);

            // Ratios 0.05, 0.055, 0.045: SD 0.005 is 10% of the mean; the theoretical SD is
            // 5% x sqrt(mean of squared ratios) / mean ratio.
            double Theoretical = 5 * Math.Sqrt((0.0025 + 0.003025 + 0.002025) / 3) / 0.05;
            Assert.Equal(10, Stats.SignalUncertaintyStdDev.SymmetricError, Tol);
            Assert.Equal(10 / Math.Sqrt(3), Stats.SignalUncertaintyStdErr.SymmetricError, Tol);
            Assert.Equal(Theoretical, Stats.SignalUncertainty_TheoreticalStdDev.SymmetricError, Tol);
            Assert.True(Stats.SignalUncertaintyStdErr.SearchErrorTreeForString("observed"));
            // With the invalid ratio the ratio of means is used, here with the observed SD.
            Value Ratio = Stats.GetRatioWithObservedUncertainty(LADRlib.Calibration.CurveFitStyle.MeanRatio, LADRlib.Misc.VarianceType.StandardDeviation);
            Assert.Equal(Stats.RatioOfMeans, Ratio.Number);
            Assert.Equal(Stats.RatioOfMeans * 0.1, Ratio.GetAbsoluteError().SymmetricError, Tol);

            // Three times the theoretical spread exceeds the observed one: robust.
            var Robust = new NormalisedDataStatsSummary(MassA, MassB, TP, Points, 1, 3, Fixed);
            Assert.Equal(3 * Theoretical / Math.Sqrt(3), Robust.SignalUncertaintyStdErr.SymmetricError, Tol);
            Assert.True(Robust.SignalUncertaintyStdErr.SearchErrorTreeForString("robust"));

            // One ratio has no scatter: the theoretical 5% stands.
            var Single = new NormalisedDataStatsSummary(MassA, MassB, TP, Points.GetRange(0, 1), 1, 1, Fixed);
            Assert.Equal(5, Single.SignalUncertaintyStdErr.SymmetricError, Tol);
            Assert.True(Single.SignalUncertaintyStdErr.SearchErrorTreeForString("theoretical"));

            // An empty period: undefined uncertainty (left out by the calibration) and ratio 0.
            var Empty = new NormalisedDataStatsSummary(MassA, MassB, TP, new List<NormDataPoint>(), 1, 1, Fixed);
            Assert.False(Empty.SignalUncertaintyStdErr.IsValid());
            Assert.True(Empty.SignalUncertaintyStdErr.SearchErrorTreeForString("undefined"));
            Assert.Equal(0, Empty.GetRatioWithObservedUncertainty(LADRlib.Calibration.CurveFitStyle.RatioOfMeans, LADRlib.Misc.VarianceType.StandardError).Number);
        }
    }
}
