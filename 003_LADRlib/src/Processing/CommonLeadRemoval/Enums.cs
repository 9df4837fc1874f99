namespace LADRlib.Processing.CommonLeadRemoval
{
    /// <summary>
    /// Enumerator for different common lead composition models
    /// </summary>
    public enum CommonLeadCompositionModel
    {
        /// <summary>
        /// No explicit values, so the order fixes stored numbers.
        /// </summary>
        StaceyKramersRMAge,
        StaceyKramersCustomAge,
        Custom
    }
    
    /// <summary>
    /// Enumerator for different common lead removal models
    /// </summary>
    public enum CommonLeadRemovalModel
    {
        /// <summary>
        /// Later members follow None as 1, 2 and 3.
        /// </summary>
        None = 0,
        v1_207206,
        v1_208,
        v1_204
    }
}
