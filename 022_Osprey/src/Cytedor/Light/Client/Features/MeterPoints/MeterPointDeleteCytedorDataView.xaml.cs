using System.Windows.Controls;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Cytedor.Light.Client.Framework;
using Cytedor.Light.Client.Assets.Resources;
using Cytedor.Common.Framework;
using Cytedor.Common.Services.Silverlight.CytedorLightServiceReference;
using System.ComponentModel;
using Cytedor.Common.DataContracts;

namespace Cytedor.Light.Client.Features.MeterPoints
{
    public partial class MeterPointDeleteCytedorDataView : UserControl
    {
        public MeterPointDeleteCytedorDataView()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Exported under a string contract so it can be looked up by name; NonShared gives each
    /// request a fresh view model.
    /// </summary>
    [Export("DeleteCytedorData.Detail", typeof(MeterPointDeleteCytedorDataView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointDeleteCytedorDataViewModel : MeterPointDeleteDataViewModel
    {
        /// <summary>
        /// MEF builds this through the importing constructor, supplying the aggregator, registry
        /// and busy watcher.
        /// </summary>
        [ImportingConstructorAttribute]
        public MeterPointDeleteCytedorDataViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher)
            : base(eventAggregator, meterPointRegistry, busyWatcher, DataSource.Cytedor)
        {
            this.DisplayName = ApplicationStrings.MeterPoint_DeleteCytedorData_Title;
            // Raising these after the base constructor lets criteria bindings refresh for the
            // Cytedor data source.
            this.DeleteCriteria.NotifyOfPropertyChange(() => this.DeleteCriteria.IsDeleteMeterDataMeterPoint);
            this.DeleteCriteria.NotifyOfPropertyChange(() => this.DeleteCriteria.IsDeleteMeterPoint);
        }

        // NOTE: This is called using convention-based naming from the xaml.
        public void DeleteUnusedMeters()
        {
            // Nothing is scheduled unless the operator confirms; the cancel callback is null, so
            // declining does nothing.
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
