namespace LADRlib.Processing.Overlaps
{
    /// <summary>
    /// Overlap enumerators
    /// </summary>
    public enum Operator
    {
        /// <summary>
        /// None is 0, so an unset operator does nothing.
        /// </summary>
        None = 0,
        Subtract = 1,
        Add = 2,
        Divide = 3,
        Multiply = 4
    }

    /// <summary>
    /// Overlap correction operation enumerator
    /// </summary>
    public enum OperationResult
    {
        /// <summary>
        /// OK is 0; only WarningCountsNegative is a warning, the rest are errors.
        /// </summary>
        OK = 0,
        WarningCountsNegative = 1,
        ErrorMatchingSweepMissing = 2,
        ErrorTargetMassMissing=3,
        ErrorMassMissing=4,
        ErrorDivideByZero=5
    }
}
