using System;

namespace LADRlib.LogBook
{
    /// <summary>
    /// Enumerator for known types of samples, used to classify source files
    /// </summary>
    [Serializable]
    public enum SampleType
    {
        /// <summary>
        /// Unknown is 0, so an unclassified source file reads as Unknown.
        /// </summary>
        Unknown = 0,
        CalibrationStandard = 1,
        SecondaryReferenceMaterial = 2,
        InterferenceStandard = 3,
        Map = 4,
        Background = 5
    }
}
