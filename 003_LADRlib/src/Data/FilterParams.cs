/*
 * Holds a threshold rule and tests values against it. Filter returns true when a value passes the
 * current Type. The Set methods switch the rule; the single-sided ones also zero the threshold
 * they do not use, and the two-sided ones keep both points as given.
 */
using System;

namespace LADRlib.Data
{
    public class FilterParams
    {
        public double HighPassPoint;
        public double LowPassPoint;
        public FilterType Type;

        public FilterParams(double _LowPassPoint, double _HighPassPoint, FilterType _Type)
        {
            LowPassPoint = _LowPassPoint;
            HighPassPoint = _HighPassPoint;
            Type = _Type;
        }

        public void SetLowPass(double _LowPassPoint)
        {
            HighPassPoint = 0;
            LowPassPoint = _LowPassPoint;
            Type = FilterType.LowPass;
        }

        public void SetHighPass(double _HighPassPoint)
        {
            LowPassPoint = 0;
            HighPassPoint = _HighPassPoint;
            Type = FilterType.HighPass;
        }

        public void SetBandPass(double _LowPassPoint, double _HighPassPoint)
        {
            LowPassPoint = _LowPassPoint;
            HighPassPoint = _HighPassPoint;
            Type = FilterType.BandPass;
        }

        public void SetKnotch(double _LowPassPoint, double _HighPassPoint)
        {
            LowPassPoint = _LowPassPoint;
            HighPassPoint = _HighPassPoint;
            Type = FilterType.Knotch;
        }

        /// <summary>
        /// Every comparison is strict, so a value equal to a threshold never passes. For example,
        /// BandPass with points 2 and 5 passes 3 but not 2 or 5, while Knotch with the same points
        /// passes 1 and 6 but not 3.
        /// </summary>
        public bool Filter(double Value)
        {
            // Filter based off params
            switch (Type)
            {
                case FilterType.LowPass:
                    return Value < LowPassPoint;
                case FilterType.HighPass:
                    return Value > HighPassPoint;
                case FilterType.BandPass:
                    return (Value > LowPassPoint) & (Value < HighPassPoint);
                case FilterType.Knotch:
                    return (Value < LowPassPoint) || (Value > HighPassPoint);
                default:
                    // Reached for any Type value outside the four handled cases.
                    throw new Exception("Filter type not implemented.");
            }
        }
    }
}
