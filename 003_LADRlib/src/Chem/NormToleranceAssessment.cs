using System;
using System.Linq;

namespace LADRlib.Chem
{
    /// <summary>
    /// Enum of styles of rule assessement
    /// </summary>
    public enum NormToleranceAssessment
    {
        /// <summary>
        /// Use max distance from norm to assess, default
        /// </summary>
        ByMax,

        /// <summary>
        /// Use mean distance from norm to assess
        /// </summary>
        ByMean
    }
}
