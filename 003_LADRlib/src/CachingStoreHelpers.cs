using LADRlib.Chem;
using LADRlib.MathLib;
using System.Collections.Concurrent;
using System.Numerics;

namespace LADRlib
{
    /***********************************************
     * LADR's Caching Store remarks
     * 1. CachingStoreHelpers holds the shared helpers for the CachingStore_* classes
     *    - Shared EqualityHelpers collection for smooth operation of the CachingStore
     *    - Shared caching key structures and equality comparers
     * 2. Usage of CachingStore_*
     *    - As the name suggests, the class provides caching/retrieval interface for data set
     *      We use lock-free concurrent dictionary for performance boost
     ***********************************************/
}
