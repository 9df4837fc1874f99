/*
 * Performs arithmetic on Value objects that each carry a number and an optional error with
 * separate positive and negative bounds, and returns new Value results. Add, Subtract, Multiply
 * and Divide share one shape. They handle null operands first, then combine the numbers directly.
 * Each error bound is then propagated through its own BasicErrorMath call, using the operands'
 * absolute errors and an error of 0 for an operand without one. Pow follows the same pattern for a
 * single operand, Scale multiplies a cloned value, and EqualWithinError tests whether two numbers
 * differ by less than a threshold measured in units of their combined error.
 */
using System;

namespace LADRlib
{
    namespace MathLib
    {
        public static class ValueMath
        {
            /// <summary>
            /// Returns false when either operand is null, true on an exact numeric match, and
            /// otherwise compares the difference against the quadrature sum of both symmetric
            /// errors.
            /// </summary>
            public static bool EqualWithinError(Value V1, Value V2, Double DifferenceThreshold)
            {
                if (V1 == null) { return false; }
                if (V2 == null) { return false; }

                // The exact-match check has to come first. With both errors zero, the test below
                // would compute 0/0, which is NaN and compares false even for identical numbers.
                if (V1.Number == V2.Number) { return true; }

                Double Value1 = V1.Number;
                Double Error1 = 0;
                // A missing or invalid error counts as zero. Two error-free values with different
                // numbers then divide a nonzero difference by zero, giving Infinity, so the result
                // is false for any finite threshold.
                if ((V1.Error != null) && (V1.Error.IsValid()))
                {
                    Error1 = V1.Error.SymmetricError;
                }
                Double Value2 = V2.Number;
                Double Error2 = 0;
                if ((V2.Error != null) && (V2.Error.IsValid()))
                {
                    Error2 = V2.Error.SymmetricError;
                }
                // Errors add in quadrature, so symmetric errors of 3 and 4 combine to 5.
                Double CombinedError = Math.Sqrt(Math.Pow(Error1, 2) + Math.Pow(Error2, 2));
                // Example: numbers 10 and 14 with errors 3 and 4 give 4 / 5 = 0.8, so a threshold
                // of 1 returns true and a threshold of 0.5 returns false.
                return (Math.Abs(Value1 - Value2) / CombinedError < DifferenceThreshold);
            }

            /// <summary>
            /// All changes are made to the object returned by V.Clone(), not to V directly.
            /// </summary>
            public static Value Scale(Value V, Double Factor)
            {
                Value Clone = V.Clone();
                // The number is scaled for every error type; only the error bounds depend on the
                // check below.
                Clone.Number *= Factor;
                // Only an absolute error is scaled here; relative errors keep their original
                // magnitudes. A negative Factor makes both error fields negative.
                if ((Clone.Error != null) && (Clone.Error.TypeOfError == ErrorType.Absolute))
                {
                    Clone.Error.PositiveError *= Factor;
                    Clone.Error.NegativeError *= Factor;
                }
                return Clone;
            }

            /// <summary>
            /// If exactly one operand is null, the other is returned as the same instance rather
            /// than a new Value. If both are null, the result is null.
            /// </summary>
            public static Value Add(Value V1, Value V2)
            {
                if ((V1 == null) && (V2 == null)) { return null; }
                if (V1 == null) { return V2; }
                if (V2 == null) { return V1; }

                // A fresh Value receives the sum. Its Error stays null only when neither operand
                // has one.
                Value NewValue = new Value();
                NewValue.Number = V1.Number + V2.Number;
                if ((V1.Error == null) && (V2.Error == null))
                {
                    NewValue.Error = null;
                }
                else if (V1.Error == null)
                {
                    // V1 has no error, so it contributes 0 and only V2's absolute error bounds are
                    // propagated, each in its own call.
                    Double TempPE = BasicErrorMath.CombineAddition(V1.Number, 0, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineAddition(V1.Number, 0, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else if (V2.Error == null)
                {
                    // Mirror of the branch above: V2 contributes 0 and V1's absolute bounds are
                    // propagated.
                    Double TempPE = BasicErrorMath.CombineAddition(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, 0);
                    Double TempNE = BasicErrorMath.CombineAddition(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, 0);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else
                {
                    // Positive bounds are combined only with positive bounds and negative only
                    // with negative, so each side of the result's error is computed independently
                    // of the other.
                    Double TempPE = BasicErrorMath.CombineAddition(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineAddition(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                return NewValue;
            }

            /// <summary>
            /// Uses the same null handling and branch structure as Add, passing each error bound to
            /// CombineSubtraction along with both numbers.
            /// </summary>
            public static Value Subtract(Value V1, Value V2)
            {
                if ((V1 == null) && (V2 == null)) { return null; }
                if (V1 == null) { return V2; }
                if (V2 == null) { return V1; }

                Value NewValue = new Value();
                NewValue.Number = V1.Number - V2.Number;
                if ((V1.Error == null) && (V2.Error == null))
                {
                    NewValue.Error = null;
                }
                else if (V1.Error == null)
                {
                    Double TempPE = BasicErrorMath.CombineSubtraction(V1.Number, 0, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineSubtraction(V1.Number, 0, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else if (V2.Error == null)
                {
                    Double TempPE = BasicErrorMath.CombineSubtraction(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, 0);
                    Double TempNE = BasicErrorMath.CombineSubtraction(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, 0);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else
                {
                    Double TempPE = BasicErrorMath.CombineSubtraction(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineSubtraction(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                return NewValue;
            }

            /// <summary>
            /// Uses the same branch structure as Add, with both numbers passed alongside each error
            /// bound to CombineMultiplication.
            /// </summary>
            public static Value Multiply(Value V1, Value V2)
            {
                if ((V1 == null) && (V2 == null)) { return null; }
                if (V1 == null) { return V2; }
                if (V2 == null) { return V1; }

                Value NewValue = new Value();
                NewValue.Number = V1.Number * V2.Number;
                if ((V1.Error == null) && (V2.Error == null))
                {
                    NewValue.Error = null;
                }
                else if (V1.Error == null)
                {
                    Double TempPE = BasicErrorMath.CombineMultiplication(V1.Number, 0, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineMultiplication(V1.Number, 0, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else if (V2.Error == null)
                {
                    Double TempPE = BasicErrorMath.CombineMultiplication(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, 0);
                    Double TempNE = BasicErrorMath.CombineMultiplication(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, 0);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else
                {
                    Double TempPE = BasicErrorMath.CombineMultiplication(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineMultiplication(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                return NewValue;
            }

            /// <summary>
            /// Uses the same branch structure as Add, with each error bound sent to CombineDivision
            /// together with both numbers.
            /// </summary>
            public static Value Divide(Value V1, Value V2)
            {
                if ((V1 == null) && (V2 == null)) { return null; }
                if (V1 == null) { return V2; }
                if (V2 == null) { return V1; }

                Value NewValue = new Value();
                // This is plain double division, so it throws no exception. A V2.Number of 0 gives
                // positive or negative Infinity, or NaN when V1.Number is also 0.
                NewValue.Number = V1.Number / V2.Number;
                if ((V1.Error == null) && (V2.Error == null))
                {
                    NewValue.Error = null;
                }
                else if (V1.Error == null)
                {
                    Double TempPE = BasicErrorMath.CombineDivision(V1.Number, 0, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineDivision(V1.Number, 0, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else if (V2.Error == null)
                {
                    Double TempPE = BasicErrorMath.CombineDivision(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, 0);
                    Double TempNE = BasicErrorMath.CombineDivision(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, 0);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                else
                {
                    Double TempPE = BasicErrorMath.CombineDivision(V1.Number, V1.GetAbsoluteError().PositiveError, V2.Number, V2.GetAbsoluteError().PositiveError);
                    Double TempNE = BasicErrorMath.CombineDivision(V1.Number, V1.GetAbsoluteError().NegativeError, V2.Number, V2.GetAbsoluteError().NegativeError);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                return NewValue;
            }

            /// <summary>
            /// Raises one Value to a plain Double power; Power itself carries no error. A null V
            /// returns null.
            /// </summary>
            public static Value Pow(Value V, Double Power)
            {
                if (V == null) { return null; }

                Value NewValue = new Value();
                // Math.Pow returns NaN for a negative number raised to a non-integer power; for
                // example, -8 to the power 0.5 gives NaN.
                NewValue.Number = Math.Pow(V.Number, Power);
                if (V.Error == null)
                {
                    NewValue.Error = null;
                }
                else
                {
                    // The positive and negative bounds are propagated separately, each through
                    // RaiseToPower with the original number and the same Power.
                    Double TempPE = BasicErrorMath.RaiseToPower(V.Number, V.GetAbsoluteError().PositiveError, Power);
                    Double TempNE = BasicErrorMath.RaiseToPower(V.Number, V.GetAbsoluteError().NegativeError, Power);
                    NewValue.Error = new Error(TempPE, TempNE);
                }
                return NewValue;
            }
        }
    }
}
