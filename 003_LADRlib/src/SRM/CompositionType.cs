/*
 * Names composition kinds: none, elemental or isotopic.
 */
namespace LADRlib.SRM
{
    public enum CompositionType
    {
        None,
        Elemental,
        Isotopic
    }
}
