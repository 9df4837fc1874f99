using LADRlib.Chem;
using System;
namespace LADRlib.Data
{
    /// <summary>
    /// Builds synthetic data sets with evenly spaced masses and randomly scaled intensities.
    /// </summary>
    public static class DataSetGenerator
    {
        /// <summary>Generates a mass-spec time-resolved DataSet object with a desired number of
        /// masses and sweeps, filling it with a range of randomised data.  Mostly for testing
        /// basic functionality.</summary>
        /// <param name="NumMasses">Number of masses.</param>
        /// <param name="NumSweeps">Number of sweeps.</param>
        /// <returns>A DataSet object populated with the desired number of masses and sweeps, along
        /// with random data to fill in the values.</returns>
        public static DataSet GenerateRandomDataSet(int NumMasses, int NumSweeps)
        {
            Random r = new Random();
            DataSet outputDataset = new DataSet();
            outputDataset.LoadingData = true;
            // Sweep time falls in [0.2, 1.2), so it is never zero.
            double sweepTime = r.NextDouble() + 0.2;
            // With zero masses this divides by zero, but the loop below then never runs and the
            // value is unused.
            double dwellTime = sweepTime / NumMasses;
            for(int i = 1; i <= NumMasses; i++)
            {
                Isotope newIsotope = new Isotope((decimal)i);
                for (int j = 1; j <= NumSweeps; j++)
                {
                    // Each point sits at the middle of its mass's dwell slot within its sweep.
                    // With sweepTime 0.5 and 5 masses, dwell is 0.1, so mass 2 in sweep 3 gets 1.5
                    // + 0.2 - 0.05 = 1.65.
                    DataPoint currPoint = new DataPoint(j * sweepTime + (i * dwellTime) - (dwellTime / 2d), r.NextDouble() * 1e6);
                    currPoint.DwellTime = dwellTime;
                    currPoint.ProjectSweepNumber = j;
                    currPoint.SweepNumber = j;
                    outputDataset.GetMassDataList(newIsotope).Add(currPoint);
                }
            }
            // The points are added while LoadingData is true, and NewDataLoaded is called only
            // after it is cleared.
            outputDataset.LoadingData = false;
            outputDataset.NewDataLoaded();
            return outputDataset;
        }
    }
}
