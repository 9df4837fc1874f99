/*
 * Builds clean-up option objects for raw signals and for ratios. Each static method creates a
 * fresh options instance, calls exactly one of its version setters with the given arguments, and
 * returns it. Callers choose a clean-up scheme by which method they call rather than by
 * configuring the object themselves. Every returned object starts from the options class's default
 * constructor before its setter runs.
 */
using System.Collections.Generic;

namespace LADRlib.Processing.CleanUp
{
    public static class CleanUpSignalOptionFactory
    {
        /// <summary>
        /// Raw and ratio methods form two parallel families. Each call returns a new object, so
        /// callers never share option state through this factory.
        /// </summary>
        public static CleanUpRawSignalOptions NewRawVersionNone()
        {
            CleanUpRawSignalOptions _NewOptions = new CleanUpRawSignalOptions();
            _NewOptions.SetVersionNone();
            return _NewOptions;
        }

        public static CleanUpRawSignalOptions NewRawVersion0()
        {
            CleanUpRawSignalOptions _NewOptions = new CleanUpRawSignalOptions();
            _NewOptions.SetVersion0();
            return _NewOptions;
        }

        /// <summary>
        /// Version 1 is set by a rejection threshold and a standard-deviation multiplier. Version 2
        /// below takes a pass count and a single clean-up threshold. Both share the minimum signal
        /// error and the smoothing break points, and this method passes the list on without copying
        /// it.
        /// </summary>
        public static CleanUpRawSignalOptions NewRawVersion1(double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            CleanUpRawSignalOptions _NewOptions = new CleanUpRawSignalOptions();
            _NewOptions.SetVersion1(_RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);
            return _NewOptions;
        }

        public static CleanUpRawSignalOptions NewRawVersion2(int _NumPasses, double _SignalCleanUpThreshold, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            CleanUpRawSignalOptions _NewOptions = new CleanUpRawSignalOptions();
            _NewOptions.SetVersion2(_NumPasses, _SignalCleanUpThreshold, _MinSignalError, _SmoothingBreakPoints);
            return _NewOptions;
        }



        public static CleanUpRatioOptions NewRatioVersionNone()
        {
            CleanUpRatioOptions _NewOptions = new CleanUpRatioOptions();
            _NewOptions.SetVersionNone();
            return _NewOptions;
        }

        /// <summary>
        /// On ratio options this calls the setter named for raw version 0, which takes two mass
        /// flags.
        /// </summary>
        public static CleanUpRatioOptions NewRatioVersion0(bool MassA, bool MassB)
        {
            CleanUpRatioOptions _NewOptions = new CleanUpRatioOptions();
            _NewOptions.SetRawVersion0(MassA, MassB);
            return _NewOptions;
        }

        public static CleanUpRatioOptions NewRatioVersion1(double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            CleanUpRatioOptions _NewOptions = new CleanUpRatioOptions();
            _NewOptions.SetRatioVersion1(_RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);
            return _NewOptions;
        }

        /// <summary>
        /// The only ratio method here that sets the raw version 0 mass flags and the version 1
        /// ratio parameters in one setter call.
        /// </summary>
        public static CleanUpRatioOptions NewRatioVersion01(bool MassA, bool MassB, double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            CleanUpRatioOptions _NewOptions = new CleanUpRatioOptions();
            _NewOptions.SetRawVersion0RatioVersion1(MassA, MassB, _RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);
            return _NewOptions;
        }

        public static CleanUpRatioOptions NewRatioVersion2(int _NumPasses, double _SignalCleanUpThreshold, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            CleanUpRatioOptions _NewOptions = new CleanUpRatioOptions();
            _NewOptions.SetRatioVersion2(_NumPasses, _SignalCleanUpThreshold, _MinSignalError, _SmoothingBreakPoints);
            return _NewOptions;
        }
    }
}
