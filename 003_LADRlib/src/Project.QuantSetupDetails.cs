/*
 * Finds the reference material and the calibration time spans that apply to one quantified ratio
 * under given laser parameters. GetQSDetails_QuantRatios checks that the ratio names exactly one
 * reference material, gets the proxy ratio and laser-params mask from the QuantSetup, and passes
 * them to GetQSDetails. GetQSDetails resolves the material in the project and the log book ledger.
 * It then keeps the Calibrations.WorkingTimeSpans that lie on calibration-standard samples of that
 * material, match the laser parameters and carry usable counts. Each failure returns false with
 * ErrorMessage naming the earliest filter that no span passed.
 */
using LADRlib.LogBook;
using LADRlib.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Processing;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Chem;
using LADRlib.Processing.CleanUp;

using LADRlib.SRM;

namespace LADRlib
{
	public partial class Project
	{
        /// <summary>
        /// Determines the SRM and defined TimeSpans for a specific QuantRatio within a QuantSetup.
        /// </summary>
        /// <param name="aQS">The QuantSetup to work within.</param>
        /// <param name="QuantRatio">The ratio of interest.</param>
        /// <param name="LaserParams">The laser parameters of interest.</param>
        /// <param name="aMass_SRM">The resulting SRM to use for calibration.</param>
        /// <param name="aMass_AllTimeSpans">The resulting time spans to work within. These TimeSpans have not been excluded and include only a subset of time spans that match the LaserParams and SRM and have non-zero calibration data.</param>
        /// <param name="aMass_TimeSpans">The resulting time spans to work within. These TimeSpans have been excluded and include only a subset of time spans that match the LaserParams and SRM and have non-zero calibration data.</param>
        /// <param name="aMass_AllTimeSpanGroups">An arangement of the AllTimeSpans into distinct calibration units.</param>
        /// <param name="aMass_TimeSpanGroups">An arangement of the TimeSpans into distinct calibration units.</param>
        /// <param name="ErrorMessage">Returns the reason for failure if this function fails.</param>
        public bool GetQSDetails_QuantRatios(
            Analysis.QuantSetup aQS,
            LADRlib.Analysis.QuantifiedRatio QuantRatio, LogBook.LaserParams LaserParams,
            out SRM.SRM aMass_SRM,
            out List<MathLib.TimePeriod> aMass_AllTimeSpans, out List<MathLib.TimePeriod> aMass_TimeSpans,
            out List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, out List<List<MathLib.TimePeriod>> aMass_TimeSpanGroups,
            out string ErrorMessage)
        {
            // Every out parameter must be assigned before any return, so they are filled with
            // empty values first, even though GetQSDetails assigns them again.
            ErrorMessage = "";
            aMass_SRM = null;

            aMass_AllTimeSpans = new List<MathLib.TimePeriod>();
            aMass_TimeSpans = new List<MathLib.TimePeriod>();
            aMass_AllTimeSpanGroups = new List<List<MathLib.TimePeriod>>();
            aMass_TimeSpanGroups = new List<List<MathLib.TimePeriod>>();

            // Mass1 goes to GetQSDetails as the measured mass and Mass2 as the internal-standard
            // mass.
            Isotope aMass = QuantRatio.MassRatio.Mass1;
            Isotope aMass_IS = QuantRatio.MassRatio.Mass2;

            Analysis.ProxyRatio aMass_Proxies = aQS.GetProxyRatio(this, QuantRatio.MassRatio.Mass1, QuantRatio.MassRatio.Mass2);

            // Stays null, so GetQSDetails computes stats directly on aMass and aMass_IS rather
            // than on a QuantFactor's measured ratio.
            Analysis.QuantFactor aQuantFactor = null;

            var RMNames = QuantRatio.StandardReferenceMaterials;
            // A null list and an empty list both fail here, before any lookup.
            if ((RMNames == null) || (RMNames.Count <= 0))
            {
                ErrorMessage = "Undefined SRM for \"" + QuantRatio.ToString() + "\" in QS \"" + aQS.UniqueName + "\".";
                return false;
            }
            // Only a single name is accepted; with two names the method fails before touching the
            // project.
            if (RMNames.Count > 1)
            {
                ErrorMessage = "Multi-standard calibration curves are not yet supported. Unable to create calibrations for \"" + QuantRatio.ToString() + "\" in QS \"" + aQS.UniqueName + "\".";
                return false;
            }

            string SRMstr = RMNames[0];

            Analysis.MassRatioResultKey MassRatioKey = QuantRatio.GetRatioResultKey();
            // The mask picks which laser-parameter fields must agree when sample parameters are
            // compared below.
            LADRlib.LogBook.LaserParamsMask ParamsMask = aQS.GetCalibrationsParamsMask(MassRatioKey);

            return GetQSDetails(
                aQS, aMass, aMass_IS, MassRatioKey,
                ParamsMask, LaserParams, SRMstr,
                aMass_Proxies, aQuantFactor,
                out aMass_SRM, out aMass_AllTimeSpans, out aMass_TimeSpans,
                out aMass_AllTimeSpanGroups, out aMass_TimeSpanGroups,
                out ErrorMessage);
        }

        /// <summary>
        /// Takes the masses, result key, mask, material name, proxies and an optional QuantFactor
        /// directly, and fills the same outputs as GetQSDetails_QuantRatios. Returns true only when
        /// at least one non-excluded span survives.
        /// </summary>
        public bool GetQSDetails(
            Analysis.QuantSetup aQS,
            Isotope aMass, Isotope aMass_IS, Analysis.MassRatioResultKey MassRatioKey, LogBook.LaserParamsMask ParamsMask,
            LogBook.LaserParams someLaserParams, string SRMstr,
            Analysis.ProxyRatio Proxies, Analysis.QuantFactor QuantFactor,
            out SRM.SRM aMass_SRM,
            out List<MathLib.TimePeriod> aMass_AllTimeSpans, out List<MathLib.TimePeriod> aMass_TimeSpans,
            out List<List<MathLib.TimePeriod>> aMass_AllTimeSpanGroups, out List<List<MathLib.TimePeriod>> aMass_TimeSpanGroups,
            out string ErrorMessage
            )
        {
            aMass_SRM = null;
            aMass_AllTimeSpans = new List<MathLib.TimePeriod>();
            aMass_TimeSpans = new List<MathLib.TimePeriod>();
            aMass_AllTimeSpanGroups = new List<List<MathLib.TimePeriod>>();
            aMass_TimeSpanGroups = new List<List<MathLib.TimePeriod>>();


            // A null result means the named material is not defined in the project.
            aMass_SRM = this.StandardReferenceMaterials.GetByName(SRMstr);
            if (aMass_SRM == null)
            {
                ErrorMessage = "RM \"" + SRMstr + "\" for \"" + MassRatioKey.ToString() + "\" in QS \"" + aQS.UniqueName + "\" is not present in the project.";
                return false;
            }

            // A material defined in the project still fails unless the ledger holds a calibration
            // entry for it.
            if (!LogBookLedger.ContainsCalibrationRM(aMass_SRM.UniqueName))
            {
                ErrorMessage = "RM \"" + SRMstr + "\" for \"" + MassRatioKey.ToString() + "\" in QS \"" + aQS.UniqueName + "\" is not present in the log book ledger.";
                return false;
            }

            //We'll work with the re-defined mass and mass_IS if we have a QuantFactor
            Isotope factMass = aMass;
            Isotope factMass_IS = aMass_IS;

            // With a QuantFactor, the signal check uses its measured ratio's masses in place of
            // the requested ones.
            if(QuantFactor != null)
            {
                factMass = QuantFactor.MeasuredRatio.Mass1;
                factMass_IS = QuantFactor.MeasuredRatio.Mass2;
            }

            aMass_AllTimeSpans = new List<MathLib.TimePeriod>();
            aMass_TimeSpans = new List<MathLib.TimePeriod>();

            // These flags record how far any span got through the filters, and they only choose
            // the error message.
            bool AnyContained = false;
            bool AnyMatchingParams = false;
            bool isValid = false;

            foreach (MathLib.TimePeriod aCalibTimeSpan in Calibrations.WorkingTimeSpans)
            {
                // A span that does not fall inside a log book sample is skipped.
                LogBookEntry aLBE = LogBookLedger.GetContainingSample(aCalibTimeSpan);

                if (aLBE == null)
                    continue;
                if (!aLBE.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                    continue;
                if (aLBE.SRMName != aMass_SRM.UniqueName)
                    continue;

                // Set before the laser-parameter test, so it means some span lies on this material
                // whatever its parameters.
                AnyContained = true;

                if (!aLBE.LaserParameters.CompareTo(someLaserParams, ParamsMask))
                    continue;

                AnyMatchingParams = true;

                // With exactly one working span, the signal check is skipped and the span is
                // accepted once it passes the sample, material and parameter filters.
                if (Calibrations.WorkingTimeSpans.Count == 1)
                {
                    isValid = true;
                    aMass_AllTimeSpans.Add(aCalibTimeSpan);

                    // Excluded spans still go into the all-spans list; only the working list drops
                    // them.
                    if (!Calibrations.ExclusionPeriods.IsExcluded(aQS, MassRatioKey, aCalibTimeSpan))
                    {
                        aMass_TimeSpans.Add(aCalibTimeSpan);
                    }
                }
                else
                {
                    // Normalised statistics for this span, using the QS interferences and the data
                    // view chosen by the key's purpose.
                    Data.NormalisedDataStatsSummary TheStats = this.GetNormDataStats(factMass, factMass_IS, aCalibTimeSpan, null, Proxies, aQS.Interferences, aQS.GetDataViewKey(MassRatioKey.QuantPurpose));

                    //Now we'll determine which ratio to use as the reference
                    double RefCountRatio = 0;
                    // An option value other than these three leaves RefCountRatio at 0, so every
                    // span fails the test and isValid stays false. "Sweeps" fixes it at 1, so only
                    // N and StatsB.Mean decide.
                    switch (Options.GetOption("Quant.CalibrationFittingStyle").StringValue)
                    {
                        case "Sweeps":
                            RefCountRatio = 1;
                            break;
                        case "MeanRatio":
                            RefCountRatio = TheStats.MeanOfRatios;
                            break;
                        case "RatioOfMeans":
                            RefCountRatio = TheStats.RatioOfMeans;
                            break;
                    }

                    // Example: under "MeanRatio", N=20 with MeanOfRatios 0.8 and StatsB.Mean 1500
                    // accepts the span, while MeanOfRatios of 0 or below rejects it.
                    if ((TheStats.N > 0) && (RefCountRatio > 0) && (TheStats.StatsB.Mean > 0))
                    {
                        isValid = true;
                        aMass_AllTimeSpans.Add(aCalibTimeSpan);

                        if (!Calibrations.ExclusionPeriods.IsExcluded(aQS, MassRatioKey, aCalibTimeSpan))
                        {
                            aMass_TimeSpans.Add(aCalibTimeSpan);
                        }
                    }
                }
            }

            // Success depends on the non-excluded list. If every valid span is excluded, the
            // method fails even though the all-spans list is non-empty, and that case reaches the
            // final else.
            if (aMass_TimeSpans.Count <= 0)
            {
                // The flags are tested in filter order, so the message names the earliest stage
                // that no span got past.
                if (!AnyContained)
                {
                    ErrorMessage = "No time spans for " + MassRatioKey.ToString() + " on standard \"" + aMass_SRM.UniqueName + "\" in QS \"" + aQS.UniqueName + "\". There must be at least one source time span defined on this calibration standard for a calibration to be created.";
                }
                else if(!AnyMatchingParams)
                {
                    ErrorMessage = "No time spans matching laser params for " + MassRatioKey.ToString() + " on standard \"" + aMass_SRM.UniqueName + "\" in QS \"" + aQS.UniqueName + "\". Laser params are: " + someLaserParams.ToCompactString(ParamsMask) + ".";
                }
                else if(!isValid)
                {
                    ErrorMessage = "No valid calibration signals for " + MassRatioKey.ToString() + " on standard \"" + aMass_SRM.UniqueName + "\" in QS \"" + aQS.UniqueName + "\". There must be at least one interval where mean gas blank-subtracted counts are positive for both the mass and internal standard.";
                }
                else
                {
                    ErrorMessage = "No valid time spans for " + MassRatioKey.ToString() + " on standard \"" + aMass_SRM.UniqueName + "\" in QS \"" + aQS.UniqueName + "\".";
                }

                return false;
            }

            // Each list is grouped on its own, so the groups of the full list can differ from
            // those of the filtered list.
            aMass_TimeSpanGroups = DetermineCalibrationGroups(aMass_TimeSpans);
            aMass_AllTimeSpanGroups = DetermineCalibrationGroups(aMass_AllTimeSpans);

            // Cleared on success, because the value set on the failure paths must not reach a
            // successful caller.
            ErrorMessage = "";
            return true;
        }
    }
}
