/*
 * Describes one quantified analysis: its integration time periods, the names of the quant setup
 * and calibrations it uses, internal standard compositions, a normalisation total and a comment.
 * SetQS and ClearQS keep the setup name and calibration list in step, and SetQS also sets the
 * normalisation value from the setup's calculation type. Span and time queries are derived from
 * IntegrationPeriods, and GetTotalIntegrationSpan sorts that list in place, which changes which
 * period CompareTo reads first. Internal standards are looked up by element symbol but replaced by
 * matching Z.
 */
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.SRM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.Analysis
{
    [Serializable()]
    public class AnalysisLogEntry : IComparable
    {
        #region Variables
        public string Name;
        public string AnalysisHashCode;

        public List<TimePeriod> IntegrationPeriods = new List<TimePeriod>();

        //Used to store a list of calibrations of interest (always they are named by their primary keys)
        public List<string> CalibrationNames = new List<string>();
        /// <summary>
        /// Copied and trimmed alongside CalibrationNames, but never cleared by ClearQS or SetQS.
        /// </summary>
        public List<string> MultiStandardCalibrationNames = new List<string>();

        public List<Composition> InternalStandardCompositions = new List<Composition>();

        public string QuantSetupName; //apply this quant setup for this analysis (always named by its primary key)
        /// <summary>
        /// Two normalisation fields, both 100 by default; SetQS sets the double to 0 on any change
        /// of setup and sets the Value from the setup type.
        /// </summary>
        public Value StoichNormalisationTotalValue = new Value(100);
        public double StoichNormalisationTotal = 100;
        public bool InternalStandardsCompleteFlag = false;
        public string AnalysisComment = "";

        public AnalysisLogEntryProvenance? EntryProvenance = null;
        #endregion

        #region Constructor
        public AnalysisLogEntry()
        {
            // Each new entry gets a fresh random code here; Clone then overwrites it with the
            // source's code, so a clone carries the same code as its original.
            GenerateHashCode();
        }

        public AnalysisLogEntry Clone()
        {
            // Periods, internal standard compositions and the normalisation Value are copied
            // through their own Clone methods, and both name lists are rebuilt, so adding or
            // removing items on the copy leaves this entry's lists untouched.
            AnalysisLogEntry R = new AnalysisLogEntry();

            R.Name = this.Name;
            R.AnalysisHashCode = this.AnalysisHashCode;

            R.QuantSetupName = this.QuantSetupName;

            foreach (TimePeriod TP in this.IntegrationPeriods)
            {
                R.IntegrationPeriods.Add(TP.Clone());
            }

            foreach (string SampleName in this.CalibrationNames)
            {
                R.CalibrationNames.Add(SampleName);
            }

            foreach (string SampleName in this.MultiStandardCalibrationNames)
            {
                R.MultiStandardCalibrationNames.Add(SampleName);
            }

            foreach (Composition C in this.InternalStandardCompositions)
            {
                R.InternalStandardCompositions.Add(C.Clone());
            }

            R.StoichNormalisationTotalValue = this.StoichNormalisationTotalValue.Clone();
            R.StoichNormalisationTotal = this.StoichNormalisationTotal;
            R.InternalStandardsCompleteFlag = this.InternalStandardsCompleteFlag;

            R.AnalysisComment = this.AnalysisComment;

            R.EntryProvenance = this.EntryProvenance;

            return R;
        }

        public void ClearQS()
        {
            // Clears only the setup name and single-standard calibration names; multi-standard
            // names and the normalisation values are kept.
            QuantSetupName = "";
            CalibrationNames.Clear();
        }

        public void SetQS(QuantSetup aQS)
        {
            // A null setup clears; passing the setup already named here returns early and keeps
            // the current calibrations.
            if (aQS == null) { ClearQS(); return; }

            if (aQS.UniqueName == QuantSetupName) { return; }
            else
            {
                QuantSetupName = aQS.UniqueName;
                CalibrationNames.Clear();

                // From here the double total is always reset to 0. For NORM or NORM_IS the Value
                // becomes a clone of the setup's total only when that number is above 0, so a
                // setup total of 0 or less keeps the old Value (100 on a fresh entry); any other
                // type sets it to 0.
                StoichNormalisationTotal = 0;
                if (aQS.QuantCalculationType == QuantCalcType.NORM | aQS.QuantCalculationType == QuantCalcType.NORM_IS)
                {
                    if (aQS.NormCalculationTotalValue.Number > 0)
                    {
                        this.StoichNormalisationTotalValue = aQS.NormCalculationTotalValue.Clone();
                    }
                }
                else
                {
                    //by default - just set this to zero as we don't use it...
                    this.StoichNormalisationTotalValue = new Value(0);
                }
            }
        }

        public void TrimAllNames()
        {
            // Trims the three names and every entry of both calibration lists in place through
            // Tools.Trim; compositions and periods are left as they are.
            Name = LADRlib.Util.Tools.Trim(Name);
            QuantSetupName = LADRlib.Util.Tools.Trim(QuantSetupName);
            AnalysisComment = LADRlib.Util.Tools.Trim(AnalysisComment);

            for (int i = 0; i < CalibrationNames.Count; i++)
            {
                CalibrationNames[i] = LADRlib.Util.Tools.Trim(CalibrationNames[i]);
            }
            for (int i = 0; i < MultiStandardCalibrationNames.Count; i++)
            {
                MultiStandardCalibrationNames[i] = LADRlib.Util.Tools.Trim(MultiStandardCalibrationNames[i]);
            }
        }
        #endregion

        #region Methods
        public string GenerateHashCode()
        {
            // Replaces the stored code with a new one from Rand and also returns it; the
            // constructor calls this, so calling it again on an existing entry changes its code.
            AnalysisHashCode = Util.Rand.GenerateHashCode();
            return AnalysisHashCode;
        }

        public string GetCalibrationsList()
        {
            return string.Join(", ", CalibrationNames.ToArray());
        }

        /// <summary>
        /// Return the time span of this quant entry relative to the sample that contains it.
        /// </summary>
        public TimePeriod GetTotalIntegrationSpanRelativeToSample(LADRlib.LogBook.ProjectLogBook LogBookLedger)
        {
            // Takes the overall span of all periods, asks the logbook for the sample containing it
            // and converts both ends to times relative to that sample; with no containing sample
            // the result is 0 to 0.
            TimePeriod TotalSpan = this.GetTotalIntegrationSpan();

            LogBookEntry SampleEntry = LogBookLedger.GetContainingSample(TotalSpan);
            if (SampleEntry != null)
            {
                double K1 = SampleEntry.GetSampleSpanRelativeTimepoint(TotalSpan.StartTime);
                double K2 = SampleEntry.GetSampleSpanRelativeTimepoint(TotalSpan.EndTime);
                return new TimePeriod(K1, K2);
            }
            else 
            {
                return new TimePeriod(0,0);
            }
        }

        /// <summary>
        /// Return the time span of this quant entry. This will be in absolute time within the project and hence won't correct tunings etc
        /// </summary>
        public TimePeriod GetTotalIntegrationSpan()
        {
            if (this.IntegrationPeriods.Count > 0)
            {
                // Sorts the stored list itself, not a copy, so later reads of
                // IntegrationPeriods[0], as in CompareTo, see the sorted order. The span runs from
                // the first period's start to the last period's end in that order; with no periods
                // it is 0 to 0.
                this.IntegrationPeriods.Sort();
                return new TimePeriod(this.IntegrationPeriods[0].StartTime, this.IntegrationPeriods[this.IntegrationPeriods.Count - 1].EndTime);
            }
            else
            {
                return new TimePeriod(0, 0);
            }
        }

        public double GetTotalIntegrationTime()
        {
            double I = 0;
            // Sums each period's own TotalTimeSpan over a copy of the list; no periods gives 0.
            foreach(TimePeriod TP in this.IntegrationPeriods.ToList<TimePeriod>())
            {
                I += TP.TotalTimeSpan;
            }

            return I;
        }
        public double GetNumIntegrationPeriods()
        {
            // Returns the period count as a double.
            return this.IntegrationPeriods.Count;
        }

        public bool IsInternalStandardPresent(ElementSymbol El)
        {
            Composition C = GetInternalStandardComposition(El);
            if (C == null) { return false; }
            else { return true; }
        }

        public Value GetInternalStandardWeightPercent(ElementSymbol El)
        {
            Composition C = GetInternalStandardComposition(El);
            // Returns null, not zero, when the element has no composition, so callers must check
            // before using the value.
            if (C == null) { return null; }
            else
            {
                return C.WeightPercent;
            }
        }

        public Composition GetInternalStandardComposition(ElementSymbol El)
        {
            if (this.InternalStandardCompositions == null) { return null; }
            else
            {
                // Returns the first composition whose element symbol equals El; a null list or no
                // match gives null.
                foreach (Composition C in this.InternalStandardCompositions)
                {
                    if (C.Element.Symbol == El)
                    {
                        return C;
                    }
                }

                return null;
            }
        }

        public void SetInternalStandardComposition(Composition NewComp)
        {
            // A null list is replaced by a new one holding NewComp. Otherwise a composition with
            // the same Z has only its WeightPercent overwritten, and with no match NewComp itself
            // is stored, not a copy, so the caller's later changes to it show up here.
            if (this.InternalStandardCompositions == null) 
            { 
               this.InternalStandardCompositions = new List<Composition>();
               this.InternalStandardCompositions.Add(NewComp);
            }
            else
            {
               foreach (Composition C in this.InternalStandardCompositions)
               {
                   if (C.Element.Z == NewComp.Element.Z)
                   {
                       C.WeightPercent = NewComp.WeightPercent;
                       return;
                   }
               }

               this.InternalStandardCompositions.Add(NewComp);
               return;
            }
        }

        /// <summary>
        /// Sort by start integration period
        /// </summary>
        public int CompareTo(object obj) 
        { 
            // Orders entries by the start of their first listed period, which is the earliest only
            // once the list is sorted, as GetTotalIntegrationSpan does. Entries without periods
            // use Double.MinValue and so sort before all others; a non-entry argument compares as
            // equal.
            if (obj is AnalysisLogEntry) 
            {
                AnalysisLogEntry Temp = obj as AnalysisLogEntry;

                double T = 0;
                if (this.IntegrationPeriods.Count > 0)
                {
                    T = this.IntegrationPeriods[0].StartTime;
                }
                else
                {
                    T = Double.MinValue;
                }

                double T1 = 0;
                if (Temp.IntegrationPeriods.Count > 0)
                {
                    T1 = Temp.IntegrationPeriods[0].StartTime;
                }
                else
                {
                    T1 = Double.MinValue;
                }

                return T.CompareTo(T1); 
            } 
           
            return 0; 
        } 
        #endregion
    }
}
