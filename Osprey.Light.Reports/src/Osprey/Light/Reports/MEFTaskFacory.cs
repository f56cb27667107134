/*
 * Resolves scheduled report tasks from the MEF composition container and defines the
 * FluentScheduler registry that sets when each report task runs.
 */
using Osprey.Common.Interfaces;
using Osprey.Common.Services;
using Osprey.Light.Reports.Tasks.EN50160_2010;
using Osprey.Light.Reports.Tasks.NRS048_2_2007;
using FluentScheduler;

namespace Osprey.Light.Reports
{
    public class MEFTaskFactory : ITaskFactory
    {
        public ITask GetTaskInstance<T>() where T : ITask
        {
            return MefComposer.Instance.Container.GetExportedValue<T>();
        }
    }

    public class ReportsRegistry : Registry
    {
        public ReportsRegistry()
        {
            // Runs on day 1 of every month at 16:00.
            Schedule<NRS048_2_2007_Task>().ToRunEvery(1).Months().On(1).At(16, 0);
            Schedule<EN50160_2010_Task>().ToRunNow();
        }
    }
}
