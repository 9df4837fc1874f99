using System;
using System.Collections.Generic;

namespace LADRlib.Util
{
    /// <summary>
    /// Static helper over one shared Random and a per-thread Random each thread seeds from it, so
    /// callers on different threads never share an unlocked instance.
    /// </summary>
    public static class Rand
    {
        private static readonly Random GlobalGenerator;

        /// <summary>
        /// ThreadStatic fields start null on every thread except the one that ran the static
        /// constructor, so each public method calls InitLocal before use.
        /// </summary>
        [ThreadStatic]
        private static Random RandomGenerator;

        static Rand()
        {
            GlobalGenerator = new Random();
            InitLocal();
        }

        private static void InitLocal()
        {
            // Runs once per thread; later calls reuse that thread's generator.
            if (RandomGenerator == null)
            {
                int seed;

                // Random class is not thread-safe
                // for more info see: http://msdn.microsoft.com/en-us/library/system.random.aspx
                lock (GlobalGenerator)
                {
                    // Seeds come from one shared generator under a lock, so threads started at the
                    // same moment still get different sequences instead of the same clock-based
                    // seed.
                    seed = GlobalGenerator.Next();
                }

                RandomGenerator = new Random(seed);
            }
        }

        /// <summary>
        /// Returns true PercentageChance % of the time. Uses the thread-safe random number generator. If PercentageChance is 0, it will always return false, and if it is 100.0 or greater, it will always return true.
        /// </summary>
        public static bool RandChoice(double PercentageChance)
        {
            if (PercentageChance < 0)
            {
                PercentageChance = 0;
            }
            if (PercentageChance > 100)
            {
                PercentageChance = 100;
            }

            // NextDouble(100) lies in [0, 100), so a chance of 0 can still return true when the
            // draw is exactly 0; a chance of 100 always returns true.
            return NextDouble(100) <= PercentageChance;
        }

        public static int Next()
        {
            InitLocal();
            return RandomGenerator.Next();
        }

        /// <summary>
        /// returns a random int between 0 and maxvalue, exclusive of maxValue.
        /// </summary>
        public static int NextIntExclusive(int maxValue)
        {
            InitLocal();
            return RandomGenerator.Next(maxValue);
        }

        /// <summary>
        /// returns a random int between minValue and maxValue, exclusive of maxValue.
        /// </summary>
        public static int NextIntExclusive(int minValue, int maxValue)
        {
            InitLocal();
            return RandomGenerator.Next(minValue, maxValue);
        }

        /// <summary>
        /// returns a random int between 0 and maxvalue, inclusive of maxValue.
        /// </summary>
        public static int NextIntInclusive(int maxValue)
        {
            InitLocal();
            // maxValue + 1 overflows when maxValue is int.MaxValue.
            return RandomGenerator.Next(maxValue + 1);
        }

        /// <summary>
        /// returns a random int between minValue and maxValue, inclusive of maxValue.
        /// </summary>
        public static int NextIntInclusive(int minValue, int maxValue)
        {
            InitLocal();
            return RandomGenerator.Next(minValue, maxValue + 1);
        }

        public static double NextDouble()
        {
            InitLocal();
            return RandomGenerator.NextDouble();
        }

        /// <summary>
        /// returns a random double number between Zero and MaxValue.
        /// </summary>
        public static double NextDouble(double MaxValue)
        {
            InitLocal();
            return RandomGenerator.NextDouble() * MaxValue;
        }

        /// <summary>
        /// returns a random double number between MinValue and MaxValue.
        /// </summary>
        public static double NextDouble(double MinValue, double MaxValue)
        {
            InitLocal();
            return MinValue + (RandomGenerator.NextDouble() * (MaxValue - MinValue));
        }

        /// <summary>
        /// With ExcludeExtremes, redraws until R+G+B lies in 300..650 to avoid very dark or very
        /// light colours; after 1000 tries the last draw is kept even if it falls outside.
        /// </summary>
        public static void RandomColour(out byte R, out byte G, out byte B, bool ExcludeExtremes)
        {
            int MinValue = 0, MaxValue = 255;
            R = 0;
            G = 0;
            B = 0;
            int faultCount = 0;
            do
            {
                faultCount++;
                if (faultCount > 1000)
                {
                    break;
                }

                R = (byte)NextIntInclusive(MinValue, MaxValue);
                G = (byte)NextIntInclusive(MinValue, MaxValue);
                B = (byte)NextIntInclusive(MinValue, MaxValue);
            } while (ExcludeExtremes == true && ((R + G + B) < 300 || (R + G + B) > 650));
        }

        /// <summary>
        /// A size of zero gives an empty string; a negative size throws from the array allocation.
        /// </summary>
        public static string RandomString(int size)
        {
            InitLocal();
            string input = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz!@#$%^&*()_+-=[]{}|;:";
            var chars = new char[size];
            for (int a = 0; a < size; a++)
            {
                chars[a] = input[RandomGenerator.Next(input.Length)];
            }
            return new string(chars);
        }

        public static string GenerateHashCode()
        {
            return RandomString(16);
        }

        /// <summary>
        /// shuffles the collection.
        /// </summary>
        public static void Shuffle<T>(IList<T> list)
        {
            InitLocal();
            Shuffle(list, RandomGenerator);
        }

        private static void Shuffle<T>(IList<T> list, Random rnd)
        {
            // Each pass swaps index i with a random index from 0 to i inclusive (Fisher-Yates), so
            // every order has the same chance.
            for (var i = list.Count - 1; i > 0; i--)
                Swap(list, i, rnd.Next(0, i + 1));
        }

        private static void Swap<T>(IList<T> list, int i, int j)
        {
            var temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }

    }
}
