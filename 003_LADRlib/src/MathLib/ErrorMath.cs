using System;
using System.Collections.Generic;

namespace LADRlib.MathLib
{
    public static class ErrorMath
    {

        /// <summary>
        /// Combines two errors; a null argument is ignored by the list overload.
        /// </summary>
        public static Error Combine(Error E1, Error E2, string Description)
        {
            return Combine(new List<Error>(2) { E1, E2 }, Description);
        }
        /// <summary>
        /// Combines relative-percent errors in quadrature, positive and negative sides kept
        /// separate. Example: 3% and 4% combine to 5%.
        /// </summary>
        public static Error Combine(List<Error> Errors, string Description)
        {
            /* This is the standard method of combining errors through propagation 
             * Y' = Sqrt(x1^2 + x2^2 + ... + xn^2)
             * 
             * I have updated this to more rigorously report the description and history of the errors.
             * We can also return an error of invalid if any one of the items we are combining in invalid as we cannot propagate that error.
             */

            // Make sure that all inputs are valid, if any one is invalid, the combined result is invalid.
            bool EveryInputIsValid = true;
            // Setup a list of all the other items.
            List<double> PositiveRelativePercents = new List<double>();
            List<double> NegativeRelativePercents = new List<double>();
            foreach (Error E in Errors)
            {
                // Null entries are skipped both here and in the history below.
                if (E != null)
                {
                    if (!E.IsValid())
                    {
                        EveryInputIsValid = false;
                    }
                    // Only add values to the combination function if they are values.
                    if (!(!E.IsValid() | (E.PositiveError == 0.0 & E.NegativeError == 0.0)))
                    {
                        // We cannot combine absolute errors. All of our errors must be converted into relative errors before we apply this algorithm.
                        // To combine errors, we must examine their positive errors and negative errors separately
                        // Obtain the percent errors
                        if (E.TypeOfError == ErrorType.Absolute)
                        {
                            throw new Exception("Method Combine() cannot act on absolute errors. Convert to relative first.");
                        }
                        PositiveRelativePercents.Add(E.PositiveErrorRelativePercent);
                        NegativeRelativePercents.Add(E.NegativeErrorRelativePercent);
                    }
                }
            }

            // Combine the positive and negative errors separately
            double NewPositiveError = BasicErrorMath.CombineBasicErrors(PositiveRelativePercents);
            double NewNegativeError = BasicErrorMath.CombineBasicErrors(NegativeRelativePercents);

            // Now store the combined error into a new error object and return it
            Error FinalError = new Error();
            FinalError.PositiveError = NewPositiveError;
            FinalError.NegativeError = NewNegativeError;
            FinalError.TypeOfError = ErrorType.RelativePercent;
            FinalError.ErrorCalc = ErrorCalculation.Combined;
            FinalError.Description = Description;

            // Record the history of how the combined error was created
            FinalError.ErrorHistory = new ErrorHistoryStore();
            // History records every non-null input, including invalid and zero ones that were left
            // out of the sum.
            foreach (Error E in Errors)
            {
                if (E != null)
                {
                    FinalError.ErrorHistory.AddBranch(E.Clone()); // These clones almost certainly do not have parents, so no excess data lives within the error segments being moved around.
                }
            }

            // If the inputs were not valid, then set the output to nan - because its merely better to return the invalid result then to infer things erroneously.
            if (!EveryInputIsValid)
            {
                FinalError.PositiveError = Double.NaN;
                FinalError.NegativeError = Double.NaN;
            }

            return FinalError;
        }

    }
}
