namespace LADRlib.Processing.AAS
{
    /// <summary>
    /// Known AAS Assessment Types
    /// </summary>
    public enum AASAssessmentType
    {
        /// <summary>
        /// Only Unknown has an explicit value; the rest follow as 1 and 2.
        /// </summary>
        Unknown=0,
        Raw_InternalStandard,
        Ratio_Mass
    }

    /// <summary>
    /// Known AAS types
    /// </summary>
    public enum AssessorType
    {
        RSD,
        Skewness,
        Variance,
        ThielSenGradient,
        LinearFitGradient,
        Entropy,
        SignalChangeMinMax,
        LeonidsResidualTest
    }
}
