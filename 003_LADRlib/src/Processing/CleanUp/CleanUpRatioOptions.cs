/*
 * Holds the noise-removal settings for two mass signals (A and B) plus the parameters of a ratio
 * clean-up pass in one of two versions, and supports copying, value equality and hashing. Per-mass
 * settings are delegated to CleanUpRawSignalOptions through its Clone, SetVersion*, IsV0, Equals,
 * GetHashCode and ToString. Every Set method first recreates a null mass option, then changes
 * fields, then refreshes the private HashCode field. Equality and hashing cover both the v1 and
 * the v2 parameter groups whatever RatioVersion is, so two instances with the same active version
 * can still differ through the inactive group.
 */
using System;
using System.Collections.Generic;

namespace LADRlib.Processing.CleanUp
{
    /// <summary>
    /// Container class to carry cleaning parameters for both mass signals and also ratio signals.
    /// For the ratio signal, the order of the noise removal is mass signal then ratio signal
    /// </summary>
    [Serializable]
    public class CleanUpRatioOptions : IEquatable<CleanUpRatioOptions>
    {
        /// <summary>
        /// Both mass option objects start non-null. The Set methods recreate them if they were
        /// nulled, and Clone, Equals, hashing and ToString each handle a null value instead of
        /// throwing.
        /// </summary>
        public CleanUpRawSignalOptions MassACleanUp = new CleanUpRawSignalOptions();
        public CleanUpRawSignalOptions MassBCleanUp = new CleanUpRawSignalOptions();

        /// <summary>
        /// Only ToString looks at RatioVersion to choose between the v1_ and v2_ groups; both
        /// groups are always copied, hashed and compared.
        /// </summary>
        public RatioCleanUpVersion RatioVersion = RatioCleanUpVersion.None;

        // for ratio version = v1 
        public double v1_RejectionThreshold = 1.0;
        public double v1_StdDevMultiplier = 1.0;
        public double v1_MinSignalError = 1.5;

        // for ratio version = v2
        public int v2_NumPasses = 3;
        public double v2_SignalCleanUpThreshold = 2.0;
        public double v2_MinSignalError = 1.5;

        // applicable to both ratio versions
        public List<double> SmoothingBreakPoints = null; // times in seconds where breaks in smooth data are considered (for example, magnet switching)

        /// <summary>
        /// Null means no forced value. A forced value takes part in equality, hashing and ToString,
        /// which prints it with three decimals and a percent sign.
        /// </summary>
        public double? ForcedStat_StdDevRelativePercent = null;   // forced value for StdDevRelativePercent on ratios
        public double? ForcedStat_TheoStdDevRelativePercent = null;   // forced value for TheoStdDevRelativePercent on ratios


        /// <summary>
        /// Returns false when the mass A options are null rather than throwing; otherwise the
        /// answer comes from IsV0.
        /// </summary>
        public bool MassAIsV0()
        {
            if (MassACleanUp == null) return false;
            return MassACleanUp.IsV0();
        }

        public bool MassBIsV0()
        {
            if (MassBCleanUp == null) return false;
            return MassBCleanUp.IsV0();
        }

        /// <summary>
        /// True when at least one of the two masses is set to version 0.
        /// </summary>
        public bool EitherMassIsV0()
        {
            return MassAIsV0() || MassBIsV0();
        }

        public bool RatioIsV1()
        {
            return RatioVersion == RatioCleanUpVersion.v1;
        }

        public bool RatioIsV2()
        {
            return RatioVersion == RatioCleanUpVersion.v2;
        }

        /// <summary>
        /// False for None and for any enum value other than v1 or v2.
        /// </summary>
        public bool RatioIsV1orV2()
        {
            return RatioIsV1() || RatioIsV2();
        }

        /// <summary>
        /// Mass options are copied through their own Clone. When a source mass option is null, the
        /// clone keeps the default object it got from its field initializer.
        /// </summary>
        public CleanUpRatioOptions Clone()
        {
            CleanUpRatioOptions clone = new CleanUpRatioOptions();

            if (MassACleanUp != null)
            {
                clone.MassACleanUp = MassACleanUp.Clone();
            }

            if (MassBCleanUp != null)
            {
                clone.MassBCleanUp = MassBCleanUp.Clone();
            }

            clone.RatioVersion = RatioVersion;

            // Copying into a new list keeps the two objects independent, so a later in-place Sort
            // on either list does not reorder the other.
            if (SmoothingBreakPoints != null)
            {
                clone.SmoothingBreakPoints = new List<double>();
                clone.SmoothingBreakPoints.AddRange(SmoothingBreakPoints);
            }

            clone.ForcedStat_StdDevRelativePercent = ForcedStat_StdDevRelativePercent;
            clone.ForcedStat_TheoStdDevRelativePercent = ForcedStat_TheoStdDevRelativePercent;

            clone.v1_RejectionThreshold = v1_RejectionThreshold;
            clone.v1_StdDevMultiplier = v1_StdDevMultiplier;
            clone.v1_MinSignalError = v1_MinSignalError;

            clone.v2_NumPasses = v2_NumPasses;
            clone.v2_SignalCleanUpThreshold = v2_SignalCleanUpThreshold;
            clone.v2_MinSignalError = v2_MinSignalError;

            // this must be done last
            clone.HashCode = HashCode;

            return clone;
        }

        /// <summary>
        /// Resets both masses and the ratio to None but leaves the v1/v2 parameters, break points
        /// and forced stats as they are, so those still affect Equals and the hash.
        /// </summary>
        public void SetVersionNone()
        {
            if (MassACleanUp == null) MassACleanUp = new CleanUpRawSignalOptions();
            if (MassBCleanUp == null) MassBCleanUp = new CleanUpRawSignalOptions();

            MassACleanUp.SetVersionNone();
            MassBCleanUp.SetVersionNone();

            RatioVersion = RatioCleanUpVersion.None;

            HashCode = ComputeHashCode();
        }



        /// <summary>
        /// Only a mass whose flag is true is changed; the other mass keeps its current settings.
        /// Ratio settings are untouched.
        /// </summary>
        public void SetRawVersion0(bool MassA, bool MassB)
        {
            if (MassACleanUp == null) MassACleanUp = new CleanUpRawSignalOptions();
            if (MassBCleanUp == null) MassBCleanUp = new CleanUpRawSignalOptions();

            if (MassA == true) MassACleanUp.SetVersion0();
            if (MassB == true) MassBCleanUp.SetVersion0();

            HashCode = ComputeHashCode();
        }


        /// <summary>
        /// The same break point list reference is handed to both masses when both flags are true.
        /// </summary>
        public void SetRawVersion1(bool MassA, bool MassB, double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            if (MassACleanUp == null) MassACleanUp = new CleanUpRawSignalOptions();
            if (MassBCleanUp == null) MassBCleanUp = new CleanUpRawSignalOptions();

            if (MassA == true) MassACleanUp.SetVersion1(_RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);
            if (MassB == true) MassBCleanUp.SetVersion1(_RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);

            HashCode = ComputeHashCode();
        }


        public void SetRawVersion2(bool MassA, bool MassB, int _NumPasses, double _SignalCleanUpThreshold, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            if (MassACleanUp == null) MassACleanUp = new CleanUpRawSignalOptions();
            if (MassBCleanUp == null) MassBCleanUp = new CleanUpRawSignalOptions();

            if (MassA == true) MassACleanUp.SetVersion2(_NumPasses, _SignalCleanUpThreshold, _MinSignalError, _SmoothingBreakPoints);
            if (MassB == true) MassBCleanUp.SetVersion2(_NumPasses, _SignalCleanUpThreshold, _MinSignalError, _SmoothingBreakPoints);

            HashCode = ComputeHashCode();
        }

        /// <summary>
        /// Both called methods already refresh HashCode; the final refresh keeps it matched to the
        /// combined state.
        /// </summary>
        public void SetRawVersion0RatioVersion1(bool MassA, bool MassB, double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            SetRawVersion0(MassA, MassB);
            SetRatioVersion1(_RejectionThreshold, _StdDevMultiplier, _MinSignalError, _SmoothingBreakPoints);

            HashCode = ComputeHashCode();
        }

        /// <summary>
        /// The caller's list is stored by reference and sorted in place, so the caller sees it
        /// reordered and any later change to it shows up here. Sorting keeps the order-sensitive
        /// hash consistent for equal sets of break points. Null is allowed and skips the sort.
        /// </summary>
        public void SetRatioVersion1(double _RejectionThreshold, double _StdDevMultiplier, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            RatioVersion = RatioCleanUpVersion.v1;

            v1_RejectionThreshold = _RejectionThreshold;
            v1_StdDevMultiplier = _StdDevMultiplier;
            v1_MinSignalError = _MinSignalError;

            SmoothingBreakPoints = _SmoothingBreakPoints;
            if (SmoothingBreakPoints != null) SmoothingBreakPoints.Sort();

            HashCode = ComputeHashCode();
        }

        /// <summary>
        /// v1 and v2 share one SmoothingBreakPoints field, so switching versions replaces the break
        /// points set for the other version. The v1 parameters are kept.
        /// </summary>
        public void SetRatioVersion2(int _NumPasses, double _SignalCleanUpThreshold, double _MinSignalError, List<double> _SmoothingBreakPoints)
        {
            RatioVersion = RatioCleanUpVersion.v2;

            v2_NumPasses = _NumPasses;
            v2_SignalCleanUpThreshold = _SignalCleanUpThreshold;
            v2_MinSignalError = _MinSignalError;

            SmoothingBreakPoints = _SmoothingBreakPoints;
            if (SmoothingBreakPoints != null) SmoothingBreakPoints.Sort();

            HashCode = ComputeHashCode();
        }



        /// <summary>
        /// Uses the multiply-by-31-and-add scheme seeded with 17 inside unchecked, so overflow
        /// wraps instead of throwing. For example, the first step with mass A present gives 17*31 +
        /// hA = 527 + hA. Null mass options and null forced stats are skipped rather than mixed in
        /// as a constant. Break points are folded in list order, so the same values in another
        /// order hash differently.
        /// </summary>
        private int ComputeHashCode()
        {
            unchecked
            {
                int hash = 17;

                if (MassACleanUp != null)
                {
                    hash = (hash * 31) + MassACleanUp.GetHashCode();
                }

                if (MassBCleanUp != null)
                {
                    hash = hash * 31 + MassBCleanUp.GetHashCode();
                }

                hash = hash * 31 + RatioVersion.GetHashCode();

                if (SmoothingBreakPoints != null)
                {
                    for (int i = 0; i < SmoothingBreakPoints.Count; i++)
                    {
                        hash = hash * 31 + SmoothingBreakPoints[i].GetHashCode();
                    }
                }

                if (ForcedStat_StdDevRelativePercent != null) hash = hash * 31 + ForcedStat_StdDevRelativePercent.GetHashCode();
                if (ForcedStat_TheoStdDevRelativePercent != null) hash = hash * 31 + ForcedStat_TheoStdDevRelativePercent.GetHashCode();

                hash = hash * 31 + v1_RejectionThreshold.GetHashCode();
                hash = hash * 31 + v1_StdDevMultiplier.GetHashCode();
                hash = hash * 31 + v1_MinSignalError.GetHashCode();

                hash = hash * 31 + v2_NumPasses.GetHashCode();
                hash = hash * 31 + v2_SignalCleanUpThreshold.GetHashCode();
                hash = hash * 31 + v2_MinSignalError.GetHashCode();

                return hash;
            }
        }

        // this is computed once when the data is initially created. Never change anything in 
        // this object after this
        private int HashCode;

        /// <summary>
        /// Recomputes from the current fields on every call instead of returning the cached
        /// HashCode field, so direct writes to the public fields are still reflected.
        /// </summary>
        public override int GetHashCode()
        {
            return ComputeHashCode();
        }

        /// <summary>
        /// For IEquatable interface
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(CleanUpRatioOptions other)
        {
            if (other == null)
            {
                return false;
            }

            // This block runs only when at least one side has a value. The two null-mismatch
            // checks mean the last line compares values only when both sides are set.
            if (ForcedStat_StdDevRelativePercent != null || other.ForcedStat_StdDevRelativePercent != null)
            {
                if (ForcedStat_StdDevRelativePercent == null && other.ForcedStat_StdDevRelativePercent != null) return false;
                if (ForcedStat_StdDevRelativePercent != null && other.ForcedStat_StdDevRelativePercent == null) return false;
                if (ForcedStat_StdDevRelativePercent.Equals(other.ForcedStat_StdDevRelativePercent) == false) return false;
            }

            if (ForcedStat_TheoStdDevRelativePercent != null || other.ForcedStat_TheoStdDevRelativePercent != null)
            {
                if (ForcedStat_TheoStdDevRelativePercent == null && other.ForcedStat_TheoStdDevRelativePercent != null) return false;
                if (ForcedStat_TheoStdDevRelativePercent != null && other.ForcedStat_TheoStdDevRelativePercent == null) return false;
                if (ForcedStat_TheoStdDevRelativePercent.Equals(other.ForcedStat_TheoStdDevRelativePercent) == false) return false;
            }

            if (MassACleanUp != null || other.MassACleanUp != null)
            {
                if (MassACleanUp == null && other.MassACleanUp != null) return false;
                if (MassACleanUp != null && other.MassACleanUp == null) return false;
                if (MassACleanUp.Equals(other.MassACleanUp) == false) return false;
            }

            if (MassBCleanUp != null || other.MassBCleanUp != null)
            {
                if (MassBCleanUp == null && other.MassBCleanUp != null) return false;
                if (MassBCleanUp != null && other.MassBCleanUp == null) return false;
                if (MassBCleanUp.Equals(other.MassBCleanUp) == false) return false;
            }

            if (RatioVersion.Equals(other.RatioVersion) == false) return false;

            if (v1_RejectionThreshold.Equals(other.v1_RejectionThreshold) == false) return false;
            if (v1_StdDevMultiplier.Equals(other.v1_StdDevMultiplier) == false) return false;
            if (v1_MinSignalError.Equals(other.v1_MinSignalError) == false) return false;

            if (v2_NumPasses.Equals(other.v2_NumPasses) == false) return false;
            if (v2_SignalCleanUpThreshold.Equals(other.v2_SignalCleanUpThreshold) == false) return false;
            if (v2_MinSignalError.Equals(other.v2_MinSignalError) == false) return false;

            // The break point lists are compared by CachingStore.FastListCompare, which also
            // receives the null cases.
            if (CachingStore.FastListCompare(SmoothingBreakPoints, other.SmoothingBreakPoints) == false) return false;

            return true;
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a derived type never equals a
        /// base instance even with equal fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CleanUpRatioOptions)obj);
        }

        /// <summary>
        /// Output is the mass A text, the mass B text, a ratio bracket, then the forced-stat
        /// bracket. For example, RatioVersion None with no forced stats gives RawA + RawB +
        /// "[Ratios: None]".
        /// </summary>
        public override string ToString()
        {
            int NumBreakPoints = 0;
            if (SmoothingBreakPoints != null)
            {
                NumBreakPoints = SmoothingBreakPoints.Count;
            }

            string Forced = "";

            if (ForcedStat_StdDevRelativePercent != null) Forced = Forced + "Forced Stats (RSD): " + ForcedStat_StdDevRelativePercent.Value.ToString("F3") + "%; ";
            if (ForcedStat_TheoStdDevRelativePercent != null) Forced = Forced + "Forced Stats (RPSD): " + ForcedStat_TheoStdDevRelativePercent.Value.ToString("F3") + "%; ";

            // The brackets are added only when at least one forced value was printed, so without
            // forced stats nothing is appended.
            if (Forced != "") Forced = "[" + Forced + "]";

            string RawA = "";
            if (MassACleanUp != null)
            {
                RawA += MassACleanUp.ToString();
            }
            else
            {
                RawA += "[MassA: None]";
            }

            string RawB = "";
            if (MassBCleanUp != null)
            {
                RawB += MassBCleanUp.ToString();
            }
            else
            {
                RawB += "[MassB: None]";
            }


            // The default branch handles enum values outside None, v1 and v2, for example a value
            // cast from an integer.
            switch (RatioVersion)
            {
                default:
                    return RawA + RawB + "[Unknown Ratio CleanUp Version: " + RatioVersion.ToString() + "]" + Forced;
                case RatioCleanUpVersion.None:
                    return RawA + RawB + "[Ratios: None]" + Forced;
                case RatioCleanUpVersion.v1:
                    return RawA + RawB + "[Ratios: V1 - RejectionThreshold: " + v1_RejectionThreshold.ToString("F3") + "%; StdDevMultiplier: " + v1_StdDevMultiplier.ToString("F3") 
                        + "; MinSignalError: " + v1_MinSignalError.ToString("F3") + "; SmoothingBreakPoints(#): " + NumBreakPoints.ToString() + "]" + Forced;
                case RatioCleanUpVersion.v2:
                    return RawA + RawB + "[Ratios: V2 - NumPasses: " + v2_NumPasses.ToString() + "; SignalCleanUpThreshold: " + v2_SignalCleanUpThreshold.ToString("F3")
                        + "; MinSignalError: " + v2_MinSignalError.ToString("F3") + "; SmoothingBreakPoints(#): " + NumBreakPoints.ToString() + "]" + Forced;
            }
        }
    }
}
