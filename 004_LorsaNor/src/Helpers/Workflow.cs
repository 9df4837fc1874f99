/*
 * Lists the workflow stages in the order they are declared.
 */
namespace LorsaNor.Helpers
{
    public class Workflow
    {
        public enum WorkflowStage { Data, LogBook, QSs, LaserTimes, AnalysisLog, Backgrounds, Calibrations, AnalysisLogReview, Results };

    }
}
