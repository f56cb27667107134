/*
 * Loads the lookup data, then a meter point's metering configuration and monitors, into the
 * configuration workspace as Caliburn.Micro coroutines. CompositeLoadAsync detaches the change
 * handler from the previous meter point and shows a busy indicator. It then runs LoadMetaDataAsync
 * inline by re-yielding its results, and fetches transducer types, the configuration and its
 * monitors one service call at a time. Each WebServiceResult callback writes into a local error
 * variable, which is checked after the coroutine resumes. Lookups that are already filled are
 * kept, so later loads skip those calls. Once the busy watch is added, each exit path removes it
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Windows.Controls;

using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Log.Silverlight;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel :
        DataErrorInfo,
        IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Methods

        //
        // ConfigurationWorkspaceViewModel
        //

        //
        // Private
        //

        private IEnumerable<IResult> LoadMetaDataAsync(Action<Exception> result)
        {
            // Every callback below writes this variable. Each check after a yield reads whatever
            // the preceding call's callback left in it.
            Exception error = null;

            // if it exists, no need to load the meter point type lookup
            if (Topologies.Count == 0)
            {
                // Results are appended only when the call succeeded, so a failed call leaves
                // Topologies empty and the next load asks for it again.
                yield return new WebServiceResult<List<MeterPointTopology>>(s => s.GetMeterPointTopologies(),
                    e => { error = e.Error; if (error == null) Topologies.AddRange(e.Result); });

                // On failure the error goes to the caller's callback and the enumeration stops, so
                // none of the later lookups are loaded.
                if (!ErrorHelper.EnsureExecuteOK(error))
                {
                    result(error);
                    yield break;
                }
            }

            // if it exists, no need to load the current sensor type lookup
            if (CurrentSensorTypes.Count == 0)
            {
                // This follows the same pattern as the topology lookup: it is filled only on
                // success and retried on the next load while empty.
                yield return new WebServiceResult<List<CurrentSensorType>>(s => s.ListCurrentSensorTypes(),
                    e => { error = e.Error; if (error == null) CurrentSensorTypes.AddRange(e.Result); });

                if (!ErrorHelper.EnsureExecuteOK(error))
                {
                    result(error);
                    yield break;
                }
            }

            // if it exists, no need to create the static lookups.
            if (VoltageLevels.Count == 0)
                VoltageLevels.AddRange(CreateVoltageLevels());

            // The static lookups are built locally with no service call and no yield. They are
            // filled only once per view model.
            if (CurrentChannelDescriptors.Count == 0)
                CurrentChannelDescriptors.AddRange(CreateCurrentChannelDescriptors());

            // These options are assigned as a whole rather than appended, so null, not an empty
            // count, marks them as not yet built.
            if (TimeIntervalTrendIntervalOptions == null)
                TimeIntervalTrendIntervalOptions = CreateTimeIntervalTrendIntervalOptions();

            if (SynchrophasorTrendCycleIntervalsFor50Hz == null)
                SynchrophasorTrendCycleIntervalsFor50Hz = CreateSynchrophasorTrendCycleIntervalsFor50Hz();

            if (SynchrophasorTrendCycleIntervalsFor60Hz == null)
                SynchrophasorTrendCycleIntervalsFor60Hz = CreateSynchrophasorTrendCycleIntervalsFor60Hz();

            if (SynchrophasorTrendCycleIntervalsFor400Hz == null)
                SynchrophasorTrendCycleIntervalsFor400Hz = CreateSynchrophasorTrendCycleIntervalsFor400Hz();

            if (SynchrophasorTrendCycleIntervalsFor16_6Hz == null)
                SynchrophasorTrendCycleIntervalsFor16_6Hz = CreateSynchrophasorTrendCycleIntervalsFor16_6Hz();

            // if they exist, no need to perform the service call.
            if (MonitorGroupToMonitorsMap == null || MonitorIdToMonitorGroupTypeMap == null)
            {
                // The maps are only rebuilt when either one is missing. They are filled locally and
                // assigned only after every call succeeded, so a failure partway through leaves them
                // missing and the next load asks again.
                IList<MonitorGroup> monitorGroups = null;

                //                                        Map<MonitorGroup, MonitorDefinition[]>
                var monitorGroupToMonitorsMap = new Dictionary<MonitorGroup, IList<MonitorDefinition>>();
                //                                        Map<MonitorId, MonitorGroup>
                var monitorIdToMonitorGroupTypeMap = new Dictionary<int, MonitorGroupType>();

                // The group list is the first of a chain of calls. The per-group calls below need
                // its result.
                yield return new WebServiceResult<List<MonitorGroup>>(s => s.GetMonitorGroups(),
                    e => { error = e.Error; if (error == null) monitorGroups = e.Result; });

                // This exits the same way as the earlier lookups. The maps stay unassigned, so the
                // whole chain is repeated next time.
                if (error != null)
                {
                    result(error);
                    yield break;
                }

                // Groups are requested one after another, one call each. For example, three groups
                // mean four service calls in total.
                foreach (MonitorGroup monitorGroup in monitorGroups)
                {
                    IList<MonitorDefinition> monitors = null;
                    yield return new WebServiceResult<List<MonitorDefinition>>(s => s.GetMonitorsByGroup(monitorGroup.MonitorGroupId),
                       e => { error = e.Error; if (error == null) monitors = e.Result; });

                    if (error != null)
                    {
                        result(error);
                        yield break;
                    }

                    foreach (MonitorDefinition monitor in monitors)
                    {
                        // Dictionary.Add throws if a MonitorId appears in two groups, or twice in
                        // one group. This happens outside any handler in this method.
                        monitorIdToMonitorGroupTypeMap.Add(monitor.MonitorId, monitorGroup.Type);
                    }

                    monitorGroupToMonitorsMap.Add(monitorGroup, monitors);
                }

                MonitorGroupToMonitorsMap = monitorGroupToMonitorsMap;
                MonitorIdToMonitorGroupTypeMap = monitorIdToMonitorGroupTypeMap;
            }

            // A null argument tells the caller that every lookup is present.
            result(null);
        }

        /// <summary>
        /// load the lookup data, then the configuration and monitors of the meter point, and show them in the workspace
        /// </summary>
        private IEnumerable<IResult> CompositeLoadAsync(MeterPoint src)
        {
            // The handler is detached before anything else. The old meter point stops raising it
            // even if src is null or the load fails.
            if (MeterPoint != null)
                MeterPoint.PropertyChanged -= MeterPoint_PropertyChanged;

            // ensure that we can clear the view when 'value' is set to null.
            if (src == null)
            {
                // A null src only resets the title. No busy watch has been added yet, so there is
                // nothing to remove.
                WrapperViewModel.DisplayName = string.Format(ApplicationStrings.ConfigurationWorkspaceView_DisplayNameFormat,
                    ApplicationStrings.ConfigurationWorkspaceView_NullMeterPoint);
                yield break;
            }

            BusyMessage = ApplicationStrings.LoadingConfigurationMessage;
            // This watch is paired with a RemoveWatch call on every later exit.
            BusyWatcher.AddWatch(true, 20000);

            Exception error = null;
            // The inner results are re-yielded, so the outer coroutine executor runs them. The
            // lambda copies the inner outcome into this method's error.
            foreach (var task in LoadMetaDataAsync(e => error = e))
                yield return task;

            // A metadata failure stops the load before any meter-point-specific call is made.
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            MeteringConfigExt configuration = null;
            // list of monitors that the active configuration uses
            IList<MeterMonitor> monitors = new MeterMonitor[0];

            // Unlike the cached lookups, transducer types are replaced on every load.
            yield return new WebServiceResult<List<HarmonicLinearization>>(s => s.GetTransducerTypes(),
                e => { error = e.Error; if (error == null) TransducerTypes = e.Result; });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // The configuration is looked up by the meter point's Id. Its MeteringConfigID drives
            // the monitor call that follows.
            yield return new WebServiceResult<MeteringConfigExt>(s => s.GetMeteringConfigForMeterPoint(src.Id),
                e => { error = e.Error; if (error == null) configuration = e.Result; });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            yield return new WebServiceResult<List<MeterMonitor>>(s => s.GetMeterMonitors(configuration.MeteringConfigID),
                e =>
                {
                    error = e.Error;
                    // On error the monitors are replaced with an empty list, so the variable never
                    // holds a null result from a failed call.
                    monitors = error != null ? new List<MeterMonitor>() : e.Result;
                });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            try
            {
                // MeterPoint changes only after all calls succeed. After an earlier failure it
                // keeps the previous value, without its handler.
                MeterPoint = src;
                MeterPoint.PropertyChanged += MeterPoint_PropertyChanged;
                Configuration = configuration;
                
                // group data and monitor data
                MonitorGroups = CreateMonitorGroupViewModels( src, configuration, monitors );
                
                // This runs after Configuration and MonitorGroups are assigned, so it sees the
                // newly loaded values.
                ReadFrom();

                NotifyButtons();

                // set to the appropriate tab index 
                if (WrapperViewModel.IsMeterPointConfig)
                    SelectedTabIndex = 1;
                else
                    SelectedTabIndex = 0;

                BusyWatcher.RemoveWatch();
            }
            catch (Exception ex)
            {
                // Errors raised while filling the workspace are logged and the busy indicator is
                // taken down; the coroutine ends without passing them on.
                Logger.Log(LogLevel.Error, "Unable to load configuration for meter point '{0}': {1}", src.Name, ex.ToString());
                // This is the only path where an exception does not leave the busy watch in place.
                BusyWatcher.RemoveWatch();
            }
        }
        #endregion
    }
}
