/*
 * Declares the help chapters, one member per topic, from getting started through the AAS wizard.
 */
using System.Resources;
using LADRlib;
using System.Windows.Forms;

namespace LorsaNor.Help
{
    public enum HelpChapter { GettingStarted, FileLoading, LogBook, QuantSetups, LaserTimes, AnalysisLog, InternalStandards, GasBlanks, Calibrations, AnalysisLogReview, Results, AAS, AASWizard }
}
