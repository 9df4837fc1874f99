using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.Background;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;

namespace LADRlib
{
    public partial class Project
    {
        #region Caches

        /// <summary>
        /// After data changed at the given time points (e.g. spikes removed or restored), drops the
        /// caches that may hold those points: the statistics of the data lists, the normalised
        /// data, the summed data, and the gas blanks and calibrations integrating over a point.
        /// </summary>
        public void SelectivelyClearCache(List<double> Locations)
        {
            if (Locations == null || Locations.Count <= 0) return;
            foreach (DataList DL in ProjectData.Masses)
            {
                DL.ClearCaches();
            }
            NormDataCache.ClearCache_NormalisedData();
            NormDataStatsCache.ClearCache_NormalisedDataStats();
            foreach (BackgroundObject BO in Backgrounds.BackgroundList)
            {
                if (BO.IntegrationPeriods.Any(TP => Locations.Any(L => TP.Contains(L)))) BO.ClearCache();
            }
            foreach (CalibrationObject CO in Calibrations.CalibrationList)
            {
                if (CO.IntegrationPeriods.Any(TP => Locations.Any(L => TP.Contains(L)))) CO.ClearCache();
            }
            ClearTemporaryDataSets();
            ClearSummedData();
        }

        private void ClearTemporaryDataSets()
        {
            _CachedMassListForErrorChecking = null;
            _TempDBSubDataSet = null;
            _TempCleanedUpDataSet = null;
            _TempCleanedUpDataSet_QSName = "";
            _TempNormalisedDataSet = null;
            _TempNormalisedDataSet_QSName = "";
            _TempNormalisedDownHoleCorrectedDataSet = null;
            _TempNormalisedDownHoleCorrectedDataSet_QSName = "";
            _TempNormalisedCleanedUpDataSet = null;
            _TempNormalisedCleanedUpDataSet_QSName = "";
            lock (_FastNormData_LockingObject)
            {
                _FastNormData_LastResult = null;
                _FastNormData_TP = null;
                _FastNormData_QSName = "";
            }
        }

        /// <summary>
        /// Builds SumData (the counts of all masses summed per sweep, as acquired, i.e. with removed
        /// spikes put back) and SumDataCleanedUp (the same sum of the data as it is now) when they
        /// are missing. Without spikes in the history both are the same list.
        /// </summary>
        public void CheckAndGenerateSumData()
        {
            if (SumData != null && SumDataCleanedUp != null) return;

            SortedDictionary<long, double[]> Sweeps = new SortedDictionary<long, double[]>();
            // A sweep takes the map position of its first placed reading.
            Dictionary<long, DataPointExtras_Mapping> Places = new Dictionary<long, DataPointExtras_Mapping>();
            foreach (DataList DL in ProjectData.Masses)
            {
                foreach (DataPoint DP in DL.MassData)
                {
                    double[] Sum;
                    if (!Sweeps.TryGetValue(DP.ProjectSweepNumber, out Sum))
                    {
                        // Counts, time points, dwell times, number of points, sweep number.
                        Sum = new double[] { 0, 0, 0, 0, DP.SweepNumber };
                        Sweeps[DP.ProjectSweepNumber] = Sum;
                    }
                    Sum[0] += DP.Counts.Number;
                    Sum[1] += DP.TimePoint;
                    Sum[2] += DP.DwellTime;
                    Sum[3] += 1;
                    if (DP.Extras != null && DP.Extras.Mapping != null && !Places.ContainsKey(DP.ProjectSweepNumber))
                        Places[DP.ProjectSweepNumber] = DP.Extras.Mapping;
                }
            }
            SumDataCleanedUp = MakeSumList(Sweeps, Places);

            List<Processing.Spikes.Spike> Spikes = SpikeRemoval.SpikeHistory.Where(S => S.OriginalSpikeData != null && !S.SpikeRemovalUndoneByUser).ToList();
            if (Spikes.Count <= 0)
            {
                SumData = SumDataCleanedUp;
                return;
            }
            foreach (Processing.Spikes.Spike S in Spikes)
            {
                DataList Current = ProjectData.GetMassDataList(S.Element);
                foreach (DataPoint Original in S.OriginalSpikeData.MassData)
                {
                    double[] Sum;
                    DataPoint Now = Current?.GetDataPointByProjectSweep(Original.ProjectSweepNumber);
                    if (Now != null && Sweeps.TryGetValue(Original.ProjectSweepNumber, out Sum))
                        Sum[0] += Original.Counts.Number - Now.Counts.Number;
                }
            }
            SumData = MakeSumList(Sweeps, Places);
        }

        /// <summary>
        /// Drops the summed data, so it is built again from the data when next needed.
        /// </summary>
        public void ClearSummedData()
        {
            SumData = null;
            SumDataCleanedUp = null;
        }

        private static DataList MakeSumList(SortedDictionary<long, double[]> Sweeps, Dictionary<long, DataPointExtras_Mapping> Places)
        {
            DataList Result = new DataList();
            foreach (KeyValuePair<long, double[]> Sweep in Sweeps)
            {
                DataPoint DP = new DataPoint(Sweep.Value[1] / Sweep.Value[3], Sweep.Value[0]);
                DP.DwellTime = Sweep.Value[2] / Sweep.Value[3];
                DP.ProjectSweepNumber = Sweep.Key;
                DP.SweepNumber = (long)Sweep.Value[4];
                DataPointExtras_Mapping Place;
                if (Places.TryGetValue(Sweep.Key, out Place))
                    DP.Extras = new DataPointExtras() { Mapping = Place.Clone() };
                Result.MassData.Add(DP);
            }
            return Result;
        }

        #endregion

        #region Detection limit filtering

        /// <summary>
        /// Treats the points of a mass data list whose background-subtracted count rate is below
        /// the single-sweep detection limit: removes them, sets their counts to NaN or to zero.
        /// Points where no detection limit can be worked out are left as they are.
        /// </summary>
        public void FilterDataBelowDetection(DataList TheData, DataFilterAction Action)
        {
            if (TheData == null || TheData.MassData == null) return;
            for (int i = TheData.MassData.Count - 1; i >= 0; i--)
            {
                DataPoint DP = TheData.MassData[i];
                double DetLimCPS;
                if (!GetDetectionLimitCPS(1, 0, TheData.Element, null, DP.TimePoint, out DetLimCPS)) continue;
                if (DP.GetCPSdbl() - GetBackgroundValue(TheData.Element, DP.TimePoint) >= DetLimCPS) continue;
                switch (Action)
                {
                    case DataFilterAction.Remove:
                        TheData.MassData.RemoveAt(i);
                        break;
                    case DataFilterAction.NaN:
                        DP.Counts = new Value(double.NaN);
                        break;
                    case DataFilterAction.Zero:
                        DP.Counts = new Value(0);
                        break;
                }
            }
            TheData.ClearCaches();
        }

        /// <summary>
        /// Treats the normalised points where either mass' net count rate is below its single-sweep
        /// detection limit: removes them, or sets their ratio to NaN or to zero.
        /// </summary>
        public void FilterDataBelowDetection(List<NormDataPoint> TheData, Isotope MassA, Isotope MassB, DataFilterAction Action)
        {
            if (TheData == null) return;
            for (int i = TheData.Count - 1; i >= 0; i--)
            {
                NormDataPoint NDP = TheData[i];
                if (!IsBelowDetection(MassA, NDP.TermA, NDP.TimePoint) && !IsBelowDetection(MassB, NDP.TermB, NDP.TimePoint)) continue;
                switch (Action)
                {
                    case DataFilterAction.Remove:
                        TheData.RemoveAt(i);
                        break;
                    case DataFilterAction.NaN:
                        NDP.RatioCPS = double.NaN;
                        break;
                    case DataFilterAction.Zero:
                        NDP.RatioCPS = 0;
                        break;
                }
            }
        }

        private bool IsBelowDetection(Isotope Mass, NormDataPointTerm Term, double TimePoint)
        {
            double DetLimCPS;
            if (Term == null || !GetDetectionLimitCPS(1, 0, Mass, null, TimePoint, out DetLimCPS)) return false;
            return Term.GetFullTerm() < DetLimCPS;
        }

        #endregion

        #region Quantification setups

        /// <summary>
        /// The internal standard for a new setup: the one the project's setups use most among the
        /// project's masses, or else the project's first mass; null for a project without masses.
        /// </summary>
        public Isotope GetDefaultIS()
        {
            List<Isotope> Masses = ProjectData.ListOfMasses;
            Isotope MostUsed = QuantificationSetups.QuantSetups
                .SelectMany(QS => QS.QuantSetups)
                .Where(QSU => QSU.InternalStandard != null && Masses.Contains(QSU.InternalStandard))
                .GroupBy(QSU => QSU.InternalStandard)
                .OrderByDescending(G => G.Count())
                .Select(G => G.Key)
                .FirstOrDefault();
            if (MostUsed != null) return MostUsed.Clone();
            return Masses.Count > 0 ? Masses[0].Clone() : null;
        }

        /// <summary>
        /// A setup fits the project when it has a unit for every mass of the project, every
        /// internal standard it uses for those masses is measured, and every reference material it
        /// names is in the project. The message lists what does not fit.
        /// </summary>
        public bool IsQuantSetupCompatibleWithProject(QuantSetup QS, out string Reason)
        {
            bool MissingMasses, MissingIS, MissingSRMs, MissingSecondarySRMs;
            List<string> Reasons = CheckQuantSetupAgainstProject(QS, out MissingMasses, out MissingIS, out MissingSRMs, out MissingSecondarySRMs);
            Reason = string.Join(Environment.NewLine, Reasons.ToArray());
            return Reasons.Count == 0;
        }

        /// <summary>
        /// The same test, telling which parts do not fit: masses, internal standards, calibration
        /// reference materials, secondary reference materials.
        /// </summary>
        public bool IsQuantSetupCompatibleWithProject(QuantSetup QS, out bool MissingMasses, out bool MissingIS, out bool MissingSRMs, out bool MissingSecondarySRMs)
        {
            return CheckQuantSetupAgainstProject(QS, out MissingMasses, out MissingIS, out MissingSRMs, out MissingSecondarySRMs).Count == 0;
        }

        /// <summary>
        /// True when every setup of the list fits the project.
        /// </summary>
        public bool AreQuantSetupsCompatible(List<QuantSetup> QSes)
        {
            string Reason;
            return QSes != null && QSes.All(QS => IsQuantSetupCompatibleWithProject(QS, out Reason));
        }

        private List<string> CheckQuantSetupAgainstProject(QuantSetup QS, out bool MissingMasses, out bool MissingIS, out bool MissingSRMs, out bool MissingSecondarySRMs)
        {
            MissingMasses = MissingIS = MissingSRMs = MissingSecondarySRMs = false;
            List<string> Reasons = new List<string>();
            if (QS == null)
            {
                MissingMasses = true;
                Reasons.Add("No quantification setup.");
                return Reasons;
            }

            List<Isotope> Masses = ProjectData.ListOfMasses;
            List<string> NotInQS = Masses.Where(M => QS.GetQuantSetupUnit(M) == null).Select(M => M.ToString()).ToList();
            if (NotInQS.Count > 0)
            {
                MissingMasses = true;
                Reasons.Add("Masses of the project missing from QS \"" + QS.UniqueName + "\": " + string.Join(", ", NotInQS.ToArray()) + ".");
            }

            List<string> ISNotMeasured = Masses.Select(M => QS.GetInternalStandard(M)).Where(IS => IS != null && !Masses.Contains(IS)).Select(IS => IS.ToString()).Distinct().ToList();
            if (ISNotMeasured.Count > 0)
            {
                MissingIS = true;
                Reasons.Add("Internal standards of QS \"" + QS.UniqueName + "\" not measured in the project: " + string.Join(", ", ISNotMeasured.ToArray()) + ".");
            }

            List<string> SRMsMissing = QS.GetAllCalibrationRMs().Where(N => StandardReferenceMaterials.GetByName(N) == null).ToList();
            if (SRMsMissing.Count > 0)
            {
                MissingSRMs = true;
                Reasons.Add("Calibration RMs of QS \"" + QS.UniqueName + "\" not in the project: " + string.Join(", ", SRMsMissing.ToArray()) + ".");
            }

            List<string> SecondaryMissing = QS.GetAllSecondaryRMs().Where(N => StandardReferenceMaterials.GetByName(N) == null).ToList();
            if (SecondaryMissing.Count > 0)
            {
                MissingSecondarySRMs = true;
                Reasons.Add("Secondary RMs of QS \"" + QS.UniqueName + "\" not in the project: " + string.Join(", ", SecondaryMissing.ToArray()) + ".");
            }
            return Reasons;
        }

        /// <summary>
        /// Adds a setup (e.g. a copy of a profile setup) to the project under a free name, fitted
        /// to the project's masses and with its options completed from the working profile.
        /// </summary>
        public void AddQSToProject(QuantSetup QS)
        {
            if (QS == null) return;
            if (CurrentWorkingProfile != null)
                QS.CheckAndUpdateQSPropertiesInProject(CurrentWorkingProfile, this);
            else
                QS.TruncateMassList(ProjectData.ListOfMasses);
            QuantificationSetups.LazyAdd(QS);
        }

        /// <summary>
        /// Validates every setup of the project against the profile and project; the result is the
        /// most severe, and the message gives each setup's problems under its name.
        /// </summary>
        public ValidationResult ValidateQuantSetups(Profile WorkingProfile, out string HelpfulMessage)
        {
            if (QuantificationSetups.QuantSetups.Count <= 0)
            {
                HelpfulMessage = "The project does not contain any Quantification Setups.";
                return ValidationResult.Error;
            }
            List<string> Messages = new List<string>();
            ValidationResult Result = ValidationResult.OK;
            foreach (QuantSetup QS in QuantificationSetups.QuantSetups)
            {
                string OneMessage;
                ValidationResult OneResult = QS.Validate(WorkingProfile, this, out OneMessage);
                if (!string.IsNullOrWhiteSpace(OneMessage))
                    Messages.Add("QS \"" + QS.UniqueName + "\": " + OneMessage);
                if (OneResult > Result) Result = OneResult;
            }
            HelpfulMessage = string.Join(Environment.NewLine, Messages.ToArray()).Trim();
            return Result;
        }

        /// <summary>
        /// Every standard in the log book must name a reference material the project holds.
        /// </summary>
        public bool ValidateAvailableSRMs(out string ErrorMessage)
        {
            foreach (LogBookEntry LBE in LogBookLedger.Log)
            {
                if (!LBE.LogBookEntryType.IsAStandard()) continue;
                if (StandardReferenceMaterials.GetByName(LBE.SRMName) == null)
                {
                    ErrorMessage = "Log book entry \"" + LBE.SampleEntryName + "\" is a standard of RM \"" + LBE.SRMName + "\", which is not in the project.";
                    return false;
                }
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Gives every analysis without a usable setup the setup named by its sample's mineral name.
        /// </summary>
        public void MatchMineralNamesToQuantificationSetups()
        {
            foreach (AnalysisLogEntry ALE in AnalysisLog.AnalysisList)
            {
                MatchMineralNamesToQuantificationSetups(ALE);
            }
        }

        /// <summary>
        /// When the analysis has no setup of the project, takes the compatible setup whose unique
        /// name, or else mineral name, is the mineral name of the analysis' sample.
        /// </summary>
        public void MatchMineralNamesToQuantificationSetups(AnalysisLogEntry ALE)
        {
            if (ALE == null || QuantificationSetups.GetByName(ALE.QuantSetupName) != null) return;
            LogBookEntry LBE = LogBookLedger.GetContainingSample(ALE.IntegrationPeriods);
            if (LBE == null || string.IsNullOrWhiteSpace(LBE.MineralName)) return;
            string Mineral = LBE.MineralName.Trim();
            QuantSetup QS = QuantificationSetups.GetByName(Mineral)
                ?? QuantificationSetups.QuantSetups.FirstOrDefault(Q => string.Equals(Q.MineralName?.Trim(), Mineral, StringComparison.OrdinalIgnoreCase));
            string Reason;
            if (QS != null && IsQuantSetupCompatibleWithProject(QS, out Reason))
                ALE.SetQS(QS);
        }

        #endregion
    }
}
