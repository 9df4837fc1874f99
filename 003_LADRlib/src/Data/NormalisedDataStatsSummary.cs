using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.MathLib;

namespace LADRlib.Data
{
    /// <summary>
    /// Statistics of the normalised ratios of mass A over mass B in a time period: the means of
    /// the blank-subtracted, interference-corrected terms (CPS), the mean of the ratios, the ratio
    /// of the means and the signal uncertainties. All uncertainties are relative, in percent.
    /// </summary>
    [Serializable]
    public class NormalisedDataStatsSummary
    {
        public TimePeriod SourceTP;

        /// <summary>
        /// Number of normalised points, valid ratios or not.
        /// </summary>
        public int N;
        public StatsSummary Stats_Time = new StatsSummary();
        public StatsSummary StatsA = new StatsSummary();
        public StatsSummary StatsB = new StatsSummary();

        /// <summary>
        /// Means over the points of each mass's measured signal, its gas blank and the
        /// blank-subtracted, interference-corrected (full) term.
        /// </summary>
        public double Mean_MassA_Signal_CPS = double.NaN;
        public double Mean_MassA_BG_CPS = double.NaN;
        public double Mean_MassA_FullTerm_CPS = double.NaN;
        public double Mean_MassA_FullTerm_Counts = double.NaN;
        public double Mean_MassB_Signal_CPS = double.NaN;
        public double Mean_MassB_BG_CPS = double.NaN;
        public double Mean_MassB_FullTerm_CPS = double.NaN;

        /// <summary>
        /// Mean of the valid ratios as corrected (RatioCPS).
        /// </summary>
        public double MeanOfRatios = double.NaN;

        /// <summary>
        /// Mean of A over mean of B, with the corrections the ratios carry: divided by the mean
        /// down-hole factor and multiplied by the mean of any further correction of the ratios.
        /// </summary>
        public double RatioOfMeans = double.NaN;

        /// <summary>
        /// Mean down-hole correction factor of the points.
        /// </summary>
        public double AverageCorrection = double.NaN;

        /// <summary>
        /// True when any point has no valid ratio (e.g. a zero denominator).
        /// </summary>
        public bool AnyInvalidRatios;

        public Error SignalUncertainty_ObservedStdDev = UncertaintyError(double.NaN, ErrorCalculation.StandardDeviation, "Standard deviation undefined (no data)");
        public Error SignalUncertainty_ObservedStdErr = UncertaintyError(double.NaN, ErrorCalculation.StandardError, "Standard error undefined (no data)");
        public Error SignalUncertainty_TheoreticalStdDev = UncertaintyError(double.NaN, ErrorCalculation.StandardDeviation, "Standard deviation undefined (no data)");
        public Error SignalUncertainty_TheoreticalStdErr = UncertaintyError(double.NaN, ErrorCalculation.StandardError, "Standard error undefined (no data)");

        /// <summary>
        /// The signal uncertainty in use: the observed one, raised to the multiplied theoretical
        /// one ("robust") when the ratios scatter less than that; the theoretical one when there
        /// are too few ratios to observe a scatter; otherwise undefined (NaN).
        /// </summary>
        public Error SignalUncertaintyStdDev = UncertaintyError(double.NaN, ErrorCalculation.StandardDeviation, "Standard deviation undefined (no data)");
        public Error SignalUncertaintyStdErr = UncertaintyError(double.NaN, ErrorCalculation.StandardError, "Standard error undefined (no data)");

        /// <summary>
        /// For each interference correction of a term (in the order of its corrections), the
        /// summed correction over the summed net term: the share of the net signal that the
        /// correction makes up, used to scale the correction's own uncertainty.
        /// </summary>
        public double[] MassA_InterferenceInfluenceFactors = new double[0];
        public double[] MassB_InterferenceInfluenceFactors = new double[0];

        public NormalisedDataStatsSummary() { }

        /// <summary>
        /// MinSystemNoise (percent) is the floor of the counting uncertainty of each term.
        /// RatioErrorMultiplier scales the theoretical uncertainty where it serves as the lower
        /// limit of the observed one (1 leaves it as it is).
        /// </summary>
        public NormalisedDataStatsSummary(Isotope MassA, Isotope MassB, TimePeriod Span, List<NormDataPoint> Points, double MinSystemNoise, double RatioErrorMultiplier, NormDataPointUncertaintyType UncertaintyType)
        {
            SourceTP = Span;
            N = Points.Count;

            List<double> TermsA = new List<double>(N);
            List<double> TermsB = new List<double>(N);
            List<double> Times = new List<double>(N);
            List<double> Corrections = new List<double>(N);
            List<double> FurtherCorrections = new List<double>(N);
            List<double> Ratios = new List<double>(N);
            List<double> TheoreticalVariances = new List<double>(N);
            foreach (NormDataPoint P in Points)
            {
                double A = P.TermA.GetFullTerm();
                double B = P.TermB.GetFullTerm();
                TermsA.Add(A);
                TermsB.Add(B);
                Times.Add(P.TimePoint);
                Corrections.Add(P.DownHoleCorrection);
                if (!P.IsValid())
                {
                    AnyInvalidRatios = true;
                    continue;
                }
                Ratios.Add(P.RatioCPS);
                // Whatever changed the ratio beyond A/B and the down-hole factor (1 when nothing
                // did); a zero A gives NaN here, which the mean leaves out.
                FurtherCorrections.Add(P.RatioCPS / (A / B / P.DownHoleCorrection));

                double UncA = TermUncertainty(P.TermA, UncertaintyType.UncTypeMassA, UncertaintyType.FixedUncertaintyMassA, MinSystemNoise);
                double UncB = TermUncertainty(P.TermB, UncertaintyType.UncTypeMassB, UncertaintyType.FixedUncertaintyMassB, MinSystemNoise);
                // Absolute variance of this ratio from the relative uncertainties of its terms.
                TheoreticalVariances.Add(Math.Pow(P.RatioCPS, 2) * (Math.Pow(UncA, 2) + Math.Pow(UncB, 2)) / 10000);
            }

            StatsA = new StatsSummary(TermsA);
            StatsB = new StatsSummary(TermsB);
            Stats_Time = new StatsSummary(Times);
            Mean_MassA_Signal_CPS = ValueStats.Mean(Points.ConvertAll(P => P.TermA.Raw_CPS));
            Mean_MassA_BG_CPS = ValueStats.Mean(Points.ConvertAll(P => P.TermA.Bkg_CPS));
            Mean_MassA_FullTerm_CPS = StatsA.Mean;
            Mean_MassA_FullTerm_Counts = ValueStats.Mean(Points.ConvertAll(P => P.TermA.GetFullTerm() * P.TermA.DwellTime));
            Mean_MassB_Signal_CPS = ValueStats.Mean(Points.ConvertAll(P => P.TermB.Raw_CPS));
            Mean_MassB_BG_CPS = ValueStats.Mean(Points.ConvertAll(P => P.TermB.Bkg_CPS));
            Mean_MassB_FullTerm_CPS = StatsB.Mean;
            AverageCorrection = ValueStats.Mean(Corrections);
            double FurtherCorrection = ValueStats.Mean(FurtherCorrections);
            if (double.IsNaN(FurtherCorrection))
                FurtherCorrection = 1;
            RatioOfMeans = StatsA.Mean / StatsB.Mean / AverageCorrection * FurtherCorrection;

            StatsSummary RatioStats = new StatsSummary(Ratios);
            MeanOfRatios = RatioStats.Mean;
            double ToPercent = 100 / Math.Abs(MeanOfRatios);
            double ObservedStdDev = RatioStats.StandardDeviation * ToPercent;
            double ObservedStdErr = RatioStats.StandardErrorInMean * ToPercent;
            double TheoreticalStdDev = Math.Sqrt(ValueStats.Mean(TheoreticalVariances)) * ToPercent;
            double TheoreticalStdErr = TheoreticalStdDev / Math.Sqrt(RatioStats.N);

            string Of = " of " + MassA?.ToString() + "/" + MassB?.ToString() + " ratios (n = " + RatioStats.N + ")";
            SignalUncertainty_ObservedStdDev = UncertaintyError(ObservedStdDev, ErrorCalculation.StandardDeviation, "Observed standard deviation" + Of);
            SignalUncertainty_ObservedStdErr = UncertaintyError(ObservedStdErr, ErrorCalculation.StandardError, "Observed standard error" + Of);
            SignalUncertainty_TheoreticalStdDev = UncertaintyError(TheoreticalStdDev, ErrorCalculation.StandardDeviation, "Theoretical standard deviation" + Of);
            SignalUncertainty_TheoreticalStdErr = UncertaintyError(TheoreticalStdErr, ErrorCalculation.StandardError, "Theoretical standard error" + Of);
            SignalUncertaintyStdDev = ChooseUncertainty(ObservedStdDev, TheoreticalStdDev, RatioErrorMultiplier, ErrorCalculation.StandardDeviation, "standard deviation" + Of);
            SignalUncertaintyStdErr = ChooseUncertainty(ObservedStdErr, TheoreticalStdErr, RatioErrorMultiplier, ErrorCalculation.StandardError, "standard error" + Of);

            MassA_InterferenceInfluenceFactors = InfluenceFactors(Points, true);
            MassB_InterferenceInfluenceFactors = InfluenceFactors(Points, false);
        }

        /// <summary>
        /// The ratio as the calibration fitting style of the project uses it per period (the
        /// ratio of means for RatioOfMeans, else the mean of ratios), with the signal standard
        /// deviation or standard error as the profile's calibration variance asks. With no data
        /// the ratio is 0.
        /// </summary>
        public Value GetRatioForCalibrations(Profile WorkingProfile, Project WorkingProject)
        {
            var Style = (Calibration.CurveFitStyle)Enum.Parse(typeof(Calibration.CurveFitStyle), WorkingProject.Options.GetOption("Quant.CalibrationFittingStyle").StringValue, true);
            var Variance = (Misc.VarianceType)Enum.Parse(typeof(Misc.VarianceType), WorkingProfile.Options.GetOption("Profile.Quant.DefaultCalibrationModels.Variance").StringValue, true);
            return GetRatio(Style, Variance, SignalUncertaintyStdDev, SignalUncertaintyStdErr);
        }

        /// <summary>
        /// As GetRatioForCalibrations, with the observed scatter of the ratios as the uncertainty.
        /// </summary>
        public Value GetRatioWithObservedUncertainty(Calibration.CurveFitStyle Style, Misc.VarianceType Variance)
        {
            return GetRatio(Style, Variance, SignalUncertainty_ObservedStdDev, SignalUncertainty_ObservedStdErr);
        }

        private Value GetRatio(Calibration.CurveFitStyle Style, Misc.VarianceType Variance, Error StdDev, Error StdErr)
        {
            if (N <= 0)
                return new Value(0);
            // A mean of ratios is only defined when every ratio is; otherwise the means are used,
            // as the calibration fit does.
            double Ratio = (Style == Calibration.CurveFitStyle.RatioOfMeans || AnyInvalidRatios) ? RatioOfMeans : MeanOfRatios;
            return new Value(Ratio, Variance == Misc.VarianceType.StandardDeviation ? StdDev : StdErr);
        }

        private static Error ChooseUncertainty(double Observed, double Theoretical, double Multiplier, ErrorCalculation Calc, string What)
        {
            double Floor = Theoretical * Multiplier;
            if (IsFinite(Observed))
            {
                if (IsFinite(Floor) && Observed < Floor)
                    return UncertaintyError(Floor, Calc, "Robust " + What + " (counting statistics x " + Multiplier.ToString() + ")");
                return UncertaintyError(Observed, Calc, "Observed " + What);
            }
            if (IsFinite(Theoretical))
                return UncertaintyError(Theoretical, Calc, "Theoretical " + What);
            return UncertaintyError(double.NaN, Calc, "Undefined " + What);
        }

        private static Error UncertaintyError(double Percent, ErrorCalculation Calc, string Description)
        {
            return new Error(Percent, ErrorType.RelativePercent, Calc, Description);
        }

        /// <summary>
        /// Relative (percent) counting uncertainty of a term by its mass's uncertainty model;
        /// NaN where the model is unknown.
        /// </summary>
        private static double TermUncertainty(NormDataPointTerm Term, DataPointUncertaintyType Type, double FixedUncertainty, double MinSystemNoise)
        {
            switch (Type)
            {
                case DataPointUncertaintyType.Poisson:
                case DataPointUncertaintyType.NeverSet:
                    return Term.GetTheoreticalUncertainty(MinSystemNoise);
                case DataPointUncertaintyType.Fixed:
                    return FixedUncertainty * 100;
                default:
                    return double.NaN;
            }
        }

        private static double[] InfluenceFactors(List<NormDataPoint> Points, bool MassA)
        {
            if (Points.Count == 0)
                return new double[0];
            NormDataPointIntCorr[] FirstCorrections = (MassA ? Points[0].TermA : Points[0].TermB).InterferenceCorrections;
            double[] Sums = new double[FirstCorrections == null ? 0 : FirstCorrections.Length];
            double NetSum = 0;
            foreach (NormDataPoint P in Points)
            {
                NormDataPointTerm Term = MassA ? P.TermA : P.TermB;
                NetSum += Term.GetFullTerm();
                for (int i = 0; i < Sums.Length; i++)
                    Sums[i] += Term.InterferenceCorrections[i].GetInterferenceCorrection();
            }
            double[] Factors = new double[Sums.Length];
            for (int i = 0; i < Sums.Length; i++)
                Factors[i] = Sums[i] == 0 ? 0 : Math.Abs(Sums[i] / NetSum);
            return Factors;
        }

        private static bool IsFinite(double x)
        {
            return !double.IsNaN(x) && !double.IsInfinity(x);
        }
    }
}
