/*
 * Records the chart's range, pixel bounds, Y-axis type and visible-mass string so that a cached
 * rendering can be checked against the chart later. Update takes these values from a
 * SimpleDataChart. Valid compares them with the chart's current values. Clone copies every stored
 * field into a new instance.
 */
using System.Drawing;
using LADRlib.Data;
using LADRlib.Plotting;

namespace LorsaNor
{
    //records the chart state a cached rendering was made for, so we can tell when it needs redrawing
    public class CachedPlotState
    {
        private Rectangle Bounds = Rectangle.Empty;
        private RectangleF Range = RectangleF.Empty;
        private ChartAxisType YAxisType;
        private DataPointDataType ChartType;
        private string VisibleMasses = "";

        public CachedPlotState Clone()
        {
            CachedPlotState Clone = new CachedPlotState();
            Clone.Bounds = this.Bounds;
            Clone.Range = this.Range;
            Clone.YAxisType = this.YAxisType;
            Clone.ChartType = this.ChartType;
            Clone.VisibleMasses = this.VisibleMasses;
            return Clone;
        }

        public void Update(SimpleDataChart Chart)
        {
            this.Range = Chart.ChartRange;
            this.Bounds = Chart.ChartBounds;
            this.YAxisType = Chart.GetChartYAxisType();
            this.VisibleMasses = Chart.CreateVisibleMassString();
        }

        /// <summary>
        /// Returns true only while all four compared values still match. Any change of range, size,
        /// axis type or shown masses makes the cache stale.
        /// </summary>
        public bool Valid(SimpleDataChart Chart)
        {
            return this.Range == Chart.ChartRange
                && this.Bounds == Chart.ChartBounds
                && this.YAxisType == Chart.GetChartYAxisType()
                && this.VisibleMasses == Chart.CreateVisibleMassString();
        }
    }
}
