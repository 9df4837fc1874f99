using System;

namespace LADRlib.Background
{
    /// <summary>
    /// Enumerator for known algorithms for generating background correction fits (across all sweeps) via curve fitting
    /// </summary>
    [Serializable]
    public enum BackgroundComputationType
    {
        /// <summary>
        /// The background fit will be entirely a constant 
        /// </summary>
        Constant = 0,

        /// <summary>
        /// The background fit will be entirely a linear fit to the data
        /// </summary>
        Linear = 1,
        
        /// <summary>
        /// The background fit will be entirely a a fitted exponential 
        /// </summary>
        Exponential = 2,

        /// <summary>
        /// The background fit will be entirely a 2nd order polynomial
        /// </summary>
        Poly2 = 3,

        /// <summary>
        /// The background fit will be entirely a 3rd order polynomial
        /// </summary>
        Poly3 = 4,

        /// <summary>
        /// The background fit will be entirely a 4th order polynomial
        /// </summary>
        Poly4 = 5,

        /// <summary>
        /// The background fit will be entirely a 5th order polynomial
        /// </summary>
        Poly5 = 6,

        /// <summary>
        /// The background fit will be entirely a 6th order polynomial
        /// </summary>
        Poly6 = 7,

        /// <summary>
        /// The background fit will be entirely a 7th order polynomial
        /// </summary>
        Poly7 = 8,

        /// <summary>
        /// The background fit will be entirely a 8th order polynomial
        /// </summary>
        Poly8 = 9

    }

}
