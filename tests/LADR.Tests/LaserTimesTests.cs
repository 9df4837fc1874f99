using System;
using System.Collections.Generic;
using System.IO;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Processing.LaserTimes;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// Laser times found from the data by each detection method.
    /// </summary>
    public class LaserTimesTests
    {
        /// <summary>
        /// A sample of 30 s (one sweep every 0.5 s) with gas blank (100 cps ±10 %) before the laser
        /// starts at 10 s and 100000 cps from 11 s on, and a second sample of gas blank only.
        /// </summary>
        [Theory]
        [InlineData("SimpleSumThreshold")]
        [InlineData("PeakGasBlankRatio")]
        [InlineData("AdvancedSumThreshold")]
        public void TheArrivalIsWhereTheSignalRisesFromTheGasBlank(string Method)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Project Pr = ProjectManager.New(ProfileManager.New());
            Pr.Options.GetOption("LaserTimes.001.DetectionMethod").Set(Method);
            Isotope Si29 = new Isotope(ElementSymbol.Si, 29);
            Pr.ProjectData.LoadingData = true;
            for (int k = 0; k < 120; k++)
            {
                double t = 0.25 + 0.5 * k;
                double Cps = 100 * (k % 2 == 0 ? 1.1 : 0.9) + (t < 30 ? 100000 * Math.Max(0, Math.Min(1, t - 10)) : 0);
                DataPoint Point = new DataPoint(t, Cps * 0.1);
                Point.DwellTime = 0.1;
                Point.ProjectSweepNumber = k + 1;
                Pr.ProjectData.Add(Si29, Point);
            }
            Pr.ProjectData.LoadingData = false;
            foreach (int Start in new[] { 0, 30 })
            {
                LogBookEntry Entry = new LogBookEntry();
                Entry.SampleSpan = new TimePeriod(Start, Start + 30);
                Pr.LogBookLedger.Log.Add(Entry);
            }

            AutoLaserTimes.FindLaserTimesAutomatically(Pr);

            Assert.Equal(new[] { 10.25 }, Pr.LaserTimes.AerosolArrivalTimes);
            // The default fixed rise time of 3 s.
            Assert.Equal(new[] { 13.25 }, Pr.LaserTimes.StableSignalTimes);
            Assert.True(Pr.LaserTimes.AutomaticallyDetermined);
        }

        /// <summary>
        /// A period whose end differs by a rounding error compares equal, and so finds the same
        /// entry of a dictionary keyed by period.
        /// </summary>
        [Fact]
        public void APeriodEqualWithinTheTimingPrecisionFindsTheSameKey()
        {
            var Lookup = new Dictionary<TimePeriod, int> { { new TimePeriod(0, 0.3), 1 } };
            TimePeriod Summed = new TimePeriod(0, 0.1 + 0.2);
            Assert.True(Summed.Equals(new TimePeriod(0, 0.3)));
            Assert.True(Lookup.ContainsKey(Summed));
        }
    }
}
