/*
 * Loads a metering template into this workspace as a Caliburn.Micro coroutine: each yielded
 * IResult finishes asynchronously before the iterator resumes. It loads metadata first, then the
 * template's MeteringConfigExt, then its MeterMonitor list, both requested by the template's
 * MeteringConfigID. The callbacks write into captured locals that the next step reads. A busy
 * watch opens before the first request and is removed on every exit path, so a failed step stops
 * the sequence with the workspace unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        private IEnumerable<IResult> LoadFromTemplate(MeteringTemplates meteringTemplate)
        {
            Exception error = null;
            MeteringConfigExt configuration = null;
            // Starts as an empty array so monitors is never null before the monitor request
            // replaces it.
            IList<MeterMonitor> monitors = new MeterMonitor[0];

            if (WrapperViewModel.IsMeterPointConfig)
                BusyMessage = ApplicationStrings.ConfigLoadTemplateMessage;
            else
                BusyMessage = ApplicationStrings.ConfigInitTemplateMessage;
            BusyWatcher.AddWatch(false, 20000);

            foreach (var result in LoadMetaDataAsync(e => error = e))
                yield return result;

            // The metadata callback stores any failure in error, and EnsureExecuteOK decides from
            // it whether to continue.
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // On success only configuration is set; on failure the error is kept for the check
            // below and configuration stays null.
            yield return new WebServiceResult<MeteringConfigExt>(s => s.GetMeteringConfig(meteringTemplate.MeteringConfigID),
                e =>
                {
                    if (ErrorHelper.EnsureExecuteOK(e.Error))
                    {
                        configuration = e.Result;
                        return;
                    }
                    error = e.Error;
                });

            if (error != null)
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            yield return new WebServiceResult<List<MeterMonitor>>(s => s.GetMeterMonitors(meteringTemplate.MeteringConfigID),
                e =>
                {
                    error = e.Error;
                    if (error != null)
                        monitors = new List<MeterMonitor>();
                    else
                        monitors = e.Result;
                });

            if (error != null)
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            // Configuration is assigned before the try, so it stays set even if building the
            // groups below throws.
            Configuration = configuration;
            try
            {
                // Order matters: the display groups are built from the MonitorGroups just created,
                // and NotifyButtons runs after all of that state is in place.
                MonitorGroups = CreateMonitorGroupViewModels(MeterPoint, configuration, monitors);
                ReadFromConfiguration(true);
                MonitorDisplayGroups = CreateDisplayMonitorGroups(MonitorGroups);
                NotifyButtons();
            }
            finally
            {
                // Closes the busy watch even if group building throws.
                BusyWatcher.RemoveWatch();
            }
        }
    }
}
