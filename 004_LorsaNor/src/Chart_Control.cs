/*
 * Declares enumerations for slider and scaler drag states, selection and zoom axes, background
 * scaling, calibration and background view styles, the edited end of a highlight time period,
 * plotted data types and chart functions.
 */
using System.Windows.Forms;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor
{
    /// <summary>
    /// Internal, so unlike the public enumerations here it is visible only inside this assembly.
    /// </summary>
    internal enum DataChartSliderUserAction
    {
        None,
        DraggingMinX,
        DraggingMaxX,
        SlidingView,
        SelectionNewView,
        DraggingAndSlidingRight,
        DraggingAndSlidingLeft
    }

    /// <summary>
    /// Also internal. Unlike the slider actions, it has no combined drag-and-slide members.
    /// </summary>
    internal enum DataChartScalerUserAction
    {
        None,
        DraggingMinY,
        DraggingMaxY,
        SlidingView,
        SelectionNewView
    }

    public enum ChartSelectionType
    {
        None,
        OnlyX,
        OnlyY,
        Both
    }

    /// <summary>
    /// With no None member, an unset value of this type is BackgroundTimeperiodRange.
    /// </summary>
    public enum ChartBackgroundScaling
    {
        BackgroundTimeperiodRange,
        FullSignalRange,
        AnalysisSignalRange
    }

    /// <summary>
    /// Has no None member, unlike ChartSelectionType, so an unset value of this type defaults to
    /// OnlyX.
    /// </summary>
    public enum ChartZoomingMode
    {
        OnlyX,
        OnlyY,
        Both
    }

    public enum ChartCalibrationViewStyle
    {
        SingleMassMultiCalibrations,
        MultiMassCalibrationSummary,
        MultiRatioCalibrationSummary
    }

    public enum ChartBackgroundViewStyle
    {
        SingleBackground,
        SingleMassMultiBackgrounds,
        MultiMassBackgroundSummary
    }

    public enum HighlightTimeperiodEditTime
    {
        StartTime,
        EndTime
    }

    public enum ChartDataType
    {
        RawSignal,
        CleanedUpRawSignal,
        BackgroundSubtractedSignal,
        InternalStandardNormalised,
        InternalStandardNormalisedDownHoleCorrected,
        InternalStandardNormalisedCleanedUp
    }

    public enum ChartFunction
    {
        BrowseSignals,
        BrowseNormalisedSignals,
        BrowseOverlaidSignals,
        AssessBackgrounds,
        AssessCalibrations,
        BrowseRatios
    }
}
