using System;

namespace LADRlib.Calibration
{
    /// <summary>
    /// Enumerator for knowing how to fit the data for a calibration
    /// </summary>
    [Serializable]
    public enum CalibrationComputationType
    {
        /// <summary>
        /// Horizontal line, value is the average of the data points
        /// </summary>
        Constant = 0,
        
        /// <summary>
        /// A line of best fit through the data points.
        /// </summary>
        Linear = 1,

        /// <summary>
        /// An exponential curve through the data points.
        /// </summary>
        Exponential = 2,

        /// <summary>
        /// A 2nd order polynomial through the data points.
        /// </summary>
        Poly2 = 3,

        /// <summary>
        /// A 3rd order polynomial through the data points.
        /// </summary>
        Poly3 = 4,

        /// <summary>
        /// A 4th order polynomial through the data points.
        /// </summary>
        Poly4 = 5,

        /// <summary>
        /// A 5th order polynomial through the data points.
        /// </summary>
        Poly5 = 6,

        /// <summary>
        /// A 6th order polynomial through the data points.
        /// </summary>
        Poly6 = 7,

        /// <summary>
        /// A 7th order polynomial through the data points.
        /// </summary>
        Poly7 = 8,

        /// <summary>
        /// A 8th order polynomial through the data points.
        /// </summary>
        Poly8 = 9
    }
}
