/*
 * Declares enumerations for a chart's double-click action, its current dragging action, the
 * direction of a polynomial order change and the action tied to a hit box.
 */
using System.Windows.Forms;
using LADRlib;

namespace LorsaNor
{
    public enum DoubleClickAction
    {
        None,
		AddLaserTimes
    }
    
    /// <summary>
    /// None is member zero, so an unset field of this type starts as None.
    /// </summary>
    public enum ChartDraggingAction
    {
        None,
        SelectingZoomArea,
        SelectingTimePeriods,
        Panning,
        ResizingHighlightTimeperiod,
        DraggingBackgroundBoundary,
        DraggingCalibrationBoundary,
        DraggingLaserAerosolTime,
        DraggingLaserStableSignalTime,
        GlobalDrag
    }
    
    public enum PolyOrderChange
    {
        None,
        Increase,
        Decrease
    }
    
    /// <summary>
    /// The Background_ and Calibration_ groups each hold the same six actions. Generic is member
    /// zero, so an unset field of this type reads as Generic.
    /// </summary>
    public enum HitBoxAction
    {
        Generic, //no hitbox means this, don't try to be clever

        Background_TimeSplit,
        Background_Delete,
        Background_Merge,
        Background_MassHiLight,
        Background_ToggleWorkingTimeperiod,
        Background_ChangeOrder,
        HighLightTimePeriod_Delete,
        HighLightTimePeriod_ZoomToTime,

        Calibration_MassHiLight,
        Calibration_ToggleWorkingTimeperiod,
        Calibration_TimeSplit,
        Calibration_Delete,
        Calibration_Merge,
        Calibration_ChangeOrder
    }
}
