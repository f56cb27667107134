/*
 * Joins ReportTask to FluentScheduler through ITask, so the scheduler can run it via Execute.
 */
using FluentScheduler;

namespace Osprey.Light.Reports.Tasks.NRS048_2_2007
{
    public class NRS048_2_2007_Task : ReportTask, ITask
    {
        #region Methods
        public void Execute()
        {
        }
        #endregion
    }
}
