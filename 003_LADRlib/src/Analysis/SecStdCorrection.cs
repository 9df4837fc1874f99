/*
 * Turns measured trace-element results on secondary reference materials into one correction factor
 * per isotope for a given quant setup and spot size. Result objects are registered per isotope
 * through the add and remove methods. ComputeCorrections then turns each result into
 * known-over-measured factors and groups them by isotope and by the standard they came from. It
 * averages them either all together or standard by standard, as set by a project option, and
 * attaches two uncertainties to each average. The results are stored in CorrectionListByMass,
 * which the lookup methods read, returning null or 0 for isotopes without a correction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.MathLib;
using LADRlib.Chem;
using LADRlib.SRM;

namespace LADRlib.Analysis
{
    [Serializable]
    public class SecStdCorrection
    {
        /// <summary>
        /// The instrument setup which created this type of secondary standard corrections.
        /// </summary>
        public QuantSetup TheQuantSetup;
        /// <summary>
        /// The size of the spot to use the corrections.
        /// </summary>
        public Double SpotSize;

        /// <summary>
        /// The corrections computed for each mass. Keyed by mass.
        /// </summary>
        public Dictionary<Isotope, SecStdCorrectionForMass> CorrectionListByMass = new Dictionary<Isotope, SecStdCorrectionForMass>();
        /// <summary>
        /// Result objects that feed the corrections, keyed by each result's RatioKeyLookup.Mass.
        /// ComputeCorrections clears the corrections but keeps this map, so registrations persist
        /// across recomputations.
        /// </summary>
        public Dictionary<Isotope, List<QuantResultObject>> ContributingResultObjects = new Dictionary<Isotope, List<QuantResultObject>>();

        /// <summary>
        /// Constructor for store only blank objects for use in GUI stuffs.
        /// </summary>
        /// <param name="_QS"></param>
        public SecStdCorrection(QuantSetup _QS, Double _SpotSize)
        {
            TheQuantSetup = _QS;
            SpotSize = _SpotSize;
        }
        
        /// <summary>
        /// Copies both maps: per-mass corrections are cloned through their own SoftClone, while
        /// each result list is new but holds the same result objects. The quant setup reference is
        /// shared, not copied.
        /// </summary>
        public SecStdCorrection SoftClone()
        {
            SecStdCorrection NewObject = new SecStdCorrection(this.TheQuantSetup, this.SpotSize);
            foreach (KeyValuePair<Isotope, SecStdCorrectionForMass> KV in this.CorrectionListByMass)
                NewObject.CorrectionListByMass[KV.Key] = KV.Value.SoftClone();
            foreach (KeyValuePair<Isotope, List<QuantResultObject>> KV in this.ContributingResultObjects)
            {
                NewObject.ContributingResultObjects[KV.Key] = new List<QuantResultObject>();
                NewObject.ContributingResultObjects[KV.Key].AddRange(KV.Value);
            }
            return NewObject;
        }

        /// <summary>
        /// Gets a list of SRM names.
        /// </summary>
        /// <returns></returns>
        public List<string> GetContributingSecondaryStandardsForMass(Isotope aMass)
        {
            // Lists distinct standard names in the order they first appear in the per-standard
            // summaries. It is empty when the isotope has no correction.
            List<string> Summaries = new List<string>();
            SecStdCorrectionForMass SSCM = this.GetForMass(aMass);
            if (SSCM == null)
                return Summaries;

            foreach (SecStdCorrectionSummary SSCS in SSCM.PerStandardSummary)
                if (!Summaries.Contains(SSCS.SSRM))
                    Summaries.Add(SSCS.SSRM);

            return Summaries;
        }

        public SecStdCorrectionForMass GetForMass(Isotope aMass)
        {
            SecStdCorrectionForMass sscm;
            if (!CorrectionListByMass.TryGetValue(aMass, out sscm))
                return null;
            return sscm;
        }

        /// <summary>
        /// Returns 0, not a neutral factor of 1, when the isotope has no computed correction.
        /// </summary>
        public double GetCorrectionFactorForMass(Isotope aMass)
        {
            SecStdCorrectionForMass sscm = GetForMass(aMass);
            if (sscm == null)
                return 0;
            return sscm.Correction;
        }

        public void Clear()
        {
            CorrectionListByMass.Clear();
            ContributingResultObjects.Clear();
        }


        /// <summary>
        /// AVERAGE_ALL pools every factor for an isotope; AVERAGE_STDS averages each standard first
        /// and then averages those means.
        /// </summary>
        enum CollationStyle
        {
            AVERAGE_ALL,
            AVERAGE_STDS
        }

        /// <summary>
        /// Do all the correction computations.
        /// </summary>
        /// <param name="WorkingProject"></param>
        public void ComputeCorrections(Project WorkingProject)
        {
            //There is no way to know that the contributing standards set or number of standards in each set has not changed!
            CorrectionListByMass.Clear();

            // Only the option text "averageeachsrmseparately", compared case-insensitively,
            // selects per-standard averaging; any other value pools all factors.
            CollationStyle Mode = CollationStyle.AVERAGE_ALL;
            if (WorkingProject.Options.GetOption("Quant.SecondaryCorrection.AveragingStyle").StringValue.ToLowerInvariant() == "averageeachsrmseparately")
                Mode = CollationStyle.AVERAGE_STDS;

            //This is all contributing values per category with the SRM name of origin.
            Dictionary<Isotope, List<List<Value>>> ValuesByMassAndStandard = new Dictionary<Isotope, List<List<Value>>>(WorkingProject.ProjectData.ListOfMasses.Count);
            //This is all contributing values per category, even if its from multiple SRM sources.
            Dictionary<Isotope, List<Value>> ValuesByMass = new Dictionary<Isotope, List<Value>>(WorkingProject.ProjectData.ListOfMasses.Count);

            //This is the source standard name used to build the correciton.
            Dictionary<Isotope, List<String>> CorrectionSources = new Dictionary<Isotope, List<string>>(WorkingProject.ProjectData.ListOfMasses.Count);

            // Uses GetOrCreate, so every project mass gains an entry in ContributingResultObjects,
            // possibly an empty one, as a side effect.
            foreach (Isotope M in WorkingProject.ProjectData.ListOfMasses)
                foreach (QuantResultObject QRO in GetOrCreateContributingObjectList(M))
                {
                    // Factor = known / measured concentration, e.g. known 50 and measured 40 give
                    // 1.25. Without a known composition, or with a measured concentration of 0,
                    // the factor stays 1.0. Each factor carries the result's U3a uncertainty.
                    Double CorrectionFactor = 1.0;
                    if(QRO.KnownComposition!=null && QRO.Concentration!=0)
                        CorrectionFactor = QRO.KnownComposition.Number / QRO.Concentration;
                    Value correction = new Value(CorrectionFactor,QRO.UncertaintyU3a);

                    //This section labels the contributing values by mass and SRM name of origin.
                    if (Mode == CollationStyle.AVERAGE_ALL)
                    {
                        // The pooled list is filled only in AVERAGE_ALL mode, so it stays empty
                        // when standards are averaged separately.
                        if (!ValuesByMass.ContainsKey(QRO.RatioKeyLookup.Mass))
                            ValuesByMass.Add(QRO.RatioKeyLookup.Mass, new List<Value>());
                        ValuesByMass[QRO.RatioKeyLookup.Mass].Add(correction);
                    }

                    if (!ValuesByMassAndStandard.ContainsKey(QRO.RatioKeyLookup.Mass))
                        ValuesByMassAndStandard.Add(QRO.RatioKeyLookup.Mass, new List<List<Value>>());
                    // Results lacking either log entry go into the pooled list but get no standard
                    // name. An isotope where every result lacks them has no CorrectionSources
                    // entry and is skipped below, so it gets no correction.
                    if (QRO.TheAnalysisLogEntry != null && QRO.TheLogBookEntry != null)
                    {
                        String Origin = QRO.TheLogBookEntry.SRMName;
                        List<string> SourceNames;
                        if (!CorrectionSources.ContainsKey(QRO.RatioKeyLookup.Mass))
                        {
                            SourceNames = new List<string>();
                            CorrectionSources.Add(QRO.RatioKeyLookup.Mass, SourceNames);
                        }
                        else
                            SourceNames=CorrectionSources[QRO.RatioKeyLookup.Mass];

                        // The name list and the per-standard lists grow together, so a name's
                        // index in SourceNames is the index of its value list.
                        if (!SourceNames.Contains(Origin))
                        {
                            SourceNames.Add(Origin);
                            ValuesByMassAndStandard[QRO.RatioKeyLookup.Mass].Add(new List<Value>());
                        }
                        int Index = SourceNames.IndexOf(Origin);
                        ValuesByMassAndStandard[QRO.RatioKeyLookup.Mass][Index].Add(correction);
                    }
                }
            



            foreach (Isotope Mass in ValuesByMassAndStandard.Keys)
            {
                // Skips isotopes with no named standard; for the others at least one per-standard
                // list exists, so moa is set by one of the two modes before use.
                if (!CorrectionSources.ContainsKey(Mass))
                    continue;
                //Compute for each SRM.
                Value moa = null;
                //Calc corrections for each standard.
                if (Mode == CollationStyle.AVERAGE_ALL)
                {
                    /*This section averages together all correction factors regardless of the number of measures
                    per standard or the number of contributing standards.*/
                    if (ValuesByMass[Mass].Count == 1)
                    {
                        moa = ValuesByMass[Mass][0];
                        moa.Error.Description = "Within-lab uncertainty (U3a) from a single measurement on a single SSRM: \"" + CorrectionSources[Mass][0] + "\".";
                    }
                    else
                    {
                        moa = ValueStats.MeanWithStdErrorInMean(ValuesByMass[Mass]);
                        moa.Error.Description = "Observed variation in all correction factors measured on multiple SSRMs (" + string.Join(",", CorrectionSources[Mass]) + ").";
                    }
                }


                List<SecStdCorrectionSummary> SSFM_Summaries = new List<SecStdCorrectionSummary>();
                List<Double> CorrectionFactorsPerSRM = new List<double>();
                int sourceIndex = 0;
                // Builds one summary per standard in source order. It keeps each standard's
                // correction in CorrectionFactorsPerSRM for the per-standard mean and for the RSD
                // fallback.
                foreach (List<Value> RatioValues in ValuesByMassAndStandard[Mass])
                {
                    string SourceName = CorrectionSources[Mass][sourceIndex];
                    SecStdCorrectionSummary moa2 = new SecStdCorrectionSummary();
                    moa2.SSRM = SourceName;
                    moa2.NumMeasures = RatioValues.Count;
                    SSFM_Summaries.Add(moa2);

                    if (RatioValues.Count == 1)
                    {
                        moa2.Correction = RatioValues[0].Number;
                        moa2.Uncertainty = RatioValues[0].GetRelativePercentError();
                        moa2.Uncertainty.Description = "Within-lab uncertainty (U3a) from single measurement of " + Mass.ToString() + " on SRM \"" + SourceName + "\".";
                    }
                    else
                    {
                        Value SSFM = ValueStats.MeanWithStdErrorInMean(RatioValues);
                        moa2.Correction = SSFM.Number;
                        moa2.Uncertainty = SSFM.GetRelativePercentError();
                        moa2.Uncertainty.Description = "Observed variation in correction factors for " + Mass.ToString() + " on SRM \"" + SourceName + "\" over " + RatioValues.Count.ToString() + " measurements.";
                    }
                    CorrectionFactorsPerSRM.Add(moa2.Correction);
                    ++sourceIndex;
                }
                // Each standard counts equally regardless of how often it was measured. For
                // example, standard A with three factors averaging 1.1 and standard B with one of
                // 0.9 give 1.0.
                if (Mode == CollationStyle.AVERAGE_STDS)
                {
                    if (SSFM_Summaries.Count == 1)
                    {
                        moa = new Value(SSFM_Summaries[0].Correction);
                        moa.Error = SSFM_Summaries[0].Uncertainty;
                    }
                    else
                    {
                        moa = new Value(ValueStats.Mean(CorrectionFactorsPerSRM));
                        List<Error> UncertList = new List<Error>(SSFM_Summaries.Count);
                        foreach (SecStdCorrectionSummary ssfm_sum in SSFM_Summaries) UncertList.Add(ssfm_sum.Uncertainty);
                        // The per-standard uncertainties are merged by ErrorMath.Combine into the
                        // error of the mean.
                        moa.Error = ErrorMath.Combine(UncertList, "Observed standard error of correction factor measurements for " + Mass.ToString() + " on multiple SSRMs (" + string.Join(",", CorrectionSources[Mass]) + ").");
                    }
                }


                /*
                 * Now that we know the "moa" which is the mean of all observed correction factors, account
                 * for the total uncertainty using whatever scheme was chosen.
                 */
                Error UncertaintyBC = null;
                // First uncertainty: the relative percent error of the averaged factor from either
                // mode.
                Error UncertaintySSFM1 = moa.GetRelativePercentError();
                
                
                // With a single standard, the second uncertainty is that standard's certified
                // weight-percent uncertainty for the element. With several standards, or with no
                // composition for the element, it falls back to the relative standard deviation of
                // the per-standard factors.
                if (SSFM_Summaries.Count == 1)
                {
                    string SSFM_Name = CorrectionSources[Mass][0];
                    LADRlib.SRM.SRM Sec = WorkingProject.StandardReferenceMaterials.GetByName(SSFM_Name);

                    LADRlib.SRM.Composition SSFM_Comp = Sec.GetComposition(Mass.Symbol);
                    if (SSFM_Comp != null)
                    {
                        UncertaintyBC = SSFM_Comp.WeightPercent.GetRelativePercentError();
                        UncertaintyBC.Description = "The uncertainty in the concentration of " + Mass.SymbolString + " in secondary SRM \"" + Sec.UniqueName + "\".";
                    }
                }
                if (UncertaintyBC == null)
                {
                    UncertaintyBC = new Error(ValueStats.RSD(CorrectionFactorsPerSRM), ErrorType.RelativePercent, ErrorCalculation.StandardDeviation, "Standard deviation of mean secondary standard correction factors from multiple SSRMs (" + string.Join(",", CorrectionSources[Mass]) + ").");
                }

                //We save the corrections into the sec std correction mass object:
                SecStdCorrectionForMass SSC = new SecStdCorrectionForMass(Mass, moa.Number);
                // Replaces any earlier correction for this isotope with the averaged factor, both
                // uncertainties and the per-standard summaries.
                SSC.UncertaintySecSRM1 = UncertaintySSFM1;
                SSC.UncertaintySecSRM2 = UncertaintyBC;
                SSC.PerStandardSummary = SSFM_Summaries;
                this.CorrectionListByMass[Mass] = SSC;
            }
        }

        /// <summary>
        /// Adds a trace element result object that contributes to the corrections.
        /// </summary>
        /// <param name="Result"></param>
        public void AddContributingResultObject(QuantResultObject Result)
        {
            // Only trace-element results are accepted, and the same object cannot be registered
            // twice for its mass.
            if (Result.QuantPurpose != QuantificationPurpose.TraceElementAnalysis)
                throw new Exception("Quant Result Object must have a quant purpose of Trace Element.");

            List<QuantResultObject> results = GetOrCreateContributingObjectList(Result.RatioKeyLookup.Mass);
            if (results.Contains(Result))
                throw new Exception("Should not add same result object twice.");

            results.Add(Result);
        }

        /// <summary>
        /// Creates and stores an empty list on first lookup, so even plain reads add a key for the
        /// mass.
        /// </summary>
        public List<QuantResultObject> GetOrCreateContributingObjectList(Isotope aMass)
        {
            List<QuantResultObject> resultsForMass;
            if (ContributingResultObjects.TryGetValue(aMass, out resultsForMass))
                return resultsForMass;

            resultsForMass = new List<QuantResultObject>();
            ContributingResultObjects.Add(aMass, resultsForMass);
            return resultsForMass;
        }

        /// <summary>
        /// Removing an object that is not registered does nothing, apart from possibly creating an
        /// empty list for its mass.
        /// </summary>
        public void RemoveContributingResultObject(QuantResultObject Result)
        {
            if (Result.QuantPurpose != QuantificationPurpose.TraceElementAnalysis)
                throw new Exception("Quant Result Object must have a quant purpose of Trace Element.");

            List<QuantResultObject> results = GetOrCreateContributingObjectList(Result.RatioKeyLookup.Mass);
            results.Remove(Result);
        }
    }
    

}
