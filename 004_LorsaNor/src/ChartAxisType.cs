/*
 * Names the chart axis scaling modes: Linear, Log and SymLog.
 */
namespace LorsaNor
{
    public enum ChartAxisType
    {
        Linear, Log, SymLog
    }
}
