/*
 * Narrows one starting time period to the sub-intervals where the signal stays flat.
 * RunFlatSignal_Stage1_Step1 collects the major-element masses, requires them all to share one
 * internal standard (IS), and drops the IS from that list. It then builds a FlatSignalTempData
 * holding unsmoothed and smoothed IS counts and mass/IS ratios, replaces points at or below the
 * detection limit with NaN, and fits a downhole dropoff correction to the smoothed IS. The
 * interval list starts as the whole period and passes through each mass in turn, and then
 * optionally through the raw IS. Each pass replaces every interval with the flat pieces FindFlats
 * returns and adds child nodes under the one shared decision tree root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LADRlib.Chem;
using LADRlib.Analysis;
using LADRlib.MathLib;
using LADRlib.Background;
using LADRlib.Data;
using LADRlib.Processing.CleanUp;

namespace LADRlib.Processing.FlatSignal
{
    public static class FlatSignal_Stage1_Step1
    {
        public static bool RunFlatSignal_Stage1_Step1(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, out List<TimePeriod> SelectedIntervals, out FlatSignalDecisionNode DecisionTree, out string ErrorMessage)
        {
            // The detection-limit multiplier that every detection-limit call below uses.
            double DLMsigma = WorkingProject.Options.GetOption("Quant.DetectionLimitMultiplier").DoubleValue;

            // All three outputs are set before the first early return, so a caller gets an empty
            // list, an empty message and an empty tree, never null, even on failure.
            SelectedIntervals = new List<TimePeriod>();
            ErrorMessage = "";
            DecisionTree = new FlatSignalDecisionNode();

            // An empty major-element list stops here with the "at least 1 mass" message before
            // index 0 is read.
            List<Isotope> MasssToScan = FlatSignalHelpers.GetMajorElementMasses(WorkingProject, aQS);
            if(MasssToScan.Count < 1)
            {
                ErrorMessage = "Unable to process Flat Signal. At least 1 major element mass, not including the IS, is required.";
                return false;
            }
            // The IS comes from the first mass only, and the loop below rejects the setup if any
            // other mass reports a different one.
            Isotope IS = aQS.GetInternalStandard(MasssToScan[0]);
            if(IS == null)
            {
                ErrorMessage = "Unable to identify IS for mass " + MasssToScan[0].ToString();
                return false;
            }

            //Validate the ISs for all the masses to scan
            foreach(Isotope aIso in MasssToScan)
            {
                if (IS.Equals(aQS.GetInternalStandard(aIso)) == false)
                {
                    ErrorMessage = "The IS assigned to each of the major element masses must be the same.";
                    return false;
                }
            }

            //Remove the IS from the Mass list since we do not want to calculate ratios with it
            for(int i = MasssToScan.Count-1; i >= 0; --i)
            {
                // The loop walks backwards so RemoveAt never shifts an index that has not been
                // visited yet, and every copy of the IS is removed.
                if(MasssToScan[i].Equals(IS) == true)
                {
                    MasssToScan.RemoveAt(i);
                }
            }

            //If no masses to scan then return 
            if(MasssToScan.Count < 1)
            {
                // The list can empty out here when the IS was the only major element mass it held.
                ErrorMessage = "Unable to process Flat Signal. At least 1 major element mass, not including the IS, is required.";
                return false;
            }

            //Get cleanup settings
            CleanUpRawSignalOptions RawOptions = WorkingProject.GetDefaultRawDataCleanUpOptions(RawDataCleanUpVersion.v0, aQS);
            // Version v0 gives the plain cleanup and v2 the smoothing cleanup. The v2 options are
            // only used when the smoothing style is "CleanUp".
            CleanUpRawSignalOptions SmoothRawOptions = WorkingProject.GetDefaultRawDataCleanUpOptions(RawDataCleanUpVersion.v2, aQS);

            // The ratio options follow the same pattern: v0, v0 and no ratio cleanup for the plain
            // ratios, and v2 at all three levels for the smoothed ratios.
            CleanUpRatioOptions NormCleanUpOptions = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v0, RawDataCleanUpVersion.v0, RatioCleanUpVersion.None, aQS);
            CleanUpRatioOptions SmoothNormCleanUpOptions = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v2, RawDataCleanUpVersion.v2, RatioCleanUpVersion.v2, aQS);


            //Create our working dataset
            FlatSignalTempData WorkingData = new FlatSignalTempData();
            //Raw data stuff
            WorkingData.ISData = WorkingProject.ProjectData.GetMassDataList(IS, aTP.StartTime, aTP.EndTime).Clone();
            // This cleaned IS list is the unsmoothed signal that the masking, the dropoff fit and
            // the raw IS pass all read.
            WorkingProject.CleanUpRawData(WorkingData.ISData, RawOptions);
            // With the "CleanUp" style, the smoothed IS is a second clone of the already cleaned
            // data, run through the v2 smoothing options.
            if(aQS.QuantOptions.GetOption("FlatSignal.002.SmoothingStyle").StringValue == "CleanUp")
            {
                WorkingData.SmoothedISData = WorkingData.ISData.Clone();
                WorkingProject.CleanUpRawData(WorkingData.SmoothedISData, SmoothRawOptions);
            }

            //Normalized Data Stuff            
            foreach(Isotope aIso in MasssToScan)
            {
                // Each mass is keyed in the dictionary and is taken against the same IS over the
                // whole period, using the trace-element data view.
                WorkingData.RatioData[aIso] = WorkingProject.GetNormDataList(aIso, IS, aTP, NormCleanUpOptions, null, null, aQS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis));
                if (aQS.QuantOptions.GetOption("FlatSignal.002.SmoothingStyle").StringValue == "CleanUp")
                {
                    WorkingData.SmoothedRatioData[aIso] = WorkingProject.GetNormDataList(aIso, IS, aTP, SmoothNormCleanUpOptions, null, null, aQS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis));
                }
            }



            //Raw Signal Time Smoothing
            if (aQS.QuantOptions.GetOption("FlatSignal.002.SmoothingStyle").StringValue == "TimeBasedMedian")
            {
                //Create median filtered signal and ratio data
                double MedianTime = aQS.QuantOptions.GetOption("FlatSignal.002.SmoothingTimeConstant").DoubleValue;
                //Make sure that the time period length is long enough
                if (aTP.TotalTimeSpan < MedianTime)
                {
                    // The median window cannot be longer than the data. For example, a time
                    // constant of 5 over a 3 s period fails with "Original time period must be
                    // longer than 5.0s".
                    ErrorMessage = "Original time period must be longer than " + MedianTime.ToString("F1") + "s";
                    return false;
                }

                // SmoothData is given the window length, and the validity check below runs after
                // it.
                WorkingData.SmoothData(MedianTime);
            }


            // The loops below index ISData and SmoothedISData with the same i and read
            // SmoothedRatioData for every mass, so the working data must pass IsValid first.
            if (WorkingData.IsValid() == false)
            {
                ErrorMessage = "Invalid data structure produced for Flat Signal routine.";
                return false;
            }

            //Remove the detection limit stuff
            BackgroundObject ISBackground = WorkingProject.GetFirstValidBackground(IS, aTP);

            // For each IS point, the signal above the background fit is compared with the
            // detection limit at that time. For example, 1200 CPS over a background of 1000 with a
            // limit of 300 leaves 200, which is at most 300, so Counts becomes NaN. When no limit
            // can be computed, the point is kept.
            for (int i =0; i < WorkingData.SmoothedISData.Count;i++)
            {
                DataPoint SmoothPoint = WorkingData.SmoothedISData.MassData[i];
                DataPoint NonSmoothPoint = WorkingData.ISData.MassData[i];
                double CPSDetectionLimit;
                // The limit is taken at the smoothed point's time, but each point's background is
                // evaluated at its own time.
                if (WorkingProject.GetDetectionLimitCPS(1, DLMsigma, IS,ISBackground, SmoothPoint.TimePoint,out CPSDetectionLimit) == true)
                {
                    // The smoothed and unsmoothed points at the same index are judged separately
                    // against that one limit, so either one can be masked without the other.
                    if(SmoothPoint.GetCPSdbl() - ISBackground.GetEquationInCPS().Compute(SmoothPoint.TimePoint) <= CPSDetectionLimit)
                    {
                        SmoothPoint.Counts = new Value(double.NaN);
                    }
                    if (NonSmoothPoint.GetCPSdbl() - ISBackground.GetEquationInCPS().Compute(NonSmoothPoint.TimePoint) <= CPSDetectionLimit)
                    {
                        NonSmoothPoint.Counts = new Value(double.NaN);
                    }
                }
            }


            //Remove the detection limit stuff
            foreach (Isotope aIso in MasssToScan)
            {
                // The numerator (TermA) limit uses this mass's own first valid background, while
                // the denominator (TermB) limit below uses the IS background.
                BackgroundObject aBackground = WorkingProject.GetFirstValidBackground(aIso, aTP);

                for (int i = 0; i < WorkingData.RatioData[aIso].Count; i++)
                {
                    // This loop screens the unsmoothed ratio list, even though the variable is
                    // named SmoothRatioPoint.
                    NormDataPoint SmoothRatioPoint = WorkingData.RatioData[aIso][i];

                    double CPSTermADetLimit;
                    if (WorkingProject.GetDetectionLimitCPS(1, DLMsigma, aIso, aBackground, SmoothRatioPoint.TimePoint, out CPSTermADetLimit) == true)
                    {
                        // If the mass term is at or below the mass's detection limit, the ratio is
                        // unusable, so it is set to NaN on a copy.
                        if( SmoothRatioPoint.TermA.GetFullTerm() <= CPSTermADetLimit)
                        {
                            //Clone the point so we donlt clobber the origional point
                            SmoothRatioPoint = SmoothRatioPoint.Clone();
                            // The clone has to be written back into the list, or the NaN set just
                            // below would land on a point that nothing reads.
                            WorkingData.RatioData[aIso][i] = SmoothRatioPoint;

                            //Now clobber the ratio
                            SmoothRatioPoint.RatioCPS = double.NaN;
                        }
                    }



                    double CPSTermBDetLimit;
                    // The IS term is only checked when the ratio is still a number, so a point
                    // already masked by its mass term is not cloned a second time.
                    if (double.IsNaN(SmoothRatioPoint.RatioCPS) == false && WorkingProject.GetDetectionLimitCPS(1, DLMsigma, IS, ISBackground, SmoothRatioPoint.TimePoint, out CPSTermBDetLimit) == true)
                    {
                        if( SmoothRatioPoint.TermB.GetFullTerm() <= CPSTermBDetLimit)
                        {
                            //Clone the point so we dont clobber the origional point
                            SmoothRatioPoint = SmoothRatioPoint.Clone();
                            WorkingData.RatioData[aIso][i] = SmoothRatioPoint;

                            //Now clobber the ratio
                            SmoothRatioPoint.RatioCPS = double.NaN;
                        }
                    }

                }

                
                // The same two-term screening is applied to the smoothed ratios, using the same
                // backgrounds and limits.
                for (int i = 0; i < WorkingData.SmoothedRatioData[aIso].Count; i++)
                {
                    NormDataPoint SmoothRatioPoint = WorkingData.SmoothedRatioData[aIso][i];

                    double CPSTermADetLimit;
                    if (WorkingProject.GetDetectionLimitCPS(1, DLMsigma, aIso, aBackground, SmoothRatioPoint.TimePoint, out CPSTermADetLimit) == true)
                    {
                        if( SmoothRatioPoint.TermA.GetFullTerm() <= CPSTermADetLimit)
                        {
                            //Clone the point so we donlt clobber the origional point
                            SmoothRatioPoint = SmoothRatioPoint.Clone();
                            WorkingData.SmoothedRatioData[aIso][i] = SmoothRatioPoint;

                            //Now clobber the ratio
                            SmoothRatioPoint.RatioCPS = double.NaN;
                        }
                    }



                    double CPSTermBDetLimit;
                    if (double.IsNaN(SmoothRatioPoint.RatioCPS) == false && WorkingProject.GetDetectionLimitCPS(1, DLMsigma, IS, ISBackground, SmoothRatioPoint.TimePoint, out CPSTermBDetLimit) == true)
                    {
                        if( SmoothRatioPoint.TermB.GetFullTerm() <= CPSTermBDetLimit)
                        {
                            //Clone the point so we dont clobber the origional point
                            SmoothRatioPoint = SmoothRatioPoint.Clone();
                            WorkingData.SmoothedRatioData[aIso][i] = SmoothRatioPoint;

                            //Now clobber the ratio
                            SmoothRatioPoint.RatioCPS = double.NaN;
                        }
                    }

                }
                
            }
            

            //Clean up et al to remove downhole stuff
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();          
            // Only smoothed IS points whose Counts are valid feed the dropoff fit.
            for(int i = 0; i < WorkingData.SmoothedISData.Count; i++)
            {
                if(WorkingData.SmoothedISData.MassData[i].Counts.IsValid() == true)
                {
                    xValues.Add(WorkingData.SmoothedISData.MassData[i].TimePoint);
                    yValues.Add(WorkingData.SmoothedISData.MassData[i].GetCPSdbl());
                }
            }
            // The correction is stored on the working data, and only the raw IS pass reads it to
            // remove the dropoff.
            WorkingData.DownholeDropoffCorrection = FlatSignalProcessing.GenerateSignalDropoffCorrection(xValues, yValues);

            // The passes start from the whole period as their only interval.
            SelectedIntervals = new List<TimePeriod>() { aTP };

            foreach(Isotope aIso in MasssToScan)
            {
                // SelectedIntervals goes in as the input list and also comes back as the out
                // value. The callee iterates the list it was handed while building a fresh one, so
                // each mass further narrows what the previous mass kept. Every pass hangs its
                // nodes on the same root.
                if (ProcessFlatSignal_Stage1_Step1(DecisionTree, WorkingData, aQS, aIso, IS, SelectedIntervals, out SelectedIntervals, out ErrorMessage) == false)
                {
                    return false;
                }
                // Once no interval survives, the call succeeds with an empty list, and the later
                // masses and the IS pass are skipped.
                if(SelectedIntervals.Count <= 0)
                {
                    return true;
                }
            }

            if (aQS.QuantOptions.GetOption("FlatSignal.002.AssessInternalStandardSignal").BooleanValue == true)
            {
                // Passing null as the IS selects the raw-signal branch, which assesses the IS's
                // own counts instead of a ratio.
                if(ProcessFlatSignal_Stage1_Step1(DecisionTree,WorkingData,aQS, IS, null, SelectedIntervals, out SelectedIntervals, out ErrorMessage) == false)
                {
                    return false;
                }
                if(SelectedIntervals.Count <= 0)
                {
                    return true;
                }
            }

            //Remove any 0 time intervals
            for(int i = SelectedIntervals.Count - 1; i >=0; --i)
            {
                // Zero-length intervals are removed, walking backwards so the removals do not
                // shift indices still to be checked.
                if(SelectedIntervals[i].TotalTimeSpan == 0d)
                {
                    SelectedIntervals.RemoveAt(i);
                }
            }

            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Runs one pass for a single mass. Each current interval gets its own child node under
        /// DecisionNode, and all flat pieces found in any interval are gathered into one new list.
        /// </summary>
        private static bool ProcessFlatSignal_Stage1_Step1(FlatSignalDecisionNode DecisionNode, FlatSignalTempData WorkingData, QuantSetup aQS, Isotope aMass, Isotope IS, List<TimePeriod> WorkingTPs, out List<TimePeriod> SelectedIntervals, out string ErrorMessage)
        {
            SelectedIntervals = new List<TimePeriod>();

            foreach(TimePeriod TP in WorkingTPs)
            {
                // The child is attached before it is processed, so an interval rejected for being
                // too short or too sparse still shows in the tree with its decision.
                FlatSignalDecisionNode SubNode = new FlatSignalDecisionNode();
                SubNode.Parent = DecisionNode;
                DecisionNode.Children.Add(SubNode);

                List<TimePeriod> NewTPs;
                if (ProcessFlatSignal_Stage1_Step1_v2(SubNode, WorkingData, aQS, aMass, IS, TP, out NewTPs, out ErrorMessage) == false)
                {
                    // A failure abandons the remaining intervals, and the partly built list goes
                    // back with the error message.
                    return false;
                }

                // An interval that yields no flat pieces simply adds nothing.
                if (NewTPs.Count > 0)
                {
                    SelectedIntervals.AddRange(NewTPs);
                }
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Finds the flat sub-intervals of one interval for one mass. When IS is null, aMass is the
        /// IS and its raw counts are assessed. Otherwise the aMass/IS ratios are assessed. Both
        /// branches build parallel lists of time, value, smoothed value and two uncertainty series
        /// for FindFlats.
        /// </summary>
        private static bool ProcessFlatSignal_Stage1_Step1_v2(FlatSignalDecisionNode DecisionNode, FlatSignalTempData WorkingData, QuantSetup aQS, Isotope aMass, Isotope IS, TimePeriod WorkingTP, out List<TimePeriod> SelectedIntervals, out string ErrorMessage)
        {
            // The debug lists are only filled, and the CSV only written, when this flag is true.
            bool SaveOutDebugFile = false;
            List<double> debug_xValues = new List<double>();
            List<double> debug_yValuesSmooth = new List<double>();
            List<double> debug_yValues = new List<double>();
            List<double> debug_uncertSmooth = new List<double>();
            List<double> debug_uncert = new List<double>();
            List<double> debug_downholeValues = new List<double>();
            List<double> debug_downholeFixedValues = new List<double>();
            List<double> debug_downholeFixedError = new List<double>();


            double MinIntervalTime = aQS.QuantOptions.GetOption("FlatSignal.002.MinimumIntervalTime").DoubleValue;
            int MinIntervalDataPoints = aQS.QuantOptions.GetOption("FlatSignal.002.MinimumIntervalDataPoints").IntegerValue;

            double ISPermittedNoise = aQS.QuantOptions.GetOption("FlatSignal.002.InternalStandardPermittedNoiseMultiplier").DoubleValue;
            double RatioPermittedNoise = aQS.QuantOptions.GetOption("FlatSignal.002.MassRatioPermittedNoiseMultiplier").DoubleValue;
            double CombinationSEMThreshold = aQS.QuantOptions.GetOption("FlatSignal.002.CombiningIntervalDifferenceThreshold").DoubleValue;

            double DefaultMinError = aQS.QuantOptions.GetOption("FlatSignal.001.MinSignalError").DoubleValue;

            // The node records its input interval and target mass before any early return, so
            // rejected nodes still carry them.
            DecisionNode.OriginalTimePeriod = WorkingTP.Clone();
            DecisionNode.TargetMass = aMass;
            //Test to see if this time period length is validible

            SelectedIntervals = new List<TimePeriod>();
            // A period that is too short is not an error: the call returns true with an empty list
            // and the reason stored on the node. For example, a 1.5 s period against a 2 s minimum
            // is rejected here.
            if (WorkingTP.TotalTimeSpan < MinIntervalTime)
            {
                DecisionNode.Decision = FlatSignalDecision.StartingTimeperiodTooShort;
                ErrorMessage = "";
                return true;
            }
            if(IS == null)
            {
                DecisionNode.AssessmentType = FlatSignalAssessmentType.Raw_InternalStandard;

                List<double> xValues = new List<double>();
                List<double> yValues = new List<double>();
                List<double> yValuesSmoothed = new List<double>();
                List<double> uncertySignalSmoothed = new List<double>();
                List<double> uncertyUnsmoothed = new List<double>();
                // ISData and SmoothedISData are read at the same index. Points are chosen by
                // whether the unsmoothed point's time lies in the interval.
                for (int i = 0; i < WorkingData.ISData.Count; i++)
                {
                    if (WorkingTP.Contains(WorkingData.ISData.MassData[i].TimePoint) == true)
                    {
                        xValues.Add(WorkingData.ISData.MassData[i].TimePoint);
                        yValues.Add(WorkingData.ISData.MassData[i].GetCPSdbl());
                        yValuesSmoothed.Add(WorkingData.SmoothedISData.MassData[i].GetCPSdbl());

                        // The unsmoothed point's count-rate error, raised to at least
                        // DefaultMinError, is what goes into uncertySignalSmoothed.
                        double SmoothSignalError = WorkingData.ISData.MassData[i].GetCountRateError();
                        if(SmoothSignalError < DefaultMinError)
                        {
                            SmoothSignalError = DefaultMinError;
                        }

                        uncertySignalSmoothed.Add(SmoothSignalError);


                        // The /100 and *100 cancel, so this is the floored error scaled by raw
                        // over smoothed counts. For example, an error of 2 with raw 1100 and
                        // smoothed 1000 gives 2.2.
                        double RegSignalError = SmoothSignalError / 100d * WorkingData.ISData.MassData[i].GetCPSdbl() / WorkingData.SmoothedISData.MassData[i].GetCPSdbl() * 100;
                        uncertyUnsmoothed.Add(RegSignalError);



                        if (SaveOutDebugFile == true)
                        {
                            debug_xValues.Add(WorkingData.ISData.MassData[i].TimePoint);
                            debug_yValuesSmooth.Add(WorkingData.SmoothedISData.MassData[i].GetCPSdbl());
                            debug_yValues.Add(0d);
                            debug_uncertSmooth.Add(WorkingData.SmoothedISData.MassData[i].GetCountRateError());
                            debug_uncert.Add(SmoothSignalError);
                        }
                    }
                }

                // The minimum point count is checked after filtering to the interval. Too few
                // points is again a recorded decision, not an error.
                if (xValues.Count < MinIntervalDataPoints)
                {
                    DecisionNode.Decision = FlatSignalDecision.StartingTimeperiodNotEnoughDataPoints;
                    ErrorMessage = "";
                    return true;
                }


                // Raw values are paired with the floored errors, and smoothed values with the
                // scaled errors. Each call gets the first time point of its whole series as the
                // reference for the dropoff correction.
                FlatSignalProcessing.RemoveSignalDropoff(xValues, yValues, uncertySignalSmoothed, WorkingData.DownholeDropoffCorrection, WorkingData.ISData.MassData[0].TimePoint,DefaultMinError);
                FlatSignalProcessing.RemoveSignalDropoff(xValues, yValuesSmoothed, uncertyUnsmoothed, WorkingData.DownholeDropoffCorrection, WorkingData.SmoothedISData.MassData[0].TimePoint, DefaultMinError);

                if (SaveOutDebugFile == true)
                {
                    for (int i = 0; i < xValues.Count; i++)
                    {
                        //Compute the change in drop-off correction
                        double DownholeDrop = 0;
                        // With no dropoff correction, the debug output shows a drop of 0.
                        if (WorkingData.DownholeDropoffCorrection != null)
                        {
                            DownholeDrop = WorkingData.DownholeDropoffCorrection.Compute(xValues[i]).Number;                          
                        }

                        debug_downholeValues.Add(DownholeDrop);
                        debug_downholeFixedValues.Add(yValuesSmoothed[i]);
                        debug_downholeFixedError.Add(uncertyUnsmoothed[i]);
                    }
                }

                // IsIS is set only in this branch, and the ratio branch leaves it at its default.
                FindFlatsSettings FFsettings = new FindFlatsSettings();
                FFsettings.IsIS = true;
                FFsettings.MinTimeperiodDataPoints = MinIntervalDataPoints;
                FFsettings.MinTimeperiodDuration = MinIntervalTime;
                FFsettings.PermittedNoiseMultiplier = ISPermittedNoise;
                FFsettings.CombinationSEMThreshold = CombinationSEMThreshold;
                // The returned pieces become this interval's result, and FindFlats records its
                // reasoning on DecisionNode.
                SelectedIntervals = FlatSignalProcessing.FindFlats(DecisionNode, xValues, yValues, yValuesSmoothed, uncertySignalSmoothed, uncertyUnsmoothed, WorkingTP, FFsettings, SaveOutDebugFile);

                if (SaveOutDebugFile == true)
                {
                    String SavePath = System.IO.Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "Stg1Stp1_" + aMass.ToString() + ".csv");
                    StringBuilder OutString = new StringBuilder();

                    // The columns follow the order in which the debug lists are appended below,
                    // and the "Counts" column always holds 0.
                    OutString.AppendLine("Time,CPS,Counts,CountsErr,CountsFilteredErr,Fit,Corrected,CorrectedErr");
                    for (int i = 0; i < debug_xValues.Count; ++i)
                    {
                        OutString.Append(debug_xValues[i]);
                        OutString.Append(",");
                        OutString.Append(debug_yValuesSmooth[i]);
                        OutString.Append(",");
                        OutString.Append(debug_yValues[i]);
                        OutString.Append(",");
                        OutString.Append(debug_uncertSmooth[i]);
                        OutString.Append(",");
                        OutString.Append(debug_uncert[i]);
                        OutString.Append(",");
                        OutString.Append(debug_downholeValues[i]);
                        OutString.Append(",");
                        OutString.Append(debug_downholeFixedValues[i]);
                        OutString.Append(",");
                        OutString.Append(debug_downholeFixedError[i]);
                        OutString.Append(Environment.NewLine);
                    }

                    System.IO.File.WriteAllText(SavePath + ".csv", OutString.ToString());
                }

            }
            else
            {
                // In the ratio branch, RatioData and SmoothedRatioData for aMass are read at the
                // same index, and points are chosen by the unsmoothed point's time.
                DecisionNode.AssessmentType = FlatSignalAssessmentType.Ratio_Mass;
                List<double> xValues = new List<double>();
                List<double> yValues = new List<double>();
                List<double> yValuesSmooth = new List<double>();
                List<double> uncertySmooth = new List<double>();
                List<double> uncertyUnsmooth = new List<double>();

                for (int i = 0; i < WorkingData.RatioData[aMass].Count; i++)
                {
                    if (WorkingTP.Contains(WorkingData.RatioData[aMass][i].TimePoint) == true)
                    {
                        xValues.Add(WorkingData.RatioData[aMass][i].TimePoint);
                        yValues.Add(WorkingData.RatioData[aMass][i].RatioCPS);
                        yValuesSmooth.Add(WorkingData.SmoothedRatioData[aMass][i].RatioCPS);
                        uncertySmooth.Add(WorkingData.RatioData[aMass][i].GetTheoreticalUncertainty(DefaultMinError));
                        // This is the same scaling as in the IS branch, applied to ratios. For
                        // example, an uncertainty of 3 with ratio 0.52 and smoothed ratio 0.5
                        // gives 3.12.
                        double NewRatioSmoothedErr = WorkingData.RatioData[aMass][i].GetTheoreticalUncertainty(DefaultMinError) / 100d * WorkingData.RatioData[aMass][i].RatioCPS / WorkingData.SmoothedRatioData[aMass][i].RatioCPS * 100d;
                        uncertyUnsmooth.Add(NewRatioSmoothedErr); 
                    }
                }

                // The minimum point count is checked after filtering to the interval, just as in
                // the IS branch.
                if (xValues.Count < MinIntervalDataPoints)
                {
                    DecisionNode.Decision = FlatSignalDecision.StartingTimeperiodNotEnoughDataPoints;
                    ErrorMessage = "";
                    return true;
                }

                // The ratio branch uses the mass-ratio noise multiplier instead of the IS one.
                FindFlatsSettings FFsettings = new FindFlatsSettings();
                FFsettings.MinTimeperiodDataPoints = MinIntervalDataPoints;
                FFsettings.MinTimeperiodDuration = MinIntervalTime;
                FFsettings.PermittedNoiseMultiplier = RatioPermittedNoise;
                FFsettings.CombinationSEMThreshold = CombinationSEMThreshold;
                SelectedIntervals = FlatSignalProcessing.FindFlats(DecisionNode, xValues, yValues, yValuesSmooth, uncertySmooth, uncertyUnsmooth, WorkingTP, FFsettings, SaveOutDebugFile);
            }

            ErrorMessage = "";
            return true;
        }

    }
}
