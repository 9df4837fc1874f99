/*
 * Holds per-sample AAS debug records and gathers their time periods for one setup name. Clone
 * builds a new container from each record's own Clone. The three getters join each record's
 * periods for one processing stage, in record order.
 */
using LADRlib.MathLib;
using System;
using System.Collections.Generic;

namespace LADRlib.Processing.AAS
{
    [Serializable]
    public class AASDebug_v1
    {
        /// <summary>
        /// Records stay in insertion order, which is also the order of the lists the getters
        /// return.
        /// </summary>
        public List<AASDebug_SampleRecord_v1> SampleRecords = new List<AASDebug_SampleRecord_v1>();

        public AASDebug_v1()
        {

        }

        /// <summary>
        /// The copy gets a new list filled with each record's Clone, so changes to the copy's list
        /// do not affect this one.
        /// </summary>
        public AASDebug_v1 Clone()
        {
            AASDebug_v1 ret = new AASDebug_v1();
            foreach (AASDebug_SampleRecord_v1 record in this.SampleRecords)
            {
                ret.SampleRecords.Add(record.Clone());
            }
            return ret;
        }
        /// <summary>
        /// With no records, this returns an empty list.
        /// </summary>
        public List<TimePeriod> GetAfterMajorElements(string QSname)
        {
            List<TimePeriod> ret = new List<TimePeriod>();
            foreach (AASDebug_SampleRecord_v1 record in this.SampleRecords)
            {
                ret.AddRange(record.GetAfterMajorElements(QSname));
            }
            return ret;
        }

        public List<TimePeriod> GetAfterComposition(string QSname)
        {
            List<TimePeriod> ret = new List<TimePeriod>();
            foreach (AASDebug_SampleRecord_v1 record in this.SampleRecords)
            {
                ret.AddRange(record.GetAfterComposition(QSname));
            }
            return ret;
        }

        public List<TimePeriod> GetAfterTraceElements(string QSname)
        {
            List<TimePeriod> ret = new List<TimePeriod>();
            foreach (AASDebug_SampleRecord_v1 record in this.SampleRecords)
            {
                ret.AddRange(record.GetAfterTraceElements(QSname));
            }
            return ret;
        }



    }
}
