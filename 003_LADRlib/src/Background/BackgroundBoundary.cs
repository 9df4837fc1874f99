/*
 * Joins two adjacent background objects at one time point; TimePoint returns the shared instant
 * and throws unless the left period's end equals the right period's start exactly.
 */
using System;

namespace LADRlib.Background
{
    public class BackgroundBoundary
    {
        public BackgroundObject BackgroundToLeft;
        public MathLib.TimePeriod TimePeriodToLeft;
        public BackgroundObject BackgroundToRight;
        public MathLib.TimePeriod TimePeriodToRight;

        public double TimePoint
        {
            get
            {
                if(TimePeriodToLeft.EndTime!=TimePeriodToRight.StartTime)
                {
                    throw new Exception("Unbalanced background boundary.");
                }
                return TimePeriodToLeft.EndTime;
            }
        }
    }
}
