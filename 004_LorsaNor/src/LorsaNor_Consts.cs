/*
 * Holds compile-time constants: display precision bounds of 0 to 15 and a PPM precision flag.
 */
namespace LorsaNor
{
    public static class LorsaNor_Consts
    {
        public const int MinDisplayPrecision = 0;
        public const int MaxDisplayPrecision = 15;
        public const bool ForcePPMPrecisionToMatchWtPc = true;
    }
}
