/*
 * Stores a project's aerosol-arrival and stable-signal times as two lists of doubles, plus flags
 * recording how they were obtained. Adding a time keeps each list free of duplicates and sorted,
 * and both adds and updates mark the set as manually edited. Lookups return the first stored time
 * that falls in a TimePeriod. Validate delegates to the problems the project reports, merging
 * their messages and keeping the worst severity.
 */
using LADRlib.Misc;
using LADRlib.MathLib;

using System.Collections.Generic;
using System.Linq;

namespace LADRlib.Processing.LaserTimes {
    [System.Serializable]
    public class ProjectLaserTimes
    {
        /// <summary>
        /// The Add methods re-sort after each insert, and lookups scan in list order, so the
        /// earliest time in a period is the one returned.
        /// </summary>
        public List<double> AerosolArrivalTimes = new List<double>();
        public List<double> StableSignalTimes = new List<double>();
        public bool AutomaticallyDetermined;
        public bool ManuallyEdited;

        public ProjectLaserTimes() {
        }

        /// <summary>
        /// Builds new lists and copies the values into them, so editing the clone's lists leaves
        /// this instance unchanged.
        /// </summary>
        public ProjectLaserTimes Clone() {
            ProjectLaserTimes t = new ProjectLaserTimes();
            t.ManuallyEdited = this.ManuallyEdited;
            t.AutomaticallyDetermined = this.AutomaticallyDetermined;
            t.AerosolArrivalTimes.AddRange(this.AerosolArrivalTimes);
            t.StableSignalTimes.AddRange(this.StableSignalTimes);
            return t;
        }

        public void Clear() {
            AerosolArrivalTimes.Clear();
            StableSignalTimes.Clear();
            AutomaticallyDetermined = false;
            ManuallyEdited = false;
        }

        /// <summary>
        /// An exact duplicate is ignored without marking the set edited; otherwise the list is
        /// re-sorted, e.g. adding 12.5 to [10, 20] gives [10, 12.5, 20].
        /// </summary>
        public void AddAerosolArrivalTime(double NewTime) {
            if (AerosolArrivalTimes.Contains(NewTime)) return;
            AerosolArrivalTimes.Add(NewTime);
            AerosolArrivalTimes.Sort();
            ManuallyEdited = true;
        }

        public void AddStableSignalTime(double NewTime) {
            if (StableSignalTimes.Contains(NewTime)) return;
            StableSignalTimes.Add(NewTime);
            StableSignalTimes.Sort();
            ManuallyEdited = true;
        }

        /// <summary>
        /// A null on either side makes this a no-op; only the first exact match is replaced in
        /// place, and no re-sort follows.
        /// </summary>
        public void UpdateAerosolArrivalTime(double? _OldTime, double? _NewTime) {
            if (_OldTime == null || _NewTime == null) return;
            double OldTime = (double)_OldTime;
            double NewTime = (double)_NewTime;

            if (AerosolArrivalTimes.Contains(OldTime)) {
                AerosolArrivalTimes[AerosolArrivalTimes.IndexOf(OldTime)] = NewTime;
                ManuallyEdited = true;
            }
        }

        public void UpdateStableSignalTime(double? _OldTime, double? _NewTime) {
            if (_OldTime == null || _NewTime == null) return;
            double OldTime = (double)_OldTime;
            double NewTime = (double)_NewTime;
            if (StableSignalTimes.Contains(OldTime)) {
                StableSignalTimes[StableSignalTimes.IndexOf(OldTime)] = NewTime;
                ManuallyEdited = true;
            }
        }

        /// <summary>
        /// Rebuilds the stable-signal times from the arrival times shifted by a fixed offset, e.g.
        /// arrivals [10, 50] with offset 5 give [15, 55]; ManuallyEdited is left as it was.
        /// </summary>
        public void SetSimpleStableSignalTimes(double Offset) {
            StableSignalTimes.Clear();
            foreach (double time in AerosolArrivalTimes) {
                StableSignalTimes.Add(time + Offset);
            }
        }

        public bool AerosolArrivalTimePresent(TimePeriod TestPeriod) => GetAerosolArrivalTime(TestPeriod) == null ? false : true;
        /// <summary>
        /// Returns the first stored time that the period contains, or null when none does;
        /// AerosolArrivalTimePresent only tests this result for null.
        /// </summary>
        public double? GetAerosolArrivalTime(TimePeriod TestPeriod) {
            foreach (double time in AerosolArrivalTimes) {
                if (TestPeriod.Contains(time)) return time;
            }
            return null;
        }

        public bool StableSignalTimePresent(TimePeriod TestPeriod) => GetStableSignalTime(TestPeriod) == null ? false : true;
        public double? GetStableSignalTime(TimePeriod TestPeriod) {
            foreach (double time in StableSignalTimes) {
                if (TestPeriod.Contains(time)) return time;
            }
            return null;
        }

        /// <summary>
        /// Returns OK with an empty message when the project needs no laser times. Otherwise each
        /// reported problem is validated, non-empty messages are joined by newlines and the most
        /// severe result is kept.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, Project WorkingProject, out string HelpfulMessage) {
            HelpfulMessage = "";

            if (!WorkingProject.LaserTimesRequired()) return ValidationResult.OK;

            var messages = new List<string>();
            var validationResult = ValidationResult.OK;

            foreach (var laserTimeProblem in WorkingProject.ReportOnLaserTimes(true)) {
                string HelpfulMessageForProblem;
                var validationResultForProblem = laserTimeProblem.Validate(WorkingProfile, WorkingProject, out HelpfulMessageForProblem);

                if (!string.IsNullOrEmpty(HelpfulMessageForProblem)) {
                    messages.Add(HelpfulMessageForProblem);
                }

                if (validationResultForProblem > validationResult) {
                    validationResult = validationResultForProblem;
                }
            }

            HelpfulMessage = string.Join(System.Environment.NewLine, messages);
            return validationResult;
        }
    }
}
