/*
 * Declares whether a data chart viewer works on file entries or on samples.
 */
using LorsaNor;

namespace LorsaNor
{
    public enum DataChartViewerType
    {
        FileEntries, Samples
    }
}
