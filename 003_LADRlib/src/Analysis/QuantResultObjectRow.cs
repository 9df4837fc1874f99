using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.SRM;
using LADRlib.Util;

namespace LADRlib.Analysis
{
    /// <summary>
    /// The results of one analysis under one quantification setup: one QuantResultObject per
    /// mass or ratio key of the setup, errors that stopped a whole purpose (top-level errors), and
    /// the totals of the trace element composition in wt%.
    /// </summary>
    [Serializable]
    public class QuantResultObjectRow
    {
        public LogBookEntry TheLogBookEntry;
        public AnalysisLogEntry TheAnalysisObject;
        public QuantSetup TheQuantificationSetup;
        /// <summary>
        /// The reference material named by the log book entry, set by PreFill; null when the entry
        /// names none the project holds.
        /// </summary>
        public SRM.SRM TheSRM;

        /// <summary>
        /// Sum of the measured element concentrations counted toward the total, in wt%.
        /// </summary>
        public double ElementalTotal_WtPc = double.NaN;
        /// <summary>
        /// Total of the composition with the stoichiometric compounds, in wt%; this is the total
        /// that normalisation brings to the analysis' normalisation value.
        /// </summary>
        public double CompoundTotal_WtPc = double.NaN;
        /// <summary>
        /// For each stoichiometric compound of the setup, the wt% it adds by stoichiometry.
        /// </summary>
        public Dictionary<ChemicalFormula, double> StoichCompoundTotals_WtPc = new Dictionary<ChemicalFormula, double>();

        private List<QuantResultObject> Results = new List<QuantResultObject>();
        private Dictionary<MassRatioResultKey, QuantResultObject> ResultLookup = new Dictionary<MassRatioResultKey, QuantResultObject>(new MassRatioResultKey.EqualityComparer());
        private Dictionary<QuantificationPurpose, List<string>> TopLevelErrors = new Dictionary<QuantificationPurpose, List<string>>();

        public QuantResultObjectRow(LogBookEntry LBE, AnalysisLogEntry ALE, QuantSetup QS)
        {
            TheLogBookEntry = LBE;
            TheAnalysisObject = ALE;
            TheQuantificationSetup = QS;
        }

        #region Results

        /// <summary>
        /// Clears the row and gives it an empty result for every key of the setup (trace elements,
        /// then U-Pb ratios, then quantified ratios, as enabled), and looks up the reference
        /// material of the log book entry.
        /// </summary>
        public void PreFill(Project WorkingProject)
        {
            Results.Clear();
            ResultLookup.Clear();
            TopLevelErrors.Clear();
            StoichCompoundTotals_WtPc.Clear();
            ElementalTotal_WtPc = double.NaN;
            CompoundTotal_WtPc = double.NaN;

            TheSRM = null;
            if (TheLogBookEntry != null && !string.IsNullOrEmpty(TheLogBookEntry.SRMName))
                TheSRM = WorkingProject.StandardReferenceMaterials.GetByName(TheLogBookEntry.SRMName);

            if (TheQuantificationSetup == null) return;
            foreach (MassRatioResultKey Key in TheQuantificationSetup.GetMassRatioKeys(true, true, true))
            {
                if (Key.IsValid())
                    SetResult(new QuantResultObject(this, Key, Key.QuantPurpose));
            }
        }

        /// <summary>
        /// The result for the key, or null when the row has none.
        /// </summary>
        public QuantResultObject GetResult(MassRatioResultKey Key)
        {
            if (Key == null) return null;
            QuantResultObject QRO;
            ResultLookup.TryGetValue(Key, out QRO);
            return QRO;
        }

        /// <summary>
        /// Stores the result under its own key, replacing any result held for that key.
        /// </summary>
        public void SetResult(QuantResultObject TheResult)
        {
            if (TheResult == null) return;
            QuantResultObject Existing = GetResult(TheResult.RatioKeyLookup);
            if (Existing != null)
                Results[Results.IndexOf(Existing)] = TheResult;
            else
                Results.Add(TheResult);
            ResultLookup[TheResult.RatioKeyLookup] = TheResult;
        }

        public void SetResults(List<QuantResultObject> TheResults)
        {
            if (TheResults == null) return;
            foreach (QuantResultObject QRO in TheResults)
                SetResult(QRO);
        }

        public List<QuantResultObject> GetAllResults()
        {
            return new List<QuantResultObject>(Results);
        }

        /// <summary>
        /// The masses of the trace element results.
        /// </summary>
        public List<Isotope> GetAllMasses()
        {
            return Results.Where(R => R.RatioKeyLookup.QuantPurpose == QuantificationPurpose.TraceElementAnalysis).Select(R => R.RatioKeyLookup.Mass).ToList();
        }

        public int CountResults()
        {
            return Results.Count;
        }

        /// <summary>
        /// A hash of everything the row reports, so that a change in any result changes it.
        /// </summary>
        public string GetResultsHash()
        {
            StringBuilder SB = new StringBuilder();
            SB.Append(TheAnalysisObject?.AnalysisHashCode).Append('|').Append(TheQuantificationSetup?.UniqueName).Append('|');
            foreach (QuantResultObject QRO in Results)
            {
                SB.Append(QRO.RatioKeyLookup.ToString()).Append(':');
                SB.Append(QRO.ErrorCode).Append(':').Append(QRO.ErrorMessage).Append(':');
                SB.Append(QRO.Concentration.ToString("R", CultureInfo.InvariantCulture)).Append(':');
                SB.Append(QRO.DetectionLimit.ToString("R", CultureInfo.InvariantCulture)).Append(':');
                SB.Append(QRO.IsBelowDetection()).Append(';');
            }
            foreach (string TopError in GetAllTopLevelErrors())
                SB.Append(TopError).Append(';');
            SB.Append(CompoundTotal_WtPc.ToString("R", CultureInfo.InvariantCulture));
            return Crypt.MakeHash(SB.ToString());
        }

        #endregion

        #region Top-level errors

        public void AddTopLevelError(string Message, QuantificationPurpose Purpose)
        {
            List<string> Errors;
            if (!TopLevelErrors.TryGetValue(Purpose, out Errors))
            {
                Errors = new List<string>();
                TopLevelErrors[Purpose] = Errors;
            }
            Errors.Add(Message);
        }

        public void AddTopLevelErrors(List<string> Messages, QuantificationPurpose Purpose)
        {
            if (Messages == null) return;
            foreach (string Message in Messages)
                AddTopLevelError(Message, Purpose);
        }

        public List<string> GetTopLevelErrors(QuantificationPurpose Purpose)
        {
            List<string> Errors;
            if (TopLevelErrors.TryGetValue(Purpose, out Errors))
                return new List<string>(Errors);
            return new List<string>();
        }

        public List<string> GetAllTopLevelErrors()
        {
            return TopLevelErrors.OrderBy(P => P.Key).SelectMany(P => P.Value).ToList();
        }

        #endregion

        #region Totals and normalisation

        /// <summary>
        /// Sums the trace element results of the units not excluded from the total. Results below
        /// detection count as 0; results in error count as 0 and make AnyErrorsInTotal true. A
        /// unit with a stoichiometric compound adds C / M(element) / ratio * M(compound) of that
        /// compound (negative for substituting units). Measured elements that are also compound
        /// components are left out of the compound total, which counts them through the compound.
        /// </summary>
        public void ComputeTotals(Project WorkingProject)
        {
            StoichCompoundTotals_WtPc = new Dictionary<ChemicalFormula, double>();
            ElementalTotal_WtPc = double.NaN;
            CompoundTotal_WtPc = double.NaN;
            QuantSetup QS = TheQuantificationSetup;
            if (QS == null || !QS.EnableTraceElementQuant) return;

            List<ElementSymbol> StoichElements = QS.GetAllStoichCompoundElements();
            double ElementalTotal = 0;
            double CompoundTotal = 0;
            foreach (QuantSetupUnit QSU in QS.QuantSetups)
            {
                QuantResultObject QRO = GetResult(QSU.GetRatioResultKey());
                if (QRO == null || QSU.ExcludeFromTotal) continue;
                double Conc = ConcentrationForTotal(QRO);
                ElementalTotal += Conc;
                if (!StoichElements.Contains(QSU.Mass.Symbol)) CompoundTotal += Conc;
                if (QSU.StoichiometryCompound != null && QSU.StoichiometryRatio != 0)
                {
                    double Part = Conc / IsotopeHelper.GetMolarMass(QSU.Mass.Symbol) / QSU.StoichiometryRatio * (double)QSU.StoichiometryCompound.ExactMass;
                    double Sum;
                    StoichCompoundTotals_WtPc.TryGetValue(QSU.StoichiometryCompound, out Sum);
                    StoichCompoundTotals_WtPc[QSU.StoichiometryCompound] = Sum + Part;
                }
            }
            ElementalTotal_WtPc = ElementalTotal;
            CompoundTotal_WtPc = CompoundTotal + StoichCompoundTotals_WtPc.Values.Sum();
        }

        /// <summary>
        /// True when trace element quantification stopped with a top-level error, or a result that
        /// counts toward the total is in error.
        /// </summary>
        public bool AnyErrorsInTotal()
        {
            return CollateTotalTopLevelError().Count > 0;
        }

        /// <summary>
        /// The reasons the total cannot be trusted: the trace element top-level errors, then one
        /// line per result in the total that is in error.
        /// </summary>
        public List<string> CollateTotalTopLevelError()
        {
            List<string> Errors = GetTopLevelErrors(QuantificationPurpose.TraceElementAnalysis);
            if (TheQuantificationSetup == null) return Errors;
            foreach (QuantSetupUnit QSU in TheQuantificationSetup.QuantSetups)
            {
                QuantResultObject QRO = GetResult(QSU.GetRatioResultKey());
                if (QRO != null && !QSU.ExcludeFromTotal && QRO.ContainsError())
                    Errors.Add(QSU.Mass.ToString() + ": " + QRO.GetErrorMessage());
            }
            return Errors;
        }

        /// <summary>
        /// For setups normalised to a total (NORM, NORM_IS), scales the trace element results of
        /// an unknown so the compound total equals the analysis' normalisation value, then
        /// recomputes the totals. Standards keep their reference-based values. When the total is
        /// in error or not positive, the row gets a top-level error instead.
        /// </summary>
        public void NormaliseComposition(Project WorkingProject)
        {
            QuantSetup QS = TheQuantificationSetup;
            if (QS == null || !QS.EnableTraceElementQuant) return;
            if (QS.QuantCalculationType != QuantCalcType.NORM && QS.QuantCalculationType != QuantCalcType.NORM_IS) return;
            if (TheLogBookEntry == null || TheLogBookEntry.LogBookEntryType.IsAStandard()) return;
            if (GetTopLevelErrors(QuantificationPurpose.TraceElementAnalysis).Count > 0) return;

            if (AnyErrorsInTotal())
            {
                AddTopLevelError("Unable to normalise the composition: " + string.Join("; ", CollateTotalTopLevelError().ToArray()), QuantificationPurpose.TraceElementAnalysis);
                return;
            }
            double Target = TheAnalysisObject.StoichNormalisationTotalValue.Number;
            if (!(CompoundTotal_WtPc > 0) || !(Target > 0) || double.IsInfinity(CompoundTotal_WtPc))
            {
                AddTopLevelError("Unable to normalise the composition to " + Target.ToString("G6") + ": the total is " + CompoundTotal_WtPc.ToString("G6") + ".", QuantificationPurpose.TraceElementAnalysis);
                return;
            }

            double Factor = Target / CompoundTotal_WtPc;
            foreach (QuantResultObject QRO in Results)
            {
                if (QRO.RatioKeyLookup.QuantPurpose != QuantificationPurpose.TraceElementAnalysis) continue;
                QRO.UncorrectedConcentration *= Factor;
                QRO.UncorrectedDetectionLimit *= Factor;
                QRO.Result_Sweeps *= Factor;
                QRO.Result_MeanRatio *= Factor;
                QRO.Result_RatioOfMeans *= Factor;
                if (QRO.PerSweepResults != null)
                {
                    foreach (QuantResultSweepObject Sweep in QRO.PerSweepResults)
                    {
                        Sweep.Concentration *= Factor;
                        Sweep.DetLimConcentration *= Factor;
                    }
                }
            }
            ComputeTotals(WorkingProject);
        }

        /// <summary>
        /// The composition by element in wt%, from the units counted toward the total plus the
        /// elements of the stoichiometric compounds (split by their weight share in the compound).
        /// An element whose result is missing, in error or below detection is flagged as such.
        /// </summary>
        public Dictionary<ElementSymbol, QuantResultElementObject> GetElementalComposition(Project WorkingProject)
        {
            Dictionary<ElementSymbol, QuantResultElementObject> Composition = new Dictionary<ElementSymbol, QuantResultElementObject>();
            QuantSetup QS = TheQuantificationSetup;
            if (QS == null) return Composition;

            List<ElementSymbol> StoichElements = QS.GetAllStoichCompoundElements();
            foreach (QuantSetupUnit QSU in QS.QuantSetups)
            {
                if (QSU.ExcludeFromTotal || StoichElements.Contains(QSU.Mass.Symbol)) continue;
                QuantResultElementObject Element = GetOrAddElement(Composition, QSU.Mass.Symbol, ElementConcentrationType.Measured);
                QuantResultObject QRO = GetResult(QSU.GetRatioResultKey());
                if (QRO == null)
                    Element.MissingQRO = true;
                else if (QRO.ContainsError())
                    Element.ContainsError = true;
                else if (QRO.IsBelowDetection())
                {
                    Element.BelowDetection = true;
                    Element.DetLimConcentration += QRO.DetectionLimit;
                }
                else
                    Element.Concentration += QRO.Concentration;
            }
            foreach (KeyValuePair<ChemicalFormula, double> Compound in StoichCompoundTotals_WtPc)
            {
                foreach (ElementSymbol El in Compound.Key.GetAllElements())
                {
                    QuantResultElementObject Element = GetOrAddElement(Composition, El, ElementConcentrationType.Stoichiometry);
                    Element.Concentration += Compound.Value * Compound.Key.GetWeightProportion(El);
                }
            }
            return Composition;
        }

        /// <summary>
        /// The elemental total for display, or ErrorString when the total is in error.
        /// </summary>
        public string GetElementalTotal(string ErrorString, string FormatString, CompositionDisplayType DisplayType)
        {
            return FormatTotal(ElementalTotal_WtPc, ErrorString, FormatString, DisplayType);
        }

        /// <summary>
        /// The compound total for display, or ErrorString when the total is in error.
        /// </summary>
        public string GetCompoundTotal(string ErrorString, string FormatString, CompositionDisplayType DisplayType)
        {
            return FormatTotal(CompoundTotal_WtPc, ErrorString, FormatString, DisplayType);
        }

        private string FormatTotal(double Total_WtPc, string ErrorString, string FormatString, CompositionDisplayType DisplayType)
        {
            if (AnyErrorsInTotal()) return ErrorString;
            if (double.IsNaN(Total_WtPc)) return "";
            switch (DisplayType)
            {
                case CompositionDisplayType.AutoPPM:
                    if (Total_WtPc >= 1)
                        return Total_WtPc.ToString(SignificantDigits.PrecisionString_PPMtoWtPC(FormatString)) + " ᵂᵗ%";
                    return (Total_WtPc * 10000).ToString(FormatString);
                case CompositionDisplayType.PPM:
                case CompositionDisplayType.PPMCompound:
                    return (Total_WtPc * 10000).ToString(FormatString);
                default:
                    return Total_WtPc.ToString(FormatString);
            }
        }

        private static double ConcentrationForTotal(QuantResultObject QRO)
        {
            if (QRO.ContainsError() || QRO.IsBelowDetection()) return 0;
            double Conc = QRO.Concentration;
            return (double.IsNaN(Conc) || double.IsInfinity(Conc)) ? 0 : Conc;
        }

        private static QuantResultElementObject GetOrAddElement(Dictionary<ElementSymbol, QuantResultElementObject> Composition, ElementSymbol El, ElementConcentrationType Source)
        {
            QuantResultElementObject Element;
            if (!Composition.TryGetValue(El, out Element))
            {
                Element = new QuantResultElementObject(El, Source);
                Composition[El] = Element;
            }
            else if (Element.ConcentrationType != Source)
            {
                Element.ConcentrationType = ElementConcentrationType.Mixed;
            }
            return Element;
        }

        #endregion
    }
}
