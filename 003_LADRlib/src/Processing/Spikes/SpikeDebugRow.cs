/*
 * Flat record of one data point's values plus spike-detection diagnostics, for inspecting spike
 * detection row by row. The DataPoint constructor copies sweep numbers, time, dwell and counts.
 * All detection fields stay at their defaults for the caller to fill in.
 */
using System;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.MathLib;
using LADRlib.RuleSet;

namespace LADRlib.Processing.Spikes
{
    // this is basically just to help me debug
    // so see what happens 
    // like the instrumentoscilliscope but for spikes
    public class SpikeDebugRow
    {
        public long SweepNum;
        public long ProjectSweepNum;
        public double TimePoint;
        public double DwellTime;
        public double Counts;
        public double CPS;
        public double Current_Spike;
        public double Current_Error;
        public double SpikeFactor;
        public double Left_Min;
        public double Left_Max;
        public double NoiseLeft;
        public double Right_Min;
        public double Right_Max;
        public double NoiseRight;
        public bool IsSpike;
        public bool IsInvalidSpike;
        public SpikeDebugProgress Progress;

        public SpikeDebugRow()
        {
        }
        public SpikeDebugRow(DataPoint DP)
        {
            this.SweepNum = DP.SweepNumber;
            this.ProjectSweepNum = DP.ProjectSweepNumber;
            this.TimePoint = DP.TimePoint;
            this.DwellTime = DP.DwellTime;

            this.Counts = DP.Counts.Number;
            // CPS is computed only for a nonzero dwell time; otherwise it stays 0, so a zero dwell
            // never reaches the rate calculation.
            if (this.DwellTime != 0)
                this.CPS = DP.GetCPSdbl();
        }
    }
}
