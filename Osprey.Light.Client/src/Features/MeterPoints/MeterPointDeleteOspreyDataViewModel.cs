/*
 * Provides two MEF-exported, non-shared delete screens that differ in the DataSource they give the
 * shared base: one for instrument data and one for Osprey data. Each sets its title and adjusts
 * the criteria child after the base constructor has built it. The Osprey screen also offers a
 * confirmed request that schedules removal of unused meters. That request is a separate service
 * call outside the base's busy and alert flow.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using System.ComponentModel;

namespace Osprey.Light.Client.Features.MeterPoints
{
    [Export("DeleteInstrumentData.Detail", typeof(MeterPointDeleteOspreyDataView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointDeleteInstrumentDataViewModel : MeterPointDeleteDataViewModel
    {
        [ImportingConstructor]
        public MeterPointDeleteInstrumentDataViewModel(IEventAggregator eventAggregator,
                                                       MeterPointRegistry meterPointRegistry,
                                                       IBusyWatcher busyWatcher)
            : base(eventAggregator, meterPointRegistry, busyWatcher, DataSource.Instrument)
        {
            DisplayName = ApplicationStrings.MeterPoint_DeleteInstrumentData_Title;
            // Instrument deletes hide the option to delete all meter points. The base constructor
            // has already created DeleteCriteria, so the flag can be set here.
            DeleteCriteria.DeleteAllMeterPointsVisible = false;
        }
    }

    [Export("DeleteOspreyData.Detail", typeof(MeterPointDeleteOspreyDataView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointDeleteOspreyDataViewModel : MeterPointDeleteDataViewModel
    {
        [ImportingConstructor]
        public MeterPointDeleteOspreyDataViewModel(IEventAggregator eventAggregator,
                                                   MeterPointRegistry meterPointRegistry,
                                                   IBusyWatcher busyWatcher)
            : base(eventAggregator, meterPointRegistry, busyWatcher, DataSource.Osprey)
        {
            DisplayName = ApplicationStrings.MeterPoint_DeleteOspreyData_Title;
            // Raises change notifications for the two meter-point flags so that bindings read them
            // again once this screen exists.
            this.DeleteCriteria.NotifyOfPropertyChange(() => DeleteCriteria.IsDeleteMeterDataMeterPoint);
            this.DeleteCriteria.NotifyOfPropertyChange(() => DeleteCriteria.IsDeleteMeterPoint);
        }

        public void DeleteUnusedMeters()
        {
            TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, "Shedule a task to delete all unused (dataless) meters and meter points?",
                () =>
                {
                    // The call is fire-and-forget: BeginExecute gets no context and no busy watch
                    // is added. The completion only runs the error check, so a successful call
                    // shows no alert.
                    new WebServiceResult(ss => ss.DeleteUnusedMeters(), e => ErrorHelper.EnsureExecuteOK(e)).BeginExecute(null,null);
                }, null);
        }
    }
}
