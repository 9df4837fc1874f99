/*
 * Finds isolated high-count points (spikes) in a list of mass data points, replaces them with a
 * value taken from their neighbours, and can put the original counts back. DetectSpikes reads the
 * period's options and picks one of three detection levels, each as a single-point pass or, when
 * double spikes are enabled for Level 2 or 3, a two-point pass. The two-point pass first runs the
 * single pass on a clone, smooths those hits with RemoveSpike, then searches the smoothed clone
 * for adjacent pairs. Each detected Spike holds copies of the untouched points, which RemoveSpike
 * and UndoSpikeRemoval use to edit the source list by project sweep. OptionHelper turns string
 * options into processing modes and levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Util;

namespace LADRlib.Processing.Spikes
{
    /// <summary>
    /// Stateless helpers. Every method works only on the DataList, Spike and options passed in, and
    /// edits happen in place on the DataList the caller supplies.
    /// </summary>
    public static class SpikeProcessing
    {
        /// <summary>
        /// Writes each stored original count back to SourceData, matched by project sweep, so it
        /// only works after RemoveSpike or detection has filled OriginalSpikeData. Calling it twice
        /// writes the same originals again.
        /// </summary>
        public static void UndoSpikeRemoval(Spike aSpike, DataList SourceData)
        {
            // A spike with no stored originals has nothing to restore, so the list and the flag
            // are left unchanged.
            if (aSpike.OriginalSpikeData == null) 
            { 
                return;
            }
            foreach (DataPoint OriginalDataPoint in aSpike.OriginalSpikeData.MassData)
            {
                // Each original count is written back by project sweep. SuppressCacheClear and the reset
                // flag are passed so the edit is applied as a spike reset.
                SourceData.EditDataPoint(ProjectSweepNumber: OriginalDataPoint.ProjectSweepNumber, NewCountValue: OriginalDataPoint.Counts.Number, DataType: DataPointDataType.Counts, SuppressCacheClear: true, ResetUserEditFlag: true);
            }
            // Each edit above suppresses its own cache clear, so the caches are cleared once here
            // after all points are rewritten. Until this line runs, cached values may still
            // reflect the removed-spike counts.
            SourceData.ClearCaches();
            // Marks the spike as restored. RemoveSpike sets this back to false.
            aSpike.SpikeRemovalUndoneByUser = true;
        }

        /// <summary>
        /// Replaces every point of the spike with one value taken from the points just outside it.
        /// OriginalSpikeData must be non-null and non-empty, because its first and last points are
        /// used without a check. Example: a spike over sweeps 41–42 with sweep 40 = 100 and sweep
        /// 43 = 121 gets 110.5 written to both sweeps.
        /// </summary>
        public static void RemoveSpike(Spike aSpike, DataList SourceData)
        {
            // The neighbours are looked up by project sweep, one before the first spike point and
            // one after the last. This handles single and double spikes alike, and either lookup
            // may come back null at the ends of the data.
            DataPoint LastDataPointBeforeSpike = SourceData.GetDataPointByProjectSweep(aSpike.OriginalSpikeData.FirstDataPoint.ProjectSweepNumber - 1);
            DataPoint FirstDataPointAfterSpike = SourceData.GetDataPointByProjectSweep(aSpike.OriginalSpikeData.LastDataPoint.ProjectSweepNumber + 1);

            //Check if the nearest points to the spike are in the range of this spike
            if (LastDataPointBeforeSpike != null)
            {
                // A neighbour outside the time span the spike was detected in is discarded. This
                // keeps points from another period from being used for the replacement value.
                if (!aSpike.SourceDetectionTimespan.Contains(LastDataPointBeforeSpike.TimePoint)) { LastDataPointBeforeSpike = null; }
            }
            if (FirstDataPointAfterSpike != null)
            {
                if (!aSpike.SourceDetectionTimespan.Contains(FirstDataPointAfterSpike.TimePoint)) { FirstDataPointAfterSpike = null; }
            }

            //When removing, replace spike with average of points before and after.
            double NearestValue = 0;
            // Both neighbours give their mean, and a single surviving neighbour is used as is.
            // With neither, there is no value to substitute.
            if ((LastDataPointBeforeSpike != null) && (FirstDataPointAfterSpike != null))
            {
                NearestValue = (LastDataPointBeforeSpike.Counts.Number + FirstDataPointAfterSpike.Counts.Number) / 2.0;
            }
            else if (LastDataPointBeforeSpike != null)
            {
                NearestValue = LastDataPointBeforeSpike.Counts.Number;
            }
            else if (FirstDataPointAfterSpike != null)
            {
                NearestValue = FirstDataPointAfterSpike.Counts.Number;
            }
            else
            {
                // Reached only when both neighbours are missing or outside the detection time
                // span.
                throw new Exception("Programming Error: Unable to remove spike.");
            }

            // Every point of the spike gets the same value. ResetUserEditFlag is false here,
            // unlike in UndoSpikeRemoval, so these edits stay marked as edits.
            foreach (DataPoint OriginalDataPoint in aSpike.OriginalSpikeData.MassData)
            {
                SourceData.EditDataPoint(ProjectSweepNumber: OriginalDataPoint.ProjectSweepNumber, NewCountValue: NearestValue, 
                    DataType: DataPointDataType.Counts, SuppressCacheClear: true, ResetUserEditFlag: false);
            }
            // The caches are cleared once after the batch, for the same reason as in
            // UndoSpikeRemoval.
            SourceData.ClearCaches();
            aSpike.SpikeRemovalUndoneByUser = false;
        }

        /// <summary>
        /// Picks the detection routine for the requested level. D turns on per-point debug rows,
        /// which are returned through DebuggingData; when D is false the list comes back empty.
        /// IsBackgroundPeriod selects the GasBlank option set instead of the Signal set inside each
        /// routine.
        /// </summary>
        public static List<Spike> DetectSpikes(SpikeRemovalLevel Level, LADRlib.Data.DataList SourceData, ModularOptions Options, bool IsBackgroundPeriod, bool D, out List<SpikeDebugRow> DebuggingData)
        {
            bool EnableDoubleSpikes = false;
            // The double-spike switch is read separately for background (GasBlank) and signal
            // periods, so the two kinds of period can differ.
            if (IsBackgroundPeriod)
            {
                EnableDoubleSpikes = Options.GetOption("SpikeRemoval.001.GasBlank.DetectDoubleSpikes").BooleanValue;
            }
            else
            {
                EnableDoubleSpikes = Options.GetOption("SpikeRemoval.001.Signal.DetectDoubleSpikes").BooleanValue;
            }

            switch (Level)
            {
                // Level 1 has no two-point pass, so the double-spike option has no effect here.
                case SpikeRemovalLevel.Level1_InstrumentSpikesOnly:
                    return DetectSpikes_Level1_v1(SourceData, Options, IsBackgroundPeriod, D, out DebuggingData);
                case SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly:
                    // The Doubles routine runs the single-point Level 2 pass itself and returns
                    // those spikes together with any pairs found.
                    if (EnableDoubleSpikes) { return DetectSpikes_Level2_v1_Doubles(SourceData, Options, IsBackgroundPeriod, D, out DebuggingData); }
                    return DetectSpikes_Level2_v1(SourceData, Options, IsBackgroundPeriod, D, out DebuggingData);
                case SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes:
                    if (EnableDoubleSpikes) { return DetectSpikes_Level3_v1_Doubles(SourceData, Options, IsBackgroundPeriod, D, out DebuggingData); }
                    return DetectSpikes_Level3_v1(SourceData, Options, IsBackgroundPeriod, D, out DebuggingData);
                default:
                    // Any SpikeRemovalLevel value not listed above throws.
                    throw new Exception("Not supported.");                    
            }
        }

        /// <summary>
        /// Level 1 single-point detection. A point becomes a candidate when it is strictly above
        /// both neighbours by more than a spike factor derived from counting error. In signal
        /// periods only candidates at or above SpikeHeightThreshold × factor are kept. In
        /// background periods, smaller candidates are also kept if the wider surroundings pass the
        /// neighbour tests.
        /// </summary>
        public static List<Spike> DetectSpikes_Level1_v1(LADRlib.Data.DataList SourceData, ModularOptions Options, bool IsBackgroundPeriod, bool D, out List<SpikeDebugRow> DebuggingData)
        {
            SpikeDetectionMethod ThisVersion = SpikeDetectionMethod.Version1_Level1;
            DebuggingData = new List<SpikeDebugRow>();
            List<Spike> Spikes = new List<Spike>();
            // With three points or fewer, the list is returned empty with no debug rows.
            if (SourceData.Count <= 3) { return Spikes; }
            bool ValidSpike;
            int NumPotentialSpikesFound, NumValidSpikesFound;
            
            //Get parameters from the SpikeRemovalData, which is in Modular Options
            double error_min = Options.GetOption("SpikeRemoval.001.Level1.Signal.MinSignalError").DoubleValue;
            double ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level1.Signal.SpikeFactorCoeff_X2").DoubleValue;
            double ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level1.Signal.SpikeFactorCoeff_X1").DoubleValue;
            double cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level1.Signal.SpikeFactorCoeff_X0").DoubleValue;
            // ci_spike_2 multiplies the spike factor to give the height above which a candidate is
            // accepted without any wider checks.
            double ci_spike_2 = Options.GetOption("SpikeRemoval.001.Level1.Signal.SpikeHeightThreshold").DoubleValue;
            double noise2 = Options.GetOption("SpikeRemoval.001.Level1.Signal.SpikeFactorModifier").DoubleValue;
            double slp = Options.GetOption("SpikeRemoval.001.Level1.Signal.SignalSlopeSpikeFactorModifier").DoubleValue;
            double noise = Options.GetOption("SpikeRemoval.001.Level1.Signal.NoiseThresholdLeftRightModifier").DoubleValue;
            // ChecksAround is how many points beyond each direct neighbour are examined. Zero or
            // less skips those checks entirely, leaving the before and after lists empty.
            int ChecksAround = Options.GetOption("SpikeRemoval.001.Level1.Signal.WidthOfSignalToCheckNoiseAroundSpike").IntegerValue;

            // For background periods, every GasBlank parameter replaces its Signal counterpart, so
            // nothing from the Signal set leaks into background detection.
            if (IsBackgroundPeriod)
            {
                error_min = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.MinSystemError").DoubleValue;
                ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.SpikeFactorCoeff_X2").DoubleValue;
                ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.SpikeFactorCoeff_X1").DoubleValue;
                cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.SpikeFactorCoeff_X0").DoubleValue;
                ci_spike_2 = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.SpikeHeightThreshold").DoubleValue;
                noise2 = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.SpikeFactorModifier").DoubleValue;
                slp = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.SignalSlopeSpikeFactorModifier").DoubleValue;
                noise = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.NoiseThresholdLeftRightModifier").DoubleValue;
                ChecksAround = Options.GetOption("SpikeRemoval.001.Level1.GasBlank.WidthOfSignalToCheckNoiseAroundSpike").IntegerValue;
            }

            // These counters are local and are not returned.
            NumValidSpikesFound = 0;
            NumPotentialSpikesFound = 0;

            // Create a secondary list in case we need to change zero values to 1 (negatives should not exist in data list connected with this object)                       
            DataList FixedZeroes = new DataList(SourceData.Element);
            // Any count below 1, including fractions, becomes 1 in a clone. Other points are added
            // by reference, not copied. Because every value here is at least 1, the ratios below
            // never divide by zero, and Current can never equal the 0 used for a missing
            // neighbour.
            foreach (DataPoint ZeroPoint in SourceData.MassData)
            {
                if (ZeroPoint.Counts.Number < 1)
                {
                    DataPoint FixedPoint = ZeroPoint.Clone();
                    FixedPoint.Counts = new Value(1);
                    FixedZeroes.Add(FixedPoint);
                }
                else
                {
                    FixedZeroes.Add(ZeroPoint);
                }
            }

            //Check each data point to see if it's a spike
            for (int i = 0; i < FixedZeroes.MassData.Count; i++)
            {
                // Each index starts as not-a-spike, so a verdict from the previous index cannot
                // carry over.
                ValidSpike = false;

                //Predefine debugging data row
                SpikeDebugRow dbg = null;
                // With D on, one debug row is created for every index, spike or not. Every later
                // use of dbg is guarded by D because dbg stays null otherwise.
                if (D)
                {
                    //Create a row in the debugging data
                    dbg = new SpikeDebugRow(FixedZeroes.MassData[i]);
                    DebuggingData.Add(dbg);
                }
                
                //Current values
                double Before = 0;
                // Before and After stay 0 when the index is at an end of the list. After the zero
                // fix, a 0 neighbour is always smaller than Current, so an end point is compared
                // with its single real neighbour.
                double Current = 0;
                double After = 0;
                //Populate values of the data range we need from the list
                if ((i - 1 >= 0) && (i - 1 < FixedZeroes.Count))
                {
                    Before = FixedZeroes.MassData[i - 1].Counts.Number;
                }
                if ((i >= 0) && (i < FixedZeroes.Count))
                {
                    Current = FixedZeroes.MassData[i].Counts.Number;
                }
                if ((i + 1 >= 0) && (i + 1 < FixedZeroes.Count))
                {
                    After = FixedZeroes.MassData[i + 1].Counts.Number;
                }

                //The tested data point must differ from the points on either side of it and be the largest of the three.
                if ((Current != Before) && (Current != After) && (new List<double> { Before, Current, After }).Max() == Current)
                {
                    //
                    //Median
                    //
                    double Median = ValueStats.Median(new List<double> { Before, Current, After });
                    // Since Current is the largest of the three, the median equals the larger
                    // neighbour, so currentspike is Current divided by that neighbour and is
                    // always above 1. Example: Before 100, Current 500, After 120 gives Median 120
                    // and currentspike ≈ 4.17. At index 0, Before is 0 and the median is After.
                    var currentspike = Current / Median;
                    // Equals 1/√Median, which falls as the counts grow. With Median 120, error ≈
                    // 0.0913.
                    double error = Math.Sqrt(Median) / Median;
                    // error_min is given as a percentage, so 5 becomes a floor of 0.05. This stops
                    // very high counts from driving the error, and with it the factor, toward the
                    // bare X0 coefficient.
                    if (error < (error_min / 100))
                        error = error_min / 100;

                    //
                    //Spike factor
                    //
                    double ci_spike = ci_spike_x2 * Math.Pow(error, 2) + ci_spike_x1 * error + cigreaterthanci_spike;

                    // The spike factor computed above is a quadratic in error. With, say, X2 = 0,
                    // X1 = 10 and X0 = 2, an error of 0.0913 gives ci_spike ≈ 2.91, so the example
                    // point at 4.17 becomes a candidate.
                    if (D) { dbg.SpikeFactor = ci_spike; dbg.Current_Spike = currentspike; dbg.Current_Error = error; }

                    //Is Spike?
                    if (currentspike > ci_spike)
                    {
                        if (D) { dbg.Progress = SpikeDebugProgress.CurrentSpike_gt_SpikeFactor; }
                        
                        // A candidate starts as valid. Only candidates below ci_spike_2 × ci_spike
                        // go through the checks that follow; taller ones fall straight through to
                        // the acceptance step. With ci_spike_2 = 2 the example needs 5.83 to skip
                        // the checks, so at 4.17 it is checked.
                        ValidSpike = true;
                        NumPotentialSpikesFound += 1;

                        //Flag as bad, if height is smaller than desired spike height.
                        if (currentspike < (ci_spike_2 * ci_spike))
                        {
                            //Level 1 only checks the smaller spikes of a background
                            if (IsBackgroundPeriod == false) { continue; }

                            // In signal periods a below-height candidate was dropped by the
                            // continue above, without being recorded. Only background candidates
                            // reach these neighbour checks in Level 1.
                            if (D) { dbg.Progress = SpikeDebugProgress.Current_Spike_lt_SpikeFactor_x_Threshold; }

                            //
                            //Look to both sides as wide as desired by the options, beyond the direct neighbours
                            //
                            List<double> AllBefore = new List<double>();
                            List<double> AllAfter = new List<double>();
                            // Index i − 1 − j starts two points to the left, skipping the direct
                            // neighbour Before. The same holds on the right with i + 1 + j.
                            for (int j = 1; j <= ChecksAround; j++)
                            {
                                //
                                //Checking left side
                                //
                                var NextOverIndex = i - 1 - j;
                                // Indexes outside the list are skipped, so near the ends only the
                                // side that exists contributes values.
                                if ((NextOverIndex >= 0) && (NextOverIndex < FixedZeroes.Count))
                                {
                                    AllBefore.Add(FixedZeroes.MassData[NextOverIndex].Counts.Number);
                                    var dp_minus_variable = FixedZeroes.MassData[NextOverIndex].Counts.Number;
                                    // The candidate must stand at least noise2 × ci_spike above
                                    // every wider point. For the first wider point only, the
                                    // direct neighbour must not rise more than slp × ci_spike
                                    // above it, which would mean the candidate sits on a slope.
                                    // Example: Current 500, ci_spike 2.91 and noise2 1 reject any
                                    // wider point above about 172.
                                    var CurrentSpike = Current / dp_minus_variable;
                                    if (CurrentSpike < (noise2 * ci_spike) || ((j == 1) && ((Before / dp_minus_variable) > (slp * ci_spike))))
                                    {
                                        //
                                        //Reject as spike, since this point has values around it (before the spike) that may be other spikes (not analyte related)
                                        //
                                        ValidSpike = false;
                                        // A failure on the left does not break here. The right
                                        // side for the same j is still examined and added to
                                        // AllAfter, and the check below then ends the loop.
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseLeft; }
                                    }
                                }
                                //
                                //Check right side
                                //
                                var indexToAdd = i + 1 + j;
                                if ((indexToAdd >= 0) && (indexToAdd < FixedZeroes.Count))
                                {
                                    AllAfter.Add(FixedZeroes.MassData[indexToAdd].Counts.Number);
                                    var dp_plus_variable = FixedZeroes.MassData[indexToAdd].Counts.Number;
                                    // Mirrors the left-side ratio test, using After for the slope
                                    // condition.
                                    var d = Current / dp_plus_variable;
                                    if (d < (noise2 * ci_spike) || (j == 1 && ((After / dp_plus_variable) > (slp * ci_spike))))
                                    {
                                        //Reject as spike, since this point has values around it (after the spike) that may be other spikes (not analyte related)
                                        ValidSpike = false;
                                        // A right-side failure leaves the loop at once, so
                                        // AllAfter does not get the value at this j.
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseRight; }
                                        //break the for loop
                                        break;
                                    }
                                }

                                // after we ve given both sides a once over for this index of j...
                                // If the Spike is still 'True'...
                                if (!ValidSpike)
                                {
                                    //break the for loop since we have already ruled out the possibility of this being a spike
                                    break;
                                }
                            }                            

                            //                                               
                            //Noise in area around spike, make sure the +/- AREA is within noise value
                            //
                            if (IsBackgroundPeriod == false & ValidSpike == true)
                            {
                                // NoiseLeft is 1/√ of the midpoint of the wider left values,
                                // floored at error_min percent. Example: AllBefore {90, 110} gives
                                // a midpoint of 100 and NoiseLeft 0.1.
                                if (AllBefore.Count > 0)
                                {
                                    //Left noise
                                    double NoiseLeft = Math.Sqrt((AllBefore.Min() + AllBefore.Max()) / 2.0) / ((AllBefore.Min() + AllBefore.Max()) / 2.0);                                                                        
                                    
                                    if (NoiseLeft < (error_min / 100)) { NoiseLeft = (error_min / 100); }

                                    // The half-range relative to the minimum must not exceed
                                    // NoiseLeft × noise × (currentspike / ci_spike), so a taller
                                    // spike tolerates a noisier surrounding. Example: 10 / 90 ≈
                                    // 0.111 against 0.1 × 1 × (4.17 / 2.91) ≈ 0.143 passes.
                                    if ((AllBefore.Max() - AllBefore.Min()) / 2.0 / AllBefore.Min() > NoiseLeft * noise * (currentspike / ci_spike))
                                    {
                                        ValidSpike = false;
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseLeft_NoiseCheck; }
                                    }

                                    //If Debugging, push some data points to the debugging container
                                    if (D)
                                    {
                                        dbg.Left_Max = AllBefore.Max();
                                        dbg.Left_Min = AllBefore.Min();
                                        dbg.NoiseLeft = NoiseLeft;
                                    }
                                    
                                }

                                //Right Side
                                if (AllAfter.Count > 0)
                                {
                                    //Right noise
                                    double NoiseRight = Math.Sqrt((AllAfter.Min() + AllAfter.Max()) / 2.0) / ((AllAfter.Min() + AllAfter.Max()) / 2.0);

                                    if (NoiseRight < (error_min / 100)) { NoiseRight = (error_min / 100); }

                                    // The same spread test as on the left, applied to the wider
                                    // right values.
                                    if ((AllAfter.Max() - AllAfter.Min()) / 2.0 / AllAfter.Min() > NoiseRight * noise * (currentspike / ci_spike))
                                    {
                                        ValidSpike = false;
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseRight_NoiseCheck; }
                                    }

                                    //If debugging, push some data points to the debugging container
                                    if (D)
                                    {
                                        dbg.Right_Max = AllAfter.Max();
                                        dbg.Right_Min = AllAfter.Min();
                                        dbg.NoiseRight = NoiseRight;
                                    }
                                }
                            }
                        }

                        //
                        //if weve made it this far, its a valid spike.
                        //
                        if (ValidSpike == true)
                        {                            
                            // Reached by candidates at or above the height threshold and by
                            // below-threshold candidates that passed every check.
                            NumValidSpikesFound += 1;
                            if (D) { dbg.IsSpike = true; dbg.Progress = SpikeDebugProgress.ValidSpike; }

                            //
                            //Add this index to our spike list
                            //
                            Spike SingleSpike = new Spike();
                            // Element and time span are cloned, so later changes to the source
                            // list's metadata do not alter the stored spike. The time span is what
                            // RemoveSpike later checks neighbours against.
                            SingleSpike.Element = SourceData.Element.Clone();
                            SingleSpike.DetectionMethod = ThisVersion;
                            SingleSpike.SourceDetectionTimespan = SourceData.TimeSpan.Clone();
                            SingleSpike.OriginalSpikeData = new DataList(SingleSpike.Element);
                            // The stored point is a clone from SourceData, not FixedZeroes, so an
                            // original count below 1 is kept as it was and not as 1.
                            SingleSpike.OriginalSpikeData.Add(SourceData.MassData[i].Clone());
                            Spikes.Add(SingleSpike);
                        }
                    }

                }
            }

            // Spikes are in index order, one point each, and SourceData is not modified by
            // detection.
            return Spikes;
        }

        /// <summary>
        /// Level 2 single-point detection, with the same candidate test and checks as Level 1 but
        /// with different treatment of below-height candidates. In signal periods they are not
        /// dropped; only those at the first or last index are skipped. All others go through the
        /// wider neighbour checks and, in signal periods, the noise-spread checks.
        /// </summary>
        public static List<Spike> DetectSpikes_Level2_v1(LADRlib.Data.DataList SourceData, ModularOptions Options, bool IsBackgroundPeriod, bool D, out List<SpikeDebugRow> DebuggingData)
        {
            SpikeDetectionMethod ThisVersion = SpikeDetectionMethod.Version1_Level2;
            DebuggingData = new List<SpikeDebugRow>();
            List<Spike> Spikes = new List<Spike>();
            // Same guard as Level 1: three points or fewer give no spikes and no debug rows.
            if (SourceData.Count <= 3) { return Spikes; }
            bool ValidSpike;
            int NumPotentialSpikesFound, NumValidSpikesFound;                        

            //Get parameters from the SpikeRemovalData, which is in Modular Options
            double error_min = Options.GetOption("SpikeRemoval.001.Level2.Signal.MinSignalError").DoubleValue;
            double cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X0").DoubleValue;
            double ci_spike_2 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeHeightThreshold").DoubleValue;
            double noise2 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorModifier").DoubleValue;
            double slp = Options.GetOption("SpikeRemoval.001.Level2.Signal.SignalSlopeSpikeFactorModifier").DoubleValue;
            double noise = Options.GetOption("SpikeRemoval.001.Level2.Signal.NoiseThresholdLeftRightModifier").DoubleValue;
            int ChecksAround = Options.GetOption("SpikeRemoval.001.Level2.Signal.WidthOfSignalToCheckNoiseAroundSpike").IntegerValue;
            double ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X2").DoubleValue;
            double ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X1").DoubleValue;

            // All nine Level 2 parameters are swapped for their GasBlank values in background
            // periods.
            if (IsBackgroundPeriod)
            {
                error_min = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.MinSystemError").DoubleValue;
                cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X0").DoubleValue;        
                ci_spike_2 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeHeightThreshold").DoubleValue;
                noise2 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorModifier").DoubleValue;
                slp = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SignalSlopeSpikeFactorModifier").DoubleValue;
                noise = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.NoiseThresholdLeftRightModifier").DoubleValue;
                ChecksAround = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.WidthOfSignalToCheckNoiseAroundSpike").IntegerValue;
                ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X2").DoubleValue;
                ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X1").DoubleValue;
            }

            NumValidSpikesFound = 0;
            NumPotentialSpikesFound = 0;

            // Create a secondary list in case we need to change zero values to 1 (negatives should not exist in data list connected with this object)                       
            DataList FixedZeroes = new DataList(SourceData.Element);
            // Same zero-to-one substitution as in Level 1, keeping every ratio denominator at
            // least 1.
            foreach (DataPoint ZeroPoint in SourceData.MassData)
            {
                if (ZeroPoint.Counts.Number < 1)
                {
                    DataPoint FixedPoint = ZeroPoint.Clone();
                    FixedPoint.Counts = new Value(1);
                    FixedZeroes.Add(FixedPoint);
                }
                else
                {
                    FixedZeroes.Add(ZeroPoint);
                }
            }

            //Check each data point to see if it's a spike
            for (int i = 0; i < FixedZeroes.MassData.Count; i++)
            {
                // Reset per index, as in Level 1.
                ValidSpike = false;

                //Predefine debugging data row
                SpikeDebugRow dbg = null;
                if (D)
                {
                    //Create a row in the debugging data
                    dbg = new SpikeDebugRow(FixedZeroes.MassData[i]);
                    DebuggingData.Add(dbg);
                }

                //Current values
                double Before = 0;
                double Current = 0;
                double After = 0;
                //Populate values of the data range we need from the list
                if ((i - 1 >= 0) && (i - 1 < FixedZeroes.Count))
                {
                    Before = FixedZeroes.MassData[i - 1].Counts.Number;
                }
                if ((i >= 0) && (i < FixedZeroes.Count))
                {
                    Current = FixedZeroes.MassData[i].Counts.Number;
                }
                if ((i + 1 >= 0) && (i + 1 < FixedZeroes.Count))
                {
                    After = FixedZeroes.MassData[i + 1].Counts.Number;
                }

                //The tested data point must differ from the points on either side of it and be the largest of the three.
                if ((Current != Before) && (Current != After) && (new List<double> { Before, Current, After }).Max() == Current)
                {
                    //
                    //Median
                    //
                    double Median = ValueStats.Median(new List<double> { Before, Current, After });
                    // As in Level 1, the median is the larger direct neighbour, so currentspike is
                    // Current over that neighbour.
                    var currentspike = Current / Median;
                    double error = Math.Sqrt(Median) / Median;
                    if (error < (error_min / 100))
                        error = error_min / 100;

                    //
                    //Spike factor
                    //
                    double ci_spike = ci_spike_x2 * Math.Pow(error, 2) + ci_spike_x1 * error + cigreaterthanci_spike;

                    if (D) { dbg.SpikeFactor = ci_spike; dbg.Current_Spike = currentspike; dbg.Current_Error = error; }

                    // Candidates above the spike factor start valid. Those at or above ci_spike_2
                    // × ci_spike skip all further checks.
                    if (currentspike > ci_spike)
                    {
                        if (D) { dbg.Progress = SpikeDebugProgress.CurrentSpike_gt_SpikeFactor; }

                        ValidSpike = true;
                        NumPotentialSpikesFound += 1;

                        //Flag as bad, if height is smaller than desired spike height.
                        if (currentspike < (ci_spike_2 * ci_spike))
                        {
                            // An end point in a signal period has only one real neighbour, and its
                            // missing side reads as 0. The continue below drops such below-height
                            // candidates without recording them; background periods still check
                            // them.
                            if (D) { dbg.Progress = SpikeDebugProgress.Current_Spike_lt_SpikeFactor_x_Threshold; }

                            //Blank Min/Max on first and last data point (more reliable that way)
                            if (IsBackgroundPeriod == false)
                            {
                                //Account for first and last data point in 'Level 2'
                                if ((i == 0) || (i == FixedZeroes.MassData.Count - 1)) { continue; }
                            }

                            //
                            //Look to both sides as wide as desired by the options, beyond the direct neighbours
                            //
                            List<double> AllBefore = new List<double>();
                            List<double> AllAfter = new List<double>();
                            // The same two-sided scan as in Level 1, starting beyond the direct
                            // neighbours and stopping at the first failure.
                            for (int j = 1; j <= ChecksAround; j++)
                            {
                                //
                                //Checking left side
                                //
                                var NextOverIndex = i - 1 - j;
                                if ((NextOverIndex >= 0) && (NextOverIndex < FixedZeroes.Count))
                                {
                                    AllBefore.Add(FixedZeroes.MassData[NextOverIndex].Counts.Number);
                                    var dp_minus_variable = FixedZeroes.MassData[NextOverIndex].Counts.Number;
                                    var CurrentSpike = Current / dp_minus_variable;
                                    // A rejection occurs if the candidate is under noise2 ×
                                    // ci_spike times a wider left point, or if the direct left
                                    // neighbour is steeply above the first wider point.
                                    if (CurrentSpike < (noise2 * ci_spike) || ((j == 1) && ((Before / dp_minus_variable) > (slp * ci_spike))))
                                    {
                                        //
                                        //Reject as spike, since this point has values around it (before the spike) that may be other spikes (not analyte related)
                                        //
                                        ValidSpike = false;
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseLeft; }
                                    }
                                }
                                //
                                //Check right side
                                //
                                var indexToAdd = i + 1 + j;
                                if ((indexToAdd >= 0) && (indexToAdd < FixedZeroes.Count))
                                {
                                    AllAfter.Add(FixedZeroes.MassData[indexToAdd].Counts.Number);
                                    var dp_plus_variable = FixedZeroes.MassData[indexToAdd].Counts.Number;
                                    var d = Current / dp_plus_variable;
                                    // A right-side failure ends the scan at once, as in Level 1.
                                    if (d < (noise2 * ci_spike) || (j == 1 && ((After / dp_plus_variable) > (slp * ci_spike))))
                                    {
                                        //Reject as spike, since this point has values around it (after the spike) that may be other spikes (not analyte related)
                                        ValidSpike = false;
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseRight; }
                                        //break the for loop
                                        break;
                                    }
                                }

                                // after we ve given both sides a once over for this index of j...
                                // If the Spike is still 'True'...
                                if (!ValidSpike)
                                {
                                    //break the for loop since we have already ruled out the possibility of this being a spike
                                    break;
                                }
                            }

                            //
                            //Noise in area around spike, make sure the +/- AREA is within noise value
                            //
                            if (IsBackgroundPeriod == false & ValidSpike == true)
                            {
                                //
                                //Left Side
                                //
                                if (AllBefore.Count > 0)
                                {
                                    // In Level 2 this spread test does run for signal periods,
                                    // because below-height signal candidates are no longer dropped
                                    // before it. The same 1/√midpoint formula with the error_min
                                    // floor is used.
                                    double NoiseLeft = Math.Sqrt((AllBefore.Min() + AllBefore.Max()) / 2.0) / ((AllBefore.Min() + AllBefore.Max()) / 2.0);

                                    if (NoiseLeft < (error_min / 100)) { NoiseLeft = (error_min / 100); }

                                    // Same tolerance as in Level 1: it scales with how far
                                    // currentspike exceeds ci_spike.
                                    if ((AllBefore.Max() - AllBefore.Min()) / 2.0 / AllBefore.Min() > NoiseLeft * noise * (currentspike / ci_spike))
                                    {
                                        ValidSpike = false;
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseLeft_NoiseCheck; }
                                    }

                                    //If Debugging, push some data points to the debugging container
                                    if (D)
                                    {
                                        dbg.Left_Max = AllBefore.Max();
                                        dbg.Left_Min = AllBefore.Min();
                                        dbg.NoiseLeft = NoiseLeft;
                                    }
                                }

                                //
                                //Right Side
                                //
                                if (AllAfter.Count > 0)
                                {
                                    double NoiseRight = Math.Sqrt((AllAfter.Min() + AllAfter.Max()) / 2.0) / ((AllAfter.Min() + AllAfter.Max()) / 2.0);

                                    if (NoiseRight < (error_min / 100)) { NoiseRight = (error_min / 100); }

                                    if ((AllAfter.Max() - AllAfter.Min()) / 2.0 / AllAfter.Min() > NoiseRight * noise * (currentspike / ci_spike))
                                    {
                                        ValidSpike = false;
                                        if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseRight_NoiseCheck; }
                                    }

                                    //If debugging, push some data points to the debugging container
                                    if (D)
                                    {
                                        dbg.Right_Max = AllAfter.Max();
                                        dbg.Right_Min = AllAfter.Min();
                                        dbg.NoiseRight = NoiseRight;
                                    }
                                }
                            }
                        }

                        //
                        //if weve made it this far, its a valid spike.
                        //
                        if (ValidSpike == true)
                        {
                            // The spike record is built exactly as in Level 1, from a clone of the
                            // untouched SourceData point.
                            NumValidSpikesFound += 1;
                            if (D) { dbg.IsSpike = true; dbg.Progress = SpikeDebugProgress.ValidSpike; }

                            //
                            //Add this index to our spike list
                            //
                            Spike SingleSpike = new Spike();
                            SingleSpike.Element = SourceData.Element.Clone();
                            SingleSpike.DetectionMethod = ThisVersion;
                            SingleSpike.SourceDetectionTimespan = SourceData.TimeSpan.Clone();
                            SingleSpike.OriginalSpikeData = new DataList(SingleSpike.Element);
                            // Takes the SourceData point at index i. When called from the Doubles
                            // routine, SourceData is that routine's clone.
                            SingleSpike.OriginalSpikeData.Add(SourceData.MassData[i].Clone());
                            Spikes.Add(SingleSpike);
                        }
                    }

                }
            }

            // Returns single-point spikes only. The caller's list is not modified.
            return Spikes;
        }

        /// <summary>
        /// Level 2 detection of two-point spikes. Single spikes are found and smoothed on a clone
        /// first, so a lone spike next to a pair does not hide the pair. Adjacent indexes Index and
        /// Index + 1 are then tested as one spike against the points on either side. Returned
        /// spikes include the single ones followed by the pairs, all tagged Version1_Level2.
        /// </summary>
        public static List<Spike> DetectSpikes_Level2_v1_Doubles(LADRlib.Data.DataList SourceData, ModularOptions Options, bool IsBackgroundPeriod, bool D, out List<SpikeDebugRow> DebuggingData)
        {
            //Method Info
            SpikeDetectionMethod ThisVersion = SpikeDetectionMethod.Version1_Level2;

            //Do detection of single spikes
            DataList ListAfterSingles = SourceData.Clone();
            // The single pass runs on the clone, so its spike records point into the clone.
            // DebuggingData from this pass is replaced below.
            var AllSpikes = DetectSpikes_Level2_v1(SourceData: ListAfterSingles, Options: Options, IsBackgroundPeriod: IsBackgroundPeriod, D: D, DebuggingData: out DebuggingData);

            //Remove all single spikes from the list (so doubles will be caught)
            foreach (Spike sp in AllSpikes)
            {
                // Each single spike is smoothed on the clone with RemoveSpike. This needs a
                // neighbour inside the clone's time span, or it throws.
                RemoveSpike(sp, ListAfterSingles);
            }

            //Debugging...
            DebuggingData = new List<SpikeDebugRow>();
            // The single-pass debug rows are discarded, so debug output covers only the pair pass.
            // With four points or fewer, only the single spikes are returned.
            if (SourceData.Count <= 4) { return AllSpikes; }

            //Get parameters from the SpikeRemovalData, which is in Modular Options   
            double error_min = Options.GetOption("SpikeRemoval.001.Level2.Signal.MinSignalError").DoubleValue;
            double cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X0").DoubleValue;
            double ci_spike_2 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeHeightThreshold").DoubleValue;
            double noise2 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorModifier").DoubleValue;
            double slp = Options.GetOption("SpikeRemoval.001.Level2.Signal.SignalSlopeSpikeFactorModifier").DoubleValue;
            double noise = Options.GetOption("SpikeRemoval.001.Level2.Signal.NoiseThresholdLeftRightModifier").DoubleValue;
            int ChecksAround = Options.GetOption("SpikeRemoval.001.Level2.Signal.WidthOfSignalToCheckNoiseAroundSpike").IntegerValue;
            double ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X2").DoubleValue;
            double ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level2.Signal.SpikeFactorCoeff_X1").DoubleValue;

            // Same Level 2 parameter set and GasBlank override as the single-point routine.
            if (IsBackgroundPeriod)
            {
                error_min = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.MinSystemError").DoubleValue;
                cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X0").DoubleValue;
                ci_spike_2 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeHeightThreshold").DoubleValue;
                noise2 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorModifier").DoubleValue;
                slp = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SignalSlopeSpikeFactorModifier").DoubleValue;
                noise = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.NoiseThresholdLeftRightModifier").DoubleValue;
                ChecksAround = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.WidthOfSignalToCheckNoiseAroundSpike").IntegerValue;
                ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X2").DoubleValue;
                ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level2.GasBlank.SpikeFactorCoeff_X1").DoubleValue;
            }

            // These counters are local and are not returned.
            int NumValidSpikesFound = 0;
            int NumPotentialSpikesFound = 0;
            bool ValidSpike;

            //Check each data point to see if it's a spike
            for (int Index = 0; Index < ListAfterSingles.MassData.Count - 1; Index += 1)
            {
                // The loop stops at Count − 2, so Index + 1 always exists. Each step examines one
                // candidate pair, with a new debug row per pair when D is on.
                ValidSpike = false;

                //Predefine debugging data row
                SpikeDebugRow dbg = null;
                if (D)
                {
                    //Create a row in the debugging data
                    dbg = new SpikeDebugRow(ListAfterSingles.MassData[Index]);
                    DebuggingData.Add(dbg);
                }

                //Current values
                double BeforeSpike = 0;
                // Values come from the smoothed clone, which is not zero-fixed, so counts of 0 can
                // appear here.
                double FirstSpikePart = 0;
                double SecondSpikePart = 0;
                double AfterSpike = 0;
                //Populate values of the data range we need from the list
                if ((Index - 1 >= 0) && (Index - 1 < ListAfterSingles.Count))
                {
                    // BeforeSpike stays 0 at Index 0, because there is no earlier point.
                    BeforeSpike = ListAfterSingles.MassData[Index - 1].Counts.Number;
                }
                if ((Index >= 0) && (Index < ListAfterSingles.Count))
                {
                    FirstSpikePart = ListAfterSingles.MassData[Index].Counts.Number;
                }
                if ((Index + 1 >= 0) && (Index + 1 < ListAfterSingles.Count))
                {
                    SecondSpikePart = ListAfterSingles.MassData[Index + 1].Counts.Number;
                }
                if ((Index + 2 >= 0) && (Index + 2 < ListAfterSingles.Count))
                {
                    // At Index = Count − 2 there is no point after the pair, so AfterSpike stays 0
                    // and the pair is judged against one real edge only.
                    AfterSpike = ListAfterSingles.MassData[Index + 2].Counts.Number;
                }

                //For a spike to be valid, it must satisfy:
                //Before does not equal part 1 of spike.
                //After does not equal part 2 of spike.
                //Whichever part of spike is biggest, is biggest of the four values.
                //Whichever outside edge is smallest, is smallest of the four values.
                //The smaller spike part must be larger than the larger outside edge.
                if ((BeforeSpike != FirstSpikePart) && (AfterSpike != SecondSpikePart))
                {
                    // Example: Before 100, First 400, Second 350, After 110 passes. The maximum is
                    // a spike part, the minimum is an edge, and the smaller part (350) exceeds the
                    // larger edge (110).
                    if ((new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Max() == FirstSpikePart | (new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Max() == SecondSpikePart)
                    {
                        if ((new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Min() == BeforeSpike | (new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Min() == AfterSpike)
                        {
                            if ((new List<double> { SecondSpikePart, FirstSpikePart }).Min() > (new List<double> { BeforeSpike, AfterSpike }).Max())
                            {
                                // EdgeMax is the larger edge, floored at 1, so the ratio and the
                                // error are finite even when both edges are 0.
                                var EdgeMax = Math.Max(1.0, (new List<double> { BeforeSpike, AfterSpike }).Max());
                                // The weaker spike part decides the ratio. In the example, 350 /
                                // 110 ≈ 3.18.
                                var CurrentSpike = (new List<double> { SecondSpikePart, FirstSpikePart }).Min() / EdgeMax;
                                // Equals 1/√EdgeMax, so about 0.0953 for an edge of 110, before
                                // the error_min floor.
                                double error = Math.Sqrt(EdgeMax) / EdgeMax;

                                if (error < (error_min / 100))
                                    error = (error_min / 100);

                                //
                                //Spike factor
                                //
                                double ci_spike = ci_spike_x2 * Math.Pow(error, 2) + ci_spike_x1 * error + cigreaterthanci_spike;

                                if (D) { dbg.SpikeFactor = ci_spike; dbg.Current_Spike = CurrentSpike; dbg.Current_Error = error; }
                                // The spike factor uses the same quadratic as the single-point
                                // pass, but evaluated at the edge error.
                                if (CurrentSpike > ci_spike)
                                {
                                    if (D) { dbg.Progress = SpikeDebugProgress.CurrentSpike_gt_SpikeFactor; }

                                    ValidSpike = true;
                                    NumPotentialSpikesFound += 1;

                                    // Below-height pairs go through the wider checks. Taller pairs
                                    // are accepted without them.
                                    if (CurrentSpike < (ci_spike_2 * ci_spike))
                                    {
                                        if (D) { dbg.Progress = SpikeDebugProgress.Current_Spike_lt_SpikeFactor_x_Threshold; }

                                        //Blank Min/Max on first and last data point (more reliable that way)
                                        if (IsBackgroundPeriod == false)
                                        {
                                            //Account for first and last data point in Level 2
                                            //Account for the second to last because this double spike detection algorithm checks beyond the end of the list,
                                            //   so a fake spike is created at the end when it detects the second part of the 'spike'
                                            if ((Index == 0) || (Index == ListAfterSingles.MassData.Count - 2)) { continue; }
                                        }

                                        // AllBefore gathers points left of BeforeSpike, and
                                        // AllAfter gathers points right of AfterSpike, up to
                                        // ChecksAround on each side.
                                        List<double> AllBefore = new List<double>();
                                        List<double> AllAfter = new List<double>();
                                        for (int j = 1; j <= ChecksAround; j++)
                                        {
                                            //
                                            //Checking left side
                                            //
                                            var NextOverIndex = Index - 1 - j;
                                            // Indexes outside the clone are skipped, so near the
                                            // ends only the existing side is scanned.
                                            if ((NextOverIndex >= 0) && (NextOverIndex < ListAfterSingles.Count))
                                            {
                                                AllBefore.Add(ListAfterSingles.MassData[NextOverIndex].Counts.Number);
                                                var NextOverSpike = ListAfterSingles.MassData[NextOverIndex].Counts.Number;
                                                // The left tests use FirstSpikePart, the part next
                                                // to that side, and the slope test uses BeforeSpike
                                                // against the first wider point.
                                                if ((FirstSpikePart / NextOverSpike) < (noise2 * ci_spike) | ((j == 1) && ((BeforeSpike / NextOverSpike) > (slp * ci_spike))))
                                                {
                                                    //
                                                    //Reject as spike, since this point has values around it (before the spike) that may be other spikes (not analyte related)
                                                    //
                                                    ValidSpike = false;
                                                    if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseLeft; }
                                                }
                                            }

                                            //
                                            //Check right side
                                            //
                                            var indexToAdd = Index + 2 + j;
                                            // The right scan starts at Index + 3, skipping both
                                            // spike parts and AfterSpike.
                                            if ((indexToAdd >= 0) && (indexToAdd < ListAfterSingles.Count))
                                            {
                                                AllAfter.Add(ListAfterSingles.MassData[indexToAdd].Counts.Number);
                                                var dp_plus_variable = ListAfterSingles.MassData[indexToAdd].Counts.Number;
                                                // The right tests use SecondSpikePart, and the slope
                                                // test uses AfterSpike. A failure here leaves the
                                                // loop at once.
                                                if ((SecondSpikePart / dp_plus_variable) < (noise2 * ci_spike) | ((j == 1) && ((AfterSpike / dp_plus_variable) > (slp * ci_spike))))
                                                {
                                                    //
                                                    //Reject as spike, since this point has values around it (after the spike) that may be other spikes (not analyte related)
                                                    //
                                                    ValidSpike = false;
                                                    if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseRight; }
                                                    //break the for loop
                                                    break;
                                                }
                                            }

                                            // after we ve given both sides a once over for this index of j...
                                            // If the Spike is still 'True'...
                                            if (!ValidSpike)
                                            {
                                                //break the for loop since we have already ruled out the possibility of this being a spike
                                                break;
                                            }
                                        }

                                        //
                                        //Noise in area around spike, make sure the +/- AREA is within noise value    
                                        //
                                        if (IsBackgroundPeriod == false & ValidSpike == true)
                                        {
                                            if (AllBefore.Count > 0)
                                            {
                                                //
                                                //Left Side
                                                //
                                                double NoiseLeft = Math.Sqrt((AllBefore.Min() + AllBefore.Max()) / 2.0) / ((AllBefore.Min() + AllBefore.Max()) / 2.0);

                                                if (NoiseLeft < (error_min / 100)) { NoiseLeft = (error_min / 100); }

                                                // The same spread test as the single-point routines,
                                                // scaled by CurrentSpike / ci_spike of the pair.
                                                if ((AllBefore.Max() - AllBefore.Min()) / 2.0 / AllBefore.Min() > NoiseLeft * noise * (CurrentSpike / ci_spike))
                                                {
                                                    ValidSpike = false;
                                                    if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseLeft_NoiseCheck; }
                                                }

                                                //If Debugging, push some data points to the debugging container
                                                if (D)
                                                {
                                                    dbg.Left_Max = AllBefore.Max();
                                                    dbg.Left_Min = AllBefore.Min();
                                                    dbg.NoiseLeft = NoiseLeft;
                                                }
                                            }

                                            if (AllAfter.Count > 0)
                                            {
                                                //
                                                //Right Side
                                                //   
                                                double NoiseRight = Math.Sqrt((AllAfter.Min() + AllAfter.Max()) / 2.0) / ((AllAfter.Min() + AllAfter.Max()) / 2.0);

                                                if (NoiseRight < (error_min / 100)) { NoiseRight = (error_min / 100); }

                                                if ((AllAfter.Max() - AllAfter.Min()) / 2.0 / AllAfter.Min() > NoiseRight * noise * (CurrentSpike / ci_spike))
                                                {
                                                    ValidSpike = false;
                                                    if (D) { dbg.Progress = SpikeDebugProgress.FAIL_NoiseRight_NoiseCheck; }
                                                }

                                                //If debugging, push some data points to the debugging container
                                                if (D)
                                                {
                                                    dbg.Right_Max = AllAfter.Max();
                                                    dbg.Right_Min = AllAfter.Min();
                                                    dbg.NoiseRight = NoiseRight;
                                                }
                                            }
                                        }
                                    }

                                    //
                                    //if weve made it this far, its a valid spike.
                                    //
                                    if (ValidSpike)
                                    {
                                        // A pair is recorded as one Spike holding two points.
                                        NumValidSpikesFound += 1;
                                        if (D) { dbg.IsSpike = true; dbg.Progress = SpikeDebugProgress.ValidSpike; }

                                        //Add this index to our spike list
                                        Spike SingleSpike = new Spike();
                                        SingleSpike.Element = SourceData.Element.Clone();
                                        SingleSpike.DetectionMethod = ThisVersion;
                                        SingleSpike.SourceDetectionTimespan = SourceData.TimeSpan.Clone();
                                        SingleSpike.OriginalSpikeData = new DataList(SingleSpike.Element);
                                        // Points are taken from the caller's SourceData at the
                                        // same indexes, not from the smoothed clone, so the stored
                                        // originals carry the unsmoothed counts. RemoveSpike later
                                        // looks for neighbours one sweep before the first point
                                        // and one after the second.
                                        SingleSpike.OriginalSpikeData.Add(SourceData.MassData[Index].Clone());
                                        SingleSpike.OriginalSpikeData.Add(SourceData.MassData[Index + 1].Clone()); //The second part of the double spike
                                        AllSpikes.Add(SingleSpike);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Single spikes found on the clone come first, followed by pairs in index order.
            return AllSpikes;
        }

        /// <summary>
        /// Level 3 single-point detection. It uses only the candidate test: strictly above both
        /// neighbours, with currentspike above the error-based spike factor. There is no height
        /// threshold and no wider neighbour or noise check, so it flags every point that passes
        /// that test.
        /// </summary>
        public static List<Spike> DetectSpikes_Level3_v1(LADRlib.Data.DataList SourceData, ModularOptions Options, bool IsBackgroundPeriod, bool D, out List<SpikeDebugRow> DebuggingData)
        {
            SpikeDetectionMethod ThisVersion = SpikeDetectionMethod.Version1_Level3;
            DebuggingData = new List<SpikeDebugRow>();
            List<Spike> Spikes = new List<Spike>();
            // Same size guard as the other single-point routines.
            if (SourceData.Count <= 3) { return Spikes; }
            bool ValidSpike;
            int NumPotentialSpikesFound, NumValidSpikesFound;

            //Get parameters from the SpikeRemovalData, which is in Modular Options
            double error_min = Options.GetOption("SpikeRemoval.001.Level3.Signal.MinSignalError").DoubleValue;
            double cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X0").DoubleValue;
            double ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X2").DoubleValue;
            double ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X1").DoubleValue;
            // Only four parameters apply at Level 3, and all four are swapped for GasBlank values
            // in background periods.
            if (IsBackgroundPeriod)
            {
                error_min = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.MinSystemError").DoubleValue;
                cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X0").DoubleValue;
                ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X2").DoubleValue;
                ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X1").DoubleValue;
            }

            NumValidSpikesFound = 0;
            NumPotentialSpikesFound = 0;
            
            // Create a secondary list in case we need to change zero values to 1 (negatives should not exist in data list connected with this object)                       
            DataList FixedZeroes = new DataList(SourceData.Element);
            // The same zero-to-one substitution, so the median used as a denominator is never 0.
            foreach (DataPoint ZeroPoint in SourceData.MassData)
            {
                if (ZeroPoint.Counts.Number < 1)
                {
                    DataPoint FixedPoint = ZeroPoint.Clone();
                    FixedPoint.Counts = new Value(1);
                    FixedZeroes.Add(FixedPoint);
                }
                else
                {
                    FixedZeroes.Add(ZeroPoint);
                }
            }

            //Check each data point to see if it's a spike
            for (int i = 0; i < FixedZeroes.MassData.Count; i++)
            {
                //Read the DataPoint from the List
                var thisTimePoint = FixedZeroes.MassData[i].TimePoint;
                // Reset per index, as in the other levels.
                ValidSpike = false;

                //Predefine debugging data row
                SpikeDebugRow dbg = null;
                if (D)
                {
                    //Create a row in the debugging data
                    dbg = new SpikeDebugRow(FixedZeroes.MassData[i]);
                    DebuggingData.Add(dbg);
                }

                //Current values
                double Before = 0;
                double Current = 0;
                double After = 0;
                //Populate values of the data range we need from the list
                if ((i - 1 >= 0) && (i - 1 < FixedZeroes.Count))
                {
                    Before = FixedZeroes.MassData[i - 1].Counts.Number;                    
                }
                if ((i >= 0) && (i < FixedZeroes.Count))
                {
                    Current = FixedZeroes.MassData[i].Counts.Number;
                }
                if ((i + 1 >= 0) && (i + 1 < FixedZeroes.Count))
                {
                    After = FixedZeroes.MassData[i + 1].Counts.Number;                    
                }

                //The tested data point must differ from the points on either side of it and be the largest of the three.
                if ((Current != Before) && (Current != After) && (new List<double> { Before, Current, After }).Max() == Current)
                {
                    //
                    //Median
                    //
                    double Median = ValueStats.Median(new List<double> { Before, Current, After });
                    // Current over the larger direct neighbour, as in Level 1.
                    var currentspike = Current / Median;
                    double error = Math.Sqrt(Median) / Median;
                    if (error < (error_min / 100))
                        error = error_min / 100;

                    //
                    //Spike factor
                    //
                    double ci_spike = ci_spike_x2 * Math.Pow(error, 2) + ci_spike_x1 * error + cigreaterthanci_spike;

                    if (D) { dbg.SpikeFactor = ci_spike; dbg.Current_Spike = currentspike; dbg.Current_Error = error; }

                    //Is Spike?
                    if (currentspike > ci_spike)
                    {
                        // Passing the spike-factor test alone makes the point a spike.
                        if (D) { dbg.Progress = SpikeDebugProgress.CurrentSpike_gt_SpikeFactor; }

                        ValidSpike = true;
                        NumPotentialSpikesFound += 1;
                    }

                    //
                    //if weve made it this far, its a valid spike.
                    //
                    if (ValidSpike == true)
                    {                        
                        // ValidSpike can only be true here if the test above passed, so every
                        // candidate that exceeds the factor is recorded.
                        NumValidSpikesFound += 1;
                        if (D) { dbg.IsSpike = true; dbg.Progress = SpikeDebugProgress.ValidSpike; }

                        //
                        //Add this index to our spike list
                        //
                        Spike SingleSpike = new Spike();
                        SingleSpike.Element = SourceData.Element.Clone();
                        SingleSpike.DetectionMethod = ThisVersion;
                        SingleSpike.SourceDetectionTimespan = SourceData.TimeSpan.Clone();
                        SingleSpike.OriginalSpikeData = new DataList(SingleSpike.Element);
                        // The record holds a clone of the unmodified SourceData point, as in Level
                        // 1 and Level 2.
                        SingleSpike.OriginalSpikeData.Add(SourceData.MassData[i].Clone());
                        Spikes.Add(SingleSpike);
                    }
                }
            }

            // Single-point spikes in index order.
            return Spikes;
        }

        /// <summary>
        /// Level 3 version of the two-point pass. It follows the same order as the Level 2 Doubles
        /// routine: detect and smooth singles on a clone, then test adjacent pairs on the clone.
        /// Pairs that meet the shape rules are accepted as soon as their ratio exceeds the spike
        /// factor, with no height threshold or neighbour checks.
        /// </summary>
        public static List<Spike> DetectSpikes_Level3_v1_Doubles(LADRlib.Data.DataList SourceData, ModularOptions Options, bool IsBackgroundPeriod, bool D, out List<SpikeDebugRow> DebuggingData)
        {            
            //Method Info
            SpikeDetectionMethod ThisVersion = SpikeDetectionMethod.Version1_Level3; 

            //Do detection of single spikes
            DataList ListAfterSingles = SourceData.Clone();
            // The Level 3 single pass runs on the clone, so its spikes refer to clone points and
            // time span.
            var AllSpikes = DetectSpikes_Level3_v1(SourceData: ListAfterSingles, Options: Options, IsBackgroundPeriod: IsBackgroundPeriod, D: D, DebuggingData: out DebuggingData);

            //Remove all single spikes from the list (so doubles will be caught)
            foreach (Spike sp in AllSpikes)
            {
                // The singles are smoothed on the clone before pairs are sought, so a flagged
                // single does not distort the shape test of a neighbouring pair.
                RemoveSpike(sp, ListAfterSingles);
            }

            // Debug rows from the single pass are dropped. Four points or fewer return only the
            // singles.
            DebuggingData = new List<SpikeDebugRow>();
            if (SourceData.Count <= 4) { return AllSpikes; }

            //Get parameters from the SpikeRemovalData, which is in Modular Options            
            double error_min = Options.GetOption("SpikeRemoval.001.Level3.Signal.MinSignalError").DoubleValue;
            double cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X0").DoubleValue;
            double ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X2").DoubleValue;
            double ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level3.Signal.SpikeFactorCoeff_X1").DoubleValue;

            if (IsBackgroundPeriod)
            {
                error_min = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.MinSystemError").DoubleValue;
                cigreaterthanci_spike = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X0").DoubleValue;                
                ci_spike_x2 = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X2").DoubleValue;
                ci_spike_x1 = Options.GetOption("SpikeRemoval.001.Level3.GasBlank.SpikeFactorCoeff_X1").DoubleValue;
            }
            
            int NumValidSpikesFound = 0;
            int NumPotentialSpikesFound = 0;
            bool ValidSpike;

            //Check each data point to see if it's a spike
            for (int Index = 0; Index < ListAfterSingles.MassData.Count - 1; Index += 1)
            {
                // The loop runs to Count − 2, as in the Level 2 pair pass. Pairs at either end are
                // judged against a 0 edge, and Level 3 does not skip them.
                ValidSpike = false;

                //Predefine debugging data row
                SpikeDebugRow dbg = null;
                if (D)
                {
                    //Create a row in the debugging data
                    dbg = new SpikeDebugRow(ListAfterSingles.MassData[Index]);
                    DebuggingData.Add(dbg);
                }

                //Current values
                double BeforeSpike = 0;
                double FirstSpikePart = 0;
                double SecondSpikePart = 0;
                double AfterSpike = 0;
                //Populate values of the data range we need from the list
                if ((Index - 1 >= 0) && (Index - 1 < ListAfterSingles.Count))
                {
                    BeforeSpike = ListAfterSingles.MassData[Index - 1].Counts.Number;
                }
                if ((Index >= 0) && (Index < ListAfterSingles.Count))
                {
                    FirstSpikePart = ListAfterSingles.MassData[Index].Counts.Number;
                }
                if ((Index + 1 >= 0) && (Index + 1 < ListAfterSingles.Count))
                {
                    SecondSpikePart = ListAfterSingles.MassData[Index + 1].Counts.Number;
                }
                if ((Index + 2 >= 0) && (Index + 2 < ListAfterSingles.Count))
                {
                    AfterSpike = ListAfterSingles.MassData[Index + 2].Counts.Number;
                }

                //For a spike to be valid, it must satisfy:
                //Before does not equal part 1 of spike.
                //After does not equal part 2 of spike.
                //Whichever part of spike is biggest, is biggest of the four values.
                //Whichever outside edge is smallest, is smallest of the four values.
                //The smaller spike part must be larger than the larger outside edge.
                if ((BeforeSpike != FirstSpikePart) && (AfterSpike != SecondSpikePart))
                {
                    if ((new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Max() == FirstSpikePart | (new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Max() == SecondSpikePart)
                    {
                        if ((new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Min() == BeforeSpike | (new List<double> { BeforeSpike, FirstSpikePart, SecondSpikePart, AfterSpike }).Min() == AfterSpike)
                        {
                            if ((new List<double> { SecondSpikePart, FirstSpikePart }).Min() > (new List<double> { BeforeSpike, AfterSpike }).Max())
                            {
                                // The edge is floored at 1, as in the Level 2 pair pass, keeping
                                // the ratio and the error finite.
                                var EdgeMax = Math.Max(1.0, (new List<double> { BeforeSpike, AfterSpike }).Max());
                                var CurrentSpike = (new List<double> { SecondSpikePart, FirstSpikePart }).Min() / EdgeMax;
                                double error = Math.Sqrt(EdgeMax) / EdgeMax;

                                if (error < (error_min / 100))
                                    error = (error_min / 100);

                                //
                                //Spike factor
                                //
                                double ci_spike = ci_spike_x2 * Math.Pow(error, 2) + ci_spike_x1 * error + cigreaterthanci_spike;

                                if (D) { dbg.SpikeFactor = ci_spike; dbg.Current_Spike = CurrentSpike; dbg.Current_Error = error; }
                                // The ratio test is the only acceptance condition at this level.
                                if (CurrentSpike > ci_spike)
                                {
                                    if (D) { dbg.Progress = SpikeDebugProgress.CurrentSpike_gt_SpikeFactor; }

                                    ValidSpike = true;
                                    NumPotentialSpikesFound += 1;
                                }

                                //
                                //if weve made it this far, its a valid spike.
                                //
                                if (ValidSpike)
                                {
                                    // Every pair that passes the ratio test is recorded.
                                    NumValidSpikesFound += 1;
                                    if (D) { dbg.IsSpike = true; dbg.Progress = SpikeDebugProgress.ValidSpike; }

                                    //Add this index to our spike list
                                    Spike SingleSpike = new Spike();
                                    SingleSpike.Element = SourceData.Element.Clone();
                                    SingleSpike.DetectionMethod = ThisVersion;
                                    SingleSpike.SourceDetectionTimespan = SourceData.TimeSpan.Clone();
                                    SingleSpike.OriginalSpikeData = new DataList(SingleSpike.Element);
                                    // Both originals come from the caller's SourceData at the same
                                    // indexes, as in the Level 2 pair pass.
                                    SingleSpike.OriginalSpikeData.Add(SourceData.MassData[Index].Clone());
                                    SingleSpike.OriginalSpikeData.Add(SourceData.MassData[Index + 1].Clone()); //The second part of the double spike
                                    AllSpikes.Add(SingleSpike);
                                }
                            }
                        }
                    }
                }
            }
                        
            // Singles first, then pairs, all tagged Version1_Level3.
            return AllSpikes;
        }        

        /// <summary>
        /// Reads the spike-removal mode and level options of a project, separately for signal and
        /// background (GasBlank) periods. Each query reads the option again, so changes to the
        /// options take effect on the next call.
        /// </summary>
        public static class OptionHelper
        {
            /// <summary>
            /// True only for the Disabled mode, which also covers any unrecognised mode string.
            /// </summary>
            public static bool SignalsDisabled(Project WorkingProject)
            {
                return GetSignalMode(WorkingProject) == ProcessingEnabledMode.Disabled;
            }
            public static bool SignalsManual(Project WorkingProject)
            {
                return GetSignalMode(WorkingProject) == ProcessingEnabledMode.Manual;
            }
            /// <summary>
            /// Both automatic modes count as automatic.
            /// </summary>
            public static bool SignalsAuto(Project WorkingProject)
            {
                return GetSignalMode(WorkingProject) == ProcessingEnabledMode.AutoForced | GetSignalMode(WorkingProject) == ProcessingEnabledMode.AutoWithUndo;
            }
            /// <summary>
            /// Undo is allowed in Manual and AutoWithUndo, but not in AutoForced or Disabled.
            /// </summary>
            public static bool SignalsCanUndo(Project WorkingProject)
            {
                return GetSignalMode(WorkingProject) == ProcessingEnabledMode.Manual | GetSignalMode(WorkingProject) == ProcessingEnabledMode.AutoWithUndo;
            }

            /// <summary>
            /// These background queries mirror the signal ones but read the GasBlank mode option.
            /// </summary>
            public static bool BackgroundsDisabled(Project WorkingProject)
            {
                return GetBackgroundMode(WorkingProject) == ProcessingEnabledMode.Disabled;
            }
            public static bool BackgroundsManual(Project WorkingProject)
            {
                return GetBackgroundMode(WorkingProject) == ProcessingEnabledMode.Manual;
            }
            /// <summary>
            /// True for AutoForced or AutoWithUndo on the background option.
            /// </summary>
            public static bool BackgroundsAuto(Project WorkingProject)
            {
                return GetBackgroundMode(WorkingProject) == ProcessingEnabledMode.AutoForced | GetBackgroundMode(WorkingProject) == ProcessingEnabledMode.AutoWithUndo;
            }
            /// <summary>
            /// Background undo follows the same rule as signal undo.
            /// </summary>
            public static bool BackgroundsCanUndo(Project WorkingProject)
            {
                return GetBackgroundMode(WorkingProject) == ProcessingEnabledMode.Manual | GetBackgroundMode(WorkingProject) == ProcessingEnabledMode.AutoWithUndo;
            }


            /// <summary>
            /// Matching is exact and case-sensitive. Any other string, including null, maps to
            /// Disabled.
            /// </summary>
            private static ProcessingEnabledMode StringToMode(string ModeSetting)
            {
                switch (ModeSetting)
                {
                    case "Disabled": return ProcessingEnabledMode.Disabled;                        
                    case "Manual": return ProcessingEnabledMode.Manual;
                    case "AutoWithUndo": return ProcessingEnabledMode.AutoWithUndo;
                    case "AutoForced": return ProcessingEnabledMode.AutoForced;
                    default: return ProcessingEnabledMode.Disabled;
                }
            }

            /// <summary>
            /// Signal-period mode, read from the Signal EnabledMode option.
            /// </summary>
            public static ProcessingEnabledMode GetSignalMode(Project WorkingProject)
            {                
                return StringToMode(WorkingProject.Options.GetOption("SpikeRemoval.001.Signal.EnabledMode").StringValue);
            }

            public static ProcessingEnabledMode GetBackgroundMode(Project WorkingProject)
            {
                return StringToMode(WorkingProject.Options.GetOption("SpikeRemoval.001.GasBlank.EnabledMode").StringValue);
            }

            /// <summary>
            /// Signal-period level, read as a string and mapped by StringToLevel.
            /// </summary>
            public static SpikeRemovalLevel GetProcessingLevelSignals(Project WorkingProject)
            {                
                return StringToLevel(WorkingProject.Options.GetOption("SpikeRemoval.001.Signal.ProcessingLevel").StringValue);
            }

            public static SpikeRemovalLevel GetProcessingLevelBackgrounds(Project WorkingProject)
            {
                return StringToLevel(WorkingProject.Options.GetOption("SpikeRemoval.001.GasBlank.ProcessingLevel").StringValue);
            }


            /// <summary>
            /// Only the exact strings Level1, Level2 and Level3 are recognised.
            /// </summary>
            private static SpikeRemovalLevel StringToLevel(string LevelSetting)
            {
                switch (LevelSetting)
                {
                    case "Level1": return SpikeRemovalLevel.Level1_InstrumentSpikesOnly;                        
                    case "Level2": return SpikeRemovalLevel.Level2_ImproveNoisySignal_ValidSpikesOnly;
                    case "Level3": return SpikeRemovalLevel.Level3_ImproveNoisySignal_AllSpikes;
                    // Any other value, including null, falls back to Level 1.
                    default: return SpikeRemovalLevel.Level1_InstrumentSpikesOnly;
                }
            }
        }
        
    }
}
