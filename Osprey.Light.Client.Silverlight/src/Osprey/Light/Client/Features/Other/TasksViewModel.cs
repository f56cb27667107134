/*
 * Screen that lists the client service's tasks and lets the user cancel one. Cancelling disables
 * the clicked button, then calls CancelTask through a web service result, and reconnects through
 * the startup screen if the call fails.
 */
namespace Osprey.Light.Client.Features.Other
{
    using System.ComponentModel.Composition;
    using Caliburn.Micro;
    using Assets.Resources;
    using Framework;
    using Services;
    using Osprey.Common.Framework;

    [Export("Tasks.Detail", typeof(TasksViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TasksViewModel : Screen
    {
        OspreyClientService _clientService;

        [ImportingConstructor]
        public TasksViewModel(OspreyClientService clientService)
        {
            DisplayName = ApplicationStrings.TasksView_ViewTitle;

            // The service's own collection instance is bound, so changes the service makes to it
            // show up in the list.
            Tasks = clientService.Tasks;
            _clientService = clientService;
        }

        /// <summary>
        /// The control is expected to be a RadButton. Nothing here enables it again, so it stays
        /// disabled whatever the outcome.
        /// </summary>
        public void CancelTask(OspreyClientService.TaskViewModel task, object control)
        {
            (control as Telerik.Windows.Controls.RadButton).IsEnabled = false;

            WebServiceResult<bool>.BeginExecute(
                s => s.CancelTask(task.Id),
                e => 
                {
                    // A failed call or a false result triggers a reconnect through the startup screen.
                    if (e.Error != null || !e.Result)
                    {
                        IoC.Get<Features.Shell.StartupViewModel>().Reconnect();
                    }
                });
        }

        public BindableCollection<OspreyClientService.TaskViewModel> Tasks { get; private set; }
    }
}
