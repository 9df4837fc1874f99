/*
 * Lists the kinds of tuning, with Unknown as zero.
 */
namespace LADRlib.Analysis
{
    public enum TuneType
    {
        Unknown=0,
        MinSignalError=1,
        MajorElements_Stage1=2,
        MajorElements_Stage2=3,
        TraceElements=4,
        RMsForTuning=5
    }
}
