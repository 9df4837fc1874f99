using System;

namespace LADRlib.MathLib
{
    /// <summary>
    /// Exponential fit = A* e ^ (b*x) (2 free parameters)
    /// </summary>
    [Serializable()]
    public class OLD_ExponentialFitEquation
    {
        /// <summary>
        /// A is the amplitude; Compute dereferences A and b, so both must be set before Compute,
        /// ToString or GetHashCode is called.
        /// </summary>
        public Value A;
        public Value b;

        public Value Compute(double x)
        {
            Value coordinate = new Value(x);
            return Compute(coordinate);
        }

        /// <summary>
        /// Returns A times e raised to b times x; for example A = 2, b = 0.5, x = 2 gives 2 * e^1,
        /// about 5.44.
        /// </summary>
        public Value Compute(Value x)
        {
            return new Value(A.Number * System.Math.Exp(b.Number * x.Number));
        }

        public override string ToString()
        {
            string Result = "y = A.e ^ b.x {" + "A = " + A.ToString(3) + ", " + "b = " + b.ToString(3) + "}";
            return Result;
        }

        /// <summary>
        /// This is a helper class that provides value-equality for the ExponentialFitEquation class.  This allows
        /// two instances of the ExponentialFitEquation class to be compared such that two instances that contain
        /// identical data for all the ExponentialFitEquation fields are considered equal.  
        /// </summary>
        public class EqualityComparer : System.Collections.Generic.IEqualityComparer<ExponentialFitEquation>
        {
            public bool Equals(ExponentialFitEquation x, ExponentialFitEquation y)
            {
                // Compares fields with ==, so equality depends on how Value defines that operator
                // for the A and b fields.
                return x.A == y.A && x.b == y.b;
            }

            public int GetHashCode(ExponentialFitEquation x)
            {
                return x.GetHashCode();
            }

        }

        /// <summary>
        /// Combines the hash of A and then b with the 17/31 scheme, so the same values in swapped
        /// fields give a different hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Here implemented as as [A,b] concatenation to improve uniformity
            int kPrime;
            int kMultiplier = 31;

            kPrime = 17;
            // Integer overflow here wraps silently under the default unchecked context rather than
            // throwing.
            kPrime = (kPrime * kMultiplier) + A.GetHashCode();
            kPrime = (kPrime * kMultiplier) + b.GetHashCode();

            return kPrime;
        }

    }

}
