/*
 * Names concentration units, with Unknown as the zero default value.
 */
namespace LADRlib.Chem
{
    /// <summary>
    /// concentration units
    /// </summary>
    public enum ConcentrationType
    {
        Unknown = 0,
        WeightPercent = 1,
        AtomicPercent = 2,
        MolFraction = 3
    }
}
