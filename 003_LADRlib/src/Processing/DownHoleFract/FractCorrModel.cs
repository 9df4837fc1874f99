namespace LADRlib.Processing.DownHoleFract
{
    /// <summary>
    /// Enumerator for known fractionation corrections
    /// </summary>
    public enum FractCorrModel
    {
        /// <summary>
        /// None is the implicit 0 and the default.
        /// </summary>
        None,
        MiddleNormLinear,
        MiddleNormPoly2,
        MiddleNormPoly3
    }
}
