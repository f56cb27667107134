/*
 * Pairs a plain XAML-backed view with a MEF-exported view model that sets up the shared
 * delete-data base class for the Osprey data source. It also adds a command that queues deletion
 * of unused meters. MEF passes the event aggregator, meter point registry and busy watcher to the
 * constructor, which hands them to the base class. The delete command asks the user to confirm
 * first and only then makes the asynchronous web service call.
 */
using System.Windows.Controls;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using System.ComponentModel;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointDeleteOspreyDataView : UserControl
    {
        public MeterPointDeleteOspreyDataView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// NonShared creation gives every import its own instance, so delete criteria are not shared
    /// between detail screens.
    /// </summary>
    [Export("DeleteOspreyData.Detail", typeof(MeterPointDeleteOspreyDataView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointDeleteOspreyDataViewModel : MeterPointDeleteDataViewModel
    {
        [ImportingConstructorAttribute]
        public MeterPointDeleteOspreyDataViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher)
            : base(eventAggregator, meterPointRegistry, busyWatcher, DataSource.Osprey)
        {
            this.DisplayName = ApplicationStrings.MeterPoint_DeleteOspreyData_Title;
            // Raising these after the base constructor lets criteria bindings refresh for the
            // Osprey data source.
            this.DeleteCriteria.NotifyOfPropertyChange(() => this.DeleteCriteria.IsDeleteMeterDataMeterPoint);
            this.DeleteCriteria.NotifyOfPropertyChange(() => this.DeleteCriteria.IsDeleteMeterPoint);
        }

        // NOTE: This is called using convention-based naming from the xaml.
        public void DeleteUnusedMeters()
        {
            // The service call is built only inside the confirm callback, so declining sends no
            // request. The completion result goes through ErrorHelper.EnsureExecuteOK.
            TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm,
                "Shedule a task to delete all unused (dataless) meters and meter points?",
                () =>
                    new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DeleteUnusedMetersAsync(),
                        e => ErrorHelper.EnsureExecuteOK(e)).
                        BeginExecute(null),
                null);
        }
    }
}
