/*
 * Searches, per mass, for the minimum signal error floor that makes a time period's count-rate
 * distribution look most like a single Gaussian. The list overload runs the single-period overload
 * for each period, and that overload ranks masses by mean CPS over the period and calls
 * FindMinSignalErrorForMass on each in turn. FindMinSignalErrorForMass scores a baseline floor of
 * zero, then floors stepping up by 0.1 toward 15, using ComputeMinSignalErrorDifference. That
 * method raises each point's error to the floor, removes a linear trend, builds a PDF, strips
 * Gaussian peaks from it and measures how far the tallest peak sits from a Gaussian built from the
 * same values. Debug files go into the folder created at the start of each single-period run.
 */
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.MathLib.PDF;
using LADRlib.Processing.CleanUp;
using LADRlib.Data;
using System.Collections.Generic;
using System;
using System.Text;
using System.IO;

namespace LADRlib.Processing.FlatSignal
{
    public static class FlatSignal_MinSignalError
    {
        //MinSignalError optimizer
        public static List<double> RunFlatSignal_MinSignalError(Project WorkingProject, QuantSetup aQS, List<TimePeriod> TPs, bool DumpDebug)
        {
            // Results from every period are appended back to back, with no marker of which period
            // or mass produced each value.
            List<double> Outputs = new List<double>();

            foreach(TimePeriod TP in TPs)
            {
                List<double> Subvalue = RunFlatSignal_MinSignalError(WorkingProject, aQS, TP, DumpDebug);
                Outputs.AddRange(Subvalue);
            }

            return Outputs;
        }

        /// <summary>
        /// Returns one chosen floor per mass, in descending mean-CPS order, ending early at the
        /// first mass for which no floor helps.
        /// </summary>
        public static List<double> RunFlatSignal_MinSignalError(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, bool DumpDebug)
        {
            // A fresh debug folder is made on every call, whether or not DumpDebug is set, so all
            // per-mass files for this period share it.
            LADRlibSystem.GenerateNewDebugOutputPath();

            List<double> Outputs = new List<double>();

            //Sort masses by mass abundance, highest abundance should go first, lowest should go last as they may be sketchy
            List<Tuple<double, Isotope>> SortedMasses = new List<Tuple<double, Isotope>>();
            foreach (Isotope aIso in WorkingProject.ProjectData.ListOfMasses)
            {
                // The ranking key is the mean count rate of the mass within aTP, taken from its
                // stats.
                Tuple<double, Isotope> CountsAndIsotope = new Tuple<double, Isotope>(WorkingProject.ProjectData.GetMassDataList(aIso).GetStats(aTP).Stats_CPS.Mean, aIso);
                SortedMasses.Add(CountsAndIsotope);
            }
            // Comparing b to a sorts descending, so the most abundant mass is scored first.
            SortedMasses.Sort(delegate (Tuple<double, Isotope> a, Tuple<double, Isotope> b) { return b.Item1.CompareTo(a.Item1); });

            foreach (Tuple<double, Isotope> aIsoAndCounts in SortedMasses)
            {
                Isotope aIso = aIsoAndCounts.Item2;
                double Output = FindMinSignalErrorForMass(WorkingProject, aQS, aTP, aIso, DumpDebug);
                // NaN stops the loop, so later, lower-abundance masses get no entry and the output
                // can be shorter than the mass list.
                if (double.IsNaN(Output))
                    break;
                Outputs.Add(Output);
            }
            return Outputs;
        }

        //Stepwise search to determine the lowest minSignalError that minimizes PDF signal for a mass throughout a timePeriod
        //Returns double.NaN if no good min signal error could be found
        public static double FindMinSignalErrorForMass(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, Isotope aMass, bool DumpDebug)
        {
            // Search range and step for the floor; with a step of 0.1 the loop tries up to about
            // 150 floors unless it stops early.
            double MinMinimumPermittedSignalError = 0;
            double MaxMinimumPermittedSignalError = 15;
            double StepValue = 0.1;

            double SignalErrorZero;
            {
                // Baseline score with no floor; later steps are judged against it, and with a
                // floor of zero the callee never returns NaN for lack of raised errors.
                SignalErrorZero = ComputeMinSignalErrorDifference(WorkingProject, aQS, aTP, aMass, 0, DumpDebug);
            }

            double CurD = SignalErrorZero;
            double CurMinMinimumPermittedSignalError = 0;
            for (double i = MinMinimumPermittedSignalError + StepValue; i <= MaxMinimumPermittedSignalError; i += StepValue)
            {
                if (i <= 0)
                    continue;

                double PermittedSignalError = ComputeMinSignalErrorDifference(WorkingProject, aQS, aTP, aMass, i, DumpDebug);

                // NaN means the floor raised no point's error, so the step scores the same as the
                // baseline.
                if (double.IsNaN(PermittedSignalError))
                    PermittedSignalError = SignalErrorZero;

                // Stops once a score exceeds the best so far by half; e.g. with a best of 2.0, a
                // step scoring 3.1 ends the search.
                if (PermittedSignalError > CurD * 1.5)//Unlikely to find a better result after this point cheaply
                    break;

                // The strict comparison keeps the smaller floor on ties.
                if (PermittedSignalError < CurD)
                {
                    CurD = PermittedSignalError;
                    CurMinMinimumPermittedSignalError = i;
                }
                      
                // Each step appends a row of period, mass, floor and score to minsignalerror.csv.
                if (DumpDebug)
                {
                    StringBuilder SB = new StringBuilder();
                    SB.Append(aTP.ToString());
                    SB.Append(",");
                    SB.Append(aMass);
                    SB.Append(",");
                    SB.Append(i);
                    SB.Append(",");
                    SB.Append(PermittedSignalError);
                    SB.Append(Environment.NewLine);
                    File.AppendAllText(Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "minsignalerror.csv"), SB.ToString());
                }
                
            }
            // The best floor must cut the baseline score by more than 10 percent: with a baseline
            // of 10, a best of 9.2 yields NaN while 8.5 keeps its floor.
            if (CurD > (SignalErrorZero * 0.90))
            {
                CurMinMinimumPermittedSignalError = double.NaN;
            }

            // The closing row flags the chosen floor, possibly NaN, together with its best score.
            if (DumpDebug)
            {
                StringBuilder SB = new StringBuilder();
                SB.Append(aTP.ToString());
                SB.Append(",");
                SB.Append(aMass);
                SB.Append(",");
                SB.Append(CurMinMinimumPermittedSignalError);
                SB.Append(",");
                SB.Append(CurD);
                SB.Append(",");
                SB.Append("<<<CHOSEN VALUE");
                SB.Append(Environment.NewLine);
                File.AppendAllText(Path.Combine(LADRlibSystem.CurrentDebugOutputPath, "minsignalerror.csv"), SB.ToString());
            }

            // If the baseline is exactly zero no step can beat it, the 10 percent test does not
            // trigger, and 0 comes back rather than NaN.
            return CurMinMinimumPermittedSignalError;
        }

        //Finds how much current PDF representation of signal differs from its distance from a gaussian PDF
        //Use this to choose level of error that minimizes the distance between representations.
        //Overfit  : error too low, data appears broken up into fine signal shifts
        //Underfit : error too high, data appears washed out, but maybe a good immediate answer
        //Good Fit : error level appropriate, curve close to gaussian, auto-split region combined, 
        public static double ComputeMinSignalErrorDifference(Project WorkingProject, QuantSetup aQS, TimePeriod aTP, Isotope aMass, double MinSignalNoise, bool DumpDebug)
        {
            int PDFType = 0;
            bool UseLinearFitRemoval = false;

            // Adds the floor to itself in quadrature, giving MinSignalNoise times the square root
            // of two; a floor of 1.0 gives about 1.414.
            double MinSignalNoiseLevel = Math.Sqrt((Math.Pow(MinSignalNoise, 2) + Math.Pow(MinSignalNoise, 2)));

            List<double> TimePoints = new List<double>();
            List<double> Counts = new List<double>();
            List<double> CountsErr = new List<double>();
            List<double> CountsErrModified = new List<double>();
            List<double> Fit = new List<double>();
            List<double> FitCurve = new List<double>();
            List<double> Corrected = new List<double>();
            List<double> CorrectedErr = new List<double>();
            List<double> SignalTime = new List<double>();
            List<double> SignalCounts = new List<double>();
            List<double> SignalErr = new List<double>();

            // Set when the floor raises at least one point's error; a positive floor that raises
            // none makes the method return NaN.
            bool ContainsTraceOfLowNoise = false;

            //Compute using ratio data
            if (PDFType != 0)
            {
                //If it's the IS, don't do the ratio process
                Isotope IS = aQS.GetInternalStandard(aMass);
                if (aMass == IS)
                    return 0;

                CleanUpRatioOptions CleanUpOptions = WorkingProject.GetDefaultNormDataCleanUpOptions(RawDataCleanUpVersion.v0, RawDataCleanUpVersion.v0, RatioCleanUpVersion.None, aQS);
                List<NormDataPoint> ListOfData = WorkingProject.GetNormDataList(aMass, IS, aTP, CleanUpOptions, null, null, aQS.GetDataViewKey(QuantificationPurpose.TraceElementAnalysis));
                foreach (NormDataPoint ndp in ListOfData)
                {
                    if (DumpDebug)
                    {
                        TimePoints.Add(ndp.TimePoint);
                        Counts.Add(ndp.RatioCPS);
                        Fit.Add(0);
                        CountsErr.Add(ndp.GetTheoreticalUncertainty(0));
                    }

                    double TempCounts = ndp.RatioCPS;

                    if (ndp.IsValid())
                    {
                        SignalTime.Add(ndp.TimePoint);
                        SignalCounts.Add(TempCounts);
                        double TempError = ndp.GetTheoreticalUncertainty(0);
                        if (TempError < MinSignalNoiseLevel)
                        {
                            TempError = MinSignalNoiseLevel;
                            ContainsTraceOfLowNoise = true;
                        }
                        if (DumpDebug)
                            CountsErrModified.Add(TempError);
                        SignalErr.Add(TempError);
                    }
                }

                if (!ContainsTraceOfLowNoise & MinSignalNoise > 0)
                    return double.NaN;
            }
            //Default, use mass data
            else
            {
                // Raw mass data between the period's start and end times; every point is used,
                // with no validity filter.
                DataList ListOfData = WorkingProject.ProjectData.GetMassDataList(aMass, aTP.StartTime, aTP.EndTime);
                for (int i = 0; i < ListOfData.MassData.Count; i++)
                {
                    DataPoint dp = ListOfData.MassData[i];
                    if (DumpDebug)
                    {
                        TimePoints.Add(dp.TimePoint);
                        Counts.Add(dp.GetCPSdbl());
                        // The debug Fit column holds the point's raw count number.
                        Fit.Add(dp.Counts.Number);
                        CountsErr.Add(dp.GetCountRateError());
                    }

                    SignalTime.Add(dp.TimePoint);
                    SignalCounts.Add(dp.GetCPSdbl());
                    double TempError = dp.GetCountRateError();
                    // Any count-rate error below the floor is raised to it before the errors feed
                    // the PDF.
                    if (TempError < MinSignalNoise)
                    {
                        TempError = MinSignalNoise;
                        ContainsTraceOfLowNoise = true;
                    }
                    if (DumpDebug)
                        CountsErrModified.Add(TempError);
                    SignalErr.Add(TempError);
                }

                // Both sides of & are evaluated; a positive floor that raised no error leaves here
                // before the empty check.
                if (!ContainsTraceOfLowNoise & MinSignalNoise > 0)
                    return double.NaN;

                // For an empty window the baseline is MaxValue, every positive floor returns NaN
                // and reuses that baseline, and the final 10 percent test then yields NaN for the
                // mass.
                if (SignalTime.Count == 0)
                    return double.MaxValue;

                //This fit should be reasonable due to it generally operating on flat region (signals windowed)
                LinearFitEquation LFE = FlatSignalProcessing.GenerateSignalDropoffCorrection(SignalTime, SignalCounts);
                
                // Removes the linear trend over the window so the remaining drop does not spread
                // the distribution. This assumes the window is mostly flat.
                FlatSignalProcessing.RemoveSignalDropoff(SignalTime, SignalCounts, SignalErr, LFE, SignalTime[0], MinSignalNoise);            
            }
          
            // Builds the PDF from the detrended count rates and their floored errors.
            PDF CPSDistribution = MathLib.PDF.Processing.ComputePDF(SignalCounts.ToArray(), SignalErr.ToArray(), 0);

            //Repeatedly strip Gaussians off the PDF
            //with N stdevs
            int NumStdDevsDivergence = 1;
            // Peak stripping at one standard deviation returns the Gaussians found; an empty
            // result scores MaxValue just below.
            List<GaussianFitEquation> GaussianFits = MathLib.PDF.Processing.PeakStripPDF(CPSDistribution, NumStdDevsDivergence, DumpDebug);

            if (GaussianFits.Count == 0)
                return double.MaxValue;

            //Get the tallest gaussian fit
            GaussianFitEquation TallestGaussian = GaussianFit.GetTallest(GaussianFits);

            //Simulate ideal Gaussian distribution with same mean and stddev
            GaussianFitEquation SimulatedGaussian = new GaussianFitEquation(SignalCounts);

            //What is the average absolute difference between the ideal model measured and the simulated gaussian?
            double Divergence = 0;

            if (UseLinearFitRemoval)
                Divergence = Math.Abs(TallestGaussian.a - SimulatedGaussian.a);
            else
            {
                // Sums, over every PDF bin, the absolute gap between the tallest stripped Gaussian
                // and the reference Gaussian evaluated at that bin's CPS value; lower means closer
                // to a single Gaussian.
                for (int i = 0; i < CPSDistribution.N; i++)
                {
                    double CPS = CPSDistribution.MapIndexToValue(i);
                    double ModelValue = TallestGaussian.Compute(CPS);
                    double SimulatedValue = SimulatedGaussian.Compute(CPS);

                    // A non-finite value adds MaxValue/(N*10) per bin, so even if all N bins fail
                    // the total stays at MaxValue/10 instead of overflowing; with N = 100 each bin
                    // adds MaxValue/1000.
                    if (double.IsNaN(ModelValue) | double.IsInfinity(ModelValue) | double.IsNaN(SimulatedValue) | double.IsInfinity(SimulatedValue))
                        Divergence += double.MaxValue / (CPSDistribution.N * 10);
                    else
                        Divergence += Math.Abs(ModelValue - SimulatedValue);
                }
            }

            //Write debug plots.
            if (DumpDebug)
            {
                // File names carry the mass, the floor padded to five characters and the score, so
                // each floor of a mass gets its own PNG and CSV; a floor of 0.5 becomes 00.50.
                string FolderPath = Path.Combine(LADRlibSystem.CurrentDebugOutputPath, aMass.ToString() + "_" + MinSignalNoise.ToString("F2").PadLeft(5, '0') + "_" + Divergence.ToString());
                MathLib.PDF.Processing.RenderPDF(SignalCounts.ToArray(), CPSDistribution, GaussianFits, null, FolderPath + ".png");

                StringBuilder SB = new StringBuilder();
                SB.AppendLine("Time,CPS,Counts,CountsErr,CountsFilteredErr,Fit,Corrected,CorrectedErr");
                // One row per raw point; the four guarded cells are left blank where their lists
                // stop short of that index.
                for (int i = 0; i < TimePoints.Count; i++)
                {
                    SB.Append(TimePoints[i]);
                    SB.Append(",");
                    SB.Append(Counts[i]);
                    SB.Append(",");
                    SB.Append(Fit[i]);
                    SB.Append(",");
                    SB.Append(CountsErr[i]);
                    SB.Append(",");
                    SB.Append(i < CountsErrModified.Count ? CountsErrModified[i].ToString() : "");
                    SB.Append(",");
                    SB.Append(i < FitCurve.Count ? FitCurve[i].ToString() : "");
                    SB.Append(",");
                    SB.Append(i < Corrected.Count ? Corrected[i].ToString() : "");
                    SB.Append(",");
                    SB.Append(i < CorrectedErr.Count ? CorrectedErr[i].ToString() : "");
                    SB.Append(Environment.NewLine);
                }
                File.WriteAllText(FolderPath + ".csv", SB.ToString());
            }

            // Lower divergence means the floored data sits closer to one Gaussian; the caller
            // keeps the floor giving the smallest value.
            return Divergence;           
        }

        
    }

}
