/*
 * Enumerations for the flat-signal routine: assessor kinds, the early-rejection decisions stored
 * on a decision node, and whether raw internal-standard signal or a mass ratio was assessed.
 */
namespace LADRlib.Processing.FlatSignal
{
    public enum AssessorType
    {
        RSD, Skewness, Variance, ThielSenGradient, LinearFitGradient, Entropy, SignalChangeMinMax, LeonidsResidualTest
    }

    public enum FlatSignalDecision
    {
        Unknown,
        StartingTimeperiodTooShort,
        StartingTimeperiodNotEnoughDataPoints,
    }

    public enum FlatSignalAssessmentType
    {
        Unknown,
        Raw_InternalStandard,
        Ratio_Mass,
    }
}
