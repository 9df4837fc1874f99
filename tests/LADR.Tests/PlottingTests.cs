using System.Drawing;
using LADRlib.Plotting;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The ticks a chart's value axis gets from its mapper.
    /// </summary>
    public class PlottingTests
    {
        /// <summary>
        /// A symmetric-log axis ticks its negative side as far as the data reaches below zero,
        /// and gives no tick off the chart.
        /// </summary>
        [Fact]
        public void ASymLogAxisTicksTheNegativeSide()
        {
            ChartMapper AllNegative = new ChartMapper(0, 1, -1000, -5, ChartAxisType.SymLog, new Rectangle(0, 0, 400, 300), 1, 5);
            Assert.Equal(new[] { -150.0, -100, -15, -10 }, AllNegative.GetMajorTicksY());
            ChartMapper MostlyNegative = new ChartMapper(0, 1, -1000, 1, ChartAxisType.SymLog, new Rectangle(0, 0, 400, 300), 1, 0.5);
            Assert.Contains(-100.0, MostlyNegative.GetMajorTicksY());
        }
    }
}
