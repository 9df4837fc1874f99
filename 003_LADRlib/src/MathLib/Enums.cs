using System;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Enum for being able to change the error calculation method for the stats sets
    /// </summary>
    [Serializable]
    public enum ErrorCalculation
    {
        /// <summary>
        /// Explicit values keep serialized stats settings stable.
        /// </summary>
        StandardDeviation=0,
        ConfidenceInterval=1,
        StandardError=2,
        CustomCalc=3,
        Combined=4,
        Unknown=5
    }

    /// <summary>
    /// For knowing the type of error being used - absolute/relative/rel%
    /// </summary>
    [Serializable]
    public enum ErrorType
    {
        /// <summary>
        /// Absolute is 0, so unset errors are treated as absolute.
        /// </summary>
        Absolute=0,
        Relative = 1,
        RelativePercent = 2
    }

    /// <summary>
    /// Enum for which slope the slope we are computing we are assessing
    /// </summary>
    public enum EventType
    {
        On = 0,
        Off = 1
    }

    /// <summary>
    /// An enumeration of types for how to compute stats for a DataPointSet, being combined-bulk computation of value and error, 
    /// or separated value and error
    /// </summary>
    public enum SetComputeStyle
    {
        /// <summary>
        /// Bulk styles compute value and error together; the last computes them separately.
        /// </summary>
        BulkComputeValueAndError=0,
        BulkComputeValueComputeError=1,
        ComputeValueAndError=2
    }

    /// <summary>
    /// An enumerator for which statistic to compute from a DataPointSet
    /// </summary>
    public enum Statistic
    {
        /// <summary>
        /// No explicit values, so reordering changes stored numbers.
        /// </summary>
        N,
        Sum,
        Max,
        MaxNonZero,
        Min,
        MinNonZero,
        Mean,
        Median,
        Mode,
        StdDev,
        PoissonStdDev,
        StdDevPop,
        StdErr,
        RSD,
        RSE,
        RPSD,
        AnyZeros,
        ClosestToZero
    }

    /// <summary>
    /// An enum for how to aggregate two sets into a combined DataPointSet
    /// </summary>
    public enum AggregationMethod
    { 
        /// <summary>
        /// Mean is the implicit 0 and the default.
        /// </summary>
        Mean, Mode, Median
    }

    /// <summary>
    /// An enumerator for the multiplier to use when calculating the uncertainty of a set computation
    /// </summary>
    public enum UncertaintyMethod
    {
        /// <summary>
        /// StandardDeviation is the implicit 0 and the default multiplier.
        /// </summary>
        StandardDeviation,
        CI95pc,
        CI50pc
    }
    
    /// <summary>
    /// Used to specify which list
    /// </summary>
    public enum WhichList
    {
        ListA,
        ListB
    }
}
