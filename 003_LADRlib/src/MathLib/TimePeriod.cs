using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.MathLib
{
    /// <summary>
    /// A span between two double time points. Set and the two-argument constructor reject NaN or
    /// infinite ends and swap them so StartTime &lt;= EndTime. Writing the public fields directly
    /// skips both steps.
    /// </summary>
    [Serializable()]
    public class TimePeriod : IComparable<TimePeriod>, IComparable<double>, System.IEquatable<TimePeriod>
    {
        /// <summary>
        /// Begining point for the timeperiod
        /// </summary>
        public double StartTime;
        /// <summary>
        /// Ending point for the timeperiod
        /// </summary>
        public double EndTime;

        public TimePeriod Clone()
        {
            // The initializer writes the fields directly, so the copy gets no validity check and
            // no reordering. It holds exactly what this instance holds.
            return new TimePeriod() { StartTime = this.StartTime, EndTime = this.EndTime };
        }

        [System.Xml.Serialization.XmlIgnore]
        public double TotalTimeSpan // Time period duration
        {
            get
            {
                return this.EndTime - this.StartTime;
            }
            set
            {
                // A negative duration is ignored and the period stays as it is. For example, Start
                // 2 with a value of 3 gives End 5.
                if (value < 0) { return; }
                double temp = this.StartTime + value;
                // This goes through Set, so an infinite sum throws instead of being stored.
                this.Set(this.StartTime, temp);
            }
        }

        /// <summary>
        /// Shifts the Time Period by a constant amount of time
        /// </summary>
        /// <param name="Time">The amount of time in seconds to shift the TimePeriod</param>
        /// <returns>A new timeperod that is this Time Period with only the Start and End times shifted</returns>
        public TimePeriod Shift(double Time)
        {
            // Shifting 2→5 by 1.5 gives 3.5→6.5. The constructor validates, so a NaN shift throws.
            return new TimePeriod(this.StartTime + Time, this.EndTime + Time);
        }
        /// <summary>
        /// Expands the Time Period by a constant amount of time in each direction
        /// </summary>
        /// <param name="Time">The amount of time in seconds to add to either end of the Time Period</param>
        /// <returns>A new TimePeriod that is this Time Period with only the Start and End times expanded</returns>
        public TimePeriod Expand(double Time)
        {
            // Expanding 2→5 by 1 gives 1→6. A negative amount shrinks the period, and once it
            // passes the midpoint the ends swap: -2 gives 4→3, which is stored as 3→4.
            return new TimePeriod(this.StartTime - Time, this.EndTime + Time);
        }

        /// <summary>
        /// Makes a new timeperiod that is the overall span joining the two existing timeperiods.
        /// </summary>
        /// <param name="aTP"></param>
        public void Join(TimePeriod aTP)
        {
            // This changes this instance. A null argument leaves it unchanged.
            if (aTP == null) { return; }
            // Taking the min and max of all four points works even if the fields are out of order.
            // Any gap is absorbed: 1→2 joined with 5→6 gives 1→6.
            List<double> temp = new List<double>(4) { this.StartTime, this.EndTime, aTP.StartTime, aTP.EndTime };
            this.StartTime = temp.Min();
            this.EndTime = temp.Max();
        }

        /// <summary>
        /// The times are made relative to this StartTime. With this at 10→20, an absolute 12→15
        /// becomes 2→5.
        /// </summary>
        public TimePeriod GetRelativeTimeperiod(TimePeriod AbsoluteTimeperiod)
        {
            return new TimePeriod(this.GetRelativeTimepoint(AbsoluteTimeperiod.StartTime), this.GetRelativeTimepoint(AbsoluteTimeperiod.EndTime));
        }
        public TimePeriod GetAbsoluteTimeperiod(TimePeriod RelativeTimeperiod)
        {
            // This reverses the relative mapping: with this at 10→20, a relative 2→5 becomes
            // 12→15.
            return new TimePeriod(this.GetAbsoluteTimepoint(RelativeTimeperiod.StartTime), this.GetAbsoluteTimepoint(RelativeTimeperiod.EndTime));
        }

        public double GetRelativeTimepoint(double AbsoluteTimePoint)
        {
            double relTimePoint = AbsoluteTimePoint - this.StartTime;
            return relTimePoint;
        }
        public double GetAbsoluteTimepoint(double RelativeTimePoint)
        {
            double absTimePoint = this.StartTime + RelativeTimePoint;
            return absTimePoint;
        }

        /// <summary>
        /// This leaves both times at 0. A parameterless constructor is needed by XmlSerializer.
        /// </summary>
        public TimePeriod()
        { }
        public TimePeriod(double Start, double End)
        {
            this.Set(Start, End);
        }

        public void Set(TimePeriod NewValue)
        {
            this.Set(NewValue.StartTime, NewValue.EndTime);
        }
        public void Set(double Start, double End)
        {
            this.StartTime = Start;
            this.EndTime = End;
            // The fields are written before this check, so when it throws the instance keeps the
            // rejected values.
            if (!IsValid()) { throw new Exception("Programming error: Invalid timespan." + this.ToString()); }
            // Reversed input is accepted: (5, 2) is stored as 2→5.
            this.AutoOrder();
        }

        public bool IsValid()
        {
            if (double.IsNaN(this.StartTime) || double.IsInfinity(this.StartTime))
            {
                return false;
            }
            if (double.IsNaN(this.EndTime) || double.IsInfinity(this.EndTime))
            {
                return false;
            }
            return true;
        }
        public override string ToString()
        {
            // Equal ends print as »x«, the point form that SetFromString reads back. The test uses
            // exact double equality, not TimePointComparison.
            if (this.StartTime == this.EndTime)
            {
                return "»" + this.StartTime.ToString() + "«";
            }
            // The numbers use the current culture, and the arrow is the separator SetFromString
            // splits on.
            return this.StartTime.ToString() + " → " + this.EndTime.ToString();
        }
        public string ToString(string Formatter)
        {
            if (this.StartTime == this.EndTime)
            {
                return "»" + this.StartTime.ToString(Formatter) + "«";
            }
            return this.StartTime.ToString(Formatter) + " → " + this.EndTime.ToString(Formatter);
        }
        public bool SetFromString(string NewValue)
        {
            if (string.IsNullOrEmpty(NewValue) | string.IsNullOrWhiteSpace(NewValue)) { return false; }

            // '>' is accepted as an alternative separator. Because empty entries are dropped, a
            // doubled separator still yields two parts.
            if (NewValue.Contains('→') | NewValue.Contains('>'))
            {
                string[] temp = NewValue.Split(new char[] { '→', '>' }, StringSplitOptions.RemoveEmptyEntries);

                // Anything other than exactly two non-empty parts is rejected.
                if (temp.Length != 2) { return false; }

                double start;
                double end;

                if(Misc.Parsing.TryParseDouble(temp[0], out start) &
                   Misc.Parsing.TryParseDouble(temp[1], out end))
                {
                    // Set reorders the values, so "5 → 2" is stored as 2→5.
                    this.Set(start, end);
                    return true;
                }                
            }
            else if (NewValue.Contains("»") & NewValue.Contains("«"))
            {
                double temp;
                // Only the markers at either end are trimmed off before parsing.
                if (Misc.Parsing.TryParseDouble(NewValue.Trim('»', '«'), out temp))
                {
                    this.Set(temp,temp);
                    return true;
                }                
            }
            // On every failure path this instance is left unchanged.
            return false;
        }

        public bool Contains(double TimePoint)
        {
            // Both ends are inclusive.
            if (TimePointComparison.GreaterThanOrEqualTo(TimePoint, this.StartTime) && TimePointComparison.LessThanOrEqualTo(TimePoint, this.EndTime))
            {
                return true;
            }
            else { return false; }
        }

        public bool Contains(TimePeriod _TimePeriod)
        {
            if (_TimePeriod == null) { return false; }
            // The period counts as contained only when both of its endpoints fall inside this one.
            return this.Contains(_TimePeriod.StartTime) && this.Contains(_TimePeriod.EndTime);
        }

        /// <summary>
        /// Automatically ensures that the Starttime is before the EndTime
        /// </summary>
        public void AutoOrder()
        {
            // The ends swap only when they are strictly reversed; equal ends are left alone.
            if (this.EndTime < this.StartTime)
            {
                //then swap them!
                double End = this.StartTime;
                this.StartTime = this.EndTime;
                this.EndTime = End;
            }
        }

        /// <summary>
        /// Tests to see if this timeperiod intersects with another TimePeriod
        /// </summary>
        /// <param name="OtherTimeperiod">The other TimePeriod to test for intersection with</param>
        /// <returns>True if this TimePeriod overlaps the other TimePeriod in any way</returns>
        public bool Intersects(TimePeriod OtherTimeperiod)
        {
            // Periods that only touch do not intersect: 0→5 and 5→8 give false. A period that
            // fully encloses this one gives true.
            if (OtherTimeperiod == null) { return false; }
            //TimePeriod other starts after.
            if (TimePointComparison.GreaterThanOrEqualTo(OtherTimeperiod.StartTime, this.EndTime) && TimePointComparison.GreaterThanOrEqualTo(OtherTimeperiod.EndTime, this.EndTime))
            { return false; }

            //TimePeriod other ends before.
            if (TimePointComparison.LessThanOrEqualTo(OtherTimeperiod.StartTime, this.StartTime) && TimePointComparison.LessThanOrEqualTo(OtherTimeperiod.EndTime, this.StartTime))
            { return false; }

            return true;
        }

        /// <summary>
        /// The midpoint of this time period.
        /// </summary>
        public double MidPoint
        {
            get
            {
                // For 2→6 the midpoint is 4.
                return (this.EndTime + this.StartTime) / 2d;
            }
        }
        /// <summary>
        /// Returns true if the time point is closer to the starttime than the end.
        /// </summary>
        /// <param name="TimePoint"></param>
        /// <returns></returns>
        public bool ClosestToStart(double TimePoint)
        {
            // A point exactly at the midpoint counts as closest to the start, so this and
            // ClosestToEnd never both return true.
            return TimePoint <= this.MidPoint;
        }
        /// <summary>
        /// Returns true if the time point is cloester to the end than the start.
        /// </summary>
        /// <param name="TimePoint"></param>
        /// <returns></returns>
        public bool ClosestToEnd(double TimePoint)
        {
            return TimePoint > this.MidPoint;
        }

        //This is for List.Sort() list.OrderBy(TimePeriod => TimePeriod).ToList(), and Array.Sort()
        public int CompareTo(TimePeriod obj)
        {
            // Only StartTime is compared, so 1→2 and 1→9 sort as equal even though == says they
            // differ. A null argument throws.
            return this.StartTime.CompareTo(obj.StartTime);
        }

        public int CompareTo(double TimePoint)
        {
            return this.StartTime.CompareTo(TimePoint);
        }

        internal bool StandardEquals(TimePeriod Comparison)
        {
            // Both ends are compared through TimePointComparison rather than with ==.
            if (TimePointComparison.Equals(Comparison.StartTime, this.StartTime) && TimePointComparison.Equals(Comparison.EndTime, this.EndTime))
            { return true; }
            return false;
        }
        public static bool operator ==(TimePeriod a, TimePeriod b)
        {
            // The reference check covers two nulls. The object casts below keep this operator from
            // calling itself.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.StandardEquals(b);
        }

        public static bool operator !=(TimePeriod a, TimePeriod b)
        {
            return !(a == b);
        }        
        public override bool Equals(System.Object obj)
        {
            if (obj == null) { return false; }

            TimePeriod p = obj as TimePeriod;
            if ((object)p == null) { return false; }

            return this.StandardEquals(p);
        }

        public bool Equals(TimePeriod p)
        {
            if ((object)p == null) { return false; }

            return this.StandardEquals(p);
        }
        public override int GetHashCode()
        {
            // Both fields are mixed with 17/31 so that swapped start and end values hash
            // differently. Each is rounded to steps of the TimePointComparison precision first,
            // so periods that differ by a rounding error, and compare equal, hash alike.
            int hash = 17;
            hash = hash * 31 + Math.Round(this.StartTime / TimePointComparison.DefaultTimingPrecision).GetHashCode();
            hash = hash * 31 + Math.Round(this.EndTime / TimePointComparison.DefaultTimingPrecision).GetHashCode();
            return hash;
        }
        
        public class EqualityComparer : IEqualityComparer<TimePeriod>
        {
            public bool Equals(TimePeriod x, TimePeriod y)
            {
                return TimePointComparison.Equals(x.StartTime, y.StartTime) && TimePointComparison.Equals(x.EndTime, y.EndTime);
            }

            public int GetHashCode(TimePeriod x)
            {
                return x.GetHashCode();
            }
        }
    }
}
