/*
 * Builds the background-subtracted, interference-corrected numerator/denominator pairs for one
 * isotope ratio over one time span, and generates calibration equations on demand. GetNormDataList
 * first refreshes any mass proxies from the reference material of the enclosing standard sample
 * and checks the normalised-data cache. On a cache miss it fetches raw mass data, optionally
 * undoes spike removal and applies version-0 cleanup, and swaps in proxy data. It then pairs each
 * A point with a B point, attaches backgrounds and overlap terms, and applies version-1/2 cleanup.
 * The result is stored back in the cache under the same key it was looked up with. The calibration
 * helpers fill a calibration's equation caches lazily, or for every calibration at once,
 * optionally in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using LADRlib.Background;
using LADRlib.Data;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.LogBook;
using LADRlib.Util;
using LADRlib.ActionLog;
using LADRlib.Processing.Spikes;
using LADRlib.SRM;
using LADRlib.Analysis;
using LADRlib.Processing.CleanUp;
using LADRlib.Processing.Overlaps;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// Returns one NormDataPoint per A point that has a paired B point and paired points for
        /// every overlap constituent. The list can be empty but is never null, and both the empty
        /// and the full result are written to NormDataCache. Any inconsistency between proxies,
        /// overlaps and fetched data throws rather than returning partial data.
        /// </summary>
        public List<NormDataPoint> GetNormDataList(Isotope ElementA, Isotope ElementB, TimePeriod Span, 
            CleanUpRatioOptions CleanUpOptions,
            ProxyRatio Proxies, QuantOverlaps Interferences,
            DataViewKey DataViewKey)
        {
            // The pairing strategy is read from the project options on every call. It decides how
            // B, proxy and overlap points are matched to each A point throughout this method.
            CalNormPairingStrategy PairingStrategy = PairingStrategyConversion.FromString(Options.GetOption("Quant.PairingStrategy").StringValue);

            // ***
            // *** fetch proxy replacement values from reference materials
            // ***

            if (Proxies != null && Proxies.IsEnabled())
            {
                // verify consistency with inputs:
                if (Proxies.IsEnabledA() && Proxies.ProxyA.Proxy.OutputMass != ElementA) throw new Exception("Programming error: MassProxyA output mass does not match ElementA.");
                if (Proxies.IsEnabledB() && Proxies.ProxyB.Proxy.OutputMass != ElementB) throw new Exception("Programming error: MassProxyB output mass does not match ElementB.");

                // This runs before the cache check, so proxy factors are refreshed even when the
                // cached result is returned.
                LogBookEntry ParentSample = LogBookLedger.GetContainingSample(Span);
                // Spans outside any logbook sample, or inside a non-standard sample, leave the
                // proxy factors as they were.
                if (ParentSample != null && ParentSample.LogBookEntryType.IsAStandard()) // only update if inside a standardised sample
                {
                    // The log message from UpdateFactors is received here but not used further.
                    string logmsg;

                    // Factors come from the reference material named on the enclosing standard
                    // sample.
                    Proxies.UpdateFactors(
                        StandardReferenceMaterials.GetByName(ParentSample.SRMName),
                        out logmsg);
                }
            }

            // ***
            // *** verify time-span
            // ***

            if (!Span.IsValid()) throw new Exception("Programming error: Invalid timespan: " + Span.ToString());

            // ***
            // *** check the cache
            // ***

            List<NormDataPoint> rtnData = NormDataCache.CheckAndGet_NormalisedData(ElementA, ElementB, 
                new List<TimePeriod>() { Span }, CleanUpOptions, null, 
                Proxies, Interferences, DataViewKey);
            // A cache hit ends the call here, so none of the cleanup, proxy or background steps
            // below run.
            if (rtnData != null) { return rtnData; }

            // ***
            // *** fetch raw data
            // ***

            DataList ElementA_DataSource = null;
            // Which lists get filled depends on the proxy mode of each side. When filtering, both
            // the real mass and the proxy source are fetched. When a proxy is merely enabled, only
            // the proxy source is fetched. Without a proxy, only the real mass is fetched.
            DataList ElementB_DataSource = null;
            // Proxy source lists are needed only until substitution for A, but for B until the
            // pairing loop below.
            DataList ElementA_ProxyDataSource = null;
            // Remains null unless a proxy is enabled for B.
            DataList ElementB_ProxyDataSource = null;

            // assign masses and fetch data, and their proxy:
            if (Proxies != null && Proxies.IsFilteringA())
            {
                // Filtering mode needs both lists, because SubstituteA later takes each real A
                // point and consults the proxy list.
                ElementA_DataSource = ProjectData.GetMassDataList(ElementA, Span.StartTime, Span.EndTime, DataViewKey);
                // The proxy list is read over the same span and view key as the real mass, so its
                // points can be paired by time.
                ElementA_ProxyDataSource = ProjectData.GetMassDataList(Proxies.ProxyA.Proxy.SourceMass, Span.StartTime, Span.EndTime, DataViewKey);
            }
            else if (Proxies != null && Proxies.IsEnabledA())
            {
                // Enabled-but-not-filtering mode leaves ElementA_DataSource null here; it is
                // rebuilt from this proxy list further down.
                ElementA_ProxyDataSource = ProjectData.GetMassDataList(Proxies.ProxyA.Proxy.SourceMass, Span.StartTime, Span.EndTime, DataViewKey);
            }
            else
            {
                // Plain case: the requested isotope's own data.
                ElementA_DataSource = ProjectData.GetMassDataList(ElementA, Span.StartTime, Span.EndTime, DataViewKey);
            }
            // B follows the same three-way choice as A.
            if (Proxies != null && Proxies.IsFilteringB())
            {
                // Filtering mode for B: both the real B list and its proxy source are needed,
                // since each paired B point is substituted in the main loop.
                ElementB_DataSource = ProjectData.GetMassDataList(ElementB, Span.StartTime, Span.EndTime, DataViewKey);
                // Kept for SubstituteB, which runs once per A point.
                ElementB_ProxyDataSource = ProjectData.GetMassDataList(Proxies.ProxyB.Proxy.SourceMass, Span.StartTime, Span.EndTime, DataViewKey);
            }
            else if (Proxies != null && Proxies.IsEnabledB())
            {
                // ElementB_DataSource stays null in this mode; B points are made from clones of A
                // points in the main loop.
                ElementB_ProxyDataSource = ProjectData.GetMassDataList(Proxies.ProxyB.Proxy.SourceMass, Span.StartTime, Span.EndTime, DataViewKey);
            }
            else
            {
                // Plain case for B.
                ElementB_DataSource = ProjectData.GetMassDataList(ElementB, Span.StartTime, Span.EndTime, DataViewKey);
            }

            // ***
            // *** clean up raw data version 0 -- including spike removal
            // ***
            // *** we need to create a -new- DataList to do this
            // ***

            if (CleanUpOptions != null && CleanUpOptions.EitherMassIsV0())
            {
                // spike removal + data cleanup
                if (CleanUpOptions.MassAIsV0())
                {
                    // duplicate datalists for modification:
                    if (ElementA_DataSource != null) ElementA_DataSource = ElementA_DataSource.Clone();
                    // Both the mass list and the proxy list are cloned before being modified, as
                    // the comment above requires a new DataList for this cleanup.
                    if (ElementA_ProxyDataSource != null) ElementA_ProxyDataSource = ElementA_ProxyDataSource.Clone();

                    // undo spike removal
                    foreach (Spike sp in SpikeRemoval.SpikeHistory)
                    {
                        // Only spikes located inside the requested span are restored; spikes
                        // elsewhere in the history are ignored.
                        if (Span.Contains(sp.Location()))
                        {
                            // Spikes are matched by element, so a spike recorded on the proxy's
                            // source mass is restored only in the proxy list.
                            if (sp.Element == ElementA && ElementA_DataSource != null) SpikeProcessing.UndoSpikeRemoval(sp, ElementA_DataSource);
                            // The null check on the proxy list means this has an effect only when
                            // a proxy list was fetched for A.
                            if (Proxies != null && Proxies.IsEnabled() && sp.Element == Proxies.ProxyA.Proxy.SourceMass && ElementA_ProxyDataSource != null) SpikeProcessing.UndoSpikeRemoval(sp, ElementA_ProxyDataSource);
                        }
                    }

                    // cleanup both datalists:
                    if (ElementA_DataSource != null) CleanUpRawData_v0(ElementA_DataSource, CleanUpOptions.MassACleanUp);
                    // The proxy list is cleaned with A's cleanup settings, as it stands in for A.
                    if (ElementA_ProxyDataSource != null) CleanUpRawData_v0(ElementA_ProxyDataSource, CleanUpOptions.MassACleanUp);
                }

                // B is handled independently of A: either side can be version 0 while the other is
                // not.
                if (CleanUpOptions.MassBIsV0())
                {
                    // duplicate datalists for modification:
                    if (ElementB_DataSource != null) ElementB_DataSource = ElementB_DataSource.Clone();
                    // Same cloning rule as for A, before spikes are restored and cleanup is
                    // applied.
                    if (ElementB_ProxyDataSource != null) ElementB_ProxyDataSource = ElementB_ProxyDataSource.Clone();

                    // undo spike removal
                    foreach (Spike sp in SpikeRemoval.SpikeHistory)
                    {
                        // Same span test as for A. Each spike in the history is checked once per
                        // side that uses version-0 cleanup.
                        if (Span.Contains(sp.Location()))
                        {
                            // Restores B's spikes only in the B list, and only when that list
                            // exists, which is not the case in enabled-only proxy mode.
                            if (sp.Element == ElementB && ElementB_DataSource != null) SpikeProcessing.UndoSpikeRemoval(sp, ElementB_DataSource);
                            // Restores spikes recorded on the B proxy's source mass into the B
                            // proxy list.
                            if (Proxies != null && Proxies.IsEnabledB() && sp.Element == Proxies.ProxyB.Proxy.SourceMass && ElementB_ProxyDataSource != null) SpikeProcessing.UndoSpikeRemoval(sp, ElementB_ProxyDataSource);
                        }
                    }

                    // cleanup both datalists:
                    if (ElementB_DataSource != null) CleanUpRawData_v0(ElementB_DataSource, CleanUpOptions.MassBCleanUp);
                    // B's proxy list is cleaned with B's settings.
                    if (ElementB_ProxyDataSource != null) CleanUpRawData_v0(ElementB_ProxyDataSource, CleanUpOptions.MassBCleanUp);
                }
            }

            // ***
            // *** evaluate proxy overrides
            // ***

            if (Proxies != null && Proxies.IsFilteringA())
            {
                // Filtering mode fetched both lists above, so a null here means the fetch branches
                // and this branch disagree.
                if (ElementA_DataSource == null) throw new Exception("Programming Error: ElementA_DataSource cannot be null.");
                // SubstituteA needs the proxy list for every A point.
                if (ElementA_ProxyDataSource == null) throw new Exception("Programming Error: ElementA_ProxyDataSource cannot be null.");

                // The substituted points go into a new list rather than replacing points in the
                // fetched one.
                DataList ModifiedList = new DataList(ElementA);
                // LoadingData is held true while adding many points and reset afterwards.
                ModifiedList.LoadingData = true;

                foreach (DataPoint pnt in ElementA_DataSource.MassData)
                {
                    // SubstituteA returns null for points it cannot substitute. For example, 50 A
                    // points with 3 nulls give a 47-point list.
                    DataPoint proxypnt = Proxies.SubstituteA(pnt, ElementA_ProxyDataSource, PairingStrategy);
                    // Null results are dropped silently, so A may shrink here without error.
                    if (proxypnt != null) ModifiedList.Add(proxypnt);
                }

                // Ends bulk loading before the list is used for pairing.
                ModifiedList.LoadingData = false;
                // The rebuilt list replaces A from here on, and the main loop iterates over it.
                ElementA_DataSource = ModifiedList;
            }
            else if (Proxies != null && Proxies.IsEnabledA())
            {
                // Enabled-only mode fetched only the proxy list, so it must exist here.
                if (ElementA_ProxyDataSource == null) throw new Exception("Programming Error: ElementA_ProxyDataSource cannot be null.");
                // A is synthesised entirely from the proxy source mass, but is labelled with
                // ElementA.
                ElementA_DataSource = new DataList(ElementA);
                // Bulk-loading flag, as in the filtering branch.
                ElementA_DataSource.LoadingData = true;

                // Iterates the proxy's own points, so the timing of A now follows the proxy mass.
                foreach (DataPoint pnt in ElementA_ProxyDataSource.MassData)
                {
                    // Unlike the filtering branch, this goes through ProxyA directly, and each
                    // proxy point is passed together with its own list.
                    DataPoint proxypnt = Proxies.ProxyA.Substitute(pnt, ElementA_ProxyDataSource, PairingStrategy);
                    // Points that cannot be substituted are left out.
                    if (proxypnt != null) ElementA_DataSource.Add(proxypnt);
                }

                // Ends bulk loading of the synthesised list.
                ElementA_DataSource.LoadingData = false;
            }
            else
            {
                // Without a proxy, A must have come straight from ProjectData.
                if (ElementA_DataSource == null) throw new Exception("Programming Error: ElementA_DataSource cannot be null.");
            }

            // Every branch above has either set A or thrown, so this guards the code below against
            // a null A list.
            if (ElementA_DataSource == null) throw new Exception("Programming Error: ElementA_DataSource cannot be null.");
            // The A proxy list is no longer needed once substitution is done; the B proxy list
            // stays, because B is substituted per point.
            ElementA_ProxyDataSource = null;

            // An empty A list, for example after every substitution returned null, gives an empty
            // result.
            if (ElementA_DataSource.MassData.Count<1) // if no data
            {
                // The empty list is cached too, so a repeat call for the same key returns at the
                // cache check.
                List<NormDataPoint> Data = new List<NormDataPoint>();
                NormDataCache.Set_NormalisedData(ElementA, ElementB,
                    new List<TimePeriod>() { Span }, CleanUpOptions, null, 
                    Proxies, Interferences, Data, DataViewKey);
                // Returns before backgrounds and overlaps are looked up.
                return Data;
            }

            // ***
            // *** determine which background fields are to be used:
            // ***

            // note: we could bother checking if Backgrounds.HasField(ElementA)
            // but doing so requires an override that checks the propulator of
            // the DataViewKey, which we don't use here:
            BackgroundObject ElementA_BackgroundField = null;
            // A null background field makes the per-point lookups below use the overload that
            // takes only mass and time.
            BackgroundObject ElementB_BackgroundField = null;
            // Filled only for proxies whose background rule is UseComputed.
            BackgroundObject ElementA_ProxyBackgroundField = null;
            // Same rule as for A's proxy.
            BackgroundObject ElementB_ProxyBackgroundField = null;

            // Background fields are requested only for masses present in the project's mass list.
            // For example, a ratio built entirely from a proxy may name an isotope that was never
            // measured, and then the field stays null.
            if (ProjectData.ListOfMasses.Contains(ElementA)) ElementA_BackgroundField = Backgrounds.GetApplicableBackground(ElementA, Span);
            // Same test for B.
            if (ProjectData.ListOfMasses.Contains(ElementB)) ElementB_BackgroundField = Backgrounds.GetApplicableBackground(ElementB, Span);

            // Proxy backgrounds are fetched only under UseComputed. Under other rules the
            // per-point code below uses the element's own background.
            if (Proxies != null && Proxies.IsEnabled())
            {
                // The background of the proxy source mass is used, not that of the isotope it
                // stands in for.
                if (Proxies.IsEnabledA() && Proxies.ProxyA.BackgroundRule == ProxyBackgroundRule.UseComputed && ProjectData.ListOfMasses.Contains(Proxies.ProxyA.Proxy.SourceMass))
                    ElementA_ProxyBackgroundField = Backgrounds.GetApplicableBackground(Proxies.ProxyA.Proxy.SourceMass, Span);
                // Same rule for B's proxy.
                if (Proxies.IsEnabledB() && Proxies.ProxyB.BackgroundRule == ProxyBackgroundRule.UseComputed && ProjectData.ListOfMasses.Contains(Proxies.ProxyB.Proxy.SourceMass))
                    ElementB_ProxyBackgroundField = Backgrounds.GetApplicableBackground(Proxies.ProxyB.Proxy.SourceMass, Span);
            }

            // ***
            // *** determine which interference correction fields are to be used:
            // ***

            List<NormDataPoint> NormDataPoints = new List<NormDataPoint>();

            // These six lists are parallel and indexed together in the main loop. Index i is the
            // i-th overlap, its constituent data over the span, and its background field. They
            // stay empty when Interferences is null, which turns the correction loops into no-ops.
            List<OverlapOperation> ElementA_Overlaps = new List<OverlapOperation>();
            // Overlaps are looked up per mass, so A and B can have different counts.
            List<OverlapOperation> ElementB_Overlaps = new List<OverlapOperation>();
            // One data list per A overlap, in the same order as ElementA_Overlaps.
            List<DataList> ElementA_OverlapConstituentDataSources = new List<DataList>();
            // One data list per B overlap.
            List<DataList> ElementB_OverlapConstituentDataSources = new List<DataList>();
            // One background per A overlap; entries may be null and are then resolved per point.
            List<BackgroundObject> ElementA_OverlapConstituentEffBackField = new List<BackgroundObject>();
            // One background per B overlap.
            List<BackgroundObject> ElementB_OverlapConstituentEffBackField = new List<BackgroundObject>();
            
            // Without an interference set, both overlap lists stay empty.
            if (Interferences != null)
            {
                // Replaces the empty list with the overlaps registered for A.
                ElementA_Overlaps = Interferences.GetForMass(ElementA);
                foreach (OverlapOperation overlap in ElementA_Overlaps)
                {
                    // Constituent data is read over the same span and view key as the main masses,
                    // so it can be paired with A points.
                    DataList ConstDataSource = ProjectData.GetMassDataList(overlap.SourceMass, Span.StartTime, Span.EndTime, DataViewKey);
                    // Added in overlap order to keep the parallel index.
                    ElementA_OverlapConstituentDataSources.Add(ConstDataSource);

                    // fetch the applicable backgrounds -- use null if "raw"
                    BackgroundObject ConstSs_BackgroundField = Backgrounds.GetApplicableBackground(overlap.SourceMass, Span);
                    // Added even when null, so indices stay aligned with the overlap list.
                    ElementA_OverlapConstituentEffBackField.Add(ConstSs_BackgroundField);
                }

                // Same collection for B.
                ElementB_Overlaps = Interferences.GetForMass(ElementB);
                foreach (OverlapOperation overlap in ElementB_Overlaps)
                {
                    // Constituent data for a B overlap, read over the same span and view key.
                    DataList ConstDataSource = ProjectData.GetMassDataList(overlap.SourceMass, Span.StartTime, Span.EndTime, DataViewKey);
                    // Added at the same index as its overlap.
                    ElementB_OverlapConstituentDataSources.Add(ConstDataSource);

                    // fetch the applicable backgrounds -- use null if "raw"
                    BackgroundObject ConstSs_BackgroundField = Backgrounds.GetApplicableBackground(overlap.SourceMass, Span);
                    // A null entry is kept for the same index alignment.
                    ElementB_OverlapConstituentEffBackField.Add(ConstSs_BackgroundField);
                }

                // Combining proxies with overlap corrections on one ratio throws rather than
                // producing data. The check comes after all constituent lists have been fetched.
                if ((ElementA_Overlaps.Count > 0 | ElementB_Overlaps.Count>0) && Proxies != null && Proxies.IsEnabled())
                {
                    // The thrown message states the reason.
                    throw new Exception("Programming Error: Use of mass proxies and overlap corrections on the same ratio is not fully tested.");
                }
            }

            // ***
            // *** walk data... collecting from the A and B data streams
            // ***

            // this requires the time resolved BKG values and also the instantaneous
            // (i.e. transient) values from INTERFERING and PROXY masses:

            foreach (DataPoint ElementDataPnt in ElementA_DataSource.MassData)
            {
                // A null point would otherwise fail inside the pairing and term code.
                if (ElementDataPnt == null) throw new Exception("Programming Error: DataPoint cannot be null.");
                
                // Stays null when no B point pairs with this A point, and the A point is then
                // skipped.
                DataPoint ElementBDataPnt = null;
                // The numerator term collects raw CPS, background and overlap terms for A.
                NormDataPointTerm NumeratorTerm = new NormDataPointTerm();
                // The denominator term collects the same quantities for B.
                NormDataPointTerm DenominatorTerm = new NormDataPointTerm();

                // fetch corresponding B value:
                if (Proxies != null && Proxies.IsFilteringB())
                {
                    // Filtering mode for B needs the real B list for pairing.
                    if (ElementB_DataSource == null) throw new Exception("Programming Error: ElementB_DataSource cannot be null.");
                    // It also needs the proxy list for substitution.
                    if (ElementB_ProxyDataSource == null) throw new Exception("Programming Error: ElementB_ProxyDataSource cannot be null.");
                    // B is first paired to the A point by the pairing strategy; the pairing result
                    // may be null.
                    ElementBDataPnt = ElementB_DataSource.GetDataPoint(ElementDataPnt, PairingStrategy);
                    // The paired point, which may be null, is then passed to SubstituteB.
                    ElementBDataPnt = Proxies.SubstituteB(ElementBDataPnt, ElementB_ProxyDataSource, PairingStrategy);
                }
                else if (Proxies != null && Proxies.IsEnabledB())
                {
                    // In enabled-only mode the proxy list is the only B source.
                    if (ElementB_ProxyDataSource == null) throw new Exception("Programming Error: ElementB_ProxyDataSource cannot be null.");
                    // There is no real B list in this mode, so a clone of the A point provides the
                    // time and sweep for SubstituteB to fill in.
                    ElementBDataPnt = ElementDataPnt.Clone();
                    // The substituted B point becomes the denominator source.
                    ElementBDataPnt = Proxies.SubstituteB(ElementBDataPnt, ElementB_ProxyDataSource, PairingStrategy);
                }
                else
                {
                    // Plain case: B is taken from its own list.
                    if (ElementB_DataSource == null) throw new Exception("Programming Error: ElementB_DataSource cannot be null.");
                    // The pairing strategy may return null, for example when no B point matches
                    // the A point's time.
                    ElementBDataPnt = ElementB_DataSource.GetDataPoint(ElementDataPnt,PairingStrategy);
                }

                // A points without a B partner produce no output point.
                if (ElementBDataPnt != null)
                {
                    // fill terms with transient values:
                    NumeratorTerm.DwellTime = ElementDataPnt.DwellTime;
                    // Raw counts per second for the numerator.
                    NumeratorTerm.Raw_CPS = ElementDataPnt.GetCPSdbl();
                    // B's own dwell time is used, which can differ from A's.
                    DenominatorTerm.DwellTime = ElementBDataPnt.DwellTime;
                    // Raw counts per second for the denominator.
                    DenominatorTerm.Raw_CPS = ElementBDataPnt.GetCPSdbl();

                    // fill terms with (potentially) time-dependent values:
                    double ElementABkg = 0;
                    // Under UseComputed, A's background is taken from the proxy's source mass,
                    // evaluated at A's time.
                    if (Proxies != null && Proxies.IsEnabledA() && Proxies.ProxyA.BackgroundRule == ProxyBackgroundRule.UseComputed)
                    { // if proxy..
                        // A prefetched field is used when there is one, otherwise the lookup by
                        // mass and time.
                        if (ElementA_ProxyBackgroundField != null) ElementABkg = GetBackgroundValue(ElementA_ProxyBackgroundField, Proxies.ProxyA.Proxy.SourceMass, ElementDataPnt.TimePoint);
                        else ElementABkg = GetBackgroundValue(Proxies.ProxyA.Proxy.SourceMass, ElementDataPnt.TimePoint);
                    }
                    else
                    {
                        // No proxy, or a proxy with another rule: A's own background at A's time.
                        if (ElementA_BackgroundField != null) ElementABkg = GetBackgroundValue(ElementA_BackgroundField, ElementA, ElementDataPnt.TimePoint);
                        else ElementABkg = GetBackgroundValue(ElementA, ElementDataPnt.TimePoint);
                    }

                    // B's background is evaluated at the B point's time, not at A's.
                    double ElementBBkg = 0;
                    // Same proxy rule as for A.
                    if (Proxies != null && Proxies.IsEnabledB() && Proxies.ProxyB.BackgroundRule == ProxyBackgroundRule.UseComputed)
                    { // if proxy..
                        // Uses the prefetched proxy field when present.
                        if (ElementB_ProxyBackgroundField != null) ElementBBkg = GetBackgroundValue(ElementB_ProxyBackgroundField, Proxies.ProxyB.Proxy.SourceMass, ElementBDataPnt.TimePoint);
                        else ElementBBkg = GetBackgroundValue(Proxies.ProxyB.Proxy.SourceMass, ElementBDataPnt.TimePoint);
                    }
                    else
                    {
                        // B's own background, from the field when one was found.
                        if (ElementB_BackgroundField != null) ElementBBkg = GetBackgroundValue(ElementB_BackgroundField, ElementB, ElementBDataPnt.TimePoint);
                        else ElementBBkg = GetBackgroundValue(ElementB, ElementBDataPnt.TimePoint);
                    }

                    // Backgrounds are stored alongside the raw CPS rather than subtracted here.
                    NumeratorTerm.Bkg_CPS = ElementABkg;
                    // Same for the denominator.
                    DenominatorTerm.Bkg_CPS = ElementBBkg;

                    // gather interference correction terms for A:
                    bool MissingCorr = false;
                    // Sizes the correction array to the number of overlaps before it is filled by
                    // index.
                    NumeratorTerm.SetInterferenceCorrections(ElementA_Overlaps.Count);
                    // Each A overlap needs a constituent point paired to this A point.
                    for (int i = 0; i < ElementA_Overlaps.Count; i++)
                    {
                        // GetDataPoint may return null here if no point pairs. The output point
                        // for this A point is then dropped.
                        DataPoint DataPointCorr = ElementA_OverlapConstituentDataSources[i].GetDataPoint(ElementDataPnt, PairingStrategy);
                        // For example, with 3 overlaps where index 1 has no pair, the loop stops
                        // at i=1 and slot 2 stays unset. The point is still built but not added.
                        if (DataPointCorr == null) { MissingCorr = true; break; }

                        // The constituent's background at the A point's time.
                        double BkgCorr = 0;
                        // Uses the prefetched field when one was found for this overlap.
                        if (ElementA_OverlapConstituentEffBackField[i] != null)
                        {
                            BkgCorr = GetBackgroundValue(ElementA_OverlapConstituentEffBackField[i], ElementA_Overlaps[i].SourceMass, ElementDataPnt.TimePoint);
                        }
                        else
                        {
                            // Otherwise looks up the background by constituent mass and time.
                            BkgCorr = GetBackgroundValue(ElementA_Overlaps[i].SourceMass, ElementDataPnt.TimePoint);
                        }

                        // Stores dwell time, the overlap's CPS multiplier, raw constituent CPS and
                        // its background; how they combine is left to NormDataPoint.
                        NumeratorTerm.InterferenceCorrections[i] = new NormDataPointIntCorr(
                            DataPointCorr.DwellTime,
                            ElementA_Overlaps[i].GetEffectiveMultiplier_CPS(),
                            DataPointCorr.GetCPSdbl(),
                            BkgCorr
                            );
                    }

                    // gather interference correction terms for B:
                    DenominatorTerm.SetInterferenceCorrections(ElementB_Overlaps.Count);
                    // B's overlap constituents are paired against the A point, and their
                    // backgrounds use the A point's time.
                    for (int i = 0; i < ElementB_Overlaps.Count; i++)
                    {
                        // May return null when no constituent point pairs with the A point.
                        DataPoint DataPointCorr = ElementB_OverlapConstituentDataSources[i].GetDataPoint(ElementDataPnt, PairingStrategy);
                        // MissingCorr is shared with the A loop; a miss on either side drops the
                        // point.
                        if (DataPointCorr == null) { MissingCorr = true; break; }

                        // Constituent background for the B overlap.
                        double BkgCorr = 0;
                        // Uses the prefetched field when present.
                        if (ElementB_OverlapConstituentEffBackField[i] != null)
                        {
                            // Evaluated at the A point's time.
                            BkgCorr = GetBackgroundValue(ElementB_OverlapConstituentEffBackField[i], ElementB_Overlaps[i].SourceMass, ElementDataPnt.TimePoint);
                        }
                        else
                        {
                            // Fallback lookup by mass and time.
                            BkgCorr = GetBackgroundValue(ElementB_Overlaps[i].SourceMass, ElementDataPnt.TimePoint);
                        }

                        // Same term layout as for A.
                        DenominatorTerm.InterferenceCorrections[i] = new NormDataPointIntCorr(
                            DataPointCorr.DwellTime,
                            ElementB_Overlaps[i].GetEffectiveMultiplier_CPS(),
                            DataPointCorr.GetCPSdbl(),
                            BkgCorr
                            );
                    }

                    // build output point        
                    NormDataPoint NormDataPnt = new NormDataPoint(
                        ElementDataPnt.SweepNumber,
                        ElementDataPnt.ProjectSweepNumber,
                        ElementDataPnt.TimePoint,
                        NumeratorTerm,
                        DenominatorTerm
                        );

                    // The output point takes A's sweep numbers and time; it is added only if every
                    // overlap pairing succeeded.
                    if (!MissingCorr) NormDataPoints.Add(NormDataPnt);
                }
            }

            // ***
            // *** clean up normalized data version 1&2
            // ***

            if (CleanUpOptions != null && CleanUpOptions.RatioIsV1orV2())
            {
                // Version-1/2 cleanup works on the assembled point list, so it runs after pairing
                // and corrections. The cache below stores the cleaned list.
                CleanUpNormalisedData(NormDataPoints, CleanUpOptions);
            }

            // ***
            // *** return data
            // ***

            NormDataCache.Set_NormalisedData(ElementA, ElementB,
                new List<TimePeriod>() { Span }, CleanUpOptions, null, 
                Proxies, Interferences, NormDataPoints, DataViewKey);
            // The same key as the cache lookup is used for storing, so the next identical request
            // returns at the cache check.
            return NormDataPoints;
        }

        // convienence
        public double GetCalibrationValue_Curve(CalibrationObject TheCalibration, double TimePoint)
        {
            // Fills the calibration's caches on first use without uncertainties; the curve is then
            // evaluated at the given time in CPS.
            if (!TheCalibration.CachesFilled) GenerateCalibrationEquations(TheCalibration, false);
            return TheCalibration.GetCurveEquationInCPS().Compute(TimePoint);
        }

        /// <summary>
        /// Evaluates the yield equation at a time, filling the caches first when needed.
        /// </summary>
        public double GetCalibrationValue_Yield(CalibrationObject TheCalibration, double TimePoint)
        {
            // Unlike the curve helper, this fill computes uncertainties.
            if (!TheCalibration.CachesFilled) GenerateCalibrationEquations(TheCalibration, true);
            // Uses the equations built by the fill above.
            return TheCalibration.GetYieldEquation().Compute(TimePoint);
        }

        /// <summary>
        /// Regenerates the equations of every calibration in the list, reporting progress and
        /// honouring abort requests.
        /// </summary>
        public void GenerateCalibrationEquations(bool ComputeUncertainties)
        {
            // Progress is counted in calibrations, one increment each.
            TaskControl.Message = "computing calibration equations";
            // The progress total is the number of calibrations.
            TaskControl.StartTrackingProgress(Calibrations.CalibrationList.Count);
            // Whether tasks run in parallel depends on a global setting.
            if (Parallel.MultiThreadEnabled())
            {
                // Each task handles one calibration index.
                Parallel.RunTasks(Calibrations.CalibrationList.Count, (i) =>
                    {
                        // An abort only skips tasks that have not started; tasks already running
                        // finish.
                        if (TaskControl.Abort) return;
                        // Progress is counted before the work, so it reaches the total even while
                        // the last calibrations are still running.
                        TaskControl.IncrementProgress();
                        // Calls the overload that works on a single calibration.
                        this.GenerateCalibrationEquations(Calibrations.CalibrationList[i], ComputeUncertainties);
                    });
                // Flushes per-thread action log entries into the project log after all tasks have
                // finished.
                ActionLogHelper.FlushThreads(ProjectActionLog, true, false);
            }
            else
            {
                // The sequential path does the same work in list order.
                for (int i = 0; i < Calibrations.CalibrationList.Count; i++)
                {
                    // Abort stops the loop, and later calibrations keep their old equations.
                    if (TaskControl.Abort) break;
                    // Same progress counting as the parallel path.
                    TaskControl.IncrementProgress();
                    // Same per-calibration call as the parallel path.
                    this.GenerateCalibrationEquations(Calibrations.CalibrationList[i], ComputeUncertainties);
                }
            }

            // Runs after both paths, including after an abort.
            TaskControl.StopTrackingProgress();
        }
    }
}
