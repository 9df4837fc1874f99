/*
 * Pairs a polyatomic interference type with its chemical formula; the empty constructor leaves
 * both fields unset.
 */
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;

namespace LADRlib.Processing
{
    // class for holding polyatomic data


    public class PolyAtomic
    {
        public PolyAtomicType PolyType;
        public ChemicalFormula Formula;

        public PolyAtomic()
        {
        }
    }
}
