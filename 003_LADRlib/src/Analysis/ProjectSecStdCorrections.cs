using System;
using System.Collections.Generic;
using System.Linq;

using LADRlib.Chem;
using LADRlib.ActionLog;

namespace LADRlib.Analysis
{
    /// <summary>
    /// Secondary standard corrections for a project, one per quant setup and spot size.
    /// </summary>
    [Serializable]
    public class ProjectSecStdCorrections
    {
        /// <summary>
        /// Format is Key:Hashed from QuantSetup,SpotSize, SecStdCorrection. This is just a more elegant way than using tuples which don't always have auto-comparisons performed on them.
        /// </summary>
        public Dictionary<string, SecStdCorrection> SecStdCorrections = new Dictionary<string, SecStdCorrection>();
        /// <summary>
        /// Spot sizes are compared at 2 decimals, so 50.001 and 50.004 share one correction.
        /// </summary>
        private const int PrecCheckForSpotSize = 2;

        public string MakeKey(QuantSetup aQS, double aSpotSize)
        {
            // Example: a setup named "QS1" with spot size 25 gives the key "QS1_25.00".
            return aQS.UniqueName + "_" + aSpotSize.ToString("F" + PrecCheckForSpotSize.ToString());
        }

        public void ComputeCorrections(Project WorkingProject)
        {
            foreach (KeyValuePair<string, SecStdCorrection> kvp in SecStdCorrections)
            {
                kvp.Value.ComputeCorrections(WorkingProject);
            }
        }

        public ProjectSecStdCorrections SoftClone()
        {
            ProjectSecStdCorrections PSC = new ProjectSecStdCorrections();

            foreach (KeyValuePair<string, SecStdCorrection> kvp in SecStdCorrections)
            {
                // The dictionary is new, but each correction comes from its own SoftClone.
                PSC.SecStdCorrections[kvp.Key] = kvp.Value.SoftClone();
            }

            return PSC;
        }

        public void Clear()
        {
            SecStdCorrections.Clear();
        }


        public void AllocateToResultRow(QuantResultObjectRow aQROR, Project WorkingProject, List<QuantSetup> ValidQSesForSecStdCorr)
        {
            // convert to string version as override
            List<string> ValidQSesForSecStdCorr_strings = new List<string>();
            foreach(QuantSetup qs in ValidQSesForSecStdCorr)
            {
                ValidQSesForSecStdCorr_strings.Add(qs.UniqueName);
            }

            AllocateToResultRow(aQROR, WorkingProject, ValidQSesForSecStdCorr_strings);
        }

        /// <summary>
        /// Null as the name list means every quant setup is eligible.
        /// </summary>
        public void AllocateToResultRow(QuantResultObjectRow aQROR, Project WorkingProject, List<string> ValidQSesForSecStdCorr_names)
        {
            if (aQROR.TheQuantificationSetup == null)
                return;

            //Not in the list of applicable QSes.
            if (ValidQSesForSecStdCorr_names != null && !ValidQSesForSecStdCorr_names.Contains(aQROR.TheQuantificationSetup.UniqueName))
                return;

            //Not an unknown
            if (!aQROR.TheLogBookEntry.LogBookEntryType.IsAnUnknownForQuant())
                return;

            //Not applying corrections...
            if (!aQROR.TheQuantificationSetup.ApplySecondaryStandardCorrections)
                return;

            //Otherwise we need to get the correction and attach it to the row.

            //Get the list of mass ratios that can be corrected for secondary standards
            foreach(Isotope C in WorkingProject.ProjectData.ListOfMasses)
            {
                if (aQROR.TheQuantificationSetup.GetSecondarySRMsForTraceElements(C).Count > 0)
                {
                    //this is an element that can be corrected for secondary calibration standards.

                    //the result key.
                    QuantResultObject aQrO = aQROR.GetResult(new MassRatioResultKey(C));

                    // Results that are already in error are left untouched and are never flagged
                    // as a failed correction.
                    if (aQrO != null && !aQrO.ContainsError())
                    {
                        //should have secondary standard correction for this one.
                        SecStdCorrection SSC = GetCorrection(aQROR.TheQuantificationSetup, aQROR.TheLogBookEntry.LaserParameters.SpotSize);

                        // If nothing was measured at this spot size, the result is flagged and one
                        // warning is logged for each required SRM.
                        if (SSC == null)
                        {
                            aQrO.SecStdCorrectionFailed = true;
                            foreach(string ssrm in aQROR.TheQuantificationSetup.GetSecondarySRMsForTraceElements(C))
                                WorkingProject.AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, "Secondary Standard Correction for QS \"" + aQROR.TheQuantificationSetup.UniqueName + "\" skipped: SSRM \"" + ssrm + "\" not analysed with " + aQROR.TheLogBookEntry.LaserParameters.SpotSize.ToString("N1") + " µm spot size.");
                            continue; //no corrections available.                            
                        }

                        //Get the list of measured components
                        List<string> correctionspresent = SSC.GetContributingSecondaryStandardsForMass(C);
                        List<string> correctionsrequired = aQROR.TheQuantificationSetup.GetSecondarySRMsForTraceElements(C);

                        // Both lists are sorted so the comparison ignores order. Every required
                        // SRM must be present, with nothing extra and nothing missing.
                        correctionspresent.Sort();
                        correctionsrequired.Sort();

                        // correctionspresent should equal correctionsrequired
                        if (!CachingStore.FastListCompare(correctionspresent, correctionsrequired))
                        {
                            aQrO.SecStdCorrectionFailed = true;
                            WorkingProject.AddToErrorCollatorWithoutThreadSafety(ErrorLevel.Lv1_Warning, "Secondary Standard Correction for QS \"" + aQROR.TheQuantificationSetup.UniqueName + "\" failed for mass " + C.ToString() + ". Expected secondary RMs [" + string.Join(",", correctionsrequired.ToArray()) + "] but only [" + string.Join(",", correctionspresent.ToArray()) + "] were measured at " + aQROR.TheLogBookEntry.LaserParameters.SpotSize.ToString("N1") + "µm spot size.");
                            continue;
                        }

                        aQrO.SecStdCorrection = SSC;
                        // This clears a failure flag left over from an earlier allocation.
                        aQrO.SecStdCorrectionFailed = false;
                    }
                }
            }
        }

        public void AddContributingResultObjectToCorrection(QuantResultObject aQRO, double aSpotSize)
        {
            SecStdCorrection aSSC = GetCorrection(aQRO.TheQuantSetup, aSpotSize);
            if(aSSC == null)
            {
                //does not exist in memory, so we need to create it
                aSSC = new SecStdCorrection(aQRO.TheQuantSetup, aSpotSize);
                // The same key function is used on insert and lookup, so rounding of the spot size
                // stays consistent.
                SecStdCorrections.Add(MakeKey(aQRO.TheQuantSetup, aSpotSize), aSSC);
            }

            aSSC.AddContributingResultObject(aQRO);
        }

        public SecStdCorrection GetCorrection(QuantSetup aQS, double aSpotSize)
        {
            SecStdCorrection aSSC;

            if (SecStdCorrections.TryGetValue(MakeKey(aQS, aSpotSize), out aSSC))
                return aSSC;

            return null;
        }

        /// <summary>
        /// Don't uses this for anything except enumerating all of the different corrections.
        /// </summary>
        /// <param name="aQS"></param>
        /// <returns></returns>
        public List<SecStdCorrection> GetCorrections(QuantSetup aQS)
        {
            List<SecStdCorrection> allcors = new List<SecStdCorrection>();
            foreach (KeyValuePair<string, SecStdCorrection> kvp in SecStdCorrections)
            {
                // Matching is by reference, not by UniqueName like the dictionary key.
                if (kvp.Value.TheQuantSetup == aQS)
                    allcors.Add(kvp.Value);
            }
            return allcors;
        }
    }
}
