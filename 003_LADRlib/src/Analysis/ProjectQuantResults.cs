/*
 * Stores quantification results as rows keyed by an analysis entry's hash joined to a quant
 * setup's unique name. InitialiseResults must run first: it fills the trace-element lookup from
 * the project's masses, empties the store, and creates and pre-fills one row for each entry and
 * each setup the project picks for that entry. Most later getters and setters index ResultStore
 * directly, so a pair that was never initialised throws KeyNotFoundException. HasUsableResult is
 * the non-throwing check.
 */
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Util;
using System.Collections.Generic;
using System.Text;

namespace LADRlib.Analysis
{
    [System.Serializable]
    public class ProjectQuantResults
    {
        /// <summary>
        /// Keys take the form produced by MakeResultKey; the values are the rows that collect each
        /// setup's results for one entry.
        /// </summary>
        public Dictionary<string, QuantResultObjectRow> ResultStore = new Dictionary<string, QuantResultObjectRow>();

        /// <summary>
        /// Built only by InitialiseResults; GetTraceQuantElement needs it to exist first.
        /// </summary>
        private Dictionary<Isotope, ElementSymbol> ElementSymbolsForTraceElements;
        /// <summary>
        /// Returns ElementSymbol.Empty for any mass that was not in the project's mass list at
        /// initialisation.
        /// </summary>
        public ElementSymbol GetTraceQuantElement(Isotope aMass)
        {
            if (ElementSymbolsForTraceElements.TryGetValue(aMass, out ElementSymbol RetVal))
            {
                return RetVal;
            }
            else
            {
                return ElementSymbol.Empty;
            }
        } //To aid the Quant Calc Engine

        /// <summary>
        /// Gives every project setup a list, even an empty one, plus an "ALL" list holding every
        /// row. A setup whose UniqueName is "ALL" clashes on Add and throws, and a row whose setup
        /// is missing from the project throws on the indexer.
        /// </summary>
        public Dictionary<string, List<QuantResultObjectRow>> GetResultRowsByQS(Project WorkingProject)
        {
            Dictionary<string, List<QuantResultObjectRow>> RetVal = new Dictionary<string, List<QuantResultObjectRow>>();
            RetVal.Add("ALL", new List<QuantResultObjectRow>());
            foreach(QuantSetup CurrQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                RetVal.Add(CurrQS.UniqueName, new List<QuantResultObjectRow>());
            }
            foreach(KeyValuePair<string, QuantResultObjectRow> CurRow in ResultStore)
            {
                RetVal["ALL"].Add(CurRow.Value);
                RetVal[CurRow.Value.TheQuantificationSetup.UniqueName].Add(CurRow.Value);
            }
            return RetVal;
        }

        /// <summary>
        /// A null list means the whole analysis log is run.
        /// </summary>
        public void InitialiseResults(List<AnalysisLogEntry> ALEstoRun, Project WorkingProject) //Need ALE List as data prefilters may act on subsets only
        {
            if(ALEstoRun == null) { ALEstoRun = WorkingProject.AnalysisLog.AnalysisList; }
            ElementSymbolsForTraceElements = new Dictionary<Isotope, ElementSymbol>();
            foreach(Isotope CurrIso in WorkingProject.ProjectData.ListOfMasses)
            {
                ElementSymbolsForTraceElements.Add(CurrIso, PeriodicTable.GetTraceElementSymbol(CurrIso));
            }
            ResultStore.Clear();
            for (int i = 0; i < ALEstoRun.Count; i++)
            {
                AnalysisLogEntry CurrALE = ALEstoRun[i];
                LogBookEntry CurrLBE = WorkingProject.LogBookLedger.GetContainingSample(CurrALE.IntegrationPeriods); //Some of the data filters might need sample info
                foreach (QuantSetup QSToRun in WorkingProject.DetermineQSesToEvaluate(CurrALE))
                {
                    QuantResultObjectRow QRORow = new QuantResultObjectRow(CurrLBE, CurrALE, QSToRun);
                    QRORow.PreFill(WorkingProject);
                    // Add throws if an entry and setup give the same key twice, for example when
                    // two entries share a hash.
                    ResultStore.Add(MakeResultKey(CurrALE, QSToRun), QRORow);
                }
            }
        }

        /// <summary>
        /// An entry with hash "abc" run under setup "QS1" gives the key "abc_QS1".
        /// </summary>
        public string MakeResultKey(AnalysisLogEntry theALE, QuantSetup theQS)
        {
            //Keep in mind it's possible to run a quant setup twice on the same AO if the quantsetupname differentiates the two
            return theALE.AnalysisHashCode + "_" + theQS.UniqueName;
        }

        public void SetResult(AnalysisLogEntry theALE, QuantSetup theQS, QuantResultObject theResult)
        {
            QuantResultObjectRow OutputRow = ResultStore[MakeResultKey(theALE, theQS)];
            OutputRow.SetResult(theResult);
        }

        public void SetResults(AnalysisLogEntry theALE, QuantSetup theQS, List<QuantResultObject> theResults)
        {
            QuantResultObjectRow OutputRow = ResultStore[MakeResultKey(theALE, theQS)];
            OutputRow.SetResults(theResults);
        }

        public QuantResultObjectRow GetResultRow(AnalysisLogEntry theALE, QuantSetup theQS)
        {
            return ResultStore[MakeResultKey(theALE, theQS)];
        }

        /// <summary>
        /// Returns false for null arguments, missing rows, and results that carry an error, fall
        /// below detection, or have a NaN, infinite or zero concentration. Once a row is found,
        /// aQRO holds its result even when the method returns false.
        /// </summary>
        public bool HasUsableResult(AnalysisLogEntry theALE, QuantSetup theQS, MassRatioResultKey ResultKey, out QuantResultObject aQRO)
        {
            aQRO = null;
            if(theALE == null) { return false; }
            if(theQS == null) { return false; }
            if(ResultKey == null) { return false; }
            string ResKey = MakeResultKey(theALE, theQS);
            if (ResultStore.ContainsKey(ResKey) == false) { return false; }
            QuantResultObjectRow OutputRow = ResultStore[ResKey];
            if(OutputRow == null) { return false; }
            aQRO = OutputRow.GetResult(ResultKey);
            if (aQRO.ContainsError()) { return false; }
            if (aQRO.IsBelowDetection()) { return false; }
            if (double.IsNaN(aQRO.Concentration)) { return false; }
            if (double.IsInfinity(aQRO.Concentration)) { return false; }
            if (aQRO.Concentration == 0) { return false; }
            return true;
        }

        public QuantResultObject GetResult(AnalysisLogEntry theALE, QuantSetup theQS, MassRatioResultKey ResultKey)
        {
            QuantResultObjectRow OutputRow = ResultStore[MakeResultKey(theALE, theQS)];
            return OutputRow.GetResult(ResultKey);
        }

        public void SetTopLevelErrors(AnalysisLogEntry theALE, QuantSetup theQS, List<string> TopLevelErrors, QuantificationPurpose QuantPurpose)
        {
            QuantResultObjectRow OutputRow = ResultStore[MakeResultKey(theALE, theQS)];
            OutputRow.AddTopLevelErrors(TopLevelErrors, QuantPurpose);
        }

        /// <summary>
        /// Sums the per-row counts across the whole store.
        /// </summary>
        public int CountResults()
        {
            int RetVal = 0;
            foreach(KeyValuePair<string, QuantResultObjectRow> ResultPair in ResultStore)
            {
                QuantResultObjectRow resRow = ResultPair.Value;
                RetVal += resRow.CountResults();
            }
            return RetVal;
        }

        public void Clear()
        {
            ResultStore.Clear();
        }

        public bool AnyTopLevelErrors(AnalysisLogEntry theALE, QuantSetup theQS, QuantificationPurpose QuantPurpose)
        {
            return GetTopLevelErrors(theALE, theQS, QuantPurpose).Count > 0;
        }

        /// <summary>
        /// Gets the errors for one purpose; GetAllTopLevelErrors below covers every purpose.
        /// </summary>
        public List<string> GetTopLevelErrors(AnalysisLogEntry theALE, QuantSetup theQS, QuantificationPurpose QuantPurpose)
        {
            QuantResultObjectRow OutputRow = ResultStore[MakeResultKey(theALE, theQS)];
            return OutputRow.GetTopLevelErrors(QuantPurpose);
        }

        public List<string> GetAllTopLevelErrors(AnalysisLogEntry theALE, QuantSetup theQS)
        {
            QuantResultObjectRow OutputRow = ResultStore[MakeResultKey(theALE, theQS)];
            return OutputRow.GetAllTopLevelErrors();
        }

        /// <summary>
        /// Joins each row's hash in the store's enumeration order and hashes the combined string,
        /// so two stores give the same value only when their rows hash the same and enumerate in
        /// the same order.
        /// </summary>
        public string GetResultsHash()
        {
            StringBuilder outputStr = new StringBuilder();
            foreach (KeyValuePair<string, QuantResultObjectRow> ResRow in ResultStore)
            {
                outputStr.Append(ResRow.Value.GetResultsHash());
            }
            return Crypt.MakeHash(outputStr.ToString());
        }

        
    }
}
