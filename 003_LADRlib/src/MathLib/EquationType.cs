using System;

namespace LADRlib.MathLib
{
    /// <summary>The type of Equation (function) being used</summary>
    /// <remarks>currently only used with QC equations, mostly just poly and exponential</remarks>
    [Serializable]
    public enum EquationType
    {
        /// <summary>
        /// Unknown and Invalid are distinct states from any real equation.
        /// </summary>
        Unknown = 0,
        Invalid = 1,
        Poly = 2,
        Exponential = 3,
        Gaussian = 4,
        Discontinuous = 5
    }
}
