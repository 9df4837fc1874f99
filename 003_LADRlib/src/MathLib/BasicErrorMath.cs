/*
 * Propagates absolute errors through arithmetic by adding independent error terms in quadrature.
 * Addition and subtraction combine the two absolute errors directly, so their result depends only
 * on the errors. Multiplication, division and powers first turn each absolute error into a
 * relative one with CalcRelativeError, combine or scale those, then multiply back by the magnitude
 * of the computed result through CalcAbsoluteError. Each combining path ends in the list overload
 * of CombineBasicErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.MathLib
{
    public static class BasicErrorMath
    {

        public static double CombineAddition(double Number1, double AbsoluteError1, double Number2, double AbsoluteError2)
        {
            // Errors 3 and 4 give sqrt(9 + 16) = 5.
            return CombineBasicErrors( AbsoluteError1, AbsoluteError2);
        }

        public static double CombineSubtraction(double Number1, double AbsoluteError1, double Number2, double AbsoluteError2)
        {
            return CombineBasicErrors(AbsoluteError1, AbsoluteError2);
        }

        /// <summary>
        /// For 10 ± 1 times 5 ± 0.5, the relative errors are 0.1 and 0.1. They combine to about
        /// 0.1414, which is then scaled by the product 50 to about 7.07.
        /// </summary>
        public static double CombineMultiplication(double Number1, double AbsoluteError1, double Number2, double AbsoluteError2)
        {
            //Convert to incoming relative
            double Relative1 = CalcRelativeError(Number1, AbsoluteError1);
            // A zero Number makes the relative error infinite, or NaN when its error is also zero.
            // Such a term is set to 0 so it drops out instead of turning the whole sum into NaN.
            if (double.IsNaN(Relative1) | double.IsInfinity(Relative1))
                Relative1 = 0;

            double Relative2 = CalcRelativeError(Number2, AbsoluteError2);
            if (double.IsNaN(Relative2) | double.IsInfinity(Relative2))
                Relative2 = 0;

            //Work with relative
            double newRelative = CombineBasicErrors( Relative1, Relative2);

            //Convert to absolute then return.
            return CalcAbsoluteError( Number1 * Number2, newRelative );
        }

        /// <summary>
        /// Uses the same relative combination as multiplication: 10 ± 1 over 5 ± 0.5 gives 2 with
        /// an error of about 0.283. A zero Number2 makes the quotient infinite, so the returned
        /// error is infinite or NaN.
        /// </summary>
        public static double CombineDivision(double Number1, double AbsoluteError1, double Number2, double AbsoluteError2)
        {
            //Convert to incoming relative
            double Relative1 = CalcRelativeError(Number1, AbsoluteError1);
            if (double.IsNaN(Relative1) | double.IsInfinity(Relative1))
                Relative1 = 0;

            double Relative2 = CalcRelativeError(Number2, AbsoluteError2);
            if (double.IsNaN(Relative2) | double.IsInfinity(Relative2))
                Relative2 = 0;

            //Work with relative
            double newRelative = CombineBasicErrors(Relative1, Relative2);

            //Convert to absolute then return.
            return CalcAbsoluteError(Number1 / Number2, newRelative);
        }


        public static double RaiseToPower(double Number1, double AbsoluteError1, double Power)
        {
            //Convert to incoming relative
            double Relative1 = CalcRelativeError(Number1, AbsoluteError1);
            if (double.IsNaN(Relative1) | double.IsInfinity(Relative1))
                Relative1 = 0;

            // The relative error scales linearly with the exponent: 100 ± 10 squared gives 0.1 × 2
            // = 0.2 of 10000, i.e. 2000. A negative Power gives a negative relative value here,
            // but CalcAbsoluteError takes the absolute value.
            double newRelative = Power * Relative1;

            return CalcAbsoluteError(Math.Pow(Number1, Power), newRelative);
        }


        /// <summary>
        /// The core function that takes all the relative error terms and combines them.
        /// </summary>
        /// <param name="Relative1"></param>
        /// <param name="Relative2"></param>
        /// <returns></returns>
        public static double CombineBasicErrors(double Relative1, double Relative2)
        {
            return BasicErrorMath.CombineBasicErrors(new List<double>(2) { Relative1, Relative2 });
        }

        public static double CombineBasicErrors(params double[] args)
        {
            return BasicErrorMath.CombineBasicErrors(args.ToList());
        }

        /// <summary>
        /// The core function that takes all the relative error terms and combines them.
        /// </summary>
        /// <param name="RelativeErrors"></param>
        /// <returns></returns>
        public static double CombineBasicErrors(List<double> RelativeErrors)
        {
            if( RelativeErrors == null ) return 0; 
            if( RelativeErrors.Count <= 0 ) return 0; 
            // A single term is returned as is, without squaring, so its sign is kept.
            if( RelativeErrors.Count == 1 ) return RelativeErrors[ 0 ];

            double runningSumOfSquares = 0;

            // Terms are summed as squares, so the signs of the inputs stop mattering once two or
            // more are given.
            foreach (double Relative in RelativeErrors)
            {
                // Simple error algebra summation (combination)
                runningSumOfSquares += Math.Pow(Relative, 2.0);
            }

            //Convert sum of squares to total error.
            return Math.Sqrt(runningSumOfSquares);
        }

        internal static double CalcRelativeError(double Number, double AbsoluteError)
        {
            // Returns the magnitude of the ratio: an error of 0.5 on -5 gives 0.1.
            return Math.Abs(AbsoluteError / Number);
        }

        internal static double CalcAbsoluteError(double Number, double RelativeError)
        {
            return Math.Abs(Number * RelativeError);
        }
    }
}
