using System;
using System.Collections.Generic;
using System.IO;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Analysis.RadiogenicDating;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.DownHoleFract;
using LADRlib.SRM;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The Compute path (Project.ComputeQuantAnalyses) on a hand-made project: a gas blank, a
    /// reference material and an unknown, with Ca43 as internal standard.
    /// </summary>
    public class QuantComputeTests
    {
        private readonly Isotope Ca43, Sr88, Ba137;

        public QuantComputeTests()
        {
            // The element data (datafiles/) is found relative to the program's folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Ca43 = new Isotope(ElementSymbol.Ca, 43);
            Sr88 = new Isotope(ElementSymbol.Sr, 88);
            Ba137 = new Isotope(ElementSymbol.Ba, 137);
        }

        /// <summary>
        /// One sweep every 0.5 s for 80 s, dwell 0.1 s. The gas blank (Ca43 200, Sr88 50, Ba137 20
        /// cps, alternating ±10 %) runs throughout; the standard ablates from 20 to 35 s and the
        /// unknown from 60 to 75 s, adding constant net count rates.
        /// </summary>
        private void AddData(Project Pr)
        {
            Isotope[] Masses = { Ca43, Sr88, Ba137 };
            double[] Blank = { 200, 50, 20 };
            double[] Standard = { 100000, 250000, 10000 };
            double[] Unknown = { 40000, 30000, 2000 };
            Pr.ProjectData.LoadingData = true;
            for (int k = 0; k < 160; k++)
            {
                double t = 0.25 + 0.5 * k;
                for (int m = 0; m < Masses.Length; m++)
                {
                    double Cps = Blank[m] * (k % 2 == 0 ? 1.1 : 0.9);
                    if (t > 20 && t < 35) Cps += Standard[m];
                    if (t > 60 && t < 75) Cps += Unknown[m];
                    DataPoint Point = new DataPoint(t, Cps * 0.1);
                    Point.DwellTime = 0.1;
                    Point.SweepNumber = k + 1;
                    Point.ProjectSweepNumber = k + 1;
                    Pr.ProjectData.Add(Masses[m], Point);
                }
            }
            Pr.ProjectData.LoadingData = false;
        }

        /// <summary>
        /// The standard STD1 (Ca 12 wt%, Sr 500 ppm, Ba 200 ppm) from 0 to 40 s and the unknown
        /// (Ca 5 wt%) from 40 to 80 s; gas blank periods 1-14 s and 41-54 s, the standard integrated
        /// over 21-34 s and the unknown over 61-74 s. Every mass is quantified against Ca43 with
        /// STD1, by the given calculation type.
        /// </summary>
        private Project MakeProject(QuantCalcType CalcType, Action<QuantSetup> EditSetup, out QuantSetup QS, out AnalysisLogEntry Analysis)
        {
            Profile P = ProfileManager.New();
            P.Options.GetOption("Profile.Quant.DefaultGasBlankModels.CurveFit").Set("Constant");
            Project Pr = ProjectManager.New(P);
            AddData(Pr);

            SRM Std = new SRM();
            Std.UniqueName = "STD1";
            Std.Compositions.Add(new Composition(ElementSymbol.Ca, 120000, 0));
            Std.Compositions.Add(new Composition(ElementSymbol.Sr, 500, 0));
            Std.Compositions.Add(new Composition(ElementSymbol.Ba, 200, 0));
            Pr.StandardReferenceMaterials.LazyAdd(Std);

            LogBookEntry StdEntry = new LogBookEntry();
            StdEntry.LogBookEntryType.SetType(SampleType.CalibrationStandard);
            StdEntry.SRMName = "STD1";
            StdEntry.SampleSpan = new TimePeriod(0, 40);
            LogBookEntry Sample = new LogBookEntry();
            Sample.LogBookEntryType.SetType(SampleType.Unknown);
            Sample.SampleEntryName = "Sample";
            Sample.SampleSpan = new TimePeriod(40, 80);
            Sample.Compositions.Add(new Composition(ElementSymbol.Ca, 50000, 0));
            Pr.LogBookLedger.Log.Add(StdEntry);
            Pr.LogBookLedger.Log.Add(Sample);
            Pr.LogBookLedger.ClearCaches();

            Pr.Backgrounds.AddWorkingTimePeriod(new TimePeriod(1, 14));
            Pr.Backgrounds.AddWorkingTimePeriod(new TimePeriod(41, 54));
            Pr.SetDefaultBackgrounds();

            QS = Pr.NewQS(P);
            QS.QuantCalculationType = CalcType;
            foreach (QuantSetupUnit Unit in QS.QuantSetups)
            {
                Assert.Equal(Ca43, Unit.InternalStandard);
                Unit.StandardReferenceMaterials.Add("STD1");
            }
            EditSetup?.Invoke(QS);

            Assert.True(Pr.Calibrations.AddWorkingTimePeriod(new TimePeriod(21, 34), "STD1"));
            Assert.True(Pr.CreateAutoCalibrations(null, out string CalError), CalError);

            Assert.True(Pr.ANLYS_CreateNewAnalysisLogEntry(new TimePeriod(61, 74), out Analysis, true));
            Assert.Equal(QS.UniqueName, Analysis.QuantSetupName);

            Assert.True(Pr.ComputeQuantAnalyses(new List<SampleType> { SampleType.Unknown }, out string Error), Error);
            return Pr;
        }

        [Fact]
        public void ConcentrationsFollowTheLongerichFormula()
        {
            Project Pr = MakeProject(QuantCalcType.IS, null, out QuantSetup QS, out AnalysisLogEntry Analysis);

            // C = C_IS,sam * (A/IS)_sam / ((A/IS)_std * C_IS,std / C_A,std), in wt%:
            // Sr: 5 * (30000/40000) / (2.5 * 12/0.05) = 0.00625; Ba: 5 * 0.05 / (0.1 * 12/0.02) = 0.0041667.
            QuantResultObject Sr = Pr.QuantResults.GetResult(Analysis, QS, new MassRatioResultKey(Sr88));
            QuantResultObject Ba = Pr.QuantResults.GetResult(Analysis, QS, new MassRatioResultKey(Ba137));
            QuantResultObject Ca = Pr.QuantResults.GetResult(Analysis, QS, new MassRatioResultKey(Ca43));
            Assert.False(Sr.ContainsError(), Sr.GetErrorMessage());
            Assert.Equal(0.00625, Sr.Concentration, 6);
            Assert.Equal(0.25 / 60, Ba.Concentration, 6);
            Assert.Equal(5, Ca.Concentration, 6);
            Assert.False(Sr.IsBelowDetection());
        }

        [Fact]
        public void NormalisedSetupBringsTheOxideTotalTo100()
        {
            // Ca is reported as CaO (one O per Ca). Against an internal standard of 1, the unknown
            // gives Ca 1, Sr 0.00125 and Ba 0.00083333, plus O = 1 * M(O)/M(Ca) by stoichiometry;
            // everything is then scaled so that this total is 100 wt%.
            ChemicalFormula Oxygen = new ChemicalFormula(ElementSymbol.O);
            Project Pr = MakeProject(QuantCalcType.NORM_IS, Q =>
            {
                Q.GetQuantSetupUnit(Ca43).StoichiometryCompound = Oxygen;
                Q.GetQuantSetupUnit(Ca43).StoichiometryRatio = 1;
            }, out QuantSetup QS, out AnalysisLogEntry Analysis);

            double O = (double)Oxygen.ExactMass / IsotopeHelper.GetMolarMass(ElementSymbol.Ca);
            double Factor = 100 / (1 + 0.00125 + 0.05 / 60 + O);
            QuantResultObjectRow Row = Pr.QuantResults.GetResultRow(Analysis, QS);
            Assert.Empty(Row.GetAllTopLevelErrors());
            Assert.Equal(Factor, Row.GetResult(new MassRatioResultKey(Ca43)).Concentration, 6);
            Assert.Equal(0.00125 * Factor, Row.GetResult(new MassRatioResultKey(Sr88)).Concentration, 6);
            Assert.Equal(O * Factor, Row.StoichCompoundTotals_WtPc[Oxygen], 6);
            Assert.Equal(100, Row.CompoundTotal_WtPc, 6);
            Assert.Equal(100 - O * Factor, Row.ElementalTotal_WtPc, 6);
        }

        [Fact]
        public void DefaultCalibrationsFindTheStandardWhenItIsNotTheFirstLogBookEntry()
        {
            Project Pr = MakeProject(QuantCalcType.IS, null, out QuantSetup QS, out AnalysisLogEntry Analysis);

            // An unknown from 0 to 15 s ahead of the standard (now 15 to 40 s) makes the standard the
            // second log book entry, in time order; its period is still the first calibration period.
            LogBookEntry First = new LogBookEntry();
            First.LogBookEntryType.SetType(SampleType.Unknown);
            First.SampleSpan = new TimePeriod(0, 15);
            Pr.LogBookLedger.Log[0].SampleSpan = new TimePeriod(15, 40);
            Pr.LogBookLedger.Log.Insert(0, First);
            Pr.LogBookLedger.ClearCaches();

            Assert.True(Pr.CreateAutoCalibrations(null, out string Error), Error);
            Assert.Equal(3, Pr.Calibrations.CalibrationList.Count);
        }

        [Fact]
        public void QuantifiedRatioTakesTheDownHoleModelOfTheSampleSpotSize()
        {
            Project Pr = MakeProject(QuantCalcType.IS, null, out QuantSetup QS, out AnalysisLogEntry Analysis);

            // Sr88/Ca43 quantified as a ratio with down-hole correction, models grouped by spot size.
            // The unknown (laser at 60 s) is ablated at 50 µm; the first model stored is for 100 µm
            // and valid 0-5 s after the laser, the one for 50 µm 1-10 s.
            QS.EnableQuantRatios = true;
            QS.RatiosToQuantify.ApplyDownHoleCorrections = true;
            QS.RatiosToQuantify.LaserParamsMask.CompareSpotSize = true;
            QS.RatiosToQuantify.Ratios.Add(new QuantifiedRatio { MassRatio = new IsotopeRatio(Sr88, Ca43) });
            LogBookEntry Sample = Pr.LogBookLedger.Log[1];
            Sample.LaserParameters.SpotSize = 50;
            Pr.LaserTimes.AerosolArrivalTimes.Add(60);
            foreach (double Spot in new double[] { 100, 50 })
            {
                DownHoleFractModel Model = new DownHoleFractModel(FractCorrModel.MiddleNormPoly3, Sr88, Ca43, "STD1", QS.UniqueName, QuantificationPurpose.QuantifiedRatios, new LaserParams { SpotSize = Spot });
                Model.CalibrationSamples.Add(new DownHoleFractSample { SourceTimeperiod = Spot == 50 ? new TimePeriod(21, 30) : new TimePeriod(20, 25), TimeOffset = 20 });
                Pr.DownHoleFractModels.Models.Add(Model);
            }

            TimePeriod Valid = Pr.GetModelValidityPeriodRelativeToLaserTime(Sample, QS.UniqueName, Sr88, Ca43, QuantificationPurpose.QuantifiedRatios);
            Assert.Equal(61, Valid.StartTime, 6);
            Assert.Equal(70, Valid.EndTime, 6);
        }

        [Fact]
        public void RawCleanUpLeavesASpanOfTwoSweepsAsItIs()
        {
            Project Pr = ProjectManager.New(ProfileManager.New());
            AddData(Pr);

            // 21-22 s holds the two sweeps at 21.25 and 21.75 s, too few for the version 2 clean-up.
            DataList Span = Pr.ProjectData.GetMassDataList(Sr88).ExtractMassDataList(21, 22, null);
            Assert.Equal(2, Span.Count);
            double First = Span.MassData[0].Counts.Number;
            Pr.CleanUpRawData(Span, CleanUpSignalOptionFactory.NewRawVersion2(3, 1.0, 1.5, null));
            Assert.Equal(First, Span.MassData[0].Counts.Number);
        }

        [Fact]
        public void PbPbAgeIsTheSameWhicheverWayUpTheRatioIs()
        {
            // 207Pb/206Pb at 1000 Ma is about 0.0725, so 206Pb/207Pb is about 13.8; both give 1000 Ma.
            Isotope Pb206 = new Isotope(ElementSymbol.Pb, 206), Pb207 = new Isotope(ElementSymbol.Pb, 207);
            RadiogenicDecayReaction PbPb = KnownRadiogenicDecays.GetPb207Pb206();
            double Ratio = PbPb.ComputeRatioParentDaughter(Pb207, Pb206, 1000);
            Assert.Equal(1000, PbPb.ComputeAgeParentDaughter(Pb207, Pb206, Ratio), 3);
            Assert.Equal(1000, PbPb.ComputeAgeParentDaughter(Pb206, Pb207, 1 / Ratio), 3);
        }

        [Fact]
        public void SeparateCalibrationsOfTwoStandardGroupsReachTheProjectEnd()
        {
            Project Pr = MakeProject(QuantCalcType.IS, null, out QuantSetup QS, out AnalysisLogEntry Analysis);

            // The standard integrated as two groups, 21-26 s and 29-34 s, with nothing measured
            // after them: the linear pair is extrapolated to the end, where the unknown lies.
            Pr.ANLYS_RemoveAnalysisLogEntry(Analysis);
            Pr.Calibrations.UpdateWorkingTimePeriod(Pr.Calibrations.WorkingTimeSpans[0], new TimePeriod(21, 26));
            Assert.True(Pr.Calibrations.AddWorkingTimePeriod(new TimePeriod(29, 34), "STD1"));
            Assert.True(Pr.CreateSeparateCalibrationCurves_Traces(QS, Sr88, new LaserParams(), true, out string Error), Error);

            Assert.Contains(Pr.Calibrations.CalibrationList, C => C.Mass.Equals(Sr88) && C.TimeValidity.ValidForTimePoint(70));
        }
    }
}
