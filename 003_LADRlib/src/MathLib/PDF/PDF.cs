/*
 * Holds a sampled probability density as two parallel arrays, Curve for heights and Xs for
 * positions, and derives summary values from them. Area, Sum and the most likely value with its
 * height are computed on first read and cached in NaN-initialised fields, so later changes to
 * Curve or Xs do not update them. Segment builds a same-length density with heights outside a
 * value range set to zero, using MapValueToIndex to turn values into indices through the chart
 * mapper. GetMaxima and GetMinima find turning points from slopes between neighbouring points.
 */
using System;
using System.Collections.Generic;

using LADRlib.Plotting;

namespace LADRlib.MathLib.PDF
{
    public class PDF
    {
        #region Variables
        // PDF Data and other parameters
        public double[] Curve;
        public double[] Xs;

        private double _Area = Double.NaN;
        private double _Sum = Double.NaN;

        /// <summary>
        /// Filled lazily by UpdateMostLikelyProperties, or set directly by SetMostLikelyProperties
        /// as Segment does.
        /// </summary>
        private double _MostLikelyValue = Double.NaN;
        private double _MostLikelyValueProbability = Double.NaN;

        // 2D Chart Mapper that maps data points (xData, yData) to the PDF Chart display space (pixel space)
        public ChartMapper CM;

        // Statistics
        public StatsSummary CurveStats;
        #endregion
        #region Constructors
        /// <summary>
        /// The arrays are kept by reference, not copied, but CurveStats is built from a list copy
        /// of Curve taken now.
        /// </summary>
        public PDF(double[] _Curve, double[] _Xs, ChartMapper _CM)
        {
            Curve = _Curve;
            CurveStats = new StatsSummary(new List<double>(Curve));
            CM = _CM;
            Xs = _Xs;
        }
        #endregion
        #region Properties
        public double Area
        {
            get
            {
                // Calculate only if unavailable
                if (!Double.IsNaN(this._Area)) { return this._Area; }

                // Rectangle rule: each height is multiplied by the gap to the previous x, and the
                // first point uses the gap to the second. Example: Xs {0,1,3} and Curve {2,4,1}
                // give 2*1 + 4*1 + 1*2 = 8.
                double a = 0.0;
                if (this.Curve != null && this.Xs != null)
                {
                    for (int i=0; i<this.Curve.Length; i++)
                    {
                        double dx;
                        if (i == 0) { dx = Xs[i + 1] - Xs[i]; }
                        else { dx = Xs[i] - Xs[i - 1]; }
                        
                        a += this.Curve[i] * dx;
                    }
                }

                this._Area = a;
                return this._Area;
            }

        }
        public double Sum
        {
            get
            {
                // Calculate only if unavailable
                if (!Double.IsNaN(this._Sum)) { return this._Sum; }

                double s = 0.0;
                if (this.Curve != null)
                {
                    for (int i = 0; i < this.Curve.Length; i++)
                    { s += this.Curve[i]; }
                }

                this._Sum = s;
                return this._Sum;
            }

        }
        public double MostLikelyValue
        {
            get
            {
                if (Double.IsNaN(this._MostLikelyValue)) { UpdateMostLikelyProperties(); }
                return this._MostLikelyValue;
            }
        }
        public double MostLikelyValueProbability
        {
            get
            {
                if (Double.IsNaN(this._MostLikelyValueProbability)) { UpdateMostLikelyProperties(); }
                return this._MostLikelyValueProbability;
            }
        }
        private void UpdateMostLikelyProperties()
        {
            // The search starts from zero and uses a strict comparison, so among equal highest
            // points the first one wins. A curve with no positive height yields value 0 and height
            // 0, and these are cached as a real result.
            double maxProb = 0.0;
            double xForMaxProb = 0.0;

            for (int i=0; i<this.N; i++)
            {
                if (this.Curve[i] > maxProb)
                {
                    maxProb = this.Curve[i];
                    xForMaxProb = this.Xs[i];
                }
            }

            this.SetMostLikelyProperties(xForMaxProb, maxProb);
        }
        public void SetMostLikelyProperties(double MostLikelyValue, double MostLikelyValueProbability)
        {
            this._MostLikelyValue = MostLikelyValue;
            this._MostLikelyValueProbability = MostLikelyValueProbability;
        }

        /// <summary>
        /// These read the ends of Xs, so they are the bounds only when Xs is in ascending order.
        /// </summary>
        public double MinValue { get { return this.Xs[0]; } }
        public double MaxValue { get { return this.Xs[this.Xs.Length-1]; } }

        public PDF Segment(double StartVal, double EndVal)
        {
            int SI = this.MapValueToIndex(StartVal);
            int EI = this.MapValueToIndex(EndVal);

            // The new curve keeps the full length N and shares this Xs array and mapper, so
            // indices still line up. Only heights outside [SI, EI], inclusive at both ends, become
            // 0.
            double[] NewPDFCurve = new double[this.N];
            double MaxP = 0.0;
            double xMaxP = 0.0;

            for (int i=0; i<this.N; i++)
            {
                if (i >= SI && i <= EI)
                {
                    NewPDFCurve[i] = this.Curve[i];
                }
                else
                {
                    NewPDFCurve[i] = 0.0;
                }
                
                if (NewPDFCurve[i] > MaxP)
                {
                    MaxP = NewPDFCurve[i];
                    xMaxP = Xs[i];
                }
            }

            PDF _PDF = new PDF(NewPDFCurve, this.Xs, this.CM);
            // The peak was already found in the copy loop, so it is stored here rather than found
            // again by a later rescan.
            _PDF.SetMostLikelyProperties(xMaxP, MaxP);
            return _PDF;
        }

        public double ValueRange { get { return this.MaxValue - this.MinValue; } }
        public int N { get { if (this.Curve == null) { return 0; } else { return this.Curve.Length; } } }
        #endregion
        #region Miscellaneous Methods

        public int MapValueToIndex(double Value)
        {
            if (this.Curve == null) { return 0; }
            if (this.Xs == null) { return 0; }
            if (this.CM == null) { return 0; }

            // The mapper's result is clamped to 0..N-1, so values outside the range map to the
            // first or last index.
            int ind = this.CM.MapYtoPxY_NoFlip(Value);
            if (ind < 0) { ind = 0; }
            if (ind > this.N - 1) { ind = this.N - 1; }

            return ind;
        }

        public double MapIndexToValue(int Index)
        {
            if (this.Curve == null) { return 0; }
            if (this.Xs == null) { return 0; }
            if (this.CM == null) { return 0; }

            double val = this.CM.MapPxYtoY_NoFlip(Index);
            if (val < this.MinValue) { val = this.MinValue; }
            if (val > this.MaxValue) { val = this.MaxValue; }

            return val;
        }

        
        public List<double> GetMaxima()
        {
            // Diff[i] is the slope from point i to point i+1. The last entry stays 0, and the scan
            // below never reads it as an outgoing slope.
            double[] Diff = new double[this.N];
            for (int i=0; i<this.N-1; i++)
            {
                Diff[i] = (this.Curve[i + 1] - this.Curve[i]) / (this.Xs[i + 1] - this.Xs[i]);
            }

            List<double> PeakCandidates = new List<double>();
            for (int i = 1; i < Diff.Length -1; i++) 
            { 
                // A rise followed by a flat or falling step marks point i as a top. The reported x
                // is Xs[i-1] when the rise is shallower than the fall, else Xs[i]. Example: Xs
                // {0,1,2,3} and Curve {0,2,3,1} give Diff {2,1,-2,0}; at i=2, |1| < |-2|, so x = 1
                // is reported.
                if ((Diff[i - 1] > 0.0 && Diff[i] <= 0.0) ) 
                { 
                    if (Math.Abs(Diff[i - 1]) < Math.Abs(Diff[i]))
                    { PeakCandidates.Add(Xs[i - 1]); }
                    else
                    { PeakCandidates.Add(Xs[i]); }
                } 
            }

            return PeakCandidates;
        }
        public List<double> GetMinima()
        {
            double[] Diff = new double[this.N];
            for (int i = 0; i < this.N - 1; i++)
            {
                Diff[i] = (this.Curve[i + 1] - this.Curve[i]) / (this.Xs[i + 1] - this.Xs[i]);
            }

            List<double> PeakCandidates = new List<double>();
            for (int i = 1; i < Diff.Length - 1; i++)
            {
                // This mirrors GetMaxima: a fall followed by a flat or rising step marks a bottom,
                // with the same choice between Xs[i-1] and Xs[i].
                if ((Diff[i - 1] < 0.0 && Diff[i] >= 0.0))
                {
                    if (Math.Abs(Diff[i - 1]) < Math.Abs(Diff[i]))
                    { PeakCandidates.Add(Xs[i - 1]); }
                    else
                    { PeakCandidates.Add(Xs[i]); }
                }
            }

            return PeakCandidates;
        }
        #endregion

    }

}
