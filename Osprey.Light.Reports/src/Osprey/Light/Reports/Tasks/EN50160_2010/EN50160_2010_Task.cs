/*
 * Joins ReportTask to FluentScheduler through ITask, so the scheduler can run it via Execute.
 */
using FluentScheduler;

namespace Osprey.Light.Reports.Tasks.EN50160_2010
{
    public class EN50160_2010_Task : ReportTask, ITask
    {
        #region Methods
        public void Execute()
        {
        }
        #endregion
    }
}
