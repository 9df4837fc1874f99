/*
 * Models a ratio data point built from two signal terms, plus the settings that pick an
 * uncertainty type for each mass. A NormDataPointTerm holds raw and background rates and an
 * optional array of NormDataPointIntCorr entries; its full term is raw minus background minus the
 * summed interference corrections. The NormDataPoint constructor divides TermA's full term by
 * TermB's to set RatioCPS, and the point can combine each term's percentage uncertainty in
 * quadrature. The Clone methods copy each term and its correction array element by element, so a
 * clone holds its own term and correction objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using LADRlib.Chem;
using LADRlib.MathLib;

namespace LADRlib.Data
{
    public class NormDataPointUncertaintyType
    {
        public DataPointUncertaintyType UncTypeMassA;
        public DataPointUncertaintyType UncTypeMassB;
        /// <summary>
        /// Both fixed uncertainties default to 0.01 under every constructor; the constructors set
        /// only the two uncertainty types.
        /// </summary>
        public double FixedUncertaintyMassA = 0.01;
        public double FixedUncertaintyMassB = 0.01;

        public NormDataPointUncertaintyType() { }

        public NormDataPointUncertaintyType(DataPointUncertaintyType UncA, DataPointUncertaintyType UncB)
        {
            UncTypeMassA = UncA;
            UncTypeMassB = UncB;
        }

        public NormDataPointUncertaintyType(DataSet DS, Isotope MassA, Isotope MassB)
        {
            UncTypeMassA = DS.GetMassDataList(MassA).DataUncType;
            UncTypeMassB = DS.GetMassDataList(MassB).DataUncType;
        }

        public NormDataPointUncertaintyType(DataList DLA, DataList DLB)
        {
            UncTypeMassA = DLA.DataUncType;
            UncTypeMassB = DLB.DataUncType;
        }
    }

    public static class NormDataPointCloner
    {
        /// <summary>
        /// Returns null for a null list. Otherwise it clones point by point into a list presized to
        /// the source count.
        /// </summary>
        public static List<NormDataPoint> Clone(List<NormDataPoint> OriginalList)
        {
            if (OriginalList == null)
                return null;

            List<NormDataPoint> cl = new List<NormDataPoint>(OriginalList.Count);

            for (int i = 0; i < OriginalList.Count; i++)
            {
                cl.Add(OriginalList[i].Clone());
            }

            return cl;
        }
    }

    [Serializable]
    public class NormDataPointIntCorr
    {
        public double Int_CPS = 0;
        public double IntBkg_CPS = 0;

        /// <summary>
        /// Counts are derived on each read as rate times IntDwellTime. For example, 200 CPS over
        /// 0.01 s gives 2 counts.
        /// </summary>
        public double Int_Counts { get { return Int_CPS * IntDwellTime; } }
        public double IntBkg_Counts { get { return IntBkg_CPS * IntDwellTime; } }

        public double IntDwellTime = 1;
        public double IntFactor_CPS = 1;

        public NormDataPointIntCorr(double DwellTime, double Factor, double CPS, double Background)
        {
            IntDwellTime = DwellTime;
            IntFactor_CPS = Factor;
            Int_CPS = CPS;
            IntBkg_CPS = Background;
        }

        public NormDataPointIntCorr Clone()
        {
            return new NormDataPointIntCorr(IntDwellTime, IntFactor_CPS, Int_CPS, IntBkg_CPS);
        }

        /// <summary>
        /// Returns zero when the background is negative, the signal is below the background, or the
        /// factor is negative. Otherwise it returns the factor times the background-subtracted
        /// rate; for example, factor 0.5 with 100 CPS and 20 CPS background gives 40.
        /// </summary>
        public double GetInterferenceCorrection()
        {
            if (IntBkg_CPS < 0) return 0;
            if (Int_CPS < IntBkg_CPS) return 0;
            if (IntFactor_CPS < 0) return 0;
            return IntFactor_CPS * (Int_CPS - IntBkg_CPS);
        }

        /// <summary>
        /// Uses the same guards as GetInterferenceCorrection, so this signal part and the
        /// background part are both zero whenever the net correction is zero. Otherwise this part
        /// minus the background part equals the net correction.
        /// </summary>
        public double GetInterferenceCorrectionOnSignal()
        {
            if (IntBkg_CPS < 0) return 0;
            if (Int_CPS < IntBkg_CPS) return 0;
            if (IntFactor_CPS < 0) return 0;
            return IntFactor_CPS * Int_CPS;
        }

        public double GetInterferenceCorrectionOnBackground()
        {
            if (IntBkg_CPS < 0) return 0;
            if (Int_CPS < IntBkg_CPS) return 0;
            if (IntFactor_CPS < 0) return 0;
            return IntFactor_CPS * IntBkg_CPS;
        }
    }

    [Serializable]
    public class NormDataPointTerm
    {
        public double Raw_CPS = 0;

        /// <summary>
        /// Null when no corrections are configured, and each loop over it checks for null first.
        /// Elements start null after SetInterferenceCorrections and are dereferenced by Clone and
        /// the term sums, so they must be filled first.
        /// </summary>
        public NormDataPointIntCorr[] InterferenceCorrections;
        public double Bkg_CPS = 0;

        public double Raw_Counts { get { return Raw_CPS * DwellTime; } }
        public double Bkg_Counts { get { return Bkg_CPS * DwellTime; } }

        /// <summary>
        /// Converts CPS to counts. The default of 1 makes counts equal to CPS.
        /// </summary>
        public double DwellTime = 1;

        public NormDataPointTerm()
        {
        }

        public NormDataPointTerm(double _DwellTime, int NumInterferenceCorrections)
        {
            DwellTime = _DwellTime;
            SetInterferenceCorrections(NumInterferenceCorrections);
        }

        public void SetInterferenceCorrections(int Num)
        {
            // A count of zero or less leaves the array null rather than empty.
            if (Num > 0)
                InterferenceCorrections = new NormDataPointIntCorr[Num];
            else
                InterferenceCorrections = null;
        }

        public NormDataPointTerm Clone()
        {
            NormDataPointTerm n = new NormDataPointTerm();
            n.DwellTime = this.DwellTime;
            n.Raw_CPS = this.Raw_CPS;
            if (this.InterferenceCorrections != null)
            {
                n.InterferenceCorrections = new NormDataPointIntCorr[this.InterferenceCorrections.Length];

                for (int i = 0; i < this.InterferenceCorrections.Length; i++)
                {
                    n.InterferenceCorrections[i] = this.InterferenceCorrections[i].Clone();
                }
            }
            n.Bkg_CPS = this.Bkg_CPS;
            return n;
        }

        /// <summary>
        /// Returns a relative uncertainty in percent. Each count quantity (raw, background, and
        /// each interference signal and background) adds an absolute error of ErrF0 over 100 times
        /// its counts. These errors add linearly, not in quadrature. Any quantity under 0.1 counts
        /// uses the fixed error computed at 0.1 counts instead.
        /// </summary>
        public double GetTheoreticalUncertainty(double MinSystemNoise)
        {
            double Error = 0;
            double Value = 0;
            // Set threshold for using an approximated uncertainty (<0.1 counts) to avoid division by zero issues.
            const double ApproxThreshDouble = 0.1;
            double ApproxError = (UncertaintyModels.ErrF0(ApproxThreshDouble, MinSystemNoise) / 100) * ApproxThreshDouble;

            Value += Raw_Counts;
            if (Raw_Counts < ApproxThreshDouble)
                Error += ApproxError;
            else
                Error += (UncertaintyModels.ErrF0(Raw_Counts, MinSystemNoise) / 100) * Raw_Counts;

            Value -= Bkg_Counts;
            if (Bkg_Counts < ApproxThreshDouble)
                Error += ApproxError;
            else
                Error += (UncertaintyModels.ErrF0(Bkg_Counts, MinSystemNoise) / 100) * Bkg_Counts;

            if (InterferenceCorrections != null)
            {
                for (int i = 0; i < this.InterferenceCorrections.Length; i++)
                {
                    NormDataPointIntCorr IC = InterferenceCorrections[i];
                    double ErrorScaledTo = 0;
                    double ValueScaledTo = 0;

                    ValueScaledTo += IC.Int_Counts;
                    if (IC.Int_Counts < ApproxThreshDouble)
                        ErrorScaledTo += ApproxError;
                    else
                        ErrorScaledTo += (UncertaintyModels.ErrF0(IC.Int_Counts, MinSystemNoise) / 100) * IC.Int_Counts;

                    ValueScaledTo -= IC.IntBkg_Counts;
                    if (IC.IntBkg_Counts < ApproxThreshDouble)
                        ErrorScaledTo += ApproxError;
                    else
                        ErrorScaledTo += (UncertaintyModels.ErrF0(IC.IntBkg_Counts, MinSystemNoise) / 100) * IC.IntBkg_Counts;

                    // Scales interference value and error by the factor and converts them to this
                    // term's dwell time. For example, factor 0.2 with DwellTime 0.01 and
                    // IntDwellTime 0.02 scales both by 0.1. Unlike GetInterferenceCorrection,
                    // nothing is clamped to zero here.
                    ValueScaledTo *= IC.IntFactor_CPS * (DwellTime / IC.IntDwellTime);
                    ErrorScaledTo *= IC.IntFactor_CPS * (DwellTime / IC.IntDwellTime);

                    Value -= ValueScaledTo;
                    Error += ErrorScaledTo;
                }
            }

            // A net value of exactly zero is replaced by 0.1 so the division stays finite. For
            // example, a total error of 0.5 then gives 500 percent.
            if (Value == 0)
                Value = ApproxThreshDouble;

            return Math.Abs(Error / Value) * 100;
        }

        /// <summary>
        /// Works in CPS, so dwell time plays no part. The interference part is the clamped sum from
        /// GetInterferenceTerm.
        /// </summary>
        public double GetFullTerm()
        {
            return GetBackgroundSubTerm() - GetInterferenceTerm();
        }

        public double GetBackgroundSubTerm()
        {
            return Raw_CPS - Bkg_CPS;
        }

        public double GetInterferenceTerm()
        {
            double Int = 0;
            if (InterferenceCorrections != null)
            {
                for (int i = 0; i < InterferenceCorrections.Length; i++)
                {
                    Int += InterferenceCorrections[i].GetInterferenceCorrection();
                }
            }
            return Int;
        }

        public double GetInterferenceTermOnSignal()
        {
            double Int = 0;
            if (InterferenceCorrections != null)
            {
                for (int i = 0; i < InterferenceCorrections.Length; i++)
                {
                    Int += InterferenceCorrections[i].GetInterferenceCorrectionOnSignal();
                }
            }
            return Int;
        }

        public double GetInterferenceTermOnBackground()
        {
            double Int = 0;
            if (InterferenceCorrections != null)
            {
                for (int i = 0; i < InterferenceCorrections.Length; i++)
                {
                    Int += InterferenceCorrections[i].GetInterferenceCorrectionOnBackground();
                }
            }
            return Int;
        }
    }

    [Serializable]
    public class NormDataPoint
    {
        public double TimePoint;
        public long ProjectSweepNumber;
        public long SweepNumber;
        public double RatioCPS;

        public NormDataPointTerm TermA;
        public NormDataPointTerm TermB;
        /// <summary>
        /// Defaults to 1. Clone copies it and ToString writes it, but the constructor's ratio does
        /// not use it.
        /// </summary>
        public double DownHoleCorrection = 1;

        /// <summary>
        /// Combines the two terms' percentage uncertainties in quadrature; for example, 3 and 4
        /// give 5. Both TermA and TermB must be set.
        /// </summary>
        public double GetTheoreticalUncertainty(double MinSystemNoise)
        {
            double UncA = TermA.GetTheoreticalUncertainty(MinSystemNoise);
            double UncB = TermB.GetTheoreticalUncertainty(MinSystemNoise);
            return Math.Sqrt(Math.Pow(UncA, 2) + Math.Pow(UncB, 2));
        }

        public bool IsValid()
        {
            // NaN from a zero denominator, or an infinity, marks the point invalid.
            return (!double.IsNaN(RatioCPS)) & (!double.IsInfinity(RatioCPS));
        }

        public NormDataPoint Clone()
        {
            NormDataPoint n = new NormDataPoint();

            n.RatioCPS = this.RatioCPS;
            n.DownHoleCorrection = this.DownHoleCorrection;
            n.TimePoint = this.TimePoint;
            n.ProjectSweepNumber = this.ProjectSweepNumber;
            n.SweepNumber = this.SweepNumber;

            if (this.TermA != null)
                n.TermA = this.TermA.Clone();
            if (this.TermB != null)
                n.TermB = this.TermB.Clone();

            return n;
        }

        public NormDataPoint()
        {
        }

        // This will calculate the ratio automatically
        public NormDataPoint(long _SweepNumber, long _ProjectSweepNumber, double _TimePoint, NormDataPointTerm _TermA, NormDataPointTerm _TermB)
        {
            TimePoint = _TimePoint;
            ProjectSweepNumber = _ProjectSweepNumber;
            SweepNumber = _SweepNumber;
            TermA = _TermA;
            TermB = _TermB;
            // Both terms must be non-null here, since their full terms are read at once.
            var dA = TermA.GetFullTerm();
            var dB = TermB.GetFullTerm();
            // A zero denominator yields NaN rather than an infinity, which IsValid rejects. A
            // negative or tiny nonzero denominator still divides normally.
            if (dB == 0)
            {
                RatioCPS = double.NaN;
                return;
            }
            RatioCPS = dA / dB;
        }

        /// <summary>
        /// Column names follow the order in which ToString writes the values.
        /// </summary>
        public string HeaderRow()
        {
            return "RatioCPS,TimePoint,DownHoleCorrection";
        }

        public override string ToString()
        {
            List<string> Fields = new List<string>();
            // Values are formatted with the invariant culture, so the decimal separator never
            // runs into the field separators.
            Fields.Add(RatioCPS.ToString(CultureInfo.InvariantCulture));
            Fields.Add(TimePoint.ToString(CultureInfo.InvariantCulture));
            Fields.Add(DownHoleCorrection.ToString(CultureInfo.InvariantCulture));
            return string.Join(",", Fields);
        }
    }
}
