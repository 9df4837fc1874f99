/*
 * Holds the settings for one raw-signal clean-up run: a version selector (None, v0, v1 or v2), the
 * numeric parameters for v1 and v2, two optional forced statistics and an optional list of
 * smoothing breakpoints. The SetVersion methods write these fields and then recompute a cached
 * hash, which GetHashCode returns and Clone copies. Equals compares every field, so it agrees with
 * that hash. The cached hash reflects field values only as of the last SetVersion call, so fields
 * assigned directly afterwards are not in it.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Processing.CleanUp
{
    [Serializable]
    public class CleanUpRawSignalOptions : IEquatable<CleanUpRawSignalOptions>
    {
        /// <summary>
        /// Cached result of ComputeHashCode. The constructor leaves it at 0 until one of the
        /// SetVersion methods runs.
        /// </summary>
        private int HashCode;

        public RawDataCleanUpVersion Version;

        /// <summary>
        /// May be null. SetVersion1 and SetVersion2 store the caller's list itself and sort it in
        /// place, so the caller sees the reordering and shares the instance.
        /// </summary>
        public List<double> SmoothingBreakPoints;

        /// <summary>
        /// A null value is skipped by the hash, ignored by the equality checks and left out of
        /// ToString.
        /// </summary>
        public double? ForcedStat_StdDevRelativePercent;
        public double? ForcedStat_TheoStdDevRelativePercent;

        public bool IsV0() { return Version == RawDataCleanUpVersion.v0; }

        /// <summary>
        /// The v1 and v2 defaults are kept whatever Version is selected, and both sets feed the
        /// hash and Equals. Two options of the same version that differ only in the other version's
        /// parameters therefore compare unequal.
        /// </summary>
        public double v1_RejectionThreshold = 1;
        public double v1_StdDevMultiplier = 1;
        public double v1_MinSignalError = 1.5;

        public int v2_NumPasses = 3;
        public double v2_SignalCleanUpThreshold = 2;
        public double v2_MinSignalError = 1.5;

        public CleanUpRawSignalOptions() { }

        /// <summary>
        /// Gives the copy its own breakpoint list, so sorting or editing one instance's list leaves
        /// the other untouched.
        /// </summary>
        public CleanUpRawSignalOptions Clone()
        {
            CleanUpRawSignalOptions RetOpts = new CleanUpRawSignalOptions();
            RetOpts.Version = Version;
            if (SmoothingBreakPoints != null)
            {
                RetOpts.SmoothingBreakPoints = new List<double>();
                RetOpts.SmoothingBreakPoints.AddRange(SmoothingBreakPoints);
            }
            RetOpts.ForcedStat_StdDevRelativePercent = ForcedStat_StdDevRelativePercent;
            RetOpts.ForcedStat_TheoStdDevRelativePercent = ForcedStat_TheoStdDevRelativePercent;
			RetOpts.v1_RejectionThreshold = v1_RejectionThreshold;
            RetOpts.v1_StdDevMultiplier = v1_StdDevMultiplier;
            RetOpts.v1_MinSignalError = v1_MinSignalError;
            RetOpts.v2_NumPasses = v2_NumPasses;
            RetOpts.v2_SignalCleanUpThreshold = v2_SignalCleanUpThreshold;
            RetOpts.v2_MinSignalError = v2_MinSignalError;
            RetOpts.HashCode = HashCode; //We can trust our current hash code is enough.
            return RetOpts;
        }

        public void SetVersionNone()
        {
            Version = RawDataCleanUpVersion.None;
            HashCode = ComputeHashCode();
        }

        public void SetVersion0()
        {
            Version = RawDataCleanUpVersion.v0;
            HashCode = ComputeHashCode();
        }

        public void SetVersion1(double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            Version = RawDataCleanUpVersion.v1;
            v1_RejectionThreshold = _RejectionThreshold;
            v1_StdDevMultiplier = _StdDevMultiplier;
            v1_MinSignalError = _MinSignalError;
            SmoothingBreakPoints = _SmoothingBreakPoints;
            // Sorting makes the same breakpoints given in any order hash and compare alike. For
            // example, {3, 1} and {1, 3} both become {1, 3}.
            if (SmoothingBreakPoints != null) { SmoothingBreakPoints.Sort(); }
            HashCode = ComputeHashCode();
        }

        public void SetVersion2(int _NumPasses, double _SignalCleanUpThreshold, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            Version = RawDataCleanUpVersion.v2;
            v2_NumPasses = _NumPasses;
            v2_SignalCleanUpThreshold = _SignalCleanUpThreshold;
            v2_MinSignalError = _MinSignalError;
            SmoothingBreakPoints = _SmoothingBreakPoints;
            if (SmoothingBreakPoints != null) { SmoothingBreakPoints.Sort(); }
            HashCode = ComputeHashCode();
        }

        /// <summary>
        /// Builds the hash as a 17/31 polynomial over the fields. With Version hashing to h, the
        /// first step gives 17 * 31 + h = 527 + h. Each later field multiplies the total by 31 and
        /// adds its own hash, wrapping on overflow in the default unchecked context. Field order
        /// matters, and so does breakpoint order.
        /// </summary>
        private int ComputeHashCode()
        {
            int Ret = 17;
            Ret = Ret * 31 + Version.GetHashCode();
            if (SmoothingBreakPoints != null)
            {
                for (int i = 0; i < SmoothingBreakPoints.Count; i++)
                {
                    Ret = Ret * 31 + SmoothingBreakPoints[i].GetHashCode();
                }
            }
            // A forced statistic adds a term only when set, which matches Equals treating two
            // nulls as equal.
            if (ForcedStat_StdDevRelativePercent.HasValue)
            {
                Ret = Ret * 31 + ForcedStat_StdDevRelativePercent.GetHashCode();
            }
            if (ForcedStat_TheoStdDevRelativePercent.HasValue)
            {
                Ret = Ret * 31 + ForcedStat_TheoStdDevRelativePercent.GetHashCode();
            }
            Ret = Ret * 31 + v1_RejectionThreshold.GetHashCode();
            Ret = Ret * 31 + v1_StdDevMultiplier.GetHashCode();
            Ret = Ret * 31 + v1_MinSignalError.GetHashCode();
            Ret = Ret * 31 + v2_NumPasses.GetHashCode();
            Ret = Ret * 31 + v2_SignalCleanUpThreshold.GetHashCode();
            Ret = Ret * 31 + v2_MinSignalError.GetHashCode();
            return Ret;
        }

        public override int GetHashCode()
        {
            return HashCode;
        }

        /// <summary>
        /// Compares the forced statistics first and then the scalar fields. The breakpoint list
        /// comes last, after the cheaper checks have had a chance to fail. Double.Equals treats NaN
        /// as equal to NaN, which keeps equality consistent with the hash.
        /// </summary>
        public bool Equals(CleanUpRawSignalOptions other)
        {
            if (other == null) { return false;  }

            // The guard lets two unset values pass this field. A set value against an unset one
            // fails, and two set values must be equal.
            if(ForcedStat_StdDevRelativePercent.HasValue || other.ForcedStat_StdDevRelativePercent.HasValue)
            {
                if(!ForcedStat_StdDevRelativePercent.HasValue && other.ForcedStat_StdDevRelativePercent.HasValue) { return false; }
                if(ForcedStat_StdDevRelativePercent.HasValue && !other.ForcedStat_StdDevRelativePercent.HasValue) { return false; }
                if (!ForcedStat_StdDevRelativePercent.Equals(other.ForcedStat_StdDevRelativePercent)) { return false;  }
            }

            if (ForcedStat_TheoStdDevRelativePercent.HasValue || other.ForcedStat_TheoStdDevRelativePercent.HasValue)
            {
                if (!ForcedStat_TheoStdDevRelativePercent.HasValue && other.ForcedStat_TheoStdDevRelativePercent.HasValue) { return false; }
                if (ForcedStat_TheoStdDevRelativePercent.HasValue && !other.ForcedStat_TheoStdDevRelativePercent.HasValue) { return false; }
                if (!ForcedStat_TheoStdDevRelativePercent.Equals(other.ForcedStat_TheoStdDevRelativePercent)) { return false; }
            }

            if (!Version.Equals(other.Version)) { return false; }
            if (!v1_RejectionThreshold.Equals(other.v1_RejectionThreshold)) { return false; }
            if (!v1_StdDevMultiplier.Equals(other.v1_StdDevMultiplier)) { return false; }
            if (!v1_MinSignalError.Equals(other.v1_MinSignalError)) { return false; }
            if (!v2_NumPasses.Equals(other.v2_NumPasses)) { return false; }
            if (!v2_SignalCleanUpThreshold.Equals(other.v2_SignalCleanUpThreshold)) { return false; }
            if (!v2_MinSignalError.Equals(other.v2_MinSignalError)) { return false; }
            // List equality is delegated to the shared helper, including how it handles null
            // lists.
            if (!CachingStore.FastListCompare(SmoothingBreakPoints, other.SmoothingBreakPoints)) { return false; }
            return true;
        }

        /// <summary>
        /// The exact type check means a derived-type instance never equals a base instance, even
        /// when all fields match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            // Returns early for the same instance without comparing any fields.
            if (object.ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != this.GetType()) { return false; }
            return Equals((CleanUpRawSignalOptions)obj);
        }

        /// <summary>
        /// Formats the active version's parameters with three decimals in the current culture.
        /// Breakpoints are reported only as a count, and any forced statistics are appended in
        /// brackets.
        /// </summary>
        public override string ToString()
        {
            int SmoothingBPs = 0;
            if (SmoothingBreakPoints != null) { SmoothingBPs = SmoothingBreakPoints.Count; }
            string ForcedStats = "";
            if (ForcedStat_StdDevRelativePercent.HasValue)
            {
                ForcedStats += "Forced Stats (RSD): " + ((double)ForcedStat_StdDevRelativePercent.Value).ToString("F3") + "%; ";
            }
            if (ForcedStat_TheoStdDevRelativePercent.HasValue)
            {
                ForcedStats += "Forced Stats (RPSD): " + ((double)ForcedStat_TheoStdDevRelativePercent.Value).ToString("F3") + "%; ";
            }
            // Adds the outer brackets only when at least one forced statistic was written.
            if (ForcedStats != "") { ForcedStats = "[" + ForcedStats + "]"; }


            // The None case returns without the forced statistics. Any enum value outside the
            // listed cases falls to the default branch, which prints its name or number.
            switch(Version)
            {
                default:
                    return "[Unknown Raw Signal CleanUp Version: " + Version.ToString() + "]" + ForcedStats;
                case RawDataCleanUpVersion.None:
                    return "[Raw: None]";
                case RawDataCleanUpVersion.v0:
                    return "[Raw: V0]" + ForcedStats;
                case RawDataCleanUpVersion.v1:
                    // The rejection threshold is printed with a percent sign, while the other v1
                    // values are printed bare.
                    return "[Raw: V1 - RejectionThreshold: " + v1_RejectionThreshold.ToString("F3") + "%; StdDevMultiplier: " + v1_StdDevMultiplier.ToString("F3") + "; MinSignalError: " + v1_MinSignalError.ToString("F3") + "; SmoothingBreakPoints(#): " + SmoothingBPs.ToString() + "]" + ForcedStats;
                case RawDataCleanUpVersion.v2:
                    return "[Raw: V2 - NumPasses: " + v2_NumPasses.ToString() + "; SignalCleanUpThreshold: " + v2_SignalCleanUpThreshold.ToString("F3") + "; MinSignalError: " + v2_MinSignalError.ToString("F3") + "; SmoothingBreakPoints(#): " + SmoothingBPs.ToString() + "]" + ForcedStats;
            }

        }
    }

}
