/*
 * Exposes ln 2, e and pi as Value objects, building a new instance on every read.
 */
using System;

namespace LADRlib
{
    namespace MathLib
    {
        public static class ValueConsts
        {
            public static Value Ln2 { get { return new Value(Math.Log(2)); } }
            public static Value E { get { return new Value(Math.E); } }
            public static Value PI { get { return new Value(Math.PI); } }
        }
    }
}
