/*
 * Declares whether a line chart is drawn as a line or as spots.
 */
using System.Windows.Forms;
using LADRlib;

namespace LorsaNor
{
    public enum LineChartDisplayStyle
    {
        Line,
        Spots
    }
}
