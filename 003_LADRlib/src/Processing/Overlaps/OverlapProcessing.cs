using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Chem;
using LADRlib.Data;

namespace LADRlib.Processing.Overlaps
{
    /// <summary>
    /// Provides functions to automatically create overlap operations and process the overlaps on a given data file
    /// </summary>
    public static class OverlapProcessing
    {
        /// <summary>
        /// Creates the overlapping operations needed to take any masses whose combined CPS values are greater than the CPS of the mass's most abudnant isotope
        /// I.E. if the source data file has the isotope, but the second most abundant isotope is also present, it makes the operation to subtract the second most abundant effective CPS value from the first.
        /// So if The first most abundant isotope, say 16O were present at 1E6 CPS, and another accepted isotope (18O), was present at ~ 3.6% the abundance of the first, it would make an OverlaeOperation to subtract 16O's CPS value at any timepoint by the effective CPS value of 18O at that timepoint (4% the CPS of 16O, assuming in this case that 18O was also present at 1E6 CPS) - yielding a corrected 16O of ~ 0.996E6 cps
        /// See the code for details
        /// </summary>
        /// <returns></returns>
        public static List<OverlapOperation> AutomaticIsobarics(DataSet SourceData)
        {
            // This uses only the list of masses defined in the data set. No count data is read
            // here.
            return AutomaticIsobarics(SourceData.ListOfMasses);
        }
        /// <summary>
        /// Creates the overlapping operations needed to take any masses whose combined CPS values are greater than the CPS of the mass's most abudnant isotope
        /// I.E. if the source data file has the isotope, but the second most abundant isotope is also present, it makes the operation to subtract the second most abundant effective CPS value from the first.
        /// So if The first most abundant isotope, say 16O were present at 1E6 CPS, and another accepted isotope (18O), was present at ~ 3.6% the abundance of the first, it would make an OverlaeOperation to subtract 16O's CPS value at any timepoint by the effective CPS value of 18O at that timepoint (4% the CPS of 16O, assuming in this case that 18O was also present at 1E6 CPS) - yielding a corrected 16O of ~ 0.996E6 cps
        /// See the code for details
        /// </summary>
        /// <param name="SourceMasses"></param>
        /// <returns></returns>
        public static List<OverlapOperation> AutomaticIsobarics(List<Isotope> SourceMasses)
        {
            List<OverlapOperation> NewOperations = new List<OverlapOperation>(); // We'll copy this and return them all when we've created all of them
            foreach (Isotope loopSrcMass in SourceMasses)
            {
                // The returned candidates include the source isotope itself. The Z comparison
                // below skips it.
                List<Isotope> Isotopes_SameNearestA = PeriodicTable.GetAllIsotopesToNearestA(loopSrcMass.A); // A list of all isotopes to the nearest A of the isotope (not exactly - to the nearest A, so between 17 and 18 for 18O for example) including the SourceMass isotope
                bool OperationMade = false; // When we find a contributor isotope, remember that - then we only have to compare the nearest A ones once. 
                foreach (Isotope loopIso in Isotopes_SameNearestA) // Find another isotope with the same A that's not this same one. The most abundant one is the target mass, this is the source (contributor mass)
                {
                    if (loopIso.Z != loopSrcMass.Z) // Maybe it's the correct one?
                    {
                        ElementData NewElement = PeriodicTable.GetElementDataByZ(loopIso.Z); // Get the new periodic elemetn to loop the isotopes in
                        foreach (Isotope loopNewIso in NewElement.Isotopes) // The element of the loopIso is not the same, so it contains an isotope that LOOKS like the same A (but not the same Z) - see if this element has an isotope with the same A as LoopLoop Iso
                        {
                            // This writes ExactA on an isotope object that PeriodicTable hands
                            // out. Whether that change is shared with other code depends on
                            // whether those objects are shared.
                            loopNewIso.ExactA = (decimal)loopNewIso.A; // Set the ExactA to A to start so it doesn't totally mess up the overlap equation below
                            if (loopNewIso != loopIso) // Not the same isotope, otherwise it would just overlap with itself and screw things up spectacularly
                            {
                                // An operation is made only when the contributing isotope was
                                // itself measured, because its CPS is needed to subtract.
                                if (SourceMasses.Contains(loopNewIso)) // Is this isotope in the source masses - if I'm in the source mass Ar40, and I'm checking to see if K40 is close, I need to remove its Cps from the Ar40
                                {
                                    OverlapOperation ThisOverlap = new OverlapOperation();
                                    ThisOverlap.TargetMass = loopSrcMass;
                                    ThisOverlap.Operation = Operator.Subtract;
                                    ThisOverlap.SourceMass = loopNewIso;
                                    // The multiplier is the ratio of the two natural abundances,
                                    // loopIso over loopNewIso. For example, 0.2% / 1% gives 0.2
                                    // times the source CPS.
                                    ThisOverlap.Multiplier = new MathLib.Value((loopIso.NaturalAbundancePercent / loopNewIso.NaturalAbundancePercent)); // Multiplier is the relative abundances, so we get the proper CPS to subtract.  I.E. if 16 is the target, 18 is the source, and has a .2% abundance while 16 has ~ 100%, the multiplier is .002, so for any CPS at 16, we subtract 16_2 * 18_CPS to it, shifting it down to a corrected level
                                    NewOperations.Add(ThisOverlap);
                                    OperationMade = true;
                                    // Each source mass gets at most one operation. The first
                                    // measured contributor found wins, and the outer loop stops
                                    // too.
                                    break;
                                }
                            }
                        }
                        if (OperationMade) { break; } // No need to check anymore, an operation was created so we can exit the loop
                    }
                }
            }
            return NewOperations;
        }
        /// <summary>
        /// Given a list of overlap operations and a source data file, applies all of the overlapping operations to the given source data
        /// </summary>
        /// <param name="OLapOperations"></param>
        /// <param name="SourceData"></param>
        public static void ProcessOverlaps(List<OverlapOperation> OLapOperations, DataSet SourceData)
        {
            // Operations run in list order against data that earlier operations have already
            // changed. Reordering them can change the results.
            foreach (var loopOLap in OLapOperations)
            {
                ProcessOverlap(loopOLap, SourceData);
            }
        }
        
        /// <summary>
        /// Given an overlap operation, apply the overlap operation to the given Source data and update the overlap process results for the given overlap operation
        /// </summary>
        /// <param name="OLapOperation"></param>
        /// <param name="SourceData"></param>
        public static void ProcessOverlap(OverlapOperation OLapOperation, DataSet SourceData)
        {
            // Results from any earlier run are cleared, so they describe only this run.
            OLapOperation.ProcessingResults.Clear();
            if (!SourceData.IsMassDefined(OLapOperation.TargetMass))
            {
                OLapOperation.ProcessingResults.Add(OperationResult.ErrorTargetMassMissing);
                return;
            }
            if (!SourceData.IsMassDefined(OLapOperation.SourceMass))
            {
                OLapOperation.ProcessingResults.Add(OperationResult.ErrorMassMissing);
                return;
            }
            DataList TargetMassList = SourceData.GetMassDataList(OLapOperation.TargetMass);
            DataList SourceMassList = SourceData.GetMassDataList(OLapOperation.SourceMass);
            // For Each point In the target masslist, find a similar time in the source masslist and do the corrections to produce new counts values in the target mass datalist
            for (int i = 0; i < TargetMassList.MassData.Count; i++) // Using a for loop here so we can save the index easily for editing
            {
                DataPoint TargetMassDataPoint = TargetMassList.MassData[i];
                double TgtCPS = TargetMassDataPoint.GetCPSdbl();
                // Points are paired by project sweep number, not by list index. A sweep that is
                // missing from the source list is not handled here.
                double SrcCPS = SourceMassList.GetDataPointByProjectSweep(TargetMassDataPoint.ProjectSweepNumber).GetCPSdbl();
                double ModifiedSrcCPS = OLapOperation.GetEffectiveMultiplier_CPS() * SrcCPS;
                double NewCPS = 0;
                switch (OLapOperation.Operation)
                {
                    case Operator.Add:
                        NewCPS = TgtCPS + ModifiedSrcCPS;
                        break;
                    case Operator.Subtract:
                        NewCPS = TgtCPS - ModifiedSrcCPS;
                        break;
                    case Operator.Divide:
                        // Division by zero records an error and skips the point, leaving its old
                        // value in place.
                        if (ModifiedSrcCPS == 0)
                        {
                            OLapOperation.AddResult(OperationResult.ErrorDivideByZero);
                            continue; // Can't do an invalid operation
                        } 
                        NewCPS = TgtCPS / ModifiedSrcCPS;
                        break;
                    case Operator.Multiply:
                        NewCPS = TgtCPS * ModifiedSrcCPS;
                        break;
                    // With no operator, the target point is skipped and keeps its old value.
                    case Operator.None:
                        // Nothing for now for this - requires more thought, as it would necessitate a change on a non-target non-source mass
                        continue;
                }
                // A negative result is still written to the data. It is only flagged as a warning.
                if (NewCPS < 0)
                {
                    OLapOperation.AddResult(OperationResult.WarningCountsNegative); // Inform the user - they need to keep an eye on high-abundance high-interference masses
                                                                                 // Users should know not to do this when processing really small amounts of barely detected elements like Pd or whatever
                }
                // The data stores counts, so the result is converted using the point's own dwell
                // time. For example, 1000 cps at 0.01 s gives 10 counts.
                double TargetCountsAfterOverlapOperation = NewCPS * TargetMassList.MassData[i].DwellTime; // Turn the CPS into counts so the mass data is normalized as counts
                TargetMassList.EditDataPoint(TargetMassList.MassData[i], TargetCountsAfterOverlapOperation, DataPointDataType.Counts, true, false); // Don't refresh the cache, do that in a bunch at the end when all the points have been changed
            }
            // OK is added even if errors or warnings were recorded for some points during the
            // loop.
            OLapOperation.AddResult(OperationResult.OK);
            // Force recalc - we did just change all these values after all
            TargetMassList.ClearCaches();
        }
    }
}
