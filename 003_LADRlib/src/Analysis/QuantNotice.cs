namespace LADRlib.Analysis
{
    /// <summary>
    /// Problems met while quantifying one result, passed to QuantResultObject.SetError and
    /// SetDeferredError. Each is the ErrorCodes.CodesLookup key of the message it shows.
    /// </summary>
    public static class QuantNotice
    {
        /// <summary>No valid gas blank for the mass (1005).</summary>
        public const int BlankMissingUsingProxy = 1005;
        /// <summary>No calibration in the shortlist fits the mass or ratio (1009).</summary>
        public const int NotFoundMatchingCalibration = 1009;
        /// <summary>The conversion factor could not be updated from the RM or setup (1018).</summary>
        public const int ComputationFailure = 1018;
        /// <summary>The calibration RM has no composition for the internal standard element (1004).</summary>
        public const int MissingSRMData = 1004;
        /// <summary>The quantification type of the setup is not supported here (1008).</summary>
        public const int QuantMethodUnsupportedOption = 1008;
        /// <summary>No internal standard composition could be used (1002).</summary>
        public const int ErrorUsingInternalStd = 1002;
    }
}
