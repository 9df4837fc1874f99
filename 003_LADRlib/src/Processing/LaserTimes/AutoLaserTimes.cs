using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.ActionLog;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Util;

namespace LADRlib.Processing.LaserTimes
{
    /// <summary>
    /// Finds the laser times of every log book sample from its data, with the "LaserTimes.001."
    /// options. Each sample is taken to start with gas blank before the ablation; the aerosol
    /// arrival is where the summed signal rises from the gas blank, and the stable signal where
    /// it reaches the ablation signal (or a fixed rise time after the arrival).
    /// </summary>
    public static class AutoLaserTimes
    {
        private const string NomenclatureDescriptor = "LaserTimes.001.";

        /// <summary>
        /// Replaces the project's laser times with those found. Samples where no rise is found
        /// get none, and the action log says how many.
        /// </summary>
        public static void FindLaserTimesAutomatically(Project CurrentProject)
        {
            ModularOptions Options = CurrentProject.Options;
            string Method = Options.GetOption(NomenclatureDescriptor + "DetectionMethod").StringValue;
            int SkipAtStart = Options.GetOption(NomenclatureDescriptor + "SkipSweepsAtStart").IntegerValue;
            int SkipAtEnd = Options.GetOption(NomenclatureDescriptor + "SkipSweepsAtEnd").IntegerValue;
            double ChangeFactor = Options.GetOption(NomenclatureDescriptor + "SumSignalFilter_SignalChangeFactor").DoubleValue;
            bool UseFixedRiseTime = Options.GetOption(NomenclatureDescriptor + "UseFixedRiseTime").BooleanValue;
            double FixedRiseTime = Options.GetOption(NomenclatureDescriptor + "FixedRiseTime").DoubleValue;

            ProjectLaserTimes Found = new ProjectLaserTimes();
            int Missed = 0;
            TaskControl.Message = "finding laser times";
            TaskControl.StartTrackingProgress(CurrentProject.LogBookLedger.Log.Count);
            foreach (LogBookEntry Sample in CurrentProject.LogBookLedger.Log)
            {
                TaskControl.IncrementProgress();
                if (TaskControl.Abort) break;
                List<double> Times, Signal;
                GetSummedSignal(CurrentProject, Sample.SampleSpan, ChangeFactor, out Times, out Signal);
                int Keep = Times.Count - SkipAtStart - SkipAtEnd;
                int Arrival = -1, Stable = -1;
                if (Keep >= 3)
                {
                    Times = Times.GetRange(SkipAtStart, Keep);
                    // Log counts, so that the gas blank and the ablation signal, orders of
                    // magnitude apart, both count.
                    List<double> Levels = Signal.GetRange(SkipAtStart, Keep).Select(S => Math.Log10(Math.Max(S, 0) + 1)).ToList();
                    switch (Method)
                    {
                        case "SimpleSumThreshold": FindBySimpleThreshold(Levels, out Arrival, out Stable); break;
                        case "PeakGasBlankRatio": FindByPeakGasBlankRatio(Levels, out Arrival, out Stable); break;
                        default: FindByHistogram(Levels, Options, out Arrival, out Stable); break;
                    }
                }
                if (Arrival < 0 || (!UseFixedRiseTime && Stable < 0))
                {
                    Missed++;
                    continue;
                }
                Found.AerosolArrivalTimes.Add(Times[Arrival]);
                Found.StableSignalTimes.Add(UseFixedRiseTime ? Times[Arrival] + FixedRiseTime : Times[Stable]);
            }
            TaskControl.StopTrackingProgress();
            if (TaskControl.Abort)
            {
                CurrentProject.AddToActionLog(ErrorLevel.Lv0_Info, "Finding laser times was aborted; the laser times are unchanged.");
                return;
            }

            CurrentProject.LaserTimes.Clear();
            CurrentProject.LaserTimes.AerosolArrivalTimes.AddRange(Found.AerosolArrivalTimes.OrderBy(T => T));
            CurrentProject.LaserTimes.StableSignalTimes.AddRange(Found.StableSignalTimes.OrderBy(T => T));
            CurrentProject.LaserTimes.AutomaticallyDetermined = true;
            if (Missed > 0)
            {
                CurrentProject.AddToActionLog(ErrorLevel.Lv1_Warning, "No laser time was found for " + Missed + " of " + CurrentProject.LogBookLedger.Log.Count + " samples.");
            }
        }

        /// <summary>
        /// The counts of the masses that change over the sample, summed per sweep in time order.
        /// A mass changes when the spread of its counts is more than ChangeFactor times the
        /// counting (Poisson) spread of their mean; a sample where none does (no ablation) gives
        /// no sweeps.
        /// </summary>
        private static void GetSummedSignal(Project CurrentProject, TimePeriod Span, double ChangeFactor, out List<double> Times, out List<double> Signal)
        {
            List<List<DataPoint>> Masses = CurrentProject.ProjectData.Masses.Select(DL => DL.GetData(Span.StartTime, Span.EndTime)).Where(P =>
            {
                double Mean = ValueStats.Mean(P);
                return P.Count > 1 && Mean > 0 && ValueStats.StandardDeviation(P) > ChangeFactor * Math.Sqrt(Mean);
            }).ToList();

            SortedDictionary<long, double[]> Sweeps = new SortedDictionary<long, double[]>();
            foreach (DataPoint P in Masses.SelectMany(M => M))
            {
                double[] Sum;
                if (!Sweeps.TryGetValue(P.ProjectSweepNumber, out Sum))
                {
                    // Counts, time points, number of points.
                    Sum = new double[3];
                    Sweeps[P.ProjectSweepNumber] = Sum;
                }
                Sum[0] += P.Counts.Number;
                Sum[1] += P.TimePoint;
                Sum[2] += 1;
            }
            Times = Sweeps.Values.Select(S => S[1] / S[2]).ToList();
            Signal = Sweeps.Values.Select(S => S[0]).ToList();
        }

        /// <summary>
        /// The arrival is the first sweep above the level halfway between the lowest and highest.
        /// </summary>
        private static void FindBySimpleThreshold(List<double> Levels, out int Arrival, out int Stable)
        {
            double Threshold = (Levels.Min() + Levels.Max()) / 2;
            Arrival = Levels.FindIndex(L => L > Threshold);
            Stable = FindStable(Levels, Arrival);
        }

        /// <summary>
        /// The arrival is the sweep that splits the sample where the mean after it is the most
        /// above the mean of the gas blank before it.
        /// </summary>
        private static void FindByPeakGasBlankRatio(List<double> Levels, out int Arrival, out int Stable)
        {
            Arrival = -1;
            double Peak = 0;
            double Before = Levels[0];
            double After = Levels.Sum() - Levels[0];
            for (int i = 1; i < Levels.Count; i++)
            {
                double Difference = After / (Levels.Count - i) - Before / i;
                if (Difference > Peak)
                {
                    Peak = Difference;
                    Arrival = i;
                }
                Before += Levels[i];
                After -= Levels[i];
            }
            Stable = FindStable(Levels, Arrival);
        }

        /// <summary>
        /// The levels are binned; sparse bins at either end are trimmed (MinimumBinThreshold), and
        /// the gas blank is the run of well filled bins from the bottom up to the "saddle" of
        /// sparse bins the rise makes (MinimumSaddleThreshold). The arrival is the first sweep
        /// above the gas blank, the stable signal the first sweep that reaches the filled bins
        /// above the saddle. When nothing above the saddle is filled enough, as when the gas
        /// blank holds most of the sweeps, the saddle threshold is scaled by
        /// MinimumSaddleThresholdThreshold and the search is made again.
        /// </summary>
        private static void FindByHistogram(List<double> Levels, ModularOptions Options, out int Arrival, out int Stable)
        {
            Arrival = -1;
            Stable = -1;
            int n = Levels.Count;
            int NumBins = Options.GetOption(NomenclatureDescriptor + "SignalHistogramNumBins").IntegerValue;
            if (NumBins <= 0)
            {
                NumBins = Math.Max(Options.GetOption(NomenclatureDescriptor + "AutoSignalHistogramNumBinsMinLimit").IntegerValue,
                    (int)Math.Round(n / Options.GetOption(NomenclatureDescriptor + "AutoSignalHistogramNumBinsFactor").DoubleValue));
            }
            double Min = Levels.Min();
            double Width = (Levels.Max() - Min) / NumBins;
            if (Width <= 0) return;
            int[] Counts = new int[NumBins];
            foreach (double L in Levels)
            {
                Counts[Math.Min(NumBins - 1, (int)((L - Min) / Width))]++;
            }

            double Trim = Options.GetOption(NomenclatureDescriptor + "MinimumBinThreshold").DoubleValue * n;
            int Low = 0, High = NumBins - 1;
            while (Low < High && Counts[Low] < Trim) Low++;
            while (High > Low && Counts[High] < Trim) High--;

            double Saddle = Options.GetOption(NomenclatureDescriptor + "MinimumSaddleThreshold").DoubleValue * n;
            for (int Attempt = 0; Attempt < 2; Attempt++)
            {
                int SaddleStart = Low;
                while (SaddleStart <= High && Counts[SaddleStart] >= Saddle) SaddleStart++;
                int SignalStart = SaddleStart;
                while (SignalStart <= High && Counts[SignalStart] < Saddle) SignalStart++;
                if (SaddleStart > Low && SignalStart <= High)
                {
                    double GasBlankTop = Min + SaddleStart * Width;
                    double SignalBottom = Min + SignalStart * Width;
                    Arrival = Levels.FindIndex(L => L >= GasBlankTop);
                    Stable = Levels.FindIndex(Arrival, L => L >= SignalBottom);
                    return;
                }
                Saddle *= Options.GetOption(NomenclatureDescriptor + "MinimumSaddleThresholdThreshold").DoubleValue;
            }
        }

        /// <summary>
        /// The first sweep from the arrival on that reaches the median of the sweeps after it.
        /// </summary>
        private static int FindStable(List<double> Levels, int Arrival)
        {
            if (Arrival < 0) return -1;
            double Plateau = ValueStats.Median(Levels.Skip(Arrival));
            return Levels.FindIndex(Arrival, L => L >= Plateau);
        }
    }
}
