/*
 * Holds the settings for a signal clean-up step: one of four modes, the numeric parameters for the
 * v1 and v2 modes, optional forced relative deviation values and smoothing breakpoints. Callers
 * pick a mode through the SetVersion methods, which store the parameters, sort the breakpoints and
 * recompute a cached hash code. Equality compares every parameter field whatever the mode, while
 * GetHashCode returns the cached value, so the two agree only if the hash was computed after the
 * last field change. Clone makes a copy with its own breakpoint list, and ToString renders a
 * summary for the chosen mode.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Processing.CleanUp
{
    /// <summary>
    /// The v0v1 value combines the v0 and v1 modes, as the Is methods below treat it as belonging
    /// to both.
    /// </summary>
    public enum CleanUpVersion { v0, v1, v2, v0v1 }
    public class CleanUpSignalOptions : IEquatable<CleanUpSignalOptions>
    {
        #region Public Functions
        /// <summary>
        /// True for v0 and v0v1, so a v0v1 option answers true here and in IsV1orV2.
        /// </summary>
        public bool IsV0() => ((Version == CleanUpVersion.v0) | (Version == CleanUpVersion.v0v1));
        /// <summary>
        /// True for v0v1, v1 and v2; false for v0.
        /// </summary>
        public bool IsV1orV2() => ((Version == CleanUpVersion.v0v1) | (Version == CleanUpVersion.v1) || (Version == CleanUpVersion.v2));
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves the field defaults (mode v1 and the values below); the cached hash stays 0 until
        /// a SetVersion method runs.
        /// </summary>
        public CleanUpSignalOptions()
        {

        }
        public CleanUpSignalOptions Clone()
        {
            CleanUpSignalOptions ret = new CleanUpSignalOptions();
            ret.Version = this.Version;
            // A null list stays null in the copy; otherwise a new list is filled, so later sorting
            // or editing of one list does not reach the other.
            if (this.SmoothingBreakPoints != null)
            {
                ret.SmoothingBreakPoints = new List<double>();
                ret.SmoothingBreakPoints.AddRange(this.SmoothingBreakPoints);
            }
            ret.ForcedStat_StdDevRelativePercent = this.ForcedStat_StdDevRelativePercent;
            ret.ForcedStat_TheoStdDevRelativePercent = this.ForcedStat_TheoStdDevRelativePercent;

            ret.v1_RejectionThreshold = this.v1_RejectionThreshold;
            ret.v1_StdDevMultiplier = this.v1_StdDevMultiplier;
            ret.v1_MinSignalError = this.v1_MinSignalError;

            ret.v2_NumPasses = this.v2_NumPasses;
            ret.v2_SignalCleanUpThreshold = this.v2_SignalCleanUpThreshold;
            ret.v2_MinSignalError = this.v2_MinSignalError;
            // The stored hash is copied as is rather than recomputed.
            ret.HashCode = this.HashCode;
            return ret;
        }
        /// <summary>
        /// Changes only the mode; existing v1, v2 and breakpoint values stay and still take part in
        /// equality and hashing.
        /// </summary>
        public void SetVersion0()
        {
            this.Version = CleanUpVersion.v0;
            this.HashCode = ComputeHashCode();
        }
        /// <summary>
        /// SetVersion1 sets the mode to v1 and hashes with it, so the mode is overwritten
        /// afterwards and the hash computed again to reflect v0v1.
        /// </summary>
        public void SetVersion01(double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            SetVersion1(_RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);
            this.Version = CleanUpVersion.v0v1;
            this.HashCode = ComputeHashCode();
        }
        /// <summary>
        /// The breakpoint list is stored by reference, not copied, so the in-place sort also
        /// reorders the caller's list, and later edits by the caller show up here. The v2 fields
        /// are left untouched.
        /// </summary>
        public void SetVersion1(double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            this.Version = CleanUpVersion.v1;
            this.v1_RejectionThreshold = _RejectionThreshold;
            this.v1_StdDevMultiplier = _StdDevMultiplier;
            this.v1_MinSignalError = _MinSignalError;
            this.SmoothingBreakPoints = _SmoothingBreakPoints;
            if (this.SmoothingBreakPoints != null)
            {
                this.SmoothingBreakPoints.Sort(); //ensure the breakpoints are sorted time values
            }
            this.HashCode = ComputeHashCode();
        }
        /// <summary>
        /// Same breakpoint handling as SetVersion1; the v1 fields are left untouched.
        /// </summary>
        public void SetVersion2(int _NumPasses, double _SignalCleanUpThreshold, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            this.Version = CleanUpVersion.v2;
            this.v2_NumPasses = _NumPasses;
            this.v2_SignalCleanUpThreshold = _SignalCleanUpThreshold;
            this.v2_MinSignalError = _MinSignalError;
            this.SmoothingBreakPoints = _SmoothingBreakPoints;
            if (this.SmoothingBreakPoints != null)
            {
                this.SmoothingBreakPoints.Sort(); //ensure the breakpoints are sorted time values
            }
            this.HashCode = ComputeHashCode();
        }
        /// <summary>
        /// Starts at 17 and folds each field in as result * 31 + hash. A null breakpoint list and
        /// an empty one add nothing, so they hash alike; a forced stat without a value is skipped.
        /// Breakpoint order affects the result, which the sorting in the SetVersion methods keeps
        /// consistent.
        /// </summary>
        private int ComputeHashCode()
        {
            int result = 17;
            result = result * 31 + Version.GetHashCode();
            if (SmoothingBreakPoints != null)
            {
                for (int i = 0; i < SmoothingBreakPoints.Count; i++)
                {
                    result = result * 31 + SmoothingBreakPoints[i].GetHashCode();
                }

            }
            if (ForcedStat_StdDevRelativePercent.HasValue)
            {
                result = result * 31 + ForcedStat_StdDevRelativePercent.GetHashCode();
            }
            if (ForcedStat_TheoStdDevRelativePercent.HasValue)
            {
                result = result * 31 + ForcedStat_TheoStdDevRelativePercent.GetHashCode();
            }
            // All six mode parameters are hashed whatever the Version, matching Equals, which also
            // compares them all.
            result = result * 31 + v1_RejectionThreshold.GetHashCode();
            result = result * 31 + v1_StdDevMultiplier.GetHashCode();
            result = result * 31 + v1_MinSignalError.GetHashCode();
            result = result * 31 + v2_NumPasses.GetHashCode();
            result = result * 31 + v2_SignalCleanUpThreshold.GetHashCode();
            result = result * 31 + v2_MinSignalError.GetHashCode();
            return result;
        }
        #endregion

        /// <summary>
        /// Sorted in place by SetVersion1 and SetVersion2; ToString reports only how many there
        /// are.
        /// </summary>
        public List<double> SmoothingBreakPoints;
        public double? ForcedStat_StdDevRelativePercent = null;
        public double? ForcedStat_TheoStdDevRelativePercent = null;


        /// <summary>
        /// A new instance starts in mode v1 with the parameter defaults below.
        /// </summary>
        public CleanUpVersion Version = CleanUpVersion.v1;
        public double v1_RejectionThreshold = 1.0;
        public double v1_StdDevMultiplier = 1.0;
        public double v1_MinSignalError = 1.5;
        public int v2_NumPasses = 3;
        public double v2_SignalCleanUpThreshold = 2.0;
        public double v2_MinSignalError = 1.5;

        /// <summary>
        /// Written only by the SetVersion methods and Clone; direct assignment to the public fields
        /// does not change it.
        /// </summary>
        private int HashCode;
        public override int GetHashCode()
        {
            return this.HashCode;
        }

        public bool Equals(CleanUpSignalOptions other)
        {
            if (other == null)
            {
                return false; ;
            }
            // If only one side has a value the options differ; if both do, the values are
            // compared; if neither does, this check is skipped.
            if (this.ForcedStat_StdDevRelativePercent.HasValue | other.ForcedStat_StdDevRelativePercent.HasValue)
            {
                if ((!this.ForcedStat_StdDevRelativePercent.HasValue) & (other.ForcedStat_StdDevRelativePercent.HasValue))
                {
                    return false;
                }
                if (this.ForcedStat_StdDevRelativePercent.HasValue & (!other.ForcedStat_StdDevRelativePercent.HasValue))
                {
                    return false;
                }
                // Nullable equality goes through double.Equals, which treats NaN as equal to NaN.
                if (!this.ForcedStat_StdDevRelativePercent.Equals(other.ForcedStat_StdDevRelativePercent))
                {
                    return false;
                }
            }
            if (this.ForcedStat_TheoStdDevRelativePercent.HasValue | other.ForcedStat_TheoStdDevRelativePercent.HasValue)
            {
                if ((!this.ForcedStat_TheoStdDevRelativePercent.HasValue) & (other.ForcedStat_TheoStdDevRelativePercent.HasValue))
                {
                    return false;
                }
                if (this.ForcedStat_TheoStdDevRelativePercent.HasValue & (!other.ForcedStat_TheoStdDevRelativePercent.HasValue))
                {
                    return false;
                }
                if (!this.ForcedStat_TheoStdDevRelativePercent.Equals(other.ForcedStat_TheoStdDevRelativePercent))
                {
                    return false;
                }
            }


            // Parameters of every mode are compared, so two v1 options that differ only in their
            // v2 fields are unequal.
            if (!this.Version.Equals(other.Version))
            {
                return false;
            }
            if (!this.v1_RejectionThreshold.Equals(other.v1_RejectionThreshold))
            {
                return false;
            }
            if (!this.v1_StdDevMultiplier.Equals(other.v1_StdDevMultiplier))
            {
                return false;
            }
            if (!this.v1_MinSignalError.Equals(other.v1_MinSignalError))
            {
                return false;
            }
            if (!this.v2_NumPasses.Equals(other.v2_NumPasses))
            {
                return false;
            }
            if (!this.v2_SignalCleanUpThreshold.Equals(other.v2_SignalCleanUpThreshold))
            {
                return false;
            }
            if (!this.v2_MinSignalError.Equals(other.v2_MinSignalError))
            {
                return false;
            }
            // Breakpoints are compared last through the shared list helper.
            if (!CachingStore.FastListCompare(this.SmoothingBreakPoints, other.SmoothingBreakPoints))
            {
                return false;
            }
            return true;
        }


        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance here.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return Equals((CleanUpSignalOptions)obj);
        }


        /// <summary>
        /// Numbers use the F3 format of the current culture; for example a forced RSD of 2.5 adds
        /// "[Forced Stats (RSD): 2.500%; ]" after the mode summary.
        /// </summary>
        public override string ToString()
        {
            int temp = 0;
            // A null breakpoint list is reported as a count of 0.
            if (SmoothingBreakPoints != null)
            {
                temp = SmoothingBreakPoints.Count;
            }
            string OverrideStats = "";
            if (ForcedStat_StdDevRelativePercent.HasValue)
            {
                OverrideStats = OverrideStats + "Forced Stats (RSD): " + ForcedStat_StdDevRelativePercent.Value.ToString("F3") + "%; ";
            }
            if (ForcedStat_TheoStdDevRelativePercent.HasValue)
            {
                OverrideStats = OverrideStats + "Forced Stats (RPSD): " + ForcedStat_TheoStdDevRelativePercent.Value.ToString("F3") + "%; ";
            }
            // The brackets are added only when at least one forced stat is present, so otherwise
            // nothing follows the mode summary.
            if (OverrideStats != "")
            {
                OverrideStats = "[" + OverrideStats + "]";
            }

            switch (this.Version)
            {

                // Reached only for a Version value outside the four named members, which the enum
                // type still allows.
                default:
                    return "[Unknown CleanUp Version: " + Version.ToString() + "]" + OverrideStats;
                case CleanUpVersion.v0:
                    return "[V0 - No Options]" + OverrideStats;
                case CleanUpVersion.v1:
                    // The "%" printed after RejectionThreshold marks that value as a percentage;
                    // the v0v1 case below uses the same layout with a different prefix.
                    return "[V1 - "
                          + "RejectionThreshold: " + v1_RejectionThreshold.ToString("F3")
                          + "%; StdDevMultiplier: " + v1_StdDevMultiplier.ToString("F3")
                          + "; MinSignalError: " + v1_MinSignalError.ToString("F3")
                          + "; SmoothingBreakPoints(#): " + temp.ToString() + "]"
                          + OverrideStats;
                case CleanUpVersion.v0v1:
                    return "[V0+V1 - "
                          + "RejectionThreshold: " + v1_RejectionThreshold.ToString("F3")
                          + "%; StdDevMultiplier: " + v1_StdDevMultiplier.ToString("F3")
                          + "; MinSignalError: " + v1_MinSignalError.ToString("F3")
                          + "; SmoothingBreakPoints(#): " + temp.ToString() + "]"
                          + OverrideStats;
                // The v2 summary shows the pass count as a plain integer and the v1 parameters not
                // at all.
                case CleanUpVersion.v2:
                    return "[V2 - "
                          + "NumPasses: " + v2_NumPasses.ToString()
                          + "; SignalCleanUpThreshold: " + v2_SignalCleanUpThreshold.ToString("F3")
                          + "; MinSignalError: " + v2_MinSignalError.ToString("F3")
                          + "; SmoothingBreakPoints(#): " + temp.ToString() + "]"
                          + OverrideStats;
            }
        }
    }
}
