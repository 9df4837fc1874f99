using System.Collections.Generic;

namespace LADRlib.Util
{
    /// <summary>
    /// Holds LADRlib extensions
    /// </summary>
    public static class LADRlibExtensions
    {
        /// <summary>
        /// Safely removes indicies from a list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="Indices"></param>
        /// <returns></returns>
        public static void RemoveIndices<T>(this List<T> list, List<int> Indices)
        {
            if (Indices == null)
            {
                return;
            }
            if (Indices.Count <= 0)
            {
                return;
            }
            if (list == null)
            {
                return;
            }
            if (list.Count <= 0)
            {
                return;
            }
            // Sorts the caller's Indices in place and removes from the highest index down, so
            // positions stay valid. A duplicate index removes two different elements. An
            // out-of-range index throws.
            Indices.Sort();
            for (int I = Indices.Count - 1; I >= 0; I--)
            {
                list.RemoveAt(Indices[I]);
            }
        }
    }
}
