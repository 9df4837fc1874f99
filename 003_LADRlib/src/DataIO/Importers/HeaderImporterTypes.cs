/*
 * Names header importer styles; values are implicit, so inserting a member renumbers all later
 * ones.
 */
namespace LADRlib.DataIO.Importers
{
    public enum HeaderImporterTypes
    {
        StandardElementMass,
        MassNumber,
        AnalytikJena,
        QTegra,
        QtegraTQ,
        TofWerk,
        AgilentQQQ,
        Element,
        NuInstruments_1,
        NuInstruments_2,
        Unknown
    }
}
