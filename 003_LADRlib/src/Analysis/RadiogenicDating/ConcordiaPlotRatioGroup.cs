/*
 * Holds one group of paired X and Y ratio measurements for a concordia plot, with summary
 * statistics and display settings. The means and standard deviations start as NaN and are not
 * computed here, so a caller fills the lists and sets them first. ComputeCorrelation then derives
 * Rho from the lists and the stored means, and ComputeErrorEllipse combines the means, spreads and
 * Rho into an ellipse. The validity properties let callers skip groups whose statistics are still
 * NaN or infinite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using LADRlib.SRM;
using LADRlib.MathLib;
using System.Windows.Forms;

namespace LADRlib.Analysis.RadiogenicDating
{
    public class ConcordiaPlotRatioGroup
    {
        /// <summary>
        /// SubGroups has no initializer and is null until a caller assigns a list.
        /// </summary>
        public List<ConcordiaPlotRatioGroup> SubGroups;
        public string GroupName = "";
        public List<double> Xratios = new List<double>();
        public List<double> Yratios = new List<double>();
        public double XratiosMean = double.NaN;
        public double XratiosStdDev = double.NaN;
        public double YratiosMean = double.NaN;
        public double YratiosStdDev = double.NaN;
        /// <summary>
        /// X and Y values are paired by index, so the count is defined only when both lists have
        /// the same length; otherwise reading N throws.
        /// </summary>
        public int N
        {
            get
            {
                if (Xratios.Count != Yratios.Count) { throw new Exception("Unbalanced ratio lists."); }
                return Xratios.Count;
            }
        }

        public double XratiosStdErr
        {
            // Standard error is the standard deviation divided by √N, e.g. 0.02 with N = 16 gives
            // 0.005; with empty lists the division is by zero and yields infinity or NaN.
            get { return XratiosStdDev / Math.Sqrt(N); }
        }
        public double YratiosStdErr
        {
            get { return YratiosStdDev / Math.Sqrt(N); }
        }
        public int NumRatioBins;
        /// <summary>
        /// Rho defaults to 0 until ComputeCorrelation runs, and ComputeErrorEllipse uses whatever
        /// value it holds at the time.
        /// </summary>
        public double Rho;
        public Color StartCol = Color.Red;
        public Color EndCol = Color.Blue;
        public bool LabelGroup;
        public bool ShowGraduatedMarkers = true;
        public bool ShowStdDevEllipseForBinnedRatios = true;

        public bool Xvalid
        {
            get { return (XMeanValid & XStdDevValid); }
        }
        public bool Yvalid
        {
            get { return (YMeanValid & YStdDevValid); }
        }
        public bool XMeanValid
        {
            get { return (!double.IsNaN(XratiosMean) & (!double.IsInfinity(XratiosMean))); }
        }
        public bool YMeanValid
        {
            get { return (!double.IsNaN(YratiosMean) & (!double.IsInfinity(YratiosMean))); }
        }
        public bool XStdDevValid
        {
            get { return (!double.IsNaN(XratiosStdDev) & (!double.IsInfinity(XratiosStdDev))); }
        }
        public bool YStdDevValid
        {
            get { return (!double.IsNaN(YratiosStdDev) & (!double.IsInfinity(YratiosStdDev))); }
        }

        /// <summary>
        /// This calculates the correlation between the X and Y ratios of the group.
        /// </summary>
        public void ComputeCorrelation()
        {
            // The stored means are passed in rather than recomputed, so they must already match
            // the current lists.
            Rho = MathLib.Correlation.PearsonCorrelation(Xratios, Yratios, XratiosMean, YratiosMean);
            return;
        }

        public enum ErrorCalcType
        {
            StandardDeviation,
            StandardError
        }

        public MathLib.Correlation.ErrorEllipse ComputeErrorEllipse(double NumStDevs, ErrorCalcType ErrorType)
        {
            switch (ErrorType)
            {
                case ErrorCalcType.StandardDeviation:
                {
                    return MathLib.Correlation.CorrelationToEllipse(NumStDevs, XratiosMean, YratiosMean, XratiosStdDev, YratiosStdDev, Rho);
                }
                case ErrorCalcType.StandardError:
                {
                    return MathLib.Correlation.CorrelationToEllipse(NumStDevs, XratiosMean, YratiosMean, XratiosStdErr, YratiosStdErr, Rho);
                }
                default:
                {
                    throw new Exception("Unsupported ErrorCalcType value");
                }
            }
        }
    }
}
