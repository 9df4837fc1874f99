/*
 * Holds a straight line y = m·x + c with Value coefficients, evaluates it forward through Compute
 * and inverts it through Solve, and all the arithmetic goes through ValueMath.
 */
using System;

namespace LADRlib.MathLib
{
    [Serializable()]
    public class LinearFitEquation
    {
        public Value m;
        public Value c;
        public Double R2;

        public LinearFitEquation()
        {
            return;
        }

        public LinearFitEquation(Double _m, Double _c)
        {
            m = new Value(_m);
            c = new Value(_c);
        }
        /// <summary>
        /// Clones both inputs, so later changes to the caller's Values leave this line unchanged.
        /// </summary>
        public LinearFitEquation(Value _m, Value _c)
        {
            m = _m.Clone();
            c = _c.Clone();
        }

        public Value Compute(Double x)
        {
            Value xv = new Value(x);
            return Compute(xv);
        }
        public Value Compute(Value x)
        {
            return ValueMath.Add(ValueMath.Multiply(m, x), c);
        }

        public Value Solve(Double y)
        {
            Value yv = new Value(y);
            return Solve(yv);
        }
        /// <summary>
        /// Inverts the line as x = (y − c) / m; with m = 2 and c = 1, Solve(7) gives 3.
        /// </summary>
        public Value Solve(Value y)
        {
            return ValueMath.Divide(ValueMath.Subtract(y, c), m);
        }

        public override string ToString()
        {
            return "y = m.x + c {m = " + m.ToString(3) + ", c = " + c.ToString(3) + "} R2=" + R2.ToString("N3");
        }

        /// <summary>
        /// Mixes m and c with the 17/31 pattern, so both coefficients affect the hash.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return ((17 * 31) + m.GetHashCode()) * 31 + c.GetHashCode();
        }

        public class EqualityComparer : System.Collections.Generic.IEqualityComparer<LinearFitEquation>
        {
            public bool Equals(LinearFitEquation x, LinearFitEquation y)
            {
                return x.m == y.m && x.c == y.c;
            }
            public int GetHashCode(LinearFitEquation x)
            {
                return x.GetHashCode();
            }

        }

    }
}
