/*
 * Runs the quantification of the selected analysis log entries as one pass. It checks the project,
 * clears old errors and caches, sorts, and builds the list of entries to compute. It then creates
 * their result rows, sets hash codes and quant setups, and precalculates background data. Each
 * entry is then computed, in parallel or in sequence, for every quantification setup that applies
 * to it. Secondary standard corrections are then found and allocated across all rows, followed by
 * totals, normalisation and error reporting. COMPUTING_QUANT_ANALYSIS is true from just after
 * validation until the method returns, and each later return path resets it.
 */
using System;
using System.Collections.Generic;
using LADRlib.LogBook;
using LADRlib.Calibration;
using LADRlib.Analysis;
using System.Windows.Forms;
using System.Xml.Serialization;
using LADRlib.MathLib;
using LADRlib.Chem;
using System.Diagnostics;
using LADRlib.ActionLog;
using LADRlib.Util;
using System.IO.Pipes;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using LADRlib.SRM;
using LADRlib.Data;
using System.Linq.Expressions;
using System.Linq;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// This function executes the main computational loop.
        /// It cycles through all the samples logged in the analysis log. Whenever it encounters as set of integration times
        /// corresponding to an analysis,  it computes a quantified analysis.
        /// </summary>
        /// <param name="ErrorMessage">String containing an error message if there is an error.</param>
        /// <returns>Status. True if quantification was successful. False otherwise.</returns>
        public bool ComputeQuantAnalyses(List<SampleType> SamplesToCompute, out String ErrorMessage)
        {

            // The outer timer covers the whole run and is stopped just before the final return;
            // the "PREP" timer covers validation through precalculation and stops at the end of
            // that region.
            BenchmarkTiming.Start("ComputeQuantAnalyses");
            BenchmarkTiming.Start("ComputeQuantAnalyses.PREP");


            //Make sure everything is valid first:
            if (!Validate(out ErrorMessage))
            {
                // A validation failure returns before COMPUTING_QUANT_ANALYSIS is set, and
                // ErrorMessage keeps whatever Validate wrote.
                return false;
            }

            // Abort is cleared so a cancel from an earlier run does not stop this one. Each later
            // abort check between stages resets the computing flag and returns false with "Aborted
            // by user.".
            TaskControl.Abort = false;
            COMPUTING_QUANT_ANALYSIS = true;

            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                LADRlibSystem.GenerateNewDebugOutputPath(); //Main call in the chain. 
                                                            //All output paths used in backup output operations need to be properly generated
                                                            //from this function onwards
            }

            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }

            //Erase any old data:
            ErrorCollator.Clear();
            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }
            // Cached values are cleared before sorting and result initialisation, so the stages
            // below start from an empty cache.
            ClearAllCachedValues();

#region PREPComputation

            BenchmarkTiming.Start("ComputeQuantAnalyses.PREP.Sort");
            // Sort runs before the list of entries is built and before results are initialised.
            Sort();
            BenchmarkTiming.Stop("ComputeQuantAnalyses.PREP.Sort");

            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }

            //Create a list of the ALEs to compute.
            List<AnalysisLogEntry> ALEsToCompute = GetAnalysisListByType(SamplesToCompute);
            BenchmarkTiming.Start("ComputeQuantAnalyses.PREP.InitialiseResults");
            // One result row is prepared per entry and setup here. ComputeAnalysisObject later
            // fetches rows with GetResultRow, and the passes after the loop walk ResultStore.
            QuantResults.InitialiseResults(ALEsToCompute, this);
            BenchmarkTiming.Stop("ComputeQuantAnalyses.PREP.InitialiseResults");

            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }

            //Set hashcodes
            AnalysisLog.SetUniqueHashCodes();

            //Make sure all analyslogs have unique quant setups
            GetAllAnalysisLogQuantSetups();

            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }

            //Calculate the background substraction values for all the gasblanks:
            BenchmarkTiming.Start("ComputeQuantAnalyses.PREP.PreCalc");
            // The precalculated data feeds BackgroundMassesOK in ComputeQuantRatios. It is
            // released by ClearAnalysisPreCalc only on the successful path near the end.
            PreCalcAnalysis();
            BenchmarkTiming.Stop("ComputeQuantAnalyses.PREP.PreCalc");

            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }
            
            
            BenchmarkTiming.Stop("ComputeQuantAnalyses.PREP");
#endregion

            BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject");
            //Compute all the results in each entry
            if (TaskControl.Abort)
            {
                COMPUTING_QUANT_ANALYSIS = false;
                ErrorMessage = "Aborted by user.";
                return false;
            }

            TaskControl.Message = "calculating";

            // The progress total is the number of entries. ComputeAnalysisObject increments once
            // per entry, whether the loop is parallel or sequential.
            TaskControl.StartTrackingProgress(ALEsToCompute.Count);

            if (Parallel.MultiThreadEnabled())
            {

                // The forced thread count is reset on every run. Only development builds read the
                // NumThreads option, and only a value above zero overrides the default count. For
                // example, 0 leaves GetGlobalNumThreads at its default.
                Parallel.ForceGlobalThreadNumber = null;
                if (LADRlibSystem.DEVELOPMENT_VERSION)
                {
                    int forceCount = LADRlibSystem.SystemConfig.Options.GetOption("Program.MultiThreadedCalc.NumThreads").IntegerValue;
                    if (forceCount > 0) Parallel.ForceGlobalThreadNumber = forceCount;
                }

                AddToActionLog(ErrorLevel.Lv0_Info, "Launching multi-threaded calculation on " + Parallel.GetGlobalNumThreads().ToString() + " threads.");
                // Each index handles one analysis entry. Once Abort is set, the remaining
                // iterations return at once, and the results initialised above stay as they were.
                Parallel.ParallelFor(0, ALEsToCompute.Count, i =>
                {
                    if (TaskControl.Abort) return;

                    ComputeAnalysisObject(ALEsToCompute, i);
                });
                 
                // This runs once ParallelFor has returned, flushing ProjectActionLog through
                // ActionLogHelper after the worker iterations are done.
                ActionLogHelper.FlushThreads(ProjectActionLog, false, false);
            }
            else
            {
                // On abort, the loop breaks and the method carries on into the correction and
                // totals stages with whatever rows were computed. The abort does not make the
                // method return false.
                foreach (AnalysisLogEntry ALE in ALEsToCompute)
                {
                    if (TaskControl.Abort) break;

                    ComputeAnalysisObject(ALE);
                }
            }
            BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject");

            // Every ComputeAnalysisObject call raises progress by one, so the total set by StartTrackingProgress is
            // reached once each analysis has run, whatever the number of setups per analysis.
            TaskControl.StopTrackingProgress();


            BenchmarkTiming.Start("ComputeQuantAnalyses.SECSTDCORR");
            //Deal with secondary standard corrections:
            SecStdCorrections.Clear();
            List<QuantSetup> ValidQSesForSecStdCorr;
            // This fails only when an analysis entry lies outside every log book sample. Setups
            // that fail the other checks are left out with a warning, and the run continues.
            if (!IdentifyValidQSsForSecStdCorrection(out ValidQSesForSecStdCorr, out ErrorMessage))
            {
                COMPUTING_QUANT_ANALYSIS = false;
                return false;
            }

            //Create an easy lookup for checking:
            List<String> ValidQSesForSecStdCorr_Names = new List<string>();
            // The names are collected so rows can be matched to valid setups by UniqueName in the
            // passes below.
            foreach (QuantSetup QS in ValidQSesForSecStdCorr)
            {
                ValidQSesForSecStdCorr_Names.Add(QS.UniqueName);
            }


            //Go in and pick out the mass ratios that contribute to the secondary standard corrections.

            foreach (KeyValuePair<string, QuantResultObjectRow> kvp in QuantResults.ResultStore)
            {
                QuantResultObjectRow QROR = kvp.Value;

                // Only rows whose setup passed the secondary standard checks and whose sample is a
                // secondary reference material can contribute to corrections.
                if (QROR.TheQuantificationSetup == null || !ValidQSesForSecStdCorr_Names.Contains(QROR.TheQuantificationSetup.UniqueName))
                    continue;

                if (!QROR.TheLogBookEntry.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial))
                    continue;

                foreach (Isotope iso in ProjectData.ListOfMasses)
                {
                    QuantResultObject QRO = QROR.GetResult(new MassRatioResultKey(iso));
                    // For each mass, only a mass-ratio result that exists, has no error and is
                    // above detection is used. The sample's SRM must also be one of the setup's
                    // secondary SRMs for that isotope.
                    if (QRO == null || QRO.ContainsError() || QRO.IsBelowDetection())
                        continue;

                    if (!QROR.TheQuantificationSetup.GetSecondarySRMsForTraceElements(iso).Contains(QROR.TheLogBookEntry.SRMName))
                        continue; //This is not a standard for this mass.

                    //Put it into the correction list:
                    double SpotSize = QROR.TheLogBookEntry.LaserParameters.SpotSize;
                    // Each accepted result is stored with the laser spot size of its log book
                    // entry. The corrections are then computed from these result and spot size
                    // pairs.
                    SecStdCorrections.AddContributingResultObjectToCorrection(QRO, SpotSize);
                }
            }

            //We now have all of the values necessary to do an exponential regression.
            SecStdCorrections.ComputeCorrections(this);

            //Go through all the rows and figure out which ones need to be assigned corrections.
            foreach (KeyValuePair<string, QuantResultObjectRow> kvp in QuantResults.ResultStore)
            {
                QuantResultObjectRow QROR = kvp.Value;
                // Every row is passed with the valid setup names once ComputeCorrections has run
                // on all contributing results. Which rows get a correction is decided inside
                // AllocateToResultRow.
                SecStdCorrections.AllocateToResultRow(QROR, this, ValidQSesForSecStdCorr_Names);
            }

            BenchmarkTiming.Stop("ComputeQuantAnalyses.SECSTDCORR");
            //Finish up! Compute the totals, average concentration, and normaliziaton if needed
            foreach (KeyValuePair<string, QuantResultObjectRow> kvp in QuantResults.ResultStore)
            {
                // Totals are computed for every row after corrections are allocated. Normalisation
                // runs in its own pass afterwards, so all totals exist before any row is
                // normalised.
                kvp.Value.ComputeTotals(this);
            }

            BenchmarkTiming.Start("ComputeQuantAnalyses.NORM");
            foreach (KeyValuePair<string, QuantResultObjectRow> kvp in QuantResults.ResultStore)
            {
                kvp.Value.NormaliseComposition(this);
            }
            BenchmarkTiming.Stop("ComputeQuantAnalyses.NORM");

            //Report any errors encounted to the error collator:

            foreach (KeyValuePair<string, QuantResultObjectRow> kvp in QuantResults.ResultStore)
            {
                foreach (QuantResultObject QRO in kvp.Value.GetAllResults())
                {
                    if (QRO.ContainsError())
                    {
                        // Every result holding an error becomes a warning. This pass runs on the
                        // calling thread after the computation loop has completed.
                        AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, QRO.RatioKeyLookup.ToString() + " - " + "Non Fatal Computation Error: " + QRO.GetErrorMessage());
                    }
                }
            }

            if (ErrorCollator.AnyInfos)
            {
                foreach (Tuple<ErrorLevel, string> kvp in ErrorCollator.GetInfos())
                {
                    // The collator groups identical messages, and each one is logged once with its
                    // count. For example, a message seen 3 times is logged as "message (3
                    // times).".
                    uint count2 = ErrorCollator.GetInfoCount(kvp);
                    String CountStr = kvp.Item2;
                    if (count2 > 1)
                        CountStr = CountStr + " (" + count2.ToString() + " times).";
                    AddToActionLog(kvp.Item1, CountStr);
                }
            }

            if (ErrorCollator.AnyErrors)
            {
                // ErrorMessage is only overwritten when errors exist; otherwise it stays as the
                // empty string from IdentifyValidQSsForSecStdCorrection. Non-fatal errors still
                // lead to a true return.
                ErrorMessage = "Calculation complete with " + ErrorCollator.NumErrors.ToString() + " non-fatal errors occurring " + ErrorCollator.NumTotalErrors.ToString() + " times. Check the error log for details.";

                foreach (Tuple<ErrorLevel, string> kvp in ErrorCollator.GetErrors())
                {
                    uint count2 = ErrorCollator.GetErrorCount(kvp);
                    String CountStr = kvp.Item2;
                    if (count2 > 1)
                        CountStr = CountStr + " (" + count2.ToString() + " times).";
                    AddToActionLog(kvp.Item1, CountStr);
                }
            }


            AddToActionLog(ErrorLevel.Lv0_Info, "Quantified Analysis complete. " + QuantResults.CountResults().ToString() +  " values computed with " + ErrorCollator.NumErrors.ToString() + " non-fatal errors occurring " + ErrorCollator.NumTotalErrors.ToString() + " times.");


            // This releases the data from PreCalcAnalysis. It is reached only when the run
            // finishes without an early return.
            ClearAnalysisPreCalc();

            BenchmarkTiming.Stop("ComputeQuantAnalyses");

            COMPUTING_QUANT_ANALYSIS = false;
            return true;

        }

        /// <summary>
        /// Returns the setups that are eligible for secondary standard correction. A setup must
        /// want the correction, name at least one secondary RM, and pass the RM and spot size
        /// checks. When a setup fails a check, a warning goes to the error collator and only that
        /// setup is dropped. The method returns false only when an analysis entry has no containing
        /// log book sample, and that setup is never reached.
        /// </summary>
        private bool IdentifyValidQSsForSecStdCorrection(out List<QuantSetup> ValidQSesForSecStdCorr, out string ErrorMessage)
        {
            ValidQSesForSecStdCorr = new List<QuantSetup>();


            // This holds every secondary standard name assigned in the log book. It is checked in
            // the second of the three RM tests below.
            List<String> AllSecondaryStandards = LogBookLedger.GetAllSecondaryStandards();

            List<String> ReferencedSecStandards = new List<string>();
            List<string> StandardsRun = new List<string>();

            //Go through the analysis list to create a list of all of the standards run this session
            foreach (AnalysisLogEntry ALE in AnalysisLog.AnalysisList)
            {
                // The sample is found from the entry's integration periods. Entries with no sample
                // are ignored in this first pass but cause a critical failure in the spot size
                // pass below.
                LogBookEntry TheSample = LogBookLedger.GetContainingSample(ALE.IntegrationPeriods);
                if (TheSample != null)
                {
                    if (TheSample.LogBookEntryType.IsA(SampleType.CalibrationStandard) && !StandardsRun.Contains(TheSample.SRMName))
                    {
                        StandardsRun.Add(TheSample.SRMName);
                    }
                    // Each secondary RM name is added once, however many entries were run on it.
                    if (TheSample.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial) && !ReferencedSecStandards.Contains(TheSample.SRMName))
                    {
                        ReferencedSecStandards.Add(TheSample.SRMName);
                    }
                }
            }

            // The same setup list is used here as in DetermineQSesToEvaluate.
            List<QuantSetup> QSes = GetAllAnalysisLogQuantSetups();
            foreach (QuantSetup QS in QSes)
            {
                bool Skip = false;

                //Does it even want secstd corrections:
                if (!QS.ApplySecondaryStandardCorrections)
                {
                    continue;
                }

                //Is the sec standard even in the log book?
                List<String> SecondaryRMsToCheck = QS.GetAllSecondaryRMs();

                // A setup with no secondary RMs is dropped without any warning.
                if (SecondaryRMsToCheck.Count <= 0)
                { //No secondary RMs are assigned to this quantification setup:
                    continue;
                }

                // Each RM must pass three checks in order: it exists in the project, it is
                // assigned in the log book, and it was run in this session. The first failure logs
                // its reason and stops checking that setup.
                foreach (String RMName in SecondaryRMsToCheck)
                {
                    if (StandardReferenceMaterials.GetByName(RMName) == null)
                    {
                        AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, "Secondary Standard Correction for QS \"" + QS.UniqueName + "\" has been skipped because RM \"" + RMName + "\" is not in the project.");
                        Skip = true;
                        break;
                    }

                    if (!AllSecondaryStandards.Contains(RMName))
                    {
                        AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, "Secondary Standard Correction for QS \"" + QS.UniqueName + "\" has been skipped because RM \"" + RMName + "\" is not assigned to any entries in the Log Book.");
                        Skip = true;
                        break;
                    }

                    if (!ReferencedSecStandards.Contains(RMName))
                    {
                        AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, "Secondary Standard Correction for QS \"" + QS.UniqueName + "\" has been skipped because there are no Analysis Log entries on RM \"" + RMName + "\".");
                        Skip = true;
                        break;
                    }
                }
                if (Skip)
                {
                    continue;
                }

                //Check that secstd spotsizes are less/equal to any run sample before moving forward.
                //Also output a list of all the spotsizes if it passes.

                List<double> SpotSizesToCheck = new List<double>();

                // SpotSizes maps each secondary RM name to the distinct spot sizes it was run at.
                // SpotSizesToCheck holds the distinct spot sizes of unknowns.
                Dictionary<String, List<double>> SpotSizes = new Dictionary<string, List<double>>(); //Any spot sizes used for this secondary standard

                // The entries are walked again for each setup that passed the RM checks.
                foreach (AnalysisLogEntry ALE in AnalysisLog.AnalysisList)
                {
                    LogBookEntry TheSample = LogBookLedger.GetContainingSample(ALE.IntegrationPeriods);
                    if (TheSample == null)
                    {
                        Skip = true;
                        AddToActionLog(ErrorLevel.Lv3_CriticalError, "Critical Error With Project! Analysis Log entry does not belong to a sample in the sample log.");
                        ErrorMessage = "Critical Error With Project! Analysis Log entry does not belong to a sample in the sample log.";
                        return false;
                    }

                    // The single | evaluates both sides. An entry is considered when it names this
                    // setup or when its sample is any secondary reference material. Secondary RM
                    // entries therefore add spot sizes whichever setup they name.
                    if (ALE.QuantSetupName == QS.UniqueName | TheSample.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial))
                    {
                        // A spot size of zero or less on any considered entry drops the setup. It
                        // also ends the scan of the remaining entries for that setup.
                        if (TheSample.LaserParameters.SpotSize <= 0)
                        {
                            Skip = true;
                            AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, "Secondary Standard Correction for QS \"" + QS.UniqueName + "\" skipped: log book entry \"" + TheSample.SampleName + "\" does not contain a laser spot size. This is required for the secondary standard correction routine.");
                            break;
                        }

                        if (TheSample.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial))
                        {
                            List<double> SizeList;
                            // Duplicate spot sizes are not stored. For example, RM "A" run at 50,
                            // 50 and 30 gives SpotSizes["A"] = [50, 30].
                            if (SpotSizes.TryGetValue(TheSample.SRMName, out SizeList))
                            {
                                if (!SizeList.Contains(TheSample.LaserParameters.SpotSize))
                                    SizeList.Add(TheSample.LaserParameters.SpotSize);
                            }
                            else
                            {
                                SizeList = new List<double>();
                                SizeList.Add(TheSample.LaserParameters.SpotSize);
                                SpotSizes[TheSample.SRMName] = SizeList;
                            }
                        }
                        // Only unknowns that are not also standards add spot sizes to check.
                        if (TheSample.LogBookEntryType.IsAnUnknownForQuant() && !TheSample.LogBookEntryType.IsAStandard())
                        {
                            if (!SpotSizesToCheck.Contains(TheSample.LaserParameters.SpotSize))
                                SpotSizesToCheck.Add(TheSample.LaserParameters.SpotSize);
                        }
                    }
                }
                if (Skip)
                {
                    continue;
                }


                foreach (String RMName in SecondaryRMsToCheck)
                {
                    foreach (double Spot_sample_size in SpotSizesToCheck)
                    {
                        if (!SpotSizes.ContainsKey(RMName))
                            break;
                        if (!SpotSizes[RMName].Contains(Spot_sample_size))
                            break;
                        if (Skip) break;
                    }
                }

                if (Skip)
                {
                    continue;
                }

                // A setup that gets here has passed every check that can set Skip.
                ValidQSesForSecStdCorr.Add(QS);
            }

            // The empty message marks success for the caller, which returns it if no collator
            // errors arise.
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// This overload lets the ParallelFor body pass an index; each index selects one entry from
        /// the shared list.
        /// </summary>
        public void ComputeAnalysisObject(List<AnalysisLogEntry> ALEsToCompute, int i)
        {
            ComputeAnalysisObject(ALEsToCompute[i]);
        }

        /// <summary>
        /// Computes the quantified results of an analysis for each quantification setup that applies to it.
        /// </summary>
        /// <param name="anAnalysis">Analysis to compute.</param>
        public void ComputeAnalysisObject(AnalysisLogEntry anAnalysis)
        {
            // Progress is counted before any work. An entry with no applicable setups still
            // advances the bar by one.
            TaskControl.IncrementProgress();

            //Based on the log book entry, determine the quant setups to put in this analysis.
            BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.DetermineQSesToEvaluate");
            // The setups come from the entry's log book sample type and from the setup the entry
            // names.
            List<QuantSetup> QSes = DetermineQSesToEvaluate(anAnalysis);
            BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.DetermineQSesToEvaluate");

            //What is the name of the currently selected setup?
            String PreviousAnalysisLogEntryQS = anAnalysis.QuantSetupName;

            // ComputeQuantResultRow overwrites the entry's QuantSetupName and CalibrationNames for
            // each setup. The saved name is restored after the loop, but CalibrationNames keeps
            // the list of the last pass run.
            foreach (QuantSetup QS in QSes)
            {
                if (QS != null)
                {
                    // The row is one prepared by InitialiseResults at the start of
                    // ComputeQuantAnalyses for this entry and setup.
                    QuantResultObjectRow QROR = QuantResults.GetResultRow(anAnalysis, QS);
                    ComputeQuantResultRow(QROR); //ok, go for it!
                }
            }

            //Return the AnalysisLogEntry to its previous setting
            anAnalysis.QuantSetupName = PreviousAnalysisLogEntryQS;
            return;
        }

        /// <summary>
        /// Computes all of the ratios and uncertainties for a given QuantResultObjectRow. First cycles through trace elements, then UPb, then quant ratios.
        /// </summary>
        /// <param name="aQROR"></param>
        public void ComputeQuantResultRow(QuantResultObjectRow aQROR)
        {
            // Up to three passes run, in this order: trace elements, U-Pb and quantified ratios.
            // Before its compute call, each enabled pass refills the entry's CalibrationNames with
            // that purpose's calibrations and points QuantSetupName at this setup.
            // ComputeQuantRatios searches ALE.CalibrationNames, so the refill must happen first.
            // For example, with trace elements and quantified ratios enabled, the list ends
            // holding the quantified-ratio calibrations.
            QuantSetup QS = aQROR.TheQuantificationSetup;
            AnalysisLogEntry ALE = aQROR.TheAnalysisObject;

            //Trace element analysis:
            if (QS.EnableTraceElementQuant)
            {
                ALE.CalibrationNames.Clear();
                ALE.CalibrationNames.AddRange(Calibrations.GetCalibrationListForQS(QS, QuantificationPurpose.TraceElementAnalysis));

                ALE.QuantSetupName = QS.UniqueName;

                BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations");
                ComputeConcentrations(aQROR);
                BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeConcentrations");
            }

            //UPb Dating:
            if (QS.EnableUPbDating)
            {
                ALE.CalibrationNames.Clear();
                ALE.CalibrationNames.AddRange(Calibrations.GetCalibrationListForQS(QS, QuantificationPurpose.UPbDating));

                ALE.QuantSetupName = QS.UniqueName;

                BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeRatios");
                ComputeUPbRatios(aQROR);
                BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeRatios");
            }

            //Quantified Ratios:
            if (QS.EnableQuantRatios)
            {
                ALE.CalibrationNames.Clear();
                ALE.CalibrationNames.AddRange(Calibrations.GetCalibrationListForQS(QS, QuantificationPurpose.QuantifiedRatios));

                ALE.QuantSetupName = QS.UniqueName;

                BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeQuantRatios");
                ComputeQuantRatios(aQROR);
                BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeQuantRatios");
            }
        }

        /// <summary>
        /// Chooses which setups an entry is computed under. First it builds the union of secondary
        /// RMs named by any analysis-log setup. A calibration standard gets the setups that
        /// calibrate on its SRM, and a map gets every defined setup. A secondary reference material
        /// gets the setups naming its SRM as secondary, or all analysis-log setups if no setup
        /// names it. The entry's own setup is then appended if missing. The type tests are separate
        /// ifs, so a type matching several of them gets the union, and duplicate setups are never
        /// added.
        /// </summary>
        public List<QuantSetup> DetermineQSesToEvaluate(AnalysisLogEntry anAnalysis)
        {
            List<QuantSetup> ListOfQuantSetups = GetAllAnalysisLogQuantSetups();
            List<String> AllSecondaryStandards = new List<string>();

            foreach (QuantSetup QS in ListOfQuantSetups)
            {
                foreach (String RMName in QS.GetAllSecondaryRMs())
                {
                    if (!AllSecondaryStandards.Contains(RMName))
                        AllSecondaryStandards.Add(RMName);
                }
            }

            //First, try to go with whatever the user wants:
            QuantSetup UserSpecifiedQS = QuantificationSetups.GetByName(anAnalysis.QuantSetupName);

            //Now get any QuantSetups from the LogBook
            List<QuantSetup> QSesToReturn = new List<QuantSetup>();

            LogBookEntry ContainingSample = LogBookLedger.GetContainingSample(anAnalysis.IntegrationPeriods);
            if (ContainingSample == null)
            {
                // With no containing sample, the list is empty even if the entry names a valid
                // setup, so ComputeAnalysisObject computes nothing for it.
                return QSesToReturn;
            }
            if (ContainingSample.LogBookEntryType.IsA(SampleType.CalibrationStandard))
            {
                //Add all of the QSes that match this RM: (only if not already an option)
                foreach (QuantSetup QS in ListOfQuantSetups)
                {
                    // Example: a standard on SRM "S", where setup Q1 lists S as a calibration RM
                    // and Q2 does not, yields [Q1] before the user's setup is considered.
                    if (QS.GetAllCalibrationRMs().Contains(ContainingSample.SRMName) && !QSesToReturn.Contains(QS))
                        QSesToReturn.Add(QS);
                }
            }
            if (ContainingSample.LogBookEntryType.IsA(SampleType.Map))
            {
                //Add all QSes:
                foreach (QuantSetup QS in QuantificationSetups.QuantSetups)
                {
                    if (!QSesToReturn.Contains(QS))
                        QSesToReturn.Add(QS);
                }
            }
            if (ContainingSample.LogBookEntryType.IsA(SampleType.SecondaryReferenceMaterial))
            {
                if (AllSecondaryStandards.Contains(ContainingSample.SRMName))
                {
                    //This .SRMName is also a secondary standard, which means it could enter into other QSes.
                    List<QuantSetup> ValidQSes = new List<QuantSetup>();
                    foreach (QuantSetup QS in ListOfQuantSetups)
                    {
                        // Example: sample SRM "X", where Q1 lists X as a secondary RM and Q2 does
                        // not, yields [Q1]. Q2 is added only if the entry names Q2 itself.
                        if (QS.GetAllSecondaryRMs().Contains(ContainingSample.SRMName) && !ValidQSes.Contains(QS) && !QSesToReturn.Contains(QS))
                        {
                            ValidQSes.Add(QS);
                        }
                    }
                    foreach (QuantSetup QS in ValidQSes)
                    {
                        if (!QSesToReturn.Contains(QS))
                            QSesToReturn.Add(QS);
                    }
                }
                else
                {
                    //Random SRM's are included in all QSes, since this might be a monitoring standard.
                    foreach (QuantSetup QS in ListOfQuantSetups)
                    {
                        if (!QSesToReturn.Contains(QS))
                            QSesToReturn.Add(QS);
                    }
                }
            }
            // The user's setup is appended last, after any setups chosen by sample type.
            if (UserSpecifiedQS != null && !QSesToReturn.Contains(UserSpecifiedQS))
            {
                if (UserSpecifiedQS != null && !QSesToReturn.Contains(UserSpecifiedQS))
                    QSesToReturn.Add(UserSpecifiedQS);
            }

            return QSesToReturn;
        }

        /// <summary>
        /// Computes all of the ratios and uncertainties for the specified Analysis.
        /// </summary>
        /// <param name="aQROR"></param>
        public void ComputeQuantRatios(QuantResultObjectRow aQROR)
        {
            LogBookEntry LEntry = aQROR.TheLogBookEntry;
            QuantSetup QS = aQROR.TheQuantificationSetup;
            AnalysisLogEntry ALE = aQROR.TheAnalysisObject;
            SRM.SRM TheRM = aQROR.TheSRM;

            //Check for Errors:
            if (LEntry == null) { aQROR.AddTopLevelError("Programming Error: AnalysisLogEntry integration time periods lie outside the LogBook.", QuantificationPurpose.QuantifiedRatios); return; }
            if (LEntry.LogBookEntryType.IsAStandard() && TheRM == null) { 
                aQROR.AddTopLevelError("Programming Error: SampleLogEntry is a standard without an SRM: \"" + LEntry.SRMName + "\".", QuantificationPurpose.QuantifiedRatios); 
                return; 
            }
            if (QS == null) { aQROR.AddTopLevelError("Programming Error: No Quantification Setup has been set.", QuantificationPurpose.QuantifiedRatios); return; }

            //Look for PreCalculated background model results
            List<Isotope> MassesWithValidBG = BackgroundMassesOK(ALE.IntegrationPeriods);
            // This uses the background data from PreCalcAnalysis. A null or empty list means no
            // ratio in the row can be computed.
            if (MassesWithValidBG == null || MassesWithValidBG.Count <= 0) { aQROR.AddTopLevelError("No valid gas blank models for any masses.", QuantificationPurpose.QuantifiedRatios); return; }

            foreach (QuantifiedRatio QuantRatio in QS.RatiosToQuantify.Ratios)
            {
                // One result object per ratio is looked up by its key; errors and values for this
                // ratio are written into it.
                QuantResultObject QRO = aQROR.GetResult(QuantRatio.GetRatioResultKey());

                //Check Quantified Masses
                if (!MassesWithValidBG.Contains(QuantRatio.MassRatio.Mass1)) { QRO.SetError((int)ErrorLib.ErrorCode.NoValidBGModel); continue; }
                // Both the numerator and the denominator mass need a valid background model.
                if (!MassesWithValidBG.Contains(QuantRatio.MassRatio.Mass2)) { QRO.SetError((int)ErrorLib.ErrorCode.NoValidBGModel); continue; }

                //Check the list of quantifying standards:
                if (QuantRatio.StandardReferenceMaterials.Count != 1) { QRO.SetError((int)ErrorLib.ErrorCode.NumStandards); continue; }
                // Exactly one standard per ratio is allowed; zero or several give a NumStandards
                // error before this line.
                String RMName = QuantRatio.StandardReferenceMaterials[0];

                //Try to find the matching calibration:
                CalibrationObject TheCalibration = null;
                // The first calibration in list order wins. It must match the RM, have Mass2 as
                // its internal standard and Mass1 as its mass, be time-valid for the integration
                // periods, and have laser parameters that match under the setup's mask. An unknown
                // name ends the whole row, but ratios already computed earlier in the loop keep
                // their results.
                foreach (String CalName in ALE.CalibrationNames)
                {
                    CalibrationObject Cal = Calibrations.GetByName(CalName);
                    if (Cal == null)
                    {
                        aQROR.AddTopLevelError("Unknown calibration name: \"" + CalName + "\"", QuantificationPurpose.QuantifiedRatios); return;
                    }

                    if (Cal.StandardReferenceMaterial != RMName) continue;
                    if (Cal.InternalStandard != QuantRatio.MassRatio.Mass2) continue;
                    if (Cal.Mass != QuantRatio.MassRatio.Mass1) continue;
                    if (!Cal.TimeValidity.ValidForTimePeriods(ALE.IntegrationPeriods)) continue;
                    if (!Cal.LaserParameters.CompareTo(LEntry.LaserParameters, QS.GetCalibrationsParamsMask(QuantRatio.GetRatioResultKey()))) continue;

                    TheCalibration = Cal;
                    break;
                }
                // If no calibration passes every test, only this ratio gets NoCalibration.
                if (TheCalibration == null) { QRO.SetError((int)ErrorLib.ErrorCode.NoCalibration); continue; }

                //This ratio can be quantified. Call the central numeric crunching function:
                Value AdditionalMassBias = new MathLib.Value(1.0);

                // AdditionalMassBias stays at 1.0 on this path. A proxy ratio affects the result
                // only when the setup returns one and it is enabled.
                ProxyRatio PR = QS.GetProxyRatio(this, QuantRatio.MassRatio.Mass1, QuantRatio.MassRatio.Mass2);
                if (PR != null && PR.IsEnabled())
                {
                    Error EffectivePercentErrorDueToProxyRatio = PR.ConversionFactor.GetRelativePercentError();
                    EffectivePercentErrorDueToProxyRatio.Description = "Uncertainty in conversion factor from " + PR.MeasuredRatio.ToString() + " to " + PR.EffectiveRatio.ToString() + ".";
                    // The extra mass-bias uncertainty is read from the setup's options as a
                    // relative percent. It is combined with the proxy conversion factor's relative
                    // percent error to give the proxy's ConversionUncertainty.
                    Error AdditionalMassBiasError = new Error(QS.QuantOptions.GetOption("QSQuant.MassFiltering.AdditionalMassBiasUncertainty").DoubleValue, ErrorType.RelativePercent, ErrorCalculation.CustomCalc, "Extra uncertainty from mass bias.");
                    PR.ConversionUncertainty = ErrorMath.Combine(EffectivePercentErrorDueToProxyRatio, AdditionalMassBiasError, "Mass substutition uncertainty: " + PR.MeasuredRatio.ToString() + " to " + PR.EffectiveRatio.ToString() + ".");
                }
                BenchmarkTiming.Start("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeQuantRatios.ComputeSingleConcentration");
                // The proxy, possibly null, is passed with the calibration and both masses; the
                // last three arguments are always null from this caller.
                ComputeSingleConcentration(QRO, TheCalibration, QuantRatio.MassRatio.Mass1, QuantRatio.MassRatio.Mass2, AdditionalMassBias, PR, null, null, null);
                BenchmarkTiming.Stop("ComputeQuantAnalyses.ComputeAnalysisObject.ComputeQuantRatios.ComputeSingleConcentration");
            }
        }

    }
}
