/*
 * Fits a gas blank (background) model for each isotope and uses those models elsewhere in the
 * project. For each background object, GenerateBackgroundEquations reads the isotope's readings
 * inside the object's integration periods and fits a CPS equation through them. When asked, it
 * also stores a constant percentage uncertainty and a piecewise count of readings.
 * GetBackgroundValue and GetFastNormData evaluate the fit. GetDetectionLimitCPS combines the fit,
 * the uncertainty and the count equations, which are only set by a pass with uncertainty enabled.
 * GetNormDataStats builds and caches ratio statistics, and the CAL_ methods edit calibration
 * working periods through the AUTOSYNC methods.
 */
using System;
using System.Collections.Generic;
using LADRlib.Data;
using LADRlib.Calibration;
using LADRlib.Util;
using LADRlib.Chem;
using LADRlib.Background;
using CurveFitStyle = LADRlib.Background.CurveFitStyle;
using LADRlib.MathLib;
using LADRlib.LogBook;
using LADRlib.ActionLog;
using LADRlib.Processing.Overlaps;
using LADRlib.Processing.CleanUp;
using LADRlib.Analysis;
using LADRlib.Processing;
using System.Linq;

using System.Xml.Serialization;

namespace LADRlib
{
    public partial class Project
    {
        /// <summary>
        /// Computes DetLim = multiplier * |sigma% / 100 * background| * sqrt(1/n + 1/N), with every
        /// value evaluated at aTimePoint. For example, with a multiplier of 3, sigma 10 %, a
        /// background of 200 CPS, n = 100 and N = 25: sigma = 20 and sqrt(0.01 + 0.04) ≈ 0.2236, so
        /// DetLimCPS ≈ 13.42. Returns false with DetLimCPS left at 0 when no background is found or
        /// when n or N is not positive.
        /// </summary>
        public bool GetDetectionLimitCPS(int N, double DetLimMultiplier, Isotope aMass, BackgroundObject Mass_Background, double aTimePoint, out double DetLimCPS)
        {
            DetLimCPS = 0;

            //SET DEFAULT DETECTION LIMIT.
            if (DetLimMultiplier == 0)
            {
                // A multiplier of exactly zero means the project default is used; any other value
                // is used as given.
                DetLimMultiplier = Options.GetOption("Quant.DetectionLimitMultiplier").DoubleValue;
            }

            //GETS THE BACKGROUNDS OBJECT.
            if (Mass_Background == null)
            {
                // When no background is passed, the lookup uses a zero-length period at
                // aTimePoint.
                Mass_Background = GetFirstValidBackground(aMass, new TimePeriod(aTimePoint, aTimePoint));
            }

            //CHECKS THAT BACKGROUNDS OBJECT IS LINKED.
            if (Mass_Background == null) { return false; }

            //DETECTION LIMIT COMPUTATION:
            //VARIABLES AND CONSTANTS:
            double Sigma_percentage = Mass_Background.GetUncertainty_pc().Compute(aTimePoint);
            // The count equation returns a double, and the cast truncates it toward zero before
            // the n > 0 check.
            int n = (int)Mass_Background.GetBackgroundNValues().Compute(aTimePoint);
            int N_Value = N;

            if (n > 0 && N_Value > 0)
            {
                double Bb = Mass_Background.GetEquationInCPS().Compute(aTimePoint);
                // Abs keeps sigma non-negative even where the fitted background is negative.
                double Sigma_Bb = Math.Abs((Sigma_percentage / 100) * Bb);

                //DetLimCPS: Detection Limit in Blank Intensity Units (CPS)
                DetLimCPS = DetLimMultiplier * Sigma_Bb * Math.Sqrt((1.0 / n) + (1.0 / N_Value));
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Both overloads hand the lookup to Backgrounds and can return null, so every caller here
        /// checks for null.
        /// </summary>
        public BackgroundObject GetFirstValidBackground(Isotope aMass, TimePeriod TP)
        {
            return Backgrounds.GetApplicableBackground(aMass, TP);
        }         
        public BackgroundObject GetFirstValidBackground(Isotope aMass, double TimePoint)
        {
            return Backgrounds.GetApplicableBackground(aMass, TimePoint);
        }
        
        /// <summary>
        /// Returns 0 when no background applies to the isotope at that time, so nothing is
        /// subtracted downstream.
        /// </summary>
        public double GetBackgroundValue(Isotope aMass, double TimePoint)
        {
            BackgroundObject aBackground = GetFirstValidBackground(aMass, TimePoint);
            if (aBackground == null) { return 0; }
            return GetBackgroundValue(aBackground, aMass, TimePoint);
        }
        
        public double GetBackgroundValue(string BackgroundName, Isotope aMass, double TimePoint)
        {
            BackgroundObject aBackground = this.Backgrounds.GetByName(BackgroundName);
            // Unlike the isotope lookup, an unknown model name throws instead of giving 0.
            if (aBackground == null) { throw new Exception("Unknown gas blank model name."); }
            return GetBackgroundValue(aBackground, aMass, TimePoint);
        }
        
        /// <summary>
        /// Fills the caches lazily on first use, without uncertainty. That pass sets CachesFilled,
        /// so the uncertainty and count equations are not produced here and keep whatever an
        /// earlier pass stored.
        /// </summary>
        public double GetBackgroundValue(BackgroundObject TheBackground, Isotope Mass, double TimePoint)
        {
            if (TheBackground.CachesFilled != true)
            {
                //Useful data not necc. available until Backgrounds are generated...
                this.GenerateBackgroundEquations(TheBackground, false);
            }
            
            return TheBackground.GetEquationInCPS().Compute(TimePoint);
        }

        /// <summary>
        /// Refits every background, either in parallel or in order. Abort is checked before each
        /// item: the loop stops, and in parallel mode each remaining task returns at once.
        /// </summary>
        public void GenerateBackgroundEquations(bool CalcUncertainty)
        {
            //progress tracking
            TaskControl.Message = "computing gas blank model equations";
            // The progress total is the number of backgrounds, and it is advanced once for each
            // background that is processed.
            TaskControl.StartTrackingProgress(this.Backgrounds.BackgroundList.Count);

            if (Parallel.MultiThreadEnabled() == true)
            {
                Parallel.RunTasks(this.Backgrounds.BackgroundList.Count,
                    delegate(int i)
                    {
                        if (TaskControl.Abort == true) { return; }
                        TaskControl.IncrementProgress();
                        this.GenerateBackgroundEquations(this.Backgrounds.BackgroundList[i], CalcUncertainty);
                    }
                );
                
                //extract errors
                ActionLogHelper.FlushThreads(this.ProjectActionLog, true, false);
            }
            else
            {
                for (int i = 0; i < this.Backgrounds.BackgroundList.Count; i++)
                {
                    if (TaskControl.Abort == true) { break; }
                    TaskControl.IncrementProgress();
                    this.GenerateBackgroundEquations(this.Backgrounds.BackgroundList[i], CalcUncertainty);
                }
            }
            //progress tracking
            TaskControl.StopTrackingProgress();
        }

        /// <summary>
        /// Reads the data for each integration period once and builds the fit points (each finite
        /// reading, or one mean per period). It fits the model type requested by CompType and, if
        /// CalcUncertainty is set, derives the uncertainty and the readings-count equation from the
        /// same cached data.
        /// </summary>
        public void GenerateBackgroundEquations(BackgroundObject TheBackground, bool CalcUncertainty)
        {
            CurveFitStyle Curve;
            // Only "Sweeps" and "Means" are accepted; any other option value throws before any
            // data is read.
            switch (this.Options.GetOption("Quant.GasBlankFittingStyle").StringValue)
            {
                case "Sweeps": Curve = CurveFitStyle.Sweeps; break;
                case "Means": Curve = CurveFitStyle.Means; break;
                default: throw new Exception("Invalid value \"" + this.Options.GetOption("Quant.GasBlankFittingStyle").StringValue + "\" for option \"Quant.GasBlankFittingStyle\".");
            }

            List<TimePeriod> TPs = TheBackground.IntegrationPeriods;
            if (TPs.Count <= 0) { throw new Exception("No integration periods for gas blank model: " + TheBackground.UniqueName); }
             
            // The per-period data is cached so that the fitting and uncertainty passes below reuse
            // the same readings without reading them again.
            Dictionary<TimePeriod, List<DataPoint>> BackgroundTPtoData = new Dictionary<TimePeriod, List<DataPoint>>();
            List<double> X = new List<double>();
            List<double> Y = new List<double>();
            int i, j;

            //Retrieve data for integration periods.
            foreach (TimePeriod TP in TPs)
            {
                List<DataPoint> bgData = this.ProjectData.GetMassDataList(TheBackground.Mass).GetData(TP.StartTime, TP.EndTime);
                BackgroundTPtoData[TP] = bgData;

                // A single NaN or infinite reading in any period switches the whole background to
                // Sweeps. The curves are only built after all periods are read, so this switch
                // applies to every period, including those read before it.
                if (Curve == CurveFitStyle.Means)
                {
                    for (j = 0; j < bgData.Count; j++)
                    {
                        double CPSvalue = bgData[j].GetCPSdbl();
                        if (Double.IsNaN(CPSvalue) || Double.IsInfinity(CPSvalue) == true)
                        {
                            Curve = CurveFitStyle.Sweeps;
                            break;
                        }
                    }
                }
            }

            //Generate curves.
            foreach (TimePeriod TP in TPs)
            {
                List<DataPoint> bgData = BackgroundTPtoData[TP];
                // Sweeps: each finite reading becomes one fit point at its own time, and
                // non-finite readings are skipped.
                if (Curve == CurveFitStyle.Sweeps)
                {
                    for (j = 0; j < bgData.Count; j++)
                    {
                        DataPoint TheDP = bgData[j];
                        double YValue = bgData[j].GetCPSdbl();
                        if (Double.IsNaN(YValue) || Double.IsInfinity(YValue))
                        { continue; }
                        X.Add(TheDP.TimePoint);
                        Y.Add(YValue);
                    }
                }
                else if (Curve == CurveFitStyle.Means)
                {
                    // Means: each period adds one fit point, its mean time and mean CPS, so there
                    // are as many points as periods.
                    List<double> TempY = new List<double>(bgData.Count);
                    List<double> TempX = new List<double>(bgData.Count);

                    for (j = 0; j < bgData.Count; j++)
                    {
                        TempY.Add(bgData[j].GetCPSdbl());
                        TempX.Add(bgData[j].TimePoint);
                    }
                    X.Add(ValueStats.Mean(TempX));
                    Y.Add(ValueStats.Mean(TempY));
                    TempY = null;
                    TempX = null;
                }
            }
            double[] xdata = X.ToArray();
            X = null;
            double[] ydata = Y.ToArray();
            Y = null;

            //Gas blank equation is generated...
            Equation CurrentEquation;
            switch (TheBackground.CompType)
            {
                case BackgroundComputationType.Constant:
                     // Every polynomial case picks its order with PolyFit.AutoOrder from the
                     // number of periods and the requested type. Only Exponential is built without
                     // an order.
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Linear: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly2: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly3: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly4: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly5: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly6: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly7: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Poly8: 
                     i = PolyFit.AutoOrder(TPs.Count, TheBackground.CompType);
                     CurrentEquation = new Equation(EquationType.Poly, i, xdata, ydata);
                     break;
                case BackgroundComputationType.Exponential: 
                     // The exponential fit is given no order argument.
                     CurrentEquation = new Equation(EquationType.Exponential, null, xdata, ydata);
                     break;
                default: throw new Exception("Unsupported gas blank model computation type.");
            }

            // Without uncertainty, only the fit is stored; the uncertainty and count equations are
            // left as they were.
            if (CalcUncertainty == false)
            {
                TheBackground.SetEquationInCPS(CurrentEquation);
                TheBackground.CachesFilled = true;
                return;
            }


            //Generate Uncertainties from the generated curve.
            //LOGIC:
            //Each Data Point has a difference, a percentage diff between observed value and
            //curve generated value.
            //The average of this percentage difference is used as the "Uncertainty",
            //It is always a positive number.
            //No sd is measured, as the average shows how much the curve differs
            //from reality.
            
            double Uncertainty = 0;
            // Percentages holds one entry per reading. PercentageStarts and PercentageSweepCounts
            // hold one entry per non-empty period, in integration-period order.
            List<double> Percentages = new List<double>();
            List<double> PercentageStarts = new List<double>();
            List<int> PercentageSweepCounts = new List<int>();
            foreach (TimePeriod TP in TPs)
            {
                List<DataPoint> SortedData = BackgroundTPtoData[TP];
                if (SortedData.Count > 0) { PercentageStarts.Add(TP.StartTime); PercentageSweepCounts.Add(SortedData.Count); }
                foreach (DataPoint DP in SortedData)
                {
                    double generated_value = CurrentEquation.Compute(DP.TimePoint);
                    // Readings where the fit evaluates to exactly zero are left out of the mean.
                    if (generated_value == 0) { continue; } //SKIP SINCE YOU CANNOT DIVIDE BY ZERO.
                    // For example, readings of 110 and 90 against a fitted 100 give 10 % each, so
                    // the uncertainty is 10.
                    Percentages.Add(Math.Abs((((DP).GetCPSdbl() - generated_value) / generated_value) * 100));
                }
            }
            if (Percentages.Count > 0)
            {
                Uncertainty = ValueStats.Mean(Percentages);
            }
            else
            {
                Uncertainty = 0;
            }

            // An order-0 polynomial through the single point (0, Uncertainty), which gives the
            // same percentage at every time.
            Equation CPSUncertainty = new Equation(EquationType.Poly, 0, new double[] { 0 }, new double[] { Uncertainty });
            

            //Generate Background Nums from chosen way (BracketingIntervals,IntervalBehind,AllIntervals).
            if (PercentageStarts.Count <= 0) { PercentageStarts.Add(0); PercentageSweepCounts.Add(0); }
            // When no period had data, the line above adds a start of 0 with a count of 0. Every
            // collation then yields n = 0, and the detection limit returns false.
            Equation Background_N_Equation = null;

            // Chooses how many readings (n) apply at a given time: bracketing pairs, the latest
            // period alone, or the total of all periods.
            string CollationChoice = this.Options.GetOption("Quant.GasBlankNumReadingsCollation").StringValue;
            switch (CollationChoice)
            {
                case "BracketingIntervals":

                    // The arrays are one longer than the number of periods. Take periods starting
                    // at 10, 50 and 90 with counts 20, 30 and 25: Starts becomes [0, 10, 50, 90]
                    // and Counts becomes [20, 50, 55, 25]. The first and last entries hold a
                    // single period's count, and each middle entry sums two neighbouring periods.
                    double[] Starts = new double[PercentageStarts.Count + 1];
                    Equation[] Counts = new Equation[PercentageStarts.Count + 1];

                    //First interval has whole data.
                    Starts[0] = 0;
                    // Time 0 gets the first period's own count.
                    Counts[0] = new Equation(PercentageSweepCounts[0]);
                    //If we have 2 intervals or more.
                    for (i = 0; i < PercentageStarts.Count - 1; i++)
                    {
                        //Current Start time is i+1 to make sure first interval is 0 to whole
                        //but the second interval begins at the correct place.
                        Starts[i + 1] = PercentageStarts[i];
                        //Add them because bracketing logic. Single interval rules.
                        Counts[i + 1] = new Equation(PercentageSweepCounts[i] + PercentageSweepCounts[i + 1]);
                    }

                    //Final interval count is only itself.
                    Starts[Starts.Length-1] = PercentageStarts[PercentageStarts.Count - 1];
                    // A single period gives Starts [0, s] and Counts [c, c], because the loop
                    // above does not run.
                    Counts[Counts.Length-1] = new Equation(PercentageSweepCounts[PercentageSweepCounts.Count - 1]);

                    Background_N_Equation = new Equation(new DiscontinuousEquation(Starts, Counts));
                     break;
                case "IntervalBehind":
                     // One piece per non-empty period, starting at that period's start with only
                     // its own count.
                     Equation[] CountValues = new Equation[PercentageSweepCounts.Count];
                     for (i = 0; i < PercentageSweepCounts.Count; i++)
                     {
                         CountValues[i] = new Equation(PercentageSweepCounts[i]);
                     }
                     Background_N_Equation = new Equation(new DiscontinuousEquation(PercentageStarts.ToArray(), CountValues));
                     break;
                case "AllIntervals":
                     // A constant equal to the total count, e.g. 20 + 30 + 25 = 75 for every time.
                     Background_N_Equation = new Equation(new PolyFitEquation(new double[] { PercentageSweepCounts.Sum() }, 0));
                     break;
                default: throw new Exception("Unsupported value for option \"Quant.GasBlankNumReadingsCollation\".");
            }

            // A guard only: each case above either assigns the equation or throws.
            if (Background_N_Equation == null)
            {
                throw new Exception("Logic error.");
            }

            // All four values are set only after every step has succeeded, so an exception above
            // leaves the previous model in place.
            TheBackground.SetEquationInCPS(CurrentEquation);
            TheBackground.SetUncertainty_pc(CPSUncertainty);
            TheBackground.SetBackgroundNValues(Background_N_Equation);
            TheBackground.CachesFilled = true;
        }

        /// <summary>
        /// Wraps the single span in a list and uses the list overload.
        /// </summary>
        public NormalisedDataStatsSummary GetNormDataStats(Isotope ElementA, Isotope ElementB, TimePeriod Span, CleanUpRatioOptions CleanUpOptions, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey)
        {
            return this.GetNormDataStats(ElementA, ElementB, new List<TimePeriod>() { Span }, CleanUpOptions, Proxies, Interferences, DataViewKey);
        }
        public NormalisedDataStatsSummary GetNormDataStats(Isotope ElementA, Isotope ElementB, List<TimePeriod> TimeSpans, CleanUpRatioOptions CleanUpOptions, ProxyRatio Proxies, QuantOverlaps Interferences, DataViewKey DataViewKey)
        {
            // An empty span list returns null instead of a summary.
            if (TimeSpans.Count <= 0) { return null; }

            // The cache key includes the isotopes, spans, clean-up options, proxies, interferences
            // and data view. The same null is passed in the fifth position on both get and set so
            // that the keys match.
            NormalisedDataStatsSummary NDSS = NormDataStatsCache.CheckAndGet_NormalisedDataStats(ElementA, ElementB, TimeSpans, CleanUpOptions, null, Proxies, Interferences, DataViewKey);
                
            if (NDSS == null)
            {
                List<NormDataPoint> NormDPs = new List<NormDataPoint>();

                foreach (TimePeriod TP in TimeSpans)
                {
                    //Gets a List of NormDataPoints.
                    NormDPs.AddRange(this.GetNormDataList(ElementA, ElementB, TP, CleanUpOptions, Proxies, Interferences, DataViewKey));
                }

                double Uncorr = 1;//No longer needed
                double MinSystemNoise = this.Options.GetOption("Quant.MinSystemNoise").DoubleValue;

                // The summary period runs from the first span's start to the last span's end, so
                // the order of TimeSpans decides it. MinSystemNoise comes from the options, and
                // Uncorr is fixed at 1.
                NDSS = new NormalisedDataStatsSummary(ElementA, ElementB, new TimePeriod(TimeSpans[0].StartTime, TimeSpans[TimeSpans.Count - 1].EndTime), NormDPs, MinSystemNoise, Uncorr, new NormDataPointUncertaintyType(this.ProjectData, ElementA, ElementB));

                NormDataStatsCache.Set_NormalisedDataStats(ElementA, ElementB, TimeSpans, CleanUpOptions, null, Proxies, Interferences, NDSS, DataViewKey);
            }
            return NDSS;
        }
        
        /// <summary>
        /// Builds a quick ratio list over one span: (A CPS - A background) / (B CPS - B background)
        /// for each A reading paired with a B reading. There is no clean-up, proxy or interference
        /// step, and no caching.
        /// </summary>
        public DataList GetFastNormData(Isotope ElementA, Isotope ElementB, TimePeriod Span)
        {
            DataList List_A = this.ProjectData.GetMassDataList(ElementA);
            DataList List_B = this.ProjectData.GetMassDataList(ElementB);
            CalNormPairingStrategy Pair = PairingStrategyConversion.FromString(this.Options.GetOption("Quant.PairingStrategy").StringValue);

            int A_Start = List_A.SearchForDataPointIndex(Span.StartTime, DataPointSearch.Next);
            int A_End = List_A.SearchForDataPointIndex(Span.EndTime, DataPointSearch.Prev);
            // A negative index from either search, or an end before the start, means no A readings
            // are in the span, so an empty list is returned.
            if (A_Start < 0) { return new DataList(ElementA); }
            if (A_End < 0) { return new DataList(ElementA); }
            if (A_End < A_Start) { return new DataList(ElementA); }

            DataList A_list = new DataList(ElementA);
            // The size is only an initial capacity; points are added below and some are skipped.
            A_list.MassData = new List<DataPoint>(A_End - A_Start);

            for (int i = A_Start; i <= A_End; i++)
            {
                DataPoint A_Point = List_A.MassData[i];
                if (A_Point == null) { continue; }

                // The matching B reading is chosen by the pairing strategy set in the project
                // options.
                DataPoint B_Point = List_B.GetDataPoint(A_Point, Pair);
                if (B_Point == null) { continue; }
                // B readings with zero counts are skipped.
                if (B_Point.Counts.Number == 0) { continue; }

                double BGA = 0;
                double BGB = 0;

                // Both backgrounds are evaluated at A's time. Either can be 0 when no model
                // applies, and the models may be generated lazily here.
                BGA = this.GetBackgroundValue(ElementA, A_Point.TimePoint);
                BGB = this.GetBackgroundValue(ElementB, A_Point.TimePoint);

                DataPoint NewDP = new DataPoint();
                NewDP.SweepNumber = A_Point.SweepNumber;
                NewDP.ProjectSweepNumber = A_Point.ProjectSweepNumber;
                NewDP.TimePoint = A_Point.TimePoint;
                // The dwell time is set to 1 for the new point that holds the ratio.
                NewDP.DwellTime = 1;
                // For example, A = 1000 CPS with a background of 100 and B = 500 CPS with a
                // background of 50 gives 900 / 450 = 2.
                NewDP.Counts = new Value((A_Point.GetCPSdbl() - BGA) / (B_Point.GetCPSdbl() - BGB));
                // Points whose ratio fails IsValid are dropped. The raw counts of A and B are kept
                // only on the points that are stored.
                if (NewDP.Counts.IsValid() == true)
                {
                    NewDP.Extras = new DataPointExtras();
                    NewDP.Extras.Normalisation = new DataPointExtras_Normalisation();
                    NewDP.Extras.Normalisation.Counts_MassA = A_Point.Counts.Number;
                    NewDP.Extras.Normalisation.Counts_MassB = B_Point.Counts.Number;
                    A_list.MassData.Add(NewDP);
                }
            }
            return A_list;
        }

        //
        //Below are the Analysis Manager methods
        //for editing Analysis TimePeriods etc... they must be updated correctly
        //to generate Analysis Normalisation data caches.
        //

        public bool CAL_AddCalibrationWorkingTimeperiod(TimePeriod NewTP, bool SuppressAutoSpikeRemoval)
        {
            LADRlib.Analysis.AnalysisLogEntry Dummy_Log;
            // The AUTOSYNC log entry is discarded; only the success flag is returned.
            return CALANLYS_AddCalibrationTimeperiod_AUTOSYNC(NewTP, out Dummy_Log, SuppressAutoSpikeRemoval);
        }
        public void CAL_RemoveCalibrationWorkingTimeperiod(TimePeriod OldTP)
        {
            CALANLYS_RemoveCalibrationTimeperiod_AUTOSYNC(OldTP, false);
        }
        public void CAL_RemoveAllCalibrationWorkingTimeperiods()
        {
            //WORKS ON A COPY OF THE CACHE SINCE IT CHANGES THE CACHE EACH OPERATION AND CANT BE RUN ON CACHE ITSELF.
            foreach (TimePeriod TP in new List<TimePeriod>(this.Calibrations.WorkingTimeSpans))
            {
                CALANLYS_RemoveCalibrationTimeperiod_AUTOSYNC(TP, false);
            }
        }
        public bool CAL_UpdateCalibrationWorkingTimeperiod(TimePeriod OldTP, TimePeriod NewTP)
        {
            return CALANLYS_UpdateCalibrationTimeperiod_AUTOSYNC(OldTP, NewTP);
        }
        public void CAL_CopyTimePeriodToCalibrationStandards(TimePeriod CurrentTP)
        {
            // The period must lie inside a logged sample. If it does not, a warning is logged and
            // nothing is copied.
            LogBookEntry ContainingSample = this.LogBookLedger.GetContainingSample(CurrentTP);
            if (ContainingSample == null)
            {
                this.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv1_Warning, "Unable to copy time period to all calibration standards, containing log book entry is null.");
                return;
            }
            // The period is turned into an offset within its sample, then placed at the same
            // offset in each calibration standard.
            TimePeriod RelativeSpan = ContainingSample.GetSampleSpanRelativeTimeperiod(CurrentTP);

            foreach (LogBookEntry LBE in this.LogBookLedger.Log)
            {
                if (LBE.LogBookEntryType.IsA(SampleType.CalibrationStandard))
                {
                    TimePeriod AbsoluteSpan = LBE.GetSampleSpanAbsoluteTimeperiod(RelativeSpan);
                    LADRlib.Analysis.AnalysisLogEntry Dummy_Log;
                    // Copies pass true, so automatic spike removal is suppressed for every added
                    // period.
                    this.CALANLYS_AddCalibrationTimeperiod_AUTOSYNC(AbsoluteSpan, out Dummy_Log, true);
                }
            }
        }
        public void CAL_UpdateTimePeriodToCalibrationStandards(TimePeriod NewTimePeriod)
        {
            // All working periods are removed before copying. If no sample contains the new
            // period, the copy step only logs a warning, so no working periods remain.
            this.CAL_RemoveAllCalibrationWorkingTimeperiods();
            this.CAL_CopyTimePeriodToCalibrationStandards(NewTimePeriod);
        }
    }
}
