namespace LADRlib
{
    /// <summary>
    /// Provides code to name look ups.
    /// </summary>
    public static class ErrorCodes
    {
        /// <summary>
        /// Error code to message lookup.
        /// </summary>
        public static System.Collections.Hashtable CodesLookup;

        /// <summary>
        /// Static construction for ErrorCodes
        /// </summary>
        static ErrorCodes()
        {
            // Error code to text interpretation.
            // These error codes reflect possible problems during the quantification process.
            CodesLookup = new System.Collections.Hashtable();
            // Codes are boxed ints in a non-generic Hashtable, so a lookup must also pass an int.
            // A long or short holding the same number would not match and would throw as unknown.
            CodesLookup.Add(1000, "No integration periods for analysis");
            CodesLookup.Add(1001, "Unknown RM name in calibration");
            CodesLookup.Add(1002, "Internal standard composition can not be 0");
            CodesLookup.Add(1003, "Calibration RM composition does not contain analyte element");
            CodesLookup.Add(1004, "Calibration RM composition does not contain internal standard element");
            CodesLookup.Add(1005, "No background for Element (check both mass and timespan)");
            CodesLookup.Add(1006, "No background for Internal Standard (check both mass and timespan)");
            CodesLookup.Add(1007, "No datapoints for mass in the integration periods");
            CodesLookup.Add(1008, "Unsupported quantification type");
            CodesLookup.Add(1009, "No valid calibration for mass");
            CodesLookup.Add(1010, "Calibration RM composition does not contain mass ratio");
            CodesLookup.Add(1011, "Calibration RM not assigned to quantified ratio");
            CodesLookup.Add(1012, "Down Hole Correction enabled but no sample");
            CodesLookup.Add(1013, "Down Hole Correction enabled but no QS");
            CodesLookup.Add(1014, "Down Hole Correction enabled but no model");
            CodesLookup.Add(1015, "Down Hole Correction enabled but no laser time on sample");
            CodesLookup.Add(1016, "Down Hole Correction enabled but analysis interval outside model interval");
            CodesLookup.Add(1017, "Calibration curve value less than or equal to zero");
            CodesLookup.Add(1018, "No isotope conversion ratio available");
            CodesLookup.Add(1019, "Negative detection limit concentration");

            // This sits well apart from the 1000-series quantification codes.
            CodesLookup.Add(1000000, "Debugging code.");
        }

        /// <summary>
        /// Get the error message for the ErrorCode.
        /// </summary>
        /// <param name="ErrorCode">The error code to get the error message for.</param>
        /// <returns>Error message as a string.</returns>
        public static string GetErrorMessage(int ErrorCode)
        {
            // 0 and -1 are reserved and never map to a message. They throw here instead of being
            // reported as unknown codes.
            if (ErrorCode == 0) throw new System.Exception("Reserved ErrorCode of 0 passed to GetErrorMessage()");
            if (ErrorCode == -1) throw new System.Exception("Reserved ErrorCode of -1 passed to GetErrorMessage()");

            if (CodesLookup.ContainsKey(ErrorCode))
            {
                // The cast holds because only strings are ever added as values.
                return (string)CodesLookup[ErrorCode];
            }
            else
            {
                // Any code not added in the static constructor throws, so a new code must be
                // registered there before it is reported.
                throw new System.Exception("Unknown ErrorCode passed to GetErrorMessage()");
            }
        }
    }
}
