using System;
using System.Collections.Generic;
using System.Linq;


namespace LADRlib.MathLib
{
    /// <summary>
    /// ON is when the value is True and OFF is when the
    /// value is False.
    /// </summary>

    /// <summary>
    /// Static core functions for set interaction theory (SIT).
    /// Although the code here is generic to lists of time periods,
    /// it is meant to be used within a [TimeStamp,TimePeriods] 
    /// collection where the small number of TimePeriods in each member
    /// of the collection represent the set of said time periods
    /// that were true during the moment in time described by the
    /// time stamp.
    /// 
    /// Once multiple SIT operations are used in a chain, such as
    /// SIT_AND( SIT_NOT( a, b ), SIT_OR( c, d ) ), an accumulated error
    /// will start to develop in the output time periods.  Most user 
    /// implementations will periodically normalize the operations used.
    /// </summary>
    public static class TimePeriodInteractions
    {
        /// <summary>
        /// Returns the periods where A is on and B is off. Inputs are cleaned, merged and never
        /// modified.
        /// </summary>
        public static List<TimePeriod> NOT( List<TimePeriod> ListA, 
            List<TimePeriod> ListB )
        {
            List<TimePeriodEvent> TimeLine = ReduceToEvents(ListA, ListB);
            List<TimePeriod> NewTimes = new List<TimePeriod>();

            bool ListA_Value = false;
            bool ListB_Value = false;

            TimePeriod TempPeriod = null;

            foreach( TimePeriodEvent CurrentTPE in TimeLine )
            {
                switch( CurrentTPE.List )
                {
                    case WhichList.ListA :
                        ListA_Value = ( CurrentTPE.Event == EventType.On );
                        break;
                    case WhichList.ListB :
                        ListB_Value = ( CurrentTPE.Event == EventType.On );
                        break;
                }

                //When A is true and B is false, this is an on event
                //The first on event creates a new timeperiod of 0 length
                if ((ListA_Value) & (!ListB_Value) & (TempPeriod == null))
                { TempPeriod = new TimePeriod(CurrentTPE.Timepoint, CurrentTPE.Timepoint); }

                //When the expression is no longer true, a timeperiod can be ended
                if (((!ListA_Value) | (ListB_Value)) & (TempPeriod != null))
                {
                    TempPeriod.EndTime = CurrentTPE.Timepoint;
                    NewTimes.Add(TempPeriod);
                    TempPeriod = null;
                }
            }

            int j;
            // Zero length periods can appear when an on and an off condition fall at the same time
            // point, so they are dropped from the result.
            for( j = ( NewTimes.Count - 1 ); j >= 0; j-- )
                if( NewTimes[ j ].TotalTimeSpan == 0 )
                    NewTimes.RemoveAt( j );

            return NewTimes;
        }

        public static List<TimePeriod> AND( List<TimePeriod> ListA,
            List<TimePeriod> ListB )
        {
            List<TimePeriodEvent> TimeLine = ReduceToEvents( ListA, ListB );
            List<TimePeriod> NewTimes = new List<TimePeriod>();

            bool ListA_Value = false;
            bool ListB_Value = false;

            TimePeriod TempPeriod = null;

            foreach( TimePeriodEvent CurrentTPE in TimeLine )
            {
                switch( CurrentTPE.List )
                {
                    case WhichList.ListA:
                        ListA_Value = ( CurrentTPE.Event == EventType.On );
                        break;
                    case WhichList.ListB:
                        ListB_Value = ( CurrentTPE.Event == EventType.On );
                        break;
                }

                //When A is true and B is true, this is an on event
                //The first on event creates a new timeperiod of 0 length
                if ((CurrentTPE.Event == EventType.On) 
                    & ListA_Value & ListB_Value
                    & (TempPeriod == null))
                { TempPeriod = new TimePeriod(CurrentTPE.Timepoint, CurrentTPE.Timepoint); }

                //When the expression is no longer true, a timeperiod can be ended
                if (  (CurrentTPE.Event == EventType.Off)
                    & (!ListA_Value | !ListB_Value)
                    & (TempPeriod != null) )
                {
                    TempPeriod.EndTime = CurrentTPE.Timepoint;
                    NewTimes.Add( TempPeriod );
                    TempPeriod = null;
                }
            }

            int j;
            for (j = (NewTimes.Count - 1); j >= 0; j--)
                if (NewTimes[j].TotalTimeSpan == 0)
                    NewTimes.RemoveAt(j);

            return NewTimes;
        }

        public static List<TimePeriod> OR( List<TimePeriod> ListA,
            List<TimePeriod> ListB )
        {
            List<TimePeriodEvent> TimeLine = ReduceToEvents( ListA, ListB );
            List<TimePeriod> NewTimes = new List<TimePeriod>();

            bool ListA_Value = false;
            bool ListB_Value = false;

            TimePeriod TempPeriod = null;

            foreach (TimePeriodEvent CurrentTPE in TimeLine)
            {
                switch (CurrentTPE.List)
                {
                    case WhichList.ListA:
                        ListA_Value = (CurrentTPE.Event == EventType.On);
                        break;
                    case WhichList.ListB:
                        ListB_Value = (CurrentTPE.Event == EventType.On);
                        break;
                }

                //When A is true or B is true, this is an on event
                //The first on event creates a new timeperiod of 0 length
                if ((CurrentTPE.Event == EventType.On)
                    & (ListA_Value | ListB_Value)
                    & (TempPeriod == null))
                { TempPeriod = new TimePeriod(CurrentTPE.Timepoint, CurrentTPE.Timepoint); }

                //When the expression is no longer true, a timeperiod can be ended
                if ((CurrentTPE.Event == EventType.Off)
                    & (!ListA_Value & !ListB_Value)
                    & (TempPeriod != null))
                {
                    TempPeriod.EndTime = CurrentTPE.Timepoint;
                    NewTimes.Add(TempPeriod);
                    TempPeriod = null;
                }
            }

            int j;
            for (j = (NewTimes.Count - 1); j >= 0; j--)
                if (NewTimes[j].TotalTimeSpan == 0)
                    NewTimes.RemoveAt(j);

            return NewTimes;
        }
       
        /// <summary>
        /// Null inputs count as empty lists. The lists are copied, so the caller's lists are
        /// neither pruned nor merged.
        /// </summary>
        private static List<TimePeriodEvent> ReduceToEvents( List<TimePeriod> ListA,
            List<TimePeriod> ListB )
        {
            if (ListA == null)
                ListA = new List<TimePeriod>();
            if (ListB == null)
                ListB = new List<TimePeriod>();

            //clone
            ListA = new List<TimePeriod>( ListA );
            ListB = new List<TimePeriod>( ListB );

            //Remove zero periods
            int j;
            for( j = ( ListA.Count - 1 ); j >= 0; j-- )
                if( ListA[ j ].TotalTimeSpan == 0 )
                    ListA.RemoveAt( j );
            for( j = ( ListB.Count - 1 ); j >= 0; j-- )
                if( ListB[ j ].TotalTimeSpan == 0 )
                    ListB.RemoveAt( j );

            //Merge any time periods
            Processing.AAS.AASProcessing.MergeTimePeriods( ListA, out ListA );
            Processing.AAS.AASProcessing.MergeTimePeriods( ListB, out ListB );

            //Create master timeline
            List<TimePeriodEvent> TimeLine = new List<TimePeriodEvent>();
            foreach( TimePeriod TP in ListA )
            {
                TimeLine.Add( new TimePeriodEvent( WhichList.ListA, EventType.On, TP.StartTime ) );
                TimeLine.Add( new TimePeriodEvent( WhichList.ListA, EventType.Off, TP.EndTime ) );
            }
            foreach( TimePeriod TP in ListB )
            {
                TimeLine.Add( new TimePeriodEvent( WhichList.ListB, EventType.On, TP.StartTime ) );
                TimeLine.Add( new TimePeriodEvent( WhichList.ListB, EventType.Off, TP.EndTime ) );
            }

            // The order is set by TimePeriodEvent.CompareTo. The start and stop tests in NOT, AND
            // and OR depend on that tie-breaking.
            TimeLine.Sort();
            return TimeLine;
        }


        public static bool Compare(List<TimePeriod> List1, List<TimePeriod> List2)
        {
            if (List1 == null && List2 == null)
                return true;
            if (List1 != null && List2 == null)
                return false;
            if (List1 == null && List2 != null)
                return false;
            if (List1.Count != List2.Count)
                return false;

            // Sorts the callers' lists in place as a side effect.
            List1.Sort();
            List2.Sort();

            for (int j = 0; j < List1.Count; j++)
                if (List1[j] != List2[j])
                    return false;
            return true;
        }


        /// <summary>
        /// Subtracts every intersecting period from MainTP: the first one is removed, then the
        /// rest are subtracted from each remaining piece in turn.
        /// </summary>
        public static List<TimePeriod> SubtractTimePeriods(TimePeriod MainTP, List<TimePeriod> RemoveThese)
        {
            List<TimePeriod> FlaggedForRemoval = new List<TimePeriod>();
            foreach (TimePeriod TP in RemoveThese)
            {
                if (MainTP.Intersects(TP))
                    FlaggedForRemoval.Add(TP);
            }

            if (FlaggedForRemoval.Count <= 0)
                return new List<TimePeriod>() { MainTP };

            List<TimePeriod> Final = new List<TimePeriod>();
            TimePeriod TPa = FlaggedForRemoval[0];
            foreach (TimePeriod TPb in SubtractTimePeriod(MainTP, TPa))
            {
                Final.AddRange(SubtractTimePeriods(TPb, FlaggedForRemoval.Skip(1).ToList()));
            }

            return Final;
        }

        /// <summary>
        /// Removes TPb from TPa and returns the remaining after the first removal.
        /// </summary>
        /// <param name="TPa"></param>
        /// <param name="TPb"></param>
        /// <returns></returns>
        public static List<TimePeriod> SubtractTimePeriod(TimePeriod TPa, TimePeriod TPb)
        {
            List<TimePeriod> Final = new List<TimePeriod>();

            //Minor safety
            if (!TPa.Intersects(TPb))
            {
                Final.Add(TPa);
                return Final;
            }

            // Covers the case where TPb covers all of TPa, so nothing remains.
            if (TPb.Contains(TPa)) //returns nothing
                return Final;

            if (TPb == TPa) //returns nothing
                return Final;

            //Case 1
            if ((TPb.StartTime <= TPa.StartTime) 
                & (TPb.EndTime > TPa.StartTime) 
                & (TPb.EndTime <= TPa.EndTime))
            {
                Final.Add(new TimePeriod(TPb.EndTime, TPa.EndTime));
                return Final;   //We're done.
            }

            //Case 2
            if ((TPb.EndTime >= TPa.EndTime) 
                & (TPb.StartTime < TPa.EndTime) 
                & (TPb.StartTime >= TPa.StartTime))
            {
                Final.Add(new TimePeriod(TPa.StartTime, TPb.StartTime));
                return Final;   //We're done.
            }

            //Case 3 -> Creates two time periods
            if ((TPb.StartTime >= TPa.StartTime) 
                & (TPb.EndTime >= TPa.StartTime) 
                & (TPb.EndTime <= TPa.EndTime)
                & (TPb.StartTime <= TPa.EndTime))
            {
                Final.Add(new TimePeriod(TPa.StartTime, TPb.StartTime));
                Final.Add(new TimePeriod(TPb.EndTime, TPa.EndTime));
                return Final;   //We're done.
            }

            //Safety case
            Final.Add(TPa);
            return Final;
        }
    }


    public class TimePeriodEvent : IComparable<TimePeriodEvent>
    {
        public WhichList List;
        public EventType Event;
        public double Timepoint;
        public TimePeriodEvent(WhichList _List, EventType _Event, double _Timepoint)
        {
            this.List = _List;
            this.Event = _Event;
            this.Timepoint = _Timepoint;
        }

        /// <summary>
        /// Events are ordered by time, then list A before list B, then On before Off. Two events
        /// that are equal on all three return 0.
        /// </summary>
        int IComparable<TimePeriodEvent>.CompareTo(TimePeriodEvent other)
        {
            if (other == null)
                return 1;

            if (this.Timepoint != other.Timepoint)
                return this.Timepoint.CompareTo(other.Timepoint);

            if (this.List != other.List)
            {
                if (this.List == WhichList.ListA)
                    return -1;
                return 1;
            }

            if (this.Event == other.Event)
                return 0;
            if (this.Event == EventType.Off)
                return 1;
            return -1; //Prioritizes "ON"
        }
    }
}
