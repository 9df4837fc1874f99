using System;
using System.Collections;
using System.Collections.Generic;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Combinations of the items of a list, used to build every isotope make-up of a compound.
    /// </summary>
    public static class Combinatorics
    {
        public enum GenerateOption
        {
            /// <summary>Each item is used at most once in a combination.</summary>
            WithoutRepetition,
            /// <summary>An item may be used several times in a combination.</summary>
            WithRepetition
        }

        /// <summary>
        /// Every combination (order not counting) of LowerIndex items taken from Values, each as a
        /// list in the order of Values: for {a, b} and 2 with repetition these are aa, ab and bb.
        /// </summary>
        public class Combinations<T> : IEnumerable<IList<T>>
        {
            private readonly List<T> Values;
            private readonly int K;
            private readonly GenerateOption Option;

            public Combinations(IList<T> Values, int LowerIndex, GenerateOption Type)
            {
                this.Values = new List<T>(Values);
                K = LowerIndex;
                Option = Type;
            }

            public IEnumerator<IList<T>> GetEnumerator()
            {
                int N = Values.Count;
                if (K < 0) yield break;
                if (K > 0 && N == 0) yield break;
                if (Option == GenerateOption.WithoutRepetition && K > N) yield break;

                // Indices into Values, non-decreasing with repetition and increasing without.
                int[] Index = new int[K];
                for (int i = 0; i < K; i++) Index[i] = Option == GenerateOption.WithRepetition ? 0 : i;
                while (true)
                {
                    List<T> Combination = new List<T>(K);
                    for (int i = 0; i < K; i++) Combination.Add(Values[Index[i]]);
                    yield return Combination;

                    // Advance the rightmost index that can still move, then reset those after it.
                    int j = K - 1;
                    while (j >= 0 && Index[j] == MaxIndex(j, N)) j--;
                    if (j < 0) yield break;
                    Index[j]++;
                    for (int i = j + 1; i < K; i++) Index[i] = Option == GenerateOption.WithRepetition ? Index[j] : Index[i - 1] + 1;
                }
            }

            private int MaxIndex(int Position, int N)
            {
                return Option == GenerateOption.WithRepetition ? N - 1 : N - K + Position;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// A printable character standing for a list index, so indices can be combined as chars.
        /// </summary>
        public static char ToSafeChar(int Index)
        {
            return (char)('A' + Index);
        }

        /// <summary>
        /// The list index a character from ToSafeChar stands for.
        /// </summary>
        public static int ToInt(char SafeChar)
        {
            return SafeChar - 'A';
        }
    }
}
