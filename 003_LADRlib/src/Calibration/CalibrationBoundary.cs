/*
 * Marks the instant where one calibration's time period ends and the next one's begins, holding
 * the calibration and period on each side.
 */
using LADRlib.MathLib;

namespace LADRlib.Calibration
{
    public class CalibrationBoundary
    {
        public CalibrationObject CalibrationToLeft;
        public TimePeriod TimePeriodToLeft;
        public CalibrationObject CalibrationToRight;
        public TimePeriod TimePeriodToRight;
        /// <summary>
        /// Exists only when the left period ends exactly where the right one starts, otherwise it
        /// throws. Both period fields must be set.
        /// </summary>
        public double TimePoint
        {
            get
            {
                if (TimePeriodToLeft.EndTime != TimePeriodToRight.StartTime)
                    throw new System.Exception("Unbalanced background boundary.");
                return TimePeriodToLeft.EndTime;
            }
        }
    }
}
