/*
 * Names the time units an importer may read values in.
 */
namespace LADRlib.DataIO.Importers
{
    public enum ImporterTimeUnits
    {
        Seconds,
        Milliseconds,
        Microseconds
    }
}
