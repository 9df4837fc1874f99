/*
 * Declares the kinds of user edit that a simple data chart reports, and the delegate that handlers
 * of that edit event must match.
 */
using System.Windows.Forms;
using LADRlib;

namespace LorsaNor
{
    /// <summary>
    /// General is member zero, so an unset value of this type reads as General.
    /// </summary>
    public enum SimpleDataChartWasEditedUserAction
    {
        General, //rest of options should fall into here if they're not relevant 

        FormSavingAndClosing,

        BackgroundTimeperiodToggled,
        BackgroundSplit,
        BackgroundMerge,
        BackgroundBoundaryDragged,

        CalibrationTimeperiodToggled,
        CalibrationSplit,
        CalibrationMerge,
        CalibrationBoundaryDragged,

        LaserTimeEdited,
        LaserTimeAdded,

        CalibrationOrderChanged,
        BackgroundOrderChanged
    }

    public delegate void SimpleDataChartWasEditedEventHandler(object sender, SimpleDataChartWasEditedEventArgs e);
}
