namespace LADRlib
{
    /// <summary>
    /// Named quantification error codes. The numbers are the keys of ErrorCodes.CodesLookup,
    /// which holds the message shown for each.
    /// </summary>
    public static class ErrorLib
    {
        public enum ErrorCode
        {
            NoIntegrationTimePeriods = 1000,
            AnalysisHasInvalidInternalStandardComposition = 1002,
            NoPrimaryBackground = 1005,
            NoValidBGModel = 1005,
            NoSecondaryBackground = 1006,
            NoDataPointsForQuant = 1007,
            NoCalibration = 1009,
            NumStandards = 1011,
            DownHoleCorrectionNoSampleCount = 1012,
            DownHoleCorrectionNoQSCount = 1013,
            NoDownHoleModelForProject = 1014,
            DownHoleCorrectionNoSampleLaserTime = 1015,
            DownHoleCorrectionAnalysisIntervalOutside = 1016,
            PerSweepYieldCurveValuesNegativeOrZero = 1017,
            DetectionLimitIsNegative = 1019
        }
    }
}
