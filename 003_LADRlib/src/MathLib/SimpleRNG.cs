using System;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Random numbers from a normal distribution, for generating test signals.
    /// </summary>
    public static class SimpleRNG
    {
        private static readonly Random Generator = new Random();
        private static readonly object LockingObject = new object();

        /// <summary>
        /// A normally distributed random number with the given mean and standard deviation
        /// (Box-Muller transform of two uniform numbers).
        /// </summary>
        public static double GetNormal(double Mean, double StandardDeviation)
        {
            double u1, u2;
            lock (LockingObject)
            {
                // 1 - NextDouble() lies in (0, 1], so the logarithm is finite.
                u1 = 1.0 - Generator.NextDouble();
                u2 = Generator.NextDouble();
            }
            double StandardNormal = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2.0 * Math.PI * u2);
            return Mean + StandardDeviation * StandardNormal;
        }
    }
}
