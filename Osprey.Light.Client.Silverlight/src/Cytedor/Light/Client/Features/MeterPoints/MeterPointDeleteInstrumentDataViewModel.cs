/*
 * Configures the shared delete-data screen for instrument data by passing DataSource.Instrument to
 * its base view model. MEF exports it under the "DeleteInstrumentData.Detail" contract, with a new
 * instance created for each import.
 */
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System.ComponentModel.Composition;
using Caliburn.Micro;
namespace Osprey.Light.Client.Features.MeterPoints
{
    [Export("DeleteInstrumentData.Detail", typeof(MeterPointDeleteOspreyDataView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointDeleteInstrumentDataViewModel : MeterPointDeleteDataViewModel
    {
        [ImportingConstructor]
        public MeterPointDeleteInstrumentDataViewModel(
            IEventAggregator eventAggregator,
            MeterPointRegistry meterPointRegistry,
            IBusyWatcher busyWatcher)
            : base(eventAggregator, meterPointRegistry, busyWatcher, DataSource.Instrument)
        {
            DisplayName = ApplicationStrings.MeterPoint_DeleteInstrumentData_Title;
            // Hides the option to delete data for all meter points, leaving deletion limited to
            // the criteria shown.
            DeleteCriteria.DeleteAllMeterPointsVisible = false;
        }
    }
}
