/*
 * Declares tab page states, from disabled through enabled with information, warning or error, and
 * the two statistic plot types.
 */
using LorsaNor.Controls;

namespace LorsaNor.Helpers
{
    public enum TabPageState
    {
        Disabled, Enabled, Enabled_Information, Enabled_Warning, Enabled_Error
    }

    public enum StatisticPlotType
    {
        MeanAndStandardDeviation,
        BoxWhisker
    }
}
