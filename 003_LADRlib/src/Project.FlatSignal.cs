using System.Collections.Generic;
using System.Linq;
using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing.FlatSignal;

namespace LADRlib
{
    public partial class Project
    {
        #region Flat signals

        /// <summary>
        /// The stages of the flat signal routine, run in this order.
        /// </summary>
        public enum FlatSignalTestType
        {
            MajorElement,
            Composition,
            TraceElement
        }

        /// <summary>
        /// The integration periods left after each stage, over all the entries of one run. A
        /// stage that was not run passes its input on unchanged.
        /// </summary>
        public class FlatSignalDebug
        {
            public List<TimePeriod> AfterMajorElements = new List<TimePeriod>();
            public List<TimePeriod> AfterComposition = new List<TimePeriod>();
            public List<TimePeriod> AfterTraceElements = new List<TimePeriod>();
        }

        /// <summary>
        /// The periods of the analysis log entries (by hash code) before FindFlatSignals narrowed
        /// them, for ResetFlatSignals.
        /// </summary>
        private Dictionary<string, List<TimePeriod>> PeriodsBeforeFlatSignals = new Dictionary<string, List<TimePeriod>>();

        /// <summary>
        /// Narrows the integration periods of each entry to its flat signal: the major element
        /// stage keeps the intervals where the major element ratios to the internal standard are
        /// flat, the composition stage keeps the intervals whose composition the entry's setup
        /// applies to, and the trace element stage keeps the intervals free of inclusions. Each
        /// entry is tested with its own setup and its own internal standard compositions (those
        /// of its log book sample when it has none). Returns false, with the problem in the
        /// action log, when a stage cannot run; entries already done keep their new periods.
        /// </summary>
        public bool FindFlatSignals(List<AnalysisLogEntry> Entries, List<FlatSignalTestType> TestsToRun, out FlatSignalDebug Debug)
        {
            Debug = new FlatSignalDebug();
            string ErrorMessage = "";
            foreach (AnalysisLogEntry Entry in Entries)
            {
                if (!FindFlatSignal(Entry, TestsToRun, Debug, out ErrorMessage)) { break; }
            }
            AnalysisLog.TimeperiodsChanged();
            if (ErrorMessage != "")
            {
                AddToActionLog(ErrorLevel.Lv2_Error, "Error finding flat signals: " + ErrorMessage);
                return false;
            }
            return true;
        }

        private bool FindFlatSignal(AnalysisLogEntry Entry, List<FlatSignalTestType> TestsToRun, FlatSignalDebug Debug, out string ErrorMessage)
        {
            QuantSetup QS = QuantificationSetups.GetByName(Entry.QuantSetupName);
            if (QS == null)
            {
                ErrorMessage = "No quantification setup named \"" + Entry.QuantSetupName + "\".";
                return false;
            }
            List<TimePeriod> Periods = Entry.IntegrationPeriods.Select(P => P.Clone()).ToList();
            if (TestsToRun.Contains(FlatSignalTestType.MajorElement) && !FlatSignalMajorElements(QS, Periods, out Periods, out ErrorMessage)) { return false; }
            Debug.AfterMajorElements.AddRange(Periods);
            if (TestsToRun.Contains(FlatSignalTestType.Composition) && !FlatSignalComposition(QS, Entry, Periods, out Periods, out ErrorMessage)) { return false; }
            Debug.AfterComposition.AddRange(Periods);
            if (TestsToRun.Contains(FlatSignalTestType.TraceElement) && !FlatSignalTraceElements(QS, Periods, out Periods, out ErrorMessage)) { return false; }
            Debug.AfterTraceElements.AddRange(Periods);

            if (AnalysisLog.AnalysisList.Contains(Entry) && !PeriodsBeforeFlatSignals.ContainsKey(Entry.AnalysisHashCode))
            {
                PeriodsBeforeFlatSignals[Entry.AnalysisHashCode] = Entry.IntegrationPeriods;
            }
            Entry.IntegrationPeriods = Periods;
            ErrorMessage = "";
            return true;
        }

        private bool FlatSignalMajorElements(QuantSetup QS, List<TimePeriod> Periods, out List<TimePeriod> Selected, out string ErrorMessage)
        {
            Selected = new List<TimePeriod>();
            ErrorMessage = "";
            foreach (TimePeriod Period in Periods)
            {
                List<TimePeriod> Flat;
                FlatSignalDecisionNode Tree;
                if (!FlatSignal_Stage1_Step1.RunFlatSignal_Stage1_Step1(this, QS, Period, out Flat, out Tree, out ErrorMessage)) { return false; }
                Selected.AddRange(Flat);
            }
            return true;
        }

        /// <summary>
        /// Standards, and setups whose applicability cannot tell analyses apart, pass every
        /// period; a period whose totals cannot be computed fails.
        /// </summary>
        private bool FlatSignalComposition(QuantSetup QS, AnalysisLogEntry Entry, List<TimePeriod> Periods, out List<TimePeriod> Selected, out string ErrorMessage)
        {
            Selected = new List<TimePeriod>();
            ErrorMessage = "";
            foreach (TimePeriod Period in Periods)
            {
                LogBookEntry Sample = LogBookLedger.GetContainingSample(Period);
                if (Sample == null)
                {
                    ErrorMessage = "Integration period falls outside of Log Book.";
                    return false;
                }
                if (Sample.LogBookEntryType.IsAStandard() || !QS.Applicability.IsEffective())
                {
                    Selected.Add(Period);
                    continue;
                }
                AnalysisLogEntry Trial = new AnalysisLogEntry();
                Trial.IntegrationPeriods.Add(Period);
                Trial.QuantSetupName = QS.UniqueName;
                Trial.InternalStandardCompositions.AddRange(Entry.InternalStandardCompositions.Count > 0 ? Entry.InternalStandardCompositions : Sample.Compositions);
                Trial.StoichNormalisationTotalValue = Entry.StoichNormalisationTotalValue.Clone();
                QuantResultObjectRow Row = new QuantResultObjectRow(Sample, Trial, QS);
                Row.PreFill(this);
                ComputeQuantResultRow(Row);
                List<QuantSetup> SecStdQSs;
                if (!IdentifyValidQSsForSecStdCorrection(out SecStdQSs, out ErrorMessage)) { return false; }
                SecStdCorrections.AllocateToResultRow(Row, this, SecStdQSs);
                Row.ComputeTotals(this);
                if (Row.AnyErrorsInTotal()) { continue; }
                Row.NormaliseComposition(this);
                string FailureMessage;
                if (QS.Applicability.IsApplicable(Row.GetElementalComposition(this), out FailureMessage))
                {
                    Selected.Add(Period);
                }
            }
            return true;
        }

        private bool FlatSignalTraceElements(QuantSetup QS, List<TimePeriod> Periods, out List<TimePeriod> Selected, out string ErrorMessage)
        {
            Selected = new List<TimePeriod>();
            ErrorMessage = "";
            foreach (TimePeriod Period in Periods)
            {
                List<TimePeriod> Clean;
                List<TimePeriod> Inclusions;
                FlatSignalDecisionNode Tree;
                if (!FlatSignal_Stage2.RunFlatSignal_Stage2(this, QS, Period, out Clean, out Inclusions, out Tree, out ErrorMessage)) { return false; }
                Selected.AddRange(Clean);
            }
            return true;
        }

        /// <summary>
        /// Gives the analysis log entries that FindFlatSignals narrowed their periods back.
        /// </summary>
        public void ResetFlatSignals()
        {
            foreach (AnalysisLogEntry Entry in AnalysisLog.AnalysisList)
            {
                List<TimePeriod> Before;
                if (PeriodsBeforeFlatSignals.TryGetValue(Entry.AnalysisHashCode, out Before))
                {
                    Entry.IntegrationPeriods = Before;
                }
            }
            PeriodsBeforeFlatSignals.Clear();
            AnalysisLog.TimeperiodsChanged();
        }

        #endregion
    }
}
