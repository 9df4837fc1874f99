/*
 * Describes the timing problems found for one log-book sample and turns them into display strings
 * and a validation verdict. The constructor fills four public fields. The Aspect properties format
 * these fields for a table, using "--" placeholders and short labels. Validate inspects the
 * arrival-time problem first and may stop there; otherwise it goes on to add stable-signal
 * warnings. Severity is combined by comparing ValidationResult values, so a larger enum value
 * counts as worse.
 */
using System.Collections.Generic;
using System.Linq;
using LADRlib.LogBook;
using LADRlib.Misc;

namespace LADRlib.Processing.LaserTimes {
    public class LaserTimeProblem
    {
        public LogBookEntry SampleLogEntry;
        public LaserTimeProblemType AerosolArrivalTimeProblemType;
        public LaserTimeProblemType StableSignalProblemType;
        /// <summary>
        /// Stays -1 unless set, and any negative value makes AspectSampleNumber show "--".
        /// </summary>
        public int SampleLogIndex = -1; //used to allow easy display to the user

        public LaserTimeProblem(int _SampleLogIndex, LogBookEntry _SampleLogEntry, LaserTimeProblemType _AerosolArrivalTimeProblemType, LaserTimeProblemType _StableSignalProblemType) {
            SampleLogIndex = _SampleLogIndex;
            SampleLogEntry = _SampleLogEntry;
            AerosolArrivalTimeProblemType = _AerosolArrivalTimeProblemType;
            StableSignalProblemType = _StableSignalProblemType;
        }

        /// <summary>
        /// Turns the zero-based index into a one-based label, e.g. index 0 shows "1" and index -1
        /// shows "--".
        /// </summary>
        public string AspectSampleNumber => SampleLogIndex < 0 ? "--" : (SampleLogIndex + 1).ToString();
        public string AspectSampleName => SampleLogEntry == null ? "--" : SampleLogEntry.SampleName;

        /// <summary>
        /// Maps the arrival-time problem to a short column label; None gives an empty cell, and any
        /// value without its own case falls back to the enum name.
        /// </summary>
        public string AspectLaserTimeProblem {
            get {
                switch (AerosolArrivalTimeProblemType) {
                    case LaserTimeProblemType.None:
                        return "";
                    case LaserTimeProblemType.MissingTime:
                        return "Missing";
                    case LaserTimeProblemType.AnomalousTime:
                        return "Anomalous";
                    case LaserTimeProblemType.TimesReversed:
                        return "Reversed";
                    default:
                        return AerosolArrivalTimeProblemType.ToString();
                }
            }
        }

        /// <summary>
        /// Applies the same mapping as AspectLaserTimeProblem to the stable-signal problem type.
        /// </summary>
        public string AspectStableSignalTimeProblem {
            get {
                switch (StableSignalProblemType) {
                    case LaserTimeProblemType.None:
                        return "";
                    case LaserTimeProblemType.MissingTime:
                        return "Missing";
                    case LaserTimeProblemType.AnomalousTime:
                        return "Anomalous";
                    case LaserTimeProblemType.TimesReversed:
                        return "Reversed";
                    default:
                        return StableSignalProblemType.ToString();
                }
            }
        }

        /// <summary>
        /// Uses the raw enum names rather than the short Aspect labels, and is embedded in every
        /// Validate message.
        /// </summary>
        public override string ToString() => AspectSampleNumber + " - \"" + AspectSampleName + "\". Laser time error: " + AerosolArrivalTimeProblemType.ToString() + "; Stable signal time error: " + StableSignalProblemType.ToString();

        /// <summary>
        /// The three early returns mean a missing or reversed arrival time yields exactly one
        /// message, and the stable-signal problem is then not reported. Only an anomalous arrival
        /// time, or none, lets the stable-signal checks run, so at most two messages result, e.g.
        /// an Anomalous arrival plus a Missing stable signal gives Warning with two lines.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage) {
            var messages = new List<string>();
            var validationResult = ValidationResult.OK;

            // SampleLogEntry is read here, so it must be non-null whenever the arrival problem is
            // MissingTime; a missing time on a standard is the only missing-time case treated as
            // an Error.
            if (AerosolArrivalTimeProblemType == LaserTimeProblemType.MissingTime && SampleLogEntry.LogBookEntryType.IsAStandard()) {
                var errorValidationResult = ValidationResult.Error;
                messages.Add("Missing laser time from standard log book entry: " + ToString());
                if (errorValidationResult > validationResult) validationResult = errorValidationResult;
                HelpfulMessage = string.Join(System.Environment.NewLine, messages);
                return validationResult;
            }

            // A missing time on a non-standard entry is only a Warning, but it still ends
            // validation.
            if (AerosolArrivalTimeProblemType == LaserTimeProblemType.MissingTime && !SampleLogEntry.LogBookEntryType.IsAStandard()) {
                var warningValidationResult = ValidationResult.Warning;
                messages.Add("Missing laser time for log book entry: " + ToString());
                if (warningValidationResult > validationResult) validationResult = warningValidationResult;
                HelpfulMessage = string.Join(System.Environment.NewLine, messages);
                return validationResult;
            }

            // A reversed pair is an Error whatever the entry type, and only the arrival field is
            // compared against TimesReversed.
            if (AerosolArrivalTimeProblemType == LaserTimeProblemType.TimesReversed) {
                var errorValidationResult = ValidationResult.Error;
                messages.Add("Laser time occurs after stable signal time for log book entry: " + ToString());
                if (errorValidationResult > validationResult) validationResult = errorValidationResult;
                HelpfulMessage = string.Join(System.Environment.NewLine, messages);
                return validationResult;
            }

            // An anomalous arrival time does not return, so a stable-signal issue can be added
            // after it.
            if (AerosolArrivalTimeProblemType == LaserTimeProblemType.AnomalousTime) {
                var warningValidationResult = ValidationResult.Warning;
                messages.Add("Anomalous laser time for log book entry: " + ToString());
                if (warningValidationResult > validationResult) validationResult = warningValidationResult;
            }

            // These branches are exclusive, so at most one stable-signal message is added, and a
            // TimesReversed value here adds nothing.
            if (StableSignalProblemType == LaserTimeProblemType.MissingTime) {
                var warningValidationResult = ValidationResult.Warning;
                messages.Add("Missing stable signal time for log book entry: " + ToString());
                if (warningValidationResult > validationResult) validationResult = warningValidationResult;
            }
            else if (StableSignalProblemType == LaserTimeProblemType.AnomalousTime) {
                var warningValidationResult = ValidationResult.Warning;
                messages.Add("Anomalous stable signal time for log book entry: " + ToString());
                if (warningValidationResult > validationResult) validationResult = warningValidationResult;
            }

            HelpfulMessage = string.Join(System.Environment.NewLine, messages);
            return validationResult;
        }
    }
}
