namespace LADRlib.Chem
{
    /// <summary>
    /// Elemental abundance types
    /// </summary>
    public enum AbundanceType
    {
        /// <summary>
        /// Implicit values 0 and 1, so ByAtoms is the default.
        /// </summary>
        ByAtoms,
        ByMass
    }
}
