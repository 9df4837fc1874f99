/*
 * Pairs a time period with a text report in a serializable record, and can copy itself, giving the
 * copy a period made by the period's own Clone.
 */
using System;

using LADRlib.MathLib;

namespace LADRlib.Processing.AAS
{
    [Serializable()]
    public class AASDebug_CompositionFailureReport_v1
    {
        public TimePeriod TP;  
        public string Report;


        public AASDebug_CompositionFailureReport_v1()
        {
        }

        public AASDebug_CompositionFailureReport_v1 Clone()
        {
            AASDebug_CompositionFailureReport_v1 AF = new AASDebug_CompositionFailureReport_v1();
            // A null period stays null in the copy rather than being cloned.
            if (this.TP != null) { AF.TP = this.TP.Clone(); }
            AF.Report = this.Report;
            return AF;
        }

        public AASDebug_CompositionFailureReport_v1(TimePeriod _TP, string _Report)
        {
            // Keeps the caller's period object itself, unlike Clone.
            this.TP = _TP;
            this.Report = _Report;
        }

    }
}
