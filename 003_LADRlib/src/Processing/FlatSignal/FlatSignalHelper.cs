using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.Processing.CleanUp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.Processing.FlatSignal
{    
    //Class storing information about intervals in which their are clean characterizations of a given mass over time
    public class TraceElementCleanSignalRanges
    {
        //List of intervals in which the mass has a clean signal, these are useful for placing fit points for dissolution correction / characterizing the rock
        public List<TimePeriod> CleanSignal = new List<TimePeriod>();

        //List of intervals in which the mass has a semi-clean/semi-noisy signal, these should be excluded from trace element computations generally but are available as smaller runon problems
        public List<TimePeriod> Inclusions = new List<TimePeriod>();
    }

    /// <summary>
    /// Thresholds for FindCleanSample; each size limit is a pair, a duration in seconds and a count
    /// of data points.
    /// </summary>
    public class FindCleanSignalSettings
    { 
        //Min time period to work on size
        public double MinTimeperiodToWorkOnDuration_s;
        public int MinTimeperiodToWorkOnDataPoints;

        //Min inclusion size
        public double MinInclusionDuration_s;
        public int MinInclusionDataPoints;

        //Min Clean SignalSize
        public double MinCleanSignalDuration_s;
        public int MinCleanSignalDataPoints;

        //Min Permitted Variation
        public double NumStdDevToAccept;

        //Max Density of Inclusions
        public double MaxInclusionDensity;

        /// <summary>
        /// Copies every field, so a new field added to this class must also be added here or clones
        /// will silently lose it.
        /// </summary>
        public FindCleanSignalSettings Clone()
        {
            return new FindCleanSignalSettings()
            {                
                MinTimeperiodToWorkOnDuration_s = this.MinTimeperiodToWorkOnDuration_s,
                MinTimeperiodToWorkOnDataPoints = this.MinTimeperiodToWorkOnDataPoints,
                MinInclusionDuration_s = this.MinInclusionDuration_s,
                MinInclusionDataPoints = this.MinInclusionDataPoints,
                MinCleanSignalDuration_s = this.MinCleanSignalDuration_s,
                MinCleanSignalDataPoints = this.MinCleanSignalDataPoints,
                NumStdDevToAccept = this.NumStdDevToAccept,
                MaxInclusionDensity = this.MaxInclusionDensity
            };
        }
    }
  
    //Temp Data strutures that are useful for FlatSignals
    public class FlatSignalTempData
    {
        //Dropoff correction from Flat 1
        public LinearFitEquation DownholeDropoffCorrection;

        //IS data for the flat signal, not smoothed, use to remove downhole dropoff or general trends
        public DataList ISData;

        //Same as ISData, but with time smoothing
        public DataList SmoothedISData;

        //Background Subtracted Mass/Ratio Data for the Flat Signal, raw 1 second cycles
        public Dictionary<Isotope, List<NormDataPoint>> RatioData = new Dictionary<Isotope, List<NormDataPoint>>();

        //Same as RatioData, but with smoothing applied
        public Dictionary<Isotope, List<NormDataPoint>> SmoothedRatioData = new Dictionary<Isotope, List<NormDataPoint>>();

        //General IsValid check
        public bool IsValid()
        {
            // Both the internal standard half and the ratio half must pass; either failing makes
            // the whole structure unusable.
            return ISDataAreValid() && MassRatioDataAreValid();
        }

        //Is the IS part of this data structure valid?
        public bool ISDataAreValid()
        {

            // Smoothing and later steps index ISData and SmoothedISData in step, so both must
            // exist, be non-empty and have equal counts.
            if (this.ISData == null)
                return false;
            if (this.ISData.Count <= 0)
                return false;
            if (this.SmoothedISData == null)
                return false;
            if (this.SmoothedISData.Count <= 0)
                return false;
            if (this.ISData.Count != this.SmoothedISData.Count)
                return false;

            return true;
        }

        //Is the MassRatio part of this data structure valid?
        public bool MassRatioDataAreValid()
        {
            //All smoothed/raw mass ratio data should match
            foreach (KeyValuePair<Isotope, List<NormDataPoint>> kvp in this.RatioData)
            {
                if (kvp.Value == null)
                    return false;
                if (kvp.Value.Count <= 0)
                    return false;

                // Every raw mass list needs a smoothed partner of the same length, because later
                // code reads both lists with one shared index.
                if (!this.SmoothedRatioData.ContainsKey(kvp.Key))
                    return false;
                if (this.SmoothedRatioData[kvp.Key] == null)
                    return false;
                if (this.SmoothedRatioData[kvp.Key].Count <= 0)
                    return false;

                if (this.SmoothedRatioData[kvp.Key].Count != kvp.Value.Count)
                    return false;
            }

            return true;
        }

        //Smooth these datapoints about SmoothingInterval for each signal
        public void SmoothData(double SmoothingInterval_s)
        {
            //Smooth IS
            this.SmoothedISData = this.ISData.Clone();
            // Half-width of the moving window in points: points per second times the interval,
            // halved. For example 200 points over 100 s with a 5 s interval gives 2*5=10, halved
            // to 5, so each average spans 11 points.
            int StepClump = (int)Math.Floor((int)((this.ISData.Count / (this.ISData.MaximumTimepoint - this.ISData.MinimumTimepoint)) * SmoothingInterval_s) / 2.0);
            // At least one point each side, so a short interval or sparse data still smooths over
            // three points.
            if (StepClump < 1)
                StepClump = 1;
            for (int i = 0; i < ISData.Count; i++)
            {
                int FirstInd = i - StepClump;
                int LastInd = i + StepClump;

                // At the edges the window is shifted, not shrunk, so it keeps its full width of
                // 2*StepClump+1 points where the data allows.
                if (FirstInd < 0)
                {
                    FirstInd = 0;
                    LastInd = FirstInd + (StepClump * 2);
                }
                if (LastInd >= this.SmoothedISData.Count)
                {
                    LastInd = this.SmoothedISData.Count - 1;
                    FirstInd = LastInd - (StepClump * 2);
                }
                // A second clamp for data shorter than the window, where the shift on one side
                // pushes the other side out of range.
                if (FirstInd < 0)
                    FirstInd = 0;
                if (LastInd >= this.SmoothedISData.Count)
                    LastInd = this.SmoothedISData.Count - 1;

                double TempSum = 0.0;
                for (int j = FirstInd; j <= LastInd; j++)
                {
                    // Reads from the unsmoothed ISData, so every window averages raw values even
                    // though SmoothedISData is overwritten at index i as the loop advances.
                    TempSum += this.ISData.MassData[j].GetCPSdbl();
                }
                // Divides by the real window size after clamping, which is smaller than
                // 2*StepClump+1 only when the list is shorter than the window.
                TempSum /= (LastInd - FirstInd) + 1;

                this.SmoothedISData.MassData[i].SetCPS(new Value(TempSum));
            }

            //Smooth mass ratio data
            foreach (KeyValuePair<Isotope, List<NormDataPoint>> kvp in this.RatioData)
            {
                List<NormDataPoint> WorkingL = kvp.Value;
                List<NormDataPoint> SmoothedL = new List<NormDataPoint>(WorkingL.Count);
                this.SmoothedRatioData[kvp.Key] = SmoothedL;

                // Uses the IS point count over this mass's time span, so the ratio window width
                // follows the IS sampling density and not this list's own count.
                StepClump = (int)Math.Floor((int)((this.ISData.Count / (WorkingL[WorkingL.Count-1].TimePoint - WorkingL[0].TimePoint)) * SmoothingInterval_s) / 2.0);
                if (StepClump < 1)
                    StepClump = 1;

                for (int i = 0; i < WorkingL.Count; i++)
                {
                    int FirstInd = i - StepClump;
                    int LastInd = i + StepClump;

                    if (FirstInd < 0)
                    {
                        FirstInd = 0;
                        LastInd = FirstInd + (StepClump * 2);
                    }
                    if (LastInd >= WorkingL.Count)
                    {
                        LastInd = WorkingL.Count - 1;
                        FirstInd = LastInd - (StepClump * 2);
                    }
                    if (FirstInd < 0)
                        FirstInd = 0;
                    if (LastInd >= WorkingL.Count)
                        LastInd = WorkingL.Count - 1;


                    double TempSum = 0.0;
                    for (int j = FirstInd; j <= LastInd; j++)
                    {
                        TempSum += WorkingL[j].RatioCPS;
                    }
                    TempSum /= (LastInd - FirstInd) + 1;

                    // Each point is cloned so the raw RatioData points are left as they were; only
                    // RatioCPS is replaced.
                    NormDataPoint ndp = WorkingL[i].Clone();
                    ndp.RatioCPS = TempSum;
                    SmoothedL.Add(ndp);
                }
            }
        }
    }

    //Output tree that documents a flat signal decision process
    public class FlatSignalDecisionNode
    {
        //Original time period being processed
        public TimePeriod OriginalTimePeriod;

        //Decision made at this node
        public FlatSignalDecision Decision;

        //Parent of this node, if exists, tree leads to a decision at a leaf node if a broken Mass.Ratio signal likely produces a bad result after background subtract
        public FlatSignalDecisionNode Parent;

        //Intervals in which data is likely good for this time period, length is 0 if this is a branch node
        public List<TimePeriod> OutputTimePeriods = new List<TimePeriod>();

        //Children of this node, if exist
        public List<FlatSignalDecisionNode> Children = new List<FlatSignalDecisionNode>();

        //Optional
        public Isotope TargetMass;
        public FlatSignalAssessmentType AssessmentType;

    }
}
